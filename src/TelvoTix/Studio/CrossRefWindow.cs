/*
 * Builds a sorted table of every operand that parses as an address, across one ladder program or
 * the whole library, and shows it in a single dockable window. GetCrossRefWindow keeps one shared
 * instance, recreating it once disposed, and refills it on each call. ShowAddresses walks program,
 * rung, contact and the four operands of each contact, keeps an operand only when the compiler's
 * address parser accepts it, then replaces the list contents in one step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    /// <summary>
    /// Every address the active project uses, with the program, rung and contact that use it.
    /// </summary>
    public class CrossRefWindow : ToolWindow
    {
        /// <summary>
        /// The one shared window; HideOnClose is set, so closing only hides it and the same
        /// instance is reused.
        /// </summary>
        private static CrossRefWindow instance;

        private System.ComponentModel.IContainer components;
        private ListView crossRefListView;
        private ColumnHeader addressColumn;
        private ColumnHeader programColumn;
        private ColumnHeader rungColumn;
        private ColumnHeader contactColumn;

        public CrossRefWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the addresses of one program, or of every program and subroutine when program is
        /// null, in the one cross reference window.
        /// </summary>
        public static CrossRefWindow GetCrossRefWindow(XMLLadderProgram program, bool show)
        {
            if (instance == null || instance.IsDisposed)
                instance = new CrossRefWindow();

            LadderLibrary library = FileManager.ActiveProject.LadderLibrary;
            // With no program given, main programs come first and subroutines after, though the
            // final sort by address hides that order.
            IEnumerable<XMLLadderProgram> programs = program != null ? new[] { program } : library.Programs.Concat(library.Subroutines);
            instance.ShowAddresses(programs);

            if (show)
                instance.Show(MainForm.Instance.dockPanel, DockState.DockBottom);
            return instance;
        }

        private void ShowAddresses(IEnumerable<XMLLadderProgram> programs)
        {
            List<ListViewItem> items = new List<ListViewItem>();
            // An address used in several operands of one contact gives one row per operand, so
            // Source and Destination naming the same address make two rows.
            foreach (XMLLadderProgram program in programs)
                foreach (XMLRung rung in program.Rungs)
                    foreach (XMLContact contact in rung.Contacts)
                        foreach (string operand in new string[] { contact.Source, contact.Destination, contact.Arg1, contact.Arg2 })
                        {
                            string[] parts;
                            // Only operands the parser accepts become rows; the split parts are
                            // not used here.
                            if (IDE.Platform.Compiler.ParsePrimitiveAddress(null, operand, out parts))
                                items.Add(new ListViewItem(new string[]
                                {
                                    operand.Trim(),
                                    program.ProgramName,
                                    rung.RungNumber.ToString(),
                                    "Position " + contact.Position + ", " + (EnumContactType)contact.ContactType
                                }));
                        }

            crossRefListView.Items.Clear();
            // Rows are sorted by the trimmed address as text, so X10 comes before X2.
            crossRefListView.Items.AddRange(items.OrderBy(item => item.Text).ToArray());
        }

        protected override void Dispose(bool disposing)
        {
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
            this.crossRefListView = new System.Windows.Forms.ListView();
            this.addressColumn = new System.Windows.Forms.ColumnHeader();
            this.programColumn = new System.Windows.Forms.ColumnHeader();
            this.rungColumn = new System.Windows.Forms.ColumnHeader();
            this.contactColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // crossRefListView
            // 
            this.crossRefListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.addressColumn,
            this.programColumn,
            this.rungColumn,
            this.contactColumn});
            this.crossRefListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.crossRefListView.FullRowSelect = true;
            this.crossRefListView.Location = new System.Drawing.Point(0, 0);
            this.crossRefListView.Name = "crossRefListView";
            this.crossRefListView.Size = new System.Drawing.Size(663, 160);
            this.crossRefListView.TabIndex = 0;
            this.crossRefListView.UseCompatibleStateImageBehavior = false;
            this.crossRefListView.View = System.Windows.Forms.View.Details;
            // 
            // addressColumn
            // 
            this.addressColumn.Text = "Address";
            this.addressColumn.Width = 100;
            // 
            // programColumn
            // 
            this.programColumn.Text = "Program";
            this.programColumn.Width = 120;
            // 
            // rungColumn
            // 
            this.rungColumn.Text = "Rung";
            this.rungColumn.Width = 60;
            // 
            // contactColumn
            // 
            this.contactColumn.Text = "Contact";
            this.contactColumn.Width = 180;
            // 
            // CrossRefWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 160);
            this.Controls.Add(this.crossRefListView);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Name = "CrossRefWindow";
            this.ShowHint = DockState.DockBottom;
            this.TabText = "Cross Reference";
            this.Text = "Cross Reference";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
