/*
 * Keeps the screen orientation in step with the device while a per-user registry flag turns auto
 * rotation on. The constructor reads or repairs that flag. On Windows 7 it then attaches an
 * accelerometer through the sensor API; on other versions it aligns the flag with
 * GetAutoRotationState. It then starts a polling thread. On Windows 7 the sensor handler stores
 * the latest X and Y acceleration, and the loop reads them once a second to choose and apply an
 * orientation; elsewhere the loop only watches the flag and sends Win+O when it changes.
 * StopThread ends the loop and detaches the handler.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Windows7.Sensors;
using Windows7.DesktopIntegration.Interop;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Key_Service
{
    class AutoRotation7
    {
        /// <summary>
        /// Used both as the mode index that asks EnumDisplaySettings for the active mode and as the
        /// default Registry.GetValue returns for a missing value. That -1 then fails the 0/1 check
        /// and the value is rewritten.
        /// </summary>
        public const int ENUM_CURRENT_SETTINGS = -1;
        /// <summary>
        /// Orientation values in 90-degree steps; 0 and 2 keep the native width and height, while 1
        /// and 3 have them swapped, which is why moving between the two pairs swaps dmPelsWidth and
        /// dmPelsHeight below.
        /// </summary>
        public const int DMDO_DEFAULT = 0;
        public const int DMDO_90 = 1;
        public const int DMDO_180 = 2;
        public const int DMDO_270 = 3;
        /// <summary>
        /// Display form of DEVMODE with ANSI 32-character name fields and 4-byte packing; dmSize,
        /// set from Marshal.SizeOf of this layout, tells the API how large the passed structure is.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public short dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }


        /// <summary>
        /// Returns nonzero on success and fills the DEVMODE; a null device name selects the display
        /// device the calling thread runs on.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern int EnumDisplaySettings(string lpszDeviceName, int iModeNum,ref DEVMODE lpDevMode);


        /// <summary>
        /// Flags 0 changes the mode for the current session without storing it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern int ChangeDisplaySettings(ref DEVMODE lpDevMode, int dwFlags);

        /// <summary>
        /// Fills ARState with flags; the constructor reads only the lowest bit.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool GetAutoRotationState(out int ARState);

        const int KEYEVENTF_EXTENDEDKEY = 1;
        const int KEYEVENTF_KEYUP = 2;

        [DllImport("user32.dll")]
        static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// Synthesizes a key press with the extended-key flag always set; casting Keys to byte
        /// keeps only the low 8 bits, the virtual-key code. Each call needs a matching KeyUp, or
        /// the system keeps seeing the key as down.
        /// </summary>
        public static void KeyDown(Keys vKey)
        {
            keybd_event((byte)vKey, 0, KEYEVENTF_EXTENDEDKEY, 0);

        }

        public static void KeyUp(Keys vKey)
        {
            keybd_event((byte)vKey, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
        }

        /// <summary>
        /// Maps the three acceleration property keys to their names; built only on Windows 7, and
        /// since it is static each new instance replaces it.
        /// </summary>
        static IDictionary<PropertyKey, string> s_keysNames;

        /// <summary>
        /// Latest acceleration in g, written by DataUpdatedHandler from the sensor callback and
        /// read by the polling loop; both start at 0, inside every threshold, so nothing rotates
        /// before the first report.
        /// </summary>
        float fAcc_X = 0.0f;
        float fAcc_Y = 0.0f;

        /// <summary>
        /// Started by the constructor; as a foreground thread it keeps the process alive until
        /// StopThread ends it.
        /// </summary>
        Thread mUpdateThread = null;
        bool mbStopThread = false;

        /// <summary>
        /// Null when no matching sensor was found; the loop looks again each second while auto
        /// rotation is on.
        /// </summary>
        Sensor AccSensor = null;

        /// <summary>
        /// Reused mode buffer: EnumDisplaySettings refills it on every pass, so each change starts
        /// from the live width, height and orientation.
        /// </summary>
        DEVMODE dm;
        /// <summary>
        /// Per-user switch: 1 turns auto rotation on and 0 off; a missing key or value, or any
        /// other number, is overwritten with mARState.
        /// </summary>
        string sStrRegKeyName = @"HKEY_CURRENT_USER\Software\ACC\StatusBtn";
        string sStrRegKeyValue = "Auto Rotation";

        /// <summary>
        /// Set once from the OS version and decides which mechanism is used for the object's whole
        /// lifetime.
        /// </summary>
        bool IsWindows7 = true;

        /// <summary>
        /// Cached flag, defaulting to 1 when the registry holds no usable value.
        /// </summary>
        int mARState = 1;
        public AutoRotation7()
        {
            //檢查系統是否為Windows 7
            System.OperatingSystem os = System.Environment.OSVersion;
            // Windows 7 reports version 6.1; every other version takes the GetAutoRotationState
            // path.
            if (!(os.Version.Major == 6 && os.Version.Minor == 1))
            {
                IsWindows7 = false;
            }

            //取得登錄檔的Auto Rotation旋轉狀態值，若登錄檔的Auto Rotation旋轉狀態值不存在或是不合理，則寫入預設的旋轉狀態值
            object objARState = Registry.GetValue(sStrRegKeyName, sStrRegKeyValue, ENUM_CURRENT_SETTINGS);
            // Example: a missing value comes back as -1, fails the 0/1 test, and 1 is written
            // back; a stored 0 is kept in mARState.
            if (objARState == null || (((int)objARState != 0) && ((int)objARState != 1)))
            {
                Registry.SetValue(sStrRegKeyName, sStrRegKeyValue, mARState);
            }
            else
            {
                mARState = (int)objARState;
            }

            if (IsWindows7)
            {
                s_keysNames = new Dictionary<PropertyKey, string>()
                {
                    { SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_X_G, "SENSOR_DATA_TYPE_ACCELERATION_X_G" },
                    { SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_Y_G, "SENSOR_DATA_TYPE_ACCELERATION_Y_G" },
                    { SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_Z_G, "SENSOR_DATA_TYPE_ACCELERATION_Z_G" }
                };
                // A sensor that is absent now is looked up again by the loop.
                AccSensor = GetAccelerometer();
                if (AccSensor != null)
                {
                    AccSensor.DataUpdated += new SensorDataUpdatedEventHandler(DataUpdatedHandler);
                }

                dm = new DEVMODE();
                dm.dmDeviceName = new String(new char[32]);
                dm.dmFormName = new String(new char[32]);
                // EnumDisplaySettings needs dmSize set before it will fill the buffer; the name
                // strings are pre-sized to the 32-character fields.
                dm.dmSize = (short)Marshal.SizeOf(dm);
            }
            else
            {
                int ARState = 0;
                // The registry follows the system here: a clear low bit stores 1 and a set bit
                // stores 0, written only when the value differs. If the call fails, the value read
                // from the registry stays.
                if (GetAutoRotationState(out ARState) == true)
                {
                    if ((ARState & 1) == 0)
                    {
                        if (mARState != 1)
                        {
                            mARState = 1;
                            Registry.SetValue(sStrRegKeyName, sStrRegKeyValue, mARState);
                        }
                    }
                    else if ((ARState & 1) == 1)
                    {
                        if (mARState != 0)
                        {
                            mARState = 0;
                            Registry.SetValue(sStrRegKeyName, sStrRegKeyValue, mARState);
                        }
                    }
                }
            }

            // The thread starts before the constructor returns, so the loop and the sensor handler
            // may already be running when the caller gets the object.
            mUpdateThread = new Thread(UpdateInformation);
            mbStopThread = false;
            mUpdateThread.Start();
        }

        /// <summary>
        /// Sets the stop flag and detaches the handler. The -= works because a new delegate for the
        /// same method and target compares equal. It then aborts the thread and waits for it to
        /// end. Polling starts only in the constructor, so it does not resume afterwards.
        /// </summary>
        public void StopThread()
        {
            mbStopThread = true;
            if (AccSensor != null)
                AccSensor.DataUpdated -= new SensorDataUpdatedEventHandler(DataUpdatedHandler);

            if (mUpdateThread != null)
            {
                mUpdateThread.Abort();
                mUpdateThread.Join();
                mUpdateThread = null;
            }
        }

        /// <summary>
        /// Repeats about once a second until mbStopThread is set. Each pass re-reads the flag and
        /// repairs it if it is invalid, so a change written by another program takes effect within
        /// about a second.
        /// </summary>
        private void UpdateInformation()
        {
            while (!mbStopThread)
            {
                if (IsWindows7)
                {
                    //檢查登錄檔的Auto Rotation旋轉狀態值是否有變更
                    object objValue = Registry.GetValue(sStrRegKeyName, sStrRegKeyValue, ENUM_CURRENT_SETTINGS);
                    if (objValue == null || ((int)objValue != 0 && (int)objValue != 1))
                    {
                        Registry.SetValue(sStrRegKeyName, sStrRegKeyValue, mARState);
                    }
                    else
                    {
                        mARState = (int)objValue;
                    }
                    
                    // Orientation changes happen only while the flag is 1; with 0 the display
                    // keeps whatever orientation it has.
                    if (mARState == 1)
                    {
                        if (AccSensor == null)
                        {
                            AccSensor = GetAccelerometer();
                            if (AccSensor != null)
                            {
                                AccSensor.DataUpdated += new SensorDataUpdatedEventHandler(DataUpdatedHandler);
                            }
                        }
                        else
                        {
                            // The branches are tried in order with 0.75 g thresholds, and the
                            // first match wins. A branch is skipped when the display already has
                            // its target orientation, so a later axis can still match.
                            if (0 != EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref dm)) //ENUM_CURRENT_SETTINGS
                            {
                                int temp;

                                // Example: a 1920x1080 display at DMDO_DEFAULT with X = -0.9
                                // becomes 1080x1920 at DMDO_270; coming from DMDO_90 no swap
                                // happens, since both already have the swapped size.
                                if ((fAcc_X < -0.75) && (dm.dmDisplayOrientation != DMDO_270))
                                {
                                    if (dm.dmDisplayOrientation != DMDO_90)
                                    {
                                        temp = dm.dmPelsHeight; dm.dmPelsHeight = dm.dmPelsWidth; dm.dmPelsWidth = temp;
                                    }

                                    dm.dmDisplayOrientation = DMDO_270;
                                    ChangeDisplaySettings(ref dm, 0);
                                }
                                else if ((fAcc_Y > 0.75) && (dm.dmDisplayOrientation != DMDO_180))
                                {
                                    // Swaps only when coming from 90 or 270, whose width and
                                    // height are exchanged relative to 180.
                                    if (dm.dmDisplayOrientation != DMDO_DEFAULT)
                                    {
                                        temp = dm.dmPelsHeight; dm.dmPelsHeight = dm.dmPelsWidth; dm.dmPelsWidth = temp;
                                    }

                                    dm.dmDisplayOrientation = DMDO_180;
                                    ChangeDisplaySettings(ref dm, 0);

                                }
                                else if ((fAcc_X > 0.75) && (dm.dmDisplayOrientation != DMDO_90))
                                {
                                    // Swaps only when coming from 0 or 180; 270 already has the
                                    // exchanged size.
                                    if (dm.dmDisplayOrientation != DMDO_270)
                                    {
                                        temp = dm.dmPelsHeight; dm.dmPelsHeight = dm.dmPelsWidth; dm.dmPelsWidth = temp;
                                    }

                                    dm.dmDisplayOrientation = DMDO_90;
                                    ChangeDisplaySettings(ref dm, 0);

                                }
                                else if ((fAcc_Y < -0.75) && (dm.dmDisplayOrientation != DMDO_DEFAULT))
                                {
                                    // Swaps only when coming from 90 or 270, back to the native
                                    // width and height.
                                    if (dm.dmDisplayOrientation != DMDO_180)
                                    {
                                        temp = dm.dmPelsHeight; dm.dmPelsHeight = dm.dmPelsWidth; dm.dmPelsWidth = temp;
                                    }

                                    dm.dmDisplayOrientation = DMDO_DEFAULT;
                                    ChangeDisplaySettings(ref dm, 0);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //檢查登錄檔的Auto Rotation旋轉狀態值是否有變更
                    object objValue = Registry.GetValue(sStrRegKeyName, sStrRegKeyValue, ENUM_CURRENT_SETTINGS);
                    if (objValue == null || ((int)objValue != 0 && (int)objValue != 1))
                    {
                        Registry.SetValue(sStrRegKeyName, sStrRegKeyValue, mARState);
                    }
                    else
                    {
                        // Acts only on a change, so an unchanged value sends nothing and an
                        // invalid one is just rewritten.
                        if (mARState != (int)objValue)
                        {
                            mARState = (int)objValue;

                            // Presses Win and O together, then releases both, once per detected
                            // change.
                            KeyDown(Keys.LWin);
                            KeyDown(Keys.O);
                            KeyUp(Keys.LWin);
                            KeyUp(Keys.O);
                        }
                    }
                }
                // Sets the polling rate for both the registry flag and the acceleration values.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Scans every sensor and keeps the last one whose TypeID string equals the given GUID in
        /// upper or lower case. It returns null when none match or when enumeration failed.
        /// </summary>
        private Sensor GetAccelerometer()
        {
            Sensor[] sensors = GetAllSensors();

            Sensor sensor = null;
            if (sensors != null && sensors.Length > 0)
            {
                foreach (Sensor s in sensors)
                {
                    if (s.TypeID.ToString() == "C2FB0F5F-E2D2-4C78-BCD0-352A9582819D" || s.TypeID.ToString() == "c2fb0f5f-e2d2-4c78-bcd0-352a9582819d")
                    {
                        sensor = s;
                    }
                }
            }

            return sensor;
        }

        /// <summary>
        /// Returns null instead of throwing when SensorManager raises a COMException, which
        /// GetAccelerometer treats like having no sensors.
        /// </summary>
        private Sensor[] GetAllSensors()
        {
            Sensor[] sensors = null;
            try
            {
                sensors = SensorManager.GetAllSensors();
            }
            catch (COMException) { }

            return sensors;
        }

        //Called when sensor data is available.
        public void DataUpdatedHandler(Sensor sensor, SensorDataReport newData)
        {
            // Walks every field of the report but keeps only X and Y; Z is ignored.
            IDictionary<PropertyKey, object> values = newData.GetDataFields();

            foreach (KeyValuePair<PropertyKey, object> pair in values)
            {
                if (pair.Key == SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_X_G)
                {
                    // The value is turned into text and parsed back to float; text that does not
                    // parse resets the axis to 0, inside all thresholds, so a bad reading causes
                    // no rotation.
                    string temp = String.Format("{0:F2}", pair.Value.ToString());
                    if (!float.TryParse(temp, out fAcc_X))
                    {
                        fAcc_X = 0.0f;
                    }
                }
                else if (pair.Key == SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_Y_G)
                {
                    string temp = String.Format("{0:F2}", pair.Value.ToString());
                    if (!float.TryParse(temp, out fAcc_Y))
                    {
                        fAcc_Y = 0.0f;
                    }
                }
            }
        }
    }
}
