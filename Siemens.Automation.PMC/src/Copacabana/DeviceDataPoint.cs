/*
 * Describes one device data point as it is read from XML, with scalar settings stored as
 * attributes and three BoilerPlate texts stored as child elements. Default, Min, Max and ReadOnly
 * stay raw strings. Each one becomes a ValueList only when its getter is called, and every call
 * builds a new ValueList from the current string.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Copacabana
{
    [DebuggerDisplay("Mnemonic={Mnemonic}")]
    public class DeviceDataPoint
    {
        [XmlAttribute] public string Mnemonic { get; set; }
        [XmlAttribute] public string SourceID { get; set; }
        [XmlAttribute] public DataPointTypes DataPointType { get; set; }
        [XmlAttribute] public TypeEnum ExternalDataType { get; set; }
        /// <summary>
        /// ReadOnly is kept as a string, not a bool, so GetReadOnlyAsValueList can turn it into a
        /// ValueList like the limit values.
        /// </summary>
        [XmlAttribute] public string ReadOnly { get; set; }
        [XmlAttribute] public bool Visible { get; set; }
        [XmlAttribute] public ushort RegisterAddress { get; set; }
        [XmlAttribute] public ushort RegisterCount { get; set; }
        [XmlAttribute] public int Resolution { get; set; }
        [XmlAttribute] public string Unit { get; set; }
        [XmlAttribute] public double Step { get; set; }
        [XmlAttribute] public string Default { get; set; }
        [XmlAttribute] public string Min { get; set; }
        [XmlAttribute] public string Max { get; set; }
        [XmlAttribute] public string Category { get; set; }
        [XmlAttribute] public string Versions { get; set; }

        [XmlElement] public BoilerPlate Text { get; set; }
        [XmlElement] public BoilerPlate Description { get; set; }
        [XmlElement] public BoilerPlate Abbreviation { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while it
        /// reads the XML.
        /// </summary>
        public DeviceDataPoint()
        {
        }

        public ValueList GetDefaultAsValueList()
        {
            return new ValueList(Default);
        }

        public ValueList GetMinAsValueList()
        {
            return new ValueList(Min);
        }

        public ValueList GetMaxAsValueList()
        {
            return new ValueList(Max);
        }

        public ValueList GetReadOnlyAsValueList()
        {
            return new ValueList(ReadOnly);
        }
    }
}
