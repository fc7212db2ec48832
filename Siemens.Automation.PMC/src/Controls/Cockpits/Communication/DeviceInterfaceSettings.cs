/*
 * Builds the property-grid model and the interface dropdown for a device's communication settings.
 * Derived constructors call AddProperty for each parameter name: it reads the parameter from the
 * handle's raw body, converts the value according to its format, and adds a grid property named
 * with the "__" prefix. Each such property's ValueChanged handler removes the prefix again and
 * writes the edited value into the body's parameter. The AddDeviceInterface helpers fill a list of
 * display-text/key pairs. GetDeviceInterface turns the handle's communication state into one of
 * those keys, and SetDeviceInterface turns a key back into that state, assigning module slots as
 * it does. DhcpValueChangeEvaluationStrategy makes the IP fields read-only while DHCP is "1".
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using BaudRate = Siemens.Automation.PMC.Business.BaudRate;
using PropertyFormat = Siemens.Automation.PMC.Business.Properties.PropertyFormat;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettings : InterfaceSettings
    {
        /// <summary>
        /// Prefix put in front of every parameter name to form its grid property name, so
        /// "IPAddress" becomes "__IPAddress"; the change handler strips it and the DHCP strategy
        /// prepends it, so all three must use this same field.
        /// </summary>
        protected static readonly string propertyNamingPrepand = "__";

        public InterfaceKind InterfaceKind { get; protected set; }
        /// <summary>
        /// Subclasses set this; in the serial subclass that follows, it becomes true when the PC
        /// connects over Ethernet.
        /// </summary>
        public bool IsGatewayRequired { get; protected set; }

        /// <summary>
        /// The mask covers the range 1 to ModbusAddressMaxValue, so an override of that value also
        /// changes the mask; with the default the range is 1 to 247.
        /// </summary>
        internal string ModbusAddressEditMask => EditMaskPatterns.CreateFrom(1, ModbusAddressMaxValue);

        /// <summary>
        /// Defines the maximum Modbus address value for the current device
        /// </summary>
        internal virtual int ModbusAddressMaxValue => 247;

        /// <summary>
        /// The single grid model that GetProperties returns; each AddProperty call appends to it,
        /// so the order of the calls sets the order of the entries.
        /// </summary>
        protected readonly PropertyGridProperties m_Properties = new PropertyGridProperties("Properties");
        /// <summary>
        /// Pairs of display text and key for the interface dropdown, in the order they are added
        /// and with no check for duplicates; the capacity of 2 is only a starting size.
        /// </summary>
        private readonly List<Tuple<string, string>> m_DeviceInterfaceItems = new List<Tuple<string, string>>(2);

        /// <summary>
        /// Chooses which ancestor texts of a parameter AddProperty uses as its grid category.
        /// </summary>
        public enum PropertyCategoryEnum
        {
            UseParent,
            UseGrandparent,
            UseBoth
        }


        /// <summary>
        /// Fills nothing itself; derived constructors add the properties and the dropdown items.
        /// </summary>
        internal DeviceInterfaceSettings(IProjectItemHandle handle)
            : base(handle)
        {
        }

        /// <summary>
        /// Sets the kind to Ethernet, adds the address fields in grid order with Port only on
        /// request, and offers RJ45 as the only dropdown entry.
        /// </summary>
        protected void SetDefaultEthernetInterface(bool port = false)
        {
            InterfaceKind = InterfaceKind.Ethernet;

            AddProperty("IPAddress");
            if (port)
            {
                AddProperty("Port");
            }
            AddProperty("SubnetMask");
            AddProperty("Gateway");
            AddProperty("Protocol");
            // The MAC address is shown but cannot be edited.
            AddProperty("MACAddress", true);

            AddDeviceInterfaceEthernet();
        }
        #region Device interface type (dropdown) handling
        /// <summary>
        /// Each key passed to AddDeviceInterface must be one that SetDeviceInterface handles, or
        /// selecting it throws ArgumentOutOfRangeException.
        /// </summary>
        protected void AddDeviceInterfaceUSB()
        {
            // The "USB" key is stored as the Fsb interface by SetDeviceInterface, so
            // GetDeviceInterface later reports this selection as "FSB".
            AddDeviceInterface(Resource.CommunicationInterface_USB, "USB");
        }

        protected void AddDeviceInterfaceRS232()
        {
            AddDeviceInterface("RS232", "RS232");
        }

        protected void AddDeviceInterfaceRS485()
        {
            AddDeviceInterface(Resource.CommunicationInterface_RS485, "RS485");
        }

        protected void AddDeviceInterfaceProfibusSlot1()
        {
            AddDeviceInterface(Resource.ModuleInterface_Profibus_Slot1, "ProfibusSlot1");
        }

        protected void AddDeviceInterfaceRS485Slot1()
        {
            AddDeviceInterface(Resource.ModuleInterface_RS485_Slot1, "RS485Slot1");
        }

        protected void AddDeviceInterfaceProfinetSlot1()
        {
            AddDeviceInterface(Resource.ModuleInterface_Profinet_Slot1, "ProfinetSlot1");
        }

        protected void AddDeviceInterfaceEthernet()
        {
            AddDeviceInterface(Resource.CommunicationInterface_Ethernet, "RJ45");
        }

        protected void AddDeviceInterfaceProfibusSlot2()
        {
            AddDeviceInterface(Resource.ModuleInterface_Profibus_Slot2, "ProfibusSlot2");
        }

        protected void AddDeviceInterfaceRS485Slot2()
        {
            AddDeviceInterface(Resource.ModuleInterface_RS485_Slot2, "RS485Slot2");
        }

        protected void AddDeviceInterfaceProfinetSlot2()
        {
            AddDeviceInterface(Resource.ModuleInterface_Profinet_Slot2, "ProfinetSlot2");
        }

        /// <summary>
        /// Shares the "RS485Slot2" key, so choosing this entry puts an RS485 module into slot 2.
        /// </summary>
        protected void AddDeviceInterfaceRS485Front(string text)
        {
            AddDeviceInterface(text, "RS485Slot2");
        }

        protected void AddDeviceInterfaceFSB()
        {
            AddDeviceInterface("Front Side Bus", "FSB");
        }

        protected void AddDeviceInterfaceCOM060()
        {
            AddDeviceInterface("COM060", "COM060");
        }

        /// <summary>
        /// Uses the plain "RS485" key, so choosing it sets the serial interface without touching
        /// any slot.
        /// </summary>
        protected void AddDeviceInterfaceCOM1121()
        {
            AddDeviceInterface(Resource.CommunicationInterface_COM1121, "RS485");
        }

        /// <summary>
        /// Uses the plain "Profibus" key, so no slot is assigned.
        /// </summary>
        protected void AddDeviceInterfaceCOM1020()
        {
            AddDeviceInterface(Resource.CommunicationInterfaceCOM1020, "Profibus");
        }

        protected void AddDeviceInterfaceCOM16()
        {
            AddDeviceInterface(Resource.CommunicationInterfaceCOM16, "RS485");
        }

        protected void AddDeviceInterfaceCOM15()
        {
            AddDeviceInterface(Resource.CommunicationInterfaceCOM15, "Profibus");
        }

        #endregion

        /// <summary>
        /// Parameters filtered out by firmware get no grid entry and no change handler; the others
        /// get a value converted by format, a category built from their ancestors, and a handler
        /// that writes edits back.
        /// </summary>
        protected virtual void AddProperty(string propertyName, bool isReadOnly = false, bool addAsValue = false, PropertyCategoryEnum category = PropertyCategoryEnum.UseParent)
        {
            var parameter = Handle.GetRawBody().ParameterSetProperties.Get<IProperty>(propertyName);
            if (parameter.FilteredBySupportedFirmware())
            {
                return;
            }

            object value;
            switch (parameter.Format)
            {
                case PropertyFormat.BaudRate:
                    value = parameter.Value.ToBaudRate();
                    break;
                case PropertyFormat.BitSettings:
                    value = parameter.Value.ToBitSettings();
                    break;
                case PropertyFormat.SerialProtocol:
                    value = parameter.Value.ToSerialProtocol();
                    break;
                case PropertyFormat.Unsigned:
                    // An unsigned parameter shows its numeric display string when it has no
                    // dropdown list name or when addAsValue is set; otherwise it shows the
                    // parameter's own ToString text.
                    if (string.IsNullOrEmpty(parameter.DropDownListName) | addAsValue)
                    {
                        value = parameter.Value.ToDisplayString();
                    } else
                    {
                        value = parameter.ToString();
                    }
                    break;
                default:
                    value = parameter.Value.ToDisplayString();
                    break;
            }
            var parameterCategory = string.Empty;
            switch (category)
            {
                case PropertyCategoryEnum.UseGrandparent:
                    // UseGrandparent and UseBoth need the parameter to have a grandparent.
                    parameterCategory = parameter.Parent.Parent.Text;
                    break;
                case PropertyCategoryEnum.UseBoth:
                    // For example, grandparent text "A" and parent text "B" give the category "A
                    // B".
                    parameterCategory = $"{parameter.Parent.Parent.Text} {parameter.Parent.Text}";
                    break;
                default:
                    parameterCategory = parameter.Parent.Text;
                    break;
            }
            // The parameter's min and max become the property's limits; for one device type the
            // "ModbusAddress" entry is labelled with the breaker-address resource text instead of
            // the parameter text.
            var property = new PropertyGridProperty(propertyNamingPrepand + propertyName, value, parameterCategory, -1, parameter.CompareId, parameter.MinValue, parameter.MaxValue)
                .SetLocalizedName(Handle.TypeId == TypeId.Sentron3VA && propertyName == "ModbusAddress" ? Resource.BreakerAddress : parameter.Text)
                .SetReadOnly(isReadOnly, true);
            m_Properties.Add(property);
            // The back reference is what the DHCP strategy passes to SetValue when it restores old
            // values.
            property.PropertyGridProperties = m_Properties;
            property.ValueChanged += PropertyGridPropertyOnValueChanged;
        }

        /// <summary>
        /// Slot 1 is checked before slot 2, so if both slots hold a matching module the result is
        /// the slot 1 key. A Profinet interface with no Profinet module gives "", the same as an
        /// unknown interface. The case labels mix constants from several types, so their int values
        /// must all differ.
        /// </summary>
        internal string GetDeviceInterface()
        {
            switch (Handle.Communication.DeviceInterface)
            {
                case DeviceInterfaceProtocol.Ethernet:
                    return "RJ45";

                case (int)InterfaceKind.SerialUndefined:
                    if (Handle.Communication.Slot1 == ModuleType.Rs485)
                    {
                        return "RS485Slot1";
                    }
                    if (Handle.Communication.Slot2 == ModuleType.Rs485)
                    {
                        return "RS485Slot2";
                    }
                    return "RS485";

                case DeviceInterfaceEnum.ETHERNET_PROFINET:
                    if (Handle.Communication.Slot1 == ModuleType.Profinet)
                    {
                        return "ProfinetSlot1";
                    }
                    if (Handle.Communication.Slot2 == ModuleType.Profinet)
                    {
                        return "ProfinetSlot2";
                    }
                    return "";

                case (int)InterfaceKind.Profibus:
                    if (Handle.Communication.Slot1 == ModuleType.Profibus)
                    {
                        return "ProfibusSlot1";
                    }
                    if (Handle.Communication.Slot2 == ModuleType.Profibus)
                    {
                        return "ProfibusSlot2";
                    }
                    return "Profibus";

                case (int)InterfaceKind.Fsb:
                    return "FSB";

                case (int)InterfaceKind.Com060:
                    return "COM060";

                case DeviceInterfaceProtocol.RS232:
                    return "RS232";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so later additions show up for callers.
        /// </summary>
        internal IEnumerable<Tuple<string, string>> GetDeviceInterfaceItems()
        {
            return m_DeviceInterfaceItems;
        }

        internal override object GetProperties()
        {
            return m_Properties;
        }

        /// <summary>
        /// Inverse of GetDeviceInterface. Slot keys clear the other slot first, then set the module
        /// and the interface, all inside a SuspendParameterDependencies scope that is disposed when
        /// the case ends. Unknown keys throw.
        /// </summary>
        internal void SetDeviceInterface(string value)
        {
            switch (value)
            {
                case "RJ45":
                    Handle.Communication.DeviceInterface = DeviceInterfaceProtocol.Ethernet;
                    break;
                case "RS485":
                    Handle.Communication.DeviceInterface = (int)InterfaceKind.SerialUndefined;
                    break;
                case "RS485Slot1":
                    using (var suspend = new SuspendParameterDependencies(Handle))
                    {
                        // For the two type ids in this condition, the other slot keeps its module
                        // when RS485 goes into this slot.
                        if (Handle.TypeId != TypeId.Sentron3WL10 && Handle.TypeId != TypeId.Sentron3VA27)
                        {
                            ResetSlot2();
                        }

                        Handle.Communication.Slot1 = ModuleType.Rs485;
                        Handle.Communication.DeviceInterface = (int)InterfaceKind.SerialUndefined;
                    }
                    break;
                case "RS485Slot2":
                    using (var suspend = new SuspendParameterDependencies(Handle))
                    {
                        if (Handle.TypeId != TypeId.Sentron3WL10 && Handle.TypeId != TypeId.Sentron3VA27)
                        {
                            ResetSlot1();
                        }

                        Handle.Communication.Slot2 = ModuleType.Rs485;
                        Handle.Communication.DeviceInterface = (int)InterfaceKind.SerialUndefined;
                    }
                    break;
                case "ProfinetSlot1":

                    using (var suspend = new SuspendParameterDependencies(Handle))
                    {
                        //Slot2 gets cleared

                        ResetSlot2();
                        Handle.Communication.Slot1 = ModuleType.Profinet;
                        Handle.Communication.DeviceInterface = DeviceInterfaceEnum.ETHERNET_PROFINET;
                    }
                    break;
                case "ProfinetSlot2":
                    using (var suspend = new SuspendParameterDependencies(Handle))
                    {
                        //Slot1 gets cleared

                        ResetSlot1();
                        Handle.Communication.Slot2 = ModuleType.Profinet;
                        Handle.Communication.DeviceInterface = DeviceInterfaceEnum.ETHERNET_PROFINET;
                    }
                    break;
                case "Profibus":
                    Handle.Communication.DeviceInterface = (int)InterfaceKind.Profibus;
                    break;
                case "ProfibusSlot1":
                    using (var suspend = new SuspendParameterDependencies(Handle))
                    {
                        //Slot2 gets cleared

                        ResetSlot2();
                        Handle.Communication.Slot1 = ModuleType.Profibus;
                        Handle.Communication.DeviceInterface = (int)InterfaceKind.Profibus;
                    }
                    break;
                case "ProfibusSlot2":
                    using (var suspend = new SuspendParameterDependencies(Handle))
                    {
                        //Slot1 gets cleared

                        ResetSlot1();
                        Handle.Communication.Slot2 = ModuleType.Profibus;
                        Handle.Communication.DeviceInterface = (int)InterfaceKind.Profibus;
                    }
                    break;
                case "FSB":
                    Handle.Communication.DeviceInterface = (int)InterfaceKind.Fsb;
                    break;
                case "COM060":
                    Handle.Communication.DeviceInterface = (int)InterfaceKind.Com060;
                    break;
                case "RS232":
                    Handle.Communication.DeviceInterface = DeviceInterfaceProtocol.RS232;
                    break;
                // USB is stored as Fsb.
                case "USB":
                    Handle.Communication.DeviceInterface = (int)InterfaceKind.Fsb;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        private void AddDeviceInterface(string text, string name)
        {
            m_DeviceInterfaceItems.Add(Tuple.Create(text, name));
        }

        /// <summary>
        /// Looks up the parameter in GetBody, not in the raw body that AddProperty reads, and
        /// ignores the change if no parameter is found.
        /// </summary>
        private void PropertyGridPropertyOnValueChanged(object sender, PropertyGridProperty.ValueChangedEventArgs valueChangedEventArgs)
        {
            var properry = (PropertyGridProperty)sender;
            var parameter = Handle.GetBody().ParameterSetProperties.Get<IProperty>(properry.Name.Substring(propertyNamingPrepand.Length));
            if (parameter != null)
            {
                switch (parameter.Format)
                {
                    case PropertyFormat.Integer:
                    case PropertyFormat.Unsigned:
                    case PropertyFormat.TcpProtocol:
                    case PropertyFormat.Unsigned100:
                        // Parses the value's text, so "247" becomes 247; int.Parse throws on
                        // non-numeric text or text outside the int range.
                        parameter.SetValueRaw(int.Parse(valueChangedEventArgs.Value.ToString()));
                        break;
                    case PropertyFormat.SerialProtocol:
                        // These casts expect the grid value to already be the matching type.
                        parameter.SetValueRaw((SerialProtocolType)valueChangedEventArgs.Value);
                        break;
                    case PropertyFormat.BitSettings:
                        parameter.SetValueRaw((Format)valueChangedEventArgs.Value);
                        break;
                    case PropertyFormat.BaudRate:
                        parameter.SetValueRaw((BaudRate)valueChangedEventArgs.Value);
                        break;
                    default:
                        parameter.SetValueRaw(valueChangedEventArgs.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the plain TCP list; the Profinet-capable subclass overrides this.
        /// </summary>
        internal virtual IEnumerable<Tuple<string, EthernetProtocol>> GetAvailableTcpProtocols(bool forParameterSection = true)
        {
            return GetTcpProtocols(forParameterSection);
        }

        /// <summary>
        /// Call Initialize after the grid model is filled; if there is no "__DHCP" property,
        /// nothing is hooked up.
        /// </summary>
        protected class DhcpValueChangeEvaluationStrategy
        {
            private PropertyGridProperties m_Properties;

            public void Initialize(PropertyGridProperties properties)
            {
                m_Properties = properties;
                var dhcp = m_Properties.GetPropertyByName(propertyNamingPrepand + "DHCP");
                if (dhcp != null)
                {
                    dhcp.ValueChangedDependentAction += DhcpValueChangedDependency;
                    // Runs once right away so the read-only state matches the current DHCP value
                    // before any edit.
                    DhcpValueChangedDependency();
                }
            }

            /// <summary>
            /// DHCP 1 = Enabled --> IP, Subnet, Gateway, Protocol not readable
            /// DHCP 0 = Disabled --> IP, Subnet, Gateway, Protocol is readable
            /// </summary>
            private void DhcpValueChangedDependency()
            {
                if (m_Properties != null)
                {
                    var dhcpProperty = m_Properties.GetPropertyByName(propertyNamingPrepand + "DHCP");
                    var ipProperty = m_Properties.GetPropertyByName(propertyNamingPrepand + "IPAddress");
                    var subnetProperty = m_Properties.GetPropertyByName(propertyNamingPrepand + "SubnetMask");
                    var gatewayProperty = m_Properties.GetPropertyByName(propertyNamingPrepand + "Gateway");
                    var protocolProperty = m_Properties.GetPropertyByName(propertyNamingPrepand + "Protocol");
                    var readOnly = false;
                    // Only the exact text "1" locks the fields; any other value, or no DHCP
                    // property at all, makes them editable. When DHCP is found, all four
                    // properties must exist in the model.
                    if (dhcpProperty != null && dhcpProperty.Value.ToString() == "1")
                    {
                        readOnly = true;
                        // Before locking, each field is reset to its OldValue.
                        ipProperty.SetValue(ipProperty.PropertyGridProperties, ipProperty.OldValue);
                        subnetProperty.SetValue(subnetProperty.PropertyGridProperties, subnetProperty.OldValue);
                        gatewayProperty.SetValue(gatewayProperty.PropertyGridProperties, gatewayProperty.OldValue);
                        protocolProperty.SetValue(protocolProperty.PropertyGridProperties, protocolProperty.OldValue);
                    }
                    ipProperty.SetReadOnly(readOnly, true);
                    subnetProperty.SetReadOnly(readOnly, true);
                    gatewayProperty.SetReadOnly(readOnly, true);
                    protocolProperty.SetReadOnly(readOnly, true);
                }
            }
        }
    }

}
