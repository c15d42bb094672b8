using System.Net;

namespace TelvoTix.Studio.Connectivity.Devices
{
    /// <summary>
    /// A device found by a network scan, and the adapter it was found on.
    /// </summary>
    public class NetworkDevice
    {
        public IPAddress IPAddress;
        public IPAddress AdapterIP;
        public global::ObroVel.Device.HWInfo HWInfo;
        public byte ID;
        public bool BootloaderMode;
    }
}
