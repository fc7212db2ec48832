/*
 * Runs a Profibus device search on a background task and reports results through events. Discover
 * reads the life list of the current access point and identifies each responding address by its DP
 * slave ident number. It raises DeviceListRecieved once with all pairs, then connects to each
 * identified device in turn to read order number, serial number, firmware and plant data, raising
 * AdditionalDataRecieved per device. Finished is raised at the end, on cancellation, and after a
 * fault, which is also shown to the user as a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using ILog = log4net.ILog;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Profibus
{
    public class ProfibusDiscover : IDisposable
    {
        /// <summary>
        /// Milliseconds slept between writing a flexible access request and reading the answer
        /// back, since the device needs time to fill dataset 47.
        /// </summary>
        private const int FLEXIBLE_ACCESS_WAIT_TIME = 500;
        private const int FLEXIBLE_ACCESS_DATASET_NUMBER = 47;
        /// <summary>
        /// Passed as the first argument to every WriteDataSet and ReadDataset call in this class.
        /// </summary>
        private const byte IS_ACCESS_POINT = 1;

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps bus address to identified type; cleared at the start of each Discover and filled
        /// once per life-list address.
        /// </summary>
        private readonly Dictionary<int, TypeId> m_Devices = new Dictionary<int, TypeId>();  
        /// <summary>
        /// The initial instance lets Cancel and IsCancellationRequested work before Run; Run
        /// replaces it, so a Cancel made before Run has no effect on the new search.
        /// </summary>
        private CancellationTokenSource m_CancellationTokenSource = new CancellationTokenSource();
        
        private bool m_IsDisposed;

        /// <summary>
        /// Only one device is read at a time, so this holds the connection of the device currently
        /// being read.
        /// </summary>
        private S7DosDirectProfibusConnection m_Connection;
        /// <summary>
        /// Number of attempts IdentifyDevice makes to read an ident number before giving the device
        /// up as TypeId.Empty.
        /// </summary>
        private const int MAX_TRYIDENTIFY = 3;

        public bool IsCancellationRequested => m_CancellationTokenSource.IsCancellationRequested;

        public event EventHandler<EventArgs> Finished;
        public event EventHandler<DataRecievedEventArgs> AdditionalDataRecieved;
        public event EventHandler<DeviceListRecievedEventArgs> DeviceListRecieved;

        /// <summary>
        /// Discover only looks at the token after the life list is read and before each device's
        /// additional-data read, so identification already in progress runs to the end.
        /// </summary>
        public void Cancel()
        {
            m_CancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Returns at once; all events are raised on the thread running Discover, not on the
        /// caller's thread.
        /// </summary>
        public virtual void Run()
        {
            m_CancellationTokenSource = new CancellationTokenSource();

            // The action will be executed on the regular task scheduler.
            var discoverTask = new Task(Discover);

            // After action is finished, check if we have an exception to show.
            discoverTask.ContinueWith(t =>
            {
                // Marks the search cancelled so IsCancellationRequested reports true after a
                // fault; Finished is raised before the message box is shown.
                m_CancellationTokenSource.Cancel();
                FireFinished();

                var strBuilder = new StringBuilder();
                // t.Exception is the AggregateException of the faulted task; its InnerException is
                // the exception that escaped Discover.
                strBuilder.Append(t.Exception.InnerException.GetType().ToString());
                strBuilder.Append(Environment.NewLine);
                // Exact type comparison, so only an exception of exactly S7DosException type adds
                // its error code to the message.
                if(t.Exception.InnerException.GetType() == typeof(S7DosException))
                {
                    var s7Exception = (S7DosException)t.Exception.InnerException;
                    strBuilder.Append("ErrorCode: " + s7Exception.S7DosErrorCode.ToErrorCodeString());
                                      
                }

                FeedbackHandler.Show(Resource.ErrorMsgProfibusSearch_CAT_MESSAGE, strBuilder.ToString(), PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);                
            }, TaskContinuationOptions.OnlyOnFaulted);

            discoverTask.Start();
        }

        #region IDisposable

        /// <summary>
        /// Only signals cancellation; a second call does nothing, and a running read is not
        /// interrupted.
        /// </summary>
        public void Dispose()
        {
            if(!m_IsDisposed)
            {
                m_IsDisposed = true;
                m_CancellationTokenSource.Cancel();
            }
        }

        #endregion

        #region Private

        private void FireFinished()
        {
            if(Finished != null)
            {
                Finished(this, new EventArgs());
            }
        }

        private void FireDataRecieved(DataRecievedEventArgs args)
        {
            if (AdditionalDataRecieved != null)
            {
                AdditionalDataRecieved(this, args);
            }
        }

        private void FireDeviceListRecieved(DeviceListRecievedEventArgs args)
        {
            if (DeviceListRecieved != null)
            {
                DeviceListRecieved(this, args);
            }
        }

        /// <summary>
        /// An exception from the life-list read or from an event handler escapes here, faults the
        /// task and is handled by the continuation set up in Run.
        /// </summary>
        protected void Discover()
        {
            m_Devices.Clear();
            var availableDeviceAddresses = GetAvailableDeviceAddresses();
            if (m_CancellationTokenSource.IsCancellationRequested)
            {
                FireFinished();
                return;
            }
            //The first step is to identify every device via acyclic communication. (via profibus life list)
            //Afterwards the device responds, because every device can only be accessed one at the time, we have to enumerate over it sequential.
            foreach (var item in availableDeviceAddresses)
            {
                // IdentifyDevice returns TypeId.Empty instead of throwing, so every address gets
                // an entry; Add needs distinct keys, which holds because addresses are life-list
                // indices.
                m_Devices.Add(item, IdentifyDevice(item));
            }
             
            //Send device list event when all devices are identified.
            FireDeviceListRecieved(new DeviceListRecievedEventArgs(m_Devices.ToList()));

            //If we know the profibus addresses of the devices we start reading additional information. 
            //Additional Information are all informations which are only readable via flexible access.
            //Flexible access means that information can be transfered via IS payload dataset 47.
            //The problem is that the communication partner needs some time to transfere the information on dataset 47.
            
            //Get all PAC or Sentron 3 devices.
            var flexibleAccessDevices = m_Devices.Where(kvp => kvp.Value == TypeId.Sentron3VL || kvp.Value == TypeId.PAC3200).Select(kvp => kvp.Key).ToList();
            // Except also drops duplicates; with the concat, Sentron3VL and PAC3200 devices are
            // read first. Example: addresses 3, 5, 7 with 5 a PAC3200 give the order 5, 3, 7.
            var otherDevices = availableDeviceAddresses.Except(flexibleAccessDevices);
            flexibleAccessDevices.AddRange(otherDevices);

            foreach (var addr in flexibleAccessDevices)
            {
                // Checked before each device, so after Cancel at most the device already being
                // read completes.
                if (m_CancellationTokenSource.IsCancellationRequested)
                {
                    FireFinished();
                    return;
                }

                // Devices that could not be identified get no connection attempt and no
                // AdditionalDataRecieved event.
                if (m_Devices[addr] != TypeId.Empty)
                {
                    // Flexible access is chosen by the identified type; a Sentron3VL, for example,
                    // takes the non-flexible path.
                    var additionalData = ReadAdditionalData(addr, IsFlexibleAccessPossible(m_Devices[addr]));
                    FireDataRecieved(new DataRecievedEventArgs(addr, additionalData));
                }
            }
            FireFinished();
        }

        /// <summary>
        /// Any exception counts as a failed attempt. The ident number is formatted as uppercase hex
        /// without leading zeros, e.g. 32961 becomes "80C1", and looked up as a key in the GSD
        /// dictionary.
        /// </summary>
        protected virtual TypeId IdentifyDevice(int profibusAddress)
        {
            int i = 0;
            var data = string.Empty;
            do
            {
                try
                {
                    data = S7DosConnection.GetDpSlaveIdentNumber(profibusAddress).ToString("X");
                    
                    break;
                }
                catch (Exception)
                {
                    ++i;                        
                }
            } while (i < MAX_TRYIDENTIFY);

            // i only reaches the limit when every attempt threw; a successful read leaves the loop
            // by break first.
            if(i >= MAX_TRYIDENTIFY)
                return TypeId.Empty;

            return ProfiBusMaster.GSDNames.GSDDictionary.ContainsKey(data) ? ProfiBusMaster.GSDNames.GSDDictionary[data] : TypeId.Empty;
        }

        private static bool IsFlexibleAccessPossible(TypeId deviceType)
        {
            return deviceType == TypeId.PAC3200
                || deviceType == TypeId.PAC4200
                || deviceType == TypeId.COM800
                || deviceType == TypeId.COM100;
        }

        /// <summary>
        /// The life list is indexed by bus address and entries equal to 0 are taken as present
        /// devices, e.g. [5, 0, 5, 0] yields addresses 1 and 3; a null list yields no addresses.
        /// </summary>
        protected virtual IEnumerable<int> GetAvailableDeviceAddresses()
        {
            var addressList = S7DosConnection.GetProfibusLifeList(S7PGPCInterface.GetCurrentAccessPoint());

            var devices = new List<int>();

            if (addressList != null)
            {
                for (var addr = 0; addr < addressList.Length; addr++)
                {
                    if (addressList[addr] == 0)
                    {
                        devices.Add(addr);
                    }
                }
            }   
            return devices;
        }
        
        /// <summary>
        /// Catches all exceptions and returns whatever fields were set before the failure;
        /// ErrorCode is filled only for S7DosException.
        /// </summary>
        protected virtual AdditionalData ReadAdditionalData(int profibusAddress, bool flexibleAccessPossible)
        {
            var additionalData = new AdditionalData();
            var connected = false;

            try
            {                
                // The connection is kept in a field and is disconnected even when a read throws.
                m_Connection = new S7DosDirectProfibusConnection(profibusAddress, 1000);
                m_Connection.Connect();
                // Cleared again just before the normal Disconnect, so the finally block
                // disconnects only when an exception came after Connect.
                connected = true;
                
                //101983331 => 0x00 0x01 0x00 0x1B
                //Get order number, serial number. Thats the only way of identifying PAC3200.
                IEnumerable<byte> response;
                if (flexibleAccessPossible)
                {
                    // Each flexible read blocks at least FLEXIBLE_ACCESS_WAIT_TIME, so this path
                    // costs at least a second per device.
                    response = FlexibleAccessDataSetRead(m_Connection, "FA01001B");
                    //Datenblock 28 (Gerätedaten) einlesen
                    var responseDataBlock2 = FlexibleAccessDataSetRead(m_Connection, "FA1C0059");
                    // Bytes 41 to 43 are printed as decimal numbers, e.g. 4, 1, 0 gives "V4.1.0";
                    // a response shorter than 44 bytes throws and is caught below, leaving fields
                    // null.
                    var firmWare = response.Skip(41).Take(3).ToArray();
                    additionalData.FirmwareVersion = "V" + firmWare[0] + "." + firmWare[1] + "." + firmWare[2];
                        
                    // Bytes 2 to 21 are the order number and 22 to 37 the serial number; TrimEnd
                    // with an empty array trims trailing whitespace only.
                    additionalData.OrderNumber = Encoding.ASCII.GetString(response.Skip(2).Take(20).ToArray()).TrimEnd(new char[] { });
                    additionalData.SerialNumber = Encoding.ASCII.GetString(response.Skip(22).Take(16).ToArray());
                    additionalData.PlantIdentifier = Encoding.ASCII.GetString(responseDataBlock2.Take(32).ToArray());
                    // Stays Empty unless the order number equals one of the cases exactly, so
                    // trailing characters other than whitespace prevent a match.
                    additionalData.AccurateDeviceType = TypeId.Empty;

                    switch (additionalData.OrderNumber)
                    {
                        case "7KM3220-0BA01-1DA0":
                        case "7KM3220-1BA01-1EA0":
                        case "7KM3220-0BA01-1HA0":
                        case "7KM3220-1BA01-1JA0":
                            additionalData.AccurateDeviceType = TypeId.PAC3220;
                            break;
                        case "7KM2112-0BA00-3AA0":
                        case "7KM2111-1BA00-3AA0":
                        case "7KM2112-0BA00-2AA0":
                            additionalData.AccurateDeviceType = TypeId.PAC3200;
                            break;
                    }
                }
                else
                {
                    // Dataset 97 text supplies order and serial number for both device branches
                    // below.
                    var response2 = Encoding.ASCII.GetString(NonFlexibleAccessDataSetRead(m_Connection, 97).ToArray());

                    // The single character at index 40 of dataset 100 picks the branch; any other
                    // value leaves type, order and serial number unset and firmware as an empty
                    // string.
                    var response3 = new string(Encoding.ASCII.GetString(NonFlexibleAccessDataSetRead(m_Connection, 100).ToArray()).Skip(40).Take(1).ToArray());
                    var strBuilder = new StringBuilder();

                    switch (response3)
                    {
                        case "V"://Sentron 3VL
                            additionalData.AccurateDeviceType = TypeId.Sentron3VL;
                            var response4 = Encoding.ASCII.GetString(NonFlexibleAccessDataSetRead(m_Connection, 162).ToArray());
                            
                            // Firmware here is the 16 characters from index 42 of dataset 162,
                            // taken as they are without a "V" prefix.
                            strBuilder.Append(new string(response4.Skip(42).Take(16).ToArray()));
                          
                            // Only letters, digits and hyphens from the first 18 characters are
                            // kept.
                            additionalData.OrderNumber = new string(response2.Skip(0).Take(18).Where(x => char.IsLetterOrDigit(x) || x == '-').ToArray());
                            additionalData.SerialNumber = new string(response2.Skip(26).Take(17).ToArray()).TrimStart(new char[] { });
                            break;
                        case "W"://Sentron 3VL or Sentron 3 WL
                            // Byte 41 of dataset 162 decides via Is3WT; when it reports true
                            // nothing but an empty firmware string is set.
                            var result = NonFlexibleAccessDataSetRead(m_Connection, 162)?.ToArray()[41] ?? 0x00;
                            if (!Sentron3WLDevice.Is3WT(result))
                            {
                                additionalData.AccurateDeviceType = TypeId.Sentron3WL;
                                var response6 = Encoding.ASCII.GetString(NonFlexibleAccessDataSetRead(m_Connection, 98).ToArray());
                                var response7 = new string(response6.Skip(4).Take(4).ToArray());

                                strBuilder.Append("V");
                                foreach (var item in response7)
                                {
                                    strBuilder.Append(item);
                                    strBuilder.Append(".");
                                }
                                strBuilder.Remove(strBuilder.Length - 1, 1);

                                // Order number comes from characters 88 to 107 and serial number
                                // from 48 to 67 of dataset 97.
                                additionalData.OrderNumber = new string(response2.Skip(88).Take(20).Where(x => char.IsLetterOrDigit(x) || x == '-').ToArray());
                                additionalData.SerialNumber = new string(response2.Skip(48).Take(20).ToArray()).TrimStart(new char[] { });
                            }

                            break;
                    }

                    additionalData.FirmwareVersion = strBuilder.ToString();
                }

                connected = false;
                m_Connection.Disconnect();
            }
            catch (S7DosException ex)
            {
                additionalData.ErrorCode = ex.S7DosErrorCode.ToErrorCodeString();
                logger.ErrorFormat("ReadAdditionalData: S7DosException occured: {0}{1}Error code: {2}", ex.Message, Environment.NewLine, additionalData.ErrorCode);        
            }
            catch (Exception ex)
            {
                // ErrorCode is still null here, so the log line shows no error code.
                logger.ErrorFormat("ReadAdditionalData: Exception occured: {0}{1}Error code: {2}", ex.Message, Environment.NewLine, additionalData.ErrorCode);                
            }
            finally
            {
                if (connected)
                {
                    m_Connection.Disconnect();
                }
            }

            return additionalData;
        }

        /// <summary>
        /// Request and answer share dataset 47: the request string is written, then the answer is
        /// read back after the wait.
        /// </summary>
        private IEnumerable<byte> FlexibleAccessDataSetRead(S7DosDirectProfibusConnection connection, string dataToWrite)
        {
            connection.WriteDataSet(IS_ACCESS_POINT, FLEXIBLE_ACCESS_DATASET_NUMBER, dataToWrite);

            Thread.Sleep(FLEXIBLE_ACCESS_WAIT_TIME);

            return ProfiBusMaster.ResponseConverter.ToByteArray(connection.ReadDataset(IS_ACCESS_POINT, FLEXIBLE_ACCESS_DATASET_NUMBER));
        }

        /// <summary>
        /// Reads the given dataset directly, with no preceding write and no wait.
        /// </summary>
        private IEnumerable<byte> NonFlexibleAccessDataSetRead(S7DosDirectProfibusConnection connection, byte datasetNum)
        {
            return ProfiBusMaster.ResponseConverter.ToByteArray(connection.ReadDataset(IS_ACCESS_POINT, datasetNum));
        }
        #endregion
    }
}
