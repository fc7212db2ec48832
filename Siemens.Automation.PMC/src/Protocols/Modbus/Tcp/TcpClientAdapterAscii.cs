using System;
using System.Net;
using System.Net.Sockets;

namespace Siemens.Automation.PMC.Protocols.Modbus.Tcp
{
    /// <summary>
    /// TCP client adapter for ASCII encoded streams.
    /// </summary>
    class TcpClientAdapterAscii : TcpClientAdapter
    {
        /// <summary>
        /// Initializes a new instance of TcpClientAdapterAscii class.
        /// </summary>
        public TcpClientAdapterAscii(IPEndPoint endPoint, string networkId)
            : base(endPoint, networkId)
        {
        }

        protected TcpClientAdapterAscii(IPEndPoint endPoint, string networkId, int readBufferLength)
            : base(endPoint, networkId, readBufferLength)
        {
        }

        /// <summary>
        /// Each output byte arrives as two hex characters, so count bytes need count * 2 input
        /// bytes.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Reading from ASCII stream needs twice as much bytes as Binary stream
            int reqBytes = count * 2;

            int bytesReady;
            lock (readBufferLock)
            {
                // Reset before checking so a signal for data arriving after the check is kept.
                waitOnRead.Reset();
                bytesReady = BytesAvailable();
            }

            // Limits how many wake-ups are waited for; if the limit runs out with too little data,
            // the copy below reads past what has arrived.
            int numberOfRetries = reqBytes + 1;
            while ((bytesReady < reqBytes) && (numberOfRetries-- > 0))
            {
                if (waitOnRead.WaitOne(readTimeout, false))
                {
                    lock (readBufferLock)
                    {
                        waitOnRead.Reset();
                        bytesReady = BytesAvailable();
                    }
                }
                else
                {
                    if (WriteThroughStream.logger.IsDebugEnabled)
                    {
                        WriteThroughStream.logger.Debug("Read: ...timeout.");
                    }
                    // Returns -1 on timeout rather than the number of bytes read; readPosition is
                    // not advanced.
                    return -1;
                }
            }

            lock (readBufferLock)
            {
                byte[] asciiBuffer = new byte[reqBytes];
                Array.Copy(readBuffer, readPosition, asciiBuffer, 0, reqBytes);
                readPosition += reqBytes;

                // Convert to byte array
                int index = 0;
                // Pairs are decoded in order, e.g. '1','F' gives 0x1F at buffer[offset].
                for (int i = 0; i < reqBytes; i += 2)
                {
                    buffer[index + offset] = ConvertTwoCharsToByte(asciiBuffer[i], asciiBuffer[i + 1]);
                    index++;
                }
            }

            return count;
        }

        /// <summary>
        /// Convert two bytes (chars) to other byte
        /// </summary>
        public static byte ConvertTwoCharsToByte(byte first, byte second)
        {
            // Throws FormatException when either character is not a hex digit.
            return byte.Parse(((char) first).ToString() + ((char) second).ToString(),
                System.Globalization.NumberStyles.HexNumber);
        }
    }
}
