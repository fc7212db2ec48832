/*
 * Records an edit of one item in the test data tree so it can be undone and redone. The live item
 * instance shown in the tree is switched between the original and the new property sets, and the
 * root fires a collection-changed event each time so that the tree refreshes. Do changes nothing
 * itself. It only reports Canceled when any of the three items is null.
 */
using System;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;

namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandEditTestData : CommandBase
  {
    private readonly Controls.Cockpits.TestDataRoot m_TestDataRoot;
    private readonly IVirtualTreeListDataForTestDataTree m_OriginalTestDataItem;
    private readonly IVirtualTreeListDataForTestDataTree m_NewTestDataItem;
    private readonly IVirtualTreeListDataForTestDataTree m_CurrentDataItemInstance;

    public CommandEditTestData(Controls.Cockpits.TestDataRoot root, IVirtualTreeListDataForTestDataTree original, IVirtualTreeListDataForTestDataTree newItem, IVirtualTreeListDataForTestDataTree currentDataItemInstance)
      : base(() => Resources.CommandDeleteBreakerTestReport_Text, CommandType.Normal)
    {
      m_TestDataRoot = root;
      m_OriginalTestDataItem = original;
      m_NewTestDataItem = newItem;
      m_CurrentDataItemInstance = currentDataItemInstance;
    }

    protected override CommandResult Do()
    {
      if (m_CurrentDataItemInstance == null || m_NewTestDataItem == null || m_OriginalTestDataItem == null)
      {
        return CommandResult.Canceled;
      }

      return CommandResult.Success;
    }

    protected override Boolean Undo()
    {
      if (m_CurrentDataItemInstance == null || m_NewTestDataItem == null || m_OriginalTestDataItem == null)
      {
        return false;
      }

      // The original's properties are copied onto the existing instance, so the object the tree
      // already holds is the one that changes.
      m_CurrentDataItemInstance.SetProperties(m_OriginalTestDataItem);
      m_TestDataRoot.FireCollectionChangedEvent(null);
      return true;
    }

    protected override Boolean Redo()
    {
      m_CurrentDataItemInstance.SetProperties(m_NewTestDataItem);
      m_TestDataRoot.FireCollectionChangedEvent(null);
      return true;
    }
  }
}
