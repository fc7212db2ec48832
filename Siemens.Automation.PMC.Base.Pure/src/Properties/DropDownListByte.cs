/*
 * Narrows the drop-down list to a one-byte key: every assigned value is converted to byte and
 * exchanged as a single crumb. YesNoByte builds on this to show the byte as a boolean grid column
 * and to turn a boolean back into 0 or 1.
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
    public class DropDownListByteTypeEditor : DropDownListTypeEditor
    {
    }

    [DataContract(Name = "DropDownListByte")]
    public class DropDownListByte : DropDownList
    {
        /// <summary>
        /// Dies ist die Basisklasse für alle Properties, deren Wert aus einem Byte besteht.
        /// </summary>
        public DropDownListByte()
        {
        }

        /// <summary>
        /// Liefert einen Crumb. Wird der Wert gesetzt, müssen auch 1 Crumb angegeben werden.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public override Byte[] Crumbs
        {
            get
            {
                Byte[] bval = new byte[1];
                // Convert.ToByte throws for a value outside 0 to 255. The setter below reads only
                // the first crumb.
                bval[0] = Convert.ToByte(Value);
                return bval;
            }
            set
            {
                Value = value[0];
            }
        }

        [XmlIgnore, Browsable(false)]
        public override int CrumbCount
        {
            get
            {
                return 1;
            }
        }

        protected override void Init()
        {
            // Property's constructor calls Init, so these types are set before any derived
            // constructor body runs.
            PropertyType = typeof(byte);
            ColumnType = typeof(byte);
        }

        public override object Value
        {
            set
            {
                // Every assignment, including the base constructor's Value = 0, is stored as a
                // byte. For example, the int 300 makes Convert.ToByte throw an OverflowException.
                base.Value = Convert.ToByte(value);
            }
            get
            {
                return base.Value;
            }
        }
    }

    public class YesNoByteTypeEditor : DropDownListByteTypeEditor
    {
    }

    [DataContract(Name = "YesNoByte")]
    public class YesNoByte : DropDownListByte
    {
        public YesNoByte()
        {
            Value = (Byte)0;
        }

        protected override void Init()
        {
            PropertyType = typeof(Byte);
            ColumnType = typeof(bool);
        }

        public override object ConvertToColumnContent()
        {
            // Any non-zero byte shows as true.
            return Convert.ToBoolean(Convert.ToBoolean(Value));
        }

        public override object ConvertFromColumnContent(object value)
        {
            if (value is Boolean)
            {
                // A boolean true becomes 1 and false becomes 0. Other values pass through
                // unchanged.
                return Convert.ToByte(value);
            }
            else
            {
                return value;
            }
        }
    }
}
