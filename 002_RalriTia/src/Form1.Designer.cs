namespace RalriTia
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxSnap = new System.Windows.Forms.PictureBox();
            this.pictureBox_Record = new System.Windows.Forms.PictureBox();
            this.pictureBox_Snap = new System.Windows.Forms.PictureBox();
            this.pictureBox_Config = new System.Windows.Forms.PictureBox();
            this.pictureBox_ChooseCam = new System.Windows.Forms.PictureBox();
            this.imageList_icons = new System.Windows.Forms.ImageList(this.components);
            this.comboBoxSelectCam = new System.Windows.Forms.ComboBox();
            this.pictureBox_CameraView = new System.Windows.Forms.PictureBox();
            this.cbxCamResolution = new System.Windows.Forms.ComboBox();
            this.panelBtnGruop = new System.Windows.Forms.Panel();
            this.pictureBox_Flash = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSnap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Record)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Snap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Config)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ChooseCam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CameraView)).BeginInit();
            this.panelBtnGruop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Flash)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(218)))), ((int)(((byte)(218)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 300);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 60);
            this.panel1.TabIndex = 0;
            // 
            // pictureBoxSnap
            // 
            this.pictureBoxSnap.Location = new System.Drawing.Point(329, 10);
            this.pictureBoxSnap.Name = "pictureBoxSnap";
            this.pictureBoxSnap.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxSnap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSnap.TabIndex = 4;
            this.pictureBoxSnap.TabStop = false;
            this.pictureBoxSnap.Click += new System.EventHandler(this.pictureBoxSnap_Click);
            // 
            // pictureBox_Record
            // 
            this.pictureBox_Record.Location = new System.Drawing.Point(186, 10);
            this.pictureBox_Record.Name = "pictureBox_Record";
            this.pictureBox_Record.Size = new System.Drawing.Size(40, 40);
            this.pictureBox_Record.TabIndex = 3;
            this.pictureBox_Record.TabStop = false;
            this.pictureBox_Record.Click += new System.EventHandler(this.pictureBox_Record_Click);
            // 
            // pictureBox_Snap
            // 
            this.pictureBox_Snap.Location = new System.Drawing.Point(127, 10);
            this.pictureBox_Snap.Name = "pictureBox_Snap";
            this.pictureBox_Snap.Size = new System.Drawing.Size(40, 40);
            this.pictureBox_Snap.TabIndex = 2;
            this.pictureBox_Snap.TabStop = false;
            this.pictureBox_Snap.Click += new System.EventHandler(this.pictureBox_Snap_Click);
            // 
            // pictureBox_Config
            // 
            this.pictureBox_Config.Location = new System.Drawing.Point(46, 10);
            this.pictureBox_Config.Name = "pictureBox_Config";
            this.pictureBox_Config.Size = new System.Drawing.Size(40, 40);
            this.pictureBox_Config.TabIndex = 1;
            this.pictureBox_Config.TabStop = false;
            this.pictureBox_Config.Click += new System.EventHandler(this.pictureBox_Config_Click);
            this.pictureBox_Config.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Config_MouseUp);
            // 
            // pictureBox_ChooseCam
            // 
            this.pictureBox_ChooseCam.Location = new System.Drawing.Point(0, 10);
            this.pictureBox_ChooseCam.Name = "pictureBox_ChooseCam";
            this.pictureBox_ChooseCam.Size = new System.Drawing.Size(40, 40);
            this.pictureBox_ChooseCam.TabIndex = 0;
            this.pictureBox_ChooseCam.TabStop = false;
            this.pictureBox_ChooseCam.Click += new System.EventHandler(this.pictureBox_ChooseCam_Click);
            // 
            // imageList_icons
            // 
            this.imageList_icons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList_icons.ImageSize = new System.Drawing.Size(40, 40);
            this.imageList_icons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // comboBoxSelectCam
            // 
            this.comboBoxSelectCam.FormattingEnabled = true;
            this.comboBoxSelectCam.Location = new System.Drawing.Point(100, 167);
            this.comboBoxSelectCam.Name = "comboBoxSelectCam";
            this.comboBoxSelectCam.Size = new System.Drawing.Size(201, 27);
            this.comboBoxSelectCam.TabIndex = 1;
            this.comboBoxSelectCam.Visible = false;
            this.comboBoxSelectCam.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectCam_SelectedIndexChanged);
            // 
            // pictureBox_CameraView
            // 
            this.pictureBox_CameraView.Location = new System.Drawing.Point(142, 45);
            this.pictureBox_CameraView.Name = "pictureBox_CameraView";
            this.pictureBox_CameraView.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_CameraView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_CameraView.TabIndex = 2;
            this.pictureBox_CameraView.TabStop = false;
            // 
            // cbxCamResolution
            // 
            this.cbxCamResolution.FormattingEnabled = true;
            this.cbxCamResolution.Location = new System.Drawing.Point(100, 200);
            this.cbxCamResolution.Name = "cbxCamResolution";
            this.cbxCamResolution.Size = new System.Drawing.Size(201, 27);
            this.cbxCamResolution.TabIndex = 3;
            this.cbxCamResolution.Visible = false;
            // 
            // panelBtnGruop
            // 
            this.panelBtnGruop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(218)))), ((int)(((byte)(218)))));
            this.panelBtnGruop.Controls.Add(this.pictureBox_Flash);
            this.panelBtnGruop.Controls.Add(this.pictureBoxSnap);
            this.panelBtnGruop.Controls.Add(this.pictureBox_ChooseCam);
            this.panelBtnGruop.Controls.Add(this.pictureBox_Record);
            this.panelBtnGruop.Controls.Add(this.pictureBox_Config);
            this.panelBtnGruop.Controls.Add(this.pictureBox_Snap);
            this.panelBtnGruop.Location = new System.Drawing.Point(27, 286);
            this.panelBtnGruop.Name = "panelBtnGruop";
            this.panelBtnGruop.Size = new System.Drawing.Size(370, 60);
            this.panelBtnGruop.TabIndex = 4;
            // 
            // pictureBox_Flash
            // 
            this.pictureBox_Flash.Location = new System.Drawing.Point(247, 10);
            this.pictureBox_Flash.Name = "pictureBox_Flash";
            this.pictureBox_Flash.Size = new System.Drawing.Size(40, 40);
            this.pictureBox_Flash.TabIndex = 5;
            this.pictureBox_Flash.TabStop = false;
            this.pictureBox_Flash.Click += new System.EventHandler(this.pictureBox_Flash_Click);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(218)))), ((int)(((byte)(218)))));
            this.pictureBoxClose.Location = new System.Drawing.Point(348, 240);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxClose.TabIndex = 5;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(27)))), ((int)(((byte)(33)))));
            this.ClientSize = new System.Drawing.Size(400, 360);
            this.Controls.Add(this.panelBtnGruop);
            this.Controls.Add(this.pictureBoxClose);
            this.Controls.Add(this.comboBoxSelectCam);
            this.Controls.Add(this.cbxCamResolution);
            this.Controls.Add(this.pictureBox_CameraView);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Camera";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSnap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Record)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Snap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Config)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ChooseCam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CameraView)).EndInit();
            this.panelBtnGruop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Flash)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox_Record;
        private System.Windows.Forms.PictureBox pictureBox_Snap;
        private System.Windows.Forms.PictureBox pictureBox_Config;
        private System.Windows.Forms.PictureBox pictureBox_ChooseCam;
        private System.Windows.Forms.ImageList imageList_icons;
        private System.Windows.Forms.ComboBox comboBoxSelectCam;
        private System.Windows.Forms.PictureBox pictureBox_CameraView;
        private System.Windows.Forms.ComboBox cbxCamResolution;
        private System.Windows.Forms.PictureBox pictureBoxSnap;
        private System.Windows.Forms.Panel panelBtnGruop;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.PictureBox pictureBox_Flash;
    }
}
