/*
 * Abstract base for work tied to a due time. It keeps the DueTask it was created for, exposes that
 * task and its DueTime to subclasses, and leaves the actual work to Execute.
 */
using System;
using System.Reflection;
using Siemens.Automation.PMC.Base.Runtime;
using log4net;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.Runtime.Tasks
{
    public abstract class RuntimeTask
    {
        #region Fields

        private DueTask dueTask;

        #endregion

        #region Constructors

        public RuntimeTask(DueTask due)
        {
            dueTask = due;
        }

        #endregion

        #region Protected Fields

        /// <summary>
        /// Static, so one log4net logger is shared by all subclasses and named after RuntimeTask,
        /// since GetCurrentMethod runs inside this class's type initializer.
        /// </summary>
        protected static readonly ILog logger = LogManager.GetLogger(
            MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Protected Properties

        protected DateTime dueAt
        {
            get { return dueTask.DueTime; }
        }

        protected DueTask DueTask
        {
            get { return dueTask; }
        }

        #endregion

        #region Public Abstract Methods

        public abstract void Execute();

        #endregion
    }
}
