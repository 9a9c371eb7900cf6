using System;
using System.ComponentModel;
using System.Data;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace PWSTouchService
{
    /// <summary>
    /// Windows service that polls every two seconds and switches the touch panel to the mode held
    /// in the registry.
    /// </summary>
    public class Service1 : ServiceBase
    {
        /// <summary>
        /// Opened under HKEY_LOCAL_MACHINE, so the wanted mode applies to the whole machine.
        /// </summary>
        private const string keyName = @"software\Advantech\TouchMode";

        private System.ComponentModel.IContainer components;

        //TouchModeINITIALIZE
        [DllImport("TouchModeLib.dll", EntryPoint = "INITIALIZE", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool TouchModeINITIALIZE();

        //TouchModeDEINITIALIZE
        [DllImport("TouchModeLib.dll", EntryPoint = "DEINITIALIZE", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool TouchModeDEINITIALIZE();

        //GetTouchMode
        [DllImport("TouchModeLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetTouchMode(ref byte mode);

        //SetTouchMode
        [DllImport("TouchModeLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetTouchMode(int mode);


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

        #endregion
        public Service1()
        {
            InitializeComponent();
        }

        private bool doWork;
        private Thread thread;
        
        protected override void OnStart(string[] args)
        {
            // The native library is set up before the polling thread starts, so no Get or Set
            // call runs uninitialised. A library that fails to load stops the start, so the
            // service is not reported running while it does nothing.
            TouchModeINITIALIZE();
            doWork = true;
            thread = new Thread(DoWork);
            thread.Start();
        }

        protected override void OnStop()
        {
            if (thread != null)
            {
                if (thread.IsAlive)
                {
                    doWork = false;
                    // Abort ends the thread even while it sleeps, so stopping does not wait for
                    // the two-second pause; Join waits until it has left any native call.
                    thread.Abort();
                    thread.Join();
                }
            }
            // Called after the worker is stopped so no native call runs once the library is torn
            // down.
            TouchModeDEINITIALIZE();
        }

        private void DoWork()
        {
            // 0xFF is the starting value; if GetTouchMode fails it keeps the last mode read.
            byte mode = 0xFF;
            byte touchModeInReg;
            string value = null;

             while (doWork)
             {
                 // The current device mode is read first so a switch happens only when it differs
                 // from the wanted one.
                 GetTouchMode(ref mode);

                 try
                 {
                     RegistryKey myKeyAdvantechTouchMode = Registry.LocalMachine.OpenSubKey(keyName);
                     if (myKeyAdvantechTouchMode != null)
                     {
                         // A missing value gives "Not found"; a number is taken as its text.
                         value = Convert.ToString(myKeyAdvantechTouchMode.GetValue("TouchMode", "Not found"));
                         myKeyAdvantechTouchMode.Close();
                     }
                 }
                 catch (Exception ex)
                 {
                     
                 }

                 // Only text that parses as 0 to 255 is used; if the key is missing, the last
                 // value read is used again.
                 if (value != null && value != "Not found" && byte.TryParse(value, out touchModeInReg) && mode != touchModeInReg)
                 {
                     SetTouchMode(touchModeInReg);
                 }
                 // Two seconds between polls sets how quickly a registry change reaches the
                 // device.
                 Thread.Sleep(2000);
             }
        }

    }
}
