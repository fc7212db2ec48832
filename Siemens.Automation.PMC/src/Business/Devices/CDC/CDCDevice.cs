using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.CDC.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.CDC
{
    /// <summary>
    /// CDC device model. The parameter set and its dependencies are shared by all instances and
    /// load once, in the background.
    /// </summary>
    public class CDCDevice : Device
    {
        /// <summary>
        /// Obtain parameter set (all devices have defined parameters)
        /// </summary>
        /// <returns>Get the parameter set</returns>
        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }
        /// <summary>
        /// Started once in the static constructor; every CDC device reads from this one result.
        /// </summary>
        private static readonly Task<System.Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        /// <summary>
        /// Reading .Result blocks until loading ends. If loading failed, it rethrows the failure
        /// wrapped in an AggregateException.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } }
   
        public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }
   
        /// <summary>
        /// Polls without blocking, so callers can check readiness. This is also true when the load
        /// task has faulted.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

        /// <summary>
        /// Initialize a new device parameter set with default parameters. Thus create DeviceFactory which contains all actions
        /// </summary>
        static CDCDevice()
        {
            // The language is read on the calling thread before the task starts, so the background
            // load uses the language current at type initialization.
            var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() => InitializeParameterData(currentLanguage, "CDC"));
            // Registers the factory for TypeId.CDC. Each new device is initialized with the shared
            // set, which blocks until loading has finished.
            DeviceFactory.Add(TypeId.CDC, () =>
            {
                CDCDevice cdc = new CDCDevice();
                cdc.InitializeNewDevice(ParameterSet);
                return cdc;
            });
        }

        /// <summary>
        /// This initializes a new CDCDevice with default Parameter-Set.
        /// </summary>
        /// <returns>the new CDCDevice</returns>
        [UsedImplicitly]
        public static CDCDevice NewItem()
        {
            // Creates the device through the factory registered in the static constructor.
            return DeviceFactory.GetNewItem<CDCDevice>();
        }

        /// <summary>
        /// The empty body only forces the static constructor to run, which starts the load and
        /// registers the factory early.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize() { }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A registered "StandardDeviceActionCDC" dependency wins. If it is missing or not a
            // DeviceAction, a new "Standard" CDC action is built.
            return
                (DependencyLookup.Get("StandardDeviceActionCDC", this) as DeviceAction) ?? new CDCDeviceAction(this, "Standard");
        }

        /// <summary>
        /// Gets the EthernetInterface which only has setters and Getters. All Logic is still inside this.
        /// </summary>
        /// <returns></returns>
        public override EthernetInterface GetEthernetInterface()
        {
            // the EthernetInterface has to be linked to the Parameterset because the labels are bound to it.
            return new EthernetInterfaceWithDhcp
            {
                DeviceName = ParameterSetProperties.Get("Name").ToString(),
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port,
                Gateway = Handle.Communication.Tcp.Gateway.ToString(),
                SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
                Protocol = Handle.Communication.Tcp.Protocol,
                Dhcp = Handle.Communication.Tcp.Dhcp
            };
        }

        /// <summary>
        /// Returns the shared static dependencies, which blocks until the background load has
        /// completed.
        /// </summary>
        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }
    }
}
