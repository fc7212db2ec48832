/*
 * Reads the raw words of one caller-chosen DeviceProperty into Result.Content, with the progress
 * bar off. DeviceProperty must be set before Execute. When info logging is on, the property is
 * dumped to the log first.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	class ReadSingleDeviceProperty : PAC2200DeviceAction, IReadSingleDeviceProperty
	{
		private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public IDeviceProperty DeviceProperty { get; set; }

		public IResult Result { get; private set; }

		public ReadSingleDeviceProperty(Device device, string actionText)
			: base(device, actionText)
		{
			DisableProgressBar = true;
			Result = new PropertyContent();
		}

		public override void Execute()
		{
			var p = DeviceProperty;
			if (s_Logger.IsInfoEnabled)
			{
				s_Logger.Info(CreateDevicePropertyDump(new System.Collections.Generic.List<IDeviceProperty> { p }));
			}

			ushort[] answer;
			ReceiveFromDevice(p, out answer);

			// Content takes the out value even when the read fails.
			Result.Content = answer;
		}

		private class PropertyContent : IResult
		{
			public ushort[] Content { get; set; }
		}
	}
}
