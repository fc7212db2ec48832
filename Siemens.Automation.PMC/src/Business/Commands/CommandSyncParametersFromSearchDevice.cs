/*
 * Asks the user to confirm, then copies the communication settings found by a device search into
 * the project items the user matched them to. Each search result is dispatched by its concrete
 * type: IP-less Ethernet, direct serial, serial behind a gateway, PROFIBUS and, last, TCP subnet.
 * The first Try method whose cast succeeds handles the result, and the rest are skipped. Results
 * with an empty TypeId are dropped at construction, and results without a selected handle or
 * communication object are ignored. Firmware versions are written only when the search returned
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Controls.DeviceSearch.Profibus;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway;
using Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet;
using Siemens.Automation.PMC.Utils;
using System.Net;
using PropProperties = Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Commands
{
    internal class CommandSyncParametersFromSearchDevice : CommandBase
    {
        private readonly IDeviceInfo[] m_DeviceInfos;
        private readonly IFeedbackHandler m_FeedbackHandler;

        public CommandSyncParametersFromSearchDevice(IEnumerable<IDeviceInfo> deviceInfos, IFeedbackHandler feedBackHandler)
            :base(() => Resources.CommandSyncCommParameters_Text, CommandType.Normal)
        {
            // Filters once and copies into an array, so later changes to the source sequence don't
            // change which devices Do visits.
            m_DeviceInfos = deviceInfos.Where(x => x.TypeId != TypeId.Empty).ToArray();
            m_FeedbackHandler = feedBackHandler;
        }

        protected override CommandResult Do()
        {
            var dlgResult = m_FeedbackHandler.Show(PMC.Properties.Resource.syncCommParameters_Text, "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            
            // Processes pending window messages so the closed dialog is handled before the updates
            // run.
            System.Windows.Forms.Application.DoEvents();
            if(dlgResult != System.Windows.Forms.DialogResult.Yes)
            {
                // Declining is reported as Success rather than Canceled, so to the caller a No
                // answer looks like a completed command that changed nothing.
                return CommandResult.Success;
            }

            foreach (var deviceInfo in m_DeviceInfos)
            {
                SetCommunicationParameters(deviceInfo);
            }

            return CommandResult.Success;
        }

        private static void SetCommunicationParameters(IDeviceInfo deviceInfo)
        {
            var projectItemHandle = deviceInfo.SelectedHandle;

            // A device with no selected project item or no communication object is skipped without
            // any message.
            if (deviceInfo.SelectedHandle == null || deviceInfo.SelectedHandle.Communication == null) return;

            // The chain stops at the first Try method that recognizes the result type. TCP subnet
            // is tried last, so its return value is not needed, and an unrecognized type passes
            // through with no change.
            if (TrySetIpLessParameters(deviceInfo, projectItemHandle)) return;
            if (TrySetSerialDirectParameters(deviceInfo, projectItemHandle)) return;
            if (TrySetSerialBehindGatewayParameters(deviceInfo, projectItemHandle)) return;
            if (TrySetProfibusParameters(deviceInfo, projectItemHandle)) return;

            TrySetTcpParameters(deviceInfo, projectItemHandle);
        }

        private static bool TrySetTcpParameters(IDeviceInfo deviceInfo, IProjectItemHandle handle)
        {
            var tcpSubnetDevice = deviceInfo as TcpSubnetDevice;
            if (tcpSubnetDevice == null) return false;

            // Converts the found IP address into the project's host address form; MAC, mask,
            // gateway and order number are copied as the search reported them.
            handle.Communication.Tcp.HostAddress = Business.HostAddress.FromIpAddress(tcpSubnetDevice.IpAddress);
            handle.Communication.Tcp.MacAddress = tcpSubnetDevice.MacAddress;
            handle.Communication.Tcp.SubnetMask = tcpSubnetDevice.NetMask;
            handle.Communication.Tcp.Gateway = tcpSubnetDevice.GatewayIpAddress;
            handle.Communication.OrderNumber = tcpSubnetDevice.OrderNumber;
            return true;
        }

        private static bool TrySetIpLessParameters(IDeviceInfo deviceInfo, IProjectItemHandle handle)
        {
            var ipLessDevice = deviceInfo as IpLessDevice;
            if (ipLessDevice == null) return false;

            // Addressing comes from the device's OldAddress record rather than from fields on the
            // result itself.
            handle.Communication.Tcp.HostAddress = Business.HostAddress.FromIpAddress(ipLessDevice.OldAddress.IpAddress);
            handle.Communication.Tcp.MacAddress = ipLessDevice.MacAddressString;
            handle.Communication.Tcp.SubnetMask = ipLessDevice.OldAddress.NetMask;
            handle.Communication.Tcp.Gateway = ipLessDevice.OldAddress.GatewayAddress;
            handle.Communication.OrderNumber = ipLessDevice.OrderNumber;
            handle.Communication.PlantIdentifier = ipLessDevice.PlantIdentifier;

            if (ipLessDevice.FirmwareVersion != null)
                CompareSearchParameters.SetFirmwareVersion(handle, ipLessDevice.FirmwareVersion);
            
            // Connects with CheckConfiguration turned off, so no configuration comparison runs on
            // this connection, and then disconnects.
            handle.GetBody<PMC.Business.Devices.Device>().CommunicationChannel.Connect(x => x.CheckConfiguration = false);
            handle.GetBody<PMC.Business.Devices.Device>().CommunicationChannel.Disconnect();
            handle.GetBody<PMC.Business.Devices.Device>().CommunicationChannel.Disconnect();

            // Only ET200_S interfaces go on to the slot check; every other IP-less device is
            // finished here.
            if (handle.Communication.DeviceInterface != DeviceInterface.ET200_S)
                return true;

            ProjectItem projectItem = handle.GetBody();

            // When slot 1 holds a PROFINET module whose configured MAC matches the found MAC, that
            // module's own subnet and gateway parameters replace the values taken from OldAddress
            // above. Slot 2 gets the same check below; if both match, slot 2's values win because
            // they are written last.
            if (projectItem.Handle.Communication.Slot1 == (int)Devices.PacDeviceAction.ModuleTypeEnum.ProfinetModule && 
                projectItem.ParameterSetProperties.GetByCompareId<PropProperties.IProperty>("Slot1_PROFINET_MACAddress_1").Value.ToString() == ipLessDevice.MacAddressString)
            {
                handle.Communication.Tcp.SubnetMask = IPAddress.Any;
                handle.Communication.Tcp.SubnetMask = projectItem.ParameterSetProperties.GetByCompareId<PropProperties.IProperty>("Slot1_PROFINET_Subnet").Value.ToIPAddress();
                handle.Communication.Tcp.Gateway = IPAddress.Any;
                handle.Communication.Tcp.Gateway = projectItem.ParameterSetProperties.GetByCompareId<PropProperties.IProperty>("Slot1_PROFINET_Gateway").Value.ToIPAddress();
            }
            if (projectItem.Handle.Communication.Slot2 == (int)Devices.PacDeviceAction.ModuleTypeEnum.ProfinetModule &&
                projectItem.ParameterSetProperties.GetByCompareId<PropProperties.IProperty>("Slot2_PROFINET_MACAddress_1").Value.ToString() == ipLessDevice.MacAddressString)
            {
                handle.Communication.Tcp.SubnetMask = IPAddress.Any;
                handle.Communication.Tcp.SubnetMask = projectItem.ParameterSetProperties.GetByCompareId<PropProperties.IProperty>("Slot2_PROFINET_Subnet").Value.ToIPAddress();
                handle.Communication.Tcp.Gateway = IPAddress.Any;
                handle.Communication.Tcp.Gateway = projectItem.ParameterSetProperties.GetByCompareId<PropProperties.IProperty>("Slot2_PROFINET_Gateway").Value.ToIPAddress();
            }

           
            return true;
        }

        private static bool TrySetSerialDirectParameters(IDeviceInfo deviceInfo, IProjectItemHandle handle)
        {
            var serialDirectDevice = deviceInfo as SerialDirectDevice;
            if (serialDirectDevice == null) return false;

            // Only these three types get the Modbus RS485 interface in slot 1, while every direct
            // serial device gets BD_RS485 as its device interface.
            if (serialDirectDevice.TypeId == TypeId.PAC3200 || serialDirectDevice.TypeId == TypeId.PAC4200 || serialDirectDevice.TypeId == TypeId.ATC5300)
            {
                handle.Communication.Slot1 = DeviceInterface.Modbus_RS485;
            }
            handle.Communication.DeviceInterface = DeviceInterface.BD_RS485;

            // The PC interface is the name of the serial port the search used.
            handle.Communication.PCInterface = serialDirectDevice.SerialPortParameters.PcInterfacePortData.Name;
            if (serialDirectDevice.DeviceIdentificationData.FirmwareVersion != null)
                CompareSearchParameters.SetFirmwareVersion(handle, serialDirectDevice.DeviceIdentificationData.FirmwareVersion);

            handle.Communication.ModbusAddress = serialDirectDevice.DeviceIdentificationData.ModbusAddress;

            handle.Communication.Rs485.BaudRate = serialDirectDevice.SerialPortParameters.BaudRate;
            // Combines the search's data bits, parity and stop bits into one Format value, for
            // example 8 data bits, even parity and 1 stop bit.
            handle.Communication.Rs485.Format = Format.FromSerialPort(serialDirectDevice.SerialPortParameters.Format.DataBits, serialDirectDevice.SerialPortParameters.Format.Parity, serialDirectDevice.SerialPortParameters.Format.StopBits);
            handle.Communication.Rs485.Protocol = serialDirectDevice.SerialPortParameters.SerialProtocolType;
            return true;
        }

        private static bool TrySetSerialBehindGatewayParameters(IDeviceInfo deviceInfo, IProjectItemHandle handle)
        {
            var serialDeviceBehindGateway = deviceInfo as SerialDeviceBehindGateway;
            if (serialDeviceBehindGateway == null) return false;

            // Looks up the gateway in the same project index by the host name the search recorded.
            var hostDeviceHandle = handle.Index.Items.Get(serialDeviceBehindGateway.HostDeviceHandle.Name);
            if (!hostDeviceHandle.IsNotNull())
            {
                // A missing gateway is only traced as an error and the method still returns true,
                // so no other Try method gets this result and its parameters stay unchanged.
                FeedbackHandler.Trace(() => PMC.Properties.Resource.GatewayParentDeviceNotFound_ParametersNotSynchronized_CAT_MESSAGE.FormatString(serialDeviceBehindGateway.HostDeviceHandle.Name), null, () => TraceMessageType.Error);
            }
            else
            {
                var gateway = hostDeviceHandle.GetService<IGatewayDevice>();
                // Registers this item as a slave of the gateway before its Modbus address, serial
                // number and order number are written.
                gateway.AddSlave(handle, false);

                handle.Communication.ModbusAddress = serialDeviceBehindGateway.ModbusAddress;
                handle.Communication.SerialNumber = serialDeviceBehindGateway.DeviceIdentificationData.SerialNumber;
                handle.Communication.OrderNumber = serialDeviceBehindGateway.DeviceIdentificationData.Mlfb;

                if (serialDeviceBehindGateway.DeviceIdentificationData.FirmwareVersion != null)
                    CompareSearchParameters.SetFirmwareVersion(handle, serialDeviceBehindGateway.DeviceIdentificationData.FirmwareVersion);
            }

            return true;
        }

        private static bool TrySetProfibusParameters(IDeviceInfo deviceInfo, IProjectItemHandle handle)
        {
            var profibusDevice = deviceInfo as ProfibusDevice;
            if (profibusDevice == null) return false;
            // Switches on the TypeId's string form. The two named breaker types set a COM dropdown
            // entry on their own device bodies. Every other type gets a PROFIBUS module in slot 1
            // and BD_PROFIBUS as its device interface. All branches use the S7Dos PC interface and
            // the found PROFIBUS address.
            switch (profibusDevice.TypeId.ToString())
            {
                case "Sentron3VL":
                    var device3VL = handle.GetBody<Devices.Sentron3VL.Sentron3VLDevice>();
                    device3VL.ParameterSetProperties.Get<Properties.IProperty>("COM").SetDropDownValue("COM_COM10");
                    handle.Communication.PCInterface = "S7Dos";
                    handle.Communication.Profibus.Address = profibusDevice.ProfibusAddress;
                    break;
                case "Sentron3WL":
                    var device3WL = handle.GetBody<Devices.Sentron3WL.Sentron3WLDevice>();
                    device3WL.ParameterSetProperties.Get<Properties.IProperty>("COM").SetDropDownValue("COM_COM15");
                    handle.Communication.PCInterface = "S7Dos";
                    handle.Communication.Profibus.Address = profibusDevice.ProfibusAddress;
                    break;
                default:
                    handle.Communication.Slot1 = (int)Devices.PacDeviceAction.ModuleTypeEnum.ProfibusModule;
                    handle.Communication.PCInterface = "S7Dos";
                    handle.Communication.DeviceInterface = DeviceInterface.BD_PROFIBUS;
                    handle.Communication.Profibus.Address = profibusDevice.ProfibusAddress;
                    break;
            }
            // Without additional data only the address settings apply, because the plant
            // identifier and firmware come from that data.
            if (profibusDevice.AdditionalData == null) return true;
            handle.Communication.PlantIdentifier = profibusDevice.AdditionalData.PlantIdentifier;
            if (profibusDevice.AdditionalData.FirmwareVersion != null)
                CompareSearchParameters.SetFirmwareVersion(handle, profibusDevice.AdditionalData.FirmwareVersion);
            return true;
        }
    }
}
