/*
 * Captures a single key press, with any held Shift, Ctrl or Alt, through a global keyboard hook
 * and shows it as readable text such as "Ctrl + F5". Load installs the hook and attaches the key
 * handlers. The first non-modifier key press is looked up in the static key table, written into
 * the text box, and closes the form. The close handler then detaches the handlers and removes the
 * hook, and the caller reads the captured text through GetTextBoxString.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace F1_F5_HotKeyModeSetting
{
    public partial class KeyMapForm : MD_CustomizedComponent.CustomizedForm
    {
        #region class KeyCodeStruct
        /// <summary>
        /// One row of the key table: sKeyCode is compared with the name of a Keys value, sKeyShow
        /// is the text shown to the user, and sKeySend holds the key in a notation where named keys
        /// sit in braces and a '+' prefix adds Shift, as "+[" for "{".
        /// </summary>
        public struct KeyCodeStruct
        {
            public string sKeyCode;
            public string sKeyShow;
            public string sKeySend;
            public KeyCodeStruct(string keyCode, string keyShow, string keySend)
            {
                sKeyCode = keyCode;
                sKeyShow = keyShow;
                sKeySend = keySend;
            }
        }
        /// <summary>
        /// GetKeyShow searches this table in order and takes the first row whose sKeyCode matches,
        /// so a later row never wins over an earlier one with the same name. Several rows share a
        /// shown text; for instance D0 and NumPad0 both show "0", so the captured text does not
        /// tell them apart.
        /// </summary>
        public static KeyCodeStruct[] gKeyCodeStructArray = new[]{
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
            new KeyCodeStruct("Tilde","~","+`"),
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
            new KeyCodeStruct("OemCloseBrackets", "]", "]"),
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

            new KeyCodeStruct("PrintScreen","Ptr Scr","{PRTSC}"),
            new KeyCodeStruct("Scroll","ScrollLock","{SCROLLLOCK}"),
            new KeyCodeStruct("Pause","Break","{BREAK}"),

            new KeyCodeStruct("NumLock","NumLock","{NUMLOCK}"),
            new KeyCodeStruct("NumPad0","0","{0}"),
            new KeyCodeStruct("NumPad1","1","{1}"),
            new KeyCodeStruct("NumPad2","2","{2}"),
            new KeyCodeStruct("NumPad3","3","{3}"),
            new KeyCodeStruct("NumPad4","4","{4}"),
            new KeyCodeStruct("NumPad5","5","{5}"),
            new KeyCodeStruct("NumPad6","6","{6}"),
            new KeyCodeStruct("NumPad7","7","{7}"),
            new KeyCodeStruct("NumPad8","8","{8}"),
            new KeyCodeStruct("NumPad9","9","{9}"),
            new KeyCodeStruct("Divide","/","{DIVIDE}"),
            new KeyCodeStruct("Multiply","*","{MULTIPLY}"),
            new KeyCodeStruct("Subtract","-","{SUBTRACT}"),
            new KeyCodeStruct("Add","+","{ADD}"),
            new KeyCodeStruct("Decimal",".","."),

            new KeyCodeStruct("Shift","Shift","+"),
            new KeyCodeStruct("Ctrl","Ctrl","^"),
            new KeyCodeStruct("Alt","Alt","%"),

            new KeyCodeStruct("Exclamation","!","+1"),
            new KeyCodeStruct("AT","@","+2"),
            new KeyCodeStruct("Pound","#","+3"),
            new KeyCodeStruct("Dolar","$","+4"),
            new KeyCodeStruct("Percent","%","+5"),
            new KeyCodeStruct("Caret","^","+6"),
            new KeyCodeStruct("Ampersand","&","+7"),
            new KeyCodeStruct("OpenParenthesis","(","+9"),
            new KeyCodeStruct("CloseParenthesis",")","+0"),
            new KeyCodeStruct("Underscore","_","+-"),        
        };
        #endregion

        /// <summary>
        /// Created in Load and kept so that the close handler can detach from and remove the same
        /// hook instance.
        /// </summary>
        private GlobalKeyboardHook gKeyHooker;

        public KeyMapForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Installs the hook and only then attaches the two handlers, so any key event raised by
        /// the hook before that point reaches no handler here.
        /// </summary>
        private void KeyMapForm_Load(object sender, EventArgs e)
        {
            gKeyHooker = new GlobalKeyboardHook();
            gKeyHooker.hook();
            gKeyHooker.KeyDown += new KeyEventHandler(gkh_KeyDown);
            gKeyHooker.KeyUp += new KeyEventHandler(gkh_KeyUp);
        }

        /// <summary>
        /// Runs both for the this.Close() call in gkh_KeyDown and for a close by the user.
        /// </summary>
        private void KeyMapForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Removing a newly created delegate still detaches the handler added in Load,
                // because delegates for the same method on the same instance compare equal.
                gKeyHooker.KeyDown -= new KeyEventHandler(gkh_KeyDown);
                gKeyHooker.KeyUp -= new KeyEventHandler(gkh_KeyUp);
                // The hook is removed after both handlers are detached. If Load never ran,
                // gKeyHooker is null, and the resulting NullReferenceException is caught below and
                // reported, and closing continues.
                gKeyHooker.unhook();
            }
            catch(Exception ex)
            {
                MessageBox.Show("KeyMapFormClosing : " + ex.Message);
            }

            // Closing is cancelled and the form is only hidden, so the same instance, and its
            // captured text, stays readable through GetTextBoxString after the dialog ends. Load
            // runs only on the first Show, so a later Show of this instance does not hook again.
            // An application exit or a Windows shutdown is let through.
            e.Cancel = e.CloseReason != CloseReason.ApplicationExitCall && e.CloseReason != CloseReason.WindowsShutDown;
            this.Hide();
        }
        /// <summary>
        /// Marks every key release as handled, the same flag gkh_KeyDown sets on a captured press;
        /// releases of modifier keys are included.
        /// </summary>
        private void gkh_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }
        private void gkh_KeyDown(object sender, KeyEventArgs e)
        {
            // A modifier alone starts a combination: it passes on, so that it shows as held, and
            // the capture waits for the key it is held with.
            if (new[] { Keys.ShiftKey, Keys.LShiftKey, Keys.RShiftKey, Keys.ControlKey, Keys.LControlKey, Keys.RControlKey, Keys.Menu, Keys.LMenu, Keys.RMenu }.Contains(e.KeyCode))
                return;
            // Each capture rebuilds the text from empty rather than appending to earlier text.
            textBoxKeyMap.Text = string.Empty;
            // Modifier state comes from Control.ModifierKeys at the time the press is handled, not
            // from the hook event, and prefixes are added in the fixed order Shift, Ctrl, Alt. For
            // example, holding Ctrl and Shift and pressing F1 gives "Shift + Ctrl + F1".
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                textBoxKeyMap.Text += "Shift + ";
            }
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                textBoxKeyMap.Text += "Ctrl + ";
            }
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                // Alt is dropped when Shift and Ctrl are both already present, so
                // Shift+Ctrl+Alt+F1 is captured as "Shift + Ctrl + F1", while Ctrl+Alt+F1 keeps
                // all its parts as "Ctrl + Alt + F1".
                if (!(textBoxKeyMap.Text.Contains("Shift") && textBoxKeyMap.Text.Contains("Ctrl")))
                {
                    textBoxKeyMap.Text += "Alt + ";
                }
            }
            // An unmapped key code gives an empty string, leaving only the modifier prefix, for
            // example "Ctrl + ".
            textBoxKeyMap.Text += GetKeyShow(e.KeyCode.ToString());
            e.Handled = true;
            // Closing runs KeyMapForm_FormClosing, which removes the hook, so only the first
            // non-modifier key press is captured.
            this.Close();
        }

        /// <summary>
        /// Linear search of gKeyCodeStructArray by exact, case-sensitive string equality. It
        /// returns the first matching sKeyShow, or an empty string when no row matches. For
        /// example, "D5" gives "5" and "OemMinus" gives "-".
        /// </summary>
        private string GetKeyShow(string keyCode)
        {
            string sKeyShow = "";
            foreach (KeyCodeStruct key in gKeyCodeStructArray)
            {
                if (key.sKeyCode == keyCode)
                {
                    sKeyShow = key.sKeyShow;
                    break;
                }
            }
            return sKeyShow;
        }

        /// <summary>
        /// Empty until a key has been captured; afterwards it holds the built text, such as "Ctrl +
        /// 5".
        /// </summary>
        public string GetTextBoxString
        {
            get { return textBoxKeyMap.Text; }
        }
    }
}
