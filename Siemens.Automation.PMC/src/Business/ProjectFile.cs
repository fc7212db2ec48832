/*
 * Reads a project file into an XDocument and turns it into a Project object with XmlSerializer.
 * Load reads the whole file into a string and goes through LoadFromString, which parses with
 * character checking and, on an XML error not at the very first position, logs it and parses again
 * with character checking off. After either parse, Item elements typed DummyDevice are removed.
 * The parsed document lives in m_Document and is read by IsV20Format, GetFormatVersion and
 * Deserialize, so a load method must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using log4net;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    public class ProjectFile
    {
        /// <summary>
        /// Logger of the current class
        /// </summary>
        private static readonly ILog m_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public bool IsV20Format
        {
            get
            {
                // XName.ToString yields the "{namespace}local" form, so this is true only for a
                // root element named anyType in the DataContract serialization namespace.
                return m_Document.Root.Name.ToString() == "{http://schemas.microsoft.com/2003/10/Serialization/}anyType";
            }
        }

        private XDocument m_Document;

        public ProjectFile Load(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName))
            {
                // The file path is forwarded only so it can appear in the corrupted-file log
                // message.
                return LoadFromString(reader.ReadToEnd(), fileName);
            }
        }

        public ProjectFile LoadFromString(string fileContent)
        {
            return LoadFromString(fileContent, "");
        }

        public Version GetFormatVersion()
        {
            // Requires the root to be an unqualified Project element; otherwise Element returns
            // null and the Attribute call throws.
            XAttribute projectFormatVersion = m_Document.Element("Project").Attribute("ProjectFormatVersion");
            if (projectFormatVersion == null)
                return null;

            // Version needs at least major and minor parts, so "4.0" parses to 4.0 while a bare
            // "4" throws.
            return new Version(projectFormatVersion.Value);
        }

        public Project Deserialize()
        {
            Project project;
            using (XmlReader reader = m_Document.CreateReader())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Project));
                // Reads the document after DummyDevice items were stripped, so those items never
                // reach the Project object.
                project = (Project)serializer.Deserialize(reader);
            }
            return project;
        }

        private void LoadDocument(string fileName, bool checkCharacters)
        {
            using (StreamReader reader = new StreamReader(fileName))
            {
                LoadDocument(reader, checkCharacters);
            }
        }

        private void LoadDocument(System.IO.TextReader reader, bool checkCharacters)
        {
            var stringReader = (System.IO.TextReader)reader;
            var xmlReaderSettings = new XmlReaderSettings();
            // With false, characters outside the XML character range are accepted instead of
            // raising an XmlException.
            xmlReaderSettings.CheckCharacters = checkCharacters;
            using (XmlReader xmlReader = XmlReader.Create(stringReader, xmlReaderSettings))
            {
                m_Document = XDocument.Load(xmlReader);
            }
        }

        private ProjectFile LoadFromString(string fileContent, string fileName)
        {
            try
            {
                using (var reader = new StringReader(fileContent))
                {
                    LoadDocument(reader, true);
                }
            }
            catch (XmlException xmlException)
            {
                if (xmlException.LineNumber == 1 && xmlException.LinePosition == 1)
                    throw;
                m_Logger.ErrorFormat("Corrupted project file {0}\r\n{1}", fileName, xmlException);
                // A fresh StringReader is needed because the first one was consumed; a failure in
                // this second parse propagates to the caller.
                using (var reader = new StringReader(fileContent))
                {
                    LoadDocument(reader, false);
                }
            }
            // Runs after both the strict and the relaxed parse.
            RemoveDummyDevice();

            return this;
        }

        private void RemoveDummyDevice()
        {
            XNamespace ns = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
            // Every Item must carry an xsi:type attribute, or Value is read on null and throws.
            // ToArray collects the matches first, so removing them does not disturb the lazy
            // Descendants query.
            var dummyDeviceElements = m_Document.Descendants("Item")
                .Where(item => item.Attribute(ns + "type").Value == "DummyDevice")
                .ToArray();

            foreach (XElement dummyDeviceElement in dummyDeviceElements)
                dummyDeviceElement.Remove();
        }

        /// <summary>
        /// Returns true for an empty string. Each char is checked alone against the listed ranges;
        /// surrogate halves are accepted without checking that they pair up. For example, U+0001 or
        /// U+FFFE makes the result false, while tab or U+00E9 keeps it true.
        /// </summary>
        private bool IsValidXmlString(string stringToCheck)
        {
            bool isValid = true; // XML can be empty string... valid...

            foreach (char c in stringToCheck)
            {
                // according to W3C, valid XML characters are: 
                // #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]
                if ((c != 0x9) && (c != 0xA) && (c != 0xD) && ((c < 0x20) || (c > 0xD7FF))
                    && ((c < 0xE000) || (c > 0xFFFD)) && (!char.IsSurrogate(c)))
                {
                    isValid = false;
                    break;
                }
            }
            return isValid;
        }
    }
}
