namespace Siemens.Automation.PMC.Controls.Cockpits.Value
{
	using Siemens.Automation.PMC.Business.Properties;

	/// <summary>
	/// One row of a value grid: its cells from left to right, laid out by weight like Column.
	/// </summary>
	public class Row
	{
		public const int StandardWeight = 100;

		public Row()
		{
			this.Weight = StandardWeight;
			this.Visible = true;
			this.Cells = new CellCollection();
		}

		public CellCollection Cells { get; set; }

		public TableRow TableRow { get; set; }

		public bool Visible { get; set; }

		public int Weight { get; set; }

		public int Height { get; set; }

		public int Y { get; set; }
	}
}
