/*
 * Reads communication setting choices for one project item from the drop-down lists in the
 * parameter set of that item's type, and returns them as (display text, typed value) pairs. A null
 * handle is replaced by the empty handle, and every lookup then yields empty results or the
 * no-gateway image. The constructor is protected and most getters are virtual, so subclasses
 * create instances and can override the lists. It also picks the item's image and can reset slot
 * values.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.PAC1600;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    /// Encapsulates Loading of Interface settings from the business layer.
    /// </summary>
    public class InterfaceSettings
    {
        internal IProjectItemHandle Handle { get; private set; }

        protected InterfaceSettings(IProjectItemHandle handle)
        {
            // Keeps Handle non-null so the other methods only need to check IsNull.
            Handle = handle ?? ProjectItemHandle.Empty;
        }

        internal IEnumerable<Tuple<string, BaudRate>> GetBaudRates() =>
            GetDropDownEntries<BaudRate>("Baudrate").Select(x => Tuple.Create(x.Item1, x.Item2));

        internal virtual IEnumerable<Tuple<string, Format>> GetFormats() => GetDropDownEntries<Format>("BitSetting").Select(x => Tuple.Create(x.Item1, x.Item2));

        internal virtual IEnumerable<Tuple<string, SerialProtocolType>> GetProtocols(bool overModule = false) => GetDropDownEntries<SerialProtocolType>("SerialProtocol");

        /// <summary>
        /// Passing only default(EthernetProtocol) keeps just the entry whose value equals that
        /// default.
        /// </summary>
        internal virtual IEnumerable<Tuple<string, EthernetProtocol>> GetTcpProtocols(bool forParameterSection = true) => GetDropDownEntries<EthernetProtocol>("TcpProtocol", default(EthernetProtocol));

        /// <summary>
        /// Filters to entries with values 0 and 1.
        /// </summary>
        internal virtual IEnumerable<Tuple<string, int>> GetDhcpOnOff() => GetDropDownEntries<int>("OffOn", 0, 1);

        internal virtual IEnumerable<Tuple<string, int>> GetSubnetFirewallOnOff() => GetDropDownEntries<int>("OffOn", 0, 1);

        /// <summary>
        /// Chooses an image from the type id and both communication slots; the one type id handled
        /// separately also passes its Variant property as text, or null when the body is missing.
        /// </summary>
        internal Image GetImage()
        {
            if (Handle.IsNull())
            {
                return DeviceImages.NoGateway;
            }

            if (Handle.TypeId == TypeId.PAC1600)
            {
                var device = Handle.GetBody<PAC1600Device>();
                var variant = device?.ParameterSetProperties.Get<IProperty>("Variant").Value.ToString();

                return TypeIdExtensions.GetImage(Handle.TypeId, Handle.Communication.Slot1, Handle.Communication.Slot2, variant);
            }

            return TypeIdExtensions.GetImage(Handle.TypeId, Handle.Communication.Slot1, Handle.Communication.Slot2, string.Empty);
        }

        internal virtual object GetProperties() => new PropertyGridProperties("Properties");

        /// <summary>
        /// Items flagged Internal are hidden unless the internal feature toggle is active; when
        /// values are given, only items whose converted value is among them are kept. A missing
        /// list or null handle gives an empty array. Selection and filtering are deferred until
        /// enumeration.
        /// </summary>
        public IEnumerable<Tuple<string, T>> GetDropDownEntries<T>(string dropDownListName, params T[] values)
        {
            if (!Handle.IsNull() && Handle.TypeId.GetParameterSet().DictionaryDropDown.TryGetValue(dropDownListName, out var dropDown))
            {
                return (FeatureToggle.Internal.IsActive ? dropDown.Items.Cast<DropDownListItem>() : dropDown.Items.Cast<DropDownListItem>().Where(x => !x.Internal))
                        .Select(x => Tuple.Create(x.Text, GetValueMember<T>(x.ValueMember)))
                        .Where(x => (values.Length == 0) || values.Contains(x.Item2));
            }
            else
            {
                return new Tuple<string, T>[0];
            }
        }

        /// <summary>
        /// Format and BaudRate are parsed from their stored strings, uint is converted, and any
        /// text that parses as an int is converted to int and unboxed to T, which also serves
        /// int-based enums; everything else is cast unchanged.
        /// </summary>
        private T GetValueMember<T>(object param)
        {
            if (typeof(T) == typeof(Format))
            {
                return (T)(object)Format.FromStorageString(param.ToString());
            }

            if (typeof(T) == typeof(BaudRate))
            {
                return (T)(object)BaudRate.FromStorageString(param.ToString());
            }

            if (typeof(T) == typeof(uint))
            {
                return (T)(object)Convert.ToUInt32(param);
            }

            if (Int32.TryParse(param.ToString(), out _))
            {
                return (T)(object)Convert.ToInt32(param);
            }

            return (T)param;
        }

        /// <summary>
        /// Slot values 0, 3 and 5 are kept; any other value needs a reset.
        /// </summary>
        private bool IsSlotNeedToBeReset(int slotValueMember)
        {
            switch (slotValueMember)
            {
                case 3:
                    return false;
                case 0:
                    return false;
                case 5:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Example: Slot1 = 2 becomes 0, while Slot1 = 3 is left unchanged.
        /// </summary>
        protected void ResetSlot1()
        {
            if (IsSlotNeedToBeReset(Handle.Communication.Slot1))
            {
                Handle.Communication.Slot1 = 0;
            }
        }

        protected void ResetSlot2()
        {
            if (IsSlotNeedToBeReset(Handle.Communication.Slot2))
            {
                Handle.Communication.Slot2 = 0;
            }
        }
    }
}
