/*
 * Hands out the update mappers for the ATC 5300 cockpit tiles. Each getter returns a new mapper
 * instance on every call, and the provider keeps no state. Only the supply and alarm mappers here
 * are 5300-specific.
 */
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    internal class ATC5300ChannelUpdateMapperProvider : IATCChannelUpdateMapperProvider
    {
        public ISupplyTileMapper GetSupplyTileMapper()
        {
            return new ATC5300SupplyTileMapper();
        }

        /// <summary>
        /// The line, close-state and two-line-load mappers returned from here on are the same
        /// shared classes that ATC6300ChannelUpdateMapperProvider returns.
        /// </summary>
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
            return new ATC5300AlarmTileMapper();
        }
    }
}
