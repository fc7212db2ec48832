/*
 * Serial protocol discovery for devices reached through a UMG gateway. BootStrapDeviceCategory
 * probes one Modbus address with a fixed sequence of reads, and tries each device family only when
 * the categorizer says the search includes it. It returns the first family whose probe answers,
 * and Unknown if none does. IdentifyAtc reports any ATC found this way as an ATC5300 with empty
 * identification strings.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Devices.ATC6300.Modbus;
using Siemens.Automation.PMC.Business.Devices.ATC6500;
using Siemens.Automation.PMC.Business.Devices.ATC6500.Action;
using Siemens.Automation.PMC.Business.Devices.PAC1500;
using Siemens.Automation.PMC.Business.Devices.PAC3200;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Devices.Sentron3VL;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    class SerialDiscoverProtocolBehindUmg:SerialDiscoverProtocol
    {
        protected override SerialBasicIdentificationResult BootStrapDeviceCategory(IModbusTransport modbusTransport, int modbusAddress, int timeoutMillisecs)
        {
            // Order matters here: the first probe that answers wins. A device answering this IM0
            // read at 64001 is classed as PAC even if a later probe would also fit it. Each probe
            // that fails may cost up to the full timeout before the next one starts.
            if (SerialDeviceCategorizer.HasPacProtocolLike())
            {
                if (!modbusTransport.GetIm0(modbusAddress, timeoutMillisecs, 64001)
                    .IsNullObject)
                {
                    // a UMG identification is always the PAC-Class-0-identification
                    return SerialBasicIdentificationResult.Pac;
                }
            }

            if (SerialDeviceCategorizer.HasOldBreaker())
            {
                if (DiscoverBreakerType(modbusTransport, modbusAddress, timeoutMillisecs) != null)
                {
                    return SerialBasicIdentificationResult.OldBreaker;
                }
            }
            if (SerialDeviceCategorizer.HasDevice(TypeId.PAC1500) || SerialDeviceCategorizer.HasDevice(TypeId.ATC5300))
            {
                // Reads one holding register at 4099. Only the call state is checked, never the
                // value, so any device answering this read is classed as AtcOrPac1500Rtu.
                IModbusResponse identificationResponse = modbusTransport.ReadHoldingRegisters(modbusAddress,
                    timeoutMillisecs, 4099, 1);
                if (((identificationResponse != null) && (identificationResponse.CallState == CallStateEnum.Finished)))
                {
                    return SerialBasicIdentificationResult.AtcOrPac1500Rtu;
                }
            }
            if (SerialDeviceCategorizer.HasDevice(TypeId.ATC6300))
            {
                // Builds a throwaway ATC6300 action on a new item, with an empty second argument,
                // only to run its IM0 read through a serial master at this address. Convert.ToByte
                // throws OverflowException for an address outside 0–255.
                ATC6x00ModbusMaster atc6300Master = new ATC6x00ModbusMaster(new ModbusSerialMaster(Convert.ToByte(modbusAddress), modbusTransport), ATC6300DeviceAction.AddressContainer);
                IMData im0Data = new ATC6300DeviceAction(ATC6300Device.NewItem(), "") {Master = atc6300Master}.GetDeviceIM0Data();
                // Unlike the earlier probes, this one needs both a finished call and the exact
                // ATC6300 order ID. Another device that answers the IM0 read therefore falls
                // through.
                if (im0Data.CallState == CallStateEnum.Finished && im0Data.OrderID == ATC6300DeviceAction.DeviceOrderID)
                {
                    return SerialBasicIdentificationResult.Atc6300;
                }
            }
            if (SerialDeviceCategorizer.HasDevice(TypeId.ATC6500))
            {
                // Same probe as for ATC6300, but with the ATC6500 address container and order ID.
                ATC6x00ModbusMaster atc6500Master = new ATC6x00ModbusMaster(new ModbusSerialMaster(Convert.ToByte(modbusAddress), modbusTransport), ATC6500DeviceAction.AddressContainer);
                IMData im0Data = new ATC6500DeviceAction(ATC6500Device.NewItem(), "") { Master = atc6500Master }.GetDeviceIM0Data();
                if (im0Data.CallState == CallStateEnum.Finished && im0Data.OrderID == ATC6500DeviceAction.DeviceOrderID)
                {
                    return SerialBasicIdentificationResult.Atc6500;
                }
            }
            if (SerialDeviceCategorizer.Has3WL10())
            {
                // the broken old universal gateway does not return an IM0, so we read the inputregister
                IModbusResponse identificationResponse = modbusTransport.ReadInputRegisters(modbusAddress,
                    timeoutMillisecs, 4514, 8);
                // As with the 4099 probe, a finished read of the eight input registers at 4514 is
                // enough; the values are not checked.
                if (((identificationResponse != null) && (identificationResponse.CallState == CallStateEnum.Finished)))
                {
                    return SerialBasicIdentificationResult.Sentron3WL10;
                }
            }
            return SerialBasicIdentificationResult.Unknown;
        }

        /// <summary>
        /// The isAscii argument is never used, and DiscoverAtc is always called with false.
        /// </summary>
        protected override DeviceIdentificationData IdentifyAtc(IModbusTransport serialTransport, int modbusAddress,
            int timeoutMillisecs, bool isAscii=false)
        {
            // Returns null when no ATC answers. Otherwise it returns identification for this
            // address, typed ATC5300 with empty strings and the final flag true.
            if (!DiscoverAtc(serialTransport, modbusAddress, timeoutMillisecs, false)) return null;
            return new DeviceIdentificationData(modbusAddress, TypeId.ATC5300, "", "", "", "", true);
        }

    }
}
