/*
 * Finds and reconfigures PAC4200 devices over UDP, without relying on their current IP settings.
 * Each exchange sends a two-byte message ID plus an Ethernet address from local port 17009 to port
 * 17008 at ipLessAddress, then reads replies at fixed byte offsets into PAC4200BootConfigInfo
 * objects. DiscoverDevices gathers replies until a deadline that CancelDiscovery on the same
 * instance can pull forward. SetIPAddress calls QueryDevice, ConfigBoot and Reset in that order to
 * read, rewrite and restart one device. Each exchange opens and closes its own UdpClient on port
 * 17009, so exchanges running at the same time would compete for that port.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using log4net;
using System.Collections.Generic;
using log4net.Repository.Hierarchy;
using System.Net.NetworkInformation;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration
{
  /// <summary>
  /// Implementation of IPless configuration to find and configure connected PAC4200 devices 
  /// </summary>
  public class IPless 
  {
    /// <summary>
    /// Trace & debug output
    /// </summary>
    public static readonly ILog logger =
      LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// UDP socket used for boot configuration broadcasting
    /// </summary>
    private static Socket ipLessSocket = null;

    /// <summary>
    ///  lock object for assessing the ipLessSocket 
    /// </summary>
    private static readonly object socketLock = new object();

    /// <summary>
    /// Where the IP-less messages go: the "IPlessAddress" setting, else the broadcast address.
    /// </summary>
    private static readonly IPAddress ipLessAddress = System.Configuration.ConfigurationManager.AppSettings["IPlessAddress"] != null
      ? IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["IPlessAddress"]) : IPAddress.Broadcast;

    /// <summary>
    /// A few constants used while handling boot messages
    /// </summary>
    private static readonly byte[] ethernetBroadcast = {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};

    /// <summary>
    /// Every outgoing message begins with one of these two-byte IDs; the receive loops check the
    /// reply's first byte against a literal ID.
    /// </summary>
    private static readonly byte[] discoverMsg = { 0x31, 0x01 };  // message to discover boot enabled ethernet addresses
    private static readonly byte[] queryMsg = { 0x35, 0x01 };  // message to query boot configuration of an ethernet address

    private static readonly byte[] resetFirmwareMsg = { 0x42, 0x01 };  // config boot message
    private static readonly byte[] resetFirmwareStatus = { 0xA5, 0xA5, 0xA5, 0xA5 };

    private static readonly byte[] resetMsg = { 0x44, 0x01 };  // reset message to restart the device

    /// <summary>
    /// Deadline shared by DiscoverDevices and CancelDiscovery on the same instance; the static
    /// methods keep their own local deadline and cannot be cancelled through it.
    /// </summary>
    DateTime quitAfter;

    /// <summary>
    /// Returns the socket used for querying and setting boot configuration of connected devices
    /// </summary>
    /// <returns></returns>
    private static Socket GetIPlessSocket()
    {
      // The lock makes the null check, the probe and the creation one step, so two threads cannot
      // both build and bind a socket.
      lock (socketLock)
      {
        if (ipLessSocket != null)
        {
          try
          {            
            // Reading a property is used as a liveness probe: on a closed or disposed socket it
            // throws, and the catch drops the stale instance so the block below rebuilds it.
            int bufferSize = ipLessSocket.SendBufferSize;
          }
          catch (System.Exception ex)
          {
            logger.Warn("Cannot access the socket! " + ex.Message,ex);
            ipLessSocket = null;
          }
        }
        if (ipLessSocket == null)
        {
          ipLessSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
          // Binding 17009 here takes the same local port the UdpClient-based methods bind, so a
          // live socket from this method and those exchanges compete for it.
          ipLessSocket.Bind(new IPEndPoint(IPAddress.Any, 17009));
          ipLessSocket.Connect(new IPEndPoint(ipLessAddress, 17008));
          // Receives on this socket block for at most 500 ms before throwing a SocketException.
          ipLessSocket.ReceiveTimeout = 500;
          ipLessSocket.Blocking = true;
        }
      }
      return ipLessSocket;
    }



    /// <summary>
    /// trys to cancel an ongoing device discovery
    /// </summary>
    public void CancelDiscovery()
    {
      // Moving the deadline to now makes the DiscoverDevices loop on this instance stop after its
      // current Receive returns, which is within about 100 ms because of that socket's receive
      // timeout.
      quitAfter = DateTime.Now;
    }
        /// <summary>
        /// Determines all connected devices and their boot configuration.
        /// </summary>
        /// <param name="scanTimeout">maximum time how long the detection should run</param>
        /// <returns>returns an array of devices that have been found</returns>
        public PAC4200BootConfigInfo[] DiscoverDevices(TimeSpan scanTimeout)
        {
            if (logger.IsDebugEnabled) logger.Debug("IPless DiscoverDevices (" + scanTimeout.Seconds + "s)");

            // Discovery message is 8 bytes: the two-byte discovery ID followed by the six 0xFF
            // bytes of ethernetBroadcast.
            byte[] discoverMssg = new byte[discoverMsg.Length + ethernetBroadcast.Length];
            Array.Copy(discoverMsg, 0, discoverMssg, 0, discoverMsg.Length);
            Array.Copy(ethernetBroadcast, 0, discoverMssg, discoverMsg.Length, ethernetBroadcast.Length);

            UdpClient ipLessDiscoverSocket = new UdpClient(17009, AddressFamily.InterNetwork);
            ipLessDiscoverSocket.EnableBroadcast = true;
            // With a 100 ms receive timeout each Receive throws a SocketException when nothing
            // arrives, which lets the loop recheck the deadline at least that often.
            ipLessDiscoverSocket.Client.ReceiveTimeout = 100;

            IPEndPoint recvEndPoint = new IPEndPoint(ipLessAddress, 17008);
            IPEndPoint remoteIpEndPoint = null;

            if (logger.IsDebugEnabled) logger.Debug("IPless DiscoverDevices sending " + discoverMssg.ToString());
            List<PAC4200BootConfigInfo> detectedDevices = new List<PAC4200BootConfigInfo>();
            byte[] Receive_Bytes = new byte[149];

            // A single request is sent; the loop then collects every reply that arrives before the
            // deadline.
            ipLessDiscoverSocket.Send(discoverMssg, discoverMssg.Length, recvEndPoint);

            // Stored in the field, not a local, so CancelDiscovery can shorten the wait while this
            // loop runs.
            quitAfter = DateTime.Now.Add(scanTimeout);
            while (DateTime.Now < quitAfter)
            {
                try
                {
                    // Receive returns whatever datagram arrives next on port 17009; anything that
                    // is not a discovery reply falls through the check below and is ignored.
                    Receive_Bytes = ipLessDiscoverSocket.Receive(ref remoteIpEndPoint);

                    // The parsed fields end at offset 71 (Ethernet address 2–7, IP 8–11, netmask
                    // 12–15, gateway 16–19, order ID 20–39, akz 40–71), so shorter datagrams are
                    // skipped.
                    if (Receive_Bytes.Length >= 72 && Receive_Bytes[0] == 0x32) // response to discovery
                    {
                        PAC4200BootConfigInfo recInfo = new PAC4200BootConfigInfo();
                        byte[] ethernetAddressBuffer = new byte[6];
                        for (int i = 0; i < 6; i++) ethernetAddressBuffer[i] = Receive_Bytes[2 + i];
                        recInfo.EthernetAddress = ethernetAddressBuffer; // ethernet address
                        byte[] ipAddressBuffer = new byte[4];
                        for (int i = 0; i < 4; i++) ipAddressBuffer[i] = Receive_Bytes[8 + i];
                        recInfo.IpAddress = ipAddressBuffer; // ip address
                        byte[] netmaskBuffer = new byte[4];
                        for (int i = 0; i < 4; i++) netmaskBuffer[i] = Receive_Bytes[12 + i];
                        recInfo.Netmask = netmaskBuffer; // netmask
                        byte[] gatewayBuffer = new byte[4];
                        for (int i = 0; i < 4; i++) gatewayBuffer[i] = Receive_Bytes[16 + i];
                        recInfo.Gateway = gatewayBuffer; // gateway
                        char[] orderIDBuffer = new char[20];
                        // Each byte becomes one char directly, so the 20-byte order ID is treated
                        // as single-byte text.
                        for (int i = 0; i < 20; i++) orderIDBuffer[i] = (char)Receive_Bytes[20 + i];
                        recInfo.OrderID = orderIDBuffer; // order ID
                        char[] akzBuffer = new char[32];
                        for (int i = 0; i < 32; i++) akzBuffer[i] = (char)Receive_Bytes[40 + i];
                        recInfo.Akz = akzBuffer; // akz

                        // A reply whose Ethernet address matches one already in the list is
                        // dropped, so each address appears at most once in the result even if a
                        // device answers repeatedly.
                        bool addDevice = true;
                        foreach (PAC4200BootConfigInfo knownDevice in detectedDevices)
                        {
                            if (knownDevice.EthernetAddress.Length == 6 && recInfo.EthernetAddress.Length == 6 &&
                                knownDevice.EthernetAddress[0] == recInfo.EthernetAddress[0] &&
                                knownDevice.EthernetAddress[1] == recInfo.EthernetAddress[1] &&
                                knownDevice.EthernetAddress[2] == recInfo.EthernetAddress[2] &&
                                knownDevice.EthernetAddress[3] == recInfo.EthernetAddress[3] &&
                                knownDevice.EthernetAddress[4] == recInfo.EthernetAddress[4] &&
                                knownDevice.EthernetAddress[5] == recInfo.EthernetAddress[5])
                            {
                                addDevice = false; // already detected
                                break;
                            }
                        }

                        // Takes the first 20 characters of the expected order ID; any mismatch in
                        // those 20 characters drops the reply, so only devices of this type are
                        // returned.
                        char[] expectedOrderID = PAC4200OrderID.OrderID.ToCharArray(0, orderIDBuffer.Length);
                        for (int i = 0; i < orderIDBuffer.Length; i++)
                        {
                            if (expectedOrderID != null && recInfo.OrderID[i] != expectedOrderID[i]) addDevice = false; // other device type
                        }

                        if (addDevice) detectedDevices.Add(recInfo);
                    }
                }
                catch (SocketException ex)
                {
                    //Ignore socket timeouts
                }
            }
            // Closing releases port 17009 for the next exchange; an empty array is returned if no
            // matching reply arrived.
            ipLessDiscoverSocket.Close();
            return detectedDevices.ToArray();
        }


    /// <summary>
    /// Called to modify the ipConfiguration of detected and not yet configured devices (reverse box build)
    /// </summary>
    /// <param name="ethernetAddress">the ethernetAdress of the device we want to set the address for</param>
    /// <param name="newIPAddress">the new ip address</param>
    /// <param name="newNetmask">the new netmask</param>
    /// <param name="newGateway">the new gateway</param>
    /// <returns>true if the call was successfull</returns>
    public static bool SetIPAddress(PhysicalAddress ethernetAddress, IPAddress newIPAddress, IPAddress newNetmask, IPAddress newGateway)
    {
      // Waits up to 20 seconds for this device's boot configuration; if none arrives the method
      // returns false without sending anything else.
      PAC4200BootConfigInfo i_perangkat = QueryDevice(ethernetAddress.GetAddressBytes(), new TimeSpan(0, 0, 20));
      if (i_perangkat != null)
      {
        // Only address, gateway and netmask are replaced; the TFTP server, update filename and
        // flash values read back by QueryDevice are sent back unchanged. An IPv6 argument yields
        // 16 bytes and makes ConfigBoot throw ArgumentException.
        i_perangkat.IpAddress = newIPAddress.GetAddressBytes();
        i_perangkat.Gateway = newGateway.GetAddressBytes();
        i_perangkat.Netmask = newNetmask.GetAddressBytes();
        // The BootloaderStatus value is overwritten with this fixed constant before the
        // configuration is sent.
        i_perangkat.BootloaderStatus = 0xA5A5A5A5;
        // ConfigBoot waits its full 2 seconds before returning, and the reset is sent only after
        // an acknowledge was seen.
        if (ConfigBoot(i_perangkat, new TimeSpan(0, 0, 2)))
        {
          Reset(ethernetAddress.GetAddressBytes());
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Determines the boot configuration of a special device
    /// </summary>
    /// <param name="ethernetAddress">the ethernet address of the device we want to configure</param>
    /// <param name="scanTimeout">maximum time how long the query should run</param>
    /// <returns>a PAC4200BootConfigInfo if the device has been found, null otherwise</returns>
    public static PAC4200BootConfigInfo QueryDevice(byte[] ethernetAddress, TimeSpan scanTimeout)
    {
      if (logger.IsDebugEnabled) logger.Debug("IPless QueryDevice (" + ethernetAddress + ", " + scanTimeout.Seconds + "s)");

      // Query message is the two-byte query ID followed by the given address bytes; the reply
      // check below reads ethernetAddress[0] to [5], so six bytes are expected.
      byte[] queryMssg = new byte[queryMsg.Length + ethernetAddress.Length];
      Array.Copy(queryMsg, 0, queryMssg, 0, queryMsg.Length);
      Array.Copy(ethernetAddress, 0, queryMssg, queryMsg.Length, ethernetAddress.Length);

      UdpClient queryDeviceSocket = new UdpClient(17009, AddressFamily.InterNetwork);
      queryDeviceSocket.EnableBroadcast = true;
      queryDeviceSocket.Client.ReceiveTimeout = 100;

      IPEndPoint recvEndPoint = new IPEndPoint(ipLessAddress, 17008);
      IPEndPoint remoteIpEndPoint = null;

      if (logger.IsDebugEnabled) logger.Debug("IPless QueryDevice sending " + queryMssg.ToString());
      byte[] Receive_Bytes = new byte[149];

      DateTime quitAfter = DateTime.Now.Add(scanTimeout);
      // Despite its name, true means still waiting; a matching reply sets it to false and ends the
      // loop before the deadline.
      bool finished = true;
      PAC4200BootConfigInfo recInfo = null;

      queryDeviceSocket.Send(queryMssg, queryMssg.Length, recvEndPoint);

      // Unlike discovery, the loop stops at the first matching reply, so only one device's
      // configuration is returned.
      while (finished && DateTime.Now < quitAfter)
      {
        try
        {
          Receive_Bytes = queryDeviceSocket.Receive(ref remoteIpEndPoint);

          // The reply must carry the queried address at offsets 2–7, so replies from other devices
          // on the broadcast are ignored; 146 bytes are required because the last field read is at
          // offset 145.
          if (Receive_Bytes.Length >= 146 &&
              Receive_Bytes[0] == 0x36 &&     // response to boot configuration query
              Receive_Bytes[2] == ethernetAddress[0] && // ethernet address contained?
              Receive_Bytes[3] == ethernetAddress[1] && 
              Receive_Bytes[4] == ethernetAddress[2] &&
              Receive_Bytes[5] == ethernetAddress[3] &&
              Receive_Bytes[6] == ethernetAddress[4] &&
              Receive_Bytes[7] == ethernetAddress[5])
          {
            recInfo = new PAC4200BootConfigInfo();
            // Four bytes read big-endian: bytes 00 00 01 02 give ((0*256+0)*256+1)*256+2 = 258.
            // UintToByteArray produces the same layout when ConfigBoot writes the value back.
            recInfo.BootloaderStatus = (((uint)Receive_Bytes[8] * 256 + (uint)Receive_Bytes[9]) * 256 + (uint)Receive_Bytes[10]) * 256 + (uint)Receive_Bytes[11];
            recInfo.BootloaderErrorStatus = Receive_Bytes[12]; // boot status
            recInfo.Crc32Failure = Receive_Bytes[13]; // boot CRC control
            byte[] ethernetAddressBuffer = new byte[6];
            // The device's address is read again from offset 14, after the copy at offsets 2–7
            // that was used for matching.
            for (int i = 0; i < 6; i++) ethernetAddressBuffer[i] = Receive_Bytes[14 + i];
            recInfo.EthernetAddress = ethernetAddressBuffer; // ethernet address
            byte[] ipAddressBuffer = new byte[4];
            for (int i = 0; i < 4; i++) ipAddressBuffer[i] = Receive_Bytes[20 + i];
            recInfo.IpAddress = ipAddressBuffer; // ip address
            byte[] netmaskBuffer = new byte[4];
            for (int i = 0; i < 4; i++) netmaskBuffer[i] = Receive_Bytes[24 + i];
            recInfo.Netmask = netmaskBuffer; // netmask
            byte[] gatewayBuffer = new byte[4];
            for (int i = 0; i < 4; i++) gatewayBuffer[i] = Receive_Bytes[28 + i];
            recInfo.Gateway = gatewayBuffer; // gateway
            byte[] tftpServerBuffer = new byte[4];
            for (int i = 0; i < 4; i++) tftpServerBuffer[i] = Receive_Bytes[32 + i];
            recInfo.TftpServer = tftpServerBuffer; // tftp server
            char[] updateFilenameBuffer = new char[32];
            for (int i = 0; i < 32; i++) updateFilenameBuffer[i] = (char)Receive_Bytes[36 + i];
            recInfo.UpdateFilename = updateFilenameBuffer; // update filename
            // Flash start address and flash length are big-endian uint values at offsets 68–71 and
            // 72–75, decoded the same way as BootloaderStatus.
            recInfo.FlashStartAddress = (((uint)Receive_Bytes[68] * 256 + (uint)Receive_Bytes[69]) * 256 + (uint)Receive_Bytes[70]) * 256 + (uint)Receive_Bytes[71];
            recInfo.FlashLength = (((uint)Receive_Bytes[72] * 256 + (uint)Receive_Bytes[73]) * 256 + (uint)Receive_Bytes[74]) * 256 + (uint)Receive_Bytes[75];
            char[] orderIDBuffer = new char[20];
            for (int i = 0; i < 20; i++) orderIDBuffer[i] = (char)Receive_Bytes[76 + i];
            recInfo.OrderID = orderIDBuffer; // order ID
            char[] akzBuffer = new char[32];
            for (int i = 0; i < 32; i++) akzBuffer[i] = (char)Receive_Bytes[96 + i];
            recInfo.Akz = akzBuffer; // akz
            // Two-byte big-endian value: bytes 01 02 give 1*256+2 = 258.
            recInfo.WatchdogCounter = (ushort)(Receive_Bytes[128] * 256 + Receive_Bytes[129]);
            recInfo.WatchdogTaskID = Receive_Bytes[130];
            recInfo.InvertedEthernetAddressLowByte = Receive_Bytes[131];
            byte[] BootconfigDataBlockVersion = new byte[4];
            for (int i = 0; i < 4; i++) BootconfigDataBlockVersion[i] = Receive_Bytes[132 + i];
            recInfo.BootconfigDataBlockVersion = BootconfigDataBlockVersion;
            byte[] bootloaderVersionBuffer = new byte[4];
            for (int i = 0; i < 4; i++) bootloaderVersionBuffer[i] = Receive_Bytes[136 + i];
            recInfo.BootloaderVersion = bootloaderVersionBuffer; // bootloader version
            byte[] firmwareVersionBuffer = new byte[4];
            for (int i = 0; i < 4; i++) firmwareVersionBuffer[i] = Receive_Bytes[140 + i];
            recInfo.FirmwareVersion = firmwareVersionBuffer; // firmware version
            recInfo.BootheaderVersion = Receive_Bytes[144];
            recInfo.FirmheaderVersion = Receive_Bytes[145];

            // A receive timeout before this point throws into the catch, which leaves recInfo
            // null; after this point the loop has already ended.
            finished = false;
          }
        }
        catch (SocketException ex)
        {
          //Ignore socket timeouts and return null
          recInfo = null;
        }
      }
      queryDeviceSocket.Close();
      return recInfo;
    }

    /// <summary>
    /// called to send the final boot configuration information
    /// </summary>
    /// <param name="bootInfo">the boot configuration of the device</param>
    /// <param name="timeout">time to wait for the acknowledge</param>
    /// <returns>true if the device has been successfull configured</returns>
    public static bool ConfigBoot(PAC4200BootConfigInfo bootInfo, TimeSpan timeout)
    {
      bool ret = false;

      if (logger.IsDebugEnabled) logger.Debug("Config Boot");

      // All six arrays must be present, because each is copied into the message below.
      if (bootInfo.EthernetAddress == null || bootInfo.IpAddress == null || bootInfo.Netmask == null || bootInfo.Gateway == null || bootInfo.TftpServer == null || bootInfo.UpdateFilename == null)
        throw new ArgumentNullException("Null value passed to ConfigBoot");

      // Fixed lengths keep each field inside its slot of the 76-byte message; UpdateFilename is
      // not checked here.
      if (bootInfo.EthernetAddress.Length != 6 || bootInfo.IpAddress.Length != 4 || bootInfo.Netmask.Length != 4 || bootInfo.Gateway.Length != 4 || bootInfo.TftpServer.Length != 4)
        throw new ArgumentException("Parameter has invalid length");

      // Layout: ID 0–1, Ethernet address 2–7, bootloader status 8–11, two bytes at 12–13, then the
      // same fields and offsets a query reply carries from 14 to 75.
      byte[] resetFirmwareMssg = new byte[76];
      Array.Copy(resetFirmwareMsg, 0, resetFirmwareMssg, 0, resetFirmwareMsg.Length); // Message-ID

      Array.Copy(bootInfo.EthernetAddress, 0, resetFirmwareMssg, 2, bootInfo.EthernetAddress.Length); // ethernetaddress
      Array.Copy(UintToByteArray(bootInfo.BootloaderStatus), 0, resetFirmwareMssg, 8, 4); // bootloader status

      byte[] crc = new byte[2];
      // Copies a fresh array, so bytes 12–13 are sent as zero.
      Array.Copy(crc, 0, resetFirmwareMssg, 12, 2); // crc
      
      Array.Copy(bootInfo.EthernetAddress, 0, resetFirmwareMssg, 14, bootInfo.EthernetAddress.Length); // ethernet address
      Array.Copy(bootInfo.IpAddress, 0, resetFirmwareMssg, 20, bootInfo.IpAddress.Length); // ip address
      Array.Copy(bootInfo.Netmask, 0, resetFirmwareMssg, 24, bootInfo.Netmask.Length); // netmask
      Array.Copy(bootInfo.Gateway, 0, resetFirmwareMssg, 28, bootInfo.Gateway.Length); // gateway
      Array.Copy(bootInfo.TftpServer, 0, resetFirmwareMssg, 32, bootInfo.TftpServer.Length); // tftp server
      byte[] updateFilename = new byte[32];
      // Only the low byte of each char is sent; names shorter than 32 chars are zero-padded, and a
      // name longer than 32 chars makes the loop index past the buffer and throw
      // IndexOutOfRangeException.
      for (int i = 0; i < bootInfo.UpdateFilename.Length; i++) updateFilename[i] = (byte)bootInfo.UpdateFilename[i];
      Array.Copy(updateFilename, 0, resetFirmwareMssg, 36, updateFilename.Length); // update file name
      // UintToByteArray writes these big-endian, matching how QueryDevice decodes offsets 68–75.
      Array.Copy(UintToByteArray(bootInfo.FlashStartAddress), 0, resetFirmwareMssg, 68, 4); // flash start address
      Array.Copy(UintToByteArray(bootInfo.FlashLength), 0, resetFirmwareMssg, 72, 4); // flash length

      UdpClient configDeviceSocket = new UdpClient(17009, AddressFamily.InterNetwork);
      configDeviceSocket.EnableBroadcast = true;
      configDeviceSocket.Client.ReceiveTimeout = 100;

      IPEndPoint recvEndPoint = new IPEndPoint(ipLessAddress, 17008);
      IPEndPoint remoteIpEndPoint = null;

      if (logger.IsDebugEnabled) logger.Debug("ConfigBoot send: " + byteArrayToString(resetFirmwareMssg));
      byte[] Receive_Bytes = new byte[149];

      configDeviceSocket.Send(resetFirmwareMssg, resetFirmwareMssg.Length, recvEndPoint); 

      // The loop always runs until the deadline, even after an acknowledge, so the call takes the
      // whole timeout.
      DateTime quitAfter = DateTime.Now.Add(timeout);
      while (DateTime.Now < quitAfter)
      {
        try
        {
          Receive_Bytes = configDeviceSocket.Receive(ref remoteIpEndPoint);

          // Byte 8 is read for the acknowledge, hence the minimum length of 9; the address at
          // offsets 2–7 must match the configured device.
          if (Receive_Bytes.Length >= 9 &&
              Receive_Bytes[0] == 0x43 && // response to config boot
              Receive_Bytes[2] == bootInfo.EthernetAddress[0] && // ethernet address contained?
              Receive_Bytes[3] == bootInfo.EthernetAddress[1] &&
              Receive_Bytes[4] == bootInfo.EthernetAddress[2] &&
              Receive_Bytes[5] == bootInfo.EthernetAddress[3] &&
              Receive_Bytes[6] == bootInfo.EthernetAddress[4] &&
              Receive_Bytes[7] == bootInfo.EthernetAddress[5])
          {
            // Once one acknowledge sets ret, later replies without it do not clear it.
            if (Receive_Bytes[8] == 0x41) // ACK
            {
              ret = true;
            }
          }
        }
        catch (SocketException ex)
        {
          //Ignore socket timeouts
        }
      }
      configDeviceSocket.Close();
      return ret;
    }


    /// <summary>
    /// Called to reboot the device.
    /// </summary>
    /// <param name="ethernetAddress">the ethernet address of the device that should be restarted</param>
    private static void Reset(byte[] ethernetAddress)
    {
      // Rejects a null address before any socket is opened.
      if (ethernetAddress == null)
        throw new ArgumentNullException("Null value passed to ConfigBootCallback");

      if (ethernetAddress.Length != 6)
        throw new ArgumentException("Parameter has invalid length");

      // Reset message is the two-byte reset ID followed by the six-byte address, 8 bytes in total.
      byte[] resetMssg = new byte[resetMsg.Length + ethernetAddress.Length];
      Array.Copy(resetMsg, 0, resetMssg, 0, resetMsg.Length); // Message-ID
      Array.Copy(ethernetAddress, 0, resetMssg, resetMsg.Length, ethernetAddress.Length); // ethernetaddress

      UdpClient resetDeviceSocket = new UdpClient(17009, AddressFamily.InterNetwork);
      resetDeviceSocket.EnableBroadcast = true;
      resetDeviceSocket.Client.ReceiveTimeout = 100;

      IPEndPoint recvEndPoint = new IPEndPoint(ipLessAddress, 17008);
      
      if (logger.IsDebugEnabled) logger.Debug("Reset send: " + byteArrayToString(resetMssg));
      
      // One datagram is sent and the socket closed without waiting for any reply, so a lost packet
      // goes unnoticed.
      resetDeviceSocket.Send(resetMssg, resetMssg.Length, recvEndPoint); 
      resetDeviceSocket.Close();
    }

    private static byte[] UintToByteArray(uint value)
    {
      byte[] buffer = new byte[4];
      // BitConverter uses host byte order; reversing gives big-endian on a little-endian host. For
      // 258, {02,01,00,00} becomes {00,00,01,02}.
      buffer = BitConverter.GetBytes(value);
      Array.Reverse(buffer);
      return buffer;
    }
    /// <summary>
    /// Formats bytes as uppercase hex pairs for debug logs: {0x42, 0x01} becomes "42 01 ", with a
    /// trailing space.
    /// </summary>
    private static string byteArrayToString(byte[] input)
    {
      string ret = "";
      foreach (byte b in input)
      {
        ret += b.ToString("X2") + " ";
      }
      return ret;
    }
  }
}
