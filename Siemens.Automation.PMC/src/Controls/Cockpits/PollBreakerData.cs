/*
 * Watches a BDS device's breaker-map change counter. When the counter changes while the runtime is
 * running, it rebuilds the list of breakers behind the device, after a registered delay and inside
 * a progress operation. The rebuild reads six breaker-list compounds as Modbus holding registers
 * and keeps slots with a real unit address. For each queryable breaker it then reads
 * identification and plant data through a template MCCB device, updates the breaker's polling, and
 * matches it to project items linked to the BDS device by order and serial number. The result
 * replaces the contents of Data and raises DataChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.SIRIUSBreakerDisplay;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using IAddress=Siemens.Automation.PMC.Protocols.IAddress;
using IProjectItemHandle=Siemens.Automation.PMC.Business.IProjectItemHandle;
using Resource=Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public class PollBreakerData : IDisposable
    {
        private static readonly ILog s_Logger=LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Control m_MainThreadControl;
        private readonly BDSDevice m_BdsDevice;
        private readonly MCCBDevice m_MccbDeviceTmp;
        private readonly IRuntimeInfo m_BreakerMapChangesChannel;
        private uint m_BreakerMapChangeCount;
        /// <summary>
        /// Counts rebuilds in progress, and GetCheckedInChannels reports nothing while it is above
        /// zero.
        /// </summary>
        private int m_IsUpdating=0;
        private IDelayDo m_DelayUpdateBreakerMap;
        private readonly BdsOverviewBreakers m_Data=new BdsOverviewBreakers();

        public event EventHandler<EventArgs> DataChanged;

        public BdsOverviewBreakers Data { get { return m_Data; } }

        public PollBreakerData(Control mainThreadControl, BDSDevice bdsDevice)
        {
            m_MainThreadControl=mainThreadControl;
            m_BdsDevice=bdsDevice;
            Clear();
            if(bdsDevice!=null)
            {
                m_BreakerMapChangesChannel=m_BdsDevice.ParameterSetChannels.Get<IRuntimeInfo>("BDS_CNT_CHANGES_BREAKER_MAP");
                // The counter channel is subscribed only when a device is given. It is the only
                // route into UpdateBreakerMap, so m_BdsDevice is non-null there.
                m_BreakerMapChangesChannel.CheckIn(OnBreakerMapChanged,false);
            }
            // A template device holding only the properties and channel needed to decode
            // identification data read from each breaker.
            m_MccbDeviceTmp=new DeviceCreator<MCCBDevice>()
                .AddProperty("IDENT_BREAKER_IM0_DATA_ORIG").AddProperty("IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber").AddProperty("IDENT_BREAKER_IM0_DATA_ORIG_SerialNumber")
                .AddProperty("IDENT_BREAKER_IM1_DATA").AddProperty("IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_FUNKTION").AddProperty("IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_LOCATION")
                .AddChannel("PIDO_AVAILABLE_Link")
                .Create();
            m_MccbDeviceTmp.Tags.Add("ETURadio", "CAN", "COM060");
        }

        public void Dispose()
        {
            // Subscribers are dropped first, so an update that finishes afterwards notifies no
            // one.
            DataChanged=null;
            m_BreakerMapChangesChannel?.CheckOut(OnBreakerMapChanged);
            if(m_DelayUpdateBreakerMap!=null)
            {
                m_DelayUpdateBreakerMap.Dispose();
                m_DelayUpdateBreakerMap=null;
            }
        }

        public void Clear()
        {
            // uint.MaxValue is almost never a real counter value, so the next notification counts
            // as a change and starts a rebuild.
            m_BreakerMapChangeCount=uint.MaxValue;
        }

        public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            // While a rebuild replaces the breakers, the yield is empty rather than a partial set.
            if(m_IsUpdating>0)
                yield break;
            if(m_BreakerMapChangesChannel!=null)
                yield return m_BreakerMapChangesChannel;
            foreach(var breaker in m_Data)
            foreach(var runtimeInfo in breaker.GetCheckedInChannels())
                yield return runtimeInfo;
        }

        private void OnBreakerMapChanged(object sender, ChannelValueEventArgs e)
        {
            (m_MainThreadControl as BdsOverviewDisplayControl)?.CheckCommunicationError();
            // Differences up to 0.1 count as no change. While the runtime is stopped, the stored
            // count stays the same, so the same value arriving later still triggers a rebuild.
            if(Math.Abs(e.Value-m_BreakerMapChangeCount)<=0.1||!Siemens.Automation.PMC.Runtime.Runtime.Running)
                return;
            m_BreakerMapChangeCount=(uint)e.Value;
            m_DelayUpdateBreakerMap=NotificationHandler.Instance.RegisterDelay("PollBreakerData.OnBreakerMapChanged",2000,"OnBreakerMapChanged",delegate()
            {
                var progressToken=FeedbackHandler.CreateProgress(Resource.UpdatingBreakers,false);
                // The 50 progress steps are 24 for the six lists of four slots, 1 after the link
                // table, 24 shared among the breakers and 1 at the end. A list that fails to read
                // reports none of its 4 steps.
                progressToken.Start(50,0,delegate() { UpdateBreakerMap(progressToken); });
            });
            m_DelayUpdateBreakerMap.Do();
        }

        private void UpdateBreakerMap(IFeedbackProgressToken progressToken)
        {
            // The counter is decremented in the finally block, so an exception cannot leave it
            // stuck above zero.
            ++m_IsUpdating;
            try
            {
                var bdsOverviewBreakers=new List<BdsOverviewBreaker>();
                // Each tuple names a compound holding four breaker slots and whether those
                // breakers are active.
                var tuples=new []
                {
                    Tuple.Create("BDS_ACTIVE_BREAKER_0_3",true),Tuple.Create("BDS_ACTIVE_BREAKER_4_7",true),
                    Tuple.Create("BDS_INACTIVE_BREAKER_0_3",false),Tuple.Create("BDS_INACTIVE_BREAKER_4_7",false),Tuple.Create("BDS_INACTIVE_BREAKER_8_11",false),Tuple.Create("BDS_INACTIVE_BREAKER_12_15",false),
                };
                foreach(var tuple in tuples)
                {
                    var compound=m_BdsDevice.ParameterSetProperties.Get<ICompound>(tuple.Item1);
                    var data=ReadValue(compound);
                    if(data!=null)
                    {
                        // Storing the raw registers in the compound lets the per-slot properties
                        // below read their values from this response.
                        compound.TransportValue=data;
                        for(var i=0;i<4;++i)
                        {
                            var path=String.Format("{0}/ARR_4_BREAKERLIST_BREAKER_{1}",tuple.Item1,i);
                            var parameterSetProperties=m_BdsDevice.ParameterSetProperties;
                            var modbusAddress=parameterSetProperties.Get<IProperty>(path+"_BREAKERLIST_UNIT_ADDRESS").Value.ToUShort();
                            // A unit address of 0xff marks an empty slot, which is skipped.
                            if(modbusAddress!=0xff)
                                bdsOverviewBreakers.Add(m_Data.UpdateMapData(
                                    parameterSetProperties.Get<IProperty>(path+"_BREAKERLIST_MLFB").Value.ToString(),
                                    parameterSetProperties.Get<IProperty>(path+"_BREAKERLIST_SERIAL_NUMBER").Value.ToString(),
                                    modbusAddress,tuple.Item2,
                                    parameterSetProperties.Get<IProperty>(path+"_BREAKERLIST_STATE_BDS_BREAKER_STATE_CB_CONF_STATE").Value.ToBool()));
                            progressToken.Progress(1);
                        }
                    }
                }
                // Drops duplicates and entries whose order number is empty.
                bdsOverviewBreakers=bdsOverviewBreakers.Distinct().Where(x=>x.OrderNumberComCan.IsNotNullOrEmpty()).ToList();

                var deviceLinkTable=new Dictionary<string,IProjectItemHandle>();
                foreach(var linkedDevice in m_BdsDevice.Handle.Links.GetLinks(RelationId.MappingCOM800))
                {
                    var item=m_BdsDevice.Handle.Index.Items.Get(linkedDevice.TargetId);
                    if(!item.IsNull)
                    {
                        var property=item.GetBody();
                        // Keys are "order_serial" taken from each linked item's COM IM0 data. A
                        // later item with the same key replaces an earlier one.
                        var s=$"{property.ParameterSetProperties.Get<IProperty>("COM_ACC_IM0_DATA_OrderNumber").Value}_{property.ParameterSetProperties.Get<IProperty>("COM_ACC_IM0_DATA_SerialNumber").Value}";
                        deviceLinkTable[s]=item;
                    }
                }
                progressToken.Progress(1);
                // The template's compounds are resolved once and reused. Each read overwrites the
                // same compound, so values are copied into the breaker before the next read.
                var breakerOrigData=m_MccbDeviceTmp.ParameterSetProperties.Get<ICompound>("IDENT_BREAKER_IM0_DATA_ORIG");
                var orderNumberOrigObject=m_MccbDeviceTmp.ParameterSetProperties.Get<ICompoundElement>("IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber");
                var serialNumberOrigObject=m_MccbDeviceTmp.ParameterSetProperties.Get<ICompoundElement>("IDENT_BREAKER_IM0_DATA_ORIG_SerialNumber");
                var breakerPlantData=m_MccbDeviceTmp.ParameterSetProperties.Get<ICompound>("IDENT_BREAKER_IM1_DATA");
                var plantObject=m_MccbDeviceTmp.ParameterSetProperties.Get<ICompoundElement>("IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_FUNKTION");
                var locationObject=m_MccbDeviceTmp.ParameterSetProperties.Get<ICompoundElement>("IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_LOCATION");
                foreach(var bdsOverviewBreaker in bdsOverviewBreakers)
                {
                    // Non-queryable breakers stay connected. For queryable ones, only the IM0 read
                    // decides, and a failed plant read changes nothing.
                    bdsOverviewBreaker.IsConnected=true;
                    if(bdsOverviewBreaker.IsQueryable)
                    {
                        var data=ReadValue(new Address(breakerOrigData)
                        {
                            ModbusAddress=bdsOverviewBreaker.ModbusAddress
                        });
                        if(data!=null)
                        {
                            breakerOrigData.TransportValue=data;
                            bdsOverviewBreaker.OrderNumberEtu=orderNumberOrigObject.Value.ToString();
                            bdsOverviewBreaker.SerialNumberEtu=serialNumberOrigObject.Value.ToString();
                        }
                        bdsOverviewBreaker.IsConnected=data!=null;
                        data=ReadValue(new Address(breakerPlantData)
                        {
                            ModbusAddress=bdsOverviewBreaker.ModbusAddress
                        });
                        if(data!=null)
                        {
                            breakerPlantData.TransportValue=data;
                            bdsOverviewBreaker.PlantIdentifier=plantObject.Value.ToString();
                            bdsOverviewBreaker.LocationIdentifier=locationObject.Value.ToString();
                        }
                    }
                    bdsOverviewBreaker.UpdatePolling(m_MainThreadControl,m_BdsDevice.CommunicationChannel);
                    var s=$"{bdsOverviewBreaker.OrderNumberComCan}_{bdsOverviewBreaker.SerialNumberComCan}";
                    IProjectItemHandle deviceLink;
                    // A breaker without a matching link keeps its DeviceId. A disconnected breaker
                    // with a link has its mapping to this BDS device removed and its DeviceId
                    // cleared.
                    if(deviceLinkTable.TryGetValue(s,out deviceLink))
                    {
                        if(bdsOverviewBreaker.IsConnected)
                            bdsOverviewBreaker.DeviceId=deviceLink.ObjectId.ToGuid();
                        else
                        {
                            deviceLink.Links.Remove(m_BdsDevice.Handle.ObjectId,RelationId.MappingCOM800);
                            bdsOverviewBreaker.DeviceId=Guid.Empty;
                        }
                    }
                    // Spreads 24 steps over the breakers, for example 8 each for 3 breakers. With
                    // no breakers the loop does not run.
                    progressToken.Progress(24d/bdsOverviewBreakers.Count);
                }
                bdsOverviewBreakers.Sort((a,b)=>a.CompareTo(b));
                m_Data.SetNewBreakers(bdsOverviewBreakers);
            }
            finally
            {
                --m_IsUpdating;
            }
            // This runs after the finally block, so DataChanged is raised only when the rebuild
            // succeeds. Handlers already see the channels, because the counter is back down.
            this.Trigger(DataChanged);
            progressToken.Progress(1);
        }

        /// <summary>
        /// Returns the register data, or logs and returns null when the request fails. Callers
        /// treat null as "not read".
        /// </summary>
        private UInt16[] ReadValue(IAddress address)
        {
            IRequest request;
            if(!m_BdsDevice.CommunicationChannel.Process(out request,"ReadHoldingRegisters",address))
            {
                s_Logger.ErrorFormat("Could not read: {0} ",address.ModbusAddress);
                return null;
            }
            return ((ReadHoldingRegistersRequest)request).Data;
        }
    }
}
