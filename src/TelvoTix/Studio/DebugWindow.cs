// SKELETON
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelvoTix.Studio
{
    public static class Debugger
    {
        public enum Image { ERROR, WARNING, INFO }
        public static void ClearBuild() { }
        public static void AddMessages(IEnumerable<DebugLocator> messages) { }
    }

    public class DebugWindow : ToolWindow
    {
        static ImageList imageList = new ImageList();
        public static ImageList ImageList { get { return imageList; } }
        public static DebugWindow Instance { get; private set; }
        public DebugWindow() { Instance = this; }
    }
}
