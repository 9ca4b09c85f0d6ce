/*
 * Produces the Ohio workers' compensation payroll report. It checks the job and cost-code
 * selections and the Ohio comp tax setup, loads every wkrcmp code into a 1-based lookup array,
 * then reads the filtered payrec records back from a temporary query file and totals each record's
 * tmcdln lines by comp code. Per-record figures in cmpPay, cmpSub and cmpStx are cleared for every
 * pay record, printed as detail when RptCk1 is 0, and folded into the ovrPrt, ovrSub and ovrCmp
 * running totals, whose slot 0 holds the all-code totals. After the last pay record it prints a
 * per-code summary with the rate and modifiers read back from wkrcmp, then the grand totals, and
 * ends the report, passing tmpRptHdr, leftRecSeg and GlobalValues.RptHdr by reference through
 * every print call. Vfy_Cmp_Ttl adjusts a subject-gross figure by a pay record's deduction lines
 * and books any remaining difference to the employee's default comp code.
 */
using System;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region OH W/COMP
        /// <summary>
        /// RptLns holds the layout lines, addressed by index 1 to 13, and Controller is kept for
        /// the drill-down calls. Each validation failure sets PrintingStopLight red and then throws
        /// CustomErrorException or NoRecordsFoundException. A failed screen check, or a red light
        /// seen during the record loop, returns without an exception.
        /// </summary>
        public static void Rpt05010584(string[] RptLns, DrillDown.Controller Controller)
        {
            #region Set Report Variables
            // Grand totals for the last summary line: cmpTtlCmp sums the modified comp amounts per
            // code, and cmpTtlMod sums the unmodified rate-times-subject amounts per code.
            decimal cmpTtlCmp = 0;
            decimal cmpTtlMod = 0;
            string rowLst = string.Empty;
            string tmpAnm = string.Empty;
            string empLst = string.Empty;
            string empMid = string.Empty;
            string empFst = string.Empty;
            string tmpPrt = string.Empty;
            decimal tmpStx;
            decimal tmpCmp;
            decimal modVal;
            decimal expVal;
            decimal pctVal;
            string tmpFld = string.Empty;
            int modPos;
            int empCompCodeToFind;
            string tmpSte;
            decimal jobNum;
            decimal cmpCde;
            int cdeFnd;
            decimal empChk;
            decimal empRcd;

            int vanFst;
            int vanPos;
            int vanCnt;
            int vanFnd;
            // vanStr[0] receives the temporary query file name from Dbs_Qry_Fil and is then used
            // to read and delete that file; vanStr[1] is passed by reference to the same call.
            string[] vanStr = new string[] { string.Empty, string.Empty };

            decimal LstCmpVal;
            decimal FstCmpVal;
            decimal LstJobVal;
            decimal FstJobVal;

            string selWher;
            string selCal;
            string fldAll;
            string selFrm = string.Empty;
            string selOld;
            string fldPay;
            int leftRecSeg;
            string rptRecSeg;
            string tmpRptHdr;
            decimal qryTypOhio;
            int compNumber;
            int qryFnd;
            int qryCnt = 0;
            int qryFst = 0;
            int qryCod = 0;
            string qryPatForOhio;
            string cmpRcmpFldForOhio;
            string qryFldsForOhio;
            string cmpTmcdlnFld;
            string ovrTmcdlnFld;
            string ttlClc;

            int xRow;
            int recCnt;
            // Output slots handed to Rpt_Usg_Str, filled from index 1; slot 0 is never assigned.
            string[] allFlds = new string[11];
            string bot;
            int lft = 0;
            #endregion

            try
            {
                // Stored in the shared mController field so the CodedReportMiracleWorker calls
                // below reach the drill-down controller; the single-argument overload stores null
                // here.
                mController = Controller;
                #region Check selection criteria for proper values
                // Job (selection slot 4) and cost code (slot 5) are read later as inclusive ranges
                // from Selection1 and Selection2, so any other comparison type that has a value is
                // rejected. An empty Selection1 passes whatever the type.
                if ((ReportObjects.WhereType[4] != "Between") && (ReportObjects.Selection1[4].Length > 0))
                {
                    PrintingStopLight.IsRed = true;
                    throw (new CustomErrorException("The Job must be set to 'Between'"));
                }
                if ((ReportObjects.WhereType[5] != "Between") && (ReportObjects.Selection1[5].Length > 0))
                {
                    PrintingStopLight.IsRed = true;
                    throw (new CustomErrorException("The Cost Code must be set to 'Between'"));
                }
                #endregion
                #region Open company file to obtain pay code
                // The first pass over wkrcmp only counts rows so the code arrays can be sized; the
                // second pass below fills them.
                compNumber = 0;

                cmpRcmpFldForOhio = "wkrcmp.recnum";
                qryPatForOhio = "Select " + cmpRcmpFldForOhio + " from wkrcmp";
                string[] qryStr = new string[2];
                int[] qryDta = new int[11];
                string[] qryFld = new string[11];
                // Dbs_Opn_Qry returns nonzero while a row is current and places its columns in
                // qryStr from index 1; Dbs_Nxt_Qry advances under the same contract, and
                // Dbs_Cls_Qry releases the query.
                qryFnd = DB.CBFunctions.Dbs_Opn_Qry(qryCod, DB.DataFunctions.GetDataPath(), qryPatForOhio, qryStr, ref cmpRcmpFldForOhio, ref qryFst, ref qryDta, ref qryFld, ref qryCnt);
                while (qryFnd != 0)                                     //   Yep, found 1 found count how many 
                {
                    compNumber += 1;                                     //   Count up total cmp records.
                    qryFnd = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(qryCod, qryStr, cmpRcmpFldForOhio, qryFst, qryDta, qryFld);          //   Skip down to the next cmp record, if any exist.
                }
                qryFnd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryFst, qryFld);
                #endregion
                #region Array MOD amt, and cmp code of only the cmp record check.
                // Sizing by compNumber + 1 puts comp codes at positions 1 to compNumber. Slot 0 of
                // workComp stays 0, while slot 0 of ovrPrt, ovrSub and ovrCmp collects the totals
                // over all codes. The ovr arrays live for the whole run; cmpPay, cmpSub and cmpStx
                // are reallocated for every pay record.
                int[] workComp = new int[(compNumber + 1)];
                decimal[] ovrPrt = new decimal[compNumber + 1];
                decimal[] ovrSub = new decimal[compNumber + 1];
                decimal[] ovrCmp = new decimal[compNumber + 1];
                decimal[] cmpPay = new decimal[(compNumber + 1)];
                decimal[] cmpSub = new decimal[compNumber + 1];
                decimal[] cmpStx = new decimal[compNumber + 1];
                // Reset so the second pass counts again while storing each recnum at
                // workComp[compNumber]; its final value bounds every later per-code loop.
                compNumber = 0;
                qryStr = new string[2];
                qryDta = new int[11];
                qryFld = new string[11];
                qryFnd = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(qryCod, DB.DataFunctions.GetDataPath(), qryPatForOhio, qryStr, ref cmpRcmpFldForOhio, ref qryFst, ref qryDta, ref qryFld, ref qryCnt);
                while (qryFnd != 0)
                {
                    compNumber += 1;
                    workComp[compNumber] = (int)MBString.Str_Num_Val(qryStr[1]);            // array cmp code of payrec.
                    qryFnd = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(qryCod, qryStr, cmpRcmpFldForOhio, qryFst, qryDta, qryFld);
                }
                qryFnd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryFst, qryFld);
                #endregion
                #region Find MAXTYP found on 'Ohio Comp' tax table.
                // Reads maxtyp from the Ohio comp tax row (taxtyp 11, state 'OH ' in upper case),
                // taking only the first match. When no such row exists, qryTypOhio stays 0 and the
                // check below stops the run.
                qryFldsForOhio = "payded.maxtyp";
                qryPatForOhio = "Select " + qryFldsForOhio + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'OH '";
                qryTypOhio = 0;
                qryStr = new string[2];
                qryDta = new int[11];
                qryFld = new string[11];
                qryFnd = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(qryCod, DB.DataFunctions.GetDataPath(), qryPatForOhio, qryStr, ref qryFldsForOhio, ref qryFst, ref qryDta, ref qryFld, ref qryCnt);
                if (qryFnd != 0)
                {
                    qryTypOhio = MBString.Str_Num_Val(qryStr[1]);
                }
                qryFnd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryFst, qryFld);
                #endregion
                #region MAXTYP must be 1 (Wages/Check) other wise show error msg
                if (qryTypOhio != 1)
                {
                    PrintingStopLight.IsRed = true;
                    throw (new CustomErrorException("Cannot run the Ohio Workers Comp report because the Ohio workers comp calculation must have the maximum set to '1 - Wages/Check'."));
                }
                #endregion
                #region Find the right Rec_Seg value
                // RptHdr is restored from ResetReportHdr and copied into tmpRptHdr; from here on
                // both are passed by reference to every print call.
                ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.ResetReportHdr;
                tmpRptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
                leftRecSeg = 0;
                rptRecSeg = ZalriRix.ReportManager.GlobalValues.RptHdr;
                // Each header line adds the value returned by Str_Nxt_Str(3, ..., tab) to
                // leftRecSeg, and the second call moves past the CrtLnf break. The loop depends on
                // these ref calls shortening rptRecSeg until it is empty.
                while (rptRecSeg.Length > 0)                            //   Loop to find the proper Rec_Seg value.
                {
                    leftRecSeg = (int)(leftRecSeg + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rptRecSeg, "\t")));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref rptRecSeg, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                #endregion
                #region Setup payrec file for filter and REPORT OUTPUT data
                fldPay = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd";
                // RepSel is put back after Rpt_Whr_Rpt so that any change the call makes to it
                // does not carry forward. Only selFrm is kept: the where-clause text for the
                // empnum, payprd and chkdte selections.
                selOld = ZalriRix.ReportManager.GlobalValues.RepSel;
                ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref selFrm);
                ZalriRix.ReportManager.GlobalValues.RepSel = selOld;
                // Both branches keep only status 2 or 3, exclude paytyp 5, and order by employee
                // and then pay record; the user's selection is joined with And only when selFrm is
                // not empty.
                if (selFrm.Length == 0)
                {
                    ZalriRix.ReportManager.GlobalValues.RptSql = "Select " + fldPay + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    ZalriRix.ReportManager.GlobalValues.RptSql = "Select " + fldPay + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + selFrm + " Order By payrec.empnum, payrec.recnum";
                }

                // fldAll lists every field the screen check may need, including the calculated and
                // where fields added by Rpt_Fld_Clc and Rpt_Whr_Fld; the columns actually queried
                // are those in fldPay.
                fldAll = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.status";
                fldAll = fldAll + ",wkrcmp.recnum,payded.maxtyp,payded.taxste";
                fldAll = fldAll + ",tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
                fldAll = fldAll + ",wkrcmp.taxste,employ.wrkcmp,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";
                selCal = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                selWher = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                fldAll = fldAll + selCal + selWher;
                #endregion
                // A -1 from Rpt_Chk_Scr ends the run quietly, with the stop light red and no
                // exception.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref fldAll) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                #region Additional filter fields, read payrec file with single detail 1st job, 1st cost code file out MOD amt.
                // A range of 0 to 0 switches off the job or cost-code filter in the line loop
                // below; otherwise both ends are inclusive, so 100 to 200 keeps both job 100 and
                // job 200.
                FstJobVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[4]);
                LstJobVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection2[4]);
                FstCmpVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[5]);
                LstCmpVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection2[5]);
                #endregion
                #region Create sql file and get file number to read back, Find out how much fields are in the sql file.
                // RptSql runs into the temporary file named in vanStr[0]. vanCnt counts fldPay's
                // columns (3 commas + 1 = 4), so flds2 holds them at indexes 1 to 4.
                vanFnd = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", qryCod, DB.DataFunctions.GetDataPath(), ref vanStr[1], ref ZalriRix.ReportManager.GlobalValues.RptSql, ref fldPay, ref vanStr[0]);
                vanCnt = MBString.Str_Ins_Cnt(fldPay, ",") + 1;
                string[] flds2 = new string[vanCnt + 1];
                if (vanFnd == 0)                //   Wups, no records, delete file and stop LIGHT
                {
                    MBFile.Fil_Kil_Fle(vanStr[0]);
                    PrintingStopLight.IsRed = true;
                    throw (new NoRecordsFoundException());      //   No records found, stop and received message box
                }
                // Dbs_Fst_Fil loads the first record into flds2 and sets vanPos, which Dbs_Nxt_Fil
                // needs in order to continue; a 0 return ends the loop.
                vanFst = DataFunctions.Dbs_Fst_Fil(vanStr[0], out vanPos, flds2);                //   Start file at top of file, point at first record.
                #endregion
                while (vanFst != 0)                                 //   Continue until EOF        
                {
                    // DoEvents lets the form process messages, so anything that turns
                    // PrintingStopLight red meanwhile ends the run here, before any totals are
                    // printed.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) { return; }
                    #region Start of reading sql file and comparing to cmp file with cmp code 
                    empRcd = MBString.Str_Num_Val(flds2[1]);                //   read the empnum
                    empChk = MBString.Str_Num_Val(flds2[2]);                //   read the recnum       
                    #endregion
                    // cdeFnd becomes -1 only when at least one Ohio line is booked for this pay
                    // record; records with none print nothing and add nothing to the totals.
                    cdeFnd = 0;
                    #region Setup OhioSubChk array
                    // Fresh per-record buckets, indexed like workComp, using compNumber from the
                    // second wkrcmp pass.
                    cmpPay = new decimal[(compNumber + 1)];
                    cmpSub = new decimal[compNumber + 1];
                    cmpStx = new decimal[compNumber + 1];
                    #endregion
                    #region Setup detail file for filter, and report output
                    cmpTmcdlnFld = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
                    // Fetches every tmcdln line of this pay record; qryStr has room for the four
                    // columns at indexes 1 to 4.
                    qryPatForOhio = "Select " + cmpTmcdlnFld + " from tmcdln Where recnum = " + empChk.ToString();
                    qryStr = new string[5];
                    qryDta = new int[2];
                    qryFld = new string[2];
                    qryFnd = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(qryCod, DB.DataFunctions.GetDataPath(), qryPatForOhio, qryStr, ref cmpTmcdlnFld, ref qryFst, ref qryDta, ref qryFld, ref qryCnt);
                    #endregion
                    #region Start comparing data into arrays
                    while (qryFnd != 0)
                    {
                        cmpCde = MBString.Str_Num_Val(qryStr[1]);
                        jobNum = MBString.Str_Num_Val(qryStr[2]);           //   read jobnum for assurance of filter          
                        // A line is booked only when it has a comp code, passes both ranges,
                        // exists in workComp and has a wkrcmp state of OH. Because the workComp
                        // check comes before the state check, an unknown code aborts the report
                        // even when that line would not have been Ohio.
                        if (cmpCde > 0)                                     //   Only lines with a comp code.
                        {
                            if (((jobNum >= FstJobVal) && (jobNum <= LstJobVal)) || ((FstJobVal == 0) && (LstJobVal == 0))) //  Yes Yes to filter, continue?
                            {
                                if (((cmpCde >= FstCmpVal) && (cmpCde <= LstCmpVal)) || ((FstCmpVal == 0) && (LstCmpVal == 0)))
                                {
                                    tmpSte = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", cmpCde.ToString(), "recnum");
                                    empCompCodeToFind = (int)cmpCde;
                                    // Sch_Num_Lng gives the code's position in workComp; a result
                                    // of 0 or less means no wkrcmp row has that recnum.
                                    modPos = MBNumber.Sch_Num_Lng(0, workComp, empCompCodeToFind, workComp.GetUpperBound(0));
                                    if (modPos > 0)                     //   Start add data to arrays, and setup sql for cmp file with mod code and mod rate.
                                    {
                                        if (tmpSte.ToUpper() == "OH")   //   Ohio Only
                                        {
                                            cdeFnd = -1;
                                            // cmpgrs (column 3) goes to cmpPay and cmpwge (column
                                            // 4) to cmpSub, so several lines with the same code
                                            // add up.
                                            cmpPay[modPos] = cmpPay[modPos] + MBString.Str_Num_Val(qryStr[3]);
                                            cmpSub[modPos] = cmpSub[modPos] + MBString.Str_Num_Val(qryStr[4]);
                                            // The three wkrcmp values come back tab separated and
                                            // are read in the requested order: pctrte, expmod,
                                            // addmod.
                                            tmpFld = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "pctrte,expmod,addmod", cmpCde.ToString(), "recnum");
                                            pctVal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFld, "\t"));
                                            expVal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFld, "\t"));
                                            modVal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpFld, "\t"));
                                            // The comp amount is recomputed from the accumulated
                                            // cmpSub each time, so cmpStx holds the figure for all
                                            // of this record's lines under that code, not a sum of
                                            // per-line amounts. Example: pctrte 2.5 with cmpSub
                                            // 1000 gives 25.00; expmod 1.2 makes it 30.00, and
                                            // addmod 1.1 then makes it 33.00. A zero expmod skips
                                            // both modifiers, even when addmod is set.
                                            tmpCmp = MBNumber.Rnd_Num((pctVal * cmpSub[modPos]) / 100, 2);
                                            if (expVal > 0)                     // Is there data in the expvalue
                                            {
                                                if (modVal > 0)                 // Is there data in the addvalue
                                                {
                                                    tmpStx = MBNumber.Rnd_Num(expVal * tmpCmp, 2);
                                                    tmpCmp = MBNumber.Rnd_Num(modVal * tmpStx, 2);
                                                }
                                                else
                                                {
                                                    tmpCmp = MBNumber.Rnd_Num(expVal * tmpCmp, 2);
                                                }
                                            }
                                            cmpStx[modPos] = tmpCmp;
                                        }
                                    }
                                    else
                                    {
                                        // The open tmcdln query is closed before throwing, since
                                        // the catch blocks do not close it.
                                        PrintingStopLight.IsRed = true;
                                        qryFnd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryFst, qryFld);
                                        throw (new CustomErrorException("Warning: Missing compensation code# " + cmpCde.ToString() + ". Enter this comp code and re-run report."));
                                    }
                                }
                            }
                        }
                        qryFnd = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(qryCod, qryStr, cmpTmcdlnFld, qryFst, qryDta, qryFld);                  //   read the next detail record in tmcdln sql file.
                    } // End of looking for specified comparisons codes in the company comp file.
                    #endregion
                    qryFnd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qryFst, qryFld);
                    #region Detail printing  
                    if (cdeFnd != 0)
                    {
                        #region Print out detail ONLY when Details=Yes'.
                        // RptCk1 of 0 selects detail output. The per-code accumulation below runs
                        // either way, so the summary is the same with details off.
                        if (ReportManager.GlobalValues.RptCk1 == 0)                                                       //   Print out Detail lines, if requested.
                        {
                            allFlds[1] = flds2[2];          // recnum
                            allFlds[2] = flds2[3];          // chknum
                            allFlds[3] = flds2[4];          // payprd
                            tmpPrt = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", empRcd.ToString(), "recnum");
                            empFst = MBString.Str_Nxt_Str(1, ref tmpPrt, "\t");
                            empMid = MBString.Str_Nxt_Str(1, ref tmpPrt, "\t");
                            empLst = MBString.Str_Nxt_Str(1, ref tmpPrt, "\t");
                            // A blank middle initial is left out so first and last name are joined
                            // by a single space.
                            if (empMid == "") { tmpPrt = empFst + " " + empLst; } else { tmpPrt = empFst + " " + empMid + " " + empLst; }
                            allFlds[4] = tmpPrt;            // 4 pos in the array, employee full name.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref tmpRptHdr, ref leftRecSeg);           //   Push these lines down
                            // Rpt_Usg_Str fills RptLns[1] from allFlds[1..4] in the order of the
                            // listed field names. GetBottomDetailRows and CodedReportMiracleWorker
                            // then pass that line on to the drill-down controller, sharing lft by
                            // reference.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], allFlds, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            bot = ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, tmpRptHdr, ref lft);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], bot, mController, ref lft, "", "", "", "", false);
                        }
                        #endregion
                        // Walks every code position; a code is printed and totalled for this
                        // record only when its gross or subject wage is nonzero, whether positive
                        // or negative.
                        for (xRow = 1; xRow <= compNumber; xRow++)
                        {
                            #region Only go through the arrays when a figure has an apperance in one of the 3 columns
                            if (((Math.Abs(cmpPay[xRow]) > 0)) || ((Math.Abs(cmpSub[xRow]) > 0)))
                            {
                                #region Detail printing Cmp, grs pay, sub grs, MOD Amt
                                tmpAnm = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "cdenme", workComp[xRow].ToString(), "recnum");
                                // The label is the code number, three spaces, then the code's
                                // wkrcmp cdenme.
                                tmpAnm = workComp[xRow].ToString().Trim() + "   " + tmpAnm;
                                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0)                                                       //   Print out Detail lines, if requested.
                                {
                                    allFlds[1] = tmpAnm;
                                    // Amounts for RptLns[2] are formatted by Str_Fmt_Num with 0.
                                    // This line passes wkrcmp.recnum and payrec*cmpnme to
                                    // CodedReportMiracleWorker, where the RptLns[1] call passed
                                    // empty strings.
                                    allFlds[2] = MBString.Str_Fmt_Num(cmpPay[xRow], 0);
                                    allFlds[3] = MBString.Str_Fmt_Num(cmpSub[xRow], 0);
                                    allFlds[4] = MBString.Str_Fmt_Num(cmpStx[xRow], 0);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[2], allFlds, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    bot = ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, tmpRptHdr, ref lft);
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], bot, mController, ref lft, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                }
                                #endregion
                                #region Counting for each cost code
                                // Per-code running totals across all pay records; each record's
                                // cmpStx was rounded separately, so ovrCmp is a sum of rounded
                                // amounts.
                                ovrPrt[xRow] = ovrPrt[xRow] + cmpPay[xRow];
                                ovrSub[xRow] = ovrSub[xRow] + cmpSub[xRow];
                                ovrCmp[xRow] = ovrCmp[xRow] + cmpStx[xRow];
                                #endregion
                                #region Counting for overall totals
                                // Slot 0 collects the same amounts across all codes and feeds both
                                // the detail total line and the grand total line.
                                ovrPrt[0] = ovrPrt[0] + cmpPay[xRow];
                                ovrSub[0] = ovrSub[0] + cmpSub[xRow];
                                ovrCmp[0] = ovrCmp[0] + cmpStx[xRow];
                                #endregion
                            }
                            #endregion
                        }
                        #region Print out, end of detail, not Code rpt, this would be Emp rpt, show emp tax counter
                        // RptLns[3] closes each employee's detail block and takes no fields.
                        if (ReportManager.GlobalValues.RptCk1 == 0)
                        {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        }
                        #endregion
                    }
                    #endregion
                    #region Once a found section is complete, reset variables, and return to reading the next pay record
                    // flds2 is replaced with an empty array of the same length, so each read
                    // starts from empty slots.
                    flds2 = new string[flds2.GetUpperBound(0) + 1];
                    vanFst = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(vanStr[0], vanPos, ref flds2);
                    #endregion
                }
                #region Print Total section, first grs pay, sub grs, cmp amt
                // The detail-section total (RptLns[4] and [5]) prints only in detail mode, with
                // slot 0 formatted as currency.
                if (ReportManager.GlobalValues.RptCk1 == 0)
                {
                    allFlds[1] = MBString.Str_Fmt_Cur(ovrPrt[0]);       //   Total Grs Pay
                    allFlds[2] = MBString.Str_Fmt_Cur(ovrSub[0]);       //   Total Sub Grs
                    allFlds[3] = MBString.Str_Fmt_Cur(ovrCmp[0]);       //   Total Cmp Amt
                    // Rpt_Wid_Orp receives the layout row numbers about to be printed, here 4 and
                    // 5; later it receives the full summary list.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref tmpRptHdr, ref leftRecSeg);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[5], allFlds, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.Totals);
                }
                #endregion
                #region End Detail reports first with factor rate check box unmarked
                // RptLns[3] prints here in both modes, ahead of the summary block.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                // rowLst names every layout row the summary will print: 6 to 9, then one 10,11
                // pair per code that passes the same nonzero test as the loop below, then 12,13.
                // Example: two codes with totals give '6,7,8,9,10,11,10,11,12,13'.
                rowLst = "6,7,8,9";
                for (xRow = 1; xRow <= compNumber; xRow++)
                {
                    if (((ovrPrt[xRow] != 0)) || ((ovrSub[xRow] != 0)))
                    {
                        rowLst = rowLst + ",10,11";
                    }
                }
                rowLst = rowLst + ",12,13";
                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(rowLst, RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref tmpRptHdr, ref leftRecSeg);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[6], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[7], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                // RptLns[8] is printed with the Header row type; 6, 7 and 9 use the default.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[8], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.Header);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[9], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                #endregion
                #region Print final arrayed cost codes and cmp of payrecs printed
                // Summary per code: a nonzero total gross or subject wage prints RptLns[10] with
                // the code label and RptLns[11] with its figures.
                for (recCnt = 1; recCnt <= compNumber; recCnt++)
                {
                    if (((ovrPrt[recCnt] != 0)) || ((ovrSub[recCnt] != 0)))
                    {
                        #region Continue building code, grs pay, sub grs and mod amt from array 
                        tmpAnm = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "cdenme", workComp[recCnt].ToString(), "recnum");
                        tmpAnm = workComp[recCnt].ToString().Trim() + "   " + tmpAnm;     //   Print out Cmp Number and Cmp Desc

                        allFlds[1] = tmpAnm;
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmpnme", RptLns[10], allFlds, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

                        allFlds[1] = MBString.Str_Fmt_Num(ovrPrt[recCnt], 0);       //   Total Grs Pay
                        allFlds[2] = MBString.Str_Fmt_Num(ovrSub[recCnt], 0);       //   Total Sub Grs    
                        // The rate and both modifiers are shown as read from wkrcmp, unformatted.
                        // allFlds[4] is the unmodified comp, pctrte times total subject wage over
                        // 100 rounded to 2 places; 2.5 and 20000 give 500.00.
                        allFlds[3] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "pctrte", workComp[recCnt].ToString(), "recnum");
                        allFlds[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(allFlds[3]) * ovrSub[recCnt] / 100, 2), 0);      //   Calc Work Comp $
                        allFlds[5] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "expmod", workComp[recCnt].ToString(), "recnum");
                        allFlds[6] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "addmod", workComp[recCnt].ToString(), "recnum");
                        allFlds[7] = MBString.Str_Fmt_Num(ovrCmp[recCnt], 0);       //   Total MOD Amt  
                        # endregion
                        #region Setup for rpt compare 
                        // cmpTtlMod re-parses the formatted allFlds[4], while cmpTtlCmp adds the
                        // modified per-code totals, so the grand total line shows both.
                        cmpTtlMod = cmpTtlMod + MBString.Str_Num_Val(allFlds[4]);
                        cmpTtlCmp = cmpTtlCmp + ovrCmp[recCnt];
                        #endregion
                        #region Continue store required calc data and calc print to rpt array 
                        // ttlClc pairs payrec*cmpamt, before CHR164, with
                        // ROUND((sbjwge/100)*cmprte, 2), where the field names are wrapped in
                        // CHR167. It is passed to Rpt_Usg_Str for RptLns[11] along with the three
                        // fields it uses.
                        ovrTmcdlnFld = "ROUND((" + ZalriRix.ReportManager.GlobalValues.CHR167 + "payrec*sbjwge" + ZalriRix.ReportManager.GlobalValues.CHR167 + "/100)*" + ZalriRix.ReportManager.GlobalValues.CHR167 + "payrec*cmprte" + ZalriRix.ReportManager.GlobalValues.CHR167 + ", 2)";
                        ttlClc = "payrec*cmpamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + ovrTmcdlnFld;
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], allFlds, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt", ttlClc);
                        #endregion
                    }
                }
                #endregion
                #region Print final arrayed cost codes and cmp of payrecs printed
                // RptLns[12] precedes the grand totals. RptLns[13] is a GrandTotals row holding
                // total gross, total subject wage, total unmodified comp and total modified comp.
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[12], flds2, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                allFlds[1] = MBString.Str_Fmt_Cur(ovrPrt[0]);           //   Total Grs Pay
                allFlds[2] = MBString.Str_Fmt_Cur(ovrSub[0]);           //   Total Sub Grs
                allFlds[3] = MBString.Str_Fmt_Cur(cmpTtlMod);           //   Total Calc Work Comp
                allFlds[4] = MBString.Str_Fmt_Cur(cmpTtlCmp);           //   Total MOD Amt  
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], allFlds, ref tmpRptHdr, ref leftRecSeg, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.GrandTotals);
                #endregion
                #region End Detail reports second with factor rate check box unmarked
                // Rpt_End_Rpt closes the report using tmpRptHdr; it is reached only when nothing
                // above has returned or thrown.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref tmpRptHdr);
                #endregion
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // The two report exception types pass through unchanged; any other exception is
                // wrapped in a CustomErrorException prefixed with the report name.
                throw (ex);
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                throw (ex);
            }
            catch (System.Exception ex)
            {
                throw (new CustomErrorException("Error in Rpt05010584. " + ex.Message));
            }
        }
        #endregion
        /// <summary>
        /// Overload without drill-down; it passes a null controller, which the main method stores
        /// in mController.
        /// </summary>
        public static void Rpt05010584(string[] RptLns)
        {
            Rpt05010584(RptLns, null);
        }
        #region Verify Company Total
        /// <summary>
        /// Adjusts SubGrs by the deduction lines of pay record PayRcd. If the result still differs
        /// from SubRcd + nonSubRcd by half a cent or more, the difference is booked to the
        /// employee's default comp code. Nothing happens when a job range is given, or when RcdSte
        /// differs from a non-blank TaxSte. CpFnd, empCompCode and empCompCodeArrayPosition change
        /// only when a booking is made.
        /// </summary>
        private static void Vfy_Cmp_Ttl(decimal FstJob, decimal LstJob, string RcdSte, string TaxSte, decimal PayRcd, ref decimal SubGrs, decimal SubRcd, decimal EmpNum, ref int CpFnd, int[] CmpCde, decimal[] CdePay, decimal[] CdeSub, ref int empCompCode, ref int empCompCodeArrayPosition, decimal nonSubRcd)
        {
            // Buffers for the tmcddd query, used from index 1: detStr[1] holds clcnum and
            // detStr[2] holds amount.
            int[] vanDcd = new int[11];
            string[] detStr = new string[3];
            string[] detFld = new string[11];

            try
            {
                string detFin = string.Empty, detSql = string.Empty, addFnd = string.Empty;
                int detFst = 0, detCnt = 0, detCod = 0, detFnd = 0, addDcd = 0, calClc = 0;
                int modPos = 0;
                decimal detQty = 0;
                string codSte = string.Empty;
                if ((FstJob == 0) && (LstJob == 0))                          //   Skip job checking, all jobs are checked? Company level only.
                {
                    if ((RcdSte == TaxSte) || (TaxSte == ""))          //   Check to see if rec state matches tax state or blank
                    {
                        detFin = "tmcddd.clcnum,tmcddd.amount";
                        detSql = "Select " + detFin + " from tmcddd Where recnum = " + PayRcd.ToString();   //   Find only detail deds stub 
                        detFnd = DB.CBFunctions.Dbs_Opn_Qry(detCod, DB.DataFunctions.GetDataPath(), detSql, detStr, ref detFin, ref detFst, ref vanDcd, ref detFld, ref detCnt);
                        while (detFnd != 0)                                  //   Yep, found 1 found count how many 
                        {
                            detQty = MBString.Str_Num_Val(detStr[1]);
                            // Each deduction's payded row is found by its clcnum; clctyp and
                            // wkrcmp come back tab separated, in that order, into addDcd and
                            // calClc.
                            addFnd = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "payded", "clctyp,wkrcmp", detQty.ToString(), "recnum");
                            addDcd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref addFnd, "\t"));
                            calClc = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref addFnd, "\t"));

                            // Type 1 removes the amount from SubGrs only when the deduction's
                            // wkrcmp is 0; types 2, 3 and 4 add it only when wkrcmp is set; any
                            // other type leaves SubGrs unchanged. Example: SubGrs 1000 with an
                            // unflagged type 1 of 50 and a flagged type 2 of 20 ends at 970.
                            switch (addDcd)
                            {
                                case 1: //   Yep, Straight Calc? Taxable & Deductible
                                    if (calClc == 0)        //  Is wrkcmp not set in payded record?
                                    {
                                        SubGrs = SubGrs - MBString.Str_Num_Val(detStr[2]);       //    Remove sub grs, we are simply not taxed by this election
                                    }
                                    break;
                                case 2: //   Post Added Non Taxable & Deductible
                                case 3: //   Post-added Taxed, Deductible 
                                case 4: //   Post-added Non Taxable, Deductible by Pre-tax 
                                    if (calClc != 0)        //  Is wrkcmp in payded record?
                                    {
                                        SubGrs = SubGrs + MBString.Str_Num_Val(detStr[2]);       //    Add for pre-deduction 
                                    }
                                    break;
                            }
                            detFnd = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(detCod, detStr, detFin, detFst, vanDcd, detFld);
                        }                                                      //   Yep, Keep counting
                        detFnd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref detFst, detFld);
                        // Differences under 0.005 count as equal. The test compares against SubRcd
                        // + nonSubRcd, while the amount booked below is SubGrs - SubRcd; with
                        // SubGrs 970, SubRcd 900 and nonSubRcd 0, 70 is added to both CdePay and
                        // CdeSub.
                        if (Math.Abs(SubGrs - (SubRcd + nonSubRcd)) >= ((decimal)(.005)))
                        {
                            // The employee's default wrkcmp code is used, and only when that
                            // code's wkrcmp state matches TaxSte or TaxSte is blank; calClc is
                            // reused below for the code's position in CmpCde.
                            detQty = MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "employ", "wrkcmp", EmpNum.ToString(), "recnum"));
                            modPos = (int)detQty;
                            codSte = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", modPos.ToString(), "recnum");
                            if (codSte == TaxSte || TaxSte == "")
                            {
                                calClc = MBNumber.Sch_Num_Lng(0, CmpCde, modPos, CmpCde.GetUpperBound(0));
                                if (calClc > 0)
                                {
                                    CpFnd = -1;
                                    empCompCode = modPos;
                                    empCompCodeArrayPosition = calClc;
                                    CdePay[calClc] = CdePay[calClc] + SubGrs - SubRcd;
                                    CdeSub[calClc] = CdeSub[calClc] + SubGrs - SubRcd;
                                }
                                else
                                {
                                    // An unknown code is reported through WarningManager and stops
                                    // the run through the stop light rather than by throwing.
                                    WarningManager.Instance().Add("Warning: Missing compensation code#" + modPos.ToString() + ". Enter this comp code and re-schedule report.");
                                    PrintingStopLight.IsRed = true;
                                    return;                             //   Yep it is exit back to the detail srh routine
                                }
                            }
                        }
                    }
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Same exception handling as the report method, with other exceptions prefixed by
                // Vfy_Cmp_Ttl.
                throw (ex);
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                throw (ex);
            }
            catch (System.Exception ex)
            {
                throw (new CustomErrorException("Error in Vfy_Cmp_Ttl. " + ex.Message));
            }
        }
        /// <summary>
        /// Overload that discards the array position and passes 0 for nonSubRcd, so the difference
        /// test compares SubGrs with SubRcd alone.
        /// </summary>
        private static void Vfy_Cmp_Ttl(decimal FstJob, decimal LstJob, string RcdSte, string TaxSte, decimal PayRcd, ref decimal SubGrs, decimal SubRcd, decimal EmpNum, ref int CpFnd, int[] CmpCde, decimal[] CdePay, decimal[] CdeSub, ref int empCompCode)
        {
            int empCompCodeArrayPosition = 0;
            Vfy_Cmp_Ttl(FstJob, LstJob, RcdSte, TaxSte, PayRcd, ref SubGrs, SubRcd, EmpNum, ref CpFnd, CmpCde, CdePay, CdeSub, ref empCompCode, ref empCompCodeArrayPosition, 0);
        }
        /// <summary>
        /// Overload that also discards empCompCode; only SubGrs, CpFnd and the two amount arrays
        /// carry results back.
        /// </summary>
        private static void Vfy_Cmp_Ttl(decimal FstJob, decimal LstJob, string RcdSte, string TaxSte, decimal PayRcd, ref decimal SubGrs, decimal SubRcd, decimal EmpNum, ref int CpFnd, int[] CmpCde, decimal[] CdePay, decimal[] CdeSub)
        {
            int empCompCode = 0;
            int empCompCodeArrayPosition = 0;
            Vfy_Cmp_Ttl(FstJob, LstJob, RcdSte, TaxSte, PayRcd, ref SubGrs, SubRcd, EmpNum, ref CpFnd, CmpCde, CdePay, CdeSub, ref empCompCode, ref empCompCodeArrayPosition, 0);
        }
        #endregion
    }
}
