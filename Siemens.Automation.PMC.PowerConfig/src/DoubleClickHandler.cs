using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// A double click on an item of a project tree opens it in a workspace of its own.
	/// </summary>
	internal class DoubleClickHandler : IDisposable
	{
		private readonly TreeList m_TreeList;

		internal DoubleClickHandler(TreeList treeList)
		{
			m_TreeList = treeList;
			m_TreeList.MouseDoubleClick += OnMouseDoubleClick;
		}

		public void Dispose()
		{
			m_TreeList.MouseDoubleClick -= OnMouseDoubleClick;
		}

		private void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			TreeListHitInfo hitInfo = m_TreeList.CalcHitInfo(e.Location);
			var handle = hitInfo.Node != null ? hitInfo.Node.GetItem<IProjectItemHandle>() : null;
			if (handle != null)
			{
				CommandProcessor.Instance.Do(new CommandOpenItem(handle));
			}
		}
	}
}
