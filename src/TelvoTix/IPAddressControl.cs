/*
 * Lets the user type an IPv4 address into four small text boxes and reads it back as an IPAddress.
 * The constructor gathers the designer-made boxes into octetBoxes in order, and both the IPAddress
 * property and the key handler work through that array by index. Each box holds at most three
 * characters, and the key handler lets only digits and control keys through.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace TelvoTix
{
    /// <summary>
    /// Entry of an IPv4 address in four octet boxes. An empty box reads as 0.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        private TextBox[] octetBoxes;
        private TextBox octet1TextBox;
        private TextBox octet2TextBox;
        private TextBox octet3TextBox;
        private TextBox octet4TextBox;
        private Label dot1Label;
        private Label dot2Label;
        private Label dot3Label;

        public IPAddressControl()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, which creates the boxes; before that call the
            // fields are null.
            this.octetBoxes = new TextBox[] { this.octet1TextBox, this.octet2TextBox, this.octet3TextBox, this.octet4TextBox };
        }

        /// <summary>
        /// Never null: 0.0.0.0 when the boxes are empty. Setting null empties them.
        /// </summary>
        public IPAddress IPAddress
        {
            get
            {
                byte[] bytes = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    int value;
                    // Values above 255 are clamped, so "300" reads as 255; text that doesn't parse
                    // leaves the byte at 0.
                    if (int.TryParse(this.octetBoxes[i].Text, out value))
                        bytes[i] = (byte)Math.Min(value, 255);
                }
                return new IPAddress(bytes);
            }
            set
            {
                byte[] bytes = value != null ? value.GetAddressBytes() : null;
                for (int i = 0; i < 4; i++)
                    this.octetBoxes[i].Text = bytes != null ? bytes[i].ToString() : "";
            }
        }

        public bool Readonly
        {
            // Reads only the first box; the setter keeps all four boxes the same.
            get { return this.octet1TextBox.ReadOnly; }
            set
            {
                foreach (TextBox box in this.octetBoxes)
                    box.ReadOnly = value;
            }
        }

        /// <summary>
        /// Only digits reach a box; a dot moves on to the next box.
        /// </summary>
        private void OnOctetKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                int index = Array.IndexOf(this.octetBoxes, sender);
                // In the last box a dot is swallowed without moving focus.
                if (index < 3)
                    this.octetBoxes[index + 1].Focus();
                e.Handled = true;
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.octet1TextBox = new System.Windows.Forms.TextBox();
            this.dot1Label = new System.Windows.Forms.Label();
            this.octet2TextBox = new System.Windows.Forms.TextBox();
            this.dot2Label = new System.Windows.Forms.Label();
            this.octet3TextBox = new System.Windows.Forms.TextBox();
            this.dot3Label = new System.Windows.Forms.Label();
            this.octet4TextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // octet1TextBox
            // 
            this.octet1TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.octet1TextBox.Location = new System.Drawing.Point(4, 4);
            this.octet1TextBox.MaxLength = 3;
            this.octet1TextBox.Name = "octet1TextBox";
            this.octet1TextBox.Size = new System.Drawing.Size(26, 13);
            this.octet1TextBox.TabIndex = 0;
            this.octet1TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.octet1TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnOctetKeyPress);
            // 
            // dot1Label
            // 
            this.dot1Label.Location = new System.Drawing.Point(30, 4);
            this.dot1Label.Name = "dot1Label";
            this.dot1Label.Size = new System.Drawing.Size(8, 13);
            this.dot1Label.Text = ".";
            // 
            // octet2TextBox
            // 
            this.octet2TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.octet2TextBox.Location = new System.Drawing.Point(38, 4);
            this.octet2TextBox.MaxLength = 3;
            this.octet2TextBox.Name = "octet2TextBox";
            this.octet2TextBox.Size = new System.Drawing.Size(26, 13);
            this.octet2TextBox.TabIndex = 1;
            this.octet2TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.octet2TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnOctetKeyPress);
            // 
            // dot2Label
            // 
            this.dot2Label.Location = new System.Drawing.Point(64, 4);
            this.dot2Label.Name = "dot2Label";
            this.dot2Label.Size = new System.Drawing.Size(8, 13);
            this.dot2Label.Text = ".";
            // 
            // octet3TextBox
            // 
            this.octet3TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.octet3TextBox.Location = new System.Drawing.Point(72, 4);
            this.octet3TextBox.MaxLength = 3;
            this.octet3TextBox.Name = "octet3TextBox";
            this.octet3TextBox.Size = new System.Drawing.Size(26, 13);
            this.octet3TextBox.TabIndex = 2;
            this.octet3TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.octet3TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnOctetKeyPress);
            // 
            // dot3Label
            // 
            this.dot3Label.Location = new System.Drawing.Point(98, 4);
            this.dot3Label.Name = "dot3Label";
            this.dot3Label.Size = new System.Drawing.Size(8, 13);
            this.dot3Label.Text = ".";
            // 
            // octet4TextBox
            // 
            this.octet4TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.octet4TextBox.Location = new System.Drawing.Point(106, 4);
            this.octet4TextBox.MaxLength = 3;
            this.octet4TextBox.Name = "octet4TextBox";
            this.octet4TextBox.Size = new System.Drawing.Size(26, 13);
            this.octet4TextBox.TabIndex = 3;
            this.octet4TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.octet4TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnOctetKeyPress);
            // 
            // IPAddressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.octet1TextBox);
            this.Controls.Add(this.dot1Label);
            this.Controls.Add(this.octet2TextBox);
            this.Controls.Add(this.dot2Label);
            this.Controls.Add(this.octet3TextBox);
            this.Controls.Add(this.dot3Label);
            this.Controls.Add(this.octet4TextBox);
            this.Name = "IPAddressControl";
            this.Size = new System.Drawing.Size(136, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
