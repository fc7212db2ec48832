/*
 * Models a user project that holds measuring devices, and keeps a process-wide reference in
 * ActualProject that is set by construction, by deserialization or by the setter; the static
 * helpers GetDeviceConfig and GetSerialGateways read that reference. A static constructor fills a
 * shared rules list once with three duplicate-address checks of Error severity. AddTypeRules
 * appends these checks to the base rules, and DownloadableState turns any broken Error rule into a
 * not-downloadable state. Each check walks MeasuringDeviceList, reads named parameters from each
 * device's parameter provider and returns false on the first repeated address. The project's tree
 * models are an EDT tree followed by a hardware tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "Project")]
    public class Project : ProjectBase
    {
        /// <summary>
        /// Shared by all projects and excluded from cloning; holds the resource key for the
        /// displayed type name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ProjectTypeName")]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ProjectTypeName");

        /// <summary>
        /// Filled once by the static constructor; every Project instance appends this same list in
        /// AddTypeRules.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        /// <summary>
        /// Starts as PhaseIDEnum.General and is not copied by cloning.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "PhaseIdentifier")]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        protected PhaseIDEnum phaseIdentifier = PhaseIDEnum.General;


        /// <summary>
        /// Runs once per process before Project is first used, so the three rules are added to
        /// typeRulesList a single time rather than once per instance.
        /// </summary>
        static Project() {        
            CreateRules();    
        }

        /// <summary>
        /// Only clears ActualProject when it still refers to this instance, so a different current
        /// project is left in place.
        /// </summary>
        ~Project()
        {
            // To avoid circular references we remove the static
            // reference here.
            if (ActualProject == this)
                ActualProject = null;
        }

        // Hardware Project
        public Project(ProductTypeEnum type, string projectName, string projectDescription, string projectStoragePath)
            : base(type, projectName, projectDescription, projectStoragePath)
        {
            // The project type is set before the tree model director is created and before the
            // rule check runs.
            projectType = ProjectTypeEnum.UserProject;

            treeModelDirector = new TreeModelDirector(this);

            // Check rules
            CheckRules();

            // Set last, so ActualProject only points at this project after its tree director
            // exists and its rule check has run; constructing another project replaces the
            // reference.
            ActualProject = this;
        }

        /// <summary>
        /// OnDeserializedEvent sets the static variable ActualProject
        /// to make sure the variable is set if a project has just been 
        /// loaded and is not new created.
        /// </summary>
        /// <param name="context"></param>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            ActualProject = this;
        }

        /// <summary>
        /// Updating a project in place from another element is not supported; any call throws
        /// NotSupportedException.
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }
        #region Static Props
        /// <summary>
        /// Backing field for ActualProject; there is one value for the whole process, shared by all
        /// threads.
        /// </summary>
        private static Project du;

        public static Project ActualProject
        {
            get { return du; }
            set { du = value; }
        }

        [EntityProperty(EntityPropertyEnum.ProjectType, true, ControlTypeEnum.TextBox)]
        public override ResourceText TypeName {
            get {
                return typeName;
            }
        }
        #endregion

        /// <summary>
        /// Computed on each read from BrokenRulesCollector. No broken rules, or only broken rules
        /// below Error severity, give Downloadable; the first Error rule found gives
        /// NotDownloadable_BrokenRules. Example: one non-Error rule plus one Error rule yields
        /// NotDownloadable_BrokenRules.
        /// </summary>
        public ProjectDownloadableStateEnum DownloadableState
        {
            get
            {
                ReadOnlyCollection<BrokenRule> brl = BrokenRulesCollector.GetBrokenRules();
                if (brl.Count == 0)
                    return ProjectDownloadableStateEnum.Downloadable;
                else
                {
                    foreach (BrokenRule brTmp in brl)
                    {
                        if (brTmp.Rule.Severity == RuleSeverity.Error)
                            return ProjectDownloadableStateEnum.NotDownloadable_BrokenRules;
                    }
                    // Reached only when every broken rule has a severity other than Error.
                    return ProjectDownloadableStateEnum.Downloadable;
                }
            }
        }

        [EntityProperty(EntityPropertyEnum.PhaseID, true, ControlTypeEnum.ComboBox)]
        public PhaseIDEnum PhaseIdentifier {
            get {
                return phaseIdentifier;
            }
            set {
                phaseIdentifier = value;
            }
        }

        /// <summary>
        /// Builds the tree models in a fixed order, EDT first and hardware second, both requested
        /// for a user project of this ProductType; if the factory returns another type, the as cast
        /// adds null to the list.
        /// </summary>
        internal override IList<TreeModel> CreateTreeModels()
        {
            IList<TreeModel> tree = new List<TreeModel>();
            EDTTree edt = TreeModelFactory.CreateTreeModel(TreeTypeEnum.EDT, ProductType, ProjectTypeEnum.UserProject, this) as EDTTree;
            HardwareTree ht = TreeModelFactory.CreateTreeModel(TreeTypeEnum.HW, ProductType, ProjectTypeEnum.UserProject, this) as HardwareTree;
            tree.Add(edt);
            tree.Add(ht);
            return tree;
        }

        /// <summary>
        /// Keeps the base rules first, then appends the three address checks shared through
        /// typeRulesList.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// Each rule pairs a name and an exception resource identifier with its check delegate. All
        /// three have Error severity, so any one of them failing makes DownloadableState
        /// NotDownloadable_BrokenRules.
        /// </summary>
        private static void CreateRules() {
            typeRulesList.Add(new DelegateRule("IPAddress", "ExceptionIdentIPAddress", new DelegateValidate(CheckIPAddress), RuleSeverity.Error));
            typeRulesList.Add(new DelegateRule("ProfibusAddress", "ExceptionIdentProfibusAddress", new DelegateValidate(CheckProfibusAddress), RuleSeverity.Error));
            typeRulesList.Add(new DelegateRule("RS485Adress", "ExceptionIdentRS485Address", new DelegateValidate(CheckRS485Address), RuleSeverity.Error));
        }

        /// <summary>
        /// Returns false as soon as two devices carry equal IPAddress values, compared through
        /// List.Contains and therefore through the values' Equals. Devices without a config, a
        /// parameter provider or an IPAddress parameter are skipped. Example: devices with
        /// addresses A, B, A fail at the third device.
        /// </summary>
        private static bool CheckIPAddress(object entity) {            
            Project prj = entity as Project;

            List<object> seenAddresses = new List<object>();
            Property oldAddr;
            foreach(MeasuringDevice tmp in prj.MeasuringDeviceList.Values)
            {
                if (tmp.DeviceConfig != null && tmp.DeviceConfig.ParameterProvider != null)
                {
                    oldAddr = null;
                    if (tmp.DeviceConfig.ParameterProvider.TryGetParameter("IPAddress", out oldAddr))
                    {                           
                        if (seenAddresses.Contains(oldAddr.Value))
                            return false;
                        else
                            seenAddresses.Add(oldAddr.Value);                                    
                    }                    
                }
            }              
            return true;
        }

        /// <summary>
        /// Picks which slot's PROFIBUS address to compare: Slot1 normally, or Slot2 when
        /// Slot1_PluggedModule is 0 and a Slot2_PluggedModule parameter exists. The slot address is
        /// collected only when the plugged-module value read last is 2, and a repeated address
        /// returns false. Example: Slot1 module 0 with Slot2 module 2 compares
        /// Slot2_PROFIBUSAddress; Slot1 module 2 compares Slot1_PROFIBUSAddress.
        /// </summary>
        private static bool CheckProfibusAddress(object entity)  { 
            Project prj = entity as Project;

            List<object> seenAddresses = new List<object>();
            string moduleName = "";
            Property oldAddr;
            foreach(MeasuringDevice tmp in prj.MeasuringDeviceList.Values)
            {
                if (tmp.DeviceConfig != null && tmp.DeviceConfig.ParameterProvider != null)
                {
                    oldAddr = null;
                    if (tmp.DeviceConfig.ParameterProvider.TryGetParameter("Slot1_PluggedModule", out oldAddr))
                    {
                        moduleName = "Slot1_PROFIBUSAddress";
                        if ((int)oldAddr.Value == 0 && tmp.DeviceConfig.ParameterProvider.TryGetParameter("Slot2_PluggedModule", out oldAddr))
                            moduleName = "Slot2_PROFIBUSAddress";
                    }

                    if (oldAddr != null && (int)oldAddr.Value == 2)
                    {  //PROFIBUS
                        if (tmp.DeviceConfig.ParameterProvider.TryGetParameter(moduleName, out oldAddr))
                        {
                            if (seenAddresses.Contains(oldAddr.Value))
                                return false;
                            else
                                seenAddresses.Add(oldAddr.Value);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds one key per device from its PC interface and its RS485 or Modbus address, and
        /// returns false on the first repeated key. With slot parameters, Slot1 is used unless
        /// Slot1_PluggedModule is 0 and Slot2_PluggedModule exists, and the device counts only when
        /// the chosen module value is 1. Devices without Slot1_PluggedModule are always checked
        /// using ModbusAddress.
        /// </summary>
        private static bool CheckRS485Address(object entity) {
           
            Project prj = entity as Project;

            List<object> seenAddresses = new List<object>();
            string moduleName = "";
            Property oldAddr;
            bool chkAddress;
            string Addressvalue;
            
            foreach(MeasuringDevice tmp in prj.MeasuringDeviceList.Values)
            {
                if (tmp.DeviceConfig != null && tmp.DeviceConfig.ParameterProvider != null)
                {
                    oldAddr = null;
                    chkAddress = false;
                    if (tmp.DeviceConfig.ParameterProvider.TryGetParameter("Slot1_PluggedModule", out oldAddr))
                    {
                        moduleName = "Slot1_PacRS485_Address";
                        if ((int)oldAddr.Value == 0)
                        {
                            if (tmp.DeviceConfig.ParameterProvider.TryGetParameter("Slot2_PluggedModule", out oldAddr))
                                moduleName = "Slot2_PacRS485_Address";
                        }

                        if (oldAddr != null && (int)oldAddr.Value == 1)
                            chkAddress = true;
                    }
                    else
                    {
                        moduleName = "ModbusAddress";
                        chkAddress = true;
                    }

                    if (chkAddress)
                    {
                        if (tmp.DeviceConfig.ParameterProvider.TryGetParameter("PCInterface", out oldAddr))
                        {
                            // The key starts with the PCInterface value, or for OverSerialGateway
                            // with that prefix plus the SerialGateway value, so equal addresses
                            // behind different interfaces or gateways do not clash. Example:
                            // interface X with address 5 gives X_5, and gateway G with address 5
                            // gives OverSerialGateway_G_5. If SerialGateway is missing, the prefix
                            // stays empty and the key is _5.
                            Addressvalue = string.Empty;
                            if (oldAddr.ValueString == "OverSerialGateway")
                            {
                                //SerialGateWay
                                if (tmp.DeviceConfig.ParameterProvider.TryGetParameter("SerialGateway", out oldAddr))
                                {
                                    Addressvalue = "OverSerialGateway_" + oldAddr.ValueString;
                                }
                            }
                            else
                            {
                                Addressvalue = oldAddr.ValueString;
                            }
                            
                            // A device whose chosen address parameter is missing is skipped
                            // without being recorded.
                            if (!tmp.DeviceConfig.ParameterProvider.TryGetParameter(moduleName, out oldAddr))
                                continue;
                            Addressvalue = Addressvalue + "_" + oldAddr.ValueString;
                            if (seenAddresses.Contains(Addressvalue))
                                return false;
                            else
                                seenAddresses.Add(Addressvalue);
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Gets the configuration of a device of the actual project.
        /// </summary>
        /// <param name="idDevice">The ID of the device, identical with the key
        /// of the hashtable containing all devices of a project.</param>
        /// <returns>The device configuration, or null if there is no actual project or no such device.</returns>
        public static IDeviceConfig GetDeviceConfig(int idDevice)
        {
            if(ActualProject != null)
            {
                Device foundDevice = ActualProject.GetDeviceByID(idDevice);
                if(foundDevice != null)
                {
                    return foundDevice.DeviceConfig;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Collects each measuring device of ActualProject whose driver reports IsSerialGateway, in
        /// MeasuringDeviceList order. Returns null rather than an empty list when there is no
        /// actual project or no gateway, so callers must check for null.
        /// </summary>
        public static List<Device> GetSerialGateways() {
            List<Device> devGateway = null;

            if (ActualProject != null)
            {
                IDeviceDriver driver;
                foreach (MeasuringDevice tmpDevice in ActualProject.MeasuringDeviceList.Values)
                {
                    driver = tmpDevice.DeviceDriver;
                    if (driver.IsSerialGateway())
                    {
                        if (devGateway == null)
                        {                        
                            devGateway = new List<Device>();
                        }
                        devGateway.Add(tmpDevice);                        
                    }
                    
                }

            }
            return devGateway;
        }
    }
}
