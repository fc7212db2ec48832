/*
 * A float property with inclusive bounds that default to the full single range. It is exchanged
 * with the device as its IEEE single bit pattern in two words, high word first. Text input is
 * parsed, range-checked and then handed to the ParameterSet for validation. Any refusal returns
 * the current value together with a message.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.Util;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// Property-Klasse für float
    /// </summary>
    [DataContract(Name = "Float")]
    public class Float : Property
    {
        /// <summary>
        /// Grenzen für den Wert
        /// </summary>
        float m_MaxValue;

        /// <summary>
        /// Ctor. Initialisiert den Wert auf 0.
        /// </summary>
        public Float()
        {
            Value = 0f;
            MinValue = Single.MinValue;
            MaxValue = Single.MaxValue;
        }

        [XmlIgnore, Browsable(false)]
        public override UInt16[] TransportValue
        {
            get
            {
                // For example, 1.0f has the bits 0x3F800000 and travels as 0x3F80, 0x0000.
                return TransportValueFloat;
            }
            set
            {
                TransportValueFloat = value;
            }
        }

        [DataMember(Name = "MinValue"), XmlAttribute]
        public float MinValue
        {
            get;
            set;
        }

        [XmlAttribute, DataMember(Name = "MaxValue")]
        public float MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }

        protected override void Init()
        {
            // The base Init runs first, and its types are then overwritten.
            base.Init();
            PropertyType = typeof(float);
            ColumnType = typeof(float);
        }

        public override object ConvertToColumnContent()
        {
            return Value;
        }

        public override object ConvertFromColumnContent(object value)
        {
            return value;
        }

        public override object ConvertFromString(string text)
        {
            string errMsg = null;
            object retval = ConvertFromString(text, out errMsg);
            if (errMsg != null)
            {
                ShowErrorMessage(errMsg);
            }
            return retval;
        }

        public override object ConvertFromString(string text, out string errMsg)
        {
            float value = 0f;
            string errMsgTemplate = "";
            // TryParse uses the current culture's decimal separator.
            bool result = Single.TryParse(text, out value);
            // Test, ob Wert ein gültiges Gleitkommaformat hat
            if (!result)
            {
                errMsgTemplate = ParameterSet.GetErrorMessage(this, "WrongFloatFormat");
                errMsg = string.Format(errMsgTemplate, MinValue, MaxValue, text);
                return Value;
            }
            // Test, ob Wert innerhalb von Maximal- und Minim-Grenze
            if (value < MinValue ||
                value > MaxValue)
            {
                // The bounds are inclusive. For example, with MinValue 0 and MaxValue 10, "12.5"
                // parses but is refused here, and Value is returned.
                errMsgTemplate = ParameterSet.GetErrorMessage(this, "InvalidFloatValue");
                errMsg = string.Format(errMsgTemplate, MinValue, MaxValue, value);
                return Value;
            }
            // ValidateProperty is called with the property itself, not the parsed number. Its
            // message, if any, comes back through errMsg.
            if (!ParameterSet.ValidateProperty(this, out errMsg))
            {
                // ersetzen des Wertes auf Ursprungswert im aufrufer durchgeführt
                return Value;
            }
            errMsg = null;
            return value;
        }

    }
}
