using System;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// RS485 Interface class.
	/// </summary>
	public class RS485Interface
	{
		#region properties
		/// <summary>
		/// Gets or sets the baud rate.
		/// </summary>
		public int BaudRate
		{
			get { return m_BaudRate; }
			set { m_BaudRate = value; }
		}
		/// <summary>
		/// Gets or sets the data bits.
		/// </summary>
		public int DataBits
		{
			get { return m_DataBits; }
			set { m_DataBits = value; }
		}
		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		public int Address
		{
			get { return m_Address; }
			set { m_Address = value; }
		}
		/// <summary>
		/// Gets or sets the parity.
		/// </summary>
		public Parity Parity
		{
			get { return m_Parity; }
			set { m_Parity = value; }
		}
		/// <summary>
		/// Gets or sets the stop bits.
		/// </summary>
		public StopBits StopBits
		{
			get { return m_StopBits; }
			set { m_StopBits = value; }
		}
		/// <summary>
		/// Gets or sets the com port name, e.g. COM1.
		/// </summary>
		public string ComPort
		{
			get { return m_ComPort; }
			set { m_ComPort = value; }
		}
		/// <summary>
		/// Gets or sets the protocol type.
		/// </summary>
		public SerialProtocolType Protocol
		{
			get { return m_Protocol; }
			set { m_Protocol = value; }
		}
		/// <summary>
		/// Gets or sets the Ethernet interface of the serial device gateway.
		/// </summary>
		public EthernetInterface GatewayInterface
		{
			get { return m_GatewayInterface; }
			set { m_GatewayInterface = value; }
		}
		/// <summary>
		/// Gets the IP address for the serial device gateway.
		/// </summary>
		public System.Net.IPAddress IPAddressSerialGateway
		{
			get
			{
				if (GatewayInterface != null)
				{
					return GatewayInterface.IPAddress;
				}
				else
				{
					return System.Net.IPAddress.None;
				}
			}
		}
		/// <summary>
		/// Gets or sets the port for the serial device gateway.
		/// </summary>
		public int PortSerialGateway
		{
			get { return m_PortSerialGateway; }
			set { m_PortSerialGateway = value; }
		}

		public string ProtocolText
		{
			get { return this.m_ProtocolText; }
			set { this.m_ProtocolText = value; }
		}

		public string BaudRateText
		{
			get { return this.m_BaudRateText; }
			set { this.m_BaudRateText = value; }
		}

		public string BitSettingsText
		{
			get { return this.m_BitSettingsText; }
			set { this.m_BitSettingsText = value; }
		}
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="RS485Interface"/> class.
		/// </summary>
		public RS485Interface()
		{
			// These are the defaults for a new interface, 19200 baud with format 8N1, and they
			// match GetFormat's output "8N1".
			BaudRate = 19200;
			DataBits = 8;
			Parity = Parity.None;
			StopBits = StopBits.One;
			Protocol = SerialProtocolType.ModbusRTU;
		}
		#endregion

		#region methods
		/// <summary>
		/// Gets the serial communication format.
		/// <para>Example: 7E1 -> 7 Data bits, Even parity, 1 stop bit.</para>
		/// </summary>
		/// <returns>Format String.</returns>
		public string GetFormat()
		{
			// Example: 8 data bits, Even parity and Two stop bits give "8E2"; OnePointFive gives
			// "15", so "8N15".
			string Format = DataBits.ToString();
			switch (Parity)
			{
				case Parity.Even:
					Format += "E";
					break;
				case Parity.Mark:
					Format += "M";
					break;
				case Parity.Space:
					Format += "S";
					break;
				case Parity.Odd:
					Format += "O";
					break;
				// Parity.None and any value outside the enum are both written as "N".
				default:
					Format += "N";
					break;
			}
			// A StopBits value outside the enum adds nothing, so the string then holds only data
			// bits and parity.
			switch (StopBits)
			{
				case StopBits.None:
					Format += "0";
					break;
				case StopBits.One:
					Format += "1";
					break;
				case StopBits.OnePointFive:
					Format += "15";
					break;
				case StopBits.Two:
					Format += "2";
					break;
			}
			return Format;
		}
		#endregion

		#region members
		private int m_BaudRate;
		private int m_DataBits;
		/// <summary>
		/// Address, ComPort and the gateway port have no default and start at 0 or null.
		/// </summary>
		private int m_Address;
		private Parity m_Parity;
		private StopBits m_StopBits;
		private string m_ComPort;
		private SerialProtocolType m_Protocol;
		private EthernetInterface m_GatewayInterface;
		private int m_PortSerialGateway;
		private string m_ProtocolText;
		private string m_BaudRateText;
		private string m_BitSettingsText;
		#endregion
	}
}
