/*
 * Two-valued enum numbered explicitly: User is 0 and Archive is 1.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public enum eAdminViewCurrentTab
    {
        User = 0,
        Archive = 1
    }
}
