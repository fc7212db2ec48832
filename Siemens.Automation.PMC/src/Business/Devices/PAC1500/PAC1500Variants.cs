/*
 * Holds the table of meter variants read from an XML file, and answers lookups by serial-number
 * prefix or by phases, MID and tariff count. Load builds the table once, and the query methods
 * only read it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1500
{
    public class PAC1500Variant
    {
        /// <summary>
        /// Short code matched against the first four characters of a serial number or order number.
        /// </summary>
        public string Sn      { get; set; }
        public string Mlfb    { get; set; }
        public int    Phases  { get; set; }
        public int    Mid     { get; set; }
        public int    Tariff  { get; set; }
    }

    public class PAC1500Variants
    {
        private PAC1500Variant[] m_Variants;

        public PAC1500Variant[] Variants
        {
            get { return m_Variants; }
        }

        public static PAC1500Variants Load(string fileName)
        {
            // Reads every Variant element anywhere in the document; a missing attribute becomes an
            // empty string or 0.
            var doc = XDocument.Load(fileName);

            var result = new List<PAC1500Variant>();
            foreach(var element in doc.Descendants("Variant"))
            {
                result.Add(new PAC1500Variant
                           {
                               Sn     = element.GetAttributeValue("sn", ""),
                               Mlfb   = element.GetAttributeValue("mlfb", ""),
                               Phases = element.GetAttributeValue("phases", 0),
                               Mid    = element.GetAttributeValue("mid", 0),
                               Tariff = element.GetAttributeValue("tariff", 0),
                           });
            }

            return new PAC1500Variants
                   {
                       m_Variants = result.ToArray()
                   };
        }

        internal PAC1500Variant GetFromSerialNumber(string sn)
        {
            // Only the first four characters count, compared ignoring case, so "abcd1234" matches
            // a variant whose Sn is "ABCD"; null is returned when none match.
            var snTmp = sn.SubstringSafe(0, 4);
            return m_Variants.FirstOrDefault(x => string.Compare(x.Sn, snTmp, StringComparison.OrdinalIgnoreCase) == 0);
        }

        internal IEnumerable<PAC1500Variant> GetVariants(int phases, int mid, int tariff)
        {
            // The filter is lazy: it runs again each time the result is enumerated.
            return m_Variants.Where(x => x.Phases == phases && x.Mid == mid && x.Tariff == tariff);
        }

        internal IEnumerable<string> GetTariffValueMembers(int phases, int mid)
        {
            return m_Variants.Where(x => x.Phases == phases && x.Mid == mid).Select(x => x.Tariff.ToString(CultureInfo.InvariantCulture));
        }
    }
}
