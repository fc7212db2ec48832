using System;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// The main window's dock and document layout, kept per user in DockManager.xml and
	/// DocumentManager.xml.
	/// </summary>
	internal class DockPanelHandler : DockPanelHandlerBase
	{
		internal DockPanelHandler(DockManager dockManager, DocumentManager documentManager)
			: base(dockManager, "DockManager.xml", documentManager)
		{
		}

		/// <summary>
		/// Saves the layout now and restores it when the returned object is disposed, so a change
		/// of language keeps the panel arrangement. Nothing is stored while initializing.
		/// </summary>
		internal IDisposable StoreLayout(bool isInitializing)
		{
			if (isInitializing)
			{
				return null;
			}
			Save();
			return new Disposable(() => Restore());
		}
	}
}
