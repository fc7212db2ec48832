/*
 * Has a visitor reorganize a test data root and records which results it reported as added and
 * deleted. Undo and Redo can then flip their IsDeleted flags without visiting again. Each step
 * ends by raising the root's collection changed event with a null argument.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
    using Siemens.Automation.PMC.Properties;
    using System.Linq;
    using System.Collections.Generic;

    public class CommandReorganizeTestDataRoot3WA : CommandBase
    {
        private readonly ITestDataVisitor m_ReorganizeVisitor;
        private readonly TestDataRoot m_TestDataRoot;
        /// <summary>
        /// Results the visitor reported as added; both lists are replaced on each Do.
        /// </summary>
        private List<TestDataResult> m_Added = new List<TestDataResult>();
        private List<TestDataResult> m_Deleted = new List<TestDataResult>();

        public CommandReorganizeTestDataRoot3WA(ITestDataVisitor reorganizeVisitor, TestDataRoot testDataRoot)
          : base(() => Resources.CommandReorganizeTestDataRoot_Text
            , CommandType.Normal)
        {
            m_ReorganizeVisitor = reorganizeVisitor;
            m_TestDataRoot = testDataRoot;
        }

        protected override CommandResult Do()
        {
            // Because these are dictionaries, each uint key holds one result, and only the values
            // are kept.
            var deleted = new Dictionary<uint, TestDataResult>();
            var added = new Dictionary<uint, TestDataResult>();
            m_TestDataRoot.AcceptVisitor(m_ReorganizeVisitor, added, deleted);
            m_Deleted = deleted.Values.ToList();
            m_Added = added.Values.ToList();
            m_TestDataRoot.FireCollectionChangedEvent(null);
            return CommandResult.Success;
        }

        protected override bool Redo()
        {
            // Reapplies the recorded outcome: deleted results are hidden again and added ones are
            // shown.
            m_Deleted.ForEach(x => x.IsDeleted = true);
            m_Added.ForEach(x => x.IsDeleted = false);
            m_TestDataRoot.FireCollectionChangedEvent(null);
            return base.Undo();
        }

        protected override bool Undo()
        {
            // Inverts the outcome: deleted results reappear and added ones are hidden.
            m_Deleted.ForEach(x => x.IsDeleted = false);
            m_Added.ForEach(x => x.IsDeleted = true);
            m_TestDataRoot.FireCollectionChangedEvent(null);
            return base.Undo();
        }
    }
}
