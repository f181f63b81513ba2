/*
 * Runs the Windows Forms message loop on the main form. If any exception escapes it, this copies
 * the exception's full text to the clipboard and shows an error dialog asking the user to e-mail
 * it to the contact address from settings. Main then returns, so the application closes once the
 * dialog is dismissed.
 */
using System;
using System.Windows.Forms;

namespace Obrilia.BiblePlan.GUI {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
            // SetCompatibleTextRenderingDefault must run before any window is created, so both
            // calls come before Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try {
                Application.Run(new MainForm());
            }
            catch (Exception ex) {
                // Clipboard access needs the single-threaded apartment that STAThread gives Main.
                // ex.ToString() includes the stack trace.
                System.Windows.Forms.Clipboard.SetText(ex.ToString());
                System.Windows.Forms.MessageBox.Show("Unfortunately, an unanticipated error has occurred within " +
                        "Bible Reading Plan Generator" + ". " +
                        "\r\n\r\nThe details of the error have been copied to your clipboard." +
                        "\r\nWe would like to track this error, so that it can be fixed in a future release of " +
                        "Bible Reading Plan Generator" + ".\r\n" +
                        "\r\nPlease could you send an e-mail to \r\n\r\n\t" +
                        Obrilia.BiblePlan.Properties.Settings.Default.ContactEMail +
                    "\r\n\r\n" + " and click Paste into the body of the e-mail so that we can try and find the cause of this error." +
                        "\r\nIf you are able to tell us what you were doing when this error occured," +
                        "or how to reproduce this error, that would be of additional assistance.\r\n" +
                        "Thank you for your help.\r\n\r\n" +
                        "[When you click on \"" + System.Windows.Forms.MessageBoxButtons.OK.ToString() +
        "\", " + "Bible Reading Plan Generator" + " will close.]",
                        "Bible Reading Plan Generator",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
