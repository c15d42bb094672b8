using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    /// <summary>
    /// A docked tool window of the studio.
    /// </summary>
    public class ToolWindow : DockContent
    {
    }
}
