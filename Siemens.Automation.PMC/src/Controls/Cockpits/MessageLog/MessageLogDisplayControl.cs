/*
 * Shows a device's message log as a grid and as a timeline calendar, and keeps the two in step.
 * ShowItem binds the control to a device, restores shared layout and per-device state from the
 * cockpit property bag, and registers for new messages. Dispose saves that state back and
 * unregisters. Entries reach MessageLogEntries from the online handler, from a file load or from a
 * memento. UpdateMessages then filters them by the toolbar buttons and binds them to one binding
 * source, which feeds both the grid and the scheduler storage. The range control, date navigator
 * and view combo set the time window, and UpdateCalendarFilter turns it into a timestamp filter
 * when the calendar toggle is down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraScheduler;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using EventArgs = System.EventArgs;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// The control implements IZoomView so that the range control can call ZoomIn and ZoomOut on
	/// it. The display constructor makes that link by setting rangeControl.ZoomView.
	/// </summary>
	public class MessageLogDisplayControl : DisplayControl, IZoomView
	{
		/// <summary>
		/// ShowItem sets this field. The reset buttons, the trace callbacks and Dispose all read
		/// it, so they rely on ShowItem having run first.
		/// </summary>
		private Device m_Device;
		/// <summary>
		/// This flag is true only inside UpdateMessages, and UpdateCalendarFilter returns early
		/// while it is set.
		/// </summary>
		private bool m_IsUpdateInProgress;

		/// <summary>
		/// Backing store for MessageLogEntries. It may hold null, which the property getter hides.
		/// </summary>
		private IMessageLogEntries m_MessageLogEntries;
		/// <summary>
		/// ShowItem creates the handler through MessageReader.GetHandler. It delivers messages
		/// through NewMessagesEvent and holds the read position (LastOID, LastEventValue) that
		/// MementoInstanceData saves and restores.
		/// </summary>
		private IMessagesOnlineHandler m_MessagesOnlineHandler;

		private IContainer components;
		private RangeControlScrollable rangeControl;
		private SchedulerControl schedulerControl;
		private SchedulerStorage schedulerStorage;
		private GridControl gridControl;
		private DateNavigator dateNavigator;
		private GridColumn colOID;
		private GridColumn colTimestamp;
		private GridColumn colText;
		private GridColumn colType;
		private LayoutControl layoutControl;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItemGridControl;
		private LayoutControlItem layoutControlItemCalendar;
		private LayoutControlItem layoutControlItemRangeControl;
		private LayoutControlGroup layoutControlGroupGridControl;
		private LayoutControlGroup layoutControlGroupCalendar;
		private RepositoryItemImageComboBox repositoryItemImageComboBoxType;
		private ImageList imageListTypes;
		private ImageList imageListTimestampState;
		private GridView gridViewDetails;
		private GridColumn colCategory;
		private GridColumn colDisplayName;
		private GridColumn colValue;
		private GridColumn colCategoryMessage;
		private DevExpress.Utils.ToolTipController toolTipController;
		private RepositoryItemImageComboBox repositoryItemImageComboBoxDateTime;
		private SplitterItem splitterItem2;
		private SplitterItem splitterItem1;
		private BarManager barManager;
		private Bar barRight;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarButtonItem barButtonItemFilterInformation;
		private BarButtonItem barButtonItemFilterWarning;
		private BarButtonItem barButtonItemFilterAlert;
		private BarButtonItem barButtonItemNow;
		private BarButtonItem barButtonItemBegin;
		private BarButtonItem barButtonItemEnd;
		private BarButtonItem barButtonItemAll;
		private BarEditItem barEditItemSelectView;
		private RepositoryItemImageComboBox repositoryItemImageComboBoxSelectView;
		private BarButtonItem barButtonItemUpload;
		private BarButtonItem barButtonItemExport;
		private BarButtonItem barButtonItemLoadFile;
		/// <summary>
		/// The field is internal rather than private, so other code in the same assembly can reach
		/// the main message grid view.
		/// </summary>
		internal GridView gridViewMessages;
		private BarCheckItem barCheckItemApplyCalendarFilter;
		/// <summary>
		/// This one binding source is the data source of the grid and also of the scheduler storage
		/// appointments, as wired in InitializeComponent.
		/// </summary>
		private BindingSource bindingSourceMessageLogEntry;
		private BarButtonItem barButtonItemResetLog;
		private BarButtonItem barButtonItemResetTripAndLog;
		private BarButtonItem barButtonItemPowerQualityvents;
		private PopupControlContainer popupControlContainerProject;
		/// <summary>
		/// The list holds the three event-kind check boxes shown in the drop-down of the event
		/// button. FilterMessagesInGrid and MementoTypeData read items 0 to 2 by index.
		/// </summary>
		private CheckedListBoxControl checkedListBoxControl;

		/// <summary>
		/// Every read in this control goes through this property, so the methods that follow can
		/// rely on a non-null collection.
		/// </summary>
		private IMessageLogEntries MessageLogEntries
		{
			get
			{
				// The getter never returns null: when no entries are stored it hands out a new
				// empty collection, so callers can read Count and run Min or Max checks without a
				// null test. The setter may still store null.
				return m_MessageLogEntries ?? new MessageLogEntries();
			}
			set
			{
				m_MessageLogEntries = value;
			}
		}

		/// <summary>
		/// The value decides whether the category column is shown, and it also selects which shared
		/// layout memento key ShowItem and Dispose use.
		/// </summary>
		private bool IsCategoryVisible
		{
			get
			{
				if (m_Device == null)
				{
					return true;
				}
				// With no device, the category column is shown.
				return m_Device is MCCBDevice || m_Device is BDSDevice;
			}
		}

		/// <summary>
		/// This constructor only builds the components, so no workbench, device or handler is set.
		/// Dispose skips its save and unhook steps when Workbench is null.
		/// </summary>
		public MessageLogDisplayControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runtime constructor. Besides building the components, it links zooming, fills the
		/// combos, starts in Week view and follows the load/save feature toggle.
		/// </summary>
		[UsedImplicitly]
		public MessageLogDisplayControl([NotNull] Business.Properties.Display display, bool configurationMode)
			: base(display, configurationMode)
		{
			InitializeComponent();

			// The range control's zoom gestures are routed to this control's ZoomIn and ZoomOut.
			rangeControl.ZoomView = this;

			// Both combos are filled from the values of their enums, and ChangeCulture refills
			// them.
			repositoryItemImageComboBoxSelectView.Items.AddEnumWithImageIndex<MessageLogViewType>();
			repositoryItemImageComboBoxType.Items.AddEnumWithImageIndex<MessageLogType>();

			// SetViewType also enables the range-control scales that match Week and sets the
			// scheduler's active view.
			SetViewType(MessageLogViewType.Week);

			// Dispose removes this subscription, as long as a workbench exists.
			FeatureToggle.LoadSaveLogs.IsActiveEvent+= OnLoadSaveLogsOnIsActiveEvent;
			// The current toggle state is fired once, so the load button's visibility is right
			// from the start.
			FeatureToggle.LoadSaveLogs.FireIsActiveEvent ();
		}

		/// <summary>
		/// Reapplies localized resources and rebuilds every culture-dependent text: the combo
		/// captions, the bound rows, the find panel and the category column.
		/// </summary>
		public override void ChangeCulture(CultureInfo culture)
		{
			// The grid localizer is set before the base culture change, so grid texts are created
			// in the new language.
			GridLocalizer.Active = new CustomGridLocalizer();
			base.ChangeCulture(culture);

			new ApplyResources(this).Do(culture);
			
			// The items are cleared and added again so that their captions come from the new
			// culture.
			repositoryItemImageComboBoxSelectView.Items.Clear();
			repositoryItemImageComboBoxSelectView.Items.AddEnumWithImageIndex<MessageLogViewType>();

			repositoryItemImageComboBoxType.Items.Clear();
			repositoryItemImageComboBoxType.Items.AddEnumWithImageIndex<MessageLogType>();
			
			// Rebinding runs the toolbar filters again over the current entries.
			UpdateMessages();
			// The find panel is hidden and shown again so it is rebuilt with the new culture's
			// texts.
			if (gridViewMessages.FindPanelVisible)
			{
				gridViewMessages.HideFindPanel();
				gridViewMessages.ShowFindPanel();
			}
			// This is set again because applying the resources may have changed column visibility.
			colCategoryMessage.Visible = IsCategoryVisible;
			RefreshData();
		}

		/// <summary>
		/// Applies the device's resources to the entries, collapses any open detail rows and
		/// reloads the grid from its data source. ShowItem and ChangeCulture both call it.
		/// </summary>
		public override void RefreshData()
		{
			base.RefreshData();
			(MessageLogEntries ?? new MessageLogEntries()).ApplyResource(m_Device);
			// Expanded detail views are closed before the grid reloads its rows.
			gridViewMessages.CollapseAllDetails();
			gridControl.RefreshDataSource();
		}

		/// <summary>
		/// Binds the view to a device and must run before any toolbar handler. The order is:
		/// toolbar, device, stored entries, handler, type memento, instance memento, button states,
		/// then binding and column setup.
		/// </summary>
		public override void ShowItem(ProjectItem item)
		{
			Workbench.AddToRightToolbar(barRight);

			// The cast throws if the item is not a Device.
			m_Device = (Device)item;
			m_Device.InitializeBoilerPlates();

			// Entries are stored under the device ID. A null result is covered by the
			// MessageLogEntries getter, which returns an empty list.
			MessageLogEntries = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<IMessageLogEntries>(m_Device.ID.ToString());
			// The handler is created with the entries restored from the bag, and the instance
			// memento below then sets LastOID and LastEventValue on it. For that reason it must
			// exist before the memento is restored.
			m_MessagesOnlineHandler = MessageReader.GetHandler(this, m_Device, MessageLogEntries);
			m_MessagesOnlineHandler.Register(NewMessagesEvent);

			// Layout and filter settings are shared per device type through this key. It is only
			// "TypeData:True" or "TypeData:False", so all device kinds that show the category
			// column share one layout.
			var memento = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoTypeData>(string.Concat("TypeData:", IsCategoryVisible.ToString()));
			if (memento != null)
			{
				memento.Restore(this);
			}
			// Entries, range and zoom are kept per device ID, so reopening the same device brings
			// back its log and scroll position.
			MementoInstanceData instanceMmemento = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<MementoInstanceData>("InstanceData:" + m_Device.ID);
			if (instanceMmemento != null)
			{
				instanceMmemento.Restore(this);
			}

			// The button is shown only when the parameter set defines ResetEventLog, and the click
			// handler later looks up the command by that same key.
			barButtonItemResetLog.Visibility = m_Device.GetParameterSet().DictionaryCommands.ContainsKey("ResetEventLog") ? BarItemVisibility.Always : BarItemVisibility.Never;
			// Breaker devices may reset the event log only over the front interface. Every other
			// device always has the button enabled.
			barButtonItemResetLog.Enabled = !(m_Device is BreakerDevice) || m_Device.Handle.Communication.DeviceInterface == DeviceInterface.Front;
			// The same rule applies with the DelLogs key, which
			// barButtonItemResetTripAndLog_ItemClick uses.
			barButtonItemResetTripAndLog.Visibility = m_Device.GetParameterSet().DictionaryCommands.ContainsKey("DelLogs") ? BarItemVisibility.Always : BarItemVisibility.Never;
			// The event-kind filter button exists only for PAC4200. FilterMessagesInGrid applies
			// that filter only while the button is visible.
			barButtonItemPowerQualityvents.Visibility = m_Device.Handle.TypeId == TypeId.PAC4200 ? BarItemVisibility.Always : BarItemVisibility.Never;

            // The ATC device types hide the OID column; all others show it first.
            if (m_Device.Handle.TypeId == TypeId.ATC6500 || m_Device.Handle.TypeId == TypeId.ATC6300 || m_Device.Handle.TypeId == TypeId.ATC5300)
            {
                colOID.Visible = false;
            }
            else
            {
                colOID.Visible = true;
                colOID.VisibleIndex = 0;
            }

            // Binding happens after both mementos, so the restored filter buttons and entries take
            // effect in a single pass.
            UpdateMessages();
			RefreshData();
			colCategoryMessage.Visible = IsCategoryVisible;
			// This runs after the button visibilities are set. Nothing else in this control
			// changes the enabled state of the trip-and-log button, so once disabled it stays
			// disabled.
			DisableCommandsForTd400 ();
		}

		/// <summary>
		/// Only the Sentron3WL-behind-TD400 case is handled. In every other case the button keeps
		/// its current enabled state.
		/// </summary>
		private void DisableCommandsForTd400 ()
		{
			// The trip-and-log reset stays disabled for a Sentron3WL behind a TD400 gateway whose
			// firmware value is 1.2 or lower.
			if (m_Device.Handle.TypeId == TypeId.Sentron3WL && m_Device.Handle.GetGatewayParent ().IsNotNull () && m_Device.Handle.GetGatewayParent ().TypeId == TypeId.TD400) 
			{
				// The gateway's Firmware property is converted to a double before the comparison,
				// so a value of 1.1 or 1.2 disables the button and 1.3 leaves it as it is.
				if (m_Device.Handle.GetGatewayParent ().GetRawBody ().ParameterSetProperties.Get<Business.Properties.IProperty> ("Firmware").Value.ToDouble () <= 1.2) {
					barButtonItemResetTripAndLog.Enabled = false;
				}
			}
		}

		public override void Close()
		{
			// Close disposes first, which saves the mementos and removes the toolbar before the
			// base close runs.
			Dispose();
			base.Close();
		}

		/// <summary>
		/// The disposing path unhooks events, writes both mementos, releases the device's boiler
		/// plates and removes the toolbar, in that order. The base dispose then runs in every case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (Workbench != null)
				{
					// Events are unhooked and state is saved only when a workbench exists. The
					// designer constructor runs without one, and m_Device and the handler are then
					// unset.
					FeatureToggle.LoadSaveLogs.IsActiveEvent-= OnLoadSaveLogsOnIsActiveEvent;
					// Unregistering stops the handler from calling NewMessagesEvent on this
					// control once it is disposed.
					m_MessagesOnlineHandler.Unregister(NewMessagesEvent);
					// The type and instance keys match the ones ShowItem reads, so the next
					// ShowItem for a device of this kind, or for the same device, restores them.
					Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(string.Concat("TypeData:", IsCategoryVisible.ToString()), new MementoTypeData(this));
					Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(string.Concat("InstanceData:", m_Device.ID.ToString()), new MementoInstanceData(this));

					// This pairs with the InitializeBoilerPlates call in ShowItem.
					m_Device.DisposeBoilerPlates();

					Workbench.RemoveFromRightToolbar(barRight);
				}

				// The designer container is disposed here, which also disposes the binding source,
				// the bar manager and the image lists it owns.
				Disposer.Dispose(components);
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The handler decides which channels this view keeps checked in. None of them is reported
		/// as a keep-alive channel.
		/// </summary>
		public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
		{
			firstIsKeepAliveChannel = false;
			return m_MessagesOnlineHandler.GetCheckedInChannels();
		}

		/// <summary>
		/// The range control is redrawn after a resize. The null test lets this run before
		/// rangeControl has been created.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (rangeControl != null)
			{
				rangeControl.Refresh();
			}
		}

		void IZoomView.ZoomIn()
		{
			int viewType = (int)barEditItemSelectView.EditValue;
			// Zooming steps by the numeric value of MessageLogViewType, so the enum order defines
			// the zoom order.
			viewType++;
			if (Enum.IsDefined(typeof(MessageLogViewType), viewType))
			{
				SetViewType((MessageLogViewType)viewType);
			}
		}

		/// <summary>
		/// Works like ZoomIn but steps one value down. At the lowest defined view type,
		/// Enum.IsDefined fails and nothing changes.
		/// </summary>
		void IZoomView.ZoomOut()
		{
			int viewType = (int)barEditItemSelectView.EditValue;
			viewType--;
			if (Enum.IsDefined(typeof(MessageLogViewType), viewType))
			{
				SetViewType((MessageLogViewType)viewType);
			}
		}

		/// <summary>
		/// Shows or hides the load-from-file button according to the toggle state. BeginUpdate and
		/// EndUpdate wrap the change so the bar updates once.
		/// </summary>
		private void OnLoadSaveLogsOnIsActiveEvent(object s, EventArgs<bool> e)
		{
			barManager.BeginUpdate();
			try
			{
				barButtonItemLoadFile.Visibility = e.Value ? BarItemVisibility.Always : BarItemVisibility.Never;
			}
			finally
			{
				barManager.EndUpdate();
			}
		}

		/// <summary>
		/// The three severity buttons and the event-kind button share this handler. Each toggle
		/// rebuilds the filtered list from all entries.
		/// </summary>
		private void barButtonItemFilter_DownChanged(object sender, ItemClickEventArgs e)
		{
			FilterMessagesInGrid();
		}

		/// <summary>
		/// The selected range is left as it is. Only the scheduler moves to today, and the calendar
		/// filter is applied again with the current range.
		/// </summary>
		private void barButtonItemNow_ItemClick(object sender, ItemClickEventArgs e)
		{
			schedulerControl.GoToToday();
			UpdateCalendarFilter();
		}

		private void barButtonItemBegin_ItemClick(object sender, ItemClickEventArgs e)
		{
			SelectBegin();
		}

		private void barButtonItemEnd_ItemClick(object sender, ItemClickEventArgs e)
		{
			SelectEnd();
		}

		private void barButtonItemAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			SelectAllData();
		}

		/// <summary>
		/// The handler reads every event from the device, and the results come back through
		/// NewMessagesEvent.
		/// </summary>
		private void barButtonItemUpload_ItemClick(object sender, ItemClickEventArgs e)
		{
			m_MessagesOnlineHandler.ReadAllEvents();
		}

		private void barButtonItemResetLog_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The command is looked up at click time with the same key that made the button
			// visible in ShowItem.
			m_Device.CmdDeviceAction(m_Device.GetParameterSet().DictionaryCommands["ResetEventLog"] as Business.Properties.Command, null);
		}

		private void barButtonItemResetTripAndLog_ItemClick(object sender, ItemClickEventArgs e)
		{
			m_Device.CmdDeviceAction(m_Device.GetParameterSet().DictionaryCommands["DelLogs"] as Business.Properties.Command, null);
		}

		private void barButtonItemExport_ItemClick(object sender, ItemClickEventArgs e)
		{
			new MessageLogExporter(gridViewMessages, colTimestamp).Export();
		}

		private void barButtonItemLoadFile_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Three file prompts run in a fixed order: trip log, switch log, then event log.
			byte[] tripBytes = FileOperationHelpers.ReadBinaryFile("Load Trip Log");
			TripLogEntries tripLog = new TripLogEntries(tripBytes, null);
			byte[] switchBytes = FileOperationHelpers.ReadBinaryFile("Load Switch Log");
			SwitchLogEntries switchLog = new SwitchLogEntries(switchBytes);
			byte[] bytes = FileOperationHelpers.ReadBinaryFile("Load Event Log");
			// Each byte array from ToByteArrays becomes one entry through MessageLogEntryFactory.
			MessageLogEntries eventLog = new MessageLogEntries(bytes.ToByteArrays().Select(x => MessageLogEntryFactory.CreateMessageLogEntry(x, true)));

			// Trip and switch entries are keyed by OID value. ToDictionary throws on a duplicate
			// OID in either file.
			MessageLogEntries = Cockpits.MessageLog.MessageLogEntries.MergeMessageLogEntries(eventLog, tripLog.ToDictionary(x => x.OID.Value, x => x), switchLog.ToDictionary(x => x.OID.Value, x => x), false);
			// The merged list replaces the current one. The whole range is then selected so every
			// loaded entry is in view.
			UpdateMessages();
			SelectAllData();
		}

		private void barCheckItemApplyCalendarFilter_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			UpdateCalendarFilter();
		}

		/// <summary>
		/// SetViewType itself writes EditValue, so a change made there comes back through this
		/// handler with the same value.
		/// </summary>
		private void barEditItemSelectView_EditValueChanged(object sender, EventArgs e)
		{
			SetViewType((MessageLogViewType)barEditItemSelectView.EditValue);
		}

		private void dateNavigator_EditDateModified(object sender, EventArgs e)
		{
			SchedulerOptionsRangeControl scaleBased = (SchedulerOptionsRangeControl)rangeControl.ClientOptions;
			// Clamp the calendar selection to the range control's limits. One day is added to
			// SelectionEnd because it marks the start of the last selected day. Selecting days 5
			// to 7 therefore gives the range from day 5 to day 8 at midnight.
			DateTime selectedBegin = new DateTime(Math.Max(scaleBased.RangeMinimum.Ticks, dateNavigator.SelectionStart.Ticks));
			DateTime selectedEnd = new DateTime(Math.Min(scaleBased.RangeMaximum.Ticks, (dateNavigator.SelectionEnd + TimeSpan.FromDays(1)).Ticks));
			// An empty or inverted range is ignored, which happens when the selection lies wholly
			// outside the range limits.
			if (selectedBegin < selectedEnd)
			{
				rangeControl.SelectedRange = new RangeControlRange(selectedBegin, selectedEnd);
			}
		}

		private void gridViewMessages_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (e.Column == colTimestamp)
			{
				IMessageLogEntry entry = gridViewMessages.GetRow(e.RowHandle) as IMessageLogEntry;
				if (entry != null)
				{
					RepositoryItemImageComboBox comboBox = new RepositoryItemImageComboBox();
					comboBox.SmallImages = imageListTimestampState;
					comboBox.LargeImages = imageListTimestampState;
					comboBox.GlyphAlignment = HorzAlignment.Far;

					// Each timestamp cell gets its own one-item combo box, keyed by the row's
					// DateTimeState. The state icon then shows next to the time, and the enum
					// value is the image index.
					ImageComboBoxItem item = new ImageComboBoxItem(entry.DateTime.ToString(), entry.DateTime, (int)entry.DateTimeState);
					comboBox.Items.Add(item);
					// NullText shows the date in the short date pattern of the current culture.
					comboBox.NullText = string.Format("{0:d}", entry.DateTime);
					e.RepositoryItem = comboBox;
				}
			}
		}

		private void gridViewMessages_ColumnFilterChanged(object sender, EventArgs e)
		{
			// If the user clears the timestamp filter in the grid, the calendar-filter toggle is
			// released so the toggle and the grid stay in step.
			if (colTimestamp.FilterInfo.FilterString.IsNullOrEmpty())
			{
				barCheckItemApplyCalendarFilter.Down = false;
			}
		}

		/// <summary>
		/// When the selected range changes, the visible range is first widened and the grid filter
		/// is then rebuilt from the new selection.
		/// </summary>
		private void rangeControl_RangeChanged(object sender, RangeControlRangeEventArgs range)
		{
			UpdateRangeControl();
			UpdateCalendarFilter();
		}

		/// <summary>
		/// The combo's current view type is applied again after the scheduler switches views, which
		/// restores the matching scales and active view.
		/// </summary>
		private void schedulerControl_ActiveViewChanged(object sender, EventArgs e)
		{
			SetViewType((MessageLogViewType)barEditItemSelectView.EditValue);
		}

		private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl == gridControl)
			{
				// Hit testing uses the focused view, which can be a detail view. Only a cell in
				// the main view's timestamp column matches the test that follows.
				GridHitInfo hitInfo = ((GridView)gridControl.FocusedView).CalcHitInfo(e.ControlMousePosition);
				if (hitInfo.Column == colTimestamp && hitInfo.InRowCell)
				{
					IMessageLogEntry entry = gridViewMessages.GetRow(hitInfo.RowHandle) as IMessageLogEntry;
					if (entry != null)
					{
						DateTimeState dateTimeState = entry.DateTimeState;
						// The text includes the row handle and the column, so the tooltip
						// controller sees each cell as a separate object and refreshes when the
						// mouse moves to another row.
						string text = hitInfo.RowHandle.ToString(CultureInfo.InvariantCulture) + " - " + hitInfo.Column;
						// The date and time in the general pattern form the tooltip text, and the
						// localized name of the state forms its title.
						e.Info = new ToolTipControlInfo(text, entry.DateTime.ToString("G"), dateTimeState.GetAttributeOfType<LocalizedNameAttribute>().DisplayName);
						// The image index is the DateTimeState value, the same mapping the
						// timestamp cell's combo uses.
						e.Info.ToolTipImage = imageListTimestampState.Images[(int)dateTimeState];
					}
				}
			}
		}

		/// <summary>
		/// The online handler calls this method. Each accepted call replaces the entire entry list,
		/// rebinds it and jumps to the latest day before writing a trace.
		/// </summary>
		private void NewMessagesEvent(NewMessageEventArgs e)
		{
			// On an incremental update, an empty or null message set is ignored and the current
			// view is kept.
			if (e.Update)
			{
				if (e.AllMessages != null && e.AllMessages.Count > 0)
				{
					MessageLogEntries = e.AllMessages;
					UpdateMessages();
					SelectEnd();
					// The trace for an update reports the count and time span of the new messages
					// only, not of the whole log.
					var minTime = e.NewMessages.Select(x => x.DateTime).Min();
					var maxTime = e.NewMessages.Select(x => x.DateTime).Max();
					int count = e.NewMessages.Count;
					// The trace text is built lazily through the lambda, from values captured in
					// locals here.
					AddTrace(() => string.Format(Resource.NewMessagesUpdatedDetails_CAT_MESSAGE, count, minTime, maxTime));
				}
			}
			else
			{
				// On a full read, the list is replaced even when it is empty, and the trace
				// reports that no messages exist.
				MessageLogEntries = e.AllMessages;
				UpdateMessages();
				SelectEnd();
				if (MessageLogEntries.Count == 0)
				{
					AddTrace(() => Resource.NoMessagesAvailable_CAT_MESSAGE);
				}
				else
				{
					var minTime = MessageLogEntries.Select(x => x.DateTime).Min();
					var maxTime = MessageLogEntries.Select(x => x.DateTime).Max();
					int count = MessageLogEntries.Count;
					AddTrace(() => string.Format(Resource.MessagesUpdatedDetails_CAT_MESSAGE, count, minTime, maxTime));
				}
			}
		}

		/// <summary>
		/// Each trace carries two callbacks built on the device handle. One marks the device among
		/// the project items, and the other navigates to its Message topic.
		/// </summary>
		private void AddTrace([NotNull] Func<string> createMessage, [CanBeNull] Func<TraceMessageType> messageType = null)
		{
			FeedbackHandler.Trace(createMessage, () => CommandProcessor.Instance.Do(new CommandMarkItems (new IProjectItemHandle[] { m_Device.Handle })), () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = m_Device.Handle, Topic = "Message" }, NavigationCommand.Default)), messageType);
		}

		/// <summary>
		/// SelectBegin and SelectEnd share this method. It resets to the full range, restores the
		/// user's view type, and then lets doSelect narrow the selection using the earliest and
		/// latest entry times. Drawing is suspended until the end so the intermediate states are
		/// not painted.
		/// </summary>
		private void Select(Action<DateTime, DateTime> doSelect)
		{
			this.SuspendDrawing();
			try
			{
				// The view type is captured first because SelectAllData changes it; it is set back
				// after the full range has been applied.
				MessageLogViewType messageLogViewType = (MessageLogViewType)barEditItemSelectView.EditValue;

				SelectAllData();
				// Pending messages are processed so the range control takes the full range before
				// the view type and the narrower selection are set.
				Application.DoEvents();

				SetViewType(messageLogViewType);

				IMessageLogEntries entries = MessageLogEntries;
				if (entries.Count > 0)
				{
					DateTime min = entries.Select(x => x.DateTime).Min();
					DateTime max = entries.Select(x => x.DateTime).Max();
					// doSelect receives the full timestamps. The callers cut them to midnight
					// themselves.
					doSelect(min, max);

					UpdateRangeControl();
				}
				else
				{
					// With no entries, the range set by SelectAllData stays and only the scheduler
					// moves to today.
					schedulerControl.GoToToday();
				}
				// The timestamp filter is rebuilt from whatever selection the steps above have
				// left.
				UpdateCalendarFilter();
			}
			finally
			{
				this.ResumeDrawing();
			}			
		}

		/// <summary>
		/// Each call multiplies the current factor. Starting from 10, two calls give 12 and then
		/// 14.4, unless ValidateScale caps the value.
		/// </summary>
		private void UpdateRangeControl()
		{
			try 
			{
				// The visible range is widened by 20 percent, and ValidateScale keeps the factor
				// within the allowed bounds. An exception here is only logged so that a scale the
				// client refuses does not stop the selection.
				rangeControl.VisibleRangeScaleFactor = rangeControl.Client.ValidateScale(rangeControl.VisibleRangeScaleFactor * 1.2);
			} catch {
				logger.Error ("Error: MessageLogDisplayControl UpdateRangeControl");
			}
		}

		/// <summary>
		/// Sets the range limits and the selection to cover all entries, choosing the view type by
		/// the span in whole days. For example, entries from March 3 to March 20 are 17 days apart,
		/// so the Month branch selects March 2 to March 21.
		/// </summary>
		private void SelectAllData()
		{
			IMessageLogEntries entries = MessageLogEntries;
			DateTime today = DateTime.Now;
			// With no entries, both ends fall back to today, so the view shows a one-day window
			// around the current date.
			DateTime minTime = entries.Count == 0 ? today : entries.Select(x => x.DateTime).Min();
			// Both ends are cut to midnight, so delta is a whole number of days.
			DateTime minDateTime = new DateTime(minTime.Year, minTime.Month, minTime.Day);
			DateTime maxTime = entries.Count == 0 ? today : entries.Select(x => x.DateTime).Max();
			DateTime maxDateTime = new DateTime(maxTime.Year, maxTime.Month, maxTime.Day);

			TimeSpan delta = maxDateTime - minDateTime;
			if (delta > TimeSpan.FromDays(30))
			{
				if (delta > TimeSpan.FromDays(365))
				{
					// For spans over a year, only the last twelve months are shown. If the latest
					// entry is in month M of year Y, the range starts on the first of M in year
					// Y-1.
					minDateTime = new DateTime(maxDateTime.Year - 1, maxDateTime.Month, 1);
					SetViewType(MessageLogViewType.Year);
				}
				else
				{
					// For example, entries from 2 February to 20 April span 77 days. The selection
					// then runs from 1 February to 30 April in Month view.
					minDateTime = new DateTime(minDateTime.Year, minDateTime.Month, 1);
					SetViewType(MessageLogViewType.Month);
				}

				// This yields the last day of the latest entry's month. For December it is the
				// 31st, through the rollover to January 1 of the next year.
				maxDateTime = new DateTime(maxDateTime.Year + (maxDateTime.Month == 12 ? 1 : 0), maxDateTime.Month == 12 ? 1 : (maxDateTime.Month + 1), 1) - TimeSpan.FromDays(1);
			}
			else if (delta > TimeSpan.FromDays(7))
			{
				// Shorter spans are padded by one day on each side, so entries at the edges are
				// not cut off.
				minDateTime = new DateTime(minDateTime.Year, minDateTime.Month, minDateTime.Day) - TimeSpan.FromDays(1);
				maxDateTime = new DateTime(maxDateTime.Year, maxDateTime.Month, maxDateTime.Day) + TimeSpan.FromDays(1);
				SetViewType(MessageLogViewType.Month);
			}
            else if (delta > TimeSpan.FromDays(1))
            {
                // Spans of more than one day and up to seven days use Week view with one day of
                // padding on each side.
                minDateTime = new DateTime(minDateTime.Year, minDateTime.Month, minDateTime.Day) - TimeSpan.FromDays(1);
                maxDateTime = new DateTime(maxDateTime.Year, maxDateTime.Month, maxDateTime.Day) + TimeSpan.FromDays(1);
                SetViewType(MessageLogViewType.Week);
            }
			else
			{
				// A span of one day or less, including a single entry or an empty log, also uses
				// Week view. One entry on 9 May gives a selection from 8 May to 10 May.
				minDateTime = new DateTime(minDateTime.Year, minDateTime.Month, minDateTime.Day) - TimeSpan.FromDays(1);
				maxDateTime = new DateTime(maxDateTime.Year, maxDateTime.Month, maxDateTime.Day) + TimeSpan.FromDays(1);
				SetViewType(MessageLogViewType.Week);
			}

			// The outer bounds start at the first day of the earliest entry's month, but never
			// later than today. They end one day after the later of today and the selection end,
			// so Now stays reachable.
			DateTime rangeMin = new DateTime(minTime.Year, minTime.Month, 1);
			rangeMin = rangeMin > today ? today : rangeMin;
			DateTime rangeMax = (maxDateTime < today ? today : maxDateTime) + TimeSpan.FromDays(1);

			// The limits are written only when the client uses the scheduler options. The
			// selection below is set in either case.
			SchedulerOptionsRangeControl scaleBased = rangeControl.ClientOptions as SchedulerOptionsRangeControl;
			if (scaleBased != null)
			{
				scaleBased.RangeMinimum = rangeMin;
				scaleBased.RangeMaximum = rangeMax;
			}
			// The limits are written first, so the new selection lies within them. The visible
			// range is widened afterwards.
			rangeControl.SelectedRange = new RangeControlRange(minDateTime, maxDateTime);
			UpdateRangeControl();
		}

		/// <summary>
		/// Selects the first day that has entries and scrolls the timeline to its start.
		/// </summary>
		private void SelectBegin()
		{
			Select((min, max) => {
                DateTime minDateTime = new DateTime(min.Year, min.Month, min.Day);
				try {
					// A one-day window on the first entry's day. A rejected range is logged and
					// the scroll position is still moved.
					rangeControl.SelectedRange = new RangeControlRange(minDateTime, minDateTime + TimeSpan.FromDays(1));				
				} catch {
					logger.Error ("Error: MessageLogDisplayControl Select Begin");
				}
				// Position 0 scrolls the timeline to its start; 0.99 scrolls it close to its end.
				rangeControl.VisibleRangeStartPosition = 0;
			});
		}

		/// <summary>
		/// Selects the day of the latest entry and scrolls the timeline close to its end. An entry
		/// at 14:30 on 9 May gives the range from 9 May 00:00 to 10 May 00:00.
		/// </summary>
		private void SelectEnd()
		{
			Select((min, max) => {
				DateTime maxDateTime = new DateTime(max.Year, max.Month, max.Day);
				try {
					rangeControl.SelectedRange = new RangeControlRange(maxDateTime, maxDateTime + TimeSpan.FromDays(1));		
				} catch {
					logger.Error ("Error: MessageLogDisplayControl SelectEnd");
				}
				rangeControl.VisibleRangeStartPosition = 0.99;
			});
		}

		/// <summary>
		/// Maps each of the four view types to a scheduler view and to the set of enabled
		/// range-control scales, then records the type in the combo. If the client is not a
		/// scheduler range control, only the combo value is recorded.
		/// </summary>
		private void SetViewType(MessageLogViewType messageLogViewType)
		{
			// If the client is not a scheduler range control, only the combo value is recorded and
			// no scales are changed.
			SchedulerOptionsRangeControl options = rangeControl.ClientOptions as SchedulerOptionsRangeControl;
			if (options == null)
			{
				// The early return leaves the scheduler's view and scales as they are.
				barEditItemSelectView.EditValue = messageLogViewType;
				return;
			}
			switch (messageLogViewType)
			{
				case MessageLogViewType.Year:
					schedulerControl.ActiveViewType = SchedulerViewType.Month;
					// Scale indices follow the order they were added in InitializeComponent: 0
					// Year, 1 Quarter, 2 Month, 3 Week, 4 Day, 5 Hour, 6 fifteen minutes.
					// Reordering those Add calls changes every case here.
					options.Scales[0].Enabled = true;
					options.Scales[1].Enabled = false;
					options.Scales[2].Enabled = true;
					options.Scales[3].Enabled = false;
					options.Scales[4].Enabled = false;
					options.Scales[5].Enabled = false;
					options.Scales[6].Enabled = false;
					break;
				case MessageLogViewType.Month:
					// Month enables only the Month and Day scales.
					schedulerControl.ActiveViewType = SchedulerViewType.Month;
					options.Scales[0].Enabled = false;
					options.Scales[1].Enabled = false;
					options.Scales[2].Enabled = true;
					options.Scales[3].Enabled = false;
					options.Scales[4].Enabled = true;
					options.Scales[5].Enabled = false;
					options.Scales[6].Enabled = false;
					break;
				case MessageLogViewType.Week:
					// Week uses the scheduler's Day view with the Week and Day scales.
					schedulerControl.ActiveViewType = SchedulerViewType.Day;
					options.Scales[0].Enabled = false;
					options.Scales[1].Enabled = false;
					options.Scales[2].Enabled = false;
					options.Scales[3].Enabled = true;
					options.Scales[4].Enabled = true;
					options.Scales[5].Enabled = false;
					options.Scales[6].Enabled = false;
					break;
				case MessageLogViewType.Day:
					// Day enables the Day and Hour scales. The fifteen-minute scale at index 6 is
					// disabled in every case.
					schedulerControl.ActiveViewType = SchedulerViewType.Day;
					options.Scales[0].Enabled = false;
					options.Scales[1].Enabled = false;
					options.Scales[2].Enabled = false;
					options.Scales[3].Enabled = false;
					options.Scales[4].Enabled = true;
					options.Scales[5].Enabled = true;
					options.Scales[6].Enabled = false;
					break;
				default:
					// Any value outside the four view types throws. ZoomIn and ZoomOut check
					// Enum.IsDefined before calling, so they stop at Year and Day.
					throw new ArgumentOutOfRangeException("messageLogViewType");
			}
			// The combo value is written last, after the scales are set.
			barEditItemSelectView.EditValue = messageLogViewType;
		}

		/// <summary>
		/// Builds the timestamp filter from the range control's current selection, or clears it
		/// when the calendar toggle is up. The range handler, the Now button and Select all call
		/// it.
		/// </summary>
		private void UpdateCalendarFilter()
		{
			// Skipped while UpdateMessages rebinds the data, and when there are no entries, so no
			// filter is built from an unset range.
			if (m_IsUpdateInProgress || MessageLogEntries.Count == 0)
			{
				return;
			}

			if (barCheckItemApplyCalendarFilter.Down)
			{
				DateTime min = (DateTime)rangeControl.SelectedRange.Minimum;
				DateTime max = (DateTime)rangeControl.SelectedRange.Maximum;
				// The filter is half-open, from min inclusive to max exclusive. A one-day
				// selection therefore covers exactly that day's entries.
				ColumnFilterInfo columnFilterInfo = new ColumnFilterInfo((new OperandProperty("DateTime") >= new OperandValue(min) & new OperandProperty("DateTime") < new OperandValue(max)).ToString());
				// Setting the column filter raises ColumnFilterChanged, and that handler keeps the
				// toggle in step.
				colTimestamp.FilterInfo = columnFilterInfo;
			}
			else
			{
				colTimestamp.ClearFilter();
			}
		}

		/// <summary>
		/// Binds the current entries through the toolbar filters, then enables the navigation and
		/// export buttons when there is at least one entry.
		/// </summary>
		private void UpdateMessages()
		{
			// While this flag is set, range changes raised by rebinding do not rewrite the
			// timestamp filter.
			m_IsUpdateInProgress = true;
			try
			{
				// The full list is bound first, then narrowed by the toolbar filters below.
				bindingSourceMessageLogEntry.DataSource = MessageLogEntries;
				// FilterMessagesInGrid replaces the data source set above with the filtered list.
				FilterMessagesInGrid();
			}
			finally
			{
				m_IsUpdateInProgress = false;
			}

			// Navigation and export are only ever enabled here, never disabled, so after one
			// non-empty load they stay enabled.
			if (MessageLogEntries.Count > 0)
			{
				barButtonItemBegin.Enabled = true;
				barButtonItemEnd.Enabled = true;
				barButtonItemAll.Enabled = true;

				barButtonItemExport.Enabled = true;
			}
		}

		/// <summary>
		/// Builds a lazy chain of Where clauses over all entries and binds its materialised result.
		/// For example, with Warning released and the other buttons down, only Information and
		/// Alarm entries are bound.
		/// </summary>
		private void FilterMessagesInGrid()
		{
			IEnumerable<IMessageLogEntry> enumerable = MessageLogEntries ?? new MessageLogEntries();

			// A pressed severity button means that severity is shown; releasing it removes those
			// entries.
			if (!barButtonItemFilterInformation.Down)
			{
				enumerable = enumerable.Where(x => x.Type != MessageLogType.Information);
			}
			if (!barButtonItemFilterWarning.Down)
			{
				enumerable = enumerable.Where(x => x.Type != MessageLogType.Warning);
			}
			if (!barButtonItemFilterAlert.Down)
			{
				enumerable = enumerable.Where(x => x.Type != MessageLogType.Alarm);
			}
			// The event-kind filter applies only where the button is visible, which ShowItem
			// allows only for PAC4200 devices.
			if (barButtonItemPowerQualityvents.Visibility == BarItemVisibility.Always)
			{
				if (barButtonItemPowerQualityvents.Down)
				{
					// While the filter is down, the drop-down list is enabled and the button
					// becomes a check button with a drop-down arrow.
					checkedListBoxControl.Enabled = true;

					barButtonItemPowerQualityvents.ButtonStyle = BarButtonStyle.CheckDropDown;
					barButtonItemPowerQualityvents.ActAsDropDown = true;
					barButtonItemPowerQualityvents.AllowDrawArrow = true;

					// Only the three event IDs are kept. Each unchecked list item then removes its
					// ID: item 0 maps to 38, item 1 to 39, item 2 to 40. The list order must match
					// this mapping and the memento's order.
					enumerable = enumerable.Where(x => x.EventID == 38 || x.EventID == 39 || x.EventID == 40);

					if (checkedListBoxControl.Items[0].CheckState != CheckState.Checked)
					{
						enumerable = enumerable.Where(x => x.EventID != 38);
					}
					if (checkedListBoxControl.Items[1].CheckState != CheckState.Checked)
					{
						enumerable = enumerable.Where(x => x.EventID != 39);
					}
					if (checkedListBoxControl.Items[2].CheckState != CheckState.Checked)
					{
						enumerable = enumerable.Where(x => x.EventID != 40);
					}
				}
				else
				{
					// When released, the button goes back to a plain check button, the list is
					// disabled and no event-ID filter applies.
					barButtonItemPowerQualityvents.ButtonStyle = BarButtonStyle.Check;
					barButtonItemPowerQualityvents.ActAsDropDown = false;
					barButtonItemPowerQualityvents.AllowDrawArrow = false;

					checkedListBoxControl.Enabled = false;
				}
			}

			// A materialised list is bound, so the grid and the scheduler storage both see the
			// same fixed snapshot. The binding source feeds both of them.
			bindingSourceMessageLogEntry.DataSource = enumerable.ToList();
		}

		/// <summary>
		/// Any change to an event-kind check box rebuilds the filtered list.
		/// </summary>
		private void checkedListBoxControl_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			FilterMessagesInGrid();
		}

		/// <summary>
		/// Creates and configures every child control, grid column, bar item, range scale and
		/// layout item, inside BeginInit and EndInit pairs. The order of the scale Add calls sets
		/// the indices SetViewType uses. The binding source is the data source of both the grid and
		/// the scheduler storage, whose mappings use DateTime as both start and end.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageLogDisplayControl));
			GridLevelNode gridLevelNode1 = new GridLevelNode();
			RangeControlRange rangeControlRange1 = new RangeControlRange();
			TimeScaleYear timeScaleYear1 = new TimeScaleYear();
			TimeScaleQuarter timeScaleQuarter1 = new TimeScaleQuarter();
			TimeScaleMonth timeScaleMonth1 = new TimeScaleMonth();
			TimeScaleWeek timeScaleWeek1 = new TimeScaleWeek();
			TimeScaleDay timeScaleDay1 = new TimeScaleDay();
			TimeScaleHour timeScaleHour1 = new TimeScaleHour();
			TimeScale15Minutes timeScale15Minutes1 = new TimeScale15Minutes();
			TimeRuler timeRuler1 = new TimeRuler();
			TimeRuler timeRuler2 = new TimeRuler();
			gridViewDetails = new GridView();
			colCategory = new GridColumn();
			colDisplayName = new GridColumn();
			colValue = new GridColumn();
			gridControl = new GridControl();
			bindingSourceMessageLogEntry = new BindingSource(components);
			gridViewMessages = new GridView();
			colCategoryMessage = new GridColumn();
			colOID = new GridColumn();
			colType = new GridColumn();
			repositoryItemImageComboBoxType = new RepositoryItemImageComboBox();
			imageListTypes = new ImageList(components);
			colTimestamp = new GridColumn();
			colText = new GridColumn();
			repositoryItemImageComboBoxDateTime = new RepositoryItemImageComboBox();
			imageListTimestampState = new ImageList(components);
			toolTipController = new DevExpress.Utils.ToolTipController(components);
			rangeControl = new RangeControlScrollable();
			schedulerControl = new SchedulerControl();
			barManager = new BarManager(components);
			barRight = new Bar();
			barButtonItemPowerQualityvents = new BarButtonItem();
			popupControlContainerProject = new PopupControlContainer(components);
			checkedListBoxControl = new CheckedListBoxControl();
			barButtonItemFilterInformation = new BarButtonItem();
			barButtonItemFilterWarning = new BarButtonItem();
			barButtonItemFilterAlert = new BarButtonItem();
			barCheckItemApplyCalendarFilter = new BarCheckItem();
			barButtonItemNow = new BarButtonItem();
			barButtonItemBegin = new BarButtonItem();
			barButtonItemEnd = new BarButtonItem();
			barButtonItemAll = new BarButtonItem();
			barEditItemSelectView = new BarEditItem();
			repositoryItemImageComboBoxSelectView = new RepositoryItemImageComboBox();
			barButtonItemUpload = new BarButtonItem();
			barButtonItemResetLog = new BarButtonItem();
			barButtonItemResetTripAndLog = new BarButtonItem();
			barButtonItemExport = new BarButtonItem();
			barButtonItemLoadFile = new BarButtonItem();
			barDockControlTop = new BarDockControl();
			barDockControlBottom = new BarDockControl();
			barDockControlLeft = new BarDockControl();
			barDockControlRight = new BarDockControl();
			schedulerStorage = new SchedulerStorage(components);
			layoutControl = new LayoutControl();
			dateNavigator = new DateNavigator();
			layoutControlGroup1 = new LayoutControlGroup();
			layoutControlGroupGridControl = new LayoutControlGroup();
			layoutControlItemGridControl = new LayoutControlItem();
			layoutControlGroupCalendar = new LayoutControlGroup();
			layoutControlItemCalendar = new LayoutControlItem();
			splitterItem2 = new SplitterItem();
			layoutControlItemRangeControl = new LayoutControlItem();
			splitterItem1 = new SplitterItem();
			((ISupportInitialize)gridViewDetails).BeginInit();
			((ISupportInitialize)gridControl).BeginInit();
			((ISupportInitialize)bindingSourceMessageLogEntry).BeginInit();
			((ISupportInitialize)gridViewMessages).BeginInit();
			((ISupportInitialize)repositoryItemImageComboBoxType).BeginInit();
			((ISupportInitialize)repositoryItemImageComboBoxDateTime).BeginInit();
			((ISupportInitialize)rangeControl).BeginInit();
			((ISupportInitialize)schedulerControl).BeginInit();
			((ISupportInitialize)barManager).BeginInit();
			((ISupportInitialize)popupControlContainerProject).BeginInit();
			popupControlContainerProject.SuspendLayout();
			((ISupportInitialize)checkedListBoxControl).BeginInit();
			((ISupportInitialize)repositoryItemImageComboBoxSelectView).BeginInit();
			((ISupportInitialize)schedulerStorage).BeginInit();
			((ISupportInitialize)layoutControl).BeginInit();
			layoutControl.SuspendLayout();
			((ISupportInitialize)dateNavigator).BeginInit();
			((ISupportInitialize)layoutControlGroup1).BeginInit();
			((ISupportInitialize)layoutControlGroupGridControl).BeginInit();
			((ISupportInitialize)layoutControlItemGridControl).BeginInit();
			((ISupportInitialize)layoutControlGroupCalendar).BeginInit();
			((ISupportInitialize)layoutControlItemCalendar).BeginInit();
			((ISupportInitialize)splitterItem2).BeginInit();
			((ISupportInitialize)layoutControlItemRangeControl).BeginInit();
			((ISupportInitialize)splitterItem1).BeginInit();
			SuspendLayout();
			// 
			// gridViewDetails
			// 
			gridViewDetails.Columns.AddRange(new GridColumn[] { colCategory, colDisplayName, colValue });
			gridViewDetails.GridControl = gridControl;
			gridViewDetails.GroupCount = 1;
			gridViewDetails.Name = "gridViewDetails";
			gridViewDetails.OptionsBehavior.AutoExpandAllGroups = true;
			gridViewDetails.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDownFocused;
			gridViewDetails.OptionsBehavior.ReadOnly = true;
			gridViewDetails.OptionsCustomization.AllowFilter = false;
			gridViewDetails.OptionsCustomization.AllowQuickHideColumns = false;
			gridViewDetails.OptionsCustomization.AllowSort = false;
			gridViewDetails.OptionsFilter.AllowColumnMRUFilterList = false;
			gridViewDetails.OptionsFilter.AllowFilterEditor = false;
			gridViewDetails.OptionsFilter.AllowFilterIncrementalSearch = false;
			gridViewDetails.OptionsFilter.AllowMRUFilterList = false;
			gridViewDetails.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
			gridViewDetails.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			gridViewDetails.OptionsView.ShowGroupPanel = false;
			gridViewDetails.OptionsView.ShowIndicator = false;
			gridViewDetails.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colCategory, DevExpress.Data.ColumnSortOrder.Ascending) });
			resources.ApplyResources(gridViewDetails, "gridViewDetails");
			// 
			// colCategory
			// 
			resources.ApplyResources(colCategory, "colCategory");
			colCategory.FieldName = "Category";
			colCategory.Name = "colCategory";
			colCategory.OptionsColumn.AllowGroup = DefaultBoolean.True;
			colCategory.OptionsColumn.AllowShowHide = false;
			colCategory.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// colDisplayName
			// 
			resources.ApplyResources(colDisplayName, "colDisplayName");
			colDisplayName.FieldName = "DisplayName";
			colDisplayName.Name = "colDisplayName";
			colDisplayName.OptionsColumn.AllowGroup = DefaultBoolean.False;
			colDisplayName.OptionsColumn.AllowShowHide = false;
			colDisplayName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// colValue
			// 
			resources.ApplyResources(colValue, "colValue");
			colValue.FieldName = "Value";
			colValue.Name = "colValue";
			colValue.OptionsColumn.AllowGroup = DefaultBoolean.False;
			colValue.OptionsColumn.AllowShowHide = false;
			colValue.OptionsColumn.ShowInCustomizationForm = false;
			colValue.OptionsFilter.AllowAutoFilter = false;
			colValue.OptionsFilter.AllowFilter = false;
			// 
			// gridControl
			// 
			gridControl.DataSource = bindingSourceMessageLogEntry;
			gridLevelNode1.LevelTemplate = gridViewDetails;
			gridLevelNode1.RelationName = "Details";
			gridControl.LevelTree.Nodes.AddRange(new GridLevelNode[] { gridLevelNode1 });
			resources.ApplyResources(gridControl, "gridControl");
			gridControl.MainView = gridViewMessages;
			gridControl.Name = "gridControl";
			gridControl.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemImageComboBoxType, repositoryItemImageComboBoxDateTime });
			gridControl.ToolTipController = toolTipController;
			gridControl.ViewCollection.AddRange(new BaseView[] { gridViewMessages, gridViewDetails });
			// 
			// bindingSourceMessageLogEntry
			// 
			bindingSourceMessageLogEntry.DataSource = typeof(IMessageLogEntry);
			// 
			// gridViewMessages
			// 
			gridViewMessages.Columns.AddRange(new GridColumn[] { colCategoryMessage, colOID, colType, colTimestamp, colText });
			gridViewMessages.GridControl = gridControl;
			gridViewMessages.Name = "gridViewMessages";
			gridViewMessages.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDownFocused;
			gridViewMessages.OptionsView.ShowGroupPanel = false;
			gridViewMessages.OptionsView.ShowIndicator = false;
			gridViewMessages.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colTimestamp, DevExpress.Data.ColumnSortOrder.Descending) });
			gridViewMessages.CustomRowCellEdit += gridViewMessages_CustomRowCellEdit;
			gridViewMessages.ColumnFilterChanged += gridViewMessages_ColumnFilterChanged;
			// 
			// colCategoryMessage
			// 
			resources.ApplyResources(colCategoryMessage, "colCategoryMessage");
			colCategoryMessage.FieldName = "Category";
			colCategoryMessage.Name = "colCategoryMessage";
			colCategoryMessage.OptionsColumn.AllowGroup = DefaultBoolean.True;
			colCategoryMessage.OptionsColumn.ReadOnly = true;
			// 
			// colOID
			// 
			resources.ApplyResources(colOID, "colOID");
			colOID.FieldName = "OID";
			colOID.Name = "colOID";
			colOID.OptionsColumn.AllowGroup = DefaultBoolean.True;
			colOID.OptionsColumn.ReadOnly = true;
			// 
			// colType
			// 
			resources.ApplyResources(colType, "colType");
			colType.ColumnEdit = repositoryItemImageComboBoxType;
			colType.FieldName = "Type";
			colType.Name = "colType";
			colType.OptionsColumn.AllowEdit = false;
			// 
			// repositoryItemImageComboBoxType
			// 
			resources.ApplyResources(repositoryItemImageComboBoxType, "repositoryItemImageComboBoxType");
			repositoryItemImageComboBoxType.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemImageComboBoxType.Buttons")) });
			repositoryItemImageComboBoxType.LargeImages = imageListTypes;
			repositoryItemImageComboBoxType.Name = "repositoryItemImageComboBoxType";
			repositoryItemImageComboBoxType.SmallImages = imageListTypes;
			// 
			// imageListTypes
			// 
			imageListTypes.ImageStream = (ImageListStreamer)resources.GetObject("imageListTypes.ImageStream");
			imageListTypes.TransparentColor = Color.Magenta;
			imageListTypes.Images.SetKeyName(0, "Information");
			imageListTypes.Images.SetKeyName(1, "Warning");
			imageListTypes.Images.SetKeyName(2, "Error");
			// 
			// colTimestamp
			// 
			resources.ApplyResources(colTimestamp, "colTimestamp");
			colTimestamp.DisplayFormat.FormatString = "G";
			colTimestamp.DisplayFormat.FormatType = FormatType.DateTime;
			colTimestamp.FieldName = "DateTime";
			colTimestamp.Name = "colTimestamp";
			colTimestamp.OptionsColumn.AllowEdit = false;
			// 
			// colText
			// 
			resources.ApplyResources(colText, "colText");
			colText.FieldName = "Text";
			colText.Name = "colText";
			colText.OptionsColumn.AllowShowHide = false;
			colText.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemImageComboBoxDateTime
			// 
			resources.ApplyResources(repositoryItemImageComboBoxDateTime, "repositoryItemImageComboBoxDateTime");
			repositoryItemImageComboBoxDateTime.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemImageComboBoxDateTime.Buttons")) });
			repositoryItemImageComboBoxDateTime.LargeImages = imageListTimestampState;
			repositoryItemImageComboBoxDateTime.Name = "repositoryItemImageComboBoxDateTime";
			repositoryItemImageComboBoxDateTime.SmallImages = imageListTimestampState;
			// 
			// imageListTimestampState
			// 
			imageListTimestampState.ImageStream = (ImageListStreamer)resources.GetObject("imageListTimestampState.ImageStream");
			imageListTimestampState.TransparentColor = Color.Transparent;
			imageListTimestampState.Images.SetKeyName(0, "Valid");
			imageListTimestampState.Images.SetKeyName(1, "Inaccurate");
			imageListTimestampState.Images.SetKeyName(2, "Supplement");
			imageListTimestampState.Images.SetKeyName(3, "InaccurateSupplement");
			// 
			// toolTipController
			// 
			toolTipController.ToolTipType = ToolTipType.SuperTip;
			toolTipController.GetActiveObjectInfo += toolTipController_GetActiveObjectInfo;
			// 
			// rangeControl
			// 
			rangeControl.AllowAnimation = false;
			resources.ApplyResources(rangeControl, "rangeControl");
			rangeControl.Client = schedulerControl;
			rangeControl.Name = "rangeControl";
			rangeControlRange1.Maximum = new DateTime(2014, 1, 11, 0, 0, 0, 0);
			rangeControlRange1.Minimum = new DateTime(2014, 1, 10, 0, 0, 0, 0);
			rangeControlRange1.Owner = rangeControl;
			rangeControl.SelectedRange = rangeControlRange1;
			rangeControl.StyleController = layoutControl;
			rangeControl.VisibleRangeMaximumScaleFactor = double.PositiveInfinity;
			rangeControl.VisibleRangeScaleFactor = 15.5;
			rangeControl.VisibleRangeStartPosition = 0.935483870967742;
			rangeControl.RangeChanged += rangeControl_RangeChanged;
			// 
			// schedulerControl
			// 
			resources.ApplyResources(schedulerControl, "schedulerControl");
			schedulerControl.MenuManager = barManager;
			schedulerControl.Name = "schedulerControl";
			schedulerControl.OptionsRangeControl.AllowChangeActiveView = false;
			schedulerControl.OptionsRangeControl.AutoAdjustMode = false;
			schedulerControl.OptionsRangeControl.DataDisplayType = RangeControlDataDisplayType.Timeline;
			schedulerControl.OptionsRangeControl.MinIntervalWidth = 10;
			schedulerControl.OptionsRangeControl.RangeMaximum = new DateTime(2013, 12, 10, 0, 0, 0, 0);
			schedulerControl.OptionsRangeControl.RangeMinimum = new DateTime(2013, 12, 10, 0, 0, 0, 0);
			timeScaleQuarter1.Enabled = false;
			timeScale15Minutes1.Enabled = false;
			schedulerControl.OptionsRangeControl.Scales.Add(timeScaleYear1);
			schedulerControl.OptionsRangeControl.Scales.Add(timeScaleQuarter1);
			schedulerControl.OptionsRangeControl.Scales.Add(timeScaleMonth1);
			schedulerControl.OptionsRangeControl.Scales.Add(timeScaleWeek1);
			schedulerControl.OptionsRangeControl.Scales.Add(timeScaleDay1);
			schedulerControl.OptionsRangeControl.Scales.Add(timeScaleHour1);
			schedulerControl.OptionsRangeControl.Scales.Add(timeScale15Minutes1);
			schedulerControl.OptionsRangeControl.ThumbnailHeight = 2;
			schedulerControl.Start = new DateTime(2014, 1, 10, 0, 0, 0, 0);
			schedulerControl.Storage = schedulerStorage;
			schedulerControl.ToolTipController = toolTipController;
			schedulerControl.Views.DayView.TimeRulers.Add(timeRuler1);
			schedulerControl.Views.WorkWeekView.TimeRulers.Add(timeRuler2);
			schedulerControl.ActiveViewChanged += schedulerControl_ActiveViewChanged;
			// 
			// barManager
			// 
			barManager.Bars.AddRange(new Bar[] { barRight });
			barManager.DockControls.Add(barDockControlTop);
			barManager.DockControls.Add(barDockControlBottom);
			barManager.DockControls.Add(barDockControlLeft);
			barManager.DockControls.Add(barDockControlRight);
			barManager.Form = this;
			barManager.Items.AddRange(new BarItem[] {
				barButtonItemFilterInformation,
				barButtonItemFilterWarning,
				barButtonItemFilterAlert,
				barButtonItemNow,
				barButtonItemBegin,
				barButtonItemEnd,
				barButtonItemAll,
				barEditItemSelectView,
				barButtonItemUpload,
				barButtonItemExport,
				barButtonItemLoadFile,
				barCheckItemApplyCalendarFilter,
				barButtonItemResetLog,
				barButtonItemResetTripAndLog,
				barButtonItemPowerQualityvents });
			barManager.MaxItemId = 25;
			barManager.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemImageComboBoxSelectView });
			// 
			// barRight
			// 
			barRight.BarName = "Tools";
			barRight.DockCol = 0;
			barRight.DockRow = 0;
			barRight.DockStyle = BarDockStyle.Top;
			barRight.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(barButtonItemFilterInformation),
				new LinkPersistInfo(barButtonItemFilterWarning),
				new LinkPersistInfo(barButtonItemFilterAlert),
				new LinkPersistInfo(barButtonItemPowerQualityvents),
				new LinkPersistInfo(barCheckItemApplyCalendarFilter),
				new LinkPersistInfo(barButtonItemNow, true),
				new LinkPersistInfo(barButtonItemBegin),
				new LinkPersistInfo(barButtonItemEnd),
				new LinkPersistInfo(barButtonItemAll),
				new LinkPersistInfo(barEditItemSelectView, true),
				new LinkPersistInfo(barButtonItemUpload, true),
				new LinkPersistInfo(barButtonItemResetLog),
				new LinkPersistInfo(barButtonItemResetTripAndLog),
				new LinkPersistInfo(barButtonItemExport),
				new LinkPersistInfo(barButtonItemLoadFile) });
			barRight.OptionsBar.AllowQuickCustomization = false;
			barRight.OptionsBar.DisableCustomization = true;
			barRight.OptionsBar.DrawBorder = false;
			barRight.OptionsBar.DrawDragBorder = false;
			barRight.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(barRight, "barRight");
			// 
			// barButtonItemPowerQualityvents
			// 
			barButtonItemPowerQualityvents.Alignment = BarItemLinkAlignment.Right;
			barButtonItemPowerQualityvents.AllowDrawArrow = false;
			barButtonItemPowerQualityvents.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemPowerQualityvents, "barButtonItemPowerQualityvents");
			barButtonItemPowerQualityvents.DropDownControl = popupControlContainerProject;
			barButtonItemPowerQualityvents.Glyph = (Image)resources.GetObject("barButtonItemPowerQualityvents.Glyph");
			barButtonItemPowerQualityvents.Id = 21;
			barButtonItemPowerQualityvents.Name = "barButtonItemPowerQualityvents";
			barButtonItemPowerQualityvents.DownChanged += barButtonItemFilter_DownChanged;
			// 
			// popupControlContainerProject
			// 
			resources.ApplyResources(popupControlContainerProject, "popupControlContainerProject");
			popupControlContainerProject.BorderStyle = BorderStyles.NoBorder;
			popupControlContainerProject.Controls.Add(checkedListBoxControl);
			popupControlContainerProject.FormMinimumSize = new Size(100, 60);
			popupControlContainerProject.Manager = barManager;
			popupControlContainerProject.Name = "popupControlContainerProject";
			// 
			// checkedListBoxControl
			// 
			checkedListBoxControl.BorderStyle = BorderStyles.NoBorder;
			checkedListBoxControl.CheckOnClick = true;
			resources.ApplyResources(checkedListBoxControl, "checkedListBoxControl");
			checkedListBoxControl.HighlightedItemStyle = HighlightStyle.Standard;
			checkedListBoxControl.Items.AddRange(new CheckedListBoxItem[] {
				new CheckedListBoxItem(resources.GetString("checkedListBoxControl.Items"), null, (CheckState)resources.GetObject("checkedListBoxControl.Items1")),
				new CheckedListBoxItem(resources.GetString("checkedListBoxControl.Items2"), null, (CheckState)resources.GetObject("checkedListBoxControl.Items3")),
				new CheckedListBoxItem(resources.GetString("checkedListBoxControl.Items4"), null, (CheckState)resources.GetObject("checkedListBoxControl.Items5")) });
			checkedListBoxControl.Name = "checkedListBoxControl";
			checkedListBoxControl.ShowFocusRect = false;
			checkedListBoxControl.ItemCheck += checkedListBoxControl_ItemCheck;
			// 
			// barButtonItemFilterInformation
			// 
			resources.ApplyResources(barButtonItemFilterInformation, "barButtonItemFilterInformation");
			barButtonItemFilterInformation.Alignment = BarItemLinkAlignment.Right;
			barButtonItemFilterInformation.ButtonStyle = BarButtonStyle.Check;
			barButtonItemFilterInformation.Down = true;
			barButtonItemFilterInformation.Glyph = (Image)resources.GetObject("barButtonItemFilterInformation.Glyph");
			barButtonItemFilterInformation.Id = 0;
			barButtonItemFilterInformation.Name = "barButtonItemFilterInformation";
			barButtonItemFilterInformation.DownChanged += barButtonItemFilter_DownChanged;
			// 
			// barButtonItemFilterWarning
			// 
			resources.ApplyResources(barButtonItemFilterWarning, "barButtonItemFilterWarning");
			barButtonItemFilterWarning.Alignment = BarItemLinkAlignment.Right;
			barButtonItemFilterWarning.ButtonStyle = BarButtonStyle.Check;
			barButtonItemFilterWarning.Down = true;
			barButtonItemFilterWarning.Glyph = (Image)resources.GetObject("barButtonItemFilterWarning.Glyph");
			barButtonItemFilterWarning.Id = 1;
			barButtonItemFilterWarning.Name = "barButtonItemFilterWarning";
			barButtonItemFilterWarning.DownChanged += barButtonItemFilter_DownChanged;
			// 
			// barButtonItemFilterAlert
			// 
			resources.ApplyResources(barButtonItemFilterAlert, "barButtonItemFilterAlert");
			barButtonItemFilterAlert.Alignment = BarItemLinkAlignment.Right;
			barButtonItemFilterAlert.ButtonStyle = BarButtonStyle.Check;
			barButtonItemFilterAlert.Down = true;
			barButtonItemFilterAlert.Glyph = (Image)resources.GetObject("barButtonItemFilterAlert.Glyph");
			barButtonItemFilterAlert.Id = 2;
			barButtonItemFilterAlert.Name = "barButtonItemFilterAlert";
			barButtonItemFilterAlert.DownChanged += barButtonItemFilter_DownChanged;
			// 
			// barCheckItemApplyCalendarFilter
			// 
			barCheckItemApplyCalendarFilter.Alignment = BarItemLinkAlignment.Right;
			resources.ApplyResources(barCheckItemApplyCalendarFilter, "barCheckItemApplyCalendarFilter");
			barCheckItemApplyCalendarFilter.Glyph = (Image)resources.GetObject("barCheckItemApplyCalendarFilter.Glyph");
			barCheckItemApplyCalendarFilter.Id = 18;
			barCheckItemApplyCalendarFilter.Name = "barCheckItemApplyCalendarFilter";
			barCheckItemApplyCalendarFilter.CheckedChanged += barCheckItemApplyCalendarFilter_CheckedChanged;
			// 
			// barButtonItemNow
			// 
			resources.ApplyResources(barButtonItemNow, "barButtonItemNow");
			barButtonItemNow.Alignment = BarItemLinkAlignment.Right;
			barButtonItemNow.Glyph = (Image)resources.GetObject("barButtonItemNow.Glyph");
			barButtonItemNow.Id = 4;
			barButtonItemNow.Name = "barButtonItemNow";
			barButtonItemNow.ItemClick += barButtonItemNow_ItemClick;
			// 
			// barButtonItemBegin
			// 
			resources.ApplyResources(barButtonItemBegin, "barButtonItemBegin");
			barButtonItemBegin.Alignment = BarItemLinkAlignment.Right;
			barButtonItemBegin.Enabled = false;
			barButtonItemBegin.Glyph = (Image)resources.GetObject("barButtonItemBegin.Glyph");
			barButtonItemBegin.Id = 5;
			barButtonItemBegin.Name = "barButtonItemBegin";
			barButtonItemBegin.ItemClick += barButtonItemBegin_ItemClick;
			// 
			// barButtonItemEnd
			// 
			resources.ApplyResources(barButtonItemEnd, "barButtonItemEnd");
			barButtonItemEnd.Alignment = BarItemLinkAlignment.Right;
			barButtonItemEnd.Enabled = false;
			barButtonItemEnd.Glyph = (Image)resources.GetObject("barButtonItemEnd.Glyph");
			barButtonItemEnd.Id = 6;
			barButtonItemEnd.Name = "barButtonItemEnd";
			barButtonItemEnd.ItemClick += barButtonItemEnd_ItemClick;
			// 
			// barButtonItemAll
			// 
			resources.ApplyResources(barButtonItemAll, "barButtonItemAll");
			barButtonItemAll.Alignment = BarItemLinkAlignment.Right;
			barButtonItemAll.Enabled = false;
			barButtonItemAll.Glyph = (Image)resources.GetObject("barButtonItemAll.Glyph");
			barButtonItemAll.Id = 7;
			barButtonItemAll.Name = "barButtonItemAll";
			barButtonItemAll.ItemClick += barButtonItemAll_ItemClick;
			// 
			// barEditItemSelectView
			// 
			resources.ApplyResources(barEditItemSelectView, "barEditItemSelectView");
			barEditItemSelectView.Alignment = BarItemLinkAlignment.Right;
			barEditItemSelectView.Edit = repositoryItemImageComboBoxSelectView;
			barEditItemSelectView.EditValue = 3;
			barEditItemSelectView.Glyph = (Image)resources.GetObject("barEditItemSelectView.Glyph");
			barEditItemSelectView.Id = 14;
			barEditItemSelectView.Name = "barEditItemSelectView";
			barEditItemSelectView.EditValueChanged += barEditItemSelectView_EditValueChanged;
			// 
			// repositoryItemImageComboBoxSelectView
			// 
			resources.ApplyResources(repositoryItemImageComboBoxSelectView, "repositoryItemImageComboBoxSelectView");
			repositoryItemImageComboBoxSelectView.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemImageComboBoxSelectView.Buttons")) });
			repositoryItemImageComboBoxSelectView.DropDownRows = 4;
			repositoryItemImageComboBoxSelectView.Name = "repositoryItemImageComboBoxSelectView";
			// 
			// barButtonItemUpload
			// 
			resources.ApplyResources(barButtonItemUpload, "barButtonItemUpload");
			barButtonItemUpload.Alignment = BarItemLinkAlignment.Right;
			barButtonItemUpload.Glyph = (Image)resources.GetObject("barButtonItemUpload.Glyph");
			barButtonItemUpload.Id = 15;
			barButtonItemUpload.Name = "barButtonItemUpload";
			barButtonItemUpload.ItemClick += barButtonItemUpload_ItemClick;
			// 
			// barButtonItemResetLog
			// 
			resources.ApplyResources(barButtonItemResetLog, "barButtonItemResetLog");
			barButtonItemResetLog.Alignment = BarItemLinkAlignment.Right;
			barButtonItemResetLog.Glyph = (Image)resources.GetObject("barButtonItemResetLog.Glyph");
			barButtonItemResetLog.Id = 19;
			barButtonItemResetLog.LargeGlyph = (Image)resources.GetObject("barButtonItemResetLog.LargeGlyph");
			barButtonItemResetLog.Name = "barButtonItemResetLog";
			barButtonItemResetLog.ItemClick += barButtonItemResetLog_ItemClick;
			// 
			// barButtonItemResetTripAndLog
			// 
			barButtonItemResetTripAndLog.Alignment = BarItemLinkAlignment.Right;
			resources.ApplyResources(barButtonItemResetTripAndLog, "barButtonItemResetTripAndLog");
			barButtonItemResetTripAndLog.Glyph = (Image)resources.GetObject("barButtonItemResetTripAndLog.Glyph");
			barButtonItemResetTripAndLog.Id = 20;
			barButtonItemResetTripAndLog.LargeGlyph = (Image)resources.GetObject("barButtonItemResetTripAndLog.LargeGlyph");
			barButtonItemResetTripAndLog.Name = "barButtonItemResetTripAndLog";
			barButtonItemResetTripAndLog.ItemClick += barButtonItemResetTripAndLog_ItemClick;
			// 
			// barButtonItemExport
			// 
			resources.ApplyResources(barButtonItemExport, "barButtonItemExport");
			barButtonItemExport.Alignment = BarItemLinkAlignment.Right;
			barButtonItemExport.Glyph = (Image)resources.GetObject("barButtonItemExport.Glyph");
			barButtonItemExport.Id = 16;
			barButtonItemExport.Name = "barButtonItemExport";
			barButtonItemExport.ItemClick += barButtonItemExport_ItemClick;
			// 
			// barButtonItemLoadFile
			// 
			resources.ApplyResources(barButtonItemLoadFile, "barButtonItemLoadFile");
			barButtonItemLoadFile.Alignment = BarItemLinkAlignment.Right;
			barButtonItemLoadFile.Id = 17;
			barButtonItemLoadFile.Name = "barButtonItemLoadFile";
			barButtonItemLoadFile.Visibility = BarItemVisibility.Never;
			barButtonItemLoadFile.ItemClick += barButtonItemLoadFile_ItemClick;
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			resources.ApplyResources(barDockControlTop, "barDockControlTop");
			// 
			// barDockControlBottom
			// 
			barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
			// 
			// barDockControlLeft
			// 
			barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
			// 
			// barDockControlRight
			// 
			barDockControlRight.CausesValidation = false;
			resources.ApplyResources(barDockControlRight, "barDockControlRight");
			// 
			// schedulerStorage
			// 
			schedulerStorage.Appointments.DataSource = bindingSourceMessageLogEntry;
			schedulerStorage.Appointments.Labels.Add(new AppointmentLabel(Color.FromArgb(128, 153, 177), "Information", "&Information"));
			schedulerStorage.Appointments.Labels.Add(new AppointmentLabel(Color.Gold, "Warning", "&Warning"));
			schedulerStorage.Appointments.Labels.Add(new AppointmentLabel(Color.Firebrick, "Error", "&Error"));
			schedulerStorage.Appointments.Mappings.AppointmentId = "OID";
			schedulerStorage.Appointments.Mappings.End = "DateTime";
			schedulerStorage.Appointments.Mappings.Label = "Type";
			schedulerStorage.Appointments.Mappings.Start = "DateTime";
			schedulerStorage.Appointments.Mappings.Subject = "Text";
			// 
			// layoutControl
			// 
			layoutControl.AllowCustomization = false;
			layoutControl.Controls.Add(dateNavigator);
			layoutControl.Controls.Add(gridControl);
			layoutControl.Controls.Add(rangeControl);
			resources.ApplyResources(layoutControl, "layoutControl");
			layoutControl.Name = "layoutControl";
			layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2402, 226, 774, 668);
			layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
			layoutControl.Root = layoutControlGroup1;
			// 
			// dateNavigator
			// 
			dateNavigator.HighlightTodayCell = DefaultBoolean.Default;
			dateNavigator.HotDate = default(DateTime);
			resources.ApplyResources(dateNavigator, "dateNavigator");
			dateNavigator.Name = "dateNavigator";
			dateNavigator.SchedulerControl = schedulerControl;
			dateNavigator.EditDateModified += dateNavigator_EditDateModified;
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.CaptionImagePadding = new Padding(0, 0, 0, 0);
			resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
			layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlGroupGridControl, layoutControlGroupCalendar, splitterItem1 });
			layoutControlGroup1.Location = new Point(0, 0);
			layoutControlGroup1.Name = "Root";
			layoutControlGroup1.Padding = new Padding(0, 0, 0, 0);
			layoutControlGroup1.Size = new Size(912, 730);
			layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlGroupGridControl
			// 
			layoutControlGroupGridControl.CaptionImagePadding = new Padding(0, 0, 0, 0);
			resources.ApplyResources(layoutControlGroupGridControl, "layoutControlGroupGridControl");
			layoutControlGroupGridControl.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
			layoutControlGroupGridControl.ExpandButtonVisible = true;
			layoutControlGroupGridControl.ExpandOnDoubleClick = true;
			layoutControlGroupGridControl.Items.AddRange(new BaseLayoutItem[] { layoutControlItemGridControl });
			layoutControlGroupGridControl.Location = new Point(0, 289);
			layoutControlGroupGridControl.Name = "layoutControlGroupGridControl";
			layoutControlGroupGridControl.Padding = new Padding(0, 0, 0, 0);
			layoutControlGroupGridControl.Size = new Size(910, 439);
			layoutControlGroupGridControl.Spacing = new Padding(0, 0, 0, 0);
			// 
			// layoutControlItemGridControl
			// 
			layoutControlItemGridControl.Control = gridControl;
			resources.ApplyResources(layoutControlItemGridControl, "layoutControlItemGridControl");
			layoutControlItemGridControl.Location = new Point(0, 0);
			layoutControlItemGridControl.MinSize = new Size(104, 24);
			layoutControlItemGridControl.Name = "layoutControlItemGridControl";
			layoutControlItemGridControl.Size = new Size(908, 414);
			layoutControlItemGridControl.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItemGridControl.TextSize = new Size(0, 0);
			layoutControlItemGridControl.TextVisible = false;
			// 
			// layoutControlGroupCalendar
			// 
			layoutControlGroupCalendar.CaptionImagePadding = new Padding(0, 0, 0, 0);
			resources.ApplyResources(layoutControlGroupCalendar, "layoutControlGroupCalendar");
			layoutControlGroupCalendar.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
			layoutControlGroupCalendar.ExpandButtonVisible = true;
			layoutControlGroupCalendar.ExpandOnDoubleClick = true;
			layoutControlGroupCalendar.Items.AddRange(new BaseLayoutItem[] { layoutControlItemCalendar, splitterItem2, layoutControlItemRangeControl });
			layoutControlGroupCalendar.Location = new Point(0, 0);
			layoutControlGroupCalendar.Name = "layoutControlGroupCalendar";
			layoutControlGroupCalendar.Padding = new Padding(0, 0, 0, 0);
			layoutControlGroupCalendar.Size = new Size(910, 283);
			layoutControlGroupCalendar.Spacing = new Padding(0, 0, 0, 0);
			// 
			// layoutControlItemCalendar
			// 
			layoutControlItemCalendar.BestFitWeight = 1;
			layoutControlItemCalendar.Control = dateNavigator;
			resources.ApplyResources(layoutControlItemCalendar, "layoutControlItemCalendar");
			layoutControlItemCalendar.Location = new Point(0, 0);
			layoutControlItemCalendar.MinSize = new Size(200, 200);
			layoutControlItemCalendar.Name = "layoutControlItemCalendar";
			layoutControlItemCalendar.Size = new Size(229, 258);
			layoutControlItemCalendar.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItemCalendar.TextSize = new Size(0, 0);
			layoutControlItemCalendar.TextVisible = false;
			// 
			// splitterItem2
			// 
			splitterItem2.AllowHotTrack = true;
			resources.ApplyResources(splitterItem2, "splitterItem2");
			splitterItem2.Location = new Point(229, 0);
			splitterItem2.Name = "splitterItem2";
			splitterItem2.Size = new Size(6, 258);
			// 
			// layoutControlItemRangeControl
			// 
			layoutControlItemRangeControl.Control = rangeControl;
			resources.ApplyResources(layoutControlItemRangeControl, "layoutControlItemRangeControl");
			layoutControlItemRangeControl.Location = new Point(235, 0);
			layoutControlItemRangeControl.MinSize = new Size(54, 20);
			layoutControlItemRangeControl.Name = "layoutControlItemRangeControl";
			layoutControlItemRangeControl.Size = new Size(673, 258);
			layoutControlItemRangeControl.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItemRangeControl.TextSize = new Size(0, 0);
			layoutControlItemRangeControl.TextVisible = false;
			// 
			// splitterItem1
			// 
			splitterItem1.AllowHotTrack = true;
			resources.ApplyResources(splitterItem1, "splitterItem1");
			splitterItem1.Location = new Point(0, 283);
			splitterItem1.Name = "splitterItem1";
			splitterItem1.Size = new Size(910, 6);
			// 
			// MessageLogDisplayControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(layoutControl);
			Controls.Add(schedulerControl);
			Controls.Add(popupControlContainerProject);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			FrameWidth = 0;
			Name = "MessageLogDisplayControl";
			((ISupportInitialize)gridViewDetails).EndInit();
			((ISupportInitialize)gridControl).EndInit();
			((ISupportInitialize)bindingSourceMessageLogEntry).EndInit();
			((ISupportInitialize)gridViewMessages).EndInit();
			((ISupportInitialize)repositoryItemImageComboBoxType).EndInit();
			((ISupportInitialize)repositoryItemImageComboBoxDateTime).EndInit();
			((ISupportInitialize)rangeControl).EndInit();
			((ISupportInitialize)schedulerControl).EndInit();
			((ISupportInitialize)barManager).EndInit();
			((ISupportInitialize)popupControlContainerProject).EndInit();
			popupControlContainerProject.ResumeLayout(false);
			((ISupportInitialize)checkedListBoxControl).EndInit();
			((ISupportInitialize)repositoryItemImageComboBoxSelectView).EndInit();
			((ISupportInitialize)schedulerStorage).EndInit();
			((ISupportInitialize)layoutControl).EndInit();
			layoutControl.ResumeLayout(false);
			((ISupportInitialize)dateNavigator).EndInit();
			((ISupportInitialize)layoutControlGroup1).EndInit();
			((ISupportInitialize)layoutControlGroupGridControl).EndInit();
			((ISupportInitialize)layoutControlItemGridControl).EndInit();
			((ISupportInitialize)layoutControlGroupCalendar).EndInit();
			((ISupportInitialize)layoutControlItemCalendar).EndInit();
			((ISupportInitialize)splitterItem2).EndInit();
			((ISupportInitialize)layoutControlItemRangeControl).EndInit();
			((ISupportInitialize)splitterItem1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// This logger records the exceptions that the range-control methods catch and swallow.
		/// </summary>
		protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Holds the layout and filter settings shared by all devices with the same
		/// IsCategoryVisible value. The constructor reads them from a control, and Restore writes
		/// them back. The layout streams stay in memory for the lifetime of the memento.
		/// </summary>
		private class MementoTypeData
		{
			private readonly MemoryStream m_LayoutControlLayoutStream;
			private readonly MemoryStream m_GridViewMessagesLayoutStream;
			private readonly bool m_InformationChecked;
			private readonly bool m_WarningChecked;
			private readonly bool m_AlertChecked;
			private readonly bool m_ApplyCalendarFilterChecked;
			private readonly bool m_PQEventChecked;
			private readonly MessageLogViewType m_MessageLogViewType;
			/// <summary>
			/// These three fields hold the check states of event-kind list items 0, 1 and 2, in
			/// that order.
			/// </summary>
			private readonly CheckState m_SagCheckState;
			private readonly CheckState m_SwellCheckState;
			private readonly CheckState m_InterruptionCheckState;

			public MementoTypeData(MessageLogDisplayControl control)
			{
				m_LayoutControlLayoutStream = new MemoryStream();
				// Each layout is serialised into its own memory stream, and every later restore
				// reads it again.
				control.layoutControl.SaveLayoutToStream(m_LayoutControlLayoutStream);
				m_GridViewMessagesLayoutStream = new MemoryStream();
				control.gridViewMessages.SaveLayoutToStream(m_GridViewMessagesLayoutStream);
				m_InformationChecked = control.barButtonItemFilterInformation.Down;
				m_WarningChecked = control.barButtonItemFilterWarning.Down;
				m_AlertChecked = control.barButtonItemFilterAlert.Down;
				m_PQEventChecked = control.barButtonItemPowerQualityvents.Down;
				m_ApplyCalendarFilterChecked = control.barCheckItemApplyCalendarFilter.Down;
				// EditValue is cast directly to MessageLogViewType, so the combo must hold a value
				// of that enum.
				m_MessageLogViewType = (MessageLogViewType)control.barEditItemSelectView.EditValue;
				// The count check guards against an empty list, but indexes 0 to 2 are read, so
				// the list must hold at least three items.
				if (control.checkedListBoxControl != null && control.checkedListBoxControl.Items.Count > 0)
				{
					m_SagCheckState = control.checkedListBoxControl.Items[0].CheckState;
					m_SwellCheckState = control.checkedListBoxControl.Items[1].CheckState;
					m_InterruptionCheckState = control.checkedListBoxControl.Items[2].CheckState;
				}
			}

			public void Restore(MessageLogDisplayControl control)
			{
				// Each stream is rewound because the same memento is restored again every time a
				// device of this type is opened.
				m_LayoutControlLayoutStream.Seek(0, SeekOrigin.Begin);
				control.layoutControl.RestoreLayoutFromStream(m_LayoutControlLayoutStream);
				// After the layout restore, the group captions are taken again from the resources,
				// so they do not come from the saved layout.
				ComponentResourceManager resources = new ComponentResourceManager(control.GetType());
				resources.ApplyResources(control.layoutControlGroupCalendar, control.layoutControlGroupCalendar.Name);
				resources.ApplyResources(control.layoutControlGroupGridControl, control.layoutControlGroupGridControl.Name);
				m_GridViewMessagesLayoutStream.Seek(0, SeekOrigin.Begin);
				control.gridViewMessages.RestoreLayoutFromStream(m_GridViewMessagesLayoutStream);
				// Setting Down may raise DownChanged and run FilterMessagesInGrid again. ShowItem
				// rebinds afterwards in any case.
				control.barButtonItemFilterInformation.Down = m_InformationChecked;
				control.barButtonItemFilterWarning.Down = m_WarningChecked;
				control.barButtonItemFilterAlert.Down = m_AlertChecked;
				control.barButtonItemPowerQualityvents.Down = m_PQEventChecked;
				control.barCheckItemApplyCalendarFilter.Down = m_ApplyCalendarFilterChecked;
				// Setting EditValue can reach SetViewType through the combo's EditValueChanged
				// handler.
				control.barEditItemSelectView.EditValue = m_MessageLogViewType;
				if (control.checkedListBoxControl != null && control.checkedListBoxControl.Items.Count > 0)
				{
					control.checkedListBoxControl.Items[0].CheckState = m_SagCheckState;
					control.checkedListBoxControl.Items[1].CheckState = m_SwellCheckState;
					control.checkedListBoxControl.Items[2].CheckState = m_InterruptionCheckState;
				}
			}
		}

		/// <summary>
		/// Holds the state of one device: the entries, the handler's read position, and the range
		/// control's limits, selection and scroll. Dispose saves it, and ShowItem restores it after
		/// the handler has been created.
		/// </summary>
		private class MementoInstanceData
		{
			private readonly IMessageLogEntries m_MessageLogEntries;
			private readonly OID m_LastOID;
			private readonly double m_LastEventValue;
			private readonly DateTime m_RangeMinimum;
			private readonly DateTime m_RangeMaximum;
			private readonly RangeControlRange m_SelectedRange;
			private readonly double m_VisibleRangeScaleFactor;
			private readonly double m_VisibleRangeStartPosition;

			public MementoInstanceData(MessageLogDisplayControl control)
			{
				// This keeps a reference to the entries and the handler's last OID and event
				// value, so a reopened view carries on from where reading stopped.
				m_MessageLogEntries = control.MessageLogEntries;
				// The handler's position is saved with the entries, so that reading can continue
				// after LastOID and LastEventValue once the device is opened again.
				m_LastOID = control.m_MessagesOnlineHandler.LastOID;
				m_LastEventValue = control.m_MessagesOnlineHandler.LastEventValue;
				SchedulerOptionsRangeControl options = (SchedulerOptionsRangeControl)control.rangeControl.ClientOptions;
				m_RangeMinimum = options.RangeMinimum;
				m_RangeMaximum = options.RangeMaximum;
				m_SelectedRange = control.rangeControl.SelectedRange;
				m_VisibleRangeScaleFactor = control.rangeControl.VisibleRangeScaleFactor;
				m_VisibleRangeStartPosition = control.rangeControl.VisibleRangeStartPosition;
			}

			public void Restore(MessageLogDisplayControl control)
			{
				// This replaces the entries ShowItem read from the property bag for the same
				// device.
				control.MessageLogEntries = m_MessageLogEntries;
				control.m_MessagesOnlineHandler.LastOID = m_LastOID;
				control.m_MessagesOnlineHandler.LastEventValue = m_LastEventValue;
				SchedulerOptionsRangeControl options = (SchedulerOptionsRangeControl)control.rangeControl.ClientOptions;
				// The limits are written before the selection, scale factor and start position,
				// the same order in which they were read.
				options.RangeMinimum = m_RangeMinimum;
				options.RangeMaximum = m_RangeMaximum;
				control.rangeControl.SelectedRange = m_SelectedRange;
				control.rangeControl.VisibleRangeScaleFactor = m_VisibleRangeScaleFactor;
				control.rangeControl.VisibleRangeStartPosition = m_VisibleRangeStartPosition;
			}
		}
	}
}
