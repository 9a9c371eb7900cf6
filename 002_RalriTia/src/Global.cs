using System.IO;
using System.Windows.Forms;
using Key_Service;

namespace RalriTia
{
    /// <summary>
    /// The camera program's settings: the device type, the snapshot format, quality and
    /// resolution, and the snapshot and video folders under the exe's folder (made when missing).
    /// </summary>
    internal static class Global
    {
        public static DeviceType mDeviceType = DeviceType.UNKNOWN;

        public static string mSnapshotPath = Folder("Snapshot");
        public static string mSnapshotName = "Snapshot";
        /// <summary>0 BMP, 1 JPEG, 2 PNG.</summary>
        public static int mSnapshotType = 1;
        /// <summary>JPEG quality: 0 is 25, 1 is 50, 2 is 75.</summary>
        public static int mSnapshotQuality = 2;
        /// <summary>Index into the camera's snapshot resolutions.</summary>
        public static int mSnapshotCapability = 0;

        public static string mVideoPath = Folder("Video");
        public static string mVideoName = "Video";
        /// <summary>Minutes; a recording rolls over to a new file after this plus one.</summary>
        public static int mVideoSplitTime = 10;

        private static string Folder(string name)
        {
            string path = Path.Combine(Application.StartupPath, name) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
