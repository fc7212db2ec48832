/*
 * Converts a version 1.x project, read from OldProject.xml in the workspace folder, into a newly
 * created version 2.0 project and saves it as a .spl file. Main goes through three sections of the
 * old XML in a fixed order. First it builds measuring devices and adds them to the project. Then
 * it collects device modules into a dictionary keyed by name. Last, it resolves hardware-tree
 * entries against both, applies module settings to the matching device and attaches a tree node.
 * Device parameters are renamed through the old-to-new key table in ParametersMatching.xml and
 * converted one value at a time, and most per-item failures are printed to the console and skip
 * only that item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.IO;
using Siemens.Automation.PMC.Base.Util;

namespace Base.VersionConverterForNewVersion
{
    /// <summary>
    /// Holds an RS485 module's settings, deserialized from the Configuration string kept in a
    /// DeviceModuleContainer; SetConfigurationForRS485Module reads Protocol, Address, BaudRate and
    /// ResponseTime from it.
    /// </summary>
    [Serializable]
    public class RS485ModuleParameters
    {
        public string Name;
        public uint Protocol;
        public uint Address;
        public uint BaudRate;
        public uint DatabitsParityStopbits;
        public uint ResponseTime;
        public string Im1AKZ;
        public string Im1OKZ;
        public string Im2InstallationDate;
        public string Im3Descriptor;
        public string Im4Signature;
    }

    /// <summary>
    /// Holds a Profibus module's identification and address data, deserialized from a module's
    /// Configuration string; SetConfigurationForProfibusModule copies it into the
    /// Slot1_PacProfibusDB parameters.
    /// </summary>
    [Serializable]
    public class ProfibusModuleParameters
    {
        public string Name;
        public string Im0ManufacturerId;
        public string Im0OrderId;
        public string Im0SerialNumber;
        public uint Im0HardwareRevision;
        public string Im0SoftwareRevision;
        public string Im0RevisionCounter;
        public string Im0ProfileId;
        public string Im0ProfileSpecificType;
        public string Im0ImVersion;
        public string Im0ImSupported;
        public string Im1AKZ;
        public string Im1OKZ;
        public string Im2InstallationDate;
        public string Im3Descriptor;
        public string Im4Signature;
        public uint ProfibusAddress;
    }

    class Program
    {
        /// <summary>
        /// Positions of child elements inside an old device or module element, and every value is
        /// taken from that child's first attribute. Measuring devices use positions 0 to 4, while
        /// device modules use 0, 2, 3 and 5, so the same index points at the same kind of child in
        /// both layouts.
        /// </summary>
        private const int DEVICE_NAME_INDEX = 0;
        private const int DEVICE_ID_INDEX = 1;
        private const int DEVICE_DESCRIPTION_INDEX = 2;
        private const int DEVICE_CONFIGURATION_INDEX = 3;
        private const int DEVICE_DRIVERINFO_INDEX = 4;
        private const int DEVICE_DEVICEMODULETYPE_INDEX = 5;

        /// <summary>
        /// Expects three arguments: workspace folder, project name and project description. If
        /// there are fewer, or if any top-level section of the old XML is missing, the outer catch
        /// prints the message and nothing is saved.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // The workspace folder is used twice: as the place for the new project and as the
                // folder that must contain OldProject.xml.
                string workspacePath = args[0];
                string projectName = args[1];
                string projectDescription = args[2];
                Dictionary<string, DeviceModuleContainer> deviceModuleDictionary = new Dictionary<string, DeviceModuleContainer>();

                //create a DataContractSerializerConfiguration class
                //this class provides methods to create the new project and serialize the project to file
                DataContractSerializerCfg dataContractSerializerCfg = new DataContractSerializerCfg();
                //create a new project version 2.0
                Project storageRootProject = dataContractSerializerCfg.CreateProject(ProductTypeEnum.PAC3200, projectName, "new version 2.0 with datacontract", workspacePath, projectDescription);

                string oldProjectPath = Path.Combine(workspacePath, @"OldProject.xml");
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the old file.
                doc.XmlResolver = null;
                // The new project already exists in memory at this point, but returning here skips
                // the save, so no .spl file is written when the old file is absent.
                if (File.Exists(oldProjectPath) == false) return;
                doc.Load(oldProjectPath);
                //create all devices from the version 1.x project and add it to the new project
                XmlNodeList measuringDeviceList = doc.GetElementsByTagName("MeasuringDeviceList");
                // Item(0) is the first MeasuringDeviceList element. If there is none, it is null
                // and the next line throws into the outer catch.
                XmlNodeList devices = measuringDeviceList.Item(0).ChildNodes;
                foreach (XmlNode device in devices)
                {
                    CreateDeviceAndAddToProject(device, storageRootProject);
                }

                // Modules are gathered only after all devices are in the project, because
                // CreateHardwareTree needs both: devices are looked up by name in the project, and
                // modules in this dictionary.
                XmlNodeList deviceMobuleList = doc.GetElementsByTagName("DeviceModuleList");
                XmlNodeList deviceMobules = deviceMobuleList.Item(0).ChildNodes;
                foreach (XmlNode deviceModule in deviceMobules)
                {
                    CreateDeviceModuleAndAddToDictionary(deviceModule, deviceModuleDictionary);
                }
                //hardwaretree
                XmlNodeList hWTreeList = doc.GetElementsByTagName("HWTree");
                // The tree's top-level entries are the children of the first child of the HWTree
                // element, and each one becomes a node directly under Root.
                XmlNode treeNode = hWTreeList.Item(0).ChildNodes.Item(0);
                for (int i = 0; i < treeNode.ChildNodes.Count; i++)
                {
                    CreateHardwareTree(treeNode.ChildNodes.Item(i), storageRootProject.HWTree.Root, storageRootProject, deviceModuleDictionary);
                }

                //save project to file
                dataContractSerializerCfg.SaveProjectBase(storageRootProject, storageRootProject.StoragePath, storageRootProject.StorageName + ".spl");
                // Reached only if every step above finished without an exception escaping to the
                // outer catch, so a project is closed only after it was saved.
                dataContractSerializerCfg.CloseProject(storageRootProject);
            }
            catch (Exception ex)
            {
                // Only the message is printed. The partly built project is neither saved nor
                // closed on this path.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Reads one old device element by position, builds its DriverInfo and a
        /// PACMeasuringDevice, maps its configuration children through
        /// SetMeasuringDeviceParameters, and only then adds the device to the project.
        /// </summary>
        private static void CreateDeviceAndAddToProject(XmlNode deviceNode, Project newProject)
        {
            try
            {
                string deviceName = string.Empty;
                string deviceId = string.Empty;
                string deviceDescription = string.Empty;
                string ownerID = string.Empty;
                string type = string.Empty;
                string name = string.Empty;
                string version = string.Empty;
                string description = string.Empty;
                string groupName = string.Empty;
                string hexPageSize = string.Empty;
                string additionalInfo1 = string.Empty;
                string additionalInfo2 = string.Empty;
                // The name, id and description are the first attribute values of children 0, 1 and
                // 2. deviceId is read but not passed on to the new device.
                deviceName = deviceNode.ChildNodes.Item(DEVICE_NAME_INDEX).Attributes.Item(0).Value;
                deviceId = deviceNode.ChildNodes.Item(DEVICE_ID_INDEX).Attributes.Item(0).Value;
                deviceDescription = deviceNode.ChildNodes.Item(DEVICE_DESCRIPTION_INDEX).Attributes.Item(0).Value;
                // The driver-info children must appear in this fixed order. Child 0 and child 1
                // must parse as Guid values, and child 6 must parse as a Version such as "1.0" or
                // "2.1.3", or the constructor call throws.
                XmlNodeList driverInfoList = deviceNode.ChildNodes.Item(DEVICE_DRIVERINFO_INDEX).ChildNodes;
                ownerID = driverInfoList.Item(0).Attributes.Item(0).Value;
                type = driverInfoList.Item(1).Attributes.Item(0).Value;
                name = driverInfoList.Item(2).Attributes.Item(0).Value;
                version = driverInfoList.Item(3).Attributes.Item(0).Value;
                hexPageSize = driverInfoList.Item(4).Attributes.Item(0).Value;
                groupName = driverInfoList.Item(5).Attributes.Item(0).Value;
                description = driverInfoList.Item(6).Attributes.Item(0).Value;
                additionalInfo1 = driverInfoList.Item(7).Attributes.Item(0).Value;
                additionalInfo2 = driverInfoList.Item(8).Attributes.Item(0).Value;

                // MessDevice AirWay Device Type
                string airwayDeviceTypeInfo = "7KM2112-0BA00-3AA0  ";
                //Build Driver Info
                DriverInfo driverInfo = new DriverInfo(airwayDeviceTypeInfo.ToString(), new Guid(ownerID), new Guid(type), name, version, hexPageSize, groupName, new Version(description), null, DeviceEntityTypeEnum.PAC3200);
                //Create MessDevice
                PACMeasuringDevice messDevice = new PACMeasuringDevice(deviceName, deviceDescription, driverInfo);
                //set messdevice config 
                SetMeasuringDeviceParameters(messDevice, deviceNode.ChildNodes.Item(DEVICE_CONFIGURATION_INDEX).ChildNodes);
                // Any exception above, such as a bad Guid, a missing child or a duplicate key in
                // the matching file, lands in the catch before this line. The device is then
                // absent, and CreateHardwareTree later finds nothing under its name and skips it.
                newProject.AddEntity(messDevice);
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }

        /// <summary>
        /// Reads name, description, configuration text and module type from one old module element
        /// and stores them, unconverted, for CreateHardwareTree to apply later.
        /// </summary>
        private static void CreateDeviceModuleAndAddToDictionary(XmlNode deviceNode, Dictionary<string, DeviceModuleContainer> deviceModuleDictionary)
        {
            try
            {
                string deviceName = string.Empty;
                string deviceDescription = string.Empty;
                string deviceConfiguration = string.Empty;
                string deviceMobuleType = string.Empty;
                deviceName = deviceNode.ChildNodes.Item(DEVICE_NAME_INDEX).Attributes.Item(0).Value;
                deviceDescription = deviceNode.ChildNodes.Item(DEVICE_DESCRIPTION_INDEX).Attributes.Item(0).Value;
                deviceConfiguration = deviceNode.ChildNodes.Item(DEVICE_CONFIGURATION_INDEX).Attributes.Item(0).Value;
                deviceMobuleType = deviceNode.ChildNodes.Item(DEVICE_DEVICEMODULETYPE_INDEX).Attributes.Item(0).Value;
                DeviceModuleContainer container = new DeviceModuleContainer(deviceName, deviceDescription, deviceConfiguration, deviceMobuleType);
                // Keyed by container name. A second module with the same name makes Add throw, so
                // the first one is kept and the duplicate is only reported.
                deviceModuleDictionary.Add(container.Name, container);
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }

        /// <summary>
        /// Deserializes Profibus settings and writes them to the device's Slot1 parameters. Any
        /// failure, including a null device or failed deserialization, is caught and printed, so
        /// the parameters set before the failure remain on the device.
        /// </summary>
        private static void SetConfigurationForProfibusModule(Device device, string configuration)
        {
            try
            {
                Property property = null;
                object firmwareRevision = null;
                ProfibusModuleParameters profibusParameters = SerializerHelpers.DeserializeObjectFromXML(typeof(ProfibusModuleParameters), configuration) as ProfibusModuleParameters;
                // Slot1_PluggedModule is written as 2 here and as 1 in
                // SetConfigurationForRS485Module.
                device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PluggedModule", 2);
                // The uint is narrowed without a range check, so 70000 becomes 4464 (70000 −
                // 65536).
                device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PROFIBUSAddress", (ushort)profibusParameters.ProfibusAddress);
                device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_ManufacturerID", (ushort)0x2a);//Siemens
                device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_OrderNumber", profibusParameters.Im0OrderId);
                device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_SerialNumber", profibusParameters.Im0SerialNumber);
                device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_HardwareRevision", (ushort)profibusParameters.Im0HardwareRevision);
                // The firmware revision is converted by the target parameter's own
                // ConvertFromString. It is written only when the parameter exists and the
                // conversion returned a value.
                property = device.DeviceConfig.ParameterProvider.GetParameter("Slot1_PacProfibusDB_FirmwareRevision");
                if (property != null)
                    firmwareRevision = property.ConvertFromString(profibusParameters.Im0SoftwareRevision);
                if (firmwareRevision != null)
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_FirmwareRevision", firmwareRevision);
                // Empty strings leave the target parameter unchanged. A null field is not equal to
                // "" and is passed on, and Convert.ToUInt16 turns null into 0.
                if (profibusParameters.Im0ProfileId != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_ProfileIdentifier", Convert.ToUInt16(profibusParameters.Im0ProfileId));
                if (profibusParameters.Im0ProfileSpecificType != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_ProfileSpecificType", Convert.ToUInt16(profibusParameters.Im0ProfileSpecificType));
                if (profibusParameters.Im0ImSupported != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_IMSupportedData", Convert.ToUInt16(profibusParameters.Im0ImSupported));
                if (profibusParameters.Im1AKZ != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_PlantIdentifier", profibusParameters.Im1AKZ);
                if (profibusParameters.Im1OKZ != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_LocationIdentifier", profibusParameters.Im1OKZ);
                if (profibusParameters.Im2InstallationDate != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_InstallationDate", profibusParameters.Im2InstallationDate);
                if (profibusParameters.Im3Descriptor != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_Comment", profibusParameters.Im3Descriptor);
                if (profibusParameters.Im4Signature != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_Signature", profibusParameters.Im4Signature);
                if (profibusParameters.Im0RevisionCounter != "")
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacProfibusDB_RevisionCounter", profibusParameters.Im0RevisionCounter);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Deserializes RS485 settings and writes them to Slot1. There is no local try, so any
        /// exception propagates to CreateHardwareTree's catch and the tree node for that element is
        /// not added.
        /// </summary>
        private static void SetConfigurationForRS485Module(Device device, string configuration)
        {
            RS485ModuleParameters rs485Parameters = SerializerHelpers.DeserializeObjectFromXML(typeof(RS485ModuleParameters), configuration) as RS485ModuleParameters;
            device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PluggedModule", 1);
            device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacRS485_Address", rs485Parameters.Address);
            device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacRS485_BaudRate", rs485Parameters.BaudRate);
            // Old protocol codes 0 and 1 are written as 1 and 0 respectively. Any other old code
            // leaves Slot1_PacRS485_Protocol unchanged.
            if (rs485Parameters.Protocol == 0)
                device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacRS485_Protocol", 1);
            else
                if (rs485Parameters.Protocol == 1)
                    device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacRS485_Protocol", 0);
            device.DeviceConfig.ParameterProvider.SetParameter("Slot1_PacRS485_ResponseTime", rs485Parameters.ResponseTime);
        }

        /// <summary>
        /// Looks up the project element named by a tree entry. If the entry's first child names a
        /// known module, that module's configuration is applied to the element. A node for the
        /// element is then added under parentNode. This method does not recurse, so children beyond
        /// the first are not visited.
        /// </summary>
        private static void CreateHardwareTree(XmlNode elementXmlNode, BaseNode parentNode, Project newProject, Dictionary<string, DeviceModuleContainer> deviceModuleDictionary)
        {
            try
            {
                string configurableElemntName = (elementXmlNode as XmlElement).GetAttribute("ConfigurableElementName");
                ConfigurableElement element = newProject.GetElementByName(configurableElemntName);
                // Entries whose element was never added to the project, for example because device
                // creation failed, are skipped with no node.
                if (element == null) return;
                if (elementXmlNode.ChildNodes.Count > 0)
                {
                    // The first child's ConfigurableElementName is treated as the module
                    // reference. The module itself does not become a tree node.
                    string deviceModuleName = (elementXmlNode.ChildNodes.Item(0) as XmlElement).GetAttribute("ConfigurableElementName");
                    if (deviceModuleDictionary.ContainsKey(deviceModuleName))
                    {
                        // The module type text must match exactly. Any other type value means no
                        // configuration is applied, but the node is still added.
                        if (deviceModuleDictionary[deviceModuleName].ModuleType == "ProfibusModuleConfig")
                        {
                            SetConfigurationForProfibusModule(element as Device, deviceModuleDictionary[deviceModuleName].Configuration);
                        }
                        else
                            if (deviceModuleDictionary[deviceModuleName].ModuleType == "RS485ModuleConfig")
                            {
                                SetConfigurationForRS485Module(element as Device, deviceModuleDictionary[deviceModuleName].Configuration);
                            }
                    }
                }
                // The node is created after configuration, so an exception while configuring
                // prevents the node from being added.
                BaseNode node = new BaseNode(element);
                parentNode.Add(node);
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }

        /// <summary>
        /// Renames each old parameter through the key table and converts its text value to what the
        /// new parameter expects, then writes it. Each parameter has its own try, so one bad value
        /// does not stop the rest.
        /// </summary>
        private static void SetMeasuringDeviceParameters(MeasuringDevice device, XmlNodeList deviceParameterList)
        {
            #region MatchingKeys
            // The path is relative, so the file is looked up in the process's current directory.
            // It is reloaded for every device. If it is absent, the device keeps its default
            // parameters.
            string matchingParametersDoc = "ParametersMatching.xml";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(matchingParametersDoc) == false) return;
            doc.Load(matchingParametersDoc);
            XmlNodeList matchingParametersList = doc.GetElementsByTagName("DeviceParameterMatchingList");
            Dictionary<string, string> matchingKeyValueDictionary = new Dictionary<string, string>();
            foreach (XmlNode matchingkeyNode in matchingParametersList.Item(0).ChildNodes)
            {
                // add key value pair to dictionary
                if ((matchingkeyNode as XmlElement).GetAttribute("NewKey") != string.Empty)
                {
                    // Rows with an empty NewKey are left out, so those old parameters are dropped.
                    // A repeated OldKey makes Add throw outside the per-parameter try, which
                    // aborts the whole device in CreateDeviceAndAddToProject.
                    matchingKeyValueDictionary.Add((matchingkeyNode as XmlElement).GetAttribute("OldKey"), (matchingkeyNode as XmlElement).GetAttribute("NewKey"));
                }
            }
            #endregion
            #region Set Device Parameter
            foreach (XmlNode parameterNode in deviceParameterList)
            {
                string name = (parameterNode as XmlElement).GetAttribute("Name");
                string value = (parameterNode as XmlElement).GetAttribute("Value");
                // Old parameters with no mapping are ignored.
                if (matchingKeyValueDictionary.ContainsKey(name))
                {
                    string validName = matchingKeyValueDictionary[name];
                    try
                    {
                        // Boolean texts become "0"/"1" before any other rule, which is why the
                        // DemandSync and DigitalInputPulseUnit cases compare against "1".
                        if (value == "False") value = "0";
                        else if (value == "True") value = "1";
                        // Drops the first character of the old text, so "X2" becomes "2". An empty
                        // value throws and is reported.
                        if (validName == "ConnectionType") value = value.Substring(1);
                        object validValue = null;
                        if (validName == "IPAddress" || validName == "SubnetMask" || validName == "Gateway")
                        {
                            // A malformed address gives null here, which then falls through to
                            // Convert.ToInt32 on dotted text, throws and is reported.
                            validValue = ConvertIPAddressToUInt32(value);
                        }
                        else
                        {
                            switch (validName)
                            {
                                case "Protocol":
                                    {
                                        // Other protocol texts leave validValue null. The numeric
                                        // fallback then either parses the text or throws.
                                        if (value == "MODBUSTCP") validValue = 0;
                                        else if (value == "SEABUS") validValue = 1;
                                        break;
                                    }
                                // Both old flags are folded into one DemandSyncMode value: Bus set
                                // gives 1, DI set gives 2 and unset gives 0. Both old keys write
                                // the same new key, so whichever appears later in the list decides
                                // the final value.
                                case "DemandSyncModeBus":
                                case "DemandSyncModeDI":
                                    {
                                        #region Create new Parameter
                                        if (value == "1")
                                        {
                                            if (validName == "DemandSyncModeBus") validValue = 1;
                                            else if (validName == "DemandSyncModeDI") validValue = 2;
                                        }
                                        else
                                            validValue = 0;
                                        validName = "DemandSyncMode";
                                        #endregion
                                        break;
                                    }
                                case "ManufacturerID":
                                    {
                                        // The old value is ignored, and the constant is written as
                                        // a ushort.
                                        validValue = (ushort)0x2a; //Siemens
                                        break;
                                    }
                                case "DigitalInputPulseUnit":
                                    {
                                        // "1" maps to 2. Any other value leaves null, so the
                                        // numeric fallback writes it unchanged, for example "0"
                                        // becomes 0.
                                        if (value == "1")
                                        {
                                            validValue = 2;
                                        }
                                        break;
                                    }
                                case "MACAddress":
                                    {
                                        string text = string.Empty;
                                        // Inserts a dash after every two characters:
                                        // "AABBCCDDEEFF" becomes "AA-BB-CC-DD-EE-FF". Text shorter
                                        // than ten characters makes Insert throw, and the error is
                                        // reported.
                                        value = value.Insert(2, "-");
                                        value = value.Insert(5, "-");
                                        value = value.Insert(8, "-");
                                        value = value.Insert(11, "-");
                                        value = value.Insert(14, "-");
                                        validValue = device.DeviceConfig.ParameterProvider.GetParameter(validName).ConvertFromString(value, out text);
                                        break;
                                    }
                                default:
                                    {
                                        string text = string.Empty;
                                        // If the new key has no parameter, GetParameter gives null
                                        // and the call throws into the catch below.
                                        validValue = device.DeviceConfig.ParameterProvider.GetParameter(validName).ConvertFromString(value, out text);
                                        break;
                                    }

                            }
                        }
                        // Anything still null is parsed as a plain integer. Non-numeric text
                        // throws, and the parameter is left unset.
                        if (validValue == null)
                            validValue = Convert.ToInt32(value);

                        device.DeviceConfig.ParameterProvider.SetParameter(validName, validValue);

                    }
                    catch (Exception e)
                    {
                        Console.Write(e.Message);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Turns dotted IPv4 text into the number stored in IPAddress.Address. It returns null when
        /// any of the first four parts is not a byte value, and throws when there are fewer than
        /// four parts. Parts after the fourth are ignored.
        /// </summary>
        public static object ConvertIPAddressToUInt32(string text)
        {
            var strNumbers = text.Split('.');
            var binary = new byte[4];
            for (var i = 0; i < 4; i++)
            {
                if (!byte.TryParse(strNumbers[i], out binary[i]))
                {
                    return null;
                }
            }

            // Rebuilds the text from the parsed bytes, so padded parts like "010" are written as
            // "10" before IPAddress parses it.
            text = string.Format("{0}.{1}.{2}.{3}", binary[0].ToString(), binary[1].ToString(), binary[2].ToString(), binary[3].ToString());
            System.Net.IPAddress ipAddress = null;
            if (!System.Net.IPAddress.TryParse(text, out ipAddress))
            {
                return null;
            }

            return Convert.ToUInt32(ipAddress.Address);
        }
    }
}
