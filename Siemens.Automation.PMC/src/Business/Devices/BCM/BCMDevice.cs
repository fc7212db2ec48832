/*
 * Registers the BCM device type with the shared device factory and loads its parameter set on a
 * background task the first time the type is used. The static constructor starts that load and
 * adds the factory entry. The static ParameterSet and ParameterDependencies properties block on
 * the task's Result until loading finishes, so the first access may wait. The instance overrides
 * return these shared static objects, so every BCMDevice sees the same parameter set.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BCM
{
    public class BCMDevice : Device
    {
        #region Parameter Set

        /// <summary>
        /// Background load of the parameter data: Item1 is the parameter set and Item2 the
        /// dependencies. If InitializeParameterData throws, reading Result rethrows the error
        /// wrapped in an AggregateException.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } }

        public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }
        /// <summary>
        /// Checks progress without blocking; IsCompleted is also true when the task faulted.
        /// </summary>
        [UsedImplicitly] public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

        static BCMDevice()
        {
            // The language is read on the initializing thread before the task starts, so the load
            // uses the language that is current at type initialization.
            var language = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(language, "BCM"));
            // The factory delegate reads ParameterSet, so creating a device waits for the
            // background load to finish.
            Device.DeviceFactory.Add(TypeId.PAC1200, () =>
            {
                var device = new BCMDevice();
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        /// <summary>
        /// The empty body only forces the static constructor to run, which starts the load and
        /// registers the factory entry.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        #endregion

        #region Public Methods

        public static BCMDevice NewItem()
        {
            // Goes through the factory entry registered in the static constructor, which calls
            // InitializeNewDevice with the shared parameter set.
            return DeviceFactory.GetNewItem<BCMDevice>();
        }

        #endregion

        #region Device Overrides
        
        public override DeviceAction GetStandardDeviceAction()
        {
            // A dependency registered under "StandardDeviceActionBCMDevice" takes precedence; when
            // the lookup yields null or something that is not a DeviceAction, a BCMDeviceAction
            // labelled "Standard" is used instead.
            return DependencyLookup.Get("StandardDeviceActionBCMDevice", this) as DeviceAction ??
                   new BCMDeviceAction(this, "Standard");
        }
        
        public override EthernetInterface GetEthernetInterface()
        {
            // Built anew on each call from the "Name" parameter and the TCP settings of the device
            // handle.
            return new EthernetInterface
            {
                DeviceName = ParameterSetProperties.Get("Name").ToString(),
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port
            };
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        #endregion
    }
}
