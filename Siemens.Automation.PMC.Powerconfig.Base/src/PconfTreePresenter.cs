/*
 * Shows the hardware tree of the active project with two kinds of icon on each top-level device
 * node: a state image for online communication, and a node image for how the stored configuration
 * compares with the device. SetCommunicationStateIcons rebuilds a map from online devices to nodes
 * and subscribes to each device's StateChanged event. The handler for that event updates the
 * matching node and then calls CheckIfAnyDeviceConnected, which scans for an online device, raises
 * ConnectionStateChanged and updates the status bar. Configuration icons start as Uncertain and
 * are changed by edits in the properties and grid presenters and by finished upload or download
 * actions. Project creation and closing attach and detach those outside subscriptions, and
 * deleting a device or using the online context menu first asks DeviceBeingRemoved subscribers to
 * disconnect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Powerconfig.Base.Strategies;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Every scan in this class looks only at the nodes directly under the root, so deeper nodes
    /// never get state or configuration icons.
    /// </summary>
    public class PconfTreePresenter : PconfBaseTreePresenter
    {
        /// <summary>
        /// Handlers report back through the ref flag. Callers start it at false, so the guarded
        /// removal or menu action goes ahead only if some handler sets it to true.
        /// </summary>
        public delegate void DeviceBeingRemovedEventDelegate(object sender, EventArgs e, ref bool disconnectSuccessful);
        /// <summary>
        /// These events are declared with new, so they hide base events of the same names: only
        /// subscribers holding a PconfTreePresenter reference receive the events raised here.
        /// </summary>
        new public event PconfTreePresenter_ConnectionStateChangedEventDelegate ConnectionStateChanged;
        new public event DeviceBeingRemovedEventDelegate DeviceBeingRemoved;

        /// <summary>
        /// Holds the cached result of the last CheckIfAnyDeviceConnected scan, not a live query, so
        /// it is only as fresh as the last tree change, selection or device state change.
        /// </summary>
        public bool IsAnyDeviceConnected
        {
            get { return isAnyDeviceConnected; }
        }

        /// <summary>
        /// Maps each registered online device to its tree node so OnlineDevice_StateChanged can
        /// find the node. Its keys are exactly the devices this presenter is subscribed to, which
        /// lets ClearCurrentDevices unsubscribe them.
        /// </summary>
        private Dictionary<IOnlineDevice, TreeNode> currentDevices = new Dictionary<IOnlineDevice, TreeNode>();
        private bool isAnyDeviceConnected = false;
        /// <summary>
        /// Name shown next to the status bar icon; a scan sets it to the first online device it
        /// finds, and it is emptied when the cached flag turns false.
        /// </summary>
        private string connectedDeviceName = string.Empty;

        /// <summary>
        /// These two fields are set when a project is created and set back to null when it is
        /// closed, so they are usable only while a project is open.
        /// </summary>
        private PconfPropPresenter pconfPropertiesPresenter;
        private PconfGridExPresenter pconfGridEXPresenter;

        /// <summary>
        /// Image list count just before the three configuration images were appended; it is the
        /// base for their indices.
        /// </summary>
        private int originalImageListCount;

        /// <summary>
        /// Returns an instance of the tree presenter for PowerConfig
        /// </summary>
        /// <param name="activeProjectContainer">Active ProjectContainer</param>
        public PconfTreePresenter(ProjectContainer activeProjectContainer, bool suspendTreePresenter)
            : base(activeProjectContainer, activeProjectContainer.Project.HWTree, suspendTreePresenter)
        {
            treeViewControl.AllowDrop = true;
            treeViewControl.Name = "Pconf";
            // Appends the control name in parentheses; for example, a pad named Tree becomes
            // Tree(Pconf).
            treePadView.Name = treePadView.Name + "(" + treeViewControl.Name + ")";
            // Lets structural changes of the initial model rerun the connection check; Refresh
            // moves this subscription to each new model.
            treeModel.TreeStructureChanged += new EventHandler<TreeStructureChangedEventArgs>(treeModel_TreeStructureChanged);

            // The strategy provider and the other presenters are subscribed to only from these
            // project handlers, once a project exists.
            activeProjectContainer.ProjectCreated += new ProjectCreatedHandler(activeProjectContainer_ProjectCreated);
            activeProjectContainer.ProjectClosed += new ProjectCloseHandler(activeProjectContainer_ProjectClosed);

            // Must run before any configuration index is computed, since it fixes
            // originalImageListCount.
            AddConfigurationStateIconsToImageList();

            // The order of these three images defines the state indices: Online uses 0, Off uses 1
            // and never connected uses 2.
            ImageList list = new ImageList();
            list.Images.Add(Siemens.Automation.PMC.Properties.Resources._070806_STECKER_green);
            list.Images.Add(Siemens.Automation.PMC.Properties.Resources._070806_STECKER_yellow);
            list.Images.Add(Siemens.Automation.PMC.Properties.Resources._070806_STECKER_red);
            this.treeViewControl.StateImageList = list;

            // Every selection change re-evaluates all icons and the connection state.
            this.treeViewControl.AfterSelect += new TreeViewEventHandler(treeViewControl_AfterSelect);
        }
        /// <summary>
        /// Method for setting the communication state icons.
        /// </summary>
        private void SetCommunicationStateIcons()
        {
            // Clear the actual list of devices
            ClearCurrentDevices();

            TreeNode rootNode = GetRootTreeNode();
            if (rootNode != null)
            {
                foreach (TreeNode node in rootNode.Nodes)
                {
                    BaseNode baseNode = node.Tag as BaseNode;
                    Device d = baseNode.Data as Device;
                    if (d != null)
                    {
                        // Register State_Change event of every device
                        IOnlineDevice onlineDevice = d.DeviceConfig.OnlineDevice;
                        // Devices without an online device get no entry and no subscription, and
                        // they keep whatever state image they already have.
                        if (onlineDevice == null) continue;
                        currentDevices.Add(onlineDevice, node);
                        // This method runs repeatedly (from Refresh, TreeNodeAdded, AfterSelect
                        // and project creation). Clearing first removes the earlier subscriptions
                        // so the handler is not attached twice; the removal works because a new
                        // delegate for the same method and target compares equal.
                        d.DeviceConfig.OnlineDevice.StateChanged += new EventHandler<DeviceOnlineStateChangedEventArgs>(OnlineDevice_StateChanged);
                        
                        // -1 means the node has no state image yet, so it starts with the
                        // never-connected image.
                        if (node.StateImageIndex == -1)
                        {
                            node.StateImageIndex = GetNeverConnectedStateImageIndex();
                        }
                        else
                        {
                            // Otherwise the image follows the device, except that a
                            // never-connected node stays so while the device reports Off: index 2
                            // with Off stays 2, index 2 with Online becomes 0, and index 1 with
                            // Online becomes 0.
                            if (node.StateImageIndex != GetNeverConnectedStateImageIndex() || onlineDevice.State != DeviceOnlineStateEnum.Off)
                            {
                                node.StateImageIndex = GetCommunicationStateImageIndex(onlineDevice.State);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds 3 Iconfiles for Offline icons to the tree
        /// </summary>
        private void AddConfigurationStateIconsToImageList()
        {
            // The count is recorded before adding, so the three new images sit at
            // originalImageListCount, +1 and +2; for example, 10 existing images give indices 10,
            // 11 and 12. Each call appends three more images and moves this base to the newest
            // set.
            originalImageListCount = treeViewControl.ImageList.Images.Count;
            treeViewControl.ImageList.Images.Add(Siemens.Automation.PMC.Properties.Resources._070806_BILDSCHIRM_green);
            treeViewControl.ImageList.Images.Add(Siemens.Automation.PMC.Properties.Resources._070806_BILDSCHIRM_yellow);
            treeViewControl.ImageList.Images.Add(Siemens.Automation.PMC.Properties.Resources._070806_BILDSCHIRM_red);
        }
        /// <summary>
        /// Method for setting the configuration state icons.
        /// </summary>
        private void SetConfigurationStateIcons()
        {
            TreeNode rootNode = GetRootTreeNode();
            if (rootNode != null)
            {
                foreach (TreeNode node in rootNode.Nodes)
                {
                    BaseNode baseNode = node.Tag as BaseNode;
                    Device d = baseNode.Data as Device;
                    if (d != null)
                    {
                        // Any device node not already showing one of the three configuration
                        // images is set to Uncertain; nodes that already show a configuration
                        // image keep it.
                        if (node.ImageIndex != GetConfigurationStateImageIndex(ConfigurationState.Equal)
                            && node.ImageIndex != GetConfigurationStateImageIndex(ConfigurationState.Uncertain)
                            && node.ImageIndex != GetConfigurationStateImageIndex(ConfigurationState.Different))
                        {
                            // SelectedImageIndex is set too, so the icon stays the same when the
                            // node is selected.
                            node.ImageIndex = GetConfigurationStateImageIndex(ConfigurationState.Uncertain);
                            node.SelectedImageIndex = GetConfigurationStateImageIndex(ConfigurationState.Uncertain);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Updates the configuration image of the first top-level device node whose name matches.
        /// The break after the switch stops the search even when the image was left unchanged, so
        /// with repeated names only the first node changes.
        /// </summary>
        private void SetConfigurationStateIcon(string deviceName, ConfigurationState state)
        {
            TreeNode rootNode = GetRootTreeNode();
            foreach (TreeNode node in rootNode.Nodes)
            {
                BaseNode baseNode = node.Tag as BaseNode;
                Device d = baseNode.Data as Device;
                if (d != null)
                {
                    // Names are compared with ==, which is exact and case-sensitive.
                    if (d.Name == deviceName)
                    {
                        switch (state)
                        {
                            // Uncertain and Equal overwrite any image; their early break only
                            // skips a redundant assignment.
                            case ConfigurationState.Uncertain:
                                if (node.ImageIndex == GetConfigurationStateImageIndex(ConfigurationState.Uncertain)) break;
                                node.ImageIndex = GetConfigurationStateImageIndex(state);
                                node.SelectedImageIndex = GetConfigurationStateImageIndex(state);
                                break;
                            case ConfigurationState.Equal:
                                if (node.ImageIndex == GetConfigurationStateImageIndex(ConfigurationState.Equal)) break;
                                node.ImageIndex = GetConfigurationStateImageIndex(state);
                                node.SelectedImageIndex = GetConfigurationStateImageIndex(state);
                                break;
                            // Different is never applied over Uncertain, so a node that is still
                            // Uncertain stays Uncertain after an edit or a failed transfer; only a
                            // node showing Equal or some other image becomes Different.
                            case ConfigurationState.Different:
                                if (node.ImageIndex == GetConfigurationStateImageIndex(ConfigurationState.Different)
                                    || node.ImageIndex == GetConfigurationStateImageIndex(ConfigurationState.Uncertain)) break;
                                node.ImageIndex = GetConfigurationStateImageIndex(state);
                                node.SelectedImageIndex = GetConfigurationStateImageIndex(state);
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                } 
            }
        }
        /// <summary>
        /// Occurs when the active project container changes. For example New project, Load project and Close project
        /// It updates internal treeModel with the treemodel of the new active project container and calls treeview for Refresh
        /// This method is called also from outside whenever the tree is to be loaded.
        /// </summary>
        public override void Refresh(ProjectContainer projectContainer, TreeModel newTreeModel)
        {
            // Captured before the base call, which updates the presenter's current model.
            TreeModel oldTreeModel = treeModel;
            if (newTreeModel != null)
            {
                // The new model is subscribed before the base call and the old one unsubscribed
                // after it. This keeps the count right even when the same model is passed: one add
                // and one remove leave the earlier subscription in place.
                newTreeModel.TreeStructureChanged += new EventHandler<TreeStructureChangedEventArgs>(treeModel_TreeStructureChanged);
            }

            base.Refresh(projectContainer, newTreeModel);
            if (oldTreeModel != null)
            {
                oldTreeModel.TreeStructureChanged -= new EventHandler<TreeStructureChangedEventArgs>(treeModel_TreeStructureChanged);
            }
            
            // Icons are reapplied to the nodes present after the base refresh. The communication
            // pass also re-registers the device subscriptions.
            SetCommunicationStateIcons();
            SetConfigurationStateIcons();
        }
        protected override void TreeNodeAdded(TreeNode treeNode)
        {
            // A new node may be a device, so both passes run again to register it and give it its
            // first icons.
            base.TreeNodeAdded(treeNode);
            SetCommunicationStateIcons();
            SetConfigurationStateIcons();
        }
        #region Helper/Private-Methods

        /// <summary>
        /// Method for clearing the current devices.
        /// </summary>
        private void ClearCurrentDevices()
        {
            // Removes the handler from every registered device before forgetting the devices, so
            // none of them keeps calling back into this presenter for a node that may be gone.
            foreach (IOnlineDevice onlDevice in this.currentDevices.Keys)
            {
                onlDevice.StateChanged -= new EventHandler<DeviceOnlineStateChangedEventArgs>(OnlineDevice_StateChanged);
            }
            currentDevices.Clear(); 
        }
        /// <summary>
        /// Method for getting the index of the image of the specified configuration state.
        /// </summary>
        /// <param name="state">Specified configuration state</param>
        /// <returns>Index of the image of the specified configuration state</returns>
        private int GetConfigurationStateImageIndex(ConfigurationState state)

        {
            // Unlisted states fall through to index 0, which is an image from the original list
            // unless that list was empty when the icons were added.
            int imageIndex = 0;
            switch (state)
            {
                case ConfigurationState.Equal:
                    imageIndex = originalImageListCount;
                    break;
                case ConfigurationState.Uncertain:
                    imageIndex = originalImageListCount+1;
                    break;
                case ConfigurationState.Different:
                    imageIndex = originalImageListCount+2;
                    break;
            }
            return imageIndex;
        }
        /// <summary>
        /// Method for getting the index of the image of the specified communication state.
        /// </summary>
        /// <param name="state">Specified communication state</param>
        /// <returns>Index of the image of the specified communication state</returns>
        private int GetCommunicationStateImageIndex(DeviceOnlineStateEnum state)
        {
            // States other than Online and Off fall through to 0, the same image as Online.
            int imageIndex = 0;
            switch (state)
            {
                case DeviceOnlineStateEnum.Online:
                    imageIndex = 0;
                    break;
                case DeviceOnlineStateEnum.Off:
                    imageIndex = 1;
                    break;
            }
            return imageIndex;
        }
        /// <summary>
        /// Method for getting the index of the image of the never connected state.
        /// </summary>
        /// <returns>Index of the image of the never connected state</returns>
        private int GetNeverConnectedStateImageIndex()
        {
            // Third image of the state list set up in the constructor.
            int imageIndex = 2;					                                      //magic number
            return imageIndex;
        }
        private void InitializeStatusbarIcon()
        {
            // Shows NeverConnected with no device name; used when a project is created or closed.
            PconfStatusbarPresenter statusPanel = ((PconfStatusbarPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar));
            statusPanel.DisplayCommunicationStateIcon(CommunicationState.NeverConnected, string.Empty);
        }
        /// <summary>
        /// Sets the status bar icon. If any device is connected the icon will changed to the connect symbol otherwise
        /// the not connected symbol will be displayed
        /// </summary>
        private void SetStatusbarIcon()
        {
            // There are only two outcomes here, Connected when the cached flag is set and
            // Disconnected otherwise; NeverConnected is shown only by InitializeStatusbarIcon.
            CommunicationState state = CommunicationState.Disconnected;
            
            if (isAnyDeviceConnected == true)
            {
                state = CommunicationState.Connected;
            }

            PconfStatusbarPresenter statusPanel = ((PconfStatusbarPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar));
            statusPanel.DisplayCommunicationStateIcon(state, connectedDeviceName);
        }
        /// <summary>
        /// Checks if any device is connected and notifies all single connected devices about this change.
        /// </summary>
        private void CheckIfAnyDeviceConnected()
        {
            try
            {
                // The scan stops at the first online device, whose name becomes
                // connectedDeviceName. Nodes lacking a BaseNode, Device, DeviceConfig or online
                // device are skipped.
                bool anyDeviceIsConnected = false;

                TreeNode rootNode = GetRootTreeNode();
                if (rootNode != null)
                {
                    foreach (TreeNode node in rootNode.Nodes)
                    {
                        BaseNode baseNode = node.Tag as BaseNode;
                        if (baseNode != null)
                        {
                            Device d = baseNode.Data as Device;
                            if (d != null)
                            {
                                if (d.DeviceConfig != null)
                                {
                                    IOnlineDevice onlineDevice = d.DeviceConfig.OnlineDevice;
                                    if (onlineDevice != null)
                                    {
                                        DeviceOnlineStateEnum onlineDeviceState = d.DeviceConfig.OnlineDevice.State;
                                        if (onlineDeviceState == DeviceOnlineStateEnum.Online)
                                        {
                                            anyDeviceIsConnected = true;
                                            connectedDeviceName = d.Name;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The cached flag changes only when the scan result differs, and going from
                // connected to none also clears the name. Example: with two devices, if the first
                // goes Off while the second is Online, the flag stays true and the name switches
                // to the second device's.
                if (anyDeviceIsConnected != isAnyDeviceConnected)
                {
                    isAnyDeviceConnected = anyDeviceIsConnected;

                    if (isAnyDeviceConnected == false)
                    {
                        connectedDeviceName = string.Empty;
                    }
                }

                //notify
                if (ConnectionStateChanged != null)
                {
                    // The event and the status bar update fire on every call, not only when the
                    // flag changed, so subscribers receive repeated notifications.
                    ConnectionStateChanged(this, new PConfConnectionStateChangedEventArgs());
                }

                this.SetStatusbarIcon();
            }
            catch (Exception exc)
            {
                // Any exception during the scan or the notification is logged and swallowed, so
                // the calling event handler carries on, possibly with the cached state only partly
                // updated.
                logger.Error("Unexpected error occured in CheckIfAnyDeviceConnected()!", exc);
            }
        }
        /// <summary>
        /// Checks whether the Profibus module in slot 1 is connected at the current selected device.
        /// </summary>
        /// <returns>"true" if the profibus module is connected and device is connected</returns>
        public bool CheckIfSelectedDeviceSlot1ModulePresent(int deviceId)
        {
            // The search stops at the first node with the given ID. The result is true only if
            // that device is online and reports the slot 1 module, and the && chain calls
            // IsSlot1ProfibusModulePresent only on an online device.
            bool modulePresent = false;

            TreeNode rootNode = GetRootTreeNode();
            if (rootNode != null)
            {
                foreach (TreeNode node in rootNode.Nodes)
                {
                    BaseNode baseNode = node.Tag as BaseNode;
                    if (baseNode != null)
                    {
                        Device d = baseNode.Data as Device;
                        if (d != null)
                        {
                            if (d.ID == deviceId)
                            {
                                if (d.DeviceConfig != null &&
                                    d.DeviceConfig.OnlineDevice != null &&
                                    d.DeviceConfig.OnlineDevice.State == DeviceOnlineStateEnum.Online &&
                                    d.DeviceConfig.OnlineDevice.IsSlot1ProfibusModulePresent() == true)
                                {
                                    modulePresent = true;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            return modulePresent;
        }
        /// <summary>
        /// checks whether the device is connected
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns>True, if the logged device has the deviceID equal to the specified parameter and the device is online</returns>
        public bool CheckIfConnected(int deviceId)
        {
            TreeNode rootNode = GetRootTreeNode();
            if (rootNode != null)
            {
                foreach (TreeNode node in rootNode.Nodes)
                {
                    BaseNode baseNode = node.Tag as BaseNode;
                    if (baseNode != null)
                    {
                        Device device = baseNode.Data as Device;
                        if (device != null)
                        {
                            // The ID is compared only after the null checks, so a device with the
                            // right ID but no online device is skipped and the search goes on; the
                            // result is false if nothing matches.
                            if (device.DeviceConfig != null && device.DeviceConfig.OnlineDevice != null)
                            {
                                if (device.ID == deviceId)
                                {
                                    return device.DeviceConfig.OnlineDevice.State == DeviceOnlineStateEnum.Online;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first online device in tree order, or null; when several devices are online,
        /// only the first is found.
        /// </summary>
        public Device GetConnectedDevice()
        {
            TreeNode rootNode = GetRootTreeNode();
            if (rootNode != null)
            {
                foreach (TreeNode node in rootNode.Nodes)
                {
                    BaseNode baseNode = node.Tag as BaseNode;
                    if (baseNode != null)
                    {
                        Device device = baseNode.Data as Device;
                        if (device != null)
                        {
                            if (device.DeviceConfig != null && device.DeviceConfig.OnlineDevice != null)
                            {
                                if (device.DeviceConfig.OnlineDevice.State == DeviceOnlineStateEnum.Online)
                                {
                                    return device;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        private void ConfigurationEdited(string deviceName)
        {
            // Goes through the Different rule in SetConfigurationStateIcon, so a device that is
            // still Uncertain stays Uncertain.
            SetConfigurationStateIcon(deviceName, ConfigurationState.Different);
        }

        /// <summary>
        /// Gets the device, the name is only unique if no profinet devices are inserted.
        /// </summary>
        /// <param name="deviceName">the name of the device to get</param>
        /// <returns>the device</returns>
        public Device GetDevice(string deviceName)
        {
            // Returns the first top-level device whose name is exactly equal, or null.
            TreeNode rootNode = GetRootTreeNode();
            foreach (TreeNode node in rootNode.Nodes)
            {
                BaseNode baseNode = node.Tag as BaseNode;
                Device d = baseNode.Data as Device;
                if (d != null)
                {
                    if(d.Name == deviceName)
                    {
                        return d;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// A delete that is really executed can first be refused through DeviceBeingRemoved, while
        /// a check-only pass goes straight to the base.
        /// </summary>
        public override bool DoCommand(BaseNode baseNodeOfSource, ProjectTypeEnum projectTypeOfSource,
               TreeTypeEnum treeModelTypeOfSource, Guid projectGuidOfSource, TreeModel treeModelOfSource, bool isInterProcessCommunication,
               BaseNode baseNodeOfDestination, TreeModel treeModelOfDestination, TreeModelCommandEnum doCommand, bool checkOnly, CommandManagerImpl.CommandStateInBulkOperation state)
        {
            if ((doCommand == TreeModelCommandEnum.Delete) ||
                (doCommand == TreeModelCommandEnum.Delete))
            {
                if (checkOnly == false)
                {
                    // Starts false, so the delete is refused unless a handler sets it to true.
                    bool disconnectSuccessful = false;
                    DeviceBeingRemoved(this, new EventArgs(), ref disconnectSuccessful);
                    if (!disconnectSuccessful)
                    {
                        // Returning false skips the base command entirely.
                        return false;
                    }
                }
            }

            return base.DoCommand(baseNodeOfSource, projectTypeOfSource, treeModelTypeOfSource, projectGuidOfSource, treeModelOfSource,
                isInterProcessCommunication, baseNodeOfDestination, treeModelOfDestination,
                doCommand, checkOnly, state);
        }

        /// <summary>
        /// The ONLINE menu entry is guarded the same way: the base action runs only after
        /// DeviceBeingRemoved handlers report a successful disconnect. Other entries go straight to
        /// the base.
        /// </summary>
        public override void ExecuteConextMenu(TreePresenter.ContextMenuOfTreeView menu)
        {
            if (menu == TreePresenter.ContextMenuOfTreeView.ONLINE)
            {
                bool disconnectSuccessful = false;
                DeviceBeingRemoved(this, new EventArgs(), ref disconnectSuccessful);
                if (!disconnectSuccessful)
                {
                    return;
                }
            }

            base.ExecuteConextMenu(menu);
        }

        #endregion
        #region delegates for displaying State changes in tree view

        /// <summary>
        /// Matches OnlineDevice_StateChanged so that handler can re-invoke itself through
        /// BeginInvoke.
        /// </summary>
        public delegate void StateChanged_delegate(object sender, DeviceOnlineStateChangedEventArgs e);

        /// <summary>
        /// Order matters here. The base handler runs first, then the subscriptions are taken, then
        /// the configuration images are appended before either icon pass computes indices, and
        /// finally the status bar is reset to never connected.
        /// </summary>
        private void activeProjectContainer_ProjectCreated(object sender, EventArgs e)
        {
            ProjectContainer_ProjectCreated(sender, e);
            // Finished device actions drive the configuration icons through
            // PconfStrategyProvider_ActionFinished.
            PconfStrategyProvider.ActionFinished += new FinishedEventHandler(PconfStrategyProvider_ActionFinished);

            pconfPropertiesPresenter = (PconfPropPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.Properties);
            // Edits in either the properties presenter or the grid presenter mark the named device
            // Different.
            pconfPropertiesPresenter.ConfigurationEdited += new PconfBasePresenter_EditConfigurationEventDelegate(pconfPropertiesPresenter_ConfigurationEdited);

            pconfGridEXPresenter = (PconfGridExPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.GridEX);
            pconfGridEXPresenter.ConfigurationEdited += new PconfBasePresenter_EditConfigurationEventDelegate(pconfGridEXPresenter_ConfigurationEdited);

            AddConfigurationStateIconsToImageList();
            SetConfigurationStateIcons();
            SetCommunicationStateIcons();
            InitializeStatusbarIcon();
        }

        /// <summary>
        /// Undoes the subscriptions taken in the creation handler and drops the presenter
        /// references; it needs the presenter fields set by that handler.
        /// </summary>
        private void activeProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            ProjectContainer_ProjectClosed(sender, e);
            PconfStrategyProvider.ActionFinished -= new FinishedEventHandler(PconfStrategyProvider_ActionFinished);

            pconfPropertiesPresenter.ConfigurationEdited -= new PconfBasePresenter_EditConfigurationEventDelegate(pconfPropertiesPresenter_ConfigurationEdited);
            pconfPropertiesPresenter = null;

            pconfGridEXPresenter.ConfigurationEdited -= new PconfBasePresenter_EditConfigurationEventDelegate(pconfGridEXPresenter_ConfigurationEdited);
            pconfGridEXPresenter = null;

            InitializeStatusbarIcon();
        }
        private void treeModel_TreeStructureChanged(object sender, TreeStructureChangedEventArgs e)
        {
            // Structure changes may add or remove online devices, so the connection flag is
            // recomputed.
            CheckIfAnyDeviceConnected();
        }
        /// <summary>
        /// Method to change the icons when the selected item has been changed.
        /// </summary>
        private void treeViewControl_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Both icon passes and the connection state are recomputed on every selection, which
            // also re-registers all device subscriptions.
            SetCommunicationStateIcons();
            SetConfigurationStateIcons();
            CheckIfAnyDeviceConnected();
        }

        #region Device_Change
        private void OnlineDevice_StateChanged(object sender, DeviceOnlineStateChangedEventArgs e)
        {
            // Logged before the thread check, so an event that is marshalled to the UI thread is
            // logged twice.
            logger.Info("Connection state changed. Device is now " + ((IOnlineDevice)sender).State);

            // StateChanged may arrive on a thread other than the view's. BeginInvoke queues this
            // same method on the view's thread and returns at once, and the queued call then finds
            // InvokeRequired false.
            if (treePadView.InvokeRequired)
            {
                logger.Info("OnlineDevice_StateChanged(): Invoke required. begin invoke");
                treePadView.BeginInvoke(new StateChanged_delegate(this.OnlineDevice_StateChanged),
                                   new object[] { sender, e });
                return;
            }

            TreeNode treeNode = null;
            // Devices not registered by SetCommunicationStateIcons get no icon change but still
            // trigger the connection check.
            if (currentDevices.TryGetValue((IOnlineDevice)sender, out treeNode))
            {
                    // Only set the state change if the device has not never connected irrevocably
                    if (! (treeNode.StateImageIndex == GetNeverConnectedStateImageIndex() &&
                        GetCommunicationStateImageIndex(e.State) == GetCommunicationStateImageIndex(DeviceOnlineStateEnum.Off)))
                    {
                        // Only Off maps to index 1, so the guard keeps a never-connected node
                        // unchanged while the device reports Off: index 2 with Off stays 2, index
                        // 2 with Online becomes 0, and index 0 with Off becomes 1.
                        treeNode.StateImageIndex = GetCommunicationStateImageIndex(e.State);
                    }
        
            }
            // Runs after the icon update, whatever the lookup found.
            CheckIfAnyDeviceConnected();
        }
        #endregion Device_Change
        #region event delegates

        private void pconfGridEXPresenter_ConfigurationEdited(string deviceName)
        {
            ConfigurationEdited(deviceName);
        }

        private void pconfPropertiesPresenter_ConfigurationEdited(string deviceName)
        {
            ConfigurationEdited(deviceName);
        }

        private void PconfStrategyProvider_ActionFinished(object sender, FinishedEventArgs e)
        {
            // Action types other than Connect, upload and download leave the state at Uncertain.
            ConfigurationState state = ConfigurationState.Uncertain;
            DeviceActionStrategy strategy = sender as DeviceActionStrategy;

            Device d = strategy.Device;
            switch (e.Action.Type)
            {
                case DeviceActionTypeEnum.Connect:
                    // Connect results have no effect on the configuration icon.
                    return;
                case DeviceActionTypeEnum.UploadConfiguration:
                case DeviceActionTypeEnum.DownloadConfiguration:
                    // Success means the stored and device configurations match. Failure means
                    // Different, which SetConfigurationStateIcon does not apply over Uncertain.
                    state = (e.Status == true) ? ConfigurationState.Equal : ConfigurationState.Different;
                    break;
            }
            SetConfigurationStateIcon(d.Name, state);
        }
        #endregion
        #endregion
    }
}
