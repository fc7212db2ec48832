/*
 * Writes new connection settings from the parameter set to the device, then reconnects using them.
 * Execute logs in and, for each of Slot1, Slot2 and Slot3 that is present, writes that slot's
 * registers in the order TCP, RTU, Profibus. It then logs out, and UpdateParameters copies the
 * chosen values from ConnectionProperties into the device handle before reconnecting. Each write
 * helper that fails resumes communication, aborts with COMMAND and returns false. Execute then
 * stops, so the handle is not updated. ConnectionProperties must be assigned before Execute,
 * because SetIPSettingsValues and UpdateParameters invoke it.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class ChangeConnection : Sentron3WL10DeviceAction, IConnectionProperties
    {
        public ChangeConnection(Device device, string text) : base(device, text)
        {
            WriteAction = true;
        }

        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        /// <summary>
        /// A slot counts as present for any value other than NUMERIC_FALSE.
        /// </summary>
        private bool IsModbusTCP => Device.Handle.Communication.Slot1 != PortAvailable.NUMERIC_FALSE;
        private bool IsModbusRTU => Device.Handle.Communication.Slot2 != PortAvailable.NUMERIC_FALSE;
        private bool IsProfiBus => Device.Handle.Communication.Slot3 != PortAvailable.NUMERIC_FALSE;

        protected override bool Confirmation() => StandardConfirmation();

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
            {
                return false;
            }

            return IsDeviceProgrammingEnabled();
        }

        public override void Execute()
        {
            if (!Login())
            {
                return;
            }

            if (IsModbusTCP)
            {
               // The IP, subnet and gateway words are written before the static-IP flag, so a
               // failed address write leaves the flags untouched.
               if (!SetIPValues())
               {
                    return;
               }
               
               if (!SetIPSettingsValues())
                {
                    return;
                }
            }

            // Each failure stops the remaining steps, but registers already written for an earlier
            // slot stay written on the device.
            if (IsModbusRTU && !SetModbusRTUValues())
            {
                return;
            }

            if (IsProfiBus && !SetProfibusValues())
            {
                return;
            }

            if (!Logout())
            {
                return;
            }

            // The handle is updated only after every write and the logout succeed.
            UpdateParameters();
            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }

        private bool SetProfibusValues()
        {
            // Only the first transport word of the Profibus address is sent, as a single register.
            ushort[] dataProfibus = {Device.ParameterSetProperties.Get<IDeviceProperty>("SlotProfiBus_Address").TransportValue[0]};
            if (!SendToDevice(new Address(Device.ParameterSetProperties.Get<IAddress>("SlotProfiBus_Address").RegisterAddress, 1), new ActionCommand(dataProfibus)))
            {
                Master.ResumeCommunication();
                ((ISentron3WL10CommunicationMaster)Master).Abort(COMMAND);
                return false;
            }

            return true;
        }

        private void UpdateParameters()
        {
            // Communication is closed before the handle's host address or RS485 settings change,
            // then prepared and established again with the new values.
            CloseCommunication();
            if (IsModbusTCP)
            {
                // Connection properties carry a "__" prefix on the parameter name; First throws if
                // the entry is missing.
                Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(ConnectionProperties().First(x => x.Name == "__SlotModbus_IPAddress").Value.ToString());
            }

            // The RS485 settings are copied to the handle only when the device interface is not
            // Com.
            if (IsModbusRTU && Device.Handle.Communication.DeviceInterface != DeviceInterfaceEnum.Com)
            {
                Device.Handle.Communication.ModbusAddress = int.Parse(ConnectionProperties().First(x => x.Name == "__SlotRS485_SlaveAddress").Value.ToString());
                // The property value is cast straight to the enum, so it must already hold a value
                // of that type rather than text.
                Device.Handle.Communication.Rs485.BaudRate = (BaudRate)ConnectionProperties().First(x => x.Name.Equals("__SlotRS485_BaudRate")).Value;
                Device.Handle.Communication.Rs485.Format = (Format)ConnectionProperties().First(x => x.Name.Equals("__SlotRS485_BitSetting")).Value;
            }

            PrepareCommunication();
            EstablishCommunication();
        }

        private bool SetModbusRTUValues()
        {
            // Slave address, baud rate and bit setting take one word each and are written as three
            // registers starting at the slave-address register, so those registers must be
            // consecutive.
            ushort[] dataRtu = new ushort[3];
            var position = 0;
            foreach (var name in new[]
            {
                "SlotRS485_SlaveAddress",
                "SlotRS485_BaudRate",
                "SlotRS485_BitSetting"
            })
            {
                ushort[] tempDataRTU = Device.ParameterSetProperties.Get<IDeviceProperty>(name).TransportValue;
                dataRtu[position] = tempDataRTU[0];
                ++position;
            }

            if (!SendToDevice(new Address(Device.ParameterSetProperties.Get<IAddress>("SlotRS485_SlaveAddress").RegisterAddress, 3), new ActionCommand(dataRtu)))
            {
                Master.ResumeCommunication();
                ((ISentron3WL10CommunicationMaster)Master).Abort(COMMAND);
                return false;
            }

            return true;
        }

        private bool SetIPValues()
        {
            // Each of the three properties contributes two words: IP address at 0–1, subnet mask
            // at 2–3, gateway at 4–5.
            ushort[] dataModbusTcp = new ushort[6];
            var position = 0;
            foreach (var name in new[] { "SlotModbus_IPAddress", "SlotModbus_SubnetMask", "SlotModbus_Gateway" })
            {
                ushort[] tempDataIP = Device.ParameterSetProperties.Get<IDeviceProperty>(name).TransportValue;
                dataModbusTcp[position] = tempDataIP[0];
                dataModbusTcp[position + 1] = tempDataIP[1];
                position += 2;
            }

            if (!SendToDevice(new Address(Device.ParameterSetProperties.Get<IAddress>("SlotModbus_IPAddress").RegisterAddress), new ActionCommand(dataModbusTcp)))
            {
                Master.ResumeCommunication();
                ((ISentron3WL10CommunicationMaster)Master).Abort(COMMAND);
                return false;
            }

            return true;
        }

        private bool SetIPSettingsValues()
        {
            // This is a read-modify-write: the current flags are read from the device first, so
            // only the static-IP element takes the user's choice.
            var comModbusTcpFlags = Device.ParameterSetProperties.Get<ICompound>("ETU_COM_MODBUS_TCP_FLAGS");

            if (!ReceiveFromDevice(comModbusTcpFlags, out ushort[] tempModbusFlags))
            {
                Master.ResumeCommunication();
                ((ISentron3WL10CommunicationMaster)Master).Abort(COMMAND);
                return false;
            }

            comModbusTcpFlags.TransportValue = tempModbusFlags;

            foreach (var propertyName in new[]
            {
                "ETU_COM_MODBUS_TCP_FLAGS/ETU_COM_MODBUS_TCP_FLAGS_BITFIELD_ETU_COM_MODBUS_TCP_FLAGS_USE_STATIC_IP"
            })
            {
                // Only the string "1" enables static IP (1); any other value, including a
                // non-string 1, gives 0.
                var staticIp = "1".Equals(ConnectionProperties().First(x => x.Name == "__" + propertyName).Value)  ? 1 : 0;

                Device.ParameterSetProperties.Get<ICompoundElement>(propertyName).SetValue(staticIp);
            }

            // The whole compound, as read from the device and then changed through its element, is
            // written back.
            if (!SendToDevice(comModbusTcpFlags, new ActionCommand(comModbusTcpFlags.TransportValue)))
            {
                Master.ResumeCommunication();
                ((ISentron3WL10CommunicationMaster)Master).Abort(COMMAND);
                return false;
            }

            return true;
        }
    }
}
