/*
 * Resets the parts of a loaded project item that the caller did not choose to keep. The Parts
 * flags given to the constructor name the groups to keep. ResetProjectItemFields restores defaults
 * for the other groups: the handle's communication settings, the parameter-set properties whose
 * CompareId is in the communication, IM0 or IM14 lists, and the test data of a TDDevice. For
 * example, Parts.Communication | Parts.IM0 keeps the addresses and identification data but resets
 * PlantIdentifier, Comment and the other IM14 fields, along with any TD test data.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.TD;

namespace Siemens.Automation.PMC.Business
{
	public class LoadContext
	{
		/// <summary>
		/// The values are distinct bits (1, 2, 4, 8), so they can be combined with |. None keeps
		/// nothing, so every group is reset.
		/// </summary>
		[Flags]
		public enum Parts
		{
			None = 0,
			Communication = 1,
			IM0 = 1 << 1,
			IM14 = 1 << 2,
			TD500TestData = 1 << 3
		}

		/// <summary>
		/// This is set once in the constructor, so a context applies the same choice to every item
		/// it resets.
		/// </summary>
		private readonly Parts m_Parts;

		public LoadContext(Parts parts)
		{
			m_Parts = parts;
		}

		public void ResetProjectItemFields(ProjectItem projectItem)
		{
			// The communication block runs when the Communication flag is absent from m_Parts. A
			// fresh CommunicationParameters for the item's TypeId receives the item's device and
			// PC interfaces. Its address, RS485 and TCP values are then copied back onto the
			// handle, and the handle's interfaces are not written.
			if (m_Parts.IsNotSet(LoadContext.Parts.Communication))
			{
				var communicationParameters = CommunicationParameters.Create(projectItem.Handle.TypeId);
				communicationParameters.DeviceInterface = projectItem.Handle.Communication.DeviceInterface;
				communicationParameters.PCInterface = projectItem.Handle.Communication.PCInterface;

				projectItem.Handle.Communication.ModbusAddress = communicationParameters.ModbusAddress;
				projectItem.Handle.Communication.Profibus.Address = communicationParameters.Profibus.Address;
				projectItem.Handle.Communication.Rs485.BaudRate = communicationParameters.Rs485.BaudRate;
				projectItem.Handle.Communication.Rs485.Format = communicationParameters.Rs485.Format;
				projectItem.Handle.Communication.Rs485.Protocol = communicationParameters.Rs485.Protocol;
				projectItem.Handle.Communication.Tcp.Gateway = communicationParameters.Tcp.Gateway;
				projectItem.Handle.Communication.Tcp.GatewayPort = communicationParameters.Tcp.GatewayPort;
				projectItem.Handle.Communication.Tcp.HostAddress = communicationParameters.Tcp.HostAddress;
				projectItem.Handle.Communication.Tcp.MacAddress = communicationParameters.Tcp.MacAddress;
				projectItem.Handle.Communication.Tcp.Port = communicationParameters.Tcp.Port;
				projectItem.Handle.Communication.Tcp.Protocol = communicationParameters.Tcp.Protocol;
				projectItem.Handle.Communication.Tcp.SubnetMask = communicationParameters.Tcp.SubnetMask;
			}

			// Each property is matched by CompareId. An id that appears in none of the lists below
			// is left untouched, whatever flags are set.
			foreach (IProperty property in projectItem.ParameterSetProperties.GetAll<IProperty>())
			{
				switch (property.CompareId)
				{
					// This is the communication group. The slot modules, bus addresses and the
					// RS485, TCP, PROFIBUS, PROFINET and RS232 settings all fall through to one
					// flag check.
					case "Slot1_PluggedModule":
					case "Slot2_PluggedModule":

					case "ModbusAddress":

					case "Slot1_PacRS485_Address":
					case "Slot1_PacRS485_BaudRate":
					case "Slot1_PacRS485_BitSettings":
					case "Slot1_PacRS485_Protocol":
					case "Slot1_PacRS485_ResponseTime":
					case "Slot1_RS485_Address":
					case "Slot1_RS485_BaudRate":
					case "Slot1_RS485_BitSettings":
					case "Slot1_RS485_Protocol":

					case "Slot2_PacRS485_Address":
					case "Slot2_PacRS485_BaudRate":
					case "Slot2_PacRS485_BitSettings":
					case "Slot2_PacRS485_Protocol":
					case "Slot2_PacRS485_ResponseTime":
					case "Slot2_RS485_Address":
					case "Slot2_RS485_BaudRate":
					case "Slot2_RS485_BitSettings":
					case "Slot2_RS485_Protocol":

					case "IPAddress":
					case "SubnetMask":
					case "Gateway":
					case "Protocol":
					case "MACAddress":

					case "Slot1_PROFIBUSAddress":
					case "Slot2_PROFIBUSAddress":

					case "Slot1_PROFINET_MACAddress_1":
					case "Slot1_PROFINET_MACAddress_2":
					case "Slot1_PROFINET_MACAddress_3":
					case "Slot1_PROFINET_DiagCounter":
					case "Slot1_PROFINET_IPAddress":
					case "Slot1_PROFINET_Subnet":
					case "Slot1_PROFINET_Gateway":
					case "Slot1_PROFINET_SNTPServer":
					case "Slot1_PROFINET_StationName":
					case "Slot1_PROFINET_Protocol":

					case "Slot2_PROFINET_MACAddress_1":
					case "Slot2_PROFINET_MACAddress_2":
					case "Slot2_PROFINET_MACAddress_3":
					case "Slot2_PROFINET_DiagCounter":
					case "Slot2_PROFINET_IPAddress":
					case "Slot2_PROFINET_Subnet":
					case "Slot2_PROFINET_Gateway":
					case "Slot2_PROFINET_SNTPServer":
					case "Slot2_PROFINET_StationName":
					case "Slot2_PROFINET_Protocol":

					case "Slot1_PacRS232_Address":
					case "Slot1_PacRS232_BaudRate":
					case "Slot1_PacRS232_BitSettings":
					case "Slot1_PacRS232_Protocol":
						if (m_Parts.IsNotSet(LoadContext.Parts.Communication))
						{
							// continue moves on to the next property. The break below also ends up
							// there, so the two paths differ only in whether SetDefault ran.
							property.Value.SetDefault();
							continue;
						}
						break;
					// This is the IM0 group (order and serial number, revisions and similar
					// identification data), reset when Parts.IM0 is absent.
					case "ManufacturerID":
					case "OrderNumber":
					case "SerialNumber":
					case "HardwareRevision":
					case "FirmwareRevision":
					case "RevisionCounter":
					case "ProfileIdentifier":
					case "ProfileSpecificType":
					case "IMVersion":
					case "IMSupportedData":
						if (m_Parts.IsNotSet(LoadContext.Parts.IM0))
						{
							property.Value.SetDefault();
							continue;
						}
						break;
					// This is the IM14 group, reset when Parts.IM14 is absent.
					case "PlantIdentifier":
					case "LocationIdentifier":
					case "InstallationDate":
					case "Comment":
					case "Signature":
						if (m_Parts.IsNotSet(LoadContext.Parts.IM14))
						{
							property.Value.SetDefault();
							continue;
						}
						break;
				}
			}

			// Only TDDevice items carry test data; other item types pass through this step
			// unchanged.
			if (m_Parts.IsNotSet(Parts.TD500TestData))
			{
				var tdDevice = projectItem as TDDevice;
		        if (tdDevice != null)
					tdDevice.ResetTestData(tdDevice);
			}
		}
	}
}
