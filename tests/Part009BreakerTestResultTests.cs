using System;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The result rows of a breaker test (the details the breaker test views show for a test's result), as the record evaluates it.</summary>
    public class Part009BreakerTestResultTests
    {
        /// <summary>The row's text as the details grid shows it.</summary>
        private static string Row(Device testLog, string name) => testLog.ParameterSetProperties.Get<IProperty>(name).ToString();

        /// <summary>A TD500 test log file (its I&amp;M 0, then an I test whose state and result is 2, failed) loaded as Load file does: its result row reads "Fail".</summary>
        [Fact]
        public void TdTestLogsFailedTestReadsFail()
        {
            var record = BitConverter.GetBytes(1u).Concat(BitConverter.GetBytes((ushort)TestTypeType.ITest)).Concat(BitConverter.GetBytes(2u)).Concat(BitConverter.GetBytes(80f)).ToArray();
            var file = new TestLogFile(new byte[54].Concat(BitConverter.GetBytes((ushort)record.Length)).Concat(record).ToArray());
            var result = new Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataResult(file.TestRecords.Single());

            Assert.Equal("Fail", Row(result.TestLogDevice, "Result"));
        }

        /// <summary>A TD500 test result saved with a property this version's test log lacks (as a file of another version holds it) loads: its result row still reads "Fail".</summary>
        [Fact]
        public void TdTestResultWithUnknownPropertyLoads()
        {
            var record = BitConverter.GetBytes(1u).Concat(BitConverter.GetBytes((ushort)TestTypeType.ITest)).Concat(BitConverter.GetBytes(2u)).Concat(BitConverter.GetBytes(80f)).ToArray();
            var file = new TestLogFile(new byte[54].Concat(BitConverter.GetBytes((ushort)record.Length)).Concat(record).ToArray());
            var xReport = new System.Xml.Linq.XElement("Report");
            new Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataResult(file.TestRecords.Single()).AcceptVisitor(new Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataVisitors.VersionedXmlSerializationVisitor(), xReport);
            var xResult = xReport.Element("Result");
            xResult.Element("Properties").AddFirst(new System.Xml.Linq.XElement("Property", new System.Xml.Linq.XAttribute("n", "NoSuchProperty"), new System.Xml.Linq.XCData("1")));

            var loaded = new Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataResult();
            loaded.AcceptVisitor(new Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataVisitors.VersionedXmlDeserializationVisitor(), xResult);

            Assert.Equal("Fail", Row(loaded.TestLogDevice, "Result"));
        }

        /// <summary>A 3WA's self test without trip whose ETU error flags (the read's answer: function 3, 6 bytes of set registers 701-703) set bit 21 of the action/alarm bits (bit 13 of 702), in the memory group: the memory test and the test read "Fail", the transducer test "Pass".</summary>
        [Fact]
        public void Sentron3WASelfTestWithMemoryFlagReadsFail()
        {
            var project = Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3WA, InsertPosition.AsChild, null, "CB1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            var file = new TestLogFileV2(new byte[] { 3, 6, 0, 0, 0x20, 0, 0, 0 }, TestType.SelfTestWithoutTrip, device, false, device.ParameterSetProperties.Get<IProperty>("ModuleBSS"));
            var result = new Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataResult(file.TestRecords.Single());

            Assert.Equal(new[] { "Fail", "Fail", "Pass" }, new[] { "Result", "MEMORY_TEST_Result", "TRANSDUCER_TEST_Result" }.Select(x => Row(result.TestLogDevice, x)));
        }

        /// <summary>A 3WA's action/alarm bits with only bit 31 set (a memory fault), then only bit 29 (the measuring circuit): the memory test fails for the first only.</summary>
        [Fact]
        public void Sentron3WAMemoryTestReadsOnlyItsOwnBits()
        {
            Func<byte, bool> memoryFailed = high => new Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.Sentron3WABreakerTestResultStructureFactory(new byte[] { 3, 6, 0, 0, 0, high }).BreakerTestResults().Memory_Test;

            Assert.Equal(new[] { true, false }, new[] { memoryFailed(0x80), memoryFailed(0x20) });
        }

        /// <summary>A 3WA self test's record holds the breaker's parameters as it found them: written out, they read back the same.</summary>
        [Fact]
        public void Sentron3WASelfTestParametersReadBack()
        {
            var project = Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3WA, InsertPosition.AsChild, null, "CB1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            TestBreakerParameters parameters = new TestLogFileV2(new byte[] { 3, 6, 0, 0, 0, 0, 0, 0 }, TestType.SelfTestWithoutTrip, device, false, device.ParameterSetProperties.Get<IProperty>("ModuleBSS")).TestRecords.Single().BreakerParameters;

            Assert.True(parameters.Equals(new TestBreakerParameters(parameters.GetSize(), parameters.GetBinary().ToArray())));
        }

        /// <summary>A 3WA self test's result saved into the project and loaded again: its time (the report's and the export's date) is the time of the test.</summary>
        [Fact]
        public void Sentron3WATestResultKeepsItsTime()
        {
            var project = Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3WA, InsertPosition.AsChild, null, "CB1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            DateTime before = DateTime.Now.AddSeconds(-1);
            var file = new TestLogFileV2(new byte[] { 3, 6, 0, 0, 0, 0, 0, 0 }, TestType.SelfTestWithoutTrip, device, false, device.ParameterSetProperties.Get<IProperty>("ModuleBSS"));
            var xReport = new System.Xml.Linq.XElement("Report");
            new Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataResult(file.TestRecords.Single()).AcceptVisitor(new Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataVisitors.VersionedXmlSerializationVisitor(), xReport);

            var loaded = new Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataResult();
            loaded.AcceptVisitor(new Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataVisitors.VersionedXmlDeserializationVisitor(), xReport.Element("Result"));

            Assert.InRange(loaded.Time, before, DateTime.Now.AddSeconds(1));
        }
    }
}
