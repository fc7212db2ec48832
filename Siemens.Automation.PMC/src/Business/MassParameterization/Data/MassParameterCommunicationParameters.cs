/*
 * Holds fourteen communication settings of one device as plain strings and lists them through
 * Enumerate as id, localized caption and value triples. Ids 1 to 14 follow the same order as the
 * C_1 to C_14 row tags that the version 1.0 file parser maps onto these properties, so the two
 * lists must change together. A shared static Empty instance, flagged IsEmpty, stands for "no
 * settings".
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.MassParameterization.Data
{
	internal class MassParameterCommunicationParameters
	{
		/// <summary>
		/// Equals the number of elements Enumerate yields and is the id of its last one; adding a
		/// setting means raising it and extending Enumerate.
		/// </summary>
		internal const int c_Count = 14;

		/// <summary>
		/// Every instance made through the public constructor reports false; only the static Empty
		/// instance sets it to true through its initializer.
		/// </summary>
		internal bool IsEmpty { get; private set; }

		internal string PCInterface { get; set; }
		internal string ModbusAddress { get; set; }
		internal string ProfibusAddress { get; set; }
		internal string Rs485BaudRate { get; set; }
		internal string Rs485Bits { get; set; }
		internal string Rs485Protocol { get; set; }
		internal string TcpHostAddress { get; set; }
		internal string TcpPort { get; set; }
		internal string TcpGateway { get; set; }
		internal string TcpGatewayPort { get; set; }
		internal string TcpSubnetMask { get; set; }
		internal string TcpMacAddress { get; set; }
		internal string TcpProtocol { get; set; }
		internal string DeviceInterface { get; set; }

		public MassParameterCommunicationParameters()
		{
			IsEmpty = false;
		}

		/// <summary>
		/// Runs lazily, so property values are read when the caller iterates, not when Enumerate is
		/// called; unset properties come out as null values.
		/// </summary>
		internal IEnumerable<CommunicationParameterElement> Enumerate()
		{
			// Captions come from the resource class, so they follow the resource lookup culture
			// while the values stay as stored.
			yield return new CommunicationParameterElement( 1, Resource.CommunicationParameterPcInterface, PCInterface );
			yield return new CommunicationParameterElement( 2, Resource.CommunicationParameterModbusAddress, ModbusAddress );
			yield return new CommunicationParameterElement( 3, Resource.CommunicationParameterProfibusAddress, ProfibusAddress );
			yield return new CommunicationParameterElement( 4, Resource.CommunicationParameterRs485BaudRate, Rs485BaudRate );
			yield return new CommunicationParameterElement( 5, Resource.CommunicationParameterRs485BitSettings, Rs485Bits );
			yield return new CommunicationParameterElement( 6, Resource.CommunicationParameterRs485Protocol, Rs485Protocol );
			yield return new CommunicationParameterElement( 7, Resource.CommunicationParameterTcpHostAddress, TcpHostAddress );
			yield return new CommunicationParameterElement( 8, Resource.CommunicationParameterTcpPort, TcpPort );
			yield return new CommunicationParameterElement( 9, Resource.CommunicationParameterTcpGateway, TcpGateway );
			yield return new CommunicationParameterElement( 10, Resource.CommunicationParameterTcpGatewayPort, TcpGatewayPort );
			yield return new CommunicationParameterElement( 11, Resource.CommunicationParameterTcpSubnetMask, TcpSubnetMask );
			yield return new CommunicationParameterElement( 12, Resource.CommunicationParameterTcpMacAddress, TcpMacAddress );
			yield return new CommunicationParameterElement( 13, Resource.CommunicationParameterTcpProtocol, TcpProtocol );
			yield return new CommunicationParameterElement( c_Count, Resource.CommunicationParameterDeviceInterface, DeviceInterface );
		}

		/// <summary>
		/// One shared instance for all callers; its setters stay public to the assembly, so any
		/// change through them is seen by every holder of Empty.
		/// </summary>
		internal static MassParameterCommunicationParameters Empty = new MassParameterCommunicationParameters { IsEmpty = true, PCInterface = "", ModbusAddress = "", ProfibusAddress = "", Rs485BaudRate = "", Rs485Bits = "", Rs485Protocol = "", TcpHostAddress = "", TcpPort = "", TcpGateway = "", TcpSubnetMask = "", TcpMacAddress = "", TcpProtocol = "", DeviceInterface = "" };

		/// <summary>
		/// Immutable after construction because the setters are private; it only carries data out
		/// of Enumerate.
		/// </summary>
		internal struct CommunicationParameterElement
		{
			internal int Id { get; private set; }
			internal string Name { get; private set; }
			internal string Value { get; private set; }

			/// <summary>
			/// Chaining to this() lets the struct constructor assign auto-implemented properties
			/// under older C# definite-assignment rules.
			/// </summary>
			internal CommunicationParameterElement( int id, string name, string value ) : this()
			{
				Id = id;
				Name = name;
				Value = value;
			}
		}
	}
}
