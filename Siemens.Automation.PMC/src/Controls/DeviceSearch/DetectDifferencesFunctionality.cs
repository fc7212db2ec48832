/*
 * Decides whether a search-result grid cell differs from the value stored on the project device
 * selected in that row, so the cell can be marked. Subclasses supply ColumnsToMatch and
 * GetValueFromHandle. HasDifferentValueInRow tests each matching column through
 * HasDifferentCellToSign. A cell is compared only when the row's selected handle exists in the
 * current project index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;
using Siemens.Automation.PMC.Business;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    internal abstract class DetectDifferencesFunctionality
    {
        private readonly ProjectHandler m_ProjectHandler;

        protected DevExpress.XtraGrid.Views.Grid.GridView m_GridViewResult;
        private DevExpress.XtraGrid.GridControl m_GridControl;
        protected DetectDifferencesFunctionality(ProjectHandler projectHandler, DevExpress.XtraGrid.Views.Grid.GridView gridViewResult, GridControl gridControl = null)
        {
            m_GridControl = gridControl;
            m_GridViewResult = gridViewResult;
            m_ProjectHandler = projectHandler;
        }
        internal bool HasDifferentCellToSign(GridColumn column, int rowHandle)
        {
            if (rowHandle < 0 || column == null || !ColumnsToMatch.Contains(column.Name))
            {
                return false;
            }
            // Rows that are not SearchDevice objects never count as different.
            var row = m_GridViewResult.GetRow(rowHandle) as SearchDevice;
            if (row == null || !IsHandleInProject(row.SelectedHandle))
            {
                return false;
            }
            var item = row.SelectedHandle;
            if (item == null)
            {
                return false;
            }
            object value = m_GridViewResult.GetRowCellValue(rowHandle, column);
            string otherValue = GetValueFromHandle(column, item);
            // Both sides drop NUL characters and surrounding whitespace before comparing, so
            // "ABC\0" equals " ABC". A null on either side counts as no difference.
            return value != null
                   && otherValue != null
                   && otherValue.Replace("\0", String.Empty).Trim() != value.ToString().Replace("\0", String.Empty).Trim();
        }

        internal bool IsHandleInProject(IProjectItemHandle handle)
        {
            // Membership is checked by ObjectId in the current project's index. Each link in the
            // chain is null-checked, so a missing project gives false rather than an exception.
            return handle != null
                   && m_ProjectHandler.Project != null
                   && m_ProjectHandler.Project.Index != null
                   && m_ProjectHandler.Project.Index.Items != null
                   && m_ProjectHandler.Project.Index.Items.Contains(handle.ObjectId);
        }
        /// <summary>
        /// Must be filled by the subclass before any check runs, because both methods call Contains
        /// on it.
        /// </summary>
        protected List<string> ColumnsToMatch;
        internal virtual bool HasDifferentValueInRow(int rowHandle)
        {
            return m_GridViewResult.Columns.Any(col => ColumnsToMatch.Contains(col.Name) && HasDifferentCellToSign(col, rowHandle));
        }
        internal abstract string GetValueFromHandle(DevExpress.XtraGrid.Columns.GridColumn col, IProjectItemHandle handle);
    }
}
