using System.Windows.Forms;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;

namespace TelvoTix.Studio
{
    public partial class ProjectExplorer : ToolWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectExplorer));
            this.explorerTreeView = new System.Windows.Forms.TreeView();
            this.projectContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.telvoTixLadderContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.interlockViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewCrossRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.compileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autorunToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softPLCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pLCRunToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.subroutineContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CrossReference = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.obroVelLadderContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.projectContextMenuStrip.SuspendLayout();
            this.telvoTixLadderContextMenuStrip.SuspendLayout();
            this.subroutineContextMenuStrip.SuspendLayout();
            this.obroVelLadderContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // explorerTreeView
            // 
            this.explorerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTreeView.Indent = 19;
            this.explorerTreeView.ItemHeight = 22;
            this.explorerTreeView.Location = new System.Drawing.Point(0, 24);
            this.explorerTreeView.Name = "explorerTreeView";
            this.explorerTreeView.Size = new System.Drawing.Size(245, 297);
            this.explorerTreeView.TabIndex = 0;
            // 
            // projectContextMenuStrip
            // 
            this.projectContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewToolStripMenuItem,
            this.importToolStripMenuItem});
            this.projectContextMenuStrip.Name = "contextMenuStrip";
            this.projectContextMenuStrip.Size = new System.Drawing.Size(181, 70);
            // 
            // addNewToolStripMenuItem
            // 
            this.addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
            this.addNewToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addNewToolStripMenuItem.Text = "Add New";
            this.addNewToolStripMenuItem.Click += new System.EventHandler(this.addNewToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.importToolStripMenuItem.Text = "Import Subroutine";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // telvoTixLadderContextMenuStrip
            // 
            this.telvoTixLadderContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.interlockViewToolStripMenuItem,
            this.viewCrossRefToolStripMenuItem,
            this.toolStripSeparator1,
            this.compileToolStripMenuItem,
            this.autorunToolStripMenuItem,
            this.softPLCToolStripMenuItem,
            this.toolStripSeparator2,
            this.copyToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.telvoTixLadderContextMenuStrip.Name = "nodeContextMenuStrip";
            this.telvoTixLadderContextMenuStrip.Size = new System.Drawing.Size(159, 170);
            // 
            // interlockViewToolStripMenuItem
            // 
            this.interlockViewToolStripMenuItem.Enabled = false;
            this.interlockViewToolStripMenuItem.Name = "interlockViewToolStripMenuItem";
            this.interlockViewToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.interlockViewToolStripMenuItem.Text = "View Designer";
            this.interlockViewToolStripMenuItem.Click += new System.EventHandler(this.interlockViewToolStripMenuItem_Click);
            // 
            // viewCrossRefToolStripMenuItem
            // 
            this.viewCrossRefToolStripMenuItem.Name = "viewCrossRefToolStripMenuItem";
            this.viewCrossRefToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.viewCrossRefToolStripMenuItem.Text = "Cross Reference";
            this.viewCrossRefToolStripMenuItem.Click += new System.EventHandler(this.viewCrossRefToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(155, 6);
            // 
            // compileToolStripMenuItem
            // 
            this.compileToolStripMenuItem.Name = "compileToolStripMenuItem";
            this.compileToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.compileToolStripMenuItem.Text = "Compile";
            this.compileToolStripMenuItem.Click += new System.EventHandler(this.compileToolStripMenuItem_Click);
            // 
            // autorunToolStripMenuItem
            // 
            this.autorunToolStripMenuItem.Name = "autorunToolStripMenuItem";
            this.autorunToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.autorunToolStripMenuItem.Text = "Enable Autorun";
            this.autorunToolStripMenuItem.Click += new System.EventHandler(this.autorunToolStripMenuItem_Click);
            // 
            // softPLCToolStripMenuItem
            // 
            this.softPLCToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pLCRunToolStripMenuItem,
            this.startMonitorToolStripMenuItem,
            this.lockToolStripMenuItem,
            this.statusToolStripMenuItem});
            this.softPLCToolStripMenuItem.Name = "softPLCToolStripMenuItem";
            this.softPLCToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.softPLCToolStripMenuItem.Text = "Soft PLC";
            // 
            // pLCRunToolStripMenuItem
            // 
            this.pLCRunToolStripMenuItem.Name = "pLCRunToolStripMenuItem";
            this.pLCRunToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.pLCRunToolStripMenuItem.Text = "Run";
            this.pLCRunToolStripMenuItem.Click += new System.EventHandler(this.pLCRunToolStripMenuItem_Click);
            // 
            // startMonitorToolStripMenuItem
            // 
            this.startMonitorToolStripMenuItem.Name = "startMonitorToolStripMenuItem";
            this.startMonitorToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.startMonitorToolStripMenuItem.Text = "Start Monitor";
            this.startMonitorToolStripMenuItem.Click += new System.EventHandler(this.startMonitorToolStripMenuItem_Click);
            // 
            // lockToolStripMenuItem
            // 
            this.lockToolStripMenuItem.Name = "lockToolStripMenuItem";
            this.lockToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.lockToolStripMenuItem.Text = "Lock";
            this.lockToolStripMenuItem.Click += new System.EventHandler(this.lockToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.statusToolStripMenuItem.Text = "Status";
            this.statusToolStripMenuItem.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(155, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // subroutineContextMenuStrip
            // 
            this.subroutineContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CrossReference,
            this.toolStripSeparator4,
            this.toolStripMenuItem4});
            this.subroutineContextMenuStrip.Name = "subroutineContextMenuStrip";
            this.subroutineContextMenuStrip.Size = new System.Drawing.Size(159, 54);
            this.subroutineContextMenuStrip.VisibleChanged += new System.EventHandler(this.subroutineContextMenuStrip_VisibleChanged);
            // 
            // CrossReference
            // 
            this.CrossReference.Name = "CrossReference";
            this.CrossReference.Size = new System.Drawing.Size(158, 22);
            this.CrossReference.Text = "Cross Reference";
            this.CrossReference.Click += new System.EventHandler(this.viewCrossRefToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(155, 6);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem4.Text = "Delete";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // obroVelLadderContextMenuStrip
            // 
            this.obroVelLadderContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripSeparator3,
            this.toolStripMenuItem3,
            this.toolStripMenuItem5});
            this.obroVelLadderContextMenuStrip.Name = "nodeContextMenuStrip";
            this.obroVelLadderContextMenuStrip.Size = new System.Drawing.Size(159, 76);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem2.Text = "Cross Reference";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.viewCrossRefToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(155, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem3.Text = "Compile";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.compileToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem9});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem5.Text = "Device";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItem6.Text = "Run";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.pLCRunToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItem7.Text = "Start Monitor";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.startMonitorToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItem9.Text = "Status";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // ProjectExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(245, 322);
            this.Controls.Add(this.explorerTreeView);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProjectExplorer";
            this.Padding = new System.Windows.Forms.Padding(0, 24, 0, 1);
            this.ShowHint = DockState.DockRight;
            this.TabText = "Project Explorer";
            this.Text = "Project Explorer";
            this.projectContextMenuStrip.ResumeLayout(false);
            this.telvoTixLadderContextMenuStrip.ResumeLayout(false);
            this.subroutineContextMenuStrip.ResumeLayout(false);
            this.obroVelLadderContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TreeView explorerTreeView;
        private ContextMenuStrip projectContextMenuStrip;
        private ToolStripMenuItem addNewToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ContextMenuStrip telvoTixLadderContextMenuStrip;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem compileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem autorunToolStripMenuItem;
        private ContextMenuStrip subroutineContextMenuStrip;
        private ToolStripMenuItem softPLCToolStripMenuItem;
        private ToolStripMenuItem pLCRunToolStripMenuItem;
        private ToolStripMenuItem startMonitorToolStripMenuItem;
        private ToolStripMenuItem lockToolStripMenuItem;
        private ToolStripMenuItem statusToolStripMenuItem;
        private ToolStripMenuItem interlockViewToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem viewCrossRefToolStripMenuItem;
        private ContextMenuStrip obroVelLadderContextMenuStrip;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem CrossReference;
        private ToolStripSeparator toolStripSeparator4;
    }
}
