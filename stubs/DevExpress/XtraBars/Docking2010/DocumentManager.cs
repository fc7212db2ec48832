// Stands in for DevExpress.XtraBars.Docking2010 (DocumentManager, tabbed view, documents, header buttons) of the
// DevExpress WinForms suite: documents are pages of a TabControl filling the container.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton, CheckButton }
    public enum HorizontalImageLocation { Default }

    public class ButtonProperties
    {
        public string Caption { get; set; }
        public bool Checked { get; set; }
        public ButtonStyle Style { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string ToolTip { get; set; }
        public int GroupIndex { get; set; }
    }

    public interface IButton
    {
        ButtonProperties Properties { get; }
    }

    public class ButtonBase : IButton
    {
        public ButtonProperties Properties { get; } = new ButtonProperties();
        public string Caption { get => Properties.Caption; set => Properties.Caption = value; }
        public bool Checked { get => Properties.Checked; set => Properties.Checked = value; }
        public bool? IsChecked { get => Properties.Checked; set => Properties.Checked = value ?? false; }
        public ButtonStyle Style { get => Properties.Style; set => Properties.Style = value; }
        public object Tag { get => Properties.Tag; set => Properties.Tag = value; }
        public bool Visible { get => Properties.Visible; set => Properties.Visible = value; }
        public bool Enabled { get => Properties.Enabled; set => Properties.Enabled = value; }
        public Image Image { get => Properties.Image; set => Properties.Image = value; }
        public int ImageIndex { get => Properties.ImageIndex; set => Properties.ImageIndex = value; }
        public string ToolTip { get => Properties.ToolTip; set => Properties.ToolTip = value; }
        public int GroupIndex { get => Properties.GroupIndex; set => Properties.GroupIndex = value; }
        public object Images { get; set; }
    }

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(IButton button) { Button = button; }
        public IButton Button { get; }
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

    public class DocumentManager : Component, ISupportInitialize
    {
        private BaseView m_View;
        private ContainerControl m_Container;
        public DocumentManager() { }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public object MenuManager { get; set; }
        public object Images { get; set; }
        public DefaultBoolean ShowToolTips { get; set; }
        public BaseView View { get => m_View; set { m_View = value; if (value != null) value.Manager = this; Attach(); } }
        public ContainerControl ContainerControl { get => m_Container; set { m_Container = value; Attach(); } }
        public void BeginInit() { }
        public void EndInit() => Attach();
        private void Attach() { if (m_View != null && m_Container != null) m_View.AttachTo(m_Container); }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public interface IBaseDocumentDefaultProperties
    {
        DefaultBoolean AllowClose { get; set; }
        DefaultBoolean AllowDock { get; set; }
        DefaultBoolean AllowFloat { get; set; }
        DefaultBoolean AllowFloatOnDoubleClick { get; set; }
        DefaultBoolean AllowPin { get; set; }
        DefaultBoolean ShowPinButton { get; set; }
    }

    public class DocumentProperties : IBaseDocumentDefaultProperties
    {
        public DefaultBoolean AllowClose { get; set; }
        public DefaultBoolean AllowDock { get; set; }
        public DefaultBoolean AllowFloat { get; set; }
        public DefaultBoolean AllowFloatOnDoubleClick { get; set; }
        public DefaultBoolean AllowPin { get; set; }
        public DefaultBoolean ShowPinButton { get; set; }
    }

    public class ViewDocumentProperties
    {
        public bool AllowPin { get; set; }
    }

    public class BaseDocument : Component, ISupportInitialize
    {
        private string m_Caption;
        private Image m_Image;
        public void BeginInit() { }
        public void EndInit() { }
        // a caption or image set later shows on the document's tab
        public string Caption { get => m_Caption; set { m_Caption = value; View?.UpdatePage(this); } }
        public string ControlName { get; set; }
        public string ControlTypeName { get; set; }
        public Control Control { get; set; }
        public Image Image { get => m_Image; set { m_Image = value; View?.UpdatePage(this); } }
        internal BaseView View { get; set; }
        public object Tag { get; set; }
        public Size FloatSize { get; set; }
        public Point? FloatLocation { get; set; }
        public bool IsVisible => Control != null && Control.Visible;
        public DocumentProperties Properties { get; } = new DocumentProperties();
    }

    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; }
    }

    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

    public class DocumentCancelEventArgs : CancelEventArgs
    {
        public DocumentCancelEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; }
    }

    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);

    public class BaseViewController
    {
        private readonly BaseView m_View;
        internal BaseViewController(BaseView view) { m_View = view; }
        public bool Close(BaseDocument document) => m_View.CloseDocument(document);
        public void CloseAll() { foreach (var d in m_View.Documents.ToList()) m_View.CloseDocument(d); }
        public bool Select(BaseDocument document) { m_View.ActivateDocument(document.Control); return true; }
    }

    public class BaseView : Component, ISupportInitialize
    {
        protected readonly TabControl Tabs = new TabControl { Dock = DockStyle.Fill };
        private BaseDocument m_Active;
        public BaseView()
        {
            Controller = new BaseViewController(this);
            Tabs.SelectedIndexChanged += (s, e) => ActivateTab();
            // each tab draws its document's image and caption, a pin button where pinning is allowed and a close button
            // where closing is; a middle click on a tab closes its document too
            Tabs.DrawMode = TabDrawMode.OwnerDrawFixed;
            Tabs.Padding = new Point(34, 4);
            Tabs.DrawItem += DrawTab;
            Tabs.MouseUp += OnTabMouseUp;
        }
        public event DocumentEventHandler DocumentActivated;
        public event DocumentEventHandler DocumentAdded;
        public event DocumentEventHandler DocumentClosed;
        public event DocumentEventHandler DocumentRemoved;
        public event DocumentCancelEventHandler DocumentClosing;
        public event DocumentEventHandler DocumentUnpinned;
        public event DocumentCancelEventHandler BeginFloating;
        public event DocumentEventHandler EndFloating;
        public event DocumentEventHandler EndDocking;
        public DocumentManager Manager { get; internal set; }
        public BaseViewController Controller { get; }
        public List<BaseDocument> Documents { get; } = new DocumentCollection();
        public List<BaseDocument> FloatDocuments { get; } = new List<BaseDocument>();
        public BaseDocument ActiveDocument => m_Active;
        public BaseDocument ActiveFloatDocument => null;
        public ViewDocumentProperties DocumentProperties { get; } = new ViewDocumentProperties();
        public LoadingIndicatorProperties LoadingIndicatorProperties { get; } = new LoadingIndicatorProperties();

        internal void AttachTo(ContainerControl container)
        {
            if (Tabs.Parent == container) return;
            // Ctrl+F4 in the window closes the active document
            if (container is Form form) { form.KeyPreview = true; form.KeyDown += OnFormKeyDown; }
            container.Controls.Add(Tabs);
            Tabs.BringToFront();
            foreach (var d in Documents.Where(d => d.Control != null && FindPage(d) == null).ToList()) AddPage(d);
        }

        public BaseDocument AddDocument(Control control) => AddDocument(control, control.Text);
        public BaseDocument AddDocument(Control control, string caption)
        {
            // a document the designer made for the control (named by ControlName) takes it, with its own settings
            var document = Documents.FirstOrDefault(d => d.Control == null && d.ControlName != null && d.ControlName == control.Name);
            if (document == null)
            {
                document = CreateDocument();
                document.Caption = caption;
                Documents.Add(document);
            }
            document.Control = control;
            AddPage(document);
            DocumentAdded?.Invoke(this, new DocumentEventArgs(document));
            ActivateDocument(control);
            return document;
        }

        protected virtual BaseDocument CreateDocument() => new BaseDocument();

        public void RemoveDocument(Control control)
        {
            var document = Documents.FirstOrDefault(d => d.Control == control);
            if (document == null) return;
            Documents.Remove(document);
            (this as Tabbed.TabbedView)?.DocumentGroups.ForEach(g => g.Items.Remove(document as Tabbed.Document));
            var page = FindPage(document);
            if (page != null)
            {
                // the tab beside a removed active one becomes active (Mono's tab control would show none)
                var index = Tabs.TabPages.IndexOf(page);
                var active = Tabs.SelectedTab == page;
                page.Controls.Clear();
                KeepFocus(() => Tabs.TabPages.Remove(page));
                if (active && Tabs.TabCount > 0) KeepFocus(() => { Tabs.SelectedIndex = -1; Tabs.SelectedIndex = Math.Min(index, Tabs.TabCount - 1); });
            }
            DocumentRemoved?.Invoke(this, new DocumentEventArgs(document));
        }

        public void ActivateDocument(Control control)
        {
            var document = Documents.FirstOrDefault(d => d.Control == control);
            var page = document == null ? null : FindPage(document);
            if (page != null) KeepFocus(() => Tabs.SelectedTab = page);
            ActivateTab();
        }

        internal bool CloseDocument(BaseDocument document)
        {
            var e = new DocumentCancelEventArgs(document);
            DocumentClosing?.Invoke(this, e);
            if (e.Cancel) return false;
            RemoveDocument(document.Control);
            DocumentClosed?.Invoke(this, new DocumentEventArgs(document));
            (document.Control as Form)?.Close();
            return true;
        }

        private void AddPage(BaseDocument document)
        {
            document.View = this;
            var page = new TabPage(document.Caption) { Tag = document };
            if (document.Control is Form form) { form.TopLevel = false; form.FormBorderStyle = FormBorderStyle.None; form.Visible = true; }
            document.Control.Dock = DockStyle.Fill;
            page.Controls.Add(document.Control);
            KeepFocus(() => Tabs.TabPages.Add(page));
        }

        // Mono's TabControl focuses itself when its page changes; the real view leaves the focus where it is
        private void KeepFocus(Action change)
        {
            var focused = Tabs.ContainsFocus ? null : FindFocused(Tabs.FindForm());
            change();
            if (focused != null && Tabs.Focused) focused.Focus();
        }

        private static Control FindFocused(Control control) => control == null || !control.ContainsFocus ? null : control.Focused ? control : control.Controls.Cast<Control>().Select(FindFocused).FirstOrDefault(c => c != null);

        private TabPage FindPage(BaseDocument document) => Tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == document);

        internal void UpdatePage(BaseDocument document)
        {
            var page = FindPage(document);
            if (page == null) return;
            if (page.Text != (document.Caption ?? "")) page.Text = document.Caption ?? "";
            Tabs.Invalidate();
        }

        private static bool CanClose(BaseDocument document) => document.Properties.AllowClose != DefaultBoolean.False;

        private bool CanPin(BaseDocument document) => document is Tabbed.Document && DocumentProperties.AllowPin
            && document.Properties.AllowPin != DefaultBoolean.False && document.Properties.ShowPinButton != DefaultBoolean.False;

        private static Rectangle CloseButton(Rectangle tab) => new Rectangle(tab.Right - 17, tab.Top + (tab.Height - 11) / 2, 11, 11);

        private static Rectangle PinButton(Rectangle tab) => new Rectangle(tab.Right - 31, tab.Top + (tab.Height - 11) / 2, 11, 11);

        private void DrawTab(object sender, DrawItemEventArgs e)
        {
            var document = Tabs.TabPages[e.Index].Tag as BaseDocument;
            if (document == null) return;
            var tab = Tabs.GetTabRect(e.Index);
            var left = tab.Left + 4;
            if (document.Image != null) { e.Graphics.DrawImage(document.Image, left, tab.Top + (tab.Height - 16) / 2, 16, 16); left += 18; }
            var font = document is Tabbed.Document d && d.Appearance.Header.Font != null ? d.Appearance.Header.Font : Tabs.Font;
            var color = document is Tabbed.Document h && !h.Appearance.Header.ForeColor.IsEmpty ? h.Appearance.Header.ForeColor : Tabs.ForeColor;
            TextRenderer.DrawText(e.Graphics, document.Caption ?? "", font, new Rectangle(left, tab.Top, PinButton(tab).Left - left, tab.Height), color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (CanPin(document))
            {
                var pin = PinButton(tab);
                e.Graphics.DrawLine(SystemPens.ControlText, pin.Left + 5, pin.Top + 6, pin.Left + 5, pin.Bottom);
                if (((Tabbed.Document)document).Pinned) e.Graphics.FillEllipse(SystemBrushes.ControlText, pin.Left + 2, pin.Top, 7, 7);
                else e.Graphics.DrawEllipse(SystemPens.ControlText, pin.Left + 2, pin.Top, 6, 6);
            }
            if (CanClose(document))
            {
                var close = CloseButton(tab);
                e.Graphics.DrawLine(SystemPens.ControlText, close.Left + 2, close.Top + 2, close.Right - 2, close.Bottom - 2);
                e.Graphics.DrawLine(SystemPens.ControlText, close.Left + 2, close.Bottom - 2, close.Right - 2, close.Top + 2);
            }
        }

        private void OnTabMouseUp(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < Tabs.TabCount; i++)
            {
                var tab = Tabs.GetTabRect(i);
                var document = Tabs.TabPages[i].Tag as BaseDocument;
                if (document == null || !tab.Contains(e.Location)) continue;
                if (CanClose(document) && (e.Button == MouseButtons.Middle || e.Button == MouseButtons.Left && CloseButton(tab).Contains(e.Location)))
                    Controller.Close(document);
                else if (e.Button == MouseButtons.Left && CanPin(document) && PinButton(tab).Contains(e.Location))
                {
                    var pinned = (Tabbed.Document)document;
                    pinned.Pinned = !pinned.Pinned;
                    if (!pinned.Pinned) DocumentUnpinned?.Invoke(this, new DocumentEventArgs(document));
                }
                return;
            }
        }

        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData != (Keys.Control | Keys.F4) || m_Active == null || !CanClose(m_Active) || !Documents.Contains(m_Active)) return;
            e.Handled = true;
            Controller.Close(m_Active);
        }

        private void ActivateTab()
        {
            var document = Tabs.SelectedTab?.Tag as BaseDocument;
            if (document == null || document == m_Active) return;
            if (m_Active is Tabbed.Document old) old.IsActive = false;
            if (document is Tabbed.Document active) active.IsActive = true;
            m_Active = document;
            DocumentActivated?.Invoke(this, new DocumentEventArgs(document));
        }

        public void SaveLayoutToXml(string xmlFile) { }
        public void SaveLayoutToStream(Stream stream) { }
        public void RestoreLayoutFromXml(string xmlFile) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        public void BeginInit() { }
        public void EndInit() { }

        private class DocumentCollection : List<BaseDocument>
        {
        }
    }

    public class LoadingIndicatorProperties
    {
        public int ImageToTextDistance { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class Document : BaseDocument
    {
        private bool m_Pinned;
        public bool Pinned { get => m_Pinned; set { m_Pinned = value; View?.UpdatePage(this); } }
        public bool IsActive { get; internal set; }
        public DocumentAppearance Appearance { get; } = new DocumentAppearance();
    }

    public class DocumentAppearance
    {
        public AppearanceObject Header { get; private set; } = new AppearanceObject();
        public void Reset() => Header = new AppearanceObject();
    }

    public class DocumentGroup : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public List<Document> Items { get; } = new List<Document>();
        public Document SelectedDocument => Items.FirstOrDefault(x => x.IsActive) ?? Items.FirstOrDefault();
    }

    public class TabbedView : BaseView
    {
        public TabbedView() { }
        public List<DocumentGroup> DocumentGroups { get; } = new List<DocumentGroup>();
        /// <summary>A document added goes into the first document group, as a tabbed view's documents do.</summary>
        protected override BaseDocument CreateDocument()
        {
            var document = new Document();
            if (DocumentGroups.Count == 0) DocumentGroups.Add(new DocumentGroup());
            DocumentGroups[0].Items.Add(document);
            return document;
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.NoDocuments
{
    public class Document : BaseDocument { }
}
