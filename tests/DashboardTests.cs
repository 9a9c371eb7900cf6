/*
 * Builds the Control Center form, its button controls and the Information plug-in inside the test
 * process and checks them through reflection and the control tree. The constructor points
 * STUBS_STATE at the sandbox state folder, which StubState.PathOf reads, so the in-process stubs
 * keep their files there. Menus writes a Layout.xml, points Form1.LAYOUT_XML at it, shows the form
 * and returns its private page array. ShowWithMessage does the same for layouts whose loading
 * shows a message and returns that message's text. Part and All then reach into the pages and the
 * nested child controls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>The Control Center (004) and its Information plug-in (007).</summary>
    public class DashboardTests : IDisposable
    {
        readonly Sandbox box = new Sandbox();
        /// <summary>
        /// The shown form, kept so Dispose hands it to Ui.Close.
        /// </summary>
        Form form;

        public DashboardTests() { Environment.SetEnvironmentVariable("STUBS_STATE", box.State); }

        public void Dispose() { if (form != null) Ui.Close(form); }

        static string Page(int n)
        {
            // A page with empty images and no widgets; tests splice widgets in by replacing its
            // totalwidgets element.
            return "<page" + n + "><name>Page " + n + "</name><normalimage></normalimage><selectimage></selectimage><totalwidgets>0</totalwidgets></page" + n + ">";
        }

        Array Menus(int totalpages, string page2 = null, string declaration = "")
        {
            string layout = Path.Combine(box.Dir, "Layout.xml");
            // totalpages is written as given, while page 1 and page 2 (or its replacement) are
            // always included; for example, Menus(2) gives two pages with no widgets.
            File.WriteAllText(layout, declaration + "<layout><form><name>Control Center</name><version>2.1</version></form><pages><totalpages>" + totalpages + "</totalpages>" + Page(1) + (page2 ?? Page(2)) + "</pages></layout>");
            Dashboard.Form1.LAYOUT_XML = layout;
            // form is assigned before the field is read; mAMenuArray holds one element per page.
            return (Array)Ui.Field(form = Ui.Show(() => new Dashboard.Form1()), "mAMenuArray");
        }

        /// <summary>
        /// GetField with only a name finds public instance fields, so menuButton and menuContent
        /// must be public on the page element's type.
        /// </summary>
        static T Part<T>(object menu, string name) { return (T)menu.GetType().GetField(name).GetValue(menu); }

        [Fact]
        public void ANormalButtonStartsItsProgramWithItsParameterInItsFolder()
        {
            string tool = Path.Combine(box.Dir, "tool"), ran = Path.Combine(box.Dir, "ran");
            Directory.CreateDirectory(tool);
            // The script writes its physical working folder and its arguments to ran, so both
            // where it runs and what it is passed are checked.
            File.WriteAllText(Path.Combine(tool, "run.sh"), "#!/bin/sh\necho \"$(pwd -P) $@\" > " + ran + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(tool, "run.sh")).WaitForExit();
            // relativepath follows the exe's folder: up to the root, then down to the tool.
            string up = string.Concat(Application.StartupPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(d => "/.."));
            // For example, with StartupPath /opt/app/bin, up is /../../.., and that followed by
            // the tool's absolute path leads from /opt/app/bin back to the tool folder.
            string widget = "<widget01><type>normalbutton</type><name>Tool</name><image></image><relativepath>" + up + tool + "</relativepath><file>run.sh</file><parameter>--fast</parameter><title>t</title><x>20</x><y>20</y></widget01>";
            Menus(2, Page(2).Replace("<totalwidgets>0</totalwidgets>", "<totalwidgets>1</totalwidgets>" + widget));
            // Single fails the test unless exactly one NormalButton is somewhere in the control
            // tree.
            Ui.Click(Ui.Get(form, () => All(form).OfType<ANormalButton.NormalButton>().Single()));
            // The condition needs the script's output to be exactly the tool folder followed by
            // --fast.
            Assert.True(Ui.Within(5000, () => File.Exists(ran) && File.ReadAllText(ran).Trim() == tool + " --fast"));
        }

        [Fact]
        public void ALayoutWithAnXmlDeclarationBuildsAUserControlAndTheWidgetsAfterIt()
        {
            // relativepath follows the exe's folder: up to the root, then down to the library.
            string up = string.Concat(Application.StartupPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(d => "/.."));
            // The usercontrol widget's library is the assembly that holds MenuButton, reached by
            // the same up-then-down path.
            string widgets = "<widget01><type>usercontrol</type><relativepath>" + up + typeof(AMenuButton.MenuButton).Assembly.Location + "</relativepath></widget01>"
                + "<widget02><type>normalbutton</type><name>Tool</name></widget02>";
            // This layout starts with an XML declaration ahead of the layout element.
            Menus(2, Page(2).Replace("<totalwidgets>0</totalwidgets>", "<totalwidgets>2</totalwidgets>" + widgets), "<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            Assert.Equal("Control Center V2.1", Ui.Get(form, () => form.Text));
            Assert.Equal(1, Ui.Get(form, () => All(form).OfType<ANormalButton.NormalButton>().Count()));
            // Three MenuButtons: the two page tiles and one more from the usercontrol widget.
            Assert.Equal(3, Ui.Get(form, () => All(form).OfType<AMenuButton.MenuButton>().Count()));
        }

        [Fact]
        public void APageThatCannotBeBuiltIsReportedAndTheFirstPageStillShows()
        {
            // Page 2 has no name element, and its failure comes back as this message.
            Assert.Equal("Can not find name node", ShowWithMessage("<layout><pages><totalpages>2</totalpages>" + Page(1) + "<page2></page2></pages></layout>"));
            Array menus = (Array)Ui.Field(form, "mAMenuArray");
            // Page 1's content must still become visible despite page 2's failure.
            Assert.True(Ui.Within(5000, () => Ui.Get(form, () => Part<Panel>(menus.GetValue(0), "menuContent").Visible)));
        }

        /// <summary>Shows the Control Center over a layout whose loading shows a message; returns the message.</summary>
        string ShowWithMessage(string layoutXml)
        {
            Dashboard.Form1 f = null;
            string layout = Path.Combine(box.Dir, "Layout.xml");
            File.WriteAllText(layout, layoutXml);
            Dashboard.Form1.LAYOUT_XML = layout;
            Ui.Run(() => f = new Dashboard.Form1());
            Ui.Post(f.Show);
            // Stored so that Dispose hands this form to Ui.Close as well.
            form = f;
            return Ui.DismissMessage();
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            // Depth first: each control comes before its own children, and the walk covers every
            // level below c but not c itself.
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }

        [Fact]
        public void ATileShowsItsPageAndIsTheOnlyOneSelected()
        {
            Array menus = Menus(2);
            Assert.Equal("Control Center V2.1", Ui.Get(form, () => form.Text));
            // One array element per page, so two here.
            Assert.Equal(2, menus.Length);
            var first = Part<AMenuButton.MenuButton>(menus.GetValue(0), "menuButton");
            var second = Part<AMenuButton.MenuButton>(menus.GetValue(1), "menuButton");
            // At the start, the first tile has its selected colour and its page content is
            // visible.
            Assert.True(Ui.Get(form, () => first.BackColor == first.SelectedBackColor && Part<Panel>(menus.GetValue(0), "menuContent").Visible));
            Ui.Click(second);
            Assert.True(Ui.Get(form, () => second.BackColor == second.SelectedBackColor && first.BackColor == first.NormalBackColor));
            // Only the clicked tile's page content is visible.
            Assert.True(Ui.Get(form, () => Part<Panel>(menus.GetValue(1), "menuContent").Visible && !Part<Panel>(menus.GetValue(0), "menuContent").Visible));
        }

        [Fact]
        public void TotalPagesOfSevenBuildsNoPageAndSaysSo()
        {
            // Seven pages is rejected with a message, and no page array is made.
            Assert.Equal("Total pages incorrect!", ShowWithMessage("<layout><pages><totalpages>7</totalpages>" + Page(1) + "</pages></layout>"));
            Assert.Null(Ui.Field(form, "mAMenuArray"));
        }

        [Fact]
        public void AStatusButtonGoesRoundItsKeysAndWritesTheDword()
        {
            const string key = @"HKEY_CURRENT_USER\Software\ACC\StatusBtn";
            string off = Path.Combine(box.Dir, "off.png"), on = Path.Combine(box.Dir, "on.png");
            new Bitmap(3, 3).Save(off);
            new Bitmap(5, 5).Save(on);
            // The DWord starts at 1, the second of the values 0 and 1.
            Registry.SetValue(key, "Test Status", 1, RegistryValueKind.DWord);
            AStatusButton.StatusButton button = null;
            // Images and values pair by index: off.png with 0 and on.png with 1.
            Ui.Run(() => { button = new AStatusButton.StatusButton(); button.InitialButton("Test Status", new[] { off, on }, new[] { "0", "1" }); });
            PictureBox picture = button.Controls.OfType<PictureBox>().Single();
            // Value 1 picks on.png, the 5x5 image, so a width of 5 identifies it.
            Assert.Equal(5, Ui.Get(picture, () => picture.Image.Width));
            Ui.Click(button);
            // A click moves to the next value, wrapping from the last to the first: 1 becomes 0,
            // is written as the DWord, and the 3x3 off image shows.
            Assert.Equal(0, Registry.GetValue(key, "Test Status", null));
            Assert.Equal(3, Ui.Get(picture, () => picture.Image.Width));
            Ui.Click(button);
            // From 0, the next click goes on to 1.
            Assert.Equal(1, Registry.GetValue(key, "Test Status", null));
        }

        string PluginText(string adapterId)
        {
            string modules = Path.Combine(box.Dir, "module.xml");
            // Both modules share DEV_003E, so only the vendor tells them apart.
            File.WriteAllText(modules, "<root><Modules><Module VEN=\"VEN_168C\" DEV=\"DEV_003E\" DisplayName=\"Atheros\" /><Module VEN=\"VEN_8086\" DEV=\"DEV_003E\" DisplayName=\"Intel\" /></Modules></root>");
            // The &amp; in the attribute reads back as &, giving an ID such as
            // PCI\VEN_8086&DEV_003E&SUBSYS_1\4.
            box.SetState("wmi.xml", "<wmi><Win32_NetworkAdapter Name=\"Wi-Fi\" PNPDeviceID=\"" + adapterId + "\" /></wmi>");
            Type info = typeof(Information.InformationControl).Assembly.GetType("Information.WLANModuleInfo");
            // MODULE_XML is a private static field, set by reflection so the plug-in reads this
            // module list.
            info.GetField("MODULE_XML", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, modules);
            string text = null;
            // As the Control Center's usercontrol widget makes it.
            Ui.Run(() => text = ((UserControl)Activator.CreateInstance(typeof(Information.InformationControl))).Controls[0].Text);
            return text;
        }

        [Fact]
        public void ThePluginNamesTheModuleWhoseVendorAndDeviceMatch()
        {
            // VEN_8086 with DEV_003E matches Intel and not Atheros, even though Atheros has the
            // same DEV.
            Assert.Equal("Intel", PluginText(@"PCI\VEN_8086&amp;DEV_003E&amp;SUBSYS_1\4"));
            // No module has VEN_10EC, and the text is then empty.
            Assert.Equal("", PluginText(@"PCI\VEN_10EC&amp;DEV_003E&amp;SUBSYS_1\4"));
        }
    }
}
