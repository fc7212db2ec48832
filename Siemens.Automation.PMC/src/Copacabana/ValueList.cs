using System.Globalization;

namespace Siemens.Automation.PMC.Copacabana
{
    /// <summary>
    /// A value or a list of values as written in the data point description, separated by ';'.
    /// ToString gives the text back as it was given.
    /// </summary>
    public class ValueList
    {
        private readonly string m_Text;

        public ValueList(string text)
        {
            m_Text = text ?? string.Empty;
        }

        public ValueList(bool value) : this(value ? "1" : "0")
        {
        }

        /// <summary>
        /// The value at the index read as an invariant number.
        /// </summary>
        public double ToDouble(int index)
        {
            return double.Parse(m_Text.Split(';')[index].Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The first value; a fraction is cut off by the integral forms.
        /// </summary>
        public float ToFloat()
        {
            return (float)ToDouble(0);
        }

        public int ToInt()
        {
            return (int)ToDouble(0);
        }

        public uint ToUInt()
        {
            return (uint)ToDouble(0);
        }

        /// <summary>
        /// "1" or "true" (any case) is true.
        /// </summary>
        public bool ToBool()
        {
            string text = m_Text.Split(';')[0].Trim();
            return text == "1" || string.Equals(text, "true", System.StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
