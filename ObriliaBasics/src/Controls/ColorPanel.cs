/*
 * A user control that shows a colour swatch: clicking it opens the assigned ColorDialog, and on OK
 * the picked colour is stored, painted as the label background and announced through
 * ColorValueChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Obrilia.Basics.Controls
{
	public partial class ColorPanel : UserControl
	{
		private Color colorValue;

		public ColorPanel()
		{
			InitializeComponent();
		}

		public Color ColorValue
		{
			get
			{
				return colorValue;
			}
			set
			{
				colorValue = value;
				colorLabel.BackColor = colorValue;
				// Raised on every assignment, even when the colour is unchanged.
				OnColorValueChanged( new ColorValueChangedArgs() );
			}
		}

		public ColorDialog DialogBox
		{
			get;
			set;
		}

		public event ColorValueChangedEventHandler ColorValueChanged;

		protected void OnColorValueChanged( ColorValueChangedArgs args )
		{
			if( ColorValueChanged != null )
			{
				ColorValueChanged( this, args );
			}
		}

		private void colorLabel_Click( object sender, EventArgs e )
		{
			// DialogBox starts unset and has to be assigned before the swatch is clicked.
			DialogResult result = DialogBox.ShowDialog();
			if( result == DialogResult.OK )
			{
				ColorValue = DialogBox.Color;
			}
		}
	}

	public delegate void ColorValueChangedEventHandler( object o, ColorValueChangedArgs args );

	public class ColorValueChangedArgs : EventArgs
	{
	}
}
