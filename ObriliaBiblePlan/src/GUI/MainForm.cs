/*
 * Loads the Bible, fills the group list from BookList's named groups and lets the user start a
 * plan that planWorker makes off the UI thread. Generate passes the group text and day count in
 * one PlanGenerationArguments; DoWork builds the BookList, has it devise the plan and dates the
 * verses from planStart. The optimiser reports progress through that same arguments object, and
 * ProgressChanged and RunWorkerCompleted then update the bar, status, plan and summary on the UI
 * thread. Settings.Default is shared: two inputs write to it as they change, and it is saved after
 * the version check and on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Obrilia.Basics;
using Obrilia.BiblePlan.Properties;

namespace Obrilia.BiblePlan.GUI
{
    /// <summary>
    /// The program's window: takes the books, the number of days and the start date, and shows 
    /// the plan that the planner makes of them.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The start date of the plan being made, read on the UI thread before the run.
        /// </summary>
        private DateTime planStart;

        /// <summary>
        /// Loads the Bible and fills the inputs from the named groups and the user settings.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // This has to come before GetListAliases, because the loader sets the named groups
            // only at the end of loading.
            BibleLoader.Load();
            //  Each named group is stored under its upper-case key too; list it once, as given.
            Dictionary<string, string> groups = new Dictionary<string, string>();
            foreach (string key in BookList.GetListAliases().Keys)
            {
                // Keeps one entry per upper-case key and prefers a spelling that is not all
                // capitals: with keys "GOSPELS" and "Gospels", in either order, "Gospels" is the
                // one listed.
                if (!groups.ContainsKey(key.ToUpper()) || key != key.ToUpper())
                    groups[key.ToUpper()] = key;
            }
            foreach (string group in groups.Values)
                cmbBooks.Items.Add(group);
            dtpStart.Value = DateTime.Today;
            chkOnlyChapters.Checked = Settings.Default.OnlyChapters;
            // NumericUpDown.Value throws when given a value outside Minimum and Maximum, so a
            // stored size below 1 or above 100 stops the form here.
            nudLargestUnit.Value = Settings.Default.LargestUnitSize;
            // The handlers are attached only after the stored values are loaded, so loading them
            // does not write them back.
            chkOnlyChapters.CheckedChanged += (o, e) => Settings.Default.OnlyChapters = chkOnlyChapters.Checked;
            nudLargestUnit.ValueChanged += (o, e) => Settings.Default.LargestUnitSize = (int)nudLargestUnit.Value;
        }

        /// <summary>
        /// Checks for a newer version off the UI thread, so that an unreachable server does 
        /// not hold up the start.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            ManageVersionCheck check = new ManageVersionCheck(Settings.Default);
            BackgroundWorker versionWorker = new BackgroundWorker();
            versionWorker.DoWork += (o, args) => args.Result = check.CheckIfNecessary(TimeSpan.FromDays(7));
            versionWorker.RunWorkerCompleted += (o, args) =>
            {
                // Error is tested first because reading Result throws when DoWork failed;
                // answering No turns off later reminders, and the settings are saved in every
                // outcome.
                if (args.Error == null && (bool)args.Result &&
                    MessageBox.Show(check.GetStatusMessage() + "\r\n\r\nIt can be had from " +
                        Settings.Default.WebsiteURL + "\r\n\r\nRemind me about this version again?",
                        Text, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                {
                    check.SuppressFurtherChecks();
                }
                Settings.Default.Save();
            };
            versionWorker.RunWorkerAsync();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CancelAsync only raises CancellationPending, which the optimiser checks at the start
            // of each day it adds; it would throw if the designer had not set
            // WorkerSupportsCancellation.
            planWorker.CancelAsync();
            Settings.Default.Save();
        }

        private void btnBookList_Click(object sender, EventArgs e)
        {
            using (ShowBookListDialog dialog = new ShowBookListDialog())
            {
                dialog.ShowDialog(this);
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            planStart = dtpStart.Value.Date;
            txtPlan.Text = lblSummary.Text = "";
            progressBar.Value = 0;
            // Generate stays disabled until RunWorkerCompleted, because RunWorkerAsync throws
            // while the worker is still busy.
            btnGenerate.Enabled = false;
            btnCancel.Enabled = true;
            // The optimiser hands this same object back as UserState with its progress fields
            // filled in.
            planWorker.RunWorkerAsync(new PlanGenerationArguments(cmbBooks.Text, (int)nudDays.Value));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            planWorker.CancelAsync();
        }

        private void planWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            PlanGenerationArguments args = (PlanGenerationArguments)e.Argument;
            DateTime started = DateTime.Now;
            BookList bookList = BookList.GetBookList(args.BookList, args.Days);
            VerseRange[][] plan = bookList.DevisePlan(planWorker, e);
            // If the run was cancelled, no result is stored, so RunWorkerCompleted sees Cancelled;
            // calcTime covers both the planning and the dating.
            if (e.Cancel)
                return;
            ResultDetails result = BookList.DateVerses(planStart, plan, args.BookList);
            result.calcTime = DateTime.Now - started;
            e.Result = result;
        }

        private void planWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PlanGenerationArguments args = (PlanGenerationArguments)e.UserState;
            // For example, 40 done overall, with this group worth 30 and half done, gives 40 + 30
            // * 50 / 100 = 55; Min keeps it within the bar's Maximum of 100, above which Value
            // throws.
            progressBar.Value = Math.Min(100, args.OverallProgress +
                args.ProportionThisBookGroup * args.ProgressThroughCurrentBookGroup / 100);
            lblStatus.Text = args.CurrentBookGroup + ": " + args.Message;
        }

        private void planWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnGenerate.Enabled = true;
            btnCancel.Enabled = false;
            // Error and Cancelled are checked before Result is read, since reading Result throws
            // in either case.
            if (e.Error != null)
            {
                lblStatus.Text = "No plan was made.";
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (e.Cancelled)
            {
                lblStatus.Text = "The plan was cancelled.";
            }
            else
            {
                ResultDetails result = (ResultDetails)e.Result;
                progressBar.Value = 100;
                lblStatus.Text = "The plan is ready.";
                txtPlan.Text = result.results;
                lblSummary.Text = string.Format(
                    "{0} days, {1:F0} words a day on average.\r\n" +
                    "Lightest day: {2:F1}% below the average ({3}).\r\n" +
                    "Heaviest day: {4:F1}% above the average ({5}).\r\n" +
                    "Time taken: {6:F1} seconds.",
                    result.numberDays, result.averageScore, result.minimumPercent, result.shortestPassage,
                    result.maximumPercent, result.longestPassage, result.calcTime.TotalSeconds);
            }
        }
    }
}
