/*
 * Builds a per-employee payroll tax summary from payrec records with status 2 to 3 and pay type
 * other than 5. In the Canadian build it also keeps either Quebec or non-Quebec records. Rows are
 * read so each employee's records sit together, and each group's gross and tmcddd deduction lines,
 * classified through payded lookups, are summed into per-employee figures. Those figures fill the
 * RptUsg slot array for a detail line, a summary row and a drill-down row, and they are added to
 * running grand totals printed in the closing total lines before Rpt_End_Rpt. The controller and
 * drill-down RPF name are stored in the class fields mController and mDrillReportRPF before any
 * row is written.
 */
using System;
using System.Collections.Generic;
using ZalriRix.Reporting;
using Sage.Diagnostics;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using System.Windows.Forms;


namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns holds the report template lines; indices 1 to 5 are used: 1 for each employee, 2
        /// and 3 for the totals, and 4 and 5 only when an asterisk marker was set. A zero-row
        /// result raises NoRecordsFoundException, other failures are logged and rethrown, and both
        /// the cancel path and the failed field check return early without reaching Rpt_End_Rpt.
        /// </summary>
        public static void Rpt05010321(string[] RptLns, ZalriRix.DrillDown.Controller Controller, bool isQuebec)
        {
            string[] aDedAry = new string[3];
            string[] RptUsg = new string[11];
            string strAllFld = "", strJflFld = "", strJqfFld = "", strReportFields = "";
            string strChkScr = "", strDedFld = "", strDedFlds = "", strDedSql = "", strEmpNme = "", strChkDte = "";
            decimal dteChkDte = 0, dteEmpNum = 0, dteTmpNum = 0, dblTmpDbl = 0;
            int intLinCnt = 0, intRecAry = 0;
            decimal dblAmount = 0, dblEmrAmt = 0, dblCplAmt = 0, dblCplYtd = 0, dblQplAmt = 0, dblQplYtd = 0;
            string strCrtRnd = "";
            decimal dblCppAmt = 0, dblCppiAmt = 0, dblCppYtd = 0, dblQppYtd = 0;

            string strTmpTyp = "", strTmpSte = "";
            int intDedTyp = 0;
            decimal dblTotTxn = 0;
            int intClcTyp = 0;
            decimal dblEmpeit = 0, dblFitTax = 0, dblEmreit = 0, dblFutTax = 0, dblFedTaxGrs = 0;

            string strBreak = "";
            int intLinIdx = 0, intRptIdx = 0;
            // Each grand total sums one per-employee figure, and the pairing is set where they are
            // added after each employee, not by the totals' names: for example TOTAL_EMP_CPP sums
            // dblQplAmt.
            decimal TOTAL_TAX_GROSS = 0, TOTAL_FICA_TAX = 0, TOTAL_MEDICARE_TAX = 0;
            decimal TOTAL_FED_TAX = 0, TOTAL_FUTA_TAX = 0, TOTAL_EMP_CPP = 0;
            decimal TOTAL_EMP_SECOND_CPP = 0, TOTAL_EMR_CPP = 0, TOTAL_EMR_SECOND_CPP = 0;
            decimal TOTAL_EMP_EI = 0, TOTAL_EMR_EI = 0;


            // These are class-level fields, so the last call of this method decides which
            // controller and RPF the drill-down rows use.
            mController = Controller;
            if (!isQuebec)
            {
                mDrillReportRPF = "05010331.RPF";
            }
            else
            {
                // Quebec runs drill into the second RPF; every other run, including non-Canadian
                // builds, uses the first.
                mDrillReportRPF = "05010332.RPF";
            }
            string rptWhere = "";
            bool hasclsonly = false;

            try
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // rptWhere is filled by reference here and appended to every employee's
                    // drill-down filter further down; GlobalValues.RptSql is read only after this
                    // call.
                    ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.payprd,payrec.chkdte", ref rptWhere, true);
                    string rptSqlStr = GlobalValues.RptSql;

                    // The upper-cased search makes the check case-insensitive, so the status and
                    // pay-type filter is joined with And when the base SQL already has a WHERE and
                    // starts one otherwise.
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                    {
                        rptSqlStr += " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                    }
                    else
                    {
                        rptSqlStr += " Where payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                    }

                    // The literal 'QC ' includes a trailing space, so only tax-province values
                    // stored in exactly that form count as Quebec in the query.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        if (isQuebec)
                        {
                            rptSqlStr += " And Ucase$(payrec.taxste) = 'QC '";
                        }
                        else
                        {
                            rptSqlStr += " And Ucase$(payrec.taxste) <> 'QC '";
                        }
                    }

                    // Both orderings end with payrec.empnum and payrec.recnum, which keeps each
                    // employee's rows adjacent; the grouping loop below depends on that and would
                    // split an employee into several lines otherwise.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        rptSqlStr += " Order By employ.lstnme, employ.fstnme, payrec.empnum, payrec.recnum";
                    }
                    else
                    {
                        rptSqlStr += " Order By payrec.empnum, payrec.recnum";
                    }

                    strAllFld = GlobalValues.AllFld;
                    // The field list starts from the fixed tmcddd and payded columns, and the
                    // calculated and where-clause fields are appended to it.
                    strAllFld = ",tmcddd.clcnum,tmcddd.amount,payded.clctyp,payded.taxtyp,payded.fedtax";
                    strJflFld = StandardReports.Rpt_Fld_Clc();
                    strJqfFld = StandardReports.Rpt_Whr_Fld();
                    strAllFld = strAllFld + strJflFld + strJqfFld;

                    // Rpt_Chk_Scr may rewrite the field list through ref; a result of -1 stops the
                    // report by turning the stop light red.
                    if (StandardReports.Rpt_Chk_Scr(ref strAllFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // In the Canadian build the header label follows RptCk2: 0 shows "Total Gross"
                    // and 1 shows "Taxable Gross", matching the clctyp 1 rule below, which only
                    // subtracts non-federal-tax deductions in Canada when RptCk2 is 1.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        if (GlobalValues.RptCk2 == 0)
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                        }
                        else
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                        }
                    }

                    // strDedFlds is the output buffer passed by reference to every Rpt_Usg_Str,
                    // Rpt_Wid_Orp and Rpt_End_Rpt call, so it carries the report being built
                    // through the whole run.
                    strDedFlds = GlobalValues.RptHdr;
                    strBreak = GlobalValues.RptHdr;
                    strChkScr = GlobalValues.RptHdr;
                    // Consumes the header one line at a time, adding the number that Str_Nxt_Str
                    // extracts from each tab-separated line to intLinCnt, until strBreak is empty.
                    while (strBreak.Length > 0)
                    {
                        intLinCnt = (int)(intLinCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strBreak, "\t")));
                        intLinIdx = intLinCnt;
                        strCrtRnd = MBString.Str_Nxt_Str(2, ref strBreak, GlobalValues.CrtLnf);
                    }


                    // The out parameter replaces strAllFld with the field list of the rows
                    // actually read, and the column count is taken from that list.
                    ZalriRix.DataAccess.RowData rows1 = connection.ReadData(rptSqlStr, false, out strAllFld, false, false);
                    List<string> rowlist1 = new List<string>();
                    rowlist1 = rows1.GetFieldData();
                    intRecAry = rowlist1.Count;
                    // The field count is the comma count plus one; for example "a,b,c" has two
                    // commas, so 3 fields and an array of 4, because the row fields are read from
                    // index 1 up.
                    int intRptLnsAry = MBString.Str_Ins_Cnt(strAllFld, ",") + 1;
                    string[] aRecAry = new string[intRptLnsAry + 1];
                    // An empty result is reported by throwing, not by returning, so callers see
                    // NoRecordsFoundException after the specific catch below logs it.
                    if (intRecAry == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    int spotinList = 0;

                    // spotinList is advanced only inside the inner grouping loop, so each pass of
                    // this loop starts at the first row of the next employee.
                    while (spotinList < rowlist1.Count)
                    {
                        aRecAry = MBString.ConvertToStringArray(rowlist1[spotinList]);

                        // DoEvents lets the UI process input between employees; if that turns the
                        // stop light red, the report returns without finishing.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Field 1 is the employee number that defines the group, field 6 the check
                        // date and fields 7 to 9 the name parts.
                        dteEmpNum = MBString.Str_Num_Val(aRecAry[1]);
                        dteTmpNum = dteEmpNum;
                        // Fields 8 "Lee " and 7 "Ann " with field 9 "M" give "Lee, Ann M"; field 9
                        // is not trimmed.
                        strEmpNme = aRecAry[8].Trim() + ", " + aRecAry[7].Trim() + " " + aRecAry[9];
                        strChkDte = aRecAry[6];

                        // All per-employee sums restart at zero here, so nothing leaks from the
                        // previous employee's line.
                        dblTmpDbl = 0;
                        dblAmount = 0;
                        dblEmrAmt = 0;
                        dblCppAmt = 0;
                        dblCppiAmt = 0;
                        bool isCppLastEmr = false;
                        dblQplAmt = 0;
                        dblCppYtd = 0;
                        dblQplYtd = 0;
                        dblQppYtd = 0;
                        dblCplAmt = 0;
                        dblCplYtd = 0;
                        // The flag can only be set outside the Canadian build, when field 10 of
                        // the employee's first row equals 1.
                        if (!GlobalValues.IsCanadaVersion && MBString.Str_Num_Val(aRecAry[10]) == 1)
                        {
                            isCppLastEmr = true;
                        }
                        // Set when a type 3 amount above zero is left out of the employee's
                        // totals; it prints an asterisk on that employee's line.
                        bool boolEiAlo = false;

                        // Runs once for each consecutive row that has the same employee number,
                        // summing all of that employee's records.
                        while (dteTmpNum == dteEmpNum)
                        {
                            dblEmpeit = 0;
                            dblEmreit = 0;
                            dblFitTax = 0;
                            dblFutTax = 0;
                            dblFedTaxGrs = 0;

                            dteChkDte = MBString.Str_Num_Val(aRecAry[2]);
                            // Field 4 is the record's gross; the deduction lines below then adjust
                            // it to the taxable figure.
                            dblTmpDbl = dblTmpDbl + MBString.Str_Num_Val(aRecAry[4]);
                            dblFedTaxGrs += MBString.Str_Num_Val(aRecAry[4]);
                            strTmpTyp = aRecAry[3];
                            strTmpSte = aRecAry[5];
                            strDedFld = "tmcddd.clcnum,tmcddd.amount";
                            // Field 2 of the payroll row is the key matched against tmcddd.recnum,
                            // so each record's deduction lines are fetched with a separate query.
                            strDedSql = "Select " + strDedFld + " from tmcddd Where recnum = " + dteChkDte.ToString();
                            bool isAsQuery = true;

                            ZalriRix.DataAccess.RowData rows2 = connection.ReadData(strDedSql, false, isAsQuery);
                            List<string> rowlist2 = new List<string>();
                            rowlist2 = rows2.GetFieldData();

                            foreach (string element2 in rowlist2)
                            {
                                aDedAry = MBString.ConvertToStringArray(element2);

                                dblTotTxn = MBString.Str_Num_Val(aDedAry[1]);
                                // Field 2 of each deduction line is its amount and field 1 is the
                                // payded record number; every line costs up to three payded
                                // lookups: clctyp, fedtax and taxtyp/taxste.
                                intClcTyp = (int)MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "payded", "clctyp", dblTotTxn.ToString(), "recnum"));

                                // Gross 1000 with a clctyp 1 line of 50 whose fedtax is 0 drops to
                                // 950, and a clctyp 3 line of 20 with fedtax set raises it to 970;
                                // other clctyp values leave gross unchanged.
                                switch (intClcTyp)
                                {
                                    case 1:
                                        if ((!GlobalValues.IsCanadaVersion || (GlobalValues.IsCanadaVersion && GlobalValues.RptCk2 == 1)) && MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "payded", "fedtax", dblTotTxn.ToString(), "recnum")) == 0)
                                        {
                                            dblTmpDbl = dblTmpDbl - MBString.Str_Num_Val(aDedAry[2]);
                                            dblFedTaxGrs = dblFedTaxGrs - MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    case 2:
                                    case 3:
                                    case 4:
                                        if (MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "payded", "fedtax", dblTotTxn.ToString(), "recnum")) != 0)
                                        {
                                            dblFedTaxGrs = dblFedTaxGrs + MBString.Str_Num_Val(aDedAry[2]);
                                            dblTmpDbl = dblTmpDbl + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;


                                }
                                // The two columns come back tab-separated, so the first token is
                                // the tax type and the second the tax province.
                                string taxTypeTaxSte = DataAccess.MiddleMan.GetField(connection, "payded", "taxtyp,taxste", dblTotTxn.ToString(), "recnum");
                                intDedTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxTypeTaxSte, "\t"));
                                string taxSte = MBString.Str_Nxt_Stx(ref taxTypeTaxSte, "\t");
                                // Routes each amount by tax type; types not listed, such as 7, are
                                // counted in no column.
                                switch (intDedTyp)
                                {
                                    case 1:
                                        dblEmpeit = dblEmpeit + MBString.Str_Num_Val(aDedAry[2]);
                                        dblAmount = dblAmount + MBString.Str_Num_Val(aDedAry[2]);
                                        // In every non-Quebec run, including non-Canadian builds,
                                        // type 1 also goes to dblQplAmt, while Quebec runs feed
                                        // dblQplAmt from type 8 instead.
                                        if (!isQuebec)
                                        {
                                            dblQplAmt += MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    case 3:
                                        // With RptCk2 at 1 and the employee flagged, type 3
                                        // amounts are left out of every sum, and any amount above
                                        // zero marks the employee with an asterisk.
                                        if (GlobalValues.RptCk2 == 1 && isCppLastEmr)
                                        {
                                            if (MBString.Str_Num_Val(aDedAry[2]) > 0)
                                            {
                                                boolEiAlo = true;
                                            }

                                        }
                                        else
                                        {
                                            dblEmpeit = dblEmpeit + MBString.Str_Num_Val(aDedAry[2]);
                                            dblAmount = dblAmount + MBString.Str_Num_Val(aDedAry[2]);
                                            if (!isQuebec)
                                            {
                                                dblQplYtd += MBString.Str_Num_Val(aDedAry[2]);
                                            }
                                        }
                                        break;
                                    case 2:
                                        // In the Canadian build a type 2 amount counts only when
                                        // its tax province is blank, or when it is exactly "QC"
                                        // after upper-casing in a Quebec run; otherwise it is
                                        // dropped.
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            if (taxSte.Length == 0)
                                            {
                                                dblCplAmt = dblCplAmt + MBString.Str_Num_Val(aDedAry[2]);
                                            }
                                            else
                                            {
                                                if (isQuebec && (taxSte.ToUpper() == "QC"))
                                                {
                                                    dblCplAmt = dblCplAmt + MBString.Str_Num_Val(aDedAry[2]);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            dblEmreit = dblEmreit + MBString.Str_Num_Val(aDedAry[2]);
                                            dblEmrAmt = dblEmrAmt + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    // Type 4 always adds to the employer amount; in the Canadian
                                    // build it also goes to dblCplYtd under the same province rule
                                    // as type 2.
                                    case 4:
                                        dblEmreit = dblEmreit + MBString.Str_Num_Val(aDedAry[2]);
                                        dblEmrAmt = dblEmrAmt + MBString.Str_Num_Val(aDedAry[2]);
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            if (taxSte.Length == 0)
                                            {
                                                dblCplYtd = dblCplYtd + MBString.Str_Num_Val(aDedAry[2]);
                                            }
                                            else
                                            {
                                                if (isQuebec && (taxSte.ToUpper() == "QC"))
                                                {
                                                    dblCplYtd = dblCplYtd + MBString.Str_Num_Val(aDedAry[2]);
                                                }
                                            }

                                        }
                                        break;
                                    // Types 5 and 6 count in every build and province, feeding
                                    // dblCppAmt and dblCppiAmt.
                                    case 5:
                                        dblCppAmt = dblCppAmt + MBString.Str_Num_Val(aDedAry[2]);
                                        dblFitTax = dblFitTax + MBString.Str_Num_Val(aDedAry[2]);
                                        break;
                                    case 6:
                                        dblCppiAmt = dblCppiAmt + MBString.Str_Num_Val(aDedAry[2]);
                                        dblFutTax = dblFutTax + MBString.Str_Num_Val(aDedAry[2]);
                                        break;
                                    // Types 8 and 9 count only in Quebec runs.
                                    case 8:
                                        if (isQuebec)
                                        {
                                            dblQplAmt = dblQplAmt + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    case 9:
                                        if (isQuebec)
                                        {
                                            dblQplYtd = dblQplYtd + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    // Types 20 and 21 feed the same two sums in non-Quebec
                                    // Canadian runs that types 22 and 23 feed in Quebec runs.
                                    case 20:
                                        if (GlobalValues.IsCanadaVersion && !isQuebec)
                                        {
                                            dblCppYtd = dblCppYtd + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    case 21:
                                        if (GlobalValues.IsCanadaVersion && !isQuebec)
                                        {
                                            dblQppYtd = dblQppYtd + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    case 22:
                                        if (isQuebec)
                                        {
                                            dblCppYtd = dblCppYtd + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;
                                    case 23:
                                        if (isQuebec)
                                        {
                                            dblQppYtd = dblQppYtd + MBString.Str_Num_Val(aDedAry[2]);
                                        }
                                        break;

                                }

                            }

                            //'clear the array
                            aRecAry = new string[aRecAry.GetUpperBound(0) + 1];

                            //check, move to the next rec, increment
                            spotinList = spotinList + 1;

                            // -1 stands in as an employee number that ends the group once the last
                            // row has been used.
                            if (spotinList == rowlist1.Count)
                            {
                                dteTmpNum = -1;
                            }
                            else
                            {
                                // Looks ahead at the next row's employee number to decide whether
                                // the group continues; the outer loop converts the same row again
                                // when a new group starts.
                                aRecAry = MBString.ConvertToStringArray(rowlist1[spotinList]);
                                dteTmpNum = MBString.Str_Num_Val(aRecAry[1]);
                            }

                        }

                        // Slots 1 to 3 hold the employee number, name and taxable gross in both
                        // builds.
                        RptUsg[1] = dteEmpNum.ToString();
                        RptUsg[2] = strEmpNme;
                        RptUsg[3] = MBString.Str_Fmt_Num(dblTmpDbl);

                        // The Canadian line fills ten slots, as many as the ten names in the field
                        // list passed with it.
                        if (GlobalValues.IsCanadaVersion)
                        {
                            RptUsg[4] = MBString.Str_Fmt_Num(dblQplAmt);
                            RptUsg[5] = MBString.Str_Fmt_Num(dblCppYtd);
                            RptUsg[6] = MBString.Str_Fmt_Num(dblQplYtd);
                            RptUsg[7] = MBString.Str_Fmt_Num(dblQppYtd);
                            RptUsg[8] = MBString.Str_Fmt_Num(dblCplAmt);
                            RptUsg[9] = MBString.Str_Fmt_Num(dblCplYtd);
                            RptUsg[10] = MBString.Str_Fmt_Num(dblCppAmt);

                            ReportUtilities.Rpt_Usg_Str(connection, "employ.recnum,payrec*empnme,payrec*taxgrs,payrec*empcpp," +
                                "payrec*epscpp,payrec*emrcpp,payrec*erscpp,payrec*empeit,payrec*emreit,payrec*fittax",
                                RptLns[1], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr);

                        }
                        else
                        {
                            // The non-Canadian line fills eight slots, matching eight field names,
                            // with slot 5 holding only the asterisk marker or an empty string.
                            RptUsg[4] = MBString.Str_Fmt_Num(dblAmount);
                            if (boolEiAlo)
                            {
                                RptUsg[5] = "*";
                                // Remembers that at least one employee was marked, so the totals
                                // carry an asterisk and the extra lines are printed.
                                hasclsonly = true;
                            }
                            else
                            {
                                RptUsg[5] = "";
                            }
                            RptUsg[6] = MBString.Str_Fmt_Num(dblEmrAmt);
                            RptUsg[7] = MBString.Str_Fmt_Num(dblCppAmt);
                            RptUsg[8] = MBString.Str_Fmt_Num(dblCppiAmt);


                            ReportUtilities.Rpt_Usg_Str(connection, "employ.recnum,payrec*empnme,payrec*taxgrs,payrec*ficatx,*ef," +
                                "payrec*medtax,payrec*fittax,payrec*futatx",
                                RptLns[1], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr);

                        }



                        // Collects the detail rows just added to strDedFlds so the summary and
                        // drill-down rows below can be built from them; intRptIdx advances by
                        // reference.
                        strReportFields = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strDedFlds, ref intRptIdx);

                        // The first call builds the summary row keyed on employ.recnum with no
                        // drill-down file or filter.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], strReportFields, mController,
                                ref intRptIdx, "", "employ.recnum", "",
                                "", true);

                        // For employee 1042 and a rptWhere of X this gives "payrec.empnum = 1042
                        // And X"; with an empty rptWhere the filter is only the employee number.
                        string drillReportWhere = "payrec.empnum = " + dteEmpNum.ToString();
                        if (rptWhere.Length > 0)
                        {
                            drillReportWhere = drillReportWhere + " And " + rptWhere;
                        }

                        // The second call links the row to the drill-down RPF chosen at the start,
                        // filtered to this employee's records.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], strReportFields, mController,
                                ref intRptIdx, "", "", Convert.ToString(mDrillReportRPF),
                                drillReportWhere, false);
                        // Builds the grand totals from the per-employee sums in both builds,
                        // though each build prints only some of them.
                        TOTAL_TAX_GROSS += dblTmpDbl;
                        TOTAL_FICA_TAX += dblAmount;
                        TOTAL_MEDICARE_TAX += dblEmrAmt;
                        TOTAL_FED_TAX += dblCppAmt;
                        TOTAL_FUTA_TAX += dblCppiAmt;
                        TOTAL_EMP_CPP += dblQplAmt;
                        TOTAL_EMP_SECOND_CPP += dblCppYtd;
                        TOTAL_EMR_CPP += dblQplYtd;
                        TOTAL_EMR_SECOND_CPP += dblQppYtd;
                        TOTAL_EMP_EI += dblCplAmt;
                        TOTAL_EMR_EI += dblCplYtd;
                    }
                    // Slot 1 of the total line is the overall taxable gross in both builds.
                    RptUsg[1] = MBString.Str_Fmt_Num(TOTAL_TAX_GROSS);
                    if (GlobalValues.IsCanadaVersion)
                    {
                        RptUsg[2] = MBString.Str_Fmt_Num(TOTAL_EMP_CPP);
                        RptUsg[3] = MBString.Str_Fmt_Num(TOTAL_EMP_SECOND_CPP);
                        RptUsg[4] = MBString.Str_Fmt_Num(TOTAL_EMR_CPP);
                        RptUsg[5] = MBString.Str_Fmt_Num(TOTAL_EMR_SECOND_CPP);
                        RptUsg[6] = MBString.Str_Fmt_Num(TOTAL_EMP_EI);
                        RptUsg[7] = MBString.Str_Fmt_Num(TOTAL_EMR_EI);
                        RptUsg[8] = MBString.Str_Fmt_Num(TOTAL_FED_TAX);
                        ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, GlobalValues.RptHdr, ref strDedFlds, ref intLinCnt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr);
                        // The last total line carries eight field names for slots 1 to 8 and is
                        // written as a Total row.
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*taxgrs,payrec*empcpp,payrec*epscpp,payrec*emrcpp,payrec*erscpp," +
                        "payrec*empeit,payrec*emreit,payrec*fittax", RptLns[3], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr,
                        PageObject.eRowType.Total);

                    }
                    else
                    {

                        RptUsg[2] = MBString.Str_Fmt_Num(TOTAL_FICA_TAX);
                        // The asterisk appears on the totals line if any employee line carried
                        // one.
                        if (hasclsonly == true)
                        {
                            RptUsg[3] = "*";
                        }
                        else
                        {
                            RptUsg[3] = "";
                        }
                        RptUsg[4] = MBString.Str_Fmt_Num(TOTAL_MEDICARE_TAX);
                        RptUsg[5] = MBString.Str_Fmt_Num(TOTAL_FED_TAX);
                        RptUsg[6] = MBString.Str_Fmt_Num(TOTAL_FUTA_TAX);

                        ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, GlobalValues.RptHdr, ref strDedFlds, ref intLinCnt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*taxgrs,payrec*ficatx,*ef," +
                        "payrec*medtax,payrec*fittax,payrec*futatx", RptLns[3], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr,
                        PageObject.eRowType.Total);

                        if (hasclsonly == true)
                        {
                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], RptUsg, ref strDedFlds, ref intLinCnt, ref GlobalValues.RptHdr);
                        }

                    }

                    // Called only on the normal path; the early returns above never reach it.
                    ReportUtilities.Rpt_End_Rpt(connection, ref strDedFlds);

                }//using
            }
            catch (CustomErrorException ex)
            {
                Log.Exception(ex, "", "");
                // Known report exceptions are logged and passed on as they are, so callers can
                // tell a no-records run from other failures.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }

            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                // Any other failure is logged, then wrapped in a CustomErrorException whose
                // message starts with the method name.
                throw new CustomErrorException("Error in Rpt05010321. " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards to the three-argument Rpt05010341 overload with a null controller.
        /// </summary>
        public static void Rpt05010341(string[] RptLns, bool isQuebec)
        {
            Rpt05010341(RptLns, null, isQuebec);
        }
    }
}
