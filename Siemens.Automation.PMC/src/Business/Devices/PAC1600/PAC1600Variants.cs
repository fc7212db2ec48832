/*
 * Reads device variant descriptions from an XML file and answers lookups against them, either by
 * order number or by any combination of numeric attributes. Load walks every "Variant" element in
 * the document and fills a variant object from its attributes, using an empty string or zero when
 * an attribute is absent. The variants are kept in document order. Both lookups return the first
 * match in that order, or null when nothing matches.
 */
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600
{
    public class PAC1600Variants
    {
        private PAC1600Variant[] m_Variants;

        public PAC1600Variant[] Variants
        {
            get { return m_Variants; }
        }

        /// <summary>
        /// Descendants finds Variant elements at any depth, not only direct children of the root. A
        /// file with no such elements gives an empty array, so later lookups return null instead of
        /// throwing.
        /// </summary>
        public static PAC1600Variants Load(string fileName)
        {
            XDocument doc = XDocument.Load(fileName);
            var variants = new List<PAC1600Variant>();
            foreach (XElement variant in doc.Descendants("Variant"))
            {
                PAC1600Variant v = new PAC1600Variant();
                v.Mlfb = variant.GetAttributeValue<String>("mlfb", "");
                v.Phases = variant.GetAttributeValue<Int32>("phases", 0);
                v.Mid = variant.GetAttributeValue<Int32>("mid", 0);
                v.Tariff = variant.GetAttributeValue<Int32>("tariff", 0);
                v.Transformator = variant.GetAttributeValue<Int32>("transformator", 0);
                v.MeterType = variant.GetAttributeValue<Int32>("metertype", 0);
                variants.Add(v);
            }
            return new PAC1600Variants { m_Variants = variants.ToArray() };
        }

        /// <summary>
        /// The comparison is exact and case-sensitive; with duplicate order numbers the first
        /// loaded entry wins.
        /// </summary>
        internal PAC1600Variant GetFromOrderNumber(string mlfb)
        {
            return m_Variants.FirstOrDefault(x => x.Mlfb == mlfb);
        }

        /// <summary>
        /// Each parameter left at -1 acts as a wildcard. For example, GetVariantFromValues(phases:
        /// 3, mid: 1) ignores tariff, transformator and meter type and returns the first variant
        /// with Phases 3 and Mid 1. A stored value of -1 therefore can't be matched explicitly, and
        /// a call with no arguments returns the first variant.
        /// </summary>
        internal PAC1600Variant GetVariantFromValues(int phases = -1, int mid = -1, int tariff = -1, int transformator = -1, int meterType = -1)
        {
            return m_Variants.Where(x => (phases == -1 || x.Phases == phases)
                        && (mid == -1 || x.Mid == mid)
                        && (tariff == -1 || x.Tariff == tariff)
                        && (transformator == -1 || x.Transformator == transformator)
                        && (meterType == -1 || x.MeterType == meterType)).FirstOrDefault();
        }
    }

    public class PAC1600Variant
    {
        public string Mlfb { get; set; }
        public int Phases { get; set; }
        public int Mid { get; set; }
        public int Tariff { get; set; }
        public int Transformator { get; set; }
        public int MeterType { get; set; }
    }
}
