/*
 * An exception type whose only constructor passes its message string to ApplicationException.
 */
using System;

namespace Obrilia.BiblePlan {
    public class FundamentalParameterException : ApplicationException {
        public FundamentalParameterException(string s) : base(s) { }
    }
}
