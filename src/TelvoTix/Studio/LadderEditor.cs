/*
 * Shows one ladder program as a read-only table in a document tab, one bold row per rung followed
 * by a row for each contact. A static dictionary keyed by program name holds the open editors: a
 * new editor closes any editor already under its name, and Dispose removes the entry only while it
 * still points at that editor. Static handlers, subscribed once, record the monitoring state for
 * every editor and close all editors when a project finishes loading. GetLadderEditor reuses an
 * open editor only when it holds the very same program object.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    public enum EditMode
    {
        Editing,
        Monitoring
    }

    /// <summary>
    /// The document of one ladder program: its rungs and contacts, read-only.
    /// </summary>
    public class LadderEditor : DockContent
    {
        /// <summary>
        /// Open editors by program name; an editor registers itself and leaves when it closes.
        /// </summary>
        public static Dictionary<string, LadderEditor> DisplayedDocuments = new Dictionary<string, LadderEditor>();

        /// <summary>
        /// Shared by all editors and set from the monitor event, whatever program that event names.
        /// </summary>
        private static bool monitoring;

        public XMLLadderProgram ladderProgramFile;

        /// <summary>
        /// The key in DisplayedDocuments, which stays the old name when the program is renamed.
        /// </summary>
        private string documentName;

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip;
        private global::ObroVel.LadderViewMenu ladderViewMenu;
        private ListView rungListView;
        private ColumnHeader rungColumn;
        private ColumnHeader positionColumn;
        private ColumnHeader contactColumn;
        private ColumnHeader sourceColumn;
        private ColumnHeader destinationColumn;
        private ColumnHeader arg1Column;
        private ColumnHeader arg2Column;
        private ColumnHeader commentColumn;

        static LadderEditor()
        {
            // Subscribed once per process, so the handlers are static and reach the editors
            // through DisplayedDocuments and the monitoring flag.
            ConnectionManager.OnMonitorChanged += OnMonitorChanged;
            FileManager.OnProjectLoadEnd += OnProjectLoadEnd;
        }

        /// <summary>
        /// An editor already open under the program's name is closed; with show the new one is
        /// shown as a document.
        /// </summary>
        public LadderEditor(XMLLadderProgram ladderProgram, bool show = false)
        {
            ladderProgramFile = ladderProgram;
            InitializeComponent();

            Text = TabText = documentName = ladderProgram.ProgramName;
            // The older editor is closed before this one takes the key; its Dispose removes the
            // entry only while it still points at that older editor, so this editor's entry
            // survives.
            if (DisplayedDocuments.ContainsKey(documentName))
                DisplayedDocuments[documentName].Close();
            DisplayedDocuments[documentName] = this;

            ShowRungs();

            if (show)
                Show(MainForm.Instance.dockPanel, DockState.Document);
        }

        /// <summary>
        /// An editor for a new, empty program.
        /// </summary>
        public LadderEditor(string name, bool isSubroutine)
            : this(new XMLLadderProgram { ProgramName = name, IsSubroutine = isSubroutine, Rungs = new XMLRung[0] })
        {
        }

        public EditMode EditMode
        {
            get { return monitoring ? EditMode.Monitoring : EditMode.Editing; }
        }

        /// <summary>
        /// Returns the open editor of the program, or a new one.
        /// </summary>
        public static LadderEditor GetLadderEditor(XMLLadderProgram ladderProgram, bool show)
        {
            LadderEditor editor;
            // A name match is not enough: a different program object with the same name also gets
            // a new editor, whose constructor closes the old one.
            if (!DisplayedDocuments.TryGetValue(ladderProgram.ProgramName, out editor) || editor.ladderProgramFile != ladderProgram)
                return new LadderEditor(ladderProgram, show);

            if (show)
                editor.Show(MainForm.Instance.dockPanel, DockState.Document);
            return editor;
        }

        /// <summary>
        /// Opens the program of a message and selects the contact it points at.
        /// </summary>
        public static void LocateErrorSource(DebugLocator locator)
        {
            // A message with no program has nothing to open.
            if (locator.program == null)
                return;

            LadderEditor editor = GetLadderEditor(locator.program, true);
            foreach (ListViewItem item in editor.rungListView.Items)
            {
                // Tag holds the rung or contact object, so this is a reference comparison; rows of
                // other contacts are deselected, and a contactData that matches no row leaves
                // nothing selected.
                item.Selected = item.Tag == locator.contactData;
                if (item.Selected)
                    item.EnsureVisible();
            }
            editor.rungListView.Focus();
        }

        /// <summary>
        /// The device monitors its one program; this may be called off the UI thread.
        /// </summary>
        private static void OnMonitorChanged(string programName, bool monitor)
        {
            // programName is not used: one flag covers every open editor.
            monitoring = monitor;
        }

        /// <summary>
        /// The documents belong to the project that was active, so they close.
        /// </summary>
        private static void OnProjectLoadEnd(TelvoTix_Project project, List<DebugLocator> logMessages)
        {
            // ToList copies the editors first, because closing one can remove it from the
            // dictionary while the loop runs, which would break the enumeration.
            foreach (LadderEditor editor in DisplayedDocuments.Values.ToList())
                editor.Close();
        }

        /// <summary>
        /// One row per rung, then one per contact with its type and addresses.
        /// </summary>
        private void ShowRungs()
        {
            foreach (XMLRung rung in ladderProgramFile.Rungs)
            {
                // Rung rows leave the six contact columns blank and put the rung comment in the
                // last column.
                ListViewItem rungItem = new ListViewItem(new string[] { rung.RungNumber.ToString(), "", "", "", "", "", "", rung.Comment });
                rungItem.Font = new Font(rungListView.Font, FontStyle.Bold);
                rungItem.Tag = rung;
                rungListView.Items.Add(rungItem);

                foreach (XMLContact contact in rung.Contacts)
                {
                    // Arg1 may hold several lines; newlines become spaces since a row shows one
                    // line, and a null Arg1 becomes an empty cell.
                    ListViewItem contactItem = new ListViewItem(new string[]
                    {
                        "",
                        contact.Position.ToString(),
                        ((EnumContactType)contact.ContactType).ToString(),
                        contact.Source,
                        contact.Destination,
                        (contact.Arg1 ?? "").Replace('\n', ' '),
                        contact.Arg2,
                        contact.Comment
                    });
                    contactItem.Tag = contact;
                    rungListView.Items.Add(contactItem);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The identity check keeps an editor from removing an entry that a newer editor with
            // the same name now owns.
            if (DisplayedDocuments.ContainsKey(documentName) && DisplayedDocuments[documentName] == this)
                DisplayedDocuments.Remove(documentName);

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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.ladderViewMenu = new global::ObroVel.LadderViewMenu(this);
            this.rungListView = new System.Windows.Forms.ListView();
            this.rungColumn = new System.Windows.Forms.ColumnHeader();
            this.positionColumn = new System.Windows.Forms.ColumnHeader();
            this.contactColumn = new System.Windows.Forms.ColumnHeader();
            this.sourceColumn = new System.Windows.Forms.ColumnHeader();
            this.destinationColumn = new System.Windows.Forms.ColumnHeader();
            this.arg1Column = new System.Windows.Forms.ColumnHeader();
            this.arg2Column = new System.Windows.Forms.ColumnHeader();
            this.commentColumn = new System.Windows.Forms.ColumnHeader();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ladderViewMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(663, 24);
            this.menuStrip.TabIndex = 1;
            // 
            // ladderViewMenu
            // 
            this.ladderViewMenu.Enabled = true;
            this.ladderViewMenu.Name = "ladderViewMenu";
            // 
            // rungListView
            // 
            this.rungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.rungColumn,
            this.positionColumn,
            this.contactColumn,
            this.sourceColumn,
            this.destinationColumn,
            this.arg1Column,
            this.arg2Column,
            this.commentColumn});
            this.rungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rungListView.FullRowSelect = true;
            this.rungListView.HideSelection = false;
            this.rungListView.Location = new System.Drawing.Point(0, 24);
            this.rungListView.Name = "rungListView";
            this.rungListView.Size = new System.Drawing.Size(663, 238);
            this.rungListView.TabIndex = 0;
            this.rungListView.UseCompatibleStateImageBehavior = false;
            this.rungListView.View = System.Windows.Forms.View.Details;
            // 
            // rungColumn
            // 
            this.rungColumn.Text = "Rung";
            this.rungColumn.Width = 50;
            // 
            // positionColumn
            // 
            this.positionColumn.Text = "Position";
            this.positionColumn.Width = 55;
            // 
            // contactColumn
            // 
            this.contactColumn.Text = "Contact";
            this.contactColumn.Width = 140;
            // 
            // sourceColumn
            // 
            this.sourceColumn.Text = "Source";
            this.sourceColumn.Width = 80;
            // 
            // destinationColumn
            // 
            this.destinationColumn.Text = "Destination";
            this.destinationColumn.Width = 80;
            // 
            // arg1Column
            // 
            this.arg1Column.Text = "Arg1";
            this.arg1Column.Width = 80;
            // 
            // arg2Column
            // 
            this.arg2Column.Text = "Arg2";
            this.arg2Column.Width = 80;
            // 
            // commentColumn
            // 
            this.commentColumn.Text = "Comment";
            this.commentColumn.Width = 150;
            // 
            // LadderEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 262);
            this.Controls.Add(this.rungListView);
            this.Controls.Add(this.menuStrip);
            this.Name = "LadderEditor";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
