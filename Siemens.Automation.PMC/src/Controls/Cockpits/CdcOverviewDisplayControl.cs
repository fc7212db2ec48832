/*
 * Shows the breakers that one CDC concentrator reports as cards in a DevExpress layout view, and
 * lets the user sort them, edit a breaker's bus address, ping a breaker, and create or upload
 * project devices for the selected ones. ShowItem must run first: it stores the concentrator,
 * restores the saved sort choice and calls InitObjects. InitObjects rebuilds the device mappings,
 * the overview data and the poller under m_Lock. Poll results then arrive through DataChanged and
 * refill the grid in the order held by m_OrderFieldsQueue. Runtime start and stop events rebuild
 * the same objects. Dispose and runtime stop save the sort choice and per-card state in the
 * cockpit property bag, and the first caption-image callback after rebinding puts them back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout.Events;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS.Action;
using Siemens.Automation.PMC.Business.Devices.CDC;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using DevExpress.XtraGrid.Views.Layout;
using Siemens.Automation.PMC.Controls.Utils;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using Device = Siemens.Automation.PMC.Business.Devices.Device;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
	public partial class CdcOverviewDisplayControl : DisplayControl
	{
		/// <summary>
		/// Keeps the selected sort order across instances of this control, shared by type in the
		/// cockpit property bag.
		/// </summary>
		private class MementoTypeData
		{
			/// <summary>
			/// Position of the selected sort entry in the combo box's item list, as returned by
			/// IndexOf.
			/// </summary>
			private readonly int m_SortByDisplayIndex;

			/// <summary>
			/// Built in Dispose, so it records the sort entry that was selected when the control
			/// closed.
			/// </summary>
			public MementoTypeData(CdcOverviewDisplayControl control)
			{
				// The index, not the text, is stored so the choice survives a change of culture,
				// which changes the localized item texts.
				m_SortByDisplayIndex = control.repositoryItemComboBoxSortBy.Items.IndexOf(control.barEditItemOrderBy.EditValue);
			}

			/// <summary>
			/// Setting EditValue raises EditValueChanged, which re-enqueues the chosen sort fields
			/// as a side effect.
			/// </summary>
			public void Restore(CdcOverviewDisplayControl control)
			{
				control.barEditItemOrderBy.EditValue = control.repositoryItemComboBoxSortBy.Items[m_SortByDisplayIndex];
			}
		}

		/// <summary>
		/// Keeps per card whether it was collapsed or selected, keyed per concentrator, so the view
		/// can be restored after reopening or after runtime restarts.
		/// </summary>
		private class MementoInstanceData
		{
			/// <summary>
			/// Card state keyed by the string from GetId; left null when the view had no rows at
			/// capture time.
			/// </summary>
			private readonly Dictionary<string, BreakerMemento> m_Data;

			/// <summary>
			/// Walks the rows by visible index and records the collapsed and selected flags of each
			/// breaker card.
			/// </summary>
			public MementoInstanceData(CdcOverviewDisplayControl control)
			{
				int rowCount = control.layoutViewBreaker.RowCount;

				if(rowCount == 0)
				{
					// With no rows the dictionary stays null; callers store a memento only when
					// RowCount is above zero.
					return;
				}

				m_Data = new Dictionary<string, BreakerMemento>(rowCount);

				for(int i = 0; i < rowCount; i++)
				{
					// The visible index is turned into a row handle, because the view's row
					// methods take handles, not indexes.
					int rowHandle = control.layoutViewBreaker.GetRowHandle(i);
					var breaker = (CdcOverviewDevice)control.layoutViewBreaker.GetRow(rowHandle);

					// A handle with no data object yields null and is skipped, so it never reaches
					// GetId.
					if(breaker == null)
					{
						continue;
					}

					string id = GetId(breaker);
					bool isCardCollapsed = control.layoutViewBreaker.GetCardCollapsed(control.layoutViewBreaker.GetRowHandle(i));
					bool isRowSelected = control.layoutViewBreaker.IsRowSelected(control.layoutViewBreaker.GetRowHandle(i));
					// Two breakers with the same order and serial number share one key, so the
					// later row overwrites the earlier entry.
					m_Data[id] = new BreakerMemento(isCardCollapsed, isRowSelected);
				}
			}

			/// <summary>
			/// Rows are matched by key, not by index, so a breaker that moved to another position
			/// still gets its own saved state back.
			/// </summary>
			public void Restore(CdcOverviewDisplayControl control)
			{
				int rowCount = control.layoutViewBreaker.RowCount;

				for(int i = 0; i < rowCount; i++)
				{
					int rowHandle = control.layoutViewBreaker.GetRowHandle(i);
					var breaker = (CdcOverviewDevice)control.layoutViewBreaker.GetRow(rowHandle);

					if(breaker == null)
					{
						continue;
					}

					// Breakers that were not present when the memento was taken keep their default
					// card state.
					if(!m_Data.TryGetValue(GetId(breaker), out BreakerMemento mementoInstanceData))
					{
						continue;
					}

					// The saved flag is applied in both directions, so a card saved as expanded is
					// expanded again even if it was collapsed now.
					control.layoutViewBreaker.SetCardCollapsed(rowHandle, mementoInstanceData.IsCardCollapsed);

					// Selection is only added, never removed, so rows selected now stay selected
					// even if they were not selected when saved.
					if(mementoInstanceData.IsCardSelected)
					{
						control.layoutViewBreaker.SelectRow(rowHandle);
					}
				}
			}

			/// <summary>
			/// Example: order number "ABC" and serial number "123" give the key "ABC_123".
			/// </summary>
			private static string GetId(CdcOverviewDevice cdcOverviewDevice)
			{
				// Cards are matched by order number plus serial number, not by row handle, because
				// rows are rebuilt and reordered between save and restore.
				return cdcOverviewDevice.OrderNumberComCan + "_" + cdcOverviewDevice.SerialNumberComCan;
			}

			/// <summary>
			/// Immutable pair of card flags; both values are fixed in the constructor.
			/// </summary>
			private class BreakerMemento
			{
				public bool IsCardCollapsed { get; private set; }

				public bool IsCardSelected { get; private set; }

				public BreakerMemento(bool isCardCollapsed, bool isCardSelected)
				{
					IsCardCollapsed = isCardCollapsed;
					IsCardSelected = isCardSelected;
				}
			}
		}

		/// <summary>
		/// Address 126 is the spin editor's maximum and is accepted even when several breakers
		/// share it.
		/// </summary>
		private static readonly int m_BreakerDefaultModbusAddress = 126;
		/// <summary>
		/// Property descriptors of CdcOverviewDevice, filled by FillOrderList and read by
		/// FillOrderQueue during Init.
		/// </summary>
		private PropertyDescriptorCollection m_PropertyDescriptorCollection;
		/// <summary>
		/// Set by ShowItem; the event handlers and commands below dereference it, so they assume
		/// ShowItem has run.
		/// </summary>
		private Business.Devices.CDC.CDCDevice m_CdcDevice;
		/// <summary>
		/// Replaced on each InitObjects call and disposed in Dispose; null before ShowItem and
		/// after disposal.
		/// </summary>
		private CdcOverviewData m_CdcOverviewData;
		/// <summary>
		/// Created before m_CdcOverviewData in InitObjects, because the overview data is built from
		/// these mappings.
		/// </summary>
		private DeviceMappings m_DeviceMappings;
		/// <summary>
		/// Source of the poll results that feed m_CdcOverviewData through its DataChanged event.
		/// </summary>
		private PollEndDeviceData m_PollEndDeviceData;
		/// <summary>
		/// Maps each localized sort entry text to the properties it sorts by; the keys are resource
		/// texts, so the map is rebuilt whenever the culture changes.
		/// </summary>
		private readonly Dictionary<string, IEnumerable<PropertyDescriptor>> m_OrderingProperties = new Dictionary<string, IEnumerable<PropertyDescriptor>>();

		/// <summary>
		/// The queue holds at most four sort fields. Fields enqueued later take priority, so the
		/// most recent choice wins once the older ones fall out.
		/// </summary>
		private readonly FixedSizedConcurrentQueue<PropertyDescriptor> m_OrderFieldsQueue = new FixedSizedConcurrentQueue<PropertyDescriptor>(4);
		/// <summary>
		/// Set only while a toolbar button changes Group1's expanded state; read by
		/// layoutViewBreaker_ValidatingEditor.
		/// </summary>
		private bool m_IsTogglingExpand;

		/// <summary>
		/// When true the paint handler draws the offline message instead of the no-breaker message.
		/// </summary>
		private bool m_IsOffline;
		/// <summary>
		/// Recomputed after every poll update from the number of end devices in the overview data.
		/// </summary>
		private bool m_IsNoBreakerAvailable;
		/// <summary>
		/// Serializes InitObjects and Dispose, which both dispose and replace the three data
		/// objects.
		/// </summary>
		private readonly object m_Lock = new object();

		/// <summary>
		/// Null until ShowItem has run InitObjects, and null again after Dispose.
		/// </summary>
		public CdcOverviewData CdcOverviewData
		{
			get
			{
				return m_CdcOverviewData;
			}
		}

		/// <summary>
		/// Binds an empty list in place of the binding source that InitializeComponent set, so the
		/// grid has a data source with no rows.
		/// </summary>
		public CdcOverviewDisplayControl()
		{
			Init();
			gridControlBreaker.DataSource = new List<CdcOverviewData>();
		}

		/// <summary>
		/// Passes the display and configuration flag to the base control; data objects are created
		/// later, in ShowItem.
		/// </summary>
		public CdcOverviewDisplayControl(CdcOverviewDisplay display, bool configurationMode)
			: base(display, configurationMode)
		{
			Init();
		}

		/// <summary>
		/// The order matters: the designer controls must exist before FillOrderList fills the combo
		/// box, and FillOrderList must set m_PropertyDescriptorCollection and the selection before
		/// FillOrderQueue reads them.
		/// </summary>
		private void Init()
		{
			InitializeComponent();
			// Limits typed addresses to the range 1 to 126, the same upper bound that validation
			// treats as the shared default address.
			repositoryItemSpinEditUnitAddress.EditMask = EditMaskPatterns.CreateFrom(1, m_BreakerDefaultModbusAddress);
			FillOrderList();
			FillOrderQueue(m_PropertyDescriptorCollection);
			// Attaches a blending component to the grid; the instance is not kept in a field.
			new XtraGridBlending
			{
				GridControl = gridControlBreaker
			};
		}

		public override void ChangeCulture(System.Globalization.CultureInfo culture)
		{
			// The sort index is read before FillOrderList rebuilds the items with localized texts,
			// then the same index is selected again.
			int selectedIndex = repositoryItemComboBoxSortBy.Items.IndexOf(barEditItemOrderBy.EditValue);
			base.ChangeCulture(culture);
			new ApplyResources(this).Do(culture);
			// Refreshes the toolbar buttons and marks the selected devices again after the
			// resources have been reapplied.
			UpdateUiState(GetSelectedBreakerOverviews().Select(x => x.DeviceId).ToArray());
			// FillOrderList selects item 0 and so re-sorts once; the next line then selects the
			// saved index and sorts a second time.
			FillOrderList();
			barEditItemOrderBy.EditValue = repositoryItemComboBoxSortBy.Items[selectedIndex];
		}

		/// <summary>
		/// Invalidating with children included repaints the grid, so the offline and no-breaker
		/// messages follow the current flags.
		/// </summary>
		public override void RefreshData()
		{
			base.RefreshData();
			Invalidate(true);
		}

		/// <summary>
		/// The cast throws InvalidCastException for any project item that is not a CDCDevice.
		/// </summary>
		public override void ShowItem(ProjectItem item)
		{
			m_CdcDevice = (CDCDevice)item;
			// The starting offline flag comes from the device's polling state; the runtime mode
			// handlers update it later.
			m_IsOffline = !m_CdcDevice.IsPolling;

			// The toolbar moves into the workbench's right toolbar; Dispose removes it again.
			Workbench.AddToRightToolbar(barRight);

			// The sort memento is restored before the queue and data are built, so the first fill
			// already uses the restored order.
			var memento = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoTypeData>(GetType().FullName);

			if(memento != null)
			{
				memento.Restore(this);
			}

			// Enqueues the fields of the restored sort entry; m_CdcOverviewData is still null on
			// the first show, so no reorder happens yet.
			UpdateOrderFieldsQueue();
			InitObjects();

			// Both handlers are removed in Dispose; without that, the runtime would keep calling
			// into a disposed control.
			Runtime.Runtime.Instance.BeforeRuntimeModeChanged += OnBeforeRuntimeModeChanged;
			Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
			UpdateUiState(GetSelectedBreakerOverviews().Select(x => x.DeviceId).ToArray());
		}

		/// <summary>
		/// Dispose runs before base.Close, so the mementos are saved while the grid still holds its
		/// rows.
		/// </summary>
		public override void Close()
		{
			Dispose();
			base.Close();
		}

		/// <summary>
		/// The three data objects disposed here exist only once ShowItem has run InitObjects; the
		/// Workbench check guards the save and cleanup steps.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The lock matches InitObjects, so disposing and rebuilding the data objects
				// cannot interleave.
				lock(m_Lock)
				{
					if(Workbench != null)
					{
						if(layoutViewBreaker.RowCount > 0)
						{
							// Card state is saved only when there are rows, so an empty view does
							// not overwrite a saved memento.
							Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(GetPropertyBagKey(), new MementoInstanceData(this));
						}

						Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(GetType().FullName, new MementoTypeData(this));

						m_CdcOverviewData.Dispose();
						m_CdcOverviewData = null;
						m_DeviceMappings.Dispose();
						m_DeviceMappings = null;
						m_PollEndDeviceData.Dispose();
						m_PollEndDeviceData = null;

						Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
						Runtime.Runtime.Instance.BeforeRuntimeModeChanged -= OnBeforeRuntimeModeChanged;

						Workbench.RemoveFromRightToolbar(barRight);
					}

					// Disposes the designer components, including the tooltip controller and the
					// image lists.
					Disposer.Dispose(components);
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the poller's channels are reported; null entries are dropped and no keep-alive
		/// channel is placed first.
		/// </summary>
		public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
		{
			firstIsKeepAliveChannel = false;
			return m_PollEndDeviceData.GetCheckedInChannels().Where(x => x != null);
		}

		private void OnBeforeRuntimeModeChanged(object sender, RuntimeEventArgs e)
		{
			// Events come from the runtime for every device, so only those for this concentrator
			// are handled.
			if(e.Device == m_CdcDevice)
			{
				// The running flag is copied before marshaling, so the lambda does not read the
				// event arguments later on the UI thread.
				bool isRunning = e.Running;
				ControlExtensions.Invoke(this, () =>
				{
					// The before-event carries the running state before the change (true on a stop,
					// false on a start), so the flag is set when runtime stops; when it is set, only a
					// repaint is done here and the data are rebuilt in the after-event.
					m_IsOffline = isRunning;

					if(m_IsOffline)
					{
						Invalidate(true);
					}
					else
					{
						// Refresh repaints at once, while Invalidate only queues a repaint for the
						// next paint cycle.
						Refresh();
					}
				});
			}
		}

		/// <summary>
		/// Runs on both start and stop and always rebuilds the data objects, so the grid binds to
		/// fresh data after every mode change.
		/// </summary>
		private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
		{
			if(e.Device == m_CdcDevice)
			{
				ControlExtensions.Invoke(this, () =>
				{
					InitObjects();

					// When runtime stops, the card state is saved before the data are cleared,
					// because clearing empties the grid.
					if(!e.Running)
					{
						if(layoutViewBreaker.RowCount > 0)
						{
							Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(GetPropertyBagKey(), new MementoInstanceData(this));
						}

						// Both the overview rows and the poller's cached data are cleared, so a
						// later repaint finds no stale breakers.
						m_CdcOverviewData.Clear();
						m_PollEndDeviceData.Clear();
					}

					Invalidate(true);
				});
			}
		}

		/// <summary>
		/// Only the details group in the card template is collapsed; each card's own collapsed
		/// state is left as it is.
		/// </summary>
		private void barButtonItemCollapse_ItemClick(object sender, ItemClickEventArgs e)
		{
			m_IsTogglingExpand = true;
			
			try
			{
				Group1.Expanded = false;
			}
			finally
			{
				m_IsTogglingExpand = false;
			}
		}

		/// <summary>
		/// Creates devices only for selected breakers that are connected but not yet mapped; the
		/// result of CreateOrderedBreakers is not checked here.
		/// </summary>
		private void barButtonItemCreate_ItemClick(object sender, ItemClickEventArgs e)
		{
			var cdcOverviewBreakers = GetSelectedBreakerOverviews().Where(x => !x.IsMapped && x.IsConnected).ToArray();
			CreateOrderedBreakers(cdcOverviewBreakers);

			// Each new queryable device is connected once with the configuration check turned off
			// and then disconnected straight away.
			foreach(var projectItem in cdcOverviewBreakers.Where(x => x.IsQueryable)
				.Select(selectedBreaker => Workbench.Project.Index.Items.Get(ObjectId.FromGuid(selectedBreaker.DeviceId)))
				.Where(x => x.IsNotNull()).ToArray())
			{
				Device device = projectItem.GetBody<Device>();
				// The delegate configures the connect action before it runs, turning its
				// configuration check off.
				device.CommunicationChannel.Connect(delegate(DeviceAction action)
				{
					action.CheckConfiguration = false;
				});

				device.CommunicationChannel.Disconnect();
			}
		}

		/// <summary>
		/// Unlike collapse, expand also opens every card, then expands the details group in the
		/// template.
		/// </summary>
		private void barButtonItemExpand_ItemClick(object sender, ItemClickEventArgs e)
		{
			for(int i = 0; i < layoutViewBreaker.RowCount; i++)
			{
				layoutViewBreaker.SetCardCollapsed(layoutViewBreaker.GetRowHandle(i), false);
			}

			// The flag keeps validation from treating the editor commit caused by expanding the
			// group as a user edit.
			m_IsTogglingExpand = true;
			
			try
			{
				Group1.Expanded = true;
			}
			finally
			{
				m_IsTogglingExpand = false;
			}
		}

		/// <summary>
		/// Sends one ping command through the concentrator, naming the breaker by its project item
		/// name and identifying it by its order and serial numbers.
		/// </summary>
		private void barButtonItemPing_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The ping button is enabled only when exactly one active connected breaker is
			// selected, so First always has an item.
			var selectedBreaker = GetSelectedBreakerOverviews().First(x => x.IsActive && x.IsConnected);
			// The command is looked up by its key in the parameter set's command dictionary; the
			// as cast yields null if that entry is not a Command.
			m_CdcDevice.CmdDeviceAction(m_CdcDevice.GetParameterSet().DictionaryCommands["PingBreaker"] as Command, x =>
		   {
			   var pingBreaker = (PingBreaker)x;
			   pingBreaker.BreakerDeviceName = Workbench.Project.Index.Items.Get(ObjectId.FromGuid(selectedBreaker.DeviceId)).Name;
			   pingBreaker.OrderNumberComCan = selectedBreaker.OrderNumberComCan;
			   pingBreaker.SerialNumberComCan = selectedBreaker.SerialNumberComCan;
		   });
		}

		/// <summary>
		/// Example: with breakers A (mapped, queryable, connected), B (unmapped, queryable,
		/// connected) and C (not connected) selected, only B is passed to create. C is skipped in
		/// both steps, A reaches the upload, and B reaches it only if it has a non-empty device id
		/// and a project item by then.
		/// </summary>
		private void barButtonItemUpload_ItemClick(object sender, ItemClickEventArgs e)
		{
			var selectedBreakers = GetSelectedBreakerOverviews().ToArray();
			var cdcOverviewBreakers = selectedBreakers
				.Where(x => x.IsQueryable && !x.IsMapped && x.IsConnected)
				.ToHashSet();
			
			// CreateOrderedBreakers runs only when there is something to create; a failed create
			// skips the upload.
			if(cdcOverviewBreakers.Any() && !CreateOrderedBreakers(cdcOverviewBreakers))
			{
				return;
			}

			// After creation, already mapped breakers are uploaded too; breakers without a device
			// id or project item are dropped.
			var projectItems = selectedBreakers
				.Where(x => x.IsQueryable && x.IsConnected)
				.Where(x => x.DeviceId != Guid.Empty)
				.Select(selectedBreaker => Workbench.Project.Index.Items.Get(ObjectId.FromGuid(selectedBreaker.DeviceId)))
				.Where(x => x.IsNotNull())
				.ToList();

			// All project items collected above go into one upload command.
			CommandProcessor.Instance.Do(new CommandActionUpload(projectItems, false, false));
		}

		/// <summary>
		/// Also fires for programmatic changes of EditValue, such as those made by FillOrderList,
		/// ChangeCulture and the sort memento.
		/// </summary>
		private void barEditItemOrderBy_EditValueChanged(object sender, EventArgs e)
		{
			UpdateOrderFieldsQueue();
		}

		/// <summary>
		/// Refreshes the toolbar buttons without marking devices in the project.
		/// </summary>
		private void gridControlBreaker_Click(object sender, EventArgs e)
		{
			UpdateUiStateNoHighLight();
		}

		/// <summary>
		/// The offline message takes precedence over the no-breaker message.
		/// </summary>
		private void gridControlBreaker_Paint(object sender, PaintEventArgs e)
		{
			if(m_IsOffline)
			{
				ShowMessage(e, Resource.DataTransferOfflineNoLeadingSpace);
			}
			else
			{
				if(m_IsNoBreakerAvailable)
				{
					ShowMessage(e, Resource.BdsOverviewDisplayControl_NoBreakerDetected);
				}
			}
		}

		/// <summary>
		/// Draws a grey message centred horizontally on the control; the brush and font are
		/// disposed after drawing.
		/// </summary>
		private void ShowMessage(PaintEventArgs e, string message)
		{
			using(Brush b = new SolidBrush(Color.FromArgb(113, 113, 113)))
			{
				using(Font f = new Font("Tahoma", 11, FontStyle.Regular))
				{
					var sf = new StringFormat { Alignment = StringAlignment.Center };
					// The position uses the control's own width and height, not the grid's, and
					// the y value is the top of the text, placed 10 pixels above the middle.
					e.Graphics.DrawString(message, f, b, (Width / 2) - 10, (Height / 2) - 10, sf);
				}
			}
		}

		private void layoutViewBreaker_CustomCardCaptionImage(object sender, LayoutViewCardCaptionImageEventArgs e)
		{
			if(Workbench != null)
			{
				// Caption image callbacks come after the rows are bound, so the saved card state
				// is applied here once and then cleared from the bag to stop it running again.
				var layoutViewInstanceData = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoInstanceData>(GetPropertyBagKey());

				if(layoutViewInstanceData != null)
				{
					layoutViewInstanceData.Restore(this);
					Workbench.CockpitPropertyBag.GetBag(GetType()).Clear(GetPropertyBagKey());
				}
			}
		}

		/// <summary>
		/// Paints the card caption itself: a blue bar with white text for selected cards, a grey
		/// bar with black text for the others.
		/// </summary>
		private void layoutViewBreaker_CustomDrawCardCaption(object sender, LayoutViewCustomDrawCardCaptionEventArgs e)
		{
			Rectangle rect = e.CaptionBounds;
			using(Brush colorBrushHighligt = new SolidBrush(Color.FromArgb(0, 122, 204)))
			{
				using(Brush colorBrushNormal = new SolidBrush(Color.FromArgb(204, 206, 219)))
				{
					// The caption shows the end device name as the name column formats it.
					e.CardCaption = layoutViewBreaker.GetRowCellDisplayText(e.RowHandle, colEndDeviceName);

					// These two steps keep the top edge and make the bar 2 pixels shorter: Y 10
					// and height 20 become Y 11 and height 18, and then Y 10 again.
					rect.Inflate(0, -1);
					rect.Y = rect.Top - 1;

					if(layoutViewBreaker.IsRowSelected(e.RowHandle))
					{
						e.Graphics.FillRectangle(colorBrushHighligt, rect);
						e.Appearance.ForeColor = Color.White;
					}
					else
					{
						e.Graphics.FillRectangle(colorBrushNormal, rect);
						e.Appearance.ForeColor = Color.Black;
					}

					// These two steps move the left edge in by 34 pixels and keep the right edge;
					// a caption from x 0 to 256 gets its text drawn from x 34 to 256.
					rect.Inflate(-17, 0);
					rect.X += 17;
					e.Appearance.DrawString(e.Cache, e.CardCaption, rect);
					// Handled stops the view from drawing its default caption over this one.
					e.Handled = true;
				}
			}
		}

		private void layoutViewBreaker_CustomDrawCardFieldCaption(object sender, RowCellCustomDrawEventArgs e)
		{
			var text = "";

			if(String.IsNullOrEmpty(text))
			{
				return;
			}

			Graphic.DrawFormatedText(e.Graphics, text, Font, Color.Black, Color.White, e.Bounds, StringAlignment.Near);
			e.Handled = true;
		}

		/// <summary>
		/// Only the unit address field is restyled; the tooltip handler applies the same address
		/// comparison, so a bold address also gets a tooltip that explains it.
		/// </summary>
		private void layoutViewBreaker_CustomFieldValueStyle(object sender, LayoutViewFieldValueStyleEventArgs e)
		{
			if(e.Column == colUnitAddress)
			{
				var breaker = (CdcOverviewDevice)layoutViewBreaker.GetRow(e.RowHandle);

				if(breaker.IsMapped)
				{
					var breakerItem = Workbench.Project.Index.Items.Get(ObjectId.FromGuid(breaker.DeviceId));

					// The address is shown bold when the live bus address differs from the address
					// stored in the project item.
					if(breakerItem.IsNotNull() && breakerItem.Communication.ModbusAddress != breaker.ModbusAddress)
					{
						e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
					}
				}
			}
		}

		private void repositoryItemLookUpEditDeviceId_EditValueChanged(object sender, EventArgs e)
		{
			// The chosen device is posted at once, so the row's device id changes before the editor closes.
			layoutViewBreaker.PostEditor();
		}

		/// <summary>
		/// Called without ids, so the mark command receives an empty array while the buttons are
		/// refreshed.
		/// </summary>
		private void layoutViewBreaker_HiddenEditor(object sender, EventArgs e)
		{
			UpdateUiState();
		}

		/// <summary>
		/// Marks the selected breakers' devices in the project and refreshes the buttons each time
		/// the selection changes.
		/// </summary>
		private void layoutViewBreaker_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var cdcOverviewBreakers = GetSelectedBreakerOverviews();
			UpdateUiState(cdcOverviewBreakers.Select(x => x.DeviceId).ToArray());
		}

		private void layoutViewBreaker_ShowingEditor(object sender, CancelEventArgs e)
		{
			// The sender is always the layout view this handler is attached to.
			var view = (LayoutView)sender;

			if(view.FocusedColumn == colEndDeviceName)
			{
				var breaker = (CdcOverviewDevice)view.GetFocusedRow();
				// The name editor opens only for connected breakers.
				e.Cancel = !breaker.IsConnected;
			}
		}

		private void layoutViewBreaker_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			var layoutView = (LayoutView)sender;

			// The field name ModbusAddress belongs to colUnitAddress, the address column edited
			// with the spin editor.
			if(layoutView.FocusedColumn.FieldName == "ModbusAddress")
			{
				var focusedBreaker = (CdcOverviewDevice)layoutView.GetRow(layoutView.FocusedRowHandle);

				if(focusedBreaker == null)
				{
					return;
				}

				// While expand/collapse toggles the group, or when no control has focus, the
				// editor is validated without user intent; the stored address is returned
				// unchanged so no device action starts.
				if((ActiveControl == null) || m_IsTogglingExpand)
				{
					e.Valid = true;
					e.Value = focusedBreaker.ModbusAddress;
					return;
				}

				// Convert.ToByte throws OverflowException for values outside 0 to 255; the spin
				// editor already limits input to 1 to 126.
				byte editValue = Convert.ToByte(layoutView.EditingValue);

				if(editValue == 0)
				{
					e.Valid = false;
					// The rejected value is formatted into the message, which is 0 in this branch.
					e.ErrorText = String.Format(Resource.BreakerAddressInvalid, editValue);
				}
				else
				{
					// Address 0 is always rejected. The default address is always accepted even
					// when other breakers share it; any other value is rejected if another breaker
					// on the concentrator already uses it.
					bool valid = (editValue == m_BreakerDefaultModbusAddress) || !m_CdcOverviewData.EndDevices.Any(x => x != focusedBreaker && x.ModbusAddress == editValue);
					// Example: if another breaker already uses address 5, entering 5 is rejected,
					// while entering 126 is accepted even if several breakers already use it.
					e.Valid = valid;
					e.ErrorText = Resource.BreakerAddressInUse;
				}

				// The old address is taken before the device action is queued and is used to roll
				// back if the action fails.
				var oldModbusAddress = focusedBreaker.ModbusAddress;

				// The bus write runs only for a valid and actually changed address, so retyping
				// the current value sends nothing to the device.
				if(e.Valid && (oldModbusAddress != editValue))
				{
					// The grid stays disabled until the device action completes, so no second
					// address edit can start meanwhile.
					gridControlBreaker.Enabled = false;
					//prevent conflicting device actions due to polling
					focusedBreaker.UnregisterPolling();

					// The task only marshals back to the UI thread with Invoke, so the device
					// action itself runs on the UI thread after the validating event returns.
					Task t = new Task(delegate
					{
						ControlExtensions.Invoke(this, delegate
						{
							try
							{
								((BarManager)Workbench.DockManager.MenuManager).CloseMenus();

								// The concentrator's AssignUnitAddress command carries the
								// breaker's order and serial numbers together with the new
								// address.
								m_CdcDevice.CmdDeviceAction(m_CdcDevice.GetParameterSet().DictionaryCommands["AssignUnitAddress"] as Command, delegate(DeviceAction deviceAction)
								{
									var assignUnitAddress = (AssignUnitAddress)deviceAction;
									assignUnitAddress.OrderNumberComCan = focusedBreaker.OrderNumberComCan;
									assignUnitAddress.SerialNumberComCan = focusedBreaker.SerialNumberComCan;
									assignUnitAddress.ModbusAddress = editValue;
								});

								// On failure the edited value is put back to the old address, so
								// the card never shows an address the breaker did not accept.
								if(!m_CdcDevice.CmdDeviceActionSucceed)
								{
									focusedBreaker.ModbusAddress = oldModbusAddress;
									layoutView.Refresh();
								}
							}
							finally
							{
								// Re-enabling, re-registering polling and the UI update sit in
								// finally, so they run even if the device action throws.
								ControlExtensions.Invoke(this, delegate
								{
									// Marshals again through Invoke before re-enabling the grid,
									// which ends the lock-out started before the task.
									gridControlBreaker.Enabled = true;
								});
								// reactivate polling of end device
								//register polling in every case (e.g. if the end device was offline)
								focusedBreaker.UpdatePolling(this, m_CdcDevice.CommunicationChannel);

								//update command button state and highlight end device in project explorer
								UpdateUiState(focusedBreaker.DeviceId);
							}
						});
					});
					
					// Starting the task hands the work to the thread pool, so the validating event
					// returns before the address is written.
					t.Start();
				}
			}
		}

		/// <summary>
		/// Builds the tooltip for the point under the mouse: none on captions, an address
		/// comparison on the unit address, the switch-state image on the switch field, and the
		/// device name on the order number field when it has a value.
		/// </summary>
		private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Resets the image index on every call, so an image from an earlier tooltip is not
			// shown again.
			toolTipController.ImageIndex = -1;

			if(e.SelectedControl != gridControlBreaker)
			{
				return;
			}

			var view = gridControlBreaker.GetViewAt(e.ControlMousePosition) as LayoutView;
			
			if(view != null)
			{
				var hitInfo = view.CalcHitInfo(e.ControlMousePosition);

				if(hitInfo.HitTest == LayoutViewHitTest.CardCaption) // No tooltip
				{
					e.Info = null;
				}
				else if(hitInfo.HitTest == LayoutViewHitTest.FieldValue && hitInfo.Column == colUnitAddress)
				{
					var cdcOverviewDevice = (CdcOverviewDevice)layoutViewBreaker.GetRow(hitInfo.RowHandle);

					if(cdcOverviewDevice.IsMapped)
					{
						var breakerItem = Workbench.Project.Index.Items.Get(ObjectId.FromGuid(cdcOverviewDevice.DeviceId));

						if(breakerItem.IsNotNull() && breakerItem.Communication.ModbusAddress != cdcOverviewDevice.ModbusAddress)
						{
							// The details text shows the live bus address first and the project
							// item's address second.
							var toolTipControlInfo = new ToolTipControlInfo("", string.Format(Resource.BdsOverviewDisplayControlDifferentBreakerAddressDetails_CAT_MESSAGEDETAILS, cdcOverviewDevice.ModbusAddress, breakerItem.Communication.ModbusAddress), Resource.BdsOverviewDisplayControlDifferentBreakerAddressTitle);
							e.Info = toolTipControlInfo;
						}
					}
				}
				else if(hitInfo.HitTest == LayoutViewHitTest.FieldValue && hitInfo.Column == colBreakerSwitchState)
				{
					var cdcOverviewDevice = (CdcOverviewDevice)layoutViewBreaker.GetRow(hitInfo.RowHandle);
					var toolTipControlInfo = new ToolTipControlInfo("", cdcOverviewDevice.DeviceName) { ToolTipImage = cdcOverviewDevice.BreakerSwitchState };
					e.Info = toolTipControlInfo;
				}
				else if(hitInfo.HitTest == LayoutViewHitTest.FieldCaption || hitInfo.HitTest == LayoutViewHitTest.FieldValue)
				{
					// Other fields return here and leave e.Info as the controller supplied it.
					if(hitInfo.Column != colOrderNumberEtu)
					{
						return;
					}

					var cdcOverviewDevice = (CdcOverviewDevice)layoutViewBreaker.GetRow(hitInfo.RowHandle);

					if(cdcOverviewDevice.OrderNumberEtu.IsNotNullOrEmpty())
					{
						e.Info = new ToolTipControlInfo("", cdcOverviewDevice.DeviceName);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds mappings, overview data and polling from scratch; the old objects are disposed
		/// first so their handlers stop firing.
		/// </summary>
		private void InitObjects()
		{
			lock(m_Lock)
			{
				if(m_CdcOverviewData != null)
				{
					m_CdcOverviewData.Dispose();
					m_CdcOverviewData = null;
				}

				if(m_DeviceMappings != null)
				{
					m_DeviceMappings.Dispose();
					m_DeviceMappings = null;
				}

				if(m_PollEndDeviceData != null)
				{
					m_PollEndDeviceData.Dispose();
					m_PollEndDeviceData = null;
				}

				// The lookup editor is handed to the new DeviceMappings below, so its columns are
				// cleared first.
				repositoryItemLookUpEditDeviceId.Columns.Clear();
				// The result of Refresh is what gets stored as the current mapping object.
				m_DeviceMappings = new DeviceMappings(m_CdcDevice, repositoryItemLookUpEditDeviceId, new DeviceMappingContainerGrid(gridControlBreaker)).Refresh();
				m_CdcOverviewData = new CdcOverviewData(m_CdcDevice.Project, m_DeviceMappings);
				// The poller is bound to this control and the concentrator; its DataChanged
				// handler is attached below.
				m_PollEndDeviceData = new PollEndDeviceData(this, m_CdcDevice);

				// Poll results arrive off the UI thread. Outside runtime the data are cleared
				// rather than filled, so stale breakers are not shown.
				m_PollEndDeviceData.DataChanged += (s, e) => ControlExtensions.Invoke(this, () =>
				{
					if(Runtime.Runtime.Running)
					{
						// Poll updates fill the rows in the order set by the sort queue.
						m_CdcOverviewData.Fill(((PollEndDeviceData)s).Data, m_OrderFieldsQueue);
						UpdateUiState();
					}
					else
					{
						m_CdcOverviewData.Clear();
						m_PollEndDeviceData.Clear();
					}

					// An empty breaker list sets the flag the paint handler uses to show the
					// no-breaker message.
					m_IsNoBreakerAvailable = m_CdcOverviewData.EndDevices.Count == 0;
					Invalidate(true);
				});

				// The first fill uses the overload without the sort queue, and its result becomes
				// the binding source's data.
				cdcOverviewDataBindingSource1.DataSource = m_CdcOverviewData.Fill(m_PollEndDeviceData.Data);
			}
		}

		/// <summary>
		/// Example: for passed breakers at addresses 3 and 7 with a project item already at address
		/// 3, only the breaker at 7 goes to the create command. When every breaker is filtered out,
		/// the command still runs with an empty list; the grid is reordered whatever the command
		/// returns.
		/// </summary>
		private bool CreateOrderedBreakers(IEnumerable<CdcOverviewDevice> cdcOverviewBreakers)
		{
			var cdcOverviewBreakersList = cdcOverviewBreakers.ToList();
			// A separate copy, so removing breakers does not change the list that is checked
			// against each project item.
			var unmappedBreakers = cdcOverviewBreakersList.ToList();
			var projectItemHandles = Workbench.Project.Index.Items;
			var cdcOverviewDevices = cdcOverviewBreakers as CdcOverviewDevice[] ?? cdcOverviewBreakersList.ToArray();
			// An empty input returns false without running the create command; the upload
			// handler does not call it then.
			if(cdcOverviewDevices.Length < 1)
			{
				return false;
			}

			// Every project item in the project index is compared by bus address, whatever kind of
			// item it is.
			foreach(var projectItem in projectItemHandles)
			{
				// A breaker counts as already present when any project item has the same bus
				// address; only the rest are passed on for creation. Every passed breaker with
				// that address is removed.
				if(cdcOverviewDevices.Any(endDevice => projectItem.Communication.ModbusAddress == endDevice.ModbusAddress))
				{
					foreach(var cdcOverviewDevice in cdcOverviewDevices.Where(endDevice => projectItem.Communication.ModbusAddress == endDevice.ModbusAddress))
					{
						unmappedBreakers.Remove(cdcOverviewDevice);
					}
				}
			}

			Business.Commands.CommandCreateEndDevices commandCreateEndDevices = new Business.Commands.CommandCreateEndDevices(Workbench.Project.ObjectHandler, m_CdcDevice.Handle, unmappedBreakers);
			// Returns the command's success, which the upload handler uses to decide whether to
			// continue.
			var result = CommandProcessor.Instance.Do(commandCreateEndDevices).IsSuccess();
			ReorderGridItems(m_OrderFieldsQueue);
			return result;
		}

		private void DoActionWithProgressbar(string caption, IEnumerable<CdcOverviewDevice> cdcOverviewBreakers, Func<CdcOverviewDevice, int, bool> action)
		{
			var deviceIds = cdcOverviewBreakers.ToArray();

			if(deviceIds.Any())
			{
				var taskRunner = new TaskRunnerResultProgressBar<CdcOverviewDevice>(this, deviceIds, action, caption);
				// The buttons are refreshed after each element so their state follows progress;
				// the processed devices are highlighted at the end.
				taskRunner.ElementProcessed += (sender, args) => UpdateUiStateNoHighLight();
				taskRunner.RunTasks();
				CommandProcessor.Instance.Do(new CommandMarkItems(Workbench.Project, deviceIds.Select(x => x.DeviceId).ToArray()));
			}
		}

		/// <summary>
		/// Defines five sort entries, two of which sort by a pair of fields; if two resource texts
		/// were equal, Add would throw ArgumentException.
		/// </summary>
		private void FillOrderList()
		{
			m_PropertyDescriptorCollection = TypeDescriptor.GetProperties(typeof(CdcOverviewDevice));
			m_OrderingProperties.Clear();
			m_OrderingProperties.Add(Resource.DeviceAddress, new[] { m_PropertyDescriptorCollection["ModbusAddress"] });
			m_OrderingProperties.Add(Resource.ConfigurationState, new[] { m_PropertyDescriptorCollection["State"] });
			m_OrderingProperties.Add(Resource.ReportDeviceName, new[] { m_PropertyDescriptorCollection["EndDeviceName"] });
			m_OrderingProperties.Add(Resource.BdsOverview_Order_SerialNumber, new[] { m_PropertyDescriptorCollection["OrderNumberEtu"], m_PropertyDescriptorCollection["SerialNumberEtu"] });
			m_OrderingProperties.Add(Resource.BdsOverview_Plant_LocationIdentifier, new[] { m_PropertyDescriptorCollection["PlantIdentifier"], m_PropertyDescriptorCollection["LocationIdentifier"] });
			repositoryItemComboBoxSortBy.Items.Clear();
			repositoryItemComboBoxSortBy.Items.AddRange(m_OrderingProperties.Keys);
			// Selecting the first item fires EditValueChanged, which updates the sort queue.
			barEditItemOrderBy.EditValue = repositoryItemComboBoxSortBy.Items[0];
		}

		/// <summary>
		/// Example: in Init, the event from FillOrderList has already enqueued ModbusAddress. This
		/// method then adds State, SerialNumberEtu, OrderNumberEtu and ModbusAddress, so with four
		/// slots the earlier ModbusAddress drops out, leaving State, SerialNumberEtu,
		/// OrderNumberEtu, ModbusAddress.
		/// </summary>
		private void FillOrderQueue(PropertyDescriptorCollection propertyCollection)
		{
			// The selected text must be a key of m_OrderingProperties, so FillOrderList has to run
			// first.
			string sortOrder = barEditItemOrderBy.EditValue.ToString();
			IEnumerable<PropertyDescriptor> properties = m_OrderingProperties[sortOrder];

			// Base fields go in first and the chosen fields last, in reverse, so the chosen first
			// field ends up with the highest priority. Example: for the serial number sort the
			// order number goes in after the serial number.
			m_OrderFieldsQueue.Enqueue(propertyCollection["State"]);
			m_OrderFieldsQueue.Enqueue(propertyCollection["SerialNumberEtu"]);
			m_OrderFieldsQueue.Enqueue(propertyCollection["OrderNumberEtu"]);

			foreach(PropertyDescriptor p in properties.Reverse())
			{
				m_OrderFieldsQueue.Enqueue(p);
			}
		}

		private IEnumerable<CdcOverviewDevice> GetBreakerOverviews()
		{
			for(int i = 0; i < layoutViewBreaker.RowCount; i++)
			{
				int rowHandle = layoutViewBreaker.GetRowHandle(i);
				var overview = (CdcOverviewDevice)layoutViewBreaker.GetRow(rowHandle);

				if(overview != null)
				{
					yield return overview;
				}
			}
		}

		/// <summary>
		/// Card state is stored per concentrator id, while the sort memento is stored under the
		/// type name and shared by all instances.
		/// </summary>
		private string GetPropertyBagKey()
		{
			return "Memento_" + m_CdcDevice.ID;
		}

		/// <summary>
		/// Evaluated lazily, so each enumeration reads the current selection again; OfType drops
		/// rows with no device object.
		/// </summary>
		private IEnumerable<CdcOverviewDevice> GetSelectedBreakerOverviews()
		{
			return layoutViewBreaker.GetSelectedRows().Select(x => layoutViewBreaker.GetRow(x)).OfType<CdcOverviewDevice>();
		}

		private static int GetStateImageIndex(CdcOverviewDevice cdcOverviewDevice)
		{
			switch(cdcOverviewDevice.State)
			{
				case BreakerState.Normal:
					return 0;
				case BreakerState.New:
					return 1;
				case BreakerState.Disconnected:
					return 2;
				case BreakerState.Dead:
					return 3;
			}

			// Any state not covered above throws.
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// Example: switching from the address sort to the serial number sort with the queue at
		/// State, SerialNumberEtu, OrderNumberEtu, ModbusAddress enqueues SerialNumberEtu and then
		/// OrderNumberEtu, leaving OrderNumberEtu, ModbusAddress, SerialNumberEtu, OrderNumberEtu;
		/// the queue can hold the same field twice.
		/// </summary>
		private void UpdateOrderFieldsQueue()
		{
			// Each sort change enqueues the chosen fields again; the fixed size drops the oldest
			// entries, so earlier choices become lower-priority tie-breakers.
			foreach(PropertyDescriptor p in m_OrderingProperties[barEditItemOrderBy.EditValue.ToString()].Reverse())
			{
				m_OrderFieldsQueue.Enqueue(p);
			}

			// Before the first ShowItem there is no data object yet, so only the queue is updated.
			if(m_CdcOverviewData != null)
			{
				ReorderGridItems(m_OrderFieldsQueue);
			}
		}

		/// <summary>
		/// Refreshes the buttons first, then runs the mark command for the given device ids.
		/// </summary>
		private void UpdateUiState(params Guid[] deviceIdsToMark)
		{
			UpdateUiStateNoHighLight();
			CommandProcessor.Instance.Do(new CommandMarkItems(Workbench.Project, deviceIdsToMark));
		}

		/// <summary>
		/// The flags are computed on the calling thread from the current selection, and only the
		/// assignments are marshaled.
		/// </summary>
		private void UpdateUiStateNoHighLight()
		{
			var selectedBreakers = GetSelectedBreakerOverviews().ToArray();
			var isUnmappedSelected = selectedBreakers.Any(x => !x.IsMapped && x.IsConnected);
			// Upload needs a queryable connected breaker that is mapped, or any one outside Step7
			// projects, and is never offered for a UDC gateway.
			var isQueriableSelected = selectedBreakers.Any(x => x.IsQueryable && (x.IsMapped || !Workbench.Project.IsStep7Project) && x.IsConnected && !m_CdcDevice.Handle.IsUDCGateway);
			// Ping needs exactly one selected breaker that is both active and connected; two or
			// none disable the button.
			var isOnlyOneActiveSelected = selectedBreakers.Count(x => x.IsActive && x.IsConnected) == 1;

			// Invoke is used because this also runs from the task runner and poll callbacks
			// outside the UI thread.
			ControlExtensions.Invoke(this, () =>
			{
				// Create also needs IsStep7Project to be false and the concentrator not to be a
				// UDC gateway.
				barButtonItemCreate.Enabled = isUnmappedSelected && !Workbench.Project.IsStep7Project && !m_CdcDevice.Handle.IsUDCGateway;
				barButtonItemPing.Enabled = isOnlyOneActiveSelected;
				barButtonItemUpload.Enabled = isQueriableSelected;
			});
		}

		/// <summary>
		/// Needs m_CdcOverviewData to exist; UpdateOrderFieldsQueue checks for that, and
		/// CreateOrderedBreakers runs only after ShowItem.
		/// </summary>
		private void ReorderGridItems(FixedSizedConcurrentQueue<PropertyDescriptor> sortingOrder)
		{
			// BeginUpdate and EndUpdate batch the reorder into a single grid redraw.
			gridControlBreaker.BeginUpdate();
			m_CdcOverviewData.ReorderBreakers(sortingOrder);
			gridControlBreaker.EndUpdate();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CdcOverviewDisplayControl));
			this.repositoryItemComboBoxSortBy = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.gridControlBreaker = new DevExpress.XtraGrid.GridControl();
			this.cdcOverviewDataBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.layoutViewBreaker = new DevExpress.XtraGrid.Views.Layout.LayoutView();
			this.colOrder = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colState = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colUnitAddress = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.repositoryItemSpinEditUnitAddress = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.colBreakerSwitchState = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.repositoryItemPictureEditSwitchState = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.colOrderNumber = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colSerialNumber = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colOrderNumberEtu = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colSerialNumberEtu = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colLocationIdentifier = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colPlantIdentifier = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colEndDeviceImage = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.repositoryItemPictureEditEndDeviceImage = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.colEndDeviceName = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colEndDeviceType = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colEndDeviceCurrent = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colEndDeviceVoltage = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colEndDeviceFuseType = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colBreakerStatus = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colEndDeviceStatusImage = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.repositoryItemEndDeviceStatusPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.colPairingStatus = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.colDeviceAddress = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.imageListState = new System.Windows.Forms.ImageList(this.components);
			this.repositoryItemLookUpEditDeviceId = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.repositoryItemEndDeviceImageEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.siemensToolTip = new Siemens.Automation.PMC.Controls.SiemensToolTip(this.components);
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barRight = new DevExpress.XtraBars.Bar();
			this.barButtonItemCollapse = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExpand = new DevExpress.XtraBars.BarButtonItem();
			this.barEditItemOrderBy = new DevExpress.XtraBars.BarEditItem();
			this.barButtonItemPing = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemCreate = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemUpload = new DevExpress.XtraBars.BarButtonItem();
			this.imageListGroupArrows = new System.Windows.Forms.ImageList(this.components);
			this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
			this.item3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.item4 = new DevExpress.XtraLayout.SimpleSeparator();
			this.item2 = new DevExpress.XtraLayout.SimpleSeparator();
			this.Group1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.item5 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutViewField_EndDeviceImage = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_EndDeviceName = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_EndDeviceType = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_EndDeviceCurrent = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_EndDeviceVoltage = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.item1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutViewField_EndDeviceFuseType = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_EndDeviceBreakerStatus = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_EndDeviceStatusImage = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_EndDeviceParingStatus = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colDeviceAddress = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colLocationIdentifier = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colPlantIdentifier = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colOrderNumber1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colSerialNumber1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colState = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colOrder = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colOrderNumber = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colSerialNumber = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colBreakerSwitchState = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewField_colUnitAddress = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSortBy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlBreaker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cdcOverviewDataBindingSource1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewBreaker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnitAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditSwitchState)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditEndDeviceImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEndDeviceStatusPictureEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditDeviceId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEndDeviceImageEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.item3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.item4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.item2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Group1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.item5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceCurrent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceVoltage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.item1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceFuseType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceBreakerStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceStatusImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceParingStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colDeviceAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colLocationIdentifier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPlantIdentifier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colOrderNumber1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colSerialNumber1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colState)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colOrder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colOrderNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colSerialNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colBreakerSwitchState)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colUnitAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// repositoryItemComboBoxSortBy
			// 
			resources.ApplyResources(this.repositoryItemComboBoxSortBy, "repositoryItemComboBoxSortBy");
			this.repositoryItemComboBoxSortBy.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.True;
			this.repositoryItemComboBoxSortBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxSortBy.Buttons"))))});
			this.repositoryItemComboBoxSortBy.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.Value;
			this.repositoryItemComboBoxSortBy.ImmediatePopup = true;
			this.repositoryItemComboBoxSortBy.Name = "repositoryItemComboBoxSortBy";
			this.repositoryItemComboBoxSortBy.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// gridControlBreaker
			// 
			resources.ApplyResources(this.gridControlBreaker, "gridControlBreaker");
			this.gridControlBreaker.AllowDrop = true;
			this.gridControlBreaker.AllowRestoreSelectionAndFocusedRow = DevExpress.Utils.DefaultBoolean.True;
			this.gridControlBreaker.Cursor = System.Windows.Forms.Cursors.Default;
			this.gridControlBreaker.DataSource = this.cdcOverviewDataBindingSource1;
			// 
			// gridControlBreaker.EmbeddedNavigator
			// 
			this.gridControlBreaker.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridControlBreaker.EmbeddedNavigator.AccessibleDescription");
			this.gridControlBreaker.EmbeddedNavigator.AccessibleName = resources.GetString("gridControlBreaker.EmbeddedNavigator.AccessibleName");
			this.gridControlBreaker.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.AllowHtmlTextInToolTip")));
			this.gridControlBreaker.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.Anchor")));
			this.gridControlBreaker.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.BackgroundImage")));
			this.gridControlBreaker.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.BackgroundImageLayout")));
			this.gridControlBreaker.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.ImeMode")));
			this.gridControlBreaker.EmbeddedNavigator.MaximumSize = ((System.Drawing.Size)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.MaximumSize")));
			this.gridControlBreaker.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.TextLocation")));
			this.gridControlBreaker.EmbeddedNavigator.ToolTip = resources.GetString("gridControlBreaker.EmbeddedNavigator.ToolTip");
			this.gridControlBreaker.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControlBreaker.EmbeddedNavigator.ToolTipIconType")));
			this.gridControlBreaker.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridControlBreaker.EmbeddedNavigator.ToolTipTitle");
			this.gridControlBreaker.MainView = this.layoutViewBreaker;
			this.gridControlBreaker.Name = "gridControlBreaker";
			this.gridControlBreaker.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditDeviceId,
            this.repositoryItemSpinEditUnitAddress,
            this.repositoryItemPictureEditSwitchState,
            this.repositoryItemPictureEditEndDeviceImage,
            this.repositoryItemEndDeviceImageEdit,
            this.repositoryItemEndDeviceStatusPictureEdit});
			this.siemensToolTip.SetSiemensToolTipContent(this.gridControlBreaker, resources.GetString("gridControlBreaker.SiemensToolTipContent"));
			this.siemensToolTip.SetSiemensToolTipIcon(this.gridControlBreaker, null);
			this.siemensToolTip.SetSiemensToolTipLocation(this.gridControlBreaker, ToolTipLocationEnum.None);
			this.siemensToolTip.SetSiemensToolTipTitle(this.gridControlBreaker, resources.GetString("gridControlBreaker.SiemensToolTipTitle"));
			this.gridControlBreaker.ToolTipController = this.toolTipController;
			this.gridControlBreaker.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.layoutViewBreaker});
			this.gridControlBreaker.Click += new System.EventHandler(this.gridControlBreaker_Click);
			this.gridControlBreaker.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControlBreaker_Paint);
			// 
			// cdcOverviewDataBindingSource1
			// 
			this.cdcOverviewDataBindingSource1.DataSource = typeof(Siemens.Automation.PMC.Controls.Cockpits.CdcOverviewData);
			// 
			// layoutViewBreaker
			// 
			this.layoutViewBreaker.Appearance.ViewBackground.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutViewBreaker.Appearance.ViewBackground.BackColor")));
			this.layoutViewBreaker.Appearance.ViewBackground.FontSizeDelta = ((int)(resources.GetObject("layoutViewBreaker.Appearance.ViewBackground.FontSizeDelta")));
			this.layoutViewBreaker.Appearance.ViewBackground.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("layoutViewBreaker.Appearance.ViewBackground.FontStyleDelta")));
			this.layoutViewBreaker.Appearance.ViewBackground.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutViewBreaker.Appearance.ViewBackground.GradientMode")));
			this.layoutViewBreaker.Appearance.ViewBackground.Image = ((System.Drawing.Image)(resources.GetObject("layoutViewBreaker.Appearance.ViewBackground.Image")));
			this.layoutViewBreaker.Appearance.ViewBackground.Options.UseBackColor = true;
			this.layoutViewBreaker.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.layoutViewBreaker, "layoutViewBreaker");
			this.layoutViewBreaker.CardHorzInterval = 4;
			this.layoutViewBreaker.CardMinSize = new System.Drawing.Size(256, 90);
			this.layoutViewBreaker.CardVertInterval = 4;
			this.layoutViewBreaker.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            this.colOrder,
            this.colState,
            this.colUnitAddress,
            this.colBreakerSwitchState,
            this.colOrderNumber,
            this.colSerialNumber,
            this.colOrderNumberEtu,
            this.colSerialNumberEtu,
            this.colLocationIdentifier,
            this.colPlantIdentifier,
            this.colEndDeviceImage,
            this.colEndDeviceName,
            this.colEndDeviceType,
            this.colEndDeviceCurrent,
            this.colEndDeviceVoltage,
            this.colEndDeviceFuseType,
            this.colBreakerStatus,
            this.colEndDeviceStatusImage,
            this.colPairingStatus,
            this.colDeviceAddress});
			this.layoutViewBreaker.GridControl = this.gridControlBreaker;
			this.layoutViewBreaker.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_colState,
            this.layoutViewField_colOrder,
            this.layoutViewField_colOrderNumber,
            this.layoutViewField_colSerialNumber,
            this.layoutViewField_colBreakerSwitchState,
            this.layoutViewField_colUnitAddress});
			this.layoutViewBreaker.Images = this.imageListState;
			this.layoutViewBreaker.Name = "layoutViewBreaker";
			this.layoutViewBreaker.OptionsBehavior.AllowExpandCollapse = false;
			this.layoutViewBreaker.OptionsBehavior.AutoFocusCardOnScrolling = true;
			this.layoutViewBreaker.OptionsBehavior.AutoPopulateColumns = false;
			this.layoutViewBreaker.OptionsCustomization.AllowFilter = false;
			this.layoutViewBreaker.OptionsCustomization.AllowSort = false;
			this.layoutViewBreaker.OptionsFilter.AllowFilterEditor = false;
			this.layoutViewBreaker.OptionsFind.AllowFindPanel = false;
			this.layoutViewBreaker.OptionsMultiRecordMode.MaxCardColumns = 4;
			this.layoutViewBreaker.OptionsMultiRecordMode.MultiRowScrollBarOrientation = DevExpress.XtraGrid.Views.Layout.ScrollBarOrientation.Vertical;
			this.layoutViewBreaker.OptionsMultiRecordMode.StretchCardToViewWidth = true;
			this.layoutViewBreaker.OptionsSelection.MultiSelect = true;
			this.layoutViewBreaker.OptionsView.CardsAlignment = DevExpress.XtraGrid.Views.Layout.CardsAlignment.Near;
			this.layoutViewBreaker.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.layoutViewBreaker.OptionsView.ShowCardFieldBorders = true;
			this.layoutViewBreaker.OptionsView.ShowHeaderPanel = false;
			this.layoutViewBreaker.OptionsView.ViewMode = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.MultiRow;
			this.layoutViewBreaker.TemplateCard = this.layoutViewCard1;
			this.layoutViewBreaker.ViewCaptionHeight = 20;
			this.layoutViewBreaker.CustomCardCaptionImage += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCardCaptionImageEventHandler(this.layoutViewBreaker_CustomCardCaptionImage);
			this.layoutViewBreaker.CustomDrawCardCaption += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCustomDrawCardCaptionEventHandler(this.layoutViewBreaker_CustomDrawCardCaption);
			this.layoutViewBreaker.CustomDrawCardFieldCaption += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.layoutViewBreaker_CustomDrawCardFieldCaption);
			this.layoutViewBreaker.CustomFieldValueStyle += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewFieldValueStyleEventHandler(this.layoutViewBreaker_CustomFieldValueStyle);
			this.layoutViewBreaker.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.layoutViewBreaker_SelectionChanged);
			this.layoutViewBreaker.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.layoutViewBreaker_ShowingEditor);
			this.layoutViewBreaker.HiddenEditor += new System.EventHandler(this.layoutViewBreaker_HiddenEditor);
			this.layoutViewBreaker.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.layoutViewBreaker_ValidatingEditor);
			// 
			// colOrder
			// 
			resources.ApplyResources(this.colOrder, "colOrder");
			this.colOrder.FieldName = "Order";
			this.colOrder.LayoutViewField = this.layoutViewField_colOrder;
			this.colOrder.Name = "colOrder";
			this.colOrder.OptionsColumn.AllowEdit = false;
			// 
			// colState
			// 
			resources.ApplyResources(this.colState, "colState");
			this.colState.FieldName = "State";
			this.colState.LayoutViewField = this.layoutViewField_colState;
			this.colState.Name = "colState";
			this.colState.OptionsColumn.AllowEdit = false;
			// 
			// colUnitAddress
			// 
			this.colUnitAddress.AppearanceCell.FontSizeDelta = ((int)(resources.GetObject("colUnitAddress.AppearanceCell.FontSizeDelta")));
			this.colUnitAddress.AppearanceCell.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("colUnitAddress.AppearanceCell.FontStyleDelta")));
			this.colUnitAddress.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colUnitAddress.AppearanceCell.GradientMode")));
			this.colUnitAddress.AppearanceCell.Image = ((System.Drawing.Image)(resources.GetObject("colUnitAddress.AppearanceCell.Image")));
			this.colUnitAddress.AppearanceCell.Options.UseTextOptions = true;
			this.colUnitAddress.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colUnitAddress, "colUnitAddress");
			this.colUnitAddress.ColumnEdit = this.repositoryItemSpinEditUnitAddress;
			this.colUnitAddress.FieldName = "ModbusAddress";
			this.colUnitAddress.LayoutViewField = this.layoutViewField_colUnitAddress;
			this.colUnitAddress.Name = "colUnitAddress";
			// 
			// repositoryItemSpinEditUnitAddress
			// 
			resources.ApplyResources(this.repositoryItemSpinEditUnitAddress, "repositoryItemSpinEditUnitAddress");
			this.repositoryItemSpinEditUnitAddress.Appearance.FontSizeDelta = ((int)(resources.GetObject("repositoryItemSpinEditUnitAddress.Appearance.FontSizeDelta")));
			this.repositoryItemSpinEditUnitAddress.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("repositoryItemSpinEditUnitAddress.Appearance.FontStyleDelta")));
			this.repositoryItemSpinEditUnitAddress.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("repositoryItemSpinEditUnitAddress.Appearance.GradientMode")));
			this.repositoryItemSpinEditUnitAddress.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("repositoryItemSpinEditUnitAddress.Appearance.Image")));
			this.repositoryItemSpinEditUnitAddress.Appearance.Options.UseTextOptions = true;
			this.repositoryItemSpinEditUnitAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.repositoryItemSpinEditUnitAddress.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEditUnitAddress.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemSpinEditUnitAddress.IsFloatValue = false;
			this.repositoryItemSpinEditUnitAddress.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.AutoComplete")));
			this.repositoryItemSpinEditUnitAddress.Mask.BeepOnError = ((bool)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.BeepOnError")));
			this.repositoryItemSpinEditUnitAddress.Mask.EditMask = resources.GetString("repositoryItemSpinEditUnitAddress.Mask.EditMask");
			this.repositoryItemSpinEditUnitAddress.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.IgnoreMaskBlank")));
			this.repositoryItemSpinEditUnitAddress.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.MaskType")));
			this.repositoryItemSpinEditUnitAddress.Mask.PlaceHolder = ((char)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.PlaceHolder")));
			this.repositoryItemSpinEditUnitAddress.Mask.SaveLiteral = ((bool)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.SaveLiteral")));
			this.repositoryItemSpinEditUnitAddress.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.ShowPlaceHolders")));
			this.repositoryItemSpinEditUnitAddress.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemSpinEditUnitAddress.Mask.UseMaskAsDisplayFormat")));
			this.repositoryItemSpinEditUnitAddress.MaxLength = 3;
			this.repositoryItemSpinEditUnitAddress.MaxValue = new decimal(new int[] {
            126,
            0,
            0,
            0});
			this.repositoryItemSpinEditUnitAddress.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.repositoryItemSpinEditUnitAddress.Name = "repositoryItemSpinEditUnitAddress";
			// 
			// colBreakerSwitchState
			// 
			resources.ApplyResources(this.colBreakerSwitchState, "colBreakerSwitchState");
			this.colBreakerSwitchState.ColumnEdit = this.repositoryItemPictureEditSwitchState;
			this.colBreakerSwitchState.FieldName = "BreakerSwitchState";
			this.colBreakerSwitchState.LayoutViewField = this.layoutViewField_colBreakerSwitchState;
			this.colBreakerSwitchState.Name = "colBreakerSwitchState";
			this.colBreakerSwitchState.OptionsColumn.AllowEdit = false;
			this.colBreakerSwitchState.OptionsColumn.AllowFocus = false;
			// 
			// repositoryItemPictureEditSwitchState
			// 
			resources.ApplyResources(this.repositoryItemPictureEditSwitchState, "repositoryItemPictureEditSwitchState");
			this.repositoryItemPictureEditSwitchState.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.repositoryItemPictureEditSwitchState.InitialImage = null;
			this.repositoryItemPictureEditSwitchState.Name = "repositoryItemPictureEditSwitchState";
			this.repositoryItemPictureEditSwitchState.ReadOnly = true;
			this.repositoryItemPictureEditSwitchState.ShowMenu = false;
			this.repositoryItemPictureEditSwitchState.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
			// 
			// colOrderNumber
			// 
			resources.ApplyResources(this.colOrderNumber, "colOrderNumber");
			this.colOrderNumber.FieldName = "OrderNumberComCan";
			this.colOrderNumber.LayoutViewField = this.layoutViewField_colOrderNumber;
			this.colOrderNumber.Name = "colOrderNumber";
			this.colOrderNumber.OptionsColumn.AllowEdit = false;
			// 
			// colSerialNumber
			// 
			resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
			this.colSerialNumber.FieldName = "SerialNumberComCan";
			this.colSerialNumber.LayoutViewField = this.layoutViewField_colSerialNumber;
			this.colSerialNumber.Name = "colSerialNumber";
			this.colSerialNumber.OptionsColumn.AllowEdit = false;
			// 
			// colOrderNumberEtu
			// 
			resources.ApplyResources(this.colOrderNumberEtu, "colOrderNumberEtu");
			this.colOrderNumberEtu.FieldName = "OrderNumberEtu";
			this.colOrderNumberEtu.LayoutViewField = this.layoutViewField_colOrderNumber1;
			this.colOrderNumberEtu.Name = "colOrderNumberEtu";
			this.colOrderNumberEtu.OptionsColumn.AllowEdit = false;
			// 
			// colSerialNumberEtu
			// 
			resources.ApplyResources(this.colSerialNumberEtu, "colSerialNumberEtu");
			this.colSerialNumberEtu.FieldName = "SerialNumberEtu";
			this.colSerialNumberEtu.LayoutViewField = this.layoutViewField_colSerialNumber1;
			this.colSerialNumberEtu.Name = "colSerialNumberEtu";
			this.colSerialNumberEtu.OptionsColumn.AllowEdit = false;
			// 
			// colLocationIdentifier
			// 
			resources.ApplyResources(this.colLocationIdentifier, "colLocationIdentifier");
			this.colLocationIdentifier.FieldName = "LocationIdentifier";
			this.colLocationIdentifier.LayoutViewField = this.layoutViewField_colLocationIdentifier;
			this.colLocationIdentifier.Name = "colLocationIdentifier";
			this.colLocationIdentifier.OptionsColumn.AllowEdit = false;
			// 
			// colPlantIdentifier
			// 
			resources.ApplyResources(this.colPlantIdentifier, "colPlantIdentifier");
			this.colPlantIdentifier.FieldName = "PlantIdentifier";
			this.colPlantIdentifier.LayoutViewField = this.layoutViewField_colPlantIdentifier;
			this.colPlantIdentifier.Name = "colPlantIdentifier";
			this.colPlantIdentifier.OptionsColumn.AllowEdit = false;
			// 
			// colEndDeviceImage
			// 
			resources.ApplyResources(this.colEndDeviceImage, "colEndDeviceImage");
			this.colEndDeviceImage.ColumnEdit = this.repositoryItemPictureEditEndDeviceImage;
			this.colEndDeviceImage.FieldName = "EndDeviceImage";
			this.colEndDeviceImage.LayoutViewField = this.layoutViewField_EndDeviceImage;
			this.colEndDeviceImage.Name = "colEndDeviceImage";
			this.colEndDeviceImage.OptionsColumn.AllowEdit = false;
			// 
			// repositoryItemPictureEditEndDeviceImage
			// 
			resources.ApplyResources(this.repositoryItemPictureEditEndDeviceImage, "repositoryItemPictureEditEndDeviceImage");
			this.repositoryItemPictureEditEndDeviceImage.Name = "repositoryItemPictureEditEndDeviceImage";
			// 
			// colEndDeviceName
			// 
			resources.ApplyResources(this.colEndDeviceName, "colEndDeviceName");
			this.colEndDeviceName.FieldName = "EndDeviceName";
			this.colEndDeviceName.LayoutViewField = this.layoutViewField_EndDeviceName;
			this.colEndDeviceName.Name = "colEndDeviceName";
			this.colEndDeviceName.OptionsColumn.AllowEdit = false;
			this.colEndDeviceName.OptionsColumn.AllowFocus = false;
			// 
			// colEndDeviceType
			// 
			resources.ApplyResources(this.colEndDeviceType, "colEndDeviceType");
			this.colEndDeviceType.FieldName = "EndDeviceType";
			this.colEndDeviceType.LayoutViewField = this.layoutViewField_EndDeviceType;
			this.colEndDeviceType.Name = "colEndDeviceType";
			this.colEndDeviceType.OptionsColumn.AllowEdit = false;
			this.colEndDeviceType.OptionsColumn.AllowFocus = false;
			// 
			// colEndDeviceCurrent
			// 
			resources.ApplyResources(this.colEndDeviceCurrent, "colEndDeviceCurrent");
			this.colEndDeviceCurrent.FieldName = "EndDeviceCurrent";
			this.colEndDeviceCurrent.LayoutViewField = this.layoutViewField_EndDeviceCurrent;
			this.colEndDeviceCurrent.Name = "colEndDeviceCurrent";
			this.colEndDeviceCurrent.OptionsColumn.AllowEdit = false;
			this.colEndDeviceCurrent.OptionsColumn.AllowFocus = false;
			// 
			// colEndDeviceVoltage
			// 
			resources.ApplyResources(this.colEndDeviceVoltage, "colEndDeviceVoltage");
			this.colEndDeviceVoltage.FieldName = "EndDeviceVoltage";
			this.colEndDeviceVoltage.LayoutViewField = this.layoutViewField_EndDeviceVoltage;
			this.colEndDeviceVoltage.Name = "colEndDeviceVoltage";
			this.colEndDeviceVoltage.OptionsColumn.AllowEdit = false;
			this.colEndDeviceVoltage.OptionsColumn.AllowFocus = false;
			// 
			// colEndDeviceFuseType
			// 
			resources.ApplyResources(this.colEndDeviceFuseType, "colEndDeviceFuseType");
			this.colEndDeviceFuseType.FieldName = "FuseType";
			this.colEndDeviceFuseType.LayoutViewField = this.layoutViewField_EndDeviceFuseType;
			this.colEndDeviceFuseType.Name = "colEndDeviceFuseType";
			this.colEndDeviceFuseType.OptionsColumn.AllowEdit = false;
			this.colEndDeviceFuseType.OptionsColumn.AllowFocus = false;
			// 
			// colBreakerStatus
			// 
			resources.ApplyResources(this.colBreakerStatus, "colBreakerStatus");
			this.colBreakerStatus.FieldName = "AuxBreakerStatus";
			this.colBreakerStatus.LayoutViewField = this.layoutViewField_EndDeviceBreakerStatus;
			this.colBreakerStatus.Name = "colBreakerStatus";
			this.colBreakerStatus.OptionsColumn.AllowEdit = false;
			this.colBreakerStatus.OptionsColumn.AllowFocus = false;
			// 
			// colEndDeviceStatusImage
			// 
			resources.ApplyResources(this.colEndDeviceStatusImage, "colEndDeviceStatusImage");
			this.colEndDeviceStatusImage.ColumnEdit = this.repositoryItemEndDeviceStatusPictureEdit;
			this.colEndDeviceStatusImage.FieldName = "EndDeviceStatusImage";
			this.colEndDeviceStatusImage.LayoutViewField = this.layoutViewField_EndDeviceStatusImage;
			this.colEndDeviceStatusImage.Name = "colEndDeviceStatusImage";
			this.colEndDeviceStatusImage.OptionsColumn.AllowFocus = false;
			// 
			// repositoryItemEndDeviceStatusPictureEdit
			// 
			resources.ApplyResources(this.repositoryItemEndDeviceStatusPictureEdit, "repositoryItemEndDeviceStatusPictureEdit");
			this.repositoryItemEndDeviceStatusPictureEdit.Name = "repositoryItemEndDeviceStatusPictureEdit";
			// 
			// colPairingStatus
			// 
			resources.ApplyResources(this.colPairingStatus, "colPairingStatus");
			this.colPairingStatus.FieldName = "ParingStatus";
			this.colPairingStatus.LayoutViewField = this.layoutViewField_EndDeviceParingStatus;
			this.colPairingStatus.Name = "colPairingStatus";
			this.colPairingStatus.OptionsColumn.AllowEdit = false;
			this.colPairingStatus.OptionsColumn.AllowFocus = false;
			// 
			// colDeviceAddress
			// 
			this.colDeviceAddress.AppearanceCell.FontSizeDelta = ((int)(resources.GetObject("colDeviceAddress.AppearanceCell.FontSizeDelta")));
			this.colDeviceAddress.AppearanceCell.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("colDeviceAddress.AppearanceCell.FontStyleDelta")));
			this.colDeviceAddress.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("colDeviceAddress.AppearanceCell.GradientMode")));
			this.colDeviceAddress.AppearanceCell.Image = ((System.Drawing.Image)(resources.GetObject("colDeviceAddress.AppearanceCell.Image")));
			this.colDeviceAddress.AppearanceCell.Options.UseTextOptions = true;
			this.colDeviceAddress.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colDeviceAddress, "colDeviceAddress");
			this.colDeviceAddress.FieldName = "DeviceAddress";
			this.colDeviceAddress.LayoutViewField = this.layoutViewField_colDeviceAddress;
			this.colDeviceAddress.Name = "colDeviceAddress";
			this.colDeviceAddress.OptionsColumn.AllowEdit = false;
			this.colDeviceAddress.OptionsColumn.AllowFocus = false;
			// 
			// imageListState
			// 
			this.imageListState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListState.ImageStream")));
			this.imageListState.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListState.Images.SetKeyName(0, "BDS_Green.png");
			this.imageListState.Images.SetKeyName(1, "BDS_Yellow.png");
			this.imageListState.Images.SetKeyName(2, "BDS_Red.png");
			this.imageListState.Images.SetKeyName(3, "empty16x16.png");
			// 
			// repositoryItemLookUpEditDeviceId
			// 
			resources.ApplyResources(this.repositoryItemLookUpEditDeviceId, "repositoryItemLookUpEditDeviceId");
			this.repositoryItemLookUpEditDeviceId.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
			this.repositoryItemLookUpEditDeviceId.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEditDeviceId.Buttons"))))});
			this.repositoryItemLookUpEditDeviceId.Name = "repositoryItemLookUpEditDeviceId";
			this.repositoryItemLookUpEditDeviceId.EditValueChanged += new System.EventHandler(repositoryItemLookUpEditDeviceId_EditValueChanged);
			// 
			// repositoryItemEndDeviceImageEdit
			// 
			resources.ApplyResources(this.repositoryItemEndDeviceImageEdit, "repositoryItemEndDeviceImageEdit");
			this.repositoryItemEndDeviceImageEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemEndDeviceImageEdit.Buttons"))))});
			this.repositoryItemEndDeviceImageEdit.Name = "repositoryItemEndDeviceImageEdit";
			// 
			// toolTipController
			// 
			this.toolTipController.ImageList = this.imageListState;
			this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
			this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
			// 
			// barDockControlTop
			// 
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlTop.Appearance.FontSizeDelta")));
			this.barDockControlTop.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlTop.Appearance.FontStyleDelta")));
			this.barDockControlTop.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlTop.Appearance.GradientMode")));
			this.barDockControlTop.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlTop.Appearance.Image")));
			this.barDockControlTop.CausesValidation = false;
			this.siemensToolTip.SetSiemensToolTipContent(this.barDockControlTop, resources.GetString("barDockControlTop.SiemensToolTipContent"));
			this.siemensToolTip.SetSiemensToolTipIcon(this.barDockControlTop, null);
			this.siemensToolTip.SetSiemensToolTipLocation(this.barDockControlTop, ToolTipLocationEnum.None);
			this.siemensToolTip.SetSiemensToolTipTitle(this.barDockControlTop, resources.GetString("barDockControlTop.SiemensToolTipTitle"));
			// 
			// barDockControlBottom
			// 
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlBottom.Appearance.FontSizeDelta")));
			this.barDockControlBottom.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlBottom.Appearance.FontStyleDelta")));
			this.barDockControlBottom.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlBottom.Appearance.GradientMode")));
			this.barDockControlBottom.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlBottom.Appearance.Image")));
			this.barDockControlBottom.CausesValidation = false;
			this.siemensToolTip.SetSiemensToolTipContent(this.barDockControlBottom, resources.GetString("barDockControlBottom.SiemensToolTipContent"));
			this.siemensToolTip.SetSiemensToolTipIcon(this.barDockControlBottom, null);
			this.siemensToolTip.SetSiemensToolTipLocation(this.barDockControlBottom, ToolTipLocationEnum.None);
			this.siemensToolTip.SetSiemensToolTipTitle(this.barDockControlBottom, resources.GetString("barDockControlBottom.SiemensToolTipTitle"));
			// 
			// barDockControlLeft
			// 
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlLeft.Appearance.FontSizeDelta")));
			this.barDockControlLeft.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlLeft.Appearance.FontStyleDelta")));
			this.barDockControlLeft.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlLeft.Appearance.GradientMode")));
			this.barDockControlLeft.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlLeft.Appearance.Image")));
			this.barDockControlLeft.CausesValidation = false;
			this.siemensToolTip.SetSiemensToolTipContent(this.barDockControlLeft, resources.GetString("barDockControlLeft.SiemensToolTipContent"));
			this.siemensToolTip.SetSiemensToolTipIcon(this.barDockControlLeft, null);
			this.siemensToolTip.SetSiemensToolTipLocation(this.barDockControlLeft, ToolTipLocationEnum.None);
			this.siemensToolTip.SetSiemensToolTipTitle(this.barDockControlLeft, resources.GetString("barDockControlLeft.SiemensToolTipTitle"));
			// 
			// barDockControlRight
			// 
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.Appearance.FontSizeDelta = ((int)(resources.GetObject("barDockControlRight.Appearance.FontSizeDelta")));
			this.barDockControlRight.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("barDockControlRight.Appearance.FontStyleDelta")));
			this.barDockControlRight.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlRight.Appearance.GradientMode")));
			this.barDockControlRight.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlRight.Appearance.Image")));
			this.barDockControlRight.CausesValidation = false;
			this.siemensToolTip.SetSiemensToolTipContent(this.barDockControlRight, resources.GetString("barDockControlRight.SiemensToolTipContent"));
			this.siemensToolTip.SetSiemensToolTipIcon(this.barDockControlRight, null);
			this.siemensToolTip.SetSiemensToolTipLocation(this.barDockControlRight, ToolTipLocationEnum.None);
			this.siemensToolTip.SetSiemensToolTipTitle(this.barDockControlRight, resources.GetString("barDockControlRight.SiemensToolTipTitle"));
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
            this.barButtonItemCollapse,
            this.barButtonItemExpand,
            this.barButtonItemPing,
            this.barButtonItemCreate,
            this.barButtonItemUpload,
            this.barEditItemOrderBy});
			this.barManager.MaxItemId = 17;
			this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxSortBy});
			// 
			// barRight
			// 
			this.barRight.BarName = "Tools";
			this.barRight.DockCol = 0;
			this.barRight.DockRow = 0;
			this.barRight.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barRight.FloatLocation = new System.Drawing.Point(2344, 136);
			this.barRight.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCollapse),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExpand),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemOrderBy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPing, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCreate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUpload)});
			this.barRight.OptionsBar.AllowQuickCustomization = false;
			this.barRight.OptionsBar.DisableClose = true;
			this.barRight.OptionsBar.DisableCustomization = true;
			this.barRight.OptionsBar.DrawBorder = false;
			this.barRight.OptionsBar.DrawDragBorder = false;
			this.barRight.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.barRight, "barRight");
			// 
			// barButtonItemCollapse
			// 
			resources.ApplyResources(this.barButtonItemCollapse, "barButtonItemCollapse");
			this.barButtonItemCollapse.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barButtonItemCollapse.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCollapse.Glyph")));
			this.barButtonItemCollapse.Id = 0;
			this.barButtonItemCollapse.Name = "barButtonItemCollapse";
			this.barButtonItemCollapse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCollapse_ItemClick);
			// 
			// barButtonItemExpand
			// 
			resources.ApplyResources(this.barButtonItemExpand, "barButtonItemExpand");
			this.barButtonItemExpand.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barButtonItemExpand.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemExpand.Glyph")));
			this.barButtonItemExpand.Id = 1;
			this.barButtonItemExpand.Name = "barButtonItemExpand";
			this.barButtonItemExpand.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExpand_ItemClick);
			// 
			// barEditItemOrderBy
			// 
			resources.ApplyResources(this.barEditItemOrderBy, "barEditItemOrderBy");
			this.barEditItemOrderBy.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barEditItemOrderBy.Edit = this.repositoryItemComboBoxSortBy;
			this.barEditItemOrderBy.EditValue = "";
			this.barEditItemOrderBy.Id = 12;
			this.barEditItemOrderBy.Name = "barEditItemOrderBy";
			this.barEditItemOrderBy.EditValueChanged += new System.EventHandler(this.barEditItemOrderBy_EditValueChanged);
			// 
			// barButtonItemPing
			// 
			resources.ApplyResources(this.barButtonItemPing, "barButtonItemPing");
			this.barButtonItemPing.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barButtonItemPing.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemPing.Glyph")));
			this.barButtonItemPing.Id = 4;
			this.barButtonItemPing.Name = "barButtonItemPing";
			this.barButtonItemPing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPing_ItemClick);
			// 
			// barButtonItemCreate
			// 
			resources.ApplyResources(this.barButtonItemCreate, "barButtonItemCreate");
			this.barButtonItemCreate.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barButtonItemCreate.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCreate.Glyph")));
			this.barButtonItemCreate.Id = 5;
			this.barButtonItemCreate.Name = "barButtonItemCreate";
			this.barButtonItemCreate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCreate_ItemClick);
			// 
			// barButtonItemUpload
			// 
			resources.ApplyResources(this.barButtonItemUpload, "barButtonItemUpload");
			this.barButtonItemUpload.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barButtonItemUpload.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemUpload.Glyph")));
			this.barButtonItemUpload.Id = 6;
			this.barButtonItemUpload.Name = "barButtonItemUpload";
			this.barButtonItemUpload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUpload_ItemClick);
			// 
			// imageListGroupArrows
			// 
			this.imageListGroupArrows.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListGroupArrows.ImageStream")));
			this.imageListGroupArrows.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListGroupArrows.Images.SetKeyName(0, "GroupDown.png");
			this.imageListGroupArrows.Images.SetKeyName(1, "GroupDownV.png");
			// 
			// layoutViewCard1
			// 
			this.layoutViewCard1.CaptionImageLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
			resources.ApplyResources(this.layoutViewCard1, "layoutViewCard1");
			this.layoutViewCard1.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
			this.layoutViewCard1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.item3,
            this.item4,
            this.item2,
            this.Group1,
            this.item5,
            this.layoutViewField_EndDeviceImage,
            this.layoutViewField_EndDeviceName,
            this.layoutViewField_EndDeviceType,
            this.layoutViewField_EndDeviceCurrent,
            this.layoutViewField_EndDeviceVoltage,
            this.item1,
            this.layoutViewField_EndDeviceFuseType,
            this.layoutViewField_EndDeviceBreakerStatus,
            this.layoutViewField_EndDeviceStatusImage,
            this.layoutViewField_EndDeviceParingStatus,
            this.layoutViewField_colDeviceAddress});
			this.layoutViewCard1.Name = "layoutViewCard1";
			this.layoutViewCard1.OptionsItemText.TextToControlDistance = 5;
			this.layoutViewCard1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutViewCard1.TextLocation = DevExpress.Utils.Locations.Default;
			// 
			// item3
			// 
			this.item3.AllowHotTrack = false;
			resources.ApplyResources(this.item3, "item3");
			this.item3.Location = new System.Drawing.Point(72, 239);
			this.item3.MaxSize = new System.Drawing.Size(189, 10);
			this.item3.MinSize = new System.Drawing.Size(189, 10);
			this.item3.Name = "item3";
			this.item3.Size = new System.Drawing.Size(202, 10);
			this.item3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.item3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// item4
			// 
			this.item4.AllowHotTrack = false;
			resources.ApplyResources(this.item4, "item4");
			this.item4.Location = new System.Drawing.Point(72, 249);
			this.item4.Name = "item4";
			this.item4.Size = new System.Drawing.Size(202, 3);
			// 
			// item2
			// 
			this.item2.AllowHotTrack = false;
			resources.ApplyResources(this.item2, "item2");
			this.item2.Location = new System.Drawing.Point(85, 84);
			this.item2.Name = "item2";
			this.item2.Size = new System.Drawing.Size(189, 3);
			// 
			// Group1
			// 
			resources.ApplyResources(this.Group1, "Group1");
			this.Group1.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
			this.Group1.ExpandButtonVisible = true;
			this.Group1.Expanded = false;
			this.Group1.ExpandOnDoubleClick = true;
			this.Group1.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
			this.Group1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_colLocationIdentifier,
            this.layoutViewField_colPlantIdentifier,
            this.layoutViewField_colOrderNumber1,
            this.layoutViewField_colSerialNumber1});
			this.Group1.Location = new System.Drawing.Point(0, 252);
			this.Group1.Name = "Group1";
			this.Group1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.Group1.Size = new System.Drawing.Size(274, 48);
			this.Group1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			// 
			// item5
			// 
			this.item5.AllowHotTrack = false;
			resources.ApplyResources(this.item5, "item5");
			this.item5.Location = new System.Drawing.Point(85, 87);
			this.item5.MaxSize = new System.Drawing.Size(189, 10);
			this.item5.MinSize = new System.Drawing.Size(189, 10);
			this.item5.Name = "item5";
			this.item5.Size = new System.Drawing.Size(189, 10);
			this.item5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.item5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutViewField_EndDeviceImage
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceImage, "layoutViewField_EndDeviceImage");
			this.layoutViewField_EndDeviceImage.EditorPreferredWidth = 66;
			this.layoutViewField_EndDeviceImage.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_EndDeviceImage.Name = "layoutViewField_EndDeviceImage";
			this.layoutViewField_EndDeviceImage.Size = new System.Drawing.Size(72, 252);
			this.layoutViewField_EndDeviceImage.TextSize = new System.Drawing.Size(0, 0);
			this.layoutViewField_EndDeviceImage.TextVisible = false;
			// 
			// layoutViewField_EndDeviceName
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceName, "layoutViewField_EndDeviceName");
			this.layoutViewField_EndDeviceName.EditorPreferredWidth = 87;
			this.layoutViewField_EndDeviceName.Location = new System.Drawing.Point(85, 0);
			this.layoutViewField_EndDeviceName.Name = "layoutViewField_EndDeviceName";
			this.layoutViewField_EndDeviceName.Size = new System.Drawing.Size(189, 28);
			this.layoutViewField_EndDeviceName.TextSize = new System.Drawing.Size(91, 16);
			// 
			// layoutViewField_EndDeviceType
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceType, "layoutViewField_EndDeviceType");
			this.layoutViewField_EndDeviceType.EditorPreferredWidth = 87;
			this.layoutViewField_EndDeviceType.Location = new System.Drawing.Point(85, 28);
			this.layoutViewField_EndDeviceType.Name = "layoutViewField_EndDeviceType";
			this.layoutViewField_EndDeviceType.Size = new System.Drawing.Size(189, 28);
			this.layoutViewField_EndDeviceType.TextSize = new System.Drawing.Size(91, 16);
			// 
			// layoutViewField_EndDeviceCurrent
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceCurrent, "layoutViewField_EndDeviceCurrent");
			this.layoutViewField_EndDeviceCurrent.EditorPreferredWidth = 87;
			this.layoutViewField_EndDeviceCurrent.Location = new System.Drawing.Point(85, 97);
			this.layoutViewField_EndDeviceCurrent.Name = "layoutViewField_EndDeviceCurrent";
			this.layoutViewField_EndDeviceCurrent.Size = new System.Drawing.Size(189, 28);
			this.layoutViewField_EndDeviceCurrent.TextSize = new System.Drawing.Size(91, 16);
			// 
			// layoutViewField_EndDeviceVoltage
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceVoltage, "layoutViewField_EndDeviceVoltage");
			this.layoutViewField_EndDeviceVoltage.EditorPreferredWidth = 87;
			this.layoutViewField_EndDeviceVoltage.Location = new System.Drawing.Point(85, 125);
			this.layoutViewField_EndDeviceVoltage.Name = "layoutViewField_EndDeviceVoltage";
			this.layoutViewField_EndDeviceVoltage.Size = new System.Drawing.Size(189, 28);
			this.layoutViewField_EndDeviceVoltage.TextSize = new System.Drawing.Size(91, 16);
			// 
			// item1
			// 
			this.item1.AllowHotTrack = false;
			resources.ApplyResources(this.item1, "item1");
			this.item1.Location = new System.Drawing.Point(72, 0);
			this.item1.MaxSize = new System.Drawing.Size(13, 68);
			this.item1.MinSize = new System.Drawing.Size(13, 68);
			this.item1.Name = "item1";
			this.item1.Size = new System.Drawing.Size(13, 239);
			this.item1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.item1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutViewField_EndDeviceFuseType
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceFuseType, "layoutViewField_EndDeviceFuseType");
			this.layoutViewField_EndDeviceFuseType.EditorPreferredWidth = 87;
			this.layoutViewField_EndDeviceFuseType.Location = new System.Drawing.Point(85, 181);
			this.layoutViewField_EndDeviceFuseType.Name = "layoutViewField_EndDeviceFuseType";
			this.layoutViewField_EndDeviceFuseType.Size = new System.Drawing.Size(189, 28);
			this.layoutViewField_EndDeviceFuseType.TextSize = new System.Drawing.Size(91, 16);
			// 
			// layoutViewField_EndDeviceBreakerStatus
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceBreakerStatus, "layoutViewField_EndDeviceBreakerStatus");
			this.layoutViewField_EndDeviceBreakerStatus.EditorPreferredWidth = 87;
			this.layoutViewField_EndDeviceBreakerStatus.Location = new System.Drawing.Point(85, 153);
			this.layoutViewField_EndDeviceBreakerStatus.Name = "layoutViewField_EndDeviceBreakerStatus";
			this.layoutViewField_EndDeviceBreakerStatus.Size = new System.Drawing.Size(189, 28);
			this.layoutViewField_EndDeviceBreakerStatus.TextSize = new System.Drawing.Size(91, 16);
			// 
			// layoutViewField_EndDeviceStatusImage
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceStatusImage, "layoutViewField_EndDeviceStatusImage");
			this.layoutViewField_EndDeviceStatusImage.EditorPreferredWidth = 34;
			this.layoutViewField_EndDeviceStatusImage.Location = new System.Drawing.Point(85, 209);
			this.layoutViewField_EndDeviceStatusImage.Name = "layoutViewField_EndDeviceStatusImage";
			this.layoutViewField_EndDeviceStatusImage.Size = new System.Drawing.Size(42, 30);
			this.layoutViewField_EndDeviceStatusImage.Spacing = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
			this.layoutViewField_EndDeviceStatusImage.TextSize = new System.Drawing.Size(0, 0);
			this.layoutViewField_EndDeviceStatusImage.TextVisible = false;
			// 
			// layoutViewField_EndDeviceParingStatus
			// 
			resources.ApplyResources(this.layoutViewField_EndDeviceParingStatus, "layoutViewField_EndDeviceParingStatus");
			this.layoutViewField_EndDeviceParingStatus.EditorPreferredWidth = 141;
			this.layoutViewField_EndDeviceParingStatus.Location = new System.Drawing.Point(127, 209);
			this.layoutViewField_EndDeviceParingStatus.Name = "layoutViewField_EndDeviceParingStatus";
			this.layoutViewField_EndDeviceParingStatus.Size = new System.Drawing.Size(147, 30);
			this.layoutViewField_EndDeviceParingStatus.TextSize = new System.Drawing.Size(0, 0);
			this.layoutViewField_EndDeviceParingStatus.TextVisible = false;
			// 
			// layoutViewField_colDeviceAddress
			// 
			resources.ApplyResources(this.layoutViewField_colDeviceAddress, "layoutViewField_colDeviceAddress");
			this.layoutViewField_colDeviceAddress.EditorPreferredWidth = 87;
			this.layoutViewField_colDeviceAddress.Location = new System.Drawing.Point(85, 56);
			this.layoutViewField_colDeviceAddress.Name = "layoutViewField_colDeviceAddress";
			this.layoutViewField_colDeviceAddress.Size = new System.Drawing.Size(189, 28);
			this.layoutViewField_colDeviceAddress.TextSize = new System.Drawing.Size(91, 16);
			// 
			// layoutViewField_colLocationIdentifier
			// 
			resources.ApplyResources(this.layoutViewField_colLocationIdentifier, "layoutViewField_colLocationIdentifier");
			this.layoutViewField_colLocationIdentifier.EditorPreferredWidth = 135;
			this.layoutViewField_colLocationIdentifier.Location = new System.Drawing.Point(0, 84);
			this.layoutViewField_colLocationIdentifier.Name = "layoutViewField_colLocationIdentifier";
			this.layoutViewField_colLocationIdentifier.Size = new System.Drawing.Size(267, 28);
			this.layoutViewField_colLocationIdentifier.TextSize = new System.Drawing.Size(121, 16);
			// 
			// layoutViewField_colPlantIdentifier
			// 
			resources.ApplyResources(this.layoutViewField_colPlantIdentifier, "layoutViewField_colPlantIdentifier");
			this.layoutViewField_colPlantIdentifier.EditorPreferredWidth = 135;
			this.layoutViewField_colPlantIdentifier.Location = new System.Drawing.Point(0, 56);
			this.layoutViewField_colPlantIdentifier.Name = "layoutViewField_colPlantIdentifier";
			this.layoutViewField_colPlantIdentifier.Size = new System.Drawing.Size(267, 28);
			this.layoutViewField_colPlantIdentifier.TextSize = new System.Drawing.Size(121, 16);
			// 
			// layoutViewField_colOrderNumber1
			// 
			resources.ApplyResources(this.layoutViewField_colOrderNumber1, "layoutViewField_colOrderNumber1");
			this.layoutViewField_colOrderNumber1.EditorPreferredWidth = 135;
			this.layoutViewField_colOrderNumber1.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colOrderNumber1.Name = "layoutViewField_colOrderNumber1";
			this.layoutViewField_colOrderNumber1.Size = new System.Drawing.Size(267, 28);
			this.layoutViewField_colOrderNumber1.TextSize = new System.Drawing.Size(121, 16);
			// 
			// layoutViewField_colSerialNumber1
			// 
			resources.ApplyResources(this.layoutViewField_colSerialNumber1, "layoutViewField_colSerialNumber1");
			this.layoutViewField_colSerialNumber1.EditorPreferredWidth = 135;
			this.layoutViewField_colSerialNumber1.Location = new System.Drawing.Point(0, 28);
			this.layoutViewField_colSerialNumber1.Name = "layoutViewField_colSerialNumber1";
			this.layoutViewField_colSerialNumber1.Size = new System.Drawing.Size(267, 28);
			this.layoutViewField_colSerialNumber1.TextSize = new System.Drawing.Size(121, 16);
			// 
			// layoutViewField_colState
			// 
			resources.ApplyResources(this.layoutViewField_colState, "layoutViewField_colState");
			this.layoutViewField_colState.EditorPreferredWidth = 20;
			this.layoutViewField_colState.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colState.Name = "layoutViewField_colState";
			this.layoutViewField_colState.Size = new System.Drawing.Size(274, 300);
			this.layoutViewField_colState.TextSize = new System.Drawing.Size(91, 13);
			// 
			// layoutViewField_colOrder
			// 
			resources.ApplyResources(this.layoutViewField_colOrder, "layoutViewField_colOrder");
			this.layoutViewField_colOrder.EditorPreferredWidth = 20;
			this.layoutViewField_colOrder.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colOrder.Name = "layoutViewField_colOrder";
			this.layoutViewField_colOrder.Size = new System.Drawing.Size(274, 300);
			this.layoutViewField_colOrder.TextSize = new System.Drawing.Size(91, 20);
			// 
			// layoutViewField_colOrderNumber
			// 
			resources.ApplyResources(this.layoutViewField_colOrderNumber, "layoutViewField_colOrderNumber");
			this.layoutViewField_colOrderNumber.EditorPreferredWidth = 20;
			this.layoutViewField_colOrderNumber.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colOrderNumber.Name = "layoutViewField_colOrderNumber";
			this.layoutViewField_colOrderNumber.Size = new System.Drawing.Size(274, 300);
			this.layoutViewField_colOrderNumber.TextSize = new System.Drawing.Size(124, 13);
			// 
			// layoutViewField_colSerialNumber
			// 
			resources.ApplyResources(this.layoutViewField_colSerialNumber, "layoutViewField_colSerialNumber");
			this.layoutViewField_colSerialNumber.EditorPreferredWidth = 20;
			this.layoutViewField_colSerialNumber.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colSerialNumber.Name = "layoutViewField_colSerialNumber";
			this.layoutViewField_colSerialNumber.Size = new System.Drawing.Size(274, 300);
			this.layoutViewField_colSerialNumber.TextSize = new System.Drawing.Size(124, 13);
			// 
			// layoutViewField_colBreakerSwitchState
			// 
			resources.ApplyResources(this.layoutViewField_colBreakerSwitchState, "layoutViewField_colBreakerSwitchState");
			this.layoutViewField_colBreakerSwitchState.EditorPreferredWidth = 20;
			this.layoutViewField_colBreakerSwitchState.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutViewField_colBreakerSwitchState.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colBreakerSwitchState.MaxSize = new System.Drawing.Size(48, 68);
			this.layoutViewField_colBreakerSwitchState.MinSize = new System.Drawing.Size(48, 68);
			this.layoutViewField_colBreakerSwitchState.Name = "layoutViewField_colBreakerSwitchState";
			this.layoutViewField_colBreakerSwitchState.Size = new System.Drawing.Size(274, 300);
			this.layoutViewField_colBreakerSwitchState.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutViewField_colBreakerSwitchState.TextSize = new System.Drawing.Size(0, 0);
			this.layoutViewField_colBreakerSwitchState.TextVisible = false;
			// 
			// layoutViewField_colUnitAddress
			// 
			resources.ApplyResources(this.layoutViewField_colUnitAddress, "layoutViewField_colUnitAddress");
			this.layoutViewField_colUnitAddress.EditorPreferredWidth = 20;
			this.layoutViewField_colUnitAddress.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colUnitAddress.Name = "layoutViewField_colUnitAddress";
			this.layoutViewField_colUnitAddress.Size = new System.Drawing.Size(274, 300);
			this.layoutViewField_colUnitAddress.TextSize = new System.Drawing.Size(102, 16);
			// 
			// CdcOverviewDisplayControl
			// 
			resources.ApplyResources(this, "$this");
			this.toolTipController.SetAllowHtmlText(this, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("$this.AllowHtmlText"))));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.gridControlBreaker);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FrameColor = System.Drawing.Color.Red;
			this.FrameWidth = 0;
			this.Name = "CdcOverviewDisplayControl";
			this.ShowFrame = false;
			this.siemensToolTip.SetSiemensToolTipContent(this, resources.GetString("$this.SiemensToolTipContent"));
			this.siemensToolTip.SetSiemensToolTipIcon(this, null);
			this.siemensToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.None);
			this.siemensToolTip.SetSiemensToolTipTitle(this, resources.GetString("$this.SiemensToolTipTitle"));
			this.toolTipController.SetTitle(this, resources.GetString("$this.Title"));
			this.TitleBackColor = System.Drawing.Color.Red;
			this.toolTipController.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.toolTipController.SetToolTipIconType(this, ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("$this.ToolTipIconType"))));
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSortBy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlBreaker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cdcOverviewDataBindingSource1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewBreaker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnitAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditSwitchState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditEndDeviceImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEndDeviceStatusPictureEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditDeviceId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemEndDeviceImageEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.item3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.item4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.item2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Group1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.item5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceCurrent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceVoltage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.item1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceFuseType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceBreakerStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceStatusImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_EndDeviceParingStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colDeviceAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colLocationIdentifier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPlantIdentifier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colOrderNumber1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colSerialNumber1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colOrder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colOrderNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colSerialNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colBreakerSwitchState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colUnitAddress)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Designer container, disposed in Dispose through Disposer.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds the localized sort entries; its text editor is hidden, so the user can only pick
		/// from the list.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxSortBy;
		private DevExpress.XtraGrid.GridControl gridControlBreaker;
		/// <summary>
		/// Multi-row, multi-select card view; user sorting and filtering are turned off, so the
		/// card order comes only from ReorderBreakers.
		/// </summary>
		private DevExpress.XtraGrid.Views.Layout.LayoutView layoutViewBreaker;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colState;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colOrderNumber;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colSerialNumber;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colLocationIdentifier;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colPlantIdentifier;
		/// <summary>
		/// Four state images assigned to the layout view and the tooltip controller.
		/// </summary>
		private ImageList imageListState;
		/// <summary>
		/// Its columns are cleared and handed to a new DeviceMappings on every InitObjects call.
		/// </summary>
		private RepositoryItemLookUpEdit repositoryItemLookUpEditDeviceId;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colOrder;
		/// <summary>
		/// Bound to ModbusAddress and edited with the spin editor; its card field is among the
		/// hidden items.
		/// </summary>
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colUnitAddress;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colOrderNumberEtu;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colSerialNumberEtu;
		/// <summary>
		/// Spin editor for addresses from 1 to 126 with at most three digits; Init also sets its
		/// edit mask to the same range.
		/// </summary>
		private RepositoryItemSpinEdit repositoryItemSpinEditUnitAddress;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colBreakerSwitchState;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditSwitchState;

		private SiemensToolTip siemensToolTip;
		/// <summary>
		/// Super-tip controller whose content is built in toolTipController_GetActiveObjectInfo.
		/// </summary>
		private DevExpress.Utils.ToolTipController toolTipController;
		private BarManager barManager;
		/// <summary>
		/// Added to the workbench's right toolbar in ShowItem and removed in Dispose.
		/// </summary>
		private Bar barRight;
		private BarButtonItem barButtonItemCollapse;
		private BarButtonItem barButtonItemExpand;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarButtonItem barButtonItemPing;
		private BarButtonItem barButtonItemCreate;
		private BarButtonItem barButtonItemUpload;
		private ImageList imageListGroupArrows;
		/// <summary>
		/// Its EditValue is the selected localized sort text; it starts as an empty string until
		/// FillOrderList sets item 0.
		/// </summary>
		private BarEditItem barEditItemOrderBy;
		/// <summary>
		/// Typed by the designer to CdcOverviewData; InitObjects assigns its data on every rebuild.
		/// </summary>
		private System.Windows.Forms.BindingSource cdcOverviewDataBindingSource1;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colEndDeviceImage;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditEndDeviceImage;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colEndDeviceName;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colEndDeviceType;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colEndDeviceCurrent;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colEndDeviceVoltage;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colEndDeviceFuseType;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colBreakerStatus;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colEndDeviceStatusImage;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemEndDeviceStatusPictureEdit;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colPairingStatus;
		private RepositoryItemImageEdit repositoryItemEndDeviceImageEdit;
		private DevExpress.XtraGrid.Columns.LayoutViewColumn colDeviceAddress;
		/// <summary>
		/// This field and the next five are listed in the view's hidden items, so their columns are
		/// not placed on the card.
		/// </summary>
		private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colOrder;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colState;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colUnitAddress;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colBreakerSwitchState;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colOrderNumber;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colSerialNumber;
        /// <summary>
        /// Card field of colOrderNumberEtu, placed inside Group1 together with the serial number,
        /// plant and location fields.
        /// </summary>
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colOrderNumber1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colSerialNumber1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colLocationIdentifier;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colPlantIdentifier;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceImage;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceName;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceType;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceCurrent;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceVoltage;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceFuseType;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceBreakerStatus;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceStatusImage;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_EndDeviceParingStatus;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colDeviceAddress;
		/// <summary>
		/// Template card that defines the field layout shared by every breaker card.
		/// </summary>
		private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
		private DevExpress.XtraLayout.EmptySpaceItem item3;
		private DevExpress.XtraLayout.SimpleSeparator item4;
		private DevExpress.XtraLayout.SimpleSeparator item2;
		/// <summary>
		/// Details group in the template card; it starts collapsed and is toggled by the collapse
		/// and expand buttons while m_IsTogglingExpand is set.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlGroup Group1;
		private DevExpress.XtraLayout.EmptySpaceItem item5;
		private DevExpress.XtraLayout.EmptySpaceItem item1;
	}
}
