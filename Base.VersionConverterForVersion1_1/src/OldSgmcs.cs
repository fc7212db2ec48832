/*
 * Declares two plain data holders for module parameters, one for a Profibus module and one for an
 * RS485 module, with public fields and no behavior.
 */
using System;
using Siemens.Automation.PMC.Driver.PAC3200;

namespace Base.VersionConverterForOldVersion
{
    /// <summary>
    /// Runtime serialization stores every field by name and type, so renaming or retyping one
    /// changes the serialized form.
    /// </summary>
    [Serializable]
    public class ProfibusModuleParameters
    {
        public string Name;
        public string Im0ManufacturerId;
        public string Im0OrderId;
        public string Im0SerialNumber;
        /// <summary>
        /// Unlike the other Im0 values, hardware revision is numeric, not text.
        /// </summary>
        public uint Im0HardwareRevision;
        public string Im0SoftwareRevision;
        public string Im0RevisionCounter;
        public string Im0ProfileId;
        public string Im0ProfileSpecificType;
        public string Im0ImVersion;
        public string Im0ImSupported;
        public string Im1AKZ;
        public string Im1OKZ;
        public string Im2InstallationDate;
        public string Im3Descriptor;
        public string Im4Signature;
        public uint ProfibusAddress;
    }

    /// <summary>
    /// Shares the Im1 to Im4 fields with the Profibus class but has no Im0 fields.
    /// </summary>
    [Serializable]
    public class RS485ModuleParameters
    {
        public string Name;
        public UInt32 Protocol;
        public UInt32 Address;
        public UInt32 BaudRate;
        public UInt32 DatabitsParityStopbits;
        public UInt32 ResponseTime;
        public string Im1AKZ;
        public string Im1OKZ;
        public string Im2InstallationDate;
        public string Im3Descriptor;
        public string Im4Signature;
    }
}
