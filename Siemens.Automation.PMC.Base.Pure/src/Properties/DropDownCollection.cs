using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// The items a drop-down parameter can take.
	/// </summary>
	public class DropDownCollection
	{
		private List<DropDownListItem> items = new List<DropDownListItem>();

		public List<DropDownListItem> Items
		{
			get { return items; }
		}
	}
}
