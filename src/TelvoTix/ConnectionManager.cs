/*
 * Defines the contract that every device connection of the platform fulfils, plus the state they
 * all share. The static Action fields are the notification points: subscribers assign to them, and
 * because they are static, every subclass and instance shares them. FindNetworkAdapters fills a
 * static address list that subclasses can expose through NetworkAdapters, while globalRegisters
 * caches register values per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TelvoTix
{
    /// <summary>
    /// Carries no data; it only fills the second argument of OnRunningLaddersUpdated.
    /// </summary>
    public class TelvoTixPLCStatus
    {
    }

    /// <summary>
    /// The connection to a device of the platform. The callbacks are static and may be raised
    /// off the UI thread.
    /// </summary>
    public abstract class ConnectionManager
    {
        public static Action<bool> OnConnect;
        public static Action<bool> OnDisconnect;
        public static Action<string, bool> OnLadderRunChanged;
        public static Action<string, bool> OnMonitorChanged;
        public static Action<bool, Dictionary<uint, object>> OnStatusUpdated;
        public static Action<string> OnUploadProject;
        public static Action<string, TelvoTixPLCStatus> OnRunningLaddersUpdated;

        /// <summary>
        /// Shared by all instances and rebuilt whole by FindNetworkAdapters.
        /// </summary>
        protected static List<IPAddress> networkAdapters = new List<IPAddress>();
        protected IPAddress selectedAdapter;

        /// <summary>
        /// Last known value of every register, keyed by (FileType &lt;&lt; 8) | address.
        /// </summary>
        public Dictionary<uint, object> globalRegisters = new Dictionary<uint, object>();

        /// <summary>
        /// Rebuilds the list of this machine's IPv4 adapter addresses.
        /// </summary>
        public static void FindNetworkAdapters()
        {
            // Cleared first, so a repeated scan neither keeps adapters that went down nor lists
            // one twice.
            networkAdapters.Clear();
            // Only interfaces that are up and not loopback count, and of their unicast addresses
            // only IPv4 ones are kept.
            networkAdapters.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork));
        }

        public abstract Exception RuntimeError { get; }
        public abstract Multimedia.Timer UpdateTimer { get; }
        public abstract List<IPAddress> NetworkAdapters { get; }
        public abstract IPAddress SelectedAdapter { get; set; }
        public abstract string ConnectionTarget { get; }
        public abstract bool Connected { get; }
        public abstract bool Online { get; }
        public abstract bool Monitoring { get; }
        public abstract int PollInterval { get; set; }
        public abstract string TargetChecksum { get; }

        public abstract bool Connect(string address);
        public abstract void Disconnect();
        public abstract object GetConfiguration();
        public abstract bool SetConfiguration(object configData);
        public abstract bool RunProgram(string programName);
        public abstract bool StopProgram(string programName);
        public abstract bool UploadProject(string directoryPath);
        public abstract bool DownloadProject(TelvoTix_Project project);
        public abstract bool MonitorProgram(string programName, bool monitor);
        /// <summary>
        /// Takes an int, the same type that Compile stores in program.Checksum.
        /// </summary>
        public abstract bool CompareProgramChecksum(int checksum);
        public abstract bool SetRegister(FileType fileType, int index, double value);
        public abstract bool ActivateFeature(int feature, string key);
        /// <summary>
        /// Has the (object, EventArgs) shape of an event handler, so it can be attached directly to
        /// a timer's event.
        /// </summary>
        public abstract void UpdateStatus(object sender, EventArgs e);
        public abstract void Dispose();
    }
}
