/*
 * Drives the library side panel. It owns a LibView with a row of library buttons and keeps one
 * library tree presenter per button in the inherited presenterDict. SetNavigationSelection takes
 * the panel and command chosen in navigation and rewrites the visible and enabled flag of every
 * button. It then swaps in the standard-library presenter that matches that selection, pushes the
 * flags to the view, selects a button and checks library nodes against the current navigation
 * tree. Refresh rebinds each library presenter to a new project's trees between unregistering and
 * re-registering events, and command clicks from the view either switch buttons or create a folder
 * in the custom library.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

// ReSharper disable once CheckNamespace
namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
	using Siemens.Automation.PMC.Base.Datatypes.Enums;
	using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;

	internal class LibPanelPresenter : BasePanelPresenter
	{
		#region InnerDefinitions

		/// <summary>
		/// Keys of the library buttons. Each one is used as a command key in the view and as a key
		/// in presenterDict, visibleButtonDict and enabledButtonDict. The standard button has no
		/// fixed presenter; the SetDictionariesFor methods store one from the standard library
		/// container for each navigation selection.
		/// </summary>
		public const string ButtonLibraryStandard = "cmdLibView";
		public const string ButtonLibraryCustom = "cmdCustLibView";
		public const string ButtonLibraryPT = "cmdEDView";
		public const string ButtonLibraryHW = "cmdHWView";
		public const string ButtonLibraryCC = "cmdCCView";
		public const string ButtonLibraryMediumsAndUnits = "cmdButtonMediumsAndUnitsView";
		public const string ButtonLibraryTariffs = "cmdTariffs";

		/// <summary>
		/// Command key of the new-folder menu entry. CheckMenuCommands enables or disables it for
		/// the custom library, and view_CommandClick runs it on the custom library presenter.
		/// </summary>
		public const string MenuCmdNewFolder = "cmdFolderNew";

		#endregion

		#region Members

		protected LibView libView;
		/// <summary>
		/// Navigation state saved by SetNavigationSelection; the tree presenter supplies the model
		/// that CheckPossibleNodes passes to the library presenters and may be null.
		/// </summary>
		protected string currentNavigationSelection;
		protected TreePresenter currentNavigationTreePresenter;

		/// <summary>
		/// One presenter per library tree, created in the constructor and rebound in Refresh;
		/// customLibPresenter stays null when the client runs in Powerconfig mode, so its
		/// presenterDict entry is null too.
		/// </summary>
		private LibPresenter edtLibPresenter;
		private LibPresenter hwLibPresenter;
		private LibPresenter tariffLibPresenter;
		private LibPresenter customLibPresenter;
		private LibPresenter costCenterLibPresenter;
		private LibPresenter mediumsAndUnitsLibPresenter;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LibPanelPresenter"/> class.
		/// </summary>
		public LibPanelPresenter(ProjectContainer activeProjectContainer) : base (activeProjectContainer)
		{
			libView = new LibView();
			// view is the base-class field; assigning the same LibView to it lets the base
			// presenter work on this view.
			view = libView;
			libView.Dock = DockStyle.Fill;

			edtLibPresenter = new LibPresenter(activeProjectContainer, activeProjectContainer.Project.EDTTree,true);
			hwLibPresenter = new LibPresenter(activeProjectContainer, activeProjectContainer.Project.HWTree, true);
			tariffLibPresenter = new LibPresenter(activeProjectContainer, activeProjectContainer.Project.TariffTree, true);

			if(WorkbenchSingleton.ClientMode != WorkbenchSingleton.ClientModeEnum.Powerconfig)
			{
				customLibPresenter = new CustomLibraryPresenter(activeProjectContainer, true);
			}

			costCenterLibPresenter = new LibPresenter(activeProjectContainer, activeProjectContainer.Project.CostcenterTree, true);
			mediumsAndUnitsLibPresenter = new LibPresenter(activeProjectContainer, activeProjectContainer.Project.MediumTree, true);

			// Each tree view gets a distinct name and its pad name is suffixed with it, e.g. a pad
			// named P becomes P(ProjectLib), so the pad names differ per library.
			edtLibPresenter.TreePadView.TreeView.Name = "ProjectLib";
			edtLibPresenter.TreePadView.Name =
				edtLibPresenter.TreePadView.Name + "(" + edtLibPresenter.TreePadView.TreeView.Name + ")";
			hwLibPresenter.TreePadView.TreeView.Name = "HardwareLib";
			hwLibPresenter.TreePadView.Name =
				hwLibPresenter.TreePadView.Name + "(" + hwLibPresenter.TreePadView.TreeView.Name + ")";
			costCenterLibPresenter.TreePadView.TreeView.Name = "CostCenterLib";
			costCenterLibPresenter.TreePadView.Name =
				costCenterLibPresenter.TreePadView.Name + "(" + costCenterLibPresenter.TreePadView.TreeView.Name + ")";
			mediumsAndUnitsLibPresenter.TreePadView.TreeView.Name = "MediumsAndUnitsLib";
			mediumsAndUnitsLibPresenter.TreePadView.Name =
				mediumsAndUnitsLibPresenter.TreePadView.Name + "(" + mediumsAndUnitsLibPresenter.TreePadView.TreeView.Name + ")";
			tariffLibPresenter.TreePadView.TreeView.Name = "TariffLib";
			tariffLibPresenter.TreePadView.Name =
				tariffLibPresenter.TreePadView.Name + "(" + tariffLibPresenter.TreePadView.TreeView.Name + ")";

			// The standard key starts with a null presenter that the SetDictionariesFor methods
			// fill later. Adding all seven keys here fixes the key set that every later loop over
			// presenterDict.Keys and every flag-dictionary indexer write depends on.
			presenterDict.Add(ButtonLibraryStandard, null);
			presenterDict.Add(ButtonLibraryCustom, customLibPresenter);
			presenterDict.Add(ButtonLibraryPT, edtLibPresenter);
			presenterDict.Add(ButtonLibraryHW, hwLibPresenter);
			presenterDict.Add(ButtonLibraryCC, costCenterLibPresenter);
			presenterDict.Add(ButtonLibraryMediumsAndUnits, mediumsAndUnitsLibPresenter);
			presenterDict.Add(ButtonLibraryTariffs, tariffLibPresenter);

			foreach (string key in presenterDict.Keys)
			{
				// Every button starts hidden and disabled, and both flag dictionaries get an entry
				// per key so later indexer reads never miss a key.
				visibleButtonDict.Add(key, false);
				enabledButtonDict.Add(key, false);
				libView.ShowButton(key, false);
				libView.EnableButton(key, false);
			}

			// No library is shown until a navigation selection arrives.
			SetView(null);
			CheckMenuCommands();

			RegisterAll();
		}

		#endregion

		#region Properties

		public LibView LibView
		{
			get { return libView; }
		}

		#endregion
		
		#region Methods
		/// <summary>
		/// Removing the handler before adding it keeps the view from holding two subscriptions when
		/// RegisterAll(true) runs more than once; with register false the handler is only removed.
		/// </summary>
		public override void RegisterAll(bool register)
		{
			base.RegisterAll(register);

			if (libView != null)
			{
				libView.CommandManager_CommandClickEvent -= view_CommandClick;
				if (register) libView.CommandManager_CommandClickEvent += view_CommandClick;
			}
		}

		public override void Release ()
		{
			base.Release();

			if (presenterDict != null)
			{
				// Clearing presenterDict drops the button-to-presenter links; the flag
				// dictionaries keep their entries.
				presenterDict.Clear();
			}
		}

		public override void Refresh (ProjectContainer projectContainer)
		{
			// Events are unregistered while the presenters switch trees. With no project loaded
			// the library presenters keep their old trees, but the panel still re-registers and
			// ends with no library shown.
			UnregisterAll();

			this.activeProjectContainer = projectContainer;

			if (activeProjectContainer.Project != null)
			{
				base.Refresh (projectContainer);

				edtLibPresenter.Refresh(activeProjectContainer, activeProjectContainer.Project.EDTTree);
				hwLibPresenter.Refresh(activeProjectContainer, activeProjectContainer.Project.HWTree);
				tariffLibPresenter.Refresh(activeProjectContainer, activeProjectContainer.Project.TariffTree);
				if(WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.Powercontrol) //Does not exist in Powerconfig
				{
					// The custom library is rebound from the factory's custom hardware tree, not
					// from the project, and only in Powercontrol mode.
					customLibPresenter.Refresh(activeProjectContainer, activeProjectContainer.Factory.CustomObjectLibrary.CustomHardwareTree);
				}
				costCenterLibPresenter.Refresh(activeProjectContainer, activeProjectContainer.Project.CostcenterTree);
				mediumsAndUnitsLibPresenter.Refresh(activeProjectContainer, activeProjectContainer.Project.MediumTree);
			}

			RegisterAll();
			SetView (null);
			CheckMenuCommands ();
		}

		/// <summary>
		/// Sets the visible button's
		/// </summary>
		/// <param name="navigationSelection">Type of visibility</param>
		public void SetNavigationSelection (string navigationSelection, NavigationPanels navigationPanel, TreePresenter navigationTreePresenter)
		{
			// The switch below reads the inherited currentNavigationPanel, not the navigationPanel
			// argument.
			SetNavigationPanel(navigationPanel);
			currentNavigationSelection = navigationSelection;
			currentNavigationTreePresenter = navigationTreePresenter;

			switch (currentNavigationPanel)
			{
				case NavigationPanels.EDT:
					SetDictionariesForEdt(currentNavigationSelection);
					break;

				case NavigationPanels.Reporting:
					SetDictionariesForReporting(currentNavigationSelection);
					break;

				case NavigationPanels.Pconf:
					SetDictionariesForPconf(currentNavigationSelection);
					break;

				case NavigationPanels.CC:
					SetDictionariesForCC(currentNavigationSelection);
					break;
				case NavigationPanels.Users:
					SetDictionariesForUsers(currentNavigationSelection);
					// Under cmdArchives the standard button is visible but disabled, so the panel
					// shows no view and skips button selection and node checks.
					if(currentNavigationSelection == "cmdArchives")
					{
						SetView(null);
						return;
					}
					break;

				default:
					// Panels without library buttons hide and disable all of them and show no
					// view; the method returns before button selection and node checks.
					foreach (string key in presenterDict.Keys)
					{
						visibleButtonDict[key] = false;
						enabledButtonDict[key] = false;
						libView.ShowButton(key, false);
						libView.EnableButton(key, false);
					}

					SetView(null);
					return;
			}

			// A previous selection is kept while its button is still enabled; otherwise
			// SelectFirstButton runs. Example: with the custom button selected, choosing
			// cmdMediumsUnits in EDT disables it, so the first button gets selected.
			if (SelectedButton() == null || IsButtonEnabled(SelectedButton()) == false) 
			{
				SelectFirstButton();
			}
			else 
			{
				// Selecting again even when the button is unchanged goes through SelectButton with
				// the presenter now stored for that key.
				SelectButton(SelectedButton());
			}

			//Check tree nodes
			foreach (string key in presenterDict.Keys)
			{
				// Each key is checked; CheckPossibleNodes itself skips hidden buttons and entries
				// that are not LibPresenters.
				CheckPossibleNodes(key);
			}
		}

		protected override void treeView_AfterSelect (object sender, TreeViewEventArgs e)
		{
			//Sondercode für Custom Library, no treeview here...
			if (currentSelectedButton == ButtonLibraryCustom)
			{
				base.treeView_AfterSelect (this, e);
			}
			else
			{
				CheckMenuCommands();
			}
		}

		/// <summary>
		/// Unlike the other SetDictionariesFor methods, only the visible flags are cleared first;
		/// buttons not named in the chosen case keep their old enabled flag but end up hidden.
		/// Example: for ButtonLibraryHW the PT button is shown and enabled while HW itself is
		/// hidden; for ButtonLibraryPT the reverse holds, and Custom is shown but disabled.
		/// </summary>
		private void SetDictionariesForEdt (string navigationSelection)
		{
			StandardLibraryPresenterContainer stdPresenterContainer = activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ObjectLibrary) as StandardLibraryPresenterContainer;

			foreach (string key in presenterDict.Keys)
			{
				visibleButtonDict[key] = false;
			}

			switch (navigationSelection)
			{
				case ButtonLibraryPT:
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;
					visibleButtonDict[ButtonLibraryHW] = true;
					visibleButtonDict[ButtonLibraryMediumsAndUnits] = true;
					visibleButtonDict[ButtonLibraryCC] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;
					enabledButtonDict[ButtonLibraryHW] = true;
					enabledButtonDict[ButtonLibraryMediumsAndUnits] = true;
					enabledButtonDict[ButtonLibraryCC] = true;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.ProjectPresenter;
					break;

				case ButtonLibraryHW:
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;
					visibleButtonDict[ButtonLibraryPT] = true;
					visibleButtonDict[ButtonLibraryMediumsAndUnits] = true;
					visibleButtonDict[ButtonLibraryCC] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = true;
					enabledButtonDict[ButtonLibraryPT] = true;
					enabledButtonDict[ButtonLibraryMediumsAndUnits] = true;
					enabledButtonDict[ButtonLibraryCC] = true;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.HardWarePresenter;
					break;

				case "cmdMediumsUnits":
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.MediumsAndUnitsPresenter;
					break;

				case "cmdColorSettings":
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.MsgCategoryPresenter;
					break;
				default:
					// An unknown selection shows a message and leaves every button hidden; the
					// flags are still pushed to the view below.
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}

			// Both flag dictionaries are pushed to the view for every key, so buttons not named in
			// the chosen case become hidden.
			foreach (string key in presenterDict.Keys)
			{
				libView.ShowButton(key, visibleButtonDict[key]);
				libView.EnableButton(key, enabledButtonDict[key]);
			}
		}

		/// <summary>
		/// Nothing happens for a hidden button or for an entry that is null or not a LibPresenter,
		/// such as the custom key in Powerconfig mode. A null navigation tree presenter is passed
		/// on as a null tree model.
		/// </summary>
		private void CheckPossibleNodes (string name)
		{
			if (!visibleButtonDict[name])
			{
				return;
			}

			LibPresenter libPresenter = presenterDict[name] as LibPresenter;
			if (libPresenter == null)
			{
				return;
			}

			if (currentNavigationTreePresenter != null)
			{
				libPresenter.CheckPossibleNodes(currentNavigationTreePresenter.TreeModel);
			}
			else
			{
				libPresenter.CheckPossibleNodes(null);
			}
		}

		/// <summary>
		/// Both selections show the standard and custom buttons with custom disabled; cmdArchives
		/// also leaves the standard button disabled, while it still stores the archive presenter
		/// for that key.
		/// </summary>
		private void SetDictionariesForUsers (string navigationSelection)
		{
			StandardLibraryPresenterContainer stdPresenterContainer = activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ObjectLibrary) as StandardLibraryPresenterContainer;

			foreach (string key in presenterDict.Keys)
			{
				visibleButtonDict[key] = false;
				enabledButtonDict[key] = false;
			}

			switch (navigationSelection)
			{
				case "cmdUsers":
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.UserPresenter;
					break;

				case "cmdArchives":
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;

					enabledButtonDict[ButtonLibraryStandard] = false;
					enabledButtonDict[ButtonLibraryCustom] = false;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.ArchivePresenter;
					break;

				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}

			foreach (string key in presenterDict.Keys)
			{
				libView.ShowButton(key, visibleButtonDict[key]);
				libView.EnableButton(key, enabledButtonDict[key]);
			}
		}

		/// <summary>
		/// The cost-center selection also shows the PT and tariff library buttons, both enabled;
		/// the tariff view shows only the standard button and a disabled custom button.
		/// </summary>
		private void SetDictionariesForCC (string navigationSelection)
		{
			StandardLibraryPresenterContainer stdPresenterContainer = activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ObjectLibrary) as StandardLibraryPresenterContainer;

			foreach (string key in presenterDict.Keys)
			{
				visibleButtonDict[key] = false;
				enabledButtonDict[key] = false;
			}

			switch (navigationSelection)
			{
				case "cmdTariffView":
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.TariffPresenter;
					break;

				case ButtonLibraryCC:
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;

					visibleButtonDict[ButtonLibraryPT] = true;
					enabledButtonDict[ButtonLibraryPT] = true;
					visibleButtonDict[ButtonLibraryTariffs] = true;
					enabledButtonDict[ButtonLibraryTariffs] = true;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.CCPresenter;
					break;

				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}

			foreach (string key in presenterDict.Keys)
			{
				libView.ShowButton(key, visibleButtonDict[key]);
				libView.EnableButton(key, enabledButtonDict[key]);
			}
		}

		private void SetDictionariesForReporting (string navigationSelection)
		{
			StandardLibraryPresenterContainer stdPresenterContainer = activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ObjectLibrary) as StandardLibraryPresenterContainer;

			foreach (string key in presenterDict.Keys)
			{
				visibleButtonDict[key] = false;
				enabledButtonDict[key] = false;
			}

			switch (navigationSelection)
			{
				// ButtonReportingVirtual is the only selection handled here; it puts the reporting
				// presenter behind the standard button.
				case "ButtonReportingVirtual":
					visibleButtonDict[ButtonLibraryStandard] = true;
					visibleButtonDict[ButtonLibraryCustom] = true;

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.ReportingPresenter;
					break;

				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}

			foreach (string key in presenterDict.Keys)
			{
				libView.ShowButton(key, visibleButtonDict[key]);
				libView.EnableButton(key, enabledButtonDict[key]);
			}
		}

		private void SetDictionariesForPconf (string navigationSelection)
		{
			StandardLibraryPresenterContainer stdPresenterContainer = activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ObjectLibrary) as StandardLibraryPresenterContainer;

			foreach (string key in presenterDict.Keys)
			{
				visibleButtonDict[key] = false;
				enabledButtonDict[key] = false;
			}

			switch (navigationSelection)
			{
				case "ButtonPconfVirtual":
					visibleButtonDict[ButtonLibraryStandard] = true;
					// The custom button appears only when the client mode is Powercontrol; it is
					// disabled either way.
					visibleButtonDict[ButtonLibraryCustom] = (WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.Powercontrol);

					enabledButtonDict[ButtonLibraryStandard] = true;
					enabledButtonDict[ButtonLibraryCustom] = false;

					presenterDict[ButtonLibraryStandard] = stdPresenterContainer.PconfPresenter;
					break;
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}

			foreach (string key in presenterDict.Keys)
			{
				libView.ShowButton(key, visibleButtonDict[key]);
				libView.EnableButton(key, enabledButtonDict[key]);
			}
		}

		protected override void ViewEnableUICommands (string key, bool enable)
		{
			libView.EnableUICommands (key, enable);
		}

		protected override void ViewSelectButton (string key)
		{
			// The view marks the button first, then the base class handles the selection.
			libView.SelectButton (key);
			base.ViewSelectButton (key);
		}

		protected override void ViewRemoveView (Control control)
		{
			libView.RemoveView (control);
		}

		protected override void ViewAddView (Control control)
		{
			libView.AddView (control);
		}

		protected override void view_CommandClick (object sender, CommandEventArgs e)
		{
			// Clicks are ignored with no project loaded or when IsCommandClickValid rejects them.
			// Every click that passes both checks, including an unknown key after its message box,
			// also reaches the base handler at the end.
			if (activeProjectContainer.Project == null)
			{
				return;
			}

			if(!IsCommandClickValid(e))
			{
				return;
			}

			switch (e.Command.Key)
			{
				case ButtonLibraryStandard:
				case ButtonLibraryCustom:
				case ButtonLibraryPT:
				case ButtonLibraryHW:
				case ButtonLibraryMediumsAndUnits:
				case ButtonLibraryTariffs:
				case ButtonLibraryCC:
					// Library buttons switch the shown library through SelectButton with false as
					// its second argument.
					SelectButton(e.Command.Key, false);
					break;
				case MenuCmdNewFolder:
					using (new ShowWaitCursor())
					{
						// This assumes the custom entry holds a CustomLibraryPresenter; the
						// constructor creates one only outside Powerconfig mode.
						CustomLibraryPresenter cutomLibPresenter = presenterDict[LibPanelPresenter.ButtonLibraryCustom] as CustomLibraryPresenter;
						cutomLibPresenter.ExecuteConextMenuNewFolder();
					}
					break;
				// Clipboard, ordering and expand commands do nothing here beyond the base handler
				// call.
				case MenuCmdCopy:
					break;
				case MenuCmdCut:
					break;
				case MenuCmdPaste:
					break;
				case MenuCmdDelete:
					break;
				case MenuCmdUp:
					break;
				case MenuCmdDown:
					break;
				case MenuCmdExpandAll:
					break;
				case MenuCmdCollapsAll:
					break;
				default:
					MessageBox.Show("The function or method is not implemented yet!");
					break;
			}

			base.view_CommandClick (sender, e);
		}
		protected override void SetMenu(string name)
		{
			// The custom library tab gets its own tab setting in the view; every other button uses
			// the default one.
			switch (name)
			{
				case ButtonLibraryCustom:
					LibView.CurrentTabView = LibView.eLibViewCurrentTab.CustomLib;
					break;
				default:
					LibView.CurrentTabView = LibView.eLibViewCurrentTab.Default;
					break;
			}
		}

		public override void CheckMenuCommands ()
		{
			// Without panel focus nothing is checked, not even the base commands. While online
			// values are displayed, new folder is disabled and the custom-library check is
			// skipped.
			if(!HasPanelFocus()) { return; }

			if (mainForm.DisplayOnlineValues == true)
			{
				ViewEnableUICommands(MenuCmdNewFolder, false);
				base.CheckMenuCommands ();
				return;
			}

			switch (currentSelectedButton)
			{
				case ButtonLibraryCustom:
					if (currentTreePresenter != null)
					{
						// The project Guid comes from NewFolderBaseNodeOfStdLib and stays
						// Guid.Empty when that node or its project is null. New folder is enabled
						// when the presenter's DoCommand accepts adding a standard-library folder
						// under the base node of the selected tree node.
						Guid projectGuid = Guid.Empty;
						if (((CustomLibraryPresenter)currentTreePresenter).NewFolderBaseNodeOfStdLib != null && ((CustomLibraryPresenter)currentTreePresenter).NewFolderBaseNodeOfStdLib.Data.Project != null)
							projectGuid = ((CustomLibraryPresenter)currentTreePresenter).NewFolderBaseNodeOfStdLib.Data.Project.Guid;
						if (currentTreePresenter.DoCommand(((CustomLibraryPresenter)currentTreePresenter).NewFolderBaseNodeOfStdLib, ProjectTypeEnum.StandartLibraryProject, TreeTypeEnum.StandardObjektLibrary, projectGuid, activeProjectContainer.Factory.StandardObjectLibrary.HWTree, false,
						                                   currentTreePresenter.GetBaseNodeOfTreeNode(currentTreePresenter.SelectedNode), currentTreePresenter.TreeModel, TreeModelCommandEnum.TreeModelCommandAdd, true))
						{
							ViewEnableUICommands(MenuCmdNewFolder, true);
						}
						else
						{
							ViewEnableUICommands (MenuCmdNewFolder, false);
						}
					}

					break;
			}

			// The base check runs at the end of both the online-values branch and this path.
			base.CheckMenuCommands ();
		}
		#endregion
	}
}
