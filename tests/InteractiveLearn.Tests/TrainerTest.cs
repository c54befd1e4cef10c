using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InteractiveLearn.Tests
{
    /// <summary>
    /// Each test runs in a folder of its own, holding a copy of the shipped questions file, with
    /// the learner's state kept in a config folder of its own.
    /// </summary>
    public abstract class TrainerTest : IDisposable
    {
        protected readonly string WorkDir;
        protected readonly string QFile;

        protected TrainerTest()
        {
            WorkDir = Path.Combine(Path.GetTempPath(), "itrainer-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(WorkDir, "config"));
            QFile = Path.Combine(WorkDir, "EQuestions.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EQuestions.xml"), QFile);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(WorkDir, "config"));
            Directory.SetCurrentDirectory(WorkDir);
        }

        public void Dispose()
        {
            foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                f.Dispose();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(WorkDir, true);
        }

        protected string StudentFile
        {
            get { return Path.Combine(WorkDir, "config", "iTrainer", "EStudent.xml"); }
        }

        /// <summary>
        /// Starts the main window as Program.Main does and lets it settle.
        /// </summary>
        protected static Form1 StartForm()
        {
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static T Get<T>(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)f.GetValue(o);
        }

        protected static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Runs the action on the first open form of type T once it is shown, from a timer of the
        /// modal loop that shows it.
        /// </summary>
        protected static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible)
                    {
                        timer.Stop();
                        act((T)f);
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
