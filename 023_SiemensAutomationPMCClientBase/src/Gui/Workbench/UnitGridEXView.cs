namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Grid view of the unit tree; UnitGridExPresenter fills its TableToShow.
    /// </summary>
    public class UnitGridEXView : GridEXView
    {
        // like its sibling views, it starts with an empty table, which GetEmptyTable clears and clones
        public UnitGridEXView()
        {
            gridDataTable = new System.Data.DataTable("UnitData");
        }
    }
}
