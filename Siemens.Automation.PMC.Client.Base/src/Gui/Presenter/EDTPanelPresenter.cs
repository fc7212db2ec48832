/*
 * Drives a panel that switches between four tree presenters (project, hardware, mediums and units,
 * message categories) through command buttons. Two radio selectors (objects and messages) count
 * only while the project or hardware button is current. The constructor registers one presenter
 * per button key, marks all six buttons visible and enabled, pushes that state to the view,
 * selects the first button and subscribes to view events. SelectButton records the button in
 * currentSelectedButton and sets the selectors' enabled state while selector events are suspended.
 * It then swaps the shown view and raises events. Tree selections are forwarded to one of four
 * events, picked from the current button and then the effective selector.
 */
using System;
using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter {
    public class EDTPanelPresenter : BasePanelPresenter {

        #region events
        public delegate void SelectorClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised by FireSelectorEvent unless a SuspendSelectorEvents scope is active.
        /// </summary>
        public event SelectorClickEventHandler SelectorClickEvent;
        /// <summary>
        /// treeView_AfterSelect raises at most one of these four per selection. Mediums and units
        /// wins first, then message category, then the objects or messages selector.
        /// </summary>
        public event System.Windows.Forms.TreeViewEventHandler SelectionChangedObjects;
        public event System.Windows.Forms.TreeViewEventHandler SelectionChangedMessages;
		public event System.Windows.Forms.TreeViewEventHandler SelectionChangedMediumsAndUnits;
        public event System.Windows.Forms.TreeViewEventHandler SelectionChangedMsgCategory;
        #endregion
        #region constants
        /// <summary>
        /// These keys serve as view command keys, as dictionary keys and, for the two selectors, as
        /// the radio button names matched in edtView_RadioButtonClick.
        /// </summary>
        public const string ButtonProject = "cmdEDView";
        public const string ButtonHardware = "cmdHWView";
        public const string ButtonMessages = "uiRBMode2";
        public const string ButtonObjects = "uiRBMode1";
        public const string ButtonMediumsAndUnits = "cmdMediumsUnits";
        public const string ButtonMsgCategory = "cmdColorSettings";

        #endregion
        #region membervariables

		protected EDTView edtView;

        /// <summary>
        /// While true, FireSelectorEvent returns at once. SuspendSelectorEvents sets it and clears
        /// it again.
        /// </summary>
        protected bool isSelectorEventSuspended = false;

        #endregion
        #region constructor

		public EDTPanelPresenter(ProjectContainer activeProjectContainer)
			: base(activeProjectContainer) {
            #region Init view, buttons and selector
			edtView = new EDTView();
			// The base field view receives the same instance, so base code and this class work on
			// one view object.
			view = edtView;
			edtView.Dock = DockStyle.Fill;

            //Add EDT Treepresenter to PresenterDict..
            presenterDict.Add(ButtonProject, this.activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EDT) as TreePresenter);
            //Add Hardware Treepresenter to PresenterDict..
            presenterDict.Add(ButtonHardware, this.activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Hardware) as TreePresenter);
			//Add MediumsAndUnits Treepresenter to PresenterDict..
			presenterDict.Add(ButtonMediumsAndUnits, this.activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.MediumsAndUnits) as TreePresenter);
			//Add MsgCategory Treepresenter to PresenterDict..
			presenterDict.Add(ButtonMsgCategory, this.activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.MsgCategory) as TreePresenter);

            //init all buttons..
            visibleButtonDict.Add(ButtonProject, true);
            // Only the four tree buttons get a presenter above. The two selector keys appear in
            // the visibility and enable dictionaries but not in presenterDict, so SelectButton
            // rejects them.
            visibleButtonDict.Add(ButtonHardware, true);
			visibleButtonDict.Add(ButtonMediumsAndUnits, true);
			visibleButtonDict.Add(ButtonMsgCategory, true);
			visibleButtonDict.Add(ButtonObjects, true);
            visibleButtonDict.Add(ButtonMessages, true);
			// Every button starts enabled. EnableSelector later reads these entries to restore the
			// selectors' state.
			enabledButtonDict.Add(ButtonProject, true);
			enabledButtonDict.Add(ButtonHardware, true);
			enabledButtonDict.Add(ButtonMediumsAndUnits, true);
			enabledButtonDict.Add(ButtonMsgCategory, true);
            enabledButtonDict.Add(ButtonObjects, true);
            enabledButtonDict.Add(ButtonMessages, true);


            //..and set the initial view
            foreach (string buttonKey in visibleButtonDict.Keys) {
                // The view only mirrors these dictionaries, which is why callers should ask the
                // presenter rather than the view.
                edtView.ShowButton(buttonKey, visibleButtonDict[buttonKey]);
            }
            foreach (string buttonKey in enabledButtonDict.Keys) {
                edtView.EnableButton(buttonKey, enabledButtonDict[buttonKey]);
            }

            //init selected button..        
            SelectFirstButton();
            #endregion
			CheckMenuCommands();
            RegisterAll();
        }
        #endregion

        #region properties
		public EDTView EdtView {
			get {
				return edtView;
			}
		}
        #endregion

        #region public methods
        /// <summary>
        /// Handlers are always removed before being added, so repeated calls never stack duplicate
        /// subscriptions. With register false, the handlers are only detached. Removing a delegate
        /// that was never added does nothing in C#.
        /// </summary>
        public override void RegisterAll(bool register) {
            base.RegisterAll(register);

            #region init EDT-/Hardware-/Messages-/Object-Buttons

            if (edtView != null) {
                edtView.CommandManager_CommandClickEvent -= new EDTView.CommandManager_CommandClickEventHandler(view_CommandClick);
                edtView.RBtnEDTBar_ClickEvent -= new EDTView.RBtnEDTBar_ClickEventHandler(edtView_RadioButtonClick);

                if (register) {
                    edtView.CommandManager_CommandClickEvent += new EDTView.CommandManager_CommandClickEventHandler(view_CommandClick);
                }
                if (register) {
                    edtView.RBtnEDTBar_ClickEvent += new EDTView.RBtnEDTBar_ClickEventHandler(edtView_RadioButtonClick);
                }
            }


            #endregion
        }
        public override bool SelectButtonAndSelector(string name,
            string selector) {
            // Only the two selector keys are accepted; any other selector returns false without
            // reaching the base.
            if (selector != ButtonMessages && selector != ButtonObjects)
                return false;
                                               
            return base.SelectButtonAndSelector(name, selector);
        }
        /// <summary>
        /// Asks for presenter of current selected selector object! If no selector is selected it returns ButtonObjects!
        /// (use + 'SelectedSelector() != null' rather then 'edtView.SelectedSelector != null'
        ///  view is never a full representation of presenters current state!)
        /// </summary>
        /// <returns>Returns the name of the current selected selector as the key.
        /// Returns ButtonObjects if none or ButtonProject or ButtonHardware is current selected.</returns>
        public override string SelectedSelector() {
            // The stored selector defaults to objects on first use. For any button other than
            // project or hardware, objects is reported but the stored value is kept. Example: with
            // Messages stored and the mediums button current, this returns objects; switching back
            // to the project button reports Messages again.
            if (currentSelectedSelector == null) {
                currentSelectedSelector = ButtonObjects;
            }

            if (currentSelectedButton == ButtonProject || currentSelectedButton == ButtonHardware) {
                return currentSelectedSelector;
            }
            else {
                return ButtonObjects;
            }
        }
        public bool IsSelectorSelected(string name) {
            // This compares against the effective selector, so Messages reads as unselected while
            // a mediums or category button is current.
            if (SelectedSelector() == name) {
                return true;
            }
            else {
                return false;
            }
        }
        public override bool setUIPosition(ConfigurableElement entity) {
            bool set = false;
            Siemens.Automation.PMC.Base.DOM.Common.Entities.Project activeProject = activeProjectContainer.Project;

            // If the hardware view is already current and holds the entity, it stays, even when
            // the EDT tree also has the entity.
            if ((currentSelectedButton == ButtonHardware) &&
                activeProject.HWTree.HasEntity(entity)) {

                set = true;
                SelectButtonAndSelector(ButtonHardware, ButtonObjects);
            }

            if (!set) {

                // Otherwise the trees are tried in a fixed order: EDT, hardware, mediums, message
                // system. The first one that holds the entity decides the button.
                if (activeProject.EDTTree.HasEntity(entity)) {
                    set = true;
                    SelectButtonAndSelector(ButtonProject, ButtonObjects);
                }
                else if (activeProject.HWTree.HasEntity(entity)) {
                    set = true;
                    SelectButtonAndSelector(ButtonHardware, ButtonObjects);
                }
                else if (activeProject.MediumTree.HasEntity(entity)) {
                    set = true;
                    SelectButtonAndSelector(ButtonMediumsAndUnits, ButtonObjects);
                }
                else if (activeProject.MessageSystemTree.HasEntity(entity)) {
                    set = true;
                    SelectButtonAndSelector(ButtonMsgCategory, ButtonObjects);
                }
            }

            if (set) {
                // The current tree presenter is positioned only when some tree held the entity;
                // otherwise false is returned and nothing is selected.
                TreePresenter.setUIPosition(entity);
            }
            return set;
        }
        /// <summary>
        /// checks if the handed selector is enabled, this function do not use SelectedSelector());
        /// </summary>
        public bool IsSelectorEnabled(string name) {
            // Only the enabled dictionary is read, not the current button, unlike SelectSelector
            // with its check turned on.
            return this.IsButtonEnabled(name);
        }
        public bool SelectSelector(string name) {
            // With the check on, the selector must be enabled and the project or hardware button
            // must be current.
            return this.SelectSelector(name, true);
        }


		public override void Release() {			
			base.Release();            
            // Presenters are dropped from the dictionary only after the base release has run.
            presenterDict.Clear();
		}

        #endregion

        #region protected methods

        #region Extended methods from BasePanelPresenter
        protected override void ViewEnableUICommands(string key, bool enable) {
            edtView.EnableUICommands(key, enable);
        }
        protected override void ViewSelectButton(string key) {
            edtView.SelectButton(key);
            // The view is updated before the base sees the new selection.
            base.ViewSelectButton(key);
        }
        protected override void ViewRemoveView(Control control) {		
			edtView.RemoveView(control);
		}
		protected override void ViewAddView(Control control) {		
			edtView.AddView(control);
		}

        protected override void view_CommandClick(object sender,
            CommandEventArgs e) {

            // check if a project is active
            if (activeProjectContainer.Project == null) {
                return;
            }

            if (!IsCommandClickValid(e)) {
                return;
            }

            // Menu commands pass straight to the base. The four tree buttons first switch
            // presenters without the enabled check, and the base then handles these keys as well.
            switch (e.Command.Key) {
                case MenuCmdCopy:
                case MenuCmdCut:
                case MenuCmdPaste:
                case MenuCmdDelete:
                case MenuCmdUp:
                case MenuCmdDown:
                case MenuCmdExpandAll:
                case MenuCmdCollapsAll:
                    break;
                case ButtonProject:
                case ButtonHardware:

                case ButtonMediumsAndUnits:
				case ButtonMsgCategory:

                    SelectButton(e.Command.Key, false);
                    break;
            }

            base.view_CommandClick(sender, e);
        }
        protected override bool SelectButton(string name,
                                           bool checkButtonEnabled) {

            // Keys with no presenter, which includes both selector keys, are refused before any
            // state changes.
            if (!presenterDict.ContainsKey(name) || presenterDict[name] == null) {
                return false;
            }
            if (checkButtonEnabled && !IsButtonEnabled(name)) {
                return false;
            }

            currentSelectedButton = name;

            edtView.SelectButton(currentSelectedButton);

            // Selector events raised while the view's selectors are being changed return early, so
            // FireButtonEvent and TriggerSelectionChanged below run only once.
            using (new SuspendSelectorEvents(this)) {
                if (name == ButtonProject || name == ButtonHardware) {
                    EnableSelector(true);
                }
                else {
                    EnableSelector(false);
                }

                edtView.SelectSelector(SelectedSelector());
            }

            // The view is swapped after the selector state is settled. The events fire after that,
            // so handlers see the new view and button.
            SetView(currentSelectedButton);

            FireButtonEvent();
            TriggerSelectionChanged();

            return true;
        }
        private void FireSelectorEvent() {
            if (isSelectorEventSuspended) {
                return;
            }

            if (SelectorClickEvent != null) {
                SelectorClickEvent(this, new EventArgs());
            }

            // The selection-changed trigger also runs when no handler is attached.
            TriggerSelectionChanged();
        }
        protected void EnableSelector(bool enable) {
            if (enable) {
                // Enabling restores each selector's state from the enabled dictionary instead of
                // forcing it on.
                edtView.EnableButton(EDTPanelPresenter.ButtonObjects, IsButtonEnabled(EDTPanelPresenter.ButtonObjects));
                edtView.EnableButton(EDTPanelPresenter.ButtonMessages, IsButtonEnabled(EDTPanelPresenter.ButtonMessages));
            }
            else {
                edtView.EnableButton(EDTPanelPresenter.ButtonObjects, false);
                edtView.EnableButton(EDTPanelPresenter.ButtonMessages, false);
            }
        }
        protected bool SelectSelector(string name, bool checkButtonEnabled) {
            if (name != ButtonMessages && name != ButtonObjects) {
                return false;
            }

            // When the check is off, the selector is stored even while a mediums or category
            // button is current. SelectedSelector keeps reporting objects until the project or
            // hardware button is chosen again.
            if (!checkButtonEnabled || (IsSelectorEnabled(name) &&
			    (currentSelectedButton == ButtonProject || currentSelectedButton == ButtonHardware))) {

                currentSelectedSelector = name;
                edtView.SelectSelector(SelectedSelector());
                FireSelectorEvent();

                return true;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Meant for a using block. Dispose always resets the flag to false without counting, so an
        /// inner scope ending also ends an outer one.
        /// </summary>
        protected class SuspendSelectorEvents : IDisposable {
            EDTPanelPresenter presenterInstance;
            public SuspendSelectorEvents(EDTPanelPresenter presenter) {
                presenterInstance = presenter;
                presenterInstance.isSelectorEventSuspended = true;
            }
            public void Dispose() {
                presenterInstance.isSelectorEventSuspended = false;
            }
        }

        protected override void ProjectContainer_ProjectClosed(object sender,
            EventArgs e) {
            // Both selectors are disabled before the base handles the close.
            EnableSelector(false);
            base.ProjectContainer_ProjectClosed(sender, e);
        }

        private void edtView_RadioButtonClick(object sender, EventArgs e) {
            // check if a project is active
            if (activeProjectContainer.Project == null) {
                return;
            }

            Janus.Windows.EditControls.UIRadioButton rb = sender as Janus.Windows.EditControls.UIRadioButton;

            // The presenter acts only while the clicked radio button reports unchecked, so
            // clicking the checked one does nothing. Selection skips the enabled check.
            if (!rb.Checked) {
                switch (rb.Name) {
                    case ButtonMessages:
                    case ButtonObjects:
                        SelectSelector(rb.Name, false);
                        break;
                    default:
                        // there is no handler method - the function is not implemented
                        System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
                        break;
                }
            }
        }

        protected override void treeView_AfterSelect(object sender, TreeViewEventArgs e) {

            // The base handling runs first. Then only one event is raised: for example, the
            // project button with Messages stored raises SelectionChangedMessages.
            base.treeView_AfterSelect(sender, e);

            if (SelectedButton() == ButtonMediumsAndUnits) {
                if (SelectionChangedMediumsAndUnits != null) {
					SelectionChangedMediumsAndUnits(this, e);
                }
            }
            else if (SelectedButton() == ButtonMsgCategory) {
                if (SelectionChangedMsgCategory != null) {
                    SelectionChangedMsgCategory(this, e);
                }
            }
            else if (SelectedSelector() == ButtonObjects) {
                if (SelectionChangedObjects != null) {
                    SelectionChangedObjects(this, e);
                }
            }
            else if (SelectedSelector() == ButtonMessages) {
                if (SelectionChangedMessages != null) {
                    SelectionChangedMessages(this, e);
                }
            }
        }
        #endregion
    }
}
