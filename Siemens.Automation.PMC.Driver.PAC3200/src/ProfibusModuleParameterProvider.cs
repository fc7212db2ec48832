/*
 * Builds the parameter set for a fieldbus communication module: one named miscellaneous entry, a
 * block of read-only identification entries and a modifiable bus address limited to 1 through 126.
 * The constructor registers each parameter with its defaults and then calls LocalizeParameters.
 * LocalizeParameters sets culture-specific display names, descriptions and category texts,
 * rebuilds the category list and raises a configuration-changed event. The same localization pass
 * also runs after deserialization and whenever CultureInfo is assigned. NotifyError and
 * LocalizeParameters both switch the thread's UI culture to the provider's culture while reading
 * Resources, and restore the caller's culture in a finally block.
 */
using System;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Util;
using ParameterErrorEnum = Siemens.Automation.PMC.Base.Properties.ParameterErrorEnum;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Marked serializable; restoring goes through the protected constructor below, which reruns
    /// localization so the display texts match the provider's culture after the base state is
    /// restored.
    /// </summary>
    [Serializable]
    public class ProfibusModuleParameterProvider : DeviceParameterProvider
    {
        /// <summary>
        /// Each parameter is created under its enum name as key and then fetched back from the
        /// parameters collection to adjust its state. The Resources texts passed at creation stay
        /// in effect only until the closing LocalizeParameters call replaces them.
        /// </summary>
        public ProfibusModuleParameterProvider()
            : base()
        {
            // miscellaneous
            string category = ProfibusModuleParameterCategoryEnum.CatMiscellaneous.ToString();
            // The key is the enum member's text, so ProfibusModuleParameterEnum.Name gives "Name".
            // LocalizeParameters builds the same keys, so renaming an enum member changes the key
            // in both places at once.
            string name = ProfibusModuleParameterEnum.Name.ToString();
            CreateDeviceParameter(name, Resources.strName,
                "SENTRON PAC PROFIBUS DP", category, Resources.strMiscellaneous, typeof(string), true);

            //identification
            category = ProfibusModuleParameterCategoryEnum.CatIdentification.ToString();
            
            // The parameters indexer lookup right after creation relies on CreateDeviceParameter
            // having stored the entry under exactly this name. Every identification entry below
            // follows the same create-then-mark-ReadOnly pattern.
            name = ProfibusModuleParameterEnum.Im0ManufacturerId.ToString();
            CreateDeviceParameter(name, Resources.strIM0Manufacturer,
                "SIEMENS AG", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;

            name = ProfibusModuleParameterEnum.Im0OrderId.ToString();
            CreateDeviceParameter(name, Resources.strIM0OrderID,
                "", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;   

            name = ProfibusModuleParameterEnum.Im0SerialNumber.ToString();
            CreateDeviceParameter(name, Resources.strIM0SerialNumber,
                "", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;   
        
            // Hardware revision is the only identification entry typed UInt32, with default 0U;
            // the other identification entries are strings defaulting to "" or " ".
            name = ProfibusModuleParameterEnum.Im0HardwareRevision.ToString();
            CreateDeviceParameter(name, Resources.strIM0HardwareRevision,
                0U, category, Resources.strIdentification, typeof(UInt32), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;   

            name = ProfibusModuleParameterEnum.Im0SoftwareRevision.ToString();
            CreateDeviceParameter(name, Resources.strIM0SoftwareRevision,
                " ", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;

            name = ProfibusModuleParameterEnum.Im0RevisionCounter.ToString();
            CreateDeviceParameter(name, Resources.strBootloaderRevision,
                " ", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;
            
            name = ProfibusModuleParameterEnum.Im0ProfileId.ToString();
            CreateDeviceParameter(name, Resources.strIM0ProfileId,
                " ", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;

            name = ProfibusModuleParameterEnum.Im0ProfileSpecificType.ToString();
            CreateDeviceParameter(name, Resources.strIM0ProfileSpecificType,
                " ", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;

            name = ProfibusModuleParameterEnum.Im0ImVersion.ToString();
            CreateDeviceParameter(name, Resources.strIM0ImVersion,
                " ", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;

            name = ProfibusModuleParameterEnum.Im0ImSupported.ToString();
            CreateDeviceParameter(name, Resources.strIM0ImSupported,
                " ", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;

            // Im1AKZ, Im1OKZ and Im4Signature pass false as the last CreateDeviceParameter
            // argument, where every other entry passes true; all three are still set ReadOnly.
            name = ProfibusModuleParameterEnum.Im1AKZ.ToString();
            CreateDeviceParameter(name, Resources.strIM1AKZ,
                "", category, Resources.strIdentification, typeof(string), false);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;  
            
            name = ProfibusModuleParameterEnum.Im1OKZ.ToString();
            CreateDeviceParameter(name, Resources.strIM1OKZ,
                "", category, Resources.strIdentification, typeof(string), false);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;  
            

            name = ProfibusModuleParameterEnum.Im2InstallationDate.ToString();
            CreateDeviceParameter(name, Resources.strIM2InstallationDate,
                "", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;   
            
            name = ProfibusModuleParameterEnum.Im3Descriptor.ToString();
            CreateDeviceParameter(name, Resources.strIM3Descriptor,
                "", category, Resources.strIdentification, typeof(string), true);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;   
          
            name = ProfibusModuleParameterEnum.Im4Signature.ToString();
            CreateDeviceParameter(name, Resources.strIM4Signature,
                "", category, Resources.strIdentification, typeof(string), false);
            parameters[name].StateProvider.State = ParameterState.ReadOnly;   

            // communication
            category = ProfibusModuleParameterCategoryEnum.CatCommunication.ToString();

            // The bus address is the only entry set Modifiable. RangeType.Range with SetRange(1u,
            // 126u) confines edits to 1 through 126 inclusive, and the default of 1 sits on the
            // lower bound.
            name = ProfibusModuleParameterEnum.ProfibusAddress.ToString();
            CreateDeviceParameter(name, Resources.strProfibusAddress,
                1, category, Resources.strCommunication, typeof(UInt32), true);
            IDeviceParameter param = parameters[name];
            param.StateProvider.State = ParameterState.Modifiable;
            param.StateProvider.RangeType = RangeType.Range;
            param.StateProvider.SetRange(1u, 126u); 

            // Localize the Text parts of the Config
            LocalizeParameters();
        }

        /// <summary>
        /// Deserialization path; base restores the stored state first, and the texts are then
        /// rebuilt for the current cultureInfo, which also rebuilds categories and fires the
        /// changed event.
        /// </summary>
        protected ProfibusModuleParameterProvider(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            LocalizeParameters();
        }

        /// <summary>
        /// Assigning a culture stores it and immediately relocalizes every parameter, rebuilds the
        /// categories and fires the changed event. There is no equality check, so assigning the
        /// same culture again still runs the full pass.
        /// </summary>
        public override CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set 
            {
                cultureInfo = value;
                LocalizeParameters();
            }
        }

        /// <summary>
        /// Turns a ParameterErrorEnum into a localized message and hands it to errorHandler.Notify.
        /// With a null handler nothing is reported, though the culture is still switched and
        /// restored. Some messages format the name, others the value: nameTooLong inserts val,
        /// while parameterNotFound inserts name.
        /// </summary>
        protected override void NotifyError(string name, object val, IDeviceParameterProviderErrorHandler errorHandler, ParameterErrorEnum error)
        {
            // Saved before switching so the finally block returns the caller's UI culture even if
            // a format call throws.
            CultureInfo saveCI = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo;

                if (errorHandler != null)
                {
                    StringBuilder errBuilder = new StringBuilder();
                    switch (error)
                    {
                        case ParameterErrorEnum.parameterNotFound:
                            errBuilder.Append(string.Format(Resources.errParameterNotFound, name));
                            break;
                        case ParameterErrorEnum.nameUsedAlready:
                            errBuilder.Append(string.Format(Resources.errNameUsedAlready, val));
                            break;
                        case ParameterErrorEnum.parameterExistsAlready:
                            errBuilder.Append(string.Format(Resources.errParameterExistsAlready, name));
                            break;
                        case ParameterErrorEnum.nameNullOrEmpty:
                            errBuilder.Append(Resources.errNameNullOrEmpty);
                            break;
                        case ParameterErrorEnum.nameTooLong:
                            errBuilder.Append(string.Format(Resources.errNameTooLong, val));
                            break;
                        case ParameterErrorEnum.nameContainsInvalidCharacters:
                            errBuilder.Append(string.Format(Resources.errNameInvalidCharacters, val));
                            break;
                        // Undefined and any unlisted error values share this branch and include
                        // both name and value. A null val is shown as the literal text "<null>".
                        case ParameterErrorEnum.undefined:
                        default:
                            if (null != val)
                                errBuilder.Append(string.Format(Resources.errUnknownError, name, val));
                            else
                                errBuilder.Append(string.Format(Resources.errUnknownError, name, "<null>"));
                            break;
                    }
                    errorHandler.Notify(errBuilder.ToString());
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saveCI;
            }
        }

        /// <summary>
        /// Public so callers can force a refresh; it also runs from both constructors and the
        /// CultureInfo setter. Each call passes key, display name, description and category text.
        /// Name, Im0RevisionCounter and ProfibusAddress reuse their display-name resource as the
        /// description.
        /// </summary>
        public void LocalizeParameters()
        {
            // Localize the whole UI - and switch back to the standard CultureInfo (cause toString method) at the end
            CultureInfo saveCI = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Switching the UI culture here makes the Resources getters below return texts for
                // the provider's culture rather than the caller's.
                Thread.CurrentThread.CurrentUICulture = CultureInfo;

                // Miscellaneous
                LocalizeParameter(ProfibusModuleParameterEnum.Name.ToString(),
                 Resources.strName, Resources.strName,
                 Resources.strMiscellaneous);

                // Identification entries are localized with strDeviceInformation as category text,
                // while the constructor created them with strIdentification. After this call the
                // displayed category text therefore comes from strDeviceInformation.
                LocalizeParameter(ProfibusModuleParameterEnum.Im0ManufacturerId.ToString(),
                 Resources.strIM0Manufacturer, Resources.strIM0Manufacturer_Desc, Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0OrderId.ToString(),
                 Resources.strIM0OrderID, Resources.strIM0OrderID_Desc, Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0SerialNumber.ToString(),
                 Resources.strIM0SerialNumber, Resources.strIM0SerialNumber_Desc, Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0SoftwareRevision.ToString(),
                 Resources.strIM0SoftwareRevision, Resources.strIM0SoftwareRevision_Desc, 
                    Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0HardwareRevision.ToString(),
                 Resources.strIM0HardwareRevision, Resources.strIM0HardwareRevision_Desc, 
                    Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0RevisionCounter.ToString(),
                 Resources.strBootloaderRevision, Resources.strBootloaderRevision,
                 Resources.strDeviceInformation);
                
                LocalizeParameter(ProfibusModuleParameterEnum.Im0ProfileId.ToString(),
                 Resources.strIM0ProfileId, Resources.strIM0ProfileId_Desc,
                 Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0ProfileSpecificType.ToString(),
                 Resources.strIM0ProfileSpecificType, Resources.strIM0ProfileSpecificType_Desc,
                 Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0ImVersion.ToString(),
                 Resources.strIM0ImVersion, Resources.strIM0ImVersion_Desc,
                 Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im0ImSupported.ToString(),
                 Resources.strIM0ImSupported, Resources.strIM0ImSupported_Desc,
                 Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im1AKZ.ToString(),
                 Resources.strIM1AKZ, Resources.strIM1AKZ_Desc,
                 Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im1OKZ.ToString(),
                 Resources.strIM1OKZ, Resources.strIM1OKZ_Desc,
                 Resources.strDeviceInformation);
               
                LocalizeParameter(ProfibusModuleParameterEnum.Im2InstallationDate.ToString(),
                 Resources.strIM2InstallationDate, Resources.strIM2InstallationDate_Desc,
                 Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im3Descriptor.ToString(),
                 Resources.strIM3Descriptor, Resources.strIM3Descriptor_Desc,
                 Resources.strDeviceInformation);
                LocalizeParameter(ProfibusModuleParameterEnum.Im4Signature.ToString(),
                 Resources.strIM4Signature, Resources.strIM4Signature_Desc,
                 Resources.strDeviceInformation);
                
                LocalizeParameter(ProfibusModuleParameterEnum.ProfibusAddress.ToString(),
                 Resources.strProfibusAddress, Resources.strProfibusAddress, Resources.strCommunication);
            }
            finally
            {
                // Restored before RebuildCategoryList and the event, so that code and any
                // listeners run under the caller's own UI culture again.
                Thread.CurrentThread.CurrentUICulture = saveCI;
            }

            // Runs after every text is set, so the rebuilt category list reflects the new category
            // texts. The following event, created with false, tells listeners that the
            // configuration changed.
            RebuildCategoryList();

            FireChangedConfiguration(new ParameterProviderChangedEventArgs(false));

        }

        /// <summary>
        /// The result depends only on the provider's culture. A two-letter language of "de" picks
        /// the German help file and any other language picks the English one. The keyword naming
        /// the target page is the same in both cases.
        /// </summary>
        public override OnlineHelpInfo OnlineHelp(string category)
        {
           OnlineHelpInfo help = new OnlineHelpInfo();
           
           // select target language
            if (this.cultureInfo.TwoLetterISOLanguageName == "de") // German
                help.Url = "SENTRON-powerconfig-PAC3200-DE.chm";
            else
                help.Url = "SENTRON-powerconfig-PAC3200-EN.chm";

            // add reference to target document within the *.chm
            help.Keyword = "7210302603/7240558219.htm";
            
            return help;
        }
    }
}
