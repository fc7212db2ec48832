using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Common;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// Contains features needed by both modbus serial search ui variants
    /// </summary>
    internal class SerialSearchCommonUiImplementation
    {
        /// <summary>
        /// Fixed list and order of the device types offered by the serial search UI; the order is
        /// the order shown in the combo box.
        /// </summary>
        internal static readonly ValueDescriptionPair<TypeId>[] SupportedDevices = new List<ValueDescriptionPair<TypeId>>
        {
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC1020), TypeId.PAC1020),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC1500), TypeId.PAC1500),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC1600), TypeId.PAC1600),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC2200), TypeId.PAC2200),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC3100), TypeId.PAC3100),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC3120), TypeId.PAC3120),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC3200), TypeId.PAC3200),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC3220), TypeId.PAC3220),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.PAC4200), TypeId.PAC4200),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.Sentron3WL), TypeId.Sentron3WL),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.Sentron3WT), TypeId.Sentron3WT),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.Sentron3WL10), TypeId.Sentron3WL10),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.Sentron3VA27), TypeId.Sentron3VA27),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.Sentron3VL), TypeId.Sentron3VL),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.COM100), TypeId.COM100),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.COM800), TypeId.COM800),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.ATC5300), TypeId.ATC5300),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.ATC6300), TypeId.ATC6300),
            new ValueDescriptionPair<TypeId>(TypeIdExtensions.GetDefaultText(TypeId.ATC6500), TypeId.ATC6500),
        }.ToArray();

        /// <summary>
        /// Pause search as defined in DeviceSearchAPI
        /// </summary>
        /// <param name="searchClass">class of the discoverer to be paused (only used by internal modules)</param>
        /// <returns>true if search was successfully paused, otherwise false</returns>
        internal static bool TryPauseSearch(string searchClass)
        {
            // pause search
            SerialDiscoverManager.GetManager(searchClass).Pause();

            // wait until search has been paused
            return (SerialDiscoverManager.GetManager(searchClass).State != SerialSearchState.Running ||
                    WaitForSerialPort(searchClass));
        }


        /// <summary>
        /// Shows a modal progress dialog while waiting for a running discoverer to stop.
        /// If after 40s it is still running the modal dialog will be closed and false returned.
        /// </summary>
        /// <returns>true if ok, false if Timeout</returns>
        internal static bool WaitForSerialPort(string searchClass)
        {
            // The progress dialog cannot be cancelled by the user (false), so the wait ends only
            // on stop or timeout.
            var progressToken = FeedbackHandler.CreateProgress(
                Resource.SearchForAccessibleDevices_Serial_PausingSerialSearch,
                false);
            // wait until all direct search ports have been closed but max 40s
            int count = 0;
            // The loop polls every 100 ms; 400 polls give the 40 s limit, e.g. 400 × 100 ms =
            // 40000 ms.
            progressToken.StartAuto(() =>
            {
                do
                {
                    System.Threading.Thread.Sleep(100);
                    count++;
                }
                // Stops early as soon as the manager leaves Running; the state is read fresh on
                // each poll.
                while (SerialDiscoverManager.GetManager(searchClass).State ==
                       SerialSearchState.Running && count < 400);
                return;
            });
            // The result is read again after the loop, so a stop that lands just after the timeout
            // still returns true.
            return
            (SerialDiscoverManager.GetManager(searchClass).State !=
             SerialSearchState.Running);
        }

        internal static void FillDeviceTypesToComboBox(RepositoryItemImageComboBox imageComboBox,
            ValueDescriptionPair<TypeId>[] supportedDevices = null)
        {
            // A null list falls back to SupportedDevices, so callers may pass a narrower set.
            CommonUiImplementation.FillDeviceTypesToComboBox(imageComboBox, supportedDevices ?? SupportedDevices);
        }

        /// <summary>
        /// Validates input and sets an ErrorText if necessary
        /// </summary>
        /// <param name="textEditAddress">input field</param>
        internal static void Validate_textEditAddress(TextEdit textEditAddress)
        {
            // Every AddressValidity value must be handled here; a new one hits the default and
            // throws.
            switch (AddressParser.ValidateText(textEditAddress.Text))
            {
                case AddressParser.AddressValidity.Empty:
                    textEditAddress.ErrorText = Resource.SearchForAccessibleDevices_Serial_TextEmpty;
                    break;
                case AddressParser.AddressValidity.Error:
                    textEditAddress.ErrorText = Resource.SearchForAccessibleDevices_Serial_TextInvalid;
                    break;
                case AddressParser.AddressValidity.Ok:
                    // An empty ErrorText clears the error mark on the editor.
                    textEditAddress.ErrorText = "";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();

            }

        }

        /// <summary>
        /// Converts Trackbarevents: Min=faster, Max=slower into Response- and InterMessageTimeout
        /// </summary>
        /// <param name="trackBarValue">current value</param>
        /// <returns>response and intermessage-timeout</returns>
        internal static Tuple<int, int> GetTimeoutInMs(int trackBarValue)
        {

            // Min
            switch (trackBarValue)
            {
                // Values are response timeout and inter-message timeout in ms; 0 is the fastest
                // setting.
                case 0:
                    return new Tuple<int, int>(500, 4000);
                case 1:
                    return new Tuple<int, int>(1000, 4000);
                // Any value other than 0 or 1, including negatives, falls back to the slowest
                // pair, 5000 and 10000 ms.
                case 2:
                default:
                    return new Tuple<int, int>(5000, 10000);
            }

        }
    }
}
