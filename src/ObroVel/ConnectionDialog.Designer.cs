using System.Windows.Forms;

namespace ObroVel
{
    partial class ConnectionDialog
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionDialog));
            this.plcPollTimeTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAutoConnectOK = new System.Windows.Forms.Button();
            this.btnAutoConnectCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.adapterCombobox = new System.Windows.Forms.ComboBox();
            this.lstVwDevIDs = new System.Windows.Forms.ListView();
            this.grpBxAutoConnect = new System.Windows.Forms.GroupBox();
            this.btnScanNetwork = new System.Windows.Forms.Button();
            this.grpBxManualConnect = new System.Windows.Forms.GroupBox();
            this.chkRemoteIP = new System.Windows.Forms.CheckBox();
            this.ipTextboxRemoteIP = new TelvoTix.IPAddressControl();
            this.label4 = new System.Windows.Forms.Label();
            this.cboDeviceID = new System.Windows.Forms.ComboBox();
            this.btnManualConnectOK = new System.Windows.Forms.Button();
            this.AutoConfig = new System.Windows.Forms.Button();
            this.grpBxAutoConnect.SuspendLayout();
            this.grpBxManualConnect.SuspendLayout();
            this.SuspendLayout();
            // 
            // plcPollTimeTextBox
            // 
            this.plcPollTimeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.plcPollTimeTextBox.Enabled = false;
            this.plcPollTimeTextBox.Location = new System.Drawing.Point(107, 46);
            this.plcPollTimeTextBox.Name = "plcPollTimeTextBox";
            this.plcPollTimeTextBox.Size = new System.Drawing.Size(165, 20);
            this.plcPollTimeTextBox.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Network Adapter";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Poll Freq";
            // 
            // btnAutoConnectOK
            // 
            this.btnAutoConnectOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoConnectOK.Location = new System.Drawing.Point(187, 188);
            this.btnAutoConnectOK.Name = "btnAutoConnectOK";
            this.btnAutoConnectOK.Size = new System.Drawing.Size(58, 23);
            this.btnAutoConnectOK.TabIndex = 9;
            this.btnAutoConnectOK.Text = "Connect";
            this.btnAutoConnectOK.UseVisualStyleBackColor = true;
            this.btnAutoConnectOK.Click += new System.EventHandler(this.AutoConnectSubmitButton_Click);
            // 
            // btnAutoConnectCancel
            // 
            this.btnAutoConnectCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoConnectCancel.Location = new System.Drawing.Point(213, 443);
            this.btnAutoConnectCancel.Name = "btnAutoConnectCancel";
            this.btnAutoConnectCancel.Size = new System.Drawing.Size(59, 23);
            this.btnAutoConnectCancel.TabIndex = 10;
            this.btnAutoConnectCancel.Text = "Cancel";
            this.btnAutoConnectCancel.UseVisualStyleBackColor = true;
            this.btnAutoConnectCancel.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Device ID";
            // 
            // adapterCombobox
            // 
            this.adapterCombobox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.adapterCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adapterCombobox.FormattingEnabled = true;
            this.adapterCombobox.Location = new System.Drawing.Point(107, 15);
            this.adapterCombobox.Name = "adapterCombobox";
            this.adapterCombobox.Size = new System.Drawing.Size(165, 21);
            this.adapterCombobox.TabIndex = 1;
            this.adapterCombobox.SelectedIndexChanged += new System.EventHandler(this.adapterCombobox_SelectedIndexChanged);
            // 
            // lstVwDevIDs
            // 
            this.lstVwDevIDs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstVwDevIDs.HideSelection = false;
            this.lstVwDevIDs.Location = new System.Drawing.Point(12, 45);
            this.lstVwDevIDs.MultiSelect = false;
            this.lstVwDevIDs.Name = "lstVwDevIDs";
            this.lstVwDevIDs.Size = new System.Drawing.Size(235, 137);
            this.lstVwDevIDs.TabIndex = 7;
            this.lstVwDevIDs.UseCompatibleStateImageBehavior = false;
            this.lstVwDevIDs.DoubleClick += new System.EventHandler(this.OnDeviceIDDoubleClick);
            // 
            // grpBxAutoConnect
            // 
            this.grpBxAutoConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxAutoConnect.Controls.Add(this.AutoConfig);
            this.grpBxAutoConnect.Controls.Add(this.btnScanNetwork);
            this.grpBxAutoConnect.Controls.Add(this.lstVwDevIDs);
            this.grpBxAutoConnect.Controls.Add(this.btnAutoConnectOK);
            this.grpBxAutoConnect.Controls.Add(this.label3);
            this.grpBxAutoConnect.Location = new System.Drawing.Point(12, 211);
            this.grpBxAutoConnect.Name = "grpBxAutoConnect";
            this.grpBxAutoConnect.Size = new System.Drawing.Size(260, 226);
            this.grpBxAutoConnect.TabIndex = 12;
            this.grpBxAutoConnect.TabStop = false;
            this.grpBxAutoConnect.Text = "Network Map";
            // 
            // btnScanNetwork
            // 
            this.btnScanNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScanNetwork.Location = new System.Drawing.Point(123, 188);
            this.btnScanNetwork.Name = "btnScanNetwork";
            this.btnScanNetwork.Size = new System.Drawing.Size(58, 23);
            this.btnScanNetwork.TabIndex = 8;
            this.btnScanNetwork.Text = "Scan";
            this.btnScanNetwork.UseVisualStyleBackColor = true;
            this.btnScanNetwork.Click += new System.EventHandler(this.scan_Click);
            // 
            // grpBxManualConnect
            // 
            this.grpBxManualConnect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxManualConnect.Controls.Add(this.chkRemoteIP);
            this.grpBxManualConnect.Controls.Add(this.ipTextboxRemoteIP);
            this.grpBxManualConnect.Controls.Add(this.label4);
            this.grpBxManualConnect.Controls.Add(this.cboDeviceID);
            this.grpBxManualConnect.Controls.Add(this.btnManualConnectOK);
            this.grpBxManualConnect.Location = new System.Drawing.Point(16, 76);
            this.grpBxManualConnect.Name = "grpBxManualConnect";
            this.grpBxManualConnect.Size = new System.Drawing.Size(256, 129);
            this.grpBxManualConnect.TabIndex = 13;
            this.grpBxManualConnect.TabStop = false;
            this.grpBxManualConnect.Text = "Manual Connect";
            // 
            // chkRemoteIP
            // 
            this.chkRemoteIP.AutoSize = true;
            this.chkRemoteIP.Location = new System.Drawing.Point(10, 70);
            this.chkRemoteIP.Name = "chkRemoteIP";
            this.chkRemoteIP.Size = new System.Drawing.Size(76, 17);
            this.chkRemoteIP.TabIndex = 4;
            this.chkRemoteIP.Text = "Remote IP";
            this.chkRemoteIP.UseVisualStyleBackColor = true;
            this.chkRemoteIP.CheckedChanged += new System.EventHandler(this.chkRemoteIP_CheckedChanged);
            // 
            // ipTextboxRemoteIP
            // 
            this.ipTextboxRemoteIP.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ipTextboxRemoteIP.BackColor = System.Drawing.Color.White;
            this.ipTextboxRemoteIP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ipTextboxRemoteIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ipTextboxRemoteIP.ForeColor = System.Drawing.Color.Black;
            this.ipTextboxRemoteIP.IPAddress = ((System.Net.IPAddress)(resources.GetObject("ipTextboxRemoteIP.IPAddress")));
            this.ipTextboxRemoteIP.Location = new System.Drawing.Point(94, 66);
            this.ipTextboxRemoteIP.MinimumSize = new System.Drawing.Size(135, 25);
            this.ipTextboxRemoteIP.Name = "ipTextboxRemoteIP";
            this.ipTextboxRemoteIP.Padding = new System.Windows.Forms.Padding(2);
            this.ipTextboxRemoteIP.Readonly = false;
            this.ipTextboxRemoteIP.Size = new System.Drawing.Size(151, 25);
            this.ipTextboxRemoteIP.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Device ID";
            // 
            // cboDeviceID
            // 
            this.cboDeviceID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboDeviceID.FormattingEnabled = true;
            this.cboDeviceID.Location = new System.Drawing.Point(91, 29);
            this.cboDeviceID.Name = "cboDeviceID";
            this.cboDeviceID.Size = new System.Drawing.Size(159, 21);
            this.cboDeviceID.TabIndex = 3;
            // 
            // btnManualConnectOK
            // 
            this.btnManualConnectOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnManualConnectOK.Location = new System.Drawing.Point(187, 98);
            this.btnManualConnectOK.Name = "btnManualConnectOK";
            this.btnManualConnectOK.Size = new System.Drawing.Size(58, 23);
            this.btnManualConnectOK.TabIndex = 6;
            this.btnManualConnectOK.Text = "Connect";
            this.btnManualConnectOK.UseVisualStyleBackColor = true;
            this.btnManualConnectOK.Click += new System.EventHandler(this.ManualConnectionSubmitButton_Click);
            // 
            // AutoConfig
            // 
            this.AutoConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AutoConfig.Location = new System.Drawing.Point(12, 188);
            this.AutoConfig.Name = "AutoConfig";
            this.AutoConfig.Size = new System.Drawing.Size(75, 23);
            this.AutoConfig.TabIndex = 10;
            this.AutoConfig.Text = "Auto-Config";
            this.AutoConfig.UseVisualStyleBackColor = true;
            this.AutoConfig.Click += new System.EventHandler(this.AutoConfig_Click);
            // 
            // ConnectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(288, 478);
            this.Controls.Add(this.grpBxManualConnect);
            this.Controls.Add(this.adapterCombobox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnAutoConnectCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.plcPollTimeTextBox);
            this.Controls.Add(this.grpBxAutoConnect);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(304, 517);
            this.Name = "ConnectionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ObroVel Connection Settings";
            this.grpBxAutoConnect.ResumeLayout(false);
            this.grpBxAutoConnect.PerformLayout();
            this.grpBxManualConnect.ResumeLayout(false);
            this.grpBxManualConnect.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox plcPollTimeTextBox;
        private Label label1;
        private Label label2;
        private Button btnAutoConnectOK;
        private Button btnAutoConnectCancel;
        private Label label3;
        private ComboBox adapterCombobox;
        private ListView lstVwDevIDs;
        private GroupBox grpBxAutoConnect;
        private GroupBox grpBxManualConnect;
        private Button btnManualConnectOK;
        private Label label4;
        private ComboBox cboDeviceID;
        private Button btnScanNetwork;
        private CheckBox chkRemoteIP;
        private TelvoTix.IPAddressControl ipTextboxRemoteIP;
        private Button AutoConfig;
    }
}
