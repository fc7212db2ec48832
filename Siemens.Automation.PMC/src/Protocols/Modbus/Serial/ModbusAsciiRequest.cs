/*
 * Handles the Modbus ASCII variant of a serial request: it sends a ModbusAsciiFrame and replaces
 * the base class's slave-id and checksum checks. A reply must begin with the start character, and
 * its slave id is compared with the one written into the sent frame. After the base class has
 * parsed the response, the LRC and the closing CR LF are read and checked.
 */
using System;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils.Logging.Logger;
using Siemens.Automation.PMC.Utils.ModbusLogger;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    /// <summary>
    /// http://www.simplymodbus.ca/ASCII.htm
    /// </summary>
    internal class ModbusAsciiRequest : ModbusSerialRequest
    {
        /// <summary>
        /// This is the same object as the base class's network field, so reads through either one
        /// advance the same stream.
        /// </summary>
        private WriteThroughStream mAsciiNetwork;

        public ModbusAsciiRequest(object asyncState, WriteThroughStream network, IModbusRequest request)
            : base(asyncState, network, request)
        {
            mAsciiNetwork = network;
        }
        
        protected override ISerialFrame GetFrame(IModbusRequest request)
        {
            return new ModbusAsciiFrame(request);
        }

        protected bool SkipStartByte()
        {
            int startByte = mAsciiNetwork.ReadOneByte();
            // Any byte other than the start character makes CheckSlaveId fail without reading the
            // slave id.
            return startByte == 0x3a;
        }
        
        protected override bool CheckSlaveId()
        {
            if (!SkipStartByte())
            {
                return false;
            }
            
            var left = 1;           // Number of bytes left to read, SlaveId
            var read = 0;
          
            try
            {
                while (left > 0)
                {
                    // readPosition is 0 at the start of each try, so the slave id lands in
                    // readBuffer[0], which the comparison below reads.
                    var c = mAsciiNetwork.Read(readBuffer, (readPosition + read) , left);

                    if (c == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckSlaveId: stream closed.");
                        }

                        streamClosed = true;
                        break;
                    }

                    read += c;
                    left -= c;
                }
            }
            finally
            {
                readPosition += read;
            }

            // No async notification. ReadSlaveId waits until 
            // SlaveId is received or StreamClosed.
            if (left == 0 &&
                readBuffer[0] == SerialAsciiPortAdapter.ConvertTwoCharsToByte(mSerialFrame.NetworkFrame[1],
                                                                              mSerialFrame.NetworkFrame[2]))
            {
                // Reached only when one byte was read and it equals the slave id decoded from
                // characters 1 and 2 of the sent frame, the two after the start character.
                return true;
            }

            return false;
        }

        protected override bool CheckCrc()
        {
            // Reconstruct the ADU (1. byte is slave id)
            var first = mAsciiNetwork.ReadOneByte();
            var second = mAsciiNetwork.ReadOneByte();
            // At this point readPosition counts the slave id plus the response data that Receive
            // copied in after it, so this array holds just the response data. The LRC is
            // recomputed over the slave id and these bytes and compared with the two received hex
            // characters.
            var asduFrame = new byte[readPosition - 1];
            Array.Copy(readBuffer, 1, asduFrame, 0, asduFrame.Length);
            if (ModbusAsciiFrame.CalculateLRC(readBuffer[0], asduFrame) != SerialAsciiPortAdapter.ConvertTwoCharsToByte(first, second))
            {
                return false;
            }

            // Reached only when the LRC matches; the two bytes after it must be the line ending
            // that the frame builder writes.
            first = mAsciiNetwork.ReadOneByte();
            second = mAsciiNetwork.ReadOneByte();

            // Accepts the frame only when both CR and LF are in place.
            return (first == 0x0d) && (second == 0x0a);
        }
    }
}
