/*
 * Builds a cost-code billing report with one section per job, comparing budget plus approved
 * changes against amounts billed. A first query lists the selected job numbers into a file, and
 * each job is then read back in turn. For each job, every cost code is walked and three queries
 * fill per-cost-type totals: approved change lines, budget lines and billing records. A detail
 * line is written for each cost code with any nonzero total, then job totals, and the job's output
 * is closed. DataField1[1] and DataField2[1] are shared report state that is swapped during setup
 * and restored on every exit path.
 */
namespace ZalriRix.Reporting
{
    using System;
    using ZalriRix.DrillDown;
    using System.Windows.Forms;
    using ZalriRix.DB;
    using ZalriRix.StringUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.NumberUtilities;
    using ZalriRix.FileUtilities;
    using ZalriRix.DateUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.PathUtilities;

    /// <summary>
    /// Holds the receivable report routines; this part adds the cost-code billing report.
    /// </summary>
    public class ReceivableReports
    {
        /// <summary>
        /// RptLns is read at indexes 1 to 3: the detail line layout, then two total line layouts.
        /// Index 0 is not used here. Stop requests arrive through PrintingStopLight.IsRed, and
        /// failures surface as CustomErrorException or NoRecordsFoundException.
        /// </summary>
        public static void Rpt03100821(string[] RptLns)
        {
            // BgtTot, ChgTot and BilTot use index 0 for the cost code total and 1 to 9 for
            // per-cost-type amounts. cotTots uses indexes 1 to 4 for job totals of budget, change,
            // billed and balance.
            decimal[] BgtTot = new decimal[10];
            decimal[] ChgTot = new decimal[10];
            decimal[] BilTot = new decimal[10];
            decimal[] cotTots = new decimal[6];
            int[] sqPos = new int[11];
            string[] sqColInfo = new string[4];
            string[] outData = new string[11];
            string[] outStrDesigns = new string[11];
            string Pc3101 = string.Empty;
            string Pc3102 = string.Empty;
            string tmpAlFld = string.Empty;
            string fldList = string.Empty;
            int rqArrCnt = 0;
            string tmpTbl = string.Empty;
            string filNam = string.Empty;
            string qryFlds = string.Empty;
            int errVal = 0;
            int allocJobRow = 0;
            int recNum = 0;
            int allocJobNum = 0;
            int numVal = 0;
            string tmpNmFlds = string.Empty;
            int allocTblRow = 0;
            int curJobRow = 0;
            int allocBlgRow = 0;
            int tmpII = 0;
            int cstCnt = 0;
            decimal tmpVal = 0;
            string tmpStr = string.Empty;
            int curCstCdRow = 0;
            int allocCstCdRow = 0;
            int cstCdCnt = 0;
            string cstFilNam = string.Empty;
            int allocAprRow = 0;
            int curBlgRow = 0;
            int curCstCnt = 0;
            decimal tmpChgVal = 0;
            decimal tmpBlgVal = 0;
            string tmpFld = string.Empty;
            string tmpBudFld = string.Empty;
            string tmpPerCent = string.Empty;
            string tmpBilStr = string.Empty;
            // Set only once the two DataField entries are copied, so the finally block never
            // restores them from empty strings.
            bool dataFieldsSaved = false;
            
            try
            {
                tmpAlFld = GlobalValues.RptHdr;
                tmpStr = GlobalValues.RptHdr;
                // Steps through the report header, adding a number taken from each segment to
                // curJobRow. The sum, kept in allocJobRow, is the row position each job's output
                // starts from. The loop relies on Str_Nxt_Str consuming tmpStr until it is empty.
                while (tmpStr.Length > 0)
                {
                    curJobRow = (int)(curJobRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref tmpStr, "\t")));
                    allocJobRow = curJobRow;
                    StringUtilities.MBString.Str_Nxt_Str(2, ref tmpStr, (GlobalValues.CrtLnf));
                }

