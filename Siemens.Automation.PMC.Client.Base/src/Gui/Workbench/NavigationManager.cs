/*
 * Keeps a browser-style back/forward history of where the user was in the workbench: the focused
 * view plus the selected navigation panel, button and selector. Panel views raise enter and leave
 * events, and PanelEnterMethod passes the entered view to ViewChanged. ViewChanged builds a
 * UIPosition, and AddNavigationEntry appends it after dropping any forward entries. Forward and
 * Backward move a cursor in the list, and NavigateToView restores that position while recording is
 * suspended. Clear must run once the main presenter exists, because it fetches the views from it
 * and subscribes to them. Listeners to ViewChangedEvent can re-read ForwardEnabled and
 * BackwardEnabled after each change.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using System.Diagnostics;
using System;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	public class NavigationManager
	{

		public delegate void ViewChangedEventHandler(object sender, EventArgs e);
		/// <summary>
		/// Raised after the history, the cursor or the restored view changes.
		/// </summary>
		public event ViewChangedEventHandler ViewChangedEvent;

		/// <summary>
		/// The history and its cursor; -1 means the history is empty. After every add, the cursor
		/// points at the last entry.
		/// </summary>
		private List<UIPosition> navigationList = new List<UIPosition>();
		private int navigationListIndex = -1;

		/// <summary>
		/// Stays null until Clear runs; while it is null, GetPanelPresenter returns null and
		/// ReregisterAll does nothing.
		/// </summary>
		protected WorkbenchSingleton mainPresenter;
		protected MainForm mainForm;

		/// <summary>
		/// Fetched in Clear and compared by reference in ViewChanged to work out which panel raised
		/// an event.
		/// </summary>
		private TraceView traceView;
		private LibView libView;
		private PropView propView;
		private BaseViewControl edtView;
		private BaseViewControl ccView;
		private BaseViewControl reportView;
		private BaseViewControl adminView;
		private BaseViewControl pconfView;

		/// <summary>
		/// Starts true, so nothing is recorded until Reset finds an open project and seeds the
		/// history.
		/// </summary>
		protected bool isSuspendedRegisterViewChanges = true;
		/// <summary>
		/// The control last entered or left; ViewChanged ignores any sender that is not this
		/// control.
		/// </summary>
		private Control currentControl;

		/// <summary>
		/// Suspends recording for the length of a using block. Dispose sets the flag to false
		/// whatever its earlier value was.
		/// </summary>
		protected class SuspendRegisterViewChanges : System.IDisposable
		{
			NavigationManager navigationManagerInstance;

			public SuspendRegisterViewChanges(NavigationManager navigationManager)
			{
				navigationManagerInstance = navigationManager;
				navigationManagerInstance.isSuspendedRegisterViewChanges = true;
			}

			public void Dispose()
			{
				navigationManagerInstance.isSuspendedRegisterViewChanges = false;
			}
		}

		#region Constructor/Clean-Up

		/// <summary>
		/// Only stores the form; the presenter and views are fetched later, in Clear.
		/// </summary>
		public NavigationManager(MainForm mainForm)
		{
			this.mainForm = mainForm;

			mainPresenter = null;
		}

		/// <summary>
		/// Handlers are detached from the previously fetched views before the fields are replaced;
		/// otherwise the old views would keep calling this manager.
		/// </summary>
		public void Clear()
		{
			UnregisterAll();
			navigationList.Clear();
			navigationListIndex = -1;

			mainPresenter = mainForm.MainPresenter;

			traceView = (TraceView)mainPresenter.GetBrokenRulesTraceView;
			libView = (LibView)mainPresenter.GetLibPanelView;
			propView = (PropView)mainPresenter.GetPropertyGridView;
			edtView = mainPresenter.GetEdtPanelView;
			ccView = mainPresenter.GetCCPanelView;
			reportView = mainPresenter.GetReportPanelView;
			adminView = mainPresenter.GetAdminPanelView;
			pconfView = mainPresenter.GetPconfPanelView;

			RegisterAll();
			TriggerViewChangedEvent();
		}

		/// <summary>
		/// Recording is suspended first; it resumes only when an open project yields a panel
		/// presenter, whose current state becomes the first history entry.
		/// </summary>
		public void Reset()
		{
			isSuspendedRegisterViewChanges = true;
			// Clear leaves the suspend flag unchanged, so it is still true here.
			Clear(); // also registers
			if (mainPresenter.ActiveProjectContainer.Project != null)
			{
				BasePanelPresenter.NavigationPanels selectedPanel = mainForm.GetSelectedNavigationPanel();
				BasePanelPresenter panelPresenter = GetPanelPresenter(selectedPanel);
				if (panelPresenter != null)
				{
					UIPosition navigationEntry = new UIPosition();
					navigationEntry.SelectedPanel = selectedPanel;
					navigationEntry.SelectedSelector = panelPresenter.SelectedSelector();
					navigationEntry.SelectedButton = panelPresenter.SelectedButton();
					this.AddNavigationEntry(navigationEntry);
					this.isSuspendedRegisterViewChanges = false;
				}
			}
			TriggerViewChangedEvent();
		}

		#endregion

		#region View Changed Methods

		public void PanelEnterMethod(object sender, EventArgs e)
		{
			// Entering records the control and may add a history entry; leaving only records the
			// control.
			this.currentControl = sender as Control;
			ViewChanged(sender);
		}

		public void PanelLeaveMethod(object sender, EventArgs e)
		{
			this.currentControl = sender as Control;
		}

		/// <summary>
		/// Both guards must pass: recording must be on, and the sender must be the control that
		/// enter or leave last reported.
		/// </summary>
		public void ViewChanged(object sender)
		{
			if (this.isSuspendedRegisterViewChanges)
				return;

			if (this.currentControl != sender)
				return;

			BaseViewControl current = sender as BaseViewControl;

			// SelectedPanel starts as Unknown and stays so for any sender that is neither a known
			// view nor the workspace dock panel; such entries are never added.
			UIPosition navigationEntry = new UIPosition();

			navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Unknown;
			// The navigation-side state is always captured, so entries for Library, Property and
			// Workspace can restore it later.
			navigationEntry.SelectedNavigationPanel = this.mainForm.GetSelectedNavigationPanel();
			BasePanelPresenter panelPresenter = GetPanelPresenter(navigationEntry.SelectedNavigationPanel);
			navigationEntry.SelectedNavigationSelector = panelPresenter.SelectedSelector();
			navigationEntry.SelectedNavigationButton = panelPresenter.SelectedButton();

			if (current != null)
			{
				if (current == traceView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Trace;
				}
				else if (current == this.edtView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.EDT;
				}
				else if (current == this.ccView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.CC;
				}
				else if (current == this.reportView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Reporting;
				}
				else if (current == this.pconfView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Pconf;
				}
				else if (current == this.adminView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Users;
				}
				else if (current == libView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Library;
				}
				else if (current == propView)
				{
					navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Property;
				}
			}
			else
			{
				// A sender that is not a view counts only if it is the dock panel named
				// "uipContent", which is recorded as Workspace.
				Janus.Windows.UI.Dock.UIPanel panel = sender as Janus.Windows.UI.Dock.UIPanel;

				if (panel != null)
				{
					if (panel.Name == "uipContent")
						navigationEntry.SelectedPanel = BasePanelPresenter.NavigationPanels.Workspace;
				}
			}

			// Navigation panels copy the captured selector and button as their own. Library stores
			// its own button. Property, Trace and Workspace keep only the navigation-side state.
			switch (navigationEntry.SelectedPanel)
			{
				case BasePanelPresenter.NavigationPanels.EDT:
				case BasePanelPresenter.NavigationPanels.CC:
				case BasePanelPresenter.NavigationPanels.Users:
				case BasePanelPresenter.NavigationPanels.Reporting:
				case BasePanelPresenter.NavigationPanels.Pconf:
					navigationEntry.SelectedSelector = navigationEntry.SelectedNavigationSelector;
					navigationEntry.SelectedButton = navigationEntry.SelectedNavigationButton;
					break;
				case BasePanelPresenter.NavigationPanels.Library:
					navigationEntry.SelectedButton = GetPanelPresenter(navigationEntry.SelectedPanel).SelectedButton();
					break;
				case BasePanelPresenter.NavigationPanels.Property:
					break;
				case BasePanelPresenter.NavigationPanels.Trace:
					break;
				case BasePanelPresenter.NavigationPanels.Workspace:
					break;
				default:
					// An Unknown panel lands here, so this message appears before the check below
					// skips the entry.
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}

			if (navigationEntry.SelectedPanel != BasePanelPresenter.NavigationPanels.Unknown)
				AddNavigationEntry(navigationEntry);
		}

		#endregion

		#region Navigation methods

		/// <summary>
		/// Forward does not check bounds; callers must test ForwardEnabled first, or the List
		/// indexer throws ArgumentOutOfRangeException.
		/// </summary>
		public void Forward()
		{
			navigationListIndex++;
			NavigateToView(navigationList[navigationListIndex]);
		}

		/// <summary>
		/// Backward has the same precondition, with BackwardEnabled.
		/// </summary>
		public void Backward()
		{
			navigationListIndex--;
			NavigateToView(navigationList[navigationListIndex]);
		}

		/// <summary>
		/// Restoring selects panels and moves focus, which raises enter events. Suspending
		/// recording keeps those events from adding entries that would cut off the forward history.
		/// </summary>
		private void NavigateToView(UIPosition navigationEntry)
		{
			BasePanelPresenter panelPresenter = null;
			using (new SuspendRegisterViewChanges(this))
			{
				switch (navigationEntry.SelectedPanel)
				{
					case BasePanelPresenter.NavigationPanels.EDT:
					case BasePanelPresenter.NavigationPanels.CC:
					case BasePanelPresenter.NavigationPanels.Users:
					case BasePanelPresenter.NavigationPanels.Reporting:
					case BasePanelPresenter.NavigationPanels.Pconf:
						mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedPanel, true);
						panelPresenter = GetPanelPresenter(navigationEntry.SelectedPanel);
						panelPresenter.SelectButtonAndSelector(navigationEntry.SelectedButton, navigationEntry.SelectedSelector);
						break;
					case BasePanelPresenter.NavigationPanels.Library:
						// The navigation panel that was active is restored first. Then the library
						// button is selected, and the library becomes the selected panel and
						// receives focus.
						mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedNavigationPanel, false);
						panelPresenter = GetPanelPresenter(navigationEntry.SelectedNavigationPanel);
						panelPresenter.SelectButtonAndSelector(navigationEntry.SelectedNavigationButton, navigationEntry.SelectedNavigationSelector);

						panelPresenter = GetPanelPresenter(navigationEntry.SelectedPanel);
						panelPresenter.SelectButton(navigationEntry.SelectedButton);
						this.mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedPanel, true);
						libView.Focus();
						break;
					case BasePanelPresenter.NavigationPanels.Property:
						mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedNavigationPanel, false);
						panelPresenter = GetPanelPresenter(navigationEntry.SelectedNavigationPanel);
						panelPresenter.SelectButtonAndSelector(navigationEntry.SelectedNavigationButton, navigationEntry.SelectedNavigationSelector);
						this.mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedPanel, true);
						propView.Focus();
						break;
					case BasePanelPresenter.NavigationPanels.Trace:
						this.mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedPanel, true);
						traceView.Focus();
						break;
					case BasePanelPresenter.NavigationPanels.Workspace:
						mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedNavigationPanel, false);
						panelPresenter = GetPanelPresenter(navigationEntry.SelectedNavigationPanel);
						panelPresenter.SelectButtonAndSelector(navigationEntry.SelectedNavigationButton, navigationEntry.SelectedNavigationSelector);
						this.mainForm.SetSelectedNavigationPanel(navigationEntry.SelectedPanel, true);
						break;
					default:
						MessageBox.Show("The function or method is not implemented yet!");
						break;
				}
				// The event fires while recording is still suspended, before Dispose turns it back
				// on.
				TriggerViewChangedEvent();
			}
		}

		/// <summary>
		/// Returns null when there is no main presenter or active project container. Property,
		/// Trace, Workspace and Unknown fall to the default, which shows a message and returns
		/// null.
		/// </summary>
		private BasePanelPresenter GetPanelPresenter(BasePanelPresenter.NavigationPanels panel)
		{
			BasePanelPresenter panelPresenter = null;

			if (mainPresenter == null)
				return null;

			if (mainPresenter.ActiveProjectContainer == null)
				return null;

			switch (panel)
			{
				case BasePanelPresenter.NavigationPanels.EDT:
					panelPresenter = mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EdtPanel) as BasePanelPresenter;
					break;
				case BasePanelPresenter.NavigationPanels.CC:
					panelPresenter = mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CCPanel) as BasePanelPresenter;
					break;
				case BasePanelPresenter.NavigationPanels.Reporting:
					panelPresenter = mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ReportingPanel) as BasePanelPresenter;
					break;
				case BasePanelPresenter.NavigationPanels.Pconf:
					// Pconf comes from the static controller, not from the project's presenter
					// factory.
					panelPresenter = WorkbenchSingleton.PconfController.BasePanelPresenter;
					break;
				case BasePanelPresenter.NavigationPanels.Users:
					panelPresenter = mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.AdminPanel) as BasePanelPresenter;
					break;
				case BasePanelPresenter.NavigationPanels.Library:
					panelPresenter = mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.LibPanel) as BasePanelPresenter;
					break;
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}
			return panelPresenter;
		}

		#endregion

		#region properties: ForwardEnabled, BackwardEnabled

		/// <summary>
		/// True when entries exist past the cursor. Example: with 3 entries and the cursor at 1 it
		/// is true; with the cursor at 2 it is false.
		/// </summary>
		public bool ForwardEnabled
		{
			get
			{
				return ((this.navigationListIndex >= 0) && (this.navigationListIndex < this.navigationList.Count - 1));
			}
		}

		/// <summary>
		/// The cursor at 0 is the oldest entry, so going back needs a cursor above 0.
		/// </summary>
		public bool BackwardEnabled
		{
			get
			{
				return ((this.navigationListIndex > 0));
			}
		}


		#endregion

		#region Registering, Unregistering

		/// <summary>
		/// Each handler is removed before it may be added again. Repeated calls therefore never
		/// subscribe twice, and register=false only detaches.
		/// </summary>
		public void ReregisterAll(bool register)
		{
			if (mainPresenter != null)
			{
				if (mainPresenter.ActiveProjectContainer != null)
				{
					mainPresenter.ActiveProjectContainer.ProjectCreated -= new ProjectCreatedHandler(ActiveProjectContainer_ProjectCreated);
					if (register)
						mainPresenter.ActiveProjectContainer.ProjectCreated += new ProjectCreatedHandler(ActiveProjectContainer_ProjectCreated);

					mainPresenter.ActiveProjectContainer.ProjectClosed -= new ProjectCloseHandler(ActiveProjectContainer_ProjectClosed);
					if (register)
						mainPresenter.ActiveProjectContainer.ProjectClosed += new ProjectCloseHandler(ActiveProjectContainer_ProjectClosed);
				}

				if (traceView != null)
				{
					traceView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
					if (register)
						traceView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);

					traceView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
					if (register)
						traceView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
				}

				if (libView != null)
				{
					libView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
					if (register)
						libView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);

					libView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
					if (register)
						libView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
				}

				if (propView != null)
				{
					propView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
					if (register)
						propView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);

					propView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
					if (register)
						propView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
				}

				if (edtView != null)
				{
					edtView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
					if (register)
						edtView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);

					edtView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
					if (register)
						edtView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
				}

				if (ccView != null)
				{
					ccView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
					if (register)
						ccView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);

					ccView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
					if (register)
						ccView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
				}

				if (reportView != null)
				{
					reportView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
					if (register)
						reportView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);

					reportView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
					if (register)
						reportView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
				}

				if (adminView != null)
				{
					adminView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
					if (register)
						adminView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);

					adminView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
					if (register)
						adminView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
				}
			}
		}

		public void RegisterAll()
		{
			ReregisterAll(true);
		}

		public void UnregisterAll()
		{
			ReregisterAll(false);
		}


		#endregion

		#region helper functions

		/// <summary>
		/// Closing a project empties the history but leaves the recording flag as it was.
		/// </summary>
		void ActiveProjectContainer_ProjectClosed(object sender, EventArgs e)
		{
			Clear();
		}

		/// <summary>
		/// A new project resets the history and seeds it with the current position.
		/// </summary>
		void ActiveProjectContainer_ProjectCreated(object sender, EventArgs e)
		{
			Reset();
		}

		/// <summary>
		/// An entry equal to the current one in panel, button, selector and item (compared with ==)
		/// is not added. Otherwise forward entries are dropped and the new one is appended.
		/// Example: [A,B,C] with the cursor at 0 becomes [A,D] with the cursor at 1, because
		/// RemoveRange(1, 3-0-1) removes B and C.
		/// </summary>
		private void AddNavigationEntry(UIPosition navigationEntry)
		{
			bool newEntryToAdd = true;

			if ((navigationListIndex >= 0) &&
				(this.navigationList[navigationListIndex].SelectedPanel == navigationEntry.SelectedPanel) &&
				(this.navigationList[navigationListIndex].SelectedButton == navigationEntry.SelectedButton) &&
				(this.navigationList[navigationListIndex].SelectedSelector == navigationEntry.SelectedSelector) &&
				(this.navigationList[navigationListIndex].SelectedItem == navigationEntry.SelectedItem))
				newEntryToAdd = false;

			if (newEntryToAdd)
			{

				if ((navigationListIndex >= 0) &&
					(navigationListIndex < this.navigationList.Count - 1))
				{
					this.navigationList.RemoveRange(navigationListIndex + 1, this.navigationList.Count - navigationListIndex - 1);
				}

				this.navigationList.Add(navigationEntry);
				this.navigationListIndex++;
			}
			// The event fires even when a duplicate was skipped.
			this.TriggerViewChangedEvent();
		}

		/// <summary>
		/// Public so other code can force listeners to refresh; the null check covers the case of
		/// no subscribers.
		/// </summary>
		public void TriggerViewChangedEvent()
		{
			if (this.ViewChangedEvent != null)
				this.ViewChangedEvent(this, new EventArgs());
		}

		#endregion
	}
}
