/*
 * Reads the raw register words of one device property, chosen by the caller, and keeps them in
 * Result for later use. The caller sets DeviceProperty before calling Execute. Execute logs a dump
 * of that property when info logging is on, reads the property from the device and stores the
 * words in Result.Content. The progress bar is switched off for this action.
 */
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    internal class ReadSingleDeviceProperty : PAC3220DeviceAction, IReadSingleDeviceProperty
    {
        /// <summary>
        /// Private holder for the raw words, so that callers only see it through the IResult
        /// interface.
        /// </summary>
        private class PropertyContent : IResult
        {
            public ushort[] Content { get; set; }
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public IDeviceProperty DeviceProperty { get; set; }
        public IResult Result { get; private set; }

        public ReadSingleDeviceProperty(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            // Result is created once here and reused, so each Execute overwrites Content from the
            // previous read.
            Result = new PropertyContent();
        }

        public override void Execute()
        {
            // Takes a local copy of the caller-set property, so the logged property and the read
            // property are the same one.
            IDeviceProperty deviceProperty = DeviceProperty;

            if (s_Logger.IsInfoEnabled)
            {
                s_Logger.Info(CreateDevicePropertyDump(new List<IDeviceProperty> { deviceProperty }));
            }

            // read and store the values.
            ushort[] deviceValue;
            ReceiveFromDevice(deviceProperty, out deviceValue);
            // Content takes whatever the out parameter holds after ReceiveFromDevice returns.
            Result.Content = deviceValue;
        }
    }
}
