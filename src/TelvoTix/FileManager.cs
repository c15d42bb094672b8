/*
 * Keeps the one active ladder project in a static slot and moves it between memory and disk: XML
 * projects are read and written through a shared serializer, and legacy line-based .prg ladders
 * are parsed into a fresh project. Loading builds the new project completely before the current
 * one is disposed, so a file that fails to parse leaves the open project untouched. Save, load,
 * create and dispose each raise the static callback fields around their work, and the
 * dispose-start callback can veto the switch. A dirty flag marks unsaved changes. A crash logger
 * writes a copy of the active project and a report file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using TelvoTix.Studio;

namespace TelvoTix
{
    /// <summary>
    /// Every member is static, so all callers share one active project, one dirty flag and one set
    /// of callbacks.
    /// </summary>
    abstract class FileManager
    {
        internal const bool ENCRYPT_FILES = false;

        /// <summary>
        /// Built once when the class is first used and shared by every serialize and deserialize
        /// call below, so all XML goes through the TelvoTix_Project layout.
        /// </summary>
        static XmlSerializer serializer = new XmlSerializer(typeof(TelvoTix_Project));

        /// <summary>
        /// The first line of a legacy .prg file must equal this text, compared case-insensitively,
        /// or LoadLegacyLadder rejects the file.
        /// </summary>
        public const string LdrE_FileSignature = "NetX Ladder File V2.0";
        /// <summary>
        /// Holds the leading dot because it is compared with Path.GetExtension, which returns the
        /// extension with its dot.
        /// </summary>
        public const string SUPER_LOGIC_EXT = ".prg";
        public const string LADDER_EXT = "ldr";

        public static string WorkspaceExtension
        {
            get { return ".w3g"; }
        }
        /// <summary>
        /// Uses the dialog filter form "description|pattern", built from the platform's project
        /// extension.
        /// </summary>
        public static string ProjectFilter
        {
            get { return "Ladder Project(*." + IDE.Platform.ProjectExtension + ")|*." + IDE.Platform.ProjectExtension; }
        }
        public static string WorkspaceFilter
        {
            get { return "TelvoTix Workspace (*" + WorkspaceExtension + ")|*" + WorkspaceExtension; }
        }
        /// <summary>
        /// One filter entry matches both the platform project extension and legacy .prg files, the
        /// two kinds LoadProject can open.
        /// </summary>
        public static string ImportFilter
        {
            get { return "Ladder Projects(*." + IDE.Platform.ProjectExtension + ";*.prg)|*." + IDE.Platform.ProjectExtension + ";*.prg"; }
        }
        /// <summary>
        /// The platform name is joined as a subfolder, so each platform gets its own folder under
        /// the roaming application data folder.
        /// </summary>
        public static string AppDataPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SuperLogicPro\" + IDE.Platform.Name; }
        }

        private static bool saveRequired = false;
        /// <summary>
        /// Setting true marks the project dirty and raises OnProjectChangesMade on every such set,
        /// even when the flag is already true.
        /// </summary>
        public static bool SaveRequired
        {
            get
            {
                return saveRequired;
            }
            set
            {
                if (value)
                {
                    saveRequired = true;
                    if (OnProjectChangesMade != null)
                        OnProjectChangesMade();
                }
                else
                {
                    // Assigning false is ignored; the flag is cleared only by a successful
                    // SaveProject or by DisposeCurrentProject, which write the field directly.
                    return;
                }
            }
        }

        /// <summary>
        /// Null while no project is open; it is set only by LoadProject and by CreateNewProject
        /// with setAsActive.
        /// </summary>
        private static TelvoTix_Project activeProject = null;
        /// <summary>
        /// Returns an empty string rather than null when no project is open, so callers can test it
        /// with IsNullOrEmpty.
        /// </summary>
        public static string ActiveProjectPath
        {
            get
            {
                if (activeProject != null)
                    return activeProject.FilePath;

                return "";
            }
        }
        public static TelvoTix_Project ActiveProject
        {
            get { return activeProject; }
        }
        public static string ProjectName
        {
            get
            {
                if (activeProject == null)
                    return "";
                return activeProject.Name;
            }
        }
        /// <summary>
        /// True both when no project is open and when the open project has never been given a file
        /// path.
        /// </summary>
        public static bool IsNewProject
        {
            get { return string.IsNullOrEmpty(ActiveProjectPath); }
        }


        /// <summary>
        /// Each hook is a single static delegate that may be null; every raise below checks for
        /// null first.
        /// </summary>
        public static Action OnProjectLoadStart;
        public static Action<TelvoTix_Project, List<DebugLocator>> OnProjectLoadEnd;
        public static Action<TelvoTix_Project> OnProjectSaveStart;
        public static Action<bool, List<DebugLocator>> OnProjectSaveEnd;
        /// <summary>
        /// The only hook with a return value: answering false cancels the dispose, and with it any
        /// load or create that needs it.
        /// </summary>
        public static Func<bool> OnProjectDisposeStart;
        public static Action<bool> OnProjectDisposeEnd;
        public static Action<TelvoTix_Project> OnProjectCreateNew;
        public static Action OnProjectChangesMade;

        /// <summary>
        /// Saves to the current path, or asks for a path first when newProjectPath is set or the
        /// project has none, and returns false when the user backs out.
        /// </summary>
        public static bool SaveProject(TelvoTix_Project project, bool newProjectPath = false)
        {
            bool success = false;
            List<DebugLocator> logMessages = new List<DebugLocator>();

            // The old path is taken from the active project, not from the given project, and is
            // used to restore the path if the write fails.
            string oldFilePath = ActiveProject.FilePath;
            string oldName = project.Name;
            string newFilePath = ActiveProject.FilePath;

            // With neither condition, newFilePath stays the current path and the project is
            // written in place.
            if (newProjectPath || string.IsNullOrEmpty(ActiveProjectPath))
            {
                using (SaveFileDialog sFileDia = new SaveFileDialog())
                {
                    string path;
                    DialogResult res;

                    // Repeats while the user answers Cancel to the rename warning, showing the
                    // dialog again; No aborts the save and Yes goes on with the new name.
                    do
                    {
                        sFileDia.DefaultExt = IDE.Platform.ProjectExtension;
                        sFileDia.AddExtension = true;
                        sFileDia.RestoreDirectory = true;
                        sFileDia.Title = "Save As";
                        sFileDia.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        sFileDia.Filter = FileManager.ProjectFilter;
                        if (ActiveProject != null)
                            sFileDia.FileName = ActiveProject.Name;
                        if (sFileDia.ShowDialog() == DialogResult.OK)
                        {
                            path = System.IO.Path.GetFileNameWithoutExtension(sFileDia.FileName);
                            // The chosen file name minus its extension becomes the project name,
                            // so picking a different name changes the project's identity; an
                            // unnamed project takes the new name without a warning.
                            if (ActiveProject.Name == path || string.IsNullOrEmpty(ActiveProject.Name))
                            {
                                //else continue on with new name
                                break;
                            }
                            else
                            {
                                res = MessageBox.Show("Changing the project name will cause a project mismatch. The project will need to be downloaded for monitoring\n\nContinue?",
                                    "File Name Change Detected", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                if (res == System.Windows.Forms.DialogResult.No)
                                    return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    while (res == System.Windows.Forms.DialogResult.Cancel);

                    // The full path from the dialog becomes the new save target.
                    newFilePath = sFileDia.FileName;
                    sFileDia.Dispose();
                }
            }


            // Path and name are set before the write so the serialized XML already carries them.
            project.FilePath = newFilePath;
            project.Name = Path.GetFileNameWithoutExtension(newFilePath);

            if (OnProjectSaveStart != null)
                OnProjectSaveStart(project);

            // SaveXMLFile rebuilds the file name from the folder and project.Name, so the name set
            // just above decides the file written.
            success = SaveXMLFile(Path.GetDirectoryName(newFilePath), project);

            // Only a successful write clears the dirty flag.
            if (success) { 
                saveRequired = false;
            }
            else
            {
                // A failed write puts back the old path and name, so the project in memory still
                // matches what is on disk.
                project.FilePath = oldFilePath;
                project.Name = oldName;
            }

            // The log list handed to listeners is always empty on this path.
            if (OnProjectSaveEnd != null)
                OnProjectSaveEnd(success, logMessages);

            return success;
        }
        public static bool SaveProject()
        {
            return SaveProject(ActiveProject);
        }

        /// <summary>
        /// Loads an TelvoTix Project into the Ladder Studio Environment .
        /// verifies XMLSyntax and File readability
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static bool LoadProject(string fullPath)
        {
            bool success = false;
            List<DebugLocator> logMessages = new List<DebugLocator>();

            // The debugger's build results are cleared before anything is checked, so they are
            // gone even when the load fails.
            Debugger.ClearBuild();

            TelvoTix_Project newProject = null;
            Exception exception = null;

            // The existence check uses the path as given, while an XML load below reads the path
            // rebuilt with the platform extension.
            if (!System.IO.File.Exists(fullPath))
            {
                NotificationManager.NotifyUser(NotifyType.ERROR_FILE_OPEN, new Exception(fullPath));
                return false;
            }

            string ext = Path.GetExtension(fullPath);
            string fileName = Path.GetFileNameWithoutExtension(fullPath);
            // The path with its extension swapped for the platform project extension; for example
            // "C:\a\Line1.ldr" becomes "C:\a\Line1." plus that extension.
            string xmlPath = Path.GetDirectoryName(fullPath) + @"\" + Path.GetFileNameWithoutExtension(fullPath) + "." + IDE.Platform.ProjectExtension;
            
            logMessages.Add(new DebugLocator(CompileMsg.INFO, fullPath));

            // The extension is compared case-insensitively, so ".PRG" also takes the legacy
            // branch.
            if (string.Compare(ext, SUPER_LOGIC_EXT, true) == 0)
            {
                XMLLadderProgram newLadder = LoadLegacyLadder(fullPath, logMessages);
                if (newLadder != null)
                {
                    // The import project is created without being made active, so no dispose or
                    // load-end event fires at this point; the parsed ladder goes into the first
                    // program slot.
                    newProject = CreateNewProject(Path.GetFileNameWithoutExtension(fullPath), false);
                    newProject.LadderLibrary.Programs[0] = newLadder;
                }
            }
            else
            {
                // Any parse or read failure comes back as a null project, with the exception
                // stored in exception.
                newProject = LoadXMLFile(xmlPath, ref exception);
            }

            // A failed load reports nothing when the swapped-extension file simply does not exist;
            // when parsing succeeded, the current project is disposed only now, and a veto from
            // OnProjectDisposeStart ends the load with false.
            if (newProject == null)
            {
                if (exception != null && exception.GetType() != typeof(FileNotFoundException))
                    NotificationManager.NotifyUser(NotifyType.ERROR_FILE_OPEN, exception);
            }
            else if (FileManager.DisposeCurrentProject())
            {
                if (OnProjectLoadStart != null)
                    OnProjectLoadStart();

                // Only a file opened under the platform extension takes xmlPath as its path; a
                // .prg import keeps the path it was created with, so its first save asks for a
                // location.
                if (string.Compare(ext, "." + IDE.Platform.ProjectExtension, true) == 0) newProject.FilePath = xmlPath;

                //build the calling contacts collection
                List<XMLLadderProgram> ladders = new List<XMLLadderProgram>();
                // Programs and subroutines are both scanned, so a subroutine call made from inside
                // another subroutine is recorded too.
                ladders.AddRange(newProject.LadderLibrary.Programs);
                ladders.AddRange(newProject.LadderLibrary.Subroutines);

                foreach (var prog in ladders)
                {
                    foreach (XMLRung rung in prog.Rungs)
                    {
                        foreach (XMLContact contact in rung.Contacts)
                        {
                            contact.rungNumber = rung.RungNumber;
                            //if the contact is a sbrc then update the MasterCalls collection
                            if (contact.ContactType == (int)EnumContactType.SubroutineCall_Contact)
                            {
                                // Arg1 holds a call key and the subroutine name separated by a
                                // newline; for example "K1\nSubA" records this contact under key
                                // "K1" in SubA's calling contacts.
                                string[] callData = contact.Arg1.Split('\n');
                                XMLLadderProgram subProg = newProject.LadderLibrary[callData[1]];

                                // A name with no matching subroutine is skipped, and for a
                                // repeated key the first contact found is kept.
                                if (subProg != null && !subProg.callingContacts.ContainsKey(callData[0]))
                                    subProg.callingContacts.Add(callData[0], new SubroutineCall(contact, prog));
                            }
                        }
                    }
                }

                // The project becomes active only after all of its calling contacts are linked.
                FileManager.activeProject = newProject;
                success = true;
            }

            if (success && OnProjectLoadEnd != null)
                OnProjectLoadEnd(newProject, logMessages);

            return success;
        }
        /// <summary>
        /// With setAsActive false, the project is only built and returned, as the legacy import
        /// does; the current project is left open and only OnProjectCreateNew fires.
        /// </summary>
        public static TelvoTix_Project CreateNewProject(string name, bool setAsActive = true)
        {
            // A veto from the dispose-start hook makes this return null with nothing created.
            if (setAsActive && !DisposeCurrentProject())
                return null;

            List<DebugLocator> logMessages = new List<DebugLocator>();
            TelvoTix_Project newProject = new TelvoTix_Project();
            newProject.Name = name;
            newProject.LadderLibrary = new LadderLibrary();
            newProject.LadderLibrary.Programs = new XMLLadderProgram[0];
            // Fills every other collection with an empty array so listeners never see a null list.
            ValidateProject(newProject);

            if (OnProjectCreateNew != null)
                OnProjectCreateNew(newProject);

            // Listeners are told of the new project through the same load-end event as a real
            // load, with an empty log.
            if (setAsActive)
            {
                FileManager.activeProject = newProject;
                Debugger.ClearBuild();

                if (OnProjectLoadEnd != null)
                    OnProjectLoadEnd(newProject, logMessages);
            }

            return newProject;
        }
        /// <summary>
        /// Returns false only when the dispose-start hook vetoes; the hook is asked even when no
        /// project is open.
        /// </summary>
        public static bool DisposeCurrentProject()
        {
            if (OnProjectDisposeStart != null && !OnProjectDisposeStart())
                return false;

            // With nothing open there is nothing to clear, so the dispose-end hook is not raised.
            if (ActiveProject == null)
                return true;

            FileManager.activeProject = null;
            saveRequired = false;

            // The hook is always passed true here.
            if(OnProjectDisposeEnd != null)
                OnProjectDisposeEnd(true);

            return true;
        }
    
        /// <summary>
        /// Serializes an TelvoTix Project to XML text
        /// </summary>
        /// <param name="project">Project to serialize</param>
        /// <returns>The new XML representation of the project</returns>
        public static string GetXMLText(TelvoTix_Project project)
        {
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from
                // writing the default xmlns attributes on the root element.
                ns.Add("", "");
                string XMLString = "";

                #region Project Serialization

                using (StringWriter textWriter = new StringWriter())
                {
                    serializer.Serialize(textWriter, project, ns);
                    XMLString = textWriter.GetStringBuilder().ToString();
                    textWriter.Dispose();
                }
                #endregion

                return XMLString;
            }
            catch (Exception ex)
            {
                // Failure is reported to the user here and shown to callers as an empty string,
                // which SaveXMLFile and SaveXMLText treat as nothing to write.
                NotificationManager.NotifyUser(NotifyType.ERROR_PROJECT_SAVE, ex);
                return "";
            }
        }
        /// <summary>
        /// Serializes and TelvoTix Project to a new XML file and saves it to the specified location
        /// </summary>
        /// <param name="folderPath">Directory in which the new XML file is saved</param>
        /// <param name="project">Project to serialize</param>
        /// <returns></returns>
        public static bool SaveXMLFile(string folderPath, TelvoTix_Project project)
        {
            // A null project or failed serialization returns false without touching the disk.
            if (project == null) return false;

            string XMLString = GetXMLText(project);
            if (string.IsNullOrEmpty(XMLString)) return false;

            // The file name is the project name plus ".ldr", and GetFullPath resolves the mixed
            // separators and any relative folder.
            return SaveXMLText(Path.GetFullPath(folderPath + "/" + project.Name +".ldr"), XMLString);
        }
        /// <summary>
        /// Saves an XML text string an XML file
        /// </summary>
        /// <param name="fullPath">Location of file to save</param>
        /// <param name="xmlText">XML string to save</param>
        /// <returns></returns>
        public static bool SaveXMLText(string fullPath, string xmlText)
        {
            if (string.IsNullOrEmpty(xmlText))
                return false;

            try
            {
                // StreamWriter creates the file or overwrites an existing one in full.
                using (TextWriter tWriter = new StreamWriter(fullPath))
                {
                    tWriter.Write(xmlText);
                    tWriter.Dispose();
                }
                return true;

            }
            catch (Exception ex)
            {
                NotificationManager.NotifyUser(NotifyType.ERROR_PROJECT_SAVE, ex);
                return false;
            }
        }

        /// <summary>
        /// Deserialize an XML file and return the contained TelvoTix Project if there are no parsing errors
        /// </summary>
        /// <param name="projectPath">XML File to read</param>
        /// <param name="ex">The Exception occurred while reading the file</param>
        /// <returns></returns>
        public static TelvoTix_Project LoadXMLFile(string projectPath, ref Exception ex)
        {
            try
            {
                string fileContents;
                using (TextReader tReader = new StreamReader(projectPath))
                {
                    fileContents = tReader.ReadToEnd();
                    tReader.Dispose();
                }

                return LoadXMLText(fileContents, ref ex);
            }
            catch (Exception exep)
            {
                ex = exep;
                return null;
            }
        }
        /// <summary>
        /// Deserialize the Project contained in an XML string
        /// </summary>
        /// <param name="xmlString">XML contents to deserialize</param>
        /// <param name="ex">The Exception lthat occurred while reading the file</param>
        /// <returns></returns>
        public static TelvoTix_Project LoadXMLText(string xmlString, ref Exception ex)
        {
            TelvoTix_Project project = null;

            try
            {
                // Removes a minus sign that directly follows Checksum=", so Checksum="-123" is
                // read as Checksum="123" before deserializing.
                xmlString = Regex.Replace(xmlString, "Checksum=\"-", "Checksum=\"", RegexOptions.None);

                using (var reader = new StringReader(xmlString))
                {
                    project = serializer.Deserialize(reader) as TelvoTix_Project;
                    reader.Dispose();
                }
            }
            catch (Exception exep)
            {
                // The exception is handed back through ex instead of thrown; the caller decides
                // whether to show it.
                ex = exep;
                project = null;
            }

            // A document that deserializes to something other than a TelvoTix_Project also returns
            // null, but leaves ex unset.
            if (project == null)
                return null;

            //ensure proper formatting
            ValidateProject(project);

            return project;
        }

        /// <summary>
        /// Deserialize an encrypted XML file and return the contained TelvoTix Project if there are no parsing errors
        /// </summary>
        /// <param name="projectPath">File to read</param>
        /// <param name="ex">The Exception occurred while reading the file</param>
        /// <returns></returns>
        public static TelvoTix_Project LoadXMLEncrypted(string projectPath, ref Exception ex)
        {
            try
            {
                string fileContents = null;

                using (TextReader tReader = new StreamReader(projectPath))
                {
                    fileContents = tReader.ReadToEnd();
                    tReader.Dispose();
                }

                // An empty result from decryption is treated as plain text and the file is read
                // again as ordinary XML.
                fileContents = FileEncrypter.Decrypt(fileContents, "EncryptedData");

                if (string.IsNullOrEmpty(fileContents))
                    return LoadXMLFile(projectPath, ref ex);
                else
                    return LoadXMLText(fileContents, ref ex);
            }
            catch (Exception exep)
            {
                // The decryption error is stored, then the plain-XML load is tried; ex is
                // overwritten only if that load fails too, so it can still hold the decryption
                // error when a project is returned.
                ex = exep;
                return LoadXMLFile(projectPath, ref ex);
            }
        }

        /// <summary>
        /// Replaces every null collection with an empty array, drops malformed rungs and renumbers
        /// the rest, so later code can walk the project without null checks.
        /// </summary>
        private static void ValidateProject(TelvoTix_Project newProject)
        {
            if (newProject.LadderLibrary == null)
                newProject.LadderLibrary = new LadderLibrary();
            if (newProject.LadderLibrary.Programs == null)
                newProject.LadderLibrary.Programs = new XMLLadderProgram[0];
            if (newProject.LadderLibrary.Subroutines == null)
                newProject.LadderLibrary.Subroutines = new XMLLadderProgram[0];

            if (newProject.ScannerCFG == null)
                newProject.ScannerCFG = new ScannerCFG();
            if (newProject.ScannerCFG.ScanDeviceList == null)
                newProject.ScannerCFG.ScanDeviceList = new ScannerDeviceData[0];

            if (newProject.TagDB == null)
                newProject.TagDB = new TagDB();
            if (newProject.TagDB.TagList == null)
                newProject.TagDB.TagList = new TagData[0];

            if (newProject.RcvMsgFormats == null)
                newProject.RcvMsgFormats = new MsgFormat[0];

            if (newProject.TextDatabase == null)
                newProject.TextDatabase = new TextDataGroup[0];
            foreach (TextDataGroup groupData in newProject.TextDatabase)
            {
                if (groupData.Items == null)
                    groupData.Items = new string[0];
            }

            //parse through all programs and clean up data
            List<XMLLadderProgram> ladders = new List<XMLLadderProgram>();
            ladders.AddRange(newProject.LadderLibrary.Programs);
            ladders.AddRange(newProject.LadderLibrary.Subroutines);

            foreach (XMLLadderProgram prog in ladders)
            {
                if (prog.Rungs == null)
                    prog.Rungs = new XMLRung[0];

                // Rungs are copied to a list so invalid ones can be removed while walking it.
                List<XMLRung> progRungList = prog.Rungs.ToList();

                for (int x = 0; x < progRungList.Count; x++)
                {
                    // After each removal x is stepped back so the rung that moved into that index
                    // is checked next; for example rungs A(6 contacts), null, B(3 contacts), C(8)
                    // leave A as rung 1 and C as rung 2.
                    if (progRungList[x] == null)
                    {
                        progRungList.RemoveAt(x); x--; continue;
                    }
                    else if (progRungList[x].Contacts == null || progRungList[x].Contacts.Length < 6)
                    {
                        //invalid data found. remove
                        progRungList.RemoveAt(x); x--; continue;
                    }

                    //rung contacts are valid. Correct the rung numbering.
                    progRungList[x].RungNumber = x + 1;
                    foreach (XMLContact contact in progRungList[x].Contacts)
                    {
                        contact.rungNumber = progRungList[x].RungNumber;
                    }
                }

                // The array is replaced only after the pass, so the program holds just the kept,
                // renumbered rungs.
                prog.Rungs = progRungList.ToArray();
            }
        }

        /// <summary>
        /// Deserialize a legacy .prg file and return the contained TelvoTix Project if there are no parsing errors
        /// </summary>
        /// <param name="fullPath">Location of the file to read</param>
        /// <param name="logMessages">Collection of messages regarding parsing errors</param>
        /// <returns></returns>
        public static XMLLadderProgram LoadLegacyLadder(string fullPath, List<DebugLocator> logMessages)
        {
            // Reads one value per line in a fixed order; a malformed contact is replaced by a
            // short contact and logged, and the rest of the file is still read.
            XMLLadderProgram ladder = null;

            using (TextReader tReader = new StreamReader(fullPath))
            {
                int lineCount = 0;
                string xLine, pId = Path.GetFileNameWithoutExtension(fullPath);
                // SuperLogicRead also keeps lineCount, which it sets to -1 once a blank line or
                // end of file is reached; the rung loop below stops on that.
                xLine = SuperLogicRead(tReader, ref lineCount);

                // A missing first line returns null and also fails this compare, so an empty file
                // is rejected here.
                if (string.Compare(xLine, LdrE_FileSignature, true) != 0)
                {
                    NotificationManager.NotifyUser(NotifyType.ERROR_FILE_OPEN, new Exception("The selected file is an invalid format"));
                    tReader.Dispose();
                    return null;
                }

                #region Load Program Info
                ladder = new XMLLadderProgram();
                ladder.ProgramName = pId;
                // The second line is the program description; the program name comes from the file
                // name.
                ladder.Description = SuperLogicRead(tReader, ref lineCount);
                #endregion

                List<XMLRung> rungList = new List<XMLRung>();


                // Each pass reads one rung: contact count, level count, rung number and comment,
                // then contacts until a line equal to "rungEnd".
                while (lineCount > 0)
                {
                    #region Load Rung Info

                    int cCount = 0;
                    // A contact count that is not a number, including null at end of file, ends
                    // the rung list without adding a rung.
                    if (!int.TryParse(SuperLogicRead(tReader, ref lineCount), out cCount))
                        break;

                    XMLRung rung = new XMLRung();
                    rung.ContactCount = cCount;
                    // These use Convert.ToInt32, so a bad value throws out of the method rather
                    // than being skipped like a bad contact.
                    rung.LevelCount = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                    rung.RungNumber = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));

                    rung.Comment = SuperLogicRead(tReader, ref lineCount);
                    #endregion

                    List<XMLContact> contactList = new List<XMLContact>();

                    // The line before each contact's fields is read only as a marker; any line
                    // other than "rungEnd" starts a new contact.
                    string line = SuperLogicRead(tReader, ref lineCount);
                    // Also stops on null so a file that ends mid-rung still keeps the contacts
                    // read so far.
                    while (line != null && string.Compare(line, "rungEnd", true) != 0)
                    {
                        XMLContact contact = new XMLContact();
                        contact.rungNumber = rung.RungNumber;
                        contactList.Add(contact);

                        try
                        {

                            #region Load Contact Info
                            bool isFirstScan = false;

                            // Level and Comment each appear more than once in the record; every
                            // read uses up one line, and the value kept is the last one read.
                            contact.Level = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.Comment = SuperLogicRead(tReader, ref lineCount);
                            contact.ContactType = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.Level = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.Position = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.PointALevel = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.PointBLevel = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.BitAddress = SuperLogicRead(tReader, ref lineCount);
                            contact.TCType = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.TCIndex = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.TCPreset = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.Arg1 = SuperLogicRead(tReader, ref lineCount);
                            contact.Arg2 = SuperLogicRead(tReader, ref lineCount);
                            contact.Source = SuperLogicRead(tReader, ref lineCount);
                            contact.Destination = SuperLogicRead(tReader, ref lineCount);
                            contact.MoveMask = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            // The first-scan field counts as set whenever the line contains "TRUE"
                            // in any case.
                            if (Regex.IsMatch(SuperLogicRead(tReader, ref lineCount), "TRUE", RegexOptions.IgnoreCase))
                                isFirstScan = true;
                            contact.OpCode = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.Level = Convert.ToInt32(SuperLogicRead(tReader, ref lineCount));
                            contact.Comment = SuperLogicRead(tReader, ref lineCount);
                            contact.Comment = SuperLogicRead(tReader, ref lineCount);

                            // Fields are moved into the places the current contact layout uses, by
                            // contact type.
                            switch ((EnumContactType)contact.ContactType)
                            {
                                case EnumContactType.Short_Contact:
                                    contact.Comment = "";
                                    break;
                                case EnumContactType.Short_Output_Contact:
                                    contact.Comment = "";
                                    break;
                                case EnumContactType.NO_Contact:
                                    // A first-scan contact gets the source "FIRST SCAN"; otherwise
                                    // the old bit address becomes the source.
                                    contact.Source = isFirstScan ? "FIRST SCAN" : contact.BitAddress;
                                    break;
                                case EnumContactType.NC_Contact:
                                    contact.Source = isFirstScan ? "FIRST SCAN" : contact.BitAddress;
                                    break;
                                case EnumContactType.Compare_Contact:
                                    string[] addressParts;
                                    // When an operand parses into at least three parts and the
                                    // second names a TMR or CNT file, it is rewritten as
                                    // type:index.AC so the compare reads that attribute.
                                    IDE.Platform.Compiler.ParsePrimitiveAddress(null, contact.Arg1, out addressParts);
                                    FileType type; //set if Timer access on CMP Component
                                    if (addressParts.Length >= 3 && Enum.TryParse(addressParts[1], true, out type))
                                    {
                                        if (type == FileType.TMR || type == FileType.CNT)
                                            contact.Arg1 = addressParts[1] + ":" + addressParts[2] + "." + FileAttribute.AC;
                                    }
                                    IDE.Platform.Compiler.ParsePrimitiveAddress(null, contact.Arg2, out addressParts);
                                    if (addressParts.Length >= 3 && Enum.TryParse(addressParts[1], true, out type))
                                    {
                                        if (type == FileType.TMR || type == FileType.CNT)
                                            contact.Arg2 = addressParts[1] + ":" + addressParts[2] + "." + FileAttribute.AC;
                                    }

                                    break;
                                case EnumContactType.Output_Contact:
                                    // The old bit address moves to Destination, since BitAddress
                                    // is cleared for every contact below.
                                    contact.Destination = contact.BitAddress;
                                    break;
                                case EnumContactType.SendMessage_Contact:
                                    // The first argument is replaced with LONProtocol.ObroVel and
                                    // any old destination is cleared.
                                    contact.Arg1 = LONProtocol.ObroVel.ToString();
                                    contact.Destination = "";
                                    break;
                                case EnumContactType.Move_Contact:
                                    {
                                        string[] moveAddressParts;
                                        IDE.Platform.Compiler.ParsePrimitiveAddress(null, contact.Source, out moveAddressParts);
                                        FileType moveType; //set if Timer access on CMP Component
                                        if (moveAddressParts.Length >= 3 && Enum.TryParse(moveAddressParts[1], true, out moveType))
                                        {
                                            if (moveType == FileType.TMR || moveType == FileType.CNT)
                                                contact.Source = moveAddressParts[1] + ":" + moveAddressParts[2] + "." + FileAttribute.AC;
                                        }
                                        IDE.Platform.Compiler.ParsePrimitiveAddress(null, contact.Destination, out moveAddressParts);
                                        if (moveAddressParts.Length >= 3 && Enum.TryParse(moveAddressParts[1], true, out moveType))
                                        {
                                            // A timer or counter destination is pointed at its PR
                                            // attribute, while a timer or counter source above is
                                            // pointed at AC.
                                            if (moveType == FileType.TMR || moveType == FileType.CNT)
                                                contact.Destination = moveAddressParts[1] + ":" + moveAddressParts[2] + "." + FileAttribute.PR;
                                        }

                                        break;
                                    }
                                case EnumContactType.TC_Contact:

                                    // Timer presets are scaled by ten; for example an old preset
                                    // of 50 becomes 500, logged as milliseconds.
                                    if (contact.TCType == (int)EnumTCType.TON || contact.TCType == (int)EnumTCType.TOF || contact.TCType == (int)EnumTCType.RTO)
                                    {
                                        logMessages.Add(new DebugLocator(CompileMsg.INFO, "Timer Contact Preset multiplied by 10 to match real time in milliseconds", contact, ladder));
                                        contact.TCPreset *= 10;
                                    }
                                    // RTO is scaled above before it becomes TON, so the converted
                                    // timer keeps the millisecond preset.
                                    if (contact.TCType == (int)EnumTCType.RTO)
                                    { //type is Retentive-Timer-ON which is not supported
                                        logMessages.Add(new DebugLocator(CompileMsg.ERROR, "Contact could not be imported. Retentive Timer not supported in TelvoTix", contact, ladder));
                                        contact.TCType = (int)EnumTCType.TON; //set the type to TON
                                    }
                                    else if (contact.TCType == (int)EnumTCType.CTD)
                                    { //type is CountDown Down which is not supported
                                        logMessages.Add(new DebugLocator(CompileMsg.ERROR, "Contact could not be imported. Down Counter not supported in TelvoTix", contact, ladder));
                                        contact.TCType = (int)EnumTCType.CTU; //set the type to CTU
                                    }

                                    break;
                                default:
                                    break;
                            }

                            // Cleared for every contact after the switch has copied it where
                            // needed.
                            contact.BitAddress = "";
                            contact.MoveMask = 0;

                            // Reading the next marker inside the try means a failure on this read
                            // also sends control to the resync loop.
                            line = SuperLogicRead(tReader, ref lineCount);


                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // The broken contact stays in the rung as a short; position 6, as far
                            // as it was read, makes it a short output contact.
                            if (contact.Position == 6)
                                contact.ContactType = (int)EnumContactType.Short_Output_Contact;
                            else
                                contact.ContactType = (int)EnumContactType.Short_Contact;

                            logMessages.Add(new DebugLocator(CompileMsg.ERROR, "An Exception occured while importing contact  -- " + ex.Message, contact, ladder));

                            // Skips lines until "RungEnd", "NewContact" or end of file; a
                            // "NewContact" line lets the outer loop start the next contact.
                            do
                            {
                                line = SuperLogicRead(tReader, ref lineCount);
                            } while (line != null && string.Compare(line, "RungEnd", true) != 0 && string.Compare(line, "NewContact", true) != 0);
                        }
                    }

                    // Contacts are kept as read, without checking the count against ContactCount.
                    rung.Contacts = contactList.ToArray();
                    rungList.Add(rung);
                }

                ladder.Rungs = rungList.ToArray();
                tReader.Dispose();
            }

            return ladder;
        }
        /// <summary>
        /// Reads one value line, joining quoted values that span lines; for example the lines "abc
        /// and def" give abcdef, with the line break not kept.
        /// </summary>
        private static string SuperLogicRead(TextReader reader, ref int lineCount)
        {
            string line = reader.ReadLine();
            lineCount++;

            // A blank line counts the same as end of file: it returns null and sets lineCount to
            // -1, which ends the rung loop.
            if (string.IsNullOrEmpty(line))
            {
                lineCount = -1;
                return null;
            }

            // Only a leading quote starts a join; a value without one is returned as read, quotes
            // and all.
            if (line[0] == '"')        //check for multiple line comments
            {
                line = line.Remove(0, 1);

                // A lone quote character leaves an empty string after the Remove, which is joined
                // with the next lines too. End of file inside a quoted value ends the join.
                while (!line.EndsWith("\"") && reader.Peek() >= 0)
                {
                    line += reader.ReadLine();
                    lineCount++;
                }

                if (line.EndsWith("\""))
                    line = line.Remove(line.Length - 1);
            }

            return line;
        }

        #region LOGGING

        public static void LogCrash(Exception e)
        {
            // Reports go to a folder under the user's documents folder, created on first use.
            string loggingPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SuperLogicProErrorLogs";

            if (!Directory.Exists(loggingPath))
                Directory.CreateDirectory(loggingPath);

            if (ActiveProject != null)
            {
                // Picks the first free number, so Name(1), Name(2) and so on keep earlier crash
                // copies.
                int index = 1;
                string path = "";
                path = loggingPath + @"\" + ActiveProject.Name + "(" + index + ")." + IDE.Platform.ProjectExtension;
                while (File.Exists(path))
                {
                    index++;
                    path = loggingPath + @"\" + ActiveProject.Name + "(" + index + ")." + IDE.Platform.ProjectExtension;
                }

                FileManager.SaveXMLText(path, FileManager.GetXMLText(ActiveProject));
            }

            // The name carries only the time of day, and FileMode.Create overwrites a report
            // written in the same second.
            string timestamp = DateTime.Now.ToString("HH-mm-sstt");
            string fullPath = loggingPath + @"\Crash_Report(" + timestamp + ").log";

            using (FileStream fs = new FileStream(fullPath, FileMode.Create))
            {
                string content = "";

                content += e.Source + " Debug File" + Environment.NewLine + "DO NOT MODIFY THIS FILE, Please email to support@plcvendor.example" + Environment.NewLine;
                content += Environment.NewLine + DateTime.Now;
                content += Environment.NewLine + GetExceptionString(e);
                content += Environment.NewLine + "Studio Version: 1.11";
                content += Environment.NewLine + "SoftPLC Version: 1.11";

                // ASCII encoding turns any non-ASCII characters in the message or stack trace into
                // question marks.
                byte[] writeBuffer = Encoding.ASCII.GetBytes(content);
                fs.Write(writeBuffer, 0, writeBuffer.Length);
                fs.Flush();
                fs.Dispose();
            }

            MessageBox.Show(e.Source + " has encountered a Fatal Error. Please send the \"TelvoTix Crash Report.log\" file to support@plcvendor.example." + "\n\nFile Location: " + fullPath, "TelvoTix Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        /// <summary>
        /// Writes the message and stack trace, then recurses into inner exceptions with two more
        /// spaces of indent per level, so a second inner exception gets four spaces.
        /// </summary>
        private static string GetExceptionString(Exception ex, string depthString = "")
        {
            string str = $"{depthString}ERROR: {ex.Message}{Environment.NewLine}";
            str += $"{depthString}STACKTRACE: {ex.StackTrace}{Environment.NewLine}";

            if (ex.InnerException != null)
                str += GetExceptionString(ex.InnerException, depthString + ("  "));

            return str;
        }

        #endregion
    }
}
