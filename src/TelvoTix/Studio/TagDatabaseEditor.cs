using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    /// <summary>
    /// The tag list of the active project in a grid; every edit is written back to the project.
    /// </summary>
    public class TagDatabaseEditor : DockContent
    {
        /// <summary>
        /// Open tag editors; "" is the editor of the project's tag list.
        /// </summary>
        public static Dictionary<string, TagDatabaseEditor> DisplayedTagEditors = new Dictionary<string, TagDatabaseEditor>();

        private System.ComponentModel.IContainer components;
        private DataGridView tagGridView;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn addressColumn;

        static TagDatabaseEditor()
        {
            FileManager.OnProjectLoadEnd += OnProjectLoadEnd;
        }

        public TagDatabaseEditor(TagData[] tags)
        {
            InitializeComponent();

            foreach (TagData tag in tags)
                tagGridView.Rows.Add(tag.Name, tag.Address);

            // Hooked after the rows are filled, so opening the editor changes nothing.
            tagGridView.CellValueChanged += OnTagsChanged;
            // Mono raises no UserDeletedRow when a row is deleted.
            tagGridView.RowsRemoved += OnTagRowsRemoved;

            DisplayedTagEditors[""] = this;
        }

        private void OnTagsChanged(object sender, System.EventArgs e)
        {
            List<TagData> tags = new List<TagData>();
            foreach (DataGridViewRow row in tagGridView.Rows)
            {
                if (!row.IsNewRow)
                    tags.Add(new TagData { Name = (string)row.Cells[0].Value, Address = (string)row.Cells[1].Value });
            }

            FileManager.ActiveProject.TagDB.TagList = tags.ToArray();
            FileManager.SaveRequired = true;
        }

        private void OnTagRowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Mono takes the row for new entries, always the last, away and back while it binds
            // the grid; that is no deleted tag.
            if (e.RowIndex < tagGridView.Rows.Count)
                OnTagsChanged(sender, e);
        }

        /// <summary>
        /// The editor belongs to the project that was active, so it closes.
        /// </summary>
        private static void OnProjectLoadEnd(TelvoTix_Project project, List<DebugLocator> logMessages)
        {
            foreach (TagDatabaseEditor editor in DisplayedTagEditors.Values.ToList())
                editor.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the grid removes its rows; that is no edit of the project.
            tagGridView.RowsRemoved -= OnTagRowsRemoved;
            if (DisplayedTagEditors.ContainsKey("") && DisplayedTagEditors[""] == this)
                DisplayedTagEditors.Remove("");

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
            this.tagGridView = new System.Windows.Forms.DataGridView();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tagGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tagGridView
            // 
            this.tagGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.addressColumn});
            this.tagGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagGridView.Location = new System.Drawing.Point(0, 0);
            this.tagGridView.Name = "tagGridView";
            this.tagGridView.Size = new System.Drawing.Size(400, 262);
            this.tagGridView.TabIndex = 0;
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.Width = 150;
            // 
            // addressColumn
            // 
            this.addressColumn.HeaderText = "Address";
            this.addressColumn.Name = "addressColumn";
            this.addressColumn.Width = 150;
            // 
            // TagDatabaseEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 262);
            this.Controls.Add(this.tagGridView);
            this.Name = "TagDatabaseEditor";
            this.TabText = "Tag Dictionary";
            this.Text = "Tag Dictionary";
            ((System.ComponentModel.ISupportInitialize)(this.tagGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
