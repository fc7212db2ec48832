// Stands in for the DevExpress.XtraBars item kinds (button, check, sub menu, editor, static text, list) of the
// DevExpress WinForms suite, shown as ToolStrip items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarBaseButtonItem : BarItem
    {
        private bool m_Down;
        public event ItemClickEventHandler DownChanged;
        public BarBaseButtonItem() { }
        public BarBaseButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public int GroupIndex { get; set; }
        public bool Down
        {
            get => m_Down;
            set
            {
                if (m_Down == value) return;
                m_Down = value;
                // items of one group (GroupIndex) are pressed one at a time
                if (value && GroupIndex != 0 && Manager != null)
                    foreach (var other in Manager.Items.OfType<BarBaseButtonItem>().Where(i => i != this && i.GroupIndex == GroupIndex).ToList())
                        other.Down = false;
                Update();
                OnDownChanged();
            }
        }
        protected virtual void OnDownChanged() => DownChanged?.Invoke(this, new ItemClickEventArgs(this, null));
        protected virtual bool Toggles => false;
        protected override void OnClick(BarItemLink link)
        {
            if (Toggles) Down = !Down;
            base.OnClick(link);
        }
        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is ToolStripMenuItem mi) mi.Checked = m_Down;
            else if (view is ToolStripButton b) b.Checked = m_Down;
        }
    }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool AllowDrawArrow { get; set; }
        public object DropDownControl { get; set; }
        protected override bool Toggles => ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown;
        protected override void OnClick(BarItemLink link)
        {
            if (ActAsDropDown && DropDownControl is PopupMenu popup) { popup.ShowPopup(Cursor.Position); return; }
            base.OnClick(link);
        }

        // A button dropping down a popup control container is a split button: its arrow drops the container down below
        // it while the button style is a drop-down one, and so does the button itself when it acts as a drop-down
        // (style DropDown); else the button is clicked (and a check style toggles).
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            if (inMenu || !(DropDownControl is PopupControlContainer container)) return base.CreateView(link, inMenu);
            var split = new DownSplitButton();
            Action drop = () => container.ShowPopup(Manager, split.Owner.PointToScreen(new System.Drawing.Point(split.Bounds.Left, split.Bounds.Bottom)));
            split.ButtonClick += (s, e) => { if (ActAsDropDown && ButtonStyle == BarButtonStyle.DropDown) drop(); else OnClick(link); };
            split.DropDownOpening += (s, e) => { if (ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown) drop(); };
            return Track(split);
        }

        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is DownSplitButton split && split.Down != Down) { split.Down = Down; split.Invalidate(); }
        }

        // a split button drawn pressed while its item is down
        private sealed class DownSplitButton : ToolStripSplitButton
        {
            internal bool Down;
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (Down) ControlPaint.DrawBorder3D(e.Graphics, new System.Drawing.Rectangle(System.Drawing.Point.Empty, Size), Border3DStyle.SunkenOuter);
            }
        }
    }

    public class BarCheckItem : BarBaseButtonItem
    {
        public event ItemClickEventHandler CheckedChanged;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager) : base(manager, "") { }
        public BarCheckItem(BarManager manager, bool check) : base(manager, "") { Checked = check; }
        public bool Checked { get => Down; set => Down = value; }
        public bool BindableChecked { get => Checked; set => Checked = value; }
        public BarCheckStyles CheckStyle { get; set; }
        protected override bool Toggles => true;
        protected override void OnDownChanged()
        {
            base.OnDownChanged();
            CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
        }
    }
    public enum BarCheckStyles { Standard, Radio }

    public class BarLinkContainerItem : BarItem
    {
        private readonly BarItemLinkCollection m_ItemLinks = new BarItemLinkCollection();
        private int m_UpdateCount;
        public BarLinkContainerItem()
        {
            LinksPersistInfo = new LinksInfo(m_ItemLinks);
            m_ItemLinks.Changed += (s, e) => { if (m_UpdateCount == 0) Update(); };
        }
        public LinksInfo LinksPersistInfo { get; }
        public BarItemLinkCollection ItemLinks => m_ItemLinks;
        public BarItemLink AddItem(BarItem item) => m_ItemLinks.Add(item);
        public void BeginUpdate() => m_UpdateCount++;
        public void EndUpdate() { if (--m_UpdateCount == 0) Update(); }
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var view = new ToolStripMenuItem();
            if (!inMenu)
            {
                var button = new ToolStripDropDownButton();
                button.DropDownOpening += (s, e) => Popup?.Invoke(this, EventArgs.Empty);
                button.DropDownClosed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
                return Track(button);
            }
            view.DropDownOpening += (s, e) => Popup?.Invoke(this, EventArgs.Empty);
            view.DropDownClosed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            return Track(view);
        }

        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is ToolStripDropDownItem dd) m_ItemLinks.Fill(dd.DropDownItems, true);
        }
    }

    public class BarSubItem : BarLinkContainerItem
    {
        public BarSubItem() { Popup += (s, e) => GetItemData?.Invoke(this, e); }
        public BarSubItem(BarManager manager, string caption) : this() { Caption = caption; manager?.Items.Add(this); }
        /// <summary>Raised as the sub menu opens, before it shows, so its links can be filled then.</summary>
        public event EventHandler GetItemData;
        public MenuAppearance MenuAppearance { get; } = new MenuAppearance();
    }

    public class BarStaticItem : BarItem
    {
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
        public System.Drawing.StringAlignment TextAlignment { get; set; }
        public BarStaticItemSize AutoSize { get; set; }
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var label = new ToolStripStatusLabel { Spring = AutoSize == BarStaticItemSize.Spring };
            label.Click += (s, e) => OnClick(link);
            return Track(label);
        }
    }


    public class BarListItem : BarItem
    {
        public event ListItemClickEventHandler ListItemClick;
        public List<string> Strings { get; } = new List<string>();
        public bool ShowChecks { get; set; }
        public int ItemIndex { get; set; } = -1;
        /// <summary>The list's strings stand in the menu in the item's place, as entries of that menu, made anew each time it opens.</summary>
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var view = new ToolStripMenuItem();
            var entries = new List<ToolStripItem>();
            ToolStrip owner = null;
            CancelEventHandler opening = (s, e) =>
            {
                entries.ForEach(x => owner.Items.Remove(x));
                entries.Clear();
                int at = owner.Items.IndexOf(view);
                for (int i = 0; i < Strings.Count; i++)
                {
                    int index = i;
                    var entry = new ToolStripMenuItem(Strings[i]) { Checked = ShowChecks && i == ItemIndex };
                    entry.Click += (s2, e2) => { ItemIndex = index; ListItemClick?.Invoke(this, new ListItemClickEventArgs(index)); };
                    entries.Add(entry);
                    owner.Items.Insert(++at, entry);
                }
            };
            view.OwnerChanged += (s, e) =>
            {
                if (owner is ToolStripDropDown old) old.Opening -= opening;
                owner = view.Owner;
                if (owner is ToolStripDropDown menu) menu.Opening += opening;
            };
            return Track(view);
        }

        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            view.Visible = false;
        }
    }

    public class BarEditItem : BarItem
    {
        private object m_EditValue;
        private bool m_Showing;
        public event EventHandler EditValueChanged;
        public BarEditItem() { }
        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public DevExpress.Utils.EditorShowMode EditorShowMode { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowHtmlText { get; set; }
        public object EditValue
        {
            get => m_EditValue;
            set
            {
                if (Equals(m_EditValue, value)) return;
                m_EditValue = value;
                Update();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var items = Edit?.GetListItems();
            // in a menu a check editor is an in-place check editor; the quick search's MRU edit is a text box with buttons
            if (inMenu && Edit is RepositoryItemCheckEdit menuCheck) return Track(new ToolStripControlHost(new MenuCheckEdit(this, menuCheck, link)) { AutoSize = false });
            if (Edit is RepositoryItemMRUEdit) return Track(new ToolStripControlHost(new InPlaceButtonEdit(this)) { AutoSize = false, Width = EditWidth });
            // a check editor shows as a check button with the item's caption; a click toggles the value
            if (Edit is RepositoryItemCheckEdit check)
            {
                var button = new ToolStripButton();
                button.Click += (s, e) => EditValue = Switch(check);
                return Track(button);
            }
            if (items != null)
            {
                var combo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = EditWidth };
                combo.Items.AddRange(items.Cast<object>().ToArray());
                // a value set by the code shows in the box; the box's own change (a user's pick) sets the value
                combo.SelectedIndexChanged += (s, e) => { if (!m_Showing) EditValue = Edit.GetListValue(combo.SelectedItem); };
                return Track(combo);
            }
            var text = new ToolStripTextBox { Width = EditWidth };
            text.Leave += (s, e) => EditValue = text.Text;
            text.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) EditValue = text.Text; };
            return Track(text);
        }

        // the click switches the item's in-place editor, which raises the repository item's EditValueChanged with itself as sender, as the real bar does
        private object Switch(RepositoryItemCheckEdit check)
        {
            using (var editor = check is RepositoryItemToggleSwitch ? new DevExpress.XtraEditors.ToggleSwitch() : new DevExpress.XtraEditors.CheckEdit())
            {
                editor.EditValue = EditValue;
                editor.UseProperties(check);
                editor.Checked = !editor.Checked;
                return editor.EditValue;
            }
        }

        protected override void UpdateView(ToolStripItem view)
        {
            if (view is ToolStripControlHost host && host.Control is DevExpress.XtraEditors.BaseEdit editor) { UpdateEditor(host, editor); return; }
            var text = view.Text;
            base.UpdateView(view);
            if (view is ToolStripComboBox combo)
            {
                // the box's own entry that holds the value, so a picked entry stays shown
                var display = combo.Items.Cast<object>().FirstOrDefault(i => Equals(Edit?.GetListValue(i), m_EditValue));
                m_Showing = true;
                try { if (!Equals(combo.SelectedItem, display)) combo.SelectedItem = display; }
                finally { m_Showing = false; }
            }
            else if (view is ToolStripButton button && Edit is RepositoryItemCheckEdit check)
            {
                button.Checked = Equals(m_EditValue, check.ValueChecked);
                // a toggle switch shows its state's text, as the real in-place switch does beside its knob
                if (check is RepositoryItemToggleSwitch toggle) button.Text = button.Checked ? toggle.OnText : toggle.OffText;
            }
            else if (view is ToolStripTextBox)
            {
                view.Text = Convert.ToString(m_EditValue);
            }
        }

        // an in-place editor shows the value; a menu's check editor also the editor's caption and the item's glyph
        private void UpdateEditor(ToolStripControlHost host, DevExpress.XtraEditors.BaseEdit editor)
        {
            host.Enabled = Enabled;
            host.Visible = IsVisible;
            if (editor is MenuCheckEdit check) { check.Show(); host.ControlAlign = System.Drawing.ContentAlignment.MiddleLeft; host.Size = new System.Drawing.Size(Math.Max(Width, TextRenderer.MeasureText(check.Text, check.Font).Width) + 72, 22); }
            else editor.EditValue = m_EditValue;
        }

        // The in-place editor of a text editor with buttons, over the item's own repository item: its button raises the
        // repository item's ButtonClick, a key its KeyDown and leaving the box its Validating, each with the editor as
        // sender; a value taken (Enter) is the item's.
        private sealed class InPlaceButtonEdit : DevExpress.XtraEditors.ButtonEdit
        {
            private readonly RepositoryItem m_Item;
            internal InPlaceButtonEdit(BarEditItem item)
            {
                m_Item = item.Edit;
                EditValue = item.EditValue;
                Inner.KeyDown += (s, e) => Properties.RaiseKeyDown(this, e);
                Inner.Leave += (s, e) => Properties.RaiseValidating(this, new CancelEventArgs());
                EditValueChanged += (s, e) => item.EditValue = EditValue;
            }
            protected override RepositoryItem CreateRepositoryItem() => m_Item;
        }

        // The in-place check editor of a menu entry: the repository item's caption beside the box and the item's glyph;
        // a tick is the editor's change, which the repository item's EditValueChanging may refuse (the item's link is
        // then the manager's active one), and then the item's value. The menu stays open meanwhile, as the real one does.
        private sealed class MenuCheckEdit : DevExpress.XtraEditors.CheckEdit
        {
            private readonly BarEditItem m_Item;
            private readonly RepositoryItemCheckEdit m_Check;
            private bool m_Showing;
            internal MenuCheckEdit(BarEditItem item, RepositoryItemCheckEdit check, BarItemLink link)
            {
                m_Item = item;
                m_Check = check;
                EditValueChanging += (s, e) =>
                {
                    if (m_Showing) return;
                    if (item.Manager != null) item.Manager.ActiveEditItemLink = link;
                    e.Cancel = !check.RaiseEditValueChanging(this, item.EditValue, Equals(e.NewValue, true) ? check.ValueChecked : check.ValueUnchecked);
                };
                EditValueChanged += (s, e) => { if (!m_Showing) item.EditValue = Checked ? check.ValueChecked : check.ValueUnchecked; };
            }
            internal void Show()
            {
                m_Showing = true;
                Properties.Caption = m_Check.Caption;
                var box = (CheckBox)Inner;
                box.Image = m_Item.Glyph;
                box.TextImageRelation = TextImageRelation.ImageBeforeText;
                box.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                Checked = Equals(m_Item.EditValue, m_Check.ValueChecked);
                m_Showing = false;
            }
        }
    }
}
