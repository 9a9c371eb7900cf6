/*
 * Runs the touch-mode service under mono-service as a child process in a Sandbox, and checks that
 * the panel value in the state file follows TouchMode under HKLM. Values are written straight into
 * the sandbox's Mono registry with SetRegValues, and the service is stopped with kill.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>The touch-mode service (009), hosted by mono-service as the README starts it.</summary>
    public class TouchServiceTests
    {
        readonly Sandbox box = new Sandbox();
        const string Key = @"HKLM\software\Advantech\TouchMode";

        Process Start()
        {
            string exe = box.Copy("PWSTouchService");
            // --no-daemon keeps mono-service in the foreground, so the returned process is the
            // service itself; the lock file is in the sandbox.
            return Process.Start(box.StartInfo("mono-service", "--no-daemon -l:" + Path.Combine(box.Dir, "lock") + " \"" + exe + "\""));
        }

        static void Stop(Process service)
        {
            // kill sends SIGTERM by default; the service then has ten seconds to exit.
            Process.Start("kill", service.Id.ToString()).WaitForExit();
            Assert.True(service.WaitForExit(10000));
        }

        string Panel { get { return File.ReadAllText(Path.Combine(box.State, "touchmode")).Trim(); } }

        static bool Within(int ms, System.Func<bool> ok)
        {
            // Polls every 200 ms and tries once more after the time is up.
            for (var sw = Stopwatch.StartNew(); sw.ElapsedMilliseconds < ms; Thread.Sleep(200))
                if (ok()) return true;
            return ok();
        }

        [Fact]
        public void ThePanelFollowsTheRegistryUntilTheServiceStops()
        {
            box.SetState("touchmode", "1\n");
            box.SetRegValues(Key, "TouchMode", "3");
            Process service = Start();
            Assert.True(Within(10000, () => Panel == "3"));
            Stop(service);
            box.SetRegValues(Key, "TouchMode", "5");
            // After the stop, the change to 5 must not reach the panel, which stays at 3.
            Thread.Sleep(3000);
            Assert.Equal("3", Panel);
        }

        [Fact]
        public void AValueThatDoesNotParseLeavesThePanelAlone()
        {
            box.SetState("touchmode", "1\n");
            box.SetRegValues(Key, "TouchMode", "abc");
            Process service = Start();
            // A TouchMode of "abc" gets 4.5 seconds to take effect and must leave the panel at 1.
            Thread.Sleep(4500);
            Stop(service);
            Assert.Equal("1", Panel);
        }
    }
}
