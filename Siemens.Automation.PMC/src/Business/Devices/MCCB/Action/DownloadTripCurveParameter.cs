/*
 * Writes trip-curve parameter values to the breaker. Callers fill Parameter with property/value
 * pairs before calling Execute. Execute skips every property that is not Visible. For each
 * remaining one it sets the raw value on its device-property shadow and sends that shadow's
 * TransportValue as a command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class DownloadTripCurveParameter : MCCBDeviceAction, IDownloadTripCurveParameter
    {
        public List<Tuple<IProperty, object>> Parameter { get; private set; }

        #region Constructors & Destructor

        public DownloadTripCurveParameter(Device device, string actionText) : base(device, actionText)
        {
            // Capacity 6 is only an initial size, and the list grows if more pairs are added.
            Parameter = new List<Tuple<IProperty, object>>(6);
        }

        #endregion
        
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            foreach (var parameterTuple in Parameter.Where(x => x.Item1.Visible))
            {
                var deviceProperty = parameterTuple.Item1.GetShadow<IDeviceProperty>();
                deviceProperty.SetValueRaw(parameterTuple.Item2);
                SendToDevice(deviceProperty, new ActionCommand(deviceProperty.TransportValue));
            }
        }
    }
}
