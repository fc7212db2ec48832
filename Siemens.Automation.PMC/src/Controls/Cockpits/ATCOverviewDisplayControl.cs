/*
 * Shows one ATC device as a panel of tiles and adds a toolbar of command buttons to the workbench.
 * ShowItem binds the device and starts a one-time initialization. During it, the designer's
 * close-state, alarm and load tiles are hidden and replaced by instances from a device-specific
 * factory, and then every tile and the button handler is initialized and checked in. Online-status
 * events push a shared offline flag to all tiles and rebuild the load tile when the device comes
 * back online. GetCheckedInChannels collects the channels of checked-in tiles, and
 * GetScreenAsBitmap renders the visible tiles into an image. SetPosition sizes and centers the
 * panel after initialization, on culture change and on resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
	
	
	/// <summary>
	/// Until ShowItem runs, only the designer layout exists; the device, the factory and the
	/// device-specific tiles are created from ShowItem onward.
	/// </summary>
	public class ATCOverviewDisplayControl : Siemens.Automation.PMC.Controls.Cockpits.DisplayControl
	{
		
		
		/// <summary>
		/// Extra width in pixels that SetPosition adds beyond the right edge of the farthest child
		/// in the panel.
		/// </summary>
		private const int XPADDING = 27;
		
		/// <summary>
		/// Set from the shown item in ShowItem; it is the same object as m_AtcDevice, typed as a
		/// Device.
		/// </summary>
		private Siemens.Automation.PMC.Business.Devices.Device m_Device;
		
		/// <summary>
		/// Created once in InitIfNeeded from the device; it supplies the tiles, the button handler
		/// and the update mappers, and a new load tile each time RefreshLoadTile rebuilds it.
		/// </summary>
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories.IATCDeviceSpecificFactory m_DeviceSpecificFactory;
		
		/// <summary>
		/// Null until SetDeviceSpecificAlarmTile puts the factory tile in place of the placeholder.
		/// </summary>
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.IATCAlarmTile m_AlarmTile;
		
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.IATCLineCloseStateTile m_LineCloseStateTile1;
		
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.IATCLineCloseStateTile m_LineCloseStateTile2;
		
		/// <summary>
		/// Comes from the factory; both InitButtonHandler and InitChannels call its Initialize, and
		/// its button states are updated after refreshes, channel collection and online changes.
		/// </summary>
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.IATCButtonHandler m_ButtonHandler;
		
		/// <summary>
		/// Replaced by a new factory tile whenever the device goes online, so the breaker
		/// properties always read the current tile.
		/// </summary>
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.IATCUpdatableLoadTile m_LoadTile;
		
		/// <summary>
		/// Set at the end of InitIfNeeded; while it is false, RefreshData repeats the handler and
		/// channel setup.
		/// </summary>
		private bool m_IsInitialized;
		
		/// <summary>
		/// A non-null value shows that ShowItem has run; Close and Dispose test it before they
		/// unsubscribe and check out.
		/// </summary>
		private Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus.IATCDevice m_AtcDevice;
		
		private System.ComponentModel.IContainer components;
		
		private DevExpress.XtraBars.BarManager barManager;
		
		private DevExpress.XtraBars.Bar barRight;
		
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemT;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemA;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemM;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemR;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemOnOff1;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemOnOff2;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemOnOffTB1;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemLK;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemULK;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemStart1;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemStop1;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemStart2;
		
		private DevExpress.XtraBars.BarButtonItem barButtonItemStop2;
		
		private System.Windows.Forms.Panel containerPanel;
		
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
		
		private System.Windows.Forms.PictureBox pictureBox2;
		
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCSupplyTile atcSupplyTile;
		
		/// <summary>
		/// The two line tiles and the supply tile stay in use for the control's whole life; they
		/// are initialized and checked in directly, not swapped.
		/// </summary>
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineTileWithHeader atcLineTileWithHeader1;
		
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineTileWithHeader atcLineTileWithHeader2;
		
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineCloseStateTile atcLineCloseStateTile2;
		
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineCloseStateTile atcLineCloseStateTile1;
		
		/// <summary>
		/// Only marks where the alarm tile goes; once swapped, this field is null and later code
		/// has to use m_AlarmTile.
		/// </summary>
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.AlarmTilePlaceHolder alarmTilePlaceHolder1;
		
		/// <summary>
		/// Only supplies the position for m_LoadTile; null after SetDeviceSpecificLoadTile.
		/// </summary>
		private Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.ATCTwoLineLoadTile atcTwoLineLoadTile;
		
		/// <summary>
		/// Reads the status shown by the current load tile, so the load tile must already exist,
		/// which is only true after InitIfNeeded.
		/// </summary>
		public bool IsBreaker1Closed
		{
			get
			{
				// Checks the closed bit as a flag, so other status bits set alongside it do not
				// matter.
				return (this.m_LoadTile.BreakerControl1.DisplayStatus & Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.CBStatus.StatusClosed) == Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.CBStatus.StatusClosed;
			}
		}
		
		/// <summary>
		/// Same flag test, applied to the second line's breaker.
		/// </summary>
		public bool IsBreaker2Closed
		{
			get
			{
				return (this.m_LoadTile.BreakerControl2.DisplayStatus & Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.CBStatus.StatusClosed) == Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.CBStatus.StatusClosed;
			}
		}
		
		public bool IsTieBreaker1Closed
		{
			get
			{
				// Not every load tile has a tie breaker; when there is none, this reports open.
				Siemens.Automation.PMC.Controls.Cockpits.BreakerControl breakerControlT = this.m_LoadTile.BreakerControlT;
				return !(breakerControlT == null) && (breakerControlT.DisplayStatus & Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.CBStatus.StatusClosed) == Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.CBStatus.StatusClosed;
			}
		}
		
		/// <summary>
		/// The public button properties expose the toolbar items; InitButtonHandler passes this
		/// control to the handler.
		/// </summary>
		public DevExpress.XtraBars.BarButtonItem BarButtonOnOffLine1
		{
			get
			{
				return this.barButtonItemOnOff1;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonOnOffLine2
		{
			get
			{
				return this.barButtonItemOnOff2;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonOnOffTB1
		{
			get
			{
				return this.barButtonItemOnOffTB1;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonModeAuto
		{
			get
			{
				return this.barButtonItemA;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonModeManual
		{
			get
			{
				return this.barButtonItemM;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonModeTest
		{
			get
			{
				return this.barButtonItemT;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonModeReset
		{
			get
			{
				return this.barButtonItemR;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonLockKeypad
		{
			get
			{
				return this.barButtonItemLK;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonUnlockKeypad
		{
			get
			{
				return this.barButtonItemULK;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonStartGenLine1
		{
			get
			{
				return this.barButtonItemStart1;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonStopGenLine1
		{
			get
			{
				return this.barButtonItemStop1;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonStartGenLine2
		{
			get
			{
				return this.barButtonItemStart2;
			}
		}
		
		public DevExpress.XtraBars.BarButtonItem BarButtonStopGenLine2
		{
			get
			{
				return this.barButtonItemStop2;
			}
		}
		
		/// <summary>
		/// Builds only the designer layout; no device is bound until ShowItem.
		/// </summary>
		public ATCOverviewDisplayControl()
		{
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Passes the display and configuration mode to the base; like the other constructor, it
		/// builds only the designer layout.
		/// </summary>
		public ATCOverviewDisplayControl(Siemens.Automation.PMC.Business.Properties.Display display, bool configurationMode) : 
				base(display, configurationMode)
		{
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Replaces any earlier handler with a new one from the factory and binds it to this
		/// control and the device, so the factory must already exist.
		/// </summary>
		private void InitButtonHandler()
		{
			this.m_ButtonHandler = this.m_DeviceSpecificFactory.GetButtonHandler();
			this.m_ButtonHandler.Initialize(this, this.m_Device);
		}
		
		public override void ChangeCulture(System.Globalization.CultureInfo culture)
		{
			base.ChangeCulture(culture);
			// Re-applies localized resources for the new culture after the base has updated its
			// own.
			new ApplyResources(this).Do(culture);
			// Localized resources can change the tile sizes, so the layout is recomputed.
			this.SetPosition();
		}
		
		/// <summary>
		/// If initialization has not happened yet, the button handler and the channels are set up
		/// here instead. Before anything is checked in again, everything already checked in is
		/// checked out.
		/// </summary>
		public override void RefreshData()
		{
			base.RefreshData();
			// Captions are refreshed on every call, not only while initialization is still
			// pending.
			this.RefreshDigitalDisplaysCaption();
			if (!this.m_IsInitialized)
			{
				this.InitButtonHandler();
				this.RemoveChannels();
				this.InitChannels();
			}
			// Runs on every refresh, whether initialization is done or not.
			this.m_ButtonHandler.UpdateButtonStates();
		}
		
		public override void ShowItem(Siemens.Automation.PMC.Business.ProjectItem item)
		{
			// The toolbar is added before the device is bound; Dispose removes it again only if a
			// device was bound.
			this.Workbench.AddToRightToolbar(this.barRight);
			// The item must be a Device that also implements IATCDevice; both casts throw
			// otherwise.
			this.m_Device = (Siemens.Automation.PMC.Business.Devices.Device)item;
			// Boiler plates are created here and released in Dispose.
			this.m_Device.InitializeBoilerPlates();
			this.m_AtcDevice = (Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus.IATCDevice)this.m_Device;
			this.RefreshDigitalDisplaysCaption();
            // Button states, channels and layout all depend on the device, so initialization waits
            // until it is known.
            InitIfNeeded();
        }
		
		/// <summary>
		/// Unsubscribes from the online-status event, then disposes through base.Dispose before the
		/// base Close runs.
		/// </summary>
		public override void Close()
		{
			if (this.m_AtcDevice != null)
			{
				this.m_AtcDevice.OnlineStatus.IsOnlineChanged -= new System.EventHandler(this.OnOnlineStatusIsOnlineChanged);
			}
			base.Dispose();
			base.Close();
		}
		
		/// <summary>
		/// The device is set only by ShowItem (the workbench is given before it), so cleanup of
		/// channels, toolbar and boiler plates runs only once a device was shown.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The unsubscribe runs even when disposing is false, while channel, boiler-plate and
			// toolbar cleanup run only for explicit disposal.
			if (this.m_AtcDevice != null)
			{
				this.m_AtcDevice.OnlineStatus.IsOnlineChanged -= new System.EventHandler(this.OnOnlineStatusIsOnlineChanged);
			}
			if (disposing)
			{
				if (this.m_AtcDevice != null)
				{
					this.RemoveChannels();
					this.m_Device.DisposeBoilerPlates();
					this.Workbench.RemoveFromRightToolbar(this.barRight);
				}
				Siemens.Automation.PMC.Utils.Disposer.Dispose(this.components);
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Collects the channels only from tiles that are currently checked in, followed by those
		/// of the button handler. A null result from the handler is skipped.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Siemens.Automation.PMC.Runtime.IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
		{
			// No keep-alive channel is ever placed first in this list.
			firstIsKeepAliveChannel = false;
			// 128 is only the starting capacity; the list grows if more channels are added.
			System.Collections.Generic.List<Siemens.Automation.PMC.Runtime.IRuntimeInfo> checkedInChannels = new System.Collections.Generic.List<Siemens.Automation.PMC.Runtime.IRuntimeInfo>(128);
			this.AddChannelsOfTileIfCheckedIn(checkedInChannels, this.atcLineTileWithHeader1);
			this.AddChannelsOfTileIfCheckedIn(checkedInChannels, this.m_LineCloseStateTile1);
			this.AddChannelsOfTileIfCheckedIn(checkedInChannels, this.atcLineTileWithHeader2);
			this.AddChannelsOfTileIfCheckedIn(checkedInChannels, this.m_LineCloseStateTile2);
			this.AddChannelsOfTileIfCheckedIn(checkedInChannels, this.atcSupplyTile);
			this.AddChannelsOfTileIfCheckedIn(checkedInChannels, this.m_LoadTile);
			this.AddChannelsOfTileIfCheckedIn(checkedInChannels, this.m_AlarmTile);
			IEnumerable<IRuntimeInfo> channels = this.m_ButtonHandler.GetChannels();
			if (channels != null)
			{
				checkedInChannels.AddRange(channels);
			}
			// Button states are refreshed every time the channel list is built.
			this.m_ButtonHandler.UpdateButtonStates();
			return checkedInChannels;
		}
		
		/// <summary>
		/// Adds nothing for a checked-out tile; a checked-in tile must return a non-null sequence,
		/// because List.AddRange throws on null.
		/// </summary>
		private void AddChannelsOfTileIfCheckedIn(System.Collections.Generic.List<Siemens.Automation.PMC.Runtime.IRuntimeInfo> checkedInChannels, Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.IATCPollableTile tile)
		{
			if (tile.IsCheckedIn)
			{
				checkedInChannels.AddRange(tile.GetChannels());
			}
		}
		
		/// <summary>
		/// Runs only once. It subscribes to the online-status event, swaps the designer tiles for
		/// device-specific ones, and checks in all channels. The flag is set last, so an exception
		/// midway lets the next call try again.
		/// </summary>
		private void InitIfNeeded()
		{
			if (!this.m_IsInitialized)
			{
				// Close and Dispose unsubscribe this handler, so it has to be attached here
				// exactly once.
				this.m_AtcDevice.OnlineStatus.IsOnlineChanged += new System.EventHandler(this.OnOnlineStatusIsOnlineChanged);
				// Kept if it already exists, so a retry after an exception reuses the same
				// factory.
				if (this.m_DeviceSpecificFactory == null)
				{
					this.m_DeviceSpecificFactory = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories.ATCDeviceSpecificFactoryFactory().GetDeviceSpecificFactory(this.m_Device);
				}
				// The device-specific tiles have to be in place before InitChannels, which
				// initializes and checks in m_LineCloseStateTile1/2, m_LoadTile and m_AlarmTile.
				this.SetDeviceSpecificLineCloseStateTile();
				this.SetDeviceSpecificAlarmTile();
				this.SetDeviceSpecificLoadTile();
				// InitChannels calls the handler's Initialize a second time before checking it in.
				this.InitButtonHandler();
				this.InitChannels();
				this.m_ButtonHandler.UpdateButtonStates();
                // Layout runs after the swaps so that the extent of the new tiles is included.
                SetPosition();
				// Forces a blocking collection of all generations once the tiles are built.
				System.GC.Collect(2, System.GCCollectionMode.Forced);
				this.m_IsInitialized = true;
			}
		}
		
		/// <summary>
		/// Wired up in InitializeComponent; re-centers the panel whenever the control width
		/// changes.
		/// </summary>
		private void ATCOverviewDisplayControl_Resize(object sender, System.EventArgs e)
		{
			this.SetPosition();
		}
		
		/// <summary>
		/// Every tile gets the same offline flag, and the load tile is rebuilt before the flag is
		/// set on it, so the new tile receives the flag too.
		/// </summary>
		private void OnOnlineStatusIsOnlineChanged(object sender, System.EventArgs e)
		{
			// The online state is inverted: an offline device makes every tile show forced offline
			// values.
			bool forceOfflineValue = !this.m_AtcDevice.OnlineStatus.IsOnline;
			this.atcLineTileWithHeader1.ForceOfflineValue = forceOfflineValue;
			this.m_LineCloseStateTile1.ForceOfflineValue = forceOfflineValue;
			this.atcLineTileWithHeader2.ForceOfflineValue = forceOfflineValue;
			this.m_LineCloseStateTile2.ForceOfflineValue = forceOfflineValue;
			this.RefreshLoadTile(forceOfflineValue);
			this.m_LoadTile.ForceOfflineValue = forceOfflineValue;
            atcSupplyTile.ForceOfflineValue = forceOfflineValue;
            this.m_AlarmTile.ForceOfflineValue = forceOfflineValue;
            // Button availability is recomputed after every online change.
            this.m_ButtonHandler.UpdateButtonStates();
		}
		
		/// <summary>
		/// When the device comes back online, the load tile is replaced by a new one from the
		/// factory at the same location, then initialized and checked in again. Nothing is done
		/// when going offline or before the load tile exists.
		/// </summary>
		private void RefreshLoadTile(bool forceOfflineValue)
		{
			if (!forceOfflineValue)
			{
				if (this.m_LoadTile != null)
				{
					Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.IATCUpdatableLoadTile loadTile = this.m_DeviceSpecificFactory.GetLoadTile();
					((System.Windows.Forms.Control)loadTile).Location = ((System.Windows.Forms.Control)this.m_LoadTile).Location;
					// The new tile is added before the old one is removed, and the old one is
					// checked out before the field is overwritten, so its channels are not left
					// checked in.
					this.containerPanel.Controls.Add((System.Windows.Forms.Control)loadTile);
					this.containerPanel.Controls.Remove((System.Windows.Forms.Control)this.m_LoadTile);
					if (this.m_LoadTile.IsCheckedIn)
					{
						this.m_LoadTile.CheckOut();
					}
					this.m_LoadTile = loadTile;
					// Uses the same two-line load tile mapper as InitChannels, so the new tile is
					// bound exactly like the first one.
					Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers.IATCChannelUpdateMapperProvider channelUpdateMapperProvider = this.m_DeviceSpecificFactory.GetChannelUpdateMapperProvider();
					this.m_LoadTile.Initialize(this, this.m_Device, channelUpdateMapperProvider.GeTwoLineLoadTileMapper());
					this.m_LoadTile.CheckIn();
				}
			}
		}
		
		public System.Drawing.Bitmap GetScreenAsBitmap()
		{
			// The alarm tile is replaced by a device-specific one during initialization, so before
			// that only the placeholder exists to measure the bottom edge from.
			Control control = this.m_AlarmTile as Control ?? this.alarmTilePlaceHolder1;
			Point topLeftCornerOfAllControls = new Point(this.atcLineTileWithHeader1.Location.X, this.atcLineTileWithHeader1.Location.Y);
			// Drawing of the panel is suspended around the z-order swaps below and resumed only
			// after they are undone.
			Graphic.SuspendDrawing(this.containerPanel);
			// Width and height are taken as absolute right and bottom edges, not as distances from
			// the top-left corner, so the bitmap also covers the area left of and above the first
			// line tile. Example: line tile at (20, 10), supply tile at X 600 with width 200,
			// alarm tile at Y 500 with height 120 gives an 800 by 620 bitmap.
			Rectangle bounds = new Rectangle(topLeftCornerOfAllControls.X, topLeftCornerOfAllControls.Y, this.atcSupplyTile.Location.X + this.atcSupplyTile.Width, control.Location.Y + control.Height);
			// The bitmap is not disposed here; the caller receives it and is responsible for it.
			Bitmap resultingBitmap = new Bitmap(bounds.Width, bounds.Height);
            // DrawToBitmap paints each child in collection order, so later children overwrite
            // earlier ones. Inverting the z-order makes the controls in front get drawn last and
            // appear on top in the picture; the second call below restores the order on screen.
            InvertZOrderOfControls(this.containerPanel);
            foreach (Control child in this.containerPanel.Controls)
			{
				// Hidden children, such as the swapped-out designer tiles that stay in the panel,
				// are skipped.
				if (child.Visible)
				{
					// Child positions are shifted by the top-left corner so the first line tile
					// lands at the bitmap origin.
					child.DrawToBitmap(resultingBitmap, new System.Drawing.Rectangle(child.Location.X - topLeftCornerOfAllControls.X, child.Location.Y - topLeftCornerOfAllControls.Y, child.Width, child.Height));
				}
			}
            InvertZOrderOfControls(this.containerPanel);
            Graphic.ResumeDrawing(this.containerPanel);
			return resultingBitmap;
		}
		
		/// <summary>
		/// Reverses the child order of every container recursively. Calling it twice restores the
		/// original order, which GetScreenAsBitmap relies on. A control without children returns at
		/// once.
		/// </summary>
		private static void InvertZOrderOfControls(Control ctrlParent)
		{
			if (ctrlParent.Controls.Count != 0)
			{
				List<Control> orderedChildren = new List<Control>();
				// Working copy of the children that the loop below empties one control at a time.
				List<Control> children = ctrlParent.Controls.Cast<Control>().ToList<Control>();
				// Selection sort by child index, so orderedChildren runs from index 0 upward; the
				// cost grows with the square of the child count.
				while (children.Count > 0)
				{
					Control controlWithMinZOrder = ATCOverviewDisplayControl.FindControlWithMinZOrder(ctrlParent, children);
					orderedChildren.Add(controlWithMinZOrder);
					children.Remove(controlWithMinZOrder);
				}
				// Only the first half of the indices is walked and each step swaps a pair, so
				// every control moves exactly once. With an odd count the middle control stays
				// where it is.
				for (int i = 0; i < orderedChildren.Count / 2; i++)
				{
					// Example: children A, B, C, D at indices 0 to 3 are swapped as A with D and
					// then B with C, which gives D, C, B, A.
					Control control = orderedChildren[i];
					Control mirrorControl = orderedChildren[orderedChildren.Count - 1 - i];
					int childIndex = ctrlParent.Controls.GetChildIndex(control);
					int mirrorChildIndex = ctrlParent.Controls.GetChildIndex(mirrorControl);
					// Both indices are read before either move. SetChildIndex shifts the controls
					// in between, so moving A from 0 to 3 turns A, B, C, D into B, C, D, A; the
					// second call then moves D to the freed index 0, giving D, B, C, A.
					ctrlParent.Controls.SetChildIndex(control, mirrorChildIndex);
					ctrlParent.Controls.SetChildIndex(mirrorControl, childIndex);
				}
				// The recursion also reverses the children inside each tile, so nested controls
				// are drawn in the matching order.
				foreach (Control child in ctrlParent.Controls)
				{
					ATCOverviewDisplayControl.InvertZOrderOfControls(child);
				}
			}
		}
		
		/// <summary>
		/// Returns the child from the list with the lowest index in the parent's Controls
		/// collection, that is, the one drawn frontmost. Returns null when the list is empty.
		/// </summary>
		private static Control FindControlWithMinZOrder(Control ctrlParent, List<Control> children)
		{
            if (children.Count == 0)
            {
                return null;
            }
			Control frontmost = children[0];
			foreach (Control child in children)
			{
				// Compares live child indices in the parent, so the result reflects the current
				// order and not the list order.
				if (ctrlParent.Controls.GetChildIndex(child) < ctrlParent.Controls.GetChildIndex(frontmost))
				{
					frontmost = child;
				}
			}
			return frontmost;
		}
		
		/// <summary>
		/// Refreshes captions on the two designer line tiles and the supply tile only; the
		/// device-specific tiles are not touched.
		/// </summary>
		private void RefreshDigitalDisplaysCaption()
		{
			this.atcLineTileWithHeader1.RefreshDigitalDisplayUnitCaptions();
			this.atcLineTileWithHeader2.RefreshDigitalDisplayUnitCaptions();
			this.atcSupplyTile.RefreshDigitalDisplayCaption();
		}
		
		/// <summary>
		/// Hides the designer placeholder and puts the factory's alarm tile at its location. The
		/// field is then set to null so that a second call does nothing.
		/// </summary>
		private void SetDeviceSpecificAlarmTile()
		{
			if (this.alarmTilePlaceHolder1 != null)
			{
				this.alarmTilePlaceHolder1.Visible = false;
				// The factory tile is added to the panel first and then moved to the placeholder's
				// location.
				this.m_AlarmTile = this.m_DeviceSpecificFactory.GetAlarmTile();
				Control control = (Control)this.m_AlarmTile;
				this.containerPanel.Controls.Add(control);
				control.Location = this.alarmTilePlaceHolder1.Location;
				this.alarmTilePlaceHolder1 = null;
			}
		}
		
		/// <summary>
		/// Same swap for the load tile. The designer tile stays hidden in the panel and no longer
		/// takes part in any updates.
		/// </summary>
		private void SetDeviceSpecificLoadTile()
		{
			if (this.atcTwoLineLoadTile != null)
			{
				this.m_LoadTile = this.m_DeviceSpecificFactory.GetLoadTile();
				this.atcTwoLineLoadTile.Visible = false;
				Control control = (Control)this.m_LoadTile;
				this.containerPanel.Controls.Add(control);
				control.Location = this.atcTwoLineLoadTile.Location;
				this.atcTwoLineLoadTile = null;
			}
		}
		
		/// <summary>
		/// Both line close-state tiles get their own factory instance, so the two lines never share
		/// one tile.
		/// </summary>
		private void SetDeviceSpecificLineCloseStateTile()
		{
			if (this.atcLineCloseStateTile1 != null)
			{
				this.atcLineCloseStateTile1.Visible = false;
				this.m_LineCloseStateTile1 = this.m_DeviceSpecificFactory.GetLineCloseStateTile();
				Control control = (Control)this.m_LineCloseStateTile1;
				this.containerPanel.Controls.Add(control);
				control.Location = this.atcLineCloseStateTile1.Location;
				this.atcLineCloseStateTile1 = null;
			}
			if (this.atcLineCloseStateTile2 != null)
			{
				this.atcLineCloseStateTile2.Visible = false;
				this.m_LineCloseStateTile2 = this.m_DeviceSpecificFactory.GetLineCloseStateTile();
				Control control2 = (Control)this.m_LineCloseStateTile2;
				this.containerPanel.Controls.Add(control2);
				control2.Location = this.atcLineCloseStateTile2.Location;
				this.atcLineCloseStateTile2 = null;
			}
		}
		
		private void InitChannels()
		{
			// One mapper provider serves all tiles, and each tile gets its own kind of mapper from
			// it.
			Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers.IATCChannelUpdateMapperProvider channelUpdateMapperProvider = this.m_DeviceSpecificFactory.GetChannelUpdateMapperProvider();
            // The online status is checked in ahead of every tile, and RemoveChannels checks it
            // out first as well.
            this.m_AtcDevice.OnlineStatus.CheckIn();
            // Line 1 gets the right generator terminal when the device tags contain "G_G" or
            // "G_U". Line 2 below uses "G_G" or "U_G".
            bool hasRightGeneratorTerminal = this.m_Device.Tags.Contains("G_G") || this.m_Device.Tags.Contains("G_U");
			this.atcLineTileWithHeader1.Initialize(this, this.m_Device, channelUpdateMapperProvider.GetLineTileMapper(), 1, hasRightGeneratorTerminal);
			this.atcLineTileWithHeader1.CheckIn();
			// The shared tile types are told their line number, 1 or 2, so that each one maps only
			// its own line's values.
			this.m_LineCloseStateTile1.Initialize(this, this.m_Device, channelUpdateMapperProvider.GetLineCloseStateTileMapper(), 1);
			this.m_LineCloseStateTile1.CheckIn();
			bool hasRightGeneratorTerminal2 = this.m_Device.Tags.Contains("G_G") || this.m_Device.Tags.Contains("U_G");
			this.atcLineTileWithHeader2.Initialize(this, this.m_Device, channelUpdateMapperProvider.GetLineTileMapper(), 2, hasRightGeneratorTerminal2);
			this.atcLineTileWithHeader2.CheckIn();
			this.m_LineCloseStateTile2.Initialize(this, this.m_Device, channelUpdateMapperProvider.GetLineCloseStateTileMapper(), 2);
			this.m_LineCloseStateTile2.CheckIn();
			this.atcSupplyTile.Initialize(this, this.m_Device, channelUpdateMapperProvider.GetSupplyTileMapper());
			this.atcSupplyTile.CheckIn();
			this.m_LoadTile.Initialize(this, this.m_Device, channelUpdateMapperProvider.GeTwoLineLoadTileMapper());
			this.m_LoadTile.CheckIn();
			this.m_AlarmTile.Initialize(this, this.m_Device, channelUpdateMapperProvider.GetAlarmTileMapper());
			this.m_AlarmTile.CheckIn();
			// The handler was already initialized by InitButtonHandler; here it is initialized
			// again and then checked in.
			this.m_ButtonHandler.Initialize(this, this.m_Device);
			this.m_ButtonHandler.CheckIn();
		}
		
		/// <summary>
		/// Checks out in the same order that InitChannels checks in, and needs every
		/// device-specific tile to exist already.
		/// </summary>
		private void RemoveChannels()
		{
            m_AtcDevice.OnlineStatus.CheckOut();
            this.atcLineTileWithHeader1.CheckOut();
			this.m_LineCloseStateTile1.CheckOut();
			this.atcLineTileWithHeader2.CheckOut();
			this.m_LineCloseStateTile2.CheckOut();
			this.atcSupplyTile.CheckOut();
			this.m_LoadTile.CheckOut();
			this.m_AlarmTile.CheckOut();
			this.m_ButtonHandler.CheckOut();
		}

        /// <summary>
        /// The panel is sized to the right and bottom edges of its farthest child, plus XPADDING on
        /// the width, and centered when the control is wider. Example: children ending at X 900,
        /// panel width 927; control width 1127 gives X = 1 + 100 = 101. Otherwise the panel is
        /// placed at X 1 and the scrollable parent provides scrolling.
        /// </summary>
        private void SetPosition()
        {
            // Hidden designer tiles still count toward the extent, because the loop does not look
            // at Visible.
            int xMax = 0, yMax = 0;
            foreach (Control control in containerPanel.Controls)
            {
                int neededX = control.Location.X + control.Width;
                if (neededX > xMax)
                {
                    xMax = neededX;
                }
                int neededY = control.Location.Y + control.Height;
                if (neededY > yMax)
                {
                    yMax = neededY;
                }
            }
            // Padding is added to the width only; the height ends exactly at the lowest child's
            // bottom edge.
            containerPanel.Width = xMax + XPADDING;
            containerPanel.Height = yMax;
            if (Width > containerPanel.Width)
            {
                containerPanel.Location = new Point(1 + (Width - containerPanel.Width) / 2, containerPanel.Location.Y);
            }
            else
            {
                containerPanel.Location = new Point(1, containerPanel.Location.Y);
            }
        }

        /// <summary>
        /// Builds the toolbar with its thirteen buttons, places the designer tiles in
        /// containerPanel inside the scrollable control, and wires the Resize handler; sizes,
        /// positions and texts come from the resource file.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ATCOverviewDisplayControl));
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barRight = new DevExpress.XtraBars.Bar();
            this.barButtonItemStart1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStop1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStart2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStop2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLK = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemULK = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOnOff1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOnOff2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOnOffTB1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemM = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemR = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemT = new DevExpress.XtraBars.BarButtonItem();
            this.containerPanel = new System.Windows.Forms.Panel();
            this.atcTwoLineLoadTile = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.ATCTwoLineLoadTile();
            this.alarmTilePlaceHolder1 = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.AlarmTilePlaceHolder();
            this.atcLineCloseStateTile2 = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineCloseStateTile();
            this.atcLineCloseStateTile1 = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineCloseStateTile();
            this.atcLineTileWithHeader2 = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineTileWithHeader();
            this.atcSupplyTile = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCSupplyTile();
            this.atcLineTileWithHeader1 = new Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.ATCLineTileWithHeader();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.containerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barRight});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemT,
            this.barButtonItemA,
            this.barButtonItemM,
            this.barButtonItemR,
            this.barButtonItemOnOff1,
            this.barButtonItemOnOff2,
            this.barButtonItemOnOffTB1,
            this.barButtonItemLK,
            this.barButtonItemULK,
            this.barButtonItemStart1,
            this.barButtonItemStop1,
            this.barButtonItemStart2,
            this.barButtonItemStop2});
            this.barManager.MaxItemId = 14;
            // 
            // barRight
            // 
            this.barRight.BarName = "Tools";
            this.barRight.DockCol = 0;
            this.barRight.DockRow = 0;
            this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barRight.FloatLocation = new System.Drawing.Point(2013, 148);
            this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStart1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStop1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStart2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStop2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLK, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemULK),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOnOff1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOnOff2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOnOffTB1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemA, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemM),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemR),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemT)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableClose = true;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.DrawDragBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barRight, "barRight");
            // 
            // barButtonItemStart1
            // 
            this.barButtonItemStart1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemStart1, "barButtonItemStart1");
            this.barButtonItemStart1.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemStart1.Glyph")));
            this.barButtonItemStart1.Id = 12;
            this.barButtonItemStart1.Name = "barButtonItemStart1";
            // 
            // barButtonItemStop1
            // 
            this.barButtonItemStop1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemStop1, "barButtonItemStop1");
            this.barButtonItemStop1.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemStop1.Glyph")));
            this.barButtonItemStop1.Id = 11;
            this.barButtonItemStop1.Name = "barButtonItemStop1";
            // 
            // barButtonItemStart2
            // 
            this.barButtonItemStart2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemStart2, "barButtonItemStart2");
            this.barButtonItemStart2.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemStart2.Glyph")));
            this.barButtonItemStart2.Id = 13;
            this.barButtonItemStart2.Name = "barButtonItemStart2";
            // 
            // barButtonItemStop2
            // 
            this.barButtonItemStop2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemStop2, "barButtonItemStop2");
            this.barButtonItemStop2.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemStop2.Glyph")));
            this.barButtonItemStop2.Id = 10;
            this.barButtonItemStop2.Name = "barButtonItemStop2";
            // 
            // barButtonItemLK
            // 
            this.barButtonItemLK.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemLK, "barButtonItemLK");
            this.barButtonItemLK.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemLK.Glyph")));
            this.barButtonItemLK.Id = 7;
            this.barButtonItemLK.Name = "barButtonItemLK";
            // 
            // barButtonItemULK
            // 
            this.barButtonItemULK.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemULK, "barButtonItemULK");
            this.barButtonItemULK.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemULK.Glyph")));
            this.barButtonItemULK.Id = 9;
            this.barButtonItemULK.Name = "barButtonItemULK";
            // 
            // barButtonItemOnOff1
            // 
            this.barButtonItemOnOff1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemOnOff1, "barButtonItemOnOff1");
            this.barButtonItemOnOff1.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemOnOff1.Glyph")));
            this.barButtonItemOnOff1.Id = 5;
            this.barButtonItemOnOff1.Name = "barButtonItemOnOff1";
            // 
            // barButtonItemOnOff2
            // 
            this.barButtonItemOnOff2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemOnOff2, "barButtonItemOnOff2");
            this.barButtonItemOnOff2.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemOnOff2.Glyph")));
            this.barButtonItemOnOff2.Id = 6;
            this.barButtonItemOnOff2.Name = "barButtonItemOnOff2";
            // 
            // barButtonItemOnOffTB1
            // 
            this.barButtonItemOnOffTB1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemOnOffTB1, "barButtonItemOnOffTB1");
            this.barButtonItemOnOffTB1.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemOnOffTB1.Glyph")));
            this.barButtonItemOnOffTB1.Id = 13;
            this.barButtonItemOnOffTB1.Name = "barButtonItemOnOffTB1";
            // 
            // barButtonItemA
            // 
            this.barButtonItemA.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemA.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemA, "barButtonItemA");
            this.barButtonItemA.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemA.Glyph")));
            this.barButtonItemA.Id = 1;
            this.barButtonItemA.Name = "barButtonItemA";
            // 
            // barButtonItemM
            // 
            this.barButtonItemM.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemM.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemM, "barButtonItemM");
            this.barButtonItemM.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemM.Glyph")));
            this.barButtonItemM.Id = 2;
            this.barButtonItemM.Name = "barButtonItemM";
            // 
            // barButtonItemR
            // 
            this.barButtonItemR.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemR.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemR, "barButtonItemR");
            this.barButtonItemR.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemR.Glyph")));
            this.barButtonItemR.Id = 3;
            this.barButtonItemR.Name = "barButtonItemR";
            // 
            // barButtonItemT
            // 
            this.barButtonItemT.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemT.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemT, "barButtonItemT");
            this.barButtonItemT.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemT.Glyph")));
            this.barButtonItemT.Id = 0;
            this.barButtonItemT.Name = "barButtonItemT";
            // 
            // containerPanel
            // 
            this.containerPanel.BackColor = System.Drawing.Color.White;
            this.containerPanel.Controls.Add(this.atcTwoLineLoadTile);
            this.containerPanel.Controls.Add(this.alarmTilePlaceHolder1);
            this.containerPanel.Controls.Add(this.atcLineCloseStateTile2);
            this.containerPanel.Controls.Add(this.atcLineCloseStateTile1);
            this.containerPanel.Controls.Add(this.atcLineTileWithHeader2);
            this.containerPanel.Controls.Add(this.atcSupplyTile);
            this.containerPanel.Controls.Add(this.atcLineTileWithHeader1);
            this.containerPanel.Controls.Add(this.pictureBox2);
            resources.ApplyResources(this.containerPanel, "containerPanel");
            this.containerPanel.Name = "containerPanel";
            // 
            // atcTwoLineLoadTile
            // 
            this.atcTwoLineLoadTile.BackColor = System.Drawing.Color.Transparent;
            this.atcTwoLineLoadTile.ForceOfflineValue = false;
            resources.ApplyResources(this.atcTwoLineLoadTile, "atcTwoLineLoadTile");
            this.atcTwoLineLoadTile.Name = "atcTwoLineLoadTile";
            // 
            // alarmTilePlaceHolder1
            // 
            resources.ApplyResources(this.alarmTilePlaceHolder1, "alarmTilePlaceHolder1");
            this.alarmTilePlaceHolder1.Name = "alarmTilePlaceHolder1";
            // 
            // atcLineCloseStateTile2
            // 
            resources.ApplyResources(this.atcLineCloseStateTile2, "atcLineCloseStateTile2");
            this.atcLineCloseStateTile2.Name = "atcLineCloseStateTile2";
            // 
            // atcLineCloseStateTile1
            // 
            resources.ApplyResources(this.atcLineCloseStateTile1, "atcLineCloseStateTile1");
            this.atcLineCloseStateTile1.Name = "atcLineCloseStateTile1";
            // 
            // atcLineTileWithHeader2
            // 
            this.atcLineTileWithHeader2.BackColor = System.Drawing.Color.Transparent;
            this.atcLineTileWithHeader2.ForceOfflineValue = false;
            resources.ApplyResources(this.atcLineTileWithHeader2, "atcLineTileWithHeader2");
            this.atcLineTileWithHeader2.Name = "atcLineTileWithHeader2";
            // 
            // atcSupplyTile
            // 
            this.atcSupplyTile.ForceOfflineValue = false;
            resources.ApplyResources(this.atcSupplyTile, "atcSupplyTile");
            this.atcSupplyTile.Name = "atcSupplyTile";
            // 
            // atcLineTileWithHeader1
            // 
            this.atcLineTileWithHeader1.BackColor = System.Drawing.Color.Transparent;
            this.atcLineTileWithHeader1.ForceOfflineValue = false;
            resources.ApplyResources(this.atcLineTileWithHeader1, "atcLineTileWithHeader1");
            this.atcLineTileWithHeader1.Name = "atcLineTileWithHeader1";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.AlwaysScrollActiveControlIntoView = false;
            this.xtraScrollableControl1.Controls.Add(this.containerPanel);
            resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            // 
            // ATCOverviewDisplayControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FrameWidth = 0;
            this.Name = "ATCOverviewDisplayControl";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.ATCOverviewDisplayControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.containerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
