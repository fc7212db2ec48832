using log4net;
using Siemens.Automation.PMC.Business.Properties;
using System.Collections.Generic;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    /// <summary>
    /// This class implements methods necessary for reading a single Device Property from the Device
    /// </summary>
    class ReadSingleDeviceProperty : DeviceAction, IReadSingleDeviceProperty
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor of <see cref="ReadSingleDeviceProperty"/> class.
        /// </summary>
        /// <param name="device">A <see cref="Device"/> the device used for communication.</param>
        /// <param name="actionText">Text displayed for this action.</param>
        public ReadSingleDeviceProperty(Device device, string actionText)
            : base(device, actionText)
        {
            // Runs nested inside other actions, so it shows no progress bar of its own.
            DisableProgressBar = true;
            // Result exists from construction, so a caller can hold it before Execute runs.
            Result = new PropertyContent();
        }

        /// <summary>
        ///   Run the actual subclass-specific functionality.
        /// </summary>
        public override void Execute()
        {
            Read(DeviceProperty);
        }

        /// <summary>
        /// Reads a device property from the DSP800
        /// </summary>
        /// <param name="deviceProperty">The property which should be read.</param>
        private void Read(Properties.IDeviceProperty deviceProperty)
        {
            if (s_Logger.IsInfoEnabled)
            {
                List<Properties.IDeviceProperty> deviceProps = new List<Properties.IDeviceProperty>();
                deviceProps.Add(deviceProperty);
                s_Logger.Info(CreateDevicePropertyDump(deviceProps));
            }
            ushort[] res;
            // The read's success flag is ignored; Content is set to whatever came back, even on
            // failure.
            ReceiveFromDevice(deviceProperty, out res);
            Result.Content = res;
        }

        /// <summary>
        /// Returns a device property.
        /// </summary>
        public IDeviceProperty DeviceProperty { get; set; }

        /// <summary>
        /// Represents a property that was read.
        /// </summary>
        private class PropertyContent : IResult
        {
            public ushort[] Content { get; set; }
        }

        /// <summary>
        /// Returns the result.
        /// </summary>
        public IResult Result { get; private set;  }
    }
}
