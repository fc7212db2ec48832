/*
 * Converts an older project into one XML document holding its measuring devices, folders and
 * hardware tree. Main reads the paths from the command line, checks that the project file exists,
 * loads it through OpenProjectBase and passes the result to ExtractProject. ExtractProject builds
 * a root SPCFGProject element with three sections in the order DeviceList, FolderList and HWTree,
 * then saves it. The helper methods create every element through the one shared XmlDocument. Any
 * exception thrown along the way reaches Main, which prints the message, waits for console input
 * and returns -1; success returns 0.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using System.IO;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.VersionConverterFromVersion2_0
{
    /// <summary>
    /// Holds no state; each helper is handed the XmlDocument to create elements with, because a
    /// node created by one XmlDocument cannot be appended to another.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Expects three arguments: the source directory, the project file path relative to it and
        /// the output file path. With fewer than three, indexing args throws, and the catch turns
        /// that into exit code -1.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                var conf = new DataContractSerializerCfg();
                // arg0: sourcePath
                // arg1: filePath
                // arg2: outputPath
                string sourcePath = args[0];
                string filePath = args[1];
                string outputPath = args[2];
                // The paths are combined only for this check; for example, source "C:\proj" and
                // file "a.prj" test "C:\proj\a.prj". A rooted filePath makes Path.Combine ignore
                // sourcePath.
                if (!File.Exists(Path.Combine(sourcePath, filePath)))
                {
                    // Thrown without a message, so Main prints the exception's default text.
                    throw new FileNotFoundException();
                }
                else
                {
                    Console.WriteLine("Project file version control...");
                    ExtractProject(conf.OpenProjectBase(filePath, sourcePath), outputPath);
                }
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
                Console.Read();
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The root element is the document's only child, so ChildNodes.Item(0) below always refers
        /// to it. Devices and folders appear in the enumeration order of their Values collections.
        /// </summary>
        private static void ExtractProject(ProjectBase oldProject, string outputFileName)
        {
            // From ProjectBase to ".spcfg"
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootNode = xmlDoc.CreateElement("", "SPCFGProject", "");
            xmlDoc.AppendChild(rootNode);

            XmlElement deviceListNode = xmlDoc.CreateElement("DeviceList");
            foreach (MeasuringDevice md in oldProject.MeasuringDeviceList.Values)
            {
                deviceListNode.AppendChild(CreateXMLNodeForMeasuringDevice(md, xmlDoc));
            }

            xmlDoc.ChildNodes.Item(0).AppendChild(deviceListNode);

            XmlElement folderListNode = xmlDoc.CreateElement("FolderList");
            foreach (Folder item in oldProject.FolderList.Values)
            {
                folderListNode.AppendChild(CreateXMLNodeForFolder(item, xmlDoc));
            }

            xmlDoc.ChildNodes.Item(0).AppendChild(folderListNode);

            XmlElement hwTreeNode = xmlDoc.CreateElement("HWTree");
            // The helper already appends its Node to hwTreeNode, so appending the same node again
            // moves it rather than copying it, and HWTree ends up with one Node child. If HWTree
            // is not a TreeModel, the cast throws InvalidCastException and the conversion ends in
            // Main.
            hwTreeNode.AppendChild(CreateHardwareTreeElement(xmlDoc, hwTreeNode, ((TreeModel)oldProject.HWTree).Root));
            xmlDoc.ChildNodes.Item(0).AppendChild(hwTreeNode);

            // Save creates the output file or overwrites an existing one at that path.
            xmlDoc.Save(outputFileName);
        }

        /// <summary>
        /// Writes only the folder name, giving the shape &lt;Folder&gt;&lt;Name
        /// Value="..."/&gt;&lt;/Folder&gt;.
        /// </summary>
        private static XmlElement CreateXMLNodeForFolder(Folder folder, XmlDocument xmlDoc)
        {
            XmlElement folderElement = xmlDoc.CreateElement("Folder");
            XmlElement nameElement = xmlDoc.CreateElement("Name");
            nameElement.SetAttribute("Value", folder.Name);
            folderElement.AppendChild(nameElement);
            return folderElement;
        }

        private static XmlElement CreateXMLNodeForMeasuringDevice(MeasuringDevice measuringDevice, XmlDocument xmlDoc)
        {
            // Creation of full MeasuringDevice node
            XmlElement measuringDeviceElement = xmlDoc.CreateElement("MeasuringDevice");

            XmlElement nameElement = xmlDoc.CreateElement("Name");
            XmlElement idElement = xmlDoc.CreateElement("ID");
            XmlElement typeElement = xmlDoc.CreateElement("Type");
            XmlElement descriptionElement = xmlDoc.CreateElement("Description");
            nameElement.SetAttribute("Value", measuringDevice.Name);
            // Invariant culture keeps the ID text the same whatever the machine's regional
            // settings are.
            idElement.SetAttribute("Value", measuringDevice.ID.ToString(System.Globalization.CultureInfo.InvariantCulture));
            descriptionElement.SetAttribute("Value", measuringDevice.Description);
            typeElement.SetAttribute("Value", measuringDevice.DriverInfo.Name);

            // Throws when reading parameters fails, with the original cause, so one
            // bad device stops the whole conversion.
            XmlElement deviceParameterListElement = CreateDeviceParameterListElement(measuringDevice, xmlDoc);
            XmlElement driverInfoElement = CreateDriverInfoElement(xmlDoc, measuringDevice.DriverInfo);

            // The child order is fixed as Name, ID, Description, Type, then the parameter list and
            // the driver info. Type is placed after Description even though it is built before it.
            measuringDeviceElement.AppendChild(nameElement);
            measuringDeviceElement.AppendChild(idElement);
            measuringDeviceElement.AppendChild(descriptionElement);
            measuringDeviceElement.AppendChild(typeElement);
            measuringDeviceElement.AppendChild(deviceParameterListElement);
            measuringDeviceElement.AppendChild(driverInfoElement);

            return measuringDeviceElement;
        }

        /// <summary>
        /// Any exception while reading parameters discards the partial list and is passed on to
        /// the caller instead of returning a half-filled element.
        /// </summary>
        private static XmlElement CreateDeviceParameterListElement(MeasuringDevice measuringDevice, XmlDocument xmlDoc)
        {
            XmlElement deviceParameterListElement = xmlDoc.CreateElement("DeviceParameterList");
            try
            {
                XmlElement parameterElement = xmlDoc.CreateElement("DeviceParameter");
                IEnumerator<Property> enumerator = measuringDevice.DeviceConfig.ParameterProvider.GetParameters();
                // Each parameter becomes one DeviceParameter element, in the order the provider
                // yields them. For example, a property named Rate with value 9600 gives
                // Name="Rate" and Value="9600", plus ValueString as the property reports it.
                while (enumerator.MoveNext())
                {
                    parameterElement = xmlDoc.CreateElement("DeviceParameter");
                    parameterElement.SetAttribute("Name", enumerator.Current.Name);
                    if (enumerator.Current.Value != null)
                    {
                        parameterElement.SetAttribute("Value", enumerator.Current.Value.ToString());
                    }
                    else
                    {
                        // A null Value is written as an empty attribute, so the output does not
                        // distinguish a null value from an empty string.
                        parameterElement.SetAttribute("Value", "");
                    }

                    parameterElement.SetAttribute("ValueString", enumerator.Current.ValueString);
                    deviceParameterListElement.AppendChild(parameterElement);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return deviceParameterListElement;
        }

        /// <summary>
        /// Each driver field becomes its own child element carrying a Value attribute, and the
        /// children are appended in the order listed below.
        /// </summary>
        private static XmlElement CreateDriverInfoElement(XmlDocument xmlDoc, DriverInfo driverInfo)
        {
            XmlElement driverInfoElement = xmlDoc.CreateElement("DriverInfo");

            XmlElement driverGuidElement = xmlDoc.CreateElement("DriverGuid");
            XmlElement driverInfoGuidElement = xmlDoc.CreateElement("Guid");
            XmlElement driverNameElement = xmlDoc.CreateElement("Name");
            XmlElement driverDescriptionElement = xmlDoc.CreateElement("Description");
            XmlElement deviceManufacturerElement = xmlDoc.CreateElement("DeviceManufacturer");
            XmlElement driverManufacturerElement = xmlDoc.CreateElement("DriverManufacturer");
            XmlElement driverVersionElement = xmlDoc.CreateElement("Version");
            XmlElement driverImageElement = xmlDoc.CreateElement("Image");
            XmlElement deviceTypeElement = xmlDoc.CreateElement("EntityTypeEnum");
            driverGuidElement.SetAttribute("Value", driverInfo.DriverGuid.ToString());
            driverInfoGuidElement.SetAttribute("Value", driverInfo.DriverInfoGuid.ToString());
            driverNameElement.SetAttribute("Value", driverInfo.Name);
            driverDescriptionElement.SetAttribute("Value", driverInfo.Description);
            deviceManufacturerElement.SetAttribute("Value", driverInfo.DeviceManufacturer);
            driverManufacturerElement.SetAttribute("Value", driverInfo.DriverManufacturer);
            driverVersionElement.SetAttribute("Value", driverInfo.Version.ToString());
            driverImageElement.SetAttribute("Value", driverInfo.Version.ToString());
            // The DeviceType text comes from its ToString and is stored under the element name
            // EntityTypeEnum.
            deviceTypeElement.SetAttribute("Value", driverInfo.DeviceType.ToString());

            driverInfoElement.AppendChild(driverGuidElement);
            driverInfoElement.AppendChild(driverInfoGuidElement);
            driverInfoElement.AppendChild(driverNameElement);
            driverInfoElement.AppendChild(driverDescriptionElement);
            driverInfoElement.AppendChild(deviceManufacturerElement);
            driverInfoElement.AppendChild(driverManufacturerElement);
            driverInfoElement.AppendChild(driverVersionElement);
            driverInfoElement.AppendChild(driverImageElement);
            driverInfoElement.AppendChild(deviceTypeElement);

            return driverInfoElement;
        }

        /// <summary>
        /// Works depth-first: it creates a Node for the given tree node and attaches it to
        /// parentElement, then recurses into the children, so the XML nesting mirrors the tree.
        /// Recursion depth equals the tree depth. The recursive calls' return values go unused
        /// because each call has already attached its own element.
        /// </summary>
        private static XmlElement CreateHardwareTreeElement(XmlDocument xmlDoc, XmlElement parentElement, BaseNode root)
        {
            XmlElement rootElement = xmlDoc.CreateElement("Node");
            rootElement.SetAttribute("ConfigurableElementName", root.Data.Name);
            parentElement.AppendChild(rootElement);

            foreach (BaseNode nextRoot in root.Children)
            {
                CreateHardwareTreeElement(xmlDoc, rootElement, nextRoot);
            }
            return rootElement;
        }
    }
}
