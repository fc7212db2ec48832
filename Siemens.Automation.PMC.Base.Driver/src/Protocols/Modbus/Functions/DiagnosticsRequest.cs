using System;
using System.IO;
using System.Text;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions {
  /// <summary>
  /// Represents a diagnostic request(and its response).
  /// </summary>
  public class DiagnosticsRequest : ModbusRequest {

    /// <summary>
    /// Defines the function code for this request.
    /// </summary>
    private const byte functionCode = 0x08;

    /// <summary>
    /// Defines the exception code for this request.
    /// </summary>
    private const byte exceptionCode = (byte)(functionCode | 0x80);

    /// <summary>
    /// Initializes a new <see cref="DiagnosticsRequest"/>-instance.
    /// </summary>
    /// <param name="slaveId">The id of the slave the request is passed to.</param>
    /// <param name="responseTimeout">The timeout to wait for the response.</param>
    /// <param name="subFunctionCode">The sub function code.</param>
    /// <param name="sentData">The sent data to transmit.</param>
    public DiagnosticsRequest(byte slaveId, int responseTimeout, DiagnosticsSubFuncCodeEnum subFunctionCode, ushort sentData)
      : base(slaveId, responseTimeout)
    {
      byte[] pduFrame = new byte[5];

      /*
      * PDU
      * FC (1b) | First Discrete Input (2b) | Number of input points (2b)
      * 
      * Stream
      *      + 7e + 08 + 04 + 02 + 00 + 00 + c1 + 7e
      *     [0]    [1]  [2]  [3]  [4]  [5]  [6]  [7]
      */
      pduFrame[0] = functionCode;
      // The sub function code and the data are each written as two big-endian bytes. sentData
      // 0x0102 becomes 0x01, 0x02.
      pduFrame[1] = (byte)((ushort)subFunctionCode / 256);
      pduFrame[2] = (byte)((ushort)subFunctionCode % 256);
      pduFrame[3] = (byte)(sentData / 256);
      pduFrame[4] = (byte)(sentData % 256);

      this.PduFrame = pduFrame;
    }

    /// <summary>
    /// Evaluates the response frame.
    /// </summary>
    /// <param name="currNetwork">
    /// The stream for which the response frame to parse is available from.
    /// </param>
    /// <returns>An appropriate object implementing <see cref="IModbusResponse"/>.</returns>
    /// <include file='../include/Modbus.xml' path='docs/method[@name="Parse"]/example_stream/*'/>
    public override IModbusResponse Parse(WriteThroughStream currNetwork)
    {
      // default value:
      IModbusResponse parsedResponse = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

      // The network is set only for the duration of this call and is cleared in the finally block.
      network = currNetwork;

      // While this stays true, the finally block rewinds the stream by every byte read. An
      // incomplete or timed-out response can then be read again from its start. It is set to false
      // once a complete, decisive response has been consumed.
      bool keepReadPosition = true;

      try
      {
        buffer = new byte[253];

        byte responseFunctionCode;
        byte exceptionCode;

        // A false result leaves keepReadPosition true, so the bytes of the header are rewound.
        if (!this.GetHeader(out responseFunctionCode, out exceptionCode))
        {
          return parsedResponse;
        }

        switch (responseFunctionCode)
        {
          case DiagnosticsRequest.functionCode:
            break;

          case DiagnosticsRequest.exceptionCode:
            // An exception response is final, so its bytes stay consumed.
            parsedResponse = new ModbusResponse(DiagnosticsRequest.exceptionCode, (ModbusExceptionEnum)exceptionCode);
            keepReadPosition = false;
            return parsedResponse;

          default:
            parsedResponse = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            keepReadPosition = false;
            return parsedResponse;
        }

        // Only one more byte is read here, and its value is taken from buffer[2].
        ushort subfunctionCode;
        if (!this.GetSubFunctionCode(out subfunctionCode))
        {
          return parsedResponse;
        }

        ushort value;
        if (!this.GetValues(out value))
        {
          return parsedResponse;
        }

        // data holds exactly the bytes consumed for this response.
        byte[] data = new byte[readPosition];
        Array.Copy(buffer, data, readPosition);
        parsedResponse = new ModbusResponseWithData<ushort>(CallStateEnum.Finished, ModbusExceptionEnum.NotAvailable, data, value);
        keepReadPosition = false;
      }
      catch (TimeoutException)
      {
        // keepReadPosition is still true here, so the partial response is rewound onto the stream.
        parsedResponse = new ModbusResponse(CallStateEnum.Timeout, null);
      }
      catch (Exception ex)
      {
        logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);
        throw;
      }
      finally
      {
        if (keepReadPosition)
        {
          // The stream is rewound by the number of bytes consumed. A readPosition of 3 gives
          // Seek(-3).
          int seek = -this.readPosition;

          if (logger.IsDebugEnabled)
          {
            StringBuilder sb = new StringBuilder();
            sb.Append(" Parse: ReadPosition: ");
            sb.Append(readPosition);
            sb.Append(" Seek: ");
            sb.Append(seek);

            logger.Debug(sb.ToString());
          }

          network.Seek(seek, SeekOrigin.Current);
          readPosition = 0;
        }

        this.network = null;
      }

      return parsedResponse;
    }

    /// <summary>
    /// Gets the sub function code of the response frame.
    /// </summary>
    /// <param name="subfunctionCode">The sub function code.</param>
    /// <returns>True, if operation succeded, false otherwise.</returns>
    private bool GetSubFunctionCode(out ushort subfunctionCode)
    {
      int remainingBytes = 1;
      int offset = 0;

      try
      {
        while (remainingBytes > 0)
        {
          // The loop keeps reading until the requested bytes have arrived. A return of 0 means the
          // stream is closed, and the method reports failure.
          int bytesRead = network.Read(buffer, readPosition + offset, remainingBytes);

          if (bytesRead == 0)
          {
            if (logger.IsDebugEnabled)
            {
              logger.Debug("GetSubFunctionCode: stream closed.");
            }

            subfunctionCode = 0;
            return false;
          }

          offset += bytesRead;
          remainingBytes -= bytesRead;
        } // while
      }
      finally
      {
        // The bytes read are counted even on an early return, so the rewind in Parse covers them.
        readPosition += offset;
      }

      // buffer[2] is a fixed index, so the header must have left readPosition at 2 before this
      // call.
      subfunctionCode = (ushort)(buffer[2]);

      if (logger.IsDebugEnabled)
      {
        logger.Debug("SubFunctionCode: ok.");
      }

      return true;
    }

    /// <summary>
    /// Reads the response values.
    /// </summary>
    /// <param name="value">The value representing the result.</param>
    /// <returns>True, if operation succeded, false otherwise.</returns>
    private bool GetValues(out ushort value)
    {
      int remainingBytes = 2;
      int offset = 0;

      try
      {
        while (remainingBytes > 0)
        {
          int bytesRead = network.Read(buffer, readPosition + offset, remainingBytes);

          if (bytesRead == 0)
          {
            if (logger.IsDebugEnabled)
            {
              logger.Debug("GetValues: stream closed.");
            }

            value = 0;
            return false;
          }

          offset += bytesRead;
          remainingBytes -= bytesRead;
        } // while
      }
      finally
      {
        readPosition += offset;
      }

      // The two bytes are combined big-endian. 0x12 and 0x34 give 0x1234.
      value = (ushort)(buffer[3] * 256 + buffer[4]);

      return true;
    }
  }
}
