/*
 * Translates parameter categories into resource text, and turns the provider's whole parameter set
 * into one PAC3200SDevConfigData object. Parameters are looked up by name strings, and in
 * ToDevConfigData each name is the string form of an enum member, so renaming a member changes the
 * key it looks up. ToDevConfigData reads each parameter's boxed Value and handles it in one of
 * three ways: it unboxes it directly, turns a bool into 0 or 1, or passes it through Convert
 * inside a try block with an empty catch. A failed unboxing, or an IPv6 value where an address
 * field is read, ends the whole conversion with an exception, while a failed Convert only leaves
 * that one field at the value the new object starts with.
 */
using System;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using System.Resources;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using Microsoft.Win32;


namespace Siemens.Automation.PMC.Driver.PAC3200 {
    /// <summary>
    /// Contains the PAC3200 device specific parameter.
    /// </summary>
    public partial class PAC3200SDeviceParameterProvider : Siemens.Automation.PMC.Base.Driver.Util.DeviceParameterProvider {
        #region IManageDeviceParameter Members

        /// <summary>
        /// Localizes one parameter and returns it, or returns null and does nothing when the name
        /// is not a key in the inherited parameters collection. The category is translated first,
        /// so the base LocalizeParameter receives the name, the description and the category
        /// together in a single call.
        /// </summary>
        private Siemens.Automation.PMC.Base.Driver.Util.DeviceParameter LocalizePAC3200Parameter(string name, string localizedName, string localizedDescription) {
            // Checking ContainsKey before the indexer keeps an unknown name on the null path
            // instead of reaching the indexer with a missing key.
            if (this.parameters.ContainsKey(name)) {
                DeviceParameter param = this.parameters[name] as DeviceParameter;
                // The stored category is an enum member name such as CatDisplay; a category
                // outside the nine handled in LocalizeCategory is passed on as an empty string.
                string localizedCategory = this.LocalizeCategory(param.Category);
                // The original name is passed unchanged as the key, together with the three
                // localized strings.
                LocalizeParameter(name, localizedName, localizedDescription, localizedCategory);
                // The object returned is the same reference held in the collection, since the as
                // cast only converts the reference.
                return param;
            } else
                return null;
        }

        /// <summary>
        /// Compares the key with each category enum member's name in turn and returns the matching
        /// resource string. The == comparison is ordinal and case-sensitive, so "catdisplay"
        /// matches nothing.
        /// </summary>
        private string LocalizeCategory(string category) {
            if (category == PAC3200SParameterCategoryEnum.CatAdvanced.ToString())
                return Resources.strAdvanced;
            if (category == PAC3200SParameterCategoryEnum.CatBasicSettings.ToString())
                return Resources.strBasicSettings;
            if (category == PAC3200SParameterCategoryEnum.CatCommunication.ToString())
                return Resources.strCommunication;
            if (category == PAC3200SParameterCategoryEnum.CatDisplay.ToString())
                return Resources.strDisplay;
            if (category == PAC3200SParameterCategoryEnum.CatIdentification.ToString())
                return Resources.strIdentification;
            if (category == PAC3200SParameterCategoryEnum.CatIntegratedIO.ToString())
                return Resources.strIntegratedIO;
            if (category == PAC3200SParameterCategoryEnum.CatLanguage.ToString())
                return Resources.strLanguage;
            if (category == PAC3200SParameterCategoryEnum.CatMiscellaneous.ToString())
                return Resources.strMiscellaneous;
            if (category == PAC3200SParameterCategoryEnum.CatPowerDemand.ToString())
                return Resources.strPowerDemand;
            // Reached by any unmatched key, null included, so the caller gets "" rather than an
            // exception.
            return string.Empty;
        }

