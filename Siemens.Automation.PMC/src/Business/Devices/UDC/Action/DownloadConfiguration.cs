/*
 * Writes the device's configuration parameters to the UDC over the HTTP context after the standard
 * confirmation, advancing the progress dialog from 10 to 100. The property list comes from the
 * base GetDevicePropertiesToBeWritten, which this class does not override.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.UdcClient;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Models;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Status;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class DownloadConfiguration : UDCDeviceAction
    {
        public DownloadConfiguration(Device device, String text)
            : base(device, text) 
        { }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.SetCurrentProgress(10);

            List<IDeviceProperty> deviceProperties = null;
            UdcParameterWriter _parameterWriter = null;

            deviceProperties = GetDevicePropertiesToBeWritten();
            _parameterWriter = new UdcParameterWriter(HttpCommunicationContext);
            ProgressBarDialog.SetCurrentProgress(20);
            try
            {
                _parameterWriter.WriteParameters(deviceProperties);
                ProgressBarDialog.SetCurrentProgress(80);
            }
            catch (Exception ex)
            {
                // A write failure is shown to the user as an error box with the exception message,
                // an empty caption and an OK button. Status is not set, and execution continues to
                // the final progress update.
                System.Windows.Forms.DialogResult result = Siemens.Automation.PMC.Utils.FeedbackHandler.Show(ex.Message.ToString(),"" ,
                                                                                                Siemens.Automation.PMC.Controls.PmcFeedbackBoxButton.OK,
                                                                                                Siemens.Automation.PMC.Controls.PmcFeedbackBoxIcon.Error, 
                                                                                                Siemens.Automation.PMC.Controls.PmcFeedbackBoxAcceptButton.OK);

            }

            // Progress reaches 100 whether or not the write succeeded. The thread then sleeps for
            // half a second before Execute returns.
            ProgressBarDialog.SetCurrentProgress(100, String.Empty);
            Thread.Sleep(500);
        }
    }
}
