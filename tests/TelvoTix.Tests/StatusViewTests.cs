/*
 * Tests the device status view against the simulated device, after connecting through the
 * singleton ConnectionManager. The helpers open the view through its menu handler, and they read
 * the view's private controls by reflection on the UI thread through Studio.Field and Ui.Run. The
 * values set on the device reach the view asynchronously, so checks wait with Ui.WaitFor. xUnit
 * creates a new instance for each test and then calls Dispose, which disconnects and closes every
 * status view so the next test starts with none open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroVel;
using TelvoTix.Studio;
using Xunit;

namespace TelvoTix.Tests
{
    /// <summary>
    /// The status view opened by Device > Status, connected to the simulated device.
    /// </summary>
    public class StatusViewTests : IDisposable
    {
        /// <summary>
        /// The global:: prefix selects ObroVel.ConnectionManager. The static events checked when
        /// the view closes belong to TelvoTix.ConnectionManager.
        /// </summary>
        static global::ObroVel.ConnectionManager Manager
        {
            get { return global::ObroVel.ConnectionManager.Instance; }
        }

        /// <summary>
        /// Reopens the sample and connects to the first scanned device that is not in bootloader
        /// mode. The device's adapter is selected before Connect is called.
        /// </summary>
        static void Connect()
        {
            Studio.OpenSample();
            Ui.Run(() =>
            {
                IDE.Platform.Comms.ScanNetworkDevices(100);
                var device = IDE.Platform.Comms.networkDevices.Values.First(d => !d.BootloaderMode);
                Manager.SelectedAdapter = device.AdapterIP;
                Assert.True(Manager.Connect(device.IPAddress.ToString()));
            });
        }

        /// <summary>
        /// The Device &gt; Status handler registers the view in DisplayedStatusViews under the key
        /// "".
        /// </summary>
        static ObroVelStatusView OpenStatus()
        {
            Menu("statusToolStripMenuItem_Click");
            return (ObroVelStatusView)StatusView.DisplayedStatusViews[""];
        }

        static void Menu(string handler)
        {
            Ui.Run(() => Studio.Call(Studio.Form, handler, null, EventArgs.Empty));
        }

        static T Field<T>(object target, string name)
        {
            return (T)Studio.Field(target, name);
        }

        static string Text(ObroVelStatusView view, string label)
        {
            return Ui.Run(() => Field<Control>(view, label).Text);
        }

        /// <summary>
        /// Reads the grid's private "values" array, which holds the text each cell shows.
        /// </summary>
        static string Cell(ObroVelStatusView view, string grid, int index)
        {
            return Ui.Run(() => ((string[])Studio.Field(Field<RegisterGrid>(view, grid), "values"))[index]);
        }

        static bool Lit(ObroVelStatusView view, string led)
        {
            return Ui.Run(() => Field<LEDControl>(view, led).State);
        }

        /// <summary>
        /// Reads a module's private bit mask, where bit n stands for input or output n.
        /// </summary>
        static int Bits(ObroVelIOControl module, string name)
        {
            return Ui.Run(() => Field<int>(module, name));
        }

        static void Click(Control control, Rectangle bounds)
        {
            // Clicks 2 pixels inside the top-left corner of the bounds, so the click lands in the
            // cell and not on its border.
            Studio.Call(control, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 2, bounds.Y + 2, 0));
        }

        /// <summary>
        /// Clicks a register's cell on its tab, types the text and presses Enter.
        /// </summary>
        static void Type(ObroVelStatusView view, string name, int index, string text)
        {
            Ui.Run(() =>
            {
                RegisterGrid grid = Field<RegisterGrid>(view, name);
                // Selects the tab holding the grid before clicking, as a user would.
                Field<TabControl>(view, "regTabControl").SelectedTab = (TabPage)grid.Parent;
                Click(grid, (Rectangle)Studio.Call(grid, "CellBounds", index));
                // Clicking the cell must open exactly one visible TextBox editor. Single fails
                // otherwise.
                TextBox box = grid.Controls.OfType<TextBox>().Single(b => b.Visible);
                box.Text = text;
                // Enter commits the typed text.
                Studio.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            });
        }

        public void Dispose()
        {
            Ui.Run(() =>
            {
                Manager.Disconnect();
                // The values are copied with ToList, because closing a view removes it from
                // DisplayedStatusViews while the loop runs.
                foreach (StatusView view in StatusView.DisplayedStatusViews.Values.ToList())
                    view.Close();
            });
        }

        [Fact]
        public void StatusShowsOneViewWithTheConnectedDevice()
        {
            Connect();
            // Downloads the program first, so the device reports the same checksum as the open
            // project.
            Menu("downloadToolStripMenuItem_Click");
            ObroVelStatusView view = OpenStatus();
            // Opening Status a second time returns the same view instead of a new one.
            Assert.Same(view, OpenStatus());
            Assert.Same(view, Ui.Run(() => Studio.Form.dockPanel.ActiveDocument));

            // The view shows the checksum as uppercase hex.
            string checksum = FileManager.ActiveProject.LadderLibrary.Programs[0].Checksum.ToString("X");
            // The label is filled in after the view opens, so the test waits for it.
            Assert.True(Ui.WaitFor(() => Text(view, "deviceChecksumLabel") == checksum));
            Assert.Equal(Manager.ConnectionTarget, Text(view, "deviceIPLabel"));
            Assert.Equal(Manager.SelectedAdapter.ToString(), Text(view, "adapterIPLabel"));
            // The firmware version is shown with two decimals.
            Assert.Equal(Manager.DeviceHardware.FirmwareVersion.ToString("n2"), Text(view, "deviceFirmwareLabel"));
            Assert.Equal(Manager.DeviceProgramDate, Text(view, "deviceTimestampLabel"));
            // "--" is what the view shows when there is no program date, so the simulated device
            // must report a real date.
            Assert.NotEqual("--", Manager.DeviceProgramDate);

            Device.HWInfo hardware = Manager.DeviceHardware;
            // counts and grids are matched by index, one entry for each register file.
            int[] counts = { hardware.REGCount, hardware.FLTCount, hardware.BINCount, hardware.CWCount, hardware.CBCount };
            string[] grids = { "registerGridREG", "registerGridFLT", "registerGridBIN", "registerGridCW", "registerGridCB" };
            Ui.Run(() =>
            {
                for (int i = 0; i < grids.Length; i++)
                {
                    RegisterGrid grid = Field<RegisterGrid>(view, grids[i]);
                    Assert.Equal(counts[i], grid.RegisterCount);
                    // The last cell lies inside the scrollable area.
                    Rectangle last = (Rectangle)Studio.Call(grid, "CellBounds", counts[i] - 1);
                    // AutoScrollPosition.Y is zero or negative once the grid scrolls. Subtracting
                    // it turns the cell's bottom into content coordinates, which must fit inside
                    // AutoScrollMinSize.
                    Assert.True(last.Bottom - grid.AutoScrollPosition.Y <= grid.AutoScrollMinSize.Height, grids[i]);
                }
                // There is one CMF row for each CMF the hardware reports.
                Assert.Equal(hardware.CMFCount, Field<DataGridView>(view, "cmfDataGridView").Rows.Count);
            });
        }

        [Fact]
        public void MonitoringShowsRegistersModulesBarcodeAndStatusLights()
        {
            Connect();
            ObroVelStatusView view = OpenStatus();
            Menu("monitorToolStripMenuItem_Click");
            Assert.True(Manager.Monitoring);

            // Values the device's program would set.
            Manager.SetRegister(FileType.REG, 5, -1234);
            Manager.SetRegister(FileType.FLT, 2, 3.14159);
            Manager.SetRegister(FileType.BIN, 9, 1);
            Manager.SetRegister(FileType.CB, 3, 1);
            Manager.SetRegister(FileType.CW, 7, 500);
            Manager.SetRegister(FileType.CW, 42, 7);
            Manager.SetRegister(FileType.CW, 13, 0x0401);
            Manager.SetRegister(FileType.CW, 60, 0x4241);
            Manager.SetRegister(FileType.CW, 61, 0x0043);
            Manager.SetRegister(FileType.IN, 2, 1);
            // IO points are numbered 8 per module: 3 * 8 + 1 = 25 is module 3, input bit 1, and
            // index 2 is module 0, bit 2.
            Manager.SetRegister(FileType.IN, 3 * 8 + 1, 1);
            Manager.SetRegister(FileType.OUT, 4, 1);
            // 3 * 8 + 6 = 30 is module 3, output bit 6. Index 4 is module 0, output bit 4.
            Manager.SetRegister(FileType.OUT, 3 * 8 + 6, 1);

            List<ObroVelIOControl> modules = view.obroVelIOControls;
            // Waits until both the barcode text and module 3's outputs have arrived before reading
            // the other values.
            Assert.True(Ui.WaitFor(() => Text(view, "txtBarcodeText").StartsWith("ABC-") && Bits(modules[3], "outputs") != 0));
            Assert.Equal("-1234", Cell(view, "registerGridREG", 5));
            // FLT cells show four decimals in the current culture, so 3.14159 is shown as 3.1416.
            Assert.Equal(3.1416.ToString("F4"), Cell(view, "registerGridFLT", 2));
            Assert.Equal("500", Cell(view, "registerGridCW", 7));
            Assert.Equal("1", Cell(view, "registerGridBIN", 9));
            Assert.Equal("1", Cell(view, "registerGridCB", 3));
            // Module 0 is masked to check only the bits that were set. Module 3 must match
            // exactly, with no other bits set.
            Assert.Equal(new[] { 1 << 2, 1 << 4 }, new[] { Bits(modules[0], "inputs") & 1 << 2, Bits(modules[0], "outputs") & 1 << 4 });
            Assert.Equal(new[] { 1 << 1, 1 << 6 }, new[] { Bits(modules[3], "inputs"), Bits(modules[3], "outputs") });
            Ui.Run(() =>
            {
                // Selects the IO tab first, because a module's Visible only reports true while its
                // tab is shown.
                Field<TabControl>(view, "regTabControl").SelectedTab = Field<TabPage>(view, "tabPageObroVelIO");
                Assert.True(modules[3].Visible && modules[3].DeviceID == 7 && !modules[4].Visible);
                Assert.Equal(new[] { true, false, false, true }, new[] { modules[1].Online, modules[1].IOPower, modules[3].Online, modules[3].IOPower });
            });

            Assert.True(Ui.WaitFor(() => Lit(view, "LEDRun")));
            Assert.True(Lit(view, "LEDMonitor") && Lit(view, "LEDOffline"));
            // These two LEDs follow the device's DeviceStatus flags.
            Assert.Equal(Manager.DeviceStatus.RemoteIO, Lit(view, "LEDRemoteIO"));
            Assert.Equal(Manager.DeviceStatus.ExtendedFeatureActivation, Lit(view, "LEDExtendedLookup"));

            // Rx shows whether the last poll brought register data; polled here by hand, with the
            // view's flicker timer stopped.
            Ui.Run(() => Field<Timer>(view, "timer1").Stop());
            // Stops the manager's own polling, so only the hand calls below poll the device.
            Manager.UpdateTimer.Stop();
            System.Threading.Thread.Sleep(200);
            Manager.SetRegister(FileType.REG, 6, 1);
            // A poll right after a register change lights Rx.
            Manager.UpdateStatus(null, EventArgs.Empty);
            Assert.True(Ui.WaitFor(() => Lit(view, "LEDReceive")));
            // A second poll, with nothing changed since the last one, turns Rx off.
            Manager.UpdateStatus(null, EventArgs.Empty);
            Assert.True(Ui.WaitFor(() => !Lit(view, "LEDReceive")));
            Manager.UpdateTimer.Start();

            // A runtime error the user keeps lights Exception until Run clears it.
            Ui.Answer("No");
            // Error type 12 must show "Arithmetic overflow" in the exception label.
            Device.SimulateRuntimeError(new Device.ExceptionData { type = 12 });
            Assert.True(Ui.WaitFor(() => Lit(view, "LEDException") && Text(view, "exceptionLabel").Contains("Arithmetic overflow")));
            // Queues "Yes" for the prompt raised by Run, which clears the exception.
            Ui.Answer("Yes");
            Menu("runToolStripMenuItem_Click");
            Assert.True(Ui.WaitFor(() => !Lit(view, "LEDException")));
        }

        [Fact]
        public void EditingCellsAndClickingLedsWritesTheDevice()
        {
            Connect();
            ObroVelStatusView view = OpenStatus();
            Menu("monitorToolStripMenuItem_Click");
            List<ObroVelIOControl> modules = view.obroVelIOControls;

            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            // Device writes are logged to the console as "SetRegister: " lines. The wrapper
            // serializes writes that come from any thread.
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                // Hex input is accepted: 0x1F is sent as 31.
                Type(view, "registerGridREG", 3, "0x1F");
                Type(view, "registerGridREG", 4, "-12");
                // The float is typed in the current culture's format, the same way the expected
                // log line is built.
                Type(view, "registerGridFLT", 1, 2.5.ToString());
                Type(view, "registerGridCW", 40, "3");
                // Text that does not parse for its file sends nothing.
                foreach (string text in new[] { "abc", "0x" })
                    Type(view, "registerGridREG", 7, text);
                Type(view, "registerGridFLT", 8, "x1");
                // Both values are rejected for CW, so no CW[9] write is logged.
                foreach (string text in new[] { "70000", "-1" })
                    Type(view, "registerGridCW", 9, text);
                // Writing 3 to CW[40] changes module 1's DeviceID to 3.
                Assert.True(Ui.WaitFor(() => modules[1].DeviceID == 3));
                Ui.Run(() =>
                {
                    foreach (string name in new[] { "registerGridBIN", "registerGridCB" })
                    {
                        LEDGrid grid = Field<LEDGrid>(view, name);
                        // Clicking cell 11 on the BIN and CB grids sends BIN[11]=1 and CB[11]=1.
                        Click(grid, (Rectangle)Studio.Call(grid, "CellBounds", 11));
                    }
                    Click(modules[0], (Rectangle)Studio.Call(modules[0], "OutputBounds", 5));
                    // Module 1's output 2 is sent as OUT[10], because 1 * 8 + 2 = 10.
                    Click(modules[1], (Rectangle)Studio.Call(modules[1], "OutputBounds", 2));
                });
                // The last write must show up before the console is restored, so that every write
                // is captured in the log.
                Assert.True(Ui.WaitFor(() => (Bits(modules[1], "outputs") & 1 << 2) != 0));
            }
            finally
            {
                // Restored in finally so a failure here does not leave the console redirected for
                // later tests.
                Console.SetOut(console);
            }

            // The writes must appear exactly in this order, and the rejected texts add nothing.
            // Substring(13) removes the 13 characters of "SetRegister: ".
            Assert.Equal(new[] { "REG[3]=31", "REG[4]=-12", "FLT[1]=" + 2.5, "CW[40]=3", "BIN[11]=1", "CB[11]=1", "OUT[5]=1", "OUT[10]=1" },
                log.ToString().Split('\n').Where(l => l.StartsWith("SetRegister: ")).Select(l => l.Substring(13).Trim()));
            // The cells and LEDs show the values that were written once the device reports them
            // back.
            Assert.True(Ui.WaitFor(() => Cell(view, "registerGridREG", 3) == "31" && Cell(view, "registerGridFLT", 1) == 2.5.ToString("F4")
                && Cell(view, "registerGridBIN", 11) == "1" && Cell(view, "registerGridCB", 11) == "1" && (Bits(modules[0], "outputs") & 1 << 5) != 0));

            // A lit LED clicked again sends 0.
            Ui.Run(() => Click(modules[0], (Rectangle)Studio.Call(modules[0], "OutputBounds", 5)));
            // The write of 0 clears module 0's output bit 5.
            Assert.True(Ui.WaitFor(() => (Bits(modules[0], "outputs") & 1 << 5) == 0));
        }

        [Fact]
        public void ClosingRemovesTheViewAndDetachesItFromTheConnection()
        {
            Connect();
            ObroVelStatusView view = OpenStatus();
            Ui.Run(() => view.Close());

            // Closing removes the view from DisplayedStatusViews.
            Assert.False(StatusView.DisplayedStatusViews.ContainsKey(""));
            Delegate[] events = { TelvoTix.ConnectionManager.OnConnect, TelvoTix.ConnectionManager.OnDisconnect,
                TelvoTix.ConnectionManager.OnLadderRunChanged, TelvoTix.ConnectionManager.OnMonitorChanged, TelvoTix.ConnectionManager.OnStatusUpdated };
            // None of the five static events may still have a handler whose target is the closed
            // view.
            Assert.DoesNotContain(view, events.Where(e => e != null).SelectMany(e => e.GetInvocationList()).Select(d => d.Target));
            // After the close, Status creates a new view.
            Assert.NotSame(view, OpenStatus());
        }
    }
}
