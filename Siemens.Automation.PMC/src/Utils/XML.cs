using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Reading of project XML parts and the text forms of colors and images stored in them.
    /// </summary>
    public static class XML
    {
        /// <summary>
        /// Loads a document from the stream. Document type definitions are refused, characters XML
        /// does not allow in text are read as they are, and whitespace-only text is left out.
        /// </summary>
        public static XDocument LoadValidXmlFromStream(Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null,
                CheckCharacters = false,
                // an empty text is written as a line break and indent by Mono's indenting writer
                IgnoreWhitespace = true
            };
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                return XDocument.Load(reader);
            }
        }

        public static IXmlNamespaceResolver GetResolver(string prefix, XNamespace xNamespace)
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
            manager.AddNamespace(prefix, xNamespace.NamespaceName);
            return manager;
        }

        /// <summary>
        /// The color as eight hex digits, alpha first.
        /// </summary>
        public static string SerializeColor(this Color color)
        {
            return color.ToArgb().ToString("X8", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the form SerializeColor writes; an empty or unreadable text gives Color.Empty.
        /// </summary>
        public static Color DeserializeColor(this string value)
        {
            int argb;
            if (string.IsNullOrEmpty(value) || !int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
            {
                return Color.Empty;
            }
            return Color.FromArgb(argb);
        }

        /// <summary>
        /// The image as base64 text of its PNG form; no image gives an empty text.
        /// </summary>
        public static string SerializeImage(this Image image)
        {
            if (image == null)
            {
                return string.Empty;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static Image DeserializeImage(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(value)))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
