/*
 * Checks whether a device's offline parameter set matches the values on the connected device, once
 * before a firmware update (PreCheck) and once after it (PostCheck), and decides how to go on when
 * they differ. A check copies the device, reads its readable properties from the device into the
 * copy, and compares the relevant properties by their string values. It then sets the device's
 * EditStatus to Synchron or Modified. On a difference, the answer comes from a dialog, or in a
 * mass operation from KernelSettings; it can cancel, show the differences, continue, or run a sync
 * command. The last answer is kept across both checks.
 */
using System.Linq;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.MassOperationOptions;
using Command = Siemens.Automation.PMC.Business.Properties.Command;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ParameterSetConsistencyCheckerStrategy
    {
        private readonly DeviceAction m_DeviceAction;
        private Device m_OnlineDevice;
        private System.Collections.Generic.List<IDeviceProperty> m_OnlineProperties;
        private bool m_IsConsistent;

        /// <summary>
        /// Starts as Cancel; once ContinueWithoutSync has been chosen, every later check on this
        /// instance is skipped.
        /// </summary>
        private PSCCheckerStatus m_LastResult;

        public enum PSCCheckerStatus
        {
            Cancel,
            ShowDifferences,
            ContinueWithoutSync,
            SyncAndContinue,
        }

        public ParameterSetConsistencyCheckerStrategy(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
            m_IsConsistent = true;
            m_LastResult = PSCCheckerStatus.Cancel;
        }

        public bool PreCheck()
        {
            CheckConsistency(false);
            return m_IsConsistent;
        }

        public bool PostCheck()
        {
            CheckConsistency(true);
            return m_IsConsistent;
        }

        private void CheckConsistency(bool afterFirmwareUpdateMode)
        {
            // After an update, the firmware version and variant are refreshed before anything is
            // compared.
            if (afterFirmwareUpdateMode)
            {
                ((PacDeviceAction) m_DeviceAction)?.UpdateFirmwareVersionAndVariant();
            }
            if (ShouldSkipCheck(afterFirmwareUpdateMode))
            {
                // A skipped check always counts as consistent.
                m_IsConsistent = true;
                return;                
            }

            // A failed read of single properties still returns true; only a missing online copy
            // or a network break makes the check fail here.
            if (GetOnlineParameters())
            {                
                CompareProperties();
            }
            else
            {
                m_IsConsistent = false;
                return;
            }

            // CompareProperties ends with Status.Reset, so the status is normally not problematic
            // here, and the EditStatus that CompareProperties just set decides.
            if (m_DeviceAction.Device.EditStatus == EditStatusEnum.Synchron &&
                !m_DeviceAction.Status.IsProblematic)
            {
                m_IsConsistent = true;
                return;
            }

            HandleInconsistency(afterFirmwareUpdateMode);

            // In PostCheck a found difference always makes the result false, even after
            // ContinueWithoutSync or a successful sync.
            if (afterFirmwareUpdateMode)
            {
                m_IsConsistent = false;
            }
        }

        private void HandleInconsistency(bool afterFirmwareUpdateMode)
        {
            m_DeviceAction.ProgressBarDialog.Hide();

            // A single action asks the user; a mass operation takes the stored answer for the
            // current phase without showing a dialog.
            m_LastResult = m_DeviceAction.MassOperationParameter == null
                ? ParameterSetConsistencyBox.Show(m_DeviceAction.Device.Name, afterFirmwareUpdateMode)
                : GetResultByMassOperationCompareConfiguration(afterFirmwareUpdateMode);

            switch (m_LastResult)
            {
                case PSCCheckerStatus.Cancel:
                    SetIsCancelled(afterFirmwareUpdateMode);
                    m_IsConsistent = false;
                    break;

                case PSCCheckerStatus.ShowDifferences:
                    SetIsCancelled(afterFirmwareUpdateMode);
                    m_IsConsistent = false;
                    GotoParametersCockpitAndShowDifferences();
                    break;

                case PSCCheckerStatus.ContinueWithoutSync:
                    m_IsConsistent = true;
                    break;

                case PSCCheckerStatus.SyncAndContinue:
                    // UploadConfiguration runs before the update and DownloadConfiguration after
                    // it; consistency then depends on whether that action ends without a problem.
                    var syncActionName = (afterFirmwareUpdateMode ? "DownloadConfiguration" : "UploadConfiguration");
                    m_IsConsistent = SyncParameters(syncActionName);
                    break;
            }
        }

        private void SetIsCancelled(bool afterFirmwareUpdateMode)
        {
            // Before the update, both answers cancel the action; after it, they cancel it only in
            // a mass operation.
            if (!afterFirmwareUpdateMode || IsCalledFromMassOp())
            {
                m_DeviceAction.Status.IsCancelled = true;
            }
        }

        private PSCCheckerStatus GetResultByMassOperationCompareConfiguration(bool afterFirmwareUpdateMode)
        {
            if (!afterFirmwareUpdateMode)
            {
                return KernelSettings.Default.MassOperationOptionCompareConfigurationBeforeUpdate.Result;
            }
            return KernelSettings.Default.MassOperationOptionCompareConfigurationAfterUpdate.Result;
        }

        private bool ShouldSkipCheck(bool afterFirmwareUpdateMode)
        {
            // Skips when ContinueWithoutSync was chosen earlier, when a quiet action is not part
            // of a mass operation (which is what the negated term amounts to), or when the
            // mass-operation setting for this phase is None.
            return m_LastResult == PSCCheckerStatus.ContinueWithoutSync ||
                   !(IsCalledFromMassOp() || !m_DeviceAction.IsQuiet)
                   || ShouldSkipCheckByMassOperationCompareConfiguration(afterFirmwareUpdateMode);
        }

        private bool ShouldSkipCheckByMassOperationCompareConfiguration(bool afterFirmwareUpdateMode)
        {
            if (IsCalledFromMassOp())
            {
                if (!afterFirmwareUpdateMode)
                {
                    return KernelSettings.Default.MassOperationOptionCompareConfigurationBeforeUpdate.SerializableResult ==
                           MassOperationConsistencyCheckOption.None;
                }
                return KernelSettings.Default.MassOperationOptionCompareConfigurationAfterUpdate.SerializableResult == MassOperationConsistencyCheckOption.None;
            }

            // Outside a mass operation, the stored settings never cause a skip.
            return false;
        }

        private bool IsCalledFromMassOp()
        {
            return m_DeviceAction.MassOperationParameter != null;
        }

        private bool SyncParameters(string syncActionName)
        {
            DeviceAction updateAction = null;
            // The sync command is looked up by name in the parameter set's commands. The callback
            // captures the new action, turns off password check, device validation and
            // confirmation, and ignores read/write failures, while keeping the password-protected
            // setting.
            m_DeviceAction.Device.CmdDeviceAction((Command) m_DeviceAction.Device.GetParameterSet().DictionaryCommands[syncActionName],
                action =>
                {
                    action.CheckPassword = false;
                    action.PasswordProtected = m_DeviceAction.PasswordProtected;
                    action.ValidateDevice = false;
                    action.DisableConfirmation = true;
                    action.IgnoreReadWriteFailures = true;
                    updateAction = action;                    
                });

            // Reads the status of the action captured in the callback right after CmdDeviceAction
            // returns.
            return !updateAction.Status.IsProblematic;
        }

        private void GotoParametersCockpitAndShowDifferences()
        {
            var commandSetCurrentItem = new CommandSetCurrentItem(
                    new NavigationContext {Handle = m_DeviceAction.Device.Handle, Topic = "Properties"},
                    NavigationCommand.Default);

            CommandProcessor.Instance.Do(commandSetCurrentItem);

            // Navigates to the device's Properties topic first, then triggers the
            // parameter-set-different notification on the device.
            m_DeviceAction.Device.TriggerParameterSetDifferent();
        }

        private bool PropertyIsRelevantForCompare(IProperty property)
        {
           
            // A property is left out if it is PasswordProtection, has a filtered or internal
            // ancestor, or is a device property that cannot be sent. It is also left out if it is
            // a compound, or is itself filtered, inactive or internal.
            if (property.Name == "PasswordProtection") return false;
            var parentItem = property.Parent;

            while (parentItem != null)
            {
                if (parentItem.Filtered() || parentItem.Internal) return false;

                parentItem = parentItem.Parent;
            }

            var deviceProperty = property as IDeviceProperty;
            if (deviceProperty != null && !deviceProperty.CanSend) return false;

            return !(property is ICompound) && !property.Filtered() && property.GetActive() && !property.Internal;
        }

        private bool GetOnlineParameters()
        {
            // Online values are read into this copy so that CompareProperties can compare them
            // with the device's own values; a null copy is reported as not connected and fails the
            // check.
            m_OnlineDevice = (Device) m_DeviceAction.Device.Project.ObjectHandler.CopyProjectItem(m_DeviceAction.Device);
            var action = m_DeviceAction;
            if (m_OnlineDevice == null)
            {
                action.Status.SetError<DeviceActionError.DeviceNotConnectedError>();

                return false;
            }

            m_OnlineProperties = action.GetDevicePropertiesToBeRead(m_OnlineDevice);

            foreach (var deviceProperty in m_OnlineProperties)
            {
                ushort[] values;
                if (!action.ReceiveFromDevice(deviceProperty, out values))
                {
                    s_Logger.WarnFormat("ParameterSetConsistencyCheckerStrategy.GetOnlineParameters: device property {0} error = {1}", deviceProperty.Name, action.Status);

                    // After a network break further reads cannot succeed, so the read fails; other
                    // errors only skip that property.
                    if (action.Status.Error.Is<DeviceActionError.NetworkBrokenError>()) return false;

                    continue;
                }
                // Only successful reads overwrite the copied property's value.
                deviceProperty.TransportValue = values;
            }

            return true;
        }

        private void CompareProperties()
        {
            // Walks the online copy's parameter set and looks up each property by name in the
            // offline set; the first difference ends the loop.
            var channelList = m_OnlineDevice.ParameterSetProperties.GetAll().ToArray();
            var isEqual = true;

            foreach (var element in channelList)
            {
                if (!(element is IProperty)) continue;
                var sourceProp = element as IProperty;

                var valueProb = m_DeviceAction.Device.ParameterSetProperties.Get<IProperty>(element.Name);
                if (valueProb != null)
                {
                    // Relevance is judged on the offline property, and values are compared as
                    // strings.
                    if (!PropertyIsRelevantForCompare(valueProb) || sourceProp.Value.ToString() == valueProb.Value.ToString()) continue;

                    s_Logger.WarnFormat("Check failed on \"{0}\" after download. Online = \"{1}\" Offline = \"{2}\"", element.Name, sourceProp.Value, valueProb.Value);

                    isEqual = false;
                    break;
                }

                // A property that is present online but missing offline also counts as a
                // difference.
                s_Logger.WarnFormat("Check failed on \"{0}\" after download", element.Name);

                isEqual = false;
                break;
            }

            m_DeviceAction.Device.EditStatus = isEqual ? EditStatusEnum.Synchron : EditStatusEnum.Modified;
            // Clears errors left in the status by failed reads of single properties.
            m_DeviceAction.Status.Reset();
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
