/*
 * Reads and writes a device's firmware version by choosing, from the handle's TypeId, which
 * property of the raw Device parameter set holds it. Both methods test types in much the same
 * order, but they are not mirror images. The set side skips some types entirely and, for 3WL/3WT,
 * ignores the COM setting that the get side checks. A null handle is ignored on write and yields a
 * zero version string on read.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    class CompareSearchParameters
    {
        /// <summary>
        /// For 3WL/3WT and 3VL, the version is stored as plain text; for the other types it is
        /// wrapped in a DeviceVersion. Sentron3WL10, Sentron3VA27, Sentron3WA and ATC5300 match
        /// none of the writing branches, so nothing is written for them.
        /// </summary>
        public static void SetFirmwareVersion(IProjectItemHandle handle, string version)
        {
            if (handle.IsNotNull())
            {
                Device rawBody = handle.GetRawBody<Device>();
                // Always writes EnvHardSoftComBox for these types, whatever the COM value.
                // GetFirmwareVersion reads FWVersionCOM35 instead when COM is 3.
                if (handle.TypeId == TypeId.Sentron3WL || handle.TypeId == TypeId.Sentron3WT)
                {
                    rawBody.ParameterSetProperties.Get<IProperty>("EnvHardSoftComBox").SetValue(version);
                }
                else if (handle.TypeId == TypeId.Sentron3VA)
                {
                    rawBody.ParameterSetProperties.Get<IProperty>("IDENT_BREAKER_IM0_DATA_ORIG_FirmwareRevision").SetValue(new DeviceVersion(version));
                }
                else if (handle.TypeId == TypeId.Sentron3VL)
                {
                    rawBody.ParameterSetProperties.Get<IProperty>("EnvHardSoft3VL").SetValue(version);
                }
                else if (handle.TypeId != TypeId.Sentron3WL10 && handle.TypeId != TypeId.Sentron3VA27 && handle.TypeId != TypeId.Sentron3WA)
                {
                    if (handle.TypeId.IsBds())
                    {
                        rawBody.ParameterSetProperties.Get<IProperty>("BDS_ID_IM0_DATA_FirmwareRevision").SetValue(new DeviceVersion(version));
                    }
                    else if (handle.TypeId == TypeId.TD500)
                    {
                        rawBody.ParameterSetProperties.Get<IProperty>("TD_IM0_DATA_FirmwareRevision").SetValue(new DeviceVersion(version));
                    }
                    else if (handle.TypeId == TypeId.DSP800)
                    {
                        rawBody.ParameterSetProperties.Get<IProperty>("DSP_ID_IM0_DATA_FirmwareRevision").SetValue(new DeviceVersion(version));
                    }
                    else if (handle.TypeId != TypeId.ATC5300)
                    {
                        if (handle.TypeId == TypeId.PAC1500)
                        {
                            rawBody.ParameterSetProperties.Get<IProperty>("SoftwareRevision").SetValue(new DeviceVersion(version));
                        }
                        else if (handle.TypeId.IsATC6x00ATL() || handle.TypeId == TypeId.PAC1600)
                        {
                            rawBody.ParameterSetProperties.Get<IProperty>("IM0_DATA_ORIG_FirmwareRevision").SetValue(new DeviceVersion(version));
                        }
                        else
                        {
                            // Fallback for every type not matched above; it is the same property
                            // GetFirmwareVersion reads in its own fallback.
                            rawBody.ParameterSetProperties.Get<IProperty>("FirmwareRevision").SetValue(new DeviceVersion(version));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the display string of the selected property. A null handle returns a version
        /// string rather than null.
        /// </summary>
        public static string GetFirmwareVersion(IProjectItemHandle handle)
        {
            string result;
            if (handle.IsNotNull())
            {
                Device rawBody = handle.GetRawBody<Device>();
                if (handle.TypeId == TypeId.Sentron3WL || handle.TypeId == TypeId.Sentron3WT)
                {
                    // A COM value of 3 selects FWVersionCOM35; any other value, for example 2,
                    // reads EnvHardSoftComBox.
                    if (rawBody.ParameterSetProperties.Get<IProperty>("COM").Value.ToInt() == 3)
                    {
                        result = rawBody.ParameterSetProperties.Get<IProperty>("FWVersionCOM35").Value.ToDisplayString();
                    }
                    else
                    {
                        result = rawBody.ParameterSetProperties.Get<IProperty>("EnvHardSoftComBox").Value.ToDisplayString();
                    }
                }
                else if (handle.TypeId == TypeId.Sentron3VA)
                {
                    result = rawBody.ParameterSetProperties.Get<IProperty>("IDENT_BREAKER_IM0_DATA_ORIG_FirmwareRevision").Value.ToDisplayString();
                }
                else if (handle.TypeId == TypeId.Sentron3VL)
                {
                    result = rawBody.ParameterSetProperties.Get<IProperty>("EnvHardSoft3VL").Value.ToDisplayString();
                }
                else if (handle.TypeId == TypeId.Sentron3WL10 || handle.TypeId == TypeId.Sentron3VA27 || handle.TypeId == TypeId.Sentron3WA)
                {
                    // These three types read a property named Firmware, which SetFirmwareVersion
                    // never writes.
                    result = rawBody.ParameterSetProperties.Get<IProperty>("Firmware").Value.ToDisplayString();
                }
                else if (handle.TypeId.IsBds())
                {
                    result = rawBody.ParameterSetProperties.Get<IProperty>("BDS_ID_IM0_DATA_FirmwareRevision").Value.ToDisplayString();
                }
                else if (handle.TypeId == TypeId.TD500)
                {
                    result = rawBody.ParameterSetProperties.Get<IProperty>("TD_IM0_DATA_FirmwareRevision").Value.ToDisplayString();
                }
                else if (handle.TypeId == TypeId.DSP800)
                {
                    result = rawBody.ParameterSetProperties.Get<IProperty>("DSP_ID_IM0_DATA_FirmwareRevision").Value.ToDisplayString();
                }
                else if (handle.TypeId == TypeId.ATC5300)
                {
                    // Reads the same property as the PAC1500 branch below.
                    result = rawBody.ParameterSetProperties.Get<IProperty>("SoftwareRevision").Value.ToDisplayString();
                }
                else if (handle.TypeId == TypeId.PAC1500)
                {
                    result = rawBody.ParameterSetProperties.Get<IProperty>("SoftwareRevision").Value.ToDisplayString();
                }
                else if (handle.TypeId.IsATC6x00ATL() || handle.TypeId == TypeId.PAC1600)
                {
                    // The IsATC6x00ATL group and PAC1600 share this property on both read and
                    // write.
                    result = rawBody.ParameterSetProperties.Get<IProperty>("IM0_DATA_ORIG_FirmwareRevision").Value.ToDisplayString();
                }
                else
                {
                    result = rawBody.ParameterSetProperties.Get<IProperty>("FirmwareRevision").Value.ToDisplayString();
                }
            }
            else
            {
                // A null handle yields the string form of DeviceVersion("V0.0.0"); its exact text
                // comes from DeviceVersion.ToString.
                result = new DeviceVersion("V0.0.0").ToString();
            }
            return result;
        }
    }
}
