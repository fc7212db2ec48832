/*
 * Represents one device's instance of a CompoundProperty: a single value spread over several
 * registers and made up of separately addressed elements. The IAddress members say where the block
 * lives. Most of them forward to the definition, the register address comes from the device, and
 * the Modbus address comes from the device's handle. TransportValue does the real work. Reading it
 * builds the register block from the active elements' contents. Writing it stores the block on the
 * compound, splits it back into those elements and re-runs the device's parameter dependencies for
 * each element. CompareTo compares against the getter's output, so both directions must use the
 * same element offsets.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Shows the definition's name for this instance in the debugger.
    /// </summary>
    [DebuggerDisplay("{CompoundProperty.Name}")]
    public class ParameterSetItemInstanceCompoundProperty : ParameterSetItemInstanceProperty, ICompound
    {
        /// <summary>
        /// Casts the base item back to CompoundProperty; every forwarding member below reads the
        /// definition through it.
        /// </summary>
        public new CompoundProperty CompoundProperty
        {
            get { return (CompoundProperty) ParameterSetItem; }
        }

        /// <summary>
        /// Gives the writable Active, CanSend, Scale and Step their starting values from the
        /// definition; the casts are needed to reach these explicitly implemented interface
        /// members.
        /// </summary>
        public ParameterSetItemInstanceCompoundProperty(ParameterSetInstances parameterSetInstances, CompoundProperty compoundProperty) : base(
            parameterSetInstances, compoundProperty)
        {
            ((ICompound) this).Active = compoundProperty.Active;
            ((ICompound) this).CanSend = compoundProperty.CanSend;
            ((ICompound) this).Scale = compoundProperty.Scale;
            ((ICompound) this).Step = compoundProperty.Step;
        }

        // IProtocolAddress

        #region IProtocolAddress Members

        int Protocols.IAddress.ModbusAddress
        {
            get
            {
                // A handle that IsUDCGateway accepts is addressed by its external identifier
                // instead of its Modbus address; both are read from the handle's Communication
                // settings.
                if (IsUDCGateway(ParameterSetInstances.Device.Handle))
                    return ParameterSetInstances.Device.Handle.Communication.ExternalIdentifier;

                return ParameterSetInstances.Device.Handle.Communication.ModbusAddress;
            }
        }

        ushort Protocols.IAddress.PreSelectorAddress
        {
            get { return (CompoundProperty.PreSelectorAddress); }
        }

        ushort Protocols.IAddress.PreSelectorId
        {
            get { return (CompoundProperty.PreSelectorId); }
        }

        ushort Protocols.IAddress.RegisterAddress
        {
            // Unlike the neighbouring members, the register address is resolved by the device for
            // this definition rather than read straight from it.
            get { return (ParameterSetInstances.Device.GetRegisterAddress(CompoundProperty)); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.Count
        {
            get { return (CompoundProperty.RegisterCount); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.DataSet
        {
            get { return (CompoundProperty.DataSet); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.Offset
        {
            get { return (CompoundProperty.Offset); }
            set { throw new NotImplementedException(); }
        }

        ushort Protocols.IAddress.ByteCount
        {
            get { return (CompoundProperty.ByteCount); }
        }

        int Protocols.IAddress.SourceId
        {
            get { return (CompoundProperty.SourceID); }
        }

        string Protocols.IAddress.HttpReadUrl
        {
            get { return (CompoundProperty.HttpReadUrl); }
        }

        string Protocols.IAddress.HttpWriteUrl
        {
            get { return (CompoundProperty.HttpWriteUrl); }
        }

        string Protocols.IAddress.HttpPropertyPath
        {
            get { return (CompoundProperty.HttpPropertyPath); }
        }

        ModbusFunctionCodesStruct Protocols.IAddress.SupportedModbusFunctions
        {
            get { return (CompoundProperty.SupportedModbusFunctions); }
        }

        bool Protocols.IAddress.CompareTo(ushort[] toBeCompared)
        {
            // Rebuilds the current bytes through the TransportValue getter, so the comparison uses
            // the contents of the active elements, not the compound's own stored value.
            return CompoundProperty.CompareTo(toBeCompared, this.GetActiveCompoundElements(),
                ((Protocols.IAddressWithTransportValue) this).TransportValue.TransportValueToCrumbs());
        }

        #endregion //IProtocolAddress Members

        // IProtocolAddressWithCompressedValue

        #region IProtocolAddressWithRelativeByteArrayContent Members

        ushort[] Protocols.IAddressWithTransportValue.TransportValue
        {
            get
            {
                // Two bytes per register, all zero at first; bytes that no active element covers
                // stay zero in the result.
                byte[] lb_CrumbsOfCompound = new byte[((IDeviceProperty) this).RegisterCount*2];

                foreach (var compoundElement in this.GetActiveCompoundElements())
                {
                    byte[] lb_ContendOfElement = compoundElement.Content;
                    // Each element's ByteOffset + ByteCount must stay within RegisterCount*2, and
                    // its Content must hold at least ByteCount bytes, or the indexing throws; for
                    // example, with RegisterCount 2 an element at offset 2 with 2 bytes fills
                    // bytes 2 and 3.
                    for (int i = 0; i < compoundElement.ByteCount; i++)
                    {
                        lb_CrumbsOfCompound[compoundElement.ByteOffset + i] = lb_ContendOfElement[i];
                    }
                }

                // Packs the assembled bytes back into the register array that the protocol layer
                // sends.
                return (lb_CrumbsOfCompound.CrumbsToTransportValue());
            }
            set
            {
                ICompound compound = this;
                var compoundValues = value.TransportValueToCrumbs();
                // The whole block is stored on the compound with its current Scale before it is
                // split, so the compound's value and its elements are set from the same bytes.
                compound.Value.SetValue(compoundValues, compound.Scale);

                foreach (var compoundElement in this.GetActiveCompoundElements())
                {
                    // Slices this element's bytes out of the block; for example, offset 4 and
                    // count 2 take bytes 4 and 5. An inactive element keeps its previous content.
                    compoundElement.Content = compoundValues.Skip(compoundElement.ByteOffset)
                        .Take(compoundElement.ByteCount).ToArray();

                    // Station-name elements are matched by name suffix; their text is set again
                    // with trailing whitespace trimmed, through the setter that also checks
                    // whether evaluation on upload is needed.
                    if (compoundElement.Name.EndsWith("STATION_NAME") ||
                        compoundElement.Name.EndsWith("StationName"))
                    {
                        compoundElement.SetValueWithCheckIsEvaluationOnUploadNeeded(
                            compoundElement.Value.ToString().TrimEnd(), compoundElement.Scale);
                    }

                    // Runs after this element's content has been updated, so the dependency rules
                    // see the new value; it is called once per active element.
                    compound.Device.GetParameterDependencies().Adjust(compound.Device, compoundElement);
                }
            }
        }

        MeasurementFormatType ICompound.MeasurementFormatType
        {
            // A compound has no measurement format of its own.
            get { return MeasurementFormatType.None; }
        }

        ushort ICompound.SelectorAddress
        {
            get { return (CompoundProperty.SelectorAddress); }
        }

        ushort ICompound.SelectorId
        {
            get { return (CompoundProperty.SelectorId); }
        }

        #endregion // IProtocolAddressWithRelativeByteArrayContent Members

        // IDeviceProperty

        #region IDeviceProperty Members

        bool IDeviceProperty.Active { get; set; }

        bool IDeviceProperty.CanReceive
        {
            get { return CompoundProperty.CanReceive; }
        }

        bool IDeviceProperty.CanSend { get; set; }

        ushort IDeviceProperty.RegisterCount
        {
            get { return (CompoundProperty.RegisterCount); }
        }

        int IDeviceProperty.Scale { get; set; }

        int IDeviceProperty.SourceID
        {
            get { return (CompoundProperty.SourceID); }
        }

        float IDeviceProperty.Step { get; set; }

        #endregion //IDeviceProperty Members

        protected override IParameterSetItemValue GetValue()
        {
            // Creates the value object on first use and caches it in m_Value, so later calls
            // return the same instance.
            return m_Value ?? (m_Value =
                       new ParameterSetItemValueInstance(this, CompoundProperty.Format, null));
        }
    }
}
