using System.Drawing;

namespace TelvoTix.Studio.Properties
{
    /// <summary>
    /// The studio's images. The art is missing: every image is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        static Bitmap Blank
        {
            get { return new Bitmap(16, 16); }
        }

        static Icon BlankIcon
        {
            get { return Icon.FromHandle(Blank.GetHicon()); }
        }

        internal static Icon Icon3g { get { return BlankIcon; } }
        internal static Icon octo { get { return BlankIcon; } }
        internal static Bitmap LadderFile { get { return Blank; } }
        internal static Bitmap LadderFile__Running_ { get { return Blank; } }
        internal static Bitmap LadderFile__Subroutine_ { get { return Blank; } }
        internal static Bitmap ClosedFolder { get { return Blank; } }
        internal static Bitmap tag { get { return Blank; } }
        internal static Bitmap LOGIC2 { get { return Blank; } }
        internal static Bitmap bullet_blue { get { return Blank; } }
        internal static Bitmap Device_Database { get { return Blank; } }
    }
}
