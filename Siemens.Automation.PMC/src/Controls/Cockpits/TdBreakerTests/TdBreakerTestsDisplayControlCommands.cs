/*
 * Each public method builds one command and passes it to CommandProcessor.Instance.Do, so callers
 * never run commands themselves. The live upload and the file import differ only in the runner
 * they give CommandUploadTdLog. Both go through UploadTdLog's retry loop and get a fresh
 * MergeVisitor and ReorganizerVisitor. Apart from the static logger, the class keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Wraps each operation in a command run through the global CommandProcessor.
    /// </summary>
    internal class TdBreakerTestsDisplayControlCommands : ITdBreakerTestsDisplayControlCommands
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        public void CommandDeleteData(TestDataRoot testDataRoot, List<TestDataResult> itemsToDelete)
        {
            // A new ReorganizerVisitor is made per call, so no visitor is shared between
            // deletions.
            CommandProcessor.Instance.Do(new CommandDeleteTestData(testDataRoot, itemsToDelete, new ReorganizerVisitor()));
        }

        public void CommandUploadTdLog(TDDevice tdDevice, MCCBDevice mccbDevice, LoadTestDataToPC.LoadAmount loadAmount = LoadTestDataToPC.LoadAmount.Unset)
        {
            // The command is built inside the lambda, so each retry makes a new command and runner
            // instead of reusing the one that threw.
            UploadTdLog(() =>
            {
                CommandProcessor.Instance.Do(new CommandUploadTdLog(new DeviceActionRunner(), tdDevice, loadAmount, mccbDevice,
                                                                    new MergeVisitor(), new ReorganizerVisitor()));  
            });
        }

        public void CommandUploadTdLogFromFile(TDDevice tdDevice, MCCBDevice mccbDevice, LoadTestDataToPC.LoadAmount loadAmount = LoadTestDataToPC.LoadAmount.Unset)
        {
            UploadTdLog(()=>
            {
                // Only the runner differs from CommandUploadTdLog; loadAmount is Unset when the
                // caller omits it.
                CommandProcessor.Instance.Do(new CommandUploadTdLog(new DeviceActionRunnerLoadTdLogFromFile(),
                    tdDevice, loadAmount, mccbDevice, new MergeVisitor(), new ReorganizerVisitor()));  
            });
        }
        
        public void CommandCreateMappedBreakerTd(Project project, IMCCBCreator creator, TDDevice tdDevice)
        {
            // Only the project's object handler and the TD device's handle are passed, not the
            // objects themselves.
            CommandProcessor.Instance.Do(new CommandCreateMappedBreakerTd2(project.ObjectHandler, creator, tdDevice.Handle));
        }

        public void CommandSyncTdBreaker(MCCBDevice device, IDeviceLookup deviceLookup, TDDevice tdDevice)
        {
            CommandProcessor.Instance.Do(new CommandSyncTdBreaker(device.Handle, tdDevice.Handle, deviceLookup));
        }

        public void CommandMarkItems(Project project, params Guid[] itemNames)
        {
            // params takes a single id, as SynchTdBreaker passes, or an array; an empty array
            // still issues the command.
            CommandProcessor.Instance.Do(new CommandMarkItems(project, itemNames));
        }

        /// <summary>
        /// Retries the upload for as long as the log is corrupt and the user picks Retry; any other
        /// answer ends the loop, and any other exception is passed on.
        /// </summary>
        private static void UploadTdLog(Action action)
        {
            while (true)
            {
                try
                {
                    action();
                    // The loop ends only here or on a non-Retry answer; an exception skips this
                    // break.
                    break;
                }
                catch (Business.Properties.SnGTestDataModel.TestLogFile.CorruptedTdTestLogFileException ex)
                {
                    // The exception message is logged as the place where the log is corrupt.
                    s_Logger.ErrorFormat("TestLogFile corrupted at {0} when uploading from TD", ex.Message);
                    if (FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.CorruptedTestLogRetryQuestion_CAT_MESSAGE,
                        String.Empty, PmcFeedbackBoxButton.RetryCancel, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK) != 
                        System.Windows.Forms.DialogResult.Retry)
                    {
                        // Declining the retry returns normally, so the caller sees no exception.
                        break;
                    }
                }
            }
        }
    }
}
