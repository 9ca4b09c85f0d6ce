/*
 * Reads change-order, subcontract, job-cost and payroll amounts for drill-down reports, and prints
 * ledger-account reports for the DrillDownReports class. Each private reader builds a SQL select
 * on job and cost code, often narrowed by phase. It opens the select with Dbs_Opn_Qry and steps
 * through rows with Dbs_Nxt_Qry while the call returns nonzero. It then closes it with
 * Dbs_Cls_Qry, adding parsed amounts into ref totals and tab-separated detail lines ended by
 * GlobalValues.CrtLnf. Shorter overloads pass throwaway locals for the totals and text they don't
 * need, and delegate to the fullest version. When GlobalValues.IsCanadaVersion is set, the
 * subcontract readers also add provincial sales tax from ProjectManagementReports.GetPST.
 */
namespace ZalriRix.Reporting
{
	using System;
	using System.Windows.Forms;
	using ZalriRix.ReportManager;
	using ZalriRix.DB;
	using ZalriRix.DateUtilities;
	using ZalriRix.DrillDown;
	using ZalriRix.NumberUtilities;
	using ZalriRix.PrintingUtilities;
	using ZalriRix.PathUtilities;
	using ZalriRix.StringUtilities;
	using ZalriRix.FileUtilities;

	public partial class DrillDownReports
	{
		#region Local Methods

		#region Read_Change_Order_Amount_For_CostCode_CostType_StatusPassed - Reads the change order amount for a job, cost code, cost type, and status passed through.
		/// <summary>
		/// Sums sbcgln.bdgprc over change-order lines for one job, cost code and cost type. With
		/// onlyApprovedStatus only prmchg.status 1 counts; otherwise every status below 5 counts.
		/// Returns 0 when no row matches.
		/// </summary>
		private static decimal Read_Change_Order_Amount_For_CostCode_CostType_StatusPassed (decimal rptJob, decimal rptCstCde, int rptCstTyp, bool onlyApprovedStatus)
		{
			int curRecord = 0;
			int queryHandle = 0;
			decimal curChangeAmount = 0;

			string strFlds;
			string strQry;
			strFlds = "sbcgln.bdgprc";
			strQry = "Select " + strFlds + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + rptJob.ToString() + " And sbcgln.cstcde = " + rptCstCde.ToString ();
			strQry = strQry + " And sbcgln.csttyp = " + rptCstTyp.ToString();
			if (onlyApprovedStatus)
				strQry = strQry + " And prmchg.status = 1";
			else
				strQry = strQry + " And prmchg.status < 5";

			// Query values are read from index 1 upward in field order, so strChgInf[1] is bdgprc.
			string [] strChgInf = new string [2];
            string[] fldPtrs = new string[3];
            int[] widPtrs = new int[3];

            int qryReturn = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry, strChgInf, ref strFlds, ref curRecord, ref widPtrs, ref fldPtrs, ref queryHandle);
			while (qryReturn != 0)
			{
                curChangeAmount += MBString.Str_Num_Val(strChgInf[1]);

                qryReturn = CBFunctions.Dbs_Nxt_Qry(0, strChgInf, strFlds, curRecord, widPtrs, fldPtrs);
			}
			// Closing after the loop releases the query handle whether or not any rows were read.
			qryReturn = CBFunctions.Dbs_Cls_Qry(ref curRecord, fldPtrs);

			return curChangeAmount;
        }
		#endregion

