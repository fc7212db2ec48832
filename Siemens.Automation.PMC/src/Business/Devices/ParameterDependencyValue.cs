/*
 * Holds one conditional value rule for a device parameter, read from the attributes and child
 * elements of an XML element. When the If condition holds, Evaluate applies every configured
 * action in a fixed order to the property named by the item. The actions are drop-down selection
 * and exclusion, comparisons with other properties, a unit taken from a channel, a copied value,
 * concatenation, a calculated value, a default reset, and numeric and binary literals. A later
 * action overwrites what an earlier one wrote. GetReferencedNames lists the other parameter names
 * whose changes should retrigger the rule.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using log4net;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;

    internal class ParameterDependencyValue : ParameterDependencyBase
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal string DropDownName { get; set; }

        internal string DropDownNameNot { get; set; }

        internal string DropDownNameNotLast { get; set; }

        internal string DropDownNamePattern { get; set; }

        internal string GreaterOrEqualTo { get; set; }

        internal string SmallerOrEqualTo { get; set; }

        internal string GreaterThan { get; set; }

        internal string SmallerThan { get; set; }

        internal string UnitOfChannelSourceId { get; set; }

        internal string ValueOf { get; set; }

        internal string Numeric { get; set; }

        internal string Binary { get; set; }

        internal ParameterDependencyConcat Concat { get; set; }

        internal ParameterDependencyIfExpression If { get; set; }

        internal bool SetDefault { get; set; }


        internal ParameterDependencyCalculatedValue CalculatedValue { get; set; }

        private ParameterDependencyValue(IParameterDependencyItem item, XElement element) : base(item)
        {
            // Absent attributes are read as empty strings, and each Evaluate step runs only when
            // its string is non-empty.
            DropDownName = ReplaceWithPattern(element.GetAttributeValue("dropDownName", ""));
            DropDownNameNot = ReplaceWithPattern(element.GetAttributeValue("dropDownNameNot", ""));
            DropDownNameNotLast = ReplaceWithPattern(element.GetAttributeValue("dropDownNameNotLast", ""));
            DropDownNamePattern = ReplaceWithPattern(element.GetAttributeValue("dropDownNamePattern", ""));
            GreaterOrEqualTo = ReplaceWithPattern(element.GetAttributeValue("greaterOrEqualTo", ""));
            SmallerOrEqualTo = ReplaceWithPattern(element.GetAttributeValue("smallerOrEqualTo", ""));
            GreaterThan = ReplaceWithPattern(element.GetAttributeValue("greaterThan", ""));
            SmallerThan = ReplaceWithPattern(element.GetAttributeValue("smallerThan", ""));
            UnitOfChannelSourceId = ReplaceWithPattern(element.GetAttributeValue("unitOfChannelSourceId", ""));
            ValueOf = ReplaceWithPattern(element.GetAttributeValue("valueOf", ""));
            Numeric = ReplaceWithPattern(element.GetAttributeValue("numeric", ""));
            Binary = ReplaceWithPattern(element.GetAttributeValue("binary", ""));
            // Only the presence of the attribute counts, so setDefault="false" also turns the
            // reset on.
            SetDefault = element.Attributes("setDefault").Any();
            Concat = ParameterDependencyConcat.Create(item, element.GetElement(ParameterDependencies.Namespace + "Concat"));
            // First() throws when the element yields no condition.
            If = ParameterDependencyIfExpression.Create(item, element).First();
            // Only the first CalculatedValue element is used. Without one, the property is null
            // and that step is skipped.
            CalculatedValue = ParameterDependencyCalculatedValue.Create(item, element.GetElements(ParameterDependencies.Namespace + "CalculatedValue")).FirstOrDefault();
        }

        /// <summary>
        /// A lazy iterator: every enumeration builds new instances, and null elements give an empty
        /// sequence.
        /// </summary>
        internal static IEnumerable<ParameterDependencyValue> Create(IParameterDependencyItem item, IEnumerable<XElement> elements)
        {
            if (elements != null)
            {
                foreach (var element in elements)
                {
                    yield return new ParameterDependencyValue(item, element);
                }
            }
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            // When the condition is false, nothing changes, yet the method still returns true.
            if (If.Evaluate(device))
            {
                IProperty prop = device.GetParameterSetItem(Item.Name) as IProperty;
                if (DropDownName.IsNotNullOrEmpty())
                {
                    prop.SetDropDownValue(DropDownName);
                }

                if (DropDownNameNot.IsNotNullOrEmpty())
                {
                    // The current item is found by matching the property's value against the value
                    // members. With no match its name is taken as empty, which equals
                    // DropDownNameNot only if that is empty too.
                    var currenItem = prop.DropDownCollection.FindItemByValueMember(prop.Value.ToString());
                    if ((currenItem != null ? currenItem.Name : "") == DropDownNameNot)
                    {
                        var filteredDropDownCollection = prop.GetFilteredDropDownCollection();
                        // Picks the first other entry of the filtered list, e.g. with A, B, C and
                        // B excluded, the result is A. First() throws if no other entry exists.
                        prop.SetDropDownValue(filteredDropDownCollection.First(x => x.Name != DropDownNameNot).Name);
                    }
                }

                if (DropDownNameNotLast.IsNotNullOrEmpty())
                {
                    var currenItem = prop.DropDownCollection.FindItemByValueMember(prop.Value.ToString());
                    if ((currenItem != null ? currenItem.Name : "") == DropDownNameNotLast)
                    {
                        var filteredDropDownCollection = prop.GetFilteredDropDownCollection();
                        // Same as the step above, but it picks the last other entry: with A, B, C
                        // and B excluded, the result is C.
                        prop.SetDropDownValue(filteredDropDownCollection.Last(x => x.Name != DropDownNameNotLast).Name);
                    }
                }

                if (DropDownNamePattern.IsNotNullOrEmpty())
                {
                    var currenItem = prop.DropDownCollection.FindItemByValueMember(prop.Value.ToString());
                    // Regex.IsMatch is unanchored, so "mA" matches an item named "4..20 mA". The
                    // selection switches to the first filtered item that matches, and First()
                    // throws if none does.
                    if (!Regex.IsMatch((currenItem != null ? currenItem.Name : ""), DropDownNamePattern))
                    {
                        var filteredDropDownCollection = prop.GetFilteredDropDownCollection();
                        var changeToItem = filteredDropDownCollection.First(x => Regex.IsMatch(x.Name, DropDownNamePattern));
                        prop.SetDropDownValue(changeToItem.Name);
                    }
                }

                if (GreaterOrEqualTo.IsNotNullOrEmpty())
                {
                    var otherProp = device.GetParameterSetItem(GreaterOrEqualTo) as IProperty;
                    var otherVal = otherProp.Value.ToInt();
                    // Values are compared as integers, e.g. value 3 with the other property at 5
                    // becomes 5. A value already at or above 5 is kept.
                    if (prop.Value.ToInt() < otherVal)
                    {
                        prop.SetValueRaw(otherVal);
                    }
                }

                if (SmallerOrEqualTo.IsNotNullOrEmpty())
                {
                    var otherProp = device.GetParameterSetItem(SmallerOrEqualTo) as IProperty;
                    var otherVal = otherProp.Value.ToInt();
                    // Mirror of the rule above: value 8 with the other property at 5 becomes 5.
                    if (prop.Value.ToInt() > otherVal)
                    {
                        prop.SetValueRaw(otherVal);
                    }
                }

                if (GreaterThan.IsNotNullOrEmpty())
                {
                    var otherProp = device.GetParameterSetItem(GreaterThan) as IProperty;
                    var otherVal = otherProp.Value.ToInt();
                    // The value is reset to the other value plus one when it is not strictly
                    // greater, or when it is at or below MinValue cast to int. For example, other
                    // 4 and value 4 give 5.
                    if (prop.Value.ToInt() <= otherVal || prop.Value.ToInt() <= (int)prop.MinValue)
                    {
                        prop.SetValueRaw(otherVal + 1);
                    }
                }

                if (SmallerThan.IsNotNullOrEmpty())
                {
                    var otherProp = device.GetParameterSetItem(SmallerThan) as IProperty;
                    var otherVal = otherProp.Value.ToInt();
                    // The value is reset to the other value minus one when it is not strictly
                    // smaller, or when it is at or above MaxValue cast to int. For example, other
                    // 10 and value 12 give 9.
                    if (prop.Value.ToInt() >= otherVal || prop.Value.ToInt() >= (int)prop.MaxValue)
                    {
                        prop.SetValueRaw(otherVal - 1);
                    }
                }

                if (UnitOfChannelSourceId.IsNotNullOrEmpty())
                {
                    var otherProp = device.GetParameterSetItem(UnitOfChannelSourceId) as IProperty;
                    IChannel channel = device.GetChannel(otherProp.Value.ToInt());
                    // The other property's value is used as a channel number. If no channel has
                    // that number, the unit becomes an empty string.
                    prop.SetValue(channel != null ? channel.Unit : "");
                }

                if (ValueOf.IsNotNullOrEmpty())
                {
                    IProperty valueofProp = device.GetParameterSetItem(ValueOf) as IProperty;

                    //Measurement unit was empty - there was a dropdown list for unit n time
                    //case 1 (of bug): only valueofProp has dropdown and destination prop does not
                    //   fix: -check if both props are dropdown
                    //case 2: destination prop has dropdowns but nothing selected and valueofprop has dr. but nothing selected
                    //  fix: if dropdownitem was not found using valuemember do not set value
                    bool setValOfProp = true;
                    // The copy is skipped only when both properties have drop-down collections and
                    // the source's current value has no entry in its own filtered list. In every
                    // other case the value is copied.
                    if (prop.DropDownCollection != null && valueofProp.DropDownCollection != null &&
                        valueofProp.GetFilteredDropDownCollection().FindItemByValueMember(valueofProp.Value.ToDisplayString()) == null)
                    {
                        s_Logger.DebugFormat("ValueOf: no dropdown list item was found with valuemember '{0}', so property will not be modified.", valueofProp.Value.Value);
                        setValOfProp = false;
                    }

                    if (setValOfProp)
                    {                        
                        s_Logger.DebugFormat("'{0}' property will be set to {1} (the value of '{2}' property)", prop.Name, valueofProp.Value.Value, ValueOf);
                        prop.SetValue(valueofProp.Value.Value);
                    }
                }

                if (Concat != null)
                {
                    // The concatenated string replaces the value set by any earlier step.
                    string strVal = Concat.EvaluateReturn(device);
                    prop.SetValue(strVal);
                }

                // Applied only when CalculatedValue.Evaluate returns true. Text-format properties
                // receive the string result, and all others receive OpResultF cast to float.
                if (CalculatedValue != null && CalculatedValue.Evaluate(device))
                {
                    IProperty prop1 = device.GetParameterSetItem(Item.Name) as IProperty;

                    if (prop1.Format == PropertyFormat.Text)
                    {
                        prop1.SetValue(CalculatedValue.OpResultS);
                    }
                    else
                    {
                        prop1.SetValue((float)CalculatedValue.OpResultF);
                    }
                }

                if (SetDefault)
                {
                    // The Default string is parsed with the current culture and the property's
                    // scale into a value of the property's own type.
                    var defaultProp = prop.Value.FromString(prop.Default, prop.GetScale(), CultureInfo.CurrentCulture);
                    prop.SetValue(defaultProp);
                }


                if (Numeric.IsNotNullOrEmpty())
                {
                    // Parsed with the invariant culture, so "1.5" always uses a dot. Text that is
                    // not a number throws FormatException.
                    double doubleVal = double.Parse(Numeric, CultureInfo.InvariantCulture);
                    prop.SetValue(doubleVal);
                }

                if (Binary.IsNotNullOrEmpty())
                {
                    // With commas, each non-empty entry is one byte, e.g. "1,0,,255" gives 1, 0,
                    // 255. Without commas, each character is one digit byte, e.g. "101" gives 1,
                    // 0, 1. A non-digit character throws FormatException.
                    if (Binary.Contains(","))
                    {
                        prop.SetValue(Binary.Split(',').Where(x => !string.IsNullOrEmpty(x)).Select(byte.Parse).ToArray());
                    }
                    else
                    {
                        prop.SetValue(Binary.Select(x => byte.Parse(x.ToString())).ToArray());
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each comparison yields Item.Name together with its target, so both sides are registered.
        /// The drop-down and literal attributes contribute no names, and duplicates are possible.
        /// </summary>
        internal override IEnumerable<string> GetReferencedNames()
        {
            if (GreaterOrEqualTo.IsNotNullOrEmpty())
            {
                yield return Item.Name;
                yield return GreaterOrEqualTo;
            }

            if (SmallerOrEqualTo.IsNotNullOrEmpty())
            {
                yield return Item.Name;
                yield return SmallerOrEqualTo;
            }

            if (GreaterThan.IsNotNullOrEmpty())
            {
                yield return Item.Name;
                yield return GreaterThan;
            }

            if (SmallerThan.IsNotNullOrEmpty())
            {
                yield return Item.Name;
                yield return SmallerThan;
            }

            if (UnitOfChannelSourceId.IsNotNullOrEmpty())
            {
                yield return UnitOfChannelSourceId;
            }

            if (ValueOf.IsNotNullOrEmpty())
            {
                yield return ValueOf;
            }

            if (Concat != null)
            {
                foreach (var name in Concat.GetReferencedNames())
                {
                    yield return name;
                }
            }

            if (CalculatedValue != null)
            {
                foreach (var name in CalculatedValue.GetReferencedNames())
                {
                    yield return name;
                }
            }

            foreach (var item in If.GetReferencedNames())
            {
                yield return item;
            }
        }
    }
}
