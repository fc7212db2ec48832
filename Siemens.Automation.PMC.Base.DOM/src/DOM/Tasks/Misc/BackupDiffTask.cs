/*
 * Defines a serializable task with a fixed name and description, assigned to the database
 * execution group.
 */
using System;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.Misc
{
    [Serializable()]
    public class BackupDiffTask : Task
    {
        #region ctor
        public BackupDiffTask()
            : base("BackupDiffTask", "task for creating a differential backup  of the archive")
        {
            // The group is set once here and is not changed elsewhere in this class.
            ExecutionGroup = ExecutionGroupEnum.Database;
        }
        #endregion

        public override ConfigurableElement PMCClone()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
