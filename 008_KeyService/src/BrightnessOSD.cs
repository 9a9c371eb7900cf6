/*
 * Shows a borderless brightness bar and hides it on its own about half a second after the last
 * update. SetBrightness sets the bar, shows the form and rearms a countdown under a shared lock. A
 * worker thread started in the constructor ticks that countdown every 10 ms and, when it reaches
 * zero, sends a hide back to the form's thread through ShowForm. Closing the form sets the stop
 * flag and ends the worker.
 */
using AdvColorBar;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Key_Service
{
    public class BrightnessOSD : Form
    {
        private bool mbStopThread = false;
        private readonly object mLock = new object();
        bool mbUpdateThread = false;
        int mCountDown = 0;
        int lastBrightnee = int.MaxValue;
        System.Threading.Thread mUpdateThread;

        public BrightnessOSD()
        {
            InitializeComponent();
            mUpdateThread = new System.Threading.Thread(UpdateInformation);
            mbStopThread = false;
            mUpdateThread.Start();
        }

        /// <summary>
        /// Each call resets the countdown to 50 ticks rather than adding to it, so repeated presses
        /// keep the bar up: with 10 ms sleeps it hides roughly 500 ms after the last call. It sets
        /// the bar and calls Show directly, so it must run on the thread that created the form.
        /// </summary>
        public void SetBrightness(int value)
        {
            advColorBar1.Value = value;
            Show();
            lock (mLock)
            {
                mCountDown = 50;
                mbUpdateThread = true;
            }
        }

        private void UpdateInformation()
        {
            while (!mbStopThread)
            {
                // The count and the flag change under the lock that SetBrightness takes, so a new
                // count is not lost to a tick; the hide itself runs outside it.
                bool bHide = false;
                lock (mLock)
                {
                    if (mbUpdateThread)
                    {
                        mCountDown--;
                        if (mCountDown == 0)
                        {
                            bHide = true;
                            mbUpdateThread = false;
                        }
                    }
                }
                if (bHide)
                    ShowForm(false);
                System.Threading.Thread.Sleep(10);
            }
        }

        private void ShowForm(bool bShow)
        {
            if (this.InvokeRequired)
            {
                // Hide must run on the form's thread; Invoke re-enters this method there and
                // blocks the worker until it returns.
                this.Invoke(new Action<bool>(ShowForm), new object[] { bShow });
                return;
            }
            else
            {
                if (bShow)
                {
                    this.Show();
                }
                else if (!mbUpdateThread)
                {
                    // A show that came after the worker asked for this hide keeps the window up.
                    this.Hide();
                }
            }
        }

        private void BrightnessOSD_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag ends the loop on its next check, and Join waits until the worker is gone
            // before the close goes on.
            mbStopThread = true;
            if (mUpdateThread != null)
            {
                mUpdateThread.Abort();
                mUpdateThread.Join();
                mUpdateThread = null;
            }
        }

        private AdvColorBar.AdvColorBar advColorBar1;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Timer timer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a vertical bar from 1 to 8, starting at 8, with a 22-pixel icon above it and one
        /// below, on a borderless 150×400 form that is centred and kept out of the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.advColorBar1 = new AdvColorBar.AdvColorBar();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // advColorBar1
            // 
            this.advColorBar1.BackColor = System.Drawing.Color.Transparent;
            this.advColorBar1.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(81)))), ((int)(((byte)(169)))));
            this.advColorBar1.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(81)))), ((int)(((byte)(169)))));
            this.advColorBar1.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.advColorBar1.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.advColorBar1.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.advColorBar1.LargeChange = ((uint)(1u));
            this.advColorBar1.Location = new System.Drawing.Point(59, 39);
            this.advColorBar1.Maximum = 8;
            this.advColorBar1.Minimum = 1;
            this.advColorBar1.Name = "advColorBar1";
            this.advColorBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.advColorBar1.Size = new System.Drawing.Size(22, 300);
            this.advColorBar1.SmallChange = ((uint)(1u));
            this.advColorBar1.TabIndex = 0;
            this.advColorBar1.Text = "advColorBar1";
            this.advColorBar1.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.advColorBar1.Value = 8;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Key_Service.Properties.Resources.Brightnesdark;
            this.pictureBox2.Location = new System.Drawing.Point(59, 345);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(22, 22);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Key_Service.Properties.Resources.Brightneslight;
            this.pictureBox1.Location = new System.Drawing.Point(59, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(22, 22);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            // 
            // BrightnessOSD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(27)))), ((int)(((byte)(33)))));
            this.ClientSize = new System.Drawing.Size(150, 400);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.advColorBar1);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "BrightnessOSD";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VolumeOSD";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrightnessOSD_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
