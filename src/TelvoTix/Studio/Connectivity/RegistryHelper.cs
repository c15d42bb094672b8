// SKELETON
using System;
using System.Net;

namespace TelvoTix.Studio.Connectivity
{
    public enum TelvoTixRegistryFolder
    {
        RemoteIP
    }

    static class RegistryHelper
    {
        public static string GetSetting(TelvoTixRegistryFolder folder, string name, string defaultValue) { return defaultValue; }
        public static void SaveString(TelvoTixRegistryFolder folder, string name, string value) { }
    }

    static class IPAddressExtensions
    {
        public static uint IPv4(this IPAddress address) { return BitConverter.ToUInt32(address.GetAddressBytes(), 0); }
    }
}
