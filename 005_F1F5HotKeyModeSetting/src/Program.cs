/*
 * Starts the application by registering handlers that show an unhandled exception's message in a
 * message box, then runs Form1 on an STA thread until that form closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace F1_F5_HotKeyModeSetting
{
    /// <summary>
    /// Pairs a program to run with its parameter string.
    /// </summary>
    public struct ExecuteProgramStruct
    {
        public string sExecuteProgram;
        public string sExecuteParameter;
        public ExecuteProgramStruct(string sProgram, string sParameter)
        {
            sExecuteProgram = sProgram;
            sExecuteParameter = sParameter;
        }
    }
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Registered before Application.Run so that exceptions from the form's message loop,
            // as well as from other threads, reach a handler.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, "Unhandled Thread Exception");
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show((e.ExceptionObject as Exception).Message, "Unhandled UI Exception");
        }
    }
}
