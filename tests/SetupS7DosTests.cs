using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PowerConfig.Tests
{
    public class SetupS7DosTests
    {
        private static string Run(string args, string commonProgramW6432 = "")
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Siemens.Automation.LORRETOR.SetupS7Dos.exe") + "\" " + args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["CommonProgramW6432"] = commonProgramW6432;
            using (Process process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                // an installer still running after a minute is stopped
                if (!process.WaitForExit(60000))
                    process.Kill();
                return output.Result;
            }
        }

        private static void WriteRecordingProgram(string path, string calls, string then = "")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\necho \"$0 $@\" >> '" + calls + "'\n" + then);
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        [Fact]
        public void FewerThanThreeArgumentsAreRefused()
        {
            Assert.Contains("Invalid args: /install x", Run("/install x"));
        }

        [Fact]
        public void InstallWritesTheKeysAndRunsTheSetupsInTheFoldersGiven()
        {
            string dir = Path.Combine(Path.GetTempPath(), "s7dos" + Guid.NewGuid().ToString("N"));
            string calls = Path.Combine(dir, "calls.txt");
            WriteRecordingProgram(Path.Combine(dir, "x64", "Setup.exe"), calls);
            WriteRecordingProgram(Path.Combine(dir, "wow", "Setup.exe"), calls);
            WriteRecordingProgram(Path.Combine(dir, "common", "Siemens", "Automation", "Simatic OAM", "bin", "s7epaImp64x.exe"), calls);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Siemens\Shared Tools\CompSetup", false);

            Run(string.Format("/install /s7dosx64 \"{0}\" /s7doswow \"{1}\" /log \"{2}\"", Path.Combine(dir, "x64"), Path.Combine(dir, "wow"), Path.Combine(dir, "log.txt")), Path.Combine(dir, "common"));

            string[] lines = File.ReadAllLines(calls);
            Assert.Equal(3, lines.Length);
            Assert.EndsWith(Path.Combine("x64", "Setup.exe") + " -silent", lines[0]);
            Assert.EndsWith(Path.Combine("wow", "Setup.exe") + " -silent", lines[1]);
            Assert.EndsWith("s7epaImp64x.exe -i", lines[2]);
            Assert.Equal("1", Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Siemens\Shared Tools\CompSetup").GetValue("Client"));
            Assert.Contains("Found operation mode=Install", File.ReadAllText(Path.Combine(dir, "log.txt")));
        }

        [Fact]
        public void InstallGoesOnAfterSetupsThatWriteMuchOutput()
        {
            // each setup and the follow-up tool write 200 KB to their output, more than a pipe holds
            string dir = Path.Combine(Path.GetTempPath(), "s7dos" + Guid.NewGuid().ToString("N"));
            string calls = Path.Combine(dir, "calls.txt");
            string loud = "head -c 200000 /dev/zero | tr '\\0' x\n";
            WriteRecordingProgram(Path.Combine(dir, "x64", "Setup.exe"), calls, loud);
            WriteRecordingProgram(Path.Combine(dir, "wow", "Setup.exe"), calls, loud);
            WriteRecordingProgram(Path.Combine(dir, "common", "Siemens", "Automation", "Simatic OAM", "bin", "s7epaImp64x.exe"), calls, loud);

            Run(string.Format("/install /s7dosx64 \"{0}\" /s7doswow \"{1}\" /log \"{2}\"", Path.Combine(dir, "x64"), Path.Combine(dir, "wow"), Path.Combine(dir, "log.txt")), Path.Combine(dir, "common"));

            Assert.Equal(3, File.ReadAllLines(calls).Length);
            Assert.Contains("s7epaImp64x.exe exit code is '0'", File.ReadAllText(Path.Combine(dir, "log.txt")));
        }
    }
}
