/*
 * Lets the user pick the snapshot format, the JPEG quality and the snapshot resolution, starting
 * from the values in Global and writing them back only when OK is pressed. This form fills the
 * format and quality lists itself. The resolution list is public, gets no items here, and is not
 * preset from Global.mSnapshotCapability. Quality can be chosen only while the format is JPEG.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalriTia
{
    /// <summary>
    /// The settings dialog: snapshot format, JPEG quality and snapshot resolution, applied to
    /// Global by OK.
    /// </summary>
    public class SetupForm : Form
    {
        public ComboBox ComboBox_SnapResolution = new ComboBox();
        private readonly ComboBox comboBoxFormat = new ComboBox();
        private readonly ComboBox comboBoxQuality = new ComboBox();
        private readonly Label labelSnapResolution = new Label();

        public SetupForm()
        {
            Text = "Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            TopMost = true;
            ClientSize = new Size(320, 170);
            AddRow(new Label { Text = "Snapshot format" }, comboBoxFormat, 10, "BMP", "JPEG", "PNG");
            AddRow(new Label { Text = "JPEG quality" }, comboBoxQuality, 45, "Low", "Medium", "High");
            labelSnapResolution.Text = "Snapshot resolution";
            AddRow(labelSnapResolution, ComboBox_SnapResolution, 80);
            // Enabled changes only when the format selection changes, so the preset made on Shown
            // also decides whether quality can be picked; index 1 is JPEG in the list above.
            comboBoxFormat.SelectedIndexChanged += (s, e) => comboBoxQuality.Enabled = comboBoxFormat.SelectedIndex == 1;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(140, 125) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(230, 125) };
            // Click is handled before ShowDialog returns, so Global already holds the new values
            // when the caller sees DialogResult.OK.
            ok.Click += buttonOK_Click;
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Shown += SetupForm_Shown;
        }

        /// <summary>
        /// Shows or hides only the resolution label; the resolution list keeps its own visibility.
        /// </summary>
        public bool SnapshotLableVisible
        {
            get { return labelSnapResolution.Visible; }
            set { labelSnapResolution.Visible = value; }
        }

        /// <summary>
        /// The box is a drop-down list, so only the given items can be chosen; the resolution row
        /// passes none and starts empty.
        /// </summary>
        private void AddRow(Label label, ComboBox box, int top, params string[] items)
        {
            label.SetBounds(10, top + 3, 130, 20);
            box.SetBounds(150, top, 160, 24);
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Items.AddRange(items);
            Controls.Add(label);
            Controls.Add(box);
        }

        /// <summary>
        /// An index outside a list, such as a format of 3, makes the combo box throw.
        /// </summary>
        private void SetupForm_Shown(object sender, EventArgs e)
        {
            comboBoxFormat.SelectedIndex = Global.mSnapshotType;
            comboBoxQuality.SelectedIndex = Global.mSnapshotQuality;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Global.mSnapshotType = comboBoxFormat.SelectedIndex;
            Global.mSnapshotQuality = comboBoxQuality.SelectedIndex;
            // With no selection, for example an empty list, the stored resolution is kept, so
            // mSnapshotCapability never becomes -1.
            if (ComboBox_SnapResolution.SelectedIndex >= 0)
                Global.mSnapshotCapability = ComboBox_SnapResolution.SelectedIndex;
        }
    }
}
