/*
 * Adapts a status channel of a device parameter set to the channel, address and runtime-value
 * interfaces. The instance wraps the StatusChannel held by the base class and copies its Active
 * flag and display format in the constructor. Most channel queries are answered with fixed values,
 * or throw NotSupportedException for limits. Value reading and formatting go through a private
 * RuntimeInfo built in the constructor. Check-in and check-out register this instance with the
 * runtime singleton only when the channel can send or receive, and the address members derive
 * Modbus addressing from the owning device and the status channel definition.
 */
using System;
using System.Diagnostics;

using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Properties;


namespace Siemens.Automation.PMC.Business.Devices
{
    [DebuggerDisplay("{StatusChannel.Name}")]
    public class ParameterSetItemInstanceStatusChannel : ParameterSetItemInstance, IAddress, IChannel, IParameterSetItem, IItem, ICockpitValueInfo, IRuntimeInfo
    {
        /// <summary>
        /// Built with this instance in the constructor; it keeps the last received value and does
        /// the value formatting for the IRuntimeInfo members.
        /// </summary>
        private readonly RuntimeInfo m_RuntimeInfo;

        /// <summary>
        /// Cast of the base item; the constructor only accepts a StatusChannel, so the cast holds
        /// for instances built through it.
        /// </summary>
        public StatusChannel StatusChannel { get { return (StatusChannel)ParameterSetItem; } }

        public ParameterSetItemInstanceStatusChannel(ParameterSetInstances parameterSetInstances, StatusChannel statusChannel)
            : base(parameterSetInstances, statusChannel)
        {
            m_RuntimeInfo = new RuntimeInfo(this);

            (this as IChannel).Active = statusChannel.Active;
            (this as IChannel).DisplayFormat = statusChannel.DisplayFormat;
        }

        /// <summary>
        /// Auto-property settable per instance; ICockpitValueInfo.IsUpdatedCyclic reports this
        /// value.
        /// </summary>
        bool IChannel.Active { get; set; }

        bool IChannel.CanReceive { get {return StatusChannel.CanReceive;} }
        bool IChannel.CanSend { get { return StatusChannel.CanSend; } }

        DisplayFormatType IChannel.DisplayFormat { get; set; }

        string IChannel.DropDownListName { get { return null; } }
        DropDownCollection IChannel.DropDownCollection { get { return null; } }

        bool IChannel.LimitMonitoring { get { return false; } }

        MeasurementFormatType IChannel.MeasurementFormatType { get { return MeasurementFormatType.Bit; } }
        MeasurementType IChannel.MeasurementType { get { return MeasurementType.None; } }

        /// <summary>
        /// Both getters and both setters throw, which matches LimitMonitoring returning false.
        /// </summary>
        int IChannel.MinLimit { get { throw new NotSupportedException("MinLimit for StatusChannels"); } set { throw new NotSupportedException("MinLimit for StatusChannels"); } }
        int IChannel.MaxLimit { get { throw new NotSupportedException("MaxLimit for StatusChannels"); } set { throw new NotSupportedException("MaxLimit for StatusChannels"); } }

        PhaseType IChannel.PhaseType { get { return PhaseType.None; } }

        int IChannel.Scale { get { return 0; } }
        /// <summary>
        /// IAddress.SourceId forwards to this, so it also reports 0.
        /// </summary>
        int IChannel.SourceID { get { return 0; } }

        /// <summary>
        /// The setter discards the value; this empty unit is what RuntimeInfo receives when
        /// formatting offline and online values.
        /// </summary>
        string IChannel.Unit { get { return ""; } set { } }

        /// <summary>
        /// Both views return this object, because the class implements IRuntimeInfo itself.
        /// </summary>
        IRuntimeInfo IChannel.GetRuntimeInfoBase()
        {
            return this;
        }
        IRuntimeInfo IChannel.GetRuntimeInfoDetails()
        {
            return this;
        }

        bool ICockpitValueInfo.IsUpdatedCyclic
        {
            get
            {
                return (this as IChannel).Active;
            }
        }

        #region IRuntimeInfo Members

        Device IRuntimeInfo.Device
        {
            get
            {
                return this.ParameterSetInstances.Device;
            }
        }
        string IRuntimeInfo.Name
        {
            get
            {
                return ParameterSetItem.Name;
            }
        }

        ChannelValueEventArgs IRuntimeInfo.LastValueEventArgs
        {
            get
            {
                return m_RuntimeInfo.LastValueEventArgs;
            }
        }

        RuntimeInfoValue IRuntimeInfo.Value
        {
            get
            {
                // Wraps the value of the last event args held by RuntimeInfo; a new
                // RuntimeInfoValue is built on every read.
                return new RuntimeInfoValue(m_RuntimeInfo.LastValueEventArgs.Value);
            }
        }

