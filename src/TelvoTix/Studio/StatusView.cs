using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    /// <summary>
    /// A document showing the live state of a connected device.
    /// </summary>
    public abstract class StatusView : DockContent
    {
        /// <summary>
        /// The open status views by name; the global view has the key "". Views remove
        /// themselves when they close.
        /// </summary>
        public static Dictionary<string, StatusView> DisplayedStatusViews = new Dictionary<string, StatusView>();

        /// <summary>
        /// Typed exactly as the ObroVel connection manager, so that inside ObroVelStatusView the
        /// name reaches both this instance and the type's static events (C#'s Color Color rule).
        /// </summary>
        protected global::ObroVel.ConnectionManager ConnectionManager
        {
            get { return global::ObroVel.ConnectionManager.Instance; }
        }

        public abstract void ClearStatus();
        public abstract void UpdateStatus(bool online, Dictionary<uint, object> registers);
    }
}
