/*
 * Fills the provider's parameter table from a device configuration record, and picks the help file
 * and help page for a parameter category. FromDevConfigData writes each record field into
 * this.parameters under the string name of its parameter enum member. On the way, some fields
 * become flags, address objects, an enum value or trimmed strings, and the char-array fields pass
 * through CreateStringWithoutNulls. Checker runs and the configuration-changed event is raised
 * only after every value is stored, so dependent state and listeners see the whole record at once.
 * OnlineHelp does not use the parameter table; apart from its category argument it reads only the
 * cultureInfo field, which chooses the help file's language.
 */
namespace Siemens.Automation.PMC.Driver.PAC3200
{
    using System;
    using Siemens.Automation.PMC.Base.Util;
    using Siemens.Automation.PMC.Base.Driver.Util;
    using Siemens.Automation.PMC.Base.Datatypes;
    using Siemens.Automation.PMC.Driver.PAC3200.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Events;

    public partial class PAC3200SDeviceParameterProvider : DeviceParameterProvider
    {
        /// <summary>
        /// Copies each field of devConfigData into the entry of this.parameters keyed by its enum
        /// member's name; the ParamSyncViaBus member, for instance, yields the key
        /// "ParamSyncViaBus". Eight fields (the three transformer flags, Polarity and the four sync
        /// fields) become booleans by a greater-than-zero test: 1 or 5 gives true, and any value
        /// not above zero gives false. MAC, IP, subnet and gateway are wrapped in PhysicalAddress
        /// and IPAddress objects. Protocol is cast to the protocol enum without a range check, so a
        /// number with no named member is stored as that bare value. Only Value is set on looked-up
        /// entries; no entries are added.
        /// </summary>
        public void FromDevConfigData(PAC3200SDevConfigData devConfigData)
        {
            // Everything from the first assignment to the event sits in one try whose catch is
            // empty. Any step can throw, for instance on a null devConfigData, a null char array,
            // or an address value that the framework constructors reject. Then the remaining
            // assignments, Checker and the event are all skipped. Entries written before the
            // failure keep their new values, the rest keep their old ones, and the method returns
            // normally with no sign of what happened.
            try
            {
                // 'Active dev config'
                this.parameters[PAC3200SParameterEnum.ParamActive.ToString()].Value = devConfigData.Active ? true : false;
                // 'Demo mode dev config'
                this.parameters[PAC3200SParameterEnum.ParamDemoMode.ToString()].Value = devConfigData.DemoMode;
                // 'Name dev config'
                this.parameters[PAC3200SParameterEnum.Name.ToString()].Value = devConfigData.Name;
                // 'Text_Connection dev config'
                this.parameters[PAC3200SParameterEnum.ParamConnection.ToString()].Value = devConfigData.ConnType;
                // 'Text_ConnectionType dev config'
                this.parameters[PAC3200SParameterEnum.ParamVoltageConnectionType.ToString()].Value = devConfigData.ConnectionType;
                // 'PT_Transformer dev config'
                this.parameters[PAC3200SParameterEnum.ParamPTTransformer.ToString()].Value = (devConfigData.PTTransformer > 0) ? true : false;
                // 'PT_Transformer_Prev dev config'
                this.parameters[PAC3200SParameterEnum.ParamPTTransformerPrev.ToString()].Value = (devConfigData.PTTransformerPrev > 0) ? true : false;
                // 'MeasuredVoltage dev config'
                this.parameters[PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()].Value = devConfigData.MeasuredVoltage;
                // 'PT_Primary dev config'
                this.parameters[PAC3200SParameterEnum.ParamPTPrimary.ToString()].Value = devConfigData.PTPrimary;
                // 'PT_Secondary dev config'
                this.parameters[PAC3200SParameterEnum.ParamPTSecondary.ToString()].Value = devConfigData.PTSecondary;
                // 'CT_Transformer dev config'
                this.parameters[PAC3200SParameterEnum.ParamCTTransformer.ToString()].Value = (devConfigData.CTTransformer > 0) ? true : false;
                // 'MeasuredCurrent dev config'
                this.parameters[PAC3200SParameterEnum.ParamMeasuredCurrent.ToString()].Value = devConfigData.MeasuredCurrent;
                // 'CT_Primary dev config'
                this.parameters[PAC3200SParameterEnum.ParamCTPrimary.ToString()].Value = devConfigData.CTPrimary;
                // 'CT_Secondary dev config'
                this.parameters[PAC3200SParameterEnum.ParamCTSecondary.ToString()].Value = devConfigData.CTSecondary;
                // 'Polarity dev config'
                this.parameters[PAC3200SParameterEnum.ParamPolarity.ToString()].Value = (devConfigData.Polarity > 0) ? true : false;
                // 'ZPSuppress dev config'
                this.parameters[PAC3200SParameterEnum.ParamZPSuppress.ToString()].Value = devConfigData.ZPSuppress;
                // 'LPPeriodLength dev config'
                this.parameters[PAC3200SParameterEnum.ParamLPPeriodLength.ToString()].Value = devConfigData.LPPeriodLength;
                // 'SyncViaBusPrev dev config'
                this.parameters[PAC3200SParameterEnum.ParamSyncViaBusPrev.ToString()].Value = (devConfigData.SyncViaBusPrev > 0) ? true : false;
                // 'SyncViaBus dev config'
                this.parameters[PAC3200SParameterEnum.ParamSyncViaBus.ToString()].Value = (devConfigData.SyncViaBus > 0) ? true : false;
                // 'SyncViaDIPrev dev config'
                this.parameters[PAC3200SParameterEnum.ParamSyncViaDIPrev.ToString()].Value = (devConfigData.SyncViaDIPrev > 0) ? true : false;
                // 'SyncViaDI dev config'
                this.parameters[PAC3200SParameterEnum.ParamSyncViaDI.ToString()].Value = (devConfigData.SyncViaDI > 0) ? true : false;
                // 'DIActionPrev dev config'
                this.parameters[PAC3200SParameterEnum.ParamDIActionPrev.ToString()].Value = devConfigData.DIActionPrev;
                // 'DIAction dev config'
                this.parameters[PAC3200SParameterEnum.ParamDIAction.ToString()].Value = devConfigData.DIAction;
                // 'InPulseTypeIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamInPulseTypeIdx.ToString()].Value = devConfigData.InPulseTypeIdx;
                // 'InPulseRatio dev config'
                this.parameters[PAC3200SParameterEnum.ParamInPulseRatio.ToString()].Value = devConfigData.InPulseRatio;
                // 'DO_GroupAssign dev config'
                this.parameters[PAC3200SParameterEnum.ParamDoGroupAssign.ToString()].Value = devConfigData.DoGroupAssign;
                // 'DOAction dev config'
                this.parameters[PAC3200SParameterEnum.ParamDOAction.ToString()].Value = devConfigData.DOAction;
                // 'OLimValIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamOLimValIdx.ToString()].Value = devConfigData.OLimValIdx;
                // 'OutPulseTypeIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString()].Value = devConfigData.OutPulseTypeIdx;
                // 'OutPulseRatio dev config'
                this.parameters[PAC3200SParameterEnum.ParamOutPulseRatio.ToString()].Value = devConfigData.OutPulseRatio;
                // 'OutPulseLen dev config'
                this.parameters[PAC3200SParameterEnum.ParamOutPulseLen.ToString()].Value = devConfigData.OutPulseLen;
                // 'ActiveLang dev config'
                this.parameters[PAC3200SParameterEnum.ParamActiveLang.ToString()].Value = devConfigData.ActiveLang;
                // 'LangPackVer dev config'
                this.parameters[PAC3200SParameterEnum.ParamLangPackVer.ToString()].Value = devConfigData.LangPackVer;
                // 'PhIdent dev config'
                this.parameters[PAC3200SParameterEnum.ParamPhIdent.ToString()].Value = devConfigData.PhIdent;
                // 'CtrSource dev config'
                this.parameters[PAC3200SParameterEnum.ParamCtrSource.ToString()].Value = devConfigData.CtrSource;
                // 'DispRefresh dev config'
                this.parameters[PAC3200SParameterEnum.ParamDispRefresh.ToString()].Value = devConfigData.DispRefresh;
                // 'DispContrast dev config'
                this.parameters[PAC3200SParameterEnum.ParamDispContrast.ToString()].Value = devConfigData.DispContrast;
                // 'DispNormal dev config'
                this.parameters[PAC3200SParameterEnum.ParamDispNormal.ToString()].Value = devConfigData.DispNormal;
                // 'DispDimmed dev config'
                this.parameters[PAC3200SParameterEnum.ParamDispDimmed.ToString()].Value = devConfigData.DispDimmed;
                // 'DispDimTime dev config'
                this.parameters[PAC3200SParameterEnum.ParamDispDimTime.ToString()].Value = devConfigData.DispDimTime;
                // 'Limit0_OnOff dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit0_OnOff.ToString()].Value = devConfigData.Limit0_OnOff;
                // 'Limit0_Hyst dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit0_Hyst.ToString()].Value = devConfigData.Limit0_Hyst;
                // 'Limit0_PickupDelay dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit0_PickupDelay.ToString()].Value = devConfigData.Limit0_PickupDelay;
                // 'Limit0_OpIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit0_OpIdx.ToString()].Value = devConfigData.Limit0_OpIdx;
                // 'Limit0_DataListIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit0_DataListIdx.ToString()].Value = devConfigData.Limit0_DataListIdx;
                // 'Limit0_Limit dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit0_Limit.ToString()].Value = devConfigData.Limit0_Limit;
                // 'Limit0_Type dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit0_Type.ToString()].Value = devConfigData.Limit0_Type;
                // 'Limit1_OnOff dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit1_OnOff.ToString()].Value = devConfigData.Limit1_OnOff;
                // 'Limit1_Hyst dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit1_Hyst.ToString()].Value = devConfigData.Limit1_Hyst;
                // 'Limit1_PickupDelay dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit1_PickupDelay.ToString()].Value = devConfigData.Limit1_PickupDelay;
                // 'Limit1_OpIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit1_OpIdx.ToString()].Value = devConfigData.Limit1_OpIdx;
                // 'Limit1_DataListIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit1_DataListIdx.ToString()].Value = devConfigData.Limit1_DataListIdx;
                // 'Limit1_Limit dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit1_Limit.ToString()].Value = devConfigData.Limit1_Limit;
                // 'Limit1_Type dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit1_Type.ToString()].Value = devConfigData.Limit1_Type;
                // 'Limit2_OnOff dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit2_OnOff.ToString()].Value = devConfigData.Limit2_OnOff;
                // 'Limit2_Hyst dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit2_Hyst.ToString()].Value = devConfigData.Limit2_Hyst;
                // 'Limit2_PickupDelay dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit2_PickupDelay.ToString()].Value = devConfigData.Limit2_PickupDelay;
                // 'Limit2_OpIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit2_OpIdx.ToString()].Value = devConfigData.Limit2_OpIdx;
                // 'Limit2_DataListIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit2_DataListIdx.ToString()].Value = devConfigData.Limit2_DataListIdx;
                // 'Limit2_Limit dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit2_Limit.ToString()].Value = devConfigData.Limit2_Limit;
                // 'Limit2_Type dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit2_Type.ToString()].Value = devConfigData.Limit2_Type;
                // 'Limit3_OnOff dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit3_OnOff.ToString()].Value = devConfigData.Limit3_OnOff;
                // 'Limit3_Hyst dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit3_Hyst.ToString()].Value = devConfigData.Limit3_Hyst;
                // 'Limit3_PickupDelay dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit3_PickupDelay.ToString()].Value = devConfigData.Limit3_PickupDelay;
                // 'Limit3_OpIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit3_OpIdx.ToString()].Value = devConfigData.Limit3_OpIdx;
                // 'Limit3_DataListIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit3_DataListIdx.ToString()].Value = devConfigData.Limit3_DataListIdx;
                // 'Limit3_Limit dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit3_Limit.ToString()].Value = devConfigData.Limit3_Limit;
                // 'Limit3_Type dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit3_Type.ToString()].Value = devConfigData.Limit3_Type;
                // 'Limit4_OnOff dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit4_OnOff.ToString()].Value = devConfigData.Limit4_OnOff;
                // 'Limit4_Hyst dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit4_Hyst.ToString()].Value = devConfigData.Limit4_Hyst;
                // 'Limit4_PickupDelay dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit4_PickupDelay.ToString()].Value = devConfigData.Limit4_PickupDelay;
                // 'Limit4_OpIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit4_OpIdx.ToString()].Value = devConfigData.Limit4_OpIdx;
                // 'Limit4_DataListIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit4_DataListIdx.ToString()].Value = devConfigData.Limit4_DataListIdx;
                // 'Limit4_Limit dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit4_Limit.ToString()].Value = devConfigData.Limit4_Limit;
                // 'Limit4_Type dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit4_Type.ToString()].Value = devConfigData.Limit4_Type;
                // 'Limit5_OnOff dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit5_OnOff.ToString()].Value = devConfigData.Limit5_OnOff;
                // 'Limit5_Hyst dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit5_Hyst.ToString()].Value = devConfigData.Limit5_Hyst;
                // 'Limit5_PickupDelay dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit5_PickupDelay.ToString()].Value = devConfigData.Limit5_PickupDelay;
                // 'Limit5_OpIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit5_OpIdx.ToString()].Value = devConfigData.Limit5_OpIdx;
                // 'Limit5_DataListIdx dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit5_DataListIdx.ToString()].Value = devConfigData.Limit5_DataListIdx;
                // 'Limit5_Limit dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit5_Limit.ToString()].Value = devConfigData.Limit5_Limit;
                // 'Limit5_Type dev config'
                this.parameters[PAC3200SParameterEnum.ParamLimit5_Type.ToString()].Value = devConfigData.Limit5_Type;

                // 'MAC_Address dev config'
                this.parameters[PAC3200SParameterEnum.ParamMacAddress.ToString()].Value = new System.Net.NetworkInformation.PhysicalAddress(devConfigData.MacAddress);
                // 'IPAddress dev config'
                this.parameters[PAC3200SParameterEnum.ParamIpAddress.ToString()].Value = new System.Net.IPAddress(devConfigData.IpAddress);
                // 'SubNet dev config'
                this.parameters[PAC3200SParameterEnum.ParamSubnet.ToString()].Value = new System.Net.IPAddress(devConfigData.Subnet);
                // 'Gateway dev config'
                this.parameters[PAC3200SParameterEnum.ParamGateway.ToString()].Value = new System.Net.IPAddress(devConfigData.Gateway);
                // 'Protocol dev config'
                this.parameters[PAC3200SParameterEnum.ParamProtocol.ToString()].Value = (PAC3200ProtocolTypeEnum)devConfigData.Protocol;
                // 'Text_ManufacturingDate dev config'
                this.parameters[PAC3200SParameterEnum.ParamManufDate.ToString()].Value = devConfigData.ManufDate;
                // 'Manufacturer dev config'
                this.parameters[PAC3200SParameterEnum.ParamManufacturer.ToString()].Value = CreateStringWithoutNulls(devConfigData.Manufacturer);
                // 'OrderID_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamOrderID_PMD.ToString()].Value = CreateStringWithoutNulls(devConfigData.OrderID_PMD);
                // 'SerialNum_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamSerialNum_PMD.ToString()].Value = CreateStringWithoutNulls(devConfigData.SerialNum_PMD);
                // 'HardwareRevision_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamHardwareRevision_PMD.ToString()].Value = devConfigData.HardwareRevision_PMD;
                // 'SoftwareRevision_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamSoftwareRevision_PMD.ToString()].Value = devConfigData.SoftwareRevision_PMD;
                // 'BootloaderRevision dev config'
                this.parameters[PAC3200SParameterEnum.ParamBootloaderRevision.ToString()].Value = devConfigData.BootloaderRevision;
                // 'AKZ_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamAKZ_PMD.ToString()].Value = CreateStringWithoutNulls(devConfigData.AKZ_PMD);
                // 'OKZ_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamOKZ_PMD.ToString()].Value = CreateStringWithoutNulls(devConfigData.OKZ_PMD);
                // 'InstallDate_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamInstallDate_PMD.ToString()].Value = CreateStringWithoutNulls(devConfigData.InstallDate_PMD);
                // 'Descriptor_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamDescriptor_PMD.ToString()].Value = CreateStringWithoutNulls(devConfigData.Descriptor_PMD);
                // 'Signature_PMD dev config'
                this.parameters[PAC3200SParameterEnum.ParamSignature_PMD.ToString()].Value = CreateStringWithoutNulls(devConfigData.Signature_PMD);
                // 'Password dev config'
                this.parameters[PAC3200SParameterEnum.ParamPassword.ToString()].Value = devConfigData.Password;
                // 'PwProtOn dev config'
                this.parameters[PAC3200SParameterEnum.ParamPwProtOn.ToString()].Value = devConfigData.PwProtOn;

                // the loaded values are checked as an edit's are: the states that depend on them follow
                Checker();
                // rise event to ensure PowerConfig pannel really be refreshed when new data loaded to parameter provider
                this.FireChangedConfiguration(new ParameterProviderChangedEventArgs(false));
            }
            catch (System.Exception)
            {
            }
        }
                
