/*
 * Registers the MCBEM device type with DeviceFactory and loads its parameter set on a background
 * task that the static constructor starts. The factory delegate and the static ParameterSet and
 * ParameterDependencies properties all read that one task's result, so the first access blocks
 * until loading ends. IsParameterSetLoaded lets callers poll without blocking. New instances come
 * from the factory through NewItem. The Ethernet interface is built from the gateway project above
 * the device's handle and is routed through an outer gateway when one exists.
 */
using System;
using System.Drawing.Design;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM
{
    public class MCBEMDevice : Device
    {
        #region Properties

        public static string DeviceName { get; } = "MCBEM";

        /// <summary>
        /// All instances share this task, which the static constructor starts once; its result
        /// pairs the parameter set with its dependencies.
        /// </summary>
        private static readonly System.Threading.Tasks.Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

        internal static ParameterDependencies ParameterDependencies
        {
            // Result waits for the load task to finish; if the load threw, the exception
            // resurfaces here wrapped in an AggregateException.
            get { return m_ParameterTask.Result.Item2; }
        }

        public static ParameterSet ParameterSet
        {
            get { return m_ParameterTask.Result.Item1; }
        }

        [UsedImplicitly]
        public static bool IsParameterSetLoaded
        {
            get { return m_ParameterTask.IsCompleted; }
        }

        #endregion

        static MCBEMDevice()
        {
            {
                // The language is read on the calling thread before the task starts, so the
                // background load uses the language in force when the type was first touched.
                var language = Languages.GetCurrentLanguage();

                m_ParameterTask = System.Threading.Tasks.Task.Factory.StartNew(() => ProjectItem.InitializeParameterData(language, DeviceName));

                // Each factory call builds a fresh device and fills it from ParameterSet, so
                // creation blocks until loading has finished.
                DeviceFactory.Add(TypeId.MCBEM, () =>
                {
                    var device = new MCBEMDevice();
                    device.InitializeNewDevice(ParameterSet);
                    return device;
                });
            }
        }

        /// <summary>
        /// The body is empty, so calling it only forces the static constructor to run, which starts
        /// the load and the factory registration early.
        /// </summary>
        [UsedImplicitly]
        public static void Initialize()
        {
        }

        [UsedImplicitly]
        public static MCBEMDevice NewItem()
        {
            return DeviceFactory.GetNewItem<MCBEMDevice>();
        }

        /// <summary>
        /// This method returns the standard device action of this device.
        /// </summary>
        /// <returns></returns>
        public override DeviceAction GetStandardDeviceAction()
        {
            // A registered lookup entry takes precedence, and the built-in MCBEMDeviceAction is
            // used only when the lookup yields no DeviceAction.
            return DependencyLookup.Get("StandardDeviceActionMCBEM", new object[] { this }) as DeviceAction ?? new MCBEMDeviceAction(this, "Standard");
        }

        public override EthernetInterface GetEthernetInterface()
        {
            // The method returns null when the handle has no gateway project above it.
            var myProject = Handle.GetGatewayParent();
            if (myProject != null)
            {
                var myInterface = new EthernetInterface
                {
                    DeviceName = myProject.Name,
                    HostAddress = myProject.Communication.Tcp.HostAddress,
                    Port = myProject.Communication.Tcp.Port,
                    Gateway = myProject.Communication.Tcp.Gateway.ToString(),
                    SubnetMask = myProject.Communication.Tcp.SubnetMask.ToString(),
                    Protocol = EthernetProtocol.ModbusTcp
                };

                //Check for parent projects
                if (myProject.GetGatewayParent().IsNotNull())
                {
                    // Only one level is climbed: if the gateway parent has its own parent, the
                    // middle project's PC interface is used and the outer project becomes the
                    // gateway target.
                    var hostInterface = myProject.Communication.PCInterface;
                    var gwp = myProject.GetGatewayParent();
                    if (gwp != null && gwp.GetGatewayParent() != null)
                    {
                        hostInterface = gwp.Communication.PCInterface;
                        gwp = gwp.GetGatewayParent();
                    }

                    myInterface.ExternalIdentifier = myProject.Communication.ExternalIdentifier;
                    return GetEthernetGatewayInterface(myInterface, hostInterface, gwp);
                }
                return myInterface;
            }
            return null;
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
