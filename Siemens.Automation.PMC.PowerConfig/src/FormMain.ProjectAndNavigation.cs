/*
 * Ties project open and close to the main form's views, and turns navigation requests into the
 * document, tree and toolbar state that shows them. On open, it subscribes to project
 * notifications, mostly through 500 ms delayed handlers, and hooks runtime and undo events. It
 * then binds both tree lists, starts the consistency checker and navigates to the first handle. On
 * close it removes those subscriptions and hooks, clears the views and saves the bar and dock
 * layout. Navigation requests go through OnSetCurrentContext, which merges them with the current
 * context, applies them through SetContext and records them in the history. m_IsIgnoreFocusChanged
 * is a counter raised around programmatic updates, and every increment has a decrement in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.PowerConfig.Properties;

namespace Siemens.Automation.PMC.PowerConfig
{
    public partial class FormMain : XtraForm, IApplication, IApplicationCulture, IApplicationTpf, INavigationContext
    {
        #region INavigationContext Members

        /// <summary>
        /// Shows the context's handle. A document whose workspace already shows that handle is
        /// reused. Otherwise the handle goes into the pinned document, which is created if none
        /// exists. Both tree lists, the online devices, the cockpit check items and the tab focus
        /// are then synchronised.
        /// </summary>
        void INavigationContext.SetContext(NavigationContext context)
        {
            // The history buttons are refreshed at the start of every context change, not only
            // when history is pushed.
            barButtonItemBackward.Enabled = m_NavigationHandler.CanGoBackward;
            barButtonItemForward.Enabled = m_NavigationHandler.CanGoForward;

            m_MarkedItemIds.Clear();

            // Docked and floating documents are both searched, so a handle already open in a
            // floating window is reused rather than opened a second time.
            Document[] documents = documentManager.View.Documents.Concat(documentManager.View.FloatDocuments).Cast<Document>().ToArray();

            var document = documents
                .FirstOrDefault(x =>
                {
                    WorkspaceControl workspace = x.Control as WorkspaceControl;
                    // Documents are matched by comparing the handle of the workspace's selected
                    // item with the context handle.
                    return workspace != null && workspace.SelectedItem.GetHandle() == context.Handle;
                });

            if (document == null)
            {
                // With no document showing the handle, it becomes the pinned handle. Before
                // display, the device's "ShowVersions" tag takes the current state of the
                // show-version check item.
                context.Handle.IsPinned = true;
                Device device = context.Handle.GetBody<Device>();
                device.Tags.Update(barCheckItemShowVersion.Checked, "ShowVersions");

                document = documents.FirstOrDefault(x => x.Pinned);

                if (document == null)
                {
                    // First pinned view: a new workspace is created with the device and pinned, so
                    // later navigations to unopened handles reuse it.
                    var workspace = new WorkspaceControl() { SelectedItem = device };
                    document = (Document)documentManager.View.AddDocument(workspace);
                    document.PinAll();
                }
                else
                {
                    // The pinned document is reused. Its previous handle loses the pinned flag and
                    // the tab header is updated for the new device. The context itself reaches the
                    // workspace through the SetContext call forwarded further down.
                    var wc = document.Control as WorkspaceControl; if (wc != null && wc.SelectedItem.GetHandle() != null) { wc.SelectedItem.GetHandle().IsPinned=false; UpdateDocumentHeader(document, context.Handle.GetRawBody<Device>()); }
                }

                // Tag-change subscriptions for the previously pinned handle are dropped, so only
                // the newly pinned handle refreshes bar state and its document. This happens only
                // in the branch where no document already showed the handle.
                m_SubscriptionDisposersCurrentHandle.Clear();
                m_SubscriptionDisposersCurrentHandle.Subscribe(context.Handle, ObjectNotification.TagChanged, (c) =>
                {
                    // Handles that are already deleted are skipped, so bar state and document
                    // refresh never work on a removed item.
                    if (!c.Handle.IsDeleted)
                    {
                        m_BarStateHandler.OnDeviceTagsChanged(c.Handle);
                        DoOnDocument(c.Handle, (d, ws) => ws.RefreshData());
                    }
                }, DispatchType.FrmWork);
            }

            m_BarStateHandler.OnFocusedDeviceChanged(context.Handle);
            m_ViewsMenu.Update(context.Handle);

            // Focus moves to the handle's node in the project tree. The selection is replaced only
            // when neither Ctrl nor Shift is held, so a multi-selection being built is kept.
            TreeListNode node = treeListProject.FindNodeByKeyID(context.Handle.ObjectId);
            if (node != null)
            {
                treeListProject.FocusedNode = node;
                if (!ModifierKeys.IsSet(Keys.Control) && !ModifierKeys.IsSet(Keys.Shift))
                {
                    treeListProject.Selection.Set(node);
                }
            }

            // The gateway tree is synchronised the same way. A handle may be missing from either
            // tree, and then that tree is left unchanged.
            node = treeListGatewayHierarchy.FindNodeByKeyID(context.Handle.ObjectId);
            if (node != null)
            {
                treeListGatewayHierarchy.FocusedNode = node;
                if (!ModifierKeys.IsSet(Keys.Control) && !ModifierKeys.IsSet(Keys.Shift))
                {
                    treeListGatewayHierarchy.Selection.Set(node);
                }
            }

            UpdateOnlineDevices();

            (document.Control as INavigationContext).SetContext(context);

            // set current cockpit checkbox
            Item cockpit = (document.Control as WorkspaceControl).SelectedCockpit;
            // Every check item whose Tag starts with "Cockpit" is released, then the one whose Tag
            // equals the cockpit name is pressed. If no Tag matches, all of them stay released.
            if (cockpit != null)
            {
                BarCheckItem cockpitCheckItem = null;
                foreach (BarCheckItem item in barManager.Items
                    .OfType<BarCheckItem>()
                    .Where(x => x.Tag != null))
                {
                    var tag = item.Tag.ToString();
                    if (tag.StartsWith("Cockpit"))
                        item.Down = false;
                    
                    if (tag == cockpit.Name)
                        cockpitCheckItem = item;
                }

                if (cockpitCheckItem != null)
                    cockpitCheckItem.Down = true;
            }

            // IsSetFocus activates the document and gives it focus. Otherwise the tab is only
            // selected, so focus stays where it was, for example in a tree list.
            if (context.IsSetFocus)
                tabbedViewWorkspace.ActivateDocument(document.Control);
            else
                tabbedViewWorkspace.Controller.Select(document);
        }

        #endregion

        /// <summary>
        /// Runs in order: notification subscriptions, event hooks, dock and bar restore, tree
        /// binding, sort order, consistency check, then the first navigation. OnBeforeProjectClose
        /// undoes these steps.
        /// </summary>
        void OnAfterProjectOpen(object sender, ProjectOpenEventArgs e)
        {
            // subscribe to future messages
            m_SubscriptionDisposers = new SubscriptionDisposers(m_ProjectHandler.Project.NotificationHandler);

            // Each ItemChanged notification registers the named 500 ms delay again and triggers
            // it. The header update and tree repaint then run deferred instead of inline with the
            // notification.
            m_SubscriptionDisposers.Subscribe(ObjectNotification.ItemChanged, c =>
            {
                m_DelayOnAfterItemChanged = NotificationHandler.Instance.RegisterDelay("FormMain.OnAfterItemChanged", 500, "OnAfterItemChanged", () =>
                {
                    UpdateDocumentHeaders();

                    // update "Offline" column text
                    treeListProject.Refresh();
                    treeListGatewayHierarchy.Refresh();
                });
                m_DelayOnAfterItemChanged.Do();
            }, DispatchType.FrmWork);

            // LinkChanged rebinds both trees inside the ignore counter and marks the project
            // modified. It also refreshes only the workspaces whose item gained or lost a
            // GatewayParent link.
            m_SubscriptionDisposers.Subscribe(ObjectNotification.LinkChanged, c =>
            {
                m_DelayOnAfterItemLinkChanged = NotificationHandler.Instance.RegisterDelay("FormMain.OnAfterItemLinkChanged", 500, ObjectNotification.LinkChanged.ToString(), () =>
                {
                    m_IsIgnoreFocusChanged++;
                    try
                    {
                        treeListProject.RefreshDataSource();
                        treeListGatewayHierarchy.RefreshDataSource();
                        m_BarStateHandler.OnProjectModified();
                        List<IProjectItemHandle> handles = new List<IProjectItemHandle>();
                        foreach( ObjectChanges item in c )
                        {
                            // Only GatewayParent links count, whether added or removed. Other
                            // relation changes do not refresh any workspace.
                            if ( item.NotificationType == ObjectNotification.LinkAdded && item.LinkAdded.RelationId == RelationId.GatewayParent )
                                handles.Add(item.Handle);
                            else if(item.NotificationType == ObjectNotification.LinkRemoved && item.LinkRemoved.RelationId == RelationId.GatewayParent )
                                handles.Add(item.Handle);
                        }
                        var changedHandles = handles.Distinct().ToHashSet();
                        // A workspace is refreshed only when the handle of its selected item is
                        // among the changed handles.
                        foreach (var w in GetWorkspaceControls().Where(x => changedHandles.Contains(x.SelectedItem.GetHandle())))
                        {
                            w.RefreshData();
                        }
                    }
                    finally
                    {
                        m_IsIgnoreFocusChanged--;
                    }
                });
                m_DelayOnAfterItemLinkChanged.Do();
            }, DispatchType.FrmWork);

            m_SubscriptionDisposers.Subscribe(ObjectNotification.ValueChanged, c =>
            {
                m_DelayOnAfterItemValueChanged = NotificationHandler.Instance.RegisterDelay("FormMain.OnAfterItemValueChanged", 500, ObjectNotification.ValueChanged.ToString(), () =>
                {
                    // The modified state is pushed only while the counter is zero. Value changes
                    // made during programmatic navigation or rebinding therefore don't update the
                    // bar buttons here.
                    if (m_IsIgnoreFocusChanged == 0)
                        m_BarStateHandler.OnProjectModified();

                    foreach( ObjectChanges item in c )
                    {
                        // The warning needs all five conditions: a Sentron3VA device, its
                        // DeviceInterface value set to SerialCOM, a project that is not a Step7
                        // project, and a gateway parent.
                        if ( item.Handle.TypeId == TypeId.Sentron3VA &&
                            item.ValueChanged.Item.Name == "DeviceInterface" &&
                            Convert.ToInt32(item.ValueChanged.NewValue) == (int)Business.Devices.MCCB.eMCCBDeviceInterface.SerialCOM &&
                            !m_ProjectHandler.Project.IsStep7Project &&
                            item.Handle.GetGatewayParent() != null )
                        {
                            ObjectChanges objBkTmp = item;
                            // The message text is built lazily by a lambda and logged as a warning
                            // against the handle.
                            FeedbackHandler.Trace( () => string.Format( Siemens.Automation.PMC.Properties.Resource.ViaTD500NotAllParametersAreReachable_CAT_MESSAGE, objBkTmp.Handle.Name ), item.Handle, () => TraceMessageType.Warning );
                        }
                    }
                });
                m_DelayOnAfterItemValueChanged.Do();
            }, DispatchType.FrmWork);

            // CommunicationValueChanged repaints the gateway tree only while the first custom
            // header button of its panel is checked. A null IsChecked counts as unchecked.
            m_SubscriptionDisposers.Subscribe(ObjectNotification.CommunicationValueChanged, c =>
            {
                m_DelayOnAfterItemCommunicationValueChanged = NotificationHandler.Instance.RegisterDelay("FormMain.OnAfterItemCommunicationValueChanged", 500, ObjectNotification.CommunicationValueChanged.ToString(), () =>
                {
                    // refresh handles (online column)
                    if (dockPanelGatewayTopology.CustomHeaderButtons[0].IsChecked.GetValueOrDefault(false))
                        treeListGatewayHierarchy.Refresh();
                });
                m_DelayOnAfterItemCommunicationValueChanged.Do();
            }, DispatchType.FrmWork);

            // Deletions are handled at once, without a delay. Bar state is informed first, then
            // documents are closed only for handles that report IsDeleted.
            m_SubscriptionDisposers.Subscribe(TypeNotification.Deleted, c =>
            {
                m_BarStateHandler.OnProjectItemDeleted(c.Handles);
                foreach (var handle in c.Handles.Where(x => x.IsDeleted))
                    DoOnDocument(handle, (d, ws) => documentManager.View.Controller.Close(d));
            }, DispatchType.FrmWork);

            m_SubscriptionDisposers.SubscribeMarkItems(OnMarkHandles);
            m_SubscriptionDisposers.SubscribeProjectModified(OnProjectModified);
            // Set-current requests are routed through m_ExecutionQueue rather than run inside the
            // notification callback.
            m_SubscriptionDisposers.SubscribeSetCurrentHandle((s, args) => { m_ExecutionQueue.Execute(() => OnSetCurrentContext(args.Context,args.Command)); });
            m_SubscriptionDisposers.SubscribeOpenHandle((s, args) => OnOpenItem(args.Handles));

            // on handle changes
            m_SubscriptionDisposersCurrentHandle = new SubscriptionDisposers(m_ProjectHandler.Project.NotificationHandler);

            // subscribe to events
            Siemens.Automation.PMC.Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
            // Both runtime-mode handlers are removed again in OnBeforeProjectClose. That keeps
            // open and close balanced across repeated project loads.
            Siemens.Automation.PMC.Runtime.Runtime.Instance.BeforeRuntimeModeChanged += OnBeforeRuntimeModeChanged;

            // The undo and redo state handlers are detached with the same service in
            // OnBeforeProjectClose.
            IUndoHandlerEvents commandProcessor = CommandProcessor.Instance.GetService<IUndoHandlerEvents>();
            commandProcessor.UndoStateChanged += OnUndoStateChanged;
            commandProcessor.RedoStateChanged += OnRedoStateChanged;

            // The communication-settings callback first processes pending messages. If the
            // OpenProfibusSettings flag is set, it shows the modal Profibus dialog and resets the
            // flag. Otherwise it navigates to the handle with the "Communication" topic through a
            // command.
            FeedbackHandler.Init.SetGotoCommunicationSettings(new Action<IProjectItemHandle>((handle) =>
            {
                Application.DoEvents();
                if (S7PGPCInterface.OpenProfibusSettings)
                {
                    using (ProfibusSettings profibusSettings = new ProfibusSettings())
                    {
                        profibusSettings.ShowDialog();
                    }
                    S7PGPCInterface.OpenProfibusSettings = false;
                }
                else
                {
                    CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = handle, Topic = "Communication" }, NavigationCommand.Default));
                }
            }));

            // setup dock windows
            m_DockPanelHandler.Restore();
            // Dock and bar layouts are restored here and saved again in OnBeforeProjectClose.
            m_BarStateHandler.Restore();

            CreateFeatureToggles();

            UpdateDynamicallyAddedMenus();

            m_TreeListLibraryController.OnAfterProjectOpen(m_ProjectHandler.GetLibraryTree());

            ProjectItemHandles projectItemHandles = m_ProjectHandler.Project.Index.Items;

            // Make sure the project item tree list is not pupulated by user.
            m_IsIgnoreFocusChanged++;
            // The counter marks the rebinding as programmatic. Position -1 is set before the new
            // data source is assigned. An existing filtered gateway view is reused with the
            // current filter, and a new one is created only the first time.
            try
            {
                // Fill the project item tree list with project handle.
                bindingSourceProjectItemHandle.Position = -1;
                bindingSourceProjectItemHandle.DataSource = projectItemHandles;

                bindingSourceProjectItemHandleGatewayHierarchy.Position = -1;
                if (bindingSourceProjectItemHandleGatewayHierarchy.DataSource is ProjectItemHandlesView filteredView)
                {
                    filteredView.SetHandles(projectItemHandles, bindingSourceProjectItemHandleGatewayHierarchy.Filter);
                }
                else
                {
                    bindingSourceProjectItemHandleGatewayHierarchy.DataSource = new ProjectItemHandlesView(projectItemHandles, bindingSourceProjectItemHandleGatewayHierarchy.Filter);
                }

            }
            finally
            {
                m_IsIgnoreFocusChanged--;
            }

                // for TIA: default sort devices alphabetically
                if (m_ProjectHandler.Project.IsStep7Project)
                {
                // Step7 projects sort both trees by name ascending, while other projects keep the
                // order of the index.
                treeListProject.Columns["Name"].SortOrder = SortOrder.Ascending;
                treeListGatewayHierarchy.Columns["Name"].SortOrder = SortOrder.Ascending;
            }
            else
            {
                treeListProject.Columns["Name"].SortOrder = SortOrder.None;
                treeListGatewayHierarchy.Columns["Name"].SortOrder = SortOrder.None;
            }

            // run project consistency check
            m_ConsistencyChecker = new ConsistencyChecker(m_ProjectHandler.Project).Run(3000);
            // The checker's message list is bound directly to the grid, and NewMessageAdded is
            // detached on close before the checker is disposed.
            gridControlChecks.DataSource = m_ConsistencyChecker.Messages;

            // subscribe for consistency checker task errors
            m_ConsistencyChecker.NewMessageAdded += NewConsistencyCheckerMessageAdded;

            m_FormMainTitle.Refresh();

            // The first navigation targets the first index handle with Clear, so the history
            // starts empty. First throws if the index has no items.
            CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = projectItemHandles.First() }, NavigationCommand.Clear));
            // The first root node of the project tree is expanded so the project is visible after
            // loading.
            treeListProject.Nodes.FirstNode.Expanded = true;
            searchDevices.RefreshBarStates();

            // Mass-operation state from a previous project is reset.
            massOperations.Reset();
        }

        /// <summary>
        /// Tears down what OnAfterProjectOpen set up, all inside the ignore counter. Subscriptions
        /// and the checker go first, then event hooks. After that the views and documents are
        /// cleared and the layouts saved. The file name, if not empty, is stored as the last
        /// project.
        /// </summary>
        void OnBeforeProjectClose(object sender, ProjectCloseEventArgs e)
        {
            m_IsIgnoreFocusChanged++;
            try
            {
                searchDevices.CancelSearch();

                // Clear ConsistencyChecker related subscribes as early as possible.
                m_SubscriptionDisposers.Dispose();
                // The current-handle subscriptions are disposed with the project-wide ones.
                m_SubscriptionDisposersCurrentHandle.Dispose();

                m_ConsistencyChecker.NewMessageAdded -= NewConsistencyCheckerMessageAdded;

                // remove various events
                m_ConsistencyChecker.Dispose();

                // The link-change delay is disposed and set to null, so nothing remains of it once
                // the project is gone.
                if( m_DelayOnAfterItemLinkChanged != null )
                {
                    m_DelayOnAfterItemLinkChanged.Dispose();
                    m_DelayOnAfterItemLinkChanged = null;
                }

                Siemens.Automation.PMC.Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
                Siemens.Automation.PMC.Runtime.Runtime.Instance.BeforeRuntimeModeChanged -= OnBeforeRuntimeModeChanged;

                IUndoHandlerEvents commandProcessor = CommandProcessor.Instance.GetService<IUndoHandlerEvents>();
                commandProcessor.UndoStateChanged -= OnUndoStateChanged;
                commandProcessor.RedoStateChanged -= OnRedoStateChanged;

                // discard navigation, tree list, error list, workspaces
                treeListLibrary.ClearNodes();
                bindingSourceProjectItemHandle.DataSource = null;
                gridControlChecks.DataSource = null;
                bindingSourceQuickSearchResults.DataSource = null;

                // Workspaces are cleared before their documents are closed.
                foreach (WorkspaceControl workspace in GetWorkspaceControls())
                    workspace.Clear();

                documentManager.View.Controller.CloseAll();

                // Bar and dock layouts are saved here so that Restore in OnAfterProjectOpen can
                // reapply them.
                m_BarStateHandler.Save();
                m_DockPanelHandler.Save();

                m_FormMainTitle.Refresh();

                // remember last project
                if (!string.IsNullOrEmpty(e.FileName))
                    Siemens.Automation.PMC.PowerConfig.Properties.Settings.Default.LastProject = e.FileName;

                // Update runs pending repaints before the project is closed.
                Update();
            }
            finally
            {
                m_IsIgnoreFocusChanged--;
            }
        }

        /// <summary>
        /// Mirrors the project's dirty flag into the form's IsDirty, which drives the title, and
        /// refreshes the bar buttons. It does nothing when no project is loaded.
        /// </summary>
        void OnProjectModified(object sender, EventArgs e)
        {
            if (m_ProjectHandler.Project == null)
                return;

            // update title
            ((IApplication)this).IsDirty = m_ProjectHandler.Project.IsDirty;

            // update bar buttons
            m_BarStateHandler.OnProjectModified();
        }

        /// <summary>
        /// Applies a navigation request. The current context is read, merged with the request,
        /// applied and read back, all inside the handler's Processing scope. Only Default commands
        /// push the before and after pair onto the history. Clear empties the history after that
        /// step.
        /// </summary>
        void OnSetCurrentContext(NavigationContext context, NavigationCommand command)
        {
            if( command == NavigationCommand.Clear )
            {
                m_ClearNavigation = true;
            }

            INavigationContext iNavigationContext = this;
            NavigationContext currentContext = new NavigationContext();

            NavigationContext completeContext = new NavigationContext();
            using (m_NavigationHandler.Processing())
            {
                iNavigationContext.GetContext(currentContext);
                NavigationContext target = currentContext.Merge(context);
                // When the merged target has no handle, the method returns early. A pending
                // m_ClearNavigation flag then stays set until a later call reaches the clear step.
                if (target.Handle == null)
                    return;
                m_IsIgnoreFocusChanged++;
                try
                {
                    iNavigationContext.SetContext(target);
                }
                finally
                {
                    m_IsIgnoreFocusChanged--;
                }
                // completeContext is read back after SetContext, so the history holds the state
                // actually reached and not only the request.
                iNavigationContext.GetContext(completeContext);
            }

            // Only Default pushes history. Clear and other commands change the view without adding
            // an entry.
            if (command == NavigationCommand.Default)
            {
                m_NavigationHandler.Push(currentContext, completeContext);
            }

            // Clearing runs after any push, so a Clear request also drops the entry that was just
            // added.
            if (m_ClearNavigation)
            {
                m_ClearNavigation = false;
                m_NavigationHandler.Clear();
            }

            barButtonItemBackward.Enabled = m_NavigationHandler.CanGoBackward;
            barButtonItemForward.Enabled = m_NavigationHandler.CanGoForward;

            // reload focus to treeListProject or treeListGatewayHierarchy
            BaseTreeList treeListFocused = (treeListProject.ContainsFocus ? treeListProject : treeListGatewayHierarchy.ContainsFocus ? treeListGatewayHierarchy : null);
            // Whichever tree list contains focus after the navigation is explicitly focused again.
            if (treeListFocused != null)
            {
                treeListFocused.Focus();
            }

            // A mouse state held from the gateway topology tree is passed to the bar state handler
            // once, but only when that tree's controller is the active one. It is then discarded.
            if( m_GatewayLastMouseState != null && ActiveEditableTreeListController is TreeListGatewayTopologyController )
            {
                m_BarStateHandler.OnTreeListTopologyMouseUp(m_GatewayLastMouseState);
                m_GatewayLastMouseState = null;
            }
        }
    }
}
