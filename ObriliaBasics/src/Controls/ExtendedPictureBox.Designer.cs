namespace Obrilia.Basics.Controls
{
	partial class ExtendedPictureBox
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
			this.pbxInner = new System.Windows.Forms.PictureBox();
			( (System.ComponentModel.ISupportInitialize) ( this.pbxInner ) ).BeginInit();
			this.SuspendLayout();
			// 
			// pbxInner
			// 
			this.pbxInner.Location = new System.Drawing.Point( 0, 0 );
			this.pbxInner.Name = "pbxInner";
			this.pbxInner.Size = new System.Drawing.Size( 1, 1 );
			this.pbxInner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbxInner.TabIndex = 0;
			this.pbxInner.TabStop = false;
			// 
			// ExtendedPictureBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add( this.pbxInner );
			this.Name = "ExtendedPictureBox";
			this.Size = new System.Drawing.Size( 200, 200 );
			( (System.ComponentModel.ISupportInitialize) ( this.pbxInner ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.PictureBox pbxInner;

	}
}
