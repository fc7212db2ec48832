// Stands in for DevExpress.XtraBars.BarManager (DevExpress WinForms suite): owns the items and bars of a form and
// builds a MenuStrip/ToolStrip/StatusStrip for each bar in the dock controls when initialisation ends.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManagerCategoryCollection : List<BarManagerCategory>
    {
        private readonly BarManager m_Manager;
        internal BarManagerCategoryCollection(BarManager manager) { m_Manager = manager; }
        public BarManagerCategory this[string name] => this.FirstOrDefault(c => c.Name == name);
        public BarManagerCategory this[Guid guid] => this.FirstOrDefault(c => c.Guid == guid);
        public new void Add(BarManagerCategory category) { if (category == null) return; category.Manager = m_Manager; base.Add(category); }
        public new void AddRange(IEnumerable<BarManagerCategory> categories) { foreach (var c in categories) Add(c); }
        public BarManagerCategory Add(string name) { var c = new BarManagerCategory(name, Guid.NewGuid()); Add(c); return c; }
    }

    public class BarItems : List<BarItem>
    {
        private readonly BarManager m_Manager;
        internal BarItems(BarManager manager) { m_Manager = manager; }
        public new void Add(BarItem item) { item.Manager = m_Manager; if (!Contains(item)) base.Add(item); }
        public new void AddRange(IEnumerable<BarItem> items) { foreach (var i in items) Add(i); }
        // A removed item leaves the menus and bars that link it.
        public new bool Remove(BarItem item) { foreach (var link in item.Links.ToList()) link.Collection?.Remove(link); return base.Remove(item); }
        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
    }

    public class Bars : List<Bar>
    {
        private readonly BarManager m_Manager;
        internal Bars(BarManager manager) { m_Manager = manager; }
        public new void Add(Bar bar) { bar.Manager = m_Manager; base.Add(bar); }
        public new void AddRange(IEnumerable<Bar> bars) { foreach (var b in bars) Add(b); }
        public Bar this[string name] => this.FirstOrDefault(b => b.BarName == name);
    }

    public class BarDockControls : List<Control>
    {
        private readonly BarManager m_Manager;
        internal BarDockControls(BarManager manager) { m_Manager = manager; }
        public new void Add(Control control) { if (control is BarDockControl d) d.Manager = m_Manager; base.Add(control); }
    }

    [ProvideProperty("PopupContextMenu", typeof(Control))]
    public class BarManager : Component, ISupportInitialize
    {
        private Control m_Form;
        private int m_UpdateCount;

        public BarManager()
        {
            Items = new BarItems(this);
            Bars = new Bars(this);
            Categories = new BarManagerCategoryCollection(this);
            DockControls = new BarDockControls(this);
        }

        public BarManager(IContainer container) : this() { container?.Add(this); }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        public event ShortcutItemClickEventHandler ShortcutItemClick;

        public BarItems Items { get; }
        public Bars Bars { get; }
        public BarManagerCategoryCollection Categories { get; }
        public BarDockControls DockControls { get; }
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public object Images { get; set; }
        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public bool ShowFullMenus { get; set; }
        public bool ShowFullMenusAfterDelay { get; set; }
        public bool ShowShortcutInScreenTips { get; set; }
        public bool TransparentEditors { get; set; }
        public bool UseAltKeyForMenu { get; set; }
        public bool UseF10KeyForMenu { get; set; }
        public BarMdiMenuMergeStyle MdiMenuMergeStyle { get; set; }
        public BarItemLink ActiveEditItemLink { get; set; }

        public Control Form
        {
            get => m_Form;
            set
            {
                if (m_Form != null) m_Form.KeyDown -= OnFormKeyDown;
                m_Form = value;
                if (m_Form == null) return;
                if (m_Form is Form form) form.KeyPreview = true;
                m_Form.KeyDown += OnFormKeyDown;
            }
        }

        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        public void BeginUpdate() => m_UpdateCount++;
        public void EndUpdate() { if (m_UpdateCount > 0 && --m_UpdateCount == 0) Build(); }
        public void ForceInitialize() => Build();
        public void CloseMenus() { foreach (var bar in Bars) bar.CloseDropDowns(); }

        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control != null) control.ContextMenuStrip = menu?.CreateStrip();
        }

        public void SaveLayoutToXml(string xmlFile) { }
        public void SaveLayoutToStream(Stream stream) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        public void RestoreFromXml(string xmlFile) { }

        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            var item = Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == e.KeyData && i.Enabled && i.IsVisible);
            if (item == null) return;
            var args = new ShortcutItemClickEventArgs(item, item.ItemShortcut);
            ShortcutItemClick?.Invoke(this, args);
            e.Handled = true;
            if (!args.Cancel) item.PerformClick();
        }

        internal void RaiseItemClick(BarItem item, BarItemLink link)
        {
            ItemPress?.Invoke(this, new ItemClickEventArgs(item, link));
            ItemClick?.Invoke(this, new ItemClickEventArgs(item, link));
        }

        internal BarDockControl FindDockControl(DockStyle dock) =>
            DockControls.OfType<BarDockControl>().FirstOrDefault(d => !(d is StandaloneBarDockControl) && d.Dock == dock);

        private void Build()
        {
            foreach (var bar in Bars) bar.Build();
        }
    }
}
