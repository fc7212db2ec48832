// Stands in for smaller DevExpress parts the program touches (alerts, splash screen, printing/report helpers, filter
// criteria, tree list format conditions, accessibility, editor painters and popups) of the DevExpress WinForms suite.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Alerter
{
    public class AlertInfo
    {
        public AlertInfo(string caption, string text) { Caption = caption; Text = text; }
        public AlertInfo(string caption, string text, Image image) : this(caption, text) { Image = image; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class AlertControl : Component
    {
        public AlertControl() { }
        public bool AllowHotTrack { get; set; } = true;
        public int AutoFormDelay { get; set; } = 7000;
        public void Show(Form owner, AlertInfo info) => Show(owner, info.Caption, info.Text, info.Image);
        public void Show(Form owner, string caption, string text) => Show(owner, caption, text, null);
        public void Show(Form owner, string caption, string text, Image image)
        {
            var tip = new ToolTip { ToolTipTitle = caption, IsBalloon = false };
            if (owner != null && owner.IsHandleCreated) tip.Show(text, owner, owner.ClientSize.Width - 250, owner.ClientSize.Height - 80, AutoFormDelay);
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreenManager : Component
    {
        private readonly Form m_Parent;
        private readonly Type m_FormType;
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut) { m_Parent = parentForm; m_FormType = splashFormType; }
    }
}

namespace DevExpress.XtraPrinting
{
    public interface IGraphics
    {
        SizeF MeasureString(string text, Font font, int width, StringFormat format, GraphicsUnit pageUnit);
        SizeF MeasureString(string text, Font font, GraphicsUnit pageUnit);
    }

    public class PrintingSystemBase : Component { }
    public class ProgressReflector { public event EventHandler PositionChanged; }
    public class PrintingSystem : PrintingSystemBase { public ProgressReflector ProgressReflector { get; } = new ProgressReflector(); }
    public class VisualBrick { public string Text { get; set; } public object Value { get; set; } }
    public enum PageInfo { None, PageNumber, DateTime }
}

namespace DevExpress.XtraPrinting.Native
{
    public static class Helper
    {
        public static bool IsEmpty(IEnumerable collection) => collection == null || !collection.Cast<object>().Any();
    }
}

namespace DevExpress.XtraReports
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultBindablePropertyAttribute : Attribute
    {
        public DefaultBindablePropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XRControl : Component
    {
        public string Name { get; set; }
        public virtual string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public RectangleF BoundsF { get; set; }
        public bool Visible { get; set; } = true;
        protected virtual void PutStateToBrick(DevExpress.XtraPrinting.VisualBrick brick, DevExpress.XtraPrinting.PrintingSystemBase ps) { }
    }

    public class XRLabel : XRControl { }
    // a page info without a text prints what it names: the page number (the default) or the date and time
    public class XRPageInfo : XRLabel
    {
        public DevExpress.XtraPrinting.PageInfo PageInfo { get; set; } = DevExpress.XtraPrinting.PageInfo.PageNumber;
        internal string Shown(int pageNumber) => !string.IsNullOrEmpty(Text) ? Text : PageInfo == DevExpress.XtraPrinting.PageInfo.DateTime ? DateTime.Now.ToString() : pageNumber.ToString();
    }
    public class XRPictureBox : XRControl { public Image Image { get; set; } }

    /// <summary>A report: the controls it prints on its page, drawn plainly (images and texts at their bounds).</summary>
    public class XtraReport : Component
    {
        public System.Collections.Generic.List<XRControl> Controls { get; } = new System.Collections.Generic.List<XRControl>();
        public DevExpress.XtraPrinting.PrintingSystem PrintingSystem { get; } = new DevExpress.XtraPrinting.PrintingSystem();
        public void Draw(Graphics g, int pageNumber)
        {
            foreach (var control in Controls.Where(x => x.Visible))
            {
                var picture = control as XRPictureBox;
                if (picture != null) { if (picture.Image != null) g.DrawImage(picture.Image, control.BoundsF); continue; }
                var text = control is XRPageInfo info ? info.Shown(pageNumber) : control.Text;
                using (var brush = new SolidBrush(control.ForeColor.IsEmpty ? Color.Black : control.ForeColor))
                    g.DrawString(text ?? "", control.Font ?? SystemFonts.DefaultFont, brush, control.BoundsF);
            }
        }

        /// <summary>The page as text: a line per row of controls (top to bottom), their texts left to right, tab separated.</summary>
        internal string ToText(int pageNumber)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var row in Controls.Where(x => x.Visible && !(x is XRPictureBox)).GroupBy(x => x.BoundsF.Top).OrderBy(x => x.Key))
            {
                var texts = row.OrderBy(x => x.BoundsF.Left).Select(x => x is XRPageInfo info ? info.Shown(pageNumber) : x.Text).Where(x => !string.IsNullOrEmpty(x));
                if (texts.Any()) sb.AppendLine(string.Join("\t", texts));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Prints a report through the Windows Forms print dialog. No printer is driven: the report's text goes to the file
    /// "&lt;report type&gt;.prn" in the current directory when "Print to file" is chosen, else to standard output.
    /// </summary>
    public class ReportPrintTool
    {
        private readonly XtraReport m_Report;
        public ReportPrintTool(XtraReport report) { m_Report = report; }
        public System.Windows.Forms.DialogResult PrintDialog()
        {
            using (var dialog = new System.Windows.Forms.PrintDialog { AllowPrintToFile = true, UseEXDialog = true })
            {
                var result = dialog.ShowDialog();
                if (result != System.Windows.Forms.DialogResult.OK) return result;
                var settings = dialog.PrinterSettings;
                if (settings.PrintToFile)
                {
                    System.IO.File.WriteAllText(m_Report.GetType().Name + ".prn", m_Report.ToText(1));
                }
                else
                {
                    Console.WriteLine("Printing " + m_Report.GetType().Name + " on '" + settings.PrinterName + "'");
                    Console.Write(m_Report.ToText(1));
                }
                return result;
            }
        }
    }
}

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        public static CriteriaOperator operator &(CriteriaOperator left, CriteriaOperator right) => new BinaryCriteria(left, "And", right);
        public static CriteriaOperator operator |(CriteriaOperator left, CriteriaOperator right) => new BinaryCriteria(left, "Or", right);
        public static CriteriaOperator operator >=(CriteriaOperator left, CriteriaOperator right) => new BinaryCriteria(left, ">=", right);
        public static CriteriaOperator operator <=(CriteriaOperator left, CriteriaOperator right) => new BinaryCriteria(left, "<=", right);
        public static CriteriaOperator operator >(CriteriaOperator left, CriteriaOperator right) => new BinaryCriteria(left, ">", right);
        public static CriteriaOperator operator <(CriteriaOperator left, CriteriaOperator right) => new BinaryCriteria(left, "<", right);
        public static string ToString(CriteriaOperator criteria) => criteria?.ToString() ?? "";
        public static CriteriaOperator Parse(string criteria, params object[] parameters) => new ParsedCriteria(criteria);
    }

    internal class BinaryCriteria : CriteriaOperator
    {
        private readonly CriteriaOperator m_Left, m_Right;
        private readonly string m_Op;
        public BinaryCriteria(CriteriaOperator left, string op, CriteriaOperator right) { m_Left = left; m_Op = op; m_Right = right; }
        public override string ToString() => m_Op == "And" || m_Op == "Or" ? $"({m_Left} {m_Op} {m_Right})" : $"{m_Left} {m_Op} {m_Right}";
    }

    internal class ParsedCriteria : CriteriaOperator
    {
        private readonly string m_Text;
        public ParsedCriteria(string text) { m_Text = text; }
        public override string ToString() => m_Text;
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
        public override string ToString() => "[" + PropertyName + "]";
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value) { Value = value; }
        public object Value { get; }
        public override string ToString() => Value is DateTime d ? "#" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "#" : Value is string s ? "'" + s.Replace("'", "''") + "'" : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    public enum FormatConditionEnum { None, Equal }

    public class StyleFormatCondition
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ApplyToRow { get; set; }
        public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; set; }
        public DevExpress.XtraGrid.FormatConditionEnum Condition { get; set; }
        public object Value1 { get; set; }
    }
}