        /// <summary>
        /// The handler and doNotCareOfCommunicationState arguments are not used. A channel that can
        /// neither send nor receive is never registered, and the matching CheckOut skips
        /// unregistering it.
        /// </summary>
        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState)
        {
            IChannel pChannel = this as IChannel;
            if (pChannel.CanSend || pChannel.CanReceive)
                Runtime.Runtime.Instance.RegisterChannel(this, false, 1);
        }
        /// <summary>
        /// Event-based variant that registers with the given publisher; it pairs with the CheckOut
        /// overload taking the same publisher.
        /// </summary>
        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher, bool doNotCareOfCommunicationState)
        {
            IChannel pChannel = this as IChannel;
            if (pChannel.CanSend || pChannel.CanReceive)
                Runtime.Runtime.Instance.RegisterChannelEventBased(this, eventPublisher, false);
        }

        /// <summary>
        /// Uses the same send/receive test as CheckIn, so registration and unregistration stay
        /// symmetric; the handler is ignored.
        /// </summary>
        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler)
        {
            IChannel pChannel = this as IChannel;
            if (pChannel.CanSend || pChannel.CanReceive)
                Runtime.Runtime.Instance.UnregisterChannel(this);
        }
        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher)
        {
            IChannel pChannel = this as IChannel;
            if (pChannel.CanSend || pChannel.CanReceive)
                Runtime.Runtime.Instance.UnregisterChannel(this, eventPublisher);
        }

        ChannelValueEventArgs IRuntimeInfo.GetChannelValue()
        {
            // Uses RuntimeInfo's status-channel read, passing this instance.
            return m_RuntimeInfo.GetChannelValueStatusChannel(this);
        }

        void IRuntimeInfo.UpdateData(ChannelValueEventArgs e)
        {
            m_RuntimeInfo.UpdateData(e);
        }

        string IRuntimeInfo.ToOfflineValue()
        {
            return m_RuntimeInfo.ToOfflineValue((this as IChannel).Unit);
        }

        string IRuntimeInfo.ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue)
        {
            IChannel pChannel = this as IChannel;

            // With MeasurementFormatType fixed at Bit and an empty unit, only the copied
            // DisplayFormat and runtimeDisplayValue vary the online text.
            return m_RuntimeInfo.ToOnlineValue(channelValueEventArgs, pChannel.Unit, pChannel.DisplayFormat, pChannel.MeasurementFormatType, runtimeDisplayValue);
        }

        #endregion

        #region IAddress Members

        int IAddress.ModbusAddress
        {
            get
            {
                // For UDC gateway devices, the communication's ExternalIdentifier stands in for
                // the Modbus address; other devices use their ModbusAddress.
                if (IsUDCGateway(ParameterSetInstances.Device.Handle) == true)
                    return ParameterSetInstances.Device.Handle.Communication.ExternalIdentifier;
                else
                    return ParameterSetInstances.Device.Handle.Communication.ModbusAddress;
            }
        }

        /// <summary>
        /// Both preselector members return the constant 0xffff.
        /// </summary>
        ushort IAddress.PreSelectorAddress { get { return 0xffff; } }

        ushort IAddress.PreSelectorId { get { return 0xffff; } }

        /// <summary>
        /// Computed by the device from the status channel. This setter throws, as do the setters of
        /// Count, DataSet and Offset, so the address is read-only through IAddress.
        /// </summary>
        ushort IAddress.RegisterAddress
        {
            get
            {
                return ParameterSetInstances.Device.GetRegisterAddress(StatusChannel);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        ushort IAddress.Count
        {
            get
            {
                return StatusChannel.RegisterCount;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        ushort IAddress.DataSet
        {
            get
            {
                return StatusChannel.DataSet;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        ushort IAddress.Offset
        {
            get
            {
                return StatusChannel.Offset;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        ushort IAddress.ByteCount
        {
            get
            {
                // Count is in 16-bit registers of two bytes each; for example, RegisterCount 3
                // gives ByteCount 6. The product is an int, so counts above 32767 wrap in the
                // ushort cast.
                return (ushort)(((IAddress)this).Count * 2);
            }
        }

        int IAddress.SourceId
        {
            get
            {
                return ((IChannel)this).SourceID;
            }
        }

        /// <summary>
        /// HTTP addressing is not offered; the read URL, write URL and property path all return
        /// empty strings.
        /// </summary>
        string IAddress.HttpReadUrl
        {
            get
            {
                return "";
            }
        }

        string IAddress.HttpWriteUrl
        {
            get
            {
                return "";
            }
        }

        string IAddress.HttpPropertyPath
        {
            get
            {
                return "";
            }
        }

        ModbusFunctionCodesStruct IAddress.SupportedModbusFunctions
        {
            get
            {
                // Advertises no Modbus function codes.
                return ModbusFunctionCodesStruct.FromCode(ModbusFunctionCodes.None, 0);
            }
        }

        /// <summary>
        /// Throws for every input, including null.
        /// </summary>
        bool IAddress.CompareTo(ushort[] toBeCompared)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
