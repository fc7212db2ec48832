using System;
using System.ComponentModel;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// The system trace panel: every trace of the feedback handler becomes a row of the grid; the
	/// newest row is focused, and a warning or error shows the panel when it is hidden.
	/// </summary>
	internal class SystemTrace : ITrace
	{
		private readonly BindingList<TraceMessage> m_TraceMessages;
		private readonly DockPanel m_DockPanel;
		private readonly GridControl m_GridControl;

		internal SystemTrace(BindingList<TraceMessage> traceMessages, DockPanel dockPanel, GridControl gridControl)
		{
			m_TraceMessages = traceMessages;
			m_DockPanel = dockPanel;
			m_GridControl = gridControl;
		}

		public void Trace(Func<string> createMessage, Action selectedAction, Action doubleClickAction, Func<TraceMessageType> messageType)
		{
			var traceMessage = new TraceMessage(createMessage, selectedAction, doubleClickAction, messageType);
			m_TraceMessages.Add(traceMessage);

			if (traceMessage.Type != TraceMessageType.Information && m_DockPanel.Visibility == DockVisibility.Hidden)
			{
				m_DockPanel.Show();
			}

			var gridView = m_GridControl.MainView as GridView;
			if (gridView != null)
			{
				gridView.FocusedRowHandle = gridView.GetRowHandle(m_TraceMessages.Count - 1);
			}
		}
	}
}
