/*
 * Edits what each of five function keys does (send a key code, run a program with a parameter,
 * type text, or take a camera snapshot) and saves the result to the current user's registry.
 * Values loaded from the registry sit in the g-prefixed arrays, and edits go into the matching
 * mTmp arrays until Save copies them across, writes them out and closes the form. The form's
 * controls report the selected key through mCurrentClickFunctionKey, which every edit handler uses
 * as a 1-based index. Selecting a key sets the mode radio button, which through
 * radioButton_CheckedChanged and refreshUI enables only that mode's inputs and records the mode
 * for the key.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Automation;
using AdvMenuButton;

namespace F1_F5_HotKeyModeSetting
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Internal Variable
        /// <summary>
        /// Every per-key array is sized by this; index 0 is F1 and index 4 is F5.
        /// </summary>
        private const int FkeyCount = 5;//the num of function key
        /// <summary>
        /// Holds 1 to 5 once a key is selected, so handlers subtract 1 before indexing; it stays -1
        /// until button_Click first runs, which Form1_VisibleChanged does when the form is shown.
        /// </summary>
        private int mCurrentClickFunctionKey = -1;//current choose the function key
        /// <summary>
        /// Filled in initVariable in F1 to F5 order, so a button's position plus one is the key
        /// number button_Click stores.
        /// </summary>
        private MenuButton[] mFunctionKeyButtons = new MenuButton[FkeyCount];
        /// <summary>
        /// Pending mode per key; refreshUI overwrites the selected key's entry whenever a mode
        /// radio button changes.
        /// </summary>
        private FunctionKeyType[] mTmpKeyType = new FunctionKeyType[FkeyCount];

        /// <summary>
        /// Committed values, read from the registry at startup and replaced by the mTmp arrays only
        /// in buttonSave_Click.
        /// </summary>
        private FunctionKeyType[] gFunctionKeyType = new FunctionKeyType[FkeyCount];
        private ExecuteProgramStruct[] mTmpExecutePorgram = new ExecuteProgramStruct[FkeyCount];
        private ExecuteProgramStruct[] gExecutePorgram = new ExecuteProgramStruct[FkeyCount];
        private string[] gFunctionKey = new string[FkeyCount];
        private string[] gExecuteText = new string[FkeyCount] { "", "", "", "", "" };
        private string[] mTmpFunctionKey = new string[FkeyCount] { "", "", "", "", "" };
        private string[] mTmpExecuteText = new string[FkeyCount] { "", "", "", "", "" };
        private string[] gStartupPrograms = new string[FkeyCount * 2] { "", "", "", "", "", "", "", "", "", "" };



        /// <summary>
        /// Highlight for the selected radio button and the active panel; the "#1c232d" used to
        /// reset them is RGB 28, 35, 45, the form's own background.
        /// </summary>
        private const string backgroundColor = "#46576d";
        #endregion

        public Form1()
        {
            // The controls must exist before initComponent and initVariable set their properties.
            InitializeComponent();
            // Reading Handle creates the window handle at this point; the returned element is not
            // kept.
            AutomationElement.FromHandle(this.Handle);
            initComponent();
            initVariable();
        }
        #region Event function

        #region Form1 Event function

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Every radio button and every option panel is first reset to the form background so
            // only one stays highlighted.
            radioButtonVK.BackColor = (Color)(new ColorConverter()).ConvertFromString("#1c232d");
            radioButtonText.BackColor = (Color)(new ColorConverter()).ConvertFromString("#1c232d");
            radioButtonCamera.BackColor = (Color)(new ColorConverter()).ConvertFromString("#1c232d");
            radioButtonProgram.BackColor = (Color)(new ColorConverter()).ConvertFromString("#1c232d");

            panel2.BackColor = (Color)(new ColorConverter()).ConvertFromString("#1c232d");
            panel3.BackColor = (Color)(new ColorConverter()).ConvertFromString("#1c232d");
            panel4.BackColor = (Color)(new ColorConverter()).ConvertFromString("#1c232d");

            RadioButton radioBtn = (RadioButton)sender;

            radioBtn.BackColor = ColorTranslator.FromHtml(backgroundColor);



            // refreshUI decides the enabled inputs from whichever radio button is now checked, not
            // from the sender.
            refreshUI();


        }

        #endregion

        #region buttons event function

        //FunctionButtons click
        private void button_Click(object sender, EventArgs e)
        {
            // Counted up before the name check, so the first button gives 1; clicking F3 leaves
            // mCurrentClickFunctionKey at 3.
            int i = 0;
            MenuButton ButtonClicked = (MenuButton)sender;

            foreach (MenuButton button in mFunctionKeyButtons)
            {
                i++;

                //change button color
                if (button.Name == ButtonClicked.Name)
                {
                    ButtonClicked.ButtonSelected = true;
                    // Set before the text boxes below are filled, so their TextChanged handlers
                    // write back into this key's own slots, with the values they already hold.
                    mCurrentClickFunctionKey = i;
                }
                else
                {
                    button.ButtonSelected = false;
                }

            }
            // Checking a radio button that is already checked raises no CheckedChanged, so
            // refreshUI only runs here when the mode differs from the last selected key. NONE is
            // not expected once initVariable has mapped it to VK_CODE, and refreshUI only ever
            // stores the other four modes.
            switch (mTmpKeyType[mCurrentClickFunctionKey - 1])
            {
                case FunctionKeyType.NONE:
                    break;
                case FunctionKeyType.VK_CODE://KeyType is VK_Code
                    radioButtonVK.Checked = true;
                    break;
                case FunctionKeyType.PROGRAM://execute program
                    radioButtonProgram.Checked = true;
                    break;
                case FunctionKeyType.TEXT://Input text 
                    radioButtonText.Checked = true;
                    break;
                case FunctionKeyType.CAMERA://Camera Snapshot
                    radioButtonCamera.Checked = true;
                    break;
                default:
                    break;
            }

            textBoxHotKeyText.Text = mTmpExecuteText[mCurrentClickFunctionKey - 1];
            // The current box shows the committed key and the new box the pending one, so an
            // unchanged key shows an empty new box.
            textBoxCurrentKey.Text = gFunctionKey[mCurrentClickFunctionKey - 1];
            textBoxNewKey.Text = mTmpFunctionKey[mCurrentClickFunctionKey - 1];
            textBoxExecuteProgram.Text = mTmpExecutePorgram[mCurrentClickFunctionKey - 1].sExecuteProgram;

            textBoxParameter.Text = mTmpExecutePorgram[mCurrentClickFunctionKey - 1].sExecuteParameter;
        }

        //ButtonChangeKeyClick
        private void buttonChangeKey_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is modal; disposing it after reading GetTextBoxString frees it even
                // when reading throws, and any error is reported instead of propagating.
                using (KeyMapForm form = new KeyMapForm())
                {
                    form.ShowDialog(this);
                    // A dialog that hides itself instead of closing leaves its owner disabled under Mono.
                    Enabled = true;
                    textBoxNewKey.Text = form.GetTextBoxString;
                    mTmpFunctionKey[mCurrentClickFunctionKey - 1] = form.GetTextBoxString;
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show("buttonChangeKeyClick : " + ee.Message);
            }
        }

        //ButtonClearKeyClick
        private void buttonClearKey_Click(object sender, EventArgs e)
        {
            // This blanks the display, the pending key and the current key, so that Save, which
            // keeps the current key when no new key is pending, writes the key as empty.
            textBoxCurrentKey.Text = "";
            textBoxNewKey.Text = "";
            mTmpFunctionKey[mCurrentClickFunctionKey - 1] = "";
            gFunctionKey[mCurrentClickFunctionKey - 1] = "";
        }

        //ButtonClearProgramClick
        private void buttonClearProgram_Click(object sender, EventArgs e)
        {
            // Clearing textBoxParameter also raises its TextChanged handler, which writes the same
            // empty value for this key.
            textBoxExecuteProgram.Text = "";
            textBoxParameter.Text = "";
            mTmpExecutePorgram[mCurrentClickFunctionKey - 1].sExecuteProgram = "";
            mTmpExecutePorgram[mCurrentClickFunctionKey - 1].sExecuteParameter = "";
        }

        //ButtonClearTextButtonClick
        private void buttonClearText_Click(object sender, EventArgs e)
        {
            textBoxHotKeyText.Text = string.Empty;
            mTmpExecuteText[mCurrentClickFunctionKey - 1] = string.Empty;
        }

        //ButtonOpenFileButtonClick
        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            // Only a confirmed choice replaces the program; the parameter is kept either way.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxExecuteProgram.Text = openFileDialog1.FileName;
                mTmpExecutePorgram[mCurrentClickFunctionKey - 1].sExecuteProgram = openFileDialog1.FileName;
            }
        }

        //ButtonSaveButtonClick
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                int i = 0;
                // Copies all five keys, not just the selected one, so edits made on several keys
                // before saving are all kept.
                for (; i < mTmpFunctionKey.Length; i++)
                {
                    gFunctionKeyType[i] = mTmpKeyType[i];
                    // An empty pending key means no new key was chosen, so the committed one is
                    // kept; with "Key0" stored and nothing chosen for F1, F1 keeps its value.
                    // buttonClearKey_Click blanks both arrays so clearing still saves an empty
                    // key.
                    if (mTmpFunctionKey[i] != "")
                    {
                        gFunctionKey[i] = mTmpFunctionKey[i];
                    }
                    gExecuteText[i] = mTmpExecuteText[i];
                    gExecutePorgram[i].sExecuteProgram = mTmpExecutePorgram[i].sExecuteProgram;
                    gExecutePorgram[i].sExecuteParameter = mTmpExecutePorgram[i].sExecuteParameter;
                }

                // The returned success flag is not checked; only an exception reaches the message
                // box.
                saveFunctionKeySettingToRegistry();
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            // Runs after success and after a reported error alike, so a failed save still closes
            // the form.
            Close();
        }
        #endregion

        #region Other Event function

        /// <summary>
        /// VisibleChanged fires on hiding as well, so the reset runs only when the form becomes
        /// visible.
        /// </summary>
        private void Form1_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                CenterToScreen();

                // Selects F1 each time the form is shown and gives edit handlers a valid key
                // index.
                button_Click(mFunctionKeyButtons[0], null);
                // Called directly because button_Click may leave the radio buttons unchanged and
                // so raise no CheckedChanged.
                refreshUI();
            }
        }


        #endregion

        #endregion

        #region Private function

        #region other function

        //save keys info to registry
        private bool saveFunctionKeySettingToRegistry()
        {
            // Value names use the 0-based index, so F1 is stored as "Type0", "Key0", "Program0"
            // and "Parameter0", with its text as "Key0" under the texts key.
            for (int i = 0; i < mTmpFunctionKey.Length; i++)
            {
                bool Result = RegFunctions.WriteRegistry_Dword(Registry.CurrentUser, RegFunctions.frontKeys, "Type" + i, (int)gFunctionKeyType[i]);
                // The first failed write returns false at once, so the remaining values and keys
                // are left as they were in the registry.
                if (Result == false)
                    return false;

                Result = RegFunctions.WriteRegistry_String(Registry.CurrentUser, RegFunctions.frontKeys, "Key" + i, gFunctionKey[i]);
                if (Result == false)
                    return false;
                Result = RegFunctions.WriteRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysPrograms, "Program" + i, gExecutePorgram[i].sExecuteProgram);
                if (Result == false)
                    return false;
                Result = RegFunctions.WriteRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysParameters, "Parameter" + i, gExecutePorgram[i].sExecuteParameter);
                if (Result == false)
                    return false;
                Result = RegFunctions.WriteRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysTexts, "Key" + i, gExecuteText[i]);
                if (Result == false)
                    return false;
            }
            return true;
        }

        //create default registry config function
        private void createDefaultConfig()
        {
            // Only keys, programs and parameters are blanked here; modes and texts keep their
            // array defaults and are not written by saveConfigToRegistry.
            for (int i = 0; i < gFunctionKey.Length; i++)
            {
                gFunctionKey[i] = "";
                gExecutePorgram[i].sExecuteParameter = "";
                gExecutePorgram[i].sExecuteProgram = "";
            }

            saveConfigToRegistry();

        }

        //save keys info to registry
        private void saveConfigToRegistry()
        {
            for (int i = 0; i < gFunctionKey.Length; i++)
            {
                // Return values are ignored here, unlike in saveFunctionKeySettingToRegistry, so a
                // failed write does not stop the loop.
                RegFunctions.WriteRegistry_String(Registry.CurrentUser, RegFunctions.frontKeys, "Key" + i, gFunctionKey[i]);
                RegFunctions.WriteRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysPrograms, "Program" + i, gExecutePorgram[i].sExecuteProgram);
                RegFunctions.WriteRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysParameters, "Parameter" + i, gExecutePorgram[i].sExecuteParameter);
            }
        }
        #endregion

        #region init function

        /// <summary>
        /// The custom buttons get their captions here rather than in the designer setup.
        /// </summary>
        private void initComponent()
        {
            //set buttons text
            buttonClearKey_.Text = "Clear";
            buttonChangeKey_.Text = "Change Key";
            buttonOpenFile_.Text = "...";
            buttonClearProgram_.Text = "Clear";
            buttonClearText_.Text = "Clear";
            buttonF1.Text = "F1";
            buttonF2.Text = "F2";
            buttonF3.Text = "F3";
            buttonF4.Text = "F4";
            buttonF5.Text = "F5";
            buttonSave_.Text = "Save";
            // With AutoSize off a TextBox's height is not tied to its font, so the designer's
            // minimum height of 36 can apply.
            textBoxCurrentKey.AutoSize = false;
            textBoxNewKey.AutoSize = false;
            textBoxExecuteProgram.AutoSize = false;
            textBoxParameter.AutoSize = false;
            textBoxHotKeyText.AutoSize = false;

        }

        private void initVariable()
        {

            mFunctionKeyButtons[0] = menuBtnF1;
            mFunctionKeyButtons[1] = menuBtnF2;
            mFunctionKeyButtons[2] = menuBtnF3;
            mFunctionKeyButtons[3] = menuBtnF4;
            mFunctionKeyButtons[4] = menuBtnF5;

            // With the root key present every value is read from the registry; otherwise blank
            // defaults are written first so later reads find the values.
            if (RegFunctions.IsRegistryKeyExist(Registry.CurrentUser, RegFunctions.rootRegKey))
            {
                for (int i = 0; i < gFunctionKeyType.Length; i++)
                {
                    gFunctionKeyType[i] = (FunctionKeyType)RegFunctions.ReadRegistry_Dword(Registry.CurrentUser, RegFunctions.frontKeys, "Type" + i);
                    gFunctionKey[i] = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeys, "Key" + i);
                    gExecuteText[i] = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysTexts, "Key" + i);
                    gExecutePorgram[i].sExecuteProgram = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysPrograms, "Program" + i);
                    gExecutePorgram[i].sExecuteParameter = RegFunctions.ReadRegistry_String(Registry.CurrentUser, RegFunctions.frontKeysParameters, "Parameter" + i);
                }
            }
            else
            {
                createDefaultConfig();
            }

            for (int i = 0; i < mTmpFunctionKey.Length; i++)
            {
                // Starts empty so that, until a new key is chosen, Save keeps the committed key.
                mTmpFunctionKey[i] = "";
                // A stored type of NONE is shown as VK_CODE. Saving then writes VK_CODE for that key.
                mTmpKeyType[i] = gFunctionKeyType[i] == FunctionKeyType.NONE ? FunctionKeyType.VK_CODE : gFunctionKeyType[i];
                mTmpExecuteText[i] = gExecuteText[i];
                mTmpExecutePorgram[i].sExecuteProgram = gExecutePorgram[i].sExecuteProgram;
                mTmpExecutePorgram[i].sExecuteParameter = gExecutePorgram[i].sExecuteParameter;
            }
        }
        #endregion

        #region refreshUI function

        //refresh the UI while checked VK Code or Execute program
        private void refreshUI()
        {
            // Everything is disabled first, and then only the checked mode's inputs are enabled
            // again, so switching modes never leaves another mode's inputs active.
            setbuttonsAndTextsEnable(false);

            if (radioButtonVK.Checked)
            {
                // Records the mode for the selected key, so changing the radio button alone is
                // enough for Save to store the new mode.
                mTmpKeyType[mCurrentClickFunctionKey - 1] = FunctionKeyType.VK_CODE;
                textBoxCurrentKey.Enabled = true;
                textBoxNewKey.Enabled = true;
                buttonChangeKey.Enabled = true;
                buttonClearKey.Enabled = true;
                panel2.BackColor = ColorTranslator.FromHtml(backgroundColor);
            }
            else if (radioButtonText.Checked)
            {
                mTmpKeyType[mCurrentClickFunctionKey - 1] = FunctionKeyType.TEXT;
                buttonClearText.Enabled = true;
                textBoxHotKeyText.Enabled = true;
                panel4.BackColor = ColorTranslator.FromHtml(backgroundColor);
            }
            else if (radioButtonProgram.Checked)
            {
                mTmpKeyType[mCurrentClickFunctionKey - 1] = FunctionKeyType.PROGRAM;
                buttonClearProgram.Enabled = true;
                buttonOpenFile.Enabled = true;
                textBoxParameter.Enabled = true;
                textBoxExecuteProgram.Enabled = true;
                panel3.BackColor = ColorTranslator.FromHtml(backgroundColor);
            }
            else if (radioButtonCamera.Checked)
            {
                // Camera mode has no inputs, so every input and option panel stays disabled and
                // unhighlighted.
                mTmpKeyType[mCurrentClickFunctionKey - 1] = FunctionKeyType.CAMERA;
            }
        }

        //set more than buttons and texts enable
        private void setbuttonsAndTextsEnable(bool enable)
        {
            // Only the plain buttons are listed; the CustomizedButton controls keep their own
            // enabled state.
            buttonOpenFile.Enabled = enable;
            buttonClearKey.Enabled = enable;
            buttonChangeKey.Enabled = enable;
            buttonClearText.Enabled = enable;
            buttonClearProgram.Enabled = enable;

            textBoxParameter.Enabled = enable;
            textBoxCurrentKey.Enabled = enable;
            textBoxExecuteProgram.Enabled = enable;
            textBoxHotKeyText.Enabled = enable;
            textBoxNewKey.Enabled = enable;
        }

        #endregion

        #endregion

        private void textBoxHotKeyText_TextChanged(object sender, EventArgs e)
        {
            // Also runs when button_Click or buttonClearText_Click set the text, storing the same
            // value for the selected key.
            mTmpExecuteText[mCurrentClickFunctionKey - 1] = textBoxHotKeyText.Text;
        }

        private void textBoxParameter_TextChanged(object sender, EventArgs e)
        {
            // Also runs when the text is set from code, as in button_Click and
            // buttonClearProgram_Click, so every change lands in the selected key's pending
            // parameter.
            mTmpExecutePorgram[mCurrentClickFunctionKey - 1].sExecuteParameter = textBoxParameter.Text;
        }
    }
}
