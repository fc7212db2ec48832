/*
 * Presents one channel definition as a per-instance item that supplies a register address, channel
 * display settings and live runtime values. The constructor copies Active, DisplayFormat, the
 * limits and Unit from the shared Channel into this instance's own properties, while the other
 * channel and address members read straight through to the Channel or the device. Check-in and
 * check-out are handed to a RuntimeInfo helper, but only when the channel can send or receive. The
 * plain check-in also subscribes the first child status bit, which check-out releases first. Valid
 * status bit values are written into that child's transport value.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using System.Linq;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
	[DebuggerDisplay("{Channel.Name}")]
	public class ParameterSetItemInstanceChannel : ParameterSetItemInstance, IAddress, IChannel, ICockpitValueInfo, IRuntimeInfo, IStatusBit
	{
		/// <summary>
		/// Helper that holds handler and channel registration and the last received value. It is
		/// created once in the constructor and bound to this instance.
		/// </summary>
		private readonly RuntimeInfo m_RuntimeInfo;

		/// <summary>
		/// The base item is always the Channel passed to the constructor, so this cast holds for
		/// every instance.
		/// </summary>
		public Channel Channel => (Channel)ParameterSetItem;

		public ParameterSetItemInstanceChannel(ParameterSetInstances parameterSetInstances, Channel channel) : base(parameterSetInstances, channel)
		{
			// The five settable IChannel values below start from the definition but live in this
			// instance's auto-properties, so later changes stay local to this instance.
			m_RuntimeInfo = new RuntimeInfo(this);

			((IChannel) this).Active = channel.Active;
			((IChannel) this).DisplayFormat = channel.DisplayFormat;
			((IChannel) this).MinLimit = channel.MinLimit;
			((IChannel) this).MaxLimit = channel.MaxLimit;
			((IChannel) this).Unit = channel.Unit;
		}


		int IAddress.ModbusAddress
		{
			get
			{
				// A device behind a UDC gateway is addressed by its communication
				// ExternalIdentifier instead of its ModbusAddress.
				if (IsUDCGateway(ParameterSetInstances.Device.Handle))
				{
					return ParameterSetInstances.Device.Handle.Communication.ExternalIdentifier;
				}
				else
				{
					return ParameterSetInstances.Device.Handle.Communication.ModbusAddress;
				}
			}
		}

		ushort IAddress.PreSelectorAddress => ushort.MaxValue; // channels are not addressed directly - they always use their topology to get to a value

		ushort IAddress.PreSelectorId => ushort.MaxValue; // channels are not addressed directly - they always use their topology to get to a value

		/// <summary>
		/// The register address is resolved by the device from the channel definition. This setter
		/// and those of Count, DataSet and Offset throw NotSupportedException, so these values are
		/// read-only here.
		/// </summary>
		ushort IAddress.RegisterAddress
		{
			get => ParameterSetInstances.Device.GetRegisterAddress(Channel);
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.Count
		{
			get => Channel.RegisterCount;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.DataSet
		{
			get => Channel.DataSet;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.Offset
		{
			get => Channel.Offset;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.ByteCount => Channel.ByteCount;

		int IAddress.SourceId => ((IChannel) this).SourceID;
		/// <summary>
		/// Channels carry no HTTP addressing, so all three HTTP members return empty strings.
		/// </summary>
		string IAddress.HttpReadUrl => "";
		string IAddress.HttpWriteUrl => "";
		string IAddress.HttpPropertyPath => "";

		ModbusFunctionCodesStruct IAddress.SupportedModbusFunctions => Channel.SupportedModbusFunctions;

		/// <summary>
		/// Comparing raw registers is not supported for channels and always throws.
		/// </summary>
		bool IAddress.CompareTo(ushort[] toBeCompared)
		{
			throw new System.NotSupportedException();
		}

		bool IChannel.Active { get; set; }

		bool IChannel.CanReceive => Channel.CanReceive;

		bool IChannel.CanSend => Channel.CanSend;

		DisplayFormatType IChannel.DisplayFormat { get; set; }

		[CanBeNull]
		string IChannel.DropDownListName => Channel.DropDownListName;

		[CanBeNull]
		DropDownCollection IChannel.DropDownCollection => Channel.DropDownCollection;

		bool IChannel.LimitMonitoring => Channel.LimitMonitoring;

		MeasurementFormatType IChannel.MeasurementFormatType => Channel.FormatType;

		MeasurementType IChannel.MeasurementType => Channel.MeasurementType;

		int IChannel.MinLimit { get; set; }

		int IChannel.MaxLimit { get; set; }

		PhaseType IChannel.PhaseType => Channel.PhaseType;

		int IChannel.Scale => Channel.Scale;

		int IChannel.SourceID => Channel.SourceID;

		string IChannel.Unit { get; set; }

		/// <summary>
		/// Both runtime info accessors return this instance, which implements IRuntimeInfo itself.
		/// </summary>
		IRuntimeInfo IChannel.GetRuntimeInfoBase()
		{
			return this;
		}

		IRuntimeInfo IChannel.GetRuntimeInfoDetails()
		{
			return this;
		}

		#region ICockpitValueInfo

		bool ICockpitValueInfo.IsUpdatedCyclic => ((IChannel)this).Active; // the channel can only be updated cyclic if it is active

		#endregion

		#region IRuntimeInfo

		Device IRuntimeInfo.Device => ParameterSetInstances.Device;

		string IRuntimeInfo.Name => Channel.Name;

		ChannelValueEventArgs IRuntimeInfo.LastValueEventArgs => m_RuntimeInfo.LastValueEventArgs;

		RuntimeInfoValue IRuntimeInfo.Value => new RuntimeInfoValue(m_RuntimeInfo.LastValueEventArgs.Value);

		/// <summary>
		/// A channel that can neither send nor receive is ignored silently. Otherwise the handler
		/// is registered before the channel, and then the status bit child is checked in.
		/// </summary>
		void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState)
		{
			var channel = (IChannel) this;
			if (channel.CanSend || channel.CanReceive)
			{
				m_RuntimeInfo.RegisterHandler(handler);
				m_RuntimeInfo.RegisterChannel(doNotCareOfCommunicationState);
				CheckInStatusChild();
			}
		}

		/// <summary>
		/// The status child subscribes with OnHandleStatusBit and passes false for
		/// doNotCareOfCommunicationState, so its updates follow the communication state.
		/// </summary>
		private void CheckInStatusChild()
		{
			var me = (IStatusBit) this;
			if (me.StatusBitPresent)
			{
				((IRuntimeInfo) me.StatusBit.Compound).CheckIn(OnHandleStatusBit, false);
			}
		}

		/// <summary>
		/// The event-based overload registers with the publisher and, unlike the plain overload,
		/// never checks in the status bit child.
		/// </summary>
		void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher, bool doNotCareOfCommunicationState)
		{
			var channel = (IChannel) this;
			if (channel.CanSend || channel.CanReceive)
			{
				m_RuntimeInfo.RegisterHandler(handler);
				m_RuntimeInfo.RegisterChannelEventBased(eventPublisher, doNotCareOfCommunicationState);
			}
		}

		/// <summary>
		/// The status child is checked out first, whatever CanSend and CanReceive are. After that
		/// the handler and channel are unregistered in the same order they were registered.
		/// </summary>
		void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler)
		{
			CheckOutStatusChild();

			var channel = (IChannel) this;
			if (channel.CanSend || channel.CanReceive)
			{
				m_RuntimeInfo.UnregisterHandler(handler);
				m_RuntimeInfo.UnregisterChannel();
			}
		}

		private void CheckOutStatusChild()
		{
			var me = (IStatusBit) this;
			if (me.StatusBitPresent)
			{
				((IRuntimeInfo) me.StatusBit.Compound).CheckOut(OnHandleStatusBit);
			}
		}

		/// <summary>
		/// Only ValidData is copied into the sending compound's transport value. Any other transfer
		/// state leaves the previous transport value in place.
		/// </summary>
		private void OnHandleStatusBit(object sender, ChannelValueEventArgs e)
		{
			if (e.DataTransfer == DataTransfer.ValidData)
			{
				((ICompound) sender).TransportValue = e.RawData;
			}
		}

		/// <summary>
		/// Matches the event-based check-in: the status bit child is left alone.
		/// </summary>
		void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher)
		{
			var channel = (IChannel) this;
			if (channel.CanSend || channel.CanReceive)
			{
				m_RuntimeInfo.UnregisterHandler(handler);
				m_RuntimeInfo.UnregisterChannel(eventPublisher);
			}
		}

		ChannelValueEventArgs IRuntimeInfo.GetChannelValue()
		{
			var channel = (IChannel) this;
			// The helper receives the receive capability, scale and format, plus the children,
			// which include the status bit element.
			return m_RuntimeInfo.GetChannelValue(this, channel.CanReceive, channel.Scale, channel.MeasurementFormatType, ((IParameterSetItem) this).GetChildren());
		}

		void IRuntimeInfo.UpdateData(ChannelValueEventArgs e)
		{
			m_RuntimeInfo.UpdateData(e);
		}
		string IRuntimeInfo.ToOfflineValue()
		{
			// The offline value is formatted with this instance's Unit, which may have been
			// changed from the definition's unit.
			return m_RuntimeInfo.ToOfflineValue(((IChannel) this).Unit);
		}

		string IRuntimeInfo.ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue)
		{
			var channel = (IChannel) this;
			return m_RuntimeInfo.ToOnlineValue(channelValueEventArgs, channel.Unit, channel.DisplayFormat,
				channel.MeasurementFormatType, runtimeDisplayValue);
		}

		#endregion

		#region -- IStatusBit implementation --

		bool IStatusBit.StatusBitPresent => Channel.StatusBitPresent;

		/// <summary>
		/// Returns the first child, or null when there are no children.
		/// </summary>
		ICompoundElement IStatusBit.StatusBit => (ICompoundElement) ((IParameterSetItem)this).GetChildren().ToArray().FirstOrDefault();

		/// <summary>
		/// Unlike StatusBit, First() throws when there are no children, so call this only when
		/// StatusBitPresent is true.
		/// </summary>
		DataTransfer IStatusBit.EvaluateStatusBit()
		{
			var me = (IParameterSetItem) this;
			return ParameterSetInstances.Device.EvaluateStatusBit((ICompoundElement) me.GetChildren().First());
		}
		#endregion -- IStatusBit implementation --

		protected override bool FilteredBySupportedConnectionType()
		{
			// The item is filtered by checking the channel's supported connection types against
			// this instance's device.
			return ParameterSetItemFilter.FilteredBySupportedConnectionType(((IParameterSetItem)this).ParameterSetInstances.Device, Channel.SupportedConnectionTypes);
		}
	}
}
