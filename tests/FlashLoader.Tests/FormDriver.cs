using System;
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

        public T Find<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public void WaitFor(Func<bool> condition, int seconds, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Get(condition))
            {
                Assert.True(DateTime.Now < end, "Timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            if (thread.IsAlive)
                Do(Form.Close);
            thread.Join(20000);
        }
    }
}
