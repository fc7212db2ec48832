// Stands in for the Janus WinForms controls: GridEXPrintDocument, prints the grid's rows as lines of text.
using System.Drawing;
using System.Drawing.Printing;

namespace Janus.Windows.GridEX
{
	public class GridEXPrintDocument : PrintDocument
	{
		private int next;

		public GridEX GridEX { get; set; }

		public int CardColumnsPerPage { get; set; }

		public FitColumnsMode FitColumns { get; set; }

		public bool PrintCellBackground { get; set; }

		public bool PrintHierarchical { get; set; }

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			next = 0;
			base.OnBeginPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			GridEXRow[] rows = GridEX?.GetRows() ?? new GridEXRow[0];
			float y = e.MarginBounds.Top;
			using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
			{
				for (; next < rows.Length && y < e.MarginBounds.Bottom; next++, y += font.GetHeight(e.Graphics))
				{
					e.Graphics.DrawString(Export.GridEXExporter.Line(GridEX, rows[next]), font, Brushes.Black, e.MarginBounds.Left, y);
				}
			}
			e.HasMorePages = next < rows.Length;
		}
	}
}
