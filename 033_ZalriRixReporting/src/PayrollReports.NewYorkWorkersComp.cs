/*
 * Builds the New York workers' compensation report. It checks the job and comp code selections and
 * the NY payroll calculation setup, then reads the selected pay records and totals each record's
 * time card lines by comp code. A line counts only if its comp code is positive, it falls inside
 * the chosen job and comp ranges, and its wkrcmp state is NY. Each code's remittance comes from
 * its percent rate and its experience and additional modifiers. Detail rows print only while
 * RptCk1 is 0, but per-code and grand totals always accumulate for the closing sections. Output
 * goes through the shared Array buffer and the CrtLn counter, which every ReportUtilities call
 * takes by ref.
 */
using RENBEREN = NorveTor;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Keeps parallel arrays indexed by position in CompCodeArray. The Sum arrays hold one pay
        /// record's amounts and are reset for each record. The Total arrays add those amounts up
        /// per comp code, and slot 0 of each Total array holds the grand total across codes. Known
        /// report errors are logged and rethrown. Any other exception is logged and rethrown as a
        /// CustomErrorException that names the report.
        /// </summary>
        public static void Rpt05010583(string[] RptLns, DrillDown.Controller Controller)
        {
            decimal RUnempWages = 0.0m; // in the order of columns on the report
            decimal AggregateRemittance = 0.0m; // in the order of columns on the report
            string Director = string.Empty;

            string Array = string.Empty;
            string Tmp = string.Empty;
            string PaySystem = string.Empty;
            string Persons = string.Empty;
            string First = string.Empty;
            string Mid = string.Empty;
            string Last = string.Empty;

            int PayType = 0;
            decimal CompCodeNum = 0.0m;
            decimal JobNum = 0.0m;
            int Counter = 0;
            int CompIndex = 0;

            string EmpAddr = string.Empty;
            int LastLn = 0;

            string v_FldLst = string.Empty;
            int NumCrtLn = 0;
            int CrtLn = 0;
            string WhereClause = string.Empty;
            string PayRecQry = string.Empty;

            decimal EmpNum = 0.0m;
            decimal PayRecNum = 0.0m;

            decimal Remittance = 0.0m;
            decimal SubjRemitance = 0.0m;
            string RateFlds = string.Empty;
            decimal JobFrom = 0.0m;
            decimal JobTo = 0.0m;
            decimal CompFrom = 0.0m;
            decimal CompTo = 0.0m;
            int CompCode = 0;
            int[] CompCodeArray;
            decimal[] SumGrossWages;
            decimal[] SumSubjectWages;
            decimal[] SumCompAmount;
            decimal[] SumOvertimeWages;
            decimal[] TotalGrossWages;
            decimal[] TotalSubjectWages;
            decimal[] TotalCompAmount;
            decimal[] TotalOvertimeWages;

            int TotRecs = 0;
            int tmp_RecCnt = 0;
            int FieldCount = 0;
            string NewQry = string.Empty;
            string RepSel = string.Empty;

            string[] NJWorkersCompNewYorkFlds;
            string[] PayRecFlds;
            // Slots are filled from index 1, so index 0 is never set; the highest slot written is
            // 8, on the summary rows.
            string[] OutputFlds = new string[11];
            string JobStr = string.Empty;
            decimal MaxTyp = 0.0m;
            string NYCmpCode = string.Empty;

            try
            {
                using (RENBEREN.SQL.Connection CN = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {

                    // The controller is kept in a static field of PayrollReports, so other report
                    // code running afterwards shares it.
                    PayrollReports.mController = Controller;
                    RepSel = ReportManager.GlobalValues.RepSel;

                    // Index 4 of the selection arrays is the job range and index 5 the comp code
                    // range. A value with any comparison other than Between stops the report,
                    // because Selection1 and Selection2 are later read as a from-to pair.
                    if (!(ReportManager.ReportObjects.WhereType[4] == "Between") && ReportManager.ReportObjects.Selection1[4].Length > 0)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ReportManager.CustomErrorException("The Job needs to be set to 'Between'");
                    }

                    if (!(ReportManager.ReportObjects.WhereType[5] == "Between") && ReportManager.ReportObjects.Selection1[5].Length > 0)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ReportManager.CustomErrorException("The Comp Code needs to be set to 'Between'");
                    }

                    v_FldLst = "wkrcmp.recnum";
                    Tmp = "Select " + v_FldLst + " from wkrcmp";
                    NJWorkersCompNewYorkFlds = new string[2];
                    // Every wkrcmp record number is loaded so that amounts can be kept per comp
                    // code in arrays. Each array gets one extra slot, so codes start at index 1
                    // and index 0 stays free for grand totals.
                    RowData CompCodeData = CN.ReadData(Tmp);
                    List<string> CompLines = CompCodeData.GetFieldData();
                    tmp_RecCnt = CompLines.Count;
                    CompCodeArray = new int[tmp_RecCnt + 1];
                    TotalGrossWages = new decimal[tmp_RecCnt + 1];
                    TotalSubjectWages = new decimal[tmp_RecCnt + 1];
                    TotalCompAmount = new decimal[tmp_RecCnt + 1];
                    SumGrossWages = new decimal[tmp_RecCnt + 1];
                    SumSubjectWages = new decimal[tmp_RecCnt + 1];
                    SumCompAmount = new decimal[tmp_RecCnt + 1];
                    SumOvertimeWages = new decimal[tmp_RecCnt + 1];
                    TotalOvertimeWages = new decimal[tmp_RecCnt + 1];
                    // The count is reset and rebuilt in the loop, ending at the same number of
                    // comp codes; it is the upper bound for every later per-code loop.
                    tmp_RecCnt = 0;

                    NJWorkersCompNewYorkFlds = new string[2];
                    foreach (string thisRow in CompLines)
                    {
                        NJWorkersCompNewYorkFlds = MBString.ConvertToStringArray(thisRow);
                        tmp_RecCnt++; ; ;
                        // Field 1 of the converted row is the first selected column; the same
                        // 1-based reading holds for every row array in this method.
                        CompCodeArray[tmp_RecCnt] = (int)MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[1]);
                    }
                    v_FldLst = "payded.maxtyp,payded.recnum,payded.clcnme";
                    // Reads the NY payroll calculation record for tax type 11; only the first
                    // returned row is used.
                    Tmp = "Select " + v_FldLst + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'NY '";
                    NJWorkersCompNewYorkFlds = new string[4];
                    RowData PayDedData = CN.ReadData(Tmp);
                    List<string> PayDedLines = PayDedData.GetFieldData();

                    // With no such row MaxTyp stays 0, so the check below throws with an empty
                    // calculation name.
                    if (PayDedLines.Count > 0)
                    {
                        NJWorkersCompNewYorkFlds = MBString.ConvertToStringArray(PayDedLines[0]);
                        MaxTyp = MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[1]);
                        // Fields 2 and 3 are the calculation's record number and name, joined for
                        // the error message.
                        JobStr = NJWorkersCompNewYorkFlds[2] + " - " + NJWorkersCompNewYorkFlds[3];
                    }

                    // The report needs the calculation's maximum type to be 1; anything else stops
                    // it before any pay data is read.
                    if (MaxTyp != 1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ReportManager.CustomErrorException("Cannot run the New York Workers' Comp report because payroll calculation " + JobStr + " needs to have the maximum set to '1 - Wages/Check'.");
                    }

                    // The header is reset from its saved form. Array becomes the output buffer
                    // that every later print call extends, and Director is a working copy that the
                    // loop below consumes.
                    ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.ResetReportHdr;
                    Array = ReportManager.GlobalValues.RptHdr;
                    Director = ReportManager.GlobalValues.RptHdr;

                    // Each pass takes pieces off Director through the ref argument and adds the
                    // number found to CrtLn, so CrtLn starts at the total of the header entries;
                    // the loop ends only once Director is empty.
                    while (Director.Length > 0)
                    {
                        CrtLn = (int)(CrtLn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Director, "\t")));
                        Tmp = MBString.Str_Nxt_Str(2, ref Director, ReportManager.GlobalValues.CrtLnf);
                    }

                    NumCrtLn = CrtLn;
                    RepSel = ReportManager.GlobalValues.RepSel;

                    v_FldLst = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd";
                    // Rpt_Whr_Rpt builds WhereClause for the listed payrec fields.
                    ReportManager.ReportUtilities.Rpt_Whr_Rpt(CN, "payrec.empnum,payrec.payprd,payrec.chkdte", ref WhereClause);

                    // Puts back the RepSel read just before the where clause was built.
                    ReportManager.GlobalValues.RepSel = RepSel;
                    // Only pay records with status 2 or 3 and a pay type other than 5 are read;
                    // ordering by employee and then record keeps each employee's checks together.
                    PayRecQry = "Select " + v_FldLst + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                    PayRecQry = ReportManager.ReportUtilities.BuildNewQuery(PayRecQry, WhereClause, " Order By payrec.empnum, payrec.recnum");

                    v_FldLst = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.status";            // array positions 1 - 5
                    v_FldLst += ",wkrcmp.recnum,payded.maxtyp,payded.taxste";                                       // array positions 6 - 8
                    v_FldLst += ",tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.cmpsub,tmcdln.hrswrk,tmcdln.paytyp";  // array positions 9 - 15
                    v_FldLst += ",wkrcmp.taxste,employ.wrkcmp,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";                    // array positions 16 - 23
                    // The longer list, with calculated and where fields appended, is only checked
                    // by Rpt_Chk_Scr; the pay record query keeps the shorter list built above.
                    Tmp = ReportManager.StandardReports.Rpt_Fld_Clc();
                    NewQry = ReportManager.StandardReports.Rpt_Whr_Fld();
                    v_FldLst = v_FldLst + Tmp + NewQry;

                    // A result of -1 ends the report quietly, with the stop light red and nothing
                    // printed.
                    if (ReportManager.StandardReports.Rpt_Chk_Scr(ref v_FldLst) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }

                    // A range of 0 to 0 means no filter, because the test below is (in range) OR
                    // (both ends 0), and && binds before ||. With job 10 to 20, job 15 passes and
                    // job 25 is skipped; with 0 to 0, every job passes.
                    JobFrom = MBString.Str_Num_Val(ReportManager.ReportObjects.Selection1[4]);
                    JobTo = MBString.Str_Num_Val(ReportManager.ReportObjects.Selection2[4]);
                    CompFrom = MBString.Str_Num_Val(ReportManager.ReportObjects.Selection1[5]);
                    CompTo = MBString.Str_Num_Val(ReportManager.ReportObjects.Selection2[5]);

                    // v_FldLst is overwritten with the columns returned, and FieldCount is one
                    // more than its comma count; for example, four columns give three commas and a
                    // FieldCount of 4.
                    RowData PayRecData = CN.ReadData(PayRecQry, false, out v_FldLst, false, false);
                    List<string> PayRecLines = PayRecData.GetFieldData();
                    TotRecs = PayRecLines.Count;
                    FieldCount = MBString.Str_Ins_Cnt(v_FldLst, ",") + 1;
                    PayRecFlds = new string[FieldCount + 1];
                    // When no pay record matches, NoRecordsFoundException is raised, and the catch
                    // below logs it and rethrows it unchanged.
                    if (TotRecs == 0)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ReportManager.NoRecordsFoundException();
                    }

                    foreach (string thisRow in PayRecLines)
                    {
                        PayRecFlds = MBString.ConvertToStringArray(thisRow);

                        // Lets pending window events run between records. If the stop light has
                        // turned red meanwhile, the method returns at once without the closing
                        // totals.
                        Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        EmpNum = MBString.Str_Num_Val(PayRecFlds[1]);
                        PayRecNum = MBString.Str_Num_Val(PayRecFlds[2]);

                        v_FldLst = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.cmpsub,tmcdln.hrswrk,paytyp.systyp,tmcdln.payrte";
                        // Reads the time card lines of this pay record. Field 7 is the pay type's
                        // system type and field 8 the pay rate.
                        Tmp = "Select " + v_FldLst + " from tmcdLn,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = " + PayRecNum.ToString();
                        NJWorkersCompNewYorkFlds = new string[9];

                        bool IsUIWA = true;

                        RowData PayTypeData = CN.ReadData(Tmp, false, IsUIWA);
                        List<string> PayTypeLines = PayTypeData.GetFieldData();

                        // Counter works as a flag here: it stays 0 unless some line is counted,
                        // and then becomes -1. The Sum arrays are rebuilt so that each pay record
                        // starts from zero.
                        Counter = 0;
                        SumGrossWages = new decimal[tmp_RecCnt + 1];
                        SumSubjectWages = new decimal[tmp_RecCnt + 1];
                        SumCompAmount = new decimal[tmp_RecCnt + 1];
                        SumOvertimeWages = new decimal[tmp_RecCnt + 1];

                        foreach (string thisRow1 in PayTypeLines)
                        {
                            NJWorkersCompNewYorkFlds = MBString.ConvertToStringArray(thisRow1);
                            CompCodeNum = MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[1]);
                            JobNum = MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[2]);

                            // Lines whose comp code is 0 or less are skipped without error.
                            if (CompCodeNum > 0)
                            {
                                if (JobNum >= JobFrom && JobNum <= JobTo || JobFrom == 0 && JobTo == 0)
                                {
                                    if (CompCodeNum >= CompFrom && CompCodeNum <= CompTo || CompFrom == 0 && CompTo == 0)
                                    {
                                        // The comp code's state decides below whether the line
                                        // counts; codes for other states are skipped without
                                        // error.
                                        NYCmpCode = DataAccess.MiddleMan.GetField(CN, "wkrcmp", "taxste", CompCodeNum.ToString(), "recnum");

                                        CompCode = (int)CompCodeNum;
                                        // Searches CompCodeArray for the code. A result of 0 or
                                        // less means the code is not among the wkrcmp records
                                        // loaded at the start, and that aborts the whole report.
                                        CompIndex = MBNumber.Sch_Num_Lng(0, CompCodeArray, CompCode, CompCodeArray.GetUpperBound(0));
                                        if (CompIndex > 0)
                                        {
                                            // The state is compared in upper case, so a lower-case
                                            // value also counts.
                                            if (NYCmpCode.ToUpper() == "NY")
                                            {
                                                Counter = -1;
                                                // Gross wages add field 3 (cmpgrs).
                                                SumGrossWages[CompIndex] = SumGrossWages[CompIndex] + MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[3]);
                                                PayType = (int)MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[7]);

                                                // For system types 2 and 3, overtime adds hours
                                                // times pay rate minus cmpsub times hours. Example:
                                                // 5 hours at rate 30 with cmpsub 20 gives 5*30 -
                                                // 20*5 = 50.
                                                if (PayType == 2 || PayType == 3)
                                                {
                                                    SumOvertimeWages[CompIndex] = SumOvertimeWages[CompIndex] + (MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[6]) * MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[8])) - (MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[5]) * MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[6]));
                                                }

                                                // Subject wages add field 4 (cmpwge), and the
                                                // remittance below is worked out from this running
                                                // total.
                                                SumSubjectWages[CompIndex] = SumSubjectWages[CompIndex] + MBString.Str_Num_Val(NJWorkersCompNewYorkFlds[4]);

                                                // The three rate fields come back tab separated and
                                                // are taken off RateFlds in the order requested.
                                                RateFlds = DataAccess.MiddleMan.GetField(CN, "wkrcmp", "pctrte,expmod,addmod", CompCodeNum.ToString(), "recnum");
                                                decimal pctRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RateFlds, "\t"));
                                                decimal ExperienceModification = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RateFlds, "\t"));
                                                decimal AdditionalExpenseModification = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RateFlds, "\t"));

                                                // Example: rate 2.5 on subject wages of 1000 gives
                                                // 25.00. An experience modifier of 1.1 makes that
                                                // 27.50, and an additional modifier of 1.02 then
                                                // makes it 28.05. The additional modifier is applied
                                                // only when the experience modifier is above 0, and
                                                // each step is rounded to cents.
                                                Remittance = MBNumber.Rnd_Num((pctRate * SumSubjectWages[CompIndex] / 100), 2);
                                                if (ExperienceModification > 0)
                                                {
                                                    if (AdditionalExpenseModification > 0)
                                                    {
                                                        SubjRemitance = MBNumber.Rnd_Num((ExperienceModification * Remittance), 2);
                                                        Remittance = MBNumber.Rnd_Num((AdditionalExpenseModification * SubjRemitance), 2);
                                                    }
                                                    else
                                                    {
                                                        Remittance = MBNumber.Rnd_Num((ExperienceModification * Remittance), 2);
                                                    }
                                                }

                                                // Each line recomputes the remittance from the full
                                                // running subject total for this code, so the slot
                                                // is replaced rather than added to.
                                                SumCompAmount[CompIndex] = Remittance;
                                            }
                                        }
                                        else
                                        {
                                            PrintingUtilities.PrintingStopLight.IsRed = true;
                                            throw new ReportManager.CustomErrorException("Warning: Missing compensation code# " + CompCodeNum.ToString() + ". Enter this comp code and re-run report.");
                                        }
                                    }
                                }
                            }
                        }

                        // A pay record with no counted line prints nothing and adds nothing to the
                        // totals.
                        if (Counter != 0)
                        {
                            // When RptCk1 is nonzero, the detail rows are skipped but the totals
                            // below still accumulate.
                            if (ReportManager.GlobalValues.RptCk1 == 0)
                            {
                                // PayRecFlds follows the pay record query, so fields 2 to 4 are
                                // the record number, check number and pay period, matching the
                                // names given at the print call.
                                OutputFlds[1] = PayRecFlds[2];
                                OutputFlds[2] = PayRecFlds[3];
                                OutputFlds[3] = PayRecFlds[4];
                                Persons = DataAccess.MiddleMan.GetField(CN, "employ", "fstnme,midini,lstnme", EmpNum.ToString(), "recnum");
                                First = MBString.Str_Nxt_Str(1, ref Persons, "\t");
                                Mid = MBString.Str_Nxt_Str(1, ref Persons, "\t");
                                Last = MBString.Str_Nxt_Str(1, ref Persons, "\t");
                                // The middle initial is left out when blank; for example, "Ann",
                                // "", "Lee" gives "Ann Lee" without a double space.
                                if (Mid == "")
                                {
                                    Persons = First + " " + Last;
                                }
                                else
                                {
                                    Persons = First + " " + Mid + " " + Last;
                                }
                                OutputFlds[4] = Persons;

                                ReportManager.ReportUtilities.Rpt_Wid_Orp(CN, "1,2", RptLns, ReportManager.GlobalValues.RptHdr, ref Array, ref CrtLn);

                                ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], OutputFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);
                                // The rows just written are picked out of Array from LastLn and
                                // handed, with Controller, to CodedReportMiracleWorker. The comp
                                // code rows below also pass wkrcmp.recnum and the code column
                                // name.
                                EmpAddr = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ReportManager.GlobalValues.CrtLnf, Array, ref LastLn);
                                ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], EmpAddr, Controller, ref LastLn, "", "", "", "", false);
                            }

                            // Counter is reused here as the comp code index. A code is printed and
                            // added in only when it has gross or subject wages, so a code with
                            // only overtime is left out of both.
                            for (Counter = 1; Counter <= tmp_RecCnt; Counter++)
                            {

                                if (Math.Abs(SumGrossWages[Counter]) > 0 || Math.Abs(SumSubjectWages[Counter]) > 0)
                                {
                                    PaySystem = DataAccess.MiddleMan.GetField(CN, "wkrcmp", "cdenme", CompCodeArray[Counter].ToString(), "recnum");
                                    // The label is the code number, three spaces and the code
                                    // name; for example, 12 and "Clerical" give "12   Clerical".
                                    PaySystem = CompCodeArray[Counter].ToString().Trim() + "   " + PaySystem;
                                    if (ReportManager.GlobalValues.RptCk1 == 0)
                                    {
                                        OutputFlds[1] = PaySystem;
                                        OutputFlds[2] = MBString.Str_Fmt_Num(SumGrossWages[Counter], 0);
                                        OutputFlds[3] = MBString.Str_Fmt_Num(SumOvertimeWages[Counter], 0);
                                        OutputFlds[4] = MBString.Str_Fmt_Num(SumSubjectWages[Counter], 0);
                                        OutputFlds[5] = MBString.Str_Fmt_Num(SumCompAmount[Counter], 0);
                                        ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "payrec*cmpnme,payrec*grswge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt", RptLns[2], OutputFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);
                                        EmpAddr = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ReportManager.GlobalValues.CrtLnf, Array, ref LastLn);
                                        ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], EmpAddr, Controller, ref LastLn, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                    }

                                    // sum wages per comp code and at the total level - grand totals
                                    TotalGrossWages[Counter] = TotalGrossWages[Counter] + SumGrossWages[Counter];
                                    TotalOvertimeWages[Counter] += SumOvertimeWages[Counter];
                                    TotalSubjectWages[Counter] = TotalSubjectWages[Counter] + SumSubjectWages[Counter];
                                    TotalCompAmount[Counter] = TotalCompAmount[Counter] + SumCompAmount[Counter];
                                    TotalGrossWages[0] = TotalGrossWages[0] + SumGrossWages[Counter];
                                    TotalOvertimeWages[0] += SumOvertimeWages[Counter];
                                    TotalSubjectWages[0] = TotalSubjectWages[0] + SumSubjectWages[Counter];
                                    TotalCompAmount[0] = TotalCompAmount[0] + SumCompAmount[Counter];

                                }

                            }

                            if (ReportManager.GlobalValues.RptCk1 == 0)
                            {
                                ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[3], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);
                            }

                        }

                        // Replaces the row with an empty array of the same length, so the fixed
                        // lines printed with PayRecFlds after the loop get empty fields instead of
                        // the last record's values.
                        PayRecFlds = new string[PayRecFlds.GetUpperBound(0) + 1];
                    }

                    // The grand totals use currency format, unlike the plain number format of the
                    // per-code rows.
                    if (ReportManager.GlobalValues.RptCk1 == 0)
                    {
                        OutputFlds[1] = MBString.Str_Fmt_Cur(TotalGrossWages[0]);
                        OutputFlds[2] = MBString.Str_Fmt_Cur(TotalOvertimeWages[0]);
                        OutputFlds[3] = MBString.Str_Fmt_Cur(TotalSubjectWages[0]);
                        OutputFlds[4] = MBString.Str_Fmt_Cur(TotalCompAmount[0]);

                        ReportManager.ReportUtilities.Rpt_Wid_Orp(CN, "4,5", RptLns, ReportManager.GlobalValues.RptHdr, ref Array, ref CrtLn);
                        ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[4], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);
                        ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "payrec*grswge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt", RptLns[5], OutputFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.GrandTotal);
                    }

                    ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[3], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);

                    NewQry = "6,7,8,9";
                    for (Counter = 1; Counter <= tmp_RecCnt; Counter++)
                    {
                        if (TotalGrossWages[Counter] != 0 || TotalSubjectWages[Counter] != 0)
                        {
                            NewQry = NewQry + ",10,11";
                        }
                    }

                    NewQry = NewQry + ",12,13";
                    ReportManager.ReportUtilities.Rpt_Wid_Orp(CN, NewQry, RptLns, ReportManager.GlobalValues.RptHdr, ref Array, ref CrtLn);
                    ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[6], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);
                    ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[7], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);
                    ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[8], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.Header);
                    ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[9], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);

                    for (Counter = 1; Counter <= tmp_RecCnt; Counter++)
                    {
                        if (TotalGrossWages[Counter] != 0 || TotalSubjectWages[Counter] != 0)
                        {
                            PaySystem = DataAccess.MiddleMan.GetField(CN, "wkrcmp", "cdenme", CompCodeArray[Counter].ToString(), "recnum");
                            PaySystem = CompCodeArray[Counter].ToString().Trim() + "   " + PaySystem;

                            OutputFlds[1] = PaySystem;
                            ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "payrec*cmpnme", RptLns[10], OutputFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);

                            OutputFlds[1] = MBString.Str_Fmt_Num(TotalGrossWages[Counter], 0);
                            OutputFlds[2] = MBString.Str_Fmt_Num(TotalOvertimeWages[Counter], 0);
                            OutputFlds[3] = MBString.Str_Fmt_Num(TotalSubjectWages[Counter], 0);
                            // The percent rate is shown as stored. Field 5 is the unmodified
                            // amount, rate times subject total over 100, rounded to cents; for
                            // example, 2.5 and 1000 give 25.00. Field 8 is the modified total
                            // built up during the record pass.
                            OutputFlds[4] = DataAccess.MiddleMan.GetField(CN, "wkrcmp", "pctrte", CompCodeArray[Counter].ToString(), "recnum");
                            OutputFlds[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num((MBString.Str_Num_Val(OutputFlds[4]) * TotalSubjectWages[Counter] / 100), 2), 0);
                            OutputFlds[6] = DataAccess.MiddleMan.GetField(CN, "wkrcmp", "expmod", CompCodeArray[Counter].ToString(), "recnum");
                            OutputFlds[7] = DataAccess.MiddleMan.GetField(CN, "wkrcmp", "addmod", CompCodeArray[Counter].ToString(), "recnum");
                            OutputFlds[8] = MBString.Str_Fmt_Num(TotalCompAmount[Counter], 0);
                            // RUnempWages adds the unmodified amounts parsed back from field 5,
                            // while AggregateRemittance adds the modified ones, so the two final
                            // totals can differ. With one pay record in the earlier example, they
                            // would be 25.00 and 28.05.
                            RUnempWages = RUnempWages + MBString.Str_Num_Val(OutputFlds[5]);
                            AggregateRemittance = AggregateRemittance + TotalCompAmount[Counter];

                            // The expression text wraps field names in the CHR167 marker and is
                            // joined to the target field with CHR164. It repeats the rounding used
                            // for field 5 and goes to Rpt_Usg_Str together with the list of fields
                            // it refers to.
                            string tmpFmt = "ROUND((" + ReportManager.GlobalValues.CHR167 + "payrec*sbjwge" + ReportManager.GlobalValues.CHR167 + "/100)*" + ReportManager.GlobalValues.CHR167 + "payrec*cmprte" + ReportManager.GlobalValues.CHR167 + ", 2)";
                            string tmpExp = "payrec*cmpamt" + ReportManager.GlobalValues.CHR164 + tmpFmt;

                            ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "payrec*cmpwge,payrec*ovtwge,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], OutputFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt", tmpExp);

                        }

                    }
                    ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "", RptLns[12], PayRecFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr);
                    // The last row reuses the slot 0 grand totals, together with the two
                    // remittance sums from the summary loop.
                    OutputFlds[1] = MBString.Str_Fmt_Cur(TotalGrossWages[0]);
                    OutputFlds[2] = MBString.Str_Fmt_Cur(TotalOvertimeWages[0]);
                    OutputFlds[3] = MBString.Str_Fmt_Cur(TotalSubjectWages[0]);
                    OutputFlds[4] = MBString.Str_Fmt_Cur(RUnempWages);
                    OutputFlds[5] = MBString.Str_Fmt_Cur(AggregateRemittance);

                    ReportManager.ReportUtilities.Rpt_Usg_Str(CN, "payrec*cmpwge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], OutputFlds, ref Array, ref CrtLn, ref ReportManager.GlobalValues.RptHdr, ReportManager.PageObject.eRowType.Total);

                    // Closes the report on Array, and then puts the saved RepSel back.
                    ReportManager.ReportUtilities.Rpt_End_Rpt(CN, ref Array);
                    ReportManager.GlobalValues.RepSel = RepSel;


                }

            }
            catch (ReportManager.CustomErrorException e)
            {
                // Known report errors are logged and passed on as they are.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (ReportManager.NoRecordsFoundException eNoRecordsFoundException)
            {
                Sage.Diagnostics.Log.Exception(eNoRecordsFoundException, "", "");
                throw eNoRecordsFoundException;
            }
            catch (Exception e)
            {
                // Any other failure is logged and turned into a CustomErrorException carrying the
                // report name and the original message.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw new ReportManager.CustomErrorException("Error in Rpt05010583. " + e.Message);
            }

        }

        /// <summary>
        /// Runs the report without a drill-down controller; the null is passed on and stored as
        /// mController.
        /// </summary>
        public static void Rpt05010583(string[] RptLns)
        {
            Rpt05010583(RptLns, null);
        }

        /// <summary>
        /// Forwards to the two-argument Rpt05010586 with a null controller.
        /// </summary>
        public static void Rpt05010586(string[] RptLns)
        {
            Rpt05010586(RptLns, null);
        }

    }

}
