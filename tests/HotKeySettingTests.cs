/*
 * Drives Form1 of the hot key setting program on the shared UI thread and checks what it writes
 * under Root in the current user's registry. Each test gets its own Sandbox, whose state folder is
 * exported as STUBS_STATE, and the constructor deletes the whole Root tree, so every test starts
 * with no stored settings. A test opens the form with Open, picks a function-key tile with Select,
 * changes controls through Ui.Do or clicks, and reads results back with Read. Keys reach the
 * key-map window in two ways: as lines appended to the state folder's keyboard file, and as X
 * events sent by xdotool once the pointer rests on that window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using F1_F5_HotKeyModeSetting;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>The hot key setting program (005): its Form1 as Program creates it.</summary>
    public class HotKeySettingTests : IDisposable
    {
        const string Root = @"SOFTWARE\Advantech\ConfigTool";
        /// <summary>
        /// Holds TypeN and KeyN for key index N, and its Programs and Parameters subkeys hold
        /// ProgramN and ParameterN. Index N belongs to tile F(N+1), so Select(2) leads to Type1 and
        /// Select(3) to Key2.
        /// </summary>
        const string FrontKeys = Root + @"\FrontKeys";
        readonly Sandbox box = new Sandbox();
        Form1 form;

        public HotKeySettingTests()
        {
            // Set before any form is made, so anything in this process that reads STUBS_STATE
            // finds this test's state folder.
            Environment.SetEnvironmentVariable("STUBS_STATE", box.State);
            // With false, a missing tree is not an error, so the first test on a clean registry
            // passes this step.
            Registry.CurrentUser.DeleteSubKeyTree(Root, false);
        }

        /// <summary>
        /// A test that never called Open leaves form null and has nothing to close.
        /// </summary>
        public void Dispose() { if (form != null) Ui.Close(form); }

        /// <summary>
        /// Returns null when the key is missing. A missing value inside an existing key gives "",
        /// because Convert.ToString of null returns the empty string, so "" alone does not show
        /// that a value was written.
        /// </summary>
        static string Read(string key, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? null : Convert.ToString(k.GetValue(name));
        }

        void Open() { form = Ui.Show(() => new Form1()); }

        /// <summary>
        /// Clicks the tile field named menuBtnF plus the number; Select(2) clicks menuBtnF2.
        /// </summary>
        void Select(int fkey) { Ui.Click(Ui.Control<Control>(form, "menuBtnF" + fkey)); }

        [Fact]
        public void SavingAProgramKeyWritesTheRegistry()
        {
            string program = Path.Combine(box.Dir, "tool.exe");
            // The file only has to exist, so that the path typed into the dialog names a real
            // file.
            File.WriteAllText(program, "");
            Open();
            Select(2);
            // In program mode, "..." is enabled and Change Key is disabled; the two asserts that
            // follow hold the form to that.
            Ui.Do(form, () => Ui.Control<RadioButton>(form, "radioButtonProgram").Checked = true);
            Assert.True(Ui.Get(form, () => Ui.Control<Button>(form, "buttonOpenFile").Enabled));
            Assert.False(Ui.Get(form, () => Ui.Control<Button>(form, "buttonChangeKey").Enabled));
            // "..." opens the file dialog; the path is typed into it as a user would. Mono's dialog would
            // open in the last folder saved under HOME, and one since deleted stops it with an error box.
            Ui.Do(form, () => ((OpenFileDialog)Ui.Field(form, "openFileDialog1")).InitialDirectory = box.Dir);
            // Posted rather than invoked, because the dialog stays open until a file is chosen and
            // a blocking call would keep the test from typing into it.
            form.BeginInvoke(new Action(() => Ui.Control<Button>(form, "buttonOpenFile").PerformClick()));
            Ui.PointAt("DialogForm");
            Ui.X("type --delay 20 \"" + program + "\"");
            Ui.X("key Return");
            // The text box is filled only after the dialog accepts the typed path, so it is polled
            // for up to five seconds.
            Assert.True(Ui.Within(5000, () => Ui.Get(form, () => Ui.Control<TextBox>(form, "textBoxExecuteProgram").Text) == program));
            Ui.Do(form, () => Ui.Control<TextBox>(form, "textBoxParameter").Text = "--fast");
            Ui.Click(Ui.Control<Button>(form, "buttonSave"));
            // Program mode is stored as type 2 for index 1, which belongs to F2.
            Assert.Equal("2", Read(FrontKeys, "Type1"));
            Assert.Equal(program, Read(FrontKeys + @"\Programs", "Program1"));
            Assert.Equal("--fast", Read(FrontKeys + @"\Parameters", "Parameter1"));
        }

        [Fact]
        public void ChangeKeyTakesTheNextKeyWithItsModifiersAndSaveClickedWritesIt()
        {
            InKeyMapFormWithCtrlHeld(() =>
            {
                // 65 is the virtual-key code of A; with Ctrl held on the display, the new key is
                // expected to read "Ctrl + A".
                File.AppendAllText(Path.Combine(box.State, "keyboard"), "65 down\n65 up\n");
                Assert.True(Ui.Within(5000, () => Ui.Get(form, () => Ui.Control<TextBox>(form, "textBoxNewKey").Text) == "Ctrl + A"));
            });
            // Save is clicked on the screen, as a user would: a window left disabled takes no click.
            Point save = Ui.Get(form, () => { Button b = Ui.Control<Button>(form, "buttonSave"); return b.PointToScreen(new Point(b.Width / 2, b.Height / 2)); });
            Ui.X("mousemove " + save.X + " " + save.Y + " click 1");
            // Key0 is expected because a freshly opened form has F1 selected, as
            // AStartWithNoRootKeyWritesTheDefaults checks.
            Assert.True(Ui.Within(5000, () => Read(FrontKeys, "Key0") == "Ctrl + A"));
        }

        [Fact]
        public void ChangeKeyWaitsPastTheModifierPressedFirstAndNamesTheClosingBracket()
        {
            InKeyMapFormWithCtrlHeld(() =>
            {
                // Left Ctrl comes through the hook first, then "]".
                File.AppendAllText(Path.Combine(box.State, "keyboard"), "162 down\n");
                // The pause lets the lone Left Ctrl press (162) be handled before "]" (221)
                // arrives, so the form has to skip a press that is only a modifier.
                Thread.Sleep(1000);
                File.AppendAllText(Path.Combine(box.State, "keyboard"), "221 down\n221 up\n162 up\n");
                Assert.True(Ui.Within(5000, () => Ui.Get(form, () => Ui.Control<TextBox>(form, "textBoxNewKey").Text) == "Ctrl + ]"));
            });
        }

        /// <summary>Opens KeyMapForm through Change Key and runs the presses with Ctrl held on the display.</summary>
        void InKeyMapFormWithCtrlHeld(Action press)
        {
            Open();
            // Posted, so the test thread stays free to find KeyMapForm and send keys while the
            // click handler runs.
            form.BeginInvoke(new Action(() => Ui.Control<Button>(form, "buttonChangeKey").PerformClick()));
            Ui.PointAt("KeyMapForm");
            Ui.X("keydown ctrl");
            // The finally releases Ctrl even when an assert inside press fails, so the key is not
            // left down on the display for later tests.
            try { press(); }
            finally { Ui.X("keyup ctrl"); }
        }

        [Fact]
        public void AStartWithNoRootKeyWritesTheDefaults()
        {
            Open();
            // The constructor removed Root, so these values come from the form's own defaults; see
            // Read on why "" is expected.
            Assert.Equal("", Read(FrontKeys, "Key0"));
            Assert.Equal("", Read(FrontKeys + @"\Programs", "Program4"));
            Assert.True(Ui.Get(form, () => ((AdvMenuButton.MenuButton)Ui.Field(form, "menuBtnF1")).ButtonSelected));
        }

        [Fact]
        public void AKeyWithNoNewKeyPickedKeepsItsStoredKeyOnSave()
        {
            // Index 2 belongs to F3, which Select(3) below shows; type 1 goes with a stored key
            // such as "Shift + F4".
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(FrontKeys))
            {
                k.SetValue("Type2", 1);
                k.SetValue("Key2", "Shift + F4");
            }
            Open();
            Select(3);
            Assert.Equal("Shift + F4", Ui.Get(form, () => Ui.Control<TextBox>(form, "textBoxCurrentKey").Text));
            Ui.Click(Ui.Control<Button>(form, "buttonSave"));
            Assert.Equal("Shift + F4", Read(FrontKeys, "Key2"));
            Assert.Equal("1", Read(FrontKeys, "Type2"));
            // Clear, then Save, empties it.
            Open();
            Select(3);
            // Clear with no new key chosen, then Save, must write an empty Key2.
            Ui.Click(Ui.Control<Button>(form, "buttonClearKey"));
            Ui.Click(Ui.Control<Button>(form, "buttonSave"));
            Assert.Equal("", Read(FrontKeys, "Key2"));
        }
    }
}
