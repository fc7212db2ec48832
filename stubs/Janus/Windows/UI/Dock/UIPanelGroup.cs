// Stands in for the Janus WinForms controls: UIPanelGroup, a group of panels shown as tabs (Tab style, open panels only)
// or stacked (Default style, resized by splitters); raises SelectedPanelChanged.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
	public class UIPanelGroup : UIPanelBase
	{
		private readonly TabControl tabs = new TabControl { Dock = System.Windows.Forms.DockStyle.Fill };
		private UIPanelBase selectedPanel;
		private bool showingTabs;

		public UIPanelGroup()
		{
			Panels = new UIPanelCollection(null, this);
			tabs.SelectedIndexChanged += Tabs_SelectedIndexChanged;
		}

		public event PanelActionEventHandler SelectedPanelChanged;

		public UIPanelCollection Panels { get; }

		public PanelGroupStyle GroupStyle { get; set; }

		public bool StaticGroup { get; set; }

		public TabDisplayMode TabDisplay { get; set; }

		public TabDisplayMode AutoHideTabDisplay { get; set; }

		public PanelDockStyle DockStyle { get; set; }

		public UIPanelBase SelectedPanel
		{
			get { return selectedPanel; }
			set { Select(value); }
		}

		internal void Select(UIPanelBase panel)
		{
			// a closed panel has no tab to select
			if (selectedPanel == panel || GroupStyle != PanelGroupStyle.Default && panel != null && panel.Closed)
			{
				return;
			}
			selectedPanel = panel;
			if (panel?.Parent is TabPage tabPage)
			{
				tabs.SelectedTab = tabPage;
			}
			PanelActionEventArgs e = new PanelActionEventArgs(panel);
			SelectedPanelChanged?.Invoke(this, e);
			PanelManager?.OnGroupSelectedPanelChanged(this, panel);
		}

		private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!showingTabs && tabs.SelectedTab != null && tabs.SelectedTab.Controls.Count > 0)
			{
				Select((UIPanelBase)tabs.SelectedTab.Controls[0]);
			}
		}

		internal void Arrange(Func<Guid, int> sizeOf)
		{
			Controls.Clear();
			tabs.TabPages.Clear();
			foreach (UIPanelBase panel in Panels)
			{
				(panel as UIPanelGroup)?.Arrange(sizeOf);
			}
			if (GroupStyle == PanelGroupStyle.Default)
			{
				// the first fills what the others below it leave (docked last, in front); each other one is resized by a
				// splitter above it
				List<Control> list = new List<Control>();
				for (int num = 0; num < Panels.Count; num++)
				{
					UIPanelBase uIPanelBase = Panels[num];
					uIPanelBase.Dock = num == 0 ? System.Windows.Forms.DockStyle.Fill : System.Windows.Forms.DockStyle.Bottom;
					if (num > 0 && sizeOf(uIPanelBase.Id) > 0)
					{
						uIPanelBase.Height = sizeOf(uIPanelBase.Id);
					}
					if (num > 0)
					{
						list.Add(new Splitter { Dock = System.Windows.Forms.DockStyle.Bottom, MinSize = 20 });
					}
					list.Add(uIPanelBase);
				}
				Controls.AddRange(list.ToArray());
				return;
			}
			foreach (UIPanelBase item in Panels)
			{
				TabPage tabPage = new TabPage(item.Text);
				item.Dock = System.Windows.Forms.DockStyle.Fill;
				tabPage.Controls.Add(item);
				tabs.TabPages.Add(tabPage);
			}
			Controls.Add(tabs);
			ShowTabs();
		}

		// a closed panel has no tab
		internal void ShowTabs()
		{
			if (GroupStyle == PanelGroupStyle.Default)
			{
				return;
			}
			showingTabs = true;
			tabs.TabPages.Clear();
			foreach (UIPanelBase item in Panels)
			{
				if (!item.Closed && item.Parent is TabPage tabPage)
				{
					tabs.TabPages.Add(tabPage);
				}
			}
			showingTabs = false;
			if (selectedPanel?.Parent is TabPage selected && tabs.TabPages.Contains(selected))
			{
				tabs.SelectedTab = selected;
			}
		}
	}

	public class UIPanelCollection : Collection<UIPanelBase>
	{
		private readonly UIPanelManager manager;
		private readonly UIPanelGroup group;

		internal UIPanelCollection(UIPanelManager manager, UIPanelGroup group)
		{
			this.manager = manager;
			this.group = group;
		}

		protected override void InsertItem(int index, UIPanelBase item)
		{
			base.InsertItem(index, item);
			item.Group = group;
			item.PanelManager = manager ?? group?.PanelManager;
			if (item is UIPanelGroup uIPanelGroup)
			{
				foreach (UIPanelBase panel in uIPanelGroup.Panels)
				{
					panel.PanelManager = item.PanelManager;
				}
			}
		}
	}
}
