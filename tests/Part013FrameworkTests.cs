using System;
using System.Globalization;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part013FrameworkTests
    {
        [Fact]
        public void PopRemovesTheTopEntryWhenAnEqualItemLiesBelow()
        {
            StackWithCapacity<string> stack = new StackWithCapacity<string>(5);
            stack.Push("a");
            stack.Push("b");
            stack.Push("a");

            Assert.Equal("a", stack.Pop());
            Assert.Equal("b", stack.Pop());
        }

        [Fact]
        public void TextSetForASpecificCultureIsReadBackForThatCulture()
        {
            LocalizedText text = new LocalizedText(new CultureInfo("de-DE"), "Zaehler");
            Assert.Equal("Zaehler", text[new CultureInfo("de-DE")]);
        }

        [Fact]
        public void LimitChangeOfAManualPointMovesItsTaskToTheNewLeadTime()
        {
            ManualMeasuringPoint mp = new ManualMeasuringPoint("MP1", "feeder");
            ManualMeasuringPoint.ReadingCycleLimit alarm = mp.AlarmLimit;
            alarm.LimitValue = 2;
            alarm.LimitTimeUnit = ManualMeasuringPoint.ReadingCycleLimit.TimeUnit.Day;

            DateTime first = alarm.MappingReadingCycleLimitToMessageTask(alarm.Message.ID).TimeTrigger.FirstExecutionDate;
            Assert.Equal(mp.ReadingCycleStart.AddHours(-48), first);
        }

        [Fact]
        public void ConfigurationChangeOfAMeasuringPointWithoutListenersDoesNotThrow()
        {
            MeasuringPoint mp = new MeasuringPoint("MP1", "feeder");
            mp.ConfigurationPropertyChanged(1, 2);
        }
    }
}
