using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.License;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA
{

    /// <summary>
    /// This class represents the 3WA Sentron breaker. It derives from class <see cref="Device"/>, which is the superclass of all Sentron devices.
    /// It also implements a parameter set and functionality to parse the parameters from the DOM
    /// into a <see cref="ParameterSet"/> object, which the UI can nicely visualize.
    /// 
    /// The class works in combination with <see cref="TypeId.Sentron3WA"/> to expose 3WA devices to copy and paste, saving and loading, opening, copying, the library etc.
    /// Note that it is not generic itself and exposes a specific <see cref="Interfaces.IDevice"/> implementation under the enum <see cref="TypeId.Sentron3WA"/>.
    /// </summary>
    public class Sentron3WADevice : Device, ICloudDataProvider, ILicenseDataProvider
    {
        private ICloudData m_CloudData;

        /// <summary>
        /// The test data.
        /// </summary>
        /// <value>The test data.</value>
        public TestDataRoot TestData { get; set; }

        /// <summary>
        /// Goes through the factory entry registered in the static constructor; referencing this
        /// type runs that constructor, so the registration exists before the lookup.
        /// </summary>
        public static Sentron3WADevice NewItem()
        {
            return DeviceFactory.GetNewItem<Sentron3WADevice>();
        }
        private ILicenseData m_LicenseData = null;

        /// <summary>The async task to load the parameter data.</summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        /// <summary>
        /// These three members are static, so their values are shared by every 3WA device rather
        /// than held per instance.
        /// </summary>
        internal static TestType TestType
        {
            get;
            set;
        }
        internal static bool isBreakerTripped
        {
            get;
            set;
        }
        internal static IProperty isBssAvaible
        {
            get;
            set;
        }
        /// <summary>
        /// Stores possible cloud information for this device like the mindsphere ID.
        /// </summary>
        /// <value>The cloud data.</value>
        public ICloudData CloudData
        {
            get
            {
                // Created lazily on first read, so the getter never returns null. This lazy
                // creation is not thread-safe; concurrent first reads could each create an
                // instance.
                if (m_CloudData == null)
                {
                    m_CloudData = new CloudData();
                }

                return m_CloudData;
            }
        }

        /// <summary>The cached parameter set for this device.</summary>
        public static ParameterSet ParameterSet
        {
            get
            {
                // Blocks the caller until the background load in the static constructor finishes;
                // if that load threw, reading Result rethrows the failure wrapped in an
                // AggregateException on every access.
                return m_ParameterTask.Result.Item1;
            }
        }

        internal static ParameterDependencies ParameterDependencies
        {
            get
            {
                return m_ParameterTask.Result.Item2;
            }
        }

        /// <summary>
        ///   <c>true</c> if [is parameter set loaded]; otherwise, <c>false</c>.
        /// </summary>
        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            get
            {
                // True once the task has ended, including when it faulted or was cancelled, so
                // true here does not guarantee that ParameterSet can be read without an exception.
                return m_ParameterTask.IsCompleted;
            }
        }

        /// <summary>
        /// Initializes the <see cref="Sentron3WADevice"/> class.
        /// </summary>
        static Sentron3WADevice()
        {
            //Init Task
            var currentLanguage = Languages.GetCurrentLanguage();
            // The load starts on a thread-pool thread as soon as the type is first touched, so UI
            // start-up is not held up by parsing. The language is captured beforehand so the task
            // uses the language that was active when the type was initialized.
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() =>
            {
                var result = InitializeParameterData(currentLanguage, "3WA");

                System.IO.Path.GetDirectoryName(result.Item1.FileName);
                return Tuple.Create(result.Item1, result.Item2);
            });


            // Add our new device constructor Func to the DeviceFactory. This enables the programming interface to call NewItem<Sentron3WADevice> 
            // and get a new instance.
            DeviceFactory.Add(TypeId.Sentron3WA, () =>
            {
                // Default implementation
                var device = new Sentron3WADevice();
                // Reading ParameterSet here waits for the background load, so the first device
                // created may block until the parameters are ready.
                device.InitializeNewDevice(ParameterSet);
                return device;
            });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sentron3WADevice"/> class.
        /// </summary>
        public Sentron3WADevice()
        {
            // Every instance starts with fresh test results bound to itself, including devices
            // created through the factory.
            ResetTestData(this);
        }

        /// <summary>
        /// Used to trigger the static constructor of this class.
        /// </summary>
        public static void Initialize()
        {
            // Nothing here, the static constructor does the interesting stuff.
        }

        /// <summary>
        /// Initialize tests
        /// </summary>
        /// <param name="device"></param>
        public void ResetTestData(Sentron3WADevice device)
        {
            TestData = new TestDataRoot(device);
        }

        /// <summary>
        /// Gets the standard device action associated with this device.
        /// </summary>
        /// <returns>
        /// The standard device action.
        /// </returns>
        public override DeviceAction GetStandardDeviceAction()
        {
            // This are the most general device actions supported by this device in our new device editor.
            return DependencyLookup.Get("StandardDeviceActionSentron3WA", this) as DeviceAction
                ?? new Sentron3WADeviceAction(this, "Standard");
        }

        /// <summary>
        /// Gets the ethernet interface object associated with this device.
        /// </summary>
        /// <returns>
        /// The ethernet interface object associated with this device.
        /// </returns>
        /// <seealso cref="P:Siemens.Automation.PMC.Business.Devices.Device.Handle" />
        /// <seealso cref="P:Siemens.Automation.PMC.Business.Devices.Device.EthernetInterface" />
        public override EthernetInterface GetEthernetInterface()
        {


            // This is code for the Ethernet/WLAN assignment view.
            var currentInterface = new EthernetInterfaceWithDhcp
            {
                DeviceName = Handle.Name,
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port,
                Gateway = Handle.Communication.Tcp.Gateway.ToString(),
                SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
                Protocol = Handle.Communication.Tcp.Protocol,
                Dhcp = Handle.Communication.Tcp.Dhcp
            };



            // Only a UDC gateway parent leads to the gateway interface; any other parent, or none,
            // returns the direct TCP settings.
            if (Handle.GetGatewayParent().IsNotNull()
                && Handle.GetGatewayParent().TypeId == TypeId.UDC)
            {
                var pcInterface = Handle.Communication.PCInterface;
                var device = Handle.GetGatewayParent();
                // Walks up at most one more level: when the UDC has its own gateway parent, the
                // UDC's PC interface and that outer parent are used instead.
                if (device != null && (device.GetGatewayParent() != null))
                {
                    pcInterface = device.Communication.PCInterface;
                    device = device.GetGatewayParent();
                }
                {
                    // The external identifier is set only on the gateway path; the direct
                    // interface built above leaves it unset.
                    currentInterface.ExternalIdentifier = Handle.Communication.ExternalIdentifier;

                    return GetEthernetGatewayInterface(currentInterface, pcInterface, device);
                }
            }

            return currentInterface;
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public ILicenseData LicenseData
        {
            get
            {
                // Same lazy pattern as CloudData: the getter never returns null, and the license
                // data is created only when first used.
                if (m_LicenseData == null)
                {
                    m_LicenseData = new Sentron3WALicenseData();
                }

                return m_LicenseData;
            }
        }
    }
}
