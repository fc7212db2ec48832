/*
 * Wraps one ParameterSetItem and exposes a single flat set of properties over its concrete kinds,
 * so callers can read and write fields without casting. Each typed property pattern-matches the
 * item against Property, Channel, DeviceProperty or CompoundStatus and forwards to the first kind
 * that fits. Many members throw InvalidCastException when no kind fits, while some return a
 * fallback or skip the write. The register fields are found by reflection on a property name
 * instead. The wrapper also moves items between categories, writes localized text resources keyed
 * by item name, builds external link wrappers and combines tag expressions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Copacabana;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    /// <summary>
    /// Setters write through to the wrapped item. After Release, members that dereference the item
    /// directly, such as Name, throw NullReferenceException, while the pattern-matched members find
    /// no match.
    /// </summary>
    [DebuggerDisplay("Name = {Name}, Mnemonic = {Mnemonic}")]
    public class ParameterSetItemWrapper
    {
        /// <summary>
        /// Set only by the constructor and cleared only by Release.
        /// </summary>
        private ParameterSetItem m_Item;
        public ParameterSetItem Item => this.m_Item;

        public virtual string Name
        {
            get => m_Item.Name;
            set => m_Item.Name = value;
        }

        public string Mnemonic
        {
            get => m_Item.Mnemonic;
            set => m_Item.Mnemonic = value;
        }

        public string DropDownListName
        {
            get
            {
                // Property is tested before Channel. If neither kind matches, the getter returns
                // null and the setter does nothing.
                if (m_Item is Property property)
                {
                    return property.DropDownListName;
                }
                if (m_Item is Channel channel)
                {
                    return channel.DropDownListName;
                }
                return null;
            }
            set
            {
                if (m_Item is Property property)
                {
                    property.DropDownListName = value;
                }
                if (m_Item is Channel channel)
                {
                    channel.DropDownListName = value;
                }
            }
        }

        /// <summary>
        /// Channel is checked before DeviceProperty, and any other kind throws on both get and set.
        /// Scale and Unit follow the same pattern.
        /// </summary>
        public int SourceID
        {
            get
            {
                if (m_Item is Channel channel)
                {
                    return channel.SourceID;
                }
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return deviceProperty.SourceID;
                }
                throw new InvalidCastException("Cannot get SourceID");
            }
            set
            {
                if (m_Item is Channel channel)
                {
                    channel.SourceID = value;
                }
                else
                {
                    // The negated pattern leaves deviceProperty assigned on the path that does not
                    // throw, so it can be used after the check.
                    if (!(m_Item is DeviceProperty deviceProperty))
                    {
                        throw new InvalidCastException("Cannot set SourceID");
                    }
                    deviceProperty.SourceID = value;
                }
            }
        }

        public int Scale
        {
            get
            {
                if (m_Item is Channel channel)
                {
                    return channel.Scale;
                }
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return deviceProperty.Scale;
                }
                throw new InvalidCastException("Cannot get Scale");
            }
            set
            {
                if (m_Item is Channel channel)
                {
                    channel.Scale = value;
                }
                else
                {
                    if (!(m_Item is DeviceProperty deviceProperty))
                    {
                        throw new InvalidCastException("Cannot set Scale");
                    }
                    deviceProperty.Scale = value;
                }
            }
        }

        public string Unit
        {
            get
            {
                if (m_Item is Channel channel)
                {
                    return channel.Unit;
                }
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return deviceProperty.Unit;
                }
                throw new InvalidCastException("Cannot get Unit");
            }
            set
            {
                if (m_Item is Channel channel)
                {
                    channel.Unit = value;
                }
                else
                {
                    if (!(m_Item is DeviceProperty deviceProperty))
                    {
                        throw new InvalidCastException("Cannot set Unit");
                    }
                    deviceProperty.Unit = value;
                }
            }
        }

        /// <summary>
        /// Only DeviceProperty carries a format; every other kind throws.
        /// </summary>
        public Siemens.Automation.PMC.Business.Properties.PropertyFormat Format
        {
            get
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return deviceProperty.Format;
                }
                throw new InvalidCastException("Cannot get Format");
            }
            set
            {
                if (!(m_Item is DeviceProperty deviceProperty))
                {
                    throw new InvalidCastException("Cannot set Format");
                }
                deviceProperty.Format = value;
            }
        }

        /// <summary>
        /// Reads and writes FormatType on a Channel or a CompoundStatus. SetDisplayFormat reads the
        /// same Channel FormatType to choose a timestamp display.
        /// </summary>
        public MeasurementFormatType MeasurementFormat
        {
            get
            {
                if (m_Item is Channel channel)
                {
                    return channel.FormatType;
                }
                if (m_Item is CompoundStatus compoundStatus)
                {
                    return compoundStatus.FormatType;
                }
                throw new InvalidCastException("Cannot get MeasurementFormat");
            }
            set
            {
                if (m_Item is Channel channel)
                {
                    channel.FormatType = value;
                }
                else
                {
                    if (!(m_Item is CompoundStatus compoundStatus))
                    {
                        throw new InvalidCastException("Cannot set MeasurementFormat");
                    }
                    compoundStatus.FormatType = value;
                }
            }
        }

        /// <summary>
        /// DeviceProperty only.
        /// </summary>
        public float Step
        {
            get
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return deviceProperty.Step;
                }
                throw new InvalidCastException("Cannot get Step");
            }
            set
            {
                if (!(m_Item is DeviceProperty deviceProperty))
                {
                    throw new InvalidCastException("Cannot set Step");
                }
                deviceProperty.Step = value;
            }
        }

        /// <summary>
        /// DeviceProperty only.
        /// </summary>
        public bool CanReceive
        {
            get
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return deviceProperty.CanReceive;
                }
                throw new InvalidCastException("Cannot get CanReceive");
            }
            set
            {
                if (!(m_Item is DeviceProperty deviceProperty))
                {
                    throw new InvalidCastException("Cannot set CanReceive");
                }
                deviceProperty.CanReceive = value;
            }
        }

        /// <summary>
        /// Unlike SourceID, this checks DeviceProperty before Channel.
        /// </summary>
        public bool CanSend
        {
            get
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return deviceProperty.CanSend;
                }
                if (m_Item is Channel channel)
                {
                    return channel.CanSend;
                }
                throw new InvalidCastException("Cannot get CanSend");
            }
            set
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    deviceProperty.CanSend = value;
                }
                else
                {
                    if (!(m_Item is Channel channel))
                    {
                        throw new InvalidCastException("Cannot set CanSend");
                    }
                    channel.CanSend = value;
                }
            }
        }

        /// <summary>
        /// The stored default is text. The getter wraps it in a new ValueList on each call, and the
        /// setter stores value.ToString(), so a null value throws for a DeviceProperty. Getting
        /// throws for other kinds, but setting is ignored for them.
        /// </summary>
        public virtual ValueList Default
        {
            get
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return new ValueList(deviceProperty.Default);
                }
                throw new InvalidCastException("Cannot get Default");
            }
            set
            {
                if (!(m_Item is DeviceProperty deviceProperty))
                {
                    return;
                }
                deviceProperty.Default = value.ToString();
            }
        }

        /// <summary>
        /// Limits travel as text. The getter formats the DeviceProperty float or the Channel limit
        /// with the invariant culture, so 0.5 becomes "0.5" and not "0,5" under a comma-decimal
        /// culture. The setter converts back with ToFloat or ToInt and ignores other kinds.
        /// </summary>
        public virtual ValueList MinValue
        {
            get
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return new ValueList(deviceProperty.MinValue.ToString(CultureInfo.InvariantCulture));
                }
                if (m_Item is Channel channel)
                {
                    return new ValueList(channel.MinLimit.ToString(CultureInfo.InvariantCulture));
                }
                throw new InvalidCastException("Cannot get MinValue");
            }
            set
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    deviceProperty.MinValue = value.ToFloat();
                    return;
                }
                if (!(m_Item is Channel channel))
                {
                    return;
                }
                channel.MinLimit = value.ToInt();
            }
        }
        
        /// <summary>
        /// Same conversions as MinValue, plus a clamp on the Channel path.
        /// </summary>
        public virtual ValueList MaxValue
        {
            get
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    return new ValueList(deviceProperty.MaxValue.ToString(CultureInfo.InvariantCulture));
                }
                if (m_Item is Channel channel)
                {
                    return new ValueList(channel.MaxLimit.ToString(CultureInfo.InvariantCulture));
                }
                throw new InvalidCastException("Cannot get MaxValue");
            }
            set
            {
                if (m_Item is DeviceProperty deviceProperty)
                {
                    deviceProperty.MaxValue = value.ToFloat();
                    return;
                }
                if (m_Item is Channel channel)
                    {
                        // A value that reads above 2147483647 as unsigned, for example 4294967295,
                        // is stored as int.MaxValue and does not go through ToInt.
                        if (value.ToUInt() > 2147483647U)
                        {
                            channel.MaxLimit = int.MaxValue;
                        }
                        else
                        {
                            channel.MaxLimit = value.ToInt();
                        }
                    }
            }
        }

        /// <summary>
        /// Exposes the Channel flag as text. The getter returns the flag's ToString(), or an empty
        /// string for other kinds, and the setter ignores other kinds.
        /// </summary>
        public string LimitMonitoring
        {
            get
            {
                if (!(m_Item is Channel channel))
                {
                    return "";
                }
                return channel.LimitMonitoring.ToString();
            }
            set
            {
                if (!(m_Item is Channel channel))
                {
                    return;
                }
                // Convert.ToBoolean accepts "true" or "false" in any letter case and returns false
                // for null. Other text such as "1" throws a FormatException.
                bool flag = Convert.ToBoolean(value);
                channel.LimitMonitoring = flag;
            }
        }

        /// <summary>
        /// Looks up a public property named RegisterAddress by reflection, so any item kind that
        /// declares one works. Kinds without it read 0 and ignore writes. The unboxing cast only
        /// succeeds if the stored value is exactly a ushort.
        /// </summary>
        public ushort RegisterAddress
        {
            get
            {
                var propertyInfo = m_Item.GetType().GetProperty("RegisterAddress");
                if (propertyInfo != null)
                {
                    return (ushort)propertyInfo.GetValue(m_Item);
                }
                return 0;
            }
            set
            {
                var propertyInfo = m_Item.GetType().GetProperty("RegisterAddress");
                if (propertyInfo == null)
                {
                    return;
                }
                propertyInfo.SetValue(m_Item, value);
            }
        }

        /// <summary>
        /// Same reflection lookup as RegisterAddress, applied to RegisterCount.
        /// </summary>
        public ushort RegisterCount
        {
            get
            {
                var propertyInfo = m_Item.GetType().GetProperty("RegisterCount");
                if (propertyInfo != null)
                {
                    return (ushort)propertyInfo.GetValue(m_Item);
                }
                return 0;
            }
            set
            {
                var propertyInfo = m_Item.GetType().GetProperty("RegisterCount");
                if (propertyInfo == null)
                {
                    return;
                }
                propertyInfo.SetValue(m_Item, value);
            }
        }

        public virtual string SupportedFirmware
        {
            get => m_Item.SupportedFirmware;
            set => m_Item.SupportedFirmware = value;
        }

        public virtual bool Visible
        {
            get => m_Item.Visible;
            set => m_Item.Visible = value;
        }

        /// <summary>
        /// Wrapped in a ValueList like the limits; the setter converts back with ToBool.
        /// </summary>
        public virtual ValueList ReadOnly
        {
            get => new ValueList(m_Item.ReadOnly);
            set => m_Item.ReadOnly = value.ToBool();
        }

        public bool Internal
        {
            get => m_Item.Internal;
            set => m_Item.Internal = value;
        }

        public virtual string TagExpression
        {
            get => m_Item.TagExpression;
            set => m_Item.TagExpression = value;
        }

        /// <summary>
        /// No null check is made; a null item gives a wrapper whose IsNull is true.
        /// </summary>
        public ParameterSetItemWrapper(ParameterSetItem item) => m_Item = item;

        /// <summary>
        /// Returns false after Release instead of throwing. Otherwise it returns true when the item
        /// is of the given type or derives from it or implements it.
        /// </summary>
        public bool Is(System.Type type)
        {
            if (m_Item == null)
            {
                return false;
            }
            return type.IsInstanceOfType(m_Item);
        }
        public bool IsNull()
        {
            return m_Item == null;
        }

        /// <summary>
        /// The wrapper cannot be pointed at another item afterwards, because m_Item is set only in
        /// the constructor.
        /// </summary>
        public void Release() => m_Item = null;

        public void SetActive(bool active) => m_Item.SetActive(active);

        /// <summary>
        /// Only adds the item to the new parent; unlike MoveTo, it does not remove the item from
        /// its current parent or rename it.
        /// </summary>
        public virtual void AddTo(Category newParent)
        {
            AddItemTo(m_Item, newParent);
        }

        public virtual void MoveTo(Category newParent)
        {
            MoveItem(m_Item, newParent);
        }

        protected void AddItemTo(ParameterSetItem item, Category newParent) => newParent.Items.Add(item);

        /// <summary>
        /// Moving to the current parent does nothing. Otherwise the item is removed from its parent
        /// category, or from the tree's top level when it has no parent, then added to the new
        /// parent. It is renamed with the old parent's name as a prefix, so "Current" under "Phase"
        /// becomes "Phase/Current", and a top-level item keeps its name.
        /// </summary>
        protected static void MoveItem(
            ParameterSetItem parameterSetItem,
            Category newParent)
        {
            var parent = parameterSetItem.Parent;
            // The cast to object makes this a reference comparison, bypassing any == overload on
            // Category.
            if ((object)parent == newParent)
            {
                return;
            }
            (parent != null ? parent.Items : parameterSetItem.Tree.Items).Remove(parameterSetItem);
            newParent.Items.Add(parameterSetItem);
            // Resource keys generated after a move come from this new, prefixed name.
            parameterSetItem.Name = (parent != null ? parent.Name + "/" : "") + parameterSetItem.Name;
        }

        /// <summary>
        /// Stores text in the item's parameter set under Name + "_Text", for example
        /// "Current_Text". The description variant uses "_Description". Overrides can route to
        /// another item through the protected helpers.
        /// </summary>
        public virtual void SetTextResource(Language language, string text) => SetTextResourceOnItem(m_Item, language, text);

        protected void SetTextResourceOnItem(ParameterSetItem item, Language language, string text)
        {
            item.ParameterSet.SetResourceValue(language, GenerateTextResourceKey(item), text);
        }

        public virtual void SetDescriptionResource(Language language, string description) => SetDescriptionResourceOnItem(m_Item, language, description);

        protected virtual void SetDescriptionResourceOnItem(ParameterSetItem item, Language language, string description)
        {
            item.ParameterSet.SetResourceValue(language, GenerateDescriptionResourceKey(item), description);
        }

        protected string GenerateTextResourceKey(ParameterSetItem item) => item.Name + "_Text";

        protected string GenerateDescriptionResourceKey(ParameterSetItem item) => item.Name + "_Description";

        /// <summary>
        /// Builds a new link item that names this item, copies its tag expression and fixes the
        /// external device type to BDS. A Channel yields an ExternalChannelLink, a DeviceProperty
        /// yields an ExternalDevicePropertyLink, and other kinds throw. This method adds the link
        /// to no category.
        /// </summary>
        public virtual ParameterSetItemWrapper CreateExternalLink()
        {
            if (m_Item is Channel)
            {
                var externalChannelLink = ExternalChannelLink.NewItem();
                externalChannelLink.ExternalChannelName = m_Item.Name;
                externalChannelLink.ExternalParameterSetDeviceType = SupportedExternalParameterSetDeviceType.BDS;
                externalChannelLink.TagExpression = m_Item.TagExpression;
                return new ParameterSetItemWrapper(externalChannelLink);
            }
            if (!(m_Item is DeviceProperty))
            {
                throw new InvalidCastException("Cannot create external link wrapper");
            }
            var externalDevicePropertyLink = ExternalDevicePropertyLink.NewItem();
            externalDevicePropertyLink.ExternalDevicePropertyName = m_Item.Name;
            externalDevicePropertyLink.ExternalParameterSetDeviceType = SupportedExternalParameterSetDeviceType.BDS;
            externalDevicePropertyLink.TagExpression = m_Item.TagExpression;
            return new ParameterSetItemWrapper(externalDevicePropertyLink);
        }
        
        public virtual void AppendTag(string tag, AppendTagOperators tagOperator) => AppendTagOnItem(m_Item, tag, tagOperator);

        /// <summary>
        /// An empty expression becomes the tag itself. Otherwise the old expression is bracketed
        /// and joined: "A", then And "B", gives "(A) &amp;&amp; B", and then Or "C" gives "((A)
        /// &amp;&amp; B) || C".
        /// </summary>
        protected static void AppendTagOnItem(
            ParameterSetItem parameterSetItem,
            string tag,
            AppendTagOperators tagOperator)
        {
            var tagExpression = parameterSetItem.TagExpression;
            if (string.IsNullOrEmpty(tagExpression))
            {
                parameterSetItem.TagExpression = tag;
            }
            else
            {
                // This is a plain substring test, so appending "A" to "AB" is skipped as well.
                if (tagExpression.Contains(tag))
                {
                    return;
                }
                // For Invalid, GetTagOperatorSymbol throws before the assignment, so the
                // expression is left unchanged.
                parameterSetItem.TagExpression = "(" + tagExpression + ")" + AppendTagOperatorsExtensions.GetTagOperatorSymbol(tagOperator) + tag;
            }
        }

        /// <summary>
        /// Chooses the Channel's format from its own data, and the first match wins. A drop-down
        /// list name gives Dropdown, even for a counter. SnGTimestamp gives Timestamp, counters and
        /// energy counters give X, and hour counters give Hours. FloatSnGTimestamp gives the
        /// resolution-based format with a timestamp, and anything else gives the plain
        /// resolution-based format. Only the last two use resolution.
        /// </summary>
        public void SetDisplayFormat(int resolution)
        {
            if (!(m_Item is Channel item))
            {
                throw new InvalidCastException("Cannot set DisplayFormat");
            }
            if (!string.IsNullOrEmpty(item.DropDownListName))
            {
                item.DisplayFormat = DisplayFormatType.Dropdown;
            }
            else if (item.FormatType == MeasurementFormatType.SnGTimestamp)
            {
                item.DisplayFormat = DisplayFormatType.Timestamp;
            }
            else if (item.MeasurementType == MeasurementType.Counter || item.MeasurementType == MeasurementType.EnergyCounter)
            {
                item.DisplayFormat = DisplayFormatType.X;
            }
            else if (item.MeasurementType == MeasurementType.CounterInHours)
            {
                item.DisplayFormat = DisplayFormatType.Hours;
            }
            else if (item.FormatType == MeasurementFormatType.FloatSnGTimestamp)
            {
                item.DisplayFormat = DisplayFormatTypeExtensions.WithTimestamp(DisplayFormatTypeExtensions.FromResolution(resolution));
            }
            else
            {
                // An existing X_XXkUnit format is kept, not replaced by the resolution-based one.
                if (item.DisplayFormat == DisplayFormatType.X_XXkUnit)
                {
                    return;
                }
                item.DisplayFormat = DisplayFormatTypeExtensions.FromResolution(resolution);
            }
        }

        /// <summary>
        /// Invalid is the enum's zero value and has no operator symbol, so AppendTag with it throws
        /// once an expression already exists.
        /// </summary>
        public enum AppendTagOperators
        {
            Invalid,
            And,
            Or,
        }
    }
}
