// Stands in for DevExpress.XtraLayout (LayoutControl and its items) of the DevExpress WinForms suite: the controls keep
// the places the designer gives them (right of a caption as wide as its text needs, unless its size is custom), moved up
// by the room of the hidden items above them in their column (an item alone in its row fills it); items carry the layout
// settings and hide their control when made invisible; a change of an item's text or visibility lays the items out again
// and redraws their captions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, SupportVertAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
    public enum SplitterItemResizeMode { Default, OnlyParent, AllSiblings }

    public class OptionsItemText { public int TextToControlDistance { get; set; } }
    public class OptionsPrintBase { public AppearanceObject AppearanceGroupCaption { get; } = new AppearanceObject(); public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject(); }
    public class OptionsCustomizationForm { public bool AllowHandleDeleteKey { get; set; } public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; } }
    public class OptionsView { public bool UseDefaultDragAndDropRendering { get; set; } }

    public class TabPageAppearance
    {
        public AppearanceObject PageClient { get; } = new AppearanceObject();
        public AppearanceObject Header { get; } = new AppearanceObject();
    }

    public class LayoutAppearanceCollection
    {
        public AppearanceObject Control { get; } = new AppearanceObject();
        public AppearanceObject DisabledLayoutItem { get; } = new AppearanceObject();
        public AppearanceObject DisabledLayoutGroupCaption { get; } = new AppearanceObject();
    }

    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private LayoutVisibility m_Visibility;
        private string m_Text;
        public string Name { get; set; }
        public string Text { get => m_Text; set { m_Text = value; OnChanged(); } }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; }
        public DevExpress.XtraLayout.Utils.Padding Padding { get; set; }
        public DevExpress.XtraLayout.Utils.Padding Spacing { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public bool AllowHotTrack { get; set; } = true;
        public bool TrimClientAreaToControl { get; set; }
        public int BestFitWeight { get; set; } = 100;
        public int ImageToTextDistance { get; set; }
        public object Tag { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public LayoutControlGroup Parent { get; internal set; }
        public LayoutVisibility Visibility { get => m_Visibility; set { m_Visibility = value; OnVisibilityChanged(); OnChanged(); } }
        public bool IsHidden => m_Visibility == LayoutVisibility.Never;
        protected virtual void OnVisibilityChanged() { }

        /// <summary>The layout control places its items again and redraws their captions.</summary>
        private void OnChanged()
        {
            BaseLayoutItem root = this;
            while (root.Parent != null) root = root.Parent;
            var control = (root as LayoutControlGroup)?.Owner;
            if (control == null || !control.IsHandleCreated || control.IsDisposed || control.InvokeRequired) return;
            control.PerformLayout();
            control.Invalidate();
        }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control m_Control;
        public LayoutControlItem() { }
        public Control Control { get => m_Control; set { m_Control = value; OnVisibilityChanged(); } }
        public ContentAlignment ControlAlignment { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get => m_Control == null || m_Control.Enabled; set { if (m_Control != null) m_Control.Enabled = value; } }
        protected override void OnVisibilityChanged() { if (m_Control != null) m_Control.Visible = !IsHidden; }
    }

    public class EmptySpaceItem : BaseLayoutItem { }
    public class SimpleSeparator : BaseLayoutItem { }
    public class SimpleLabelItem : BaseLayoutItem { }
    public class SplitterItem : BaseLayoutItem { public SplitterItemResizeMode ResizeMode { get; set; } }

    public class LayoutItemCollection : List<BaseLayoutItem>
    {
        private readonly LayoutControlGroup m_Owner;
        internal LayoutItemCollection(LayoutControlGroup owner) { m_Owner = owner; }
        public new void Add(BaseLayoutItem item) { item.Parent = m_Owner; base.Add(item); }
        public new void AddRange(IEnumerable<BaseLayoutItem> items) { foreach (var i in items) Add(i); }
        public BaseLayoutItem this[string name] => Find(i => i.Name == name);
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        private bool m_Expanded = true;
        public LayoutControlGroup() { Items = new LayoutItemCollection(this); }
        public event EventHandler Click;
        public LayoutItemCollection Items { get; }
        internal LayoutControl Owner { get; set; }
        public int CaptionImageIndex { get; set; } = -1;
        public Image CaptionImage { get; set; }
        public DevExpress.XtraLayout.Utils.Padding CaptionImagePadding { get; set; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public DevExpress.Utils.Controls.ExpandButtonMode ExpandButtonMode { get; set; }
        public bool ExpandButtonVisible { get; set; }
        public bool ExpandOnDoubleClick { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public GroupElementLocation HeaderButtonsLocation { get; set; }
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public TabPageAppearance AppearanceTabPage { get; } = new TabPageAppearance();
        public bool Expanded { get => m_Expanded; set { m_Expanded = value; foreach (var i in Items) if (i is LayoutControlItem ci && ci.Control != null) ci.Control.Visible = value && !ci.IsHidden; } }
        protected override void OnVisibilityChanged() { if (Items != null) foreach (var i in Items) if (i is LayoutControlItem ci && ci.Control != null) ci.Control.Visible = !IsHidden && !ci.IsHidden; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControl : ContainerControl, ISupportInitialize
    {
        private LayoutControlGroup m_Root;
        public LayoutControl() { Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false }; AutoScroll = true; }
        public LayoutControlGroup Root { get => m_Root; set { m_Root = value; if (value != null) value.Owner = this; } }
        public bool AllowCustomization { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsPrintBase OptionsPrint { get; } = new OptionsPrintBase();
        public LayoutAppearanceCollection Appearance { get; } = new LayoutAppearanceCollection();
        public object Images { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
        public void BestFit() { }
        public void SaveLayoutToStream(Stream stream) { }
        public void RestoreLayoutFromStream(Stream stream) { }

        /// <summary>Each item's control takes the item's place (inside its groups), right of the item's caption (below it for a caption on top).</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (Root != null) Place(Root, new Point(AutoScrollPosition.X, AutoScrollPosition.Y), null);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Root != null) Place(Root, new Point(AutoScrollPosition.X, AutoScrollPosition.Y), e.Graphics);
        }

        private void Place(LayoutControlGroup group, Point origin, Graphics captions)
        {
            if (group.IsHidden) return;
            origin.Offset(group.Location);
            if (group.GroupBordersVisible)
            {
                if (captions != null) TextRenderer.DrawText(captions, group.Text, Font, origin, ForeColor);
                origin.Offset(0, Font.Height + 4);
            }
            foreach (var item in group.Items)
            {
                int y = origin.Y + item.Location.Y - FreedRows(group, item);
                if (item is LayoutControlGroup inner) Place(inner, new Point(origin.X, y - inner.Location.Y), captions);
                else if (item is LayoutControlItem ci && !ci.IsHidden && ci.Control != null && ci.Control.Parent == this && !ci.Size.IsEmpty)
                {
                    int text = ci.TextVisible && !string.IsNullOrEmpty(ci.Text) ? (ci.TextAlignMode == TextAlignModeItem.CustomSize ? ci.TextSize.Width : Math.Max(ci.TextSize.Width, TextRenderer.MeasureText(ci.Text, Font).Width)) + 5 : 0;
                    int top = text > 0 && ci.TextLocation == Locations.Top ? ci.TextSize.Height + ci.TextToControlDistance : 0;
                    if (top > 0) text = 0;
                    if (captions != null && (text > 0 || top > 0)) TextRenderer.DrawText(captions, ci.Text, Font, new Point(origin.X + ci.Location.X, top > 0 ? y : y + 3), ForeColor);
                    else if (captions == null) ci.Control.Bounds = new Rectangle(origin.X + ci.Location.X + text, y + top, Math.Max(Width(group, ci) - text, 10), ci.Size.Height - FreedBeside(group, ci) - top);
                }
            }
        }

        /// <summary>An item with nothing right of it in its rows reaches to the right edge of its group's items, as the real layout fills each row.</summary>
        private static int Width(LayoutControlGroup group, BaseLayoutItem item)
        {
            int right = item.Location.X + item.Size.Width, edge = right;
            foreach (var other in group.Items)
            {
                if (other.Location.X >= right && other.Location.Y < item.Location.Y + item.Size.Height && item.Location.Y < other.Location.Y + other.Size.Height) return item.Size.Width;
                edge = Math.Max(edge, other.Location.X + other.Size.Width);
            }
            return edge - item.Location.X;
        }

        /// <summary>The rows of an item with custom size constraints that only hidden items beside it take: it gives them up, down to its least height, as the real layout shrinks the row.</summary>
        private static int FreedBeside(LayoutControlGroup group, BaseLayoutItem item)
        {
            int freed = 0;
            for (int y = item.Location.Y; y < item.Location.Y + item.Size.Height && item.SizeConstraintsType == SizeConstraintsType.Custom; y++)
            {
                bool hidden = false, shown = false;
                foreach (var other in group.Items)
                    if (other != item && other.Location.Y <= y && y < other.Location.Y + other.Size.Height)
                        if (HiddenAt(other, y)) hidden = true; else shown = true;
                if (hidden && !shown) freed++;
            }
            return Math.Min(freed, item.Size.Height - item.MinSize.Height);
        }

        /// <summary>Whether only hidden items take the row of the item (inside a group: of its items).</summary>
        private static bool HiddenAt(BaseLayoutItem item, int y)
        {
            if (item.IsHidden) return true;
            if (!(item is LayoutControlGroup group)) return false;
            bool hidden = false;
            foreach (var inner in group.Items)
                if (inner.Location.Y <= y - group.Location.Y && y - group.Location.Y < inner.Location.Y + inner.Size.Height)
                    if (HiddenAt(inner, y - group.Location.Y)) hidden = true; else return false;
            return hidden;
        }

        /// <summary>The rows above the item that only hidden items of its column take: they go to the items below.</summary>
        private static int FreedRows(LayoutControlGroup group, BaseLayoutItem item)
        {
            int freed = 0;
            for (int y = 0; y < item.Location.Y; y++)
            {
                bool hidden = false, shown = false;
                foreach (var other in group.Items)
                    if (other.Location.Y <= y && y < other.Location.Y + other.Size.Height && other.Location.X < item.Location.X + item.Size.Width && item.Location.X < other.Location.X + other.Size.Width)
                        if (other.IsHidden) hidden = true; else shown = true;
                if (hidden && !shown) freed++;
            }
            return freed;
        }
    }
}
