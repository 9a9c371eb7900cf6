using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs a form as a program does, on a UI thread of its own with its message loop, and reaches
    /// into it as a user would: clicks, typed text, and keys through X (xdotool).
    /// </summary>
    public static class Ui
    {
        // One UI thread for the whole run, as a program has: Mono's WinForms marshals every
        // SynchronizationContext.Send to the thread that made the first control.
        static readonly Control host;

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            Control made = null;
            var thread = new Thread(() =>
            {
                made = new Control();
                made.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            host = made;
        }

        /// <summary>Runs the action on the UI thread.</summary>
        public static void Run(Action a) { host.Invoke(a); }

        public static T Show<T>(Func<T> create) where T : Form
        {
            T form = null;
            var shown = new ManualResetEvent(false);
            Run(() =>
            {
                form = create();
                form.Shown += (s, e) => shown.Set();
                form.Show();
            });
            Assert.True(shown.WaitOne(30000), "the form did not show");
            Thread.Sleep(300);
            return form;
        }

        /// <summary>Runs the action on the UI thread without waiting for it.</summary>
        public static void Post(Action a) { host.BeginInvoke(a); }

        public static void Do(Control c, Action a) { Run(a); }

        public static R Get<R>(Control c, Func<R> f) { return (R)host.Invoke(f); }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static T Control<T>(Form form, string name) where T : Control { return (T)Field(form, name); }

        public static void Click(Control c)
        {
            Run(new Action(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty })));
        }

        public static void Close(Form form)
        {
            try { if (!form.IsDisposed) form.Invoke(new Action(form.Close)); } catch (ObjectDisposedException) { } catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Waits for a message box, closes it as its OK button would and returns its text (Mono's
        /// MessageBoxForm keeps it in msgbox_text).
        /// </summary>
        public static string DismissMessage()
        {
            string text = null;
            Within(10000, () =>
            {
                Run(() =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            text = (string)Field(f, "msgbox_text");
                            f.DialogResult = DialogResult.OK;
                            f.Close();
                            return;
                        }
                });
                return text != null;
            });
            return text;
        }

        /// <summary>Keys through the X server, as a keyboard would give them: xdotool ARGS.</summary>
        public static void X(string args)
        {
            using (var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>
        /// Waits for a form of the type named to show and puts the pointer on it, as a user's hand is
        /// before typing: with no window manager, X gives the keys to the window under the pointer.
        /// </summary>
        public static void PointAt(string type)
        {
            System.Drawing.Point middle = System.Drawing.Point.Empty;
            Assert.True(Within(10000, () => Get(host, () =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == type && f.Visible)
                    {
                        middle = f.PointToScreen(new System.Drawing.Point(f.ClientSize.Width / 2, f.ClientSize.Height / 2));
                        return true;
                    }
                return false;
            })), type + " did not show");
            X("mousemove " + middle.X + " " + middle.Y);
        }

        public static bool Within(int ms, Func<bool> ok)
        {
            for (var sw = Stopwatch.StartNew(); sw.ElapsedMilliseconds < ms; Thread.Sleep(100))
                if (ok()) return true;
            return ok();
        }
    }
}
