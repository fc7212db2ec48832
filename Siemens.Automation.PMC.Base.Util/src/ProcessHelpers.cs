using System;
using System.Diagnostics;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Base.Util
{
    public class ProcessHelpers
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // this class is only meant to contain static methods.
        // make constructor private to prohibit instantiation
        private ProcessHelpers()
        {
        }

        /// <summary>
        /// Determines if a process for the current application is already running just now
        /// </summary>
        /// <remarks>
        /// If executable is named 
        ///     Omi.exe: Returns true if there is Omi.exe and Omi.vshost.exe running
        ///     Omi.vshost.exe: Returns true if there is Omi.exe and Omi.vshost.exe running
        /// </remarks>
        public static bool IsCurrentProcessAlreadyRunning()
        {
            // The count includes this process itself, so any value above 1 means another match
            // exists.
            if (CountInstancesOfCurrentProcess() > 1)
                return true;
            return false;
        }

        /// <summary>
        /// Counts the instances of current process 
        /// </summary>
        /// <remarks>
        /// If executable is named 
        ///         Omi.exe: Returns 0 if there is NO Omi.exe and Omi.vshost.exe running
        ///         Omi.exe: Returns 2 if there is Omi.exe and Omi.vshost.exe running
        ///     Omi.vshost.exe: Returns 0 if there is NO Omi.exe and Omi.vshost.exe running
        ///     Omi.vshost.exe: Returns 2 if there is Omi.exe and Omi.vshost.exe running
        ///      _OMI.exe_xyz : Returns 0 if there is NO Omi.exe and Omi.vshost.exe running
        ///      _OMI.exe_xyz : Returns 2 if there is Omi.exe and Omi.vshost.exe running
        /// </remarks>
        public static int CountInstancesOfCurrentProcess()
        {
            return CountInstancesOfProcessByName(Process.GetCurrentProcess().ProcessName);
        }

        /// <summary>
        /// Counts the instances of the process of the specified name
        /// </summary>
        /// <remarks>
        /// If executable is named 
        ///         Omi.exe: exa. Returns 0 if there is NO Omi.exe and Omi.vshost.exe running
        ///         Omi.exe: exa. Returns 2 if there is Omi.exe and Omi.vshost.exe running
        ///     Omi.vshost.exe: exa. Returns 0 if there is NO Omi.exe and Omi.vshost.exe running
        ///     Omi.vshost.exe: exa. Returns 2 if there is Omi.exe and Omi.vshost.exe running
        ///      _OMI.exe_xyz : Returns 0 if there is NO Omi.exe and Omi.vshost.exe running
        ///      _OMI.exe_xyz : Returns 2 if there is Omi.exe and Omi.vshost.exe running
        /// </remarks>
        public static int CountInstancesOfProcessByName(string processNameToSearchFor)
        {
            // Stripping ".vshost" lets the debugger host and the plain executable count as the
            // same application.
            processNameToSearchFor = processNameToSearchFor.Replace(".vshost", "");

            int count = 0;

            foreach (Process p in Process.GetProcesses())
            {
                string processName = p.ProcessName.Replace(".vshost", "");
                // This is an exact name match after stripping ".vshost". For example, a search for
                // "Omi" also counts "Omi.vshost" but not "MyOmiTool".
                if (processName == processNameToSearchFor)
                    ++count;
            }
            return count;
        }

  
        /// <summary>
        /// Starts the process of the specified executable
        /// </summary>
        /// <param name="nameOfExecutable">full name including path of executable</param>
        /// <returns>bool - process could be started successfully</returns>
        /// <example>
        /// ProcessHelpers.StartProcess(@"myAuSerApp.exe");
        /// </example>
        public static bool StartProcess(string nameOfExecutable)
        {
            // The executable is always started with the "-UI" argument. A null result, for example
            // when an already running process is reused, returns false. It does not throw.
            Process process = Process.Start(nameOfExecutable, "-UI");

            if (process == null)  // success returns Process object
                return false;
           else
                return true;
        }


        /// <summary>
        /// Starts the process of the specified executable and returns a reference to that process
        /// </summary>
        /// <param name="nameOfExecutable">full name including path of executable</param>
        /// <returns>Process - the process object referencing the started process (null if failed)</returns>
        /// <example>
        /// Process overlay = Helper.StartAndGetProcess(@"myAuSerApp.exe");
        /// </example>
        public static Process StartAndGetProcess(string nameOfExecutable)
        {
            return Process.Start(nameOfExecutable, "-UI");
        }


        /// <summary>
        /// Stops the process by using the provided Process object reference
        /// </summary>
        /// <param name="p">the process object reference</param>
        /// <example>
        /// Helper.StopProcess(overlay);
        /// </example>
        public static void StopProcess(Process p)
        {
            // The process is killed only when no close message could be sent. A successful
            // CloseMainWindow does not wait for the exit.
            if (!p.CloseMainWindow())
            {
                p.Kill();
            }
        }

        /// <summary>
        /// Stops the process by using the specified executable's name
        /// </summary>
        /// <param name="nameOfExecutable">name of the process (without ".exe")</param>
        /// <example>
        /// Helper.StopProcess("myAuSerApp"); // - without the .exe
        /// </example>
        public static void StopProcess(string nameOfExecutable)
        {
            Process[] processes = Process.GetProcessesByName(nameOfExecutable);

            if (processes.Length > 1)
                logger.Warn("There are several processes by this name. Closing all " + processes.Length);

            // Every matching process ends up killed in both branches. CloseMainWindow only gives
            // the window a chance to react first.
            foreach (Process p in processes)
            {
                // try to close gracefully using close main window
                if (!p.CloseMainWindow())   
                {
                    // close main window failed - kill process
                    p.Kill();
                }
                else
                {
                    // close main window succeeded - still kill
                    p.Kill();
                }
            }
        }

    }
}
