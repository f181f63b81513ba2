/*
 * Declares a parameter class that has only an empty public constructor.
 */
namespace Obrilia.BiblePlan {
    public class Parameters {
        public Parameters() {
        }
    }
}
