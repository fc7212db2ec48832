namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Grid view of the archive tree; ArchiveGridExPresenter fills its TableToShow.
    /// </summary>
    public class ArchiveGridEXView : GridEXView
    {
        // like its sibling views, it starts with an empty table, which GetEmptyTable clears and clones
        public ArchiveGridEXView()
        {
            gridDataTable = new System.Data.DataTable("ArchiveData");
        }
    }
}
