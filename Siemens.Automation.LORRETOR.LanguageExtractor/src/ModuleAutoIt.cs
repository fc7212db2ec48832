/*
 * Module for an AutoIt setup script; it holds Texts only and is written as a SetupAutoIt element
 * with the file name as its name attribute.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    internal class ModuleAutoIt : Module
    {
        private readonly string m_FileName;

        internal override string Name
        {
            get { return Path.GetFileName(m_FileName) ?? ""; }
        }

        internal ModuleAutoIt(Extractor extractor, string fileName) : base(extractor) 
        {
            m_FileName = fileName;
        }

        internal void AddToTexts(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Texts, namespaceName, resourceName, value);
        }

        /// <summary>
        /// Since this is not SetupWix, the Texts limit of 100 characters is written for values that
        /// fit it.
        /// </summary>
        internal override string GetModuleName()
        {
            return "SetupAutoIt";
        }

        protected override IEnumerable<XAttribute> GetModuleAttributes()
        {
            yield return new XAttribute("name", Name);
        }
    }
}
