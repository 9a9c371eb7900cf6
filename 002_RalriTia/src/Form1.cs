/*
 * Runs the camera window on several device types. It identifies the device from two ADC readings
 * taken through a native I/O port library, powers up the camera modules, lists up to two video
 * capture devices and hands the chosen one to a RalriTia session that previews, snaps and records.
 * The constructor starts the port library and finds the device type first. A pool thread then
 * powers the cameras and starts the ALC library (and, on PWD_872, the SunplusCam library) before
 * returning to the UI thread to fill the camera list, and selecting an entry opens the session.
 * Picture boxes act as buttons whose icons switch between normal and selected images from one
 * ImageList. On close, flash, capture, camera mode and module power are each put back before the
 * port library is released.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AForge.Video.DirectShow;
using AForge.Video;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using WMPLib;
using Key_Service;

namespace RalriTia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The I/O port library must be initialised before any read or write. The constructor does
        /// this before getDeviceType, and Form1_FormClosed deinitialises it only after its last
        /// port writes.
        /// </summary>
        [DllImport("selnovia_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SELNOVIA_IOPORT_LOCK_INITIALIZE();

        [DllImport("selnovia_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SELNOVIA_IOPORT_LOCK_DEINITIALIZE();

        /// <summary>
        /// The commands passed here (0xF0, 0xF2 for reads and 0xF1, 0xF3, 0xF7, 0xBC for writes)
        /// are used only as the code shows; their meaning lives in the native library.
        /// </summary>
        [DllImport("selnovia_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint SELNOVIA_IOPORT_LOCK_ReadData(uint cmd, ref byte data);

        [DllImport("selnovia_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint SELNOVIA_IOPORT_LOCK_ReadData2(uint cmd1, uint cmd2, ref byte data);

        [DllImport("selnovia_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SELNOVIA_IOPORT_LOCK_WriteData(uint cmd, byte data);

        /// <summary>
        /// The returned value is copied into RalriTia.mOrientation whenever a session is created
        /// and on every resize.
        /// </summary>
        [DllImport("SelnoviaOrientation.dll", CallingConvention = CallingConvention.Cdecl)] 
        public static extern uint SELNOVIA_GET_PANEL_ORIENTATION();

        /// <summary>
        /// ALC_Initialization returns 0 on success. Only then is mbALCInitial set, and that flag
        /// decides whether ALC_UnInitialization runs on close.
        /// </summary>
        [DllImport("ACamDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ALC_Initialization();

        [DllImport("ACamDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ALC_UnInitialization();

        [DllImport("ACamDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ALC_ProcWriteToISP(UInt16 wAddr, UInt16 length, ref Byte pValue);

        [DllImport("ACamDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ALC_ProcReadFromISP(UInt16 wAddr, UInt16 length, ref Byte pValue);

        [DllImport("ACamDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ALC_SetDeviceIdx(int nSetIdx);

        [DllImport("ACamDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ALC_GetPIDVID(ref Int16 VID, ref Int16 PID);

        /// <summary>
        /// These entry points are called only when the device type is PWD_872. They handle
        /// initialisation and the flash register in SetFlashON and SetFlashOFF.
        /// </summary>
        [DllImport("SunplusCamera.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SunplusCam_Init();

        [DllImport("SunplusCamera.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SunplusCam_UnInit();

        [DllImport("SunplusCamera.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetASICRegister(byte slaveID, Int16 addr, byte Reg_Value);

        [DllImport("SunplusCamera.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetASICRegister(byte slaveID, Int16 addr, ref byte Reg_Value);


        /// <summary>
        /// pictureBoxSnap_Click passes this to SetWindowPos so the external viewer can stay above
        /// this form, which the designer sets to TopMost.
        /// </summary>
        static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(
        IntPtr hWnd,
        IntPtr hWndInsertAfter,
        int X,
        int Y,
        int cx,
        int cy,
        uint uFlags);

        /// <summary>
        /// A single player instance is reused for every snapshot sound. Setting URL and calling
        /// play restarts it each time.
        /// </summary>
        private WindowsMediaPlayer soundMedia = new WindowsMediaPlayerClass();

        /// <summary>
        /// Retries the native read until it returns 0, giving up after 10 failed calls. Returns 0
        /// on success and 1 when all ten attempts fail, e.g. nine failures then a success still
        /// returns 0.
        /// </summary>
        public uint ADVIOPORT_READ_DATA2(uint cmd1, uint cmd2, ref byte data)
        {
            // Counts failed attempts; the check runs after each nonzero return.
            int timeout = 0;
            while (SELNOVIA_IOPORT_LOCK_ReadData2(cmd1, cmd2, ref data) != 0)
            {
                if (++timeout >= 10)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// True only for the two device types that have both a front and a rear camera.
        /// pictureBox_Record_Click uses it to decide whether the camera-switch button may be
        /// re-enabled.
        /// </summary>
        private bool hasFrontCamera
        {
            get
            {
                if ((Global.mDeviceType == DeviceType.PWD_870) || (Global.mDeviceType == DeviceType.PWD_872))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Filled by ListCamera and searched by GetMonikerString; it stays null until the
        /// background start-up reaches ListCamera.
        /// </summary>
        private FilterInfoCollection VideoCaptureDevices;
        /// <summary>
        /// Moniker string of the rear camera; nothing shown here assigns or reads it.
        /// </summary>
        private string rear_cam_PID;
        private bool mRecord = false;
        /// <summary>
        /// The current capture session. It is null when no camera is open, and it is stopped and
        /// replaced each time the camera selection changes.
        /// </summary>
        private RalriTia mRalriTia;
        private SetupForm mSetupForm;
        /// <summary>
        /// Global key hook; its KeyUp goes to MyKeyUp, so the snapshot key works even when this
        /// window lacks focus.
        /// </summary>
        private UserActivityHook actHook;
        /// <summary>
        /// Stays false through the first LoadSnapshotImage call that finds images, so that call
        /// sets the thumbnail without touching the clipboard; later calls also copy the newest
        /// image.
        /// </summary>
        private bool mCopySnap2Clipboard = false;
        /// <summary>
        /// Records whether each camera module was already powered before start-up, so
        /// TryCloseCameraModule switches off only what TryOpenCameraModule switched on.
        /// </summary>
        private bool mbFrontCamOldStatus = false;
        private bool mbRearCamOldStatus = false;
        /// <summary>
        /// Key value that triggers a snapshot, read from Define.ini; 0 when the entry is missing or
        /// not a number.
        /// </summary>
        private int mSnapShotScanCode = 0;
        /// <summary>
        /// Gates the flash button. It is set when the SunplusCam library starts on PWD_872, or when
        /// the ALC library finds a device with PID 0x5650 at index 0 or 1.
        /// </summary>
        private bool mbACamDllInitial = false;
        private bool mbALCInitial = false;
        private bool mbFlashStatus = false;

        private Thread InitCameraThread;
        /// <summary>
        /// PID substrings that mark a capture device as the rear camera in ListCamera. Null for
        /// device types without a list, so no device is treated as rear.
        /// </summary>
        private List<string> RearCameraPID;

        /// <summary>
        /// Reads the current power bits, remembers them, and switches on any module that was off.
        /// Example on PWD_870: if the read gives 0x20, front is on and rear off, so 0x60 is written
        /// with command 0xF3.
        /// </summary>
        void TryOpenCameraModule()
        {
            if ((Global.mDeviceType == DeviceType.PWD_870) || (Global.mDeviceType == DeviceType.PWD_872))
            {
                Byte data = 0;
                // Bit 0x20 is stored as the front status and bit 0x40 as the rear status.
                SELNOVIA_IOPORT_LOCK_ReadData(0xF2, ref data);
                mbFrontCamOldStatus = (((data & 0x20) > 0) ? true : false);
                mbRearCamOldStatus = (((data & 0x40) > 0) ? true : false);

                if (!mbFrontCamOldStatus || !mbRearCamOldStatus)
                {
                    data |= 0x20;
                    data |= 0x40;
                    SELNOVIA_IOPORT_LOCK_WriteData(0xF3, data);
                    // The two-second wait runs only when power was just applied, giving the
                    // modules time to appear as capture devices before ListCamera enumerates them.
                    Thread.Sleep(2000);
                }
            }
            else if (Global.mDeviceType == DeviceType.DLT_M8110)
            {
                Byte data = 0;
                SELNOVIA_IOPORT_LOCK_ReadData(0xF0, ref data);
                // DLT_M8110 has one module, controlled by bit 0x04 read with 0xF0 and written with
                // 0xF1.
                if ((data & 0x04) != 0x04)
                {
                    mbRearCamOldStatus = false;
                    data |= 0x04;
                    SELNOVIA_IOPORT_LOCK_WriteData(0xF1, data);
                }
                else
                {
                    mbRearCamOldStatus = true;
                }
            }
        }
        /// <summary>
        /// Undoes TryOpenCameraModule, clearing only the bits that were off at start-up. Example on
        /// PWD_870: with rear originally off and a current reading of 0x60, 0x60 &amp; 0xBF = 0x20
        /// is written, which leaves the front module on.
        /// </summary>
        void TryCloseCameraModule()
        {
            if ((Global.mDeviceType == DeviceType.PWD_870) || (Global.mDeviceType == DeviceType.PWD_872))
            {
                Byte data = 0;
                // The bits are read again rather than reused, so other bits set since start-up are
                // written back unchanged.
                SELNOVIA_IOPORT_LOCK_ReadData(0xF2, ref data);
                if (!mbFrontCamOldStatus || !mbRearCamOldStatus)
                {
                    if (!mbFrontCamOldStatus)
                    {
                        data &= (0xff - 0x20);
                    }
                    if (!mbRearCamOldStatus)
                    {
                        data &= (0xff - 0x40);
                    }
                    SELNOVIA_IOPORT_LOCK_WriteData(0xF3, data);
                }
            }
            else if (Global.mDeviceType == DeviceType.DLT_M8110)
            {
                if (!mbRearCamOldStatus)
                {
                    Byte data = 0;
                    SELNOVIA_IOPORT_LOCK_ReadData(0xF0, ref data);
                    data &= (0xFF - 0x04);
                    SELNOVIA_IOPORT_LOCK_WriteData(0xF1, data);
                }
            }
        }
        /// <summary>
        /// Plays sound.wav from the application folder without waiting for it to finish.
        /// </summary>
        private void playSound()
        {
            soundMedia.URL = Path.Combine(Application.StartupPath, "sound.wav");
            soundMedia.controls.play();
        }

        public Form1()
        {
            // Must come first: getDeviceType below reads the ADC channels through this library.
            SELNOVIA_IOPORT_LOCK_INITIALIZE();

            // The path is built by string concatenation, so StartupPath must not end in a
            // backslash for the file to be found.
            IniFile file = new IniFile(Application.StartupPath + @"\Define.ini");
            if (Int32.TryParse(file.IniReadValue("ScanCode", "Snapshot"), out mSnapShotScanCode) == false)
                mSnapShotScanCode = 0;

            Global.mDeviceType = getDeviceType();
            // ResizeForm, run by the Resize events inside InitializeComponent, needs the device type.
            InitializeComponent();

            // The PID list is chosen after the device type is known and before the background
            // start-up runs ListCamera, which reads it.
            switch (Global.mDeviceType)
            {
                case DeviceType.PWD_870:
                    RearCameraPID = new List<string>();
                    RearCameraPID.Add("pid_5650");
                    break;
                case DeviceType.PWD_872:
                    RearCameraPID = new List<string>();
                    RearCameraPID.Add("pid_1555");
                    RearCameraPID.Add("pid_2caa");
                    break;
                default:
                    RearCameraPID = null;
                    break;
            }
            
            try
            {
                // The order of Add fixes the indices used everywhere else: 0/1 camera, 2/3 rear
                // camera, 4/5 setting, 6/7 video, 8 close, 9/10 flash, each as normal then
                // selected.
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/camera-normal.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/camera-select.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/rear camera-normal.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/rear camera-select.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/setting-normal.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/setting-select.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/vedio-normal.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/vedio-select.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/close1-normal.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/flash-normal.png"));
                imageList_icons.Images.Add(Image.FromFile(Application.StartupPath + "/skin/flash-select.png"));

                pictureBox_ChooseCam.Image = imageList_icons.Images[2];
                pictureBox_Snap.Image = imageList_icons.Images[0];
                pictureBox_Config.Image = imageList_icons.Images[4];
                pictureBox_Record.Image = imageList_icons.Images[6];

            }
            catch
            {
                // If any icon fails to load, the rest of the constructor is skipped, including
                // camera start-up, the setup form and the key hook.
                MessageBox.Show("Load skin pictures failed!");
                return;
            }
            // Camera power-up and driver initialisation run on a pool thread because
            // TryOpenCameraModule can sleep for two seconds. All control access is marshalled back
            // through Invoke, which needs the window handle, so it is made first.
            CreateHandle();
            ThreadPool.QueueUserWorkItem(
                (object o) =>
                {
                    // Everything up to Invoke runs off the UI thread, so only native calls and
                    // plain fields are touched here.
                    TryOpenCameraModule();

                    // for PWD-872
                    if (Global.mDeviceType == DeviceType.PWD_872)
                    {
                        if (SunplusCam_Init() == 0)
                        {
                            mbACamDllInitial = true;
                            mbFlashStatus = false;
                        }
                    }

                    // for the rest of the cameras
                    if (ALC_Initialization() == 0)
                    {
                        mbALCInitial = true;
                        Int16 VID = 0;
                        Int16 PID = 0;
                        if (ALC_GetPIDVID(ref VID, ref PID))
                        {
                            // If the first ALC device does not report PID 0x5650, the code
                            // switches to device index 1 and checks again. The flash is enabled
                            // only when one of the two matches.
                            if (PID != 0x5650)
                            {
                                if (ALC_SetDeviceIdx(1) && ALC_GetPIDVID(ref VID, ref PID) && (PID == 0x5650))
                                {
                                    mbACamDllInitial = true;
                                }
                            }
                            else
                            {
                                mbACamDllInitial = true;
                            }
                        }
                    }

                    // Invoke blocks this pool thread until the UI thread has run the block.
                    // Setting SelectedIndex to 0 raises comboBoxSelectCam_SelectedIndexChanged,
                    // which opens the first listed camera.
                    this.Invoke(new Action(() =>
                    {
                        ListCamera();
                        if (comboBoxSelectCam.Items.Count > 0)
                            comboBoxSelectCam.SelectedIndex = 0;

                        try
                        {
                            // Zero cameras disables every button. One camera disables only the
                            // switch button. Two cameras leave all buttons active with their
                            // selected icons.
                            if (comboBoxSelectCam.Items.Count == 0)
                            {
                                pictureBox_ChooseCam.Enabled = false;
                                pictureBox_ChooseCam.Image = imageList_icons.Images[2];
                                pictureBox_Snap.Enabled = false;
                                pictureBox_Snap.Image = imageList_icons.Images[0];
                                pictureBox_Config.Enabled = false;
                                pictureBox_Config.Image = imageList_icons.Images[4];
                                pictureBox_Record.Enabled = false;
                                pictureBox_Record.Image = imageList_icons.Images[6];
                            }
                            else if (comboBoxSelectCam.Items.Count == 1)
                            {
                                pictureBox_ChooseCam.Enabled = false;
                                pictureBox_ChooseCam.Image = imageList_icons.Images[2];
                                pictureBox_Snap.Image = imageList_icons.Images[1];
                                pictureBox_Config.Image = imageList_icons.Images[5];
                                pictureBox_Record.Image = imageList_icons.Images[7];
                            }
                            else
                            {
                                pictureBox_ChooseCam.Image = imageList_icons.Images[3];
                                pictureBox_Snap.Image = imageList_icons.Images[1];
                                pictureBox_Config.Image = imageList_icons.Images[5];
                                pictureBox_Record.Image = imageList_icons.Images[7];
                            }
                            // The flash and close icons are set whatever the camera count, but the
                            // flash still acts only when mbACamDllInitial is true.
                            pictureBox_Flash.Image = imageList_icons.Images[9];

                            pictureBoxClose.Image = imageList_icons.Images[8];
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message);
                        }
                    }));
                });
            // Docking is applied here and not in the designer, so the preview fills whatever space
            // panel1 leaves.
            pictureBox_CameraView.Dock = DockStyle.Fill;

            mSetupForm = new SetupForm();
            // Shows the newest existing snapshot as the thumbnail; being the first call, it does
            // not copy to the clipboard.
            LoadSnapshotImage();

            actHook = new UserActivityHook();
            actHook.KeyUp += new KeyEventHandler(MyKeyUp);


        }

        /// <summary>
        /// Maps the pair of ADC readings to a device type: (5,3) is DLT_M8110, (3,2) is PWD_870,
        /// (3,3) is PWD_872, and any other pair is UNKNOWN. The read results are ignored, so the 0
        /// start values mean failed reads end up as UNKNOWN.
        /// </summary>
        private DeviceType getDeviceType()
        {
            DeviceType returnType;

            byte ch1 = 0;
            byte ch2 = 0;
            ADVIOPORT_READ_DATA2(0xE0, 0xA1, ref ch1);   //  Check ADC1
            ADVIOPORT_READ_DATA2(0xE0, 0xA2, ref ch2);   //  Check ADC2

            if ((ch1 == 5) && (ch2 == 3))
            {
                returnType = DeviceType.DLT_M8110;
            }
            else if ((ch1 == 3) && (ch2 == 2))
            {
                returnType = DeviceType.PWD_870;
            }
            else if ((ch1 == 3) && (ch2 == 3))
            {
                returnType = DeviceType.PWD_872;
            }
            else
            {
                returnType = DeviceType.UNKNOWN;
            }

            return returnType;
        }
        void displaySettingsChanged(object sender, EventArgs e)
        {
            ResizeForm();
        }
        /// <summary>
        /// Sizes the form, centres the button group over the bottom panel and places the close
        /// button. It runs on every Resize, on display changes and once from Load.
        /// </summary>
        void ResizeForm()
        {
            try
            {
                var rect = Screen.PrimaryScreen.WorkingArea;
                var r = this.DisplayRectangle;

                // The bounds are set only when the display area differs from the working area. For
                // other types the form fills the working area; DLT_M8110 always gets a fixed 640 x
                // 520.
                if ((r.Width != rect.Width) || (this.DisplayRectangle.Height != rect.Height))
                {
                    if (Global.mDeviceType == DeviceType.DLT_M8110)
                        this.SetDesktopBounds(0, 0, 640, 520);
                    else
                        this.SetDesktopBounds(0, 0, rect.Width, rect.Height);
                }

                // Centres the button group. For example, with a panel 400 wide and a group 370
                // wide, Left = 200 - 185 = 15.
                panelBtnGruop.Left = panel1.Width / 2 - panelBtnGruop.Width / 2;
                panelBtnGruop.Top = panel1.Top;
                // Places the close button 50 pixels in from the right, i.e. at 350 for a 400-wide
                // panel, and 10 pixels below the panel top.
                pictureBoxClose.Left = panel1.Width - 50;
                pictureBoxClose.Top = panel1.Top + 10;

                CenterToScreen();
                // mRalriTia is null until a camera is opened. The empty catch also swallows that
                // case, as well as any failure in the orientation call.
                mRalriTia.mOrientation = SELNOVIA_GET_PANEL_ORIENTATION();
            }
            catch { }
        }
        private void Form1_Resize(object sender, EventArgs e)
        {
            ResizeForm();
        }
        /// <summary>
        /// Gathers every .bmp, .jpg and .png in Global.mSnapshotPath and shows the one with the
        /// latest creation time in the thumbnail box. Nothing changes when the folder has no
        /// images.
        /// </summary>
        public void LoadSnapshotImage()
        {
            ArrayList alFiles = new ArrayList();

            string[] extensions = { "*.bmp", "*.jpg", "*.png" };
            foreach (string ext in extensions)
            { 
                alFiles.AddRange(Directory.GetFiles(Global.mSnapshotPath, ext));
            }
            string[] MyFiles = (string[])alFiles.ToArray(typeof(string));

            // The clipboard flag changes only when an image is found, so calls on an empty folder
            // leave it false.
            if (MyFiles.Count() > 0)
            {
                var orderedEnumerable = MyFiles.OrderByDescending(f => new FileInfo(f).CreationTime);
                pictureBoxSnap.ImageLocation = orderedEnumerable.First();
                if (mCopySnap2Clipboard)
                {
                    Clipboard.SetImage(Image.FromFile(orderedEnumerable.First()));
                }
                if (!mCopySnap2Clipboard)
                {
                    mCopySnap2Clipboard = true;
                }
            }

        }
        private void Form1_Load(object sender, EventArgs e)
        {
            // Display changes such as rotation or resolution re-run ResizeForm.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(displaySettingsChanged);
            // Under Mono the last Resize comes inside InitializeComponent, before panel1 has its place.
            ResizeForm();

            // Camera mode is switched on here and off in Form1_FormClosed, so the two always come
            // in pairs for one window.
            SetCameraModeON();
        }
        /// <summary>
        /// Shutdown order matters. Flash goes off while the capture libraries are still up. Capture
        /// stops before module power is removed. The port library is deinitialised only after its
        /// last writes in SetCameraModeOFF and TryCloseCameraModule.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                SetFlashOFF();
                if (mRalriTia != null)
                {
                    mRalriTia.StopCapture();
                    mRalriTia = null;
                }
                SetCameraModeOFF();
                TryCloseCameraModule();
                SELNOVIA_IOPORT_LOCK_DEINITIALIZE();

                // The ALC library is uninitialised when its initialisation succeeded.
                if (mbALCInitial)
                    ALC_UnInitialization();

                if (Global.mDeviceType == DeviceType.PWD_872)
                    SunplusCam_UnInit();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes 1 to a device-specific port command, 0xF7 or 0xBC. Unknown device types write
        /// nothing.
        /// </summary>
        private void SetCameraModeON()
        {
            if ((Global.mDeviceType == DeviceType.PWD_870) || (Global.mDeviceType == DeviceType.PWD_872))
            {
                SELNOVIA_IOPORT_LOCK_WriteData(0xF7, 1);
            }
            else if (Global.mDeviceType == DeviceType.DLT_M8110)
            {
                SELNOVIA_IOPORT_LOCK_WriteData(0xBC, 1);
            }
        }
        private void SetCameraModeOFF()
        {
            if ((Global.mDeviceType == DeviceType.PWD_870) || (Global.mDeviceType == DeviceType.PWD_872))
            {
                SELNOVIA_IOPORT_LOCK_WriteData(0xF7, 0);
            }
            else if (Global.mDeviceType == DeviceType.DLT_M8110)
            {
                SELNOVIA_IOPORT_LOCK_WriteData(0xBC, 0);
            }
        }
        /// <summary>
        /// Compares the key value with the configured scan code, so any key whose KeyValue equals
        /// mSnapShotScanCode takes a snapshot. With the default 0, only a key value of 0 would
        /// match.
        /// </summary>
        public void MyKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue.ToString() == mSnapShotScanCode.ToString())
            {
                Snapshot();
            }
        }
        /// <summary>
        /// Does nothing when no camera is open; the shutter sound plays only after
        /// RalriTia.Snapshot returns.
        /// </summary>
        private void Snapshot()
        {
            if (mRalriTia == null)
                return;
            mRalriTia.Snapshot();
            playSound();
        }

        /// <summary>
        /// Opens a new session for the selected name. The old session is stopped first, and nothing
        /// new opens when the name has no matching device.
        /// </summary>
        private void comboBoxSelectCam_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(mRalriTia != null)
            {
                mRalriTia.StopCapture();
                mRalriTia = null;
            }

            string result = GetMonikerString(comboBoxSelectCam.Text);
            if (result != "")
            {

                mRalriTia = new RalriTia(this, pictureBox_CameraView, result, "Camera");
                mRalriTia.mOrientation = SELNOVIA_GET_PANEL_ORIENTATION();
                // Front Camera
                ComboBox snd = sender as ComboBox;
                if (snd != null)
                {
                    // Index 1 is treated as the front camera because ListCamera puts a recognised
                    // rear camera in slot 0.
                    if (snd.SelectedIndex == 1)
                    {
                        mRalriTia.mFrontCam = true;
                    }
                    else
                    {
                        mRalriTia.mFrontCam = false;
                    }

                }
                // update resolution
                cbxCamResolution.Items.Clear();
                // Several capabilities can share a frame size, for example at different frame
                // rates, so each "W x H" string is added only once.
                foreach (VideoCapabilities vc in mRalriTia.GetVideoCapabilities())
                {
                    string size = string.Format("{0} x {1}", vc.FrameSize.Width, vc.FrameSize.Height);
                    if (!cbxCamResolution.Items.Contains(size))
                        cbxCamResolution.Items.Add(size);
                }
                // update SnapShot Resolution
                mSetupForm.ComboBox_SnapResolution.Items.Clear();
                mSetupForm.ComboBox_SnapResolution.Visible = false;
                // The saved Global.mSnapshotCapability is applied only if it is a valid index;
                // otherwise the list stays at entry 0 and the session keeps its default.
                if (mRalriTia.GetSnapshotCapabilitiesCount() > 0)
                {
                    mSetupForm.ComboBox_SnapResolution.Visible = true;
                    mSetupForm.SnapshotLableVisible = true;
                    foreach (VideoCapabilities vc in mRalriTia.GetSnapshotCapabilities())
                    {
                        mSetupForm.ComboBox_SnapResolution.Items.Add(String.Format("{0} x {1}", vc.FrameSize.Width, vc.FrameSize.Height));
                    }
                    mSetupForm.ComboBox_SnapResolution.SelectedIndex = 0;

                    if (mRalriTia.GetSnapshotCapabilitiesCount() > Global.mSnapshotCapability)
                    {
                        mSetupForm.ComboBox_SnapResolution.SelectedIndex = Global.mSnapshotCapability;
                        mRalriTia.SetSnapshotCapability(Global.mSnapshotCapability);
                    }

                }
                else
                {
                    mSetupForm.ComboBox_SnapResolution.Visible = false;
                    mSetupForm.SnapshotLableVisible = false;
                }

                cbxCamResolution.SelectedIndex = 0;
                // Capture starts only after the snapshot capability is set, since a change takes
                // effect only on restart.
                mRalriTia.StartCapture();
            }
        }
        /// <summary>
        /// Names a device as front by exact name match per device type. DLT_M8110 and unknown types
        /// never have a front camera.
        /// </summary>
        private bool isFrontCam(string deviceName)
        {
            string camera_pid_680 = "WebCam-HM2055";
            string camera_pid_682 = "USB 2.0M Camera";
            switch (Global.mDeviceType)
            {
                case DeviceType.DLT_M8110: return false;
                case DeviceType.PWD_870: return (deviceName == camera_pid_680);
                case DeviceType.PWD_872: return (deviceName == camera_pid_682);
                default: return false;
            }
        }

        /// <summary>
        /// Returns the moniker of the first device whose name matches case-insensitively, or an
        /// empty string when none does.
        /// </summary>
        private string GetMonikerString(string name)
        {
            string result = "";
            foreach (FilterInfo device in VideoCaptureDevices)
            {
                if (string.Compare(name, device.Name, true) == 0)
                {
                    result = device.MonikerString;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Switches between the two listed cameras. The flash is disabled on index 1, the front
        /// camera, and re-enabled on index 0, where its icon follows mbFlashStatus. The flash
        /// hardware itself is not touched.
        /// </summary>
        private void pictureBox_ChooseCam_Click(object sender, EventArgs e)
        {
            if (comboBoxSelectCam.Items.Count > 1)
            {
                if (comboBoxSelectCam.SelectedIndex == 0)
                {
                    comboBoxSelectCam.SelectedIndex = 1;
                    pictureBox_Flash.Image = imageList_icons.Images[9];
                    pictureBox_Flash.Enabled = false;
                }
                else
                {
                    comboBoxSelectCam.SelectedIndex = 0;
                    pictureBox_Flash.Image = mbFlashStatus? imageList_icons.Images[10] : imageList_icons.Images[9];
                    pictureBox_Flash.Enabled = true;
                }
            }
        }

        private void pictureBox_Snap_Click(object sender, EventArgs e)
        {
            Snapshot();
           
        }

        /// <summary>
        /// Toggles recording. While recording, snapshot and settings are disabled, and the camera
        /// switch is disabled too on devices with a front camera. Stopping restores the selected
        /// icons.
        /// </summary>
        internal void pictureBox_Record_Click(object sender, EventArgs e)
        {
            if (mRecord)
            {
                StopRecord();
                mRecord = false;
                pictureBox_Config.Enabled = true;
                pictureBox_Config.Image = imageList_icons.Images[5];
                pictureBox_Snap.Enabled = true;
                pictureBox_Snap.Image = imageList_icons.Images[1];
                if (hasFrontCamera)
                {
                    pictureBox_ChooseCam.Enabled = true;
                    pictureBox_ChooseCam.Image = imageList_icons.Images[3];
                }
                    
            }
            else
            {
                // The flag is set before StartRecord, which does nothing when no camera is open,
                // so the buttons still lock in that case.
                mRecord = true;
                StartRecord();
                if (hasFrontCamera)
                {
                    pictureBox_ChooseCam.Enabled = false;
                    pictureBox_ChooseCam.Image = imageList_icons.Images[2];
                }
                pictureBox_Config.Enabled = false;
                pictureBox_Config.Image = imageList_icons.Images[4];
                pictureBox_Snap.Enabled = false;
                pictureBox_Snap.Image = imageList_icons.Images[0];
            }
        }

       
        private void pictureBox_Config_Click(object sender, EventArgs e)
        {
               
        }

        /// <summary>
        /// A changed snapshot resolution takes effect only after capture is stopped and restarted.
        /// Assumes a camera is open, because mRalriTia is used without a null check.
        /// </summary>
        private void pictureBox_Config_MouseUp(object sender, MouseEventArgs e)
        {
            // The value is captured before the modal dialog so a change made while it is open can
            // be detected afterwards.
            int tempCapability = Global.mSnapshotCapability;
            mSetupForm.ShowDialog(this);
            if (tempCapability != Global.mSnapshotCapability)
            {
                mRalriTia.StopCapture();
                mRalriTia.SetSnapshotCapability(Global.mSnapshotCapability);
                mRalriTia.StartCapture();
            }

        }
        private void StartRecord()
        {
            if (mRalriTia != null)
                mRalriTia.StartRecording();
        }
        private void StopRecord()
        {
            if (mRalriTia != null)
                mRalriTia.StopRecording();
        }

        /// <summary>
        /// Opens the newest snapshot full-screen in the system photo viewer by running its DLL
        /// through rundll32. The 64-bit install path is used when the x86 one is missing.
        /// </summary>
        private void pictureBoxSnap_Click(object sender, EventArgs e)
        {
            string dll_name = @"C:\Windows\System32\rundll32.exe";
            string photoViwerPath = @"C:\Program Files (x86)\Windows Photo Viewer\PhotoViewer.dll";
            if(!File.Exists(photoViwerPath))
                photoViwerPath = @"C:\Program Files\Windows Photo Viewer\PhotoViewer.dll";
            string param = "\"" + photoViwerPath + "\", ImageView_Fullscreen  " + pictureBoxSnap.ImageLocation;
            var app = System.Diagnostics.Process.Start(dll_name, param);

            int count;
            // wait for MainWindowHandle
            for (count = 0; app.MainWindowHandle == IntPtr.Zero && count < 10; count++)
            {
                Thread.Sleep(100);
                app.Refresh();
            }

            IntPtr Main_handle = app.MainWindowHandle;
            if (!SetWindowPos(Main_handle, HWND_TOPMOST, 0, 0, 0, 0, 0x0043))
            {
                MessageBox.Show("SetWindowPos Failed");
            }
            app.Dispose();

        }

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Acts only when a camera control library started. The icon and mbFlashStatus change only
        /// when the register write reports success, so a failed attempt leaves both as they were.
        /// </summary>
        private void pictureBox_Flash_Click(object sender, EventArgs e)
        {
            if (mbACamDllInitial)
            {
                if (mbFlashStatus)
                {
                    if (SetFlashOFF())
                    {
                        pictureBox_Flash.Image = imageList_icons.Images[9];
                        mbFlashStatus = false;
                    }
                }
                else
                {
                    if (SetFlashON())
                    {
                        pictureBox_Flash.Image = imageList_icons.Images[10];
                        mbFlashStatus = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flash bit through the library that matches the device type and returns true
        /// only when every write succeeds. Unknown types return false.
        /// </summary>
        private bool SetFlashON()
        {
            bool ret = false;
            if ((Global.mDeviceType == DeviceType.PWD_870) ||
                (Global.mDeviceType == DeviceType.DLT_M8110))
            {                
                Byte flash_status = 0x00;
                Byte Flash_bit = 0x40;    // Bit 6 = 1   LED = ON
                UInt16 RegSw_Addr_Page0 = 0x22;    // Address of Register A 
                UInt16 RegSw_Addr_Page1 = 0x20;    // Address of Register A 
                UInt16 bRgst_length = 0x01;        // Bitwise register length 1 = 8bits

                // Reads, sets and writes bit 0x40 in register 0x22 and then in 0x20; any failed
                // step stops the chain with false. Example: 0x05 becomes 0x45.
                if (ALC_ProcReadFromISP(RegSw_Addr_Page0, bRgst_length, ref flash_status))
                {
                    flash_status |= Flash_bit;

                    if (ALC_ProcWriteToISP(RegSw_Addr_Page0, bRgst_length, ref flash_status))
                    {
                        if (ALC_ProcReadFromISP(RegSw_Addr_Page1, bRgst_length, ref flash_status))
                        {
                            flash_status |= Flash_bit;

                            if (ALC_ProcWriteToISP(RegSw_Addr_Page1, bRgst_length, ref flash_status))
                            {
                                ret = true;
                            }
                        }
                    }
                }
            }
            else if (Global.mDeviceType == DeviceType.PWD_872)
            {
                Byte flash_status = 0x00;

                // Set Flash ON
                Byte Flash_bit = 0x08;
                Int16 RegSw_Addr_Page1 = 0x2043;

                // On PWD_872 bit 0x08 of register 0x2043 is set. Only the write's return value of
                // 0 decides success.
                GetASICRegister(0x00, RegSw_Addr_Page1, ref flash_status);
                flash_status |= Flash_bit;  // Set to 1 to turn on flash
                ret = (SetASICRegister(0x00, RegSw_Addr_Page1, flash_status) == 0) ? true : false;

            }
            return ret;
        }
        /// <summary>
        /// Mirror of SetFlashON that clears the flash bit instead. Form1_FormClosed also calls it,
        /// whatever the flash state.
        /// </summary>
        private bool SetFlashOFF()
        {
            bool ret = false;
            if ((Global.mDeviceType == DeviceType.PWD_870) ||
                (Global.mDeviceType == DeviceType.DLT_M8110))
            {
                Byte flash_status = 0x00;
                Byte Flash_bit = 0x40;    // Bit 6 = 1   LED = ON
                UInt16 RegSw_Addr_Page0 = 0x22;    // Address of Register A 
                UInt16 RegSw_Addr_Page1 = 0x20;    // Address of Register A 
                UInt16 bRgst_length = 0x01;        // Bitwise register length 1 = 8bits

                if (ALC_ProcReadFromISP(RegSw_Addr_Page0, bRgst_length, ref flash_status))
                {
                    // ~0x40 as a byte is 0xBF, so only bit 6 is cleared. Example: 0x45 becomes
                    // 0x05.
                    flash_status &= (byte)(~Flash_bit);

                    if (ALC_ProcWriteToISP(RegSw_Addr_Page0, bRgst_length, ref flash_status))
                    {
                        if (ALC_ProcReadFromISP(RegSw_Addr_Page1, bRgst_length, ref flash_status))
                        {
                            flash_status &= (byte)(~Flash_bit);

                            if (ALC_ProcWriteToISP(RegSw_Addr_Page1, bRgst_length, ref flash_status))
                            {
                                ret = true;
                            }
                        }
                    }
                }
            }
            else if (Global.mDeviceType == DeviceType.PWD_872)
            {
                Byte flash_status = 0x00;

                // Set Flash OFF
                Byte Flash_bit = 0xF7;
                Int16 RegSw_Addr_Page1 = 0x2043;

                GetASICRegister(0x00, RegSw_Addr_Page1, ref flash_status);
                // 0xF7 is the complement of 0x08, so only that bit is cleared. Example: 0x0C
                // becomes 0x04.
                flash_status &= Flash_bit;  // Set to 0 to turn off flash
                ret = (SetASICRegister(0x00, RegSw_Addr_Page1, flash_status) == 0) ? true : false;

            }
            return ret;
        }

        /// <summary>
        /// Shows the setup form without blocking, unlike the modal ShowDialog used in
        /// pictureBox_Config_MouseUp.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            mSetupForm.Show();
        }

        /// <summary>
        /// Fills the camera list with at most two names. With exactly two devices, a PID-recognised
        /// rear camera goes to slot 0. With one device, or three or more, each of the first two
        /// overwrites slot 0, so the list shows the first device's name, or the second's when there
        /// are three or more.
        /// </summary>
        private void ListCamera()
        {
            // A fresh enumeration each call replaces the collection that GetMonikerString
            // searches.
            VideoCaptureDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            if (VideoCaptureDevices.Count > 0)
            {
                int i = 0;
                string[] cameraNames = new string[2];
                foreach (FilterInfo VideoCaptureDevice in VideoCaptureDevices)
                {
                    if (++i > 2)
                    {
                        break;
                    }
                    if (VideoCaptureDevices.Count == 2)  // 2 Cams
                    {
                        bool bRearCam = false;
                        if (RearCameraPID != null)
                        {
                            foreach (string pid in RearCameraPID)
                            {
                                // Each PID in the list is tested against the moniker, and the
                                // search stops at the first substring found.
                                bRearCam = VideoCaptureDevice.MonikerString.Contains(pid);
                                if (bRearCam)
                                {
                                    break;
                                }
                            }
                        }
                        // A device that finds its slot taken goes to the other one, so both
                        // are filled when neither or both are rear cameras.
                        if ((bRearCam && cameraNames[0] == null) || cameraNames[1] != null)
                        {
                            cameraNames[0] = VideoCaptureDevice.Name;
                        }
                        else
                        {
                            cameraNames[1] = VideoCaptureDevice.Name;
                        }
                    }
                    else
                    {
                        cameraNames[0] = VideoCaptureDevice.Name;
                    }
                }
                if (VideoCaptureDevices.Count == 2)
                {
                    // Combo index 0 is slot 0 and index 1 is slot 1;
                    // comboBoxSelectCam_SelectedIndexChanged relies on this order to mark index 1
                    // as front.
                    comboBoxSelectCam.Items.AddRange(cameraNames);
                }
                else
                {
                    comboBoxSelectCam.Items.Add(cameraNames[0]);
                }
            }

        }

    }
}
