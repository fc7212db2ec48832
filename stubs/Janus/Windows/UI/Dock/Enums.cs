// Stands in for the Janus WinForms controls: Janus.Windows.UI.Dock enumerations and event types.
using System;

namespace Janus.Windows.UI.Dock
{
	public enum ActiveCaptionMode { Default, Never, Client, InGroup, OnlyIfDockActive, Panels }

	public enum CaptionDoubleClickAction { AutoHide, Hide, ShowAutoHideWindow }

	public enum PanelCaptionDisplayMode { ActiveTabOnly, AutoHideText, UseFormatStyleCaption }

	public enum PanelDockStyle { Left, Right, Bottom = 3, Fill }

	public enum PanelGroupStyle { Default, Tab, OutlookNavigator, UI30 }

	[Flags]
	public enum PanelInnerAreaStyle { Control = 0, ControlClientArea = 1, ControlContainerIsVisible = 2, ControlPanel = 4, ContainerPanel = 512, Window = 1024, ControlsContainer = 8, FilledWithControlColor = 16, FlatBorder = 32, UseFormatStyle = 64, WhiteBackground = 128, Workplace = 256 }

	public enum PanelVisualStyle { Standard, OfficeXP, Office2003, Office2007, VisualStudio2005 }

	public enum ScrollMode { Always, Content, Continuous, Vertical }

	public enum PanelDockState { Docked, Floating }

	public enum TabDisplayMode { Never, HideTabs, Icon, ImageAndText, ShowImageAndText, Text }

	public delegate void PanelActionEventHandler(object sender, PanelActionEventArgs e);

	public delegate void GroupSelectedPanelChangedEventHandler(object sender, GroupSelectedPanelChangedEventArgs e);

	public delegate void PanelDragDropEventHandler(object sender, PanelDragDropEventArgs e);

	public class PanelActionEventArgs : EventArgs
	{
		public UIPanelBase Panel { get; }

		public PanelActionEventArgs(UIPanelBase panel)
		{
			Panel = panel;
		}
	}

	public class GroupSelectedPanelChangedEventArgs : EventArgs
	{
	}

	public class PanelDragDropEventArgs : EventArgs
	{
		public PanelDragDropEventArgs(UIPanelBase panel)
		{
			Panel = panel;
		}

		public UIPanelBase Panel { get; }

		public bool CanDrop { get; set; } = true;
	}
}
