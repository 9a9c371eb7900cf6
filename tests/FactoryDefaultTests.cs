/*
 * Runs the factory default tool as a process on a fresh copy for each test and checks what it
 * leaves behind: ModuleDefault.ini beside the exe, the port and volume state values, and registry
 * values read through box.RegValue. Each test either leaves the ini out or writes ValidIni, or a
 * copy of it with one value changed, before box.Run.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>The factory default tool (006), run as a process in a fresh folder.</summary>
    public class FactoryDefaultTests
    {
        readonly Sandbox box = new Sandbox();
        readonly string exe;
        /// <summary>
        /// The ini sits in the exe's folder, where the tool reads and writes it.
        /// </summary>
        string Ini { get { return Path.Combine(Path.GetDirectoryName(exe), "ModuleDefault.ini"); } }

        public FactoryDefaultTests() { exe = box.Copy("FactoryDefaultAP"); }

        /// <summary>
        /// Every value here is in range, and this is the exact text the tool must leave unchanged.
        /// </summary>
        const string ValidIni = "[POWER]\nSensorHub=1\nFingerprint=1\nWLAN=1\nWWAN=0\nGPS=0\nDigitizer=1\nNFC=0\nBluetooth=0\nFrontCam=0\nRearCam=0\nBarcode=0\n[AUDIO]\nSpeaker=50\nMIC=80\n[BRIGHTNESS]\nPanel=4\nHotkey=4\n";

        [Fact]
        public void WithNoIniTheDefaultsAreWrittenAndApplied()
        {
            box.Run(exe);
            Assert.Contains("Fingerprint=1", File.ReadAllText(Ini));
            Assert.Equal("06", box.StateValue("adv_ioport_lock", "F1"));
            Assert.Equal("01", box.StateValue("adv_ioport_lock", "F3"));
            Assert.Equal("0.67", box.StateValue("volume", "speaker"));
            // 52428 is 80% of the 65535 VolumeMax of the WaveLib stub's recording line.
            Assert.Equal("52428", box.StateValue("volume", "mic"));
            Assert.Equal("04", box.StateValue("adv_ioport_lock", "17,05,19"));
            Assert.Equal("04", box.StateValue("adv_ioport_lock", "FE"));
            Assert.Equal("0", box.RegValue(@"HKCU\Software\Advantech\Module", "FlightMode"));
            Assert.Equal("1", box.RegValue(@"HKCU\Software\Advantech\Module", "NeedRefresh"));
        }

        [Fact]
        public void AValidIniGivesItsOwnBits()
        {
            File.WriteAllText(Ini, ValidIni);
            box.Run(exe);
            Assert.Equal("0F", box.StateValue("adv_ioport_lock", "F1"));
            // Speaker=50 gives 0.5, and F1 is 0F rather than the default 06.
            Assert.Equal("0.5", box.StateValue("volume", "speaker"));
            Assert.Equal(ValidIni, File.ReadAllText(Ini));
        }

        [Fact]
        public void AnOutOfRangeValueRewritesTheDefaults()
        {
            // One out-of-range value is enough to replace the whole file with defaults, including
            // SensorHub=0, though this ini had 1.
            File.WriteAllText(Ini, ValidIni.Replace("WLAN=1", "WLAN=2"));
            box.Run(exe);
            Assert.Contains("WLAN=1", File.ReadAllText(Ini));
            Assert.Contains("SensorHub=0", File.ReadAllText(Ini));
            Assert.Equal("06", box.StateValue("adv_ioport_lock", "F1"));
        }

        [Fact]
        public void ASpeakerThatDoesNotParseFallsBackTo67()
        {
            // An unparsable speaker only drops that value to 0.67; F1 stays 0F, so the other
            // values are still used.
            File.WriteAllText(Ini, ValidIni.Replace("Speaker=50", "Speaker=loud"));
            box.Run(exe);
            Assert.Equal("0.67", box.StateValue("volume", "speaker"));
            Assert.Equal("0F", box.StateValue("adv_ioport_lock", "F1"));
        }
    }
}
