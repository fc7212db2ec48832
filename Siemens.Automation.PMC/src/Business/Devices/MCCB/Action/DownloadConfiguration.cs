/*
 * Writes a configuration to an MCCB device through a single-write strategy, after checking whether
 * the device holds a commissioning date. Confirmation reads that date. If it is unset,
 * Confirmation asks the user to set it to today and writes it. It cancels the action if the user
 * refuses or if the system clock year is before 2020. Execute then runs the write strategy. If
 * Confirmation was never called, Execute refuses to run while the date is unset or unreadable. The
 * date is only read when the device firmware, its FirmwareCom version and its gateway parent's
 * firmware are all 4.4 or later.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Parameter;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Diagnostics.CodeAnalysis;

    internal static class DateTimeExtension
    {
        /// <summary>
        /// Any year before 2020 counts as invalid: 31 Dec 2019 is invalid, 1 Jan 2020 is not.
        /// </summary>
        public static bool IsInvalid(this DateTime d)
        {
            if (d.Year < 2020)
                return true;
            return false;
        }
    }

    /// <summary>
    /// PMCRT_IMPLEMENTED CMD_DOWNLOADCONFIGURATION
    /// </summary>
    public class DownloadConfiguration : MCCBDeviceAction
    {
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;
        /// <summary>
        /// Set by Confirmation so that Execute skips its own date check once the confirmation path
        /// has handled the date.
        /// </summary>
        private bool isConfirmationcalled = false;

        /// <summary>
        /// Returns the current local time; Confirmation checks the year of this value before the
        /// installation date is written, and subclasses can override it.
        /// </summary>
        protected virtual DateTime InstallationDate
        {
            get
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Result of IsInstallationDateAvailable: date unset on the device, date set, date not
        /// supported (firmware below 4.4 or no COMMISSIONING_DATE property), or the read failed.
        /// </summary>
        public enum InstallationDateStatus
        {
            NoInstallationDate,
            InstallationDateAvailable,
            DataPointNotAvailable,
            Error
        }

        public DownloadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            // The strategy receives this action, the class logger and the single-write request
            // type, and does the actual transfer when Execute calls it.
            this.m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            isConfirmationcalled = true;

            // Only the unset and error cases act here; for InstallationDateAvailable and
            // DataPointNotAvailable, control goes straight to the standard confirmation.
            switch (this.IsInstallationDateAvailable())
            {
                case InstallationDateStatus.NoInstallationDate:
                    if (!this.ConfirmSettingOfInstallationDate())
                    {
                        this.Status.IsCancelled = true;
                        return false;
                    }
                    // Checked only after the user agreed, so the question dialog comes first; a
                    // clock year before 2020 then cancels instead of writing that date.
                    if (this.InstallationDate.IsInvalid())
                    {
                        this.InformInvalidYear();
                        this.Status.IsCancelled = true;
                        return false;
                    }
                    this.SetInstallationDate();
                    break;
                case InstallationDateStatus.Error:
                    // The error is recorded in the status, and the user is still asked to confirm
                    // below.
                    this.Status.SetError<CommandFailedError>();
                    break;
            }

            return this.AskForConfirmation();
        }

        protected virtual bool AskForConfirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            var status = this.IsInstallationDateAvailable();

            // When Confirmation ran, this check is skipped; otherwise an unset or unreadable date
            // cancels the action with CommandFailedError before anything is written.
            if (isConfirmationcalled == false)
            {
                if (status == InstallationDateStatus.NoInstallationDate || status == InstallationDateStatus.Error)
                {
                    Status.IsCancelled = true;
                    Status.SetError<CommandFailedError>();
                    return;
                }
            }

            m_DownloadConfigurationStrategy.Execute();
        }

        protected virtual InstallationDateStatus IsInstallationDateAvailable()
        {
            ushort[] result = new ushort[1];

            // Compared as version 4.4. For example, a firmware string "4.3.2" is below it, so the
            // date is reported as not available. A string the Version constructor cannot parse
            // throws.
            var kbFwVersionMCCB = new Version(4, 4);
            var uploadMCCBFwVersion = new Version(this.Device.Handle.Communication.Firmware);
            var uploadMCCBComFwVersion = new Version(this.Device.Handle.Communication.FirmwareCom);
            var uploadGateWayBFwVersion = new Version(this.Device.Handle.GetGatewayParent().Communication.Firmware);

            // All three versions must be at least 4.4; if any one is lower, the commissioning date
            // is treated as unsupported.
            if (!(uploadMCCBFwVersion >= kbFwVersionMCCB && uploadMCCBComFwVersion >= kbFwVersionMCCB && uploadGateWayBFwVersion >= kbFwVersionMCCB))
                return InstallationDateStatus.DataPointNotAvailable;

            // The null-conditional makes both a missing parameter and a missing shadow end up as
            // null, reported as DataPointNotAvailable.
            var prop = this.Device.ParameterSetProperties.Get("COMMISSIONING_DATE")?.GetShadow<IDeviceProperty>();
            if (prop == null)
                return InstallationDateStatus.DataPointNotAvailable;

            if (!this.ReceiveFromDevice(prop, out result))
            {
                return InstallationDateStatus.Error;
            }

            // The raw register read from the device is stored as the transport value, so the
            // property converts it to a value that is parsed as a date below.
            prop.TransportValue = result;
            // A stored date of 1 Jan 1970 is taken to mean that no installation date has been set
            // yet.
            if (DateTime.Parse(prop.Value.Value.ToString()).Equals(new DateTime(1970, 1, 1)))
            {
                return InstallationDateStatus.NoInstallationDate;
            }

            return InstallationDateStatus.InstallationDateAvailable;
        }

        protected virtual void SetInstallationDate()
        {
            var command = DeviceCommandFactory.SetInstallationDate(this);

            this.SendToDevice(command.Item1, command.Item2);
        }

        protected virtual bool ConfirmSettingOfInstallationDate()
        {
            // Starts as Cancel, so anything other than an explicit OK counts as refusal.
            var dlgResult = System.Windows.Forms.DialogResult.Cancel;

            // The dialog is shown on the main thread; the lambda stores its result in the captured
            // local, which is compared after the call.
            this.DoInMainThread(() =>
            {
                // The message shows today's date, formatted for the current culture, and the
                // action text.
                dlgResult = FeedbackHandler.Show(string.Format(Resource.ConfirmMsgSetInstallationDate_CAT_MESSAGE, DateTime.Now.ToShortDateString().ToString(System.Globalization.CultureInfo.CurrentCulture), this.Text), "", PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            });

            return dlgResult == System.Windows.Forms.DialogResult.OK;
        }

        protected virtual void InformInvalidYear()
        {

            var dlgResult = System.Windows.Forms.DialogResult.Cancel;

            // Shows the current date and action text in a warning with a single OK button;
            // Confirmation cancels the action afterwards.
            this.DoInMainThread(() =>
            {
                dlgResult = FeedbackHandler.Show(string.Format(Resource.ErrorMsgSystemDateIsInvalid, DateTime.Now.ToShortDateString().ToString(System.Globalization.CultureInfo.CurrentCulture), this.Text), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            });
        }

        #region Logger
        /// <summary>
        /// Class-level logger, also passed to the download strategy in the constructor.
        /// </summary>
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logger

    }
}
