using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelvoTix.Tests
{
    /// <summary>
    /// Runs test code on one UI thread with a message loop, and answers the modal dialogs it
    /// opens: message boxes by the text of a button, other forms by a test's own action.
    /// </summary>
    static class Ui
    {
        static Control marshal;
        static Queue<object> answers = new Queue<object>();

        /// <summary>
        /// The text of every message box shown, in order.
        /// </summary>
        public static List<string> Messages = new List<string>();

        /// <summary>
        /// Not a static constructor: the UI thread reads this class's fields, which would wait for
        /// a running type initializer.
        /// </summary>
        static Control Marshal
        {
            get
            {
                lock (typeof(Ui))
                    if (marshal == null)
                        Start();
                return marshal;
            }
        }

        static void Start()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                Control control = new Control();
                control.CreateControl();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerDialog();
                timer.Start();
                marshal = control;
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public static void Run(Action action)
        {
            Marshal.Invoke(action);
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)Marshal.Invoke(func);
        }

        /// <summary>
        /// Queues the button that answers the next message box.
        /// </summary>
        public static void Answer(string button)
        {
            lock (answers) answers.Enqueue(button);
        }

        /// <summary>
        /// Queues an action that answers the next modal form other than a message box.
        /// </summary>
        public static void Answer(Action<Form> action)
        {
            lock (answers) answers.Enqueue(action);
        }

        /// <summary>
        /// Queues the file name that answers the next open or save file dialog.
        /// </summary>
        public static void AnswerFileDialog(string path)
        {
            Answer(form =>
            {
                Controls(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Controls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
            });
        }

        /// <summary>
        /// Pumps the UI thread until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!Run(condition))
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        public static string LastMessage
        {
            get { return Messages.LastOrDefault(); }
        }

        static void AnswerDialog()
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (form == null)
                return;

            FieldInfo textField = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            object answer = null;
            lock (answers)
                if (answers.Count > 0 && (answers.Peek() is string) == (textField != null))
                    answer = answers.Dequeue();

            if (textField != null)
            {
                Messages.Add((string)textField.GetValue(form));
                List<Button> buttons = Controls(form).OfType<Button>().ToList();
                Button button = buttons.FirstOrDefault(b => b.Text.Replace("&", "") == (string)answer) ?? buttons.First();
                button.PerformClick();
            }
            else if (answer != null)
                ((Action<Form>)answer)(form);
            else
                form.Close();
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in Controls(control))
                    yield return child;
            }
        }
    }
}
