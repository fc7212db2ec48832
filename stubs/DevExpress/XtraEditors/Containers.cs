// Stands in for the DevExpress.XtraEditors forms, panels, labels, buttons and list boxes (DevExpress WinForms suite),
// built on their plain Windows Forms counterparts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }

    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int ScrollBarSmallChange { get => VerticalScroll.SmallChange; set => VerticalScroll.SmallChange = value; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class GroupControl : PanelControl
    {
        public GroupControl() { Padding = new Padding(2, 20, 2, 2); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(4, 3), ForeColor);
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool LineVisible { get; set; }
        public object StyleController { get; set; }
        public string ToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
    }

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object StyleController { get; set; }
        public string ToolTip { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public new ImageLocation ImageLocation { get; set; }
    }

    public class VScrollBar : System.Windows.Forms.VScrollBar { public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(); }

    public class SplitGroupPanel : Panel
    {
    }

    public class SplitContainerControl : Control, ISupportInitialize
    {
        private readonly SplitContainer m_Split = new SplitContainer { Dock = DockStyle.Fill };
        public void BeginInit() { }
        public void EndInit() { }
        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            m_Split.Panel1.Controls.Add(Panel1);
            m_Split.Panel2.Controls.Add(Panel2);
            Controls.Add(m_Split);
        }
        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public bool Horizontal { get => m_Split.Orientation == Orientation.Vertical; set => m_Split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        // a position the control is still too small for is taken once it is laid out
        private int m_PendingPosition;
        public int SplitterPosition { get => m_Split.SplitterDistance; set { if (value > 0) try { m_Split.SplitterDistance = value; } catch (InvalidOperationException) { } m_PendingPosition = m_Split.SplitterDistance == value ? 0 : value; } }
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (m_PendingPosition > 0 && m_Split.Width > m_PendingPosition + m_Split.Panel2MinSize) SplitterPosition = m_PendingPosition;
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public object StyleController { get; set; }
        public bool HotTrackItems { get; set; }
        public HotTrackSelectMode HotTrackSelectMode { get; set; }
    }

    public enum HighlightStyle { Default, Standard }

    public class ImageListBoxControl : ListBoxControl
    {
        public int HotItemIndex => PointToClient(Cursor.Position) is Point p ? IndexFromPoint(p) : -1;
    }

    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
        public CheckedListBoxControl()
        {
            base.ItemCheck += (s, e) =>
            {
                // an item ticked in the box holds its new state, as the code reads it from the item
                if (base.Items[e.Index] is CheckedListBoxItem item) item.CheckState = e.NewValue;
                BeginInvokeSafe(() => ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(e.Index, GetItemCheckState(e.Index))));
            };
        }
        private void BeginInvokeSafe(Action action) { if (IsHandleCreated) BeginInvoke(action); else action(); }
        public new BorderStyles BorderStyle { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool ShowFocusRect { get; set; }
        public new CheckedListBoxItemCollection Items => new CheckedListBoxItemCollection(this);
    }

    public class CheckedListBoxItemCollection
    {
        private readonly CheckedListBox m_Box;
        internal CheckedListBoxItemCollection(CheckedListBox box) { m_Box = box; }
        public int Count => m_Box.Items.Count;
        public CheckedListBoxItem this[int index] => (CheckedListBoxItem)m_Box.Items[index];
        public void Add(object value) => Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value));
        public void Add(object value, bool isChecked) => Add(new CheckedListBoxItem(value, isChecked));
        public void Add(CheckedListBoxItem item) => m_Box.Items.Add(item, item.CheckState);
        public void AddRange(CheckedListBoxItem[] items) { foreach (var i in items) Add(i); }
        public void Clear() => m_Box.Items.Clear();
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning }
}
