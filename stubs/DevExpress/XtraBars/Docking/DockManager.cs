// Stands in for DevExpress.XtraBars.Docking (DockManager, DockPanel, ControlContainer) of the DevExpress WinForms suite:
// dock panels are plain panels docked to a side of the form that can be shown and hidden, resized by a splitter along their inner edge.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden }

    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }

    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);

    public class ActivePanelChangedEventArgs : DockPanelEventArgs
    {
        public ActivePanelChangedEventArgs(DockPanel panel, DockPanel oldPanel) : base(panel) { OldPanel = oldPanel; }
        public DockPanel OldPanel { get; }
    }

    public delegate void ActivePanelChangedEventHandler(object sender, ActivePanelChangedEventArgs e);

    public class CustomHeaderButton : DevExpress.XtraBars.Docking2010.ButtonBase
    {
        public CustomHeaderButton(string caption, Image image, int imageIndex, HorizontalImageLocation imageLocation, ButtonStyle style, string toolTip, bool useCaption, int visibleIndex, bool enabled, DevExpress.Utils.SuperToolTip superTip, bool isChecked, bool isLeft, bool visible, DevExpress.Utils.AppearanceObject appearance, object images, object tag, int groupIndex)
        { IsChecked = isChecked; Images = images; Caption = caption; Image = image; ImageIndex = imageIndex; Style = style; ToolTip = toolTip; Enabled = enabled; Checked = isChecked; Visible = visible; Tag = tag; GroupIndex = groupIndex; }
    }

    public class DockingOptions
    {
        public bool ShowCaptionImage { get; set; }
        public bool HideImmediatelyOnAutoHide { get; set; }
    }

    public class SerializationOptions
    {
        public bool RestoreDockPanelsText { get; set; } = true;
    }

    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
    }

    public class DockPanelOptions
    {
    }

    public class DockPanel : Panel
    {
        private DockingStyle m_Dock = DockingStyle.Left;
        private DockVisibility m_Visibility;
        private readonly Label m_Caption = new Label { Dock = DockStyle.Top, Height = 18, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
        private readonly List<DockPanel> m_Children = new List<DockPanel>();
        private DockPanel m_ActiveChild;
        private ToolStrip m_Tabs;

        public DockPanel()
        {
            Controls.Add(m_Caption);
            CustomHeaderButtons = new CustomHeaderButtonCollection(this);
            Width = 200;
        }

        public event ButtonEventHandler CustomButtonClick;
        public event ButtonEventHandler CustomButtonChecked;
        public event ButtonEventHandler CustomButtonUnchecked;
        public event DockPanelEventHandler ClosingPanel;
        public event DockPanelEventHandler ClosedPanel;
        public event DockPanelEventHandler VisibilityChanged;

        public DockManager DockManager { get; internal set; }
        public Guid ID { get; set; }
        public Image Image { get; set; }
        public Size OriginalSize { get; set; }
        public Size FloatSize { get; set; }
        public Point FloatLocation { get; set; }
        public bool FloatVertical { get; set; }
        public int SavedIndex { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public CustomHeaderButtonCollection CustomHeaderButtons { get; }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The caption docks first so the container fills the rest below it.
            if (e.Control != m_Caption) m_Caption.SendToBack();
            if (!(e.Control is DockPanel panel)) return;
            m_Children.Add(panel);
            panel.VisibilityChanged += (s, a) => ShowTabs();
            panel.TextChanged += (s, a) => ShowTabs();
            ShowTabs();
        }

        // A panel holding other panels shows a tab per shown panel below them; a tab brings its panel to the front.
        private void ShowTabs()
        {
            var panels = m_Children.Where(p => p.Visibility != DockVisibility.Hidden).ToList();
            var active = panels.Contains(m_ActiveChild) ? m_ActiveChild : panels.FirstOrDefault();
            if (m_Tabs == null) Controls.Add(m_Tabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow });
            m_Tabs.Items.Clear();
            foreach (var p in panels) m_Tabs.Items.Add(new ToolStripButton(p.Text, null, (s, e) => ActiveChild = p) { Checked = p == active });
            active?.BringToFront();
        }
        public override string Text { get => base.Text; set { base.Text = value; m_Caption.Text = value; } }
        public bool Tabbed { get; set; }
        public DockPanel ActiveChild { get => m_ActiveChild; set { m_ActiveChild = value; ShowTabs(); } }

        public new DockingStyle Dock
        {
            get => m_Dock;
            set
            {
                m_Dock = value;
                base.Dock = value == DockingStyle.Top ? DockStyle.Top : value == DockingStyle.Bottom ? DockStyle.Bottom
                    : value == DockingStyle.Left ? DockStyle.Left : value == DockingStyle.Right ? DockStyle.Right
                    : value == DockingStyle.Fill ? DockStyle.Fill : DockStyle.None;
            }
        }

        public DockVisibility Visibility
        {
            get => m_Visibility;
            set
            {
                if (m_Visibility == value) return;
                m_Visibility = value;
                base.Visible = value != DockVisibility.Hidden;
                // A floating panel shows in a window of its own, at its float location and size.
                if (m_Dock == DockingStyle.Float && Parent == null && value != DockVisibility.Hidden && DockManager?.Form != null)
                {
                    var floatForm = new Form { Text = Text, StartPosition = FormStartPosition.Manual, Location = FloatLocation, Size = FloatSize, ShowInTaskbar = false, Owner = DockManager.Form.FindForm() };
                    floatForm.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Close(); } };
                    base.Dock = DockStyle.Fill;
                    floatForm.Controls.Add(this);
                }
                if (m_Dock == DockingStyle.Float && Parent is Form floating && floating != DockManager?.Form) floating.Visible = value != DockVisibility.Hidden;
                VisibilityChanged?.Invoke(this, new DockPanelEventArgs(this));
            }
        }

        // a panel shown in a container of tabs comes to the front there
        public new void Show() { Visibility = DockVisibility.Visible; if (Parent is DockPanel container) container.ActiveChild = this; }
        public new void Hide() => Visibility = DockVisibility.Hidden;
        public void Close()
        {
            ClosingPanel?.Invoke(this, new DockPanelEventArgs(this));
            Hide();
            ClosedPanel?.Invoke(this, new DockPanelEventArgs(this));
            DockManager?.RaiseClosedPanel(this);
        }

        // a panel docked to an edge of the window is resized by a splitter along its inner edge
        internal void AddSplitter()
        {
            if (Parent == null || Parent is DockPanel || m_Dock == DockingStyle.Fill || m_Dock == DockingStyle.Float) return;
            var splitter = new Splitter { Dock = base.Dock, MinSize = 20, Visible = m_Visibility != DockVisibility.Hidden };
            Parent.Controls.Add(splitter);
            Parent.Controls.SetChildIndex(splitter, Parent.Controls.GetChildIndex(this));
            VisibilityChanged += (s, e) => splitter.Visible = m_Visibility != DockVisibility.Hidden;
        }

        internal void RaiseButton(IButton button)
        {
            var e = new ButtonEventArgs(button);
            CustomButtonClick?.Invoke(this, e);
            if (button.Properties.Style != ButtonStyle.CheckButton) return;
            if (button.Properties.Checked) CustomButtonChecked?.Invoke(this, e); else CustomButtonUnchecked?.Invoke(this, e);
        }

        private static Image ImageAt(object images, int index)
        {
            var list = images as ImageList ?? (images is DevExpress.Utils.ImageCollection c ? (ImageList)c : null);
            return list != null && index >= 0 && index < list.Images.Count ? list.Images[index] : null;
        }

        internal void AddHeaderButton(CustomHeaderButton button)
        {
            var view = new Button { Dock = DockStyle.Right, Width = 22, Image = button.Image ?? ImageAt(button.Images, button.ImageIndex), FlatStyle = FlatStyle.Flat, Visible = button.Visible };
            view.Click += (s, e) =>
            {
                if (button.Style == ButtonStyle.CheckButton) button.Checked = !button.Checked;
                RaiseButton(button);
            };
            m_Caption.Controls.Add(view);
        }
    }

    public class CustomHeaderButtonCollection : List<CustomHeaderButton>
    {
        private readonly DockPanel m_Owner;
        internal CustomHeaderButtonCollection(DockPanel owner) { m_Owner = owner; }
        public new void Add(CustomHeaderButton button) { base.Add(button); m_Owner.AddHeaderButton(button); }
        public void AddRange(IButton[] buttons) { foreach (var b in buttons.OfType<CustomHeaderButton>()) Add(b); }
        public new void AddRange(IEnumerable<CustomHeaderButton> buttons) { foreach (var b in buttons) Add(b); }
    }

    public class DockPanelCollection : List<DockPanel>
    {
        public DockPanel this[string text] => this.FirstOrDefault(p => p.Text == text);
        public DockPanel[] ToArray(bool dummy = false) => base.ToArray();
    }

    public class DockManager : Component, ISupportInitialize
    {
        private ContainerControl m_Form;
        private DockPanel m_ActivePanel;

        public DockManager() { }

        public event ActivePanelChangedEventHandler ActivePanelChanged;
        public event DockPanelEventHandler ClosedPanel;
        public event DockPanelEventHandler ClosingPanel;

        public DockPanelCollection Panels { get; } = new DockPanelCollection();
        public DockPanelCollection RootPanels { get; } = new RootPanelCollection();
        public DockPanelCollection HiddenPanels { get; } = new DockPanelCollection();
        public TopZIndexControlsCollection TopZIndexControls { get; } = new TopZIndexControlsCollection();
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        public SerializationOptions SerializationOptions { get; } = new SerializationOptions();
        public object MenuManager { get; set; }
        public object Images { get; set; }
        public int AutoHideSpeed { get; set; }

        public ContainerControl Form
        {
            get => m_Form;
            set => m_Form = value;
        }

        public DockPanel ActivePanel
        {
            get => m_ActivePanel;
            set
            {
                if (m_ActivePanel == value) return;
                var old = m_ActivePanel;
                m_ActivePanel = value;
                if (value?.Parent is DockPanel container) container.ActiveChild = value;
                ActivePanelChanged?.Invoke(this, new ActivePanelChangedEventArgs(value, old));
            }
        }

        internal void Attach(DockPanel panel)
        {
            if (Panels.Contains(panel)) return;
            panel.DockManager = this;
            Panels.Add(panel);
            panel.AddSplitter();
            panel.Enter += (s, e) => ActivePanel = panel;
        }

        internal void RaiseClosedPanel(DockPanel panel) => ClosedPanel?.Invoke(this, new DockPanelEventArgs(panel));

        public void BeginInit() { }
        public void EndInit()
        {
            foreach (var panel in RootPanels.Concat(HiddenPanels).ToList()) Attach(panel);
            foreach (var panel in HiddenPanels) panel.Visibility = DockVisibility.Hidden;
        }
        public void ForceInitialize() => EndInit();
        public void SaveLayoutToXml(string xmlFile) { using (var stream = File.Create(xmlFile)) SaveLayoutToStream(stream); }
        public void RestoreFromXml(string xmlFile) { using (var stream = File.OpenRead(xmlFile)) RestoreFromStream(stream); }

        // The layout kept is which panel shows: a line "ID Visibility" per panel.
        public void SaveLayoutToStream(Stream stream)
        {
            var writer = new StreamWriter(stream);
            foreach (var panel in Panels) writer.WriteLine(panel.ID + " " + panel.Visibility);
            writer.Flush();
        }

        public void RestoreFromStream(Stream stream)
        {
            var reader = new StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var parts = line.Split(' ');
                DockVisibility visibility;
                var panel = Panels.FirstOrDefault(p => parts.Length == 2 && p.ID.ToString() == parts[0]);
                if (panel != null && Enum.TryParse(parts[1], out visibility)) panel.Visibility = visibility;
            }
        }

        private class RootPanelCollection : DockPanelCollection { }
    }

    /// <summary>Names of the controls kept above the dock panels, in order.</summary>
    public class TopZIndexControlsCollection : System.Collections.CollectionBase
    {
        public void AddRange(string[] names) { foreach (var name in names) List.Add(name); }
    }
}
