// Written from its caller (PconfController, which casts it to BasePanelPresenter.NavigationPanels).
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// The workbench panel the Powerconfig commands belong to.
    /// </summary>
    public enum NavigationPanels
    {
        pconfPanel = BasePanelPresenter.NavigationPanels.Pconf,
    }
}
