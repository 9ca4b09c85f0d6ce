/*
 * Builds one scheduling detail row and an averages row as string cells. Sch_Lin_Dtl turns a job's
 * start, original finish and late finish day numbers into date, duration, variance,
 * percent-complete and work/non-work-day cells. It also adds each value into totals the caller
 * passes by ref. Sch_Avg_Lin later divides those totals by a row count to fill the average row.
 * The drill-down and drawing fields are static, so every caller of the partial class shares them.
 */
using System;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// Public and static, so this drill-down state holds one set of values for the whole
        /// process and any caller can replace it.
        /// </summary>
        public static ZalriRix.DrillDown.Controller mDrillDownController = null;
        public static string mDrillReportRPF = string.Empty;
        public static string mDrillSelectionCriteria = string.Empty;
        private static ZalriRix.ReportManager.ReportRows _reportPage = new ZalriRix.ReportManager.ReportRows();
        private static System.Drawing.Graphics _graphics = null;
        /// <summary>
        /// Built from a copy of the generic typographic format, so changes to it leave the shared
        /// GenericTypographic instance as it was.
        /// </summary>
        private static System.Drawing.StringFormat _strFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);

        #region SchedulingReports
        #region Scheduling_Detail_Report
        #region Sch_Lin_Dtl
        /// <summary>
        /// St must hold at least 13 cells; cells 4 to 12 are overwritten. Every ref total grows by
        /// this row's value, so callers must zero them before the first row.
        /// </summary>
        private static void Sch_Lin_Dtl(decimal Job, string[] St, ref int LrgOrigFin, int LrgFin, ref int LrgLteFin, int StrtDte, ref decimal TtlOrgDys, ref decimal TtlCurDys, ref decimal totalVariance, ref decimal TtlVarPrc, ref decimal TtlCmp, ref decimal TtlWrkDys, ref decimal TtlNonWrkDys, int FutureStrt)
        {
            try
            {
                decimal OrigDelta = new decimal(0);
                decimal curDelta = new decimal(0);
                decimal deltaVar = new decimal(0);
                int Days = 0;

                // A zero original finish falls back to LrgFin, and the caller's variable keeps
                // that value. Because the check then sees a positive number, date cell 4 is filled
                // instead of blank.
                if (LrgOrigFin == 0)
                {
                    LrgOrigFin = LrgFin;
                }
                if (LrgOrigFin > 0)
                {
                    St[4] = ZalriRix.DateUtilities.MBDate.Num2Date(LrgOrigFin);
                }
                else
                {
                    St[4] = "";
                }

                St[5] = ZalriRix.DateUtilities.MBDate.Num2Date(LrgLteFin);
                // Durations count both ends. With StrtDte 100, original finish 105 and late finish
                // 110, OrigDelta is 6, curDelta 11 and the variance 5.
                OrigDelta = Convert.ToDecimal(LrgOrigFin - StrtDte + 1);
                TtlOrgDys = TtlOrgDys + OrigDelta;
                St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(OrigDelta);

                curDelta = Convert.ToDecimal(LrgLteFin - StrtDte + 1);
                TtlCurDys = TtlCurDys + curDelta;
                St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curDelta);

                deltaVar = curDelta - OrigDelta;
                totalVariance = totalVariance + deltaVar;
                // Negative values are wrapped in parentheses rather than left to the formatter
                // alone.
                if (deltaVar < 0)
                {
                    St[8] = "(" + ZalriRix.StringUtilities.MBString.Str_Fmt_Num(deltaVar) + ")";
                }
                else
                {
                    St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(deltaVar);
                }

                // Skipping a zero or negative original duration avoids dividing by zero. For the 5
                // over 6 case this gives about 83.33 percent.
                if (OrigDelta > 0)
                {
                    if (((deltaVar / OrigDelta) * 100) < 0)
                    {
                        St[9] = "(" + ZalriRix.StringUtilities.MBString.Str_Fmt_Num((deltaVar / OrigDelta) * 100) + ")";
                    }
                    else
                    {
                        St[9] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((deltaVar / OrigDelta) * 100);
                    }
                }
                else
                {
                    St[9] = "";
                }
                // The percent total is parsed back from the formatted cell, not taken from the raw
                // quotient, so it picks up the formatter's rounding and parentheses.
                TtlVarPrc = TtlVarPrc + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[9]);

                // Elapsed share of the current duration is measured against today's day number. It
                // is left blank for future starts or a non-positive duration.
                if (curDelta > 0 && FutureStrt == 0)
                {
                    St[10] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num((((ZalriRix.DateUtilities.MBDate.Date2Num(ZalriRix.DateUtilities.MBDate.CurDte()) - StrtDte)) / curDelta) * 100);
                    // The cap is checked on the formatted text, so any value above 100 is shown
                    // and totalled as 100.00.
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(St[10]) > 100)
                    {
                        St[10] = "100.00";
                    }
                }
                else
                {
                    St[10] = "";
                }
                TtlCmp = TtlCmp + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[10]);

                // Days is written to cell 12 and subtracted from curDelta for cell 11. The two
                // cells therefore always add up to curDelta.
                Days = Get_Exp_Day_AllPhs(Job, StrtDte, LrgLteFin);
                St[11] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curDelta - Days);
                TtlWrkDys = TtlWrkDys + (curDelta - Days);

                St[12] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Days);
                TtlNonWrkDys = TtlNonWrkDys + Days;
            }
            catch (ZalriRix.ReportManager.CustomErrorException cee)
            {
                throw cee;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException nre)
            {
                throw nre;
            }
            catch (Exception ex)
            {
                // Any other failure, such as St being too short, is rethrown as a
                // CustomErrorException prefixed with the method name.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Sch_Lin_Dtl. " + ex.Message);
            }
        }
        #endregion

        #region Sch_Avg_Lin
        /// <summary>
        /// Fills cells 1 to 7 of St with each total divided by Cnt. A Cnt of zero makes the decimal
        /// division throw, and that error is wrapped as a CustomErrorException.
        /// </summary>
        private static void Sch_Avg_Lin(string[] St, int Cnt, decimal TtlOrgDys, decimal TtlCurDys, decimal TtlVarnce, decimal TtlVarPrc, decimal TtlCmp, decimal TtlWrkDys, decimal TtlNonWrkDys)
        {
            try
            {
                St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlOrgDys / Cnt);
                St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlCurDys / Cnt);
                // The sign test uses the total, but the division keeps the same sign for a
                // positive Cnt, so the parentheses match the shown average.
                if (TtlVarnce < 0)
                {
                    St[3] = "(" + ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlVarnce / Cnt) + ")";
                }
                else
                {
                    St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlVarnce / Cnt);
                }
                if (TtlVarPrc < 0)
                {
                    St[4] = "(" + ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlVarPrc / Cnt) + ")";
                }
                else
                {
                    St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlVarPrc / Cnt);
                }
                St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlCmp / Cnt);
                St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlWrkDys / Cnt);
                St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlNonWrkDys / Cnt);
            }
            catch (ZalriRix.ReportManager.CustomErrorException err)
            {
                throw err;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException err)
            {
                throw err;
            }
            catch (Exception ex)
            {
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Sch_Avg_Lin. " + ex.Message);
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
