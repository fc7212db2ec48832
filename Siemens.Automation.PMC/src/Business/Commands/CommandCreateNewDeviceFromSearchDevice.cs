/*
 * Turns device-search results into new project items. The constructor drops results with an empty
 * type id, and Do creates one item per remaining result, then makes the first created item
 * current. CreateDevice picks a branch by the result's interface (IP-less Ethernet, serial,
 * Profibus, serial behind gateway, TCP subnet), names the item from the type's default text plus
 * an address, and calls the matching Set…CommunicationParameters helper. That helper copies
 * addresses, identification data and device-specific parameter values into the new handle. The
 * public static SetCommunicationParameters runs the same helpers for a handle that already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC3200;
using Siemens.Automation.PMC.Business.Devices.PAC3220;
using Siemens.Automation.PMC.Business.Devices.Sentron3VL;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties;

using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Commands
{
	internal class CommandCreateNewDeviceFromSearchDevice : CommandBase
	{
		/// <summary>
		/// Used only to check that a gateway host device is still in the project index before a
		/// device behind it is created.
		/// </summary>
		private readonly Project m_Project;

		private readonly ObjectHandlerProject m_ObjectHandler;

		private readonly IDeviceInfo[] m_DeviceInfos;

		private readonly InsertPosition m_InsertPosition;

		/// <summary>
		/// Parent for new items and may be null. TCP subnet items are created with a null parent
		/// whatever this holds, and devices behind a gateway fall back to the host device handle
		/// when this is null.
		/// </summary>
		private readonly IProjectItemHandle m_Parent;

		/// <summary>
		/// Optional; when null, CreateDevices neither reports progress nor can be stopped.
		/// </summary>
		private readonly IFeedbackProgressToken m_ProgressToken;

		/// <summary>
		/// Set by Do, so it stays null and CreatedDevices returns null until Do has run.
		/// </summary>
		private IEnumerable<IProjectItemHandle> m_NewHandles;

		public IEnumerable<IProjectItemHandle> CreatedDevices
		{
			get
			{
				return m_NewHandles;
			}
		}

		public CommandCreateNewDeviceFromSearchDevice(Project project, IEnumerable<IDeviceInfo> deviceInfos, InsertPosition insertPosition, IProjectItemHandle parent, IFeedbackProgressToken progressToken) : base(() => Resources.CommandNewItem_Text, CommandType.Normal)
		{
			m_Project = project;
			m_ObjectHandler = project.ObjectHandler;
			// Filtering and ToArray run once here, so results with TypeId.Empty are never created
			// and later changes to the source sequence do not affect the command.
			m_DeviceInfos = (from x in deviceInfos
			where x.TypeId != TypeId.Empty
			select x).ToArray();
			m_InsertPosition = insertPosition;
			m_Parent = parent;
			m_ProgressToken = progressToken;
		}

		protected override CommandResult Do()
		{
			// Creation runs first so the items exist before navigation. FirstOrDefault yields null
			// when nothing was created (empty input, a stop before the first device, or every
			// creation returning null), and navigation is still issued with that null handle.
			m_NewHandles = CreateDevices();
			CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext
			{
				Handle = m_NewHandles.FirstOrDefault<IProjectItemHandle>()
			}, NavigationCommand.Default));
			// Success is returned even when no device was created.
			return CommandResult.Success;
		}

		/// <summary>
		/// Reapplies a search result's settings to an existing handle. The IP-less, serial and
		/// serial-behind-gateway branches each return at once, but the Profibus branch does not, so
		/// a result implementing both IProfibusDeviceInfo and ITcpSubnetDeviceInfo gets both sets
		/// applied.
		/// </summary>
		public static void SetCommunicationParameters(IDeviceInfo deviceInfo, IProjectItemHandle newHandle)
		{
			IIpLessDeviceInfo ipLessDeviceInfo = deviceInfo as IIpLessDeviceInfo;
			if (ipLessDeviceInfo != null)
			{
				CommandCreateNewDeviceFromSearchDevice.SetEthernetCommunicationParameters(ipLessDeviceInfo, newHandle);
				return;
			}
			ISerialDeviceInfo serialDeviceInfo = deviceInfo as ISerialDeviceInfo;
			if (serialDeviceInfo != null)
			{
				CommandCreateNewDeviceFromSearchDevice.SetSerialCommunicationParameters(serialDeviceInfo, newHandle);
				return;
			}
			ISerialBehindGatewayDeviceInfo serialBehindGatewayDeviceInfo = deviceInfo as ISerialBehindGatewayDeviceInfo;
			if (serialBehindGatewayDeviceInfo != null)
			{
				CommandCreateNewDeviceFromSearchDevice.SetSerialBehindGatewayCommunicationParameters(serialBehindGatewayDeviceInfo, newHandle);
				return;
			}
			IProfibusDeviceInfo profibusDeviceInfo = deviceInfo as IProfibusDeviceInfo;
			if (profibusDeviceInfo != null)
			{
				CommandCreateNewDeviceFromSearchDevice.SetProfibusCommunicationParameters(profibusDeviceInfo, newHandle);
			}
			ITcpSubnetDeviceInfo tcpSubnetDeviceInfo = deviceInfo as ITcpSubnetDeviceInfo;
			if (tcpSubnetDeviceInfo != null)
			{
				CommandCreateNewDeviceFromSearchDevice.SetTcpCommunicationParameters(tcpSubnetDeviceInfo, newHandle);
			}
		}

		/// <summary>
		/// Creates devices in input order. Before each one the stop flag is checked, and a stop
		/// returns only the devices made so far. Progress is reported as 1.0 per device before it
		/// is created, so three results give three calls. Null handles, such as a gateway device
		/// whose host is missing, are left out, so the list can be shorter than the input.
		/// </summary>
		private IEnumerable<IProjectItemHandle> CreateDevices()
		{
			List<IProjectItemHandle> list = new List<IProjectItemHandle>(m_DeviceInfos.Length);
			IDeviceInfo[] deviceInfos = m_DeviceInfos;
			for (int i = 0; i < deviceInfos.Length; i++)
			{
				IDeviceInfo deviceInfo = deviceInfos[i];
				if (m_ProgressToken != null && m_ProgressToken.IsStopped)
				{
					return list;
				}
				if (m_ProgressToken != null)
				{
					m_ProgressToken.Progress(1.0);
				}
				IProjectItemHandle projectItemHandle = CreateDevice(deviceInfo);
				if (projectItemHandle != null)
				{
					list.Add(projectItemHandle);
				}
				// Pumps the Windows Forms message queue between devices so the UI stays responsive
				// and a stop request can be seen by the next IsStopped check.
				Application.DoEvents();
			}
			return list;
		}

		/// <summary>
		/// The interface checks are separate ifs, so a result implementing more than one interface
		/// gets an item from each matching branch, and the last handle is returned. Returns null
		/// when no branch matches or the gateway host is missing.
		/// </summary>
		private IProjectItemHandle CreateDevice(IDeviceInfo deviceInfo)
		{
			IProjectItemHandle projectItemHandle = null;
			IIpLessDeviceInfo ipLessDeviceInfo = deviceInfo as IIpLessDeviceInfo;
			if (ipLessDeviceInfo != null)
			{
				// The name is the default text, a space and the IP address.
				projectItemHandle = m_ObjectHandler.CreateProjectItem(deviceInfo.TypeId, m_InsertPosition, m_Parent, string.Concat(new object[]
				{
					deviceInfo.TypeId.GetDefaultText(),
					" ",
					ipLessDeviceInfo.IpAddress
				}));
				CommandCreateNewDeviceFromSearchDevice.SetEthernetCommunicationParameters(ipLessDeviceInfo, projectItemHandle);
				// Firmware is copied only when present. PAC3200 and PAC3220 then also get their
				// Ethernet interface and protocol set on the device body.
				if (((IpLessDevice)ipLessDeviceInfo).FirmwareVersion != null)
				{
					CompareSearchParameters.SetFirmwareVersion(projectItemHandle, ((IpLessDevice)ipLessDeviceInfo).FirmwareVersion);
				}
				if (ipLessDeviceInfo.TypeId == TypeId.PAC3200)
				{
					projectItemHandle.GetBody<PAC3200Device>().SetEthernetInterfaceAndProtocol();
				}
				if (ipLessDeviceInfo.TypeId == TypeId.PAC3220)
				{
					projectItemHandle.GetBody<PAC3220Device>().SetEthernetInterfaceAndProtocol();
				}
			}
			ISerialDeviceInfo serialDeviceInfo = deviceInfo as ISerialDeviceInfo;
			if (serialDeviceInfo != null)
			{
				// The name is the default text, a space and the PC port name.
				projectItemHandle = m_ObjectHandler.CreateProjectItem(deviceInfo.TypeId, m_InsertPosition, m_Parent, serialDeviceInfo.TypeId.GetDefaultText() + " " + serialDeviceInfo.SerialPortParameters.PcInterfacePortData.Name);
				CommandCreateNewDeviceFromSearchDevice.SetSerialCommunicationParameters(serialDeviceInfo, projectItemHandle);
			}
			IProfibusDeviceInfo profibusDeviceInfo = deviceInfo as IProfibusDeviceInfo;
			if (profibusDeviceInfo != null)
			{
				// The name is the default text, a space and the Profibus address; address 3 gives
				// "<default text> 3".
				projectItemHandle = m_ObjectHandler.CreateProjectItem(deviceInfo.TypeId, m_InsertPosition, m_Parent, string.Concat(new object[]
				{
					deviceInfo.TypeId.GetDefaultText(),
					" ",
					profibusDeviceInfo.ProfibusAddress
				}));
				CommandCreateNewDeviceFromSearchDevice.SetProfibusCommunicationParameters(profibusDeviceInfo, projectItemHandle);
			}
			ISerialBehindGatewayDeviceInfo serialBehindGatewayDeviceInfo = deviceInfo as ISerialBehindGatewayDeviceInfo;
			if (serialBehindGatewayDeviceInfo != null)
			{
				// A device behind a gateway is created only while its host device is in the
				// project. Otherwise an error is traced and the handle stays null unless another
				// branch set it.
				if (!m_Project.Index.Items.Contains(serialBehindGatewayDeviceInfo.HostDeviceHandle.ObjectId))
				{
					FeedbackHandler.Trace(() => StringExtensions.FormatString(Resource.GatewayParentDeviceNotFound_SlaveDeviceNotCreated_CAT_MESSAGE, new object[]
					{
						serialBehindGatewayDeviceInfo.HostDeviceHandle.Name
					}), null, () => TraceMessageType.Error);
				}
				else
				{
					// The parent falls back to the host device when none was given. The name joins
					// default text and a suffix with "_". The suffix is the serial number for a
					// Sentron3VA whose identification data holds one, and otherwise the Modbus
					// address, so address 5 gives "<default text>_5".
					projectItemHandle = m_ObjectHandler.CreateProjectItem(deviceInfo.TypeId, m_InsertPosition, m_Parent ?? serialBehindGatewayDeviceInfo.HostDeviceHandle, TypeIdExtensions.GetDefaultText(deviceInfo.TypeId) + "_" + ((deviceInfo.TypeId == TypeId.Sentron3VA && serialBehindGatewayDeviceInfo.DeviceIdentificationData != null && serialBehindGatewayDeviceInfo.DeviceIdentificationData.SerialNumber != null) ? serialBehindGatewayDeviceInfo.DeviceIdentificationData.SerialNumber : serialBehindGatewayDeviceInfo.ModbusAddress.ToString()));
					CommandCreateNewDeviceFromSearchDevice.SetSerialBehindGatewayCommunicationParameters(serialBehindGatewayDeviceInfo, projectItemHandle);
				}
			}
			ITcpSubnetDeviceInfo tcpSubnetDeviceInfo = deviceInfo as ITcpSubnetDeviceInfo;
			if (tcpSubnetDeviceInfo != null)
			{
				// The name uses an underscore between default text and IP address.
				projectItemHandle = m_ObjectHandler.CreateProjectItem(deviceInfo.TypeId, m_InsertPosition, null, string.Concat(new object[]
				{
					deviceInfo.TypeId.GetDefaultText(),
					"_",
					tcpSubnetDeviceInfo.IpAddress
				}));
				CommandCreateNewDeviceFromSearchDevice.SetTcpCommunicationParameters(tcpSubnetDeviceInfo, projectItemHandle);
			}
			return projectItemHandle;
		}

		/// <summary>
		/// Copies the network settings plus order and serial number, then applies type overrides.
		/// 3WL10 and 3VA27 get no device interface and Modbus address 1. ATC6x00 types keep the
		/// discovered Modbus address. Sentron3WL gets Modbus address 1 and the COM_COM35 drop-down
		/// entry.
		/// </summary>
		private static void SetTcpCommunicationParameters(ITcpSubnetDeviceInfo tcpSubnetDeviceInfo, IProjectItemHandle newHandle)
		{
			newHandle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(tcpSubnetDeviceInfo.IpAddress);
			newHandle.Communication.Tcp.Port = (ushort)tcpSubnetDeviceInfo.Port;
			newHandle.Communication.Tcp.Gateway = tcpSubnetDeviceInfo.GatewayIpAddress;
			newHandle.Communication.Tcp.SubnetMask = tcpSubnetDeviceInfo.NetMask;
			newHandle.Communication.Tcp.Protocol = tcpSubnetDeviceInfo.Protocol;
			newHandle.Communication.Tcp.MacAddress = tcpSubnetDeviceInfo.MacAddress;
			newHandle.Communication.OrderNumber = tcpSubnetDeviceInfo.OrderNumber;
			newHandle.Communication.SerialNumber = tcpSubnetDeviceInfo.SerialNumber;
			if (newHandle.TypeId == TypeId.Sentron3WL10 || newHandle.TypeId == TypeId.Sentron3VA27)
			{
				newHandle.Communication.DeviceInterface = CommunicationInterface.Non;
				newHandle.Communication.ModbusAddress = 1;
			}
			if (newHandle.TypeId.IsATC6x00ATL())
			{
				newHandle.Communication.ModbusAddress = tcpSubnetDeviceInfo.ModbusAddress;
			}
			if (newHandle.TypeId == TypeId.Sentron3WL)
			{
				newHandle.Communication.DeviceInterface = CommunicationInterface.Non;
				newHandle.Communication.ModbusAddress = 1;
				newHandle.GetBody<Sentron3WLDevice>().ParameterSetProperties.Get<IProperty>("COM").SetDropDownValue("COM_COM35");
			}
		}

		/// <summary>
		/// The port is set only when the concrete IpLessDevice carries a non-empty port string;
		/// ushort.Parse throws on text that is not a whole number from 0 to 65535. Plant identifier
		/// and order number also come only from IpLessDevice.
		/// </summary>
		private static void SetEthernetCommunicationParameters(IIpLessDeviceInfo ipLessDeviceInfo, IProjectItemHandle newHandle)
		{
			newHandle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(ipLessDeviceInfo.IpAddress);
			newHandle.Communication.Tcp.Gateway = ipLessDeviceInfo.Gateway;
			newHandle.Communication.Tcp.SubnetMask = ipLessDeviceInfo.Netmask;
			newHandle.Communication.Tcp.MacAddress = ipLessDeviceInfo.MacAddressString;
			IpLessDevice ipLessDevice = ipLessDeviceInfo as IpLessDevice;
			if (ipLessDevice != null)
			{
				if (!string.IsNullOrEmpty(ipLessDevice.Port))
				{
					newHandle.Communication.Tcp.Port = ushort.Parse(ipLessDevice.Port);
				}
				newHandle.Communication.PlantIdentifier = ipLessDevice.PlantIdentifier;
				newHandle.Communication.OrderNumber = ipLessDevice.OrderNumber;
			}
			// Sentron3WL gets the same COM_COM35 entry as the TCP subnet path, no device
			// interface, and PC interface "Ethernet".
			if (newHandle.TypeId == TypeId.Sentron3WL)
			{
				newHandle.GetBody<Sentron3WLDevice>().ParameterSetProperties.Get<IProperty>("COM").SetDropDownValue("COM_COM35");
				newHandle.Communication.DeviceInterface = CommunicationInterface.Non;
				newHandle.Communication.PCInterface = "Ethernet";
			}
		}

		/// <summary>
		/// Identification data and Modbus address are set first, then interfaces and RS485
		/// settings. SetRs485DeviceCommunicationParameters runs last because it reads these handle
		/// values back into the device body.
		/// </summary>
		private static void SetSerialCommunicationParameters(ISerialDeviceInfo serialDeviceInfo, IProjectItemHandle newHandle)
		{
			CommandCreateNewDeviceFromSearchDevice.SetDeviceInformation(serialDeviceInfo, newHandle);
			newHandle.Communication.ModbusAddress = serialDeviceInfo.DeviceIdentificationData.ModbusAddress;
			// ATC6x00 types found over the CX01 infrared port return early, so no slot, RS485
			// values or body parameters are written for them.
			if (serialDeviceInfo.TypeId.IsATC6x00ATL() && serialDeviceInfo.SerialPortParameters.PcInterfacePortData.CommPortType == CommPortType.Cx01InfraRed)
			{
				newHandle.Communication.DeviceInterface = CommunicationInterface.ATC6x00_CX01InfraRed;
				newHandle.Communication.PCInterface = "CX01IR";
				return;
			}
			if (CommandCreateNewDeviceFromSearchDevice.IsRsModuleCapableDevice(serialDeviceInfo))
			{
				newHandle.Communication.Slot1 = CommunicationSlot.RS485;
			}
			// The Front interface is used only for 3WL10 or 3VA27 results flagged FrontInterface;
			// every other serial result uses Com1.
			newHandle.Communication.DeviceInterface = (((serialDeviceInfo.TypeId == TypeId.Sentron3WL10 || serialDeviceInfo.TypeId == TypeId.Sentron3VA27) && serialDeviceInfo.FrontInterface) ? CommunicationInterface.Front : CommunicationInterface.Com1);
			newHandle.Communication.PCInterface = serialDeviceInfo.SerialPortParameters.PcInterfacePortData.Name;
			newHandle.Communication.Rs485.BaudRate = serialDeviceInfo.SerialPortParameters.BaudRate;
			newHandle.Communication.Rs485.Format = Format.FromSerialPort(serialDeviceInfo.SerialPortParameters.Format.DataBits, serialDeviceInfo.SerialPortParameters.Format.Parity, serialDeviceInfo.SerialPortParameters.Format.StopBits);
			newHandle.Communication.Rs485.Protocol = serialDeviceInfo.SerialPortParameters.SerialProtocolType;
			CommandCreateNewDeviceFromSearchDevice.SetRs485DeviceCommunicationParameters(newHandle);
		}

		private static bool IsRsModuleCapableDevice(ISerialDeviceInfo serialDeviceInfo)
		{
			return serialDeviceInfo.TypeId == TypeId.PAC3200 || serialDeviceInfo.TypeId == TypeId.PAC4200 || serialDeviceInfo.TypeId.IsBds();
		}

		/// <summary>
		/// Serial number and MLFB become the handle's serial and order number; firmware is copied
		/// only when reported.
		/// </summary>
		private static void SetDeviceInformation(ISerialDeviceInfo serialDeviceInfo, IProjectItemHandle newHandle)
		{
			newHandle.Communication.SerialNumber = serialDeviceInfo.DeviceIdentificationData.SerialNumber;
			newHandle.Communication.OrderNumber = serialDeviceInfo.DeviceIdentificationData.Mlfb;
			if (serialDeviceInfo.DeviceIdentificationData.FirmwareVersion != null)
			{
				CompareSearchParameters.SetFirmwareVersion(newHandle, serialDeviceInfo.DeviceIdentificationData.FirmwareVersion);
			}
		}

		/// <summary>
		/// Mirrors Modbus address, baud rate, format and protocol into body parameters named by
		/// type. ATC5300 writes RS485_ parameters for Com1, RS232_ ones for Com2, and nothing
		/// otherwise. Sentron3WL, 3VL and 3WT write their Communication parameters without
		/// protocol. Other types write slot 1 and slot 2 RS485 parameters where GetProperty finds
		/// them, so both slots get the same values.
		/// </summary>
		private static void SetRs485DeviceCommunicationParameters(IProjectItemHandle handle)
		{
			if (handle.TypeId == TypeId.ATC5300)
			{
				if (handle.Communication.DeviceInterface == CommunicationInterface.Com1)
				{
					Device bodyValue = handle.GetBody<Device>();
					bodyValue.ParameterSetProperties.Get<IProperty>("RS485_Address").SetValue(handle.Communication.ModbusAddress);
					bodyValue.ParameterSetProperties.Get<IProperty>("RS485_BaudRate").SetValue(handle.Communication.Rs485.BaudRate);
					bodyValue.ParameterSetProperties.Get<IProperty>("RS485_BitSettings").SetValue(handle.Communication.Rs485.Format);
					bodyValue.ParameterSetProperties.Get<IProperty>("RS485_Protocol").SetValue(handle.Communication.Rs485.Protocol);
					return;
				}
				if (handle.Communication.DeviceInterface == CommunicationInterface.Com2)
				{
					Device bodyValue2 = handle.GetBody<Device>();
					bodyValue2.ParameterSetProperties.Get<IProperty>("RS232_Address").SetValue(handle.Communication.ModbusAddress);
					bodyValue2.ParameterSetProperties.Get<IProperty>("RS232_BaudRate").SetValue(handle.Communication.Rs485.BaudRate);
					bodyValue2.ParameterSetProperties.Get<IProperty>("RS232_BitSettings").SetValue(handle.Communication.Rs485.Format);
					bodyValue2.ParameterSetProperties.Get<IProperty>("RS232_Protocol").SetValue(handle.Communication.Rs485.Protocol);
					return;
				}
			}
			else
			{
				if (handle.TypeId == TypeId.Sentron3WL || handle.TypeId == TypeId.Sentron3VL || handle.TypeId == TypeId.Sentron3WT)
				{
					Device bodyValue3 = handle.GetBody<Device>();
					bodyValue3.ParameterSetProperties.Get<IProperty>("ModbusAddress").SetValue(handle.Communication.ModbusAddress);
					bodyValue3.ParameterSetProperties.Get<IProperty>("CommunicationBaudRate").SetValue(handle.Communication.Rs485.BaudRate);
					bodyValue3.ParameterSetProperties.Get<IProperty>("CommunicationBitSettings").SetValue(handle.Communication.Rs485.Format);
					return;
				}
				IProperty property = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot1_RS485_Address");
				if (property != null)
				{
					property.SetValue(handle.Communication.ModbusAddress);
				}
				IProperty property2 = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot1_RS485_BaudRate");
				if (property2 != null)
				{
					property2.SetValue(handle.Communication.Rs485.BaudRate);
				}
				IProperty property3 = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot1_RS485_BitSettings");
				if (property3 != null)
				{
					property3.SetValue(handle.Communication.Rs485.Format);
				}
				IProperty property4 = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot1_RS485_Protocol");
				if (property4 != null)
				{
					property4.SetValue(handle.Communication.Rs485.Protocol);
				}
				IProperty property5 = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot2_RS485_Address");
				if (property5 != null)
				{
					property5.SetValue(handle.Communication.ModbusAddress);
				}
				IProperty property6 = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot2_RS485_BaudRate");
				if (property6 != null)
				{
					property6.SetValue(handle.Communication.Rs485.BaudRate);
				}
				IProperty property7 = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot2_RS485_BitSettings");
				if (property7 != null)
				{
					property7.SetValue(handle.Communication.Rs485.Format);
				}
				IProperty property8 = SearchDeviceCommunicationParameters.GetProperty(handle, "Slot2_RS485_Protocol");
				if (property8 != null)
				{
					property8.SetValue(handle.Communication.Rs485.Protocol);
				}
			}
		}

		/// <summary>
		/// All three paths set PC interface "S7Dos" and the Profibus address. 3VL and 3WL pick a
		/// COM entry (COM_COM10 or COM_COM15) and copy the address into their ProfibusAddress
		/// parameter. Other types put Profibus in slot 1 and as device interface, and only BDS
		/// types and PAC3200 also write the address into a body parameter.
		/// </summary>
		private static void SetProfibusCommunicationParameters(IProfibusDeviceInfo profibusDeviceInfo, IProjectItemHandle newHandle)
		{
			if (profibusDeviceInfo.TypeId == TypeId.Sentron3VL)
			{
				newHandle.GetBody<Sentron3VLDevice>().ParameterSetProperties.Get<IProperty>("COM").SetDropDownValue("COM_COM10");
				newHandle.Communication.PCInterface = "S7Dos";
				newHandle.Communication.Profibus.Address = profibusDeviceInfo.ProfibusAddress;
				newHandle.GetBody<Sentron3VLDevice>().ParameterSetProperties.Get<IProperty>("ProfibusAddress").SetValue(profibusDeviceInfo.ProfibusAddress);
			}
			else
			{
				if (profibusDeviceInfo.TypeId == TypeId.Sentron3WL)
				{
					newHandle.GetBody<Sentron3WLDevice>().ParameterSetProperties.Get<IProperty>("COM").SetDropDownValue("COM_COM15");
					newHandle.Communication.PCInterface = "S7Dos";
					newHandle.Communication.Profibus.Address = profibusDeviceInfo.ProfibusAddress;
					newHandle.GetBody<Sentron3WLDevice>().ParameterSetProperties.Get<IProperty>("ProfibusAddress").SetValue(profibusDeviceInfo.ProfibusAddress);
				}
				else
				{
					newHandle.Communication.Slot1 = CommunicationSlot.Profibus;
					newHandle.Communication.PCInterface = "S7Dos";
					newHandle.Communication.DeviceInterface = CommunicationInterface.Profibus;
					newHandle.Communication.Profibus.Address = profibusDeviceInfo.ProfibusAddress;
					if (newHandle.TypeId.IsBds())
					{
						newHandle.GetBody().ParameterSetProperties.Get<IProperty>("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS").SetValue(profibusDeviceInfo.ProfibusAddress);
					}
					else
					{
						if (newHandle.TypeId == TypeId.PAC3200)
						{
							newHandle.GetBody().ParameterSetProperties.Get<IProperty>("Slot1_PROFIBUSAddress").SetValue(profibusDeviceInfo.ProfibusAddress);
						}
					}
				}
			}
			// When AdditionalData is absent, serial number, order number, firmware and plant
			// identifier are left unchanged.
			if (profibusDeviceInfo.AdditionalData != null)
			{
				newHandle.Communication.SerialNumber = profibusDeviceInfo.AdditionalData.SerialNumber;
				newHandle.Communication.OrderNumber = profibusDeviceInfo.AdditionalData.OrderNumber;
				if (profibusDeviceInfo.AdditionalData.FirmwareVersion != null)
				{
					CompareSearchParameters.SetFirmwareVersion(newHandle, profibusDeviceInfo.AdditionalData.FirmwareVersion);
				}
				newHandle.Communication.PlantIdentifier = profibusDeviceInfo.AdditionalData.PlantIdentifier;
			}
		}

		/// <summary>
		/// The host is looked up through the new handle's index, and nothing is set if it is not
		/// found. The device becomes a slave only if the host offers IGatewayDevice and can act as
		/// a gateway; the returned reason is unused. Modbus address and identification data are
		/// copied even without that registration.
		/// </summary>
		private static void SetSerialBehindGatewayCommunicationParameters(ISerialBehindGatewayDeviceInfo serialBehindGatewayDeviceInfo, IProjectItemHandle newHandle)
		{
			IProjectItemHandle projectItemHandle = newHandle.Index.Items.Get(serialBehindGatewayDeviceInfo.HostDeviceHandle.ObjectId);
			if (projectItemHandle.IsNotNull())
			{
				IGatewayDevice service = projectItemHandle.GetService<IGatewayDevice>();
				Func<string> func;
				if (service != null && service.CanBeConfiguredAsGateway(out func))
				{
					service.AddSlave(newHandle, false);
				}
				newHandle.Communication.ModbusAddress = serialBehindGatewayDeviceInfo.ModbusAddress;
				newHandle.Communication.SerialNumber = serialBehindGatewayDeviceInfo.DeviceIdentificationData.SerialNumber;
				newHandle.Communication.OrderNumber = serialBehindGatewayDeviceInfo.DeviceIdentificationData.Mlfb;
				if (serialBehindGatewayDeviceInfo.DeviceIdentificationData.FirmwareVersion != null)
				{
					CompareSearchParameters.SetFirmwareVersion(newHandle, serialBehindGatewayDeviceInfo.DeviceIdentificationData.FirmwareVersion);
				}
			}
		}
	}
}
