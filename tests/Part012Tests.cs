using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DomRepository.Actions;
using Siemens.Automation.PMC.Base.Serialisation;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part012Tests
    {
        [Fact]
        public void TimeRangeSpanAndOverlapEndAtTheRightTick()
        {
            DateTime t = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            Assert.Equal(TimeSpan.FromHours(1), new TimeRange(t, t.AddHours(1)).Timespan);

            // inclusive 10:00..12:00 with exclusive 09:00..11:00 ends one tick before 11:00
            TimeRange inclusive = new TimeRange(t, t.AddHours(2), TimeRangeKind.EndInclusive);
            TimeRange overlap = inclusive.CalcOverlap(new TimeRange(t.AddHours(-1), t.AddHours(1)));
            Assert.Equal(t.AddHours(1).AddTicks(-1), overlap.End);
            Assert.Equal(TimeSpan.FromHours(1), overlap.Timespan);
            Assert.Equal(TimeSpan.Zero, inclusive.CalcOverlap(new TimeRange(t.AddHours(1), t.AddHours(1))).Timespan);
        }

        [Fact]
        public void EqualsWithAnotherTypeIsFalse()
        {
            DateTime t = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            MessageEvent message = new MessageEvent(1, t, QualityEnum.Invalid, 7, MessageStateTypeEnum.CameIn,
                new Dictionary<string, string>(), 1, 2, true, true, true, MessageCategoryTypeEnum.Alarm);
            Assert.False(new TimeRange(t, t.AddHours(1)).Equals(null));
            Assert.False(new TimeRange(t, t.AddHours(1)).Equals("x"));
            Assert.False(new MessageEventInfo().Equals("x"));
            Assert.False(message.Equals("x"));
            Assert.False(new MessageEventState(MessageStateTypeEnum.CameIn).Equals("x"));
            Assert.False(new Measurement(1, t, QualityEnum.Invalid, 1.0).Equals("x"));
        }

        [Fact]
        public void MeasurementCopyKeepsItsTypeAndTinyValuesBecomeZero()
        {
            DateTime t = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            MedianMeasurement median = new MedianMeasurement(1, t, QualityEnum.Invalid, 230.0, 229.0, 231.0, MeasurementTypeEnum.MedianDay);
            Assert.Equal(MeasurementTypeEnum.MedianDay, Measurement.CopyWithDifferentTime(median, t.AddDays(1)).MeasurementType);

            Measurement m = new Measurement(1, t, QualityEnum.Invalid, 1.0);
            m.Value = 1E-40;
            Assert.Equal(0.0, m.Value);
            m.Value = -5.0;
            Assert.Equal(-5.0, m.Value);
        }

        private static Exception RoundTrip(Exception e)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, e);
            stream.Position = 0;
            Exception copy = (Exception)formatter.Deserialize(stream);
            Assert.IsType(e.GetType(), copy);
            return copy;
        }

        [Fact]
        public void ExceptionsCrossABinaryFormatterWithTheirData()
        {
            Exception[] exceptions = {
                new DeviceModuleAssignmentException("module"),
                new ObjectDownloadedAndPropertyCannotBeChangedException("Name", "Feeder1"),
                new NameLenghtException(40, "Name", "Feeder1"),
                new SupplierAgreementUsedException("Agreement", "Feeder1"),
                new SupplierAgreementException("agreement"),
                new SupplierAgreementDoesNotExistException("agreement"),
                new MediumNotExistException("medium") };
            foreach (Exception e in exceptions)
                Assert.Equal(e.Message, RoundTrip(e).Message);
            RoundTrip(new InvalidCharacterException("#", "Name", "Feeder1"));
        }

        [Fact]
        public void PropagationComparesVersionPartsAsNumbers()
        {
            PMCActionSaveProject action = new PMCActionSaveProject(null, null);
            Assert.True(action.IsPropagationNeeded("10.0", "9.0"));
            Assert.False(action.IsPropagationNeeded("9.0", "10.0"));
            Assert.True(action.IsPropagationNeeded("2.0", "2.0"));
        }

        [Fact]
        public void FailedFileWriteLeavesTheFileClosed()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            IPMCContent content = PMCSerialisationFactory.GetContent();
            content.Location = "project.sip";

            Assert.Throws<NullReferenceException>(() => new PMCFileLocation(dir).HandleContentAsReceiver(content));
            using (new FileStream(Path.Combine(dir, "project.sip"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
            }
        }
    }
}
