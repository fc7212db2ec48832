/*
 * Converts a binary-serialized project into an XML file named OldProject.xml, written to the same
 * folder the project was read from. Main takes the folder and file name from the arguments, opens
 * the project and passes it to ExtractProject. ExtractProject builds one SPCFGProject root with
 * three children in a fixed order: MeasuringDeviceList, DeviceModuleList and HWTree. Devices and
 * modules become elements whose children hold their data in a "Value" attribute. Module
 * configurations are deserialized from their stored data contract and written back as XML text.
 * Any exception ends the run with its message on the console and exit code -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC3200;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System.Collections;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;

namespace Base.VersionConverterForOldVersion
{
    class Program
    {
        /// <summary>
        /// Returns 0 on success and -1 on any exception. A call with fewer than two arguments
        /// throws IndexOutOfRangeException at args[0] or args[1], and the catch below handles that
        /// the same way.
        /// </summary>
        static int Main(string[] args)
        {
            try
            {
                Siemens.Automation.PMC.Base.DOM.Framework.BinarySerializer serializer = new Siemens.Automation.PMC.Base.DOM.Framework.BinarySerializer();
                // args[0] is the folder and args[1] the file name inside it; the output XML is
                // written to that same folder.
                string path = args[0];
                string filename = args[1];

                // The combined path is checked before the serializer opens it. The exception is
                // built without a message, so the console shows the framework's default
                // FileNotFoundException text.
                if (!File.Exists(Path.Combine(path, filename)))
                {
                    throw new System.IO.FileNotFoundException();
                }

                // OpenProjectBase takes the file name first and the folder second, the reverse of
                // the argument order.
                ProjectBase projectBase = serializer.OpenProjectBase(filename, path);

                ExtractProject(projectBase, path);
            }
            catch (Exception exc)
            {
                // Write adds no trailing newline; the -1 exit code is what signals failure to a
                // calling process.
                Console.Write(exc.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Builds the whole document in memory and saves it once at the end. XmlDocument.Save
        /// replaces any existing OldProject.xml in storagePath, so an exception before that point
        /// leaves any existing OldProject.xml unchanged.
        /// </summary>
        static void ExtractProject(ProjectBase oldProject, string storagePath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The root has an empty prefix and namespace, so no xmlns is written. It is the
            // document's only child because no declaration node is added, which is why
            // ChildNodes.Item(0) below always returns it.
            XmlElement rootElem = xmlDoc.CreateElement("", "SPCFGProject", "");
            xmlDoc.AppendChild(rootElem);
            
            //MeasuringDevice list
            XmlElement measuringDeviceList = xmlDoc.CreateElement("MeasuringDeviceList");
            // Elements appear in the enumeration order of the list's Values collection.
            foreach (MeasuringDevice measuringDevice in oldProject.MeasuringDeviceList.Values)
            {
                measuringDeviceList.AppendChild(CreateXMLNodeForMeasuringDevice(measuringDevice, xmlDoc));
            }
            
            xmlDoc.ChildNodes.Item(0).AppendChild(measuringDeviceList);

            //DeviceModule list
            XmlElement deviceModuleList = xmlDoc.CreateElement("DeviceModuleList");
            foreach (DeviceModule deviceModule in oldProject.DeviceModuleList.Values)
            {
                deviceModuleList.AppendChild(CreateXMLNodeForDeviceModule(deviceModule, xmlDoc));
            }

            xmlDoc.ChildNodes.Item(0).AppendChild(deviceModuleList);
            
            // HWTree
            XmlElement hwTree = xmlDoc.CreateElement("HWTree");
            // CreateHardwareTreeElement already appends its Node to hwTree. Appending the returned
            // node again moves it to the end of the same parent, so hwTree still ends up with
            // exactly one Node child.
            hwTree.AppendChild(CreateHardwareTreeElement(xmlDoc, hwTree, oldProject.HWTree.Root));
            xmlDoc.ChildNodes.Item(0).AppendChild(hwTree);
            
            // Save xml
            xmlDoc.Save(Path.Combine(storagePath, "OldProject.xml"));
        }
        /// <summary>
        /// Writes Name, ID, Description, Configuration, DriverInfo and DeviceModuleType, in that
        /// order. The configuration data comes from deviceModule.Configuration, while
        /// DeviceModuleConfig is used only to pick which provider type to deserialize it as.
        /// </summary>
        static XmlElement CreateXMLNodeForDeviceModule(DeviceModule deviceModule, XmlDocument xmlDoc)
        {
            // Create nessesary nodes for device module
            XmlElement deviceModuleElem = xmlDoc.CreateElement("DeviceModule");
            XmlElement nameElem = xmlDoc.CreateElement("Name");
            XmlElement idElem = xmlDoc.CreateElement("ID");
            XmlElement descriptionElem = xmlDoc.CreateElement("Description");

            // Set attributes for device module node
            nameElem.SetAttribute("Value", deviceModule.Name);
            idElem.SetAttribute("Value", deviceModule.ID.ToString());
            descriptionElem.SetAttribute("Value", deviceModule.Description);

            string xmlConfiguration = string.Empty;
            string type = string.Empty;

            // The comparison uses the exact runtime type, so a subclass of either config class
            // matches neither branch. In that case Configuration and DeviceModuleType are still
            // written, with Value set to an empty string.
            if (deviceModule.DeviceModuleConfig.GetType() == typeof(RS485ModuleConfig))
            {
                // If the deserialized object is not an RS485ModuleParameterProvider, "as" yields
                // null. CreateRS485ModuleParameters then throws, and the whole conversion aborts
                // through Main's catch.
                RS485ModuleParameterProvider provider = SerializerHelpers.DeserializeObjectFromDataContract(typeof(RS485ModuleParameterProvider), deviceModule.Configuration) as RS485ModuleParameterProvider;
                RS485ModuleParameters rs485ModuleConfig = CreateRS485ModuleParameters(provider);
                // The serialized configuration is stored as an attribute string. When saved, its
                // markup characters are escaped, so it appears as text rather than as nested
                // elements.
                xmlConfiguration = SerializerHelpers.SerializeObjectToXML(rs485ModuleConfig);

                type = "RS485ModuleConfig";
            }
            else if (deviceModule.DeviceModuleConfig.GetType() == typeof(ProfibusModuleConfig))
            {
                ProfibusModuleParameterProvider provider = SerializerHelpers.DeserializeObjectFromDataContract(typeof(ProfibusModuleParameterProvider), deviceModule.Configuration) as ProfibusModuleParameterProvider;
                ProfibusModuleParameters profibusModuleConfig = CreateProfibusModuleParameters(provider);
                xmlConfiguration = SerializerHelpers.SerializeObjectToXML(profibusModuleConfig);

                type = "ProfibusModuleConfig";
            }

            XmlElement configurationElem = xmlDoc.CreateElement("Configuration");
            configurationElem.SetAttribute("Value", xmlConfiguration);

            // Create nessesary nodes for driver info
            XmlElement driverInfoElem = CreateDriverInfoElement(xmlDoc, deviceModule.DriverInfo);

            // The type string is a fixed literal chosen in the branches above; it is not taken
            // from GetType().Name.
            XmlElement deviceModuleTypeElem = xmlDoc.CreateElement("DeviceModuleType");
            deviceModuleTypeElem.SetAttribute("Value", type);

            // Append all nodes to device module configurable element
            deviceModuleElem.AppendChild(nameElem);
            deviceModuleElem.AppendChild(idElem);
            deviceModuleElem.AppendChild(descriptionElem);
            deviceModuleElem.AppendChild(configurationElem);
            deviceModuleElem.AppendChild(driverInfoElem);
            deviceModuleElem.AppendChild(deviceModuleTypeElem);


            return deviceModuleElem;
        }
        /// <summary>
        /// Uses the same Name/ID/Description layout as device modules, followed by
        /// DeviceParameterList and DriverInfo. There is no Configuration or type element here.
        /// </summary>
        static XmlElement CreateXMLNodeForMeasuringDevice(MeasuringDevice measuringDevice, XmlDocument xmlDoc)
        {
            // Create nessesary nodes for measuring device
            XmlElement measuringDeviceElem = xmlDoc.CreateElement("MeasuringDevice");
            XmlElement nameElem = xmlDoc.CreateElement("Name");
            XmlElement idElem = xmlDoc.CreateElement("ID");
            XmlElement descriptionElem = xmlDoc.CreateElement("Description");

            // Set attributes for measuring device node
            nameElem.SetAttribute("Value", measuringDevice.Name);
            idElem.SetAttribute("Value", measuringDevice.ID.ToString());
            descriptionElem.SetAttribute("Value", measuringDevice.Description);

            // Create DeviceParameterList node
            XmlElement deviceParameterListElem = CreateDeviceParameterListElement(measuringDevice, xmlDoc);

            // Create nessesary nodes for driver info
            XmlElement driverInfoElem = CreateDriverInfoElement(xmlDoc, measuringDevice.DriverInfo) ;
            
            // Append all nodes to measuring device configurable element

            measuringDeviceElem.AppendChild(nameElem);
            measuringDeviceElem.AppendChild(idElem);
            measuringDeviceElem.AppendChild(descriptionElem);
            measuringDeviceElem.AppendChild(deviceParameterListElem);
            measuringDeviceElem.AppendChild(driverInfoElem);

            
            return measuringDeviceElem;
        }

        /// <summary>
        /// Recursively create hardware tree
        /// </summary>
        /// <param name="xmlDoc">XmlDocument to create hardware tree xml element in.</param>
        /// <param name="parentElement">XmlElement of hardware tree root node.</param>
        /// <param name="root">HardwareTree model.</param>
        static XmlElement CreateHardwareTreeElement(XmlDocument xmlDoc, XmlElement parentElement, BaseNode root)
        {
            // Each tree node becomes a Node carrying only ConfigurableElementName, with children
            // nested depth-first in Children order. For example, root A with children B and C,
            // where B has child D, gives Node A containing Node B (which contains Node D) followed
            // by Node C. Recursion depth equals tree depth.
            XmlElement nodeElement = xmlDoc.CreateElement("Node");

            nodeElement.SetAttribute("ConfigurableElementName", root.Data.Name);

            // The node is attached to its parent here, which is what builds the nesting. The
            // recursive calls ignore the return value, and only the top-level caller uses it.
            parentElement.AppendChild(nodeElement);

            for (int i = 0; i < root.Children.Count; i++)
                CreateHardwareTreeElement(xmlDoc, nodeElement, root.Children[i]);

            return nodeElement;
        }

        /// <summary>
        /// Create DeviceParameter xml element by measuring device.
        /// </summary>
        /// <param name="measuringDevice">Project object.</param>
        /// <param name="xmlDoc">XmlDocument to create DeviceParameter xml element in.</param>
        static XmlElement CreateDeviceParameterListElement(MeasuringDevice measuringDevice, XmlDocument xmlDoc)
        {
            // If the provider yields no parameters, an empty DeviceParameterList element is
            // returned.
            XmlElement deviceParameterListElem = xmlDoc.CreateElement("DeviceParameterList");
            XmlElement deviceParameterElem = xmlDoc.CreateElement("DeviceParameter");

            // This is a non-generic enumerator. Each item is cast to IDeviceParameter, so an item
            // of another type throws InvalidCastException and aborts the conversion.
            IEnumerator paramsIterator = measuringDevice.DeviceConfig.ParameterProvider.GetParameters();
            
            while (paramsIterator.MoveNext())
            {
                // A fresh element is needed on each pass. Appending the same element again would
                // only move it, leaving a single DeviceParameter in the list.
                deviceParameterElem = xmlDoc.CreateElement("DeviceParameter");
                deviceParameterElem.SetAttribute("Name", ((IDeviceParameter)paramsIterator.Current).Name);
                // Value and ValueString are written through ToString, so a null Value or
                // ValueString throws NullReferenceException and ends the run via Main's catch.
                deviceParameterElem.SetAttribute("Value", ((IDeviceParameter)paramsIterator.Current).Value.ToString());
                deviceParameterElem.SetAttribute("ValueString", ((IDeviceParameter)paramsIterator.Current).ValueString.ToString());

                deviceParameterListElem.AppendChild(deviceParameterElem);
            }

            return deviceParameterListElem;
        }
        /// <summary>
        /// Builds a DriverInfo element with nine children, each holding one driver field as its
        /// Value attribute. They are appended in the fixed order of the region below.
        /// </summary>
        static XmlElement CreateDriverInfoElement(XmlDocument xmlDoc, DriverInfo driverInfo)
        {
            XmlElement driverInfoElem = xmlDoc.CreateElement("DriverInfo");
            XmlElement guidElem = xmlDoc.CreateElement("DriverGuid");
            XmlElement driverInfoGuidElem = xmlDoc.CreateElement("Guid");
            XmlElement nameElem = xmlDoc.CreateElement("Name");
            XmlElement descriptionElem = xmlDoc.CreateElement("Description");
            XmlElement devManElem = xmlDoc.CreateElement("DeviceManufacturer");
            XmlElement driverManElem = xmlDoc.CreateElement("DriverManufacturer");
            XmlElement versionElem = xmlDoc.CreateElement("Version");
            XmlElement imagElem = xmlDoc.CreateElement("Image");
            XmlElement entityTypeElem = xmlDoc.CreateElement("EntityTypeEnum");

            #region Set attributes for driver info xml element
            guidElem.SetAttribute("Value", driverInfo.DriverGuid.ToString());
            driverInfoGuidElem.SetAttribute("Value", driverInfo.DriverInfoGuid.ToString());
            nameElem.SetAttribute("Value", driverInfo.Name);
            descriptionElem.SetAttribute("Value", driverInfo.Description);
            devManElem.SetAttribute("Value", driverInfo.DeviceManufacturer);
            driverManElem.SetAttribute("Value", driverInfo.DriverManufacturer);
            versionElem.SetAttribute("Value", driverInfo.Version.ToString());
            imagElem.SetAttribute("Value", driverInfo.Version.ToString());
            // The DeviceType's ToString text is stored under the element name EntityTypeEnum.
            entityTypeElem.SetAttribute("Value", driverInfo.DeviceType.ToString());
            #endregion

            #region Build tree of driver info xml element
            driverInfoElem.AppendChild(guidElem);
            driverInfoElem.AppendChild(driverInfoGuidElem);
            driverInfoElem.AppendChild(nameElem);
            driverInfoElem.AppendChild(descriptionElem);
            driverInfoElem.AppendChild(devManElem);
            driverInfoElem.AppendChild(driverManElem);
            driverInfoElem.AppendChild(versionElem);
            driverInfoElem.AppendChild(imagElem);
            driverInfoElem.AppendChild(entityTypeElem);
            #endregion

            return driverInfoElem;
        }

        /// <summary>
        /// Each field is looked up by the enum member's ToString text, which is the member name,
        /// e.g. "BaudRate". The boxed Value is then cast directly. An unboxing cast to UInt32 only
        /// succeeds if the stored object is exactly a uint, so a boxed int throws
        /// InvalidCastException. The string casts pass null through unchanged. If GetParameter
        /// returns null for a name, reading Value throws NullReferenceException.
        /// </summary>
        static RS485ModuleParameters CreateRS485ModuleParameters(RS485ModuleParameterProvider moduleParamProvider)
        {
            // About rs485 please refer to the fields defined in 
            // "RS485ModuleParameterEnum" (26.06.2012).
            RS485ModuleParameters recentModuleConf = new RS485ModuleParameters() 
            {
                Address                 =   (UInt32)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Address).ToString()).Value, 
                BaudRate                =   (UInt32)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.BaudRate).ToString()).Value,
                DatabitsParityStopbits  =   (UInt32)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.DatabitsParityStopbits).ToString()).Value, 
                Im1AKZ                  =   (string)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Im1AKZ).ToString()).Value,
                Im1OKZ                  =   (string)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Im1OKZ).ToString()).Value, 
                Im2InstallationDate     =   (string)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Im2InstallationDate).ToString()).Value,
                Im3Descriptor           =   (string)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Im3Descriptor).ToString()).Value,
                Im4Signature            =   (string)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Im4Signature).ToString()).Value, 
                Name                    =   (string)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Name).ToString()).Value,
                Protocol                =   (UInt32)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.Protocol).ToString()).Value, 
                ResponseTime            =   (UInt32)moduleParamProvider.GetParameter((RS485ModuleParameterEnum.ResponseTime).ToString()).Value
            };

            return recentModuleConf;
        }

        /// <summary>
        /// Only Im0HardwareRevision and ProfibusAddress use Convert.ToUInt32, which accepts any
        /// convertible value. For example, a boxed int 5 or the string "5" both give 5u, a null
        /// Value gives 0, and a negative number throws OverflowException. All other fields are
        /// direct string casts, as in the RS485 mapping.
        /// </summary>
        static ProfibusModuleParameters CreateProfibusModuleParameters(ProfibusModuleParameterProvider moduleParamProvider)
        {
            // About profibus module please refer to the fields defined in 
            // "ProfibusModuleParameterEnum" (28.06.2012).
            ProfibusModuleParameters recentModuleConf = new ProfibusModuleParameters()
            {
                Im0HardwareRevision         =   Convert.ToUInt32(moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0HardwareRevision).ToString()).Value),
                Im0ImSupported              =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0ImSupported).ToString()).Value,
                Im0ImVersion                =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0ImVersion).ToString()).Value,  
                Im0ManufacturerId           =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0ManufacturerId).ToString()).Value, 
                Im0OrderId                  =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0OrderId).ToString()).Value,
                Im0ProfileId                =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0ProfileId).ToString()).Value,
                Im0ProfileSpecificType      =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0ProfileSpecificType).ToString()).Value,
                Im0RevisionCounter          =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0RevisionCounter).ToString()).Value, 
                Im0SerialNumber             =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0SerialNumber).ToString()).Value, 
                Im0SoftwareRevision         =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im0SoftwareRevision).ToString()).Value, 
                Im1AKZ                      =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im1AKZ).ToString()).Value,
                Im1OKZ                      =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im1OKZ).ToString()).Value,
                Im2InstallationDate         =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im2InstallationDate).ToString()).Value,
                Im3Descriptor               =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im3Descriptor).ToString()).Value,
                Im4Signature                =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Im4Signature).ToString()).Value,
                Name                        =   (string)moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.Name).ToString()).Value,
                ProfibusAddress             =   Convert.ToUInt32(moduleParamProvider.GetParameter((ProfibusModuleParameterEnum.ProfibusAddress).ToString()).Value)
            };

            return recentModuleConf;
        }

    }
}
