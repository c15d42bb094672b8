// SKELETON
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    public class CrossRefWindow : ToolWindow
    {
        public static CrossRefWindow GetCrossRefWindow(XMLLadderProgram program, bool show) { return null; }
    }
}
