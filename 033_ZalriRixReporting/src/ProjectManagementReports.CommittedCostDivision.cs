/*
 * Prints one division's block of a committed-cost report. When detail is enabled, each
 * carriage-return-separated row of DtlLn is split on tabs into St, written through the RptLns[2]
 * template and given drill-down links. A totals row is then built from the running Ttl1 to Ttl3
 * values, and the closing RptLns[5] line is written. The ref parameters carry the report text,
 * height, header, detail rows and row number, and are updated here and handed back to the caller.
 */
using NorveTor.BusinessObjects;
using NorveTor.BusinessLogic;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.SQLUtilities;
using NorveTor.FileUtilities;
using ZalriRix.ReportManager;
using NorveTor.Foundation.UnitOfWork;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using NorveTor.DataAccess;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {

        public static void Committed_Cost_Developer_PrtDiv(Connection connection, int RptCk5, ref string DtlLn, string[] RptLns, string[] St, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber, decimal Job, ref decimal Ttl1, ref decimal Ttl2, ref decimal Ttl3, ref decimal Ttl4, ref decimal Ttl5, ref decimal Ttl6, ref decimal GrTtl1, ref decimal GrTtl2, ref decimal GrTtl3, ref decimal GrTtl4, ref decimal GrTtl5, ref decimal GrTtl6)
        {
            string St1 = string.Empty;
            string txt = string.Empty;

            // Detail rows are written only when RptCk5 is zero; the totals and closing line below
            // are written either way.
            if (RptCk5 == 0)
            {
                // Each pass removes one line from DtlLn, so the loop ends once it is consumed; an
                // empty DtlLn prints no detail.
                while (DtlLn.Length > 0)
                {
                    St1 = MBString.Str_Nxt_Str(1, ref DtlLn, "\r");
                    // Fills St[1] to St[9] from the tab-separated fields; St[0] is left as it was.
                    for (int i = 1; i <= 9; i++) St[i] = MBString.Str_Nxt_Str(1, ref St1, GlobalValues.vbTab);
                    // Describes the two computed columns: bdgcom from budchg minus comcst, and
                    // comdte from comcst minus cstdte.
                    string link4 = "sbcgln*bdgcom" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
                    link4 = link4 + GlobalValues.CHR177 + "sbcgln*comdte" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*cstdte" + GlobalValues.CHR167;

                    ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*cstcde,sbcgln*cdedsc,sbcgln*budchg,sbcgln*comcst,*s,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "sbcgln*budchg,sbcgln*comcst,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", link4);

                    // Collects the rows just added so the drill-down links below attach to them.
                    detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);

                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "", true);
                    // The drill-down filters use the job and the numeric cost code parsed from
                    // St[1].
                    txt = "prplin.recnum = " + Job.ToString() + " And prplin.cstcde = " + MBString.Str_Num_Val(St[1]).ToString();
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*budchg", "06011121.RPF", txt, true);

                    // A "*" in the fifth field sends the committed-cost drill-down to the same
                    // report and filter as the budget change; otherwise it opens a different
                    // report filtered on the pchord job and the pcorln cost code.
                    if (St[5] == "*")
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst", "06011121.RPF", txt, true);
                    else
                    {
                        txt = "pchord.jobnum = " + Job.ToString() + " And pcorln.cstcde = " + MBString.Str_Num_Val(St[1]).ToString();
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst", "70000002.RPF", txt, true);
                    }

                    txt = "jobcst.jobnum = " + Job.ToString() + " And jobcst.cstcde = " + MBString.Str_Num_Val(St[1]).ToString() + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*cstdte", "06010221.RPF", txt, true);
                }
            }
            // A totals row is written only when one of the first three running totals is nonzero.
            if (Ttl1 != 0.0M || Ttl2 != 0.0M || Ttl3 != 0.0M)
            {
                ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                // Totals fill the same columns as a detail row, with the differences recomputed:
                // Ttl1=1000, Ttl2=300 and Ttl3=700 give comdte 400 and bdgcom 300.
                St[1] = MBString.Str_Fmt_Num(Ttl1);
                St[2] = MBString.Str_Fmt_Num(Ttl3);
                St[3] = MBString.Str_Fmt_Num(Ttl2);
                St[4] = MBString.Str_Fmt_Num(Ttl3 - Ttl2);
                St[5] = MBString.Str_Fmt_Num(Ttl1 - Ttl3);
                // Running totals are cleared so the next division starts from zero.
                Ttl1 = 0.0M;
                Ttl2 = 0.0M;
                Ttl3 = 0.0M;
                ReportUtilities.Rpt_Usg_Str(connection, "sbcgln*budchg,sbcgln*comcst,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.ClientRow);
            }
            // Written even when no totals row was printed.
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }
    }
}
