/*
 * Mapper contracts that turn a tile into the online channel updaters that feed it. A provider
 * hands out one mapper per tile kind: supply, line, line close-state, two-line load and alarm.
 * Most mapper methods take a tile and return an array of IATCOnlineChannelUpdate, so a tile can
 * check in, check out or force offline values across all of them. The supply mapper returns single
 * updaters instead.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using log4net;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    public interface IATCAlarmTileMapper
    {
        OnlineChannelUpdates.IATCOnlineChannelUpdate[] GetLedDisplayUpdateWrappers(Tiles.IATCAlarmTile tile);
    }

    public interface IATCChannelUpdateMapperProvider
    {
        ISupplyTileMapper GetSupplyTileMapper();

        IATCLineTileMapper GetLineTileMapper();

        ILineCloseStateTileMapper GetLineCloseStateTileMapper();

        IATCTwoLineLoadTileMapper GeTwoLineLoadTileMapper();

        IATCAlarmTileMapper GetAlarmTileMapper();
    }

    public interface IATCLineTileMapper
    {
        /// <summary>
        /// The three line methods split the updaters of one tile by target: digital displays,
        /// header generator LEDs and line LEDs.
        /// </summary>
        OnlineChannelUpdates.IATCOnlineChannelUpdate[] GetUpdatersForLineDigitalDisplays(ATCLineTileWithHeader atcLineTileWithHeader);

        OnlineChannelUpdates.IATCOnlineChannelUpdate[] GetUpdatersForLineHeaderGeneratorLedDisplays(ATCLineTileWithHeader atcLineTileWithHeader);

        OnlineChannelUpdates.IATCOnlineChannelUpdate[] GetUpdatersForLineLedDisplays(ATCLineTileWithHeader atcLineTileWithHeader);
    }

    public interface IATCTwoLineLoadTileMapper
    {
        OnlineChannelUpdates.IATCOnlineChannelUpdate[] GetBreakerMappers(Tiles.IATCUpdatableLoadTile loadTile);

        OnlineChannelUpdates.IATCOnlineChannelUpdate[] GetPictureboxMappers(Tiles.IATCUpdatableLoadTile loadTile);
    }

    public interface ILineCloseStateTileMapper
    {
        OnlineChannelUpdates.IATCOnlineChannelUpdate[] GetLineCloseStateUpdateWrapper(Tiles.IATCLineCloseStateTile closeStateTile);
    }

    public interface ISupplyTileMapper
    {
        OnlineChannelUpdates.IATCOnlineChannelUpdate GetBatteryDigitalDisplayUpdateWrapper(ATCSupplyTile supplyTile);

        OnlineChannelUpdates.IATCOnlineChannelUpdate GetSupplyLedDisplayUpdater(ATCSupplyTile supplyTile);
    }
}
