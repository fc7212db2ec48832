/*
 * Sends one UDC command per service property, each switching that service on or off for one
 * interface. Execute walks the list from GetServiceProperties. For each property, GetCommandId
 * picks a command from the name and value, GetPayload picks the interface from the name, and a
 * PostActionCommand carries both. The first failed command that reports a Problem shows an error,
 * sets CommandFailedError and ends the loop.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class DownloadServiceSettings : UDCDeviceAction
    {
        public DownloadServiceSettings( Device device, string text ) : base( device, text )
        {
        }

        public override void Execute()
        {

            var serviceProperties = GetServiceProperties();
            ProgressBarDialog.PerformStep( 10 );

            try
            {
                foreach (var property in serviceProperties)
                {
                    var commandId = GetCommandId( property );
                    var payload = GetPayload( property );

                    var command =
                        new PostActionCommand<InterfacePayload>( HttpCommunicationContext, payload,
                            HttpCommunicationContext.UriProvider.GetCommandsUri( HttpCommunicationContext.UdcId, commandId ), false );

                    command.ExecuteAsync().Wait();
                    ProgressBarDialog.PerformStep( 20 );

                    // A failure that carries a Problem returns here, before the final progress
                    // step, so later properties are not sent. A failure with no Problem lets the
                    // loop go on to the next property.
                    if (command.Status.State != UdcClient.Status.State.FinishedSuccessfully)
                    {
                        if (command.Status.Problem != null)
                        {
                            FeedbackComposer.ShowCommunicationError( command.Status.Problem.Detail.ToString(), "", PmcFeedbackBoxButton.OK );
                            Status.SetError<CommandFailedError>();
                            return;
                        }
                    }
                }
                
            }
            catch (System.Exception)
            {
                Status.SetError<CommandFailedError>();
            }
            ProgressBarDialog.PerformStep( 100 );
        }

        /// <summary>
        /// Checks name fragments in a fixed order and returns the first match. Within each pair,
        /// the first id is used for any value whose text is not "0". Example:
        /// InternalArchiveServiceStartType with value 2 gives "2021", and with value 0 gives
        /// "2022". A name matching no fragment returns string.Empty.
        /// </summary>
        private string GetCommandId( IDeviceProperty property )
        {
            if (property.Name.Contains( "Identification" ))
            {
                return property.Value.ToString() != "0" ? "2009" : "2010";
            }

            if (property.Name.Contains( "Gateway" ))
            {
                return property.Value.ToString() != "0" ? "2013" : "2014";
            }

            if (property.Name.Contains( "DeviceMonitoring" ))
            {
                return property.Value.ToString() != "0" ? "2011" : "2012";
            }
            if (property.Name.Contains( "Archive" ))
            {
                return property.Value.ToString() != "0" ? "2021" : "2022";
            }
            if (property.Name.Contains( "Mindsphere" ))
            {
                return property.Value.ToString() != "0" ? "2018" : "2019";
            }
            if (property.Name.Contains( "MQTT_ServiceState" ))
            {
                return property.Value.ToString() != "0" ? "2032" : "2033";
            }
            return string.Empty;
        }

        /// <summary>
        /// Any name containing "Internal" targets the internal interface; every other name targets
        /// the external one.
        /// </summary>
        private InterfacePayload GetPayload( IDeviceProperty property )
        {
            return new InterfacePayload { Interface = property.Name.Contains( "Internal" ) ? new[] { "internal" } : new[]{ "external" } };
        }
    }
}
