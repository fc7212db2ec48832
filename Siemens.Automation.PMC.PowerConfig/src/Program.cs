using System;
using System.IO;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.PowerConfig.Helpers;
using Siemens.Automation.PMC.Utils.Logging.Logger;

namespace Siemens.Automation.PMC.PowerConfig
{
	internal static class Program
	{
		/// <summary>
		/// A call of the engineering system (-Tpf) is handed to a running copy that holds its
		/// project; otherwise the main window starts, behind the splash screen it closes when shown.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			ConfigureLogging();

			var cmdLine = new CommandLinePowerConfig();
			cmdLine.Parse(args);
			if (cmdLine.IsTpfMode && new IpcServerFinder().ActivateRunningInstance(new Tpf().Parse(cmdLine.Tpf)))
			{
				return;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			FormAbout.SplashScreen(false);
			Application.Run(new FormMain());
		}

		/// <summary>
		/// log4net writes to Siemens.Automation.PMC.PowerConfig.Log.log in the program's log folder.
		/// </summary>
		private static void ConfigureLogging()
		{
			var appender = new RollingFileAppender
			{
				File = Path.Combine(BufferType.CommonLogFolder, "Siemens.Automation.PMC.PowerConfig.Log.log"),
				AppendToFile = true,
				RollingStyle = RollingFileAppender.RollingMode.Size,
				MaxSizeRollBackups = 5,
				MaximumFileSize = "10MB",
				Layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline")
			};
			appender.ActivateOptions();
			BasicConfigurator.Configure(appender);
		}
	}
}
