using System;
using System.Windows.Forms;

namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// A small window with one progress bar, for a long step of the GPS extraction. The worker
    /// that runs the step creates, closes and disposes it; the form's own thread shows it and
    /// moves its bar through ShowProgress, and disposes it.
    /// </summary>
    public partial class ProgressBarForm : Form
    {
        private readonly object syncRoot = new object();
        private bool wasShown;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressBarForm"/> class.
        /// </summary>
        /// <param name="maximum">The value of the bar when the step is done.</param>
        /// <param name="title">The window's title.</param>
        public ProgressBarForm(int maximum, string title)
        {
            this.InitializeComponent();
            this.progressBar1.Maximum = maximum;
            this.Text = title;
        }

        /// <summary>
        /// Shows the form the first time and moves its bar, unless it has been closed or disposed.
        /// </summary>
        /// <param name="owner">The window that the form stands over.</param>
        /// <param name="value">The bar's value; one above its maximum fills it.</param>
        /// <returns>Whether the form is open and shows the value.</returns>
        internal bool ShowProgress(IWin32Window owner, int value)
        {
            lock (this.syncRoot)
            {
                if (this.IsDisposed || (this.wasShown && !this.Visible))
                {
                    return false;
                }
                if (!this.wasShown)
                {
                    this.wasShown = true;
                    this.Show(owner);
                }
                this.progressBar1.Value = Math.Min(value, this.progressBar1.Maximum);
                return true;
            }
        }
    }
}
