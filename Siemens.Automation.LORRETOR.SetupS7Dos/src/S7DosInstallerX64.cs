/*
 * Installs the 64-bit and the 32-bit package on a 64-bit system in a fixed order: registry values
 * and Setup.exe for the x64 folder, then the same under Wow6432Node for the wow folder, then
 * s7epaImp64x.exe with '-i'. Run stops at the first step that returns false and leaves the earlier
 * steps in place. The non-Wow keys go through the default registry view, so under a 32-bit process
 * Windows redirects them into Wow6432Node.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

using log4net;

using Microsoft.Win32;

namespace Siemens.Automation.LORRETOR.SetupS7Dos
{
    internal class S7DosInstallerX64 : S7DosInstaller
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Folder holding the 64-bit Setup.exe; an empty value leaves the bare name 'Setup.exe'.
        /// </summary>
        private readonly string m_SourcePathx64;

        /// <summary>
        /// Folder holding the Setup.exe run for the 32-bit registry side.
        /// </summary>
        private readonly string m_SourcePathWow;

        internal S7DosInstallerX64(string sourcePathx64, string sourcePathWow)
        {
            m_SourcePathx64 = sourcePathx64;
            m_SourcePathWow = sourcePathWow;
        }

        internal override bool Run()
        {
            s_Logger.Info("Running s7dos x64 installer...");
            //run setup x64
            if (!SetRegistrySharedPathX64())
            {
                return false;
            }

            if (!SetRegistryCompSetupX64())
            {
                return false;
            }

            if (!RunSetup(Path.Combine(m_SourcePathx64, "Setup.exe"), "-silent"))
            {
                return false;
            }
            //run setup wow
            if (!SetRegistrySharedPathWow())
            {
                return false;
            }

            if (!SetRegistryCompSetupWow())
            {
                return false;
            }

            if (!RunSetup(Path.Combine(m_SourcePathWow, "Setup.exe"), "-silent"))
            {
                return false;
            }

            // Runs only after both setups have succeeded.
            if(!RunS7epaImp64x())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks for the tool under the 64-bit common files folder: first at one fixed subpath,
        /// then at a shorter one, and only then by searching the whole folder tree. In the search
        /// it takes the first match GetFiles returns; that order is not defined, so with several
        /// copies the choice is arbitrary. It then runs the tool with '-i' and succeeds only on
        /// exit code 0.
        /// </summary>
        private bool RunS7epaImp64x()
        {
            s_Logger.InfoFormat("--- Start of s7epaImp64x.exe");
            // CommonProgramW6432 names the 64-bit common files folder even in a 32-bit process.
            // When the variable is unset, the empty string makes both candidates relative to the
            // working directory, and GetFiles rejects the empty path with an exception.
            var programFiles = Environment.GetEnvironmentVariable("CommonProgramW6432") ?? "";
            s_Logger.InfoFormat("Environment variable 'CommonProgramW6432' is '{0}'", programFiles);
            var s7epaImp64xName = Path.Combine(programFiles, @"Siemens\Automation\Simatic OAM\bin\s7epaImp64x.exe");

            s_Logger.InfoFormat("s7epaImp64x.exe checking existance '{0}'", s7epaImp64xName);
            if(!File.Exists(s7epaImp64xName))
            {
                s_Logger.WarnFormat("s7epaImp64x.exe does not exist '{0}'", s7epaImp64xName);
                s7epaImp64xName = Path.Combine(programFiles, @"Automation\Simatic OAM\bin\s7epaImp64x.exe");
                s_Logger.InfoFormat("s7epaImp64x.exe checking existance '{0}'", s7epaImp64xName);
                if(!File.Exists(s7epaImp64xName))
                {
                    s_Logger.WarnFormat("s7epaImp64x.exe does not exist '{0}'", s7epaImp64xName);
                    s_Logger.InfoFormat("Searching for s7epaImp64x.exe in '{0}'", programFiles);

                    // The recursive search throws if it meets a folder it may not read.
                    var fileNames = Directory.GetFiles(programFiles, "s7epaImp64x.exe", SearchOption.AllDirectories);
                    if (fileNames.Length == 0)
                    {
                        s_Logger.ErrorFormat("s7epaImp64x.exe not found in '{0}'", programFiles);
                        return false;
                    }

                    foreach (var fileName in fileNames)
                    {
                        s_Logger.InfoFormat("Found s7epaImp64x.exe '{0}'", fileName);
                    }

                    s7epaImp64xName = fileNames.First();
                }
            }

            s_Logger.InfoFormat("Using s7epaImp64x.exe from '{0}'", s7epaImp64xName);

            using (var process = new Process())
            {
                process.StartInfo.FileName = s7epaImp64xName;
                process.StartInfo.Arguments = "-i";
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.UseShellExecute = false;
                process.Start();
                s_Logger.InfoFormat("Starting s7epaImp64x.exe {0}...", process.StartInfo.Arguments);
                // As in RunSetup, the output is read to its end before the wait.
                var cmdOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                s_Logger.InfoFormat("s7epaImp64x.exe exit code is '{0}'", process.ExitCode);
                s_Logger.InfoFormat("s7epaImp64x.exe output: {0}", cmdOutput);
                if (process.ExitCode != 0)
                {
                    s_Logger.ErrorFormat("s7epaImp64x.exe failed!");
                    return false;
                }
            }
            s_Logger.InfoFormat("--- End of s7epaImp64x.exe '{0}'", s7epaImp64xName);
            return true;
        }

        /// <summary>
        /// Pairs the native key with the 64-bit common files folder; an unset variable gives an
        /// empty folder and a relative SharedPath.
        /// </summary>
        private static bool SetRegistrySharedPathX64()
        {
            s_Logger.InfoFormat("SetRegistrySharedPathX64");

            var pathKey = @"SOFTWARE\Siemens\AUTSW\Global";

            var programFiles = Environment.GetEnvironmentVariable("CommonProgramW6432") ?? "";
            return SetRegistrySharedPath(pathKey, programFiles);
        }

        /// <summary>
        /// Pairs the Wow6432Node key with the 32-bit common files folder from
        /// CommonProgramFiles(x86).
        /// </summary>
        private static bool SetRegistrySharedPathWow()
        {
            s_Logger.InfoFormat("SetRegistrySharedPathWow");

            var pathKey = @"SOFTWARE\Wow6432Node\Siemens\AUTSW\Global";

            var programFiles = Environment.GetEnvironmentVariable("CommonProgramFiles(x86)") ?? "";
            return SetRegistrySharedPath(pathKey, programFiles);
        }

        /// <summary>
        /// Marks the native CompSetup key; SetRegistryCompSetupWow does the same under Wow6432Node.
        /// </summary>
        private static bool SetRegistryCompSetupX64()
        {
            s_Logger.InfoFormat("SetRegistryCompSetupX64");
            return SetRegistryCompSetup(@"SOFTWARE\Siemens\Shared Tools\CompSetup");
        }

        private static bool SetRegistryCompSetupWow()
        {
            s_Logger.InfoFormat("SetRegistryCompSetupWow");
            return SetRegistryCompSetup(@"SOFTWARE\Wow6432Node\Siemens\Shared Tools\CompSetup");
        }
    }
}