                // Ordering by timmat.recnum makes jobs come out in job-number order.
                GlobalValues.RptSql = "Select timmat.recnum From timmat";
                // DataField1[1] and DataField2[1] are pointed at timmat.recnum so Rpt_Whr_Rpt
                // builds the job selection on that column. The previous values are put back on
                // early return, at normal end and in finally.
                Pc3101 = ReportObjects.DataField1[1];
                Pc3102 = ReportObjects.DataField2[1];
                dataFieldsSaved = true;
                ReportObjects.DataField1[1] = "timmat.recnum";
                ReportObjects.DataField2[1] = "timmat.recnum";
                ReportManager.ReportUtilities.Rpt_Whr_Rpt("timmat.recnum", ref fldList);
                if (fldList != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + fldList + " Order By timmat.recnum";
                }
                else
                {
                    GlobalValues.RptSql += " Order By timmat.recnum";
                }

                // tmpAlFld collects every field name the report refers to and is handed to
                // Rpt_Chk_Scr below. Cost types 5 to 9 are added only when RptCk2 is 1.
                tmpAlFld = GlobalValues.AllFld;   
                tmpAlFld += ",actrec.jobnme,timmat.mtrhdn,timmat.mtrshw,timmat.mtrovh,timmat.mtrpft,timmat.labhdn,timmat.labshw,timmat.labovh,timmat.labpft,timmat.eqphdn,timmat.eqpshw,timmat.eqpovh,timmat.eqppft,timmat.subhdn,timmat.subshw,timmat.subovh,timmat.subpft";
                if (GlobalValues.RptCk2 == 1)
                {
                    tmpAlFld += ",timmat.otrhdn,timmat.otrshw,timmat.otrovh,timmat.otrpft,timmat.cs6hdn,timmat.cs6shw,timmat.cs6ovh,timmat.cs6pft,timmat.cs7hdn,timmat.cs7shw,timmat.cs7ovh,timmat.cs7pft,timmat.cs8hdn,timmat.cs8shw,timmat.cs8ovh,timmat.cs8pft,timmat.cs9hdn,timmat.cs9shw,timmat.cs9ovh,timmat.cs9pft";
                }

                tmpAlFld += ",pmcgln.csttyp,pmcgln.aprprc,prmchg.status,prmchg.jobnum,pmcgln.cstcde";
                tmpAlFld += ",prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.cstcde";
                tmpAlFld += ",jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.status,jobcst.jobnum,jobcst.cstcde";

                tmpNmFlds = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                fldList = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                tmpAlFld = tmpAlFld + tmpNmFlds + fldList;

                // A -1 result ends the report before any query runs. IsRed is set and the swapped
                // data fields are restored first.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref tmpAlFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    ReportObjects.DataField1[1] = Pc3101;
                    ReportObjects.DataField2[1] = Pc3102;
                    return;
                }
                allocTblRow = 0;
                errVal = CBFunctions.Dbs_Qry_Fil("T", allocTblRow, DataFunctions.GetDataPath(),  ref tmpTbl, ref GlobalValues.RptSql, ref qryFlds, ref filNam);
                // The field count is the comma count plus one. tmpRq gets one extra slot because
                // the fetch results are read from index 1, with tmpRq[1] holding the job number.
                rqArrCnt = StringUtilities.MBString.Str_Ins_Cnt(qryFlds, ",") + 1;

                string[] tmpRq = new string[rqArrCnt + 1];

