using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AStatusButton
{
    /// <summary>
    /// A page widget that switches a setting: the state is the DWORD under
    /// HKCU\Software\ACC\StatusBtn named by the button's name, keyNN is the value that goes with
    /// imageNN, and a click moves to the next state.
    /// </summary>
    public class StatusButton : UserControl
    {
        public static string REG_KEY = @"HKEY_CURRENT_USER\Software\ACC\StatusBtn";

        private readonly PictureBox pictureImage = new PictureBox();
        private readonly Label labelName = new Label();
        private string mName;
        private string[] mImages;
        private string[] mKeys;
        private int mState;

        public StatusButton()
        {
            ANormalButton.NormalButton.LayOut(this, pictureImage, labelName, Button_Click);
        }

        /// <summary>The present state is the key that the stored value matches, else the first.</summary>
        public void InitialButton(string name, string[] images, string[] keys)
        {
            mName = name;
            mImages = images;
            mKeys = keys;
            labelName.Text = name;
            object value = Registry.GetValue(REG_KEY, mName, null);
            mState = Math.Max(0, Array.IndexOf(mKeys, Convert.ToString(value)));
            ShowState();
        }

        private void ShowState()
        {
            if (mState >= mImages.Length) return;
            try { pictureImage.Image = mImages[mState] != "" ? Image.FromFile(mImages[mState]) : null; }
            catch { pictureImage.Image = null; }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            if (mKeys.Length == 0) return;
            int next = (mState + 1) % mKeys.Length;
            int value;
            if (!int.TryParse(mKeys[next], out value)) return;
            Registry.SetValue(REG_KEY, mName, value, RegistryValueKind.DWord);
            mState = next;
            ShowState();
        }
    }
}
