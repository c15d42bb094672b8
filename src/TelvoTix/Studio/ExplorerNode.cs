using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    /// <summary>
    /// A node of the Project Explorer with its own image, registered in the tree's image list
    /// under the node's key.
    /// </summary>
    public class ExplorerNode : TreeNode
    {
        private string key;
        private Image image;

        public event TreeNodeMouseClickEventHandler OnDoubleClick;

        public bool EnableRename { get; set; }

        /// <summary>
        /// TreeNode.Clone creates the copy through this constructor.
        /// </summary>
        public ExplorerNode()
        {
        }

        public ExplorerNode(string key, Image image)
            : this(key, image, null)
        {
        }

        /// <summary>
        /// The parent, a TreeView or a TreeNode, gets the node at once; with null it stays
        /// unattached.
        /// </summary>
        public ExplorerNode(string key, Image image, object parent)
        {
            this.key = key;
            this.image = image;

            if (parent is TreeView)
                ((TreeView)parent).Nodes.Add(this);
            else if (parent is TreeNode)
                ((TreeNode)parent).Nodes.Add(this);

            Refresh(false);
        }

        public void Click(TreeNodeMouseClickEventArgs e)
        {
        }

        public void DoubleClick(TreeNodeMouseClickEventArgs e)
        {
            if (OnDoubleClick != null)
                OnDoubleClick(this, e);
        }

        /// <summary>
        /// Renames the program of a program or subroutine node; an open editor is reopened on
        /// the renamed program. Any other node keeps its label.
        /// </summary>
        public void LabelChange(NodeLabelEditEventArgs e)
        {
            ProjectExplorer explorer = ProjectExplorer.Instance;
            LadderLibrary library = FileManager.ActiveProject.LadderLibrary;
            XMLLadderProgram ladderProgram = null;
            if (Parent == explorer.categoryNodeLadderPrograms || Parent == explorer.categoryNodeSubroutines)
                ladderProgram = library[Text];

            if (ladderProgram == null)
            {
                e.CancelEdit = true;
                return;
            }

            ladderProgram.ProgramName = e.Label;
            if (LadderEditor.DisplayedDocuments.ContainsKey(Name))
            {
                LadderEditor.DisplayedDocuments[Name].Close();
                new LadderEditor(ladderProgram, false).Show(MainForm.Instance.dockPanel, DockState.Document);
            }

            Name = Text = e.Label;
            FileManager.SaveRequired = true;

            foreach (XMLLadderProgram prog in library.Programs)
                explorer.UpdateLadderSubroutineNodes(prog);
        }

        public void SetParent(TreeNode parent)
        {
            Remove();
            parent.Nodes.Add(this);
            Refresh(true);
        }

        /// <summary>
        /// Shows the node's image; with includeChildren the child nodes are refreshed too.
        /// </summary>
        public void Refresh(bool includeChildren)
        {
            // A copy made by TreeNode.Clone has no key of its own and keeps the image keys it
            // copied.
            if (TreeView == null || key == null)
                return;

            ImageList imageList = TreeView.ImageList;
            if (imageList != null && image != null && !imageList.Images.ContainsKey(key))
                imageList.Images.Add(key, image);
            ImageKey = SelectedImageKey = key;

            if (includeChildren)
                foreach (TreeNode node in Nodes)
                    if (node is ExplorerNode)
                        ((ExplorerNode)node).Refresh(true);
        }
    }
}

namespace TelvoTix.Studio.ObroVel
{
    /// <summary>
    /// The "Barcode Database" node of the Project Explorer.
    /// </summary>
    public class DeviceDatabaseNode : ExplorerNode
    {
        public DeviceDatabaseNode(string key, Image image, object parent)
            : base(key, image, parent)
        {
        }
    }
}
