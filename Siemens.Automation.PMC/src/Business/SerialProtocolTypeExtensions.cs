/*
 * Converts SerialProtocolType to and from its localized display names and the numeric strings
 * stored in device info.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    public static class SerialProtocolTypeExtensions
    {
        #region SerialProtocolType <> "String" conversion

        public static string ToDisplayString(this SerialProtocolType serialProtocolType)
        {
            // The display name comes from the value's LocalizedNameAttribute.
            return serialProtocolType.GetAttributeOfType<LocalizedNameAttribute>().DisplayName;
        }

        /// <summary>
        /// Compares against each enum value's display name. An unknown name gives ModbusRTU instead
        /// of an error.
        /// </summary>
        public static SerialProtocolType FromDisplayName(string displayName)
        {
            foreach (SerialProtocolType protocol in Enum.GetValues(typeof (SerialProtocolType)))
            {
                if (protocol.ToDisplayString() == displayName)
                {
                    return protocol;
                }
            }

            return SerialProtocolType.ModbusRTU;
        }

        /// <summary>
        /// Converting the value to enum which is stored into into Device Info
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SerialProtocolType FromStorageString(this string value)
        {
            // Storage codes "0" to "5" map to six protocols. Any other value, null included,
            // throws NotSupportedException.
            switch (value)
            {
                case "0":
                    return SerialProtocolType.ModbusRTU;
                case "1":
                    return SerialProtocolType.SeabusSerial;
                case "2":
                    return SerialProtocolType.GatewaySerial;
                case "3":
                    return SerialProtocolType.GatewayModbus;
                case "4":
                    return SerialProtocolType.ModbusAscii;
                case "5":
                    return SerialProtocolType.ModbusAsciiModem;

                default:
                    throw new NotSupportedException("Protocol: " + value);
            }
        }

        public static SerialProtocolType FromStorageStringATC6300(string value)
        {
            // The ATC6300 codes differ: "0" and "2" both map to Modbus RTU, "1" maps to Modbus
            // ASCII, and anything else throws.
            switch (value)
            {
                case "0":
                case "2":
                    return SerialProtocolType.ModbusRTU;
                case "1":
                    return SerialProtocolType.ModbusAscii;
                default:
                    throw new NotSupportedException("Protocol: " + value);
            }
        }

        #endregion
    }
}
