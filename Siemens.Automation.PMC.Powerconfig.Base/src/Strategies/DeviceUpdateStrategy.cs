/*
 * Runs bootloader and firmware update actions for a device after a series of user dialogs.
 * PrepareAction shows a warning for bootloader updates, lets the user pick a .bin file, reads a
 * four-byte version from a fixed offset range in it and compares that with the device's version
 * parameter. It can also back up the device by cloning its current configuration, then asks for
 * final confirmation. For "FirmwareUpdate", Execute runs the action on a worker thread while the
 * UI thread polls it, advances the status bar and enforces a timeout; other action names go to the
 * base Execute.
 */
using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Properties;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
	/// <summary>
	/// Only "BootloaderUpdate" gets the warning dialog and bootloader offsets; both firmware names
	/// share the firmware branch.
	/// </summary>
	[CommandNames(new string[] { "BootloaderUpdate", "FirmwareUpdate", "FirmwareUpdateSlot1" })]
	class DeviceUpdateStrategy : DeviceActionStrategy
	{
		#region Constructor
		public DeviceUpdateStrategy(IDeviceAction action, Device dev) : base(action, dev)
		{
		}
		#endregion
		#region Protected
		// Returns false on any cancel, "No" or short file, and true only if the last question is
		// answered Yes; a backup made earlier stays even if that answer is No.
		protected override bool PrepareAction()
		{
			// If no data there not allow execute
			if (!base.PrepareAction())
			{
				return false;
			}

			string files = string.Empty;
			string filePath = string.Empty;
			int[] offsets;

			if (Action.Name == "BootloaderUpdate")
			{   // Give corresponding warning message if action is bootloader update
				BootloaderWarningDialog dialog = new BootloaderWarningDialog();
				DialogResult warning = dialog.ShowDialog();
				dialog.Dispose();
				if (warning == DialogResult.Cancel)
				{
					return false;
				}

				files = "Bootloader File (*.bin) | *.bin";
				// The offsets are the inclusive first and last byte positions: 0x41F - 0x41C + 1 =
				// 4 bytes, which fills the buffer in getVersion.
				offsets = new int[] { 0x41C, 0x41F };
			}
			else
			{
				files = "Firmware File (*.bin) | *.bin";
				offsets = new int[] { 0x3BFF4, 0x3BFF7 };
			}

			// Give filter to open file dialog
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.DefaultExt = "bin";
			fileDialog.Filter = files;
			fileDialog.RestoreDirectory = true;
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				filePath = fileDialog.FileName;
				setParameter("NewFilePath", fileDialog.FileName);
			}
			else
			{
				return false;   // If user dosn't select any file don't execute
			}

			// get the file version
			byte[] fileVersion = getVersion(filePath, offsets);
			if (fileVersion != null)
			{
				// Compare the corresponding versions
				if (compareVersions(fileVersion, (byte[])getParameter<byte[]>("DeviceFirmwareBootloderVersion")) != 1)
				{
					DialogResult result = MessageBox.Show(Resources.PconfVersionOlderOrSameMessage, Action.LocalizedName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (result == DialogResult.No)
					{
						return false;           // If older version don't execute
					}
				}
			}
			else
			{
				return false;                      // If file not valid don't execute action
			}

			DialogResult backup = MessageBox.Show(Resources.PconfConfigMayBeLostMessage, Action.LocalizedName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (backup == DialogResult.Yes)
			{
				createBackup();
			}

			// If user presses okay, update
			DialogResult res = MessageBox.Show(Resources.PconfDeviceUpdateConfirmQuestion, Action.LocalizedName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			return (res == DialogResult.Yes);
		}

		//If update firmware
		public override void Execute()
		{
			if (Action.Name != "FirmwareUpdate")
			{
				base.Execute();
				return;
			}
			// If Action.Prepare fails, the method returns before the cursor or status bar is
			// touched.
			if (!Action.Prepare())
			{
				return;
			}

			bool result;
			try
			{
				// A missing action parameter is logged and rethrown as a plain Exception with the
				// same message.
				result = PrepareAction();
			}
			catch (ActionParameterNotFoundException excp)
			{
				// Log error message
				logger.Error(string.Format(Resources.DeviceActionParameterNotPresent,
							excp.Param));
				// Throw a new exception
				throw new Exception(string.Format(Resources.DeviceActionParameterNotPresent,
							excp.Param));
			}

			PconfStatusbarPresenter presenter = PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter;
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			if (result)
			{
				bool wasAborted = false;
				Thread actionThread = new Thread(
					new ThreadStart(ExecActionAndWait));
				actionThread.CurrentUICulture =
					Thread.CurrentThread.CurrentUICulture;
				DateTime timeOut = DateTime.Now;
				timeOut = timeOut.Add(Action.Timeout);
				actionThread.Start();
				while (true)
				{
					// Join(100) returns true once the thread has ended, so each 100 ms wait either
					// ends the loop or advances the progress bar; a 30 s timeout allows about 300
					// increments.
					wasAborted = !(actionThread.Join(100));
					if (!wasAborted)
					{
						break;
					}
					if (timeOut < DateTime.Now)
					{
						// After the deadline the thread is aborted and given up to AbortTimeout to
						// end; wasAborted stays true, so FinalizeAction reports failure.
						actionThread.Abort();
						actionThread.Join(Action.AbortTimeout);
						break;
					}
					presenter.IncrementProgressBarValue();
				}
				presenter.StopProgressBar();
				try
				{
					FinalizeAction(wasAborted);
				}
				catch (ActionParameterNotFoundException excp)
				{
					// Log error message
					logger.Error(string.Format(Resources.DeviceActionParameterNotPresent,
						excp.Param));
					// Throw a new exception
					throw new Exception(string.Format(Resources.DeviceActionParameterNotPresent,
						excp.Param));
				}

			}
			// Cursor and progress bar are reset even when PrepareAction returned false.
			Cursor.Current = cursor;
			presenter.StopProgressBar();
		}

		/// <summary>
		/// Opens the file with corresponding filter to FileMode Readonly
		/// </summary>
		/// <param name="filePath">File to extract version from</param>
		/// <param name="offset">Offset of the file where version are located</param>
		/// <returns>The byte representation of the version</returns>
		private byte[] getVersion(string filePath, int[] offset)
		{
			byte[] version = new byte[4];

			using (Stream reader = File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				reader.Seek(offset[0], System.IO.SeekOrigin.Begin);
				// The byte count is taken from the offset range, so that range must span at most 4
				// bytes; reading fewer bytes, as when the file ends early, returns null, which
				// PrepareAction treats as an invalid file.
				if (reader.Read(version, 0, ((offset[1] - offset[0]) + 1)) < ((offset[1] - offset[0]) + 1))
				{
					return null;
				}
				reader.Close();
			}
			return version;
		}

		/// <summary>
		/// Compare function used for update procedure to compare with actual version
		/// </summary>
		/// <returns>int value where:</returns>
		/// <example> 1 means the fileVersion > deviceVersion
		///           0 means the fileVersion = deviceVersion
		///          -1 means the fileVersion < deviceVersion
		///          </example>
		private int compareVersions(byte[] fileVersion, byte[] deviceVersion)
		{
			if ((fileVersion != null) && (deviceVersion != null))
			{
				// The first differing byte decides: file 1,2,0,0 against device 1,1,9,9 gives 1 at
				// index 1. deviceVersion must be at least as long as fileVersion.
				for (int i = 0; i < fileVersion.Length; i++)
				{
					if (fileVersion[i] < deviceVersion[i])
					{
						return -1;
					}
					else if (fileVersion[i] > deviceVersion[i])
					{
						return 1;
					}
				}
			}
			else
			{
				// A null on either side counts as the file being older.
				return -1;
			}
			return 0;
		}

		private void createBackup()
		{
			// The backup reuses the config from the "CurrentDeviceConfig" parameter, renamed with
			// a "_backup" suffix, and is cloned under the root of the active project's hardware
			// tree.
			IDeviceConfig clonedConfig = (IDeviceConfig)getParameter<IDeviceConfig>("CurrentDeviceConfig");
			clonedConfig.Name = Device.Name + "_backup";
			ProjectBase project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
            CmdCloneDeviceAndUpdateConfig cmd = new CmdCloneDeviceAndUpdateConfig(
				project,
				Device,
				clonedConfig,
				false,
				project.HWTree,
				project.HWTree.Root,
				null
			);
			cmd.ExecuteCommand();
		}
		#endregion

		#region Protected methods
		protected override void FinalizeAction(bool Aborted)
		{
			// An abort counts as failure even when wasSuccessful is set.
			if (wasSuccessful && !Aborted)
			{
				string informationmsg = string.Empty;
				if (Action.Name == "BootloaderUpdate")
				{
					informationmsg = Resources.PconfBootloaderUpdatedMessage;
				}
				else
				{
					informationmsg = Resources.PconfFirmwareUpdatedMessage;
				}
				MessageBox.Show(informationmsg, Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);

			}

		}
		#endregion
	}
}
