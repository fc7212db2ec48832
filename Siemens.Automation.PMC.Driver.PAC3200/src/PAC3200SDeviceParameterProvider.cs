/*
 * Builds the complete parameter set for one device model, all inside the constructor. Each
 * parameter is created from a name taken from PAC3200SParameterEnum, a default value, a category
 * and a value type. It is then fetched back by that same name so its state, display group, allowed
 * values and, in one case, its format can be set. Blocks are grouped into regions by category, and
 * two reused locals carry the current category and name from one block to the next. After the last
 * parameter exists, LocalizePAC3200Parameters and then RebuildCategoryList run, in that order.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Properties;
using ParameterState = Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterState;
using RangeType = Siemens.Automation.PMC.Base.Datatypes.Drivers.RangeType;
using ParameterFormatType = Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterFormatType;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Derivation of the device parameter class, including device parameters as defined in the requirement specification
    /// </summary>
    [Serializable]
    public partial class PAC3200SDeviceParameterProvider : DeviceParameterProvider
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PAC3200SDeviceParameterProvider()
        {
            #region IM0 - Variables/Categories

            // deviceParameter is reused by every block and always holds whatever GetParameter
            // returned last. Each block must assign it before touching StateProvider,
            // LocalizedGroup or FormatProvider. If that assignment were dropped, the settings
            // would silently be applied to the previous parameter.
            IDeviceParameter deviceParameter;

            // Both strings start empty, but every CreateDeviceParameter call comes after both have
            // been given a real enum name. The empty starting values are therefore never passed
            // on.
            string strName = string.Empty;
            string strCategory = string.Empty;

            // strCategory stays in force until the next region assigns it again, so every
            // parameter created in between joins this category. A block moved into another region
            // takes that region's category without any change to the block itself.
            strCategory = PAC3200SParameterCategoryEnum.CatIdentification.ToString();

            // Every block keeps the same order: set strName, create the parameter under that name,
            // then call GetParameter with the same name to get the created object. The lookup
            // relies on CreateDeviceParameter having registered the parameter under strName. A
            // block that forgot to reassign strName would create or fetch the wrong entry.
            strName = Enums.PAC3200SParameterEnum.ParamManufacturer.ToString();
            // This seven-argument form also passes a localized display name and a localized group
            // text from Resources. Most parameters further down use the shorter five-argument
            // form, which has neither.
            CreateDeviceParameter(strName, Resources.strIM0Manufacturer, " ", strCategory, Resources.strIdentification, typeof(string), true);
            deviceParameter = GetParameter(strName);
            // The first seven identification entries, from the manufacturer through the bootloader
            // revision, are set to ReadOnly. Starting with the AKZ entry, the remaining
            // identification strings are Modifiable.
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;

            strName = Enums.PAC3200SParameterEnum.ParamOrderID_PMD.ToString();
            CreateDeviceParameter(strName, Resources.strIM0OrderID, " ", strCategory, Resources.strIdentification, typeof(string), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;

            strName = Enums.PAC3200SParameterEnum.ParamSerialNum_PMD.ToString();
            CreateDeviceParameter(strName, Resources.strIM0SerialNumber, "", strCategory, Resources.strIdentification, typeof(string), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;

            strName = Enums.PAC3200SParameterEnum.ParamManufDate.ToString();
            // The manufacturing date is the only identification entry created with the shorter
            // form, so it gets no localized name or group here. Its default is DateTime.MinValue
            // and its declared type is DateTime.
            CreateDeviceParameter(strName, DateTime.MinValue, strCategory, typeof(DateTime), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;

            strName = Enums.PAC3200SParameterEnum.ParamHardwareRevision_PMD.ToString();
            // The (UInt32) cast makes the boxed default a UInt32, matching typeof(UInt32); a bare
            // 0 literal would be an Int32. The (UInt64) and (Single) casts on defaults and range
            // ends throughout the constructor follow the same rule, keeping each value the same
            // type as its declaration.
            CreateDeviceParameter(strName, Resources.strIM0HardwareRevision, (UInt32)0, strCategory, Resources.strIdentification, typeof(UInt32), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;

            strName = Enums.PAC3200SParameterEnum.ParamSoftwareRevision_PMD.ToString();
            CreateDeviceParameter(strName, Resources.strIM0SoftwareRevision, " ", strCategory, Resources.strIdentification, typeof(string), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;

            strName = Enums.PAC3200SParameterEnum.ParamBootloaderRevision.ToString();
            CreateDeviceParameter(strName, Resources.strBootloaderRevision, " ", strCategory, Resources.strIdentification, typeof(string), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;

            strName = Enums.PAC3200SParameterEnum.ParamAKZ_PMD.ToString();
            // AKZ and OKZ, and later the signature, pass false as the last argument. The
            // installation date and the descriptor pass true. All five are set Modifiable.
            CreateDeviceParameter(strName, Resources.strIM1AKZ, "", strCategory, Resources.strIdentification, typeof(string), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamOKZ_PMD.ToString();
            CreateDeviceParameter(strName, Resources.strIM1OKZ, "", strCategory, Resources.strIdentification, typeof(string), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamInstallDate_PMD.ToString();
            // The installation date is declared as a string with an empty default. The
            // manufacturing date above uses DateTime instead.
            CreateDeviceParameter(strName, Resources.strIM2InstallationDate, "", strCategory, Resources.strIdentification, typeof(string), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamDescriptor_PMD.ToString();
            CreateDeviceParameter(strName, Resources.strIM3Descriptor, "", strCategory, Resources.strIdentification, typeof(string), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamSignature_PMD.ToString();
            CreateDeviceParameter(strName, Resources.strIM4Signature, "", strCategory, Resources.strIdentification, typeof(string), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            #endregion

            #region Language

            // The language region reuses the same locals. From here on, strCategory names the
            // language category for the three parameters that follow.
            strCategory = PAC3200SParameterCategoryEnum.CatLanguage.ToString();

            strName = Enums.PAC3200SParameterEnum.ParamActiveLang.ToString();

            // The active language is a UInt64 with default 1, created with the short form and no
            // localized group.
            CreateDeviceParameter(strName, (UInt64)1, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            // Eight allowed values are listed, and 6 is not among them. Because an explicit list
            // is used rather than bounds, 6 is rejected even though it lies between 5 and 7. The
            // default of 1 is in the list, and any further accepted value must be added here.
            deviceParameter.StateProvider.SetRange((UInt64)0, 
                (UInt64)1, (UInt64)2, 
                (UInt64)3, (UInt64)4,
                (UInt64)5, (UInt64)7,
                (UInt64)8);

            strName = Enums.PAC3200SParameterEnum.ParamPhIdent.ToString();

            // The phase identification default is the IEC member cast to UInt64, and UInt64 is
            // also the declared type. The range ends are the IEC and ANSI members, also cast. The
            // accepted span therefore follows their numeric values, and reordering or renumbering
            // that enum would change what is accepted.
            CreateDeviceParameter(strName, (UInt64)PAC3200SPhaseIDEnum.IEC, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)PAC3200SPhaseIDEnum.IEC, (UInt64)PAC3200SPhaseIDEnum.ANSI);

            strName = Enums.PAC3200SParameterEnum.ParamLangPackVer.ToString();

            // The language pack version is a UInt64 defaulting to 0. It is set Inactive and no
            // range is given for it.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Inactive;

            #endregion

            #region Basic settings

            // The basic settings region covers the name, the voltage input group and the current
            // input group. Group membership comes from LocalizedGroup on each parameter, not from
            // strCategory.
            strCategory = PAC3200SParameterCategoryEnum.CatBasicSettings.ToString();

            strName = Enums.PAC3200SParameterEnum.Name.ToString();
            // The name uses the seven-argument form, so it gets Resources.strName as its display
            // text and Resources.strBasicSettings as its group text. Its empty default is set
            // Modifiable.
            CreateDeviceParameter(strName, Resources.strName, "", strCategory, Resources.strBasicSettings, typeof(string), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            
            strName = Enums.PAC3200SParameterEnum.ParamVoltageConnectionType.ToString();
            // The voltage connection type stores the enum member itself and declares the enum
            // type, whereas the phase identification above casts to UInt64. The range ends are the
            // _3P4W and _1P2W members, so the accepted set depends on their order in
            // PAC3200VoltageConnectionTypeEnum.
            CreateDeviceParameter(strName, PAC3200VoltageConnectionTypeEnum._3P4W, strCategory, typeof(PAC3200VoltageConnectionTypeEnum), false);
            deviceParameter = GetParameter(strName);
            // LocalizedGroup is set on each parameter separately rather than carried over like
            // strCategory. Six parameters, from the connection type to the PT secondary, each set
            // strGroupVoltageInput themselves.
            deviceParameter.LocalizedGroup = Resources.strGroupVoltageInput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange(PAC3200VoltageConnectionTypeEnum._3P4W, PAC3200VoltageConnectionTypeEnum._1P2W);

            strName = Enums.PAC3200SParameterEnum.ParamPTTransformer.ToString();
            // The PT transformer flag defaults to false and is Modifiable. The next block creates
            // ParamPTTransformerPrev with the same default and group but in the Inactive state.
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupVoltageInput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamPTTransformerPrev.ToString();
            // This Prev entry is set Inactive and has no range, since it is a Boolean.
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupVoltageInput;
            deviceParameter.StateProvider.State = ParameterState.Inactive;

            strName = Enums.PAC3200SParameterEnum.ParamMeasuredVoltage.ToString();
            // The measured voltage defaults to 400, which sits inside its 1 to 690 bounds.
            CreateDeviceParameter(strName, (UInt64)400, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupVoltageInput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)690);

            strName = Enums.PAC3200SParameterEnum.ParamPTPrimary.ToString();
            // The PT primary defaults to 10000 within 1 to 999999 and starts Inactive, like the PT
            // secondary below. The constructor only sets these starting states; nothing in it
            // changes them later.
            CreateDeviceParameter(strName, (UInt64)10000, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupVoltageInput;
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)999999);
            
            strName = Enums.PAC3200SParameterEnum.ParamPTSecondary.ToString();
            // The PT secondary shares the 690 upper bound of the measured voltage, with a default
            // of 100. It is also Inactive at first.
            CreateDeviceParameter(strName, (UInt64)100, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupVoltageInput;
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)690);
            
            strName = Enums.PAC3200SParameterEnum.ParamCTTransformer.ToString();
            // The CT transformer flag defaults to true and is ReadOnly. The PT transformer flag
            // above defaults to false and is Modifiable.
            CreateDeviceParameter(strName, true, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupCurrentInput;
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;
            
            strName = Enums.PAC3200SParameterEnum.ParamMeasuredCurrent.ToString();
            // The measured current is the first entry in the current input group. It defaults to 5
            // and starts Inactive.
            CreateDeviceParameter(strName, (UInt64)5, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupCurrentInput;
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            // With RangeType.Explicit, SetRange lists allowed values rather than bounds. Only 1 and
            // 5 are accepted here, not 2 to 4, and the default of 5 is one of them.
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)5);
            
            strName = Enums.PAC3200SParameterEnum.ParamCTPrimary.ToString();
            // The CT primary defaults to 5 inside the 1 to 99999 bounds, the same default as the
            // CT secondary. Unlike the secondary, it uses bounds, so every value in between is
            // accepted.
            CreateDeviceParameter(strName, (UInt64)5, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupCurrentInput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)99999);
            
            strName = Enums.PAC3200SParameterEnum.ParamCTSecondary.ToString();
            CreateDeviceParameter(strName, (UInt64)5, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupCurrentInput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            // As with the measured current, RangeType.Explicit makes 1 and 5 the only accepted
            // secondary currents. The default of 5 must stay one of them.
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)5);
            
            strName = Enums.PAC3200SParameterEnum.ParamPolarity.ToString();
            // Polarity is a Boolean defaulting to false and is Modifiable. It is the last of the
            // five current input entries.
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupCurrentInput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            
            #endregion

            #region Power demand

            // The power demand region sets no LocalizedGroup on any of its five parameters, so
            // only strCategory groups them.
            strCategory = PAC3200SParameterCategoryEnum.CatPowerDemand.ToString();

            strName = Enums.PAC3200SParameterEnum.ParamLPPeriodLength.ToString();
            // The period length defaults to 15 and is bounded by 1 and 60.
            CreateDeviceParameter(strName, (UInt64)15, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)60);
            
            strName = Enums.PAC3200SParameterEnum.ParamSyncViaBusPrev.ToString();
            // The sync flags come in pairs. Each Prev entry is Inactive with default false and is
            // created just before its Modifiable counterpart: bus first, then digital input.
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Inactive;

            strName = Enums.PAC3200SParameterEnum.ParamSyncViaBus.ToString();
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            
            strName = Enums.PAC3200SParameterEnum.ParamSyncViaDIPrev.ToString();
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            
            strName = Enums.PAC3200SParameterEnum.ParamSyncViaDI.ToString();
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            #endregion

            #region Integrated I/O

            // The integrated I/O region splits its entries into a digital input group and a
            // digital output group through LocalizedGroup. Only ParamDIActionPrev has no group.
            strCategory = PAC3200SParameterCategoryEnum.CatIntegratedIO.ToString();

            strName = Enums.PAC3200SParameterEnum.ParamDIActionPrev.ToString();
            // The DI action Prev entry is created before ParamDIAction with the same default,
            // SyncPCN cast to UInt64. It is Inactive and gets neither a group nor a range.
            CreateDeviceParameter(strName, (UInt64)PAC3200SDIActionEnum.SyncPCN, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            
            strName = Enums.PAC3200SParameterEnum.ParamDIAction.ToString();
            CreateDeviceParameter(strName, (UInt64)PAC3200SDIActionEnum.SyncPCN, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalInput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            // The bounds are the NoAction and SyncPCN members cast to UInt64, so the default
            // SyncPCN sits at the upper end. Reordering PAC3200SDIActionEnum would shift the
            // accepted span.
            deviceParameter.StateProvider.SetRange((UInt64)PAC3200SDIActionEnum.NoAction, (UInt64)PAC3200SDIActionEnum.SyncPCN);

            strName = Enums.PAC3200SParameterEnum.ParamInPulseTypeIdx.ToString();
            // The input pulse type defaults to AE, and its bounds run from AR to AE, so the
            // default is again the upper end. This entry is set Inactive.
            CreateDeviceParameter(strName, (UInt64)PAC3200SPulseEnum.AE, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalInput;
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)PAC3200SPulseEnum.AR, (UInt64)PAC3200SPulseEnum.AE);
            
            strName = Enums.PAC3200SParameterEnum.ParamInPulseRatio.ToString();
            // The input pulse ratio uses the same 1 to 999 bounds as the output pulse ratio
            // further down, with default 1. It is set Inactive.
            CreateDeviceParameter(strName, (UInt64)1, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalInput;
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)999);
            
            strName = Enums.PAC3200SParameterEnum.ParamDoGroupAssign.ToString();
            // Six parameters form the digital output group: group assignment, action, limit value
            // index, pulse type, pulse ratio and pulse length. All six are set Modifiable.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalOutput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            // The group assignment default of 0 is at the lower bound of 0 to 99.
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)99);
            
            strName = Enums.PAC3200SParameterEnum.ParamDOAction.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalOutput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            // The DO action is bounded by plain numbers 0 to 5, not by enum members, with default
            // 0.
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)5);
            
            strName = Enums.PAC3200SParameterEnum.ParamOLimValIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalOutput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            // The limit value index accepts 0 to 6 and defaults to 0.
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)6);
            
            strName = Enums.PAC3200SParameterEnum.ParamOutPulseTypeIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)1, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalOutput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            // The output pulse type defaults to 1 within 0 to 3. Here the bounds are plain
            // numbers, whereas the input pulse type above uses enum members.
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)3);
            
            strName = Enums.PAC3200SParameterEnum.ParamOutPulseRatio.ToString();
            CreateDeviceParameter(strName, (UInt64)1, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalOutput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)1, (UInt64)999);
            
            strName = Enums.PAC3200SParameterEnum.ParamOutPulseLen.ToString();
            CreateDeviceParameter(strName, (UInt64)100, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupDigitalOutput;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            // The pulse length defaults to 100 within 30 to 500. Because the lower bound is 30, a
            // value of 0 falls outside the range.
            deviceParameter.StateProvider.SetRange((UInt64)30, (UInt64)500);            

            #endregion

            #region Communication

            // The communication region holds the MAC address, the three IP settings and the
            // protocol.
            strCategory = PAC3200SParameterCategoryEnum.CatCommunication.ToString();
            
            strName = Enums.PAC3200SParameterEnum.ParamMacAddress.ToString();
            // The MAC default is built from new byte[6], which the runtime fills with zeros. The
            // entry is declared as PhysicalAddress and set ReadOnly.
            CreateDeviceParameter(strName, new PhysicalAddress(new byte[6]), strCategory, typeof(PhysicalAddress), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;
            
            strName = Enums.PAC3200SParameterEnum.ParamIpAddress.ToString();
            // IPAddress.Parse turns the dotted literal into an IPAddress at construction time. A
            // malformed literal here would throw FormatException from the constructor itself, and
            // no provider could then be created.
            CreateDeviceParameter(strName, IPAddress.Parse("192.168.1.123"), strCategory, typeof(IPAddress), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            
            strName = Enums.PAC3200SParameterEnum.ParamSubnet.ToString();
            // The subnet mask is stored as an IPAddress as well, declared with typeof(IPAddress),
            // and is Modifiable.
            CreateDeviceParameter(strName, IPAddress.Parse("255.255.255.0"), strCategory, typeof(IPAddress), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            
            strName = Enums.PAC3200SParameterEnum.ParamGateway.ToString();
            // The gateway follows the same pattern as the address and the mask: parsed once here
            // and set Modifiable.
            CreateDeviceParameter(strName, IPAddress.Parse("192.168.1.1"), strCategory, typeof(IPAddress), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            
            strName = Enums.PAC3200SParameterEnum.ParamProtocol.ToString();
            CreateDeviceParameter(strName, Enums.PAC3200ProtocolTypeEnum.SEABUS, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            // The protocol's bounds are given as UInt64 values 0 and 1, which span two values.
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            #endregion

            #region Display

            // The display region holds five Modifiable UInt64 settings, each with bounds and no
            // LocalizedGroup.
            strCategory = PAC3200SParameterCategoryEnum.CatDisplay.ToString();

            strName = Enums.PAC3200SParameterEnum.ParamDispRefresh.ToString();
            // The refresh default of 330 equals the lower bound of 330 to 3000, so it cannot be
            // lowered any further.
            CreateDeviceParameter(strName, (UInt64)330, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)330, (UInt64)3000);

            strName = Enums.PAC3200SParameterEnum.ParamDispContrast.ToString();
            // The contrast defaults to 5, which is the middle of its 0 to 10 bounds.
            CreateDeviceParameter(strName, (UInt64)5, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)10);

            strName = Enums.PAC3200SParameterEnum.ParamDispNormal.ToString();
            // The normal setting defaults to 3, the top of 0 to 3. The dimmed setting below shares
            // those bounds but defaults to 1.
            CreateDeviceParameter(strName, (UInt64)3, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)3);

            strName = Enums.PAC3200SParameterEnum.ParamDispDimmed.ToString();
            CreateDeviceParameter(strName, (UInt64)1, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)3);

            strName = Enums.PAC3200SParameterEnum.ParamDispDimTime.ToString();
            // The dim time defaults to 3 within 0 to 99.
            CreateDeviceParameter(strName, (UInt64)3, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)99);

            #endregion

            #region Advanced

            // The advanced region holds the zero-point suppression, two password entries, six
            // limit groups, six logic indices and the counter source, all under one category.
            strCategory = PAC3200SParameterCategoryEnum.CatAdvanced.ToString();

            strName = Enums.PAC3200SParameterEnum.ParamZPSuppress.ToString();
            // The suppression value is a Single with default 1 and Single bounds 0 and 10, so
            // fractional values between them can be held.
            CreateDeviceParameter(strName, (Single)1, strCategory, typeof(Single), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((Single)0, (Single)10);

            strName = Enums.PAC3200SParameterEnum.ParamPassword.ToString();
            // The password is a UInt64 defaulting to 0, placed in strGroupPassword and set
            // Inactive.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupPassword;
            deviceParameter.StateProvider.State = ParameterState.Inactive;
            // A new PAC3200SParameterFormatProvider is built with ParameterFormatType.Password and
            // attached only to this parameter. No other parameter in the constructor gets a
            // FormatProvider.
            PAC3200SParameterFormatProvider formatProvider = new PAC3200SParameterFormatProvider(ParameterFormatType.Password);
            deviceParameter.FormatProvider = formatProvider;

            strName = Enums.PAC3200SParameterEnum.ParamPwProtOn.ToString();
            // The protection flag shares the password group. It is ReadOnly and has an explicit
            // list of 0 and 1.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupPassword;
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            // The next 36 blocks are six limit groups, 0 through 5, with six parameters each:
            // OnOff, Hyst, PickupDelay, DataListIdx, Limit and Type. Only the names and
            // strGroupLimit0 to strGroupLimit5 differ between groups. A change to one group's
            // layout must be repeated in all six to keep them alike.
            strName = Enums.PAC3200SParameterEnum.ParamLimit0_OnOff.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit0;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            // OnOff uses RangeType.Explicit with 0 and 1, while Type below uses a 0 to 1 range. Both
            // accept the same two values.
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            strName = Enums.PAC3200SParameterEnum.ParamLimit0_Hyst.ToString();
            // The hysteresis is a Single, bounded by 0 and 20, with its default at the lower
            // bound.
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit0;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((Single)0, (Single)20);  

            strName = Enums.PAC3200SParameterEnum.ParamLimit0_PickupDelay.ToString();
            // The pickup delay is a UInt64 bounded by 0 and 10, defaulting to 0.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit0;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)10);

            strName = Enums.PAC3200SParameterEnum.ParamLimit0_DataListIdx.ToString();
            // 0x24 is 36, so the data list index is bounded by 0 and 36, with default 0.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit0;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)0x24);

            strName = Enums.PAC3200SParameterEnum.ParamLimit0_Limit.ToString();
            // For the threshold itself only the state is set. No RangeType or SetRange call
            // follows, unlike the other five entries of the group.
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit0;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamLimit0_Type.ToString();
            // The type is bounded by 0 and 1 and defaults to 0.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit0;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            // Limit group 1 repeats group 0 block for block, changing only the parameter names and
            // strGroupLimit1.
            strName = Enums.PAC3200SParameterEnum.ParamLimit1_OnOff.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit1;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            strName = Enums.PAC3200SParameterEnum.ParamLimit1_Hyst.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit1;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((Single)0, (Single)20);  

            strName = Enums.PAC3200SParameterEnum.ParamLimit1_PickupDelay.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit1;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)10);

            strName = Enums.PAC3200SParameterEnum.ParamLimit1_DataListIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit1;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)0x24);

            strName = Enums.PAC3200SParameterEnum.ParamLimit1_Limit.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit1;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamLimit1_Type.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit1;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            // Limit group 2 follows the same six-block pattern under strGroupLimit2.
            strName = Enums.PAC3200SParameterEnum.ParamLimit2_OnOff.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit2;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            strName = Enums.PAC3200SParameterEnum.ParamLimit2_Hyst.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit2;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((Single)0, (Single)20);            

            strName = Enums.PAC3200SParameterEnum.ParamLimit2_PickupDelay.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit2;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)10);

            strName = Enums.PAC3200SParameterEnum.ParamLimit2_DataListIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit2;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)0x24);

            strName = Enums.PAC3200SParameterEnum.ParamLimit2_Limit.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit2;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamLimit2_Type.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit2;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            // Limit group 3 follows the same pattern under strGroupLimit3.
            strName = Enums.PAC3200SParameterEnum.ParamLimit3_OnOff.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit3;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            strName = Enums.PAC3200SParameterEnum.ParamLimit3_Hyst.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit3;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((Single)0, (Single)20);           

            strName = Enums.PAC3200SParameterEnum.ParamLimit3_PickupDelay.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit3;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)10);

            strName = Enums.PAC3200SParameterEnum.ParamLimit3_DataListIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit3;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)0x24);

            strName = Enums.PAC3200SParameterEnum.ParamLimit3_Limit.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit3;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamLimit3_Type.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit3;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            // Limit group 4 follows the same pattern under strGroupLimit4.
            strName = Enums.PAC3200SParameterEnum.ParamLimit4_OnOff.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit4;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            strName = Enums.PAC3200SParameterEnum.ParamLimit4_Hyst.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit4;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((Single)0, (Single)20);            

            strName = Enums.PAC3200SParameterEnum.ParamLimit4_PickupDelay.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit4;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)10);

            strName = Enums.PAC3200SParameterEnum.ParamLimit4_DataListIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit4;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)0x24);

            strName = Enums.PAC3200SParameterEnum.ParamLimit4_Limit.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit4;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamLimit4_Type.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit4;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            // Limit group 5 is the last of the six and uses strGroupLimit5.
            strName = Enums.PAC3200SParameterEnum.ParamLimit5_OnOff.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit5;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Explicit;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            strName = Enums.PAC3200SParameterEnum.ParamLimit5_Hyst.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit5;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((Single)0, (Single)20);            

            strName = Enums.PAC3200SParameterEnum.ParamLimit5_PickupDelay.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit5;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)10);

            strName = Enums.PAC3200SParameterEnum.ParamLimit5_DataListIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit5;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)0x24);

            strName = Enums.PAC3200SParameterEnum.ParamLimit5_Limit.ToString();
            CreateDeviceParameter(strName, (Single)0, strCategory, typeof(Single), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit5;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;

            strName = Enums.PAC3200SParameterEnum.ParamLimit5_Type.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimit5;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)1);

            // The six OpIdx entries are created after all limit groups and share
            // strGroupLimitLogic rather than their limit's own group. Each is bounded by 0 and 2
            // and defaults to 0.
            strName = Enums.PAC3200SParameterEnum.ParamLimit0_OpIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimitLogic;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)2);

            strName = Enums.PAC3200SParameterEnum.ParamLimit1_OpIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimitLogic;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)2);

            strName = Enums.PAC3200SParameterEnum.ParamLimit2_OpIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimitLogic;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)2);

            strName = Enums.PAC3200SParameterEnum.ParamLimit3_OpIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimitLogic;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)2);

            strName = Enums.PAC3200SParameterEnum.ParamLimit4_OpIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimitLogic;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)2);

            strName = Enums.PAC3200SParameterEnum.ParamLimit5_OpIdx.ToString();
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.LocalizedGroup = Resources.strGroupLimitLogic;
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)2);
            
            strName = Enums.PAC3200SParameterEnum.ParamCtrSource.ToString();
            // The counter source is bounded by 0 and 8, defaults to 0, passes false as the last
            // argument and has no group.
            CreateDeviceParameter(strName, (UInt64)0, strCategory, typeof(UInt64), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Modifiable;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange((UInt64)0, (UInt64)8);

            #endregion

            #region Miscellaneous

            // The miscellaneous region holds three entries, and none of them can be modified at
            // first.
            strCategory = PAC3200SParameterCategoryEnum.CatMiscellaneous.ToString();

            strName = Enums.PAC3200SParameterEnum.ParamActive.ToString();
            // The Active flag is a Boolean defaulting to false and set Inactive.
            CreateDeviceParameter(strName, false, strCategory, typeof(Boolean), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Inactive;

            strName = Enums.PAC3200SParameterEnum.ParamDemoMode.ToString();
            // Demo mode stores the DeviceDemoModeEnum member Off and declares that enum type. It
            // is set Inactive.
            CreateDeviceParameter(strName, DeviceDemoModeEnum.Off, strCategory, typeof(DeviceDemoModeEnum), false);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.Inactive;

            strName = Enums.PAC3200SParameterEnum.ParamConnection.ToString();
            // The connection is ReadOnly but still gets bounds from SEABUSTCP to S7PLC. Those
            // bounds follow the member order of PAC3200ConnectionTypeEnum, and the default is the
            // lower end.
            CreateDeviceParameter(strName, PAC3200ConnectionTypeEnum.SEABUSTCP, strCategory, typeof(PAC3200ConnectionTypeEnum), true);
            deviceParameter = GetParameter(strName);
            deviceParameter.StateProvider.State = ParameterState.ReadOnly;
            deviceParameter.StateProvider.RangeType = RangeType.Range;
            deviceParameter.StateProvider.SetRange(PAC3200ConnectionTypeEnum.SEABUSTCP, PAC3200ConnectionTypeEnum.S7PLC);

            #endregion

            // Called only after every CreateDeviceParameter call above, so every parameter already
            // exists when it runs. New parameters must be created before this line.
            LocalizePAC3200Parameters();

            // Runs last, after every strCategory value has been used for the parameters above.
            this.RebuildCategoryList();
        }

        #endregion        
    }
}
