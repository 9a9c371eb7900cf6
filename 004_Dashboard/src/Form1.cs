/*
 * Builds a tabbed dashboard from Layout.xml in the startup folder. The form's title and logo come
 * first, then each page gets a menu button in the top strip and a content panel that fills the
 * middle area and holds that page's widgets. Widgets are user controls loaded from assemblies,
 * launcher buttons or status buttons. The Load event calls InitialLayout, which allocates
 * mAMenuArray before InitialPage fills each slot, and SelectMenuButton then shows one page's panel
 * and hides the rest. Problems are reported in a message box, and a missing required node ends the
 * parsing of its page or of the whole layout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Dashboard
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The XML file must sit beside the executable. Every path read from it is appended to
        /// Application.StartupPath with no separator, so path values in the XML need a leading
        /// backslash, for example "\images\a.png".
        /// </summary>
        public static string LAYOUT_XML = Application.StartupPath + "\\Layout.xml";
        /// <summary>
        /// Caps totalpages. With MENU_BUTTON_WIDTH at 105, six buttons span 6 * 105 = 630 pixels,
        /// which is exactly the width of panelMenu.
        /// </summary>
        public static uint MAX_PAGES = 6;
        /// <summary>
        /// Horizontal step between menu buttons. Button Left is this value times the page index, so
        /// the third page (index 2) starts at x = 210.
        /// </summary>
        public static int MENU_BUTTON_WIDTH = 105;

        /// <summary>
        /// Texts shown through ShowErroMessage. The two that end in " : " get the missing element's
        /// name appended, such as "page3" or "widget05".
        /// </summary>
        public static string MSG_LAYOUT_XML_NOT_EXIST = "Layout.xml does not exist!";
        public static string MSG_LOAD_LAYOUT_XML_FAILED = "Load Layout.xml failed!";
        public static string MSG_PAGES_NOT_FOUND = "Can not find pages node!";
        public static string MSG_TOTALPAGES_NOT_FOUND = "Can not find totalpages node!";
        public static string MSG_TOTALPAGES_INCORRECT = "Total pages incorrect!";
        public static string MSG_PAGE_NOT_FOUND = "Can not find page : ";
        public static string MSG_NAME_NOT_FOUND = "Can not find name node";
        public static string MSG_NORMAL_IMAGE_NOT_FOUND = "Can not find normalimage node";
        public static string MSG_SELECT_IMAGE_NOT_FOUND = "Can not find selectimage node";
        public static string MSG_TOTAL_WIDGETS_NOT_FOUND = "Can not find totalwidgets node";
        public static string MSG_TOTAL_WIDGETS_INCORRECT = "Total widgets incorrect";
        public static string MSG_WIDGET_NOT_FOUND = "Can not find widget : ";
        public static string MSG_TYPE_NOT_FOUND = "Can not find type node";
        public static string MSG_RELATIVE_PATH_NOT_FOUND = "Can not find relativepath node";

        /// <summary>
        /// One page: its menu button and its content panel, stored at the slot whose index equals
        /// the page index. Both fields stay null if InitialPage returns before creating the button,
        /// and no return falls between setting the two, so a null button always means a null panel.
        /// </summary>
        private struct AMenu
        {
            public AMenuButton.MenuButton menuButton;
            public Panel menuContent;
        }

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The process count includes this one, so more than one process with this process name
        /// means another instance is already running.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                Close();

            InitialLayout();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Returns early when the file is missing, fails to parse, or has a bad totalpages value. A
        /// missing form node is tolerated and only skips the title and logo. A missing pages node
        /// silently leaves the dashboard empty.
        /// </summary>
        private void InitialLayout()
        {
            if (!File.Exists(LAYOUT_XML))
            {
                ShowErroMessage(MSG_LAYOUT_XML_NOT_EXIST);
                return;
            }

            mXmlDocument = new XmlDocument();
            try
            {
                mXmlDocument.Load(LAYOUT_XML);
            }
            catch
            {
                ShowErroMessage(MSG_LOAD_LAYOUT_XML_FAILED);
                return;
            }

            mRootNode = mXmlDocument.DocumentElement;
            // Stays empty when there is no version node, so a name of "Tool" gives the title "Tool
            // V".
            string sVersion = string.Empty;
            XmlNode nodeForm = mRootNode.SelectSingleNode("form");
            if (nodeForm != null)
            {
                XmlNode nodeVersion = nodeForm.SelectSingleNode("version");
                if (nodeVersion != null)
                    sVersion = nodeVersion.InnerText;

                XmlNode nodeName = nodeForm.SelectSingleNode("name");
                if (nodeName != null)
                    this.Text = nodeName.InnerText + " V" + sVersion;

                XmlNode nodeLogo = nodeForm.SelectSingleNode("logo");
                if (nodeLogo != null)
                    pictureBox1.Image = Image.FromFile(Application.StartupPath + nodeLogo.InnerText);
            }

            mPagesNode = mRootNode.SelectSingleNode("pages");
            if (mPagesNode != null)
            {
                mTotalPagesNode = mPagesNode.SelectSingleNode("totalpages");
                if (mTotalPagesNode != null)
                {
                    uint totalpages = 0;
                    // Accepts only 1 through MAX_PAGES. "0", "7", "-1" and "abc" are all rejected,
                    // and then no page is built.
                    if (!uint.TryParse(mTotalPagesNode.InnerText, out totalpages) || totalpages == 0 || totalpages > MAX_PAGES)
                    {
                        ShowErroMessage(MSG_TOTALPAGES_INCORRECT);
                        return;
                    }
                    else
                    {
                        // Must be allocated before the loop, because InitialPage writes its button
                        // and panel straight into mAMenuArray[index].
                        mAMenuArray = new AMenu[totalpages];

                        //---------Initial all pages---------
                        for (int i = 0; i < totalpages; i++)
                        {
                            InitialPage(i);
                        }

                        //---------Selected the first page---------
                        if (mAMenuArray.Length > 0)
                        {
                            // Every page panel is docked to fill the same container, so without
                            // this call all panels would stay visible and overlap. Selecting index
                            // 0 leaves only the first page showing.
                            SelectMenuButton(0);
                        }
                    }
                }
                else
                {
                    ShowErroMessage(MSG_TOTALPAGES_NOT_FOUND);
                }
            }
        }

        /// <summary>
        /// Reads element "pageN" with N = index + 1, so index 0 reads page1. The name, normalimage
        /// and selectimage nodes are required, and a missing one leaves this page's slot empty,
        /// without a button or panel.
        /// </summary>
        private void InitialPage(int ipageindex)
        {
            string page = "page" + (ipageindex + 1).ToString();
            XmlNode nodePage = mPagesNode.SelectSingleNode(page);
            if (nodePage == null)
            {
                ShowErroMessage(MSG_PAGE_NOT_FOUND + page);
                return;
            }

            XmlNode nodeName = nodePage.SelectSingleNode("name");
            if (nodeName == null)
            {
                ShowErroMessage(MSG_NAME_NOT_FOUND);
                return;
            }

            XmlNode nodeNormalImage = nodePage.SelectSingleNode("normalimage");
            if (nodeNormalImage == null)
            {
                ShowErroMessage(MSG_NORMAL_IMAGE_NOT_FOUND);
                return;
            }

            XmlNode nodeSelectImage = nodePage.SelectSingleNode("selectimage");
            if (nodeSelectImage == null)
            {
                ShowErroMessage(MSG_SELECT_IMAGE_NOT_FOUND);
                return;
            }

            #region Initial AMenu Button

            AMenuButton.MenuButton menuButton = new AMenuButton.MenuButton();

            menuButton.ButtonClick += new EventHandler(AMenuButton_ButtonClick);
            menuButton.PageIndex = ipageindex;
            menuButton.ButtonName = nodeName.InnerText;
            // An empty value skips loading. A file that cannot be loaded is ignored, and the
            // button is left without that image.
            if (nodeNormalImage.InnerText != "")
            {
                try
                {
                    menuButton.NormalImage = Image.FromFile(Application.StartupPath + nodeNormalImage.InnerText);
                }
                catch { }
            }
            if (nodeSelectImage.InnerText != "")
            {
                try
                {
                    menuButton.SelectedImage = Image.FromFile(Application.StartupPath + nodeSelectImage.InnerText);
                }
                catch { }
            }
            // The buttons sit in a single row at the top of panelMenu, one MENU_BUTTON_WIDTH
            // apart.
            menuButton.Parent = panelMenu;
            menuButton.Left = MENU_BUTTON_WIDTH * ipageindex;
            menuButton.Top = 0;

            mAMenuArray[ipageindex].menuButton = menuButton;
            #endregion

            #region Initial AMenu Content Panel
            Panel panel = new Panel();
            // All page panels stack in panelContent at full size. Which one is visible is decided
            // only by SelectMenuButton.
            panel.Parent = panelContent;
            panel.Dock = DockStyle.Fill;

            mAMenuArray[ipageindex].menuContent = panel;
            #endregion

            #region Initial Widgets
            // From here on an early return still leaves the button and panel registered, so the
            // page can be selected but has fewer widgets, or none.
            XmlNode nodeTotalWidgets = nodePage.SelectSingleNode("totalwidgets");
            if (nodeTotalWidgets == null)
            {
                ShowErroMessage(MSG_TOTAL_WIDGETS_NOT_FOUND);
                return;
            }

            uint totalwidgets = 0;
            if (!uint.TryParse(nodeTotalWidgets.InnerText, out totalwidgets))
            {
                ShowErroMessage(MSG_TOTAL_WIDGETS_INCORRECT);
                return;
            }

            // Widget element names are zero-padded to two digits: i = 0 reads "widget01" and i = 9
            // reads "widget10". A missing widget is reported and skipped. A type other than the
            // three handled is ignored without a message.
            for (int i = 0; i < totalwidgets; i++)
            {
                string widget = "widget" + String.Format("{0:00}", i + 1);
                XmlNode nodeWidget = nodePage.SelectSingleNode(widget);
                if (nodeWidget != null)
                {
                    XmlNode nodeType = nodeWidget.SelectSingleNode("type");
                    if (nodeType != null)
                    {
                        if (nodeType.InnerText == "usercontrol")
                        {
                            XmlNode nodeRelativePath = nodeWidget.SelectSingleNode("relativepath");
                            if (nodeRelativePath != null)
                            {
                                // A missing relativepath ends this page's widget loop, so later
                                // widgets on the page are not created.
                                AddUserControl(panel, Application.StartupPath + nodeRelativePath.InnerText);
                            }
                            else
                            {
                                ShowErroMessage(MSG_RELATIVE_PATH_NOT_FOUND);
                                return;
                            }
                        }
                        else if (nodeType.InnerText == "normalbutton")
                        {
                            #region normalbutton
                            XmlNode nodeBtnName = nodeWidget.SelectSingleNode("name");
                            string sBtnName = (nodeBtnName != null) ? nodeBtnName.InnerText : "";

                            XmlNode nodeBtnImage = nodeWidget.SelectSingleNode("image");
                            // The image is empty when the node is absent or blank; otherwise it is
                            // prefixed with StartupPath. A relativepath is prefixed even when
                            // blank, which yields StartupPath alone. An absolutepath is passed
                            // through unchanged.
                            string sBtnImage = (nodeBtnImage != null) ? ((nodeBtnImage.InnerText != "") ? Application.StartupPath + nodeBtnImage.InnerText : "") : "";

                            XmlNode nodeBtnRelativePath = nodeWidget.SelectSingleNode("relativepath");
                            string sBtnRelativePath = (nodeBtnRelativePath != null) ? Application.StartupPath + nodeBtnRelativePath.InnerText : "";

                            XmlNode nodeBtnAbsolutePath = nodeWidget.SelectSingleNode("absolutepath");
                            string sBtnAbsolutePath = (nodeBtnAbsolutePath != null) ? nodeBtnAbsolutePath.InnerText : "";

                            XmlNode nodeBtnFile = nodeWidget.SelectSingleNode("file");
                            string sBtnFile = (nodeBtnFile != null) ? nodeBtnFile.InnerText : "";

                            XmlNode nodeBtnParameter = nodeWidget.SelectSingleNode("parameter");
                            string sBtnParameter = (nodeBtnParameter != null) ? nodeBtnParameter.InnerText : "";

                            XmlNode nodeBtnTitle = nodeWidget.SelectSingleNode("title");
                            string sBtnTitle = (nodeBtnTitle != null) ? nodeBtnTitle.InnerText : "";

                            // Position inside the page panel. An absent or non-integer x or y
                            // falls back to 0.
                            int x, y;
                            XmlNode nodeWidgetX = nodeWidget.SelectSingleNode("x");
                            if (nodeWidgetX == null || !int.TryParse(nodeWidgetX.InnerText, out x))
                                x = 0;
                            XmlNode nodeWidgetY = nodeWidget.SelectSingleNode("y");
                            if (nodeWidgetY == null || !int.TryParse(nodeWidgetY.InnerText, out y))
                                y = 0;

                            ANormalButton.NormalButton normalButton = new ANormalButton.NormalButton();
                            normalButton.InitialButton(sBtnName, sBtnImage, sBtnRelativePath, sBtnAbsolutePath, sBtnFile, sBtnParameter, sBtnTitle);
                            normalButton.Parent = panel;
                            normalButton.Left = x;
                            normalButton.Top = y;
                            #endregion
                        }
                        else if (nodeType.InnerText == "statusbutton")
                        {
                            #region statusbutton
                            XmlNode nodeBtnName = nodeWidget.SelectSingleNode("name");
                            string sBtnName = (nodeBtnName != null) ? nodeBtnName.InnerText : "";

                            XmlNode nodeTotalImages = nodeWidget.SelectSingleNode("totalimages");
                            int totalimages = 0;
                            // Without a parsable totalimages the status button is not created at
                            // all, and no message is shown.
                            if (nodeTotalImages != null && int.TryParse(nodeTotalImages.InnerText, out totalimages))
                            {
                                string[] sBtnImages = new string[totalimages];
                                string[] sBtnKeys = new string[totalimages];

                                for (int j = 0; j < totalimages; j++)
                                {
                                    // Pairs are read as image01/key01, image02/key02 and so on.
                                    // Missing entries become "", so both arrays keep totalimages
                                    // entries and stay aligned by position.
                                    string sImage = "image" + String.Format("{0:00}", j + 1);
                                    XmlNode nodeImage = nodeWidget.SelectSingleNode(sImage);
                                    sBtnImages[j] = (nodeImage != null) ? ((nodeImage.InnerText != "") ? Application.StartupPath + nodeImage.InnerText : "") : "";

                                    string sKey = "key" + String.Format("{0:00}", j + 1);
                                    XmlNode nodeKey = nodeWidget.SelectSingleNode(sKey);
                                    sBtnKeys[j] = (nodeKey != null) ? ((nodeKey.InnerText != "") ? nodeKey.InnerText : "") : "";
                                }

                                int x, y;
                                XmlNode nodeWidgetX = nodeWidget.SelectSingleNode("x");
                                if (nodeWidgetX == null || !int.TryParse(nodeWidgetX.InnerText, out x))
                                    x = 0;
                                XmlNode nodeWidgetY = nodeWidget.SelectSingleNode("y");
                                if (nodeWidgetY == null || !int.TryParse(nodeWidgetY.InnerText, out y))
                                    y = 0;

                                AStatusButton.StatusButton statusButton = new AStatusButton.StatusButton();
                                statusButton.InitialButton(sBtnName, sBtnImages, sBtnKeys);
                                statusButton.Parent = panel;
                                statusButton.Left = x;
                                statusButton.Top = y;
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        ShowErroMessage(MSG_TYPE_NOT_FOUND);
                    }
                }
                else
                {
                    ShowErroMessage(MSG_WIDGET_NOT_FOUND + widget);
                }
            }

            #endregion
        }

        /// <summary>
        /// Loads the assembly at the given path and creates every type in it that can be assigned
        /// to UserControl, using its parameterless constructor. The controls are collected first
        /// and added in one AddRange, so if loading fails or any type cannot be created, the error
        /// is shown and none of that assembly's controls are added.
        /// </summary>
        private void AddUserControl(Panel panel, string sUserControl)
        {
            try
            {
                List<UserControl> list = new List<UserControl>();
                Assembly assembly = Assembly.LoadFrom(sUserControl);
                Type[] types = assembly.GetTypes();

                foreach (Type t in types)
                {
                    if (typeof(UserControl).IsAssignableFrom(t))
                    {
                        UserControl control = (UserControl)Activator.CreateInstance(t);
                        list.Add(control);
                    }
                }

                panel.Controls.AddRange(list.ToArray());
            }
            catch (Exception ex)
            {
                ShowErroMessage(ex.Message);
            }
        }

        /// <summary>
        /// PageIndex was set in InitialPage to the button's slot index, so it can be passed
        /// directly to select that page.
        /// </summary>
        private void AMenuButton_ButtonClick(object sender, EventArgs e)
        {
            AMenuButton.MenuButton btn = (AMenuButton.MenuButton)sender;
            SelectMenuButton(btn.PageIndex);
        }

        /// <summary>
        /// Shows the panel and selected look for the page whose button carries this index, and
        /// clears all the others. An index that matches no button hides every page.
        /// </summary>
        private void SelectMenuButton(int pageindex)
        {
            foreach (AMenu m in mAMenuArray)
            {
                // A page that failed to build has no button and is passed over.
                if (m.menuButton == null)
                    continue;
                if (m.menuButton.PageIndex == pageindex)
                {
                    m.menuButton.SelectButton(true);
                    m.menuContent.Show();
                }
                else
                {
                    m.menuButton.SelectButton(false);
                    m.menuContent.Hide();
                }
            }
        }

        /// <summary>
        /// MessageBox.Show is modal, so layout parsing pauses until the user dismisses each
        /// message.
        /// </summary>
        private void ShowErroMessage(string msg)
        {
            MessageBox.Show(msg);
        }
    }
}
