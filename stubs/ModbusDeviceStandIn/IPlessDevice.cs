// Stands in for a meter (a PAC4200 unless told otherwise) answering the IP-less UDP messages (port 17008) that 027's IPless and 009's IP-less search send.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ModbusDeviceStandIn
{
    /// <summary>
    /// Listens on 127.0.0.1:17008 and answers discovery (0x31) with 0x32, a boot configuration query
    /// (0x35) for its Ethernet address with 0x36, and a config boot (0x42) with 0x43 and ACK; the
    /// fields come from its members.
    /// </summary>
    public class IPlessDevice : IDisposable
    {
        public byte[] EthernetAddress = { 0x08, 0x00, 0x06, 0x01, 0x02, 0x03 };
        public byte[] IpAddress = { 127, 0, 0, 1 };
        public byte[] Netmask = { 255, 0, 0, 0 };
        public byte[] Gateway = { 0, 0, 0, 0 };
        public string OrderID = "7KM4212-0BA00-3AA0  ";
        public byte[] LastConfigBoot;

        private readonly UdpClient m_Client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 17008));

        public void Start()
        {
            new Thread(Serve) { IsBackground = true, Name = "IPlessDevice" }.Start();
        }

        public void Dispose()
        {
            m_Client.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    IPEndPoint sender = null;
                    byte[] request = m_Client.Receive(ref sender);
                    byte[] answer = Answer(request);
                    if (answer != null) m_Client.Send(answer, answer.Length, sender);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private bool ForMe(byte[] request, int offset)
        {
            for (int i = 0; i < 6; i++)
            {
                if (request[offset + i] != 0xFF && request[offset + i] != EthernetAddress[i]) return false;
            }
            return true;
        }

        private byte[] Answer(byte[] request)
        {
            if (request.Length < 8 || !ForMe(request, 2)) return null;
            switch (request[0])
            {
                case 0x31:
                    {
                        byte[] answer = new byte[72];
                        answer[0] = 0x32;
                        answer[1] = 0x01;
                        Array.Copy(EthernetAddress, 0, answer, 2, 6);
                        Array.Copy(IpAddress, 0, answer, 8, 4);
                        Array.Copy(Netmask, 0, answer, 12, 4);
                        Array.Copy(Gateway, 0, answer, 16, 4);
                        Encoding.ASCII.GetBytes(OrderID, 0, Math.Min(20, OrderID.Length), answer, 20);
                        return answer;
                    }
                case 0x35:
                    {
                        byte[] answer = new byte[146];
                        answer[0] = 0x36;
                        answer[1] = 0x01;
                        Array.Copy(EthernetAddress, 0, answer, 2, 6);
                        Array.Copy(EthernetAddress, 0, answer, 14, 6);
                        Array.Copy(IpAddress, 0, answer, 20, 4);
                        Array.Copy(Netmask, 0, answer, 24, 4);
                        Array.Copy(Gateway, 0, answer, 28, 4);
                        Encoding.ASCII.GetBytes(OrderID, 0, Math.Min(20, OrderID.Length), answer, 76);
                        return answer;
                    }
                case 0x42:
                    {
                        LastConfigBoot = request;
                        byte[] answer = new byte[9];
                        answer[0] = 0x43;
                        answer[1] = 0x01;
                        Array.Copy(EthernetAddress, 0, answer, 2, 6);
                        answer[8] = 0x41;
                        return answer;
                    }
                default:
                    return null;
            }
        }
    }
}
