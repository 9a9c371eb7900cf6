using System;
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

        public KeyServiceTests() { Environment.SetEnvironmentVariable("STUBS_STATE", box.State); }

        public void Dispose() { if (service != null) Ui.Close(service); }

        void Start()
        {
            box.SetState("adv_ioport_lock", "E0,A1=03\nE0,A2=02\n" + File.ReadAllText(Path.Combine(box.State, "adv_ioport_lock")));
            service = Ui.Show(() => new PWS870_Key_Hook());
        }

        void Key(int vk) { File.AppendAllText(Path.Combine(box.State, "keyboard"), vk + " down\n" + vk + " up\n"); }

        void Port(string port, string value) { File.AppendAllText(Path.Combine(box.State, "adv_ioport_lock"), port + "=" + value + "\n"); }

        [Fact]
        public void F9RaisesTheVolumeOneStepAndShowsTheOsd()
        {
            box.SetState("volume", "speaker=0.4\n");
            Port("80,F0", "00");
            Start();
            Assert.Equal("01", box.StateValue("adv_ioport_lock", "B7"));
            Key(120);
            Assert.True(Ui.Within(5000, () => box.StateValue("volume", "speaker") == "0.5"));
            var osd = (Form)Ui.Field(service, "volumeOSD");
            Assert.Equal(5, Ui.Get(osd, () => ((AdvColorBar.AdvColorBar)Ui.Field(osd, "advColorBar1")).Value));
            Assert.True(Ui.Get(osd, () => osd.Visible));
            Assert.True(Ui.Within(3000, () => !Ui.Get(osd, () => osd.Visible)));
            // A level changed elsewhere moves the step: 0.8 then F10 gives 0.7.
            box.SetState("volume", "speaker=0.8\n");
            Thread.Sleep(1000);
            Key(121);
            Assert.True(Ui.Within(5000, () => box.StateValue("volume", "speaker") == "0.7"));
        }

        [Fact]
        public void F3StartsTheIgnitionCountdownThatEndsInShutdown()
        {
            Port("80,F0", "00");
            Port("FB", "01");
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Advantech\Ignition", "CountDownTime", "0.05");
            Start();
            Key(114);
            var alert = (Form)Ui.Field(service, "mIgnitionAlert");
            Assert.True(Ui.Within(3000, () => Ui.Get(alert, () => alert.Visible)));
            Assert.True(Ui.Within(10000, () => File.Exists(Path.Combine(box.State, "shutdown"))));
            Assert.Equal("Win32Shutdown Flags=1", File.ReadAllLines(Path.Combine(box.State, "shutdown"))[0]);
            Key(113);
            Assert.True(Ui.Within(3000, () => !Ui.Get(alert, () => alert.Visible)));
        }

        [Fact]
        public void AChangeOfTheAcBitShowsABalloon()
        {
            Port("80,F0", "00");
            Start();
            Port("80,F0", "01");
            string text = null;
            Assert.True(Ui.Within(5000, () =>
            {
                Ui.Run(() =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "BalloonWindow") text = (string)Ui.Field(f, "text");
                });
                return text != null;
            }));
            Assert.Equal("AC-IN was inserted", text);
            // Close from the tray menu releases the port it set.
            Ui.Run(((ToolStripMenuItem)Ui.Field(service, "closeToolStripMenuItem")).PerformClick);
            Assert.Equal("00", box.StateValue("adv_ioport_lock", "B7"));
        }

        [Fact]
        public void TurningAutoRotationOffSendsWinOOnce()
        {
            const string key = @"HKEY_CURRENT_USER\Software\ACC\StatusBtn";
            Registry.SetValue(key, "Auto Rotation", 1, RegistryValueKind.DWord);
            Port("80,F0", "00");
            Start();
            Thread.Sleep(1500);
            Registry.SetValue(key, "Auto Rotation", 0, RegistryValueKind.DWord);
            string sent = Path.Combine(box.State, "keys-sent");
            Assert.True(Ui.Within(5000, () => File.Exists(sent)));
            Thread.Sleep(2500);
            Assert.Equal(new[] { "91 down", "79 down", "91 up", "79 up" }, File.ReadAllLines(sent));
        }
    }

    /// <summary>The key service run as the README starts it.</summary>
    public class KeyServiceProcessTests
    {
        [Fact]
        public void FrontKey76RunsHotKey2AsTheSettingProgramSavedIt()
        {
            var box = new Sandbox();
            string script = Path.Combine(box.Dir, "hot.sh"), ran = Path.Combine(box.Dir, "ran");
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > " + ran + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            box.SetRegValues(@"HKCU\SOFTWARE\Advantech\ConfigTool\FrontKeys", "Type1", "dword:2");
            box.SetRegValues(@"HKCU\SOFTWARE\Advantech\ConfigTool\FrontKeys\Programs", "Program1", script);
            box.SetRegValues(@"HKCU\SOFTWARE\Advantech\ConfigTool\FrontKeys\Parameters", "Parameter1", "hello");
            string exe = box.Copy("Key_Service");
            using (Process p = Process.Start(box.StartInfo("mono", "\"" + exe + "\"")))
            {
                try
                {
                    Assert.True(Ui.Within(15000, () => box.StateValue("adv_ioport_lock", "B7") == "01"));
                    Thread.Sleep(1000);
                    File.AppendAllText(Path.Combine(box.State, "keyboard"), "76 down\n76 up\n");
                    Assert.True(Ui.Within(10000, () => File.Exists(ran)));
                    Assert.Equal("hello", File.ReadAllText(ran).Trim());
                }
                finally { p.Kill(); }
            }
        }
    }
}
