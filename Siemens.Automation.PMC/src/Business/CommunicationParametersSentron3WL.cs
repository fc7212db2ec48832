/*
 * Serves breaker types whose COM parameter is mapped to Slot1 and is written directly by
 * ConfigureModule together with DeviceInterface. The front interface is fixed at address 3, 9600
 * baud and 8E1. Ethernet setup copies a TCP port only when COM holds the value ConfigureModule
 * writes for PROFINET.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

// Communication parameters for Sentron3 WL, WT and WH projects

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersSentron3WL : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            //DatSheet,DISC
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("TpfDeviceReference", "TpfDeviceReference"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision", "EnvHardSoftTripUnit"),
            new PropertyMapping("Slot1", "COM"),   // PmConfiguration, PacParameters , ModuleSlotA
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("OrderNumber", "EnvCatalogBreaker"), // Breaker model tab PacParameters/PmConfiguration , PGW Identifiers dialog box
            new PropertyMapping("SerialNumber", "EnvIdentCircuitBreaker"),     // PmConfiguration, PacParameters,
            new PropertyMapping("PlantIdentifier", "EnvEquipID")   // PmConfiguration,PacParameters - communication box
        };

        internal override int FrontInterfaceSerialAddress
        {
            get
            {
                return 3;
            }
        }

        internal override BaudRate FrontIntefaceBaudRate => BaudRate.BaudRate9600;  // Front port has 9600 baud rate

        internal override Format FrontIntefaceFormat => Format.Format8E1;

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        protected override void ConfigureModule(int module, bool isForce)
        {
            if (!Handle.IsNotNull())
            {
                return;
            }

            // Each supported module writes its own COM value and DeviceInterface: RS-485 gives 1
            // and the RS-485 slot value, Ethernet gives 0 and 3, and PROFINET gives 3 and 0. The
            // handle is marked not adjusted whenever COM exists, even for a module outside the
            // switch, which leaves COM and DeviceInterface unchanged.
            IProperty comProperty = Handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM");
            if (comProperty != null)
            {
                switch (module)
                {
                    case (int)ModuleSlotType.SlotRS485:
                        comProperty.SetValueRaw(1);
                        DeviceInterface = (int)ModuleSlotType.SlotRS485;
                        break;
                    case (int)ModuleSlotType.SlotEthernet:
                        comProperty.SetValueRaw(0);
                        DeviceInterface = 3;
                        break;
                    case (int)ModuleSlotType.SlotProfinet:
                        comProperty.SetValueRaw(3);
                        DeviceInterface = 0;
                        break;
                }
                Handle.IsAdjusted = false;       // dirty, needs updating
            }
        }

        // Never use this for WH/WT devices since they do not have an integrated Ethernet port
        protected override void SetDeviceModbusAddressAndPortForEthernet()
        {
            if (!Handle.IsNotNull())
            {
                return;
            }

            // COM 3 is the value ConfigureModule writes for PROFINET. The port is copied into
            // Tcp.Port only then, and only when the handle's Communication has a Tcp object.
            if (Handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").Value.ToInt() == 3 && Handle.Communication.Tcp != null)
            {
                Tcp.Port = Handle.Communication.Tcp.Port;
            }
        }
    }
}
