/*
 * Extends a per-instance property with register and HTTP addressing and a transport value. The
 * constructor copies Active, CanSend, Scale and Step from the definition into instance
 * auto-properties. The other address members read from the DeviceProperty or ask the device. The
 * transport value is never stored here: both get and set, and CompareTo, go through static
 * DeviceProperty helpers that take the device and this instance. HttpWriteUrl fills a placeholder
 * from another property's current value.
 */
using System.Diagnostics;
using JetBrains.Annotations;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
	[DebuggerDisplay("{DeviceProperty.Name}")]
	public class ParameterSetItemInstanceDeviceProperty : ParameterSetItemInstanceProperty, IDeviceProperty, IAddressWithTransportValue, IAddress
	{
		public DeviceProperty DeviceProperty
		{
			get { return (DeviceProperty) ParameterSetItem; }
		}

		public ParameterSetItemInstanceDeviceProperty(ParameterSetInstances parameterSetInstances, DeviceProperty deviceProperty) : base(parameterSetInstances, deviceProperty)
		{
			((IDeviceProperty) this).Active = deviceProperty.Active;
			((IDeviceProperty) this).CanSend = deviceProperty.CanSend;
			((IDeviceProperty) this).Scale = deviceProperty.Scale;
			((IDeviceProperty) this).Step = deviceProperty.Step;
		}


		int IAddress.ModbusAddress
		{
			get
			{
				// A device behind a UDC gateway is addressed by its ExternalIdentifier instead of
				// its ModbusAddress.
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


		/// <summary>
		/// Unlike channels, device properties supply their own preselector address and id from the
		/// definition.
		/// </summary>
		ushort IAddress.PreSelectorAddress => DeviceProperty.PreSelectorAddress;

		ushort IAddress.PreSelectorId => DeviceProperty.PreSelectorId;

		ushort IAddress.RegisterAddress
		{
			get => ParameterSetInstances.Device.GetRegisterAddress(DeviceProperty);
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.Count
		{
			// Count goes through IDeviceProperty.RegisterCount, which forwards to the definition.
			get => ((IDeviceProperty) this).RegisterCount;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.DataSet
		{
			get => DeviceProperty.DataSet;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.Offset
		{
			get => DeviceProperty.Offset;
			set => throw new System.NotSupportedException();
		}

		ushort IAddress.ByteCount => DeviceProperty.ByteCount;

		int IAddress.SourceId => ((IDeviceProperty) this).SourceID;

		string IAddress.HttpReadUrl => DeviceProperty.HttpReadUrl;

		public string HttpWriteUrl
		{
			get { 
			    string httpWriteUri = DeviceProperty.HttpWriteUrl;
			    // Only the first "{" and the first "}" are used. For example, "set?v={Level}"
			    // gives the identifier "Level", and if the property named Level holds 5 the result
			    // is "set?v=5".
			    if (httpWriteUri.Contains("{"))
			    {
				    string identifier = httpWriteUri.Substring(httpWriteUri.IndexOf("{", System.StringComparison.Ordinal) + 1, httpWriteUri.IndexOf("}", System.StringComparison.Ordinal) - httpWriteUri.IndexOf("{", System.StringComparison.Ordinal) - 1);
			        return httpWriteUri.Replace("{"+identifier+"}",
			        ParameterSetInstances.Get<IProperty>(identifier).Value.ToString());
			    }
				return httpWriteUri;
			}
			// The setter writes to the DeviceProperty definition, not to instance state.
			set { DeviceProperty.HttpWriteUrl = value; }
		}

		string IAddress.HttpPropertyPath => DeviceProperty.HttpPropertyPath;

		bool IAddress.CompareTo(ushort[] toBeCompared)
		{
			// Compares the given registers with the current transport value, which is computed
			// fresh through the device.
			return Business.Properties.DeviceProperty.CompareTo(toBeCompared, ((IAddressWithTransportValue)this).TransportValue);
		}

		ModbusFunctionCodesStruct IAddress.SupportedModbusFunctions => DeviceProperty.SupportedModbusFunctions;

		ushort[] IAddressWithTransportValue.TransportValue
		{
			// Each read and each write of the transport value goes through the device-level
			// helpers, so nothing is cached in this instance.
			get { return Business.Properties.DeviceProperty.GetTransportValue(ParameterSetInstances.Device, this); }
			set { Business.Properties.DeviceProperty.SetTransportValue(ParameterSetInstances.Device, this,  value); }
		}

		bool IDeviceProperty.Active { get; set; }
		
		bool IDeviceProperty.CanReceive => DeviceProperty.CanReceive;

		bool IDeviceProperty.CanSend { get; set; }

		ushort IDeviceProperty.RegisterCount => DeviceProperty.RegisterCount;

		int IDeviceProperty.Scale { get; set; }

		int IDeviceProperty.SourceID => DeviceProperty.SourceID;

		float IDeviceProperty.Step { get; set; }

	}
}
