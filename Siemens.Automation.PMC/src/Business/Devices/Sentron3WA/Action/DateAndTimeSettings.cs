/*
 * Writes the PC's current UTC time to a 3WA device as seconds since 1 January 1970, once the
 * write-protection check and the standard confirmation have passed.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Resource = Siemens.Automation.PMC.Properties.Resource;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
	internal class DateAndTimeSettings : Sentron3WADeviceAction
	{
		private readonly BigEndianConverter m_Converter = new BigEndianConverter();

		public DateAndTimeSettings(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			if (!this.CheckWriteProtection())
			{
				return false;
			}

			return this.StandardConfirmation();
		}

		public override void Execute()
		{
			ushort registerAddress = 0xF61A;
			TimeSpan epochTime = DateTime.UtcNow - new DateTime(1970, 1, 1);
			// The seconds are truncated to int and converted into two big-endian 16-bit words.
			// Both words are sent in one write starting at 0xF61A, and the bar then steps to 100.
			int epochTimeInSec = (int)epochTime.TotalSeconds;

			var epochTimeBigEndian = m_Converter.ConvertFrom(epochTimeInSec);
			var epochTimeBigEndianUshortArray = (BigEndianUShortArray)m_Converter.ConvertTo(epochTimeBigEndian, typeof(BigEndianUShortArray));
			var deviceCommand = new ushort[] { epochTimeBigEndianUshortArray[0], epochTimeBigEndianUshortArray[1] };

			SendToDevice(new Address(registerAddress), new ActionCommand(deviceCommand));
			ProgressBarDialog.PerformStep(100);
		}
	}
}
