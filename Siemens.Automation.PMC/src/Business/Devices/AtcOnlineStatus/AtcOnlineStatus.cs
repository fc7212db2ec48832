/*
 * Tracks a device's live breaker and load-transfer state by subscribing to runtime channels from
 * its parameter set. LineBreakerOnlineStatus and TieBreakerOnlineStatus each take one bit from a
 * channel value and raise IsClosedValueChanged only when that bit changes.
 * TwoLineDisplayMessageOnlineStatus does the same for the two transfer directions.
 * TwoLineAtcOnlineStatus combines two line breakers, the display message status and a controller
 * status supplied by a subclass, and mirrors the runtime's running mode as IsOnline.
 * TwoLineWithTBAtcOnlineStatus adds tie breaker 1. CheckIn registers handlers and must be paired
 * with CheckOut to remove them.
 */
using System;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    #region Controller status
    /// <summary>
    /// A helper class which allows to receive information about the current status of device
    /// if it's able to communicate with device.
    /// </summary>
    public class TieBreakerOnlineStatus : ILineBreakerOnlineStatus
    {
        /// <summary>
        /// Channel whose updates drive OnStatusReceived; every tie breaker line shares the same
        /// "ControllerAdditionalStatus" channel.
        /// </summary>
        private IRuntimeInfo m_BreakerStatusChannel;
        /// <summary>
        /// Decodes only this tie breaker's bit from the raw channel value, so several instances can
        /// read one shared channel.
        /// </summary>
        private ICompoundElement m_BreakerClosedChannel;
        private Device m_Device;
        private int m_LineNumber;
        /// <summary>
        /// Last decoded state, false until a value arrives, so a first update that reports open
        /// raises no event.
        /// </summary>
        private bool m_IsClosed;
        /// <summary>
        /// The bool argument carries the new closed state after the change.
        /// </summary>
        public event EventHandler<bool> IsClosedValueChanged;
        public TieBreakerOnlineStatus(Device device, int lineNumber)
        {
            this.m_Device = device;
            this.m_LineNumber = lineNumber;

            m_BreakerStatusChannel = m_Device.ParameterSetChannels.Get<IRuntimeInfo>("ControllerAdditionalStatus");
            // The line number selects the bit, e.g. lineNumber 1 looks up "Status_TB1Closed".
            m_BreakerClosedChannel = m_Device.ParameterSetChannels.Get<ICompoundElement>($"Status_TB{m_LineNumber}Closed");
        }

        /// <summary>
        /// Start getting information about device status.
        /// </summary>
        public void CheckIn()
        {
            // Until this is called, IsClosed keeps its last value, which is false for a new
            // instance.
            m_BreakerStatusChannel.CheckIn(OnStatusReceived, false);
        }

        /// <summary>
        /// Stop getting information about device status.
        /// It's necessary to use it when there is not need to get information about device status.
        /// The best place to use it is the OnHide handler of the parent PPFRame.
        /// </summary>
        public void CheckOut()
        {
            // Removal works because a delegate built from the same method on the same instance
            // compares equal to the one added in CheckIn.
            m_BreakerStatusChannel.CheckOut(OnStatusReceived);
        }

        /// <summary>
        /// Current closed status of the breaker.
        /// </summary>
        public bool IsClosed
        {
            get { return m_IsClosed; }

            private set
            {
                // Repeated identical channel values set nothing and fire no event, so listeners
                // see only transitions.
                if (m_IsClosed != value)
                {
                    m_IsClosed = value;
                    FireIsClosedValueChanged();
                }
            }
        }

        /// <summary>
        /// Store new status value and fires event "IsClosedValueChanged".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStatusReceived(object sender, ChannelValueEventArgs e)
        {
            // A crumb value of 1 means closed; any other value counts as open. Example: the bit
            // goes from 0 to 1, IsClosed becomes true and the event fires with true; a second
            // update with the bit still at 1 fires nothing.
            IsClosed = (m_BreakerClosedChannel.GetBitCrumbValue(e.Value) == 1);
        }

        /// <summary>
        /// Fires the event "IsClosedValueChanged".
        /// </summary>
        private void FireIsClosedValueChanged()
        {
            // Copying the delegate to a local first keeps a subscriber that unsubscribes on
            // another thread between the null check and the call from causing a
            // NullReferenceException.
            EventHandler<bool> handler = IsClosedValueChanged;
            if (handler != null)
            {
                handler(this, m_IsClosed);
            }
        }
    }
    #endregion

    /// <summary>
    /// Same pattern as TieBreakerOnlineStatus, but each line number has its own status channel
    /// rather than one shared channel.
    /// </summary>
    public class LineBreakerOnlineStatus : ILineBreakerOnlineStatus
    {
        private IRuntimeInfo m_BreakerStatusChannel;
        private ICompoundElement m_BreakerClosedChannel;
        private Device m_Device;
        private int m_LineNumber;
        private bool m_IsClosed;
        public event EventHandler<bool> IsClosedValueChanged;

        public LineBreakerOnlineStatus(Device device, int lineNumber)
        {
            this.m_Device = device;
            this.m_LineNumber = lineNumber;

            // Example: lineNumber 2 subscribes to "Line2BreakerStatus" and decodes the bit
            // "Line2_BreakerClosed".
            m_BreakerStatusChannel = m_Device.ParameterSetChannels.Get<IRuntimeInfo>($"Line{m_LineNumber}BreakerStatus");
            m_BreakerClosedChannel = m_Device.ParameterSetChannels.Get<ICompoundElement>($"Line{m_LineNumber}_BreakerClosed");
        }

        public void CheckIn()
        {
            m_BreakerStatusChannel.CheckIn(OnStatusReceived, false);
        }

        public void CheckOut()
        {
            m_BreakerStatusChannel.CheckOut(OnStatusReceived);
        }

        public bool IsClosed
        {
            get { return m_IsClosed; }

            private set
            {
                if (m_IsClosed != value)
                {
                    m_IsClosed = value;
                    FireIsClosedValueChanged();
                }
            }
        }

        private void OnStatusReceived(object sender, ChannelValueEventArgs e)
        {
            // A crumb value of 1 means closed; a change fires IsClosedValueChanged through the
            // IsClosed setter.
            IsClosed = (m_BreakerClosedChannel.GetBitCrumbValue(e.Value) == 1);
        }

        private void FireIsClosedValueChanged()
        {
            EventHandler<bool> handler = IsClosedValueChanged;
            if (handler != null)
            {
                handler(this, m_IsClosed);
            }
        }
    }

    /// <summary>
    /// Extends the two-line status with tie breaker 1 and ties its subscription to the base class's
    /// CheckIn and CheckOut.
    /// </summary>
    public abstract class TwoLineWithTBAtcOnlineStatus : TwoLineAtcOnlineStatus, ITwoLineWithTBAtcOnlineStatus
    {
        private TieBreakerOnlineStatus m_TieBreaker1;
        public TwoLineWithTBAtcOnlineStatus(Device device) : base(device)
        {
            // Only tie breaker number 1 is created here.
            this.m_TieBreaker1 = new TieBreakerOnlineStatus(device, 1);
        }

        public override void CheckIn()
        {
            // The tie breaker is subscribed before the base class subscribes its members and sets
            // IsOnline.
            m_TieBreaker1.CheckIn();
            base.CheckIn();
        }

        public override void CheckOut()
        {
            // Unsubscribes the tie breaker first, mirroring the order in CheckIn.
            m_TieBreaker1.CheckOut();
            base.CheckOut();
        }

        public ILineBreakerOnlineStatus TieBreaker1
        {
            get
            {
                return m_TieBreaker1;
            }
        }
    }

    /// <summary>
    /// The subclass supplies the controller status through m_ControllerGeneral; everything else is
    /// created in the constructor.
    /// </summary>
    public abstract class TwoLineAtcOnlineStatus : ITwoLineAtcOnlineStatus
    {
        private LineBreakerOnlineStatus m_LineBreaker1;
        private LineBreakerOnlineStatus m_LineBreaker2;
        /// <summary>
        /// The constructor never assigns this field, so a derived class must set it before CheckIn
        /// or CheckOut, which call it without a null check.
        /// </summary>
        protected IControllerGeneralOnlineStatus m_ControllerGeneral;
        private ITwoLineDisplayMessageOnlineStatus m_DisplayMessage;

        public TwoLineAtcOnlineStatus(Device device)
        {
            // Every member reads its channels from the same device's parameter set.
            this.m_DisplayMessage = new TwoLineDisplayMessageOnlineStatus(device);

            // Line breakers are numbered from 1, matching the "Line1…" and "Line2…" channel names.
            m_LineBreaker1 = new LineBreakerOnlineStatus(device, 1);
            m_LineBreaker2 = new LineBreakerOnlineStatus(device, 2);
        }

        #region ITwoLineAtcOnlineStatus implementation
        public event EventHandler IsOnlineChanged;
        private bool m_IsOnline;
        public bool IsOnline
        {
            get
            {
                return m_IsOnline;
            }

            // IsOnlineChanged fires only when the stored value actually changes.
            private set
            {
                if (m_IsOnline != value)
                {
                    m_IsOnline = value;
                    FireIsOnlineChanged();
                }
            }
        }

        public IControllerGeneralOnlineStatus ControllerGeneral
        {
            get
            {
                return m_ControllerGeneral;
            }
        }

        public ILineBreakerOnlineStatus LineBreaker1
        {
            get
            {
                return m_LineBreaker1;
            }
        }

        public ILineBreakerOnlineStatus LineBreaker2
        {
            get
            {
                return m_LineBreaker2;
            }
        }

        public ITwoLineDisplayMessageOnlineStatus DisplayMessage
        {
            get
            {
                return m_DisplayMessage;
            }
        }

        /// <summary>
        /// Start getting information about device status.
        /// </summary>
        public virtual void CheckIn()
        {
            // CheckIn is virtual so a subclass can add members, as the tie breaker class does,
            // before calling this method.
            m_ControllerGeneral.CheckIn();
            m_DisplayMessage.CheckIn();
            m_LineBreaker1.CheckIn();
            m_LineBreaker2.CheckIn();
            // Later runtime mode switches update IsOnline through OnRuntimeModeChanged.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnRuntimeModeChanged;

            // Reads the current mode at once, because the mode-changed event only reports later
            // switches. If the runtime is already running, IsOnline becomes true and
            // IsOnlineChanged fires here.
            IsOnline = Runtime.Runtime.Instance.Running;
        }

        /// <summary>
        /// Stops getting information about device status.
        /// </summary>
        public virtual void CheckOut()
        {
            m_ControllerGeneral.CheckOut();
            m_DisplayMessage.CheckOut();
            m_LineBreaker1.CheckOut();
            m_LineBreaker2.CheckOut();
            // IsOnline keeps its last value after checkout and is refreshed on the next CheckIn.
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnRuntimeModeChanged;
        }
        #endregion

        #region Event handler
        /// <summary>
        /// Fires the event "IsOnlineChanged".
        /// </summary>
        private void FireIsOnlineChanged()
        {
            EventHandler handler = IsOnlineChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changes the running flag if the runtime mode changes.
        /// </summary>
        /// <param name="sender">The runtime manager which changes the runtime mode.</param>
        /// <param name="e">The event argument which contains information about the new runtime mode.</param>
        private void OnRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // The new running flag from the event passes through the IsOnline setter, so only a
            // real change fires IsOnlineChanged.
            IsOnline = e.Running;
        }
        #endregion
    }


    public class TwoLineDisplayMessageOnlineStatus : ITwoLineDisplayMessageOnlineStatus
    {
        private Device m_Device;
        private IRuntimeInfo m_ChannelForTransferCheck;
        private ICompoundElement m_CrumbLoadTransfer1To2;
        private ICompoundElement m_CrumbLoadTransfer2To1;
        /// <summary>
        /// Starts false, so transfer flags that are still clear in the first received value raise
        /// no event.
        /// </summary>
        private bool m_IsLoadTransferring1To2;
        private bool m_IsLoadTransferring2To1;


        public TwoLineDisplayMessageOnlineStatus(Device device)
        {
            this.m_Device = device;

            m_ChannelForTransferCheck = m_Device.ParameterSetChannels.Get<IRuntimeInfo>("DisplayMessageStatus");
            m_CrumbLoadTransfer1To2 = m_Device.ParameterSetChannels.Get<ICompoundElement>("DisplayMessageStatus_LoadTransfer12");
            m_CrumbLoadTransfer2To1 = m_Device.ParameterSetChannels.Get<ICompoundElement>("DisplayMessageStatus_LoadTransfer21");
        }

        public event EventHandler LoadTransferChanged;

        public bool IsLoadTransferring
        {
            get
            {
                // True while either direction is active; the value is computed on each read, not
                // stored.
                return IsLoadTransferring1To2 || IsLoadTransferring2To1;
            }
        }

        public bool IsLoadTransferring1To2
        {
            get
            {
                return m_IsLoadTransferring1To2;
            }

            private set
            {
                if (m_IsLoadTransferring1To2 != value)
                {
                    m_IsLoadTransferring1To2 = value;
                    // Each direction fires LoadTransferChanged on its own, so listeners read
                    // IsLoadTransferring and the direction properties to learn the current state.
                    FireLoadTransferChanged();
                }
            }
        }

        public bool IsLoadTransferring2To1
        {
            get
            {
                return m_IsLoadTransferring2To1;
            }

            private set
            {
                if (m_IsLoadTransferring2To1 != value)
                {
                    m_IsLoadTransferring2To1 = value;
                    FireLoadTransferChanged();
                }
            }
        }

        /// <summary>
        /// Start getting information about device status.
        /// </summary>
        public void CheckIn()
        {
            m_ChannelForTransferCheck.CheckIn(OnStatusReceived, false);
        }

        /// <summary>
        /// Stop getting information about device status.
        /// It's necessary to use it when there is not need to get information about device status.
        /// The best place to use it is the OnHide handler of the parent PPFRame.
        /// </summary>
        public void CheckOut()
        {
            m_ChannelForTransferCheck.CheckOut(OnStatusReceived);
        }

        #region Private methods
        /// <summary>
        /// Fires the event "LoadTransferChanged".
        /// </summary>
        private void FireLoadTransferChanged()
        {
            EventHandler handler = LoadTransferChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Store new status value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStatusReceived(object sender, ChannelValueEventArgs e)
        {
            // Both bits come from the same channel value. If both flip in one update,
            // LoadTransferChanged fires twice, and during the first call IsLoadTransferring2To1
            // still holds its old value.
            IsLoadTransferring1To2 = (m_CrumbLoadTransfer1To2.GetBitCrumbValue(e.Value) == 1);
            IsLoadTransferring2To1 = (m_CrumbLoadTransfer2To1.GetBitCrumbValue(e.Value) == 1);
        }
        #endregion // Private methods
    }
}