        //========================================================CreateStringWithoutNulls
        private String CreateStringWithoutNulls( char[] src)
        {
            // Counts how many leading characters come before the first nul, so the result ends at
            // that terminator and drops anything after it. For example, { 'A', 'B', '\0', 'x' }
            // stops the count at 2 and returns "AB". An array with no nul returns all its
            // characters, and an empty array or one starting with a nul returns an empty string.
            int iCount = 0;
            // The counter is declared outside the loop because its final value is the length
            // passed to the String constructor: the index of the first nul, or src.Length if there
            // is none.
            for (; iCount < src.Length; iCount++)
            {
                // The test is for the nul character only, not a space or the digit zero, so
                // padding spaces before the nul stay in the result: { 'A', ' ', '\0' } gives "A ".
                if (src[iCount] == '\0')
                {
                    // Stopping at the first nul keeps any later nul or leftover characters out of
                    // the count.
                    break;	// Nullpos gefunden
                }
            }

            // A null src has already thrown at src.Length above; here iCount never exceeds
            // src.Length, so this constructor always gets a valid range.
            String result = new String(src, 0, iCount);

            return result;
        }

        /// <summary>
        /// online help
        /// </summary>
        /// <param name="category">parameter's category</param>
        public override OnlineHelpInfo OnlineHelp(string category)
        {
            // Builds a new OnlineHelpInfo on each call from two independent choices. The help file
            // follows the language of the cultureInfo field. The page keyword follows an exact,
            // case-sensitive match of category against the category enum member names.
            OnlineHelpInfo olhp = new OnlineHelpInfo();
            // Any German culture, neutral or specific such as de-DE, gets the German file.
            if (cultureInfo.TwoLetterISOLanguageName == "de")
            {
                olhp.Url = "SENTRON_powerconfig_PAC3200_de.chm";
            }
            else
            {
                // Every other language lands here, including the invariant culture, whose
                // two-letter name is "iv"; fr-FR and en-US both get the English file.
                olhp.Url = "SENTRON_powerconfig_PAC3200_en.chm";
            }

            // category is compared with each category enum member's name in turn, and the first
            // equal one sets the keyword. A name that differs only in case, such as "catdisplay",
            // matches none of them and falls to the final else.
            if (category == PAC3200SParameterCategoryEnum.CatMiscellaneous.ToString())
            {
                olhp.Keyword = "7210302603/7210307723.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatCommunication.ToString())
            {
                olhp.Keyword = "7210302603/7240839691.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatIdentification.ToString())
            {
                olhp.Keyword = "7210302603/7239269771.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatLanguage.ToString())
            {
                olhp.Keyword = "7210302603/7240467723.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatBasicSettings.ToString())
            {
                olhp.Keyword = "7210302603/7240470155.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatPowerDemand.ToString())
            {
                olhp.Keyword = "7210302603/7240832139.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatIntegratedIO.ToString())
            {
                olhp.Keyword = "7210302603/7240473355.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatDisplay.ToString())
            {
                olhp.Keyword = "7210302603/7242298123.htm";
            }
            else if (category == PAC3200SParameterCategoryEnum.CatAdvanced.ToString())
            {
                olhp.Keyword = "7210302603/7240476043.htm";
            }
            else
            {
                // Any category that matched no branch, including null (== with a null string is
                // simply false), gets the same keyword as CatMiscellaneous, so the help still
                // opens on a page.
                olhp.Keyword = "7210302603/7210307723.htm";
            }

            // Url and Keyword are both set on the returned object, since every branch of each
            // choice assigns its field.
            return olhp;
        }
    }
}
