/*
 * Base for PAC3200 update actions. It asks the user to confirm, lets the user pick or pass a
 * firmware file, and checks that the device still answers. It finishes by waiting for the module
 * to restart and reporting the outcome. Derived classes supply the confirmation text, the expected
 * module code and the file loading. FinalizeAction waits only when the module code needs an
 * initialization time; a background thread then polls slot occupancy once per second and closes a
 * modal progress dialog, leaving mTimeout and mNewSlotInfo for GetUpdatedFWVersion and
 * ShowResultDialog to read.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200
{
	public abstract class PAC3200UpdateDeviceAction : PAC3200DeviceAction, IFirmwareFileProvider, IFirmwareFilePath
	{
		#region Fields

		private int mApproxModulInitTime;
		protected bool mTimeout;
		protected bool mFailed;
		protected Dictionary<int, SlotInfo> mNewSlotInfo;
		protected string mUpdateFilePath = string.Empty;
		#endregion

		#region Properties

		protected abstract string ConfirmationText { get; }

		protected virtual String SuccessfullyFinishedMessage => Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE;

		protected virtual String TimeoutFinishedMessage => Resource.ErrorMsgUpdateFinishedTimeout_CAT_MESSAGE;

		public override bool IsStoppable => false;

		#endregion
		#region Methods

		public PAC3200UpdateDeviceAction(Device device, string actionText)
			: base(device, actionText)
		{
		}

		protected override void FinalizeAction()
		{
			if (!Status.IsProblematic)
			{
				// Only MODULE_PROFIBUS gets a wait, of 30 seconds. Every other code gives 0, which
				// skips both the wait and the firmware version read.
				switch (ExpectedDeviceCode)
				{
					case "MODULE_PROFIBUS":
						mApproxModulInitTime = 30;
						break;
					case "MODULE_PROFINET":
						mApproxModulInitTime = 0;
						break;
					default:
						mApproxModulInitTime = 0;
						break;
				}
				if (mApproxModulInitTime > 0)
				{
					WaitForModulInit();
					GetUpdatedFWVersion();
				}

				// Because of short-circuit evaluation, PostCheck is called only when the update
				// neither timed out nor failed. The result dialog appears on timeout, on failure,
				// or when PostCheck returns true.
				if (mTimeout || mFailed || ConsistencyChecker.PostCheck())
				{
					ShowResultDialog();
				}
			}
			base.FinalizeAction();
		}

		protected void DoFinalizeAction(object context)
		{
			var progressForm = (IPercentageProgressBar)context;
			Sleep.Instance.Wait(1000);
			bool isSlotOccupationWaiting = false;
			int waitTime = mApproxModulInitTime;
			// The deadline is 30 seconds plus twice the expected time, so for 30 seconds of
			// initialization the loop gives up after 90 polls.
			int waitTimeout = 30 + (mApproxModulInitTime * 2);
			while (!isSlotOccupationWaiting)
			{
                Sleep.Instance.Wait(1000);
                if (waitTime > 0)
				{
					waitTime--;
				}
				waitTimeout--;
				// After the dialog is closed on timeout, polling stops.
				if (waitTimeout <= 0)
				{
					mTimeout = true;
					mNewSlotInfo = null;
					progressForm.Close(DialogResult.Abort);
					return;
				}
				// Progress is the elapsed share of the expected time. With 30 seconds expected and
				// 15 counted down so far, it shows 50 percent. It stays at 100 once waitTime
				// reaches zero, while polling goes on.
				progressForm.SetCurrentProgress((double)((mApproxModulInitTime - waitTime) * 100) / mApproxModulInitTime, Resource.ActUpdModulStillInitializing);
				if (Master == null)
				{
					break;
				}
				mNewSlotInfo = GetSlotOccupancy();
                // Polling stops once the module type read from slot 1 matches the one recorded in
                // SlotInfos.
                isSlotOccupationWaiting = (mNewSlotInfo[1].ModuleType == SlotInfos[1].ModuleType);
            }
			progressForm.SetCurrentProgress(100, Resource.ActUpdModulStillInitializing);

			progressForm.Close(DialogResult.OK);
		}

		protected virtual string ExpectedDeviceCode => "";

		/// <summary>
		/// Wait for a fixed time which is shown in a progress bar; if firmware update time is not available
		/// </summary>
		protected virtual void WaitForModulInit()
		{
			var form = new PercentageProgressBar(Resource.ActUpdModulStillInitializingDialog, ProgressBarUpdateMode.Manual, 0, 100, this);
			form.SetCurrentProgress(0, Resource.ActUpdModulStillInitializing);
			//start synchronization thread
			var progressThread = new Thread(DoFinalizeAction) { CurrentCulture = Application.CurrentCulture, CurrentUICulture = Thread.CurrentThread.CurrentUICulture, IsBackground = true };
			progressThread.Start(form);

			//show dialog
			form.ShowDialog();
		}

		#region Return methods for MOTION actions

		/// <summary>
		/// Shows a result dialog, wich informs the user about the result of the update process.
		/// </summary>
		protected virtual void ShowResultDialog()
		{
			if (IsQuiet)
			{
				return;
			}
			// Timeout takes precedence over failure, and success is reported only when neither is
			// set. Quiet mode shows nothing.
			if (mTimeout)
			{
				FeedbackHandler.Show(TimeoutFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
				return;
			}

			if (mFailed)
			{
				FeedbackHandler.Show(Resource.ActUpdDev_Finished_Failed, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
				return;
			}
			FeedbackHandler.Show(SuccessfullyFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info);
		}

		protected virtual void GetUpdatedFWVersion()
		{
			var newSlotInfo = mNewSlotInfo;
			// After a timeout mNewSlotInfo is null, so the stored firmware revision is left
			// unchanged.
			if (mTimeout || newSlotInfo == null)
			{
				return;
			}
		    Device.ParameterSetProperties.Get<IProperty>("Slot1_ModuleInfo_FirmwareRevision").SetValueRaw(
		        newSlotInfo[1].Im0Data.SoftwareRevision.SalesVersionString);

		}

		public String FilePath
		{
			get => mUpdateFilePath;
		    set => mUpdateFilePath = value;
		}

		public PacDeviceAction Action { get; set; }

		public bool SelectUpdateFile(String filterType, string selectedPath = "")
		{
		    // Modules whose trimmed order number equals MLFB_PROFINETMODULE_V1_2 take .fwp files,
		    // and all others take .bin files. The chosen path is written to mUpdateFilePath.
		    if (Device.ParameterSetProperties.Get<ICompoundElement>("Slot1_ModuleInfo_OrderNumber").Value.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
                return SelectUpdateFile(filterType, selectedPath,out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
            else
                return SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "bin", " (*.bin) | *.bin");
		}

		public bool FileCheck(string path = "")
		{
			// An empty path keeps the previously selected file.
			if (!string.IsNullOrEmpty(path))
			{
				mUpdateFilePath = path;
			}
			return LoadFirmwareFile();
		}

		#endregion

		protected virtual bool LoadFirmwareFile()
		{
			return true;
		}

		protected bool ConfirmationDialog()
		{
			// An empty confirmation text returns false without marking the action as cancelled.
			if (ConfirmationText == string.Empty)
			{
				return false;
			}

			DialogResult dlgResult = FeedbackHandler.Show(ConfirmationText, Text, PmcFeedbackBoxButton.YesNo,
				PmcFeedbackBoxIcon.Question);

			if (dlgResult != DialogResult.Yes)
			{
				Status.IsCancelled = true;
			}
			return dlgResult == DialogResult.Yes;

		}

		protected bool CheckDeviceAccessible()
		{
		    var iDeviceProperty = Device.ParameterSetProperties.Get("MACAddress").GetShadow<IDeviceProperty>();

            ushort[] transportValue;
		    byte[] macAddress;
		    // The MAC address is read from the device first, and then an IP-less search query for
		    // that MAC must get a response. A failure at either step records NetworkBrokenError.
		    if (ReceiveFromDevice((IAddress)iDeviceProperty, out transportValue))
            {
                iDeviceProperty.TransportValue = transportValue;
                macAddress = iDeviceProperty.Value.ToMACAddress();
            }
            else
            {
                Status.SetError<NetworkBrokenError>();
                return false;
            }
            if (IpLessSearchController.QueryDevice(GetLocalAddress(), macAddress, null, null, null).Response == null)
            {
                Status.SetError<NetworkBrokenError>();
                return false;
            }
            return true;
		}
		#endregion
	}
}
