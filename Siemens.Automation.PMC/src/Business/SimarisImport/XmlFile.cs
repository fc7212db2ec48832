using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
  /// <summary>
  /// An XML document read from a stream together with the schema it is validated against.
  /// </summary>
  internal class XmlFile
  {
    private readonly XmlSchemaSet m_Schemas;

    public XDocument Document { get; private set; }

    public XmlNameTable NameTable { get; private set; }

    private XmlFile(XDocument document, XmlNameTable nameTable, XmlSchemaSet schemas)
    {
      Document = document;
      NameTable = nameTable;
      m_Schemas = schemas;
    }

    /// <summary>
    /// Reads the document and its schema; both streams are read to the end here. An unreadable
    /// document throws XmlException to the caller.
    /// </summary>
    public static XmlFile Create(Stream xmlStream, Stream xsdStream, string targetNamespace, ParseFeedbackCollection logger)
    {
      XmlSchemaSet schemas = new XmlSchemaSet();
      using (XmlReader schemaReader = XmlReader.Create(xsdStream))
      {
        schemas.Add(targetNamespace, schemaReader);
      }
      NameTable nameTable = new NameTable();
      XDocument document;
      using (XmlReader reader = XmlReader.Create(xmlStream, new XmlReaderSettings(), new XmlParserContext(nameTable, null, null, XmlSpace.None)))
      {
        document = XDocument.Load(reader, LoadOptions.SetLineInfo);
      }
      return new XmlFile(document, nameTable, schemas);
    }

    /// <summary>
    /// Returns the schema problems found in the document, one per line; empty when it conforms.
    /// </summary>
    public string ValidateXml()
    {
      StringBuilder errors = new StringBuilder();
      Document.Validate(m_Schemas, (sender, e) => errors.AppendLine(string.Format("{0} ({1})", e.Message, e.Severity)));
      return errors.ToString();
    }
  }
}
