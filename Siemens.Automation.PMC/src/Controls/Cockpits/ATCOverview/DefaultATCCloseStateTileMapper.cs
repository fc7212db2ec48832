using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    class DefaultATCCloseStateTileMapper : ILineCloseStateTileMapper
    {
        public IATCOnlineChannelUpdate[] GetLineCloseStateUpdateWrapper(IATCLineCloseStateTile closeStateTile)
        {
            // A new array of new update objects is built on every call, with the open LED first
            // and the close LED second.
            return new IATCOnlineChannelUpdate[]{
                new ATCOnlineLEDDisplayUpdate(closeStateTile.Dispaly,
                        closeStateTile.LedDisplayOpen,
                        closeStateTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line"+closeStateTile.LineNumber+"_OpenCommandOutput"),
                        ATCOnlineLEDDisplayUpdate.Colors.Green, 0
                       ),
                new ATCOnlineLEDDisplayUpdate(closeStateTile.Dispaly,
                        closeStateTile.LedDisplayClose,
                        closeStateTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line"+closeStateTile.LineNumber+"_CloseCommandOutput"),
                        ATCOnlineLEDDisplayUpdate.Colors.Green, 0
                       )

            };
        }
    }
}
