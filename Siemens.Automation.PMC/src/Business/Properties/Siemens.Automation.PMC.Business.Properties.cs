/*
 * Defines the parameter-set items that describe device properties, their drop-down lists and
 * groups, plus extension helpers used when showing and setting values. A Property names a
 * DropDownCollection through DropDownListName. The collection is looked up in the item's
 * ParameterSet on each access, and IsFiltered decides per device which of its DropDownListItems
 * are offered. Values are mapped through ValueMember: ConvertToString and DefaultEdit turn a
 * stored value into an item's text or name, while ValueAssurance and RunValueAssurance move a
 * value that matches no item onto a valid one. The NewItem factories give each item a fresh GUID
 * as its name and, except for DropDownCollection, register empty localized resources keyed by that
 * name. Type converters control how groups and text values appear in a property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC3200;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Properties.TagExpressions;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using AutomationTagNames = Siemens.Automation.PMC.UdcClient.AutomationTagNames;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// One choice in a DropDownCollection: Text is what the user sees, ValueMember is the value the
    /// property stores, and the filter methods decide per device whether the choice is offered.
    /// </summary>
    [Serializable]
    [Localized("Text")]
    public class DropDownListItem : ParameterSetItem, IDropDownListItem
    {
        /// <summary>
        /// ReadOnly is overridden only to add XmlIgnore and Browsable(false), so list items neither
        /// write this flag to XML nor show it in the grid; the behaviour is the base's.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }

        /// <summary>
        /// Visible is hidden from XML and the grid in the same way.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// Read-only view of Text, so a list control bound by display member shows the item's Text;
        /// FindItemByDisplayMember matches on this value.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string DisplayMember
        {
            get
            {
                return Text;
            }
        }

        /// <summary>
        /// String form of the value the property takes when this item is chosen; lookups, the range
        /// filter and the channel filter all compare or parse this string.
        /// </summary>
        [XmlAttribute]
        [Category("Drop Down")]
        public string ValueMember { get; set; }

        [XmlAttribute]
        [Category("Drop Down")]
        [DefaultValue("")]
        public string LedColor { get; set; }

        /// <summary>
        /// LedColor starts as an empty string, matching its DefaultValue, so XmlSerializer leaves
        /// the attribute out while it is unchanged.
        /// </summary>
        public DropDownListItem()
            : base(38)
        {
            LedColor = "";
        }

        /// <summary>
        /// Creates a visible item named by a fresh GUID string. When ParameterSet.GetFactory
        /// returns a set, the item is attached to it and an empty '&lt;name&gt;_Text' resource is
        /// registered so the localized Text has a key; otherwise the item stays unattached and no
        /// resource is added.
        /// </summary>
        public static DropDownListItem NewItem()
        {
            var item = new DropDownListItem();
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();
			item.Visible = true;
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
                item.ParameterSet.AddResource(item.m_Name + "_" + "Text", "");
            item.LedColor = "";
            // Outside the channels collection, the placeholder "x" does not parse as a float, so
            // the range filter keeps the new item visible until a real value is entered.
            item.ValueMember = "x";
            return item;
        }

        internal bool IsFilteredByHidden()
        {
            return Hidden;
        }

        /// <summary>
        /// For the channels collection the item starts out filtered and is kept only if its integer
        /// channel number lies within [minValue, maxValue]. For any other collection, only a
        /// ValueMember that parses as a float and lies outside the range is filtered; a non-numeric
        /// value is kept. Example: channels, "5", range 1..4 gives true; "2.5" with range 0..10
        /// gives false; "abc" outside the channels collection gives false.
        /// </summary>
        internal bool IsFilteredByRange(string collectionName, float minValue, float maxValue)
        {
            var isFiltered = false;

            if (collectionName == TagCollectionID.ChannelsDictionary.ToString())
            {
                isFiltered = true;
                int channel = Convert.ToInt32(ValueMember);
                if (channel >= minValue && channel <= maxValue)
                    return false;
            }

            float value;
            if (float.TryParse(ValueMember, out value))
            {
                if ((value < minValue) || (value > maxValue))
                {
                    return true;
                }
            }
            return isFiltered;
        }

        /// <summary>
        /// A channel item is shown only if its ValueMember parses as an int naming a channel of the
        /// device, and that channel does not itself report being filtered by connection type. Items
        /// of any other collection are never filtered here.
        /// </summary>
        internal bool IsFilteredBySupportedConnectionType(Device device, string collectionName)
        {
            var isFiltered = false;

            if (collectionName == TagCollectionID.ChannelsDictionary.ToString())
            {
                int sourceId;
                // A value that is not a number, as a new item's placeholder, names no channel.
                IChannel channel = int.TryParse(ValueMember, out sourceId) ? device.ParameterSetChannels.GetBySourceId<IChannel>(sourceId) : null;
                if (channel == null)
                    return true;
                isFiltered = channel.FilteredBySupportedConnectionType();
            }
            return isFiltered;
        }

		/// <summary>
		/// An item whose SupportedFirmware list lacks the device firmware revision is hidden; an empty
		/// list means no firmware limit, as for the set's other items.
		/// </summary>
		internal bool IsFilteredBySupportedFirmware(string firmware)
		{
			return SupportedFirmware != "" && !SupportedFirmware.Contains(firmware);
		}

		/// <summary>
		/// The checks run in order and the first that applies hides the item: hidden flag, firmware
		/// list, device tags, connection type, value range, then the internal flag. The range check
		/// runs only when the property's format is castable to float, so other formats are never
		/// range-filtered. Internal items show only while the internal feature toggle is active.
		/// </summary>
		public bool IsFiltered(IProperty property, string dropDownCollectionName)
		{
			if (IsFilteredByHidden()) return true;
			if (IsFilteredBySupportedFirmware(property.Device.FirmwareRevision)) return true;
			if (FilteredBySupportedTags(property.Device)) return true;
			if (IsFilteredBySupportedConnectionType(property.Device, dropDownCollectionName)) return true;
			if (property.Format.IsCastableToFloat() && IsFilteredByRange(dropDownCollectionName, property.MinValue, property.MaxValue)) return true;
			if (Internal && !FeatureToggle.Internal.IsActive) return true;

			return false;
		}
	}


	/// <summary>
	/// Helpers that classify PropertyFormat values and reorder raw bytes.
	/// </summary>
	public static class PropertyFormatExtensions
    {
        /// <summary>
        /// Swaps each pair of neighbouring bytes into a new array and leaves the input unchanged;
        /// {1,2,3,4} becomes {2,1,4,3}. The format argument is not read.
        /// </summary>
        public static byte[] SwapBytes(this PropertyFormat propertyFormat, byte[] bytes)
        {
            var swapped = new byte[bytes.Length];
            for (int i = 0; i + 1 < bytes.Length; i+= 2)
            {
                swapped[i] = bytes[i + 1];
                swapped[i + 1] = bytes[i];
            }

            return swapped;
        }

        /// <summary>
        /// Every PropertyFormat member must appear in one of the two groups below. Any value not
        /// listed throws ArgumentOutOfRangeException instead of returning false.
        /// </summary>
        public static bool IsNumber(this PropertyFormat propertyFormat)
        {
            switch (propertyFormat)
            {
                case PropertyFormat.None:
                case PropertyFormat.Text:
                case PropertyFormat.Bool:
                case PropertyFormat.Compound:
                case PropertyFormat.Version:
                case PropertyFormat.ProfileIdentifier:
                case PropertyFormat.ProfileSpecificType:
                case PropertyFormat.IPAddress:
                case PropertyFormat.MACAddress:
                case PropertyFormat.Color:
                case PropertyFormat.Timestamp:
                case PropertyFormat.Date:
                case PropertyFormat.Time:
                case PropertyFormat.ImVersion:
                case PropertyFormat.ImSupportedData:
                case PropertyFormat.Text3WL:
                case PropertyFormat.FWVersion3WL:
                case PropertyFormat.SnGTimestamp:
                case PropertyFormat.Binary:
                case PropertyFormat.FWVersion:
                case PropertyFormat.MLFB:
                case PropertyFormat.StringIPAddress:
                case PropertyFormat.StringMACAddress:
                case PropertyFormat.VersionCrumb:
                case PropertyFormat.Date_Ymd:
                case PropertyFormat.FWVersionBCM:   
                case PropertyFormat.IPAddressStraightFormat:
                case PropertyFormat.MACAddressStraightFormat:
                case PropertyFormat.EpochDateTime:            
                case PropertyFormat.TextASCII:
                    return false;

                case PropertyFormat.Integer:
                case PropertyFormat.Float:
                case PropertyFormat.Manufacturer:
                case PropertyFormat.BaudRate:
                case PropertyFormat.BitSettings:
                case PropertyFormat.Unsigned:
                case PropertyFormat.Integer_:
                case PropertyFormat.Hex:
                case PropertyFormat.Unsigned100:
                case PropertyFormat.Unsigned_Minus:
                case PropertyFormat.UnsignedStraightFormat:
                case PropertyFormat.Unsigned650:
                case PropertyFormat.Sentron3WL10CustomTrigger:
                case PropertyFormat.Integer16:
				case PropertyFormat.Integer32:
				case PropertyFormat.Double:
					return true;

                default:
                    throw new ArgumentOutOfRangeException("propertyFormat");
            }
        }

        /// <summary>
        /// A narrower set than IsNumber: Hex, BaudRate, Double, Manufacturer and other number
        /// formats return false here, which keeps IsFiltered from applying the min/max range to
        /// their items.
        /// </summary>
        public static bool IsCastableToFloat(this PropertyFormat propertFormat)
        {
            switch (propertFormat)
            {
                case PropertyFormat.Integer:
                case PropertyFormat.Float:
                case PropertyFormat.Unsigned:
                case PropertyFormat.Integer_:
                case PropertyFormat.Unsigned100:
                case PropertyFormat.Unsigned_Minus:
                case PropertyFormat.UnsignedStraightFormat:
                case PropertyFormat.Unsigned650:
                case PropertyFormat.Integer16:
                case PropertyFormat.Integer32:
                    return true;


                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Extension methods that read drop-down lists, step, precision and raw values from an
    /// IProperty.
    /// </summary>
    public static class IPropertyExtensions
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static IDropDownList GetDropDownList(this IProperty property)
        {
            return DropDownListInstance.Create(property);
        }

        /// <summary>
        /// Returns null when the property has no drop-down collection. Otherwise the property's
        /// device builds the list of items visible for this property, so the result depends on the
        /// device.
        /// </summary>
        public static IDropDownList GetFilteredDropDownCollection(this IProperty property)
        {
            if (property.DropDownCollection != null)
                return property.Device.GetFilteredDropDownCollection(property);
            return null;
        }

        /// <summary>
        /// Gives the number of decimal places for float display: 2 by default, and 0 only when the
        /// name contains the hysteresis tag name and the device is one of the two types tested.
        /// Example: the same name on any other device still gives 2.
        /// </summary>
        public static int GetPrecisionForFloat(this IProperty property)
        {
            int floatPrecision = 2;
            if (property.Name.ToNotNull().Contains(AutomationTagNames.Hysteresis))
            {
                if (property.Device is PAC4200Device || property.Device is PAC3200Device)
                    floatPrecision = 0; // PAC4200 and 3200 don't support decimal places in parameters with 'Hysteresis' name
            }
            return floatPrecision;
        }

        /// <summary>
        /// Only IDeviceProperty carries a step; any other property reports 0.
        /// </summary>
        public static float GetStep(this IProperty property)
        {
            if (property is IDeviceProperty deviceProperty)
			{
                return deviceProperty.Step;
            }
			return 0;
		}
        /// <summary>
        /// Has no effect on properties that are not IDeviceProperty; the property is returned
        /// either way so calls can be chained.
        /// </summary>
        public static IProperty SetStep(this IProperty property, float value)
        {
            if (property is IDeviceProperty deviceProperty)
            {
                deviceProperty.Step = value;
            }
            return property;
        }

        /// <summary>
        /// Passes the chosen item and the scale from GetScale to the property's Value. Unlike
        /// SetValueRaw, this method has no null check, so item must be non-null.
        /// </summary>
        public static IProperty SetDropDownValueRaw(this IProperty item, IDropDownListItem dropDownListItem)
        {
            item.Value.SetDropDownValue(dropDownListItem, item.GetScale());
            return item;
        }

        /// <summary>
        /// A null property is returned as null with nothing written.
        /// </summary>
        public static IProperty SetValueRaw(this IProperty item, object value)
        {
            if (item != null)
            {
                item.Value.SetValue(value, item.GetScale());
            }
            return item;
        }

        /// <summary>
        /// For a drop-down property whose current value matches no ValueMember in the filtered
        /// list, switches to the first filtered item by its name, so a value hidden by filtering is
        /// replaced with one that is shown. If the filtered list is empty, or the property has no
        /// drop-down list name, the value stays as it is.
        /// </summary>
        public static void ValueAssurance(this IProperty property)
        {
            if (property.DropDownListName.IsNotNullOrEmpty())
            {
                var ddl = property.GetFilteredDropDownCollection();
                if (ddl.FindItemByValueMember(property.Value.ToString()) == null)
                {
                    var item = ddl.FirstOrDefault();
                    if (item != null)
                    {
                        s_Logger.DebugFormat("ValueAssurance will set value of dropdown item '{0}'", item.Name);
                        property.SetDropDownValue(item.Name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parameter-set item describing one property: format, limits, unit, default, storage id and an
    /// optional drop-down list named by DropDownListName.
    /// </summary>
    [Serializable]
    [Localized("Text", "Description")]
    public class Property : ParameterSetItem
    {
        private const int PROP_IMAGE_INDEX = 36;
        private float m_MinValue;
        private float m_MaxValue;
        private string m_Default = "";
        private string m_DropDownListName = "";
        private string m_Unit = "";
        PropertyByteProperties m_PropertyByte;

        [XmlAttribute]
        [Browsable(false)]
        public virtual string Default
        {
            get
            {
                return m_Default;
            }
            set
            {
                m_Default = value;
            }
        }

        /// <summary>
        /// Editor view of Default, which stores a ValueMember while the editor shows and picks item
        /// names. The getter maps the stored value to the matching item's name, and the setter maps
        /// a name back to its ValueMember; an unmatched value falls back to the first item.
        /// Example: Default "3" and an item with ValueMember "3" named "Auto" shows "Auto", and
        /// choosing "Auto" stores "3". Without a drop-down collection the text passes through
        /// unchanged.
        /// </summary>
        [XmlIgnore]
        [Category("Parameter Set")]
        [DisplayName("Default")]
        [Editor(typeof(DropDownListEditor), typeof(UITypeEditor))]
        public string DefaultEdit
        {
            get
            {
                string value = Default;
                var ddlColl = DropDownCollection;
                if (ddlColl != null)
                {
                    DropDownListItem item = ddlColl.FindItemByValueMember(value) ?? (DropDownListItem)ddlColl.Items[0];
                    value = item.Name;
                }
                return value;
            }
            set
            {
                var ddlColl = DropDownCollection;
                if (ddlColl != null)
                {
                    DropDownListItem item = ddlColl.FindItemByName(value) ?? (DropDownListItem)ddlColl.Items[0];
                    value = item.ValueMember;
                }
                Default = value;
            }
        }

        [XmlAttribute]
        [Category("Parameter Set")]
        public string DefaultExpression { get; set; }

        [XmlAttribute]
        [Category("Parameter Set")]
        [Editor(typeof(DropDownListEditor), typeof(UITypeEditor))]
        public virtual string DropDownListName
        {
            get
            {
                return m_DropDownListName;
            }
            set
            {
                m_DropDownListName = value;
            }
        }

        /// <summary>
        /// Looked up by name in the owning ParameterSet on every read rather than cached, so a
        /// change to DropDownListName takes effect at once. Returns null when no list name is set.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public virtual DropDownCollection DropDownCollection
        {
            get
            {
                if (DropDownListName.IsNotNullOrEmpty())
                {
                    return ParameterSet.GetDropDownCollection(DropDownListName);
                }
                return null;
            }
        }

        /// <summary>
        /// Through IsCastableToFloat, Format decides whether IsFiltered applies MinValue and
        /// MaxValue to this property's drop-down items.
        /// </summary>
        [XmlAttribute]
        [Category("Parameter Set")]
        public virtual PropertyFormat Format { get; set; }

        [XmlAttribute]
        [Category("Parameter Set")]
        [DefaultValue(0d)]
        public virtual float MinValue
        {
            get
            {
                return m_MinValue;
            }

            set
            {
                m_MinValue = value;
            }
        }

        [XmlAttribute]
        [Category("Parameter Set")]
        public string MinValueExpression { get; set; }

        [XmlAttribute]
        [Category("Parameter Set")]
        [DefaultValue(0d)]
        public virtual float MaxValue
        {
            get
            {
                return m_MaxValue;
            }

            set
            {
                m_MaxValue = value;
            }
        }

        [XmlAttribute]
        [Category("Parameter Set")]
        public string MaxValueExpression { get; set; }

        [XmlAttribute]
        [Browsable(false)]
        public PropertyByteProperties PropertyByte
        {
            get
            {
                return m_PropertyByte;
            }
            set
            {
                m_PropertyByte = value;
            }
        }

        [XmlAttribute]
        [Category("Parameter Set")]
        [DefaultValue("")]
        public virtual string Unit
        {
            get
            {
                return m_Unit;
            }

            set
            {
                m_Unit = value;
            }
        }

        /// <summary>
        /// Raw ushort form written to XML under the attribute name StorageId; the StorageId
        /// property below converts to and from it, so the two always agree.
        /// </summary>
        [XmlAttribute("StorageId")]
        [Category("Parameter Set")]
        [DisplayName("StorageId")]
        [DefaultValue((ushort)0)]
        public ushort StorageIdValue { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public StorageId StorageId
        {
            get
            {
                return Business.Properties.StorageId.FromId(StorageIdValue);
            }
            set
            {
                StorageIdValue = value.ToId();
            }
        }

        [XmlAttribute]
        [Category("Parameter Set")]
        [DefaultValue(ButtonType.None)]
        public ButtonType Button1 { get; set; }

        public Property()
            : this(PROP_IMAGE_INDEX)
        {
        }

        protected Property(int imageIndex)
            : base(imageIndex)
        {
        }

        /// <summary>
        /// Same setup as DropDownListItem.NewItem, but registers both '&lt;name&gt;_Text' and
        /// '&lt;name&gt;_Description' resources.
        /// </summary>
        public static Property NewItem()
        {
            var item = new Property();
            item.Visible = true;
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_" + "Text", "");
                item.ParameterSet.AddResource(item.m_Name + "_" + "Description", "");
            }
            return item;
        }

        /// <summary>
        /// A name also counts as taken when a '_Description' resource exists for it, in addition to
        /// whatever the base checks.
        /// </summary>
        public override bool ResourceNameExist(string name)
        {
            return base.ResourceNameExist(name) ||
                   ParameterSet.ResourceContainsKey(name + "_Description");
        }

        /// <summary>
        /// Returns a value's display text. If the property has no drop-down list or uses the
        /// custom-trigger format, this is the plain string; otherwise it is the Text of the
        /// filtered item whose ValueMember equals it. A value that matches no shown item displays
        /// as the first item's Text, or in brackets when the filtered list is empty. Example: value
        /// 7 with an empty filtered list gives "[7]".
        /// </summary>
        internal static string ConvertToString(IProperty property, object anObject)
        {
            string value = Convert.ToString(anObject);

            if (property.DropDownListName.IsNullOrEmpty() || (property.Format == PropertyFormat.Sentron3WL10CustomTrigger))
            {
                return value;
            }
            else
            {
                IDropDownList collection = property.GetFilteredDropDownCollection();
                IDropDownListItem item = collection.FindItemByValueMember(value);
                if (item != null)
                    return item.Text;
                else
                {
					if (collection.Count <= 0)
                    {
                        return "[" + value + "]";
                    }
                    else
                    {
                        return collection[0].Text;
                    }
                }
            }
        }
    }

    public static class PropertyExtensions
    {
        /// <summary>
        /// Only DeviceProperty has a scale; other properties use 0.
        /// </summary>
        public static int GetScale(this Property property)
        {
            if (property is DeviceProperty deviceProperty)
            {
                return deviceProperty.Scale;
            }
            return 0;
        }
    }

    public static class BooleanTypePropertyExtensions
    {
        /// <summary>
        /// Forces an int onto one of two drop-down values: the item whose name ends with nameFalse
        /// and the item whose name ends with nameTrue. A value equal to the false item's
        /// ValueMember is kept, and any other value becomes the true item's ValueMember. Example:
        /// with false item "0" and true item "1", 0 stays 0 and 5 becomes 1. Without a drop-down
        /// collection the value is returned unchanged.
        /// </summary>
        public static int RunValueAssurance(this IProperty property, int valueToSet, string nameTrue, string nameFalse)
        {
            if (property.DropDownCollection == null)
                return valueToSet;
            DropDownListItem falseItem = property.DropDownCollection.GetItems<DropDownListItem>().First(x => x.Name.EndsWith(nameFalse));
            if (valueToSet != int.Parse(falseItem.ValueMember))
            {
                valueToSet = int.Parse(property.DropDownCollection.GetItems<DropDownListItem>().First(x => x.Name.EndsWith(nameTrue)).ValueMember);
            }
            return valueToSet;
        }
    }

    /// <summary>
    /// Parameter-set item that groups properties, carrying localized Text and Description like
    /// Property.
    /// </summary>
    [Serializable]
    [Localized("Text", "Description")]
    public class PropertyGroup : ParameterSetItem
    {
        private const int PG_IMAGE_INDEX = 35;

        /// <summary>
        /// Overridden only to hide ReadOnly from the grid and from XML.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }

        public PropertyGroup()
            : base(PG_IMAGE_INDEX)
        {
        }

        /// <summary>
        /// Same setup as Property.NewItem: a GUID name, visible, and empty Text and Description
        /// resources when a factory set exists.
        /// </summary>
        public static PropertyGroup NewItem()
        {
            PropertyGroup item = new PropertyGroup();
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();
			item.Visible = true;
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_" + "Text", "");
                item.ParameterSet.AddResource(item.m_Name + "_" + "Description", "");
            }
            return item;
        }

        public override bool ResourceNameExist(string name)
        {
            return base.ResourceNameExist(name) ||
                   ParameterSet.ResourceContainsKey(name + "_Description");
        }
    }

    /// <summary>
    /// Lets a group expand in a property grid while its own row shows an empty string.
    /// CanConvertFrom is always false, so the row cannot be typed into.
    /// </summary>
    public class PropertyGroupTypeConverter : ExpandableObjectConverter
    {
        // From object to string
        public override object ConvertTo(
           ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture,
           object value,
           Type destinationType)
        {
            if (destinationType == typeof(string))
                return "";

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Reports string conversion only when a descriptor context is given; without one, the base
        /// converter decides.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context,
                       Type destinationType)
        {
            if (context != null && destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context,
                        Type sourceType)
        {
            return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
                       System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }

    }

    /// <summary>
    /// Wraps an ItemCollection in a single object, exposed through Items.
    /// </summary>
    public class RootDescriptor
    {
        public ItemCollection Items { get; private set; }

        public RootDescriptor(ItemCollection items)
        {
            Items = items;
        }
    }

    /// <summary>
    /// Trims surrounding white space from text going to and from a grid, and allows editing only
    /// for a writable property.
    /// </summary>
    public class TextFormatTypeConverter : TypeConverter
    {
        // From object to string
        public override object ConvertTo(
           ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture,
           object value,
           Type destinationType)
        {

            // destinationType is not checked: any string comes back trimmed, and every non-string
            // value, null included, becomes an empty string.
            if (value is string)
                return value.ToString().Trim();

            return "";
        }

        public override bool CanConvertTo(ITypeDescriptorContext context,
                       Type destinationType)
        {
            if (context != null && destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
                       System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
                return (value.ToString().Trim());
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context,
                        Type sourceType)
        {
            // Without a context nothing is editable; with one, editing follows the descriptor's
            // read-only flag.
            if (context == null) return false;
            if (context.PropertyDescriptor.IsReadOnly) return false;
            return true;
        }

    }

    /// <summary>
    /// Named list of DropDownListItem children. Unlike the other NewItem factories, its NewItem
    /// registers no resources.
    /// </summary>
    [Serializable]
    [Localized()]
    public class DropDownCollection : ParameterSetItem
    {
        public DropDownCollection() : base(39) { }

        public static DropDownCollection NewItem()
        {
            var item = new DropDownCollection();
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();
            item.Visible = true;
            item.ParameterSet = ParameterSet.GetFactory();
            return item;
        }

        /// <summary>
        /// Each find method returns the first item whose field equals the text, or null when none
        /// does. Because Items is cast to DropDownListItem, every child must be of that type, or
        /// Cast throws InvalidCastException while iterating.
        /// </summary>
        public DropDownListItem FindItemByDisplayMember(string text)
        {
            return Items.Cast<DropDownListItem>().FirstOrDefault(item => item.DisplayMember == text);
        }

        public DropDownListItem FindItemByName(string text)
        {
            return Items.Cast<DropDownListItem>().FirstOrDefault(item => item.Name == text);
        }

        public DropDownListItem FindItemByValueMember(string text)
        {
            return Items.Cast<DropDownListItem>().FirstOrDefault(item => item.ValueMember == text);
        }
    }
}
