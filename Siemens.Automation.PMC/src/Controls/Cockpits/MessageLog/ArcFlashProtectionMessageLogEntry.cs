/*
 * Log entry for BDS2000 and LCP devices whose details show two arc flash states, each derived from
 * one bit of two escort values.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	[ DeviceType(DeviceType.BDS2000), DeviceType(DeviceType.LCP) ]
	internal class ArcFlashProtectionMessageLogEntry : MessageLogEntry, IMessageLogEntry
	{
		public ArcFlashProtectionMessageLogEntry()
		{ }

		public ArcFlashProtectionMessageLogEntry(byte[] content, bool mccbOID = true) : base(content, mccbOID)
		{ }

		PropertyGridProperties IMessageLogEntry.Details
		{
			get
			{
				// Both rows use the General item's text as their category.
				PropertyGridProperties props = new PropertyGridProperties("...");
				Siemens.Automation.PMC.Business.Item itemGeneral = BDSDevice.ParameterSet.DictionaryProperties["General"];
				string value = ParamText(1);
				props.Add( new PropertyGridProperty(BDSMessages.ArcFlashModeParameter, value, itemGeneral.Text));
				value = ParamText(2);
				props.Add(new PropertyGridProperty(BDSMessages.ArcFlashModeAFBState, value, itemGeneral.Text, 1));
				return props;
			}
		}

		private string ParamText(byte index)
		{
			// index is a bit mask tested on the first byte of each escort value. Example: index 2
			// with EscortValues[1] byte 0x03 and EscortValues[0] byte 0x01 gives bEscort true and
			// bPrevious false, so ArcFlashModeActiveInactive.
			bool bEscort = (EscortValues[1].Value[0] & index) == index;
			bool bPrevious = (EscortValues[0].Value[0] & index) == index;

			string value;
			if (bEscort)
			{
				value = bPrevious ? BDSMessages.ArcFlashModeActive : BDSMessages.ArcFlashModeActiveInactive;
			}
			else
			{
				value = bPrevious ? BDSMessages.ArcFlashModeInactive : BDSMessages.ArcFlashModeInactiveActive;
			}
			return value;
		}
	}
}
