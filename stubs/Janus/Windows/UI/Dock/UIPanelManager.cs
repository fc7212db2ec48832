// Stands in for the Janus WinForms controls: UIPanelManager, docks its panels on the container control
// from the dock infos it is given and raises the panel events. A docked panel is resized by the splitter along its
// inner edge; one dragged by its caption raises DraggingPanel and, where it may be dropped, docks at the container's
// edge nearest the pointer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.UI.Dock
{
	public class UIPanelManager : Component, ISupportInitialize
	{
		private readonly Dictionary<Guid, PanelDockStyle> docks = new Dictionary<Guid, PanelDockStyle>();
		private readonly Dictionary<Guid, int> sizes = new Dictionary<Guid, int>();
		private readonly Dictionary<Guid, bool> shown = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, PanelGroupStyle> groupStyles = new Dictionary<Guid, PanelGroupStyle>();
		private readonly Dictionary<UIPanelBase, Splitter> splitters = new Dictionary<UIPanelBase, Splitter>();

		public UIPanelManager()
		{
			Panels = new UIPanelCollection(this, null);
			DefaultPanelSettings = new PanelSettings();
			BuiltInTexts = new Dictionary<PanelsBuiltInText, string>();
		}

		public UIPanelManager(IContainer container)
			: this()
		{
			container?.Add(this);
		}

		public event PanelActionEventHandler PanelClosedChanged;

		public event GroupSelectedPanelChangedEventHandler GroupSelectedPanelChanged;

		public event PanelDragDropEventHandler DraggingPanel;

		public UIPanelCollection Panels { get; }

		public PanelSettings DefaultPanelSettings { get; }

		public Dictionary<PanelsBuiltInText, string> BuiltInTexts { get; }

		public Control ContainerControl { get; set; }

		public string ColorScheme { get; set; }

		public ImageList ImageList { get; set; }

		public ImageList LargeImageList { get; set; }

		public VisualStyleManager VisualStyleManager { get; set; }

		public int SplitterSize { get; set; }

		public bool AllowPanelResize { get; set; }

		public void LoadLayoutFile(System.IO.Stream stream)
		{
		}

		public void SaveLayoutFile(System.IO.Stream stream)
		{
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void BeginPanelInfo()
		{
		}

		public void AddDockPanelInfo(Guid id, PanelDockStyle dockStyle, Size size, bool visible)
		{
			AddDockPanelInfo(id, PanelGroupStyle.Default, dockStyle, false, size, visible);
		}

		public void AddDockPanelInfo(Guid id, PanelGroupStyle groupStyle, PanelDockStyle dockStyle, bool selected, Size size, bool visible)
		{
			docks[id] = dockStyle;
			groupStyles[id] = groupStyle;
			sizes[id] = dockStyle == PanelDockStyle.Left || dockStyle == PanelDockStyle.Right ? size.Width : size.Height;
			shown[id] = visible;
		}

		public void AddDockPanelInfo(Guid id, Guid groupId, int size, bool visible)
		{
			sizes[id] = size;
			shown[id] = visible;
		}

		public void AddFloatingPanelInfo(Guid id, Point location, Size size, bool visible)
		{
		}

		public void AddFloatingPanelInfo(Guid id, PanelGroupStyle groupStyle, bool selected, Point location, Size size, bool visible)
		{
		}

		public void AddFloatingPanelInfo(Guid id, Guid groupId, int size, bool visible)
		{
		}

		public void EndPanelInfo()
		{
			Control fill = null;
			foreach (UIPanelBase item in Panels)
			{
				if (item is UIPanelGroup uIPanelGroup)
				{
					// a group's style comes with its panel info (the designer sets GroupStyle only after it)
					if (groupStyles.TryGetValue(item.Id, out PanelGroupStyle style))
						uIPanelGroup.GroupStyle = style;
					uIPanelGroup.Arrange(id => sizes.TryGetValue(id, out int value) ? value : 0);
				}
				if (!docks.TryGetValue(item.Id, out PanelDockStyle value2))
				{
					continue;
				}
				item.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), value2.ToString());
				if (value2 == PanelDockStyle.Left || value2 == PanelDockStyle.Right)
				{
					item.Width = sizes[item.Id];
				}
				else if (value2 != PanelDockStyle.Fill)
				{
					item.Height = sizes[item.Id];
				}
				ContainerControl?.Controls.Add(item);
				ContainerControl?.Controls.SetChildIndex(item, 0);
				if (value2 == PanelDockStyle.Fill)
				{
					fill = item;
				}
				else if (ContainerControl != null)
				{
					Splitter splitter = new Splitter { Dock = item.Dock, MinSize = 20 };
					splitters[item] = splitter;
					ContainerControl.Controls.Add(splitter);
					ContainerControl.Controls.SetChildIndex(splitter, 0);
					splitter.Visible = item.Visible;
					item.VisibleChanged += delegate { splitter.Visible = item.Visible; };
				}
			}
			if (fill != null)
			{
				ContainerControl?.Controls.SetChildIndex(fill, 0);
			}
			foreach (KeyValuePair<Guid, bool> item2 in shown)
			{
				UIPanelBase uIPanelBase = Find(Panels, item2.Key);
				if (uIPanelBase != null && !item2.Value)
				{
					uIPanelBase.Closed = true;
				}
			}
		}

		private static UIPanelBase Find(IEnumerable<UIPanelBase> panels, Guid id)
		{
			foreach (UIPanelBase item in panels)
			{
				if (item.Id == id)
				{
					return item;
				}
				UIPanelBase uIPanelBase = item is UIPanelGroup uIPanelGroup ? Find(uIPanelGroup.Panels, id) : null;
				if (uIPanelBase != null)
				{
					return uIPanelBase;
				}
			}
			return null;
		}

		// a panel dropped after a drag by its caption
		internal void DropPanel(UIPanelBase panel, Point screenPoint)
		{
			PanelDragDropEventArgs e = new PanelDragDropEventArgs(panel);
			DraggingPanel?.Invoke(this, e);
			if (!e.CanDrop || ContainerControl == null || !splitters.TryGetValue(panel, out Splitter splitter))
			{
				return;
			}
			Point point = ContainerControl.PointToClient(screenPoint);
			Size size = ContainerControl.ClientSize;
			int right = size.Width - point.X, bottom = size.Height - point.Y;
			DockStyle dock = point.X <= right && point.X <= bottom ? DockStyle.Left : right <= bottom ? DockStyle.Right : DockStyle.Bottom;
			if (dock != DockStyle.Bottom && panel.Dock == DockStyle.Bottom)
			{
				panel.Width = panel.Height;
			}
			else if (dock == DockStyle.Bottom && panel.Dock != DockStyle.Bottom)
			{
				panel.Height = Math.Min(panel.Width, size.Height / 3);
			}
			panel.Dock = dock;
			splitter.Dock = dock;
			// the innermost panel on its edge, beside the filling one
			ContainerControl.Controls.SetChildIndex(panel, 1);
			ContainerControl.Controls.SetChildIndex(splitter, 1);
		}

		internal void OnPanelClosedChanged(UIPanelBase panel)
		{
			PanelClosedChanged?.Invoke(this, new PanelActionEventArgs(panel));
		}

		internal void OnGroupSelectedPanelChanged(UIPanelGroup group, UIPanelBase panel)
		{
			GroupSelectedPanelChanged?.Invoke(this, new GroupSelectedPanelChangedEventArgs());
		}
	}

	public enum PanelsBuiltInText { AutoHideButtonToolTipText, CloseButtonToolTipText }

	public class PanelSettings
	{
		public PanelInnerAreaStyle InnerAreaStyle { get; set; }

		public TabStateStyles TabStateStyles { get; } = new TabStateStyles();

		public bool BorderCaption { get; set; }

		public bool BorderPanel { get; set; }

		public bool CaptionVisible { get; set; }

		public bool CloseButtonVisible { get; set; }

		public bool AutoHideButtonVisible { get; set; }

		public CaptionDoubleClickAction CaptionDoubleClickAction { get; set; }
	}

	public class TabStateStyles
	{
		public FormatStyle FormatStyle { get; } = new FormatStyle();
	}


}
