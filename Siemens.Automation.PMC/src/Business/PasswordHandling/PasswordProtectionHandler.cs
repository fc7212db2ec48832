/*
 * Decides whether a device action needs a password and which one to use, and runs the dialogs that
 * switch device protection on or off. EnableDisableConfirmation and PrepareExecute both first call
 * CheckPasswordRequirement, then SetValidPassword. That method tries the password already on the
 * device, then the stored entry for the device's order ID and serial number, then each general
 * password, before a PasswordDialog asks the user. SetPassword puts the chosen password on the
 * device and, on request, into the password safe. The safe is loaded from file on first use and
 * shared by every method here.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BCM;
using Siemens.Automation.PMC.Business.Devices.PAC1600;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    /// <summary>
    /// Class provide all functions around Password protection:
    /// - PasswordProtectionButtonClick: manage enable/disable of password protection
    /// - PrepareExecute: prepare password to execute action (which need password)
    /// - PasswordSafe: password storage
    /// - provide PasswordSafe for View to show in settings
    /// </summary>
    internal class PasswordProtectionHandler
    {
        /// <summary>
        /// Enable/Disable state for DisplayProtection
        /// </summary>
        internal bool DisplayProtected { get; private set; }

        /// <summary>
        /// Enable/Disable state for ModbusProtection
        /// </summary>
        internal bool ModbusProtected { get; private set; }

        readonly DeviceAction m_DeviceAction;
        /// <summary>
        /// Loaded from the default file on first access and then kept, so every lookup, update and
        /// save in this handler works on the same in-memory safe.
        /// </summary>
        private PasswordSafe PasswordSafe
        {
            get { return m_PasswordSafe ?? (m_PasswordSafe = PasswordSafe.Load()); }
        }
        private PasswordSafe m_PasswordSafe;


        /// <summary>
        /// Queries the device while the cached value is still the null object and keeps the first
        /// real value returned. Its OrderID and SerialNumber key every device-specific lookup and
        /// update in this class.
        /// </summary>
        private Business.Devices.IMData ImData
        {
            get
            {
                if (m_ImData.IsNullObject)
                {
                    m_ImData = m_DeviceAction.GetDeviceIM0Data();
                }
                return m_ImData;
            }
        }

        private Business.Devices.IMData m_ImData = Business.Devices.IMData.NullData;

        /// <summary>
        /// True only for a PAC2200DeviceAction created with extend set. It selects the extended
        /// dialog path in EnableDisableConfirmation and adds Modbus protection to the check in
        /// PrepareExecute.
        /// </summary>
        private readonly bool m_ExtendedProtecion;

        private readonly bool m_IsATC6x00;

        private readonly bool m_IsPAC1600;

        /// <summary>
        /// These four values are filled only in EnableDisableConfirmation when protection is being
        /// enabled. CommunicationPassword is set for ATC6x00, GeneralPassword for a single-level
        /// PAC1600, and the user and advanced levels for ATC6x00 or a two-level PAC1600. Otherwise
        /// they stay 0.
        /// </summary>
        public ushort CommunicationPassword { get; private set; }

        public ushort GeneralPassword { get; private set; }

        public ushort UserLevelPassword { get; private set; }

        public ushort AdvancedLevelPassword { get; private set; }

        private IIExtendedPasswordProtection m_ExtendedAction;

        /// <summary>
        /// The device type is classified once here; with extend false, a PAC2200DeviceAction
        /// follows the same path as other devices. The explicit cast throws InvalidCastException if
        /// the action does not implement IIExtendedPasswordProtection.
        /// </summary>
        internal PasswordProtectionHandler(DeviceAction deviceAction, bool extend = true)
        {
            m_DeviceAction = deviceAction;
            m_ExtendedProtecion = m_DeviceAction is PAC2200DeviceAction && extend;
            if (m_ExtendedProtecion)
            {
                m_ExtendedAction = (IIExtendedPasswordProtection)m_DeviceAction;
            }
            m_IsATC6x00 = m_DeviceAction is ATC6x00DeviceAction;
            m_IsPAC1600 = m_DeviceAction is PAC1600DeviceAction;
        }

        /// <summary>
        /// Manage all steps to change Password protection setting
        /// - read out current settings from device
        /// - prepare Password Dialog
        /// - enable/disable device protection
        /// - set password
        /// </summary>
        /// <returns>action is executable or execution should be cancled</returns>
        internal bool EnableDisableConfirmation()
        {
            // When the requirement check fails, the method returns false at once, with no dialog
            // and without marking the status as cancelled.
            if (!m_DeviceAction.CheckPasswordRequirement())
            {
                return false;
            }
            if (m_ExtendedProtecion)
            {
                // The result is ignored; the call only loads a known-valid password into
                // Device.Password, where one exists, before the change dialog opens.
                SetValidPassword();
                PasswordDialog PasswordDialog = new PasswordDialog(m_DeviceAction, PasswordDialog.State.Change);
                PasswordDialog.ExtendProtection(m_ExtendedAction);
                // Any result other than Yes, including closing the dialog, marks the action
                // cancelled.
                if (PasswordDialog.ShowDialog() != DialogResult.Yes)
                {
                    m_DeviceAction.Status.IsCancelled = true;
                    return false;
                }
                // Display and Modbus protection flags are set only here, from the dialog's
                // choices.
                DisplayProtected = PasswordDialog.DisplayProtected;
                ModbusProtected = PasswordDialog.ModbusProtected;
                SetPassword(PasswordDialog.Password, PasswordDialog.SavePassword, PasswordDialog.ReusePassword);
            }
            else if (!m_DeviceAction.PasswordProtected)
            {
                // The device is not yet protected, so the dialog asks for a new password. For
                // ATC6x00 and PAC1600 it is first given the device's current level passwords.
                PasswordDialog PasswordDialog = new PasswordDialog(m_DeviceAction, PasswordDialog.State.Enable);
                if (m_IsATC6x00)
                {
                    var ATC6x00DeviceAction = m_DeviceAction as ATC6x00DeviceAction;
                    PasswordDialog.ATC6x00Protection(ATC6x00DeviceAction.GetRemotePassword(), ATC6x00DeviceAction.GetUserPassword(), ATC6x00DeviceAction.GetAdvancedPassword());
                }
                if (m_IsPAC1600)
                {
                    var PAC1600DeviceAction = m_DeviceAction as PAC1600DeviceAction;
                    PasswordDialog.PAC1600Protection(PAC1600DeviceAction.IsTwoLevelDisplayPassword(), PAC1600DeviceAction.getFirstPassword(), PAC1600DeviceAction.getSecondPassword());
                }
                if (PasswordDialog.ShowDialog() != DialogResult.Yes)
                {
                    m_DeviceAction.Status.IsCancelled = true;
                    return false;
                }

                if (m_IsATC6x00)
                {
                    // The dialog's OK is enabled only while each of these is a number from 0 to
                    // 65535, so Convert.ToUInt16 takes them.
                    CommunicationPassword = System.Convert.ToUInt16(PasswordDialog.Password);
                    UserLevelPassword = System.Convert.ToUInt16(PasswordDialog.UserLevelPassword);
                    AdvancedLevelPassword = System.Convert.ToUInt16(PasswordDialog.AdvancedLevelPassword);
                }

                // For a two-level display password, the advanced-level password becomes
                // Device.Password and the stored password; otherwise the single dialog password
                // does. For example, user 1111 and advanced 2222 store 2222.
                if (m_IsPAC1600)
                {
                    if ((m_DeviceAction as PAC1600DeviceAction).IsTwoLevelDisplayPassword())
                    {
                        UserLevelPassword = System.Convert.ToUInt16(PasswordDialog.UserLevelPassword);
                        AdvancedLevelPassword = System.Convert.ToUInt16(PasswordDialog.AdvancedLevelPassword);
                        SetPassword(PasswordDialog.AdvancedLevelPassword, PasswordDialog.SavePassword, PasswordDialog.ReusePassword);
                    }
                    else
                    {
                        GeneralPassword = System.Convert.ToUInt16(PasswordDialog.Password);
                        SetPassword(PasswordDialog.Password, PasswordDialog.SavePassword, PasswordDialog.ReusePassword);
                    }
                }
                else
                {
                    // This branch is also reached for ATC6x00, where Password is the same text
                    // already parsed into CommunicationPassword.
                    SetPassword(PasswordDialog.Password, PasswordDialog.SavePassword, PasswordDialog.ReusePassword);
                }
            }
            else
            {
                // The device is already protected. If no valid password is found automatically,
                // the user must type the current one, and the follow-up yes/no question is then
                // skipped.
                bool askCountText = true;
                if (!SetValidPassword())
                {
                    var passwordDialog = new PasswordDialog(m_DeviceAction, PasswordDialog.State.Disable);
                    if (passwordDialog.ShowDialog() != DialogResult.Yes)
                    {
                        m_DeviceAction.Status.IsCancelled = true;
                        return false;
                    }

                    // The typed password is not validated here. UpdatePassword only refreshes safe
                    // entries that already exist, and it always rewrites the file.
                    m_DeviceAction.Device.Password = passwordDialog.Password;
                    askCountText = false;
                    this.PasswordSafe.UpdatePassword(ImData.OrderID, ImData.SerialNumber, m_DeviceAction.Device.Password);
                }

                // Reached when a valid password was found without typing; the user must still
                // confirm disabling protection.
                if (askCountText)
                {
                        // The system is protected with password. Do you want to continue? (Yes)/Abort (No)
                if (FeedbackHandler.Show(string.Format(PMC.Properties.Resource.Disable_PasswordProtectionQuestion, m_DeviceAction.Device.Text), "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK) != DialogResult.Yes)
                    {
                        m_DeviceAction.Status.IsCancelled = true;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// If PasswordProtected is true after the enable/disable action, Device.Password is
        /// emptied, so later actions must obtain it again from the safe or a dialog.
        /// </summary>
        internal void EnableDisablePostExecute()
        {
            if (m_DeviceAction.PasswordProtected)
            {
                m_DeviceAction.Device.Password = "";
            }
        }

        /// <summary>
        /// Prefers the password on the device object. The safe returns an empty string when it has
        /// no entry for this order ID and serial number.
        /// </summary>
        internal string GetPassword() 
        {
            if (m_DeviceAction.Device.Password.IsNotNullOrEmpty())
            {
                return m_DeviceAction.Device.Password;
            }
            return PasswordSafe.PasswordSafeDeviceSpecific.Get(ImData.OrderID, ImData.SerialNumber);
        }

        internal string GetPassword(string orderID, string serialNumber)
        {
            return PasswordSafe.PasswordSafeDeviceSpecific.Get(orderID, serialNumber);
        }

        /// <summary>
        /// Also refreshes a matching general entry and writes the whole safe to file.
        /// </summary>
        internal void UpdatePassword(string orderID, string serialNumber, string password)
        {
            this.PasswordSafe.UpdatePassword(orderID, serialNumber, password);
        }

        /// <summary>
        /// Depending on given password or given ModbusProtection save, for this action the right password must be choosen:
        /// - if given action is protected it manages all steps to set a valid password or stop execution
        /// - it provide under specific conditions the modbus default password
        /// </summary>
        /// <returns>action is executable or execution should be cancled</returns>
        internal bool PrepareExecute()
        {
            // When a communication master is registered for this device's type name, all password
            // handling is skipped and the action may proceed.
            var communicationMaster = DependencyLookup.Get("CommunicationMaster", m_DeviceAction.Device.GetType().Name) as ICommunicationMaster;
            if (communicationMaster != null)
            {
                return true;
            }

            if (!m_DeviceAction.CheckPasswordRequirement())
            {
                return false;
            }
            // A password is needed when the device is protected or, on the extended path, when
            // Modbus protection is active.
            if (m_DeviceAction.PasswordProtected || (m_ExtendedProtecion && m_ExtendedAction.ModbusProtected))
            {
                // Over Step7 and S7Dos, a protected device ends the action with
                // ProfibusCommunicationDoesNotSupportPasswordProtectedDeviceError instead of a
                // prompt.
                if (m_DeviceAction.ComInterfaceEnum == ComInterfaceEnum.Step7 ||
                    m_DeviceAction.ComInterfaceEnum == ComInterfaceEnum.S7Dos)
                {
                    m_DeviceAction.Status.SetError<Devices.DeviceActionError.ProfibusCommunicationDoesNotSupportPasswordProtectedDeviceError>();
                    return false;
                }

                if (!SetValidPassword())
                {
                    DialogResult resultOfDialog = DialogResult.None;
                    string newPassword = "";
                    bool savePassword = false;
                    bool reusePassword = false;

                    // The dialog is created and shown inside DoInMainThread. Its results are
                    // copied into the captured locals, which the code below reads after
                    // DoInMainThread returns.
                    m_DeviceAction.DoInMainThread(() => 
                    {
                        var passwordDialog = new PasswordDialog(m_DeviceAction, PasswordDialog.State.Default, m_DeviceAction is BCMDeviceAction);
                        resultOfDialog = passwordDialog.ShowDialog();
                        newPassword = passwordDialog.Password;
                        savePassword = passwordDialog.SavePassword;
                        reusePassword = passwordDialog.ReusePassword;
                    });

                    if (resultOfDialog != DialogResult.Yes)
                    {
                        // In quiet operation a declined dialog only marks this device as finished
                        // for the mass operation; otherwise the status is marked cancelled.
                        if (m_DeviceAction.IsQuiet)
                        {
                            m_DeviceAction.Status.IsFinishedForMassOp = true;
                        }
                        else
                        {
                            m_DeviceAction.Status.IsCancelled = true;
                        }

                        return false;
                    }

                    // The typed password is used without prior validation and is stored only as
                    // far as the save and reuse choices ask.
                    SetPassword(newPassword, savePassword, reusePassword);
                }
            }

            return true;
        }

        /// <summary>
        /// Always puts the password on the device. savePassword adds or refreshes this device's
        /// entry. reusePassword adds the password to the general list and, without savePassword,
        /// still refreshes an existing device entry. The file is written only when either flag is
        /// set. Example: with save false and reuse true, the device entry changes only if it
        /// exists, and the password moves to the end of the general list.
        /// </summary>
        internal void SetPassword(string password, bool savePassword, bool reusePassword)
        {
            m_DeviceAction.Device.Password = password;

            if (savePassword)
            {
                PasswordSafe.PasswordSafeDeviceSpecific.AddOrUpdate(ImData.OrderID, ImData.SerialNumber, m_DeviceAction.Device.Password);
            }

            if (reusePassword)
            {
                if (!savePassword)
                {
                    PasswordSafe.PasswordSafeDeviceSpecific.Update(ImData.OrderID, ImData.SerialNumber, m_DeviceAction.Device.Password);
                }
                PasswordSafe.PasswordSafeGeneral.AddOrUpdate(password);
            }

            if (savePassword || reusePassword)
            {
                this.PasswordSafe.Save();
            }
        }

        /// <summary>
        /// Tries the password on the device, then the device's safe entry, then each general
        /// password. The first that PasswordValidation reports as Valid stays in Device.Password,
        /// and its safe entries are refreshed and saved. Returns false when none passes.
        /// </summary>
        private bool SetValidPassword()
        {
            bool isValid = false;
            if (m_DeviceAction.Device.Password.IsNullOrEmpty() || m_DeviceAction.PasswordValidation(m_DeviceAction.Device.Password) != DeviceAction.PasswordValidationResult.Valid)
            {
                // Device.Password is overwritten even without a safe entry, in which case it
                // becomes an empty string.
                m_DeviceAction.Device.Password = PasswordSafe.PasswordSafeDeviceSpecific.Get(ImData.OrderID, ImData.SerialNumber);
                if (!m_DeviceAction.Device.Password.IsNullOrEmpty() && m_DeviceAction.PasswordValidation(m_DeviceAction.Device.Password) == DeviceAction.PasswordValidationResult.Valid)
                {
                    PasswordSafe.UpdatePassword(ImData.OrderID, ImData.SerialNumber, m_DeviceAction.Device.Password);
                    isValid = true;
                }
            }
            else
            {
                PasswordSafe.UpdatePassword(ImData.OrderID, ImData.SerialNumber, m_DeviceAction.Device.Password);
                isValid = true;
            }
            if (!isValid && SetMatchingGeneralPassword())
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Validates general passwords in GetAll order, passing how many remain, counting the
        /// current one, and the total. With 3 entries the calls get (3,3), (2,3) and (1,3). Invalid
        /// moves on, Valid adopts the password, and any other result ends the search with false.
        /// </summary>
        private bool SetMatchingGeneralPassword()
        {
            int currentPasswordIndex = 0;
            int count = PasswordSafe.PasswordSafeGeneral.GetAll().Count();

            foreach (var item in PasswordSafe.PasswordSafeGeneral.GetAll())
            {
                switch (m_DeviceAction.PasswordValidation(item.Password, count - currentPasswordIndex, count))
                {
                    case DeviceAction.PasswordValidationResult.Invalid:
                        break;
                    case DeviceAction.PasswordValidationResult.Valid:
                        m_DeviceAction.Device.Password = item.Password;
                        PasswordSafe.UpdatePassword(ImData.OrderID, ImData.SerialNumber, m_DeviceAction.Device.Password);
                        return true;
                    default:
                        return false;
                }
                currentPasswordIndex++;
            }
            return false;
        }

        /// <summary>
        /// Order follows the general list's OrderBySuccessfulUseDesc setting.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<PasswordSafeValue> GetAllGeneralPasswords()
        {
            return PasswordSafe.PasswordSafeGeneral.GetAll();
        }
    }
}
