/*
 * Replays a breaker configuration from stored test-report data instead of reading the device.
 * ReceiveFromDevice, GetIM0Data and TryGetIm0Data are overridden to match an address's SourceId
 * against the DataPointId of the supplied TestDataReportParameter list. They return that entry's
 * saved Modbus words. Execute walks the properties from GetDevicePropertiesToBeRead, stores each
 * found value as TransportValue, and tracks success per index in TrackableDeviceProperties before
 * evaluating all results. IM0 data is byte-swapped on every path, gateway commands are treated as
 * done, and CheckConfiguration is switched off in the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class ReadConfigurationFromTdBreakerTestParameters : MCCBDeviceAction
    {
        /// <summary>
        /// Hides the base logger with one named after this class; it is handed to
        /// TrackableDeviceProperties.
        /// </summary>
        private new static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly List<TestDataReportParameter> m_Parameters;

        public ReadConfigurationFromTdBreakerTestParameters(Device device, string actionText, List<TestDataReportParameter> parameters) : base(device, actionText)
        {
            Device = device;
            m_Parameters = parameters;
            CheckConfiguration = false;
        }

        public override void Execute()
        {
            var deviceProperties = new TrackableDeviceProperties(GetDevicePropertiesToBeRead(Device), s_Logger);

            // index advances for every property, found or not, so TrackResult stays aligned with
            // the order of DeviceProperties.
            var index = 0;
            foreach (var deviceProperty in deviceProperties.DeviceProperties)
            {
                ushort[] modbusData;
                var resultEvaluation = false;
                if (ReceiveFromDevice(deviceProperty, out modbusData))
                {
                    // Only properties whose name contains _IM0_DATA get swapped words; all other
                    // values are stored exactly as saved.
                    deviceProperty.TransportValue = deviceProperty.Name.Contains("_IM0_DATA") ? SwapBytes(modbusData) : modbusData;
                    resultEvaluation = true;
                }
                deviceProperties.TrackResult(index, resultEvaluation);
                index++;
            }
            deviceProperties.EvaluateAllResultsFor();
        }

        public override bool ReceiveFromDevice(IAddress address, out ushort[] data)
        {
            // data starts as an empty array so a null address still leaves the out parameter
            // assigned.
            data = new ushort[0];
            return address != null && GetDataFromBreakerParameter(address, out data);
        }

        protected override IMData GetIM0Data(IDeviceProperty imProperty)
        {
            ushort[] data;
            if (imProperty != null && GetDataFromBreakerParameter(imProperty, out data))
            {
                return IMData.Create(new BigEndianUShortArray(SwapBytes(data)));
            }

            return IMData.NullData;
        }

        protected override IParameterSetItemValue ReadValueDefaultValue(IDeviceProperty deviceProperty)
        {
            // Names without IM0 return the value the property already holds, which Execute filled
            // from saved data. IM0 names use the base behaviour.
            if (!deviceProperty.Name.Contains("IM0"))
            {
                return deviceProperty.Value;
            }
            return base.ReadValueDefaultValue(deviceProperty);
        }

        protected override bool ExecuteGatewayCommand(string commandName, MCCBDeviceAction mccbDeviceAction, Action<DeviceAction> initDeviceAction = null)
        {
            // Gateway commands are skipped and always count as successful.
            return true;
        }

        protected override bool IsRcdAvailable()
        {
            //The tests always have the rcd parameters (even if the breaker does not) because we don't know if the test
            //was from a rcd breaker
            return !ReadValue("RCD_IM0_DATA").IsNull;
        }

        /// <summary>
        /// Like GetIM0Data, this path swaps the bytes of the stored words before use.
        /// </summary>
        protected override bool TryGetIm0Data(string im0DataName, out IMData imData)
        {
            imData = IMData.NullData;
            ushort[] data;
            var im0DeviceProperty = Device.ParameterSetProperties.Get<ICompound>(im0DataName);
            if (im0DeviceProperty != null && GetDataFromBreakerParameter(im0DeviceProperty, out data))
            {
                imData = IMData.Create(new BigEndianUShortArray(SwapBytes(data)));
            }
            // Success means imData is no longer the null object, so a missing compound or missing
            // saved data returns false.
            return !imData.IsNullObject;
        }

        private bool GetDataFromBreakerParameter(IAddress deviceProperty, out ushort[] data)
        {
            var dataSourceId = deviceProperty.SourceId;
            // The first entry with a matching DataPointId is used, and later duplicates are
            // ignored.
            var dataModel = m_Parameters.FirstOrDefault(param => param.DataPointId == dataSourceId);

            // An entry whose ModbusData array is empty counts as not found, and data is reset to
            // an empty array.
            if (dataModel != null && dataModel.ModbusData.Any())
            {
                data = dataModel.ModbusData;
                return true;
            }
            data = new ushort[0];
            return false;
        }

        /// <summary>
        /// The values from the Trip Log are coming in big endian and have to be converted to little endian.
        /// </summary>
        private ushort[] SwapBytes(ushort[] data)
        {
            // On a little-endian host, 0x1234 is first laid out as bytes 12 34 (high byte first).
            // The bytes are parsed as a big-endian IM0 record and written back little-endian, then
            // read back two at a time into result.
            var result = new ushort[data.Length];
            var list = new List<byte>();
            foreach (var value in data)
            {
                var bytes = BitConverter.GetBytes(value);
                list.Add(bytes[1]);
                list.Add(bytes[0]);
            }

            var binaryData = new Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestLogFile.IM0(list.ToArray(), 0, Endianess.BigEndian).GetBinary(Endianess.LittleEndian).ToArray();
            for (var i = 0; i < binaryData.Count(); i = i + 2)
            {
                // Each byte pair fills one word, so byte offset 4 goes to result[2].
                result[i/2] = BitConverter.ToUInt16(binaryData, i);
            }
            return result;
        }
    }
}
