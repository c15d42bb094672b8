// SKELETON
using System.Windows.Forms;

namespace TelvoTix.Studio
{
    public class InputTextBoxForm : Form
    {
        public string InputText { get; private set; }
        public InputTextBoxForm(string text, string caption, string description) { }
    }
}
