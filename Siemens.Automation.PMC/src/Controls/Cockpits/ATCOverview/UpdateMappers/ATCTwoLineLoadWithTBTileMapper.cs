/*
 * Builds the online updates for a two-line load tile that also shows TB1, for ATC6500 devices. The
 * layout type is given once at construction and kept in a field. GetPictureboxMappers then passes
 * it to the load picture update. GetBreakerMappers has no such input. Both methods read channels
 * by name from the tile's device, and they share the Line1_BreakerClosed, Line2_BreakerClosed and
 * Status_TB1Closed channels. A rename of any of these must therefore be made in both methods.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6500;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
	/// <summary>
	/// Its only state is the layout type, so one instance serves every tile that shares that
	/// layout.
	/// </summary>
	public class ATCTwoLineLoadWithTBTileMapper : IATCTwoLineLoadTileMapper
	{
		/// <summary>
		/// Assigned only in the constructor and read only by GetPictureboxMappers.
		/// </summary>
		private ATC6500LayoutType layoutType;
		/// <summary>
		/// Takes the layout type that every load picture update from this instance will use.
		/// </summary>
		public ATCTwoLineLoadWithTBTileMapper(ATC6500LayoutType layoutType)
		{
			// Stores the layout type unchanged.
			this.layoutType = layoutType;
		}

		/// <summary>
		/// Creates updates for the breakers.
		/// </summary>
		/// <param name="loadTile">The load tile for which the updates are created.</param>
		/// <returns>The breaker updates.</returns>
		public IATCOnlineChannelUpdate[] GetBreakerMappers(IATCUpdatableLoadTile loadTile)
		{
			// Returns three breaker control updates in the order BreakerControl1, BreakerControl2,
			// BreakerControlT. Each one gets a closed, a trip and a withdrawn channel. The lines
			// use Line1_ and Line2_ alarm channels, while BreakerControlT uses Status_TB1Closed
			// and the TB1 ErrorBit channels.
			return new IATCOnlineChannelUpdate[]
			{
				new ATCOnlineBreakerControlUpdate(loadTile.Display,
				loadTile.BreakerControl1,
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_BreakerClosed"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_TripAlarm"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_WithdrawnAlarm")),
				new ATCOnlineBreakerControlUpdate(loadTile.Display,
				loadTile.BreakerControl2,
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_BreakerClosed"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_TripAlarm"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_WithdrawnAlarm")),
				new ATCOnlineBreakerControlUpdate(loadTile.Display,
				loadTile.BreakerControlT,
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Status_TB1Closed"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_TB1ProtectionTrip"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("ErrorBit_TB1Withdrawn"))
			};
		}

		/// <summary>
		/// Creates the updates for the tile's two picture boxes, the transfer arrows and the load
		/// image.
		/// </summary>
		public IATCOnlineChannelUpdate[] GetPictureboxMappers(IATCUpdatableLoadTile loadTile)
		{
			// The arrow update watches LoadTransfer21 and LoadTransfer12 with the tile's arrow
			// image enumerator. The load update combines layoutType with seven channels. These are
			// voltage ok per line, values in limits per line, breaker closed per line, and
			// Status_TB1Closed. Names such as "Line1_Voltage ok" are matched exactly as written,
			// including the space.
			return new IATCOnlineChannelUpdate[]
			{
				new ATCOnlineTransferBoxUpdate(loadTile.Display,
				loadTile.PictureBoxArrows,
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("DisplayMessageStatus_LoadTransfer21"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("DisplayMessageStatus_LoadTransfer12"),
				loadTile.GetImageEnumeratorForPictureBoxArrows()),
				new ATCOnlinePictureBoxWithTBUpdate(
				loadTile.Display,
				loadTile.PictureBoxLoad,
				loadTile.GetImageEnumeratorForPictureBoxLoad(),
				layoutType,
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_Voltage ok"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_Voltage ok"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_LineValuesIntoLimits"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_LineValuesIntoLimits"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line1_BreakerClosed"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Line2_BreakerClosed"),
				loadTile.Device.ParameterSetChannels.Get<ICompoundElement>("Status_TB1Closed"))
			};
		}
	}
}
