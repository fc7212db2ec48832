/*
 * Provides the overview parts for a device family whose load tile depends on the device's layout.
 * It keeps the device it was built for. That device is passed on to the channel mapper provider
 * and is read again each time a load tile is requested.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6500;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories
{
    public class ATC6500SpecificFactory : IATCDeviceSpecificFactory
    {
        /// <summary>
        /// Set once in the constructor and used by two getters, so a null device only fails when
        /// one of them is called.
        /// </summary>
        private ATC6500Device m_Device;

        public ATC6500SpecificFactory(ATC6500Device device)
        {
            m_Device = device;
        }

        public IATCChannelUpdateMapperProvider GetChannelUpdateMapperProvider()
        {
            return new ATC6500ChannelUpdateMapperProvider(m_Device);
        }

        public IATCLineCloseStateTile GetLineCloseStateTile()
        {
            // Reuses the line-close tile type of the other family, not one of its own.
            return new ATC6300LineCloseStateTile();
        }

        public IATCAlarmTile GetAlarmTile()
        {
            return new ATC6500AlarmTile();
        }

        public IATCButtonHandler GetButtonHandler()
        {
            return new ATC6500ButtonHandler();
        }

        public IATCUpdatableLoadTile GetLoadTile()
        {
            // LayoutType is read on every call. For example, TB_C gives the 1T tile, NPL gives the
            // NPL tile, and Default or any unlisted value gives the standard tile.
            switch (m_Device.LayoutType)
            {
                case ATC6500LayoutType.TB_B:
                case ATC6500LayoutType.TB_C:
                case ATC6500LayoutType.TB_D:
                    return new ATCTwoLineLoad1TTile();
                case ATC6500LayoutType.Default:
                    return new ATCTwoLineLoadTile();
                case ATC6500LayoutType.NPL:
                    return new ATCTwoLineLoadNPLTile();
                default:
                    return new ATCTwoLineLoadTile();
            }
        }
    }
}
