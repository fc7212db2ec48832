/*
 * Base class that runs a subsystem through a fixed lifecycle. Each public call checks the current
 * state, logs, calls the matching abstract hook that the subclass implements, and then moves the
 * state. The accepted order is DownloadStart from Running or Stopped into Downloading, then any
 * number of Update calls while Downloading, then DownloadEnd into Running. Stop is accepted from
 * Running or Stopped, and Reset only from Stopped. Every public call locks on the instance, so the
 * calls and their hooks never overlap for one manager. A hook's exception is logged in full and
 * rethrown to the caller.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOM.Runtime
{
    public abstract class Manager
    {
        // Logging
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only the API methods below assign this, always under the instance lock. Until one does,
        /// it holds the enum's default value, which must be Running or Stopped for DownloadStart or
        /// Stop to be accepted.
        /// </summary>
        private SubsystemStateEnum state;
        /// <summary>
        /// Receives the previous state on each transition, so after Stop is called from Stopped
        /// both fields read Stopped. Reset and Update leave both fields untouched.
        /// </summary>
        private SubsystemStateEnum oldState;

        // Methods
        protected abstract string SubsystemName { get; }
        /// <summary>
        /// The hooks run inside the lock after the state check passes and before either field
        /// changes, so inside a hook State is still the state the call started from.
        /// </summary>
        protected abstract void DownloadStartSub();
        protected abstract void DownloadEndSub();
        protected abstract void ResetSub();
        protected abstract void UpdateSub(ProjectBase newProject, ProjectComparer oldToNew);
        protected abstract void StopSub();

        #region Properties
        protected SubsystemStateEnum State
        {
            get
            {
                return state;
            }
        }

        protected SubsystemStateEnum OldState
        {
            get
            {
                return oldState;
            }
        }

        #endregion //Properties

        #region API

        public void DownloadStart()
        {
            lock (this)
            {
                if ((state != SubsystemStateEnum.Running) && (state != SubsystemStateEnum.Stopped))
                {
                    throw new InvalidStateException("Calling DownloadStart only allowed from running or stopped state. Current state: " + state);
                }

                try
                {
                    logger.Info("Download start " + SubsystemName + "...");
                    DownloadStartSub();
                    // The transition is recorded only after the hook returns, so a concurrent
                    // caller blocked on the lock sees Downloading once it gets in.
                    oldState = state;
                    state = SubsystemStateEnum.Downloading;
                    logger.Info("Download start " + SubsystemName + " successful.");
                }
                catch (Exception ex)
                {
                    logger.Error("Download start " + SubsystemName + " FAILED.");
                    logger.Error("Problem: " + ex.Message);
                    logger.Debug(ex);
                    // The state moves to Downloading on failure too, so after a failed start only
                    // Update and DownloadEnd are accepted, and a repeated DownloadStart throws
                    // InvalidStateException.
                    oldState = state;
                    state = SubsystemStateEnum.Downloading;
                    throw;
                }
            }
        }

        public void DownloadEnd()
        {
            lock (this)
            {
                if (state != SubsystemStateEnum.Downloading)
                {
                    throw new InvalidStateException("Calling DownloadEnd only allowed from download state. Current state: " + state);
                }

                try
                {
                    logger.Info("Download end " + SubsystemName + "...");
                    DownloadEndSub();
                    oldState = state;
                    state = SubsystemStateEnum.Running;
                    logger.Info("Download end " + SubsystemName + " successful.");
                }
                catch (Exception ex)
                {
                    logger.Error("Download end " + SubsystemName + " FAILED.");
                    logger.Error("Problem: " + ex.Message);
                    logger.Debug(ex);
                    // Even when DownloadEndSub throws, the state becomes Running, so retrying
                    // DownloadEnd is rejected while DownloadStart or Stop are accepted.
                    oldState = state;
                    state = SubsystemStateEnum.Running;
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs ResetSub without changing State or OldState, so Reset can be called any number of
        /// times while Stopped.
        /// </summary>
        public void Reset()
        {
            lock (this)
            {
                if (state != SubsystemStateEnum.Stopped)
                {
                    throw new InvalidStateException("Calling Reset only allowed from stopped state. Current state: " + state);
                }

                try
                {
                    logger.Info("Resetting " + SubsystemName + "...");
                    ResetSub();
                    logger.Info("Resetting " + SubsystemName + " successful.");
                }
                catch (Exception ex)
                {
                    logger.Error("Resetting " + SubsystemName + " FAILED.");
                    logger.Error("Problem: " + ex.Message);
                    logger.Debug(ex);
                    throw;
                }
            }
        }

        public void Stop()
        {
            lock (this)
            {
                if ((state != SubsystemStateEnum.Running) && (state != SubsystemStateEnum.Stopped))
                {
                    throw new InvalidStateException("Calling Stop only allowed from running or stopped state. Current state: " + state);
                }

                try
                {
                    logger.Info("Stopping " + SubsystemName + "...");
                    StopSub();
                    oldState = state;
                    state = SubsystemStateEnum.Stopped;
                    logger.Info("Stopping " + SubsystemName + " successful.");
                }
                catch (Exception ex)
                {
                    logger.Error("Stopping " + SubsystemName + " FAILED.");
                    logger.Error("Problem: " + ex.Message);
                    logger.Debug(ex);
                    // A failed StopSub still leaves the state Stopped, which lets Reset run next.
                    oldState = state;
                    state = SubsystemStateEnum.Stopped;
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes both arguments straight to UpdateSub and leaves the state at Downloading, so
        /// several updates may follow one DownloadStart.
        /// </summary>
        public void Update(ProjectBase newProject, ProjectComparer oldToNew)
        {
            lock (this)
            {
                if (state != SubsystemStateEnum.Downloading)
                {
                    throw new InvalidStateException("Calling Update only allowed from downloading state. Current state: " + state);
                }

                try
                {
                    logger.Info("Update " + SubsystemName + "...");
                    // The duration is measured with the wall-clock DateTime.Now, so the logged
                    // seconds shift if the system clock is adjusted while UpdateSub runs.
                    DateTime start = DateTime.Now;
                    UpdateSub(newProject, oldToNew);
                    DateTime end = DateTime.Now;
                    TimeSpan diff = end - start;
                    logger.Info("Update " + SubsystemName + " successful. Took " + diff.TotalSeconds+ " seconds.");
                }
                catch (Exception ex)
                {
                    logger.Error("Update " + SubsystemName + " FAILED.");
                    logger.Error("Problem: " + ex.Message);
                    logger.Debug(ex);
                    throw;
                }
            }
        }

        #endregion //API

    }
}
