// Stands in for DevExpress.XtraEditors.BaseEdit and the text/button editors (DevExpress WinForms suite): a control
// holding an EditValue, shown by a plain inner Windows Forms control, raising EditValueChanging/EditValueChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo() { }
        public BaseEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) { Item = item; }
        public DevExpress.XtraEditors.Repository.RepositoryItem Item { get; }
        public Rectangle Bounds { get; set; }
        public void CalcViewInfo(Graphics g) { }
    }

    public class EditorButtonObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(DevExpress.XtraEditors.Controls.EditorButton button, Rectangle bounds) { Button = button; Bounds = bounds; }
        public DevExpress.XtraEditors.Controls.EditorButton Button { get; }
        public Rectangle Bounds { get; set; }
    }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        public TextEditViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) : base(item) { }
    }

    public class ButtonEditViewInfo : BaseEditViewInfo
    {
        public EditorButtonObjectInfoArgs ButtonInfoByButton(DevExpress.XtraEditors.Controls.EditorButton button) => new EditorButtonObjectInfoArgs(button, new Rectangle(Bounds.Right - 18, Bounds.Top, 18, Bounds.Height));
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>Custom editors registered by name: the editor takes its repository item and view info from here.</summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, DevExpress.XtraEditors.Drawing.BaseEditPainter painter, bool designTimeVisible)
        {
            Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter;
        }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public DevExpress.XtraEditors.Drawing.BaseEditPainter Painter { get; }
    }

    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();
        public System.Collections.Generic.List<EditorClassInfo> Editors { get; } = new System.Collections.Generic.List<EditorClassInfo>();
        internal EditorClassInfo Find(string name) => Editors.Find(x => x.Name == name);
    }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum HotTrackSelectMode { SelectItemOnHotTrack, SelectItemOnHotTrackEx }
    public enum NavigatorButtonsTextLocation { None, Begin, Center }

    public interface IXtraResizableControl
    {
        Size MinSize { get; }
        Size MaxSize { get; }
        bool IsCaptionVisible { get; }
        event EventHandler Changed;
    }

    [ToolboxItem(false)]
    public class BaseEdit : Control, ISupportInitialize
    {
        private object m_EditValue;
        private RepositoryItem m_Properties;
        protected Control Inner;

        public BaseEdit() { Size = new Size(100, 20); }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Modified;

        private DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo m_ViewInfo;
        public RepositoryItem Properties => m_Properties ?? (m_Properties = Registered == null ? CreateRepositoryItem() : (RepositoryItem)Activator.CreateInstance(Registered.PropertiesType));
        private DevExpress.XtraEditors.Registrator.EditorClassInfo Registered => DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Find(EditorTypeName);
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo
        {
            get
            {
                if (m_ViewInfo == null)
                    m_ViewInfo = Registered == null ? new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(Properties) : (DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo)Activator.CreateInstance(Registered.ViewInfoType, Properties);
                m_ViewInfo.Bounds = ClientRectangle;
                return m_ViewInfo;
            }
        }
        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        // an in-place editor (a grid row's, a bar item's) works with the repository item it is made for: its settings and events
        internal void UseProperties(RepositoryItem item) { m_Properties = item; ShowValue(); }
        public virtual string EditorTypeName => GetType().Name;
        public object MenuManager { get; set; }
        public object StyleController { get; set; }
        public string ToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool IsModified { get; set; }
        public bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }
        public override string Text { get => Properties.GetDisplayText(m_EditValue); set => EditValue = value; }
        public string ErrorText { get; set; }

        public virtual object EditValue
        {
            get => m_EditValue;
            set
            {
                if (Equals(m_EditValue, value)) return;
                if (!Properties.RaiseEditValueChanging(this, m_EditValue, value)) { ShowValue(); return; }
                var e = new ChangingEventArgs(m_EditValue, value);
                EditValueChanging?.Invoke(this, e);
                if (e.Cancel) { ShowValue(); return; }
                OnEditValueChanging(m_EditValue);
                m_EditValue = e.NewValue;
                IsModified = true;
                ShowValue();
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanging(object oldValue) { }

        protected virtual void OnEditValueChanged()
        {
            Properties.RaiseEditValueChanged(this);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Modified?.Invoke(this, EventArgs.Empty);
            OnTextChanged(EventArgs.Empty);
        }

        protected void SetInner(Control inner)
        {
            Inner = inner;
            inner.Dock = DockStyle.Fill;
            inner.GotFocus += (s, e) => OnGotFocus(e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            // a click gives the editor the focus, as the real editor takes it (also where Mono's click leaves it nowhere: the focused control was removed)
            inner.MouseDown += (s, e) => { if (!inner.Focused) inner.Focus(); OnMouseDown(e); };
            inner.Click += (s, e) => OnClick(e);
            Controls.Add(inner);
        }

        protected virtual void ShowValue() { Invalidate(); }
        // the focus given to the editor goes on to its box, which takes the typed keys
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (Inner != null && !Inner.Focused) Inner.Focus(); }
        public virtual void SelectAll() { }
        // validating takes the typed text into the value first, as the real editor does; a text its mask refuses is not taken and fails
        public bool DoValidate() { Commit(); return !MaskRefuses(); }
        protected virtual void Commit() { }
        protected virtual bool MaskRefuses() => false;
        public void BeginInit() { }
        public void EndInit() { ShowValue(); }
        public void Reset() => EditValue = null;
        public void RefreshEditValue() => ShowValue();
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBox m_Box = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        public TextEdit()
        {
            SetInner(m_Box);
            m_Box.Leave += (s, e) => Commit();
            m_Box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Commit(); };
            // a text the mask refuses keeps the focus in the editor
            m_Box.Validating += (s, e) => e.Cancel = MaskRefuses();
        }
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        public override string Text { get => m_Box.Text; set { m_Box.Text = value; EditValue = value; } }
        public int SelectionStart { get => m_Box.SelectionStart; set => m_Box.SelectionStart = value; }
        public int SelectionLength { get => m_Box.SelectionLength; set => m_Box.SelectionLength = value; }
        public override void SelectAll() => m_Box.SelectAll();
        protected override void Commit() { if (m_Box.Text != Convert.ToString(EditValue) && !MaskRefuses()) EditValue = ParseText(m_Box.Text); }
        // a typed text a RegEx mask does not wholly match (but an empty one, where the mask lets blanks go)
        protected override bool MaskRefuses() => Properties.Mask.MaskType == DevExpress.XtraEditors.Mask.MaskType.RegEx && m_Box.Text != Convert.ToString(EditValue)
            && !(m_Box.Text.Length == 0 && Properties.Mask.IgnoreMaskBlank) && !System.Text.RegularExpressions.Regex.IsMatch(m_Box.Text, "^(?:" + Properties.Mask.EditMask + ")$");
        protected virtual object ParseText(string text) => text;
        protected override void ShowValue()
        {
            m_Box.ReadOnly = Properties.ReadOnly;
            m_Box.PasswordChar = Properties.PasswordChar;
            var text = Properties.GetDisplayText(EditValue);
            if (m_Box.Text != text) m_Box.Text = text;
        }
    }

    /// <summary>The find panel of a tree list or grid: a text box searching the rows.</summary>
    public class FindControl : Panel
    {
        public FindControl() { Controls.Add(FindEdit); }
        public TextEdit FindEdit { get; } = new TextEdit { Dock = DockStyle.Fill };
    }

    public class ButtonEdit : TextEdit
    {
        public ButtonEdit()
        {
            var button = new Button { Dock = DockStyle.Right, Width = 20, Text = "…" };
            button.Click += (s, e) => { if (Properties.Buttons.Count > 0) PerformClick(Properties.Buttons[0]); };
            Controls.Add(button);
        }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        public void PerformClick(EditorButton button)
        {
            Properties.RaiseButtonPressed(this, button);
            ButtonPressed?.Invoke(this, new ButtonPressedEventArgs(button));
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
        }
    }

    public class SpinEdit : TextEdit
    {
        public event SpinEventHandler Spin;
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
        public decimal Value { get => Convert.ToDecimal(EditValue ?? 0m); set => EditValue = value; }
        // a text that is no number is dropped: the editor shows its value again
        protected override object ParseText(string text) { if (decimal.TryParse(text, out var d)) return Clamp(d); ShowValue(); return EditValue; }
        private decimal Clamp(decimal d) => Properties.MaxValue > Properties.MinValue ? Math.Min(Properties.MaxValue, Math.Max(Properties.MinValue, d)) : d;
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) return;
            var args = new SpinEventArgs(e.KeyCode == Keys.Up);
            Spin?.Invoke(this, args);
            if (!args.Handled) Value = Clamp(Value + (args.IsSpinUp ? Properties.Increment : -Properties.Increment));
        }
    }
}
