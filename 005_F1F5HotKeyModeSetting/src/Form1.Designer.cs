namespace F1_F5_HotKeyModeSetting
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonVK = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonCamera = new System.Windows.Forms.RadioButton();
            this.radioButtonText = new System.Windows.Forms.RadioButton();
            this.radioButtonProgram = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonChangeKey = new System.Windows.Forms.Button();
            this.buttonClearKey = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxNewKey = new MD_CustomizedComponent.ReadOnlyTextBox();
            this.textBoxCurrentKey = new MD_CustomizedComponent.ReadOnlyTextBox();
            this.buttonChangeKey_ = new MD_CustomizedComponent.CustomizedButton();
            this.buttonClearKey_ = new MD_CustomizedComponent.CustomizedButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonOpenFile = new System.Windows.Forms.Button();
            this.buttonClearProgram = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxParameter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxExecuteProgram = new MD_CustomizedComponent.ReadOnlyTextBox();
            this.buttonOpenFile_ = new MD_CustomizedComponent.CustomizedButton();
            this.buttonClearProgram_ = new MD_CustomizedComponent.CustomizedButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonClearText = new System.Windows.Forms.Button();
            this.textBoxHotKeyText = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonClearText_ = new MD_CustomizedComponent.CustomizedButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.buttonF5 = new MD_CustomizedComponent.CustomizedButton();
            this.buttonF4 = new MD_CustomizedComponent.CustomizedButton();
            this.buttonF3 = new MD_CustomizedComponent.CustomizedButton();
            this.buttonF2 = new MD_CustomizedComponent.CustomizedButton();
            this.buttonF1 = new MD_CustomizedComponent.CustomizedButton();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonSave_ = new MD_CustomizedComponent.CustomizedButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuBtnF2 = new AdvMenuButton.MenuButton();
            this.menuBtnF3 = new AdvMenuButton.MenuButton();
            this.menuBtnF4 = new AdvMenuButton.MenuButton();
            this.menuBtnF5 = new AdvMenuButton.MenuButton();
            this.menuBtnF1 = new AdvMenuButton.MenuButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonChangeKey_)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClearKey_)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOpenFile_)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClearProgram_)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClearText_)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave_)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Calibri", 14.25F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(154)))), ((int)(((byte)(164)))));
            this.label1.Location = new System.Drawing.Point(18, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Modify Key Assignment";
            // 
            // radioButtonVK
            // 
            this.radioButtonVK.Font = new System.Drawing.Font("Calibri", 12F);
            this.radioButtonVK.ForeColor = System.Drawing.Color.White;
            this.radioButtonVK.Location = new System.Drawing.Point(15, 31);
            this.radioButtonVK.Name = "radioButtonVK";
            this.radioButtonVK.Size = new System.Drawing.Size(90, 30);
            this.radioButtonVK.TabIndex = 1;
            this.radioButtonVK.TabStop = true;
            this.radioButtonVK.Text = "VK Codes";
            this.radioButtonVK.UseVisualStyleBackColor = true;
            this.radioButtonVK.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonCamera);
            this.panel1.Controls.Add(this.radioButtonText);
            this.panel1.Controls.Add(this.radioButtonProgram);
            this.panel1.Controls.Add(this.radioButtonVK);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(80, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(602, 59);
            this.panel1.TabIndex = 2;
            // 
            // radioButtonCamera
            // 
            this.radioButtonCamera.Font = new System.Drawing.Font("Calibri", 12F);
            this.radioButtonCamera.ForeColor = System.Drawing.Color.White;
            this.radioButtonCamera.Location = new System.Drawing.Point(514, 31);
            this.radioButtonCamera.Name = "radioButtonCamera";
            this.radioButtonCamera.Size = new System.Drawing.Size(77, 30);
            this.radioButtonCamera.TabIndex = 1;
            this.radioButtonCamera.TabStop = true;
            this.radioButtonCamera.Text = "Camera";
            this.radioButtonCamera.UseVisualStyleBackColor = true;
            this.radioButtonCamera.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonText
            // 
            this.radioButtonText.Font = new System.Drawing.Font("Calibri", 12F);
            this.radioButtonText.ForeColor = System.Drawing.Color.White;
            this.radioButtonText.Location = new System.Drawing.Point(368, 31);
            this.radioButtonText.Name = "radioButtonText";
            this.radioButtonText.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.radioButtonText.Size = new System.Drawing.Size(90, 30);
            this.radioButtonText.TabIndex = 1;
            this.radioButtonText.TabStop = true;
            this.radioButtonText.Text = "Text";
            this.radioButtonText.UseVisualStyleBackColor = true;
            this.radioButtonText.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonProgram
            // 
            this.radioButtonProgram.Font = new System.Drawing.Font("Calibri", 12F);
            this.radioButtonProgram.ForeColor = System.Drawing.Color.White;
            this.radioButtonProgram.Location = new System.Drawing.Point(195, 31);
            this.radioButtonProgram.Name = "radioButtonProgram";
            this.radioButtonProgram.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.radioButtonProgram.Size = new System.Drawing.Size(90, 30);
            this.radioButtonProgram.TabIndex = 1;
            this.radioButtonProgram.TabStop = true;
            this.radioButtonProgram.Text = "Program";
            this.radioButtonProgram.UseVisualStyleBackColor = true;
            this.radioButtonProgram.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonChangeKey);
            this.panel2.Controls.Add(this.buttonClearKey);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.textBoxNewKey);
            this.panel2.Controls.Add(this.textBoxCurrentKey);
            this.panel2.Location = new System.Drawing.Point(81, 69);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(601, 95);
            this.panel2.TabIndex = 4;
            // 
            // buttonChangeKey
            // 
            this.buttonChangeKey.BackColor = System.Drawing.Color.LightGray;
            this.buttonChangeKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChangeKey.Font = new System.Drawing.Font("Calibri", 12F);
            this.buttonChangeKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonChangeKey.Location = new System.Drawing.Point(470, 51);
            this.buttonChangeKey.Name = "buttonChangeKey";
            this.buttonChangeKey.Size = new System.Drawing.Size(120, 36);
            this.buttonChangeKey.TabIndex = 5;
            this.buttonChangeKey.Text = "Change Key";
            this.buttonChangeKey.UseVisualStyleBackColor = false;
            this.buttonChangeKey.Click += new System.EventHandler(this.buttonChangeKey_Click);
            // 
            // buttonClearKey
            // 
            this.buttonClearKey.BackColor = System.Drawing.Color.LightGray;
            this.buttonClearKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearKey.Font = new System.Drawing.Font("Calibri", 12F);
            this.buttonClearKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonClearKey.Location = new System.Drawing.Point(342, 51);
            this.buttonClearKey.Name = "buttonClearKey";
            this.buttonClearKey.Size = new System.Drawing.Size(120, 36);
            this.buttonClearKey.TabIndex = 5;
            this.buttonClearKey.Text = "Clear";
            this.buttonClearKey.UseVisualStyleBackColor = false;
            this.buttonClearKey.Click += new System.EventHandler(this.buttonClearKey_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Calibri", 12F);
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(7, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 19);
            this.label3.TabIndex = 0;
            this.label3.Text = "New";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Calibri", 12F);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(7, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 19);
            this.label2.TabIndex = 0;
            this.label2.Text = "Current VK Codes";
            // 
            // textBoxNewKey
            // 
            this.textBoxNewKey.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxNewKey.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxNewKey.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxNewKey.Font = new System.Drawing.Font("Calibri", 12F);
            this.textBoxNewKey.Location = new System.Drawing.Point(135, 51);
            this.textBoxNewKey.MinimumSize = new System.Drawing.Size(200, 36);
            this.textBoxNewKey.Name = "textBoxNewKey";
            this.textBoxNewKey.ReadOnly = true;
            this.textBoxNewKey.Size = new System.Drawing.Size(200, 20);
            this.textBoxNewKey.TabIndex = 4;
            // 
            // textBoxCurrentKey
            // 
            this.textBoxCurrentKey.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxCurrentKey.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCurrentKey.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxCurrentKey.Font = new System.Drawing.Font("Calibri", 12F);
            this.textBoxCurrentKey.Location = new System.Drawing.Point(135, 8);
            this.textBoxCurrentKey.MinimumSize = new System.Drawing.Size(200, 36);
            this.textBoxCurrentKey.Name = "textBoxCurrentKey";
            this.textBoxCurrentKey.ReadOnly = true;
            this.textBoxCurrentKey.Size = new System.Drawing.Size(200, 20);
            this.textBoxCurrentKey.TabIndex = 4;
            // 
            // buttonChangeKey_
            // 
            this.buttonChangeKey_.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonChangeKey_.Image = ((System.Drawing.Image)(resources.GetObject("buttonChangeKey_.Image")));
            this.buttonChangeKey_.Location = new System.Drawing.Point(850, 135);
            this.buttonChangeKey_.Name = "buttonChangeKey_";
            this.buttonChangeKey_.Size = new System.Drawing.Size(120, 36);
            this.buttonChangeKey_.TabIndex = 5;
            this.buttonChangeKey_.TabStop = false;
            this.buttonChangeKey_.Click += new System.EventHandler(this.buttonChangeKey_Click);
            // 
            // buttonClearKey_
            // 
            this.buttonClearKey_.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearKey_.Image = ((System.Drawing.Image)(resources.GetObject("buttonClearKey_.Image")));
            this.buttonClearKey_.Location = new System.Drawing.Point(724, 135);
            this.buttonClearKey_.Name = "buttonClearKey_";
            this.buttonClearKey_.Size = new System.Drawing.Size(120, 36);
            this.buttonClearKey_.TabIndex = 5;
            this.buttonClearKey_.TabStop = false;
            this.buttonClearKey_.Click += new System.EventHandler(this.buttonClearKey_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonOpenFile);
            this.panel3.Controls.Add(this.buttonClearProgram);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.textBoxParameter);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.textBoxExecuteProgram);
            this.panel3.Location = new System.Drawing.Point(80, 178);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(602, 93);
            this.panel3.TabIndex = 4;
            // 
            // buttonOpenFile
            // 
            this.buttonOpenFile.BackColor = System.Drawing.Color.LightGray;
            this.buttonOpenFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOpenFile.Font = new System.Drawing.Font("Calibri", 12F);
            this.buttonOpenFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonOpenFile.Location = new System.Drawing.Point(343, 7);
            this.buttonOpenFile.Name = "buttonOpenFile";
            this.buttonOpenFile.Size = new System.Drawing.Size(50, 36);
            this.buttonOpenFile.TabIndex = 5;
            this.buttonOpenFile.Text = "...";
            this.buttonOpenFile.UseVisualStyleBackColor = false;
            this.buttonOpenFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // buttonClearProgram
            // 
            this.buttonClearProgram.BackColor = System.Drawing.Color.LightGray;
            this.buttonClearProgram.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearProgram.Font = new System.Drawing.Font("Calibri", 12F);
            this.buttonClearProgram.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonClearProgram.Location = new System.Drawing.Point(343, 50);
            this.buttonClearProgram.Name = "buttonClearProgram";
            this.buttonClearProgram.Size = new System.Drawing.Size(120, 36);
            this.buttonClearProgram.TabIndex = 5;
            this.buttonClearProgram.Text = "Clear";
            this.buttonClearProgram.UseVisualStyleBackColor = false;
            this.buttonClearProgram.Click += new System.EventHandler(this.buttonClearProgram_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Calibri", 12F);
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(8, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 19);
            this.label4.TabIndex = 0;
            this.label4.Text = "Parameter";
            // 
            // textBoxParameter
            // 
            this.textBoxParameter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxParameter.Font = new System.Drawing.Font("Calibri", 12F);
            this.textBoxParameter.Location = new System.Drawing.Point(135, 50);
            this.textBoxParameter.MinimumSize = new System.Drawing.Size(200, 36);
            this.textBoxParameter.Name = "textBoxParameter";
            this.textBoxParameter.Size = new System.Drawing.Size(200, 20);
            this.textBoxParameter.TabIndex = 6;
            this.textBoxParameter.TextChanged += new System.EventHandler(this.textBoxParameter_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Calibri", 12F);
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(8, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(118, 19);
            this.label5.TabIndex = 0;
            this.label5.Text = "Execute program";
            // 
            // textBoxExecuteProgram
            // 
            this.textBoxExecuteProgram.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxExecuteProgram.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxExecuteProgram.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxExecuteProgram.Font = new System.Drawing.Font("Calibri", 12F);
            this.textBoxExecuteProgram.Location = new System.Drawing.Point(136, 7);
            this.textBoxExecuteProgram.MinimumSize = new System.Drawing.Size(200, 36);
            this.textBoxExecuteProgram.Name = "textBoxExecuteProgram";
            this.textBoxExecuteProgram.ReadOnly = true;
            this.textBoxExecuteProgram.Size = new System.Drawing.Size(200, 20);
            this.textBoxExecuteProgram.TabIndex = 4;
            // 
            // buttonOpenFile_
            // 
            this.buttonOpenFile_.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpenFile_.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenFile_.Image")));
            this.buttonOpenFile_.Location = new System.Drawing.Point(724, 191);
            this.buttonOpenFile_.Name = "buttonOpenFile_";
            this.buttonOpenFile_.Size = new System.Drawing.Size(50, 36);
            this.buttonOpenFile_.TabIndex = 5;
            this.buttonOpenFile_.TabStop = false;
            this.buttonOpenFile_.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // buttonClearProgram_
            // 
            this.buttonClearProgram_.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearProgram_.Image = ((System.Drawing.Image)(resources.GetObject("buttonClearProgram_.Image")));
            this.buttonClearProgram_.Location = new System.Drawing.Point(724, 234);
            this.buttonClearProgram_.Name = "buttonClearProgram_";
            this.buttonClearProgram_.Size = new System.Drawing.Size(120, 36);
            this.buttonClearProgram_.TabIndex = 5;
            this.buttonClearProgram_.TabStop = false;
            this.buttonClearProgram_.Click += new System.EventHandler(this.buttonClearProgram_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.buttonClearText);
            this.panel4.Controls.Add(this.textBoxHotKeyText);
            this.panel4.Controls.Add(this.label6);
            this.panel4.Location = new System.Drawing.Point(80, 288);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(602, 46);
            this.panel4.TabIndex = 4;
            // 
            // buttonClearText
            // 
            this.buttonClearText.BackColor = System.Drawing.Color.LightGray;
            this.buttonClearText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearText.Font = new System.Drawing.Font("Calibri", 12F);
            this.buttonClearText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonClearText.Location = new System.Drawing.Point(343, 3);
            this.buttonClearText.Name = "buttonClearText";
            this.buttonClearText.Size = new System.Drawing.Size(120, 36);
            this.buttonClearText.TabIndex = 5;
            this.buttonClearText.Text = "Clear";
            this.buttonClearText.UseVisualStyleBackColor = false;
            this.buttonClearText.Click += new System.EventHandler(this.buttonClearText_Click);
            // 
            // textBoxHotKeyText
            // 
            this.textBoxHotKeyText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxHotKeyText.Font = new System.Drawing.Font("Calibri", 12F);
            this.textBoxHotKeyText.Location = new System.Drawing.Point(137, 3);
            this.textBoxHotKeyText.MinimumSize = new System.Drawing.Size(200, 36);
            this.textBoxHotKeyText.Name = "textBoxHotKeyText";
            this.textBoxHotKeyText.Size = new System.Drawing.Size(200, 20);
            this.textBoxHotKeyText.TabIndex = 6;
            this.textBoxHotKeyText.TextChanged += new System.EventHandler(this.textBoxHotKeyText_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Calibri", 12F);
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(8, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 19);
            this.label6.TabIndex = 0;
            this.label6.Text = "Current";
            // 
            // buttonClearText_
            // 
            this.buttonClearText_.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClearText_.Image = ((System.Drawing.Image)(resources.GetObject("buttonClearText_.Image")));
            this.buttonClearText_.Location = new System.Drawing.Point(724, 304);
            this.buttonClearText_.Name = "buttonClearText_";
            this.buttonClearText_.Size = new System.Drawing.Size(120, 36);
            this.buttonClearText_.TabIndex = 5;
            this.buttonClearText_.TabStop = false;
            this.buttonClearText_.Click += new System.EventHandler(this.buttonClearText_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.buttonF5);
            this.panel5.Controls.Add(this.buttonF4);
            this.panel5.Controls.Add(this.buttonF3);
            this.panel5.Controls.Add(this.buttonF2);
            this.panel5.Controls.Add(this.buttonF1);
            this.panel5.Controls.Add(this.label7);
            this.panel5.Location = new System.Drawing.Point(102, 497);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(602, 82);
            this.panel5.TabIndex = 4;
            // 
            // buttonF5
            // 
            this.buttonF5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonF5.Image = ((System.Drawing.Image)(resources.GetObject("buttonF5.Image")));
            this.buttonF5.Location = new System.Drawing.Point(364, 37);
            this.buttonF5.Name = "buttonF5";
            this.buttonF5.Size = new System.Drawing.Size(50, 36);
            this.buttonF5.TabIndex = 5;
            this.buttonF5.TabStop = false;
            this.buttonF5.Tag = "5";
            this.buttonF5.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonF4
            // 
            this.buttonF4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonF4.Image = ((System.Drawing.Image)(resources.GetObject("buttonF4.Image")));
            this.buttonF4.Location = new System.Drawing.Point(285, 37);
            this.buttonF4.Name = "buttonF4";
            this.buttonF4.Size = new System.Drawing.Size(50, 36);
            this.buttonF4.TabIndex = 5;
            this.buttonF4.TabStop = false;
            this.buttonF4.Tag = "4";
            this.buttonF4.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonF3
            // 
            this.buttonF3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonF3.Image = ((System.Drawing.Image)(resources.GetObject("buttonF3.Image")));
            this.buttonF3.Location = new System.Drawing.Point(206, 37);
            this.buttonF3.Name = "buttonF3";
            this.buttonF3.Size = new System.Drawing.Size(50, 36);
            this.buttonF3.TabIndex = 5;
            this.buttonF3.TabStop = false;
            this.buttonF3.Tag = "3";
            this.buttonF3.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonF2
            // 
            this.buttonF2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonF2.Image = ((System.Drawing.Image)(resources.GetObject("buttonF2.Image")));
            this.buttonF2.Location = new System.Drawing.Point(127, 37);
            this.buttonF2.Name = "buttonF2";
            this.buttonF2.Size = new System.Drawing.Size(50, 36);
            this.buttonF2.TabIndex = 5;
            this.buttonF2.TabStop = false;
            this.buttonF2.Tag = "2";
            this.buttonF2.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonF1
            // 
            this.buttonF1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonF1.Image = ((System.Drawing.Image)(resources.GetObject("buttonF1.Image")));
            this.buttonF1.Location = new System.Drawing.Point(48, 37);
            this.buttonF1.Name = "buttonF1";
            this.buttonF1.Size = new System.Drawing.Size(50, 36);
            this.buttonF1.TabIndex = 5;
            this.buttonF1.TabStop = false;
            this.buttonF1.Tag = "1";
            this.buttonF1.Click += new System.EventHandler(this.button_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Calibri", 14.25F);
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(154)))), ((int)(((byte)(164)))));
            this.label7.Location = new System.Drawing.Point(44, 5);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(110, 23);
            this.label7.TabIndex = 0;
            this.label7.Text = "Function Key";
            // 
            // buttonSave_
            // 
            this.buttonSave_.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave_.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave_.Image")));
            this.buttonSave_.Location = new System.Drawing.Point(724, 353);
            this.buttonSave_.Name = "buttonSave_";
            this.buttonSave_.Size = new System.Drawing.Size(100, 36);
            this.buttonSave_.TabIndex = 5;
            this.buttonSave_.TabStop = false;
            this.buttonSave_.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // menuBtnF2
            // 
            this.menuBtnF2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF2.ButtonName = null;
            this.menuBtnF2.ButtonSelected = false;
            this.menuBtnF2.IconLocation = new System.Drawing.Point(17, 24);
            this.menuBtnF2.IconSize = new System.Drawing.Size(46, 32);
            this.menuBtnF2.Location = new System.Drawing.Point(0, 80);
            this.menuBtnF2.Name = "menuBtnF2";
            this.menuBtnF2.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF2.NormalImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF2.NormalImage")));
            this.menuBtnF2.PageIndex = -1;
            this.menuBtnF2.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(48)))), ((int)(((byte)(60)))));
            this.menuBtnF2.SelectedImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF2.SelectedImage")));
            this.menuBtnF2.ShowName = false;
            this.menuBtnF2.Size = new System.Drawing.Size(80, 80);
            this.menuBtnF2.TabIndex = 6;
            this.menuBtnF2.ButtonClick += new System.EventHandler(this.button_Click);
            // 
            // menuBtnF3
            // 
            this.menuBtnF3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF3.ButtonName = null;
            this.menuBtnF3.ButtonSelected = false;
            this.menuBtnF3.IconLocation = new System.Drawing.Point(17, 24);
            this.menuBtnF3.IconSize = new System.Drawing.Size(46, 32);
            this.menuBtnF3.Location = new System.Drawing.Point(0, 160);
            this.menuBtnF3.Name = "menuBtnF3";
            this.menuBtnF3.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF3.NormalImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF3.NormalImage")));
            this.menuBtnF3.PageIndex = -1;
            this.menuBtnF3.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(48)))), ((int)(((byte)(60)))));
            this.menuBtnF3.SelectedImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF3.SelectedImage")));
            this.menuBtnF3.ShowName = false;
            this.menuBtnF3.Size = new System.Drawing.Size(80, 80);
            this.menuBtnF3.TabIndex = 6;
            this.menuBtnF3.ButtonClick += new System.EventHandler(this.button_Click);
            // 
            // menuBtnF4
            // 
            this.menuBtnF4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF4.ButtonName = null;
            this.menuBtnF4.ButtonSelected = false;
            this.menuBtnF4.IconLocation = new System.Drawing.Point(17, 24);
            this.menuBtnF4.IconSize = new System.Drawing.Size(46, 32);
            this.menuBtnF4.Location = new System.Drawing.Point(0, 240);
            this.menuBtnF4.Name = "menuBtnF4";
            this.menuBtnF4.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF4.NormalImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF4.NormalImage")));
            this.menuBtnF4.PageIndex = -1;
            this.menuBtnF4.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(48)))), ((int)(((byte)(60)))));
            this.menuBtnF4.SelectedImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF4.SelectedImage")));
            this.menuBtnF4.ShowName = false;
            this.menuBtnF4.Size = new System.Drawing.Size(80, 80);
            this.menuBtnF4.TabIndex = 6;
            this.menuBtnF4.ButtonClick += new System.EventHandler(this.button_Click);
            // 
            // menuBtnF5
            // 
            this.menuBtnF5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF5.ButtonName = null;
            this.menuBtnF5.ButtonSelected = false;
            this.menuBtnF5.IconLocation = new System.Drawing.Point(17, 24);
            this.menuBtnF5.IconSize = new System.Drawing.Size(46, 32);
            this.menuBtnF5.Location = new System.Drawing.Point(0, 320);
            this.menuBtnF5.Name = "menuBtnF5";
            this.menuBtnF5.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF5.NormalImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF5.NormalImage")));
            this.menuBtnF5.PageIndex = -1;
            this.menuBtnF5.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(48)))), ((int)(((byte)(60)))));
            this.menuBtnF5.SelectedImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF5.SelectedImage")));
            this.menuBtnF5.ShowName = false;
            this.menuBtnF5.Size = new System.Drawing.Size(80, 80);
            this.menuBtnF5.TabIndex = 6;
            this.menuBtnF5.ButtonClick += new System.EventHandler(this.button_Click);
            // 
            // menuBtnF1
            // 
            this.menuBtnF1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF1.ButtonName = null;
            this.menuBtnF1.ButtonSelected = false;
            this.menuBtnF1.IconLocation = new System.Drawing.Point(17, 24);
            this.menuBtnF1.IconSize = new System.Drawing.Size(46, 32);
            this.menuBtnF1.Location = new System.Drawing.Point(0, 0);
            this.menuBtnF1.Name = "menuBtnF1";
            this.menuBtnF1.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.menuBtnF1.NormalImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF1.NormalImage")));
            this.menuBtnF1.PageIndex = -1;
            this.menuBtnF1.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(48)))), ((int)(((byte)(60)))));
            this.menuBtnF1.SelectedImage = ((System.Drawing.Image)(resources.GetObject("menuBtnF1.SelectedImage")));
            this.menuBtnF1.ShowName = false;
            this.menuBtnF1.Size = new System.Drawing.Size(80, 80);
            this.menuBtnF1.TabIndex = 6;
            this.menuBtnF1.ButtonClick += new System.EventHandler(this.button_Click);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.DimGray;
            this.label8.Location = new System.Drawing.Point(86, 61);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(594, 1);
            this.label8.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.DimGray;
            this.label9.Location = new System.Drawing.Point(86, 172);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(594, 1);
            this.label9.TabIndex = 7;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.DimGray;
            this.label10.Location = new System.Drawing.Point(86, 278);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(594, 1);
            this.label10.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.DimGray;
            this.label11.Location = new System.Drawing.Point(86, 343);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(594, 1);
            this.label11.TabIndex = 7;
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.LightGray;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Font = new System.Drawing.Font("Calibri", 12F);
            this.buttonSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSave.Location = new System.Drawing.Point(551, 353);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(120, 36);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(35)))), ((int)(((byte)(45)))));
            this.ClientSize = new System.Drawing.Size(684, 401);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonChangeKey_);
            this.Controls.Add(this.buttonClearText_);
            this.Controls.Add(this.buttonOpenFile_);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.buttonClearProgram_);
            this.Controls.Add(this.buttonClearKey_);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.menuBtnF1);
            this.Controls.Add(this.menuBtnF5);
            this.Controls.Add(this.menuBtnF4);
            this.Controls.Add(this.menuBtnF3);
            this.Controls.Add(this.menuBtnF2);
            this.Controls.Add(this.buttonSave_);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(690, 430);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 430);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hot Key Mode Setting";
            this.VisibleChanged += new System.EventHandler(this.Form1_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonChangeKey_)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClearKey_)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOpenFile_)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClearProgram_)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClearText_)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonF1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave_)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonVK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonCamera;
        private System.Windows.Forms.RadioButton radioButtonText;
        private System.Windows.Forms.RadioButton radioButtonProgram;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private MD_CustomizedComponent.ReadOnlyTextBox textBoxNewKey;
        private MD_CustomizedComponent.ReadOnlyTextBox textBoxCurrentKey;
        private MD_CustomizedComponent.CustomizedButton buttonClearKey_;
        private MD_CustomizedComponent.CustomizedButton buttonChangeKey_;
        private System.Windows.Forms.Panel panel3;
        private MD_CustomizedComponent.CustomizedButton buttonOpenFile_;
        private MD_CustomizedComponent.CustomizedButton buttonClearProgram_;
        private MD_CustomizedComponent.ReadOnlyTextBox textBoxExecuteProgram;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel4;
        private MD_CustomizedComponent.CustomizedButton buttonClearText_;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel5;
        private MD_CustomizedComponent.CustomizedButton buttonF5;
        private MD_CustomizedComponent.CustomizedButton buttonF4;
        private MD_CustomizedComponent.CustomizedButton buttonF3;
        private MD_CustomizedComponent.CustomizedButton buttonF2;
        private MD_CustomizedComponent.CustomizedButton buttonF1;
        private System.Windows.Forms.Label label7;
        private MD_CustomizedComponent.CustomizedButton buttonSave_;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox textBoxParameter;
        private System.Windows.Forms.TextBox textBoxHotKeyText;
        private AdvMenuButton.MenuButton menuBtnF2;
        private AdvMenuButton.MenuButton menuBtnF3;
        private AdvMenuButton.MenuButton menuBtnF4;
        private AdvMenuButton.MenuButton menuBtnF5;
        private AdvMenuButton.MenuButton menuBtnF1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button buttonChangeKey;
        private System.Windows.Forms.Button buttonClearKey;
        private System.Windows.Forms.Button buttonClearProgram;
        private System.Windows.Forms.Button buttonClearText;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonOpenFile;
    }
}
