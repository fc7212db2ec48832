/*
 * Adapts a tree list control to the device-mapping container interface by reading device lookups
 * out of the data records bound to its nodes.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
  internal class DeviceMappingContainerTree : IDeviceMappingContainer
  {
    private readonly TreeList m_TreeList;

    public DeviceMappingContainerTree(TreeList treeList) => this.m_TreeList = treeList;

    IEnumerable<IDeviceLookup> IDeviceMappingContainer.GetDeviceLookups()
    {
      List<IDeviceLookup> deviceLookups = new List<IDeviceLookup>(64);
      // Visits each node the iterator yields and keeps only records that cast to IDeviceLookup.
      // Nodes with other record types are skipped.
      this.m_TreeList.NodesIterator.DoOperation((TreeListOperationDelegate) (x =>
      {
        IDeviceLookup dataRecordByNode = this.m_TreeList.GetDataRecordByNode(x) as IDeviceLookup;
        if (dataRecordByNode == null)
          return;
        deviceLookups.Add(dataRecordByNode);
      }));
      return deviceLookups;
    }

    /// <summary>
    /// The as cast yields null when the focused node's record is not a device lookup.
    /// </summary>
    IDeviceLookup IDeviceMappingContainer.GetFocusedDeviceLookup() => this.m_TreeList.GetDataRecordByNode(this.m_TreeList.FocusedNode) as IDeviceLookup;
  }
}
