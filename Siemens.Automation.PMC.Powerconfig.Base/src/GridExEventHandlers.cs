/*
 * Declares delegate signatures for grid events: row formatting on load, cell update and edit,
 * column visibility changes and moves, and a category change that passes the category as a string
 * rather than an event-args object.
 */
using System.Windows.Forms;


using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Reporting;
using Janus.Windows.GridEX;
using System.Drawing.Printing;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	public delegate void GridExFormatingRowHandler(object sender, Janus.Windows.GridEX.RowLoadEventArgs e);
	public delegate void GridExUpdatingCellHandler(object sender, Janus.Windows.GridEX.UpdatingCellEventArgs e);
	public delegate void GridExEditingCellHandler(object sender, Janus.Windows.GridEX.EditingCellEventArgs e);
	public delegate void ColumnVisibleChangedHandler(object sender, ColumnActionEventArgs e);
	public delegate void ColumnMovedHandler(object sender, ColumnActionEventArgs e);
	public delegate void CategoryChangedHandler(object sender, string category);
}
