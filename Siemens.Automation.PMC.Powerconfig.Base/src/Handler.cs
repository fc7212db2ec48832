/*
 * Declares a help-request delegate, an enum of the dialogs and views that can supply help, two
 * internal delegates for entity change and set-value notifications, a selection-changed delegate
 * and, in the Strategies namespace, a finished-event delegate.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	public delegate void PropertyGrid_HelpRequestedEventHandler(object sender, System.EventArgs e);
	public enum HelpSupplierEnum
	{
		SearchForAccessibleDevicesDialog,
		AssignIPDialog,
		PropertyGrid,
		DeviceInfo,
		DeviceStatus
	}
	internal delegate void Entity_ChangedEventDelegate(object sender, EventArgs e);
	internal delegate void Entity_SetValueEventDelegate(object sender, EntitySetValueEventArgs e);
	public delegate void SelectionChangedHandler(object sender, SelectionChangedEventArgs args);
}
namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
	public delegate void FinishedEventHandler(object sender, FinishedEventArgs e);
	
}
