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

        /// <summary>
        /// The question files the website stand-in serves.
        /// </summary>
        protected static string SiteFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site"); }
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
        /// From a timer of the modal loop that shows it, runs the action on the shown dialog of
        /// type T until the action returns true.
        /// </summary>
        protected static void WhenShown<T>(Func<T, bool> act) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (f is T && f.Visible && f.Modal && act((T)f))
                    {
                        timer.Stop();
                        return;
                    }
                }
            };
            timer.Start();
        }

        protected static void SelectQuestion(Form1 form, int index)
        {
            Get<ListView>(form, "qslist").Items[index].Selected = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Adds the tool as a double click on it does.
        /// </summary>
        protected static void AddTool(Form1 form, string tool)
        {
            Call(form, "AddSelectedToolToSteps", tool);
            Call(form, "SelectNewItemInSolutionSteps");
        }

        /// <summary>
        /// Double-clicks the tool as Mono raises it: a press counted as the second click, then
        /// DoubleClick on the button's release.
        /// </summary>
        protected static void DoubleClickTool(Form1 form, string tool)
        {
            ListView tools = Get<ListView>(form, "tools");
            System.Drawing.Rectangle item = tools.Items[tool].Bounds;
            Call(form, "tools_MouseDown", tools, new MouseEventArgs(MouseButtons.Left, 2, item.X + 5, item.Y + 5, 0));
            Call(form, "tools_DoubleClick", tools, EventArgs.Empty);
        }

        /// <summary>
        /// Types the value into the row's value cell and ends the edit.
        /// </summary>
        protected static void TypeValue(Form1 form, int row, string value)
        {
            DataGridView grid = Get<DataGridView>(form, "paramlist");
            grid.Rows[row].Cells[1].Value = value;
            Call(form, "paramlist_CellEndEdit", grid, new DataGridViewCellEventArgs(1, row));
        }
    }
}
