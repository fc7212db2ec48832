// Stands in for DevExpress.XtraBars.BarItem (DevExpress WinForms suite): a command that shows as menu/toolbar entries
// and raises ItemClick when one of them is clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    [ToolboxItem(false)]
    public class BarItem : Component
    {
        private string m_Caption = "";
        private bool m_Enabled = true;
        private Image m_Glyph;
        private BarItemVisibility m_Visibility;
        private DxImageUri m_ImageUri = new DxImageUri();
        protected readonly List<ToolStripItem> Views = new List<ToolStripItem>();

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;

        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Caption { get => m_Caption; set { m_Caption = value ?? ""; Update(); } }
        public bool Enabled { get => m_Enabled; set { m_Enabled = value; Update(); } }
        public Image Glyph { get => m_Glyph; set { m_Glyph = value; Update(); } }
        public Image LargeGlyph { get; set; }
        public int ImageIndex { get; set; } = -1;
        // the image its uri names shows where the item has no glyph, as it changes
        public DxImageUri ImageUri { get => m_ImageUri; set { m_ImageUri.Changed -= OnImageUriChanged; m_ImageUri = value ?? new DxImageUri(); m_ImageUri.Changed += OnImageUriChanged; Update(); } }
        // Mono can leave an item shown after its bar was filled at the bar's start until the bar is laid out again
        public BarItemVisibility Visibility { get => m_Visibility; set { m_Visibility = value; Update(true); } }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public Guid CategoryGuid { get; set; }
        public BarManagerCategory Category { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public BarItemAppearances ItemInMenuAppearance { get; } = new BarItemAppearances();
        public int Width { get; set; }
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();
        public bool IsVisible => m_Visibility == BarItemVisibility.Always || m_Visibility == BarItemVisibility.OnlyInRuntime;

        public BarItem() { m_ImageUri.Changed += OnImageUriChanged; }

        private void OnImageUriChanged(object sender, EventArgs e) => Update();

        public BarItem(BarManager manager, string caption) : this()
        {
            Caption = caption;
            manager?.Items.Add(this);
        }

        internal virtual BarItemLink CreateLink(bool beginGroup) => this is BarCheckItem check ? new BarCheckItemLink(check, beginGroup) : new BarItemLink(this, beginGroup);

        public void PerformClick() => OnClick(Links.Count > 0 ? Links[0] : null);

        protected virtual void OnClick(BarItemLink link)
        {
            ItemPress?.Invoke(this, new ItemClickEventArgs(this, link));
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
            Manager?.RaiseItemClick(this, link);
        }

        internal virtual ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += (s, e) => OnClick(link);
            if (view is ToolStripMenuItem mi && ItemShortcut != null && ItemShortcut.Key != Keys.None)
            {
                try { mi.ShortcutKeys = ItemShortcut.Key; } catch (InvalidEnumArgumentException) { }
            }
            return Track(view);
        }

        protected ToolStripItem Track(ToolStripItem view)
        {
            Views.RemoveAll(v => v.IsDisposed);
            Views.Add(view);
            UpdateView(view);
            return view;
        }

        // an item set on another thread (a view's timer) updates its entries on their window's thread, where the bar redraws
        protected void Update(bool layout = false)
        {
            var owner = Views.Select(v => v.Owner).FirstOrDefault(o => o != null && o.IsHandleCreated);
            if (owner != null && owner.InvokeRequired) { owner.BeginInvoke((Action)(() => Update(layout))); return; }
            foreach (var view in Views) UpdateView(view);
            if (layout) foreach (var view in Views) view.Owner?.PerformLayout();
        }

        protected virtual void UpdateView(ToolStripItem view)
        {
            var image = m_Glyph ?? m_ImageUri.Image;
            view.Text = m_Caption;
            view.Image = image;
            view.Enabled = m_Enabled;
            view.Visible = IsVisible;
            view.ToolTipText = SuperTip?.ToString() ?? Hint;
            view.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            view.DisplayStyle = view is ToolStripMenuItem || PaintStyle == BarItemPaintStyle.CaptionGlyph || image == null || PaintStyle == BarItemPaintStyle.Caption
                ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Manager?.Items.Remove(this);
            base.Dispose(disposing);
        }
    }

    public class BarItemLink
    {
        private bool m_Visible = true;
        public BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; item.Links.Add(this); }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public string Caption { get => Item.Caption; set => Item.Caption = value; }
        // A hidden link shows no entry; its menu or bar is filled again when it changes.
        public bool Visible { get => m_Visible; set { if (m_Visible == value) return; m_Visible = value; Collection?.OnChanged(); } }
        internal BarItemLinkCollection Collection { get; set; }
        public object Data { get; set; }
        public object LinkedObject { get; internal set; }
        public string UserCaption { get; set; }
        public void PostEditor() { }
    }

    public class BarCheckItemLink : BarItemLink
    {
        public BarCheckItemLink(BarCheckItem item, bool beginGroup) : base(item, beginGroup) { }
        public new BarCheckItem Item => (BarCheckItem)base.Item;
        public bool Checked { get => Item.Checked; set => Item.Checked = value; }
    }

    public class BarItemLinkCollection : List<BarItemLink>
    {
        internal event EventHandler Changed;
        internal object Owner { get; set; }
        public BarItemLink Add(BarItem item) => Add(item, false);
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = item.CreateLink(beginGroup);
            link.Collection = this;
            base.Add(link);
            Changed?.Invoke(this, EventArgs.Empty);
            return link;
        }
        public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public new void Remove(BarItemLink link) { base.Remove(link); Changed?.Invoke(this, EventArgs.Empty); }
        public BarItemLink Insert(int index, BarItem item)
        {
            var link = item.CreateLink(false);
            link.Collection = this;
            base.Insert(index, link);
            Changed?.Invoke(this, EventArgs.Empty);
            return link;
        }

        internal void Fill(ToolStripItemCollection target, bool inMenu)
        {
            var old = new List<ToolStripItem>();
            foreach (ToolStripItem item in target) old.Add(item);
            target.Clear();
            foreach (var item in old) item.Dispose();
            foreach (var link in this)
            {
                if (!link.Visible) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                link.LinkedObject = Owner;
                target.Add(link.Item.CreateView(link, inMenu));
            }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
            : this(item, beginGroup) { m_Visible = visible; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { PaintStyle = paintStyle; m_Visible = visible; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public BarItemPaintStyle PaintStyle { get; }
        // a link the designer made hidden shows no entry
        internal readonly bool m_Visible = true;
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection m_Links;
        internal LinksInfo(BarItemLinkCollection links) { m_Links = links; }
        public new void AddRange(IEnumerable<LinkPersistInfo> infos)
        {
            foreach (var info in infos)
            {
                Add(info);
                if (info.Item != null) m_Links.Add(info.Item, info.BeginGroup).Visible = info.m_Visible;
            }
        }
    }
}
