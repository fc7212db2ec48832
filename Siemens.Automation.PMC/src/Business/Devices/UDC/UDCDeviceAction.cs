/*
 * Implements the standard UDC device action, which checks that the connected device matches the
 * project and keeps a lazily built HTTP context for talking to it. DeviceValidation reads the
 * order number parameter and accepts only the listed patterns, then reads the firmware parameter,
 * records differences in a DeviceValidationQuestion and passes the firmware to CheckFirmware
 * before asking the user whether to apply online values. Each failure path sets an error or
 * cancellation on Status and returns false. The context is built from the handle's host address
 * and HTTP port and is shared by every reader created here until RefreshHttpCommunicationContext
 * replaces it.
 */
using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.UdcClient.Clients;
using Siemens.Automation.PMC.UdcClient.UriProviding;
using Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UDCDeviceAction : DeviceAction
    {
        /// <summary>
        /// Null until HttpCommunicationContext is first read.
        /// </summary>
        private IContext m_Context;
        /// <summary>
        /// Patterns compared with the order number read from the device; IsMatchingOrderNumber
        /// defines how a pattern matches.
        /// </summary>
        private List<string> m_OrderNumber = new List<string>{ "7KN1030-1CA00-0AA!", "7KN1310-0MC00-0AA8", "7KN1030-0MC00-0AA8" };
        /// <summary>
        /// A second set of the device's properties, handed to DeviceValidationQuestion next to the
        /// live properties.
        /// </summary>
        private readonly ParameterSetInstances m_ParameterSetPropertiesShadow;
        /// <summary>
        /// Parameter id strings sent to UdcValueReader; the returned dictionary is indexed with the
        /// same strings.
        /// </summary>
        private const string orderNumber = "8";
        private const string firmwareId = "17";

        public UDCDeviceAction(Device device, string text) : base(device, text)
        {
            // prepare parameter set shadow
            m_ParameterSetPropertiesShadow = new ParameterSetInstances(device, ParameterSetCategory.Properties, true);
            CommunicationSetupSteps += 21;
        }

        public virtual IContext HttpCommunicationContext
        {
            get
            {
                // Built on first use; later calls reuse it until RefreshHttpCommunicationContext
                // rebuilds it.
                if (m_Context == null)
                {
                    CreateContext();
                }
                return m_Context;
            }
        }

        protected virtual void RefreshHttpCommunicationContext()
        {
            // Replaces the context unconditionally; readers created earlier keep the reference
            // they were given.
            CreateContext();
        }

        //Get the curremt parameters from the device and check that they are equal to the parameters stored in the PMC project
        public override bool DeviceValidation()
        {
            // Guid.Empty means no device id is known, so nothing can be read; this is reported as
            // a failed command, not as a changed device.
            if (HttpCommunicationContext.UdcId == Guid.Empty)
            {
                Status.SetError<CommandFailedError>();
                return false;
            }
            try
            {
                var propReader = new UdcValueReader(HttpCommunicationContext);
                var result = propReader.Read(new[] { orderNumber });
                // The reader returns null for an unknown device id, an unsuccessful query or a
                // caught exception, and each is treated as a changed device.
                if (result == null)
                {
                    Status.SetError<DeviceChangedError>();
                    return false;
                }
                // If the device did not return this id, the indexer throws, and the catch below
                // reports a changed device.
                var val = result[orderNumber];
                // Only the order numbers listed in m_OrderNumber are accepted, where a trailing '!'
                // stands for any digit. Any other value counts as a changed device.
                if (!m_OrderNumber.Any(o => IsMatchingOrderNumber(o, val.Value)))
                {
                    Status.SetError<DeviceChangedError>();
                    return false;
                }

                // Created before the firmware read so the firmware difference and any later ones
                // collect in the same question.
                DeviceValidationQuestion question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, m_ParameterSetPropertiesShadow);
                
                result = propReader.Read(new[] { firmwareId });
                if (result == null)
                {
                    Status.SetError<DeviceChangedError>();
                    return false;
                }
                // Firmware is compared in its major.minor form from here on.
                var version = PmcVersion.Parse(result[firmwareId].Value);
                question.CheckDifference(version.VersionStringMajMin.ToString(), "Firmware");

                // CheckFirmware sets its own error or cancellation status, so nothing more is set
                // here.
                if (!CheckFirmware(version.VersionStringMajMin.ToString(), question))
                {
                    return false;
                }

                
                // Defaults to Yes so that, when no dialog is shown (checking off, no difference,
                // or action stopped), online differences are applied without asking.
                DialogResult dlgResult = DialogResult.Yes;
                if (CheckConfiguration && question.IsDifferent && !Status.IsStopped)
                {
                    // The dialog is raised through DoInMainThread, and its answer is written to
                    // the captured dlgResult.
                    DoInMainThread(() =>
                    {
                        dlgResult = FeedbackHandler.Show(question.GetText(),
                                                           question.GetDetailsText(),
                                                           PmcFeedbackBoxButton.YesNoDetails,
                                                           PmcFeedbackBoxIcon.Warning);
                    });
                }

                // Any answer other than Yes cancels the validation instead of reporting an error.
                if (dlgResult == DialogResult.Yes)
                {
                    question.ApplyOnlineDifferences();
                }
                else
                {
                    // User canceled dialog.
                    Status.IsCancelled = true;
                    return false;
                }

            }
            catch (Exception)
            {
                // Any exception, including a firmware string that fails to parse or a firmware
                // list entry that is not a version, is reported as a changed device.
                Status.SetError<DeviceChangedError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decides whether device firmware missing from the FirmwareList drop-down is acceptable. A
        /// listed version, a missing drop-down or an active SkipFWCheck toggle passes. An unlisted
        /// version fails with UnknownFirmwareError when the device has no firmware checker, and
        /// with UnsupportedFirmwareError when it is newer in major than every known version. If it
        /// is newer only in minor, the user is asked unless that is suppressed, and on acceptance
        /// the project firmware is set and true is returned without recording a difference. Other
        /// unlisted versions, unparsable ones included, fall through to recording the difference.
        /// </summary>
        protected virtual bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            if (FeatureToggle.SkipFWCheck.IsActive)
            {
                return true;
            }

            if (Device.ParameterSet.DictionaryDropDown.TryGetValue("FirmwareList", out Item item))
            {
                var firmwareDropDownCollection = (DropDownCollection)item;
                if (firmwareDropDownCollection.FindItemByValueMember(currentFwVersion) == null)
                {
                    PacFirmwareChecker checker = (Device as IPacFirmwareCheckerProvider)?.FirmwareChecker;
                    if (checker != null)
                    {
                        if (Version.TryParse(currentFwVersion, out Version devFirmwwareVersion))
                        {
                            var arrKnownFirmwareVersions = GetKnownFirmwareVersions(firmwareDropDownCollection);

                            if (checker.IsNewerInMajor(devFirmwwareVersion, arrKnownFirmwareVersions))
                            {
                                Status.SetError<UnsupportedFirmwareError>();
                                return false;
                            }
                            if (checker.IsNewerInMinor(devFirmwwareVersion, arrKnownFirmwareVersions))
                            {
                                bool ignore = KernelSettings.Default.DialogsToIgnore.Contains(DialogId.PacFirmwareMinorCheck);
                                // A device in Synchron edit status skips the dialog, but that
                                // choice is not stored.
                                bool bForceIgnore = Device.EditStatus == EditStatusEnum.Synchron;


                                // Either flag skips the dialog as OK; ignore is passed by
                                // reference so the user's checkbox choice comes back in it, and
                                // only Cancel aborts.
                                if (((ignore || bForceIgnore) ? DialogResult.OK : CheckboxDialog.Show(Resource.FirmwareChecker_DialogTextQuestion_CAT_MESSAGE,
                                                Resource.FirmwareChecker_DialogTextSetting, ref ignore, Resource.Warning, true, true)) == DialogResult.Cancel)
                                {
                                    Status.IsCancelled = true;
                                    return false;
                                }

                                if (ignore)
                                {
                                    // Storing the choice makes later minor-newer firmware pass
                                    // without the dialog.
                                    KernelSettings.Default.DialogsToIgnore.Set(DialogId.PacFirmwareMinorCheck, new DialogState(DialogResult.OK));
                                }

                                // The project keeps a version it knows, taken from the device's
                                // own major line.
                                Version bestKnownInSameMajor = checker.GetNewestInMajor(devFirmwwareVersion, arrKnownFirmwareVersions);
                                Device.ParameterSetProperties.Get<IProperty>("Firmware")?.SetValue(bestKnownInSameMajor);



                                return true;
                            }
                        }
                    }
                    else
                    {
                        Status.SetError<UnknownFirmwareError>();
                        return false;
                    }
                }
            }

            // A null question skips recording the difference.
            if (question != null)
            {
                question.CheckDifference(currentFwVersion, "Firmware");
            }

            return true;
        }

        /// <summary>
        /// An exact, case-sensitive match passes. Otherwise the pattern must end in '!', the actual
        /// value must have the same length, start with everything before the '!' (ordinal) and end
        /// in a digit. For example, pattern "AB-1!" accepts "AB-17" but rejects "AB-1X" and
        /// "AB-170"; a null actual value fails.
        /// </summary>
        private static bool IsMatchingOrderNumber(string expected, string actual)
        {
            if (expected == actual)
            {
                return true;
            }
            return actual != null && expected.EndsWith("!") && actual.Length == expected.Length &&
                   actual.StartsWith(expected.Substring(0, expected.Length - 1), StringComparison.Ordinal) &&
                   char.IsDigit(actual[actual.Length - 1]);
        }

        /// <summary>
        /// new Version throws for a ValueMember that is not a version string, and the exception
        /// passes up through CheckFirmware to its caller.
        /// </summary>
        private List<Version> GetKnownFirmwareVersions(DropDownCollection dropDownCollection)
        {
            List<Version> arrKnownFirmwareVersions = new List<Version>(dropDownCollection.Items.Count);
            foreach (DropDownListItem dropDownItem in dropDownCollection.Items.GetAllItems().Cast<DropDownListItem>())
            {
                arrKnownFirmwareVersions.Add(new Version(dropDownItem.ValueMember));
            }
            return arrKnownFirmwareVersions;
        }

        /// <summary>
        /// Returns the active properties whose name contains "_ServiceState" and that neither
        /// supported firmware nor supported tags filter out; internal ones are included only when
        /// the Internal toggle is on.
        /// </summary>
        public virtual List<IDeviceProperty> GetServiceProperties()
        {
            return Device.ParameterSetProperties.GetAll<IDeviceProperty>().Cast<IDeviceProperty>().Where(
                        item => !item.FilteredBySupportedFirmware() &&
                            (!item.Internal || FeatureToggle.Internal.IsActive) &&
                            item.Active &&
                            !item.FilteredBySupportedTags() &&
                            item.Name.Contains("_ServiceState")).ToList();
        }

        /// <summary>
        /// Reads the firmware parameter and stores its major.minor form in the project's Firmware
        /// property; any failure, a missing key or property included, is reported as a changed
        /// device.
        /// </summary>
        private bool SetFirmware()
        {
            try
            {
                var propReader = new UdcValueReader(HttpCommunicationContext);
                var result = propReader.Read(new[] { firmwareId });
                if (result == null)
                {
                    Status.SetError<DeviceChangedError>();
                    return false;
                }
                var version = PmcVersion.Parse(result[firmwareId].Value);
                Device.ParameterSetProperties.Get<IProperty>("Firmware").SetValue(version.VersionStringMajMin);
            }
            catch
            {
                Status.SetError<DeviceChangedError>();
                return false;
            }

            return true;
        }

        private void CreateContext()
        {
            var client = new Client
            {
                HostAddress = $"http://{Device.Handle.Communication.Tcp.HostAddress.ToDisplayString()}:" +
                              $"{Device.Handle.Communication.Tcp.HttpPort}"
            };

            client.Init();

            // This converter list decides which kinds of JSON response the context can turn into
            // DTOs.
            var jsonToDtoConverter = new JsonToDtoConverter(new IJsonToSpecificDto[]
            {
                new JsonToItemConverter(),
                new JsonToItemsConverter(),
                new JsonToProblemConverter(),
                new JsonToInvalidParameterConverter(),
                new JsonToValuesConverter(),
                new JsonToDtoMessagesConverter(),
                new JsonToJobsConverter()
            });
            m_Context = new Context(client, new UriProvider(), jsonToDtoConverter);
        }
    }
}
