using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.DomRepository;
using Siemens.Automation.PMC.Base.Serialisation;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part015Tests
    {
        // not marked serializable
        private class Feeder
        {
        }

        [Fact]
        public void ProjectIsSavedAndLoadedBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            List<string> project = new List<string> { "feeder", "meter" };

            IPMCContent saved = PMCDomFactory.SaveProject(project, dir, "project.sip");
            IPMCContent loaded = PMCDomFactory.LoadProject(dir, "project.sip");

            Assert.Equal(PMCEnumerations.PMCContentType.PMCProject20, loaded.Header.ContentType);
            Assert.Equal(new Version("2.0.0.0"), loaded.Header.ContentVersion);
            Assert.NotEqual(Guid.Empty, loaded.Header.ProjectId);
            Assert.Equal(saved.Header.ProjectId, loaded.Header.ProjectId);
            Assert.Equal(project, (List<string>)loaded.DestinationData);
        }

        [Fact]
        public void ProjectNamedWithoutExtensionIsSavedAsSip()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            PMCDomFactory.SaveProject(new List<string> { "feeder" }, dir, "project");

            Assert.Equal(new List<string> { "feeder" }, (List<string>)PMCDomFactory.LoadProject(dir, "project.sip").DestinationData);
        }

        [Fact]
        public void FailedSaveOrLoadThrowsInsteadOfLeavingABrokenProject()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            Assert.Throws<SerializationException>(() => PMCDomFactory.SaveProject(new List<Feeder> { new Feeder() }, dir, "project.sip"));
            Assert.False(File.Exists(Path.Combine(dir, "project.sip")));

            File.WriteAllText(Path.Combine(dir, "corrupt.sip"), "not a project");
            Assert.Throws<SerializationException>(() => PMCDomFactory.LoadProject(dir, "corrupt.sip"));
        }

        [Fact]
        public void DotNetBinaryProjectKeepsItsDataObjectsOfKnownVersions()
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var stream = new MemoryStream();
            IPMCContent written = PMCSerialisationFactory.GetContent();
            written.Header.ContentVersion = new Version("2.0.0.0");
            formatter.Serialize(stream, written.Header);
            formatter.Serialize(stream, "project");
            formatter.Serialize(stream, 2);
            formatter.Serialize(stream, DataObjectType.MP);
            formatter.Serialize(stream, "meter");
            // no version of a PLC is known
            formatter.Serialize(stream, DataObjectType.PLC);
            formatter.Serialize(stream, "plc");
            stream.Position = 0;
            IPMCContent content = PMCSerialisationFactory.GetContent();
            content.SetSourceData(stream);

            var serialiser = (IPMCSerialiser)Activator.CreateInstance(
                typeof(PMCDomFactory).Assembly.GetType("Siemens.Automation.PMC.Base.DomRepository.PMCDotNetBinarySerialiser"), content);
            serialiser.ExecDeserialise();

            Assert.Equal(new object[] { "project", "meter" }, (object[])content.DestinationData);
        }
    }
}
