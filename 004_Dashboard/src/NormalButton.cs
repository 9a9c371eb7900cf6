using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ANormalButton
{
    /// <summary>
    /// A page widget that starts a program: its image above its name, its title as the tooltip.
    /// </summary>
    public class NormalButton : UserControl
    {
        private readonly PictureBox pictureImage = new PictureBox();
        private readonly Label labelName = new Label();
        private readonly ToolTip toolTip = new ToolTip();
        private string mProgram;
        private string mFolder;
        private string mParameter;

        public NormalButton()
        {
            LayOut(this, pictureImage, labelName, Button_Click);
        }

        /// <summary>
        /// The widget's look, shared with the status button: the image above the name, and a click
        /// on either or on the widget itself handled alike.
        /// </summary>
        internal static void LayOut(UserControl widget, PictureBox picture, Label label, EventHandler click)
        {
            widget.Size = new Size(105, 95);
            picture.SetBounds(27, 5, 50, 50);
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            label.SetBounds(0, 60, 105, 30);
            label.TextAlign = ContentAlignment.TopCenter;
            label.ForeColor = Color.FromArgb(218, 218, 218);
            widget.Controls.Add(picture);
            widget.Controls.Add(label);
            picture.Click += click;
            label.Click += click;
            widget.Click += click;
        }

        /// <summary>
        /// The program is the file in the relative path (already under the exe's folder) or, when
        /// that is empty, in the absolute path.
        /// </summary>
        public void InitialButton(string name, string image, string relativePath, string absolutePath, string file, string parameter, string title)
        {
            labelName.Text = name;
            if (image != "")
            {
                try { pictureImage.Image = Image.FromFile(image); }
                catch { }
            }
            mFolder = relativePath != "" ? relativePath : absolutePath;
            mProgram = Path.Combine(mFolder, file);
            mParameter = parameter;
            toolTip.SetToolTip(this, title);
            toolTip.SetToolTip(pictureImage, title);
            toolTip.SetToolTip(labelName, title);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(mProgram, mParameter) { WorkingDirectory = mFolder });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
