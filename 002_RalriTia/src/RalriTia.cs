/*
 * Drives one DirectShow camera through AForge. Frames from the camera's event are cloned into a
 * display queue and, while recording, a timestamped copy goes into a record queue. A display
 * thread drains the first queue, rotates each frame by mOrientation and hands it to the PictureBox
 * on the UI thread. A record thread drains the second queue into AVI files split by time.
 * Snapshots come from the device's own snapshot stream or from the picture on screen, get the time
 * drawn on them, and are saved in the format set in Global.
 */
using AForge.Video;
using AForge.Video.DirectShow;
using AForge.Video.FFMPEG;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace RalriTia
{
	internal class RalriTia
	{
		private void WriteDebug(string str)
		{
		}

		/// <summary>
		/// Filled by cam_NewFrame and emptied by DoDisplay, which disposes each bitmap it takes.
		/// </summary>
		private ConcurrentQueue<Bitmap> mDisplayFrames = new ConcurrentQueue<Bitmap>();

		/// <summary>
		/// Timestamped frames are queued only while mIsRecording is set, and DoRecord writes them.
		/// </summary>
		private ConcurrentQueue<Bitmap> mRecordFrames = new ConcurrentQueue<Bitmap>();

		private PictureBox mDisplay;

		private string mName;

		private VideoCaptureDevice mCamera;

		private VideoCapabilities[] mVideoCapabilities;

		private VideoCapabilities[] mSnapshotCapabilities;

		public string mRecordingPath = "recording";

		private bool mIsResolutionSet = false;

		/// <summary>
		/// Frame size comes from the first delivered frame, and DoRecord uses it as the video file
		/// size.
		/// </summary>
		private int mWidth;

		private int mHeight;

		private bool mIsDisplay = false;

		private bool mIsRecording = false;

		private Thread mRecordThread;

		/// <summary>
		/// Counts paints, so DrawMessage can make the recording marker blink.
		/// </summary>
		private int mShowRecordMarkerCount = 0;

		/// <summary>
		/// Selects the turn DoDisplay applies; values other than 2, 3 and 4 leave frames unrotated.
		/// </summary>
		public uint mOrientation;

		private Form1 mForm1;

		/// <summary>
		/// Swaps the 90 and 270 degree turns used for orientations 2 and 4.
		/// </summary>
		public bool mFrontCam;

		/// <summary>
		/// Holds the latest rotated frame, passed from DoDisplay to actualizar on the UI thread.
		/// </summary>
		private Bitmap imagen;

		public delegate void delegado();

		public RalriTia(Form1 form1, PictureBox pictureBox, string monikerString, string cameraName)
		{
			this.mForm1 = form1;
			this.mName = cameraName;
			this.mDisplay = pictureBox;
			this.mDisplay.Paint += this.DrawMessage;
			this.mCamera = new VideoCaptureDevice(monikerString);
			// Frames then arrive through cam_NewFrame on the camera's own thread once Start is
			// called.
			this.mCamera.NewFrame += this.cam_NewFrame;
			this.mVideoCapabilities = this.mCamera.VideoCapabilities;
			// If several capabilities are 640 pixels wide, the last one listed wins; if none is,
			// the device keeps its default resolution.
			foreach (VideoCapabilities videoCapabilities in this.mVideoCapabilities)
			{
				if (videoCapabilities.FrameSize.Width == 640)
				{
					this.mCamera.VideoResolution = videoCapabilities;
				}
			}
			// Snapshots are turned on, at the first listed resolution, only when the device
			// reports snapshot capabilities. Otherwise mSnapshotCapabilities stays null and
			// Snapshot() copies the screen instead.
			if (this.mCamera.SnapshotCapabilities.Length > 0)
			{
				this.mSnapshotCapabilities = this.mCamera.SnapshotCapabilities;
				this.mCamera.ProvideSnapshots = true;
				this.mCamera.SnapshotResolution = this.mSnapshotCapabilities[0];
				this.mCamera.SnapshotFrame += this.videoDevice_SnapshotFrame;
			}
		}

		public void StartCapture()
		{
			this.mCamera.Start();
			// While the flag is set, another StartCapture call does not start a second display
			// thread.
			if (!this.mIsDisplay)
			{
				this.mIsDisplay = true;
				Thread thread = new Thread(new ThreadStart(this.DoDisplay));
				thread.Start();
			}
		}

		public void StopCapture()
		{
			this.mIsDisplay = false;
			if (this.mIsRecording)
			{
				this.StopRecording();
			}
			// SignalToStop and WaitForStop let the capture thread finish before this returns.
			if (this.mCamera.IsRunning)
			{
				this.mCamera.SignalToStop();
				this.mCamera.WaitForStop();
				this.mCamera.Stop();
			}
		}

		private void DrawMessage(object sender, PaintEventArgs e)
		{
			try
			{
				using (Font font = new Font("Tahoma", 10f, FontStyle.Bold))
				{
					// Puts the clock 200 pixels in from the right and 30 up from the bottom, the
					// same spot used on recorded frames and snapshots.
					int x = this.mDisplay.Width - 200;
					int y = this.mDisplay.Height - 30;
					e.Graphics.DrawString(DateTime.Now.ToString(), font, Brushes.Green, new Point(x, y));
					if (this.mIsRecording)
					{
						// Makes the marker blink. Counts 11 to 20 draw it, and at 20 the count
						// resets to 0 and the increment makes it 1. After the first cycle, ten
						// paints without the marker alternate with ten paints with it.
						if (this.mShowRecordMarkerCount > 10)
						{
							e.Graphics.DrawString("[RECORDING]", font, Brushes.Red, new Point(2, 14));
							if (this.mShowRecordMarkerCount == 20)
							{
								this.mShowRecordMarkerCount = 0;
							}
						}
						this.mShowRecordMarkerCount++;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public void actualizar()
		{
			// The picture it replaces is let go, once no longer shown.
			Bitmap bitmap = this.imagen;
			Image image = this.mDisplay.Image;
			this.mDisplay.Image = bitmap;
			if (image != null && image != bitmap)
			{
				image.Dispose();
			}
		}

		private void DoDisplay()
		{
			try
			{
				do
				{
					if (this.mDisplayFrames.Count > 0)
					{
						Bitmap bitmap;
						this.mDisplayFrames.TryDequeue(out bitmap);
						// The rotation happens in place, so only the displayed image turns; the
						// recorded copy was cloned earlier in cam_NewFrame and stays unrotated.
						switch (this.mOrientation)
						{
						case 2:
							if (this.mFrontCam)
							{
								bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
							}
							else
							{
								bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
							}
							break;
						case 3:
							bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
							break;
						case 4:
							if (this.mFrontCam)
							{
								bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
							}
							else
							{
								bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
							}
							break;
						}
						// The clone goes to the UI thread and the dequeued bitmap is freed here;
						// actualizar then swaps the clone into the PictureBox asynchronously.
						this.imagen = (Bitmap)bitmap.Clone();
						bitmap.Dispose();
						this.mDisplay.BeginInvoke(new RalriTia.delegado(this.actualizar));
					}
					else
					{
						// While the queue is empty, it checks again every millisecond until
						// mIsDisplay is cleared.
						Thread.Sleep(1);
					}
				}
				while (this.mIsDisplay);
			}
			catch (Exception)
			{
			}
		}

		private void cam_NewFrame(object sender, NewFrameEventArgs eventArgs)
		{
			try
			{
				// Each event works on its own clone, so the queued bitmaps do not depend on the
				// event's frame.
				Bitmap bitmap = (Bitmap)eventArgs.Frame.Clone();
				// Only the first frame sets the size, and later resolution changes leave it as it
				// is.
				if (!this.mIsResolutionSet)
				{
					this.mWidth = bitmap.Width;
					this.mHeight = bitmap.Height;
					this.mIsResolutionSet = true;
				}
				if (this.mIsRecording)
				{
					int x = bitmap.Width - 200;
					int y = bitmap.Height - 30;
					// The recording needs its own copy because DoDisplay rotates and disposes the
					// display bitmap; only this copy gets the timestamp.
					Bitmap bitmap2 = (Bitmap)bitmap.Clone();
					using (Graphics graphics = Graphics.FromImage(bitmap2))
					using (Font font = new Font("Tahoma", 10f, FontStyle.Bold))
					{
						graphics.DrawString(DateTime.Now.ToString(), font, Brushes.Green, new Point(x, y));
					}
					this.mRecordFrames.Enqueue(bitmap2);
				}
				this.mDisplayFrames.Enqueue(bitmap);
			}
			catch (Exception)
			{
			}
			GC.Collect();
		}

		private void DoRecord()
		{
			VideoFileWriter videoFileWriter = null;
			try
			{
				DateTime dateTime = DateTime.MinValue;
				do
				{
					if (this.mRecordFrames.Count > 0)
					{
						// Because dateTime starts at DateTime.MinValue, the first frame always
						// opens a file. After that, a new file starts once more than
						// mVideoSplitTime + 1 minutes have passed; for example, with a split time
						// of 10, after more than 11 minutes.
						if ((DateTime.Now - dateTime).TotalMinutes > Global.mVideoSplitTime + 1)
						{
							if (videoFileWriter != null)
							{
								videoFileWriter.Close();
								videoFileWriter.Dispose();
							}
							videoFileWriter = new VideoFileWriter();
							videoFileWriter.Open(Global.mVideoPath + Global.mVideoName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".avi", this.mWidth, this.mHeight, (this.mCamera.VideoResolution != null) ? this.mCamera.VideoResolution.AverageFrameRate : 12);
							// Files are written at the camera's frame rate (12 frames per second when
							// it has none set) and named path, name, "_" and a second-precision
							// timestamp.
							dateTime = DateTime.Now;
						}
						Bitmap bitmap;
						this.mRecordFrames.TryDequeue(out bitmap);
						videoFileWriter.WriteVideoFrame(bitmap);
						Thread.Sleep(1);
					}
					else
					{
						// An empty queue is checked again after a second, and frames queued in the
						// meantime are written one after another.
						Thread.Sleep(1000);
					}
				}
				while (this.mIsRecording);
			}
			catch (Exception ex)
			{
				// A failed open or write ends the recording as the Record button would, and says why.
				if (this.mIsRecording)
				{
					this.mIsRecording = false;
					this.mForm1.BeginInvoke(new Action(() =>
					{
						this.mForm1.pictureBox_Record_Click(this, EventArgs.Empty);
						MessageBox.Show(ex.Message);
					}));
				}
			}
			try
			{
				// The last file is closed once the loop sees the flag cleared, or has failed.
				if (videoFileWriter != null)
				{
					videoFileWriter.Close();
					videoFileWriter.Dispose();
				}
			}
			catch (Exception)
			{
			}
		}

		public void StartRecording()
		{
			if (!this.mIsRecording)
			{
				// The last recording's thread ends first, and the frames it left are dropped, so
				// one writer takes the queue and the new file starts with new frames.
				if (this.mRecordThread != null)
				{
					this.mRecordThread.Join();
				}
				Bitmap stale;
				while (this.mRecordFrames.TryDequeue(out stale))
				{
					stale.Dispose();
				}
				this.mIsRecording = true;
				this.mRecordThread = new Thread(new ThreadStart(this.DoRecord));
				this.mRecordThread.Start();
			}
		}

		public void StopRecording()
		{
			// Only clears the flag. Frames still queued when DoRecord exits are not written;
			// the next StartRecording drops them.
			this.mIsRecording = false;
		}

		public VideoCapabilities[] GetVideoCapabilities()
		{
			return this.mVideoCapabilities;
		}

		/// <summary>
		/// index is a position in the array GetVideoCapabilities returns.
		/// </summary>
		public void SetVideoCapability(int index)
		{
			this.mCamera.VideoResolution = this.mVideoCapabilities[index];
		}

		public VideoCapabilities[] GetSnapshotCapabilities()
		{
			return this.mSnapshotCapabilities;
		}

		public void SetSnapshotCapability(int index)
		{
			// An out-of-range index, or a device without snapshot support, leaves the snapshot
			// resolution unchanged.
			if (this.mSnapshotCapabilities != null && this.mSnapshotCapabilities.Length > index)
			{
				this.mCamera.SnapshotResolution = this.mSnapshotCapabilities[index];
			}
		}

		public int GetSnapshotCapabilitiesCount()
		{
			// Reads the device directly instead of the cached array, so a device without snapshot
			// support gives 0.
			return this.mCamera.SnapshotCapabilities.Length;
		}

		private void videoDevice_SnapshotFrame(object sender, NewFrameEventArgs eventArgs)
		{
			// Handles the device's snapshot event, which SimulateTrigger causes. It stamps the
			// time in the same place as on recorded frames and passes the bitmap on to be saved.
			Bitmap bitmap = (Bitmap)eventArgs.Frame.Clone();
			int x = bitmap.Width - 200;
			int y = bitmap.Height - 30;
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (Font font = new Font("Tahoma", 10f, FontStyle.Bold))
			{
				graphics.DrawString(DateTime.Now.ToString(), font, Brushes.Green, new Point(x, y));
			}
			this.Snapshot(bitmap);
		}

		public void Snapshot()
		{
			try
			{
				// With device snapshots, the image arrives later through
				// videoDevice_SnapshotFrame; otherwise the picture now on screen, already rotated,
				// is copied.
				if (this.mCamera != null && this.mCamera.ProvideSnapshots)
				{
					this.mCamera.SimulateTrigger();
				}
				else
				{
					Bitmap bitmap = (Bitmap)this.mDisplay.Image.Clone();
					int x = bitmap.Width - 200;
					int y = bitmap.Height - 30;
					using (Graphics graphics = Graphics.FromImage(bitmap))
					using (Font font = new Font("Tahoma", 10f, FontStyle.Bold))
					{
						graphics.DrawString(DateTime.Now.ToString(), font, Brushes.Green, new Point(x, y));
					}
					this.Snapshot(bitmap);
				}
			}
			catch (Exception ex)
			{
				// Any failure here, such as no image on screen yet, is shown in a message box.
				MessageBox.Show(ex.ToString());
			}
		}

		private void Snapshot(Bitmap bitmap)
		{
			// mSnapshotType 0 saves BMP, 1 saves JPEG and any other value saves PNG. The form's
			// LoadSnapshotImage is then called.
			if (Global.mSnapshotType == 0)
			{
				this.SnapshotBMP(bitmap);
			}
			else if (Global.mSnapshotType == 1)
			{
				this.SnapshotJPEG(bitmap);
			}
			else
			{
				this.SnapshotPNG(bitmap);
			}
			this.mForm1.LoadSnapshotImage();
		}

		private void SnapshotBMP(Bitmap bitmap)
		{
			try
			{
				// Names are path, name, "_" and a timestamp to the second, so two snapshots of one
				// format taken within the same second get the same file name.
				bitmap.Save(Global.mSnapshotPath + Global.mSnapshotName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bmp", ImageFormat.Bmp);
			}
			catch (Exception)
			{
			}
		}

		private void SnapshotJPEG(Bitmap bitmap)
		{
			try
			{
				ImageCodecInfo encoderInfo = RalriTia.GetEncoderInfo("image/jpeg");
				Encoder quality = Encoder.Quality;
				EncoderParameters encoderParameters = new EncoderParameters(1);
				// mSnapshotQuality 0 maps to JPEG quality 25, 1 to 50, and any other value to 75.
				if (Global.mSnapshotQuality == 0)
				{
					EncoderParameter encoderParameter = new EncoderParameter(quality, 25L);
					encoderParameters.Param[0] = encoderParameter;
					bitmap.Save(Global.mSnapshotPath + Global.mSnapshotName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg", encoderInfo, encoderParameters);
					encoderParameter.Dispose();
				}
				else if (Global.mSnapshotQuality == 1)
				{
					EncoderParameter encoderParameter = new EncoderParameter(quality, 50L);
					encoderParameters.Param[0] = encoderParameter;
					bitmap.Save(Global.mSnapshotPath + Global.mSnapshotName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg", encoderInfo, encoderParameters);
					encoderParameter.Dispose();
				}
				else
				{
					EncoderParameter encoderParameter = new EncoderParameter(quality, 75L);
					encoderParameters.Param[0] = encoderParameter;
					bitmap.Save(Global.mSnapshotPath + Global.mSnapshotName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg", encoderInfo, encoderParameters);
					encoderParameter.Dispose();
				}
			}
			catch
			{
			}
		}

		private void SnapshotPNG(Bitmap bitmap)
		{
			// Unlike the BMP and JPEG savers, this one catches nothing, so a failed save reaches
			// the caller; through Snapshot() it ends in a message box.
			bitmap.Save(Global.mSnapshotPath + Global.mSnapshotName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png", ImageFormat.Png);
		}

		private static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			// Returns the first installed encoder whose MIME type matches exactly, or null when
			// none does.
			foreach (ImageCodecInfo imageCodecInfo in ImageCodecInfo.GetImageEncoders())
			{
				if (imageCodecInfo.MimeType == mimeType)
				{
					return imageCodecInfo;
				}
			}
			return null;
		}
	}
}
