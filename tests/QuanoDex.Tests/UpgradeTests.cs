using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QuanoDex.Tests
{
    public class UpgradeTests
    {
        [Fact]
        public void VersionCheckFindsANewerVersionOnTheServer()
        {
            string served = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(served);
            File.WriteAllText(Path.Combine(served, "version.ini"), "[VERSION]\nAppVerCode=15\nAppVerName=1.1.5\nUpgradeVerCode=2\nUpgradeVerName=1.1\n");
            File.WriteAllText(Path.Combine(served, "Upgrade.exe"), "upgrader");
            // These three files in the startup folder are deleted at the end.
            string[] local = { "version.ini", "version_.ini", "Upgrade.exe" };
            // The local record still has upgrader 1.
            File.WriteAllText(Path.Combine(Application.StartupPath, "version.ini"), "[VERSION]\nAppVerCode=14\nAppVerName=1.1.4\nUpgradeVerCode=1\nUpgradeVerName=1.0\n");
            // Output is redirected so the server's request log stays out of the test output.
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m http.server 8321 --bind 127.0.0.1 --directory {served}")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            try
            {
                using (Bench bench = new Bench(0))
                {
                    // Gives the server a second to start listening before the first check.
                    Thread.Sleep(1000);
                    bench.Open();
                    Assert.True((bool)bench.Call("checkVerInfo"));
                    // The newer upgrader came down with it, and its version is kept locally.
                    Assert.Equal("upgrader", File.ReadAllText(Path.Combine(Application.StartupPath, "Upgrade.exe")));
                    Assert.Equal(2, FenvoVel.Profile.ReadIntValue("VERSION", "UpgradeVerCode", Application.StartupPath + "\\version.ini"));

                    // The server's AppVerCode drops to 14, equal to the local record, so nothing
                    // newer is found.
                    File.WriteAllText(Path.Combine(served, "version.ini"), "[VERSION]\nAppVerCode=14\nAppVerName=1.1.4\nUpgradeVerCode=2\nUpgradeVerName=1.1\n");
                    Assert.False((bool)bench.Call("checkVerInfo"));
                }
            }
            finally
            {
                // The server is killed even when an assert fails. The file cleanup below runs only
                // when the test passes.
                server.Kill();
            }
            foreach (string file in local)
                File.Delete(Path.Combine(Application.StartupPath, file));
            Directory.Delete(served, true);
        }
    }
}
