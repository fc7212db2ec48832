// Written from its callers (PconfController.GetPropertyPanelControl, PconfTreePresenter) and from Entity, which only it
// uses: shows the parameters of the selected device, module or project in a property grid and writes edits back.
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Presenter of the property panel.
	/// </summary>
	public class PconfPropPresenter : PconfBasePresenter
	{
		private PropertyGrid view = new PropertyGrid();
		private Entity entity;

		public PconfPropPresenter()
		{
			view.Dock = DockStyle.Fill;
			view.ToolbarVisible = false;
		}

		public Control View
		{
			get { return view; }
		}

		protected override void pconfController_TreeViewSelectionChanged(object sender, TreeViewEventArgs e)
		{
			base.pconfController_TreeViewSelectionChanged(sender, e);
			ReleaseEntity();

			BaseNode node = e.Node == null ? null : e.Node.Tag as BaseNode;
			if (node == null)
				return;

			IDeviceParameterProvider provider = null;
			if (DeviceConfig != null)
				provider = DeviceConfig.ParameterProvider;
			else if (DeviceModuleConfig != null)
				provider = DeviceModuleConfig.ParameterProvider;

			if (provider != null)
				entity = new Entity(provider);
			else if (node.Data is Project)
				entity = new Entity((Project)node.Data);
			else
				return;

			entity.SetValue += new Entity_SetValueEventDelegate(entity_SetValue);
			entity.Changed += new Entity_ChangedEventDelegate(entity_Changed);
			view.SelectedObject = entity.PropertyTable;
		}

		protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e)
		{
			ReleaseEntity();
		}

		private void ReleaseEntity()
		{
			if (entity != null)
			{
				entity.SetValue -= new Entity_SetValueEventDelegate(entity_SetValue);
				entity.Changed -= new Entity_ChangedEventDelegate(entity_Changed);
				entity.Unregister();
				entity = null;
			}
			view.SelectedObject = null;
		}

		private void entity_SetValue(object sender, EntitySetValueEventArgs e)
		{
			SetDeviceParameter(e.Provider, e.PropertyName, e.NewValue);
		}

		private void entity_Changed(object sender, EventArgs e)
		{
			// an upload raises it on its action thread; the grid is refreshed on its own thread, for the entity still shown
			if (view.InvokeRequired)
			{
				view.BeginInvoke(new Entity_ChangedEventDelegate(entity_Changed), sender, e);
				return;
			}
			if (sender == entity)
				view.SelectedObject = entity.PropertyTable;
		}
	}
}
