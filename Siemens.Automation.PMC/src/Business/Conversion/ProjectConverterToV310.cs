using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Packaging;
using System.Xml.Linq;
using System.Xml.XPath;

using Siemens.Automation.PMC.Business.Properties;
using ProjectConversionHelper = Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Conversion
{
   /// <summary>
   /// ProjectConverterToV310: Conversion method for package containing V3.9
   /// 
   /// Changes in V3.10: 
   /// The comm slot firmware versions are saved in the .Properties instead of .CommunicationParameter file for new devices.
   /// This is now also the place where the converted firmware revisions are saved.
   /// </summary>
   internal class ProjectConverterToV310 : ProjectConverter, Conversion.IProjectPackageConverter
   {
      /// <summary>
      /// Convert the project from 3.9 to 3.10
      /// </summary>
      /// <param name="fileName">File name of a .pmp project file
      /// Use this entry point for an offline conversion of a project from 3.9 to 3.10</param>
      /// <returns>Project Conversion result</returns>
      internal override ProjectConverterResult Do(string fileName)
      {
         // The backup is made before opening, so a failure during conversion leaves a V3.9 copy.
         BackupFile(fileName, ProjectHandler.ReleaseVersion.V39, true);
         using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
         {
            Do(package);
            return new ProjectConverterResult(true, fileName);
         }
      }

      /// <summary>
      /// Convert the project from 3.9 to 3.10
      /// </summary>
      /// <param name="package">The package to be converted</param>
      internal void Do(Package package)
      {
         // The format version is set before the content changes; if one of them throws, the
         // package may be left half converted.
         UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V310);
         ConvertCommSlotFirmwaresFromProperties(package);
         ConvertFirmwareRevisionsFromProperties(package);
      }

      void IProjectPackageConverter.Convert(Package package)
      {
         Do(package);
      }

      void IProjectPackageConverter.ConvertBack(Package package)
      {
         UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V39);
         ConvertBackCommSlotFirmwaresFromProperties(package);
         ConvertBackFirmwareRevisionsFromProperties(package);
      }

      /// <summary>
      /// Takes the comm slot firmware version if available and copies it into the .CommunicationParameter
      /// </summary>
      /// <param name="package">The project package</param>
      private void ConvertCommSlotFirmwaresFromProperties(Package package)
      {
         // Runs for devices and unknown type ids, unlike the other steps which filter on a typeId
         // other than 0.
         ProjectConversionHelper.ConversionHelper.OnPropertiesXml(package, Mode.Read,
             onlyIf: x =>
             {
                var typeId = TypeId.FromStorageId(x.Attribute("typeId").Value);
                return typeId.IsUnknown || typeId.IsDevice;
             },
             action: (id, propertiesXml) =>
            {
               ProjectConversionHelper.ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
               {
                  // The second property name is a fallback only when the Slot1 property is
                  // missing.
                  XElement slotProperty = propertiesXml.XPathSelectElement("//Property[@n='Slot1_ModuleInfo_FirmwareRevision']") ??
                     propertiesXml.XPathSelectElement("//Property[@n='BDS_ACC_IM0_DATA_MODULE_0_FirmwareRevision']");

                  XElement slotProperty2 = propertiesXml.XPathSelectElement("//Property[@n='Slot2_ModuleInfo_FirmwareRevision']");

                  // Missing or blank revisions become V0.0.0 instead of leaving the element out.
                  string slot1Revision = "V0.0.0";
                  string slot2Revision = "V0.0.0";

                  if (slotProperty != null && slotProperty.Value.Trim() != string.Empty)
                  {
                     slot1Revision = slotProperty.Value;
                  }

                  if (slotProperty2 != null && slotProperty2.Value.Trim() != string.Empty)
                  {
                     slot2Revision = slotProperty2.Value;
                  }

                  // Inserted directly before DeviceInterface, which must exist or this throws.
                  communicationParameterXml.Element("CommunicationParameters").Element("DeviceInterface").AddBeforeSelf(
                      new XElement("FirmwareSlot1", slot1Revision.ToString(CultureInfo.InvariantCulture)),
                      new XElement("FirmwareSlot2", slot2Revision.ToString(CultureInfo.InvariantCulture))
                  );
               });
            }
         );
      }

      /// <summary>
      /// Removes FirmwareSlot1 and FirmwareSlot2 from .CommunicationParameter
      /// </summary>
      /// <param name="package">The project package</param>
      private void ConvertBackCommSlotFirmwaresFromProperties(Package package)
      {
         ProjectConversionHelper.ConversionHelper.OnPropertiesXml(package, Mode.Read,
             onlyIf: x => System.Convert.ToInt16(x.Attribute("typeId").Value) != 0,
             action: (id, propertiesXml) =>
            {
               ProjectConversionHelper.ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
               {
                  XElement communicationParameters = communicationParameterXml.Element("CommunicationParameters");
                  communicationParameters.Element("FirmwareSlot1").Remove();
                  communicationParameters.Element("FirmwareSlot2").Remove();
               });
            }
         );
      }

      /// <summary>
      /// Takes all firmware revisions if available (e.g. 3WL10 projects) and copies it into the .CommunicationParameter
      /// </summary>
      /// <param name="package">The project package</param>
      private void ConvertFirmwareRevisionsFromProperties(Package package)
      {
         ProjectConversionHelper.ConversionHelper.OnPropertiesXml(package, Mode.Read,
             onlyIf: x => System.Convert.ToInt16(x.Attribute("typeId").Value) != 0,
             action: (id, propertiesXml) =>
            {
               XElement projectItem = propertiesXml.XPathSelectElement("ProjectItem");
               if (projectItem != null && projectItem.Attribute("typeId") != null)
               {
                  // Convert.ToByte throws for values above 255 or non-numeric text.
                  var typeId = System.Convert.ToByte(projectItem.Attribute("typeId").Value);

                  // Only type ids above 2 are processed.
                  if (typeId > 2)
                  {
                     ProjectConversionHelper.ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
                    {
                       TypeId typeOfDevice = TypeId.FromStorageId(typeId);
                       // The 3WL10 correction runs even when no OrderNumber element exists.
                       if (typeOfDevice == TypeId.Sentron3WL10)
                       {
                          Set3WL10FirmwareVersionTo2_23(propertiesXml, communicationParameterXml);
                       }

                       XElement orderNumberElement = communicationParameterXml.Element("CommunicationParameters").Element("OrderNumber");
                       // Without OrderNumber no revisions are added.
                       if (orderNumberElement != null)
                       {
                          string firmwareRevision = GetFirmwareRevisionVersion(propertiesXml, typeOfDevice);
                          string firmwareComRevision = GetFirmwareComRevisionVersion(propertiesXml);

                          orderNumberElement.AddBeforeSelf(
                              new XElement("FirmwareRevision", firmwareRevision.ToString(CultureInfo.InvariantCulture)),
                              new XElement("FirmwareComRevision", firmwareComRevision.ToString(CultureInfo.InvariantCulture))
                          );
                       }
                    });
                  }
               }
            }
         );
      }

      /// <summary>
      /// Removes FirmwareRevision and FirmwareComRevision from .CommunicationParameter
      /// </summary>
      /// <param name="package">The project package</param>
      private void ConvertBackFirmwareRevisionsFromProperties(Package package)
      {
         ProjectConversionHelper.ConversionHelper.OnPropertiesXml(package, Mode.Read,
             onlyIf: x => System.Convert.ToInt16(x.Attribute("typeId").Value) != 0,
             action: (id, propertiesXml) =>
            {
               XElement projectItem = propertiesXml.XPathSelectElement("ProjectItem");
               if (projectItem != null && projectItem.Attribute("typeId") != null)
               {
                  var typeId = System.Convert.ToByte(projectItem.Attribute("typeId").Value);

                  if (typeId > 2)
                  {
                     ProjectConversionHelper.ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
                     {
                        XElement communicationParameters = communicationParameterXml.Element("CommunicationParameters");
                        // Either element may be missing; only the existing ones are removed.
                        communicationParameters.Elements("FirmwareRevision").Remove();
                        communicationParameters.Elements("FirmwareComRevision").Remove();
                     });
                  }
               }
            }
         );
      }

      /// <summary>
      /// Gets the communication firmware revision from the .Properties (available for 3WL).
      /// </summary>
      /// <param name="propertiesXml">The .Properties xml</param>
      /// <returns>The communication firmware revision, or V0.0.0 if not available.</returns>
      private string GetFirmwareComRevisionVersion(XDocument propertiesXml)
      {
         // A single fixed property name, independent of device type.
         XElement propertyForCom = propertiesXml.XPathSelectElement("//Property[@n='COM_ACC_IM0_DATA_FirmwareRevision']");
         if (propertyForCom != null && propertyForCom.Value.Trim() != string.Empty)
         {
            return propertyForCom.Value;
         }
         return "V0.0.0";
      }

      /// <summary>
      /// For 3WL, 3RW and 3VL getting the firmware revision from .Properties depending on (project) device type.
      /// </summary>
      /// <param name="propertiesXml">The .Properties xml</param>
      /// <param name="typeId">The type of the device</param>
      /// <returns>The firmware revision, or V0.0.0 if not available.</returns>
      private string GetFirmwareRevisionVersion(XDocument propertiesXml, TypeId typeId)
      {
         // A throwaway device of the type is created only to map the compare id to the stored
         // property name.
         ProjectItem device = TypeIdExtensions.Create(typeId) as Device;
         if (device != null)
         {
            string propertyName = GetFirmwareRevisionCompareId(typeId, device);
            IProperty property = device.ParameterSetProperties.GetByCompareId<IProperty>(propertyName);
            if (property != null)
            {
               // The property name is used unescaped in the XPath, so a name holding an apostrophe
               // breaks the query.
               XElement firmwareRevision = propertiesXml.XPathSelectElement("//Property[@n='" + property.Name + "']");
               if (firmwareRevision != null && firmwareRevision.Value.Trim() != string.Empty)
               {
                  return firmwareRevision.Value;
               }
            }
         }
         return "V0.0.0";
      }

      /// <summary>
      /// Getting the compare id for firmware revision.
      /// This is used for searching the property in the device which has the firmware revision property to take over.
      /// </summary>
      /// <param name="typeId">The device's type id</param>
      /// <param name="device">The device itself</param>
      /// <returns>the compare id for the property being the firmware revision or its counterpart which got used by PMC default before 3.8</returns>
      private string GetFirmwareRevisionCompareId(TypeId typeId, ProjectItem device)
      {
         // The first matching rule wins: the three device types use fixed names before the generic
         // SoftwareRevision and FirmwareVersion checks.
         string propertyName = "FirmwareRevision";
         if (typeId.Equals(TypeId.Sentron3WL10))
         {
            propertyName = "RelaySWVersion";
         }
         else if (typeId.Equals(TypeId.Sentron3WL))
         {
            propertyName = "EnvHardSoftTripUnit3VL";
         }
         else if (typeId.Equals(TypeId.Sentron3VL))
         {
            propertyName = "EnvHardSoft";
         }
         else if(device.ParameterSetProperties.GetByCompareId<IProperty>("SoftwareRevision") != null)
         {
            propertyName = "SoftwareRevision";
         }
         else if(device.ParameterSetProperties.GetByCompareId<IProperty>("FirmwareVersion") != null)
         {
            propertyName = "FirmwareVersion";
         }
         return propertyName;
      }

      /// <summary>
      /// As the 3WL10 firmware revision is wrong defined,
      /// this value gets corrected in each .Properties and copied to .Communication parameter file.
      /// But it can only be corrected if property value exists, we get 0.0.0 as revision in .Communication parameters file.
      /// The value will be adapted relevant for S7 communication.
      /// </summary>
      /// <param name="propertiesXml">The .Properties xml</param>
      /// <param name="communicationParameterXml">The communications parameter xml where the firmware revision gets changed. </param>
      private void Set3WL10FirmwareVersionTo2_23(XDocument propertiesXml , XDocument communicationParameterXml)
      {
         // Path is relative to the document root, so only direct ProjectItem/Properties children
         // match.
         XElement propertyFirmware = propertiesXml.XPathSelectElement("ProjectItem/Properties/Property[@n='Firmware']");
         if (propertyFirmware != null)
         {
            // The .Properties value is overwritten in place, so the returned package holds 2.23
            // too.
            string newRevision = "2.23";
            propertyFirmware.Value = newRevision.ToString(CultureInfo.InvariantCulture);

            XElement communicationParameters = communicationParameterXml.Element("CommunicationParameters");
            if (communicationParameters != null)
            {
               // Throws if CommunicationParameters has no Firmware element.
               communicationParameters.Element("Firmware").Value = propertyFirmware.Value.ToString(CultureInfo.InvariantCulture);
            }
         }
      }
   }
}
