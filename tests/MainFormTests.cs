/*
 * Drives the main window through one plan generation on the shared UI thread and checks the text
 * it shows. The test fills the book and day controls by name, clicks generate, then pumps messages
 * until the button is enabled again or two minutes pass, and expects the book list followed by one
 * date-led line per day from today.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Obrilia.BiblePlan.GUI;
using Xunit;

namespace Obrilia.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void GenerateShowsADatedLineForEachDay()
        {
            UiThread.Run(() =>
            {
                //  A check made just now keeps the window from asking the version server at start.
                Obrilia.BiblePlan.Properties.Settings.Default.LastSuccessfulCheck = DateTime.Now;
                // Work the form posts back to this thread is then delivered by the DoEvents calls
                // below.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    form.Controls["cmbBooks"].Text = "Gen, Exod";
                    ((NumericUpDown)form.Controls["nudDays"]).Value = 30;
                    Button generate = (Button)form.Controls["btnGenerate"];
                    generate.PerformClick();
                    DateTime deadline = DateTime.Now.AddSeconds(120);
                    // The loop takes the button's Enabled state as the end of generation; after
                    // the deadline the asserts run on whatever text is there.
                    do
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    } while (!generate.Enabled && DateTime.Now < deadline);

                    string[] lines = form.Controls["txtPlan"].Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    Assert.Equal("Gen, Exod", lines[0]);
                    // Only the text before each line's first tab is compared, against today
                    // through today plus 29.
                    Assert.Equal(Enumerable.Range(0, 30).Select(day => DateTime.Today.AddDays(day).ToString("ddd d MMM yyyy")),
                        lines.Skip(1).Select(line => line.Split('\t')[0]));
                }
            });
        }
    }
}
