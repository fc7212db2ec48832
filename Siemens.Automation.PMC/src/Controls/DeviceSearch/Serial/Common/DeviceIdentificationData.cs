/*
 * Holds the identification one device returned during a serial search: Modbus address, device
 * type, firmware, Mlfb, serial number, plant identifier and a supported flag. Values can be set
 * only through the constructors, and Mlfb is stripped to printable ASCII on entry.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common
{
    using System;
    using System.Text.RegularExpressions;

    using Siemens.Automation.PMC.Business;

    /// <summary>
    ///     One complete response of device identification
    /// </summary>
    public class DeviceIdentificationData
    {
        public int ModbusAddress { get; private set; }

        public TypeId DeviceType { get; private set; }

        public string FirmwareVersion { get; private set; }

        public string Mlfb { get; private set; }

        public string SerialNumber { get; private set; }

        public string PlantIdentifier { get; private set; }

        public bool IsSupported { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceIdentificationData" /> class.
        /// </summary>
        public DeviceIdentificationData(int modbusAddress, TypeId deviceType, string firmwareVersion, string mlfb, string serialNumber, string plantIdentifier = "", bool isSupported = true)
        {
            ModbusAddress = modbusAddress;
            DeviceType = deviceType;
            FirmwareVersion = firmwareVersion;
            Mlfb = TrimNonAscii(mlfb);
            SerialNumber = serialNumber;
            PlantIdentifier = plantIdentifier;
            IsSupported = isSupported;
        }

        public DeviceIdentificationData()
        {
            // The parameterless form uses -1 for the address and leaves PlantIdentifier null,
            // whereas CreateDefault gives it an empty string.
            ModbusAddress = -1;
            DeviceType = TypeId.Empty;
            FirmwareVersion = string.Empty;
            Mlfb = string.Empty;
            SerialNumber = string.Empty;
            IsSupported = true;
        }

        public static DeviceIdentificationData CreateDefault(int modbusAddress)
        {
            return new DeviceIdentificationData(modbusAddress, TypeId.Empty, string.Empty, string.Empty, string.Empty, "");
        }

        public static string TrimNonAscii(string value)
        {
            // The character class keeps only characters from space through tilde and removes every
            // other run, such as control or non-ASCII characters, so "ABC\r\n" becomes "ABC". A
            // null value gives an empty string.
            var regex = new Regex(@"[^ -~]+");
            return value != null ? regex.Replace(value, "") : string.Empty;
        }
    }
}
