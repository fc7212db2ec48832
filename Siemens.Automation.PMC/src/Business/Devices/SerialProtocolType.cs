/*
 * Lists serial protocols with implicit values 0 to 5. Each member carries a LocalizedName
 * attribute naming a device type, the drop-down collections source and a key.
 */
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Business.Devices.PAC3200;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Protocols available for the device communication.
    /// </summary>
    public enum SerialProtocolType
    {
        /// <summary>
        /// ModbusRTU, GatewaySerial and GatewayModbus take their key from PAC4200Device, while
        /// SeabusSerial takes its key from PAC3200Device.
        /// </summary>
        [LocalizedName(typeof(PAC4200Device), LocalizeFrom.ParameterSetDropDownCollections, "SerialProtocol.SerialProtocol_ModbusRTU")]
        ModbusRTU,

        [LocalizedName(typeof(PAC3200Device), LocalizeFrom.ParameterSetDropDownCollections, "SerialProtocol.SEAbusSerial")]
        SeabusSerial,

        [LocalizedName(typeof(PAC4200Device), LocalizeFrom.ParameterSetDropDownCollections, "SerialProtocol.SerialProtocol_SerialGateway")]
        GatewaySerial,

        [LocalizedName(typeof(PAC4200Device), LocalizeFrom.ParameterSetDropDownCollections, "SerialProtocol.SerialProtocol_ModbusGateway")]
        GatewayModbus,

        /// <summary>
        /// Both Modbus ASCII variants take their key from ATC5300Device.
        /// </summary>
        [LocalizedName(typeof(ATC5300Device), LocalizeFrom.ParameterSetDropDownCollections, "SerialProtocol.ASCASCII")]
        ModbusAscii,

        [LocalizedName(typeof(ATC5300Device), LocalizeFrom.ParameterSetDropDownCollections, "SerialProtocol.ModASCII")]
        ModbusAsciiModem
    }
}
