/*
 * Part of the main workbench form that hosts the navigation panel views, routes their button and
 * selector clicks to a content view, and runs project downloads and the periodic online-server
 * check. UIPresenterBinding must run once a project container is active. It fetches each panel
 * presenter from the project's presenter factory, places the presenter's view in its container,
 * subscribes the shared click handlers and picks the starting panel from the client mode.
 * DownloadStart, DownloadEnd and the timer handler share the DownloadIsRunning, DownloadDialogOpen
 * and DownloadSuccess flags.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using Janus.Windows.UI;
	using Janus.Windows.UI.Dock;
	using Janus.Windows.UI.CommandBars;
	using Janus.Windows.UI.Tab;
	using Siemens.Automation.PMC.Base.Datatypes;
	using Siemens.Automation.PMC.Base.Datatypes.Enums;
	using Siemens.Automation.PMC.Base.Datatypes.Events;
	using Siemens.Automation.PMC.Base.DOM.Common.Entities;
	using Siemens.Automation.PMC.Base.DOM.Common;
	using System.ComponentModel;
	using log4net;
	using Siemens.Automation.PMC.Base.Communication;
	using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
	using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
	using Siemens.Automation.PMC.Properties;

	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		#region Worker thread functions

		/// <summary>
		/// This event handler is where the time-consuming work is done.
		/// </summary>
		public void DownloadStart(object sender, DoWorkEventArgs e)
		{
			// Runs on the background worker thread. Both flags are raised before any work starts,
			// so the timer handler sees a download in progress and stops runtime value display
			// while it lasts.
			DownloadDialogOpen = true;
			DownloadIsRunning = true;

			// Copies the UI culture from the form passed as the worker argument, so resource
			// strings used on this thread match the UI. RunWorkerAsync must therefore be given
			// this MainForm; any other argument makes the as-cast yield null and this line throw.
			System.Threading.Thread.CurrentThread.CurrentUICulture = (e.Argument as MainForm).currentUICulture;

			ProgressBar_Open();

			// Clears the trace presenter so the trace panel shows only this download's output. The
			// listener that the connector reports through is then built from that presenter and
			// this form.
			Siemens.Automation.PMC.Client.Base.Gui.Presenter.TracePresenter tracePresenter = (Siemens.Automation.PMC.Client.Base.Gui.Presenter.TracePresenter)ActiveProjectContainer.PresenterFactory.getPresenter(Siemens.Automation.PMC.Client.Base.PresenterFactory.PresenterType.TracePresenter);
			tracePresenter.Clear();
			DownloadListener downloadListener = new DownloadListener(tracePresenter, this);
			DownloadDialogOpen = true;

			// The connection details come from the download dialog, so the dialog must be filled
			// in before the worker starts.
			string address = FormDownload.Address;
			int port = FormDownload.Port;
			string username = FormDownload.UserName;
			string password = FormDownload.Password;

			// Reset before the call, so an exception thrown during the download leaves
			// DownloadSuccess false.
			DownloadSuccess = false;
		    // While the download runs, the running-download dialog takes over status bar messages.
		    // DownloadEnd hands them back.
		    if (FrmDownloadRunning != null)
		    {
		        FrmDownloadRunning.TakeMessagesFromStatusBar = true;
		    }

		    // Blocks this worker thread until the download returns. The result and the error text
		    // are stored in fields that the UI thread reads later. An exception here ends the
		    // worker and reaches DownloadEnd as e.Error.
		    DownloadSuccess = ServerConnectorMng.Download(address, port, username, password,
			 downloadListener, this, out DownloadErrorString);

			}


		/// <summary>
		/// This event handler deals with the results of the background operation.
		/// </summary>
		public void DownloadEnd(object sender, RunWorkerCompletedEventArgs e)
		{
		    // Runs on the UI thread after DownloadStart returns or throws. It hands status bar
		    // messages back and re-enables the connect and disconnect commands.
		    if (FrmDownloadRunning != null)
		    {
		        FrmDownloadRunning.TakeMessagesFromStatusBar = false;
		    }
		    cmdDisconnect.Enabled = InheritableBoolean.True;
			cmdConnect.Enabled = InheritableBoolean.True;
			DownloadIsRunning = false;
			// e.Error is set only when DownloadStart threw. A download that returned false without
			// throwing shows no message here.
			if (e.Error != null)
			{
				StatusBar_ShowText(Resources.msgDownloadFailed);
				MessageBox.Show(Resources.msgDownloadFailed, Resources.msgDownloadProject_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

			// The project's Downloaded flag decides whether the project is saved, not
			// DownloadSuccess. After saving, the measuring-point count is recorded as the last
			// downloaded count.
			if (mainPresenter.ActiveProjectContainer.Project.Downloaded )
			{
				projectVersionWasModified = false;
				mainPresenter.ActiveProjectContainer.SaveProject();
				LastMeasuringPointCount = mainPresenter.ActiveProjectContainer.Project.MeasuringPointList.Count;
			}

			// Progress is reset to zero before the bar closes, so the next download starts from an
			// empty bar.
			DownloadDialogOpen = false;
			ProgressBarValue = 0;
			ProgressBar_Close();

			UpdatePowerTagsDisplay(false);
			// Only when a panel command manager exists and runtime mode is on is online value
			// display stopped and started again, so it runs against the state left by the
			// download.
			if (pmc != null)
				if (pmc.runtimeModeStatus)
				{
					StopOnlineValueDisplay(false);
					StartOnlineValueDisplay();
				}
            SetOnlineIcons();
		}

		#endregion

		#region Events

		/// <summary>
		/// Keeps each show-panel command checked exactly while its panel is open. Closing or
		/// opening any other panel changes nothing.
		/// </summary>
		private void uiPanelManager_PanelClosedChanged(object sender, Janus.Windows.UI.Dock.PanelActionEventArgs e)
		{
			if (e.Panel == this.uipTrace)
				this.cmdShowTrace.IsChecked = !(e.Panel.Closed);

			if(e.Panel == this.uipLibrary)
				this.cmdShowLibrary.IsChecked = !(e.Panel.Closed);

			if(e.Panel == this.uipPropertie)
				this.cmdShowProperties.IsChecked = !(e.Panel.Closed);

		}
		#endregion

		#region UI Interface Connections

		public void UIPresenterBinding(string fileName )
		{
			// Binds a project to the workbench and can run again for a later project. For that
			// reason most containers are cleared and each handler is removed before it is added.
			// The window title becomes the file name, a dash and the title caption.
			this.Text = fileName + " - " + titleCaption; 

			System.Windows.Forms.Control propertyPanelControl = null;
			// PowerMonitor mode shows the main presenter's property grid. Any other mode takes the
			// control from the Pconf controller, which must then be set.
			if (WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.PowerMonitor)
			{
				propertyPanelControl = mainPresenter.GetPropertyGridView;
            }
			else
			{
				propertyPanelControl = WorkbenchSingleton.PconfController.GetPropertyPanelControl();
			}
			// Fill docking makes the control occupy the whole properties container.
			uipPropertieContainer.Controls.Add(propertyPanelControl);
			propertyPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;

			// Edt, CostCenter and Admin Panel
			Siemens.Automation.PMC.Client.Base.Gui.Presenter.EDTPanelPresenter edtPanelPresenter = 
				(Siemens.Automation.PMC.Client.Base.Gui.Presenter.EDTPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EdtPanel);

			uipProjectContainer.Controls.Clear();
			uipProjectContainer.Controls.Add(edtPanelPresenter.EdtView);

			// Removing before adding leaves exactly one subscription per handler however often
			// binding runs. Removing a handler that was never added does nothing.
			edtPanelPresenter.ButtonClickEvent -= new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);
			edtPanelPresenter.SelectorClickEvent -= new EDTPanelPresenter.SelectorClickEventHandler(edtPanelPresenter_SelectorClickEvent);
			edtPanelPresenter.ButtonClickEvent += new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);
			edtPanelPresenter.SelectorClickEvent += new EDTPanelPresenter.SelectorClickEventHandler(edtPanelPresenter_SelectorClickEvent);


			
			// The cost-center panel gets the same treatment: its view replaces the container
			// content, and both click handlers are subscribed once.
			CCPanelPresenter ccPanelPresenter = 
				(CCPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CCPanel);

			uipCCContainer.Controls.Clear();
			uipCCContainer.Controls.Add(ccPanelPresenter.CCView);

			ccPanelPresenter.ButtonClickEvent -= new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);
			ccPanelPresenter.SelectorClickEvent -= new CCPanelPresenter.SelectorClickEventHandler(ccPanelPresenter_SelectorClickEvent);
			ccPanelPresenter.ButtonClickEvent += new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);
			ccPanelPresenter.SelectorClickEvent += new CCPanelPresenter.SelectorClickEventHandler(ccPanelPresenter_SelectorClickEvent);

			// Reporting
			ReportingPanelPresenter reportingPanelPresenter = 
				(ReportingPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ReportingPanel);

			uipReportingContainer.Controls.Clear();
			uipReportingContainer.Controls.Add(reportingPanelPresenter.ReportingView);

			// Only the shared button handler is attached to the reporting panel.
			reportingPanelPresenter.ButtonClickEvent -= new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);
			reportingPanelPresenter.ButtonClickEvent += new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);


		        // The Pconf panel is bound only when a Pconf controller exists. Otherwise
		        // pconfPanelPresenter stays null, and the navigation step below checks for that.
		        BasePanelPresenter pconfPanelPresenter = null;
		        if (WorkbenchSingleton.PconfController != null)
		        {
		            pconfPanelPresenter = WorkbenchSingleton.PconfController.BasePanelPresenter;
		            uipPconfPanelContainer.Controls.Clear();
		            uipPconfPanelContainer.Controls.Add(pconfPanelPresenter.View);
		            pconfPanelPresenter.ButtonClickEvent -= panelPresenter_ButtonClickEvent;
		            pconfPanelPresenter.ButtonClickEvent += panelPresenter_ButtonClickEvent;
		        }

			// Library Panel
			LibPanelPresenter libPanelPresenter = 
				(LibPanelPresenter) mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.LibPanel);

			// The library view is hosted, but no click handler is attached to it here.
			uipLibraryContainer.Controls.Clear();
			uipLibraryContainer.Controls.Add(libPanelPresenter.LibView);


			// User (security) administration panel
			AdminPanelPresenter adminPanelPresenter = 
				(AdminPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.AdminPanel);
			uipUsersContainer.Controls.Clear();
			uipUsersContainer.Controls.Add(adminPanelPresenter.AdminView);
			// The user-administration panel subscribes the shared button handler once, like the
			// other panels.
			adminPanelPresenter.ButtonClickEvent -= new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);
			adminPanelPresenter.ButtonClickEvent += new BasePanelPresenter.ButtonClickEventHandler(panelPresenter_ButtonClickEvent);


			// Calling the handler directly first shows undo and redo as unavailable. The handler
			// then tracks the project's command manager for later changes.
			if (mainPresenter != null)
				if (mainPresenter.ActiveProjectContainer.Project != null)
				{
					cmdManager_UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(false, false));

					mainPresenter.ActiveProjectContainer.Project.CommandManager.UndoRedoStatusChanged -= new EventHandler<UndoRedoStatusChangedEventArgs>(cmdManager_UndoRedoStatusChanged);
					mainPresenter.ActiveProjectContainer.Project.CommandManager.UndoRedoStatusChanged += new EventHandler<UndoRedoStatusChangedEventArgs>(cmdManager_UndoRedoStatusChanged);
				}


			uipTraceContainer.Controls.Add(mainPresenter.GetBrokenRulesTraceView);
			


			// The panel command manager is created on the first binding and refreshed with the
			// main presenter on later ones.
			if (pmc == null)
				pmc = new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PanelCommandManager(mainPresenter);
			else
				pmc.Refresh(mainPresenter);

		    // PowerMonitor mode starts on the project panel with EDT navigation, and every other
		    // mode starts on the Pconf panel. The chosen value is then passed to each panel
		    // presenter, so they all agree on the active panel.
		    BasePanelPresenter.NavigationPanels navPan = BasePanelPresenter.NavigationPanels.EDT;
			if (WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.PowerMonitor)
			{
				this.uipNavigator.SelectedPanel = this.uipProject;
				navPan = BasePanelPresenter.NavigationPanels.EDT;
			}
			else
			{
				this.uipNavigator.SelectedPanel = this.uipPconfPanel;
				navPan = BasePanelPresenter.NavigationPanels.Pconf;
            }

			this.uipNavigator.SelectedPanel.Activate();
			edtPanelPresenter.SetNavigationPanel(navPan);
			adminPanelPresenter.SetNavigationPanel(navPan);
			libPanelPresenter.SetNavigationPanel(navPan);
			reportingPanelPresenter.SetNavigationPanel(navPan);
			ccPanelPresenter.SetNavigationPanel(navPan);

			if (pconfPanelPresenter != null)
			{
				pconfPanelPresenter.SetNavigationPanel(navPan);
			}

			// Powerconfig mode preselects the Pconf virtual button, which relies on the Pconf
			// presenter bound above. Other modes preselect the EDT view button.
			if (WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.Powerconfig)
			{
				pconfPanelPresenter.SelectButton("ButtonPconfVirtual");
			}
			else
            {
				edtPanelPresenter.SelectButton("cmdEDView");
			}

			if (mainPresenter != null)
			{
				// Calls the handler once directly to sync the view before subscribing. The handler
				// is removed before being added, so rebinding keeps one subscription.
				this.navigationManager_ViewChangedEvent(this, EventArgs.Empty);
				this.navigationManager.ViewChangedEvent -= new NavigationManager.ViewChangedEventHandler(navigationManager_ViewChangedEvent);
				this.navigationManager.ViewChangedEvent += new NavigationManager.ViewChangedEventHandler(navigationManager_ViewChangedEvent);
			}

			
		}

		#region Navigation

		/// <summary>
		/// Maps the navigator's selected panel back to its enum value. Only the five navigator
		/// panels are recognised, so Library, Trace, Property and Workspace are never returned. A
		/// null or unrecognised selection yields Unknown.
		/// </summary>
		public BasePanelPresenter.NavigationPanels GetSelectedNavigationPanel()
		{
			if ( this.uipNavigator.SelectedPanel == null)
				return BasePanelPresenter.NavigationPanels.Unknown;

			if( this.uipNavigator.SelectedPanel == this.uipProject)
				return BasePanelPresenter.NavigationPanels.EDT;

			if (this.uipNavigator.SelectedPanel == this.uipCC)
				return BasePanelPresenter.NavigationPanels.CC;

			if( this.uipNavigator.SelectedPanel == this.uipUsers)
				return BasePanelPresenter.NavigationPanels.Users;

			if( this.uipNavigator.SelectedPanel == this.uipReporting)
				return BasePanelPresenter.NavigationPanels.Reporting;

            if( this.uipNavigator.SelectedPanel == this.uipPconfPanel)
               return BasePanelPresenter.NavigationPanels.Pconf;

			return BasePanelPresenter.NavigationPanels.Unknown;
		}

		/// <summary>
		/// Brings the requested panel into view. Navigator panels are selected there, and a closed
		/// navigator is reopened by simulating the cmdShowProject command. Library, Trace and
		/// Properties are separate docking panels, reopened through their own show commands.
		/// Nothing happens without a main presenter and an active project container.
		/// </summary>
		public void SetSelectedNavigationPanel(BasePanelPresenter.NavigationPanels navigationPanel, bool activate)
		{
			if (this.mainPresenter == null)
				return;

			if (this.mainPresenter.ActiveProjectContainer == null)
				return;

			switch (navigationPanel)
			{
				case BasePanelPresenter.NavigationPanels.EDT:
					this.uipNavigator.SelectedPanel = this.uipProject;

					if ( this.uipNavigator.Closed)
						uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowProject")));

					if (activate)
						this.uipNavigator.SelectedPanel.Activate();
					break;

				case BasePanelPresenter.NavigationPanels.CC:
					this.uipNavigator.SelectedPanel = this.uipCC;

					if ( this.uipNavigator.Closed)
						uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowProject")));

					if (activate)
						this.uipNavigator.SelectedPanel.Activate();
					break;

				case BasePanelPresenter.NavigationPanels.Reporting:
					this.uipNavigator.SelectedPanel = this.uipReporting;

					if ( this.uipNavigator.Closed)
						uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowProject")));

					if (activate)
						this.uipNavigator.SelectedPanel.Activate();
					break;

				case BasePanelPresenter.NavigationPanels.Pconf:
					this.uipNavigator.SelectedPanel = this.uipPconfPanel;

					if ( this.uipNavigator.Closed)
					   uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowProject")));

				        if (activate)
				            this.uipNavigator.SelectedPanel.Activate();
				        break;

			    // Users is selected and the navigator reopened if needed, but the activate flag is
			    // ignored.
			    case BasePanelPresenter.NavigationPanels.Users:
					this.uipNavigator.SelectedPanel = this.uipUsers;
					if ( this.uipNavigator.Closed)
						uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowProject")));
					break;

				case BasePanelPresenter.NavigationPanels.Library:
					if ( this.uipLibrary.Closed)
						uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowLibrary")));

					if (activate)
						this.uipLibrary.Activate(); 
					break;
					
				case BasePanelPresenter.NavigationPanels.Trace:
					if ( this.uipTrace.Closed)
						uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowTrace")));

					if (activate)
						this.uipTrace.Activate(); 
					break;

				case BasePanelPresenter.NavigationPanels.Property:
					if ( this.uipPropertie.Closed)
						uiCommandManager_CommandClick(null, new CommandEventArgs(new UICommand("cmdShowProperties")));

					if (activate)
						this.uipPropertie.Activate();
 					break;

				// Workspace only activates the content panel; it is never reopened here.
				case BasePanelPresenter.NavigationPanels.Workspace:
					if (activate)
						this.uipContent.Activate(); 
					break;

				// Any other value, such as Unknown, shows a message box instead of navigating.
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}
		}

		#endregion

		// Workaround for marriage between Outlook Bar and Content Panel
		private void edtPanelPresenter_SelectorClickEvent(object sender, EventArgs e)
		{
			// The sender must be the EDT presenter. Selector uiRBMode1 shows the project grid, and
			// any other selection shows the message grid. The button handler also calls this for
			// cmdEDView and cmdHWView.
			EDTPanelPresenter panelPresenter = sender as EDTPanelPresenter;
			if (panelPresenter.SelectedSelector() == "uiRBMode1")
			{
				this.CurrentContentView = this.mainPresenter.GetProjectGridEXView as ContentViewControl;
			}
			else
			{
				this.CurrentContentView = this.mainPresenter.GetMessageGridView as ContentViewControl;
			}
		}

		private void ccPanelPresenter_SelectorClickEvent(object sender, EventArgs e)
		{
			// Either selector state shows the cost-center grid view.
			CCPanelPresenter panelPresenter = sender as CCPanelPresenter;
			if (panelPresenter.SelectedSelector() == "uiRBMode1")
			{
				this.CurrentContentView = this.mainPresenter.GetCostCenterGridView as ContentViewControl;
			}
			else
			{
				this.CurrentContentView = this.mainPresenter.GetCostCenterGridView as ContentViewControl;
			}
		}

		#endregion

		#region Timer
		/// <summary>
		/// Handles each tick of the online-mode check timer. Server checks run only on every third
		/// tick: the counter goes 1, 2, then 3 exceeds 2, resets to 0 and the checks run. The timer
		/// is stopped during the checks, so no further ticks arrive while they run, including any
		/// message box they show.
		/// </summary>
		private void TimerEventProcessor(Object myObject,
			EventArgs myEventArgs)
		{
			bool serveralive = true;
			bool connected = true;

			TimerCounter++;
			if (TimerCounter > 2)
			{
				TimerCounter = 0;
				onlinemodeCheckTimer.Stop();
				serveralive = ServerConnectorMng.IsOnlineServerAlive;

				connected = ServerConnectorMng.IsOnlineServerConnected;
				// The condition reduces to the server not being alive, whatever the connection
				// state. In that case the download flags are cleared, the client disconnects,
				// runtime display is switched off and the check timer is stopped.
				if (connected && (!serveralive) || (!connected) && (!serveralive))
				{
					// Force the termination
					DownloadIsRunning = false;
					DownloadDialogOpen = false;
					DisconnectFromServer(false, true);
					OnlineDisplayStarted = false;
					cmdRuntime.Checked = InheritableBoolean.False;
					DisableCommands(false);
					StopOnlineCheckTimer();
                    SetOnlineIcons();
					StatusBar_Connection_Go_offline();
				}

				if (serveralive) // Server is running
				{
					// With the server alive, active runtime value display is stopped while a
					// download runs or while the server state is INITIALIZED or Offline. The user
					// is then warned, with the project file name in the message.
					if (DownloadIsRunning || (Siemens.Automation.PMC.Base.Datatypes.Enums.ServerStateEnum.INITIALIZED == ServerConnectorMng.ServerState) || (Siemens.Automation.PMC.Base.Datatypes.Enums.ServerStateEnum.Offline == ServerConnectorMng.ServerState))
					{
						if (OnlineDisplayStarted) // Runtime mode is running
						{
							StopOnlineValueDisplay(true);
							OnlineDisplayStarted = false;
							cmdRuntime.Checked = InheritableBoolean.False;
							DisableCommands(false);
                            SetOnlineIcons();
							MessageBox.Show(String.Format(Resources.msgMustStopRTValues, this.fileNameWOSuffix), this.titleCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}

				// While the server is alive and connected, NagDialogCounter counts checks. The
				// power-tags display refreshes when the counter times the timer interval equals
				// NagDialogTime. For example, an interval of 1000 and a NagDialogTime of 5000
				// refresh on every fifth check, and then the count starts over.
				if (serveralive)
					if (connected)
					{
						// NAG DIALOG
						this.NagDialogCounter++;
						if (NagDialogTime == (this.NagDialogCounter * onlinemodeCheckTimer.Interval))
						{
							this.NagDialogCounter = 0;
							UpdatePowerTagsDisplay(true);
						}
					}

				// The timer is restarted only if the field still holds it.
				if (onlinemodeCheckTimer != null)
					onlinemodeCheckTimer.Start();
			}
			// On every tick, including the ones that skip the checks, the modified flag mirrors
			// the project's changed-after-download state and the online icons are refreshed.
			projectVersionWasModified = mainPresenter.ActiveProjectContainer.Project.WasChangedAfterDownload;

            SetOnlineIcons();
		}

		#endregion

		#region mainPresenter

		/// <summary>
		/// Shared button handler for all navigation panel presenters. It identifies the sender by
		/// type, selects the matching navigator panel and sets CurrentContentView from the selected
		/// button name. The result is then reported to the library panel and the navigation
		/// manager.
		/// </summary>
		private void panelPresenter_ButtonClickEvent(object sender, EventArgs e)
		{
			if (this.mainPresenter == null)
				return;

			BasePanelPresenter.NavigationPanels navigationPanel = BasePanelPresenter.NavigationPanels.Unknown;

			EDTPanelPresenter edtPanelPresenter = null;
			AdminPanelPresenter adminPanelPresenter = null;
			LibPanelPresenter libPanelPresenter = null;
			ReportingPanelPresenter reportingPanelPresenter = null;
			CCPanelPresenter ccPanelPresenter = null;
		    BasePanelPresenter pconfPanelPresenter = null;

			edtPanelPresenter = (Siemens.Automation.PMC.Client.Base.Gui.Presenter.EDTPanelPresenter)this.mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EdtPanel);
			adminPanelPresenter = (Siemens.Automation.PMC.Client.Base.Gui.Presenter.AdminPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.AdminPanel);
			libPanelPresenter = (Siemens.Automation.PMC.Client.Base.Gui.Presenter.LibPanelPresenter)this.mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.LibPanel);
			reportingPanelPresenter = (ReportingPanelPresenter)this.mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ReportingPanel);
			ccPanelPresenter = (CCPanelPresenter)this.mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CCPanel);
			if (WorkbenchSingleton.PconfController != null)
			{
				pconfPanelPresenter = WorkbenchSingleton.PconfController.BasePanelPresenter;
			}
			// If any of the five factory presenters is missing, the click is ignored. The Pconf
			// presenter is optional and not part of this check.
			if (edtPanelPresenter == null || adminPanelPresenter == null || libPanelPresenter == null || reportingPanelPresenter == null || ccPanelPresenter == null)
				return;

			string buttonName = null;

			if (sender is EDTPanelPresenter)
			{
				this.uipNavigator.SelectedPanel = this.uipProject;
				navigationPanel = BasePanelPresenter.NavigationPanels.EDT;
				buttonName = edtPanelPresenter.SelectedButton();

				switch (buttonName)
				{
					// Both view buttons defer to the selector handler, which chooses between the
					// project grid and the message grid.
					case "cmdEDView":
					case "cmdHWView":
						this.edtPanelPresenter_SelectorClickEvent(sender, e);

						break;

					case "cmdMediumsUnits":

						this.CurrentContentView = this.mainPresenter.GetUnitGridView as ContentViewControl;

						break;

					case "cmdColorSettings":

						this.CurrentContentView = this.mainPresenter.GetMsgCategoryGridView as ContentViewControl;

						break;

					default:
						MessageBox.Show("The function or method is not implemented yet!");
						break;
				}
			}
			else if (sender is AdminPanelPresenter)
			{
				this.uipNavigator.SelectedPanel = this.uipUsers;
				navigationPanel = BasePanelPresenter.NavigationPanels.Users;
				buttonName = adminPanelPresenter.SelectedButton();

				switch (buttonName)
				{
					// User management needs a live server connection, and archives also need an
					// archive configuration manager. Without them, the property pad is emptied and
					// no content view is shown.
					case "cmdUsers":
						if (ServerConnectorMng.IsOnlineServerConnected)
						{
							this.CurrentContentView = this.mainPresenter.GetUserManagementGridView as ContentViewControl;
						}
						else
						{
							PropertyPadPresenter propertyPadPresenter = (PropertyPadPresenter)ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Property);
							propertyPadPresenter.SetDisplayObjects = null;
							CurrentContentView = null;
						}

						break;

					case "cmdArchives":
						if (ServerConnectorMng.IsOnlineServerConnected && ServerConnectorMng.ArchiveConfigManager != null)
						{
							this.CurrentContentView = this.mainPresenter.GetArchiveGridView as ContentViewControl;
						}
						else
						{
							PropertyPadPresenter propertyPadPresenter = (PropertyPadPresenter)ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Property);
							propertyPadPresenter.SetDisplayObjects = null;
							CurrentContentView = null;
						}
						break;

					default:
						break;
				}
			}
			else if (sender is LibPanelPresenter)
			{
				// A library-panel click only logs an error. navigationPanel stays Unknown, and
				// buttonName stays null for the steps below.
				logger.Error("Error in methode panelPresenter_ButtonClickEvent");
			}
			else if (sender is ReportingPanelPresenter)
			{
				this.uipNavigator.SelectedPanel = this.uipReporting;
				navigationPanel = BasePanelPresenter.NavigationPanels.Reporting;
				buttonName = reportingPanelPresenter.SelectedButton();

				// Only ButtonReportingVirtual has a view. Any other button shows the
				// not-implemented message.
				if (buttonName == "ButtonReportingVirtual")
				{
					this.CurrentContentView = this.mainPresenter.GetReportGridEXView as ContentViewControl;
				}
				else
				{
					MessageBox.Show("The function or method is not implemented yet!");
				}
			}
			else if (sender is CCPanelPresenter)
			{
				this.uipNavigator.SelectedPanel = this.uipCC;
				navigationPanel = BasePanelPresenter.NavigationPanels.CC;
				buttonName = ccPanelPresenter.SelectedButton();

				switch (buttonName)
				{
					case "cmdTariffView":
						this.CurrentContentView = this.mainPresenter.GetTariffGridView as ContentViewControl;

						break;

					case "cmdCCView":
						this.CurrentContentView = this.mainPresenter.GetCostCenterGridView as ContentViewControl;

						break;

					default:
						MessageBox.Show("The function or method is not implemented yet!");
						break;
				}
			}
            else if (Object.ReferenceEquals(sender, pconfPanelPresenter))
		    {
		        // The Pconf presenter is typed only as BasePanelPresenter, so it is matched by
		        // reference after the typed cases. The Pconf controller maps its button name to a
		        // content view.
		        this.uipNavigator.SelectedPanel = this.uipPconfPanel;
		        navigationPanel = BasePanelPresenter.NavigationPanels.Pconf;

		        buttonName = pconfPanelPresenter.SelectedButton();


                ContentViewControl contentViewControl = WorkbenchSingleton.PconfController.GetCurrentContentViewControl(buttonName);
		        this.CurrentContentView = contentViewControl;
            }
			else
			{
				MessageBox.Show("The function or method is not implemented yet!");
			}

			// set the menu item's state for the active view  on visible
			BasePanelPresenter basePresenter = sender as BasePanelPresenter;
			// The sender is cast to the base presenter to reach its tree presenter and view. The
			// library panel receives the button name, the panel and the tree presenter, which may
			// be null, to update its selection. The navigation manager is then told which view is
			// active.
			TreePresenter treePresenter = null;
			if (basePresenter.TreePresenter != null)
			{
				treePresenter = basePresenter.TreePresenter as TreePresenter;
			}

			libPanelPresenter.SetNavigationSelection(buttonName, navigationPanel, treePresenter);
			this.navigationManager.ViewChanged(basePresenter.View);
		}

		#endregion
	}
}
