/*
 * Carries out a configured hotkey: runHotKeyFunction plays a sound file, loads the slot's settings
 * from the current user's registry into static fields, then by the stored type starts a program,
 * sends a key combination, types a text, or starts a camera program kept in the application
 * folder. Combinations and text become SendKeys strings by matching labels against a fixed table,
 * while Ctrl + Alt + Delete goes to a native I/O-port write retried up to ten times. The settings
 * fields are static and filled just before they are read, so each action uses what getHotKeyConfig
 * last loaded.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Media;
using System.Text;

namespace Key_Service
{
    class F1_F5HotKey
    {
        /// <summary>
        /// One table row: a key name, the label stored in settings and matched by lookups, and the
        /// SendKeys text sent for it. Only the label and the send text are read here.
        /// </summary>
        struct KeyCodeStruct
        {
            public KeyCodeStruct(string keyCode, string keyShow, string keySend)
            {
                sKeyCode = keyCode;
                sKeyShow = keyShow;
                sKeySend = keySend;
            }
            public string sKeyCode;
            public string sKeyShow;
            public string sKeySend;
        };

        /// <summary>
        /// Program path and argument string for a PROGRAM hotkey, filled field by field by
        /// getHotKeyConfig.
        /// </summary>
        struct ExecuteProgramStruct
        {
            public ExecuteProgramStruct(string sProgram, string sParameter)
            {
                sExecuteProgram = sProgram;
                sExecuteParameter = sParameter;
            }
            public string sExecuteProgram;
            public string sExecuteParameter;
        };

        /// <summary>
        /// One player shared by all calls; playSound points it at the same file each time.
        /// </summary>
        private static SoundPlayer soundMedia = new SoundPlayer();

        /// <summary>
        /// Lookups scan in order and stop at the first row whose label matches, so for labels that
        /// appear twice the earlier row wins: "0" sends the digit-row 0, not {0}, and "/" sends "/"
        /// rather than {DIVIDE}. Shifted symbols are sent as Shift (+) plus the unshifted key, e.g.
        /// "{" becomes "+[", so braces, parentheses, %, ^ and ~ never reach SendKeys, which would
        /// read them as its own syntax. The Shift, Ctrl and Alt rows give the bare SendKeys
        /// modifier prefixes, and Win is sent as Ctrl+Esc.
        /// </summary>
        private static KeyCodeStruct[] gKeyCodeStructArray =
        {
            new KeyCodeStruct("LWin", "Win", "^({ESC})"),
            new KeyCodeStruct("RWin", "Win", "^({ESC})"),
            new KeyCodeStruct("Escape", "Esc", "{ESC}"),
            new KeyCodeStruct("F1", "F1", "{F1}"),
            new KeyCodeStruct("F2", "F2", "{F2}"),
            new KeyCodeStruct("F3", "F3", "{F3}"),
            new KeyCodeStruct("F4", "F4", "{F4}"),
            new KeyCodeStruct("F5", "F5", "{F5}"),
            new KeyCodeStruct("F6", "F6", "{F6}"),
            new KeyCodeStruct("F7", "F7", "{F7}"),
            new KeyCodeStruct("F8", "F8", "{F8}"),
            new KeyCodeStruct("F9", "F9", "{F9}"),
            new KeyCodeStruct("F10", "F10", "{F10}"),
            new KeyCodeStruct("F11", "F11", "{F11}"),
            new KeyCodeStruct("F12", "F12", "{F12}"),
            new KeyCodeStruct("Oemtilde", "`", "`"),
            new KeyCodeStruct("Tilde", "~", "+`"),
            new KeyCodeStruct("D0", "0", "0"),
            new KeyCodeStruct("D1", "1", "1"),
            new KeyCodeStruct("D2", "2", "2"),
            new KeyCodeStruct("D3", "3", "3"),
            new KeyCodeStruct("D4", "4", "4"),
            new KeyCodeStruct("D5", "5", "5"),
            new KeyCodeStruct("D6", "6", "6"),
            new KeyCodeStruct("D7", "7", "7"),
            new KeyCodeStruct("D8", "8", "8"),
            new KeyCodeStruct("D9", "9", "9"),
            new KeyCodeStruct("OemMinus", "-", "-"),
            new KeyCodeStruct("OemPlus", "=", "="),
            new KeyCodeStruct("Back", "Backspace", "{BACKSPACE}"),
            new KeyCodeStruct("Tab", "Tab", "{TAB}"),
            new KeyCodeStruct("a", "a", "a"),
            new KeyCodeStruct("b", "b", "b"),
            new KeyCodeStruct("c", "c", "c"),
            new KeyCodeStruct("d", "d", "d"),
            new KeyCodeStruct("e", "e", "e"),
            new KeyCodeStruct("f", "f", "f"),
            new KeyCodeStruct("g", "g", "g"),
            new KeyCodeStruct("h", "h", "h"),
            new KeyCodeStruct("i", "i", "i"),
            new KeyCodeStruct("j", "j", "j"),
            new KeyCodeStruct("k", "k", "k"),
            new KeyCodeStruct("l", "l", "l"),
            new KeyCodeStruct("m", "m", "m"),
            new KeyCodeStruct("n", "n", "n"),
            new KeyCodeStruct("o", "o", "o"),
            new KeyCodeStruct("p", "p", "p"),
            new KeyCodeStruct("q", "q", "q"),
            new KeyCodeStruct("r", "r", "r"),
            new KeyCodeStruct("s", "s", "s"),
            new KeyCodeStruct("t", "t", "t"),
            new KeyCodeStruct("u", "u", "u"),
            new KeyCodeStruct("v", "v", "v"),
            new KeyCodeStruct("w", "w", "w"),
            new KeyCodeStruct("x", "x", "x"),
            new KeyCodeStruct("y", "y", "y"),
            new KeyCodeStruct("z", "z", "z"),
            new KeyCodeStruct("A", "A", "A"),
            new KeyCodeStruct("B", "B", "B"),
            new KeyCodeStruct("C", "C", "C"),
            new KeyCodeStruct("D", "D", "D"),
            new KeyCodeStruct("E", "E", "E"),
            new KeyCodeStruct("F", "F", "F"),
            new KeyCodeStruct("G", "G", "G"),
            new KeyCodeStruct("H", "H", "H"),
            new KeyCodeStruct("I", "I", "I"),
            new KeyCodeStruct("J", "J", "J"),
            new KeyCodeStruct("K", "K", "K"),
            new KeyCodeStruct("L", "L", "L"),
            new KeyCodeStruct("M", "M", "M"),
            new KeyCodeStruct("N", "N", "N"),
            new KeyCodeStruct("O", "O", "O"),
            new KeyCodeStruct("P", "P", "P"),
            new KeyCodeStruct("Q", "Q", "Q"),
            new KeyCodeStruct("R", "R", "R"),
            new KeyCodeStruct("S", "S", "S"),
            new KeyCodeStruct("T", "T", "T"),
            new KeyCodeStruct("U", "U", "U"),
            new KeyCodeStruct("V", "V", "V"),
            new KeyCodeStruct("W", "W", "W"),
            new KeyCodeStruct("X", "X", "X"),
            new KeyCodeStruct("Y", "Y", "Y"),
            new KeyCodeStruct("Z", "Z", "Z"),
            new KeyCodeStruct("OemOpenBrackets", "[", "["),
            new KeyCodeStruct("OemOpenBrace", "{", "+["),
            new KeyCodeStruct("OemCloaseBrackets", "]", "]"),
            new KeyCodeStruct("OemCloseBrace", "}", "+]"),
            new KeyCodeStruct("Oem5", "\\", "\\"),
            new KeyCodeStruct("VerticalBar", "|", "+\\"),
            new KeyCodeStruct("Oem1", ";", ";"),
            new KeyCodeStruct("Colon", ":", "+;"),
            new KeyCodeStruct("Oem7", "'", "'"),
            new KeyCodeStruct("Quote", "\"", "+'"),
            new KeyCodeStruct("OemComma", ",", ","),
            new KeyCodeStruct("LessThan", "<", "+,"),
            new KeyCodeStruct("OemPeriod", ".", "."),
            new KeyCodeStruct("GreaterThan", ">", "+."),
            new KeyCodeStruct("OemQuestion", "/", "/"),
            new KeyCodeStruct("Question", "?", "+/"),
            new KeyCodeStruct("Space", "Space", " "),
            new KeyCodeStruct("Insert", "Insert", "{INSERT}"),
            new KeyCodeStruct("Delete", "Delete", "{DELETE}"),
            new KeyCodeStruct("Home", "Home", "{HOME}"),
            new KeyCodeStruct("End", "End", "{END}"),
            new KeyCodeStruct("PageUp", "PageUp", "{PGUP}"),
            new KeyCodeStruct("PageDown", "PageDown", "{PGDN}"),
            new KeyCodeStruct("Left", "Left", "{LEFT}"),
            new KeyCodeStruct("Right", "Right", "{RIGHT}"),
            new KeyCodeStruct("Up", "Up", "{UP}"),
            new KeyCodeStruct("Down", "Down", "{DOWN}"),
            new KeyCodeStruct("Return", "Enter", "{ENTER}"),
            new KeyCodeStruct("PrintScreen", "Ptr Scr", "{PRTSC}"),
            new KeyCodeStruct("Scroll", "ScrollLock", "{SCROLLLOCK}"),
            new KeyCodeStruct("Pause", "Break", "{BREAK}"),
            new KeyCodeStruct("NumLock", "NumLock", "{NUMLOCK}"),
            new KeyCodeStruct("NumPad0", "0", "{0}"),
            new KeyCodeStruct("NumPad1", "1", "{1}"),
            new KeyCodeStruct("NumPad2", "2", "{2}"),
            new KeyCodeStruct("NumPad3", "3", "{3}"),
            new KeyCodeStruct("NumPad4", "4", "{4}"),
            new KeyCodeStruct("NumPad5", "5", "{5}"),
            new KeyCodeStruct("NumPad6", "6", "{6}"),
            new KeyCodeStruct("NumPad7", "7", "{7}"),
            new KeyCodeStruct("NumPad8", "8", "{8}"),
            new KeyCodeStruct("NumPad9", "9", "{9}"),
            new KeyCodeStruct("Divide", "/", "{DIVIDE}"),
            new KeyCodeStruct("Multiply", "*", "{MULTIPLY}"),
            new KeyCodeStruct("Subtract", "-", "{SUBTRACT}"),
            new KeyCodeStruct("Add", "+", "{ADD}"),
            new KeyCodeStruct("Decimal", ".", "."),
            new KeyCodeStruct("Shift", "Shift", "+"),
            new KeyCodeStruct("Ctrl", "Ctrl", "^"),
            new KeyCodeStruct("Alt", "Alt", "%"),
            new KeyCodeStruct("Exclamation", "!", "+1"),
            new KeyCodeStruct("AT", "@", "+2"),
            new KeyCodeStruct("Pound", "#", "+3"),
            new KeyCodeStruct("Dolar", "$", "+4"),
            new KeyCodeStruct("Percent", "%", "+5"),
            new KeyCodeStruct("Caret", "^", "+6"),
            new KeyCodeStruct("Ampersand", "&", "+7"),
            new KeyCodeStruct("OpenParenthesis", "(", "+9"),
            new KeyCodeStruct("CloseParenthesis", ")", "+0"),
            new KeyCodeStruct("Underscore", "_", "+-")
        };

        /// <summary>
        /// Settings from the most recent getHotKeyConfig call, shared by all callers and
        /// overwritten on each hotkey.
        /// </summary>
        static private FunctionKeyType FunctionKeyType;
        static private String FunctionKey;
        static private String ExecuteText;
        static private ExecuteProgramStruct ExecutePorgram;
        #region DLL

        /// <summary>
        /// Native write exported by adv_ioport_lock.dll with the cdecl convention; the wrapper
        /// below counts any non-zero return as a failed try.
        /// </summary>
        [DllImport("adv_ioport_lock.dll", EntryPoint = "ADV_IOPORT_LOCK_WriteData", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint ADV_IOPORT_LOCK_WriteData(uint cmd1, byte data);

        #endregion

        #region Main

        /// <summary>
        /// Reads the settings of slot HotKeyNum, whose number is appended to each value name: slot
        /// 3 reads Type3 and Key3 under frontKeys, Key3 under frontKeysTexts, Program3 and
        /// Parameter3. Returns false without touching the fields when the root key is absent;
        /// otherwise it returns true whatever the individual reads give back.
        /// </summary>
        private static bool getHotKeyConfig(int HotKeyNum)
        {
            if (RegFunctions.IsRegistryKeyExist(Registry.CurrentUser, RegFunctions.rootRegKey))
            {
                FunctionKeyType = (FunctionKeyType)RegFunctions.ReadRegistry_Dword(Registry.CurrentUser, RegFunctions.frontKeys, "Type" + HotKeyNum);
                FunctionKey = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeys, "Key" + HotKeyNum);
                ExecuteText = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysTexts, "Key" + HotKeyNum);
                ExecutePorgram.sExecuteProgram = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysPrograms, "Program" + HotKeyNum);
                ExecutePorgram.sExecuteParameter = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysParameters, "Parameter" + HotKeyNum);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The sound plays before the settings are read, so it sounds even when the registry key is
        /// missing and nothing else happens. A stored type that matches none of the four cases does
        /// nothing.
        /// </summary>
        public static void runHotKeyFunction(int index)
        {
            playSound();
            if (getHotKeyConfig(index))
            {
                switch (FunctionKeyType)
                {
                    case FunctionKeyType.PROGRAM:
                        executeProgram(ExecutePorgram.sExecuteProgram, ExecutePorgram.sExecuteParameter);
                        break;
                    case FunctionKeyType.VK_CODE:
                        // Example: a stored "Ctrl + A" is sent as "^a".
                        SendKeys.Send(getKeySend(FunctionKey));
                        break;
                    case FunctionKeyType.TEXT:
                        sendString(ExecuteText);
                        break;
                    case FunctionKeyType.CAMERA:
                        // The camera program is found relative to the application folder, not read
                        // from the registry, and gets no parameters.
                        executeProgram(Path.Combine(Application.StartupPath, "App/Camera/RalriTia.exe"), string.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// An empty path means no program is set and nothing starts. Disposing the Process object
        /// after Start frees only its handle; the started program keeps running.
        /// </summary>
        private static void executeProgram(string executeProgram, string executeParameter)
        {
            if (executeProgram != string.Empty)
            {
                Process process = new Process();
                process.StartInfo.FileName = executeProgram;
                process.StartInfo.Arguments = executeParameter;
                process.Start();
                process.Dispose();
            }
        }

        /// <summary>
        /// Splits the stored combination on " + " and appends each part's send text, so "Ctrl +
        /// Shift + F5" becomes "^+{F5}". Parts with no matching table label are dropped silently.
        /// The exact string "Ctrl + Alt + Delete" skips the table: it triggers the I/O-port write
        /// and returns an empty string.
        /// </summary>
        private static string getKeySend(string keyCodes)
        {
            if (keyCodes == "Ctrl + Alt + Delete")
            {
                ADVIOPORT_WRITE_DATA(0x00BE, 0x01);
                return string.Empty;
            }
            string sKeySend = string.Empty;
            string[] sKeys = keyCodes.Split(new string[] { " + " }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < sKeys.Length; i++)
            {
                string sKey;
                // A one-character final key in a combination of two or more parts is lowered,
                // because a capital letter would make SendKeys add Shift: "Ctrl + A" becomes "^a",
                // not "^A". A lone "A" is kept as typed.
                if (sKeys.Length >= 2 && i == sKeys.Length - 1 && sKeys[i].Length == 1)
                {
                    sKey = sKeys[i].ToLower();
                }
                else
                {
                    sKey = sKeys[i];
                }
                foreach (KeyCodeStruct keyCodeStruct in gKeyCodeStructArray)
                {
                    if (sKey == keyCodeStruct.sKeyShow)
                    {
                        sKeySend += keyCodeStruct.sKeySend;
                        break;
                    }
                }
            }
            return sKeySend;
        }

        /// <summary>
        /// Builds one SendKeys string from the text character by character, using the same table,
        /// and sends it in one call. Example: "Hi 5!" becomes "Hi 5+1", the ! going out as Shift+1.
        /// Characters with no label in the table, such as a line break, are left out.
        /// </summary>
        public static void sendString(string text)
        {
            StringBuilder stringBuilder = new StringBuilder(text);
            string sKeySend = string.Empty;
            for (int i = 0; i < stringBuilder.Length; i++)
            {
                // The table labels the space bar "Space".
                string sKey = stringBuilder[i] == ' ' ? "Space" : stringBuilder[i].ToString();
                foreach (KeyCodeStruct keyCodeStruct in gKeyCodeStructArray)
                {
                    if (sKey == keyCodeStruct.sKeyShow)
                    {
                        sKeySend += keyCodeStruct.sKeySend;
                        break;
                    }
                }
            }
            SendKeys.Send(sKeySend);
        }

        /// <summary>
        /// Calls the native write until it returns 0, with no pause between tries: it returns 0 on
        /// the first success and 1 once ten calls in a row have failed.
        /// </summary>
        private static uint ADVIOPORT_WRITE_DATA(uint cmd1, byte data)
        {
            int errorCount = 0;
            while (ADV_IOPORT_LOCK_WriteData(cmd1, data) != 0)
            {
                if (++errorCount >= 10)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// The sound file is looked up in the application folder on each call; SoundPlayer.Play
        /// plays it without blocking the caller.
        /// </summary>
        private static void playSound()
        {
            soundMedia.SoundLocation = Application.StartupPath + "\\HotkeySound.wav";
            soundMedia.Play();
        }
        #endregion
    }
}
