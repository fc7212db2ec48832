using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    /// <summary>
    /// Builds satellite resource assemblies from a language file: one per Assembly module, and the
    /// parameter set texts into the one of the library holding Languages, which reads them.
    /// </summary>
    internal class Generator
    {
        public void BuildAssemblies(string languageXml, string languageXmlCopa, string outputPath)
        {
            var doc = new Merger().Merge(XDocument.Load(languageXml), languageXmlCopa.IsNotNullOrEmpty() ? XDocument.Load(languageXmlCopa) : null);
            var root = doc.GetElement(Extractor.NsDefault + "LanguageFile");
            var culture = new CultureInfo(root.GetElement(Extractor.NsDefault + "Language").GetValue());

            var modules = root.Elements(Extractor.NsDefault + "Assembly")
                .Select(x => new { Name = Path.GetFileNameWithoutExtension(x.GetAttributeValue("name", "")), Element = x })
                .Concat(root.Elements(Extractor.NsDefault + "ParameterSet")
                    .Select(x => new { Name = typeof(Languages).Assembly.GetName().Name, Element = x }));

            foreach (var assembly in modules.GroupBy(x => x.Name))
            {
                var directory = Path.Combine(outputPath, culture.Name);
                Directory.CreateDirectory(directory);
                var fileName = assembly.Key + ".resources.dll";
                Console.WriteLine("Writing {0}...", Path.Combine(directory, fileName));

                var assemblyName = new AssemblyName(assembly.Key + ".resources") { CultureInfo = culture };
                var assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, directory);
                var moduleBuilder = assemblyBuilder.DefineDynamicModule(fileName, fileName);

                // The part of a text name before the separator is the resource base name.
                foreach (var resource in assembly.SelectMany(x => x.Element.Descendants(Extractor.NsDefault + "Text"))
                    .GroupBy(x => x.GetAttributeValue("name", "").Split(new[] { Extractor.NsSeparator }, 2, StringSplitOptions.None)[0]))
                {
                    var writer = moduleBuilder.DefineResource(resource.Key + "." + culture.Name + ".resources", "", ResourceAttributes.Public);
                    foreach (var text in resource)
                    {
                        var name = text.GetAttributeValue("name", "");
                        writer.AddResource(name.Substring(name.IndexOf(Extractor.NsSeparator, StringComparison.Ordinal) + Extractor.NsSeparator.Length), text.Value);
                    }
                }

                assemblyBuilder.Save(fileName);
            }
        }
    }
}
