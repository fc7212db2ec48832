/*
 * Two-level factory contract for the overview display. A factory factory picks a device-specific
 * factory from a Device. That factory hands out the mapper provider, the line close-state, alarm
 * and load tiles, and the button handler.
 */
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories
{
    public interface IATCDeviceSpecificFactoryFactory
    {
        IATCDeviceSpecificFactory GetDeviceSpecificFactory(Device atcDevice);
    }

    public interface IATCDeviceSpecificFactory
    {
        IATCChannelUpdateMapperProvider GetChannelUpdateMapperProvider();

        Tiles.IATCLineCloseStateTile GetLineCloseStateTile();

        Tiles.IATCAlarmTile               GetAlarmTile();

        Tiles.IATCUpdatableLoadTile GetLoadTile();

        IATCButtonHandler GetButtonHandler();
    }
}
