/*
 * Displays a borderless volume bar that hides itself about half a second after the last SetVolume
 * call. SetVolume sets the bar, shows the form and rearms a 50-tick countdown under mLock. The
 * background worker started in the constructor counts it down every 10 ms and sends the hide onto
 * the form's thread through ShowForm. FormClosing, FormClosed and Dispose all raise mbStopThread
 * so the worker loop ends.
 */
using AdvColorBar;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Key_Service
{
    public class VolumeOSD : Form
    {
        public VolumeOSD()
        {
            InitializeComponent();
            mUpdateThread = new System.Threading.Thread(UpdateInformation);
            // A background thread does not hold the process open if the form is never closed.
            mUpdateThread.IsBackground = true;
            mbStopThread = false;
            mUpdateThread.Start();
        }

        private void VolumeOSD_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Must run on the form's thread since it sets the bar and calls Show directly; a call
        /// during a countdown restarts it at 50 rather than adding to it.
        /// </summary>
        public void SetVolume(int volume)
        {
            advColorBar1.Value = volume;
            Show();
            lock (mLock)
            {
                mCountDown = 50;
                mbUpdateThread = true;
            }
        }

        private void VolumeOSD_FormClosing(object sender, FormClosingEventArgs e)
        {
            mbStopThread = true;
            if (mUpdateThread != null)
            {
                mUpdateThread.Abort();
                mUpdateThread.Join();
                mUpdateThread = null;
            }
        }

        /// <summary>
        /// When FormClosing has already run, mUpdateThread is null and this handler does nothing
        /// more than set the flag again.
        /// </summary>
        private void VolumeOSD_FormClosed(object sender, FormClosedEventArgs e)
        {
            mbStopThread = true;
            if (mUpdateThread != null)
            {
                mUpdateThread.Abort();
                mUpdateThread.Join();
                mUpdateThread = null;
            }
        }

        private bool mbStopThread = false;
        private readonly object mLock = new object();
        bool mbUpdateThread = false;
        int mCountDown = 0;

        /// <summary>
        /// Example: SetVolume sets 50; after 50 passes of about 10 ms each the count reaches 0, the
        /// flag clears and the hide runs, and later passes only sleep until the next SetVolume.
        /// </summary>
        private void UpdateInformation()
        {
            while (!mbStopThread)
            {
                // The count and the flag change under the lock that SetVolume takes, so a new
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
                // Invoke runs this method again on the form's thread and waits for it, because
                // Hide must not be called from the worker.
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

        protected override void Dispose(bool disposing)
        {
            // A form disposed without closing stops its thread too.
            mbStopThread = true;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a vertical bar with maximum 10, starting at 10, between two 46×30 stretched icons
        /// on a borderless 150×400 form that is centred and kept out of the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.advColorBar1 = new AdvColorBar.AdvColorBar();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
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
            this.advColorBar1.Maximum = 10;
            this.advColorBar1.Name = "advColorBar1";
            this.advColorBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.advColorBar1.Size = new System.Drawing.Size(22, 300);
            this.advColorBar1.SmallChange = ((uint)(1u));
            this.advColorBar1.TabIndex = 0;
            this.advColorBar1.Text = "advColorBar1";
            this.advColorBar1.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.advColorBar1.Value = 10;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Key_Service.Properties.Resources.Volume_down;
            this.pictureBox2.Location = new System.Drawing.Point(47, 345);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(46, 30);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Key_Service.Properties.Resources.Volume_up;
            this.pictureBox1.Location = new System.Drawing.Point(47, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 30);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // VolumeOSD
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
            this.Name = "VolumeOSD";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VolumeOSD";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VolumeOSD_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VolumeOSD_FormClosed);
            this.Load += new System.EventHandler(this.VolumeOSD_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private AdvColorBar.AdvColorBar advColorBar1;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        System.Threading.Thread mUpdateThread;
    }
}
