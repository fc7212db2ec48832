/*
 * Reads a 3WL device's communication settings and stores them in its property set. It chooses the
 * source by which marker names the ConnectionProperties delegate returns. A Modbus address marker
 * wins over Profibus, which wins over IP. Modbus and IP settings come from holding-register blocks
 * read through Master, while Profibus only copies the address the handle already holds. A failed
 * read sets Status from the call state and stops.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;
using System.Linq;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class ReadConnectionSettings : Sentron3WLDeviceAction, IConnectionProperties
    {
        public ReadConnectionSettings(Device device, string actionText)
            : base(device, actionText)
        {

        }
        public override void Execute()
        {
            // The delegate is invoked anew for each check, with no null check, so it must be
            // assigned before Execute.
            if (ConnectionProperties().Any(x => x.Name == "__ModbusAddress"))
            {
                IModbusResponseWithData<ushort[]> ethernetDetails = Master.ReadHoldingRegisters(
                    Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS160DataChannel"));
                if (ethernetDetails.CallState != CallStateEnum.Finished)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug(Resource.strNewRS485ConnFailed);
                    }
                    
                    Status.SetFromCallStateEnum(ethernetDetails.CallState);
                    return;
                }

                // Register 2's low byte is the address. Register 24 packs the baud-rate code in
                // its high byte and the bit settings in its low byte, e.g. 0x0312 gives codes 3
                // and 0x12.
                Device.ParameterSetProperties.Get<IProperty>("ModbusAddress").SetValueRaw(ethernetDetails.Result[2] % 0x100);
                Device.ParameterSetProperties.Get<IProperty>("CommunicationBaudRate").SetValueRaw(
                    Device.BaudrateFromInt(ethernetDetails.Result[24] / 0x100));
                Device.ParameterSetProperties.Get<IProperty>("CommunicationBitSettings").SetValueRaw(
                    Device.BitSettingsFromInt(ethernetDetails.Result[24] % 0x100));
                return;
            }
            if (ConnectionProperties().Any(x => x.Name == "__ProfibusAddress"))
            {
                // No device read happens here.
                Device.ParameterSetProperties.Get<IProperty>("ProfibusAddress").SetValueRaw(Device.Handle.Communication.Profibus.Address);
                return;
            }
            if (ConnectionProperties().Any(x => x.Name == "__IPAddress"))
            {
                IModbusResponseWithData<ushort[]> ethernetDetails = Master.ReadHoldingRegisters(
                    Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS161DataChannel"));
                if (ethernetDetails.CallState != CallStateEnum.Finished)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug(Resource.strNewRS485ConnFailed);
                    }
                    
                    Status.SetFromCallStateEnum(ethernetDetails.CallState);
                    return;
                }
                LoadEthernetParameters(ethernetDetails);

                // The station name is optional. If its read fails, the Ethernet values above are
                // already stored but Status still reports the failure.
                if (ConnectionProperties().Any(x => x.Name == "__StationName"))
                {
                    IModbusResponseWithData<ushort[]> nameDetails = Master.ReadHoldingRegisters(
                    Device.ParameterSetChannels.Get<IAddress>("Internal/DataSetData/DS163DataChannel"));
                    if (nameDetails.CallState != CallStateEnum.Finished)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug(Resource.strNewRS485ConnFailed);
                        }

                        Status.SetFromCallStateEnum(nameDetails.CallState);
                        return;
                    }
                    LoadStationName(nameDetails);
                }
            }
        }

        /// <summary>
        /// Block layout by register: IP 3–4, subnet mask 5–6 and gateway 7–8 (two registers each),
        /// port 13, subnet firewall protection 14, MAC addresses 15–17, 18–20 and 21–23, firmware
        /// version 26–29. Register 29 is the highest index read.
        /// </summary>
        private void LoadEthernetParameters(IModbusResponseWithData<ushort[]> ethernetDetails)
        {
            Device.ParameterSetProperties.Get<IProperty>("Port").SetValueRaw(ethernetDetails.Result[13]);
            Device.ParameterSetProperties.Get<IProperty>("MACAddress").SetValueRaw(
                Device.MacAddressFromTransportValue(ethernetDetails.Result.Skip(15).Take(3).ToArray()));
            Device.ParameterSetProperties.Get<IProperty>("MACAddressP1").SetValueRaw(
                Device.MacAddressFromTransportValue(ethernetDetails.Result.Skip(18).Take(3).ToArray()));
            Device.ParameterSetProperties.Get<IProperty>("MACAddressP2").SetValueRaw(
                Device.MacAddressFromTransportValue(ethernetDetails.Result.Skip(21).Take(3).ToArray()));
            Device.ParameterSetProperties.Get<IProperty>("VersionFirmwareBinary").SetValueRaw(
                Device.FirmwareVersionFromTransportValue(ethernetDetails.Result.Skip(26).Take(4).ToArray()));
            Device.ParameterSetProperties.Get<IProperty>("IPAddress").SetValueRaw(
                Device.IpAddressFromTransportValue(ethernetDetails.Result.Skip(3).Take(2).ToArray()));
            Device.ParameterSetProperties.Get<IProperty>("SubnetMask").SetValueRaw(
                Device.IpAddressFromTransportValue(ethernetDetails.Result.Skip(5).Take(2).ToArray()));
            Device.ParameterSetProperties.Get<IProperty>("Gateway").SetValueRaw(
                Device.IpAddressFromTransportValue(ethernetDetails.Result.Skip(7).Take(2).ToArray()));
            Device.ParameterSetProperties.Get<IProperty>("SubnetFirewallProtection").SetValueRaw(ethernetDetails.Result[14]);
        }

        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        /// <summary>
        /// The name is the 0x78 (120) registers starting at register 2; Take yields fewer if the
        /// response is shorter.
        /// </summary>
        private void LoadStationName(IModbusResponseWithData<ushort[]> ethernetDetails)
        {
            String nameString = Device.BytesToString(
                ethernetDetails.Result.Skip(2).Take(0x78).ToArray()
                );
            Device.ParameterSetProperties.Get<IProperty>("StationName").SetValueRaw(nameString);
        }
    }
}
