// SKELETON
using System.Net;
using System.Windows.Forms;

namespace TelvoTix
{
    public class IPAddressControl : UserControl
    {
        public IPAddress IPAddress { get; set; }
        public bool Readonly { get; set; }
    }
}
