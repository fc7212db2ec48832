/*
 * Provides the concrete mapper provider, tiles and button handler used by the overview for one
 * device family. Each call builds a new object, so callers get separate instances rather than a
 * shared one.
 */
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories
{
    public class ATC5300SpecificFactory : IATCDeviceSpecificFactory
    {
        public IATCChannelUpdateMapperProvider GetChannelUpdateMapperProvider()
        {
            return new ATC5300ChannelUpdateMapperProvider();
        }

        public IATCLineCloseStateTile GetLineCloseStateTile()
        {
            return new ATC5300LineCloseStateTile();
        }

        public IATCAlarmTile GetAlarmTile()
        {
            return new ATC5300AlarmTile();
        }

        public IATCButtonHandler GetButtonHandler()
        {
            return new ATC5300ButtonHandler();
        }

        public IATCUpdatableLoadTile GetLoadTile()
        {
            // The load tile is the standard two-line tile, the same one the 6300 factory returns.
            return new ATCTwoLineLoadTile();
        }
    }
}
