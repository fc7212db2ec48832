/*
 * Chooses the tile mappers used by an ATC6500 device's overview. Most getters return a fresh
 * mapper that holds no device state. Only the two-line load mapper depends on the device given to
 * the constructor, which is chosen by the device's layout type.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6500;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    class ATC6500ChannelUpdateMapperProvider : IATCChannelUpdateMapperProvider
    {
        /// <summary>
        /// Read again on every GeTwoLineLoadTileMapper call, so the layout type in effect at that
        /// moment decides the mapper.
        /// </summary>
        private ATC6500Device m_Device;

        public ATC6500ChannelUpdateMapperProvider(ATC6500Device device)
        {
            m_Device = device;
        }

        #region IATCChannelUpdateMapperProvider 成员

        public ISupplyTileMapper GetSupplyTileMapper()
        {
            return new ATC6500SupplyTileMapper();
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
            // The default layout gets the plain mapper. Any other layout gets the TB variant,
            // which is handed the layout type so it can tell the layouts apart.
            if (this.m_Device.LayoutType == ATC6500LayoutType.Default)
            {
                return new ATCTwoLineLoadTileMapper();
            }
            else
            {
                return new ATCTwoLineLoadWithTBTileMapper(this.m_Device.LayoutType);
            }
        }

        public IATCAlarmTileMapper GetAlarmTileMapper()
        {
            return new ATC6500AlarmTileMapper();
        }

        #endregion
    }
}
