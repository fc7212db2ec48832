using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    /// <summary>
    /// Collects the texts of one language from resource assemblies, parameter sets and a WiX
    /// localization file into modules, and writes them as language files. Extract calls may run in
    /// parallel.
    /// </summary>
    internal class Extractor
    {
        internal static readonly XNamespace NsDefault = "http://www.vendor.example/powerconfig/2014/LanguageFile";

        /// <summary>
        /// Joins the resource namespace and the resource name in a text name.
        /// </summary>
        internal const string NsSeparator = "___";

        private readonly Language m_Language;
        private readonly List<Module> m_Modules = new List<Module>();

        internal Extractor(Language language)
        {
            m_Language = language;
        }

        /// <summary>
        /// Sets of the second product carry its data set firmware mapping.
        /// </summary>
        internal static bool IsSnGParameterSet(string parameterSetName)
        {
            var parameterSet = ParameterSet.OpenFromName(parameterSetName);
            return parameterSet != null && parameterSet.CopacabanaDataSetFirmwareMapping != null;
        }

        /// <summary>
        /// Reads the string resources of the extractor's language (the satellite assembly unless
        /// the language uses the neutral resources). Designer entries (">>") are left out.
        /// </summary>
        internal void ExtractAssembly(string fileName)
        {
            var module = new ModuleAssembly(this, fileName);
            var assembly = Assembly.LoadFrom(fileName);
            var culture = new CultureInfo(m_Language.GetResourceFileExtension());

            foreach (var baseName in assembly.GetManifestResourceNames().Where(x => x.EndsWith(".resources")).Select(x => x.Substring(0, x.Length - ".resources".Length)))
            {
                var resourceSet = new ResourceManager(baseName, assembly).GetResourceSet(culture, true, false);

                if (resourceSet == null)
                    continue;

                foreach (DictionaryEntry entry in resourceSet)
                {
                    var key = (string)entry.Key;
                    var value = entry.Value as string;

                    if (value == null || key.StartsWith(">>"))
                        continue;

                    if (baseName.EndsWith("MessageDetails"))
                        module.AddToMessageDetails(baseName, key, value);
                    else if (baseName.EndsWith("Messages"))
                        module.AddToMessages(baseName, key, value);
                    else if (baseName.EndsWith("Events"))
                        module.AddToEvents(baseName, key, value);
                    else
                        module.AddToTexts(baseName, key, value);
                }
            }

            AddModule(module);
        }

        /// <summary>
        /// For the second product the texts are keyed by mnemonic, as Merger expects them.
        /// </summary>
        internal void ExtractParameterSet(string parameterSetName, ExtractFilter filter)
        {
            var module = new ModuleParameterSet(this, parameterSetName, filter);
            var parameterSet = ParameterSet.OpenFromName(parameterSetName);
            var resourceNamespace = Languages.GetResourceNamespace(parameterSetName);

            foreach (var item in parameterSet.DictionaryTrees.Values.SelectMany(x => x.Items.GetAllItems()).OfType<ParameterSetItem>())
            {
                foreach (var resource in parameterSet.GetItemResources(m_Language, item, filter == ExtractFilter.CopacabanaOnly).Where(x => x.Item2.IsNotNullOrEmpty()))
                {
                    if (resource.Item1.EndsWith("_Description"))
                        module.AddToDescriptions(resourceNamespace, resource.Item1, resource.Item2);
                    else
                        module.AddToTexts(resourceNamespace, resource.Item1, resource.Item2);
                }
            }

            AddModule(module);
        }

        /// <summary>
        /// Reads the String entries of a WiX localization file, keyed by their Id.
        /// </summary>
        internal void ExtractSetupWix(string fileName)
        {
            var module = new ModuleWix(this, fileName);
            foreach (var x in XDocument.Load(fileName).Descendants().Where(x => x.Name.LocalName == "String"))
            {
                module.AddToTexts("", x.GetAttributeValue("Id", ""), x.Value);
            }
            AddModule(module);
        }

        /// <summary>
        /// The second product's modules go to outputCopa, all others to output; an empty name
        /// writes nothing.
        /// </summary>
        internal void WriteXmlTo(string output, string outputCopa)
        {
            if (output.IsNotNullOrEmpty())
                CreateDocument(m_Modules.Where(x => x.Filter != ExtractFilter.CopacabanaOnly)).Save(output);

            if (outputCopa.IsNotNullOrEmpty())
                CreateDocument(m_Modules.Where(x => x.Filter == ExtractFilter.CopacabanaOnly)).Save(outputCopa);
        }

        /// <summary>
        /// Writes LanguageFile.xsd, the schema of the written language files.
        /// </summary>
        internal void WriteXsdTo(string directory)
        {
            var schemas = new XmlSchemaInference().InferSchema(CreateDocument(m_Modules).CreateReader());

            foreach (XmlSchema schema in schemas.Schemas())
            {
                using (var writer = XmlWriter.Create(Path.Combine(directory ?? "", "LanguageFile.xsd"), new XmlWriterSettings { Indent = true }))
                    schema.Write(writer);
            }
        }

        private XDocument CreateDocument(IEnumerable<Module> modules)
        {
            return new XDocument(new XElement(NsDefault + "LanguageFile",
                new XElement(NsDefault + "Language", m_Language.ToLanguageString()),
                new XElement(NsDefault + "Culture", m_Language.ToCultureString()),
                modules.OrderBy(x => x.GetModuleName()).ThenBy(x => x.Name).Select(x => x.ToXml())));
        }

        private void AddModule(Module module)
        {
            lock (m_Modules)
            {
                m_Modules.Add(module);
            }
        }
    }
}
