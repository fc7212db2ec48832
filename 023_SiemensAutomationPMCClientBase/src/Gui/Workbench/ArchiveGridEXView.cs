namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Grid view of the archive tree; ArchiveGridExPresenter fills its TableToShow.
    /// </summary>
    public class ArchiveGridEXView : GridEXView
    {
    }
}
