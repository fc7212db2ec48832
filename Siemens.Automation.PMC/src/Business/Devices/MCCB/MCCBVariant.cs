/*
 * Describes one variant through its coded selection values and holds the data point entries that
 * give its limits and defaults. GetDataPointVariant finds an entry by mnemonic and falls back to
 * DefaultVariant when the variant has none of its own. The Get…Value methods turn stored text and
 * MLFB characters into the integers that MCCBVariants uses as index keys. ToDisplayString maps the
 * same codes to localized drop-down texts taken from a ParameterSet.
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

    public class MCCBVariant : IMLFB
    {
        /// <summary>
        /// Fallback source for data point entries; Load gives every variant one shared default,
        /// which has no default of its own.
        /// </summary>
        public MCCBVariant DefaultVariant { get; set; }
        public Standards Standard { get; set; }
        public int Poles { get; set; }
        public int FrameSize { get; set; }
        public string EtuType { get; set; }
        /// <summary>
        /// Kept as text; GetInValue parses it, and MCCBVariants uses the raw text as an index key.
        /// </summary>
        public string In { get; set; }
        public string Versions { get; set; }
        public string MLFB { get; set; }
        /// <summary>
        /// Load fills this from the ninth MLFB character, the same digit GetAicValue reads.
        /// </summary>
        public int Aic { get; set; }

        public List<MCCBDataPointVariant> DataPointVariants { get; set; }

        /// <summary>
        /// Strings start empty rather than null so ToString, which reaches MLFB.Count() through
        /// GetProductRangeValue, works on a bare instance.
        /// </summary>
        public MCCBVariant()
        {
            EtuType = "";
            In = "";
            Versions = "";
            MLFB = "";

            DataPointVariants = new List<MCCBDataPointVariant>();
        }

        public override string ToString()
        {
            return string.Format("ProductRange = {0}; Poles = {1}; FrameSize = {2} EtuType = {3}; In = {4}; Aic = {5}", GetProductRangeValue(), Poles, FrameSize, EtuType, In, Aic);
        }

        /// <summary>
        /// Each code is looked up by its invariant value member in its drop-down, and an item that
        /// is not found prints as empty text. EtuType and In are shown as stored, and the In label
        /// has its sub/superscript tags stripped.
        /// </summary>
        public string ToDisplayString(ParameterSet parameterSet)
        {
            DropDownListItem productRangeValue = ((DropDownCollection)parameterSet.DictionaryDropDown["DDC_Market"]).FindItemByValueMember(GetProductRangeValue().ToString(CultureInfo.InvariantCulture));
            DropDownListItem polesValue = ((DropDownCollection)parameterSet.DictionaryDropDown["DDC_Poles"]).FindItemByValueMember(Poles.ToString(CultureInfo.InvariantCulture));
            DropDownListItem frameSizeValue = ((DropDownCollection)parameterSet.DictionaryDropDown["DDC_FrameSize"]).FindItemByValueMember(FrameSize.ToString(CultureInfo.InvariantCulture));
            DropDownListItem aicValue = ((DropDownCollection)parameterSet.DictionaryDropDown["DDC_Aic"]).FindItemByValueMember(Aic.ToString(CultureInfo.InvariantCulture));

            return string.Format(Siemens.Automation.PMC.Properties.Resource.MCCBVariantValues_CAT_MESSAGE,
                parameterSet.DictionaryProperties["Market"].Text, productRangeValue != null ? productRangeValue.Text : "",
                parameterSet.DictionaryProperties["Poles"].Text, polesValue != null ? polesValue.Text : "",
                parameterSet.DictionaryProperties["FrameSize"].Text, frameSizeValue != null ? frameSizeValue.Text : "",
                parameterSet.DictionaryProperties["EtuType"].Text, EtuType,
                Macro.RemoveSubSuperscriptTags(parameterSet.DictionaryProperties["In"].Text), In,
                parameterSet.DictionaryProperties["Aic"].Text, aicValue != null ? aicValue.Text : "");
        }

        /// <summary>
        /// Example: "X_MAXTS_Link" becomes "X", so both limit links share the entry of their base
        /// mnemonic. The stripped name is what gets passed to the default variant, and null comes
        /// back when neither variant matches.
        /// </summary>
        public MCCBDataPointVariant GetDataPointVariant(string mnemonic)
        {
            string mnemonicTmp = mnemonic;
            if (mnemonicTmp.EndsWith("_MINTS_Link") || mnemonicTmp.EndsWith("_MAXTS_Link"))
            {
                mnemonicTmp = mnemonicTmp.RegexReplace("_M..TS_Link", "");
            }
            MCCBDataPointVariant dataPointVariant = DataPointVariants.FirstOrDefault(x => x.Mnemonic == mnemonicTmp);

            if (dataPointVariant == null && DefaultVariant != null)
            {
                dataPointVariant = DefaultVariant.GetDataPointVariant(mnemonicTmp);
            }

            return dataPointVariant;
        }

        internal int GetProductRangeValue()
        {
            // An MLFB of any other length, including the empty default, yields -1 instead of
            // calling MCCBDevice.
            if (MLFB.Count() != 12)
            {
                return -1;
            }

            return MCCBDevice.GetProductRangeFromMlfb(MLFB);
        }

        internal int GetFrameSizeValue(ParameterSet parameterSet)
        {
            DropDownCollection dDFrameSize = (DropDownCollection)parameterSet.DictionaryDropDown["DDC_FrameSize"];
            // The found item is used without a null check, so FrameSize must be in the list.
            return int.Parse(dDFrameSize.FindItemByValueMember(FrameSize.ToString(CultureInfo.InvariantCulture)).ValueMember);
        }

        internal int GetEtuTypeValue(ParameterSet parameterSet)
        {
            DropDownCollection dDETUType = (DropDownCollection)parameterSet.DictionaryDropDown["ETU_TYPE"];

            // Compare the value in English
            using (new ResetCulture(Language.EN))
            {
                // EtuType holds the English display text, so the lookup only matches while the
                // culture is reset.
                return int.Parse(dDETUType.FindItemByDisplayMember(EtuType).ValueMember);
            }
        }

        internal int GetInValue()
        {
            // Throws FormatException if In is empty or not a plain integer.
            return int.Parse(In);
        }
        internal int GetPolesValue()
        {
            return Poles;
        }
        internal int GetAicValue()
        {
            // Index 8 is the ninth character, so a '2' there yields 2. A shorter MLFB or a
            // non-digit throws.
            return int.Parse(MLFB[8].ToString(CultureInfo.InvariantCulture));
        }

        internal string[] GetVersions()
        {
            if (string.IsNullOrEmpty(Versions))
            {
                return new string[] { };
            }

            // Example: "V1; V2" yields ["V1", "V2"], and an empty segment from ";;" stays as an
            // empty string.
            return Versions.Split(';').Select(x => x.Trim()).ToArray();
        }
    }
}
