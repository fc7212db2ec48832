namespace Siemens.Automation.PMC.Protocols.Dcp {
    // PROFINET frame ID of a DCP frame; the resolver sends the multicast request 0xFEFE.
    public enum FrameID : ushort {
        ResetFactorySetting = 0xFEFE
    }

    public enum ServiceID : byte {
        ServiceIDIdentify = 0x05
    }

    public enum ServiceType : byte {
        ServiceTypeRequest = 0x00
    }
}
