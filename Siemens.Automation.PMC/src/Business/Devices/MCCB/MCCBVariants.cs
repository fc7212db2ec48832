/*
 * Holds every variant read from an XML file and indexes them in six nested dictionaries, so a
 * caller can narrow a choice one level at a time. The levels are product range, frame size, ETU
 * value member, In, poles and Aic, each keyed by invariant-culture text. Each Get…ValueMembers
 * method returns the keys available under the levels already chosen, and GetVariant resolves all
 * six to one variant. The index is built once in the constructor and not changed afterwards. Load
 * and Save convert between XML attributes and MCCBVariant properties, with one default variant
 * shared by all variants.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Copacabana;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    public class MCCBVariants
    {
        /// <summary>
        /// When the toggle is off this is a filtered array, so Variants and Save see only the
        /// variants that remain.
        /// </summary>
        private readonly MCCBVariant[] m_Variants;

        public MCCBVariant DefaultVariant { get; set; }
        public MCCBVariant[] Variants { get { return this.m_Variants; } }

        /// <summary>
        /// Levels in order: product range from the MLFB, frame size, ETU drop-down value member,
        /// raw In text, poles and Aic. GetVariant requires each innermost list to hold exactly one
        /// variant.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>>>> m_VariantData =
            new Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>>>>();

        public MCCBVariants(MCCBVariant[] variants)
        {
            m_Variants = variants;

            // Filtering runs before indexing, so dropped variants reach neither the lookups nor
            // Save.
            if (!FeatureToggle.Enable3VA37.IsActive)
            {
                // Remove 3VA37 variants when the feature is disabled
                m_Variants = variants.Where(variant =>
                    {
                        int productRange = MCCBDevice.GetProductRangeFromMlfb(variant.MLFB);

                        return productRange != 4 && productRange != 5;
                    }).ToArray();
            }

            foreach (MCCBVariant variant in this.m_Variants)
            {
                DropDownCollection dropDown = (DropDownCollection)TypeId.Sentron3VA.GetParameterSet().DictionaryDropDown["ETU_TYPE"];

                // Value lists must be compared in English
                using (new ResetCulture(Language.EN))
                {
                    // Every variant's EtuType must be a display member of this list, because the
                    // found item is used without a null check. The index stores the item's value
                    // member, not the text.
                    DropDownListItem dropDownListItem = dropDown.FindItemByDisplayMember(variant.EtuType);

                    // The key order here must match the order the lookup methods descend. In is
                    // added as its raw text, so a lookup with iN 100 finds "100" but not "0100".
                    m_VariantData.
                        Get(MCCBDevice.GetProductRangeFromMlfb(variant.MLFB).ToString(CultureInfo.InvariantCulture)).
                        Get(variant.FrameSize.ToString(CultureInfo.InvariantCulture)).
                        Get(dropDownListItem.ValueMember).
                        Get(variant.In).
                        Get(variant.Poles.ToString(CultureInfo.InvariantCulture)).
                        Get(variant.Aic.ToString(CultureInfo.InvariantCulture)).Add(variant);
                }
            }
        }

        /// <summary>
        /// Every MCCBVariant element at any depth becomes a variant, and all of them share one
        /// default built from the DefaultVariant element under the root. Aic is read from character
        /// index 8 of the H attribute, so each element needs an H of at least nine characters with
        /// a digit at that position; a missing H becomes "" and throws.
        /// </summary>
        public static MCCBVariants Load(string fileName)
        {
            XDocument doc = XDocument.Load(fileName);
            MCCBVariant defaultVariant = new MCCBVariant { DataPointVariants = GetDataPointVariants(doc.GetElement("MCCBVariants").GetElement("DefaultVariant")) };

            return new MCCBVariants(doc.Descendants("MCCBVariant").Select(x => new MCCBVariant
            {
                DefaultVariant = defaultVariant,
                Standard = x.GetAttributeValue("A", Standards.Invalid),
                Poles = x.GetAttributeValue("B", 0),
                FrameSize = x.GetAttributeValue("K", 0),
                EtuType = x.GetAttributeValue("E", ""),
                In = x.GetAttributeValue("F", ""),
                Versions = x.GetAttributeValue("Versions", ""),
                MLFB = x.GetAttributeValue("H", ""),
                Aic = int.Parse(x.GetAttributeValue("H", "")[8].ToString(CultureInfo.InvariantCulture)),
                DataPointVariants = GetDataPointVariants(x)
            }).ToArray())
            {
                // The collection keeps the same default instance its variants point to, so Save
                // writes that shared entry once.
                DefaultVariant = defaultVariant
            };
        }

        /// <summary>
        /// Aic has no attribute of its own because Load rebuilds it from H. Only the Variants array
        /// is written, so variants removed by the constructor are not written to the file.
        /// </summary>
        public void Save(string fileName)
        {
            XDocument doc = new XDocument(
                new XElement("MCCBVariants",
                    new XElement("DefaultVariant", GetDataPointVariantElements(this.DefaultVariant)),
                    Variants.Select(x => new XElement("MCCBVariant",
                            new XAttribute("A", x.Standard),
                            new XAttribute("B", x.Poles),
                            new XAttribute("K", x.FrameSize),
                            new XAttribute("E", x.EtuType),
                            new XAttribute("F", x.In),
                            new XAttribute("Versions", x.Versions),
                            new XAttribute("H", x.MLFB),
                            GetDataPointVariantElements(x)
                        ))
                ));

            doc.Save(fileName);
        }

        /// <summary>
        /// Every child element is read as a data point, whatever its name. Missing attributes fall
        /// back to R -1, S 1.0, V true, A false, empty text for the limit and expression
        /// attributes, and null for the J, JDP and TC arrays.
        /// </summary>
        private static List<MCCBDataPointVariant> GetDataPointVariants(XElement x)
        {
            return x.Elements().Select(dpv => new MCCBDataPointVariant
            {
                Mnemonic = dpv.GetAttributeValue("M", ""),
                Default = new ValueList(dpv.GetAttributeValue("D", "")),
                DefaultExpression = dpv.GetAttributeValue("DExp", ""),
                Min = new ValueList(dpv.GetAttributeValue("L", "")),
                MinExpression = dpv.GetAttributeValue("LExp", ""),
                Max = new ValueList(dpv.GetAttributeValue("H", "")),
                MaxExpression = dpv.GetAttributeValue("HExp", ""),
                Resolution = dpv.GetAttributeValue("R", -1),
                Step = dpv.GetAttributeValue("S", 1.0),
                Visible = dpv.GetAttributeValue("V", true),
                ReadOnly = dpv.GetAttributeValue("A", false),
                JimProperties = dpv.GetAttributeValueArray("J", ' ', null),
                JimPropertiesDisplay = dpv.GetAttributeValueArray("JDP", ' ', null),
                MotorProtectionTrippingClasses = MotorProtectionTrippingClasses.CreateFromArray(dpv.GetAttributeValueArray<int>("TC", ' ', null))
            }).ToList();
        }

        /// <summary>
        /// Mirrors GetDataPointVariants: R, S, V, A, the expressions and the arrays are omitted
        /// when they hold the value Load substitutes for a missing attribute. For example, S is
        /// skipped when Step is within 0.00001 of 1.0, V is written only when false and A only when
        /// true. D and L are skipped when they print as "0", while H is always written.
        /// </summary>
        private static IEnumerable<XElement> GetDataPointVariantElements(MCCBVariant x)
        {
            return x.DataPointVariants.Select(dpv =>
                new XElement("DPV",
                    new XAttribute("M", dpv.Mnemonic),
                    dpv.Default.ToString() == "0" ? null : new XAttribute("D", dpv.Default.ToString()),
                    dpv.DefaultExpression.IsNullOrEmpty() ? null : new XAttribute("DExp", dpv.DefaultExpression),
                    dpv.Min.ToString() == "0" ? null : new XAttribute("L", dpv.Min.ToString()),
                    dpv.MinExpression.IsNullOrEmpty() ? null : new XAttribute("LExp", dpv.MinExpression),
                    new XAttribute("H", dpv.Max.ToString()),
                    dpv.MaxExpression.IsNullOrEmpty() ? null : new XAttribute("HExp", dpv.MaxExpression),
                    dpv.Resolution == -1 ? null : new XAttribute("R", dpv.Resolution),
                    Math.Abs(dpv.Step - 1.0) < 0.00001 ? null : new XAttribute("S", dpv.Step),
                    dpv.Visible ? null : new XAttribute("V", dpv.Visible),
                    dpv.ReadOnly ? new XAttribute("A", dpv.ReadOnly) : null,
                    dpv.JimProperties.IsNull() ? null : new XAttribute("J", dpv.JimProperties.ToString(" ", x => x.ToString(CultureInfo.InvariantCulture))),
                    dpv.JimPropertiesDisplay.IsNull() ? null : new XAttribute("JDP", dpv.JimPropertiesDisplay.ToString(" ")),
                    dpv.MotorProtectionTrippingClasses == null ? null : new XAttribute("TC", dpv.MotorProtectionTrippingClasses.GetValues().ToString(" ", x => x.ToString(CultureInfo.InvariantCulture)))
                ));
        }

        public IEnumerable<string> GetProductRangeValueMembers()
        {
            // The product ranges present after filtering, as invariant text.
            return m_VariantData.Keys;
        }

        public IEnumerable<string> GetFrameSizeValueMembers(int productRange)
        {
            // An unknown productRange throws KeyNotFoundException, so only keys from
            // GetProductRangeValueMembers are valid here.
            return m_VariantData[productRange.ToString(CultureInfo.InvariantCulture)].Keys;
        }

        public IEnumerable<string> GetEtuTypeValueMembers(int productRange, int frameSize)
        {
            // As in the deeper lookups, the product range is indexed without a check and must
            // exist; a missing frame size or later key yields an empty sequence instead.
            Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>>>  d0 =  this.m_VariantData[productRange.ToString(CultureInfo.InvariantCulture)];
            if (d0.ContainsKey(frameSize.ToString(CultureInfo.InvariantCulture)))
            {
                return d0[frameSize.ToString(CultureInfo.InvariantCulture)].Keys;
            }

            return new string[] { };
        }

        public IEnumerable<string> GetInValueMembers(int productRange, int frameSize, int etuType)
        {
            Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>>>  d0 =  this.m_VariantData[productRange.ToString(CultureInfo.InvariantCulture)];
            if (d0.ContainsKey(frameSize.ToString(CultureInfo.InvariantCulture)))
            {
                Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>> d1 = d0[frameSize.ToString(CultureInfo.InvariantCulture)];
                if (d1.ContainsKey(etuType.ToString(CultureInfo.InvariantCulture)))
                {
                    return d1[etuType.ToString(CultureInfo.InvariantCulture)].Keys;
                }
            }

            return new string[] { };
        }

        public IEnumerable<string> GetPolesValueMembers(int productRange, int frameSize, int etuType, int iN)
        {
            Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>>>  d0 =  this.m_VariantData[productRange.ToString(CultureInfo.InvariantCulture)];
            if (d0.ContainsKey(frameSize.ToString(CultureInfo.InvariantCulture)))
            {
                Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>> d1 = d0[frameSize.ToString(CultureInfo.InvariantCulture)];
                if (d1.ContainsKey(etuType.ToString(CultureInfo.InvariantCulture)))
                {
                    Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>> d2 = d1[etuType.ToString(CultureInfo.InvariantCulture)];
                    if (d2.ContainsKey(iN.ToString(CultureInfo.InvariantCulture)))
                    {
                        return d2[iN.ToString(CultureInfo.InvariantCulture)].Keys;
                    }
                }
            }

            return new string[] { };
        }

        /// <summary>
        /// With a valid path, each Aic key returned here identifies exactly one variant for
        /// GetVariant.
        /// </summary>
        public IEnumerable<string> GetAicValueMembers(int productRange, int frameSize, int etuType, int iN, int poles)
        {
            Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>>>  d0 =  this.m_VariantData[productRange.ToString(CultureInfo.InvariantCulture)];
            if (d0.ContainsKey(frameSize.ToString(CultureInfo.InvariantCulture)))
            {
                Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>> d1 = d0[frameSize.ToString(CultureInfo.InvariantCulture)];
                if (d1.ContainsKey(etuType.ToString(CultureInfo.InvariantCulture)))
                {
                    Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>> d2 = d1[etuType.ToString(CultureInfo.InvariantCulture)];
                    if (d2.ContainsKey(iN.ToString(CultureInfo.InvariantCulture)))
                    {
                        Dictionary<string, Dictionary<string, List<MCCBVariant>>> d3 = d2[iN.ToString(CultureInfo.InvariantCulture)];
                        if (d3.ContainsKey(poles.ToString(CultureInfo.InvariantCulture)))
                        {
                            return d3[poles.ToString(CultureInfo.InvariantCulture)].Keys;
                        }
                    }
                }
            }

            return new string[] { };
        }

        public IEnumerable<string> GetVersionValueMembers(int productRange, int frameSize, int etuType, int iN, int poles, int aic)
        {
            // Yields the versions split from the matched variant's Versions text, or nothing when
            // no variant matches all six keys.
            MCCBVariant variant = this.GetVariant(productRange, frameSize, etuType, iN, poles, aic);
            if (variant != null)
            {
                return variant.GetVersions();
            }

            return new string[] { };
        }

        /// <summary>
        /// Unlike the …ValueMembers methods, this checks every level, so any unknown key returns
        /// null rather than throwing.
        /// </summary>
        public MCCBVariant GetVariant(int productRange, int frameSize, int etuType, int iN, int poles, int aic)
        {
            if (this.m_VariantData.ContainsKey(productRange.ToString(CultureInfo.InvariantCulture)))
            {
                Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>>>  d0 =  this.m_VariantData[productRange.ToString(CultureInfo.InvariantCulture)];
                if (d0.ContainsKey(frameSize.ToString(CultureInfo.InvariantCulture)))
                {
                    Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>>> d1 = d0[frameSize.ToString(CultureInfo.InvariantCulture)];
                    if (d1.ContainsKey(etuType.ToString(CultureInfo.InvariantCulture)))
                    {
                        Dictionary<string, Dictionary<string, Dictionary<string, List<MCCBVariant>>>> d2 = d1[etuType.ToString(CultureInfo.InvariantCulture)];
                        if (d2.ContainsKey(iN.ToString(CultureInfo.InvariantCulture)))
                        {
                            Dictionary<string, Dictionary<string, List<MCCBVariant>>> d3 = d2[iN.ToString(CultureInfo.InvariantCulture)];
                            if (d3.ContainsKey(poles.ToString(CultureInfo.InvariantCulture)))
                            {
                                Dictionary<string, List<MCCBVariant>> d4 = d3[poles.ToString(CultureInfo.InvariantCulture)];
                                if (d4.ContainsKey(aic.ToString(CultureInfo.InvariantCulture)))
                                {
                                    // Single throws InvalidOperationException if two variants
                                    // share all six keys.
                                    return d4[aic.ToString(CultureInfo.InvariantCulture)].Single();
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
