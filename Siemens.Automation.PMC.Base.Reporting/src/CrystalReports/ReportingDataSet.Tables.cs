// Typed tables of the ReportingDataSet (the designer file holds the row classes only).
namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports {

    public partial class ReportingDataSet {
        private ReportHeaderDataTable tableReportHeader;
        private ReportOptionsDataTable tableReportOptions;
        private ChartHeaderDataTable tableChartHeader;
        private ChartValueNamesDataTable tableChartValueNames;
        private ChartValuesDataTable tableChartValues;
        private ChartDateTimeDataTable tableChartDateTime;
        private ReportXYChartValuesDataTable tableReportXYChartValues;
        private DayNamesDataTable tableDayNames;
        private MonthNamesDataTable tableMonthNames;
        private TableHeaderDataTable tableTableHeader;
        private TableValuesDataTable tableTableValues;
        private TableHeaderGroupedDataTable tableTableHeaderGrouped;
        private TableValuesGroupedDataTable tableTableValuesGrouped;
        private TableReportCADataTable tableTableReportCA;
        private ReportTextDataTable tableReportText;

        public ReportingDataSet() {
            this.DataSetName = "ReportingDataSet";
            this.tableReportHeader = new ReportHeaderDataTable();
            base.Tables.Add(this.tableReportHeader);
            this.tableReportOptions = new ReportOptionsDataTable();
            base.Tables.Add(this.tableReportOptions);
            this.tableChartHeader = new ChartHeaderDataTable();
            base.Tables.Add(this.tableChartHeader);
            this.tableChartValueNames = new ChartValueNamesDataTable();
            base.Tables.Add(this.tableChartValueNames);
            this.tableChartValues = new ChartValuesDataTable();
            base.Tables.Add(this.tableChartValues);
            this.tableChartDateTime = new ChartDateTimeDataTable();
            base.Tables.Add(this.tableChartDateTime);
            this.tableReportXYChartValues = new ReportXYChartValuesDataTable();
            base.Tables.Add(this.tableReportXYChartValues);
            this.tableDayNames = new DayNamesDataTable();
            base.Tables.Add(this.tableDayNames);
            this.tableMonthNames = new MonthNamesDataTable();
            base.Tables.Add(this.tableMonthNames);
            this.tableTableHeader = new TableHeaderDataTable();
            base.Tables.Add(this.tableTableHeader);
            this.tableTableValues = new TableValuesDataTable();
            base.Tables.Add(this.tableTableValues);
            this.tableTableHeaderGrouped = new TableHeaderGroupedDataTable();
            base.Tables.Add(this.tableTableHeaderGrouped);
            this.tableTableValuesGrouped = new TableValuesGroupedDataTable();
            base.Tables.Add(this.tableTableValuesGrouped);
            this.tableTableReportCA = new TableReportCADataTable();
            base.Tables.Add(this.tableTableReportCA);
            this.tableReportText = new ReportTextDataTable();
            base.Tables.Add(this.tableReportText);
        }

        public ReportHeaderDataTable ReportHeader { get { return this.tableReportHeader; } }
        public ReportOptionsDataTable ReportOptions { get { return this.tableReportOptions; } }
        public ChartHeaderDataTable ChartHeader { get { return this.tableChartHeader; } }
        public ChartValueNamesDataTable ChartValueNames { get { return this.tableChartValueNames; } }
        public ChartValuesDataTable ChartValues { get { return this.tableChartValues; } }
        public ChartDateTimeDataTable ChartDateTime { get { return this.tableChartDateTime; } }
        public ReportXYChartValuesDataTable ReportXYChartValues { get { return this.tableReportXYChartValues; } }
        public DayNamesDataTable DayNames { get { return this.tableDayNames; } }
        public MonthNamesDataTable MonthNames { get { return this.tableMonthNames; } }
        public TableHeaderDataTable TableHeader { get { return this.tableTableHeader; } }
        public TableValuesDataTable TableValues { get { return this.tableTableValues; } }
        public TableHeaderGroupedDataTable TableHeaderGrouped { get { return this.tableTableHeaderGrouped; } }
        public TableValuesGroupedDataTable TableValuesGrouped { get { return this.tableTableValuesGrouped; } }
        public TableReportCADataTable TableReportCA { get { return this.tableTableReportCA; } }
        public ReportTextDataTable ReportText { get { return this.tableReportText; } }

        public partial class ReportHeaderDataTable : global::System.Data.DataTable {
            public ReportHeaderDataTable() : base("ReportHeader") {
                this.Columns.Add("CompanyName", typeof(string));
                this.Columns.Add("CompanyLogo", typeof(byte[]));
                this.Columns.Add("ReportName", typeof(string));
                this.Columns.Add("FooterString1", typeof(string));
                this.Columns.Add("FooterString2", typeof(string));
                this.Columns.Add("PrintPageNumbers", typeof(bool));
                this.Columns.Add("PrintDate", typeof(bool));
                this.Columns.Add("DateOfReport", typeof(string));
                this.Columns.Add("ReportFooter", typeof(string));
            }

            public global::System.Data.DataRow AddReportHeaderRow(string CompanyName, byte[] CompanyLogo, string ReportName, string FooterString1, string FooterString2, bool PrintPageNumbers, bool PrintDate, string DateOfReport, string ReportFooter) {
                return this.Rows.Add(new object[] {CompanyName, CompanyLogo, ReportName, FooterString1, FooterString2, PrintPageNumbers, PrintDate, DateOfReport, ReportFooter});
            }
        }

        public partial class ReportOptionsDataTable : global::System.Data.DataTable {
            public ReportOptionsDataTable() : base("ReportOptions") {
                this.Columns.Add("printTable", typeof(bool));
                this.Columns.Add("printTotalWork", typeof(bool));
                this.Columns.Add("totalWorkLabel", typeof(string));
                this.Columns.Add("totalWorkValue", typeof(string));
                this.Columns.Add("ChartsCount", typeof(int));
                this.Columns.Add("Range", typeof(int));
            }

            internal global::System.Data.DataColumn printTableColumn { get { return this.Columns["printTable"]; } }
            internal global::System.Data.DataColumn printTotalWorkColumn { get { return this.Columns["printTotalWork"]; } }
            internal global::System.Data.DataColumn totalWorkLabelColumn { get { return this.Columns["totalWorkLabel"]; } }
            internal global::System.Data.DataColumn totalWorkValueColumn { get { return this.Columns["totalWorkValue"]; } }
            internal global::System.Data.DataColumn ChartsCountColumn { get { return this.Columns["ChartsCount"]; } }
            internal global::System.Data.DataColumn RangeColumn { get { return this.Columns["Range"]; } }

            public ReportOptionsRow AddReportOptionsRow(bool printTable, bool printTotalWork, string totalWorkLabel, string totalWorkValue, int ChartsCount, int Range) {
                return ((ReportOptionsRow)(this.Rows.Add(new object[] {printTable, printTotalWork, totalWorkLabel, totalWorkValue, ChartsCount, Range})));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ReportOptionsRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(ReportOptionsRow);
            }
        }

        public partial class ChartHeaderDataTable : global::System.Data.DataTable {
            public ChartHeaderDataTable() : base("ChartHeader") {
                this.Columns.Add("ChartID", typeof(int));
                this.Columns.Add("ChartTitle", typeof(string));
                this.Columns.Add("ChartYDataTitle", typeof(string));
                this.Columns.Add("ChartXDataTitle", typeof(string));
                this.Columns.Add("Interval", typeof(string));
            }

            internal global::System.Data.DataColumn ChartIDColumn { get { return this.Columns["ChartID"]; } }
            internal global::System.Data.DataColumn ChartTitleColumn { get { return this.Columns["ChartTitle"]; } }
            internal global::System.Data.DataColumn ChartYDataTitleColumn { get { return this.Columns["ChartYDataTitle"]; } }
            internal global::System.Data.DataColumn ChartXDataTitleColumn { get { return this.Columns["ChartXDataTitle"]; } }
            internal global::System.Data.DataColumn IntervalColumn { get { return this.Columns["Interval"]; } }

            public ChartHeaderRow AddChartHeaderRow(int ChartID, string ChartTitle, string ChartYDataTitle, string ChartXDataTitle, string Interval) {
                return ((ChartHeaderRow)(this.Rows.Add(new object[] {ChartID, ChartTitle, ChartYDataTitle, ChartXDataTitle, Interval})));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ChartHeaderRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(ChartHeaderRow);
            }
        }

        public partial class ChartValueNamesDataTable : global::System.Data.DataTable {
            public ChartValueNamesDataTable() : base("ChartValueNames") {
                this.Columns.Add("ValueID", typeof(int));
                this.Columns.Add("ValueName", typeof(string));
            }

            public global::System.Data.DataRow AddChartValueNamesRow(int ValueID, string ValueName) {
                return this.Rows.Add(new object[] {ValueID, ValueName});
            }
        }

        public partial class ChartValuesDataTable : global::System.Data.DataTable {
            public ChartValuesDataTable() : base("ChartValues") {
                this.Columns.Add("ChartID", typeof(int));
                this.Columns.Add("ValueID", typeof(int));
                this.Columns.Add("When", typeof(global::System.DateTime));
                this.Columns.Add("WhenNumber", typeof(double));
                this.Columns.Add("WhenString", typeof(string));
                this.Columns.Add("Value", typeof(double));
            }

            public global::System.Data.DataRow AddChartValuesRow(int ChartID, int ValueID, global::System.DateTime When, double WhenNumber, string WhenString, double Value) {
                return this.Rows.Add(new object[] {ChartID, ValueID, When, WhenNumber, WhenString, Value});
            }
        }

        public partial class ChartDateTimeDataTable : global::System.Data.DataTable {
            public ChartDateTimeDataTable() : base("ChartDateTime") {
                this.Columns.Add("d1", typeof(string));
                this.Columns.Add("t1", typeof(string));
                this.Columns.Add("d2", typeof(string));
                this.Columns.Add("t2", typeof(string));
                this.Columns.Add("d3", typeof(string));
                this.Columns.Add("t3", typeof(string));
                this.Columns.Add("d4", typeof(string));
                this.Columns.Add("t4", typeof(string));
                this.Columns.Add("d5", typeof(string));
                this.Columns.Add("t5", typeof(string));
            }

            internal global::System.Data.DataColumn d1Column { get { return this.Columns["d1"]; } }
            internal global::System.Data.DataColumn t1Column { get { return this.Columns["t1"]; } }
            internal global::System.Data.DataColumn d2Column { get { return this.Columns["d2"]; } }
            internal global::System.Data.DataColumn t2Column { get { return this.Columns["t2"]; } }
            internal global::System.Data.DataColumn d3Column { get { return this.Columns["d3"]; } }
            internal global::System.Data.DataColumn t3Column { get { return this.Columns["t3"]; } }
            internal global::System.Data.DataColumn d4Column { get { return this.Columns["d4"]; } }
            internal global::System.Data.DataColumn t4Column { get { return this.Columns["t4"]; } }
            internal global::System.Data.DataColumn d5Column { get { return this.Columns["d5"]; } }
            internal global::System.Data.DataColumn t5Column { get { return this.Columns["t5"]; } }

            public ChartDateTimeRow AddChartDateTimeRow(string d1, string t1, string d2, string t2, string d3, string t3, string d4, string t4, string d5, string t5) {
                return ((ChartDateTimeRow)(this.Rows.Add(new object[] {d1, t1, d2, t2, d3, t3, d4, t4, d5, t5})));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ChartDateTimeRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(ChartDateTimeRow);
            }
        }

        public partial class ReportXYChartValuesDataTable : global::System.Data.DataTable {
            public ReportXYChartValuesDataTable() : base("ReportXYChartValues") {
                this.Columns.Add("ChartID", typeof(int));
                this.Columns.Add("X", typeof(double));
                this.Columns.Add("Y", typeof(double));
            }

            public global::System.Data.DataRow AddReportXYChartValuesRow(int ChartID, double X, double Y) {
                return this.Rows.Add(new object[] {ChartID, X, Y});
            }
        }

        public partial class DayNamesDataTable : global::System.Data.DataTable {
            public DayNamesDataTable() : base("DayNames") {
                this.Columns.Add("Mon", typeof(string));
                this.Columns.Add("Tue", typeof(string));
                this.Columns.Add("Wed", typeof(string));
                this.Columns.Add("Thu", typeof(string));
                this.Columns.Add("Fri", typeof(string));
                this.Columns.Add("Sat", typeof(string));
                this.Columns.Add("Sun", typeof(string));
            }

            public global::System.Data.DataRow AddDayNamesRow(string Mon, string Tue, string Wed, string Thu, string Fri, string Sat, string Sun) {
                return this.Rows.Add(new object[] {Mon, Tue, Wed, Thu, Fri, Sat, Sun});
            }
        }

        public partial class MonthNamesDataTable : global::System.Data.DataTable {
            public MonthNamesDataTable() : base("MonthNames") {
                this.Columns.Add("Jan", typeof(string));
                this.Columns.Add("Feb", typeof(string));
                this.Columns.Add("Mar", typeof(string));
                this.Columns.Add("Apr", typeof(string));
                this.Columns.Add("May", typeof(string));
                this.Columns.Add("Jun", typeof(string));
                this.Columns.Add("Jul", typeof(string));
                this.Columns.Add("Aug", typeof(string));
                this.Columns.Add("Sep", typeof(string));
                this.Columns.Add("Oct", typeof(string));
                this.Columns.Add("Nov", typeof(string));
                this.Columns.Add("Dec", typeof(string));
            }

            internal global::System.Data.DataColumn JanColumn { get { return this.Columns["Jan"]; } }
            internal global::System.Data.DataColumn FebColumn { get { return this.Columns["Feb"]; } }
            internal global::System.Data.DataColumn MarColumn { get { return this.Columns["Mar"]; } }
            internal global::System.Data.DataColumn AprColumn { get { return this.Columns["Apr"]; } }
            internal global::System.Data.DataColumn MayColumn { get { return this.Columns["May"]; } }
            internal global::System.Data.DataColumn JunColumn { get { return this.Columns["Jun"]; } }
            internal global::System.Data.DataColumn JulColumn { get { return this.Columns["Jul"]; } }
            internal global::System.Data.DataColumn AugColumn { get { return this.Columns["Aug"]; } }
            internal global::System.Data.DataColumn SepColumn { get { return this.Columns["Sep"]; } }
            internal global::System.Data.DataColumn OctColumn { get { return this.Columns["Oct"]; } }
            internal global::System.Data.DataColumn NovColumn { get { return this.Columns["Nov"]; } }
            internal global::System.Data.DataColumn DecColumn { get { return this.Columns["Dec"]; } }

            public MonthNamesRow AddMonthNamesRow(string Jan, string Feb, string Mar, string Apr, string May, string Jun, string Jul, string Aug, string Sep, string Oct, string Nov, string Dec) {
                return ((MonthNamesRow)(this.Rows.Add(new object[] {Jan, Feb, Mar, Apr, May, Jun, Jul, Aug, Sep, Oct, Nov, Dec})));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new MonthNamesRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(MonthNamesRow);
            }
        }

        public partial class TableHeaderDataTable : global::System.Data.DataTable {
            public TableHeaderDataTable() : base("TableHeader") {
                this.Columns.Add("Column1", typeof(string));
                this.Columns.Add("Column2", typeof(string));
                this.Columns.Add("Column3", typeof(string));
                this.Columns.Add("Column4", typeof(string));
                this.Columns.Add("Column5", typeof(string));
            }

            public global::System.Data.DataRow AddTableHeaderRow(string Column1, string Column2, string Column3, string Column4, string Column5) {
                return this.Rows.Add(new object[] {Column1, Column2, Column3, Column4, Column5});
            }
        }

        public partial class TableValuesDataTable : global::System.Data.DataTable {
            public TableValuesDataTable() : base("TableValues") {
                this.Columns.Add("Column1", typeof(string));
                this.Columns.Add("Column2", typeof(string));
                this.Columns.Add("Column3", typeof(string));
                this.Columns.Add("Column4", typeof(string));
                this.Columns.Add("Column5", typeof(string));
            }

            public global::System.Data.DataRow AddTableValuesRow(string Column1, string Column2, string Column3, string Column4, string Column5) {
                return this.Rows.Add(new object[] {Column1, Column2, Column3, Column4, Column5});
            }
        }

        public partial class TableHeaderGroupedDataTable : global::System.Data.DataTable {
            public TableHeaderGroupedDataTable() : base("TableHeaderGrouped") {
                this.Columns.Add("GroupID", typeof(int));
                this.Columns.Add("GroupName", typeof(string));
                this.Columns.Add("Column1", typeof(string));
                this.Columns.Add("Column2", typeof(string));
                this.Columns.Add("Column3", typeof(string));
                this.Columns.Add("Column4", typeof(string));
                this.Columns.Add("Column5", typeof(string));
            }

            public global::System.Data.DataRow AddTableHeaderGroupedRow(int GroupID, string GroupName, string Column1, string Column2, string Column3, string Column4, string Column5) {
                return this.Rows.Add(new object[] {GroupID, GroupName, Column1, Column2, Column3, Column4, Column5});
            }
        }

        public partial class TableValuesGroupedDataTable : global::System.Data.DataTable {
            public TableValuesGroupedDataTable() : base("TableValuesGrouped") {
                this.Columns.Add("GroupID", typeof(int));
                this.Columns.Add("Column1", typeof(string));
                this.Columns.Add("Column2", typeof(string));
                this.Columns.Add("Column3", typeof(string));
                this.Columns.Add("Column4", typeof(string));
                this.Columns.Add("Column5", typeof(string));
            }

            public global::System.Data.DataRow AddTableValuesGroupedRow(int GroupID, string Column1, string Column2, string Column3, string Column4, string Column5) {
                return this.Rows.Add(new object[] {GroupID, Column1, Column2, Column3, Column4, Column5});
            }
        }

        public partial class TableReportCADataTable : global::System.Data.DataTable {
            public TableReportCADataTable() : base("TableReportCA") {
                this.Columns.Add("RowType", typeof(int));
                this.Columns.Add("ItemName", typeof(string));
                this.Columns.Add("Consumtion", typeof(string));
                this.Columns.Add("TotalConsumtion", typeof(string));
                this.Columns.Add("Cost", typeof(string));
                this.Columns.Add("TotalCost", typeof(string));
            }

            internal global::System.Data.DataColumn RowTypeColumn { get { return this.Columns["RowType"]; } }
            internal global::System.Data.DataColumn ItemNameColumn { get { return this.Columns["ItemName"]; } }
            internal global::System.Data.DataColumn ConsumtionColumn { get { return this.Columns["Consumtion"]; } }
            internal global::System.Data.DataColumn TotalConsumtionColumn { get { return this.Columns["TotalConsumtion"]; } }
            internal global::System.Data.DataColumn CostColumn { get { return this.Columns["Cost"]; } }
            internal global::System.Data.DataColumn TotalCostColumn { get { return this.Columns["TotalCost"]; } }

            public TableReportCARow AddTableReportCARow(int RowType, string ItemName, string Consumtion, string TotalConsumtion, string Cost, string TotalCost) {
                return ((TableReportCARow)(this.Rows.Add(new object[] {RowType, ItemName, Consumtion, TotalConsumtion, Cost, TotalCost})));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TableReportCARow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(TableReportCARow);
            }
        }

        public partial class ReportTextDataTable : global::System.Data.DataTable {
            public ReportTextDataTable() : base("ReportText") {
                this.Columns.Add("Text", typeof(string));
            }

            internal global::System.Data.DataColumn TextColumn { get { return this.Columns["Text"]; } }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ReportTextRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(ReportTextRow);
            }
        }

        public partial class MonthNamesRow {
            internal MonthNamesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableMonthNames = ((MonthNamesDataTable)(this.Table));
            }
        }
    }
}