		#region Read_Change_Order_Amount_For_CostCode - Reads change order amounts for a job based on a variety of factors.
		/// <summary>
		/// Totals change-order amounts for a job and cost code, optionally limited to one phase.
		/// curChangeAmount and curSubcontractChangeAmount are reset to zero first.
		/// subcontractChangePSTAmount and subcontractChangeLines are only added to, so callers must
		/// start them at zero and empty.
		/// </summary>
		private static void Read_Change_Order_Amount_For_CostCode (decimal rptJob, decimal rptCstCde, int intIncludeChanges, 
			ref decimal curChangeAmount, int intByPhase, decimal rptPhase, bool blnOnlyOpenStatus,
			ref decimal curSubcontractChangeAmount, ref decimal subcontractChangePSTAmount, ref string subcontractChangeLines)
		{
			int curRecord = 0;
			int queryHandle = 0;
			bool ok = false;

			curChangeAmount = 0;
            curSubcontractChangeAmount = 0;

            string strFlds;
            /*0*/strFlds = "sbcgln.bdgprc,prmchg.status,sbcgln.vndctc,prmchg.upgrde,sbcgln.vndnum,sbcgln.linref,prmchg.recnum,prmchg.chgnum,sbcgln.chgdte,sbcgln.dscrpt"; 

            // Statuses 5 and up are excluded in SQL; the loop then narrows further by status.
            string strQry = "Select " + strFlds + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum " + "Where prmchg.jobnum = " + rptJob + " And sbcgln.cstcde = " + rptCstCde + " And prmchg.status < 5";
			if (intByPhase == 1)
				strQry = strQry + " And prmchg.phsnum = " + rptPhase;

			// Slots 1 to 10 hold, in order: bdgprc, status, vndctc, upgrde, vndnum, linref,
			// recnum, chgnum, chgdte, dscrpt.
			string [] strChgInf = new string [11];
			string [] fldPtrs = new string[3];
			int [] widPtrs = new int[3];

			int qryReturn = CBFunctions.Dbs_Opn_Qry (0, DataFunctions.GetDataPath(), strQry, strChgInf, ref  strFlds, ref  curRecord, ref  widPtrs, ref  fldPtrs, ref  queryHandle);

			while (qryReturn != 0)
			{
				// ok marks a row that passed the status rules; only such rows can feed the
				// subcontract totals below.
				ok = false;

				//Verify that the change order is open or closed for the reporting criteria
				if (blnOnlyOpenStatus)
				{
					// Only status 1 qualifies here. ok is set even when the upgrde check below
					// leaves the amount out of curChangeAmount, so such a row can still reach the
					// subcontract totals.
					if (MBString.Str_Num_Val(strChgInf[2]) == 1)
					{
						ok = true;
						//Valid except that we don't want unapproved, uptrended change orders
						if (MBString.Str_Num_Val(strChgInf[4]) == 0)
							curChangeAmount += MBString.Str_Num_Val(strChgInf[1]);
					}
				}
				else
				{
					// Without the open-only filter, status 2 rows are dropped unless
					// intIncludeChanges is 1. For example, status 2 with intIncludeChanges 0 is
					// skipped, while status 3 is counted.
					if (intIncludeChanges == 1 || MBString.Str_Num_Val(strChgInf[2]) != 2)
					{
						ok = true;
						curChangeAmount += MBString.Str_Num_Val(strChgInf[1]);
					}
				}

				// A non-blank sbcgln.vndctc marks the line as tied to a subcontract, so its amount
				// also goes into curSubcontractChangeAmount.
				if (ok && strChgInf[3].Trim().Length > 0)
				{
					curSubcontractChangeAmount += MBString.Str_Num_Val(strChgInf[1]);
                    if (GlobalValues.IsCanadaVersion)
                    {
                        string txt = string.Empty;
                        // Status numbers map to labels for the detail line; any other value leaves
                        // the label empty.
                        switch ((int)MBString.Str_Num_Val(strChgInf[2]))
                        {
                            case 1: txt = "Approved"; break;
                            case 2: txt = "Open"; break;
                            case 3: txt = "Review"; break;
                            case 4: txt = "Disputed"; break;
                        }
                        // Each detail line holds recnum, chgnum, chgdte, dscrpt, the status label
                        // and the amount, tab-separated. An optional PST column is added below
                        // before the line break.
                        subcontractChangeLines += strChgInf[7] + "\t" + strChgInf[8] + "\t" + strChgInf[9] + "\t" + strChgInf[10] + "\t" + txt + "\t" + strChgInf[1];
                        if (strChgInf[6].Length > 0)
                        {
                            // Looks up the gstsbj and pstsbj flags from the sbcnln row whose
                            // linref equals this change line's linref; the result is split on tabs
                            // in that order.
                            string chgLinInf = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "sbcnln", "gstsbj,pstsbj", strChgInf[6], "linref");
                            bool gstSubject = MBString.Str_Nxt_Stx(ref chgLinInf, "\t").ToUpper() == "Y";
                            bool pstSubject = MBString.Str_Nxt_Stx(ref chgLinInf, "\t").ToUpper() == "Y";

                            // PST is added only for PST-subject lines, and goes into both the
                            // subcontract total and the separate PST total.
                            if (pstSubject)
                            {
                                decimal pstAmt = ProjectManagementReports.GetPST(MBString.Str_Num_Val(strChgInf[5]), MBString.Str_Num_Val(strChgInf[1]), gstSubject, pstSubject);
                                curSubcontractChangeAmount += pstAmt;
                                subcontractChangePSTAmount += pstAmt;
                                subcontractChangeLines += "\t" + pstAmt.ToString();
                            }
                        }
                        subcontractChangeLines += GlobalValues.CrtLnf;
					}
				}
				qryReturn = CBFunctions.Dbs_Nxt_Qry (0, strChgInf, strFlds, curRecord, widPtrs, fldPtrs);
			}

