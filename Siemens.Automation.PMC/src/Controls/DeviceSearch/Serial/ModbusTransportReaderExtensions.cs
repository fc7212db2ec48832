/*
 * Wraps synchronous Modbus reads on an IModbusTransport. Each helper calls BeginRequest and then
 * EndRequest at once, and passes the response to HandleCommunicationError. That method turns
 * certain failure states into exceptions. GetIm0 builds on ReadHoldingRegisters, adding retries
 * and decoding the register block into IMData.
 */
using Siemens.Automation.PMC.Utils.Converter;
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal static class ModbusTransportReaderExtensions
    {
        /// <summary>
        /// Returns the response only when its CallState is Finished and null in every other state.
        /// Because of this, callers can check for null instead of reading the state.
        /// </summary>
        internal static IModbusResponse ReadHoldingRegisters(this IModbusTransport modbusTransport, int modbusAddress, int timeoutMillisecs, ushort registerAddress, ushort registerCount)
        {
            // The Modbus address is cast to byte, so values above 255 wrap around. For example,
            // 256 becomes 0.
            var state = modbusTransport.BeginRequest(new ReadHoldingRegistersRequest((byte)modbusAddress, timeoutMillisecs, registerAddress, registerCount), null);
            var response = modbusTransport.EndRequest(state);
            HandleCommunicationError(response, modbusTransport);
            if (response.CallState == CallStateEnum.Finished)
            {
                return response;
            }
            return null;
        }

        internal static IModbusResponse ReadInputRegisters(this IModbusTransport modbusTransport, int modbusAddress, int timeoutMillisecs, ushort registerAddress, ushort registerCount)
        {
            var state = modbusTransport.BeginRequest(new ReadInputRegistersRequest((byte)modbusAddress, timeoutMillisecs, registerAddress, registerCount), null);
            var response = modbusTransport.EndRequest(state);
            HandleCommunicationError(response, modbusTransport);
            if (response.CallState == CallStateEnum.Finished)
            {
                return response;
            }
            return null;
        }

        /// <summary>
        /// Unlike the register reads, this method and ReadDeviceIdentification return the response
        /// in any call state. Callers must check CallState themselves.
        /// </summary>
        internal static IModbusResponse ReadATCDeviceIdentification(this IModbusTransport modbusTransport, int modbusAddress, int timeoutMillisecs)
        {
            var state = modbusTransport.BeginRequest(new ReportSlaveIdRequest((byte)modbusAddress, timeoutMillisecs), null);
            var response = modbusTransport.EndRequest(state);
            HandleCommunicationError(response, modbusTransport);
            return response;

        }

        internal static IModbusResponse ReadDeviceIdentification(this IModbusTransport modbusTransport, int modbusAddress, int timeoutMillisecs)
        {
            var state = modbusTransport.BeginRequest(new ReadDeviceIdentificationRequest((byte)modbusAddress, timeoutMillisecs, 0, 0), null);
            var response = modbusTransport.EndRequest(state);
            HandleCommunicationError(response, modbusTransport);
            return response;
        }

        /// <summary>
        /// Makes up to three attempts while ReadHoldingRegisters returns null. Each attempt reads
        /// 27 registers starting at im0Address. Exceptions raised by HandleCommunicationError are
        /// not retried; they leave this method at once.
        /// </summary>
        internal static IMData GetIm0(this IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs, ushort im0Address = 64001)
        {
            var counter = 0;
            IModbusResponse response;
            do
            {
                counter++;
                response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, im0Address, 27);
            } while (response == null && counter < 3);
            if (response == null || response.CallState != CallStateEnum.Finished)
            {
                return IMData.NullData;
            }
            // The first two bytes of the response data are dropped. The rest is decoded as
            // big-endian ushort values.
            var v = new BigEndianByteArray(response.ResponseData.Skip(2).ToArray());
            var idValues = BigEndianConverter.ToBigEndianUShortArray(v);
            return IMData.Create(idValues);
        }

        /// <summary>
        /// Converts fatal transport states into exceptions. Other states, such as a plain timeout,
        /// pass through unchanged. On a ModbusTcpTransport a NetworkBroken state does not throw, so
        /// the caller sees a non-Finished response instead.
        /// </summary>
        internal static void HandleCommunicationError(IModbusResponse response, IModbusTransport transport)
        {
            if (response.CallState == CallStateEnum.Timeout &&
                response.ExceptionCode == ModbusExceptionEnum.SlaveDeviceFailure)
            {
                throw new System.IO.IOException("Serial port cannot be written");
            }
            if (response.CallState == CallStateEnum.ComPortAccessDenied)
            {
                throw new System.UnauthorizedAccessException("The selected com port is busy");
            }
            if (response.CallState == CallStateEnum.NetworkBroken && !(transport is ModbusTcpTransport))
            {
                throw new System.IO.IOException("Communication was interrupted");
            }
        }
    }

}
