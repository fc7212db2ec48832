/*
 * Performs the 32-bit installation in a fixed order. It writes the SharedPath and CompSetup
 * entries under HKLM through the base-class helpers, runs Setup.exe from the source folder with
 * "-silent", then runs s7epatsx.exe from the Windows folder. Run returns false at the first step
 * that fails, so no later step runs after a failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using log4net;

using Microsoft.Win32;

namespace Siemens.Automation.LORRETOR.SetupS7Dos
{
    /// <summary>
    /// Installs the single 32-bit package on a 32-bit system.
    /// </summary>
    internal class S7DosInstallerX86 : S7DosInstaller
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Folder expected to hold Setup.exe; Run combines it with that file name and never checks
        /// that the file exists.
        /// </summary>
        private readonly string m_SourcePathX86;

        internal S7DosInstallerX86(string sourcePathX86)
        {
            m_SourcePathX86 = sourcePathX86;
        }

        internal override bool Run()
        {
            s_Logger.Info("Running s7dos x86 installer...");
            if (!SetRegistrySharedPathX86())
            {
                return false;
            }

            if (!SetRegistryCompSetupX86())
            {
                return false;
            }

            // The registry entries must exist before the setup runs, hence this order.
            if (!RunSetup(Path.Combine(m_SourcePathX86, "Setup.exe"), "-silent"))
            {
                return false;
            }

            // The follow-up tool runs only after a successful setup.
            if (!RunS7epatsx())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when the tool is missing or exits with a non-zero code; its standard
        /// output is only logged.
        /// </summary>
        private bool RunS7epatsx()
        {
            s_Logger.InfoFormat("--- Start of s7epatsx.exe");
            // s7epatsx.exe is expected directly in the Windows folder; no other location is tried.
            var systemRoot = Environment.GetEnvironmentVariable("SystemRoot") ?? "";
            s_Logger.InfoFormat("Environment variable 'SystemRoot' is '{0}'", systemRoot);
            // With SystemRoot "C:\Windows" this gives "C:\Windows\s7epatsx.exe"; an empty
            // SystemRoot leaves the bare name, which File.Exists resolves against the current
            // directory.
            var s7epatsxFileName = Path.Combine
                (
                    systemRoot,
                    "s7epatsx.exe"
                );

            // A missing tool counts as failure even though the setup itself succeeded.
            if(!File.Exists(s7epatsxFileName))
            {
                s_Logger.ErrorFormat("s7epatsx.exe not found in '{0}'", systemRoot);
                return false;
            }
            
            s_Logger.InfoFormat("Using s7epatsx.exe from '{0}'", s7epatsxFileName);

            using (var process = new Process())
            {
                process.StartInfo.FileName = s7epatsxFileName;
                process.StartInfo.Arguments = "-silent -force";
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.UseShellExecute = false;
                process.Start();
                s_Logger.InfoFormat("Starting s7epatsx.exe {0}...", process.StartInfo.Arguments);
                // Reading to the end before WaitForExit keeps a tool with large output from
                // blocking on a full pipe.
                var cmdOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                s_Logger.InfoFormat("s7epatsx.exe exit code is '{0}'", process.ExitCode);
                s_Logger.InfoFormat("s7epatsx.exe output: {0}", cmdOutput);
                if (process.ExitCode != 0)
                {
                    s_Logger.ErrorFormat("s7epatsx.exe failed!");
                    return false;
                }
            }
            s_Logger.InfoFormat("--- End of s7epatsx.exe '{0}'", s7epatsxFileName);
            return true;
        }

        /// <summary>
        /// With CommonProgramFiles "C:\Program Files\Common Files", SharedPath becomes "C:\Program
        /// Files\Common Files\Siemens", but only when the Global key is newly created.
        /// </summary>
        private static bool SetRegistrySharedPathX86()
        {
            var pathKey = @"SOFTWARE\Siemens\AUTSW\Global";

            // CommonProgramFiles gives the Common Files folder matching this process's bitness.
            var programFiles = Environment.GetEnvironmentVariable("CommonProgramFiles") ?? "";

            return SetRegistrySharedPath(pathKey, programFiles);
        }

        /// <summary>
        /// Client is set to "1" on every run, whether or not the key already existed.
        /// </summary>
        private static bool SetRegistryCompSetupX86()
        {
            return SetRegistryCompSetup(@"SOFTWARE\Siemens\Shared Tools\CompSetup");
        }
    }
}
