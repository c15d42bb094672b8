using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    /// <summary>
    /// The studio's main window: the menus and the dock panel that hosts every window.
    /// </summary>
    public class MainForm : Form
    {
        private static MainForm instance;

        private string projectPath;

        public DockPanel dockPanel;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private ToolStripMenuItem uploadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem runToolStripMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripMenuItem monitorToolStripMenuItem;
        private ToolStripMenuItem statusToolStripMenuItem;

        public static MainForm Instance
        {
            get { return instance; }
        }

        public XMLLadderProgram SelectedLadderProgram { get; set; }

        public MainForm()
            : this(null)
        {
        }

        public MainForm(string projectPath)
        {
            InitializeComponent();
            // This is set before OnLoad, where the windows rely on MainForm.Instance.dockPanel.
            instance = this;
            this.projectPath = projectPath;

            dockPanel.Theme = new PlainTheme();

            // This is assigned, not added, so it replaces any other handler. It is cleared again
            // in OnFormClosed.
            FileManager.OnProjectDisposeStart = OnProjectDisposeStart;
            FileManager.OnProjectCreateNew += OnProjectCreateNew;
            FileManager.OnProjectLoadEnd += OnProjectLoadEnd;
            FileManager.OnProjectChangesMade += UpdateTitle;
            FileManager.OnProjectSaveEnd += OnProjectSaveEnd;
            ConnectionManager.OnUploadProject += OnUploadProject;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The Debug window is created before the project loads, so the load messages sent
            // through Debugger have a window to go to.
            new ProjectExplorer().Show(dockPanel);
            new DebugWindow().Show(dockPanel, DockState.DockBottom);
            // Mono ignores Control.Region, so the auto-hide strip, which spans the panel, goes
            // behind the docked windows.
            foreach (Control control in dockPanel.Controls)
                if (control is AutoHideStripBase)
                    control.SendToBack();

            // A project that cannot be opened leaves none open; a new one takes its place.
            if (!string.IsNullOrEmpty(projectPath))
                FileManager.LoadProject(projectPath);
            // This also runs when no path was given.
            if (FileManager.ActiveProject == null)
                FileManager.CreateNewProject("");
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base handlers run first and may cancel. The project is only disposed when
            // closing still goes ahead, and a refused disposal keeps the form open.
            base.OnFormClosing(e);
            if (!e.Cancel && !FileManager.DisposeCurrentProject())
                e.Cancel = true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Disconnecting comes before Dispose, and both happen after the form has closed.
            IDE.Platform.ConnectionManager.Disconnect();
            IDE.Platform.ConnectionManager.Dispose();

            // FileManager and ConnectionManager are static, so without this their events would
            // keep calling into the closed form.
            FileManager.OnProjectDisposeStart = null;
            FileManager.OnProjectCreateNew -= OnProjectCreateNew;
            FileManager.OnProjectLoadEnd -= OnProjectLoadEnd;
            FileManager.OnProjectChangesMade -= UpdateTitle;
            FileManager.OnProjectSaveEnd -= OnProjectSaveEnd;
            ConnectionManager.OnUploadProject -= OnUploadProject;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Asks to save unsaved changes; Cancel, or a save that fails, keeps the project open.
        /// </summary>
        private bool OnProjectDisposeStart()
        {
            // Nothing to save means disposal proceeds without asking.
            if (!FileManager.SaveRequired)
                return true;

            // Text is the window title, so the prompt reads, for example, "Save changes to
            // TelvoTix Studio - Main*?".
            DialogResult result = MessageBox.Show("Save changes to " + Text + "?", "TelvoTix Studio", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
                return FileManager.SaveProject();
            // No discards the changes and Cancel keeps the project open.
            return result == DialogResult.No;
        }

        /// <summary>
        /// A new project starts with its one ladder program.
        /// </summary>
        private void OnProjectCreateNew(TelvoTix_Project project)
        {
            // The program "Main" starts with no rungs and is not a subroutine.
            project.LadderLibrary.AddLadderProgram(new XMLLadderProgram { ProgramName = "Main", Rungs = new XMLRung[0] });
        }

        private void OnProjectLoadEnd(TelvoTix_Project project, System.Collections.Generic.List<DebugLocator> logMessages)
        {
            Debugger.AddMessages(logMessages);
            UpdateTitle();
        }

        private void OnProjectSaveEnd(bool result, System.Collections.Generic.List<DebugLocator> logMessages)
        {
            UpdateTitle();
        }

        /// <summary>
        /// The uploaded project is loaded from the path given, replacing the active one.
        /// </summary>
        private void OnUploadProject(string path)
        {
            FileManager.LoadProject(path);
        }

        private void UpdateTitle()
        {
            // An unnamed project with changes gives the title "TelvoTix Studio - New TelvoTix
            // Project*".
            string name = string.IsNullOrEmpty(FileManager.ProjectName) ? "New TelvoTix Project" : FileManager.ProjectName;
            Text = "TelvoTix Studio - " + name + (FileManager.SaveRequired ? "*" : "");
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileManager.CreateNewProject("");
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Filter entries come in description|pattern pairs, so the legacy entry adds two
                // more parts.
                dialog.Filter = FileManager.ProjectFilter + "|Legacy Ladder(*" + FileManager.SUPER_LOGIC_EXT + ")|*" + FileManager.SUPER_LOGIC_EXT;
                if (dialog.ShowDialog() == DialogResult.OK)
                    FileManager.LoadProject(dialog.FileName);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileManager.SaveProject();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileManager.SaveProject(FileManager.ActiveProject, true);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void deviceToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The text is set each time the menu opens, so it follows Monitoring at that moment.
            monitorToolStripMenuItem.Text = IDE.Platform.ConnectionManager.Monitoring ? "Stop Monitor" : "Start Monitor";
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (global::ObroVel.ConnectionDialog dialog = new global::ObroVel.ConnectionDialog())
                dialog.ShowDialog(this);
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDE.Platform.ConnectionManager.Disconnect();
        }

        /// <summary>
        /// The program is compiled first when it is not, so the device gets its checksum.
        /// </summary>
        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the first program is checked and compiled. A failed compile stops the download.
            XMLLadderProgram program = FileManager.ActiveProject.LadderLibrary.Programs[0];
            if (program.compiled || IDE.Platform.Compile(FileManager.ActiveProject, program))
                IDE.Platform.ConnectionManager.DownloadProject(FileManager.ActiveProject);
        }

        private void uploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    IDE.Platform.ConnectionManager.UploadProject(dialog.SelectedPath);
            }
        }

        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDE.Platform.ConnectionManager.RunProgram("");
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDE.Platform.ConnectionManager.StopProgram("");
        }

        private void monitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This toggles monitoring based on the connection manager's current state.
            IDE.Platform.ConnectionManager.MonitorProgram("", !IDE.Platform.ConnectionManager.Monitoring);
        }

        private void statusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDE.Platform.GetStatusView(null, "", true);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Location = new System.Drawing.Point(0, 24);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(1024, 664);
            this.dockPanel.TabIndex = 0;
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.deviceToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1024, 24);
            this.menuStrip.TabIndex = 1;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripSeparator2,
            this.downloadToolStripMenuItem,
            this.uploadToolStripMenuItem,
            this.toolStripSeparator3,
            this.runToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.monitorToolStripMenuItem,
            this.statusToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Text = "&Device";
            this.deviceToolStripMenuItem.DropDownOpening += new System.EventHandler(this.deviceToolStripMenuItem_DropDownOpening);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Text = "&Connect...";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Text = "Dis&connect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Text = "Download Project";
            this.downloadToolStripMenuItem.Click += new System.EventHandler(this.downloadToolStripMenuItem_Click);
            // 
            // uploadToolStripMenuItem
            // 
            this.uploadToolStripMenuItem.Name = "uploadToolStripMenuItem";
            this.uploadToolStripMenuItem.Text = "Upload Project...";
            this.uploadToolStripMenuItem.Click += new System.EventHandler(this.uploadToolStripMenuItem_Click);
            // 
            // runToolStripMenuItem
            // 
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Text = "&Run";
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Text = "S&top";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // monitorToolStripMenuItem
            // 
            this.monitorToolStripMenuItem.Name = "monitorToolStripMenuItem";
            this.monitorToolStripMenuItem.Text = "Start Monitor";
            this.monitorToolStripMenuItem.Click += new System.EventHandler(this.monitorToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Text = "&Status";
            this.statusToolStripMenuItem.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 688);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "TelvoTix Studio";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
