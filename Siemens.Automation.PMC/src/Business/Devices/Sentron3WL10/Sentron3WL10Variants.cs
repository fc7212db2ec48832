/*
 * Static registry of device variants, read from an XML file. It then applies each variant's
 * datapoint rules to parameter items. Load must run before the lookups; until then every lookup
 * finds no variant. Each lookup picks the first variant whose ETU equals the given text, then the
 * first datapoint whose mnemonic matches the item. The Update methods change visibility, active
 * state, read-only state and value limits on device properties, compound elements and channels.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    public class Sentron3WL10Variants
    {
        /// <summary>
        /// Hands out the live shared list, not a copy.
        /// </summary>
        public static IList<Sentron3WL10Variant> Variants { get { return s_Variants; } }

        private static IList<Sentron3WL10Variant> s_Variants = new List<Sentron3WL10Variant>();
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Appends to the existing list without clearing it. Loading twice adds duplicates, and
        /// since lookups take the first match, earlier entries win. Each _3WA10BreakerVariant
        /// element becomes a variant keyed by its E attribute, or "" if that attribute is missing.
        /// </summary>
        public static void Load(string fileName)
        {
            XDocument xmlDoc;
            xmlDoc = XDocument.Load(fileName);
            // Descendants() passes every nested element, not only direct children, so all of them
            // become datapoints.
            xmlDoc.Descendants("_3WA10BreakerVariant")
                .Select(variantNode => new Sentron3WL10Variant
                {
                    ETU = variantNode.GetAttributeValue("E", ""),
                    Datapoints = LoadDatapoints(variantNode.Descendants())
                })
                .ForEach(x => s_Variants.Add(x));
        }

        /// <summary>
        /// Min and Max are parsed with the invariant culture's number format. When an attribute is
        /// absent its flag is false and the value is -1. Editable is true only for the exact,
        /// case-sensitive text "true".
        /// </summary>
        private static IList<Sentron3WL10VariantDatapoint> LoadDatapoints(IEnumerable<XElement> nodes)
        {
            // Every node becomes a datapoint, even one without an M attribute; it then gets an
            // empty mnemonic.
            List<Sentron3WL10VariantDatapoint> returnList = new List<Sentron3WL10VariantDatapoint>();

            nodes.Select(dataPoint => new Sentron3WL10VariantDatapoint
            {
                Memeonic = dataPoint.GetAttributeValue("M", ""),
                Editable = dataPoint.GetAttributeValue("Editable", "").Equals("true"),
                IsMin = dataPoint.HasAttribute("Min"),
                Min = dataPoint.HasAttribute("Min") ? float.Parse(dataPoint.GetAttributeValue("Min", ""), CultureInfo.InvariantCulture) : -1,
                IsMax = dataPoint.HasAttribute("Max"),
                Max = dataPoint.HasAttribute("Max") ? float.Parse(dataPoint.GetAttributeValue("Max", ""), CultureInfo.InvariantCulture) : -1,
                IsJim = dataPoint.HasAttribute("J"),
                JimValues = GetJimValues(dataPoint.GetAttributeValue("J", ""))
            }).ForEach(x => returnList.Add(x));

            return returnList;
        }

        /// <summary>
        /// Returns null for a missing or empty J attribute. Otherwise the text is split on single
        /// spaces, and each token is passed to ExpressionEvaluator.Evaluate, with results kept in
        /// order.
        /// </summary>
        private static double[] GetJimValues(string values)
        {
            if (string.IsNullOrEmpty(values)) return null;

            return values.Split(' ').Select(ExpressionEvaluator.Evaluate).ToArray();
        }

        /// <summary>
        /// Returns null in two cases: the ETU is unknown, which is logged, or the variant has no
        /// datapoint with the property's mnemonic, which is not logged. The ETU comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        public static Sentron3WL10VariantDatapoint Get(IProperty property)
        {
            string etu = property.ParameterSetInstances.Get<IProperty>("EtuType").ToString();

            Sentron3WL10Variant variant = s_Variants.FirstOrDefault(x => x.ETU.Equals(etu));
            if (variant == null)
            {
                s_Logger.Error("ETU not found: " + etu);
                return null;
            }

            return variant.Datapoints.FirstOrDefault(x => x.Memeonic == property.Mnemonic);
        }

        /// <summary>
        /// Acts only when the item is an IDeviceProperty with a matching datapoint. Items of any
        /// other type are left unchanged.
        /// </summary>
        internal static void UpdateMinMax(string ETU, IParameterSetItem item)
        {
            Sentron3WL10Variant variant = s_Variants.FirstOrDefault(x => x.ETU.Equals(ETU));
            if (variant == null)
            {
                s_Logger.Error("ETU not found: " + ETU);
                return;
            }

            IDeviceProperty deviceProperty = item as IDeviceProperty;
            if (deviceProperty != null)
            {
                Sentron3WL10VariantDatapoint datapoint = variant.Datapoints.FirstOrDefault(x => x.Memeonic == item.Mnemonic);
                if (datapoint != null)
                {
                    // Sets only the limits that are present in the file. Any limit that is absent
                    // keeps the property's current value.
                    if (datapoint.IsMin)
                        deviceProperty.MinValue = datapoint.Min;
                    if (datapoint.IsMax)
                        deviceProperty.MaxValue = datapoint.Max;
                    // Both bounds are scaled by 10^scale before the current value is brought into
                    // range. Example: MinValue 0.5, MaxValue 3 and scale 2 give a range of 50 to
                    // 300. A bound that was not set from the file still takes part through its
                    // existing value.
                    if (datapoint.IsMax || datapoint.IsMin)
                    {
                        float maxValue = (float)(deviceProperty.MaxValue * Math.Pow(10, deviceProperty.GetScale()));
                        float minValue = (float)(deviceProperty.MinValue * Math.Pow(10, deviceProperty.GetScale()));

                        deviceProperty.SetValue(deviceProperty.Value.ToFloat().GetValueInRange(minValue, maxValue));
                    }
                    // Runs after the range step, so it sees the adjusted value. Jim values are
                    // compared unscaled.
                    if (datapoint.IsJim)
                    {
                        // find the discrete value range containing the current value
                        for (int i = 0; i < (datapoint.JimValues.Length - 1); i++)
                        {
                            float minJim = (float)datapoint.JimValues[i];
                            float maxJim = (float)datapoint.JimValues[i + 1];

                            // Checks adjacent pairs in order and snaps to the lower value of the
                            // first pair that matches. Example: values [0, 10, 20] and current
                            // value 15 give 10. With fewer than two values there are no pairs and
                            // the value is left unchanged.
                            if (deviceProperty.Value.ToFloat().IsBetweenOnly<float>(minJim, maxJim))
                            {
                                deviceProperty.SetValue(minJim);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes an item visible and active only if the variant lists its mnemonic, and hides and
        /// deactivates it otherwise. For compound elements, the compound's mnemonic is used.
        /// </summary>
        internal static void UpdateVisible(string ETU, IParameterSetItem item)
        {
            Sentron3WL10Variant variant = s_Variants.FirstOrDefault(x => x.ETU.Equals(ETU));
            if (variant == null)
            {
                s_Logger.Error("ETU not found: " + ETU);
                return;
            }

            // Items with no mnemonic to match are left untouched, so they are never hidden.
            if ((!(item is ICompoundElement) && string.IsNullOrEmpty(item.Mnemonic)) ||
                ((item is ICompoundElement) && string.IsNullOrEmpty(((ICompoundElement)item).Compound.Mnemonic)))
                return;

            // The type checks run in order and each branch returns. An item that is both a device
            // property and a compound element is matched by its own mnemonic only.
            IDeviceProperty deviceProperty = item as IDeviceProperty;
            if (deviceProperty != null)
            {
                Sentron3WL10VariantDatapoint datapoint = variant.Datapoints.FirstOrDefault(x => x.Memeonic == item.Mnemonic);
                deviceProperty.Visible = (datapoint != null);
                deviceProperty.Active = deviceProperty.Visible;
                return;
            }

            ICompoundElement compoundElement = item as ICompoundElement;
            if (compoundElement != null)
            {
                Sentron3WL10VariantDatapoint datapoint = variant.Datapoints.FirstOrDefault(x => x.Memeonic == compoundElement.Compound.Mnemonic);
                compoundElement.Visible = (datapoint != null);
                compoundElement.Active = compoundElement.Visible;
                return;
            }

            IChannel channel = item as IChannel;
            if (channel != null)
            {
                Sentron3WL10VariantDatapoint datapoint = variant.Datapoints.FirstOrDefault(x => x.Memeonic == item.Mnemonic);
                channel.Visible = (datapoint != null);
                channel.Active = channel.Visible;
                return;
            }
        }

        /// <summary>
        /// Unlike the other Update methods, an unknown ETU returns here without logging.
        /// </summary>
        internal static void UpdateEditable(string ETU, IParameterSetItem item)
        {
            Sentron3WL10Variant variant = s_Variants.FirstOrDefault(x => x.ETU.Equals(ETU));
            if (variant == null)
            {
                return;
            }

            if ((!(item is ICompoundElement) && string.IsNullOrEmpty(item.Mnemonic)) ||
                ((item is ICompoundElement) && string.IsNullOrEmpty(((ICompoundElement)item).Compound.Mnemonic)))
                return;

            // This branch does not return. An item that is also a compound element is updated
            // again below, and the compound's datapoint decides last.
            IDeviceProperty deviceProperty = item as IDeviceProperty;
            if (deviceProperty != null)
            {
                Sentron3WL10VariantDatapoint datapoint = variant.Datapoints.FirstOrDefault(x => x.Memeonic == item.Mnemonic);
                // ReadOnly changes only when a datapoint is found. Items missing from the variant
                // keep their current state, unlike visibility, which is switched off.
                if (datapoint != null)
                    deviceProperty.ReadOnly = !datapoint.Editable;
            }

            ICompoundElement compoundElement = item as ICompoundElement;
            if (compoundElement != null)
            {
                Sentron3WL10VariantDatapoint datapoint = variant.Datapoints.FirstOrDefault(x => x.Memeonic == compoundElement.Compound.Mnemonic);
                if (datapoint != null)
                    compoundElement.ReadOnly = !datapoint.Editable;
                return;
            }

            IChannel channel = item as IChannel;
            if (channel != null)
            {
                Sentron3WL10VariantDatapoint datapoint = variant.Datapoints.FirstOrDefault(x => x.Memeonic == item.Mnemonic);
                if (datapoint != null)
                    channel.ReadOnly = !datapoint.Editable;
                return;
            }
        }
    }
}
