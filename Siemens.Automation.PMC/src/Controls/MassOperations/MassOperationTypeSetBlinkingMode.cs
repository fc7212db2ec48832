/*
 * Runs the blinking-mode operation interactively instead of through the base command loop. Run
 * stores the device lines and control in fields, queues the lines and opens SetBlinkingBox with
 * StartBlinking and StopBlinking as callbacks. Each callback walks the stored lines and opens a
 * SetBlinkingMode connection per device through GetProvider. It then calls start or stop on the
 * returned provider and always disconnects in a finally block. Line states record the outcome:
 * InProgress while blinking, Failed when a start or stop fails, Finished once stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

using Command = Siemens.Automation.PMC.Business.Properties.Command;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    using System.Threading;

    internal class MassOperationTypeSetBlinkingMode : MassOperationType
    {
        /// <summary>
        /// Set by Run and read by StartBlinking and StopBlinking, so both fields must be assigned
        /// before either callback runs.
        /// </summary>
        private IList<MassOperationDeviceLine> m_SupportedDevices;
        private Control m_Control;

        internal MassOperationTypeSetBlinkingMode(IMassOperationCommand command) : base(command)
        {
        }

        /// <summary>
        /// An empty selection shows an error message and changes no line state. Once
        /// SetBlinkingBox.Show returns, lines still marked InProgress are set to Finished.
        /// </summary>
        internal override void Run(IParameterControl[] parameter, MassOperationDeviceLine[] devices, Control control, Action<MassOperationDeviceLine> progress)
        {
            m_SupportedDevices = devices;
            m_Control = control;

            if (!m_SupportedDevices.Any())
            {
                FeedbackHandler.Show(string.Format(Resource.MassOp_BlinkingNotSupported_CAT_MESSAGE), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
                return;
            }

            m_SupportedDevices.ForEach(x => x.State = MassOperationDeviceLine.StateType.Queued);

            SetBlinkingBox.Show(StartBlinking, StopBlinking, m_SupportedDevices.Count);

            m_SupportedDevices.Where(x => x.State == MassOperationDeviceLine.StateType.InProgress).ForEach(x => x.State = MassOperationDeviceLine.StateType.Finished);
        }

        /// <summary>
        /// Requeues every line, then starts blinking device by device. A cancellation returns true
        /// at once and leaves the remaining lines Queued. A missing provider or a false
        /// StartBlinking marks the line Failed. Otherwise the method returns whether at least one
        /// line is blinking.
        /// </summary>
        private bool StartBlinking(CancellationToken cancellationToken)
        {
            m_SupportedDevices.ForEach(x => ControlExtensions.Invoke(m_Control, () => x.State = MassOperationDeviceLine.StateType.Queued));

            foreach (var deviceLine in m_SupportedDevices)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return true; //Cancel
                }

                var commandProvider = GetProvider(deviceLine.Handle);
                try
                {
                var internalDeviceLine = deviceLine;
                if (commandProvider != null && commandProvider.StartBlinking())
                {
                    ControlExtensions.Invoke(m_Control, () =>
                    {
                        internalDeviceLine.State = MassOperationDeviceLine.StateType.InProgress;
                        internalDeviceLine.ProgressState = 100;
                    });
                }
                else
                {
                    ControlExtensions.Invoke(m_Control, () =>
                    {
                        internalDeviceLine.State = MassOperationDeviceLine.StateType.Failed;
                    });
                }

                }
                finally
                {
                    // Disconnects even when GetProvider returned null or StartBlinking threw.
                    ReleaseProvider(deviceLine.Handle);
                }
            }

            return m_SupportedDevices.Any(x => x.State == MassOperationDeviceLine.StateType.InProgress);
        }

        private bool StopBlinking()
        {
            // Failed lines are skipped, but Queued lines left by a cancellation are still sent a
            // stop request.
            foreach (var deviceLine in m_SupportedDevices.Where(x => x.State != MassOperationDeviceLine.StateType.Failed))
            {
                var commandProvider = GetProvider(deviceLine.Handle);
                try
                {
                    var internalDeviceLine = deviceLine;
                    if (commandProvider != null && commandProvider.StopBlinking())
                    {
                        ControlExtensions.Invoke(m_Control, () =>
                        {
                            internalDeviceLine.State = MassOperationDeviceLine.StateType.Finished;
                        });
                    }
                    else
                    {
                        ControlExtensions.Invoke(m_Control, () =>
                        {
                            internalDeviceLine.State = MassOperationDeviceLine.StateType.Failed;
                        });
                    }
                }
                finally
                {
                    ReleaseProvider(deviceLine.Handle);
                }
            }

            // Always reports success; individual failures show only in the line states.
            return true;
        }

        /// <summary>
        /// Connects to the device for the SetBlinkingMode command, using a callback that silences
        /// the action and keeps a reference to it. Returns null when the connection ends
        /// Disconnected or Cancelled. It also returns null when the captured action does not
        /// implement IBlinkingCommandProvider.
        /// </summary>
        private IBlinkingCommandProvider GetProvider(IProjectItemHandle handle)
        {
            DeviceAction action = null;
            var cmd = (Command)handle.TypeId.GetParameterSet().DictionaryCommands["SetBlinkingMode"];
            var result = handle.GetBody<Device>().CommunicationChannel.Connect(cmd.Name, cmd.ActionText, deviceAction =>
            {
                deviceAction.CheckConfiguration = false;
                deviceAction.IsQuiet = true;
                deviceAction.DisableCommunicationError = true;
                deviceAction.DisableProgressBar = true;
                deviceAction.DisableConfirmation = true;
                deviceAction.ValidateDevice = false;
                action = deviceAction;
            });

            if (result == CommunicationState.Disconnected || result == CommunicationState.Cancelled)
            {
                return null;
            }

            return action as IBlinkingCommandProvider;
        }

        /// <summary>
        /// Uses the fixed SetBlinkingMode key; callers run this in finally after every GetProvider
        /// call.
        /// </summary>
        private void ReleaseProvider(IProjectItemHandle handle)
        {
            handle.GetBody<Device>().CommunicationChannel.Disconnect("SetBlinkingMode");
        }
    }
}
