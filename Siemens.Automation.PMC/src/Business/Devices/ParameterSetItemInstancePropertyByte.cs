/*
 * Represents one device's instance of a PropertyByte: a single byte taken from one register. It
 * reports the register location through IAddress and takes live values through IRuntimeInfo.
 * Writing TransportValue extracts one byte, chosen by the definition's format type, and stores it
 * for IPropertyByte.Value. Reading TransportValue always returns an empty array. Runtime
 * registration goes to a RuntimeInfo helper without any send or receive check. Offline and online
 * texts are always empty.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    [DebuggerDisplay("{PropertyByte.Name}")]
    public class ParameterSetItemInstancePropertyByte : ParameterSetItemInstance, IPropertyByte, IRuntimeInfo
    {
        #region Member

        /// <summary>
        /// Runtime helper bound to this instance; CheckIn and CheckOut register and remove handlers
        /// on it.
        /// </summary>
        private readonly RuntimeInfo m_RuntimeInfo;
        /// <summary>
        /// The byte last extracted from a written register, kept between 0 and 255 by the masks in
        /// the TransportValue setter; it is zero until the first write.
        /// </summary>
        private int m_Value;

        #endregion

        // IProtocolAddress

        #region IProtocolAddress Members

        public PropertyByte PropertyByte
        {
            get { return (PropertyByte) ParameterSetItem; }
        }

        public ParameterSetItemInstancePropertyByte(ParameterSetInstances parameterSetInstances,
            PropertyByte channel)
            : base(parameterSetInstances, channel)
        {
            // The helper is the only state the constructor sets; m_Value starts at zero.
            m_RuntimeInfo = new RuntimeInfo(this);
        }

        int Protocols.IAddress.ModbusAddress
        {
            get
            {
                // A handle that IsUDCGateway accepts is addressed by its external identifier;
                // otherwise the handle's Modbus address is used.
                if (IsUDCGateway(ParameterSetInstances.Device.Handle))
                    return ParameterSetInstances.Device.Handle.Communication.ExternalIdentifier;

                return ParameterSetInstances.Device.Handle.Communication.ModbusAddress;
            }
        }

        ushort Protocols.IAddress.PreSelectorAddress
        {
            // Both preselector values are fixed at ushort.MaxValue instead of being read from the
            // definition.
            get { return (ushort.MaxValue); }
        }

        ushort Protocols.IAddress.PreSelectorId
        {
            get { return (ushort.MaxValue); }
        }

        ushort Protocols.IAddress.RegisterAddress
        {
            get { return (ParameterSetInstances.Device.GetRegisterAddress(PropertyByte)); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.Count
        {
            get { return (PropertyByte.RegisterCount); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.DataSet
        {
            get { return (PropertyByte.DataSet); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.Offset
        {
            get { return (PropertyByte.Offset); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.ByteCount    
        {
            // Computed from the register count at two bytes per register; for example, Count 1
            // gives 2.
            get { return (ushort) (((Protocols.IAddress)this).Count*2); }
        }

        int Protocols.IAddress.SourceId
        {
            // Property bytes report source id 0 and empty HTTP locations rather than values from
            // the definition.
            get { return (0); }
        }

        string Protocols.IAddress.HttpReadUrl
        {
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
            get { return (PropertyByte.SupportedModbusFunctions); }
        }

        bool Protocols.IAddress.CompareTo(ushort[] toBeCompared)
        {
            throw new NotImplementedException();
        }

        #endregion //IProtocolAddress Members

        // IProtocolAddressWithCompressedValue

        #region IProtocolAddressWithRelativeByteArrayContent Members

        ushort[] Protocols.IAddressWithTransportValue.TransportValue
        {
            get
            {
                // Nothing is ever written back, so the getter returns a new empty array.
                return (new ushort[] { });
            }
            set
            {
                //Note: In a Property Byte there is only one register. Not hafe of them like in WCC Property Bytes!!
                switch (((IPropertyByte) this).PropertyByteFormatType)
                {
                    // For LowByte, the register is masked with 0xff00 and shifted down by 8; for
                    // example, 0x1234 gives 0x12. Format types other than these two leave m_Value
                    // unchanged.
                    case PropertyByteFormatType.LowByte:
                        m_Value = (value.TransportValueToUInt16() & 0xff00) >> 8;
                        break;

                    // For HighByte, the register is masked with 0xff; for example, 0x1234 gives
                    // 0x34.
                    case PropertyByteFormatType.HighByte:
                        m_Value = value.TransportValueToUInt16() & 0xff;
                        break;
                }
            }
        }

        bool IPropertyByte.CanReceive
        {
            get { return (PropertyByte.CanReceive); }
        }

        PropertyByteFormatType IPropertyByte.PropertyByteFormatType
        {
            get { return (PropertyByte.FormatType); }
        }

        byte IPropertyByte.Value
        {
            // Cannot overflow, because both setter branches yield 0 to 255.
            get { return Convert.ToByte(m_Value); }
        }

        #endregion // IProtocolAddressWithRelativeByteArrayContent Members

        #region IRuntimeInfo


        Device IRuntimeInfo.Device
        {
            get { return ParameterSetInstances.Device; }
        }


        string IRuntimeInfo.Name
        {
            get { return PropertyByte.Name; }
        }

        ChannelValueEventArgs IRuntimeInfo.LastValueEventArgs
        {
            get { return m_RuntimeInfo.LastValueEventArgs; }
        }

        RuntimeInfoValue IRuntimeInfo.Value
        {
            get { return (new RuntimeInfoValue(m_RuntimeInfo.LastValueEventArgs.Value)); }
        }


        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState)
        {
            // Unlike the external channel link, property bytes register without checking whether
            // they can send or receive.
            m_RuntimeInfo.RegisterHandler(handler);
            m_RuntimeInfo.RegisterChannel(doNotCareOfCommunicationState);
        }

        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher, bool doNotCareOfCommunicationState)
        {
            m_RuntimeInfo.RegisterHandler(handler);
            m_RuntimeInfo.RegisterChannelEventBased(eventPublisher, doNotCareOfCommunicationState);
        }

        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler)
        {
            // Removes the handler first and then the channel registration, the reverse of the
            // order used in CheckIn.
            m_RuntimeInfo.UnregisterHandler(handler);
            m_RuntimeInfo.UnregisterChannel();
        }

        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher)
        {
            m_RuntimeInfo.UnregisterHandler(handler);
            m_RuntimeInfo.UnregisterChannel(eventPublisher);
        }

        ChannelValueEventArgs IRuntimeInfo.GetChannelValue()
        {
            IPropertyByte propertyByte = this;
            // Uses the helper's property-byte path, which needs only the receive flag and which
            // byte of the register to take.
            return (m_RuntimeInfo.GetChannelValuePropertyByte(propertyByte.CanReceive,
                    propertyByte.PropertyByteFormatType
                ));
        }

        void IRuntimeInfo.UpdateData(ChannelValueEventArgs e)
        {
            m_RuntimeInfo.UpdateData(e);
        }

        string IRuntimeInfo.ToOfflineValue()
        {
            return string.Empty; //Property bytes do not have values!
        }

        string IRuntimeInfo.ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue)
        {
            return string.Empty; //Property bytes do not have values!
        }
        #endregion //IRuntimeInfo
    }
}
