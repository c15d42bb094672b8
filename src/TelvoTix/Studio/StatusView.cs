// SKELETON
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    public abstract class StatusView : DockContent
    {
        public static Dictionary<string, StatusView> DisplayedStatusViews = new Dictionary<string, StatusView>();

        protected global::ObroVel.ConnectionManager ConnectionManager
        {
            get { return global::ObroVel.ConnectionManager.Instance; }
        }

        public abstract void ClearStatus();
        public abstract void UpdateStatus(bool online, Dictionary<uint, object> registers);
    }
}
