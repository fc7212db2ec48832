/*
 * Writes a .resx XML file to fileName. The file holds the four standard resheader entries (mime
 * type, version, reader, writer) followed by one data element for each entry of the
 * LocalizationManager's LocalizedStrings.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Siemens.Automation.PMC.Base.Util.Localization
{
    public class ResxGenerator
    {
        private LocalizationManager l10m;

        public ResxGenerator(LocalizationManager l10m)
        {
            this.l10m = l10m;
        }

        /// <summary>
        /// Builds the whole document in memory and writes it only at the end. XmlDocument.Save
        /// creates or overwrites fileName, so an exception before that point leaves no partial
        /// file.
        /// </summary>
        public void GenerateResources(String isoCode, string fileName)
        {
            XmlDocument document = new XmlDocument();

            XmlElement rootNode = document.CreateElement("root");
            document.AppendChild(rootNode);

            // These resheader entries identify the file to the ResX reader and writer, whose type
            // names are given in the reader and writer headers below.
            XmlElement resHeaderNode = document.CreateElement("resheader");
            resHeaderNode.SetAttribute("name", "resmimetype");
            XmlElement resHeaderContent = document.CreateElement("value");
            resHeaderContent.InnerText = "text/microsoft-resx";
            resHeaderNode.AppendChild(resHeaderContent);
            rootNode.AppendChild(resHeaderNode);

            resHeaderNode = document.CreateElement("resheader");
            resHeaderNode.SetAttribute("name", "version");
            resHeaderContent = document.CreateElement("value");
            resHeaderContent.InnerText = "2.0";
            resHeaderNode.AppendChild(resHeaderContent);
            rootNode.AppendChild(resHeaderNode);

            resHeaderNode = document.CreateElement("resheader");
            resHeaderNode.SetAttribute("name", "reader");
            resHeaderContent = document.CreateElement("value");
            resHeaderContent.InnerText = "System.Resources.ResXResourceReader, System.Windows.Forms, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
            resHeaderNode.AppendChild(resHeaderContent);
            rootNode.AppendChild(resHeaderNode);

            resHeaderNode = document.CreateElement("resheader");
            resHeaderNode.SetAttribute("name", "writer");
            resHeaderContent = document.CreateElement("value");
            resHeaderContent.InnerText = "System.Resources.ResXResourceWriter, System.Windows.Forms, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
            resHeaderNode.AppendChild(resHeaderContent);
            rootNode.AppendChild(resHeaderNode);

            // Data elements appear in the enumeration order of LocalizedStrings.
            foreach (KeyValuePair<string, string> kvp in l10m.LocalizedStrings)
            {
                XmlElement dataNode = document.CreateElement("data");
                // Only the key is trimmed, so keys that differ only in surrounding whitespace
                // produce duplicate name attributes; the value is written as is.
                dataNode.SetAttribute("name", kvp.Key.Trim());
 
                XmlElement dataContent = document.CreateElement("value");
                // InnerText escapes XML special characters, so values may contain <, > or &.
                dataContent.InnerText = kvp.Value;
                dataNode.AppendChild(dataContent);

                rootNode.AppendChild(dataNode);
            }

            document.Save(fileName);
        }
    }
}
