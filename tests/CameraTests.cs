/*
 * Runs the camera program as a separate mono process in a sandbox and checks it from outside. It
 * reads the X window tree that xwininfo lists, passes point-and-click command strings to Ui.X,
 * appends key events to the keyboard file in the sandbox state folder, and inspects the pictures,
 * videos and state values the program leaves. Each test seeds any camera list or register values,
 * then calls Start, which writes the power state, launches the program and waits for its seven
 * 50x40 buttons. Buttons then turns the tree into screen positions for Click, and Dispose kills
 * the process if it is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>The camera program (002), run as the README starts it, as a PWD_870 with two cameras.</summary>
    public class CameraTests : IDisposable
    {
        readonly Sandbox box = new Sandbox();
        readonly string exe;
        /// <summary>
        /// The running program, kept so Dispose can kill it if a test ends or fails while it still
        /// runs.
        /// </summary>
        Process camera;

        public CameraTests()
        {
            // The program is copied into the sandbox, and the Snapshot and Video folders beside
            // the copy are where the tests look for its output.
            exe = box.Copy("RalriTia");
            // Pictures and videos of earlier runs from out/ are not this run's.
            foreach (string d in new[] { "Snapshot", "Video" }) if (Directory.Exists(Dir(d))) Directory.Delete(Dir(d), true);
            // Two cameras, one per line, as |-separated fields: a name, a device path with vid and
            // pid, then two size lists; the tests find the last list in the snapshots, 1600x1200
            // for Rear Camera and 800x600 for the front one.
            box.SetState("cameras", "WebCam-HM2055|usb#vid_0c45&pid_6366#1|640x480|800x600\nRear Camera|usb#vid_0c45&pid_5650#1|640x480|1600x1200\n");
            // device0 carries 0C45:5650, the vid and pid in Rear Camera's path, which the first
            // test expects to be opened first.
            box.SetState("ACamDll", "device0=0C45:5650\n");
        }

        public void Dispose()
        {
            // Kills the program only if Start ran and it has not already exited, as it has in the
            // close test.
            if (camera != null && !camera.HasExited) camera.Kill();
        }

        /// <summary>
        /// Paths beside the copied exe, so Dir("Snapshot") is the Snapshot folder next to it.
        /// </summary>
        string Dir(string name) { return Path.Combine(Path.GetDirectoryName(exe), name); }

        void Start(string power)
        {
            // The power value becomes F2, after two fixed E0 lines; the tests pass 00, 20 or 60
            // here and read F3 and F7 back later.
            box.SetState("selnovia_ioport_lock", "E0,A1=03\nE0,A2=02\nF2=" + power + "\n");
            camera = Process.Start(box.StartInfo("mono", "\"" + exe + "\""));
            // Seven found buttons is taken as the sign that the window is open.
            Assert.True(Ui.Within(20000, () => Buttons().Count == 7), "the camera window did not open");
            // The modules get two seconds to power up before the first camera opens.
            Thread.Sleep(4000);
        }

        /// <summary>
        /// The 50x40 picture buttons as X shows them, left to right: switch, settings, snapshot,
        /// record, flash, thumbnail, close.
        /// </summary>
        static List<Point> Buttons()
        {
            // Each match is one window line of the tree: groups 1 and 2 are the offset within the
            // parent, groups 3 and 4 the absolute position that is kept; windows at offset 0,0 are
            // dropped, and sorting by X gives the indices Click uses.
            return Regex.Matches(Windows(), @"50x40\+(\d+)\+(\d+)\s+\+(\d+)\+(\d+)").Cast<Match>()
                .Where(m => m.Groups[1].Value != "0" || m.Groups[2].Value != "0")
                .Select(m => new Point(int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value)))
                .OrderBy(p => p.X).ToList();
        }

        /// <summary>The X windows, as xwininfo lists them.</summary>
        static string Windows()
        {
            var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            // Output is read to the end before WaitForExit, so a full pipe cannot hold the child
            // process back.
            using (Process p = Process.Start(info)) { string tree = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return tree; }
        }

        static void Click(int button, int dx = 20)
        {
            // The buttons are found again on every click, so the position is the current one; an
            // index past the found buttons throws.
            Point p = Buttons()[button];
            // The point is dx across and 20 down from the button's top-left; the default 20 lands
            // near the middle of the 50x40 button, and the close test passes 45 to hit its right
            // part.
            Ui.X("mousemove " + (p.X + dx) + " " + (p.Y + 20) + " click 1");
            Thread.Sleep(500);
        }

        /// <summary>The one snapshot of the pattern, once it is written.</summary>
        Bitmap Snapshot(string pattern)
        {
            // The condition asks for exactly one matching file, so a second snapshot of the same
            // pattern fails it as surely as none does.
            Assert.True(Ui.Within(10000, () => Directory.GetFiles(Dir("Snapshot"), pattern).Length == 1));
            // The pause after the file shows up gives its writer time to finish before the file is
            // decoded.
            Thread.Sleep(500);
            // The caller owns and must dispose the Bitmap, which keeps its file open until then.
            return new Bitmap(Directory.GetFiles(Dir("Snapshot"), pattern)[0]);
        }

        [Fact]
        public void TheRearCameraOpensFirstAndTheDefineIniKeyTakesAStampedJpeg()
        {
            Start("00");
            // Started with F2=00, the port state must then show 60 in F3 and 01 in F7.
            Assert.Equal("60", box.StateValue("selnovia_ioport_lock", "F3"));
            Assert.Equal("01", box.StateValue("selnovia_ioport_lock", "F7"));
            // Key 44 is pressed and released by appending a down line and an up line to the
            // keyboard file.
            File.AppendAllText(Path.Combine(box.State, "keyboard"), "44 down\n44 up\n");
            using (Bitmap shot = Snapshot("*.jpg"))
            {
                // The rear camera's snapshot size, and the green time stamp at the bottom right.
                Assert.Equal(new Size(1600, 1200), shot.Size);
                // The stamp is sought in a strip near the bottom right: for a 1600x1200 shot, x
                // 1400 to 1579 and y 1170 to 1184, stopping at the first mainly green pixel (G
                // above 90, R below 40, B below 60).
                bool stamp = false;
                for (int x = shot.Width - 200; x < shot.Width - 20 && !stamp; x++)
                    for (int y = shot.Height - 30; y < shot.Height - 15 && !stamp; y++)
                    {
                        Color c = shot.GetPixel(x, y);
                        stamp = c.G > 90 && c.R < 40 && c.B < 60;
                    }
                Assert.True(stamp, "no time stamp");
            }
        }

        [Fact]
        public void SwitchTurnsToTheFrontCameraAndTheSettingsGiveTheNextSnapshotsTypeAndSize()
        {
            // This front camera now has two snapshot sizes, 800x600 then 1024x768, so the settings
            // can pick the second.
            box.SetState("cameras", "WebCam-HM2055|usb#vid_0c45&pid_6366#1|640x480|800x600,1024x768\nRear Camera|usb#vid_0c45&pid_5650#1|640x480|1600x1200\n");
            Start("00");
            // Switch, then three seconds for the other camera to open before the snapshot.
            Click(0);
            Thread.Sleep(3000);
            Click(2);
            // The snapshot is still a JPEG at the front camera's first size, 800x600, before the
            // settings change.
            using (Bitmap shot = Snapshot("*.jpg")) Assert.Equal(new Size(800, 600), shot.Size);
            // In the settings dialog: the format list, PNG, the resolution list, its second size, OK.
            Click(1);
            Thread.Sleep(1000);
            // The dialog's window line gives the first position after its size, which the clicks
            // below are added to.
            Match dialog = Regex.Match(Windows(), @"""Settings"": \(\)\s+\d+x\d+\+(\d+)\+(\d+)");
            Assert.True(dialog.Success, "no settings dialog");
            int x = int.Parse(dialog.Groups[1].Value), y = int.Parse(dialog.Groups[2].Value);
            // Each point is added to that position; for example, with the dialog at 300,200, the
            // PNG item is clicked at 463,270.
            foreach (Point p in new[] { new Point(220, 20), new Point(163, 70), new Point(220, 90), new Point(163, 125), new Point(173, 136) })
            {
                Ui.X("mousemove " + (x + p.X) + " " + (y + p.Y) + " click 1");
                Thread.Sleep(700);
            }
            Thread.Sleep(2000);
            Click(2);
            // The chosen type and size now apply: a PNG of 1024x768.
            using (Bitmap shot = Snapshot("*.png")) Assert.Equal(new Size(1024, 768), shot.Size);
        }

        [Fact]
        public void RecordingWritesAnAviOfFrames()
        {
            Start("00");
            // Record, about three seconds of recording, then record again to stop.
            Click(3);
            Thread.Sleep(3000);
            Click(3);
            // The AVI must exist and be non-empty; the pause after that gives the file time to be
            // completed before ffprobe reads it.
            Assert.True(Ui.Within(10000, () => Directory.GetFiles(Dir("Video"), "*.avi").Length == 1 && new FileInfo(Directory.GetFiles(Dir("Video"), "*.avi")[0]).Length > 0));
            Thread.Sleep(1500);
            // ffprobe decodes the first video stream and prints only its frame count; output that
            // is not a number makes int.Parse throw and fails the test.
            var probe = new ProcessStartInfo("ffprobe", "-v error -count_frames -select_streams v:0 -show_entries stream=nb_read_frames -of csv=p=0 \"" + Directory.GetFiles(Dir("Video"), "*.avi")[0] + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(probe))
                Assert.True(int.Parse(p.StandardOutput.ReadToEnd().Trim()) > 10);
        }

        [Fact]
        public void TwoCamerasWithNoRearPidAreBothListedOnAModelPoweredAlready()
        {
            // Both modules on: no two-second wait before the cameras are listed.
            box.SetState("cameras", "Cam A|usb#vid_0c45&pid_6366#1|640x480|\nCam B|usb#vid_0c45&pid_6367#1|640x480|\n");
            // With F2=60 the program must still be running, even though neither camera has the pid
            // 5650 given as device0.
            Start("60");
            Assert.False(camera.HasExited, "the program ended");
            File.AppendAllText(Path.Combine(box.State, "keyboard"), "44 down\n44 up\n");
            // The snapshot only has to appear; it is disposed at once.
            Snapshot("*.jpg").Dispose();
        }

        [Fact]
        public void ARecordingThatCannotBeWrittenStopsAndSaysSo()
        {
            Start("00");
            // A plain file named Video takes the folder's place, so the recording has no folder it
            // can write into.
            Directory.Delete(Dir("Video"), true);
            File.WriteAllText(Dir("Video"), "");
            Click(3);
            // The message box says why; its OK is clicked once the box has moved to its place.
            string okButton = @"""OK"": \(\)\s+\d+x\d+\+\d+\+\d+\s+\+(\d+)\+(\d+)";
            // Groups 1 and 2 of this pattern are the OK button's absolute position.
            Assert.True(Ui.Within(10000, () => Regex.IsMatch(Windows(), okButton)), "no message");
            Thread.Sleep(1000);
            Match ok = Regex.Match(Windows(), okButton);
            // Clicked 40 across and 10 down from the OK button's top-left.
            Ui.X("mousemove " + (int.Parse(ok.Groups[1].Value) + 40) + " " + (int.Parse(ok.Groups[2].Value) + 10) + " click 1");
            Thread.Sleep(1000);
            // The snapshot button works again.
            Click(2);
            Snapshot("*.jpg").Dispose();
        }

        [Fact]
        public void FlashOnSetsBit40InBothIspRegistersAndOffClearsIt()
        {
            // Registers 22 and 20 start at 03 and 01; flash on must OR in 40, giving 43 and 41,
            // and flash off must clear just that bit, giving 03 and 01 again.
            box.SetState("ACamDll", "device0=0C45:5650\n22=03\n20=01\n");
            Start("00");
            Click(4);
            Assert.Equal("43", box.StateValue("ACamDll", "22"));
            Assert.Equal("41", box.StateValue("ACamDll", "20"));
            Click(4);
            Assert.Equal("03", box.StateValue("ACamDll", "22"));
            Assert.Equal("01", box.StateValue("ACamDll", "20"));
        }

        [Fact]
        public void CloseAfterAKeyEndsTheProgramAndLeavesTheCameraPowerAsFound()
        {
            // Starting from F2=20, F3 must read 60 while the program runs.
            Start("20");
            Assert.Equal("60", box.StateValue("selnovia_ioport_lock", "F3"));
            File.AppendAllText(Path.Combine(box.State, "keyboard"), "44 down\n44 up\n");
            // The key's snapshot has to exist before the program is closed.
            Assert.True(Ui.Within(10000, () => Directory.GetFiles(Dir("Snapshot"), "*.jpg").Length == 1));
            // Close is the seventh button, clicked 45 across.
            Click(6, 45);
            Assert.True(camera.WaitForExit(5000), "still running");
            // A clean exit with code 0, then F3 back at the 20 it was started with and F7 at 00.
            Assert.Equal(0, camera.ExitCode);
            Assert.Equal("20", box.StateValue("selnovia_ioport_lock", "F3"));
            Assert.Equal("00", box.StateValue("selnovia_ioport_lock", "F7"));
        }
    }
}
