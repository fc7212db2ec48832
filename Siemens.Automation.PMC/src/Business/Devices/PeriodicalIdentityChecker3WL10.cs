/*
 * Compares breaker name and serial number read online against the stored properties, using its own
 * channel map and value conversions.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class PeriodicalIdentityChecker3WL10 : PeriodicalIdentityChecker
    {
        /// <summary>
        /// The base RegisterChannels subscribes only pairs whose property and channel both resolve.
        /// </summary>
        private static readonly Dictionary<string, string> m_ChannelToProperty = new Dictionary<string, string>
        {
            {"Identifier/CBName", "CBName"},
            {"Identifier/SerialNumber", "SerialNumber"}
        };

        protected override Dictionary<string, string> ChannelToProperty => m_ChannelToProperty;

        public PeriodicalIdentityChecker3WL10(Device device) : base(device)
        {
        }

        /// <summary>
        /// Empty when there is no raw data, which makes the base check skip the update. Trailing
        /// null characters are trimmed so padded text equals the property, e.g. ABC plus two nulls
        /// becomes ABC.
        /// </summary>
        protected override string GetChannelValue(ChannelValueEventArgs args)
        {
            if (args?.RawData == null)
            {
                return string.Empty;
            }

            var stringValue = TransportValueConverter.TransportValueToTextReverse(args.RawData, args.RawData.Length);
            return stringValue.TrimEnd(new[] {'\0'});
        }

        protected override string GetPropertyValue(Properties.IParameterSetItemValue val)
        {
            return val?.ToString() ?? string.Empty;
        }
    }
}
