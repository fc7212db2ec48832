/*
 * Builds the alarm tile's LED updates for ATC5300 devices by pairing each LED slot of the tile
 * with one error bit channel of the device's parameter set. The mapper keeps no state, so every
 * call reads the tile anew and returns a new array. Each entry receives the tile's display, one
 * LED looked up by key, and the channel found by its exact name. Each entry uses red and the same
 * trailing 0 argument. Callers get the updates as an array and drive the LEDs through the
 * IATCOnlineChannelUpdate interface.
 */
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
	/// <summary>
	/// Used to map online alarm tile updates for ATC5300 devices.
	/// </summary>
	class ATC5300AlarmTileMapper : IATCAlarmTileMapper
	{
		/// <summary>
		/// Create the updates.
		/// </summary>
		/// <param name="tile">The appropriate alarm tile type for the device.</param>
		/// <returns>The alarm tile update wrappers.</returns>
		public IATCOnlineChannelUpdate[] GetLedDisplayUpdateWrappers(IATCAlarmTile tile)
		{
			// The nine entries run from A01 to A09 in slot order, and each key must exist in
			// tile.LedDisplays. The channel names must match the parameter set exactly. For
			// example, A08 shows ErrorBit_GeneratorNotAvailable and A09 shows ErrorBit_Emergency.
			// Changing a key or a name moves or drops that alarm on the tile.
			return new IATCOnlineChannelUpdate[]
			{
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A01"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_BatteryVoltageTooLow"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A02"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_BatteryVoltageTooHigh"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A03"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line1CircuitBreakerTimeout"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A04"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line2CircuitBreakerTimeout"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A05"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line1WrongPhaseSequence"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A06"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Line2WrongPhaseSequence"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A07"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_LoadNotPoweredTimeout"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A08"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_GeneratorNotAvailable"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0),
				new ATCOnlineLEDDisplayUpdate(tile.Display, tile.LedDisplays["A09"], tile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_Emergency"), ATCOnlineLEDDisplayUpdate.Colors.Red, 0)
			};
		}
	}
}
