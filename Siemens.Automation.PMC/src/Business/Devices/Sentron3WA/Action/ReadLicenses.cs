/*
 * Reads license state from the device and maps it onto parameter-set items. The serial number and
 * four capability properties are read first, and each raw register array is stored as that
 * property's transport value. Then each feature group in the device's license data sets its item:
 * the ground-fault and current-metering groups use fixed rules, and all others go through
 * SetLicenseAvailability. A failed read returns early, so Status is not set to Finished and
 * progress stops short of 100.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Business.Devices.Sentron3WA.License;
    using Siemens.Automation.PMC.Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Modbus;
    using DevExpress.XtraPrinting.Native;
    using Siemens.Automation.PMC.Utils;

    public class ReadLicenses : Sentron3WADeviceAction
    {
        #region Constructor
        public ReadLicenses(Device device, string actionText)
            : base(device, actionText)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to read licenses from device
        /// </summary>
        public override void Execute()
        {
            // progressRef goes 10, 20, 30 across the reads and then rises by 1 per feature group,
            // so after four groups it stands at 34.
            int progressRef = 10;
            ProgressBarDialog.SetCurrentProgress(progressRef); // 10%

            var serialNumberProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("Etu_IDENT_SERIAL_NUMBER");
            ushort[] serialNumberValue;
            // A failed read ends the action here, before any capability property is read.
            if (!ReceiveFromDevice(serialNumberProperty, out serialNumberValue))
            {
                return;
            }

            if (serialNumberProperty != null)
            {
                serialNumberProperty.TransportValue = serialNumberValue;
            }
            progressRef += 10;

            var licenseProperties = new List<IDeviceProperty>
            {
                Device.ParameterSetProperties.Get<IDeviceProperty>($"Etu_ETU_PROTECTION_CAPABILITIES"),
                Device.ParameterSetProperties.Get<IDeviceProperty>($"Etu_BREAKER_PROTECTION_CAPABILITIES"),
                Device.ParameterSetProperties.Get<IDeviceProperty>($"Etu_ETU_APPLICATION_CAPABILITIES"),
                Device.ParameterSetProperties.Get<IDeviceProperty>($"Etu_BREAKER_APPLICATION_CAPABILITIES")
            };
            progressRef += 10;

            ProgressBarDialog.SetCurrentProgress(progressRef);
            foreach (var licenseProp in licenseProperties)
            {
                ushort[] valueArray;
                // The first failed read returns, leaving the later properties unread and no
                // feature group evaluated.
                if (!ReceiveFromDevice(licenseProp, out valueArray))
                {
                    return;
                }
                licenseProp.TransportValue = valueArray;
            }
            var licenseData = ((Sentron3WADevice)Device).LicenseData;

            // Without license data or a feature list the mapping is skipped, but the action still
            // finishes.
            if (licenseData?.FeaturesList != null)
            {
                foreach (IFeatureGroup featureGroup in licenseData.FeaturesList)
                {
                    progressRef += 1;

                    switch (featureGroup.PropertyName)
                    {
                        case "ProtectionLicense_GF":
                            var gate = GetParameterSetItem("ProtectionLicense_GF");
                            // A GFType of "0" gives 2; any other value, or a missing GFType item
                            // (the null-conditional yields null, which is not "0"), gives 1.
                            var isGroundFaultSupported = (GetParameterSetItem("GFType")?.Value.ToString() != "0") ? 1 : 2;
                            if (gate != null)
                            {
                                gate.SetValue(isGroundFaultSupported);
                            }
                            break;
                        case "MeteringLicense_I":
                            GetParameterSetItem("MeteringLicense_I").SetValue(1);
                            break;
                        default:
                            {
                                SetLicenseAvailability(featureGroup.PropertyName, featureGroup.FeatureAvailable,
                                    featureGroup.FeatureCapable);
                                // Only this branch reports progressRef, so the two fixed-rule
                                // groups advance the counter without updating the dialog.
                                ProgressBarDialog.SetCurrentProgress(progressRef);
                            }
                            break;
                    }
                }
            }            

            Status.SetFromCallStateEnum(CallStateEnum.Finished);
            ProgressBarDialog.SetCurrentProgress(100);
        }

        /// <summary>
        /// Support requires every capability item to read "1". If supported, every availability
        /// item reading "1" gives Active, otherwise InActive; if not supported, NotSupported.
        /// Example: availability A="1", B="0" with capability C="1" gives InActive. An empty list
        /// counts as all "1", since All is true for an empty sequence.
        /// </summary>
        private void SetLicenseAvailability(string propName, IList<string> licenseAvailability, IList<string> licenseCapability)
        {
            try
            {
                List<IProperty> licensesAvailable = new List<IProperty>();
                licenseAvailability.ForEach(x => licensesAvailable.Add(GetParameterSetItem(x)));
                var isLicenseUnlocked = licensesAvailable.All(x => x.Value.ToString() == "1");

                List<IProperty> licensesCapable = new List<IProperty>();
                licenseCapability.ForEach(x => licensesCapable.Add(GetParameterSetItem(x)));

                if (licensesCapable.All(x => x.Value.ToString() == "1"))
                {
                    if (isLicenseUnlocked)
                    {
                        GetParameterSetItem(propName).SetValue(License.Active);
                    }
                    else
                    {
                        GetParameterSetItem(propName).SetValue(License.InActive);
                    }
                }
                else
                {
                    GetParameterSetItem(propName).SetValue(License.NotSupported);
                }
            }
            catch
            {
                // Any exception in the lookups or writes is logged with the property name and
                // swallowed, so Execute moves on to the next feature group.
                logger.Error("Exception in reading license feature : " + propName);
            }
        }

        private IProperty GetParameterSetItem(string itemName)
        {
            // Each call does a fresh lookup by name in the device's parameter set.
            return Device.ParameterSetProperties.Get<IProperty>(itemName);
        } 
        #endregion
    }
}
