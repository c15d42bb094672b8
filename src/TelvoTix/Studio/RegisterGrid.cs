using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelvoTix.Studio
{
    public class RegisterValueEventArgs : EventArgs
    {
        public int index;
        public string value;

        public RegisterValueEventArgs(int index, string value)
        {
            this.index = index;
            this.value = value;
        }
    }

    public delegate void RegisterValueEventHandler(object sender, RegisterValueEventArgs args);

    /// <summary>
    /// Registers shown as cells, ColumnCount to a row, under a row of column numbers and beside
    /// each row's first address. Clicking a cell opens a text box over it; Enter raises
    /// OnRegisterViewValueChanged with the cell's address and the typed text, Escape cancels.
    /// The cell keeps showing the device's value until the device reports the new one.
    /// </summary>
    public class RegisterGrid : UserControl
    {
        public event RegisterValueEventHandler OnRegisterViewValueChanged;

        protected string[] values = new string[0];

        Size cellSize = new Size(70, 20);
        int columnCount = 10;
        int headerWidth;
        int editIndex = -1;
        private TextBox editBox;

        public RegisterGrid()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Size CellSize
        {
            get { return this.cellSize; }
            set
            {
                this.cellSize = value;
                this.LayoutCells();
            }
        }

        public int ColumnCount
        {
            get { return this.columnCount; }
            set
            {
                this.columnCount = value;
                this.LayoutCells();
            }
        }

        public int RegisterCount
        {
            get { return this.values.Length; }
            set
            {
                Array.Resize(ref this.values, value);
                this.LayoutCells();
            }
        }

        protected virtual Color HeaderColor
        {
            get { return SystemColors.ControlText; }
        }

        public void Draw()
        {
            this.Invalidate();
        }

        public void ClearRegisterValues()
        {
            Array.Clear(this.values, 0, this.values.Length);
            this.Invalidate();
        }

        public void SetValue(int address, string text)
        {
            // A device may report addresses beyond the count it announced.
            if (address >= this.values.Length)
                return;
            this.values[address] = text;
            this.Invalidate(this.CellBounds(address));
        }

        protected void RaiseValueChanged(int index, string value)
        {
            if (this.OnRegisterViewValueChanged != null)
                this.OnRegisterViewValueChanged(this, new RegisterValueEventArgs(index, value));
        }

        /// <summary>
        /// The cell of a register in client coordinates, moved by the scroll position.
        /// </summary>
        protected Rectangle CellBounds(int index)
        {
            return new Rectangle(this.AutoScrollPosition.X + this.headerWidth + (index % this.columnCount) * this.cellSize.Width,
                this.AutoScrollPosition.Y + (index / this.columnCount + 1) * this.cellSize.Height,
                this.cellSize.Width, this.cellSize.Height);
        }

        void LayoutCells()
        {
            this.EndEdit();
            // The address column is as wide as the largest address.
            this.headerWidth = TextRenderer.MeasureText(Math.Max(this.values.Length - 1, 0).ToString(), this.Font).Width + 6;
            int rows = (this.values.Length + this.columnCount - 1) / this.columnCount;
            this.AutoScrollMinSize = new Size(this.headerWidth + this.columnCount * this.cellSize.Width + 1, (rows + 1) * this.cellSize.Height + 1);
            this.Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.LayoutCells();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Point origin = this.AutoScrollPosition;
            for (int column = 0; column < this.columnCount; column++)
            {
                Rectangle bounds = new Rectangle(origin.X + this.headerWidth + column * this.cellSize.Width, origin.Y, this.cellSize.Width, this.cellSize.Height);
                TextRenderer.DrawText(e.Graphics, column.ToString(), this.Font, bounds, this.HeaderColor);
            }
            for (int index = 0; index < this.values.Length; index++)
            {
                Rectangle bounds = this.CellBounds(index);
                if (index % this.columnCount == 0)
                {
                    Rectangle header = new Rectangle(origin.X, bounds.Y, this.headerWidth - 3, bounds.Height);
                    TextRenderer.DrawText(e.Graphics, index.ToString(), this.Font, header, this.HeaderColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
                if (bounds.IntersectsWith(e.ClipRectangle))
                    this.DrawCell(e.Graphics, bounds, index);
            }
        }

        protected virtual void DrawCell(Graphics graphics, Rectangle bounds, int index)
        {
            graphics.FillRectangle(SystemBrushes.Window, bounds);
            graphics.DrawRectangle(SystemPens.ControlDark, bounds);
            TextRenderer.DrawText(graphics, this.values[index], this.Font, bounds, this.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            for (int index = 0; index < this.values.Length; index++)
            {
                if (this.CellBounds(index).Contains(e.Location))
                {
                    this.OnCellClick(index);
                    return;
                }
            }
        }

        protected virtual void OnCellClick(int index)
        {
            this.editIndex = index;
            this.editBox.Bounds = this.CellBounds(index);
            this.editBox.Text = this.values[index];
            this.editBox.Visible = true;
            this.editBox.Focus();
            this.editBox.SelectAll();
        }

        void EndEdit()
        {
            this.editIndex = -1;
            if (this.editBox != null)
                this.editBox.Visible = false;
        }

        void OnEditBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                int index = this.editIndex;
                string text = this.editBox.Text;
                this.EndEdit();
                e.Handled = e.SuppressKeyPress = true;
                if (index >= 0)
                    this.RaiseValueChanged(index, text);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.EndEdit();
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        void OnEditBoxLeave(object sender, EventArgs e)
        {
            this.EndEdit();
        }

        private void InitializeComponent()
        {
            this.editBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // editBox
            // 
            this.editBox.AutoSize = false;
            this.editBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.editBox.Name = "editBox";
            this.editBox.TabIndex = 0;
            this.editBox.Visible = false;
            this.editBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditBoxKeyDown);
            this.editBox.Leave += new System.EventHandler(this.OnEditBoxLeave);
            // 
            // RegisterGrid
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.editBox);
            this.Name = "RegisterGrid";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Bit registers shown as LEDs in a RegisterGrid's layout. Clicking an LED raises
    /// OnRegisterViewValueChanged with its address and the opposite state, "1" or "0"; the LED
    /// changes when the device reports the new state.
    /// </summary>
    public class LEDGrid : RegisterGrid
    {
        public LEDGrid()
        {
            this.LEDSize = new Size(14, 14);
        }

        public Size LEDSize { get; set; }

        protected override Color HeaderColor
        {
            get { return this.ForeColor; }
        }

        public void SetValue(int address, bool state)
        {
            this.SetValue(address, state ? "1" : "0");
        }

        protected override void DrawCell(Graphics graphics, Rectangle bounds, int index)
        {
            Rectangle led = new Rectangle(bounds.X + (bounds.Width - this.LEDSize.Width) / 2, bounds.Y + (bounds.Height - this.LEDSize.Height) / 2, this.LEDSize.Width, this.LEDSize.Height);
            LED.Draw(graphics, led, LED.DrawShape.Round, this.ForeColor, this.values[index] == "1");
        }

        protected override void OnCellClick(int index)
        {
            this.RaiseValueChanged(index, this.values[index] == "1" ? "0" : "1");
        }
    }
}
