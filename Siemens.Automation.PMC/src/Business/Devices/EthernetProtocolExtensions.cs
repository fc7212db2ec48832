/*
 * Converts EthernetProtocol values to and from their localized display names, and from the stored
 * digit string.
 */
using System;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    public static class EthernetProtocolExtensions
    {
        public static string ToDisplayString(this EthernetProtocol ethernetProtocol)
        {
            return ethernetProtocol.GetAttributeOfType<LocalizedNameAttribute>().DisplayName;
        }

        /// <summary>
        /// Compares the display name of each enum value in turn, matching exactly; a name that
        /// matches none returns None rather than throwing.
        /// </summary>
        public static EthernetProtocol FromDisplayString(string displayName)
        {
            foreach (EthernetProtocol protocol in Enum.GetValues(typeof(EthernetProtocol)))
            {
                if (protocol.ToDisplayString() == displayName)
                {
                    return protocol;
                }
            }

            return EthernetProtocol.None;
        }

        /// <summary>
        /// Maps "0", "1" and "2" to ModbusTcp, SeabusTcp and None; any other value, null included,
        /// throws NotSupportedException.
        /// </summary>
        public static EthernetProtocol FromStorageString(string value)
        {
            switch (value)
            {
                case "0":
                    return EthernetProtocol.ModbusTcp;
                case "1":
                    return EthernetProtocol.SeabusTcp;
                case "2":
                    return EthernetProtocol.None;
                default:
                    throw new NotSupportedException("Protocol: " + value);
            }
        }
    }
}
