/*
 * Shows the active project as a tree in a dockable tool window and turns clicks, double-clicks,
 * renames and context-menu choices into edits of FileManager.ActiveProject.LadderLibrary. The tree
 * is rebuilt whenever a project finishes loading or saving; those events go through Invoke so the
 * rebuild runs on the window's own thread. Ladder program and subroutine nodes are found by key,
 * and their Name and Text both hold the program name, which is also the key for library lookups.
 * Every change to the library sets FileManager.SaveRequired, and changes that can affect
 * subroutine calls then rebuild the call subtrees under each ladder program. Connection and
 * compile events recolour nodes and switch the run and monitor menu items on or off.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using TelvoTix.Studio.Properties;
using WeifenLuo.WinFormsUI.Docking;
using System.Collections.Generic;
using TelvoTix.Studio.ObroVel;


namespace TelvoTix.Studio
{
    public partial class ProjectExplorer : ToolWindow
    {
        public enum ImageIdx
        {
            ProjectFile,
            FolderOpened,
            FolderClosed,
            /// <summary>
            /// The explicit 10 restarts the numbering, so the members after it take 11 onward:
            /// LadderFile is 11 and LadderLocked is 20.
            /// </summary>
            ObroVelIcon = 10,
            LadderFile,
            LadderAutoRun,
            TagDatabase,
            ScanConfig,
            CommsFileConfig,
            ObroVelOffline,
            Network,
            LadderSubroutine,
            Bullet,
            LadderLocked
        }

        /// <summary>
        /// The category nodes are built once in the constructor and kept across projects.
        /// SetActiveProject clears their children and hangs them under each new project root. Their
        /// Name is the key AddNode searches for when it looks up a parent.
        /// </summary>
        public ExplorerNode categoryNodeLadderPrograms;
        public ExplorerNode categoryNodeSubroutines;
        private ExplorerNode categoryNodeScanConfig;
        /// <summary>
        /// Re-attached under the project root on every SetActiveProject. Double-clicking it opens
        /// the tag database editor.
        /// </summary>
        private ExplorerNode categoryNodeTagDictionary;
        private ExplorerNode categoryNodeMessageFormats;

        /// <summary>
        /// Set by the constructor to the newest ProjectExplorer. Instance and the static ImageList
        /// both read it, so they need an explorer to have been built first.
        /// </summary>
        private static ProjectExplorer instance;

        public TelvoTixProjectProperties projectProperties;

        /// <summary>
        /// True when the latest mouse press was the second half of a double-click. The next
        /// BeforeExpand or BeforeCollapse reads it and then clears it.
        /// </summary>
        private bool preventExpand;
        /// <summary>
        /// Where the pointer was at the latest press. OnTreeViewBeforeExpand checks it to tell
        /// whether the press hit the expander area.
        /// </summary>
        private Point lastMousePosition;

        public static ProjectExplorer Instance
        {
            get { return instance; }
        }

        public static ImageList ImageList
        {
            get { return instance.explorerTreeView.ImageList; }
        }

        public ProjectExplorer()
        {
            // Must run first, because the tree view and menu items it creates are used by every
            // line below.
            InitializeComponent();
            instance = this;

            explorerTreeView.ImageList = new ImageList();
            // Node images are 20 by 20 pixels at 32-bit colour depth.
            explorerTreeView.ImageList.ImageSize = new Size(20, 20);
            explorerTreeView.ImageList.ColorDepth = ColorDepth.Depth32Bit;

            explorerTreeView.MouseDown += OnTreeViewMouseDown;
            explorerTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(NodeDoubleClick);
            explorerTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(NodeClick);
            explorerTreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(CheckIfEditableNode);
            explorerTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(UpdateNodeEdit);
            // Expand and collapse share one handler, so a double-click on a node cancels whichever
            // of the two the tree view would otherwise do.
            explorerTreeView.BeforeExpand += OnTreeViewBeforeExpand;
            explorerTreeView.BeforeCollapse += OnTreeViewBeforeExpand;

            // Runs whenever the ladder menu is shown or hidden, and sets up items on both ladder
            // menus for the node that is selected at that moment.
            obroVelLadderContextMenuStrip.VisibleChanged += OnNodeContextMenuVisibleChanged;

            // These handlers hang on static events of other classes, so they can be raised from
            // outside this window's thread; the project and connection handlers marshal back with
            // Invoke.
            IDE.OnPlatformChange += OnPlatformChanged;
            FileManager.OnProjectLoadEnd += OnSetActiveProject;
            FileManager.OnProjectSaveEnd += OnProjectSaveEnd;
            Compiler.OnCompileEnd += OnCompileEnd;
            ConnectionManager.OnConnect += OnPLCConnect;
            ConnectionManager.OnDisconnect += OnDisconnect;
            ConnectionManager.OnRunningLaddersUpdated += OnPLCRunningLaddersUpdated;


            // Categories start with no parent; SetActiveProject attaches them under the project
            // root.
            categoryNodeLadderPrograms = new ExplorerNode("superlogic_folder_closed", Resources.ClosedFolder, null);
            categoryNodeLadderPrograms.Name = categoryNodeLadderPrograms.Text = "Ladder Programs";

            categoryNodeSubroutines = new ExplorerNode("superlogic_folder_closed", Resources.ClosedFolder, null);
            categoryNodeSubroutines.Name = categoryNodeSubroutines.Text = "Subroutine Templates";
            // Only the subroutine category gets the Add New and Import menu here.
            categoryNodeSubroutines.ContextMenuStrip = projectContextMenuStrip;

            categoryNodeTagDictionary = new ExplorerNode("superlogic_tag", Resources.tag, null);
            categoryNodeTagDictionary.Name = categoryNodeTagDictionary.Text = "Tag Dictionary";
            categoryNodeTagDictionary.OnDoubleClick += OnTagDatabaseNodeDoubleClick;

            categoryNodeScanConfig = new ExplorerNode("", null, null);
            categoryNodeScanConfig.Name = categoryNodeScanConfig.Text = "Scanner Configuration";
            categoryNodeScanConfig.OnDoubleClick += OnScanConfigNodeDoubleClick;

            categoryNodeMessageFormats = new ExplorerNode("", null, null);
            categoryNodeMessageFormats.Name = categoryNodeMessageFormats.Text = "Comms File Configuration";

            // Run and monitor stay disabled until OnPLCConnect reports a successful connection.
            pLCRunToolStripMenuItem.Enabled = startMonitorToolStripMenuItem.Enabled = false;

            // Works with the composited style set in CreateParams to cut flicker while the tree
            // repaints.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Adds one extended style to whatever the base window asks for and leaves every other flag
        /// unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;    // Turn on WS_EX_COMPOSITED 
                return cp;
            }
        }

        private void OnPlatformChanged(Platform platform)
        {
            
        }

        /// <summary>
        /// Returns early on a disposed window, because Invoke on a disposed control throws. Invoke
        /// runs the rebuild on the UI thread and waits for it. A null project leaves the current
        /// tree as it is, and the log messages are not used.
        /// </summary>
        private void OnSetActiveProject(TelvoTix_Project project, List<DebugLocator> logMessages)
        {
            if (IsDisposed)
                return;

            Invoke(new Action(() =>
            {
                if (project != null)
                    SetActiveProject(project);
            }));
        }

        /// <summary>
        /// Rebuilds the tree from the active project after every save, whatever the result.
        /// </summary>
        void OnProjectSaveEnd(bool result, List<DebugLocator> logMessages)
        {
            OnSetActiveProject(FileManager.ActiveProject, logMessages);
        }

        /// <summary>
        /// Searches the whole tree for nodes keyed by nodeName and recolours only the first match.
        /// When nothing matches, nothing changes.
        /// </summary>
        public void ChangeNodeColor(string nodeName, Color color)
        {
            TreeNode[] foundNodes = explorerTreeView.Nodes.Find(nodeName, true);
            if (foundNodes != null && foundNodes.Length > 0)
                foundNodes[0].ForeColor = color;
        }

        /// <summary>
        /// Keeps the tree view's mirroring in step with the window's right-to-left layout setting.
        /// </summary>
        protected override void OnRightToLeftLayoutChanged(EventArgs e)
        {
            explorerTreeView.RightToLeftLayout = RightToLeftLayout;
        }

        private void subroutineContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts from a known state each time: every ladder-menu item is enabled and visible, and
        /// the monitor item defaults to start, with Tag true. The rest then adjusts items for the
        /// selected node.
        /// </summary>
        private void OnNodeContextMenuVisibleChanged(object sender, EventArgs e)
        {
            foreach (ToolStripItem t in obroVelLadderContextMenuStrip.Items)
                t.Enabled = t.Visible = true;

            startMonitorToolStripMenuItem.Text = "Start Monitoring";
            startMonitorToolStripMenuItem.Tag = true;

            // While disconnected, the Soft PLC and Device submenus are disabled after the reset
            // above has enabled them.
            if (!IDE.Platform.ConnectionManager.Connected)
                softPLCToolStripMenuItem.Enabled = toolStripMenuItem5.Enabled = false;


            // For a ladder program node, the autorun label and Tag are set from the program's
            // current AutoRun. Tag holds the value that autorunToolStripMenuItem_Click will write,
            // so a program that already autoruns gets "Disable Autorun" and false.
            if (explorerTreeView?.SelectedNode?.Parent == categoryNodeLadderPrograms)
            {
                XMLLadderProgram ladder = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
                if (ladder.AutoRun)
                {
                    autorunToolStripMenuItem.Text = "Disable Autorun";
                    autorunToolStripMenuItem.Tag = false;
                }
                else
                {
                    autorunToolStripMenuItem.Text = "Enable Autorun";
                    autorunToolStripMenuItem.Tag = true;
                }

                // If an editor for this program is open in Monitoring mode, the item offers to
                // stop instead, and its Tag becomes false so startMonitorToolStripMenuItem_Click
                // passes false.
                if (LadderEditor.DisplayedDocuments.ContainsKey(ladder.ProgramName) && LadderEditor.DisplayedDocuments[ladder.ProgramName].EditMode == EditMode.Monitoring)
                {
                    startMonitorToolStripMenuItem.Text = "Stop Monitoring";
                    startMonitorToolStripMenuItem.Tag = false;
                }
            }
            else if (explorerTreeView?.SelectedNode?.Parent == categoryNodeSubroutines)
            {
                foreach (ToolStripItem obroVelLadderContextMenuItem in obroVelLadderContextMenuStrip.Items)
                    obroVelLadderContextMenuItem.Enabled = false;
                deleteToolStripMenuItem.Enabled = true;
                copyToolStripMenuItem.Enabled = true;
                viewCrossRefToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// The time and area of the previous press. With these the tree can spot the second press
        /// of a double-click before the tree view acts on it.
        /// </summary>
        private DateTime lastMouseDown = DateTime.Now;
        private Rectangle doubleClickBound = Rectangle.Empty;

        /// <summary>
        /// Compares this press with the previous one. If it comes within the system double-click
        /// time and falls inside a DoubleClickSize box centred on the previous press, preventExpand
        /// is set. With a 4 by 4 box and a press at (100, 50), the box runs from (98, 48), so a
        /// second press at (101, 51) inside the time counts.
        /// </summary>
        private void OnTreeViewMouseDown(object sender, MouseEventArgs e)
        {
            int tmDif = (int)(DateTime.Now.Subtract(lastMouseDown)).TotalMilliseconds;
            preventExpand = tmDif < SystemInformation.DoubleClickTime && doubleClickBound.Contains(e.Location);

            lastMouseDown = DateTime.Now;
            doubleClickBound = new Rectangle(e.Location - new Size(SystemInformation.DoubleClickSize.Width / 2, SystemInformation.DoubleClickSize.Height / 2), SystemInformation.DoubleClickSize);

            lastMousePosition = e.Location;

            // A right-click selects the node under the pointer before its context menu opens, so
            // the menu is set up for that node.
            TreeNode pointedNode = explorerTreeView.GetNodeAt(e.Location);
            if (e.Button == MouseButtons.Right && pointedNode != null)
                explorerTreeView.SelectedNode = pointedNode;

            // A left double press on a subroutine node opens its editor straight from the
            // mouse-down, using e.Clicks.
            if (e.Button == MouseButtons.Left && explorerTreeView.SelectedNode != null &&
                explorerTreeView.SelectedNode.Parent == categoryNodeSubroutines && e.Clicks >= 2)
            {
                OnSubroutineNodeDoubleClick();
            }
        }

        /// <summary>
        /// Set by OnTreeViewBeforeExpand when the press was on the expander area. NodeDoubleClick
        /// reads and clears it, so double-clicking the plus or minus toggles the node without
        /// opening its editor.
        /// </summary>
        bool stopNodeAction;

        /// <summary>
        /// Cancels the expand or collapse when the press was the second of a double-click. A press
        /// inside the 15 by 20 box that starts 40 pixels left of the selected node's bounds is
        /// treated as a click on the expander: it is always allowed and sets stopNodeAction. With
        /// bounds at (60, 22), that box covers x 20 to 34 and y 22 to 41.
        /// </summary>
        private void OnTreeViewBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            stopNodeAction = false;
            e.Cancel = preventExpand;

            if (explorerTreeView.SelectedNode != null)
            {
                Rectangle r = new Rectangle(new Point(0, 0), new Size(15, 20));
                r.Location = explorerTreeView.SelectedNode.Bounds.Location - new Size(40, 0);

                if (r.Contains(lastMousePosition))
                {
                    e.Cancel = false;
                    stopNodeAction = true;
                }
            }

            // Cleared so that one double-click affects only the next expand or collapse event.
            preventExpand = false;
        }

        /// <summary>
        /// Handles single clicks. With no active project, nothing happens.
        /// </summary>
        private void NodeClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Node == null)
                    return;
                if (FileManager.ActiveProject == null)
                    return;

                // The project root, at level 0, shows the project's properties in the property
                // window.
                if (e.Node.Level == 0)
                    PropertyWindow.Instance.SetSelectedObject(projectProperties, true);

                // A click on a ladder program looks up the program by the node's Text and makes it
                // MainForm's selected program.
                if (e.Node.Parent == categoryNodeLadderPrograms)
                {
                    XMLLadderProgram ladder = (FileManager.ActiveProject.LadderLibrary[e.Node.Text]);
                    if (ladder != null)
                    {
                        MainForm.Instance.SelectedLadderProgram = ladder;
                    }
                }

                ExplorerNode node = e.Node as ExplorerNode;
                if (node == null)
                    return;
                // The ExplorerNode then runs its own click handling. Any exception in this handler
                // is written to the console and does not leave it.
                node.Click(e);

                if (e.Button == MouseButtons.Right)
                    explorerTreeView.SelectedNode = e.Node;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            
        }

        /// <summary>
        /// Handles double-clicks. Nodes that AddNode set up carry an Action in Tag, and that Action
        /// opens their editor.
        /// </summary>
        private void NodeDoubleClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Node == null)
                    return;

                Action action = e.Node.Tag as Action;
                if (action != null)
                {
                    // A double-click that landed on the expander skips the Action and also the
                    // rest of this handler, and clears the flag. Nodes without an Action leave the
                    // flag as it is.
                    if (stopNodeAction)
                    {
                        stopNodeAction = false;
                        return;
                    }
                    else
                        action();
                }

                if (e.Node.Parent == categoryNodeLadderPrograms)
                {
                    XMLLadderProgram ladder = (FileManager.ActiveProject.LadderLibrary[e.Node.Text]);
                    if (ladder != null)
                    {
                        MainForm.Instance.SelectedLadderProgram = ladder;
                    }
                }

                // After the Action, ladder selection and the ExplorerNode's own double-click
                // handler run as well. Exceptions go to the console.
                ExplorerNode node = e.Node as ExplorerNode;
                if (node == null)
                    return;

                node.DoubleClick(e);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }


        /// <summary>
        /// Opens the editor for the selected node, looking the program up by the node's Text.
        /// </summary>
        private void OnLadderNodeDoubleClick()
        {
            LadderEditor.GetLadderEditor(FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text], true);
        }

        private void OnSubroutineNodeDoubleClick()
        {
            LadderEditor.GetLadderEditor(FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text], true);
        }

        /// <summary>
        /// Double-clicking a subroutine-call bullet goes to the subroutine monitor handler, with no
        /// sender and no event arguments.
        /// </summary>
        private void OnSubCallNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            subroutineMonitorToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Keeps at most one scan configuration editor: it opens a new docked document when none
        /// exists, and otherwise shows the existing one again.
        /// </summary>
        private void OnScanConfigNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (ScanConfigEditor.Instance == null)
                new ScanConfigEditor(FileManager.ActiveProject).Show(MainForm.Instance.dockPanel, DockState.Document);
            else
                ScanConfigEditor.Instance.Show(MainForm.Instance.dockPanel);
        }

        /// <summary>
        /// Shows the tag editor already registered in DisplayedTagEditors if there is one.
        /// Otherwise it opens a new one over the active project's tag list as a docked document.
        /// </summary>
        private void OnTagDatabaseNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!TagDatabaseEditor.DisplayedTagEditors.ContainsKey(""))
                new TagDatabaseEditor(FileManager.ActiveProject.TagDB.TagList).Show(MainForm.Instance.dockPanel, DockState.Document);
            else
                TagDatabaseEditor.DisplayedTagEditors[""].Show(MainForm.Instance.dockPanel);
        }

        /// <summary>
        /// Uses the same single-instance pattern for the message format editor.
        /// </summary>
        private void OnCommsFileNodeDoubleClick()
        {
            if (MessageFormatEditor.Instance == null)
                new MessageFormatEditor().Show(MainForm.Instance.dockPanel, DockState.Document);
            else
                MessageFormatEditor.Instance.Show(MainForm.Instance.dockPanel);
        }

        /// <summary>
        /// Runs before a label edit starts. An ExplorerNode that does not allow renaming ends the
        /// edit at once without keeping a new label. Nodes that are not ExplorerNodes remain
        /// editable.
        /// </summary>
        private void CheckIfEditableNode(object sender, NodeLabelEditEventArgs e)
        {
            ExplorerNode node = e.Node as ExplorerNode;
            if (node == null)
                return;
            if (!node.EnableRename)
            {
                node.EndEdit(false);
            }
        }

        /// <summary>
        /// Runs after a label edit. The tree view reports a null Label when the user leaves the
        /// text unchanged, and both null and empty labels are cancelled.
        /// </summary>
        private void UpdateNodeEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
                return;
            }


            if (explorerTreeView.SelectedNode == null)
                return;

            // The compiler returns an error message for a name it does not allow; the edit is then
            // cancelled and the message shown.
            string result = IDE.Platform.Compiler.CheckValidName(e.Label);

            if (!string.IsNullOrEmpty(result))
            {
                MessageBox.Show(result);
                e.CancelEdit = true;
                explorerTreeView.SelectedNode.EndEdit(true);
                return;
            }

            // An ExplorerNode handles its own rename through LabelChange, so the rest of this
            // method runs only for nodes of other types.
            ExplorerNode node = e.Node as ExplorerNode;
            if (node != null)
            {
                node.LabelChange(e);
                return;
            }



            // At this point the node's Text still holds the old name, because the tree view
            // applies the new label only after this event. The library lookups below therefore
            // find the program under its old name.
            explorerTreeView.SelectedNode.EndEdit(false);
            XMLLadderProgram ladderProgram = null;
            if (explorerTreeView.SelectedNode.Parent == categoryNodeLadderPrograms)
            {
                ladderProgram = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
            }
            else if (explorerTreeView.SelectedNode.Parent == categoryNodeSubroutines)
            {
                ladderProgram = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
            }

            if (ladderProgram != null)
            {
                // The program takes the new name. Any editor open under the old node Name is
                // closed and reopened, so the editor's key follows the rename.
                ladderProgram.ProgramName = e.Label;
                if (LadderEditor.DisplayedDocuments.Keys.Contains(explorerTreeView.SelectedNode.Name))
                {
                    LadderEditor.DisplayedDocuments[explorerTreeView.SelectedNode.Name].Close();
                    new LadderEditor(ladderProgram, false).Show(MainForm.Instance.dockPanel, DockState.Document);
                }
            }

            // The node's Name is changed to the new label so that later key lookups find it. Every
            // ladder program's call subtree is then rebuilt, because those subtrees use subroutine
            // names.
            explorerTreeView.SelectedNode.Name = e.Label;
            FileManager.SaveRequired = true;

            foreach (XMLLadderProgram prog in FileManager.ActiveProject.LadderLibrary.Programs)
                UpdateLadderSubroutineNodes(prog);
        }

        /// <summary>
        /// Finds the parent anywhere in the tree by its Name. If the parent is missing, the node is
        /// not added and nothing is reported.
        /// </summary>
        public void AddNode(string parentNodeKey, ExplorerNode treeNode)
        {
            TreeNode[] foundNodes = explorerTreeView.Nodes.Find(parentNodeKey, true);
            if (foundNodes == null || foundNodes.Length == 0)
                return;

            TreeNode node = foundNodes[0];
            // A child with the same Name is removed first, so adding a node again replaces the old
            // one instead of duplicating it.
            var existingNodes = node.Nodes.Find(treeNode.Name, true);
            if (existingNodes != null && existingNodes.Length >= 1)
                node.Nodes.RemoveByKey(treeNode.Name);



            // Inserts in case-insensitive alphabetical order. The loop scans from the last sibling
            // back and inserts after the first one whose Text sorts at or before the new Text. For
            // example, with "Alpha", "Delta" and "Zulu", the node "beta" goes after "Alpha", at
            // position 1. A name that sorts before every sibling stays at 0, and equal names go
            // after the ones already there.
            int nodeCnt = node.Nodes.Count;
            int addPos = 0;

            for (int i = nodeCnt - 1; i >= 0; i--)
            {
                string text = node.Nodes[i].Text;
                if (string.Compare(treeNode.Text, text, true) >= 0)
                {
                    addPos = i + 1; break;
                }
            }

            node.Nodes.Insert(addPos, treeNode);

            node.Expand();

            // Ladder program nodes must arrive with their XMLLadderProgram in Tag. The program's
            // OnAutoRun callback is pointed at this window, and the label is drawn bold when the
            // program autoruns.
            if (node == categoryNodeLadderPrograms)
            {
                var xProgram = treeNode.Tag as XMLLadderProgram;
                xProgram.OnAutoRun = OnXMLLadderProgramAutorunChanged;
                treeNode.ContextMenuStrip = obroVelLadderContextMenuStrip;
                FontStyle style = (xProgram.AutoRun) ? (FontStyle.Bold) : (FontStyle.Regular);
                treeNode.NodeFont = new Font(explorerTreeView.Font, style);
                // Assigning Text again makes the tree lay the label out again in the new font.
                treeNode.Text = treeNode.Text;
                // The program in Tag is replaced by the Action that opens the editor. After this,
                // code reaches the program only through the node's name.
                treeNode.Tag = new Action(OnLadderNodeDoubleClick);
            }
            else if (node == categoryNodeSubroutines)
            {
                // Subroutine nodes get the subroutine menu and their own open-editor Action in
                // place of whatever Tag they arrived with.
                treeNode.ContextMenuStrip = subroutineContextMenuStrip;
                treeNode.Tag = new Action(OnSubroutineNodeDoubleClick);
            }

            treeNode.Refresh(true);
        }


        /// <summary>
        /// Works only while a category node is selected; any other selection does nothing. The
        /// category decides whether the typed name becomes a subroutine or a ladder program, and
        /// Cancel adds nothing.
        /// </summary>
        private void addNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isSubroutine = false;

            if (explorerTreeView.SelectedNode == categoryNodeLadderPrograms)
            {
                isSubroutine = false;
            }
            else if (explorerTreeView.SelectedNode == categoryNodeSubroutines)
            {
                isSubroutine = true;
            }
            else 
                return;

            using (InputTextBoxForm form = new InputTextBoxForm("<new ladder document>", "Add New " + ((isSubroutine) ? ("Subroutine") : ("Ladder Program")), null))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (isSubroutine)
                    {
                        OnAddNewSubroutine(form.InputText);
                    }
                    else
                    {
                        OnAddNewLadderProgram(form.InputText);
                    }
                }

                form.Dispose();
            }

        }
        /// <summary>
        /// Returns false as an object when the name is refused and true when the subroutine is
        /// added. Any name already in the library is rejected, whatever kind of program holds it.
        /// </summary>
        private object OnAddNewSubroutine(string fileName)
        {
            string result = IDE.Platform.Compiler.CheckValidName(fileName);

            if (!string.IsNullOrEmpty(result))
            {
                MessageBox.Show(result);
                return false;
            }

            if (FileManager.ActiveProject.LadderLibrary[fileName] != null)
            {
                MessageBox.Show("Ladder Name already exists as a Ladder Program");
                return false;
            }

            if (FileManager.ActiveProject.LadderLibrary[fileName] != null)
            {
                if (MessageBox.Show("A Ladder Subroutine of the same name already exists. Overwrite with new?", "Ladder Subroutine Already Exists", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    if (LadderEditor.DisplayedDocuments.Keys.Contains(fileName))
                    {
                        LadderEditor.DisplayedDocuments[fileName].Close();
                    }
                }
                else return false;
            }

            // Passing true builds the editor's program as a subroutine; OnAddNewLadderProgram
            // passes false. The program goes into the library, and its node into the subroutine
            // category, before the editor is shown.
            LadderEditor ed = new LadderEditor(fileName, true);
            ExplorerNode node = new ExplorerNode("superlogic_ladder_subroutine", Resources.LadderFile__Subroutine_, null);
            node.Name = fileName;
            node.Text = fileName;

            node.Tag = ed.ladderProgramFile;
            node.EnableRename = true;
            FileManager.ActiveProject.LadderLibrary.AddLadderProgram(ed.ladderProgramFile);
            FileManager.SaveRequired = true;

            Instance.AddNode(categoryNodeSubroutines.Name, node);
            ed.Show(MainForm.Instance.dockPanel, DockState.Document);

            return true;
        }


        /// <summary>
        /// Mirrors OnAddNewSubroutine for ladder programs. The node's Tag holds the new program,
        /// because AddNode reads it from there for this category.
        /// </summary>
        private object OnAddNewLadderProgram(string fileName)
        {
            string result = IDE.Platform.Compiler.CheckValidName(fileName);

            if (!string.IsNullOrEmpty(result))
            {
                MessageBox.Show(result);
                return false;
            }

            if (FileManager.ActiveProject.LadderLibrary[fileName] != null)
            {
                MessageBox.Show("Ladder Name already exists as a Subroutine");
                return false;
            }


            if (FileManager.ActiveProject.LadderLibrary[fileName] != null)
            {
                if (MessageBox.Show("A Ladder Program of the same name already exists. Overwrite with new?", "Ladder Program Already Exists", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    if (LadderEditor.DisplayedDocuments.Keys.Contains(fileName))
                    {
                        LadderEditor.DisplayedDocuments[fileName].Close();
                    }
                }
                else return false;
            }

            LadderEditor ed = new LadderEditor(fileName, false);
            ExplorerNode node = new ExplorerNode("superlogic_ladder_program", Resources.LadderFile, null);
            node.Name = fileName;
            node.Text = fileName;

            node.Tag = ed.ladderProgramFile;
            node.EnableRename = true;
            FileManager.ActiveProject.LadderLibrary.AddLadderProgram(ed.ladderProgramFile);
            FileManager.SaveRequired = true;

            Instance.AddNode(categoryNodeLadderPrograms.Name, node);
            ed.Show(MainForm.Instance.dockPanel, DockState.Document);

            return true;
        }
        /// <summary>
        /// An empty file name means the dialog was cancelled. The file's extension, compared
        /// case-insensitively, picks the import path, and any other extension does nothing.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = "";
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = FileManager.ImportFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = dialog.FileName;
                }

                dialog.Dispose();
            }

            if (string.IsNullOrEmpty(fileName))
                return;

            string ext = System.IO.Path.GetExtension(fileName);
            // A whole project file is loaded and handed to an ImportWindow floating on the dock
            // panel. Loading failures are reported to the user.
            if (string.Compare(ext, "." + IDE.Platform.ProjectExtension, true) == 0)
            {
                Exception exception = new Exception();
                TelvoTix_Project project = FileManager.LoadXMLFile(fileName, ref exception);
                if (project == null)
                {
                    IDE.NotifyUser(NotifyType.ERROR_MISC, "Could not load project");
                    return;
                }
                var importWindow = new ImportWindow(project);

                importWindow.Show(MainForm.Instance.dockPanel, DockState.Float);
            }
            else if (string.Compare(ext, FileManager.SUPER_LOGIC_EXT, true) == 0)
            {
                List<DebugLocator> logMessages = new List<DebugLocator>();
                XMLLadderProgram loadedProgram = FileManager.LoadLegacyLadder(fileName, logMessages);
                if (loadedProgram == null)
                {
                    IDE.NotifyUser(NotifyType.ERROR_MISC, "Could not import SuperLogic project");
                    return;
                }

                ExplorerNode node;
                ExplorerNode category;

                if (explorerTreeView.SelectedNode == categoryNodeSubroutines)
                {
                    loadedProgram.IsSubroutine = true;
                    if (FileManager.ActiveProject.LadderLibrary[loadedProgram.ProgramName] != null)
                    {
                        if (MessageBox.Show("A Subroutine with the same name already exists on the Active Project. Overwrite with imported subroutine?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return;
                        else
                            FileManager.ActiveProject.LadderLibrary.RemoveLadderProgram(loadedProgram.ProgramName);
                    }

                    FileManager.ActiveProject.LadderLibrary.AddLadderProgram(loadedProgram);

                    node = new ExplorerNode("superlogic_ladder_subroutine", Resources.LadderFile__Subroutine_, null);
                    category = categoryNodeSubroutines;
                }
                else
                {
                    if (FileManager.ActiveProject.LadderLibrary[loadedProgram.ProgramName] != null)
                    {
                        if (MessageBox.Show("A Ladder Program with the same name already exists on the Active Project. Overwrite with imported Ladder Program?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return;
                        else
                            FileManager.ActiveProject.LadderLibrary.RemoveLadderProgram(loadedProgram.ProgramName);
                    }

                    FileManager.ActiveProject.LadderLibrary.AddLadderProgram(loadedProgram);

                    node = new ExplorerNode("superlogic_ladder_program", Resources.LadderFile, null);
                    category = categoryNodeLadderPrograms;
                }
                // The node keys and text come from the loaded program's own name, not from the
                // file name.
                FileManager.SaveRequired = true;
                
                node.Name = node.Text = loadedProgram.ProgramName;
                node.Tag = loadedProgram;
                node.EnableRename = true;
                AddNode(category.Name, node);

                // Conversion messages, if any, open in a floating ImportWindow. Either way the
                // imported ladder is then opened in an editor.
                if (logMessages != null && logMessages.Count > 0)
                {
                    var importWindow = new ImportWindow(logMessages, loadedProgram.ProgramName);

                    importWindow.Show(MainForm.Instance.dockPanel, DockState.Float);
                }

                LadderEditor.GetLadderEditor(loadedProgram, true);
            }
        }
        /// <summary>
        /// Works only on a ladder program or subroutine node. The copy is numbered against names of
        /// its own kind only.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView.SelectedNode == null)
                return;
            bool isSubroutine;
            if (explorerTreeView.SelectedNode.Parent == categoryNodeLadderPrograms)
            {
                isSubroutine = false;
            }
            else if (explorerTreeView.SelectedNode.Parent == categoryNodeSubroutines)
            {
                isSubroutine = true;
            }
            else
            {
                return;
            }
            XMLLadderProgram[] list =    (isSubroutine) ? (FileManager.ActiveProject.LadderLibrary.Subroutines) : (FileManager.ActiveProject.LadderLibrary.Programs);
            XMLLadderProgram copy = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text].Copy();

            // A copy of a copy drops its "(CopyN)" suffix first, so copying "Main(Copy1)" is
            // numbered like copying "Main".
            int lastIdxOfCopy = copy.ProgramName.LastIndexOf("(Copy");
            // The base must be non-empty, so a program named just "(Copy1)" keeps its whole name
            // as the base.
            if (lastIdxOfCopy > 0 && copy.ProgramName.Last() == ')')
            {
                copy.ProgramName = copy.ProgramName.Remove(lastIdxOfCopy);
            }

            int copyIdx = 1;
            // copyIdx grows while a "(CopyN)" name already exists, compared case-insensitively.
            // For example, with "Main(Copy1)" present the new name is "Main(Copy2)".
            while (list.Any(prog => string.Compare(prog.ProgramName, copy.ProgramName + "(Copy" + copyIdx + ")", true) == 0))
                copyIdx++;



            copy.ProgramName += "(Copy" + copyIdx + ")";
            // The node is added before the library entry exists; AddNode reads the copy from Tag
            // for ladder programs.
            ExplorerNode node =null;
            if (isSubroutine)
            {
                node = new ExplorerNode("superlogic_ladder_subroutine", Resources.LadderFile__Subroutine_, null);

            }
            else
            {
                node = new ExplorerNode("superlogic_ladder_program", Resources.LadderFile, null);
            }
            node.Name = copy.ProgramName;
            node.Text = copy.ProgramName;

            node.Tag = copy;
            node.EnableRename = true;
            Instance.AddNode((isSubroutine) ? (categoryNodeSubroutines.Name) : (categoryNodeLadderPrograms.Name), node);
            FileManager.ActiveProject.LadderLibrary.AddLadderProgram(copy);
            FileManager.SaveRequired = true;

            foreach (XMLLadderProgram prog in FileManager.ActiveProject.LadderLibrary.Programs)
                UpdateLadderSubroutineNodes(prog);
        }

        /// <summary>
        /// Asks for confirmation first; No leaves everything in place.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView.SelectedNode == null)
                return;
            DialogResult res = MessageBox.Show("Permanently delete this file?", "Delete " + explorerTreeView.SelectedNode.Text + "?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (res == DialogResult.Yes) { }
            else if (res == DialogResult.No)
            {
                return;
            }
            // Ladder program and subroutine children are removed from the library and the tree;
            // nothing is removed when a category itself is selected.
            if (explorerTreeView.SelectedNode.Parent == categoryNodeLadderPrograms)
            {
                // Ladder programs are removed from the library by name. Subroutines are removed
                // through RemoveSubroutine using the program object itself.
                FileManager.ActiveProject.LadderLibrary.RemoveLadderProgram(explorerTreeView.SelectedNode.Text);
                FileManager.SaveRequired = true;
                explorerTreeView.SelectedNode.Remove();
            }
            else if (explorerTreeView?.SelectedNode?.Parent == categoryNodeSubroutines)
            {
                XMLLadderProgram program = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
                FileManager.ActiveProject.LadderLibrary.RemoveSubroutine(program);
                FileManager.SaveRequired = true;
                explorerTreeView.SelectedNode.Remove();
            }


            // Runs after the tree node has been removed, so calls to a deleted subroutine no
            // longer find a node to clone and drop out of every program's call subtree.
            foreach (XMLLadderProgram prog in FileManager.ActiveProject.LadderLibrary.Programs)
                UpdateLadderSubroutineNodes(prog);
        }

        /// <summary>
        /// Keeps one interlock layout editor per program name: it shows an open one again, or opens
        /// a new docked document.
        /// </summary>
        private void interlockViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XMLLadderProgram ladder = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
            if (InterlockLayoutEditor.DisplayedDocuments.ContainsKey(ladder.ProgramName))
                InterlockLayoutEditor.DisplayedDocuments[ladder.ProgramName].Show(MainForm.Instance.dockPanel);
            else new InterlockLayoutEditor(ladder).Show(MainForm.Instance.dockPanel, DockState.Document);
        }

        /// <summary>
        /// Shared by the cross-reference items on all three node menus; none of them passes a
        /// specific program.
        /// </summary>
        private void viewCrossRefToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CrossRefWindow.GetCrossRefWindow(null, true);
        }

        /// <summary>
        /// Compiles the selected program together with its project through the current platform.
        /// The result comes back through OnCompileEnd.
        /// </summary>
        private void compileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView?.SelectedNode == null)
                return;
            XMLLadderProgram ladder = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
            IDE.Platform.Compile(FileManager.ActiveProject, ladder);
        }

        /// <summary>
        /// Relies on the menu having been opened on a ladder program first, so that Tag holds the
        /// bool that OnNodeContextMenuVisibleChanged placed there.
        /// </summary>
        private void autorunToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView.SelectedNode == null)
                return;

            XMLLadderProgram ladder = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
            ladder.AutoRun = (bool)autorunToolStripMenuItem.Tag;
        }

        /// <summary>
        /// Asks the connected controller to run the program with the selected node's name.
        /// </summary>
        private void pLCRunToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView.SelectedNode == null)
                return;
            XMLLadderProgram ladder = FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text];
            IDE.Platform.ConnectionManager.RunProgram(ladder.ProgramName);
        }

        /// <summary>
        /// Opens or finds the program's editor first, then starts monitoring when Tag is true and
        /// stops it when Tag is false.
        /// </summary>
        private void startMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView.SelectedNode == null)
                return;
            LadderEditor editor = LadderEditor.GetLadderEditor(FileManager.ActiveProject.LadderLibrary[explorerTreeView.SelectedNode.Text], true);

            IDE.Platform.ConnectionManager.MonitorProgram(editor.ladderProgramFile.ProgramName, (bool)startMonitorToolStripMenuItem.Tag);
        }

        private void lockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView.SelectedNode == null)
                return;

            if (sender != lockToolStripMenuItem)
                return;
        }

        private void statusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explorerTreeView.SelectedNode == null)
                return;

            IDE.Platform.GetStatusView(null , "", true);
        }


        private void subroutineMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void subroutineStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the whole tree for project. A null project returns after the tree has been
        /// cleared and before any categories are attached.
        /// </summary>
        public void SetActiveProject(TelvoTix_Project project)
        {
            PerformanceCounter counter = new PerformanceCounter();
            counter.Start();

            categoryNodeLadderPrograms.Nodes.Clear();
            categoryNodeSubroutines.Nodes.Clear();
            explorerTreeView.Nodes.Clear();

            // The root that the later lines reach as explorerTreeView.Nodes[0].
            ExplorerNode projectNode = new ExplorerNode("superlogic_project", Resources.LOGIC2, explorerTreeView);

            if (project == null)
                return;

            projectProperties = new TelvoTixProjectProperties(project);
            // An unnamed project shows a default title in italics. The root's Name gets a "*"
            // prefix, while its Text has none.
            string name = "*New TelvoTix Project";

            if (!string.IsNullOrEmpty(project.Name))
                name = project.Name;
            else
                projectNode.NodeFont = new Font(Font, FontStyle.Italic);

            projectNode.Name = "*" + name;
            projectNode.Text = name;

            categoryNodeLadderPrograms.SetParent(explorerTreeView.Nodes[0]);
            categoryNodeSubroutines.SetParent(explorerTreeView.Nodes[0]);

            try
            {
                // Subroutines are added before programs because UpdateLadderSubroutineNodes clones
                // subroutine nodes from their category, and calls to subroutines not yet listed
                // would be left out. Subroutines are also set to not autorun.
                if (project.LadderLibrary.Subroutines.Length > 0)
                {
                    foreach (XMLLadderProgram sub in project.LadderLibrary.Subroutines)
                    {
                        ExplorerNode node = new ExplorerNode("superlogic_ladder_subroutine", Resources.LadderFile__Subroutine_, null);
                        node.Name = node.Text = sub.ProgramName;
                        node.Tag = sub;
                        node.EnableRename = true;
                        AddNode(categoryNodeSubroutines.Name, node);

                        sub.AutoRun = false;
                    }
                }

                if (project.LadderLibrary.Programs.Length > 0)
                {

                    foreach (XMLLadderProgram prog in project.LadderLibrary.Programs)
                    {
                        ExplorerNode node = new ExplorerNode("superlogic_ladder_program", Resources.LadderFile, null);
                        node.Name = node.Text = prog.ProgramName;

                        node.Tag = prog;
                        node.EnableRename = true;
                        AddNode(categoryNodeLadderPrograms.Name, node);

                        UpdateLadderSubroutineNodes(prog);
                    }
                }

            }
            catch
            {

            }

            



            categoryNodeTagDictionary.SetParent(explorerTreeView.Nodes[0]);


            DeviceDatabaseNode databaseNode = new DeviceDatabaseNode("obrovel_device_database", Resources.Device_Database, explorerTreeView.Nodes[0]);
            databaseNode.Name = databaseNode.Text = "Barcode Database";


            // The tree opens fully expanded, and renaming by label edit is turned on only once a
            // project is shown.
            explorerTreeView.ExpandAll();
            explorerTreeView.LabelEdit = true;

            counter.Stop();
        }

        /// <summary>
        /// Rebuilds the subroutine calls shown under one ladder program node. Programs that are not
        /// under the Ladder Programs category are skipped.
        /// </summary>
        internal void UpdateLadderSubroutineNodes(XMLLadderProgram ladderProgram)
        {
            if (!categoryNodeLadderPrograms.Nodes.ContainsKey(ladderProgram.ProgramName))
                return;

            TreeNode node = categoryNodeLadderPrograms.Nodes[ladderProgram.ProgramName];
            node.Nodes.Clear();

            // Only enabled subroutine-call contacts on enabled rungs count. Their Arg1 must hold a
            // tag and a subroutine name separated by a newline, and anything after the second part
            // is ignored. For example, "Pump1\nFillTank" adds a "FillTank" child with a "Pump1"
            // bullet under it.
            foreach (XMLRung r in ladderProgram.Rungs)
            {
                if (!r.Enabled)
                    continue;
                foreach (XMLContact c in r.Contacts)
                {
                    if (!c.Enabled)
                        continue;
                    if (c.ContactType != (byte)EnumContactType.SubroutineCall_Contact)
                        continue;
                    if (!c.Arg1.Contains('\n'))
                        continue;

                    string tag = c.Arg1.Split('\n')[0];
                    string subRoutineName = c.Arg1.Split('\n')[1];
                    if (string.IsNullOrEmpty(tag) || string.IsNullOrEmpty(subRoutineName))
                        continue;

                    // Calls to a subroutine that has no node in the subroutine category are
                    // skipped.
                    TreeNode subNode = categoryNodeSubroutines.Nodes[subRoutineName];
                    if (subNode == null)
                        continue;
                    // The child is a clone of the subroutine's node with no context menu. Several
                    // calls to the same subroutine share one child, and a tag that appears twice
                    // gets only one bullet.
                    subNode = ((TreeNode)subNode.Clone());
                    subNode.ContextMenuStrip = null;

                    if (!node.Nodes.ContainsKey(subRoutineName))
                    {
                        node.Nodes.Add(subNode);
                    }

                    if (!node.Nodes[subRoutineName].Nodes.ContainsKey(tag))
                    {
                        // Passing the subroutine child as parent attaches the bullet there, where
                        // the ContainsKey check above will find it on later contacts.
                        ExplorerNode call = new ExplorerNode("supperlogic_bullet_blue", Resources.bullet_blue, node.Nodes[subRoutineName]);
                        call.Name = call.Text = tag;
                        call.OnDoubleClick += OnSubCallNodeDoubleClick;
                        call.ContextMenuStrip = subroutineContextMenuStrip;
                    }
                }
            }

            node.ExpandAll();
        }

        private void OnPLCRunningLaddersUpdated(string programName, TelvoTixPLCStatus status)
        {
        }

        /// <summary>
        /// Matches ladder program nodes to the program by Text, ignoring case. It switches them to
        /// bold or regular, assigns Text again so the label is laid out again, and marks the
        /// project as needing a save.
        /// </summary>
        private void OnXMLLadderProgramAutorunChanged(XMLLadderProgram ladderProgram, bool value)
        {
            foreach (TreeNode node in categoryNodeLadderPrograms.Nodes)
            {
                if (string.Compare(node.Text, ladderProgram.ProgramName, true) == 0)
                {
                    FontStyle style = (value) ? (FontStyle.Bold) : (FontStyle.Regular);
                    node.NodeFont = new Font(explorerTreeView.Font, style);
                    node.Text = node.Text;

                    FileManager.SaveRequired = true;
                }
            }
        }

        /// <summary>
        /// A failed connection, or no active project, leaves run and monitor disabled.
        /// </summary>
        private void OnPLCConnect(bool result)
        {
            if (!result || FileManager.ActiveProject == null)
                return;
            Invoke(new Action(() => { pLCRunToolStripMenuItem.Enabled = startMonitorToolStripMenuItem.Enabled = true; }));
            
        }

        /// <summary>
        /// On disconnect, run and monitor are disabled and every ladder program label goes back to
        /// black. Any exception while recolouring is ignored.
        /// </summary>
        private void OnDisconnect(bool result)
        {
            if (FileManager.ActiveProject == null)
                return;

            Invoke(new Action(() =>
            {
                pLCRunToolStripMenuItem.Enabled = startMonitorToolStripMenuItem.Enabled = false;
                try
                {
                    foreach (TreeNode node in categoryNodeLadderPrograms.Nodes)
                    {
                        node.ForeColor = Color.Black;
                    }
                }
                catch
                {
                }
            }));
        }

        /// <summary>
        /// Colours the compiled program's node by the result. A success keeps LimeGreen if the node
        /// already has it and turns any other colour black, while a failure turns it red. Programs
        /// with no node under Ladder Programs are skipped.
        /// </summary>
        private void OnCompileEnd(XMLLadderProgram program, TelvoTix_Project project)
        {
            var ladderLibraryNode = categoryNodeLadderPrograms.Nodes[program.ProgramName];
            if (ladderLibraryNode == null)
                return;

            if (program.compiled)
            {
                if (ladderLibraryNode.ForeColor != Color.LimeGreen)
                    ladderLibraryNode.ForeColor = Color.Black;
            }
            else ladderLibraryNode.ForeColor = Color.Red;
        }
    }
}
