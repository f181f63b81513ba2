/*
 * Derives day-based planning limits from the LargestUnitSize application setting, alongside a
 * fixed minimum of three days to plan.
 */
namespace Obrilia.BiblePlan {
    class SettingsHelper {

        internal static double MaxDaysPerUnit {
            get {
                return BiblePlan.Properties.Settings.Default.LargestUnitSize * 2.0 / 100.0;
            }
        }

        internal static int MinDaysToPlan {
            get {
                return 3;
            }
        }

        /// <summary>
        /// Reciprocal of MaxDaysPerUnit: a LargestUnitSize of 25 gives 0.5, so 2.0 here; a setting
        /// of 0 yields positive infinity under double division.
        /// </summary>
        internal static double MinDaysPerBook {
            get {
                return 1.0 / MaxDaysPerUnit;
            }
        }
    }
}
