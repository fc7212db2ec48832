namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports {

    public partial class ReportingDataSet : global::System.Data.DataSet {
        public partial class MonthNamesRow : global::System.Data.DataRow {
            private MonthNamesDataTable tableMonthNames;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Feb {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.FebColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Feb\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.FebColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Mar {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.MarColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mar\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.MarColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Apr {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.AprColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Apr\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.AprColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string May {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.MayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'May\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.MayColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Jun {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.JunColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Jun\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.JunColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Jul {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.JulColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Jul\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.JulColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Aug {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.AugColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Aug\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.AugColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Sep {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.SepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Sep\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.SepColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Oct {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.OctColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Oct\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.OctColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Nov {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.NovColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Nov\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.NovColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Dec {
                get {
                    try {
                        return ((string)(this[this.tableMonthNames.DecColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Dec\' in table \'MonthNames\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMonthNames.DecColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsJanNull() {
                return this.IsNull(this.tableMonthNames.JanColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetJanNull() {
                this[this.tableMonthNames.JanColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFebNull() {
                return this.IsNull(this.tableMonthNames.FebColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFebNull() {
                this[this.tableMonthNames.FebColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMarNull() {
                return this.IsNull(this.tableMonthNames.MarColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMarNull() {
                this[this.tableMonthNames.MarColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAprNull() {
                return this.IsNull(this.tableMonthNames.AprColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAprNull() {
                this[this.tableMonthNames.AprColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMayNull() {
                return this.IsNull(this.tableMonthNames.MayColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMayNull() {
                this[this.tableMonthNames.MayColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsJunNull() {
                return this.IsNull(this.tableMonthNames.JunColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetJunNull() {
                this[this.tableMonthNames.JunColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsJulNull() {
                return this.IsNull(this.tableMonthNames.JulColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetJulNull() {
                this[this.tableMonthNames.JulColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAugNull() {
                return this.IsNull(this.tableMonthNames.AugColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAugNull() {
                this[this.tableMonthNames.AugColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSepNull() {
                return this.IsNull(this.tableMonthNames.SepColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSepNull() {
                this[this.tableMonthNames.SepColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOctNull() {
                return this.IsNull(this.tableMonthNames.OctColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOctNull() {
                this[this.tableMonthNames.OctColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNovNull() {
                return this.IsNull(this.tableMonthNames.NovColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNovNull() {
                this[this.tableMonthNames.NovColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDecNull() {
                return this.IsNull(this.tableMonthNames.DecColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDecNull() {
                this[this.tableMonthNames.DecColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ReportOptionsRow : global::System.Data.DataRow {
            private ReportOptionsDataTable tableReportOptions;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReportOptionsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableReportOptions = ((ReportOptionsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool printTable {
                get {
                    try {
                        return ((bool)(this[this.tableReportOptions.printTableColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'printTable\' in table \'ReportOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportOptions.printTableColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool printTotalWork {
                get {
                    try {
                        return ((bool)(this[this.tableReportOptions.printTotalWorkColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'printTotalWork\' in table \'ReportOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportOptions.printTotalWorkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string totalWorkLabel {
                get {
                    try {
                        return ((string)(this[this.tableReportOptions.totalWorkLabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'totalWorkLabel\' in table \'ReportOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportOptions.totalWorkLabelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string totalWorkValue {
                get {
                    try {
                        return ((string)(this[this.tableReportOptions.totalWorkValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'totalWorkValue\' in table \'ReportOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportOptions.totalWorkValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ChartsCount {
                get {
                    try {
                        return ((int)(this[this.tableReportOptions.ChartsCountColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ChartsCount\' in table \'ReportOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportOptions.ChartsCountColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Range
            {
                get
                {
                    try
                    {
                        return ((int)(this[this.tableReportOptions.RangeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Range\' in table \'ReportOptions\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableReportOptions.RangeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsprintTableNull() {
                return this.IsNull(this.tableReportOptions.printTableColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetprintTableNull() {
                this[this.tableReportOptions.printTableColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsprintTotalWorkNull() {
                return this.IsNull(this.tableReportOptions.printTotalWorkColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetprintTotalWorkNull() {
                this[this.tableReportOptions.printTotalWorkColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IstotalWorkLabelNull() {
                return this.IsNull(this.tableReportOptions.totalWorkLabelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SettotalWorkLabelNull() {
                this[this.tableReportOptions.totalWorkLabelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IstotalWorkValueNull() {
                return this.IsNull(this.tableReportOptions.totalWorkValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SettotalWorkValueNull() {
                this[this.tableReportOptions.totalWorkValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChartsCountNull() {
                return this.IsNull(this.tableReportOptions.ChartsCountColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChartsCountNull() {
                this[this.tableReportOptions.ChartsCountColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRangeNull()
            {
                return this.IsNull(this.tableReportOptions.RangeColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRangeNull()
            {
                this[this.tableReportOptions.RangeColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ChartHeaderRow : global::System.Data.DataRow {
            private ChartHeaderDataTable tableChartHeader;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChartHeaderRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableChartHeader = ((ChartHeaderDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ChartID {
                get {
                    try {
                        return ((int)(this[this.tableChartHeader.ChartIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ChartID\' in table \'ChartHeader\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartHeader.ChartIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ChartTitle {
                get {
                    try {
                        return ((string)(this[this.tableChartHeader.ChartTitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ChartTitle\' in table \'ChartHeader\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartHeader.ChartTitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ChartYDataTitle {
                get {
                    try {
                        return ((string)(this[this.tableChartHeader.ChartYDataTitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ChartYDataTitle\' in table \'ChartHeader\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartHeader.ChartYDataTitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ChartXDataTitle {
                get {
                    try {
                        return ((string)(this[this.tableChartHeader.ChartXDataTitleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ChartXDataTitle\' in table \'ChartHeader\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartHeader.ChartXDataTitleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Interval {
                get {
                    try {
                        return ((string)(this[this.tableChartHeader.IntervalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Interval\' in table \'ChartHeader\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartHeader.IntervalColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChartIDNull() {
                return this.IsNull(this.tableChartHeader.ChartIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChartIDNull() {
                this[this.tableChartHeader.ChartIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChartTitleNull() {
                return this.IsNull(this.tableChartHeader.ChartTitleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChartTitleNull() {
                this[this.tableChartHeader.ChartTitleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChartYDataTitleNull() {
                return this.IsNull(this.tableChartHeader.ChartYDataTitleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChartYDataTitleNull() {
                this[this.tableChartHeader.ChartYDataTitleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChartXDataTitleNull() {
                return this.IsNull(this.tableChartHeader.ChartXDataTitleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChartXDataTitleNull() {
                this[this.tableChartHeader.ChartXDataTitleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIntervalNull() {
                return this.IsNull(this.tableChartHeader.IntervalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIntervalNull() {
                this[this.tableChartHeader.IntervalColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ReportTextRow : global::System.Data.DataRow {
            private ReportTextDataTable tableReportText;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReportTextRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableReportText = ((ReportTextDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Text {
                get {
                    try {
                        return ((string)(this[this.tableReportText.TextColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Text\' in table \'ReportText\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReportText.TextColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTextNull() {
                return this.IsNull(this.tableReportText.TextColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTextNull() {
                this[this.tableReportText.TextColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ChartDateTimeRow : global::System.Data.DataRow {
            private ChartDateTimeDataTable tableChartDateTime;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChartDateTimeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableChartDateTime = ((ChartDateTimeDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string d1 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.d1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'d1\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.d1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string t1 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.t1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'t1\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.t1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string d2 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.d2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'d2\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.d2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string t2 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.t2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'t2\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.t2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string d3 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.d3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'d3\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.d3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string t3 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.t3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'t3\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.t3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string d4 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.d4Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'d4\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.d4Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string t4 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.t4Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'t4\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.t4Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string d5 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.d5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'d5\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.d5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string t5 {
                get {
                    try {
                        return ((string)(this[this.tableChartDateTime.t5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'t5\' in table \'ChartDateTime\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableChartDateTime.t5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isd1Null() {
                return this.IsNull(this.tableChartDateTime.d1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setd1Null() {
                this[this.tableChartDateTime.d1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ist1Null() {
                return this.IsNull(this.tableChartDateTime.t1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sett1Null() {
                this[this.tableChartDateTime.t1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isd2Null() {
                return this.IsNull(this.tableChartDateTime.d2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setd2Null() {
                this[this.tableChartDateTime.d2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ist2Null() {
                return this.IsNull(this.tableChartDateTime.t2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sett2Null() {
                this[this.tableChartDateTime.t2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isd3Null() {
                return this.IsNull(this.tableChartDateTime.d3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setd3Null() {
                this[this.tableChartDateTime.d3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ist3Null() {
                return this.IsNull(this.tableChartDateTime.t3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sett3Null() {
                this[this.tableChartDateTime.t3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isd4Null() {
                return this.IsNull(this.tableChartDateTime.d4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setd4Null() {
                this[this.tableChartDateTime.d4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ist4Null() {
                return this.IsNull(this.tableChartDateTime.t4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sett4Null() {
                this[this.tableChartDateTime.t4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isd5Null() {
                return this.IsNull(this.tableChartDateTime.d5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setd5Null() {
                this[this.tableChartDateTime.d5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ist5Null() {
                return this.IsNull(this.tableChartDateTime.t5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sett5Null() {
                this[this.tableChartDateTime.t5Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class TableReportCARow : global::System.Data.DataRow {
            private TableReportCADataTable tableTableReportCA;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TableReportCARow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTableReportCA = ((TableReportCADataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RowType {
                get {
                    try {
                        return ((int)(this[this.tableTableReportCA.RowTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RowType\' in table \'TableReportCA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTableReportCA.RowTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ItemName {
                get {
                    try {
                        return ((string)(this[this.tableTableReportCA.ItemNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ItemName\' in table \'TableReportCA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTableReportCA.ItemNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Consumtion {
                get {
                    try {
                        return ((string)(this[this.tableTableReportCA.ConsumtionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Consumtion\' in table \'TableReportCA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTableReportCA.ConsumtionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TotalConsumtion {
                get {
                    try {
                        return ((string)(this[this.tableTableReportCA.TotalConsumtionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TotalConsumtion\' in table \'TableReportCA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTableReportCA.TotalConsumtionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Cost {
                get {
                    try {
                        return ((string)(this[this.tableTableReportCA.CostColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Cost\' in table \'TableReportCA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTableReportCA.CostColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TotalCost {
                get {
                    try {
                        return ((string)(this[this.tableTableReportCA.TotalCostColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TotalCost\' in table \'TableReportCA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTableReportCA.TotalCostColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
