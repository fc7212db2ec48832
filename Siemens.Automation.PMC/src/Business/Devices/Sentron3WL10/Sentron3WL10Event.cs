using System.Globalization;
using System.Resources;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// Texts of the 3WL10 message log events (Sentron3WL10Event.resx beside it).
    /// </summary>
    internal class Sentron3WL10Event
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Sentron3WL10Event", typeof(Sentron3WL10Event).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string Sentron3WL10Event_1_CBClosed_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_1_CBClosed_Off", Culture); }
        }

        internal static string Sentron3WL10Event_1_CBClosed_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_1_CBClosed_On", Culture); }
        }

        internal static string Sentron3WL10Event_2_CBIsolatedConnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_2_CBIsolatedConnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_2_CBIsolatedConnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_2_CBIsolatedConnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_6_CBStatusUndefined_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_6_CBStatusUndefined_On", Culture); }
        }

        internal static string Sentron3WL10Event_8_TripCommandFailed_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_8_TripCommandFailed_On", Culture); }
        }

        internal static string Sentron3WL10Event_33_ParameterChanged_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_33_ParameterChanged_On", Culture); }
        }

        internal static string Sentron3WL10Event_34_TripReset_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_34_TripReset_On", Culture); }
        }

        internal static string Sentron3WL10Event_44_SignallingReset_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_44_SignallingReset_On", Culture); }
        }

        internal static string Sentron3WL10Event_45_EnergyReset_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_45_EnergyReset_On", Culture); }
        }

        internal static string Sentron3WL10Event_67_TestSessionRunning_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_67_TestSessionRunning_Off", Culture); }
        }

        internal static string Sentron3WL10Event_67_TestSessionRunning_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_67_TestSessionRunning_On", Culture); }
        }

        internal static string Sentron3WL10Event_68_TestUnitConnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_68_TestUnitConnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_68_TestUnitConnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_68_TestUnitConnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_70_SetParInUse_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_70_SetParInUse_Off", Culture); }
        }

        internal static string Sentron3WL10Event_70_SetParInUse_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_70_SetParInUse_On", Culture); }
        }

        internal static string Sentron3WL10Event_71_SupplyFromVaux_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_71_SupplyFromVaux_Off", Culture); }
        }

        internal static string Sentron3WL10Event_71_SupplyFromVaux_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_71_SupplyFromVaux_On", Culture); }
        }

        internal static string Sentron3WL10Event_72_SupplyFromTestConnector_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_72_SupplyFromTestConnector_Off", Culture); }
        }

        internal static string Sentron3WL10Event_72_SupplyFromTestConnector_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_72_SupplyFromTestConnector_On", Culture); }
        }

        internal static string Sentron3WL10Event_73_SupplyFromVoltageModule_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_73_SupplyFromVoltageModule_Off", Culture); }
        }

        internal static string Sentron3WL10Event_73_SupplyFromVoltageModule_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_73_SupplyFromVoltageModule_On", Culture); }
        }

        internal static string Sentron3WL10Event_81_SynchroConditionOk_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_81_SynchroConditionOk_On", Culture); }
        }

        internal static string Sentron3WL10Event_129_LTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_129_LTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_129_LTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_129_LTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_130_STiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_130_STiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_130_STiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_130_STiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_131_GTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_131_GTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_131_GTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_131_GTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_133_IUTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_133_IUTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_133_IUTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_133_IUTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_134_DFWTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_134_DFWTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_134_DFWTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_134_DFWTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_135_DBWTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_135_DBWTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_135_DBWTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_135_DBWTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_138_UVTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_138_UVTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_138_UVTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_138_UVTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_139_OVTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_139_OVTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_139_OVTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_139_OVTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_141_GextTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_141_GextTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_141_GextTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_141_GextTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_142_DTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_142_DTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_142_DTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_142_DTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_144_RPTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_144_RPTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_144_RPTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_144_RPTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_145_UFTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_145_UFTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_145_UFTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_145_UFTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_146_OFTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_146_OFTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_146_OFTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_146_OFTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_147_VUTiming_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_147_VUTiming_Off", Culture); }
        }

        internal static string Sentron3WL10Event_147_VUTiming_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_147_VUTiming_On", Culture); }
        }

        internal static string Sentron3WL10Event_161_LTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_161_LTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_162_STripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_162_STripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_163_ITripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_163_ITripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_164_GTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_164_GTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_167_IUTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_167_IUTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_173_UVTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_173_UVTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_174_OVTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_174_OVTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_176_GextTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_176_GextTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_177_DTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_177_DTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_178_TTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_178_TTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_180_RPTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_180_RPTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_181_UFTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_181_UFTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_182_OFTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_182_OFTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_183_TestTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_183_TestTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_186_MCRTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_186_MCRTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_187_RCTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_187_RCTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_188_RCTestTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_188_RCTestTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_189_VUTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_189_VUTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_190_DFWTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_190_DFWTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_191_DBWTripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_191_DBWTripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_204_SecondITripped_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_204_SecondITripped_On", Culture); }
        }

        internal static string Sentron3WL10Event_209_LPreAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_209_LPreAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_209_LPreAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_209_LPreAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_210_GPreAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_210_GPreAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_210_GPreAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_210_GPreAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_211_Iw1Alarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_211_Iw1Alarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_211_Iw1Alarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_211_Iw1Alarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_212_GextAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_212_GextAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_212_GextAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_212_GextAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_218_TripCoilDisconnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_218_TripCoilDisconnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_218_TripCoilDisconnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_218_TripCoilDisconnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_219_LC1Alarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_219_LC1Alarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_219_LC1Alarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_219_LC1Alarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_220_LC2Alarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_220_LC2Alarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_220_LC2Alarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_220_LC2Alarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_221_UVAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_221_UVAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_221_UVAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_221_UVAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_222_OVAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_222_OVAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_222_OVAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_222_OVAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_223_GAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_223_GAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_223_GAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_223_GAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_224_GExtAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_224_GExtAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_224_GExtAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_224_GExtAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_225_TAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_225_TAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_225_TAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_225_TAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_226_TPreAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_226_TPreAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_226_TPreAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_226_TPreAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_227_IUAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_227_IUAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_227_IUAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_227_IUAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_229_RPAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_229_RPAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_229_RPAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_229_RPAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_230_UFAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_230_UFAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_230_UFAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_230_UFAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_231_OFAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_231_OFAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_231_OFAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_231_OFAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_232_ContactWearPreAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_232_ContactWearPreAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_232_ContactWearPreAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_232_ContactWearPreAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_233_ContactWearAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_233_ContactWearAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_233_ContactWearAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_233_ContactWearAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_235_L1SensorDisconnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_235_L1SensorDisconnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_235_L1SensorDisconnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_235_L1SensorDisconnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_236_L2SensorDisconnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_236_L2SensorDisconnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_236_L2SensorDisconnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_236_L2SensorDisconnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_237_L3SensorDisconnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_237_L3SensorDisconnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_237_L3SensorDisconnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_237_L3SensorDisconnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_238_NeSensorDisconnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_238_NeSensorDisconnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_238_NeSensorDisconnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_238_NeSensorDisconnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_239_GextSensorDisconnected_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_239_GextSensorDisconnected_Off", Culture); }
        }

        internal static string Sentron3WL10Event_239_GextSensorDisconnected_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_239_GextSensorDisconnected_On", Culture); }
        }

        internal static string Sentron3WL10Event_240_RatingPlugError_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_240_RatingPlugError_Off", Culture); }
        }

        internal static string Sentron3WL10Event_240_RatingPlugError_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_240_RatingPlugError_On", Culture); }
        }

        internal static string Sentron3WL10Event_241_InternalError_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_241_InternalError_Off", Culture); }
        }

        internal static string Sentron3WL10Event_241_InternalError_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_241_InternalError_On", Culture); }
        }

        internal static string Sentron3WL10Event_242_PowerFactorError_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_242_PowerFactorError_Off", Culture); }
        }

        internal static string Sentron3WL10Event_242_PowerFactorError_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_242_PowerFactorError_On", Culture); }
        }

        internal static string Sentron3WL10Event_243_PhaseCycleError_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_243_PhaseCycleError_Off", Culture); }
        }

        internal static string Sentron3WL10Event_243_PhaseCycleError_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_243_PhaseCycleError_On", Culture); }
        }

        internal static string Sentron3WL10Event_244_InvalidDateError_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_244_InvalidDateError_Off", Culture); }
        }

        internal static string Sentron3WL10Event_244_InvalidDateError_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_244_InvalidDateError_On", Culture); }
        }

        internal static string Sentron3WL10Event_245_DAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_245_DAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_245_DAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_245_DAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_246_CBStatusError_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_246_CBStatusError_Off", Culture); }
        }

        internal static string Sentron3WL10Event_246_CBStatusError_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_246_CBStatusError_On", Culture); }
        }

        internal static string Sentron3WL10Event_247_FrequencyRange_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_247_FrequencyRange_Off", Culture); }
        }

        internal static string Sentron3WL10Event_247_FrequencyRange_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_247_FrequencyRange_On", Culture); }
        }

        internal static string Sentron3WL10Event_248_RatingPlugInstWarning_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_248_RatingPlugInstWarning_Off", Culture); }
        }

        internal static string Sentron3WL10Event_248_RatingPlugInstWarning_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_248_RatingPlugInstWarning_On", Culture); }
        }

        internal static string Sentron3WL10Event_255_Iw2Warning_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_255_Iw2Warning_Off", Culture); }
        }

        internal static string Sentron3WL10Event_255_Iw2Warning_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_255_Iw2Warning_On", Culture); }
        }

        internal static string Sentron3WL10Event_259_VU_Blocked_off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_259_VU_Blocked_off", Culture); }
        }

        internal static string Sentron3WL10Event_260_BatteryLowWarning_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_260_BatteryLowWarning_Off", Culture); }
        }

        internal static string Sentron3WL10Event_260_BatteryLowWarning_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_260_BatteryLowWarning_On", Culture); }
        }

        internal static string Sentron3WL10Event_265_MeasuringInstWarning_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_265_MeasuringInstWarning_Off", Culture); }
        }

        internal static string Sentron3WL10Event_265_MeasuringInstWarning_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_265_MeasuringInstWarning_On", Culture); }
        }

        internal static string Sentron3WL10Event_271_DFWAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_271_DFWAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_271_DFWAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_271_DFWAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_272_DBWAlarm_Off
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_272_DBWAlarm_Off", Culture); }
        }

        internal static string Sentron3WL10Event_272_DBWAlarm_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_272_DBWAlarm_On", Culture); }
        }

        internal static string Sentron3WL10Event_275_ConfigurationError_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_275_ConfigurationError_On", Culture); }
        }

        internal static string Sentron3WL10Event_10259_VU_Blocked_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_10259_VU_Blocked_On", Culture); }
        }

        internal static string Sentron3WL10Event_20000_DateChanged_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20000_DateChanged_On", Culture); }
        }

        internal static string Sentron3WL10Event_20001_MarkerEvent_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20001_MarkerEvent_On", Culture); }
        }

        internal static string Sentron3WL10Event_20003_ParChangedByTestBus_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20003_ParChangedByTestBus_On", Culture); }
        }

        internal static string Sentron3WL10Event_20004_ParChangedByHmiBus_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20004_ParChangedByHmiBus_On", Culture); }
        }

        internal static string Sentron3WL10Event_20005_ParChangedByLocalBus_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20005_ParChangedByLocalBus_On", Culture); }
        }

        internal static string Sentron3WL10Event_20009_HmiParamChanged_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20009_HmiParamChanged_On", Culture); }
        }

        internal static string Sentron3WL10Event_20017_ConfigSession_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20017_ConfigSession_On", Culture); }
        }

        internal static string Sentron3WL10Event_20018_ConfigSession_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20018_ConfigSession_On", Culture); }
        }

        internal static string Sentron3WL10Event_20019_FWUpdateOK_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20019_FWUpdateOK_On", Culture); }
        }

        internal static string Sentron3WL10Event_20020_FWUpdateFailed_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_20020_FWUpdateFailed_On", Culture); }
        }

        internal static string Sentron3WL10Event_30010_TripHistoryRest_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_30010_TripHistoryRest_On", Culture); }
        }

        internal static string Sentron3WL10Event_30026_MeasuringHistoryReset_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_30026_MeasuringHistoryReset_On", Culture); }
        }

        internal static string Sentron3WL10Event_30031_RemoteOpen_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_30031_RemoteOpen_On", Culture); }
        }

        internal static string Sentron3WL10Event_30032_RemoteClose_On
        {
            get { return ResourceManager.GetString("Sentron3WL10Event_30032_RemoteClose_On", Culture); }
        }
    }
}
