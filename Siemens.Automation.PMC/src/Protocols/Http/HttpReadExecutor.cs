using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using log4net;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Http
{
    /// <summary>
    /// Let a requested data set support by HTTP be executed
    /// </summary>
    public class HttpAddressReadRecord
    {
        public string HttpAddress { get; private set; }
        public IList<IAddress> Properties { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="address">the full address with service and role</param>
        public HttpAddressReadRecord(string address)
        {
            this.HttpAddress = address;
            this.Properties = new List<IAddress>();
        }
    }

    /// <summary>
    /// Reads properties over HTTP with one request per distinct read URL and takes each value out
    /// of the XML reply by its path.
    /// </summary>
    public class HttpReadExecutor : ICommandExecutor
    {
        private readonly IList<IAddress> m_DevicePropertiesToBeRead;
        private readonly IList<HttpAddressReadRecord> m_HttpAddressToBeRead;
        private readonly DeviceAction m_DeviceAction;
        private int m_CurrentHttpAddressNr;
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public int NumberOfSteps { get; private set; }

        public CallStateEnum? Result { get; private set; }

        /// <summary>
        /// Constructor
        /// Groups the properties we want to read by their http address
        /// </summary>
        /// <param name="deviceAction">the device action providing the master</param>
        /// <param name="data">the properties we want to read</param>
        public HttpReadExecutor(DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            // Copied once so the grouping below enumerates the input only once.
            m_DevicePropertiesToBeRead = data.ToList();

            m_HttpAddressToBeRead = new List<HttpAddressReadRecord>();
            // fill the Addresses and Properties
            CreateHttpAddresstoBeRead();
            // One step per distinct non-empty read URL; properties with an empty URL are never
            // read.
            this.NumberOfSteps = m_HttpAddressToBeRead.Count();
            m_DeviceAction = deviceAction;
        }

        /// <summary>
        /// Method do to the next Step
        /// </summary>
        /// <returns>true if more steps are needed</returns>
        public bool Step()
        {
            // It is done
            if (m_CurrentHttpAddressNr >= m_HttpAddressToBeRead.Count)
            {
                Result = CallStateEnum.Finished;
                return false;
            }

            // All properties in a record share one URL, so the first one decides the request.
            IDeviceProperty firstDeviceProperty = m_HttpAddressToBeRead[m_CurrentHttpAddressNr].Properties[0] as IDeviceProperty;
            // we have to read the data set with the URL of the first deviceProperty, which is the same for all other devcieProperty in the dataset
            HttpResponse<ushort[]> miraWebResponse = (HttpResponse<ushort[]>)m_DeviceAction.Master.ReadHoldingRegisters(firstDeviceProperty);

            // check if a response is there
            if (string.IsNullOrEmpty(miraWebResponse.Response))
            {
                Result = CallStateEnum.NetworkBroken;
                return false;
            }

            foreach (IDeviceProperty tmpDeviceProperty in m_HttpAddressToBeRead[m_CurrentHttpAddressNr].Properties)
            {
                // A missing path makes XPathSelectElement return null and so throws here; that
                // property is logged and skipped and reading goes on with the next one.
                try
                {
                    var returnValue = miraWebResponse.HttpFullResponse.XPathSelectElement(tmpDeviceProperty.HttpPropertyPath).Value;
                    DeviceProperty.HttpStringToValue(tmpDeviceProperty, returnValue);
                }
                catch (Exception)
                {
                    s_Logger.Error(String.Format("Value {0} is not found in the http answer: {1}", tmpDeviceProperty.HttpPropertyPath, miraWebResponse.HttpFullResponse));
                    continue;
                }
            }

            m_CurrentHttpAddressNr++;
            // Stays true after the last record, so one more Step is needed; that call sets Result
            // to Finished.
            return (m_CurrentHttpAddressNr <= m_HttpAddressToBeRead.Count) ? true : false;
        }


        /// <summary>
        /// Fill the Addresses and Properties
        /// </summary>
        private void CreateHttpAddresstoBeRead()
        {
            // go through all the different http address to be read
            foreach (string httpAddress in m_DevicePropertiesToBeRead.Where(address => !String.IsNullOrEmpty(address.HttpReadUrl)).Select(address => address.HttpReadUrl).Distinct())
            {
                HttpAddressReadRecord newRecord = new HttpAddressReadRecord(httpAddress);

                // Add all deviceProeprties to this httpAddresses
                m_DevicePropertiesToBeRead.Where(x => x.HttpReadUrl == httpAddress).ForEach(x => newRecord.Properties.Add(x));
                m_HttpAddressToBeRead.Add(newRecord);
            }
        }
    }
}
