using System;
using System.IO;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions {
  /// <summary>
  /// Represents read coils request, that is function code 01 (0x01).
  /// </summary>
  internal class ReadCoilsRequest : ModbusRequest {

    /// <summary>
    /// Defines the function code for a read coils request, that is 01(0x01).
    /// </summary>
    private const byte functionCode = 0x01;

    /// <summary>
    /// Defines the maximum number of registers that can be read with this method.
    /// </summary>
    private const int MaxNumberOfRegisters = 0x07D0; // 2000 dec

    /// <summary>
    /// Initializes an read coils request instance.
    /// </summary>
    /// <param name="slaveId">The slave identifier.</param>
    /// <param name="responseTimeout">The response timeout.</param>
    /// <param name="startAddress">The start address.</param>
    /// <param name="numberOfCoils">The number of coils.</param>
    public ReadCoilsRequest(byte slaveId, int responseTimeout, ushort startAddress, ushort numberOfCoils)
      : base(slaveId, responseTimeout)
    {

      // Counts up to 2000 (0x07D0) pass this check, and a count of zero is not rejected here.
      if (numberOfCoils > ReadCoilsRequest.MaxNumberOfRegisters)
      {
        throw new ArgumentOutOfRangeException("numberOfCoils", "The maximum number of registers to be read (which is 2000) was exceeded.");
      }

      byte[] pduFrame = new byte[5];

      /*
      * PDU
      * FC (1b) | First Discrete Input (2b) | Number of input points (2b)
      * 
      * Stream
      *      + 7e + 01 + 03 + 0e + 8d + 7e
      *     [0]    [1]  [2]  [3]  [4]  [5]
      */
      pduFrame[0] = functionCode;
      // Address and count are written big-endian. A startAddress of 0x1234 becomes 0x12, 0x34, and
      // a count of 10 becomes 0x00, 0x0A.
      pduFrame[1] = (byte)(startAddress / 256);
      pduFrame[2] = (byte)(startAddress % 256);
      pduFrame[3] = (byte)(numberOfCoils / 256);
      pduFrame[4] = (byte)(numberOfCoils % 256);

      this.PduFrame = pduFrame;
    }

    /// <summary>
    /// Parses a resonse frame against this request instance.
    /// </summary>
    /// <param name="currNetwork">
    /// The stream for which the response frame to parse is available from.
    /// </param>
    /// <returns>An appropriate object implementing <see cref="IModbusResponse"/>.</returns>
    /// <include file='../include/Modbus.xml' path='docs/method[@name="Parse"]/example_stream/*'/>
    public override IModbusResponse Parse(WriteThroughStream currNetwork)
    {
      // The response is parsed entirely by the base class.
      return base.Parse(currNetwork);
    }
  }
}
