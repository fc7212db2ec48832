// Stands in for DevExpress.Utils appearance and format objects (DevExpress WinForms suite).
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; } = System.Windows.Forms.Control.DefaultFont;
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Image Image { get; set; }
        public float FontSizeDelta { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds) => cache.Graphics.DrawString(text, Font, new SolidBrush(ForeColor.IsEmpty ? Color.Black : ForeColor), bounds);
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }
        public System.IFormatProvider Format { get; set; }
        public string GetDisplayText(object val) => val is System.IFormattable f && FormatString != "" ? f.ToString(FormatString.Replace("{0:", "").TrimEnd('}'), Format) : val?.ToString() ?? "";
    }
}

namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
        public ObjectState State { get; set; }
    }

    public class GraphicsCache
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; }
        public Brush GetSolidBrush(Color color) => new SolidBrush(color);
        public ObjectPainter Paint { get; } = new ObjectPainter();
    }

    public class ObjectPainter
    {
        public void DrawImage(GraphicsCache cache, object images, int index, Rectangle bounds, bool enabled)
        {
            var list = images as System.Windows.Forms.ImageList ?? (images is DevExpress.Utils.ImageCollection c ? (System.Windows.Forms.ImageList)c : null);
            if (list != null && index >= 0 && index < list.Images.Count) cache.Graphics.DrawImage(list.Images[index], bounds);
        }
    }
}
