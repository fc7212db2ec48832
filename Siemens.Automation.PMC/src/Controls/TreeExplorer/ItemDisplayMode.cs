using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace Siemens.Automation.PMC.Controls.TreeExplorer
{
	/// <summary>
	/// Enumerates item caption display modes
	/// </summary>
	public enum ItemDisplayMode
	{
		/// <summary>
		/// Text
		/// </summary>
		Text,
		/// <summary>
		/// Name
		/// </summary>
		Name,
		/// <summary>
		/// Leaf
		/// </summary>
		Leaf
	}
}
