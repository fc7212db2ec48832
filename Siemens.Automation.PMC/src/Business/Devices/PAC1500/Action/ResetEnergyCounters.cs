/*
 * Resets energy counters on a device after the user picks which ones in a dialog. The constructor
 * seeds three selectable options, and Confirmation lets the dialog set their flags. Execute turns
 * the chosen flags into one register write, with progress on the shared progress dialog paced by
 * fixed delays. Devices tagged MID_DEVICE are rejected during validation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1500.Action
{
	public class ResetEnergyCounters : PAC1500DeviceAction
	{
		/// <summary>
		/// Each entry holds the dialog label, whether the user selected it, and the code written to
		/// the device: 1 for active energy, 2 for reactive energy, 3 for both.
		/// </summary>
		private List<Tuple<string, bool, ushort>> m_EnergyCounterValues = new List<Tuple<string, bool, ushort>>();

		public ResetEnergyCounters(Device device, string actionText)
			: base(device, actionText)
		{
			m_EnergyCounterValues.Add(new Tuple<string, bool, ushort>(Resource.ResetEnergyCounters_ActiveEnergy_CAT_MESSAGE, false, 1));
			m_EnergyCounterValues.Add(new Tuple<string, bool, ushort>(Resource.ResetEnergyCounters_ReactiveEnergy_CAT_MESSAGE, false, 2));
			m_EnergyCounterValues.Add(new Tuple<string, bool, ushort>(Resource.ResetEnergyCounters_All_CAT_MESSAGE, false, 3));
		}

		public override bool DeviceValidation()
		{
			if (Device.Tags.Contains("MID_DEVICE"))
			{
				Status.SetError<DeviceActionError.ResettingEnergyCounterIsNotAllowedError>();
				return false;
			}
			return base.DeviceValidation();
		}

		/// <summary>
		/// Shows a dialog to select the restore options
		/// </summary>
		/// <returns>true if the operation was confirmed</returns>
		protected override bool Confirmation()
		{
			DialogResult dlgResult = DialogResult.Cancel;

			// The dialog is shown on the main thread and receives the list by reference, so the
			// selection flags it sets are the ones Execute later reads.
			DoInMainThread(() => { dlgResult = RestoreEnergyCountersForm.Show(ref m_EnergyCounterValues); });
			if (dlgResult == DialogResult.Cancel)
			{
				Status.IsCancelled = true;
			}

			return (dlgResult == DialogResult.OK);
		}

		/// <summary>
		/// Resets the activ, reactive or the both energy counters
		/// </summary>
		public override void Execute()
		{
            // Selecting "all", or selecting both single counters, sends code 3 in one write
            // instead of two writes. With nothing selected, no write happens and progress simply
            // jumps to 100.
            if (m_EnergyCounterValues.Find(x => x.Item3 == 3).Item2)
                ResetEnergyCounter(3);
            else if (m_EnergyCounterValues.Find(x => x.Item3 == 1).Item2 && m_EnergyCounterValues.Find(x => x.Item3 == 2).Item2)
                ResetEnergyCounter(3);
            else if (m_EnergyCounterValues.Find(x => x.Item3 == 1).Item2)
                ResetEnergyCounter(1);
            else if (m_EnergyCounterValues.Find(x => x.Item3 == 2).Item2)
                ResetEnergyCounter(2);

		    ProgressBarDialog.SetCurrentProgress(100, "");
		}

		private bool ResetEnergyCounter(ushort value)
		{
		    int progress = 20;
            ProgressBarDialog.SetCurrentProgress(progress, "");
            // Progress climbs from 20 to 30 over ten one-second waits before the write, then from
            // 50 to 90 over forty more waits, so a reset blocks the calling thread for about 51
            // seconds.
            for (int j = 0; j < 10; j++)
            {
                Thread.Sleep(1000);
                progress++;
                ProgressBarDialog.SetCurrentProgress(progress, "");
            }
		    var addrCmd = DeviceCommandFactory.PAC1500.CreateRestoreEnergyCounters(Device, value);
		    var response = Master.WriteSingleRegister(addrCmd.Item1,
		        addrCmd.Item2);
		    // Any call state other than Finished records the error and returns before the
		    // post-write wait.
		    if (response.CallState != CallStateEnum.Finished)
            {
                Status.SetError<DeviceActionError.CouldNotResetEnergyCounterError>();
		        return false;
		    }

            progress = 50;
            ProgressBarDialog.SetCurrentProgress(progress, "");
            for (int j = 0; j < 40; j++)
            {
                Thread.Sleep(1000);
                progress++;
                ProgressBarDialog.SetCurrentProgress(progress, "");
            }
            ProgressBarDialog.SetCurrentProgress(100, "");
            Thread.Sleep(1000);
            return true;
		}
	}
}
