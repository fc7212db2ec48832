namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Grid view of the unit tree; UnitGridExPresenter fills its TableToShow.
    /// </summary>
    public class UnitGridEXView : GridEXView
    {
        // like its sibling views, it starts with the table's columns, which GetEmptyTable clears and clones
        public UnitGridEXView()
        {
            gridDataTable = new System.Data.DataTable("UnitData");
            // the columns UnitGridExPresenter fills for a medium, a work unit or a capacity unit
            gridDataTable.Columns.Add("Guid", typeof(int));
            gridDataTable.Columns.Add("ParentID", typeof(int));
            gridDataTable.Columns.Add("Name", typeof(string));
            gridDataTable.Columns.Add("Designation", typeof(string));
            gridDataTable.Columns.Add("IsBaseUnit", typeof(bool));
            gridDataTable.Columns.Add("Type", typeof(string));
            gridDataTable.Columns.Add("FactorToBaseUnit", typeof(double));
            gridDataTable.Columns.Add("FactorToWorkUnit", typeof(double));
            gridDataTable.Columns.Add("RasterValue", typeof(int));
            gridDataTable.Columns.Add("Description", typeof(string));
            gridDataTable.Columns.Add("TheObject", typeof(object));
        }
    }
}
