using System.Drawing;
using System.Windows.Forms;

namespace Information
{
    /// <summary>
    /// The plug-in's page for the Control Center: the display name of the tablet's WLAN module.
    /// </summary>
    public class InformationControl : UserControl
    {
        public InformationControl()
        {
            Controls.Add(new Label { Name = "labelWLANModule", Text = new WLANModuleInfo().Name, AutoSize = true, ForeColor = Color.White });
        }
    }
}
