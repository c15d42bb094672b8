/*
 * Draws round or square status lights and wraps one in a control. LED.Draw does the painting on
 * any caller's Graphics; LEDControl keeps a shape and an on/off state and repaints through it
 * whenever either changes or the control is resized.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelvoTix.Studio
{
    public static class LED
    {
        public enum DrawShape { Round, Square }

        /// <summary>
        /// Paints one LED: filled with the colour when lit, with a faint shade of it when not.
        /// </summary>
        public static void Draw(Graphics graphics, Rectangle bounds, DrawShape shape, Color color, bool state)
        {
            // Width and height shrink by one because the outline pen draws one pixel past the
            // right and bottom edges; a 16 by 16 bounds gives a 15 by 15 outline covering pixels 0
            // to 15.
            Rectangle outline = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            // Unlit, the fill is the colour at alpha 50 of 255; the outline is always at 160, so
            // the shape stays visible when off.
            using (Brush brush = new SolidBrush(state ? color : Color.FromArgb(50, color)))
            using (Pen pen = new Pen(Color.FromArgb(160, color)))
            {
                if (shape == DrawShape.Round)
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.FillEllipse(brush, outline);
                    graphics.DrawEllipse(pen, outline);
                }
                else
                {
                    graphics.FillRectangle(brush, outline);
                    graphics.DrawRectangle(pen, outline);
                }
            }
        }
    }

    /// <summary>
    /// A single status light, lit in ForeColor while State is true.
    /// </summary>
    public class LEDControl : Control
    {
        LED.DrawShape shape = LED.DrawShape.Round;
        bool state;

        public LEDControl()
        {
            // Double buffering with all painting in WM_PAINT avoids flicker, and ResizeRedraw
            // repaints the whole control on resize.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public LED.DrawShape Shape
        {
            get { return this.shape; }
            set
            {
                this.shape = value;
                this.Invalidate();
            }
        }

        public bool State
        {
            get { return this.state; }
            set
            {
                // Setting the same state again skips the repaint, unlike Shape, which always
                // invalidates.
                if (this.state == value)
                    return;
                this.state = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            LED.Draw(e.Graphics, this.ClientRectangle, this.shape, this.ForeColor, this.state);
        }
    }
}
