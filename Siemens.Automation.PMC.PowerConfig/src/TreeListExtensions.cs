using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// The trees' selection, drag and context-menu helpers of the main window.
	/// </summary>
	internal static class TreeListExtensions
	{
		/// <summary>
		/// A plain right click on a node focuses it (keeping a selection it belongs to) and opens
		/// the menu at the mouse; true when the menu was opened.
		/// </summary>
		internal static bool ShowPopupMenuOnRightClick(this TreeList treeList, MouseEventArgs e, PopupMenu popupMenu)
		{
			if (e.Button != MouseButtons.Right || Control.ModifierKeys != Keys.None || treeList.State != TreeListState.Regular)
			{
				return false;
			}

			TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.Location);
			if (hitInfo.Node == null)
			{
				return false;
			}

			if (!hitInfo.Node.Selected)
			{
				treeList.Selection.Clear();
				hitInfo.Node.Selected = true;
			}
			treeList.FocusedNode = hitInfo.Node;
			popupMenu.ShowPopup(Control.MousePosition);
			return true;
		}

		/// <summary>
		/// The items of the selected nodes that are a T, in selection order.
		/// </summary>
		internal static IEnumerable<T> GetSelected<T>(this TreeList treeList) where T : class
		{
			return treeList.Selection.OfType<TreeListNode>().Select(x => x.GetItem<T>()).Where(x => x != null);
		}

		internal static T GetFirstSelected<T>(this TreeList treeList) where T : class
		{
			return treeList.GetSelected<T>().FirstOrDefault();
		}

		/// <summary>
		/// The tree node being dragged, or null when the drag carries none.
		/// </summary>
		internal static TreeListNode GetNode(this DragEventArgs e)
		{
			return e.Data != null ? e.Data.GetData(typeof(TreeListNode)) as TreeListNode : null;
		}

		/// <summary>
		/// The node itself and all its descendants, parents before their children.
		/// </summary>
		internal static IEnumerable<TreeListNode> GetAllNodes(this TreeListNode node)
		{
			yield return node;
			foreach (TreeListNode child in node.Nodes)
			{
				foreach (TreeListNode descendant in child.GetAllNodes())
				{
					yield return descendant;
				}
			}
		}

		/// <summary>
		/// A path longer than maxLength keeps its start and its file name with "..." between.
		/// </summary>
		internal static string ShrinkPath(this string path, int maxLength)
		{
			if (path == null || path.Length <= maxLength)
			{
				return path;
			}

			int tail = System.Math.Min(path.Length - path.LastIndexOfAny(new[] { '\\', '/' }), maxLength / 2);
			int head = maxLength - tail - 3;
			return path.Substring(0, System.Math.Max(head, 0)) + "..." + path.Substring(path.Length - tail);
		}
	}
}
