/*
 * Extension helpers that set, rebuild and read the object a PropertyGridControl shows, expanding
 * all rows after each set.
 */
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;

namespace Siemens.Automation.PMC.Utils
{
    public static class PropertyGridExtensions
    {
        public static void RefreshSource(this PropertyGridControl propertyGrid)
        {
            var selectedObject = propertyGrid.SelectedObject;

            // Clearing the object and the rows before reassigning the same object makes the grid
            // build its rows again from it.
            propertyGrid.SelectedObject = null;
            propertyGrid.Rows.Clear();
            propertyGrid.SelectedObject = selectedObject;

            propertyGrid.ExpandAllRows();
        }

        public static void SetSource(this PropertyGridControl propertyGrid, object o)
        {
            // Reference comparison: a different object clears the old rows first, while the same
            // object only gets a Refresh before being reassigned.
            if (propertyGrid.SelectedObject != o)
            {
                propertyGrid.Rows.Clear();
            }
            else
            {
                propertyGrid.Refresh();
            }

            propertyGrid.SelectedObject = o;

            propertyGrid.ExpandAllRows();
        }

        public static object GetSource(this PropertyGridControl propertyGrid)
        {
            return propertyGrid.SelectedObject;
        }
    }
}
