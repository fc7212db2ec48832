/*
 * Keeps the list of end devices behind a CDC device current by watching the
 * IDENT_DEVICE_STATUS_UNIT_ID1 channel. When its value changes, a delayed action runs
 * UpdateBreakerMap under a progress token. UpdateBreakerMap reads the I&M block of each unit named
 * by a pairing status channel and keeps paired or detectable units of a known type. It reads their
 * numbers through a scratch device, starts their polling, refills the shared Data cache and raises
 * DataChanged. GetCheckedInChannels returns nothing while m_IsUpdating shows a rebuild in
 * progress.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    using Siemens.Automation.PMC.Business.Communication;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.CDC;
    using Siemens.Automation.PMC.Business.Notification;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Runtime;
    using Siemens.Automation.PMC.Utils;
    using Siemens.Automation.PMC.Utils.Converter;

    using Slogger = log4net.ILog;

    /// <summary>
    /// Periodically polls the breaker data from the device.
    /// </summary>
    public class PollEndDeviceData : System.IDisposable
    {
        /// <summary>Occurs when the data changed.</summary>
        public event EventHandler<EventArgs> DataChanged;

        /// <summary>
        /// Gets the data.
        /// </summary>
        public CdcOverviewDevices Data
        {
            get
            {
                // Returns the same cache object for the life of the instance; a rebuild changes
                // its contents through SetNewEndDevices and never replaces the object.
                return this.m_Data;
            }
        }

        /// <summary>The logger</summary>
        private static readonly Slogger Slogger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The main thread control</summary>
        private readonly Control m_MainThreadControl;

        /// <summary>The communication channel</summary>
        private readonly CDCDevice m_CdcDevice;

        /// <summary>The break map changes channel.</summary>
        /// <value>The break map changes channel.</value>
        private readonly IRuntimeInfo m_BreakerMapChangesChannel;

        /// <summary>The break map change count</summary>
        private uint m_BreakerMapChangeCount;

        /// <summary>The is updating counter</summary>
        private int m_IsUpdating;

        /// <summary>The UpdateBreakerMap delay timer</summary>
        private IDelayDo m_DelayUpdateBreakerMap;

        /// <summary>The cache of breaker info</summary>
        private readonly CdcOverviewDevices m_Data = new CdcOverviewDevices();

        /// <summary>The I&amp;M data of the last read end device</summary>
        private IMData m_ImData;

        /// <summary>The end temp device.</summary>
        private readonly Device m_EndTempDevice;

        /// <summary>
        /// Initializes a new instance of the <see cref="PollEndDeviceData"/> class.
        /// </summary>
        /// <param name="mainThreadControl">The main thread control.</param>
        /// <param name="cdcDevice">The communication channel.</param>
        public PollEndDeviceData(Control mainThreadControl, CDCDevice cdcDevice)
        {
            this.m_MainThreadControl = mainThreadControl;
            this.m_CdcDevice = cdcDevice;
            // Sets the count to the never-seen marker before any notification can arrive.
            this.Clear();
            if (cdcDevice != null)
            {
                // Each value change on this unit status channel reaches OnBreakerMapChanged. When
                // no device is given, no subscription is made.
                this.m_BreakerMapChangesChannel = this.m_CdcDevice.ParameterSetChannels
                                                      .Get<IRuntimeInfo>("IDENT_DEVICE_STATUS_UNIT_ID1");
                this.m_BreakerMapChangesChannel.CheckIn(this.OnBreakerMapChanged, false);
            }
            // A scratch device whose IM0Data compound receives each raw register reply in
            // UpdateBreakerMap. It is shared by all end devices, so each entry's order and serial
            // numbers are read right after its own reply is assigned.
            this.m_EndTempDevice = new DeviceCreator<CDCDevice>().AddProperty("IM0Data")
                                                                   .AddProperty("OrderNumber")
                                                                   .AddProperty("SerialNumber")
                                                                   .AddProperty("IDENT_IM1_FUNCTION")
                                                                   .AddProperty("IDENT_IM1_LOCATION")
                                                                   .Create();
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Clearing the event first means that a rebuild finishing later raises DataChanged to
            // no handlers.
            this.DataChanged = null;
            this.m_BreakerMapChangesChannel.CheckOut(this.OnBreakerMapChanged);
            // The pending delayed rebuild is disposed and the field set to null, so a repeated
            // Dispose skips this step.
            if (this.m_DelayUpdateBreakerMap != null)
            {
                this.m_DelayUpdateBreakerMap.Dispose();
                this.m_DelayUpdateBreakerMap = null;
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // uint.MaxValue acts as a never-seen marker. OnBreakerMapChanged compares incoming
            // values against it with a 0.1 tolerance, so an ordinary count such as 0 or 7 counts
            // as a change and forces a full rebuild.
            this.m_BreakerMapChangeCount = uint.MaxValue;
        }

        /// <summary>
        /// Gets the checked in  channels.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            // While UpdateBreakerMap is running the counter is above zero and nothing is yielded.
            // Because this is an iterator, the check happens when enumeration starts, not when the
            // method is called.
            if (this.m_IsUpdating > 0)
            {
                yield break;
            }
            // The map change channel comes first, followed by each cached device's own channels in
            // cache order.
            yield return this.m_BreakerMapChangesChannel;
            foreach (var device in this.m_Data)
            {
                foreach (var channel in device.GetCheckedInChannels())
                {
                    yield return channel;
                }
            }
        }

        /// <summary>
        /// Called when [breaker map changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ChannelValueEventArgs"/> instance containing the event data.</param>
        private void OnBreakerMapChanged(object sender, ChannelValueEventArgs e)
        {
            // The communication error check runs on every notification, before the change test,
            // and only when the main control is a CdcOverviewDisplayControl.
            var popup = this.m_MainThreadControl as CdcOverviewDisplayControl;
            if (popup != null)
            {
                popup.CheckCommunicationError();
            }

            // A value within 0.1 of the last accepted count is ignored; for example, with a stored
            // count of 5, a value of 5 returns here and a value of 6 continues.
            if (!(Math.Abs(e.Value - this.m_BreakerMapChangeCount) > 0.1))
            {
                return;
            }

            // When the runtime is not running the count is left unchanged, so the same value still
            // counts as a change on a later notification.
            if (Runtime.Running)
            {
                this.m_BreakerMapChangeCount = (uint)e.Value;
                // The rebuild does not run inline: a named delayed action is registered, and when
                // it fires it opens a progress feedback and runs UpdateBreakerMap under it.
                this.m_DelayUpdateBreakerMap = NotificationHandler.Instance.RegisterDelay(
                    "PollBreakerData.OnBreakerMapChanged",
                    2000,
                     "OnBreakerMapChanged",
                    () =>
                        {
                            IFeedbackProgressToken progressToken = FeedbackHandler.CreateProgress(
                                Resource.UpdatingEnddevices,
                                false);

                            // 24 is the progress total. UpdateBreakerMap adds 24 divided by the
                            // number of kept devices for each device, so four devices add 6 each
                            // and the steps sum to 24.
                            progressToken.Start(24, 0, () => this.UpdateBreakerMap(progressToken));
                        });
                this.m_DelayUpdateBreakerMap.Do();
                // Blocks the thread that delivered the channel notification for a second after the
                // rebuild is scheduled.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Updates the breaker map.
        /// </summary>
        /// <param name="progressToken">The progress token.</param>
        private void UpdateBreakerMap(IFeedbackProgressToken progressToken)
        {
            // The counter is raised before any read and lowered in finally, so
            // GetCheckedInChannels stays empty for the whole rebuild even if it throws.
            // DataChanged and the final progress step run only when the try block completes.
            ++this.m_IsUpdating;
            try
            {
                var datas = new List<CdcOverviewDevice>();

                var endstatus =
                    GetEndDeviceStatusChannels(this.m_CdcDevice.ParameterSetChannels.GetTree());

                foreach (var channel in endstatus)
                {
                    // The unit address is the first digit run in the channel name; for example,
                    // IDENT_PAIRING_STATUS_UNIT_ID12 gives 12. Convert.ToUInt16 throws on values
                    // above 65535.
                    var eastatus = Convert.ToUInt16(GetAddressFromStatusName(channel.Name));
                    this.m_CdcDevice.Handle.Communication.ModbusAddress = 255;

                    var imdata = this.m_CdcDevice.ParameterSetProperties.Get<ICompound>("IM0Data");   
                    // The I&M block is read before the status check, so every status channel costs
                    // one register read even when the unit is skipped below.
                    var result= ReadValue(new Address(imdata) { ModbusAddress = eastatus });

                    this.m_ImData = IMData.Create(new BigEndianUShortArray(result));

                    // A null type means the order ID is empty or has an unknown prefix.
                    var endType = new EndDeviceDetails(this.m_CdcDevice).checkEndDeviceType(this.m_ImData);


                    var status = this.m_CdcDevice.ParameterSetChannels.Get<IRuntimeInfo>(channel.Name).GetChannelValue();
                    // A unit goes on only if its status is Paired, Lost, PairedUndetectable or
                    // Detectable. A missing channel value or any other status skips it.
                    if (status == null)
                    {
                        continue;
                    }
                    var statusValue = status.Value;
                    if ((statusValue != (int)DetectionStatus.Paired) && (statusValue != (int)DetectionStatus.Lost) && (statusValue != (int)DetectionStatus.PairedUndetectable) && (statusValue != (int)DetectionStatus.Detectable))
                    {
                        continue;
                    }
          

                    // Units at address 255, units of unknown type and units whose order ID starts
                    // with 7KN are left out of the map.
                    if ((eastatus == 255) || (endType == null) || (this.m_ImData.OrderID.Substring(0, 3) == "7KN"))
                    {
                        continue;
                    }

                    // The entry returned for this unit, built from its order ID, serial number and
                    // address, is collected for the second pass.
                    datas.Add(this.m_Data.UpdateMapData(this.m_ImData.OrderID, this.m_ImData.SerialNumber, eastatus, true, false));
                }

                // Repeated entries are dropped by CdcOverviewDevice equality, and entries without
                // an OrderNumberComCan are discarded, so they are never polled or stored.
                datas = (from x in datas.Distinct() 
                         where x.OrderNumberComCan.IsNotNullOrEmpty() 
                         select x).ToList();

                // These handles come from the scratch device and are read back after each reply is
                // written into imdatatemp.
                var imdatatemp = this.m_EndTempDevice.ParameterSetProperties.Get<ICompound>("IM0Data");
                var ordernumber = this.m_EndTempDevice.ParameterSetProperties.Get<ICompoundElement>("OrderNumber");
                var serialnumber = this.m_EndTempDevice.ParameterSetProperties.Get<ICompoundElement>("SerialNumber");
                var plantidentifier = this.m_EndTempDevice.ParameterSetProperties.Get<IProperty>("IDENT_IM1_FUNCTION");
                var locationidentifier = this.m_EndTempDevice.ParameterSetProperties.Get<IProperty>("IDENT_IM1_LOCATION");

                foreach (var data in datas)
                {
                    // A non-queryable entry stays marked as connected. A queryable one ends up
                    // connected only when its own read returns data, and it keeps its previous Etu
                    // numbers when the read fails.
                    data.IsConnected = true;
                    if (data.IsQueryable)
                    {
                        var result = ReadValue(new Address(imdatatemp) { ModbusAddress = data.ModbusAddress });
                        if (result != null)
                        {
                            imdatatemp.TransportValue = result;
                            data.OrderNumberEtu = ordernumber.Value.ToString();
                            data.SerialNumberEtu = serialnumber.Value.ToString();
                        }
                        data.IsConnected = result != null;
                        data.PlantIdentifier = plantidentifier.Value.ToString();
                        data.LocationIdentifier = locationidentifier.Value.ToString();
                    }

                    // Each kept entry starts polling on the CDC communication channel, with the
                    // main thread control passed along.
                    data.UpdatePolling(this.m_MainThreadControl, this.m_CdcDevice.CommunicationChannel);
                    progressToken.Progress((double)24 / datas.Count);
                }
                // Entries are sorted with CdcOverviewDevice.CompareTo before they replace the
                // cached set.
                datas.Sort((a, b) => a.CompareTo(b));
                this.m_Data.SetNewEndDevices(datas);
            }
            finally
            {
                --this.m_IsUpdating;
            }

            // Raised only after the counter is back to zero, so handlers see the finished list and
            // GetCheckedInChannels yields channels again.
            this.Trigger(this.DataChanged);
            progressToken.Progress(1);
        }
        
        /// <summary>
        /// Reads the value.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        private ushort[] ReadValue(IAddress address)
        {
            IRequest request;
            // Process runs a ReadHoldingRegisters request for the address. A false result is
            // logged with the Modbus address and returned as null, which callers treat as a failed
            // read.
            if (!this.m_CdcDevice.CommunicationChannel.Process(out request, "ReadHoldingRegisters", new object[] { address }))
            {
                Slogger.ErrorFormat("Could not read: {0} ", address.ModbusAddress);
                return null;
            }

            // On success the request is cast to ReadHoldingRegistersRequest and its register words
            // are returned as they are.
            return ((ReadHoldingRegistersRequest)request).Data;
        }


        /// <summary>
        /// Gets the end device status channels.
        /// </summary>
        /// <param name="channels">The channels.</param>
        /// <returns>The pairing status channels.</returns>
        internal List<IChannel> GetEndDeviceStatusChannels(IEnumerable<IParameterSetItem> channels)
        {
            // The parameter tree is flattened first, so status channels are found at any depth,
            // and items that are not channels are dropped.
            IChannel[] allChannels = channels.GetAllItems().OfType<IChannel>().ToArray();

            var endstatus = new List<IChannel>();

            foreach (IChannel channel in allChannels)
            {
                // The match is a plain substring test, so every unit-numbered pairing status
                // channel is kept in tree order; an empty tree gives an empty list.
                if (channel.Name.Contains("IDENT_PAIRING_STATUS_UNIT_ID"))
                {
                    endstatus.Add(channel);
                }
            }

            return endstatus;
        }

        /// <summary>
        /// Takes the first run of digits in the name; for example, IDENT_PAIRING_STATUS_UNIT_ID3
        /// gives 3. A name without digits makes int.Parse throw FormatException, and a run too long
        /// for int throws OverflowException.
        /// </summary>
        internal static int GetAddressFromStatusName(string name)
        {
            return int.Parse(Regex.Match(name, @"\d+").Value);
        }
    }
}
