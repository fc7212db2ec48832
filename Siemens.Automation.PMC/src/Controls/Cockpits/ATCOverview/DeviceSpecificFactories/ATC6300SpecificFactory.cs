/*
 * Provides the mapper provider, tiles and button handler for another device family. Each getter
 * returns a new instance on every call. The load tile is the shared two-line tile, and the other
 * parts are specific to this family.
 */
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories
{
    public class ATC6300SpecificFactory : IATCDeviceSpecificFactory
    {
        public IATCChannelUpdateMapperProvider GetChannelUpdateMapperProvider()
        {
            return new ATC6300ChannelUpdateMapperProvider();
        }

        public IATCLineCloseStateTile GetLineCloseStateTile()
        {
            return new ATC6300LineCloseStateTile();
        }

        public IATCAlarmTile GetAlarmTile()
        {
            return new ATC6300AlarmTile();
        }

        public IATCUpdatableLoadTile GetLoadTile()
        {
            return new ATCTwoLineLoadTile();
        }

        public IATCButtonHandler GetButtonHandler()
        {
            return new ATC6300ButtonHandler();
        }
    }
}
