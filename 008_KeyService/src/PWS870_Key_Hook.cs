using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using System.Management;
using System.IO;
using System.Media;


using Windows7.Sensors;
using System.Timers;

using CoreAudioApi;


namespace Key_Service
{
    public partial class PWS870_Key_Hook : Form
    {
        /// <summary>
        /// Cdecl entry points of the native I/O library; ADV_IOPORT_LOCK_INITIALIZE is called in
        /// the constructor before any read or write below, and ADV_IOPORT_LOCK_DEINITIALIZE is
        /// called last in FormClosing.
        /// </summary>
        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ADV_IOPORT_LOCK_INITIALIZE")]
        public static extern void ADV_IOPORT_LOCK_INITIALIZE();

        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ADV_IOPORT_LOCK_DEINITIALIZE")]
        public static extern void ADV_IOPORT_LOCK_DEINITIALIZE();

        /// <summary>
        /// The ReadData variants take one, two or three command values and fill the result into the
        /// byte passed by ref; callers start that byte at a default so a failed read leaves a known
        /// value.
        /// </summary>
        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ADV_IOPORT_LOCK_ReadData2")]
        public static extern uint ADV_IOPORT_LOCK_ReadData2(uint cmd1, uint cmd2, ref byte data);

        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ADV_IOPORT_LOCK_ReadData3")]
        public static extern uint ADV_IOPORT_LOCK_ReadData3(uint cmd1, uint cmd2, uint cmd3, ref byte data);

        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ADV_IOPORT_LOCK_ReadData")]
        public static extern uint ADV_IOPORT_LOCK_ReadData(uint cmd, ref byte data);

        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ADV_IOPORT_LOCK_WriteData")]
        public static extern uint ADV_IOPORT_LOCK_WriteData(uint cmd1, byte data);

        /// <summary>
        /// Win32 INI writer used by ExecuteHUAWEITool to set one key in the tool's config file.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);

        /// <summary>
        /// Compared with KeyEventArgs.KeyValue in MyKeyUp; each of the first five maps to an index
        /// 0 to 4 passed to F1_F5HotKey.runHotKeyFunction.
        /// </summary>
        private const int F1_SCANCODE = 74;
        private const int F2_SCANCODE = 76;
        private const int F3_SCANCODE = 78;
        private const int F4_SCANCODE = 84;
        private const int F5_SCANCODE = 64;
        /// <summary>
        /// These two values queue an AT command on the WWAN serial port instead of acting locally.
        /// </summary>
        private const int PSENSOR_APPROACH_SCANCODE = 62;
        private const int PSENSOR_LEAVE_SCANCODE = 63;

        private const string HUAWEI_CONFIG_FILE_NAME = "config.ini";
        private const string HUAWEI_MTOOL_DIRECTORY_NAME = "MtoolVer2009";

        /// <summary>
        /// Win32 class style CS_NOCLOSE, ORed into the window class in CreateParams.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        /// <summary>
        /// Registry key whose values F1 and F2 hold program paths launched from MyKeyUp.
        /// </summary>
        private static string sStrRegKeyName = "HKEY_CURRENT_USER\\Software\\Advantech\\FunctionKey\\Program";
        /// <summary>
        /// Registry key whose value Name receives the detected WWAN module name, or an empty string
        /// when no interface is found at startup.
        /// </summary>
        private static string sStrRegKeyName_WWAN = "HKEY_CURRENT_USER\\Software\\Advantech\\WWAN_Module";
        private static string sStrRegValueNameF1 = "F1";
        private static string sStrRegValueNameF2 = "F2";

        private enum WWANInterfaceType
        {
            UNKNOWN = 0,
            COM = 1,
            HUAWEI = 2,
        }

