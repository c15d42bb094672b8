/*
 * Draws one ObroVel I/O module and turns clicks on its output lights into write requests. State
 * lives in a few fields; each property setter and Set method stores the new value and calls
 * Invalidate, and OnPaint reads the fields back to draw the text and lights. InputBounds and
 * OutputBounds are the single source of light positions for both painting and click hit testing,
 * so moving a light means changing only those two methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelvoTix.Studio;

namespace ObroVel
{
    /// <summary>
    /// One I/O module: its device ID, online and I/O power lights, and 8 inputs and 8 outputs.
    /// Clicking an output raises OnRegisterViewValueChanged with the output's address
    /// (DeviceIndex * 8 + bit) and the opposite state, "1" or "0"; the light changes when the
    /// device reports the new state.
    /// </summary>
    public class ObroVelIOControl : UserControl
    {
        public event RegisterValueEventHandler OnRegisterViewValueChanged;

        byte deviceID;
        bool online;
        bool ioPower;
        /// <summary>
        /// inputs and outputs are bit masks, with bit n for terminal n; only bits 0 to 7 are drawn.
        /// </summary>
        int inputs;
        int outputs;

        public ObroVelIOControl()
        {
            InitializeComponent();
            // Double buffering with full user painting avoids flicker on the frequent Invalidate
            // calls, and ResizeRedraw repaints the control when it is resized.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Used only to build the address in click events, so changing it needs no repaint.
        /// </summary>
        public int DeviceIndex { get; set; }

        public byte DeviceID
        {
            get { return this.deviceID; }
            set
            {
                this.deviceID = value;
                this.Invalidate();
            }
        }

        public bool Online
        {
            get { return this.online; }
            set
            {
                this.online = value;
                this.Invalidate();
            }
        }

        public bool IOPower
        {
            get { return this.ioPower; }
            set
            {
                this.ioPower = value;
                this.Invalidate();
            }
        }

        public void SetInputStates(int mask)
        {
            // Bits above 7 are dropped: a mask of 0x1A5 stores 0xA5.
            this.inputs = mask & 0xFF;
            this.Invalidate();
        }

        public void SetOutputStates(int mask)
        {
            this.outputs = mask & 0xFF;
            this.Invalidate();
        }

        public void SetInput(int bit, bool state)
        {
            // Sets or clears a single bit and leaves the others as they are: SetInput(3, true) on
            // 0x01 gives 0x09.
            this.inputs = state ? this.inputs | (1 << bit) : this.inputs & ~(1 << bit);
            this.Invalidate();
        }

        public void SetOutput(int bit, bool state)
        {
            this.outputs = state ? this.outputs | (1 << bit) : this.outputs & ~(1 << bit);
            this.Invalidate();
        }

        Rectangle InputBounds(int bit)
        {
            // Light columns are 26 px apart starting at x = 150, so bit 7 ends at x = 344, inside
            // the 365 px width; inputs sit at y = 20 and outputs at y = 38.
            return new Rectangle(150 + bit * 26, 20, 12, 12);
        }

        Rectangle OutputBounds(int bit)
        {
            return new Rectangle(150 + bit * 26, 38, 12, 12);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            TextRenderer.DrawText(graphics, "ID " + this.deviceID, this.Font, new Point(4, 2), this.ForeColor);
            LED.Draw(graphics, new Rectangle(6, 22, 10, 10), LED.DrawShape.Round, Color.Cyan, this.online);
            TextRenderer.DrawText(graphics, "Online", this.Font, new Point(20, 19), this.ForeColor);
            LED.Draw(graphics, new Rectangle(6, 40, 10, 10), LED.DrawShape.Round, Color.Yellow, this.ioPower);
            TextRenderer.DrawText(graphics, "I/O Pwr", this.Font, new Point(20, 37), this.ForeColor);
            TextRenderer.DrawText(graphics, "IN", this.Font, new Point(110, 19), this.ForeColor);
            TextRenderer.DrawText(graphics, "OUT", this.Font, new Point(110, 37), this.ForeColor);
            for (int bit = 0; bit < 8; bit++)
            {
                Rectangle input = this.InputBounds(bit);
                // The bit number is centred over its input light, in a box 4 px wider on each
                // side.
                TextRenderer.DrawText(graphics, bit.ToString(), this.Font, new Rectangle(input.X - 4, 2, input.Width + 8, 16), this.ForeColor, TextFormatFlags.HorizontalCenter);
                LED.Draw(graphics, input, LED.DrawShape.Round, Color.Lime, (this.inputs & (1 << bit)) != 0);
                LED.Draw(graphics, this.OutputBounds(bit), LED.DrawShape.Round, Color.OrangeRed, (this.outputs & (1 << bit)) != 0);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            for (int bit = 0; bit < 8; bit++)
            {
                if (this.OutputBounds(bit).Contains(e.Location) && this.OnRegisterViewValueChanged != null)
                    this.OnRegisterViewValueChanged(this, new RegisterValueEventArgs(this.DeviceIndex * 8 + bit, (this.outputs & (1 << bit)) != 0 ? "0" : "1"));
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ObroVelIOControl
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ForeColor = System.Drawing.Color.Lime;
            this.Name = "ObroVelIOControl";
            this.Size = new System.Drawing.Size(365, 60);
            this.ResumeLayout(false);
        }
    }
}
