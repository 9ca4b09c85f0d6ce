using System.Drawing;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// One report object as the Excel output lays it on the worksheet: read from the report's page
    /// objects, then placed at a grid row and column. A class, since the outputs change items in place
    /// inside their lists.
    /// </summary>
    public class udtWorkSheet
    {
        public string wsType = string.Empty;
        public string wsText = string.Empty;
        public string wsFont = string.Empty;
        public string wsFormat = string.Empty;
        public string wsObjFormula = string.Empty;
        public string wsObjGUID = string.Empty;
        public string wsReplacementField = string.Empty;
        public int wsPage;
        public int wsRow;
        public int wsTop;
        public int wsLeft;
        public int wsWidth;
        public int wsHeight;
        public int wsRowHeight;
        public int wsCharacters;
        public int wsLink;
        public int wsGridRow;
        public int wsGridColumn;
        public decimal wsSize;
        public bool wsBold;
        public bool wsItalic;
        public bool wsUnderscore;
        public bool wsNoPrint;
        public bool wsNoTotal;
        public bool wsPrintZero;
        public bool wsIsRightAlignedNumeric;
        public Color wsForeColor;
        public Color wsBackColor;
        public PageObject.eAlignment wsAlign;
        public PageObject.eRowType wsLineType;

        /// <summary>
        /// A separate item with the same values, for a row that starts from the one before it.
        /// </summary>
        public udtWorkSheet MakeCopy()
        {
            return (udtWorkSheet)MemberwiseClone();
        }
    }
}
