/*
 * Reads active TCP settings for device types whose network interface may sit on a plug-in module
 * slot. It first uploads the base unit's own IPAddress and, if that matches the address being
 * contacted, falls back to the inherited holding-register routine. Otherwise it marks a slot as
 * plugged on the template device and looks for the contacted address inside that slot's PROFINET
 * data block. Slot 2 is tried only for PAC4200.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class ActiveTcpParametersReaderForDeviceWithSlots : ActiveTcpParametersReader
    {
        public ActiveTcpParametersReaderForDeviceWithSlots(IDeviceLessTcpCommunication anonymousTcpCommunication,
            TypeId typeId, CancellationTokenSource cancellationTokenSource, ThreadSafeAnonymousDevices anonymousDevices)
            : base(anonymousTcpCommunication, typeId, cancellationTokenSource, anonymousDevices)
        {
        }

        internal override TcpParameters ReadActiveTcpParameters()
        {
            if (m_CancellationTokenSource.IsCancellationRequested)
            {
                return TcpParameters.Empty;
            }

            TcpParameters tcpParameters;
            using (var anonymousProjectItem = m_AnonymousDevices.Get(m_TypeId, null))
            {
                var device = anonymousProjectItem.Handle.GetRawBody<Device>();
                // This upload runs without a Login around it. Only the inherited
                // ReadBasicTcpParameters call logs in and out.
                var uploadedIpAddress = m_AnonymousTcpCommunication.UploadOneParameter(device, "IPAddress", ModbusFunctionCodes.ReadHoldingRegisters3);
                if (uploadedIpAddress != null && uploadedIpAddress.Value.ToIPAddress().Equals(m_AnonymousTcpCommunication.IpAddress))
                {
                    tcpParameters = new TcpParameters
                    {
                        IpAddress = uploadedIpAddress.Value.ToIPAddress()
                    };
                    tcpParameters = ReadBasicTcpParameters(device, tcpParameters);
                    return tcpParameters;
                }
                // The plugged-module value must be set before uploading slot data, because the
                // slot's parameters are resolved against the template device. For PAC4200, slot 1
                // is reset to 0 before slot 2 is set, so only one slot is marked at a time.
                device.ParameterSetProperties.GetByCompareId<IProperty>("Slot1_PluggedModule").SetValue(4);
                if (TryReadProfinetModulParameters(device, "Slot1_ProfinetData", "Slot1_PROFINET_IPAddress", "Slot1_PROFINET_Subnet", "Slot1_PROFINET_Gateway", "Slot1_PROFINET_MACAddress_1", out tcpParameters))
                {
                    return tcpParameters;
                }

                // Types other than PAC4200 have only slot 1 checked. A mismatch there returns
                // Empty.
                if (m_TypeId != TypeId.PAC4200)
                {
                    return TcpParameters.Empty;
                }
                device.ParameterSetProperties.GetByCompareId<IProperty>("Slot1_PluggedModule").SetValue(0);
                device.ParameterSetProperties.GetByCompareId<IProperty>("Slot2_PluggedModule").SetValue(4);
                if (TryReadProfinetModulParameters(device, "Slot2_ProfinetData", "Slot2_PROFINET_IPAddress", "Slot2_PROFINET_Subnet", "Slot2_PROFINET_Gateway", "Slot2_PROFINET_MACAddress_2", out tcpParameters))
                {
                    return tcpParameters;
                }
                return TcpParameters.Empty;
            }
        }

        /// <summary>
        /// Succeeds only when the slot block uploads and its IP address equals the contacted
        /// address. Gateway, mask and MAC are then taken from the same uploaded block. On false the
        /// out value is a default struct with IsEmpty false, which the caller replaces with Empty.
        /// </summary>
        private bool TryReadProfinetModulParameters(Device device, string slotXProfinetInfoCompareId, string ipAddressCompareId, string subnetMaskCompareId, string gatewayCompareId, string macAddressCompareId,
            out TcpParameters tcpParameters)
        {
            tcpParameters = new TcpParameters();
            var uploadedSlot1ProfinetData = m_AnonymousTcpCommunication.UploadOneParameter(device, slotXProfinetInfoCompareId, ModbusFunctionCodes.ReadHoldingRegisters3);

            if (uploadedSlot1ProfinetData == null) { return false; }

            var slot1ProfinetParameters = uploadedSlot1ProfinetData.ParameterSetInstances;
            var slot1ProfinetIpAddress = slot1ProfinetParameters.GetByCompareId<IProperty>(ipAddressCompareId);
            if (slot1ProfinetIpAddress == null || !m_AnonymousTcpCommunication.IpAddress.Equals(slot1ProfinetIpAddress.Value.ToIPAddress()))
            {
                return false;
            }

            tcpParameters.IpAddress = slot1ProfinetIpAddress.Value.ToIPAddress();
            tcpParameters.GatewayAddress = slot1ProfinetParameters.GetByCompareId<IProperty>(gatewayCompareId).Value.ToIPAddress();
            tcpParameters.Netmask = slot1ProfinetParameters.GetByCompareId<IProperty>(subnetMaskCompareId).Value.ToIPAddress();
            tcpParameters.MacAddress = slot1ProfinetParameters.GetByCompareId<IProperty>(macAddressCompareId).Value.ToSaveString();

            return true;
        }
    }
}
