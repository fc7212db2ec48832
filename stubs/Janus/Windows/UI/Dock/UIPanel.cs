// Stands in for the Janus WinForms controls: UIPanelBase and UIPanel, a dockable panel that shows and hides
// (Closed), holds its controls in an UIPanelInnerContainer and is dragged by its caption.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
	public class UIPanelBase : Control, ISupportInitialize
	{
		private bool closed;

		public Guid Id { get; set; }

		public UIPanelManager PanelManager { get; internal set; }

		public UIPanelGroup Group { get; internal set; }

		public bool Closed
		{
			get { return closed; }
			set
			{
				if (closed != value)
				{
					closed = value;
					Visible = !value;
					Group?.ShowTabs();
					PanelManager?.OnPanelClosedChanged(this);
				}
			}
		}

		public bool AutoHide { get; set; }

		public InheritableBoolean CaptionVisible { get; set; }

		public bool ContainerCaption { get; set; }

		public UIPanelCaptionContainer ContainerCaptionControl { get; set; }

		public Size FloatingSize { get; set; }

		public Point FloatingLocation { get; set; }

		public PanelDockState DockState => PanelDockState.Docked;

		public InheritableBoolean CloseButtonVisible { get; set; }

		public InheritableBoolean AutoHideButtonVisible { get; set; }

		public InheritableBoolean AllowPanelDrag { get; set; }

		public InheritableBoolean AllowPanelDrop { get; set; }

		public InheritableBoolean BorderPanel { get; set; }

		public PanelCaptionDisplayMode CaptionDisplayMode { get; set; }

		public CaptionDoubleClickAction CaptionDoubleClickAction { get; set; }

		public ActiveCaptionMode ActiveCaptionMode { get; set; }

		public PanelInnerAreaStyle InnerAreaStyle { get; set; }

		public new void Show()
		{
			Closed = false;
			Group?.Select(this);
		}

		public void Activate()
		{
			Show();
			Focus();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UIPanel : UIPanelBase
	{
		private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
		private UIPanelInnerContainer innerContainer;

		private Point? pressed;
		private bool dragging;

		public UIPanel()
		{
			Controls.Add(caption);
			// dragged by its caption, the panel goes to its manager
			caption.MouseDown += delegate(object sender, MouseEventArgs e) { pressed = e.Button == MouseButtons.Left ? e.Location : (Point?)null; dragging = false; };
			caption.MouseMove += delegate(object sender, MouseEventArgs e) { dragging |= pressed != null && (Math.Abs(e.X - pressed.Value.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - pressed.Value.Y) > SystemInformation.DragSize.Height); };
			caption.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				if (dragging)
				{
					PanelManager?.DropPanel(this, caption.PointToScreen(e.Location));
				}
				pressed = null;
				dragging = false;
			};
		}

		protected override void OnTextChanged(EventArgs e)
		{
			caption.Text = Text;
			base.OnTextChanged(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			caption.Visible = Group == null && CaptionVisible != InheritableBoolean.False;
			base.OnParentChanged(e);
		}

		public UIPanelInnerContainer InnerContainer
		{
			get { return innerContainer; }
			set
			{
				innerContainer = value;
				innerContainer.Dock = DockStyle.Fill;
				Controls.Add(innerContainer);
				innerContainer.BringToFront();
			}
		}
	}

	public class UIPanelInnerContainer : Panel
	{
	}

	public class UIPanelCaptionContainer : Panel
	{
		public UIPanel Panel { get; set; }
	}
}
