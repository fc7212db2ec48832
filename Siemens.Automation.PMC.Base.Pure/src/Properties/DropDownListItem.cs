namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// One item of a drop-down parameter: the text shown and the value stored.
	/// </summary>
	public class DropDownListItem
	{
		public string DisplayMember { get; set; }

		public object ValueMember { get; set; }

		public override string ToString()
		{
			return DisplayMember;
		}
	}
}
