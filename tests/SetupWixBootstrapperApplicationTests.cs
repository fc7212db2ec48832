using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PowerConfig.Tests
{
    public class SetupWixBootstrapperApplicationTests
    {
        private static readonly string s_Folder = Path.Combine(Path.GetTempPath(), "PowerConfigTests", "BootstrapperApplication");

        // Runs the bootstrapper application in the example host as Burn would; returns the host's log.
        private static string RunHost(string state, string args)
        {
            Directory.CreateDirectory(s_Folder);
            string log = Path.Combine(s_Folder, Guid.NewGuid() + ".log");
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo info = new ProcessStartInfo("mono", $"\"{Path.Combine(baseDirectory, "ExampleHost.exe")}\" \"{Path.Combine(baseDirectory, "Siemens.Automation.PMC.SetupWixBootstrapperApplication.dll")}\" {args} /log \"{log}\" /state \"{state}\"");
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(60000));
            }
            return File.ReadAllText(log);
        }

        [Fact]
        public void HostDetectsPlansAndAppliesAnInstallAndAnUninstall()
        {
            string state = Path.Combine(s_Folder, Guid.NewGuid() + ".state");
            Assert.Contains("Quit 0", RunHost(state, "/install /passive"));
            Assert.Equal(new[] { "x64_powerconfig", "Siemens.Automation.PMC.SetupS7Dos.exe_x64", "NPCap", "Alm_x64" }, File.ReadAllLines(state));

            Assert.Contains("Quit 0", RunHost(state, "/uninstall"));
            Assert.Equal(new[] { "Siemens.Automation.PMC.SetupS7Dos.exe_x64", "NPCap", "Alm_x64" }, File.ReadAllLines(state));
        }

        [Fact]
        public void NewerInstalledVersionCancelsTheInstallAndAnUpdateGoesOn()
        {
            string state = Path.Combine(s_Folder, Guid.NewGuid() + ".state");
            string log = RunHost(state, "/install /passive /related 3.18.0.1");
            Assert.Contains("Quit 1602", log);
            Assert.DoesNotContain("Plan Install", log);

            Assert.Contains("Quit 0", RunHost(state, "/install /passive /related 3.17.5.0"));
            Assert.Contains("x64_powerconfig", File.ReadAllLines(state));
        }
    }
}
