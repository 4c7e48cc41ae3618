/*
 * Walks a TreeViewForm's tree from a drive node down to a temp folder, expanding each node on the
 * way. It then checks that the folder lists its subfolder and its .DAT file, and that a left click
 * on the subfolder raises OnSelectNode with its full path and the form's own extension list. Last,
 * it checks that the form's button refreshes the node after files and folders change on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NeuralFileExplorerv2_6.Tests
{
    public class TreeViewFormTests
    {
        [Fact]
        public void ExpandsSelectsAndRefreshesAFolderReachedFromItsDrive()
        {
            string folder = TestFiles.CreateFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub", "inner"));
            File.WriteAllText(Path.Combine(folder, "old.DAT"), string.Empty);
            List<string> extensions = new List<string> { ".DAT" };
            TreeSelectNodeArgs selected = null;

            using (TreeViewForm form = new TreeViewForm())
            {
                form.DesiredFileExtensions = extensions;
                form.OnSelectNode += (sender, e) => selected = e;
                form.Show();
                TreeView treeView = form.Controls.OfType<TreeView>().Single();

                // Of the drive names that are a prefix of the folder, the longest is taken; nodes
                // below it are then looked up by name, one path segment at a time.
                string drive = DriveInfo.GetDrives().Select(x => x.Name).Where(x => folder.StartsWith(x)).OrderBy(x => x.Length).Last();
                TreeNode node = treeView.Nodes[drive];
                node.Expand();
                foreach (string name in folder.Substring(drive.Length).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
                {
                    node = node.Nodes[name];
                    node.Expand();
                }
                // OrderBy makes the check independent of the order in which the tree adds files
                // and folders.
                Assert.Equal(new[] { "old.DAT", "sub" }, node.Nodes.Cast<TreeNode>().Select(x => x.Name).OrderBy(x => x));

                // OnNodeMouseClick is protected on TreeView, so reflection is used to raise the
                // click that the form handles.
                MethodInfo onNodeMouseClick = typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                onNodeMouseClick.Invoke(treeView, new object[] { new TreeNodeMouseClickEventArgs(node.Nodes["sub"], MouseButtons.Left, 1, 0, 0) });
                Assert.Equal(Path.Combine(folder, "sub"), selected.Fullpath);
                // Assert.Same requires the very list assigned to DesiredFileExtensions, not a
                // copy.
                Assert.Same(extensions, selected.DesiredFileExtensions);

                File.WriteAllText(Path.Combine(folder, "new.DAT"), string.Empty);
                File.Delete(Path.Combine(folder, "old.DAT"));
                form.Controls.OfType<Button>().Single().PerformClick();
                // After the refresh, the deleted old.DAT is gone and new.DAT appears.
                Assert.Equal(new[] { "new.DAT", "sub" }, node.Nodes.Cast<TreeNode>().Select(x => x.Name).OrderBy(x => x));

                // A folder deleted while it is expanded goes at the next refresh.
                node.Nodes["sub"].Expand();
                Directory.Delete(Path.Combine(folder, "sub"), true);
                form.Controls.OfType<Button>().Single().PerformClick();
                Assert.Equal(new[] { "new.DAT" }, node.Nodes.Cast<TreeNode>().Select(x => x.Name));
            }
            Directory.Delete(folder, true);
        }
    }
}
