namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration
{
    /// <summary>
    /// Boot configuration of a PAC4200 as the IP-less messages carry it: the discovery reply fills
    /// the addresses, order ID and Akz, the query reply all fields.
    /// </summary>
    public class PAC4200BootConfigInfo
    {
        public uint BootloaderStatus;
        public byte BootloaderErrorStatus;
        public byte Crc32Failure;
        public byte[] EthernetAddress;
        public byte[] IpAddress;
        public byte[] Netmask;
        public byte[] Gateway;
        public byte[] TftpServer;
        public char[] UpdateFilename;
        public uint FlashStartAddress;
        public uint FlashLength;
        public char[] OrderID;
        public char[] Akz;
        public ushort WatchdogCounter;
        public byte WatchdogTaskID;
        public byte InvertedEthernetAddressLowByte;
        public byte[] BootconfigDataBlockVersion;
        public byte[] BootloaderVersion;
        public byte[] FirmwareVersion;
        public byte BootheaderVersion;
        public byte FirmheaderVersion;
    }
}
