// Stands in for DevExpress.Utils tool tips (ToolTipController, SuperToolTip) of the DevExpress WinForms suite:
// shown through a plain System.Windows.Forms.ToolTip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem { }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public DefaultBoolean AllowHtmlText { get; set; }
        public void Setup(SuperToolTipSetupArgs args) { Items.Clear(); Items.Add(new ToolTipTitleItem { Text = args.Title.Text }); Items.Add(new ToolTipItem { Text = args.Contents.Text }); }
        public override string ToString() => string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text));
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipItem Title { get; } = new ToolTipItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public Image ToolTipImage { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public bool Interval { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipController : Component
    {
        private readonly ToolTip m_ToolTip = new ToolTip();
        public ToolTipController(IContainer container) { container.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public ToolTipType ToolTipType { get; set; }
        public object ImageList { get; set; }
        public int ImageIndex { get; set; }
        public bool AllowHtmlText { get; set; }
        public bool ShowBeak { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void SetToolTip(Control control, string text) { m_ToolTip.SetToolTip(control, text); Hook(control); }
        public void SetTitle(Control control, string title) { m_ToolTip.ToolTipTitle = title; Hook(control); }
        public void SetToolTipIconType(Control control, ToolTipIconType type) { }
        public void SetAllowHtmlText(Control control, DefaultBoolean allow) { }
        private readonly HashSet<Control> m_Hooked = new HashSet<Control>();
        private void Hook(Control control)
        {
            if (!m_Hooked.Add(control)) return;
            control.MouseMove += (s, e) =>
            {
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, e.Location);
                GetActiveObjectInfo?.Invoke(this, args);
                if (args.Info != null && args.Info.Text != m_ToolTip.GetToolTip(control)) m_ToolTip.SetToolTip(control, args.Info.Text);
            };
        }
    }

    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController() { }
        public void SetAllowHtmlText(Control control, DefaultBoolean allow) { }
    }
}
