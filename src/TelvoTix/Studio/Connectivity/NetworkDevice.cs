// SKELETON
using System.Net;

namespace TelvoTix.Studio.Connectivity.Devices
{
    public class NetworkDevice
    {
        public IPAddress IPAddress;
        public IPAddress AdapterIP;
        public global::ObroVel.Device.HWInfo HWInfo;
        public byte ID;
        public bool BootloaderMode;
    }
}
