/*
 * Updates the language pack of a PAC4200 device. DeviceValidation checks the device type, variant,
 * PROFINET slot modules, internal network, firmware version and password, and keeps the device's
 * IM0 data for Execute. Confirmation then selects and loads the language pack file and asks the
 * user, and Execute uploads the loaded data. Execute reads both deviceIm0Data, set during
 * DeviceValidation, and languagePack, set by LoadFirmwareFile, so those steps have to run first.
 */
using System;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
	public class UpdateLanguagePack : UpdateFirmwares
	{
		/// <summary>
		/// Set by LoadFirmwareFile; until then FWVersionInFWFile yields an empty string.
		/// </summary>
		private LanguagePackFile languagePack;

		private IMData deviceIm0Data;

		protected override string FWVersionInFWFile
		{
			get
			{
				if (languagePack != null)
				{
					return languagePack.SalesVersion.SalesVersionString;
				}
				return "";
			}
		}

		protected override string SuccessfullyFinishedMessage
		{
			get
			{
				return Resource.ActUpdDevLanguagePack_Finished_Success;
			}
		}

		protected override string TimeoutFinishedMessage
		{
			get
			{
				return Resource.ActUpdDevLanguagePack_Finished_Timeout;
			}
		}

		protected override string ConfirmationText
		{
			get
			{
				ushort[] response;
				// Reads the pack revision currently on the device each time the text is evaluated.
				// On a read failure it records NetworkBrokenError and returns an empty string. It
				// also dereferences languagePack, so the file must be loaded first.
				Properties.IDeviceProperty languagePackRevision = base.Device.ParameterSetProperties.Get<Properties.IDeviceProperty>("LanguagePackRevision");
				if (!ReceiveFromDevice((IAddress)languagePackRevision, out response))
				{
					base.Status.SetError<DeviceActionError.NetworkBrokenError>();
					return string.Empty;
				}
				return string.Format(Resource.ActUpdDevLanguagePack_Confirm_Format_CAT_MESSAGE, TransportValueConverter.TransportValueToVersion(response), languagePack.SalesVersion.SalesVersionString);
			}
		}

		public UpdateLanguagePack(Device device, string actionText)
			: base(device, actionText)
		{
			// Keeps other communication on the master off during the update and declares two
			// communication setup steps.
			IsOtherCommunicationAllowedOnMaster = false;
			base.CommunicationSetupSteps = 2;
		}

		public override bool DeviceValidation()
		{
			if (!CheckDeviceType("PAC4200", out deviceIm0Data))
			{
				return false;
			}
			if (!CheckVariant(deviceIm0Data.OrderID, null))
			{
				return false;
			}
			int slotNumber = -1;
			if (!CheckProfinetSlotModulesValidation(out slotNumber))
			{
				return false;
			}
			if (!IsInternalNetwork())
			{
				base.Status.SetError<DeviceActionError.WriteRejectedError>();
				return false;
			}
			// Function 2 with Revision and ServicePack both 0 passes. Any higher Function, or
			// Function 2 with a nonzero Revision or ServicePack, stops here: the user is told
			// unless the action is quiet, and the action is marked cancelled rather than failed.
			if (deviceIm0Data.SoftwareRevision.Function > 2 || (deviceIm0Data.SoftwareRevision.Function == 2 && (deviceIm0Data.SoftwareRevision.Revision > 0 || deviceIm0Data.SoftwareRevision.ServicePack > 0)))
			{
				if (!base.IsQuiet)
				{
					FeedbackHandler.Show(Resource.ActUpdDev4200_FW_BootloaderLanguagePackAfter2_0__CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Stop, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
				}
				base.Status.IsCancelled = true;
				return false;
			}
			CheckPasswordRequirement();
			// Password handling runs only for protected devices. The communication error is shown
			// unless the handler left the action cancelled, and WriteRejectedError is set in both
			// cases.
			if (PasswordProtected && !new PasswordProtectionHandler(this, true).PrepareExecute())
			{
				if (!base.Status.IsCancelled)
				{
					base.FeedbackComposer.ShowCommunicationError();
				}
				base.Status.SetError<DeviceActionError.WriteRejectedError>();
				return false;
			}
			return base.ConsistencyChecker.PreCheck();
		}

		protected override bool Confirmation()
		{
			if (!SelectUpdateFile(Resource.FileFilterLanguagePack, ""))
			{
				return false;
			}
			if (!LoadFirmwareFile())
			{
				return false;
			}
			return ConfirmationDialog();
		}

		protected override bool LoadFirmwareFile()
		{
			// Each call builds a fresh LanguagePackFile, so a rejected file replaces any pack
			// loaded earlier. A failed validation and a pack for another device code both set
			// WrongUpdatePackageError.
			languagePack = new LanguagePackFile();
			if (!languagePack.Validate(mUpdateFilePath, null) || !(languagePack.MDeviceCode == "PAC4200"))
			{
				base.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
				return false;
			}
			return true;
		}

		public override void Execute()
		{
			// Repeats the version guard from DeviceValidation, but reports it as
			// WrongUpdatePackageError.
			if (deviceIm0Data.SoftwareRevision.Function > 2 || (deviceIm0Data.SoftwareRevision.Function == 2 && (deviceIm0Data.SoftwareRevision.Revision > 0 || deviceIm0Data.SoftwareRevision.ServicePack > 0)))
			{
				base.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
				return;
			}
			UploadLanguagePack(languagePack.Data, languagePack.Length, languagePack.AcceptanceCode);
		}

		protected override void FinalizeAction()
		{
			// Success is reported only when no error was set, the post-check still matches the
			// device and the action is not running quietly.
			if (!base.Status.IsProblematic && base.ConsistencyChecker.PostCheck() && !IsQuiet)
			{
				FeedbackHandler.Show(Resource.ActUpdDevLanguagePack_Finished_Success, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
			}
			base.FinalizeAction();
		}
	}
}
