/*
 * UI-level xUnit tests for the ladder compiler against the shared active project. Every test
 * except the last reopens the sample first, then uses Ui.Run for UI work and Studio.Call to invoke
 * private handlers. They check Main's compiled flag and checksum, the explorer node colour, the
 * debug window's messages, and the register limit taken from the connected simulated device. The
 * last test calls name and address checks directly.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelvoTix.Studio;
using Xunit;

namespace TelvoTix.Tests
{
    public class CompilerTests
    {
        /// <summary>
        /// Looked up on every access, so it refers to the program of whichever sample was opened
        /// last.
        /// </summary>
        static XMLLadderProgram Main
        {
            get { return FileManager.ActiveProject.LadderLibrary["Main"]; }
        }

        [Fact]
        public void CompileFromTheExplorerSetsChecksumAndColoursTheNode()
        {
            Studio.OpenSample();
            Ui.Run(() => Studio.TreeView.SelectedNode = Studio.Node("Sample/Ladder Programs/Main"));
            Ui.Run(() => Studio.Call(ProjectExplorer.Instance, "compileToolStripMenuItem_Click", null, EventArgs.Empty));

            Assert.True(Main.compiled);
            Assert.NotEqual(0, Main.Checksum);
            Assert.Equal(Color.Black, Studio.Node("Sample/Ladder Programs/Main").ForeColor);

            // Editing one contact argument must change the checksum. A non-null Compile result
            // means it succeeded.
            int checksum = Main.Checksum;
            Main.Rungs[1].Contacts[0].Arg2 = "11";
            Assert.NotNull(ObroVel.Compiler.Instance.Compile(Main, FileManager.ActiveProject));
            Assert.NotEqual(checksum, Main.Checksum);
        }

        [Fact]
        public void EditorCompileReportsEachFault()
        {
            Studio.OpenSample();
            XMLContact[] contacts = Main.Rungs[0].Contacts;
            contacts[0].Source = "NOWHERE";
            contacts[1].Arg1 = "B1\nMissing";
            contacts[5].Destination = "OUT:72";
            // Three separate faults are planted, and each should give its own message.
            LadderEditor editor = Ui.Run(() => LadderEditor.GetLadderEditor(Main, true));
            Ui.Run(() => Studio.Call(Studio.Field(editor, "ladderViewMenu"), "OnCompileClicked", null, EventArgs.Empty));

            Assert.False(Main.compiled);
            Assert.Null(ObroVel.Compiler.Instance.Compile(Main, FileManager.ActiveProject));
            Assert.Equal(Color.Red, Studio.Node("Sample/Ladder Programs/Main").ForeColor);
            ListView messages = (ListView)Studio.Field(DebugWindow.Instance, "messageListView");
            string[] texts = Ui.Run(() => messages.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text).ToArray());
            // Exactly three messages, so no fault is reported twice.
            Assert.Equal(3, texts.Length);
            Assert.Contains("Invalid address: NOWHERE", texts);
            Assert.Contains("Subroutine does not exist: B1 Missing", texts);
            Assert.Contains("Address out of range: OUT:72 (OUT holds 72)", texts);
            // Reopening the sample drops the broken edits from the active project.
            Studio.OpenSample();
        }

        [Fact]
        public void LimitsFollowTheConnectedDevice()
        {
            Studio.OpenSample();
            // Register 200 fits the Octo's 256 registers but not the 128 of the other models, so
            // this compiles only while the Octo is connected.
            Main.Rungs[1].Contacts[0].Arg1 = "REG:200";
            ObroVel.ConnectionManager manager = ObroVel.ConnectionManager.Instance;
            Ui.Run(() =>
            {
                manager.SelectedAdapter = manager.NetworkAdapters.Last();
                IDE.Platform.Comms.ScanNetworkDevices(500);
            });
            // The Octo holds 256 registers, the plain ObroVel 128.
            foreach (bool octo in new[] { true, false })
            {
                // A bootloader-mode device would refuse the connection, so it is skipped.
                var device = IDE.Platform.Comms.networkDevices.Values.First(d => !d.BootloaderMode && (d.HWInfo.HardwareRevision == 34610) == octo);
                Assert.True(Ui.Run(() => manager.Connect(device.IPAddress.ToString())));
                Assert.Equal(octo, ObroVel.Compiler.Instance.Compile(Main, FileManager.ActiveProject) != null);
                // Disconnecting first means the next Connect starts from no device.
                Ui.Run(() => manager.Disconnect());
            }
        }

        [Fact]
        public void NameAndAddressRules()
        {
            Compiler compiler = IDE.Platform.Compiler;
            Assert.Contains("empty", compiler.CheckValidName(""));
            Assert.Contains("start with a letter", compiler.CheckValidName("9lives"));
            Assert.Contains("only letters, digits and '_'", compiler.CheckValidName("Main-2"));
            Assert.Null(compiler.CheckValidName("Main_2"));

            string[] parts;
            Assert.True(compiler.ParsePrimitiveAddress(null, "TMR:3.PR", out parts));
            // The first part is not compared, only the split pieces after it.
            Assert.Equal(new[] { "TMR", "3", "PR" }, parts.Skip(1));
            Assert.False(compiler.ParsePrimitiveAddress(null, "TMR3", out parts));
            // A failed parse leaves an empty array, not null.
            Assert.Empty(parts);
        }
    }
}
