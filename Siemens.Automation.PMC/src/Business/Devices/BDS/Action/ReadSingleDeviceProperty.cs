/*
 * Reads the registers of one DeviceProperty and stores them in Result.Content, first logging a
 * dump of the property when info logging is on. Result is created once in the constructor, so
 * every Execute overwrites the same Content.
 */
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;


namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class ReadSingleDeviceProperty : BDSDeviceAction, IReadSingleDeviceProperty
    {
        public IDeviceProperty DeviceProperty { get; set; }

        public IResult Result { get; private set; }

        /// <summary>
        /// Private IResult that carries only the raw register words.
        /// </summary>
        private class PropertyContent : IResult
        {
            public ushort[] Content { get; set; }
        }

        public ReadSingleDeviceProperty(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
            Result = new PropertyContent();
        }

        public override void Execute()
        {
            IDeviceProperty deviceProperty = DeviceProperty;

            if (s_Logger.IsInfoEnabled)
            {
                s_Logger.Info(CreateDevicePropertyDump(new List<IDeviceProperty> {deviceProperty}));
            }

            ushort[] content;
            // DeviceProperty must also implement IAddress, or this cast throws
            // InvalidCastException.
            ReceiveFromDevice((IAddress)deviceProperty, out content);
            Result.Content = content;
        }
        
        /// <summary>
        /// Logger instance.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
