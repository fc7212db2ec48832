// Stand-in for the Office Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no
// registry serves. Only the members Base.Util's ExcelReader calls. Excel is not installed here, so
// creating the application fails as COM does when the class is not registered.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform
    {
        xlMacintosh = 1,
        xlWindows = 2,
        xlMSDOS = 3
    }

    public class ApplicationClass
    {
        public ApplicationClass()
        {
            throw new COMException("Class not registered (Excel is not installed)", unchecked((int)0x80040154));
        }

        public bool Visible { get; set; }

        public bool ScreenUpdating { get; set; }

        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks { get; }

        public void Quit()
        {
        }
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }

        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Sheets
    {
        object get_Item(object Index);
    }

    public interface Worksheet
    {
        Range Columns { get; }

        Range get_Range(object Cell1, object Cell2);
    }

    public interface Range
    {
        int Count { get; }

        Range Cells { get; }

        object Value2 { get; set; }
    }
}
