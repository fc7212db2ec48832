/*
 * Controls the PCONF navigation panel. It builds or refreshes its presenters when a project is
 * initialised and subscribes to their events. Grid and tree selection changes are passed on
 * through its own events, and command availability is updated from the selected device's
 * connection state. Toolbar and menu commands are sent to device-action strategies looked up by
 * name. Before the project closes, or before the connected device is deleted, a Disconnect
 * strategy is run, and its failure blocks the operation. PresenterInitialization must run before
 * commands, content views or property panels are requested, because those use the presenters it
 * assigns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Powerconfig.Base.Strategies;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Properties;


namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// This is the controller class for PCONF module.
    /// </summary>
    public class PconfController: BaseModulController
    {
        public PconfController()
            : base()
        {}

        #region variables

        /// <summary>
        /// Raised from pconfGridExPresenter_SelectionChanged with the grid presenter's original
        /// sender and arguments, so subscribers see the grid as the source.
        /// </summary>
        public event SelectionChangedHandler GridEXSelectionChanged;
        /// <summary>
        /// Raised from pconfPanelPresenter_SelectionChangedPconf. That handler also updates the
        /// print and device commands, but only when this event has at least one subscriber.
        /// </summary>
        public event System.Windows.Forms.TreeViewEventHandler TreeViewSelectionChanged;

        /// <summary>
        /// The same instance is exposed through the PconfTreePresenter property. Both are public,
        /// so an outside caller can replace it without going through this class.
        /// </summary>
        public PconfTreePresenter pconfTreePresenter;
        /// <summary>
        /// Taken from PconfPresenterFactory on every PresenterInitialization. It supplies the
        /// default content view and the grid selection events.
        /// </summary>
        private PconfGridExPresenter pconfGridExPresenter;
        private PconfPropPresenter pconfPropPresenter;
        private PconfDeviceInfoPresenter pconfDeviceInfoPresenter;
        /// <summary>
        /// Set on the first GetCurrentContentViewControl call and not reset anywhere in this class,
        /// so later calls return the same view even if the grid presenter is replaced.
        /// </summary>
        private ContentViewControl currentContentView;
        /// <summary>
        /// Its SelectedDeviceID is the source for IsSelectedDeviceConnected and
        /// IsSelectedDeviceSlot1ModulePresent; -1 means no device is selected.
        /// </summary>
        private PconfDeviceMenuPresenter pconfDeviceMenuPresenter;
        private PconfStatusbarPresenter pconfStatusbarPresenter;
        /// <summary>
        /// Created on the first "pconfSearchForDevices" command and reused for every later one.
        /// </summary>
        private PconfAccessibleDevicesPresenter pconfAccessibleDevicesPresenter;

        /// <summary>
        /// The logger is named after the declaring type, found by reflection, so log output is
        /// grouped under this controller.
        /// </summary>
        protected static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Properties
        /// <summary>
        /// Backed by the base class's BasePanelPresenter rather than a field of its own. The getter
        /// returns null when that presenter is not a PconfPanelPresenter.
        /// </summary>
        public PconfPanelPresenter PconfPanelPresenter
        {
            get
            {
                return (BasePanelPresenter as PconfPanelPresenter);
            }
            set
            {
                base.BasePanelPresenter = value; 
            }
        }    
        public PconfTreePresenter PconfTreePresenter
        {
            get
            {
                return pconfTreePresenter; 
            }
            set
            {
                pconfTreePresenter = value; 
            }
        }

        public PconfDeviceInfoPresenter PconfDeviceInfoPresenter
        {
            get
            {
                return pconfDeviceInfoPresenter; 
            }
            set
            {
                pconfDeviceInfoPresenter = value; 
            }
        }

        public PconfGridExPresenter PconfGridExPresenter
        {
            get
            {
                return pconfGridExPresenter; 
            }
            set
            {
                pconfGridExPresenter = value; 
            }
        }
        #endregion
        #region Methods
        public override void Init(CommandController commandController)
        {
            base.Init (commandController);
        }

        public override void Activate()
        {
            base.Activate();
            // Shows the module's own About command and hides the generic About and Device commands
            // on the pconf panel.
            base.CommandController.SetVisible((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "pconfCmdAbout", true);

            base.CommandController.SetVisible((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdAbout", false);
            base.CommandController.SetVisible((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdDevice", false);            
            
            // The status bar presenter is fetched from the factory singleton on each activation
            // and only stored here.
            pconfStatusbarPresenter = (PconfStatusbarPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar);
        }

        /// <summary>
        /// Handles DeviceBeingRemoved and reports back through the ref parameter. The tree's
        /// selected node is taken as the device being removed. A disconnect runs only when that
        /// device's ID matches the currently connected device. In every other case, including a
        /// non-device node or no connected device, removal is allowed with success = true.
        /// </summary>
        void pconfTreePresenter_DeviceRemoved(object sender, EventArgs e, ref bool success)
        {
            // This cast assumes SelectedNode is not null and its Tag is a BaseNode. The "as" gives
            // null when the node's data is not a Device.
            Siemens.Automation.PMC.Base.DOM.Common.Entities.Device removedDevice = 
                (((Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode)pconfTreePresenter.SelectedNode.Tag).Data as Siemens.Automation.PMC.Base.DOM.Common.Entities.Device);

            Siemens.Automation.PMC.Base.DOM.Common.Entities.Device connectedDevice = pconfTreePresenter.GetConnectedDevice();

            if ((connectedDevice != null) && (removedDevice != null))
            {
                if (removedDevice.ID == connectedDevice.ID)
                {
                    success = PrepareForDeviceDelete(removedDevice);
                }
                else
                {
                    success = true;
                }
            }
            else
            {
                success = true;
            }
        }
        public override void Deactivate()
        {
            base.Deactivate();
        }
        
        /// <summary>
        /// The tree and panel presenters are created on the first call and refreshed with the new
        /// project container on later calls, so the same instances live across projects.
        /// </summary>
        public override void PresenterInitialization(ProjectContainer activeProjectContainer)
        {
            base.PresenterInitialization(activeProjectContainer);

			//Create or refresh the presenters
			if (pconfTreePresenter == null)
				pconfTreePresenter = new PconfTreePresenter(activeProjectContainer, true);
			else
				pconfTreePresenter.Refresh(activeProjectContainer, activeProjectContainer.Project.HWTree);

			// Assigning this property stores the value in base.BasePanelPresenter, which the
			// getter then reads back.
			if (this.PconfPanelPresenter == null)
				this.PconfPanelPresenter = new PconfPanelPresenter(activeProjectContainer);
			else
				this.PconfPanelPresenter.Refresh(activeProjectContainer);

			// Removing before adding leaves exactly one subscription, however many times
			// initialization runs. Delegate removal matches on target and method, so a new
			// delegate instance removes the earlier one.
			this.PconfPanelPresenter.SelectionChangedPconf -= new TreeViewEventHandler(pconfPanelPresenter_SelectionChangedPconf);
			this.PconfPanelPresenter.SelectionChangedPconf += new TreeViewEventHandler(pconfPanelPresenter_SelectionChangedPconf);
			// These presenters come from the factory singleton. The DeviceInfo and GridEX
			// subscriptions added below are removed again in ClosePresenters.
			pconfGridExPresenter = (PconfGridExPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.GridEX);
			pconfDeviceInfoPresenter = (PconfDeviceInfoPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.DeviceInfo);
			pconfDeviceInfoPresenter.ClosedView += new EventHandler(pconfDeviceInfoPresenter_ClosedView);
			pconfDeviceInfoPresenter.ShownView += new EventHandler(pconfDeviceInfoPresenter_ShownView);
			pconfGridExPresenter.SelectionChanged += new SelectionChangedHandler(pconfGridExPresenter_SelectionChanged);
			pconfPropPresenter = (PconfPropPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.Properties);
			pconfDeviceMenuPresenter = (PconfDeviceMenuPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.DeviceMenu);

			//Take care about device drop
			pconfTreePresenter.DeviceBeingRemoved -= new PconfTreePresenter.DeviceBeingRemovedEventDelegate(pconfTreePresenter_DeviceRemoved);
			// Registered with the same remove-then-add pattern, so only one delete handler is
			// attached to the tree presenter.
			pconfTreePresenter.DeviceBeingRemoved += new PconfTreePresenter.DeviceBeingRemovedEventDelegate(pconfTreePresenter_DeviceRemoved);
        }

        /// <summary>
        /// Detaches the panel, device-info and grid handlers added in PresenterInitialization. Null
        /// checks cover a close that happens before initialization.
        /// </summary>
        public override void ClosePresenters()
        {
            base.ClosePresenters();
            if (this.PconfPanelPresenter != null)
            {
                this.PconfPanelPresenter.SelectionChangedPconf -= new TreeViewEventHandler(pconfPanelPresenter_SelectionChangedPconf);
            }
            if (pconfDeviceInfoPresenter != null)
            {
                pconfDeviceInfoPresenter.ClosedView -= new EventHandler(pconfDeviceInfoPresenter_ClosedView);
                pconfDeviceInfoPresenter.ShownView -= new EventHandler(pconfDeviceInfoPresenter_ShownView);    
            }
            if (pconfGridExPresenter != null)
            {
                pconfGridExPresenter.SelectionChanged -= new SelectionChangedHandler(pconfGridExPresenter_SelectionChanged);
            }
        }

        /// <summary>
        /// Prepare for closing project. If there is a device connected bolck closing until it is disconneted.
        /// </summary>
        /// <returns>True if preparation is successfull, false if it is not.</returns>
        public override bool PrepareForProjectClose()
        {
            // Returns true when there is no tree presenter, no connected device, or no action
            // named "Disconnect". It returns false only when the "ClosingDisconnect" strategy runs
            // and reports failure.
            Device connectedDevice = null;
            if (this.PconfTreePresenter != null)
            {
                connectedDevice = this.PconfTreePresenter.GetConnectedDevice();
            }

            if (connectedDevice != null)
            {
                // Disconnect first
                IDeviceAction devActionDisconnect = GetDeviceAction(connectedDevice.DeviceConfig.ActionProvider, "Disconnect");
                if (devActionDisconnect != null)
                {
                    
                    // The strategy is looked up by the key "ClosingDisconnect". Execute is called
                    // on the result without a null check.
                    DeviceActionStrategy devStrategy = PconfStrategyProvider.getStrategy("ClosingDisconnect", devActionDisconnect, connectedDevice);
                    
                    devStrategy.Execute();

                    if(!devStrategy.WasSuccessful)
                    {
                        return false;
                    }     
                }
            }

            return true;
        }

        /// <summary>
        /// Prepare device for remove (delete)
        /// </summary>
        /// <param name="device">Device</param>
        /// <returns>True if successful, false if not</returns>
        private bool PrepareForDeviceDelete(Device device)
        {
            // Disconnect first
            IDeviceAction devActionDisconnect = GetDeviceAction(device.DeviceConfig.ActionProvider, "Disconnect");
            // Same pattern as PrepareForProjectClose but with the "DeletingDisconnect" strategy
            // key. A device without a Disconnect action counts as ready to delete.
            if (devActionDisconnect != null)
            {
                DeviceActionStrategy devStrategy = PconfStrategyProvider.getStrategy("DeletingDisconnect", devActionDisconnect, device);
                devStrategy.Execute();
                if (!devStrategy.WasSuccessful)
                {
                    return false;
                }         
            }
            return true;
        }

        /// <summary>
        /// Scans the provider's actions in order and returns the first whose Name equals actionName
        /// exactly (case-sensitive). Returns null when nothing matches.
        /// </summary>
        private IDeviceAction GetDeviceAction(IDeviceActionProvider provider, string actionName)
        {
            IEnumerator<IDeviceAction> devActions = provider.GetActions();
            while (devActions.MoveNext())
            {
                if (devActions.Current.Name == actionName)
                {
                    return devActions.Current;
                }
            }
            return null;
        }

        /// <summary>
        /// selectedButton is ignored. The grid view is cached on first use, so pconfGridExPresenter
        /// must already be set by PresenterInitialization.
        /// </summary>
        public override ContentViewControl GetCurrentContentViewControl(string selectedButton)
        {
            if (currentContentView == null)
            {
                currentContentView = pconfGridExPresenter.View;  
            }
            return currentContentView;
        }

        /// <summary>
        /// Assumes PresenterInitialization has already assigned pconfPropPresenter.
        /// </summary>
        public override System.Windows.Forms.Control GetPropertyPanelControl()
        {
            return pconfPropPresenter.View;
        }

        /// <summary>
        /// Forwards the grid selection only when something has subscribed, because raising an event
        /// with no subscribers would throw on null.
        /// </summary>
        public void pconfGridExPresenter_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
          if(this.GridEXSelectionChanged != null)
            this.GridEXSelectionChanged(sender, args);
        }

        /// <summary>
        /// Adds nothing to the base pre-click handling; the base result is returned unchanged.
        /// </summary>
        public override bool GenericCommandClickPre(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            return base.GenericCommandClickPre(sender, e);
        }

        /// <summary>
        /// The base handler runs first, then the command key is matched here. Keys not handled
        /// explicitly are treated as device action names. Two action-parameter exceptions are
        /// logged and shown in a message box instead of propagating. It always returns true.
        /// </summary>
        public override bool CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            base.CommandClick(sender, e);
            switch (e.Command.Key)
            {
                case "pconfSearchForDevices":
                    if (pconfAccessibleDevicesPresenter == null)
                    {
                        pconfAccessibleDevicesPresenter = new PconfAccessibleDevicesPresenter();
                    }
                    pconfAccessibleDevicesPresenter.Show();
                    break;
                case "pconfCmdAbout":
                    // Shown modally, so Dispose runs only after the user closes the dialog.
                    frmSplashScreen f = new frmSplashScreen();
                    f.ShowDialog();
                    f.Dispose();
                    break;
                default:
                    try
                    {
                        // Any key that is not one of the two above is passed on. If it names no
                        // action of the selected device, nothing happens.
                        ExecuteStrategy(e.Command.Key);
                    }
                    catch (ActionParameterNotFoundException ex)
                    {
                        // The missing parameter name goes only to the log. The user sees a generic
                        // driver error message.
                        logger.Error(String.Format(Properties.Resources.DeviceActionParameterNotPresent, ex.Param));
                        MessageBox.Show(Properties.Resources.PconfDriverErrorMEssage, Properties.Resources.PconfFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch(WrongTypeOfActionParameterException ex)
                    {
                        logger.Error(String.Format(Resources.PconfWrongTypeProvidedMessage, ex.ExpectedType, ex.ProvidedType));
                        MessageBox.Show(Properties.Resources.PconfDriverErrorMEssage, Properties.Resources.PconfFailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Resolves the selected tree node's device and runs the device action whose name matches
        /// the command key. Because Regex.Replace removes every occurrence, both
        /// "pconfToolbarConnect" and "pconfDMConnect" become "Connect", which is then matched
        /// against action names.
        /// </summary>
        private void ExecuteStrategy(string commandName)
        {
            Siemens.Automation.PMC.Base.DOM.Common.Entities.Device device = 
                (((Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode)pconfTreePresenter.SelectedNode.Tag).Data as Siemens.Automation.PMC.Base.DOM.Common.Entities.Device);
            // The pattern is not anchored, so the text is removed wherever it appears in the key,
            // not only as a prefix.
            string cmdMnemonic = System.Text.RegularExpressions.Regex.Replace(commandName, "pconfToolbar|pconfDM", "");
            System.Collections.Generic.IEnumerator<IDeviceAction> devActions = null;

            if (device != null)
            {
                devActions = device.DeviceConfig.ActionProvider.GetActions();
            }
            else
            {
                // If the selected node's data is not a Device, the command is ignored and no
                // exception is raised.
                return;
            }

            IDeviceAction devAction = null;
            DeviceActionStrategy devStrategy = null;
            while (devActions.MoveNext())
            {
                if (devActions.Current.Name == cmdMnemonic)
                {
                    devAction = devActions.Current;
                    break;
                }
            }

            if (devAction != null)
            {
                // The strategy is chosen by the stripped action name and registered with
                // PasswordSession. Execute runs only when getStrategy returned a strategy.
                devStrategy = PconfStrategyProvider.getStrategy(cmdMnemonic, devAction, device);
                PasswordSession.createSession(devStrategy);
                if (devStrategy != null)
                {
                   devStrategy.Execute();
                }
            }
        }


        /// <summary>
        /// After every command, command availability is refreshed, because a command such as
        /// connect or disconnect can change the selected device's state.
        /// </summary>
        public override bool GenericCommandClickPost(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            base.CommandController.UpdateAvailableCommands(
                (BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel,
                IsSelectedDeviceConnected(), IsSelectedDeviceSlot1ModulePresent());

            return base.GenericCommandClickPost(sender, e);
        }

        /// <summary>
        /// Returns false when the menu presenter is missing or no device is selected (ID -1).
        /// Otherwise the answer comes from the tree presenter.
        /// </summary>
        public bool IsSelectedDeviceConnected()
        {
            bool isConnected = false;

            if ((pconfDeviceMenuPresenter != null) && (pconfDeviceMenuPresenter.SelectedDeviceID != -1))
            {
                isConnected = this.PconfTreePresenter.CheckIfConnected(pconfDeviceMenuPresenter.SelectedDeviceID);
            }

            return isConnected;
        }

        /// <summary>
        /// Uses the same guard as IsSelectedDeviceConnected before asking the tree presenter about
        /// the slot 1 module.
        /// </summary>
        public bool IsSelectedDeviceSlot1ModulePresent()
        {
            bool slot1ModulePresent = false;

            if ((pconfDeviceMenuPresenter != null) && (pconfDeviceMenuPresenter.SelectedDeviceID != -1))
            {
                slot1ModulePresent = this.PconfTreePresenter.CheckIfSelectedDeviceSlot1ModulePresent(pconfDeviceMenuPresenter.SelectedDeviceID);
            }

            return slot1ModulePresent;
        }

        /// <summary>
        /// When the device info view closes, the grid view becomes the current content view again.
        /// </summary>
        public void pconfDeviceInfoPresenter_ClosedView(object sender, EventArgs e)
        {
            base.CommandController.CurrentContentView = pconfGridExPresenter.View;
        }

        /// <summary>
        /// While device info is shown, its view replaces the grid as the current content view.
        /// </summary>
        public void pconfDeviceInfoPresenter_ShownView(object sender, EventArgs e)
        {
            base.CommandController.CurrentContentView = pconfDeviceInfoPresenter.View;
        }

        private void pconfPanelPresenter_SelectionChanged(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            
        }

        /// <summary>
        /// Forwards the tree selection, then turns print commands on for device nodes and off for
        /// other nodes. All of this sits inside the subscriber check, so with no subscribers the
        /// commands keep their previous state.
        /// </summary>
        private void pconfPanelPresenter_SelectionChangedPconf(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (this.TreeViewSelectionChanged != null)
            {
                this.TreeViewSelectionChanged(sender, e);

                ConfigurableElement data = ((Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode)e.Node.Tag).Data;
                Siemens.Automation.PMC.Base.DOM.Common.Entities.Device device =
                    (((Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode)e.Node.Tag).Data as Siemens.Automation.PMC.Base.DOM.Common.Entities.Device);

                if (device != null)
                {
                    base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdPrint", true);
                    base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdPrintPreview", true);

                    bool isConnected = false;
                    bool isSlot1ModulePresent = false;

                    // A device counts as connected only when its online state is
                    // RegularConnection. The slot 1 Profibus module is queried only in that case,
                    // so offline devices report false for both.
                    if (device.DeviceConfig != null && device.DeviceConfig.OnlineDevice != null
                        && device.DeviceConfig.OnlineDevice.State == DeviceOnlineStateEnum.RegularConnection)
                    {
                        isConnected = true;
                        isSlot1ModulePresent = device.DeviceConfig.OnlineDevice.IsSlot1ProfibusModulePresent();
                    }

                    base.CommandController.UpdateAvailableCommands(
                        (BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel,
                        isConnected, isSlot1ModulePresent);
                }
                else
                {
                    base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdPrint", false);
                    base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdPrintPreview", false);
                }
            }
        }

        /// <summary>
        /// After the base handling, printing and device search are disabled until a project is
        /// created again.
        /// </summary>
        public override void activeProjectContainer_ProjectClosed(object sender, System.EventArgs e)
        {
            base.activeProjectContainer_ProjectClosed(sender, e);
            base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdPrint", false);
            base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "cmdPrintPreview", false);
            base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "pconfSearchForDevices", false);

        }

        public override void activeProjectContainer_ProjectSaved(object sender, System.EventArgs e)
        {
            base.activeProjectContainer_ProjectSaved(sender, e);
        }

        /// <summary>
        /// Device search is enabled again once a new project exists. This reverses the disabling
        /// done in activeProjectContainer_ProjectClosed.
        /// </summary>
        public override void activeProjectContainer_ProjectCreated(object sender, System.EventArgs e)
        {
            base.activeProjectContainer_ProjectCreated(sender, e);
            base.CommandController.SetEnabled((BasePanelPresenter.NavigationPanels)NavigationPanels.pconfPanel, "pconfSearchForDevices", true);
        }
        #endregion
    }
}
