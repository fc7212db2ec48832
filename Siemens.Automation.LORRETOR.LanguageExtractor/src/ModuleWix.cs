/*
 * Module for a WiX setup source; it holds Texts only and is written as a SetupWix element with the
 * file name as its name attribute.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    internal class ModuleWix : Module
    {
        private readonly string m_FileName;

        internal override string Name
        {
            get { return Path.GetFileName(m_FileName) ?? ""; }
        }

        internal ModuleWix(Extractor extractor, string fileName) : base(extractor)
        {
            m_FileName = fileName;
        }

        internal void AddToTexts(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Texts, namespaceName, resourceName, value);
        }

        /// <summary>
        /// The SetupWix name makes GetMaxLength return -1 for every entry of this module.
        /// </summary>
        internal override string GetModuleName()
        {
            return "SetupWix";
        }

        protected override IEnumerable<XAttribute> GetModuleAttributes()
        {
            yield return new XAttribute("name", Name);
        }
    }
}
