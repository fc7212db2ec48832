/*
 * Reads the command-line switches, sends log4net output to a log file, then picks an operation
 * mode and the source folders. Only Install does work, passing the three folder values to
 * S7DosInstaller.Create and running the installer it returns. Logging is configured before
 * anything is logged, and the unhandled-exception hook added afterwards writes into that log.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

using log4net;
using log4net.Config;

namespace Siemens.Automation.LORRETOR.SetupS7Dos
{
    internal class Program
    {
        // used by log4net to get information of the executing class
        private static readonly ILog s_Logger = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        private static int Main(string[] args)
        {
            // With fewer than three arguments, the arguments are printed to the console and the
            // program exits before logging is set up; for example '/install /s7dosx64 dir' has
            // three arguments and passes.
            if (!(args.Length > 2))
            {
                Console.WriteLine("Invalid args: {0}", string.Join(" ", args));
                return 0;
            }
            
            // Takes the argument right after '/log'; if '/log' is absent or last, the result is
            // null.
            var logfileArg = args
                .SkipWhile(x => x != "/log")
                .Skip(1)
                .FirstOrDefault();

            if (string.IsNullOrEmpty(logfileArg))
            {
                // The string form of AssemblyName is the full display name, with version and
                // culture, so that whole text becomes the file name in the temp folder.
                logfileArg = Path.Combine(Path.GetTempPath(), string.Format("{0}.log", typeof(Program).Assembly.GetName()));
            }

            string executable = new Uri(typeof(Program).Assembly.CodeBase).LocalPath;

            // Set before the configuration is loaded, so the configuration can read this property
            // when it creates the log file.
            log4net.GlobalContext.Properties["LogFileName"] = logfileArg;
            XmlConfigurator.ConfigureAndWatch(new FileInfo(executable + ".config"));

            s_Logger.InfoFormat("Arguments: {0}", string.Join(" ", args));
            s_Logger.InfoFormat("Environment.Is64BitProcess={0}", Environment.Is64BitProcess);

            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            var mode = OperationMode.None;
            var s7Dosx86 = "";
            var s7Dosx64 = "";
            var s7Dosxwow = "";
            // Later mode switches override earlier ones. A folder switch consumes the next
            // argument, so one given last indexes past the array and throws. Unknown switches are
            // skipped, including '/log' and its value.
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                switch (arg)
                {
                    case "/install":
                        mode = OperationMode.Install;
                        break;

                    case "/repair":
                        mode = OperationMode.Repair;
                        break;

                    case "/uninstall":
                        mode = OperationMode.Uninstall;
                        break;

                    case "/s7dosx86":
                        s7Dosx86 = args[++i];
                        break;

                    case "/s7dosx64":
                        s7Dosx64 = args[++i];
                        break;

                    case "/s7doswow":
                        s7Dosxwow = args[++i];
                        break;
                }
            }

            s_Logger.InfoFormat("Found operation mode={0}", mode);

            switch (mode)
            {
                case OperationMode.None:
                    break;

                case OperationMode.Install:
                    S7DosInstaller.Create(s7Dosx86, s7Dosx64, s7Dosxwow).Run();
                    break;

                case OperationMode.Repair:
                    break;

                case OperationMode.Uninstall:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return 0;
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleUnhandledException(e.ExceptionObject);
        }

        /// <summary>
        /// The exception object is not always an Exception, so any other object is logged with its
        /// type and string form.
        /// </summary>
        private static void HandleUnhandledException(object o)
        {
            var exc = o as Exception;
            if (exc != null)
            {
                s_Logger.Error(exc.Message, exc);
            }
            else
            {
                s_Logger.Error("Caught unhandled exception = " + o.GetType() + " FullText = " + o);
            }
        }
    }
}
