// Stands in for the DevExpress.XtraEditors list and choice editors (combo boxes, look-ups, date, check, radio,
// popup container, picture, progress, track bar) of the DevExpress WinForms suite.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : ButtonEdit
    {
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event CancelEventHandler QueryPopUp;
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();
        public bool IsPopupOpen { get; protected set; }
        public virtual void ShowPopup()
        {
            var e = new CancelEventArgs();
            QueryPopUp?.Invoke(this, e);
            if (e.Cancel || !Properties.RaiseQueryPopUp(this)) return;
            IsPopupOpen = true;
            Properties.RaisePopup(this);
            Popup?.Invoke(this, EventArgs.Empty);
        }
        public virtual void ClosePopup()
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            var e = new CloseUpEventArgs(EditValue);
            Properties.RaiseCloseUp(this, e);
            CloseUp?.Invoke(this, e);
        }
    }

    public class ComboBoxEdit : ListEditBase
    {
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseSelectedIndexChanged(this); }
    }

    public class ListEditBase : PopupBaseEdit
    {
        private readonly ComboBox m_Combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public ListEditBase()
        {
            Controls.Clear();
            SetInner(m_Combo);
            m_Combo.DropDown += (s, e) => { Fill(); ShowPopup(); };
            m_Combo.DropDownClosed += (s, e) => ClosePopup();
            // a choice by mouse, arrow keys or typing sets the value (Mono's list commits only a click)
            m_Combo.SelectedIndexChanged += (s, e) => { if (!m_Filling && m_Combo.SelectedIndex >= 0) EditValue = Item.GetListValue(m_Combo.SelectedItem); };
        }
        private RepositoryItem Item => ((BaseEdit)this).Properties;
        // a list editor's value is its chosen item: validating takes no typed text
        protected override void Commit() { }
        public int SelectedIndex
        {
            get { var items = Item.GetListItems(); return items == null ? -1 : items.Cast<object>().ToList().FindIndex(i => Equals(Item.GetListValue(i), EditValue)); }
            set { var items = Item.GetListItems(); EditValue = items != null && value >= 0 && value < items.Count ? Item.GetListValue(items[value]) : null; }
        }
        public object SelectedItem
        {
            get => Item.GetDisplayItem(EditValue);
            set => EditValue = Item.GetListValue(value);
        }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // the list shows the value set from code (it is filled again when it drops down)
            if (!Equals(m_Combo.SelectedItem, Item.GetDisplayItem(EditValue))) Fill();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }
        private bool m_Filling;
        private void Fill()
        {
            var items = Item.GetListItems();
            m_Filling = true;
            m_Combo.Items.Clear();
            if (items != null) m_Combo.Items.AddRange(items.Cast<object>().ToArray());
            m_Combo.SelectedItem = Item.GetDisplayItem(EditValue);
            m_Filling = false;
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();
    }

    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckedComboBoxEdit();
        public void RefreshEditValue() => RefreshValue();
        private void RefreshValue() => EditValue = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => Convert.ToString(i.Value)));
    }

    public class DateEdit : PopupBaseEdit
    {
        private readonly DateTimePicker m_Picker = new DateTimePicker { Dock = DockStyle.Fill };
        public event EventHandler DateTimeChanged;
        public DateEdit()
        {
            Controls.Clear();
            SetInner(m_Picker);
            m_Picker.ValueChanged += (s, e) => EditValue = m_Picker.Value;
        }
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
        public object OldEditValue { get; private set; }
        protected override void OnEditValueChanging(object oldValue) => OldEditValue = oldValue;
        public DateTime DateTime { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); DateTimeChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class PopupContainerEdit : PopupBaseEdit
    {
        private ToolStripDropDown m_DropDown;
        // its button opens the popup (QueryPopUp, Popup), as the real editor's does
        public PopupContainerEdit() { ButtonClick += (s, e) => { if (!IsPopupOpen && !Properties.ReadOnly) ShowPopup(); }; }
        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupContainerEdit();
        public override void ShowPopup()
        {
            var control = Properties.PopupControl;
            if (control == null) return;
            base.ShowPopup();
            // a QueryPopUp handler that cancels keeps it closed
            if (!IsPopupOpen) return;
            control.Parent?.Controls.Remove(control);
            // the popup control shows (VisibleChanged) each time the popup opens and hides when it closes
            control.Visible = false;
            control.Visible = true;
            m_DropDown = new ToolStripDropDown { Padding = Padding.Empty };
            m_DropDown.Items.Add(new ToolStripControlHost(control) { AutoSize = false, Size = control.Size });
            m_DropDown.Closed += (s, e) => ClosePopup();
            m_DropDown.Show(this, new Point(0, Height));
        }
        public override void ClosePopup()
        {
            var dropDown = m_DropDown;
            m_DropDown = null;
            base.ClosePopup();
            dropDown?.Close();
            if (dropDown != null && Properties.PopupControl != null) Properties.PopupControl.Visible = false;
        }
    }

    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl() { Visible = false; }
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox m_Box = new CheckBox();
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public CheckEdit()
        {
            SetInner(m_Box);
            m_Box.CheckedChanged += (s, e) => { if (m_Box.Checked != Checked) Checked = m_Box.Checked; };
            Properties.CaptionChanged += (s, e) => ShowValue();
            base.EditValue = false;
        }
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        public bool Checked
        {
            get => Equals(EditValue, Properties.ValueChecked) || EditValue is bool b && b;
            set => EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked;
        }
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseCheckedChanged(this);
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            CheckStateChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void ShowValue()
        {
            if (m_Box == null) return;
            m_Box.Text = Properties.Caption;
            m_Box.Checked = Checked;
            m_Box.Enabled = !Properties.ReadOnly;
        }
    }

    public class ToggleSwitch : CheckEdit
    {
        public new RepositoryItemToggleSwitch Properties => (RepositoryItemToggleSwitch)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemToggleSwitch();
        public bool IsOn { get => Checked; set => Checked = value; }
    }

    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel m_Panel = new FlowLayoutPanel();
        public event EventHandler SelectedIndexChanged;
        public RadioGroup() { SetInner(m_Panel); m_Panel.Resize += (s, e) => SizeItems(); }
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();
        public int SelectedIndex { get => Properties.Items.GetItemIndexByValue(EditValue); set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseSelectedIndexChanged(this);
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void ShowValue()
        {
            if (m_Panel == null) return;
            m_Panel.Controls.Clear();
            foreach (var item in Properties.Items)
            {
                var radio = new RadioButton { Text = item.Description, Enabled = item.Enabled, Checked = Equals(item.Value, EditValue), AutoSize = true };
                var value = item.Value;
                radio.CheckedChanged += (s, e) => { if (radio.Checked) EditValue = value; };
                m_Panel.Controls.Add(radio);
            }
            SizeItems();
        }
        // with Columns set, the items take that many equal columns and their rows share the height
        private void SizeItems()
        {
            int columns = Properties.Columns;
            if (columns <= 0 || m_Panel.Controls.Count == 0) return;
            int rows = (m_Panel.Controls.Count + columns - 1) / columns;
            foreach (Control radio in m_Panel.Controls)
            {
                radio.AutoSize = false;
                radio.Margin = Padding.Empty;
                radio.Size = new Size(m_Panel.ClientSize.Width / columns, m_Panel.ClientSize.Height / rows);
            }
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar m_Bar = new ProgressBar();
        public ProgressBarControl() { SetInner(m_Bar); base.EditValue = 0; }
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
        public int Position { get => Convert.ToInt32(EditValue ?? 0); set => EditValue = value; }
        protected override void ShowValue()
        {
            if (m_Bar == null) return;
            m_Bar.Minimum = Properties.Minimum;
            m_Bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            m_Bar.Value = Math.Max(m_Bar.Minimum, Math.Min(m_Bar.Maximum, Position));
        }
    }

    public class TrackBarControl : BaseEdit
    {
        private readonly TrackBar m_Bar = new TrackBar();
        public event EventHandler ValueChanged;
        public TrackBarControl() { SetInner(m_Bar); m_Bar.ValueChanged += (s, e) => Value = m_Bar.Value; base.EditValue = 0; }
        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTrackBar();
        public int Value { get => Convert.ToInt32(EditValue ?? 0); set => EditValue = value; }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); ValueChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ShowValue()
        {
            if (m_Bar == null) return;
            m_Bar.Minimum = Properties.Minimum;
            m_Bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            m_Bar.TickFrequency = Properties.TickFrequency;
            m_Bar.Value = Math.Max(m_Bar.Minimum, Math.Min(m_Bar.Maximum, Value));
        }
    }
}
