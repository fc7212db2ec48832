/*
 * Runs the DownloadConfiguration device action. Preparation first asks the user to confirm, then
 * checks that the connected device's slot 1 module type matches one of the configured modules.
 * Execute then runs the action on a worker thread and polls it to drive the status bar progress,
 * aborting the worker once the action's timeout passes. On failure the user can retry, which
 * repeats only the base preparation, or decline, which runs the Disconnect strategy.
 * FinalizeAction reports the outcome through the status bar, a message box and the finished event,
 * all based on the inherited wasSuccessful flag.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Base.Interfaces;
using System.Threading;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Powerconfig.Base.Dialogs;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes;

#endregion

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    [CommandNames(new string[] { "DownloadConfiguration" })]
    class DownloadConfigurationStrategy: DeviceActionStrategy
    {
        
        public DownloadConfigurationStrategy(IDeviceAction action, Device dev) : base(action, dev) { }

        protected override bool PrepareAction()
        {
            bool retVal = base.PrepareAction();
            if (retVal)
            {
                DialogResult msgboxResult = MessageBox.Show(Properties.Resources.PconfDownloadConfigurationQuestion,
                    Properties.Resources.PconfDownloadConfigurationActionName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // The state becomes Executing whichever button the user picks. It is not set when
                // base preparation fails.
                Action.State = DeviceActionStateEnum.Executing;
                retVal = msgboxResult == DialogResult.Yes;
            }
            //wait on config page to be loaded
            Thread.Sleep(500);
            // The short-circuit runs the module check only after base preparation succeeded and
            // the user answered Yes. The sleep above still runs in every case.
            retVal = retVal && IsConfigurationValid();
            return retVal;
        }

        private bool IsConfigurationValid()
        {
            //invalid configuration might throw exceptoins during passivation in strategy, so check this prior passivation                
            bool retVal = false;
            // Without a connected device the result stays false, so the download is not started.
            Device connectedDevice = pconfController.PconfTreePresenter.GetConnectedDevice();
            if (connectedDevice != null)
            {
                retVal = IsModuleTypeValid(connectedDevice);

                if (!retVal)
                {
                    // The failure text is stored on the provider's action named
                    // DownloadConfiguration, so the later failure report has a reason to show.
                    IDeviceAction downloadConfigAction = GetDownloadConfigAction(connectedDevice.DeviceConfig.ActionProvider);
                    if (downloadConfigAction != null)
                    {
                        downloadConfigAction.Parameters["FeedbackInfoFail"].Value = 
                        Properties.Resources.PconfConfigurationInvalidModuleTypeMessage;
                    }
                }
            }
            return retVal;
        }

        private bool IsModuleTypeValid(Device connectedDevice)
        {
            bool retVal = false;
            // A device that is not online fails the check.
            IOnlineDevice device = connectedDevice.DeviceConfig.OnlineDevice;
            if (device != null)
            {
                Slot1ModuleType slot1ModuleType = device.GetSlot1ModuleType();
                IDeviceModuleConfigProvider moduleConfigProvider = connectedDevice.DeviceConfig;
                // An unknown slot type or an empty module list is accepted. Otherwise some
                // configured module must match. For example, slot type A with modules {B, C}
                // leaves the result false.
                if (slot1ModuleType == Slot1ModuleType.Unknown || moduleConfigProvider.DeviceModules.Count == 0)
                {
                    retVal = true;
                }
                // The loop does not stop at the first match. Any single match makes the result
                // true.
                foreach (IDeviceModuleConfig deviceModuleConfig in moduleConfigProvider.DeviceModules.Values)
                {
                    if (deviceModuleConfig.DeviceModuleType.Equals(slot1ModuleType))
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        private IDeviceAction GetDownloadConfigAction(IDeviceActionProvider provider)
        {
            // Returns the first action whose name matches exactly, or null when there is none.
            IEnumerator<IDeviceAction> actions = provider.GetActions();
            while (actions.MoveNext())
            {
                if (actions.Current.Name == "DownloadConfiguration")
                {
                    return actions.Current;
                }
            }
            return null;
        }

        public override void Execute()
        {
            PconfStatusbarPresenter statusbarPresenter = PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter;

            // If Action.Prepare fails, nothing is shown and FinalizeAction is not called.
            if (Action.Prepare())
            {
                bool retVal;
                try
                {
                    retVal = PrepareAction();
                }
                catch (ActionParameterNotFoundException e)
                {
                    // The missing parameter is logged and then rethrown as a general Exception
                    // with the same text.
                    logger.Error(String.Format(Properties.Resources.DeviceActionParameterNotPresent, e.Param));

                    throw new Exception(String.Format(Properties.Resources.DeviceActionParameterNotPresent, e.Param));
                }

                if (retVal)
                {
                    bool wasAborted = false;
                    bool tryAgain = false;

                    blockingDlg = new BlockingDialog(Action.LocalizedName);
                    do
                    {
                        // A new thread is created for each attempt because a finished thread
                        // cannot be started again. The UI culture is copied so that localized text
                        // in the worker matches the caller.
                        Thread worker = new Thread(ExecActionAndWait);
                        worker.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                        DateTime abortTimeout = DateTime.Now;
                        // The deadline counts from this attempt's start. For example, a 30 s
                        // Timeout allows about 300 polls of 100 ms, and each poll advances the
                        // progress bar.
                        abortTimeout = abortTimeout.Add(Action.Timeout);
                        worker.Start();
                        //monitor if worker has finished regulary, monitor timeout and incremement progress bar
                        while (true)
                        {
                            // Join returns true once the worker has ended. wasAborted is therefore
                            // true while the worker is still running, and it stays true when the
                            // loop exits through the timeout branch.
                            wasAborted = !worker.Join(100);
                            if (!wasAborted)
                            {
                                break;
                            }
                            if (abortTimeout < DateTime.Now)
                            {
                                // After Abort, the worker gets up to AbortTimeout to end before
                                // the monitor moves on.
                                worker.Abort();
                                worker.Join(Action.AbortTimeout);
                                break;
                            }
                            statusbarPresenter.IncrementProgressBarValue();
                        }
                        statusbarPresenter.StopProgressBar();

                        //action failed: ask for retry
                        if (!wasSuccessful)
                        {
                            // The stored failure reason is shown together with the retry question.
                            tryAgain = MessageBox.Show(getParameter<string>("FeedbackInfoFail") + "\n" +
                                Properties.Resources.PconfTryAgainDownloadQuestion,
                                Properties.Resources.PconfDownloadConfigurationActionName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                            if (!tryAgain)
                            {
                                //session is active, we have to disconnect before displaying failed message, if download is aborted
                                ExecuteDisconnectStrategy();
                                break;
                            }
                            //try again
                            else
                            {
                                // A retry repeats only base preparation, not the confirmation or
                                // the module check. The continue jumps to the loop condition,
                                // where tryAgain is still true.
                                if (base.PrepareAction())
                                {
                                    continue;
                                }
                                //session is dead, don't need to disconnect
                                else
                                {
                                    // If preparation fails on a retry, the loop ends without a
                                    // disconnect.
                                    break;
                                }
                                
                            }
                        }
                        //set it to false again in case we do another run after action fails first time
                        tryAgain = false;
                    } while (tryAgain);

                    statusbarPresenter.StopProgressBar();
                    FinalizeAction(wasAborted);
                }
                //action config invalid or download question not confirmed: finalize now
                else
                {
                    // A declined confirmation or an invalid configuration is finalized as aborted,
                    // so the error box is shown.
                    FinalizeAction(true);
                }
            }
        }
        /// <summary>
        /// creates strategy for diconnect action and execute it
        /// </summary>
        /// <returns>bool indicating if disconnect was successful</returns>
        private bool ExecuteDisconnectStrategy()
        {
            // Returns true when no device is connected, because there is nothing to disconnect.
            // Returns false when the device has no Disconnect action.
            Device connectedDevice = pconfController.PconfTreePresenter.GetConnectedDevice();
            if (connectedDevice != null)
            {
                IDeviceAction disconnectAction = GetDisconnectAction(connectedDevice.DeviceConfig.ActionProvider);
                
                if (disconnectAction != null)
                {
                    // The disconnect strategy is looked up by command name and runs synchronously
                    // here.
                    DeviceActionStrategy disconnectStrategy = PconfStrategyProvider.getStrategy(
                        "Disconnect", disconnectAction, connectedDevice);
                    disconnectStrategy.Execute();
                    return disconnectStrategy.WasSuccessful;
                }
                return false;
            }
            return true;
        }
        private IDeviceAction GetDisconnectAction(IDeviceActionProvider provider)
        {
            IEnumerator<IDeviceAction> actions = provider.GetActions();
            while (actions.MoveNext())
            {
                if (actions.Current.Name == "Disconnect")
                {
                    return actions.Current;
                }
            }
            return null;
        }

        protected override void FinalizeAction(bool Aborted)
        {
            // The status bar text receives the aborted flag alongside the success message.
            DisplayStatusBarText(Properties.Resources.PconfConfigurationDownloadedMessage, Aborted);

            // Success requires the inherited flag and no abort. Any other case shows the failure
            // info as an error.
            if (wasSuccessful && !Aborted)
            {
                MessageBox.Show(Properties.Resources.PconfConfigurationDownloadedMessage,
                    Properties.Resources.PconfDownloadConfigurationActionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The finished event carries the same success value that chose the message box.
            FinishedEventArgs args = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
            Fire_ActionFinishedEvent(args);

        }

    }
}
