/*
 * Holds an unsigned 16-bit value that is exchanged as one word or as two crumbs, high byte first,
 * and shown in the grid as decimal text. Text input accepts only what UInt16.TryParse takes, which
 * is 0 to 65535.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class ProfileSpecificTypeTypeConverter : PropertyTypeConverter
    {
    }

    [DataContract(Name = "ProfileSpecificType")]
    public class ProfileSpecificType : Property
    {
        [XmlIgnore, Browsable(false)]
        public override UInt16[] TransportValue
        {
            get
            {
                return TransportValueUShort;
            }
            set
            {
                TransportValueUShort = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public override Byte[] Crumbs
        {
            get
            {
                // For example, 0x1234 gives the crumbs 0x12, 0x34, and its transport form is the
                // single word 0x1234.
                return CrumbsUShort;
            }
            set
            {
                CrumbsUShort = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public override int CrumbCount
        {
            get
            {
                return 2;
            }
        }

        public ProfileSpecificType()
        {
            Value = (UInt16)0;
        }

        protected override void Init()
        {
            PropertyType = typeof(UInt16);
            ColumnType = typeof(String);
        }

        public override object CrumbsToValue(byte[] crumbs)
        {
            // Two crumbs are decoded high byte first, matching the Crumbs getter, rather than as
            // the base class's four-byte integer.
            return Property.CrumbsToUShort(crumbs);
        }

        public override object ConvertToColumnContent()
        {
            return ConvertToString();
        }

        public override object ConvertFromColumnContent(object value)
        {
            // Grid content passes through unchanged and is not parsed back from text.
            return value;
        }

        public override string ConvertToString()
        {
            // Value is converted to UInt16, so a value outside 0 to 65535 throws.
            return System.Convert.ToUInt16(Value).ToString();
        }

        public override object ConvertFromString(string text, out string errMsg)
        {
            UInt16 value = 0;
            bool result = UInt16.TryParse(text, out value);
            if (result == true)
            {
                errMsg = null;
                return value;
            }

            // Unlike most properties here, a refused text returns null rather than the current
            // Value. For example, "70000" and "-1" both end here.
            errMsg = string.Format("Der Wert \"{0}\" ist falsch", text);
            return null;
        }
    }
}
