/*
 * Builds a per-job billing report from the job records that match the user's filter. For each job
 * it walks every cost code and sums three amounts from separate queries: the budget from prplin,
 * approved change amounts from pmcgln joined to prmchg, and billed amounts from jobcst. It prints
 * one row for each cost code with a nonzero total, then a job total row, then ends the report
 * section. State is shared through GlobalValues (header text, SQL, selection caption) and through
 * PrintingStopLight, which cancels the run. The second method forwards to an overload with a null
 * second argument.
 */
using System;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {
		#region Public Methods

        /// <summary>
        /// RptLns[1] is the detail-row layout and RptLns[2] and RptLns[3] are the total-row
        /// layouts.
        /// </summary>
        public static void Rpt03100831(String[] RptLns)
        {
            // Index 0 holds the total for the current cost code and indexes 1–9 hold per-cost-type
            // amounts. All three arrays are reallocated for each cost code.
            Decimal[] Recievables = new Decimal[10];
            Decimal[] Budgets = new Decimal[10];
            Decimal[] Contracts = new Decimal[10];
            // Query buffers passed by reference to Dbs_Opn_Qry. They are reallocated before each
            // query so no values carry over from the previous one.
            int[] QuerySize = new int[11];
            String[] QueryColumns = new String[4], QueryData = new String[11];
            // Job-level totals: [1] budget, [2] change, [3] billed, [4] balance. They are reset
            // for each job.
            Decimal[] GrandTotals = new Decimal[6];
            // Row values are 1-based; index 0 is never filled.
            String[] RptLnv = new String[11];
            String WkFlds = string.Empty;
            String RptFld = string.Empty;
            String WhrFld = string.Empty;
            String RptWhr = string.Empty;
            int RptCrt = 0;
            int RptWth = 0;
            int WrkSiz = 0;
            // qi is the open-query handle returned by Dbs_Opn_Qry and consumed by Dbs_Nxt_Qry and
            // Dbs_Cls_Qry.
            int qi = 0, RptSiz = 0, RptRst = 0;
            int RptChn = 0;
            String WrkFle = string.Empty, QryFld = string.Empty, QryFle = string.Empty;
            int WrkFil = 0;
            int WrkChn = 0, WkChn = 0;
            String CstWrk = string.Empty, JobWrk = string.Empty, CstQry = string.Empty;
            String WrkFlds = string.Empty;
            decimal CstCte = 0;
            int CstTyp = 0;
            String DataFld1 = string.Empty, DataFld2 = string.Empty;

            String PrnHdr = string.Empty;
            String RptHd1 = string.Empty, RptHd2 = string.Empty;
            String PctCalc = string.Empty;
            Decimal ChgPct;
            String CstDsc = string.Empty, CstQry1 = string.Empty, Buf = string.Empty, CstOrd = string.Empty;
            // Filled 1-based in the order of CstDsc: [1] is cdenme and [2] is recnum.
            String[] CstCds = new String[3];
            int CstLen = 0, CstNum = 0;
            int iii;
            int CstRca = 0;
            int ChgQrc = 0;
            Decimal ChgQuc = 0;

            try
            {

                // Get relevant report field info
                PrnHdr = GlobalValues.RptHdr;
                RptHd1 = GlobalValues.RptHdr;
                // Consumes RptHd1 one header line at a time and adds a numeric tab field from each
                // line to RptWth. The loop depends on Str_Nxt_Str shortening RptHd1 until it is
                // empty.
                while (RptHd1.Length > 0)
                {
                    RptWth = (int)(RptWth + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref RptHd1, "\t")));
                    // Keeps the full width so each job can restore RptWth before it prints.
                    RptCrt = RptWth;
					ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref RptHd1, GlobalValues.CrtLnf);
                }

				// The driving query returns only job record numbers; all other figures come from
				// the per-cost-code queries below.
				GlobalValues.RptSql = "Select timmat.recnum From timmat";
				
				//*******QUERY*******
                DataFld1 = ReportObjects.DataField1[1];
                DataFld2 = ReportObjects.DataField2[1];

                ReportObjects.DataField1[1] = "timmat.recnum";
                ReportObjects.DataField2[1] = "timmat.recnum";
                // Rpt_Whr_Rpt fills RptWhr with a filter on timmat.recnum. When RptWhr comes back
                // empty, the query selects every job.
                ReportUtilities.Rpt_Whr_Rpt("timmat.recnum", ref RptWhr);

                if (RptWhr != "")
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + RptWhr + " Order By timmat.recnum";
                }
                else
                {
                    GlobalValues.RptSql += " Order By timmat.recnum";
                }

                WkFlds = "timmat.recnum,cstcde.recnum,cstcde.cdenme";
                WkFlds += ",actrec.jobnme";
                // RptCk2 == 1 adds the user cost-type columns 6–9 and the other-cost columns to
                // the field list checked below.
                if (GlobalValues.RptCk2 == 1)
                {
                    WkFlds += ",timmat.otrhdn,timmat.otrshw,timmat.otrovh,timmat.otrpft,timmat.cs6hdn,timmat.cs6shw,timmat.cs6ovh,timmat.cs6pft,timmat.cs7hdn,timmat.cs7shw,timmat.cs7ovh,timmat.cs7pft,timmat.cs8hdn,timmat.cs8shw,timmat.cs8ovh,timmat.cs8pft,timmat.cs9hdn,timmat.cs9shw,timmat.cs9ovh,timmat.cs9pft";
                }
                WkFlds += ",pmcgln.csttyp,pmcgln.aprprc,prmchg.status,prmchg.jobnum,pmcgln.cstcde";
                WkFlds += ",prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.cstcde";
                WkFlds += ",jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.status,jobcst.jobnum,jobcst.cstcde";

                RptFld = StandardReports.Rpt_Fld_Clc();
                WhrFld = StandardReports.Rpt_Whr_Fld();

                WkFlds = WkFlds + RptFld + WhrFld;
                // A result of -1 turns the stoplight red and skips all querying, so the report
                // prints nothing.
                if (StandardReports.Rpt_Chk_Scr(ref WkFlds) == -1)
                {
                    PrintingUtilities.PrintingStopLight.IsRed = true;
                }
                else
                {
                    // Runs RptSql into a work file named in QryFle. A return of 0 means no rows.
                    RptChn = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", WrkFil, ZalriRix.DB.DataFunctions.GetDataPath(), ref WrkFle, ref GlobalValues.RptSql, ref QryFld, ref QryFle);
                    //Get Number of Select Fields
                    WrkSiz = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(QryFld, ",") + 1;
                    String[] WkQry = new String[WrkSiz + 1];

                    // On an empty result the work file is deleted before the exception is thrown.
                    if (RptChn == 0)
                    {
                        ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(QryFle);
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ReportManager.NoRecordsFoundException();
                    }

                    WkChn = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(QryFle, out WrkChn, WkQry);

                    // Formula text for the percent column, 100 × billamt / (budget + change). It
                    // is added to the header formulas only when the divisor is positive.
                    PctCalc = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";

					decimal tim_num = 0;
					// Dbs_Nxt_Fil returns 0 after the last job row.
					while (WkChn != 0)
					{
	                    // DoEvents lets the UI run so a cancel can turn the stoplight red. The
	                    // check below then stops the job loop.
	                    System.Windows.Forms.Application.DoEvents();
						if ( PrintingUtilities.PrintingStopLight.IsRed )
						{ break;}

	                    // The header and width are reset so each job starts its section from the
	                    // original layout.
	                    PrnHdr = GlobalValues.RptHdr;
	                    RptWth = RptCrt;
	                    tim_num = ZalriRix.StringUtilities.MBString.Str_Num_Val(WkQry[1]);    
	                    // The caption reads "Job# <number> <job name>", with the name looked up in
	                    // actrec by recnum.
	                    GlobalValues.RepSel ="Job# " + tim_num.ToString() + " " + ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", tim_num.ToString(), "recnum");

	                    CstDsc = "cstcde.cdenme,cstcde.recnum";
	                    CstOrd = "Select " + CstDsc + " From CstCde Order By recnum";
	                    CstQry1 = "cstcde";
					
	                    CstQry = CstQry1;
	                    // The whole cost-code table, ordered by recnum, is requeried for every
	                    // job. When it returns nothing, no rows or totals print for that job, but
	                    // Rpt_End_Rpt still runs.
	                    CstRca = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T",0,ZalriRix.DB.DataFunctions.GetDataPath(),ref CstQry,ref CstOrd,ref CstDsc,ref Buf);
                        CstCds  = new String[3];
						if (CstRca > 0)
						{
	                        CstLen = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(Buf, out CstNum, CstCds );
	                        // Reset per job, so the total row covers only the current job.
	                        GrandTotals = new Decimal[6];
	                        while (CstLen != 0)
		                    {
		                        Recievables = new Decimal[10];
		                        Budgets = new Decimal[10];
		                        Contracts = new Decimal[10];
		                        CstCte = ZalriRix.StringUtilities.MBString.Str_Num_Val(CstCds [2]);
		
		                        //**RECIEVABLES****
		                        WrkFlds = "pmcgln.csttyp,pmcgln.aprprc";
		                        // Sums approved change lines, where prmchg.status = 1, for this
		                        // job and cost code. pmcgln.csttyp selects the array slot, and the
		                        // amount also goes into slot 0.
		                        CstQry = "Select " + WrkFlds + " From pmcgln,prmchg,pmcgln Inner Join prmchg On pmcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.jobnum = " + tim_num.ToString() + " And pmcgln.cstcde = " + CstCte.ToString();
		
		                        QuerySize = new int[11];
		                        QueryColumns = new String[4];
		                        QueryData = new String[11];
		
		                        RptRst = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(WrkFil,ZalriRix.DB.DataFunctions.GetDataPath(), CstQry, QueryColumns, ref WrkFlds, ref qi, ref QuerySize, ref QueryData, ref RptSiz);
		                        while (RptRst != 0)
		                        {
		                            // Used as an array index, so csttyp must be between 0 and 9.
		                            CstTyp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[1]);
		                            Recievables[CstTyp] += ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[2]);
		                            Recievables[0] += ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[2]);
		                            RptRst = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(WrkFil, QueryColumns, WrkFlds, qi, QuerySize, QueryData);
		                        }
		                        // Closed before qi is reused by the next query.
		                        RptRst = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qi, QueryData);
		
		                        CstWrk = "prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9";
		                        // Budget lines are matched on prplin.recnum equal to the job
		                        // number.
		                        CstQry = "Select " + CstWrk + " From prplin Where recnum = " + tim_num.ToString() + " And cstcde = " + CstCte.ToString();
		
		                        // Length 10 so the nine budget columns land at indexes 1–9.
		                        QueryColumns = new String[10];
		                        QuerySize = new int[11];
		                        QueryData = new String[11];
		
		                        RptRst = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(WrkFil,ZalriRix.DB.DataFunctions.GetDataPath(), CstQry, QueryColumns, ref CstWrk, ref qi, ref QuerySize, ref QueryData, ref RptSiz);
		                        while (RptRst != 0)
		                        {
                                    // Column iii goes to Budgets[iii]: 1–5 for material, labor,
                                    // equipment, subcontract and other, and 6–9 for the user cost
                                    // types.
                                    for (iii = 1; iii <= 9; iii++)
		                            {
		                                Budgets[iii] += ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[iii]);
		                                Budgets[0] += ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[iii]);
		                            }
		                            RptRst = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(WrkFil, QueryColumns, CstWrk, qi, QuerySize, QueryData);
		                        }
		                        RptRst = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qi, QueryData);
		
		                        JobWrk = "jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.shwamt";
		                        // Only jobcst rows with status = 1 are read. Columns are 1 bllsts,
		                        // 2 blgamt, 3 csttyp and 4 shwamt.
		                        CstQry = "Select " + JobWrk + " From jobcst Where status = 1 and jobnum = " + tim_num.ToString() + " And cstcde = " + CstCte.ToString();
		
		                        // Length 5 for the four 1-based columns.
		                        QueryColumns = new String[5];
		                        QuerySize = new int[11];
		                        QueryData = new String[11];
		
		                        RptRst = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(WrkFil,ZalriRix.DB.DataFunctions.GetDataPath(), CstQry, QueryColumns, ref CstWrk, ref qi, ref QuerySize, ref QueryData, ref RptSiz);
		                        while (RptRst != 0)
		                        {
		                            CstTyp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[3]);
		                            ChgQrc = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[1]);
		                            // Billing status 3 is always counted and status 1 only when
		                            // RptCk1 == 1; every other status is ignored.
		                            switch (ChgQrc)
		                            {
		                                case 1:
		                                    if (GlobalValues.RptCk1 == 1)
		                                    {
		                                        // The billed amount adds blgamt and shwamt. For
		                                        // example, 100 + 20 adds 120 to Contracts[csttyp]
		                                        // and to Contracts[0].
		                                        ChgQuc = ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[2]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[4]);
		                                        Contracts[CstTyp] += ChgQuc;
		                                        Contracts[0] += ChgQuc;
		                                    }
		                                    break;
		                                case 3:
		                                    ChgQuc = ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[2]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(QueryColumns[4]);
		                                    Contracts[CstTyp] += ChgQuc;
		                                    Contracts[0] += ChgQuc;
		                                    break;
		                            }
		                            RptRst = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(WrkFil, QueryColumns, JobWrk, qi, QuerySize, QueryData);
		                        }
		                        RptRst = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref qi, QueryData);
		                        
		                        // Cost codes where all three totals are zero print no row and add
		                        // nothing to the job totals.
		                        if ( Math.Abs(Contracts[0]) >0 || Math.Abs(Budgets[0]) >0 || Math.Abs(Recievables[0]) >0 )
		                        {
		                            iii = 1;
		                            // The columns follow the name list passed to Rpt_Usg_Str:
		                            // code, name, budget, change, contract, billed, percent,
		                            // balance.
		                            RptLnv[iii] = CstCte.ToString("########0.000"); iii++;
		                            RptLnv[iii] = CstCds[1]; iii++;
		                            RptLnv[iii] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Budgets[0]); iii++;
		                            RptLnv[iii] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Recievables[0]); iii++;

		                            // Header formulas are joined with CHR177. The contract column
		                            // is defined as budget + change.
		                            RptHd2 = "acrinv*contrc"+GlobalValues.CHR164+GlobalValues.CHR167+"acrinv*budget"+GlobalValues.CHR167+"+"+GlobalValues.CHR167+"acrinv*change"+GlobalValues.CHR167;
		                            // The contract value is budget plus change.
		                            RptLnv[iii] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Budgets[0]+Recievables[0]); iii++;
		                            RptLnv[iii] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Contracts[0]); iii++;
		                            // The percent column is blank when the contract is zero or
		                            // negative. For example, budget 800, change 200 and billed 250
		                            // give a contract of 1000, 25 percent and a balance of 750.
		                            ChgPct = Budgets[0] + Recievables[0];

		                            if (ChgPct > 0)
		                            {
		                                RptLnv[iii] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(100 * Contracts[0] / ChgPct);
                                        RptHd2 = RptHd2 + GlobalValues.CHR177 + PctCalc;
		                            }
		                            else
		                            {
		                                RptLnv[iii] = "";
		                            }
		                            iii++;
		                            // The balance is contract minus billed; a negative value means
		                            // billed exceeds contract.
		                            RptLnv[iii] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Budgets[0]+Recievables[0]-Contracts[0]); iii++;
		                            RptHd2 = RptHd2+GlobalValues.CHR177+"acrinv*balnce"+GlobalValues.CHR164+"("+GlobalValues.CHR167+"acrinv*budget"+GlobalValues.CHR167+"+"+GlobalValues.CHR167+"acrinv*change"+GlobalValues.CHR167+")-"+GlobalValues.CHR167+"acrinv*billamt"+GlobalValues.CHR167;
		                            // Prints the detail row with layout RptLns[1]. The second name
		                            // list marks the numeric columns, and RptHd2 supplies their
		                            // formulas.
		                            ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*cdenme,acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[1], RptLnv, ref PrnHdr, ref RptWth, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptHd2);
		
		                            GrandTotals[1] += Budgets[0];
		                            GrandTotals[2] += Recievables[0];
		                            GrandTotals[3] += Contracts[0];
		                            // The balance total adds each printed row's balance, so it
		                            // equals budget + change − billed over those rows.
		                            GrandTotals[4] = GrandTotals[4] + Budgets[0] + Recievables[0] - Contracts[0];
		                        }
		                        // Returns 0 after the last cost code.
		                        CstLen = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(Buf, CstNum, ref CstCds);
		                    }
		
						    // The total row has no code or name columns, so values shift to
						    // indexes 1–6: budget, change, contract, billed, percent, balance.
						    RptLnv[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrandTotals[1]);
		                    RptLnv[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrandTotals[2]);
		                    RptHd2 = "acrinv*contrc"+GlobalValues.CHR164+GlobalValues.CHR167+"acrinv*budget"+GlobalValues.CHR167+"+"+GlobalValues.CHR167+"acrinv*change"+GlobalValues.CHR167;
		                    RptLnv[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrandTotals[1] + GrandTotals[2]);
		                    RptLnv[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrandTotals[3]);
		                    RptLnv[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(GrandTotals[4]);

                            // Same rule as the detail percent: it is left blank when the combined
                            // contract is not positive.
                            if (GrandTotals[1] + GrandTotals[2] > 0)
		                    {
                                RptLnv[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(100 * GrandTotals[3] / (GrandTotals[1] + GrandTotals[2]));
                                RptHd2 = RptHd2 + GlobalValues.CHR177 + PctCalc;
		                    }
		                    else
		                    {
		                        RptLnv[5] = "";
		                    }
		
		                    // Called with "2,3", naming the two total layouts printed next.
		                    ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref PrnHdr, ref RptWth);
		                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], RptLnv, ref PrnHdr, ref RptWth, ref GlobalValues.RptHdr);
		                    // The total row uses layout RptLns[3] with
		                    // PageObject.eRowType.AllRows.
		                    ReportUtilities.Rpt_Usg_Str("acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[3], RptLnv, ref PrnHdr, ref RptWth, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptHd2, PageObject.eRowType.AllRows);
		                }
	
		                // Closes the report section for the current job before the next job row is
		                // read.
		                ReportUtilities.Rpt_End_Rpt(ref PrnHdr);
	
						// A fresh buffer of the same length is passed, so no field value is left
						// over from the previous job.
						WkQry = new string[WkQry.GetUpperBound(0)+1];
	                    WkChn = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(QryFle, WrkChn, ref WkQry);
	                }
                }

                // Runs only when the try block finishes normally.
                ReportObjects.DataField1[1] = DataFld1;
                ReportObjects.DataField2[1] = DataFld2;
            }
            catch (ReportManager.CustomErrorException ex)
            {
                // Custom errors and no-records errors pass through unchanged.
                throw ex;
            }
            catch (ReportManager.NoRecordsFoundException NoRecordsFoundEx)
            {
                throw NoRecordsFoundEx;
            }
            catch (System.Exception Ex_Err)
            {
                // Any other exception is wrapped, with the method name put in front of its
                // message.
                throw new ReportManager.CustomErrorException("Error in Rpt03100831. " + Ex_Err.Message);
            }

        } // Rpt03100831

        public static void Rpt03010451(String[] RptLns)
        {
            // Passes null as the second argument of the two-parameter Rpt03010451.
            Rpt03010451(RptLns, null);
        } // Rpt03010451
        #endregion
    }
}
