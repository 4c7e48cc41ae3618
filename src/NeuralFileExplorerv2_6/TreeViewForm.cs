/*
 * Shows the drives plus the Documents and Desktop folders as a lazily filled folder tree in a
 * dockable pane, and tells subscribers which path the user picked. Building a root lists its first
 * level, and clicking or expanding a folder lists its children and its children's children, so the
 * folders revealed by opening a parent come with their own entries already listed. Node Name holds
 * the bare entry name and is the key for every de-duplication, while Tag holds the full path, as a
 * string or a DirectoryInfo. Clicks and expansions only add entries; the refresh button is the one
 * path that also removes them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using NeuralFileExplorerv2_6.Properties;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;


namespace NeuralFileExplorerv2_6
{
    public partial class TreeViewForm : DockContent
    {
        /// <summary>
        /// Passed unchanged into every TreeSelectNodeArgs this form raises; nothing here fills or
        /// reads it, so subscribers get whatever the owner last assigned, null included.
        /// </summary>
        public List<String> DesiredFileExtensions;

        /// <summary>
        /// Raised after a node is clicked or before it expands, once its children have been brought
        /// up to date; the sender is the tree view, not this form.
        /// </summary>
        public event SelectNodeHandler OnSelectNode;

        /// <summary>
        /// Raised before a node collapses, carrying the tree's own TreeViewCancelEventArgs, so a
        /// handler that casts the arguments can set Cancel to keep the node open.
        /// </summary>
        public event EventHandler OnCollapseNode;

        public TreeViewForm()
        {

            // Must run first: it creates treeView1 and the image list that the calls below use.
            this.InitializeComponent();

            this.PopulateTreeView();
            this.treeView1.NodeMouseClick += this.treeView1_NodeMouseClick;
            this.treeView1.BeforeCollapse += this.treeView1_BeforeCollapse;
            this.treeView1.BeforeExpand += this.treeView1_BeforeExpand;

        }

        /// <summary>
        /// Removes each child of baseNode whose Name matches no entry in either listing. It walks
        /// from the last index down, so removing a node does not shift the ones still to be
        /// checked. Names are compared with ordinal, case-sensitive Equals, e.g. a node "Data"
        /// survives only if a listing holds exactly "Data".
        /// </summary>
        private void RemoveNodes(TreeNode baseNode, DirectoryInfo[] dirInfos, FileInfo[] fileInfos)
        {
            for (int i = baseNode.Nodes.Count - 1; i >= 0; i--)
            {
                if (dirInfos.ToList().FindIndex(x => x.Name.Equals(baseNode.Nodes[i].Name)) < 0 && 
                    fileInfos.ToList().FindIndex(x => x.Name.Equals(baseNode.Nodes[i].Name)) < 0)
                {
                    baseNode.Nodes[i].Remove();
                }
            }
        }

        /// <summary>
        /// Drops each root whose Name is not a current drive name. The Documents and Desktop roots
        /// are named after their folder, such as "Desktop", never a drive name like "C:\", so each
        /// refresh removes them and PopulateTreeView adds them back collapsed and re-listed.
        /// </summary>
        private void RemoveNodes(DriveInfo[] driveInfos)
        {
            for(int i = this.treeView1.Nodes.Count-1; i >= 0; i--)
            {
                if (driveInfos.ToList().FindIndex(x => x.Name.Equals(this.treeView1.Nodes[i].Name)) < 0)
                {
                    this.treeView1.Nodes[i].Remove();
                }
            }
        }

        /// <summary>
        /// Adds one root per drive, listed one level deep, then the Documents and Desktop
        /// shortcuts. A root is added only if its key is missing, so on a refresh an existing drive
        /// node keeps its expanded state and the freshly built duplicate, children included, is
        /// discarded.
        /// </summary>
        private void PopulateTreeView()
        {
            TreeNode rootNode = null;

            DriveInfo[] driveInfos = DriveInfo.GetDrives();

            for(int i = 0; i < driveInfos.Length; i++)
            {
                // Text, Name and Tag all hold the drive name, which is also the prefix that child
                // Tags are combined with.
                rootNode = new TreeNode(driveInfos[i].Name);
                rootNode.Name = driveInfos[i].Name;
                rootNode.Tag = driveInfos[i].Name;
                rootNode.ImageKey = "Disk.PNG";
                rootNode.SelectedImageIndex = 0;

                // Listing the node before it is added gives it children, and so an expand glyph,
                // as soon as it appears.
                this.CheckNodeStatus(rootNode, driveInfos[i]);

                if (this.treeView1.Nodes.ContainsKey(rootNode.Text) == false)
                {
                    this.treeView1.Nodes.Add(rootNode);
                }
            }

            String pathDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.AddShortcuts(pathDocuments);

            String pathDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            this.AddShortcuts(pathDesktop);
        }

        /// <summary>
        /// Adds a root named after the folder's last segment but tagged with a DirectoryInfo, so
        /// child Tags combine with the folder's full path rather than its name. If a root with that
        /// name already exists, the new one is dropped.
        /// </summary>
        private void AddShortcuts(String path)
        {
            DirectoryInfo info = new DirectoryInfo(path);
            TreeNode node = new TreeNode(path);
            node.Text = info.Name;
            node.Name = info.Name;
            node.Tag = info;
            node.ImageKey = "folder.PNG";
            node.SelectedImageIndex = 1;

            this.CheckNodeStatus(node, info);

            if (this.treeView1.Nodes.ContainsKey(node.Text) == false)
            {
                this.treeView1.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Lists a drive's root folder one level deep into node. If the folder listing fails, the
        /// method returns and the node stays empty, and only this step also catches IOException. If
        /// the file listing fails, the folders already added are kept.
        /// </summary>
        private void CheckNodeStatus(TreeNode node, DriveInfo info)
        {
            DirectoryInfo drive = info.RootDirectory;
            DirectoryInfo[] dirInfos = new DirectoryInfo[0];
            FileInfo[] fileInfos = new FileInfo[0];
            TreeNode childNode;

            try
            {
                dirInfos = drive.GetDirectories();
            }
            catch (IOException)
            {
                //Ignore when the drive is not ready.
                return;
            }
            catch (AccessViolationException)
            {
                return;
            }
            catch(UnauthorizedAccessException)
            {
                return;
            }

            //add the directories as nodes
            if (dirInfos.Length != 0)
            {
                for (int i = 0; i < dirInfos.Length; i++)
                {
                    childNode = new TreeNode(dirInfos[i].Name);
                    childNode.Name = dirInfos[i].Name;
                    // Path.Combine on the drive name gives full paths, e.g. "C:\" and "Users" give
                    // "C:\Users".
                    childNode.Tag = Path.Combine(node.Tag.ToString(), dirInfos[i].Name);
                    childNode.ImageKey = "folder.PNG";
                    childNode.SelectedImageIndex = 1;

                    // The key check uses Text, which equals Name here, so an entry already present
                    // is not added twice; TreeNodeCollection compares keys without regard to case.
                    if (node.Nodes.ContainsKey(childNode.Text) == false)
                    {
                        node.Nodes.Add(childNode);
                    }
                }
            }

            try
            {
                if (drive.Exists) { fileInfos = drive.GetFiles(); }
            }
            catch (AccessViolationException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }

            if (fileInfos.Length != 0)
            {
                for (int i = 0; i < fileInfos.Length; i++)
                {
                    childNode = new TreeNode(fileInfos[i].Name);
                    childNode.Name = fileInfos[i].Name;
                    childNode.Tag = Path.Combine(node.Tag.ToString(), fileInfos[i].Name);
                    childNode.ImageKey = "doc.PNG";
                    childNode.SelectedImageIndex = 2;

                    if (node.Nodes.ContainsKey(childNode.Text) == false)
                    {
                        node.Nodes.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Does the same one-level listing for a folder, used for the shortcuts and, through
        /// GetDirectoriesAndFiles, for each subfolder of a clicked or expanded folder. A folder
        /// that does not exist leaves the node as it is, and unlike the drive overload this one
        /// does not catch IOException.
        /// </summary>
        private void CheckNodeStatus(TreeNode node, DirectoryInfo info)
        {
            DirectoryInfo[] dirInfos = new DirectoryInfo[0];
            FileInfo[] fileInfos = new FileInfo[0];
            TreeNode childNode;

            try
            {
                if(info.Exists) { dirInfos = info.GetDirectories(); }
            }
            catch (AccessViolationException)
            {
                return;
            }
            catch(UnauthorizedAccessException)
            {
                return;
            }

            //add the directories as nodes
            if (dirInfos.Length != 0)
            {
                for (int i = 0; i < dirInfos.Length; i++)
                {
                    childNode = new TreeNode(dirInfos[i].Name);
                    childNode.Name = dirInfos[i].Name;
                    // node.Tag may be a string or a DirectoryInfo; both give the path used as the
                    // prefix through ToString.
                    childNode.Tag = Path.Combine(node.Tag.ToString(), dirInfos[i].Name);
                    childNode.ImageKey = "folder.PNG";
                    childNode.SelectedImageIndex = 1;

                    if (node.Nodes.ContainsKey(childNode.Text) == false)
                    {
                        node.Nodes.Add(childNode);
                    }
                }
            }

            try
            {
                if (info.Exists) { fileInfos = info.GetFiles(); }
            }
            catch (AccessViolationException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }

            if (fileInfos.Length != 0)
            {
                for (int i = 0; i < fileInfos.Length; i++)
                {
                    childNode = new TreeNode(fileInfos[i].Name);
                    childNode.Name = fileInfos[i].Name;
                    childNode.Tag = Path.Combine(node.Tag.ToString(), fileInfos[i].Name);
                    childNode.ImageKey = "doc.PNG";
                    childNode.SelectedImageIndex = 2;

                    if (node.Nodes.ContainsKey(childNode.Text) == false)
                    {
                        node.Nodes.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the listed subfolders and files under nodeToAddTo and lists each subfolder one
        /// level deeper, so a folder just revealed shows an expand glyph when it has contents.
        /// Nodes that already exist are kept, not replaced.
        /// </summary>
        private void GetDirectoriesAndFiles(DirectoryInfo[] subDirs, FileInfo[] files, TreeNode nodeToAddTo)
        {
            TreeNode childNode; 

            //add the directories as nodes
            foreach (DirectoryInfo subDir in subDirs)
            {
                childNode = new TreeNode(subDir.Name);
                childNode.Name = subDir.Name;
                childNode.Tag = Path.Combine(nodeToAddTo.Tag.ToString(), subDir.Name);
                childNode.ImageKey = "folder.PNG";
                childNode.SelectedImageIndex = 1;

                if (nodeToAddTo.Nodes.ContainsKey(childNode.Text) == false)
                {
                    nodeToAddTo.Nodes.Add(childNode);
                }

                DirectoryInfo childInfo = new DirectoryInfo(subDir.FullName);
                // Fetches whichever node now holds this name, the one just added or one already
                // present, so an existing node's children are topped up too. The lookup cannot
                // come back empty, because the name was just checked or added.
                childNode = nodeToAddTo.Nodes.Find(subDir.Name, false)[0];
                this.CheckNodeStatus(childNode, childInfo);
            }

            //add the files as the nodes
            foreach (FileInfo file in files)
            {
                childNode = new TreeNode(file.Name);
                childNode.Name = file.Name;
                childNode.Tag = Path.Combine(nodeToAddTo.Tag.ToString(), file.Name);
                childNode.ImageKey = "doc.PNG";
                childNode.SelectedImageIndex = 2;

                if (nodeToAddTo.Nodes.ContainsKey(childNode.Text) == false)
                {
                    nodeToAddTo.Nodes.Add(childNode);
                }
            }
        }

        /// <summary>
        /// Drops vanished drives, adds new drives and the shortcuts, then resyncs the expanded
        /// branches of every root. The removal must come first, because PopulateTreeView skips any
        /// name that is still present.
        /// </summary>
        private void RefreshNodes()
        {
            this.RemoveNodes(DriveInfo.GetDrives());
            this.PopulateTreeView();
            for (int i = 0; i < this.treeView1.Nodes.Count; i++)
            {
                this.UpdateNodes(this.treeView1.Nodes[i]);
            }
        }

        /// <summary>
        /// Resyncs only expanded nodes, depth first; collapsed branches are updated when they next
        /// expand. New entries are added before recursing, and stale ones are removed afterwards
        /// against a fresh listing. A folder deleted since it was expanded keeps its nodes until its
        /// parent removes it, and one that can no longer be listed keeps them as they are.
        /// </summary>
        private void UpdateNodes(TreeNode baseNode)
        {
            if (baseNode.IsExpanded)
            {
                DirectoryInfo info = new DirectoryInfo(baseNode.Tag.ToString());
                this.UpdateChildNodes(baseNode);

                for (int i = 0; i < baseNode.Nodes.Count; i++)
                {
                    this.UpdateNodes(baseNode.Nodes[i]);
                }

                if (info.Exists)
                {
                    try
                    {
                        this.RemoveNodes(baseNode, info.GetDirectories(), info.GetFiles());
                    }
                    catch (UnauthorizedAccessException)
                    {
                        return;
                    }
                }
            }

        }

        private void treeView1_NodeMouseClick(object sender,
    TreeNodeMouseClickEventArgs e)
        {

            TreeNode newSelected = e.Node;
            // Adds missing children and grandchildren before subscribers are told, so they see the
            // node up to date; a file node is left as it is. Any mouse button triggers this.
            this.UpdateChildNodes(newSelected);

            // Once UpdateChildNodes has run, a folder's Tag is a DirectoryInfo, while a file's Tag
            // stays a path string; Fullpath comes from either through ToString.
            TreeSelectNodeArgs ex = new TreeSelectNodeArgs(e.Node.Tag, this.DesiredFileExtensions, e);

            this.OnSelectNode?.Invoke(sender, ex);

        }

        private void treeView1_BeforeExpand(object sender,
            TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;
            // Fills the node's next level before it opens, so each child folder that has contents
            // shows an expand glyph.
            this.UpdateChildNodes(node);

            TreeSelectNodeArgs ex = new TreeSelectNodeArgs(e.Node.Tag, this.DesiredFileExtensions, e);

            this.OnSelectNode?.Invoke(sender, ex);
        }

        /// <summary>
        /// Adds missing children but never removes any; stale entries are removed only through
        /// RefreshNodes. A node whose Tag is not an existing folder, such as a file, is left
        /// untouched, and so is a folder that can't be listed.
        /// </summary>
        private void UpdateChildNodes(TreeNode rootNode)
        {
            // Tag.ToString() gives the path whether the Tag is still a string or already a
            // DirectoryInfo.
            DirectoryInfo nodeInfo = new DirectoryInfo(rootNode.Tag.ToString()); 
            if (nodeInfo.Exists)
            {
                // Replaces a string Tag with a DirectoryInfo for the same path; children go on
                // combining with its ToString.
                rootNode.Tag = nodeInfo;
                try
                {
                    // Both listings are taken before any node is added, so a denied file listing
                    // adds nothing, not even the folders.
                    GetDirectoriesAndFiles(nodeInfo.GetDirectories(), nodeInfo.GetFiles(), rootNode);
                }
                catch (UnauthorizedAccessException)
                {
                    return;
                }
            }
        }

        private void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            this.OnCollapseNode?.Invoke(sender, e);
        }

        private void btn_refresh_Click(object sender, EventArgs e)
        {
            this.RefreshNodes();
        }
    }
}
