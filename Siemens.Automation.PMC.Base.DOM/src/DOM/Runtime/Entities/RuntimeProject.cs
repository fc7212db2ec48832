using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// <see cref="IRuntimeProject"/> is the object that is running by the runtime layer.
    /// It's a small sample of <see cref="ProjectBase"/>, necessary to do all operations that is required runtime.
    /// </summary>
    public class RuntimeProject : IMeasuringPointRTDataSupplier, IProjectElement, IMessageConfigHolder
    {
        #region fields

        //logger used for logging with log4net
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created once in the constructor and exposed read-only through SystemMessageProvider.
        /// </summary>
        private IMessageProviderRuntimeSendable systemMessageProvider;

        /// <summary>
        /// The ID of this runtime project per se.
        /// </summary>
        private readonly int id = 1;

        /// <summary>
        /// A <see cref="Dictionary{TKey,TValue}"/> of <see cref="DeviceRuntimeProxy"/>s. Key is the ID of the device that is represented.
        /// </summary>
        private Dictionary<int, DeviceRuntimeProxy> deviceRuntimeProxies = new Dictionary<int, DeviceRuntimeProxy>();

        /// <summary>
        /// A list of all proxies that have a formula.
        /// </summary>
        private Dictionary<int, MeasuringPointProxy> measuringPointProxies = new Dictionary<int, MeasuringPointProxy>();

        /// <summary>
        /// A <see cref="Dictionary{TKey,TValue}"/> of <see cref="IMeasuringPointRuntime"/>s. Key is the ID of the measuring point that is represented.
        /// For acces by ID only
        /// </summary>
        private Dictionary<int, IMeasuringPointRuntime> measuringPointList = new Dictionary<int, IMeasuringPointRuntime>();

        /// <summary>
        /// List of the all <see cref="IMeasuringPointRuntime"/> as accessed intially at creation time
        /// </summary>
        private List<IMeasuringPointRuntime> mplist = new List<IMeasuringPointRuntime>();


        /// <summary>
        /// A <see cref="Dictionary{TKey,TValue}"/> of <see cref="FMPRuntime"/>s. Key is the ID of the measuring point that is represented.
        /// For acces by ID only
        /// </summary>
        private Dictionary<int, FMPRuntime> fmpMeasuringPointList = new Dictionary<int, FMPRuntime>();

        /// <summary>
        /// List of the all <see cref="FMPRuntime"/> as accessed intially at creation time
        /// </summary>
        private List<FMPRuntime> fmplist = new List<FMPRuntime>();

        /// <summary>
        /// The messages.
        /// </summary>
        private IDictionary<int, IMessageConfig> msgs = new Dictionary<int, IMessageConfig>();

        /// <summary>
        /// The sync msg.
        /// </summary>
        private object syncMsg = new object();
        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RuntimeProject"/> class.
        /// </summary>
        public RuntimeProject()
        {
            // The provider is loaded or created with this project as its owner, so it exists
            // before any measuring point is added.
            systemMessageProvider = MessageProviderRuntimeFactory.Instance.LoadOrCreate(this);
        }

        #endregion

        #region methods

        /// <summary>
        /// gets the runtime interface of the IMeasuringPointRuntime
        /// </summary>
        /// <param name="idMeasuringPoint">The idMeasuringPoint.</param>
        /// <returns>
        /// </returns>
        public IMeasuringPointRuntime GetMeasuringPointRuntime(int idMeasuringPoint)
        {
            IMeasuringPointRuntime item = null;
            // A missing id yields null rather than an exception.
            measuringPointList.TryGetValue(idMeasuringPoint, out item);
            return item;
        }

        /// <summary>
        /// Gets the MP runtime data.
        /// </summary>
        /// <param name="idMeasuringPoint">The id measuring point.</param>
        /// <returns></returns>
        public IMeasuringPointRTData GetMPRuntimeData(int idMeasuringPoint)
        {
            lock (this)
            {
                // Lookup order matters: a proxy wins over a formula point, which wins over the plain
                // runtime entry for the same id.
                if (measuringPointProxies.ContainsKey(idMeasuringPoint))
                {
                    return measuringPointProxies[idMeasuringPoint];
                }

                if (fmpMeasuringPointList.ContainsKey(idMeasuringPoint))
                {
                    return fmpMeasuringPointList[idMeasuringPoint];
                }

                if (measuringPointList.ContainsKey(idMeasuringPoint))
                {
                    // Returns null if the stored runtime does not implement IMeasuringPointRTData.
                    return measuringPointList[idMeasuringPoint] as IMeasuringPointRTData;
                }

                return null;
            }
        }

        /// <summary>
        /// gets the runtime interface of the IDeviceRuntime
        /// </summary>
        /// <param name="idDevice">The idDevice.</param>
        /// <returns></returns>
        public IDeviceRuntime GetDeviceRuntime(int idDevice)
        {
            if (!deviceRuntimeProxies.ContainsKey(idDevice))
            {
                return null;
            }

            // Returns the runtime held by the proxy, which may itself be null.
            return deviceRuntimeProxies[idDevice].DeviceRuntime;
        }

        /// <summary>
        /// Takes type safe collection of <see cref="Device"/> and gets it's corresponding proxies.
        /// </summary>
        /// <typeparam name="T">It must be <see cref="Device"/>.</typeparam>
        /// <param name="devices">The devices.</param>
        /// <returns>The Collection of <see cref="DeviceRuntimeProxy"/>, respectively <see cref="IDeviceRuntime"/>.</returns>
        public ICollection<DeviceRuntimeProxy> GetRuntimeProxiesFromDevices<T>(ICollection<T> devices) where T: Device
        {
            ICollection<DeviceRuntimeProxy> rDevices = new List<DeviceRuntimeProxy>();
            foreach (T device in devices)
            {
                Device work = (Device)device;
                // Throws KeyNotFoundException if any device has no proxy; no partial result is
                // returned.
                rDevices.Add(deviceRuntimeProxies[work.ID]);
            }

            return rDevices;
        }

        /// <summary>
        /// get message sender by provider ID
        /// returns null if MP does not exist in <see cref="MeasuringPointListRO"/>
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public IMessageSender GetMessageSenderByProviderID(int id)
        {
            // Only manual measuring points are senders; any other type or an unknown id gives
            // null.
            MMPointRuntime mmpoint = GetMeasuringPointRuntime(id) as MMPointRuntime;
            if (mmpoint != null)
            {
                return mmpoint as IMessageSender;
            }

            return null;
        }

        /// <summary>
        /// Takes type safe collection of <see cref="VirtualMeasuringPoint"/> and gets it's corresponding proxies. Use this method to get RTMeasuringPointProxies.
        /// </summary>
        /// <typeparam name="T">It must be <see cref="VirtualMeasuringPoint"/>.</typeparam>
        /// <param name="vmps">The vmps.</param>
        /// <returns>The type safe ICollection of IMeasuringPointRuntime, are the RTMeasuringPointProxies
        /// </returns>
        public ICollection<IMeasuringPointRuntime> GetRuntimeProxiesFromVMPs<T>(ICollection<T> vmps) where T : VirtualMeasuringPoint
        {
            ICollection<IMeasuringPointRuntime> rDevices = new List<IMeasuringPointRuntime>();
            foreach (T device in vmps)
            {
                VirtualMeasuringPoint work = (VirtualMeasuringPoint)device;
                // Unlike GetMeasuringPointRuntime, an unknown id throws here instead of yielding
                // null.
                rDevices.Add(measuringPointList[work.ID]);
            }

            return rDevices;
        }

        /// <summary>
        /// Takes type safe collection of <see cref="ManualMeasuringPoint"/> and gets it's corresponding proxies. Use this method to get RTMeasuringPointProxies.
        /// </summary>
        /// <typeparam name="T">It must be <see cref="ManualMeasuringPoint"/>.</typeparam>
        /// <param name="mmps">The mmps.</param>
        /// <returns>The type safe ICollection of IMeasuringPointRuntime, are the RTMeasuringPointProxies
        /// </returns>
        public ICollection<IMeasuringPointRuntime> GetRuntimeProxiesFromMMPs<T>(ICollection<T> mmps) where T : ManualMeasuringPoint
        {
            ICollection<IMeasuringPointRuntime> rDevices = new List<IMeasuringPointRuntime>();
            foreach (T device in mmps)
            {
                ManualMeasuringPoint work = (ManualMeasuringPoint)device;
                // An unknown id throws KeyNotFoundException here.
                rDevices.Add(measuringPointList[work.ID]);
            }

            return rDevices;
        }

        /// <summary>
        /// gets the runtime interface of the <see cref="ISwitchRuntime"/>
        /// </summary>
        /// <param name="idSwitch"></param>
        /// <returns>null if the id is not a <see cref="ISwitchRuntime"/>.</returns>
        public ISwitchRuntime GetSwitchRuntime(int idSwitch)
        {
            if (!deviceRuntimeProxies.ContainsKey(idSwitch))
            {
                return null;
            }

            // Null both for an unknown id and for a device whose runtime is not a switch.
            return deviceRuntimeProxies[idSwitch].DeviceRuntime as ISwitchRuntime;
        }

        /// <summary>
        /// Gets the SystemMessageProvider
        /// </summary>
        public IMessageProviderRuntimeSendable SystemMessageProvider
        {
            get
            {
                return this.systemMessageProvider;
            }
        }

        /// <summary>
        /// Gets the ID of this runtime project. It's always 1, because it's assumed that only one project is running per PMC server.
        /// </summary>
        public int ID
        {
            get
            {
                // The id field is fixed at 1 and never changed.
                return id;
            }
        }

        /// <summary>
        /// Gets the <see cref="DeviceRuntimeProxy"/>s.
        /// </summary>
        public Dictionary<int, DeviceRuntimeProxy> DeviceRuntimeProxies
        {
            get
            {
                // The live dictionary is returned and is not guarded by the locks used for
                // measuring points.
                return this.deviceRuntimeProxies;
            }
        }

        /// <summary>
        /// Adds a new <see cref="IMeasuringPointRuntime"/>.
        /// </summary>
        /// <param name="mp">The <see cref="IMeasuringPointRuntime"/>.</param>
        /// <param name="inArchive">The measurement values archive. Presupposed to archive the values.</param>
        public void AddMP(IMeasuringPointRuntime mp, IMeasurementsArchive inArchive)
        {
            // All measuring point collections are guarded by locking this instance; the same lock
            // must be used by every method that changes them.
            lock (this)
            {
                // A duplicate id throws here, before mplist is changed, so both collections stay
                // consistent.
                measuringPointList.Add(mp.ID, mp);
                mplist.Add(mp);
                // Virtual, formula and manual points are stored in the lists only; a proxy over
                // the archive is created just for the remaining types.
                if (mp is VMPRuntime)
                {
                    return;
                }

                if (mp is FMPRuntime)
                {
                    return;
                }

                if (mp is MMPointRuntime)
                {
                    return;
                }
                // The archive is only used for points that get a proxy.
                measuringPointProxies.Add(mp.ID, new MeasuringPointProxy(inArchive, mp));
            }
        }

        /// <summary>
        /// Removes a <see cref="IMeasuringPointRuntime"/>.
        /// If the MP has a formula its RuntimeProxy must be removed too.
        /// </summary>
        /// <param name="id">The id.</param>
        public void RemoveMP(int id)
        {
            lock (this)
            {
                // The indexer throws for an unknown id, so nothing is removed in that case.
                this.mplist.Remove(measuringPointList[id]);
                measuringPointList.Remove(id);
                if (measuringPointProxies.ContainsKey(id))
                {
                    MeasuringPointProxy proxy = measuringPointProxies[id];
                    // The proxy is taken out of the dictionary before it is disposed, so no lookup
                    // can return a disposed proxy.
                    measuringPointProxies.Remove(id);
                    proxy.Dispose();
                }
            }
        }

        /// <summary>
        /// Removes all <see cref="MeasuringPointProxy"/>s.
        /// </summary>
        public void ClearMPs()
        {
            lock (this)
            {
                // dispose of all proxies
                foreach (MeasuringPointProxy proxy in measuringPointProxies.Values)
                {
                    // Every proxy is disposed before the collections are cleared; the formula
                    // point collections are left untouched.
                    proxy.Dispose();
                }

                // clear proxy collection
                this.measuringPointProxies.Clear();
                this.mplist.Clear();
                this.measuringPointList.Clear();
            }
        }

        /// <summary>
        /// Gets the readonlycollection of measuring points
        /// </summary>
        public ReadOnlyCollection<IMeasuringPointRuntime> MeasuringPointListRO
        {
            get
            {
                // The wrapper reflects later changes to mplist and is not a snapshot, so iterating
                // it while points are added or removed can fail.
                return mplist.AsReadOnly();
            }
        }

        /// <summary>
        /// AddFMP Formula Measuring Point separate access to FMPs
        /// </summary>
        /// <param name="fmpRuntime">The fmp runtime.</param>
        public void AddFMP(FMPRuntime fmpRuntime)
        {
            lock (this)
            {
                // A duplicate id throws before fmplist is changed.
                fmpMeasuringPointList.Add(fmpRuntime.ID, fmpRuntime);
                fmplist.Add(fmpRuntime);
            }
        }

        /// <summary>
        /// Remove mp by ID
        /// </summary>
        /// <param name="id">The id.</param>
        public void RemoveFMP(int id)
        {
            lock (this)
            {
                // An unknown id throws from the indexer before anything is removed.
                this.fmplist.Remove(fmpMeasuringPointList[id]);
                fmpMeasuringPointList.Remove(id);
            }
        }

        /// <summary>
        /// Removes all <see cref="FMPRuntime"/>s.
        /// </summary>
        public void ClearFMPs()
        {
            lock (this)
            {
                this.fmplist.Clear();
                fmpMeasuringPointList.Clear();
            }
        }

        /// <summary>
        /// Gets the readonlycollection of measuring points
        /// </summary>
        public ReadOnlyCollection<FMPRuntime> FormulaMeasuringPointListRO
        {
            get
            {
                // A live read-only view of fmplist, not a copy.
                return fmplist.AsReadOnly();
            }
        }
        #endregion

        #region miscellaneous methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("Project ID: " + id);
            builder.Append(Environment.NewLine);
            builder.Append("Number of device RT proxies: " + deviceRuntimeProxies.Count);
            builder.Append(Environment.NewLine);
            builder.Append("Number of measuring points: " + measuringPointList.Count);
            builder.Append(Environment.NewLine);
            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return "Runtime project";
            }
        }

        /// <summary>
        /// Gets the all messages config ids.
        /// </summary>
        /// <returns></returns>
        public IList<int> GetAllMessagesConfigIDs()
        {
            IList<int> res;
            lock (syncMsg)
            {
                // The keys are copied under the lock, so the returned list does not change when
                // messages are replaced later.
                res = CollectionHelpers.Collection2List(msgs.Keys);
            }

            return res;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="idMessage">The id message.</param>
        /// <returns></returns>
        public IMessageConfig GetMessage(int idMessage)
        {
            IMessageConfig res;
            lock (syncMsg)
            {
                // Returns null for an unknown id.
                if (msgs.TryGetValue(idMessage, out res))
                {
                    return res;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the messages.
        /// </summary>
        /// <param name="dict">The dict.</param>
        public void SetMessages(IDictionary<int, IMessageConfig> dict)
        {
            lock (syncMsg)
            {
                // The dictionary passed in is stored by reference, not copied, and a null argument
                // makes later lookups throw.
                this.msgs = dict;
            }
        }
    }
}