        private UserActivityHook actHook;
        private MMDevice device;
        /// <summary>
        /// Bit 0 of the status byte, so always 0 or 1; baseline that timer1_Tick compares against.
        /// </summary>
        private int ACINStatus;
        /// <summary>
        /// Bit 1 of the status byte, so always 0 or 2, never 1.
        /// </summary>
        private int CradleStatus;
        private DeviceType deviceType;
        private SerialPort serialPort;
        /// <summary>
        /// Set by ExecuteHUAWEITool and read by GetWWANModuleName_HUAWEI, so the tool must run
        /// first in each attempt.
        /// </summary>
        private string HUAWEI_MODULE_NAME_FILE_PATH;
        private WWANInterfaceType WWANInterface;
        private Thread t;
        private bool IsRunning;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, not the UI thread, which is why the
        /// serial-port state it touches is guarded by lockObject.
        /// </summary>
        private System.Timers.Timer checkComPortTimer;

        private IgnitionAlert mIgnitionAlert = new IgnitionAlert();
        /// <summary>
        /// Volume in tenths, 0 to 10; MasterVolumeLevelScalar is mVolume / 10.
        /// </summary>
        private int mVolume = 0;
        private VolumeOSD volumeOSD = new VolumeOSD();
        private BrightnessOSD brightnessOSD = new BrightnessOSD();
        private AutoRotation7 autoRatation7 = new AutoRotation7();
        /// <summary>
        /// Serialises every use of serialPort between CheckCOM, the module-name read and
        /// ATcmdThread.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Becomes true once a non-empty module name has been written to the registry; until then
        /// every timer tick keeps trying.
        /// </summary>
        private bool GetWWAN_Name = false;
        private bool IsCOMOpen = false;
        private bool IsWWANReady = false;

