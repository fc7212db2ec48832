/*
 * Text-valued Property whose MinValue and MaxValue bound the text length and whose MaxValue also
 * fixes the size of its transport forms: MaxValue bytes for Crumbs and MaxValue/2 ushorts for
 * TransportValue. Each character becomes one byte, so text is packed two characters per ushort.
 * ConvertFromString trims input and enforces the length limits by padding, truncating or keeping
 * the current Value, and reports any problem as an error message.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.Datatypes;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "Text")]
    public class Text : Property
    {
        private int minimum;
        private int maximum;

        [XmlAttribute]
        [DataMember(Name = "MinValue")]
        public Int32 MinValue
        {
            get { return this.minimum; }
            set { this.minimum = value; }
        }

        [XmlAttribute]
        [DataMember(Name = "MaxValue")]
        public Int32 MaxValue
        {
            get { return this.maximum; }
            set { this.maximum = value; }
        }

        [XmlIgnore]        
        [Browsable(false)]
        public override UInt16[] TransportValue
        {
            get
            {
                // The array always has MaxValue/2 entries, rounded down, and stays zero-filled
                // when Value is null or short; text over MaxValue characters is cut off.
                ushort[] retVal = new ushort[MaxValue / 2];
                if (this.Value != null)
                {
                    Property.Union crumbs = new Property.Union();
                    string val = (string)this.Value;
                    int copyBytes = val.Length;
                    if (copyBytes > MaxValue)
                        copyBytes = MaxValue;
                    int rest = copyBytes % 2;
                    int i = 0;
                    for (; i < copyBytes / 2; i++)
                    {
                        crumbs.B0 = Convert.ToByte(val[2 * i]);
                        crumbs.B1 = Convert.ToByte(val[2 * i + 1]);
                        retVal[i] = crumbs.UShort;
                    }
                    // An odd count leaves one character, paired with a zero byte. With an odd
                    // MaxValue, e.g. 5 and "abcde", retVal has only two entries, so writing
                    // retVal[2] fails and the catch drops the "e".
                    if (rest > 0)
                    {
                        try
                        {
                            crumbs.B0 = Convert.ToByte(val[2 * i]);
                            crumbs.B1 = 0;
                            retVal[i] = crumbs.UShort;
                        }
                        catch { }
                    }
                }
                return retVal;
            }
            set 
            {
                ushort[] tVal = value;
                StringBuilder valBuilder = new StringBuilder(MaxValue);
                Property.Union crumbs = new Property.Union();
                // Reads exactly MaxValue/2 entries, two characters each, so the new Value always
                // has 2*(MaxValue/2) characters, zero characters included.
                for (int i = 0; i < MaxValue / 2; i++)
                {
                    crumbs.UShort = tVal[i];
                    valBuilder.Append(Convert.ToChar(crumbs.B0));
                    valBuilder.Append(Convert.ToChar(crumbs.B1));
                }
                this.Value = valBuilder.ToString();
            }
        }


        [XmlIgnore]
        [Browsable(false)]
        public override Byte[] Crumbs
        {
            get
            {
                // Positions past the text keep their default of 0; each character is cast to Byte,
                // which in the default unchecked context keeps only its low 8 bits.
                Byte[] crumbs = new Byte[MaxValue];
                string sVal = this.Value as string;
                if (sVal != null)
                {
                    int copyBytes = sVal.Length;
                    if (copyBytes > MaxValue)
                        copyBytes = MaxValue;
                    int rest = copyBytes % 2;
                    int i = 0;
                    for (; i < copyBytes / 2; i++)
                    {
                        crumbs[2 * i] = (Byte)sVal[2 * i];
                        crumbs[2 * i + 1] = (Byte)sVal[2 * i + 1];
                    }
                    if (rest > 0)
                    {
                        try
                        {
                            crumbs[2 * i] = (Byte)sVal[2 * i];
                        }
                        catch { }
                    }
                }
                return crumbs;
            }
            set
            {
                // A null buffer sets Value to the empty string.
                if (value != null)
                {
                    this.Value = this.CrumbsToValue(value);
                }
                else
                {
                    this.Value = string.Empty;
                }
            }
        }
 
        [XmlIgnore]
        [Browsable(false)]
        public override Int32 CrumbCount
        {
            get
            {
                // Matches the length of the array returned by Crumbs.
                return MaxValue;
            }
        }

        public override Object CrumbsToValue(Byte[] crumbs)
        {
            return Property.CrumbsToText(crumbs).Trim();
        }

        public override Object ConvertFromString(string text)
        {
            string errMsg = null;
            Object retVal = this.ConvertFromString(text, out errMsg);
            // A message is shown, but the returned value is still passed back; it may be padded,
            // truncated or the unchanged Value.
            if (errMsg != null)
            {             
                this.ShowErrorMessage(errMsg);
            }

            return retVal;
        }

        public override Object ConvertFromString(string text, out string errMsg)
        {
            // Trimming happens before the length checks, so surrounding spaces do not count; a
            // null text throws here.
            text = text.Trim();
            string msgTemplate;
            int textLen = text.Length;
            // With a required text (minimum above 0), empty input reports "EmptyName" and keeps
            // the current Value.
            if (minimum > 0 && textLen == 0)
            {
                errMsg = ParameterSet.GetErrorMessage(this, "EmptyName");
                return this.Value;
            }

            if (textLen < minimum)
            {
                msgTemplate = ParameterSet.GetErrorMessage(this, "TextTooShort");
                errMsg = string.Format(msgTemplate, minimum);
                // Short text is padded with '*' up to minimum, e.g. minimum 5 and "ab" gives
                // "ab***", along with the TextTooShort message.
                for (int i = 0; i < minimum - textLen; i++)
                    text += "*";
                return text;

            }

            if (textLen > maximum)
            {
                msgTemplate = ParameterSet.GetErrorMessage(this, "TextTooLong");
                errMsg = string.Format(msgTemplate, maximum);
                // Long text is cut to maximum, e.g. maximum 4 and "abcdef" gives "abcd".
                return text.Substring(0, maximum);
            }

            // On failed validation the current Value is kept and errMsg holds what
            // ValidateProperty set.
            if (!ParameterSet.ValidateProperty(this, out errMsg))
            {
                return this.Value;
            }

            // A null errMsg tells the caller the text was accepted.
            errMsg=null;
            return text;
        }
    }
}
