/*
 * Wraps another ICommunicationMaster and gives ATC6300 parameters a menu-addressed path. An
 * address with register 0 carries a SourceId that is split into menu, submenu and parameter
 * indices. These are written to three index registers, and the parameter value is then read from
 * or written to one content register. Addresses with a nonzero register go straight to that
 * register or to the inner master, and most other interface members simply forward. The parsed
 * indices live in instance fields, both menu paths parse, preset and transfer while holding a lock
 * on the transport, and retries are paced by RETRY_INTERVAL.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Modbus
{
    /// <summary>
    /// ATC6300 communication master
    /// </summary>
    class ATC6x00ModbusMaster : ICommunicationMaster, IATC6x00CustomMaster
    {
        /// <summary>
        /// Register numbers for the index, content, password and expansion-module registers;
        /// requests built in this class subtract one from them to get the zero-based protocol
        /// offset.
        /// </summary>
        private readonly ATC6x00RegisterAddressContainer m_RegisterAddress;

        /// <summary>
        /// Pause in milliseconds, 3 s, after a failed attempt before the next one.
        /// </summary>
        private const int RETRY_INTERVAL = 3000;


        public IAddress WriteCommand { get; set; }
        /// <summary>
        /// The wrapped master: it supplies slave id, timeout, transport and stop state, receives
        /// every forwarded call and is disposed with this wrapper.
        /// </summary>
        public ICommunicationMaster CommunicationMaster { get; private set; }

        // menu paramerter index
        private ushort indexMenu = 0;
        /// <summary>
        /// Written only by MenuIndexParser and read by PresetMenuIndicies, so a preset always uses
        /// the indices of the last parsed address.
        /// </summary>
        private ushort indexSubmenu = 0;
        private ushort indexParameter = 0;

        #region "Constructor"
        public ATC6x00ModbusMaster(ICommunicationMaster communicationMaster, ATC6x00RegisterAddressContainer addressContainer)
        {
            CommunicationMaster = communicationMaster;
            m_RegisterAddress = addressContainer;
        }
        #endregion

        #region "Menu Index Parser"
        private bool MenuIndexParser(IAddress startAddress)
        {
            // A nonzero register address means direct addressing and leaves the index fields
            // unchanged; register 0 needs a positive SourceId, else the exception below is thrown.
            if (startAddress.RegisterAddress != 0) return false;

            if (startAddress.SourceId > 0)
            {
                // SourceId is split by decimal digits into menu, submenu and parameter: 20315
                // gives menu 2, submenu 3, parameter 15, and 1203 gives menu 0, submenu 12,
                // parameter 3.
                indexMenu = (ushort)(startAddress.SourceId / 10000);
                indexSubmenu = (ushort)((startAddress.SourceId % 10000) / 100);
                indexParameter = (ushort)(startAddress.SourceId % 100);
                return true;
            }

            throw new Exception("No SourceId defined");
        }
        #endregion

        #region "Preset Menu Index"
        /// <summary>
        /// set the value of menu register
        /// </summary>
        /// <param name="registerAddress">register address</param>
        /// <param name="index">menu index</param>
        /// <returns></returns>
        private IModbusResponse PresetMenuItemIndex(ushort registerAddress, ushort index)
        {
            IModbusResponse response = null;
            // Up to three attempts. After each failed one, including the last, the thread sleeps
            // RETRY_INTERVAL, so three failures block for about 9 s before the last response is
            // returned.
            int retryCount = 3;

            do
            {
                // Writes the index value into the given register, offset by one for the zero-based
                // protocol address.
                IModbusRequest request = new WriteSingleRegisterRequest(CommunicationMaster.SlaveId, CommunicationMaster.ResponseTimeout,
                (ushort)(registerAddress - 1), index);

                IAsyncResult asyncResult = CommunicationMaster.Transport.BeginRequest(request, null);

                response = CommunicationMaster.Transport.EndRequest(asyncResult);
                if (response.CallState != CallStateEnum.Finished)
                {
                    Thread.Sleep(RETRY_INTERVAL);
                }               
                if (response.CallState == CallStateEnum.Finished) break;
                retryCount--;
            } while (retryCount > 0);
          

            return response;
        }

        private IModbusResponse PresetMenuIndicies()
        {
            // Order is menu, submenu, parameter. The first response that is not Finished stops the
            // sequence and is returned, leaving the later index registers unwritten.
            IModbusResponse modbusResponse = PresetMenuItemIndex(m_RegisterAddress.Menu, indexMenu);
            if (modbusResponse.CallState != CallStateEnum.Finished) 
                return modbusResponse;
            modbusResponse = PresetMenuItemIndex(m_RegisterAddress.Submenu, indexSubmenu);
            if (modbusResponse.CallState != CallStateEnum.Finished) 
                return modbusResponse;
            modbusResponse = PresetMenuItemIndex(m_RegisterAddress.Parameter, indexParameter);
            return modbusResponse;
        }
        #endregion

        #region "Read from Memory"

        /// <summary>
        /// read backup memory
        /// </summary>
        /// <param name="registerAddress"></param>
        /// <param name="registerCount"></param>
        /// <returns></returns>
        private IModbusResponse ReadHoldingRegisters(ushort registerAddress, ushort registerCount)
        {
            // One attempt, with no retry and no lock of its own; both callers hold the transport
            // lock and handle retries.
            IModbusRequest request = new ReadHoldingRegistersRequest(CommunicationMaster.SlaveId, CommunicationMaster.ResponseTimeout,
                 (ushort)(registerAddress - 1), registerCount);

            IAsyncResult asyncResult = CommunicationMaster.Transport.BeginRequest(request, null);

            IModbusResponse response = CommunicationMaster.Transport.EndRequest(asyncResult);

            return response;
        }

        private IModbusResponse ReadHoldingRegistersWithParsableMenuIndicies(IAddress startAddress)
        {
            IModbusResponse modbusResponse;
            // Up to three rounds of preset then read. Each round repeats all three index writes,
            // because the read is only sent once they have all finished.
            int retryCount = 3;
            do
            {
                modbusResponse = PresetMenuIndicies();
                if (modbusResponse.CallState != CallStateEnum.Finished)
                {
                    // A failed preset is wrapped as a ModbusResponseWithData<ushort[]> with null
                    // data, the type a read returns.
                    modbusResponse = new ModbusResponseWithData<ushort[]>(modbusResponse, null);
                    Thread.Sleep(RETRY_INTERVAL);
                }
                else
                {
                    // startAddress.Count registers are read from the content register right after
                    // the indices were set.
                    modbusResponse = ReadHoldingRegisters(m_RegisterAddress.ParameterContent, startAddress.Count);

                    if (modbusResponse.CallState != CallStateEnum.Finished)
                    {                       
                        // wait 3 seconds
                        Thread.Sleep(RETRY_INTERVAL);
                    }

                }
                if (modbusResponse.CallState == CallStateEnum.Finished) break;
                retryCount--;
            } while (retryCount > 0);
            return modbusResponse;
        }
        #endregion

        /// <summary>
        /// Reports the types of three expansion modules: it writes 255 to the expansion-module
        /// register, then reads each module register and collects its type byte. A stopped master
        /// gets StoppedByUser with an empty array. A failed write returns its own response with an
        /// empty array, and a failed module read returns the finished write response with an empty
        /// array, so only the empty array marks that failure.
        /// </summary>
        IModbusResponseWithData<byte[]> IATC6x00CustomMaster.ReportDeviceExpansionModule()
        {
            IModbusResponse modbusResponse;
            if (CommunicationMaster.IsStopped)
            {
                modbusResponse = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<byte[]>(modbusResponse, new byte[0]);
            }

            IModbusResponseWithData<byte[]> getModuleTypeResponse;
            lock (CommunicationMaster.Transport)
            {
                int retryCount = 5;
                // Four bytes, of which the three reads fill the first three; the fourth stays 0.
                byte[] expModuleType = new byte[4];
                do
                {
                    IModbusRequest request = new WriteSingleRegisterRequest(CommunicationMaster.SlaveId, CommunicationMaster.ResponseTimeout,
                        (ushort)(m_RegisterAddress.DeviceExpansionModule - 1), 255);

                    IAsyncResult asyncResult = CommunicationMaster.Transport.BeginRequest(request, null);

                    modbusResponse = CommunicationMaster.Transport.EndRequest(asyncResult);
                    if (modbusResponse.CallState != CallStateEnum.Finished)
                        return new ModbusResponseWithData<byte[]>(modbusResponse, new byte[0]);

                    // The reads run in order and || stops at the first failure, so later modules
                    // are not read.
                    if (!GetExpModuleType(m_RegisterAddress.DeviceExpansionModule1, out expModuleType[0])
                        || !GetExpModuleType(m_RegisterAddress.DeviceExpansionModule2, out expModuleType[1])
                        || !GetExpModuleType(m_RegisterAddress.DeviceExpansionModule3, out expModuleType[2]))
                    {
                        return new ModbusResponseWithData<byte[]>(modbusResponse, new byte[0]);
                    }

                    // The first module type is copied into byte 2 of the write response's data,
                    // and that response is returned along with the array.
                    modbusResponse.ResponseData[2] = expModuleType[0];

                    getModuleTypeResponse = new ModbusResponseWithData<byte[]>(modbusResponse, expModuleType);

                    // Pauses 500 ms after the pass while still holding the transport lock.
                    Thread.Sleep(500);
                    if (modbusResponse.CallState != CallStateEnum.Received) break;
                    retryCount--;
                } while (retryCount > 0);
            }

            return getModuleTypeResponse;
        }

        /// <summary>
        /// read the expansion module type from the respective data register
        /// </summary>
        /// <param name="startAddress">start address of the register</param>
        /// <param name="moduleType">expansion module type</param>
        /// <returns></returns>
        private bool GetExpModuleType(ushort startAddress, out byte moduleType)
        {

            // Reads a single register at the given register number minus one.
            IModbusRequest request = new ReadHoldingRegistersRequest(CommunicationMaster.SlaveId, CommunicationMaster.ResponseTimeout,
                 (ushort)(startAddress - 1), 1);

            IAsyncResult asyncResult = CommunicationMaster.Transport.BeginRequest(request, null);

            IModbusResponse response = CommunicationMaster.Transport.EndRequest(asyncResult);
            if (response.CallState != CallStateEnum.Finished)
            {
                moduleType = 0;
                return false;
            }
            // The type is the byte at index 3 of the response data; on failure the out value is 0
            // and false is returned.
            moduleType = response.ResponseData[3];
            return true;
        }

        #region "Send to Backup Memory"

        /// <summary>
        /// send multiple registers to backup memory
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        IModbusResponse ICommunicationMaster.WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            IModbusResponse response;
            // A stopped master returns StoppedByUser with null data and sends nothing.
            if (CommunicationMaster.IsStopped)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(response, null);
            }

            lock (CommunicationMaster.Transport)
            {

                // As on the read path, a direct register address (a device command) is written
                // as it is; only a menu address presets the menu indices first.
                if (!MenuIndexParser(startAddress))
                    return CommunicationMaster.WriteMultipleRegisters(startAddress, command);
                // Up to five rounds of preset then write. Only a round that ends in Received goes
                // on to the next; any other state that is not Finished leaves the loop at once.
                int retryCount = 5;
                do
                {
                    // A failed preset has already retried and slept inside PresetMenuItemIndex, so
                    // this round skips the sleep below and goes straight to the loop check.
                    response = PresetMenuIndicies();
                    if (response.CallState == CallStateEnum.Finished)
                    {

                        // command.ToUShorts() goes to the content register as one
                        // multiple-register write, sent only after all three indices were set.
                        IModbusRequest request = new WriteMultipleRegistersRequest(CommunicationMaster.SlaveId, CommunicationMaster.ResponseTimeout,
                         (ushort)(m_RegisterAddress.ParameterContent - 1), command.ToUShorts());

                        IAsyncResult asyncResult = CommunicationMaster.Transport.BeginRequest(request, null);

                        response = CommunicationMaster.Transport.EndRequest(asyncResult);
                        if (response.CallState == CallStateEnum.Finished)
                            return new ModbusResponseWithData<ushort[]>(response, null);
                        // wait 3 seconds
                        Thread.Sleep(RETRY_INTERVAL);
                    }

                    if (response.CallState != CallStateEnum.Received) break;
                    retryCount--;
                } while (retryCount > 0);

            }



            // The last response is returned wrapped with null data, exactly as on success, so only
            // the call state tells success from failure.
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// sends multiple registers (full parameter, no part string) to ram memory
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="command"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public IModbusResponse WriteMultipleRegistersWithPassword(IAddress startAddress, ActionCommand command, ushort password)
        {
            // The password goes to the inner master directly, without menu handling; the
            // menu-aware write below is sent only if this write finishes.
            IModbusResponse response = CommunicationMaster.WriteSingleRegister(new Address(m_RegisterAddress.Password),
                    new ActionCommand(password));
            if (response.CallState != CallStateEnum.Finished) return new ModbusResponseWithData<ushort[]>(response, null);

            // The cast reaches the explicit interface implementation above, so menu addresses are
            // handled and the transport lock is taken there.
            return ((ICommunicationMaster)this).WriteMultipleRegisters(startAddress, command);
        }
        #endregion

        /// <summary>
        /// Sets the device password when download the password from a project
        /// </summary>
        /// <param name="password">password which should be entered</param>
        /// <returns> modbus response </returns>
        public IModbusResponse PreSetDevicePassword(string password)
        {
            // Convert.ToUInt16 throws FormatException for non-numeric text and OverflowException
            // above 65535, and turns null into 0. The value goes to the password register through
            // the inner master.
            return CommunicationMaster.WriteSingleRegister(new Address(m_RegisterAddress.Password),
                    new ActionCommand(Convert.ToUInt16(password)));
        }

        /// <summary>
        /// get full parameter (no parts only) from ram memory
        /// </summary>
        /// <param name="startAddress"></param>
        /// <returns></returns>
        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            IModbusResponse response;
            if (CommunicationMaster.IsStopped)
            {
                response = new ModbusResponse(CallStateEnum.StoppedByUser, null);
                return new ModbusResponseWithData<ushort[]>(response, null);
            }

            lock (CommunicationMaster.Transport)
            {
                int retryCount = 5;
                // Parsed once before the loop and inside the lock. A register-0 address without a
                // positive SourceId throws here, and the lock statement releases the lock.
                var indexParsable = MenuIndexParser(startAddress);
                do
                {
                    if (indexParsable)
                    {
                        response = ReadHoldingRegistersWithParsableMenuIndicies(startAddress);
                    }
                    else
                    {
                        response = ReadHoldingRegisters(startAddress.RegisterAddress, startAddress.Count);
                    }
                    // The cast relies on the transport returning an
                    // IModbusResponseWithData<ushort[]> for a read request.
                    if (response.CallState == CallStateEnum.Finished)
                        return (IModbusResponseWithData<ushort[]>)response;
                    // wait 3 seconds
                    Thread.Sleep(RETRY_INTERVAL);

                    // Every failed round sleeps 3 s first; after that, only a Received state
                    // allows another of the five rounds. On the menu path these rounds multiply
                    // with the inner three rounds and the per-index retries.
                    if (response.CallState != CallStateEnum.Received) break;
                    retryCount--;
                } while (retryCount > 0);


            }


            // A failure is returned with null data and the last call state.
            return new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// read full parameter (no parts only) from ram memory
        /// </summary>
        /// <param name="startAddress"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public IModbusResponseWithData<ushort[]> ReadHoldingRegistersWithPassword(IAddress startAddress, ushort password)
        {
            // As with the write, the password goes to the inner master first, and the menu-aware
            // read runs only if that write finishes.
            IModbusResponse modbusResponse = CommunicationMaster.WriteSingleRegister(new Address(m_RegisterAddress.Password),
                   new ActionCommand(password));
            if (modbusResponse.CallState != CallStateEnum.Finished) return new ModbusResponseWithData<ushort[]>(modbusResponse, null);

            return ((ICommunicationMaster)this).ReadHoldingRegisters(startAddress);
        }



        IModbusTransport ICommunicationMaster.Transport
        {
            // This member and the ones that follow forward to the inner master unchanged, without
            // menu addressing and without taking the transport lock in this class.
            get { return CommunicationMaster.Transport; }
        }

        int ICommunicationMaster.ResponseTimeout
        {
            get { return CommunicationMaster.ResponseTimeout; }
            set { CommunicationMaster.ResponseTimeout = value; }
        }

        byte ICommunicationMaster.SlaveId
        {
            get { return CommunicationMaster.SlaveId; }
            set { CommunicationMaster.SlaveId = value; }
        }

        bool ICommunicationMaster.IsStopped
        {
            get { return CommunicationMaster.IsStopped; }
        }

        ICommandExecutor ICommunicationMaster.GetExecutor(Protocols.Parameter.RequestTypeEnum commandType, DeviceAction deviceAction,
            System.Collections.Generic.IEnumerable<Protocols.IAddress> data)
        {
            return CommunicationMaster.GetExecutor(commandType, deviceAction, data);
        }

        void ICommunicationMaster.StopCommunication()
        {
            CommunicationMaster.StopCommunication();
        }

        void ICommunicationMaster.ResumeCommunication()
        {
            CommunicationMaster.ResumeCommunication();
        }

        IModbusResponseWithData<System.Collections.Generic.IList<byte[]>> ICommunicationMaster.ReadDeviceIdentification(byte objectID, byte category)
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

        IModbusResponseWithData<System.Collections.Generic.IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord)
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

        public IModbusResponse ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite)
        {
            // This wrapper does not offer the combined read-write; every call throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        IModbusResponseWithData<byte[]> ICommunicationMaster.ReportSlaveID()
        {
            return CommunicationMaster.ReportSlaveID();
        }

        void IDisposable.Dispose()
        {
            // Disposing the wrapper disposes the inner master, so the wrapper owns it.
            CommunicationMaster.Dispose();
        }
    }
}
