// Stand-in for the AForge.NET video libraries (AForge.Video, AForge.Video.DirectShow and
// AForge.Video.FFMPEG). The cameras are listed in STUBS_STATE/cameras, a line each:
// "name|moniker|video sizes|snapshot sizes" (sizes like "640x480,1280x720"). A started device
// raises NewFrame about 12 times a second with a generated picture of the chosen size that
// changes from frame to frame; SimulateTrigger raises SnapshotFrame at the snapshot size.
// VideoFileWriter hands the frames to Debian's ffmpeg, which writes the AVI file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Stubs;

namespace AForge.Video
{
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame) { Frame = frame; }
        public Bitmap Frame { get; private set; }
    }

    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}

namespace AForge.Video.DirectShow
{
    using AForge.Video;

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        internal FilterInfo(string name, string moniker) { Name = name; MonikerString = moniker; }
        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    public class FilterInfoCollection : IEnumerable
    {
        readonly List<FilterInfo> items;

        /// <summary>
        /// category is ignored here: every camera line in the state file is listed whatever Guid is
        /// passed, where AForge lists only devices of that DirectShow category.
        /// </summary>
        public FilterInfoCollection(Guid category)
        {
            items = Cameras().Select(f => new FilterInfo(f[0], f[1])).ToList();
        }

        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        internal static IEnumerable<string[]> Cameras()
        {
            return StubState.Lines("cameras").Where(l => l.Trim() != "").Select(l => l.Split('|'))
                .Where(f => f.Length >= 2).Select(f => f.Concat(new[] { "", "" }).Take(4).ToArray());
        }
    }

    public class VideoCapabilities
    {
        internal VideoCapabilities(Size size) { FrameSize = size; }
        /// <summary>The time between two frames of a started device, in milliseconds.</summary>
        internal const int FrameInterval = 83;
        public Size FrameSize { get; private set; }
        /// <summary>
        /// Fixed at 12 (1000 / 83 in integer division) for every size, to match the worker's sleep
        /// between frames; AForge reports the rate the device gives for that mode.
        /// </summary>
        public int AverageFrameRate { get { return 1000 / FrameInterval; } }
    }

    public class VideoCaptureDevice
    {
        readonly VideoCapabilities[] video, snapshot;
        Thread worker;
        volatile bool stop;
        volatile bool trigger;
        int frameNumber;

        public VideoCaptureDevice(string moniker)
        {
            string[] camera = FilterInfoCollection.Cameras().FirstOrDefault(f => f[1] == moniker) ?? new[] { "", moniker, "", "" };
            video = Sizes(camera[2]);
            snapshot = Sizes(camera[3]);
            VideoResolution = video.FirstOrDefault();
            SnapshotResolution = snapshot.FirstOrDefault();
        }

        static VideoCapabilities[] Sizes(string list)
        {
            return list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim().Split('x')).Where(p => p.Length == 2)
                .Select(p => new VideoCapabilities(new Size(int.Parse(p[0]), int.Parse(p[1])))).ToArray();
        }

        public event NewFrameEventHandler NewFrame;
        public event NewFrameEventHandler SnapshotFrame;

        public VideoCapabilities[] VideoCapabilities { get { return video; } }
        public VideoCapabilities[] SnapshotCapabilities { get { return snapshot; } }
        public VideoCapabilities VideoResolution { get; set; }
        public VideoCapabilities SnapshotResolution { get; set; }
        public bool ProvideSnapshots { get; set; }
        public bool IsRunning { get { return worker != null && worker.IsAlive; } }

        public void Start()
        {
            if (IsRunning) return;
            stop = false;
            worker = new Thread(Run) { IsBackground = true };
            worker.Start();
        }

        public void SignalToStop() { stop = true; }

        public void WaitForStop()
        {
            if (worker != null) worker.Join();
        }

        public void Stop()
        {
            stop = true;
            WaitForStop();
            worker = null;
        }

        public void SimulateTrigger() { trigger = true; }

        void Run()
        {
            while (!stop)
            {
                Size size = VideoResolution != null ? VideoResolution.FrameSize : new Size(640, 480);
                Raise(NewFrame, size);
                if (trigger)
                {
                    trigger = false;
                    if (ProvideSnapshots && SnapshotResolution != null)
                        Raise(SnapshotFrame, SnapshotResolution.FrameSize);
                }
                frameNumber++;
                Thread.Sleep(AForge.Video.DirectShow.VideoCapabilities.FrameInterval);
            }
        }

        /// <summary>A picture that changes with every frame: a moving bar over a shifting colour.</summary>
        void Raise(NewFrameEventHandler handler, Size size)
        {
            if (handler == null) return;
            using (Bitmap frame = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(Color.FromArgb(40, (frameNumber * 7) % 256, 120));
                    int x = (frameNumber * 16) % Math.Max(1, size.Width);
                    g.FillRectangle(Brushes.White, x, 0, Math.Max(1, size.Width / 10), size.Height);
                }
                handler(this, new NewFrameEventArgs(frame));
            }
        }
    }
}

namespace AForge.Video.FFMPEG
{
    public class VideoFileWriter : IDisposable
    {
        Process ffmpeg;
        int width, height;

        public void Open(string fileName, int width, int height, int frameRate)
        {
            // AForge's Open throws ArgumentException for an odd width or height, but this stub
            // passes any size on to ffmpeg.
            this.width = width;
            this.height = height;
            var info = new ProcessStartInfo("ffmpeg", string.Format(
                "-loglevel error -y -f rawvideo -pix_fmt bgr24 -s {0}x{1} -r {2} -i - -c:v mpeg4 \"{3}\"",
                width, height, frameRate, fileName))
            { UseShellExecute = false, RedirectStandardInput = true };
            ffmpeg = Process.Start(info);
        }

        public void WriteVideoFrame(Bitmap frame)
        {
            // The frame is rescaled to the size given to Open, whereas AForge throws
            // ArgumentException when the bitmap's size differs from it.
            using (Bitmap sized = new Bitmap(frame, width, height))
            {
                BitmapData data = sized.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                byte[] row = new byte[width * 3];
                Stream input = ffmpeg.StandardInput.BaseStream;
                for (int y = 0; y < height; y++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                    input.Write(row, 0, row.Length);
                }
                sized.UnlockBits(data);
            }
        }

        public void Close()
        {
            if (ffmpeg == null) return;
            ffmpeg.StandardInput.Close();
            ffmpeg.WaitForExit();
            ffmpeg = null;
        }

        public void Dispose() { Close(); }
    }
}
