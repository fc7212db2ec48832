using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.Driver.Util.DeviceActions
{
    /// <summary>
    /// contains all informations and methods to call a device action; a menu action runs its sub-actions in turn
    /// </summary>
    public class DeviceAction : IDeviceAction, Siemens.Automation.PMC.Base.Interfaces.IDeviceAction
    {
        private readonly string name;
        private readonly string localizedName;
        private readonly string menuName;
        private readonly DeviceActionTypeEnum type;
        protected readonly TimeSpan timeout;
        private int menuPosition;
        private DeviceActionStateEnum state;
        protected volatile bool aborted;
        private bool communicationEstablished;
        protected readonly IDictionary<string, DeviceActionParameter> parameters = new Dictionary<string, DeviceActionParameter>();
        private readonly IDictionary<string, IDeviceAction> subActions = new Dictionary<string, IDeviceAction>();

        public DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : this(name, localizedName, menuName, type, new TimeSpan(0, 0, 30))
        {
        }

        public DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
        {
            this.name = name;
            this.localizedName = localizedName;
            this.menuName = menuName;
            this.type = type;
            this.timeout = timeout;
            parameters.Add(DeviceActionParamNames.PasswordRequired, new DeviceActionParameter(DeviceActionParamNames.PasswordRequired, false));
            parameters.Add(DeviceActionParamNames.PasswordHelp, new DeviceActionParameter(DeviceActionParamNames.PasswordHelp, null));
            parameters.Add(DeviceActionParamNames.Password, new DeviceActionParameter(DeviceActionParamNames.Password, null));
            parameters.Add(DeviceActionParamNames.FeedbackInfoFail, new DeviceActionParameter(DeviceActionParamNames.FeedbackInfoFail, null));
        }

        public string Name { get { return name; } }
        public string LocalizedName { get { return localizedName; } }
        public string MenuName { get { return menuName; } }
        public int MenuPosition { get { return menuPosition; } set { menuPosition = value; } }
        public IDictionary<string, DeviceActionParameter> Parameters { get { return parameters; } }
        public IDictionary<string, IDeviceAction> SubActions { get { return subActions; } }
        public DeviceActionTypeEnum Type { get { return type; } }
        public DeviceActionStateEnum State { get { return state; } set { state = value; } }
        public TimeSpan Timeout { get { return timeout; } }
        public virtual TimeSpan AbortTimeout { get { return timeout; } }

        public bool Aborted { get { return aborted; } }

        /// <summary>
        /// The project device the action runs on; Prepare takes its parameter set and interfaces.
        /// </summary>
        public Device Device { get; set; }

        public ParameterSet ParameterSet { get; set; }

        public CommunicationType CommunicationType { get; set; }

        public EthernetInterface EthernetInterface { get; set; }

        public RS485Interface RS485Interface { get; set; }

        public IModbusTransport Transport { get; set; }

        public IModbusMaster Master { get; set; }

        /// <summary>
        /// The state of the last call to the device; the user is told by it why an action failed.
        /// </summary>
        public CallStateEnum CommunicationState { get; set; }

        public bool PasswordProtected { get; set; }

        /// <summary>
        /// The online device of a 013-generation driver: when set, it prepares and executes the action.
        /// </summary>
        public OnlineDevice OnlineDevice { get; set; }

        /// <summary>
        /// Takes the parameter set and interfaces of the device, sets up the master, checks the
        /// device and asks it whether it is protected by a password; the state of the failing call
        /// stays in CommunicationState.
        /// </summary>
        public virtual bool Prepare()
        {
            if (OnlineDevice != null)
                return OnlineDevice.Prepare(this);
            aborted = false;
            communicationEstablished = false;
            if (Device != null)
            {
                IDeviceConfig config = Device.DeviceConfig;
                ParameterSet = config.ParameterProvider.ParameterSet;
                CommunicationType = config.GetCommunicationType();
                EthernetInterface = config.GetEthernetInterface();
                RS485Interface = config.GetRS485Interface();
            }
            return EstablishCommunication() && DeviceValidation() && CheckPasswordRequirement();
        }

        /// <summary>
        /// Checked in Execute, once the caller has given the password: a protected device takes it
        /// when the action needs one.
        /// </summary>
        public bool CommunicationEstablished
        {
            get
            {
                if (!communicationEstablished)
                {
                    communicationEstablished = Master != null
                        && (!PasswordProtected || !(bool)parameters[DeviceActionParamNames.PasswordRequired].Value
                            || PasswordValidation(parameters[DeviceActionParamNames.Password].Value as string));
                }
                return communicationEstablished;
            }
        }

        /// <summary>
        /// A Modbus TCP master on the Ethernet interface, else one on the RS485 interface: over its
        /// COM port or, without one, over its serial gateway.
        /// </summary>
        public virtual bool EstablishCommunication()
        {
            switch (CommunicationType)
            {
                case CommunicationType.Tcp:
                    Transport = ModbusFactory.CreateModbusTcpTransport(EthernetInterface.IPAddress, EthernetInterface.Port);
                    Master = new ModbusTcpMaster(1, Transport);
                    return true;
                case CommunicationType.Serial:
                    if (RS485Interface.ComPort == null)
                    {
                        Transport = ModbusFactory.CreateModbusTcpTransport(RS485Interface.IPAddressSerialGateway, RS485Interface.PortSerialGateway);
                        Master = new ModbusTcpMaster((byte)RS485Interface.Address, Transport);
                    }
                    else
                    {
                        Protocols.Modbus.Serial.ModbusSerialTransport serial = ModbusFactory.CreateModbusRtuTransport(RS485Interface.ComPort, RS485Interface.BaudRate, RS485Interface.Parity, RS485Interface.DataBits, RS485Interface.StopBits);
                        Transport = serial;
                        Master = ModbusFactory.CreateSerialMaster((byte)RS485Interface.Address, serial);
                    }
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks that the device is the one configured; the base takes any.
        /// </summary>
        public virtual bool DeviceValidation()
        {
            return true;
        }

        /// <summary>
        /// Asks the device whether it is protected by a password; the base knows of none.
        /// </summary>
        public virtual bool CheckPasswordRequirement()
        {
            PasswordProtected = false;
            return true;
        }

        public virtual bool PasswordValidation(string enteredPassword)
        {
            return true;
        }

        public virtual bool SendToDevice(ushort address, ushort value)
        {
            CommunicationState = Master.WriteSingleRegister(address, value).CallState;
            return CommunicationState == CallStateEnum.Finished;
        }

        public virtual bool SendToDevice(ushort address, ushort[] data)
        {
            CommunicationState = Master.WriteMultipleRegisters(address, data).CallState;
            return CommunicationState == CallStateEnum.Finished;
        }

        /// <summary>
        /// runs the sub-actions in turn until one fails or the action is cancelled
        /// </summary>
        public virtual bool Execute()
        {
            if (OnlineDevice != null)
                return OnlineDevice.Execute(this);
            foreach (IDeviceAction sub in subActions.Values)
            {
                if (aborted)
                    return false;
                if (!sub.Prepare() || !sub.Execute())
                    return false;
            }
            return true;
        }

        public virtual void Cancel()
        {
            aborted = true;
            foreach (IDeviceAction sub in subActions.Values)
                sub.Cancel();
        }
    }
}
