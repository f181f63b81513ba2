using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Obrilia.Basics.ExtensionMethods;

namespace Obrilia.BiblePlan.GUI
{
    /// <summary>
    /// This Form provides columned text info about aliases stored.
    /// </summary>
    public partial class ShowBookListDialog : Form
    {

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ShowBookListDialog()
        {
            InitializeComponent();
            AddBooks();
        }


        /// <summary>
        /// Adds the book; converting to appropriate csv tab-separated 
        /// stuff
        /// </summary>
		private void AddBooks()
		{
			//	Adds the short names first
			Bible b = Bible.GetBible();
			SortedList aliasHash = b.Aliases;

			for (int i=0; i<aliasHash.Count; i++) {
				ArrayList al = (ArrayList) aliasHash.GetByIndex (i);
				AddLabel (i, (i+1) + ": " + al.GetCSV ());
			}
		}

        /// <summary>
        /// Labels fill columns of 17 rows, 25 pixels apart; column c starts 200 pixels to the
        /// right. Example: index 20 lands in column 1, row 3.
        /// </summary>
        private void AddLabel(int index, string text)
        {
            Label l = new Label();
            const int maxRows = 17;
            l.Text = text;
            int r;
            int c = Math.DivRem(index, maxRows, out r);
            l.Size = new Size(180, 25);
            l.Location = new Point(200 * c + 10, r * 25 + 20);
            gpbxBookList.Controls.Add(l);
        }
    }
}
