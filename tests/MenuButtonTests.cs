/*
 * Runs the same checks against both MenuButton classes through reflection, so one check body fits
 * two types that share no common base below UserControl. The tile's properties are set by name and
 * its private parts are read by field name. Each test builds its tile inside Ui.Run, so the
 * control is created on the shared UI thread.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The two menu-tile libraries: AMenuButton (001) and AdvMenuButton (003).</summary>
    public class MenuButtonTests
    {
        /// <summary>
        /// Reads a private instance field by its exact name, including the spelling lableName.
        /// </summary>
        static T Inner<T>(Control tile, string name) =>
            (T)tile.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tile);

        /// <summary>
        /// Calls the protected OnClick, so a part raises Click with no mouse or window needed.
        /// </summary>
        static void Click(Control c) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        static void SelectionShowsItsImageAndColour(UserControl tile, Action<bool> select)
        {
            Image normal = new Bitmap(2, 2), selected = new Bitmap(2, 2);
            tile.GetType().GetProperty("NormalImage").SetValue(tile, normal);
            tile.GetType().GetProperty("SelectedImage").SetValue(tile, selected);
            // ButtonName is expected to appear in the private label lableName.
            tile.GetType().GetProperty("ButtonName").SetValue(tile, "Page");
            PictureBox icon = Inner<PictureBox>(tile, "pictureIcon");
            Assert.Equal("Page", Inner<Label>(tile, "lableName").Text);
            Assert.Same(normal, icon.Image);
            select(true);
            Assert.Same(selected, icon.Image);
            // Selection swaps the icon to SelectedImage and sets this back colour; deselecting
            // restores NormalImage and the other colour.
            Assert.Equal(ColorTranslator.FromHtml("0x26303C"), tile.BackColor);
            select(false);
            Assert.Same(normal, icon.Image);
            Assert.Equal(ColorTranslator.FromHtml("0x1C232D"), tile.BackColor);
        }

        static void EveryPartClickRaisesOneButtonClickFromTheTile(UserControl tile, Action<EventHandler> subscribe)
        {
            int clicks = 0;
            // Each handler call must come from the tile itself, whichever part was clicked.
            subscribe((s, e) => { Assert.Same(tile, s); clicks++; });
            Click(Inner<PictureBox>(tile, "pictureIcon"));
            Click(Inner<Label>(tile, "lableName"));
            Click(tile);
            // The icon, the label and the tile itself are clicked once each, so exactly three
            // calls mean each click raises one ButtonClick.
            Assert.Equal(3, clicks);
        }

        [Fact]
        public void AMenuButtonSelection()
        {
            Ui.Run(() =>
            {
                var tile = new AMenuButton.MenuButton();
                SelectionShowsItsImageAndColour(tile, b => tile.ButtonSelected = b);
            });
        }

        [Fact]
        public void AMenuButtonClick()
        {
            Ui.Run(() =>
            {
                var tile = new AMenuButton.MenuButton();
                EveryPartClickRaisesOneButtonClickFromTheTile(tile, h => tile.ButtonClick += h);
            });
        }

        [Fact]
        public void AdvMenuButtonSelection()
        {
            Ui.Run(() =>
            {
                var tile = new AdvMenuButton.MenuButton();
                // SelectButton is passed as the Action<bool> directly, where AMenuButton uses the
                // ButtonSelected property.
                SelectionShowsItsImageAndColour(tile, tile.SelectButton);
            });
        }

        [Fact]
        public void AdvMenuButtonClick()
        {
            Ui.Run(() =>
            {
                var tile = new AdvMenuButton.MenuButton();
                EveryPartClickRaisesOneButtonClickFromTheTile(tile, h => tile.ButtonClick += h);
            });
        }
    }
}
