/*
 * Evaluates one If condition of a parameter dependency against a device. The constructor copies
 * the XML attributes into string properties. Evaluate tries them in a fixed order, and the first
 * applicable attribute decides the result. The comparison helpers read the text according to
 * CompareType. The referenced parameter comes from GetReferencedName, which prefers Name, then
 * HandleName, then the owning item's name; GetProperty and GetHandlePropertyValue both look it up
 * on the device by that name.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Condition of a parameter dependency. The referenced parameter is given by the attribute name or handleName;
    /// when neither is given, the parameter of the owning item is used.
    /// </summary>
    /// <example>
    /// <If handleName="PdMachine\Parameter\Multimodes\ModeBit1" value="false">
    ///   <ValueAssurance value="True" controlBit="0" severity="0" message="Test2value"></ValueAssurance>
    /// </If>
    /// </example>
    internal class ParameterDependencyIf : ParameterDependencyIfExpression
    {        
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal string Name { get; set; }

        internal string HandleName { get; set; }

        internal string Active { get; set; }

        internal string CompareType { get; set; }

        internal string GatewayHandleName { get; set; }

        internal string DropDownName { get; set; }

        internal string DropDownNameNot { get; set; }

        internal string DropDownNamePattern { get; set; }

        internal string OutOfDropDownRange { get; set; }

        /// <summary>
        /// True whenever the outOfMinMax attribute is present, whatever its text.
        /// </summary>
        internal bool OutOfMinMax { get; set; }

        /// <summary>
        /// Unlike the other string attributes, the tag text is stored without passing through
        /// ReplaceWithPattern.
        /// </summary>
        internal string TagExpression { get; set; }

        internal string Value { get; set; }

        internal string ValueGtEq { get; set; }

        internal string ValueLt { get; set; }

        internal string ValueGt { get; set; }

        internal string ValueNot { get; set; }

        internal string ValueLtEq { get; set; }

        internal string ValueIsEmpty { get; set; }

        internal string ValueNotIsEmpty { get; set; }

        internal string Visible { get; set; }

        internal ParameterDependencyIf(IParameterDependencyItem item, XElement element)
            : base(item)
        {
            // Every attribute except tag and outOfMinMax goes through ReplaceWithPattern, and only
            // handleName passes "Handle." as the second argument. Missing attributes become empty
            // strings, which Evaluate treats as not set.
            Name = ReplaceWithPattern(element.GetAttributeValue("name", ""), "");
            HandleName = ReplaceWithPattern(element.GetAttributeValue("handleName", ""), "Handle.");
            Active = ReplaceWithPattern(element.GetAttributeValue("active", ""), "");
            // compareType defaults to "string". The comparison helpers match only "numeric" and
            // "version" explicitly, so the default selects their ordinal branch.
            CompareType = ReplaceWithPattern(element.GetAttributeValue("compareType", "string"), "");
            GatewayHandleName = ReplaceWithPattern(element.GetAttributeValue("gatewayHandleName", ""), "");
            DropDownName = ReplaceWithPattern(element.GetAttributeValue("dropDownName", ""), "");
            DropDownNameNot = ReplaceWithPattern(element.GetAttributeValue("dropDownNameNot", ""), "");
            DropDownNamePattern = ReplaceWithPattern(element.GetAttributeValue("dropDownNamePattern", ""), "");
            OutOfDropDownRange = ReplaceWithPattern(element.GetAttributeValue("outOfDropDownRange", ""), "");
            // Only presence counts: outOfMinMax="false" still sets the flag.
            OutOfMinMax = element.Attributes("outOfMinMax").Any();
            TagExpression = element.GetAttributeValue("tag", "");
            Value = ReplaceWithPattern(element.GetAttributeValue("value", ""), "");
            ValueGtEq = ReplaceWithPattern(element.GetAttributeValue("valueGtEq", ""), "");
            ValueLtEq = ReplaceWithPattern(element.GetAttributeValue("valueLtEq", ""), "");
            ValueLt = ReplaceWithPattern(element.GetAttributeValue("valueLt", ""), "");
            ValueGt = ReplaceWithPattern(element.GetAttributeValue("valueGt", ""), "");
            ValueNot = ReplaceWithPattern(element.GetAttributeValue("valueNot", ""), "");
            ValueIsEmpty = ReplaceWithPattern(element.GetAttributeValue("valueIsEmpty", ""), "");
            ValueNotIsEmpty = ReplaceWithPattern(element.GetAttributeValue("valueNotIsEmpty", ""), "");
            Visible = ReplaceWithPattern(element.GetAttributeValue("visible", ""), "");
        }

        /// <summary>
        /// Checks are tried in the order below, and the first one whose attribute is set returns.
        /// Later attributes on the same element are ignored; for example, with both value and
        /// valueGt set, only value is checked. Some branches fall through to the next check when
        /// the referenced item is not an IProperty.
        /// </summary>
        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            if (Active.IsNotNullOrEmpty())
            {
                // If the referenced item is not an IProperty, the Active check is skipped and
                // evaluation continues with the next attributes.
                IProperty propObj = GetProperty(device) as IProperty;
                if (propObj != null)
                {
                    s_Logger.DebugFormat("If Evaluation: Active: {0}, on item {1}", Active, propObj.Name);
                    // Convert.ToBoolean accepts true or false in any letter case and throws
                    // FormatException on any other text.
                    return propObj.GetActive() == Convert.ToBoolean(Active, CultureInfo.InvariantCulture);
                }
            }

            // Compares a path read from the gateway parent of the device's handle instead of the
            // referenced parameter.
            if (GatewayHandleName.IsNotNullOrEmpty())
            {
                IProjectItemHandle parent;

                parent = device.Handle.GetGatewayParent();
                if (parent != null)
                {
                    string hpv = PathInvoker.GetPath(parent, GatewayHandleName).ToString();
                    // Only the first comparison attribute that is set is used, in the order value,
                    // valueNot, valueLt, valueGtEq, valueLtEq, valueGt. valueIsEmpty is not
                    // considered in this branch.
                    if (Value.IsNotNullOrEmpty())
                    {
                        return (hpv == Value);
                    }
                    if (ValueNot.IsNotNullOrEmpty())
                        return (hpv != ValueNot);
                    if (ValueLt.IsNotNullOrEmpty())
                        return EvaluateValueLt(hpv);
                    if (ValueGtEq.IsNotNullOrEmpty())
                        return EvaluateValueGtEq(hpv);
                    if (ValueLtEq.IsNotNullOrEmpty())
                        return EvaluateValueLtEq(hpv);
                    if (ValueGt.IsNotNullOrEmpty())
                        return EvaluateValueGt(hpv);
                }
                // Reached when there is no gateway parent or no comparison attribute is set.
                // Unlike the property-based branches, this one never falls through to later
                // checks.
                return false;
            }

            if (DropDownName.IsNotNullOrEmpty())
            {
                // Is device.Handle.DropDownCollection of any dropdown part of dropDownName?
                return EvaluateDropDownName(device, DropDownName);
            }

            if (DropDownNameNot.IsNotNullOrEmpty())
            {
                // Is device.Handle.DropDownCollection not of the dropdown part of dropDownName?
                return !EvaluateDropDownName(device, DropDownNameNot);
            }

            if (DropDownNamePattern.IsNotNullOrEmpty())
            {
                // The pattern is built on each evaluation, and the first drop-down item whose Name
                // matches is taken, so item order decides between several matches.
                Regex pattern = new Regex(DropDownNamePattern);
                // A direct cast: a referenced item that is not an IProperty throws
                // InvalidCastException here, as in the other drop-down and min/max branches.
                IProperty prop = (IProperty)GetProperty(device);
                var ddItem = prop.DropDownCollection.Items.Cast<DropDownListItem>().FirstOrDefault(x => pattern.IsMatch(x.Name));
                if (ddItem == null)
                {
                    throw new ArgumentException("DropDownNamePattern '{0}' not found".FormatString(DropDownNamePattern));
                }

                // True only when the matched item's ValueMember equals the text of the property's
                // current value.
                return ddItem.ValueMember == prop.Value.ToString();
            }

            if (TagExpression.IsNotNullOrEmpty())
            {
                // The whole tag attribute text is evaluated as one tag expression against the
                // device.
                Business.Properties.TagExpressions.TagExpression tagExpress = new Business.Properties.TagExpressions.TagExpression();
                tagExpress.Expression = TagExpression;
                return tagExpress.Evaluate(device);
            }

            if (this.OutOfDropDownRange.IsNotNullOrEmpty())
            {
                // Is the dropDown value property outside the defined range?
                DropDownCollection collection = device.GetDropDownList(OutOfDropDownRange);
                // The list is looked up by the attribute text itself; only the value being tested
                // comes from the referenced property.
                if (collection == null)
                {
                    throw new ArgumentException("OutOfDropDownRange '{0}' not found".FormatString(OutOfDropDownRange));
                }

                IProperty prop = (IProperty)GetProperty(device);
                // True when no item of the list has the property's current value as its
                // ValueMember.
                return collection.FindItemByValueMember(prop.Value.ToString()) == null;
            }

            if (OutOfMinMax)
            {
                IProperty prop = (IProperty)GetProperty(device);

                // A value rendered as "NaN" counts as out of range before any conversion is tried.
                if ("NaN" == prop.Value.ToString())
                    // NumericUpDown not on Flash.
                    return true;

                float value = prop.Value.ToFloat();
                // Both limits count as in range: with MinValue 0 and MaxValue 100, a value of 100
                // gives false and 100.5 gives true.
                return (value < prop.MinValue) || (value > prop.MaxValue);
            }

            // With valueIsEmpty="true" and no value attribute, Value is empty, so EvaluateValue
            // compares the empty string with the property text; the condition then holds only for
            // an empty value. The "true" test is case-sensitive.
            if (Value.IsNotNullOrEmpty() || ValueIsEmpty == "true")
            {
                return EvaluateValue(device, Value);
            }

            // This ordered comparison, like the three after it, falls through to the next check
            // when the referenced item is not an IProperty.
            if (ValueGtEq.IsNotNullOrEmpty())
            {
                IProperty propObj = GetProperty(device) as IProperty;
                if (propObj != null)
                {
                    return EvaluateValueGtEq(propObj.Value.ToString());
                }
            }

            if (ValueLtEq.IsNotNullOrEmpty())
            {
                IProperty propObj = GetProperty(device) as IProperty;
                if (propObj != null)
                {
                    return EvaluateValueLtEq(propObj.Value.ToString());
                }
            }

            if (ValueGt.IsNotNullOrEmpty())
            {
                IProperty propObj = GetProperty(device) as IProperty;
                if (propObj != null)
                {
                    return EvaluateValueGt(propObj.Value.ToString());
                }
            }

            if (ValueLt.IsNotNullOrEmpty())
            {
                IProperty propObj = GetProperty(device) as IProperty;
                if (propObj != null)
                {
                    return EvaluateValueLt(propObj.Value.ToString());
                }
            }

            // The negation of EvaluateValue, so the same rules apply: valueNot="true" holds when
            // the property's boolean value is false.
            if (ValueNot.IsNotNullOrEmpty() || ValueNotIsEmpty == "true")
            {
                return !EvaluateValue(device, ValueNot);
            }

            // Reads Visible from IParameterSetItem, so this check works on any referenced item,
            // not only on properties.
            if (Visible.IsNotNullOrEmpty())
            {
                IParameterSetItem prop = GetProperty(device);
                if (prop != null)
                {
                    return (prop.Visible == Convert.ToBoolean(Visible, CultureInfo.InvariantCulture));
                }
            }

            // The default when no attribute applies, including when every property-based check
            // skipped an item that is not an IProperty.
            return true;
        }

        /// <summary>
        /// Yields exactly one name, chosen with the same precedence as GetReferencedName.
        /// </summary>
        internal override IEnumerable<string> GetReferencedNames()
        {
            if (Name.IsNotNullOrEmpty())
                yield return Name;
            else if (HandleName.IsNotNullOrEmpty())
                yield return HandleName;
            else // If no reference is specified, use the item name as reference.
                yield return Item.Name;
        }

        /// <summary>
        /// Finds the drop-down item by its display name and compares its ValueMember with the text
        /// of the current property value. A missing name throws ArgumentException rather than
        /// returning false.
        /// </summary>
        private bool EvaluateDropDownName(IDeviceParameterDependenciesFacade device, string dropDownName)
        {
            IProperty prop = (IProperty)GetProperty(device);

            DropDownListItem ddItem = prop.DropDownCollection.FindItemByName(dropDownName);
            if (ddItem == null)
            {
                throw new ArgumentException("DropDownName '{0}' not found".FormatString(dropDownName));
            }

            // When the valueMember is equal to the property value: true
            return ddItem.ValueMember == prop.Value.ToString();
        }

        /// <summary>
        /// For an IProperty, the lower-case literals "true" and "false" test the value as a
        /// boolean. Any other text, including "True", must equal Value.ToString() exactly. For
        /// other item types, the value is read through GetHandlePropertyValue's path lookup and
        /// compared as text.
        /// </summary>
        private bool EvaluateValue(IDeviceParameterDependenciesFacade device, string value)
        {
            IParameterSetItem prop = GetProperty(device);
            IProperty propObj = prop as IProperty;

            if (propObj != null)
            {
                switch (value)
                {
                    case "true":
                        return propObj.Value.ToBool();
                    case "false":
                        return !propObj.Value.ToBool();
                    default:
                        {
                            // Value can be "false", "true" or other value.
                            return value == propObj.Value.ToString();
                        }
                }
            }
            return value == GetHandlePropertyValue(device);
        }

        /// <summary>
        /// CompareType "numeric" parses both sides as doubles with the invariant culture, and
        /// "version" compares System.Version objects. Any other type compares ordinally, so "10" is
        /// less than "9" because '1' sorts before '9'.
        /// </summary>
        private bool EvaluateValueGtEq(string value)
        {
            switch (CompareType)
            {
                case "numeric":
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture) >= Convert.ToDouble(ValueGtEq, CultureInfo.InvariantCulture);
                case "version":
                    {
                        // 21-04-14: Added V in the compareType version for version comparison.
                        if (value.IsNullOrEmpty())
                            value = "0.0";
                        else
                        {
                            // Only this helper drops a leading non-digit, so "V2.1" is compared as
                            // 2.1. The threshold ValueGtEq is parsed unchanged.
                            if (!Char.IsDigit(value[0]))
                                value = value.Substring(1);
                        }
                        // System.Version needs two to four numeric parts, so text such as "2"
                        // throws ArgumentException.
                        return new Version(value) >= new Version(ValueGtEq);
                    }
                default:
                    return String.Compare(value, ValueGtEq, StringComparison.Ordinal) >= 0;
            }
        }

        /// <summary>
        /// Uses the same three compare modes as EvaluateValueGtEq, checking the value against
        /// ValueLt.
        /// </summary>
        private bool EvaluateValueLt(string value)
        {
            switch (CompareType)
            {
                case "numeric":
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture) < Convert.ToDouble(ValueLt, CultureInfo.InvariantCulture);
                case "version":
                    {
                        // An empty value counts as 0.0; otherwise the text is parsed as given,
                        // with no leading character removed.
                        if (value.IsNullOrEmpty())
                            value = "0.0";
                        return new Version(value) < new Version(ValueLt);
                    }
                default:
                    return String.Compare(value, ValueLt, StringComparison.Ordinal) < 0;
            }
        }

        /// <summary>
        /// Uses the same three compare modes, with a strict greater-than against ValueGt.
        /// </summary>
        private bool EvaluateValueGt(string value)
        {
            switch (CompareType)
            {
                case "numeric":
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture) > Convert.ToDouble(ValueGt, CultureInfo.InvariantCulture);
                case "version":
                    {
                        if (value.IsNullOrEmpty())
                            value = "0.0";
                        return new Version(value) > new Version(ValueGt);
                    }
                default:
                    return String.Compare(value, ValueGt, StringComparison.Ordinal) > 0;
            }
        }

        /// <summary>
        /// Uses the same three compare modes, with less-than-or-equal against ValueLtEq.
        /// </summary>
        private bool EvaluateValueLtEq(string value)
        {
            switch (CompareType)
            {
                case "numeric":
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture) <= Convert.ToDouble(ValueLtEq, CultureInfo.InvariantCulture);
                case "version":
                    {
                        if (value.IsNullOrEmpty())
                            value = "0.0";
                        return new Version(value) <= new Version(ValueLtEq);
                    }
                default:
                    return String.Compare(value, ValueLtEq, StringComparison.Ordinal) <= 0;
            }
        }

        /// <summary>
        /// Resolves the referenced name as a path on the device and returns its text, inside a
        /// ResetCulture scope given the invariant culture.
        /// </summary>
        private string GetHandlePropertyValue(IDeviceParameterDependenciesFacade device)
        {
            string referenceName = GetReferencedName();
            using(new ResetCulture(CultureInfo.InvariantCulture))
                return PathInvoker.GetPath(device, referenceName).ToString();
        }

        /// <summary>
        /// Returns whatever item the device holds under the referenced name; callers either test it
        /// for IProperty or cast it directly.
        /// </summary>
        private IParameterSetItem GetProperty(IDeviceParameterDependenciesFacade device)
        {
            return device.GetParameterSetItem(GetReferencedName());
        }

        /// <summary>
        /// Name takes precedence over HandleName; with neither set, the condition applies to the
        /// owning item's own parameter.
        /// </summary>
        private string GetReferencedName()
        {
            if (Name.IsNotNullOrEmpty())
                return Name;
            else if (HandleName.IsNotNullOrEmpty())
                return HandleName;
            else // If no reference is specified, use the item name as reference.
                return Item.Name;
        }
    }
}
