using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ImageAcquisition.Tests
{
    /// <summary>
    /// Answers the modal dialogs that the form opens while a test waits on it: a message box is
    /// recorded as "caption: text" and closed, any other dialog goes to Answer. Each tick also runs
    /// Tick, so that a test can act during a run. An exception that reaches the message loop is
    /// recorded as "exception: its type".
    /// </summary>
    public sealed class DialogAnswerer : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public Action<Form> Answer;
        public Action Tick;

        private readonly Timer timer = new Timer { Interval = 200 };

        public DialogAnswerer()
        {
            timer.Tick += (sender, e) =>
            {
                Tick?.Invoke();
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                    {
                        Messages.Add(dialog.Text + ": " + text.GetValue(dialog));
                        dialog.Close();
                    }
                    else Answer?.Invoke(dialog);
                }
            };
            timer.Start();
            Application.ThreadException += RecordException;
        }

        private void RecordException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Messages.Add("exception: " + e.Exception.GetType().Name);
        }

        public void Dispose()
        {
            Application.ThreadException -= RecordException;
            timer.Dispose();
        }
    }

    public static class Ui
    {
        public static MainForm Open()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ToolStripMenuItem Menu(Form form, string name)
        {
            return MenuItems(form.MainMenuStrip.Items).Single(item => item.Name == name);
        }

        private static IEnumerable<ToolStripMenuItem> MenuItems(ToolStripItemCollection items)
        {
            return items.OfType<ToolStripMenuItem>().SelectMany(item => new[] { item }.Concat(MenuItems(item.DropDownItems)));
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Pumps messages until done() holds or the seconds run out.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            return done();
        }
    }
}
