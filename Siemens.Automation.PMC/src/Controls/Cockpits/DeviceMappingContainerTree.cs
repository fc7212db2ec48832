/*
 * Adapts a DevExpress tree list to IDeviceMappingContainer by reading each node's data record as
 * an IDeviceLookup.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    internal class DeviceMappingContainerTree: IDeviceMappingContainer
    {
        private readonly TreeList m_TreeList;
        
        public DeviceMappingContainerTree(TreeList treeList)
        {
            m_TreeList=treeList;
        }

        IEnumerable<IDeviceLookup> IDeviceMappingContainer.GetDeviceLookups()
        {
            var deviceLookups=new List<IDeviceLookup>(64);
            // The records are gathered eagerly into a list during the node iteration, so the
            // result is a snapshot taken at call time.
            m_TreeList.NodesIterator.DoOperation(x=>
            {
                // The "as" cast skips nodes whose record is null or of another type instead of
                // throwing.
                var deviceLookup=m_TreeList.GetDataRecordByNode(x) as IDeviceLookup;
                if(deviceLookup!=null)
                    deviceLookups.Add(deviceLookup);
            });
            return deviceLookups;
        }

        IDeviceLookup IDeviceMappingContainer.GetFocusedDeviceLookup()
        {
            // Returns null when the focused node's record is not an IDeviceLookup.
            return m_TreeList.GetDataRecordByNode(m_TreeList.FocusedNode) as IDeviceLookup;
        }
    }
 }
