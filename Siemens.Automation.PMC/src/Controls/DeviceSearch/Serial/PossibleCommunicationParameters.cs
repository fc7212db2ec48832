/*
 * Builds the choices offered for a serial device search from a list of selected device types. Baud
 * rates and formats are read for each type from the drop-down entries of that type's parameter
 * set, under the "Baudrate" and "BitSetting" keys. They are then merged into one list, keeping
 * only the first entry seen for each value. Protocols and the Modbus address range do not look up
 * parameter sets; they follow fixed rules on which type ids the list contains. The public list
 * methods rely on the internal per-type overloads, which look up TypeId.COM800 in place of
 * TypeId.Sentron3VA.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public class PossibleCommunicationParameters
    {
        /// <summary>
        /// Merges baud rates across types and sorts them by value. For example, if one type offers
        /// 9600 and 19200 and another offers 19200 and 38400, the result is 9600, 19200, 38400, and
        /// the text for 19200 comes from the first type. An empty type list gives an empty list.
        /// </summary>
        public static List<ValueDescriptionPair<BaudRate>> GetBaudRates(List<TypeId> deviceTypes)
        {
            var possibleBaudrates = new List<ValueDescriptionPair<BaudRate>>();
            foreach (var type in deviceTypes)
            {
                var baudrates = GetBaudrates(type);
                baudrates.ForEach(baudrateOfTheCurrentDevice =>
                {
                    // All is true on an empty result list, so the first device's entries are
                    // always added; after that, a value already present is skipped.
                    if (possibleBaudrates.All(baudrateOfTheResultList => baudrateOfTheResultList.Value != baudrateOfTheCurrentDevice.Value))
                    {
                        possibleBaudrates.Add(baudrateOfTheCurrentDevice);
                    }
                });
            }
            possibleBaudrates = possibleBaudrates.OrderBy(x => x.Value).ToList();
            return possibleBaudrates;
        }

        
        /// <summary>
        /// Same first-wins merge as GetBaudRates, but the result is not sorted and keeps the order
        /// in which values were first seen.
        /// </summary>
        public static List<ValueDescriptionPair<Format>> GetFormats(IEnumerable<TypeId> deviceTypes)
        {
            
            var possibleFormats = new List<ValueDescriptionPair<Format>>();
            foreach (TypeId type in deviceTypes)
            {
                // The argument is a TypeId, so this calls the internal per-type overload, not this
                // method again.
                var formats = GetFormats(type);
                formats.ForEach(formatOfTheCurrentDevice =>
                {
                    if (possibleFormats.All(bitSettingOfTheResultList =>
                                                   bitSettingOfTheResultList.Value != formatOfTheCurrentDevice.Value))
                    {
                        possibleFormats.Add(formatOfTheCurrentDevice);
                    }
                });
            }
            return possibleFormats;
        }

        public static List<ValueDescriptionPair<SerialProtocolType>> GetProtocols(List<TypeId> deviceTypes)
        {
            var possibleProtocols = new List<ValueDescriptionPair<SerialProtocolType>>();
            // An empty selection gives no protocols at all, not even Modbus RTU.
            if (DevExpress.XtraPrinting.Native.Helper.IsEmpty(deviceTypes))
            {
                return possibleProtocols;
            }

            // Modbus RTU is always the first entry. Its text is taken from a fixed type's
            // localization resources, whatever types were selected.
            possibleProtocols.Add(new ValueDescriptionPair<SerialProtocolType>(LocalizeFromExtensions.Get(LocalizeFrom.ParameterSetDropDownCollections, TypeId.PAC3200, "SerialProtocol.ModbusRTU"),
                                                                           SerialProtocolType.ModbusRTU));
            if (deviceTypes.Contains(TypeId.PAC3200))
            {
                possibleProtocols.Add(new ValueDescriptionPair<SerialProtocolType>(LocalizeFromExtensions.Get(LocalizeFrom.ParameterSetDropDownCollections, TypeId.PAC3200, "SerialProtocol.SEAbusSerial"),
                                                                               SerialProtocolType.SeabusSerial));
            }

            // Modbus ASCII is offered when either of these two types is in the list, and is always
            // last.
            if (deviceTypes.Contains(TypeId.ATC5300) || deviceTypes.Contains(TypeId.PAC1500))
            {
                possibleProtocols.Add(new ValueDescriptionPair<SerialProtocolType>(LocalizeFromExtensions.Get(LocalizeFrom.ParameterSetDropDownCollections, TypeId.ATC5300, "SerialProtocol.ASCASCII"),
                                                                               SerialProtocolType.ModbusAscii));
            }
            return possibleProtocols;
        }

        /// <summary>
        /// Returns the address range text. An empty selection gives an empty string. A list holding
        /// only TypeId.TD500 gives "10". Anything else gives "1-247", so [TD500, PAC3200] also
        /// gives "1-247" because the count is 2.
        /// </summary>
        public static string GetModbusAddresses(List<TypeId> deviceTypes)
        {
            if (DevExpress.XtraPrinting.Native.Helper.IsEmpty(deviceTypes))
            {
                return string.Empty;
            }
            if (IsTdSelectedOnly(deviceTypes))
            {
                return "10";
            }
            return "1-247";
        }

        private static bool IsTdSelectedOnly(List<TypeId> deviceTypes)
        {
            return deviceTypes.Count == 1 && deviceTypes[0] == TypeId.TD500;
        }

        internal static List<ValueDescriptionPair<BaudRate>> GetBaudrates(TypeId typeId)
        {
            // Sentron3VA has its options read from the COM800 parameter set; every other type uses
            // its own.
            var deviceType = typeId == TypeId.Sentron3VA ? TypeId.COM800 : typeId;
            return ((DropDownCollection)deviceType.GetParameterSet().DictionaryDropDown["Baudrate"]).Items.ToArray()
                .Select<object, ValueDescriptionPair<BaudRate>>(x =>
                {
                    var ddl = (DropDownListItem)x;
                    // ValueMember must hold an integer text; int.Parse throws otherwise, and the
                    // exception leaves this method.
                    return new ValueDescriptionPair<BaudRate>(ddl.Text, BaudRate.FromValue(int.Parse(ddl.ValueMember)));
                })
                .ToList();
        }

        internal static List<ValueDescriptionPair<Format>> GetFormats(TypeId typeId)
        {
            var deviceType = typeId == TypeId.Sentron3VA ? TypeId.COM800 : typeId;
            return ((DropDownCollection)deviceType.GetParameterSet().DictionaryDropDown["BitSetting"]).Items.ToArray()
                .Select<object, ValueDescriptionPair<Format>>(x =>
                {
                    var ddl = (DropDownListItem)x;
                    // Formats come from the item's stored string through Format.FromStorageString,
                    // not from a number.
                    return new ValueDescriptionPair<Format>(ddl.Text, Format.FromStorageString(ddl.ValueMember));
                })
                .ToList();
        }
    }
}
