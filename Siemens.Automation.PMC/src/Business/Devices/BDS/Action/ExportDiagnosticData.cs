/*
 * Runs the device's "ExtractDiagnosticData" command and hands the collected diagnostic content to
 * DiagnosticDataXmlExporter for saving, using the device type's default text as the name.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Business.Devices.BDS.Action._Helper.ExportDiagnosticData;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class ExportDiagnosticData : BDSDeviceAction
    {
        public bool BootloaderMode { get; private set; }

        public ExportDiagnosticData(BDSDevice device,string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableCommunicationError = true;
            CheckConfiguration = false;
        }

        public override void Execute()
        {
            DiagnosticDataWrapper readResult = null;
            // The callback receives the ExtractDiagnosticData action after it runs and keeps its
            // Result wrapper, so readResult stays null unless the command body actually executes.
            this.Device.CmdDeviceAction((Command)Device.GetParameterSet().DictionaryCommands["ExtractDiagnosticData"], 
                x => { readResult = ((ExtractDiagnosticData)x).Result; });

            // Saving happens only when CmdDeviceActionSucceed reports success, which keeps
            // readResult from being used while still null.
            if (Device.CmdDeviceActionSucceed)
                DiagnosticDataXmlExporter.SaveDiagnosticData(readResult.Content, Device.Handle.TypeId.GetDefaultText());
        }
    }
}
