/*
 * Drives the Project Explorer through its private handlers, called by name, and checks the project
 * model, the tree paths Studio.Tree reports and the windows that open. xUnit builds a fresh
 * instance for each test, so the constructor and Dispose both reload the sample and decline to
 * save whatever the test changed. Dialogs are answered by registering an answer with Ui.Answer
 * before the handler that opens them runs. AnswerInput and AnswerOpenFile fill in fields and click
 * a button as a user would. Rows joins each list row's subitems with "|", and Window finds a
 * docked window by its type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelvoTix.Studio;
using Xunit;

namespace TelvoTix.Tests
{
    /// <summary>
    /// The Project Explorer's jobs, driven through its own handlers, and the windows they open.
    /// </summary>
    public class ExplorerTests : IDisposable
    {
        /// <summary>
        /// A shortcut to the single explorer instance whose handlers every test calls.
        /// </summary>
        static ProjectExplorer Explorer
        {
            get { return ProjectExplorer.Instance; }
        }

        /// <summary>
        /// Reads the active project on each use, so it follows whichever project is loaded after a
        /// Reload.
        /// </summary>
        static LadderLibrary Library
        {
            get { return FileManager.ActiveProject.LadderLibrary; }
        }

        /// <summary>
        /// Reloading on construction gives every test the unmodified sample, whatever the previous
        /// test left.
        /// </summary>
        public ExplorerTests()
        {
            Reload();
        }

        public void Dispose()
        {
            Reload();
        }

        /// <summary>
        /// Opens the sample again, declining to save the changes a test made.
        /// </summary>
        static void Reload()
        {
            // The save question is answered "No" only when changes are pending, so nothing a test
            // did reaches the sample file. Studio.Form is null before the first load.
            if (Studio.Form != null && Ui.Run(() => FileManager.SaveRequired))
                Ui.Answer("No");
            Studio.OpenSample();
        }

        static void Select(string path)
        {
            // Only the selection changes and no click handler runs. The menu handlers called
            // afterwards act on this selection.
            Ui.Run(() => Studio.TreeView.SelectedNode = Studio.Node(path));
        }

        static void Call(object target, string handler, params object[] args)
        {
            Ui.Run(() => Studio.Call(target, handler, args));
        }

        static void Menu(string handler)
        {
            // Menu handlers get a null sender and empty args, as they would from a menu item
            // click.
            Call(Explorer, handler, null, EventArgs.Empty);
        }

        static void DoubleClick(string path)
        {
            Select(path);
            // The event args describe a left double-click (clicks = 2) at 0,0 on the node just
            // selected.
            Ui.Run(() => Studio.Call(Explorer, "NodeDoubleClick", Studio.TreeView, new TreeNodeMouseClickEventArgs(Studio.TreeView.SelectedNode, MouseButtons.Left, 2, 0, 0)));
        }

        /// <summary>
        /// Edits the selected node's label as a user does: begin, type, end.
        /// </summary>
        static void Rename(string label)
        {
            Ui.Run(() =>
            {
                TreeNode node = Studio.TreeView.SelectedNode;
                node.BeginEdit();
                // While editing, the label editor is the tree's only TextBox, and Single throws
                // otherwise. EndEdit(false) commits rather than cancels, so the explorer's name
                // checks run.
                Studio.TreeView.Controls.OfType<TextBox>().Single().Text = label;
                node.EndEdit(false);
            });
        }

        static void AnswerInput(string text)
        {
            Ui.Answer(form =>
            {
                // The input dialog must hold exactly one text box, which gets the text before OK
                // is clicked.
                Ui.Controls(form).OfType<TextBox>().Single().Text = text;
                Ui.Controls(form).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>
        /// Answers the open-file dialog as a user does: the name in its file name box, then Open.
        /// </summary>
        static void AnswerOpenFile(string path)
        {
            Ui.Answer(form =>
            {
                Button open = Ui.Controls(form).OfType<Button>().First(b => b.Text == "Open");
                // The file name box is found as the combo box level with the Open button.
                Ui.Controls(form).OfType<ComboBox>().First(c => c.Top == open.Top).Text = path;
                open.PerformClick();
            });
        }

        static ListView List(object window, string name)
        {
            return (ListView)Studio.Field(window, name);
        }

        static string[] Rows(ListView list)
        {
            // Each row becomes its subitems joined by "|", so empty columns leave runs of bars, as
            // in "1|||||||Start".
            return Ui.Run(() => list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray());
        }

        static object SelectedTag(LadderEditor editor)
        {
            // Single throws unless exactly one rung row is selected. Its Tag is compared by
            // reference with the model's contact.
            return Ui.Run(() => List(editor, "rungListView").SelectedItems.Cast<ListViewItem>().Single().Tag);
        }

        static T Window<T>()
        {
            // SingleOrDefault gives null when no such window is docked and throws when there are
            // two.
            return Ui.Run(() => Studio.Form.dockPanel.Contents.OfType<T>().SingleOrDefault());
        }

        [Fact]
        public void TreeShowsProjectProgramsCallsAndCategories()
        {
            // The expected paths, in tree order. The subroutine call node "B1" sits under the
            // called subroutine's node within Main.
            Assert.Equal(new[] { "Sample", "Sample/Ladder Programs", "Sample/Ladder Programs/Main", "Sample/Ladder Programs/Main/Blink",
                "Sample/Ladder Programs/Main/Blink/B1", "Sample/Subroutine Templates", "Sample/Subroutine Templates/Blink",
                "Sample/Tag Dictionary", "Sample/Barcode Database" }, Studio.Tree());
            Assert.Equal("superlogic_ladder_program", Studio.Node("Sample/Ladder Programs/Main").ImageKey);
            Assert.True(Ui.Run(() => Studio.TreeView.ImageList.Images.ContainsKey("superlogic_ladder_program")));

            string path = Path.Combine(Studio.Folder, "Autorun.ldr");
            // Flipping AutoRun to true on the non-subroutine program in a copy of the sample makes
            // Main show in bold once that copy loads.
            File.WriteAllText(path, File.ReadAllText(Studio.SamplePath).Replace("<IsSubroutine>false</IsSubroutine><AutoRun>false", "<IsSubroutine>false</IsSubroutine><AutoRun>true"));
            Ui.Run(() => FileManager.LoadProject(path));
            Assert.True(Studio.Node("Sample/Ladder Programs/Main").NodeFont.Bold);

            // A new, unsaved project shows in italics with a leading "*" and already has a Main
            // program.
            Ui.Run(() => FileManager.CreateNewProject(""));
            Assert.True(Studio.Node("*New TelvoTix Project").NodeFont.Italic);
            Assert.Contains("*New TelvoTix Project/Ladder Programs/Main", Studio.Tree());
        }

        [Fact]
        public void AddNewSubroutineRefusesBadNamesAndOpensTheNewOne()
        {
            // "Main" clashes with an existing program and "9lives" starts with a digit. Both are
            // refused, and only the sample's one subroutine remains.
            Select("Sample/Subroutine Templates");
            AnswerInput("Main");
            Menu("addNewToolStripMenuItem_Click");
            Assert.Contains("already exists", Ui.LastMessage);
            AnswerInput("9lives");
            Menu("addNewToolStripMenuItem_Click");
            Assert.Contains("must start with a letter", Ui.LastMessage);
            Assert.Single(Library.Subroutines);

            // A valid name adds a subroutine, opens an editor on that same object and adds "*" to
            // the form's title.
            AnswerInput("Pulse");
            Menu("addNewToolStripMenuItem_Click");
            Assert.True(Library["Pulse"].IsSubroutine);
            Assert.Contains("Sample/Subroutine Templates/Pulse", Studio.Tree());
            LadderEditor editor = LadderEditor.DisplayedDocuments["Pulse"];
            Assert.Same(Library["Pulse"], editor.ladderProgramFile);
            Assert.True(Ui.Run(() => editor.Visible));
            Assert.EndsWith("Sample*", Ui.Run(() => Studio.Form.Text));
        }

        [Fact]
        public void DoubleClickOpensOneEditorWithRungsAndMenu()
        {
            DoubleClick("Sample/Ladder Programs/Main");
            LadderEditor editor = LadderEditor.DisplayedDocuments["Main"];
            Assert.True(Ui.Run(() => editor.Visible));
            // The rung row carries its number and comment. Contact rows leave the first column
            // empty and carry position, type and address, with "B1 Blink" for the subroutine call.
            Assert.Contains("1|||||||Start", Rows(List(editor, "rungListView")));
            Assert.Contains("|1|NO_Contact|IN:0||||", Rows(List(editor, "rungListView")));
            Assert.Contains("|2|SubroutineCall_Contact|||B1 Blink||", Rows(List(editor, "rungListView")));
            Assert.True(Ui.Run(() => ((ToolStripItem)Studio.Field(editor, "ladderViewMenu")).Enabled));

            // A second double-click reuses the open editor, so only one LadderEditor is docked.
            DoubleClick("Sample/Ladder Programs/Main");
            Assert.Same(editor, LadderEditor.DisplayedDocuments["Main"]);
            Assert.Single(Ui.Run(() => Studio.Form.dockPanel.Contents.OfType<LadderEditor>().ToList()));

            DoubleClick("Sample/Subroutine Templates/Blink");
            Assert.Contains("|1|NC_Contact|BIN:0||||", Rows(List(LadderEditor.DisplayedDocuments["Blink"], "rungListView")));
        }

        [Fact]
        public void RenameChecksTheNameAndTheOpenEditorFollows()
        {
            XMLLadderProgram blink = Library["Blink"];
            DoubleClick("Sample/Subroutine Templates/Blink");
            // "2nd" is refused, leaving the name, the tree and the save flag untouched.
            Rename("2nd");
            Assert.Contains("must start with a letter", Ui.LastMessage);
            Assert.Equal("Blink", blink.ProgramName);
            Assert.Contains("Sample/Subroutine Templates/Blink", Studio.Tree());
            Assert.False(FileManager.SaveRequired);

            // A valid rename moves the open editor's entry from the old name to the new one and
            // marks the project unsaved.
            Rename("Flash");
            Assert.Equal("Flash", blink.ProgramName);
            Assert.Contains("Sample/Subroutine Templates/Flash", Studio.Tree());
            Assert.False(LadderEditor.DisplayedDocuments.ContainsKey("Blink"));
            Assert.Same(blink, LadderEditor.DisplayedDocuments["Flash"].ladderProgramFile);
            Assert.True(FileManager.SaveRequired);
        }

        [Fact]
        public void CopyAddsACopyOfTheSelectedProgram()
        {
            // With the category node selected, copy adds nothing.
            Select("Sample/Ladder Programs");
            Menu("copyToolStripMenuItem_Click");
            Assert.Single(Library.Programs);

            Select("Sample/Ladder Programs/Main");
            Menu("copyToolStripMenuItem_Click");
            // The copy gets "(Copy1)" added to its name and the same number of rungs as Main.
            Assert.Equal(Library["Main"].Rungs.Length, Library.Programs.Single(p => p.ProgramName == "Main(Copy1)").Rungs.Length);
            Assert.Contains("Sample/Ladder Programs/Main(Copy1)", Studio.Tree());
            Assert.True(FileManager.SaveRequired);
        }

        [Fact]
        public void DeleteProgramOrSubroutineAsksAndRebuildsCallLists()
        {
            Select("Sample/Subroutine Templates/Blink");
            // "No" to the confirmation leaves the subroutine and the save flag as they were.
            Ui.Answer("No");
            Menu("deleteToolStripMenuItem_Click");
            Assert.Equal("Permanently delete this file?", Ui.LastMessage);
            Assert.NotNull(Library["Blink"]);
            Assert.False(FileManager.SaveRequired);

            // Deleting the subroutine also removes its call node under Main.
            Ui.Answer("Yes");
            Menu("deleteToolStripMenuItem_Click");
            Assert.Null(Library["Blink"]);
            Assert.True(FileManager.SaveRequired);
            Assert.DoesNotContain("Sample/Subroutine Templates/Blink", Studio.Tree());
            Assert.DoesNotContain("Sample/Ladder Programs/Main/Blink", Studio.Tree());

            Select("Sample/Ladder Programs/Main");
            Ui.Answer("Yes");
            Menu("deleteToolStripMenuItem_Click");
            Assert.Empty(Library.Programs);
            Assert.DoesNotContain("Sample/Ladder Programs/Main", Studio.Tree());
        }

        [Fact]
        public void CrossReferenceListsEveryAddressOfTheProject()
        {
            // Although a subroutine is selected, the rows cover the whole project. Each row is
            // address, program, rung number, then position and contact type.
            Select("Sample/Subroutine Templates/Blink");
            Menu("viewCrossRefToolStripMenuItem_Click");
            string[] rows = Rows(List(Window<CrossRefWindow>(), "crossRefListView"));
            Assert.Equal(new[] { "BIN:0|Blink|1|Position 1, NC_Contact", "BIN:0|Blink|1|Position 6, Output_Contact", "IN:0|Main|1|Position 1, NO_Contact",
                "OUT:0|Main|1|Position 6, Output_Contact", "REG:1|Main|2|Position 1, Compare_Contact", "REG:2|Main|2|Position 6, Move_Contact" }, rows);
        }

        [Fact]
        public void TagEditorWritesEditsToTheProject()
        {
            DoubleClick("Sample/Tag Dictionary");
            // Column 1 of the grid holds the tag's address.
            DataGridView grid = (DataGridView)Studio.Field(TagDatabaseEditor.DisplayedTagEditors[""], "tagGridView");
            Assert.Equal("IN:0", Ui.Run(() => grid.Rows[0].Cells[1].Value));
            Assert.False(FileManager.SaveRequired);

            // Setting the cell writes through to the project's single tag and marks the project
            // unsaved.
            Ui.Run(() => grid.Rows[0].Cells[1].Value = "IN:1");
            Assert.Equal("IN:1", FileManager.ActiveProject.TagDB.TagList.Single().Address);
            Assert.True(FileManager.SaveRequired);

            // The Delete key on a selected row, as the grid handles it.
            Ui.Run(() => { grid.Rows[0].Selected = true; Studio.Call(grid, "ProcessDeleteKey", Keys.Delete); });
            Assert.Empty(FileManager.ActiveProject.TagDB.TagList);

            // Opening a project closes the editor; the project opened keeps its tags.
            Reload();
            Assert.Single(FileManager.ActiveProject.TagDB.TagList);
            Assert.False(FileManager.SaveRequired);
        }

        [Fact]
        public void ProjectNodeClickShowsTheProjectProperties()
        {
            // A single left click (clicks = 1) on the project node.
            Ui.Run(() => Studio.Call(Explorer, "NodeClick", Studio.TreeView, new TreeNodeMouseClickEventArgs(Studio.Node("Sample"), MouseButtons.Left, 1, 0, 0)));
            PropertyGrid grid = (PropertyGrid)Studio.Field(PropertyWindow.Instance, "propertyGrid");
            // The cast throws if the grid shows any other kind of object.
            TelvoTixProjectProperties properties = (TelvoTixProjectProperties)Ui.Run(() => grid.SelectedObject);
            Assert.Equal("Sample", properties.Name);
            Assert.EndsWith("Sample.ldr", properties.FilePath);
            Assert.True(Ui.Run(() => PropertyWindow.Instance.Visible));
        }

        [Fact]
        public void CompileFaultShowsInDebugWindowAndLocatesItsRung()
        {
            // The first contact of the second rung (index 1) gets an address the compiler flags,
            // which it reports as "Rung 2, Position 1".
            XMLContact contact = Library["Main"].Rungs[1].Contacts[0];
            contact.Arg1 = "REG:9999";
            // A right-click on Main straight after a subroutine was selected sets its menu up for Main.
            Select("Sample/Subroutine Templates/Blink");
            // The right-click lands 2 pixels inside Main's bounds, so the mouse-down handler hits
            // that node and not the selected subroutine.
            Rectangle main = Ui.Run(() => Studio.Node("Sample/Ladder Programs/Main").Bounds);
            Call(Explorer, "OnTreeViewMouseDown", Studio.TreeView, new MouseEventArgs(MouseButtons.Right, 1, main.X + 2, main.Y + 2, 0));
            // The visibility handler runs next, as it would when the menu opens, and only then is
            // toolStripMenuItem3 checked.
            Call(Explorer, "OnNodeContextMenuVisibleChanged", null, EventArgs.Empty);
            Assert.True(Ui.Run(() => ((ToolStripItem)Studio.Field(Explorer, "toolStripMenuItem3")).Enabled));
            Menu("compileToolStripMenuItem_Click");

            ListView messages = List(DebugWindow.Instance, "messageListView");
            // Subitem 3 holds the message text, and Single requires exactly one row to mention the
            // address.
            ListViewItem item = Ui.Run(() => messages.Items.Cast<ListViewItem>().Single(i => i.SubItems[3].Text.Contains("REG:9999")));
            Assert.StartsWith("|Main|Rung 2, Position 1|", Rows(messages).Single(r => r.Contains("REG:9999")));
            Assert.Equal((int)Debugger.Image.ERROR, item.ImageIndex);

            Ui.Run(() => item.Selected = true);
            // Double-clicking the selected message opens Main and selects the faulty contact in
            // its rung list.
            Call(DebugWindow.Instance, "messageListView_DoubleClick", messages, EventArgs.Empty);
            Assert.Same(contact, SelectedTag(LadderEditor.DisplayedDocuments["Main"]));

            // Opening the project again clears the old compile message from the list.
            Reload();
            Assert.DoesNotContain(Rows(messages), r => r.Contains("REG:9999"));
        }

        [Fact]
        public void ImportSubroutinesFromAProjectAsksBeforeReplacing()
        {
            string path = Path.Combine(Studio.Folder, "Library.ldr");
            // Project XML with two subroutines: Blink, already in the sample but with a new
            // description, and Pulse, which is new.
            File.WriteAllText(path, "<TelvoTix_Project><Name>Library</Name><LadderLibrary><Subroutines>"
                + "<XMLLadderProgram><ProgramName>Blink</ProgramName><Description>New blink</Description><IsSubroutine>true</IsSubroutine></XMLLadderProgram>"
                + "<XMLLadderProgram><ProgramName>Pulse</ProgramName><IsSubroutine>true</IsSubroutine></XMLLadderProgram>"
                + "</Subroutines></LadderLibrary></TelvoTix_Project>");
            Select("Sample/Subroutine Templates");
            // Registered before the import handler opens the file dialog, so that dialog is
            // answered with this path.
            AnswerOpenFile(path);
            Menu("importToolStripMenuItem_Click");

            ImportWindow window = Window<ImportWindow>();
            ListView list = List(window, "listView");
            Assert.Equal(new[] { "Blink|New blink", "Pulse|" }, Rows(list));
            // Every row is selected, and "Yes" answers the question about replacing Blink.
            Ui.Run(() => { foreach (ListViewItem item in list.Items) item.Selected = true; });
            Ui.Answer("Yes");
            Call(window, "importSelectedToolStripMenuItem_Click", null, EventArgs.Empty);

            // The message about the existing name comes first; then Blink is replaced, Pulse is
            // added and opened, and the import window is disposed.
            Assert.Contains("already exists", Ui.LastMessage);
            Assert.Equal("New blink", Library["Blink"].Description);
            Assert.True(Library["Pulse"].IsSubroutine);
            Assert.Contains("Sample/Subroutine Templates/Pulse", Studio.Tree());
            Assert.Same(Library["Pulse"], LadderEditor.DisplayedDocuments["Pulse"].ladderProgramFile);
            Assert.True(Ui.Run(() => window.IsDisposed));
            Assert.True(FileManager.SaveRequired);
        }

        [Fact]
        public void ImportLegacyLadderShowsConversionLogThatLocatesTheContact()
        {
            // Builds one contact record of 21 newline-separated fields. Only the contact type,
            // position and timer type vary between calls.
            Func<int, int, int, string> contact = (type, position, timer) => string.Join("\n", "0", "note", type, "0", position, "0", "0", "IN:1",
                timer, "0", "50", "REG:1", "REG:2", "REG:3", "REG:4", "0", "FALSE", "0", "0", "note", "note");
            string path = Path.Combine(Studio.Folder, "Legacy.prg");
            // The file has a single rung with two contacts: an NO_Contact at position 1 and a
            // TC_Contact of type RTO at position 2, which the log reports as not imported.
            File.WriteAllText(path, "NetX Ladder File V2.0\nOld ladder\n2\n1\n1\nFirst rung\nNewContact\n" + contact((int)EnumContactType.NO_Contact, 1, 0)
                + "\nNewContact\n" + contact((int)EnumContactType.TC_Contact, 2, (int)EnumTCType.RTO) + "\nrungEnd\n");
            Select("Sample/Subroutine Templates");
            AnswerOpenFile(path);
            Menu("importToolStripMenuItem_Click");

            // The imported subroutine takes the file's name, Legacy.
            Assert.True(Library["Legacy"].IsSubroutine);
            Assert.True(FileManager.SaveRequired);
            Assert.Contains("Sample/Subroutine Templates/Legacy", Studio.Tree());
            LadderEditor editor = LadderEditor.DisplayedDocuments["Legacy"];
            Assert.Contains("|1|NO_Contact|IN:1|REG:4|REG:1|REG:2|note", Rows(List(editor, "rungListView")));

            ImportWindow log = Window<ImportWindow>();
            ListView messages = List(log, "importLogListView");
            Assert.Contains("|Rung 1, Position 2|Contact could not be imported. Retentive Timer not supported in TelvoTix", Rows(messages));
            // The second log row is selected, and its double-click selects contact index 1 in the
            // editor.
            Ui.Run(() => messages.Items[1].Selected = true);
            Call(log, "importLogListView_DoubleClick", messages, EventArgs.Empty);
            Assert.Same(Library["Legacy"].Rungs[0].Contacts[1], SelectedTag(editor));
            // Closing the log leaves no ImportWindow docked to trip a later SingleOrDefault
            // lookup.
            Ui.Run(() => log.Close());
        }
    }
}
