/*
 * Runs the shared tail of a PAC3220 firmware update: choosing and checking the update file, asking
 * the user to confirm, and, after the transfer, waiting for a plugged module to come back and
 * reporting the outcome. Derived actions supply the confirmation text, the expected device code
 * and the file loading. FinalizeAction picks an init time from the device code. When that time is
 * above zero, it shows a modal progress dialog while DoFinalizeAction polls the device on a
 * background thread. That thread sets mTimeout and mNewSlotInfo before it closes the dialog, and
 * the result dialog reads them afterwards.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Utils;
using System.Collections.Generic;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220
{
	public abstract class PAC3220UpdateDeviceAction : PAC3220DeviceAction, IFirmwareFileProvider, IFirmwareFilePath
	{
		/// <summary>
		/// Expected module start-up time in seconds, counted as one poll per second; it also scales
		/// the progress bar and the timeout in DoFinalizeAction.
		/// </summary>
		private int mApproxModulInitTime;

		/// <summary>
		/// Set by the polling thread when the module did not come back in time; it selects the
		/// timeout message.
		/// </summary>
		protected bool mTimeout;

		/// <summary>
		/// Selects the failure message in ShowResultDialog; nothing in this class sets it.
		/// </summary>
		protected bool mFailed;

		protected string mUpdateFilePath = string.Empty;

		/// <summary>
		/// Slot occupancy read after the update; null after a timeout.
		/// </summary>
		protected Dictionary<int, SlotInfo> mNewSlotInfo;

		/// <summary>
		/// Slot the update targets; the base DetectUpdateSlot keeps it at 1.
		/// </summary>
		protected int mUpdateAtSlot = 1;

		protected ushort UpdateCommand;

		public ushort UpdateCommandEnd { get; set; }

		protected abstract string ConfirmationText { get; }

		protected virtual string FWVersionInFWFile
		{
			get
			{
				return "";
			}
		}

		protected virtual string SuccessfullyFinishedMessage
		{
			get
			{
				return Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE;
			}
		}

		protected virtual string TimeoutFinishedMessage
		{
			get
			{
				return Resource.ErrorMsgUpdateFinishedTimeout_CAT_MESSAGE;
			}
		}

		public override bool IsStoppable
		{
			get
			{
				return false;
			}
		}

		public PAC3220UpdateDeviceAction(Device device, string actionText)
			: base(device, actionText)
		{
		}

		protected override void FinalizeAction()
		{
			if (!Status.IsProblematic)
			{
				// Only a run without problems waits and reports. A PROFIBUS module gets 30 seconds
				// and every other code gets 0, which skips both the wait and the firmware revision
				// readback.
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
				// The result dialog appears on a timeout, on a failure or on a passing post-check,
				// so a failed post-check with neither flag set shows no dialog here.
				if (mTimeout || mFailed || ConsistencyChecker.PostCheck())
				{
					ShowResultDialog();
				}
			}
			base.FinalizeAction();
		}

		/// <summary>
		/// Runs on the background thread started by WaitForModulInit and polls once per second
		/// until slot 1 reports the same module type as before the update. The timeout is 30
		/// seconds plus twice the init time, e.g. 90 polls for a 30-second PROFIBUS module.
		/// Progress counts up over the init time: with 30 seconds and 12 polls done, (30 - 18) *
		/// 100 / 30 = 40 percent, and it stays at 100 once that time is used up. It divides by
		/// mApproxModulInitTime, which FinalizeAction only lets through when it is above zero.
		/// </summary>
		protected void DoFinalizeAction(object context)
		{
			IPercentageProgressBar progressBar = (IPercentageProgressBar)context;
			// An extra second passes before the first poll.
			Sleep.Instance.Wait(1000);
			bool initialized = false;
			int remainingInitTime = mApproxModulInitTime;
			int remainingTimeout = 30 + mApproxModulInitTime * 2;
			while (!initialized)
			{
				Sleep.Instance.Wait(1000);
				if (remainingInitTime > 0)
				{
					remainingInitTime--;
				}
				remainingTimeout--;
				if (remainingTimeout <= 0)
				{
					mTimeout = true;
					mNewSlotInfo = null;
					// Abort closes the modal dialog, so WaitForModulInit returns to FinalizeAction
					// with the timeout flag set.
					progressBar.Close(DialogResult.Abort);
					return;
				}
				progressBar.SetCurrentProgress((double)((mApproxModulInitTime - remainingInitTime) * 100) / (double)mApproxModulInitTime, Resource.ActUpdModulStillInitializing);
				// Without a master there is nothing to poll, so the loop ends as if the module
				// were initialized, the dialog closes with OK and mNewSlotInfo keeps its earlier
				// value.
				if (Master == null)
				{
					break;
				}
				mNewSlotInfo = GetSlotOccupancy();
				// Initialization is judged by slot 1 alone, against the SlotInfos captured
				// earlier.
				initialized = (mNewSlotInfo[1].ModuleType == SlotInfos[1].ModuleType);
			}
			progressBar.SetCurrentProgress(100.0, Resource.ActUpdModulStillInitializing);
			progressBar.Close(DialogResult.OK);
		}

		protected virtual string ExpectedDeviceCode
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Shows a modal progress dialog and blocks until DoFinalizeAction closes it. The polling
		/// thread is a background thread, so it does not keep the process alive, and it takes over
		/// the caller's application and UI cultures.
		/// </summary>
		protected virtual void WaitForModulInit()
		{
			PercentageProgressBar percentageProgressBar = new PercentageProgressBar(Resource.ActUpdModulStillInitializingDialog, ProgressBarUpdateMode.Manual, 0, 100, this);
			percentageProgressBar.SetCurrentProgress(0.0, Resource.ActUpdModulStillInitializing);
			new Thread(DoFinalizeAction)
			{
				CurrentCulture = Application.CurrentCulture,
				CurrentUICulture = Thread.CurrentThread.CurrentUICulture,
				IsBackground = true
			}.Start(percentageProgressBar);
			percentageProgressBar.ShowDialog();
		}

		/// <summary>
		/// A timeout takes precedence over a failure, and quiet mode shows nothing.
		/// </summary>
		protected virtual void ShowResultDialog()
		{
			if (!IsQuiet)
			{
				if (mTimeout)
				{
					FeedbackHandler.Show(TimeoutFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
				}
				else if (mFailed)
				{
					FeedbackHandler.Show(Resource.ActUpdDev_Finished_Failed, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
				}
				else
				{
					FeedbackHandler.Show(SuccessfullyFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
				}
			}
		}

		protected virtual void GetUpdatedFWVersion()
		{
			// Writes only slot 1's new revision into the project. After a timeout mNewSlotInfo is
			// null and nothing is written.
			if (mNewSlotInfo == null)
			{
				return;
			}
			Device.ParameterSetProperties.Get<IProperty>("Slot1_ModuleInfo_FirmwareRevision").SetValueRaw(mNewSlotInfo[1].Im0Data.SoftwareRevision.SalesVersionString);
		}

		protected virtual bool DetectUpdateSlot()
		{
			mUpdateAtSlot = 1;
			return true;
		}

		public string FilePath
		{
			get
			{
				return mUpdateFilePath;
			}
			set
			{
				mUpdateFilePath = value;
			}
		}

		public PacDeviceAction Action { get; set; }

		/// <summary>
		/// Reads the order numbers of slots 1 and 2. If either equals MLFB_PROFINETMODULE_V1_2, the
		/// file dialog filters for .fwp files; otherwise it filters for .bin. The chosen path lands
		/// in mUpdateFilePath through the out parameter.
		/// </summary>
		public bool SelectUpdateFile(string filterType, string selectedPath = "")
		{
			IParameterSetItemValue orderCode = Device.ParameterSetProperties.Get<ICompoundElement>("Slot1_ModuleInfo_OrderNumber").Value;
			IParameterSetItemValue orderCode2 = Device.ParameterSetProperties.Get<ICompoundElement>("Slot2_ModuleInfo_OrderNumber").Value;
			if (orderCode.ToString().Trim() == MLFB_PROFINETMODULE_V1_2 || orderCode2.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
			{
				return base.SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
			}
			return base.SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "bin", " (*.bin) | *.bin");
		}

		/// <summary>
		/// A null or empty path keeps the path already set; the file is then loaded through the
		/// overridable LoadFirmwareFile, which accepts anything in this class.
		/// </summary>
		public bool FileCheck(string path = "")
		{
			if (!string.IsNullOrEmpty(path))
			{
				mUpdateFilePath = path;
			}
			return LoadFirmwareFile();
		}

		protected virtual bool LoadFirmwareFile()
		{
			return true;
		}

		/// <summary>
		/// An empty ConfirmationText returns false without asking and without marking the action
		/// cancelled; any answer other than Yes marks it cancelled.
		/// </summary>
		protected bool ConfirmationDialog()
		{
			if (ConfirmationText == string.Empty)
			{
				return false;
			}
			DialogResult dialogResult = FeedbackHandler.Show(ConfirmationText, Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
			if (dialogResult != DialogResult.Yes)
			{
				Status.IsCancelled = true;
			}
			return dialogResult == DialogResult.Yes;
		}

		/// <summary>
		/// Reads the device's MAC address over the current connection, then queries that MAC with
		/// an IP-less search from the local address, using a timeout argument of 5000. A failed
		/// read and an empty search response both set NetworkBrokenError and return false.
		/// </summary>
		protected bool CheckDeviceAccessible()
		{
			IDeviceProperty deviceProperty = Device.ParameterSetProperties.Get("MACAddress").GetShadow<IDeviceProperty>();
			byte[] bytes;
			ushort[] response;
			if (ReceiveFromDevice((IAddress)deviceProperty, out response))
			{
				deviceProperty.TransportValue = response;
				bytes = deviceProperty.Value.ToMACAddress();
			}
			else
			{
				Status.SetError<DeviceActionError.NetworkBrokenError>();
				return false;
			}
			if (IpLessSearchController.QueryDevice(GetLocalAddress(), bytes, null, null, null, 5000).Response == null)
			{
				Status.SetError<DeviceActionError.NetworkBrokenError>();
				return false;
			}
			return true;
		}
	}
}
