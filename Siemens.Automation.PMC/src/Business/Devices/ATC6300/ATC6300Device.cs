namespace Siemens.Automation.PMC.Business.Devices.ATC6300 {
   using Siemens.Automation.PMC.Annotations;
   using Siemens.Automation.PMC.Business.Properties;
   using Siemens.Automation.PMC.Properties;
   using Siemens.Automation.PMC.Utils;
   using System;
   using System.Threading.Tasks;

   public class ATC6300Device : ATC6x00Device {
      //Parameter set
      private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

      /// <summary>
      /// Reading Result blocks until the background load is finished and rethrows any load failure
      /// wrapped in an AggregateException.
      /// </summary>
      internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;

      /// <summary>
      /// Contains all known elements of this device type and their current values.
      /// </summary>
      public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

      /// <summary>
      /// Returns <c>true</c> if the parameter set is already loaded, otherwise <c>false</c>.
      /// </summary>
      [UsedImplicitly]
      public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

      internal override ParameterDependencies GetParameterDependencies() {
         return ParameterDependencies;
      }

      /// <summary>
      /// Gets the parameter set.
      /// </summary>
      /// <returns>The parameter set.</returns>
      public override ParameterSet GetParameterSet() {
         return ParameterSet;
      }
      /// <summary>
      /// Initializes the <see cref="ATC6300Device"/> class.
      /// </summary>
      static ATC6300Device() {
         Language currentLanguage = Languages.GetCurrentLanguage();

         m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(currentLanguage, "ATC6300"));

         // The factory entry is registered here, which is why NewItem only works after this static
         // constructor has run.
         Device.DeviceFactory.Add(TypeId.ATC6300, () => {
            ATC6300Device dev = new ATC6300Device();
            // Every new device is initialized from the shared parameter set, so the first creation
            // can wait for the load.
            dev.InitializeNewDevice(ParameterSet);
            return dev;
         });
      }      

      /// <summary>
      /// This call will initialize the class.
      /// </summary>
      [UsedImplicitly]
      public static void Initialize() { }

      /// <summary>
      /// Returns the <see cref="ATC6300Device"/>. <see cref="Device.DeviceFactory"/> is initialized.
      /// </summary>
      /// <returns></returns>
      public static ATC6300Device NewItem() {
         return Device.DeviceFactory.GetNewItem<ATC6300Device>();
      }
      /// <summary>
      /// Get the device's standard action.
      /// </summary>
      /// <returns></returns>
      public override DeviceAction GetStandardDeviceAction() {
         // A registered "StandardDeviceActionATC6300" overrides the built-in action; otherwise a
         // new ATC6300DeviceAction named "Standard" is created on each call.
         DeviceAction action = DependencyLookup.Get("StandardDeviceActionATC6300", this) as DeviceAction;
         if(action == null) {
            action = new ATC6300DeviceAction(this, "Standard");
         }
         return action;
      }    
   }
}
