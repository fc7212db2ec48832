/*
 * Wraps the abstract Execute and UnExecute hooks in public entry points that add logging and
 * rollback bookkeeping. Subclasses push each sub-command they complete onto one of two stacks. If
 * the hook throws, the stack is popped so completed sub-commands are reversed newest first, and
 * the exception is rethrown. Each stack is cleared before and after a run, so it holds only the
 * current call's sub-commands.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Base class of all commands. Sub commands executed inside a command are
    /// collected so that they can be rolled back when the command fails.
    /// </summary>
    [Serializable]
    public abstract class CommandBase
    {
        #region instance variables

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private object navigationObject;

        /// <summary>
        /// executedCommands serves ExecuteCommand and unExecutedCommands serves UnExecuteCommand.
        /// Stacks give the last-in, first-out order rollback needs.
        /// </summary>
        private Stack<CommandBase> executedCommands = new Stack<CommandBase>();
        private Stack<CommandBase> unExecutedCommands = new Stack<CommandBase>();

        #endregion instance variables

        #region constructors

        /// <summary>
        /// Create an instance of the class.
        /// </summary>
        /// <param name="navigationObject">navigation object of the command</param>
        public CommandBase(object navigationObject)
        {
            this.navigationObject = navigationObject;
        }

        #endregion constructors

        #region abstract members

        protected abstract void Execute();

        protected abstract void UnExecute();

        public abstract ResourceText TypeName
        {
            get;
        }

        #endregion abstract members

        #region properties

        public object NavigationObject
        {
            get { return navigationObject; }
        }

        #endregion properties

        #region public methods

        /// <summary>
        /// Executes the command; on failure the executed sub commands are rolled back.
        /// </summary>
        public void ExecuteCommand()
        {
            // Clearing the stack before Execute ensures only sub-commands pushed during this run
            // are undone.
            PreProcessingExecute();
            try
            {
                Execute();
            }
            catch (Exception ex)
            {
                logger.Error("Execution of " + this.ToString() + " is failed.", ex);
                // Rollback runs before the rethrow, so the caller gets the original exception with
                // completed work already reversed. Example: if two sub-commands were pushed and a
                // third throws, the second is unexecuted, then the first. If a rollback step
                // itself throws, that exception propagates instead and the remaining entries stay
                // on the stack.
                RollbackExecutedCommands();
                throw;
            }
            // Reached only on success, and it empties the stack again.
            PostProcessingExecute();
        }

        /// <summary>
        /// Unexecutes the command; on failure the unexecuted sub commands are rolled back.
        /// </summary>
        public void UnExecuteCommand()
        {
            PreProcessingUnExecute();
            try
            {
                UnExecute();
            }
            catch (Exception ex)
            {
                // This mirrors ExecuteCommand: sub-commands already unexecuted in this run are
                // re-executed newest first, then the exception is logged and rethrown.
                RollbackUnExecutedCommands();
                logger.Error("UnExecution of " + this.ToString() + " is failed.", ex);
                throw;
            }
            PostProcessingUnExecute();
        }

        public override string ToString()
        {
            // Subclasses override this. The text appears in every log message written by the
            // methods below.
            return "CommandBase is super class thus it has no content";
        }

        #endregion public methods

        #region rollback

        private void PreProcessingExecute()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Execute " + this.ToString());
            }
            ResetExecutedCommandCollectionForRollback();
        }

        private void PostProcessingExecute()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Execution of " + this.ToString() + " is succeeded.");
            }
            ResetExecutedCommandCollectionForRollback();
        }

        private void PreProcessingUnExecute()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UnExecute " + this.ToString());
            }
            ResetUnExecutedCommandCollectionForRollback();
        }

        private void PostProcessingUnExecute()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UnExecution of " + this.ToString() + " is succeeded.");
            }
            ResetUnExecutedCommandCollectionForRollback();
        }

        private void ResetExecutedCommandCollectionForRollback()
        {
            executedCommands.Clear();
        }

        /// <summary>
        /// Subclasses call this right after each sub-command succeeds. A sub-command that is never
        /// pushed is not reversed when a later step fails.
        /// </summary>
        protected void AddNewExecutedCommandForRollback(CommandBase cmd)
        {
            executedCommands.Push(cmd);
        }

        private void RollbackExecutedCommands()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Execution-Rollback for " + this.ToString() + "is started. NumberOfSubCommandsToBeRollbacked:" + executedCommands.Count);
            }
            // Null entries are skipped rather than stopping the rollback.
            while (executedCommands.Count > 0)
            {
                CommandBase commandToRollback = executedCommands.Pop();
                if (commandToRollback == null)
                {
                    continue;
                }
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("[Execution-Rollback] Try to unexecute " + commandToRollback.ToString());
                }
                // Calls the sub-command's protected UnExecute directly rather than
                // UnExecuteCommand, so the sub-command's own logging and failure rollback are not
                // applied.
                commandToRollback.UnExecute();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("[Execution-Rollback]" + commandToRollback.ToString() + " is unexecuted successfuly.");
                }
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Execution-Rollback for " + this.ToString() + "is completed successfuly. NumberOfRollbackedSubCommands:" + executedCommands.Count);
            }
        }

        private void ResetUnExecutedCommandCollectionForRollback()
        {
            unExecutedCommands.Clear();
        }

        protected void AddNewUnExecutedCommandForRollback(CommandBase cmd)
        {
            unExecutedCommands.Push(cmd);
        }

        private void RollbackUnExecutedCommands()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UnExecution-Rollback for " + this.ToString() + "is started. NumberOfSubCommandsToBeRollbacked:" + unExecutedCommands.Count);
            }
            while (unExecutedCommands.Count > 0)
            {
                CommandBase commandToRollback = unExecutedCommands.Pop();
                if (commandToRollback == null)
                {
                    continue;
                }
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("[UnExecution-Rollback] Try to execute " + commandToRollback.ToString());
                }
                // Calls Execute directly, not ExecuteCommand, for the same reason as the execution
                // rollback.
                commandToRollback.Execute();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("[UnExecution-Rollback]" + commandToRollback.ToString() + " is executed successfuly.");
                }
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UnExecution-Rollback for " + this.ToString() + "is completed successfuly. NumberOfRollbackedSubCommands:" + unExecutedCommands.Count);
            }
        }

        #endregion rollback
    }
}
