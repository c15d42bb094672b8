/*
 * Drives the connection dialog, menus and connection manager against simulated devices, then
 * asserts on the manager's state, the registry and the messages the UI records. All tests share
 * the single ConnectionManager instance, so each one disconnects first and puts back anything it
 * changes, such as the selected adapter. Connect and ShowDialog both open the sample project
 * before doing anything else. Submit fills the dialog's fields, then calls its submit handler the
 * way its button would. Work on forms and on the manager runs through Ui.Run, while device effects
 * that arrive later are polled with Ui.WaitFor or waited out with a sleep.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using TelvoTix.Studio;
using TelvoTix.Studio.Connectivity;
using TelvoTix.Studio.Connectivity.Devices;
using Xunit;
using Device = ObroVel.Device;

namespace TelvoTix.Tests
{
    /// <summary>
    /// The device jobs against the simulated devices. Each test starts disconnected (a failed one
    /// may leave a connection) and disconnects at its end.
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Every use reads Instance afresh, so every test acts on the same shared manager and must
        /// leave it disconnected.
        /// </summary>
        static ObroVel.ConnectionManager Cm => ObroVel.ConnectionManager.Instance;

        /// <summary>
        /// Builds a register key the way the tests look registers up in globalRegisters and in
        /// status updates: the type goes above the low byte and the address sits in the low byte. A
        /// type whose value is 2 with address 7 gives 0x200 | 0x07 = 0x207. Keys stay distinct only
        /// while the address is below 256.
        /// </summary>
        static uint Key(FileType type, int address) => (uint)type << 8 | (uint)address;

        static bool OnAdapterSubnet(IPAddress address) => address.GetAddressBytes().Take(3).SequenceEqual(Cm.NetworkAdapters.Last().GetAddressBytes().Take(3));

        /// <summary>
        /// Calls a main-form handler by name with a null sender and empty event args, as a menu
        /// click would.
        /// </summary>
        static void Menu(string handler) => Ui.Run(() => Studio.Call(Studio.Form, handler, null, EventArgs.Empty));

        /// <summary>
        /// Safe to call when nothing is connected, so every test can start with it whatever the
        /// previous test left.
        /// </summary>
        static void Disconnect() => Ui.Run(() => Cm.Disconnect());

        /// <summary>
        /// Opens the sample and connects to the first device on the adapter's subnet.
        /// </summary>
        static void Connect()
        {
            // Disconnecting first means the connect below is the only connection in place, even if
            // an earlier test failed partway through.
            Disconnect();
            Form dialog = ShowDialog();
            Ui.Run(() =>
            {
                dialog.Close();
                // First throws if no non-bootloader device sits on the adapter's subnet, so the
                // calling test fails before it connects.
                NetworkDevice device = IDE.Platform.Comms.networkDevices.Values.First(d => !d.BootloaderMode && OnAdapterSubnet(d.IPAddress));
                // The assert runs inside Ui.Run, so a refused connect fails the test right here.
                Assert.True(Cm.Connect(device.IPAddress.ToString()));
            });
        }

        /// <summary>
        /// Opens the sample first, then creates and shows a fresh connection dialog on the UI
        /// thread and hands it back for the test to fill in.
        /// </summary>
        static Form ShowDialog()
        {
            Studio.OpenSample();
            return Ui.Run(() =>
            {
                Form dialog = new ObroVel.ConnectionDialog();
                dialog.Show();
                return dialog;
            });
        }

        /// <summary>
        /// The poll rate defaults to "100", the value the first test later finds saved as
        /// RecentPollRate.
        /// </summary>
        static void Submit(Form dialog, string id, string pollRate = "100")
        {
            Ui.Run(() =>
            {
                ComboBox idBox = (ComboBox)Studio.Field(dialog, "cboDeviceID");
                // Clearing the selection before setting Text means the box holds only the typed
                // ID, not a leftover list entry.
                idBox.SelectedIndex = -1;
                idBox.Text = id;
                ((TextBox)Studio.Field(dialog, "plcPollTimeTextBox")).Text = pollRate;
                Studio.Call(dialog, "ManualConnectionSubmitButton_Click", null, EventArgs.Empty);
            });
        }

        [Fact]
        public void ConnectDialogListsScannedDevicesAndConnectsToTheChosenOne()
        {
            Disconnect();
            Studio.OpenSample();
            List<string> items = null;
            object[] adapters = null;
            string id = null;
            // The answer is registered before the menu call that opens the dialog. Inside it, the
            // device and adapter lists are captured, the first "Octo " entry is selected and its
            // double-click handler is called.
            Ui.Answer(form =>
            {
                ListView list = (ListView)Studio.Field(form, "lstVwDevIDs");
                ComboBox adapterBox = (ComboBox)Studio.Field(form, "adapterCombobox");
                items = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                // Appending SelectedItem after the adapter items lets one assert check both the
                // list and which adapter is selected.
                adapters = adapterBox.Items.Cast<object>().Concat(new[] { adapterBox.SelectedItem }).ToArray();
                ListViewItem octo = list.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("Octo "));
                // Substring(5) drops the five-character "Octo " prefix, so "Octo 12" yields the ID
                // "12".
                id = octo.Text.Substring(5);
                octo.Selected = true;
                Studio.Call(form, "OnDeviceIDDoubleClick", list, EventArgs.Empty);
            });
            // Blanking the saved ID first means the RecentDeviceID assert can only pass if this
            // connect wrote it.
            Ui.Run(() => RegistryHelper.SaveString(TelvoTixRegistryFolder.RemoteIP, "RecentDeviceID", ""));
            Menu("connectToolStripMenuItem_Click");

            // The expected sequence is all adapters followed by the last one again, which shows
            // the dialog pre-selects the last adapter.
            Assert.Equal(Cm.NetworkAdapters.Concat(new[] { Cm.NetworkAdapters.Last() }), adapters);
            Assert.Contains(items, i => i.StartsWith("ObroVel "));
            // No bootloader-mode device may be listed. Each one is checked by its ID, with a
            // leading space, as the ending of any item text.
            Assert.DoesNotContain(IDE.Platform.Comms.networkDevices.Values.Where(d => d.BootloaderMode), d => items.Any(i => i.EndsWith(" " + d.ID)));
            Assert.Equal(id, Cm.DeviceID.ToString());
            Assert.Equal(id, RegistryHelper.GetSetting(TelvoTixRegistryFolder.RemoteIP, "RecentDeviceID", ""));
            Assert.Equal("100", RegistryHelper.GetSetting(TelvoTixRegistryFolder.RemoteIP, "RecentPollRate", ""));
            Disconnect();
        }

        [Fact]
        public void ConnectDialogRefusesBadDeviceIDsPollRatesAndUnknownIDs()
        {
            Disconnect();
            Form dialog = ShowDialog();
            // This is the lowest ID from 1 to 255 that no scanned device uses. First throws if
            // every ID is taken.
            string unknown = Enumerable.Range(1, 255).First(i => !IDE.Platform.Comms.networkDevices.Values.Any(d => d.ID == i)).ToString();

            // Both values lie outside 1 to 255. Messages are cleared on each pass so LastMessage
            // can only come from this submit.
            foreach (string id in new[] { "0", "300" })
            {
                Ui.Messages.Clear();
                Submit(dialog, id);
                Assert.Equal("Device ID must be 1 - 255", Ui.LastMessage);
            }
            // A known device ID paired with a non-numeric rate means only the poll-rate check can
            // fail.
            Submit(dialog, ObroVel.ConnectionDialog.deviceIDList[0].ToString(), "fast");
            Assert.Equal("Polling frequency must be a numeric value", Ui.LastMessage);
            // An ID that no device answers leaves the manager disconnected and the dialog still
            // open for another try.
            Submit(dialog, unknown);
            Assert.False(Cm.Connected);
            Assert.True(Ui.Run(() => dialog.Visible));
            Ui.Run(() => dialog.Close());

            // A failed connect leaves no connection: with no adapter, or to an address that no
            // device has while connected, after which nothing polls on.
            Connect();
            // Both are saved so the real address can be retried once the adapter is gone, and the
            // adapter can then be put back.
            IPAddress target = IPAddress.Parse(Cm.ConnectionTarget), adapter = Cm.SelectedAdapter;
            Ui.Messages.Clear();
            // No simulated device holds 10.9.9.9. The half-second sleep then gives any leftover
            // polling time to post a message, and none may appear.
            Assert.False(Ui.Run(() => Cm.Connect("10.9.9.9")));
            Assert.False(Cm.Connected);
            Thread.Sleep(500);
            Assert.Empty(Ui.Messages);
            // With no adapter selected, even the address that just worked fails. Restoring the
            // adapter matters because later tests share the manager.
            Cm.SelectedAdapter = null;
            Assert.False(Ui.Run(() => Cm.Connect(target.ToString())));
            Assert.False(Cm.Connected);
            Cm.SelectedAdapter = adapter;
        }

        [Fact]
        public void RemoteIPAndAutoConfigReachTheDeviceOffTheSubnet()
        {
            Disconnect();
            Form dialog = ShowDialog();
            // This is the first device whose address is off the adapter's subnet. Submitting its
            // ID alone must neither connect nor close the dialog.
            NetworkDevice offSubnet = IDE.Platform.Comms.networkDevices.Values.First(d => !OnAdapterSubnet(d.IPAddress));
            Submit(dialog, offSubnet.ID.ToString());
            Assert.True(Ui.Run(() => dialog.Visible));
            Assert.False(Cm.Connected);
            // Ticking the remote IP option and entering the device's own address lets the same
            // submit reach it, which ConnectionTarget then shows.
            Ui.Run(() =>
            {
                ((CheckBox)Studio.Field(dialog, "chkRemoteIP")).Checked = true;
                ((IPAddressControl)Studio.Field(dialog, "ipTextboxRemoteIP")).IPAddress = offSubnet.IPAddress;
                Studio.Call(dialog, "ManualConnectionSubmitButton_Click", null, EventArgs.Empty);
            });
            Assert.Equal(offSubnet.IPAddress.ToString(), Cm.ConnectionTarget);

            // Auto Config moves the connected device, which then goes offline.
            dialog = ShowDialog();
            // The result is waited for because the disconnect and the offline message arrive after
            // the click returns.
            Ui.Run(() => Studio.Call(dialog, "AutoConfig_Click", null, EventArgs.Empty));
            Assert.True(Ui.WaitFor(() => !Cm.Connected && Ui.Messages.Any(m => m.EndsWith("The ObroVel Device is offline"))));
            // Submitting the same ID again now finds the device on the adapter's subnet, and its
            // ID is unchanged.
            Submit(dialog, offSubnet.ID.ToString());
            Assert.True(OnAdapterSubnet(IPAddress.Parse(Cm.ConnectionTarget)));
            Assert.Equal(offSubnet.ID, Cm.DeviceID);
            Disconnect();
        }

        [Fact]
        public void DisconnectClosesTheConnectionAndDisablesTheExplorersDeviceItems()
        {
            Connect();
            // This is true when either the run item or the monitor item is enabled, so false after
            // the disconnect means both are off.
            Func<bool> deviceItemsEnabled = () => new[] { "pLCRunToolStripMenuItem", "startMonitorToolStripMenuItem" }.Any(n => ((ToolStripMenuItem)Studio.Field(ProjectExplorer.Instance, n)).Enabled);
            Assert.True(Ui.Run(deviceItemsEnabled));
            Menu("disconnectToolStripMenuItem_Click");
            Assert.False(Cm.Connected);
            Assert.False(Ui.Run(deviceItemsEnabled));
        }

        [Fact]
        public void EditorMenuFollowsTheConnectionAndMonitors()
        {
            Disconnect();
            Studio.OpenSample();
            // Fetches the editor for Main with the flag set to true. Its menu and monitor item are
            // then read by field name.
            LadderEditor editor = Ui.Run(() => LadderEditor.GetLadderEditor(FileManager.ActiveProject.LadderLibrary["Main"], true));
            object menu = Studio.Field(editor, "ladderViewMenu");
            ToolStripMenuItem monitor = (ToolStripMenuItem)Studio.Field(menu, "menuItemMonitor");

            Ui.Run(() =>
            {
                // Connects directly rather than through Connect: it selects the last adapter,
                // scans, then connects to the first non-bootloader device on that subnet.
                Cm.SelectedAdapter = Cm.NetworkAdapters.Last();
                IDE.Platform.Comms.ScanNetworkDevices(500);
                Cm.Connect(IDE.Platform.Comms.networkDevices.Values.First(d => !d.BootloaderMode && OnAdapterSubnet(d.IPAddress)).IPAddress.ToString());
            });
            Assert.True(Ui.Run(() => monitor.Enabled));
            // "Yes" is registered before the first click so that any question monitoring raises is
            // answered. Two clicks turn monitoring on, then off.
            Ui.Answer("Yes");
            Ui.Run(() => Studio.Call(menu, "OnMonitorClicked", null, EventArgs.Empty));
            Assert.True(Cm.Monitoring);
            Ui.Run(() => Studio.Call(menu, "OnMonitorClicked", null, EventArgs.Empty));
            Assert.False(Cm.Monitoring);

            Disconnect();
            // Once disconnected, the monitor item is disabled again.
            Assert.False(Ui.Run(() => monitor.Enabled));
        }

        [Fact]
        public void RunAndStopSetTheDevicesRunModeAndNeedAConnection()
        {
            Disconnect();
            // Without a connection, run and stop each show the same message. The clear between
            // them makes the second assert see the stop command's own message.
            Menu("runToolStripMenuItem_Click");
            Assert.Equal("This action requires a connection to a device.", Ui.LastMessage);
            Ui.Messages.Clear();
            Menu("stopToolStripMenuItem_Click");
            Assert.Equal("This action requires a connection to a device.", Ui.LastMessage);

            Connect();
            Menu("runToolStripMenuItem_Click");
            // Run mode is read from the device status, which is polled, so the test waits for it
            // rather than asserting at once.
            Assert.True(Ui.WaitFor(() => Cm.DeviceStatus.RunMode));
            Menu("stopToolStripMenuItem_Click");
            Assert.True(Ui.WaitFor(() => !Cm.DeviceStatus.RunMode));
            Disconnect();
        }

        [Fact]
        public void DownloadedProjectReportsItsChecksumAndUploadsBackAskingBeforeOverwrite()
        {
            Connect();
            // A fresh folder named by a Guid in "N" form (32 hex digits, no hyphens) keeps the
            // upload from meeting files left by other runs.
            string folder = Directory.CreateDirectory(Path.Combine(Studio.Folder, Guid.NewGuid().ToString("N"))).FullName;
            Menu("downloadToolStripMenuItem_Click");
            TelvoTix_Project project = FileManager.ActiveProject;
            int checksum = project.LadderLibrary.Programs[0].Checksum;
            // TargetChecksum holds the checksum as uppercase hex, so a checksum of 2748 must read
            // "ABC", and CompareProgramChecksum must agree with it.
            Assert.True(Ui.WaitFor(() => Cm.TargetChecksum == checksum.ToString("X") && Cm.CompareProgramChecksum(checksum)));

            string path = Path.Combine(folder, project.Name + ".ldr");
            // The upload saves the project as its name plus ".ldr" in the folder and makes it the
            // active project. Backslashes are turned into slashes before the comparison with path.
            Assert.True(Ui.Run(() => Cm.UploadProject(folder)));
            Assert.Equal(path, FileManager.ActiveProject.FilePath.Replace('\\', '/'));
            // Identical XML text shows that the uploaded project matches the one downloaded.
            Assert.Equal(FileManager.GetXMLText(project), FileManager.GetXMLText(FileManager.ActiveProject));

            // An existing file at the target makes the next upload ask before overwriting. "No"
            // keeps "kept" and the message names the path, while "Yes" replaces the file.
            File.WriteAllText(path, "kept");
            Ui.Answer("No");
            Ui.Run(() => Cm.UploadProject(folder));
            Assert.Contains(path, Ui.LastMessage.Replace('\\', '/'));
            Assert.Equal("kept", File.ReadAllText(path));
            Ui.Answer("Yes");
            Assert.True(Ui.Run(() => Cm.UploadProject(folder)));
            Assert.NotEqual("kept", File.ReadAllText(path));
            Disconnect();
        }

        [Fact]
        public void MonitorDownloadsOnMismatchPollsFastAndDeliversRegisters()
        {
            Connect();
            TelvoTix_Project project = FileManager.ActiveProject;
            // A second program makes the project unfit for monitoring, so the menu refuses and
            // monitoring stays off.
            project.LadderLibrary.AddLadderProgram(new XMLLadderProgram { ProgramName = "Second", Rungs = new XMLRung[0] });
            Menu("monitorToolStripMenuItem_Click");
            Assert.EndsWith("This action requires an active Superlogic project with only one ladder program", Ui.LastMessage);
            Assert.False(Cm.Monitoring);

            List<Dictionary<uint, object>> updates = new List<Dictionary<uint, object>>();
            // Keeps each non-null register set from the static status event. The lock guards the
            // list between the handler and the waiting check below.
            Action<bool, Dictionary<uint, object>> collect = (online, registers) => { lock (updates) if (registers != null) updates.Add(registers); };
            ConnectionManager.OnStatusUpdated += collect;
            // Trimming back to one program and writing a new rung comment changes the program's
            // checksum, so it no longer matches the device.
            project.LadderLibrary.Programs = project.LadderLibrary.Programs.Take(1).ToArray();
            project.LadderLibrary.Programs[0].Rungs[0].Comment = Guid.NewGuid().ToString();
            Ui.Messages.Clear();
            Ui.Answer("Yes");
            Menu("monitorToolStripMenuItem_Click");
            // There is exactly one message, the mismatch question. "Yes" answers it, after which
            // the checksums come to match and monitor mode is set, with polling at 25.
            Assert.Contains("Ladder Checksum Mismatch", Assert.Single(Ui.Messages));
            Assert.True(Cm.Monitoring);
            Assert.Equal(25, Cm.PollInterval);
            Assert.True(Ui.WaitFor(() => Cm.CompareProgramChecksum(project.LadderLibrary.Programs[0].Checksum) && Cm.DeviceStatus.MonitorMode));
            Assert.True(Ui.WaitFor(() => { lock (updates) return updates.Count > 0; }));
            // Unsubscribing matters because the event is static and outlives this test.
            ConnectionManager.OnStatusUpdated -= collect;
            // The first update must include the last REG register (REGCount - 1) and CW 79.
            Assert.True(updates[0].ContainsKey(Key(FileType.REG, Cm.DeviceHardware.REGCount - 1)) && updates[0].ContainsKey(Key(FileType.CW, 79)));

            Menu("monitorToolStripMenuItem_Click");
            // Turning monitoring off puts the poll interval back to 100.
            Assert.Equal(100, Cm.PollInterval);
            Assert.True(Ui.WaitFor(() => !Cm.DeviceStatus.MonitorMode));
            Disconnect();
        }

        [Fact]
        public void RuntimeErrorIsShownOnceAndYesClearsItOnTheDevice()
        {
            Connect();
            // These fault values go to the simulator, and the same data builds the expected
            // message text.
            Device.ExceptionData fault = new Device.ExceptionData { address = 0x9D001234, type = 0xB12C0005, rungNumber = 0x00020007 };
            Ui.Messages.Clear();
            // "No" declines to clear the error. The one-second sleep then shows the error is not
            // reported again while it stays set.
            Ui.Answer("No");
            Device.SimulateRuntimeError(fault);
            Assert.True(Ui.WaitFor(() => Ui.Messages.Count > 0));
            Assert.Contains(new ObroVel.LadderProgramException(fault).Message, Ui.LastMessage);
            Thread.Sleep(1000);
            Assert.Single(Ui.Messages);
            Assert.NotNull(Cm.RuntimeError);

            // With "Yes" answered, the run command clears the error first. After the sleep exactly
            // one more message has appeared and the device is running.
            Ui.Answer("Yes");
            Menu("runToolStripMenuItem_Click");
            Assert.Null(Cm.RuntimeError);
            Thread.Sleep(1000);
            Assert.Equal(2, Ui.Messages.Count);
            Assert.True(Cm.DeviceStatus.RunMode);
            Disconnect();
        }

        [Fact]
        public void ExceptionTextsNameTheFaultAndTheRungs()
        {
            Device.ExceptionData fault = new Device.ExceptionData { address = 0x1F0, type = 4, rungNumber = 0x00030005 };
            // The address is printed in hex with a 0x prefix, and type 4 has its own description.
            Assert.Equal("Firmware Address: 0x1F0\nError Code: 4\nDescription: Load/fetch address error", new ObroVel.FirmwareException(fault).Message);
            fault.type = 19;
            // Type 19 has no description of its own and falls back to "Unknown Error".
            Assert.EndsWith("Description: Unknown Error", new ObroVel.FirmwareException(fault).Message);
            // As the expected text shows, rungNumber 0x00030005 reads as ladder rung 5 and
            // subroutine rung 3, after a blank line.
            Assert.EndsWith("\n\nLadder Rung: 5\nSubroutine Rung: 3", new ObroVel.LadderProgramException(fault).Message);
        }

        [Fact]
        public void RegistersConfigurationAndActivationReachTheDevice()
        {
            Connect();
            XMLLadderProgram program = FileManager.ActiveProject.LadderLibrary.Programs[0];
            // The && means the download runs only when compilation succeeds.
            Ui.Run(() => IDE.Platform.Compile(FileManager.ActiveProject, program) && Cm.DownloadProject(FileManager.ActiveProject));
            Assert.True(Ui.WaitFor(() => Cm.CompareProgramChecksum(program.Checksum)));
            Menu("monitorToolStripMenuItem_Click");
            // Waits until monitoring has delivered FLT 3, so the register map is filled before any
            // values are written.
            Assert.True(Ui.WaitFor(() => Cm.globalRegisters.ContainsKey(Key(FileType.FLT, 3))));

            Assert.True(Cm.SetRegister(FileType.REG, 7, 1234));
            Assert.True(Cm.SetRegister(FileType.BIN, 9, 1));
            // The float register is written as a double but must read back as a boxed float, since
            // 2.5f.Equals fails for any other boxed type.
            Assert.True(Cm.SetRegister(FileType.FLT, 3, 2.5));
            Assert.True(Ui.WaitFor(() => 2.5f.Equals(Cm.globalRegisters[Key(FileType.FLT, 3)])));
            Assert.Equal(1234, Cm.globalRegisters[Key(FileType.REG, 7)]);
            Assert.Equal(true, Cm.globalRegisters[Key(FileType.BIN, 9)]);
            // BIN 8, next to the written BIN 9, stays false, so the write set only one bit.
            Assert.Equal(false, Cm.globalRegisters[Key(FileType.BIN, 8)]);

            // The configuration round-trips through the device: the renamed config is written,
            // then read back.
            Device.Config config = (Device.Config)Cm.GetConfiguration();
            config.Name = "Line 4";
            Assert.True(Cm.SetConfiguration(config));
            Assert.Equal("Line 4", ((Device.Config)Cm.GetConfiguration()).Name);
            // The device refuses this feature key, so activation returns false.
            Assert.False(Cm.ActivateFeature((int)ObroVel.ActivatedFeature.Extended_Lookup, "0123-4567-89AB"));
            Disconnect();
        }
    }
}
