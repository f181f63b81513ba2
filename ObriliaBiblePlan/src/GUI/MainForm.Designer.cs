namespace Obrilia.BiblePlan.GUI
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBooks = new System.Windows.Forms.Label();
            this.cmbBooks = new System.Windows.Forms.ComboBox();
            this.btnBookList = new System.Windows.Forms.Button();
            this.lblDays = new System.Windows.Forms.Label();
            this.nudDays = new System.Windows.Forms.NumericUpDown();
            this.lblStart = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.chkOnlyChapters = new System.Windows.Forms.CheckBox();
            this.lblLargestUnit = new System.Windows.Forms.Label();
            this.nudLargestUnit = new System.Windows.Forms.NumericUpDown();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtPlan = new System.Windows.Forms.TextBox();
            this.lblSummary = new System.Windows.Forms.Label();
            this.planWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLargestUnit)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBooks
            // 
            this.lblBooks.Location = new System.Drawing.Point(12, 15);
            this.lblBooks.Name = "lblBooks";
            this.lblBooks.Size = new System.Drawing.Size(90, 20);
            this.lblBooks.Text = "Books:";
            // 
            // cmbBooks
            // 
            this.cmbBooks.Location = new System.Drawing.Point(110, 12);
            this.cmbBooks.Name = "cmbBooks";
            this.cmbBooks.Size = new System.Drawing.Size(330, 21);
            this.cmbBooks.TabIndex = 0;
            // 
            // btnBookList
            // 
            this.btnBookList.Location = new System.Drawing.Point(450, 10);
            this.btnBookList.Name = "btnBookList";
            this.btnBookList.Size = new System.Drawing.Size(120, 25);
            this.btnBookList.TabIndex = 1;
            this.btnBookList.Text = "List of Books...";
            this.btnBookList.Click += new System.EventHandler(this.btnBookList_Click);
            // 
            // lblDays
            // 
            this.lblDays.Location = new System.Drawing.Point(12, 45);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(90, 20);
            this.lblDays.Text = "Days:";
            // 
            // nudDays
            // 
            this.nudDays.Location = new System.Drawing.Point(110, 42);
            this.nudDays.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudDays.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudDays.Name = "nudDays";
            this.nudDays.Size = new System.Drawing.Size(80, 20);
            this.nudDays.TabIndex = 2;
            this.nudDays.Value = new decimal(new int[] { 365, 0, 0, 0 });
            // 
            // lblStart
            // 
            this.lblStart.Location = new System.Drawing.Point(210, 45);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(80, 20);
            this.lblStart.Text = "Start date:";
            // 
            // dtpStart
            // 
            this.dtpStart.Location = new System.Drawing.Point(290, 42);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(200, 20);
            this.dtpStart.TabIndex = 3;
            // 
            // chkOnlyChapters
            // 
            this.chkOnlyChapters.Location = new System.Drawing.Point(12, 72);
            this.chkOnlyChapters.Name = "chkOnlyChapters";
            this.chkOnlyChapters.Size = new System.Drawing.Size(170, 24);
            this.chkOnlyChapters.TabIndex = 4;
            this.chkOnlyChapters.Text = "Whole chapters only";
            // 
            // lblLargestUnit
            // 
            this.lblLargestUnit.Location = new System.Drawing.Point(210, 76);
            this.lblLargestUnit.Name = "lblLargestUnit";
            this.lblLargestUnit.Size = new System.Drawing.Size(110, 20);
            this.lblLargestUnit.Text = "Largest unit (%):";
            // 
            // nudLargestUnit
            // 
            this.nudLargestUnit.Location = new System.Drawing.Point(320, 73);
            this.nudLargestUnit.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudLargestUnit.Name = "nudLargestUnit";
            this.nudLargestUnit.Size = new System.Drawing.Size(60, 20);
            this.nudLargestUnit.TabIndex = 5;
            this.nudLargestUnit.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(12, 104);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(80, 25);
            this.btnGenerate.TabIndex = 6;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(100, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(190, 106);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(558, 20);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Location = new System.Drawing.Point(12, 136);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(736, 20);
            // 
            // txtPlan
            // 
            this.txtPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPlan.Location = new System.Drawing.Point(12, 160);
            this.txtPlan.Multiline = true;
            this.txtPlan.Name = "txtPlan";
            this.txtPlan.ReadOnly = true;
            this.txtPlan.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtPlan.Size = new System.Drawing.Size(736, 300);
            this.txtPlan.TabIndex = 8;
            this.txtPlan.WordWrap = false;
            // 
            // lblSummary
            // 
            this.lblSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSummary.Location = new System.Drawing.Point(12, 468);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(736, 84);
            // 
            // planWorker
            // 
            this.planWorker.WorkerReportsProgress = true;
            this.planWorker.WorkerSupportsCancellation = true;
            this.planWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.planWorker_DoWork);
            this.planWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.planWorker_ProgressChanged);
            this.planWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.planWorker_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnGenerate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.lblBooks);
            this.Controls.Add(this.cmbBooks);
            this.Controls.Add(this.btnBookList);
            this.Controls.Add(this.lblDays);
            this.Controls.Add(this.nudDays);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.chkOnlyChapters);
            this.Controls.Add(this.lblLargestUnit);
            this.Controls.Add(this.nudLargestUnit);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtPlan);
            this.Controls.Add(this.lblSummary);
            this.Name = "MainForm";
            this.Text = "Bible Reading Plan Generator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLargestUnit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblBooks;
        private System.Windows.Forms.ComboBox cmbBooks;
        private System.Windows.Forms.Button btnBookList;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.NumericUpDown nudDays;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.CheckBox chkOnlyChapters;
        private System.Windows.Forms.Label lblLargestUnit;
        private System.Windows.Forms.NumericUpDown nudLargestUnit;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TextBox txtPlan;
        private System.Windows.Forms.Label lblSummary;
        private System.ComponentModel.BackgroundWorker planWorker;
    }
}
