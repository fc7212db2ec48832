/*
 * Reads a fixed set of device properties from the UDC device, writes the returned values back into
 * those properties and advances the action's progress bar once per property. Values come through
 * UdcValueReader using the configured query path, which defaults to "parameters". A null result
 * marks the action with CommandFailedError instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Responses;

namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UdcPropertyReader
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly IEnumerable<IDeviceProperty> m_PropertiesToBeRead;
        private readonly IContext m_Context;
        private readonly string m_queryPropertyReader;

        public UdcPropertyReader(DeviceAction deviceAction, IContext context, IEnumerable<IDeviceProperty> propertiesToBeRead, string queryPropertyReader = "parameters") 
        {
            m_DeviceAction = deviceAction;
            m_Context = context;
            m_PropertiesToBeRead = propertiesToBeRead;
            m_queryPropertyReader = queryPropertyReader;
        }

        public void Read(int progressPercentageForAllTheSteps = 80)
        {
            var propReader = new UdcValueReader(m_Context, m_queryPropertyReader);
            var result = propReader.Read((IEnumerable<IParameterSetItem>)m_PropertiesToBeRead);

            if (result == null)
            {
                m_DeviceAction.Status.SetError<CommandFailedError>();
                return;
            }

            // Integer division spreads the progress budget: 80 over 3 properties gives 26 per
            // step, so the bar advances 78 in total.
            var paroDivisor = progressPercentageForAllTheSteps / m_PropertiesToBeRead.Count();
            foreach (var variableProperty in m_PropertiesToBeRead)
            {
                // If the device omitted a property's id, the indexer throws out of Read.
                SetValue(variableProperty, result[variableProperty.SourceID.ToString()].Value);
                m_DeviceAction.ProgressBarDialog.PerformStep(paroDivisor);
            }
        }

        private void SetValue(IDeviceProperty deviceProperty, string value)
        {
            string displayValue = value;
            if (deviceProperty.DropDownCollection != null)
            {
                // Drop-down values match the filtered items case-insensitively and take the item's
                // own spelling, so "on" becomes "On" when such an item exists; no match throws.
                var item = deviceProperty.GetFilteredDropDownCollection().FirstOrDefault(i => string.Equals(i.ValueMember, value, StringComparison.CurrentCultureIgnoreCase));
                if (item == null)
                {
                    throw new ArgumentException($"Value '{value}' cannot be found in the filtered '{deviceProperty.DropDownCollection.Name}' dropdown collection of property '{deviceProperty.Text}'", "propertyValue");
                }
                displayValue = item.ValueMember;
            }

            // Source id 7 gets a fixed text suffix before conversion.
            if(deviceProperty.SourceID == 7)
            {
                displayValue += " (SIEMENS AG)";
            }

            // Parsed with the invariant culture and the property's scale, so device values must be
            // in invariant format.
            deviceProperty.SetValue(deviceProperty.Value.FromString(displayValue, deviceProperty.GetScale(), CultureInfo.InvariantCulture));
        }
    }
}
