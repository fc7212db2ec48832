/*
 * Shows a device's trip log in a master-detail grid and fills it from the device, from a file, or
 * from state saved for that device. ShowItem binds the control to a device, restores the saved
 * grid layout, entries and LastOID from the cockpit property bag, fills the grid, and then checks
 * in a callback on the device's trip-log channel. When that counter changes, the callback compares
 * it with LastOID and may call ReadAllEvents. ReadAllEvents runs the device's read command and
 * replaces the entries and LastOID. UpdateMessages rebinds the grid and sets which toolbar buttons
 * are enabled. Dispose checks the callback out and writes layout, entries and LastOID back to the
 * bag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class TripLogDisplayControl : DisplayControl
    {
        /// <summary>
        /// Holds a snapshot of the messages grid layout, so that a later instance of this control
        /// can reapply it.
        /// </summary>
        private class Memento
        {
            #region Member fields

            /// <summary>
            /// Filled once in the constructor and read from its start by every Restore call.
            /// </summary>
            private readonly MemoryStream m_GridViewMessagesLayoutStream;

            #endregion

            #region Construction

            /// <summary>
            /// Captures the layout as it is at construction time. Later changes to the grid are not
            /// reflected in this snapshot.
            /// </summary>
            public Memento(TripLogDisplayControl control)
            {
                m_GridViewMessagesLayoutStream = new MemoryStream();
                control.gridViewMessages.SaveLayoutToStream(m_GridViewMessagesLayoutStream);
            }

            #endregion
            #region Member functions

            public void Restore(TripLogDisplayControl control)
            {
                // Rewinds first so the same memento can be restored again each time the cockpit is
                // shown.
                m_GridViewMessagesLayoutStream.Seek(0, SeekOrigin.Begin);
                control.gridViewMessages.RestoreLayoutFromStream(m_GridViewMessagesLayoutStream);
            }

            #endregion
        }

        #region Member fields

        /// <summary>
        /// Set by ShowItem and read by most other members, including Dispose and the registration
        /// helpers.
        /// </summary>
        private Device m_Device;
        /// <summary>
        /// May be null. The MessageLogEntries getter substitutes an empty collection in that case.
        /// </summary>
        private IMessageLogEntries m_MessageLogEntries;

        private IContainer components;
        private GridControl gridControl;
        private GridView gridViewMessages;
        private BindingSource bindingSourceMessageLogEntry;
        private GridColumn colOID;
        private GridColumn colText;
        private GridColumn colType;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxType;
        private ImageList imageListTypes;
        private GridView gridViewDetails;
        private GridColumn colCategory;
        private GridColumn colDisplayName;
        private GridColumn colValue;
        private BarManager barManager;
        private Bar barRight;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemCollapse;
        private BarButtonItem barButtonItemExpand;
        private BarButtonItem barButtonItemUpload;
        private BarButtonItem barButtonItemExport;
        private BarButtonItem barButtonItemLoadFile;

        #endregion

        #region Construction and Destruction

        public TripLogDisplayControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one also fills the type combo items and
        /// subscribes to the load/save toggle. Dispose unsubscribes only when Workbench is set.
        /// </summary>
        public TripLogDisplayControl(Business.Properties.Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            InitializeComponent();

            // Fills the type column's combo items with images by enum index, matching the
            // Information, Warning and Error image keys.
            repositoryItemImageComboBoxType.Items.AddEnumWithImageIndex<MessageLogType>();

            FeatureToggle.LoadSaveLogs.IsActiveEvent += OnLoadSaveLogsOnIsActiveEvent;
            // Fired at once so the load button's visibility reflects the toggle's current state,
            // not only later changes.
            FeatureToggle.LoadSaveLogs.FireIsActiveEvent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// OID of the first entry from the last successful device read, or null when no read has
        /// set one. OnMessageCounterChanged compares the device counter against this value.
        /// </summary>
        public OID LastOID { get; set; }

        public IMessageLogEntries MessageLogEntries
        {
            get
            {
                // Never returns null. After the field is set to null, readers get a fresh empty
                // collection, which is not stored.
                return m_MessageLogEntries ?? new MessageLogEntries();
            }
            private set
            {
                m_MessageLogEntries = value;
            }
        }

        #endregion

        #region Member functions

        #region Implementation of DisplayControl

        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);
            new ApplyResources(this).Do(culture);
            // Added again on culture change so the type labels use the new language.
            repositoryItemImageComboBoxType.Items.AddEnumWithImageIndex<MessageLogType>();
            UpdateMessages();

            // Collapsed before refreshing because the detail rows are rebuilt from the new data.
            gridViewMessages.CollapseAllDetails();
            RefreshData();
        }

        /// <summary>
        /// Applies device-dependent resources to the current entries. When the field is null, they
        /// are applied to a temporary empty collection that is then dropped. Detail rows are
        /// collapsed before the grid re-reads its data source.
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();
            (m_MessageLogEntries ?? new MessageLogEntries()).ApplyResource(m_Device);
            gridViewMessages.CollapseAllDetails();
            gridControl.RefreshDataSource();
        }

        /// <summary>
        /// The order matters: toolbar, device, boilerplates, restored state, binding and, last,
        /// registration. This way counter callbacks only see a control whose entries and LastOID
        /// are already in place.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            Workbench.AddToRightToolbar(barRight);

            m_Device = (Device)item;
            // Paired with DisposeBoilerPlates in Dispose.
            m_Device.InitializeBoilerPlates();

            // The layout is shared by every device shown in this control type. Entries and LastOID
            // are keyed by device ID, with a "LastOID" suffix for the latter.
            Memento memento = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<Memento>("Layout");
            if (memento != null)
            {
                memento.Restore(this);
            }          
            // Reads the entries that Dispose stored under this device's ID.
            MessageLogEntries = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<IMessageLogEntries>(m_Device.ID.ToString());
            // Restored before UpdateMessages and registration so the first counter event compares
            // against the saved OID instead of re-reading.
            LastOID = Workbench.CockpitPropertyBag.GetBag(GetType()).GetValue<OID>(m_Device.ID.ToString() + "LastOID");

            UpdateMessages();
            RefreshData();

            // Counter changes are delivered to OnMessageCounterChanged from this point until
            // UnRegisterForTripLogUpdate.
            RegisterForTripLogUpdate();
        }

        /// <summary>
        /// Disposes first, which saves state, checks the callback out and removes the toolbar,
        /// before the base close runs.
        /// </summary>
        public override void Close()
        {
            Dispose();
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Workbench is null for the parameterless constructor, so no state is saved or
                // unregistered in that case.
                if (Workbench != null)
                {
                    FeatureToggle.LoadSaveLogs.IsActiveEvent -= OnLoadSaveLogsOnIsActiveEvent;

                    UnRegisterForTripLogUpdate();

                    // Stores layout, entries and last OID so that reopening the same device shows
                    // them without reading the device again.
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue("Layout", new Memento(this));
                    // An empty collection is stored instead of null when nothing is loaded.
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(m_Device.ID.ToString(), m_MessageLogEntries ?? new MessageLogEntries());
                    Workbench.CockpitPropertyBag.GetBag(GetType()).SetValue(m_Device.ID.ToString() + "LastOID", LastOID);

                    m_Device.DisposeBoilerPlates();

                    Workbench.RemoveFromRightToolbar(barRight);
                }
                Disposer.Dispose(components);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reports the same channel source that RegisterForTripLogUpdate and
        /// UnRegisterForTripLogUpdate use.
        /// </summary>
        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            // The first channel returned is treated as the keep-alive channel.
            firstIsKeepAliveChannel = true;
            return m_Device.GetRegisterForTripLogUpdate();
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Shows or hides the load button to match the toggle. BeginUpdate and EndUpdate batch the
        /// bar change, and the finally block ends the update even if setting visibility throws.
        /// </summary>
        private void OnLoadSaveLogsOnIsActiveEvent(object sender, EventArgs<bool> e)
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
        /// Collapses both the master rows' detail views and any groups in the messages view.
        /// </summary>
        private void barButtonItemCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            gridViewMessages.CollapseAllDetails();
            gridViewMessages.CollapseAllGroups();
        }

        private void barButtonItemExpand_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Iterates visible indices up to DataRowCount and maps each to a row handle before
            // expanding.
            for (int i = 0; i < gridViewMessages.DataRowCount; i++)
            {
                int rowHandle = gridViewMessages.GetVisibleRowHandle(i);
                gridViewMessages.ExpandMasterRow(rowHandle);
                // "Details" must match the RelationName of the level node set in
                // InitializeComponent, or no detail view is found.
                GridView detailView = (GridView)gridViewMessages.GetDetailView(rowHandle, gridViewMessages.GetRelationIndex(rowHandle, "Details"));
                // Skipped when no detail view exists for the row.
                if (detailView != null)
                {
                    detailView.ExpandAllGroups();
                }
            }
        }

        /// <summary>
        /// Hands the messages view to the exporter. The button starts disabled and only
        /// UpdateMessages enables it, once entries exist.
        /// </summary>
        private void barButtonItemExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            new MessageLogExporter(gridViewMessages).Export();
        }

        private void barButtonItemLoadFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A null buffer leaves the current log untouched.
            byte[] buffer = FileOperationHelpers.ReadBinaryFile("Load Trip Log");
            if (buffer != null)
            {
                // Entries are built from the raw file bytes.
                TripLogEntries tripLogEntries = new TripLogEntries(buffer);

                // The loaded file replaces the entries, but LastOID is kept.
                MessageLogEntries = tripLogEntries;
                UpdateMessages();
            }
        }

        private void barButtonItemUpload_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReadAllEvents();
        }

        /// <summary>
        /// Handles changes of the device's trip-log channel. It reports communication state first,
        /// ignores values that are not valid data, and evaluates the counter inside the invoked
        /// action.
        /// </summary>
        private void OnMessageCounterChanged(object sender, ChannelValueEventArgs e)
        {
            // Called before the transfer check so communication errors are still reported when the
            // value is unusable.
            CheckCommunicationError();
            if (e.DataTransfer != DataTransfer.ValidData)
            {
                return;
            }

            // Runs on the UI thread. A counter of 0 clears the log. A nonzero counter triggers a
            // full re-read when nothing is loaded and no OID is known yet, or when it differs from
            // LastOID. For example, LastOID 17 with counter 18 re-reads, and counter 17 does
            // nothing.
            ControlExtensions.Invoke(this, (System.Action)(() =>
            {
                if ((uint)e.Value != 0)
                {
                    // A nonzero counter with loaded entries but no LastOID, as after loading a
                    // file, matches neither clause. It falls through and changes nothing.
                    if ((MessageLogEntries.Count == 0 && LastOID == null) || (LastOID != null && LastOID.Value != (uint)e.Value))
                    {
                        ReadAllEvents();
                        return;
                    }
                }

                // A counter of 0 with an empty log does nothing. With entries, it clears both
                // entries and LastOID and rebinds the grid.
                if ((uint)e.Value == 0 && MessageLogEntries.Count != 0)
                {
                    MessageLogEntries = null;
                    LastOID = null;
                    UpdateMessages();
                    RefreshData();
                }
            }));
        }

        #endregion

        /// <summary>
        /// Called by the upload button and by the counter handler. When the command does not
        /// succeed, the entries and LastOID are left as they were.
        /// </summary>
        private void ReadAllEvents()
        {
            // Checked out during the read so counter notifications cannot start a nested read. The
            // finally block checks back in even if the command throws.
            UnRegisterForTripLogUpdate();

            try
            {
                IReadMessageLog output = null;

                // The command is looked up under the key "ReadTripLog". The callback stores the
                // action result in output, which is read only when CmdDeviceActionSucceed is true.
                m_Device.CmdDeviceAction(m_Device.GetParameterSet().DictionaryCommands["ReadTripLog"] as Command, action => output = (IReadMessageLog)action);

                if (m_Device.CmdDeviceActionSucceed)
                {
                    // The device's messages replace the current entries outright, including any
                    // entries loaded from a file.
                    MessageLogEntries = output.Messages;

                    UpdateMessages();

                    if (MessageLogEntries.Count == 0)
                    {
                        AddTrace(() => Resource.NoMessagesAvailable_CAT_MESSAGE);
                        // No OID is kept for an empty log, so the next nonzero counter forces a
                        // read.
                        LastOID = null;
                        return;
                    }

                    AddTrace(() => Resource.MessagesUpdated_CAT_MESSAGE);
                    // The first entry is taken as the newest. Its OID becomes the value later
                    // compared against the device's message counter.
                    IMessageLogEntry newestMessageLogEntry = MessageLogEntries.FirstOrDefault();
                    // For example, if the first entry has OID 42, LastOID becomes 42, and a later
                    // counter value of 42 then triggers no read.
                    LastOID = newestMessageLogEntry != null ? newestMessageLogEntry.OID : null;
                }
            }
            finally
            {
                RegisterForTripLogUpdate();
            }
        }

        /// <summary>
        /// Passes FeedbackHandler.Trace the message factory and two actions. One marks the device;
        /// the other navigates to the device's "TripLog" topic with the default navigation command.
        /// messageType defaults to null.
        /// </summary>
        private void AddTrace(Func<string> createMessage, Func<TraceMessageType> messageType = null)
        {
            FeedbackHandler.Trace(createMessage,
                                  () => CommandProcessor.Instance.Do(new CommandMarkItems(m_Device.Handle)),
                                  () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = m_Device.Handle, Topic = "TripLog" }, NavigationCommand.Default))
                                  , messageType);
        }

        /// <summary>
        /// Binds the grid to the current entries, which are an empty collection when the field is
        /// null, and refreshes the view. It then adjusts the toolbar buttons.
        /// </summary>
        private void UpdateMessages()
        {
            bindingSourceMessageLogEntry.DataSource = MessageLogEntries;
            gridViewMessages.RefreshData();

            // Export is only ever switched on here. The gateway check below can switch it off
            // again afterwards.
            if (MessageLogEntries != null && MessageLogEntries.Any())
            {
                barButtonItemExport.Enabled = true;
            }
            // Runs after Export is enabled so the gateway restriction always wins.
            DisableCommandsForTd400();
        }

        private void DisableCommandsForTd400()
        {
            // Disables the device commands only for a Sentron3VA whose gateway parent is a TD400
            // with firmware 1.1 or lower on a serial interface. All five conditions must hold.
            if (m_Device.Handle.TypeId == TypeId.Sentron3VA
                && m_Device.Handle.GetGatewayParent().IsNotNull()
                && m_Device.Handle.GetGatewayParent().TypeId == TypeId.TD400
                && m_Device.Handle.GetGatewayParent().GetRawBody().ParameterSetProperties.Get<IProperty>("Firmware").Value.ToDouble()  <= 1.1
                && ((Device)m_Device.Handle.GetGatewayParent().GetBody()).Handle.Communication.DeviceInterface == (int) DeviceInterface.Serial)
            {
                // Nothing in this control sets these back to true afterwards. Export is re-enabled
                // by UpdateMessages but disabled again at once by this check.
                barButtonItemUpload.Enabled = false;
                barButtonItemLoadFile.Enabled = false;
                barButtonItemExport.Enabled = false;
            }
        }

        /// <summary>
        /// Checks in OnMessageCounterChanged on the device's trip-log channel.
        /// UnRegisterForTripLogUpdate checks out the same method, so the two calls must stay
        /// paired.
        /// </summary>
        private void RegisterForTripLogUpdate()
        {
            m_Device.GetRegisterForTripLogUpdate().CheckIn(OnMessageCounterChanged);
        }

        private void UnRegisterForTripLogUpdate()
        {
            m_Device.GetRegisterForTripLogUpdate().CheckOut(OnMessageCounterChanged);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the grid with a messages view and a detail view. The messages view shows OID,
        /// Type and Text, sorted by OID descending. The detail view, linked by the relation
        /// "Details", shows Category, DisplayName and Value read-only, grouped and sorted by
        /// Category. It also builds a five-button toolbar in which export starts disabled and the
        /// load button starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TripLogDisplayControl));
            GridLevelNode detailsLevelNode = new GridLevelNode();
            this.gridViewDetails = new GridView();
            this.colCategory = new GridColumn();
            this.colDisplayName = new GridColumn();
            this.colValue = new GridColumn();
            this.gridControl = new GridControl();
            this.bindingSourceMessageLogEntry = new BindingSource(this.components);
            this.gridViewMessages = new GridView();
            this.colOID = new GridColumn();
            this.colType = new GridColumn();
            this.repositoryItemImageComboBoxType = new RepositoryItemImageComboBox();
            this.imageListTypes = new ImageList(this.components);
            this.colText = new GridColumn();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.barManager = new BarManager(this.components);
            this.barRight = new Bar();
            this.barButtonItemCollapse = new BarButtonItem();
            this.barButtonItemExpand = new BarButtonItem();
            this.barButtonItemUpload = new BarButtonItem();
            this.barButtonItemExport = new BarButtonItem();
            this.barButtonItemLoadFile = new BarButtonItem();
            ((ISupportInitialize)(this.gridViewDetails)).BeginInit();
            ((ISupportInitialize)(this.gridControl)).BeginInit();
            ((ISupportInitialize)(this.bindingSourceMessageLogEntry)).BeginInit();
            ((ISupportInitialize)(this.gridViewMessages)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxType)).BeginInit();
            ((ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewDetails
            // 
            this.gridViewDetails.Columns.AddRange(new GridColumn[] {
                this.colCategory,
                this.colDisplayName,
                this.colValue});
            this.gridViewDetails.GridControl = this.gridControl;
            this.gridViewDetails.GroupCount = 1;
            this.gridViewDetails.Name = "gridViewDetails";
            this.gridViewDetails.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridViewDetails.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            this.gridViewDetails.OptionsBehavior.ReadOnly = true;
            this.gridViewDetails.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewDetails.OptionsCustomization.AllowSort = false;
            this.gridViewDetails.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewDetails.OptionsFilter.AllowFilterEditor = false;
            this.gridViewDetails.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewDetails.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewDetails.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridViewDetails.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.gridViewDetails.OptionsView.ShowGroupPanel = false;
            this.gridViewDetails.SortInfo.AddRange(new GridColumnSortInfo[] {
                new GridColumnSortInfo(this.colCategory, DevExpress.Data.ColumnSortOrder.Ascending)});
            resources.ApplyResources(this.gridViewDetails, "gridViewDetails");
            // 
            // colCategory
            // 
            resources.ApplyResources(this.colCategory, "colCategory");
            this.colCategory.FieldName = "Category";
            this.colCategory.Name = "colCategory";
            this.colCategory.OptionsColumn.AllowShowHide = false;
            this.colCategory.OptionsColumn.ShowInCustomizationForm = false;
            this.colCategory.OptionsFilter.AllowFilter = false;
            // 
            // colDisplayName
            // 
            resources.ApplyResources(this.colDisplayName, "colDisplayName");
            this.colDisplayName.FieldName = "DisplayName";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.OptionsColumn.AllowShowHide = false;
            this.colDisplayName.OptionsColumn.ShowInCustomizationForm = false;
            this.colDisplayName.OptionsFilter.AllowFilter = false;
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.OptionsColumn.AllowShowHide = false;
            this.colValue.OptionsColumn.ShowInCustomizationForm = false;
            this.colValue.OptionsFilter.AllowFilter = false;
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.bindingSourceMessageLogEntry;
            resources.ApplyResources(this.gridControl, "gridControl");
            detailsLevelNode.LevelTemplate = this.gridViewDetails;
            detailsLevelNode.RelationName = "Details";
            this.gridControl.LevelTree.Nodes.AddRange(new GridLevelNode[] {
                detailsLevelNode});
            this.gridControl.MainView = this.gridViewMessages;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new RepositoryItem[] {
                this.repositoryItemImageComboBoxType});
            this.gridControl.ViewCollection.AddRange(new BaseView[] {
                this.gridViewMessages,
                this.gridViewDetails});
            // 
            // bindingSourceMessageLogEntry
            // 
            this.bindingSourceMessageLogEntry.DataSource = typeof(IMessageLogEntry);
            // 
            // gridViewMessages
            // 
            this.gridViewMessages.Columns.AddRange(new GridColumn[] {
                this.colOID,
                this.colType,
                this.colText});
            this.gridViewMessages.GridControl = this.gridControl;
            this.gridViewMessages.Name = "gridViewMessages";
            this.gridViewMessages.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            this.gridViewMessages.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewMessages.OptionsFilter.AllowFilterEditor = false;
            this.gridViewMessages.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewMessages.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewMessages.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.gridViewMessages.OptionsView.ShowGroupPanel = false;
            this.gridViewMessages.SortInfo.AddRange(new GridColumnSortInfo[] {
                new GridColumnSortInfo(this.colOID, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // colOID
            // 
            resources.ApplyResources(this.colOID, "colOID");
            this.colOID.FieldName = "OID";
            this.colOID.Name = "colOID";
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            this.colType.ColumnEdit = this.repositoryItemImageComboBoxType;
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.OptionsColumn.ReadOnly = true;
            this.colType.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemImageComboBoxType
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxType, "repositoryItemImageComboBoxType");
            this.repositoryItemImageComboBoxType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxType.Buttons"))))});
            this.repositoryItemImageComboBoxType.Name = "repositoryItemImageComboBoxType";
            this.repositoryItemImageComboBoxType.SmallImages = this.imageListTypes;
            // 
            // imageListTypes
            // 
            this.imageListTypes.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListTypes.ImageStream")));
            this.imageListTypes.TransparentColor = Color.Magenta;
            this.imageListTypes.Images.SetKeyName(0, "Information");
            this.imageListTypes.Images.SetKeyName(1, "Warning");
            this.imageListTypes.Images.SetKeyName(2, "Error");
            // 
            // colText
            // 
            resources.ApplyResources(this.colText, "colText");
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.OptionsColumn.AllowShowHide = false;
            this.colText.OptionsColumn.ReadOnly = true;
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
            this.barManager.Bars.AddRange(new Bar[] {
                this.barRight});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new BarItem[] {
                this.barButtonItemCollapse,
                this.barButtonItemExpand,
                this.barButtonItemUpload,
                this.barButtonItemExport,
                this.barButtonItemLoadFile});
            this.barManager.MaxItemId = 5;
            // 
            // barRight
            // 
            this.barRight.BarName = "Tools";
            this.barRight.DockCol = 0;
            this.barRight.DockRow = 0;
            this.barRight.DockStyle = BarDockStyle.Top;
            this.barRight.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(this.barButtonItemCollapse),
                new LinkPersistInfo(this.barButtonItemExpand),
                new LinkPersistInfo(this.barButtonItemUpload, true),
                new LinkPersistInfo(this.barButtonItemExport),
                new LinkPersistInfo(this.barButtonItemLoadFile, true)});
            this.barRight.OptionsBar.AllowQuickCustomization = false;
            this.barRight.OptionsBar.DisableCustomization = true;
            this.barRight.OptionsBar.DrawBorder = false;
            this.barRight.OptionsBar.DrawDragBorder = false;
            this.barRight.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barRight, "barRight");
            // 
            // barButtonItemCollapse
            // 
            this.barButtonItemCollapse.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemCollapse, "barButtonItemCollapse");
            this.barButtonItemCollapse.Glyph = ((Image)(resources.GetObject("barButtonItemCollapse.Glyph")));
            this.barButtonItemCollapse.Id = 0;
            this.barButtonItemCollapse.Name = "barButtonItemCollapse";
            this.barButtonItemCollapse.ItemClick += new ItemClickEventHandler(this.barButtonItemCollapse_ItemClick);
            // 
            // barButtonItemExpand
            // 
            this.barButtonItemExpand.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemExpand, "barButtonItemExpand");
            this.barButtonItemExpand.Glyph = ((Image)(resources.GetObject("barButtonItemExpand.Glyph")));
            this.barButtonItemExpand.Id = 1;
            this.barButtonItemExpand.Name = "barButtonItemExpand";
            this.barButtonItemExpand.ItemClick += new ItemClickEventHandler(this.barButtonItemExpand_ItemClick);
            // 
            // barButtonItemUpload
            // 
            this.barButtonItemUpload.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemUpload, "barButtonItemUpload");
            this.barButtonItemUpload.Glyph = ((Image)(resources.GetObject("barButtonItemUpload.Glyph")));
            this.barButtonItemUpload.Id = 2;
            this.barButtonItemUpload.Name = "barButtonItemUpload";
            this.barButtonItemUpload.ItemClick += new ItemClickEventHandler(this.barButtonItemUpload_ItemClick);
            // 
            // barButtonItemExport
            // 
            this.barButtonItemExport.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemExport, "barButtonItemExport");
            this.barButtonItemExport.Enabled = false;
            this.barButtonItemExport.Glyph = ((Image)(resources.GetObject("barButtonItemExport.Glyph")));
            this.barButtonItemExport.Id = 3;
            this.barButtonItemExport.Name = "barButtonItemExport";
            this.barButtonItemExport.ItemClick += new ItemClickEventHandler(this.barButtonItemExport_ItemClick);
            // 
            // barButtonItemLoadFile
            // 
            this.barButtonItemLoadFile.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemLoadFile, "barButtonItemLoadFile");
            this.barButtonItemLoadFile.Id = 4;
            this.barButtonItemLoadFile.Name = "barButtonItemLoadFile";
            this.barButtonItemLoadFile.Visibility = BarItemVisibility.Never;
            this.barButtonItemLoadFile.ItemClick += new ItemClickEventHandler(this.barButtonItemLoadFile_ItemClick);
            // 
            // TripLogDisplayControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "TripLogDisplayControl";
            ((ISupportInitialize)(this.gridViewDetails)).EndInit();
            ((ISupportInitialize)(this.gridControl)).EndInit();
            ((ISupportInitialize)(this.bindingSourceMessageLogEntry)).EndInit();
            ((ISupportInitialize)(this.gridViewMessages)).EndInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxType)).EndInit();
            ((ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
