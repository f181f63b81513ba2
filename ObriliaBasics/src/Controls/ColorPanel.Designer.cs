namespace Obrilia.Basics.Controls
{
	partial class ColorPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.colorLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// colorLabel
			// 
			this.colorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colorLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.colorLabel.Location = new System.Drawing.Point( 0, 0 );
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.Size = new System.Drawing.Size( 150, 150 );
			this.colorLabel.TabIndex = 0;
			this.colorLabel.Click += new System.EventHandler( this.colorLabel_Click );
			// 
			// ColorPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.colorLabel );
			this.Name = "ColorPanel";
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.Label colorLabel;
	}
}
