/*
 * Restores device defaults from ModuleDefault.ini, rewriting that file with built-in values when
 * it is missing or fails validation. Main first opens the I/O port library. ReadDefaultConfig then
 * checks the eleven POWER flags into static fields and, only if all are valid, packs them into two
 * bytes that it writes through the library. Audio levels go to the default playback endpoint and
 * the first recording line, and two brightness values go to the port library, all read from the
 * same file. Last, a registry flag is set and the library is closed, so the code's port calls all
 * sit between those two steps.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CoreAudioApi;

namespace FactoryDefaultAP
{
    class Program
    {
        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ADV_IOPORT_LOCK_INITIALIZE();
        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ADV_IOPORT_LOCK_DEINITIALIZE();
        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint ADV_IOPORT_LOCK_ReadData(uint cmd, ref byte data);
        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint ADV_IOPORT_LOCK_WriteData(uint cmd1, byte data);
        [DllImport("adv_ioport_lock.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint ADV_IOPORT_LOCK_WriteData2(uint cmd1, uint cmd2, uint cmd3, byte data);

        /// <summary>
        /// Resolved once, relative to the executable's folder rather than the working directory,
        /// and shared by every read and write below.
        /// </summary>
        private static string ModuleDefaultString = Application.StartupPath + "\\ModuleDefault.ini";

        /// <summary>
        /// Includes the hive name because Registry.SetValue takes a full key name. That call
        /// creates the key if it is absent.
        /// </summary>
        private static string sStrRegKeyName = "HKEY_CURRENT_USER\\Software\\Advantech\\Module";
        private static string sStrRegValueFlight = "FlightMode";
        private static string sStrRegValueNeedRefreshModuleControl = "NeedRefresh";

        /// <summary>
        /// These starting values match what CreateDefaultConfig writes. ReadDefaultConfig
        /// overwrites each one through its TryParse out parameter.
        /// </summary>
        private static ushort iSensorHub = 0;// 0 : OFF, 1 : ON
        private static ushort iFingerprint = 1;// 0 : OFF, 1 : ON
        private static ushort iWLAN = 1;// 0 : OFF, 1 : ON
        private static ushort iWWAN = 0; // 0 : OFF, 1 : ON
        private static ushort iGPS = 0; // 0 : OFF, 1 : ON
        private static ushort iDigitizer = 0; // 0 : OFF, 1 : ON
        private static ushort iNFC = 0; // 0 : OFF, 1 : ON
        private static ushort iBluetooth = 0; // 0 : OFF, 1 : ON
        private static ushort iFrontCam = 0; // 0 : OFF, 1 : ON
        private static ushort iRearCam = 0; // 0 : OFF, 1 : ON
        private static ushort iBarcode = 0; // 0 : OFF, 1 : ON

        static void Main(string[] args)
        {
            // Runs before any port call, including the writes inside ReadDefaultConfig. The
            // matching deinitialise call ends Main.
            ADV_IOPORT_LOCK_INITIALIZE();
            // When the file is absent, short-circuiting skips the first read. Otherwise a read
            // that fails on any bad or missing value triggers a rewrite. The second read's result
            // is not checked, so Main continues whether or not its port writes happened.
            if (File.Exists(ModuleDefaultString) == false || ReadDefaultConfig() == false)
            {
                CreateDefaultConfig();
                ReadDefaultConfig();
            }

            // Set default value
            SetDefaultAudio();
            // Runs only if SetDefaultAudio returned normally. That method has no catch, so an
            // audio exception also skips this call, the registry flag and deinitialisation.
            SetDefaultBrightness();

            // reset modulecontrol UI
            Registry.SetValue(sStrRegKeyName, sStrRegValueNeedRefreshModuleControl, "1");

            ADV_IOPORT_LOCK_DEINITIALIZE();
        }

        /// <summary>
        /// Returns true only when every POWER value parses as a ushort equal to 0 or 1. Any
        /// exception, including one from the registry or port writes, is swallowed and reported as
        /// false. The registry and port side effects happen only on the fully valid path.
        /// </summary>
        private static bool ReadDefaultConfig()
        {
            bool bSuccessful = false;

            try
            {
                IniFile iniFile = new IniFile(ModuleDefaultString);

                // Each TryParse writes straight into its static field, so a failed parse leaves
                // that field 0. Fields checked after the failure keep their previous values.
                if (ushort.TryParse(iniFile.IniReadValue("POWER", "SensorHub"), out iSensorHub) == true)
                {
                    if (iSensorHub == 0 || iSensorHub == 1)
                    {
                        if (ushort.TryParse(iniFile.IniReadValue("POWER", "Fingerprint"), out iFingerprint) == true)
                        {
                            if (iFingerprint == 0 || iFingerprint == 1)
                            {
                                if (ushort.TryParse(iniFile.IniReadValue("POWER", "WLAN"), out iWLAN) == true)
                                {
                                    if (iWLAN == 0 || iWLAN == 1)
                                    {
                                        if (ushort.TryParse(iniFile.IniReadValue("POWER", "WWAN"), out iWWAN) == true)
                                        {
                                            if (iWWAN == 0 || iWWAN == 1)
                                            {
                                                if (ushort.TryParse(iniFile.IniReadValue("POWER", "GPS"), out iGPS) == true)
                                                {
                                                    if (iGPS == 0 || iGPS == 1)
                                                    {
                                                        if (ushort.TryParse(iniFile.IniReadValue("POWER", "Digitizer"), out iDigitizer) == true)
                                                        {
                                                            if (iDigitizer == 0 || iDigitizer == 1)
                                                            {
                                                                if (ushort.TryParse(iniFile.IniReadValue("POWER", "NFC"), out iNFC) == true)
                                                                {
                                                                    if (iNFC == 0 || iNFC == 1)
                                                                    {
                                                                        if (ushort.TryParse(iniFile.IniReadValue("POWER", "Bluetooth"), out iBluetooth) == true)
                                                                        {
                                                                            if (iBluetooth == 0 || iBluetooth == 1)
                                                                            {
                                                                                if (ushort.TryParse(iniFile.IniReadValue("POWER", "FrontCam"), out iFrontCam) == true)
                                                                                {
                                                                                    if (iFrontCam == 0 || iFrontCam == 1)
                                                                                    {
                                                                                        if (ushort.TryParse(iniFile.IniReadValue("POWER", "RearCam"), out iRearCam) == true)
                                                                                        {
                                                                                            if (iRearCam == 0 || iRearCam == 1)
                                                                                            {
                                                                                                if (ushort.TryParse(iniFile.IniReadValue("POWER", "Barcode"), out iBarcode) == true)
                                                                                                {
                                                                                                    if (iBarcode == 0 || iBarcode == 1)
                                                                                                    {
                                                                                                        // Resets the registry flight-mode value to "0" on
                                                                                                        // every successful read. The FlightMode key in the
                                                                                                        // INI file is never read here.
                                                                                                        Registry.SetValue(sStrRegKeyName, sStrRegValueFlight, "0");

                                                                                                        // Turn on customized ACPI features
                                                                                                        byte iValue = 0, iValue2 = 0;
                                                                                                        // The first byte uses bit 0 for SensorHub, bit 1 for
                                                                                                        // Fingerprint and bit 3 for Digitizer.
                                                                                                        if (iSensorHub == 1) { iValue = (byte)(iValue | 1); }
                                                                                                        if (iFingerprint == 1) { iValue = (byte)(iValue | (1 << 1)); }
                                                                                                        // Bit 2 is set on every call. No config key controls
                                                                                                        // it.
                                                                                                        iValue = (byte)(iValue | (1 << 2));
                                                                                                        if (iDigitizer == 1) { iValue = (byte)(iValue | (1 << 3)); }

                                                                                                        // The second byte uses all eight bits, holding WLAN,
                                                                                                        // WWAN, GPS, NFC, Bluetooth, FrontCam, RearCam and
                                                                                                        // Barcode from bit 0 up to bit 7.
                                                                                                        if (iWLAN == 1) { iValue2 = (byte)(iValue2 | 1); }
                                                                                                        if (iWWAN == 1) { iValue2 = (byte)(iValue2 | (1 << 1)); }
                                                                                                        if (iGPS == 1) { iValue2 = (byte)(iValue2 | (1 << 2)); }
                                                                                                        if (iNFC == 1) { iValue2 = (byte)(iValue2 | (1 << 3)); }

                                                                                                        if (iBluetooth == 1) { iValue2 = (byte)(iValue2 | (1 << 4)); }
                                                                                                        if (iFrontCam == 1) { iValue2 = (byte)(iValue2 | (1 << 5)); }

                                                                                                        if (iRearCam == 1) { iValue2 = (byte)(iValue2 | (1 << 6)); }
                                                                                                        if (iBarcode == 1) { iValue2 = (byte)(iValue2 | (1 << 7)); }

                                                                                                        // With the built-in defaults (Fingerprint 1, WLAN 1,
                                                                                                        // all others 0), this writes 0b0110 = 6 with command
                                                                                                        // 0xF1 and 1 with 0xF3. The returned status codes
                                                                                                        // are not examined.
                                                                                                        ADV_IOPORT_LOCK_WriteData(0xF1, iValue);
                                                                                                        ADV_IOPORT_LOCK_WriteData(0xF3, iValue2);

                                                                                                        // Reached only after both writes return. An
                                                                                                        // exception from either jumps to the catch and
                                                                                                        // leaves this false.
                                                                                                        bSuccessful = true;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return bSuccessful;
        }

        /// <summary>
        /// Deletes any existing file first so stale keys do not survive, then writes every key the
        /// program reads, plus FlightMode. Failures are swallowed, and Main does not learn whether
        /// the file was written.
        /// </summary>
        private static void CreateDefaultConfig()
        {
            try
            {
                if (File.Exists(ModuleDefaultString))
                {
                    File.Delete(ModuleDefaultString);
                }

                IniFile iniFile = new IniFile(ModuleDefaultString);

                // POWER values here must stay 0 or 1. Otherwise ReadDefaultConfig rejects them,
                // and every run would rewrite the file.
                iniFile.IniWriteValue("POWER", "SensorHub", "0");
                iniFile.IniWriteValue("POWER", "Fingerprint", "1");
                iniFile.IniWriteValue("POWER", "WLAN", "1");
                iniFile.IniWriteValue("POWER", "WWAN", "0");
                iniFile.IniWriteValue("POWER", "GPS", "0");
                iniFile.IniWriteValue("POWER", "Digitizer", "0");
                iniFile.IniWriteValue("POWER", "NFC", "0");
                iniFile.IniWriteValue("POWER", "Bluetooth", "0");
                iniFile.IniWriteValue("POWER", "FrontCam", "0");
                iniFile.IniWriteValue("POWER", "RearCam", "0");
                iniFile.IniWriteValue("POWER", "Barcode", "0");
                iniFile.IniWriteValue("POWER", "FlightMode", "0");
                // The fallbacks in SetDefaultAudio and SetDefaultBrightness repeat these numbers,
                // so change them together.
                iniFile.IniWriteValue("AUDIO", "Speaker", "67");
                iniFile.IniWriteValue("AUDIO", "MIC", "80");
                iniFile.IniWriteValue("BRIGHTNESS", "Panel", "4");
                iniFile.IniWriteValue("BRIGHTNESS", "Hotkey", "4");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Treats both values as percentages. The speaker value sets the default multimedia
        /// playback endpoint through Core Audio, and the MIC value sets the first recording line
        /// through WaveLib.
        /// </summary>
        private static void SetDefaultAudio()
        {
            ushort iSpeakerVolume, iMICVolume;
            IniFile iniFile = new IniFile(ModuleDefaultString);

            MMDeviceEnumerator audioDeviceEnumerator = new MMDeviceEnumerator();

            WaveLib.AudioMixer.Mixers WavMixers = new WaveLib.AudioMixer.Mixers();
            WaveLib.AudioMixer.MixerDetail Item = new WaveLib.AudioMixer.MixerDetail();

            MMDevice mmDevice = audioDeviceEnumerator.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);

            Item.DeviceId = -1;
            Item.MixerName = "Default";
            Item.SupportWaveIn = true;
            // Points the recording mixer at the same device id as Item before its user lines are
            // fetched.
            WavMixers.Recording.DeviceId = Item.DeviceId;
            WaveLib.AudioMixer.MixerLines recLines = WavMixers.Recording.UserLines;

            // Unparsable values fall back to 67 and 80. A speaker value above 100 is taken as 100,
            // since the scalar cannot pass 1.0.
            if (ushort.TryParse(iniFile.IniReadValue("AUDIO", "Speaker"), out iSpeakerVolume) == false) { iSpeakerVolume = 67; }
            if (ushort.TryParse(iniFile.IniReadValue("AUDIO", "MIC"), out iMICVolume) == false) { iMICVolume = 80; }

            // Min runs on integers and the cast makes the division floating point. For example, 67
            // gives 0.67, and 250 is clamped to 100, which gives 1.0.
            mmDevice.AudioEndpointVolume.MasterVolumeLevelScalar = (float)Math.Min(iSpeakerVolume, (ushort)100) / 100;

            // Without a recording line, the MIC value is read but not applied.
            if (recLines.Count > 0)
            {
                // Scales the mixer's own maximum by the percentage and truncates. For example, a
                // VolumeMax of 1000 with MIC 80 gives 800.
                recLines[0].Volume = (int)(recLines[0].VolumeMax * ((float)iMICVolume / 100));
            }
        }

        /// <summary>
        /// Each value falls back to 4 when its key is missing, not numeric or above 255, because
        /// byte.TryParse rejects anything outside 0–255.
        /// </summary>
        private static void SetDefaultBrightness()
        {
            IniFile iniFile = new IniFile(ModuleDefaultString);

            byte iPanelDfltBrightness, iHotkeyDfltBrightness;
            if (byte.TryParse(iniFile.IniReadValue("BRIGHTNESS", "Panel"), out iPanelDfltBrightness) == false) { iPanelDfltBrightness = 4; }
            if (byte.TryParse(iniFile.IniReadValue("BRIGHTNESS", "Hotkey"), out iHotkeyDfltBrightness) == false) { iHotkeyDfltBrightness = 4; }

            // Each setter swallows its own exceptions, so a failure in the panel call does not
            // stop the hotkey call.
            SetPanelBrightness(iPanelDfltBrightness);
            SetHotkeyBrightness(iHotkeyDfltBrightness);
        }

        /// <summary>
        /// Sends the level through the three-command write of the port library. The empty catch
        /// absorbs managed exceptions, such as a missing DLL or entry point, and the returned
        /// status is discarded.
        /// </summary>
        private static void SetPanelBrightness(byte brightness)
        {
            try
            {
                ADV_IOPORT_LOCK_WriteData2(0x17, 0x05, 0x19, brightness);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Single-command counterpart of SetPanelBrightness, with the same exception handling and
        /// discarded status.
        /// </summary>
        private static void SetHotkeyBrightness(byte brightness)
        {
            try
            {
                ADV_IOPORT_LOCK_WriteData(0xFE, brightness);
            }
            catch
            {
            }
        }



    }
}
