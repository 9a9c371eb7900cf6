/*
 * Tests the key service in two ways. KeyServiceTests hosts the PWS870_Key_Hook form inside the
 * test process on the shared UI thread and reads its private fields. KeyServiceProcessTests starts
 * the built Key_Service under mono in a child process that has the sandbox's environment, then
 * checks only files and the registry. In both classes, key presses are fed as "vk down" and "vk
 * up" lines appended to the state folder's keyboard file, and port values as "port=value" lines
 * appended to adv_ioport_lock. Results are read back with Sandbox.StateValue, which takes the last
 * line for a key, so a later appended line overrides an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Key_Service;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>The key service (008): its form as Program creates it, keys fed through the hook.</summary>
    public class KeyServiceTests : IDisposable
    {
        readonly Sandbox box = new Sandbox();
        PWS870_Key_Hook service;

        /// <summary>
        /// Set in the constructor so that a form created in this process reads this test's state
        /// folder.
        /// </summary>
        public KeyServiceTests() { Environment.SetEnvironmentVariable("STUBS_STATE", box.State); }

        /// <summary>
        /// Closing the form ends its countdown thread, as ClosingTheServiceEndsTheIgnitionCountdown
        /// checks.
        /// </summary>
        public void Dispose() { if (service != null) Ui.Close(service); }

        void Start()
        {
            // Puts the two E0 lines ahead of whatever Port has already appended, so the lines a
            // test added come last and win. Every test calls Port before Start, and without it
            // File.ReadAllText would throw because the file would not exist.
            box.SetState("adv_ioport_lock", "E0,A1=03\nE0,A2=02\n" + File.ReadAllText(Path.Combine(box.State, "adv_ioport_lock")));
            service = Ui.Show(() => new PWS870_Key_Hook());
        }

        /// <summary>
        /// One call is a full press: a down line and then an up line for the same virtual-key code.
        /// </summary>
        void Key(int vk) { File.AppendAllText(Path.Combine(box.State, "keyboard"), vk + " down\n" + vk + " up\n"); }

        /// <summary>
        /// Appends rather than rewrites, so a later value for the same port supersedes an earlier
        /// one once read.
        /// </summary>
        void Port(string port, string value) { File.AppendAllText(Path.Combine(box.State, "adv_ioport_lock"), port + "=" + value + "\n"); }

        [Fact]
        public void F9RaisesTheVolumeOneStepAndShowsTheOsd()
        {
            box.SetState("volume", "speaker=0.4\n");
            Port("80,F0", "00");
            Start();
            // The service sets B7 to 01 when it starts; AChangeOfTheAcOrCradleBitShowsABalloon
            // sees it reset to 00 on close.
            Assert.Equal("01", box.StateValue("adv_ioport_lock", "B7"));
            // 120 is the virtual-key code of F9; one press moves 0.4 to 0.5.
            Key(120);
            Assert.True(Ui.Within(5000, () => box.StateValue("volume", "speaker") == "0.5"));
            var osd = (Form)Ui.Field(service, "volumeOSD");
            // The OSD bar shows the level in tenths: 0.5 gives 5.
            Assert.Equal(5, Ui.Get(osd, () => ((AdvColorBar.AdvColorBar)Ui.Field(osd, "advColorBar1")).Value));
            Assert.True(Ui.Get(osd, () => osd.Visible));
            // The OSD is expected to hide on its own within three seconds of the press.
            Assert.True(Ui.Within(3000, () => !Ui.Get(osd, () => osd.Visible)));
            // A level changed elsewhere moves the step: 0.8 then F10 gives 0.7.
            box.SetState("volume", "speaker=0.8\n");
            // The pause gives the service time to see the level written outside it, so F10 (121)
            // steps down from 0.8 to 0.7, not from 0.5.
            Thread.Sleep(1000);
            Key(121);
            Assert.True(Ui.Within(5000, () => box.StateValue("volume", "speaker") == "0.7"));
        }

        /// <summary>Starts the service with the ignition off, presses F3 and returns the alert once it shows.</summary>
        Form IgnitionAlert(string minutes)
        {
            Port("80,F0", "00");
            Port("FB", "01");
            // The countdown is stored as a string of minutes; tests pass "0.05", which is three
            // seconds, and "1".
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Advantech\Ignition", "CountDownTime", minutes);
            Start();
            // 114 is the virtual-key code of F3.
            Key(114);
            var alert = (Form)Ui.Field(service, "mIgnitionAlert");
            Assert.True(Ui.Within(3000, () => Ui.Get(alert, () => alert.Visible)));
            return alert;
        }

        [Fact]
        public void F3StartsTheIgnitionCountdownThatEndsInShutdown()
        {
            // A 0.05-minute countdown is three seconds, well inside the ten-second wait for the
            // shutdown file.
            var alert = IgnitionAlert("0.05");
            Assert.True(Ui.Within(10000, () => File.Exists(Path.Combine(box.State, "shutdown"))));
            Assert.Equal("Win32Shutdown Flags=1", File.ReadAllLines(Path.Combine(box.State, "shutdown"))[0]);
            // 113 is the virtual-key code of F2; after it, the alert must hide.
            Key(113);
            Assert.True(Ui.Within(3000, () => !Ui.Get(alert, () => alert.Visible)));
        }

        [Fact]
        public void ClosingTheServiceEndsTheIgnitionCountdown()
        {
            // The field name is used exactly as the alert declares it.
            var countdown = (Thread)Ui.Field(IgnitionAlert("1"), "mCoundDownThread");
            Ui.Close(service);
            // Join returns true only when the countdown thread has ended within three seconds of
            // closing the service.
            Assert.True(countdown.Join(3000));
        }

        /// <summary>Whether a balloon with the text shows within five seconds.</summary>
        static bool Balloon(string text)
        {
            // Polls the open forms for a BalloonWindow whose private text field equals the given
            // text.
            return Ui.Opened("BalloonWindow", f => (string)Ui.Field(f, "text") == text, 5000) != null;
        }

        [Fact]
        public void AChangeOfTheAcOrCradleBitShowsABalloon()
        {
            Port("80,F0", "00");
            Start();
            // Going from 00 to 01 changes bit 0, then 01 to 03 changes bit 1, and each change must
            // bring its own balloon.
            Port("80,F0", "01");
            Assert.True(Balloon("AC-IN was inserted"));
            Port("80,F0", "03");
            Assert.True(Balloon("Cradle was inserted"));
            // Close from the tray menu releases the port it set.
            Ui.Run(((ToolStripMenuItem)Ui.Field(service, "closeToolStripMenuItem")).PerformClick);
            Assert.Equal("00", box.StateValue("adv_ioport_lock", "B7"));
        }

        [Fact]
        public void TheBrightnessKeysShowTheOsdAtThePortsLevelOrAtOne()
        {
            Port("80,F0", "00");
            // A port value of 05 is expected to show level 5; 0C is expected to show level 1.
            Port("17,05,18", "05");
            Start();
            var osd = (Form)Ui.Field(service, "brightnessOSD");
            Func<int> level = () => Ui.Get(osd, () => ((AdvColorBar.AdvColorBar)Ui.Field(osd, "advColorBar1")).Value);
            // 85 and 86 are the virtual-key codes of U and V.
            Key(85);
            Assert.True(Ui.Within(5000, () => Ui.Get(osd, () => osd.Visible) && level() == 5));
            Port("17,05,18", "0C");
            Key(86);
            Assert.True(Ui.Within(5000, () => level() == 1));
        }

        [Fact]
        public void F8AndF5StartTheProgramsNamedByF1AndF2AndAnEmptyOneNothing()
        {
            const string key = @"Software\Advantech\FunctionKey\Program";
            string script = Path.Combine(box.Dir, "f1.sh"), ran = Path.Combine(box.Dir, "ran");
            // The script appends one F1 line per run, so the count of lines shows how often it was
            // started.
            File.WriteAllText(script, "#!/bin/sh\necho F1 >> " + ran + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            // Removes values left from earlier runs so that only F1 and F2 are set.
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            Registry.SetValue(@"HKEY_CURRENT_USER\" + key, "F1", script);
            Registry.SetValue(@"HKEY_CURRENT_USER\" + key, "F2", "");
            Port("80,F0", "00");
            Start();
            // 116 is F5 and 119 is F8; exactly one F1 line is expected, so the press tied to the
            // empty F2 entry must start nothing.
            Key(116);
            Key(119);
            Assert.True(Ui.Within(5000, () => File.Exists(ran)));
            // The extra second lets a late second start show up in the file before the lines are
            // compared.
            Thread.Sleep(1000);
            Assert.Equal(new[] { "F1" }, File.ReadAllLines(ran));
        }

        [Fact]
        public void AFrontKeySavedAsCtrlAltDeleteWritesPortBe()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Advantech\ConfigTool", false);
            // Type 1 with a stored key of "Ctrl + Alt + Delete" on index 0; pressing virtual key
            // 74 (J) is then expected to set port BE to 01.
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Advantech\ConfigTool\FrontKeys", "Type0", 1, RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Advantech\ConfigTool\FrontKeys", "Key0", "Ctrl + Alt + Delete");
            Port("80,F0", "00");
            Start();
            Key(74);
            Assert.True(Ui.Within(5000, () => box.StateValue("adv_ioport_lock", "BE") == "01"));
        }

        [Fact]
        public void TurningAutoRotationOffSendsWinOOnce()
        {
            // test.sh preloads the stand-ins' uname, which plays Windows 10 with STUBS_WINDOWS unset:
            // the rotation-lock branch, whatever the machine's kernel.
            const string key = @"HKEY_CURRENT_USER\Software\ACC\StatusBtn";
            Registry.SetValue(key, "Auto Rotation", 1, RegistryValueKind.DWord);
            Port("80,F0", "00");
            Start();
            // The pause lets the service see rotation turned on before it is turned off, so the
            // change is from 1 to 0.
            Thread.Sleep(1500);
            Registry.SetValue(key, "Auto Rotation", 0, RegistryValueKind.DWord);
            string sent = Path.Combine(box.State, "keys-sent");
            Assert.True(Ui.Within(5000, () => File.Exists(sent)));
            // Waiting longer and then requiring exactly four lines shows that the keys were sent
            // only once: 91 is the left Windows key and 79 is O.
            Thread.Sleep(2500);
            Assert.Equal(new[] { "91 down", "79 down", "91 up", "79 up" }, File.ReadAllLines(sent));
        }
    }

    /// <summary>The key service run as the README starts it.</summary>
    public class KeyServiceProcessTests : IDisposable
    {
        /// <summary>
        /// Wwan is in the "HKCU\…" form that Sandbox.RegValue maps to Mono's registry files.
        /// </summary>
        const string Pwd870 = "E0,A1=03\nE0,A2=02\n", Wwan = @"HKCU\Software\Advantech\WWAN_Module";
        readonly Sandbox box = new Sandbox();
        readonly List<Process> started = new List<Process>();

        /// <summary>
        /// Kills only the processes still running, both the service and the modem process.
        /// </summary>
        public void Dispose() { foreach (Process p in started) if (!p.HasExited) p.Kill(); }

        /// <summary>Starts the key service on the device the ports name, and waits for its port B7.</summary>
        void Start(string ports, string windows = "10.0")
        {
            // Replaces the port file rather than appending, so each test's ports are exactly what
            // it passes; "" gives an empty file.
            box.SetState("adv_ioport_lock", ports);
            ProcessStartInfo info = box.StartInfo("mono", "\"" + box.Copy("Key_Service") + "\"");
            // STUBS_WINDOWS defaults to "10.0"; the accelerometer test passes "6.1" for Windows 7.
            info.EnvironmentVariables["STUBS_WINDOWS"] = windows;
            started.Add(Process.Start(info));
            // B7 turning 01 is taken as the sign that the service is up, and startup may take up
            // to 15 seconds.
            Assert.True(Ui.Within(15000, () => box.StateValue("adv_ioport_lock", "B7") == "01"));
        }

        /// <summary>The modem stand-in, its pty linked as the port in the service's working directory.</summary>
        void Modem(string port, string identity)
        {
            box.SetState("modem", identity);
            // The port name is the process's only argument; the file it creates under box.Dir, the
            // service's working directory, shows the modem is ready.
            started.Add(Process.Start(box.StartInfo(Path.Combine(Sandbox.Root, "out", "native", "modem"), port)));
            Assert.True(Ui.Within(5000, () => File.Exists(Path.Combine(box.Dir, port))));
        }

        [Fact]
        public void FrontKey76RunsHotKey2AsTheSettingProgramSavedIt()
        {
            string script = Path.Combine(box.Dir, "hot.sh"), ran = Path.Combine(box.Dir, "ran");
            // The script writes its arguments to ran, so the stored parameter comes back as the
            // file's text.
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > " + ran + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            box.SetRegValues(@"HKCU\SOFTWARE\Advantech\ConfigTool\FrontKeys", "Type1", "dword:2");
            box.SetRegValues(@"HKCU\SOFTWARE\Advantech\ConfigTool\FrontKeys\Programs", "Program1", script);
            box.SetRegValues(@"HKCU\SOFTWARE\Advantech\ConfigTool\FrontKeys\Parameters", "Parameter1", "hello");
            // An empty port file starts the service with no E0 lines.
            Start("");
            Thread.Sleep(1000);
            // 76 is the virtual-key code of L; the stored Type1 of 2 makes this press run Program1
            // with Parameter1.
            File.AppendAllText(Path.Combine(box.State, "keyboard"), "76 down\n76 up\n");
            Assert.True(Ui.Within(10000, () => File.Exists(ran)));
            Assert.Equal("hello", File.ReadAllText(ran).Trim());
        }

        [Fact]
        public void APwd870StoresTheNameThatItsModemGivesToAti()
        {
            Modem("COM5", "Manufacturer: Sierra Wireless, Incorporated\nModel: MC7304\nRevision: SWI9X15C\n");
            // Only the modem whose Status is OK is the WWAN modem.
            box.SetState("wmi.xml", "<wmi><Win32_POTSModem Status=\"OK\" AttachedTo=\"COM5\" /><Win32_POTSModem Status=\"Error\" AttachedTo=\"COM9\" /></wmi>");
            Start(Pwd870);
            Assert.True(Ui.Within(10000, () => box.RegValue(Wwan, "Name") == "MC7304"));
            // The modem records every command it gets, so this also checks that "at" and then
            // "ati" were the only ones sent.
            Assert.Equal(new[] { "at", "ati" }, File.ReadAllLines(Path.Combine(box.State, "modem-commands")));
        }

        [Fact]
        public void APwd872KeepsItsModemPortForTheProximityKeys()
        {
            Modem("COM7", "Cinterion\nPLS8-E\nREVISION 03.017\n");
            box.SetState("wmi.xml", "<wmi><Win32_PnPEntity DeviceID=\"USB\\VID_1E2D&amp;PID_0061&amp;MI_00\\6\" Caption=\"Gemalto M2M LTE USB serial Port 1 (COM7)\" /></wmi>");
            // Differs from Pwd870 only in the A2 value, 03 instead of 02.
            Start("E0,A1=03\nE0,A2=03\n");
            Assert.True(Ui.Within(10000, () => box.RegValue(Wwan, "Name") == "PLS8-E"));
            File.AppendAllText(Path.Combine(box.State, "keyboard"), "62 down\n62 up\n");
            // Pressing key 62 must send this exact command to the modem kept on COM7.
            Assert.True(Ui.Within(5000, () => File.ReadAllLines(Path.Combine(box.State, "modem-commands")).Contains("AT^SCFG=\"Radio/Mtpl\",1,1")));
        }

        [Fact]
        public void AHuaweiModuleStoresTheNameFromTheVendorToolsLog()
        {
            string tool = Path.Combine(box.Dir, "MtoolVer2009");
            Directory.CreateDirectory(tool);
            // The tool is placed in an MtoolVer2009 folder under the service's working directory,
            // with the name the service looks for.
            File.Copy(Path.Combine(Sandbox.Root, "out", "native", "Mtool.exe"), Path.Combine(tool, "Mtool.exe"));
            box.SetState("mtool", "EM820W\n");
            box.SetState("wmi.xml", "<wmi><Win32_PnPEntity Name=\"HUAWEI Mobile Connect - 3G Modem\" /></wmi>");
            Start(Pwd870);
            Assert.True(Ui.Within(15000, () => box.RegValue(Wwan, "Name") == "EM820W"));
        }

        [Fact]
        public void UnderWindows7TheAccelerometerTurnsTheDisplayPastTheDeadZone()
        {
            box.SetState("display", "width=1280\nheight=800\norientation=0\n");
            // A reading of "0.5 -0.5 1" must leave the orientation at 0 after the 2.5-second wait,
            // while "-1 0 0" must turn it to 3.
            box.SetState("accelerometer", "0.5 -0.5 1");
            box.SetRegValues(@"HKCU\Software\ACC\StatusBtn", "Auto Rotation", "dword:1");
            Start(Pwd870, "6.1");
            Thread.Sleep(2500);
            Assert.Equal("0", box.StateValue("display", "orientation"));
            box.SetState("accelerometer", "-1 0 0");
            Assert.True(Ui.Within(5000, () => box.StateValue("display", "orientation") == "3"));
            // Turning to orientation 3 swaps width and height: 1280×800 becomes 800×1280.
            Assert.Equal("800", box.StateValue("display", "width"));
            Assert.Equal("1280", box.StateValue("display", "height"));
        }
    }
}
