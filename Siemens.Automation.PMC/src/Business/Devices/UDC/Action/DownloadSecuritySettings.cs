/*
 * Writes a fixed set of service and firewall parameters from the device's parameter set to the UDC
 * in one call, and moves the progress dialog from 10 to 100 along the way. Execute gets the list
 * from GetDevicePropertiesToBeWritten and passes it to a UdcParameterWriter bound to the action's
 * HTTP context. Any exception from the write becomes a CommandFailedError status instead of
 * leaving the method.
 */
using System.Collections.Generic;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.UdcClient;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// Action for downloading security settings to a UDC.
    /// </summary>
    public class DownloadSecuritySettings : UDCDeviceAction
    {
        public DownloadSecuritySettings( Device device, string text ) : base( device, text ) { }

        /// <summary>
        /// Progress is set to fixed marks: 10 before the list is built, 20 before writing, 80 only
        /// after a write that did not throw, and 100 in every case. A failed write therefore jumps
        /// from 20 straight to 100.
        /// </summary>
        public override void Execute()
        {
            ProgressBarDialog.SetCurrentProgress( 10 );

            var propertiesToBeWritten = GetDevicePropertiesToBeWritten();

            var writer = new UdcParameterWriter( HttpCommunicationContext );

            ProgressBarDialog.SetCurrentProgress( 20 );

            try
            {
                // All 30 properties go out in a single WriteParameters call. If it throws, the 80
                // mark is skipped and the error is recorded in Status rather than rethrown.
                writer.WriteParameters( propertiesToBeWritten );
                ProgressBarDialog.SetCurrentProgress( 80 );
            }
            catch (System.Exception)
            {
                Status.SetError<CommandFailedError>();
            }

            ProgressBarDialog.SetCurrentProgress( 100, "" );
            // Holds the action for half a second after the bar reaches 100, before Execute
            // returns.
            Thread.Sleep( 500 );
        }

        /// <summary>
        /// Returns 30 properties in a fixed order: ten service settings, then five
        /// Enabled/IpAddressCidrNetmask pairs for the external firewall and five for the internal
        /// one. Each entry is looked up by its exact name in the device's ParameterSetProperties.
        /// Adding a setting to the download means adding that parameter name to this list.
        /// </summary>
        public override List<IDeviceProperty> GetDevicePropertiesToBeWritten()
        {
            return new List<IDeviceProperty>()
            { 
                //services
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalWebServerServiceWriteProtection" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalWebServerServiceStartType" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalIdentificationServiceStartType" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalModbusGatewayServiceStartType" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalModbusGatewayServicePort" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalIdentificationServiceStartType" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalDeviceMonitoringServiceStartType" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalArchiveServiceStartType" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalModbusGatewayServiceStartType" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalModbusGatewayServicePort" ),

                //firewall
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall1_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall1_IpAddressCidrNetmask" ), 
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall2_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall2_IpAddressCidrNetmask" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall3_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall3_IpAddressCidrNetmask" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall4_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall4_IpAddressCidrNetmask" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall5_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "ExternalFirewall5_IpAddressCidrNetmask" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall1_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall1_IpAddressCidrNetmask" ), Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall2_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall2_IpAddressCidrNetmask" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall3_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall3_IpAddressCidrNetmask" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall4_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall4_IpAddressCidrNetmask" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall5_Enabled" ),
                Device.ParameterSetProperties.Get<IDeviceProperty>( "InternalFirewall5_IpAddressCidrNetmask" )
            };
        }
    }
}
