/*
 * Supplies the load-tile updaters for a two-line ATC. There are two breaker-control updates, one
 * per line, and two picture updates, one for the transfer arrows and one for the load picture.
 * Each method reads the tile's Display, its controls and the device's ParameterSetChannels, and
 * builds new update objects on every call without keeping state. Both the 5300 and 6300 providers
 * return this mapper, so any change here affects both device types.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    public class ATCTwoLineLoadTileMapper : IATCTwoLineLoadTileMapper
    {
        public IATCOnlineChannelUpdate[] GetBreakerMappers(IATCUpdatableLoadTile loadTile)
        {
            IATCOnlineChannelUpdate[] upd =
                {
                    new ATCOnlineBreakerControlUpdate(
                        loadTile.Display,
                        loadTile.BreakerControl1,
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_BreakerClosed"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_TripAlarm"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_WithdrawnAlarm")),
                    new ATCOnlineBreakerControlUpdate(
                        loadTile.Display,
                        loadTile.BreakerControl2,
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_BreakerClosed"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_TripAlarm"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_WithdrawnAlarm"))
                };

            return upd;
        }

        public IATCOnlineChannelUpdate[] GetPictureboxMappers(IATCUpdatableLoadTile loadTile)
        {
            // The arrow picture gets the two transfer-direction status channels, LoadTransfer21
            // before LoadTransfer12, plus the tile's own image enumerator for the arrows. For each
            // line, the load picture gets voltage ok, values into limits and breaker closed, with
            // its image enumerator placed between the voltage and limit channels. All arguments
            // are positional, so this order must stay. "Line1_Voltage ok" and "Line2_Voltage ok"
            // contain a space and must match the channel names exactly. The breaker-closed
            // channels are also read by GetBreakerMappers.
            IATCOnlineChannelUpdate[] upd =
                {
                    new ATCOnlineTransferBoxUpdate(
                        loadTile.Display,
                        loadTile.PictureBoxArrows,
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("DisplayMessageStatus_LoadTransfer21"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("DisplayMessageStatus_LoadTransfer12"),
                        loadTile.GetImageEnumeratorForPictureBoxArrows()),
                    new ATCOnlinePictureBoxUpdate(
                        loadTile.Display,
                        loadTile.PictureBoxLoad,
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_Voltage ok"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_Voltage ok"),
                        loadTile.GetImageEnumeratorForPictureBoxLoad(),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_LineValuesIntoLimits"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_LineValuesIntoLimits"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_BreakerClosed"),
                        loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_BreakerClosed"))
                };

            return upd;
        }
    }
}
