using System;

using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial {
  /// <summary>
  /// This class handles the creation and parsing of Modbus RTU frames.
  /// </summary>
  public class ModbusRtuFrame {

    /// <summary>
    /// The current assigned request.
    /// </summary>
    private IModbusRequest request;

    /// <summary>
    /// A complete Modbus frame of the underlying transport protocol.
    /// For example, a serial Modbus network sends ASCII or RTU frames over a network.
    /// </summary>
    private byte[] frame;

    /// <summary>
    /// Gets an byte array representation of the underlying Modbus frame.
    /// </summary>
    public byte [] NetworkFrame
    {
      get { return frame; }
    }

    /// <summary>
    /// Initializes a new <see cref="ModbusRtuFrame"/>-instance for a certain <see cref="ModbusRequest"/>.
    /// This constructor will create a complete frame incl. address- and checksum-bytes, for an RTU serial transport.
    /// You can access the address- and checksum-bytes with the <see cref="NetworkFrame"/> property.
    /// </summary>
    /// <param name="request">The request that caused the creation of a ModbusRtuFrame-instance.</param>
    public ModbusRtuFrame(IModbusRequest request)
    {
      this.request = request;

      // The frame is the slave id (1 byte), then the PDU, then the CRC (2 bytes). A 5-byte PDU
      // gives an 8-byte frame.
      byte[] data = new byte[3 + request.PduFrame.Length];
      data[0] = request.SlaveId;
      Array.Copy(request.PduFrame, 0, data, 1, request.PduFrame.Length);

      // The CRC covers the slave id and the PDU, which is every byte except the last two. For the
      // 8-byte frame that is the first 6 bytes.
      byte[] crc = CRC16.CalculateCrc(data, 0, request.PduFrame.Length + 1);
      data[data.Length - 2] = crc[0];
      data[data.Length - 1] = crc[1];

      this.frame = data;
    }

    #region validation methods

    /// <summary>
    /// Indicates whether the Crc validates against the entire provided frame.
    /// </summary>
    /// <param name="adu">The frame on which to check the CRC.</param>
    /// <param name="offset">The offset where the frame begins.</param>
    /// <param name="length">The number of bytes to use to check the CRC.</param>
    /// <returns>True, if CRC is correct, false otherwise.</returns>
    public static bool IsCrcCorrect(byte[] adu, int offset, int length)
    {
      if (length == 0)
        return false;

      // A CRC run over data that ends with its own CRC gives zero when the data is intact, so
      // length must include the two CRC bytes. A length of 0 is rejected before this.
      byte[] crc = CRC16.CalculateCrc(adu, offset, length);
      return crc[0] == 0 && crc[1] == 0;
    }

    #endregion

    #region frame parsing methods

    /// <summary>
    /// Extract a Modbus Pdu from an Modbus Rtu frame
    /// </summary>
    /// <param name="adu">The Rtu frame.</param>
    /// <param name="offset">The offset where the frame begins.</param>
    /// <param name="length">The length of the frame (including CRC.</param>
    /// <returns>The Pdu.</returns>
    public static byte[] ExtractPdu(byte[] adu, int offset, int length)
    {
      // The PDU size is length minus the slave id and the two CRC bytes, so an 8-byte frame gives
      // a 5-byte PDU. length must be at least 3, because a negative array size throws.
      byte[] pdu = new byte[length - 3]; // calculate pdu size: sizeof(pdu)=readed bytes-Checksum-SlaveId
      Array.Copy(adu, offset + 1, pdu, 0, pdu.Length);
      return pdu;
    }

    /// <summary>
    /// Indicates whether the response frame is an exception frame.
    /// </summary>
    /// <param name="responseFrame">The response frame.</param>
    /// <param name="offset">The offset where the frame begins.</param>
    /// <param name="readBytes">The amount of read bytes.</param>
    /// <returns>True, if MSB of Function Code is set, false otherwise.</returns>
    /// <example>
    /// Slave ID | FC | Exception Code | CRC | CRC
    /// ---------------------------------------------
    ///    0     |  1 |        2        |  3  |  4
    /// ---------------------------------------------
    /// 
    /// This method checks offset + 1.
    /// </example>
    /// <include file='../include/Modbus.xml' path='docs/method[@name="IsException"]/example_stream/*'/>
    public static bool IsException(byte[] responseFrame, int offset, int readBytes)
    {
      // An exception response echoes the function code with bit 0x80 set. At least two bytes must
      // be present from offset.
      return (responseFrame[offset + 1] & 0x80) > 0;
    }

    #endregion
  }
}
