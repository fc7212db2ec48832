/*
 * Keeps one process-wide factory that builds the client's GUI presenters for the active project
 * and wires selection events between them. Instance hands out the shared object and swaps in the
 * caller's project container. LoadPresenters then creates each presenter on its first call, or
 * refreshes the stored one on later calls, passing the new container and the project tree that
 * presenter shows. All presenters live in one table keyed by PresenterType, which the get methods
 * read back. After loading, defaultInitialization detaches every handler through Close, then
 * re-attaches tree-panel selections to their grids and the selection of each of the nine grid
 * views to the property pad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base.Gui.GridEx;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Base.Datatypes;


namespace Siemens.Automation.PMC.Client.Base
{
    /// <summary>
    /// Instance is the only code that calls the private constructor, so one factory serves the
    /// whole process. Its presenter table outlives project switches: opening another project reuses
    /// the same presenter objects and refreshes them instead of building new ones.
    /// </summary>
    public class PresenterFactory
    {
        #region Singleton Initialisation

        /// <summary>
        /// the currently active project container
        /// </summary>
        private ProjectContainer activeProjectContainer;

        /// <summary>
        /// singleton of this instance
        /// </summary>
        private static volatile PresenterFactory presenterFactory;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="projectContainer"></param>
        private PresenterFactory(ProjectContainer projectContainer)
        {
            // Later Instance calls overwrite this field, so each LoadPresenters call works against
            // whichever container was passed most recently.
            this.activeProjectContainer = projectContainer;
        }


        /// <summary>
        /// returns the singleton instance and sets the active project container
        /// </summary>
        public static PresenterFactory Instance(ProjectContainer projectContainer)
        {
            // Double-checked creation. The outer test skips the lock once the instance exists. The
            // inner test stops a second construction when two threads both pass the outer test,
            // and the volatile field makes the stored reference visible to every thread. A thread
            // that loses that race returns the existing instance without applying its own
            // container.
            if (presenterFactory == null)
            {
                lock (typeof(PresenterFactory))
                {
                    if (presenterFactory == null)
                    {
                        // Only the very first call constructs the factory, and its container
                        // becomes the initial active one. The presenter table stays empty until
                        // LoadPresenters runs.
                        presenterFactory = new PresenterFactory(projectContainer);
                    }
                }
            }
            else
                presenterFactory.activeProjectContainer = projectContainer;

            // Every call returns the same object. On calls after the first, the else branch above
            // has replaced the active container, but no presenter sees the new container until
            // LoadPresenters is called again.
            return presenterFactory;
        }

        #endregion

        #region Presenter

        /// <summary>
        /// These values are the keys of the presenter table. LoadPresenters adds each key at most
        /// once because it adds only when ContainsKey is false. It stores all 27 values except
        /// CustomLibrary, which is stored only in full-client mode.
        /// </summary>
        public enum PresenterType
        {
            EdtPanel,
            LibPanel,
            AdminPanel,
            ReportingPanel,
            CCPanel,
            Property,
            ObjectLibrary,
            CustomLibrary,
            EDT,
            Hardware,
            ProjectGridEx,
            MessageGridEx,
            UserManagement,
            UserManagementGridEx,
            Archive,
            ArchiveGridEx,
            Reporting,
            ReportGridEx,
            CostCenter,
            CostCenterGridEx,
            MsgCategory,
            MsgCategoryEx,
            Tariff,
            TariffGridEx,
            MediumsAndUnits,
            UnitGridEx,
            TracePresenter
        }

        /// <summary>
        /// hashtable for the presenter
        /// </summary>
        private Hashtable presenter = new Hashtable();
        private IList<IPresenter> treePresenterList = new List<IPresenter>();

        /// <summary>
        /// Return the specified IPresenter
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IPresenter getPresenter(PresenterType type)
        {
            // Stays null when the type was never loaded, for instance before the first
            // LoadPresenters call or for CustomLibrary outside full-client mode, so callers must
            // test the result.
            IPresenter returnvalue = null;
            if (this.presenter.Contains(type))
                returnvalue = (IPresenter)this.presenter[type];
            return returnvalue;            
        }

        /// <summary>
        /// Uses an as-cast, so the result is null both when the key is missing and when the stored
        /// presenter is not a TreePresenter; a null result does not say which case occurred.
        /// </summary>
        public TreePresenter getTreePresenter(PresenterType type)
        {
            TreePresenter returnvalue = null;
            if (this.presenter.Contains(type))
                returnvalue = this.presenter[type] as TreePresenter;
            return returnvalue;
        }

        /// <summary>
        /// Works like getTreePresenter but for BasePanelPresenter: null for a missing key or a
        /// presenter of another type, never an exception.
        /// </summary>
        public BasePanelPresenter getBasePanelPresenter(PresenterType type)
        {
            BasePanelPresenter returnvalue = null;
            if (this.presenter.Contains(type))
                returnvalue = this.presenter[type] as BasePanelPresenter;
            return returnvalue;
        }

        #endregion

        #region Load Presenter

        /// <summary>
        /// create every presenter object for gui connection
        /// </summary>
        public void LoadPresenters()
        {
            // Load every Presenter and coupling beetween objects
           
            //loading Project GridExPresenter
            if (!this.presenter.ContainsKey(PresenterType.ProjectGridEx))
                this.presenter.Add(PresenterType.ProjectGridEx, new ProjectGridExPresenter(this.activeProjectContainer));
            else
                ((ProjectGridExPresenter)((PresenterType.ProjectGridEx == null) ? null : this.getPresenter(PresenterType.ProjectGridEx))).Refresh(this.activeProjectContainer, this.activeProjectContainer.Project.EDTTree);
            
            //loading EDT Presenter
            if (!this.presenter.ContainsKey(PresenterType.EDT))
                this.presenter.Add(PresenterType.EDT, new EDTPresenter(this.activeProjectContainer, true));
            else
                ((EDTPresenter)((PresenterType.EDT==null) ? null : this.getPresenter(PresenterType.EDT))).Refresh(this.activeProjectContainer,this.activeProjectContainer.Project.EDTTree);

            //loading HW Presenter
            if (!this.presenter.ContainsKey(PresenterType.Hardware))
                this.presenter.Add(PresenterType.Hardware, new HWPresenter(this.activeProjectContainer, true));
            else
                ((HWPresenter)((PresenterType.Hardware == null) ? null : this.getPresenter(PresenterType.Hardware))).Refresh(this.activeProjectContainer, this.activeProjectContainer.Project.HWTree);

            //loading Property Presenter
            if (!this.presenter.ContainsKey(PresenterType.Property))
                this.presenter.Add(PresenterType.Property, new PropertyPadPresenter(this.activeProjectContainer));
            else
                ((PropertyPadPresenter)((PresenterType.Property == null) ? null : this.getPresenter(PresenterType.Property))).Refresh(activeProjectContainer);


            //loading Tariff Presenter
            if (!this.presenter.ContainsKey(PresenterType.Tariff))
                this.presenter.Add(PresenterType.Tariff, new TariffPresenter(this.activeProjectContainer, true));
            else
                ((TariffPresenter)(PresenterType.Tariff==null ? null : this.getPresenter(PresenterType.Tariff))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.TariffTree);

            //loading Costcenter Presenter
            if (!this.presenter.ContainsKey(PresenterType.CostCenter))
                this.presenter.Add(PresenterType.CostCenter, new CostCenterPresenter(this.activeProjectContainer, true));
            else
                ((CostCenterPresenter)((PresenterType.CostCenter == null) ? null : this.getPresenter(PresenterType.CostCenter))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.CostcenterTree);

            //loading CostCenter gridEx Presenter
            if (!this.presenter.ContainsKey(PresenterType.CostCenterGridEx))
                this.presenter.Add(PresenterType.CostCenterGridEx, new CostCenterGridExPresenter(this.activeProjectContainer));
            else
                ((CostCenterGridExPresenter)((PresenterType.CostCenterGridEx == null) ? null : this.getPresenter(PresenterType.CostCenterGridEx))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.CostcenterTree);
          
            // load MediumsAndUnits presenter
            if (!this.presenter.ContainsKey(PresenterType.MediumsAndUnits))
                this.presenter.Add(PresenterType.MediumsAndUnits, new MediumsAndUnitsPresenter(this.activeProjectContainer, true));
            else
                ((MediumsAndUnitsPresenter)((PresenterType.MediumsAndUnits == null) ? null : this.getPresenter(PresenterType.MediumsAndUnits))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.MediumTree);

            #region GridEx

            //load unit gridEx presenter
            if (!this.presenter.ContainsKey(PresenterType.UnitGridEx))
                this.presenter.Add(PresenterType.UnitGridEx, new UnitGridExPresenter(this.activeProjectContainer));
            else
                ((UnitGridExPresenter)((PresenterType.UnitGridEx == null) ? null : this.getPresenter(PresenterType.UnitGridEx))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.MediumTree);

            // load reporting presenter
            if (!this.presenter.ContainsKey(PresenterType.Reporting))
                this.presenter.Add(PresenterType.Reporting, new ReportingPresenter(this.activeProjectContainer, true));
            else
                ((ReportingPresenter)((PresenterType.Reporting== null) ? null : this.getPresenter(PresenterType.Reporting))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.TaskTree);

            //loading Messages gridEx Presenter
            if (!this.presenter.ContainsKey(PresenterType.MessageGridEx))
                this.presenter.Add(PresenterType.MessageGridEx, new MessageGridExPresenter(this.activeProjectContainer));
            else
                ((MessageGridExPresenter)((PresenterType.MessageGridEx == null) ? null : this.getPresenter(PresenterType.MessageGridEx))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.EDTTree);

            //load message category presenter
            if (!this.presenter.ContainsKey(PresenterType.MsgCategory))
                this.presenter.Add(PresenterType.MsgCategory, new MsgCategoryPresenter(this.activeProjectContainer, true));
            else
                ((MsgCategoryPresenter)((PresenterType.MsgCategory == null) ? null : this.getPresenter(PresenterType.MsgCategory))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.MessageSystemTree);

            //loading Message-Categories GridEx Presenter
            if (!this.presenter.ContainsKey(PresenterType.MsgCategoryEx))
                this.presenter.Add(PresenterType.MsgCategoryEx, new MsgCategoryGridExPresenter(this.activeProjectContainer));
            else
                ((MsgCategoryGridExPresenter)((PresenterType.MsgCategoryEx == null) ? null : this.getPresenter(PresenterType.MsgCategoryEx))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.MessageSystemTree);

            //loading Tariff gridEx Presenter
            if (!this.presenter.ContainsKey(PresenterType.TariffGridEx))
                this.presenter.Add(PresenterType.TariffGridEx, new TariffGridExPresenter(this.activeProjectContainer));
            else
                ((TariffGridExPresenter)((PresenterType.TariffGridEx == null) ? null : this.getPresenter(PresenterType.TariffGridEx))).Refresh(activeProjectContainer, this.activeProjectContainer.Project.TariffTree);

            //loading Usermanagement gridEx Presenter
            if (!this.presenter.ContainsKey(PresenterType.UserManagementGridEx))
                this.presenter.Add(PresenterType.UserManagementGridEx, new UserManagementGridExPresenter(this.activeProjectContainer));
            else
                ((UserManagementGridExPresenter)((PresenterType.UserManagementGridEx == null) ? null : this.getPresenter(PresenterType.UserManagementGridEx))).Refresh(this.activeProjectContainer, null);

            //loading Archivemanagent gridEx presenter
            if (!this.presenter.ContainsKey(PresenterType.ArchiveGridEx))
                this.presenter.Add(PresenterType.ArchiveGridEx, new ArchiveGridExPresenter(this.activeProjectContainer));
            else
                ((ArchiveGridExPresenter)((PresenterType.ArchiveGridEx == null) ? null : this.getPresenter(PresenterType.ArchiveGridEx))).Refresh(this.activeProjectContainer, null);

            // Load Reporting GridEx Presenter
            if (!this.presenter.ContainsKey(PresenterType.ReportGridEx))
                this.presenter.Add(PresenterType.ReportGridEx, new ReportGridExPresenter(this.activeProjectContainer));
            else
                ((ReportGridExPresenter)((PresenterType.ReportGridEx == null) ? null : this.getPresenter(PresenterType.ReportGridEx))).Refresh(this.activeProjectContainer, this.activeProjectContainer.Project.TaskTree);

            #endregion

            #region Library

            // Library loading is the only part wrapped in a try block. Any exception from creating
            // or refreshing the custom or standard library presenters is rethrown as a client
            // exception, with the original as its cause. Failures in the other blocks of this
            // method propagate unchanged.
            try
            {
                // The custom library presenter is created or refreshed only in full-client mode;
                // in any other mode this call neither adds nor refreshes it. Its refresh takes the
                // hardware tree of the container factory's custom object library rather than a
                // tree of the project. The standard library container below is loaded in every
                // mode and refreshes with the container alone.
                if (WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.FULL_CLIENT)
                {
                    // load customlibrary for hardware presenter
                    if (!this.presenter.ContainsKey(PresenterType.CustomLibrary))
                        this.presenter.Add(PresenterType.CustomLibrary, new CustomLibraryPresenter(this.activeProjectContainer, true));
                    else
                        ((CustomLibraryPresenter)((PresenterType.CustomLibrary == null) ? null : this.getPresenter(PresenterType.CustomLibrary))).Refresh(this.activeProjectContainer, this.activeProjectContainer.Factory.CustomObjectLibrary.CustomHardwareTree);
                }

                //load standard library
                if (!this.presenter.ContainsKey(PresenterType.ObjectLibrary))
                    this.presenter.Add(PresenterType.ObjectLibrary, new StandardLibraryPresenterContainer(this.activeProjectContainer));
                else
                    ((StandardLibraryPresenterContainer)((PresenterType.ObjectLibrary == null) ? null : this.getPresenter(PresenterType.ObjectLibrary))).Refresh(this.activeProjectContainer);

            }
            catch (System.Exception e)
            {
                // The message and the inner exception are all that reach the caller. Because this
                // exits LoadPresenters early, the trace presenter, the panels and the event wiring
                // that follow are then not set up for this load.
                throw ExceptionService.CreateClientException("Cannot load Library", e);
            }
            #endregion

            #region TracePres

            // Every block in this method follows the same create-or-refresh rule. On the first
            // call the presenter is built with the active container and stored under its key. On
            // later calls the stored instance is cast to its concrete type and refreshed with the
            // current container and, where the presenter takes one, its project tree. A presenter
            // of another type stored under the key would make that cast throw
            // InvalidCastException. The trace presenter's refresh takes only the container.
            if (!this.presenter.ContainsKey(PresenterType.TracePresenter))
                this.presenter.Add(PresenterType.TracePresenter, new TracePresenter(this.activeProjectContainer));
            else
                ((TracePresenter)((PresenterType.TracePresenter == null) ? null : this.getPresenter(PresenterType.TracePresenter))).Refresh(this.activeProjectContainer);

            #endregion
            #region Panel 
            //load panels 
            if (!this.presenter.ContainsKey(PresenterType.EdtPanel))
                this.presenter.Add(PresenterType.EdtPanel, new EDTPanelPresenter(this.activeProjectContainer));
            else
                ((EDTPanelPresenter)((PresenterType.EdtPanel == null) ? null : this.getPresenter(PresenterType.EdtPanel))).Refresh(this.activeProjectContainer);
                        
            // The panel presenters are the event sources that defaultInitialization connects to
            // the grid presenters, so each must exist before that wiring runs. Like the EDT panel,
            // they refresh with the container alone.
            if (!this.presenter.ContainsKey(PresenterType.CCPanel))
                this.presenter.Add(PresenterType.CCPanel, new CCPanelPresenter(this.activeProjectContainer));
            else
                ((CCPanelPresenter)((PresenterType.CCPanel==null)?null:this.getPresenter(PresenterType.CCPanel))).Refresh(this.activeProjectContainer);

            // The library panel is wired only to the property pad, not to a grid.
            if (!this.presenter.ContainsKey(PresenterType.LibPanel))
                this.presenter.Add(PresenterType.LibPanel, new LibPanelPresenter(this.activeProjectContainer));
            else
                ((LibPanelPresenter)(PresenterType.LibPanel == null ? null : this.getPresenter(PresenterType.LibPanel))).Refresh(this.activeProjectContainer);

            // User management, like its grid presenter above, refreshes with a null tree argument:
            // only the container is passed on.
            if (!this.presenter.ContainsKey(PresenterType.UserManagement))
                this.presenter.Add(PresenterType.UserManagement, new UserManagementPresenter(this.activeProjectContainer, true));
            else
                ((UserManagementPresenter)(PresenterType.UserManagement == null ? null : this.getPresenter(PresenterType.UserManagement))).Refresh(this.activeProjectContainer, null);

            // Archive management follows the same pattern as user management, with a null tree on
            // refresh.
            if (!this.presenter.ContainsKey(PresenterType.Archive))
                this.presenter.Add(PresenterType.Archive, new ArchiveManagementPresenter(this.activeProjectContainer, true));
            else
                ((ArchiveManagementPresenter)(PresenterType.Archive == null ? null : this.getPresenter(PresenterType.Archive))).Refresh(this.activeProjectContainer, null);

            // The admin panel is the source of the user-management and archive-management
            // selection events wired in defaultInitialization.
            if (!this.presenter.ContainsKey(PresenterType.AdminPanel))
                this.presenter.Add(PresenterType.AdminPanel, new AdminPanelPresenter(this.activeProjectContainer));
            else
                ((AdminPanelPresenter)((PresenterType.AdminPanel == null) ? null : this.getPresenter(PresenterType.AdminPanel))).Refresh(this.activeProjectContainer);

            // The reporting panel raises the single SelectionChanged event that drives the report
            // grid.
            if (!this.presenter.ContainsKey(PresenterType.ReportingPanel))
                this.presenter.Add(PresenterType.ReportingPanel, new ReportingPanelPresenter(this.activeProjectContainer));
            else
                ((ReportingPanelPresenter)((PresenterType.ReportingPanel == null) ? null : this.getPresenter(PresenterType.ReportingPanel))).Refresh(this.activeProjectContainer);

            #endregion
            #region default initialization

            // This call must stay after all the blocks above. defaultInitialization looks up
            // fifteen presenters and dereferences them without checks, so moving it earlier, or
            // dropping any of those blocks, would throw NullReferenceException while the events
            // are wired.
            this.defaultInitialization();

            #endregion
        }


        /// <summary>
        /// initialize all presenter and event handling between them
        /// </summary>
        private void defaultInitialization()
        {
            //first close all view that if any old project was open
            this.Close();
           
            // Close has just run the command controller's ClosePresenters step; this call hands
            // the active container to its PresenterInitialization step, so the controller closes
            // and initialises in the same order as the handlers here.
            WorkbenchSingleton.Instance.WorkbenchView.CommandController.PresenterInitialization(this.activeProjectContainer);

            #region Cast Presenter objects

            // Calling Close before subscribing keeps each handler attached only once. The
            // presenters are reused across loads, so subscribing again without the earlier removal
            // would add a second delegate, and every selection would reach its grid or the
            // property pad twice. On the first load nothing is attached yet, and removing a
            // delegate that is not subscribed leaves the event unchanged. None of the as-casts
            // here is checked for null.
            ProjectGridExPresenter projectGridExPresenter = this.getPresenter(PresenterType.ProjectGridEx) as ProjectGridExPresenter;
            MessageGridExPresenter messageGridExPresenter = this.getPresenter(PresenterType.MessageGridEx) as MessageGridExPresenter;
            UserManagementGridExPresenter userManagementGridExPresenter = this.getPresenter(PresenterType.UserManagementGridEx) as UserManagementGridExPresenter;
            PropertyPadPresenter propertyPresenter = this.getPresenter(PresenterType.Property) as PropertyPadPresenter;
            ArchiveGridExPresenter archiveGridExPresenter = this.getPresenter(PresenterType.ArchiveGridEx) as ArchiveGridExPresenter;
            UnitGridExPresenter unitGridExPresenter = this.getPresenter(PresenterType.UnitGridEx) as UnitGridExPresenter;
            ReportGridExPresenter reportGridExPresenter = this.getPresenter(PresenterType.ReportGridEx) as ReportGridExPresenter;
            TariffGridExPresenter tariffGridExPresenter = this.getPresenter(PresenterType.TariffGridEx) as TariffGridExPresenter;
            CostCenterGridExPresenter costcenterGridExPresenter = this.getPresenter(PresenterType.CostCenterGridEx) as CostCenterGridExPresenter;
            MsgCategoryGridExPresenter msgCategoryGridExPresenter = this.getPresenter(PresenterType.MsgCategoryEx) as MsgCategoryGridExPresenter;

            // These five panels raise the tree-side selection events; each grid presenter
            // subscribes to exactly one of them below.
            EDTPanelPresenter edtPanelPresenter = this.getPresenter(PresenterType.EdtPanel) as EDTPanelPresenter;
            LibPanelPresenter libPanelPresenter = this.getPresenter(PresenterType.LibPanel) as LibPanelPresenter;
            AdminPanelPresenter adminPanelPresenter = this.getPresenter(PresenterType.AdminPanel) as AdminPanelPresenter;
            ReportingPanelPresenter reportingPanelPresenter = this.getPresenter(PresenterType.ReportingPanel) as ReportingPanelPresenter;
            CCPanelPresenter ccPanelPresenter = this.getPresenter(PresenterType.CCPanel) as CCPanelPresenter;

            #endregion

            #region Event handling - ITO

            // project grid to tree selection changed
            edtPanelPresenter.SelectionChangedObjects += projectGridExPresenter.SelectionChanged;
            // message grid to edttree selection changed
            edtPanelPresenter.SelectionChangedMessages += messageGridExPresenter.SelectionChanged;
            //unit grid to medium selection changed                                                                    
            edtPanelPresenter.SelectionChangedMediumsAndUnits += unitGridExPresenter.SelectionChanged;
            
            // message category grid to category tree selection changed
            edtPanelPresenter.SelectionChangedMsgCategory += msgCategoryGridExPresenter.SelectionChanged;
            
            // user management to grid selection changed
            adminPanelPresenter.SelectionChangedUserManagement += userManagementGridExPresenter.SelectionChanged;
            // archive management to grid selection changed
            adminPanelPresenter.SelectionChangedArchiveManagement += archiveGridExPresenter.SelectionChanged;

            // reporting grid to tree selection changed
            reportingPanelPresenter.SelectionChanged += reportGridExPresenter.SelectionChanged;

            // tariff tree to grid selection changed
            ccPanelPresenter.SelectionChangedTariff += tariffGridExPresenter.SelectionChanged;
            // costcenter tree to grid selection chaned
            ccPanelPresenter.SelectionChangedCostCenter += costcenterGridExPresenter.SelectionChanged;

            #endregion


            #region Event handling - OTO

            // The library panel is the only source routed to the property pad's
            // BeforeSelectionChanged. All the grid views below use its SelectionChanged handler
            // instead.
            libPanelPresenter.SelectionChanged += propertyPresenter.BeforeSelectionChanged;

            // The nine grid views all feed the same property pad handler, so a selection change in
            // any grid reaches that one presenter. Each grid view is read from a property of its
            // presenter, and the view must exist when this line runs.
            projectGridExPresenter.ProjectGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            messageGridExPresenter.MessageGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            userManagementGridExPresenter.UserManagementGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            archiveGridExPresenter.ArchiveGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            unitGridExPresenter.UnitGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            msgCategoryGridExPresenter.MsgCategoryGridEXView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            reportGridExPresenter.ReportGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            tariffGridExPresenter.TariffGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;
            costcenterGridExPresenter.CostCenterGridView.SelectionHasChanged += propertyPresenter.SelectionChanged;

            #endregion
        }

        /// <summary>
        /// close all open objects
        /// </summary>
        private void Close()
        {

            // Asks the command controller to close its presenters before the event handlers are
            // detached. defaultInitialization relies on this order, because it initialises the
            // controller right after calling Close.
            WorkbenchSingleton.Instance.WorkbenchView.CommandController.ClosePresenters();            

            #region Cast Presenter objects

            // Looks up the same fifteen presenters as defaultInitialization, again without null
            // checks. On the first load these are the objects just created and still unsubscribed,
            // so every removal below changes nothing.
            ProjectGridExPresenter projectGridExPresenter = this.getPresenter(PresenterType.ProjectGridEx) as ProjectGridExPresenter;
            MessageGridExPresenter messageGridExPresenter = this.getPresenter(PresenterType.MessageGridEx) as MessageGridExPresenter;
            UserManagementGridExPresenter userManagementGridExPresenter = this.getPresenter(PresenterType.UserManagementGridEx) as UserManagementGridExPresenter;
            PropertyPadPresenter propertyPresenter = this.getPresenter(PresenterType.Property) as PropertyPadPresenter;
            ArchiveGridExPresenter archiveGridExPresenter = this.getPresenter(PresenterType.ArchiveGridEx) as ArchiveGridExPresenter;
            UnitGridExPresenter unitGridExPresenter = this.getPresenter(PresenterType.UnitGridEx) as UnitGridExPresenter;
            ReportGridExPresenter reportGridExPresenter = this.getPresenter(PresenterType.ReportGridEx) as ReportGridExPresenter;
            TariffGridExPresenter tariffGridExPresenter = this.getPresenter(PresenterType.TariffGridEx) as TariffGridExPresenter;
            CostCenterGridExPresenter costcenterGridExPresenter = this.getPresenter(PresenterType.CostCenterGridEx) as CostCenterGridExPresenter;
            MsgCategoryGridExPresenter msgCategoryGridExPresenter = this.getPresenter(PresenterType.MsgCategoryEx) as MsgCategoryGridExPresenter;

            EDTPanelPresenter edtPanelPresenter = this.getPresenter(PresenterType.EdtPanel) as EDTPanelPresenter;
            LibPanelPresenter libPanelPresenter = this.getPresenter(PresenterType.LibPanel) as LibPanelPresenter;
            AdminPanelPresenter adminPanelPresenter = this.getPresenter(PresenterType.AdminPanel) as AdminPanelPresenter;
            ReportingPanelPresenter reportingPanelPresenter = this.getPresenter(PresenterType.ReportingPanel) as ReportingPanelPresenter;
            CCPanelPresenter ccPanelPresenter = this.getPresenter(PresenterType.CCPanel) as CCPanelPresenter;

            #endregion

            #region Event handling - ITO

            // project grid to tree selection changed
            edtPanelPresenter.SelectionChangedObjects -= projectGridExPresenter.SelectionChanged;
            // message grid to edttree selection changed
            edtPanelPresenter.SelectionChangedMessages -= messageGridExPresenter.SelectionChanged;
            //unit grid to medium selection changed                                                                    
            edtPanelPresenter.SelectionChangedMediumsAndUnits -= unitGridExPresenter.SelectionChanged;

            // message category grid to category tree selection changed
            edtPanelPresenter.SelectionChangedMsgCategory -= msgCategoryGridExPresenter.SelectionChanged;

            // user management to grid selection changed
            adminPanelPresenter.SelectionChangedUserManagement -= userManagementGridExPresenter.SelectionChanged;
            // archive management to grid selection changed
            adminPanelPresenter.SelectionChangedArchiveManagement -= archiveGridExPresenter.SelectionChanged;

            // reporting grid to tree selection changed
            reportingPanelPresenter.SelectionChanged -= reportGridExPresenter.SelectionChanged;

            // tariff tree to grid selection changed
            ccPanelPresenter.SelectionChangedTariff -= tariffGridExPresenter.SelectionChanged;
            // costcenter tree to grid selection chaned
            ccPanelPresenter.SelectionChangedCostCenter -= costcenterGridExPresenter.SelectionChanged;

            #endregion


            #region Event handling - OTO

            // Each removal must name the same source event and handler method as its subscription
            // in defaultInitialization. Otherwise that delegate stays attached and is added a
            // second time on the next load.
            libPanelPresenter.SelectionChanged -= propertyPresenter.BeforeSelectionChanged;
            
            // These nine removals mirror the nine grid-view subscriptions one for one. A grid view
            // added to defaultInitialization needs a matching line here.
            projectGridExPresenter.ProjectGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            messageGridExPresenter.MessageGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            userManagementGridExPresenter.UserManagementGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            archiveGridExPresenter.ArchiveGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            unitGridExPresenter.UnitGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            msgCategoryGridExPresenter.MsgCategoryGridEXView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            reportGridExPresenter.ReportGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            tariffGridExPresenter.TariffGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;
            costcenterGridExPresenter.CostCenterGridView.SelectionHasChanged -= propertyPresenter.SelectionChanged;

            #endregion
        }

        #endregion

    }
}