        /// <summary>
        /// Generate a PAC3200SDevConfigData object based on their own parameters.
        /// </summary>
        /// <returns>PAC3200SDevConfigData object</returns>
        public PAC3200SDevConfigData ToDevConfigData() {
            PAC3200SDevConfigData devConfigData;

            // Created before any parameter is read; every field whose conversion fails further
            // down keeps the value this constructor gives it.
            devConfigData = new PAC3200SDevConfigData();

            // Reused for every on/off parameter. Each read unboxes with (bool), so the stored
            // Value must be a boxed bool, or an InvalidCastException ends the method.
            Boolean boolValue;

            // ===========================================GENERAL_STUFF===================================================================
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamActive.ToString()).Value;
            // Active keeps the bool as it is, while the flags further down are stored as the
            // numbers 1 or 0.
            devConfigData.Active = boolValue;
            // Unboxing to an enum accepts a boxed value of that enum or of its underlying integral
            // type; any other boxed type throws, and nothing here catches it.
            devConfigData.DemoMode = (DeviceDemoModeEnum)GetParameter(PAC3200SParameterEnum.ParamDemoMode.ToString()).Value;
            devConfigData.Name = (string)GetParameter(PAC3200SParameterEnum.Name.ToString()).Value;

            // ConnType is read from the connection parameter and is a different field from
            // ConnectionType, which the next assignment fills from the voltage connection type.
            devConfigData.ConnType = (PAC3200ConnectionTypeEnum)GetParameter(PAC3200SParameterEnum.ParamConnection.ToString()).Value;

            // ===========================================BASIC_SETTINGS===================================================================

            devConfigData.ConnectionType = (PAC3200VoltageConnectionTypeEnum)GetParameter(PAC3200SParameterEnum.ParamVoltageConnectionType.ToString()).Value;

