using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelvoTix.Studio;

namespace TelvoTix.Tests
{
    /// <summary>
    /// The one studio of the test run, started as Program.Main starts it, with a project path.
    /// </summary>
    static class Studio
    {
        public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "telvotix-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        public static readonly string SamplePath = Path.Combine(Folder, "Sample.ldr");

        /// <summary>
        /// The explorer's node texts right after the start.
        /// </summary>
        public static List<string> StartupTree;

        static MainForm form;

        public static MainForm Form
        {
            get
            {
                if (form == null)
                {
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Sample.ldr"), SamplePath);
                    Ui.Run(() =>
                    {
                        form = new MainForm(SamplePath);
                        form.Show();
                        StartupTree = Tree();
                    });
                }
                return form;
            }
        }

        public static TreeView TreeView
        {
            get { return (TreeView)Field(ProjectExplorer.Instance, "explorerTreeView"); }
        }

        /// <summary>
        /// Every node of the explorer as its path of texts, e.g. "Sample/Ladder Programs/Main".
        /// </summary>
        public static List<string> Tree()
        {
            return Ui.Run(() => Nodes(TreeView.Nodes).Select(n => n.FullPath.Replace('\\', '/')).ToList());
        }

        public static TreeNode Node(string path)
        {
            return Ui.Run(() => Nodes(TreeView.Nodes).First(n => n.FullPath.Replace('\\', '/') == path));
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>
        /// Opens a copy of the sample project in a folder of its own.
        /// </summary>
        public static string OpenSampleCopy(string folder)
        {
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Folder, folder)).FullName, "Sample.ldr");
            File.Copy(SamplePath, path, true);
            if (Form != null)
                Ui.Run(() => FileManager.LoadProject(path));
            return path;
        }

        /// <summary>
        /// Opens the sample project again, as File > Open does.
        /// </summary>
        public static void OpenSample()
        {
            if (Form != null)
                Ui.Run(() => FileManager.LoadProject(SamplePath));
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Calls a private handler of a window, as its menu or control does.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
