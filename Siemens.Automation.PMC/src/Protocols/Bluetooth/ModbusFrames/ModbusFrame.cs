/*
 * Base for the Bluetooth Modbus response frames, holding the slave address, function code, CRC and
 * whole raw frame. Subclasses add the fields that follow the function code, and the builders in
 * ModbusFrameBuilders create them.
 */
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public abstract class ModbusFrame
    {
        #region Constants

        /// <summary>
        /// Smallest frame TryBuildFromRawBytes accepts: slave address, function code, one data byte
        /// and two CRC bytes, which is exactly an exception reply.
        /// </summary>
        public const int MINIMUM_SIZE = 5;

        #endregion

        #region Members

        private IModbusResponse m_ModbusResponse;

        #endregion

        #region Constructors

        public ModbusFrame(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes)
        {
            SlaveAddress = slaveAddress;
            FunctionCode = functionCode;
            Crc = crc;
            RawBytes = rawBytes;
        }

        #endregion

        #region Properties

        public byte SlaveAddress { get; private set; }
        public byte FunctionCode { get; private set; }
        public byte[] Crc { get; private set; } = new byte[0];
        public byte[] RawBytes { get; private set; } = new byte[0];

        public IModbusResponse ModbusResponse
        {
            get
            {
                // Until a response is assigned, each read returns a new ModbusException result
                // that is not kept.
                if (m_ModbusResponse != null)
                {
                    return m_ModbusResponse;
                }
                return new ModbusResponse(CallStateEnum.ModbusException);
            }
            set { m_ModbusResponse = value; }
        }
        #endregion
    }
}
