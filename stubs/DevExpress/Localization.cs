// Stands in for the DevExpress localizers (XtraBars, XtraGrid, XtraTreeList, XtraLayout, XtraPrinting, XtraEditors)
// of the DevExpress WinForms suite: each keeps its active instance and returns its string ids as text.
namespace DevExpress.XtraBars.Localization
{
    public enum BarString { None }
    public class BarLocalizer { public static BarLocalizer Active { get; set; } = new BarLocalizer(); public virtual string GetLocalizedString(BarString id) => id.ToString(); }
    public class BarResLocalizer : BarLocalizer { }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { None, Find, Clear }
    public class GridLocalizer { public static GridLocalizer Active { get; set; } = new GridLocalizer(); public virtual string GetLocalizedString(GridStringId id) => id.ToString(); }
    public class GridResLocalizer : GridLocalizer { }
}

namespace DevExpress.XtraTreeList.Localization
{
    public enum TreeListStringId { None }
    public class TreeListLocalizer { public static TreeListLocalizer Active { get; set; } = new TreeListLocalizer(); public virtual string GetLocalizedString(TreeListStringId id) => id.ToString(); }
    public class TreeListResLocalizer : TreeListLocalizer { }
}

namespace DevExpress.XtraLayout.Localization
{
    public enum LayoutStringId { None }
    public class LayoutLocalizer { public static LayoutLocalizer Active { get; set; } = new LayoutLocalizer(); public virtual string GetLocalizedString(LayoutStringId id) => id.ToString(); }
    public class LayoutResLocalizer : LayoutLocalizer { }
}

namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId { None }
    public class PreviewLocalizer { public static PreviewLocalizer Active { get; set; } = new PreviewLocalizer(); public virtual string GetLocalizedString(PreviewStringId id) => id.ToString(); }
    public class PreviewResLocalizer : PreviewLocalizer { }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum StringId { None }
    public class Localizer { public static Localizer Active { get; set; } = new Localizer(); public virtual string GetLocalizedString(StringId id) => id.ToString(); }
    public class EditResLocalizer : Localizer { }
}
