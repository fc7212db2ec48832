/*
 * Tile contracts for the overview display. The line close-state, alarm and load tiles all extend a
 * pollable base that can be checked in and out and can list its channels. Each tile's Initialize
 * takes the display, the device and a mapper from the UpdateMappers namespace. That mapper takes
 * the tile back and returns online channel updaters bound to the tile's LED displays, breaker
 * controls or picture boxes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    public interface IATCLineCloseStateTile : IATCPollableTile
    {
        ATCOverviewDisplayControl Dispaly { get; }
        Device           Device  { get; }

        ILEDDisplay      LedDisplayOpen  { get; }
        ILEDDisplay      LedDisplayClose { get; }

        int              LineNumber      { get; }

        void Initialize(ATCOverviewDisplayControl display, Device device, ILineCloseStateTileMapper mappper, int lineNumber);
    }

    public interface IATCAlarmTile : IATCPollableTile
    {
        ATCOverviewDisplayControl Display { get; }

        Device Device { get; }

        /// <summary>
        /// Keyed by string; under the IDictionary contract the indexer throws on a missing key, so
        /// TryGetValue is the lookup that tolerates an absent LED.
        /// </summary>
        IDictionary<string, ILEDDisplay> LedDisplays { get; }

        void Initialize(ATCOverviewDisplayControl display, Device device, IATCAlarmTileMapper mapper);
    }

    public interface IATCUpdatableLoadTile : IATCPollableTile
    {
        void Initialize(ATCOverviewDisplayControl display, Device device, IATCTwoLineLoadTileMapper mapper);

        ATCOverviewDisplayControl Display { get; }

        Device Device { get; }

        BreakerControl BreakerControl1 { get; }

        BreakerControl BreakerControl2 { get; }

        BreakerControl BreakerControlT { get; }

        PictureBox     PictureBoxLoad { get; }

        PictureBox     PictureBoxArrows { get; }

        /// <summary>
        /// Returns a non-generic enumerator, so callers cast each image and must call MoveNext
        /// before reading Current.
        /// </summary>
        System.Collections.IEnumerator GetImageEnumeratorForPictureBoxLoad();

        System.Collections.IEnumerator GetImageEnumeratorForPictureBoxArrows();
    }

    public interface IATCPollableTile
    {
        bool IsCheckedIn { get; }
        
        void CheckIn();

        void CheckOut();

        IEnumerable<IRuntimeInfo> GetChannels();

        /// <summary>
        /// Matches the property of the same name on IATCOnlineChannelUpdate, the updater type that
        /// the mappers build for these tiles.
        /// </summary>
        bool ForceOfflineValue { get; set; }
    }
}
