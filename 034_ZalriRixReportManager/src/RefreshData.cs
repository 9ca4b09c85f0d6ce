/*
 * Takes a snapshot of the current report settings so that state can be restored later.
 * RecordCurrentSettings copies values into private fields: the report SQL, the selection text, the
 * check-box and option values and the variable list come from GlobalValues, and the period/year
 * choices and selection-row arrays come from ReportObjects. The read-only properties then expose
 * that snapshot. Until RecordCurrentSettings runs, the initialized strings read as empty and the
 * arrays and ints hold their defaults, which are null and zero.
 */
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.ReportManager
{
    #region RefreshData
    // Simple class to record settings and data that can restore the current state
    public class RefreshData
    {
        #region Properties
        /// <summary>
        /// Unlike the other properties, this one is settable and RecordCurrentSettings does not
        /// fill it, so it holds only what a caller assigns.
        /// </summary>
        public string OriginalReportData { get; set;}
        public string ReportQuery { get { return reportQuery; } }
        public string ReportSelect { get { return reportSelect; } }
        public string PeriodYearSelection1 { get { return _periodYear1; } }
        public string PeriodYearSelection2 { get { return _periodYear2; } }
        /// <summary>
        /// The array properties return the stored array itself, so a caller that changes an element
        /// also changes the snapshot held here.
        /// </summary>
        public string[] Selection1 { get { return _selection1; } }
        public string[] Selection2 { get { return _selection2; } }
        public string[] DataField1 { get { return _dataField1; } }
        public string[] DataField2 { get { return _dataField2; } }
        public string[] WhereType { get { return _whereType; } }
        public string[] AndOr { get { return _andOr; } }
        public string[] OpenParen { get { return _openParen; } }
        public string[] CloseParen { get { return _closeParen; } }
        public bool[] IsVisible1 { get { return _isVisible1; } }
        public bool[] IsVisible2 { get { return _isVisible2; } }
        public int RptCheck1 { get { return _rptCheck1; } }
        public int RptCheck2 { get { return _rptCheck2; } }
        public int RptCheck3 { get { return _rptCheck3; } }
        public int RptCheck4 { get { return _rptCheck4; } }
        public int RptCheck5 { get { return _rptCheck5; } }
        public int RptOption { get { return _rptOption; } }
        public string VariableList { get { return _varList; } }
        public string[] VariableData { get { return _varData; } }
        #endregion

        #region Data
        // General
        private string reportQuery = string.Empty;
        private string reportSelect = string.Empty;
        // Period/Year Selection
        private string _periodYear1 = string.Empty;
        private string _periodYear2 = string.Empty;
        // Selection info
        private string[] _varData;
        /// <summary>
        /// Parallel per-row selection arrays. Each keeps the array that the matching source
        /// property returned at the time of the call; this class makes no copy of it.
        /// </summary>
        private string[] _selection1;
        private string[] _selection2;
        private string[] _dataField1;
        private string[] _dataField2;
        private string[] _whereType;
        private string[] _andOr;
        private string[] _openParen;
        private string[] _closeParen;
        private bool[] _isVisible1;
        private bool[] _isVisible2;
        // Check lists
        private int _rptCheck1;
        private int _rptCheck2;
        private int _rptCheck3;
        private int _rptCheck4;
        private int _rptCheck5;
        private int _rptOption;
        // Variable list
        private string _varList = string.Empty;
        #endregion

        #region Methods
        /// <summary>
        /// Overwrites every private field in the Data region from the current global values in one
        /// pass. Calling it again replaces the earlier snapshot rather than merging with it.
        /// </summary>
        public void RecordCurrentSettings()
        {
            // General
            reportQuery = GlobalValues.RptSql;
            reportSelect = GlobalValues.RepSel;

            // Record check boxes
            _rptCheck1 = GlobalValues.RptCk1;
            _rptCheck2 = GlobalValues.RptCk2;
            _rptCheck3 = GlobalValues.RptCk3;
            _rptCheck4 = GlobalValues.RptCk4;
            _rptCheck5 = GlobalValues.RptCk5;
            _rptOption = GlobalValues.RptOpt;

            // Period/Year Selection
            _periodYear1 = ReportObjects.PeriodYearSelection1;
            _periodYear2 = ReportObjects.PeriodYearSelection2;

            // Record selection data
            _selection1 = ReportObjects.Selection1;
            _selection2 = ReportObjects.Selection2;
            _dataField1 = ReportObjects.DataField1;
            _dataField2 = ReportObjects.DataField2;

            _varList = GlobalValues.VarLst;
            _varData = GlobalValues.VarDta;
            _whereType = ReportObjects.WhereType;
            _andOr = ReportObjects.AndOr;
            _openParen = ReportObjects.OpenParen;
            _closeParen = ReportObjects.CloseParen;
            _isVisible1 = ReportObjects.IsVisible1;
            _isVisible2 = ReportObjects.IsVisible2;
        }
        #endregion
    }
    #endregion
}
