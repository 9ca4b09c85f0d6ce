/*
 * Writes the detail block of a job income statement for one job, or for one phase of it when
 * byPhase is true. The block holds header lines for job, phase and client, then billing, nine
 * cost-type lines, total cost, profit and percent profit. Each line is appended to DtlTxt through
 * Rpt_Usg_Str. Amount lines can then get a CodedReportMiracleWorker call that binds them to a
 * report file and a search filter for drill-down, and rowNumber is passed by ref through every
 * such call. GUIDs read with GetLastReportGUID let the total-billing, profit and percent lines
 * carry formulas that refer back to earlier lines, so each GUID must be read right after its own
 * line is written.
 */
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// RptLns holds the line templates, and indexes 1 through 25 are used in print order. St is
        /// reused as the value buffer for every line: St[1] holds the value and St[2] is added for
        /// cost types 6 to 9. DtlTxt, TxtHgt and rowNumber accumulate across calls and are reset to
        /// the header state at the end. The total parameters are only printed or tested for zero;
        /// no arithmetic is done on them except the service plus contract sum.
        /// </summary>
        private static void PrintJobIncomeStatementDetail(decimal job, bool byPhase, decimal jobPhase, string[] RptLns, string[] FldDta, ref string DtlTxt, ref int TxtHgt, string[] St, decimal Client, decimal contractBilling, decimal serviceBilling, bool noJobCosts, decimal type1CstTtl, decimal type2CstTtl, decimal type3CstTtl, decimal type4CstTtl, decimal type5CstTtl, decimal type6CstTtl, decimal type7CstTtl, decimal type8CstTtl, decimal type9CstTtl, decimal ttlJobCst, decimal jobProfit, decimal jobPercentPrfit, int HdrHgt, string csttyp6Name, string csttyp7Name, string csttyp8Name, string csttyp9Name, ref int rowNumber, string cstSelection, string arSelection, string serviceSelection)
        {
            string strBotLns;
            string strSearch;
            // Starts empty so that each cost condition added later can begin with " And " and be
            // appended straight onto a base search.
            string strCstSearch = string.Empty;
            string strGUID;
            string strGUID1;
				
		    // The record-number line is printed from FldDta directly rather than from St.
		    ReportUtilities.Rpt_Usg_Str("actrec.recnum", RptLns[1], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);

            // This drill-down has no report file and no search string, so it is bound only by the
            // field name on both sides.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBotLns, mDrillDownController, ref rowNumber, "actrec.recnum", "actrec.recnum", "", "", false);

            // FldDta[2] is copied into St because the remaining lines all read their value from
            // St.
            St[1] = FldDta[2];
            ReportUtilities.Rpt_Usg_Str("actrec.jobnme", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

            if(byPhase == false)
            {
                St[1] = "All Phases";
            }
            else
            {
                string jobPhsName = string.Empty;
                // The phase index key is the phase number padded to width 10, followed by the job
                // number padded to width 10, which gives a 20-character key such as phase 3 of job
                // 1205.
                string strKey = MBString.Str_Pad_Str(jobPhase.ToString(), " ", 10) + MBString.Str_Pad_Str(job.ToString(), " ", 10);
                jobPhsName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", strKey, "phsidx");
                // An empty lookup result prints the phase number followed by "None" instead of a
                // name.
                if (jobPhsName.Length == 0)
                {
                    St[1] = jobPhase.ToString() + "  " + "None";
                }
                else
                {
                    St[1] = jobPhase.ToString() + "   " + jobPhsName;
                }
            }

            ReportUtilities.Rpt_Usg_Str("actrec*phsnme", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

            St[1] = "";
            // A client of zero or less skips the lookup and leaves the client line blank.
            if (Client > 0)
            {
                St[1] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "shtnme", Client.ToString(), "recnum");
            }
            ReportUtilities.Rpt_Usg_Str("reccln.shtnme", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

            // This spacer line receives St while St[1] still holds the client name.
            ReportUtilities.Rpt_Usg_Str("", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            St[1] = MBString.Str_Fmt_Cur(contractBilling);
            ReportUtilities.Rpt_Usg_Str("actrec*cntbil", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actrec*cntbil");
            // Captured immediately so that the total-billing formula can refer to the contract
            // line and, when there is no service billing, so can the profit formulas.
            string acrCntBilGUID = ReportUtilities.GetLastReportGUID();

            strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            // With job 1205, phase 3 and no AR selection, the filter becomes "acrinv.jobnum = 1205
            // And acrinv.status <= 4 And acrinv.invtyp = 1 And acrinv.phsnum = 3". A non-empty
            // arSelection is inserted before the phase condition.
            strSearch = "acrinv.jobnum = " + job.ToString() + " And acrinv.status <= 4 And acrinv.invtyp = 1";
            if (arSelection.Length > 0)
            {
                strSearch = strSearch + " And " + arSelection;
            }
            if (byPhase == true)
            {
                strSearch = strSearch + " And acrinv.phsnum = " + jobPhase.ToString();
            }

            ReportUtilities.CodedReportMiracleWorker(RptLns[6], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*cntbil", "03010221.RPF", strSearch, false);

            strGUID = string.Empty;
            // The service line, its spacer and the total-billing line are all skipped when service
            // billing is exactly zero, and strGUID then stays empty.
            if (serviceBilling != 0)
            {
                St[1] = MBString.Str_Fmt_Cur(serviceBilling);
                ReportUtilities.Rpt_Usg_Str("srvrec*invtde", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "srvrec*invtde");
                strGUID1 = ReportUtilities.GetLastReportGUID();
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                // The service filter takes the job, the status limit and serviceSelection, and no
                // phase condition is added to it.
                strSearch = "srvinv.jobnum = " + job.ToString() + " And srvinv.status <= 4";
                if (serviceSelection.Length > 0)
                {
                    strSearch = strSearch + " And " +  serviceSelection;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[7], strBotLns, mDrillDownController, ref rowNumber, "", "srvrec*invtde", "11010221.RPF", strSearch, false);

                ReportUtilities.Rpt_Usg_Str("", RptLns[8], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                St[1] = MBString.Str_Fmt_Cur(serviceBilling + contractBilling);
                // The formula parameter joins the target field name with CHR164, followed by the
                // contract and service line GUIDs, each wrapped in CHR167 and joined by "+". The
                // printed total is therefore defined as the sum of those two lines.
                string tprm = "actsrv*ttlbil" + GlobalValues.CHR164 + GlobalValues.CHR167 + acrCntBilGUID + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + strGUID1 + GlobalValues.CHR167;
                ReportUtilities.Rpt_Usg_Str("actsrv*ttlbil", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actsrv*ttlbil", tprm);
                strGUID = ReportUtilities.GetLastReportGUID();
            }

            // With no service line, the profit and percent formulas refer to the contract billing
            // line as the billing figure.
            if (strGUID.Length == 0)
            {
                strGUID = acrCntBilGUID;
            }
            ReportUtilities.Rpt_Usg_Str("", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.rtHeading);

            // When noJobCosts is true, the cost heading here and the separator after the cost
            // lines are left out, but all nine cost lines are still printed.
            if (noJobCosts == false)
            {
                ReportUtilities.Rpt_Usg_Str("", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.rtHeading);
            }

            // Cost amounts go through Str_Fmt_Num, while billing, total cost and profit go through
            // Str_Fmt_Cur.
            St[1] = MBString.Str_Fmt_Num(type1CstTtl);
            ReportUtilities.Rpt_Usg_Str("actrec*matcst", RptLns[12], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            // The cost filter suffix is built once and appended to each of the nine cost searches
            // below.
            if (cstSelection.Length > 0)
            {
                strCstSearch = strCstSearch + " And " + cstSelection;
            }
            if (byPhase == true)
            {
                strCstSearch = strCstSearch + " And jobcst.phsnum = " + jobPhase.ToString();
            }
            // A zero total prints the line without a drill-down binding. Each nonzero type gets
            // the same report file, filtered by job, status 1 and its own cost type.
            if (type1CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                // Only the csttyp value changes between the nine cost blocks; the job and status
                // conditions and the strCstSearch suffix are the same in each.
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 1";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[12], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*matcst", "06010242.RPF", strSearch, false);
            }

            St[1] = MBString.Str_Fmt_Num(type2CstTtl);
            ReportUtilities.Rpt_Usg_Str("actrec*labcst", RptLns[13], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type2CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[13] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 2";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[13], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*labcst", "06010242.RPF", strSearch, false);
            }

            St[1] = MBString.Str_Fmt_Num(type3CstTtl);
            ReportUtilities.Rpt_Usg_Str("actrec*eqpcst", RptLns[14], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type3CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[14] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 3";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[14], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*eqpcst", "06010242.RPF", strSearch, false);
            }

            St[1] = MBString.Str_Fmt_Num(type4CstTtl);
            ReportUtilities.Rpt_Usg_Str("actrec*subcst", RptLns[15], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type4CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[15] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 4";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[15], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*subcst", "06010242.RPF", strSearch, false);
            }

            St[1] = MBString.Str_Fmt_Num(type5CstTtl);
            ReportUtilities.Rpt_Usg_Str("actrec*othcst", RptLns[16], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type5CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[16] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 5";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[16], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*othcst", "06010242.RPF", strSearch, false);
            }
            // Cost types 6 to 9 print two fields, a caller-supplied type name in St[1] and the
            // amount in St[2]. The field list names both fields, separated by a comma.
            St[1] = csttyp6Name;
            St[2] = MBString.Str_Fmt_Num(type6CstTtl);
            ReportUtilities.Rpt_Usg_Str("csttyp*typnm6,actrec*ty6cst", RptLns[17], St, ref DtlTxt, ref TxtHgt,ref GlobalValues.RptHdr);
            if (type6CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[17] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 6";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[17], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*ty6cst", "06010242.RPF", strSearch, false);
            }
            // This block follows the same two-field pattern as type 6 and uses the type 7 name,
            // total and search.
            St[1] = csttyp7Name;
            St[2] = MBString.Str_Fmt_Num(type7CstTtl);
            ReportUtilities.Rpt_Usg_Str("csttyp*typnm7,actrec*ty7cst", RptLns[18], St, ref DtlTxt, ref TxtHgt,ref GlobalValues.RptHdr);
            if (type7CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 7";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[18], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*ty7cst", "06010242.RPF", strSearch, false);
            }

            // This block follows the same two-field pattern and uses the type 8 name, total and
            // search.
            St[1] = csttyp8Name;
            St[2] = MBString.Str_Fmt_Num(type8CstTtl);
            ReportUtilities.Rpt_Usg_Str("csttyp*typnm8,actrec*ty8cst", RptLns[19], St, ref DtlTxt, ref TxtHgt,ref GlobalValues.RptHdr);
            if (type8CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[19] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 8";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[19], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*ty8cst", "06010242.RPF", strSearch, false);
            }
            // This block follows the same two-field pattern and uses the type 9 name, total and
            // search.
            St[1] = csttyp9Name;
            St[2] = MBString.Str_Fmt_Num(type9CstTtl);
            ReportUtilities.Rpt_Usg_Str("csttyp*typnm9,actrec*ty9cst", RptLns[20], St, ref DtlTxt, ref TxtHgt,ref GlobalValues.RptHdr);
            if (type9CstTtl != 0)
            {
                strBotLns = ReportUtilities.GetBottomDetailRows(RptLns[20] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                strSearch = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 9";
                if (strCstSearch.Length > 0)
                {
                    strSearch += strCstSearch;
                }

                ReportUtilities.CodedReportMiracleWorker(RptLns[20], strBotLns, mDrillDownController, ref rowNumber, "", "actrec*ty9cst", "06010242.RPF", strSearch, false);
            }

            if (noJobCosts == false)
            {
                ReportUtilities.Rpt_Usg_Str("", RptLns[21], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            }

            // The total-cost line is marked as a column total, and its GUID is kept as the
            // subtrahend for the profit formula.
            St[1] = MBString.Str_Fmt_Cur(ttlJobCst);
            ReportUtilities.Rpt_Usg_Str("actrec*ttlcst", RptLns[22], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actrec*ttlcst", PageObject.eRowType.rtColTotal);
            string ttlCSTGUID = ReportUtilities.GetLastReportGUID();

            ReportUtilities.Rpt_Usg_Str("", RptLns[23], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

            St[1] = MBString.Str_Fmt_Cur(jobProfit);
            // The profit formula is the billing line (total billing or contract billing) minus the
            // total-cost line. For example, billing of 50000 less cost of 42500 gives 7500.
            string tprm1 = "actbil*proft2" + GlobalValues.CHR164 + GlobalValues.CHR167 + strGUID + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + ttlCSTGUID + GlobalValues.CHR167;
            ReportUtilities.Rpt_Usg_Str("actbil*proft2", RptLns[24], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actbil*proft2", tprm1);
            // Captured so that the percent formula can divide this profit line by billing.
            string jobPrft2GUID = ReportUtilities.GetLastReportGUID();

            St[1] = MBString.Str_Fmt_Cur(jobPercentPrfit);
            // The percent formula yields profit divided by billing times 100, or 0 when billing is
            // 0, which avoids a division by zero. For example, 7500 / 50000 * 100 gives 15.
            string tprm2 = "actbil*%prft2" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + strGUID + GlobalValues.CHR167 + "<>0,(" + GlobalValues.CHR167 + jobPrft2GUID + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + strGUID + GlobalValues.CHR167 + ")*100, 0)";
            ReportUtilities.Rpt_Usg_Str("actbil*%prft2", RptLns[25], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actbil*%prft2", tprm2);

            // After the report is closed, DtlTxt is replaced by the global header and TxtHgt by
            // HdrHgt, so the next job's block starts from the header alone.
            ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
            TxtHgt = HdrHgt;
            DtlTxt = GlobalValues.RptHdr;
        }

        //--------------------------------------------------------------Rpt06010341----------------------------------------------------------------------------------
        public static void Rpt06010341(string[] RptLns)
        {
            // The one-argument overload passes null for the second argument.
            Rpt06010341(RptLns, null);
        }
    }
}
