/*
 * Adapts a DevExpress grid's main view to IDeviceMappingContainer by reading each row's bound
 * object as an IDeviceLookup.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    internal class DeviceMappingContainerGrid: IDeviceMappingContainer
    {
        private readonly ColumnView m_MainView;
        
        public DeviceMappingContainerGrid(GridControl gridControl)
        {
            // The cast throws if the grid's MainView is not a ColumnView.
            m_MainView=(ColumnView)gridControl.MainView;
        }
        
        IEnumerable<IDeviceLookup> IDeviceMappingContainer.GetDeviceLookups()
        {
            // The lookups are yielded lazily, so rows are read while the caller enumerates, not
            // when this method is called.
            for(var i=0;i<m_MainView.RowCount;++i)
            {
                var rowHandle=m_MainView.GetRowHandle(i);
                // A row object of another type makes this cast throw, while null row objects are
                // skipped.
                var deviceLookup=(IDeviceLookup)m_MainView.GetRow(rowHandle);
                if(deviceLookup!=null)
                    yield return deviceLookup;
            }
        }

        IDeviceLookup IDeviceMappingContainer.GetFocusedDeviceLookup()
        {
            return (IDeviceLookup)m_MainView.GetFocusedRow();
        }
    }
 }
