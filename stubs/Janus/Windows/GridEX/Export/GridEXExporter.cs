// Stands in for the Janus WinForms controls: GridEXExporter, writes the grid's visible columns as tab separated text.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace Janus.Windows.GridEX.Export
{
	public class GridEXExporter : Component
	{
		public GridEXExporter(IContainer container)
		{
			container?.Add(this);
		}

		public GridEX GridEX { get; set; }

		public bool IncludeChildTables { get; set; }

		public void Export(Stream stream)
		{
			StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
			List<string> list = new List<string>();
			foreach (GridEXColumn item in GridEX.RootTable.Columns)
			{
				if (item.Visible)
				{
					list.Add(item.Caption ?? item.Key);
				}
			}
			streamWriter.WriteLine(string.Join("\t", list));
			foreach (GridEXRow row in GridEX.GetRows())
			{
				streamWriter.WriteLine(Line(GridEX, row));
			}
			streamWriter.Flush();
		}

		internal static string Line(GridEX grid, GridEXRow row)
		{
			List<string> list = new List<string>();
			foreach (GridEXCell item in row.Cells)
			{
				if (item.Column.Visible)
				{
					list.Add(item.Text);
				}
			}
			return string.Join("\t", list);
		}
	}
}
