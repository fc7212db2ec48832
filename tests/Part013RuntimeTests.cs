using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Runtime;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA;
using Siemens.Automation.PMC.Base.Util.Collections;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part013RuntimeTests
    {
        public class DictionaryHolder
        {
            public ObservableDictionary<int, string> Items = new ObservableDictionary<int, string>();
            public string After = "";
        }

        private static MedianMeasurement Reading(DateTime at, double value)
        {
            return new MedianMeasurement(1, at, QualityEnum.Valid, value, value, value, MeasurementTypeEnum.MEAN);
        }

        [Fact]
        public void WorkCountsReadingsInRangeWhenOnlyTheNewestLiesAfterIt()
        {
            DateTime start = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            MedianMeasurement[] readings = { Reading(start, 2), Reading(start.AddMinutes(5), 4), Reading(start.AddMinutes(20), 8) };

            double work = FMPRuntime.GetWorkFlat(readings, new TimeRange(start, start.AddMinutes(10)), 15);

            Assert.Equal(2 * 300 + 4 * 300, work, 6);
        }

        [Fact]
        public void ObservableDictionaryRemoveAndContainsFollowTheDictionaryContract()
        {
            ObservableDictionary<int, string> dict = new ObservableDictionary<int, string>();
            dict.Add(1, "a");
            ICollection<KeyValuePair<int, string>> pairs = dict;

            Assert.False(dict.Remove(2));
            Assert.False(pairs.Contains(new KeyValuePair<int, string>(1, "b")));
            Assert.False(pairs.Remove(new KeyValuePair<int, string>(1, "b")));
            Assert.True(dict.ContainsKey(1));
        }

        [Fact]
        public void ObservableDictionaryIndexersRaiseCollectionChangedWithTheChange()
        {
            ObservableDictionary<int, string> dict = new ObservableDictionary<int, string>();
            dict.Add(1, "a");
            List<DictionaryChangeEventArgs> changes = new List<DictionaryChangeEventArgs>();
            dict.CollectionChanged += (s, e) => changes.Add(e);

            dict[1] = "b";
            ((System.Collections.IDictionary)dict)[2] = "c";

            Assert.Equal(2, changes.Count);
            Assert.Equal(ChangeTypeEnum.Change, changes[0].ChangeType);
            Assert.Equal("a", changes[0].OldValue);
            Assert.Equal("b", changes[0].NewValue);
            Assert.Equal(ChangeTypeEnum.Add, changes[1].ChangeType);
            Assert.Equal("c", changes[1].NewValue);
        }

        [Fact]
        public void ObservableDictionaryMemberIsReadBackWithTheMembersAfterIt()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DictionaryHolder));
            foreach (int count in new[] { 2, 0 })
            {
                DictionaryHolder holder = new DictionaryHolder { After = "tail" };
                for (int i = 0; i < count; i++)
                    holder.Items.Add(i, "v" + i);
                StringWriter text = new StringWriter();
                serializer.Serialize(text, holder);

                DictionaryHolder read = (DictionaryHolder)serializer.Deserialize(new StringReader(text.ToString()));

                Assert.Equal(count, read.Items.Count);
                Assert.Equal("tail", read.After);
            }
        }

        [Fact]
        public void CostCenterListAssignedFromItsOwnGetterIsKept()
        {
            DataExportCATask task = new DataExportCATask("T1", "");
            task.AddCostcenter(new Costcenter("CC1", ""));

            task.CCList = task.CCList;

            Assert.Equal("CC1", Assert.Single(task.CCList).Name);
        }

        [Fact]
        public void RasterTimerOfTwoHoursKeepsTheWholeHoursOfItsFirstWait()
        {
            RasterTimer timer = RasterTimer.CreateTimerMS(7200000, MeasurementTypeEnum.MedianRaster);
            DateTime now = DateTime.UtcNow;
            timer.Start();
            timer.Stop();

            DateTime eventTime = (DateTime)typeof(RasterTimer).GetField("eventTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(timer);

            // The first tick is aligned to the cycle counted from the hour, so it lies more than one hour ahead.
            Assert.True(eventTime > now.AddHours(1), eventTime + " should lie over an hour after " + now);
            Assert.True(eventTime <= now.AddHours(2).AddSeconds(1), eventTime + " should lie within two hours of " + now);
        }
    }
}
