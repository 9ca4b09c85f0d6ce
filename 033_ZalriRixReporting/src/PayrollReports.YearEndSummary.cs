/*
 * Builds a per-employee payroll deduction summary with grand totals, either for Quebec pay records
 * or for all others, and writes it through the shared report utilities. One query returns the
 * selected pay records sorted so that each employee's rows are adjacent. For each pay record, the
 * method reads its detail lines from tmcddd and looks up each line's payded calculation type and
 * tax type. These decide how the line adjusts the taxable gross and which deduction column it adds
 * to. After each employee's rows, Ste_Wge adds a further federal tax amount, then the row, its
 * drill-downs and the running grand totals are written. GlobalValues.RptHdr is changed for the run
 * and put back on the normal, empty and cancelled paths, and PrintingStopLight.IsRed is the shared
 * cancel flag.
 */
using System;
using Diagnostics = Sage.Diagnostics;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;
using Str = ZalriRix.StringUtilities.MBString;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Uses RptLns[1] for each employee row and RptLns[2] to RptLns[5] for the closing lines.
        /// isQuebec picks both the pay-record filter and the drill-down layout.
        /// </summary>
        public static void Rpt05010341(string[] RptLns, Controller Controller, bool isQuebec)
        {
            #region " Initializations"

            // Fld_ is filled from index 1 upward, so slot 0 is never written. Eleven slots are
            // used for an employee row and nine for the grand-total row.
            int[] Sel = new int[11];
            string[] Fld = new string[3];
            string[] PrtSvr = new string[11];
            string[] Fld_ = new string[12];
            string Labels = string.Empty;
            string BegCrt = string.Empty;
            int EndCrt = 0;
            int CrtChr = 0;
            string BackCrt = string.Empty;
            string CrtSql = string.Empty;
            string SvrStr = string.Empty;
            int CntFld = 0;
            string Whrfld = string.Empty;
            int LnCnt = 0;
            decimal EmployeeNumber = 0;
            decimal TempVal = 0;
            string EmployeeNamFormat = string.Empty;
            string TotalFld = string.Empty;
            decimal EmployeeTaxGross = 0;
            decimal EmployeeAmount = 0;
            decimal EmployeeType4Amount = 0;
            decimal EmployeeFedTax = 0;
            decimal EmployeeType6Amount = 0;
            decimal EmployeeCPP = 0;
            decimal EmployeeSCPP = 0;
            decimal EmployeeRCPP = 0;
            decimal ERSCPP = 0;
            decimal EmployeeEIT = 0;
            decimal EmployeeREIT = 0;
            decimal RecordAmount = 0;
            decimal RecordType4Amount = 0;
            decimal RecordType5Amount = 0;
            decimal RecordType6Amount = 0;
            decimal RecordTaxGross = 0;
            string RecClcTyp = string.Empty;
            string RecTaxTyp = string.Empty;
            string SqlCmdClcPos = string.Empty;
            string SqlCmdClcPlu = string.Empty;
            string SqlStr = string.Empty;
            decimal RecNum = 0;
            int ClcTyp = 0;
            int TaxTyp = 0;
            string TaxSta = string.Empty;
            decimal AccTyp = 0;
            string StrSql = string.Empty;
            string FldStr = string.Empty;

            // These totals add up each employee's figures over the whole run and are printed once,
            // after the last employee.
            decimal GrandTaxGross = 0;
            decimal GrandAmount = 0;
            decimal GrandType4Amount = 0;
            decimal GrandFedTax = 0;
            decimal GrandType6Amount = 0;
            decimal GrandCPP = 0;
            decimal GrandSCPP = 0;
            decimal GrandRCPP = 0;
            decimal GrandERSCPP = 0;
            decimal GrandEIT = 0;
            decimal GrandREIT = 0;

            // The Wge variables are set up once and passed to Ste_Wge for every employee. The ref
            // ones keep whatever Ste_Wge leaves in them, because this method does not reset them
            // between employees.
            string WgeText1 = string.Empty;
            string WgeText2 = string.Empty;
            string WgeText3 = string.Empty;
            string WgeText4 = string.Empty;
            int WgeCount1 = 0;
            int WgeCount2 = 0;
            int WgeCount3 = 0;
            int WgeCount4 = 0;
            int WgeCount5 = 0;
            decimal WgeAmount1 = 0;
            decimal WgeAmount2 = 0;
            decimal WgeAmount3 = 0;
            decimal WgeAmount4 = 0;
            decimal WgeAmount5 = 0;
            decimal WgeAmount6 = 0;
            decimal WgeAmount7 = 0;
            decimal WgeAmount8 = 0;
            decimal WgeAmount9 = 0;
            decimal WgeAmount10 = 0;
            decimal WgeAmount11 = 0;
            decimal WgeAmount12 = 0;
            decimal WgeAmount13 = 0;
            decimal WgeAmount14 = 0;
            decimal WgeAmount15 = 0;
            decimal WgeAmount16 = 0;

            #endregion


            try
            {
                // mController and mDrillReportRPF are static members of the class. They are set
                // first so the drill-down registrations further down see this run's values.
                mController = Controller;
                // Quebec runs use 05010332.RPF as the per-employee drill report, and all other
                // runs use 05010331.RPF.
                mDrillReportRPF = "05010331.RPF";
                if (isQuebec)
                    mDrillReportRPF = "05010332.RPF";

                string LookUpScript = string.Empty;
                int EmployeeCount = 0;
                string QuebecCanadaLookUp = string.Empty;

                // The using block disposes the connection on every exit: normal end, the early
                // returns, and thrown exceptions.
                using (Connection Cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // LookUpScript is filled by ref from the pay period and check date selection.
                    // It is added again later to each employee's drill-down filter so the drilled
                    // report covers the same range.
                    ReportUtilities.Rpt_Whr_Rpt(Cnn, "payrec.payprd,payrec.chkdte", ref LookUpScript, true);
                    // The saved selection SQL may already carry a WHERE clause, tested without
                    // regard to case. If it does, the status and pay type filters are joined with
                    // And, otherwise they open a new Where.
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                    {
                        SqlStr = GlobalValues.RptSql + " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                    }
                    else
                    {
                        SqlStr = GlobalValues.RptSql + " Where payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                    }

                    //Quebec addition(s) - YA6IG-A - Quebec specific processing
                    if (isQuebec)
                    {
                        // Both branches compare the uppercased payrec.taxste to the same literal,
                        // with = for Quebec runs and <> for others, so the two variants of the
                        // report split the records by that test.
                        SqlStr = SqlStr + " And Ucase$(payrec.taxste) = 'QC '";
                    }
                    else
                    {
                        SqlStr = SqlStr + " And Ucase$(payrec.taxste) <> 'QC '";
                    }

                    // With RptCk1 = 1 the rows are sorted by last name and first name, otherwise
                    // by employee number. In both orders payrec.empnum comes after any name keys,
                    // so all rows of one employee stay adjacent. The grouping loop below depends
                    // on that.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        SqlStr = SqlStr + " Order By employ.lstnme, employ.fstnme, payrec.empnum, payrec.recnum";
                    }
                    else
                    {
                        SqlStr = SqlStr + " Order By payrec.empnum, payrec.recnum";
                    }

                    FldStr = GlobalValues.AllFld;
                    //CHG0007790
                    FldStr = ",tmcddd.clcnum,tmcddd.amount,payded.clctyp,payded.taxtyp,payded.fedtax";
                    //CHG0007790
                    SqlCmdClcPos = StandardReports.Rpt_Fld_Clc();
                    SqlCmdClcPlu = StandardReports.Rpt_Whr_Fld();
                    // FldStr becomes the detail column list assigned above plus the fragments from
                    // Rpt_Fld_Clc and Rpt_Whr_Fld. Rpt_Chk_Scr then receives it by ref.
                    FldStr = FldStr + SqlCmdClcPos + SqlCmdClcPlu;

                    // A result of -1 ends the report quietly: the stop light is set and the method
                    // returns without throwing. The header has not been changed yet at this point.
                    if (StandardReports.Rpt_Chk_Scr(ref FldStr) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // Hdr keeps the untouched header so every exit can restore it after the
                    // "*Total" replacement.
                    string Hdr = GlobalValues.RptHdr;
                    // The "*Total" placeholder in the header becomes "Taxable" when RptCk2 = 1 and
                    // "Total" otherwise. RptCk2 = 1 also turns on the taxable-gross reduction
                    // further down.
                    if (GlobalValues.RptCk2 == 1)
                        //CHG0004470
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*Total", "Taxable");
                    else
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*Total", "Total");


                    // These four selection strings are passed only to Ste_Wge. Layout and Layout4
                    // go by ref, so Ste_Wge can change them for later employees.
                    string Layout = ReportObjects.Selection2[2].Trim(); //A1WP
                    string Layout2 = ReportObjects.Selection1[2].Trim(); //A1WP
                    string Layout3 = ReportObjects.Selection1[3].Trim(); //A1WP
                    string Layout4 = ReportObjects.Selection2[3].Trim(); //A1WP
                    Labels = GlobalValues.RptHdr;
                    BackCrt = GlobalValues.RptHdr;
                    BegCrt = GlobalValues.RptHdr;
                    // The loop takes the header apart piece by piece with the Str helpers, each
                    // pass shortening BackCrt through ref, until it is empty. On each pass it adds
                    // the numeric value of the tab-delimited piece to CrtChr. CrtChr is then
                    // handed by ref to every row writer.
                    while (BackCrt.Length > 0)
                    {
                        CrtChr = (int)(CrtChr + Str.Str_Num_Val(Str.Str_Nxt_Str(3, ref BackCrt, "\t")));
                        EndCrt = CrtChr;
                        CrtSql = Str.Str_Nxt_Str(2, ref BackCrt, GlobalValues.CrtLnf);
                    }
                    // Each entry in tmpString is one result row as a single string, and
                    // Str.ConvertToStringArray splits it into fields.
                    RowData tmpData = Cnn.ReadData(SqlStr);
                    System.Collections.Generic.List<string> tmpString = tmpData.GetFieldData();


                    CntFld = Str.Str_Ins_Cnt(SvrStr, ",") + 1;
                    string[] PSvr = new string[CntFld + 1];

                    // With no rows, the header is restored and the stop light set before
                    // NoRecordsFoundException is thrown. The second catch below logs it and throws
                    // it again.
                    if (tmpString.Count == 0)
                    {
                        GlobalValues.RptHdr = Hdr;
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    else
                    {
                        int i = 0;
                        // Each pass of this outer loop handles one employee. The inner loop moves
                        // i past all of that employee's rows, so i only reaches tmpString.Count
                        // through the inner loop.
                        while (i < tmpString.Count)
                        {
                            PrtSvr = Str.ConvertToStringArray(tmpString[i]);

                            // Pending window messages are processed before the cancel flag is
                            // checked. The check runs only at the start of each employee, so a
                            // cancel takes effect between employees, and the header is restored
                            // before returning.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = Hdr;
                                return;
                            }

                            // Field 1 is used as the employee number for grouping and for the
                            // drill-down filter.
                            EmployeeNumber = Str.Str_Num_Val(PrtSvr[1]);

                            TempVal = EmployeeNumber;
                            //CHG0005292
                            EmployeeNamFormat = PrtSvr[8].Trim() + ", " + PrtSvr[7].Trim() + " " + PrtSvr[9];
                            TotalFld = PrtSvr[6];

                            // The per-employee totals start at zero here. The Record totals are
                            // cleared inside the inner loop for each pay record.
                            EmployeeTaxGross = 0;
                            EmployeeAmount = 0;
                            EmployeeType4Amount = 0;
                            EmployeeFedTax = 0;
                            EmployeeType6Amount = 0;
                            EmployeeCPP = 0;
                            EmployeeSCPP = 0;
                            EmployeeRCPP = 0;
                            ERSCPP = 0;
                            EmployeeEIT = 0;
                            EmployeeREIT = 0;

                            // Rows are taken while field 1 still equals this employee's number.
                            // After the last row of the employee, PrtSvr already holds the next
                            // employee's first row.
                            while (TempVal == EmployeeNumber)
                            {
                                RecordAmount = 0;
                                RecordType4Amount = 0;
                                RecordType5Amount = 0;
                                RecordType6Amount = 0;

                                RecNum = Str.Str_Num_Val(PrtSvr[2]);
                                // Field 4 is the starting taxable gross for the record. Detail
                                // lines below can raise or lower it.
                                EmployeeTaxGross = EmployeeTaxGross + Str.Str_Num_Val(PrtSvr[4]);
                                RecordTaxGross = Str.Str_Num_Val(PrtSvr[4]);
                                RecClcTyp = PrtSvr[3];
                                RecTaxTyp = PrtSvr[5];

                                SqlCmdClcPlu = "tmcddd.clcnum,tmcddd.amount";
                                // Every tmcddd line with this pay record's recnum is read. Field 1
                                // of each line is used as the payded key and field 2 as the
                                // amount.
                                StrSql = "Select " + SqlCmdClcPlu + " from tmcddd Where recnum = " + RecNum.ToString();

                                RowData tmpData2 = Cnn.ReadData(StrSql, false, true);
                                System.Collections.Generic.List<string> tmpString2 = tmpData2.GetFieldData();
                                foreach (string Item in tmpString2)
                                {
                                    Fld = Str.ConvertToStringArray(Item);
                                    AccTyp = Str.Str_Num_Val(Fld[1]);

                                    // Each detail line makes up to three payded lookups on the
                                    // same key: the calculation type, then maybe the federal tax
                                    // flag, then the tax type and tax state.
                                    ClcTyp = (int)Str.Str_Num_Val(MiddleMan.GetField(Cnn, "payded", "clctyp", AccTyp.ToString(), "recnum"));
                                    if (ClcTyp == 1)
                                    {
                                        // A calculation-type-1 line whose payded federal tax flag
                                        // is 0 lowers the taxable gross, but only in taxable mode.
                                        // For example, a base of 1000 with such a line of 50 gives
                                        // 950.
                                        if (GlobalValues.RptCk2 == 1 && Str.Str_Num_Val(MiddleMan.GetField(Cnn, "payded", "fedtax", AccTyp.ToString(), "recnum")) == 0)
                                        {
                                            EmployeeTaxGross = EmployeeTaxGross - Str.Str_Num_Val(Fld[2]);
                                            RecordTaxGross = RecordTaxGross - Str.Str_Num_Val(Fld[2]);
                                        }
                                    }
                                    else if (ClcTyp >= 2 && ClcTyp <= 4)
                                    {
                                        // Calculation types 2 to 4 raise the taxable gross
                                        // whenever the federal tax flag is not 0, whatever RptCk2
                                        // is. For example, 1000 plus a line of 20 gives 1020.
                                        if (Str.Str_Num_Val(MiddleMan.GetField(Cnn, "payded", "fedtax", AccTyp.ToString(), "recnum")) != 0)
                                        {
                                            RecordTaxGross = RecordTaxGross + Str.Str_Num_Val(Fld[2]);
                                            EmployeeTaxGross = EmployeeTaxGross + Str.Str_Num_Val(Fld[2]);
                                        }
                                    }

                                    // The lookup returns tax type and tax state joined by a tab.
                                    // The first Str_Nxt_Stx call takes the type and the second
                                    // takes the state.
                                    string TaxFld = MiddleMan.GetField(Cnn, "payded", "taxtyp,taxste", AccTyp.ToString(), "recnum");
                                    TaxTyp = (int)Str.Str_Num_Val(Str.Str_Nxt_Stx(ref TaxFld, "\t"));
                                    TaxSta = Str.Str_Nxt_Stx(ref TaxFld, "\t");

                                    // The tax type picks the column: 1 and 8 go to CPP, 3 and 9 to
                                    // RCPP, 20 and 22 to SCPP, 21 and 23 to ERSCPP, 2 to EIT, 4 to
                                    // REIT and 5 to federal tax. Of each pair, the first number
                                    // counts only outside Quebec runs and the second only in
                                    // Quebec runs. Any other tax type adds nothing to the printed
                                    // columns.
                                    switch (TaxTyp)
                                    {
                                        case 1:
                                            EmployeeAmount = EmployeeAmount + Str.Str_Num_Val(Fld[2]);
                                            RecordAmount = RecordAmount + Str.Str_Num_Val(Fld[2]);
                                            if (isQuebec == false)
                                            {
                                                EmployeeCPP = EmployeeCPP + Str.Str_Num_Val(Fld[2]);
                                            }

                                            break;
                                        case 3:
                                            EmployeeAmount = EmployeeAmount + Str.Str_Num_Val(Fld[2]);
                                            RecordAmount = RecordAmount + Str.Str_Num_Val(Fld[2]);

                                            if (isQuebec == false)
                                            {
                                                EmployeeRCPP = EmployeeRCPP + Str.Str_Num_Val(Fld[2]);
                                            }

                                            break;
                                        case 2:
                                            // A line with a blank tax state always counts toward
                                            // EIT. A line with state QC counts only in a Quebec
                                            // run, and lines for other states are left out.
                                            if (TaxSta.Length == 0)
                                            {
                                                EmployeeEIT = EmployeeEIT + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else if (isQuebec && TaxSta.ToUpper() == "QC")
                                            {
                                                EmployeeEIT = EmployeeEIT + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }

                                            break;
                                        case 4:
                                            // Type 4 lines always add to the type-4 totals. They
                                            // reach the printed REIT column only under the same
                                            // state test as EIT.
                                            EmployeeType4Amount = EmployeeType4Amount + Str.Str_Num_Val(Fld[2]);
                                            RecordType4Amount = RecordType4Amount + Str.Str_Num_Val(Fld[2]);

                                            if (TaxSta.Length == 0)
                                            {
                                                EmployeeREIT = EmployeeREIT + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else if (isQuebec && TaxSta.ToUpper() == "QC")
                                            {
                                                EmployeeREIT = EmployeeREIT + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }

                                            break;
                                        case 5:
                                            // Federal tax from type 5 lines is added to here.
                                            // Ste_Wge adds its own amount to it once all of the
                                            // employee's rows are done.
                                            EmployeeFedTax = EmployeeFedTax + Str.Str_Num_Val(Fld[2]);
                                            RecordType5Amount = RecordType5Amount + Str.Str_Num_Val(Fld[2]);
                                            break;
                                        case 6:
                                            EmployeeType6Amount = EmployeeType6Amount + Str.Str_Num_Val(Fld[2]);
                                            RecordType6Amount = RecordType6Amount + Str.Str_Num_Val(Fld[2]);
                                            break;
                                        case 8:
                                            if (isQuebec)
                                            {
                                                EmployeeCPP = EmployeeCPP + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }

                                            break;
                                        case 9:
                                            if (isQuebec)
                                            {
                                                EmployeeRCPP = EmployeeRCPP + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }
                                            break;

                                        case 20:
                                            // Types 20 and 21 count only when
                                            // GlobalValues.IsCanadaVersion is true and the run is
                                            // not a Quebec run.
                                            if (GlobalValues.IsCanadaVersion == true && isQuebec == false)
                                            {
                                                EmployeeSCPP = EmployeeSCPP + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }
                                            break;

                                        case 21:
                                            if (GlobalValues.IsCanadaVersion == true && isQuebec == false)
                                            {
                                                ERSCPP = ERSCPP + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }
                                            break;
                                        case 22:
                                            // Types 22 and 23 fill the same SCPP and ERSCPP
                                            // columns as 20 and 21, but only in Quebec runs.
                                            if (isQuebec)
                                            {
                                                EmployeeSCPP = EmployeeSCPP + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }
                                            break;


                                        case 23:
                                            if (isQuebec)
                                            {
                                                ERSCPP = ERSCPP + Str.Str_Num_Val(Fld[2]);
                                            }
                                            else
                                            {
                                                //do nothing
                                            }

                                            break;
                                    }
                                }

                                // After the last row, TempVal becomes -1, which ends the inner
                                // loop because it differs from the current employee number. The
                                // outer loop then ends because i equals tmpString.Count.
                                i = i + 1;
                                if (i == tmpString.Count)
                                {
                                    TempVal = -1;
                                }
                                else
                                {
                                    // The next row is read ahead only to compare its employee
                                    // number. When the number changes, the outer loop converts the
                                    // same row again as the new employee's first row.
                                    PrtSvr = Str.ConvertToStringArray(tmpString[i]);
                                    TempVal = Str.Str_Num_Val(PrtSvr[1]);
                                }
                            }


                            // In non-Quebec runs this stays at its initial empty value.
                            if (isQuebec)
                                QuebecCanadaLookUp = "QC";

                            // Ste_Wge works out extra wage figures for this employee. Only
                            // WgeAmount2 is read afterwards in this method, and the rest of the
                            // ref values carry over to the next employee's call.
                            Ste_Wge(Cnn, EmployeeNumber, WgeText1, WgeText2, WgeText3, ref WgeCount1, ref WgeCount2, ref WgeCount3, WgeCount4, Layout2, ref Layout, Layout3, ref Layout4, QuebecCanadaLookUp, ref WgeAmount1, ref WgeAmount2, ref WgeAmount3, ref WgeAmount4, ref WgeAmount5, ref WgeAmount6, ref WgeAmount7, WgeAmount8, WgeAmount9, ref WgeAmount10, WgeText4, ref WgeCount5, ref WgeAmount11, ref WgeAmount12, ref WgeAmount13, ref WgeAmount14, ref WgeAmount15, ref WgeAmount16, GlobalValues.RptCk2 == 1); //A1WP  

                            // For example, 300 of type 5 tax from the pay records plus a
                            // WgeAmount2 of 40 prints 340 as federal tax.
                            EmployeeFedTax = EmployeeFedTax + WgeAmount2;
                            EmployeeCount = EmployeeCount + 1;

                            // Slots 1 to 11 follow the same order as the field names passed to
                            // Rpt_Usg_Str below. Reordering one list without the other moves
                            // values under the wrong headings.
                            Fld_[1] = EmployeeNumber.ToString();
                            Fld_[2] = EmployeeNamFormat;
                            Fld_[3] = Str.Str_Fmt_Num(EmployeeFedTax);
                            Fld_[4] = Str.Str_Fmt_Num(EmployeeCPP);
                            Fld_[5] = Str.Str_Fmt_Num(EmployeeSCPP);
                            Fld_[6] = Str.Str_Fmt_Num(EmployeeRCPP);
                            Fld_[7] = Str.Str_Fmt_Num(ERSCPP);
                            Fld_[8] = Str.Str_Fmt_Num(EmployeeEIT);
                            Fld_[9] = Str.Str_Fmt_Num(EmployeeREIT);
                            // Column 10 adds the seven deduction columns. For example, 340 + 50 +
                            // 5 + 0 + 5 + 20 + 28 = 448. The taxable gross is not part of this
                            // sum.
                            Fld_[10] = Str.Str_Fmt_Num(EmployeeFedTax + EmployeeCPP + EmployeeSCPP + EmployeeRCPP + ERSCPP + EmployeeEIT + EmployeeREIT);
                            Fld_[11] = Str.Str_Fmt_Num(EmployeeTaxGross);

                            ReportUtilities.Rpt_Usg_Str(Cnn, "employ.recnum" + "," + "payrec*empnme" + "," + "payrec*fittax" + "," + "payrec*empcpp" + "," + "payrec*emscpp" + "," + "payrec*emrcpp" + "," + "payrec*erscpp" + "," + "payrec*empeit" + "," + "payrec*emreit" + "," + "payrec*ttlamt" + "," + "payrec*taxgrs", RptLns[1], Fld_, ref Labels, ref CrtChr, ref GlobalValues.RptHdr);
                            // The detail row text is built from RptLns[1] and the current labels,
                            // and LnCnt is advanced by ref. The three registrations below all use
                            // this same text.
                            StrSql = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Labels, ref LnCnt); //A1UR
                            // The first registration ties the row to the employee.recnum key. The
                            // others tie the federal tax cell to 70000151.RPF and the whole row to
                            // the chosen drill report.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], StrSql, mController, ref LnCnt, "", "employ.recnum", "", "", true);

                            // The drill filter limits the drilled report to this employee, the
                            // selected period range if one was given, and the same Quebec split as
                            // the main query.
                            Whrfld = "payrec.empnum = " + EmployeeNumber.ToString();
                            if (LookUpScript.Length > 0)
                            {
                                Whrfld = Whrfld + " " + "And" + " " + LookUpScript;
                            }

                            //YA6IG-A - Quebec specific processing
                            if (isQuebec)
                            {
                                Whrfld = Whrfld + " And Ucase$(payrec.taxste) = 'QC '";
                            }
                            else
                            {
                                Whrfld = Whrfld + " And Ucase$(payrec.taxste) <> 'QC '";
                            }

                            //Quebec - YA6IG-A - Quebec specific processing
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], StrSql, mController, ref LnCnt, "", "payrec*fittax", "70000151.RPF", Whrfld, true);
                            // The federal tax drill and the row drill share Whrfld and StrSql.
                            // They differ only in the field key, the report file and the final
                            // flag.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], StrSql, mController, ref LnCnt, "", "", mDrillReportRPF, Whrfld, false);

                            // Grand totals are added only after the employee's row has been
                            // written, so they match the printed rows.
                            GrandTaxGross = GrandTaxGross + EmployeeTaxGross;
                            GrandAmount = GrandAmount + EmployeeAmount;
                            GrandType4Amount = GrandType4Amount + EmployeeType4Amount;
                            GrandFedTax = GrandFedTax + EmployeeFedTax;
                            GrandType6Amount = GrandType6Amount + EmployeeType6Amount;
                            GrandCPP = GrandCPP + EmployeeCPP;
                            GrandSCPP = GrandSCPP + EmployeeSCPP;
                            GrandRCPP = GrandRCPP + EmployeeRCPP;
                            GrandERSCPP = GrandERSCPP + ERSCPP;
                            GrandEIT = GrandEIT + EmployeeEIT;
                            GrandREIT = GrandREIT + EmployeeREIT;

                        }

                        // The same Fld_ array is reused for the total row, shifted so that slot 1
                        // holds federal tax. Slots 10 and 11 keep the last employee's values, but
                        // the total row's field list names only nine fields.
                        Fld_[1] = Str.Str_Fmt_Num(GrandFedTax);
                        Fld_[2] = Str.Str_Fmt_Num(GrandCPP);
                        Fld_[3] = Str.Str_Fmt_Num(GrandSCPP);
                        Fld_[4] = Str.Str_Fmt_Num(GrandRCPP);
                        Fld_[5] = Str.Str_Fmt_Num(GrandERSCPP);
                        Fld_[6] = Str.Str_Fmt_Num(GrandEIT);
                        Fld_[7] = Str.Str_Fmt_Num(GrandREIT);
                        Fld_[8] = Str.Str_Fmt_Num(GrandFedTax + GrandCPP + GrandSCPP + GrandRCPP + GrandERSCPP + GrandEIT + GrandREIT);
                        Fld_[9] = Str.Str_Fmt_Num(GrandTaxGross);

                        // Output is made from RptLns[2] to RptLns[5] in order. Only RptLns[3] is
                        // written as a total row, carrying the nine grand totals.
                        ReportUtilities.Rpt_Wid_Orp(Cnn, "2,3", RptLns, GlobalValues.RptHdr, ref Labels, ref CrtChr);

                        ReportUtilities.Rpt_Usg_Str(Cnn, "", RptLns[2], Fld_, ref Labels, ref CrtChr, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(Cnn, "payrec*fittax" + "," + "payrec*empcpp" + "," + "payrec*emscpp" + "," + "payrec*emrcpp" + "," + "payrec*erscpp" + "," + "payrec*empeit" + "," + "payrec*emreit" + "," + "payrec*ttlamt" + "," + "payrec*taxgrs", RptLns[3], Fld_, ref Labels, ref CrtChr, ref GlobalValues.RptHdr, PageObject.eRowType.TotalRow);

                        ReportUtilities.Rpt_Usg_Str(Cnn, "", RptLns[4], Fld_, ref Labels, ref CrtChr, ref GlobalValues.RptHdr);
                        // The employee count uses grouping separators: for example, 12345 prints
                        // as "12,345", and zero still prints as "0" because of the final 0 in the
                        // pattern.
                        Fld_[1] = EmployeeCount.ToString("###,###,##0");

                        ReportUtilities.Rpt_Usg_Str(Cnn, "payrec*empcnt", RptLns[5], Fld_, ref Labels, ref CrtChr, ref GlobalValues.RptHdr);
                        // The header is restored only after the report is finished, because the
                        // row writers read GlobalValues.RptHdr by ref until then.
                        ReportUtilities.Rpt_End_Rpt(Cnn, ref Labels);
                        GlobalValues.RptHdr = Hdr;

                    }
                }

            }

            catch (CustomErrorException fre)
            {
                // Errors already in the report's own form are logged and passed on unchanged.
                Diagnostics.Log.Exception(fre);
                throw fre;
            }

            catch (NoRecordsFoundException erf)
            {
                // This also catches the exception thrown above for an empty result, so it is
                // logged once here before the caller receives it.
                Diagnostics.Log.Exception(erf);
                throw erf;
            }

            catch (Exception erq)
            {
                // Any other failure is logged and wrapped. For example, a message "Timeout"
                // reaches the caller as "Error in Rpt05010341. Timeout".
                Diagnostics.Log.Exception(erq);
                throw new CustomErrorException("Error in Rpt05010341. " + erq.Message);
            }

        }

        /// <summary>
        /// Calls the three-argument Rpt05010331 overload with null in place of the controller and
        /// the same Quebec flag.
        /// </summary>
        public static void Rpt05010331(string[] RptLns, bool isQuebec)
        {
            Rpt05010331(RptLns, null, isQuebec);
        }

    }
}
