/*
 * Supports communication through a Com32 endpoint reached over a named pipe. AddressCom32 is a
 * data-contract copy of an address; it is built from IAddress or IAddressWithTransportValue and
 * turned back into an AddressWithTransportValue on the receiving side. Com32 decides whether the
 * COM server can be created in this process, chooses which client master to create, and builds the
 * pipe URI from the assembly's informational version and a process id.
 */
using System;
using System.Runtime.Serialization;

using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Com32
{
    using System.Reflection;

    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;

    /// <summary>
    /// Only members marked DataMember are serialized, so any new field needs the attribute to be
    /// included in the contract.
    /// </summary>
    [DataContract]
    public class AddressCom32
    {
        [DataMember]
        public Int32 ModbusAddress { get; set; }

        [DataMember]
        public UInt16 RegisterAddress { get; set; }
        
        [DataMember]
        public UInt16 Count { get; set; }
        
        [DataMember]
        public UInt16 DataSet { get; set; }
        
        [DataMember]
        public UInt16 Offset { get; set; }
        
        [DataMember]
        public UInt16 PreSelectorAddress { get; set; }

        [DataMember]
        public UInt16 PreSelectorId { get; set; }

        [DataMember]
        public Int32 SourceId { get; set; }

        /// <summary>
        /// Stays null when the object is built from a plain IAddress, because only the second
        /// constructor copies it.
        /// </summary>
        [DataMember]
        public UInt16[] TransportValue { get; set; }

        internal AddressCom32(IAddress address)
        {
            this.RegisterAddress = address.RegisterAddress;
            this.Count = address.Count;
            this.DataSet = address.DataSet;
            this.Offset = address.Offset;
            this.ModbusAddress = address.ModbusAddress;
            this.PreSelectorAddress = address.PreSelectorAddress;
            this.PreSelectorId = address.PreSelectorId;
            this.SourceId = address.SourceId;
        }

        internal AddressCom32(IAddressWithTransportValue address)
        {
            this.RegisterAddress = address.RegisterAddress;
            this.Count = address.Count;
            this.DataSet = address.DataSet;
            this.Offset = address.Offset;
            this.ModbusAddress = address.ModbusAddress;
            this.PreSelectorAddress = address.PreSelectorAddress;
            this.PreSelectorId = address.PreSelectorId;
            this.SourceId = address.SourceId;
            this.TransportValue = address.TransportValue;
        }

        internal IAddressWithTransportValue ToAddressWithTransportValue()
        {
            // RegisterAddress, Count and the pre-selector and source ids go through the
            // constructor; the remaining members, including a possibly null TransportValue, are
            // set afterwards.
            return new AddressWithTransportValue(RegisterAddress, Count, PreSelectorAddress, PreSelectorId, SourceId)
            {
                ModbusAddress = ModbusAddress, 
                DataSet = DataSet, 
                Offset = Offset, 
                TransportValue = TransportValue
            };
        }
    }

    public static class Com32
    {
        public static bool IsCom32Required(string commServerProgId)
        {
            // if: 32bit process > Com32 not required
            // else
            //   check COM creation: if possible > Com32 not required
            //   else: Com32 required

            if (Environment.Is64BitProcess)
            {
                // Returns null when the ProgID is not registered; the method then falls through
                // and reports false.
                Type type = Type.GetTypeFromProgID(commServerProgId);
                if (type != null)
                {
                    try
                    {
                        // The instance only serves as a probe: an exception here means the COM
                        // server cannot be activated in this 64-bit process.
                        Activator.CreateInstance(type);
                    }
                    catch(Exception)
                    {
                        return true;
                    }
                }
            }
            // Reached for 32-bit processes, unregistered ProgIDs and successful activation.
            return false;
        }

        public static ICommunicationMaster CreatePcfgClient(Type type, string deviceReference, string commServerProgId, int timeout, int slaveAddress = -1)
        {
            // Types implementing IPAC4200CustomMaster get the subclass that adds the waveform,
            // event memory, load profile and daily counter calls, and all other types get the base
            // client. Only the type's full name is passed on.
            if (typeof(IPAC4200CustomMaster).IsAssignableFrom(type)) {
                return new CommunicationMasterPAC4200Step7PcfgClient(type.FullName, deviceReference, commServerProgId, timeout, slaveAddress);
            }
            return new CommunicationMasterStep7PcfgClient(type.FullName, deviceReference, commServerProgId, timeout, slaveAddress);
        }

        public static Uri GetUri(int pcfgProcessId)
        {
            return new Uri("net.pipe://localhost/" + GetDefaultAddress(pcfgProcessId));
        }

        private static string GetDefaultAddress(int pcfgProcessId)
        {
            // Requires the executing assembly to carry AssemblyInformationalVersionAttribute;
            // without it the lookup yields null and the next line throws NullReferenceException.
            AssemblyInformationalVersionAttribute informalVersionAttribute =
                (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyInformationalVersionAttribute));

            return "powerconfig/" + informalVersionAttribute.InformationalVersion + "/Com32/" + pcfgProcessId;
        }
    }
}
