/*
 * Runtime instance of a computed channel whose value is derived from two operand channels of the
 * same device rather than read directly. Checking in registers the caller's handler with a
 * RuntimeInfo and subscribes OperandEventHandler on both operands. Each operand update then
 * recomputes CalculatedValue with the definition's calculator, wraps it via GetChannelValue and
 * pushes it to registered handlers through UpdateData. Operand instances are resolved by name
 * through the shared ParameterSetInstances on first use and cached. The channel never sends, and
 * limit monitoring is off.
 */
using System.Diagnostics;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices
{
    [DebuggerDisplay("{ComputedValueChannel.Name}")]
    public class ParamterSetItemInstanceComputedValueChannel : ParameterSetItemInstance, IChannel, IRuntimeInfo
    {
        private readonly RuntimeInfo m_RuntimeInfo;
        private IRuntimeInfo m_OperandA;
        private IRuntimeInfo m_OperandB;
        private ChannelValueEventArgs m_LastValueEventArgs;
        private RuntimeInfoValue m_LastRuntimeInfoValue;

        public ComputedValueChannel ComputedValueChannel
        {
            get { return (ComputedValueChannel)ParameterSetItem; }
        }

        public IRuntimeInfo OperandARuntimeInfo
        {
            // Resolved on first access from the operand's name and cached. If Get returns null or
            // a non-IRuntimeInfo, the lookup repeats on the next access and callers such as
            // CheckIn receive null.
            get
            {
                if (m_OperandA == null)
                    m_OperandA = ((IParameterSetItem)this).ParameterSetInstances.Get<IRuntimeInfo>(ComputedValueChannel.OperandChannelA.Name);
                return m_OperandA;
            }
        }

        public IRuntimeInfo OperandBRuntimeInfo
        {
            get
            {
                if (m_OperandB == null)
                    m_OperandB = ((IParameterSetItem)this).ParameterSetInstances.Get<IRuntimeInfo>(ComputedValueChannel.OperandChannelB.Name);
                return m_OperandB;
            }
        }

        /// <summary>
        /// Written by OperandEventHandler and read by GetChannelValue; it is 0 until the first
        /// operand update.
        /// </summary>
        public double CalculatedValue { get; set; }

        public ParamterSetItemInstanceComputedValueChannel(ParameterSetInstances parameterSetInstances, ParameterSetItem parameterSetItem) : base(parameterSetInstances, parameterSetItem)
        {
            // Holds the handlers registered through CheckIn and CheckOut and performs the value
            // formatting.
            m_RuntimeInfo = new RuntimeInfo(this);
            // Active and Unit are copied once from the definition, so later edits to the
            // definition do not reach this instance.
            Active = ComputedValueChannel.Active;
            DisplayFormat = ComputedValueChannel.DisplayFormat;
            Unit = ComputedValueChannel.Unit;
        }

        public bool Active { get; set; }

        public bool CanReceive
        {
            // True only when both operands can receive; each cast throws if that operand is not an
            // IChannel.
            get { return ((IChannel)OperandARuntimeInfo).CanReceive && ((IChannel)OperandBRuntimeInfo).CanReceive; }
        }

        public bool CanSend
        {
            get { return false; }
        }

        public DisplayFormatType DisplayFormat
        {
            get { return ComputedValueChannel.DisplayFormat; }
            // The assigned value is discarded, so DisplayFormat always follows the definition.
            set { }
        }

        public string DropDownListName
        {
            get { return ComputedValueChannel.DropDownListName; }
        }

        public DropDownCollection DropDownCollection
        {
            get { return ComputedValueChannel.DropDownCollection; }
        }

        public bool LimitMonitoring
        {
            get { return false; }
        }

        public MeasurementFormatType MeasurementFormatType
        {
            get { return ComputedValueChannel.FormatType; }
        }

        public MeasurementType MeasurementType
        {
            get { return ComputedValueChannel.MeasurementType; }
        }

        /// <summary>
        /// Not initialised from the definition; both stay 0 unless a caller sets them.
        /// </summary>
        public int MinLimit { get; set; }
        public int MaxLimit { get; set; }

        public PhaseType PhaseType
        {
            get { return ComputedValueChannel.PhaseType; }
        }

        public int Scale
        {
            get { return ComputedValueChannel.Scale; }
        }

        public int SourceID
        {
            get { return ComputedValueChannel.SourceID; }
        }

        public string Unit { get; set; }

        /// <summary>
        /// This instance serves as both its base and its detailed runtime info.
        /// </summary>
        public IRuntimeInfo GetRuntimeInfoBase()
        {
            return this;
        }

        public IRuntimeInfo GetRuntimeInfoDetails()
        {
            return this;
        }

        public Devices.Device Device
        {
            get { return ((IParameterSetItem)this).ParameterSetInstances.Device; }
        }

        public string Name
        {
            get { return ComputedValueChannel.Name; }
        }

        public ChannelValueEventArgs LastValueEventArgs
        {
            // The first read creates args bound to this channel before any value exists, so
            // readers never get null.
            get { return m_LastValueEventArgs ?? (m_LastValueEventArgs = new ChannelValueEventArgs { Channel = this }); }
            // Refreshes Value when none is stored yet or when the new value differs. If nothing
            // has been recorded before the first read, the getter starts Value at 0.
            private set
            {
                if (m_LastRuntimeInfoValue == null || m_LastValueEventArgs == null || m_LastValueEventArgs.Value != value.Value)
                    m_LastRuntimeInfoValue = new RuntimeInfoValue(value.Value);
                m_LastValueEventArgs = value;
            }
        }

        public RuntimeInfoValue Value
        {
            // Replaced only when LastValueEventArgs is set with a number different from the last
            // one.
            get { return m_LastRuntimeInfoValue ?? (m_LastRuntimeInfoValue = new RuntimeInfoValue(0d)); }
        }

        public void CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState = false)
        {
            m_RuntimeInfo.RegisterHandler(handler);
            // The communication-state flag is passed on to both operands.
            OperandARuntimeInfo.CheckIn(OperandEventHandler, doNotCareOfCommunicationState);
            OperandBRuntimeInfo.CheckIn(OperandEventHandler, doNotCareOfCommunicationState);
        }

        public void CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher, bool doNotCareOfCommunicationState = false)
        {
            m_RuntimeInfo.RegisterHandler(handler);
            // In this overload the flag is not passed on; operands are checked in with the
            // publisher alone.
            OperandARuntimeInfo.CheckIn(OperandEventHandler, eventPublisher);
            OperandBRuntimeInfo.CheckIn(OperandEventHandler, eventPublisher);
        }

        public void CheckOut(ChannelValueEventHandler handler)
        {
            m_RuntimeInfo.UnregisterHandler(handler);
            OperandARuntimeInfo.CheckOut(OperandEventHandler);
            OperandBRuntimeInfo.CheckOut(OperandEventHandler);
        }

        public void CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher)
        {
            m_RuntimeInfo.UnregisterHandler(handler);
            OperandARuntimeInfo.CheckOut(OperandEventHandler, eventPublisher);
            OperandBRuntimeInfo.CheckOut(OperandEventHandler, eventPublisher);
        }

        public ChannelValueEventArgs GetChannelValue()
        {
            // Builds new args on each call from the current CalculatedValue and records them as
            // LastValueEventArgs. For example, a value of 6 after an earlier 4 replaces Value with
            // a new RuntimeInfoValue(6), while 6 again keeps the existing object.
            var result = new ChannelValueEventArgs();
            result.Channel = this;
            result.Value = CalculatedValue;
            result.DataTransfer = GetDataTransfer(OperandARuntimeInfo.LastValueEventArgs, OperandBRuntimeInfo.LastValueEventArgs);
            LastValueEventArgs = result;
            return result;
        }

        public void UpdateData(ChannelValueEventArgs e)
        {
            m_RuntimeInfo.UpdateData(e);
        }

        public string ToOfflineValue()
        {
            return m_RuntimeInfo.ToOfflineValue(Unit);
        }

        public string ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue = RuntimeDisplayValue.Default)
        {
            return m_RuntimeInfo.ToOnlineValue(channelValueEventArgs, Unit, DisplayFormat, MeasurementFormatType, runtimeDisplayValue);
        }

        public bool IsUpdatedCyclic
        {
            get { return true; }
        }

        /// <summary>
        /// Multiplies the two operands' values, for example 2.5 and 4 give 10.
        /// </summary>
        private void CalculateValue(ChannelValueEventArgs operandAEventArgs, ChannelValueEventArgs operandBEventArgs)
        {
            var operandA = operandAEventArgs.Value;
            var operandB = operandBEventArgs.Value;
            CalculatedValue =  operandA * operandB;
        }

        /// <summary>
        /// Ignores which operand fired and its args, and recomputes from both operands' stored last
        /// values, so an update of either operand is combined with the other's latest value before
        /// being published.
        /// </summary>
        private void OperandEventHandler(object sender, ChannelValueEventArgs channelEventArgs)
        {
            CalculatedValue = ComputedValueChannel.ComputedChannelCalculator.CalculateValue(OperandARuntimeInfo.LastValueEventArgs, OperandBRuntimeInfo.LastValueEventArgs);
            UpdateData(GetChannelValue());
        }

        /// <summary>
        /// The first invalid state wins, with A checked before B. For example, if A is valid and B
        /// is not, B's DataTransfer is returned; if both are valid, the result is ValidData.
        /// </summary>
        private DataTransfer GetDataTransfer(ChannelValueEventArgs operandAEventArgs, ChannelValueEventArgs operandBEventArgs)
        {
            if (!operandAEventArgs.DataTransfer.IsValidData())
                return operandAEventArgs.DataTransfer;
            if (!operandBEventArgs.DataTransfer.IsValidData())
                return operandBEventArgs.DataTransfer;
            return DataTransfer.ValidData;
        }
    }
}
