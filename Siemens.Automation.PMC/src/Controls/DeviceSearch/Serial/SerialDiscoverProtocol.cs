/*
 * Identifies which supported device answers at one Modbus address on a serial link and returns its
 * type, firmware version, order number, serial number and extra text. Discover first calls
 * BootStrapDeviceCategory, which sends cheap probe reads in a fixed order and picks a coarse
 * category. Only probes for types allowed by DeviceFilter are sent. Discover then passes the
 * category to a type-specific identifier that reads the identification registers and builds a
 * DeviceIdentificationData, or returns null when nothing matches. All probes share the
 * SerialDeviceCategorizer that the DeviceFilter setter rebuilds, so the filter must be set before
 * Discover runs.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    using System;
    using System.Linq;
    using System.Globalization;
    using System.Text;


    using Business;
    using log4net;
    using Business.Devices;
    using Business.Devices.ATC5300;
    using Business.Devices.ATC6300;
    using Business.Devices.ATC6300.Action;
    using Business.Devices.ATC6300.Modbus;
    using Business.Devices.ATC6500;
    using Business.Devices.ATC6500.Action;
    using Business.Devices.PAC1500;
    using Business.Devices.PAC1500.Action;
    using Business.Properties.TypeConverters;
    using Protocols.Modbus;
    using Serial.Common;
    using Utils;
    using PMC.Utils.Converter;
    using System.Collections.Generic;
    using Business.Devices.PAC1600;
    using DeviceSearch;
    using Business.Devices.PAC1600.Modbus;
    using Protocols.Modbus.Serial;
    using Business.Properties;
    using Business.Devices.Sentron3WL;
    using Business.Devices.Sentron3WL10;
    using Business.Devices.Sentron3WL10.Action;

    /// <summary>
    /// Virtual and protected members let subclasses replace single identification steps while
    /// Discover keeps the same dispatch order.
    /// </summary>
    internal class SerialDiscoverProtocol : ISerialDiscoverProtocol
    {
        /// <summary>
        /// One logger for the whole class, named after the declaring type, so every instance writes
        /// its probe traces to the same log4net category.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Rebuilt on every DeviceFilter assignment and used by all probes to decide whether a
        /// device type is worth asking for at all.
        /// </summary>
        protected SerialDeviceCategorizer SerialDeviceCategorizer;
        /// <summary>
        /// Backing store for DeviceFilter; it is kept in step with SerialDeviceCategorizer by the
        /// setter.
        /// </summary>
        private TypeId[] m_DeviceFilter;

        /// <summary>
        /// When true, Identify3WL10 sets the device interface to 4 instead of 1 before pinging.
        /// </summary>
        internal bool FixedAddress { get; set; }

        /// <summary>
        /// Setting the filter also replaces the categorizer, so a filter changed during a search
        /// only affects the probes that run after the change.
        /// </summary>
        internal TypeId[] DeviceFilter
        {
            get
            {
                return m_DeviceFilter;
            }

            set
            {
                m_DeviceFilter = value;
                // The categorizer is built from the same array reference, so both always describe
                // the same set of allowed types.
                SerialDeviceCategorizer = new SerialDeviceCategorizer(value);
            }
        }

        public SerialDiscoverProtocol()
        {
            // Going through the property setter here makes sure SerialDeviceCategorizer is never
            // null, even when no filter is ever assigned.
            DeviceFilter = new TypeId[] { };
        }

        /// <summary>
        /// Entry point of one address probe: one bootstrap classification, then exactly one
        /// identification branch. Each branch returns null when the device cannot be confirmed, so
        /// callers can treat null as nothing usable at this address.
        /// </summary>
        public DeviceIdentificationData Discover(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs)
        {
            var basic = BootStrapDeviceCategory(serialTransport, modbusAddress, timeoutMillisecs);
            switch (basic)
            {
                case SerialBasicIdentificationResult.Pac:
                case SerialBasicIdentificationResult.Pac1600:
                    {
                        return IdentifyOldPacDevices(serialTransport, modbusAddress, timeoutMillisecs);
                    }
                case SerialBasicIdentificationResult.OldBreaker:
                    {
                        // An OldBreaker category can also mean a device that Identify3WL10
                        // handles, because BootStrapDeviceCategory returns OldBreaker for the
                        // register 4003 probe too. The ?? operator tries the older breaker path
                        // first and falls back only when it gives null.
                        var result = IdentifyOldBreakerLikeDevices(serialTransport, modbusAddress, timeoutMillisecs) ?? Identify3WL10(serialTransport, modbusAddress, timeoutMillisecs);
                        // Unlike the other branches, this one also drops a result whose
                        // IsSupported flag is false.
                        if (result == null || !result.IsSupported)
                        {
                            return null;
                        }
                        return result;
                    }
                case SerialBasicIdentificationResult.AtcOrPac1500Rtu:
                    {
                        return IdentifyAtcOrPac1500(serialTransport, modbusAddress, timeoutMillisecs, false);
                    }
                case SerialBasicIdentificationResult.AtcOrPac1500Ascii:
                    {
                        return IdentifyAtcOrPac1500(serialTransport, modbusAddress, timeoutMillisecs, true);
                    }
                case SerialBasicIdentificationResult.Sentron3WL10:
                    {
                        return Identify3WL10(serialTransport, modbusAddress, timeoutMillisecs);
                    }
                case SerialBasicIdentificationResult.Atc6300:
                    {
                        return IdentifyAtc6x00(serialTransport, modbusAddress, TypeId.ATC6300);
                    }
                case SerialBasicIdentificationResult.Atc6500:
                    {
                        return IdentifyAtc6x00(serialTransport, modbusAddress, TypeId.ATC6500);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Probe order matters: the first probe that succeeds decides the category, so later probes
        /// never run. For example, any device that answers register 4099 while ATC5300 or PAC1500
        /// is allowed is taken as AtcOrPac1500Rtu before the ATC6x00, PAC1600 or old-device probes
        /// are tried.
        /// </summary>
        protected virtual SerialBasicIdentificationResult BootStrapDeviceCategory(IModbusTransport modbusTransport, int modbusAddress, int timeoutMillisecs)
        {
            // On an ASCII port adapter no read is sent at all; the category is chosen only from
            // the transport type and the filter.
            if (SerialDeviceCategorizer.HasAsciiSlaveCapable() && modbusTransport.Network is SerialAsciiPortAdapter)
            {
                return SerialBasicIdentificationResult.AtcOrPac1500Ascii;
            }
            if (SerialDeviceCategorizer.HasDevice(TypeId.ATC5300) || SerialDeviceCategorizer.HasDevice(TypeId.PAC1500))
            {
                // A single-register read at 4099 counts as a match only when the call state is
                // Finished. A null response or an exception reply falls through to the next probe.
                var rtuHello = modbusTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 4099, 1);
                if (rtuHello != null && rtuHello.CallState == CallStateEnum.Finished)
                {
                    return SerialBasicIdentificationResult.AtcOrPac1500Rtu;
                }
            }
            // Both ATC6x00 types are told apart by reading IM0 through each type's own address
            // container and comparing the returned order ID with that type's fixed DeviceOrderID.
            if (SerialDeviceCategorizer.HasDevice(TypeId.ATC6300) || SerialDeviceCategorizer.HasDevice(TypeId.ATC6500))
            {
                var im0 = GetAtc6x00IM0Data(modbusTransport, modbusAddress, TypeId.ATC6300);
                // A finished read alone is not enough; the order ID must match exactly, otherwise
                // the 6500 probe below is tried.
                if (im0.CallState == CallStateEnum.Finished && im0.OrderID == ATC6300DeviceAction.DeviceOrderID)
                {
                    return SerialBasicIdentificationResult.Atc6300;
                }
                im0 = GetAtc6x00IM0Data(modbusTransport, modbusAddress, TypeId.ATC6500);
                if (im0.CallState == CallStateEnum.Finished && im0.OrderID == ATC6500DeviceAction.DeviceOrderID)
                {
                    return SerialBasicIdentificationResult.Atc6500;
                }
            }

            if (SerialDeviceCategorizer.HasDevice(TypeId.PAC1600))
            {
                var device = PAC1600Device.NewItem();
                // A fresh PAC1600 device item and a serial master bound to this address are built
                // only for this probe; they are not kept after the IM0 read.
                var im0Pac1600 = new PAC1600DeviceAction(device) { Master = new PAC1600ModbusMaster(new ModbusSerialMaster(Convert.ToByte(modbusAddress), modbusTransport)) }.GetDeviceIM0Data();
                // The order ID must be one of the device's known order IDs, so any other device
                // that happens to answer the IM0 read is not taken as a PAC1600.
                if (im0Pac1600.CallState == CallStateEnum.Finished && device.GetDeviceOrderIDList().Contains(im0Pac1600.OrderID))
                {
                    return SerialBasicIdentificationResult.Pac1600;
                }
            }

            // The standard device identification read separates the two groups. A finished reply
            // means a PAC-like device, and an IllegalFunction exception means a device that does
            // not implement that function.
            if (SerialDeviceCategorizer.HasOldBreaker() || SerialDeviceCategorizer.HasDevice(TypeId.Sentron3VA) || SerialDeviceCategorizer.HasPacProtocolLike() || SerialDeviceCategorizer.Has3WL10())
            {
                var oldPacHello = modbusTransport.ReadDeviceIdentification(modbusAddress, timeoutMillisecs);
                if (oldPacHello.CallState == CallStateEnum.Finished)
                {
                    return SerialBasicIdentificationResult.Pac;
                }
                // Timeouts and other exception codes fall through. The IllegalFunction case only
                // counts when a breaker-like type is in the filter, so a filter allowing only
                // PAC-like types never yields OldBreaker here.
                if ((SerialDeviceCategorizer.HasOldBreaker() || SerialDeviceCategorizer.HasDevice(TypeId.Sentron3VA) || SerialDeviceCategorizer.Has3WL10()) &&
                    oldPacHello.CallState == CallStateEnum.ModbusException && oldPacHello.ExceptionCode == ModbusExceptionEnum.IllegalFunction)
                {
                    return SerialBasicIdentificationResult.OldBreaker;
                }
            }

            // Last resort for the 3WL10 family when the identification read gave no decision;
            // three registers at 4003 answering with Finished is enough to hand over to the
            // OldBreaker branch of Discover.
            if (SerialDeviceCategorizer.Has3WL10())
            {
                var hello3WL10 = modbusTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 4003, 0x0003);
                if (hello3WL10 != null && hello3WL10.CallState == CallStateEnum.Finished)
                {
                    return SerialBasicIdentificationResult.OldBreaker;
                }
            }
            return SerialBasicIdentificationResult.Unknown;
        }

        /// <summary>
        /// Builds a throwaway ATC6300 or ATC6500 device action around a serial master bound to this
        /// address and returns its IM0 data. The typeId picks both the register address container
        /// and the device action class, so both always belong to the same type.
        /// </summary>
        private static IMData GetAtc6x00IM0Data(IModbusTransport modbusTransport, int modbusAddress, TypeId typeId)
        {
            var container = typeId == TypeId.ATC6300 ? ATC6300DeviceAction.AddressContainer : ATC6500DeviceAction.AddressContainer;
            var modbusMaster = new ATC6x00ModbusMaster(new ModbusSerialMaster(Convert.ToByte(modbusAddress), modbusTransport), container);
            var deviceAction = typeId == TypeId.ATC6300 ?
                (ATC6x00DeviceAction)new ATC6300DeviceAction(ATC6300Device.NewItem(), "") : new ATC6500DeviceAction(ATC6500Device.NewItem(), "");
            deviceAction.Master = modbusMaster;
            // At address 1 on the network whose id is exactly "CX01IR_Disp", the action's
            // interface is switched to Cx01IrUsb before reading; every other network or address
            // keeps the action's default interface.
            if (modbusAddress == 1 && modbusTransport.Network.NetworkId.Equals("CX01IR_Disp"))
            {
                deviceAction.ComInterfaceEnum = ComInterfaceEnum.Cx01IrUsb;
            }
            return deviceAction.GetDeviceIM0Data();
        }

        /// <summary>
        /// Reads IM0 at im0Address, which is 64001 unless a caller passes another address
        /// (IdentifySnGBreaker passes 64117), and maps the order ID to a TypeId. A missing IM0 or a
        /// type outside the filter gives null.
        /// </summary>
        protected virtual DeviceIdentificationData IdentifyOldPacDevices(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs, ushort im0Address = 64001)
        {
            var im0 = serialTransport.GetIm0(modbusAddress, timeoutMillisecs, im0Address);
            if (im0.IsNullObject)
            {
                return null;
            }
            // The device type comes from the order ID string, not from the bootstrap category, so
            // a PAC-category answer can still become any type that FromMlfb knows.
            var typeId = TypeId.FromMlfb(im0.OrderID);
            if (!SerialDeviceCategorizer.HasDevice(typeId))
            {
                return null;
            }
            var additionalInfo = "";
            // Only this type gets extra text: 27 registers from 64028 are read, the two leading
            // response bytes are dropped and the next 32 bytes are decoded as UTF-8 into
            // additionalInfo.
            if (typeId == TypeId.Sentron3VA)
            {
                var response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 64028, 27);
                if (response != null)
                {
                    // Only a null response is checked here, not the call state, so any non-null
                    // reply is decoded; a reply with fewer bytes just gives a shorter string.
                    additionalInfo = System.Text.Encoding.UTF8.GetString(response.ResponseData.Skip(2).Take(32).ToArray());
                }
            }
            return new DeviceIdentificationData(modbusAddress, typeId, im0.SoftwareRevision.SalesVersionString, im0.OrderID, im0.SerialNumber, additionalInfo);
        }

        /// <summary>
        /// Register 4099 holds a value that selects how identification continues: 0 yields version
        /// "0.0" with empty order and serial number, 1 or 3 triggers a second read of 7 registers
        /// from 4104, and any other value yields null.
        /// </summary>
        protected virtual DeviceIdentificationData IdentifyPAC1500Device(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs)
        {
            var response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 4099, 1);
            if (response == null || response.CallState != CallStateEnum.Finished)
            {
                return null;
            }

            // The two leading response bytes are skipped before conversion, the same offset used
            // by ResponsePduToString.
            switch (TransportValueConverter.CrumbsToInt16(response.ResponseData.Skip(2).ToArray()))
            {
                case 0:
                    {
                        return new DeviceIdentificationData(modbusAddress, TypeId.PAC1500, new DeviceVersion("0.0").ToString(), "", "", "");
                    }
                case 1:
                case 3:
                    {
                        response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 4104, 7);
                        if (response != null && response.CallState == CallStateEnum.Finished)
                        {
                            // Bytes 5 and 6 of the second response are each decoded as one ASCII
                            // character and joined with a dot. For example, bytes '2' and '1' give
                            // "2.1", which is then passed through DeviceVersion.
                            var version = new DeviceVersion(
                                (Encoding.ASCII.GetString(response.ResponseData.Skip(5).Take(1).ToArray()) + "." +
                                 Encoding.ASCII.GetString(response.ResponseData.Skip(6).Take(1).ToArray()))).ToString();
                            // Order ID and serial number are both taken from byte offset 7; the
                            // order ID uses the first 4 of the 8 bytes that make up the serial
                            // number.
                            var orderID = ParseOrderNumber(response);
                            var serialNumber = ParseSerialNumber(response);
                            return new DeviceIdentificationData(modbusAddress, TypeId.PAC1500, version, orderID, serialNumber, "");
                        }
                        return null;
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns the 8 ASCII bytes starting at offset 7 of the response data, with no trimming of
        /// padding or NUL characters.
        /// </summary>
        private static string ParseSerialNumber(IModbusResponse response)
        {
            return Encoding.ASCII.GetString(response.ResponseData.Skip(7).Take(8).ToArray());
        }

        /// <summary>
        /// Takes the first 4 ASCII bytes at offset 7 and, only when the PAC1500 parameter set is
        /// loaded and its variants exist, replaces them with the Mlfb of the matching variant;
        /// otherwise the raw 4 characters are returned.
        /// </summary>
        private static string ParseOrderNumber(IModbusResponse response)
        {
            var orderID = Encoding.ASCII.GetString(response.ResponseData.Skip(7).Take(4).ToArray());
            if (!PAC1500Device.IsParameterSetLoaded)
            {
                return orderID;
            }
            if (PAC1500Device.Variants == null)
            {
                return orderID;
            }
            return PAC1500Device.Variants.GetFromSerialNumber(orderID).Mlfb;
        }

        /// <summary>
        /// Tries the IM0-based path at 64117 first when Sentron3VA is allowed, then the
        /// register-map path: DiscoverBreakerType picks a register layout and IdentifyOldBreaker
        /// reads the identity through it. Null from either step ends the attempt with null.
        /// </summary>
        protected virtual DeviceIdentificationData IdentifyOldBreakerLikeDevices(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs)
        {
            s_Logger.InfoFormat("SerialDiscoverProtocol.Discover: Possibly an old breaker");
            if (SerialDeviceCategorizer.HasDevice(TypeId.Sentron3VA))
            {
                var result = IdentifySnGBreaker(serialTransport, modbusAddress, timeoutMillisecs);
                if (result != null)
                {
                    return result;
                }
            }
            // When no layout matches, null goes back to Discover, which then tries Identify3WL10.
            var breakerTypeAddresses = DiscoverBreakerType(serialTransport, modbusAddress, timeoutMillisecs);
            if (breakerTypeAddresses == null)
            {
                return null;
            }
            var deviceIdentificationData = IdentifyOldBreaker(serialTransport, modbusAddress, breakerTypeAddresses, timeoutMillisecs);
            if (deviceIdentificationData == null)
            {
                return null;
            }
            s_Logger.InfoFormat("SerialDiscoverProtocol.Discover: Is an old breaker, data: device type = {0}, mlfb = {1}, modbusAddress = {2}, serialNumber = {3}", deviceIdentificationData.DeviceType, deviceIdentificationData.Mlfb, deviceIdentificationData.ModbusAddress, deviceIdentificationData.SerialNumber);
            return deviceIdentificationData;
        }

        /// <summary>
        /// Reuses the old PAC IM0 reader with a different IM0 start register; type filtering and
        /// the extra text read for Sentron3VA apply the same way.
        /// </summary>
        private DeviceIdentificationData IdentifySnGBreaker(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs)
        {
            return IdentifyOldPacDevices(serialTransport, modbusAddress, timeoutMillisecs, 64117);
        }

        /// <summary>
        /// Returns the register layout for the first breaker family that answers in the expected
        /// way, checked in the order WL, WT, then VL. Each family is probed only if it is in the
        /// filter, and null means none matched.
        /// </summary>
        protected IOldBreakerAddresses DiscoverBreakerType(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs)
        {
            s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: Enter");
            // The WL and WT checks read the same 12 registers at 0x6410 and search the ASCII text
            // after the two leading bytes for the expected model text, so a device whose text
            // contains neither string falls through.
            if (SerialDeviceCategorizer.HasDevice(TypeId.Sentron3WL))
            {
                var response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 0x6410, 12);
                s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM15, response = {0}", response != null ? string.Join(", ", response.ResponseData.Select(x => x.ToString("X"))) : "NULL");
                if (response != null && ResponsePduToString(response).Contains("SENTRON WL"))
                {
                    s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM15");
                    return OldBreakerAddresses.Com16;
                }
            }
            if (SerialDeviceCategorizer.HasDevice(TypeId.Sentron3WT))
            {
                var response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 0x6410, 12);
                s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM16, response = {0}", response != null ? string.Join(", ", response.ResponseData.Select(x => x.ToString("X"))) : "NULL");
                if (response != null && ResponsePduToString(response).Contains("SENTRON WT"))
                {
                    s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM16WT");
                    return OldBreakerAddresses.Com16WT;
                }
            }

            // The VL family has two layouts. Any non-null reply to the single register at 0x13DA
            // selects Com21 without looking at its content. Only when that read gives null is the
            // 0x6410 text search used to select Com11.
            if (SerialDeviceCategorizer.HasDevice(TypeId.Sentron3VL))
            {
                var response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 0x13DA, 1);
                s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM21, response = {0}", response != null ? string.Join(", ", response.ResponseData.Select(x => x.ToString("X"))) : "NULL");
                if (response != null)
                {
                    s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM21");
                    return OldBreakerAddresses.Com21;
                }
                response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, 0x6410, 12);
                s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM11, response = {0}", response != null ? string.Join(", ", response.ResponseData.Select(x => x.ToString("X"))) : "NULL");
                if (response != null && ResponsePduToString(response).Contains("SENTRON VL"))
                {
                    s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: COM11");
                    return OldBreakerAddresses.Com11;
                }
            }
            s_Logger.InfoFormat("SerialDiscoverProtocol.DiscoverBreakerType: Unable to identify breaker type");
            return null;
        }

        private DeviceIdentificationData IdentifySnGBreaker(IModbusTransport serialTransport, int modbusAddress, IOldBreakerAddresses addresses, int timeoutMillisecs)
        {
            return null;
        }

        /// <summary>
        /// Reads, in order, the trip unit ident number, the firmware version, the order number and,
        /// for WL or WT, the trip unit type. Only the first two reads are required: a null from
        /// either gives null, while a missing order number or trip unit type still produces a
        /// result.
        /// </summary>
        private DeviceIdentificationData IdentifyOldBreaker(IModbusTransport serialTransport, int modbusAddress, IOldBreakerAddresses addresses, int timeoutMillisecs)
        {
            s_Logger.InfoFormat("SerialDiscoverProtocol.IdentifyOldBreaker: Enter");

            var identNumberEtuResponse = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, addresses.TripUnitIdentNumberRegisterAddress, addresses.TripUnitIdentNumberRegisterCount);
            IModbusResponse firmwareVersionResponse = null;
            // The firmware read is sent only after the ident number read answered, so a device
            // that does not answer costs only one timeout here.
            if (identNumberEtuResponse != null)
            {
                firmwareVersionResponse = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, addresses.FirmwareVersionRegisterAddress, addresses.FirmwareVersionRegisterCount);
                if (firmwareVersionResponse != null)
                {
                    // By default the version is the raw ASCII text after the two leading bytes. WL
                    // and WT layouts replace it with the dotted form built by
                    // GetFirmwareFromBytes.
                    var version = ResponsePduToString(firmwareVersionResponse);
                    if (addresses.TypeId == TypeId.Sentron3WL || addresses.TypeId == TypeId.Sentron3WT)
                    {
                        version = GetFirmwareFromBytes(ResponsePduToByteArray(firmwareVersionResponse));
                    }

                    var eTuOrderResponse = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, addresses.TripUnitOrderNumberRegisterAddress, addresses.TripUnitOrderNumberRegisterCount);
                    string orderNumber = string.Empty;
                    if (eTuOrderResponse != null && eTuOrderResponse.ResponseData != null)
                    {
                        // The whole response data is decoded, including the leading bytes, which
                        // is why the text is later cut at the type prefix and filtered.
                        orderNumber = System.Text.Encoding.UTF8.GetString(eTuOrderResponse.ResponseData.ToArray());
                    }

                    // canWrite stays true for the VL layouts. For WL it becomes false when the
                    // trip unit type marks a 3WT, and for WT it is true only in that case. A
                    // missing trip unit reply gives type 0 through GetEtuTypeFromBytes.
                    var canWrite = true;
                    if (addresses.TypeId == TypeId.Sentron3WL)
                    {
                        var tripUnitResponse = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, addresses.EnvTripUnitRegisterAddress, addresses.EnvTripUnitRegisterCount);
                        canWrite = !Sentron3WLDevice.Is3WT(GetEtuTypeFromBytes(tripUnitResponse?.ResponseData));
                    }
                    if (addresses.TypeId == TypeId.Sentron3WT)
                    {
                        var tripUnitResponse = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, addresses.EnvTripUnitRegisterAddress, addresses.EnvTripUnitRegisterCount);
                        canWrite = Sentron3WLDevice.Is3WT(GetEtuTypeFromBytes(tripUnitResponse?.ResponseData));
                    }

                    // An empty order number, or one without the expected prefix, is returned
                    // unchanged, and the serial number is still taken from the ident number
                    // response.
                    if (orderNumber == string.Empty)
                    {
                        return new DeviceIdentificationData(modbusAddress, addresses.TypeId, version, orderNumber, ResponsePduToString(identNumberEtuResponse), "", canWrite);
                    }

                    // The prefix searched for is "3WL" only for the WL layout and "3VL" for every
                    // other layout, compared case-insensitively.
                    var startIndex = orderNumber.IndexOf(addresses.TypeId == TypeId.Sentron3WL ? "3WL" : "3VL", StringComparison.OrdinalIgnoreCase);

                    if (startIndex == -1)
                    {
                        return new DeviceIdentificationData(modbusAddress, addresses.TypeId, version, orderNumber, ResponsePduToString(identNumberEtuResponse), "", canWrite);
                    }

                    // Everything before the prefix is dropped and only letters, digits and '-' are
                    // kept. For example, "xx3WL1 123-4AB\0" becomes "3WL1123-4AB".
                    orderNumber = string.Concat(orderNumber.Substring(startIndex).Where(x => Char.IsLetterOrDigit(x) || x == '-'));
                    return new DeviceIdentificationData(modbusAddress, addresses.TypeId, version, orderNumber, ResponsePduToString(identNumberEtuResponse), "", canWrite);
                }
            }
            s_Logger.InfoFormat("SerialDiscoverProtocol.IdentifyOldBreaker: \nidentNumberEtuResponse = {0}\nfirmwareVersionResponse = {1}", identNumberEtuResponse != null ? string.Join(",", identNumberEtuResponse.ResponseData.Select(x => x.ToString("X"))) : "NULL", firmwareVersionResponse != null ? string.Join(",", firmwareVersionResponse.ResponseData.Select(x => x.ToString("X"))) : "NULL");

            s_Logger.InfoFormat("SerialDiscoverProtocol.IdentifyOldBreaker: unable to read data");
            return null;
        }

        /// <summary>
        /// Checks that the device's own configured Modbus address, read from one register (0x35FF
        /// in ASCII mode, 0x3603 in RTU mode), equals the address that was polled. A null reply or
        /// a different value returns false.
        /// </summary>
        protected bool DiscoverAtc(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs, bool isAscii = false)
        {
            var response = serialTransport.ReadHoldingRegisters(modbusAddress, timeoutMillisecs, (ushort)(isAscii ? 0x35FF : 0x3603), 1);

            if (response == null)
            {
                return false;
            }
            // The register value is read big-endian after the two leading bytes. For address 5,
            // bytes 00 05 give 5 and the check passes.
            var currentDeviceModbusAddress = new BigEndianByteArray(response.ResponseData.Skip(2).ToArray()).ToUInt16();
            if (currentDeviceModbusAddress != modbusAddress)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the ATC identification request and matches byte 2 of the reply against known
        /// device codes. Byte 3 is returned as the version, formatted as a decimal number string,
        /// for example byte 12 becomes "12".
        /// </summary>
        protected virtual DeviceIdentificationData IdentifyAtc(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs, bool isAscii = false)
        {
            var atcIdentity = serialTransport.ReadATCDeviceIdentification(modbusAddress, timeoutMillisecs);
            // Corrupted data or a timeout gets exactly one retry. Any other failure state is not
            // retried and leads to null.
            if (atcIdentity.CallState == CallStateEnum.CorruptedDataReceived || atcIdentity.CallState == CallStateEnum.Timeout)
            {
                atcIdentity = serialTransport.ReadATCDeviceIdentification(modbusAddress, timeoutMillisecs);
            }
            if (atcIdentity.CallState == CallStateEnum.Finished)
            {
                // The ATC6300 and ATC6500 device codes are accepted only in ASCII mode. In RTU
                // mode those types are identified through the IM0 path instead.
                if (isAscii && atcIdentity.ResponseData[2] == ATC6300DeviceAction.DeviceCode)
                {
                    return new DeviceIdentificationData(modbusAddress, TypeId.ATC6300, atcIdentity.ResponseData[3].ToString(), "", "");
                }
                if (isAscii && atcIdentity.ResponseData[2] == ATC6500DeviceAction.DeviceCode)
                {
                    return new DeviceIdentificationData(modbusAddress, TypeId.ATC6500, atcIdentity.ResponseData[3].ToString(), "", "");
                }
                // The ATC5300 code is accepted in both modes. A finished reply with an unknown
                // code still returns null.
                if (atcIdentity.ResponseData[2] == ATC5300DeviceAction.GetDeviceCode())
                {
                    return new DeviceIdentificationData(modbusAddress, TypeId.ATC5300, atcIdentity.ResponseData[3].ToString(), "", "");
                }
            }
            return null;
        }

        /// <summary>
        /// The ATC identification is tried only if a matching ATC type is allowed for this mode;
        /// ATC6x00 counts only in ASCII mode. A PAC1500 read follows when the ATC step gave nothing
        /// and PAC1500 is allowed.
        /// </summary>
        private DeviceIdentificationData IdentifyAtcOrPac1500(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs, bool isAscii = false)
        {
            // The conditions group as ATC5300, or ASCII with ATC6300, or ASCII with ATC6500. The
            // extra parentheses do not change this.
            if (SerialDeviceCategorizer.HasDevice(TypeId.ATC5300) || (isAscii && SerialDeviceCategorizer.HasDevice(TypeId.ATC6300) || (isAscii && SerialDeviceCategorizer.HasDevice(TypeId.ATC6500))))
            {
                var result = IdentifyAtc(serialTransport, modbusAddress, timeoutMillisecs, isAscii);
                if (result != null)
                {
                    return result;
                }
            }
            if (SerialDeviceCategorizer.HasDevice(TypeId.PAC1500))
            {
                return IdentifyPAC1500Device(serialTransport, modbusAddress, timeoutMillisecs);
            }
            return null;
        }

        /// <summary>
        /// Tries the 3WL10 type first, then the 3VA27 type, each with a fresh anonymous device
        /// released by the using block. The first type whose ping succeeds and returns CBName,
        /// SerialNumber and TagName wins.
        /// </summary>
        private DeviceIdentificationData Identify3WL10(IModbusTransport serialTransport, int modbusAddress, int timeoutMillisecs)
        {
            foreach (var typeId in new[] { TypeId.Sentron3WL10, TypeId.Sentron3VA27 })
            {
                using (var anonymousDevice = new ThreadSafeAnonymousDevices().Get(typeId, null))
                {
                    // The interface value depends only on FixedAddress: 4 when true, 1 when false.
                    anonymousDevice.Handle.Communication.DeviceInterface = FixedAddress ? 4 : 1;
                    var modbusMaster = ModbusFactory.CreateSerialMaster((byte)modbusAddress, serialTransport);
                    var device = anonymousDevice.Handle.GetRawBody<Device>();
                    // The ping runs with error dialogs, progress bar, confirmation and
                    // configuration check turned off, so a failed probe only shows up in
                    // ping.Status and does not interact with the user.
                    var ping = new Business.Devices.Sentron3WL10.Action.Ping(device, "") { DisableCommunicationError = true, DisableProgressBar = true, DisableConfirmation = true, CheckConfiguration = false, Master = modbusMaster, Transport = serialTransport };
                    ping.Execute();

                    // A problematic ping or any of the three missing values moves on to the next
                    // type instead of failing the whole call, so null is returned only after both
                    // types were tried.
                    if (ping.Status.IsProblematic)
                    {
                        continue;
                    }
                    var cbName = ping.ReceiveFromDevice("CBName") as IParameterSetItemValue;
                    if(cbName == null)
                    {
                        continue;
                    }

                    var serialNumber = ping.ReceiveFromDevice("SerialNumber") as IParameterSetItemValue;
                    if (serialNumber == null)
                    {
                        continue;
                    }

                    var tagName = ping.ReceiveFromDevice("TagName") as IParameterSetItemValue;
                    if (tagName == null)
                    {
                        continue;
                    }

                    // The firmware is read from the parameter set properties that the ping filled.
                    // CBName goes into the order number slot and TagName into the extra text slot.
                    var firmware = device.ParameterSetProperties.Get<Business.Properties.IProperty>("Firmware").Value.ToString();
                    return new DeviceIdentificationData(modbusAddress, typeId, firmware, cbName.ToString(), serialNumber.ToString(), tagName.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Reads IM0 for the given ATC6x00 type and accepts the result only when the order ID
        /// equals that type's fixed DeviceOrderID, so it repeats the bootstrap check and also
        /// returns the data.
        /// </summary>
        private DeviceIdentificationData IdentifyAtc6x00(IModbusTransport serialTransport, int modbusAddress, TypeId typeId)
        {
            var im0 = GetAtc6x00IM0Data(serialTransport, modbusAddress, typeId);
            if (im0.CallState == CallStateEnum.Finished)
            {
                var orderId = typeId == TypeId.ATC6300 ? ATC6300DeviceAction.DeviceOrderID : ATC6500DeviceAction.DeviceOrderID;
                if (im0.OrderID == orderId)
                {
                    return new DeviceIdentificationData(modbusAddress, typeId, im0.SoftwareRevision.SalesVersionString, im0.OrderID, im0.SerialNumber, null);
                }
            }
            return null;
        }

        /// <summary>
        /// Drops the two leading bytes of the response data and decodes the rest as ASCII. A null
        /// response gives an empty string, so Contains checks on it simply fail.
        /// </summary>
        private static string ResponsePduToString(IModbusResponse response)
        {
            return response != null ? Encoding.ASCII.GetString(response.ResponseData.Skip(2).ToArray()) : string.Empty;
        }

        /// <summary>
        /// Same two-byte offset as ResponsePduToString, but returns the raw bytes; a null response
        /// gives an empty array.
        /// </summary>
        private static IEnumerable<byte> ResponsePduToByteArray(IModbusResponse response)
        {
            return response != null ? response.ResponseData.Skip(2).ToArray() : Enumerable.Empty<byte>().ToArray();
        }

        /// <summary>
        /// Returns the fourth byte (index 3) of the raw response data. Null data or three or fewer
        /// bytes give 0.
        /// </summary>
        private static int GetEtuTypeFromBytes(IEnumerable<byte> etuResp)
        {
            return etuResp != null && etuResp.Count() > 3 ? etuResp.ToArray()[3] : 0;
        }

        /// <summary>
        /// Builds a dotted version from one ASCII character per byte and skips NUL bytes. If the
        /// first kept character is a digit it gets a "V" prefix. For example, bytes 00 '4' '2' give
        /// "V4.2", and 'A' '1' give "A.1".
        /// </summary>
        private static string GetFirmwareFromBytes(IEnumerable<byte> firmware)
        {
            string returnValue = "";
            bool firstIterator = false;
            foreach (var item in firmware)
            {
                string nextChar = Encoding.ASCII.GetString(new[] { item });
                if (nextChar == "\0")
                {
                    continue;
                }
                // Only the first kept character is parsed; each later character is appended after
                // a dot as it is, digit or not.
                if (!firstIterator)
                {
                    int convertedInt;
                    if (int.TryParse(nextChar, NumberStyles.Integer, CultureInfo.CurrentCulture, out convertedInt))
                    {
                        returnValue = "V" + convertedInt;
                    }
                    else
                    {
                        returnValue = nextChar;
                    }
                    firstIterator = true;
                }
                else
                {
                    returnValue = returnValue + "." + nextChar;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Coarse categories set by BootStrapDeviceCategory and switched on in Discover; Unknown
        /// and any category without a case lead to null.
        /// </summary>
        internal enum SerialBasicIdentificationResult
        {
            Unknown,
            Pac,
            OldBreaker,
            AtcOrPac1500Rtu,
            AtcOrPac1500Ascii,
            Sentron3WL10,
            Atc6300,
            Atc6500,
            Pac1600
        }

        /// <summary>
        /// Holds one shared instance of each register layout so DiscoverBreakerType can return them
        /// without allocating.
        /// </summary>
        protected static class OldBreakerAddresses
        {
            public static BreakerAddressesViaCom11 Com11 { get { return BreakerAddressesViaCom11; } }
            public static BreakerAddressesViaCom21 Com21 { get { return BreakerAddressesViaCom21; } }
            public static BreakerAddressesViaCom16 Com16 { get { return BreakerAddressesViaCom16; } }
            public static BreakerAddressesViaCom16WT Com16WT { get { return BreakerAddressesViaCom16WT; } }

            private static readonly BreakerAddressesViaCom11 BreakerAddressesViaCom11 = new BreakerAddressesViaCom11();
            private static readonly BreakerAddressesViaCom21 BreakerAddressesViaCom21 = new BreakerAddressesViaCom21();
            private static readonly BreakerAddressesViaCom16 BreakerAddressesViaCom16 = new BreakerAddressesViaCom16();
            private static readonly BreakerAddressesViaCom16WT BreakerAddressesViaCom16WT = new BreakerAddressesViaCom16WT();
        }

        /// <summary>
        /// Register addresses and counts that IdentifyOldBreaker reads for one breaker family, plus
        /// the TypeId reported for it. The Env trip unit registers are read only for the WL and WT
        /// types.
        /// </summary>
        protected interface IOldBreakerAddresses
        {
            ushort FirmwareVersionRegisterAddress { get; }
            ushort FirmwareVersionRegisterCount { get; }
            ushort TripUnitIdentNumberRegisterAddress { get; }
            ushort TripUnitIdentNumberRegisterCount { get; }
            ushort TripUnitOrderNumberRegisterAddress { get; }
            ushort TripUnitOrderNumberRegisterCount { get; }
            ushort EnvTripUnitRegisterAddress { get; }
            ushort EnvTripUnitRegisterCount { get; }
            TypeId TypeId { get; }
        }

        /// <summary>
        /// Layout chosen by the 0x6410 text check for the VL family. The Env trip unit properties
        /// are never set, so they stay 0 and are not read for this type.
        /// </summary>
        protected struct BreakerAddressesViaCom11 : IOldBreakerAddresses
        {
            public ushort FirmwareVersionRegisterAddress
            {
                get
                {
                    return 0xA215;
                }
            }
            public ushort FirmwareVersionRegisterCount
            {
                get
                {
                    return 0x8;
                }
            }
            public ushort TripUnitIdentNumberRegisterAddress
            {
                get
                {
                    return 0x610D;
                }
            }
            public ushort TripUnitIdentNumberRegisterCount
            {
                get
                {
                    return 0x8;
                }
            }
            public ushort TripUnitOrderNumberRegisterAddress
            {
                get
                {
                    return 0x6100;
                }
            }
            public ushort TripUnitOrderNumberRegisterCount
            {
                get
                {
                    return 0x9;
                }
            }
            /// <summary>
            /// Auto-properties without a setter in a struct keep the default value 0.
            /// </summary>
            public ushort EnvTripUnitRegisterAddress { get; }
            public ushort EnvTripUnitRegisterCount { get; }
            public TypeId TypeId { get { return TypeId.Sentron3VL; } }
        }

        /// <summary>
        /// Layout chosen when register 0x13DA answers for the VL family. It shares the order number
        /// registers with Com11 but reads firmware and ident number elsewhere; its Env properties
        /// also stay 0.
        /// </summary>
        protected struct BreakerAddressesViaCom21 : IOldBreakerAddresses
        {
            public ushort FirmwareVersionRegisterAddress
            {
                get
                {
                    return 0x1480;
                }
            }
            public ushort FirmwareVersionRegisterCount
            {
                get
                {
                    return 0x8;
                }
            }
            public ushort TripUnitIdentNumberRegisterAddress
            {
                get
                {
                    return 0x1478;
                }
            }
            public ushort TripUnitIdentNumberRegisterCount
            {
                get
                {
                    return 0x8;
                }
            }
            public ushort TripUnitOrderNumberRegisterAddress
            {
                get
                {
                    return 0x6100;
                }
            }
            public ushort TripUnitOrderNumberRegisterCount
            {
                get
                {
                    return 0x9;
                }
            }
            public ushort EnvTripUnitRegisterAddress { get; }
            public ushort EnvTripUnitRegisterCount { get; }
            public TypeId TypeId { get { return TypeId.Sentron3VL; } }
        }

        /// <summary>
        /// WL layout: its firmware is 2 registers, decoded by GetFirmwareFromBytes, and it reads
        /// one trip unit type register at 0xA214 to decide canWrite.
        /// </summary>
        protected struct BreakerAddressesViaCom16 : IOldBreakerAddresses
        {
            public ushort FirmwareVersionRegisterAddress
            {
                get
                {
                    return 0x6202;
                }
            }
            public ushort FirmwareVersionRegisterCount
            {
                get
                {
                    return 0x2;
                }
            }
            public ushort TripUnitIdentNumberRegisterAddress
            {
                get
                {
                    return 0x6118;
                }
            }
            public ushort TripUnitIdentNumberRegisterCount
            {
                get
                {
                    return 0xa;
                }
            }
            public ushort TripUnitOrderNumberRegisterAddress
            {
                get
                {
                    return 0x612c;
                }
            }
            public ushort TripUnitOrderNumberRegisterCount
            {
                get
                {
                    return 0xa;
                }
            }
            public ushort EnvTripUnitRegisterAddress { get { return 0xA214; } }
            public ushort EnvTripUnitRegisterCount { get { return 0x1; } }
            public TypeId TypeId { get { return TypeId.Sentron3WL; } }
        }

        /// <summary>
        /// Same registers as the WL layout. Only the reported TypeId differs, which changes the
        /// version decoding, the canWrite rule and the order number prefix search in
        /// IdentifyOldBreaker.
        /// </summary>
        protected struct BreakerAddressesViaCom16WT : IOldBreakerAddresses
        {
            public ushort FirmwareVersionRegisterAddress
            {
                get
                {
                    return 0x6202;
                }
            }
            public ushort FirmwareVersionRegisterCount
            {
                get
                {
                    return 0x2;
                }
            }
            public ushort TripUnitIdentNumberRegisterAddress
            {
                get
                {
                    return 0x6118;
                }
            }
            public ushort TripUnitIdentNumberRegisterCount
            {
                get
                {
                    return 0xa;
                }
            }
            public ushort TripUnitOrderNumberRegisterAddress
            {
                get
                {
                    return 0x612c;
                }
            }
            public ushort TripUnitOrderNumberRegisterCount
            {
                get
                {
                    return 0xa;
                }
            }
            public ushort EnvTripUnitRegisterAddress { get { return 0xA214; } }
            public ushort EnvTripUnitRegisterCount { get { return 0x1; } }
            public TypeId TypeId { get { return TypeId.Sentron3WT; } }
        }
    }
}
