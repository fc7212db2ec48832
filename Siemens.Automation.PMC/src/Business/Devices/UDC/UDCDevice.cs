/*
 * Registers the UDC device type with the device factory and loads its shared parameter data once
 * per process in the background. The static constructor reads the current language, starts a task
 * that builds the parameter set and its dependencies, and adds a factory delegate that initializes
 * each new device from that set. Every static accessor except IsParameterSetLoaded reads the
 * task's Result, so the first such access blocks until loading ends and rethrows any loading
 * failure. Calling Initialize or NewItem makes the static constructor run before the factory is
 * asked for a UDC instance.
 */
using System;
using System.Threading.Tasks;

using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UDCDevice : Device
    {

        /// <summary>
        /// Shared by all instances: Item1 is the parameter set and Item2 the parameter
        /// dependencies.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
        public static readonly string DeviceName = "POWERCENTER3000";

        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;

        public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

        /// <summary>
        /// Lets callers check progress without blocking; per Task semantics this is also true when
        /// loading faulted.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        static UDCDevice()
        {
            // Read once, before the task starts, so the background load uses the language current
            // at type initialization.
            var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() => ProjectItem.InitializeParameterData(currentLanguage, "UDC"));

            // The delegate reads ParameterSet, so creating a device waits for the background load
            // if it is still running.
            DeviceFactory.Add(TypeId.UDC, delegate
            {
                var device = new UDCDevice();
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        [UsedImplicitly]
        public static void Initialize()
        {
            // Just to hook up the type before CreateInstance was called. (Alternatively have to use Activator.CreateInstance, but that doesn't work in M2M extension module)
        }

        [UsedImplicitly]
        public static UDCDevice NewItem()
        {
            return DeviceFactory.GetNewItem<UDCDevice>();
        }

        public override DeviceAction GetStandardDeviceAction()
        {
            // A lookup registered under this key for this device takes precedence; a null result
            // or one that is not a DeviceAction falls back to a new standard UDC action.
            return DependencyLookup.Get("StandardDeviceActionUDC", this) as DeviceAction ?? new UDCDeviceAction(this, "Standard");
        }

        public override EthernetInterface GetEthernetInterface()
        {
            // A new snapshot on each call: the name comes from the Name property and every
            // endpoint from the handle's TCP settings.
            return new EthernetInterface
            {
                DeviceName = ParameterSetProperties.Get("Name").ToString(),
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port,
                GatewayPort = Handle.Communication.Tcp.GatewayPort,
                HttpPort = Handle.Communication.Tcp.HttpPort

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
    }
}
