/*
 * Deletes a set of breaker test results from a test data root and then runs a reorganize step,
 * which is this macro's only child. Do and Redo delete the items before the child runs. Undo
 * restores them before the child's undo runs.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
    using Siemens.Automation.PMC.Properties;
    using System.Collections.Generic;

    public class CommandDeleteTestDataSentron3WA : CommandMacro
    {
        private readonly List<TestDataResult> m_ItemsToDelete;
        private readonly TestDataRoot m_TestDataRoot;

        public CommandDeleteTestDataSentron3WA(TestDataRoot dataRoot, List<TestDataResult> itemsToDelete, ITestDataVisitor reorganizeVisitor)
          : base(() => Resources.CommandDeleteBreakerTestReport_Text
            , CommandType.Normal)
        {
            m_TestDataRoot = dataRoot;
            m_ItemsToDelete = itemsToDelete;

            // The reorganize command works on the same data root and does nothing until this
            // macro's base Do runs it.
            Add(new CommandReorganizeTestDataRoot3WA(reorganizeVisitor, dataRoot));
        }

        protected override CommandResult Do()
        {
            m_TestDataRoot.Delete(m_ItemsToDelete);
            return base.Do();
        }

        protected override bool Undo()
        {
            m_TestDataRoot.UnDelete(m_ItemsToDelete);
            return base.Undo();
        }

        protected override bool Redo()
        {
            m_TestDataRoot.Delete(m_ItemsToDelete);
            return base.Redo();
        }
    }
}
