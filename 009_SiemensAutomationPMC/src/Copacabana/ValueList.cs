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

        /// <summary>
        /// The value at the index read as an invariant number.
        /// </summary>
        public double ToDouble(int index)
        {
            return double.Parse(m_Text.Split(';')[index].Trim(), CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
