/*
 * Writes a letter-shifted copy of a language file. It sets the Language and Culture elements to
 * the target language, rewrites every Text value with TransformValue and saves the result to the
 * output path.
 */
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.LORRETOR.Utils;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    internal class Transformer
    {
        public void Transform(string languageXmlFileName, Language language, string outputFileName)
        {
            var doc = XDocument.Load(languageXmlFileName);
            doc.GetElement(Extractor.NsDefault + "LanguageFile").GetElement(Extractor.NsDefault + "Language").Value = language.ToLanguageString();
            doc.GetElement(Extractor.NsDefault + "LanguageFile").GetElement(Extractor.NsDefault + "Culture").Value = language.ToCultureString();

            foreach (var x in doc.Descendants(Extractor.NsDefault + "Text"))
            {
                var originalValue = x.Value;
                var transformedValue = TransformValue(originalValue);
                x.Value = transformedValue;
            }

            doc.Save(outputFileName);
        }

        private string TransformValue(string value)
        {
            var result = new StringBuilder();
            // Text between '{' and '}' is copied unchanged, so placeholders such as {0} survive.
            // Braces do not nest: any '}' ends the span.
            var braceOpen = false;

            foreach (char c in value)
            {
                if (c == '{')
                {
                    braceOpen = true;
                }
                if (c == '}')
                {
                    braceOpen = false;
                }

                // The range 'A'..'z' also covers the six symbols between 'Z' and 'a'. Each
                // character in it is shifted by 0x3CF, e.g. 'A' (0x41) becomes U+0410.
                if (c >= 'A' && c <= 'z' && !braceOpen)
                {
                    result.Append((char)(c + 0x3CF));
                }
                else
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }
    }
}
