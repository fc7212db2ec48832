/*
 * Maps a TypeEnum value to two separate category codes: a PropertyFormat from ToPropertyFormat and
 * a MeasurementFormatType from ToMeasurementFormatType. Each method is one switch whose stacked
 * case labels fall through to a shared return, so a call is a pure lookup with no state, no side
 * effects and no required call order. The two switches are independent tables. A value can land in
 * unrelated groups in each, and a value listed in one switch but not in the other makes the other
 * method throw ArgumentOutOfRangeException. A new TypeEnum member therefore needs a case in both
 * switches if both methods will be asked about it.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Copacabana
{
    /// <summary>
    /// Has no fields, caches and constructors, so a result depends only on the TypeEnum argument
    /// passed in. Both members are extension methods, so callers write someType.ToPropertyFormat()
    /// or someType.ToMeasurementFormatType() on any TypeEnum value.
    /// </summary>
    public static class TypeEnumExtensions
    {
        /// <summary>
        /// Returns the PropertyFormat group for a TypeEnum by falling through stacked case labels
        /// to one return per group. C# rejects duplicate case labels, so each listed value has
        /// exactly one result and a value cannot be claimed by two groups by mistake. Anything not
        /// listed, including an integer cast to TypeEnum that matches no member, reaches the
        /// default branch and throws. For example, U32SWAPED falls through the unsigned group and
        /// yields PropertyFormat.Unsigned, while TRIP_LOG is not listed here and throws, even
        /// though ToMeasurementFormatType maps it to Float.
        /// </summary>
        public static PropertyFormat ToPropertyFormat(this TypeEnum typeEnum)
        {
            // Case labels are constants and unique, so the order of the groups has no effect on
            // the result. Groups can be moved or split freely, as long as each value stays under
            // the return it needs.
            switch (typeEnum)
            {
                // Bit field
                case TypeEnum.STATUS_GLOBAL_1_DLOG_BITFIELD: //in ETUDefines.cs
                // The run of STATUS_ labels starting just above and ending at
                // STATUS_WARNINGS_ALARMS_5_DLOG_BITFIELD gets CompoundStraightFormat here.
                // ToMeasurementFormatType puts the same values in its Unsigned16 group rather than
                // its Compound group, so the two methods do not agree on how these bitfields are
                // classed.
                case TypeEnum.STATUS_GLITCH_1_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_FLAGS_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_FLAGS_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_ACCESSORIES_1_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_ACCESSORIES_2_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TIMING_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TIMING_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TRIPS_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TRIPS_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TRIPS_3_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_3_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_4_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_5_DLOG_BITFIELD: //in ETUDefines.cs
                // From this label down to UNIT_CONFIGURATION_2_BITFIELD, the bitfields also appear
                // in the Compound group of ToMeasurementFormatType. The one exception is
                // ETU_COM_MODBUS_TCP_FLAGS_BITFIELD, which gets a result of its own there.
                case TypeEnum.STATUS_EKIP_SIGNALLING_10K_INPUT_A_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_EKIP_SIGNALLING_2K_INPUT_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_EKIP_SIGNALLING_10K_OUTPUT_A_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_EKIP_SIGNALLING_2K_OUTPUT_BITFIELD: //in ETUDefines.cs
                case TypeEnum.CB_FLAGS_BITFIELD: //in ETUDefines.cs
                case TypeEnum.TIME_ZONE_SETTINGS_BITFIELD: //in ETUDefines.cs
                case TypeEnum.UNIT_CONFIGURATION_3_BITFIELD: //in ETUDefines.cs
                case TypeEnum.L_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.S_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.I_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.G_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.GEXT_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.IU_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.UV_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.OV_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.RP_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.UF_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.OF_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.T_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.RC_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.LC_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.MCR_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.VU_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.SECOND_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.D_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_2K_1_2K_2_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_2K_3_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_A_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_B_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_C_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_D_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_E_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_F_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_G_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_H_BITFIELD: //in ETUDefines.cs
                case TypeEnum.TRIP_HISTORY_1_NEWEST_BITFIELD: //in ETUDefines.cs
                // Here the MODBUS_TCP_FLAGS bitfield shares CompoundStraightFormat with its
                // REDUNDANT neighbour on the next line. In ToMeasurementFormatType the two part
                // ways: this one alone returns RevesreRegisters, and the redundant one returns
                // Compound.
                case TypeEnum.ETU_COM_MODBUS_TCP_FLAGS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_TCP_REDUNDANT_FLAGS_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_2K_1_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_2K_2_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_2K_3_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_10K_1_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_10K_2_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_10K_3_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_COM_61850_FLAGS_BITFIELD:
                case TypeEnum.ETU_COM_61850_REDUNDANT_FLAGS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_RS_485_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_PROFIBUS_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_RS_485_MODULE_STATUS_BITFIELD:
                case TypeEnum.DATALOGGER_STATUS_BITFIELD:
                // UNIT_CONFIGURATION_BITFIELD, UNIT_CONFIGURATION_2_BITFIELD and
                // UNIT_CONFIGURATION_3_BITFIELD are spread over this group but all reach the same
                // return. Their position inside the stack does not matter.
                case TypeEnum.UNIT_CONFIGURATION_BITFIELD:
                case TypeEnum.ETU_COM_PROFINET_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_TCP_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_TCP_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_PROFIBUS_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_2K_1_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_2K_2_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_PROFINET_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_10K_1_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_61850_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_61850_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.UNIT_CONFIGURATION_2_BITFIELD:
                    // Every bitfield listed above ends here. A new bitfield member must be put
                    // either here or in the plain Compound group further down. The choice matters
                    // to callers because the two results are distinct PropertyFormat values.
                    return PropertyFormat.CompoundStraightFormat;
                // Bool    
                case TypeEnum.YES_NO:
                // These four values form the Bool group. The same four form the Bit group of
                // ToMeasurementFormatType, so the two methods agree on them.
                case TypeEnum.YES_NO_YELLOW:
                case TypeEnum.ERROR_NOERROR:
                case TypeEnum.USED_FREE:
                    return PropertyFormat.Bool;
                // Signed Integer
                case TypeEnum.Invalid://ETUDefines
                // Invalid, in the label just above, is mapped like a signed integer, so
                // ToPropertyFormat returns Integer for it instead of throwing.
                // ToMeasurementFormatType has no Invalid case and throws for the same value. S8,
                // S16 and S32 all collapse to one Integer result here, whereas the measurement
                // switch splits them into Integer16 (S8, S16) and Integer32 (S32).
                case TypeEnum.S8:
                case TypeEnum.S16:
                case TypeEnum.S32:
                // EFB_IN, EFB_OUT, DP_STATE, LANG, ETU_TYPE, DSP_LANGUAGE and DSP_PHASE_IDENTIFIER
                // count as Integer here but fall into the Float group of ToMeasurementFormatType.
                // VOLTAGE_LEVELS has no case there at all, so only this method accepts it.
                case TypeEnum.EFB_IN://ETUDefines
                case TypeEnum.EFB_OUT://ETUDefines
                case TypeEnum.DP_STATE://ETUDefines
                case TypeEnum.LANG://ETUDefines
                case TypeEnum.ETU_TYPE://ETUDefines
                case TypeEnum.DSP_LANGUAGE://ETUDefines
                case TypeEnum.DSP_PHASE_IDENTIFIER://ETUDefines
                case TypeEnum.VOLTAGE_LEVELS://ETUDefines
                    return PropertyFormat.Integer;
                //Unsigned Integer
                case TypeEnum.U8:
                // Every unsigned width collapses to one Unsigned result here. The measurement
                // switch keeps the widths apart: U8 and U16 give Unsigned16, and U32 and U32SWAPED
                // give Unsigned32. For example, U8 gives Unsigned here and Unsigned16 there.
                case TypeEnum.U16:
                case TypeEnum.U32:
                case TypeEnum.U32SWAPED:
                case TypeEnum.ETU_STATE://ETUDefines
                case TypeEnum.ETU_MF_STATE://ETUDefines
                case TypeEnum.ETU_PF_STATE://ETUDefines
                case TypeEnum.FW_UPDATE_STATE://ETUDefines
                case TypeEnum.TD_DEVICE_STATUS://ETUDefines
                case TypeEnum.CONDUCTOR_HIGHEST_CURRENT://ETUDefines
                case TypeEnum.SEO_OPERATOR_STATE://ETUDefines
                case TypeEnum.SEO_ACK_STATE://ETUDefines
                case TypeEnum.STATE_LIMIT_VIOLATIONS_M://EFB ID
                case TypeEnum.BDS_TEST_LOGGER_DEVICE_M://BDS ID
                case TypeEnum.CIRCUIT_BREAKER_ALARM_STATE_M://EFB ID
                case TypeEnum.BREAKER_PROFILE_STATUS_M: //ETUDefines
                // A number of values in this group have no case in ToMeasurementFormatType and
                // make it throw: SNMP_MODE_M, BDS_TEST_LOGGER_DEVICE_M, EFB_AVAILABLE_M, ENERGY_M,
                // SAFE_STATE_M, COM_ACC_SA_MODE_M, MARKET_M, BREAKER_FRAME_M and GF_METHOD_M.
                case TypeEnum.SNMP_MODE_M://DB_DP
                case TypeEnum.BDS_CONFIGURATION_STATE_M://BDS ID
                case TypeEnum.EFB_AVAILABLE_M://EFB ID
                case TypeEnum.EFB_IO_STATE_M://EFB ID
                case TypeEnum.ENERGY_M://EFB ID
                case TypeEnum.SAFE_STATE_M: //ETUDefines
                case TypeEnum.PIDO_AVAILABLE_M://EFB ID
                case TypeEnum.PIDO_STATUS_M://EFB ID
                case TypeEnum.COM_ACC_SA_MODE_M://EFB ID
                case TypeEnum.MARKET_M://EFB ID
                case TypeEnum.SEO_OPERATING_M://EFB ID
                case TypeEnum.SEO_TRIP_M://EFB ID
                case TypeEnum.SEO_SPRING_STATE://ETUDefines
                case TypeEnum.SEO_ERROR_STATE://ETUDefines
                case TypeEnum.SEO_ACKNOWLEDGE_STATE://ETUDefines
                case TypeEnum.BREAKER_FRAME_M://EFB ID
                case TypeEnum.EFB_STATUS_FLAG_M://EFB ID
                case TypeEnum.TAS_BSS_INFO_M://EFB ID
                case TypeEnum.BREAKER_STATE_M://EFB ID
                case TypeEnum.BDS_GLOBAL_DEVICE_STATE://BDS ID
                case TypeEnum.BDS_BREAKER_STATE://BDS ID
                case TypeEnum.BREAKER_POSITION_ENUM://ETUDefines
                case TypeEnum.BREAKER_RELEASE_REASONS://ETUDefines
                case TypeEnum.VALENCY:
                case TypeEnum.EVENT_VALENCY:
                case TypeEnum.ENTRY:
                // ENTRY_NO_TRANSPARENT and the ENTRY_TRANSPARENT label below it share Unsigned
                // with ENTRY here. ToMeasurementFormatType lists only ENTRY, so for these two only
                // this method returns a result.
                case TypeEnum.ENTRY_NO_TRANSPARENT:
                case TypeEnum.ENTRY_TRANSPARENT:
                case TypeEnum.HMI_POPUP_PRIORITY://ETUDefines
                case TypeEnum.GREATER_LESS://RelayDefines
                case TypeEnum.SECURE_UNSECURE://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE_YELLOW://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE_RED://ETUDefines
                case TypeEnum.MODE_BITS://ETUDefines
                case TypeEnum.STLOADPROFILEPARAM_SYNC://ETUDefines
                case TypeEnum.STLOADPROFILEPARAM_NUM://ETUDefines
                case TypeEnum.STLOADPROFILEPARAM_TIME://ETUDefines
                case TypeEnum.ChannelsDictionary:
                case TypeEnum.PIDO_POSITION:
                case TypeEnum.WRITE_PROTECT_STATE://ETUDefines
                // ENERGY_IMPULSES_PER_UNIT is Unsigned here but falls into the Float group of
                // ToMeasurementFormatType.
                case TypeEnum.ENERGY_IMPULSES_PER_UNIT://ETUDefines
                case TypeEnum.GF_METHOD_M://EFB ID
                case TypeEnum.AFB_AVAILABLE_M://EFB ID
                // DEFAULT_POWER_DIR is an ordinary Unsigned member here, but it is the only value
                // for which ToMeasurementFormatType returns Unsigned8.
                case TypeEnum.DEFAULT_POWER_DIR://EFB ID
                case TypeEnum.MMB_IO_STATE_M://EFB ID
                // From MAXIMUM_CURRENT_PHASE_ENUM down to PROGRAMMING_STATUS_ENUM, the labels
                // match one for one the run that ToMeasurementFormatType sends to Unsigned16. The
                // same holds for DHCP_STATUS through TimeToTripStatus further down. Keeping the
                // two runs in step makes a new enum member of this kind easy to add to both
                // switches.
                case TypeEnum.MAXIMUM_CURRENT_PHASE_ENUM://ETUDefines
                case TypeEnum.MAXIMUM_VOLTAGE_PHASE_ENUM://ETUDefines
                case TypeEnum.FILE_ERROR_CODE_ENUM://ETUDefines
                case TypeEnum.STATUS_ENABLE_ENUM://ETUDefines
                case TypeEnum.PRESCENSE_STATUS_ENUM://ETUDefines
                case TypeEnum.STATUS_BLOCK_ENABLE_ENUM://ETUDefines
                case TypeEnum.LOGIC_ZONE_SELECTIVITY_ENUM://ETUDefines
                case TypeEnum.FREQUENCY_ENUM://ETUDefines
                case TypeEnum.BAUD_RATE_ENUM://ETUDefines
                case TypeEnum.ETU_TYPE_ENUM://ETUDefines
                case TypeEnum.UNKNOWN1_ENUM://ETUDefines
                case TypeEnum.PROTECTION_TYPE_ENUM://ETUDefines
                case TypeEnum.RC_EXTERNAL_SENSOR_ENUM://ETUDefines
                case TypeEnum.RATING_UNKNOWN_ENUM://ETUDefines
                case TypeEnum.POLES_ENUM://ETUDefines
                case TypeEnum.MEASURING_DEVICE_ENUM://ETUDefines
                case TypeEnum.SW_VERSION://ETUDefines
                case TypeEnum.HW_VERSION://ETUDefines
                case TypeEnum.FREE_TAG_DATA://ETUDefines
                case TypeEnum.TAG_DATA://ETUDefines
                case TypeEnum.NOMINAL_VOLTAGE_ENUM://ETUDefines
                case TypeEnum.MONITOR_TIME_ENUM://ETUDefines
                case TypeEnum.SLAVE_ADDRESS://ETUDefines
                case TypeEnum.MODULE_SERIAL_NUMBER://ETUDefines
                case TypeEnum.RELAY_FUNCTIONS_ENUM://ETUDefines
                case TypeEnum.MEASURE_HISTORY://ETUDefines
                case TypeEnum.CONFIGURATION_FILE://Defines
                case TypeEnum.DATA_LOGGER_TRIGER_TYPE_ENUM://ETUDefines
                case TypeEnum.LANGUAGES_ENUM://ETUDefines
                case TypeEnum.VT_SECONDARY_VOLTAGE_ENUM://ETUDefines
                case TypeEnum.L_CURVE_TYPE_ENUM://ETUDefines
                case TypeEnum.S_CURVE_TYPE_ENUM://ETUDefines
                case TypeEnum.INPUT_FUNCTIONS_ENUM://ETUDefines
                case TypeEnum.HARMONICS_PARAMETERS_ENUM://ETUDefines
                case TypeEnum.DATALOGGER_PARAMETERS_ENUM://ETUDefines
                case TypeEnum.D_ANGLE_TABLE_DEG_ENUM://ETUDefines
                case TypeEnum.TV_PRIMARY_VOLTAGES_ENUM://ETUDefines
                case TypeEnum.RELAY_LATCH_STATUS_ENUM://ETUDefines
                case TypeEnum.T_MIN_ATTIVACTION_ENUM://ETUDefines
                case TypeEnum.DST_ENABLE_ENUM://ETUDefines
                case TypeEnum.PHY_PROT_ENUM://ETUDefines
                case TypeEnum.POWER_DIRECTION_ENUM://ETUDefines
                case TypeEnum.CURRENT_RATING_N_ENUM://ETUDefines
                case TypeEnum.RC_PICKUP_ENUM://ETUDefines
                case TypeEnum.RC_DELAY_ENUM://ETUDefines
                case TypeEnum.BUS_OPERATING_MODE_ENUM://ETUDefines
                case TypeEnum.LED_ALIVE_DISABLE_ENUM://ETUDefines
                case TypeEnum.EKIPSIGNALLING2_K_OUTPUT_ENUM://ETUDefines
                case TypeEnum.EKIPSIGNALLING10_K_OUTPUT_ENUM://ETUDefines
                case TypeEnum.TRIP_STATUS_ENUM://ETUDefines
                case TypeEnum.PARAMETERS_SET_ENUM://ETUDefines
                case TypeEnum.CB_EXECUTION_FIXED_WITHDRAWABLE_ENUM://ETUDefines
                case TypeEnum.REVERSE_POLES_ORDER_ENUM://ETUDefines
                case TypeEnum.PHASE_ROTATION_CYCLE_ENUM://ETUDefines
                case TypeEnum.STANDARD_NORMATIVE_ENUM://ETUDefines
                case TypeEnum.EXTERNAL_TOROID_SIZE_ENUM://ETUDefines
                case TypeEnum.ATTIVAZIONE_ENUM://ETUDefines
                case TypeEnum.INPUT_POLARITIES_ENUM://ETUDefines
                case TypeEnum.RELAY_FUNCTION_ENUM://ETUDefines
                case TypeEnum.TRIP_HISTORY://TripDefines
                case TypeEnum.EVENT_LOG://ETUDefines
                case TypeEnum.PROTOCOL_TYPE_ENUM://ETUDefines
                case TypeEnum.COMMAND_TYPE_PARAMETER_ENUM://CommDefines
                case TypeEnum.PROGRAMMING_FAIL_CODE_ENUM://CommDefines
                case TypeEnum.RELAY_CLOSED_STATUS_ENUM://ETUDefines
                case TypeEnum.DIRECTION_INDICATION_ENUM://ETUDefines
                case TypeEnum.ETHERNET_STATUS_ENUM://CommDefines
                case TypeEnum.SNTP_STATUS_ENUM://CommDefines
                case TypeEnum.SNTP_SYNC_STATUS_ENUM://CommDefines
                case TypeEnum.CRC_STATUS_ENUM://CommDefines
                case TypeEnum.CRC_CALCULATION_STATUS_ENUM://CommDefines
                case TypeEnum.TFTP_STATUS_ENUM://CommDefines
                case TypeEnum.PASSWORD_REQUIREMENT_STATUS_ENUM://CommDefines
                case TypeEnum.SERVER_CLIENT_STATUS_ENUM://CommDefines
                case TypeEnum.NETWORK_PROTOCOL_STATUS_ENUM://CommDefines
                case TypeEnum.LOGIC_HARDWARE_STATUS_ENUM://CommDefines
                case TypeEnum.HTTP_COMMUNICATION_MODE_STATUS_ENUM://CommDefines
                case TypeEnum.STATIC_ADDRESS_STATUS_ENUM://CommDefines
                case TypeEnum.ARP_PROTOCOL_STATUS_ENUM://CommDefines
                case TypeEnum.ON_OFF_ENUM://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE_ENUM://ETUDefines
                case TypeEnum.PROTECTION_FUNCTION_TIMER_STATUS_ENUM://ETUDefines
                case TypeEnum.WINK_STATUS_ENUM://ETUDefines
                case TypeEnum.VAUX_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_UNIT_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_RESET_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_COMMAND_LATCH_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_COMMAND_STATUS_ENUM://ETUDefines
                case TypeEnum.TEST_UNIT_STATUS_ENUM://ETUDefines
                case TypeEnum.TEST_SESSION_STATUS_ENUM://ETUDefines
                case TypeEnum.SUPPLY_FROM_TESTER_STATUS_ENUM://ETUDefines
                case TypeEnum.SUPPLY_FROM_MF_STATUS_ENUM://ETUDefines
                case TypeEnum.SIGNALING_RESET_STATUS_ENUM://ETUDefines
                case TypeEnum.READY_TO_CLOSE_STATUS_ENUM://ETUDefines
                case TypeEnum.PARAMETER_CHANGE_STATUS_ENUM://ETUDefines
                case TypeEnum.NEW_EVENT_STATUS_ENUM://ETUDefines
                case TypeEnum.MAINBOARD_RELAY_STATUS_ENUM://ETUDefines
                case TypeEnum.HISTORICAL_MEASURE_UPDATE_STATUS_ENUM://ETUDefines
                case TypeEnum.FREQUENCY_AVAILABLE_STATUS_ENUM://ETUDefines
                case TypeEnum.ENERGY_RESET_STATUS_ENUM://ETUDefines
                case TypeEnum.DUAL_SET_CHANGE_STATUS_ENUM://ETUDefines
                case TypeEnum.PROGRAMMING_SOURCE_ENUM://ETUDefines
                case TypeEnum.PROGRAMMING_STATUS_ENUM://ETUDefines
                // CHIANTI_TIMESTAMP_SECONDS and TIMESTAMP_MILISECONDS both give Unsigned here.
                // They split apart in ToMeasurementFormatType: the first gives Unsigned32 and the
                // second gives Unsigned16.
                case TypeEnum.CHIANTI_TIMESTAMP_SECONDS:
                case TypeEnum.TIMESTAMP_MILISECONDS:
                case TypeEnum.DHCP_STATUS://CommDefines
                case TypeEnum.DHCP_STATUS_ENUM://CommDefines
                case TypeEnum.TRIP_DIRECTION_ENUM://ETUDefines
                case TypeEnum.TIME_ZONES_ENUM://ETUDefines
                case TypeEnum.PHASE_SEQUENCE://ETUDefines
                case TypeEnum.TimeToTrip:
                case TypeEnum.TimeToTripStatus:
                // EPOCH_TIME, CONDITION_MONITORING_SOURCE, REMAINING_TIME and
                // REMAINING_TIME_STATUS give Unsigned here and Unsigned32 in the measurement
                // switch.
                case TypeEnum.EPOCH_TIME:
                case TypeEnum.CONDITION_MONITORING_SOURCE:
                case TypeEnum.REMAINING_TIME:
                case TypeEnum.REMAINING_TIME_STATUS:
                    return PropertyFormat.Unsigned;
                // Custom ENUM or Bitfields
                case TypeEnum.BDS_SERIAL_PARAMETER_CONFIGURATION_ENUM: //BDS ID
                    // The _ENUM forms of the BDS serial configuration and transfer rate get
                    // BitSettings and BaudRate. The plain forms further down get the same pair of
                    // results. ToMeasurementFormatType separates them instead: the _ENUM forms
                    // give Unsigned16 and the plain forms give Unsigned32.
                    return PropertyFormat.BitSettings;
                case TypeEnum.BDS_SERIAL_PARAMETER_TRANSFER_RATE_ENUM: //BDS ID
                    return PropertyFormat.BaudRate;
                // Floating Point
                case TypeEnum.FP32:
                // Both floating-point widths give one Float result here. In
                // ToMeasurementFormatType, FP32 stays Float while FP64 gives Double.
                case TypeEnum.FP64:
                    return PropertyFormat.Float;
                // Compount
                //Compound type DataLogger TripLog
                case TypeEnum.IM0_DATA:
                // The compound values below do not share a group in ToMeasurementFormatType. The
                // IM*_DATA blocks, MODULE_ID, IDENT_FW_VERSION*, STLOADPROFILEPARAM, STLIMITPARAM,
                // BDS_EVENT_PARAM*, Arr_8_BreakerList and Arr_244_U8 become Float there.
                // EFB_MMB_THRESHOLD_CONFIG stays Compound.
                case TypeEnum.IM1_4_Data:
                case TypeEnum.MODULE_ID:
                case TypeEnum.IDENT_FW_VERSION:
                case TypeEnum.IDENT_FW_VERSION_MCCB_MF:
                case TypeEnum.STLOADPROFILEPARAM: //ETUDefines
                case TypeEnum.STLIMITPARAM:
                case TypeEnum.BDS_EVENT_PARAM:
                case TypeEnum.BDS_EVENT_PARAM_ENTRY_TRANSPARENT:
                case TypeEnum.Arr_8_BreakerList:
                case TypeEnum.Arr_244_U8:
                case TypeEnum.IM1_DATA:
                case TypeEnum.IM2_DATA:
                case TypeEnum.IM3_DATA:
                case TypeEnum.IM4_DATA:
                // SEO_STATE, RCD_STATUS_M, SUPPLY_VOLTAGE_DIAG, BDS_HKI_STATUS and
                // EFB_MMB_THRESHOLD_STATE_M count as Compound here but go to the Unsigned16 group
                // in ToMeasurementFormatType.
                case TypeEnum.SEO_STATE:
                // ARR_4_BREAKERLIST, both SCRATCHPAD values, MLFB_TEXT and BDS_SERIAL_PARAMETER
                // have no case in ToMeasurementFormatType, so they get a result from this method
                // only.
                case TypeEnum.ARR_4_BREAKERLIST:
                case TypeEnum.RCD_STATUS_M:
                case TypeEnum.SCRATCHPAD_PROFIBUS:
                case TypeEnum.SCRATCHPAD_PROFINET:
                case TypeEnum.MLFB_TEXT:
                case TypeEnum.SUPPLY_VOLTAGE_DIAG:
                case TypeEnum.BDS_SERIAL_PARAMETER:
                case TypeEnum.BDS_HKI_STATUS:
                case TypeEnum.EFB_MMB_THRESHOLD_STATE_M:
                case TypeEnum.EFB_MMB_THRESHOLD_CONFIG:
                    return PropertyFormat.Compound;
                //Communication RO types
                case TypeEnum.IPV4_ADDR:
                    // IPV4_ADDR and MAC_ADDR each get a dedicated PropertyFormat here, but
                    // ToMeasurementFormatType puts both into its Float group.
                    return PropertyFormat.IPAddress;
                case TypeEnum.MAC_ADDR:
                    return PropertyFormat.MACAddress;
                // Timestamp
                case TypeEnum.FP32_TS:
                // Both timestamp kinds give SnGTimestamp here. ToMeasurementFormatType tells them
                // apart: TS gives SnGTimestamp and FP32_TS gives FloatSnGTimestamp.
                case TypeEnum.TS:
                    return PropertyFormat.SnGTimestamp;
                // Default
                case TypeEnum.DEFAULT:
                    // DEFAULT is an ordinary TypeEnum member and is separate from the switch's
                    // default branch. It gives Text here and Float in ToMeasurementFormatType,
                    // while values with no case at all throw in both methods.
                    return PropertyFormat.Text;
                // EFB, ETU and BDS
                case TypeEnum.AR_BDS_TEST_LOGGER_M://EFB ID
                    // AR_BDS_TEST_LOGGER_M is the only value that gives Binary, and
                    // ToMeasurementFormatType has no case for it.
                    return PropertyFormat.Binary;
                // These plain BDS serial forms repeat the results of their _ENUM forms above. They
                // are separate enum members, so this is not a duplicate label.
                case TypeEnum.BDS_SERIAL_PARAMETER_TRANSFER_RATE:
                    return PropertyFormat.BaudRate;
                case TypeEnum.BDS_SERIAL_PARAMETER_CONFIGURATION:
                    return PropertyFormat.BitSettings;
                case TypeEnum.FW_VERSION: //ETUDefines
                    // FW_VERSION is the only value that gives FWVersion, and it has no case in
                    // ToMeasurementFormatType. FW_UPDATE_STATE, by contrast, is in both switches.
                    return PropertyFormat.FWVersion;
                 case TypeEnum.CHAR16:
                 case TypeEnum.CHAR10:
                    // CHAR16 and CHAR10 give Text3WL here and plain Text in
                    // ToMeasurementFormatType.
                    return PropertyFormat.Text3WL;
                default:
                    // This branch is reached by members with no case above and by integer values
                    // cast to TypeEnum. Values that only ToMeasurementFormatType lists end up
                    // here, such as TRIP_LOG, Four_Byte_Array, Global_device_status,
                    // EVENT_STORAGE, ProfibusDeviceName, TRIP_LOG_ENTRY, TEST_LOG,
                    // PIDO_EVENT_STATUS_M and WriteProtectionForPAC3x20. The one-string
                    // constructor stores the text as ParamName. Concatenation uses the enum's
                    // ToString, so a listed member gives text such as "Unknown enum: TRIP_LOG",
                    // and an unnamed value gives its number.
                    throw new ArgumentOutOfRangeException("Unknown enum: " + typeEnum);
            }
        }

        /// <summary>
        /// Returns the MeasurementFormatType group for a TypeEnum using the same fall-through
        /// layout as ToPropertyFormat, but it keeps value widths apart: Bit, Unsigned8, Unsigned16,
        /// Integer16, Unsigned32, Integer32, Double and Float are separate results. For example,
        /// U32SWAPED reaches the Unsigned32 return here, while ToPropertyFormat returns Unsigned
        /// for it. Unlisted values throw, so values known only to ToPropertyFormat, such as Invalid
        /// or FW_VERSION, fail here.
        /// </summary>
        public static MeasurementFormatType ToMeasurementFormatType(this TypeEnum typeEnum)
        {
            // As in the other switch, labels are unique constants, so the order of the groups does
            // not change a result. Two groups return Unsigned16, and merging them would not change
            // any result.
            switch (typeEnum)
            {
                // Compound 
                case TypeEnum.STATUS_EKIP_SIGNALLING_10K_INPUT_A_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_EKIP_SIGNALLING_2K_INPUT_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_EKIP_SIGNALLING_10K_OUTPUT_A_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_EKIP_SIGNALLING_2K_OUTPUT_BITFIELD: //in ETUDefines.cs
                case TypeEnum.CB_FLAGS_BITFIELD: //in ETUDefines.cs
                case TypeEnum.TIME_ZONE_SETTINGS_BITFIELD: //in ETUDefines.cs
                case TypeEnum.UNIT_CONFIGURATION_3_BITFIELD: //in ETUDefines.cs
                case TypeEnum.L_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.S_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.I_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.G_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.GEXT_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.IU_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.UV_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.OV_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.RP_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.UF_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.OF_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.T_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.RC_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.LC_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.MCR_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.VU_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.SECOND_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.D_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_2K_1_2K_2_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_2K_3_CONFIGURATION_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_A_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_B_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_C_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_D_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_E_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_F_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_G_BITFIELD: //in ETUDefines.cs
                case TypeEnum.EKIP_RELAYS_10K_CONFIGURATION_H_BITFIELD: //in ETUDefines.cs
                case TypeEnum.TRIP_HISTORY_1_NEWEST_BITFIELD: //in ETUDefines.cs
                case TypeEnum.ETU_COM_MODBUS_TCP_REDUNDANT_FLAGS_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_2K_1_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_2K_2_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_2K_3_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_10K_1_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_10K_2_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_2K_AND_10K_INPUTS_RELAYS_10K_3_INPUT_POLARITIES_BITFIELD:
                case TypeEnum.ETU_COM_61850_FLAGS_BITFIELD:
                case TypeEnum.ETU_COM_61850_REDUNDANT_FLAGS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_RS_485_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_PROFIBUS_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_RS_485_MODULE_STATUS_BITFIELD:
                case TypeEnum.DATALOGGER_STATUS_BITFIELD:
                case TypeEnum.UNIT_CONFIGURATION_BITFIELD:
                case TypeEnum.ETU_COM_PROFINET_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_TCP_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_MODBUS_TCP_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_PROFIBUS_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_2K_1_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_2K_2_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_PROFINET_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_10K_1_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_61850_MODULE_STATUS_BITFIELD:
                case TypeEnum.ETU_COM_61850_REDUNDANT_MODULE_STATUS_BITFIELD:
                case TypeEnum.UNIT_CONFIGURATION_2_BITFIELD:
                // EFB_MMB_THRESHOLD_CONFIG is the only non-bitfield value in this Compound group.
                // Its sibling EFB_MMB_THRESHOLD_STATE_M gives Unsigned16.
                case TypeEnum.EFB_MMB_THRESHOLD_CONFIG:
                    return MeasurementFormatType.Compound;

                case TypeEnum.ETU_COM_MODBUS_TCP_FLAGS_BITFIELD:
                    // No other value gives RevesreRegisters. The enum member name is used exactly
                    // as spelled in MeasurementFormatType.
                    return MeasurementFormatType.RevesreRegisters;

                // ASCII text
                case TypeEnum.CHAR16:
                case TypeEnum.CHAR10:
                    // The same two character types give Text3WL in ToPropertyFormat, so a caller
                    // switching on one method cannot infer the other method's result.
                    return MeasurementFormatType.Text;
                // v1.0: so far only needed for D01150 DEFAULT_POWER_DIR (m.u.)
                case TypeEnum.DEFAULT_POWER_DIR://EFB ID
                    return MeasurementFormatType.Unsigned8;
                // v1.1: For ETU
                case TypeEnum.STATUS_GLOBAL_1_DLOG_BITFIELD: //in ETUDefines.cs
                // These STATUS bitfields start the Unsigned16 run. The enum types in this run also
                // give Unsigned in ToPropertyFormat, while the bitfields give
                // CompoundStraightFormat there.
                case TypeEnum.STATUS_GLITCH_1_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_FLAGS_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_FLAGS_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_ACCESSORIES_1_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_ACCESSORIES_2_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TIMING_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TIMING_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TRIPS_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TRIPS_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_TRIPS_3_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_1_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_2_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_3_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_4_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.STATUS_WARNINGS_ALARMS_5_DLOG_BITFIELD: //in ETUDefines.cs
                case TypeEnum.MAXIMUM_CURRENT_PHASE_ENUM://ETUDefines
                case TypeEnum.MAXIMUM_VOLTAGE_PHASE_ENUM://ETUDefines
                case TypeEnum.FILE_ERROR_CODE_ENUM://ETUDefines
                case TypeEnum.STATUS_ENABLE_ENUM://ETUDefines
                case TypeEnum.PRESCENSE_STATUS_ENUM://ETUDefines
                case TypeEnum.STATUS_BLOCK_ENABLE_ENUM://ETUDefines
                case TypeEnum.LOGIC_ZONE_SELECTIVITY_ENUM://ETUDefines
                case TypeEnum.FREQUENCY_ENUM://ETUDefines
                case TypeEnum.BAUD_RATE_ENUM://ETUDefines
                case TypeEnum.ETU_TYPE_ENUM://ETUDefines
                case TypeEnum.UNKNOWN1_ENUM://ETUDefines
                case TypeEnum.PROTECTION_TYPE_ENUM://ETUDefines
                case TypeEnum.RC_EXTERNAL_SENSOR_ENUM://ETUDefines
                case TypeEnum.RATING_UNKNOWN_ENUM://ETUDefines
                case TypeEnum.POLES_ENUM://ETUDefines
                case TypeEnum.MEASURING_DEVICE_ENUM://ETUDefines
                case TypeEnum.SW_VERSION://ETUDefines
                case TypeEnum.HW_VERSION://ETUDefines
                case TypeEnum.FREE_TAG_DATA://ETUDefines
                case TypeEnum.TAG_DATA://ETUDefines
                case TypeEnum.NOMINAL_VOLTAGE_ENUM://ETUDefines
                case TypeEnum.MONITOR_TIME_ENUM://ETUDefines
                case TypeEnum.SLAVE_ADDRESS://ETUDefines
                case TypeEnum.MODULE_SERIAL_NUMBER://ETUDefines
                case TypeEnum.RELAY_FUNCTIONS_ENUM://ETUDefines
                case TypeEnum.MEASURE_HISTORY://ETUDefines
                case TypeEnum.CONFIGURATION_FILE://Defines
                case TypeEnum.DATA_LOGGER_TRIGER_TYPE_ENUM://ETUDefines
                case TypeEnum.LANGUAGES_ENUM://ETUDefines
                case TypeEnum.VT_SECONDARY_VOLTAGE_ENUM://ETUDefines
                case TypeEnum.L_CURVE_TYPE_ENUM://ETUDefines
                case TypeEnum.S_CURVE_TYPE_ENUM://ETUDefines
                case TypeEnum.INPUT_FUNCTIONS_ENUM://ETUDefines
                case TypeEnum.HARMONICS_PARAMETERS_ENUM://ETUDefines
                case TypeEnum.DATALOGGER_PARAMETERS_ENUM://ETUDefines
                case TypeEnum.D_ANGLE_TABLE_DEG_ENUM://ETUDefines
                case TypeEnum.TV_PRIMARY_VOLTAGES_ENUM://ETUDefines
                case TypeEnum.RELAY_LATCH_STATUS_ENUM://ETUDefines
                case TypeEnum.T_MIN_ATTIVACTION_ENUM://ETUDefines
                case TypeEnum.DST_ENABLE_ENUM://ETUDefines
                case TypeEnum.PHY_PROT_ENUM://ETUDefines
                case TypeEnum.POWER_DIRECTION_ENUM://ETUDefines
                case TypeEnum.CURRENT_RATING_N_ENUM://ETUDefines
                case TypeEnum.RC_PICKUP_ENUM://ETUDefines
                case TypeEnum.RC_DELAY_ENUM://ETUDefines
                case TypeEnum.BUS_OPERATING_MODE_ENUM://ETUDefines
                case TypeEnum.LED_ALIVE_DISABLE_ENUM://ETUDefines
                case TypeEnum.EKIPSIGNALLING2_K_OUTPUT_ENUM://ETUDefines
                case TypeEnum.EKIPSIGNALLING10_K_OUTPUT_ENUM://ETUDefines
                case TypeEnum.TRIP_STATUS_ENUM://ETUDefines
                case TypeEnum.PARAMETERS_SET_ENUM://ETUDefines
                case TypeEnum.CB_EXECUTION_FIXED_WITHDRAWABLE_ENUM://ETUDefines
                case TypeEnum.REVERSE_POLES_ORDER_ENUM://ETUDefines
                case TypeEnum.PHASE_ROTATION_CYCLE_ENUM://ETUDefines
                case TypeEnum.STANDARD_NORMATIVE_ENUM://ETUDefines
                case TypeEnum.EXTERNAL_TOROID_SIZE_ENUM://ETUDefines
                case TypeEnum.ATTIVAZIONE_ENUM://ETUDefines
                case TypeEnum.INPUT_POLARITIES_ENUM://ETUDefines
                case TypeEnum.RELAY_FUNCTION_ENUM://ETUDefines
                case TypeEnum.TRIP_HISTORY://ETUDefines
                case TypeEnum.EVENT_LOG://ETUDefines
                case TypeEnum.PROTOCOL_TYPE_ENUM://ETUDefines
                case TypeEnum.COMMAND_TYPE_PARAMETER_ENUM://CommDefines
                case TypeEnum.PROGRAMMING_FAIL_CODE_ENUM://CommDefines
                case TypeEnum.RELAY_CLOSED_STATUS_ENUM://ETUDefines
                case TypeEnum.DIRECTION_INDICATION_ENUM://ETUDefines
                case TypeEnum.ETHERNET_STATUS_ENUM://CommDefines
                case TypeEnum.SNTP_STATUS_ENUM://CommDefines
                case TypeEnum.SNTP_SYNC_STATUS_ENUM://CommDefines
                case TypeEnum.CRC_STATUS_ENUM://CommDefines
                case TypeEnum.CRC_CALCULATION_STATUS_ENUM://CommDefines
                case TypeEnum.TFTP_STATUS_ENUM://CommDefines
                case TypeEnum.PASSWORD_REQUIREMENT_STATUS_ENUM://CommDefines
                case TypeEnum.SERVER_CLIENT_STATUS_ENUM://CommDefines
                case TypeEnum.NETWORK_PROTOCOL_STATUS_ENUM://CommDefines
                case TypeEnum.LOGIC_HARDWARE_STATUS_ENUM://CommDefines
                case TypeEnum.HTTP_COMMUNICATION_MODE_STATUS_ENUM://CommDefines
                case TypeEnum.STATIC_ADDRESS_STATUS_ENUM://CommDefines
                case TypeEnum.ARP_PROTOCOL_STATUS_ENUM://CommDefines
                case TypeEnum.ON_OFF_ENUM://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE_ENUM://ETUDefines
                case TypeEnum.PROTECTION_FUNCTION_TIMER_STATUS_ENUM://ETUDefines
                case TypeEnum.WINK_STATUS_ENUM://ETUDefines
                case TypeEnum.VAUX_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_UNIT_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_RESET_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_COMMAND_LATCH_STATUS_ENUM://ETUDefines
                case TypeEnum.TRIP_COMMAND_STATUS_ENUM://ETUDefines
                case TypeEnum.TEST_UNIT_STATUS_ENUM://ETUDefines
                case TypeEnum.TEST_SESSION_STATUS_ENUM://ETUDefines
                case TypeEnum.SUPPLY_FROM_TESTER_STATUS_ENUM://ETUDefines
                case TypeEnum.SUPPLY_FROM_MF_STATUS_ENUM://ETUDefines
                case TypeEnum.SIGNALING_RESET_STATUS_ENUM://ETUDefines
                case TypeEnum.READY_TO_CLOSE_STATUS_ENUM://ETUDefines
                case TypeEnum.PARAMETER_CHANGE_STATUS_ENUM://ETUDefines
                case TypeEnum.NEW_EVENT_STATUS_ENUM://ETUDefines
                case TypeEnum.MAINBOARD_RELAY_STATUS_ENUM://ETUDefines
                case TypeEnum.HISTORICAL_MEASURE_UPDATE_STATUS_ENUM://ETUDefines
                case TypeEnum.FREQUENCY_AVAILABLE_STATUS_ENUM://ETUDefines
                case TypeEnum.ENERGY_RESET_STATUS_ENUM://ETUDefines
                case TypeEnum.DUAL_SET_CHANGE_STATUS_ENUM://ETUDefines
                case TypeEnum.PROGRAMMING_SOURCE_ENUM://ETUDefines
                case TypeEnum.PROGRAMMING_STATUS_ENUM://ETUDefines
                case TypeEnum.DHCP_STATUS://CommDefines
                case TypeEnum.DHCP_STATUS_ENUM://CommDefines
                case TypeEnum.TRIP_DIRECTION_ENUM://ETUDefines
                case TypeEnum.TIME_ZONES_ENUM://ETUDefines
                case TypeEnum.PHASE_SEQUENCE://ETUDefines
                case TypeEnum.TimeToTrip:
                case TypeEnum.TimeToTripStatus:
                    // The first of two Unsigned16 returns. The group that follows the Bit group
                    // reaches the same result through the second return below.
                    return MeasurementFormatType.Unsigned16;
                // 1-Bit boolean
                case TypeEnum.YES_NO:
                case TypeEnum.YES_NO_YELLOW:
                case TypeEnum.ERROR_NOERROR:
                case TypeEnum.USED_FREE:
                    // Bit is the result for exactly these four values. No other label in this
                    // switch reaches it.
                    return MeasurementFormatType.Bit;
                    // v1.1: add UNSIGNED16
                case TypeEnum.U8:
                // U8 shares Unsigned16 with U16, because Unsigned8 is returned only for
                // DEFAULT_POWER_DIR.
                case TypeEnum.U16:
                case TypeEnum.FW_UPDATE_STATE:
                case TypeEnum.CONDUCTOR_HIGHEST_CURRENT://ETUDefines
                case TypeEnum.SEO_OPERATOR_STATE:
                case TypeEnum.SEO_ACK_STATE:
                // SEO_STATE and RCD_STATUS_M give Unsigned16 here, although ToPropertyFormat
                // classes both as Compound.
                case TypeEnum.SEO_STATE:
                case TypeEnum.BREAKER_PROFILE_STATUS_M: //ETUDefines
                case TypeEnum.BDS_CONFIGURATION_STATE_M://BDS ID
                case TypeEnum.EFB_IO_STATE_M://EFB ID
                case TypeEnum.PIDO_AVAILABLE_M://EFB ID
                case TypeEnum.PIDO_STATUS_M://EFB ID
                // PIDO_EVENT_STATUS_M appears only in this switch, so ToPropertyFormat throws for
                // it.
                case TypeEnum.PIDO_EVENT_STATUS_M:
                case TypeEnum.RCD_STATUS_M:
                case TypeEnum.SEO_OPERATING_M://EFB ID
                case TypeEnum.SEO_TRIP_M://EFB ID
                case TypeEnum.SEO_SPRING_STATE://ETUDefines
                case TypeEnum.SEO_ERROR_STATE://ETUDefines
                case TypeEnum.SEO_ACKNOWLEDGE_STATE://ETUDefines
                case TypeEnum.EFB_STATUS_FLAG_M://EFB ID
                case TypeEnum.TAS_BSS_INFO_M://EFB ID
                case TypeEnum.BREAKER_STATE_M://EFB ID
                case TypeEnum.BDS_BREAKER_STATE://BDS ID
                case TypeEnum.BREAKER_POSITION_ENUM://ETUDefines
                case TypeEnum.BREAKER_RELEASE_REASONS://ETUDefines
                case TypeEnum.VALENCY:
                case TypeEnum.EVENT_VALENCY:
                case TypeEnum.ENTRY:
                case TypeEnum.HMI_POPUP_PRIORITY://ETUDefines
                case TypeEnum.GREATER_LESS://RelayDefines
                case TypeEnum.SECURE_UNSECURE://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE_YELLOW://ETUDefines
                case TypeEnum.ACTIVE_INACTIVE_RED://ETUDefines
                case TypeEnum.MODE_BITS://ETUDefines
                case TypeEnum.STLOADPROFILEPARAM_SYNC://ETUDefines
                case TypeEnum.STLOADPROFILEPARAM_NUM://ETUDefines
                case TypeEnum.STLOADPROFILEPARAM_TIME://ETUDefines
                case TypeEnum.ChannelsDictionary:
                case TypeEnum.PIDO_POSITION:
                case TypeEnum.WRITE_PROTECT_STATE://ETUDefines
                // SUPPLY_VOLTAGE_DIAG and BDS_HKI_STATUS are Compound in ToPropertyFormat but give
                // a plain Unsigned16 here.
                case TypeEnum.SUPPLY_VOLTAGE_DIAG://ETUDefines
                case TypeEnum.BDS_HKI_STATUS://BDS ID
                // The _ENUM forms of the BDS serial settings give Unsigned16. Their plain
                // counterparts are in the Unsigned32 group below.
                case TypeEnum.BDS_SERIAL_PARAMETER_TRANSFER_RATE_ENUM://BDS ID
                case TypeEnum.BDS_SERIAL_PARAMETER_CONFIGURATION_ENUM://BDS ID
                case TypeEnum.AFB_AVAILABLE_M://EFB ID
                case TypeEnum.MMB_IO_STATE_M://EFB ID
                case TypeEnum.EFB_MMB_THRESHOLD_STATE_M:
                // TIMESTAMP_MILISECONDS gives Unsigned16, unlike CHIANTI_TIMESTAMP_SECONDS and
                // EPOCH_TIME, which give Unsigned32.
                case TypeEnum.TIMESTAMP_MILISECONDS:
                    return MeasurementFormatType.Unsigned16;
                case TypeEnum.S8:
                case TypeEnum.S16:
                    // S8 widens to Integer16 along with S16, because this switch has no 8-bit
                    // signed result.
                    return MeasurementFormatType.Integer16;
                    // v1.1
                case TypeEnum.U32:
                // Both 32-bit unsigned forms, the swapped and the plain one, give Unsigned32.
                case TypeEnum.U32SWAPED:
                case TypeEnum.ETU_STATE://ETUDefines
                case TypeEnum.ETU_MF_STATE://ETUDefines
                case TypeEnum.ETU_PF_STATE://ETUDefines
                case TypeEnum.TD_DEVICE_STATUS://ETUDefines
                case TypeEnum.STATE_LIMIT_VIOLATIONS_M://EFB ID
                case TypeEnum.CIRCUIT_BREAKER_ALARM_STATE_M://EFB ID
                case TypeEnum.BDS_GLOBAL_DEVICE_STATE://BDS ID
                // The plain BDS serial forms give Unsigned32, while ToPropertyFormat gives them
                // BaudRate and BitSettings.
                case TypeEnum.BDS_SERIAL_PARAMETER_TRANSFER_RATE://BDS ID
                case TypeEnum.BDS_SERIAL_PARAMETER_CONFIGURATION://BDS ID                
                case TypeEnum.CHIANTI_TIMESTAMP_SECONDS:
                case TypeEnum.EPOCH_TIME:
                case TypeEnum.CONDITION_MONITORING_SOURCE:
                case TypeEnum.REMAINING_TIME:
                case TypeEnum.REMAINING_TIME_STATUS:
                    return MeasurementFormatType.Unsigned32;
                case TypeEnum.S32:
                    // S32 is the only value that gives Integer32.
                    return MeasurementFormatType.Integer32;
                case TypeEnum.FP64: // V2.x: moved here, since only BCD value needing this format
                    return MeasurementFormatType.Double;
                case TypeEnum.TS:
                    // Only TS reaches SnGTimestamp. FP32_TS has its own FloatSnGTimestamp return
                    // further down.
                    return MeasurementFormatType.SnGTimestamp;
                // v1.1: return type "Float" only if needed so far, otherwise return type "Handled" and implement handling explicite
                case TypeEnum.DEFAULT:
                // Float collects values of many kinds: the DEFAULT member, compound data blocks,
                // address types, FP32 and several signed ETU types that ToPropertyFormat calls
                // Integer. TRIP_LOG, Four_Byte_Array, Global_device_status, EVENT_STORAGE,
                // ProfibusDeviceName, TRIP_LOG_ENTRY and TEST_LOG are in this group but have no
                // case in ToPropertyFormat.
                case TypeEnum.IM0_DATA:
                case TypeEnum.IM1_4_Data:
                case TypeEnum.MODULE_ID:
                case TypeEnum.TRIP_LOG:
                case TypeEnum.Four_Byte_Array:
                case TypeEnum.IDENT_FW_VERSION:
                case TypeEnum.IDENT_FW_VERSION_MCCB_MF:
                case TypeEnum.EFB_IN://ETUDefines
                case TypeEnum.EFB_OUT://ETUDefines
                case TypeEnum.Global_device_status:
                case TypeEnum.FP32:
                case TypeEnum.DP_STATE://ETUDefines
                case TypeEnum.MAC_ADDR:
                case TypeEnum.STLOADPROFILEPARAM: //ETUDefines
                case TypeEnum.STLIMITPARAM:
                case TypeEnum.EVENT_STORAGE:
                case TypeEnum.BDS_EVENT_PARAM:
                case TypeEnum.BDS_EVENT_PARAM_ENTRY_TRANSPARENT:
                case TypeEnum.Arr_8_BreakerList:
                case TypeEnum.Arr_244_U8:
                case TypeEnum.LANG://ETUDefines
                case TypeEnum.IM1_DATA:
                case TypeEnum.IM2_DATA:
                case TypeEnum.IM3_DATA:
                case TypeEnum.IM4_DATA:
                case TypeEnum.ProfibusDeviceName:
                case TypeEnum.IPV4_ADDR:
                case TypeEnum.ETU_TYPE://ETUDefines
                case TypeEnum.TRIP_LOG_ENTRY:
                case TypeEnum.TEST_LOG:
                case TypeEnum.DSP_LANGUAGE://ETUDDefines
                case TypeEnum.DSP_PHASE_IDENTIFIER://ETUDDefines
                case TypeEnum.ENERGY_IMPULSES_PER_UNIT://ETUDDefines
                    // Float is returned for every label from DEFAULT down to
                    // ENERGY_IMPULSES_PER_UNIT.
                    return MeasurementFormatType.Float;
                // EFB & ETU & BDS
                case TypeEnum.FP32_TS:
                    // FP32_TS is the only value that gives FloatSnGTimestamp.
                    return MeasurementFormatType.FloatSnGTimestamp;
                case TypeEnum.WriteProtectionForPAC3x20:
                    // This result has the same name as its enum member. ToPropertyFormat has no
                    // case for it and throws.
                    return MeasurementFormatType.WriteProtectionForPAC3x20;
                default:
                    // This throws the same kind of exception with the same text format as
                    // ToPropertyFormat. Values listed only in that method, such as Invalid,
                    // VOLTAGE_LEVELS, MLFB_TEXT and AR_BDS_TEST_LOGGER_M, end up here.
                    throw new ArgumentOutOfRangeException("Unknown enum: " + typeEnum);
            }
        }
    }
}
