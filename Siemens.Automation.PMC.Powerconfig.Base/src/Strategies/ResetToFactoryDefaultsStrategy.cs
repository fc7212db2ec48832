using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Properties;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
	[CommandNames(new string[] { "DeviceResetToFactoryDefaults" })]
	class ResetToFactoryDefaultsStrategy : DeviceActionStrategy
	{
		#region Constructor
		public ResetToFactoryDefaultsStrategy(IDeviceAction action, Device dev)
			: base(action, dev)
		{
		}
		#endregion

		#region Protected methods
		// The confirmation is asked only after the base check passes. Any answer other than Yes
		// cancels the reset.
		protected override bool PrepareAction()
		{
			if (base.PrepareAction())
			{
				DialogResult res = MessageBox.Show(
					Resources.PconfResetToDefaultsQuestion,
					Resources.PconfResetToDefaultsActionName,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				// Reset action icon to executing even if device acton execute
				// changed icon to selected, before this method was called.
				Action.State = DeviceActionStateEnum.Executing;
				return res == DialogResult.Yes;
			}
			return false;
		}

		// An abort counts as failure even when wasSuccessful is set, for the message and for the
		// finished event, which is raised in both cases.
		protected override void FinalizeAction(bool Aborted)
		{
			DisplayStatusBarText(Resources.PconfResetToDefaultsMessage, Aborted);

			if (wasSuccessful && !Aborted)
			{
				MessageBox.Show(
					Resources.PconfResetToDefaultsMessage,
					Resources.PconfResetToDefaultsActionName,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(
					GetFailedInfo(),
					Action.LocalizedName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			FinishedEventArgs args = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
			Fire_ActionFinishedEvent(args);
		}
		#endregion
	}
}
