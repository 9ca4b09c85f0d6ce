/*
 * Builds a year-end payroll summary with one row per employee and a grand total, for either Quebec
 * or non-Quebec cheques. It narrows the shared report SQL in GlobalValues.RptSql, runs it into a
 * select file, and walks the rows in order, grouping consecutive rows that share an employee
 * number. For each pay record it reads the tmcddd code lines and looks each code up in payded.
 * Each code can adjust gross wages and add its amount to one of four tax buckets or an extra
 * column. Ste_Wge then adds a further amount, and the row is written with Rpt_Usg_Str and given
 * drill-downs that reuse the same date and province filters. GlobalValues.RptHdr is changed while
 * the report runs and is put back on normal completion, on cancel and when nothing is found.
 */
using System;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using System.Windows.Forms;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting {
    public partial class PayrollReports {

        public static void Rpt05010341(string[] RptLns, Controller Controller, bool isQuebec) {
            int[] BndArr = new int[11];
            string[] ColArr = new string[3];
            string[] RowArr = new string[11];
            string[] FldArr = new string[11];
            string FldLst = String.Empty;
            string TmpPut = String.Empty;
            string TmpArr = String.Empty;
            int TotLns = 0;
            int QryHdl = 0;
            string KeyOfs = String.Empty;
            string SclNam = String.Empty;
            int SclWth = 0;
            string ArrLst = String.Empty;
            int CdeCnt = 0;
            int FileHdl = 0;
            int EofFle = 0;
            decimal EmpNum = 0;
            decimal EmpLst = 0;
            string EmpNme = String.Empty;
            decimal GrsWge = 0;
            decimal FedTax = 0;
            decimal PrvTax = 0;
            decimal AddRmk = 0;
            decimal AddBen = 0;
            decimal TmpTmt = 0;
            decimal TmpPrv = 0;
            decimal TmpRmk = 0;
            decimal TmpBen = 0;
            decimal RecNum = 0;
            decimal TmpGrs = 0;
            string DatFld = String.Empty;
            string ItmUnt = String.Empty;
            int QryIdx = 0;
            int ColCnt = 0;
            int QryRes = 0;
            decimal InxEdt = 0;
            int ClcTyp = 0;
            int TaxTyp = 0;
            decimal GrsTot = 0;
            decimal FedTot = 0;
            decimal PrvTot = 0;
            decimal RmkTot = 0;
            decimal BenTot = 0;
            int BtmLns = 0;
            decimal FittotLine = 0;
            decimal CpptotLine = 0;
            decimal EsstotLine = 0;
            decimal RpntotLine = 0;
            decimal Fittot = 0;
            decimal Cpptot = 0;
            decimal Esstot = 0;
            decimal Rpntot = 0;
            int WgeCnt = 0;
            string WgeTxt = String.Empty;
            decimal WgeAm6 = 0;
            decimal TmpAmt = 0;
            decimal TmpNum = 0;
            decimal WgeAm5 = 0;
            decimal WgeAm4 = 0;
            decimal WgeAm3 = 0;
            decimal WgeAm2 = 0;
            decimal WgeAm1 = 0;
            decimal SteRmk = 0;
            decimal SteGrs = 0;
            decimal WgeTt1 = 0;
            decimal WgeTt2 = 0;
            decimal WgeTt3 = 0;
            decimal WgeTt4 = 0;
            decimal WgeTt5 = 0;
            decimal WgeTt6 = 0;
            string PrvNam = String.Empty;
            string ChrLis = String.Empty;
            string NotLis = String.Empty;
            string RptPut = String.Empty;
            string FldCvt = String.Empty;
            int WgeIn4 = 0;
            int WgeIn3 = 0;
            int WgeIn2 = 0;
            int WgeIn1 = 0;
            string WgeFl3 = String.Empty;
            string WgeFl2 = String.Empty;
            string WgeFl1 = String.Empty;
            int NewDbs = 0;

            mController = Controller;
            // mController and mDrillReportRPF are class-level fields, so they must be set before
            // the drill-down calls in the employee loop read them.
            mDrillReportRPF = "05010331.RPF";
            if (isQuebec)
                mDrillReportRPF = "05010332.RPF";


	        try  {
			    // build the where clause to make sure we are only pulling payroll info from the years end that we want

                string WhrClc = String.Empty;

		        // WhrClc receives the period and cheque-date filter as text, which is kept so each
		        // employee's drill-down can repeat the same restriction later.
		        ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("payrec.payprd,payrec.chkdte", ref WhrClc, true);

                // select only sent checks and Manual Checks
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    // Keeps cheques with status 2 or 3 (Between is inclusive) and drops pay type
                    // 5.
                    GlobalValues.RptSql += " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                }
                else
                {
                    GlobalValues.RptSql += " Where payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                }

                // Select only Quebec or Global payroll checks
                if (isQuebec)
                    GlobalValues.RptSql += " And Ucase$(payrec.taxste) = 'QC '";
                else
                    GlobalValues.RptSql += " And Ucase$(payrec.taxste) <> 'QC '";

                // Employee name or employee number
                if (GlobalValues.RptCk1 == 1)
                    GlobalValues.RptSql += " Order By employ.lstnme, employ.fstnme, payrec.empnum, payrec.recnum";
                else
                    GlobalValues.RptSql += " Order By payrec.empnum, payrec.recnum";


                // FldLst ends up as the fixed tmcddd and payded column list plus the calculated
                // and where fields from StandardReports.
                FldLst = GlobalValues.AllFld;
                FldLst = ",tmcddd.clcnum,tmcddd.amount,payded.clctyp,payded.taxtyp,payded.fedtax";
                

                string Tmp01;
		        Tmp01 = StandardReports.Rpt_Fld_Clc();
		        Tmp01 += StandardReports.Rpt_Whr_Fld();

		        FldLst += Tmp01;


                // A result of -1 stops the report before RptHdr is touched, so nothing needs
                // restoring on this path.
                if (StandardReports.Rpt_Chk_Scr(ref FldLst) == -1) {       
                    PrintingStopLight.IsRed = true;
		            return;
		        }

                // Display total only or all 4 rows
                string tmpHold;
                tmpHold = GlobalValues.RptHdr;

                // The same RptCk2 flag also controls whether deductible codes reduce gross below
                // and is passed to Ste_Wge, so the "Taxable" heading matches the amounts shown.
                if (GlobalValues.RptCk2 == 1)
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*Total", "Taxable");
                else
                    GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*Total", "Total");

                FldCvt = ReportObjects.Selection1[2].Trim();
                RptPut = ReportObjects.Selection2[2].Trim();

                NotLis = ReportObjects.Selection1[3].Trim();
                ChrLis = ReportObjects.Selection2[3].Trim();


                // Set up the report preview window
                TmpPut = GlobalValues.RptHdr;
                TmpArr = GlobalValues.RptHdr;
                // Loops through the header one line at a time, taking a tab-delimited value from
                // each line, adding its numeric value to TotLns and then moving past the line
                // break.
                while (TmpArr.Length > 0) {
                    TotLns = (int)((decimal)TotLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpArr, "\t")));
                    MBString.Str_Nxt_Str(2, ref TmpArr, GlobalValues.CrtLnf);
                }


                // Writes the query result into a select file named in SclNam and returns the field
                // names in ArrLst. A zero result means no rows matched.
                SclWth = CBFunctions.Dbs_Qry_Fil("T", QryHdl, DataFunctions.GetDataPath(), ref KeyOfs, ref GlobalValues.RptSql, ref ArrLst, ref SclNam);

                // split the array that contains the field names
                CdeCnt = MBString.Str_Ins_Cnt(ArrLst, ",") + 1;
                string[] FleArr = new string[CdeCnt + 1];

                // nothing found free up resources and return
                if (SclWth == 0) {
                    // restore the configured header
                    GlobalValues.RptHdr = tmpHold;

                    // delete the select file
                    MBFile.Fil_Kil_Fle(SclNam);
                    PrintingStopLight.IsRed = true;
		            // The header is restored and the select file is deleted before throwing,
		            // because this exception skips the restore at the end of the try block.
		            throw new NoRecordsFoundException();
		        }

                // page to the top of the file to start the report
                EofFle = DataFunctions.Dbs_Fst_Fil(SclNam, out FileHdl, FleArr);

                // Each pass handles one employee. The inner loop leaves FleArr holding the next
                // employee's first row, so the outer loop does not fetch again at its top.
                while (EofFle != 0) {
                    // Pending window messages are processed so that a cancel setting IsRed can be
                    // seen here. The header is put back before returning.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        GlobalValues.RptHdr = tmpHold;
                        return;
                    }

                    EmpNum = MBString.Str_Num_Val((FleArr[1]));
                    EmpLst = EmpNum;
                    // Builds the display name from fields 8, 7 and 9. For example "Smith ", "Ann"
                    // and "B" become "Smith, Ann B".
                    EmpNme = FleArr[8].Trim() + ", " + FleArr[7].Trim() + " " + FleArr[9];
                    GrsWge = 0;
                    FedTax = 0;
                    PrvTax = 0;
                    AddRmk = 0;
                    AddBen = 0;

                    FittotLine = 0;
                    CpptotLine = 0;
                    EsstotLine = 0;
                    RpntotLine = 0;
                    // Consumes consecutive rows with the same employee number. This works under
                    // either sort order because both Order By clauses keep an employee's records
                    // together.
                    while (EmpLst == EmpNum) {
                        TmpTmt = 0;
                        TmpPrv = 0;
                        TmpRmk = 0;
                        TmpBen = 0;
                        RecNum = MBString.Str_Num_Val(FleArr[2]);
                        // Field 4 is the record's gross. Later code lines may raise or lower both
                        // this running total and TmpGrs.
                        GrsWge = GrsWge + MBString.Str_Num_Val(FleArr[4]);
                        TmpGrs = MBString.Str_Num_Val(FleArr[4]);

                        DatFld = "tmcddd.clcnum,tmcddd.amount";
                        ItmUnt = "Select " + DatFld + " from tmcddd Where recnum = " + RecNum;

                        // Opens a query on the code lines of this pay record. The do-while handles
                        // the first row and then calls Dbs_Nxt_Qry until it returns zero.
                        QryRes = CBFunctions.Dbs_Opn_Qry(QryHdl, DataFunctions.GetDataPath(), ItmUnt, ColArr, ref DatFld, ref QryIdx, ref BndArr, ref RowArr, ref ColCnt);
                        if (QryRes != 0) {
                            do {
                                InxEdt = MBString.Str_Num_Val((ColArr[1]));
                                // ColArr[1] holds the code number, which is used as the payded
                                // recnum for this lookup and for the fedtax and tax-type lookups
                                // below.
                                ClcTyp = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp", InxEdt.ToString(), "recnum"));

                                // deductible clc and is not for fed box 14
                                switch(ClcTyp) {
                                    case 1:
                                        // When RptCk2 is 1, a type 1 code whose payded fedtax is
                                        // zero is taken out of gross. For example, gross 1000 with
                                        // a 50 line becomes 950.
                                        if (GlobalValues.RptCk2 == 1) {
                                            if (MBString.Str_Num_Val((CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "fedtax", InxEdt.ToString(), "recnum"))) == 0) {
                                                GrsWge = GrsWge - MBString.Str_Num_Val((ColArr[2]));
                                                TmpGrs = TmpGrs - MBString.Str_Num_Val((ColArr[2]));
                                            }
                                        }

                                        break;
                                    // addition clc and is for fed box 14
                                    case 2:
                                    case 3:
                                    case 4:
                                        // Types 2, 3 and 4 add to gross only when fedtax is
                                        // non-zero. For example, 950 plus a 20 line gives 970.
                                        if (MBString.Str_Num_Val((CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "fedtax", InxEdt.ToString(), "recnum"))) != 0) {
                                            TmpGrs = TmpGrs + MBString.Str_Num_Val((ColArr[2]));
                                            GrsWge = GrsWge + MBString.Str_Num_Val((ColArr[2]));
                                        }

                                        break;
                                }

                                // The two columns come back in one tab-separated string, and
                                // Str_Nxt_Stx takes the tax type and then the province in turn.
                                string TaxFld = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "taxtyp,taxste", InxEdt.ToString(), "recnum");

                                TaxTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref TaxFld, "\t"));
                                string TaxSte = MBString.Str_Nxt_Stx(ref TaxFld, "\t");


                                switch(TaxTyp) {
                                    // fed
                                    case 1:
                                        // Type 1 fills the first bucket only for non-Quebec runs.
                                        // Quebec runs fill that bucket from type 8 instead.
                                        FedTax += MBString.Str_Num_Val((ColArr[2]));
                                        TmpTmt += MBString.Str_Num_Val((ColArr[2]));
                                        if (!isQuebec)
                                            FittotLine += MBString.Str_Num_Val((ColArr[2]));

                                        break;
                                    // cpp
                                    case 3:
                                        // Type 3 fills the second bucket outside Quebec. Type 9
                                        // takes its place for Quebec runs.
                                        FedTax += MBString.Str_Num_Val((ColArr[2]));
                                        TmpTmt = TmpTmt + MBString.Str_Num_Val((ColArr[2]));

                                        if (!isQuebec)
                                            CpptotLine += MBString.Str_Num_Val((ColArr[2]));

                                        break;
                                    // prv
                                    case 2:
                                        // A type 2 line with no province always counts. A line
                                        // with a province counts only in a Quebec run when the
                                        // province is QC.
                                        if (TaxSte.Length == 0) {
                                            EsstotLine += MBString.Str_Num_Val((ColArr[2]));
                                        } else {
                                            if (isQuebec && (TaxSte.ToUpper() == "QC"))
                                                EsstotLine += MBString.Str_Num_Val((ColArr[2]));
                                        }

                                        break;
                                    // ei
                                    case 4:
                                        // Type 4 follows the same province rule as type 2, but
                                        // feeds the fourth bucket.
                                        PrvTax += MBString.Str_Num_Val((ColArr[2]));
                                        TmpPrv += MBString.Str_Num_Val((ColArr[2]));
                                        if (TaxSte.Length == 0) {
                                            RpntotLine += MBString.Str_Num_Val((ColArr[2]));
                                        } else {
                                            if (isQuebec && (TaxSte.ToUpper() == "QC"))
                                                RpntotLine += MBString.Str_Num_Val((ColArr[2]));
                                        }

                                        break;
                                    case 5:
                                        // Type 5 amounts build AddRmk, which is the first amount
                                        // column of the row.
                                        AddRmk = AddRmk + MBString.Str_Num_Val((ColArr[2]));
                                        TmpRmk += MBString.Str_Num_Val((ColArr[2]));
                                        break;
                                    case 6:
                                        // Type 6 amounts go into AddBen and then into BenTot.
                                        AddBen = AddBen + MBString.Str_Num_Val((ColArr[2]));
                                        TmpBen += MBString.Str_Num_Val((ColArr[2]));
                                        break;
                                    // qpp
                                    case 8:
                                        if (isQuebec)
                                            FittotLine += MBString.Str_Num_Val((ColArr[2]));
                                        break;
                                    // qpip
                                    case 9:
                                        if (isQuebec)
                                            CpptotLine += MBString.Str_Num_Val((ColArr[2]));
                                        break;
                                }



                            } while ((QryRes = CBFunctions.Dbs_Nxt_Qry(QryHdl, ColArr, DatFld, QryIdx, BndArr, RowArr)) != 0); // get the next element in the order by clause
                        } // get the first element in the order by clause

                        // Closes this record's code-line query before the next pay record opens
                        // another with the same handle and index.
                        QryRes = CBFunctions.Dbs_Cls_Qry(ref QryIdx, RowArr);
                        // Gives Dbs_Nxt_Fil a new array of the same length for the next row.
                        FleArr = new string[((FleArr.GetUpperBound(0)) + 1)];
                        EofFle = DataFunctions.Dbs_Nxt_Fil(SclNam, FileHdl, ref FleArr);
                        if (EofFle == 0) {
                            // At end of file, -1 ends the inner loop. The outer loop then ends
                            // because EofFle is zero.
                            EmpLst = -1;
                        } else {
                            EmpLst = MBString.Str_Num_Val(FleArr[1]);
                        }
                    }
                    // proces data
                    if (isQuebec)
                        PrvNam = "QC";

                    // The Wge and Ste variables are declared outside the employee loop, so
                    // whatever Ste_Wge leaves in its ref arguments carries into the next
                    // employee's call. After the call, only SteRmk is used here.
                    Ste_Wge(EmpNum, WgeFl1, WgeFl2, WgeFl3, ref WgeIn1, ref WgeIn2, ref WgeIn3, WgeIn4, FldCvt, ref RptPut, NotLis, ref ChrLis, PrvNam,
                        ref SteGrs, ref SteRmk, ref WgeAm1, ref WgeAm2, ref WgeAm3, ref WgeAm4, ref WgeAm5, TmpNum, TmpAmt, ref WgeAm6, WgeTxt, ref WgeCnt,
                        ref WgeTt1, ref WgeTt2, ref WgeTt3, ref WgeTt4, ref WgeTt5, ref WgeTt6,
                        GlobalValues.RptCk2 == 1);

                    // The Ste_Wge amount is added to the first column before the row total is
                    // computed, so it is part of that total.
                    AddRmk = AddRmk + SteRmk;

                    // Counts employee rows for the count line at the end.
                    NewDbs += 1;
                    FldArr[1] = EmpNum.ToString();
                    FldArr[2] = EmpNme;
                    FldArr[3] = MBString.Str_Fmt_Num(AddRmk);
                    FldArr[4] = MBString.Str_Fmt_Num(FittotLine);
                    FldArr[5] = MBString.Str_Fmt_Num(CpptotLine);
                    FldArr[6] = MBString.Str_Fmt_Num(EsstotLine);
                    FldArr[7] = MBString.Str_Fmt_Num(RpntotLine);
                    // The row total is the first column plus the four buckets. For example, 100 +
                    // 200 + 50 + 30 + 20 gives 400.
                    FldArr[8] = MBString.Str_Fmt_Num(AddRmk + FittotLine + CpptotLine + EsstotLine + RpntotLine);
                    FldArr[9] = MBString.Str_Fmt_Num(GrsWge);

                    // The field names map in order to FldArr slots 1 to 9.
                    ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,payrec*fittax,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*ttlamt,payrec*taxgrs", RptLns[1], FldArr, ref TmpPut, ref TotLns, ref GlobalValues.RptHdr);

                    string rptBottomDetail = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, TmpPut, ref BtmLns);
                    // Three drill-downs are attached to the row. This first one is on the employee
                    // number column.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottomDetail, mController, ref BtmLns, "", "employ.recnum", "", "", true);


                    // The filter repeats the employee, the saved date filter and the province
                    // test, so a drill-down covers the same cheques as the summary row.
                    string whereClause = "payrec.empnum = " + EmpNum;
                    if (WhrClc.Length > 0)
                        whereClause += " And " + WhrClc;

                    if (isQuebec)
                        whereClause += " And Ucase$(payrec.taxste) = 'QC '";
                    else
                        whereClause += " And Ucase$(payrec.taxste) <> 'QC '";

                    // Links the first bucket column to its own report. The next call links the
                    // Quebec or non-Quebec report chosen at the start.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottomDetail, mController, ref BtmLns, "", "payrec*fittax", "70000151.RPF", whereClause, true);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], rptBottomDetail, mController, ref BtmLns, "", "", mDrillReportRPF, whereClause, false);

                    // Employee amounts roll into the grand totals only after the row is written.
                    GrsTot = GrsTot + GrsWge;
                    FedTot = FedTot + FedTax;
                    PrvTot = PrvTot + PrvTax;
                    RmkTot = RmkTot + AddRmk;
                    BenTot = BenTot + AddBen;

                    Fittot = Fittot + FittotLine;
                    Cpptot = Cpptot + CpptotLine;
                    Esstot = Esstot + EsstotLine;
                    Rpntot = Rpntot + RpntotLine;
                }

                // grand total line
                FldArr[1] = MBString.Str_Fmt_Num(RmkTot);
                // The total line has no number or name, so the same values move down two slots
                // compared with the employee row.
                FldArr[2] = MBString.Str_Fmt_Num(Fittot);
                FldArr[3] = MBString.Str_Fmt_Num(Cpptot);
                FldArr[4] = MBString.Str_Fmt_Num(Esstot);
                FldArr[5] = MBString.Str_Fmt_Num(Rpntot);
                FldArr[6] = MBString.Str_Fmt_Num(RmkTot + Fittot + Cpptot + Esstot + Rpntot);
                FldArr[7] = MBString.Str_Fmt_Num(GrsTot);

                ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref TmpPut, ref TotLns);
                ReportUtilities.Rpt_Usg_Str("", RptLns[2], FldArr, ref TmpPut, ref TotLns, ref GlobalValues.RptHdr);

                ReportUtilities.Rpt_Usg_Str("payrec*fittax,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*ttlamt,payrec*taxgrs", RptLns[3], FldArr, ref TmpPut, ref TotLns, ref GlobalValues.RptHdr, PageObject.eRowType.TotalLine);

                ReportUtilities.Rpt_Usg_Str("", RptLns[4], FldArr, ref TmpPut, ref TotLns, ref GlobalValues.RptHdr);

                // Formats the employee count with separators. For example, 1234 becomes "1,234"
                // and 0 becomes "0".
                FldArr[1] = NewDbs.ToString("###,###,##0");
                ReportUtilities.Rpt_Usg_Str("payrec*empcnt", RptLns[5], FldArr, ref TmpPut, ref TotLns, ref GlobalValues.RptHdr);

                ReportUtilities.Rpt_End_Rpt(ref TmpPut);

                // restore the configured header
                GlobalValues.RptHdr = tmpHold;
            }
            catch (CustomErrorException cee)
            {
                throw cee;
            }
            catch (NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception ex)
            {
                // Errors that are not report-specific are wrapped in a CustomErrorException with
                // the method name added. The two custom exceptions are rethrown as they are.
                throw new CustomErrorException("Error in Rpt05010341. " + ex.Message);
            }
	       
        }
    }
}
