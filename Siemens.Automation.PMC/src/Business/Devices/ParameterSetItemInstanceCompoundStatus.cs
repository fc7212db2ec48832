/*
 * Binds a CompoundStatus definition to one device as a runtime channel whose value is packed from
 * several compound elements. Address, format and drop-down data are read from the definition. The
 * constructor copies the definition's defaults, limits, scale and send flag into this instance's
 * own properties, which may change later. TransportValue connects the two sides: its getter ORs
 * each active element's bits into a register-sized byte buffer with CollectBitCrumb, and its
 * setter stores the registers as the compound value and slices them back into the elements with
 * DistributeBitCrumb. Runtime subscription and value caching are delegated to a RuntimeInfo
 * created for this instance.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using System.Linq;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
	[System.Diagnostics.DebuggerDisplay("{CompoundStatus.Name}")]
	public class ParameterSetItemInstanceCompoundStatus : ParameterSetItemInstance, IChannel, ICompound, IAddressWithTransportValue, IRuntimeInfo
	{
		/// <summary>
		/// Holds the registered value handlers and the last received value for this channel; every
		/// IRuntimeInfo member below delegates to it.
		/// </summary>
		private readonly RuntimeInfo m_RuntimeInfo;

		private CompoundStatus CompoundStatus
		{
			get { return (CompoundStatus)ParameterSetItem; }
		}

		public ParameterSetItemInstanceCompoundStatus(ParameterSetInstances parameterSetInstances, CompoundStatus compoundStatus)
			: base(parameterSetInstances, compoundStatus)
		{
			// The lines below copy the definition's settings into per-instance auto properties, so
			// later writes such as MinLimit or CanSend change this instance and not
			// compoundStatus.
			m_RuntimeInfo = new RuntimeInfo(this);

			((IChannel)this).Active = compoundStatus.Active;
			((IChannel)this).DisplayFormat = compoundStatus.DisplayFormat;

			((IProperty)this).Default = compoundStatus.Default;
			((IProperty)this).DefaultExpression = compoundStatus.DefaultExpression;
			((IProperty)this).MaxValue = compoundStatus.MaxValue;
			((IProperty)this).MaxValueExpression = compoundStatus.MaxValueExpression;
			((IProperty)this).MinValue = compoundStatus.MinValue;
			((IProperty)this).MinValueExpression = compoundStatus.MinValueExpression;
			((IProperty)this).PropertyByte = compoundStatus.PropertyByte;
			((IProperty)this).Value = new ParameterSetItemValueInstance(((IProperty)this), compoundStatus.Format, null);

			((IDeviceProperty)this).CanSend = compoundStatus.CanSend;
			((IDeviceProperty)this).Scale = compoundStatus.Scale;
			((IDeviceProperty)this).Step = compoundStatus.Step;
		}

		#region IAddress

		int IAddress.ModbusAddress
		{
			// A UDC gateway device reports its communication ExternalIdentifier as the Modbus
			// address; every other device reports its configured ModbusAddress.
			get { return IsUDCGateway( ( (IParameterSetItem)this ).ParameterSetInstances.Device.Handle ) ? ( (IParameterSetItem)this ).ParameterSetInstances.Device.Handle.Communication.ExternalIdentifier : ( (IParameterSetItem)this ).ParameterSetInstances.Device.Handle.Communication.ModbusAddress; }
		}

		ushort IAddress.PreSelectorAddress
		{
			get { return CompoundStatus.PreSelectorAddress; }
		}

		ushort IAddress.PreSelectorId
		{
			get { return CompoundStatus.PreSelectorId; }
		}

		ushort IAddress.RegisterAddress
		{
			// The register address is resolved by the device from the definition; this setter and
			// the other address setters below throw NotSupportedException, so these values can
			// only be read.
			get { return ParameterSetInstances.Device.GetRegisterAddress(CompoundStatus); }
			set { throw new System.NotSupportedException(); }
		}

		ushort IAddress.Count
		{
			get { return CompoundStatus.RegisterCount; }
			set { throw new System.NotSupportedException(); }
		}

		ushort IAddress.DataSet
		{
			get { return CompoundStatus.DataSet; }
			set { throw new System.NotSupportedException(); }
		}

		ushort IAddress.Offset
		{
			get { return CompoundStatus.Offset; }
			set { throw new System.NotSupportedException(); }
		}

		ushort IAddress.ByteCount
		{
			get { return CompoundStatus.ByteCount; }
		}

		int IAddress.SourceId
		{
			get { return CompoundStatus.SourceID; }
		}

		string IAddress.HttpReadUrl
		{
			get { return CompoundStatus.HttpReadUrl; }
		}

		string IAddress.HttpWriteUrl
		{
			get { return CompoundStatus.HttpWriteUrl; }
		}

		string IAddress.HttpPropertyPath
		{
			get { return CompoundStatus.HttpPropertyPath; }
		}

		ModbusFunctionCodesStruct IAddress.SupportedModbusFunctions
		{
			get { return CompoundStatus.SupportedModbusFunctions; }
		}

		bool IAddress.CompareTo(ushort[] toBeCompared)
		{
			// The definition makes the comparison, given the active elements and the current
			// packed value split back into bytes. The result therefore depends on the elements'
			// Content at call time.
			return CompoundStatus.CompareTo(toBeCompared, 
				((ICompound)this).GetActiveCompoundElements(), 
				TransportValueConverter.TransportValueToCrumbs(((IAddressWithTransportValue)this).TransportValue));
		}
		#endregion
		#region IAddressWithTransportValue
		ushort[] IAddressWithTransportValue.TransportValue
		{
			get
			{
				var compound = (ICompound)this;
				// Two bytes per register: a compound of 3 registers packs into a 6-byte buffer
				// that starts as zeros, so each element's bits are ORed in without clearing
				// another's.
				byte[] crumbs = new byte[compound.RegisterCount * 2];
				foreach (ICompoundElement compoundElement in ((ICompound)this).GetActiveCompoundElements())
				{
					// Only the elements returned by GetActiveCompoundElements are packed; bits of
					// any other element stay zero.
					CollectBitCrumb(compound, compoundElement, crumbs);
				}

				// Straight format is swapped only after all elements are packed, so element
				// offsets are always counted in the unswapped layout.
				if (compound.Format == PropertyFormat.CompoundStraightFormat)
				{
					crumbs = PropertyFormat.CompoundStraightFormat.SwapBytes(crumbs);
				}

				return TransportValueConverter.CrumbsToTransportValue(crumbs);
			}
			set
			{
				var compound = (ICompound)this;
				// The incoming registers are first stored as the compound's own value with its
				// scale and then read back as bytes, so the elements receive the stored form of
				// the value.
				compound.Value.SetValue(TransportValueConverter.TransportValueToCrumbs(value), compound.Scale);
				// Straight format is swapped back before the elements take their bits, as the
				// getter swaps after packing.
				byte[] crumbs = compound.Format == PropertyFormat.CompoundStraightFormat ? PropertyFormat.CompoundStraightFormat.SwapBytes(compound.Value.ToByteArray()) : compound.Value.ToByteArray();

				foreach (ICompoundElement compoundElement in ((ICompound)this).GetActiveCompoundElements())
				{
					// Each element's Content is overwritten with only its own bit range, shifted
					// down to start at bit 0.
					compoundElement.Content = DistributeBitCrumb(crumbs, compoundElement.BitOffset, compoundElement.BitCount);
				}
			}
		}
		#endregion
		#region IChannel
		/// <summary>
		/// Single flag behind both IChannel.Active and IDeviceProperty.Active, which forwards here.
		/// </summary>
		bool IChannel.Active { get; set; }

		bool IChannel.CanReceive
		{
			get { return CompoundStatus.CanReceive; }
		}

		bool IDeviceProperty.CanReceive
		{
			get { return CompoundStatus.CanReceive; }
		}

		/// <summary>
		/// Reads the per-instance CanSend copied in the constructor, not the definition's.
		/// </summary>
		bool IChannel.CanSend
		{
			get { return ((IDeviceProperty)this).CanSend; }
		}

		DisplayFormatType IChannel.DisplayFormat { get; set; }

		string IChannel.DropDownListName
		{
			get { return CompoundStatus.DropDownListName; }
		}

		/// <summary>
		/// Returns the definition's collection directly, whereas IProperty.DropDownCollection looks
		/// the list up by name in the parameter set.
		/// </summary>
		DropDownCollection IChannel.DropDownCollection
		{
			get { return CompoundStatus.DropDownCollection; }
		}

		bool IChannel.LimitMonitoring
		{
			get { return false; }
		}

		string IProperty.DropDownListName
		{
			get { return CompoundStatus.DropDownListName; }
		}

		MeasurementFormatType IChannel.MeasurementFormatType
		{
			get { return CompoundStatus.FormatType; }
		}

		ushort ICompound.SelectorAddress
		{
			get { return CompoundStatus.SelectorAddress; }
		}

		ushort ICompound.SelectorId
		{
			get { return CompoundStatus.SelectorId; }
		}

		MeasurementType IChannel.MeasurementType
		{
			get { return CompoundStatus.MeasurementType; }
		}

		/// <summary>
		/// The float limit is truncated toward zero: a MinValue of 2.7 reads as 2, and -2.7 reads
		/// as -2.
		/// </summary>
		int IChannel.MinLimit
		{
			get { return (int)((IProperty)this).MinValue; }
			set { ((IProperty)this).MinValue = value; }
		}

		int IChannel.MaxLimit
		{
			get { return (int)((IProperty)this).MaxValue; }
			set { ((IProperty)this).MaxValue = value; }
		}

		PhaseType IChannel.PhaseType
		{
			get { return PhaseType.None; }
		}

		/// <summary>
		/// Scale comes from the per-instance IDeviceProperty.Scale that the constructor copied from
		/// the definition.
		/// </summary>
		int IChannel.Scale
		{
			get { return ((IDeviceProperty)this).Scale; }
		}

		int IChannel.SourceID
		{
			get { return 0; }
		}

		/// <summary>
		/// Unit is always read from the definition, and assignments are ignored.
		/// </summary>
		string IChannel.Unit
		{
			get { return CompoundStatus.Unit; }
			set {  }
		}

		/// <summary>
		/// Both runtime views are this object, so callers get the same IRuntimeInfo implementation
		/// for base and details.
		/// </summary>
		IRuntimeInfo IChannel.GetRuntimeInfoBase()
		{
			return this;
		}

		IRuntimeInfo IChannel.GetRuntimeInfoDetails()
		{
			return this;
		}
		#endregion
		#region IDeviceProperty
		bool IDeviceProperty.Active
		{
			get { return ((IChannel)this).Active; }
			set { ((IChannel)this).Active = value; }
		}

		bool IDeviceProperty.CanSend { get; set; }

		ushort IDeviceProperty.RegisterCount
		{
			get { return CompoundStatus.RegisterCount; }
		}

		int IDeviceProperty.Scale { get; set; }

		int IDeviceProperty.SourceID
		{
			get { return CompoundStatus.SourceID; }
		}

		float IDeviceProperty.Step { get; set; }
		#endregion
		#region IProperty
		string IProperty.ConformanceExpression
		{
			get { return CompoundStatus.ConformanceExpression; }
		}
		ButtonType IProperty.Button1
		{
			get { return CompoundStatus.Button1; }
		}
		string IProperty.Default { get; set; }

		string IProperty.DefaultExpression { get; set; }

		DropDownCollection IProperty.DropDownCollection
		{
			get { return CompoundStatus.ParameterSet.GetDropDownCollection(CompoundStatus.DropDownListName); }
		}

		PropertyFormat IProperty.Format
		{
			get { return CompoundStatus.Format; }
		}

		float IProperty.MinValue { get; set; }
		string IProperty.MinValueExpression { get; set; }
		float IProperty.MaxValue { get; set; }
		string IProperty.MaxValueExpression { get; set; }
		PropertyByteProperties IProperty.PropertyByte { get; set; }
		StorageId IProperty.StorageId
		{
			get { return CompoundStatus.StorageId; }
		}
		string IProperty.Unit
		{
			get { return CompoundStatus.Unit; }
		}

		IParameterSetItemValue IProperty.Value { get; set; }
		#endregion
		#region IProperty methods

		/// <summary>
		/// Writes go through the device rather than straight into Value.
		/// </summary>
		void IProperty.SetValue(object value)
		{
			this.ParameterSetInstances.Device.SetValue(this, value);
		}

		void IProperty.SetDropDownValue(string dropDownListItemName)
		{
			this.ParameterSetInstances.Device.SetValueDropDown(this, dropDownListItemName);
		}
		#endregion
		#region ICompound
		MeasurementFormatType ICompound.MeasurementFormatType
		{
			get { return CompoundStatus.FormatType; }
		}
		#endregion
		#region IRuntimeInfo
		Device IRuntimeInfo.Device
		{
			get { return this.ParameterSetInstances.Device; }
		} 

		string IRuntimeInfo.Name
		{
			get { return this.ParameterSetItem.Name; }
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			 "Microsoft.Design",
			 "CA1024:UsePropertiesWhereAppropriate",
			 Justification = "Exclusiv shared within this assembly.")]
		ChannelValueEventArgs IRuntimeInfo.LastValueEventArgs 
		{
			get { return m_RuntimeInfo.LastValueEventArgs; }
		}

		RuntimeInfoValue IRuntimeInfo.Value
		{
			// Wraps the value of the last event args held by the runtime helper.
			get { return new RuntimeInfoValue(m_RuntimeInfo.LastValueEventArgs.Value); }
		}

		void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState)
		{
			// The handler is registered before the channel. The CheckOut overloads below mirror
			// the polling and event-based forms, unregistering the handler first.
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
			var channel = this as IChannel;
			// The current value is computed from this channel's receive flag, scale and format
			// type, together with the item's children.
			return m_RuntimeInfo.GetChannelValue(this, channel.CanReceive, channel.Scale, channel.MeasurementFormatType, ((IParameterSetItem)this).GetChildren());
		}

		void IRuntimeInfo.UpdateData(ChannelValueEventArgs e)
		{
			m_RuntimeInfo.UpdateData(e);
		}

		string IRuntimeInfo.ToOfflineValue()
		{
			return m_RuntimeInfo.ToOfflineValue(((IChannel)this).Unit);
		}

		string IRuntimeInfo.ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue)
		{
			return ""; 
		}
		#endregion
		/// <summary>
		/// ORs one element's Content into value at the element's BitOffset. Content is copied into
		/// a zeroed buffer of the compound's size and then walked one step past its end. Each step
		/// builds a Union from the previous byte (B0, zero on the first step) and the current byte
		/// (B1, zero past the buffer), shifts it left by BitOffset % 8, and ORs the resulting B1
		/// into value, starting at index BitOffset / 8. Example: BitOffset 12 with one content byte
		/// takes two steps, writing value[1] and value[2], each shifted by 4.
		/// </summary>
		public static void CollectBitCrumb(ICompound compound, ICompoundElement compoundElement, byte[] value)
		{
			byte[] masktest = new byte[compound.RegisterCount * 2];
			for (int index = 0; index < compoundElement.Content.Count(); index++)
			{
				masktest[index] = compoundElement.Content[index];
			}
			int byteIndex = compoundElement.BitOffset / 8;
			int bitIndex = compoundElement.BitOffset % 8;
			int crumbIndex = byteIndex;
			for (int index = 0; index <= compoundElement.Content.Count(); index++)
			{
				TransportValueConverter.Union union; 
				if (index == 0)
				{
					union = new TransportValueConverter.Union { B0 = 0, B1 = index < masktest.Count() ? masktest[index] : (byte)0 };
				}
				else
				{
					union = new TransportValueConverter.Union { B0 = masktest[index - 1] , B1 = index < masktest.Count() ? masktest[index] : (byte)0 };
				}
				ushort scalar = union.UShort;
				union = new TransportValueConverter.Union { Int = scalar << bitIndex };
				// Bytes that would land past the end of value are dropped instead of written.
				if (crumbIndex < value.Count() )
				{
					value[crumbIndex] = (byte)(value[crumbIndex] | union.B1);
				}
				crumbIndex++;
			}
		}

		/// <summary>
		/// Extracts count bits starting at bit offset and returns them shifted to bit 0 in count /
		/// 8 bytes, rounded up. Each output byte is the B0 of a Union of bits[index] and bits[index
		/// + 1], shifted right by offset % 8. A partial last byte is then masked to its low count %
		/// 8 bits. Example: offset 12 with count 4 reads bits[1] with bits[2], shifts right by 4
		/// and masks with 0x0F, giving one byte.
		/// </summary>
		public static byte[] DistributeBitCrumb(byte[] bits, int offset, int count)
		{
			int byteOffset = offset / 8;
			int bitCount = count % 8;
			int byteCount = count / 8;
			// A count of 12 needs two bytes: 12 / 8 = 1, plus one for the 4 leftover bits.
			if (bitCount != 0)
			{
				byteCount++;
			}
			int bitOffset = offset % 8;

			byte[] testBits = new byte[byteCount];

			int testIndex = 0;
			for (int index = byteOffset; index < byteCount + byteOffset; index++)
			{
				TransportValueConverter.Union union;
				// The last input byte has no successor, so it is paired with zero.
				if (index == bits.Count() - 1)
				{
					union = new TransportValueConverter.Union { B0 = bits[index], B1 = 0 };
				}
				else
				{
					union = new TransportValueConverter.Union { B0 = bits[index], B1 = bits[index + 1] };
				}
				ushort scalar = union.UShort;
				union = new TransportValueConverter.Union { Int = scalar >> bitOffset };
				testBits[testIndex] = union.B0;
				testIndex++;
			}
			
			// When count is a multiple of 8, every output byte is full and no mask is applied.
			if (bitCount != 0)
			{
				byte hilfe = testBits[testBits.Count() - 1];
				// Each case keeps only the low bitCount bits; for example, 5 keeps the lowest five
				// bits with 0x1F.
				switch (bitCount)
				{
					case 1:
						hilfe = (byte)(hilfe & 0x00000001);
						break;
					case 2:
						hilfe = (byte)(hilfe & 0x00000003);
						break;
					case 3:
						hilfe = (byte)(hilfe & 0x00000007);
						break;
					case 4:
						hilfe = (byte)(hilfe & 0x0000000F);
						break;
					case 5:
						hilfe = (byte)(hilfe & 0x0000001F);
						break;
					case 6:
						hilfe = (byte)(hilfe & 0x0000003F);
						break;
					case 7:
						hilfe = (byte)(hilfe & 0x0000007F);
						break;
				}
				testBits[testBits.Count() - 1] = hilfe;
			}
			return testBits;
		}
	}
}
