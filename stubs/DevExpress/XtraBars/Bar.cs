// Stands in for DevExpress.XtraBars.Bar and its dock controls (DevExpress WinForms suite): a bar is a
// MenuStrip, StatusStrip or ToolStrip placed in the manager's dock control on its side.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawBorder { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool DrawSizeGrip { get; set; }
    }

    public class Bar
    {
        private readonly BarItemLinkCollection m_ItemLinks = new BarItemLinkCollection();
        private ToolStrip m_Strip;
        private bool m_Visible = true;
        private int m_Merged;

        public Bar()
        {
            LinksPersistInfo = new LinksInfo(m_ItemLinks);
            m_ItemLinks.Owner = this;
            m_ItemLinks.Changed += (s, e) => Fill();
        }

        public Bar(BarManager manager, string name) : this()
        {
            BarName = name;
            Text = name;
            manager?.Bars.Add(this);
        }

        public BarManager Manager { get; set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public int Offset { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
        public LinksInfo LinksPersistInfo { get; }
        public BarItemLinkCollection ItemLinks => m_ItemLinks;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool IsMainMenu => Manager?.MainMenu == this;
        public bool IsStatusBar => Manager?.StatusBar == this;

        public bool Visible
        {
            get => m_Visible;
            set { m_Visible = value; if (m_Strip != null) m_Strip.Visible = value; }
        }
        internal void CloseDropDowns() { if (m_Strip != null) foreach (ToolStripItem item in m_Strip.Items) (item as ToolStripDropDownItem)?.HideDropDown(); }
        public void Merge(Bar bar) { foreach (var link in bar.ItemLinks.ToList()) { m_ItemLinks.Add(link.Item, link.BeginGroup); m_Merged++; } }
        public void UnMerge() { for (; m_Merged > 0; m_Merged--) m_ItemLinks.Remove(m_ItemLinks[m_ItemLinks.Count - 1]); }
        public void Reset() { }

        internal void Build()
        {
            Control host = DockStyle == BarDockStyle.Standalone ? StandaloneBarDockControl : (Control)Manager?.FindDockControl(ToDock(DockStyle));
            if (host == null && Manager?.Form != null && DockStyle != BarDockStyle.Standalone) host = Manager.Form;
            if (host == null) return;
            if (m_Strip == null)
            {
                m_Strip = IsMainMenu ? new MenuStrip() : IsStatusBar ? new StatusStrip() : new ToolStrip();
                m_Strip.Dock = DockStyle == BarDockStyle.Bottom || IsStatusBar ? System.Windows.Forms.DockStyle.Bottom
                    : DockStyle == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left
                    : DockStyle == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right : System.Windows.Forms.DockStyle.Top;
                m_Strip.Text = Text;
                m_Strip.Visible = m_Visible;
                // Mono closes the drop-downs of a bar's items on a pick or a click elsewhere, but not its overflow's
                var overflow = m_Strip.OverflowButton.DropDown;
                var closer = new OverflowCloser { DropDown = overflow };
                overflow.ItemClicked += (s, e) => overflow.Close(ToolStripDropDownCloseReason.ItemClicked);
                overflow.Opened += (s, e) => Application.AddMessageFilter(closer);
                overflow.Closed += (s, e) => Application.RemoveMessageFilter(closer);
                host.Controls.Add(m_Strip);
                if (host is BarDockControl dock) dock.Fit();
            }
            Fill();
        }

        private void Fill()
        {
            if (m_Strip == null) return;
            // filled in one layout: the bar keeps its height, so the views below it don't move or lose their scroll position
            m_Strip.SuspendLayout();
            m_ItemLinks.Fill(m_Strip.Items, IsMainMenu);
            m_Strip.ResumeLayout();
        }

        // a press on a window other than the overflow's closes the overflow; one on its arrow does only that
        private class OverflowCloser : IMessageFilter
        {
            public ToolStripDropDown DropDown;
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != 0x201 && m.Msg != 0x204 && m.Msg != 0x207 || m.HWnd == DropDown.Handle) return false;
                DropDown.Close(ToolStripDropDownCloseReason.AppClicked);
                var arrow = DropDown.OwnerItem;
                return m.HWnd == arrow.Owner.Handle && arrow.Bounds.Contains(arrow.Owner.PointToClient(Control.MousePosition));
            }
        }

        private static DockStyle ToDock(BarDockStyle style) =>
            style == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom
            : style == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left
            : style == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right : System.Windows.Forms.DockStyle.Top;
    }

    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public BarManager Manager { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        internal void Fit()
        {
            if (Dock == System.Windows.Forms.DockStyle.Top || Dock == System.Windows.Forms.DockStyle.Bottom)
                Height = Controls.Cast<Control>().Sum(c => c.Height);
        }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        // Empty until a bar docks in it (Fit), so a panel holding one without a bar shows its other controls.
        public StandaloneBarDockControl() { AutoSize = false; Height = 0; }
    }
}
