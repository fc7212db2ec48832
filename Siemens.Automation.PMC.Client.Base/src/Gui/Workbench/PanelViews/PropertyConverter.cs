// Written from its callers (the [TypeConverter] of PropertyTable, PropUnit and 031 PconfPropertyTable): nested tables expand in the grid.
using System.ComponentModel;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Shows an object as an expandable entry of the property grid.
    /// </summary>
    public class PropertyConverter : ExpandableObjectConverter
    {
    }
}
