/*
 * Wraps a baud-rate integer limited to a fixed set of serial speeds, with Empty (value 0) for
 * anything else. Instances come from integers, storage strings or display strings, and all three
 * routes funnel through FromValue, which maps unknown numbers to Empty. The value is written back
 * as plain invariant digits for storage or as "N Bit/s" for display. Equality, hashing and
 * ordering all use the wrapped integer.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [DebuggerDisplay("{ToDisplayString()}")]
    public struct BaudRate : IComparable
    {
        /// <summary>
        /// Holds 0 for Empty and for a default-constructed instance.
        /// </summary>
        private readonly int m_Value;
        private BaudRate(int value)
        {
            m_Value = value;
        }

        /// <summary>
        /// Null or empty text yields Empty. Any other text goes through int.Parse, which throws on
        /// non-numeric input.
        /// </summary>
        public static BaudRate FromStorageString(string value)
        {
            if (value.IsNullOrEmpty())
            {
                return Empty;
            }

            return FromValue(int.Parse(value));
        }
        /// <summary>
        /// Any number not listed, such as 300, falls through to Empty rather than failing.
        /// </summary>
        public static BaudRate FromValue(int value)
        {
            switch (value)
            {
                case 0:
                    return Empty;
                case 1200:
                    return BaudRate1200;
                case 2400:
                    return BaudRate2400;
                case 4800:
                    return BaudRate4800;
                case 9600:
                    return BaudRate9600;
                case 19200:
                    return BaudRate19200;
                case 38400:
                    return BaudRate38400;
                case 57600:
                    return BaudRate57600;
                case 115200:
                    return BaudRate115200;
            }
            return Empty;
        }

        public static bool operator ==(BaudRate left, BaudRate right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(BaudRate left, BaudRate right)
        {
            return !left.Equals(right);
        }

        public bool Equals(BaudRate other)
        {
            return m_Value == other.m_Value;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is BaudRate && Equals((BaudRate)obj);
        }

        /// <summary>
        /// Returns the raw value, so equal instances always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return m_Value;
        }

        public int CompareTo(object obj)
        {
            // Orders by numeric value, so Empty (0) sorts before every listed rate.
            BaudRate other = (BaudRate)obj;
            return ToValue().CompareTo(other.ToValue());
        }

        public string ToDisplayString()
        {
            // Digits are formatted in the UI culture, so this text is meant for display and not
            // for storage.
            return "{0} Bit/s".FormatString(m_Value.ToString(CultureInfo.CurrentUICulture));
        }
        public static bool TryFromDisplayString(string displayString, out BaudRate parsedBaudRate)
        {
            parsedBaudRate = Empty;

            // The text is lowercased first so that "Bit/s" and "bit/s" both strip at the same "b".
            displayString = displayString.ToLower(CultureInfo.CurrentUICulture);

            //Remove " bit" & "b" characters at the end
            int indexOf = displayString.IndexOf("b");
            // Trace: "9600 Bit/s" becomes "9600 bit/s". The "b" is at index 5, so "9600" remains
            // and parses to BaudRate9600. A "b" at index 0 is left in place.
            if (indexOf > 0)
            {
                displayString = displayString.Remove(indexOf).Trim();
            }

            int intValue;
            if (int.TryParse(displayString, NumberStyles.Integer, CultureInfo.CurrentCulture, out intValue))
            {
                try
                {
                    parsedBaudRate = FromValue(intValue);
                    // An integer outside the list still returns true, with Empty as the result.
                    return true;
                }
                catch (NotSupportedException)
                {
                    return false;
                }
            }

            return false;
        }

        public string ToStorageString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
        public int ToValue()
        {
            return m_Value;
        }


        /// <summary>
        /// Empty is the default struct, equal to FromValue(0).
        /// </summary>
        public static readonly BaudRate Empty = new BaudRate();
        public static readonly BaudRate BaudRate1200 = new BaudRate(1200);
        public static readonly BaudRate BaudRate2400 = new BaudRate(2400);
        public static readonly BaudRate BaudRate4800 = new BaudRate(4800);
        public static readonly BaudRate BaudRate9600 = new BaudRate(9600);
        public static readonly BaudRate BaudRate19200 = new BaudRate(19200);
        public static readonly BaudRate BaudRate38400 = new BaudRate(38400);
        public static readonly BaudRate BaudRate57600 = new BaudRate(57600);
        public static readonly BaudRate BaudRate115200 = new BaudRate(115200);
    }

}