                // Zero from Dbs_Qry_Fil means the selection returned nothing. The result file is
                // deleted and NoRecordsFoundException is raised, which the catch below rethrows
                // unchanged.
                if (errVal == 0)
                {
                    MBFile.Fil_Kil_Fle(filNam);

                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                cstCnt = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(filNam, out recNum, tmpRq); 
              
                while (cstCnt != 0)
                {
                    // DoEvents lets the user interface process input between jobs, so a stop that
                    // sets IsRed can end the loop.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        break;
                    
                    tmpAlFld = GlobalValues.RptHdr;
                    // Each job's output starts again from the row position computed from the
                    // header.
                    curJobRow = allocJobRow;
                    tmpVal = StringUtilities.MBString.Str_Num_Val(tmpRq[1]);
                    GlobalValues.RepSel = "Job# " + tmpVal.ToString() + " " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", tmpVal.ToString(), "recnum");
                    
                    tmpFld = "cstcde.cdenme,cstcde.recnum";
                    // All cost codes are listed in recnum order for each job. tmpRq12[1] receives
                    // the name and tmpRq12[2] the code number, so the array is sized 3 for 1-based
                    // reads.
                    tmpTbl = "Select " + tmpFld + " From CstCde Order By recnum";
                    string tmpCstTable = "cstcde";
                    allocCstCdRow = CBFunctions.Dbs_Qry_Fil("T", allocTblRow, DataFunctions.GetDataPath(), ref tmpCstTable, ref tmpTbl,  ref tmpFld, ref cstFilNam); 
                    string[] tmpRq12 = new string[3];
                    if (allocCstCdRow > 0)
                    {
                        cstCdCnt = DataFunctions.Dbs_Fst_Fil(cstFilNam, out curCstCdRow, tmpRq12);
                        // Job totals restart for every job.
                        cotTots = new decimal[6];

                        while (cstCdCnt != 0)
                        {
                            // Per cost code totals restart so each detail line reflects only that
                            // code.
                            BgtTot = new decimal[10];
                            ChgTot = new decimal[10];
                            BilTot = new decimal[10];
                            tmpBlgVal = StringUtilities.MBString.Str_Num_Val(tmpRq12[2]);
                            tmpFld = "pmcgln.csttyp,pmcgln.aprprc";
                            tmpTbl = "Select " + tmpFld + " From pmcgln,prmchg,pmcgln Inner Join prmchg On pmcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.jobnum = " + tmpVal.ToString() + " And pmcgln.cstcde = " + tmpBlgVal.ToString();
                            sqPos = new int[11];
                            sqColInfo = new string[4];
                            outStrDesigns = new string[11];
                            // Sums approved change-order prices (prmchg.status 1) for this job and
                            // cost code. The cost type in column 1 selects the ChgTot slot, and
                            // the price in column 2 is added there and to ChgTot[0]. A cost type
                            // outside 0 to 9 throws, and the catch below wraps it as
                            // CustomErrorException.
                            allocAprRow = CBFunctions.Dbs_Opn_Qry(allocTblRow, DataFunctions.GetDataPath(),tmpTbl,sqColInfo, ref tmpFld, ref allocJobNum, ref sqPos, ref outStrDesigns, ref numVal);

                            while (allocAprRow != 0)
                            {
                                curBlgRow = (int)StringUtilities.MBString.Str_Num_Val(sqColInfo[1]);
                                ChgTot[curBlgRow] += StringUtilities.MBString.Str_Num_Val(sqColInfo[2]);
                                ChgTot[0] += StringUtilities.MBString.Str_Num_Val(sqColInfo[2]);
                                allocAprRow = CBFunctions.Dbs_Nxt_Qry(allocTblRow, sqColInfo, tmpFld, (int)allocJobNum, sqPos, outStrDesigns);
                            }

                            // Each query is closed before the next Dbs_Opn_Qry reuses allocJobNum
                            // and the position arrays.
                            allocAprRow = CBFunctions.Dbs_Cls_Qry(ref allocJobNum, outStrDesigns);
                            tmpBudFld = "prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9";
                            tmpTbl = "Select " + tmpBudFld + " From prplin Where recnum = " + tmpVal.ToString() + " And cstcde = " + tmpBlgVal.ToString();
                            // The nine budget columns map to cost types 1 to 9. Every returned
                            // budget line adds into BgtTot[1..9] and the total in BgtTot[0].
                            sqColInfo = new string[10];
                            sqPos = new int[11];
                            outStrDesigns = new string[11];
                            allocAprRow = CBFunctions.Dbs_Opn_Qry(allocTblRow, DataFunctions.GetDataPath(), tmpTbl, sqColInfo, ref tmpBudFld, ref allocJobNum, ref sqPos, ref outStrDesigns, ref numVal); 

                            while (allocAprRow != 0)
                            {
                                for (tmpII = 1; tmpII <= 9; tmpII++)
                                {
                                    BgtTot[tmpII] += StringUtilities.MBString.Str_Num_Val(sqColInfo[tmpII]);
                                    BgtTot[0] += StringUtilities.MBString.Str_Num_Val(sqColInfo[tmpII]);
                                }

                                allocAprRow = CBFunctions.Dbs_Nxt_Qry(allocTblRow, sqColInfo, tmpBudFld, allocJobNum, sqPos, outStrDesigns);
                            }

                            allocAprRow = CBFunctions.Dbs_Cls_Qry(ref allocJobNum, outStrDesigns);
                            tmpFld = "jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.shwamt";
                            // Billing rows with status 1 for the job and cost code. Column 1 is
                            // the billing status, 2 the billed amount, 3 the cost type used as the
                            // BilTot index, and 4 the shown amount.
                            tmpTbl = "Select " + tmpFld + " From jobcst Where status = 1 and jobnum = " + tmpVal.ToString() + " And cstcde = " + tmpBlgVal.ToString();
                            sqColInfo = new string[5];
                            sqPos = new int[11];
                            outStrDesigns = new string[11];
                            allocAprRow = CBFunctions.Dbs_Opn_Qry(allocTblRow, DataFunctions.GetDataPath(), tmpTbl, sqColInfo, ref tmpBudFld, ref allocJobNum, ref sqPos, ref outStrDesigns, ref numVal);

                            while (allocAprRow != 0)
                            {
                                curCstCnt = (int)StringUtilities.MBString.Str_Num_Val(sqColInfo[3]);
                                allocBlgRow = (int)StringUtilities.MBString.Str_Num_Val(sqColInfo[1]);

                                // Status 3 is always counted, status 1 only when RptCk1 is 1, and
                                // any other status is skipped. For example, blgamt 100 with shwamt
                                // 20 and cost type 2 adds 120 to BilTot[2] and BilTot[0].
                                switch (allocBlgRow)
                                {
                                    case 1:
                                        if (GlobalValues.RptCk1 != 1)
                                        {
                                            break;
                                        }

                                        tmpChgVal = StringUtilities.MBString.Str_Num_Val(sqColInfo[2]) + StringUtilities.MBString.Str_Num_Val(sqColInfo[4]);
                                        BilTot[curCstCnt] += tmpChgVal;
                                        BilTot[0] += tmpChgVal;
                                        break;

                                    case 3:
                                        tmpChgVal = StringUtilities.MBString.Str_Num_Val(sqColInfo[2]) + StringUtilities.MBString.Str_Num_Val(sqColInfo[4]);    
                                        BilTot[curCstCnt] += tmpChgVal;
                                        BilTot[0] += tmpChgVal;
                                        break;
                                }

                                allocAprRow = CBFunctions.Dbs_Nxt_Qry(allocTblRow, sqColInfo, tmpFld, allocJobNum, sqPos, outStrDesigns);
                            }

                            allocAprRow = CBFunctions.Dbs_Cls_Qry(ref allocJobNum, outStrDesigns); 
                            // Cost codes with zero budget, change and billed totals produce no
                            // detail line and add nothing to the job totals.
                            if (System.Math.Abs(BilTot[0]) > 0 || System.Math.Abs(BgtTot[0]) > 0 || System.Math.Abs(ChgTot[0]) > 0)
                            {
                                // The code prints with three decimals, so code 12 appears as
                                // 12.000.
                                outData[1] = tmpBlgVal.ToString("########0.000");
                                outData[2] = tmpRq12[1];
                                outData[3] = StringUtilities.MBString.Str_Fmt_Num(BgtTot[0]);
                                outData[4] = StringUtilities.MBString.Str_Fmt_Num(ChgTot[0]);
                                outData[5] = StringUtilities.MBString.Str_Fmt_Num(BilTot[0]);
                                tmpPerCent = string.Empty;

                                // The percent is billed over budget plus changes, left blank when
                                // that sum is not positive to avoid dividing by zero or a negative
                                // base. Example: budget 1000, change 200, billed 600 gives 50
                                // percent and a balance of 600.
                                if ((BgtTot[0] + ChgTot[0]) > 0)
                                {
                                    outData[6] = StringUtilities.MBString.Str_Fmt_Num((decimal)100 * BilTot[0] / (BgtTot[0] + ChgTot[0]));
                                    tmpPerCent = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";
                                }
                                else
                                {
                                    outData[6] = "";
                                }

                                outData[7] = StringUtilities.MBString.Str_Fmt_Num(BgtTot[0] + ChgTot[0] - BilTot[0]);
                                // The formula text sent with the line describes percnt as
                                // 100*billamt/(budget+change) and balnce as budget+change-billamt,
                                // joined by CHR177. The percent formula is empty whenever the
                                // percent was blanked.
                                tmpBilStr = tmpPerCent + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + "(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167;
                                ReportManager.ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*cdenme,acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[1], outData, ref tmpAlFld, ref curJobRow, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", tmpBilStr);
                                
                                // The balance added to cotTots[4] is the same budget plus change
                                // minus billed shown on the detail line.
                                cotTots[1] += BgtTot[0];
                                cotTots[2] += ChgTot[0];
                                cotTots[3] += BilTot[0];
                                cotTots[4] += BgtTot[0] + ChgTot[0] - BilTot[0];
                            }

                            cstCdCnt = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(cstFilNam, curCstCdRow, ref tmpRq12);
                        }

                        // The total lines use different slots than the detail line: 1 budget, 2
                        // change, 3 billed, 4 percent, 5 balance. These values use currency
                        // formatting.
                        outData[1] = StringUtilities.MBString.Str_Fmt_Cur(cotTots[1]);
                        outData[2] = StringUtilities.MBString.Str_Fmt_Cur(cotTots[2]);
                        outData[3] = StringUtilities.MBString.Str_Fmt_Cur(cotTots[3]);
                        outData[5] = StringUtilities.MBString.Str_Fmt_Cur(cotTots[4]);
                        tmpPerCent = string.Empty;
                        // The job percent follows the same rule as the detail lines, computed from
                        // the summed totals rather than averaged.
                        if ((cotTots[1] + cotTots[2]) > 0)
                        {
                            outData[4] = StringUtilities.MBString.Str_Fmt_Cur((decimal)100 * cotTots[3] / (cotTots[1] + cotTots[2]));
                            tmpPerCent = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";
                        }
                        else
                        {
                            outData[4] = "";
                        }

                        ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref tmpAlFld, ref curJobRow);
                        ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[2], outData, ref tmpAlFld, ref curJobRow, ref GlobalValues.RptHdr);
                        // The last total line is flagged as a total row and carries the percent
                        // formula, empty when the job percent was blanked.
                        ReportManager.ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[3], outData, ref tmpAlFld, ref curJobRow, ref GlobalValues.RptHdr,
                            "acrinv*budget,acrinv*change,acrinv*billamt,acrinv*percnt,acrinv*balnce", tmpPerCent, PageObject.eRowType.TotalLine);
                    }

                    // Closes the current job's output before moving to the next job record.
                    ReportManager.ReportUtilities.Rpt_End_Rpt(ref tmpAlFld);
                    // A fresh array of the same size is used so no value from the previous job
                    // stays behind in tmpRq.
                    tmpRq = new string[(tmpRq.GetUpperBound(0)) + 1];
                    cstCnt = DataFunctions.Dbs_Nxt_Fil(filNam, recNum, ref tmpRq);
                }

                // Restored here for the normal path; finally repeats this so the values also come
                // back after an exception or a stop.
                ReportObjects.DataField1[1] = Pc3101;
                ReportObjects.DataField2[1] = Pc3102;
            }
            catch (CustomErrorException ce)
            {
                throw ce;
            }
            catch (NoRecordsFoundException ne)
            {
                throw ne;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a bad array index or a query error, is reported with
                // the routine name in the message.
                throw new CustomErrorException("Error in Rpt03100821. " + ex.Message);
            }
            finally
            {
                // Skipped when the failure came before the original DataField values were copied,
                // so they are never overwritten with empty strings.
                if (dataFieldsSaved)
                {
                    ReportObjects.DataField1[1] = Pc3101;
                    ReportObjects.DataField2[1] = Pc3102;
                }
            }
        }
    }
}
