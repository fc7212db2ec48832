using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Xml.Linq;
using Siemens.Automation.LORRETOR.LanguageExtractor;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part029Tests
    {
        private static readonly XNamespace Ns = "http://www.vendor.example/powerconfig/2014/LanguageFile";

        private static string WriteLanguageXml(string dir)
        {
            var file = Path.Combine(dir, "in.xml");
            new XDocument(new XElement(Ns + "LanguageFile", new XElement(Ns + "Language", "en"), new XElement(Ns + "Culture", "GB"),
                new XElement(Ns + "Assembly", new XAttribute("name", "A.dll"), new XElement(Ns + "Texts",
                    new XElement(Ns + "Text", new XAttribute("name", "A.Strings___Hello"), new XCData("Hi {0}!")))))).Save(file);
            return file;
        }

        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "p029_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void TransformPseudoTranslatesTextsAndKeepsPlaceholders()
        {
            var dir = NewDir();
            var output = Path.Combine(dir, "out.xml");
            Program.Main(new[] { "Transform", "-languageXml", WriteLanguageXml(dir), "-output", output });

            var doc = XDocument.Load(output);
            Assert.Equal("id", doc.Root.Element(Ns + "Language").Value);
            Assert.Equal("\u0417\u0438 {0}!", doc.Descendants(Ns + "Text").Single().Value);
        }

        [Fact]
        public void GenerateBuildsSatelliteAssemblyReadBack()
        {
            var dir = NewDir();
            Program.Main(new[] { "Generate", "-languageXml", WriteLanguageXml(dir), "-outputPath", dir });

            var assembly = Assembly.LoadFrom(Path.Combine(dir, "en", "A.resources.dll"));
            using (var set = new ResourceSet(assembly.GetManifestResourceStream("A.Strings.en.resources")))
                Assert.Equal("Hi {0}!", set.GetString("Hello"));
        }

        [Fact]
        public void ExtractReadsResourceAssemblyIntoLanguageXml()
        {
            var dir = NewDir();
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("R" + Path.GetFileName(dir)), AssemblyBuilderAccess.Save, dir);
            builder.DefineDynamicModule("R.dll", "R.dll").DefineResource("R.Strings.resources", "", ResourceAttributes.Public).AddResource("Hello", "Hi {0}!");
            builder.Save("R.dll");
            var output = Path.Combine(dir, "out.xml");
            Program.Main(new[] { "Extract", "-language", "en-GB", "-assembly", Path.Combine(dir, "R.dll"), "-output", output });

            var text = XDocument.Load(output).Descendants(Ns + "Text").Single();
            Assert.Equal("R.Strings___Hello", text.Attribute("name").Value);
            Assert.Equal("Hi {0}!", text.Value);
            Assert.True(File.Exists(Path.Combine(dir, "LanguageFile.xsd")));
        }

        [Fact]
        public void ExtractReadsParameterSetTextsIntoLanguageXml()
        {
            var output = Path.Combine(NewDir(), "out.xml");
            Program.Main(new[] { "Extract", "-language", "en-GB", "-parameterSet", "PAC3100", "-output", output });

            var set = XDocument.Load(output).Descendants(Ns + "ParameterSet").Single();
            const string prefix = "Siemens.Automation.PMC.Business.Devices.PAC3100.InstalledFiles.PAC3100___";
            Assert.Equal("PAC3100", set.Attribute("name").Value);
            Assert.Superset(new HashSet<string> { prefix + "CockpitProperties_Text", prefix + "Communication_Text", prefix + "ResetEnergyCounters_Text", prefix + "UploadConfiguration_Text" }, new HashSet<string>(set.Element(Ns + "Texts").Elements().Select(x => x.Attribute("name").Value)));
            Assert.Equal("Sets the energy counters of the device to 0", set.Element(Ns + "Descriptions").Elements().Single().Value);
        }

        [Fact]
        public void UnknownCommandPrintsUsage()
        {
            var writer = new StringWriter();
            var old = Console.Out;
            Console.SetOut(writer);
            try { Program.Main(new[] { "Frobnicate" }); }
            finally { Console.SetOut(old); }

            Assert.StartsWith("Usage: LanguageExtractor.exe <command> [options]", writer.ToString());
        }
    }
}