        public PWS870_Key_Hook()
        {
            // InitializeComponent must run first so timer1 and notifyIcon1 exist before they are
            // used below.
            InitializeComponent();

            t = new Thread(new ThreadStart(tCallback));

            checkComPortTimer = new System.Timers.Timer();
            checkComPortTimer.Interval = 1000;
            checkComPortTimer.Elapsed += new ElapsedEventHandler(cTimer_Elapsed);
            checkComPortTimer.Start();

            // Must precede the status, ID and register calls that follow.
            ADV_IOPORT_LOCK_INITIALIZE();

            actHook = new UserActivityHook();
            actHook.KeyUp += new KeyEventHandler(MyKeyUp);

            this.WindowState = FormWindowState.Minimized;

            MMDeviceEnumerator devEnum = new MMDeviceEnumerator();
            device = devEnum.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
            // Converts the 0.0 to 1.0 scalar to tenths: 0.47 gives 4.7, which Math.Round with two
            // digits keeps as 4.7 and the int cast truncates to 4.
            mVolume = (int)Math.Round(device.AudioEndpointVolume.MasterVolumeLevelScalar * 100f / 10f, 2, MidpointRounding.AwayFromZero);
            device.AudioEndpointVolume.OnVolumeNotification += new AudioEndpointVolumeNotificationDelegate(AudioEndpointVolume_OnVolumeNotification);

            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(OnPowerChange);

            // Reads the status byte once so timer1_Tick reports only later changes, not the state
            // at startup.
            byte status = 0;
            ADV_IOPORT_LOCK_ReadData2(128, 240, ref status);
            ACINStatus = status & 1;
            CradleStatus = status & 2;

            // Paired with the write of 0 to the same register in FormClosing.
            ADV_IOPORT_LOCK_WriteData(183, 1);

            // deviceType must be known before GetWWANInterface, because the COM port lookup
            // switches on it.
            deviceType = getDeviceType();
            WWANInterface = GetWWANInterface();
            if (WWANInterface == WWANInterfaceType.UNKNOWN)
            {
                try
                {
                    // Clears the stored module name when neither a COM port nor a matching PnP
                    // device is found; a failure only shows a message box.
                    Registry.SetValue(sStrRegKeyName_WWAN, "Name", "");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            timer1.Start();
        }

        /// <summary>
        /// Each second: retries interface detection while it is UNKNOWN, keeps the COM port opened
        /// and probed, and tries to read the module name until one has been stored.
        /// </summary>
        private void cTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (WWANInterface == WWANInterfaceType.UNKNOWN)
            {
                WWANInterface = GetWWANInterface();
            }

            if (WWANInterface == WWANInterfaceType.COM)
            {
                // Until the name is known, the port is opened and probed on every tick so the name
                // read below can run.
                if (!GetWWAN_Name)
                {
                    CheckCOM();
                }
                else
                {
                    // After the name is stored, PWD_872 keeps the port checked, since the
                    // proximity AT commands need it, while PWD_870 releases the port.
                    if (deviceType == DeviceType.PWD_872)
                    {
                        CheckCOM();
                    }
                    if (IsCOMOpen && deviceType == DeviceType.PWD_870)
                        CloseCOM();
                }
            }

            if (!GetWWAN_Name)
            {
                string moduleName = string.Empty;
                if (WWANInterface == WWANInterfaceType.HUAWEI)
                {
                    if (ExecuteHUAWEITool())
                        moduleName = GetWWANModuleName_HUAWEI();
                }
                else if (WWANInterface == WWANInterfaceType.COM)
                {
                    // The COM name read runs only after CheckCOM has opened the port and seen the
                    // module answer "OK", and under the same lock as the other port users.
                    if (IsCOMOpen && IsWWANReady)
                        lock (lockObject)
                            moduleName = GetWWANModuleName_COM(deviceType);
                }

                if (moduleName != string.Empty && WWANInterface != WWANInterfaceType.UNKNOWN)
                {
                    try
                    {
                        // A registry failure is swallowed and GetWWAN_Name stays false, so the
                        // next tick tries again.
                        Registry.SetValue(sStrRegKeyName_WWAN, "Name", moduleName);
                        if (moduleName != string.Empty)
                            GetWWAN_Name = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void tCallback()
        {
        }

        /// <summary>
        /// Only Suspend acts, writing 1 to register 253 through the I/O library; Resume leaves the
        /// hardware alone.
        /// </summary>
        private void OnPowerChange(object s, PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {
                case PowerModes.Resume:
                    break;
                case PowerModes.Suspend:
                    ADV_IOPORT_LOCK_WriteData(253, 1);
                    break;
            }
        }

        /// <summary>
        /// The audio callback can arrive off the UI thread, so it re-enters itself through Invoke
        /// and updates mVolume only on the UI thread.
        /// </summary>
        private void AudioEndpointVolume_OnVolumeNotification(AudioVolumeNotificationData data)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AudioEndpointVolumeNotificationDelegate(AudioEndpointVolume_OnVolumeNotification), new object[] { data });
            }
            else
            {
                // Same tenths conversion as the constructor, keeping mVolume in step with volume
                // changes made elsewhere.
                mVolume = (int)Math.Round(data.MasterVolume * 100f / 10f, 2, MidpointRounding.AwayFromZero);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adding CS_NOCLOSE disables the window's Close command, so the tray menu item is
                // the way to close the form.
                cp.ClassStyle = cp.ClassStyle | CP_NOCLOSE_BUTTON;
                return cp;
            }
        }

        /// <summary>
        /// Runs for each key-up reported by UserActivityHook; the branches are tested in order and
        /// the first match wins, and any exception, from the registry, process start or audio
        /// device, is swallowed.
        /// </summary>
        public void MyKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyData names the key with modifiers, so only a plain F8 matches; F8 launches
                // the program stored under value F1.
                if (e.KeyData.ToString() == "F8")
                {
                    string program = (string)Registry.GetValue(sStrRegKeyName, sStrRegValueNameF1, "");
                    // An empty or nonexistent path is skipped.
                    if (program != "" && File.Exists(program))
                    {
                        Process.Start(program);
                    }
                }
                else if (e.KeyData.ToString() == "F5")
                {
                    // Plain F5 launches the program stored under value F2.
                    string program = (string)Registry.GetValue(sStrRegKeyName, sStrRegValueNameF2, "");
                    if (program != "" && File.Exists(program))
                    {
                        Process.Start(program);
                    }
                }
                else if (e.KeyValue == (int)Keys.F2)
                {
                    mIgnitionAlert.StopAlert();
                }
                else if (e.KeyValue == (int)Keys.F3)
                {
                    mIgnitionAlert.StartAlert();
                }
                else if (e.KeyValue == (int)Keys.F9)
                {
                    // Clamps at 10: from 9 or 10 the result is 10, otherwise it rises by one
                    // tenth.
                    mVolume = mVolume > 9 ? 10 : mVolume + 1;
                    device.AudioEndpointVolume.MasterVolumeLevelScalar = mVolume / 10f;
                    volumeOSD.SetVolume(mVolume);
                }
                else if (e.KeyValue == (int)Keys.F10)
                {
                    // Clamps at 0: from 0 it stays 0, otherwise it falls by one tenth.
                    mVolume = mVolume < 1 ? 0 : mVolume - 1;
                    device.AudioEndpointVolume.MasterVolumeLevelScalar = mVolume / 10f;
                    volumeOSD.SetVolume(mVolume);
                }
                else if (e.KeyValue == 85)
                {
                    // Both of these key values only read the level back from hardware and show it;
                    // the OSD shows the current value, a number from 1 to 8.
                    int brightness = int.Parse(ReadCurrentBrightness().ToString());
                    brightnessOSD.SetBrightness(brightness);
                }
                else if (e.KeyValue == 86)
                {
                    int brightness = int.Parse(ReadCurrentBrightness().ToString());
                    brightnessOSD.SetBrightness(brightness);
                }
                else if (e.KeyValue == F1_SCANCODE)
                {
                    // After each hot-key function the keyboard hook is reset through actHook.
                    F1_F5HotKey.runHotKeyFunction(0);
                    actHook.ResetKeyboardHook();
                }
                else if (e.KeyValue == F2_SCANCODE)
                {
                    F1_F5HotKey.runHotKeyFunction(1);
                    actHook.ResetKeyboardHook();
                }
                else if (e.KeyValue == F3_SCANCODE)
                {
                    F1_F5HotKey.runHotKeyFunction(2);
                    actHook.ResetKeyboardHook();
                }
                else if (e.KeyValue == F4_SCANCODE)
                {
                    F1_F5HotKey.runHotKeyFunction(3);
                    actHook.ResetKeyboardHook();
                }
                else if (e.KeyValue == F5_SCANCODE)
                {
                    F1_F5HotKey.runHotKeyFunction(4);
                    actHook.ResetKeyboardHook();
                }
                else if (e.KeyValue == PSENSOR_APPROACH_SCANCODE)
                {
                    // Queued on the thread pool so the serial write, its sleeps and waits for
                    // lockObject do not block the thread that raises KeyUp.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ATcmdThread), "AT^SCFG=\"Radio/Mtpl\",1,1");
                }
                else if (e.KeyValue == PSENSOR_LEAVE_SCANCODE)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ATcmdThread), "AT^SCFG=\"Radio/Mtpl\",1,2");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends one AT command with up to 3 attempts, each writing the command and a newline,
        /// waiting 50 ms and reading whatever has arrived; it stops at the first reply containing
        /// "OK".
        /// </summary>
        private void ATcmdThread(object cmd)
        {
            // Returns without sending when the port isn't open or the module hasn't answered yet.
            if (!IsCOMOpen || !IsWWANReady)
                return;

            lock (lockObject)
            {
                for (int retry = 0; retry < 3; retry++)
                {
                    string response = string.Empty;
                    try
                    {
                        serialPort.Write((string)cmd + Environment.NewLine);
                        Thread.Sleep(50);
                        response = serialPort.ReadExisting();
                    }
                    catch (Exception)
                    {
                    }
                    if (response.Contains("OK"))
                        break;
                }
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void PWS870_Key_Hook_Load(object sender, EventArgs e)
        {
            // Counts processes with this executable's name; more than one means another copy
            // already runs, so this one closes at once.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // The running copy keeps register 183; FormClosing leaves it alone.
                IsRunning = true;
                this.Close();
            }
            this.Hide();
        }

        private void PWS870_Key_Hook_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void PWS870_Key_Hook_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each OSD is shown and then closed before the form finishes closing.
            volumeOSD.Show();
            volumeOSD.Close();
            brightnessOSD.Show();
            brightnessOSD.Close();
            // Stops the rotation thread and alert so no background work outlives the form.
            autoRatation7.StopThread();
            mIgnitionAlert.StopAlert();
            // Under Mono the tray icon is not disposed with the form; its finalizer then holds the exit.
            notifyIcon1.Visible = false;

            // Only closes here; CloseCOM, which also disposes and resets the flags, is not used on
            // this path.
            if (serialPort != null)
                serialPort.Close();

            if (checkComPortTimer != null)
            {
                checkComPortTimer.Stop();
                checkComPortTimer.Close();
            }

            // The register written with 1 at startup is reset before the I/O library is
            // deinitialized, unless another copy runs on.
            if (!IsRunning)
                ADV_IOPORT_LOCK_WriteData(183, 0);
            // Deinitialization comes after every write to the library in this method.
            ADV_IOPORT_LOCK_DEINITIALIZE();
        }

