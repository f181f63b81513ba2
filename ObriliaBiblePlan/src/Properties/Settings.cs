/*
 * Adds a public constructor and empty handlers for setting-changing and settings-saving events to
 * the partial settings class.
 */
namespace Obrilia.BiblePlan.Properties {
    internal sealed partial class Settings {
        public Settings() {
        }

        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
        }
    }
}
