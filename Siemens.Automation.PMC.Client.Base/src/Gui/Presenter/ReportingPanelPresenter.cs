/*
 * Drives the reporting panel. It creates a ReportView and registers one virtual button backed by
 * the reporting tree presenter. It also decides which report and export commands are shown and
 * enabled for the selected tree node: printable tasks map to the report pair, and other supported
 * tasks map to the export pair. Command clicks from the view reach view_CommandClick, which opens
 * the task dialog or runs the task on the server for the selected node, then passes the click on
 * to the base presenter. The constructor fills the base dictionaries, then selects the first
 * button, sets the command states and registers handlers.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    using Janus.Windows.UI.CommandBars;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
    using Siemens.Automation.PMC.Base.DOM.Tasks;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
    using System.Windows.Forms;

    public class ReportingPanelPresenter : BasePanelPresenter
    {
        /// <summary>
        /// The key of the single virtual button; it is used both in the base dictionaries and as a
        /// command key in view_CommandClick.
        /// </summary>
        public const string ButtonReportingVirtual = "ButtonReportingVirtual";
        /// <summary>
        /// Command keys passed to the view's show and enable methods and matched in
        /// view_CommandClick.
        /// </summary>
        public const string MenuCmdConfigExport = "cmdConfigExport";
        public const string MenuCmdConfigReport = "cmdConfigReport";
        public const string MenuCmdExecuteExport = "cmdExecuteExport";
        public const string MenuCmdExecuteReport = "cmdExecuteReport";
        protected ReportView reportingView;

        public ReportingPanelPresenter(ProjectContainer activeProjectContainer) : base(activeProjectContainer)
        {
            this.reportingView = new ReportView();
            // base.view refers to this same ReportView, so base-class code acts on it.
            base.view = this.reportingView;
            this.reportingView.Dock = DockStyle.Fill;
            // The factory result is cast with as, so null is stored if the factory returns
            // something other than a TreePresenter.
            base.presenterDict.Add("ButtonReportingVirtual", this.activeProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.Reporting) as TreePresenter);
            base.visibleButtonDict.Add("ButtonReportingVirtual", true);
            base.enabledButtonDict.Add("ButtonReportingVirtual", true);
            base.SelectFirstButton();
            this.CheckMenuCommands();
            this.RegisterAll();
        }

        /// <summary>
        /// Does nothing unless the panel has focus. All flags start false, so each report and
        /// export command ends up hidden and disabled when online values are displayed, another
        /// button is selected, there is no tree presenter or node, or the data is unsupported.
        /// </summary>
        public override void CheckMenuCommands()
        {
            if (base.HasPanelFocus())
            {
                bool canConfigReport = false;
                bool canConfigExport = false;
                bool canExecuteReport = false;
                bool canExecuteExport = false;
                BaseNode baseNodeOfTreeNode = null;
                if (!base.mainForm.DisplayOnlineValues && (base.currentSelectedButton == "ButtonReportingVirtual") && (base.currentTreePresenter != null))
                {
                    baseNodeOfTreeNode = base.currentTreePresenter.GetBaseNodeOfTreeNode(base.currentTreePresenter.SelectedNode);
                    if ((baseNodeOfTreeNode != null) && Siemens.Automation.PMC.Client.Base.Gui.Workbench.TaskSelector.IsSupported(baseNodeOfTreeNode.Data))
                    {
                        // Configuring needs only a supported node. Executing additionally needs a
                        // connected online server and a logged-in user with WriteAccess.
                        if (baseNodeOfTreeNode.Data is IPrintableTask)
                        {
                            canConfigReport = true;
                            if (base.activeProjectContainer.ServerConnectorMng.IsOnlineServerConnected && base.activeProjectContainer.ServerConnectorMng.LoginUserHasTheRight(UserRightEnum.WriteAccess))
                            {
                                canExecuteReport = true;
                            }
                        }
                        else
                        {
                            canConfigExport = true;
                            if (base.activeProjectContainer.ServerConnectorMng.IsOnlineServerConnected && base.activeProjectContainer.ServerConnectorMng.LoginUserHasTheRight(UserRightEnum.WriteAccess))
                            {
                                canExecuteExport = true;
                            }
                        }
                    }
                }
                this.ViewShowUICommands("cmdConfigReport", canConfigReport);
                this.ViewEnableUICommands("cmdConfigReport", canConfigReport);
                // Example: a printable task while offline gives canConfigReport=true and canExecuteReport=false, so
                // execute report is visible but greyed out.
                this.ViewShowUICommands("cmdExecuteReport", canConfigReport || canExecuteReport);
                this.ViewEnableUICommands("cmdExecuteReport", canExecuteReport);
                this.ViewShowUICommands("cmdConfigExport", canConfigExport);
                this.ViewEnableUICommands("cmdConfigExport", canConfigExport);
                this.ViewShowUICommands("cmdExecuteExport", canConfigExport || canExecuteExport);
                this.ViewEnableUICommands("cmdExecuteExport", canExecuteExport);
                // Runs after this panel's own command states have been set.
                base.CheckMenuCommands();
            }
        }

        /// <summary>
        /// Returns true and moves the tree presenter to the entity only when the entity belongs to
        /// the project's task tree or tariff tree; otherwise returns false and changes nothing.
        /// </summary>
        public override bool setUIPosition(ConfigurableElement entity)
        {
            bool isInProjectTree = false;
            Siemens.Automation.PMC.Base.DOM.Common.Entities.Project project = base.activeProjectContainer.Project;
            if (project.TaskTree.HasEntity(entity))
            {
                isInProjectTree = true;
            }
            else if (project.TariffTree.HasEntity(entity))
            {
                isInProjectTree = true;
            }
            if (isInProjectTree)
            {
                this.TreePresenter.setUIPosition(entity);
            }
            return isInProjectTree;
        }

        protected override void ViewEnableUICommands(string key, bool enable)
        {
            this.reportingView.EnableUICommands(key, enable);
        }

        protected override void ViewShowUICommands(string key, bool show)
        {
            this.reportingView.ShowUICommands(key, show);
        }

        protected override void ViewSelectButton(string key)
        {
            base.ViewSelectButton(key);
        }

        protected override void ViewRemoveView(Control control)
        {
            this.reportingView.RemoveView(control);
        }

        protected override void ViewAddView(Control control)
        {
            this.reportingView.AddView(control);
        }

        /// <summary>
        /// The handler is always removed first and re-added only when register is true. Repeated
        /// calls with true therefore leave exactly one subscription, and false leaves none;
        /// removing a handler that is not subscribed has no effect in C#.
        /// </summary>
        public override void RegisterAll(bool register)
        {
            base.RegisterAll(register);
            if (this.reportingView != null)
            {
                this.reportingView.CommandManager_CommandClickEvent -= new ReportView.CommandManager_CommandClickEventHandler(this.view_CommandClick);
                if (register)
                {
                    this.reportingView.CommandManager_CommandClickEvent += new ReportView.CommandManager_CommandClickEventHandler(this.view_CommandClick);
                }
            }
        }

        /// <summary>
        /// Clicks are ignored when there is no project or when IsCommandClickValid rejects them.
        /// Every accepted click, including those handled here, is then passed to
        /// base.view_CommandClick.
        /// </summary>
        protected override void view_CommandClick(object sender, CommandEventArgs e)
        {
            BaseNode baseNodeOfTreeNode = null;
            if (base.activeProjectContainer.Project != null)
            {
                if (this.IsCommandClickValid(e))
                {
                    string key = e.Command.Key;
                    switch (key)
                    {
                        case "ButtonReportingVirtual":
                            MessageBox.Show("The function or method is not implemented yet!");
                            break;

                        case "cmdConfigReport":
                        case "cmdConfigExport":
                            // The wait cursor object is disposed when the using block is left,
                            // including through break.
                            using (new BasePanelPresenter.ShowWaitCursor())
                            {
                                baseNodeOfTreeNode = base.currentTreePresenter.GetBaseNodeOfTreeNode(base.currentTreePresenter.SelectedNode);
                                // The node data is cast with as, so a node whose data is not a
                                // Task passes null to ShowTaskDlg.
                                TaskSelector.ShowTaskDlg(baseNodeOfTreeNode.Data as Task);
                                break;
                            }

                        case "cmdExecuteReport":
                        case "cmdExecuteExport":
                            using (new BasePanelPresenter.ShowWaitCursor())
                            {
                                // Nothing runs while the server is disconnected; the click still
                                // goes on to the base handler.
                                if (base.activeProjectContainer.ServerConnectorMng.IsOnlineServerConnected)
                                {
                                    baseNodeOfTreeNode = base.currentTreePresenter.GetBaseNodeOfTreeNode(base.currentTreePresenter.SelectedNode);
                                    base.activeProjectContainer.ServerConnectorMng.ExecuteTask(baseNodeOfTreeNode.Data as Task);
                                }
                                break;
                            }

                        // Edit and tree commands need no panel-specific action here; the base
                        // handler after the switch deals with them.
                        case MenuCmdCopy:
                        case MenuCmdCut:
                        case MenuCmdPaste:
                        case MenuCmdDelete:
                        case MenuCmdUp:
                        case MenuCmdDown:
                        case MenuCmdExpandAll:
                        case MenuCmdCollapsAll:
                            break;

                        // Any other key shows a not-implemented message and still reaches the base
                        // handler.
                        default:
                            MessageBox.Show("The function or method is not implemented yet!");
                            break;
                    }
                    base.view_CommandClick(sender, e);
                }
            }
        }

        public ReportView ReportingView
        {
            get
            {
                return this.reportingView;
            }
        }
    }
}
