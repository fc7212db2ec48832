using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TagExpressions;
using Siemens.Automation.PMC.Utils;
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// This static class is intended to provide a central way to
    /// filter for a specific property or channel. It can also be used
    /// to filter the properties or channels of a parameterset.
    /// For example in the project tree only Supported connection type 
    /// are wnated to be shown. Therefore which properties or chanels neede to 
    /// be shown is decided by this static class.
    /// </summary>
    static class ParameterSetItemFilter
    {
        /// <summary>
        /// Checks if a Parameterset Item is filtered by the supported connection.
        /// Every device can only connect to a custain connection type. This property 
        /// gives the information if the item is in the devices allowed connection types.
        /// 
        /// For example a device is able to have Ethernet and PROFIBUS. The parameter is PROFIBUS address.
        /// Ethernet should be filtered. Therefore this method is checking if the string "Ethernet" is
        /// a member of the supported connection type list.
        /// </summary>
        public static bool FilteredBySupportedConnectionType(Device device, string supportedConnectionTypes)
        {
            // A null or empty list means the item is not limited by connection type and is never
            // filtered here.
            if (supportedConnectionTypes.IsNotNullOrEmpty())
            {
                IProperty connectionTypeSelection = device.GetConnectorType();

                // Without a connector type selection or its drop-down list the item is kept
                // visible.
                if ((connectionTypeSelection != null) && (connectionTypeSelection.DropDownCollection != null))
                {
                    string[] supportedConnectionTypeValues =
                        supportedConnectionTypes.Replace(" ", "").Split(';');

                    DropDownListItem currentConnectionTypeItem =
                        connectionTypeSelection.DropDownCollection.FindItemByValueMember(
                            connectionTypeSelection.Value.ToString());

                    // A current connection value that is not found in the drop-down list hides the
                    // item.
                    if (currentConnectionTypeItem == null)
                        return true;

                    // Filtered only when no listed type matches the name of the selected item; the
                    // comparison is case-sensitive.
                    return supportedConnectionTypeValues.All(x => x != currentConnectionTypeItem.Name);
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if a Parameterset Item is filtered by the supported firmware version.
        /// Single parameterset items are allowed from a specific firmware version of the device.
        /// 
        /// For example in the S7-1200 CM1243-5 (Profinet), CM1243-5 offers a module for
        /// Profinet and DP. The Profinet module has this limitation. At the end this method
        /// is not only checking the FW version. Customers are allowed to use a different gateway device
        /// then the allowed device itself. And in this case the fw version of the gatewa also has to be 
        /// taken into account. Therefore the fw version of the datasetverison item (which the 
        /// customer sees in the UI has to be translated to a data set version first.)
        /// </summary>
        internal static bool FilteredBySupportedFirmware(Device device, string supportedFirmware)
        {
            if (supportedFirmware != null)
            {
                // An empty string means no firmware limit, while null hides the item (see the
                // final return).
                if (supportedFirmware == "")
                    return false;
  
                // This is a substring test, so a firmware revision that appears inside a longer
                // listed version also passes.
                if (!supportedFirmware.Contains(device.FirmwareRevision))
                    return true;

                // Without a data set firmware mapping the firmware match alone decides.
                if (device.GetParameterSet().CopacabanaDataSetFirmwareMapping.IsEmpty())
                    return false;

                String modulePackageId = device.GetParameterSet().CopacabanaDataSetFirmwareMapping.GetPackage(supportedFirmware);
                if (!device.IsCompatibleModulePackage(modulePackageId))
                    return true;

                if (device.Handle != null)
                {
                    // When the device sits under a gateway, the gateway must also accept the
                    // module package; a missing gateway or mapping keeps the item visible.
                    IProjectItemHandle gatewayHandle = device.Handle.GetGatewayParent();
                    if (gatewayHandle == null || gatewayHandle.TypeId.GetParameterSet().CopacabanaDataSetFirmwareMapping.IsEmpty())
                        return false;

                    if (!gatewayHandle.IsCompatiblePackage(modulePackageId))
                        return true;
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if a Parameterset Item is filtered by supported tags.
        /// The projecttree position of any parameterset item can be location specific.
        /// This means for example that the standard agent slave driver is used within
        /// the root device. In the end the standard agent slave drive in the rootdevice
        /// for pnio and in the channel for dp differ.
        /// To split the driver there are tags on each driver. 
        /// &lt;Tags&gt;
        ///     &lt;Tag&gt;DriverForMasterPosition&lt;/Tag&gt;
        /// &lt;/Tags&gt;
        /// &lt;Tags&gt;
        ///     &lt;Tag&gt;DriverForSlavePosition&lt;/Tag&gt;
        /// &lt;/Tags&gt;
        /// 
        /// DriverForMasterPosition is placeholder for PNIO_SlavePosition
        /// DriverForSlavePosition is placeholder for PNIO_MasterPosition
        /// 
        /// For example: in the S7-1200 CPU the standard agent slave driver for PNIO
        /// is DriverForSlavePosition. If the device is added within the a specific position
        /// this method will filter the tag as follows: PNIO_MasterPosition>filtered ==true>other device of this type is not  filtered>ok.
        ///                                             PNIO_SlavePosition >filtered ==false>thid device is shown. 
        /// </summary>
        public static bool FilteredBySupportedTags(Device device, string tags, TagExpression tagExpressionParser)
        {
            // A null device never filters.
            if (device == null)
                return false;

            if (!String.IsNullOrEmpty(tags))
            {
                var separatedTags = tags.Split(';');

                // Any one listed tag present on the device shows the item, and the tag expression
                // is then not evaluated.
                for (int i = 0; i <= separatedTags.GetUpperBound(0); i++)
                {
                    if (device.Tags.Contains(separatedTags[i].Trim()))
                    {
                        return false;
                    }
                }
            }

            // A non-empty tag expression decides when no plain tag matched; a true evaluation
            // shows the item.
            if (!tagExpressionParser.IsEmpty)
                return !tagExpressionParser.Evaluate(new DeviceTagEvaluator(device));

            // With no expression, the item is hidden only if tags were given and none matched.
            return !String.IsNullOrEmpty(tags);
        }

        /// <summary>
        /// Checks if a Parameterset Item is filtered by its byte property.
        /// Such property or channel (see interface IRepresentation) can 
        /// be shown wihtin the device user interface in different ways. The usage 
        /// is meanly to hide parts of an parameter set file If it is needed only to 
        /// be used within device firmware or other projecting tolls.
        /// </summary>
        internal static bool FilteredByPropertyByte(IProperty property)
        {
            if (property != null && property.PropertyByte == PropertyByteProperties.Unvisible)
                return true;

            return false;
        }

        /// <summary>
        /// Checks if a Parameterset Item isn't filtered by its visibility.
        /// The visible attribute is used to decide if the property is shown
        /// or not. This can be used for example when using this property
        /// only in a hard coded dll.
        /// The internal attribute is used to decide if the property is shown
        /// or not. This can be used for hiding properties from the customer application.
        /// But property is shown when the featureflag "Internal" is set.
        /// </summary>
        /// <param name="isVisible">
        /// The visible attribute is used to decide if the property is shown
        /// or not. This can be used for example when using this property
        /// only in a hard coded dll.</param>
        /// <param name="isInternal">
        /// The internal attribute is used to decide if the property is shown
        /// or not. This can be used for hiding properties from the customer application.
        /// But property is shown when the featureflag "Internal" is set.</param>
        internal static bool FilteredByVisibility(bool isVisible, bool isInternal)
        {
            // Internal items are hidden unless the Internal feature flag is active; invisible
            // items are hidden regardless of the flag.
            if (((isInternal && !FeatureToggle.Internal.IsActive) 
              || (isVisible == false)))
                return true;

            return false;
        }
    }
}
