// SKELETON
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelvoTix.Studio
{
    public class RegisterValueEventArgs : EventArgs
    {
        public int index;
        public string value;
    }

    public delegate void RegisterValueEventHandler(object sender, RegisterValueEventArgs args);

    public class RegisterGrid : UserControl
    {
        public event RegisterValueEventHandler OnRegisterViewValueChanged;
        public Size CellSize { get; set; }
        public int ColumnCount { get; set; }
        public int RegisterCount { get; set; }
        public void Draw() { }
        public void ClearRegisterValues() { }
        public void SetValue(int address, string text) { }
    }

    public class LEDGrid : UserControl
    {
        public event RegisterValueEventHandler OnRegisterViewValueChanged;
        public Size CellSize { get; set; }
        public int ColumnCount { get; set; }
        public Size LEDSize { get; set; }
        public int RegisterCount { get; set; }
        public void Draw() { }
        public void ClearRegisterValues() { }
        public void SetValue(int address, bool state) { }
    }

    public class LED
    {
        public enum DrawShape { Round, Square }
    }

    public class LEDControl : Control
    {
        public LED.DrawShape Shape { get; set; }
        public bool State { get; set; }
    }
}
