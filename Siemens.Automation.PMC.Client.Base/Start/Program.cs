namespace Siemens.Automation.PMC.Powerconfig.Start
{
    using System;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Base.Runtime.Messages;
    using Siemens.Automation.PMC.Client.Base;
    using Siemens.Automation.PMC.Powerconfig.Base;

    /// <summary>
    /// Starts the workbench of 023 in Powerconfig mode with 031's controller plugged in.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            WorkbenchSingleton.ClientMode = WorkbenchSingleton.ClientModeEnum.Powerconfig;
            WorkbenchSingleton.PconfController = new PconfController();
            Application.Run(WorkbenchSingleton.Instance.WorkbenchView);
            // the message broker's thread, started with a device's runtime, ends with the workbench
            MessageProviderRuntimeFactory.Instance.Suspend();
        }
    }
}
