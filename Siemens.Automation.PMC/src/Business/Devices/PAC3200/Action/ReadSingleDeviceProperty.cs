/*
 * Reads the raw register words of one device property and exposes them through Result. Callers set
 * DeviceProperty, call Execute, and then read Content from Result. When info logging is enabled,
 * the property is dumped to the log before the read.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action {
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using Siemens.Automation.PMC.Business.Properties;

    internal class ReadSingleDeviceProperty : PAC3200DeviceAction, IReadSingleDeviceProperty {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public IDeviceProperty DeviceProperty { get; set; }
        public IResult Result { get; private set; }

        public ReadSingleDeviceProperty(Device device, string actionText) : base(device, actionText) {
            // A single-property read runs without the progress bar.
            DisableProgressBar = true;
            // Result is created once, so each Execute overwrites Content on the same object
            // instead of producing a new result.
            Result = new PropertyContent();
        }

        public override void Execute() {
            var deviceProperty = DeviceProperty;

            if (s_Logger.IsInfoEnabled) {
                s_Logger.Info(CreateDevicePropertyDump(new List<IDeviceProperty>() { deviceProperty }));
            }

            ReceiveFromDevice(deviceProperty, out ushort[] result);
            ((PropertyContent)Result).Content = result;
        }

        /// <summary>
        /// Private holder, so callers only see IResult; Execute casts Result back to this type to
        /// fill in the words.
        /// </summary>
        private class PropertyContent : IResult {
            public ushort[] Content { get; set; }
        }
    }
}
