/*
 * Shows a topmost, borderless countdown form that shuts Windows down when the countdown runs out
 * unless it is cancelled. StartAlert reads the countdown minutes from the registry and an enable
 * flag from a native I/O port read. Only when that flag is set does it start a worker thread and
 * show the form. The worker updates the label once a second and, after the last second, calls the
 * OK handler, which moves to the UI thread and asks WMI for a shutdown. StopAlert or Cancel end
 * the worker and hide the form.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Key_Service
{
    public partial class IgnitionAlert : Form
    {
        private static string sStrRegKeyName = @"HKEY_CURRENT_USER\Software\Advantech\Ignition";
        private static string sStrRegValueCountDownTime = "CountDownTime";

        private bool mEnable;
        /// <summary>
        /// Countdown length in minutes; InitialReadRegistry keeps it within (0, 30] and otherwise
        /// uses 1.
        /// </summary>
        private float mTime;
        private Thread mCoundDownThread;

        private Button btnOK;
        private Button btnCancel;
        private Label lblAlert;
        private Label lblCountDown;
        private PictureBox pictureBox1;
        private Label label1;
        private Panel panel1;

        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ADV_IOPORT_LOCK_INITIALIZE();

        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ADV_IOPORT_LOCK_DEINITIALIZE();

        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint ADV_IOPORT_LOCK_ReadData(uint cmd, ref byte data);

        /// <summary>
        /// Loop flag for the worker; StopAlert clears it before aborting the thread.
        /// </summary>
        private bool mCountDown = true;

        public IgnitionAlert()
        {
            InitializeComponent();
        }

        private void IgnitionAlert_Load(object sender, EventArgs e)
        {
            // Opens the native port library that ReadIgnitionStatus reads through; the finalizer
            // closes it again.
            ADV_IOPORT_LOCK_INITIALIZE();
        }
        ~IgnitionAlert()
        {
            ADV_IOPORT_LOCK_DEINITIALIZE();
        }

        public void StartAlert()
        {
            // Refreshes mTime and mEnable on every start, so registry changes take effect at the
            // next alert.
            InitialReadRegistry();
            if (mEnable)
            {
                mCoundDownThread = new Thread(CoundDownThread);
                // Set before Start so the loop runs even after an earlier StopAlert cleared the
                // flag.
                mCountDown = true;
                mCoundDownThread.Start();
                Show();
            }
        }

        public void StopAlert()
        {
            if(mCoundDownThread != null)
            {
                mCountDown = false;
                // Abort breaks the worker out of its one-second Sleep, and Join waits for it to
                // end before the field is cleared.
                mCoundDownThread.Abort();
                mCoundDownThread.Join();
                mCoundDownThread = null;
            }

            Hide();
        }

        private void CoundDownThread()
        {
            // Example: mTime 1.5 gives 90 seconds; the label shows 01:30 first and 00:00 last,
            // then the count drops to -1 and the shutdown is requested about 90 seconds after
            // start.
            int countdownSeconds = (int)(mTime * 60);
            while (mCountDown)
            {
                UpdateUI(countdownSeconds);
                if (--countdownSeconds < 0)
                {
                    // Marshals to the UI thread itself, so calling it from this worker is allowed.
                    // The shutdown is asked for once, and the countdown ends there.
                    btnOK_Click(null, null);
                    break;
                }
                Thread.Sleep(1000);
            }
        }
        
        private void UpdateUI(int countdownSeconds)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the worker until the label has been set on the UI thread.
                Invoke(new Action<int>(UpdateUI), countdownSeconds);
            }
            else
                lblCountDown.Text = string.Format("{0:00}", countdownSeconds / 60) + ":" + string.Format("{0:00}", countdownSeconds % 60);
        }

        private void InitialReadRegistry()
        {
            try
            {
                float time;
                // A missing value yields the default "1"; a value that is not a string makes the
                // cast throw, so the catch block applies.
                if (!float.TryParse((string)Registry.GetValue(sStrRegKeyName, sStrRegValueCountDownTime, "1"), out time))
                {
                    time = 1.0f;
                }
                mEnable = ReadIgnitionStatus();

                // For example, "45" or "0" falls back to one minute.
                if ((time > 0) && (time <= 30))
                {
                    mTime = time;
                }
                else
                    mTime = 1.0f;
            }
            catch (Exception)
            {
                // Any failure here, including in the port read, enables the alert rather than
                // skipping it.
                mEnable = true;
                mTime = 1.0f;
            }
        }

        private void Shutdown()
        {
            ManagementClass mcWin32 = new ManagementClass("Win32_OperatingSystem");
            mcWin32.Get();

            // You can't shutdown without security privileges
            mcWin32.Scope.Options.EnablePrivileges = true;
            ManagementBaseObject mboShutdownParams =
                     mcWin32.GetMethodParameters("Win32Shutdown");

            // Flag 1 means we want to shut down the system. Use "2" to reboot.
            mboShutdownParams["Flags"] = "1";
            mboShutdownParams["Reserved"] = "0";
            // Calls Win32Shutdown on each operating-system instance with the shared parameters.
            foreach (ManagementObject manObj in mcWin32.GetInstances())
            {
                manObj.InvokeMethod("Win32Shutdown",
                                   mboShutdownParams, null);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Stops the worker before it can reach zero and call the OK handler.
            StopAlert();
            Hide();

        }

        private void btnOK_Click(object sender, EventArgs e)
        {

            if(InvokeRequired)
            {
                Invoke(new Action<object, EventArgs>(btnOK_Click), sender, e);
            }
            else
                Shutdown();
        }

        private bool ReadIgnitionStatus()
        {
            byte ioport = 0;
            // Any nonzero byte enables the alert; the byte starts at 0, so if the call leaves it
            // unchanged, the alert counts as disabled.
            ADV_IOPORT_LOCK_ReadData(251, ref ioport);
            if(ioport == 0)
            {
                return false;
            }
            else
                return true;
        }
    }
}
