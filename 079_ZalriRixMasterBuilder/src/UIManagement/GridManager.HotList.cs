/*
 * Builds the hot list. For each record type that TableSelection picks, the code queries the rows
 * whose hotlst flag is nonzero, joins them to actrec for the job name, and can narrow them to one
 * job and to one sprvsr value. Each row becomes a tab-separated line appended to one text block.
 * Every record type that returns rows adds a header line and then its data lines, and each data
 * line ends with the source table's name. Eight of the twenty sections also require the
 * document-control check to pass. The text goes into the grid in a single Grd_Put call, the header
 * rows are then bolded, and the return value tells the caller whether anything was shown.
 */
using System;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class GridManager
    {
        //Build a data set based on the client-set parameters and display it in the designated grid
        public static bool BuildHotList(NorveTor.SQL.Connection connection, MBGrid GridX, decimal JobNumber, int TableSelection, decimal EmployeeNumber)
        {
            // The return value. It stays false when no section produced rows, and it becomes true
            // only in the final branch that writes TempText into the grid.
            bool ShowScreen = default(bool);
            // This only ever holds 0 or -1. A section sets it to -1 when its query returned rows.
            // The check after that section appends a blank line and sets it back to 0, so each
            // section starts from 0.
            int Count = 0;
            // Starts at 0 and becomes -1 once any section has returned rows; it is never set back
            // to 0. The final branch uses it to choose between filling the grid and returning
            // false. For example, TableSelection 5 with no matching acpinv rows leaves it at 0, so
            // the method returns false.
            int TableCount = 0;
            // Collects the whole grid contents. Tabs separate the cells and a carriage return ends
            // each row. The text is handed to Grd_Put in one piece at the end, so nothing reaches
            // the grid while the queries are still running.
            string TempText = "";
            // Holds the converted fields of the current result row. Every section reads it from
            // index 1 upward, and no section reads index 0.
            string[] DateLine;
            string[] StageDescription;
            int[] StageNumber;
            // Each section rebuilds this in full before running it, so no section depends on the
            // query text of the section before it.
            string SQLText = String.Empty;
            // The comma-separated column list for the current section. In every section it starts
            // with that table's recnum and ends with actrec.jobnme.
            string FieldList = String.Empty;
            // The row index used by both the formatting reset at the start and the bolding pass at
            // the end.
            int J = 0;

            //Clear grid
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Drawing stays off from here until one of the two final branches turns it back on.
            // The clear, the format reset and the fill are therefore not painted one step at a
            // time.
            GridX.Redraw = false;
            // Empties the previous hot list before any query runs. Because of this, a call that
            // finds nothing returns false with an empty grid rather than leaving old results on
            // screen.
            Clr_Grd(GridX);
            // Lets pending window messages run, so the wait cursor and the cleared grid are
            // handled before the first query starts.
            System.Windows.Forms.Application.DoEvents();

            //Check whether Document Control is available
            bool PurchasingModule = ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Document_Control_Available();

            //Reset the formatting of the previous rows
            for (J = 1; J <= GridX.Rows - 1; J++)
            {
                // Undoes the formatting that the end of this method applies. The bolding pass
                // makes column 3 bold on header rows, so here each row's column 3 cell is set back
                // to not bold, with alignment 1, the same alignment the bolding pass uses. Row 0
                // is skipped because the loop starts at 1.
                GridX.Row = J;
                GridX.Col = 3;
                GridX.CellFontBold = false;
                GridX.CellAlignment = 1;
                // Italic is tested on the column 3 cell only. When that cell is italic, the inner
                // loop clears italic from columns 1 to Cols - 1 of the same row and leaves column
                // 0 as it is.
                if (GridX.CellFontItalic)
                {
                    for (int j = 1; j <= GridX.Cols - 1; j++)
                    {
                        // Cell properties act on the cell that Row and Col select, so both are set
                        // before each change.
                        GridX.Row = J;
                        GridX.Col = j;
                        GridX.CellFontItalic = false;
                    }
                }
            }

            //Change Orders selected
            if (TableSelection == 0 || TableSelection == 1)
            {
                // Change Orders run when TableSelection is 0, which selects every section, or 1.
                // Six fields are selected, and the row layout below reads DateLine[1] through
                // DateLine[6].
                FieldList = "prmchg.recnum,prmchg.chgnum,prmchg.dscrpt,prmchg.chgdte,prmchg.jobnum,actrec.jobnme";
                // A positive JobNumber limits the rows to that job and sorts them by chgdte alone.
                // Zero or a negative value keeps every job and sorts by jobnum first, so rows of
                // the same job stay together. A positive EmployeeNumber adds actrec.sprvsr =
                // EmployeeNumber in either case, which gives four query texts. For example,
                // JobNumber 0 with EmployeeNumber 12 picks the third text: filtered on sprvsr = 12
                // and ordered by jobnum, chgdte.
                if (JobNumber > 0)
                {
                    // All four variants keep hotlst <> 0 and status <> 5, so a change order with
                    // status 5 never shows, whatever the job or employee filter.
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from prmchg,actrec,prmchg Inner Join actrec On prmchg.jobnum = actrec.recnum Where prmchg.hotlst <> 0 And prmchg.status <> 5 And prmchg.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By prmchg.chgdte";
                    else
                        SQLText = "Select " + FieldList + " from prmchg,actrec,prmchg Inner Join actrec On prmchg.jobnum = actrec.recnum Where prmchg.hotlst <> 0 And prmchg.status <> 5 And prmchg.jobnum = " + JobNumber.ToString() + " Order By prmchg.chgdte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from prmchg,actrec,prmchg Inner Join actrec On prmchg.jobnum = actrec.recnum Where prmchg.hotlst <> 0 And prmchg.status <> 5 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By prmchg.jobnum, prmchg.chgdte";
                    else
                        SQLText = "Select " + FieldList + " from prmchg,actrec,prmchg Inner Join actrec On prmchg.jobnum = actrec.recnum Where prmchg.hotlst <> 0 And prmchg.status <> 5 Order By prmchg.jobnum, prmchg.chgdte";
                }
                DateLine = new string[7];
                // Runs the query on the caller's connection. GetFieldData then returns the list of
                // strings that the loop converts one at a time.
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                // When there are no rows, nothing is appended and Count stays 0. This type then
                // gets neither a header nor a blank separator line.
                if (RowData.Count > 0)
                {
                    // A header line with five cells and the title in the third. After Grd_Put, the
                    // bolding pass finds headers by looking for "*** " in grid column 3. The
                    // title's tab position and the column that pass checks must therefore change
                    // together.
                    TempText = TempText + "\t\t*** Change Orders ***\t\t" + "\r";
                    // Marks that this section produced output. The check after the section reads
                    // it to add the separator and to set TableCount.
                    Count = -1;
                    foreach (String MyString in RowData)
                    {
                        // Converts one row string into the array whose entries 1 to 6 are written
                        // out below.
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        // For example, entries a, b, c, d, e, f at indexes 1 to 6 give the cells
                        // a, b, c, d, "e - f", prmchg. When entry 5 is empty, the fifth cell is
                        // left empty instead of showing " - f".
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The table name is the sixth and last cell of every data row and names
                        // the row's source table. Header and blank lines have only five cells, so
                        // they carry no table name.
                        TempText = TempText + "prmchg" + "\r";
                    }
                }
            }
            // Runs after a section that had rows. It appends an all-empty five-cell line between
            // groups, sets Count back to 0 for the next section, and records in TableCount that
            // the grid will have content. A section with no rows skips this, so it adds no blank
            // line.
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Correspondence          
            if (PurchasingModule)
            {
                // The inner check is reached only when the document-control check at the top
                // succeeded. When that check is false, Correspondence is skipped even for
                // TableSelection 2, and a call that selects only this section returns false.
                if (TableSelection == 0 || TableSelection == 2)
                {
                    // Only five fields. No value is selected for the second cell that six-field
                    // tables fill, so the row layout below puts an empty cell there.
                    FieldList = "coresp.recnum,coresp.dscrpt,coresp.sntdte,coresp.jobnum,actrec.jobnme";
                    // The same four-way choice as Change Orders, ordered by sntdte. No status
                    // filter applies; only hotlst <> 0 limits the rows.
                    if (JobNumber > 0)
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from coresp,actrec,coresp Inner Join actrec On coresp.jobnum = actrec.recnum Where coresp.hotlst <> 0 And coresp.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By coresp.sntdte";
                        else
                            SQLText = "Select " + FieldList + " from coresp,actrec,coresp Inner Join actrec On coresp.jobnum = actrec.recnum Where coresp.hotlst <> 0 And coresp.jobnum = " + JobNumber.ToString() + " Order By coresp.sntdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from coresp,actrec,coresp Inner Join actrec On coresp.jobnum = actrec.recnum Where coresp.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By coresp.jobnum, coresp.sntdte";
                        else
                            SQLText = "Select " + FieldList + " from coresp,actrec,coresp Inner Join actrec On coresp.jobnum = actrec.recnum Where coresp.hotlst <> 0 Order By coresp.jobnum, coresp.sntdte";
                    }
                    // The five-field sections read DateLine[1] to DateLine[5] in the loop below.
                    DateLine = new string[6];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        // Added once, before the first correspondence row, and only when the query
                        // returned at least one row.
                        TempText = TempText + "\t\t*** Correspondence ***\t\t" + "\r";
                        Count = -1;
                        foreach (String MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            // The empty cell keeps the description and the later values in the
                            // same columns as six-field tables such as Change Orders. For example,
                            // entries a, b, c, d, e at indexes 1 to 5 give a, (empty), b, c, "d -
                            // e", coresp.
                            TempText = TempText + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            // The fifth cell is joined only when entry 4 is not empty; otherwise
                            // that cell stays empty.
                            if (DateLine[4] != "")
                            {
                                TempText = TempText + DateLine[4] + " - " + DateLine[5] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            TempText = TempText + "coresp" + "\r";
                        }
                    }
                }
            }
            // The separator after Correspondence. When the module check skipped the section or the
            // query returned nothing, Count is 0 and this check does nothing.
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Field Reports
            if (PurchasingModule)
            {
                // Field Reports need the document-control check, like Correspondence, and run for
                // TableSelection 0 or 3.
                if (TableSelection == 0 || TableSelection == 3)
                {
                    // Five fields with the same shape as Correspondence, sorted by rptdte within
                    // each job when no single job is given. No status filter applies.
                    FieldList = "fldrpt.recnum,fldrpt.dscrpt,fldrpt.rptdte,fldrpt.jobnum,actrec.jobnme";
                    if (JobNumber > 0)
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from fldrpt,actrec,fldrpt Inner Join actrec On fldrpt.jobnum = actrec.recnum Where fldrpt.hotlst <> 0 And fldrpt.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By fldrpt.rptdte";
                        else
                            SQLText = "Select " + FieldList + " from fldrpt,actrec,fldrpt Inner Join actrec On fldrpt.jobnum = actrec.recnum Where fldrpt.hotlst <> 0 And fldrpt.jobnum = " + JobNumber.ToString() + " Order By fldrpt.rptdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from fldrpt,actrec,fldrpt Inner Join actrec On fldrpt.jobnum = actrec.recnum Where fldrpt.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By fldrpt.jobnum, fldrpt.rptdte";
                        else
                            SQLText = "Select " + FieldList + " from fldrpt,actrec,fldrpt Inner Join actrec On fldrpt.jobnum = actrec.recnum Where fldrpt.hotlst <> 0 Order By fldrpt.jobnum, fldrpt.rptdte";
                    }
                    DateLine = new string[6];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        TempText = TempText + "\t\t*** Field Reports ***\t\t" + "\r";
                        Count = -1;
                        foreach (String MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            // An empty placeholder for the second cell, as in Correspondence, so
                            // the columns line up with the six-field tables.
                            TempText = TempText + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            if (DateLine[4] != "")
                            {
                                TempText = TempText + DateLine[4] + " - " + DateLine[5] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            // The row ends with fldrpt, so its source table can be told apart from
                            // the other five-field tables that share this layout.
                            TempText = TempText + "fldrpt" + "\r";
                        }
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Loan Draws
            if (TableSelection == 0 || TableSelection == 4)
            {
                // Loan Draws run without the document-control check, for TableSelection 0 or 4.
                // Rows with status 5 are left out, and rows are sorted by period, grouped by
                // jobnum first when no single job is given.
                FieldList = "lonfrm.recnum,lonfrm.crtnum,lonfrm.dscrpt,lonfrm.period,lonfrm.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from lonfrm,actrec,lonfrm Inner Join actrec On lonfrm.jobnum = actrec.recnum Where lonfrm.hotlst <> 0 And lonfrm.status <> 5 And lonfrm.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By lonfrm.period";
                    else
                        SQLText = "Select " + FieldList + " from lonfrm,actrec,lonfrm Inner Join actrec On lonfrm.jobnum = actrec.recnum Where lonfrm.hotlst <> 0 And lonfrm.status <> 5 And lonfrm.jobnum = " + JobNumber.ToString() + " Order By lonfrm.period";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from lonfrm,actrec,lonfrm Inner Join actrec On lonfrm.jobnum = actrec.recnum Where lonfrm.hotlst <> 0 And lonfrm.status <> 5 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By lonfrm.jobnum, lonfrm.period";
                    else
                        SQLText = "Select " + FieldList + " from lonfrm,actrec,lonfrm Inner Join actrec On lonfrm.jobnum = actrec.recnum Where lonfrm.hotlst <> 0 And lonfrm.status <> 5 Order By lonfrm.jobnum, lonfrm.period";
                }
                DateLine = new string[7];
                StageDescription = new string[3];
                StageNumber = new int[3];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Loan Draws ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        // Six fields, so the same six-cell layout as Change Orders: entries 1 to 4
                        // as they are, then "entry 5 - entry 6" or an empty cell.
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The lonfrm tag closes the row as its sixth cell.
                        TempText = TempText + "lonfrm" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Payable Invoice
            if (TableSelection == 0 || TableSelection == 5)
            {
                // Payable Invoices run for TableSelection 0 or 5. They use status < 5 rather than
                // <> 5, so any status of 5 or above is left out; Receivable Invoices do the same.
                FieldList = "acpinv.recnum,acpinv.invnum,acpinv.dscrpt,acpinv.invdte,acpinv.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    // Sorted by invdte for one job. Across all jobs, jobnum comes first in the
                    // Order By clause.
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from acpinv,actrec,acpinv Inner Join actrec On acpinv.jobnum = actrec.recnum Where acpinv.hotlst <> 0 And acpinv.status < 5 And acpinv.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By acpinv.invdte";
                    else
                        SQLText = "Select " + FieldList + " from acpinv,actrec,acpinv Inner Join actrec On acpinv.jobnum = actrec.recnum Where acpinv.hotlst <> 0 And acpinv.status < 5 And acpinv.jobnum = " + JobNumber.ToString() + " Order By acpinv.invdte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from acpinv,actrec,acpinv Inner Join actrec On acpinv.jobnum = actrec.recnum Where acpinv.hotlst <> 0 And acpinv.status < 5 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By acpinv.jobnum, acpinv.invdte";
                    else
                        SQLText = "Select " + FieldList + " from acpinv,actrec,acpinv Inner Join actrec On acpinv.jobnum = actrec.recnum Where acpinv.hotlst <> 0 And acpinv.status < 5 Order By acpinv.jobnum, acpinv.invdte";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Payable Invoices ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The acpinv tag closes the row as its sixth cell.
                        TempText = TempText + "acpinv" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Plan Records
            if (PurchasingModule)
            {
                // Plan Records need the document-control check and run for TableSelection 0 or 6.
                if (TableSelection == 0 || TableSelection == 6)
                {
                    // The date selected here is orgdte.
                    FieldList = "plnrcd.recnum,plnrcd.plnnum,plnrcd.dscrpt,plnrcd.orgdte,plnrcd.jobnum,actrec.jobnme";
                    if (JobNumber > 0)
                    {
                        // All four variants sort on plnrcd.entdte, which is not among the selected
                        // fields.
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from plnrcd,actrec,plnrcd Inner Join actrec On plnrcd.jobnum = actrec.recnum Where plnrcd.hotlst <> 0 And plnrcd.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By plnrcd.entdte";
                        else
                            SQLText = "Select " + FieldList + " from plnrcd,actrec,plnrcd Inner Join actrec On plnrcd.jobnum = actrec.recnum Where plnrcd.hotlst <> 0 And plnrcd.jobnum = " + JobNumber.ToString() + " Order By plnrcd.entdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from plnrcd,actrec,plnrcd Inner Join actrec On plnrcd.jobnum = actrec.recnum Where plnrcd.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By plnrcd.jobnum, plnrcd.entdte";
                        else
                            SQLText = "Select " + FieldList + " from plnrcd,actrec,plnrcd Inner Join actrec On plnrcd.jobnum = actrec.recnum Where plnrcd.hotlst <> 0 Order By plnrcd.jobnum, plnrcd.entdte";
                    }
                    DateLine = new string[7];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        TempText = TempText + "\t\t*** Plan Records ***\t\t" + "\r";
                        Count = -1;
                        foreach (String MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            TempText = TempText + DateLine[4] + "\t";
                            if (DateLine[5] != "")
                            {
                                TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            // The plnrcd tag closes the row as its sixth cell.
                            TempText = TempText + "plnrcd" + "\r";
                        }
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Progress Billing Applications
            if (TableSelection == 0 || TableSelection == 7)
            {
                // Progress Billings run for TableSelection 0 or 7. Status 5 is left out, and rows
                // are sorted by period within each job.
                FieldList = "aiafrm.recnum,aiafrm.appnum,aiafrm.dscrpt,aiafrm.period,aiafrm.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from aiafrm,actrec,aiafrm Inner Join actrec On aiafrm.jobnum = actrec.recnum Where aiafrm.hotlst <> 0 And aiafrm.status <> 5 And aiafrm.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By aiafrm.period";
                    else
                        SQLText = "Select " + FieldList + " from aiafrm,actrec,aiafrm Inner Join actrec On aiafrm.jobnum = actrec.recnum Where aiafrm.hotlst <> 0 And aiafrm.status <> 5 And aiafrm.jobnum = " + JobNumber.ToString() + " Order By aiafrm.period";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from aiafrm,actrec,aiafrm Inner Join actrec On aiafrm.jobnum = actrec.recnum Where aiafrm.hotlst <> 0 And aiafrm.status <> 5 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By aiafrm.jobnum, aiafrm.period";
                    else
                        SQLText = "Select " + FieldList + " from aiafrm,actrec,aiafrm Inner Join actrec On aiafrm.jobnum = actrec.recnum Where aiafrm.hotlst <> 0 And aiafrm.status <> 5 Order By aiafrm.jobnum, aiafrm.period";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Progress Billings ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The aiafrm tag closes the row as its sixth cell.
                        TempText = TempText + "aiafrm" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Proposals
            if (TableSelection == 0 || TableSelection == 8)
            {
                // Proposals select only three fields. They join on propsl.recnum = actrec.recnum
                // rather than on a jobnum column, so here JobNumber is matched against
                // propsl.recnum and the all-jobs order is propsl.recnum, then edtdte. They run for
                // TableSelection 0 or 8, with no status filter.
                FieldList = "propsl.recnum,propsl.edtdte,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from propsl,actrec,propsl Inner Join actrec On propsl.recnum = actrec.recnum Where propsl.hotlst <> 0 And propsl.recnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By propsl.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from propsl,actrec,propsl Inner Join actrec On propsl.recnum = actrec.recnum Where propsl.hotlst <> 0 And propsl.recnum = " + JobNumber.ToString() + " Order By propsl.edtdte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from propsl,actrec,propsl Inner Join actrec On propsl.recnum = actrec.recnum Where propsl.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By propsl.recnum, propsl.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from propsl,actrec,propsl Inner Join actrec On propsl.recnum = actrec.recnum Where propsl.hotlst <> 0 Order By propsl.recnum, propsl.edtdte";
                }
                DateLine = new string[4];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Proposals ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        // The layout for three fields. Entry 1 fills the first cell, and two empty
                        // cells stand in for the number and description columns. Entry 2 fills the
                        // fourth cell, and the fifth cell pairs entry 1 with entry 3. For example,
                        // entries r, d, n give r, (empty), (empty), d, "r - n", propsl.
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + "\t";
                        TempText = TempText + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        // The test here is on entry 1, the same value printed in the first cell
                        // and on the left side of the pair.
                        if (DateLine[1] != "")
                        {
                            TempText = TempText + DateLine[1] + " - " + DateLine[3] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // Even with only three source fields, the row still has six cells, so the
                        // propsl tag lands in the same column as every other table's tag.
                        TempText = TempText + "propsl" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Punch Lists
            if (PurchasingModule)
            {
                if (TableSelection == 0 || TableSelection == 9)
                {
                    // Punch Lists need the document-control check and run for TableSelection 0 or
                    // 9. They have five fields sorted by entdte and no status filter.
                    FieldList = "pchlst.recnum,pchlst.dscrpt,pchlst.entdte,pchlst.jobnum,actrec.jobnme";
                    if (JobNumber > 0)
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from pchlst,actrec,pchlst Inner Join actrec On pchlst.jobnum = actrec.recnum Where pchlst.hotlst <> 0 And pchlst.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By pchlst.entdte";
                        else
                            SQLText = "Select " + FieldList + " from pchlst,actrec,pchlst Inner Join actrec On pchlst.jobnum = actrec.recnum Where pchlst.hotlst <> 0 And pchlst.jobnum = " + JobNumber.ToString() + " Order By pchlst.entdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from pchlst,actrec,pchlst Inner Join actrec On pchlst.jobnum = actrec.recnum Where pchlst.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By pchlst.jobnum, pchlst.entdte";
                        else
                            SQLText = "Select " + FieldList + " from pchlst,actrec,pchlst Inner Join actrec On pchlst.jobnum = actrec.recnum Where pchlst.hotlst <> 0 Order By pchlst.jobnum, pchlst.entdte";
                    }
                    DateLine = new string[6];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        TempText = TempText + "\t\t*** Punch Lists ***\t\t" + "\r";
                        Count = -1;
                        foreach (string MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            // An empty cell that lines this five-field row up with the six-field
                            // tables.
                            TempText = TempText + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            if (DateLine[4] != "")
                            {
                                TempText = TempText + DateLine[4] + " - " + DateLine[5] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            // The pchlst tag closes the row as its sixth cell.
                            TempText = TempText + "pchlst" + "\r";
                        }
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Purchase Order
            if (TableSelection == 0 || TableSelection == 10)
            {
                // Purchase Orders run for TableSelection 0 or 10. Status 5 is left out, and rows
                // are sorted by orddte within each job.
                FieldList = "pchord.recnum,pchord.ordnum,pchord.dscrpt,pchord.orddte,pchord.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from pchord,actrec,pchord Inner Join actrec On pchord.jobnum = actrec.recnum Where pchord.hotlst <> 0 And pchord.status <> 5 And pchord.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By pchord.orddte";
                    else
                        SQLText = "Select " + FieldList + " from pchord,actrec,pchord Inner Join actrec On pchord.jobnum = actrec.recnum Where pchord.hotlst <> 0 And pchord.status <> 5 And pchord.jobnum = " + JobNumber.ToString() + " Order By pchord.orddte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from pchord,actrec,pchord Inner Join actrec On pchord.jobnum = actrec.recnum Where pchord.hotlst <> 0 And pchord.status <> 5 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By pchord.jobnum, pchord.orddte";
                    else
                        SQLText = "Select " + FieldList + " from pchord,actrec,pchord Inner Join actrec On pchord.jobnum = actrec.recnum Where pchord.hotlst <> 0 And pchord.status <> 5 Order By pchord.jobnum, pchord.orddte";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Purchase Orders ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The pchord tag closes the row as its sixth cell.
                        TempText = TempText + "pchord" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Receivable Invoice
            if (TableSelection == 0 || TableSelection == 11)
            {
                // Receivable Invoices run for TableSelection 0 or 11. Only statuses below 5 are
                // kept, and rows are sorted by invdte.
                FieldList = "acrinv.recnum,acrinv.invnum,acrinv.dscrpt,acrinv.invdte,acrinv.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from acrinv,actrec,acrinv Inner Join actrec On acrinv.jobnum = actrec.recnum Where acrinv.hotlst <> 0 And acrinv.status < 5 And acrinv.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By acrinv.invdte";
                    else
                        SQLText = "Select " + FieldList + " from acrinv,actrec,acrinv Inner Join actrec On acrinv.jobnum = actrec.recnum Where acrinv.hotlst <> 0 And acrinv.status < 5 And acrinv.jobnum = " + JobNumber.ToString() + " Order By acrinv.invdte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from acrinv,actrec,acrinv Inner Join actrec On acrinv.jobnum = actrec.recnum Where acrinv.hotlst <> 0 And acrinv.status < 5 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By acrinv.jobnum, acrinv.invdte";
                    else
                        SQLText = "Select " + FieldList + " from acrinv,actrec,acrinv Inner Join actrec On acrinv.jobnum = actrec.recnum Where acrinv.hotlst <> 0 And acrinv.status < 5 Order By acrinv.jobnum, acrinv.invdte";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Receivable Invoices ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The acrinv tag closes the row as its sixth cell.
                        TempText = TempText + "acrinv" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Recurring Payable Invoice
            if (TableSelection == 0 || TableSelection == 12)
            {
                // Recurring Payable Invoices run for TableSelection 0 or 12, with no status
                // filter. The date selected is nxtdte, but the queries order by edtdte, which is
                // not among the selected fields.
                FieldList = "rccpay.recnum,rccpay.invnum,rccpay.dscrpt,rccpay.nxtdte,rccpay.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from rccpay,actrec,rccpay Inner Join actrec On rccpay.jobnum = actrec.recnum Where rccpay.hotlst <> 0 And rccpay.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By rccpay.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from rccpay,actrec,rccpay Inner Join actrec On rccpay.jobnum = actrec.recnum Where rccpay.hotlst <> 0 And rccpay.jobnum = " + JobNumber.ToString() + " Order By rccpay.edtdte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from rccpay,actrec,rccpay Inner Join actrec On rccpay.jobnum = actrec.recnum Where rccpay.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By rccpay.jobnum, rccpay.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from rccpay,actrec,rccpay Inner Join actrec On rccpay.jobnum = actrec.recnum Where rccpay.hotlst <> 0 Order By rccpay.jobnum, rccpay.edtdte";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Recurring Payable Invoices ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The rccpay tag closes the row as its sixth cell.
                        TempText = TempText + "rccpay" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Recurring Receivable Invoice
            if (TableSelection == 0 || TableSelection == 13)
            {
                // Recurring Receivable Invoices select five fields, run for TableSelection 0 or
                // 13, and are ordered by edtdte, which is not selected. No status filter applies.
                FieldList = "rccrec.recnum,rccrec.dscrpt,rccrec.nxtdte,rccrec.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from rccrec,actrec,rccrec Inner Join actrec On rccrec.jobnum = actrec.recnum Where rccrec.hotlst <> 0 And rccrec.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By rccrec.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from rccrec,actrec,rccrec Inner Join actrec On rccrec.jobnum = actrec.recnum Where rccrec.hotlst <> 0 And rccrec.jobnum = " + JobNumber.ToString() + " Order By rccrec.edtdte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from rccrec,actrec,rccrec Inner Join actrec On rccrec.jobnum = actrec.recnum Where rccrec.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By rccrec.jobnum, rccrec.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from rccrec,actrec,rccrec Inner Join actrec On rccrec.jobnum = actrec.recnum Where rccrec.hotlst <> 0 Order By rccrec.jobnum, rccrec.edtdte";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Recurring Receivable Invoices ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        // An empty second cell, as in the other five-field sections, keeps the
                        // description in the third column.
                        TempText = TempText + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[4] + " - " + DateLine[5] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The rccrec tag closes the row as its sixth cell.
                        TempText = TempText + "rccrec" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Requests for Information
            if (PurchasingModule)
            {
                if (TableSelection == 0 || TableSelection == 14)
                {
                    // Requests for Information need the document-control check and run for
                    // TableSelection 0 or 14. Rows are sorted by subdte within each job.
                    FieldList = "reqinf.recnum,reqinf.rfinum,reqinf.dscrpt,reqinf.subdte,reqinf.jobnum,actrec.jobnme";
                    if (JobNumber > 0)
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from reqinf,actrec,reqinf Inner Join actrec On reqinf.jobnum = actrec.recnum Where reqinf.hotlst <> 0 And reqinf.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By reqinf.subdte";
                        else
                            SQLText = "Select " + FieldList + " from reqinf,actrec,reqinf Inner Join actrec On reqinf.jobnum = actrec.recnum Where reqinf.hotlst <> 0 And reqinf.jobnum = " + JobNumber.ToString() + " Order By reqinf.subdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from reqinf,actrec,reqinf Inner Join actrec On reqinf.jobnum = actrec.recnum Where reqinf.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By reqinf.jobnum, reqinf.subdte";
                        else
                            SQLText = "Select " + FieldList + " from reqinf,actrec,reqinf Inner Join actrec On reqinf.jobnum = actrec.recnum Where reqinf.hotlst <> 0 Order By reqinf.jobnum, reqinf.subdte";
                    }
                    DateLine = new string[6];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        TempText = TempText + "\t\t*** Requests for Information ***\t\t" + "\r";
                        Count = -1;
                        foreach (string MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            TempText = TempText + DateLine[4] + "\t";
                            if (DateLine[5] != "")
                            {
                                TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            // The reqinf tag closes the row as its sixth cell.
                            TempText = TempText + "reqinf" + "\r";
                        }
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Requests for Proposal
            if (PurchasingModule)
            {
                if (TableSelection == 0 || TableSelection == 15)
                {
                    // Requests for Proposal need the document-control check and run for
                    // TableSelection 0 or 15. Rows are sorted by reqdte within each job.
                    FieldList = "reqprp.recnum,reqprp.reqnum,reqprp.dscrpt,reqprp.reqdte,reqprp.jobnum,actrec.jobnme";
                    if (JobNumber > 0)
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from reqprp,actrec,reqprp Inner Join actrec On reqprp.jobnum = actrec.recnum Where reqprp.hotlst <> 0 And reqprp.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By reqprp.reqdte";
                        else
                            SQLText = "Select " + FieldList + " from reqprp,actrec,reqprp Inner Join actrec On reqprp.jobnum = actrec.recnum Where reqprp.hotlst <> 0 And reqprp.jobnum = " + JobNumber.ToString() + " Order By reqprp.reqdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from reqprp,actrec,reqprp Inner Join actrec On reqprp.jobnum = actrec.recnum Where reqprp.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By reqprp.jobnum, reqprp.reqdte";
                        else
                            SQLText = "Select " + FieldList + " from reqprp,actrec,reqprp Inner Join actrec On reqprp.jobnum = actrec.recnum Where reqprp.hotlst <> 0 Order By reqprp.jobnum, reqprp.reqdte";
                    }
                    DateLine = new string[6];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        TempText = TempText + "\t\t*** Requests for Proposal ***\t\t" + "\r";
                        Count = -1;
                        foreach (string MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            TempText = TempText + DateLine[4] + "\t";
                            if (DateLine[5] != "")
                            {
                                TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            // The reqprp tag closes the row as its sixth cell.
                            TempText = TempText + "reqprp" + "\r";
                        }
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Subcontract
            if (TableSelection == 0 || TableSelection == 16)
            {
                // Subcontracts run for TableSelection 0 or 16, with no status filter. Rows are
                // sorted by condte within each job.
                FieldList = "subcon.recnum,subcon.ctcnum,subcon.dscrpt,subcon.condte,subcon.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from subcon,actrec,subcon Inner Join actrec On subcon.jobnum = actrec.recnum Where subcon.hotlst <> 0 And subcon.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By subcon.condte";
                    else
                        SQLText = "Select " + FieldList + " from subcon,actrec,subcon Inner Join actrec On subcon.jobnum = actrec.recnum Where subcon.hotlst <> 0 And subcon.jobnum = " + JobNumber.ToString() + " Order By subcon.condte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from subcon,actrec,subcon Inner Join actrec On subcon.jobnum = actrec.recnum Where subcon.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By subcon.jobnum, subcon.condte";
                    else
                        SQLText = "Select " + FieldList + " from subcon,actrec,subcon Inner Join actrec On subcon.jobnum = actrec.recnum Where subcon.hotlst <> 0 Order By subcon.jobnum, subcon.condte";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Subcontracts ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The subcon tag closes the row as its sixth cell.
                        TempText = TempText + "subcon" + "\r";
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Submittals
            if (PurchasingModule)
            {
                if (TableSelection == 0 || TableSelection == 17)
                {
                    // Submittals need the document-control check and run for TableSelection 0 or
                    // 17. Rows are sorted by subdte within each job.
                    FieldList = "submtl.recnum,submtl.subnum,submtl.dscrpt,submtl.subdte,submtl.jobnum,actrec.jobnme";
                    if (JobNumber > 0)
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from submtl,actrec,submtl Inner Join actrec On submtl.jobnum = actrec.recnum Where submtl.hotlst <> 0 And submtl.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By submtl.subdte";
                        else
                            SQLText = "Select " + FieldList + " from submtl,actrec,submtl Inner Join actrec On submtl.jobnum = actrec.recnum Where submtl.hotlst <> 0 And submtl.jobnum = " + JobNumber.ToString() + " Order By submtl.subdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from submtl,actrec,submtl Inner Join actrec On submtl.jobnum = actrec.recnum Where submtl.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By submtl.jobnum, submtl.subdte";
                        else
                            SQLText = "Select " + FieldList + " from submtl,actrec,submtl Inner Join actrec On submtl.jobnum = actrec.recnum Where submtl.hotlst <> 0 Order By submtl.jobnum, submtl.subdte";
                    }
                    DateLine = new string[7];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        TempText = TempText + "\t\t*** Submittals ***\t\t" + "\r";
                        Count = -1;
                        foreach (string MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            TempText = TempText + DateLine[4] + "\t";
                            if (DateLine[5] != "")
                            {
                                TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            // The submtl tag closes the row as its sixth cell.
                            TempText = TempText + "submtl" + "\r";
                        }
                    }
                }
            }
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Transmittals
            if (PurchasingModule)
            {
                if (TableSelection == 0 || TableSelection == 18)
                {
                    // Transmittals need the document-control check and run for TableSelection 0 or
                    // 18. Their five fields are laid out with an empty second cell, as in
                    // Correspondence.
                    FieldList = "trnmtl.recnum,trnmtl.dscrpt,trnmtl.sntdte,trnmtl.jobnum,actrec.jobnme";
                    if (JobNumber > 0)
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from trnmtl,actrec,trnmtl Inner Join actrec On trnmtl.jobnum = actrec.recnum Where trnmtl.hotlst <> 0 And trnmtl.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By trnmtl.sntdte";
                        else
                            SQLText = "Select " + FieldList + " from trnmtl,actrec,trnmtl Inner Join actrec On trnmtl.jobnum = actrec.recnum Where trnmtl.hotlst <> 0 And trnmtl.jobnum = " + JobNumber.ToString() + " Order By trnmtl.sntdte";
                    }
                    else
                    {
                        if (EmployeeNumber > 0)
                            SQLText = "Select " + FieldList + " from trnmtl,actrec,trnmtl Inner Join actrec On trnmtl.jobnum = actrec.recnum Where trnmtl.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By trnmtl.jobnum, trnmtl.sntdte";
                        else
                            SQLText = "Select " + FieldList + " from trnmtl,actrec,trnmtl Inner Join actrec On trnmtl.jobnum = actrec.recnum Where trnmtl.hotlst <> 0 Order By trnmtl.jobnum, trnmtl.sntdte";
                    }
                    DateLine = new string[6];
                    RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                    List<string> RowData = Rows.GetFieldData();
                    if (RowData.Count > 0)
                    {
                        TempText = TempText + "\t\t*** Transmittals ***\t\t" + "\r";
                        Count = -1;
                        // TableCount is set right here because no separator check follows this
                        // section. The Count of -1 left behind is handled by the check after
                        // Unitary Billings.
                        TableCount = -1;
                        foreach (string MyString in RowData)
                        {
                            DateLine = MBString.ConvertToStringArray(MyString);
                            TempText = TempText + DateLine[1] + "\t";
                            TempText = TempText + "\t";
                            TempText = TempText + DateLine[2] + "\t";
                            TempText = TempText + DateLine[3] + "\t";
                            if (DateLine[4] != "")
                            {
                                TempText = TempText + DateLine[4] + " - " + DateLine[5] + "\t";
                            }
                            else
                            {
                                TempText = TempText + "\t";
                            }
                            // The trnmtl tag closes the row as its sixth cell.
                            TempText = TempText + "trnmtl" + "\r";
                        }
                    }
                }
            }

            //Unitary Billing Application
            if (TableSelection == 0 || TableSelection == 19)
            {
                // Unitary Billings run for TableSelection 0 or 19. Status 5 is left out, and rows
                // are sorted by period within each job.
                FieldList = "untbll.recnum,untbll.appnum,untbll.dscrpt,untbll.period,untbll.jobnum,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from untbll,actrec,untbll Inner Join actrec On untbll.jobnum = actrec.recnum Where untbll.hotlst <> 0 And untbll.status <> 5 And untbll.jobnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By untbll.period";
                    else
                        SQLText = "Select " + FieldList + " from untbll,actrec,untbll Inner Join actrec On untbll.jobnum = actrec.recnum Where untbll.hotlst <> 0 And untbll.status <> 5 And untbll.jobnum = " + JobNumber.ToString() + " Order By untbll.period";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from untbll,actrec,untbll Inner Join actrec On untbll.jobnum = actrec.recnum Where untbll.hotlst <> 0 And untbll.status <> 5 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By untbll.jobnum, untbll.period";
                    else
                        SQLText = "Select " + FieldList + " from untbll,actrec,untbll Inner Join actrec On untbll.jobnum = actrec.recnum Where untbll.hotlst <> 0 And untbll.status <> 5 Order By untbll.jobnum, untbll.period";
                }
                DateLine = new string[7];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Unitary Billings ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        TempText = TempText + DateLine[3] + "\t";
                        TempText = TempText + DateLine[4] + "\t";
                        if (DateLine[5] != "")
                        {
                            TempText = TempText + DateLine[5] + " - " + DateLine[6] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The untbll tag closes the row as its sixth cell.
                        TempText = TempText + "untbll" + "\r";
                    }
                }
            }
            // Besides Unitary Billings, this check also responds when only Transmittals left Count
            // at -1.
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Unitary Proposal
            if (TableSelection == 0 || TableSelection == 20)
            {
                // Unitary Proposals mirror Proposals. They select three fields, join on
                // untprp.recnum = actrec.recnum, match JobNumber against untprp.recnum, and run
                // for TableSelection 0 or 20.
                FieldList = "untprp.recnum,untprp.edtdte,actrec.jobnme";
                if (JobNumber > 0)
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from untprp,actrec,untprp Inner Join actrec On untprp.recnum = actrec.recnum Where untprp.hotlst <> 0 And untprp.recnum = " + JobNumber.ToString() + " and actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By untprp.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from untprp,actrec,untprp Inner Join actrec On untprp.recnum = actrec.recnum Where untprp.hotlst <> 0 And untprp.recnum = " + JobNumber.ToString() + " Order By untprp.edtdte";
                }
                else
                {
                    if (EmployeeNumber > 0)
                        SQLText = "Select " + FieldList + " from untprp,actrec,untprp Inner Join actrec On untprp.recnum = actrec.recnum Where untprp.hotlst <> 0 And actrec.sprvsr = " + EmployeeNumber.ToString() + " Order By untprp.recnum, untprp.edtdte";
                    else
                        SQLText = "Select " + FieldList + " from untprp,actrec,untprp Inner Join actrec On untprp.recnum = actrec.recnum Where untprp.hotlst <> 0 Order By untprp.recnum, untprp.edtdte";
                }
                DateLine = new string[4];
                RowData Rows = MiddleMan_Extensions.ReadData(connection, SQLText);
                List<string> RowData = Rows.GetFieldData();
                if (RowData.Count > 0)
                {
                    TempText = TempText + "\t\t*** Unitary Proposals ***\t\t" + "\r";
                    Count = -1;
                    foreach (string MyString in RowData)
                    {
                        DateLine = MBString.ConvertToStringArray(MyString);
                        // The same three-field layout as Proposals: entry 1, two empty cells,
                        // entry 2, then "entry 1 - entry 3" unless entry 1 is empty.
                        TempText = TempText + DateLine[1] + "\t";
                        TempText = TempText + "\t";
                        TempText = TempText + "\t";
                        TempText = TempText + DateLine[2] + "\t";
                        if (DateLine[1] != "")
                        {
                            TempText = TempText + DateLine[1] + " - " + DateLine[3] + "\t";
                        }
                        else
                        {
                            TempText = TempText + "\t";
                        }
                        // The untprp tag closes the row as its sixth cell.
                        TempText = TempText + "untprp" + "\r";
                    }
                }
            }
            // The last separator, which leaves a blank line after Unitary Proposals when that
            // section had rows.
            if (Count == -1)
            {
                TempText = TempText + "\t\t\t\t" + "\r";
                Count = 0;
                TableCount = -1;
            }

            //Grid update
            if (TableCount == 0)
            {
                // No selected section found any rows. The grid stays cleared, drawing resumes, and
                // false tells the caller there is nothing to show.
                GridX.Redraw = true;
                ShowScreen = false;
            }
            else
            {
                ShowScreen = true;
                // Writes every collected line in one call, so the grid shows the complete result
                // only after all selected queries have run.
                Grd_Put(GridX, 1, 0, 1, 0, TempText);
                GridX.Redraw = false;
                // The bolding pass. A row counts as a header when its column 3 text contains "***
                // ". The reset loop at the start of the next call removes this bolding.
                for (J = 1; J <= GridX.Rows - 1; J++)
                {
                    if (GridX.get_TextMatrix(J, 3).IndexOf("*** ") >= 0)
                    {
                        GridX.Row = J;
                        GridX.Col = 3;
                        GridX.CellFontBold = true;
                        GridX.CellAlignment = 1;
                    }
                }
                // Leaves the current cell on row 1, column 3 before drawing resumes.
                GridX.Row = 1;
                GridX.Col = 3;
                GridX.Redraw = true;
            }
            // Puts back the cursor that was changed to a wait cursor at the start, on both the
            // empty path and the filled path.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return ShowScreen;
        }       
    }
}
