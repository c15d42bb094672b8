// SKELETON
using System.Drawing;
using System.Windows.Forms;

namespace TelvoTix.Studio
{
    public class ExplorerNode : TreeNode
    {
        public event TreeNodeMouseClickEventHandler OnDoubleClick;
        public bool EnableRename { get; set; }
        public ExplorerNode(string key, Image image) : this(key, image, null) { }
        public ExplorerNode(string key, Image image, object parent) { }
        public void Click(TreeNodeMouseClickEventArgs e) { }
        public void DoubleClick(TreeNodeMouseClickEventArgs e) { }
        public void LabelChange(NodeLabelEditEventArgs e) { }
        public void SetParent(TreeNode parent) { }
        public void Refresh(bool b) { }
    }
}

namespace TelvoTix.Studio.ObroVel
{
    public class DeviceDatabaseNode : ExplorerNode
    {
        public DeviceDatabaseNode(string key, Image image, object parent) : base(key, image, parent) { }
    }
}
