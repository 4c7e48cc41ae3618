namespace NeuralFileExplorerv2_6
{
    using System.Windows.Forms;

    /// <summary>
    /// Partial Class that is responsible towards the look and feel of the components
    /// and forms.
    /// </summary>
    partial class ListViewSourceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem extractGpsToolStripMenuItem;
        private ToolStripMenuItem cancelToolStripMenuItem;
        private ListView listView1;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderRecording;
        private ColumnHeader columnHeaderChannels;
        private ColumnHeader columnHeaderFrequency;
        private ColumnHeader columnHeaderDataTypes;
        private ColumnHeader columnHeaderLength;
        private ColumnHeader columnHeaderFileType;
        private ProgressBar progressBar1;
        private ListBox listBox1;
        internal System.ComponentModel.BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.extractGpsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRecording = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderChannels = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFrequency = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDataTypes = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLength = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileType = new System.Windows.Forms.ColumnHeader();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extractGpsToolStripMenuItem,
            this.cancelToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // extractGpsToolStripMenuItem
            // 
            this.extractGpsToolStripMenuItem.Name = "extractGpsToolStripMenuItem";
            this.extractGpsToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.extractGpsToolStripMenuItem.Text = "Extract GPS";
            this.extractGpsToolStripMenuItem.Click += new System.EventHandler(this.extractGpsToolStripMenuItem_Click);
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.cancelToolStripMenuItem.Text = "Cancel";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderRecording,
            this.columnHeaderChannels,
            this.columnHeaderFrequency,
            this.columnHeaderDataTypes,
            this.columnHeaderLength,
            this.columnHeaderFileType});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 24);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(800, 313);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 160;
            // 
            // columnHeaderRecording
            // 
            this.columnHeaderRecording.Text = "Recording";
            this.columnHeaderRecording.Width = 70;
            // 
            // columnHeaderChannels
            // 
            this.columnHeaderChannels.Text = "Channels";
            this.columnHeaderChannels.Width = 70;
            // 
            // columnHeaderFrequency
            // 
            this.columnHeaderFrequency.Text = "Sampling frequency (Hz)";
            this.columnHeaderFrequency.Width = 140;
            // 
            // columnHeaderDataTypes
            // 
            this.columnHeaderDataTypes.Text = "Data types";
            this.columnHeaderDataTypes.Width = 140;
            // 
            // columnHeaderLength
            // 
            this.columnHeaderLength.Text = "Expected length (ms)";
            this.columnHeaderLength.Width = 120;
            // 
            // columnHeaderFileType
            // 
            this.columnHeaderFileType.Text = "File type";
            this.columnHeaderFileType.Width = 90;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 337);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(800, 18);
            this.progressBar1.TabIndex = 2;
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(0, 355);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(800, 95);
            this.listBox1.TabIndex = 3;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // ListViewSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ListViewSourceForm";
            this.Text = "Recordings";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
