/*
 * Tests the studio window's start-up tree and the exit prompt for unsaved changes. Also covers the
 * key filter used while the environment is locked, the device and program list sorters, and the
 * StartingIndex byte search.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;

namespace TelvoTix.Tests
{
    public class StudioTests
    {
        [Fact]
        public void StartWithProjectPathShowsItsPrograms()
        {
            Assert.NotNull(Studio.Form);
            Assert.Contains("Sample/Ladder Programs/Main", Studio.StartupTree);
            Assert.Contains("Sample/Subroutine Templates/Blink", Studio.StartupTree);
        }

        [Fact]
        public void ExitWithUnsavedChangesAsksToSave()
        {
            Studio.OpenSample();
            Ui.Run(() => FileManager.SaveRequired = true);
            // While SaveRequired is true, the title ends with "*".
            Assert.EndsWith("Sample*", Ui.Run(() => Studio.Form.Text));

            // "Cancel" stops the exit, so the window stays open and the project stays loaded.
            Ui.Answer("Cancel");
            Ui.Run(() => Studio.Call(Studio.Form, "exitToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.StartsWith("Save changes", Ui.LastMessage);
            Assert.True(Ui.Run(() => Studio.Form.Visible));
            Assert.Equal("Sample", FileManager.ProjectName);

            // "No" discards the pending changes when the sample is reopened, restoring it for
            // later tests.
            Ui.Answer("No");
            Studio.OpenSample();
        }

        [Fact]
        public void LockedEnvironmentSwallowsKeys()
        {
            object owner = new object();
            // 0x100 is the Win32 WM_KEYDOWN message.
            Message keyDown = Message.Create(IntPtr.Zero, 0x100, IntPtr.Zero, IntPtr.Zero);
            IDE.LockEnvironment(true, owner);
            // While the lock is held, the filter returns true, which swallows the key.
            Assert.True(IDE.keyMessageFilter.PreFilterMessage(ref keyDown));
            IDE.LockEnvironment(false, owner);
            // Unlocking with the same owner lets keys through again.
            Assert.False(IDE.keyMessageFilter.PreFilterMessage(ref keyDown));
        }

        static ListViewItem Item(params string[] texts)
        {
            return new ListViewItem(texts);
        }

        [Fact]
        public void DeviceListComparerOrdersAddressesNumerically()
        {
            IComparer ascending = new DevListViewItemComparer();
            // The first octet weighs most, so 9.0.0.2 comes before 10.0.0.1.
            Assert.Equal(-1, ascending.Compare(Item("9.0.0.2"), Item("10.0.0.1")));
            // Descending order flips the result.
            Assert.Equal(1, new DevListViewItemComparer(0, false).Compare(Item("9.0.0.2"), Item("10.0.0.1")));
            Assert.True(new DevListViewItemComparer(1, true).Compare(Item("", "Alpha"), Item("", "Beta")) < 0);
            // A value that is not a dotted address throws FormatException.
            Assert.Throws<FormatException>(() => ascending.Compare(Item("host"), Item("10.0.0.1")));
        }

        [Fact]
        public void ProgramListComparerOrdersByText()
        {
            Assert.True(new ProgListViewItemComparer().Compare(Item("Alpha"), Item("Beta")) < 0);
            Assert.True(new ProgListViewItemComparer(1, false).Compare(Item("", "Alpha"), Item("", "Beta")) > 0);
        }

        [Fact]
        public void StartingIndexFindsTheFirstMatch()
        {
            byte[] data = { 1, 2, 3, 1, 2, 3 };
            // Returns the first match at index 1, not the second one at index 4.
            Assert.Equal(1, data.StartingIndex(new byte[] { 2, 3 }));
            Assert.Equal(-1, data.StartingIndex(new byte[] { 3, 2 }));
            // A pattern longer than the data is never found.
            Assert.Equal(-1, new byte[] { 1 }.StartingIndex(new byte[] { 1, 2, 3 }));
        }
    }
}
