/*
 * Runs a device configuration upload as a confirmed, time-limited and retryable action. After the
 * user confirms, each attempt runs ExecActionAndWait on its own worker thread. The UI thread polls
 * that thread every 100 ms, advances the status bar and forcibly aborts it once Action.Timeout has
 * passed. On failure the user can retry, which repeats only the base preparation, or decline,
 * which runs the connected device's Disconnect action. FinalizeAction then applies the
 * RemovedModules and AddedModules parameters to the hardware tree through commands, reports the
 * outcome and raises the finished event. The outcome comes from the inherited wasSuccessful flag,
 * which this file only reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Powerconfig.Base.Dialogs;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.Datatypes;
using System.Windows.Forms.Design;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Util;
using System.Collections;
using Siemens.Automation.PMC.Properties;


namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    /// <summary>
    /// Implements the upload configuration strategy.
    /// </summary>
    [CommandNames(new String[] { "UploadConfiguration" })]
    class UploadConfigurationStrategy : DeviceActionStrategy
    {
		/// <summary>
		/// Initializes a new instance of <see cref="UploadConfigurationStrategy"/>.
		/// </summary>
		/// <param name="action">The device action to upload the configuration.</param>
		/// <param name="dev">The respective device.</param>
        public UploadConfigurationStrategy(IDeviceAction action, Device dev)
            : base(action, dev)
        {
        }

		/// <summary>
		/// Sets up relevant action parameters.
		/// </summary>
		/// <returns>True if action preparation was successful. False otherwise.</returns>
        protected override bool PrepareAction()
        {
            // The confirmation question is shown only when base preparation succeeded; otherwise
            // false is returned without asking.
            bool returnValue = base.PrepareAction();
            if (returnValue)
            {
                DialogResult result = MessageBox.Show(Resources.PconfUploadConfigurationQuestion, Resources.PconfUploadConfigurationActionName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                Action.State = Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionStateEnum.Executing;

                // Only Yes counts as confirmation; No makes Execute skip the upload, the
                // finalization and the finished event.
                returnValue = result == DialogResult.Yes;
            }
            return returnValue;
        }

		/// <summary>
		/// Executes the strategy which means to upload the configuration of the device.
		/// </summary>
        public override void Execute()
        {
            // A failed Action.Prepare ends Execute at once, so FinalizeAction never runs and no
            // finished event is raised.
            if (!Action.Prepare())
            {
                return;
            }

            bool prepareSuccess;
            try
            {
                prepareSuccess = this.PrepareAction();
            }
            catch (ActionParameterNotFoundException notFoundExc)
            {
                // A missing parameter is logged and rethrown as a plain Exception carrying the
                // same localized text; the original exception is not attached as the inner
                // exception.
                logger.Error(string.Format(Resources.DeviceActionParameterNotPresent, notFoundExc.Param));
                throw new Exception(string.Format(Resources.DeviceActionParameterNotPresent, notFoundExc.Param));
            }

            if (prepareSuccess)
            {
                bool aborted = false;
                bool tryAgain = false;
                // The dialog and the status bar presenter are created once and shared by every
                // retry attempt.
                this.blockingDlg = new BlockingDialog(Action.LocalizedName);
                PconfStatusbarPresenter statusbarPresenter = PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter;
                do
                {
                    // Each attempt needs a new Thread, because a Thread object can be started only
                    // once.
                    Thread uploadThread = new Thread(ExecActionAndWait);
                    // we do not use invoke to execute task on UI thread since device driver operations are process intensive and
                    // should always be done in dedicated thread, for example: Scrolling with gripping the scroller is possible while
                    // using UI thread for device operations (will make the UI sluggish)
                    uploadThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                    // The deadline is recomputed for every attempt. For example, a 30 s Timeout
                    // allows about 300 polls of 100 ms before the forced abort.
                    DateTime projectedAbortDateTime = DateTime.Now;

                    // abort once the action timeout has passed
                    projectedAbortDateTime = projectedAbortDateTime.Add(Action.Timeout);

                    uploadThread.Start();
                    while (true)
                    {
                        // Join(100) returns true once the worker has ended, so aborted stays true
                        // only while it is still running. If the deadline branch breaks out,
                        // aborted keeps that true value for FinalizeAction.
                        aborted = !uploadThread.Join(100);
                        if (!aborted)
                        {
                            break;
                        }

                        // The check runs only after a poll found the worker still alive, so an
                        // upload that ends just at the deadline is not aborted.
                        if (projectedAbortDateTime < DateTime.Now)
                        {
                            // after some time the upload thread is aborted forcefully
                            uploadThread.Abort();
                            // The wait after Abort is bounded by AbortTimeout, and its result is
                            // ignored.
                            uploadThread.Join(Action.AbortTimeout);
                            break;
                        }
                        // The progress bar advances one step per unfinished 100 ms poll.
                        statusbarPresenter.IncrementProgressBarValue();
                    }
                    statusbarPresenter.StopProgressBar();
                    // wasSuccessful is checked after a forced abort too, so a timed-out attempt
                    // can also lead to the retry question.
                    if (!wasSuccessful)
                    {
                        // The failure text from the FeedbackInfoFail parameter is shown above the
                        // retry question.
                        tryAgain = MessageBox.Show((String)this.getParameter<String>("FeedbackInfoFail") + "\n" + Resources.PconfTryAgainUploadQuestion, Resources.PconfUploadConfigurationActionName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
                        if (!tryAgain)
                        {
                            // Declining a retry disconnects the device and ignores the result, but
                            // FinalizeAction still runs below.
                            this.ExecuteDisconnectStrategy();
                            break;
                        }
                        // A retry repeats only the base preparation, without the confirmation
                        // dialog. If that preparation fails, the loop ends and the last attempt's
                        // result is finalized.
                        if (!base.PrepareAction())
                        {
                            break;
                        }
                    }
                    else
                    {
                        tryAgain = false;
                    }
                }
                while(tryAgain);

                statusbarPresenter.StopProgressBar();

                // Once the user has confirmed, this runs exactly once, whatever the outcome of the
                // attempts.
                FinalizeAction(aborted);
            }
        }

        // Returns true when no device is connected, since there is nothing to disconnect. Returns
        // false when the connected device offers no Disconnect action. Otherwise it returns the
        // Disconnect strategy's own result.
        private bool ExecuteDisconnectStrategy()
        {
            Device device = this.pconfController.PconfTreePresenter.GetConnectedDevice();            
            if (device != null)
            {
                IDeviceAction action = GetDisconnectAction(device.DeviceConfig.ActionProvider);
                if (action != null)
                {
                    DeviceActionStrategy strategy = PconfStrategyProvider.getStrategy("Disconnect", action, device);
                    strategy.Execute();
                    return strategy.WasSuccessful;
                }
                return false;
            }
            return true;
        }

        // Returns the first action named exactly "Disconnect" (case-sensitive), or null when the
        // provider has none.
        private IDeviceAction GetDisconnectAction(IDeviceActionProvider provider)
        {
            IEnumerator<IDeviceAction> enumActions = provider.GetActions();

            while (enumActions.MoveNext())
            {
                if (enumActions.Current.Name == "Disconnect")
                {
                    return enumActions.Current;
                }
            }

            return null;
        }

		/// <summary>
		/// Finalizes things after configuration upload was performed.
		/// </summary>
		/// <param name="Aborted">True if configuration upload was aborted. False otherwise.</param>
        protected override void FinalizeAction(bool Aborted)
        {
            // Removals are applied before additions. A null list or a null entry is skipped. Both
            // lists are applied whatever the upload's outcome.
            List<IDeviceModuleConfig> removedModules = (List<IDeviceModuleConfig>)this.getParameter<List<IDeviceModuleConfig>>("RemovedModules");
            if (removedModules != null)
            {
                foreach (IDeviceModuleConfig remConfig in removedModules)
                {
                    if (remConfig != null)
                    {
                        BaseNode oldnode = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.HWTree.GetNodeWithDataID(remConfig.ID);
                        // The parent is this strategy's own device node, looked up again for each
                        // removed module.
                        BaseNode parent = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.HWTree.GetNodeWithDataID(this.Device.ID);                        
                        CmdDeleteNodeAndRemoveElement cmdRemNode = CmdDeleteNodeAndRemoveElement.Create(WorkbenchSingleton.Instance.ActiveProjectContainer.Project, WorkbenchSingleton.Instance.ActiveProjectContainer.Project.HWTree, oldnode, parent, true, false, true, null);
                        cmdRemNode.ExecuteCommand();
                    }
                }
            }

            List<IDeviceModuleConfig> addedModules = (List<IDeviceModuleConfig>)this.getParameter<List<IDeviceModuleConfig>>("AddedModules");
            if (addedModules != null)
            {
                foreach (IDeviceModuleConfig add in addedModules)
                {
                    if (add != null)
                    {
                        // Each added module config becomes a module of this.Device with a new node
                        // in the hardware tree.
                        CmdCreateDeviceModuleAndCreateNode cmdAddModule = new CmdCreateDeviceModuleAndCreateNode(WorkbenchSingleton.Instance.ActiveProjectContainer.Project, this.Device, add, WorkbenchSingleton.Instance.ActiveProjectContainer.Project.HWTree, null);
                        cmdAddModule.ExecuteCommand();
                    }
                }
            }

            this.DisplayStatusBarText(Resources.PconfConfigurationUploadedMessage, Aborted);

			// Success needs both the inherited flag and no forced abort. For example, a worker
			// that finished successfully after a deadline abort still reports failure.
			if(wasSuccessful && !Aborted)
            {
                MessageBox.Show(Resources.PconfConfigurationUploadedMessage, Resources.PconfUploadConfigurationActionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this.GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			// The event carries the same combined result that the message box reported.
			FinishedEventArgs args = new FinishedEventArgs(Action, this.wasSuccessful && !Aborted);
            Fire_ActionFinishedEvent(args);
        }
    } // ends class UploadConfigurationStrategy
} // ends namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
