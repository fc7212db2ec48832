/*
 * Event data for a rename that carries the old and new names; handlers can set the inherited
 * Cancel flag to stop the change.
 */
using System;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
	[Serializable()]
	public class NameChangingEventArgs : System.ComponentModel.CancelEventArgs
	{
		public readonly string OldName;
		public readonly string NewName;

		public NameChangingEventArgs(string oldName, string newName)
		{
			this.OldName = oldName;
			this.NewName = newName;
		}
	}
}
