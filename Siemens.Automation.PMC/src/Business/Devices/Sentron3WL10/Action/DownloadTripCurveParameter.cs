using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using FeedbackHandler = Siemens.Automation.PMC.Utils.FeedbackHandler;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    /// <summary>
    /// Writes the visible trip-curve parameters in Parameter to the device, one property per
    /// request, between a login and a logout.
    /// </summary>
    public class DownloadTripCurveParameter : Sentron3WL10DeviceAction, IDownloadTripCurveParameter
    {
        /// <summary>
        /// Parameter for download, contains runtime info and current value of parameter
        /// </summary>
        public List<Tuple<IProperty, object>> Parameter { get; private set; }

        public DownloadTripCurveParameter(Device device, string actionText)
            : base(device, actionText)
        {
            Parameter = new List<Tuple<IProperty, object>>(6);
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
                return false;

            return IsDeviceProgrammingEnabled();
        }

        /// <summary>
        /// Each visible parameter is written on its own. A failed write resumes communication and
        /// aborts the command, and no further parameter is sent. Status is reset only
        /// if the logout succeeds.
        /// </summary>
        public override void Execute()
        {
            if (!Login())
                return;
            var master = (ISentron3WL10CommunicationMaster)Master;
            foreach (var device in Parameter.Where(x => x.Item1.Visible))
            {
                // The value is set on the shadow device property, so TransportValue holds the raw
                // form that is sent.
                var deviceProperty = device.Item1.GetShadow<IDeviceProperty>();
                deviceProperty.SetValueRaw(device.Item2);

                if (!SendToDevice(deviceProperty, new ActionCommand(deviceProperty.TransportValue)))
                {
                    master.ResumeCommunication();
                    master.Abort(COMMAND);
                    return;
                }
            }
            if (Logout())
                Status.Reset();
        }        
    }
}
