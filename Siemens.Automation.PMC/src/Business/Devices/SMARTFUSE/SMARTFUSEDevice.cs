/*
 * Registers the SMARTFUSE device type with DeviceFactory and loads its parameter data on a
 * background task when the type is first used. The static ParameterSet and ParameterDependencies
 * block on that task, so the first access waits for loading to finish. Instances created through
 * the factory are initialized from that shared ParameterSet. GetEthernetInterface builds the
 * connection from the TCP settings of the gateway parent and, when there is a further gateway,
 * resolves it through GetEthernetGatewayInterface.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Protocols;



namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE
{
  public class SMARTFUSEDevice : Device
  {
    /// <summary>
    /// Shared by every SMARTFUSEDevice; both items of its result come from a single
    /// InitializeParameterData call.
    /// </summary>
    private static readonly Task<Tuple<Properties.ParameterSet, ParameterDependencies>> m_ParameterTask;








    public static string DeviceName { get; } = "SMARTFUSE";
























    /// <summary>
    /// Task.Result waits for the load and rethrows a loading failure wrapped in an
    /// AggregateException.
    /// </summary>
    internal static ParameterDependencies ParameterDependencies
    { get { return m_ParameterTask.Result.Item2; } }







        public static Properties.ParameterSet ParameterSet
    { get { return m_ParameterTask.Result.Item1; } }

        

        /// <summary>
        /// returns true is the parameter set is loaded
        /// </summary>
        [UsedImplicitly]
    public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;








/// <summary>
/// The load starts before the factory is registered, so a factory call may still have to wait on
/// ParameterSet.
/// </summary>
static SMARTFUSEDevice()
{
        // This uses the current language, as the resource strings
        // are part of the ParameterSet, so they can only be translated
        // at the time it is loaded.
        Language language = Languages.GetCurrentLanguage();
        
    // Load Parameter data async when type is loaded to use time before first call of new Item.
    m_ParameterTask = Task<Tuple<Properties.ParameterSet, ParameterDependencies>>.Factory.StartNew(() => InitializeParameterData(language, "SMARTFUSE"));

    // Add factory method
    DeviceFactory.Add(TypeId.SMARTFUSE, () =>
    {
        Device device = new SMARTFUSEDevice();
        device.InitializeNewDevice(ParameterSet);
        return device;
    });
}











        /// <summary>
        /// The body is empty; calling it only forces the static constructor to run, which starts
        /// the load and registers the factory.
        /// </summary>
        [UsedImplicitly]
public static void Initialize()
{}

[UsedImplicitly]
public static SMARTFUSEDevice NewItem()
{
  // Created through the factory registered in the static constructor.
  return DeviceFactory.GetNewItem<SMARTFUSEDevice>();

}

        public override DeviceAction GetStandardDeviceAction()
        {
            // A registered lookup entry takes precedence, and the standard SMARTFUSEDeviceAction
            // is the fallback.
            return DependencyLookup.Get("StandardDeviceActionSMARTFUSE", this) as DeviceAction ?? new SMARTFUSEDeviceAction(this, "Standard");
        }
         
        public override EthernetInterface GetEthernetInterface()
        {
            // The TCP settings come from the gateway parent rather than from this device's own
            // handle, and null is returned if there is no parent.
            IProjectItemHandle interfaceHandle = Handle.GetGatewayParent();
            if (interfaceHandle != null)
            {
                var ethInterface = new EthernetInterface()
                {
                    DeviceName = interfaceHandle.Name,
                    HostAddress = interfaceHandle.Communication.Tcp.HostAddress,
                    Port = interfaceHandle.Communication.Tcp.Port,
                    Gateway = interfaceHandle.Communication.Tcp.Gateway.ToString(),
                    SubnetMask = interfaceHandle.Communication.Tcp.SubnetMask.ToString(),
                    Protocol = EthernetProtocol.ModbusTcp
                };

                // With a second gateway level, the PC interface and the target move one level up
                // when that level itself has a parent.
                if (interfaceHandle.GetGatewayParent().IsNotNull())
                {
                    string pcInterface = interfaceHandle.Communication.PCInterface;
                    IProjectItemHandle udc = interfaceHandle.GetGatewayParent();
                    if (udc != null && udc.GetGatewayParent() != null)
                    {
                        pcInterface = udc.Communication.PCInterface;
                        udc = udc.GetGatewayParent();
                    }

                    ethInterface.ExternalIdentifier = interfaceHandle.Communication.ExternalIdentifier;
                    return GetEthernetGatewayInterface(ethInterface, pcInterface, udc);
                }
                return ethInterface;
            }
            return null;
        }

            internal override ParameterDependencies GetParameterDependencies()
    {
        return ParameterDependencies;
    }

    public override Properties.ParameterSet GetParameterSet()
    {
        return ParameterSet;
    }



    }
}
