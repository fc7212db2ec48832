/*
 * Serial stream for Modbus ASCII that turns reads of binary bytes into reads of hex-digit
 * character pairs. Read waits until twice the requested count of characters is buffered, consumes
 * them, and decodes each pair with ConvertTwoCharsToByte. The ASCII request also calls
 * ConvertTwoCharsToByte directly to decode single values such as the sent slave id and the
 * received LRC.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    public class SerialAsciiPortAdapter : SerialPortAdapter
    {
        public SerialAsciiPortAdapter(SerialPort port, string networkId) : base(port, networkId)
        {
        }

        #region Stream override methods

        public override int Read(byte[] buffer, int offset, int count)
        {
            // Each decoded byte needs two ASCII characters, so a count of 3 needs 6 buffered
            // bytes.
            var bufferedResponse = count * 2;
            int available;

            lock (readBufferLock)
            {
                // Reset before checking so a signal for data arriving after the check is kept.
                waitOnRead.Reset();
                available = BytesAvailable();
            }

            // Allows one wait per needed character plus one, each bounded by readTimeout; a count
            // of 1 allows 3 waits.
            var leftRetries = bufferedResponse + 1;      // Number of possible blocking retries

            while (available < bufferedResponse && (leftRetries-- > 0))
            {
                if (WaitHandle.WaitAll(new WaitHandle[] {waitOnRead}, readTimeout, false))
                {
                    lock (readBufferLock)
                    {
                        waitOnRead.Reset();
                        // If we don't get all bytes here we leave the
                        // while-loop  and abort the reading with 
                        // stream closed to trigger the error 
                        // counter.
                        available = BytesAvailable();
                    }
                }
                else
                {
                    // Mark as timeout.
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Read: ...timeout.");
                    }

                    // A timeout is reported as -1 instead of by throwing.
                    return -1;
                }
            }

            lock (readBufferLock)
            {
                try
                {
                    var asciiBufferedResponse = new byte[bufferedResponse];
                    Array.Copy(readBuffer, readPosition, asciiBufferedResponse, 0, bufferedResponse);
                    // readPosition moves past the characters before they are decoded, so
                    // characters that fail to decode are still consumed.
                    readPosition += bufferedResponse;

                    int decodedCount = 0;
                    // Convert read bytes to decimal (which are hexadecimal values) 
                    for (int i = 0; i < bufferedResponse; i += 2)
                    {
                        buffer[decodedCount + offset] = ConvertTwoCharsToByte(asciiBufferedResponse[i], asciiBufferedResponse[i+1]);
                        decodedCount++;
                    }
                }
                catch (Exception)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Read: ...convert error.");
                    }

                    // Non-hex characters make byte.Parse throw, which ends up here as -1.
                    return -1;
                }
            }
            // Returns the decoded count, which is half the number of characters consumed.
            return count;
        }

        #endregion Stream override methods
        
        /// <summary>
        /// The first character is the high digit: the bytes for '3' and 'A' give 0x3A. byte.Parse
        /// with HexNumber accepts upper- and lowercase digits and throws on anything else.
        /// </summary>
        public static byte ConvertTwoCharsToByte(byte first, byte second)
        {
            var firstChar = (char) first;
            var secondChar = (char) second;

            return byte.Parse(firstChar + secondChar.ToString(), System.Globalization.NumberStyles.HexNumber);
        }
    }
}
