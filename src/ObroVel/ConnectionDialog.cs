/*
 * Lets the user pick a network adapter, scan it for devices, and connect either to a device ID or
 * to a typed remote IP. OnLoad fills the adapter list and restores recent values from the
 * registry. Selecting an adapter rescans and fills both the list view and the combo box from the
 * static deviceIDList, in the same order. Every connect button sets cboDeviceIDVal and calls
 * ValidateFields, which checks the inputs, derives the device address and hands off to
 * SaveConnectionConfig. SaveConnectionConfig connects, writes recent values to the registry and
 * closes the dialog with OK only when Connect succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using TelvoTix;
using Comms = TelvoTix.IDE.Platform.Comms;
using TelvoTix.Studio.Connectivity;
using TelvoTix.Studio;
using TelvoTix.Studio.Connectivity.Devices;

namespace ObroVel
{
    public partial class ConnectionDialog : Form
    {
        /// <summary>
        /// Static, so every dialog instance shares it. Its order matches the items in lstVwDevIDs,
        /// so a list view index selects the device ID at the same position. Each adapter change or
        /// scan clears it and refills it.
        /// </summary>
        public static List<byte> deviceIDList = new List<byte>();

        private Icon _3GImage = TelvoTix.Studio.Properties.Resources.Icon3g;
        private Icon octoImage = TelvoTix.Studio.Properties.Resources.octo;
        /// <summary>
        /// The order of adds in OnLoad matters: image index 0 is the 3G icon and index 1 is the
        /// octo icon, matching the indexes given to ListViewItem during scanning.
        /// </summary>
        private ImageList deviceImageList = new ImageList();

        private IPAddress ipAddress;
        private int pollFrequency;
        /// <summary>
        /// Device ID text from the combo box or from the selected list item. It stays null until a
        /// connect button sets it, and ValidateFields then reports "Device not selected".
        /// </summary>
        private string cboDeviceIDVal;
        /// <summary>
        /// Parsed device ID, later written as the last octet of the device address.
        /// </summary>
        private int deviceID;

        public ConnectionDialog()
        {
            this.InitializeComponent();
            this.ShowInTaskbar = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            deviceImageList.Images.Add(_3GImage);
            deviceImageList.Images.Add(octoImage);
            deviceImageList.ImageSize = new Size(30, 30);
            lstVwDevIDs.LargeImageList = deviceImageList;

            MinimizeBox = false;
            // Selecting an adapter below raises SelectedIndexChanged, so a network scan already
            // runs while the dialog loads.
            ConnectionManager.FindNetworkAdapters();
            adapterCombobox.Items.AddRange(IDE.Platform.ConnectionManager.NetworkAdapters.ToArray());
            if (IDE.Platform.ConnectionManager.SelectedAdapter != null)
            {
                adapterCombobox.SelectedItem = IDE.Platform.ConnectionManager.SelectedAdapter;
            }
            else if (adapterCombobox.Items.Count > 0)
            {
                // With no remembered adapter, the last adapter in the list is chosen.
                adapterCombobox.SelectedIndex = adapterCombobox.Items.Count - 1;
            }
            cboDeviceID.Text = RegistryHelper.GetSetting(TelvoTixRegistryFolder.RemoteIP, "RecentDeviceID", "");
            plcPollTimeTextBox.Text = RegistryHelper.GetSetting(TelvoTixRegistryFolder.RemoteIP, "RecentPollRate", "40");
            // IPAddress.Parse throws FormatException if the stored value is not a valid address.
            ipTextboxRemoteIP.IPAddress = IPAddress.Parse(RegistryHelper.GetSetting(TelvoTixRegistryFolder.RemoteIP, "RecentDeviceIP", "0.0.0.0"));
            plcPollTimeTextBox.Text = "100";

            // Starts disabled; chkRemoteIP_CheckedChanged enables it when Remote IP is ticked.
            ipTextboxRemoteIP.Enabled = false;
        }

        /// <summary>
        /// Prefers the picked item, a byte added by the scan, and falls back to typed text, so an
        /// ID can also be entered by hand.
        /// </summary>
        private string GetComboBoxEntry()
        {
            if (cboDeviceID.SelectedItem != null)
            {
                return cboDeviceID.SelectedItem.ToString();
            }
            else
            {
                return cboDeviceID.Text;
            }
        }

        private void ManualConnectionSubmitButton_Click(object sender, EventArgs e)
        {
            cboDeviceIDVal = GetComboBoxEntry();
            ValidateFields();
        }

        /// <summary>
        /// Unticks Remote IP, so validation takes the device ID path. With nothing selected,
        /// cboDeviceIDVal keeps any earlier value.
        /// </summary>
        private void AutoConnectSubmitButton_Click(object sender, EventArgs e)
        {
            chkRemoteIP.Checked = false;
            if (lstVwDevIDs.SelectedItems.Count > 0)
            {           
                // The list view position indexes into deviceIDList because both were filled in the
                // same order.
                int index = lstVwDevIDs.Items.IndexOf(lstVwDevIDs.SelectedItems[0]);
                deviceID = deviceIDList[index];
                cboDeviceIDVal = deviceID.ToString();
            }
            ValidateFields();

        }

        /// <summary>
        /// Keeps only devices that are not in bootloader mode and were seen through the selected
        /// adapter, comparing IPv4 forms.
        /// </summary>
        private void adapterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {

            lstVwDevIDs.Clear();
            deviceIDList.Clear();
            cboDeviceID.Items.Clear();
            IDE.Platform.ConnectionManager.SelectedAdapter = (IPAddress)adapterCombobox.SelectedItem;
            if (IDE.Platform.ConnectionManager.SelectedAdapter == null)
            {
                // Returns with the list view, combo box and deviceIDList all left empty.
                IDE.NotifyUser(NotifyType.ERROR_MISC, "Adapter must have a valid ip address");
                return;
            }
            Comms.ScanNetworkDevices(500);
            foreach (KeyValuePair<uint, NetworkDevice> keyVal in Comms.networkDevices)
            {
                if (!keyVal.Value.BootloaderMode && keyVal.Value.AdapterIP.IPv4() == IDE.Platform.ConnectionManager.SelectedAdapter.IPv4())
                {
                    // Devices reporting hardware revision 34610 get the "Octo" label and image 1.
                    // All others get "ObroVel" and image 0.
                    if (keyVal.Value.HWInfo.HardwareRevision == 34610)
                    {
                        string txt = String.Format("Octo {0}", (keyVal.Value.ID));
                        deviceIDList.Add(keyVal.Value.ID);
                        ListViewItem deviceItem = new ListViewItem(txt, 1);
                        lstVwDevIDs.Items.Add(deviceItem);
                    }
                    else
                    {
                        string txt = String.Format("ObroVel {0}", (keyVal.Value.ID));
                        deviceIDList.Add(keyVal.Value.ID);
                        ListViewItem deviceItem = new ListViewItem(txt, 0);
                        lstVwDevIDs.Items.Add(deviceItem);
                    }

                }

            }

            // Items are added as bytes, so GetComboBoxEntry later returns their ToString text.
            foreach (byte item in deviceIDList)
            {
                cboDeviceID.Items.Add(item);
            }
        }

        private void scan_Click(object sender, EventArgs e)
        {
            chkRemoteIP.Checked = false;
            // Unticking Remote IP re-enables the device ID combo through CheckedChanged before the
            // rescan.
            adapterCombobox_SelectedIndexChanged(sender, e);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ComputeDeviceIPAddress()
        {
            byte[] bytes = IDE.Platform.ConnectionManager.SelectedAdapter.GetAddressBytes();
            bytes[3] = (byte)deviceID;
            ipAddress = new IPAddress(bytes);
        }

        /// <summary>
        /// Stops at the first failing check and shows a message box. The adapter and PollInterval
        /// are written to ConnectionManager before the device ID is checked, so they stay set even
        /// when a later check fails.
        /// </summary>
        private void ValidateFields()
        {
            if (adapterCombobox.SelectedItem != null)
            {
                IDE.Platform.ConnectionManager.SelectedAdapter = (IPAddress)adapterCombobox.SelectedItem;
            }
            else if (!IPAddress.TryParse(adapterCombobox.Text, out ipAddress))
            {
                MessageBox.Show("Adapter must be a valid IPv4 Address", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                IDE.Platform.ConnectionManager.SelectedAdapter = ipAddress;
            }

            if (!int.TryParse(plcPollTimeTextBox.Text, out pollFrequency))
            {
                MessageBox.Show("Polling frequency must be a numeric value", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                IDE.Platform.ConnectionManager.PollInterval = pollFrequency;
            }

            if (cboDeviceIDVal == null)
            {
                MessageBox.Show("Device not selected", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // With Remote IP ticked, no range check is done and deviceID keeps its previous value.
            if (!chkRemoteIP.Checked)
            {
                if (!int.TryParse(cboDeviceIDVal, out deviceID))
                {
                    MessageBox.Show("Device ID must be 1 - 255", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (deviceID < 1 || deviceID > 255)
                {
                    MessageBox.Show("Device ID must be 1 - 255", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            ComputeDeviceIPAddress();
            SaveConnectionConfig();

        }
        /// <summary>
        /// On a failed Connect the dialog stays open and only the cursor is restored.
        /// </summary>
        private void SaveConnectionConfig()
        {
            this.Cursor = Cursors.WaitCursor;
            if (chkRemoteIP.Checked)
            {
            
                if (TelvoTix.IDE.Platform.ConnectionManager.Connect(ipTextboxRemoteIP.IPAddress.ToString()))
                {
                    // After a successful remote connect, device info is queried with an argument
                    // of 2000. Only the IP is saved to the registry.
                    TelvoTix.IDE.Platform.Comms.QueryRemote3GDeviceInfo(ConnectionManager.Instance.SelectedAdapter, ipTextboxRemoteIP.IPAddress, 2000);
                    DialogResult = DialogResult.OK;
                    RegistryHelper.SaveString(TelvoTixRegistryFolder.RemoteIP, "RecentDeviceIP", ipTextboxRemoteIP.IPAddress.ToString());
                    Close();
                }
            }
            else if (deviceIDList.Contains(ipAddress.GetAddressBytes()[3]) && TelvoTix.IDE.Platform.ConnectionManager.Connect(ipAddress.ToString()))
            {
                DialogResult = DialogResult.OK;
                // Moves the connected ID to the front of the shared list, keeping a single copy of
                // it.
                if (deviceIDList.Contains((byte)deviceID))
                {
                    deviceIDList.Remove((byte)deviceID);
                }
                deviceIDList.Insert(0, (byte)deviceID);
                RegistryHelper.SaveString(TelvoTixRegistryFolder.RemoteIP, "RecentDeviceID", deviceID.ToString());
                RegistryHelper.SaveString(TelvoTixRegistryFolder.RemoteIP, "RecentPollRate", pollFrequency.ToString());
                Close();
            }
            this.Cursor = Cursors.Default;
        }

        private void OnDeviceIDDoubleClick(object sender, EventArgs e)
        {
            AutoConnectSubmitButton_Click(sender, e);
        }

        private void chkRemoteIP_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the remote IP box and the device ID combo mutually exclusive.
            ipTextboxRemoteIP.Enabled = chkRemoteIP.Checked;
            cboDeviceID.Enabled = !chkRemoteIP.Checked;
        }

        private void AutoConfig_Click(object sender, EventArgs e)
        {
            chkRemoteIP.Checked = false;
            if (IDE.Platform.ConnectionManager.SelectedAdapter != null)
            {
                // Runs only when an adapter is set. The rescan happens either way.
                TelvoTix.IDE.Platform.Comms.NormalizeNetworkDevices(IDE.Platform.ConnectionManager.SelectedAdapter);
            }
            adapterCombobox_SelectedIndexChanged(sender, e);
        }
    }
}
