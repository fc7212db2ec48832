/*
 * Holds one process-wide workbench that owns the main form and tracks the active project
 * container. Instance creates it on first use, and the private constructor builds the MainForm and
 * hands it this object as its presenter. The static client mode decides which product type a
 * lazily created project container gets and which file extension is reported. Most view getters
 * ask the active container's presenter factory for a presenter of a given type, cast it and return
 * one of its views, so they need a container already in place.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using global::System.Runtime.InteropServices;

namespace Siemens.Automation.PMC.Client.Base
{
	public class WorkbenchSingleton
	{
		//Logger
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		//hold a instance of itself
		private	static volatile WorkbenchSingleton workbench = null;

		//hold a instance of the Main from workbench
		private MainForm workbenchView;

		// Indicates the client mode
		private static ClientModeEnum clientmode = ClientModeEnum.Powercontrol;

		// Setter and Getter for the client mode
		public static ClientModeEnum ClientMode
		{
			// The mode is static and starts as Powercontrol. It is read each time
			// ActiveProjectContainer has to create a container and by GetExtensionByProductType.
			// Changing it does not replace a container that already exists.
			set { clientmode = value; }
			get { return clientmode; }
		}

		/// <summary>
		/// Static and null until assigned. While it is null, GetPconfPanelView returns null.
		/// </summary>
		static BaseModulController pconfController = null;
		public static BaseModulController PconfController
		{
			set
			{
				pconfController = value;
			}
			get
			{
				return pconfController;
			}
		}

		/// <summary>
		/// Stays null until it is assigned or the ActiveProjectContainer getter creates one.
		/// </summary>
		private ProjectContainer activeProjectContainer = null;

		public MainForm WorkbenchView
		{
			get
			{
				return workbenchView;
			}
		}

		/// <summary>
		/// Returns the currently displayed projects on controls. If no projects are shown or givens this will return a new
		/// created project.
		/// </summary>
		public ProjectContainer ActiveProjectContainer
		{
			set
			{
				this.activeProjectContainer = value;
			}

			get
			{
				// A container that has already been set or created is returned unchanged.
				// Otherwise one is created once and cached in the field.
				if (null != activeProjectContainer) {
					return activeProjectContainer;
				}

				// check in which mode we are. At this place the display appears, so this is the first object have to be created
				switch (WorkbenchSingleton.ClientMode) {
					// Powerconfig is the only mode that gets an SPConfig project. Powercontrol,
					// PowerMonitor and FULL_CLIENT all fall through to SPControl.
					case ClientModeEnum.Powerconfig:
						ProjectContainer newProject = new ProjectContainer(ProductTypeEnum.SPConfig);
						this.activeProjectContainer = newProject;
						return newProject;
					
					case ClientModeEnum.Powercontrol:
					default:
						// The assignment expression yields the new container, so it is cached and
						// returned in one step.
						return this.activeProjectContainer = new ProjectContainer(ProductTypeEnum.SPControl);
				}
			}
		}

		/// <summary>
		/// Keyed by string. The setter replaces the whole dictionary, so earlier entries are
		/// dropped along with the old instance.
		/// </summary>
		private IDictionary<string, ProjectContainer> opendProjectContainers = new Dictionary<string, ProjectContainer>();
		public IDictionary<string, ProjectContainer> OpendProjectContainer
		{
			set
			{
				this.opendProjectContainers = value;
			}

			get
			{
				return this.opendProjectContainers;
			}
		}

		// Getter for several Views

		public UserControl GetHardwareView
		{
			get
			{
				// Reads the field rather than the ActiveProjectContainer property, so no container
				// is created here. ActiveProjectContainer must have been read or set first, or
				// this throws a NullReferenceException. The cast throws if the factory returns
				// another presenter type for Hardware. The getters below follow the same pattern.
				HWPresenter hardwarePresenter = (HWPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Hardware);
				return hardwarePresenter.TreePadView;
			}
		}

		public UserControl GetProjectView
		{
			get
			{
				EDTPresenter presenter = (EDTPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EDT);
				return presenter.TreePadView;
			}
		}

		public UserControl GetMediumsAndUnitsView
		{
			get
			{
				MediumsAndUnitsPresenter presenter = (MediumsAndUnitsPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.MediumsAndUnits);
				return presenter.TreePadView;
			}
		}

		public UserControl GetReportingView
		{
			get
			{
				ReportingPresenter presenter = (ReportingPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Reporting);
				return presenter.TreePadView;
			}
		}

		public UserControl GetProjectGridEXView
		{
			get
			{
				// Grid presenters expose a named grid view instead of TreePadView. The other grid
				// getters below do the same.
				Gui.GridEx.ProjectGridExPresenter presenter = (Gui.GridEx.ProjectGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ProjectGridEx);
				return presenter.ProjectGridView;
			}
		}

		public UserControl GetReportGridEXView
		{
			get
			{
				Gui.GridEx.ReportGridExPresenter presenter = (Gui.GridEx.ReportGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ReportGridEx);
				return presenter.ReportGridView;
			}
		}

		public UserControl GetCustomLibraryView
		{
			get
			{
				CustomLibraryPresenter presenter = (CustomLibraryPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CustomLibrary);
				return presenter.TreePadView;
			}
		}

		public UserControl GetStandardLibraryForProjectView
		{
			get
			{
				// This getter and GetStandardLibraryForHardwareView both request the ObjectLibrary
				// presenter. They differ only in which of its two views they return.
				StandardLibraryPresenterContainer container = (StandardLibraryPresenterContainer)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ObjectLibrary);
				return container.ProjectView;
			}
		}

		public UserControl GetStandardLibraryForHardwareView
		{
			get
			{
				StandardLibraryPresenterContainer container = (StandardLibraryPresenterContainer)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ObjectLibrary);
				return container.HardWareView;
			}
		}
		public BaseViewControl GetPropertyGridView
		{
			get
			{
				// Unlike the tree getters, the view comes from the getView() method and is typed
				// as BaseViewControl.
				PropertyPadPresenter presenter = (PropertyPadPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Property);
				return presenter.getView();
			}
		}

		public UserControl GetMessageGridView
		{
			get
			{
				Gui.GridEx.MessageGridExPresenter presenter = (Gui.GridEx.MessageGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.MessageGridEx);
				return presenter.MessageGridView;
			}
		}

		public UserControl GetTariffGridView
		{
			get
			{
				Gui.GridEx.TariffGridExPresenter presenter = (Gui.GridEx.TariffGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.TariffGridEx);
				return presenter.TariffGridView;
			}
		}

		public UserControl GetCostCenterGridView
		{
			get
			{
				Gui.GridEx.CostCenterGridExPresenter presenter = (Gui.GridEx.CostCenterGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CostCenterGridEx);
				return presenter.CostCenterGridView;
			}
		}

		public UserControl GetArchiveGridView
		{
			get
			{
				Gui.GridEx.ArchiveGridExPresenter presenter = (Gui.GridEx.ArchiveGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ArchiveGridEx);
				return presenter.ArchiveGridView;
			}
		}

		public UserControl GetUserManagementGridView
		{
			get
			{
				Gui.GridEx.UserManagementGridExPresenter presenter = (Gui.GridEx.UserManagementGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.UserManagementGridEx);
				return presenter.UserManagementGridView;
			}
		}

		public UserControl GetUnitGridView
		{
			get
			{
				Gui.GridEx.UnitGridExPresenter presenter = (Gui.GridEx.UnitGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.UnitGridEx);
				return presenter.UnitGridView;
			}
		}
		
		public UserControl GetMsgCategoryGridView
		{
			get
			{
				Gui.GridEx.MsgCategoryGridExPresenter presenter = (Gui.GridEx.MsgCategoryGridExPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.MsgCategoryEx);
				return presenter.MsgCategoryGridEXView;
			}
		}

		public BaseViewControl GetBrokenRulesTraceView
		{
			get
			{
				TracePresenter presenter = (TracePresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.TracePresenter);
				return presenter.TraceView;
			}
		}

		public BaseViewControl GetEdtPanelView
		{
			get
			{
				EDTPanelPresenter presenter = (EDTPanelPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EdtPanel);
				return presenter.EdtView;
			}
		}

		public BaseViewControl GetCCPanelView
		{
			get
			{
				CCPanelPresenter presenter = (CCPanelPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CCPanel);
				return presenter.CCView;
			}
		}

		public BaseViewControl GetLibPanelView
		{
			get
			{
				LibPanelPresenter presenter = (LibPanelPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.LibPanel);
				return presenter.LibView;
			}
		}

		public BaseViewControl GetReportPanelView
		{
			get
			{
				ReportingPanelPresenter presenter = (ReportingPanelPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ReportingPanel);
				return presenter.ReportingView;
			}
		}

		public BaseViewControl GetPconfPanelView
		{
			get
			{
				// This is the only view getter that does not use the project container. It goes
				// through the static controller, and the "as" cast yields null if the panel view
				// is not a BaseViewControl.
				if (PconfController != null) {
					return PconfController.BasePanelPresenter.View as BaseViewControl;
				}
				return null;
			}
		}

		public BaseViewControl GetAdminPanelView
		{
			get
			{
				AdminPanelPresenter presenter = (AdminPanelPresenter)activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.AdminPanel);
				return presenter.AdminView;
			}
		}

		public static WorkbenchSingleton Instance
		{
			get
			{
				//this is a useful step to get performance.
				if (workbench == null) {
					//lock stuff
					lock (typeof(WorkbenchSingleton)) {
						//second check to avoid that more than one thead creates a Workbench
						if (workbench == null) {
							// MainForm is built by the constructor, so the form is created on
							// whichever thread first reads Instance.
							workbench = new WorkbenchSingleton();
						}
					}
				}
				return workbench;
			}
		}

		/// <summary>
		/// Private, so Instance is the only way to get a workbench. The form gets a back-reference
		/// to this object through MainPresenter.
		/// </summary>
		private WorkbenchSingleton()
		{
			//create the workbench
			workbenchView = new MainForm();
			//pass itself to workbench to have access.
			workbenchView.MainPresenter = this;
		}

		/// <summary>
		/// Gets the extension that corresponds to the current ProductType
		/// </summary>
		/// <returns>"spl" or "sip"</returns>
		public static string GetExtensionByProductType()
		{
			// Only Powerconfig maps to "spl". Powercontrol and every other mode, including
			// PowerMonitor and FULL_CLIENT, map to "sip".
			switch (WorkbenchSingleton.ClientMode) {
				case ClientModeEnum.Powerconfig:
					return "spl";
				case ClientModeEnum.Powercontrol:
					return "sip";
				default:
					return "sip";
			}
		}

		/// <summary>
		/// This enum indicates the mode in which the platform is running.
		/// - Powercontrol
		/// - Powerconfig
		/// </summary>
		public enum ClientModeEnum
		{
			/// <summary>
			/// Declared without explicit values, so Powercontrol is 0 and the values follow in
			/// order up to FULL_CLIENT as 3. Reordering the members changes these numbers.
			/// </summary>
			Powercontrol,
			Powerconfig,
			PowerMonitor,
			FULL_CLIENT
		}
	}
}
