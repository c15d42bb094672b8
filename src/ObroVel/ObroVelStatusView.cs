/*
 * Shows a connected device's live status in a docked window: connection labels, status LEDs,
 * register grids, slave I/O panels, a CMF table and a barcode text. OnLoad subscribes to
 * ConnectionManager events and OnClosing unsubscribes them; Dispose also calls OnClosing. Status
 * updates arrive as a dictionary whose keys pack a file type and an address. UpdateStatus decodes
 * each entry and routes it to the matching grid or I/O control on the UI thread. Edits made in the
 * grids flow back through the OnValueChanged handlers, which parse the text and write it with
 * SetRegister. ClearStatus resets the display and resizes the grids to the device's register
 * counts, and a 10 ms timer drives the receive and run LEDs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using WeifenLuo.WinFormsUI.Docking;
using TelvoTix;
using TelvoTix.Studio;

namespace ObroVel
{
    /// <summary>
    /// Status view for one device connection, registered in StatusView.DisplayedStatusViews under
    /// its Name, or under "" when no ladder program is attached.
    /// </summary>
    public class ObroVelStatusView : StatusView
    {
        #region Properties

        /// <summary>
        /// Left null for the global view; GlobalStatus tests this to choose the registry key
        /// removed in OnClosing.
        /// </summary>
        public XMLLadderProgram ladderProgram;

        /// <summary>
        /// Text shown in txtBarcodeText. UpdateStatus patches it two characters at a time from CW
        /// words 60..79, under thisLock.
        /// </summary>
        String BarcodeString = "---------------------------------------------";

        /// <summary>
        /// Index 0 is the master control; OnLoad appends eight slaves at indices 1..8, so each
        /// index matches that control's DeviceIndex.
        /// </summary>
        public List<ObroVelIOControl> obroVelIOControls;

        object thisLock = new object();

        /// <summary>
        /// Last runtime error shown, so the exception label is rebuilt only when the error object
        /// changes. ClearStatus nulls it so the next update refreshes the label.
        /// </summary>
        Exception lastRuntimeError;

        /// <summary>
        /// Timer ticks left before the receive LED goes dark; UpdateStatus sets it to 2 on each
        /// received dictionary.
        /// </summary>
        int receiveLEDFlickerLife;

        /// <summary>
        /// Ticks until the run LED is next evaluated; starting at 1 makes the first timer tick
        /// evaluate it at once.
        /// </summary>
        int runLEDFlickerLife = 1;

        /// <summary>
        /// True when no ladder program is attached.
        /// </summary>
        bool GlobalStatus
        {
            get
            {
                return this.ladderProgram == null;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Seeds the image list only if the designer left it empty. The empty Name pairs with the
        /// "" registry key, and the master control becomes element 0 of the I/O list.
        /// </summary>
        public ObroVelStatusView()
        {
            InitializeComponent();

            if (imageList.Images.Count == 0)
            {
                imageList.Images.Add(TelvoTix.Studio.Properties.Resources.LadderFile);
                imageList.Images.Add(TelvoTix.Studio.Properties.Resources.LadderFile__Running_);
            }

            this.Name = "";
            this.obroVelIOControls = new List<ObroVelIOControl>();
            this.obroVelIOControls.Add(this.master3GIOControl);
        }
        #endregion Constructors

        #region UI

        /// <summary>
        /// Builds the eight hidden slave panels, hooks connection and grid events, then shows
        /// current data if the link is already up.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.BackColor = Color.White;
            this.DoubleBuffered = true;

            for (int i = 0; i < 8; i++)
            {
                ObroVelIOControl obroVelIOControl = new ObroVelIOControl();
                obroVelIOControl.DeviceIndex = i + 1;
                // Stacks panels 10 px apart. With the designer height of 60 the y positions are 3,
                // 73, 143 and onward.
                obroVelIOControl.Location = new Point(3, (10 + master3GIOControl.Height) * i + 3);
                // Slaves stay hidden until UpdateStatus receives a nonzero device ID for them in
                // CW 40..47.
                obroVelIOControl.Enabled = obroVelIOControl.Visible = false;
                obroVelIOControl.OnRegisterViewValueChanged += OnValueChangedOutput;

                this.obroVelIOControls.Add(obroVelIOControl);
                this.tabPageObroVelIO.Controls.Add(obroVelIOControl);
            }
            // Syncs the labels with the current connection state before subscribing, since no
            // connect event will fire for an existing link.
            OnObroVelConnectionChanged(ConnectionManager.Connected);
            ConnectionManager.OnConnect += OnObroVelConnectionChanged;
            ConnectionManager.OnDisconnect += OnObroVelConnectionChanged;
            ConnectionManager.OnLadderRunChanged += OnLadderRunChanged;
            ConnectionManager.OnMonitorChanged += OnMonitorChanged;
            ConnectionManager.OnStatusUpdated += UpdateStatus;

            registerGridREG.OnRegisterViewValueChanged += this.OnValueChangedREG;
            registerGridFLT.OnRegisterViewValueChanged += this.OnValueChangedFLT;
            registerGridBIN.OnRegisterViewValueChanged += this.OnValueChangedBIN;
            registerGridCW.OnRegisterViewValueChanged += this.OnValueChangedCW;
            registerGridCB.OnRegisterViewValueChanged += this.OnValueChangedCB;
            this.obroVelIOControls[0].OnRegisterViewValueChanged += this.OnValueChangedOutput;

            // Fills the view from the cached registers instead of waiting for the next status
            // event.
            if (ConnectionManager.Connected && ConnectionManager.globalRegisters != null)
                UpdateStatus(ConnectionManager.Online, ConnectionManager.globalRegisters);

            base.OnLoad(e);
        }

        /// <summary>
        /// Accepts decimal, or hex with a 0x/0X prefix. "0x1F" parses "1F" as 31, and "0xFFFFFFFF"
        /// becomes -1 as a two's-complement Int32. "0x" alone, or text that fails to parse, writes
        /// nothing.
        /// </summary>
        private void OnValueChangedREG(object sender, RegisterValueEventArgs args)
        {
            Int32 newValue = 0;
            if (args.value.Length > 2 && args.value[0] == '0' && char.ToLower(args.value[1]) == 'x')
            {
                if (Int32.TryParse(args.value.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out newValue))
                    ConnectionManager.Instance.SetRegister(FileType.REG, args.index, newValue);
            }
            else if (Int32.TryParse(args.value, out newValue))
                    ConnectionManager.Instance.SetRegister(FileType.REG, args.index, newValue);
        }

        /// <summary>
        /// Parses with the current culture; text that fails to parse is dropped without writing.
        /// </summary>
        private void OnValueChangedFLT(object sender, RegisterValueEventArgs args)
        {
            float newValue = 0f;
            if (float.TryParse(args.value, out newValue))
                ConnectionManager.Instance.SetRegister(FileType.FLT, args.index, newValue);
        }

        private void OnValueChangedBIN(object sender, RegisterValueEventArgs args)
        {
            // Any text other than exactly "0" writes 1, so "1" and "true" both set the bit.
            int newValue = (args.value != "0") ? 1 : 0;
            ConnectionManager.Instance.SetRegister(FileType.BIN, args.index, newValue);
        }

        /// <summary>
        /// Same hex/decimal rule as REG but limited to 0..65535. "70000", "-1" or "0x10000" fail to
        /// parse and are dropped.
        /// </summary>
        private void OnValueChangedCW(object sender, RegisterValueEventArgs args)
        {
            UInt16 newValue = 0;
            if (args.value.Length > 2 && args.value[0] == '0' && char.ToLower(args.value[1]) == 'x')
            {
                if (UInt16.TryParse(args.value.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out newValue))
                    ConnectionManager.Instance.SetRegister(FileType.CW, args.index, newValue);
            }
            else if (UInt16.TryParse(args.value, out newValue))
                ConnectionManager.Instance.SetRegister(FileType.CW, args.index, newValue);
        }

        private void OnValueChangedCB(object sender, RegisterValueEventArgs args)
        {
            int newValue = (args.value != "0") ? 1 : 0;
            ConnectionManager.Instance.SetRegister(FileType.CB, args.index, newValue);
        }

        /// <summary>
        /// Shared by the master and every slave panel. The register index comes from the event
        /// args.
        /// </summary>
        private void OnValueChangedOutput(object sender, RegisterValueEventArgs args)
        {
            int newValue = (args.value != "0") ? 1 : 0;
            ConnectionManager.Instance.SetRegister(FileType.OUT, args.index, newValue);
        }

        /// <summary>
        /// Marks every key as handled, so the sender's default key processing is skipped.
        /// </summary>
        void OnListViewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        #endregion UI

        void OnObroVelConnectionChanged(bool result)
        {
            // Every connect, disconnect and failed connect refreshes the labels; without a
            // connection they read "--".
            this.ClearStatus();
            // Invoke runs the block on the UI thread and blocks the raising thread until the
            // labels are set.
            this.Invoke((System.Action)delegate
            {
                this.deviceIPLabel.Text = ConnectionManager.Connected ? ConnectionManager.ConnectionTarget : "--";
                this.adapterIPLabel.Text = ConnectionManager.Connected ? ConnectionManager.SelectedAdapter.ToString() : "--";
                this.deviceFirmwareLabel.Text = ConnectionManager.Connected ? String.Format("{0:n2}", ConnectionManager.Instance.DeviceHardware.FirmwareVersion) : "--";
                this.deviceChecksumLabel.Text = ConnectionManager.Connected ? ConnectionManager.TargetChecksum : "--";
                // Device ID 0 is the disconnected value for the master panel.
                this.master3GIOControl.DeviceID = ConnectionManager.Connected ? ConnectionManager.Instance.DeviceID : (byte)0;
                this.deviceTimestampLabel.Text = ConnectionManager.Connected ? ConnectionManager.Instance.DeviceProgramDate : "--";
                // All LEDs go dark here; the next UpdateStatus turns on the ones the device
                // reports.
                this.LEDExtendedLookup.State = false;
                this.LEDReceive.State = false;
                this.LEDRun.State = false;
                this.LEDMonitor.State = false;
                this.LEDOffline.State = false;
                this.LEDRemoteIO.State = false;
                this.onlineStatusLabel.Text = "Offline";
            });
        }

        /// <summary>
        /// Any run-state change wipes the displayed values; the next status update refills them.
        /// </summary>
        void OnLadderRunChanged(string programName, bool running)
        {
            this.ClearStatus();
        }

        /// <summary>
        /// Acts only when monitoring starts, redrawing from the cached registers. When monitoring
        /// stops the last values stay on screen.
        /// </summary>
        void OnMonitorChanged(string programName, bool monitoring)
        {
            if (monitoring)
            {
                this.ClearStatus();
                this.UpdateStatus(ConnectionManager.Online, ConnectionManager.globalRegisters);
            }
        }

        /// <summary>
        /// Also reached from Dispose with a null argument, which the body does not use.
        /// Unsubscribing stops ConnectionManager from calling into a disposed form.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (GlobalStatus) StatusView.DisplayedStatusViews.Remove("");
            else StatusView.DisplayedStatusViews.Remove(this.Name);

            ConnectionManager.OnConnect -= OnObroVelConnectionChanged;
            ConnectionManager.OnDisconnect -= OnObroVelConnectionChanged;
            ConnectionManager.OnLadderRunChanged -= OnLadderRunChanged;
            ConnectionManager.OnMonitorChanged -= OnMonitorChanged;
            ConnectionManager.OnStatusUpdated -= UpdateStatus;
        }

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

        /// <summary>
        /// Does not call base, so handlers on this form's Invalidated event are not raised.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

		/// <summary>
		/// Every message still reaches base.WndProc after the switch.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 0x7B: // WM_CONTEXTMENU
					break;
				// On WM_MOUSEACTIVATE, activates the dock panel's active document pane and focuses
				// the selected register tab.
				case 0x21:
					this.DockPanel.ActiveDocumentPane.Activate();
					regTabControl.SelectedTab.Focus();
					break;
				case 0x0F: //WM_PAINT
					break;
				default:
					break;
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Does not call base, so Deactivate handlers on this form are not raised.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
		}

        void OnListViewLostFocus(object sender, EventArgs e)
        {
        }

        void OnTabPagePaint(object sender, PaintEventArgs e)
        {
        }

        void OnCellChangeBegin(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        void OnCellChangeEnd(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Repaints only the visible REG, FLT and BIN grids; CW and CB are not drawn here.
        /// </summary>
        void Redraw()
        {
            if (this.registerGridREG.Visible) this.registerGridREG.Draw();
            if (this.registerGridFLT.Visible) this.registerGridFLT.Draw();
            if (this.registerGridBIN.Visible) this.registerGridBIN.Draw();
        }

        /// <summary>
        /// Runs synchronously on the UI thread. It resets the barcode, error, slave panels,
        /// register grids and CMF table, and sizes the grids from the device's hardware counts.
        /// </summary>
        public override void ClearStatus()
        {
            Invoke((MethodInvoker)delegate
            {
                this.txtBarcodeText.Text = "-------------------------------------------";
                this.BarcodeString = "-------------------------------------------";
                this.lastRuntimeError = null;
                this.LEDException.State = false;
                this.exceptionLabel.Text = "Runtime Error";

                // Starts at 1 so the master panel keeps its ID and visibility; each slave is
                // zeroed and hidden until CW 40..47 reports it again.
                for (int i = 1; i < this.obroVelIOControls.Count; i++)
                {
                    this.obroVelIOControls[i].SetOutputStates(0);
                    this.obroVelIOControls[i].SetInputStates(0);
                    this.obroVelIOControls[i].DeviceID = 0;
                    this.obroVelIOControls[i].Enabled = this.obroVelIOControls[i].Visible = false;
                }

                this.registerGridREG.ClearRegisterValues();
                this.registerGridFLT.ClearRegisterValues();
                this.registerGridBIN.ClearRegisterValues();
                this.registerGridCW.ClearRegisterValues();
                this.registerGridCB.ClearRegisterValues();

                // Grid sizes follow the connected hardware, replacing the designer defaults such
                // as 64 REG and 35 CW.
                this.registerGridREG.RegisterCount = ConnectionManager.Instance.DeviceHardware.REGCount;
                this.registerGridFLT.RegisterCount = ConnectionManager.Instance.DeviceHardware.FLTCount;
                this.registerGridBIN.RegisterCount = ConnectionManager.Instance.DeviceHardware.BINCount;
                this.registerGridCW.RegisterCount = ConnectionManager.Instance.DeviceHardware.CWCount;
                this.registerGridCB.RegisterCount = ConnectionManager.Instance.DeviceHardware.CBCount;
                // This pass includes the master at index 0, which the slave loop above skipped.
                foreach (ObroVelIOControl obroVelIOControl in this.obroVelIOControls)
                {
                    obroVelIOControl.SetInputStates(0);
                    obroVelIOControl.SetOutputStates(0);
                }

                this.cmfDataGridView.Rows.Clear();

                // One row per CMF slot with 1-based IDs. A CMFCount of 3 gives rows "1", "2" and
                // "3", each with cleared flags, size "0" and an empty buffer.
                for (int i = 0; i < ConnectionManager.Instance.DeviceHardware.CMFCount; i++)
                {
                    this.cmfDataGridView.Rows.Add((i + 1).ToString(), false, false, "0", "");
                }
            });
        }

        /// <summary>
        /// BeginInvoke queues the work on the UI thread without blocking the caller, so the
        /// dictionary is read later, when the block runs.
        /// </summary>
        public override void UpdateStatus(bool online, Dictionary<uint, object> registers)
        {
            if (this.IsDisposed) return;
            BeginInvoke((MethodInvoker)delegate
            {
                // Compares references, so the label is rebuilt only when a different error object
                // appears.
                if (ConnectionManager.Instance.RuntimeError != this.lastRuntimeError)
                {
                    this.LEDException.State = ConnectionManager.Instance.RuntimeError != null;
                    this.exceptionLabel.Text = "Runtime Error";
                    if (ConnectionManager.Instance.RuntimeError != null)
                        this.exceptionLabel.Text += "\n(" + ConnectionManager.Instance.RuntimeError + ")";
                    this.lastRuntimeError = ConnectionManager.Instance.RuntimeError;
                }

                this.LEDReceive.State = registers != null;
                this.LEDExtendedLookup.State = ConnectionManager.Instance.DeviceStatus.ExtendedFeatureActivation;
                this.master3GIOControl.Online = ConnectionManager.Online;
                this.master3GIOControl.IOPower = ConnectionManager.Instance.DeviceStatus.IOPower;
                this.LEDOffline.State = ConnectionManager.Online;
                this.LEDMonitor.State = ConnectionManager.Instance.DeviceStatus.MonitorMode;
                this.LEDRemoteIO.State = ConnectionManager.Instance.DeviceStatus.RemoteIO;
                this.onlineStatusLabel.Text = ConnectionManager.Online ? "Online" : "Offline";
                this.deviceTimestampLabel.Text = ConnectionManager.Instance.DeviceProgramDate;
                this.deviceChecksumLabel.Text = ConnectionManager.TargetChecksum;
                if (this.LEDReceive.State) receiveLEDFlickerLife = 2;

                // Null or empty input updates only the status LEDs and labels above.
                if (registers == null || registers.Count == 0)
                    return;

                foreach(KeyValuePair<UInt32, object> pair in registers)
                {
                    // Bits 8..15 of a key hold the file type and bits 0..7 the address. Key 0x0305
                    // gives type 3 and address 5.
                    FileType type = (FileType)((pair.Key >> 8) & 0xFF);
                    int address = (int)(pair.Key & 0xFF);

                    switch (type)
                    {
                        case FileType.IN:
                            // address / 8 picks the panel and address % 8 the bit. Address 19 sets
                            // bit 3 on panel 2, the slave with DeviceIndex 2. The value must be a
                            // boxed bool.
                            this.obroVelIOControls[address / 8].SetInput(address % 8, (bool)pair.Value);
                            break;
                        case FileType.OUT:
                            this.obroVelIOControls[address / 8].SetOutput(address % 8, (bool)pair.Value);
                            break;
                        case FileType.REG:
                            this.registerGridREG.SetValue(address, pair.Value.ToString());
                            break;
                        case FileType.FLT:
                            this.registerGridFLT.SetValue(address, string.Format("{0:F4}", pair.Value));
                            break;
                        case FileType.BIN:
                            this.registerGridBIN.SetValue(address, (bool)pair.Value);
                            break;
                        case FileType.CW:
                            // CW 40..47 carry slave device IDs: 40 maps to panel 1 and 47 to panel
                            // 8. A nonzero ID shows the panel, and 0 hides it. The panel changes
                            // only when the ID differs.
                            if (address >= 40 && address <= 47)
                            {
                                int deviceID = (int)pair.Value;
                                if (this.obroVelIOControls[address - 39].DeviceID != deviceID)
                                {
                                    this.obroVelIOControls[address - 39].DeviceID = (byte)deviceID;
                                    this.obroVelIOControls[address - 39].Enabled = this.obroVelIOControls[address - 39].Visible = deviceID != 0;
                                }
                            }
                            else if (address == 13)
                            {
                                int connections = (int)pair.Value;
                                for (int i = 1; i < this.obroVelIOControls.Count; i++)
                                {
                                    this.obroVelIOControls[i].Online = (connections & (1 << (i - 1))) != 0;
                                    this.obroVelIOControls[i].IOPower = (connections & ((1 << 8) << (i - 1))) != 0;
                                }
                            }
                            else if (address >= 60 && address < 80)
                            {
                                byte[] buffer = new byte[10];
                                Int32 nWord = Convert.ToInt32(pair.Value);
                                buffer[0] = (Byte)(nWord);
                                nWord >>= 8;
                                buffer[1]=(Byte)(nWord);
                                buffer[2] = 0;
                                string unChar =  System.Text.Encoding.ASCII.GetString(buffer,0,2);
                                unChar = unChar.Replace('\0', '-');

                                lock(thisLock)
                                {
                                    BarcodeString = BarcodeString.Remove((address - 60) * 2, 2);
                                    BarcodeString = BarcodeString.Insert((address - 60) * 2, unChar);
                                    txtBarcodeText.Text = BarcodeString;
                                }
                            }
                            // All CW values, including the special addresses above, also go to the
                            // CW grid.
                            this.registerGridCW.SetValue(address, pair.Value.ToString());
                            break;
                        case FileType.CB:
                            this.registerGridCB.SetValue(address, (bool)pair.Value);
                            break;
                        default:
                            break;
                    }
                }
                // Skips the redraw when no tab is selected.
                if (regTabControl.SelectedTab == null) return;
                this.Redraw();
            });
        }

        /// <summary>
        /// Moves focus to the newly selected tab page.
        /// </summary>
        void regTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.regTabControl.SelectedTab.Focus();
            this.ActiveControl = this.regTabControl.SelectedTab;
        }

        /// <summary>
        /// Runs every 10 ms. The receive LED counts down from UpdateStatus's value of 2. The run
        /// LED is re-evaluated every 7 ticks (about 70 ms): it blinks while online in run mode and
        /// is off otherwise.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e)
        {
            if(this.LEDReceive.State)
            {
                if (--this.receiveLEDFlickerLife == 0)
                {
                    this.LEDReceive.State = false;
                }
            }

            if(--this.runLEDFlickerLife == 0)
            {
                if(ConnectionManager.Instance.Online)
                {
                    if (ConnectionManager.Instance.DeviceStatus.RunMode)
                    {
                        this.LEDRun.State = !this.LEDRun.State;
                    }
                    else
                    {
                        this.LEDRun.State = false;
                    }
                }
                else
                {
                    this.LEDRun.State = false;
                }
                runLEDFlickerLife = 7;
            }
        }

        #region Designer

        /// <summary>
        /// Owns the image list, tooltip and timer, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label scrollMarker;
        private System.Windows.Forms.Panel globalStatusPanel;
        private System.Windows.Forms.TabPage tabPageObroVelIO;
        protected System.Windows.Forms.TabControl regTabControl;
        private System.Windows.Forms.DataGridView cmfDataGridView;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label onlineStatusLabel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPageREG;
        private System.Windows.Forms.TabPage tabPageFLT;
        private System.Windows.Forms.TabPage tabPageBIN;
        private TelvoTix.Studio.RegisterGrid registerGridREG;
        private TelvoTix.Studio.RegisterGrid registerGridFLT;
        /// <summary>
        /// The master panel, element 0 of obroVelIOControls and the template for the slave panels'
        /// height.
        /// </summary>
        private ObroVelIOControl master3GIOControl;
        private LEDControl LEDRun;
        private LEDControl LEDReceive;
        private LEDControl LEDOffline;
        private TelvoTix.Studio.LEDGrid registerGridBIN;
        private System.Windows.Forms.TabPage tabPageCW;
        private TelvoTix.Studio.RegisterGrid registerGridCW;
        private System.Windows.Forms.TabPage tabPageCB;
        private TelvoTix.Studio.LEDGrid registerGridCB;
        private System.Windows.Forms.TabPage tabPageCMF;
        private LEDControl LEDMonitor;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label deviceChecksumLabel;
        private System.Windows.Forms.Label deviceTimestampLabel;
        private System.Windows.Forms.Label deviceFirmwareLabel;
        private System.Windows.Forms.Label adapterIPLabel;
        private System.Windows.Forms.Label deviceIPLabel;
        /// <summary>
        /// Enabled in InitializeComponent with a 10 ms interval, so it ticks from construction on.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn cmfIDColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cmfNewDataColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cmfOverrunColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cmfSizeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cmfBufferColumn;
        private System.Windows.Forms.Label label2;
        private LEDControl LEDRemoteIO;
        private System.Windows.Forms.Label label9;
        private LEDControl LEDExtendedLookup;
        private System.Windows.Forms.Label exceptionLabel;
        private LEDControl LEDException;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtBarcodeText;

        /// <summary>
        /// Calls OnClosing first so events are detached and the registry entry is removed even when
        /// the form is disposed without closing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            OnClosing(null);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a fixed status panel above a tab control with BIN, REG, FLT, CW, CB,
        /// slave I/O and CMF pages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObroVelStatusView));
            this.scrollMarker = new System.Windows.Forms.Label();
            this.globalStatusPanel = new System.Windows.Forms.Panel();
            this.exceptionLabel = new System.Windows.Forms.Label();
            this.LEDException = new LEDControl();
            this.label9 = new System.Windows.Forms.Label();
            this.LEDExtendedLookup = new LEDControl();
            this.label2 = new System.Windows.Forms.Label();
            this.LEDRemoteIO = new LEDControl();
            this.LEDReceive = new LEDControl();
            this.label11 = new System.Windows.Forms.Label();
            this.deviceChecksumLabel = new System.Windows.Forms.Label();
            this.deviceTimestampLabel = new System.Windows.Forms.Label();
            this.deviceFirmwareLabel = new System.Windows.Forms.Label();
            this.adapterIPLabel = new System.Windows.Forms.Label();
            this.deviceIPLabel = new System.Windows.Forms.Label();
            this.master3GIOControl = new ObroVelIOControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.LEDOffline = new LEDControl();
            this.LEDMonitor = new LEDControl();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.LEDRun = new LEDControl();
            this.onlineStatusLabel = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tabPageObroVelIO = new System.Windows.Forms.TabPage();
            this.regTabControl = new System.Windows.Forms.TabControl();
            this.tabPageBIN = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.registerGridBIN = new TelvoTix.Studio.LEDGrid();
            this.tabPageREG = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.registerGridREG = new TelvoTix.Studio.RegisterGrid();
            this.tabPageFLT = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.registerGridFLT = new TelvoTix.Studio.RegisterGrid();
            this.tabPageCW = new System.Windows.Forms.TabPage();
            this.txtBarcodeText = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.registerGridCW = new TelvoTix.Studio.RegisterGrid();
            this.tabPageCB = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.registerGridCB = new TelvoTix.Studio.LEDGrid();
            this.tabPageCMF = new System.Windows.Forms.TabPage();
            this.cmfDataGridView = new System.Windows.Forms.DataGridView();
            this.cmfIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmfNewDataColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cmfOverrunColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cmfSizeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmfBufferColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.globalStatusPanel.SuspendLayout();
            this.regTabControl.SuspendLayout();
            this.tabPageBIN.SuspendLayout();
            this.tabPageREG.SuspendLayout();
            this.tabPageFLT.SuspendLayout();
            this.tabPageCW.SuspendLayout();
            this.tabPageCB.SuspendLayout();
            this.tabPageCMF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmfDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrollMarker
            // 
            this.scrollMarker.AutoSize = true;
            this.scrollMarker.Location = new System.Drawing.Point(323, 691);
            this.scrollMarker.Name = "scrollMarker";
            this.scrollMarker.Size = new System.Drawing.Size(0, 13);
            this.scrollMarker.TabIndex = 2;
            // 
            // globalStatusPanel
            // 
            this.globalStatusPanel.AutoSize = true;
            this.globalStatusPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.globalStatusPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.globalStatusPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.globalStatusPanel.Controls.Add(this.exceptionLabel);
            this.globalStatusPanel.Controls.Add(this.LEDException);
            this.globalStatusPanel.Controls.Add(this.label9);
            this.globalStatusPanel.Controls.Add(this.LEDExtendedLookup);
            this.globalStatusPanel.Controls.Add(this.label2);
            this.globalStatusPanel.Controls.Add(this.LEDRemoteIO);
            this.globalStatusPanel.Controls.Add(this.LEDReceive);
            this.globalStatusPanel.Controls.Add(this.label11);
            this.globalStatusPanel.Controls.Add(this.deviceChecksumLabel);
            this.globalStatusPanel.Controls.Add(this.deviceTimestampLabel);
            this.globalStatusPanel.Controls.Add(this.deviceFirmwareLabel);
            this.globalStatusPanel.Controls.Add(this.adapterIPLabel);
            this.globalStatusPanel.Controls.Add(this.deviceIPLabel);
            this.globalStatusPanel.Controls.Add(this.master3GIOControl);
            this.globalStatusPanel.Controls.Add(this.label1);
            this.globalStatusPanel.Controls.Add(this.label8);
            this.globalStatusPanel.Controls.Add(this.panel1);
            this.globalStatusPanel.Controls.Add(this.label4);
            this.globalStatusPanel.Controls.Add(this.LEDOffline);
            this.globalStatusPanel.Controls.Add(this.LEDMonitor);
            this.globalStatusPanel.Controls.Add(this.label5);
            this.globalStatusPanel.Controls.Add(this.label6);
            this.globalStatusPanel.Controls.Add(this.label3);
            this.globalStatusPanel.Controls.Add(this.label7);
            this.globalStatusPanel.Controls.Add(this.LEDRun);
            this.globalStatusPanel.Controls.Add(this.onlineStatusLabel);
            this.globalStatusPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalStatusPanel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.globalStatusPanel.ForeColor = System.Drawing.Color.Lime;
            this.globalStatusPanel.Location = new System.Drawing.Point(0, 0);
            this.globalStatusPanel.MinimumSize = new System.Drawing.Size(4, 170);
            this.globalStatusPanel.Name = "globalStatusPanel";
            this.globalStatusPanel.Size = new System.Drawing.Size(944, 174);
            this.globalStatusPanel.TabIndex = 8;
            // 
            // exceptionLabel
            // 
            this.exceptionLabel.AutoSize = true;
            this.exceptionLabel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exceptionLabel.Location = new System.Drawing.Point(340, 24);
            this.exceptionLabel.Name = "exceptionLabel";
            this.exceptionLabel.Size = new System.Drawing.Size(111, 15);
            this.exceptionLabel.TabIndex = 27;
            this.exceptionLabel.Text = "Runtime Error";
            // 
            // LEDException
            // 
            this.LEDException.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.LEDException.ForeColor = System.Drawing.Color.Red;
            this.LEDException.Location = new System.Drawing.Point(325, 26);
            this.LEDException.Name = "LEDException";
            this.LEDException.Shape = LED.DrawShape.Square;
            this.LEDException.Size = new System.Drawing.Size(13, 13);
            this.LEDException.State = false;
            this.LEDException.TabIndex = 26;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(340, 5);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(95, 15);
            this.label9.TabIndex = 25;
            this.label9.Text = "EXT Barcode";
            // 
            // LEDExtendedLookup
            // 
            this.LEDExtendedLookup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.LEDExtendedLookup.ForeColor = System.Drawing.Color.Violet;
            this.LEDExtendedLookup.Location = new System.Drawing.Point(325, 7);
            this.LEDExtendedLookup.Name = "LEDExtendedLookup";
            this.LEDExtendedLookup.Shape = LED.DrawShape.Square;
            this.LEDExtendedLookup.Size = new System.Drawing.Size(13, 13);
            this.LEDExtendedLookup.State = false;
            this.LEDExtendedLookup.TabIndex = 24;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(340, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 15);
            this.label2.TabIndex = 23;
            this.label2.Text = "Remote I/O";
            // 
            // LEDRemoteIO
            // 
            this.LEDRemoteIO.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.LEDRemoteIO.ForeColor = System.Drawing.Color.Crimson;
            this.LEDRemoteIO.Location = new System.Drawing.Point(325, 44);
            this.LEDRemoteIO.Name = "LEDRemoteIO";
            this.LEDRemoteIO.Shape = LED.DrawShape.Square;
            this.LEDRemoteIO.Size = new System.Drawing.Size(13, 13);
            this.LEDRemoteIO.State = false;
            this.LEDRemoteIO.TabIndex = 22;
            // 
            // LEDReceive
            // 
            this.LEDReceive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.LEDReceive.ForeColor = System.Drawing.Color.Lime;
            this.LEDReceive.Location = new System.Drawing.Point(216, 60);
            this.LEDReceive.Name = "LEDReceive";
            this.LEDReceive.Shape = LED.DrawShape.Square;
            this.LEDReceive.Size = new System.Drawing.Size(13, 13);
            this.LEDReceive.State = false;
            this.LEDReceive.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(231, 59);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(23, 15);
            this.label11.TabIndex = 10;
            this.label11.Text = "Rx";
            // 
            // deviceChecksumLabel
            // 
            this.deviceChecksumLabel.AutoSize = true;
            this.deviceChecksumLabel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceChecksumLabel.Location = new System.Drawing.Point(58, 73);
            this.deviceChecksumLabel.Name = "deviceChecksumLabel";
            this.deviceChecksumLabel.Size = new System.Drawing.Size(23, 15);
            this.deviceChecksumLabel.TabIndex = 21;
            this.deviceChecksumLabel.Text = "--";
            // 
            // deviceTimestampLabel
            // 
            this.deviceTimestampLabel.AutoSize = true;
            this.deviceTimestampLabel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceTimestampLabel.Location = new System.Drawing.Point(58, 56);
            this.deviceTimestampLabel.Name = "deviceTimestampLabel";
            this.deviceTimestampLabel.Size = new System.Drawing.Size(23, 15);
            this.deviceTimestampLabel.TabIndex = 20;
            this.deviceTimestampLabel.Text = "--";
            // 
            // deviceFirmwareLabel
            // 
            this.deviceFirmwareLabel.AutoSize = true;
            this.deviceFirmwareLabel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceFirmwareLabel.Location = new System.Drawing.Point(58, 39);
            this.deviceFirmwareLabel.Name = "deviceFirmwareLabel";
            this.deviceFirmwareLabel.Size = new System.Drawing.Size(23, 15);
            this.deviceFirmwareLabel.TabIndex = 19;
            this.deviceFirmwareLabel.Text = "--";
            // 
            // adapterIPLabel
            // 
            this.adapterIPLabel.AutoSize = true;
            this.adapterIPLabel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.adapterIPLabel.Location = new System.Drawing.Point(58, 22);
            this.adapterIPLabel.Name = "adapterIPLabel";
            this.adapterIPLabel.Size = new System.Drawing.Size(23, 15);
            this.adapterIPLabel.TabIndex = 18;
            this.adapterIPLabel.Text = "--";
            // 
            // deviceIPLabel
            // 
            this.deviceIPLabel.AutoSize = true;
            this.deviceIPLabel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceIPLabel.Location = new System.Drawing.Point(58, 3);
            this.deviceIPLabel.Name = "deviceIPLabel";
            this.deviceIPLabel.Size = new System.Drawing.Size(23, 15);
            this.deviceIPLabel.TabIndex = 17;
            this.deviceIPLabel.Text = "--";
            // 
            // master3GIOControl
            // 
            this.master3GIOControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.master3GIOControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.master3GIOControl.DeviceID = ((byte)(0));
            this.master3GIOControl.DeviceIndex = 0;
            this.master3GIOControl.IOPower = false;
            this.master3GIOControl.Location = new System.Drawing.Point(3, 101);
            this.master3GIOControl.MinimumSize = new System.Drawing.Size(365, 60);
            this.master3GIOControl.Name = "master3GIOControl";
            this.master3GIOControl.Online = false;
            this.master3GIOControl.Size = new System.Drawing.Size(365, 60);
            this.master3GIOControl.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "3GIP:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(231, 39);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 15);
            this.label8.TabIndex = 7;
            this.label8.Text = "Monitor";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Lime;
            this.panel1.Location = new System.Drawing.Point(3, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 1);
            this.panel1.TabIndex = 16;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 15);
            this.label4.TabIndex = 3;
            this.label4.Text = "DFW:";
            // 
            // LEDOffline
            // 
            this.LEDOffline.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.LEDOffline.ForeColor = System.Drawing.Color.Cyan;
            this.LEDOffline.Location = new System.Drawing.Point(216, 7);
            this.LEDOffline.Name = "LEDOffline";
            this.LEDOffline.Shape = LED.DrawShape.Square;
            this.LEDOffline.Size = new System.Drawing.Size(13, 13);
            this.LEDOffline.State = false;
            this.LEDOffline.TabIndex = 13;
            // 
            // LEDMonitor
            // 
            this.LEDMonitor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.LEDMonitor.ForeColor = System.Drawing.Color.Yellow;
            this.LEDMonitor.Location = new System.Drawing.Point(216, 42);
            this.LEDMonitor.Name = "LEDMonitor";
            this.LEDMonitor.Shape = LED.DrawShape.Square;
            this.LEDMonitor.Size = new System.Drawing.Size(13, 13);
            this.LEDMonitor.State = false;
            this.LEDMonitor.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "DLTS:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, 73);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 15);
            this.label6.TabIndex = 5;
            this.label6.Text = "CSUM:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "PCIP:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(231, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(31, 15);
            this.label7.TabIndex = 6;
            this.label7.Text = "Run";
            // 
            // LEDRun
            // 
            this.LEDRun.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.LEDRun.ForeColor = System.Drawing.Color.GreenYellow;
            this.LEDRun.Location = new System.Drawing.Point(216, 24);
            this.LEDRun.Name = "LEDRun";
            this.LEDRun.Shape = LED.DrawShape.Square;
            this.LEDRun.Size = new System.Drawing.Size(13, 13);
            this.LEDRun.State = false;
            this.LEDRun.TabIndex = 11;
            // 
            // onlineStatusLabel
            // 
            this.onlineStatusLabel.AutoSize = true;
            this.onlineStatusLabel.Font = new System.Drawing.Font("OCR A Extended", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.onlineStatusLabel.Location = new System.Drawing.Point(231, 5);
            this.onlineStatusLabel.Name = "onlineStatusLabel";
            this.onlineStatusLabel.Size = new System.Drawing.Size(63, 15);
            this.onlineStatusLabel.TabIndex = 8;
            this.onlineStatusLabel.Text = "Offline";
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabPageObroVelIO
            // 
            this.tabPageObroVelIO.AutoScroll = true;
            this.tabPageObroVelIO.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.tabPageObroVelIO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageObroVelIO.CausesValidation = false;
            this.tabPageObroVelIO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageObroVelIO.Location = new System.Drawing.Point(4, 23);
            this.tabPageObroVelIO.Name = "tabPageObroVelIO";
            this.tabPageObroVelIO.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageObroVelIO.Size = new System.Drawing.Size(936, 504);
            this.tabPageObroVelIO.TabIndex = 0;
            this.tabPageObroVelIO.Text = "Slave I/O";
            // 
            // regTabControl
            // 
            this.regTabControl.Controls.Add(this.tabPageBIN);
            this.regTabControl.Controls.Add(this.tabPageREG);
            this.regTabControl.Controls.Add(this.tabPageFLT);
            this.regTabControl.Controls.Add(this.tabPageCW);
            this.regTabControl.Controls.Add(this.tabPageCB);
            this.regTabControl.Controls.Add(this.tabPageObroVelIO);
            this.regTabControl.Controls.Add(this.tabPageCMF);
            this.regTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regTabControl.Font = new System.Drawing.Font("OCR A Extended", 10F);
            this.regTabControl.Location = new System.Drawing.Point(0, 0);
            this.regTabControl.Name = "regTabControl";
            this.regTabControl.SelectedIndex = 0;
            this.regTabControl.Size = new System.Drawing.Size(944, 531);
            this.regTabControl.TabIndex = 5;
            this.regTabControl.SelectedIndexChanged += new System.EventHandler(this.regTabControl_SelectedIndexChanged);
            // 
            // tabPageBIN
            // 
            this.tabPageBIN.AutoScroll = true;
            this.tabPageBIN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.tabPageBIN.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageBIN.Controls.Add(this.label10);
            this.tabPageBIN.Controls.Add(this.registerGridBIN);
            this.tabPageBIN.Location = new System.Drawing.Point(4, 23);
            this.tabPageBIN.Name = "tabPageBIN";
            this.tabPageBIN.Size = new System.Drawing.Size(936, 504);
            this.tabPageBIN.TabIndex = 3;
            this.tabPageBIN.Text = "BIN";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Yellow;
            this.label10.Location = new System.Drawing.Point(17, 222);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(487, 15);
            this.label10.TabIndex = 1;
            this.label10.Text = "* Click on the LED to toggle the Bit State during monitoring";
            // 
            // registerGridBIN
            // 
            this.registerGridBIN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.registerGridBIN.CellSize = new System.Drawing.Size(28, 24);
            this.registerGridBIN.ColumnCount = 10;
            this.registerGridBIN.ForeColor = System.Drawing.Color.Lime;
            this.registerGridBIN.LEDSize = new System.Drawing.Size(14, 14);
            this.registerGridBIN.Location = new System.Drawing.Point(0, 0);
            this.registerGridBIN.Margin = new System.Windows.Forms.Padding(0);
            this.registerGridBIN.Name = "registerGridBIN";
            this.registerGridBIN.RegisterCount = 64;
            this.registerGridBIN.Size = new System.Drawing.Size(350, 208);
            this.registerGridBIN.TabIndex = 0;
            // 
            // tabPageREG
            // 
            this.tabPageREG.AutoScroll = true;
            this.tabPageREG.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageREG.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageREG.CausesValidation = false;
            this.tabPageREG.Controls.Add(this.label12);
            this.tabPageREG.Controls.Add(this.registerGridREG);
            this.tabPageREG.Location = new System.Drawing.Point(4, 23);
            this.tabPageREG.Name = "tabPageREG";
            this.tabPageREG.Size = new System.Drawing.Size(936, 504);
            this.tabPageREG.TabIndex = 1;
            this.tabPageREG.Text = "REG";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Green;
            this.label12.Location = new System.Drawing.Point(26, 192);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(423, 15);
            this.label12.TabIndex = 2;
            this.label12.Text = "* Enter new value for the Register during monitoring";
            // 
            // registerGridREG
            // 
            this.registerGridREG.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.registerGridREG.BackColor = System.Drawing.SystemColors.Control;
            this.registerGridREG.CellSize = new System.Drawing.Size(70, 20);
            this.registerGridREG.ColumnCount = 10;
            this.registerGridREG.ForeColor = System.Drawing.Color.Red;
            this.registerGridREG.Location = new System.Drawing.Point(0, 0);
            this.registerGridREG.Margin = new System.Windows.Forms.Padding(4);
            this.registerGridREG.Name = "registerGridREG";
            this.registerGridREG.RegisterCount = 64;
            this.registerGridREG.Size = new System.Drawing.Size(769, 207);
            this.registerGridREG.TabIndex = 1;
            // 
            // tabPageFLT
            // 
            this.tabPageFLT.AutoScroll = true;
            this.tabPageFLT.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageFLT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageFLT.Controls.Add(this.label13);
            this.tabPageFLT.Controls.Add(this.registerGridFLT);
            this.tabPageFLT.Location = new System.Drawing.Point(4, 23);
            this.tabPageFLT.Name = "tabPageFLT";
            this.tabPageFLT.Size = new System.Drawing.Size(936, 504);
            this.tabPageFLT.TabIndex = 2;
            this.tabPageFLT.Text = "FLT";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.Green;
            this.label13.Location = new System.Drawing.Point(353, 32);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(423, 15);
            this.label13.TabIndex = 3;
            this.label13.Text = "* Enter new value for the Register during monitoring";
            // 
            // registerGridFLT
            // 
            this.registerGridFLT.BackColor = System.Drawing.SystemColors.Control;
            this.registerGridFLT.CellSize = new System.Drawing.Size(300, 20);
            this.registerGridFLT.ColumnCount = 1;
            this.registerGridFLT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.registerGridFLT.ForeColor = System.Drawing.Color.Red;
            this.registerGridFLT.Location = new System.Drawing.Point(0, 0);
            this.registerGridFLT.Margin = new System.Windows.Forms.Padding(4);
            this.registerGridFLT.Name = "registerGridFLT";
            this.registerGridFLT.RegisterCount = 10;
            this.registerGridFLT.Size = new System.Drawing.Size(932, 500);
            this.registerGridFLT.TabIndex = 1;
            // 
            // tabPageCW
            // 
            this.tabPageCW.AutoScroll = true;
            this.tabPageCW.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageCW.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageCW.Controls.Add(this.txtBarcodeText);
            this.tabPageCW.Controls.Add(this.label16);
            this.tabPageCW.Controls.Add(this.label14);
            this.tabPageCW.Controls.Add(this.registerGridCW);
            this.tabPageCW.Location = new System.Drawing.Point(4, 23);
            this.tabPageCW.Name = "tabPageCW";
            this.tabPageCW.Size = new System.Drawing.Size(936, 504);
            this.tabPageCW.TabIndex = 4;
            this.tabPageCW.Text = "CW";
            // 
            // txtBarcodeText
            // 
            this.txtBarcodeText.Location = new System.Drawing.Point(177, 293);
            this.txtBarcodeText.Name = "txtBarcodeText";
            this.txtBarcodeText.ReadOnly = true;
            this.txtBarcodeText.Size = new System.Drawing.Size(387, 21);
            this.txtBarcodeText.TabIndex = 5;
            this.txtBarcodeText.Text = "----------------------------------------";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("OCR A Extended", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(24, 293);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(138, 17);
            this.label16.TabIndex = 4;
            this.label16.Text = "BarcodeText: ";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Green;
            this.label14.Location = new System.Drawing.Point(24, 330);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(423, 15);
            this.label14.TabIndex = 3;
            this.label14.Text = "* Enter new value for the Register during monitoring";
            // 
            // registerGridCW
            // 
            this.registerGridCW.BackColor = System.Drawing.SystemColors.Control;
            this.registerGridCW.CellSize = new System.Drawing.Size(70, 20);
            this.registerGridCW.ColumnCount = 10;
            this.registerGridCW.ForeColor = System.Drawing.Color.Red;
            this.registerGridCW.Location = new System.Drawing.Point(0, 0);
            this.registerGridCW.Margin = new System.Windows.Forms.Padding(4);
            this.registerGridCW.Name = "registerGridCW";
            this.registerGridCW.RegisterCount = 35;
            this.registerGridCW.Size = new System.Drawing.Size(765, 120);
            this.registerGridCW.TabIndex = 2;
            // 
            // tabPageCB
            // 
            this.tabPageCB.AutoScroll = true;
            this.tabPageCB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.tabPageCB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPageCB.Controls.Add(this.label15);
            this.tabPageCB.Controls.Add(this.registerGridCB);
            this.tabPageCB.Location = new System.Drawing.Point(4, 23);
            this.tabPageCB.Name = "tabPageCB";
            this.tabPageCB.Size = new System.Drawing.Size(936, 504);
            this.tabPageCB.TabIndex = 5;
            this.tabPageCB.Text = "CB";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Yellow;
            this.label15.Location = new System.Drawing.Point(32, 131);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(487, 15);
            this.label15.TabIndex = 2;
            this.label15.Text = "* Click on the LED to toggle the Bit State during monitoring";
            // 
            // registerGridCB
            // 
            this.registerGridCB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(64)))), ((int)(((byte)(84)))));
            this.registerGridCB.CellSize = new System.Drawing.Size(28, 24);
            this.registerGridCB.ColumnCount = 10;
            this.registerGridCB.ForeColor = System.Drawing.Color.Lime;
            this.registerGridCB.LEDSize = new System.Drawing.Size(14, 14);
            this.registerGridCB.Location = new System.Drawing.Point(0, 0);
            this.registerGridCB.Margin = new System.Windows.Forms.Padding(0);
            this.registerGridCB.Name = "registerGridCB";
            this.registerGridCB.RegisterCount = 25;
            this.registerGridCB.Size = new System.Drawing.Size(350, 115);
            this.registerGridCB.TabIndex = 1;
            // 
            // tabPageCMF
            // 
            this.tabPageCMF.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageCMF.Controls.Add(this.cmfDataGridView);
            this.tabPageCMF.Location = new System.Drawing.Point(4, 23);
            this.tabPageCMF.Name = "tabPageCMF";
            this.tabPageCMF.Size = new System.Drawing.Size(936, 504);
            this.tabPageCMF.TabIndex = 6;
            this.tabPageCMF.Text = "CMF";
            // 
            // cmfDataGridView
            // 
            this.cmfDataGridView.AllowUserToAddRows = false;
            this.cmfDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.cmfDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.cmfDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cmfIDColumn,
            this.cmfNewDataColumn,
            this.cmfOverrunColumn,
            this.cmfSizeColumn,
            this.cmfBufferColumn});
            this.cmfDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmfDataGridView.Location = new System.Drawing.Point(0, 0);
            this.cmfDataGridView.Name = "cmfDataGridView";
            this.cmfDataGridView.Size = new System.Drawing.Size(936, 504);
            this.cmfDataGridView.TabIndex = 6;
            // 
            // cmfIDColumn
            // 
            this.cmfIDColumn.FillWeight = 79.82588F;
            this.cmfIDColumn.HeaderText = "ID";
            this.cmfIDColumn.Name = "cmfIDColumn";
            this.cmfIDColumn.ReadOnly = true;
            this.cmfIDColumn.Width = 50;
            // 
            // cmfNewDataColumn
            // 
            this.cmfNewDataColumn.FillWeight = 87.02107F;
            this.cmfNewDataColumn.HeaderText = "New Data";
            this.cmfNewDataColumn.Name = "cmfNewDataColumn";
            this.cmfNewDataColumn.ReadOnly = true;
            // 
            // cmfOverrunColumn
            // 
            this.cmfOverrunColumn.FillWeight = 96.6636F;
            this.cmfOverrunColumn.HeaderText = "Over Run";
            this.cmfOverrunColumn.Name = "cmfOverrunColumn";
            this.cmfOverrunColumn.ReadOnly = true;
            // 
            // cmfSizeColumn
            // 
            this.cmfSizeColumn.FillWeight = 109.5859F;
            this.cmfSizeColumn.HeaderText = "Size";
            this.cmfSizeColumn.Name = "cmfSizeColumn";
            this.cmfSizeColumn.ReadOnly = true;
            // 
            // cmfBufferColumn
            // 
            this.cmfBufferColumn.FillWeight = 126.9036F;
            this.cmfBufferColumn.HeaderText = "Buffer";
            this.cmfBufferColumn.Name = "cmfBufferColumn";
            this.cmfBufferColumn.Width = 200;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.globalStatusPanel);
            this.splitContainer1.Panel1MinSize = 35;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.regTabControl);
            this.splitContainer1.Size = new System.Drawing.Size(948, 719);
            this.splitContainer1.SplitterDistance = 178;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 19;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ObroVelStatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(948, 719);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.scrollMarker);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ObroVelStatusView";
            this.Text = "PLCStatusView";
            this.globalStatusPanel.ResumeLayout(false);
            this.globalStatusPanel.PerformLayout();
            this.regTabControl.ResumeLayout(false);
            this.tabPageBIN.ResumeLayout(false);
            this.tabPageBIN.PerformLayout();
            this.tabPageREG.ResumeLayout(false);
            this.tabPageREG.PerformLayout();
            this.tabPageFLT.ResumeLayout(false);
            this.tabPageFLT.PerformLayout();
            this.tabPageCW.ResumeLayout(false);
            this.tabPageCW.PerformLayout();
            this.tabPageCB.ResumeLayout(false);
            this.tabPageCB.PerformLayout();
            this.tabPageCMF.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmfDataGridView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
