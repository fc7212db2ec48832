using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Asks for the password of a device: to log in (Default), to switch protection on (Enable), to change it (Change, with the display/Modbus protection choice) or to switch
    /// it off (Disable). OK closes with DialogResult.Yes. ATC6x00 and PAC1600 devices get extra
    /// fields for their user and advanced level passwords. The password typed to log in is checked by the device
    /// before the dialog closes: a wrong one is told and asked again.
    /// </summary>
    public class PasswordDialog : SimpleDialog
    {
        public enum State
        {
            Default,
            Enable,
            Change,
            Disable
        }

        private readonly TextBox m_Password;
        private readonly CheckBox m_SavePassword;
        private readonly CheckBox m_ReusePassword;
        private TextBox m_UserLevelPassword;
        private TextBox m_AdvancedLevelPassword;
        private CheckBox m_DisplayProtected;
        private CheckBox m_ModbusProtected;
        private readonly DeviceAction m_DeviceAction;
        private readonly List<TextBox> m_Numbers = new List<TextBox>();

        public PasswordDialog(DeviceAction deviceAction, State state, bool hideSaveOptions = false)
            : base(DialogResult.Yes, DialogResult.No)
        {
            Text = deviceAction != null && deviceAction.Device != null ? deviceAction.Device.Text : string.Empty;
            m_Password = AddTextBox("Password", true);
            m_SavePassword = new CheckBox { Text = "Save password", AutoSize = true, Visible = !hideSaveOptions };
            m_ReusePassword = new CheckBox { Text = "Use password for all devices of the project", AutoSize = true, Visible = !hideSaveOptions };
            AddRow(m_SavePassword);
            AddRow(m_ReusePassword);
            m_DeviceAction = deviceAction;
            if (state == State.Default)
            {
                OkButton.DialogResult = DialogResult.None;
                OkButton.Click += (sender, e) => ValidatePassword();
            }
            else
            {
                m_Numbers.Add(m_Password);
            }
        }

        /// <summary>
        /// Enable, Change, Disable: OK is enabled while every password the callers turn into a number is one from 0 to 65535.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_Numbers.ForEach(x => x.TextChanged += (sender, args) => OkButton.Enabled = m_Numbers.All(IsNumber));
            OkButton.Enabled = m_Numbers.All(IsNumber);
        }

        private static bool IsNumber(TextBox textBox)
        {
            ushort password;
            return ushort.TryParse(textBox.Text, out password);
        }

        /// <summary>
        /// A password the device rejects keeps the dialog open; a check that was cancelled or failed closes it as refused.
        /// </summary>
        private void ValidatePassword()
        {
            switch (m_DeviceAction.PasswordValidation(Password))
            {
                case DeviceAction.PasswordValidationResult.Valid:
                    DialogResult = DialogResult.Yes;
                    break;
                case DeviceAction.PasswordValidationResult.Invalid:
                    FeedbackHandler.Show(Resource.WrongPasswordEntered, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                    break;
                default:
                    DialogResult = DialogResult.No;
                    break;
            }
        }

        public string Password
        {
            get { return m_Password.Text; }
        }

        public string UserLevelPassword
        {
            get { return m_UserLevelPassword != null ? m_UserLevelPassword.Text : string.Empty; }
        }

        public string AdvancedLevelPassword
        {
            get { return m_AdvancedLevelPassword != null ? m_AdvancedLevelPassword.Text : string.Empty; }
        }

        public bool SavePassword
        {
            get { return m_SavePassword.Checked; }
        }

        public bool ReusePassword
        {
            get { return m_ReusePassword.Checked; }
        }

        public bool DisplayProtected
        {
            get { return m_DisplayProtected != null && m_DisplayProtected.Checked; }
        }

        public bool ModbusProtected
        {
            get { return m_ModbusProtected != null && m_ModbusProtected.Checked; }
        }

        /// <summary>
        /// Offers the choice what the password protects (display, Modbus), preset from the device.
        /// </summary>
        internal void ExtendProtection(IIExtendedPasswordProtection extendedProtection)
        {
            m_DisplayProtected = new CheckBox { Text = "Protect display", AutoSize = true, Checked = extendedProtection.DisplayProtected };
            m_ModbusProtected = new CheckBox { Text = "Protect Modbus access", AutoSize = true, Checked = extendedProtection.ModbusProtected };
            AddRow(m_DisplayProtected);
            AddRow(m_ModbusProtected);
            if (extendedProtection.Password != null)
            {
                m_Password.Text = extendedProtection.Password;
            }
        }

        /// <summary>
        /// ATC6x00: remote (communication), user level and advanced level password, numeric.
        /// </summary>
        public void ATC6x00Protection(ushort remotePassword, ushort userLevelPassword, ushort advancedLevelPassword)
        {
            m_Password.Text = remotePassword.ToString();
            m_UserLevelPassword = AddTextBox("User level password", true);
            m_UserLevelPassword.Text = userLevelPassword.ToString();
            m_AdvancedLevelPassword = AddTextBox("Advanced level password", true);
            m_AdvancedLevelPassword.Text = advancedLevelPassword.ToString();
            m_Numbers.AddRange(new[] { m_UserLevelPassword, m_AdvancedLevelPassword });
        }

        /// <summary>
        /// PAC1600: one display password, or a user and an advanced level one.
        /// </summary>
        public void PAC1600Protection(bool twoLevelDisplayPassword, ushort firstPassword, ushort secondPassword)
        {
            if (twoLevelDisplayPassword)
            {
                m_UserLevelPassword = AddTextBox("User level password", true);
                m_UserLevelPassword.Text = firstPassword.ToString();
                m_AdvancedLevelPassword = AddTextBox("Advanced level password", true);
                m_AdvancedLevelPassword.Text = secondPassword.ToString();
                m_Numbers.Remove(m_Password);
                m_Numbers.AddRange(new[] { m_UserLevelPassword, m_AdvancedLevelPassword });
            }
            else
            {
                m_Password.Text = firstPassword.ToString();
            }
        }
    }
}
