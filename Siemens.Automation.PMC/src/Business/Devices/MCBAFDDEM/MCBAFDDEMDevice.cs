/*
 * Registers the MCBAFDDEM device type and supplies its parameter data. The static constructor
 * starts loading the parameter set and dependencies for the current language on a background task
 * and adds a factory that builds new devices from that set. ParameterSet and ParameterDependencies
 * block on the task's result, while IsParameterSetLoaded checks it without waiting.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM
{
    public class MCBAFDDEMDevice : Device
    {
        public static string DeviceName { get; }

        /// <summary>
        /// Shared by all instances and started once, when the type is first initialized.
        /// </summary>
        private static readonly Task<System.Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        static MCBAFDDEMDevice()
        {
            DeviceName = "MCBAFDDEM";

            // The language is read on the calling thread before the task starts, so the task loads
            // data for the language active at type initialization.
            var currentLanguage = Languages.GetCurrentLanguage();

            m_ParameterTask = Task<System.Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(()
                => ProjectItem.InitializeParameterData(currentLanguage, "MCBAFDDEM"));

            Device.DeviceFactory.Add(TypeId.MCBAFDDEM, () =>
            {
                var dev = new MCBAFDDEMDevice();

                // ParameterSet waits for the background load, so an early factory call can block
                // until the load finishes.
                dev.InitializeNewDevice(ParameterSet);

                return dev;
            });
        }

        /// <summary>
        /// Empty body: calling it only forces the static constructor to run, which starts the load
        /// and registers the factory.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        [UsedImplicitly]
        public static MCBAFDDEMDevice NewItem()
        {
            return Device.DeviceFactory.GetNewItem<MCBAFDDEMDevice>();
        }

        /// <summary>
        /// If DependencyLookup yields a DeviceAction it is used; anything else, including null,
        /// falls back to a plain MCBAFDDEMDeviceAction labeled Standard.
        /// </summary>
        public override DeviceAction GetStandardDeviceAction()
        {
            return DependencyLookup.Get("StandardDeviceActionMCBAFDDEM", new object[] { this }) as DeviceAction
                ?? new MCBAFDDEMDeviceAction(this, "Standard");
        }

        /// <summary>
        /// Returns null without a gateway parent; otherwise builds a Modbus TCP interface from the
        /// gateway's TCP settings. When that gateway has its own parent, the chain is walked at
        /// most one level further. Example: device → G1 → G2 → G3 uses G2's PC interface and passes
        /// G3; device → G1 → G2 uses G1's PC interface and passes G2.
        /// </summary>
        public override EthernetInterface GetEthernetInterface()
        {
            IProjectItemHandle gateway = Handle.GetGatewayParent();
            if (gateway != null)
            {

                EthernetInterface ethernetInterface = new EthernetInterface
                {
                    DeviceName = gateway.Name,
                    HostAddress = gateway.Communication.Tcp.HostAddress,
                    Port = gateway.Communication.Tcp.Port,
                    Gateway = gateway.Communication.Tcp.Gateway.ToString(),
                    SubnetMask = gateway.Communication.Tcp.SubnetMask.ToString(),
                    Protocol = EthernetProtocol.ModbusTcp
                };
               
                if (gateway.GetGatewayParent().IsNotNull())
                {
                    string ethInterface = gateway.Communication.PCInterface;

                    IProjectItemHandle curGW = gateway.GetGatewayParent();
                    if (curGW != null && curGW.GetGatewayParent() != null)
                    {
                        ethInterface = curGW.Communication.PCInterface;
                        curGW = curGW.GetGatewayParent();
                    }
                    ethernetInterface.ExternalIdentifier = gateway.Communication.ExternalIdentifier;
                    return GetEthernetGatewayInterface(ethernetInterface, ethInterface, curGW);
                }
                else
                {
                    return ethernetInterface;
                }
            }

            return null;
        }

        /// <summary>
        /// Reports whether the background load has ended without waiting for it.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        /// <summary>
        /// Reading Result blocks until the load ends and rethrows a load failure as
        /// AggregateException.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;

        public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;
    }
}
