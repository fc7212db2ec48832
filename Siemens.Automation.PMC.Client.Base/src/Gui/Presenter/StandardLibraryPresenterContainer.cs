using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;


namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    /// <summary>
    /// Holds one StandardLibraryPresenter per tree of the standard object library; the library
    /// panel shows the one that fits the current navigation selection.
    /// </summary>
    public class StandardLibraryPresenterContainer : IPresenter
    {
        private StandardLibraryPresenter projectPresenter;
        private StandardLibraryPresenter hardWarePresenter;
        private StandardLibraryPresenter mediumsAndUnitsPresenter;
        private StandardLibraryPresenter msgCategoryPresenter;
        private StandardLibraryPresenter userPresenter;
        private StandardLibraryPresenter tariffPresenter;
        private StandardLibraryPresenter ccPresenter;
        private StandardLibraryPresenter reportingPresenter;
        private StandardLibraryPresenter pconfPresenter;
        private StandardLibraryPresenter archivePresenter;

        public StandardLibraryPresenterContainer(ProjectContainer activeProjectContainer)
        {
            StandardLibrary library = activeProjectContainer.Factory.StandardObjectLibrary;
            this.projectPresenter = new StandardLibraryPresenter(activeProjectContainer, library.EDTTree, true);
            this.hardWarePresenter = new StandardLibraryPresenter(activeProjectContainer, library.HWTree, true);
            this.mediumsAndUnitsPresenter = new StandardLibraryPresenter(activeProjectContainer, library.MediumTree, true);
            this.msgCategoryPresenter = new StandardLibraryPresenter(activeProjectContainer, library.MessageSystemTree, true);
            this.userPresenter = new StandardLibraryPresenter(activeProjectContainer, library.UserManagementTree, true);
            this.tariffPresenter = new StandardLibraryPresenter(activeProjectContainer, library.TariffTree, true);
            this.ccPresenter = new StandardLibraryPresenter(activeProjectContainer, library.CostcenterTree, true);
            this.reportingPresenter = new StandardLibraryPresenter(activeProjectContainer, library.TaskTree, true);
            this.pconfPresenter = new StandardLibraryPresenter(activeProjectContainer, library.HWTree, true);
            // The standard library holds no archive tree; like ArchiveManagementPresenter this one has none.
            this.archivePresenter = new StandardLibraryPresenter(activeProjectContainer, null, true);
        }

        public StandardLibraryPresenter ProjectPresenter { get { return this.projectPresenter; } }

        public StandardLibraryPresenter HardWarePresenter { get { return this.hardWarePresenter; } }

        public StandardLibraryPresenter MediumsAndUnitsPresenter { get { return this.mediumsAndUnitsPresenter; } }

        public StandardLibraryPresenter MsgCategoryPresenter { get { return this.msgCategoryPresenter; } }

        public StandardLibraryPresenter UserPresenter { get { return this.userPresenter; } }

        public StandardLibraryPresenter TariffPresenter { get { return this.tariffPresenter; } }

        public StandardLibraryPresenter CCPresenter { get { return this.ccPresenter; } }

        public StandardLibraryPresenter ReportingPresenter { get { return this.reportingPresenter; } }

        public StandardLibraryPresenter PconfPresenter { get { return this.pconfPresenter; } }

        public StandardLibraryPresenter ArchivePresenter { get { return this.archivePresenter; } }

        public UserControl ProjectView { get { return this.projectPresenter.TreePadView; } }

        public UserControl HardWareView { get { return this.hardWarePresenter.TreePadView; } }

        public void Refresh(ProjectContainer activeProjectContainer)
        {
            StandardLibrary library = activeProjectContainer.Factory.StandardObjectLibrary;
            this.projectPresenter.Refresh(activeProjectContainer, library.EDTTree);
            this.hardWarePresenter.Refresh(activeProjectContainer, library.HWTree);
            this.mediumsAndUnitsPresenter.Refresh(activeProjectContainer, library.MediumTree);
            this.msgCategoryPresenter.Refresh(activeProjectContainer, library.MessageSystemTree);
            this.userPresenter.Refresh(activeProjectContainer, library.UserManagementTree);
            this.tariffPresenter.Refresh(activeProjectContainer, library.TariffTree);
            this.ccPresenter.Refresh(activeProjectContainer, library.CostcenterTree);
            this.reportingPresenter.Refresh(activeProjectContainer, library.TaskTree);
            this.pconfPresenter.Refresh(activeProjectContainer, library.HWTree);
            this.archivePresenter.Refresh(activeProjectContainer, null);
        }
    }
}