        /// <summary>
        /// Returns the brightness level from the I/O library, limited to 1 to 8: a read of 0 or 9
        /// gives 1, and so does any exception.
        /// </summary>
        private uint ReadCurrentBrightness()
        {
            try
            {
                byte level = 1;
                ADV_IOPORT_LOCK_ReadData3(23, 5, 24, ref level);
                if (level < 1 || level > 8)
                {
                    level = 1;
                }
                return level;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Picks the port lookup by board type; UNKNOWN boards get null, which GetWWANInterface
        /// treats as no COM interface.
        /// </summary>
        private string GetWWAN_COMPortName()
        {
            string portName = null;
            switch (deviceType)
            {
                case DeviceType.PWD_870:
                    portName = GetModemComport();
                    break;
                case DeviceType.PWD_872:
                    portName = GetGemaltoComPort();
                    break;
            }
            return portName;
        }

        /// <summary>
        /// Queries WMI for POTS modems and returns AttachedTo of the last modem whose Status is
        /// "OK", or null if none or if the query throws.
        /// </summary>
        private string GetModemComport()
        {
            string portName = null;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_POTSModem ");
                foreach (ManagementObject modem in searcher.Get())
                {
                    if ((string)modem["Status"] == "OK")
                    {
                        portName = (string)modem["AttachedTo"];
                    }
                }
            }
            catch (Exception)
            {
            }
            return portName;
        }

        /// <summary>
        /// Scans WMI PnP entities for one whose DeviceID contains the fixed VID/PID string and
        /// whose caption contains "PORT 1", and returns the port name from that caption.
        /// </summary>
        private string GetGemaltoComPort()
        {
            string portName = null;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT DeviceID, Caption FROM Win32_PnPEntity");
                foreach (ManagementObject entity in searcher.Get())
                {
                    if (string.IsNullOrEmpty((string)entity["DeviceID"]) || string.IsNullOrEmpty((string)entity["Caption"]))
                        continue;
                    if (!entity["DeviceID"].ToString().ToUpper().Contains("VID_1E2D&PID_0061"))
                        continue;

                    string caption = entity["Caption"].ToString().ToUpper();
                    if (caption.Contains("PORT 1"))
                    {
                        // Takes text from the first "COM" up to the last ")": caption "X PORT 1
                        // (COM7)" gives start at "COM7)" and returns "COM7"; an end before start
                        // throws and is swallowed.
                        int start = caption.IndexOf("COM");
                        int end = caption.LastIndexOf(")");
                        if (start != -1 && end != -1)
                            portName = caption.Substring(start, end - start);
                    }
                }
            }
            catch (Exception)
            {
            }
            return portName;
        }

