/*
 * Drives the cost center panel. It builds a CCView and registers a tree presenter from the
 * project's presenter factory under each of the two main buttons, cost center and tariff. It keeps
 * button visibility and enabled state in dictionaries that it pushes to the view. The view's
 * command and radio-button events, wired by RegisterAll, lead to button selection, which updates
 * the view, disables the mode selectors, switches the displayed content and notifies listeners.
 * While the flag set by SuspendSelectorEvents is true, FireSelectorEvent raises nothing. Tree
 * selection changes are forwarded to one of four events chosen by the selected button and
 * selector.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.StatusBar;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Janus.Windows.UI.Tab;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    /// <summary>
    /// Presenter Implementation for Cost Center Tab
    /// </summary>
    public class CCPanelPresenter : BasePanelPresenter
    {
        #region const

        /// <summary>
        /// Cost Center Button
        /// </summary>
        public const string ButtonCostCenter = "cmdCCView";
        /// <summary>
        /// Tariff Button
        /// </summary>
        public const string ButtonTariff = "cmdTariffView";

        /// <summary>
        /// Tabular Mode Selector
        /// </summary>
        public const string ButtonTabularView = "uiRBMode1";
        /// <summary>
        /// Diagram Mode Selector
        /// </summary>
        public const string ButtonDiagramView = "uiRBMode2";

        #endregion

        #region Constructors

        public CCPanelPresenter(ProjectContainer activeProjectContainer)
            : base(activeProjectContainer)
        {
            this.ccView = new CCView();

            // Assigns the same instance to the base field, so base class code works on this
            // CCView.
            this.view = ccView;

            ccView.Dock = DockStyle.Fill;

            // presenterDict is filled before SelectFirstButton runs; the "as" cast yields null for
            // a presenter that is not a TreePresenter, and SelectButton then refuses that button.
            this.presenterDict.Add(ButtonCostCenter,
                (this.activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CostCenter) as TreePresenter));

            this.presenterDict.Add(ButtonTariff,
                (this.activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Tariff) as TreePresenter));

            this.visibleButtonDict.Add(CCPanelPresenter.ButtonCostCenter, true);
            this.visibleButtonDict.Add(CCPanelPresenter.ButtonTariff, true);
            this.visibleButtonDict.Add(CCPanelPresenter.ButtonTabularView, true);
            this.visibleButtonDict.Add(CCPanelPresenter.ButtonDiagramView, true);

            enabledButtonDict.Add(ButtonCostCenter, true);
            enabledButtonDict.Add(ButtonTariff, true);

            // The mode selectors start disabled; EnableSelector(true) later reads these entries
            // through IsButtonEnabled.
            enabledButtonDict.Add(ButtonTabularView, false);
            enabledButtonDict.Add(ButtonDiagramView, false);

            // Pushes the stored state to the view so view and dictionaries agree before the first
            // selection.
            foreach (string key in visibleButtonDict.Keys)
            {
                ccView.ShowButton(key, visibleButtonDict[key]);
            }
            foreach (string key in enabledButtonDict.Keys)
            {
                ccView.EnableButton(key, enabledButtonDict[key]);
            }

            SelectFirstButton();

            CheckMenuCommands();

            ccView.uipBottom.Visible = false;

            RegisterAll();
        }

        #endregion

        #region Properties

        public CCView CCView
        {
            get { return ccView; }
        }

        public override void RegisterAll(bool register)
        {
            base.RegisterAll(register);
            if (ccView != null)
            {
                // Detaches first, so repeated calls never attach a handler twice; with register
                // false the handlers simply end up removed.
                ccView.CommandManager_CommandClickEvent -= new CCView.CommandManager_CommandClickEventHandler(view_CommandClick);
                ccView.RBtnCCBar_ClickEvent -= new CCView.RBtnCCBar_ClickEventHandler(ccView_RadioButtonClick);
                if (register)
                {
                    ccView.CommandManager_CommandClickEvent += new CCView.CommandManager_CommandClickEventHandler(view_CommandClick);
                }
                if (register)
                {
                    ccView.RBtnCCBar_ClickEvent += new CCView.RBtnCCBar_ClickEventHandler(ccView_RadioButtonClick);
                }
            }
        }

        public override bool SelectButtonAndSelector(string name, string selector)
        {
            // Only the two mode selector names are accepted; any other selector returns false
            // without reaching the base class.
            if (selector != CCPanelPresenter.ButtonDiagramView && selector != CCPanelPresenter.ButtonTabularView)
            {
                return (false);
            }

            return (base.SelectButtonAndSelector(name, selector));
        }

        public override string SelectedSelector()
        {
            if (currentSelectedSelector == null)
            {
                currentSelectedSelector = CCPanelPresenter.ButtonTabularView;
            }

            return (CCPanelPresenter.ButtonTabularView);
        }

        public bool IsSelectorSelected(string name)
        {
            if (this.SelectedSelector() == name)
            {
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// Looks the entity up first in the cost center tree, then in the tariff tree. The first
        /// tree that contains it decides which button is selected, always with tabular mode.
        /// </summary>
        public override bool setUIPosition(ConfigurableElement entity)
        {
            bool returnValue = false;

            Project ProjectInstance = activeProjectContainer.Project;

            if (ProjectInstance.CostcenterTree.HasEntity(entity))
            {
                returnValue = true;
                SelectButtonAndSelector(CCPanelPresenter.ButtonCostCenter, CCPanelPresenter.ButtonTabularView);
            }

            else if (ProjectInstance.TariffTree.HasEntity(entity))
            {
                returnValue = true;
                SelectButtonAndSelector(CCPanelPresenter.ButtonTariff, CCPanelPresenter.ButtonTabularView);
            }

            if (returnValue == true)
            {
                // Runs only after the button switch, so the tree presenter read here positions
                // itself on the entity. An entity found in neither tree leaves the UI unchanged
                // and returns false.
                this.TreePresenter.setUIPosition(entity);
            }

            return (returnValue);
        }

        public bool IsSelectorEnabled(string name)
        {
            // Selectors share the button enabled dictionary, so ButtonTabularView and
            // ButtonDiagramView are looked up like any button.
            return (IsButtonEnabled(name));
        }

        #endregion

        #region Public Methods

        public bool SelectSelector(string name)
        {
            return SelectSelector(name, true);
        }

        #endregion

        protected override void ViewEnableUICommands(string key, bool enable)
        {
            ccView.EnableUICommands(key, enable);
        }

        /// <summary>
        /// Updates this view first, then lets the base class do its own selection handling.
        /// </summary>
        protected override void ViewSelectButton(string key)
        {
            ccView.SelectButton(key);
            base.ViewSelectButton(key);
        }

        protected override void ViewRemoveView(Control control)
        {
            this.ccView.RemoveView(control);
        }

        protected override void ViewAddView(Control control)
        {
            this.ccView.AddView(control);
        }

        protected override void view_CommandClick(object sender, CommandEventArgs e)
        {
            // Ignores every command while no project is open.
            if (activeProjectContainer.Project == null)
                return;

            if (!IsCommandClickValid(e))
                return;

            switch (e.Command.Key)
            {
                case CCPanelPresenter.ButtonCostCenter:
                    {
                        // Passes false, so a click selects the button even if its stored enabled
                        // state is false.
                        SelectButton(e.Command.Key, false);
                        break;
                    }
                case CCPanelPresenter.ButtonTariff:
                    {
                        SelectButton(e.Command.Key, false);
                        break;
                    }

                case BasePanelPresenter.MenuCmdCopy: { break; }
                case BasePanelPresenter.MenuCmdCut: { break; }
                case BasePanelPresenter.MenuCmdPaste: { break; }
                case BasePanelPresenter.MenuCmdDelete: { break; }
                case BasePanelPresenter.MenuCmdUp: { break; }
                case BasePanelPresenter.MenuCmdDown: { break; }

                case BasePanelPresenter.MenuCmdExpandAll: { break; }
                case BasePanelPresenter.MenuCmdCollapsAll: { break; }

                default:
                    {
                        MessageBox.Show("The function or method is not implemented yet!");
                        break;
                    }
            }

            // Every command that passes the checks above also reaches the base handler after the
            // local switch.
            base.view_CommandClick(sender, e);
        }

        protected override bool SelectButton(string name, bool checkButtonEnabled)
        {
            // Rejects names that are missing from presenterDict or registered with a null
            // presenter, before any state changes.
            if (!presenterDict.ContainsKey(name) || presenterDict[name] == null)
            {
                return (false);
            }

            if (checkButtonEnabled)
            {
                if (!this.IsButtonEnabled(name))
                {
                    return (false);
                }
            }

            // Order matters: the state is set, then the view button, then the mode selectors, then
            // the displayed content, and listeners are notified last, so handlers see the final
            // state.
            this.currentSelectedButton = name;

            this.ccView.SelectButton(this.currentSelectedButton);

            // Selector controls are disabled and synced inside the suspend scope; the using block
            // clears the flag even if an exception is thrown.
            using (new SuspendSelectorEvents(this))
            {
                this.EnableSelector(false);

                this.ccView.SelectSelector(this.SelectedSelector());
            }

            this.SetView(this.currentSelectedButton);

            FireButtonEvent();

            TriggerSelectionChanged();
            return (true);
        }

        /// <summary>
        /// Scope guard whose constructor sets the presenter's isSelectorEventSuspended and whose
        /// Dispose clears it. It does not restore an earlier value, so when an inner scope ends, an
        /// outer one ends too.
        /// </summary>
        protected class SuspendSelectorEvents : IDisposable
        {
            CCPanelPresenter presenterInstance;

            public SuspendSelectorEvents(CCPanelPresenter presenter)
            {
                this.presenterInstance = presenter;
                this.presenterInstance.isSelectorEventSuspended = true;
            }

            /// <summary>
            /// The Dispose Method 
            /// </summary>
            public void Dispose()
            {
                this.presenterInstance.isSelectorEventSuspended = false;
            }

        }

        private void FireSelectorEvent()
        {
            // Returns while suspended, so neither SelectorClickEvent nor TriggerSelectionChanged
            // runs.
            if (this.isSelectorEventSuspended)
            {
                return;
            }

            if (this.SelectorClickEvent != null)
            {
                this.SelectorClickEvent(this, new EventArgs());
            }

            this.TriggerSelectionChanged();
        }

        /// <summary>
        /// With true, each control takes the enabled state stored for its selector name, which the
        /// constructor sets to false. With false, both are disabled whatever is stored.
        /// </summary>
        protected void EnableSelector(bool enable)
        {
            if (enable)
            {
                ccView.EnableButton(CCPanelPresenter.ButtonTabularView, this.IsButtonEnabled(CCPanelPresenter.ButtonTabularView));
                ccView.EnableButton(CCPanelPresenter.ButtonDiagramView, this.IsButtonEnabled(CCPanelPresenter.ButtonDiagramView));
            }
            else
            {
                ccView.EnableButton(CCPanelPresenter.ButtonTabularView, false);
                ccView.EnableButton(CCPanelPresenter.ButtonDiagramView, false);
            }
        }

        protected bool SelectSelector(string name, bool checkButtonEnabled)
        {
            if (name != CCPanelPresenter.ButtonDiagramView && name != CCPanelPresenter.ButtonTabularView)
            {
                return (false);
            }

            return (false);
        }

        protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            // Disables the mode selectors before the base class handles the close.
            this.EnableSelector(false);

            base.ProjectContainer_ProjectClosed(sender, e);
        }

        private void ccView_RadioButtonClick(object sender, EventArgs e)
        {
            if (activeProjectContainer.Project == null)
                return;

            Janus.Windows.EditControls.UIRadioButton radioButton = sender as Janus.Windows.EditControls.UIRadioButton;
            // Acts only when the radio button reports Checked as false at the time the event
            // arrives.
            if (radioButton.Checked == false)
            {
                switch (radioButton.Name)
                {
                    case CCPanelPresenter.ButtonDiagramView:
                        {
                            SelectSelector(radioButton.Name, false);
                            break;
                        }
                    case CCPanelPresenter.ButtonTabularView:
                        {
                            SelectSelector(radioButton.Name, false);
                            break;
                        }

                    default:
                        {
                            MessageBox.Show("The function or method is not implemented yet!");
                            break;
                        }
                }
            }
        }
        #region TreeView
        /// <summary>
        /// Base handling runs first. With the tariff button selected only SelectionChangedTariff is
        /// raised; any other button raises SelectionChangedCostCenter and then
        /// SelectionChangedObjects in tabular mode or SelectionChangedMessages in diagram mode.
        /// </summary>
        protected override void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            base.treeView_AfterSelect(sender, e);

            if (this.SelectedButton() == CCPanelPresenter.ButtonTariff)
            {
                if (this.SelectionChangedTariff != null)
                {
                    this.SelectionChangedTariff(this, e);
                }
            }
            else
            {
                if (this.SelectionChangedCostCenter != null)
                {
                    this.SelectionChangedCostCenter(this, e);
                }
                if (this.SelectedSelector() == CCPanelPresenter.ButtonTabularView)
                {
                    if (this.SelectionChangedObjects != null)
                    {
                        this.SelectionChangedObjects(this, e);
                    }
                }
                else if (this.SelectedSelector() == CCPanelPresenter.ButtonDiagramView)
                {
                    if (this.SelectionChangedMessages != null)
                    {
                        this.SelectionChangedMessages(this, e);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The Event will be raised when a Selector has been clicked
        /// </summary>
        public event SelectorClickEventHandler SelectorClickEvent;

        public delegate void SelectorClickEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The Event will be raised when the Node Selection for Objects Has Changed
        /// </summary>
        public event TreeViewEventHandler SelectionChangedObjects;


        /// <summary>
        /// The Event will be raised when the Node Selection for Messages Has Changed
        /// </summary>
        public event TreeViewEventHandler SelectionChangedMessages;

        /// <summary>
        /// The Event will be raised when the Node Selection for Tariff Has Changed
        /// </summary>
        public event TreeViewEventHandler SelectionChangedTariff;

        /// <summary>
        /// The Event will be raised when the Node Selection for CostCenter Has Changed
        /// </summary>
        public event TreeViewEventHandler SelectionChangedCostCenter;

        /// <summary>
        /// Same instance as the base field view, set once in the constructor.
        /// </summary>
        protected CCView ccView;

        /// <summary>
        /// Set and cleared only by SuspendSelectorEvents and read by FireSelectorEvent.
        /// </summary>
        protected bool isSelectorEventSuspended;
    }
}
