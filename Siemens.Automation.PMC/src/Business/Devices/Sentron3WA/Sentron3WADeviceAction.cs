/*
 * Checks a connected 3WA breaker against its configured model and provides helpers for write
 * protection, DAS+ and I/O queries. DeviceValidation first checks the Modbus device
 * identification. It then reads identity, rating, module and licensed-feature values one at a time
 * into a shadow property set, and feeds each value to a DeviceValidationQuestion that records how
 * it differs from the configured properties. A failed read aborts with false; after a full read,
 * the differences are either shown to the user on the main thread or applied directly, and a
 * refusal cancels the action. The other helpers pick the communication role from the configured
 * ActiveCommunicationRole property, or decode single bit fields from compound registers read from
 * the device.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using log4net;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA
{
    /// <summary>
    /// Builds on PacDeviceAction: every device read here goes through ReceiveFromDevice, which
    /// reports failure by returning false, and progress is reported one step at a time on
    /// ProgressBarDialog.
    /// </summary>
    public class Sentron3WADeviceAction : PacDeviceAction
    {
        #region Attribute

        /// <summary>
        /// Values read during validation are decoded into this separate property set, not into
        /// Device.ParameterSetProperties. DeviceValidationQuestion receives both sets so it can
        /// compare each configured value with the one read from the device.
        /// </summary>
        private readonly ParameterSetInstances m_ParameterSetPropertiesShadow;

        /// <summary>
        /// Holds the result of the last IsDeviceWriteProtected call; that method resets it to false
        /// before each evaluation.
        /// </summary>
        private bool m_IsDeviceWriteProtected;

        /// <summary>
        /// Class-wide log4net logger named after this type; here it records the device
        /// identification read in CheckDeviceIdentification.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// A decoded 32-bit register value equal to int.MaxValue counts as unusable:
        /// DeviceValidation and ValidateLicensedFeatures stop and return false when they see it.
        /// </summary>
        private const int m_invalidValueforint32 = int.MaxValue;
        /// <summary>
        /// Plays the same role for the 64-bit active-modules value in DeviceValidation: a decoded
        /// long.MaxValue ends validation with false.
        /// </summary>
        private const long m_invalidValueforint64 = long.MaxValue;

        #endregion


        #region PropertiesDeclaration

        /// <summary>
        /// Message shown by ConfirmationDialog. It has no setter or initializer, so the base value
        /// is null; a derived class can override the getter to supply text.
        /// </summary>
        protected virtual string ConfirmationText
        {
            get;
        }

        #endregion


        #region ConstructorDeclaration
        public Sentron3WADeviceAction(Siemens.Automation.PMC.Business.Devices.Device device, string actionText)
            : base(device, actionText)
        {
            // Created once per action as a separate instance for the same device and category as
            // the configured properties, so every read in DeviceValidation writes into this set
            // and not into the configured one.
            m_ParameterSetPropertiesShadow = new ParameterSetInstances(Device, ParameterSetCategory.Properties, true);

            // Adds 21 to the step count set by the base constructor, which widens the progress
            // range for the extra steps this class reports.
            CommunicationSetupSteps = CommunicationSetupSteps + 21;
        }

        #endregion


        #region ActionImplementation
        /// <summary>
        /// Returns true only when identification passes, every read succeeds, no invalid marker is
        /// decoded, and the user accepts the differences or no dialog is needed. Each early return
        /// leaves the question unapplied, so ApplyOnlineDifferences and Device.AdjustParameter run
        /// only after every value has been read.
        /// </summary>
        public override bool DeviceValidation()
        {
            // Identification comes first: a failed call or a wrong product code stops validation
            // before any property is read.
            if (!CheckDeviceIdentification())
            {
                return false;
            }

            // The question receives the device text, the action text and both property sets; each
            // CheckDifference call below records one comparison under a fixed key.
            DeviceValidationQuestion question = new DeviceValidationQuestion(Device.Text, this.Text, Device.ParameterSetProperties, m_ParameterSetPropertiesShadow);

            ProgressBarDialog.PerformStep(1);
            // FrameSize
            ushort[] transportValue;

            // The same pattern repeats for each identity value: fetch the shadow property, read
            // its raw registers, store them in TransportValue so Value decodes them, then pass the
            // integer to CheckDifference. Without the TransportValue assignment, the comparison
            // would use the shadow's previous value.
            IDeviceProperty propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_IDENT_BREAKER_FRAME");
            if (!ReceiveFromDevice(propData, out transportValue))
            {
                return false;
            }
            propData.TransportValue = transportValue;
            question.CheckDifference(propData.Value.ToInt(), "FrameSize");

            ProgressBarDialog.PerformStep(1);
            //IcwTime
            propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_IDENT_BREAKER_ICW");
            if (!ReceiveFromDevice(propData, out transportValue))
            {
                return false;
            }
            propData.TransportValue = transportValue;
            question.CheckDifference(propData.Value.ToInt(), "Icw");

            ProgressBarDialog.PerformStep(1);
            //IcsTime
            propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_IDENT_BREAKER_ICS");
            if (!ReceiveFromDevice(propData, out transportValue))
            {
                return false;
            }
            propData.TransportValue = transportValue;
            question.CheckDifference(propData.Value.ToInt(), "Ics");

            ProgressBarDialog.PerformStep(1);
            // Aic
            propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_IDENT_BREAKER_SWITCH_CAPACITY");
            if (!ReceiveFromDevice(propData, out transportValue))
            {
                return false;
            }
            propData.TransportValue = transportValue;
            question.CheckDifference(propData.Value.ToInt(), "Aic");

            ProgressBarDialog.PerformStep(1);
            // GFType
            propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_RATING_MODE_GF");

            if (!ReceiveFromDevice(propData, out transportValue))
            {
                return false;
            }
            propData.TransportValue = transportValue;
            question.CheckDifference(propData.Value.ToInt(), "GFType");


            ProgressBarDialog.PerformStep(1);
            // The ETU state compound is taken from the channel set, not the shadow set. Its
            // registers are decoded by hand into one int so the VTAP bit field can be extracted
            // from it.
            ICompound compound = Device.ParameterSetChannels.Get<ICompound>("Etu_ETU_STATE");

            if (!ReceiveFromDevice(compound, out transportValue))
            {
                return false;
            }

            // Converts the registers with the byte-swapping converter; the result is checked
            // against the invalid marker before any bit is extracted.
            int etuState = TransportValueConverter.TransportValueToInt32_BytesSwaped(transportValue);

            if (etuState == m_invalidValueforint32)
            {
                return false;
            }

            // ModuleVTAP
            string diffValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_ETU_STATE_ETUState_VTAP_Connected").GetBitCrumbValue(etuState).ToString();
            // The VTAP bit is turned into a string and compared as text, unlike the integer
            // comparisons above.
            question.CheckDifference(diffValue, "ModuleVTAP", "");

            ProgressBarDialog.PerformStep(1);
            // In
            propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_RATED_CURRENT_IN");
            if (!ReceiveFromDevice(propData, out transportValue))
            {
                return false;
            }
            propData.TransportValue = transportValue;
            question.CheckDifference(propData.Value.ToInt(), "In");

            ProgressBarDialog.PerformStep(1);
            // Poles
            propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_IDENT_BREAKER_POLES");
            if (!ReceiveFromDevice(propData, out transportValue))
            {
                return false;
            }
            propData.TransportValue = transportValue;
            question.CheckDifference(propData.Value.ToInt(), "Poles");

            ProgressBarDialog.PerformStep(1);
            // One 64-bit read of the active-modules register provides the presence bits for COM A,
            // COM B, BSS and the five I/O slots checked below, so the register is read only once.
            compound = Device.ParameterSetChannels.Get<ICompound>("DeviceGlobal_ACTIVE_MODULES");

            if (!ReceiveFromDevice(compound, out transportValue))
            {
                return false;
            }

            // If this equals long.MaxValue, validation stops before any module slot is compared.
            long modules = TransportValueConverter.TransportValueToInt64_BytesSwaped(transportValue);

            if (modules == m_invalidValueforint64)
            {
                return false;
            }

            // ModuleSlotA
            ICompoundElement moduleA = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_COM_A");
            IProperty moduleSlotA = m_ParameterSetPropertiesShadow.Get<IProperty>("ModuleSlotA");
            IDeviceProperty moduleCom190A = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("ComRoleA_IDENT_ORDER_ID");

            DropDownListItem item;
            // The slot A order ID is read only when its presence bit equals 1. If the module is
            // absent, the shadow property keeps the value it already held, and that value is what
            // gets mapped below.
            if (IsModulePresent(moduleA, modules))
            {
                if (!ReceiveFromDevice(moduleCom190A, out transportValue))
                {
                    return false;
                }
                moduleCom190A.TransportValue = transportValue;
            }


            // The trimmed order ID is translated into a dropdown item. That item's ValueMember,
            // not the raw order ID, is compared under ModuleSlotA.
            item = GetModuleDropdownFromMlfb(moduleSlotA, moduleCom190A.Value.ToString().Trim());

            question.CheckDifference(item.ValueMember, "ModuleSlotA", "");

            ProgressBarDialog.PerformStep(1);
            // ModuleSlotB
            ICompoundElement moduleB = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_COM_B");
            IProperty moduleSlotB = m_ParameterSetPropertiesShadow.Get<IProperty>("ModuleSlotB");
            IDeviceProperty moduleCom190B = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("ComRoleB_IDENT_ORDER_ID");

            // Slot B uses the same presence check, read and mapping as slot A, with the COM B
            // presence bit and the ComRoleB order ID.
            if (IsModulePresent(moduleB, modules))
            {
                if (!ReceiveFromDevice(moduleCom190B, out transportValue))
                {
                    return false;
                }
                moduleCom190B.TransportValue = transportValue;
            }

            item = GetModuleDropdownFromMlfb(moduleSlotB, moduleCom190B.Value.ToString().Trim());

            question.CheckDifference(item.ValueMember, "ModuleSlotB", "");

            ProgressBarDialog.PerformStep(1);
            //ModuleBSS
            diffValue = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_BSS").GetBitCrumbValue(modules).ToString();
            // BSS and the I/O slots need no further read: each is a bit field of the modules value
            // already decoded, and each is compared as text.
            question.CheckDifference(diffValue, "ModuleBSS", "");

            ProgressBarDialog.PerformStep(1);
            // ModuleSlotIO_0
            diffValue = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_IOM_0").GetBitCrumbValue(modules).ToString();
            question.CheckDifference(diffValue, "ModuleSlotIO_0", "");

            ProgressBarDialog.PerformStep(1);
            // ModuleSlotIO_1
            diffValue = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_IOM_1").GetBitCrumbValue(modules).ToString();
            question.CheckDifference(diffValue, "ModuleSlotIO_1", "");

            ProgressBarDialog.PerformStep(1);
            // ModuleSlotIO_2
            diffValue = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_IOM_2").GetBitCrumbValue(modules).ToString();
            question.CheckDifference(diffValue, "ModuleSlotIO_2", "");

            ProgressBarDialog.PerformStep(1);
            // ModuleSlotIO_3
            diffValue = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_IOM_3").GetBitCrumbValue(modules).ToString();
            question.CheckDifference(diffValue, "ModuleSlotIO_3", "");

            ProgressBarDialog.PerformStep(1);
            // ModuleSlotIO_4
            diffValue = Device.ParameterSetChannels.Get<ICompoundElement>("DeviceGlobal_ACTIVE_MODULES_IOM_4").GetBitCrumbValue(modules).ToString();
            question.CheckDifference(diffValue, "ModuleSlotIO_4", "");


            ProgressBarDialog.PerformStep(1);
            // The role and write-protection comparisons run only over TCP; on other connections
            // these two keys are never passed to CheckDifference.
            if (Device.Handle.Communication.IsTcp)
            {
                // ActiveCommunicationRole
                // 0 = COM A / 1 = COM B
                int communication = (int)Device.ParameterSetChannels.Get<IRuntimeInfo>("DeviceGlobal_CONF_ROLE").GetChannelValue().Value;

                // The role comes from the runtime channel's current value; this method makes no
                // ReceiveFromDevice call for it.
                question.CheckDifference(communication, "ActiveCommunicationRole");

                // WriteProtection

                int diffValue1 = 0;
                string communicationProtectionName;
                // Example: role 1 selects the ComRoleB guard channel. A role such as 2 matches no
                // case, so the name stays empty and WriteProtection is compared as 0.
                switch (communication)
                {
                    case 0:
                        communicationProtectionName = "ComRoleA_REMOTE_PARAMETRISATION_GUARD"; // Write Protection of ComRoleA
                        break;
                    case 1:
                        communicationProtectionName = "ComRoleB_REMOTE_PARAMETRISATION_GUARD"; // Write Protection of ComRoleB
                        break;
                    default:
                        communicationProtectionName = string.Empty;
                        break;
                }
                if (communicationProtectionName != string.Empty)
                {
                    diffValue1 = (int)Device.ParameterSetChannels.Get<IRuntimeInfo>(communicationProtectionName).GetChannelValue().Value;
                }
                question.CheckDifference(diffValue1, "WriteProtection");
            }

            // Licensed Features

            // Protection Functions
            // Etu_AVAILABLE_PROTECTION_FUNCTIONS
            if (!ValidateLicensedFeatures(question))
                return false;


            // Starts as Yes, so when no dialog is shown (configuration check off, no differences,
            // or the action stopped) the differences are applied without asking.
            DialogResult dlgResult = DialogResult.Yes;

            if (CheckConfiguration && question.IsDifferent && !Status.IsStopped)
            {
                // The warning box with details runs through DoInMainThread, and the lambda writes
                // the user's answer into the captured dlgResult.
                DoInMainThread(() => dlgResult = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(), PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
            }

            if (dlgResult == DialogResult.Yes)
            {
                // The collected differences are applied, and Device.AdjustParameter is called,
                // only on Yes or when no dialog appeared.
                question.ApplyOnlineDifferences();
                Device.AdjustParameter();
            }
            else
            {
                // A No answer marks the action cancelled and fails validation, leaving the
                // recorded differences unapplied.
                Status.IsCancelled = true;
                return false;
            }
            logger.Info("Device validation end");
            return true;
        }

        /// <summary>
        /// Reads the Modbus device identification and accepts the device only if its product code
        /// contains "3WA" or "ACB". On acceptance it also reads the ETU firmware revision into the
        /// shadow set and logs it; a failed read there returns false after logging the current
        /// status.
        /// </summary>
        protected bool CheckDeviceIdentification()
        {
            IModbusResponseWithData<IList<byte[]>> result = Master.ReadDeviceIdentification(0, 0);

            // Any call state other than Finished is copied into Status so the caller can see why
            // the check failed, and no progress step is reported.
            if (result.CallState != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(result.CallState);
                return false;
            }

            ProgressBarDialog.PerformStep(1);

            // Entries 0, 1 and 2 of the identification result are decoded as ASCII. Only the
            // product code affects the outcome; the vendor name and firmware revision are only
            // logged.
            string vendorName = System.Text.Encoding.ASCII.GetString(result.Result[0]);
            string productCode = System.Text.Encoding.ASCII.GetString(result.Result[1]);
            string fwRevision = System.Text.Encoding.ASCII.GetString(result.Result[2]);

            s_Logger.InfoFormat("Connecting to 3WA {0}, Vendor: {1}, Device type: {2}, Firmware: {3}",
                Device.Name, vendorName, productCode, fwRevision);

            //Take the productcode and scan it. Check if it is a 3WA or ACB
            if (productCode.Contains("3WA") || productCode.Contains("ACB"))
            {
                logger.Info("Check Device Identification");
                ushort[] transportValue = null;
                IDeviceProperty propData = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Etu_IDENT_FW_REVISION");
                if (!ReceiveFromDevice(propData, out transportValue))
                {
                    logger.Info("DeviceValidation.Execute: device property " + propData.Name + " error = " + this.Status);
                    return false;
                }
                propData.TransportValue = transportValue;
                logger.Info("ETU Version : " + propData.Value.ToString());
                return true;
            }
            else
            {
                // A product code with neither marker is reported as DeviceChangedError, which
                // separates a wrong device from a failed call.
                Status.SetError<DeviceChangedError>();
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes to ConfirmationText; any other answer sets
        /// Status.IsCancelled. An empty message returns false without showing a dialog or setting
        /// the cancel flag.
        /// </summary>
        protected bool ConfirmationDialog()
        {
            string message = ConfirmationText;

            if (message == string.Empty)
            {
                return false;
            }

            // This box is shown directly on the calling thread, not through DoInMainThread as in
            // DeviceValidation.
            DialogResult answer = FeedbackHandler.Show(message, Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);

            if (answer != DialogResult.Yes)
            {
                Status.IsCancelled = true;
            }

            return (answer == DialogResult.Yes);
        }

        /// <summary>
        /// Uses the guard channel chosen by WriteProtectionChannel. With no channel (a non-TCP
        /// connection, a missing role or a role of 2 or more) the result is false; otherwise it is
        /// true only when the channel value equals 1. Every path returns a bool, never null, and
        /// also stores it in m_IsDeviceWriteProtected.
        /// </summary>
        protected override bool? IsDeviceWriteProtected()
        {
            m_IsDeviceWriteProtected = false;

            IRuntimeInfo channel = WriteProtectionChannel;

            if (channel == null)
            {
                return m_IsDeviceWriteProtected;

            }

            // The channel value is cast to int; any value other than 1, such as 0 or 2, counts as
            // not protected.
            int value = (int)channel.GetChannelValue().Value;

            m_IsDeviceWriteProtected = (value == 1);

            return m_IsDeviceWriteProtected;
        }

        #endregion


        #region ActionHelper


        /// <summary>
        /// Presence is one bit field of the 64-bit active-modules value; only a crumb value of
        /// exactly 1 counts as present.
        /// </summary>
        private static bool IsModulePresent(ICompoundElement moduleCheckAddress, long transportValue)
        {
            var value = moduleCheckAddress.GetBitCrumbValue(transportValue);
            return value == 1;
        }

        /// <summary>
        /// Gets the drop down list item for the module type
        /// </summary>
        /// <param name="property">The parameter to get the drop down list from </param>
        /// <param name="mlfb">The mlfb or device type</param>
        /// <returns>The drop down list item</returns>
        private static DropDownListItem GetModuleDropdownFromMlfb(IProperty property, string mlfb)
        {
            // Matches the trimmed order ID exactly. Any string not listed here yields the
            // no-module item.
            var dropDown = property.DropDownCollection;
            switch (mlfb)
            {
                // These two order IDs both map to the COM190 item.
                case "W39A11-1E01C 3":
                case "3WA9111-0EC13":
                    return dropDown.FindItemByName("DDC_CommunicationModuleType_COM190Module");
                case "3WA9111-0EC14":
                    return dropDown.FindItemByName("DDC_CommunicationModuleType.ProfibusModule");
                case "3WA9111-0EC15":
                    return dropDown.FindItemByName("DDC_CommunicationModuleType.ModbusRTUModule");
                default:
                    return dropDown.FindItemByName("DDC_CommunicationModuleType_NoModule");
            }
        }

        /// <summary>
        /// Compares the licensed protection and application functions of the device with the configuration
        /// </summary>
        /// <param name="question">The validation question collecting the differences</param>
        /// <returns>false if the functions could not be read from the device</returns>
        private bool ValidateLicensedFeatures(DeviceValidationQuestion question)
        {
            // Every protection feature below is a bit field of this single register read, decoded
            // once into functions and compared as text under its configuration key.
            ICompound compound = Device.ParameterSetChannels.Get<ICompound>("Etu_AVAILABLE_PROTECTION_FUNCTIONS");

            ushort[] transportValue;
            if (!ReceiveFromDevice(compound, out transportValue))
            {
                return false;
            }

            // An invalid marker returns false before any protection feature is compared.
            int functions = TransportValueConverter.TransportValueToInt32_BytesSwaped(transportValue);

            if (functions == m_invalidValueforint32)
            {
                return false;
            }

            // Long time
            string featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_LongTime").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionLT", "");
            ProgressBarDialog.PerformStep(1);

            // Neutral
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_Neutral").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionN", "");
            ProgressBarDialog.PerformStep(1);

            // Short time
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ShortTime").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionST", "");
            ProgressBarDialog.PerformStep(1);

            // dST
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_dST").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionDST", "");
            ProgressBarDialog.PerformStep(1);

            // Instantaneous
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_Instantaneous").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionI", "");
            ProgressBarDialog.PerformStep(1);

            // MCR
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_MCR").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionMCR", "");
            ProgressBarDialog.PerformStep(1);

            // Ground fault standard
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_GF_STD").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionGFStd", "");
            ProgressBarDialog.PerformStep(1);

            // Ground fault extended
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_GF_XTD").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionGFExt", "");
            ProgressBarDialog.PerformStep(1);

            // Ground fault residual
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_GF_Residual").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionGFRes", "");
            ProgressBarDialog.PerformStep(1);

            // Ground fault dual mode
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_GF_DualMode").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionGFDual", "");
            ProgressBarDialog.PerformStep(1);

            // Ground fault HiZ
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_GF_HiZ").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionGFHiz", "");
            ProgressBarDialog.PerformStep(1);

            // Ground fault alarm
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_GF_Alarm").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionGFAlarm", "");
            ProgressBarDialog.PerformStep(1);

            // Ground fault direct
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_GF_Direct").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionGFDir", "");
            ProgressBarDialog.PerformStep(1);

            // RCD
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_RCD").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionRC", "");
            ProgressBarDialog.PerformStep(1);

            // RP
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_RP").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionRP", "");
            ProgressBarDialog.PerformStep(1);

            // DAS+
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_DAS_PLUS").GetBitCrumbValue(functions).ToString();
            // The DAS+ bit is compared like the others, from the same decoded protection value.
            question.CheckDifference(featureValue, "ProtectionDAS", "");

            // Extended protection current unbalance
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_CU").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionIU", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection voltage unbalance
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_VU").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionVU", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection THD current
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_OTC").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionOTHDI", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection THD voltage
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_OTV").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionOTHDV", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection undervoltage
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_UV").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionUV", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection overvoltage
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_OV").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionOV", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection FP
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_FP").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionNPE", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection RP
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_RP").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionRPE", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection overfrequency
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_OF").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionOF", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection PR
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_PR").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionPRD", "");
            ProgressBarDialog.PerformStep(1);

            // Extended protection underfrequency
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ExtProt_UF").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "ProtectionUF", "");
            ProgressBarDialog.PerformStep(1);

            // Parameter set B
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_PROTECTION_FUNCTIONS_ParaSet").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "FeatureParameterSetB", "");
            ProgressBarDialog.PerformStep(1);

            // Application Functions
            compound = Device.ParameterSetChannels.Get<ICompound>("Etu_AVAILABLE_APPLICATION_FUNCTIONS");

            if (!ReceiveFromDevice(compound, out transportValue))
            {
                return false;
            }

            functions = TransportValueConverter.TransportValueToInt32_BytesSwaped(transportValue);

            if (functions == m_invalidValueforint32)
            {
                return false;
            }

            // Power
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_APPLICATION_FUNCTIONS_P_S_Q_PF").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "FeaturePower", "");
            ProgressBarDialog.PerformStep(1);

            // Energy
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_APPLICATION_FUNCTIONS_Energies").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "FeatureEnergy", "");
            ProgressBarDialog.PerformStep(1);

            // Demand
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_APPLICATION_FUNCTIONS_DemandValues").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "FeatureDemand", "");
            ProgressBarDialog.PerformStep(1);

            // THD
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_APPLICATION_FUNCTIONS_THD").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "FeatureTHD", "");
            ProgressBarDialog.PerformStep(1);

            // Frequency, temperature, asymmetry, cos phi
            featureValue = Device.ParameterSetChannels.Get<ICompoundElement>("Etu_AVAILABLE_APPLICATION_FUNCTIONS_COS_f_ASYM_T").GetBitCrumbValue(functions).ToString();
            question.CheckDifference(featureValue, "FeatureFreqTempAsymCos", "");
            ProgressBarDialog.PerformStep(1);

            // True means both registers were read and compared; whether anything differed is read
            // from question.IsDifferent by the caller.
            return true;
        }

        /// <summary>
        /// Gets WriteProtection IRuntimeInfo
        /// </summary>
        internal IRuntimeInfo WriteProtectionChannel
        {
            get
            {
                // The channel name stays empty, and the property returns null, when the connection
                // is not TCP, the ActiveCommunicationRole property is missing, or its value is 2
                // or more.
                string writeProtectaionChannel = string.Empty;
                if (Device.Handle.Communication.IsTcp)
                {
                    // ActiveCommunicationRole
                    IProperty propParameterSetChannel = Device.ParameterSetProperties.Get<IProperty>("ActiveCommunicationRole");

                    if (propParameterSetChannel != null)
                    {
                        // Example: role "0" selects the ComRoleA guard and "1" the ComRoleB guard;
                        // int.Parse requires the value's text to be an integer.
                        if (int.Parse(propParameterSetChannel.Value.ToString()) < 2)
                        {
                            writeProtectaionChannel = (propParameterSetChannel.Value.ToString() == "0" ? "ComRoleA_REMOTE_PARAMETRISATION_GUARD" : "ComRoleB_REMOTE_PARAMETRISATION_GUARD");
                        }
                    }

                }
                return writeProtectaionChannel != string.Empty ? Device.ParameterSetChannels.Get<IRuntimeInfo>(writeProtectaionChannel) : null;

            }
        }

        /// <summary>
        /// Reads the ETU state register from the device and returns its remote-switch-lock bit as a
        /// bool. A failed read also returns false, the same as an inactive lock, so callers cannot
        /// tell the two apart.
        /// </summary>
        internal bool RemoteSwitchLockActive()
        {
            ICompound eTuStateICompound = Device.ParameterSetChannels.Get<ICompound>("Etu_ETU_STATE");

            ushort[] transportValue;
            if (!ReceiveFromDevice(eTuStateICompound, out transportValue))
            {
                return false;
            }
            // Convert.ToBoolean turns any non-zero crumb value into true.
            var en = Convert.ToBoolean(Device.ParameterSetChannels.Get<ICompoundElement>("Etu_ETU_STATE_ETUState_RemoteSwitchLock_Active").GetBitCrumbValue((TransportValueConverter.TransportValueToInt32_BytesSwaped(transportValue))));

            return en;
        }

        /// <summary>
        /// To Check whether DasPlus is active or not by reading data from device.
        /// </summary>
        /// <returns></returns>
        public bool IsDasPlusActive()
        {
            // Uses the channel's current value through GetChannelValue; no ReceiveFromDevice call
            // is made here. Only a value of exactly 1 yields true.
            bool result = false;
            if (Convert.ToUInt64(Device.ParameterSetChannels.Get<IRuntimeInfo>("Etu_DASPLUS_STATUS").GetChannelValue().Value) == 1)
                result = true;
            return result;
        }

        /// <summary>
        /// To check whether any interface is supporting the DasPlus feature or not.
        /// </summary>
        /// <returns>null - no interface supported or enabled, or the device could not be read</returns>
        /// <returns>0 - COM A port</returns>
        /// <returns>1 - COM B port</returns>
        /// <returns>2 - Bluetooth</returns>
        public int? PcfgSupportedInterface(string coumpundProperty)
        {
            // Stays null when the read fails or none of the three bits is set.
            int? result = null;
            ICompound parameters = Device.ParameterSetChannels.Get<ICompound>(coumpundProperty);

            ushort[] transportValue;
            if (ReceiveFromDevice(parameters, out transportValue))
            {
                // The three bit fields are always the Etu_DASPLUS_STATE elements, whatever
                // coumpundProperty names; only the register that is read depends on the argument.
                int supportedInComA = Convert.ToInt32(Device.ParameterSetChannels.Get<ICompoundElement>("Etu_DASPLUS_STATE_DASPlus_Para_COM_A").GetBitCrumbValue(TransportValueConverter.TransportValueToInt32_BytesSwaped(transportValue)));
                int supportedInComB = Convert.ToInt32(Device.ParameterSetChannels.Get<ICompoundElement>("Etu_DASPLUS_STATE_DASPlus_Para_COM_B").GetBitCrumbValue(TransportValueConverter.TransportValueToInt32_BytesSwaped(transportValue)));
                int supportedForBluetooth = Convert.ToInt32(Device.ParameterSetChannels.Get<ICompoundElement>("Etu_DASPLUS_STATE_DASPlus_Para_BlueModule").GetBitCrumbValue(TransportValueConverter.TransportValueToInt32_BytesSwaped(transportValue)));
                // The checks run in the order COM A, COM B, Bluetooth, and each later hit
                // overwrites the earlier one. If several bits are set, the highest code wins: COM
                // A and Bluetooth both set yields 2.
                if (supportedInComA == 1)
                {
                    result = 0;
                }
                if (supportedInComB == 1)
                {
                    result = 1;
                }
                if (supportedForBluetooth == 1)
                {
                    result = 2;
                }
            }
            return result;
        }

        /// <summary>
        /// Maps the current connection to the 0/1/2 numbering used by PcfgSupportedInterface. Over
        /// TCP it returns the configured ActiveCommunicationRole (0 or 1), or null when that
        /// property is missing or its value is 2 or more. Any non-TCP connection returns 2.
        /// </summary>
        public int? CurrentCommunicationInterface()
        {
            int? result = null;
            if (Device.Handle.Communication.IsTcp)
            {
                // ActiveCommunicationRole
                IProperty propParameterSetChannel = Device.ParameterSetProperties.Get<IProperty>("ActiveCommunicationRole");

                if (propParameterSetChannel != null)
                {
                    if (int.Parse(propParameterSetChannel.Value.ToString()) < 2)
                    {
                        result = propParameterSetChannel.Value.ToInt();
                    }
                }

            }
            else
            {
                result = 2;
            }
            return result;
        }

        /// <summary>
        /// Reads the compound through the properties set, not the channel set, and decodes it with
        /// the register-swapping converter instead of the byte-swapping one used elsewhere. A
        /// failed read returns false.
        /// </summary>
        public bool IsIoConfigOutputSetToCommunication(string compoundProperty, string bitcrumbName)
        {
            ICompound compound = Device.ParameterSetProperties.Get<ICompound>(compoundProperty);
            ushort[] transportValue;
            if (!ReceiveFromDevice(compound, out transportValue))
            {
                return false;
            }
            var value = Convert.ToInt32(Device.ParameterSetProperties.Get<ICompoundElement>(bitcrumbName).GetBitCrumbValue(TransportValueConverter.TransportValueToInt32_RegistersSwaped(transportValue)));
            // Communication is if the Condition is met. Output = 48 ; input = 32
            if (value == 48)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows an information box with only an OK button, marks the action cancelled whatever the
        /// answer, and returns true only if OK was chosen. result starts as Cancel, so if the
        /// lambda never runs the method returns false.
        /// </summary>
        public bool IoSetResetConfirmation()
        {
            DialogResult result = DialogResult.Cancel;

            // The message comes from Resource.SetResetIOConfirmationText, and the caption is
            // empty.
            DoInMainThread(() => result = FeedbackHandler.Show(String.Format(Resource.SetResetIOConfirmationText), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK));
            Status.IsCancelled = true;

            return result == DialogResult.OK;
        }
        #endregion
    }
}
