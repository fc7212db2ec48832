/*
 * Talks to an as-yet unidentified device at one IP address through an ICommunicationMaster,
 * without a configured project device. It reads identification strings, uploads single parameters
 * into shadow copies of template device properties, and probes channels. A private factory builds
 * the order-number and TCP-parameter readers, passing this object back in, so those readers call
 * this instance's overridable Login, Logout and GetUsedCOM. Subclasses override identification,
 * COM selection and login for specific families. Dispose releases the master.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Http;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class DeviceLessTcpCommunication : IDeviceLessTcpCommunication, IDisposable
    {
        /// <summary>
        /// The lock is static, so disposal of masters is serialised across all instances, not per
        /// instance.
        /// </summary>
        private static readonly object m_Locker = new object();
        private readonly CancellationTokenSource m_CancellationTokenSource;
        private readonly DeviceLessTcpReaderFactory m_Factory;
        private readonly ThreadSafeAnonymousDevices m_AnonymousDevices;

        /// <summary>
        /// Compared with the first Report Slave ID byte by the ATC6300 subclass.
        /// </summary>
        protected const byte ATC6300DeviceCode = 0x76;

        public int ModbusAddress { get; private set; }
        public ushort Port { get; private set; }
        public IPAddress IpAddress { get; private set; }
        public EthernetProtocol Protocol { get; private set; }
        private int Timeout { get; set; }
        protected ICommunicationMaster Master { get; set; }

        private readonly ModbusFunctionCaller m_ModbusFunctionCaller = new ModbusFunctionCaller();

        internal DeviceLessTcpCommunication(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, ICommunicationMaster master, CancellationTokenSource cancellationTokenSource, int modbusAddress = 1)
        {
            this.IpAddress = ipAddress;
            this.Port = port;
            this.Timeout = timeout;
            this.Protocol = protocol;
            this.m_CancellationTokenSource = cancellationTokenSource;
            this.Master = master;
            m_AnonymousDevices = new ThreadSafeAnonymousDevices();
            // The factory holds this same object and the same anonymous device pool. Every reader
            // it creates shares the master, cancellation source and pool with this instance.
            this.m_Factory = new DeviceLessTcpReaderFactory(this, cancellationTokenSource, m_AnonymousDevices);
            this.ModbusAddress = modbusAddress;
        }

        public void Dispose()
        {
            lock (m_Locker)
            {
                if (Master != null)
                {
                    Master.Dispose();
                }
            }
        }

        public virtual string ReadDeviceIdentification()
        {
            if (m_CancellationTokenSource.IsCancellationRequested)
            {
                return "";
            }

            // Object 1 of the identification reply is decoded as ASCII after dropping zero bytes.
            // For example, bytes 0x50, 0x41, 0x00, 0x00 give "PA". A null response or result, or
            // cancellation, gives an empty string.
            IModbusResponseWithData<System.Collections.Generic.IList<byte[]>> modbusResponseWithData = Master.ReadDeviceIdentification(0, 0);
            if (modbusResponseWithData == null || modbusResponseWithData.Result == null)
            {
                return "";
            }
            return System.Text.Encoding.ASCII.GetString(modbusResponseWithData.Result[1].Where(x => x != 0).ToArray());
        }

        /// <summary>
        /// The empty default is what the ATC6x00 routine would prefix, giving "_SubnetMask".
        /// Families that need a port override this.
        /// </summary>
        public virtual string GetUsedCOM()
        {
            return "";
        }

        public OrderNumberAndSerialReader.DeviceInformationData ReadOrderNumberAndSerial(TypeId typeId)
        {
            return m_Factory.CreateOrderNumberAndSerialReader(typeId).ReadOrderNumberAndSerial();
        }

        public ActiveTcpParametersReader.TcpParameters ReadActiveTcpParameters(TypeId typeId)
        {
            return m_Factory.CreateActiveTcpParametersReader(typeId).ReadActiveTcpParameters();
        }

        /// <summary>
        /// Returns a shadow copy filled from the device, or null on cancellation, an unknown
        /// compare id, an unfinished call, or an HTTP reply without the property's element.
        /// </summary>
        public IDeviceProperty UploadOneParameter(Device device, string compareId, ModbusFunctionCodes readerModbusFunction = ModbusFunctionCodes.ReadHoldingRegisters3)
        {
            if (m_CancellationTokenSource.IsCancellationRequested)
            {
                return null;
            }

            var property = device.ParameterSetProperties.GetByCompareId<IDeviceProperty>(compareId);
            if (property == null)
            {
                return null;
            }

            var shadowProperty = property.GetShadow<IDeviceProperty>();

            // The read goes to a shadow of the template property, so the template's own value is
            // not changed by the upload.
            var response = m_ModbusFunctionCaller.Read<ushort[]>(Master, shadowProperty, readerModbusFunction);
            if (response == null || response.CallState != CallStateEnum.Finished)
            {
                return null;
            }

            // For a Modbus reply, the raw registers become the transport value, but only when
            // non-empty. An empty result returns the shadow with its prior value. An HTTP reply is
            // searched with the property's HttpPropertyPath instead.
            if (!(response is HttpResponse<ushort[]> httpResponse))
            {
                if (response.Result.Length != 0)
                {
                    shadowProperty.TransportValue = response.Result;
                }
            }
            else
            {
                var element = httpResponse.HttpFullResponse.XPathSelectElement(shadowProperty.HttpPropertyPath);
                if (element == null)
                {
                    return null;
                }
                string rawValue = element.Value;
                DeviceProperty.HttpStringToValue(shadowProperty, rawValue);
            }
            return shadowProperty;
        }

        /// <summary>
        /// Always uses the default holding-register function code. The pooled device is disposed
        /// after the call, while the returned shadow is kept.
        /// </summary>
        public IDeviceProperty UploadOneParameter(TypeId typeId, string compareId)
        {
            using (var anonymousProjectItem = m_AnonymousDevices.Get(typeId, null))
            {
                return this.UploadOneParameter(anonymousProjectItem.Handle.GetRawBody<Device>(), compareId);
            }
        }

        /// <summary>
        /// The defaults do nothing and report success. Subclasses that need a session override
        /// both.
        /// </summary>
        public virtual bool Login()
        {
            return true;
        }

        public virtual bool Logout()
        {
            return true;
        }

        /// <summary>
        /// True only when a holding-register read of the named channel finishes. The read value
        /// itself is discarded.
        /// </summary>
        public bool CanReadChannelValue(TypeId typeId, string channelName)
        {
            using (var anonymousProjectItem = m_AnonymousDevices.Get(typeId, null))
            {
                var channel = anonymousProjectItem.Handle.GetBody<Device>().ParameterSetChannels.Get<ParameterSetItemInstanceChannel>(channelName);
                var retVal = Master.ReadHoldingRegisters(channel);
                return retVal.CallState == CallStateEnum.Finished;
            }
        }

        /// <summary>
        /// Each register yields two characters, B1 then B0. Zero bytes are skipped and line feed
        /// (0x0A) becomes a space. For example, a register whose B1 is 'A' and B0 is 0 adds just
        /// "A". Result must hold at least length registers. A null Result gives an empty string.
        /// </summary>
        protected virtual string GetMLFB(IModbusResponseWithData<ushort[]> responseData, int length = 16)
        {
            if (responseData.Result == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder(length * 2);
            TransportValueConverter.Union union;
            for (int i = 0; i < length; i++)
            {
                union = new TransportValueConverter.Union();
                union.UShort = responseData.Result[i];
                if (union.B1 != 0x00)
                {
                    if (union.B1 == 0x0A) //Line Feed
                    {
                        sb.Append(" ");
                    }
                    else
                    {
                        sb.Append(Convert.ToChar(union.B1));
                    }
                }

                if (union.B0 != 0x00)
                {
                    if (union.B0 == 0x0A)
                    {
                        sb.Append(" ");
                    }
                    else
                    {
                        sb.Append(Convert.ToChar(union.B0));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Items are present in properties. Or even channels.
        /// </summary>
        internal enum ItemSource
        {
            Properties,
            Channels
        }

        private class DeviceLessTcpReaderFactory
        {
            private readonly IDeviceLessTcpCommunication m_AnonymousTcpCommunication;
            private readonly CancellationTokenSource m_CancellationTokenSource;
            private readonly ThreadSafeAnonymousDevices m_AnonymousDevices;
            public DeviceLessTcpReaderFactory(IDeviceLessTcpCommunication anonymousTcpCommunication, CancellationTokenSource cancellationTokenSource, ThreadSafeAnonymousDevices anonymousDevices)
            {
                this.m_CancellationTokenSource = cancellationTokenSource;
                this.m_AnonymousTcpCommunication = anonymousTcpCommunication;
                this.m_AnonymousDevices = anonymousDevices;
            }

            internal ActiveTcpParametersReader CreateActiveTcpParametersReader(TypeId typeId)
            {
                // These four types use the slot-aware reader. Every other type id gets the base
                // reader, which dispatches by family itself.
                if (typeId == TypeId.PAC4200 || typeId == TypeId.PAC3200 || typeId == TypeId.COM100 || typeId == TypeId.COM800)
                {
                    return new ActiveTcpParametersReaderForDeviceWithSlots(m_AnonymousTcpCommunication, typeId,
                        this.m_CancellationTokenSource, m_AnonymousDevices);
                }

                return new ActiveTcpParametersReader(m_AnonymousTcpCommunication, typeId, this.m_CancellationTokenSource, m_AnonymousDevices);
            }

            internal OrderNumberAndSerialReader CreateOrderNumberAndSerialReader(TypeId typeId)
            {
                return new OrderNumberAndSerialReader(m_AnonymousTcpCommunication, m_AnonymousDevices, this.m_CancellationTokenSource, typeId);
            }
        }
    }
}
