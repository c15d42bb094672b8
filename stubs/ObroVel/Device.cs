// Stand-in for the ObroVel device and its communication library (the s3g calls): a simulated
// device population kept in this process. Nothing is sent on any network; every answer comes
// from the state of the simulated devices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using TelvoTix.Studio.Connectivity;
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
            public string Name;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ExceptionData
        {
            public uint address;
            public uint type;
            public uint rungNumber;
        }

        public enum FirmwareFile : byte
        {
            IN, OUT, BIN, CB, REG, CW, FLT, TMR, CNT, TMRpreset, CNTpreset, EXCEPTION
        }

        public static Dictionary<FileType, FirmwareFile> firmwareFileTypes = new Dictionary<FileType, FirmwareFile>
        {
            { FileType.IN, FirmwareFile.IN }, { FileType.OUT, FirmwareFile.OUT }, { FileType.BIN, FirmwareFile.BIN },
            { FileType.CB, FirmwareFile.CB }, { FileType.REG, FirmwareFile.REG }, { FileType.CW, FirmwareFile.CW },
            { FileType.FLT, FirmwareFile.FLT }, { FileType.TMR, FirmwareFile.TMR }, { FileType.CNT, FirmwareFile.CNT }
        };

        public static Dictionary<FirmwareFile, FileType> applicationFileTypes = new Dictionary<FirmwareFile, FileType>
        {
            { FirmwareFile.IN, FileType.IN }, { FirmwareFile.OUT, FileType.OUT }, { FirmwareFile.BIN, FileType.BIN },
            { FirmwareFile.CB, FileType.CB }, { FirmwareFile.REG, FileType.REG }, { FirmwareFile.CW, FileType.CW },
            { FirmwareFile.FLT, FileType.FLT }, { FirmwareFile.TMR, FileType.TMR }, { FirmwareFile.CNT, FileType.CNT },
            { FirmwareFile.TMRpreset, FileType.TMR }, { FirmwareFile.CNTpreset, FileType.CNT }
        };

        const ushort OctoRevision = 34610;
        const int ModuleCount = 9;

        /// <summary>
        /// One simulated device: its address, hardware, program and register files.
        /// </summary>
        class SimulatedDevice
        {
            public IPAddress Adapter;
            public IPAddress Address;
            public HWInfo Hardware;
            public bool Bootloader;
            public bool Running;
            public string ProjectText;
            public int ProgramChecksum;
            public uint ProgramDate;
            public Config Config;
            public ExceptionData? Fault;
            public Dictionary<FirmwareFile, double[]> Files;

            public SimulatedDevice(IPAddress adapter, IPAddress address, ushort revision, int slaves)
            {
                this.Adapter = adapter;
                this.Address = address;
                this.Hardware = HWInfo.Default;
                this.Hardware.HardwareRevision = revision;
                // The Octo has the full register file; the other models half of it.
                this.Hardware.REGCount = revision == OctoRevision ? 256 : 128;
                this.Config.Name = (revision == OctoRevision ? "Octo " : "ObroVel ") + this.ID;
                this.Files = new Dictionary<FirmwareFile, double[]>
                {
                    { FirmwareFile.IN, new double[ModuleCount * 8] }, { FirmwareFile.OUT, new double[ModuleCount * 8] },
                    { FirmwareFile.BIN, new double[this.Hardware.BINCount] }, { FirmwareFile.CB, new double[this.Hardware.CBCount] },
                    { FirmwareFile.REG, new double[this.Hardware.REGCount] }, { FirmwareFile.CW, new double[this.Hardware.CWCount] },
                    { FirmwareFile.FLT, new double[this.Hardware.FLTCount] }, { FirmwareFile.TMR, new double[64] },
                    { FirmwareFile.CNT, new double[64] }, { FirmwareFile.TMRpreset, new double[64] }, { FirmwareFile.CNTpreset, new double[64] }
                };
                // CW 40-47 hold the slave IDs; CW 13 their online bits (low byte) and I/O power bits.
                double[] cw = this.Files[FirmwareFile.CW];
                for (int i = 0; i < slaves; i++)
                    cw[40 + i] = i + 1;
                cw[13] = ((1 << slaves) - 1) * 0x101;
            }

            public byte ID
            {
                get { return this.Address.GetAddressBytes()[3]; }
            }

            public NetworkDevice Describe()
            {
                return new NetworkDevice { IPAddress = this.Address, AdapterIP = this.Adapter, HWInfo = this.Hardware, ID = this.ID, BootloaderMode = this.Bootloader };
            }
        }

        static readonly object sync = new object();
        static Dictionary<uint, List<SimulatedDevice>> populations = new Dictionary<uint, List<SimulatedDevice>>();
        static SimulatedDevice connected;
        static IPAddress connectedAddress;
        static Dictionary<FirmwareFile, double[]> reported;

        /// <summary>
        /// The devices reachable through an adapter, made on first use: an ObroVel, an Octo, one in
        /// bootloader mode and one whose address is off the adapter's subnet. The IDs follow the
        /// adapter's own last octet.
        /// </summary>
        static List<SimulatedDevice> Population(IPAddress adapter)
        {
            List<SimulatedDevice> devices;
            if (!populations.TryGetValue(adapter.IPv4(), out devices))
            {
                byte[] bytes = adapter.GetAddressBytes();
                Func<int, bool, IPAddress> address = (k, offSubnet) => new IPAddress(new byte[] { bytes[0], bytes[1], (byte)(bytes[2] + (offSubnet ? 1 : 0)), (byte)((bytes[3] + k - 1) % 254 + 1) });
                devices = new List<SimulatedDevice>
                {
                    new SimulatedDevice(adapter, address(1, false), 34600, 2),
                    new SimulatedDevice(adapter, address(2, false), OctoRevision, 8),
                    new SimulatedDevice(adapter, address(3, false), 34600, 0) { Bootloader = true },
                    new SimulatedDevice(adapter, address(4, true), 34600, 1)
                };
                populations.Add(adapter.IPv4(), devices);
            }
            return devices;
        }

        static SimulatedDevice Find(IPAddress adapter, Func<SimulatedDevice, bool> match)
        {
            return Population(adapter).FirstOrDefault(d => !d.Bootloader && match(d));
        }

        public static List<NetworkDevice> s3gScanNetwork(IPAddress adapter, int timeoutMs)
        {
            lock (sync)
                return Population(adapter).Select(d => d.Describe()).ToList();
        }

        public static NetworkDevice s3gQueryDevice(IPAddress adapter, IPAddress device, int timeoutMs)
        {
            lock (sync)
                return Population(adapter).Where(d => d.Address.Equals(device)).Select(d => d.Describe()).FirstOrDefault();
        }

        /// <summary>
        /// 0 = the device now has the new address; 1 = no device at the old address.
        /// </summary>
        public static int s3gSetDeviceAddress(IPAddress adapter, IPAddress device, IPAddress newAddress)
        {
            lock (sync)
            {
                SimulatedDevice found = Population(adapter).FirstOrDefault(d => d.Address.Equals(device));
                if (found == null)
                    return 1;
                found.Address = newAddress;
                return 0;
            }
        }

        /// <summary>
        /// 0 = connected; 1 = no device answers at that address.
        /// </summary>
        public static int s3gConnect(IPAddress adapter, IPAddress device, uint pollMs, ref HWInfo hw)
        {
            lock (sync)
            {
                SimulatedDevice found = Find(adapter, d => d.Address.Equals(device));
                if (found == null)
                    return 1;
                connected = found;
                connectedAddress = device;
                reported = null;
                hw = found.Hardware;
                return 0;
            }
        }

        public static void s3gDisconnect()
        {
            lock (sync)
                connected = null;
        }

        /// <summary>
        /// 0 = read; 1 = no device with that ID on the adapter.
        /// </summary>
        public static int GetConfiguration(IPAddress adapter, byte deviceId, out Config cfg, bool flag)
        {
            lock (sync)
            {
                SimulatedDevice found = Find(adapter, d => d.ID == deviceId);
                cfg = found != null ? found.Config : new Config();
                return found != null ? 0 : 1;
            }
        }

        public static bool SetConfiguration(IPAddress adapter, byte deviceId, Config cfg)
        {
            lock (sync)
            {
                SimulatedDevice found = Find(adapter, d => d.ID == deviceId);
                if (found != null)
                    found.Config = cfg;
                return found != null;
            }
        }

        /// <summary>
        /// 0 = the ladder runs or stops; 1 = no device at that address.
        /// </summary>
        public static int s3gSetLadderRun(IPAddress adapter, IPAddress device, bool run)
        {
            lock (sync)
            {
                SimulatedDevice found = Find(adapter, d => d.Address.Equals(device));
                if (found == null)
                    return 1;
                found.Running = run;
                return 0;
            }
        }

        /// <summary>
        /// Writes the project the device holds as ASCII; 0 = done, 20000 = nothing to upload.
        /// </summary>
        public static int s3gUploadFile(byte[] buffer)
        {
            lock (sync)
            {
                SimulatedDevice device = Current();
                if (device == null || device.ProjectText == null || device.ProjectText.Length > buffer.Length)
                    return 20000;
                Encoding.ASCII.GetBytes(device.ProjectText, 0, device.ProjectText.Length, buffer, 0);
                return 0;
            }
        }

        public static bool DownloadProject(TelvoTix_Project project, bool flag)
        {
            string text = TelvoTix.FileManager.GetXMLText(project);
            lock (sync)
            {
                SimulatedDevice device = Current();
                if (device == null || string.IsNullOrEmpty(text))
                    return false;
                device.ProjectText = text;
                device.ProgramChecksum = project.LadderLibrary.Programs[0].Checksum;
                device.ProgramDate = (uint)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                return true;
            }
        }

        /// <summary>
        /// 0 = written; 1 = not connected or no such register.
        /// </summary>
        public static int s3gSetRegister(byte firmwareFile, byte index, double value)
        {
            lock (sync)
            {
                SimulatedDevice device = Current();
                double[] file;
                if (device == null || !device.Files.TryGetValue((FirmwareFile)firmwareFile, out file) || index >= file.Length)
                    return 1;
                file[index] = value;
                return 0;
            }
        }

        /// <summary>
        /// No activation key is valid for the simulated devices.
        /// </summary>
        public static bool ActivateFeature(IPAddress adapter, byte deviceId, int feature, string key)
        {
            return false;
        }

        /// <summary>
        /// Refreshes the status and returns the number of update bytes, or -1 when the device does
        /// not answer. While monitoring, the updates hold every register that changed since the
        /// last call (all of them on the first call); a held runtime error is always reported.
        /// </summary>
        public static int s3gMonitorStatus(ref Status status, bool monitoring)
        {
            lock (sync)
            {
                SimulatedDevice device = Current();
                if (device == null)
                    return -1;

                status.MonitorMode = monitoring;
                status.RunMode = device.Running;
                status.IOPower = true;
                status.programChecksum = device.ProgramChecksum;
                status.programDate = device.ProgramDate;

                using (MemoryStream stream = new MemoryStream())
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    if (monitoring)
                    {
                        foreach (KeyValuePair<FirmwareFile, double[]> file in device.Files)
                            WriteChanges(writer, file.Key, file.Value, reported != null ? reported[file.Key] : null);
                        reported = device.Files.ToDictionary(f => f.Key, f => (double[])f.Value.Clone());
                    }
                    else
                        reported = null;

                    if (device.Fault.HasValue)
                    {
                        writer.Write((byte)FirmwareFile.EXCEPTION);
                        writer.Write((byte)0);
                        writer.Write(device.Fault.Value.address);
                        writer.Write(device.Fault.Value.type);
                        writer.Write(device.Fault.Value.rungNumber);
                    }

                    status.updates = stream.ToArray();
                }
                return status.updates.Length;
            }
        }

        /// <summary>
        /// Writes the records of one file whose values differ from the last reported ones: bits in
        /// groups of 8 from the group's first address, other files one record per address.
        /// </summary>
        static void WriteChanges(BinaryWriter writer, FirmwareFile type, double[] values, double[] last)
        {
            bool bits = type == FirmwareFile.IN || type == FirmwareFile.OUT || type == FirmwareFile.BIN || type == FirmwareFile.CB;
            int step = bits ? 8 : 1;
            for (int address = 0; address < values.Length; address += step)
            {
                int count = Math.Min(step, values.Length - address);
                if (last != null && Enumerable.Range(address, count).All(i => values[i] == last[i]))
                    continue;

                writer.Write((byte)type);
                writer.Write((byte)address);
                if (bits)
                    writer.Write((byte)Enumerable.Range(0, count).Sum(i => values[address + i] != 0 ? 1 << i : 0));
                else if (type == FirmwareFile.CW)
                    writer.Write((ushort)values[address]);
                else if (type == FirmwareFile.FLT)
                    writer.Write((float)values[address]);
                else if (type == FirmwareFile.TMR || type == FirmwareFile.CNT)
                {
                    // The simulation runs no ladder, so nothing sets a timer's or counter's status bits.
                    writer.Write((byte)0);
                    writer.Write((int)values[address]);
                }
                else
                    writer.Write((int)values[address]);
            }
        }

        public static void s3gClearRuntimeError()
        {
            lock (sync)
            {
                SimulatedDevice device = Current();
                if (device != null)
                    device.Fault = null;
            }
        }

        /// <summary>
        /// Simulates a runtime fault of the connected device; it holds the fault until it is
        /// cleared.
        /// </summary>
        public static void SimulateRuntimeError(ExceptionData fault)
        {
            lock (sync)
            {
                SimulatedDevice device = Current();
                if (device != null)
                    device.Fault = fault;
            }
        }

        /// <summary>
        /// The connected device, or null when there is none or it no longer answers at the address
        /// it was connected by.
        /// </summary>
        static SimulatedDevice Current()
        {
            return connected != null && connected.Address.Equals(connectedAddress) ? connected : null;
        }
    }
}
