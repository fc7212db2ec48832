/*
 * Builds a DateTimePayLoad for a UDC device, either from a list of properties or from a timestamp
 * and timezone string pair. Only properties named exactly "timestamp" or "timezone" are copied, as
 * the string form of their values, and all others are ignored. A later property with the same name
 * overwrites an earlier one, and an empty list gives a payload with neither field set.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;

namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UdcDateTimePropertiesToPayloads
    {
        public DateTimePayLoad GetPayloads(IEnumerable<IProperty> parametersToWrite)
        {
            var dateTimePayload = new DateTimePayLoad();
            foreach (var p in parametersToWrite)
            {
                SetPayloadProperty(dateTimePayload, p);
            }
            return dateTimePayload;
        }

        public DateTimePayLoad GetPayloads(string timestamp, string timezone)
        {
            // Both strings are copied as given, with no checking.
            return new DateTimePayLoad()
            {
                timestamp = timestamp,
                timezone = timezone
            };
        }

        private void SetPayloadProperty(DateTimePayLoad dateTimePayload, IProperty deviceProperty)
        {
            switch (deviceProperty.Name)
            {
                case "timestamp":
                    dateTimePayload.timestamp = deviceProperty.Value.ToString();
                    break;
                case "timezone":
                    dateTimePayload.timezone = deviceProperty.Value.ToString();
                    break;
            }
        }
    }
}
