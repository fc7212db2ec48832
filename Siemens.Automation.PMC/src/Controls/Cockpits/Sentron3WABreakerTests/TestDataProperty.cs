/*
 * Holds a field's name and display text for export columns, built either from a property or from a
 * fixed name and text.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public class TestDataProperty
    {
        private readonly string m_Name;
        private readonly string m_Text;

        public string Name { get { return m_Name; } }
        public string Text { get { return m_Text; } }

        public TestDataProperty(IProperty property)
        {
            m_Name = property.Name;
            m_Text = property.Text;
        }

        public TestDataProperty(string name, string text)
        {
            m_Name = name;
            m_Text = text;
        }

        /// <summary>
        /// Two instances are equal when their names match and Text is ignored; GetHashCode also
        /// uses only the name, so it stays consistent with this.
        /// </summary>
        public override bool Equals(object obj)
        {
            var property = obj as TestDataProperty;
            if (property == null)
            {
                return false;
            }
            return Name.Equals(property.Name);
        }

        public override int GetHashCode()
        {
            return (Name.GetHashCode());
        }
    }
}
