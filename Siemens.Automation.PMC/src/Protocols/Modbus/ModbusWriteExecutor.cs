/*
 * Turns a list of device properties into write records and sends one record per Step through
 * DeviceAction.SendToDevice. The constructor builds the list. A property whose register starts
 * where a mergeable record ends is appended to that record, so contiguous registers go out in one
 * request. Listed addresses for two device types always get a record of their own. Each Step tries
 * a record at most twice, remembers a failed record, raises StepFinishedEvent on success and moves
 * on either way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public class ModbusWriteExecutor : ICommandExecutor
    {
        /// <summary>
        /// Consecutive registers written from StartAddress. CanContainMultipleAddresses says
        /// whether later properties may be appended.
        /// </summary>
        [DebuggerDisplay("Reg = {StartAddress.RegisterAddress}, Count = {StartAddress.Count}")]
        protected internal class WriteRecord
        {
            public IAddress StartAddress { get; set; }
            public ushort[] TransportValue { get; set; }
            public bool CanContainMultipleAddresses { get; private set; }

            /// <summary>
            /// One past the last register: a record at 100 holding 4 words ends at 104, where the
            /// next property must start in order to merge.
            /// </summary>
            public ushort EndAddress
            {
                get
                {
                    return (ushort) (this.StartAddress.RegisterAddress + this.TransportValue.Length);
                }
            }

            public WriteRecord(IAddress address, ushort[] transportValue, bool canContainMultipleAddresses)
            {
                CanContainMultipleAddresses = canContainMultipleAddresses;
                StartAddress = address;
                TransportValue = transportValue;
            }

            /// <summary>
            /// Builds a new array and leaves the start address unchanged, so merged words are
            /// written from the first property's address.
            /// </summary>
            public void Add(ushort[] values)
            {
                var newValue = new ushort[this.TransportValue.Length + values.Length];
                this.TransportValue.CopyTo(newValue, 0);
                values.CopyTo(newValue, this.TransportValue.Length);
                this.TransportValue = newValue;
            } 
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const ushort MAX_NUMBER_OF_REGISTERS = 123;

        private readonly DeviceAction m_DeviceAction;
        private readonly RequestTypeEnum m_CommandType;
        /// <summary>
        /// Register addresses that are never merged. It is null for other devices, and then every
        /// property may merge.
        /// </summary>
        private readonly HashSet<ushort> m_PropertiesWrittenInSingleRecord;
        protected readonly IList<IAddress> m_DevicePropertiesToBeWritten;

        protected IList<WriteRecord> m_ToSendList;
        /// <summary>
        /// Index of the next record. It advances after every Step, failed or not.
        /// </summary>
        private int m_CurrentParameterNr;
        /// <summary>
        /// Last record whose write failed; a later failure replaces it.
        /// </summary>
        private WriteRecord m_FailedMemoryRegion;

        public event EventHandler<ExecuteEventArgs> StepFinishedEvent;

        internal WriteRecord FailedMemoryRegion 
        { 
            get { return m_FailedMemoryRegion; } 
        }

        public ModbusWriteExecutor(DeviceAction deviceAction, IEnumerable<IAddress> devicePropertiesToBeWritten, RequestTypeEnum commandType = RequestTypeEnum.Write)
        {
            m_DeviceAction = deviceAction;
            m_DevicePropertiesToBeWritten = devicePropertiesToBeWritten.ToList();
            m_CommandType = commandType;
            m_CurrentParameterNr = 0;
            if (deviceAction.Device is Business.Devices.PAC4200.PAC4200Device)
            {
                m_PropertiesWrittenInSingleRecord = new HashSet<ushort>
                {
                    63018,
                    63020,
                    63022,
                    63024,
                    63026,
                    //Additional configuration parameters with PAC4200 V9.90
                    63034,
                    63036,
                    63038,
                    63040,
                    63042
                };
            }
            if(deviceAction.Device is Business.Devices.PAC3200.PAC3200Device)
            {
                m_PropertiesWrittenInSingleRecord = new HashSet<ushort>
                {
                    50134,//load profile 1
                    50142,//load profile 2
                    50144,//load profile ELR/Grid metering
                    50146,//load profile Cumulative,period Lapnr
                    50136,//load profile 1
                    50138//Alarm logger
                };
            }
            // A virtual call from the constructor: an override runs before any body of a derived
            // constructor.
            CreateToSendList();
        }

        /// <summary>
        /// Counts records, not properties. Merged properties share one step and special properties
        /// add one.
        /// </summary>
        int ICommandExecutor.NumberOfSteps
        {
            get { return m_ToSendList.Count; }
        }

        CallStateEnum? ICommandExecutor.Result
        {
            get { return null; }
        }

        /// <summary>
        /// Returns false once all records are sent or when the current record fails. After a
        /// failure the next call moves on to the following record.
        /// </summary>
        bool ICommandExecutor.Step()
        {
            if (m_CurrentParameterNr >= m_ToSendList.Count)
                return false;

            var record = m_ToSendList[m_CurrentParameterNr];

            int retry = 2; //first try and then retry once
            bool success;

            do
            {
                var command = new ActionCommand(record.TransportValue);
                success = m_DeviceAction.SendToDevice(record.StartAddress, command);
                if (!success)
                {
                    // Each word is logged in decimal and hex, for example 255 (0xff).
                    s_Logger.ErrorFormat("Cannot write to address {0}, data [{1}]",
                                         record.StartAddress.ToLogString(),
                                         record.TransportValue.Select(x => x.ToString() + " (0x" + x.ToString("x") + ")").ToString(","));

                    --retry;
                }
            }
            while (retry > 0 && !success);

            // The event carries the record's exclusive EndAddress.
            if (!success)
                m_FailedMemoryRegion = record;
            else if (StepFinishedEvent != null)
                StepFinishedEvent(this, new ExecuteEventArgs {StartAddress = record.StartAddress, EndAddress = record.EndAddress});

            ++m_CurrentParameterNr;
            return success;
        }

        /// <summary>
        /// Properties are taken in list order, and each can join only a record ending exactly at
        /// its register. Out-of-order input therefore gives more and smaller records.
        /// </summary>
        protected virtual void CreateToSendList()
        {
            m_ToSendList = new List<WriteRecord>();
           
            foreach( IDeviceProperty property in m_DevicePropertiesToBeWritten)
            {
                var canMergeRecord = false;
                // True when the property may join a record and accept later ones; false for
                // addresses in the single-record set.
                var isSingleRecord = m_PropertiesWrittenInSingleRecord == null || !m_PropertiesWrittenInSingleRecord.Contains(property.RegisterAddress);

                if (isSingleRecord)
                {
                    for (int i = 0; i < m_ToSendList.Count; ++i)
                    {
                        // With a 120-word record, a property of RegisterCount 2 merges because 122
                        // < 123, while RegisterCount 3 starts a new record. The test uses
                        // RegisterCount, but the words appended come from TransportValue.
                        WriteRecord record = m_ToSendList[i];
                        //do not add to single request part
                        if (record.CanContainMultipleAddresses &&
                            record.EndAddress == property.RegisterAddress &&
                            (record.TransportValue.Length + property.RegisterCount) < MAX_NUMBER_OF_REGISTERS)
                        {
                            record.Add(property.TransportValue);
                            canMergeRecord = true;
                            break;
                        }
                    }
                }
                if (canMergeRecord == false)
                {
                    var record = new WriteRecord(property, property.TransportValue, isSingleRecord);
                    m_ToSendList.Add(record);
                }
                HandleSpecialProperties(property);
            }
        }

        /// <summary>
        /// Adds an extra record for one named property on tagged devices. It follows every record
        /// built so far, and later properties can still add records after it.
        /// </summary>
        protected void HandleSpecialProperties(IDeviceProperty property)
        {
            //Enable ZSS parameter has COM21 tag, and needs to set after the
            //mounting parameter is written.
            if (m_DeviceAction.Device.Tags.Contains("COM21") &&
                property.Name == "ParaZSSEnable")
            {
                // The same words are sent again to a fixed address in a mergeable record, so a
                // following property at the next register could be appended to it.
                ushort[] setDataAfterMountingPara = property.TransportValue;
                //the property is sent the address 5143 (0x1417) -
                //to actual device (to the MCT's property, directly send)
                m_ToSendList.Add(new WriteRecord(new Address(0x1417), setDataAfterMountingPara, true));
                //send the property again to change the MCT's work form.
            }

        }
    }
}
