/*
 * Abstract base for ATC6x00 devices that translates between the small integer indices the device
 * stores and the platform's serial and network types. Baud rate, bit format, stop bits and serial
 * protocol each have a mapping from int and, where present, back to a transport value, with the
 * transport variants decoding register words to Int16 first. It also decodes device date
 * registers, copies the TCP settings of the handle into an EthernetInterface and lazily creates
 * the online status object.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
	using System;
	using System.Linq;

	using System.IO.Ports;
	using AtcOnlineStatus;

	using Siemens.Automation.PMC.Annotations;
	using Siemens.Automation.PMC.Business.Properties;

	/// <summary>
	/// Base class of the ATC6x00 devices.
	/// </summary>
	public abstract class ATC6x00Device : Device, IATCDevice
	{
		/// <summary>
		/// Initialize.
		/// </summary>
		public static void Initialize()
		{	}


		#region Properties and methods

		/// <summary>
		/// Resolved from the parameter set on every access under the name "Settings".
		/// </summary>
		internal override IParameterSetItem LastConfigProperty { get { return ParameterSetProperties.Get("Settings"); } }

		/// <summary>
		/// Backing field for OnlineStatus; stays null until that property is first read.
		/// </summary>
		protected ITwoLineAtcOnlineStatus m_OnlineStatus;

		/// <summary>
		/// Always false for this class.
		/// </summary>
		[UsedImplicitly]
		public static bool IsParameterSetLoaded { get { return false; } }

		public override IProperty GetConnectorType()
		{
			return ParameterSetProperties.Get<IProperty>("WiringMode");
		}

		/// <summary>
		/// Register words become an Int16 index first, which BaudrateFromInt then maps.
		/// </summary>
		public override BaudRate BaudrateFromTransportValue(ushort[] value)
		{
			var intValue = Properties.TypeConverters.TransportValueConverter.TransportValueToInt16(value);
			return BaudrateFromInt(intValue);
		}

		/// <summary>
		/// Indices 0 to 7 map to 1200 through 115200 in ascending order, for example 3 gives 9600;
		/// any other index throws.
		/// </summary>
		public override BaudRate BaudrateFromInt(int baudRate)
		{
			switch (baudRate)
			{
				case 0: return BaudRate.BaudRate1200;
				case 1: return BaudRate.BaudRate2400;
				case 2: return BaudRate.BaudRate4800;
				case 3: return BaudRate.BaudRate9600;
				case 4: return BaudRate.BaudRate19200;
				case 5: return BaudRate.BaudRate38400;
				case 6: return BaudRate.BaudRate57600;
				case 7: return BaudRate.BaudRate115200;
			}

			throw new Exception("Unknown baudrate: " + baudRate);
		}

		/// <summary>
		/// 0 gives one stop bit and 1 gives two; anything else throws.
		/// </summary>
		public override StopBits StopBitsFromInt(int bits)
		{
			switch (bits)
			{
				case 0: return StopBits.One;
				case 1: return StopBits.Two;
			}

			throw new Exception("Unknown stopbits: " + bits);
		}

		/// <summary>
		/// Inverse of BaudrateFromInt keyed on the numeric rate, for example 19200 becomes index 4
		/// before encoding; unlisted rates throw.
		/// </summary>
		public override ushort[] BaudrateToTransportValue(BaudRate baudRate)
		{
			short selectedBaudrateValue;
			switch (baudRate.ToValue())
			{
				case 1200:
					selectedBaudrateValue = 0;
					break;
				case 2400:
					selectedBaudrateValue = 1;
					break;
				case 4800:
					selectedBaudrateValue = 2;
					break;
				case 9600:
					selectedBaudrateValue = 3;
					break;
				case 19200:
					selectedBaudrateValue = 4;
					break;
				case 38400:
					selectedBaudrateValue = 5;
					break;
				case 57600:
					selectedBaudrateValue = 6;
					break;
				case 115200:
					selectedBaudrateValue = 7;
					break;
				default:
					throw new Exception("Unknown baudrate: " + baudRate);
			}

			return Properties.TypeConverters.TransportValueConverter.Int16ToTransportValue(selectedBaudrateValue);
		}

		public override Format BitSettingsFromTransportValue(ushort[] value)
		{
			var intValue = Properties.TypeConverters.TransportValueConverter.TransportValueToInt16(value);
			return BitSettingsFromInt(intValue);
		}

		/// <summary>
		/// Indices 0 to 4 are the one-stop-bit formats and 5 to 9 repeat them with two stop bits,
		/// which is why Execute passes stopBits * 5 + dataFormat here: stop bits 1 and data format
		/// 2 give 7, that is 8E2.
		/// </summary>
		public override Format BitSettingsFromInt(int bitSettings)
		{
			switch (bitSettings)
			{
				case 0: return Format.Format8N1;
				case 1: return Format.Format8O1;
				case 2: return Format.Format8E1;
				case 3: return Format.Format7O1;
				case 4: return Format.Format7E1;
				case 5: return Format.Format8N2;
				case 6: return Format.Format8O2;
				case 7: return Format.Format8E2;
				case 8: return Format.Format7O2;
				case 9: return Format.Format7E2;
			}

			throw new Exception("Unknown bitsettings: " + bitSettings);
		}

		/// <summary>
		/// Matches on the display string and returns the same index BitSettingsFromInt accepts, for
		/// example "7O1" gives 3; any other string throws.
		/// </summary>
		public override ushort[] BitSettingsToTransportValue(Format format)
		{
			Int16 selectedBitValue = 0;
			switch (format.ToDisplayString())
			{
				case "8N1": // Device ComInterface List (Index 0 = 8N1 (8 data bits with no parity (N) and 1 stop bit))
					selectedBitValue = 0;
					break;
				case "8O1":
					selectedBitValue = 1;
					break;
				case "8E1":
					selectedBitValue = 2;
					break;
				case "7O1":
					selectedBitValue = 3;
					break;
				case "7E1":
					selectedBitValue = 4;
					break;
				case "8N2":
					selectedBitValue = 5;
					break;
				case "8O2":
					selectedBitValue = 6;
					break;
				case "8E2":
					selectedBitValue = 7;
					break;
				case "7O2":
					selectedBitValue = 8;
					break;
				case "7E2":
					selectedBitValue = 9;
					break;
				default:
					throw new Exception("Unknown bitsettings: " + format.ToDisplayString());
			}

			return Properties.TypeConverters.TransportValueConverter.Int16ToTransportValue(selectedBitValue);
		}

		/// <summary>
		/// Both 0 and 2 yield ModbusRTU, and any other value is cast straight to the enum without a
		/// check.
		/// </summary>
		public override SerialProtocolType SerialProtocolFromInt(int value)
		{	
			switch(value)
			{
				case 0:return SerialProtocolType.ModbusRTU;
				case 1:return SerialProtocolType.ModbusAscii;
				case 2: return SerialProtocolType.ModbusRTU;
				default: return (SerialProtocolType)value;
			}
		}

		/// <summary>
		/// Only RTU and ASCII have indices, so a value read as 2 comes back as 0 after a round
		/// trip.
		/// </summary>
		public override int SerialProtocolToInt(SerialProtocolType serialProtocolType)
		{
			switch (serialProtocolType)
			{
				case SerialProtocolType.ModbusRTU: return 0;
				case SerialProtocolType.ModbusAscii: return 1;
				default: throw new ArgumentOutOfRangeException("serialProtocolType");
			}
		}

		/// <summary>
		/// An all-zero array, and also an empty one, means no date and yields MinValue; otherwise
		/// elements 0 to 5 are year, month, day, hour, minute and second.
		/// </summary>
		public override DateTime TransportValueToDateTime(ushort[] value)
		{
			if (value.All(x => x == 0))
			{
				return DateTime.MinValue;
			}

			return new DateTime(value[0], value[1], value[2], value[3], value[4], value[5]);
		}

		/// <summary>
		/// Gateway and subnet mask are converted to strings, while host address, port and protocol
		/// are copied as they are.
		/// </summary>
		public override EthernetInterface GetEthernetInterface()
		{
			return new EthernetInterface
			{
				DeviceName = Handle.Name,
				HostAddress = Handle.Communication.Tcp.HostAddress,
				Port = Handle.Communication.Tcp.Port,
				Gateway = Handle.Communication.Tcp.Gateway.ToString(),
				SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
				Protocol = Handle.Communication.Tcp.Protocol
			};
		}

		public virtual ITwoLineAtcOnlineStatus OnlineStatus
		{
			// The first read creates an ATC6300OnlineStatus for this device and caches it, so
			// later reads return the same instance.
			get { return m_OnlineStatus ?? (m_OnlineStatus = new ATC6300OnlineStatus(this)); }
		}
		#endregion
	}
}
