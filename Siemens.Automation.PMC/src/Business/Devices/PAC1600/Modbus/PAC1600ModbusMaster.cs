/*
 * Wraps another communication master to reach a device's parameters through a menu, submenu and
 * parameter selection as well as through plain register addresses. For an address whose register
 * address is zero, its source id is split into three indices, each is written to its own selector
 * register, and then the content register is read or written. The split indices are kept in
 * instance fields between parsing and presetting, so both steps run inside one lock on the shared
 * transport. Password variants first write the password register and then take the same path.
 * Every other interface member forwards unchanged to the wrapped master.
 */
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Parameter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Modbus
{
    internal class PAC1600ModbusMaster : ICommunicationMaster, IDisposable, IPAC1600CustomMaster
    {
        /// <summary>
        /// Selector values from the last MenuIndexParser call, read later by PresetMenuIndicies;
        /// they are only consistent while the caller holds the transport lock.
        /// </summary>
        private ushort indexMenu, indexSubmenu, indexParameter;
        /// <summary>
        /// The register constants are one-based: each request subtracts 1, so the menu selector
        /// 20480 goes out as 20479 and the content register 20484 as 20483.
        /// </summary>
        private const UInt16 REGISTER_ADDRESS_Menu = 20 * 1024;
        private const UInt16 REGISTER_ADDRESS_Submenu = 20 * 1024 + 1;
        private const UInt16 REGISTER_ADDRESS_Parameter = 20 * 1024 + 2;
        private const UInt16 REGISTER_ADDRESS_ParameterContent = 20 * 1024 + 4;
        private const UInt16 REGISTER_ADDRESS_DeviceExpansionModule = 8433;
        private const UInt16 REGISTER_ADDRESS_Password = 8182;
        /// <summary>
        /// The expansion report reads 32781 and 32783, one below these two constants, by the same
        /// minus-one rule.
        /// </summary>
        private const UInt16 REGISTER_ADDRESS_DeviceExpansionModule1 = 32 * 1024 + 14;//32782
        private const UInt16 REGISTER_ADDRESS_DeviceExpansionModule2 = 32 * 1024 + 16;//32784
        private const int RETRY_INTERVAL = 100;
        public IAddress WriteCommand { get; set; }
        public ICommunicationMaster CommunicationMaster
        {
            get; private set;
        }
        /// <summary>
        /// The wrapped master supplies slave id, timeout, transport and stop state for every
        /// request, and Dispose disposes it, so this object owns it.
        /// </summary>
        public PAC1600ModbusMaster(ICommunicationMaster communicationMaster)
        {
            this.CommunicationMaster = communicationMaster;
        }

        /// <summary>
        /// Returns false for a plain register address, which leaves the index fields unchanged. For
        /// a zero register address it splits the decimal source id into two-digit groups: 20305
        /// gives menu 2, submenu 3, parameter 5; digits above the fourth all go to the menu index.
        /// A source id that is not above zero throws instead of returning false.
        /// </summary>
        private bool MenuIndexParser(IAddress startAddress)
        {
            bool bRet = false;
            if (startAddress.RegisterAddress != 0)
            {
                return bRet;
            }
            if (startAddress.SourceId > 0)
            {
                indexMenu = (UInt16)(startAddress.SourceId / 10000);
                indexSubmenu = (UInt16)(startAddress.SourceId % 10000 / 100);
                indexParameter = (UInt16)(startAddress.SourceId % 100);
                bRet = true;
            }
            else
            {
                throw new Exception("No SourceId defined");
            }
            return bRet;
        }
        /// <summary>
        /// Makes up to three write attempts at one selector register and sleeps 100 ms after each
        /// failed one, the last included. It returns the last response, so the caller sees the
        /// final failure state.
        /// </summary>
        private IModbusResponse PresetMenuItemIndex(UInt16 registerAddress, UInt16 index)
        {
            //Write menu index
            IModbusRequest request;
            IModbusResponse response = null;
            // With retryCount starting at 3, failures at 3 and 2 continue, and a failure at 1
            // breaks, giving three attempts in all.
            for (int retryCount = 3; ; retryCount--)
            {
                request = new WriteSingleRegisterRequest(this.CommunicationMaster.SlaveId, this.CommunicationMaster.ResponseTimeout, (ushort)(registerAddress - 1), index);
                var asyncResult = this.CommunicationMaster.Transport.BeginRequest(request, null);
                response = this.CommunicationMaster.Transport.EndRequest(asyncResult);
                if (response.CallState != CallStateEnum.Finished)
                {
                    System.Threading.Thread.Sleep(RETRY_INTERVAL);
                }
                if (response.CallState == CallStateEnum.Finished)
                {
                    break;
                }
                if (retryCount <= 1)
                {
                    break;
                }
            }
            return response;
        }
        /// <summary>
        /// Writes menu, then submenu, then parameter, and stops at the first that never reaches
        /// Finished, so a later selector is never written after an earlier one failed.
        /// </summary>
        private IModbusResponse PresetMenuIndicies()
        {
            var response = PresetMenuItemIndex(REGISTER_ADDRESS_Menu, this.indexMenu);
            if (response.CallState != CallStateEnum.Finished)
            {
                return response;
            }
            response = PresetMenuItemIndex(REGISTER_ADDRESS_Submenu, this.indexSubmenu);
            if (response.CallState != CallStateEnum.Finished)
            {
                return response;
            }
            response = PresetMenuItemIndex(REGISTER_ADDRESS_Parameter, this.indexParameter);
            return response;
        }
        /// <summary>
        /// Single read without retry or lock. Callers pass the one-based address, and it is shifted
        /// down by one here.
        /// </summary>
        public IModbusResponse ReadHoldingRegisters(ushort registerAddress, ushort registerCount)
        {
            var request = new ReadHoldingRegistersRequest(this.CommunicationMaster.SlaveId, this.CommunicationMaster.ResponseTimeout, (ushort)(registerAddress - 1), registerCount);
            var asyncResult = this.CommunicationMaster.Transport.BeginRequest(request, null);
            return this.CommunicationMaster.Transport.EndRequest(asyncResult);
        }
        /// <summary>
        /// Needs the index fields set by MenuIndexParser. A failed preset gives a response with
        /// null data and no read at all. The read of Count registers from the content register then
        /// gets up to three attempts with 100 ms pauses.
        /// </summary>
        private IModbusResponse ReadHoldingRegistersWithParsableMenuIndicies(IAddress startAddress)
        {
            IModbusResponse response = PresetMenuIndicies();
            if (response.CallState != CallStateEnum.Finished)
            {
                return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);
            }
            for (int retryCount = 3; ; retryCount--)
            {
                response = ReadHoldingRegisters(REGISTER_ADDRESS_ParameterContent, startAddress.Count);
                if (response.CallState != CallStateEnum.Finished)
                {
                    System.Threading.Thread.Sleep(RETRY_INTERVAL);
                }
                if (response.CallState == CallStateEnum.Finished) // Modburs master and slave connection works correctly
                {
                    break;
                }
                if (retryCount <= 1)
                {
                    break;
                }
            }
            return response;
        }
        /// <summary>
        /// Returns two bytes, one per slot, or an empty array when stopped or when any of the three
        /// requests fails. All steps run under the transport lock so no other request can get
        /// between the selector write and the reads.
        /// </summary>
        IModbusResponseWithData<byte[]> IPAC1600CustomMaster.ReportDeviceExpansionModule()
        {
            IModbusResponse response;
            if (this.CommunicationMaster.IsStopped)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<byte[]>(response, new byte[] { });
            }
            ModbusResponseWithData<byte[]> responseWithData;
            lock (this.CommunicationMaster.Transport)
            {
                for (int retryCount = 5; ; retryCount--)
                {
                    //slot number
                    byte[] bResult = new byte[2];

                    //Menu/submenu
                    var request = new WriteSingleRegisterRequest(this.CommunicationMaster.SlaveId, this.CommunicationMaster.ResponseTimeout, (ushort)8432, 63 * 4 + 3);
                    var asyncResult = this.CommunicationMaster.Transport.BeginRequest(request, null);
                    response = this.CommunicationMaster.Transport.EndRequest(asyncResult);
                    if (response.CallState != CallStateEnum.Finished)
                    {
                        return new ModbusResponseWithData<byte[]>(response, new byte[] { });
                    }
                    //slot0 number
                    var request2 = new ReadHoldingRegistersRequest(this.CommunicationMaster.SlaveId, this.CommunicationMaster.ResponseTimeout, (ushort)32781, 1);
                    var asyncResult2 = this.CommunicationMaster.Transport.BeginRequest(request2, null);
                    response = this.CommunicationMaster.Transport.EndRequest(asyncResult2);
                    if (response.CallState != CallStateEnum.Finished)
                    {
                        return new ModbusResponseWithData<byte[]>(response, new byte[] { });
                    }
                    // Takes the byte at index 3 of the raw response data as the slot value.
                    bResult[0] = response.ResponseData[3];
                    //slot1 number
                    var request3 = new ReadHoldingRegistersRequest(this.CommunicationMaster.SlaveId, this.CommunicationMaster.ResponseTimeout, (ushort)32783, 1);
                    var asyncResult3 = this.CommunicationMaster.Transport.BeginRequest(request3, null);
                    response = this.CommunicationMaster.Transport.EndRequest(asyncResult3);
                    if (response.CallState != CallStateEnum.Finished)
                    {
                        return new ModbusResponseWithData<byte[]>(response, new byte[] { });
                    }
                    bResult[1] = response.ResponseData[3];

                    // Copies the slot 0 value into byte 2 of the second read's raw data, so the
                    // returned response carries both slot values.
                    response.ResponseData[2] = bResult[0];

                    responseWithData = new ModbusResponseWithData<byte[]>(response, bResult);
                    // The 500 ms pause follows each pass before the loop decides whether to end.
                    System.Threading.Thread.Sleep(500);
                    if (response.CallState != CallStateEnum.Received)
                    {
                        break;
                    }
                    if (retryCount <= 1)
                    {
                        break;
                    }
                }
            }
            return responseWithData;
        }
        /// <summary>
        /// Stop state is checked before taking the lock, so a stopped master returns StoppedByUser
        /// without touching the transport. The parser runs under the lock because it sets the
        /// shared index fields, and it can throw for a zero register address with no source id.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            IModbusResponse response;
            if (this.CommunicationMaster.IsStopped)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);
            }
            lock (CommunicationMaster.Transport)
            {
                if (!MenuIndexParser(startAddress))
                {
                    // A plain register address is written directly, without any menu selection.
                    var directRequest = new WriteMultipleRegistersRequest(this.CommunicationMaster.SlaveId, this.CommunicationMaster.ResponseTimeout, (UInt16)(startAddress.RegisterAddress - 1), command.ToUShorts());
                    var directAsyncResult = this.CommunicationMaster.Transport.BeginRequest(directRequest, null);
                    response = this.CommunicationMaster.Transport.EndRequest(directAsyncResult);
                    return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);
                }
                // Up to five passes, each presetting all three selectors again before writing
                // ActionCommand's ushort values to the content register. A pass only goes on to
                // the next one when the last state is Received; any other failure state ends the
                // loop at once.
                for (int retryCount = 5; ; retryCount--)
                {
                    response = PresetMenuIndicies();
                    if (response.CallState == CallStateEnum.Finished)
                    {
                        var request = new WriteMultipleRegistersRequest(this.CommunicationMaster.SlaveId, this.CommunicationMaster.ResponseTimeout, (UInt16)(PAC1600ModbusMaster.REGISTER_ADDRESS_ParameterContent - 1), command.ToUShorts());
                        var asyncResult = this.CommunicationMaster.Transport.BeginRequest(request, null);
                        response = this.CommunicationMaster.Transport.EndRequest(asyncResult);
                        if (response.CallState == CallStateEnum.Finished)
                        {
                            return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);
                        }
                        // Sleeps only after a preset that succeeded followed by a failed content
                        // write; a failed preset already paused inside PresetMenuItemIndex.
                        System.Threading.Thread.Sleep(RETRY_INTERVAL);
                    }
                    if (response.CallState != CallStateEnum.Received)
                    {
                        break;
                    }
                    if (retryCount <= 1)
                    {
                        break;
                    }
                }
            }
            // Data is always null for a write; only the call state tells the caller the outcome.
            return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);
        }
        /// <summary>
        /// The password goes through the wrapped master's single-register write. Only when it
        /// reaches Finished does the menu-aware write below run, so a failed password write is
        /// returned as it is with null data.
        /// </summary>
        public IModbusResponse WriteMultipleRegistersWithPassword(IAddress startAddress, ActionCommand command, UInt16 password)
        {
            var response = this.CommunicationMaster.WriteSingleRegister(new Address((UInt16)PAC1600ModbusMaster.REGISTER_ADDRESS_Password), new ActionCommand(password));
            if (response.CallState == CallStateEnum.Finished)
            {
                return ((ICommunicationMaster)this).WriteMultipleRegisters(startAddress, command);
            }
            return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);

        }
        /// <summary>
        /// Convert.ToUInt16 throws for text that is not a number or is above 65535, and turns a
        /// null string into 0.
        /// </summary>
        public IModbusResponse PreSetDevicePassword(string password)
        {
            return this.CommunicationMaster.WriteSingleRegister(new Address((UInt16)PAC1600ModbusMaster.REGISTER_ADDRESS_Password), new ActionCommand(System.Convert.ToUInt16(password)));
        }
        /// <summary>
        /// Same retry rule as the write: up to five passes, continuing only while the state is
        /// Received, with a 100 ms pause after each failed pass. Parsing is repeated on each pass,
        /// which gives the same indices every time for an unchanged address.
        /// </summary>
        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            IModbusResponse response;
            if (this.CommunicationMaster.IsStopped)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);
            }
            lock (CommunicationMaster.Transport)
            {
                for (int retryCount = 5; ; retryCount--)
                {
                    bool bParse = MenuIndexParser(startAddress);
                    if (bParse)
                    {
                        response = this.ReadHoldingRegistersWithParsableMenuIndicies(startAddress);
                    }
                    else
                    {
                        response = this.ReadHoldingRegisters(startAddress.RegisterAddress, startAddress.Count);
                    }
                    if (response.CallState == CallStateEnum.Finished)
                    {
                        // The cast needs the transport's response object to implement
                        // IModbusResponseWithData<ushort[]>. Failed results are instead rewrapped
                        // below with null data.
                        return (IModbusResponseWithData<ushort[]>)response;
                    }
                    System.Threading.Thread.Sleep(RETRY_INTERVAL);
                    if (response.CallState != CallStateEnum.Received)
                    {
                        break;
                    }
                    if (retryCount <= 1)
                    {
                        break;
                    }
                }
            }
            return new ModbusResponseWithData<ushort[]>(response, (ushort[])null);
        }
        /// <summary>
        /// Like WriteMultipleRegistersWithPassword: a password write that does not reach Finished
        /// is returned with null data, and no read is made.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadHoldingRegistersWithPassword(IAddress startAddress, ushort password)
        {

            var authorizationResponse = this.CommunicationMaster.WriteSingleRegister(new Address((UInt16)PAC1600ModbusMaster.REGISTER_ADDRESS_Password), new ActionCommand(password));
            if (authorizationResponse.CallState == CallStateEnum.Finished)
            {
                return ((ICommunicationMaster)this).ReadHoldingRegisters(startAddress);
            }
            return new ModbusResponseWithData<ushort[]>(authorizationResponse, (ushort[])null);
        }
        #region ICommunicationMaster Members

        IModbusTransport ICommunicationMaster.Transport
        {
            get { return CommunicationMaster.Transport; }
        }

        /// <summary>
        /// Setting timeout or slave id changes the wrapped master, which every request built in
        /// this class reads when it is created.
        /// </summary>
        int ICommunicationMaster.ResponseTimeout
        {
            get
            {
                return CommunicationMaster.ResponseTimeout;
            }
            set
            {
                CommunicationMaster.ResponseTimeout = value;
            }
        }

        byte ICommunicationMaster.SlaveId
        {
            get
            {
                return CommunicationMaster.SlaveId;
            }
            set
            {
                CommunicationMaster.SlaveId = value;
            }
        }

        bool ICommunicationMaster.IsStopped
        {
            get { return CommunicationMaster.IsStopped; }
        }

        ICommandExecutor ICommunicationMaster.GetExecutor(RequestTypeEnum commandType, DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            return CommunicationMaster.GetExecutor(commandType, deviceAction, data);
        }
        IModbusResponse ICommunicationMaster.ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite)
        {
            return CommunicationMaster.ReadWriteMultipleRegisters(writeAddress, readAddress, datatoWrite);
        }

        void ICommunicationMaster.StopCommunication()
        {
            CommunicationMaster.StopCommunication();
        }

        void ICommunicationMaster.ResumeCommunication()
        {
            CommunicationMaster.ResumeCommunication();
        }
        IModbusResponseWithData<IList<byte[]>> ICommunicationMaster.ReadDeviceIdentification(byte objectID, byte category)
        {
            return CommunicationMaster.ReadDeviceIdentification(objectID, category);
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadCoils(IAddress startAddress)
        {
            return CommunicationMaster.ReadCoils(startAddress);
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadDiscreteInputs(IAddress startAddress)
        {
            return CommunicationMaster.ReadDiscreteInputs(startAddress);
        }

        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadFileRecord(IAddress startAddress)
        {
            return CommunicationMaster.ReadFileRecord(startAddress);
        }

        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadInputRegisters(IAddress startAddress)
        {
            return CommunicationMaster.ReadInputRegisters(startAddress);
        }

        IModbusResponseWithData<byte[]> ICommunicationMaster.ReadFile(SystemFileFileId fileId, Func<uint, uint, bool> callback)
        {
            return CommunicationMaster.ReadFile(fileId, callback);
        }

        IModbusResponseWithData<IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord)
        {
            return CommunicationMaster.ReadDataLog(id, startOid, endOid, slot, processRecord);
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoil(IAddress address, ActionCommand command)
        {
            return CommunicationMaster.WriteSingleCoil(address, command);
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoilNoResponse(IAddress address, ActionCommand command)
        {
            return CommunicationMaster.WriteSingleCoilNoResponse(address, command);
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegister(IAddress address, ActionCommand command)
        {
            return CommunicationMaster.WriteSingleRegister(address, command);
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
        {
            return CommunicationMaster.WriteSingleRegisterNoResponse(address, command);
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoils(IAddress startAddress, ActionCommand command)
        {
            return CommunicationMaster.WriteMultipleCoils(startAddress, command);
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoilsNoResponse(IAddress startAddress, ActionCommand command)
        {
            return CommunicationMaster.WriteMultipleCoilsNoResponse(startAddress, command);
        }

        IModbusResponse ICommunicationMaster.WriteMultipleRegistersNoResponse(IAddress startAddress, ActionCommand command)
        {
            return CommunicationMaster.WriteMultipleRegistersNoResponse(startAddress, command);
        }

        IModbusResponse ICommunicationMaster.WriteFile(SystemFileFileId fileId, ActionCommand command, Func<uint, uint, bool> callback)
        {
            return CommunicationMaster.WriteFile(fileId, command, callback);
        }

        IModbusResponseWithData<byte[]> ICommunicationMaster.ReportSlaveID()
        {
            return CommunicationMaster.ReportSlaveID();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing this wrapper disposes the wrapped master too, so that master must not be used
        /// afterwards.
        /// </summary>
        void IDisposable.Dispose()
        {
            CommunicationMaster.Dispose();

        }

        #endregion
    }
}
