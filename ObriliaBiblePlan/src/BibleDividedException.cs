/*
 * An exception type whose only constructor passes its message string to ApplicationException.
 */
using System;

namespace Obrilia.BiblePlan {
    public class BibleDividedException : ApplicationException {
        public BibleDividedException(string s) : base(s) { }
    }
}
