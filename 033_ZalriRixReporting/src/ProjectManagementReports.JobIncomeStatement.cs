/*
 * Builds the detail section of a job income statement for one job, or one job phase, and appends
 * it to the running report text. The section lists a header block with record number, job name,
 * phase and client. It then lists contract billings, optional service billings with their total,
 * nine cost-type lines, total cost, profit and percent profit. Each line is written by Rpt_Usg_Str
 * into DtlTxt, and nonzero amounts are passed on through CodedReportMiracleWorker with a detail
 * report file and a where clause. GUIDs read with GetLastReportGUID right after a row is written
 * are joined into formula strings, so later rows are computed from earlier ones.
 */
namespace ZalriRix.Reporting {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ZalriRix.BusinessObjects;
    using ZalriRix.DataAccess;
    using ZalriRix.DrillDown;
    using ZalriRix.FileUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using NorveTor.Foundation;
    using NorveTor.SQL;

    public partial class ProjectManagementReports {
        /// <summary>
        /// This function prints Job Income Statement details.
        /// </summary>
        /// <param name="connection"> A reference of the ADO Connection.</param>
        /// <param name="job">The job number.</param>
        /// <param name="byPhase">Whether to print in phases.</param>
        /// <param name="jobPhase">Print Job phase.</param>
        /// <param name="RptLns">An array of report line lengths.</param>
        /// <param name="FldDta">An array to populate data fields.</param>
        /// <param name="DtlTxt">A detail string to build up new detail string.</param>
        /// <param name="TxtHgt">Report item height.</param>
        /// <param name="St">String array to add field-specific information.</param>
        /// <param name="Client">The client number.</param>
        /// <param name="noJobCosts">Gets a boolean if there are any job costs .</param>
        /// <param name="contractBilling">Print Contractor billing amount.</param>
        /// <param name="serviceBilling">Print Service Billing amount.</param>
        /// <param name="type1CstTtl">Print Material(type 1) cost amount.</param>
        /// <param name="type2CstTtl">Print Labor(Type 2) amount.</param>
        /// <param name="type3CstTtl">Print Equipment(Type 3) amount.</param>
        /// <param name="type4CstTtl">Print Subcontract(Type 4) amount.</param>
        /// <param name="type5CstTtl">Print Other(Type 5) amount.</param>
        /// <param name="type6CstTtl">Print Job Custom Types.</param>
        /// <param name="type7CstTtl">Print Job Custom Types.</param>
        /// <param name="type8CstTtl">Print Job Custom Types.</param>
        /// <param name="type9CstTtl">Print Job Custom Types.</param>
        /// <param name="ttlJobCst">Print Total Job Cost.</param>
        /// <param name="jobProfit">Print Job Profit.</param>
        /// <param name="jobPercentPrfit">Print Job Percenet Profit.</param>
        /// <param name="HdrHgt">Header Height</param>
        /// <param name="csttyp6Name">Job Custom Cost Type 6.</param>
        private static void PrintJobIncomeStatementDetail(Connection connection, decimal job, bool byPhase, decimal jobPhase, string[] RptLns, string[] FldDta, ref string DtlTxt, ref int TxtHgt, string[] St, decimal Client, decimal contractBilling, decimal serviceBilling, bool noJobCosts, decimal type1CstTtl, decimal type2CstTtl, decimal type3CstTtl, decimal type4CstTtl, decimal type5CstTtl, decimal type6CstTtl, decimal type7CstTtl, decimal type8CstTtl, decimal type9CstTtl, decimal ttlJobCst, decimal jobProfit, decimal jobPercentPrfit, int HdrHgt, string csttyp6Name, string csttyp7Name, string csttyp8Name, string csttyp9Name, ref int rowNumber, string cstSelection, string arSelection, string serviceSelection) {
            string str1 = string.Empty;
            string whereClause = string.Empty;
            string detailLinkCriteria = string.Empty;
            // The record number row takes its value straight from FldDta. The rows just written
            // are then fetched and passed on with no report file or where clause, using
            // "actrec.recnum" as the field.
            ReportUtilities.Rpt_Usg_Str(connection, "actrec.recnum", RptLns[1], FldDta, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            str1 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "actrec.recnum", "actrec.recnum", "", "", false);
            // St[1] is the single value slot reused by nearly every line below, so each line must
            // set it before its Rpt_Usg_Str call. Here it takes the job name from FldDta[2].
            St[1] = FldDta[2];
            ReportUtilities.Rpt_Usg_Str(connection, "actrec.jobnme", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            // Holds the GUID of the contract billings row. It is the base for total billings and
            // the fallback billing reference for profit.
            string recordGUID3;
            
            // Job-Phase
            if (!byPhase) {
                // Without phase selection the phase line shows a fixed label instead of a phase
                // number.
                St[1] = "All Phases";
            } else {
                // Get the phase name.
                string jobCode = string.Empty;
                // The phase name is looked up in jobphs by both job and phase number.
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("recnum", job.ToString());
                dictionary.Add("phsnum", jobPhase.ToString());

                jobCode = MiddleMan.GetField(connection, "jobphs", "phsnme", dictionary);
                // An empty lookup result prints the phase number with "None". For example, phase 3
                // with no name prints "3  None", and phase 3 named Framing prints "3   Framing".
                if (jobCode.Length == 0) {
                    St[1] = jobPhase.ToString() + "  " + "None";
                } else {
                    St[1] = jobPhase.ToString() + "   " + jobCode;
                }
            }
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*phsnme", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            // St[1] is cleared first so that a zero or negative Client prints an empty client line
            // instead of the leftover phase text.
            St[1] = "";
            if (Client > decimal.Zero)
                St[1] = MiddleMan.GetField(connection, "reccln", "shtnme", Client.ToString(), "recnum");
            
            // Client Number
            ReportUtilities.Rpt_Usg_Str(connection, "reccln.shtnme", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            // This line is written with no field name, and St[1] still holds the client short name
            // from the step above.
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            // Billing and total amounts go through Str_Fmt_Cur, while the individual cost-type
            // lines below use Str_Fmt_Num.
            St[1] = MBString.Str_Fmt_Cur(contractBilling);

            // Contract Billings
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*cntbil", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actrec*cntbil");
            // The GUID must be read straight after the contract billings row is written, because
            // GetLastReportGUID returns the last row produced.
            recordGUID3 = ReportUtilities.GetLastReportGUID();
            // The contract billings detail link is attached even when contractBilling is zero,
            // unlike the cost lines, which link only nonzero amounts.
            str1 = ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            // Restricts the detail to acrinv rows for this job with status 4 or lower and invtyp
            // 1. Extra AR selection and phase criteria are appended below with " And ".
            whereClause = "acrinv.jobnum = " + job.ToString() + " And acrinv.status <= 4 And acrinv.invtyp = 1";
            if (arSelection.Length > 0)
                whereClause = whereClause + " And " + arSelection;
            if (byPhase)
                whereClause = whereClause + " And acrinv.phsnum = " + jobPhase.ToString();
            // The Canada version sends the contract billings drill-down to a different report
            // file. The where clause is the same either way.
            if (GlobalValues.IsCanadaVersion)
                ReportUtilities.CodedReportMiracleWorker(RptLns[6], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*cntbil", "70000153.RPF",
                        whereClause, false);
            else
                ReportUtilities.CodedReportMiracleWorker(RptLns[6], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*cntbil", "03010221.RPF",
                        whereClause, false);

            // Stays empty unless the service block runs. The check below then falls back to the
            // contract billings GUID.
            string recordGUID2 = "";
            // The service billings, their spacer line and the combined total are written only for
            // a nonzero service amount. When it is zero, total billings equals contract billings
            // and no separate total row appears.
            if (serviceBilling != decimal.Zero) {
                St[1] = MBString.Str_Fmt_Cur(serviceBilling);

                // Service Billings
                ReportUtilities.Rpt_Usg_Str(connection, "srvrec*invtde", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "srvrec*invtde");
                // Captured right after the service billings row so the total-billings formula can
                // refer to it.
                string recordGUID4 = ReportUtilities.GetLastReportGUID();
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                // The service filter is by job and status only. Phase selection is not applied to
                // srvinv rows here.
                whereClause = "srvinv.jobnum = " + job.ToString() + " And srvinv.status <= 4";
                if (serviceSelection.Length > 0)
                    whereClause = whereClause + " And " + serviceSelection;
                if (GlobalValues.IsCanadaVersion)
                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "srvrec*invtde", "70000154.RPF",
                            whereClause, false);
                else
                    ReportUtilities.CodedReportMiracleWorker(RptLns[7], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "srvrec*invtde", "11010221.RPF",
                            whereClause, false);
                
                // This line is written with no field name, and St[1] still holds the formatted
                // service amount.
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr); // Service Billings
                St[1] = MBString.Str_Fmt_Cur(serviceBilling + contractBilling);
                // The formula string pairs the total-billings field with the contract and service
                // row GUIDs joined by "+". The total row is therefore computed from those two
                // rows, while St[1] carries the precomputed sum for display.
                string otherArgu = "actsrv*ttlbil" + GlobalValues.CHR164 + GlobalValues.CHR167 + recordGUID3 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + recordGUID4 + GlobalValues.CHR167;
                ReportUtilities.Rpt_Usg_Str(connection, "actsrv*ttlbil", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actsrv*ttlbil", otherArgu);
                // This GUID becomes the billing reference for the profit and percent-profit
                // formulas.
                recordGUID2 = ReportUtilities.GetLastReportGUID();
            }
            // With no service block, profit is based on contract billings alone. For example,
            // contract 1000, service 0 and cost 700 gives profit from the contract row minus the
            // total-cost row, 300.
            if (recordGUID2.Length == 0)
                recordGUID2 = recordGUID3;
            // A blank row separates the billings from the costs.
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.BlankRow);

