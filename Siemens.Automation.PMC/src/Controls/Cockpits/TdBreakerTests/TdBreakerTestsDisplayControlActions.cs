/*
 * Coordinates the breaker-test cockpit's work against one TD device. It activates and checks the
 * ETU, runs a single test and pulls its log entry, uploads logs from the device or a file, creates
 * or syncs breaker devices from selected results, and deletes results. Device-level steps go
 * through m_TdDeviceActions, project-changing steps go through m_TdCommands, readiness checks go
 * through m_TdStatus, and m_UI receives button-state and row updates. The constructor builds an
 * anonymous device on a background task; each upload blocks on that task's Result, and Close waits
 * for the task and then disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests._Interfaces;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    internal class TdBreakerTestsDisplayControlActions
    {
        private readonly ITdBreakerTestsDisplayControlUI             m_UI;
        private readonly ITdBreakerTestsDisplayControlDeviceActions  m_TdDeviceActions;
        private readonly ITdBreakerTestsDisplayControlCommands       m_TdCommands;
        private readonly Project                                     m_Project;
        private readonly TDDevice                                    m_TDDevice;
        /// <summary>
        /// Built once on a thread-pool task so construction does not block; every upload passes its
        /// Result as the device for log entries, so the first upload may wait until creation
        /// finishes.
        /// </summary>
        private readonly Task<MCCBDevice>                            m_DeviceUsedInsteadOfUnknownDevices;
        #region TD Breaker test data synchronisation/Test data fetching components
        private readonly ITdStatus                                   m_TdStatus;
        #endregion

        /// <summary>
        /// Chains to the three-argument constructor, which builds default action and command
        /// objects, and then overwrites both with the injected ones; m_TdStatus and the
        /// anonymous-device task still come from the chained constructor.
        /// </summary>
        internal TdBreakerTestsDisplayControlActions(ITdBreakerTestsDisplayControlUI             ui,
                                                     ITdBreakerTestsDisplayControlDeviceActions  deviceAction,
                                                     ITdBreakerTestsDisplayControlCommands       commands,
                                                     Project                                     project,
                                                     TDDevice                                    tdDevice)
            : this(ui, project, tdDevice)
        {
            #region Objects able to interface with the TD
            m_TdDeviceActions = deviceAction;
            
            m_TdCommands = commands;
            #endregion
        }

        internal TdBreakerTestsDisplayControlActions(TdBreakerTests.ITdBreakerTestsDisplayControlUI ui,
                                                     Siemens.Automation.PMC.Business.Project project,
                                                     Siemens.Automation.PMC.Business.Devices.TD.TDDevice tdDevice)
        {
            m_UI = ui;
            m_Project = project;
            m_TDDevice = tdDevice;

            // Started before anything else so the device is usually ready by the first upload; any
            // exception thrown inside surfaces later as an AggregateException from Result or Wait.
            m_DeviceUsedInsteadOfUnknownDevices = Task.Factory.StartNew(() => TestDataDevice.CreateAnonymousDevice(project.Application));
            
            #region Objects able to interface with the TD
            m_TdDeviceActions = new TdBreakerTestsDisplayControlDeviceActions(m_TDDevice);
            m_TdCommands = new TdBreakerTestsDisplayControlCommands();
            #endregion

            #region TD Breaker test data synchronisation/Test data fetching components
            m_TdStatus = new TdDeviceStatus(m_TDDevice);
            #endregion
        }

        /// <summary>
        /// Reduces the selection to one result per DeviceLookup and creates a breaker for each on a
        /// progress-bar runner, clearing each row's UI state as it finishes, then marks the created
        /// device IDs in the project.
        /// </summary>
        internal void CreateDevice(List<TestDataResult> selectedElements)
        {
            var resultsToCreate = new List<IMCCBCreator>();

            if (selectedElements.Count > 0)
            {
                GroupSelectionByDevice(resultsToCreate, selectedElements);

                // Only reachable when grouping yields nothing; returning here skips the marking
                // command as well.
                if (resultsToCreate.Count == 0)
                {
                    return;
                }

                var taskRunner = new TaskRunnerProgressBar<IMCCBCreator>(m_UI as Control,
                                                                         resultsToCreate.ToArray(),
                                                                         CreateDevice,
                                                                         Siemens.Automation.PMC.Properties.Resource.CreatingDevice);
                // Runs once per processed element and passes false for that element's DeviceId.
                taskRunner.ElementProcessed += (sender, args) => m_UI.UpdateUIState(args.ProcessedElement.DeviceLookup.DeviceId, false);
                taskRunner.RunTasks();
            }

            // Also runs when the selection was empty; in that case it marks an empty ID array.
            CommandProcessor.Instance.Do(new CommandMarkItems(m_Project, resultsToCreate.Select(x => x.DeviceLookup.DeviceId).ToArray()));
        }

        /// <summary>
        /// Callback shape required by the task runner; the integer argument is ignored and each
        /// creator becomes one mapped-breaker creation command.
        /// </summary>
        private void CreateDevice(IMCCBCreator mccbCreator, int unused)
        {
            m_TdCommands.CommandCreateMappedBreakerTd(m_Project, mccbCreator, m_TDDevice);
        }

        /// <summary>
        /// An empty selection issues no delete command.
        /// </summary>
        internal void DeleteSelectedData(List<TestDataResult> selection)
        {
            if (selection.Count > 0)
            {
                m_TdCommands.CommandDeleteData(m_TDDevice.TestData, selection);
            }
        }

        /// <summary>
        /// Returns true only when ETU activation succeeds and the ETU reports ready; a failed
        /// activation also disables the test buttons, while a user stop leaves them unchanged.
        /// </summary>
        internal bool SynchronizeTdState()
        {
            switch (m_TdDeviceActions.ActivateEtu())
            {
                case DeviceActionResult.Failed:
                    m_UI.UpdateTestButtonsState(false);
                    return false;
                case DeviceActionResult.StoppedByUser:
                    return false;
            }

            if (!m_TdStatus.IsEtuReady())
            {
                FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.TdEtuNotReady_CAT_MESSAGE, String.Empty, PmcFeedbackBoxButton.OK,
                    PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                return false;
            }

            m_UI.UpdateTestButtonsState(true);

            // Gives only a warning here; synchronisation still counts as successful.
            if (CheckSAR572())
            {
                FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgTDFirmwareProblem_CAT_MESSAGE, String.Empty, 
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
            }
            return true;
        }

        /// <summary>
        /// Reads availability flags from the device's runtime channels; Meter and Transformer are
        /// both available when any one of the L, S, I, N or G flags is true.
        /// </summary>
        internal bool IsTestEnabled(TestType testCommandName)
        {
            switch (testCommandName)
            {
                case TestType.Meter:
                    return m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_L_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_S_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_I_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_N_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_G_TEST_AVAILABLE").Value.ToBool();
                case TestType.Transformer:
                    return m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_L_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_S_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_I_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_N_TEST_AVAILABLE").Value.ToBool()
                           || m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_G_TEST_AVAILABLE").Value.ToBool();
                case TestType.L:
                    return m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_L_TEST_AVAILABLE").Value.ToBool();
                case TestType.S:
                    return m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_S_TEST_AVAILABLE").Value.ToBool();
                case TestType.I:
                    return m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_I_TEST_AVAILABLE").Value.ToBool();
                case TestType.N:
                    return m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_N_TEST_AVAILABLE").Value.ToBool();
                case TestType.G:
                    return m_TDDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_G_TEST_AVAILABLE").Value.ToBool();
                // Any TestType value outside the seven cases handled above throws instead of
                // returning false.
                default:
                    throw new ArgumentOutOfRangeException("No such test command: " + "'" + testCommandName + "'");
            }
        }

        /// <summary>
        /// Holds one connection open for the whole sequence, and the finally block always
        /// disconnects. A test runs only if, in this order, ETU activation succeeds, the
        /// CheckSAR572 condition is false, the ETU is ready and the test is available. On a full
        /// log the user may cancel; otherwise the test runs and the newest entry is uploaded.
        /// </summary>
        internal void RunTestAndRefresh(TestType testName)
        {
            TDDeviceAction tdAction = null;
            // The callback captures the live action, which is used later to wait on the
            // in-progress channel; if the connection fails, nothing else runs.
            if (!m_TDDevice.CommunicationChannel.Connect(x => { tdAction = (TDDeviceAction)x; }).IsConnected())
            {
                return;
            }
            try
            {
                // Failed and StoppedByUser both skip everything without a message.
                if (m_TdDeviceActions.ActivateEtu() == DeviceActionResult.Succeeded)
                {
                    m_UI.UpdateTestButtonsState(true);

                    // Unlike SynchronizeTdState, a true result here aborts the test instead of
                    // only warning.
                    if (CheckSAR572())
                    {
                        FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgTDFirmwareProblem_CAT_MESSAGE, String.Empty, 
                            PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                        return;
                    }
                    if (!m_TdStatus.IsEtuReady())
                    {
                        FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.TdEtuNotReady_CAT_MESSAGE, String.Empty, PmcFeedbackBoxButton.OK,
                            PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                        return;
                    }
                    if (!IsTestEnabled(testName))
                    {
                        FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.TestNotSupported_CAT_MESSAGE, String.Empty, PmcFeedbackBoxButton.OK,
                            PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                        return;
                    }
                    if (m_TdStatus.IsTdLogFull())
                    {
                        // Continuing on OK runs the test even though the log is full.
                        var result = FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.TdTestLogFullNoResultAvailableMessage_CAT_MESSAGE, 
                            String.Empty, PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);

                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    // StoppedByUser is not treated as failure, so the code still waits and
                    // uploads.
                    if (m_TdDeviceActions.ExecuteTest(testName) == DeviceActionResult.Failed)
                    {
                        return;
                    }

                    // wait for test in progress
                    tdAction.WaitUntilExecuted(0.0, ("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_CMD_IN_PROGRESS"));

                    // Last asks for only the newest entry, which is the one this test produced.
                    UploadTestLog(LoadTestDataToPC.LoadAmount.Last);
                }
            }
            finally
            {
                m_TDDevice.CommunicationChannel.Disconnect();
            }
        }

        internal void UploadTestLog(LoadTestDataToPC.LoadAmount loadAmount)
        {
            m_TdCommands.CommandUploadTdLog(m_TDDevice, m_DeviceUsedInsteadOfUnknownDevices.Result, loadAmount);
        }

        /// <summary>
        /// Unset leaves the amount to be uploaded undecided here.
        /// </summary>
        internal void UploadTestLog()
        {
            m_TdCommands.CommandUploadTdLog(m_TDDevice, m_DeviceUsedInsteadOfUnknownDevices.Result, LoadTestDataToPC.LoadAmount.Unset);
        }

        /// <summary>
        /// The command fills m_TDDevice.TestData, and that object is returned, not a value from the
        /// command.
        /// </summary>
        internal TestDataRoot LoadTestLogFromFile()
        {
            m_TdCommands.CommandUploadTdLogFromFile(m_TDDevice, m_DeviceUsedInsteadOfUnknownDevices.Result, LoadTestDataToPC.LoadAmount.Unset);
            return m_TDDevice.TestData;
        }

        /// <summary>
        /// Nothing happens unless the GUID resolves to a project item whose body is an MCCBDevice;
        /// the breaker is then synced from the record's DeviceLookup and marked.
        /// </summary>
        internal void SynchTdBreaker(Guid selectedDeviceGuid, IMCCBCreator record)
        {
            var mccbDevice = m_Project.Index.Items.Get(ObjectId.FromGuid(selectedDeviceGuid)).GetBody<MCCBDevice>();
            if (mccbDevice != null)
            {
                m_TdCommands.CommandSyncTdBreaker(mccbDevice, record.DeviceLookup, m_TDDevice);
                m_TdCommands.CommandMarkItems(m_Project, mccbDevice.ID);
            }
        }

        /// <summary>
        /// Blocks until device creation ends before disposing the task, because a task that is
        /// still running cannot be disposed.
        /// </summary>
        internal void Close()
        {
            m_DeviceUsedInsteadOfUnknownDevices.Wait();
            m_DeviceUsedInsteadOfUnknownDevices.Dispose();
        }

        /// <summary>
        /// Results are cast to IMCCBCreator to group by DeviceLookup, and the result with the
        /// highest OID wins in each group. Example: A with OIDs 4 and 7, plus B with OID 2, gives
        /// [A/7, B/2]; if two results share the highest OID, the first in list order is taken.
        /// </summary>
        private static void GroupSelectionByDevice(List<IMCCBCreator>            resultsToCreate,
                                                   List<TestDataResult>          selectedNodes)
        {
            if (selectedNodes.Count > 0)
            {
                foreach (var group in selectedNodes.GroupBy(x => ((IMCCBCreator) x).DeviceLookup))
                {
                    resultsToCreate.Add(group.First(y => y.OID == group.Max(x => x.OID)));
                }
            }
        }

        /// <summary>
        /// Returns true only when the firmware string is exactly "1.0" or "2.0", a connection
        /// opens, the breaker ident data can be read, its SoftwareRevision.Function is at least 3,
        /// and the Transformer test is unavailable. Any failing step returns false.
        /// </summary>
        private bool CheckSAR572()
        {
            Siemens.Automation.PMC.Business.Devices.DeviceAction tdAction = null;
            var result = CommunicationState.Connected;
            var returnValue = true;

            string firmware = m_TDDevice.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("Firmware").Value.ToString();
            // Other firmware values return before any connection is attempted.
            if (!firmware.Equals("1.0") && !firmware.Equals("2.0")) return false;

            // The disposer disconnects only if Connect succeeded, on every exit path including
            // early returns.
            using (new Disposable(() =>
            {
                if (result.IsConnected())
                {
                    m_TDDevice.CommunicationChannel.Disconnect();
                }
            }))
            {
                result = m_TDDevice.CommunicationChannel.Connect(x => { tdAction = x; });
                if (!result.IsConnected()) return false;

                // The lambda can only set the outer returnValue, which is why each check assigns
                // it before returning.
                tdAction.RunActionWithTemporaryAddress(11, () =>
                {
                    IAddress identAddress = tdAction.Device.ParameterSetProperties.Get<IAddress>("IDENT_BREAKER_IM0_DATA_ORIG");
                    ushort[] creator;
                    if (!tdAction.ReceiveFromDevice(identAddress, out creator))
                    {
                        returnValue = false;
                        return;
                    }
                    if (IMData.Create(new BigEndianUShortArray(creator)).SoftwareRevision.Function < 3)
                    {
                        returnValue = false;
                        return;
                    }
                    if (IsTestEnabled(TestType.Transformer))
                    {
                        returnValue = false;
                        return;
                    }
                    returnValue = true;
                });
            }
            return returnValue;
        }
    }
}
