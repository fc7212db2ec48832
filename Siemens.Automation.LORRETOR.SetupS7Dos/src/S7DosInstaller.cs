/*
 * Base for the installers: Create picks the variant from the folder arguments, and subclasses
 * build Run from the shared helpers, which write values under HKLM and launch a setup program.
 * Each helper returns false on the failures it checks for, so a caller can chain them and stop at
 * the first false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using log4net;

using Microsoft.Win32;

namespace Siemens.Automation.LORRETOR.SetupS7Dos
{
    internal abstract class S7DosInstaller
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal abstract bool Run();

        /// <summary>
        /// A non-empty x86 folder wins, and the x64 and wow folders are then ignored. Otherwise the
        /// x64 variant gets both folders, even when they are empty.
        /// </summary>
        internal static S7DosInstaller Create(string s7Dosx86, string s7Dosx64, string s7Dosxwow)
        {
            if (!string.IsNullOrEmpty(s7Dosx86))
            {
                return new S7DosInstallerX86(s7Dosx86);
            }

            return new S7DosInstallerX64(s7Dosx64, s7Dosxwow);
        }

        /// <summary>
        /// Writes only when the key is missing: it creates the key and sets SharedPath to
        /// commonProgramFiles joined with a fixed folder name. An existing key is left as it is and
        /// counts as success, even without a SharedPath value. An empty commonProgramFiles leaves
        /// just the relative folder name.
        /// </summary>
        protected static bool SetRegistrySharedPath(string globalPath, string commonProgramFiles)
        {
            var registryKey = Registry.LocalMachine;

            s_Logger.InfoFormat("Checking registry for HKLM '{0}'...", globalPath);
            
            var subKey = registryKey.OpenSubKey(globalPath);
            if (subKey == null)
            {
                s_Logger.InfoFormat("Could not find HKLM '{0}' - creating...", globalPath);
                subKey = registryKey.CreateSubKey(globalPath);
                if (subKey == null)
                {
                    s_Logger.ErrorFormat("Could not create HKLM '{0}'", globalPath);
                    return false;
                }

                var shareValue = Path.Combine(commonProgramFiles, "Siemens");

                s_Logger.InfoFormat("Setting registry value 'SharedPath' to '{0}'", shareValue);
                subKey.SetValue("SharedPath", shareValue, RegistryValueKind.String);
            }
            return true;
        }

        /// <summary>
        /// CreateSubKey opens the key writable whether or not it exists, so Client is set to the
        /// string '1' on every call.
        /// </summary>
        protected static bool SetRegistryCompSetup(string sharedToolsPath)
        {
            var registryKey = Registry.LocalMachine;

            var path = sharedToolsPath;

            s_Logger.InfoFormat("Checking registry for HKLM '{0}'...", path);

            var subKey = registryKey.CreateSubKey(path);

            if (subKey == null)
            {
                s_Logger.ErrorFormat("Could not create HKLM '{0}'", path);
                return false;
            }

            s_Logger.InfoFormat("Setting registry value HKLM '{0}\\Client' to '1'", path);
            subKey.SetValue("Client", "1", RegistryValueKind.String);
            return true;
        }

        /// <summary>
        /// Runs the program directly, without the shell, and succeeds only on exit code 0; a
        /// missing executable makes Start throw instead of returning false.
        /// </summary>
        protected bool RunSetup(string setupFileName, string arguments)
        {
            s_Logger.InfoFormat("--- Start of S7Dos setup: '{0}' with '{1}'", setupFileName, arguments);
            using (var process = new Process())
            {
                process.StartInfo.FileName = setupFileName;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.RedirectStandardOutput = true;
                // Redirecting stdout requires the shell to be off.
                process.StartInfo.UseShellExecute = false;
                process.Start();
                s_Logger.InfoFormat("Starting S7Dos setup...");
                // Output is read to its end before the wait, so a setup that writes more than the
                // redirected stdout pipe holds is not blocked before it exits.
                var cmdOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                s_Logger.InfoFormat("S7Dos setup exit code is '{0}'", process.ExitCode);
                s_Logger.InfoFormat("S7Dos setup output: {0}:", cmdOutput);
                if (process.ExitCode != 0)
                {
                    s_Logger.ErrorFormat("S7Dos setup failed!");
                    return false;
                }
            }
            s_Logger.InfoFormat("--- End of S7Dos setup: '{0}' with '{1}'", setupFileName, arguments);
            return true;
        }
    }
}
