/*
 * Entry point: enables visual styles and GDI+ text rendering defaults, then runs the message loop
 * on a newly created form until that form closes.
 */
using System;
using System.Windows.Forms;

namespace Key_Service
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new PWS870_Key_Hook());
        }

    }
}
