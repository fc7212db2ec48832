/*
 * Loads the AUXCOM parameter set and its dependencies on a background task started from the static
 * constructor, and registers a factory with DeviceFactory that builds new devices initialized from
 * that set. The static properties read the task's Result, so their first access blocks until
 * loading has finished, while IsParameterSetLoaded lets callers check without blocking. Instances
 * resolve their standard action through DependencyLookup and fall back to a default action. They
 * derive their Ethernet interface by walking up the gateway parent chain in the project tree.
 */
namespace Siemens.Automation.PMC.Business.Devices.AUXCOM
{
    #region

    using System;
    using System.Threading.Tasks;

    using Siemens.Automation.PMC.Annotations;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;

    #endregion

    public class AUXCOMDevice : Device
    {
        #region Static Fields

        /// <summary>
        /// Shared by all instances and read by both static properties, so an exception thrown while
        /// loading surfaces, wrapped by the task, on the first property access.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        #endregion

        #region Public Properties

        /// <summary>
        /// Blocks the caller until the background load completes, as does ParameterSet below.
        /// </summary>
        internal static ParameterDependencies ParameterDependencies
        {
            get
            {
                return m_ParameterTask.Result.Item2;
            }
        }

        public static ParameterSet ParameterSet
        {
            get
            {
                return m_ParameterTask.Result.Item1;
            }
        }

        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            get
            {
                return m_ParameterTask.IsCompleted;
            }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The language is captured on the thread that initializes the type, before the task
        /// starts, so the loader uses the language that was current at that moment.
        /// </summary>
        static AUXCOMDevice()
        {
            Language currentLanguage = Languages.GetCurrentLanguage();

            // Initialize ParameterSet and ParameterDependencies early on.
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() =>
                                                                                    ProjectItem.InitializeParameterData(
                                                                                        currentLanguage, "AUXCOM"));

            // This registration is what makes NewItem work, and every device the factory creates
            // is initialized from the shared ParameterSet, which waits for the background load if
            // needed.
            DeviceFactory.Add(TypeId.AUXCOM, () => {
                var device = new AUXCOMDevice();
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        /// <summary>
        /// Must be called as soon as possible by the framework in order to initialize the ParameterSet and Dependencies as background task.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        #endregion

        #region Public Methods and Operators

        [UsedImplicitly]
        public static AUXCOMDevice NewItem()
        {
            return DeviceFactory.GetNewItem<AUXCOMDevice>();
        }

        /// <summary>
        /// A DeviceAction registered under this key for this device takes precedence; if the lookup
        /// returns nothing or an object that is not a DeviceAction, the "as" yields null and a
        /// standard action is created instead.
        /// </summary>
        public override DeviceAction GetStandardDeviceAction()
        {
            return DependencyLookup.Get("StandardDeviceActionAUXCOM", this) as DeviceAction
                ?? new AUXCOMDeviceAction(this, "Standard");
        }

        /// <summary>
        /// Returns null when the device has no gateway parent; otherwise the parent's TCP settings
        /// are used with Modbus TCP, either directly or routed through a further gateway when the
        /// parent has one.
        /// </summary>
        public override EthernetInterface GetEthernetInterface()
        {
            IProjectItemHandle parentHandle = Handle.GetGatewayParent();

            if (parentHandle != null)
            {
                var ethernetInterface = new EthernetInterface
                {
                    // DeviceName is needed only for displayed text in choosing the method to monitor
                    DeviceName = parentHandle.Name,
                    HostAddress = parentHandle.Communication.Tcp.HostAddress,
                    Port = parentHandle.Communication.Tcp.Port,
                    Gateway = parentHandle.Communication.Tcp.Gateway.ToString(),
                    SubnetMask = parentHandle.Communication.Tcp.SubnetMask.ToString(),
                    Protocol = EthernetProtocol.ModbusTcp
                };

                if (parentHandle.GetGatewayParent().IsNotNull())
                {
                    // Walks at most one extra level: for device → A → B, the PC interface is A's
                    // and B is the gateway; for device → A → B → C, the PC interface is B's and C
                    // is the gateway.
                    string pcInterface = parentHandle.Communication.PCInterface;
                    IProjectItemHandle ggHandle = parentHandle.GetGatewayParent();
                    if (ggHandle != null && ggHandle.GetGatewayParent() != null)
                    {
                        pcInterface = ggHandle.Communication.PCInterface;
                        ggHandle = ggHandle.GetGatewayParent();
                    }

                    ethernetInterface.ExternalIdentifier = parentHandle.Communication.ExternalIdentifier;
                    return GetEthernetGatewayInterface(ethernetInterface, pcInterface, ggHandle);
                }

                return ethernetInterface;
            }

            return null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both overrides return the shared static data, so every instance sees the same objects.
        /// </summary>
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
