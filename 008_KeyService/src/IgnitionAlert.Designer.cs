using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Key_Service
{
    partial class IgnitionAlert
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IgnitionAlert));
            btnOK = new Button();
            btnCancel = new Button();
            lblAlert = new Label();
            lblCountDown = new Label();
            pictureBox1 = new PictureBox();
            label1 = new Label();
            panel1 = new Panel();
            ((ISupportInitialize)pictureBox1).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            
            btnOK.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnOK.Location = new System.Drawing.Point(128, 19);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(70, 29);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);
            
            btnCancel.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancel.Location = new System.Drawing.Point(204, 19);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(70, 29);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            
            lblAlert.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblAlert.ForeColor = Color.White;
            lblAlert.Location = new System.Drawing.Point(16, 72);
            lblAlert.Name = "lblAlert";
            lblAlert.Size = new System.Drawing.Size(272, 44);
            lblAlert.TabIndex = 2;
            lblAlert.Text = "Vehicle power has been disconnected.\r\nWould you like to turn off your device?";
            
            lblCountDown.Font = new Font("Calibri", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblCountDown.ForeColor = Color.Red;
            lblCountDown.Location = new System.Drawing.Point(17, 161);
            lblCountDown.Name = "lblCountDown";
            lblCountDown.Size = new System.Drawing.Size(257, 58);
            lblCountDown.TabIndex = 3;
            lblCountDown.Text = "00:00";
            lblCountDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new System.Drawing.Point(20, 30);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(22, 20);
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            
            label1.AutoSize = true;
            label1.Font = new Font("Calibri", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            label1.Location = new System.Drawing.Point(51, 27);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(76, 23);
            label1.TabIndex = 5;
            label1.Text = "Warning";
            
            panel1.BackColor = SystemColors.Control;
            panel1.Controls.Add(btnCancel);
            panel1.Controls.Add(btnOK);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 340);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(300, 60);
            panel1.TabIndex = 6;
            
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(27)))), ((int)(((byte)(33)))));
            ClientSize = new System.Drawing.Size(300, 400);
            Controls.Add(panel1);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            Controls.Add(lblCountDown);
            Controls.Add(lblAlert);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "IgnitionAlert";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "IgnitionAlert";
            TopMost = true;
            Load += new System.EventHandler(IgnitionAlert_Load);
            ((ISupportInitialize)pictureBox1).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
