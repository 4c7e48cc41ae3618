using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// The list window: the recordings of the folder selected in the tree, and the extraction of
    /// the GPS messages of the selected files.
    /// </summary>
    public partial class ListViewSourceForm : DockContent
    {
        /// <summary>
        /// The progress window of a check of UBX checksums. GpsProcessor sets it on the worker
        /// and closes it when the check is done.
        /// </summary>
        internal ProgressBarForm progressBarForm;

        /// <summary>
        /// Raised with the sender and args of the tree when a node is selected there.
        /// </summary>
        public event SelectNodeHandler OnNodeSelected;

        /// <summary>
        /// Raised on the background worker to extract the GPS messages of files.
        /// </summary>
        public event GpsSelectedHandler OnGpsSelected;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewSourceForm"/> class.
        /// </summary>
        public ListViewSourceForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Hands a node selected in the tree on to OnNodeSelected, with the same sender and args.
        /// </summary>
        /// <param name="sender">The tree view.</param>
        /// <param name="e">The selected path and the file extensions to list.</param>
        public void TreeViewForm_OnSelectNode(object sender, TreeSelectNodeArgs e)
        {
            this.OnNodeSelected?.Invoke(sender, e);
        }

        /// <summary>
        /// Replaces the rows of the list with one row per file. Each row keeps its DeuteronFileInfo in its Tag.
        /// </summary>
        /// <param name="fileInfos">The files to show.</param>
        public void PutItemsInView(List<DeuteronFileInfo> fileInfos)
        {
            this.listView1.BeginUpdate();
            this.listView1.Items.Clear();
            foreach (DeuteronFileInfo fileInfo in fileInfos)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    fileInfo.FileInfo.Name,
                    fileInfo.FileIndex.ToString(),
                    fileInfo.NumChannels.ToString(),
                    fileInfo.SamplingFrequency.ToString(),
                    fileInfo.DataTypesPresent,
                    fileInfo.ExpectedLengthInMs.ToString(),
                    fileInfo.FileType.ToString()
                });
                item.Tag = fileInfo;
                this.listView1.Items.Add(item);
            }
            this.listView1.EndUpdate();
        }

        /// <summary>
        /// Starts extracting the GPS messages of the files into one output file on the background
        /// worker. An empty output name writes nothing.
        /// </summary>
        /// <param name="selectedFiles">Full paths of the files.</param>
        /// <param name="checksumType">The checksum that the GPS messages carry.</param>
        /// <param name="saveFileName">The output file, or an empty string.</param>
        public void ExtractGps(List<string> selectedFiles, gpsType checksumType, string saveFileName)
        {
            this.progressBar1.Value = 0;
            this.progressBar1.Maximum = selectedFiles.Count;
            this.backgroundWorker1.RunWorkerAsync(new GpsSelectedArgs
            {
                SelectedFiles = selectedFiles,
                gpsType = checksumType,
                SaveFileName = saveFileName,
                BgWorker = this.backgroundWorker1
            });
        }

        private void extractGpsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<string> selectedFiles = this.listView1.SelectedItems.Cast<ListViewItem>().Select(x => ((DeuteronFileInfo)x.Tag).FileInfo.FullName).ToList();
            string saveFileName = string.Empty;
            gpsType checksumType;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "UBX (*.ubx)|*.ubx|NMEA (*.nmea)|*.nmea|No checksum (*.*)|*.*";
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    saveFileName = saveFileDialog.FileName;
                }
                // The filters stand in the order of gpsType: Ubx, Nmea, noChecksum.
                checksumType = (gpsType)(saveFileDialog.FilterIndex - 1);
            }
            this.ExtractGps(selectedFiles, checksumType, saveFileName);
        }

        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.backgroundWorker1.CancelAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            this.OnGpsSelected?.Invoke(this, (GpsSelectedArgs)e.Argument);
        }

        /// <summary>
        /// Moves the progress window's bar while it is open, else the bar over the files, and
        /// lists every message that the worker reports.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressBarForm progressForm = this.progressBarForm;
            if (progressForm == null || !progressForm.ShowProgress(this, e.ProgressPercentage))
            {
                this.progressBar1.Value = Math.Min(e.ProgressPercentage, this.progressBar1.Maximum);
            }

            if (e.UserState is string message)
            {
                this.listBox1.Items.Add(message);
                this.listBox1.TopIndex = this.listBox1.Items.Count - 1;
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "GPS extraction failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
