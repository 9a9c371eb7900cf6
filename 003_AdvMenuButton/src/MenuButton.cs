/*
 * A Windows Forms user control that shows an icon above a caption and works as a selectable menu
 * tile. Setting ButtonSelected or either image calls SelectButton, which applies the selected or
 * normal image and back color. Clicks on the control, its icon or its label all go to
 * MenuButton_Click, which raises one ButtonClick event with the control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AdvMenuButton
{
    public partial class MenuButton : UserControl
    {
        public static string MSG_LOAD_IMAGE_FAILED = "Load image failed!";

        #region properties
        private Image mNormalImg = null;
        public Image NormalImage
        {
            get { return mNormalImg; }
            set
            {
                mNormalImg = value;
                // Reapplies the current selection state, so a new image shows at once if it
                // belongs to the active state; otherwise it is only stored until the state
                // changes.
                SelectButton(mButtonSelected);
                this.Invalidate(); 
            }
        }

        private Image mSelectedImg = null;
        public Image SelectedImage
        {
            get { return mSelectedImg; }
            set
            {
                mSelectedImg = value;
                SelectButton(mButtonSelected);
                this.Invalidate(); 
            }
        }

        private string mButtonName = null;
        [Editor(typeof(String), typeof(String))]
        public string ButtonName
        {
            get { return mButtonName; }
            set
            {
                mButtonName = value;
                lableName.Text = mButtonName;
            }
        }

        /// <summary>
        /// The control only stores this value; it stays -1 until a caller assigns one.
        /// </summary>
        private int mPageIndex = -1;
        [Editor(typeof(Int32), typeof(Int32))]
        public int PageIndex
        {
            get { return mPageIndex; }
            set { mPageIndex = value; }
        }

        private Color mNormalBackColor = ColorTranslator.FromHtml("0x1C232D");
        public Color NormalBackColor
        {
            get { return mNormalBackColor; }
            set 
            {
                mNormalBackColor = value;
                // This setter only repaints and does not touch BackColor, so a new color appears
                // only after SelectButton runs again, for example when ButtonSelected is set.
                this.Invalidate();
            }
        }

        private Color mSelectedBackColor = ColorTranslator.FromHtml("0x26303C");
        public Color SelectedBackColor
        {
            get { return mSelectedBackColor; }
            set 
            {
                mSelectedBackColor = value;
                this.Invalidate();
            }
        }

        private Size mIconSize = new Size(22, 22);
        public Size IconSize
        {
            get { return mIconSize; }
            set
            {
                mIconSize = value;
                // Stored size and picture box size are set together, so IconSize always matches
                // the layout.
                pictureIcon.Size = mIconSize;
                this.Invalidate();
            }
        }

        private Point mIconLocation = new Point(41, 22);
        public Point IconLocation
        {
            get { return mIconLocation; }
            set
            {
                mIconLocation = value;
                pictureIcon.Location = mIconLocation;
                this.Invalidate();
            }
        }

        private bool mButtonSelected = false;
        public bool ButtonSelected
        {
            get { return mButtonSelected; }
            set
            {
                mButtonSelected = value;
                // Applies the matching image and back color on every assignment, even when the
                // value is unchanged.
                SelectButton(mButtonSelected);
                this.Invalidate();
            }
        }


        private bool mShowName = true;
        public bool ShowName
        {
            get { return mShowName; }
            set
            {
                mShowName = value;
                lableName.Visible = mShowName;
                this.Invalidate();
            }
        }
        public event EventHandler ButtonClick;
        #endregion

        #region Constructor
        public MenuButton()
        {
            InitializeComponent();
        }
        #endregion

        #region Logic Methods
        /// <summary>
        /// This method does not update mButtonSelected. A direct call can leave ButtonSelected
        /// reporting the other state until an image or ButtonSelected setter reapplies the stored
        /// flag.
        /// </summary>
        public void SelectButton(bool select)
        {
            if (select)
            {
                pictureIcon.Image = mSelectedImg;
                this.BackColor = mSelectedBackColor;
            }
            else
            {             
                pictureIcon.Image = mNormalImg;
                this.BackColor = mNormalBackColor;
            }
        }
        #endregion

        #region Events
        private void MenuButton_Click(object sender, EventArgs e)
        {
            if (ButtonClick != null)
            {
                // The sender is always this control, never the icon or label that was clicked, so
                // handlers see a single source.
                ButtonClick(this, e);
            }
        }
        #endregion

        #region UI Methods
        private void ShowErroMessage(string msg)
        {
            MessageBox.Show(msg);
        }
        #endregion
    }
}