            // Double underline of contract and service bills
            if (!noJobCosts)
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.BlankRow);
            
            // Job Type 1 Cost
            St[1] = MBString.Str_Fmt_Num(type1CstTtl);
            // Cost type 1 is always printed, even when zero. Only its drill-down link depends on
            // the amount.
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*matcst", RptLns[12], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

            // detailLinkCriteria starts empty and each part begins with " And ", so it can be
            // appended straight onto every cost where clause. For example, byPhase with phase 3
            // and no selection gives " And jobcst.phsnum = 3".
            if (cstSelection.Length > 0)
                detailLinkCriteria = detailLinkCriteria + " And " + cstSelection;
            if (byPhase)
                detailLinkCriteria = detailLinkCriteria + " And jobcst.phsnum = " + jobPhase.ToString();
            
            // A drill-down is attached only for a nonzero total, which avoids linking a line with
            // no cost rows behind it.
            if (type1CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                // Each cost-type where clause differs only in the csttyp number, 1 to 9. All nine
                // use the same detail report file and jobcst status 1.
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 1";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[12], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*matcst", "06010242.RPF", whereClause, false);
            }
            // Cost types 2 to 5 repeat the type 1 pattern with their own field name and RptLns
            // entry, 13 to 16.
            St[1] = MBString.Str_Fmt_Num(type2CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*labcst", RptLns[13], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type2CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[13] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 2";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[13], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*labcst", "06010242.RPF", whereClause, false);
            }
            St[1] = MBString.Str_Fmt_Num(type3CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*eqpcst", RptLns[14], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type3CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[14] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 3";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[14], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*eqpcst", "06010242.RPF", whereClause, false);
            }
            St[1] = MBString.Str_Fmt_Num(type4CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*subcst", RptLns[15], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type4CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[15] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 4";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[15], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*subcst", "06010242.RPF", whereClause, false);
            }
            St[1] = MBString.Str_Fmt_Num(type5CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*othcst", RptLns[16], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type5CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[16] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 5";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[16], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*othcst", "06010242.RPF", whereClause, false);
            }
            // Cost types 6 to 9 print two values: the custom type name in St[1] and the amount in
            // St[2]. Their field names list both fields, comma-separated.
            St[1] = csttyp6Name;
            // St[2] is not cleared afterwards, so it still holds the type 9 amount when later
            // lines are written.
            St[2] = MBString.Str_Fmt_Num(type6CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "csttyp*typnm6,actrec*ty6cst", RptLns[17], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type6CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[17] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 6";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[17], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*ty6cst", "06010242.RPF", whereClause, false);
            }
            // Same pattern as type 6, for custom type 7.
            St[1] = csttyp7Name;
            St[2] = MBString.Str_Fmt_Num(type7CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "csttyp*typnm7,actrec*ty7cst", RptLns[18], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type7CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[18] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 7";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[18], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*ty7cst", "06010242.RPF", whereClause, false);
            }
            // Same pattern as type 6, for custom type 8.
            St[1] = csttyp8Name;
            St[2] = MBString.Str_Fmt_Num(type8CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "csttyp*typnm8,actrec*ty8cst", RptLns[19], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type8CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[19] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 8";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[19], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*ty8cst", "06010242.RPF", whereClause, false);
            }
            // Same pattern as type 6, for custom type 9, which is the last cost line.
            St[1] = csttyp9Name;
            St[2] = MBString.Str_Fmt_Num(type9CstTtl);
            ReportUtilities.Rpt_Usg_Str(connection, "csttyp*typnm9,actrec*ty9cst", RptLns[20], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
            if (type9CstTtl != decimal.Zero) {
                str1 = ReportUtilities.GetBottomDetailRows(RptLns[20] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                whereClause = "jobcst.jobnum = " + job.ToString() + " And jobcst.status = 1 And jobcst.csttyp = 9";
                if (detailLinkCriteria.Length > 0)
                    whereClause = whereClause + detailLinkCriteria;
                ReportUtilities.CodedReportMiracleWorker(RptLns[20], str1, ProjectManagementReports.mDrillDownController, ref rowNumber, "", "actrec*ty9cst", "06010242.RPF", whereClause, false);
            }
            // The line above total cost is written only when the job has costs.
            if (!noJobCosts)
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[21], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr); // overline on job costs
            St[1] = MBString.Str_Fmt_Cur(ttlJobCst);
            // The total cost row is written as a TopBlockRow, and its GUID is captured next for
            // the profit formula.
            ReportUtilities.Rpt_Usg_Str(connection, "actrec*ttlcst", RptLns[22], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actrec*ttlcst", PageObject.eRowType.TopBlockRow);
            string recordGUID = ReportUtilities.GetLastReportGUID();
            // This line is written with no field name between total cost and profit.
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[23], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr); // underline to separate profit calc

            St[1] = MBString.Str_Fmt_Cur(jobProfit);
            // Profit is defined as the billing row minus the total-cost row, joined by "-". The
            // billing row is total billings or, as the fallback, contract billings.
            string otherArgus = "actbil*proft2" + GlobalValues.CHR164 + GlobalValues.CHR167 + recordGUID2 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + recordGUID + GlobalValues.CHR167;
            ReportUtilities.Rpt_Usg_Str(connection, "actbil*proft2", RptLns[24], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actbil*proft2", otherArgus);
            // The profit row GUID feeds the percent-profit formula below.
            string recordGUID1 = ReportUtilities.GetLastReportGUID();
            St[1] = MBString.Str_Fmt_Cur(jobPercentPrfit);
            // Percent profit guards against division by zero by returning 0 when billing is zero.
            // For example, billing 2000 and profit 500 gives (500/2000)*100 = 25.
            string otherArgus2 = "actbil*%prft2" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + recordGUID2 + GlobalValues.CHR167 + "<>0,(" + GlobalValues.CHR167 + recordGUID1 + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + recordGUID2 + GlobalValues.CHR167 + ")*100, 0)";
            ReportUtilities.Rpt_Usg_Str(connection, "actbil*%prft2", RptLns[25], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "actbil*%prft2", otherArgus2);
            // Closes the report for this detail through Rpt_End_Rpt. It must run after all rows
            // and formulas are written.
            ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
            // Both ref parameters are reset to the header height and header text, so the caller's
            // next detail block starts from the header again.
            TxtHgt = HdrHgt;
            DtlTxt = GlobalValues.RptHdr;
        }

        /// <summary>
        /// Convenience overload that forwards RptLns to the two-argument Rpt06010341 with null as
        /// the second argument.
        /// </summary>
        public static void Rpt06010341(string[] RptLns) {
            Rpt06010341(RptLns, null);
        }
    }
}
