/*
 * Represents one device's instance of an ExternalChannelLink, a channel whose Modbus address can
 * come either from this device or from its gateway parent. IAddress reports the read location,
 * mostly from the definition. IChannel exposes the channel's metadata; of these, Active,
 * DisplayFormat, MinLimit and MaxLimit are kept per instance and seeded by the constructor.
 * IRuntimeInfo passes every live-value operation to a RuntimeInfo helper built for this instance.
 * A handler is registered or removed only when the definition allows sending or receiving.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Shows the definition's name for this instance in the debugger.
    /// </summary>
    [DebuggerDisplay("{ExternalChannelLink.Name}")]
    public class ParameterSetItemInstanceExternalChannelLink : ParameterSetItemInstance, Protocols.IAddress,
        IChannel, ICockpitValueInfo, IRuntimeInfo
    {
        /// <summary>
        /// Runtime helper bound to this instance; it holds the last received value and the
        /// registrations made by CheckIn.
        /// </summary>
        private readonly RuntimeInfo m_RuntimeInfo;

        public ExternalChannelLink ExternalChannelLink
        {
            get { return (ExternalChannelLink)ParameterSetItem; }
        }

        public ParameterSetItemInstanceExternalChannelLink(ParameterSetInstances parameterSetInstances,
            ExternalChannelLink externalChannelLink) : base(parameterSetInstances, externalChannelLink)
        {
            // Built first, before the per-instance channel settings are copied from the
            // definition.
            m_RuntimeInfo = new RuntimeInfo(this);
            ((IChannel)this).Active = externalChannelLink.Active;
            ((IChannel)this).DisplayFormat = externalChannelLink.DisplayFormat;
            ((IChannel)this).MinLimit = externalChannelLink.MinLimit;
            ((IChannel)this).MaxLimit = externalChannelLink.MaxLimit;
        }

        #region IProtocolAddress Members

          int Protocols.IAddress.ModbusAddress
        {
            get
            {
                IProjectItemHandle handle;
                // The definition decides whose handle provides the address; any other enum value
                // throws ArgumentOutOfRangeException.
                switch (ExternalChannelLink.ModbusAddressToUse)
                {
                    // This device uses its own address
                    case ExternalChannelLink.ModbusAddressSource.CurrentDevice:
                        handle = ParameterSetInstances.Device.Handle;
                        break;

                    // This device is a child of a device and refers to the address of its parent
                    case ExternalChannelLink.ModbusAddressSource.TargetDevice:
                        // Uses the gateway parent's handle, so this channel is polled at the
                        // address of the device it hangs under.
                        handle = ParameterSetInstances.Device.Handle.GetGatewayParent();
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // With no handle, for example when there is no gateway parent, -1 is returned
                // instead of an address.
                if (handle == null)
                    return -1;

                // A handle that IsUDCGateway accepts is addressed by its external identifier;
                // otherwise its Modbus address is used.
                if (IsUDCGateway(handle))
                    return handle.Communication.ExternalIdentifier;

                return handle.Communication.ModbusAddress;
            }
        }

        ushort Protocols.IAddress.PreSelectorAddress
        {
            // Both preselector values are fixed at ushort.MaxValue instead of being read from the
            // definition.
            get { return ushort.MaxValue; }
        }

        ushort Protocols.IAddress.PreSelectorId
        {
            get { return ushort.MaxValue; }
        }

        ushort Protocols.IAddress.RegisterAddress
        {
            get { return (ParameterSetInstances.Device.GetRegisterAddress(ExternalChannelLink)); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.Count
        {
            get { return (ExternalChannelLink.RegisterCount); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.DataSet
        {
            get { return (ExternalChannelLink.DataSet); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.Offset
        {
            get { return (ExternalChannelLink.Offset); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.ByteCount
        {
            get { return (ExternalChannelLink.ByteCount); }
        }

        int Protocols.IAddress.SourceId
        {
            // Routed through IChannel.SourceID, which reads the definition, so both interfaces
            // report the same id.
            get { return (((IChannel) this).SourceID); }
        }

        string Protocols.IAddress.HttpReadUrl
        {
            // An external channel link carries no HTTP location, so the three HTTP members return
            // empty strings.
            get { return (""); }
        }

        string Protocols.IAddress.HttpWriteUrl
        {
            get { return (""); }
        }

        string Protocols.IAddress.HttpPropertyPath
        {
            get { return (""); }
        }

        ModbusFunctionCodesStruct Protocols.IAddress.SupportedModbusFunctions
        {
            get { return (ExternalChannelLink.SupportedModbusFunctions); }
        }

        bool Protocols.IAddress.CompareTo(ushort[] toBeCompared)
        {
            throw new NotImplementedException();
        }

        #endregion //IProtocolAddress Members

        // IChannel

        #region IChannel Members

        bool IChannel.Active { get; set; }

        bool IChannel.CanReceive
        {
            get { return (ExternalChannelLink.CanReceive); }
        }

        bool IChannel.CanSend
        {
            get { return (ExternalChannelLink.CanSend); }
        }

        DisplayFormatType IChannel.DisplayFormat { get; set; }

        string IChannel.DropDownListName
        {
            get { return (ExternalChannelLink.DropDownListName); }
        }

        DropDownCollection IChannel.DropDownCollection
        {
            get { return ExternalChannelLink.DropDownCollection; }
        }

        bool IChannel.LimitMonitoring
        {
            get { return (ExternalChannelLink.LimitMonitoring); }
        }

        MeasurementFormatType IChannel.MeasurementFormatType
        {
            get { return (ExternalChannelLink.FormatType); }
        }

        MeasurementType IChannel.MeasurementType
        {
            get { return (ExternalChannelLink.MeasurementType); }
        }

        int IChannel.MinLimit { get; set; }

        int IChannel.MaxLimit { get; set; }

        PhaseType IChannel.PhaseType
        {
            get { return (ExternalChannelLink.PhaseType); }
        }

        int IChannel.Scale
        {
            // Scale is read-only here and always comes from the definition, unlike MinLimit and
            // MaxLimit, which are stored per instance.
            get { return (ExternalChannelLink.Scale); }
        }

        int IChannel.SourceID
        {
            get { return (ExternalChannelLink.SourceID); }
        }

        string IChannel.Unit
        {
            get { return (ExternalChannelLink.Unit); }
            set { return; } //Nothing. Unit is set tp read only!
        }

        /// <summary>
        /// The base and the detail runtime views are both this instance.
        /// </summary>
        IRuntimeInfo IChannel.GetRuntimeInfoBase()
        {
            return (this);
        }

        IRuntimeInfo IChannel.GetRuntimeInfoDetails()
        {
            return (this);
        }

        /// <summary>
        /// A channel counts as cyclically updated exactly when it is active.
        /// </summary>
        bool ICockpitValueInfo.IsUpdatedCyclic => ((IChannel)this).Active;

        #endregion //IChannel

        #region IRuntimeInfo

        Device IRuntimeInfo.Device
        {
            get { return ParameterSetInstances.Device; }
        }

        string IRuntimeInfo.Name
        {
            get { return ExternalChannelLink.Name; }
        }

        ChannelValueEventArgs IRuntimeInfo.LastValueEventArgs
        {
            get { return m_RuntimeInfo.LastValueEventArgs; }
        }

        RuntimeInfoValue IRuntimeInfo.Value
        {
            // Wraps the value of the last received event; it depends on LastValueEventArgs, which
            // the helper supplies.
            get { return (new RuntimeInfoValue(m_RuntimeInfo.LastValueEventArgs.Value)); }
        }


        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState)
        {
            IChannel channel = this;
            // CanSend and CanReceive come from the definition and cannot change, so the same check
            // in CheckOut pairs every registration with its removal.
            if (channel.CanSend || channel.CanReceive)
            {
                m_RuntimeInfo.RegisterHandler(handler);
                m_RuntimeInfo.RegisterChannel(doNotCareOfCommunicationState);
            }
        }

        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher,
            bool doNotCareOfCommunicationState)
        {
            IChannel channel = this;
            if (channel.CanSend || channel.CanReceive)
            {
                m_RuntimeInfo.RegisterHandler(handler);
                // Same as the other overload, but the channel is polled through the given event
                // publisher instead of by the standard registration.
                m_RuntimeInfo.RegisterChannelEventBased(eventPublisher, doNotCareOfCommunicationState);
            }
        }

        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler)
        {
            IChannel channel = this;
            if (channel.CanSend || channel.CanReceive)
            {
                // Removes the handler first and then the channel registration, the reverse of the
                // order used in CheckIn.
                m_RuntimeInfo.UnregisterHandler(handler);
                m_RuntimeInfo.UnregisterChannel();
            }
        }

        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher)
        {
            IChannel channel = this;
            if (channel.CanSend || channel.CanReceive)
            {
                m_RuntimeInfo.UnregisterHandler(handler);
                m_RuntimeInfo.UnregisterChannel(eventPublisher);
            }
        }

        ChannelValueEventArgs IRuntimeInfo.GetChannelValue()
        {
            IChannel channel = this;

            // Hands the receive flag, scale, format and the item's children to the helper, which
            // builds the current value from them.
            return (m_RuntimeInfo.GetChannelValue(this, channel.CanReceive, channel.Scale, channel.MeasurementFormatType,
                ((IParameterSetItem) this).GetChildren()));
        }

        void IRuntimeInfo.UpdateData(ChannelValueEventArgs e)
        {
            m_RuntimeInfo.UpdateData(e);
        }

        string IRuntimeInfo.ToOfflineValue()
        {
            // The offline text is formatted with the definition's unit.
            return m_RuntimeInfo.ToOfflineValue(((IChannel) this).Unit);
        }

        string IRuntimeInfo.ToOnlineValue(ChannelValueEventArgs channelValueEventArgs,
            RuntimeDisplayValue runtimeDisplayValue)
        {
            IChannel channel = this;
            // Online formatting also uses the per-instance DisplayFormat, so a changed display
            // format takes effect here.
            return m_RuntimeInfo.ToOnlineValue(channelValueEventArgs, channel.Unit, channel.DisplayFormat,
                channel.MeasurementFormatType, runtimeDisplayValue);
        }

        #endregion //IRuntimeInfo
    }
}
