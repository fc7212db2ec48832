/*
 * Switches the device's connection settings by building change-connection payloads from the
 * parameter set and the user's connection properties, posting each one as a command, and then
 * writing the two Modbus gateway service ports. When a payload changes the interface this tool is
 * currently talking through, a successful command moves the stored TCP host address and HTTP port
 * to the payload's values and refreshes the HTTP context. Later payloads and the parameter write
 * then go to the new endpoint. Any failure sets CommandFailedError.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.UdcClient;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Status;
using State = Siemens.Automation.PMC.UdcClient.Status.State;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class ChangeConnection : UDCDeviceAction,IConnectionProperties
    {
        public ChangeConnection(Device device, String text)
            : base(device, text)

        {
        }

        /// <summary>
        /// Supplies the connection values the user entered. It must be assigned before Execute,
        /// because it is invoked outside the try block and a null delegate throws there.
        /// </summary>
        public Func<Siemens.Automation.PMC.Controls.PropertyGridProperties> ConnectionProperties { get; set; }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(20);

            UdcChangeConnectionPropertiesToPayloads _payloadsGenerator = null;
            _payloadsGenerator = new UdcChangeConnectionPropertiesToPayloads();
            IEnumerable<ChangeConnectionPayload> payloads = _payloadsGenerator.GetPayloads(Device.ParameterSetProperties, ConnectionProperties());
            try
            {
                foreach (ChangeConnectionPayload payload in payloads)
                {
                    bool isDeviceResponding = false;

                    var prop = Device.ParameterSetProperties.Get<IProperty>("CommunicationInterfaceType");
                    // Using the 0 = external, 1 = internal encoding, the flag is true only when
                    // the payload reconfigures the interface in current use. For example, the
                    // value "1" with an "internal" payload sets it.
                    if ((prop.Value.ToString() == "1" && payload.Interface == "internal" )||
                        (prop.Value.ToString() == "0" && payload.Interface == "external"))
                    {
                        isDeviceResponding = true;
                    }
                    var _changeConnectionAction =
                    new PostActionCommand<ChangeConnectionPayload>(HttpCommunicationContext, payload, HttpCommunicationContext.UriProvider.GetCommandsUri(HttpCommunicationContext.UdcId, "2001"), isDeviceResponding);
                    // Blocks until the command completes, so its Status can be inspected
                    // synchronously.
                    _changeConnectionAction.ExecuteAsync().Wait();

                    // The stored host and port are replaced only after a successful change of the
                    // active interface. RefreshHttpCommunicationContext then rebuilds the context
                    // so the following commands use them.
                    if(_changeConnectionAction.Status.State == State.FinishedSuccessfully && isDeviceResponding)
                    {
                        Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(payload.IpAddress);
                        Device.Handle.Communication.Tcp.HttpPort = payload.Port.Value;

                        RefreshHttpCommunicationContext();
                    }
                    if (_changeConnectionAction.Status.State != State.FinishedSuccessfully)
                    {
                        // Returning here skips any remaining payloads and the parameter write.
                        Status.SetError<CommandFailedError>();
                        return;
                    }
                    // Each successful payload adds a two-second pause and a 40-step progress
                    // advance before the next payload or the parameter write.
                    Thread.Sleep(2000);
                    ProgressBarDialog.PerformStep(40);
                }

                List<IDeviceProperty> deviceProperties = null;
                UdcParameterWriter _parameterWriter = null;

                deviceProperties = GetDevicePropertiesToBeWritten();
                _parameterWriter = new UdcParameterWriter(HttpCommunicationContext);
                ProgressBarDialog.SetCurrentProgress(45);
                try
                {
                    _parameterWriter.WriteParameters(deviceProperties);
                    ProgressBarDialog.SetCurrentProgress(80);
                }
                catch
                {
                    // A write failure is reported but not rethrown, so the outer catch does not
                    // run for it.
                    Status.SetError<CommandFailedError>();
                }

            }
            catch (Exception)
            {
                 Status.SetError<CommandFailedError>();
            }
        }

        /// <summary>
        /// Only the external and internal Modbus gateway service ports are written after the
        /// connection change.
        /// </summary>
        public override List<IDeviceProperty> GetDevicePropertiesToBeWritten()
        {
            List<IDeviceProperty> deviceProperties = new List<IDeviceProperty>()
            {
                 Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalModbusGatewayServicePort"),
                 Device.ParameterSetProperties.Get<IDeviceProperty>("InternalModbusGatewayServicePort"),
            };
            return deviceProperties;
        }

    }
}
