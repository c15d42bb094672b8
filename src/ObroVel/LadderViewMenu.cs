/*
 * Adds an "ObroVel" drop-down menu to a ladder editor with Compile, Run, Start/Stop Monitor and
 * Status commands. Item states follow ConnectionManager's connection and monitoring flags. They
 * are recomputed when the menu's visibility changes and on connect or disconnect events. The
 * constructor subscribes to the static ConnectionManager events and OnDispose removes those
 * handlers, so a disposed menu is no longer referenced or updated by them.
 */
using System;
using System.Windows.Forms;
using ObroVel;
using TelvoTix.Studio;
using TelvoTix;

namespace ObroVel
{
    public class LadderViewMenu : ToolStripMenuItem
    {
        /// <summary>
        /// Its ladderProgramFile decides whether Compile is allowed and is the file passed to
        /// Compile.
        /// </summary>
        LadderEditor ladderView;

        ToolStripMenuItem menuItemMonitor = new ToolStripMenuItem();
        ToolStripMenuItem menuItemStatus = new ToolStripMenuItem();
        ToolStripMenuItem menuItemCompile = new ToolStripMenuItem();
        ToolStripMenuItem menuItemRun = new ToolStripMenuItem();

        public LadderViewMenu(LadderEditor ladderView)
        {
            Enabled = false;
            InitializeComponent();
            Text = "ObroVel";

            menuItemCompile.Text = "Compile";
            menuItemCompile.Click += new System.EventHandler(this.OnCompileClicked);
            DropDownItems.Add(menuItemCompile);

            menuItemRun.Text = "Run";
            menuItemRun.Click += new System.EventHandler(this.OnRunClicked);
            DropDownItems.Add(menuItemRun);

            menuItemMonitor.Text = "Start Monitor";
            menuItemMonitor.Click += new System.EventHandler(this.OnMonitorClicked);
            DropDownItems.Add(menuItemMonitor);

            menuItemStatus.Text = "Status";
            menuItemStatus.Click += new System.EventHandler(this.OnStatusClicked);
            DropDownItems.Add(menuItemStatus);

            // Subroutine files cannot be compiled on their own here, so Compile starts disabled.
            if (ladderView.ladderProgramFile.IsSubroutine)
            {
                menuItemCompile.Enabled = false;
            }

            this.ladderView = ladderView;

            // Static events keep a reference to this menu until OnDispose removes these handlers.
            ConnectionManager.OnConnect += OnConnectionChanged;
            ConnectionManager.OnDisconnect += OnConnectionChanged;
            Disposed += OnDispose;
        }

        /// <summary>
        /// Recomputes every item when visibility changes, which also catches monitoring changes
        /// that OnConnectionChanged does not handle. The label reads "Stop Monitor" only when the
        /// connection is both monitoring and connected.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            menuItemMonitor.Text = ConnectionManager.Instance.Monitoring && ConnectionManager.Instance.Connected ? "Stop Monitor" : "Start Monitor";
            menuItemMonitor.Enabled = ConnectionManager.Instance.Connected;
            menuItemRun.Enabled = ConnectionManager.Instance.Connected;
            menuItemStatus.Enabled = ConnectionManager.Instance.Connected;
            menuItemCompile.Enabled = !ConnectionManager.Instance.Monitoring && !this.ladderView.ladderProgramFile.IsSubroutine;
            base.OnVisibleChanged(e);
        }

        void OnDispose(object sender, EventArgs e)
        {
            ConnectionManager.OnConnect -= OnConnectionChanged;
            ConnectionManager.OnDisconnect -= OnConnectionChanged;
        }

        void OnConnectionChanged(bool result)
        {
            // Invoke runs the update on the thread that owns Parent's handle. It resets the label
            // to "Start Monitor" and leaves Compile unchanged.
            Parent.Invoke(new Action(() =>
            {
                menuItemMonitor.Text = "Start Monitor";
                menuItemMonitor.Enabled = ConnectionManager.Instance.Connected;
                menuItemRun.Enabled = ConnectionManager.Instance.Connected;
                menuItemStatus.Enabled = ConnectionManager.Instance.Connected;
            }));
        }

        void OnMonitoringChanged(bool result)
        {
            menuItemMonitor.Text = ConnectionManager.Instance.Monitoring ? "Stop Monitor" : "Start Monitor";
            // Compile stays disabled while monitoring is active, and for a subroutine file.
            menuItemCompile.Enabled = !ConnectionManager.Instance.Monitoring && !this.ladderView.ladderProgramFile.IsSubroutine;
        }

        void OnMonitorClicked(object sender, System.EventArgs e)
        {
            // Toggles monitoring by passing the opposite of the current flag.
            ConnectionManager.Instance.MonitorProgram("", !ConnectionManager.Instance.Monitoring);
            
        }
        void OnRunClicked(object sender, System.EventArgs e)
        {
            ConnectionManager.Instance.RunProgram("");
        }

        void OnStatusClicked(object sender, System.EventArgs e)
        {
            IDE.Platform.GetStatusView(null, "", true);
        }

        void OnCompileClicked(object sender, System.EventArgs e)
        {
            // Compiles this editor's file within the active project.
            TelvoTix.IDE.Platform.Compile(TelvoTix.FileManager.ActiveProject, this.ladderView.ladderProgramFile);
        }

        #region written manually
        /// <summary>
        /// Disposes the container created in InitializeComponent before the base item is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
    }
}
