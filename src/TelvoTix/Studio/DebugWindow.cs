/*
 * Collects build and import messages into a list view, each with an icon for its severity, and
 * lets a double-click open the ladder program at the message's contact. Debugger is the static
 * entry point: it forwards to the most recently constructed DebugWindow and drops the call when
 * none exists. Each row keeps its DebugLocator in Tag, which the double-click handler passes to
 * LadderEditor.LocateErrorSource.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    /// <summary>
    /// The build and import messages, shown in the Debug window.
    /// </summary>
    public static class Debugger
    {
        /// <summary>
        /// The message icons, in the order of DebugWindow.ImageList.
        /// </summary>
        public enum Image
        {
            /// <summary>
            /// Each value is also the index of its icon, because the static constructor adds the
            /// icons in value order, so ERROR is 0, WARNING 1 and INFO 2.
            /// </summary>
            ERROR,
            WARNING,
            INFO
        }

        public static void ClearBuild()
        {
            if (DebugWindow.Instance != null)
                DebugWindow.Instance.ClearMessages();
        }

        public static void AddMessages(IEnumerable<DebugLocator> messages)
        {
            if (DebugWindow.Instance != null)
                DebugWindow.Instance.AddMessages(messages);
        }
    }

    public class DebugWindow : ToolWindow
    {
        private static ImageList imageList;

        private System.ComponentModel.IContainer components;
        private ListView messageListView;
        private ColumnHeader iconColumn;
        private ColumnHeader programColumn;
        private ColumnHeader rungColumn;
        private ColumnHeader messageColumn;

        /// <summary>
        /// The art is missing: every icon is a blank placeholder.
        /// </summary>
        static DebugWindow()
        {
            imageList = new ImageList();
            foreach (Debugger.Image image in Enum.GetValues(typeof(Debugger.Image)))
                imageList.Images.Add(image.ToString(), new Bitmap(16, 16));
        }

        public static ImageList ImageList
        {
            get { return imageList; }
        }

        /// <summary>
        /// Set by each constructor and not cleared here, so it refers to the last window created.
        /// </summary>
        public static DebugWindow Instance { get; private set; }

        public DebugWindow()
        {
            InitializeComponent();
            messageListView.SmallImageList = imageList;
            Instance = this;
        }

        public void ClearMessages()
        {
            messageListView.Items.Clear();
        }

        public void AddMessages(IEnumerable<DebugLocator> messages)
        {
            foreach (DebugLocator message in messages)
            {
                // Any message type other than ERROR and WARNING shows the INFO icon.
                Debugger.Image image = Debugger.Image.INFO;
                switch (message.type)
                {
                    case CompileMsg.ERROR:
                        image = Debugger.Image.ERROR;
                        break;
                    case CompileMsg.WARNING:
                        image = Debugger.Image.WARNING;
                        break;
                }

                // The first cell stays empty because that column only shows the icon; a message
                // without a program or contact leaves those cells blank.
                ListViewItem item = new ListViewItem(new string[]
                {
                    "",
                    message.program == null ? "" : message.program.ProgramName,
                    message.contactData == null ? "" : message.contactData.ToString(),
                    message.ToString()
                });
                // Tag keeps the locator so a double-click can find the contact again.
                item.ImageIndex = (int)image;
                item.Tag = message;
                messageListView.Items.Add(item);
            }
        }

        private void messageListView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on empty space leaves nothing selected, so there is nothing to
            // locate.
            if (messageListView.SelectedItems.Count == 0)
                return;

            LadderEditor.LocateErrorSource((DebugLocator)messageListView.SelectedItems[0].Tag);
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
            this.messageListView = new System.Windows.Forms.ListView();
            this.iconColumn = new System.Windows.Forms.ColumnHeader();
            this.programColumn = new System.Windows.Forms.ColumnHeader();
            this.rungColumn = new System.Windows.Forms.ColumnHeader();
            this.messageColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // messageListView
            // 
            this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.iconColumn,
            this.programColumn,
            this.rungColumn,
            this.messageColumn});
            this.messageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageListView.FullRowSelect = true;
            this.messageListView.Location = new System.Drawing.Point(0, 0);
            this.messageListView.Name = "messageListView";
            this.messageListView.Size = new System.Drawing.Size(663, 160);
            this.messageListView.TabIndex = 0;
            this.messageListView.UseCompatibleStateImageBehavior = false;
            this.messageListView.View = System.Windows.Forms.View.Details;
            this.messageListView.DoubleClick += new System.EventHandler(this.messageListView_DoubleClick);
            // 
            // iconColumn
            // 
            this.iconColumn.Text = "";
            this.iconColumn.Width = 26;
            // 
            // programColumn
            // 
            this.programColumn.Text = "Program";
            this.programColumn.Width = 100;
            // 
            // rungColumn
            // 
            this.rungColumn.Text = "Rung ";
            this.rungColumn.Width = 140;
            // 
            // messageColumn
            // 
            this.messageColumn.Text = "Message";
            this.messageColumn.Width = 500;
            // 
            // DebugWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 160);
            this.Controls.Add(this.messageListView);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Name = "DebugWindow";
            this.ShowHint = DockState.DockBottom;
            this.TabText = "Debug";
            this.Text = "Debug";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
