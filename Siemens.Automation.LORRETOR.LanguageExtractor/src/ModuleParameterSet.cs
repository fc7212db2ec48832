/*
 * Module for one parameter set; it holds Texts, Descriptions and Events and is written as a
 * ParameterSet element.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    internal class ModuleParameterSet : Module
    {
        private readonly string m_ParameterSetName;

        internal override string Name
        {
            // The name attribute is only the last path segment of the parameter set name, while
            // ParameterSetName keeps the name whole.
            get { return Path.GetFileName(ParameterSetName) ?? ""; }
        }

        internal string ParameterSetName
        {
            get { return m_ParameterSetName; }
        }

        /// <summary>
        /// Unlike the other modules, it keeps the caller's filter instead of Default; Program
        /// passes CopacabanaOnly or PowerConfigOnly for SnG parameter sets.
        /// </summary>
        internal ModuleParameterSet(Extractor extractor, string parameterSetName, ExtractFilter filter) : base(extractor, filter)
        {
            m_ParameterSetName = parameterSetName;
        }

        internal void AddToTexts(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Texts, namespaceName, resourceName, value);
        }

        internal void AddToDescriptions(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Descriptions, namespaceName, resourceName, value);
        }

        internal void AddToEvents(string namespaceName, string resourceName, string value)
        {
            base.Add(LanguageCategory.Events, namespaceName, resourceName, value);
        }

        internal override string GetModuleName()
        {
            return "ParameterSet";
        }

        protected override IEnumerable<XAttribute> GetModuleAttributes()
        {
            yield return new XAttribute("name", Name);
        }
    }
}
