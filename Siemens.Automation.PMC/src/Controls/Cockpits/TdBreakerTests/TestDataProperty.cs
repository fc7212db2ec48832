using System;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// This class is needed, to be abable to specify names for properties, which are not at their own,
    /// Like TestLogContentType needs also a prefix for the name to be globally unique.
    /// For most of the other properties (e.g. from master data nodel) no additional prefix is needed,
    /// so e.g. VA300_RELEASE_DATE can be used directly for the column selector/exporter.
    /// </summary>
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
        /// Equality and hash use only Name, so two entries with the same name but different texts
        /// count as duplicates.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherProperty = obj as TestDataProperty;
            if (otherProperty == null) return false;
            return Name.Equals(otherProperty.Name);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
