/*
 * Provides a WinForms control that shows an icon above an optional caption and switches between a
 * normal and a selected look. Properties keep values in private fields and push them into the
 * designer-built PictureBox and Label. The image and selection setters go through SelectButton to
 * choose the image and background together. Clicks on the control, icon or caption all raise
 * ButtonClick with the control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AMenuButton
{
    public partial class MenuButton : UserControl
    {
        public MenuButton()
        {
            InitializeComponent();
        }

        [Editor(typeof(System.Drawing.Design.ImageEditor), typeof(UITypeEditor))]
        public Image NormalImage
        {
            get { return mNormalImg; }
            // Re-applies the current selection state so the new image shows at once if it belongs
            // to that state; for example, setting NormalImage while unselected puts it in the
            // PictureBox immediately.
            set { mNormalImg = value; SelectButton(mButtonSelected); this.Invalidate(); }
        }

        [Editor(typeof(System.Drawing.Design.ImageEditor), typeof(UITypeEditor))]
        public Image SelectedImage
        {
            get { return mSelectedImg; }
            set { mSelectedImg = value; SelectButton(mButtonSelected); this.Invalidate(); }
        }

        [Editor(typeof(string), typeof(string))]
        public string ButtonName
        {
            get { return mButtonName; }
            set { mButtonName = value; lableName.Text = this.mButtonName; }
        }

        [Editor(typeof(int), typeof(int))]
        public int PageIndex
        {
            get { return mPageIndex; }
            set { mPageIndex = value; }
        }

        public Color NormalBackColor
        {
            get { return mNormalBackColor; }
            // This only repaints; the new colour reaches BackColor at the next SelectButton call,
            // such as when ButtonSelected is set.
            set { mNormalBackColor = value; this.Invalidate(); }
        }

        public Color SelectedBackColor
        {
            get { return mSelectedBackColor; }
            set { mSelectedBackColor = value; this.Invalidate(); }
        }

        public Size IconSize
        {
            get { return mIconSize; }
            set { this.mIconSize = value; this.pictureIcon.Size = value; this.Invalidate(); }
        }

        public Point IconLocation
        {
            get { return this.mIconLocation; }
            set { this.mIconLocation = value; this.pictureIcon.Location = this.mIconLocation; this.Invalidate(); }
        }

        public bool ButtonSelected
        {
            get { return mButtonSelected; }
            set { mButtonSelected = value; SelectButton(mButtonSelected); this.Invalidate(); }
        }

        public bool ShowName
        {
            get { return mShowName; }
            set { mShowName = value; this.lableName.Visible = mShowName; this.Invalidate(); }
        }

        /// <summary>
        /// Chooses image and background as a pair; it leaves mButtonSelected unchanged, so a direct
        /// call can make the look differ from ButtonSelected.
        /// </summary>
        public void SelectButton(bool select)
        {
            if (select)
            {
                this.pictureIcon.Image = this.mSelectedImg;
                this.BackColor = mSelectedBackColor;
            }
            else
            {
                this.pictureIcon.Image = this.mNormalImg;
                this.BackColor = mNormalBackColor;
            }
        }

        private void MenuButton_Click(object sender, EventArgs e)
        {
            // The sender is this control whichever part was clicked, so handlers can read
            // PageIndex from it.
            if (ButtonClick != null)
            {
                ButtonClick.Invoke(this, e);
            }
        }

        public static String MSG_LOAD_IMAGE_FAILED = "Load image failed!";

        private void ShowErroMessage(String msg)
        {
        }

        public event EventHandler ButtonClick;

        private Image mNormalImg;
        private Image mSelectedImg;
        private String mButtonName;
        /// <summary>
        /// Stays -1 until set, and this control never reads it.
        /// </summary>
        private int mPageIndex = -1;

        private Color mNormalBackColor = ColorTranslator.FromHtml("0x1C232D");
        private Color mSelectedBackColor = ColorTranslator.FromHtml("0x26303C");
        /// <summary>
        /// Getters return these defaults, but the child controls keep their designer size and
        /// position until the setters run.
        /// </summary>
        private Size mIconSize = new Size(22, 22);
        private Point mIconLocation = new Point(41, 22);

        private bool mButtonSelected = false;
        private bool mShowName = true;
    }
}