			qryReturn = CBFunctions.Dbs_Cls_Qry (ref curRecord, fldPtrs);

		}

        /// <summary>
        /// Overload for callers that need only curChangeAmount. Its eight arguments select the
        /// overload taking curSubcontractChangeAmount, which receives a discarded local.
        /// </summary>
        private static void Read_Change_Order_Amount_For_CostCode(decimal rptJob, decimal rptCstCde, int intIncludeChanges,
           ref decimal curChangeAmount, int intByPhase, decimal rptPhase, bool blnOnlyOpenStatus)
        {
            decimal curTotal = 0;
            Read_Change_Order_Amount_For_CostCode (rptJob, rptCstCde, intIncludeChanges, ref curChangeAmount, intByPhase,
               rptPhase, blnOnlyOpenStatus, ref curTotal);
            return;
        }

        /// <summary>
        /// Passes a zeroed PST total and empty detail text to the full version, so callers get only
        /// the change and subcontract change totals.
        /// </summary>
        private static void Read_Change_Order_Amount_For_CostCode(decimal rptJob, decimal rptCstCde, int intIncludeChanges,
        ref decimal curChangeAmount, int intByPhase, decimal rptPhase, bool blnOnlyOpenStatus,
        ref decimal curSubcontractChangeAmount)
        {
            decimal curTotal = 0;
            string strTotal = string.Empty;
            Read_Change_Order_Amount_For_CostCode(rptJob, rptCstCde, intIncludeChanges, ref curChangeAmount, intByPhase,
                rptPhase, blnOnlyOpenStatus, ref curSubcontractChangeAmount, ref curTotal, ref strTotal);
            return;
        }
        #endregion


        #region Read_Subcontract_Amount_For_CostCode
        /// <summary>
        /// Discards the PST total and detail lines; curSubcontractAmount still accumulates onto the
        /// caller's value.
        /// </summary>
        private static void Read_Subcontract_Amount_For_CostCode(decimal CurJob, decimal curCstCde, ref decimal curSubcontractAmount,
          int intByPhase, decimal curPhase)
        {
            decimal curTotal = 0;
            string strTotal = string.Empty;
            Read_Subcontract_Amount_For_CostCode(CurJob, curCstCde, ref curSubcontractAmount, intByPhase, curPhase,
               ref curTotal, ref strTotal);
            return;
        }
        /// <summary>
        /// Adds subcontract line amounts for a job and cost code from subcontracts whose status is
        /// not 2, optionally limited to a phase. Nothing is reset: curSubcontractAmount,
        /// subcontractPSTAmount and subcontractLines all build on what the caller passes in.
        /// </summary>
        private static void Read_Subcontract_Amount_For_CostCode(decimal CurJob, decimal curCstCde, ref decimal curSubcontractAmount,
			 int intByPhase, decimal curPhase, ref decimal subcontractPSTAmount, ref string subcontractLines)
		{
			string strFlds;
            int curRecord = 0;
            int queryHandle = 0;

            strFlds = "sbcnln.amount,subcon.vndnum,sbcnln.gstsbj,sbcnln.pstsbj,subcon.recnum,subcon.ctcnum,subcon.contyp";
            string strQry = "Select " + strFlds + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum Where subcon.jobnum = " + CurJob + " And subcon.status <> 2 And sbcnln.CstCde = " + curCstCde.ToString ();
			if (intByPhase == 1)
				strQry = strQry + " And subcon.phsnum = " + curPhase;

			// Slots 1 to 7 hold amount, vndnum, gstsbj, pstsbj, recnum, ctcnum, contyp.
			string [] strSubInf = new string [8];
			string [] fldPtrs = new string[3];
			int [] widPtrs = new int[3];

			int qryReturn = CBFunctions.Dbs_Opn_Qry (0, DataFunctions.GetDataPath(), strQry, strSubInf, ref  strFlds, ref  curRecord, ref  widPtrs, ref  fldPtrs, ref  queryHandle);
			while (qryReturn != 0)
			{
				curSubcontractAmount = curSubcontractAmount + MBString.Str_Num_Val(strSubInf[1]);
                // Detail line holds recnum, ctcnum, contyp and amount, tab-separated; a PST column
                // may follow before CrtLnf.
                subcontractLines += strSubInf[5] + "\t" + strSubInf[6] + "\t" + strSubInf[7] + "\t" + strSubInf[1];

                if (GlobalValues.IsCanadaVersion)
                {
                    // Tax flags come straight from the selected sbcnln columns rather than from a
                    // second lookup as in the change-order reader.
                    bool gstSubject = (strSubInf[3].ToUpper() == "Y");
                    bool pstSubject = (strSubInf[4].ToUpper() == "Y");

                    if (pstSubject)
                    {
                        decimal pstAmt = ProjectManagementReports.GetPST(MBString.Str_Num_Val(strSubInf[2]), MBString.Str_Num_Val(strSubInf[1]), gstSubject, pstSubject);
                        curSubcontractAmount += pstAmt;
                        subcontractPSTAmount += pstAmt;
                        subcontractLines += "\t" + pstAmt.ToString();
                    }
                }
                subcontractLines += GlobalValues.CrtLnf;
                qryReturn = CBFunctions.Dbs_Nxt_Qry(0, strSubInf, strFlds, curRecord, widPtrs, fldPtrs);
			}
            qryReturn = CBFunctions.Dbs_Cls_Qry(ref curRecord, fldPtrs);
			return;
        }
		#endregion

		#region Read_Subcontract_Job_Costs_For_CostCode
		/// <summary>
		/// Overload that drops the per-record cost text.
		/// </summary>
		private static void Read_Subcontract_Job_Costs_For_CostCode(decimal CurJob, decimal curCstCde, ref decimal curSubcontractCost, 
		int intByPhase, decimal curPhase)
		{
			string strTotal = "";
			Read_Subcontract_Job_Costs_For_CostCode (CurJob, curCstCde, ref curSubcontractCost, intByPhase, curPhase, ref strTotal);
		}


		/// <summary>
		/// Adds job-cost amounts with status 1 and a ledger record for a job and cost code,
		/// optionally by phase. strSubcontractCosts is cleared first, while curSubcontractCost
		/// builds on the caller's value.
		/// </summary>
		private static void Read_Subcontract_Job_Costs_For_CostCode(decimal CurJob, decimal curCstCde, ref decimal curSubcontractCost, 
			int intByPhase, decimal curPhase, ref string strSubcontractCosts)
		{
			int intRec = 0;			// Record Number in file
			int intQry = 0;			// Text Query Handle - 0 Is Open

			string strFlds = string.Empty;
			string strTmp = string.Empty;

			strSubcontractCosts = "";
			strFlds = "jobcst.cstamt,jobcst.lgrrec,jobcst.recnum";
			string strQry = "Select " + strFlds + " From jobcst Where jobnum = " + CurJob.ToString () + " And cstcde = " + curCstCde + " And status = 1 And lgrrec > 0";

			if (intByPhase == 1)
				strQry = strQry + " And phsnum = " + curPhase;

			// Slots 1 to 3 hold cstamt, lgrrec and recnum.
			string [] strSubInf = new string [4];
			string [] fldPtrs = new string[2];
			int [] widPtrs = new int[2];

			int qryReturn = CBFunctions.Dbs_Opn_Qry (0, DataFunctions.GetDataPath(), strQry, strSubInf, ref  strFlds, ref  intRec, ref  widPtrs, ref  fldPtrs, ref  intQry);
			while (qryReturn != 0)
			{
                // Reads ctcnum from the acpinv row with the same lgrrec. An empty result means no
                // such row with a ctcnum, and the cost is skipped.
                strTmp = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "acpinv", "ctcnum", strSubInf[2], "lgrrec");
				if (strTmp.Length > 0)
				{
					curSubcontractCost = curSubcontractCost + MBString.Str_Num_Val(strSubInf[1]);
                    // Each line holds ctcnum, the jobcst recnum and cstamt.
                    strSubcontractCosts = strSubcontractCosts + strTmp + "\t" + strSubInf[3] + "\t" + strSubInf[1] + GlobalValues.CrtLnf;
				}
                qryReturn = CBFunctions.Dbs_Nxt_Qry(0, strSubInf, strFlds, intRec, widPtrs, fldPtrs);
			}

            qryReturn = CBFunctions.Dbs_Cls_Qry(ref intRec, fldPtrs);

			return;
        }
		#endregion

		#region Read_Uncomputed_Payroll_For_Cost_Code
		/// <summary>
		/// Adds payroll cost for a job and cost code. Time-card lines on payroll records with
		/// status 1 go into curUncomputedPayroll, and daily payroll rows go into
		/// curUncomputedDailyPayroll. Both totals are added to, not reset.
		/// </summary>
		private static void Read_Uncomputed_Payroll_For_Cost_Code(decimal CurJob, decimal curCstCde, ref decimal curUncomputedPayroll, ref decimal curUncomputedDailyPayroll,
			int intByPhase, decimal curPhase)
		{
			int intRec = 0;			// Record Number in file
			int intQry = 0;			// Text Query Handle - 0 Is Open
			int intPayTyp;
			decimal decBrdnRte;			// Labor Burden Rate For Job

			// The burden rate is a percentage: a rate of 30 multiplies burdened amounts by 1.3.
			decBrdnRte = DDManager.GetLaborBurdenRate();
            string strFlds;
            strFlds = "tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces";
            string strQry = "Select " + strFlds + " From tmcdln,payrec,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum Where payrec.status = 1 And tmcdln.jobnum = " + (int)CurJob + " And tmcdln.cstcde = " + curCstCde;

			if (intByPhase == 1)
				strQry = strQry + " And tmcdln.PhsNum = " + curPhase;

			// Slots 1 to 6 hold cstcde, paytyp, hrswrk, payrte, pcerte, pieces.
			string [] strTimInf = new string [7];
			string [] fldPtrs = new string[3];
			int [] widPtrs = new int[3];

			int qryReturn = CBFunctions.Dbs_Opn_Qry (0, DataFunctions.GetDataPath(), strQry, strTimInf, ref  strFlds, ref  intRec, ref  widPtrs, ref  fldPtrs, ref  intQry);
			while (qryReturn != 0)
			{
                intPayTyp = (int)MBString.Str_Num_Val(strTimInf[2]);
				// Pay types outside 1 to 9 add nothing.
				switch (intPayTyp)
				{
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
                        // Hourly types add hours times rate, burdened. For example, 8 hours at 25
                        // with a 30 percent burden adds 8 * 25 * 1.3 = 260.
                        curUncomputedPayroll += MBString.Str_Num_Val(strTimInf[3]) * MBString.Str_Num_Val(strTimInf[4]) * (1 + (decBrdnRte / 100));
						break;

					case 7:
						// Piece work adds piece rate times pieces, burdened.
						curUncomputedPayroll = curUncomputedPayroll + (MBString.Str_Num_Val(strTimInf[5]) * MBString.Str_Num_Val(strTimInf[6])) * (1 + (decBrdnRte / 100));
						break;

					case 8:
                        // Type 8 adds the rate field as a flat amount with no burden; type 9 below
                        // adds it with burden.
                        curUncomputedPayroll += MBString.Str_Num_Val(strTimInf[4]);
						break;

					case 9:
                        curUncomputedPayroll += MBString.Str_Num_Val(strTimInf[4]) * (1 + (decBrdnRte / 100));
						break;
				}
                qryReturn = CBFunctions.Dbs_Nxt_Qry(0, strTimInf, strFlds, intRec, widPtrs, fldPtrs);
			}

            // The first query is closed before intRec and intQry are reused for the daily payroll
            // query.
            qryReturn = CBFunctions.Dbs_Cls_Qry(ref intRec, fldPtrs);

			//Loop through the daily payroll file looking for uncomputed payroll
			
            strFlds = "dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces";
            // Daily payroll rows have no payroll-record status filter, so every matching row
            // counts.
            strQry = "Select " + strFlds + " From dlypyr Where dlypyr.jobnum = " + CurJob + " And dlypyr.cstcde = " + curCstCde;

			if (intByPhase == 1)
				strQry = strQry + " And dlypyr.PhsNum = " + curPhase;
            string [] strDlyPyr = new string [7];
			string [] fldPtrs1 = new string[2];
			int [] widPtrs1 = new int[2];

            qryReturn = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry, strDlyPyr, ref strFlds, ref intRec, ref widPtrs1, ref fldPtrs1, ref intQry);
			while (qryReturn != 0)
			{
                intPayTyp = (int)MBString.Str_Num_Val(strDlyPyr[2]);
				switch (intPayTyp)
				{
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
						// Same pay-type rules as the time-card loop, with payhrs in place of
						// hrswrk.
						curUncomputedDailyPayroll = curUncomputedDailyPayroll + (MBString.Str_Num_Val(strDlyPyr[3]) * MBString.Str_Num_Val(strDlyPyr[4])) * (1 + (decBrdnRte / 100));
						break;

					case 7:
						curUncomputedDailyPayroll = curUncomputedDailyPayroll + (MBString.Str_Num_Val(strDlyPyr[5]) * MBString.Str_Num_Val(strDlyPyr[6])) * (1 + (decBrdnRte / 100));
						break;

					case 8:
                        curUncomputedDailyPayroll += MBString.Str_Num_Val(strDlyPyr[4]);
						break;

					case 9:
						curUncomputedDailyPayroll = curUncomputedDailyPayroll + MBString.Str_Num_Val(strDlyPyr[4]) * (1 + (decBrdnRte / 100));
						break;
				}
                qryReturn = CBFunctions.Dbs_Nxt_Qry(0, strDlyPyr, strFlds, intRec, widPtrs1, fldPtrs1);
			}
            qryReturn = CBFunctions.Dbs_Cls_Qry(ref intRec, fldPtrs1);

			return;
        }
		#endregion

		#endregion

		#region Reports

		#region Rpt70000102 - Other Accounts Report

		/// <summary>
		/// Other accounts report, printed with a per-account transaction drill-down.
		/// </summary>
		public static void Rpt70000102(string[] RptLns, DrillDown.Controller drillDownController) 
        {
			OtherAccounts(RptLns, drillDownController, false);
        }
        #endregion

        #region Rpt70000104 - Other Credit Card Accounts Report
        /// <summary>
        /// Credit-card variant: the same listing without the per-account transaction drill-down.
        /// </summary>
        public static void Rpt70000104(string[] RptLns, DrillDown.Controller drillDownController)
        {
            OtherAccounts(RptLns, drillDownController, true);
        }
        #endregion

        #region OtherAccounts - Prints a report of accounts not covered by other reports criteria.
        /// <summary>
        /// Prints each ledger account matching GlobalValues.RepWhr in recnum order with its ending
        /// balance, then a total line. RptLns[1] is the detail template, RptLns[2] is printed after
        /// the body and RptLns[3] shows the summed balance. Output builds up in rptPrn and is
        /// finished by Rpt_End_Rpt.
        /// </summary>
        private static void OtherAccounts(string[] RptLns, DrillDown.Controller drillDownController, bool isCreditCard)
		{
			string [] linVal = new string[3];
			string rptPrn = string.Empty;

			int lnCnt = 0;
			int detLnCnt = 0;
			string strFlds = string.Empty;
			string strQry = string.Empty;
			int curRecord = 0;
			int queryHandle = 0;
			string curPrd = string.Empty;
			string curYear = string.Empty;
			string prValue = string.Empty;
			
			decimal curBal = 0;

			string lastMonth = string.Empty;
			string lastYear = string.Empty;
			string lastDate = string.Empty;
			string strActNum = string.Empty;

			// Stored in the class-level field so the drill-down call below can use it.
			mDrillDownController = (DrillDown.Controller) drillDownController;

			// Builds lastDate, today moved back one month, as month, day and year joined together
			// for the #...# date literal in the drill-down filter.
			curPrd = MBDate.GetMonth(MBDate.CurDte());
			curYear = MBDate.GetYear(MBDate.CurDte());
			if (MBString.Str_Num_Val(curPrd) > 1)
			{
				lastMonth = (MBString.Str_Num_Val(curPrd) - 1).ToString();
				if (lastMonth.Length == 1)
					lastMonth = "0" + lastMonth;
				lastYear = curYear;
			}
			else
			{
				// Month 01 rolls back to month 12 of the previous year.
				lastMonth = "12";
				lastYear = (MBString.Str_Num_Val(curYear) - 1).ToString();
			}
			string lastDay = MBDate.GetDay(MBDate.CurDte());
			int daysInLastMonth = DateTime.DaysInMonth((int)MBString.Str_Num_Val(lastYear), (int)MBString.Str_Num_Val(lastMonth));
			// The day is clamped to the length of the earlier month; for example, day 31 of month
			// 03 in a non-leap year becomes day 28 of month 02.
			if (MBString.Str_Num_Val(lastDay) > daysInLastMonth)
				lastDay = daysInLastMonth.ToString();
			lastDate = lastMonth + lastDay + lastYear;


			//Setup the new query using the passed in where
			GlobalValues.RepSel = "";
			rptPrn = GlobalValues.RptHdr;

			//Determine the "Top Section" of the report
			prValue = GlobalValues.RptHdr;
			// Walks the header records, adding to lnCnt the numeric value Str_Nxt_Str(3, ...)
			// takes from each and skipping to the next CrtLnf, until prValue is used up.
			while (prValue.Length > 0)
			{
				lnCnt = lnCnt + (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref prValue, "\t"));
				MBString.Str_Nxt_Str(2, ref prValue, GlobalValues.CrtLnf);
			}

			//Now print the "Body" of the report
			strFlds = "recnum,shtnme,endbal";
			// GlobalValues.RepWhr is inserted as the where clause as it stands.
			strQry = "Select " + strFlds + " from lgract Where " + GlobalValues.RepWhr + " order by recnum";

			// Slots 1 to 3 hold recnum, shtnme and endbal.
			string [] lgrInf = new string [4];
			string [] fldPtrs = new string[2];
			int [] widPtrs = new int[2];
			int intRtn = CBFunctions.Dbs_Opn_Qry (0, DataFunctions.GetDataPath(), strQry, lgrInf, ref  strFlds, ref  curRecord, ref  widPtrs, ref  fldPtrs, ref  queryHandle);
			while (intRtn != 0)
			{
				// Lets the UI process input so a stop request can turn PrintingStopLight red
				// mid-report.
				Application.DoEvents();

				//See of the user's pressed stop
				if (PrintingStopLight.IsRed)
				{
					// On stop the query is closed before returning, and no total or report end is
					// printed.
					intRtn = CBFunctions.Dbs_Cls_Qry (ref  curRecord, fldPtrs);
					return;
				}

				// Parsing and re-printing recnum gives a plain number for the drill-down filter.
				strActNum = MBString.Str_Num_Val(lgrInf[1]).ToString();
				linVal[1] = lgrInf[1] + " - " + lgrInf[2];
				linVal[2] = lgrInf[3];
			
				// curBal sums endbal across all printed accounts for the total line.
				curBal = curBal + MBString.Str_Num_Val(lgrInf[3]);

				ReportUtilities.Rpt_Usg_Str ("lgract*actnum,lgract*balnce", RptLns[1], linVal, ref rptPrn, ref lnCnt, ref GlobalValues.RptHdr);
			
				if (!isCreditCard)
				{
					string botDetRow;
					// Gets the last detail row for this section; detLnCnt is passed by ref and
					// updated.
					botDetRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf,rptPrn, ref detLnCnt);		// Last Detailed Row For This Section
					//Now write the linked fields for the detail section
					string strWhr2;

                    // Linked transactions are this account's ledger lines dated on or after
                    // lastDate whose actprd is not zero.
                    strWhr2 = "lgtnln.lgract = " + strActNum + " and lgrtrn.trndte >= #" + lastDate + "# and lgrtrn.actprd <> 0";
					// Passes the detail template, last row, controller and filter, with report
					// file 02060031.RPF, to print the linked transactions under the account.
					ReportUtilities.CodedReportMiracleWorker (RptLns[1], botDetRow, mDrillDownController, ref detLnCnt, "", "lgract*actnum", "02060031.RPF", strWhr2, false);
				}

				intRtn = CBFunctions.Dbs_Nxt_Qry (0, lgrInf, strFlds, curRecord, widPtrs, fldPtrs);
			}
			intRtn = CBFunctions.Dbs_Cls_Qry (ref curRecord, fldPtrs);

			ReportUtilities.Rpt_Usg_Str ("", RptLns[2], linVal, ref rptPrn, ref lnCnt, ref GlobalValues.RptHdr);

			// linVal[1] is reused to carry the formatted grand total.
			linVal[1] = MBString.Str_Fmt_Num(curBal);
			ReportUtilities.Rpt_Usg_Str ("lgract*balnce", RptLns[3], linVal, ref rptPrn, ref lnCnt, ref GlobalValues.RptHdr);
			ReportUtilities.Rpt_End_Rpt (ref rptPrn);
		}
		#endregion

		#endregion

	}


}
