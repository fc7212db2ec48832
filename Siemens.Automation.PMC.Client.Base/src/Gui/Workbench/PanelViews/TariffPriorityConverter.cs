/*
 * Reuses the DropDownConverter value list, but ConvertTo returns every value unchanged, whatever
 * destination type is requested.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.DOM.Common;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	public class TariffPriorityConverter : DropDownConverter
	{
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			return value;
			
		}
	}
}
