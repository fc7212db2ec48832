namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    using Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData;
    using System;

    /// <remarks>
    /// PMCRT_IMPLEMENTED CMD_EXPORTDIAGNOSTICDATA
    /// Runs CMD_EXTRACTDIAGNOSTICDATA on the device and saves the resulting diagnostic data.
    /// </remarks>
    internal class ExportDiagnosticData : MCCBDeviceAction
    {
        public ExportDiagnosticData(MCCBDevice device, string actionText) : base(device, actionText)
        {
            this.DisableProgressBar = true;
        }

        public override void Execute()
        {
            DiagnosticDataWrapper readResult = null;

            // The callback re-enables the progress bar on the sub-action and captures its result.
            // readResult stays null if the callback never runs.
            this.Device.CmdDeviceAction(
                (Properties.Command)this.Device.GetParameterSet().DictionaryCommands["ExtractDiagnosticData"],
                x =>
                {
                    x.DisableProgressBar = false;
                    readResult = ((ExtractDiagnosticData)x).Result;
                });

            // Reset the action status to ready, since ExtractDiagnosticData may have triggered
            // a prompt for user input while waiting for the "pool" to get filled
            Status.Reset();
            DiagnosticDataXmlExporter.SaveDiagnosticData(readResult.Content, this.Device.Handle.TypeId.GetDefaultText());
        }
    }
}
