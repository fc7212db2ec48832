/*
 * Runs a reorganizing visitor over a test data root that fills dictionaries of added and deleted
 * results, and keeps those results so Undo and Redo can toggle their IsDeleted flags instead of
 * removing objects. Do, Undo and Redo each end by raising the root's collection changed event with
 * null.
 */
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Commands
{
   public class CommandReorganizeTestDataRoot : CommandBase
   {
      private readonly ITestDataVisitor m_ReorganizeVisitor;
      private readonly TestDataRoot m_TestDataRoot;

      /// <summary>
      /// Results the visitor added; Undo flags them deleted and Redo clears the flag.
      /// </summary>
      private List<TestDataResult> m_Added = new List<TestDataResult>();
      /// <summary>
      /// Results the visitor removed; Undo clears their flag and Redo sets it again.
      /// </summary>
      private List<TestDataResult> m_Deleted = new List<TestDataResult>();

      public CommandReorganizeTestDataRoot(ITestDataVisitor reorganizeVisitor, TestDataRoot testDataRoot)
         : base(() => Resources.CommandReorganizeTestDataRoot_Text, CommandType.Normal)
      {
         m_ReorganizeVisitor = reorganizeVisitor;
         m_TestDataRoot = testDataRoot;
      }

      protected override CommandResult Do()
      {
         var added = new Dictionary<uint, TestDataResult>();
         var deleted = new Dictionary<uint, TestDataResult>();

         // The visitor gets both dictionaries in one object array, added first and deleted second;
         // this order is the contract the visitor reads.
         m_TestDataRoot.AcceptVisitor(m_ReorganizeVisitor, new object[] { added, deleted });

         // Only the values are kept; the uint keys serve the visitor alone.
         m_Deleted = deleted.Values.ToList();
         m_Added = added.Values.ToList();

         m_TestDataRoot.FireCollectionChangedEvent(null);

         return CommandResult.Success;
      }

      protected override bool Undo()
      {
         // Because results are only flagged, the same objects can be toggled back and forth on
         // repeated undo and redo.
         m_Deleted.ForEach(x => x.IsDeleted = false); // Wiederherstellen
         m_Added.ForEach(x => x.IsDeleted = true); // Löschen

         m_TestDataRoot.FireCollectionChangedEvent(null);

         return base.Undo();
      }

      protected override bool Redo()
      {
         m_Deleted.ForEach(x => x.IsDeleted = true); // Löschen
         m_Added.ForEach(x => x.IsDeleted = false); // Wiederherstellen

         m_TestDataRoot.FireCollectionChangedEvent(null);

         return base.Undo();
      }
   }
}
