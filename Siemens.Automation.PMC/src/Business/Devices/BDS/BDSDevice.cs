/*
 * Defines the BDS device type, registered under TypeId.COM800. Its parameter set and dependency
 * data are loaded once for the whole class, on a background task started by the static
 * constructor. Instance overrides hand that shared data to the Device base, so property edits made
 * through SetValue run against it. SetValue also passes side effects on to gateway children and to
 * the firmware drop-down. The class also builds the Ethernet, Step 7 and standard-action
 * descriptions for the device, and routes the Ethernet path through a UDC gateway parent when
 * there is one.
 */
using System;
using System.Resources;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    public class BDSDevice : Device, ICloudDataProvider
    {
        /// <summary>
        /// Shared by every BDSDevice and loaded once by the static constructor. Code that reads
        /// Result blocks until loading finishes, and a failed load is rethrown wrapped in an
        /// AggregateException.
        /// </summary>
        private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        private ICloudData m_CloudData;

        internal static new ParameterDependencies ParameterDependencies
        {
            get { return m_ParameterTask.Result.Item2; }
        }

        public new static ParameterSet ParameterSet
        {
            get { return m_ParameterTask.Result.Item1; }
        }

        /// <summary>
        /// Reports whether loading has finished without blocking, unlike ParameterSet and
        /// ParameterDependencies. A task that ended in failure also counts as completed.
        /// </summary>
        public new static bool IsParameterSetLoaded
        {
            get { return m_ParameterTask.IsCompleted; }
        }

        internal override IParameterSetItem LastConfigProperty
        {
            get { return ParameterSetProperties.Get("Advanced"); }
        }

        /// <summary>
        /// The language is read here, on the thread that first touches the class, and is captured
        /// for the background load. The factory lambda reads ParameterSet when a device is created,
        /// so creating a device waits until the load has finished.
        /// </summary>
        static BDSDevice()
        {
            Language lang = Languages.GetCurrentLanguage();
            m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() => ProjectItem.InitializeParameterData(lang, "BDS"));
            Device.DeviceFactory.Add(TypeId.COM800, () =>
                                                    {
                                                        var tmp = new BDSDevice();
                                                        tmp.InitializeNewDevice(ParameterSet);
                                                        return tmp;
                                                    });
        }

        /// <summary>
        /// Preinitialises the BDS device class.
        /// </summary>
        [UsedImplicitly]
        public new static void Initialize()
        {
        }

        public new static BDSDevice NewItem()
        {
            return DeviceFactory.GetNewItem<BDSDevice>();
        }

        /// <summary>
        /// The lookup result is used only if it is a DeviceAction. Anything else, including no
        /// result, becomes null through the as cast, and a new BDSDeviceAction named Standard is
        /// created instead.
        /// </summary>
        public override DeviceAction GetStandardDeviceAction()
        {
            DeviceAction deviceAction = DependencyLookup.Get("StandardDeviceActionBds", this) as DeviceAction;
            if (deviceAction == null)
            {
                deviceAction = new BDSDeviceAction(this, "Standard");
            }
            return deviceAction;
        }

        public override EthernetInterface GetEthernetInterface()
        {
            var eth = new EthernetInterface
            {
                DeviceName = Handle.Name,
                HostAddress = Handle.Communication.Tcp.HostAddress,
                Port = Handle.Communication.Tcp.Port,
                Gateway = Handle.Communication.Tcp.Gateway.ToString(),
                SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
                Protocol = Handle.Communication.Tcp.Protocol
            };
            // With a UDC gateway parent, the connection is routed through it. The PC interface
            // starts as this device's own. If the UDC itself has a gateway parent, the UDC's PC
            // interface and that grandparent are used instead. Only this one extra level is
            // walked.
            if (Handle.GetGatewayParent().IsNotNull() && (Handle.GetGatewayParent().TypeId == TypeId.UDC))
            {
                string interfaceName = Handle.Communication.PCInterface;
                IProjectItemHandle parent = Handle.GetGatewayParent();
                if (parent != null && parent.GetGatewayParent() != null)
                {
                    interfaceName = parent.Communication.PCInterface;
                    parent = parent.GetGatewayParent();
                }
                eth.ExternalIdentifier = Handle.Communication.ExternalIdentifier;
                return GetEthernetGatewayInterface(eth, interfaceName, parent);
            }
            return eth;
        }
        public override Step7Interface GetStep7Interface()
        {
            return new Step7Interface
                   {
                       DeviceReference = PropertiesAccess.GetString("TpfDeviceCommReference", ""),
                       FlexibleAccess = true,
                       CommServerProgId = Project.CommServerProgId
                   };
        }
        public override bool HasPROFINETInterface()
        {
            // True only when the integer value of the module in slot 1 equals the hash code of
            // BDSModules.ARECON_COM. For an int-based enum, that hash code is its numeric value.
            return (ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToInt() == BDSModules.ARECON_COM.GetHashCode());
        }

        internal override ParameterDependencies GetParameterDependencies()
        {
            return ParameterDependencies;
        }

        public override ParameterSet GetParameterSet()
        {
            return ParameterSet;
        }

        /// <summary>
        /// The base stores the value first, inside an update scope that ends when the using block
        /// is disposed, including on the early returns. A Firmware or DeviceInterface change clears
        /// IsAdjusted on every gateway child. A Slot1_PluggedModule change can force the firmware.
        /// Other properties have no extra effect.
        /// </summary>
        internal override void SetValue(IProperty property, object value)
        {
            using (BeginUpdate())
            {
                base.SetValue(property, value);
                switch (property.Name)
                {
                    case "DeviceInterface":
                    case "Firmware":
                        Handle.GetGatewayChildren().ForEach(x => { x.IsAdjusted = false; });
                        return;
                    case "Slot1_PluggedModule":
                        break;
                    default:
                        return;
                }

                // Example: setting Slot1_PluggedModule to 1 while BDS_SERIAL_PORT1_PARAMETER is
                // filtered by the supported firmware switches the Firmware drop-down to its FW_3.1
                // entry.
                if (property.Value.ToInt() == 1 && ParameterSetProperties.Get<IProperty>("BDS_SERIAL_PORT1_PARAMETER").FilteredBySupportedFirmware())
                {
                    IProperty fw = ParameterSetProperties.Get<IProperty>("Firmware");
                    fw.SetDropDownValue(fw.DropDownCollection.FindItemByName("FW_3.1").Name);
                }
            }
        }
        


        #region ICloudDataProvider member

        /// <summary>
        /// Created on first access and returned unchanged on every later access.
        /// </summary>
        public ICloudData CloudData
        {
            get
            {
                if (m_CloudData == null)
                {
                    m_CloudData = new CloudData();
                }
                return m_CloudData;
            }
        }

        #endregion

        /// <summary>
        /// DateTime.ToLocalTime treats a timestamp of Unspecified kind as UTC and returns a Local
        /// timestamp unchanged.
        /// </summary>
        public override DateTime UtcToLocal(DateTime timestamp)
        {
            return timestamp.ToLocalTime();
        }
    }
}
