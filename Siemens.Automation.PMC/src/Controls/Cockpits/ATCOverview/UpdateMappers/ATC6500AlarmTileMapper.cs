/*
 * Builds the alarm tile's LED updates for ATC6500 devices the same way the ATC5300 alarm mapper
 * does. Each LED slot, looked up by key in the tile's LedDisplays, is paired with one ErrorBit
 * channel fetched by name from the device's parameter set. Every entry uses red and the same
 * trailing 0 argument. The class holds no fields, so each call reads the tile again and returns a
 * new array. The key set here is larger and includes user alarm slots, so the tile passed in must
 * carry every key the array names. A missing key or an unmatched channel name fails at that
 * entry's lookup, not later.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6500;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
	/// <summary>
	/// Used to map online alarm tile updates for ATC6500 devices.
	/// </summary>
	class ATC6500AlarmTileMapper : IATCAlarmTileMapper
	{
		/// <summary>
        /// Create the updates.
        /// </summary>
        /// <param name="tile">The appropriate alarm tile type for the device.</param>
        /// <returns>The alarm tile update wrappers.</returns>
		public IATCOnlineChannelUpdate[] GetLedDisplayUpdateWrappers(IATCAlarmTile tile)
		{
			// The array holds 30 entries: 22 device alarms keyed A01 to A22, then 8 user alarms
			// keyed UA01 to UA08, each mapped to ErrorBit_UserAlarm with the same number. The
			// order differs from the ATC5300 mapping from A08 onward. Here A08 is
			// ErrorBit_Emergency, and the generator alarm is split per line into A13 (Line1) and
			// A14 (Line2). A09 to A12 cover breaker trip and withdrawn bits, A15 to A18
			// maintenance bits per line, and A20 to A22 the TB1 bits. To add an alarm, append a
			// new key and channel pair; renumbering an existing key shifts which LED lights. The
			// comma after the last entry is legal C#.
			return new IATCOnlineChannelUpdate[]
            {
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A01"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_BatteryVoltageTooLow"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A02"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_BatteryVoltageTooHigh"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A03"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line1CircuitBreakerTimeout"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A04"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line2CircuitBreakerTimeout"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A05"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line1WrongPhaseSequence"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A06"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line2WrongPhaseSequence"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A07"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_LoadNotPoweredTimeout"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A08"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Emergency"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A09"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Breaker1Trip"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A10"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Breaker2Trip"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A11"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Breaker1Withdrawn"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A12"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Breaker2Withdrawn"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A13"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line1GeneratorNotAvailable"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A14"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line2GeneratorNotAvailable"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A15"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line1MaintenanceHoursElapsed"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A16"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line2MaintenanceHoursElapsed"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A17"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line1MaintenanceOperations"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A18"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line2MaintenanceOperations"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A19"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_AuxiliaryVoltageFailure"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A20"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_TB1Timeout"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A21"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_TB1ProtectionTrip"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A22"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_TB1Withdrawn"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA01"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm1"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA02"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm2"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA03"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm3"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA04"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm4"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA05"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm5"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA06"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm6"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA07"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm7"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
                new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["UA08"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_UserAlarm8"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
            };
		}
	}
}
