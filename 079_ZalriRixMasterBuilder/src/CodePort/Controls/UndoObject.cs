/*
 * Holds one undo record: the action taken, a group number and whichever data the action needs.
 * That data is an original page object with an optional modified one, a report row, or an inserted
 * row number. Constructors clear IsSelected on every page object they store. Properties a
 * constructor does not set, including RowSet, keep their defaults until the caller assigns them.
 */
namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class UndoObject 
    {
        public ReportManager.PageObject OriginalPO { get; set; }
        public ReportManager.PageObject ModifiedPO { get; set; }
        public ReportRow OriginalRow { get; set; }
        public ReportRow[] RowSet { get; set; }
        public Canvas.eAction ActionTaken { get; set; }
        public int GroupNumber { get; set; }
        public int InsertedRowNumber { get; set; }

        /// <summary>
        /// Overloads without a group number set GroupNumber to -1; the others store the value
        /// given.
        /// </summary>
        public UndoObject(Canvas.eAction action, ReportManager.PageObject orignal)
        {
            ActionTaken = action;
            OriginalPO  = orignal;
            OriginalPO.IsSelected = false;
            GroupNumber = -1;
        }
        public UndoObject(Canvas.eAction action, ReportManager.PageObject orignal, int groupNumber)
        {
            ActionTaken = action;
            OriginalPO  = orignal;
            OriginalPO.IsSelected = false;
            GroupNumber = groupNumber;
        }
        public UndoObject(Canvas.eAction action, ReportManager.PageObject orignal, ReportManager.PageObject modified)
        {
            ActionTaken = action;
            OriginalPO  = orignal;
            OriginalPO.IsSelected = false;
            ModifiedPO  = modified;
            ModifiedPO.IsSelected = false;
            GroupNumber = -1;
        }
        public UndoObject(Canvas.eAction action, ReportManager.PageObject orignal, ReportManager.PageObject modified, int groupNumber)
        {
            ActionTaken = action;
            OriginalPO  = orignal;
            OriginalPO.IsSelected = false;
            ModifiedPO  = modified;
            ModifiedPO.IsSelected = false;
            GroupNumber = groupNumber;
        }
        public UndoObject(Canvas.eAction action, ReportRow orignal)
        {
            ActionTaken = action;
            OriginalRow = orignal;
            GroupNumber = -1;
        }
        /// <summary>
        /// Stores only a row position, with no page object or row attached.
        /// </summary>
        public UndoObject(Canvas.eAction action, int insertedRow, int groupNumber)
        {
            ActionTaken = action;
            InsertedRowNumber = insertedRow;
            GroupNumber = groupNumber;
        }
        public UndoObject(Canvas.eAction action, ReportRow orignal, int groupNumber)
        {
            ActionTaken = action;
            OriginalRow = orignal;
            GroupNumber = groupNumber;
        }
    }
}
