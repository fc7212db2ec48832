/*
 * Reads the device's parameters and then its service states from the UDC into the local parameter
 * set. Parameters are read from "parameters" first. CommunicationInterfaceType is then set to 0
 * when the handle's host and HTTP port match ExternalIpAddress and ExternalHttpPort, and to 1
 * otherwise. Finally, services are read from "datapoints".
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class UploadConfiguration : UDCDeviceAction
    {
        public UploadConfiguration(Device device, string text) : base(device, text)
        {
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep( 10 );

            var propertiesToBeRead = GetDevicePropertiesToBeRead(Device);
            var reader = new UdcPropertyReader( this, HttpCommunicationContext, propertiesToBeRead, "parameters" );
            // A failed parameter read sets CommandFailedError but does not stop the interface
            // check or the service read.
            try
            {
                reader.Read(propertiesToBeRead.Count);

                ProgressBarDialog.PerformStep( 80 );
            }
            catch (System.Exception)
            {
                Status.SetError<CommandFailedError>();
            }

            var comInterfaceType = Device.ParameterSetProperties.Get<IProperty>("CommunicationInterfaceType");

            if (Device.Handle.Communication.Tcp.HostAddress.ToDisplayString() == Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalIpAddress").Value.ToString())
            {
                if (Device.Handle.Communication.Tcp.HttpPort.ToString() == Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalHttpPort").Value.ToString())
                {
                    comInterfaceType.SetValue(0);
                }
                else
                {
                    comInterfaceType.SetValue( 1 );
                }
            }
            else
            {
                comInterfaceType.SetValue( 1 );
            }

            var propertiesToBeReadServices = GetServiceProperties();
            // This read is outside any try, so an exception here propagates out of Execute and the
            // final progress step is skipped.
            var readerServices = new UdcPropertyReader( this, HttpCommunicationContext, propertiesToBeReadServices, "datapoints" );
            readerServices.Read(80);
            ProgressBarDialog.PerformStep( 100 );
        }
    }
}
