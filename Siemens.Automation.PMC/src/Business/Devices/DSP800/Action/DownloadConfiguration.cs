/*
 * Downloads the DSP800 configuration, but first checks that every monitored IP address set in its
 * parameters still belongs to a reachable device of the expected type. Confirmation runs the
 * checks under a progress bar. These checks record every failing address property and set a flag.
 * If any failed, the user gets a Yes/No warning listing them; otherwise the standard confirmation
 * is shown. Execute then checks write protection and hands the actual download to a strategy
 * object.
 */
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    public class DownloadConfiguration : DSP800DeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy = null;
        /// <summary>
        /// Progress increment per checked address, chosen by GetStep before the checks run.
        /// </summary>
        private int m_Step;
        private int m_Progress = 0;

        /// <summary>
        /// Set by CheckMonitoredIPsPingableOrNotSet and read by Confirmation once the progress-bar
        /// run has returned.
        /// </summary>
        private bool m_DoShowMonitoredIpCantBeFound = false;
        /// <summary>
        /// Address properties that failed a check; a property added twice appears only once in the
        /// details text.
        /// </summary>
        private readonly HashSet<IDeviceProperty> m_UnreachableMonitoredIPProperties = new HashSet<IDeviceProperty>();

        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            // The step must be fixed before the checks, because Step adds it once per checked
            // address.
            m_Step = GetStep();
            RunWithProgressBar(
                Resource.ActDSP800DownloadConfigurationLookupUpMonitoredDevices,
                100,
                CheckMonitoredIPsPingableOrNotSet,
                false);

            if (m_DoShowMonitoredIpCantBeFound)
            {
                return ShowConfirmationMessageBoxOfMonitoredIPNotReachable();
            }

            // All set addresses answered as expected, so the usual confirmation decides.
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The strategy runs only if the write-protection check passes.
            if (!CheckWriteProtection())
            {
                return;
            }

            m_DownloadConfigurationStrategy.Execute();
        }

        private void SetProgress(double value)
        {
            ProgressBarDialog.SetCurrentProgress(value);
        }

        private void Step()
        {
            m_Progress += m_Step;
            SetProgress(m_Progress);
        }

        /// <summary>
        /// The warning is shown on the main thread. dlgResult stays Cancel unless the box returns a
        /// value, and only Yes continues; anything else marks the action cancelled.
        /// </summary>
        private bool ShowConfirmationMessageBoxOfMonitoredIPNotReachable()
        {
            string message = string.Format("{0} {1}", Resource.WarningMsg_DSPMonitoredDeviceCannotBeReached, string.Format(Resource.StandardConfirmation_CAT_MESSAGE, Text));

            string details = GetNotReachableMonitoredIPConfirmationDetails();

            DialogResult dlgResult = DialogResult.Cancel;

            DoInMainThread(() =>
            {
                dlgResult = FeedbackHandler.Show(message, details, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
            });
            if (dlgResult != DialogResult.Yes)
            {
                Status.IsCancelled = true;
            }

            return dlgResult == DialogResult.Yes;
        }

        /// <summary>
        /// Builds the header text plus one indented line per failing property, in the form "  name:
        /// value".
        /// </summary>
        private string GetNotReachableMonitoredIPConfirmationDetails()
        {
            StringBuilder notReachableIps = new StringBuilder(Resource.WarningDtls_DSPMonitoredDeviceCannotBeReached);

            foreach (IDeviceProperty notReachableIP in m_UnreachableMonitoredIPProperties)
            {
                notReachableIps.AppendLine();
                notReachableIps.AppendFormat("  {0}: {1}", notReachableIP.Text, notReachableIP.Value.ToDisplayString());
            }

            return notReachableIps.ToString();
        }

        /// <summary>
        /// The three 3WL10 addresses are checked only when their parameter item is not filtered out
        /// by the supported firmware.
        /// </summary>
        private bool HasToCheck3WL10IPs()
        {
            return !Device.ParameterSetProperties.Get<IParameterSetItem>("3WL10_IPs").FilteredBySupportedFirmware();
        }

        /// <summary>
        /// With the 3WL10 check, Step runs four times (one COM address plus three 3WL10 addresses):
        /// 4 × 25 = 100. Without it, Step runs once: 1 × 50 = 50.
        /// </summary>
        private int GetStep()
        {
            if (!HasToCheck3WL10IPs())
            {
                return 50;
            }
            return 25;
        }

        /// <summary>
        /// The COM address is always checked. The 3WL10 addresses are checked only when applicable,
        /// and the warning flag is set if either check fails.
        /// </summary>
        private void CheckMonitoredIPsPingableOrNotSet()
        {
            bool ok = IsIpOfComPingableOrNotSet();

            if (HasToCheck3WL10IPs() && !AreIPsOfSentron3WL10sPingableOrNotSet())
            {
                ok = false;
            }

            m_DoShowMonitoredIpCantBeFound = !ok;
        }

        /// <summary>
        /// Checks the properties named "3WL10_1_IPAddress" to "3WL10_3_IPAddress". Each address
        /// passes if a 3WL10 or a 3VA27 answers there. If the first type fails, the address is
        /// pinged again for the second type.
        /// </summary>
        private bool AreIPsOfSentron3WL10sPingableOrNotSet()
        {
            bool allIPsPingableOrNotSet = true;

            for (int i = 1; i < 4; i++)
            {
                IDeviceProperty ipAddressProperty = Device.ParameterSetProperties.Get<IDeviceProperty>(String.Format("3WL10_{0}_IPAddress", i));
                if (!(IsDeviceOfTypePingableOrHostAddressIsNotSet(TypeId.Sentron3WL10, ipAddressProperty)
                    || IsDeviceOfTypePingableOrHostAddressIsNotSet(TypeId.Sentron3VA27, ipAddressProperty)))
                {
                    m_UnreachableMonitoredIPProperties.Add(ipAddressProperty);
                    allIPsPingableOrNotSet = false;
                }

                // Progress advances once per address, whether it passed or not.
                Step();
            }
            return allIPsPingableOrNotSet;
        }

        private bool IsIpOfComPingableOrNotSet()
        {
            bool isComOrNotSet = true;
            IDeviceProperty comIpProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("BDSIPAddress");
            // The COM address passes if either a COM800 or a COM100 answers at it.
            Step();
            if (!IsDeviceOfTypePingableOrHostAddressIsNotSet(TypeId.COM800, comIpProperty)
                && !IsDeviceOfTypePingableOrHostAddressIsNotSet(TypeId.COM100, comIpProperty))
            {
                m_UnreachableMonitoredIPProperties.Add(comIpProperty);
                isComOrNotSet = false;
            }
            return isComOrNotSet;
        }

        /// <summary>
        /// Returns true when the stored address is not set. A set address fails in three cases: it
        /// gives no successful ICMP reply, it equals this device's own TCP address, or no device of
        /// the given type answers the device-level Ping there.
        /// </summary>
        private bool IsDeviceOfTypePingableOrHostAddressIsNotSet(TypeId typeId, IDeviceProperty hostAddressProperty)
        {
            bool ok = true;
            // The property value is parsed from its storage string form.
            HostAddress hostAddress = HostAddress.FromStorageString(hostAddressProperty.Value.Value.ToString());
            if (hostAddress.IsSet)
            {
                PingReply reply;
                using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                {
                    reply = p.Send(hostAddress.GetIpAddress() /*IP Adresse*/);
                }

                if (reply == null || reply.Status != IPStatus.Success)
                {
                    return false;
                }

                if (Device.Handle.Communication.Tcp.HostAddress.Equals(hostAddress) || !IsDeviceOfTypeIdPingableAtSpecifiedHostAddress(typeId, hostAddress))
                {
                    ok = false;
                }
            }

            return ok;
        }

        /// <summary>
        /// Uses a temporary anonymous device of the requested type, pointed at the address with
        /// interface 0. The "Ping" command is tried up to twice, for example one failure followed
        /// by a success still returns true. The anonymous item is disposed when done.
        /// </summary>
        private bool IsDeviceOfTypeIdPingableAtSpecifiedHostAddress(TypeId typeId, HostAddress hostAddress)
        {
            if(!hostAddress.IsSet)
            {
                return false;
            }

            bool ok = false;

            ThreadSafeAnonymousDevices tsAnonDevices = new ThreadSafeAnonymousDevices();
            using (AnonymousProjectItem anonymousDevice = tsAnonDevices.Get(typeId))
            {
                anonymousDevice.Handle.Communication.Tcp.HostAddress = hostAddress;
                Device anonymousTypedDevice = anonymousDevice.Handle.GetRawBody<Device>();
                anonymousDevice.Handle.Communication.DeviceInterface = 0;
                int retries = 0;
                while (!ok && retries < 2)
                {
                    PerformDeviceCommand(anonymousTypedDevice, "Ping");
                    ok = anonymousTypedDevice.CmdDeviceActionSucceed;
                    if (!ok)
                    {
                        retries++;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Runs the command silently: no progress bar, validation, communication-error display,
        /// password check or confirmation. The result is left in the device's
        /// CmdDeviceActionSucceed.
        /// </summary>
        private void PerformDeviceCommand(Device device, Command command)
        {
           device.CmdDeviceAction(command, x =>
                {
                    x.DisableProgressBar = true;
                    x.ValidateDevice = false;
                    x.DisableCommunicationError = true;
                    x.IsQuiet = true;
                    x.CheckPassword = false;
                    x.DisableConfirmation = true;
                });
        }

        /// <summary>
        /// If the parameter set has no command of that name, nothing runs, and the caller reads
        /// CmdDeviceActionSucceed as it was.
        /// </summary>
        private void PerformDeviceCommand(Device device, String command)
        {
            Item commandItem;
            if (device.GetParameterSet().DictionaryCommands.TryGetValue(command, out commandItem))
            {
                PerformDeviceCommand(device, (Command)commandItem);
            }

        }
    }
}
