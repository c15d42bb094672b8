// SKELETON
using System.Windows.Forms;
using TelvoTix.Studio;

namespace ObroVel
{
    public class ObroVelIOControl : UserControl
    {
        public event RegisterValueEventHandler OnRegisterViewValueChanged;
        public int DeviceIndex { get; set; }
        public byte DeviceID { get; set; }
        public bool Online { get; set; }
        public bool IOPower { get; set; }
        public void SetInputStates(int mask) { }
        public void SetOutputStates(int mask) { }
        public void SetInput(int bit, bool state) { }
        public void SetOutput(int bit, bool state) { }
    }
}
