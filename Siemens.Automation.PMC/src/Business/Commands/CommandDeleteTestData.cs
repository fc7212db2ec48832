/*
 * Deletes a list of test data results from a test data root as one undoable macro, whose child
 * command reorganizes the root afterwards.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;

using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandDeleteTestData : CommandMacro
	{
		private readonly List<TestDataResult> m_ItemsToDelete;

		private readonly TestDataRoot m_TestDataRoot;

		public CommandDeleteTestData(TestDataRoot dataRoot, List<TestDataResult> itemsToDelete, ITestDataVisitor reorganizeVisitor) : base(() => Resources.CommandDeleteBreakerTestReport_Text, CommandType.Normal)
		{
			m_TestDataRoot = dataRoot;
			m_ItemsToDelete = itemsToDelete;
			base.Add(new CommandReorganizeTestDataRoot(reorganizeVisitor, dataRoot));
		}

		/// <summary>
		/// Deletion runs before base.Do so the reorganize child works on the reduced data. Undo
		/// restores the same stored items before undoing the children, and Redo deletes them again.
		/// </summary>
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
