/*
 * Wraps one mass-operation command and runs it over a batch of device lines. Each line moves
 * through Queued and InProgress to Finished, Failed or Canceled. Run validates the parameter
 * controls and asks for confirmation when the command requires it. It then sends upload commands
 * through a plain loop and all other commands through TaskRunnerResultProgressBar. Before
 * executing, each device gets its type-specific parameters with the common TypeId.Empty parameters
 * appended. SetDeviceLineState turns each action's status into a line state and a stop flag that
 * halts the remaining lines. Parameter controls are created per device type by reflection and
 * cached for reuse and culture changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

using Command = Siemens.Automation.PMC.Business.Properties.Command;
using Resource = Siemens.Automation.PMC.Properties.Resource;
using DeviceActionError = Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    [DebuggerDisplay("Name={Name}")]
    public class MassOperationType
    {
        /// <summary>
        /// Supplies the name, texts, confirmation requirement, failure criticality and the Execute
        /// call used for every device line.
        /// </summary>
        private readonly IMassOperationCommand m_Command;
        /// <summary>
        /// Holds one parameter control per device type. Each is created on first request and kept
        /// for this object's lifetime, so later requests and ChangeCulture reach the same instance.
        /// </summary>
        private readonly Dictionary<TypeId, IParameterControl> m_ParameterControls = new Dictionary<TypeId, IParameterControl>();

        internal MassOperationType(IMassOperationCommand command)
        {
            m_Command = command;
        }

        [UsedImplicitly]
        public string Name => m_Command.Name;

        [UsedImplicitly]
        public string Text => m_Command.Text;

        [UsedImplicitly]
        public string Description => m_Command.Description;

        /// <summary>
        /// Raised from SetDeviceLineState, inside its ControlExtensions.Invoke callback, when a
        /// line fails with either of the two wrong-update-package errors.
        /// </summary>
        public event EventHandler<DeviceLineErrorEventArgs> WrongUpdateFirmware;

        /// <summary>
        /// A cached control is made visible again and returned. Otherwise the method looks up the
        /// device-action class for this command name and type and calls its
        /// CreateParameterControl(typeId) by reflection. Only a non-null result is cached, so a
        /// type without a control is looked up again on every call. Cached controls must derive
        /// from Control, or the cast throws.
        /// </summary>
        internal IParameterControl GetParameterControl(TypeId typeId)
        {
            if (m_ParameterControls.ContainsKey(typeId))
            {
                ((Control)m_ParameterControls[typeId]).Visible = true;
                return m_ParameterControls[typeId];
            }

            var t = DeviceAction.GetTypeByCommandCompareId(m_Command.Name, typeId);
            if (t != null)
            {
                var met = t.GetMethod("CreateParameterControl");
                if (met != null)
                {
                    // A null target requires CreateParameterControl to be static. A result that is
                    // not an IParameterControl becomes null here and is not cached.
                    var ret = met.Invoke(null, new object[] { typeId }) as IParameterControl;
                    if (ret != null)
                    {
                        m_ParameterControls.Add(typeId, ret);
                    }
                    return ret;
                }
            }

            return null;
        }

        /// <summary>
        /// Base hook for a parameter control built from the whole device selection. This class
        /// returns none; the firmware-update subclass overrides it.
        /// </summary>
        internal virtual IParameterControl GetParameterControl(IEnumerable<MassOperationDeviceLine> device)
        {
            return null;
        }

        /// <summary>
        /// One specific device type combined with the UpdateFirmware command gets a fixed literal.
        /// Every other pair falls back to the type's default text.
        /// </summary>
        internal string GetParameterGroupText(TypeId typeId)
        {
            if (typeId == TypeId.Sentron3VA && m_Command.Name == "UpdateFirmware")
            {
                return "COM060";
            }

            return typeId.GetDefaultText();
        }

        /// <summary>
        /// One invalid parameter control aborts before any line changes state. Lines are marked
        /// Queued before the prompt and reset to Supported if the user declines. After the run,
        /// every line still Queued is set to Canceled; these are lines skipped after a stop or
        /// skipped by the upload loop.
        /// </summary>
        internal virtual void Run(IParameterControl[] parameter, MassOperationDeviceLine[] devices, Control control, Action<MassOperationDeviceLine> progress)
        {
            if (parameter.Any(x => !x.IsValid))
            {
                return;
            }

            devices.ForEach(x => x.State = MassOperationDeviceLine.StateType.Queued);
            if (!Confirmation())
            {
                devices.ForEach(x => x.State = MassOperationDeviceLine.StateType.Supported);
                return;
            }

            RunWithProgressbar(m_Command, devices, parameter, control, progress);

            devices.Where(x => x.State == MassOperationDeviceLine.StateType.Queued).ForEach(x => x.State = MassOperationDeviceLine.StateType.Canceled);
        }

        /// <summary>
        /// Upload commands go through a plain foreach loop. Every other command goes through the
        /// task runner, where a critical status stops the remaining lines only if the command's
        /// failures are critical.
        /// </summary>
        private void RunWithProgressbar(IMassOperationCommand command, MassOperationDeviceLine[] devices, IParameterControl[] parameter, Control control, Action<MassOperationDeviceLine> progress)
        {
            if (command is MassOperationCommandActionUpload)
            {
                RunUploadCommandWithProgressbar(devices, parameter, control, progress);
            }
            else
            {
                // Example: IsFailureCritical() true gives skipAndContinue false, so the first
                // critical result sets isCanceled and every later line is marked Canceled.
                var skipAndContinue = !command.IsFailureCritical();
                RunCommandWithProgressbar(devices, parameter, control, progress, skipAndContinue);

            }
        }

        /// <summary>
        /// Runs each line in turn within this call. Once SetDeviceLineState reports a stop, later
        /// lines are skipped without any state change and stay Queued, which Run then turns into
        /// Canceled.
        /// </summary>
        private void RunUploadCommandWithProgressbar(IEnumerable<MassOperationDeviceLine> devices, IParameterControl[] parameter, Control control,
                                                     Action<MassOperationDeviceLine> progress)
        {
            var cancelingOccured = false;
            foreach (var deviceLine in devices)
            {
                // For each line, picks the control for the line's own device type and the common
                // control with TypeId.Empty; either may be null.
                var typeParam = parameter.FirstOrDefault(p => p.TypeId == deviceLine.Handle.TypeId);
                var commonParam = parameter.FirstOrDefault(p => p.TypeId == TypeId.Empty);

                if (cancelingOccured)
                {
                    continue;
                }

                // A line is skipped only when both controls exist and neither is valid to execute.
                // A skipped line stays Queued here.
                if (typeParam == null || typeParam.IsValidToExecute || commonParam == null || commonParam.IsValidToExecute)
                {
                    ControlExtensions.Invoke(control, () => deviceLine.State = MassOperationDeviceLine.StateType.InProgress);
                    progress(deviceLine);

                    // A line is supported when its type's parameter set holds a Command whose
                    // CompareId equals this command's Name. Unsupported lines are marked Canceled
                    // without executing.
                    if (deviceLine.Handle.TypeId.GetParameterSet().DictionaryCommands.Values.OfType<Command>().Any(x => x.CompareId == m_Command.Name))
                    {
                        // This callback configures the action before it runs. It attaches the
                        // parameters, turns off configuration checks, dialogs, communication
                        // errors and confirmations, and forwards percentage progress to the line.
                        var result = m_Command.Execute(deviceLine.Handle, action =>
                        {
                            if (typeParam != null)
                            {
                                // Common parameters are appended through
                                // MassOperationParameterCollection.Add, and only when a
                                // type-specific control exists. Without one,
                                // MassOperationParameter is not set here.
                                action.MassOperationParameter = typeParam.GetParameter(action as PacDeviceAction);
                                if (commonParam != null)
                                {
                                    action.MassOperationParameter.Add(commonParam.GetParameter(action as PacDeviceAction));
                                }
                            }

                            action.CheckConfiguration = false;
                            action.IsQuiet = true;
                            action.DisableCommunicationError = true;
                            action.DisableConfirmation = true;
                            // Only progress events that carry a percentage update the line.
                            action.Progress += (s, e) =>
                            {
                                if (e.Percentage.HasValue)
                                {
                                    ControlExtensions.Invoke(control, () => deviceLine.ProgressState = e.Percentage.Value);
                                }
                            };
                        });

                        SetDeviceLineState(result, deviceLine, control, ref cancelingOccured);
                    }
                    else
                    {
                        ControlExtensions.Invoke(control, () => deviceLine.State = MassOperationDeviceLine.StateType.Canceled);
                    }
                }
            }
        }

        /// <summary>
        /// Hands every line to TaskRunnerResultProgressBar as a callback that returns true. The
        /// stop state lives in the captured isCanceled flag, so once it is set, every later
        /// callback marks its line Canceled without executing.
        /// </summary>
        private void RunCommandWithProgressbar(MassOperationDeviceLine[] devices, IEnumerable<IParameterControl> parameter, Control control, Action<MassOperationDeviceLine> progress,
                                                     bool skipAndContinue = false)
        {
            var isCanceled = false;

            TaskRunnerResultProgressBar<MassOperationDeviceLine> taskRunner = new TaskRunnerResultProgressBar<MassOperationDeviceLine>(control, devices,
            (deviceLine, i) =>
            {
                var typeParam = parameter.FirstOrDefault(p => p.TypeId == deviceLine.Handle.TypeId);
                var commonParam = parameter.FirstOrDefault(p => p.TypeId == TypeId.Empty);

                if (isCanceled)
                {
                    ControlExtensions.Invoke(control, () => deviceLine.State = MassOperationDeviceLine.StateType.Canceled);
                    return true;
                }

                if (!isCanceled)
                {
                    if (typeParam == null || typeParam.IsValidToExecute || commonParam == null || commonParam.IsValidToExecute)
                    {
                        ControlExtensions.Invoke(control, () => deviceLine.State = MassOperationDeviceLine.StateType.InProgress);
                        progress(deviceLine);

                        // Unsupported devices are marked Canceled and return here without being
                        // executed.
                        if (!deviceLine.Handle.TypeId.GetParameterSet().DictionaryCommands.Values.OfType<Command>().Any(x => x.CompareId == m_Command.Name))
                        {
                            ControlExtensions.Invoke(control, () => deviceLine.State = MassOperationDeviceLine.StateType.Canceled);
                            return true;
                        }

                        var result = m_Command.Execute(deviceLine.Handle, action =>
                        {
                            if (typeParam != null)
                            {
                                action.MassOperationParameter = typeParam.GetParameter(action as PacDeviceAction);
                                if (commonParam != null)
                                {
                                    action.MassOperationParameter.Add(commonParam.GetParameter(action as PacDeviceAction));
                                }
                            }

                            // Unlike the upload loop, this path also turns off the action's own
                            // progress bar.
                            action.DisableProgressBar = true;
                            action.CheckConfiguration = false;
                            action.IsQuiet = true;
                            action.DisableCommunicationError = true;
                            action.DisableConfirmation = true;
                            action.Progress += (s, e) =>
                            {
                                if (e.Percentage.HasValue)
                                {
                                    ControlExtensions.Invoke(control, () => deviceLine.ProgressState = e.Percentage.Value);
                                }
                            };
                        });

                        // A critical status sets the stop flag only when skipAndContinue is false.
                        // SetDeviceLineState below can still set the flag for cancelled, stopped
                        // or finished-for-mass-operation results.
                        if (result.Status.IsCritical)
                        {
                            isCanceled = !skipAndContinue;
                        }

                        SetDeviceLineState(result, deviceLine, control, ref isCanceled);
                    }
                    else
                    {
                        // Lines skipped because no parameter control is valid are marked Canceled
                        // here, whereas the upload loop leaves them Queued.
                        ControlExtensions.Invoke(control, () => deviceLine.State = MassOperationDeviceLine.StateType.Canceled);
                    }
                }

                return true;
            }, Text);

            taskRunner.RunTasks();
        }

        /// <summary>
        /// Maps the finished action's status onto the line. A problematic status that is cancelled,
        /// stopped or finished-for-mass-operation gives Canceled and sets isCanceled, which halts
        /// the remaining lines. Any other problematic status gives Failed, with the error text as
        /// tooltip. A status that is not problematic gives Finished; Canceled and Finished both
        /// clear the tooltip.
        /// </summary>
        private void SetDeviceLineState(DeviceAction deviceAction, MassOperationDeviceLine deviceLine, Control control, ref bool isCanceled)
        {
            if (deviceAction.Status.IsProblematic)
            {
                if (deviceAction.Status.IsCancelled || deviceAction.Status.IsStopped || deviceAction.Status.IsFinishedForMassOp)
                {
                    ControlExtensions.Invoke(control, () =>
                    {
                        deviceLine.State = MassOperationDeviceLine.StateType.Canceled;
                        deviceLine.CustomTooltipText = () => { return ""; };
                    });
                    isCanceled = true;
                }
                else
                {
                    ControlExtensions.Invoke(control, () =>
                    {
                        deviceLine.State = MassOperationDeviceLine.StateType.Failed;
                        // The tooltip is a callback, so it reads the error text from the action
                        // each time it is called.
                        deviceLine.CustomTooltipText = () => { return deviceAction.Status.Error.Text; };
                        if (deviceAction.Status.Error.Is<DeviceActionError.WrongUpdatePackageNoDowngradeError>() || deviceAction.Status.Error.Is<DeviceActionError.WrongUpdatePackageNoFwpUnder2_0>())
                        {
                            FireWrongUpdateFirmware(new DeviceLineErrorEventArgs(deviceLine, deviceAction.Status.Error.Text));
                        }
                    });
                }
            }
            else
            {
                ControlExtensions.Invoke(control, () =>
                {
                    deviceLine.State = MassOperationDeviceLine.StateType.Finished;
                    deviceLine.CustomTooltipText = () => { return ""; };
                });
            }
        }

        /// <summary>
        /// Raises the event only when a handler is attached; with none, nothing happens.
        /// </summary>
        private void FireWrongUpdateFirmware(DeviceLineErrorEventArgs args)
        {
            if(WrongUpdateFirmware != null)
            {
                WrongUpdateFirmware(this, args);
            }
        }

        /// <summary>
        /// Returns true without a prompt when the command needs no confirmation. Otherwise only a
        /// Yes answer lets the run proceed.
        /// </summary>
        private bool Confirmation()
        {
            if (!m_Command.IsConfirmationRequired)
            {
                return true;
            }

            return (FeedbackHandler.Show(Resource.StandardConfirmation_CAT_MESSAGE.FormatString(Text), "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK) == DialogResult.Yes);
        }

        /// <summary>
        /// Forwards the culture to every cached per-type control; types whose control was never
        /// requested are not affected.
        /// </summary>
        public virtual void ChangeCulture(System.Globalization.CultureInfo culture)
        {
            m_ParameterControls.Values.ForEach(x => x.ChangeCulture(culture));
        }
    }
}
