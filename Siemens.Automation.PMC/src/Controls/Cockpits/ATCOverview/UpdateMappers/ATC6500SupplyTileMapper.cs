/*
 * Maps an ATC6500 supply tile to its live updates: a digital display fed by the "BatteryVoltage"
 * channel, and an LED updater for the AC and DC supply LEDs.
 */
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    class ATC6500SupplyTileMapper:ISupplyTileMapper
    {
        public IATCOnlineChannelUpdate GetBatteryDigitalDisplayUpdateWrapper(ATCSupplyTile supplyTile)
        {
            return new ATCOnlineDigitalDisplayUpdate(supplyTile.Display, supplyTile.DDBatteryVoltage, supplyTile.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>("BatteryVoltage"));
        }

        public IATCOnlineChannelUpdate GetSupplyLedDisplayUpdater(ATCSupplyTile supplyTile)
        {
            // The LED part uses the ATC6300 updater class, which receives the whole device and
            // both LEDs rather than a single channel.
            return new ATC6300SupplyTileLedDisplayUpdater(supplyTile.Display, supplyTile.Device, supplyTile.LedACSupply, supplyTile.LedDCSupply);
           
        }
        
    }
}
