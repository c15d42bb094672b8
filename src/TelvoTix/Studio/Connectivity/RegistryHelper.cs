/*
 * Reads and writes string settings under a per-user registry key named after a TelvoTix folder,
 * and turns IPv4 addresses into numbers for comparison.
 */
using System;
using System.Net;
using Microsoft.Win32;

namespace TelvoTix.Studio.Connectivity
{
    public enum TelvoTixRegistryFolder
    {
        RemoteIP
    }

    /// <summary>
    /// The studio's settings, under HKEY_CURRENT_USER\Software\TelvoTix\&lt;folder&gt;.
    /// </summary>
    static class RegistryHelper
    {
        public static string GetSetting(TelvoTixRegistryFolder folder, string name, string defaultValue)
        {
            // A missing key gives null here, and an absent or non-string value gives null from the
            // cast, so either way the default comes back.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath(folder)))
                return key?.GetValue(name) as string ?? defaultValue;
        }

        public static void SaveString(TelvoTixRegistryFolder folder, string name, string value)
        {
            // CreateSubKey opens the key for writing, creating it and any missing parents first.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath(folder)))
                key.SetValue(name, value);
        }

        static string KeyPath(TelvoTixRegistryFolder folder)
        {
            // The enum's name becomes the last part of the path, so RemoteIP gives
            // Software\TelvoTix\RemoteIP.
            return @"Software\TelvoTix\" + folder;
        }
    }

    static class IPAddressExtensions
    {
        /// <summary>
        /// The address as a number, so that two addresses compare equal with ==.
        /// </summary>
        public static uint IPv4(this IPAddress address)
        {
            // The first four bytes are read in the machine's byte order, so the number serves for
            // equality, not for ordering by address.
            return BitConverter.ToUInt32(address.GetAddressBytes(), 0);
        }
    }
}
