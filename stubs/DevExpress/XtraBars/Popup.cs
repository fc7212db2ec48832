// Stands in for DevExpress.XtraBars.PopupMenu and PopupControlContainer (DevExpress WinForms suite): a context menu
// built from bar item links, and a panel shown as a drop-down.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class MenuAppearance
    {
        public AppearanceObject HeaderItemAppearance { get; } = new AppearanceObject();
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private readonly BarItemLinkCollection m_ItemLinks = new BarItemLinkCollection();
        private ContextMenuStrip m_Shown;

        public PopupMenu() { LinksPersistInfo = new LinksInfo(m_ItemLinks); m_ItemLinks.Owner = this; }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }

        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public LinksInfo LinksPersistInfo { get; }
        public BarItemLinkCollection ItemLinks => m_ItemLinks;
        public MenuAppearance MenuAppearance { get; } = new MenuAppearance();
        public bool AllowRibbonQATMenu { get; set; }
        public bool Visible => m_Shown != null && m_Shown.Visible;

        public BarItemLink AddItem(BarItem item) => m_ItemLinks.Add(item);

        internal ContextMenuStrip CreateStrip()
        {
            var strip = new ContextMenuStrip();
            strip.Opening += (s, e) =>
            {
                var args = new CancelEventArgs();
                BeforePopup?.Invoke(this, args);
                if (args.Cancel) { e.Cancel = true; return; }
                m_ItemLinks.Fill(strip.Items, true);
                Popup?.Invoke(this, EventArgs.Empty);
                e.Cancel = strip.Items.Count == 0;
            };
            strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            return strip;
        }

        public void ShowPopup(Point screenPoint)
        {
            HidePopup();
            m_Shown = CreateStrip();
            m_Shown.Show(screenPoint);
        }

        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            Manager = manager;
            ShowPopup(screenPoint);
        }

        public void HidePopup() => m_Shown?.Close();
    }

    public class PopupControlContainer : Panel, ISupportInitialize
    {
        private ToolStripDropDown m_DropDown;
        public PopupControlContainer() { Visible = false; }
        public PopupControlContainer(IContainer container) : this() { container?.Add(this); }
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public BarManager Manager { get; set; }
        public Size FormMinimumSize { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public bool ShowSizeGrip { get; set; }
        public void HidePopup() => m_DropDown?.Close();
        public void BeginInit() { }
        public void EndInit() { }

        // The container drops down at the point (screen) in a drop-down of its own: Popup is raised as it opens, so its
        // owner fills it then, and CloseUp once it closed.
        public void ShowPopup(Point screenPoint) => ShowPopup(Manager, screenPoint);

        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            if (m_DropDown == null)
            {
                Parent?.Controls.Remove(this);
                Visible = true;
                m_DropDown = new ToolStripDropDown { Padding = Padding.Empty };
                m_DropDown.Items.Add(new ToolStripControlHost(this) { AutoSize = false, Margin = Padding.Empty, Size = new Size(Math.Max(Width, FormMinimumSize.Width), Math.Max(Height, FormMinimumSize.Height)) });
                m_DropDown.Opening += (s, e) => Popup?.Invoke(this, EventArgs.Empty);
                m_DropDown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            }
            m_DropDown.Show(screenPoint);
        }
    }
}
