/*
 * Holds the outcome of one device action as three flags (cancelled, stopped, finished for a mass
 * operation) plus an error object, which is a DeviceActionErrorNull when there is no error.
 * Setting any flag true first resets the error and all flags, and setting an error clears all
 * flags, so at most one of these is active at a time. SetFromCallStateEnum maps broker call states
 * onto this model and remembers the previous state to classify timeouts. The clone methods copy
 * the state into a new status, rebinding the error to the target action.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Text;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class DeviceActionStatus
    {
        private readonly DeviceAction m_DeviceAction;
        /// <summary>
        /// Previous call state; it is null until the first callback, so a first Timeout becomes a
        /// plain TimeoutError.
        /// </summary>
        private CallStateEnum? m_LastCallState = null;
        private bool m_IsCancelled;
        private bool m_IsStopped;
        private bool m_IsFinishedForMassOp;

        public DeviceActionStatus(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
            // The error starts as a null object bound to the action, so Error is never null and
            // IsCritical can test Error.IsNull.
            Error = new DeviceActionErrorNull();
            Error.Initialize(deviceAction);
        }

        public static DeviceActionStatus Clone(DeviceActionStatus fromStatus)
        {
            // The copy keeps the source's device action; GetCloneForDeviceAction binds the copy to
            // another action instead.
            var clone = new DeviceActionStatus(fromStatus.m_DeviceAction);
            clone.SetFromOtherStatusObject(fromStatus);
            return clone;
        }

        public DeviceActionStatus GetCloneForDeviceAction(DeviceAction deviceAction)
        {
            var clone = new DeviceActionStatus(deviceAction);
            clone.SetFromOtherStatusObject(this);
            return clone;
        }

        public bool IsCancelled
        {
            get { return m_IsCancelled; }
            set
            {
                // Same in all three setters: Reset installs the null error and clears all flags
                // before this flag is set; setting false clears only this flag and leaves the
                // error as it is.
                if (value)
                {
                    Reset();
                }
                m_IsCancelled = value;
            }
        }

        public bool IsStopped
        {
            get { return m_IsStopped; }
            set
            {
                if (value)
                {
                    Reset();
                }
                m_IsStopped = value;
            }
        }

        public bool IsFinishedForMassOp
        {
            get { return m_IsFinishedForMassOp; }
            set
            {
                if (value)
                {
                    Reset();
                }
                m_IsFinishedForMassOp = value;
            }
        }

        public bool IsCritical
        {
            get
            {
                // A real error counts here, but a finished mass operation only counts for
                // IsProblematic.
                return IsCancelled || IsStopped || !Error.IsNull;
            }
        }

        public bool IsProblematic
        {
            get
            {
                return IsCritical || IsFinishedForMassOp;
            }
        }

        /// <summary>
        /// Use '.Is<TDeviceActionError>()' for check for this flag
        /// </summary>
        public IDeviceActionError Error { get; private set; }

        public void Reset()
        {
            SetError<DeviceActionErrorNull>();
        }

        public void SetError<TDeviceActionError>() where TDeviceActionError : class, IDeviceActionError, new()
        {
            // An existing error of the same type is kept rather than replaced; the flags are
            // cleared either way.
            if (!Error.Is<TDeviceActionError>())
            {
                Error = new TDeviceActionError();
                Error.Initialize(m_DeviceAction);
            }
            ResetFlags();
        }

        public void SetFromOtherStatusObject(DeviceActionStatus sourceStatus)
        {
            m_LastCallState = sourceStatus.m_LastCallState;
            // The cloned error is assigned before the flags, so any true copied flag resets it
            // again and the one-active rule still holds.
            Error = sourceStatus.Error.GetCloneForDeviceAction(m_DeviceAction);
            IsStopped = sourceStatus.IsStopped;
            IsCancelled = sourceStatus.IsCancelled;
            IsFinishedForMassOp = sourceStatus.IsFinishedForMassOp;
        }

        /// <summary>
        /// This method tries to set the device action status based on a callback from the ComBroker.
        /// The result may or may not respect the original status set on the device action object.
        /// ( if the device action was in status "Stopped", the call back will overwrite this status.)
        /// </summary>
        /// <param name="responseCallState"></param>
        public void SetFromCallStateEnum(CallStateEnum responseCallState)
        {
            switch (responseCallState)
            {
                // Cancel and stop go through the flag setters, which also drop any previous error.
                case CallStateEnum.CancelByUser:
                    IsCancelled = true;
                    break;
                case CallStateEnum.StoppedByUser:
                    IsStopped = true;
                    break;
                case CallStateEnum.Initiated:
                    SetError<InitiatedError>();
                    break;
                case CallStateEnum.Sent:
                    SetError<SentError>();
                    break;
                case CallStateEnum.Received:
                    SetError<ReceivedError>();
                    break;
                case CallStateEnum.Timeout:
                    // A timeout while the last state was Initiated, with no Sent state recorded
                    // after it, is reported as a broken network; any other timeout is a plain
                    // timeout.
                    if (m_LastCallState != null && m_LastCallState == CallStateEnum.Initiated)
                    {
                        SetError<NetworkBrokenError>();
                    }
                    else
                    {
                        SetError<TimeoutError>();
                    }
                    break;
                case CallStateEnum.NetworkBroken:
                    SetError<NetworkBrokenError>();
                    break;
                case CallStateEnum.ModbusException:
                    SetError<ModbusExceptionError>();
                    break;

                // new status
                case CallStateEnum.AccessDenied:
                    SetError<AccessDeniedError>();
                    break;
                case CallStateEnum.ComPortAccessDenied:
                    SetError<ComPortAccessDeniedError>();
                    break;
                case CallStateEnum.CorruptedDataReceived:
                    SetError<CorruptedDataReceivedError>();
                    break;
                case CallStateEnum.WriteRejected:
                    SetError<WriteRejectedError>();
                    break;
                case CallStateEnum.DeviceIsBusyByOtherClient:
                    SetError<DeviceIsBusyByOtherClientError>();
                    break;
                case CallStateEnum.OneWayCall:
                case CallStateEnum.Finished:
                    //already handled in command broker
                    Reset();
                    break;
            }
            // Stored for every state, including states the switch ignores, so the next Timeout
            // compares against the latest one.
            m_LastCallState = responseCallState;
        }

        public override string ToString()
        {
            var builder = new StringBuilder(" DeviceActionStatus{ ");
            if (IsProblematic)
            {
                if (Error.IsNull)
                {
                    // A true flag implies a null error, so this branch only ever sees flags; when
                    // an error is set, its ToString text is appended instead.
                    if (IsStopped)
                    {
                        builder.Append("IsStopped");
                    }
                    else if (IsCancelled)
                    {
                        builder.Append("IsCancelled");
                    }
                    else if (IsFinishedForMassOp)
                    {
                        builder.Append("IsFinishedForMassOp");
                    }
                }
                else
                {
                    builder.Append(Error);
                }
            }
            else
            {
                builder.Append("no problem");
            }
            builder.Append(" } ");
            return builder.ToString();
        }

        private void ResetFlags()
        {
            // Setting false does not call Reset, so clearing the flags here does not recurse into
            // SetError.
            IsCancelled = false;
            IsStopped = false;
            IsFinishedForMassOp = false;
        }
    }
}
