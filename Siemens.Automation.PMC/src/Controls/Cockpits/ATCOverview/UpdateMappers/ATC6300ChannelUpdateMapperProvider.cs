/*
 * Hands out the update mappers for the ATC 6300 cockpit tiles. It creates a new mapper on every
 * call and keeps no state. It differs from the 5300 provider only in its supply and alarm mappers,
 * so both device types share the line, close-state and two-line-load mappers.
 */
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    internal class ATC6300ChannelUpdateMapperProvider : IATCChannelUpdateMapperProvider
    {
        public ISupplyTileMapper GetSupplyTileMapper()
        {
            return new ATC6300SupplyTileMapper();
        }

        public IATCLineTileMapper GetLineTileMapper()
        {
            return new DefaultATCLineTileMapper();
        }

        public ILineCloseStateTileMapper GetLineCloseStateTileMapper()
        {
            return new DefaultATCCloseStateTileMapper();
        }

        public IATCTwoLineLoadTileMapper GeTwoLineLoadTileMapper()
        {
            return new ATCTwoLineLoadTileMapper();
        }

        public IATCAlarmTileMapper GetAlarmTileMapper()
        {
            return new ATC6300AlarmTileMapper();
        }
    }
}
