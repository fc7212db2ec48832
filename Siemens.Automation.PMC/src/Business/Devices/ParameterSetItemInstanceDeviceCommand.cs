using System.Diagnostics;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
	/// <summary>
	/// A device command of one device: the register the command words are written to.
	/// </summary>
	[DebuggerDisplay("{DeviceCommand.Name}")]
	public class ParameterSetItemInstanceDeviceCommand : ParameterSetItemInstance, IAddress
	{
		public DeviceCommand DeviceCommand
		{
			get { return (DeviceCommand) ParameterSetItem; }
		}

		public ParameterSetItemInstanceDeviceCommand(ParameterSetInstances parameterSetInstances, DeviceCommand deviceCommand) : base(parameterSetInstances, deviceCommand)
		{
		}

		int IAddress.ModbusAddress
		{
			get
			{
				// Same gateway rule as for properties: a UDC gateway uses its external identifier.
				if (IsUDCGateway(ParameterSetInstances.Device.Handle))
				{
					return ParameterSetInstances.Device.Handle.Communication.ExternalIdentifier;
				}
				return ParameterSetInstances.Device.Handle.Communication.ModbusAddress;
			}
		}

		ushort IAddress.PreSelectorAddress => 0;

		ushort IAddress.PreSelectorId => DeviceCommand.PreSelectorId;

		ushort IAddress.RegisterAddress
		{
			get => DeviceCommand.RegisterAddress;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.Count
		{
			get => DeviceCommand.RegisterCount;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.DataSet
		{
			get => DeviceCommand.DataSet;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.Offset
		{
			get => DeviceCommand.Offset;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.ByteCount => (ushort)(DeviceCommand.RegisterCount * 2);

		int IAddress.SourceId => 0;

		string IAddress.HttpReadUrl => string.Empty;

		string IAddress.HttpWriteUrl => string.Empty;

		string IAddress.HttpPropertyPath => string.Empty;

		/// <summary>
		/// A command holds no value to compare with.
		/// </summary>
		bool IAddress.CompareTo(ushort[] toBeCompared)
		{
			return false;
		}

		ModbusFunctionCodesStruct IAddress.SupportedModbusFunctions => default(ModbusFunctionCodesStruct);
	}
}
