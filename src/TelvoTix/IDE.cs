using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.ExceptionServices;

namespace TelvoTix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.AddMessageFilter(IDE.keyMessageFilter);
                // Mono hands an exception raised in an event handler or in OnLoad to
                // ThreadException; throwing it again lets it leave Application.Run into the catch.
                Application.ThreadException += (sender, e) => ExceptionDispatchInfo.Capture(e.Exception).Throw();

                //load project via argument
                if (args.Length != 0)
                    Application.Run(new TelvoTix.Studio.MainForm(args[0]));
                else
                    Application.Run(new TelvoTix.Studio.MainForm());
            }
            catch (Exception exc)
            {
                // Tries to save before logging. A save that needs a path opens a dialog while the
                // app is crashing.
                if (FileManager.SaveRequired)
                    FileManager.SaveProject();

                FileManager.LogCrash(exc);
            }
        }
    }

    class DevListViewItemComparer : IComparer
    {
        private int col;
        private bool asc; //is ascending?
        public DevListViewItemComparer()
        {
            col = 0;
            asc = true; 
        }
        public DevListViewItemComparer(int column, bool ascDir)
        {
            col = column;
            asc = ascDir;
        }
        public int Compare(object x, object y)
        {
            //sort by IP if column is 0, else alphabetical
            switch (col)
            {
                case 0:
                    // IP column: the address bytes are read in network order, so the first octet
                    // weighs most. Non-IPv4 text throws.
                    long ipX = (uint)System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(System.Net.IPAddress.Parse(((ListViewItem)x).SubItems[col].Text).GetAddressBytes(), 0));
                    long ipY = (uint)System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(System.Net.IPAddress.Parse(((ListViewItem)y).SubItems[col].Text).GetAddressBytes(), 0));

                    // Descending order negates the ascending result; the same applies in each
                    // branch below.
                    if (asc) return ipX > ipY ? 1 : ipX < ipY ? -1 : 0;
                    else return (ipX > ipY ? 1 : ipX < ipY ? -1 : 0) * -1;

                default:
                    if (asc) return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                    else return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text) * -1;
            }
        }
    }
    class ProgListViewItemComparer : IComparer
    {
        private int col;
        private bool asc; //is ascending?
        public ProgListViewItemComparer()
        {
            col = 0;
            asc = true;
        }
        public ProgListViewItemComparer(int column, bool ascDir)
        {
            col = column;
            asc = ascDir;
        }
        public int Compare(object x, object y)
        {
            //sort alphabetical
            if (asc) return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            else return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text) * -1;
        }
    }

    public static class ArrayExtensions
    {
        /// <summary>
        /// Returns the first index where y occurs in x, or -1. Each pass keeps only the offsets
        /// that still match byte i of y.
        /// </summary>
        public static int StartingIndex(this byte[] x, byte[] y)
        {
            var indexes = Enumerable.Range(0, Math.Max(0, x.Length - y.Length + 1));

            for (int i = 0; i < y.Length; i++)
            {
                indexes = (from n in indexes where x[n + i] == y[i] select n).ToArray();
            }

            if (indexes.Count() == 0)
                return -1;

            return indexes.First();
        }
    }
}
