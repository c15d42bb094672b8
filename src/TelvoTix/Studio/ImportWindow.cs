/*
 * Shows a dockable window in one of two modes, chosen by which constructor runs. In import mode it
 * lists the ladder programs of another project so the user can copy them into the active project.
 * In log mode it lists log messages with an icon for each severity. Each constructor disposes the
 * list view it does not use, and OnLoad fills the remaining one depending on which of
 * importProject or logMessages is non-null. An import adds the ladder to the active project's
 * library, adds a node to the project explorer, opens an editor for it and removes its row, and
 * the window closes once no rows are left.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using TelvoTix.Studio.Properties;
using System.Diagnostics;

namespace TelvoTix.Studio
{
    public class ImportWindow : DockContent
    {
        /// <summary>
        /// Source project in import mode; it stays null in log mode, which is how OnLoad tells the
        /// modes apart.
        /// </summary>
        private TelvoTix_Project importProject;
        private System.ComponentModel.IContainer components;
        private ListView listView;
        private ColumnHeader ladderNameColumn;
        private ColumnHeader ladderDescriptionColumn;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem importSelectedToolStripMenuItem;
        private ListView importLogListView;
        private ColumnHeader rungColumn;
        private ColumnHeader messageColumn;
        private ColumnHeader iconColumn;
        private ContextMenuStrip importContextMenuStrip;
        private ToolStripMenuItem copyToolStripMenuItem;
        /// <summary>
        /// Messages shown in log mode; null in import mode.
        /// </summary>
        List<DebugLocator> logMessages = null;

        public ImportWindow(TelvoTix_Project importProject)
        {
            InitializeComponent();

            listView.SmallImageList = ProjectExplorer.ImageList;

            this.importProject = importProject;
            // Disposing removes the log list from the form, so only the ladder list is shown.
            importLogListView.Dispose();
            Text = "Import " + importProject.Name;
        }

        /// <summary>
        /// Log-mode constructor; unlike the import constructor, it shows itself as a floating pane
        /// at once.
        /// </summary>
        public ImportWindow(List<DebugLocator> logMessages, string text)
        {
            InitializeComponent();
            listView.Dispose();
            // The designer gives the log list a fixed location and size, so it is set to fill the
            // space freed by the disposed ladder list.
            importLogListView.Dock = DockStyle.Fill;
            importLogListView.SmallImageList = DebugWindow.ImageList;

            this.logMessages = logMessages;
            Text = text;
            Show(MainForm.Instance.dockPanel, DockState.Float);
        }

        protected override void OnLoad(EventArgs e)
        {
            // A floating window is resized to 400x250; docked windows keep the size of their dock
            // area.
            if(DockState == DockState.Float)
                FloatPane.FloatWindow.Size = new System.Drawing.Size(400, 250);

            if (importProject != null)
            {
                // Every ladder in Subroutines goes into the "subroutinesGroup" group, and its Tag
                // keeps the ladder object for the import handler.
                foreach (XMLLadderProgram ladder in importProject.LadderLibrary.Subroutines)
                {
                    ListViewItem item = new ListViewItem(new string[]
                    {
                        ladder.ProgramName,
                        ladder.Description
                    });
                    item.Tag = ladder;
                    item.Group = listView.Groups["subroutinesGroup"];
                    listView.Items.Add(item);
                }

                if (listView.Items.Count == 0)
                {
                    MessageBox.Show("The selected project has no ladder files to import", "No Ladder Files Present");
                    // BeginInvoke queues Close to run after OnLoad returns, rather than closing
                    // the form partway through loading.
                    BeginInvoke(new MethodInvoker(Close));
                    return;
                }
            }
            else if (logMessages != null)
            {
                foreach (DebugLocator item in logMessages)
                {
                    // Starts as INFO, so any message type the switch does not list still gets an
                    // icon.
                    Debugger.Image img = TelvoTix.Studio.Debugger.Image.INFO;
                    switch (item.type)
                    {
                        case TelvoTix.CompileMsg.ERROR:
                            img = TelvoTix.Studio.Debugger.Image.ERROR;
                            break;
                        case TelvoTix.CompileMsg.WARNING:
                            img = TelvoTix.Studio.Debugger.Image.WARNING;
                            break;
                        case TelvoTix.CompileMsg.INFO:
                            img = TelvoTix.Studio.Debugger.Image.INFO;
                            break;
                    }

                    // The first column is left blank because the icon is drawn there; the second
                    // column shows contactData and the third shows the message text.
                    ListViewItem logItem = new ListViewItem(new string[] { "", item.contactData.ToString(), item.ToString() });
                    // The enum value is used directly as the index into DebugWindow.ImageList.
                    logItem.ImageIndex = (int)img;
                    logItem.Tag = item;

                    importLogListView.Items.Add(logItem);
                }
            }

            base.OnLoad(e);
        }

        private void importSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem selectedItem in listView.SelectedItems)
            {
                XMLLadderProgram ladder = (XMLLadderProgram)selectedItem.Tag;
                // Looks up by ProgramName in the active project; a non-null result means the name
                // is already taken.
                XMLLadderProgram lp = FileManager.ActiveProject.LadderLibrary[ladder.ProgramName];
                if (lp != null)
                {
                    // Answering No returns at once: ladders imported earlier in this loop stay
                    // imported, and this ladder and any later selected ones are left in the list.
                    if (MessageBox.Show((ladder.IsSubroutine ? "Subroutine Template" : "Ladder Program") + ": \"" + ladder.ProgramName + "\" already exists as a " + (lp.IsSubroutine ? "Subroutine" : "Ladder Program") + ". Delete existing Ladder Program to import new Subroutine Template?", "", MessageBoxButtons.YesNo,
                         MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        FileManager.ActiveProject.LadderLibrary.RemoveLadderProgram(lp);
                    }
                    else
                        return;
                }
                FileManager.ActiveProject.LadderLibrary.AddLadderProgram(ladder);
                // Marks the active project as changed so that it will be saved.
                FileManager.SaveRequired = true;

                string nodeName;
                ExplorerNode node;
                // IsSubroutine chooses both the explorer category the node goes under and its
                // icon.
                if (ladder.IsSubroutine)
                {
                    nodeName = ProjectExplorer.Instance.categoryNodeSubroutines.Name;
                    node = new ExplorerNode("superlogic_ladder_subroutine", Resources.LadderFile__Subroutine_);
                }
                else
                {
                    nodeName = ProjectExplorer.Instance.categoryNodeLadderPrograms.Name;
                    node = new ExplorerNode("superlogic_ladder_program", Resources.LadderFile);
                }

                node.Name = ladder.ProgramName;
                node.Text = ladder.ProgramName;
                node.Tag = ladder;
                node.EnableRename = true;

                ProjectExplorer.Instance.AddNode(nodeName, node);

                LadderEditor newWindow = new LadderEditor(ladder);
                newWindow.Show(MainForm.Instance.dockPanel, DockState.Document);

                // Removing the row prevents the same ladder from being imported twice.
                listView.Items.Remove(selectedItem);
            }
            listView.SelectedItems.Clear();

            // Once every listed ladder has been imported, the window has nothing left to offer and
            // closes.
            if (listView.Items.Count == 0)
            {
                Close();
            }
        }

        private void importLogListView_DoubleClick(object sender, EventArgs e)
        {
            if (importLogListView.SelectedItems == null || importLogListView.SelectedItems.Count == 0) return;

            // Tag holds the DebugLocator set in OnLoad; the null check guards against any row
            // without one.
            DebugLocator item = importLogListView.SelectedItems[0].Tag as DebugLocator;
            if (item == null) return;

            LadderEditor.LocateErrorSource(item);
        }

        private void contextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            // Hides the Import Selected menu as soon as it opens if no ladder is selected.
            if (listView.SelectedItems.Count == 0)
                contextMenuStrip.Visible = false;
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (importLogListView.SelectedItems == null || importLogListView.SelectedItems.Count == 0) return;

            string copy = "";
            // Each selected row adds its DebugLocator text plus a newline, so two rows "a" and "b"
            // copy as "a\r\nb\r\n".
            foreach (ListViewItem item in importLogListView.SelectedItems)
                copy += item.Tag.ToString() + Environment.NewLine;

            Clipboard.SetText(copy);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns both context menus, so this disposes them along with the window.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Ladder Programs", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Subroutine Templates", System.Windows.Forms.HorizontalAlignment.Left);
            this.listView = new System.Windows.Forms.ListView();
            this.ladderNameColumn = new System.Windows.Forms.ColumnHeader();
            this.ladderDescriptionColumn = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importLogListView = new System.Windows.Forms.ListView();
            this.iconColumn = new System.Windows.Forms.ColumnHeader();
            this.rungColumn = new System.Windows.Forms.ColumnHeader();
            this.messageColumn = new System.Windows.Forms.ColumnHeader();
            this.importContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.importContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ladderNameColumn,
            this.ladderDescriptionColumn});
            this.listView.ContextMenuStrip = this.contextMenuStrip;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            listViewGroup1.Header = "Ladder Programs";
            listViewGroup1.Name = "ladderProgramsGroup";
            listViewGroup2.Header = "Subroutine Templates";
            listViewGroup2.Name = "subroutinesGroup";
            this.listView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(663, 262);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // ladderNameColumn
            // 
            this.ladderNameColumn.Text = "Name";
            this.ladderNameColumn.Width = 77;
            // 
            // ladderDescriptionColumn
            // 
            this.ladderDescriptionColumn.Text = "Description";
            this.ladderDescriptionColumn.Width = 164;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importSelectedToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(158, 26);
            this.contextMenuStrip.VisibleChanged += new System.EventHandler(this.contextMenuStrip_VisibleChanged);
            // 
            // importSelectedToolStripMenuItem
            // 
            this.importSelectedToolStripMenuItem.Name = "importSelectedToolStripMenuItem";
            this.importSelectedToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.importSelectedToolStripMenuItem.Text = "Import Selected";
            this.importSelectedToolStripMenuItem.Click += new System.EventHandler(this.importSelectedToolStripMenuItem_Click);
            // 
            // importLogListView
            // 
            this.importLogListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.iconColumn,
            this.rungColumn,
            this.messageColumn});
            this.importLogListView.ContextMenuStrip = this.importContextMenuStrip;
            this.importLogListView.FullRowSelect = true;
            this.importLogListView.Location = new System.Drawing.Point(58, 122);
            this.importLogListView.Name = "importLogListView";
            this.importLogListView.Size = new System.Drawing.Size(593, 97);
            this.importLogListView.TabIndex = 1;
            this.importLogListView.UseCompatibleStateImageBehavior = false;
            this.importLogListView.View = System.Windows.Forms.View.Details;
            this.importLogListView.DoubleClick += new System.EventHandler(this.importLogListView_DoubleClick);
            // 
            // iconColumn
            // 
            this.iconColumn.Text = "";
            this.iconColumn.Width = 26;
            // 
            // rungColumn
            // 
            this.rungColumn.Text = "Rung ";
            this.rungColumn.Width = 178;
            // 
            // messageColumn
            // 
            this.messageColumn.Text = "Message";
            this.messageColumn.Width = 373;
            // 
            // importContextMenuStrip
            // 
            this.importContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.importContextMenuStrip.Name = "importContextMenuStrip";
            this.importContextMenuStrip.Size = new System.Drawing.Size(103, 26);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // ImportWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 262);
            this.Controls.Add(this.importLogListView);
            this.Controls.Add(this.listView);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ImportWindow";
            this.Text = "ImportWindow";
            this.contextMenuStrip.ResumeLayout(false);
            this.importContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
