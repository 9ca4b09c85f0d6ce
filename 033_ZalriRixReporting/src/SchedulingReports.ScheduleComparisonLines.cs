/*
 * Fills string row arrays for a schedule comparison report. Sch_Lin_Dtl turns one line's start,
 * original finish and late finish day numbers into formatted columns: dates, original and current
 * days, variance, variance percent, percent complete, and working and non-working days. It also
 * adds each value into running totals that the caller holds and passes by ref. Sch_Avg_Lin then
 * divides those totals by a line count to fill an average row, so the caller must run Sch_Lin_Dtl
 * for every line first, using the same total variables throughout.
 */
#pragma warning disable 1591
using System;
using System.Drawing;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;


namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// These fields are static, so the drill-down controller, report file and selection
        /// criteria are shared by every use of SchedulingReports in the process.
        /// </summary>
        public static DrillDown.Controller mDrillDownController = null;

        public static string mDrillReportRPF = String.Empty;
        public static string mDrillSelectionCriteria = String.Empty;

        static ReportRows _reportPage = new ReportRows();
        static Graphics _graphics = null;
        static StringFormat _strFormat = new StringFormat(StringFormat.GenericTypographic);

        /// <summary>
        /// Get data to print lines in Schedule compare report.
        /// </summary>
        /// <param name="connection">Database connection</param> 
        /// <param name="Job">Job Number</param> 
        /// <param name="St">String containing data</param> 
        /// <param name="LrgOrigFin">Original Finish</param> 
        /// <param name="LrgFin">Finish</param> 
        /// <param name="LrgLteFin">Late finish</param> 
        /// <param name="StrtDte">Start Date</param> 
        /// <param name="TtlOrgDys">Total original days</param> 
        /// <param name="TtlCurDys">Total current days</param> 
        /// <param name="totalVariance">Total Variance</param> 
        /// <param name="TtlVarPrc">Total Variance Percentage</param> 
        /// <param name="TtlCmp">Total complete count</param> 
        /// <param name="TtlWrkDys">Total working days</param> 
        /// <param name="TtlNonWrkDys">Total non working days</param> 
        /// <param name="FutureStrt">Future start</param> 
        /// <returns>void</returns>
        static void Sch_Lin_Dtl(Connection connection, decimal Job, string[] St, ref int LrgOrigFin, int LrgFin, ref int LrgLteFin, int StrtDte, ref decimal TtlOrgDys, ref decimal TtlCurDys, ref decimal totalVariance, ref decimal TtlVarPrc, ref decimal TtlCmp, ref decimal TtlWrkDys, ref decimal TtlNonWrkDys, int FutureStrt)
        {
            try
            {
                decimal OrgDys = 0M;
                decimal CurDys = 0M;
                decimal Variance = 0M;
                int Days = 0;

                // Make sure you have valid dates
                if (LrgOrigFin == 0)
                {
                    // An unset original finish falls back to the finish date, and because the
                    // parameter is ref, the caller's variable changes too.
                    LrgOrigFin = LrgFin;
                }
                if (LrgOrigFin > 0)
                {
                    // Any remaining non-positive value leaves the date column blank, but it still
                    // feeds the day arithmetic below.
                    St[4] = MBDate.Num2Date(LrgOrigFin);
                }
                else
                {
                    St[4] = "";
                }
                St[5] = MBDate.Num2Date(LrgLteFin);

                // Calculate Days
                OrgDys = LrgOrigFin - StrtDte + 1;
                TtlOrgDys += OrgDys;
                St[6] = MBString.Str_Fmt_Num(OrgDys);
                // Day counts include both ends: start 100 and late finish 109 give 10 current
                // days, just as the original finish gives the original days.
                CurDys = LrgLteFin - StrtDte + 1;
                TtlCurDys += CurDys;
                St[7] = MBString.Str_Fmt_Num(CurDys);
                // A positive variance means the late finish runs past the original finish: 10
                // original days against 12 current days gives 2.
                Variance = CurDys - OrgDys;
                totalVariance += Variance;
                // Negative values are wrapped in parentheses, accounting style, here and in every
                // signed column below.
                if (Variance < 0)
                {
                    St[8] = "(" + MBString.Str_Fmt_Num(Variance) + ")";
                }
                else
                {
                    St[8] = MBString.Str_Fmt_Num(Variance);
                }
                // The percentage is only computed when original days are positive, which avoids
                // dividing by zero: a variance of 2 over 10 original days gives 20.
                if (OrgDys > 0)
                {
                    if (Variance / OrgDys * 100 < 0)
                    {
                        St[9] = "(" + MBString.Str_Fmt_Num(Variance / OrgDys * 100) + ")";
                    }
                    else
                    {
                        St[9] = MBString.Str_Fmt_Num(Variance / OrgDys * 100);
                    }
                }
                else
                {
                    St[9] = "";
                }
                // The total is parsed back from the column text rather than taken from the
                // quotient, so it adds what Str_Num_Val reads from the printed value.
                TtlVarPrc += MBString.Str_Num_Val(St[9]);
                // Percent complete is the days elapsed from start to today over the current days,
                // and only for lines with a positive duration that are not flagged as future
                // starts: start 100, today 105 and 10 current days give 50.
                if (CurDys > 0 && FutureStrt == 0)
                {
                    St[10] = MBString.Str_Fmt_Num(((decimal)MBDate.Date2Num(MBDate.CurDte()) - StrtDte) / CurDys * 100);
                    // Once today passes the late finish the ratio exceeds 100, so it is capped at
                    // 100.00.
                    if (MBString.Str_Num_Val(St[10]) > 100)
                    {
                        St[10] = "100.00";
                    }
                }
                else
                {
                    St[10] = "";
                }
                TtlCmp += MBString.Str_Num_Val(St[10]);
                // The day count from Get_Exp_Day_AllPhs for the job between start and late finish
                // is shown as non-working days, and working days are the current days minus that
                // count.
                Days = Get_Exp_Day_AllPhs(connection, Job, StrtDte, LrgLteFin);
                St[11] = MBString.Str_Fmt_Num(CurDys - Days);
                TtlWrkDys += CurDys - Days;
                St[12] = MBString.Str_Fmt_Num(Days);
                TtlNonWrkDys += Days;
            }
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Unexpected errors are logged and rewrapped with the method name, while the two
                // known exception types above are logged and rethrown as they are.
                throw new CustomErrorException("Error in Sch_Lin_Dtl. " + ex.Message);
            }
        }

        /// <summary>
        /// Get data to print average lines in Schedule compare report.
        /// </summary>
        /// <param name="St">String containing data</param> 
        /// <param name="Cnt">Number of lines</param> 
        /// <param name="TtlOrgDys">Total original days</param> 
        /// <param name="TtlCurDys">Total current days</param> 
        /// <param name="TtlVarnce">Total Variance</param> 
        /// <param name="TtlVarPrc">Total Variance Percentage</param> 
        /// <param name="TtlCmp">Total complete count</param> 
        /// <param name="TtlWrkDys">Total working days</param> 
        /// <param name="TtlNonWrkDys">Total non working days</param> 
        /// <returns>void</returns>
        static void Sch_Avg_Lin(string[] St, int Cnt, decimal TtlOrgDys, decimal TtlCurDys, decimal TtlVarnce, decimal TtlVarPrc, decimal TtlCmp, decimal TtlWrkDys, decimal TtlNonWrkDys)
        {
            try
            {
                // Cnt must be nonzero; decimal division by zero throws and ends up as a
                // CustomErrorException. This row's column indexes start at 1 and do not match the
                // detail row layout.
                St[1] = MBString.Str_Fmt_Num(TtlOrgDys / Cnt);
                St[2] = MBString.Str_Fmt_Num(TtlCurDys / Cnt);
                // The parentheses follow the sign of the total, which is also the sign of the
                // average.
                if (TtlVarnce < 0)
                {
                    St[3] = "(" + MBString.Str_Fmt_Num(TtlVarnce / Cnt) + ")";
                }
                else
                {
                    St[3] = MBString.Str_Fmt_Num(TtlVarnce / Cnt);
                }
                if (TtlVarPrc < 0)
                {
                    St[4] = "(" + MBString.Str_Fmt_Num(TtlVarPrc / Cnt) + ")";
                }
                else
                {
                    St[4] = MBString.Str_Fmt_Num(TtlVarPrc / Cnt);
                }
                St[5] = MBString.Str_Fmt_Num(TtlCmp / Cnt);
                St[6] = MBString.Str_Fmt_Num(TtlWrkDys / Cnt);
                St[7] = MBString.Str_Fmt_Num(TtlNonWrkDys / Cnt);
            }
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // As in Sch_Lin_Dtl, other failures are logged and rewrapped with this method's
                // name.
                throw new CustomErrorException("Error in Sch_Avg_Lin. " + ex.Message);
            }
        }


    }
}
#pragma warning restore 1591
