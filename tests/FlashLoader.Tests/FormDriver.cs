using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using protocol3KSim;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlashLoader.Tests
{
    /// <summary>
    /// Runs Form2 on a UI thread of its own, as Program.Main does, and lets a test
    /// drive it from outside through Invoke.
    /// </summary>
    class FormDriver : IDisposable
    {
        readonly Thread thread;
        public Form2 Form;

        public FormDriver()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                Form = new Form2();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(shown.WaitOne(20000), "Form2 was not shown");
        }

        public T Get<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        /// <summary>Starts an action on the UI thread without waiting, as it may open a modal window.</summary>
        public void Do(Action act)
        {
            Form.BeginInvoke(act);
        }

        /// <summary>Finds one of Form2's controls; call it on the UI thread.</summary>
        public T Find<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public void Click(string button)
        {
            Do(() => Find<Button>(button).PerformClick());
        }

        public void WaitFor(Func<bool> condition, int seconds, string what)
        {
            Eventually(() => Get(condition), seconds, what);
        }

        public static void Eventually(Func<bool> condition, int seconds, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }

        /// <summary>Under Mono a modal dialog is a form of its own, found by its class name.</summary>
        Form Modal(string className)
        {
            return Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.GetType().Name == className);
        }

        /// <summary>Types the path into the open file dialog and presses "Open".</summary>
        public void AnswerFileDialog(string path)
        {
            WaitFor(() => Modal("DialogForm") != null, 10, "the file dialog");
            Get(() =>
            {
                Form dialog = Modal("DialogForm");
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox)
                    && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                return 0;
            });
        }

        /// <summary>Waits for a message box, closes it and returns its text.</summary>
        public string CloseMessageBox(int seconds)
        {
            WaitFor(() => Modal("MessageBoxForm") != null, seconds, "a message box");
            return Get(() =>
            {
                Form box = Modal("MessageBoxForm");
                box.Close();
                return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            });
        }

        public void Dispose()
        {
            if (thread.IsAlive)
                Do(Form.Close);
            thread.Join(20000);
        }
    }
}
