using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
	/// <summary>
	/// Supply tile mapper for ATC6300 devices. The battery display matches the ATC5300 one, and
	/// only the LED updater class differs.
	/// </summary>
	class ATC6300SupplyTileMapper : ISupplyTileMapper
	{
		/// <summary>
		/// Creates the digital display update wrapper for the battery.
		/// </summary>
		/// <param name="supplyTile">The supply tile the battery voltage is displayed on.</param>
		/// <returns>The digital display update for the battery.</returns>
		public IATCOnlineChannelUpdate GetBatteryDigitalDisplayUpdateWrapper(ATCSupplyTile supplyTile)
		{
			// The battery voltage is read as an IRuntimeInfo value rather than an ICompoundElement
			// bit, because it drives a numeric display and not an LED.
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
			// The device itself is handed over, not single channels, so the model-specific updater
			// chooses which AC and DC supply channels it reads.
			return new ATC6300SupplyTileLedDisplayUpdater(supplyTile.Display,
				supplyTile.Device,
				supplyTile.LedACSupply,
				supplyTile.LedDCSupply);
		}
	}
}
