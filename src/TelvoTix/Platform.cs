/*
 * Gathers the studio's static services around the IDE class. LockEnvironment records lock owners
 * in a set that KeyMessageFilter checks on each keyboard message and that drives the wait cursor.
 * The NotifyUser overloads all end in the string version, which moves to the UI thread when needed
 * and picks the buttons and icon from the notice type. The nested Platform class exposes the
 * ObroVel compiler and connection singletons, compiles with output to the Debug window and caches
 * status views by name. Its Comms class keeps a map of the devices found on the network adapters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using TelvoTix.Studio;
using TelvoTix.Studio.Connectivity;
using TelvoTix.Studio.Connectivity.Devices;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix
{
    /// <summary>
    /// A device platform of the studio.
    /// </summary>
    public class Platform
    {
    }

    static class IDE
    {
        /// <summary>
        /// Swallows keyboard input while the environment is locked.
        /// </summary>
        class KeyMessageFilter : IMessageFilter
        {
            /// <summary>
            /// Returning true drops the message, so keyboard messages are eaten only while a lock
            /// is held; the filter acts only once it is added to the application's message filters.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYFIRST (0x100) to WM_KEYLAST (0x109)
                return lockOwners.Count > 0 && m.Msg >= 0x100 && m.Msg <= 0x109;
            }
        }

        /// <summary>
        /// A set, so an owner that locks twice is released by a single unlock, and the lock lasts
        /// until every owner has unlocked.
        /// </summary>
        static HashSet<object> lockOwners = new HashSet<object>();

        public static IMessageFilter keyMessageFilter = new KeyMessageFilter();

        /// <summary>
        /// Never raised: the studio has one platform.
        /// </summary>
        public static Action<TelvoTix.Platform> OnPlatformChange;

        /// <summary>
        /// Locks or unlocks the environment for an owner; while any owner holds a lock, keyboard
        /// input is ignored and the wait cursor shows.
        /// </summary>
        public static void LockEnvironment(bool locked, object owner)
        {
            if (locked)
                lockOwners.Add(owner);
            else
                lockOwners.Remove(owner);
            // The wait cursor follows whether any owner remains.
            Application.UseWaitCursor = lockOwners.Count > 0;
        }

        public static DialogResult NotifyUser(NotifyType type)
        {
            // A null message falls through to the type's default text.
            return NotifyUser(type, (string)null);
        }

        public static DialogResult NotifyUser(NotifyType type, Exception exception)
        {
            // The default text is always shown here, followed by the exception's message after a
            // blank line.
            return NotifyUser(type, DefaultMessage(type) + "\n\n" + exception.Message);
        }

        /// <summary>
        /// Shows the message, or the type's default text when there is none. Requests and runtime
        /// errors ask Yes or No.
        /// </summary>
        public static DialogResult NotifyUser(NotifyType type, string message)
        {
            MainForm mainForm = MainForm.Instance;
            // When called off the UI thread, it reruns itself there through Invoke and returns
            // that dialog's result.
            if (mainForm != null && mainForm.InvokeRequired)
                return (DialogResult)mainForm.Invoke(new Func<DialogResult>(() => NotifyUser(type, message)));

            string text = string.IsNullOrEmpty(message) ? DefaultMessage(type) : message;
            string name = type.ToString();
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Error;

            // Tested before the prefixes; the other ERROR_ types keep the OK button and Error
            // icon.
            if (type == NotifyType.ERROR_EXCEPTION)
            {
                text += "\n\nClear the runtime error on the device?";
                buttons = MessageBoxButtons.YesNo;
            }
            else if (name.StartsWith("REQUEST_"))
            {
                buttons = MessageBoxButtons.YesNo;
                icon = MessageBoxIcon.Question;
            }
            else if (name.StartsWith("WARNING_"))
                icon = MessageBoxIcon.Warning;
            else if (name.StartsWith("INFO_"))
                icon = MessageBoxIcon.Information;

            return MessageBox.Show(text, "TelvoTix Studio", buttons, icon);
        }

        static string DefaultMessage(NotifyType type)
        {
            switch (type)
            {
                case NotifyType.ERROR_FILE_OPEN: return "The file could not be opened.";
                case NotifyType.ERROR_PROJECT_SAVE: return "The project could not be saved.";
                case NotifyType.ERROR_CONNECTION_REQUIRED: return "This action requires a connection to a device.";
                case NotifyType.ERROR_LADDER_RUN: return "The device could not run the ladder program.";
                case NotifyType.ERROR_LADDER_STOP: return "The device could not stop the ladder program.";
                case NotifyType.ERROR_LADDER_LOAD: return "The ladder program could not be loaded.";
                case NotifyType.ERROR_EXCEPTION: return "The device reported a runtime error.";
                case NotifyType.REQUEST_FILE_OVERWRITE: return "The file already exists. Overwrite it?";
                case NotifyType.REQUEST_DOWNLOAD_PROJECT: return "The project on the device differs. Download the project?";
                case NotifyType.WARNING_MISC: return "Warning.";
                case NotifyType.INFO_MISC: return "Information.";
                case NotifyType.REQUEST_MISC: return "Continue?";
                // Covers ERROR_MISC and any type not listed.
                default: return "An error occurred.";
            }
        }

        /// <summary>
        /// The ObroVel platform.
        /// </summary>
        public static class Platform
        {
            public static string ProjectExtension
            {
                get { return FileManager.LADDER_EXT; }
            }

            public static string Name
            {
                get { return "ObroVel"; }
            }

            public static TelvoTix.Compiler Compiler
            {
                // Returns the ObroVel singleton, whose Messages list Compile below reads.
                get { return global::ObroVel.Compiler.Instance; }
            }

            public static TelvoTix.ConnectionManager ConnectionManager
            {
                get { return global::ObroVel.ConnectionManager.Instance; }
            }

            /// <summary>
            /// Compiles a program and shows its messages in the Debug window.
            /// </summary>
            public static bool Compile(TelvoTix_Project project, XMLLadderProgram program)
            {
                // Old build messages are cleared first, and messages are added whether or not the
                // compile failed, so errors reach the Debug window.
                Debugger.ClearBuild();
                bool success = global::ObroVel.Compiler.Instance.Compile(program, project) != null;
                Debugger.AddMessages(global::ObroVel.Compiler.Instance.Messages);
                return success;
            }

            /// <summary>
            /// Returns the status view of that name, creating it once; the name "" is the device's
            /// global status.
            /// </summary>
            public static StatusView GetStatusView(XMLLadderProgram program, string name, bool show)
            {
                StatusView view;
                // The program is set only when the view is created; a later call with the same
                // name and another program returns the old view unchanged.
                if (!StatusView.DisplayedStatusViews.TryGetValue(name, out view))
                {
                    global::ObroVel.ObroVelStatusView statusView = new global::ObroVel.ObroVelStatusView();
                    statusView.ladderProgram = program;
                    statusView.Name = name;
                    view = statusView;
                    StatusView.DisplayedStatusViews.Add(name, view);
                }
                if (show)
                    view.Show(MainForm.Instance.dockPanel, DockState.Document);
                return view;
            }

            /// <summary>
            /// Finds devices on the network; the ObroVel communication library answers.
            /// </summary>
            public static class Comms
            {
                /// <summary>
                /// Keyed by a device's IPv4 address as a uint, so there is one entry per address.
                /// </summary>
                public static Dictionary<uint, NetworkDevice> networkDevices = new Dictionary<uint, NetworkDevice>();

                public static void ScanNetworkDevices(int timeoutMs)
                {
                    // Rebuilt from scratch on each scan; a device that answers on two adapters
                    // keeps the later entry.
                    networkDevices.Clear();
                    foreach (IPAddress adapter in ConnectionManager.NetworkAdapters)
                        foreach (NetworkDevice device in global::ObroVel.Device.s3gScanNetwork(adapter, timeoutMs))
                            networkDevices[device.IPAddress.IPv4()] = device;
                }

                public static void QueryRemote3GDeviceInfo(IPAddress adapter, IPAddress device, int timeoutMs)
                {
                    NetworkDevice found = global::ObroVel.Device.s3gQueryDevice(adapter, device, timeoutMs);
                    // A query with no answer leaves the map as it was; an answer is stored under
                    // the queried address.
                    if (found != null)
                        networkDevices[device.IPv4()] = found;
                }

                /// <summary>
                /// Gives each device found on the adapter the adapter's first three octets and its
                /// ID as its address.
                /// </summary>
                public static void NormalizeNetworkDevices(IPAddress adapter)
                {
                    // One buffer is reused and only its last byte changes per device, so adapter
                    // w.x.y.10 and device ID 7 give w.x.y.7.
                    byte[] bytes = adapter.GetAddressBytes();
                    // Only devices found through this adapter are renumbered.
                    foreach (NetworkDevice device in networkDevices.Values.Where(d => d.AdapterIP.IPv4() == adapter.IPv4()))
                    {
                        bytes[3] = device.ID;
                        global::ObroVel.Device.s3gSetDeviceAddress(adapter, device.IPAddress, new IPAddress(bytes));
                    }
                }
            }
        }
    }
}
