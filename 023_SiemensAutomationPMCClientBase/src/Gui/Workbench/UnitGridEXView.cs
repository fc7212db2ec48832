namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Grid view of the unit tree; UnitGridExPresenter fills its TableToShow.
    /// </summary>
    public class UnitGridEXView : GridEXView
    {
    }
}
