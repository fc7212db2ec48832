using System;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.CostCenters;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.Misc
{
    /// <summary>
    /// This class represents the task for creating a backup of the log files of the archive.
    /// </summary>
    [Serializable]
    public class BackupLogTask : Task
    {
        #region Constructors (1)

        /// <summary>
        /// Creates a new instance of class Siemens.Automation.PMC.Base.DOM.Tasks.Misc.BackupLogTask (see <see cref="Task"/>).
        /// </summary>
        public BackupLogTask()
            : base("BackupLogTask", "task for creating a backup of the log files of the archive")
        {
            // Backups run in the database execution group.
            ExecutionGroup = ExecutionGroupEnum.Database;
        }

        #endregion Constructors

        #region	Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// See <see cref="ConfigurableElement.PMCClone"/>
        /// </summary>
        /// <returns></returns>
        public override ConfigurableElement PMCClone()
        {
            // should not be cloned
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion Methods
    }
}
