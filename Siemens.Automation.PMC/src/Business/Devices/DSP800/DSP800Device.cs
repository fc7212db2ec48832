/*
 * Describes the DSP800 device type: its static constructor starts loading the DSP800 parameter set
 * and dependencies on a background task and registers a factory entry that builds new devices from
 * that set. The static properties read the task's Result, so the first access blocks until loading
 * has ended, while IsParameterSetLoaded only reports whether it has. Instance overrides hand the
 * shared set, the dependencies, the standard action and the TCP settings to the Device base.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DSP800.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.DSP800
{
   public class DSP800Device : Device
   {
      internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } }


      public static ParameterSet ParameterSet
      {
         get { return m_ParameterTask.Result.Item1; }
      }


      internal override IParameterSetItem LastConfigProperty { get { return ParameterSetProperties.Get("Advanced"); } }

      [UsedImplicitly]
      public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

      private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

      static DSP800Device()
      {
         // The language is read here, before the task starts, so the data is loaded for the
         // language that is current when the type is first used.
         var lang = Languages.GetCurrentLanguage(); //current language should be used
         m_ParameterTask = Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() => InitializeParameterData(lang, "DSP800"));

         // Initialize New Item Factory
         DeviceFactory.Add(TypeId.DSP800, () =>
         {
            // InitializeNewDevice gets ParameterSet, so creating a device waits for the background
            // load to finish.
            var device = new DSP800Device();
            device.InitializeNewDevice(ParameterSet);
            return device;
         });
      }

      [UsedImplicitly]
      public static void Initialize()
      {
         //this forces static constructor to be run
      }

      public static DSP800Device NewItem()
      {
         // Get a new DSP800 Item
         return DeviceFactory.GetNewItem<DSP800Device>();
      }

      public override DeviceAction GetStandardDeviceAction()
      {
         // A StandardDeviceAction registered in DependencyLookup takes precedence; only when none
         // is found, or it is not a DeviceAction, is a new DSP800DeviceAction built.
         return (DependencyLookup.Get("StandardDeviceAction", this) as DeviceAction ?? new DSP800DeviceAction(this, "Standard"));
      }


      public override EthernetInterface GetEthernetInterface()
      {
         // A new object is built on each call from the handle's current TCP settings, with the
         // gateway and subnet mask turned into strings.
         return new EthernetInterface
         {
            DeviceName = Handle.NameAndObjId,
            HostAddress = Handle.Communication.Tcp.HostAddress,
            Port = Handle.Communication.Tcp.Port,
            Gateway = Handle.Communication.Tcp.Gateway.ToString(),
            SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
            Protocol = Handle.Communication.Tcp.Protocol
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
