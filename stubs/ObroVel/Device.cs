// SKELETON: to be replaced by the simulated ObroVel device stand-in.
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using TelvoTix.Studio.Connectivity.Devices;

namespace ObroVel
{
    public static class Device
    {
        public struct HWInfo
        {
            public static HWInfo Default = new HWInfo { FirmwareVersion = 7.2f, REGCount = 256, FLTCount = 64, BINCount = 256, CWCount = 80, CBCount = 64, CMFCount = 8 };
            public float FirmwareVersion;
            public ushort HardwareRevision;
            public int REGCount, FLTCount, BINCount, CWCount, CBCount, CMFCount;
        }

        public struct Status
        {
            public static Status Empty = new Status();
            public bool RemoteIO, ExtendedFeatureActivation, MonitorMode, RunMode, IOPower;
            public int programChecksum;
            public uint programDate;
            public byte[] updates;
        }

        public struct Config
        {
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ExceptionData
        {
            public uint type;
            public uint address;
            public uint rungNumber;
        }

        public enum FirmwareFile : byte
        {
            IN, OUT, BIN, CB, REG, CW, FLT, TMR, CNT, TMRpreset, CNTpreset, EXCEPTION
        }

        public static Dictionary<FileType, FirmwareFile> firmwareFileTypes = new Dictionary<FileType, FirmwareFile>();
        public static Dictionary<FirmwareFile, FileType> applicationFileTypes = new Dictionary<FirmwareFile, FileType>();

        public static List<NetworkDevice> s3gScanNetwork(IPAddress adapter, int timeoutMs) { return new List<NetworkDevice>(); }
        public static NetworkDevice s3gQueryDevice(IPAddress adapter, IPAddress device, int timeoutMs) { return null; }
        public static int s3gSetDeviceAddress(IPAddress adapter, IPAddress device, IPAddress newAddress) { return 0; }
        public static int s3gConnect(IPAddress adapter, IPAddress device, uint pollMs, ref HWInfo hw) { return 1; }
        public static void s3gDisconnect() { }
        public static int GetConfiguration(IPAddress adapter, byte deviceId, out Config cfg, bool flag) { cfg = new Config(); return 0; }
        public static bool SetConfiguration(IPAddress adapter, byte deviceId, Config cfg) { return false; }
        public static int s3gSetLadderRun(IPAddress adapter, IPAddress device, bool run) { return 0; }
        public static int s3gUploadFile(byte[] buffer) { return 20000; }
        public static bool DownloadProject(TelvoTix_Project project, bool flag) { return false; }
        public static int s3gSetRegister(byte firmwareFile, byte index, double value) { return 0; }
        public static bool ActivateFeature(IPAddress adapter, byte deviceId, int feature, string key) { return false; }
        public static int s3gMonitorStatus(ref Status status, bool monitoring) { return 0; }
        public static void s3gClearRuntimeError() { }
    }
}
