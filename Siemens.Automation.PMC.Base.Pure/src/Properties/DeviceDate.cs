/*
 * A device date property keeps a DateTime value and converts it to and from the device's form.
 * That form is the unsigned count of seconds since the Unix epoch, written as four bytes, most
 * significant first, at the start of an eight-crumb buffer; the transport form is words built from
 * those bytes. Editing replaces only the calendar day and keeps the stored time of day. Text
 * conversion relies on the ParameterSet for the display format and for error messages.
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
    public class DeviceDateTypeConverter : PropertyTypeConverter
    {
    }

    [DataContract(Name = "DeviceDate")]
    public class DeviceDate : Property
    {
        [XmlIgnore, Browsable(false)]
        public override UInt16[] TransportValue
        {
            get
            {
                return DateTimeToTransportValue((DateTime)Value);
            }
            set
            {
                Value = TransportValueDateTime(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public override Byte[] Crumbs
        {
            get
            {
                return DateTimeToCrumbs((DateTime)Value);
            }
            set
            {
                Value = CrumbsToDateTime(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public override int CrumbCount
        {
            get
            {
                // Eight crumbs are reported, although DateTimeToCrumbs fills only the first four
                // and the rest stay zero.
                return 8;
            }
        }

        public DeviceDate()
        {
            Value = new DateTime();
        }

        public static DateTime TransportValueDateTime(UInt16[] value)
        {
            Byte[] bytes = new Byte[value.Length * 2];
            int idx = 0;
            foreach (UInt16 ui_value in value)
            {
                // Each word is split high byte first, so the words 0x0001, 0x5180 become the bytes
                // 00 01 51 80. Only the first four bytes are read back, and fewer than two words
                // makes CrumbsToDateTime throw on the index.
                bytes[idx] = (Byte)(ui_value / 256);
                bytes[idx + 1] = (Byte)(ui_value % 256);
                idx += 2;
            }
            return CrumbsToDateTime(bytes);
        }

        public static UInt16[] DateTimeToTransportValue(DateTime value)
        {
            Byte[] bytes = DateTimeToCrumbs(value);
            // Eight crumbs give four words, high byte first in each. For example, the bytes 00 01
            // 51 80 00 00 00 00 become 0x0001, 0x5180, 0, 0.
            UInt16[] result = new UInt16[bytes.Length / 2];
            for (int idx = 0; idx < result.Length; idx++)
            {
                result[idx] = (UInt16)((bytes[2 * idx] * 256) +
                    bytes[2 * idx + 1]);
            }
            return result;
        }

        public static Byte[] DateTimeToCrumbs(DateTime value)
        {
            TimeSpan ts = value - new DateTime(1970, 1, 1);
            // The cast truncates the seconds to a whole number, so any fraction of a second is
            // lost. For example, one day after the epoch is 86400 seconds, which is 0x00015180.
            UInt32 tval = (UInt32)ts.TotalSeconds;
            Union union = new Union() { UInt = tval };
            Byte[] bytes = new byte[8];
            // B3 is the highest byte on the host, so bytes 0 to 3 hold the count most significant
            // first: 00 01 51 80 for 86400.
            bytes[0] = union.B3;
            bytes[1] = union.B2;
            bytes[2] = union.B1;
            bytes[3] = union.B0;
            return bytes;
        }

        public static DateTime CrumbsToDateTime(Byte[] bytes)
        {
            Union union = new Union();
            // This mirrors DateTimeToCrumbs: bytes 0 to 3 are read most significant first, and
            // anything beyond byte 3 is ignored.
            union.B0 = bytes[3];
            union.B1 = bytes[2];
            union.B2 = bytes[1];
            union.B3 = bytes[0];
            UInt32 sec = union.UInt;
            return new DateTime(1970, 1, 1).AddSeconds(sec);
        }

        protected override void Init()
        {
            // Value is a DateTime, but the grid column shows it as text, which
            // ConvertToColumnContent supplies.
            PropertyType = typeof(DateTime);
            ColumnType = typeof(String);
        }

        /// <summary>
        /// Übernimmt nur das Datum des neuen Wertes; die Uhrzeit des bisherigen Wertes bleibt erhalten.
        /// </summary>
        /// <param name="value"></param>
        public override void SetValue(object value)
        {
            // Example: if the stored value is some day at 14:30 and the new value is another day
            // at 09:00, the result is that other day at 14:30.
            DateTime date = ((DateTime)value).Date;
            date = date.AddTicks(((DateTime)Value).Subtract(
                ((DateTime)Value).Date).Ticks);
            base.SetValue(date);
        }

        /// <summary>
        /// Konvertiert den Wert in einen für Spread geeigneten ColumnTyp.
        /// </summary>
        /// <returns>Spread-kompatibles Objekt</returns>
        public override object ConvertToColumnContent()
        {
            return ConvertToString();
        }

        /// <summary>
        /// Konvertiert einen Text aus Spread in einen als Value für unsere Anwendung geeigneten Objekttyp
        /// </summary>
        /// <param name="value">der zu konvertierende Text</param>
        /// <returns>Initialisierter Objekttyp</returns>
        public override object ConvertFromColumnContent(object value)
        {
            return ConvertFromString((string)value);
        }

        public override string ConvertToString(object value)
        {
            // Without a ParameterSet there is no date format, so a placeholder is shown instead.
            if (ParameterSet != null)
            {
                return ParameterSet.DeviceDateToString((DateTime)value);
            }
            return "---";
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
            DateTime date = new DateTime();
            // TryParse uses the current culture, not the ParameterSet's date format.
            bool result = DateTime.TryParse(text, out date);
            if (result)
            {
                errMsg = null;
                return date;
            }
            // On failure, the message names the expected format taken from the ParameterSet. The
            // current Value is returned, so the caller keeps the old date.
            string dateFormat = ParameterSet["DateFormat"].ConvertToString();
            string errorMsg = ParameterSet.GetErrorMessage(this, "WrongDateFormat");
            errMsg = string.Format(errorMsg, dateFormat);
            return Value;
        }
    }
}