namespace DevExpress.Accessibility
{
    public interface IAccessibleGridRow { }
    public interface IAccessibleGrid { IAccessibleGridRow GetRow(int index); }
}

namespace DevExpress.XtraTreeList.Accessibility
{
    public class TreeListAccessibleDataRow : DevExpress.Accessibility.IAccessibleGridRow
    {
        public TreeListAccessibleDataRow(TreeList owner, int rowIndex) { TreeList = owner; RowIndex = rowIndex; }
        public TreeList TreeList { get; }
        public int RowIndex { get; }
        public DevExpress.XtraTreeList.Nodes.TreeListNode Node => TreeList.GetNodeByVisibleIndex(RowIndex);
        public virtual string GetValue() => Node == null ? "" : Convert.ToString(Node.GetValue(0));
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        public object ViewInfo { get; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
    }

    public class BaseEditPainter { public virtual void Draw(ControlGraphicsInfoArgs info) => DrawContent(info); protected virtual void DrawContent(ControlGraphicsInfoArgs info) { } }
    public class TextEditPainter : BaseEditPainter { }
}

namespace DevExpress.XtraEditors.Popup
{
    public class PopupBaseForm : Form { public PopupBaseForm() { FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; } }
    public class PopupLookUpEditForm : PopupBaseForm { public object CurrentValue { get; set; } }
}
