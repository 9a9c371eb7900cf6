using System;
using System.Diagnostics;
using System.Linq;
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
        /// Waits up to MS milliseconds for an open form of the type named that passes OK (run on the UI
        /// thread) and returns it, or null when none came.
        /// </summary>
        public static Form Opened(string type, Func<Form, bool> ok, int ms = 10000)
        {
            Form found = null;
            Within(ms, () => (found = Get(host, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && ok(f)))) != null);
            return found;
        }

        /// <summary>
        /// Waits for a message box, closes it as its OK button would and returns its text (Mono's
        /// MessageBoxForm keeps it in msgbox_text).
        /// </summary>
        public static string DismissMessage()
        {
            Form box = Opened("MessageBoxForm", f => true);
            if (box == null) return null;
            string text = null;
            Run(() =>
            {
                text = (string)Field(box, "msgbox_text");
                box.DialogResult = DialogResult.OK;
                box.Close();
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
            Form form = Opened(type, f => f.Visible);
            Assert.True(form != null, type + " did not show");
            System.Drawing.Point middle = Get(host, () => form.PointToScreen(new System.Drawing.Point(form.ClientSize.Width / 2, form.ClientSize.Height / 2)));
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
