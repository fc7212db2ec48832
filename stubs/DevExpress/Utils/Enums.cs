// Stands in for DevExpress.Utils enums and small value types (DevExpress WinForms suite).
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum FormatType { None, Numeric, DateTime }
    public enum WordWrap { Default, Wrap }
    public enum Locations { Default, Top, Bottom, Left, Right }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning }
    public enum ToolTipType { Default, Standard, SuperTip }

    public class DxImageUri
    {
        private string m_Uri;

        public string Uri { get => m_Uri; set { m_Uri = value; Image = CreateMark(value); Changed?.Invoke(this, System.EventArgs.Empty); } }

        // The image the uri names, drawn as a mark: a green tick for "Apply", a red cross for "Cancel"; none for another uri
        internal System.Drawing.Image Image { get; private set; }

        internal event System.EventHandler Changed;

        private static System.Drawing.Image CreateMark(string uri)
        {
            if (uri != "Apply" && uri != "Cancel") return null;
            var bitmap = new System.Drawing.Bitmap(16, 16);
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            using (var pen = new System.Drawing.Pen(uri == "Apply" ? System.Drawing.Color.Green : System.Drawing.Color.Red, 3))
            {
                if (uri == "Apply")
                {
                    graphics.DrawLines(pen, new[] { new System.Drawing.Point(2, 8), new System.Drawing.Point(6, 12), new System.Drawing.Point(14, 3) });
                }
                else
                {
                    graphics.DrawLine(pen, 3, 3, 13, 13);
                    graphics.DrawLine(pen, 13, 3, 3, 13);
                }
            }
            return bitmap;
        }
    }

    public class KeyShortcut
    {
        public KeyShortcut() { }
        public KeyShortcut(System.Windows.Forms.Keys key) { Key = key; }
        public System.Windows.Forms.Keys Key { get; set; }
        public static KeyShortcut Empty => new KeyShortcut();
    }
}

namespace DevExpress.Utils.Controls
{
    public enum ExpandButtonMode { Normal, Inverted }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Disabled = 4, Selected = 8 }
}