            // true becomes 1 and false becomes 0, stored as UInt64. The current and the Prev flag
            // are two separate parameters, and each is copied on its own.
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamPTTransformer.ToString()).Value;
            devConfigData.PTTransformer = (UInt64)(boolValue ? 1 : 0);
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamPTTransformerPrev.ToString()).Value;
            devConfigData.PTTransformerPrev = (UInt64)(boolValue ? 1 : 0);
            // Convert.ToUInt64 accepts any numeric type or numeric string. Fractions are rounded
            // to even, so 2.5 gives 2 and 3.5 gives 4, and null gives 0. A negative value such as
            // -5, or text that is not a number, throws, and the empty catch leaves PTPrimary at
            // its initial value. Each field has its own try, so one failure does not skip the next
            // field.
            try {
                devConfigData.PTPrimary = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamPTPrimary.ToString()).Value);
            } catch { }
            try {
                devConfigData.PTSecondary = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamPTSecondary.ToString()).Value);
            } catch { }
            try {
                devConfigData.MeasuredVoltage = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamMeasuredVoltage.ToString()).Value);
            } catch { }

            // Uses the same pattern as the PT block: the flag becomes 1 or 0, and the primary,
            // secondary and measured values each go through their own guarded conversion.
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamCTTransformer.ToString()).Value;
            devConfigData.CTTransformer = (UInt64)(boolValue ? 1 : 0);
            try {
                devConfigData.CTPrimary = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamCTPrimary.ToString()).Value);
            } catch { }
            try {
                devConfigData.CTSecondary = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamCTSecondary.ToString()).Value);
            } catch { }
            try {
                devConfigData.MeasuredCurrent = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamMeasuredCurrent.ToString()).Value);
            } catch { }
            // Polarity is stored as 1 or 0 like the transformer flags.
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamPolarity.ToString()).Value;
            devConfigData.Polarity = (UInt64)(boolValue ? 1 : 0);

            // ===========================================ADVANCED_SETTINGS===================================================================
            try {
                // Convert.ToSingle narrows a double to float precision, so a value such as 0.1
                // becomes the nearest float. A string that does not parse is dropped by the catch.
                devConfigData.ZPSuppress = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamZPSuppress.ToString()).Value);
            } catch { }
            try {
                devConfigData.LPPeriodLength = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLPPeriodLength.ToString()).Value);
            } catch { }

            // Each Prev flag and its current counterpart are separate reads with no dependency
            // between them, so their order does not matter.
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamSyncViaBusPrev.ToString()).Value;
            devConfigData.SyncViaBusPrev = (UInt64)(boolValue ? 1 : 0);
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamSyncViaBus.ToString()).Value;
            devConfigData.SyncViaBus = (UInt64)(boolValue ? 1 : 0);

            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamSyncViaDIPrev.ToString()).Value;
            devConfigData.SyncViaDIPrev = (UInt64)(boolValue ? 1 : 0);
            boolValue = (bool)GetParameter(PAC3200SParameterEnum.ParamSyncViaDI.ToString()).Value;
            devConfigData.SyncViaDI = (UInt64)(boolValue ? 1 : 0);

            // These index-like values are unboxed without a try, so each Value must be a boxed
            // UInt64. A boxed int 3, for example, throws InvalidCastException and aborts the
            // method, whereas the same 3 would pass through Convert in the guarded fields.
            devConfigData.DIActionPrev = (UInt64)GetParameter(PAC3200SParameterEnum.ParamDIActionPrev.ToString()).Value;
            devConfigData.DIAction = (UInt64)GetParameter(PAC3200SParameterEnum.ParamDIAction.ToString()).Value;
            devConfigData.InPulseTypeIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamInPulseTypeIdx.ToString()).Value;
            // The pulse ratios and the group assignment go through Convert, so they may be stored
            // as any numeric type or numeric string.
            try {
                devConfigData.InPulseRatio = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamInPulseRatio.ToString()).Value);
            } catch { }
            try {
                devConfigData.DoGroupAssign = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamDoGroupAssign.ToString()).Value);
            } catch { }
            // DOAction, OLimValIdx and OutPulseTypeIdx follow the strict unboxing rule described
            // above.
            devConfigData.DOAction = (UInt64)GetParameter(PAC3200SParameterEnum.ParamDOAction.ToString()).Value;
            devConfigData.OLimValIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamOLimValIdx.ToString()).Value;
            devConfigData.OutPulseTypeIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString()).Value;
            try {
                devConfigData.OutPulseRatio = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamOutPulseRatio.ToString()).Value);
            } catch { }
            try {
                devConfigData.OutPulseLen = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamOutPulseLen.ToString()).Value);
            } catch { }

            // ===========================================LANGUAGE===================================================================
            devConfigData.ActiveLang = (UInt64)GetParameter(PAC3200SParameterEnum.ParamActiveLang.ToString()).Value;
            // The language pack value is converted tolerantly, unlike ActiveLang just above, which
            // must be a boxed UInt64.
            try {
                devConfigData.LangPackVer = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLangPackVer.ToString()).Value);
            } catch { }


            // ===========================================DISPLAY_SETTINGS===================================================================
            devConfigData.PhIdent = (UInt64)GetParameter(PAC3200SParameterEnum.ParamPhIdent.ToString()).Value;
            // PhIdent and CtrSource are unboxed strictly. The five display values below are each
            // converted in their own try.
            devConfigData.CtrSource = (UInt64)GetParameter(PAC3200SParameterEnum.ParamCtrSource.ToString()).Value;
            try {
                devConfigData.DispRefresh = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamDispRefresh.ToString()).Value);
            } catch { }
            try {
                devConfigData.DispContrast = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamDispContrast.ToString()).Value);
            } catch { }
            try {
                devConfigData.DispNormal = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamDispNormal.ToString()).Value);
            } catch { }
            try {
                devConfigData.DispDimmed = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamDispDimmed.ToString()).Value);
            } catch { }
            try {
                devConfigData.DispDimTime = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamDispDimTime.ToString()).Value);
            } catch { }


            // ===========================================DEMAND_VALUES===================================================================
            devConfigData.Limit0_OnOff = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit0_OnOff.ToString()).Value;
            // Each of the six limit blocks, 0 to 5, follows one pattern. OnOff, OpIdx, DataListIdx
            // and Type must be boxed UInt64. Hyst and Limit go through Convert.ToSingle, and
            // PickupDelay through Convert.ToUInt64, each inside its own try.
            try {
                devConfigData.Limit0_Hyst = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit0_Hyst.ToString()).Value);
            } catch { }
            try {
                devConfigData.Limit0_PickupDelay = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLimit0_PickupDelay.ToString()).Value);
            } catch { }
            devConfigData.Limit0_OpIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit0_OpIdx.ToString()).Value;
            devConfigData.Limit0_DataListIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit0_DataListIdx.ToString()).Value;
            try {
                devConfigData.Limit0_Limit = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit0_Limit.ToString()).Value);
            } catch { }
            devConfigData.Limit0_Type = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit0_Type.ToString()).Value;

            // This block mirrors Limit0 field for field; a field added to one limit block has to
            // be added to all six.
            devConfigData.Limit1_OnOff = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit1_OnOff.ToString()).Value;
            try {
                devConfigData.Limit1_Hyst = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit1_Hyst.ToString()).Value);
            } catch { }
            try {
                devConfigData.Limit1_PickupDelay = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLimit1_PickupDelay.ToString()).Value);
            } catch { }
            devConfigData.Limit1_OpIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit1_OpIdx.ToString()).Value;
            devConfigData.Limit1_DataListIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit1_DataListIdx.ToString()).Value;
            try {
                devConfigData.Limit1_Limit = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit1_Limit.ToString()).Value);
            } catch { }
            devConfigData.Limit1_Type = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit1_Type.ToString()).Value;

            // This limit block follows the same pattern as Limit0, with its own enum members.
            devConfigData.Limit2_OnOff = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit2_OnOff.ToString()).Value;
            try {
                devConfigData.Limit2_Hyst = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit2_Hyst.ToString()).Value);
            } catch { }
            try {
                devConfigData.Limit2_PickupDelay = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLimit2_PickupDelay.ToString()).Value);
            } catch { }
            devConfigData.Limit2_OpIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit2_OpIdx.ToString()).Value;
            devConfigData.Limit2_DataListIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit2_DataListIdx.ToString()).Value;
            try {
                devConfigData.Limit2_Limit = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit2_Limit.ToString()).Value);
            } catch { }
            devConfigData.Limit2_Type = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit2_Type.ToString()).Value;

            // This limit block follows the same pattern as Limit0, with its own enum members.
            devConfigData.Limit3_OnOff = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit3_OnOff.ToString()).Value;
            try {
                devConfigData.Limit3_Hyst = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit3_Hyst.ToString()).Value);
            } catch { }
            try {
                devConfigData.Limit3_PickupDelay = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLimit3_PickupDelay.ToString()).Value);
            } catch { }
            devConfigData.Limit3_OpIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit3_OpIdx.ToString()).Value;
            devConfigData.Limit3_DataListIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit3_DataListIdx.ToString()).Value;
            try {
                devConfigData.Limit3_Limit = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit3_Limit.ToString()).Value);
            } catch { }
            devConfigData.Limit3_Type = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit3_Type.ToString()).Value;

            // This limit block follows the same pattern as Limit0, with its own enum members.
            devConfigData.Limit4_OnOff = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit4_OnOff.ToString()).Value;
            try {
                devConfigData.Limit4_Hyst = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit4_Hyst.ToString()).Value);
            } catch { }
            try {
                devConfigData.Limit4_PickupDelay = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLimit4_PickupDelay.ToString()).Value);
            } catch { }
            devConfigData.Limit4_OpIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit4_OpIdx.ToString()).Value;
            devConfigData.Limit4_DataListIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit4_DataListIdx.ToString()).Value;
            try {
                devConfigData.Limit4_Limit = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit4_Limit.ToString()).Value);
            } catch { }
            devConfigData.Limit4_Type = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit4_Type.ToString()).Value;

            // Last limit block; it follows the same pattern as Limit0.
            devConfigData.Limit5_OnOff = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit5_OnOff.ToString()).Value;
            try {
                devConfigData.Limit5_Hyst = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit5_Hyst.ToString()).Value);
            } catch { }
            try {
                devConfigData.Limit5_PickupDelay = Convert.ToUInt64(GetParameter(PAC3200SParameterEnum.ParamLimit5_PickupDelay.ToString()).Value);
            } catch { }
            devConfigData.Limit5_OpIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit5_OpIdx.ToString()).Value;
            devConfigData.Limit5_DataListIdx = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit5_DataListIdx.ToString()).Value;
            try {
                devConfigData.Limit5_Limit = Convert.ToSingle(GetParameter(PAC3200SParameterEnum.ParamLimit5_Limit.ToString()).Value);
            } catch { }
            devConfigData.Limit5_Type = (UInt64)GetParameter(PAC3200SParameterEnum.ParamLimit5_Type.ToString()).Value;


            // ===========================================NETADDRESSES===================================================================
            PhysicalAddress mac = (PhysicalAddress)GetParameter(PAC3200SParameterEnum.ParamMacAddress.ToString()).Value;
            // The Value must be a PhysicalAddress; GetAddressBytes gives its raw bytes, for
            // example an array of length 6 for a six-byte MAC.
            devConfigData.MacAddress = mac.GetAddressBytes();  

            IPAddress adr = (IPAddress)GetParameter(PAC3200SParameterEnum.ParamIpAddress.ToString()).Value;
            devConfigData.IpAddress = adr.Address;

            adr = (IPAddress)GetParameter(PAC3200SParameterEnum.ParamSubnet.ToString()).Value;
            devConfigData.Subnet = adr.Address;

            adr = (IPAddress)GetParameter(PAC3200SParameterEnum.ParamGateway.ToString()).Value;
            // The gateway follows the same IPv4-only rule as the two addresses above.
            devConfigData.Gateway = adr.Address;

            // Protocol must be a boxed UInt64, like the other strictly unboxed fields.
            devConfigData.Protocol = (UInt64)GetParameter(PAC3200SParameterEnum.ParamProtocol.ToString()).Value;

            // ===========================================IDENTIFICATION===================================================================
            devConfigData.ManufDate = (DateTime)GetParameter(PAC3200SParameterEnum.ParamManufDate.ToString()).Value;

            // Text fields go through CopyChars with the width given for each field. Because the
            // array is an out argument, the field receives whatever array CopyChars assigns, not
            // the one allocated here.
            char[] tmpString = new char[256];
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamManufacturer.ToString()).Value, 256);
            devConfigData.Manufacturer = tmpString;

            tmpString = new char[20];
            // Each text field has its own width: 20 here, then 16, 32, 22, 16, 54 and 54 for the
            // fields that follow.
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamOrderID_PMD.ToString()).Value, 20);
            devConfigData.OrderID_PMD = tmpString;

            tmpString = new char[16];
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamSerialNum_PMD.ToString()).Value, 16);
            devConfigData.SerialNum_PMD = tmpString;

            try {
                // Convert.ToUInt16 accepts values from 0 to 65535; a value such as 70000 throws
                // OverflowException, which the catch drops, leaving the initial revision.
                devConfigData.HardwareRevision_PMD = Convert.ToUInt16(GetParameter(PAC3200SParameterEnum.ParamHardwareRevision_PMD.ToString()).Value);
            } catch { }
            // Both revisions are kept as strings without CopyChars, so no fixed width is applied
            // to them here. The cast requires a string or null.
            devConfigData.SoftwareRevision_PMD = (string)GetParameter(PAC3200SParameterEnum.ParamSoftwareRevision_PMD.ToString()).Value;
            devConfigData.BootloaderRevision = (string)GetParameter(PAC3200SParameterEnum.ParamBootloaderRevision.ToString()).Value;

            tmpString = new char[32];
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamAKZ_PMD.ToString()).Value, 32);
            devConfigData.AKZ_PMD = tmpString;

            tmpString = new char[22];
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamOKZ_PMD.ToString()).Value, 22);
            devConfigData.OKZ_PMD = tmpString;

            tmpString = new char[16];
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamInstallDate_PMD.ToString()).Value, 16);
            devConfigData.InstallDate_PMD = tmpString;

            tmpString = new char[54];
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamDescriptor_PMD.ToString()).Value, 54);
            devConfigData.Descriptor_PMD = tmpString;

            tmpString = new char[54];
            PAC3200S_Online.CopyChars(out tmpString, (string)GetParameter(PAC3200SParameterEnum.ParamSignature_PMD.ToString()).Value, 54);
            devConfigData.Signature_PMD = tmpString;

            // ===========================================ACCESS_PROTECTION===================================================================
            devConfigData.Password = (UInt64)GetParameter(PAC3200SParameterEnum.ParamPassword.ToString()).Value;
            // Password and PwProtOn must both be boxed UInt64; a mismatch throws out of the method
            // like the other strict fields.
            devConfigData.PwProtOn = (UInt64)GetParameter(PAC3200SParameterEnum.ParamPwProtOn.ToString()).Value;

            // A new object is built on every call, filled from the parameter values as they stand
            // at the time of the call.
            return devConfigData;
        }
        #endregion
    }
}
