/*
 * Abstract base for Powerconfig tree presenters that passes its arguments to TreePresenter and
 * gives subclasses a controller reference.
 */
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    public abstract class PconfBaseTreePresenter: TreePresenter
    {
        /// <summary>
        /// Null when WorkbenchSingleton.PconfController is not a PconfController, because the as
        /// cast does not throw.
        /// </summary>
        protected PconfController pconfController = WorkbenchSingleton.PconfController as PconfController;

        public PconfBaseTreePresenter(ProjectContainer activeProjectContainer, TreeModel treeModelOfPresenter, bool suspendTreePresenter) : base(activeProjectContainer, treeModelOfPresenter, suspendTreePresenter)
        {
        }
    }
}
