/*
 * Abstract base for a module controller that holds a command controller, the active project
 * container and a panel presenter, and gives subclasses overridable hooks. PresenterInitialization
 * moves the project event handlers onto a container, and ClosePresenters detaches them again. As a
 * result, the handlers fire only for the container most recently passed in. Command and lifecycle
 * hooks default to doing nothing, returning false or true.
 */
using System;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Util;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

namespace Siemens.Automation.PMC.Client.Base
{
    public abstract class BaseModulController
    {
        /// <summary>
        /// Shared by the ActiveProjectContainer property and PresenterInitialization. Assigning
        /// through the property does not move event subscriptions.
        /// </summary>
        private ProjectContainer activeProjectContainer = null;
        private BasePanelPresenter basePanelPresenter = null;
        private CommandController commandController = null;

        public BaseModulController()
        {
        }

        public CommandController CommandController
        {
            get { return commandController; }
            set { commandController = value; }
        }

        public ProjectContainer ActiveProjectContainer
        {
            get { return activeProjectContainer; }
            set { activeProjectContainer = value; }
        }

        public BasePanelPresenter BasePanelPresenter
        {
            get { return basePanelPresenter; }
            set { basePanelPresenter = value; }
        }

        /// <summary>
        /// Stores the given controller through the CommandController property, with no null check.
        /// </summary>
        public virtual void Init(CommandController commandController)
        {
            this.CommandController = commandController;
        }

        public abstract ContentViewControl GetCurrentContentViewControl(String selectedButton);

        public abstract Control GetPropertyPanelControl();

        public virtual void Activate()
        {

        }

        public virtual void Deactivate()
        {

        }

        /// <summary>
        /// Detaches the handlers from the previously held container, then stores the new one and
        /// attaches to it. Passing null simply detaches and clears the field.
        /// </summary>
        public virtual void PresenterInitialization(ProjectContainer activeProjectContainer)
        {
            if (this.activeProjectContainer != null)
            {
                this.activeProjectContainer.ProjectCreated -= new ProjectCreatedHandler(activeProjectContainer_ProjectCreated);
                this.activeProjectContainer.ProjectSaved -= new ProjectSaveHandler(activeProjectContainer_ProjectSaved);
                this.activeProjectContainer.ProjectClosed -= new ProjectCloseHandler(activeProjectContainer_ProjectClosed);
            }
            this.activeProjectContainer = activeProjectContainer;
            if (this.activeProjectContainer != null)
            {
                // Removing before adding keeps at most one subscription per handler on this
                // container, even if it was subscribed earlier while another container was held.
                // Removing a handler that is not attached does nothing.
                this.activeProjectContainer.ProjectCreated -= new ProjectCreatedHandler(activeProjectContainer_ProjectCreated);
                this.activeProjectContainer.ProjectCreated += new ProjectCreatedHandler(activeProjectContainer_ProjectCreated);

                this.activeProjectContainer.ProjectSaved -= new ProjectSaveHandler(activeProjectContainer_ProjectSaved);
                this.activeProjectContainer.ProjectSaved += new ProjectSaveHandler(activeProjectContainer_ProjectSaved);

                this.activeProjectContainer.ProjectClosed -= new ProjectCloseHandler(activeProjectContainer_ProjectClosed);
                this.activeProjectContainer.ProjectClosed += new ProjectCloseHandler(activeProjectContainer_ProjectClosed);
            }
        }

        /// <summary>
        /// Only detaches the handlers and keeps the container reference, so a later
        /// PresenterInitialization detaches from it again harmlessly.
        /// </summary>
        public virtual void ClosePresenters()
        {
            if (activeProjectContainer != null)
            {
                activeProjectContainer.ProjectCreated -= new ProjectCreatedHandler(activeProjectContainer_ProjectCreated);
                activeProjectContainer.ProjectSaved -= new ProjectSaveHandler(activeProjectContainer_ProjectSaved);
                activeProjectContainer.ProjectClosed -= new ProjectCloseHandler(activeProjectContainer_ProjectClosed);
            }
        }

        /// <summary>
        /// The base returns true unconditionally, and a subclass may override it to return false.
        /// </summary>
        public virtual bool PrepareForProjectClose()
        {
            return true;
        }


        /// <summary>
        /// The base returns false, as do the pre and post generic hooks below.
        /// </summary>
        public virtual bool CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            return false;
        }

        public virtual bool GenericCommandClickPre(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            return false;
        }

        public virtual bool GenericCommandClickPost(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// These handlers are virtual, so the delegates created on this instance dispatch to a
        /// subclass override.
        /// </summary>
        public virtual void activeProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
        }

        public virtual void activeProjectContainer_ProjectSaved(object sender, EventArgs e)
        {
        }

        public virtual void activeProjectContainer_ProjectCreated(object sender, EventArgs e)
        {
        }
    }
}