        /// <summary>
        /// Any open port is closed first, then a new one is opened with DTR on and 3000 ms
        /// timeouts; an open failure is swallowed and reported through IsOpen.
        /// </summary>
        private bool OpenCOM(string COM_Name)
        {
            CloseCOM();
            try
            {
                serialPort = new SerialPort();
                serialPort.DtrEnable = true;
                serialPort.WriteTimeout = 3000;
                serialPort.ReadTimeout = 3000;
                serialPort.PortName = COM_Name;
                serialPort.Open();
            }
            catch (Exception)
            {
            }
            return serialPort.IsOpen;
        }

        /// <summary>
        /// Releases the port and clears both flags together, so IsCOMOpen and IsWWANReady are never
        /// true without a port object.
        /// </summary>
        private void CloseCOM()
        {
            if (serialPort == null)
                return;

            serialPort.Close();
            serialPort.Dispose();
            serialPort = null;
            GC.Collect();
            IsCOMOpen = false;
            IsWWANReady = false;
        }

        /// <summary>
        /// Sends "at" at most twice, waiting 100 ms each time, and reports true on the first reply
        /// containing "OK"; write errors count as a failed try.
        /// </summary>
        private bool CheckWWANReady()
        {
            for (int retry = 0; retry < 2; retry++)
            {
                try
                {
                    serialPort.Write("at" + Environment.NewLine);
                    Thread.Sleep(100);
                    string response = serialPort.ReadExisting();
                    if (response.Length != 0 && response.Contains("OK"))
                        return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Sends "ati" up to twice until the reply holds both the echo and "OK", then takes the
        /// third line of the reply.
        /// </summary>
        private string GetWWANModuleName_COM(DeviceType deviceType)
        {
            string moduleName = string.Empty;
            try
            {
                string response = string.Empty;
                for (int retry = 0; retry < 2; retry++)
                {
                    serialPort.Write("ati" + Environment.NewLine);
                    Thread.Sleep(100);
                    response = serialPort.ReadExisting();
                    if (response.Contains("ati") && response.Contains("OK"))
                        break;
                }

                string[] lines = response.Split(new char[] { '\n' });
                switch (deviceType)
                {
                    case DeviceType.PWD_870:
                        // PWD_870 drops the first 6 characters: a third line "ABCDEFname\r"
                        // becomes "name"; a short reply throws and leaves the name empty.
                        moduleName = lines[2].Substring(6).Trim();
                        break;
                    case DeviceType.PWD_872:
                        moduleName = lines[2].Trim();
                        break;
                }
            }
            catch (Exception)
            {
            }
            return moduleName;
        }

        /// <summary>
        /// Reads two ID bytes: 3 and 2 mean PWD_870, 3 and 3 mean PWD_872, and any other pair is
        /// UNKNOWN.
        /// </summary>
        private DeviceType getDeviceType()
        {
            byte id1 = 0;
            byte id2 = 0;
            ADV_IOPORT_LOCK_ReadData2(224, 161, ref id1);
            ADV_IOPORT_LOCK_ReadData2(224, 162, ref id2);

            if (id1 == 3 && id2 == 2)
                return DeviceType.PWD_870;
            if (id1 == 3 && id2 == 3)
                return DeviceType.PWD_872;
            return DeviceType.UNKNOWN;
        }

        /// <summary>
        /// True when bit 1 of the byte read with command 242 is set.
        /// </summary>
        private bool CheckWWANModule()
        {
            byte status = 0;
            ADV_IOPORT_LOCK_ReadData(242, ref status);
            return (status & 2) != 0;
        }

        /// <summary>
        /// The tool directory is taken from the current working directory, not the executable's
        /// folder, and the output path is set even when that directory is missing.
        /// </summary>
        private bool ExecuteHUAWEITool()
        {
            string toolDirectory = Environment.CurrentDirectory + "\\" + HUAWEI_MTOOL_DIRECTORY_NAME;
            HUAWEI_MODULE_NAME_FILE_PATH = Path.Combine(toolDirectory, "moduleName.txt");

            if (!Directory.Exists(toolDirectory))
                return false;

            // Points the tool's [LOG] PATH key at the output file that GetWWANModuleName_HUAWEI
            // reads afterwards.
            WritePrivateProfileString("LOG", "PATH", HUAWEI_MODULE_NAME_FILE_PATH, Path.Combine(toolDirectory, HUAWEI_CONFIG_FILE_NAME));

            Process tool = new Process();
            tool.StartInfo.FileName = Path.Combine(toolDirectory, "Mtool.exe");
            tool.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            tool.Start();
            // Waits at most 10 seconds; a tool still running then is killed and the attempt counts
            // as failed.
            tool.WaitForExit(10000);

            if (!tool.HasExited)
            {
                tool.Kill();
                tool.Dispose();
                return false;
            }
            tool.Dispose();
            return true;
        }

        /// <summary>
        /// Reads the ninth line of the tool's output and returns its fourth space-separated field:
        /// "a b c NAME" gives "NAME"; repeated spaces produce empty fields that shift the index.
        /// </summary>
        private string GetWWANModuleName_HUAWEI()
        {
            string moduleName = string.Empty;
            if (File.Exists(HUAWEI_MODULE_NAME_FILE_PATH))
            {
                string[] lines = File.ReadAllLines(HUAWEI_MODULE_NAME_FILE_PATH);
                string[] fields = lines[8].Split(new char[] { ' ' });
                moduleName = fields[3];
            }
            return moduleName;
        }

        /// <summary>
        /// A COM port name wins; otherwise any PnP device whose name starts with HUAWEI selects
        /// that interface, and neither gives UNKNOWN.
        /// </summary>
        private WWANInterfaceType GetWWANInterface()
        {
            string comPort = GetWWAN_COMPortName();
            if (comPort != null)
                return WWANInterfaceType.COM;

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select Name from Win32_PnPEntity where Name like 'HUAWEI%'");
            if (searcher.Get().Count > 0)
                return WWANInterfaceType.HUAWEI;
            return WWANInterfaceType.UNKNOWN;
        }

        /// <summary>
        /// The port lookup runs before taking the lock, so the WMI query does not hold up the AT
        /// commands.
        /// </summary>
        private void CheckCOM()
        {
            string comPort = GetWWAN_COMPortName();
            // The port is opened and probed under the lock that the proximity commands take.
            lock (lockObject)
            {
                // A port that disappeared clears both flags but leaves the port object for the
                // next OpenCOM to close.
                if (comPort == null)
                {
                    IsCOMOpen = false;
                    IsWWANReady = false;
                }
                else
                {
                    if (!IsCOMOpen)
                    {
                        if (!OpenCOM(comPort))
                        {
                            IsCOMOpen = false;
                            return;
                        }
                        IsCOMOpen = true;
                    }

                    // Once the module has answered, IsWWANReady stays true even if a later probe
                    // fails, until CloseCOM resets it.
                    if (CheckWWANReady() || IsWWANReady)
                        IsWWANReady = true;
                    else
                        IsWWANReady = false;
                }
            }
        }

        /// <summary>
        /// Polls the same status byte as the constructor and reports only changes in bit 0 and bit
        /// 1.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            byte status = 0;
            ADV_IOPORT_LOCK_ReadData2(128, 240, ref status);
            int acIn = status & 1;
            int cradle = status & 2;

            if (ACINStatus != acIn)
            {
                // Bit 0 going to 0 reports AC removed, going to 1 reports AC inserted.
                if (acIn == 0)
                    notifyIcon1.ShowBalloonTip(500, "", "AC-IN was removed", ToolTipIcon.Info);
                else
                    notifyIcon1.ShowBalloonTip(500, "", "AC-IN was inserted", ToolTipIcon.Info);
                ACINStatus = acIn;
            }

            if (CradleStatus != cradle)
            {
                notifyIcon1.Visible = false;
                notifyIcon1.Visible = true;
                // The message is chosen by the old value: CradleStatus 0 with a new value of 2
                // means the cradle was inserted, and 2 turning to 0 means it was removed.
                if (CradleStatus == 0)
                {
                    notifyIcon1.ShowBalloonTip(500, "", "Cradle was inserted", ToolTipIcon.Info);
                }
                else
                {
                    notifyIcon1.ShowBalloonTip(500, "", "Cradle was removed", ToolTipIcon.Info);
                }
                CradleStatus = cradle;
            }
        }
    }
}
