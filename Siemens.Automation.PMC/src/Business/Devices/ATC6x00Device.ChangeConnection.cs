namespace Siemens.Automation.PMC.Business.Devices
{
	using System;

	using Siemens.Automation.PMC.Controls;
	using Siemens.Automation.PMC.Protocols;
	using Siemens.Automation.PMC.Protocols.Modbus;

	using Business.Properties.TypeConverters;
	using System.Linq;



	/// <summary>
	/// Handles changing the connection of an ATC device.
	/// The actions it will take are heavily dependent on the available
	/// slots as well as the types of devices that are there.
	/// </summary>
	internal class ATC6x00ChangeConnectionStrategy
	{
		private enum CommunicationType
		{
			None,
			RS485,
			Ethernet,
			COM1,
			COM2,
			COM3
		}

		private Func<PropertyGridProperties> m_ConnectionProperties;
		private ATC6x00DeviceAction m_Action;
		private bool m_COM3 = false;


		/// <summary>
		/// Instantiate a new ATC consume instance and attach it to a device action
		/// instance.
		/// </summary>
		/// <param name="action">The action that the consuming class will work with</param>
		/// <param name="connectionProperties">The connection properties to change</param>
		/// <param name="com3IsAvailable">Inidicates if ATC device has COM3</param>
		public ATC6x00ChangeConnectionStrategy(ATC6x00DeviceAction action,
											   Func<PropertyGridProperties> connectionProperties,
											   bool com3IsAvailable = false)
		{
			m_Action = action;
			m_ConnectionProperties = connectionProperties;
			m_COM3 = com3IsAvailable;
		}
		

		/// <summary>
		/// Consume the action and execute it. Will steer the setting
		/// of the module, the saving, and the setting of the respective new values.
		/// </summary>
		public void Execute()
		{
			bool isUsb = m_Action.Device.GetCommunicationType() ==
						 ComInterfaceEnum.Cx01IrUsb;

			// Nothing is written to the device unless at least one port has a changed value. COM1
			// is asked about IP fields only when there is no COM3, matching the check made again
			// before COM1 is written.
			if (!(COMParametersChanged(CommunicationType.COM1, !m_COM3)
				 || COMParametersChanged(CommunicationType.COM2)
				 || (m_COM3 && COMParametersChanged(CommunicationType.COM3))))
			{
				return;
			}


			// The device must be in off mode before its port parameters are written. If that
			// fails, nothing has been sent yet.
			if (!m_Action.SetDeviceToOffMode())
			{
				m_Action.Status.SetError<DeviceActionError.ModbusExceptionError>();
				return;
			}

			var progress = 10d;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			// The expansion module codes read here are used later by GetUsedCOM to work out which
			// port carries the current connection.
			if (m_Action.GetDeviceExpansionModule() != CallStateEnum.Finished)
			{
				m_Action.Status.SetError<DeviceActionError.NetworkBrokenError>();
				return;
			}

			// Ports are written in order COM1, COM2, COM3, and the first failed write stops the
			// run. Ports written before the failure keep their new values without a save or
			// reboot.
			if (COMParametersChanged(CommunicationType.COM1, !m_COM3))
			{
				if (!SetInterface(CommunicationType.COM1, ref progress))
				{
					return;
				}
			}

			if (COMParametersChanged(CommunicationType.COM2))
			{
				if (!SetInterface(CommunicationType.COM2, ref progress))
				{
					return;
				}
			}

			if (m_COM3)
			{
				if (COMParametersChanged(CommunicationType.COM3))
				{
					if (!SetInterface(CommunicationType.COM3, ref progress))
					{
						return;
					}
				}
			}

			m_Action.ProgressBarDialog.SetCurrentProgress(70);
			// a reconnect is necessary because after we have set all
			// the rs485 addresses, the whole system needs to be 
			// rebooted for them to become active
			// this breaks the connection and it needs to be rebuilt
			if (!m_Action.CommunicationPossible())
			{
				m_Action.Status.SetError<DeviceActionError.NetworkBrokenError>();
				return;
			}

			m_Action.ProgressBarDialog.SetCurrentProgress(80);
			if (!m_Action.SaveAndRebootDevice(false))
			{
				m_Action.Status.SetError<DeviceActionError.NetworkBrokenError>();
				return;
			}

			// Stored connection details are updated only for non-USB links. A USB link does not
			// depend on the port settings that were just written.
			if (!isUsb)
			{
				// rebuild the communication so we will be able to 
				// start doing stuff again with the device.
				m_Action.RenewCommunication();

				// determine the currently active com port
				// we need to retrieve the values properly because a SetModel -> Compare
				// run will probably make useless these values
				var usedCom = GetUsedCOM();

				// The port chosen here decides which edited values become the new stored
				// connection, so a wrong guess would point the tool at settings the device is not
				// using.
				if (AddressChanged(usedCom))
				{
					m_Action.Device.Handle.Communication.ModbusAddress = ushort.Parse(GetConnProperty(usedCom, "Address").Value.ToString());
				}

				// A device reached through a gateway keeps its stored TCP and serial settings,
				// because those describe the gateway link and not this device's ports.
				if (m_Action.Device.Handle.GetGatewayParent() == null)
				{
					if ((usedCom != CommunicationType.COM1 || !m_COM3) && IPAddressChanged(usedCom))
					{
						m_Action.Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(GetConnProperty(usedCom, "IPAddress").Value.ToString());
					}
					if ((usedCom != CommunicationType.COM1 || !m_COM3) && IPPortChanged(usedCom))
					{
						m_Action.Device.Handle.Communication.Tcp.Port = ushort.Parse(GetConnProperty(usedCom, "IPPort").Value.ToString());
					}
					if (BaudRateChanged(usedCom))
					{
						m_Action.Device.Handle.Communication.Rs485.BaudRate = (BaudRate)GetConnProperty(usedCom, "BaudRate").Value;
					}

					// Stop bits and data format together select one entry of the format table, at
					// index stopBits * 5 + dataFormat. For example, stopBits 1 and dataFormat 2
					// give 7, which is Format8E2. Both values are re-read even if only one
					// changed.
					if (StopBitsChanged(usedCom) || DataFormatChanged(usedCom))
					{
						var stopBits = ushort.Parse(GetConnProperty(usedCom, "StopBits").Value.ToString());
						var dataFormat = ushort.Parse(GetConnProperty(usedCom, "DataFormat").Value.ToString());
						m_Action.Device.Handle.Communication.Rs485.Format = m_Action.Device.BitSettingsFromInt((stopBits * 5) + dataFormat);
					}
					if (ProtocolChanged(usedCom))
					{
						m_Action.Device.Handle.Communication.Rs485.Protocol = m_Action.Device.SerialProtocolFromInt(int.Parse(GetConnProperty(usedCom, "Protocol").Value.ToString()));
					}
					//Transport protocol 7O1 is not supported
					if (m_Action.Device.Handle.Communication.Rs485.Format.DataBits == 7)
					{
						m_Action.Device.Handle.Communication.Rs485.Protocol = SerialProtocolType.ModbusAscii;
					}
				}
			}
			// Both the USB and network paths end here. The 6000 wait gives the device time to come
			// back up after the reboot.
			if (!m_Action.CheckPasswordAndPingAfterReboot(6000, 80))
			{
				m_Action.Status.SetError<DeviceActionError.NetworkBrokenError>();
				return;
			}

			m_Action.ProgressBarDialog.SetCurrentProgress(100);
		}


		/// <summary>
		/// Detects whether the configuration of an individual COM port has been changed.
		/// </summary>
		/// <param name="communicationType">Identification of the COM port.</param>
		/// <param name="m_IPParamsPresent">True if this com port requires configuration of IP parameters.</param>
		/// <returns>True if any parameter for the COM port has been changed.</returns>
		private bool COMParametersChanged(CommunicationType communicationType, bool m_IPParamsPresent=true)
		{
			return AddressChanged(communicationType)
				|| BaudRateChanged(communicationType)
				|| DataFormatChanged(communicationType)
				|| StopBitsChanged(communicationType)
				|| ProtocolChanged(communicationType)
				|| (m_IPParamsPresent && IPAddressChanged(communicationType))
				|| (m_IPParamsPresent && SubnetMaskChanged(communicationType))
				|| (m_IPParamsPresent && IPPortChanged(communicationType))
				|| (m_IPParamsPresent && ClientServerChanged(communicationType));
		}


		/// <summary>
		/// Gets/returns a selected parameter within a certain COM
		/// </summary>
		/// <param name="communicationType">which communication, i.e. COM1, COM2,</param>
		/// <param name="propertyName">which parameter specified by the name of the parameter</param>
		/// <returns>the selected parameter</returns>
		private PropertyGridProperty GetConnProperty(CommunicationType communicationType, string propertyName)
		{
			// Property names follow the pattern "__COM2_BaudRate". First throws if the grid has no
			// such property, for example an IP field on a serial-only port.
			var connectionPropertyName = "__" + communicationType.ToString() + "_" + propertyName;
			return m_ConnectionProperties().First(x => x.Name.Equals(connectionPropertyName));
		}


		/// <summary>
		/// Compares two values of a parameter within a certain COM
		/// The values of the parameters are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType">which communication, i.e. COM1, COM2,</param>
		/// <param name="propertyName">which parameter specified by the name of the parameter</param>
		/// <returns></returns>
		private bool ValuesAreDifferent(CommunicationType communicationType, string propertyName)
		{
			PropertyGridProperty prop = GetConnProperty(communicationType, propertyName);
			// This compares object references, not values. Two boxed values that are equal but
			// held in different objects still count as different.
			return prop.OldValue != prop.Value;
		}


		/// <summary>
		/// Compares two values of an unsigned short parameter within a certain COM
		/// The values of the parameters are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType">which communication, i.e. COM1, COM2,</param>
		/// <param name="propertyName">which parameter specified by the name of the parameter</param>
		/// <returns></returns>
		private bool ValuesAreDifferentUshort(CommunicationType communicationType, string propertyName)
		{
			PropertyGridProperty prop = GetConnProperty(communicationType, propertyName);
			// Both values are compared as numbers after going through their text form, so "5" and
			// a boxed 5 count as equal. Text that is not a number throws.
			return !(ushort.Parse(prop.OldValue.ToString()) == ushort.Parse(prop.Value.ToString()));
		}


		/// <summary>
		/// Compares two strings within a certain COM with the "ClientServer" setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool ClientServerChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferent(communicationType, "ClientServer");
		}


		/// <summary>
		/// Compares two strings within a certain COM with the "ChannelFunction" setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool ChannelFuncionChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferent(communicationType, "ChannelFuncion");
		}


		/// <summary>
		/// Compares two strings within a certain COM with the "IPPort" (TCP/IP port number) setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool IPPortChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferent(communicationType, "IPPort");
		}


		/// <summary>
		/// Compares two strings within a certain COM with the "SubnetMask" setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool SubnetMaskChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferent(communicationType, "SubnetMask");
		}


		/// <summary>
		/// Compares two strings within a certain COM with the "IPAddress" setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool IPAddressChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferent(communicationType, "IPAddress");
		}


		/// <summary>
		/// Compares two strings within a certain COM with the "Protocol" (Serial) setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool ProtocolChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferent(communicationType, "Protocol");
		}


		/// <summary>
		/// Compares two strings within a certain COM with the "BaudRate" (Serial) setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool BaudRateChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferent(communicationType, "BaudRate");
		}


		/// <summary>
		/// Compares two integers within a certain COM with the "StopBits" (Serial) setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool StopBitsChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferentUshort(communicationType, "StopBits");
		}

		/// <summary>
		/// Compares two integers within a certain COM with the "DataFormat" (Serial) setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool DataFormatChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferentUshort(communicationType, "DataFormat");
		}


		/// <summary>
		/// Compares two integers within a certain COM with the "Address" (Modbus) setting
		/// The strings are taken from the property grid view.
		/// </summary>
		/// <param name="communicationType"></param>
		/// <returns></returns>
		private bool AddressChanged(CommunicationType communicationType)
		{
			return ValuesAreDifferentUshort(communicationType, "Address");
		}


		private bool IsSlot1CommunicationModule()
		{
			// Slots 1 to 3 count as communication modules only when they hold one of these two
			// module codes. GetUsedCOM2Modules maps 0xc1 to a serial link and 0x61 to a TCP link.
			return m_Action.DeviceExpansionModule1 == 0xc1 || m_Action.DeviceExpansionModule1 == 0x61;
		}

		private bool IsSlot2CommunicationModule()
		{
			return m_Action.DeviceExpansionModule2 == 0xc1 || m_Action.DeviceExpansionModule2 == 0x61;
		}

		private bool IsSlot3CommunicationModule()
		{
			return m_Action.DeviceExpansionModule3 == 0xc1 || m_Action.DeviceExpansionModule3 == 0x61;
		}




		/// <summary>
		/// Determines which communication channel is currently active for the monitoring device.
		/// Is determined by comparing active parameters of the device with currently configured
		/// communication parameters of that channel.
		/// </summary>
		/// <returns></returns>
		private CommunicationType GetUsedCOM()
		{
			if (!m_COM3)
			{
				return GetUsedCOM2Modules();
			}
			else
			{
				return GetUsedCOM3Modules();
			}
		}


		/// <summary>
		/// Determines which communication channel is currently active for the monitoring device.
		/// Is determined by comparing active parameters of the device with currently configured
		/// communication parameters of that channel.
		/// </summary>
		/// <returns></returns>
		private CommunicationType GetUsedCOM2Modules()
		{
			// The decision is made by module code only when both slots hold communication modules.
			// Every other case falls back to COM1.
			if (IsSlot1CommunicationModule() && IsSlot2CommunicationModule())
			{
				if (m_Action.Device.Handle.Communication.IsRs485)
				{
					if (m_Action.DeviceExpansionModule1 == 0xc1)
					{
						return CommunicationType.COM1;
					}
					else if (m_Action.DeviceExpansionModule2 == 0xc1)
					{
						return CommunicationType.COM2;
					}
				}
				else if (m_Action.Device.Handle.Communication.IsTcp) 
				{
					if (m_Action.DeviceExpansionModule1 == 0x61)
					{
						return CommunicationType.COM1;
					}
					else if (m_Action.DeviceExpansionModule2 == 0x61)
					{
						return CommunicationType.COM2;
					}
				}
			}
			else
			{
				return CommunicationType.COM1;
			}
			return CommunicationType.COM1;
		}


		/// <summary>
		/// Determines which communication channel is currently active for the monitoring device.
		/// Is determined by comparing active parameters of the device with currently configured
		/// communication parameters of that channel.
		/// </summary>
		/// <returns></returns>
		private CommunicationType GetUsedCOM3Modules()
		{
			// A link that is neither TCP nor RS485 gives 0x00, which matches only a slot that
			// reports that code.
			byte deviceCommunicationModule = m_Action.Device.Handle.Communication.IsTcp ?
				(byte)0x61 :
				(m_Action.Device.Handle.Communication.IsRs485 ? (byte)0xc1 : (byte)0x00);
			// Slot numbers and COM numbers are offset by one here. A module in slot 1 is checked
			// against COM2's settings, and a module in slot 2 or 3 maps to COM3 only when an
			// earlier slot also holds a communication module.
			if (m_Action.DeviceExpansionModule1 == deviceCommunicationModule && AreConnectionParametersMatching(slotNumber: 2))
			{
				return CommunicationType.COM2;
			}
			else if (m_Action.DeviceExpansionModule2 == deviceCommunicationModule)
			{
				if (IsSlot1CommunicationModule())
				{
					if (AreConnectionParametersMatching(slotNumber: 3))
					{
						return CommunicationType.COM3;
					}
				}
				else //COM module is in slot 2
				{
					if (AreConnectionParametersMatching(slotNumber: 2))
					{
						return CommunicationType.COM2;
					}
				}
			}
			if (m_Action.DeviceExpansionModule3 == deviceCommunicationModule)
			{
				if (IsSlot1CommunicationModule() || IsSlot2CommunicationModule())
				{
					if (AreConnectionParametersMatching(slotNumber: 3))
					{
						return CommunicationType.COM3;
					}
				}
				else
				{
					if (AreConnectionParametersMatching(slotNumber: 2))
					{
						return CommunicationType.COM2;
					}
				}
			}
			// COM1 is the fallback when no slot matches both module type and address.
			return CommunicationType.COM1;
		}


		/// <summary>
		/// Checks whether the Modbus address configured for the given slot matches
		/// the Modbus address the device is currently connected with.
		/// TCP connections are always regarded as matching.
		/// </summary>
		/// <param name="slotNumber"></param>
		/// <returns></returns>
		private bool AreConnectionParametersMatching(Int32 slotNumber)
		{
			// Over TCP no address comparison is made, so the first slot whose module type matches
			// wins.
			if (m_Action.Device.Handle.Communication.IsTcp)
			{
				return true;
			}
			Int32 communicationConfigurationModbusAddress = m_Action.Device.Handle.Communication.ModbusAddress;
			// OldValue is used because it holds the address the device had before this edit, and
			// that is the address the current connection was made with.
			Int32 propertiesModbusAddress = Int32.Parse(m_ConnectionProperties().GetPropertyByName("__COM" + slotNumber.ToString() + "_Address").OldValue.ToString());

			// Return true if the address of the connection settings of the slot matches the address of the connection settings of the device.
			return propertiesModbusAddress == communicationConfigurationModbusAddress;
		}


		/// <summary>
		/// Set the value for one communication channel
		/// </summary>
		/// <param name="communicationType">identification of the communication channel</param>
		/// <param name="progress">the current progress of this transaction</param>
		/// <returns>true if all communication with the device succeeded</returns>
		private bool SetInterface(CommunicationType communicationType, ref Double progress)
		{
			// Only changed fields are written. Progress still rises by 3 for each field either
			// way, so a full port adds 30 no matter how many writes were sent.
			if (AddressChanged(communicationType))
			{
				var address = ushort.Parse(GetConnProperty(communicationType, "Address").Value.ToString());
				// Each device parameter is looked up by name, such as "COM2_Address". The key has
				// to match the device's parameter set exactly.
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_Address");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(address)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			if (BaudRateChanged(communicationType))
			{
				var baudRate = (BaudRate)GetConnProperty(communicationType, "BaudRate").Value;
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_BaudRate");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(m_Action.Device.BaudrateToTransportValue(baudRate))))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			if (DataFormatChanged(communicationType))
			{
				var dataFormat = ushort.Parse(GetConnProperty(communicationType, "DataFormat").Value.ToString());
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_DataFormat");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(dataFormat)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			if (StopBitsChanged(communicationType))
			{
				var stopBits = ushort.Parse(GetConnProperty(communicationType, "StopBits").Value.ToString());
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_StopBits");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(stopBits)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			if (ProtocolChanged(communicationType))
			{
				var protocol = ushort.Parse(GetConnProperty(communicationType, "Protocol").Value.ToString());
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_Protocol");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(protocol)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);


			// some tcp properties
			bool ipParamsPresent = communicationType != CommunicationType.COM1 || !m_COM3;
			if (ipParamsPresent && IPAddressChanged(communicationType))
			{
				// IP address and subnet mask are sent as converted transport values, not as text.
				var ipAdress = TransportValueConverter.IPAddressToTransportValue(GetConnProperty(communicationType, "IPAddress").Value.ToString());
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_IPAddress");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(ipAdress)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			if (ipParamsPresent && SubnetMaskChanged(communicationType))
			{
				var subnetMask = TransportValueConverter.IPAddressToTransportValue(GetConnProperty(communicationType, "SubnetMask").Value.ToString());
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_SubnetMask");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(subnetMask)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			if (ipParamsPresent && IPPortChanged(communicationType))
			{
				var ipPort = ushort.Parse(GetConnProperty(communicationType, "IPPort").Value.ToString());
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_IPPort");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(ipPort)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);




			// some settings specific to additional com modules
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);


			if (ipParamsPresent && ClientServerChanged(communicationType))
			{
				var clientServer = ushort.Parse(GetConnProperty(communicationType, "ClientServer").Value.ToString());
				IAddress para = m_Action.Device.ParameterSetProperties.Get<IAddress>(communicationType + "_ClientServer");
				if (!m_Action.SendToDevice(new Address(para), new ActionCommand(clientServer)))
				{
					return false;
				}
			}
			progress += 3;
			m_Action.ProgressBarDialog.SetCurrentProgress(progress);

			return true;
		}
	}
}
