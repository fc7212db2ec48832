using System;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	/// <summary>
	/// Converter für nicht editierbare Listen.
	/// </summary>
	public class NotEditableConverter : StringConverter
	{
		/// <summary>
		/// Text input is always refused, so the list stays read-only.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
		{
			return false;
		}

	}
}
