/*
 * Reads an XML file of trip-unit variants and named numeric variables, then picks the variant that
 * fits an ETU type and firmware version. Load turns each Variant element into one
 * Sentron3WLVariant per space-separated ETU type, and all of them share one list of data point
 * variants built from the element's children. Each Variable element becomes a named list of
 * values, and each value carries an "if" expression. Get returns the first variant whose type
 * matches and whose firmware window contains the version. That variant then finds a data point by
 * name, either directly or only when its if-expression evaluates true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Diagnostics;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL
{
    public class Sentron3WLVariants
    {
        private Sentron3WLVariant[] m_Variants;
        private Sentron3WLVariable[] m_Variables;

        public Sentron3WLVariant[] Variants
        {
            get { return m_Variants; }
        }

        public Sentron3WLVariable[] Variables
        {
            get { return m_Variables; }
        }

        public static Sentron3WLVariants Load(string fileName)
        {
            XDocument doc = XDocument.Load(fileName);

            List<Sentron3WLVariant> variants = new List<Sentron3WLVariant>();
            foreach (var variantNode in doc.Descendants("Variant"))
            {
                var datapointVariants = GetDataPointVariants(variantNode);
                // Splitting "e" on single spaces gives one variant per token: e="A B" yields two
                // variants, and a missing attribute yields one variant with an empty EtuType.
                // Sibling variants hold the same datapointVariants list instance.
                variants.AddRange(variantNode.GetAttributeValue("e", "").Split(' ').Select(etuType => new Sentron3WLVariant
                {
                    EtuType = etuType,
                    FirmwareVersiontripUnitSoftGreaterOrEqual = variantNode.GetAttributeValue("fge", ""),
                    FirmwareVersiontripUnitSoftLess = variantNode.GetAttributeValue("fl", ""),
                    DataPointVariants = datapointVariants,
                }));
            }

            List<Sentron3WLVariable> variables = new List<Sentron3WLVariable>();
            foreach (XElement variableNode in doc.Descendants("Variable"))
            {
                Sentron3WLVariable variable = new Sentron3WLVariable();
                variable.Name = variableNode.GetAttributeValue("name", "");
                // Each Value child becomes a conditional entry whose element text is read as a
                // double.
                variable.Values = variableNode.GetElements("Value").Select(x =>
                    new Sentron3WLVariable.Value
                    {
                        IfExpression = x.GetAttributeValue("if", ""),
                        Content = x.GetValue<double>()
                    }).ToList();
                variables.Add(variable);
            }

            // The private arrays are set through the object initializer, which works because Load
            // is a member of this class; the properties hand out these same arrays.
            return new Sentron3WLVariants { m_Variants = variants.ToArray(), m_Variables = variables.ToArray() };
        }

        /// <summary>
        /// The first match in document order wins. With an empty version string the window check
        /// always passes, so this returns the first variant of that type.
        /// </summary>
        internal Sentron3WLVariant Get(string etuType, string expectedVersionString = "")
        {
            return m_Variants.FirstOrDefault(x => x.EtuType == etuType && IsBetweenVersions(x.FirmwareVersiontripUnitSoftGreaterOrEqual,
                                                                            x.FirmwareVersiontripUnitSoftLess, expectedVersionString));
        }

        /// <summary>
        /// Checks the half-open window [start, end). For start "1.0" and end "2.0", current "1.5"
        /// returns true, while current "2.0" fails because end compared to current is 0, not above
        /// it. If both bounds are empty, any version passes.
        /// </summary>
        private bool IsBetweenVersions(string startVersionString, string endVersionString, string currentVersionString)
        {
            if ((startVersionString.IsNullOrEmpty() && endVersionString.IsNullOrEmpty()) || currentVersionString.IsNullOrEmpty())
            {
                return true;
            }

            PmcVersion currentVersion = PmcVersion.Parse(currentVersionString);
            // Only a lower bound is given, so a current version equal to or above start passes.
            if (endVersionString.IsNullOrEmpty())
            {
                return PmcVersion.Parse(startVersionString).CompareTo(currentVersion) <= 0;
            }

            // With an end bound but no start, the lower bound becomes PmcVersion.Invalid.
            PmcVersion startVersion = startVersionString.IsNullOrEmpty() ? PmcVersion.Invalid : PmcVersion.Parse(startVersionString);
            if (startVersion.CompareTo(currentVersion) <= 0)
            {
                return PmcVersion.Parse(endVersionString).CompareTo(currentVersion) > 0;
            }

            return false;
        }

        /// <summary>
        /// Each child element, whatever its tag, becomes one data point variant per space-separated
        /// name in "n", and every variant copies the same condition, limit, default, step and
        /// rotary-switch attributes.
        /// </summary>
        private static List<Sentron3WLDataPointVariant> GetDataPointVariants(XElement x)
        {
            List<Sentron3WLDataPointVariant> datapointVariants = new List<Sentron3WLDataPointVariant>();
            foreach (var dpNode in x.Elements())
            {
                // One version for several IEC names
                datapointVariants.AddRange(dpNode.GetAttributeValue("n", "").Split(' ').Select(name => new Sentron3WLDataPointVariant
                {
                    Name = name,
                    IfExpression = dpNode.GetAttributeValue("if", ""),
                    MinExpression = dpNode.GetAttributeValue("l", ""),
                    MaxExpression = dpNode.GetAttributeValue("h", ""),
                    DefaultExpression = dpNode.GetAttributeValue("d", ""),
                    RotarySwitchExpressions = dpNode.GetAttributeValueArray("rs", ' ', null),
                    RotarySwitchDisplay = dpNode.GetAttributeValueArray("rsd", ' ', null) ?? dpNode.GetAttributeValueArray("rs", ' ', null),
                    IsActive = dpNode.GetAttributeValue("a", ""),
                    Step = dpNode.GetAttributeValue("s", ""),
                }));
            }
            return datapointVariants.ToList();
        }
    }

    [DebuggerDisplay("Name={Name}")]
    public class Sentron3WLVariable
    {
        public string Name { get; set; }
        public List<Value> Values { get; set; }

        [DebuggerDisplay("IfExpression={IfExpression}, Content={Content}")]
        public class Value
        {
            public string IfExpression { get; set; }
            public double Content { get; set; }
        }
    }

    [DebuggerDisplay("EtuType={EtuType}")]
    public class Sentron3WLVariant
    {
        public string EtuType { get; set; }

        public string FirmwareVersiontripUnitSoftGreaterOrEqual { get; set; }
        public string FirmwareVersiontripUnitSoftLess { get; set; }
        public List<Sentron3WLDataPointVariant> DataPointVariants { get; set; }

        public Sentron3WLDataPointVariant GetDataPointVariant(string name)
        {
            // Matches on name only and ignores IfExpression, so for repeated names the first entry
            // wins.
            return DataPointVariants.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// Goes through entries in order and returns the first one with this name whose
        /// if-expression evaluates true through the given value provider; returns null if none
        /// does.
        /// </summary>
        public Sentron3WLDataPointVariant GetConditionalDataPointVariant(string propertyName, IExpressionValueProvider conditionEvaluator)
        {
            foreach (var dpVariant in this.DataPointVariants)
            {
                if (dpVariant.Name.Equals(propertyName))
                {
                    if (Convert.ToBoolean(ExpressionEvaluator.Evaluate(dpVariant.IfExpression, conditionEvaluator)))
                    {
                        return dpVariant;
                    }
                }
            }

            return null;
        }
    }

    [DebuggerDisplay("Name={Name}, If={IfExpression}, D={DefaultExpression}, L={MinExpression}, H={MaxExpression}, RS={RotarySwitchExpressions}, S={Step}")]
    public class Sentron3WLDataPointVariant
    {
        public string Name { get; set; }
        public string IfExpression { get; set; }
        public string DefaultExpression { get; set; }
        public string MinExpression { get; set; }
        public string MaxExpression { get; set; }
        public string[] RotarySwitchExpressions { get; set; }
        /// <summary>
        /// When "rsd" is absent, the display texts come from the "rs" values, so both arrays then
        /// hold the same entries.
        /// </summary>
        public string[] RotarySwitchDisplay { get; set; }

        public string IsActive { get; set; }
        public string Step { get; set; }
    }
}
