using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC5100.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC5100
{
   /// <summary>
   ///   Business logic model characterizing the PAC5100 device
   /// </summary>
   public class PAC5100Device : Device
   {
      /// <summary>
      ///   Initializes the static members of the <see cref="PAC5100Device"/> class.
      /// </summary>
      static PAC5100Device()
      {
         // The language is captured here so the background parameter load uses the language
         // current at type initialization.
         Language language = Languages.GetCurrentLanguage();
         // Parameter data loads on a worker thread; ParameterSet and ParameterDependencies block
         // on Result until it is done.
         m_ParameterTask = Task<System.Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(
            () => ProjectItem.InitializeParameterData(language, "PAC5100"));
         DeviceFactory.Add(TypeId.PAC5100, () =>
         {
            var result = new PAC5100Device();
            // Accessing ParameterSet here waits for the background load to finish.
            result.InitializeNewDevice(ParameterSet);
            result.Tags.Add("PAC5100");
            return result;
         });
      }

      private static readonly Task<System.Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

      internal static ParameterDependencies ParameterDependencies
      {
         get
         {
            return m_ParameterTask.Result.Item2;
         }
      }

      /// <summary>
      ///   Gets a value indicating whether the parameter set for PAC5100 devices is loaded or not.
      /// </summary>
      /// <value>
      /// A value indicating whether the parameter set for PAC5100 devices is loaded or not.
      /// </value>
      [UsedImplicitly]
      public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

      /// <summary>
      ///   Gets the last configuration property of the PAC5100 device.
      /// </summary>
      internal override IParameterSetItem LastConfigProperty
      {
         get { return ParameterSetProperties.Get("BasicSettings"); }
      }


      /// <summary>
      /// Initializes this device type.
      /// </summary>
      [UsedImplicitly]
      public static void Initialize()
      {

      }

      /// <summary>
      ///   Creates a new PAC5100 device business logic object
      /// </summary>
      /// <returns>
      ///   A new PAC5100 device business logic object.
      /// </returns>
      public static PAC5100Device NewItem()
      {
         return DeviceFactory.GetNewItem<PAC5100Device>();
      }

      /// <summary>
      ///   Returns the standard device action for the current PAC5100 instance.
      /// </summary>
      /// <returns>
      ///   The standard device action for the current PAC5100 instance.
      /// </returns>
      public override DeviceAction GetStandardDeviceAction()
      {
         // A registered override takes precedence; otherwise a default standard action is created.
         var action = DependencyLookup.Get("StandardDeviceActionPac5100", this) as DeviceAction;
         return action ?? new PAC5100DeviceAction(this, "Standard");
      }

      /// <summary>
      ///   Add additional information to set the semantically value of DataTransfer type based to correct Ident Parameters.
      /// </summary>
      /// <param name="crumb"> Current Parameter for evaluate the status.</param>
      /// <returns>
      ///   An enum of type <see cref="DataTransfer" /> that contains  the evaluated status of the DataTransfer.
      /// </returns>
      public override DataTransfer EvaluateStatusBit(ICompoundElement crumb)
      {
         // The crumb's bit value sets the data state; the rules below depend on the name prefix.
         var statusBit = (long)crumb.GetBitCrumbValue();

         // Show ValidData to this special parameter SystemTime_Status
         if (crumb.Name == "SystemTime_Status")
         {
            // For SystemTime_Status, any non-zero bit means the data is invalid.
            if (statusBit != 0)
            {
               return DataTransfer.InvalidData;
            }
            
            return DataTransfer.ValidData;
         }

         // Show InvalidData exclude this parameter
         if (crumb.Name.StartsWith("DeviceStatus_") || crumb.Name.StartsWith("DIP") || crumb.Name.StartsWith("Swell") || crumb.Name.StartsWith("VInter"))
         {
            // For these prefixes, only zero is valid.
            if (statusBit == 0)
            {
               return DataTransfer.ValidData;
            }

            return DataTransfer.InvalidData;
         }

         //This is to show when the "Overflow" field is displayed.
         if (crumb.Name.StartsWith("Counter_"))
         {
            if (statusBit != 0)
            {               
                  // Only the value 2, bit 1 alone, means overflow; any other non-zero value, e.g.
                  // 3, is invalid.
                  if (statusBit == 2) //BIT 1:
                  {
                     return DataTransfer.Overflow;
                  }
                  else 
                  {
                     return DataTransfer.InvalidData;
                  }                              
            }
            else
            {
               return DataTransfer.ValidData;
            }
         }

         // Names matching no rule are always treated as valid.
         return DataTransfer.ValidData;
      }

      /// <summary>
      /// Filter DropDownCollection from current ParameterSet
      /// </summary>
      /// <param name="property">Current property to filter the Dropdown Collection.</param>
      /// <returns>
      /// A filtered drop-down list.
      /// </returns>
      internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
      {
         string dropDownListName = property.DropDownListName;
         switch (dropDownListName)
         {
            case "ChannelsDictionary":
               {
                  // Channel filtering applies only to properties whose name starts with "Limit";
                  // others fall through to the base filter.
                  if (!property.Name.StartsWith("Limit"))
                     break;
                  List<string> items = property.DropDownCollection.Items
                     .Cast<DropDownListItem>().Where(x => !x.IsFiltered(property, property.DropDownListName))
                     .Where(x => int.Parse(x.ValueMember) / 256 != 2 && int.Parse(x.ValueMember) / 256 != 255)
                     .Select(x => x.ValueMember).ToList();
                  return DropDownListInstance.Create(property, items);
               }
            case "SourceIndication":
               {
                  var items = new List<string>(property.DropDownCollection.Items.Count);
                  foreach (DropDownListItem item in property.DropDownCollection.Items)
                  {
                     if (!item.IsFiltered(property, property.DropDownListName))
                     {
                        // Gate N hides group indications N and above, so Gate1 keeps none and
                        // Gate4 keeps 1 to 3. Other parents keep all items.
                        switch (property.Parent.Name)
                        {
                           case "Gate1":
                              if (item.Name == "SourceIndication_GroupIndication1" || item.Name == "SourceIndication_GroupIndication2" || item.Name == "SourceIndication_GroupIndication3" || item.Name == "SourceIndication_GroupIndication4")
                                 continue;
                              break;
                           case "Gate2":
                              if (item.Name == "SourceIndication_GroupIndication2" || item.Name == "SourceIndication_GroupIndication3" || item.Name == "SourceIndication_GroupIndication4")
                                 continue;
                              break;
                           case "Gate3":
                              if (item.Name == "SourceIndication_GroupIndication3" || item.Name == "SourceIndication_GroupIndication4")
                                 continue;
                              break;
                           case "Gate4":
                              if (item.Name == "SourceIndication_GroupIndication4")
                                 continue;
                              break;
                        }
                        items.Add(item.ValueMember);
                     }
                  }
                  return DropDownListInstance.Create(property, items);
               }
         }
         return base.GetFilteredDropDownCollection(property);
      }

      /// <summary>
      /// Determines whether the drop-down list item at the specified index is filtered out for representing in a combo box
      /// presented in the given property grid entry.
      /// </summary>
      /// <param name="property">The parameter for which to check whether the item of the specified index is filtered out.</param>
      /// <returns>
      /// Returns true if the item at the specified index is filtered out and should not be represented in combo box list. Otherwise false.
      /// </returns>
      internal override bool IsDropDownListItemFiltered(IProperty property)
      {
         string dropDownListName = property.DropDownListName;
         switch (dropDownListName)
         {
            case "ChannelsDictionary":
            case "SourceIndication":
               // An item counts as filtered when the current value is missing from the filtered
               // list, so both lists must use the same rules.
               return this.GetFilteredDropDownCollection(property).All(x => x.ValueMember != property.Value.ToString());
         }
         return base.IsDropDownListItemFiltered(property);
      }

      /// <summary>
      /// Returns the EthernetInterface of this device
      /// </summary>
      /// <returns>
      /// The default EthernetInterface of this device
      /// </returns>
      public override EthernetInterface GetEthernetInterface()
      {
         // Built from the handle's TCP settings; Gateway and SubnetMask must be set or ToString
         // throws.
         return new EthernetInterface
         {
            DeviceName = Handle.Name,
            HostAddress = Handle.Communication.Tcp.HostAddress,
            Port = Handle.Communication.Tcp.Port,
            Gateway = Handle.Communication.Tcp.Gateway.ToString(),
            SubnetMask = Handle.Communication.Tcp.SubnetMask.ToString(),
            Protocol = Handle.Communication.Tcp.Protocol
         };
      }

      /// <summary>
      /// Returns the parameter dependencies of the PAC5100 device
      /// </summary>
      internal override ParameterDependencies GetParameterDependencies()
      {
         return ParameterDependencies;
      }

      /// <summary>
      ///   Gets the current parameter set.
      /// </summary>
      /// <returns>
      ///   The current parameter set.
      /// </returns>
      public override ParameterSet GetParameterSet()
      {
         return ParameterSet;
      }

      public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }

      /// <summary>
      /// Sets the property value with special functions for PAC5100.
      /// </summary>
      /// <param name="property">The property for which to set the value.</param>
      /// <param name="value">The property value to set.</param>
      internal override void SetValue(IProperty property, object value)
      {
         using (BeginUpdate())
         {
            // Base assignment runs first so the percentage read back below already holds the new
            // value.
            base.SetValue(property, value);
            switch (property.Name)
            {
               case "EventRecorderPercentage":
               case "MeasurmentRecorderPercentage":
               case "FaultRecorderPercentage":
                  {
                     IProperty eventRecorder = ParameterSetProperties.Get<IProperty>("EventRecorderPercentage");
                     IProperty measurmentRecorder = ParameterSetProperties.Get<IProperty>("MeasurmentRecorderPercentage");
                     IProperty faultRecorder = ParameterSetProperties.Get<IProperty>("FaultRecorderPercentage");                     
                     // Trend takes whatever remains of 100%, e.g. 20 + 30 + 10 leaves 40. This is
                     // raw-set and may go negative if the others exceed 100.
                     ParameterSetProperties.Get<IProperty>("TrendPercentage").SetValueRaw(100f - eventRecorder.Value.ToFloat() - measurmentRecorder.Value.ToFloat() - faultRecorder.Value.ToFloat());                     
                  }
                  break;
               default: 
                  break;                  
            }               
         }
      }

      /// <summary>
      /// Converts the communication type <paramref name="value"/> of the S7-DOS project (see <see cref="TCPProtocol"/>) into the  
      /// communication type (see <see cref="TCPProtocol"/>).
      /// </summary>
      /// <param name="value">
      /// The communication type of the S7-DOS project as been displayed in NMStaticProject-Xml.
      ///    (<see cref="TCPProtocol"/>).
      /// </param>
      /// <returns>
      /// The communication type of the S7-DOS tool (refer to <see cref="TCPProtocol"/>).
      /// </returns>
      public override int TcpProtocolFromInt(int value)
      {
         switch (value)
         {
            // Device protocol codes: 1 is UDP and 2 is TCP; other values are handled by the base
            // class.
            case 1:
               return (int)TCPProtocol.UDP;
            case 2:
               return (int)TCPProtocol.TCP;
            default:
               return base.TcpProtocolFromInt(value);
         }
      }

      /// <summary>
      /// Converts the communication type of the S7-DOS project (<paramref name="tcpProtocolType"/>, refer to
      ///    <see cref="TCPProtocol"/>) into an integer value.
      /// </summary>
      /// <param name="tcpProtocolType">
      /// The communication type (refer to <see cref="TCPProtocol"/>).
      /// </param>
      /// <returns>
      /// An integer with the communication type (refer to <see cref="TCPProtocol"/>).
      /// </returns>
      public override int TcpProtocolToInt(int tcpProtocolType)
      {
         switch (tcpProtocolType)
         {
            // Inverse of TcpProtocolFromInt; both mappings must stay in step.
            case (int) TCPProtocol.TCP:
               return 2;
            case (int) TCPProtocol.UDP:
               return 1;
         }
         return base.TcpProtocolToInt(tcpProtocolType);
      }

      /// <summary>
      /// Converts the given value of ushorts to a date time structure.
      /// </summary>
      /// <param name="value">The value to convert.</param>
      /// <returns>The converted date time structure.</returns>
      public override System.DateTime TransportValueToDateTime(ushort[] value)
      {
         // The transported value is ignored; the current UTC time is always returned.
         return System.DateTime.UtcNow;
      }

      /// <summary>
      /// Specialized function called on entering the measuring values cockpit of this device.
      /// </summary>
      public override void EnterMeasuringValuesCockpit()
      {
         //Apply Harmonics Unit only if Runtime is active       
         if (Runtime.Runtime.Running)
         {
            // The unit is applied right away only while runtime is running; otherwise it is
            // applied later by the mode-change handler.
            this.ApplyHarmonicsUnit();
         }
         
         // Must be matched by the unsubscribe in LeaveMeasuringValuesCockpit, or handlers pile up
         // on each entry.
         Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;         		
      }

      /// <summary>
      /// Specialized function called on leaving the measuring values cockpit of this device.
      /// </summary>
      public override void LeaveMeasuringValuesCockpit()
      {
			Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
      }

      private void ApplyHarmonicsUnit()
      {
         // Only line-to-neutral voltage harmonic channels whose names end in "N#" get the unit.
         IList<IChannel> channels = this.ParameterSetChannels.GetAll<IChannel>().Where(x => x.Name.StartsWith("HV_LN") && x.Name.EndsWith("N#")).ToList();
         GetProperty getProperty = null;
         string unit;

         if (GetDeviceActionByCommandName("GetProperty") != null)
         {
            Command command = ParameterSet.DictionaryCommands["GetProperty"] as Command;
            if (command != null)
            {
               // The action reads VoltageHarmonicsUnit from the device, without a progress bar.
               CmdDeviceAction(command, deviceAction =>
               {
                  ((GetProperty)deviceAction).Property = this.ParameterSetProperties.Get<IDeviceProperty>("VoltageHarmonicsUnit");
                  deviceAction.DisableProgressBar = true;
                  getProperty = (GetProperty)deviceAction;
               });
            }	    
         }            
         // Falls back to "%/V" when the command is unavailable or the read gave no result.
         unit = getProperty != null && getProperty.Result != null ? getProperty.Result.ToString() : "%/V";                
         foreach (IChannel channel in channels) { channel.Unit = unit; }            
      }

      private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
      {
         // The event is raised for any device; only this device's switch into running triggers the
         // update.
         if (e.Device == this)
         {
            if (e.Running)
               this.ApplyHarmonicsUnit();
         }
      }
   }
}
