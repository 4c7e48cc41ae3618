using System;
using System.Linq;
using System.Windows.Forms;

namespace NeuralFileExplorerv2_6
{
    /// <summary>
    /// The program's start.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Shows the folder window and runs the list window, joined through ListViewModel.
        /// An exception on the window thread is shown in a message box, and the program goes on.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message);
            TreeViewForm treeViewForm = new TreeViewForm();
            ListViewSourceForm listViewSourceForm = new ListViewSourceForm();
            treeViewForm.DesiredFileExtensions = Enum.GetNames(typeof(FileTypes)).Select(x => "." + x).ToList();
            new ListViewModel(listViewSourceForm);
            treeViewForm.OnSelectNode += listViewSourceForm.TreeViewForm_OnSelectNode;
            treeViewForm.Show();
            Application.Run(listViewSourceForm);
        }
    }
}
