/*
 * Device action that reads the raw register words of one device property. Execute reads the
 * DeviceProperty assigned beforehand, while Read fetches words for any given property through the
 * inherited ReceiveFromDevice. The words are stored in Result, whose private PropertyContent type
 * holds the ushort array.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using System.Collections.Generic;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    internal class ReadSingleDeviceProperty : PAC4200DeviceAction, IReadSingleDeviceProperty
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IDeviceProperty DeviceProperty { get; set; }

        public IResult Result { get; private set; }

        public ReadSingleDeviceProperty(Device device, string actionText)
            : base(device, actionText)
        {
            // Disables the progress bar for this single read.
            this.DisableProgressBar = true;
            // Result exists from construction, so it is never null. Until Read runs, its content
            // is null.
            this.Result = new PropertyContent();
        }

        public override void Execute()
        {
            Read(DeviceProperty);
        }

        public void Read(IDeviceProperty deviceProperty)
        {
            // The dump is built only when Info logging is on, so its cost is skipped otherwise.
            if (s_Logger.IsInfoEnabled)
            {
                s_Logger.Info(CreateDevicePropertyDump(new List<IDeviceProperty> { deviceProperty }));
            }

            ushort[] value;
            // The property object must also implement IAddress; otherwise this cast throws
            // InvalidCastException.
            ReceiveFromDevice((IAddress)deviceProperty, out value);
            ((PropertyContent)Result).Content = value;
        }

        private class PropertyContent : IResult
        {
            public ushort[] Content { get; set; }
        }
    }
}
