using System;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class ReadWriteMultipleRegistersRequest : ModbusRequest
    {

        /*===================================================================================*/

        #region Constants

        private const byte FUNCTION_CODE = 0x17;
        /// <summary>
        /// Setting the high bit gives the function code the device returns on an exception, here
        /// 0x97.
        /// </summary>
        private const byte EXCEPTION_CODE = FUNCTION_CODE | 0x80;

        /// <summary>
        /// 125 read registers need 250 data bytes, which fits within MaxPduFrameSize.
        /// </summary>
        private const int MaxNumberOfRegistersToRead = 125;
        /// <summary>
        /// 121 registers need a 10-byte header plus 242 data bytes, 252 in total, which stays
        /// within MaxPduFrameSize of 253.
        /// </summary>
        private const int MaxNumberOfRegistersToWrite = 121;

        #endregion

        /*===================================================================================*/

        #region Fields

        private readonly ReadHoldingRegistersRequest readHoldingRegistersRequest;

        #endregion

        /*===================================================================================*/

        #region C'tor

        /// <summary>
        /// Generates a request to read from a range of holding registers next to writing to other range of holding registers in one modbus transaction.
        /// </summary>
        /// <param name="slaveId">The slave ID (1..255)</param>
        /// <param name="responseTimeout">The expected response timeout in milliseconds. Must be greater or equal to zero.</param>
        /// <param name="writeStartAddress">The start range address to write to</param>
        /// <param name="dataToWrite">The array of data to write</param>
        /// <param name="readStartAddress">The start range address to read from</param>
        /// <param name="numberOfRegistersToRead">The number of range registers to read</param>
        public ReadWriteMultipleRegistersRequest(byte slaveId, int responseTimeout, ushort writeStartAddress, ushort[] dataToWrite, ushort readStartAddress, ushort numberOfRegistersToRead)
            : base(slaveId, responseTimeout)
        {
            // dataToWrite must not be null. An empty array passes this check and gives a write
            // count of 0.
            if (dataToWrite.Length > MaxNumberOfRegistersToWrite || numberOfRegistersToRead > MaxNumberOfRegistersToRead)
            {
                throw new ArgumentOutOfRangeException("numberOfRegisters", "The maximum number of registers to be read or written was exceeded.");
            }

            // 10 header bytes plus 2 bytes per register. For 3 registers the frame is 16 bytes.
            PduFrame = new byte[10 + dataToWrite.Length * 2];

            PduFrame[0] = FUNCTION_CODE;
            PduFrame[1] = (byte)(readStartAddress / 256);
            PduFrame[2] = (byte)(readStartAddress % 256);
            PduFrame[3] = (byte)(numberOfRegistersToRead / 256);
            PduFrame[4] = (byte)(numberOfRegistersToRead % 256);

            PduFrame[5] = (byte)(writeStartAddress / 256);
            PduFrame[6] = (byte)(writeStartAddress % 256);
            PduFrame[7] = (byte)(dataToWrite.Length / 256);
            PduFrame[8] = (byte)(dataToWrite.Length % 256);
            // The byte count fits in one byte because at most 121 registers (242 bytes) are
            // allowed.
            PduFrame[9] = (byte)(dataToWrite.Length * 2);

            int index = 10;
            foreach (ushort value in dataToWrite)
            {
                PduFrame[index++] = (byte)(value / 256);
                PduFrame[index++] = (byte)(value % 256);
            }

            // The reply has the same shape as a read of holding registers, so parsing is delegated
            // to this helper using this function's own codes.
            readHoldingRegistersRequest = new ReadHoldingRegistersRequest(slaveId, responseTimeout, readStartAddress, numberOfRegistersToRead);
        }

        #endregion

        /*===================================================================================*/

        #region Methods

        /// <summary>
        /// Parses the network stream to retrieve the response of a <code>ReadWriteMultipleRegistersRequest</code>.
        /// </summary>
        /// <param name="currNetwork">The network stream</param>
        /// <returns>The resulting object of the request</returns>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            return readHoldingRegistersRequest.Parse(currNetwork, FUNCTION_CODE, EXCEPTION_CODE);
        }

        #endregion

        /*===================================================================================*/

        #region Properties

        /// <summary>
        /// Gets the expected registers in the answer.
        /// </summary>
        public override int NumberOfRegisters
        {
            get { return readHoldingRegistersRequest.NumberOfRegisters; }
        }

        #endregion
    }
}
