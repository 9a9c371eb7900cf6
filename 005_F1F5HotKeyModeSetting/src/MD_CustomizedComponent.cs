using System.Drawing;
using System.Windows.Forms;

namespace MD_CustomizedComponent
{
    /// <summary>
    /// A picture-box button: its Image is the button face and its Text is drawn centred over it.
    /// </summary>
    public class CustomizedButton : PictureBox
    {
        public CustomizedButton()
        {
            SizeMode = PictureBoxSizeMode.StretchImage;
            Cursor = Cursors.Hand;
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            TextRenderer.DrawText(pe.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>A text box for values the user picks rather than types.</summary>
    public class ReadOnlyTextBox : TextBox
    {
    }

    /// <summary>The base form of the program's dialogs.</summary>
    public class CustomizedForm : Form
    {
    }
}
