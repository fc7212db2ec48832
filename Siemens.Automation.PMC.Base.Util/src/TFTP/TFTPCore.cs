using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Siemens.Automation.PMC.Base.Util.TFTP
{
    /// <summary>
    /// TFTP server core (RFC 1350) over UDP port 69: answers read requests with the stream
    /// GetFileHandler returns, in 512 byte blocks from a port of its own per transfer.
    /// </summary>
    public class TFTPCore : IDisposable
    {
        public enum ErrorCodes
        {
            NoError = -1,
            NotDefined = 0,
            FileNotFound = 1,
            AccessViolation = 2,
            DiskFull = 3,
            IllegalOperation = 4,
            UnknownTransferID = 5,
            FileAlreadyExists = 6,
            NoSuchUser = 7
        }

        public delegate Stream GetFileDelegate(string filename, string mode);

        private const int TftpPort = 69;
        private const int BlockSize = 512;
        private const int Timeout = 3000;
        private const int Retries = 5;

        private UdpClient listener;
        private ErrorCodes errorCode = ErrorCodes.NoError;

        public GetFileDelegate GetFileHandler;

        public bool IsRunning
        {
            get { return listener != null; }
        }

        public ErrorCodes ErrorCode
        {
            get { return errorCode; }
        }

        /// <summary>
        /// The address and port devices reach the server at; null while stopped.
        /// </summary>
        public IPEndPoint LocalEndpoint
        {
            get
            {
                UdpClient client = listener;
                if (client == null)
                    return null;
                IPEndPoint endpoint = (IPEndPoint)client.Client.LocalEndPoint;
                if (!endpoint.Address.Equals(IPAddress.Any))
                    return endpoint;
                foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address))
                        return new IPEndPoint(address, endpoint.Port);
                }
                return null;
            }
        }

        public void Start()
        {
            if (listener != null)
                return;
            try
            {
                listener = new UdpClient(new IPEndPoint(IPAddress.Any, TftpPort));
            }
            catch (SocketException)
            {
                listener = null;
                errorCode = ErrorCodes.NotDefined;
                return;
            }
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start(listener);
        }

        public void Stop()
        {
            UdpClient client = listener;
            listener = null;
            if (client != null)
                client.Close();
        }

        private void Listen(object state)
        {
            UdpClient client = (UdpClient)state;
            try
            {
                while (true)
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] request = client.Receive(ref remote);
                    Thread transfer = new Thread(delegate() { HandleRequest(request, remote); });
                    transfer.IsBackground = true;
                    transfer.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void HandleRequest(byte[] request, IPEndPoint remote)
        {
            using (UdpClient transfer = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                transfer.Client.ReceiveTimeout = Timeout;
                int opcode = request.Length >= 2 ? (request[0] << 8) | request[1] : 0;
                string[] fields = Encoding.ASCII.GetString(request, 2, Math.Max(0, request.Length - 2)).Split('\0');
                if (opcode != 1 || fields.Length < 2)
                {
                    SendError(transfer, remote, ErrorCodes.IllegalOperation, "Only read requests are served");
                    return;
                }
                GetFileDelegate handler = GetFileHandler;
                Stream stream = null;
                try
                {
                    stream = handler == null ? null : handler(fields[0], fields[1].ToLowerInvariant());
                }
                catch (Exception)
                {
                    stream = null;
                }
                if (stream == null)
                {
                    SendError(transfer, remote, ErrorCodes.FileNotFound, "File not found");
                    return;
                }
                using (stream)
                {
                    SendFile(transfer, remote, stream);
                }
            }
        }

        private void SendFile(UdpClient transfer, IPEndPoint remote, Stream stream)
        {
            byte[] buffer = new byte[BlockSize];
            ushort block = 0;
            int read;
            do
            {
                read = 0;
                int n;
                while (read < BlockSize && (n = stream.Read(buffer, read, BlockSize - read)) > 0)
                    read += n;
                block++;
                byte[] packet = new byte[4 + read];
                packet[1] = 3;
                packet[2] = (byte)(block >> 8);
                packet[3] = (byte)block;
                Array.Copy(buffer, 0, packet, 4, read);
                if (!SendBlock(transfer, remote, packet, block))
                    return;
            }
            while (read == BlockSize);
        }

        /// <summary>
        /// Sends one DATA packet until its ACK arrives; false when the client gave up or stayed silent.
        /// </summary>
        private bool SendBlock(UdpClient transfer, IPEndPoint remote, byte[] packet, ushort block)
        {
            for (int attempt = 0; attempt < Retries; attempt++)
            {
                transfer.Send(packet, packet.Length, remote);
                try
                {
                    while (true)
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] answer = transfer.Receive(ref from);
                        if (!from.Equals(remote))
                        {
                            SendError(transfer, from, ErrorCodes.UnknownTransferID, "Unknown transfer ID");
                            continue;
                        }
                        if (answer.Length >= 2 && answer[1] == 5)
                        {
                            errorCode = ErrorCodes.NotDefined;
                            return false;
                        }
                        if (answer.Length >= 4 && answer[1] == 4 && ((answer[2] << 8) | answer[3]) == block)
                            return true;
                    }
                }
                catch (SocketException)
                {
                }
            }
            errorCode = ErrorCodes.NotDefined;
            return false;
        }

        private void SendError(UdpClient transfer, IPEndPoint remote, ErrorCodes code, string message)
        {
            errorCode = code;
            byte[] text = Encoding.ASCII.GetBytes(message);
            byte[] packet = new byte[5 + text.Length];
            packet[1] = 5;
            packet[3] = (byte)code;
            Array.Copy(text, 0, packet, 4, text.Length);
            transfer.Send(packet, packet.Length, remote);
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
