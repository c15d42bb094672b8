/*
 * Tests for opening, importing, saving and crash-logging projects through FileManager, run against
 * the one studio window that Studio starts. FileManager.ActiveProject and its flags are global and
 * shared by every test, so most tests first reopen the sample project to start from a known state.
 * Calls that touch the window go through Ui.Run, and answers to dialogs are queued with Ui.Answer
 * before the call that raises them. Legacy .prg input is written by the LegacyLadder and Contact
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObroVel;
using Xunit;

namespace TelvoTix.Tests
{
    /// <summary>
    /// The tests share FileManager and the studio window, so each test that changes the project or
    /// its flags puts the sample back before it ends.
    /// </summary>
    public class ProjectFileTests
    {
        /// <summary>
        /// A legacy ladder in the line format LoadLegacyLadder reads: each contact is 21 fields,
        /// and no field may be empty.
        /// </summary>
        static string LegacyLadder(params string[][] contacts)
        {
            // The header has the signature, a project name and the contact count taken from the
            // arguments, followed by one rung whose comment is "Rung one".
            List<string> lines = new List<string> { FileManager.LdrE_FileSignature, "Legacy test", contacts.Length.ToString(), "1", "1", "Rung one" };
            foreach (string[] contact in contacts)
            {
                // Level, Comment, ContactType, Level, Position, PointA, PointB, BitAddress, TCType,
                // TCIndex, TCPreset, Arg1, Arg2, Source, Destination, MoveMask, FirstScan, OpCode,
                // Level, Comment, Comment
                lines.Add("NewContact");
                // Each contact becomes 21 lines. The 10 values from Contact fill ContactType,
                // Position, BitAddress, TCType, TCPreset, Arg1, Arg2, Source, Destination and
                // FirstScan in that order. The other fields get "0" or "c" so that no field is
                // empty.
                lines.AddRange(new[] { "0", "c", contact[0], "0", contact[1], "0", "0", contact[2], contact[3], "0", contact[4], contact[5], contact[6], contact[7], contact[8], "0", contact[9], "0", "0", "c", "c" });
            }
            lines.Add("RungEnd");
            // After "RungEnd" the text ends with a blank line.
            return string.Join("\n", lines) + "\n\n";
        }

        /// <summary>
        /// The defaults "-", "0" and "FALSE" keep every field non-empty. The order of the returned
        /// array is the order in which LegacyLadder reads it by index.
        /// </summary>
        static string[] Contact(EnumContactType type, int position, string bit = "-", EnumTCType tc = EnumTCType.TON, string preset = "0",
            string arg1 = "-", string arg2 = "-", string source = "-", string destination = "-", string firstScan = "FALSE")
        {
            // Enum values are written as their integer values.
            return new[] { ((int)type).ToString(), position.ToString(), bit, ((int)tc).ToString(), preset, arg1, arg2, source, destination, firstScan };
        }

        [Fact]
        public void NewProjectHasItsOneLadderProgram()
        {
            Assert.NotNull(Studio.Form);
            // Calls the File > New handler through reflection with a null sender, as the menu
            // would.
            Ui.Run(() => Studio.Call(Studio.Form, "newToolStripMenuItem_Click", null, EventArgs.Empty));

            // A new project has no name, is flagged as new and holds exactly one ladder program.
            Assert.True(string.IsNullOrEmpty(FileManager.ActiveProject.Name));
            Assert.True(FileManager.IsNewProject);
            Assert.Single(FileManager.ActiveProject.LadderLibrary.Programs);
        }

        [Fact]
        public void OpenProjectValidatesRungsAndListsSubroutineCalls()
        {
            Studio.OpenSample();

            LadderLibrary library = FileManager.ActiveProject.LadderLibrary;
            Assert.Equal("Sample", FileManager.ProjectName);
            // Backslashes are turned into forward slashes so the comparison holds whichever
            // separator the path uses.
            Assert.Equal(Studio.SamplePath, FileManager.ActiveProjectPath.Replace('\\', '/'));
            Assert.Equal(new[] { 1, 2 }, library["Main"].Rungs.Select(r => r.RungNumber));
            Assert.Equal(new[] { "Start", "Count" }, library["Main"].Rungs.Select(r => r.Comment));
            Assert.Equal("Start", FileManager.ActiveProject.TagDB.TagList.Single().Name);
            // Opening the project fills callingContacts, keyed by the calling contact's name, and
            // links each entry to the program that makes the call.
            SubroutineCall call = library["Blink"].callingContacts["B1"];
            Assert.Same(library["Main"], call.callingProgram);
        }

        [Fact]
        public void OpenLegacyLadderConvertsItIntoANewProject()
        {
            string path = Path.Combine(Studio.Folder, "Legacy.prg");
            File.WriteAllText(path, LegacyLadder(
                Contact(EnumContactType.NO_Contact, 1, bit: "IN:1", firstScan: "TRUE"),
                Contact(EnumContactType.Compare_Contact, 2, arg1: "TMR:3", arg2: "REG:1"),
                Contact(EnumContactType.TC_Contact, 3, tc: EnumTCType.RTO, preset: "50"),
                Contact(EnumContactType.TC_Contact, 4, tc: EnumTCType.CTD, preset: "5"),
                Contact(EnumContactType.Move_Contact, 5, source: "CNT:2", destination: "CNT:4"),
                Contact(EnumContactType.Output_Contact, 6, bit: "OUT:1")));
            List<DebugLocator> messages = null;
            // Keeps the log handed to OnProjectLoadEnd so the error count can be checked after the
            // load.
            Action<TelvoTix_Project, List<DebugLocator>> onLoad = (project, log) => messages = log;
            Assert.NotNull(Studio.Form);
            FileManager.OnProjectLoadEnd += onLoad;
            try
            {
                Ui.Run(() => FileManager.LoadProject(path));
            }
            finally
            {
                // Unsubscribing in finally stops this handler from running on loads in later
                // tests, even if the load throws.
                FileManager.OnProjectLoadEnd -= onLoad;
            }

            // An imported legacy ladder is opened as a new, unsaved project.
            Assert.True(FileManager.IsNewProject);
            XMLContact[] contacts = FileManager.ActiveProject.LadderLibrary.Programs[0].Rungs[0].Contacts;
            // A FirstScan of "TRUE" turns into the source "FIRST SCAN".
            Assert.Equal("FIRST SCAN", contacts[0].Source);
            // A bare timer address in a compare argument gets ".AC" added. "REG:1" stays as it is.
            Assert.Equal("TMR:3.AC", contacts[1].Arg1);
            Assert.Equal("REG:1", contacts[1].Arg2);
            // An RTO timer becomes TON, and its preset is multiplied by ten: 50 becomes 500.
            Assert.Equal((int)EnumTCType.TON, contacts[2].TCType);
            Assert.Equal(500, contacts[2].TCPreset);
            // CTD becomes CTU, and the preset of 5 stays 5.
            Assert.Equal((int)EnumTCType.CTU, contacts[3].TCType);
            Assert.Equal(5, contacts[3].TCPreset);
            // In a move, the counter source gets ".AC" and the counter destination gets ".PR".
            Assert.Equal("CNT:2.AC", contacts[4].Source);
            Assert.Equal("CNT:4.PR", contacts[4].Destination);
            // An output's bit address ends up in Destination.
            Assert.Equal("OUT:1", contacts[5].Destination);
            // Importing this ladder logs exactly two errors.
            Assert.Equal(2, messages.Count(m => m.type == CompileMsg.ERROR));

            // A quoted comment still open at the end of the file ends the import.
            File.WriteAllText(path, FileManager.LdrE_FileSignature + "\nOpen\n1\n1\n1\n\"Comment\nnever closed\n");
            // Runs on a worker task so that an import that never ends fails the 5-second wait
            // instead of hanging the test run.
            Task<XMLLadderProgram> open = Task.Run(() => FileManager.LoadLegacyLadder(path, new List<DebugLocator>()));
            Assert.True(open.Wait(5000));
            // The quote is dropped and the two comment lines are joined with no separator:
            // "\"Comment" followed by "never closed" gives "Commentnever closed".
            Assert.Equal("Commentnever closed", open.Result.Rungs.Single().Comment);
        }

        [Fact]
        public void FilesThatCannotBeOpenedLeaveTheProjectAsItWas()
        {
            Studio.OpenSample();
            // Kept so the end of the test can check that the same project object is still active.
            TelvoTix_Project before = FileManager.ActiveProject;
            string noSignature = Path.Combine(Studio.Folder, "NoSignature.prg");
            File.WriteAllText(noSignature, "Some other file\n");
            string malformed = Path.Combine(Studio.Folder, "Malformed.ldr");
            // The root element is never closed, so this is not well-formed XML.
            File.WriteAllText(malformed, "<TelvoTix_Project><Name>Broken</Name>");

            // A file without the legacy signature is reported as having an invalid format. The
            // return value is not checked here.
            Ui.Run(() => FileManager.LoadProject(noSignature));
            Assert.Contains("invalid format", Ui.LastMessage);
            // A missing file makes LoadProject return false, and the message names the file.
            Assert.False(Ui.Run(() => FileManager.LoadProject(Path.Combine(Studio.Folder, "Missing.ldr"))));
            Assert.Contains("Missing.ldr", Ui.LastMessage);
            Assert.False(Ui.Run(() => FileManager.LoadProject(malformed)));
            Assert.Contains("could not be opened", Ui.LastMessage);

            // None of the three failed loads replaced the active project.
            Assert.Same(before, FileManager.ActiveProject);
        }

        [Fact]
        public void SaveAndSaveAsWriteTheProjectThatOpensBackEqual()
        {
            // Works on a copy in a folder of its own, so saving never changes the shared sample
            // file.
            string path = Studio.OpenSampleCopy("Save");
            // A snapshot of the XML before saving, compared against what is reopened later.
            string saved = FileManager.GetXMLText(FileManager.ActiveProject);
            FileManager.SaveRequired = true;
            // SaveProject with no arguments writes to the current path and clears SaveRequired
            // when it succeeds.
            Assert.True(Ui.Run(() => FileManager.SaveProject()));
            Assert.False(FileManager.SaveRequired);

            string renamed = Path.Combine(Path.GetDirectoryName(path), "Renamed.ldr");
            // The file dialog's path and the "Yes" answer are queued before the call, because the
            // dialogs open during the save as.
            Ui.AnswerFileDialog(renamed);
            Ui.Answer("Yes");
            Assert.True(Ui.Run(() => FileManager.SaveProject(FileManager.ActiveProject, true)));
            // The project name follows the new file name, without its extension.
            Assert.Equal("Renamed", FileManager.ProjectName);

            Ui.Run(() => FileManager.LoadProject(renamed));
            // The renamed file matches the snapshot except for its Name element.
            Assert.Equal(saved.Replace("<Name>Sample</Name>", "<Name>Renamed</Name>"), FileManager.GetXMLText(FileManager.ActiveProject));
            Ui.Run(() => FileManager.LoadProject(path));
            // Reopening the first file gives the snapshot again, so the first save did not change
            // its content.
            Assert.Equal(saved, FileManager.GetXMLText(FileManager.ActiveProject));
        }

        [Fact]
        public void FailedSaveKeepsPathNameAndChanges()
        {
            string path = Studio.OpenSampleCopy("Gone");
            // Deleting the folder makes the save at the old path fail.
            Directory.Delete(Path.GetDirectoryName(path), true);
            FileManager.SaveRequired = true;

            // A failed save returns false and leaves the name, the path and SaveRequired as they
            // were.
            Assert.False(Ui.Run(() => FileManager.SaveProject()));
            Assert.Contains("could not be saved", Ui.LastMessage);
            Assert.Equal("Sample", FileManager.ProjectName);
            Assert.Equal(path, FileManager.ActiveProjectPath.Replace('\\', '/'));
            Assert.True(FileManager.SaveRequired);

            // SaveRequired is still true, so reopening the sample asks whether to save. "No"
            // discards the changes and puts the sample back for later tests.
            Ui.Answer("No");
            Studio.OpenSample();
        }

        [Fact]
        public void CrashReportAndBackupGoToTheLogFolder()
        {
            Studio.OpenSample();
            // Crash reports and backups go into this folder under the user's personal folder.
            string logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SuperLogicProErrorLogs");
            // One second of slack lets files written during this test pass the ">= start" check
            // even if the file system rounds write times.
            DateTime start = DateTime.Now.AddSeconds(-1);

            Ui.Run(() => FileManager.LogCrash(new InvalidOperationException("Boom")));

            // Single with the time filter requires exactly one report written since start. Reports
            // from earlier runs are ignored.
            string report = Directory.GetFiles(logs, "Crash_Report(*).log").Single(f => File.GetLastWriteTime(f) >= start);
            Assert.Contains("ERROR: Boom", File.ReadAllText(report));
            string backup = Directory.GetFiles(logs, "Sample(*).ldr").Single(f => File.GetLastWriteTime(f) >= start);
            // The backup is the active project's XML, written unchanged.
            Assert.Equal(FileManager.GetXMLText(FileManager.ActiveProject), File.ReadAllText(backup));
            // The file name is taken after the last separator of either kind, and the message
            // shown to the user must contain it.
            Assert.Contains(report.Replace('/', '\\').Split('\\').Last(), Ui.LastMessage);
            File.Delete(report);
            File.Delete(backup);
        }

        [Fact]
        public void ExceptionInTheRunningStudioReachesTheCrashReport()
        {
            // The studio started as a user starts it, with a .prg whose level count is no number.
            string home = Directory.CreateDirectory(Path.Combine(Studio.Folder, "Home")).FullName;
            string prg = Path.Combine(home, "Bad.prg");
            // The fourth line is "x", so parsing the level count fails while the studio opens the
            // file.
            File.WriteAllText(prg, FileManager.LdrE_FileSignature + "\nBad levels\n6\nx\n1\nRung\nNewContact\n");
            // Runs TelvoTix.exe under mono in a separate process, with the .prg as its argument.
            // UseShellExecute must be false for EnvironmentVariables to be used.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelvoTix.exe") + "\" \"" + prg + "\"") { UseShellExecute = false };
            // On Unix, SpecialFolder.Personal follows HOME, so the child process writes its log
            // folder under this test's Home.
            start.EnvironmentVariables["HOME"] = home;
            using (Process studio = Process.Start(start))
            {
                string logs = Path.Combine(home, "SuperLogicProErrorLogs");
                // Polls for up to 30 seconds until a crash report contains the standard
                // FormatException message.
                bool reported = Ui.WaitFor(() => Directory.Exists(logs) && Directory.GetFiles(logs, "Crash_Report(*).log").Any(f => File.ReadAllText(f).Contains("ERROR: Input string was not in a correct format")), 30000);
                // The process is killed before the assert, so it does not keep running when the
                // report never appears.
                studio.Kill();
                Assert.True(reported);
            }
        }
    }
}
