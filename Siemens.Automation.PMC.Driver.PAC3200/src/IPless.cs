/*
 * Sends and receives the PAC3200 IP-less UDP telegrams over one shared static socket. It can
 * broadcast a discovery that collects every distinct device answering within a time window, query
 * one device's full boot block by Ethernet address, write a boot block back (ConfigBoot) and send
 * a Reset. Each outgoing telegram starts with a two-byte command followed by an Ethernet address,
 * and replies are told apart by their first byte (0x32, 0x36 or 0x43). SetIPAddress chains the
 * calls in the order they need: QueryDevice fetches the current block, ConfigBoot writes it back
 * with new addresses, and Reset follows only when the write was confirmed. All of them get the
 * socket from GetIPlessSocket, which builds a new one when DiscoverDevices has closed the old one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Allows to query all PAC3200 devices in the local subnet or a specific device and to set their IP address.
    /// </summary>
    public class IPless
    {
        /// <summary>
        /// Logger
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Deadline for the DiscoverDevices receive loop. DiscoverDevices sets it from the scan
        /// timeout, and CancelDiscovery moves it to the present, so both must be called on the same
        /// instance.
        /// </summary>
        private DateTime quitAfter;

        /// <summary>
        /// Shared by every IPless instance and by all the static methods. It is created lazily and
        /// replaced by GetIPlessSocket once it can no longer be used.
        /// </summary>
        private static Socket ipLessSocket = null;
             /// <summary>
             /// Guards the check-and-create of ipLessSocket so that only one thread at a time
             /// probes, builds and binds the socket.
             /// </summary>
             private static readonly object socketLock = new object();

        /// <summary>
        /// Where the IP-less messages go: the "IPlessAddress" setting, else the broadcast address.
        /// </summary>
        private static readonly IPAddress ipLessAddress = System.Configuration.ConfigurationManager.AppSettings["IPlessAddress"] != null
            ? IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["IPlessAddress"]) : IPAddress.Broadcast;


        /// <summary>
        /// Ethernet Broadcast Address
        /// </summary>
        private static readonly byte[] ethernetBroadcast =
        { 
            0xff, 0xff, 0xff, 0xff, 0xff, 0xff
        };

        /// <summary>
        /// Message for DiscoverDevices
        /// </summary>
        private static readonly byte[] discoverMsg =
        { 
            0x31, 0x01
        };

        /// <summary>
        /// Message for QueryDevices
        /// </summary>
        private static readonly byte[] queryMsg =
        { 
            0x35, 0x01
        };
        /// <summary>
        /// IP configuration / reset communiaction
        /// </summary>
        private static readonly byte[] resetFirmwareMsg =
        { 
            0x42, 0x01
        };
        /// <summary>
        /// A5A5A5A5H
        /// </summary>
        private static readonly byte[] resetFirmwareStatus =
        { 
            0xA5, 0xA5, 0xA5, 0xA5
        };

        /// <summary>
        /// reset / reboot device
        /// </summary>
        private static readonly byte[] resetMsg =
        { 
            0x44, 0x01
        };

        /// <summary>
        /// Constructor
        /// </summary>
        public IPless()
        {
        }


        #region Singleton
        /// <summary>
        /// Get the SocketIPless / initialize if needed
        /// </summary>
        /// <returns></returns>
        private static Socket GetIPlessSocket()
        {
            lock (socketLock)
            {
                if (ipLessSocket != null)
                {
                    try
                    {
                        // Reading a property of a closed socket throws ObjectDisposedException.
                        // This probe catches the socket that DiscoverDevices closes, so the next
                        // caller gets a fresh one instead of failing on Send.
                        int bufferSize = ipLessSocket.SendBufferSize;
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Cannot access the socket! " + ex.Message,ex);
                        // Dropping the reference lets the block below build a replacement.
                        ipLessSocket = null;
                    }
                }
                if (ipLessSocket == null)
                {
                    // UDP over IPv4 with fixed ports: the socket binds to local port 17009 on all
                    // interfaces and sends to port 17008. A second bind to 17009 on the same host
                    // fails with SocketException.
                    ipLessSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    ipLessSocket.Bind(new IPEndPoint(IPAddress.Any, 17009));
                    // On a datagram socket, Connect only fixes the default destination, so the
                    // Send calls below need no endpoint. Without an IPlessAddress setting, that
                    // destination is the broadcast address.
                    ipLessSocket.Connect(new IPEndPoint(ipLessAddress, 17008));
                    // Default receive timeout. Each receive loop below sets 100 ms before every
                    // Receive anyway.
                    ipLessSocket.ReceiveTimeout = 500;
                    ipLessSocket.Blocking = true;

                }
            }
            return ipLessSocket;
        }
        #endregion

        /// <summary>
        /// Cancel the device discovery
        /// </summary>
        public void CancelDiscovery()
        {
            // DiscoverDevices checks this deadline only between receives, so discovery stops once
            // the pending Receive returns or times out, within about 100 ms.
            quitAfter = DateTime.Now;
        }

        /// <summary>
        /// Send DiscoverDevices Broadcast telegram, record all device BootInfos for specified timeout
        /// </summary>
        /// <param name="scanTimeout">timeout for device discovery</param>
        /// <returns>all found devices</returns>
        public PAC3200BootConfigInfo[] DiscoverDevices(TimeSpan scanTimeout)
        {
         
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IPless DiscoverDevices (" + scanTimeout.Seconds.ToString() + "s)");
            }
            //combine the message
            byte[] discoverDevicesMsg = (byte[])Array.CreateInstance(typeof(byte), discoverMsg.Length + ethernetBroadcast.Length);
            // The telegram is the two-byte discover command followed by the six all-ones bytes,
            // eight bytes in total.
            Array.Copy(discoverMsg, 0, discoverDevicesMsg, 0, discoverMsg.Length);
            Array.Copy(ethernetBroadcast, 0, discoverDevicesMsg, discoverMsg.Length, ethernetBroadcast.Length);

            Socket socket = GetIPlessSocket();
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IPless DiscoverDevices sending " + discoverDevicesMsg.ToString());
            }
            List<PAC3200BootConfigInfo> foundDevices = new List<PAC3200BootConfigInfo>();
            // Sized for the longest reply parsed in this class; QueryDevice reads up to index 145.
            // The same buffer is reused for every datagram.
            byte[] receivedBuffer = new byte[149];
            
            // The deadline is set after the send, so devices get the full scanTimeout to answer.
            socket.Send(discoverDevicesMsg);
            quitAfter = DateTime.Now.Add(scanTimeout);
            while (DateTime.Now < quitAfter)
            {

                try
                {
                    socket.Blocking = true;
                    // Each Receive waits at most 100 ms. A timeout raises SocketException, which
                    // is logged below before the loop rechecks the deadline, so a quiet network
                    // produces one error entry about every 100 ms.
                    socket.ReceiveTimeout = 100;
                    socket.Receive(receivedBuffer);
                    // Discover reply layout: byte 0 is 0x32, bytes 2–7 the Ethernet address, 8–11
                    // the IP address, 12–15 the netmask, 16–19 the gateway, 20–39 the order ID and
                    // 40–71 the Akz, each copied one byte per char. Datagrams with any other first
                    // byte are ignored.
                    if (receivedBuffer[0] == 0x32) //get possible devices
                    {
                        //device or bootloader answered
                        //extract data
                        PAC3200BootConfigInfo bootInfo = new PAC3200BootConfigInfo();
                        byte[] ethernetAddress = new byte[6];
                        for (int i = 0; i < 6; i++)
                        {
                            ethernetAddress[i] = receivedBuffer[2 + i];
                        }
                        bootInfo.EthernetAddress = ethernetAddress;
                        byte[] ipAddress = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            ipAddress[i] = receivedBuffer[8 + i];
                        }
                        bootInfo.IpAddress = ipAddress;
                        byte[] netmask = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            netmask[i] = receivedBuffer[12 + i];
                        }
                        bootInfo.Netmask = netmask;
                        byte[] gateway = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            gateway[i] = receivedBuffer[16 + i];
                        }
                        bootInfo.Gateway = gateway;
                        char[] orderID = new char[20];
                        for (int i = 0; i < 20; i++)
                        {
                            orderID[i] = (char)receivedBuffer[20 + i];
                        }
                        bootInfo.OrderID = orderID;
                        char[] akz = new char[32];
                        for (int i = 0; i < 32; i++)
                        {
                            akz[i] = (char)receivedBuffer[40 + i];
                        }
                        bootInfo.Akz = akz;
                       
                        // A device that answers more than once, matched on all six Ethernet
                        // address bytes, is kept only with its first reply. The linear search
                        // makes the cost grow with the square of the number of devices.
                        bool isValidDevice = true;
                        foreach (PAC3200BootConfigInfo compareDevice in foundDevices)
                        {
                            if (compareDevice.EthernetAddress.Length == 6 &&
                                bootInfo.EthernetAddress.Length == 6 &&
                                compareDevice.EthernetAddress[0] == bootInfo.EthernetAddress[0] &&
                                compareDevice.EthernetAddress[1] == bootInfo.EthernetAddress[1] &&
                                compareDevice.EthernetAddress[2] == bootInfo.EthernetAddress[2] &&
                                compareDevice.EthernetAddress[3] == bootInfo.EthernetAddress[3] &&
                                compareDevice.EthernetAddress[4] == bootInfo.EthernetAddress[4] &&
                                compareDevice.EthernetAddress[5] == bootInfo.EthernetAddress[5])
                            {
                                isValidDevice = false;
                                break;
                            }
                        }
                        if (isValidDevice)
                        {
                            foundDevices.Add(bootInfo);
                        }
    
                    }
                }
                catch (SocketException se)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("IPless DiscoverDevices Socket Exception", se);
                    }
                }
            }
            // Closing the shared socket here is why GetIPlessSocket probes it before reuse. The
            // next telegram from any caller runs on a newly created socket.
            socket.Close();
            // Returns an empty array when nothing answered before the deadline.
            return foundDevices.ToArray();
        }


        /// <summary>
        /// Send SetIPAddress telegram to specified device and wait for response
        /// </summary>
        /// <param name="ethernetAddress">ethernet address of device</param>
        /// <param name="newIPAddress">new IP address</param>
        /// <param name="newNetmask">new netmask</param>
        /// <param name="newGateway">new gateway</param>
        /// <returns>true if valid response received, else false</returns>
        public static bool SetIPAddress(PhysicalAddress ethernetAddress, IPAddress newIPAddress, IPAddress newNetmask, IPAddress newGateway)
        {
            // Both the query and the write use fixed two-second windows. ConfigBoot always waits
            // out its whole timeout, so a successful call takes at least about two seconds.
            PAC3200BootConfigInfo bootInfo = QueryDevice(ethernetAddress.GetAddressBytes(), new TimeSpan(0, 0, 2));

            // No reply from that Ethernet address means nothing is written and the method returns
            // false.
            if (bootInfo != null)
            {
                // Only the three addresses and the status word change. The TFTP server, update
                // filename and flash range go back as the device reported them, which also meets
                // ConfigBoot's non-null checks.
                bootInfo.IpAddress = newIPAddress.GetAddressBytes();
                bootInfo.Gateway = newGateway.GetAddressBytes();
                bootInfo.Netmask = newNetmask.GetAddressBytes();
                // Same bytes as resetFirmwareStatus. ConfigBoot writes this value big-endian at
                // bytes 8–11.
                bootInfo.BootloaderStatus = 0xA5A5A5A5;
                if (ConfigBoot(bootInfo, new TimeSpan(0, 0, 2)))
                {
                    // Reset expects no answer and is sent only after ConfigBoot saw a positive
                    // reply.
                    Reset(ethernetAddress.GetAddressBytes());
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Send QueryDevices telegram to specified device and wait for response
        /// </summary>
        /// <param name="ethernetAddress">ethernet address of device</param>
        /// <param name="scanTimeout">timeout for device discovery</param>
        /// <returns>device info</returns>
        public static PAC3200BootConfigInfo QueryDevice(byte[] ethernetAddress, TimeSpan scanTimeout)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IPless QueryDevice (" + ethernetAddress.ToString() + ", " + scanTimeout.Seconds.ToString() + "s)");
            }
            //combine the message
            byte[] queryDeviceMsg = (byte[])Array.CreateInstance(typeof(byte), queryMsg.Length + ethernetAddress.Length);
            // The telegram is the two-byte query command followed by the caller's Ethernet
            // address. The reply match below reads six address bytes, so a shorter array throws
            // IndexOutOfRangeException as soon as a 0x36 reply arrives.
            Array.Copy(queryMsg, 0, queryDeviceMsg, 0, queryMsg.Length);
            Array.Copy(ethernetAddress, 0, queryDeviceMsg, queryMsg.Length, ethernetAddress.Length);

            Socket socket = GetIPlessSocket();
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IPless QueryDevice sending " + queryDeviceMsg.ToString());
            }
            byte[] receivedBuffer = new byte[149];
            
            // This is the same shared instance as socket unless GetIPlessSocket had to replace it
            // in between. The send goes through socket and the receives through cSocket.
            Socket cSocket = GetIPlessSocket();
            
            DateTime endTime = DateTime.Now.Add(scanTimeout);
            // The loop ends at the first matching reply or at the deadline, whichever comes first.
            bool noDevice = true;
            PAC3200BootConfigInfo bootInfo = null;
            socket.Send(queryDeviceMsg);
            while (noDevice && DateTime.Now < endTime)
            {
                try
                {
                    cSocket.Blocking = true;
                    cSocket.ReceiveTimeout = 100;
                    cSocket.Receive(receivedBuffer);
                    // Only a 0x36 reply whose bytes 2–7 equal the requested address is parsed;
                    // replies from other devices are skipped.
                    if (receivedBuffer[0] == 0x36 && //Query device
                        receivedBuffer[2] == ethernetAddress[0] &&
                        receivedBuffer[3] == ethernetAddress[1] &&
                        receivedBuffer[4] == ethernetAddress[2] &&
                        receivedBuffer[5] == ethernetAddress[3] &&
                        receivedBuffer[6] == ethernetAddress[4] &&
                        receivedBuffer[7] == ethernetAddress[5])
                    {
                        //device or bootloader answered
                        //extract data

                        bootInfo = new PAC3200BootConfigInfo();

                        // Big-endian packing: bytes A5 A5 A5 A5 give
                        // ((0xA5*256+0xA5)*256+0xA5)*256+0xA5 = 0xA5A5A5A5. The intermediate int
                        // exceeds int.MaxValue and wraps in an unchecked context, and the uint
                        // cast restores the bit pattern.
                        bootInfo.BootloaderStatus = (uint)(((receivedBuffer[8] * 0x100 + receivedBuffer[9]) * 0x100 + receivedBuffer[10]) * 0x100 + receivedBuffer[11]);
                        bootInfo.BootloaderErrorStatus = receivedBuffer[12];
                        bootInfo.Crc32Failure = receivedBuffer[13];
                        // Bytes 14–19 repeat the Ethernet address inside the boot block.
                        // ConfigBoot writes this block back at the same offsets.
                        byte[] RecEthernetAddress = new byte[6];
                        for (int i = 0; i < 6; i++)
                        {
                            RecEthernetAddress[i] = receivedBuffer[14 + i];
                        }
                        bootInfo.EthernetAddress = RecEthernetAddress;
                        byte[] ipAddress = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            ipAddress[i] = receivedBuffer[20 + i];
                        }
                        bootInfo.IpAddress = ipAddress;
                        byte[] netmask = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            netmask[i] = receivedBuffer[24 + i];
                        }
                        bootInfo.Netmask = netmask;
                        byte[] gateway = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            gateway[i] = receivedBuffer[28 + i];
                        }
                        bootInfo.Gateway = gateway;
                        // Bytes 8–75 follow exactly the layout that ConfigBoot sends, so a queried
                        // block can be changed and written back field for field.
                        byte[] tftpServer = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            tftpServer[i] = receivedBuffer[32 + i];
                        }
                        bootInfo.TftpServer = tftpServer;
                        char[] update_filename = new char[32];
                        for (int i = 0; i < 32; i++)
                        {
                            update_filename[i] = (char)receivedBuffer[36 + i];
                        }
                        bootInfo.UpdateFilename = update_filename;
                        // Flash start and flash length use the same big-endian packing as the
                        // status word.
                        bootInfo.FlashStartAddress = (uint)(((receivedBuffer[68] * 0x100 + receivedBuffer[69]) * 0x100 + receivedBuffer[70]) * 0x100 + receivedBuffer[71]);
                        bootInfo.FlashLength = (uint)(((receivedBuffer[72] * 0x100 + receivedBuffer[73]) * 0x100 + receivedBuffer[74]) * 0x100 + receivedBuffer[75]);
                        char[] orderID = new char[20];
                        for (int i = 0; i < 20; i++)
                        {
                            orderID[i] = (char)receivedBuffer[76 + i];
                        }
                        bootInfo.OrderID = orderID;
                        char[] akz = new char[32];
                        for (int i = 0; i < 32; i++)
                        {
                            akz[i] = (char)receivedBuffer[96 + i];
                        }
                        bootInfo.Akz = akz;
                        // Two-byte big-endian value: bytes 0x01 0x2C give 300.
                        bootInfo.WatchdogCounter = (UInt16)(receivedBuffer[128] * 0x100 + receivedBuffer[129]);
                        bootInfo.WatchdogTaskID = receivedBuffer[130];
                        bootInfo.InvertedEthernetAddressLowByte = receivedBuffer[131];
                        // Bytes 132–145 hold three four-byte version fields and two single-byte
                        // header versions. Bytes 146–148 of the buffer are not read.
                        byte[] bootConfigVersion = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            bootConfigVersion[i] = receivedBuffer[132 + i];
                        }
                        bootInfo.BootconfigDataBlockVersion = bootConfigVersion;
                        byte[] bootloaderVersion = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            bootloaderVersion[i] = receivedBuffer[136 + i];
                        }
                        bootInfo.BootloaderVersion = bootloaderVersion;
                        byte[] firmwareVersion = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            firmwareVersion[i] = receivedBuffer[140 + i];
                        }
                        bootInfo.FirmwareVersion = firmwareVersion;
                        bootInfo.BootheaderVersion = receivedBuffer[144];
                        bootInfo.FirmheaderVersion = receivedBuffer[145];
                        
                        noDevice = false;
                    }
                }
                catch (SocketException se)
                {
                    // A receive timeout lands here about every 100 ms while nothing has matched.
                    // bootInfo is still null then, and the loop keeps waiting until the deadline.
                    bootInfo = null;
                }
            }
            // Null when no matching reply arrived in time.
            return bootInfo;

        }


        /// <summary>
        /// Send ConfigBoot telegram to specified device and wait for response
        /// </summary>
        /// <param name="bootInfo">new bootInfo tried to set on this device</param>
        /// <param name="timeout">timeout for command</param>
        /// <returns>true if valid response received, else false</returns>
        public static bool ConfigBoot(PAC3200BootConfigInfo bootInfo, TimeSpan timeout)
        {
            // Once a positive reply is seen this stays true. The loop does not stop early, so the
            // method waits out the whole timeout either way.
            bool success = false;
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Config Boot");
            }

            // TftpServer and UpdateFilename are checked too because the telegram carries the full
            // boot block, not just the IP settings.
            if (bootInfo.EthernetAddress == null ||
                bootInfo.IpAddress == null ||
                bootInfo.Netmask == null ||
                bootInfo.Gateway == null ||
                bootInfo.TftpServer == null ||
                bootInfo.UpdateFilename == null)
            {
                throw new ArgumentNullException("Null value passed to ConfigBoot");
            }
            // These lengths must match the fixed offsets of the 76-byte telegram.
            if (bootInfo.EthernetAddress.Length != 6 ||
                bootInfo.IpAddress.Length != 4 ||
                bootInfo.Netmask.Length != 4 ||
                bootInfo.Gateway.Length != 4 ||
                bootInfo.TftpServer.Length != 4)
            {
                throw new ArgumentException("Parameter has invalid length");
            }

            //combine the message
            byte[] configBootMsg = (byte[])Array.CreateInstance(typeof(byte), 76);
            // Telegram layout: bytes 0–1 hold the command, 2–7 the target Ethernet address, 8–11
            // the status big-endian and 12–13 zeros. From 14 to 75 comes the boot block as
            // QueryDevice reads it: Ethernet address, IP, netmask, gateway, TFTP server, 32-byte
            // filename, flash start and flash length.
            Array.Copy(resetFirmwareMsg, 0, configBootMsg, 0, resetFirmwareMsg.Length);
            Array.Copy(bootInfo.EthernetAddress, 0, configBootMsg, 2, bootInfo.EthernetAddress.Length);
            Array.Copy(UintToByteArray(bootInfo.BootloaderStatus), 0, configBootMsg, 8, 4);
            // Bytes 12–13 sit where the query reply has its error status and CRC failure bytes,
            // and they are always sent as zero.
            byte[] bum = { 0, 0 };
            Array.Copy(bum, 0, configBootMsg, 12, 2);
            Array.Copy(bootInfo.EthernetAddress, 0, configBootMsg, 14, bootInfo.EthernetAddress.Length);
            Array.Copy(bootInfo.IpAddress, 0, configBootMsg, 20, bootInfo.IpAddress.Length);
            Array.Copy(bootInfo.Netmask, 0, configBootMsg, 24, bootInfo.Netmask.Length);
            Array.Copy(bootInfo.Gateway, 0, configBootMsg, 28, bootInfo.Gateway.Length);
            Array.Copy(bootInfo.TftpServer, 0, configBootMsg, 32, bootInfo.TftpServer.Length);
            // UpdateFilename has no length check. More than 32 chars makes this loop throw
            // IndexOutOfRangeException, and shorter names are zero-padded to 32 bytes.
            byte[] ufn = new byte[32];
            for (int i = 0; i < bootInfo.UpdateFilename.Length; i++)
            {
                // Each char is cut to its low byte.
                ufn[i] = (byte)bootInfo.UpdateFilename[i];
            }
            Array.Copy(ufn, 0, configBootMsg, 36, ufn.Length);
            Array.Copy(UintToByteArray(bootInfo.FlashStartAddress), 0, configBootMsg, 68, 4);
            Array.Copy(UintToByteArray(bootInfo.FlashLength), 0, configBootMsg, 72, 4);

            //send message
            Socket socket = GetIPlessSocket();


            if (logger.IsDebugEnabled)
            {
                logger.Debug("ConfigBoot send: " + byteArrayToString(configBootMsg));
            }
            byte[] receivedBuffer = new byte[149];

            socket.Send(configBootMsg);
            DateTime endTime = DateTime.Now.Add(timeout);
            while (DateTime.Now < endTime)
            {
                try
                {
                    socket.Blocking = true;
                    socket.ReceiveTimeout = 100;
                    socket.Receive(receivedBuffer);
                    // A positive answer is 0x43 from the same Ethernet address with 0x41 in byte
                    // 8. Replies with any other byte 8 are ignored and do not reset success.
                    if (receivedBuffer[0] == 0x43 && //IP configuration: A5A5A5A5H
                        receivedBuffer[2] == bootInfo.EthernetAddress[0] &&
                        receivedBuffer[3] == bootInfo.EthernetAddress[1] &&
                        receivedBuffer[4] == bootInfo.EthernetAddress[2] &&
                        receivedBuffer[5] == bootInfo.EthernetAddress[3] &&
                        receivedBuffer[6] == bootInfo.EthernetAddress[4] &&
                        receivedBuffer[7] == bootInfo.EthernetAddress[5] &&
                        receivedBuffer[8] == 0x41) //no error
                    {
                        success = true;
                    }
                    
                }
                catch (SocketException se)
                {
                }
            }
        
            return success;
        }
        
        /// <summary>
        /// Send Reset telegram to specified device, no response
        /// </summary>
        /// <param name="ethernetAddress">ethernet address of device</param>
        private static void Reset(byte[] ethernetAddress)
        {
            // Same null and six-byte length rules as ConfigBoot applies to the Ethernet address.
            if (ethernetAddress == null)
            {
                throw new ArgumentNullException("Null value passed to ConfigBootCallback");
            }
            if (ethernetAddress.Length != 6)
            {
                throw new ArgumentException("Parameter has invalid length");
            }
            //combine the message
            byte[] resetMsg2 = (byte[])Array.CreateInstance(typeof(byte), resetMsg.Length + ethernetBroadcast.Length);
            // ethernetBroadcast serves only to size the array at six bytes. Its content is
            // overwritten with the target address, giving eight bytes: command plus address.
            Array.Copy(resetMsg, 0, resetMsg2, 0, resetMsg.Length);
            Array.Copy(ethernetAddress, 0, resetMsg2, resetMsg.Length, ethernetAddress.Length);

            Socket socket = GetIPlessSocket();
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Reset send: " + byteArrayToString(resetMsg2));
            }
            // No reply is awaited, so whether the device actually resets is not visible here.
            socket.Send(resetMsg2);
        }

        #region helper functions
        /// <summary>
        /// Returns the value most significant byte first on a little-endian host, e.g. 0x12345678
        /// becomes 12 34 56 78.
        /// </summary>
        private static byte[] UintToByteArray(uint value)
        {
            byte[] byteArr = new byte[4];
            byteArr = BitConverter.GetBytes(value);
            Array.Reverse(byteArr);
            return byteArr;
        }

        /// <summary>
        /// Hex dump for debug logs, e.g. {0x42, 0x01} gives "42 01 " with a trailing space.
        /// </summary>
        private static string byteArrayToString(byte[] input)
        {
            string output = "";
            foreach (byte b in input)
            {
                output = output + (b.ToString("X2")) + " ";
            }
            return output;
        }
        #endregion
    }
}
