/*
 * Module for a file-based assembly whose texts go into four categories; it is written as an
 * Assembly element named after the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    internal class ModuleAssembly : Module
    {
        private readonly string m_FileName;

        internal override string Name
        {
            // Only the file-name part is kept, e.g. dir/Texts.dll gives Texts.dll, and a null path
            // gives an empty name.
            get { return Path.GetFileName(m_FileName) ?? ""; }
        }

        internal ModuleAssembly(Extractor extractor, string fileName) : base(extractor) 
        {
            m_FileName = fileName;
        }

        internal void AddToTexts(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Texts, namespaceName, resourceName, value);
        }

        internal void AddToMessages(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Messages, namespaceName, resourceName, value);
        }

        internal void AddToMessageDetails(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.MessageDetails, namespaceName, resourceName, value);
        }

        internal void AddToEvents(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Events, namespaceName, resourceName, value);
        }

        /// <summary>
        /// This name is both the XML element name and the module name GetMaxLength sees, so the
        /// per-category limits apply.
        /// </summary>
        internal override string GetModuleName()
        {
            return "Assembly";
        }

        protected override IEnumerable<XAttribute> GetModuleAttributes()
        {
            yield return new XAttribute("name", Name);
        }
    }
}
