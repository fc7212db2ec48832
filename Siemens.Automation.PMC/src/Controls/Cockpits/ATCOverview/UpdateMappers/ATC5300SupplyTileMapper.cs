using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
	/// <summary>
	/// Supply tile mapper for ATC5300 devices. The battery display matches the ATC6300 one, and
	/// only the LED updater class differs.
	/// </summary>
	class ATC5300SupplyTileMapper : ISupplyTileMapper
	{
		/// <summary>
		/// Creates the digital display update wrapper for the battery.
		/// </summary>
		/// <param name="supplyTile">The supply tile the battery voltage is displayed on.</param>
		/// <returns>The digital display update for the battery.</returns>
		public IATCOnlineChannelUpdate GetBatteryDigitalDisplayUpdateWrapper(ATCSupplyTile supplyTile)
		{
			// The battery voltage comes from the IRuntimeInfo channel "BatteryVoltage", which
			// feeds the numeric display directly.
			return new ATCOnlineDigitalDisplayUpdate(supplyTile.Display,
				supplyTile.DDBatteryVoltage,
				supplyTile.Device.ParameterSetChannels.Get<IRuntimeInfo>("BatteryVoltage"));
		}

		/// <summary>
		/// Returns the wrapper updating all the LED displays withUpdate for the supply tile.
		/// </summary>
		/// <param name="supplyTile">The supply tile the LED displays belong to.</param>
		/// <returns>Returns the LED display updates of the supply tile.</returns>
		public IATCOnlineChannelUpdate GetSupplyLedDisplayUpdater(ATCSupplyTile supplyTile)
		{
			// The device itself is passed so the ATC5300 updater can choose its own AC and DC
			// supply channels for the two LEDs.
			return new ATC5300SupplyTileLedDisplayUpdater(supplyTile.Display,
				supplyTile.Device,
				supplyTile.LedACSupply,
				supplyTile.LedDCSupply);
		}
	}
}
