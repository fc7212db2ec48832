/*
 * Shows a project's element tree as a flat grid table and keeps it in step with the model and,
 * when a server is connected, with live measured values. Each tree node becomes one DataRow,
 * linked to its parent through a ParentID column, and a limit set is spread over eight columns
 * whose cells follow later limit changes. Cell edits are turned back into update commands for the
 * owning element or limit and run through the project's command manager. In online mode up to 200
 * measuring points are registered with a MeasuringValuesProxy, and incoming values are buffered by
 * the nested ProxyListener and written into RuntimeValue cells by a 500 ms WinForms timer. On
 * every selection change the order is unregister, rebuild the table, register again, then restart
 * the timer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    /// <summary>
    /// Grid presenter for the project tree that also serves as the IHmiDataObject named "Client";
    /// GridExTable, GridExView, TreeModel, gridExProjectContainer and logger are inherited from
    /// GridExPresenter, since this class does not declare them.
    /// </summary>
    class ProjectGridExPresenter : GridExPresenter, IHmiDataObject
    {
        
        #region const
        /// <summary>
        /// Cap on measuring points registered for live values: with 250 measuring-point rows, the
        /// first 200 in table order are registered, the other 50 get no RuntimeValue and the user
        /// sees a message.
        /// </summary>
        const int MAXRUNTIMEVALUES = 200;
        #endregion

        #region Fields

        /// <summary>
        /// Same object that the constructor assigns to the base GridExView, kept with its concrete
        /// type so MediumList and GetEmptyTable can be used without a cast.
        /// </summary>
        private ProjectGridEXView projectGridExView;

        /// <summary>
        /// Non-null only between registerMeasuringPoint and unregisterMeasuringPoint; unregister
        /// checks for null, so it can be called when nothing was registered.
        /// </summary>
        private MeasuringValuesProxy proxy;

        /// <summary>
        /// Created anew by each registration and handed to the proxy as event receiver; dropped
        /// again on unregister.
        /// </summary>
        private ProxyListener listener;

        /// <summary>
        /// Maps a measuring point ID (the int in the Guid column) to its DataRow; ProxyListener
        /// keeps a static reference to this same table, so the timer flush finds rows through it,
        /// and clearing it here also stops the flush from finding rows.
        /// </summary>
        private System.Collections.Hashtable onlineHashTable = new System.Collections.Hashtable();

        /// <summary>
        /// Gate for online mode: while false, registerMeasuringPoint returns without registering
        /// anything.
        /// </summary>
        private bool displayOnlineValues;

        #endregion

        #region Properties

        /// <summary>
        /// Captures or restores the displayed tree model together with the selected grid row.
        /// </summary>
        public UIPosition UIPosition
        {
            get
            {
                return getUIPosition();
            }
            set
            {
                setUIPosition(value);
            }
        }

        public bool DisplayOnlineValues
        {
            get { return displayOnlineValues; }
            set { displayOnlineValues = value; }
        }

        public ProjectGridEXView ProjectGridView
        {
            get { return projectGridExView; }
        }

        #endregion

        /// <summary>
        /// The base receives the container and the project's EDTTree as tree model; the concrete
        /// view is created here and published through GridExView.
        /// </summary>
        public ProjectGridExPresenter(ProjectContainer activeProjectContainer)
            : base(activeProjectContainer, activeProjectContainer.Project.EDTTree)
        {
            projectGridExView = new ProjectGridEXView();
            GridExView = projectGridExView;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer: suppressed in the constructor, because it would run on the garbage collector
        /// thread; live updates are stopped and the server disconnected on project close.
        /// </summary>
        ~ProjectGridExPresenter()
        {
            // Same teardown order as ProjectContainer_ProjectClosed: measuring points are released
            // while the online server is still connected, then the connection is dropped.
            if (gridExProjectContainer.ServerConnectorMng.IsOnlineServerConnected)
            {
                this.unregisterMeasuringPoint(true);
            }
            gridExProjectContainer.ServerConnectorMng.Disconnect();
        }

        #region Methods

        #region OnlineModeNotification

        /// <summary>
        /// With ClearDisplay false the last values stay in the grid, which SelectionChanged relies
        /// on before rebuilding; the proxy is nulled at the end, so a second call only stops the
        /// timer and clears empty buffers.
        /// </summary>
        public void unregisterMeasuringPoint(bool ClearDisplay)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (ClearDisplay == true)
            {
                // The timer is halted before the RuntimeValue cells are set to DBNull; StopTimer
                // below then also empties both event buffers.
                ProxyListener.StopTimerOnly();
                ProxyListener.ClearDisplay();
            }
            ProxyListener.StopTimer();
            // Clearing is required before the next registration, because registerMeasuringPoint
            // only adds to this table and Hashtable.Add throws on a key that is already present.
            onlineHashTable.Clear();
            if (proxy != null)
            {
                // Notifications are switched off and the listener detached before Dispose, so the
                // proxy is not released while still delivering to it.
                this.proxy.ActivateAllNotifications(MeasurementTypeEnum.Current, false);
                this.proxy.UnregisterEvents(this.listener);

                this.proxy.Dispose();
                this.proxy = null;
            }
            this.listener = null;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Expects a prior unregisterMeasuringPoint, since onlineHashTable is not cleared here. One
        /// pass over the rows collects up to MAXRUNTIMEVALUES measuring point IDs and maps them to
        /// rows, the proxy is created for those IDs and wired to the listener, a second pass seeds
        /// each registered row with its current measurement, and finally the buffering timer is
        /// started.
        /// </summary>
        public void registerMeasuringPoint(EDIServer server)
        {
            if (displayOnlineValues == true)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Drops events still buffered from an earlier registration so they are not written
                // into the rows of the new table.
                ProxyListener.StopTimer();
                logger.Info("Start register MeasuringPoint");

                DataRowCollection rows = GridExTable.Rows;

                // The listener constructor stores this table and hash table in static fields, so
                // the shared timer handler always works on the most recently registered grid.
                this.listener = new ProxyListener(this, this.GridExTable, onlineHashTable);

                List<int> mesPointIDs = new List<int>();

                int iNumberOfMeasuringPoints = 0;
                foreach (DataRow row in rows)
                {
                    if ((row["TheObject"] is MeasuringPointWithMeasurement == true))
                    {
                        // Every measuring point row is counted, including those past the cap, so
                        // the check after seeding can tell whether any were left out.
                        iNumberOfMeasuringPoints++;
                        if (iNumberOfMeasuringPoints <= MAXRUNTIMEVALUES)
                        {
                            // The Guid column holds the element's int ID set in PopulateTreeRows;
                            // the unboxing cast requires exactly an int.
                            int MesPointID = (int)row["Guid"];
                            mesPointIDs.Add(MesPointID);
                            // Two rows with the same ID would make Hashtable.Add throw an
                            // ArgumentException here.
                            onlineHashTable.Add(MesPointID, row);
                        }
                    }
                }

                this.proxy = MeasuringValuesProxy.GetInstance(this, server.SessionDataDistributor, mesPointIDs.ToArray());
                this.proxy.RegisterEvents(this.listener);
                // Notifications are activated only after RegisterEvents, so the listener is
                // attached before the first measurement is pushed.
                this.proxy.ActivateAllNotifications(MeasurementTypeEnum.Current, true);

                Measurement mes;

                // Seeding pass: without it the registered cells would stay empty until the first
                // timer flush after a value change; rows beyond the cap are skipped because their
                // IDs are not in mesPointIDs.
                foreach (DataRow row in rows)
                {
                    if ((row["TheObject"] is MeasuringPointWithMeasurement == true))
                    {
                        if (mesPointIDs.Contains((int)row["Guid"]))
                        {
                            mes = this.proxy.GetCurrentMeasurement((int)row["Guid"]);
                            row["RuntimeValue"] = mes.Value;
                        }
                    }
                }

                // The message comes after the table is filled, with the cap inserted into the
                // resource text, for example 200.
                if (iNumberOfMeasuringPoints > MAXRUNTIMEVALUES)
                {
                    MessageBox.Show(string.Format(Resources.msgLimitRuntimeValue, MAXRUNTIMEVALUES), Resources.msgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                logger.Info("Register MeasuringPoint is finished");
                // InitTimer creates or empties both buffers and creates the timer on first use; it
                // has to come before StartTimer, which uses the timer without a null check.
                ProxyListener.InitTimer();
                ProxyListener.StartTimer();
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region UI - Position
        /// <summary>
        /// Pairs the current tree model with the row index reported by the view.
        /// </summary>
        private UIPosition getUIPosition()
        {          
            Object selectedRow = null;
            selectedRow = this.projectGridExView.View.Row;
            return new UIPosition(this.TreeModel, selectedRow);
        }

        /// <summary>
        /// A null position is ignored; SelectedObject must be a TreeModel and SelectedItem, when
        /// set, an int row index, or the casts throw.
        /// </summary>
        private void setUIPosition(UIPosition value)
        {
            if (value != null)
            {
                this.TreeModel = (TreeModel)value.SelectedObject;

                if (value.SelectedItem != null)
                {
                    this.projectGridExView.View.Row = (int)value.SelectedItem;
                }
            }
        }
        #endregion

        /// <summary>
        /// Whole-tree variant: starts at the tree model's root.
        /// </summary>
        private DataTable PopulateTreeTables()
        {
            return this.PopulateTreeTables(this.TreeModel.Root);
        }

        /// <summary>
        /// Builds a row for one node without adding it to the table. Properties whose spec lookup
        /// throws are reported through ExceptionService and skipped. A LimitSet spec is spread over
        /// eight LimitValue/Active columns with change handlers attached to its four limits,
        /// DeviceDriverName goes into TypeName, and any other spec is copied only when a column
        /// with the same key exists and the value is non-null, so other cells stay DBNull.
        /// </summary>
        private DataRow PopulateTreeRows(BaseNode gridExNode)
        {
            DataRow dataRow = GridExTable.NewRow();

            dataRow["Guid"] = gridExNode.Data.ID;
            dataRow["TheObject"] = gridExNode.Data;

            // PropertyList is a base field and is overwritten for every node.
            PropertyList = PropertyAccessor.GetAllProperties(gridExNode.Data);
            PropertySpec propertySpec = null;

            foreach (System.Reflection.PropertyInfo propertyInfo in PropertyList)
            {
                try
                {
                    propertySpec = PropertyDictionary.getPropertySpec(gridExNode.Data, propertyInfo);
                }
                catch (Exception e)
                {
                    propertySpec = null;
                    ExceptionService.HandleException(e);
                }

                if (propertySpec != null)
                {
                    if (propertySpec.Key == "LimitSet")
                    {
                        if (propertySpec.DefaultValue != null &&
                            propertySpec.DefaultValue is LimitSet)
                        {
                            dataRow["LimitSet.UpperAlarm.LimitValue"] = (propertySpec.DefaultValue as LimitSet).UpperAlarm.LimitValue;
                            dataRow["LimitSet.UpperAlarm.Active"] = (propertySpec.DefaultValue as LimitSet).UpperAlarm.Active;
                            ConfigurableElement limit = (propertySpec.DefaultValue as LimitSet).UpperAlarm;
                            // Removing before adding keeps the handler attached at most once per
                            // limit, because rows are rebuilt on every selection change and
                            // removing a handler that is not attached has no effect.
                            limit.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                            limit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);

                            dataRow["LimitSet.UpperWarning.LimitValue"] = (propertySpec.DefaultValue as LimitSet).UpperWarning.LimitValue;
                            dataRow["LimitSet.UpperWarning.Active"] = (propertySpec.DefaultValue as LimitSet).UpperWarning.Active;
                            limit = (propertySpec.DefaultValue as LimitSet).UpperWarning;
                            limit.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                            limit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);

                            dataRow["LimitSet.LowerWarning.LimitValue"] = (propertySpec.DefaultValue as LimitSet).LowerWarning.LimitValue;
                            dataRow["LimitSet.LowerWarning.Active"] = (propertySpec.DefaultValue as LimitSet).LowerWarning.Active;
                            limit = (propertySpec.DefaultValue as LimitSet).LowerWarning;
                            limit.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                            limit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);

                            dataRow["LimitSet.LowerAlarm.LimitValue"] = (propertySpec.DefaultValue as LimitSet).LowerAlarm.LimitValue;
                            dataRow["LimitSet.LowerAlarm.Active"] = (propertySpec.DefaultValue as LimitSet).LowerAlarm.Active;
                            limit = (propertySpec.DefaultValue as LimitSet).LowerAlarm;
                            limit.PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                            limit.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(element_PropertyChanged);
                        }
                    }
                    else if (propertySpec.Key == "DeviceDriverName")
                    {
                        dataRow["TypeName"] = propertySpec.DefaultValue;
                    }
                    else
                    {
                        if ((GridExTable.Columns.Contains(propertySpec.Key) == true) && (propertySpec.DefaultValue != null))
                        {
                            Object value = propertySpec.DefaultValue;
                            dataRow[propertySpec.Key] = value;
                        }
                    }
                    propertySpec.DefaultValue=null;
                }
            }
            return dataRow;
        }

        /// <summary>
        /// Keeps the four limit column pairs of the grid in step when a Limit changes outside the
        /// grid; senders that are not Limit objects are ignored.
        /// </summary>
        void element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataRow dataRow=null;

            if (sender is Limit)
            {
                ConfigurableElement mp = (sender as Limit).MeasuringPoint;
                try
                {
                    // DataRowCollection.Find throws MissingPrimaryKeyException when the table has
                    // no primary key, which is logged as a warning; it returns null when the
                    // measuring point is not in the displayed subtree, and then nothing is
                    // updated.
                    dataRow = GridExTable.Rows.Find(mp.ID);
                }
                catch (Exception ex)
                {
                    if (logger.IsWarnEnabled == true)
                    {
                        logger.Warn(ex.Message);
                    }
                }

                if (dataRow != null)
                {
                    if ((sender as Limit).LimitType == LimitTypeEnum.LimitUpperAlarm)
                    {
                        dataRow["LimitSet.UpperAlarm.LimitValue"] = (sender as Limit).LimitValue;
                        dataRow["LimitSet.UpperAlarm.Active"] = (sender as Limit).Active;
                    }
                    if ((sender as Limit).LimitType == LimitTypeEnum.LimitUpperWarning)
                    {
                        dataRow["LimitSet.UpperWarning.LimitValue"] = (sender as Limit).LimitValue;
                        dataRow["LimitSet.UpperWarning.Active"] = (sender as Limit).Active;
                    }
                    if ((sender as Limit).LimitType == LimitTypeEnum.LimitLowerWarning)
                    {
                        dataRow["LimitSet.LowerWarning.LimitValue"] = (sender as Limit).LimitValue;
                        dataRow["LimitSet.LowerWarning.Active"] = (sender as Limit).Active;
                    }
                    if ((sender as Limit).LimitType == LimitTypeEnum.LimitLowerAlarm)
                    {
                        dataRow["LimitSet.LowerAlarm.LimitValue"] = (sender as Limit).LimitValue;
                        dataRow["LimitSet.LowerAlarm.Active"] = (sender as Limit).Active;
                    }
                    // The view is refreshed once, after the matching column pair is written.
                    this.GridExView.View.UpdateData();
                }
            }
        }

            /// <summary>
            /// The start node's row gets no ParentID, so it becomes the top of the displayed
            /// hierarchy; descendants follow depth-first, each right after its parent. For root A
            /// with children B and C, where B has child D, rows are added as A, B, D, C with
            /// ParentIDs none, A, B, A.
            /// </summary>
            private DataTable PopulateTreeTables(BaseNode selectedNode)
        {
            DataRow dataRow = this.PopulateTreeRows(selectedNode);
            GridExTable.Rows.Add(dataRow);
            this.addTreeRow(selectedNode.Children, selectedNode);
            return GridExTable;
        }

        /// <summary>
        /// Recursion depth equals the depth of the tree below the start node; children are read
        /// from parent.Children.
        /// </summary>
        private void addTreeRow(IList<BaseNode> children, BaseNode parent)
        {
            foreach (BaseNode gridExNode in parent.Children)
            {
                DataRow dataRow = this.PopulateTreeRows(gridExNode);
                dataRow["ParentID"] = parent.Data.ID;
                GridExTable.Rows.Add(dataRow);
                this.addTreeRow(gridExNode.Children, gridExNode);
            }
        }
        #endregion

        /// <summary>
        /// Fills the table from the root and hands it to the view.
        /// </summary>
        protected override DataTable PopulateTables()
        {
            GridExView.TableToShow = this.PopulateTreeTables(this.TreeModel.Root);
            return GridExTable;
        }

        /// <summary>
        /// Same as the parameterless override, but for the subtree under the given node.
        /// </summary>
        protected override DataTable PopulateTables(BaseNode node)
        {
            GridExView.TableToShow = this.PopulateTreeTables(node);
            return GridExTable;
        }

        /// <summary>
        /// Order matters: live updates are stopped and measuring points released without blanking
        /// the grid, the table is rebuilt for the node in the TreeNode's Tag, and only then are the
        /// new rows registered, so registration sees the rows of the current selection.
        /// </summary>
        public override void SelectionChanged(Object sender, TreeViewEventArgs e)
        {
            if (gridExProjectContainer.ServerConnectorMng.IsOnlineServerConnected)
            {
                ProxyListener.StopTimer();
                unregisterMeasuringPoint(false);
            }
            base.SelectionChanged(sender, e);
            PopulateTablesUpdate(e.Node.Tag as BaseNode);
            if (gridExProjectContainer.ServerConnectorMng.IsOnlineServerConnected)
            {
                // If DisplayOnlineValues is false, registration returns at once and no listener
                // exists, so the timer started below finds empty buffers on every tick.
                registerMeasuringPoint(gridExProjectContainer.ServerConnectorMng.OnlineServer);
                ProxyListener.InitTimer();
                ProxyListener.StartTimer();
            }
            ProjectGridView.MediumList = gridExProjectContainer.Project.MediumList;
        }

        #region UpdateCell

        /// <summary>
        /// The grid shows limit values in flattened columns, but update commands work on a
        /// ConfigurableElement, so those keys are mapped back to the owning limit. For example, an
        /// edit of "LimitSet.LowerWarning.Active" becomes property "Active" on
        /// LimitSet.LowerWarning; other keys pass through unchanged. Returns false only when
        /// running the command throws a TargetInvocationException; a null command leaves the model
        /// untouched and returns true.
        /// </summary>
        protected override bool gridExView_UpdateCell(object sender, Object previousValue, Object newValue, Object guid, Object entity, String propKey)
        {
            bool isOk = true;

            //this must be the ConfigurableElement, otherwise the getUpdateCommand doesn't run.

            if (entity is MeasuringPoint)
            {
                switch(propKey)
                {
                    case "LimitSet.UpperAlarm.LimitValue":
                        propKey = "LimitValue";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.UpperAlarm;
                        break;
                    case "LimitSet.UpperAlarm.Active":
                        propKey = "Active";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.UpperAlarm;
                        break;
                    case "LimitSet.UpperWarning.LimitValue":
                        propKey = "LimitValue";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.UpperWarning;
                        break;
                    case "LimitSet.UpperWarning.Active":
                        propKey = "Active";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.UpperWarning;
                        break;
                    case "LimitSet.LowerWarning.LimitValue":
                        propKey = "LimitValue";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.LowerWarning;
                        break;
                    case "LimitSet.LowerWarning.Active":
                        propKey = "Active";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.LowerWarning;
                        break;
                    case "LimitSet.LowerAlarm.LimitValue":
                        propKey = "LimitValue";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.LowerAlarm;
                        break;
                    case "LimitSet.LowerAlarm.Active":
                        propKey = "Active";
                        entity = ((MeasuringPointWithMeasurement)entity).LimitSet.LowerAlarm;
                        break;
                }
            }

            // Empty grid cells arrive as DBNull and are passed to the command as empty strings,
            // for both the new and the previous value.
            if (newValue is DBNull)
            {
                newValue = "";
            }

            if(previousValue is DBNull)
            {
                previousValue = "";
            }

            
            // Throws InvalidCastException if the entity is not a ConfigurableElement.
            CommandBase command = CommandFactory.getUpdateCommand(gridExProjectContainer.Project, (ConfigurableElement)entity, propKey, newValue, previousValue);

            if (command != null)
            {
                try
                {
                    gridExProjectContainer.Project.CommandManager.ExecuteCommand(command);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    // A duplicate name is reported with the rejected new value formatted into the
                    // message; a PMCException shows its own message; any other cause gets a
                    // generic text, with the inner message as details when there is one.
                    if (e.InnerException is EntityNameException)
                    {
                        String detailsKey = Resources.expDuplicateObjectName;
                        String details = String.Format(detailsKey, newValue);

                        ExceptionService.HandleException(e.InnerException);
                        ExceptionService.Show(details);
                    }
                    
                    else if (e.InnerException is PMCException)
                    {
                        ExceptionService.Show(e.InnerException.Message);
                    }
                    else
                    {
                        String error = null;
                        if (e.InnerException != null)
                        {
                            error = e.InnerException.Message;
                        }
                        String messageKey = Resources.expPropertyIsNotValid;
                        String message = String.Format(messageKey);

                        if (error != null)
                        {
                            ExceptionService.ShowMessageAndDetails(message, error, e.InnerException, false);
                        }
                        else
                        {
                            ExceptionService.Show(message);
                        }
                    }
                    isOk = false;
                }
            }
            return isOk;
        }
        #endregion

        /// <summary>
        /// The display is not blanked because the whole table is replaced by an empty one after
        /// disconnecting.
        /// </summary>
        protected override void ProjectContainer_ProjectClosed(Object sender, EventArgs e)
        {
            if (gridExProjectContainer.ServerConnectorMng.IsOnlineServerConnected)
            {
                unregisterMeasuringPoint(false);
            }
            gridExProjectContainer.ServerConnectorMng.Disconnect();
            projectGridExView.TableToShow = projectGridExView.GetEmptyTable;
        }

        /// <summary>
        /// Fixed identifier of this object for IHmiDataObject.
        /// </summary>
        public string Name
        {
            get { return "Client"; }
        }

        /// <summary>
        /// Receives measurement callbacks and buffers them instead of touching the grid; the
        /// buffers, timer, table and row map are static, so all instances share them and the last
        /// constructed listener decides which grid the timer writes to.
        /// </summary>
        private class ProxyListener : IMeasuringPointProxyListener, IDeviceProxyListener
        {
            public ProxyListener(GridExPresenter gridExPresenter, DataTable GridExTable, System.Collections.Hashtable OnlineHashTable)
            {
                this.gridExPresenter = gridExPresenter;
                onlineHashTable = OnlineHashTable;
                gridExTable = GridExTable;
            }

            /// <summary>
            /// One buffered value: the measuring point's source ID and the reported value.
            /// </summary>
            private class RoweEventData
            {
                private int id;

                public int ID
                {
                    get { return id; }
                    set { id = value; }
                }
                private Double rValue;

                public Double Value
                {
                    get { return rValue; }
                    set { rValue = value; }
                }

                public RoweEventData(int ID, Double Value)
                {
                    rValue = Value;
                    id = ID;
                }
            }

            private const int OnlineModeEventDelay = 500; //ms
            private GridExPresenter gridExPresenter;
            private static System.Collections.Hashtable onlineHashTable;
            private static System.Windows.Forms.Timer onlinemodeTimer;
            /// <summary>
            /// Double buffer, with both entries null until InitTimer: events go into
            /// Eventlist[ListIndex] while the timer flushes the other list. With ListIndex 0,
            /// events fill list 0; on a tick ListIndex becomes 1, list 0 is written to the grid and
            /// cleared while new events go to list 1, which the next tick flushes.
            /// </summary>
            private static List<RoweEventData>[] Eventlist = new List<RoweEventData>[2];
            private static int ListIndex = 0;
            private static DataTable gridExTable = null;

            /// <summary>
            /// The timer is stopped during the flush and restarted afterwards, so a long flush does
            /// not cause ticks to pile up. When one ID occurs several times in a list, the last
            /// value wins; IDs with no row in onlineHashTable are skipped.
            /// </summary>
            static void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
            {
                onlinemodeTimer.Stop();

                int OldListIndex = ListIndex;
                ListIndex = (ListIndex + 1) % 2;
                if (Eventlist[OldListIndex] != null)
                {
                    DataRow onlineRow;
                    foreach (RoweEventData rowData in Eventlist[OldListIndex])
                    {
                        onlineRow = (DataRow)onlineHashTable[rowData.ID];
                        if (onlineRow != null)
                        {
                            onlineRow["RuntimeValue"] = rowData.Value;
                        }
                    }
                    Eventlist[OldListIndex].Clear();
                }

                onlinemodeTimer.Start();
            }

            /// <summary>
            /// Can be called repeatedly: the buffers are created once and emptied afterwards, and
            /// the timer and its Tick handler are created only on the first call.
            /// </summary>
            public static void InitTimer()
            {
                if (Eventlist[0] == null)
                {
                    Eventlist[0] = new List<RoweEventData>();
                }
                else
                {
                    Eventlist[0].Clear();
                }

                if (Eventlist[1] == null)
                {
                    Eventlist[1] = new List<RoweEventData>();
                }
                else
                {
                    Eventlist[1].Clear();
                }

                if (onlinemodeTimer == null)
                {
                    onlinemodeTimer = new System.Windows.Forms.Timer();
                    onlinemodeTimer.Tick += new EventHandler(TimerEventProcessor);
                    onlinemodeTimer.Interval = OnlineModeEventDelay;
                }
            }

            /// <summary>
            /// Requires a prior InitTimer, otherwise the timer is still null.
            /// </summary>
            public static void StartTimer()
            {
                onlinemodeTimer.Start();
            }

            /// <summary>
            /// Unlike StopTimer, keeps the buffered events.
            /// </summary>
            public static void StopTimerOnly()
            {
                if (onlinemodeTimer != null)
                {
                    onlinemodeTimer.Stop();
                }
            }

            /// <summary>
            /// Null-checks allow calling this before InitTimer; both buffers are emptied so no
            /// stale values are flushed after a restart.
            /// </summary>
            public  static void StopTimer()
            {
                if (onlinemodeTimer != null)
                {
                    onlinemodeTimer.Stop();
                }
                if (Eventlist[0] != null)
                {
                    if (Eventlist[0].Count > 0)
                    {
                        Eventlist[0].Clear();
                    }
                }
                if (Eventlist[1] != null)
                {
                    if (Eventlist[1].Count > 0)
                    {
                        Eventlist[1].Clear();
                    }
                }
            }

            #region IMeasuringPointProxyListener Members

            /// <summary>
            /// The measurement must be a RuntimeValue to read its SourceID; before InitTimer the
            /// buffer is null and the event is dropped.
            /// </summary>
            public void OnNewMeasurement(object o, MeasurementChangedEventArgs measurement)
            {
                RoweEventData rowData = new RoweEventData(((RuntimeValue)measurement.Measurement).SourceID, measurement.Measurement.Value);

                if (Eventlist[ListIndex] != null)
                {
                    Eventlist[ListIndex].Add(rowData);
                }
            }

            public void OnNewMedianMeasurement(object o, MedianMeasurementChangedEventArgs medianMeasurement)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public void OnNewRuntimeState(object o, RuntimeStateChangedEventArgs runtimeState)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public void OnNewMostSignificantMessage(object o, MessageRuntimeChangedEventArgs message)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            /// <summary>
            /// Blanks the RuntimeValue cells of measuring point rows in the table last passed to a
            /// listener; does nothing if no listener has been constructed yet.
            /// </summary>
            internal static void ClearDisplay()
            {
                if (gridExTable != null)
                {
                    if (gridExTable.Rows != null)
                    {
                        DataRowCollection rows = gridExTable.Rows;
                        foreach (DataRow row in rows)
                        {
                            if ((row["TheObject"] is MeasuringPointWithMeasurement == true))
                            {
                                row["RuntimeValue"] = System.DBNull.Value;
                            }
                        }
                    }
                }
            }
        }
    }
}
