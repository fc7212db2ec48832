/*
 * Presents the rows of a DevExpress grid's main view as IDeviceLookup objects, so DeviceMappings
 * can see which device each row has chosen and which row has focus.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    internal class DeviceMappingContainerGrid : IDeviceMappingContainer
    {
        private readonly ColumnView m_MainView;

        public DeviceMappingContainerGrid(GridControl gridControl)
        {
            // The cast throws if the grid's main view is not a ColumnView.
            m_MainView = (ColumnView)gridControl.MainView;
        }

        IEnumerable<IDeviceLookup> IDeviceMappingContainer.GetDeviceLookups()
        {
            for(int i = 0; i < m_MainView.RowCount; i++)
            {
                // Converts the visible row index into a row handle, which GetRow needs.
                var handle = m_MainView.GetRowHandle(i);
                var lookup = (IDeviceLookup)m_MainView.GetRow(handle);
                // Rows with no data object are skipped; a row object that is not an IDeviceLookup
                // makes the cast throw.
                if (lookup != null)
                {
                    yield return lookup;
                }
            }
        }

        IDeviceLookup IDeviceMappingContainer.GetFocusedDeviceLookup()
        {
            return (IDeviceLookup)m_MainView.GetFocusedRow();
        }
    }
}
