/*
 * Prints three income statements that list the ledger accounts of types 11 to 17, grouped by type,
 * with two amount columns. Each amount also shows its percentage of that column's type-11 total.
 * Every report opens one connection and checks the screen criteria and period selection. It then
 * makes a first pass over LgrAct to sum each type, since every percentage divides by the type-11
 * total. A second pass prints a heading, account rows with drill-down links and type totals for
 * each type, and the report ends with Rpt_End_Rpt. The reports share static drill-down fields and
 * GlobalValues settings, which they read and overwrite, and they log any error before rethrowing
 * it.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt02030031(string[] RptLns)
        {
            Rpt02030031(RptLns, null);
        }

        /// <summary>
        /// The first column covers Beg_Prd to End_Prd of the chosen year and the second covers
        /// periods 1 to End_Prd. Each column shows percentages of its own type-11 total.
        /// </summary>
        public static void Rpt02030031(string[] RptLns, Controller drillDownController)
        {
            // Holds the current LgrAct row split into fields and is replaced for each row read.
            string[] Rec_Set = new string[0];

            try
            {
                // One connection serves every query and print call in the method, and the using
                // block disposes of it even when an exception leaves early.
                using (NorveTor.SQL.Connection oStdCon = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
	                int[] Act_Typ = new int[8];
	                bool Disp_Cnt = false;
	                string Rpt_All=String.Empty, Rpt_Whr=String.Empty, Rpt_Fld=String.Empty;
	                int Beg_Prd=0, End_Prd=0;
	                string Rpt_Hdr=String.Empty, Rpt_Lin=String.Empty;
	                string Hdr_Txt=String.Empty;
	                int Hdr_Lns=0;
	                string Rec_Txt=String.Empty;
	                int Act_Typ2=0;
	                decimal Tot_Prd_Amt=0;
	                decimal Tot_Ytd_Amt=0;
	                int Count1=0;
	                decimal Prd_Amt=0;
	                decimal Ytd_Amt=0;
	                string Dtl_Txt=String.Empty;
	                int Dtl_Nxt_Lin=0;
	                string mDrillReportSQL=String.Empty;
	                // These static fields are read by the drill-down calls below, so they must be
	                // set before any row prints. Each run overwrites the values left by the run
	                // before.
	                mDrillDownController = drillDownController;
	                mDrillReportRPF = "02040021.RPF";
	                string mPrdTotalAmountFormula=String.Empty;
	                string mYtdTotalAmountFormula=String.Empty;

	    Disp_Cnt = false;

	    // Rpt_All collects the field names the report uses and goes by ref to Rpt_Chk_Scr, which
	    // may change it.
	    Rpt_All = GlobalValues.AllFld;
	    Rpt_All += ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.endbal";

	    Rpt_Fld = StandardReports.Rpt_Fld_Clc();
	    Rpt_Whr = StandardReports.Rpt_Whr_Fld();
	    Rpt_All += Rpt_Fld + Rpt_Whr;

	    // A -1 from the screen check stops the report and sets the printing stop light red. The
	    // period and single-year checks below only return and leave the light as it is.
	    if (StandardReports.Rpt_Chk_Scr(ref Rpt_All) == -1)
	    {
		    PrintingUtilities.PrintingStopLight.IsRed = true;
		    return;
	    }

	    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
	    {
		    return;
	    }
	    int Beg_Yr = 0;
	    int End_Yr = 0;
	    // Each selection carries both a period and a year, so these calls split it into
	    // Beg_Prd/Beg_Yr and End_Prd/End_Yr.
	    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Beg_Prd, out Beg_Yr);
	    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out End_Prd, out End_Yr);

	    // Both ends must lie in one fiscal year, because the year-to-date column starts at period
	    // 1 of Beg_Yr.
	    if (!StandardReports.IsReportSingleYearSelectionCriteria(Beg_Yr, End_Yr))
	    {
		    return;
	    }
	    // This is the selection for period 1 of Beg_Yr, and it starts the drill-down range of the
	    // year-to-date column.
	    string Rng1_Sub_Ttl = ReportUtilities.SetPeriodYearSelection(1, Beg_Yr);

	    // When RptCk2 is 0, Disp_Cnt is set for Format_Dollar. When it is 1, dollar rounding is
	    // turned on and each account amount is rounded to 0 places before it is summed. Totals are
	    // then sums of rounded amounts, so two accounts of 10.40 give 20, not 21.
	    if (GlobalValues.RptCk2 == 0)
	    {
		    Disp_Cnt = true;
	    }
	    else
	    {
		    ReportUtilities.SetDollarRounding(true);
	    }

	    // These arrays are indexed directly by account type, so only slots 11 to 17 hold values.
	    // Tmp_Dtl_Arr slots 1 to 5 carry one printed row's name, amounts and percentages.
	    decimal[] Tot_Prd_Arr = new decimal[18];
	    decimal[] Tot_Ytd_Arr = new decimal[18];
	    bool[] InActiveTotal = new bool[18];
	    string[] Tmp_Dtl_Arr = new string[21];
	    string[] Sub_Ttl = new string[2];
	    string[] mDrillRowLine = new string[18];
	    string[] mDollarValue = new string[18];
	    // Starts every slot as an empty string rather than null before the arrays go to the totals
	    // routine.
	    for (int ji = 0; ji < mDrillRowLine.Length; ji++)
	    {
		    mDrillRowLine[ji] = string.Empty;
		    mDollarValue[ji] = string.Empty;
	    }
	    GlobalValues.RepSel = string.Empty;
	    // RepSel is cleared and then filled by ref with the subtitle for the chosen periods and
	    // years.
	    Income_Statement_Reporting_Period(Beg_Prd, End_Prd, Beg_Yr, End_Yr, ref GlobalValues.RepSel);

	    Rpt_Hdr = GlobalValues.RptHdr;
	    Hdr_Txt = GlobalValues.RptHdr;

	    // Each pass pulls a tab-delimited value from the header copy, adds its number to Hdr_Lns
	    // and drops the rest of that line up to CrtLnf. Hdr_Lns starts as that sum and is advanced
	    // by ref in each print call.
	    while (Hdr_Txt.Length > 0)
	    {
		    Hdr_Lns = (int)(Hdr_Lns + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr_Txt, "\t")));
		    Rpt_Lin = StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr_Txt, GlobalValues.CrtLnf);
	    }


	    // The three selected fields are read from Rec_Set indexes 1, 2 and 3 (recnum, lngnme,
	    // inactv).
	    Rec_Txt = "recnum,lngnme,inactv";

	    // This first pass prints nothing and only sums each type, so the type-11 totals are known
	    // before any percentage is formatted.
	    for (int Sec_Cnt = 11; Sec_Cnt <= 17; Sec_Cnt++)
	    {
		    Act_Typ2 = Sec_Cnt;

		    Rec_Set = new string[4];
		    String sqlRecSetExpr113 = "Select " + Rec_Txt + " FROM LgrAct Where acttyp = " + Act_Typ2 + " Order By Recnum";
		    DataAccess.RowData Rec_Table114 = oStdCon.ReadData(sqlRecSetExpr113);
		    List<String> Fld_Data115 = Rec_Table114.GetFieldData();
		    foreach (string rec in Fld_Data115)
		    {
			    Rec_Set = StringUtilities.MBString.ConvertToStringArray(rec);
			    Prd_Amt = new decimal();

			    // Balance over the selected periods Beg_Prd to End_Prd.
			    Prd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), Beg_Prd, End_Prd, Beg_Yr, End_Yr);
			    if (GlobalValues.RptCk2 == 1)
			    {
				    Prd_Amt = NumberUtilities.MBNumber.Rnd_Num(Prd_Amt, 0);
			    }
			    Tot_Prd_Arr[Sec_Cnt] = Tot_Prd_Arr[Sec_Cnt] + Prd_Amt;

			    Prd_Amt = new decimal();

			    // Prd_Amt is reused for the year-to-date balance, periods 1 to End_Prd, which is
			    // added to Tot_Ytd_Arr below.
			    Prd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), 1, End_Prd, Beg_Yr, End_Yr);
			    if (GlobalValues.RptCk2 == 1)
			    {
				    Prd_Amt = NumberUtilities.MBNumber.Rnd_Num(Prd_Amt, 0);
			    }

			    // Ck_Inact is true only when inactv reads as 1. InActiveTotal for the type becomes
			    // true once any of its accounts has another value, and it stays true.
			    bool Ck_Inact = StringUtilities.MBString.Str_Num_Val(Rec_Set[3]) == 1;
			    if (!Ck_Inact)
			    {
				    InActiveTotal[Sec_Cnt] = true;
			    }

			    Tot_Ytd_Arr[Sec_Cnt] = Tot_Ytd_Arr[Sec_Cnt] + Prd_Amt;
		    }
	    }


	    // The type-11 totals are the divisors for every percentage in their column, across all
	    // seven types.
	    Tot_Prd_Amt = Tot_Prd_Arr[11];
	    Tot_Ytd_Amt = Tot_Ytd_Arr[11];
	    // Fills Act_Typ slots 1 to 7 with the types in print order, and each slot drives one
	    // section below.
	    Populate_Account_Type_Array(Act_Typ);

	    // The second pass re-reads each type's accounts and computes their balances again, this
	    // time for printing.
	    for (int Rpt_Cnt = 1; Rpt_Cnt <= 7; Rpt_Cnt++)
	    {
		    Sub_Ttl[1] = Get_Account_Type_Description(Act_Typ[Rpt_Cnt]);

		    Rec_Txt = "recnum,lngnme,inactv";

		    Act_Typ2 = Act_Typ[Rpt_Cnt];
		    Rec_Set = new string[4];
		    String sqlRecSetExpr200 = "Select " + Rec_Txt + " FROM LgrAct Where acttyp = " + Act_Typ2 + " Order By Recnum";
		    DataAccess.RowData Rec_Table201 = oStdCon.ReadData(sqlRecSetExpr200);
		    List<String> Fld_Data202 = Rec_Table201.GetFieldData();
		    // Count1 stays 0 until this type's heading is printed, and is then set to -1.
		    Count1 = 0;
		    foreach (string rec in Fld_Data202)
		    {
			    Rec_Set = StringUtilities.MBString.ConvertToStringArray(rec);
			    Tmp_Dtl_Arr[1] = Rec_Set[2];
			    Prd_Amt = new decimal();
			    Ytd_Amt = new decimal();

			    Prd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), Beg_Prd, End_Prd, Beg_Yr, End_Yr);
			    Ytd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), 1, End_Prd, Beg_Yr, End_Yr);

			    if (GlobalValues.RptCk2 == 1)
			    {
				    Prd_Amt = NumberUtilities.MBNumber.Rnd_Num(Prd_Amt, 0);
				    Ytd_Amt = NumberUtilities.MBNumber.Rnd_Num(Ytd_Amt, 0);
			    }

			    bool Ck_Inact = StringUtilities.MBString.Str_Num_Val(Rec_Set[3]) == 1;
			    if (!Ck_Inact)
			    {
				    InActiveTotal[Act_Typ[Rpt_Cnt]] = true;
			    }

			    // A row prints when either amount is at least half a cent in size, or when RptCk1
			    // is 0 and inactv is not 1. With RptCk1 at 1, an account at 0.004 and -0.003 is
			    // left out.
			    if (Math.Abs(Ytd_Amt) >= .005M || Math.Abs(Prd_Amt) >= .005M || (GlobalValues.RptCk1 == 0 && !Ck_Inact))
			    {
				    // The heading prints once per type, just before its first shown row. A type
				    // with no shown rows gets no heading here, but its totals call still runs.
				    if (Count1 == 0)
				    {
					    ReportUtilities.Rpt_Wid_Orp(oStdCon, "1,7,2", RptLns, GlobalValues.RptHdr, ref Rpt_Hdr, ref Hdr_Lns);
					    ReportUtilities.Rpt_Usg_Str(oStdCon, "lgract*acttyp", RptLns[1], Sub_Ttl, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr, PageObject.eRowType.AddAndLine);
					    ReportUtilities.Rpt_Usg_Str(oStdCon, "", RptLns[7], Sub_Ttl, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr);
						
					    Count1 = -1;
				    }

				    Tmp_Dtl_Arr[2] = Format_Dollar(Prd_Amt, Disp_Cnt, false);

				    // The percentage is 100 × amount ÷ type-11 total, so 2,500 of 10,000 gives 25.
				    // When the total is at most 1 in size, " 0.00" is printed instead, which
				    // avoids dividing by zero or a near-zero total.
				    if (Math.Abs(Tot_Prd_Amt) > 1)
				    {
					    Tmp_Dtl_Arr[3] = StringUtilities.MBString.Str_Fmt_Cur((100 * Prd_Amt) / Tot_Prd_Amt);
				    }
				    else
				    {
					    Tmp_Dtl_Arr[3] = " 0.00";
				    }

				    Tmp_Dtl_Arr[4] = Format_Dollar(Ytd_Amt, Disp_Cnt, false);

				    if (Math.Abs(Tot_Ytd_Amt) > 1)
				    {
					    Tmp_Dtl_Arr[5] = StringUtilities.MBString.Str_Fmt_Cur((100 * Ytd_Amt) / Tot_Ytd_Amt);
				    }
				    else
				    {
					    Tmp_Dtl_Arr[5] = " 0.00";
				    }

				    // Both total formulas start empty and are filled by ref by
				    // Print_Comparitive_Income_Statement_Totals, so rows printed before its first
				    // call carry no formulas. Later rows get an IF that repeats the rule above:
				    // 100 × amount ÷ total, rounded to 2 places, when the total exceeds 1, and 0
				    // otherwise.
				    string mRowTotalFormulas = "";
				    string mPrdAmtValue = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
				    string mYtdAmtValue = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;
				    if (mPrdTotalAmountFormula.Length>0)
				    {
					    // CHR167 marks a field reference inside the formula, CHR164 joins the
					    // column name to its formula, and CHR177 separates the two entries.
					    mRowTotalFormulas = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + mPrdTotalAmountFormula+ ">1,ROUND((100*" + mPrdAmtValue + ")/" + mPrdTotalAmountFormula+ ",2),0)";
				    }
				    if (mYtdTotalAmountFormula.Length>0)
				    {
					    mRowTotalFormulas += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + mYtdTotalAmountFormula+ ">1,ROUND((100*" + mYtdAmtValue + ")/" + mYtdTotalAmountFormula+ ",2),0)";
				    }
				    // The first list names the columns filled in order from Tmp_Dtl_Arr slots 1 to
				    // 5. The second names the columns that take totals and formulas.
				    ReportUtilities.Rpt_Usg_Str(oStdCon, "lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[2], Tmp_Dtl_Arr, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", mRowTotalFormulas);

				    // The period-column drill-down selects ledger transactions whose actprd lies
				    // between the two selections and that belong to this row's recnum.
				    mDrillReportSQL = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 + 
					    " And lgract.recnum = " +
					    Rec_Set[1].Trim();

				    // Dtl_Txt is located once for the row just printed and serves both drill-down
				    // calls. Dtl_Nxt_Lin goes by ref, so each call starts where the last one left
				    // off.
				    Dtl_Txt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Rpt_Hdr, ref Dtl_Nxt_Lin);
				    ReportUtilities.CodedReportMiracleWorker(RptLns[2], Dtl_Txt, mDrillDownController, ref Dtl_Nxt_Lin, "", "lgract*prdamt", mDrillReportRPF, mDrillReportSQL, true);

				    // The year-to-date drill-down starts at period 1 of Beg_Yr through
				    // Rng1_Sub_Ttl instead of at the first selection.
				    mDrillReportSQL = "lgrtrn.actprd Between " + Rng1_Sub_Ttl + " And " + ReportObjects.PeriodYearSelection2 +
					    " And lgract.recnum = " +
					    Rec_Set[1].Trim();
				    ReportUtilities.CodedReportMiracleWorker(RptLns[2], Dtl_Txt, mDrillDownController, ref Dtl_Nxt_Lin, "", "lgract*ytdamt", mDrillReportRPF, mDrillReportSQL, true);
			    }
		    }
		    // Runs for every type, even one with no shown rows. It gets all per-type totals plus
		    // the type-11 divisors and fills the formula strings used by rows printed after it.
		    Print_Comparitive_Income_Statement_Totals(oStdCon, Tot_Prd_Arr, Tot_Ytd_Arr, InActiveTotal, Act_Typ[Rpt_Cnt], GlobalValues.RptCk1, Sub_Ttl, Disp_Cnt, Tot_Prd_Amt, Tot_Ytd_Amt, RptLns, GlobalValues.RptHdr, ref Rpt_Hdr, ref Hdr_Lns, mDrillRowLine, mDollarValue, ref mPrdTotalAmountFormula, ref mYtdTotalAmountFormula);
	    }

	    // Closes the report once all seven types have printed.
	    ReportUtilities.Rpt_End_Rpt(oStdCon, ref Rpt_Hdr);

                }

            }
            catch (CustomErrorException ex)
            {
                // These two exception types are logged and rethrown as they are.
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
                // Any other exception is logged and replaced by a CustomErrorException that names
                // the report and keeps the original message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt02030031. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt02030032(string[] RptLns)
        {
            Rpt02030032(RptLns, null);
        }

        /// <summary>
        /// Both columns cover Beg_Prd to End_Prd: the first in the selected year, the second one
        /// year earlier. Each column shows percentages of its own year's type-11 total, and the
        /// periods can also come from a drill-down filter.
        /// </summary>
        public static void Rpt02030032(string[] RptLns, Controller drillDownController)
        {
            string[] Rec_Set = new string[0];

            try
            {
                using (NorveTor.SQL.Connection oStdCon = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
	                int[] Act_Typ = new int[8];
	                bool Disp_Cnt = false;
	                string Rpt_All=String.Empty, Rpt_Whr=String.Empty, Rpt_Fld=String.Empty;
	                int Beg_Prd=0, End_Prd=0;
	                string Rpt_Hdr=String.Empty, Rpt_Lin=String.Empty;
	                string Hdr_Txt=String.Empty;
	                int Hdr_Lns=0;
	                string Rec_Txt=String.Empty;
	                int Act_Typ2=0;
	                decimal Tot_Prd_Amt=0;
	                decimal Tot_Ytd_Amt=0;
	                int Count1=0;
	                decimal Prd_Amt=0;
	                decimal Ytd_Amt=0;
	                string Dtl_Txt=String.Empty;
	                int Dtl_Nxt_Lin=0;
	                string mDrillReportSQL=String.Empty;
	                mDrillDownController = drillDownController;
	                mDrillReportRPF = "02040021.RPF";
	                string mPrdTotalAmountFormula=String.Empty;
	                string mYtdTotalAmountFormula=String.Empty;

    	// These take the years of the two selections, read either from the screen or from the
    	// drill-down filter.
    	int Year_Fld1 = 0;
    	int Year_Fld2 = 0;

	    Disp_Cnt = false;

	    Rpt_All = GlobalValues.AllFld;
	    Rpt_All += ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.endbal";

	    Rpt_Fld = StandardReports.Rpt_Fld_Clc();
	    Rpt_Whr = StandardReports.Rpt_Whr_Fld();
	    Rpt_All += Rpt_Fld + Rpt_Whr;

	    if (StandardReports.Rpt_Chk_Scr(ref Rpt_All) == -1)
	    {
		    PrintingUtilities.PrintingStopLight.IsRed = true;
		    return;
	    }

	    decimal[] Tot_Prd_Arr = new decimal[18];
	    decimal[] Tot_Ytd_Arr = new decimal[18];
	    bool[] InActiveTotal = new bool[18];
	    string[] Tmp_Dtl_Arr = new string[21];
	    string[] Sub_Ttl = new string[2];
	    string[] mDrillRowLine = new string[18];
	    string[] mDollarValue = new string[18];
	    for (int ki = 0; ki < mDrillRowLine.Length; ki++)
	    {
		    mDrillRowLine[ki] = string.Empty;
		    mDollarValue[ki] = string.Empty;
	    }
    	

	    // Outside a drill-down, the periods come from the screen selections and are checked as in
	    // Rpt02030031. Inside one, those checks are skipped and the periods come from
	    // GlobalValues.RepWhr.
	    if (!DDManager.IsDrillDownInEffect())
	    {
		    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
		    {
			    return;
		    }
    		
		    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Beg_Prd, out Year_Fld1);
		    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out End_Prd, out Year_Fld2);
    		
		    if (!StandardReports.IsReportSingleYearSelectionCriteria(Year_Fld1, Year_Fld2))
		    {
			    return;
		    }
	    }
	    else
	    {

		    string DrillDownFilter = GlobalValues.RepWhr;
    		
		    // The filter is parsed as "... BETWEEN start AND end ...". The text from 8 characters
		    // after BETWEEN up to the first AND gives the start. The text after that AND, cut at
		    // any later AND, gives the end, so "x Between A And B And y" yields "A " and " B ".
		    if (DrillDownFilter.ToUpper().IndexOf("AND") >= 0)
		    {
			    string PeriodLimits = DrillDownFilter.Substring(DrillDownFilter.ToUpper().IndexOf("BETWEEN") + 8);
			    PeriodLimits = PeriodLimits.Substring(0, PeriodLimits.ToUpper().IndexOf("AND"));
			    ReportUtilities.GetPeriodAndYearFromCriteria(PeriodLimits, out Beg_Prd, out Year_Fld1);
			    // Writing the parsed values back into the selections lets the drill-down SQL built
			    // below use the same range.
			    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(Beg_Prd, Year_Fld1);

			    PeriodLimits = DrillDownFilter.Substring(DrillDownFilter.ToUpper().IndexOf("AND") + 3);
			    if (PeriodLimits.ToUpper().Contains("AND"))
			    {
				    PeriodLimits = PeriodLimits.Substring(0, PeriodLimits.ToUpper().IndexOf("AND"));
			    }
			    ReportUtilities.GetPeriodAndYearFromCriteria(PeriodLimits, out End_Prd, out Year_Fld2);
			    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(End_Prd, Year_Fld2);
		    }
		    else
		    {
			    // With no AND in the filter, the report covers periods 1 to 12 of the current
			    // fiscal year.
			    Year_Fld1 = ReportUtilities.GetCurrentFiscalYear();
			    Year_Fld2 = Year_Fld1;
			    Beg_Prd = 1;
			    End_Prd = 12;
			    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
			    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
		    }

		    GlobalValues.RepSel = "Period " + ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1) + " to " + ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection2);
		    // A drill-down run always hides zero rows (RptCk1 = 1) and shows cents without
		    // rounding (RptCk2 = 0), whatever the screen held.
		    GlobalValues.RptCk1 = 1;
		    GlobalValues.RptCk2 = 0;
	    }

	    if (GlobalValues.RptCk2 == 0)
	    {
		    Disp_Cnt = true;
	    }
	    else
	    {
		    ReportUtilities.SetDollarRounding(true);
	    }

	    GlobalValues.RepSel = string.Empty;
	    // Builds the subtitle from the periods and years now in effect, whichever way they were
	    // chosen.
	    Income_Statement_Reporting_Period(Beg_Prd, End_Prd, Year_Fld1, Year_Fld2, ref GlobalValues.RepSel);

	    Rpt_Hdr = GlobalValues.RptHdr;
	    Hdr_Txt = GlobalValues.RptHdr;

	    while (Hdr_Txt.Length > 0)
	    {
		    Hdr_Lns = (int)(Hdr_Lns + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr_Txt, "\t")));
		    Rpt_Lin = StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr_Txt, GlobalValues.CrtLnf);
	    }

	    Rec_Txt = "recnum,lngnme,inactv";

	    // The first pass sums both years for each type before anything prints, because the
	    // percentages need both type-11 totals.
	    for (int Sec_Cnt = 11; Sec_Cnt <= 17; Sec_Cnt++)
	    {
		    Act_Typ2 = Sec_Cnt;

		    Rec_Set = new string[4];
		    String sqlRecSetExpr114 = "Select " + Rec_Txt + " FROM LgrAct Where acttyp = " + Act_Typ2 + " Order By Recnum";
		    DataAccess.RowData Rec_Table115 = oStdCon.ReadData(sqlRecSetExpr114);
		    List<String> Fld_Data116 = Rec_Table115.GetFieldData();
		    foreach (string rec in Fld_Data116)
		    {
			    Rec_Set = StringUtilities.MBString.ConvertToStringArray(rec);
			    Prd_Amt = new decimal();
			    Ytd_Amt = new decimal();

			    Prd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), Beg_Prd, End_Prd, Year_Fld1, Year_Fld2);
			    // The second column keeps the same periods but lowers both year numbers by one, so
			    // periods 3 to 5 of year Y pair with periods 3 to 5 of year Y-1.
			    Ytd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), Beg_Prd, End_Prd, Year_Fld1 - 1, Year_Fld2 - 1);
			    if (GlobalValues.RptCk2 == 1)
			    {
				    Prd_Amt = NumberUtilities.MBNumber.Rnd_Num(Prd_Amt, 0);
				    Ytd_Amt = NumberUtilities.MBNumber.Rnd_Num(Ytd_Amt, 0);
			    }

			    Tot_Prd_Arr[Sec_Cnt] = Tot_Prd_Arr[Sec_Cnt] + Prd_Amt;
			    Tot_Ytd_Arr[Sec_Cnt] = Tot_Ytd_Arr[Sec_Cnt] + Ytd_Amt;

			    bool Ck_Inact = StringUtilities.MBString.Str_Num_Val(Rec_Set[3]) == 1;
			    if (!Ck_Inact)
			    {
				    InActiveTotal[Sec_Cnt] = true;
			    }
		    }
	    }
    	
	    // The type-11 total of each year is the divisor for that year's column only.
	    Tot_Prd_Amt = Tot_Prd_Arr[11];
	    Tot_Ytd_Amt = Tot_Ytd_Arr[11];

	    Populate_Account_Type_Array(Act_Typ);

	    for (int Rpt_Cnt = 1; Rpt_Cnt <= 7; Rpt_Cnt++)
	    {
		    Sub_Ttl[1] = Get_Account_Type_Description(Act_Typ[Rpt_Cnt]);
		    Rec_Txt = "recnum,lngnme,inactv";

		    Act_Typ2 = Act_Typ[Rpt_Cnt];
		    Rec_Set = new string[4];
		    String sqlRecSetExpr201 = "Select " + Rec_Txt + "  FROM LgrAct Where acttyp = " + Act_Typ2 + " Order By Recnum";
		    DataAccess.RowData Rec_Table202 = oStdCon.ReadData(sqlRecSetExpr201);
		    List<String> Fld_Data203 = Rec_Table202.GetFieldData();

		    Count1 = 0;
		    foreach (string rec in Fld_Data203)
		    {
			    Rec_Set = StringUtilities.MBString.ConvertToStringArray(rec);
			    Tmp_Dtl_Arr[1] = Rec_Set[2];
			    Prd_Amt = new decimal();
			    Ytd_Amt = new decimal();

			    Prd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), Beg_Prd, End_Prd, Year_Fld1, Year_Fld2);
			    Ytd_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), Beg_Prd, End_Prd, Year_Fld1 - 1, Year_Fld2 - 1);

			    if (GlobalValues.RptCk2 == 1)
			    {
				    Prd_Amt = NumberUtilities.MBNumber.Rnd_Num(Prd_Amt, 0);
				    Ytd_Amt = NumberUtilities.MBNumber.Rnd_Num(Ytd_Amt, 0);
			    }

			    bool Ck_Inact = StringUtilities.MBString.Str_Num_Val(Rec_Set[3]) == 1;
			    if (!Ck_Inact)
			    {
				    InActiveTotal[Act_Typ[Rpt_Cnt]] = true;
			    }

			    // Same visibility rule as the other reports, tested on the current-year and
			    // prior-year amounts.
			    if (Math.Abs(Prd_Amt) >= .005M || Math.Abs(Ytd_Amt) >= .005M || (GlobalValues.RptCk1 == 0 && !Ck_Inact))
			    {
				    if (Count1 == 0)
				    {
					    ReportUtilities.Rpt_Wid_Orp(oStdCon, "1,7,2", RptLns, GlobalValues.RptHdr, ref Rpt_Hdr, ref Hdr_Lns);
					    ReportUtilities.Rpt_Usg_Str(oStdCon, "lgract*acttyp", RptLns[1], Sub_Ttl, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr, PageObject.eRowType.AddAndLine);
					    ReportUtilities.Rpt_Usg_Str(oStdCon, "", RptLns[7], Sub_Ttl, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr);

					    Count1 = -1;
				    }

				    Tmp_Dtl_Arr[2] = Format_Dollar(Prd_Amt, Disp_Cnt, false);

				    if (Math.Abs(Tot_Prd_Amt) > 1)
				    {
					    Tmp_Dtl_Arr[3] = StringUtilities.MBString.Str_Fmt_Cur((100 * Prd_Amt) / Tot_Prd_Amt);
				    }
				    else
				    {
					    Tmp_Dtl_Arr[3] = " 0.00";
				    }

				    Tmp_Dtl_Arr[4] = Format_Dollar(Ytd_Amt, Disp_Cnt, false);

				    if (Math.Abs(Tot_Ytd_Amt) > 1)
				    {
					    Tmp_Dtl_Arr[5] = StringUtilities.MBString.Str_Fmt_Cur((100 * Ytd_Amt) / Tot_Ytd_Amt);
				    }
				    else
				    {
					    Tmp_Dtl_Arr[5] = " 0.00";
				    }

				    string mRowTotalFormulas = "";
				    string mPrdAmtValue = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
				    string mYtdAmtValue = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;
				    if (mPrdTotalAmountFormula.Length>0)
				    {
					    mRowTotalFormulas = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + mPrdTotalAmountFormula+ ">1,ROUND((100*" + mPrdAmtValue + ")/" + mPrdTotalAmountFormula+ ",2),0)";
				    }
				    if (mYtdTotalAmountFormula.Length>0)
				    {
					    mRowTotalFormulas += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + mYtdTotalAmountFormula+ ">1,ROUND((100*" + mYtdAmtValue + ")/" + mYtdTotalAmountFormula+ ",2),0)";
				    }
				    ReportUtilities.Rpt_Usg_Str(oStdCon, "lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[2], Tmp_Dtl_Arr, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", mRowTotalFormulas);

				    // Only the current-year column gets a drill-down link, using the selections,
				    // which a drill-down run rewrote from the parsed filter. The prior-year cell
				    // has none.
				    mDrillReportSQL = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 +
					    " And lgract.recnum = " +
					    Rec_Set[1].Trim();

				    Dtl_Txt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Rpt_Hdr, ref Dtl_Nxt_Lin);
				    ReportUtilities.CodedReportMiracleWorker(RptLns[2], Dtl_Txt, mDrillDownController, ref Dtl_Nxt_Lin, "", "lgract*prdamt", mDrillReportRPF, mDrillReportSQL, false);
			    }
		    }
		    // Prints the type totals and refreshes the formula strings for the rows of later
		    // types.
		    Print_Comparitive_Income_Statement_Totals(oStdCon, Tot_Prd_Arr, Tot_Ytd_Arr, InActiveTotal, Act_Typ[Rpt_Cnt], GlobalValues.RptCk1, Sub_Ttl, Disp_Cnt, Tot_Prd_Amt, Tot_Ytd_Amt, RptLns, GlobalValues.RptHdr, ref Rpt_Hdr, ref Hdr_Lns, mDrillRowLine, mDollarValue, ref mPrdTotalAmountFormula, ref mYtdTotalAmountFormula);
	    }
	    ReportUtilities.Rpt_End_Rpt(oStdCon, ref Rpt_Hdr);

                }

            }
            catch (CustomErrorException ex)
            {
                // These two exception types are logged and rethrown unchanged, and anything else
                // is wrapped with the report name.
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
                throw new CustomErrorException("Error in Rpt02030032. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt02030033(string[] RptLns)
        {
            Rpt02030033(RptLns, null);
        }

        /// <summary>
        /// Comparative year-to-date income statement: the first amount column holds periods 1 to
        /// the ending period of the selected year, the second the same periods of the prior year,
        /// each with its percentage of that year's income (type 11), in the layout of the
        /// comparative statement (Rpt02030032).
        /// </summary>
        public static void Rpt02030033(string[] RptLns, Controller drillDownController)
        {
            try
            {
                using (NorveTor.SQL.Connection oStdCon = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    int[] Act_Typ = new int[8];
                    bool Disp_Cnt = false;
                    int Beg_Prd = 0, End_Prd = 0, Year_Fld1 = 0, Year_Fld2 = 0;
                    string Rpt_Hdr, Hdr_Txt, Dtl_Txt, mDrillReportSQL;
                    int Hdr_Lns = 0;
                    int Dtl_Nxt_Lin = 0;
                    mDrillDownController = drillDownController;
                    mDrillReportRPF = "02040021.RPF";
                    string mPrdTotalAmountFormula = String.Empty;
                    string mYtdTotalAmountFormula = String.Empty;

                    // Uses the same screen, period and single-year checks as Rpt02030031, each of
                    // which ends the report early on failure.
                    string Rpt_All = GlobalValues.AllFld + ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.endbal";
                    Rpt_All += StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();
                    if (StandardReports.Rpt_Chk_Scr(ref Rpt_All) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Beg_Prd, out Year_Fld1);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out End_Prd, out Year_Fld2);
                    if (!StandardReports.IsReportSingleYearSelectionCriteria(Year_Fld1, Year_Fld2))
                    {
                        return;
                    }
                    // Year to date: from period 1 of the year, whatever the beginning period.
                    string Rng1_Sub_Ttl = ReportUtilities.SetPeriodYearSelection(1, Year_Fld1);

                    // RptCk2 chooses between cents (Disp_Cnt) and whole dollars. In whole-dollar
                    // mode, each amount is rounded before it goes into the totals.
                    if (GlobalValues.RptCk2 == 0)
                    {
                        Disp_Cnt = true;
                    }
                    else
                    {
                        ReportUtilities.SetDollarRounding(true);
                    }

                    // The current-year and last-year totals are indexed directly by type, so slots
                    // 11 to 17 are used.
                    decimal[] Tot_Cur_Arr = new decimal[18];
                    decimal[] Tot_Lst_Arr = new decimal[18];
                    bool[] InActiveTotal = new bool[18];
                    string[] Tmp_Dtl_Arr = new string[21];
                    string[] Sub_Ttl = new string[2];
                    string[] mDrillRowLine = new string[18];
                    string[] mDollarValue = new string[18];
                    for (int ki = 0; ki < mDrillRowLine.Length; ki++)
                    {
                        mDrillRowLine[ki] = string.Empty;
                        mDollarValue[ki] = string.Empty;
                    }

                    GlobalValues.RepSel = string.Empty;
                    // The subtitle always starts at period 1, matching the year-to-date columns
                    // even when Beg_Prd is later.
                    Income_Statement_Reporting_Period(1, End_Prd, Year_Fld1, Year_Fld2, ref GlobalValues.RepSel);

                    Rpt_Hdr = GlobalValues.RptHdr;
                    Hdr_Txt = GlobalValues.RptHdr;
                    // Sums the header's tab-delimited line values into Hdr_Lns, consuming the
                    // header copy line by line up to CrtLnf.
                    while (Hdr_Txt.Length > 0)
                    {
                        Hdr_Lns = (int)(Hdr_Lns + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr_Txt, "\t")));
                        StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr_Txt, GlobalValues.CrtLnf);
                    }

                    // Accounts of each type 11 to 17 with this year's and last year's amounts; the
                    // totals are summed first, since every percentage divides by the income total.
                    var accounts = new Dictionary<int, List<string[]>>();
                    for (int Sec_Cnt = 11; Sec_Cnt <= 17; Sec_Cnt++)
                    {
                        // For each account in recnum order, each type's list stores recnum,
                        // lngnme, inactv and both amounts, so the print pass does not query
                        // balances again.
                        accounts[Sec_Cnt] = new List<string[]>();
                        foreach (string rec in oStdCon.ReadData("Select recnum,lngnme,inactv FROM LgrAct Where acttyp = " + Sec_Cnt + " Order By Recnum").GetFieldData())
                        {
                            string[] Rec_Set = StringUtilities.MBString.ConvertToStringArray(rec);
                            decimal Cur_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), 1, End_Prd, Year_Fld1, Year_Fld2);
                            // Last year's figure covers periods 1 to End_Prd with both year
                            // numbers lowered by one.
                            decimal Lst_Amt = AccumulateAccountEndingBalance(oStdCon, StringUtilities.MBString.Str_Num_Val(Rec_Set[1]), 1, End_Prd, Year_Fld1 - 1, Year_Fld2 - 1);
                            if (GlobalValues.RptCk2 == 1)
                            {
                                Cur_Amt = NumberUtilities.MBNumber.Rnd_Num(Cur_Amt, 0);
                                Lst_Amt = NumberUtilities.MBNumber.Rnd_Num(Lst_Amt, 0);
                            }
                            Tot_Cur_Arr[Sec_Cnt] += Cur_Amt;
                            Tot_Lst_Arr[Sec_Cnt] += Lst_Amt;
                            // As in the other reports, one account of the type with inactv other
                            // than 1 is enough to set InActiveTotal.
                            if (StringUtilities.MBString.Str_Num_Val(Rec_Set[3]) != 1)
                            {
                                InActiveTotal[Sec_Cnt] = true;
                            }
                            // Amounts are stored with ToString and read back with decimal.Parse,
                            // both under the current culture.
                            accounts[Sec_Cnt].Add(new string[] { Rec_Set[1], Rec_Set[2], Rec_Set[3], Cur_Amt.ToString(), Lst_Amt.ToString() });
                        }
                    }
                    decimal Tot_Cur_Amt = Tot_Cur_Arr[11];
                    decimal Tot_Lst_Amt = Tot_Lst_Arr[11];

                    Populate_Account_Type_Array(Act_Typ);
                    for (int Rpt_Cnt = 1; Rpt_Cnt <= 7; Rpt_Cnt++)
                    {
                        Sub_Ttl[1] = Get_Account_Type_Description(Act_Typ[Rpt_Cnt]);
                        int Count1 = 0;
                        // The dictionary only has keys 11 to 17, so every Act_Typ slot must hold
                        // one of them. Any other value throws, and the general catch wraps that
                        // exception.
                        foreach (string[] account in accounts[Act_Typ[Rpt_Cnt]])
                        {
                            decimal Cur_Amt = decimal.Parse(account[3]);
                            decimal Lst_Amt = decimal.Parse(account[4]);
                            bool Ck_Inact = StringUtilities.MBString.Str_Num_Val(account[2]) == 1;
                            // A row prints when either year's amount is at least half a cent in
                            // size, or when RptCk1 is 0 and the account's inactv is not 1.
                            if (Math.Abs(Cur_Amt) >= .005M || Math.Abs(Lst_Amt) >= .005M || (GlobalValues.RptCk1 == 0 && !Ck_Inact))
                            {
                                if (Count1 == 0)
                                {
                                    ReportUtilities.Rpt_Wid_Orp(oStdCon, "1,7,2", RptLns, GlobalValues.RptHdr, ref Rpt_Hdr, ref Hdr_Lns);
                                    ReportUtilities.Rpt_Usg_Str(oStdCon, "lgract*acttyp", RptLns[1], Sub_Ttl, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr, PageObject.eRowType.AddAndLine);
                                    ReportUtilities.Rpt_Usg_Str(oStdCon, "", RptLns[7], Sub_Ttl, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr);
                                    Count1 = -1;
                                }
                                Tmp_Dtl_Arr[1] = account[1];
                                Tmp_Dtl_Arr[2] = Format_Dollar(Cur_Amt, Disp_Cnt, false);
                                // Each year's amount is divided by that year's type-11 total, so
                                // 300 of 1,200 prints 25. A total at most 1 in size prints "
                                // 0.00".
                                Tmp_Dtl_Arr[3] = Math.Abs(Tot_Cur_Amt) > 1 ? StringUtilities.MBString.Str_Fmt_Cur((100 * Cur_Amt) / Tot_Cur_Amt) : " 0.00";
                                Tmp_Dtl_Arr[4] = Format_Dollar(Lst_Amt, Disp_Cnt, false);
                                Tmp_Dtl_Arr[5] = Math.Abs(Tot_Lst_Amt) > 1 ? StringUtilities.MBString.Str_Fmt_Cur((100 * Lst_Amt) / Tot_Lst_Amt) : " 0.00";

                                string mRowTotalFormulas = "";
                                string mPrdAmtValue = GlobalValues.CHR167 + "lgract*prdamt" + GlobalValues.CHR167;
                                string mYtdAmtValue = GlobalValues.CHR167 + "lgract*ytdamt" + GlobalValues.CHR167;
                                // The formula strings come by ref from the totals routine, so rows
                                // of the first type printed carry none. Each formula mirrors the
                                // percentage rule with rounding to 2 places.
                                if (mPrdTotalAmountFormula.Length > 0)
                                {
                                    mRowTotalFormulas = "lgract*prdprc" + GlobalValues.CHR164 + "IF(" + mPrdTotalAmountFormula + ">1,ROUND((100*" + mPrdAmtValue + ")/" + mPrdTotalAmountFormula + ",2),0)";
                                }
                                if (mYtdTotalAmountFormula.Length > 0)
                                {
                                    mRowTotalFormulas += GlobalValues.CHR177 + "lgract*ytdprc" + GlobalValues.CHR164 + "IF(" + mYtdTotalAmountFormula + ">1,ROUND((100*" + mYtdAmtValue + ")/" + mYtdTotalAmountFormula + ",2),0)";
                                }
                                ReportUtilities.Rpt_Usg_Str(oStdCon, "lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[2], Tmp_Dtl_Arr, ref Rpt_Hdr, ref Hdr_Lns, ref GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", mRowTotalFormulas);

                                // This year's column drills to its year-to-date ledger lines.
                                mDrillReportSQL = "lgrtrn.actprd Between " + Rng1_Sub_Ttl + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum = " + account[0].Trim();
                                // Locates the detail rows just printed so the drill-down link
                                // attaches to this account's row.
                                Dtl_Txt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Rpt_Hdr, ref Dtl_Nxt_Lin);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], Dtl_Txt, mDrillDownController, ref Dtl_Nxt_Lin, "", "lgract*prdamt", mDrillReportRPF, mDrillReportSQL, false);
                            }
                        }
                        // Prints the type totals from the cached sums and updates the formula
                        // strings for the rows that follow.
                        Print_Comparitive_Income_Statement_Totals(oStdCon, Tot_Cur_Arr, Tot_Lst_Arr, InActiveTotal, Act_Typ[Rpt_Cnt], GlobalValues.RptCk1, Sub_Ttl, Disp_Cnt, Tot_Cur_Amt, Tot_Lst_Amt, RptLns, GlobalValues.RptHdr, ref Rpt_Hdr, ref Hdr_Lns, mDrillRowLine, mDollarValue, ref mPrdTotalAmountFormula, ref mYtdTotalAmountFormula);
                    }
                    ReportUtilities.Rpt_End_Rpt(oStdCon, ref Rpt_Hdr);
                }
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
                // Exceptions other than the two custom types are logged and wrapped with the
                // report name and the original message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt02030033. " + ex.Message);
            }
        }
    }
}
