/*
 * Upgrades a project package to format V38. Do stamps the version, repairs language settings and
 * then calls MccbToV35CopyEtuTypeHelper on the same package. The language repair handles items
 * whose stored language count is "0". It reads the supported language list from the item's own
 * property, or from the device's parameter set when that property is blank. It then writes the
 * count and looks up each language's id in the device's drop-down collections.
 */
using System;
using System.IO.Packaging;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Conversion
{
    class ProjectConverterToV38: ProjectConverter
    {
        internal override ProjectConverterResult Do(String fileName)
        {
            // Called before the package is opened read-write, so the file is still closed while it
            // is backed up.
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V37, true);

            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V38);

            SetProperNumberOfLanguagesAndLanguageIdsIfNeeded(package);
            MccbToV35CopyEtuTypeHelper.CopyEtuTypeToCommunicationParametersIfNotExists(package);
        }

        /// <summary>
        /// Fix error if number of languages contains no element, to get correct project to use
        /// </summary>
        /// <param name="package">
        /// Package which will be converted
        /// </param>
        private void SetProperNumberOfLanguagesAndLanguageIdsIfNeeded(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => true, (id, propertiesXml) =>
                    {
                        // Items without the count property, or with any count other than "0", are
                        // left unchanged.
                        XElement numberOfLanguagesElement = propertiesXml.XPathSelectElement("ProjectItem/Properties/Property[@n='Language_NumberOfLanguages']");
                        if((numberOfLanguagesElement != null) && (numberOfLanguagesElement.Value == "0"))
                        {
                            XElement supportedLanguagesFromCompoundElement = propertiesXml.XPathSelectElement("ProjectItem/Properties/Property[@n='SupportedLanguagesFromCompund']");
                            if(supportedLanguagesFromCompoundElement != null)
                            {
                                // The item's typeId attribute is turned into a TypeId, and that
                                // type's Device body supplies both the parameter set and any
                                // fallback language list.
                                XAttribute typeId = propertiesXml.XPathSelectElement("ProjectItem").Attribute("typeId");
                                Device device = ConversionHelper.InMemoryProjectHelper.GetItemHandle(TypeId.FromStorageId(typeId.Value), null).GetBody<Device>();
                                ParameterSet parameterSet = device.GetParameterSet();

                                String[] splittedSupportedLanguages = GetSplittedSupportedLanguages(supportedLanguagesFromCompoundElement, device);

                                // The count is the number of comma-separated entries; "EN, DE"
                                // gives "2".
                                numberOfLanguagesElement.Value = splittedSupportedLanguages.Length.ToString();
                                GatheringAndSetLanguageIdsFromParameterSet(propertiesXml, parameterSet, splittedSupportedLanguages);
                            }
                        }
                    });
        }

        private static string[] GetSplittedSupportedLanguages(XElement supportedLanguagesFromCompoundElement, Device device)
        {
            String[] splittedSupportedLanguages;
            // A blank stored list falls back to the device's own SupportedLanguagesFromCompund
            // property value; otherwise the stored text is split as is.
            if(String.IsNullOrWhiteSpace(supportedLanguagesFromCompoundElement.Value))
            {
                splittedSupportedLanguages = device.ParameterSetProperties.Get<IProperty>("SupportedLanguagesFromCompund").Value.ToString().Split(new char[] {','});
            }
            else
            {
                splittedSupportedLanguages = supportedLanguagesFromCompoundElement.Value.Split(new char[] {','});
            }
            return splittedSupportedLanguages;
        }

        private void GatheringAndSetLanguageIdsFromParameterSet(XDocument propertiesXml, ParameterSet parameterSet, string[] splittedSupportedLanguages)
        {
            DropDownCollection langAbrvCollection = parameterSet.GetDropDownCollection("LanguageAbbreviation");
            DropDownCollection langCollection = parameterSet.GetDropDownCollection("Language");
            // Position i in the list maps to property Language_LanguageId_i, so the first language
            // writes Language_LanguageId_0.
            for (int i = 0; i < splittedSupportedLanguages.Length; i++)
            {
                // Entries are trimmed before lookup, so " DE" from "EN, DE" is matched as "DE".
                Properties.DropDownListItem langAbrv = langAbrvCollection.FindItemByDisplayMember(splittedSupportedLanguages[i].Trim());
                if (langAbrv != null)
                {
                    // A two-step lookup: the abbreviation item's value member is the display
                    // member of the Language item, whose value member is the id written to the
                    // project.
                    Properties.DropDownListItem lang = langCollection.FindItemByDisplayMember(langAbrv.ValueMember);
                    if (lang != null)
                    {
                        XElement languageIdElement = propertiesXml.XPathSelectElement(String.Format("ProjectItem/Properties/Property[@n='Language_LanguageId_{0}']", i));
                        // If any lookup fails, or the id property does not exist, that position
                        // keeps its old value.
                        if(languageIdElement != null)
                        {
                            languageIdElement.Value = lang.ValueMember;
                        }
                    }
                }
            }
        }
    }
}
