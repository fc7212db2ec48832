/*
 * Helpers for a GridControl whose default view is a GridView: a type check, and reading the
 * selected rows' data objects as T.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
    public static class GridViewExtension
    {
        public static bool IsGridViewAvailable(this GridControl gridControl)
        {
            if (gridControl == null)
            {
                return false;
            }

            return gridControl.DefaultView is GridView;
        }

        public static IEnumerable<T> GetSelectedRows<T>(this GridControl gridControl)
        {
            // Needs IsGridViewAvailable to be true, or the cast throws. Select is lazy, so rows
            // are read only when enumerated.
            return ((GridView)gridControl.DefaultView).GetSelectedRows()
                .Select((Func<int, T>)(index => (T)gridControl.DefaultView.GetRow(index)));
        }
    }
}
