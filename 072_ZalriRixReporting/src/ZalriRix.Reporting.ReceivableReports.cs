/*
 * Prints an invoice aging report over acrinv rows with status below 5, either as of today or, when
 * a period is chosen, as of that period's month end, listed flat or grouped by job or by client
 * then job. Rpt03010326 builds the field list and SQL in GlobalValues, runs the query into a
 * temporary result file and walks its rows in sort order. For each row, Invoice_Aging_Lng_ActPrd
 * works out the balance and Invoice_Aging_Lng_Prt_Rcd spreads it into aging columns, adds it to
 * the shared SubTtl rows and advances the cursor through Invoice_Aging_Inv_Job.
 * PrintingStopLight.IsRed serves as the cancel flag polled in every loop and is also set when the
 * report fails.
 */
using System;

using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
   public partial class ReceivableReports
   {
      /// <summary>
      /// Convenience overload that runs the report with a null drill-down controller.
      /// </summary>
      public static void Rpt03010326(string[] RptLns)
		{
			Rpt03010326(RptLns, null);
      }

		/// <summary>
		/// RptLns supplies the layout lines by index: 1 is the group header, 2 the job subheader, 3
		/// the invoice detail and 6 the line printed after headers and before grand totals.
		/// Grouping works only because the SQL sort puts each job or client's rows next to each
		/// other.
		/// </summary>
		public static void Rpt03010326(string[] RptLns, Controller drillDownController)
      {
         string[] DbsFlds = new string[0];
         // Every printed invoice adds its amounts into rows 1, 2 and 3 alike, using columns 1 to 7
         // or 1 to 8. Row 0 and column 0 are not touched here.
         decimal[,] SubTtl = new decimal[4, 11];
         string[] Ttls = new string[21];
         // Ttls2 and Ttls3 carry the header text in index 1, for the group line and the job
         // subheader respectively.
         string[] Ttls2 = new string[2];
         string[] Ttls3 = new string[2];
         // Apd stays 0 in drill-down mode or when no period is picked, so no payment fields, no
         // period filter and today's date as the aging date.
         int Apd = 0;
         string Scr = string.Empty;
         string RLWdt = string.Empty;
         string Whr = string.Empty;
         string reportText = string.Empty;
         string HdrTxt = string.Empty;
         int RptWdt = 0;
         string Ndt = string.Empty;
         int Rcd = 0;
         string Err = string.Empty;
         string FilNam = string.Empty;
         int Chn = 0;
         string Csr = string.Empty;
         int Cnt = 0;
         int FilNum = 0;
         int Rfi = 0;
         decimal InvBal = 0;
         decimal LstJobN = 0;
         decimal LstJob = 0;
         int JobPtr = 0;
         int TtlLvl = 0;
         decimal LstClnN = 0;
         decimal LstCln = 0;
         int ClnPtr = 0;
         decimal AmtPad = 0;
         decimal DscTkn = 0;
         string detailRows = string.Empty;
         int rowNumber = 0;

         // Kept in the class-level field so that group headers and detail rows register their
         // drill-down links with the same controller.
         mDrillDownController = drillDownController;
         try
         {
            int Yr = 0;
            // A drill-down run skips the period criteria and takes its report option from the
            // drill-down manager instead.
            if (!DDManager.IsDrillDownInEffect())
            {
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Apd, out Yr);
				}
            else
            {
               GlobalValues.RptOpt = DDManager.GetReportOptionButton();
            }

            Scr = GlobalValues.AllFld;
				Scr += ",acrinv.status,acrinv.recnum";

				// The payment columns are needed only for backing out payments posted after the
				// chosen period.
				if (Apd > 0)
				{
					Scr += ",acrinv.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.recnum";
				}

            // For the grouped options, each row's index 4 is read as the client number and index 5
            // as the job number.
            switch (GlobalValues.RptOpt)
            {
               case 2:
               case 4:
						Scr += ",acrinv.jobnum,actrec.jobnme";
                  break;
               case 3:
               case 5:
						Scr += ",acrinv.jobnum,actrec.clnnum,actrec.jobnme,reccln.clnnme";
						break;
            }

            RLWdt = StandardReports.Rpt_Fld_Clc();
            Whr = StandardReports.Rpt_Whr_Fld();

            Scr = Scr + RLWdt + Whr;

            // A result of -1 from the field check cancels the report quietly, with no exception.
            if (StandardReports.Rpt_Chk_Scr(ref Scr) == -1)
            {
               PrintingStopLight.IsRed = true;
               return;
            }

            reportText = GlobalValues.RptHdr;
            HdrTxt = GlobalValues.RptHdr;
            // Each pass adds the numeric value of a tab-delimited token from the current header
            // line to RptWdt, then consumes text through the next line break. The loop therefore
            // ends once the header text is used up.
            while (HdrTxt.Length > 0)
            {
               RptWdt = (int)(RptWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrTxt, "\t")));
               MBString.Str_Nxt_Str(2, ref HdrTxt, GlobalValues.CrtLnf);
            }

            // Chooses Where or And depending on whether the SQL already contains WHERE in any
            // case, so the status filter joins any existing criteria.
            if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") == -1)
            {
               GlobalValues.RptSql += " Where acrinv.status < 5";
            }
            else
            {
               GlobalValues.RptSql += " And acrinv.status < 5";
            }

				string periodWhere = string.Empty;
				// Back-dating uses two inputs: a filter on payments posted after the selected
				// period, and the last day of that period's month as the date the invoices are
				// aged against.
				if (Apd > 0)
				{
					periodWhere = ReportUtilities.GetPeriodYearCriteria("acrpmt.actper", " > ", ReportObjects.PeriodYearSelection1);
					DateTime periodDate = ReportUtilities.GetCalendarDateForPeriod(Yr, Apd);
					Ndt = MBDate.GetLastDayOfMonth(periodDate);
				}
				else
				{
					Ndt = MBDate.CurDte();
				}

            // Rows are read 1-based into this array; index 0 is not used by the code here.
            DbsFlds = new string[12];

            switch (GlobalValues.RptOpt)
            {
               case 1:
						GlobalValues.RptSql += " Order By acrinv.recnum";
                  // Runs the query into a temporary file named in FilNam. Chn is 0 when no rows
                  // came back.
                  Chn = CBFunctions.Dbs_Qry_Fil("T", Rcd, DataFunctions.GetDataPath(), ref Err, ref GlobalValues.RptSql, ref Csr, ref FilNam);
                  Cnt = MBString.Str_Ins_Cnt(Csr, ",") + 1;
                  // With no rows, the temp file is deleted and NoRecordsFoundException passes out
                  // unchanged through the catch below.
                  if (Chn == 0)
                  {
                     MBFile.Fil_Kil_Fle(FilNam);
                     PrintingStopLight.IsRed = true;
                     throw new NoRecordsFoundException();
                  }

                  Rfi = DataFunctions.Dbs_Fst_Fil(FilNam, out FilNum, DbsFlds);
                  
						while (Rfi != 0)
                  {
							// DoEvents keeps the UI responsive and gives a cancel action the
							// chance to set IsRed, which is checked right after.
							System.Windows.Forms.Application.DoEvents();
							
							if (PrintingStopLight.IsRed)
							{
								return;
							}
                     Invoice_Aging_Lng_ActPrd(ref AmtPad, ref DscTkn, DbsFlds, Apd, ref InvBal, periodWhere);

                     // A zero-balance invoice prints nothing but must still advance the cursor, or
                     // the loop would repeat the same row forever.
                     if (Math.Abs(InvBal) > 0)
                     {
                        if (!Invoice_Aging_Lng_Prt_Rcd(Ttls, ref DbsFlds, Ndt, RptLns, ref reportText, ref RptWdt, ref GlobalValues.RptHdr, ref Rfi, ref FilNam, ref FilNum,
															 ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber))
                        {
                           return;
                        }
                     }
                     else
                     {
                        Invoice_Aging_Inv_Job(ref DbsFlds, ref Rfi, ref FilNam, ref FilNum, ref LstCln, ref LstJob);
                     }
                  }

                  break;
               case 2:
               case 4:
                  if (GlobalValues.RptOpt == 2)
                  {
                     GlobalValues.RptSql += " Order By acrinv.jobnum, acrinv.recnum";
                  }
                  else
                  {
                     GlobalValues.RptSql += " Order By actrec.jobnme, acrinv.recnum";
                  }

                  Chn = CBFunctions.Dbs_Qry_Fil("T", Rcd, DataFunctions.GetDataPath(), ref Err, ref GlobalValues.RptSql, ref Csr, ref FilNam);
                  Cnt = MBString.Str_Ins_Cnt(Csr, ",") + 1;

                  if (Chn == 0)
                  {
                     MBFile.Fil_Kil_Fle(FilNam);
                     PrintingStopLight.IsRed = true;
                     throw new NoRecordsFoundException();
                  }

                  Rfi = DataFunctions.Dbs_Fst_Fil(FilNam, out FilNum, DbsFlds);
                  while (Rfi != 0)
                  {
							System.Windows.Forms.Application.DoEvents();
							
							if (PrintingStopLight.IsRed)
							{
								return;
							}
                     // The group key is the job number in field 5. Invoice_Aging_Inv_Job reloads
                     // LstJob after each row and sets it to -1 at end of data, which ends the
                     // inner loop.
                     LstJobN = MBString.Str_Num_Val(DbsFlds[5]);
                     LstJob = LstJobN;

                     JobPtr = 0;
                     while (LstJob == LstJobN)
                     {
                        Invoice_Aging_Lng_ActPrd(ref AmtPad, ref DscTkn, DbsFlds, Apd, ref InvBal, periodWhere);

                        if (Math.Abs(InvBal) > 0)
                        {
                           // The job header is printed only at the group's first nonzero balance,
                           // so jobs with nothing owing produce no header and no totals. JobPtr =
                           // -1 marks the header as printed.
                           if (JobPtr == 0)
                           {
										ReportUtilities.Rpt_Wid_Orp("1,6,3", RptLns, GlobalValues.RptHdr, ref reportText, ref RptWdt);

                              // The job name is fetched from actrec by recnum equal to the job
                              // number, e.g. "1042  " followed by the name.
                              Ttls2[1] = LstJobN.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", LstJobN.ToString(), "recnum");
                              ReportUtilities.Rpt_Usg_Str("acrinv*jobcln", RptLns[1], Ttls2, ref reportText, ref RptWdt, ref GlobalValues.RptHdr, PageObject.eRowType.GroupingRow);
										detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, reportText, ref rowNumber);
										// Registers the header row just printed as a drill-down
										// link keyed on actrec.recnum.
										ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "acrinv*jobcln", "", "", false);
                              ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttls2, ref reportText, ref RptWdt, ref GlobalValues.RptHdr);

                              JobPtr = -1;
                           }

                           if (!Invoice_Aging_Lng_Prt_Rcd(Ttls, ref DbsFlds, Ndt, RptLns, ref reportText, ref RptWdt, ref GlobalValues.RptHdr, ref Rfi, ref FilNam, ref FilNum,
																	ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber))
                           {
                              return;
                           }
                        }
                        else
                        {
                           Invoice_Aging_Inv_Job(ref DbsFlds, ref Rfi, ref FilNam, ref FilNum, ref LstCln, ref LstJob);
                        }
                     }

                     // Job totals are printed only if the header was printed, meaning at least one
                     // invoice in the job had a balance.
                     if (JobPtr != 0)
                     {
                        TtlLvl = 1;
                        Ttls[1] = "Job Totals:";
                        Invoice_Aging_Lng_Sub_Ttl(Ttls, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref reportText, ref RptWdt, Ttls2, DbsFlds);
                     }
                  }

                  break;
               case 3:
               case 5:
                  if (GlobalValues.RptOpt == 3)
                  {
                     GlobalValues.RptSql += " Order By actrec.clnnum, acrinv.jobnum, acrinv.recnum";
                  }
                  else
                  {
                     GlobalValues.RptSql += " Order By reccln.clnnme, actrec.jobnme, acrinv.recnum";
                  }

                  Chn = CBFunctions.Dbs_Qry_Fil("T", Rcd, DataFunctions.GetDataPath(), ref Err, ref GlobalValues.RptSql, ref Csr, ref FilNam);
                  Cnt = MBString.Str_Ins_Cnt(Csr, ",") + 1;

                  if (Chn == 0)
                  {
                     MBFile.Fil_Kil_Fle(FilNam);
                     PrintingStopLight.IsRed = true;
                     throw new NoRecordsFoundException();
                  }

                  Rfi = DataFunctions.Dbs_Fst_Fil(FilNam, out FilNum, DbsFlds);
                  while (Rfi != 0)
                  {
							System.Windows.Forms.Application.DoEvents();
							
							if (PrintingStopLight.IsRed)
							{
								return;
							}
                     // Client grouping uses field 4. Inside it, job groups are formed as in
                     // options 2 and 4.
                     LstClnN = MBString.Str_Num_Val(DbsFlds[4]);
                     LstCln = LstClnN;

                     ClnPtr = 0;
                     while (LstCln == LstClnN)
                     {
                        LstJobN = MBString.Str_Num_Val(DbsFlds[5]);
                        LstJob = LstJobN;

                        JobPtr = 0;
                        // Testing the client here as well ends a job group when the client
                        // changes, even if the next row carries the same job number.
                        while (LstJob == LstJobN && LstCln == LstClnN)
                        {
                           Invoice_Aging_Lng_ActPrd(ref AmtPad, ref DscTkn, DbsFlds, Apd, ref InvBal, periodWhere);

                           if (Math.Abs(InvBal) > 0)
                           {
                              if (ClnPtr == 0)
                              {
											ReportUtilities.Rpt_Wid_Orp("1,6,2,6,3", RptLns, GlobalValues.RptHdr, ref reportText, ref RptWdt);

                                 // Client number 0 prints as "Unassigned", with no name lookup and
                                 // no drill-down link.
                                 if (LstClnN > 0)
                                 {
                                    Ttls2[1] = LstClnN.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", LstClnN.ToString(), "recnum");

                                    ReportUtilities.Rpt_Usg_Str("acrinv*jobcln", RptLns[1], Ttls2, ref reportText, ref RptWdt, ref GlobalValues.RptHdr, PageObject.eRowType.GroupingRow);
													detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, reportText, ref rowNumber);
													ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "reccln.recnum", "acrinv*jobcln", "", "", false);
                                    ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttls2, ref reportText, ref RptWdt, ref GlobalValues.RptHdr);
                                 }
                                 else
                                 {
                                    Ttls2[1] = "Unassigned";
											ReportUtilities.Rpt_Usg_Str("acrinv*jobcln", RptLns[1], Ttls2, ref reportText, ref RptWdt, ref GlobalValues.RptHdr, PageObject.eRowType.GroupingRow);

                                    ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttls2, ref reportText, ref RptWdt, ref GlobalValues.RptHdr);
                                 }

                                 ClnPtr = -1;
                              }

                              if (JobPtr == 0)
                              {
                                 Ttls3[1] = LstJobN.ToString() + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", LstJobN.ToString(), "recnum");

											ReportUtilities.Rpt_Usg_Str("acrinv*jobnme", RptLns[2], Ttls3, ref reportText, ref RptWdt, ref GlobalValues.RptHdr, PageObject.eRowType.SubGroupingRow);
											detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, reportText, ref rowNumber);
											ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "acrinv*jobnme", "", "", false);
                                 ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttls2, ref reportText, ref RptWdt, ref GlobalValues.RptHdr);

                                 JobPtr = -1;
                              }

                              if (!Invoice_Aging_Lng_Prt_Rcd(Ttls, ref DbsFlds, Ndt, RptLns, ref reportText, ref RptWdt, ref GlobalValues.RptHdr, ref Rfi, ref FilNam, ref FilNum,
																		ref LstCln, ref LstJob, AmtPad, DscTkn, SubTtl, ref mDrillDownController, ref detailRows, ref rowNumber))
                              {
                                 return;
                              }
                           }
                           else
                           {
                              Invoice_Aging_Inv_Job(ref DbsFlds, ref Rfi, ref FilNam, ref FilNum, ref LstCln, ref LstJob);
                           }
                        }

                        if (JobPtr != 0)
                        {
                           TtlLvl = 1;
                           Ttls[1] = "Job Totals:";
                           Invoice_Aging_Lng_Sub_Ttl(Ttls, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref reportText, ref RptWdt, Ttls2, DbsFlds);
                        }
                     }

                     // As with jobs, client totals follow only if that client's header was
                     // printed.
                     if (ClnPtr != 0)
                     {
                        TtlLvl = 2;
                        Ttls[1] = "Client Totals:";
                        Invoice_Aging_Lng_Sub_Ttl(Ttls, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref reportText, ref RptWdt, Ttls2, DbsFlds);
                     }
                  }
                  break;
            }

				ReportUtilities.Rpt_Usg_Str("", RptLns[6], Ttls, ref reportText, ref RptWdt, ref GlobalValues.RptHdr);
            TtlLvl = 3;
            Ttls[1] = "Grand Totals:";
            Invoice_Aging_Lng_Sub_Ttl(Ttls, SubTtl, TtlLvl, RptLns, ref GlobalValues.RptHdr, ref reportText, ref RptWdt, Ttls2, DbsFlds);

            ReportUtilities.Rpt_End_Rpt(ref reportText);
         }
         catch (CustomErrorException e)
         {
            throw e;
         }
         catch (NoRecordsFoundException e)
         {
            throw e;
         }
         catch (Exception e)
         {
            throw new CustomErrorException("Error in Rpt03010326. " + e.Message);
         }
      }

      /// <summary>
      /// Same calculation as Invoice_Aging_Lng_ActPrd, but reads paid, discount and total from
      /// fields 8, 9 and 6 instead of 9, 10 and 7.
      /// </summary>
      private static void Invoice_Aging_ActPrd(ref decimal AmtPad, ref decimal DscTkn, string[] FldDta, int Apd, ref decimal InvBal, string periodWhere)
      {
         int[] Dbi = new int[2];
         string[] Src_dta = new string[4];
         string[] Cls = new string[2];
         string Prm = string.Empty;
         string SqlStr = string.Empty;
         int Chn = 0;
         int QryFil = 0;
         int Cnt = 0;
         int Err = 0;

         AmtPad = MBString.Str_Num_Val(FldDta[8]);
         DscTkn = MBString.Str_Num_Val(FldDta[9]);

         decimal recnum = MBString.Str_Num_Val(FldDta[1]);

         if (Apd > 0)
         {
            // The payment query runs only when back-dating and the invoice shows some payment or
            // discount. Otherwise the amounts from the row are used unchanged.
            if ((Math.Abs(AmtPad) > 0) ||
               (Math.Abs(DscTkn) > 0))
            {
               Prm = "acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd";
               SqlStr = "Select " + Prm + " from acrpmt Where recnum = " + recnum.ToString() + " And " + periodWhere;
               Err = CBFunctions.Dbs_Opn_Qry(Chn, DataFunctions.GetDataPath(), SqlStr, Src_dta, ref Prm, ref QryFil, ref Dbi, ref Cls, ref Cnt);
               // Each acrpmt row for this invoice posted after the period is subtracted again. Its
               // amount comes off AmtPad, and its dsctkn plus aplcrd come off DscTkn.
               while (Err != 0)
               {
                  AmtPad = AmtPad - MBString.Str_Num_Val(Src_dta[1]);
                  DscTkn = DscTkn - MBString.Str_Num_Val(Src_dta[2]) - MBString.Str_Num_Val(Src_dta[3]);
						Err = CBFunctions.Dbs_Nxt_Qry(Chn, Src_dta, Prm, QryFil, Dbi, Cls);
               }

               Err = CBFunctions.Dbs_Cls_Qry(ref QryFil, Cls);
            }
         }

         InvBal = MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn;
      }

      /// <summary>
      /// Gives AmtPad, DscTkn and InvBal as of the report date. Only FldDta is read, and the query
      /// cursor is closed before returning.
      /// </summary>
      private static void Invoice_Aging_Lng_ActPrd(ref decimal AmtPad, ref decimal DscTkn, string[] FldDta, int Apd, ref decimal InvBal, string periodWhere)
      {
         int[] Dbi = new int[2];
         string[] Src_dta = new string[4];
         string[] Cls = new string[2];
         string Prm = string.Empty;
         string SqlStr = string.Empty;
         int Chn = 0;
         int QryFil = 0;
         int Cnt = 0;
         int Err = 0;

         AmtPad = MBString.Str_Num_Val(FldDta[9]);
         DscTkn = MBString.Str_Num_Val(FldDta[10]);

         decimal recnum = MBString.Str_Num_Val(FldDta[1]);

         if (Apd > 0)
         {
            if ((Math.Abs(AmtPad) > 0) || (Math.Abs(DscTkn) > 0))
            {
               Prm = "acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd";
               // The record number is inserted as text; the period condition comes in ready-made
               // from the caller.
               SqlStr = "Select " + Prm + " from acrpmt Where recnum = " + recnum.ToString() + " And " + periodWhere;
               Err = CBFunctions.Dbs_Opn_Qry(Chn, DataFunctions.GetDataPath(), SqlStr, Src_dta, ref Prm, ref QryFil, ref Dbi, ref Cls, ref Cnt);
               while (Err != 0)
               {
                  AmtPad = AmtPad - MBString.Str_Num_Val(Src_dta[1]);
                  DscTkn = DscTkn - MBString.Str_Num_Val(Src_dta[2]) - MBString.Str_Num_Val(Src_dta[3]);
						Err = CBFunctions.Dbs_Nxt_Qry(Chn, Src_dta, Prm, QryFil, Dbi, Cls);
               }

               Err = CBFunctions.Dbs_Cls_Qry(ref QryFil, Cls);
            }
         }

         // Example: total 1000 in field 7, paid 600 in field 9, of which 200 was posted after the
         // period, and discount 0. AmtPad becomes 400 and InvBal 1000 - 400 - 0 = 600.
         InvBal = MBString.Str_Num_Val(FldDta[7]) - AmtPad - DscTkn;
      }

      /// <summary>
      /// Short-form detail printer. It fills St with record number, invoice number and due date,
      /// places the balance in one aging column (DueCur + 3), adds St[4..10] into SubTtl and
      /// advances the cursor.
      /// </summary>
      private static bool Invoice_Aging_Prt_Rcd(string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr,
                        ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstCln, ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl,
								ref Controller mDrillDownController, ref string detailRows, ref int rowNumber)
      {
         int DueCur = 0;
         St = new string[21];
         St[1] = FldDta[1];
         St[2] = FldDta[2];
         St[3] = FldDta[3];

         // A missing due date cannot be aged, so the whole report is stopped with an error naming
         // the record.
         if (FldDta[3].Length > 0)
         {
            DueCur = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
         }
         else
         {
            PrintingStopLight.IsRed = true;
            throw new CustomErrorException("Unable to print report: Missing invoice Due Date on Record# " + FldDta[1]);
         }

			// When DueCur is 1, the full balance goes into the curent column at St[4].
			if (DueCur == 1)
			{
				St[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn);
			}
			else
			{
				if (GlobalValues.IsCanadaVersion)
				{
					St[4] = string.Empty;
					St[DueCur + 3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn);
				}
				else
				{
					// Outside the Canada setting, field 7 fills St[4] and is subtracted from the
					// amount placed in the aged column.
					St[4] = FldDta[7];
					St[DueCur + 3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[6]) - AmtPad - DscTkn - MBString.Str_Num_Val(FldDta[7]));
				}
			}

         // The same amounts go into rows 1 to 3, so job, client and grand totals each include the
         // invoice.
         for (int i = 1; i <= 3; i++)
         {
            for (int j = 1; j <= 7; j++)
            {
               SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
            }
         }

         ReportUtilities.Rpt_Usg_Str("acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day",
                        RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
			ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

         // Advances FldDta to the next row, so the caller must not advance it again after a true
         // result.
         Invoice_Aging_Inv_Job(ref FldDta, ref Rfi, ref QryFil, ref FilNum, ref LstCln, ref LstJob);
         return true;
      }

      /// <summary>
      /// Long-form detail printer used by Rpt03010326. St is not passed by ref, so the new array
      /// below is local; the caller's Ttls keeps the label it set.
      /// </summary>
      private static bool Invoice_Aging_Lng_Prt_Rcd(string[] St, ref string[] FldDta, string Ndt, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr,
                        ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstCln, ref decimal LstJob, decimal AmtPad, decimal DscTkn, decimal[,] SubTtl,
								ref Controller mDrillDownController, ref string detailRows, ref int rowNumber)
		{
			int DueCur = 0;
         St = new string[21];
         St[1] = FldDta[1];
         St[2] = FldDta[2];
         // St[1] to St[3] line up with acrinv.recnum, acrinv.invnum and acrinv.duedte in the field
         // lists passed to Rpt_Usg_Str.
         St[3] = FldDta[3];

         if (FldDta[3].Length > 0)
         {
            DueCur = MBDate.Dte_Age_Dte(5, Ndt, FldDta[3]);
         }
         else
         {
            PrintingStopLight.IsRed = true;
            throw new CustomErrorException("Unable to print report: Missing invoice Due Date on Record# " + FldDta[1]);
         }

         // St[4] is the balance column, acrinv*balnce, computed the same way as InvBal.
         St[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[7]) - AmtPad - DscTkn);
         if (GlobalValues.IsCanadaVersion)
         {
            // Canada layout: DueCur + 4 selects the aging column, so DueCur 1 lands in St[5],
            // curent. St[10], the 120pls column, repeats the balance. St[4..10] feed SubTtl
            // columns 1 to 7.
            St[DueCur + 4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[7]) - AmtPad - DscTkn);
            St[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(St[4]));
            for (int i = 1; i <= 3; i++)
            {
               for (int j = 1; j <= 7; j++)
               {
                  SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
               }
            }
         }
         else
         {
            // Example for the other layout: balance 1000, retainage 100 in field 8, DueCur 2. Then
            // St[4]=1000, St[5]=100, St[7] (30dayb)=900 and St[11] (120pls)=900, and St[4..11]
            // feed SubTtl columns 1 to 8.
            St[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[8]));
            St[DueCur + 5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[7]) - AmtPad - DscTkn - MBString.Str_Num_Val(FldDta[8]));
            St[11] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(St[4]) - MBString.Str_Num_Val(St[5]));
            for (int i = 1; i <= 3; i++)
            {
               for (int j = 1; j <= 8; j++)
               {
                  SubTtl[i, j] = SubTtl[i, j] + MBString.Str_Num_Val(St[j + 3]);
               }
            }
         }

         // Builds a string of column names joined by GlobalValues.CHR164 and CHR167, naming the
         // same columns the 120pls value was derived from. It is passed to Rpt_Usg_Str together
         // with the list of those columns.
         string noEffectOnTotalOfDisplayedColumn = string.Empty;
         if (GlobalValues.IsCanadaVersion)
         {
            noEffectOnTotalOfDisplayedColumn = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167;
            ReportUtilities.Rpt_Usg_Str("acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                           RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*balnce,actrec*120pls", noEffectOnTotalOfDisplayedColumn);
         }
         else
         {
            noEffectOnTotalOfDisplayedColumn = "actrec*120pls" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*balnce" + GlobalValues.CHR167 +
                  "-" + GlobalValues.CHR167 + "acrinv*retain" + GlobalValues.CHR167;
            ReportUtilities.Rpt_Usg_Str("acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv*balnce,acrinv*retain,acrinv*curent,actrec*30dayb,actrec*60dayb,actrec*90dayb,actrec*120day,actrec*120pls",
                           RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*balnce,acrinv*retain,actrec*120pls", noEffectOnTotalOfDisplayedColumn);
         }

			// Detail rows are registered with the drill-down controller with empty key arguments,
			// unlike the group headers.
			detailRows = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
			ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController, ref rowNumber, "", "", "", "", false);

         Invoice_Aging_Inv_Job(ref FldDta, ref Rfi, ref QryFil, ref FilNum, ref LstCln, ref LstJob);
         return true;
      }

      /// <summary>
      /// Moves to the next result row and refreshes the job and client keys that the grouping loops
      /// compare against.
      /// </summary>
      private static void Invoice_Aging_Inv_Job(ref string[] FldDta, ref int Rfi, ref string QryFil, ref int FilNum, ref decimal LstCln, ref decimal LstJob)
      {
         // A fresh array of the same length receives the next row. Because FldDta is passed by ref
         // down the call chain, the caller's DbsFlds ends up holding it.
         FldDta = new string[FldDta.GetUpperBound(0) + 1];
         Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);
         // At end of data, both keys are set to -1 so the job and client grouping loops stop,
         // alongside the outer Rfi loop.
         if (Rfi == 0)
         {
            LstJob = -1;
            LstCln = -1;
         }
         else
         {
            LstJob = MBString.Str_Num_Val(FldDta[5]);
            LstCln = MBString.Str_Num_Val(FldDta[4]);
         }
      }
   }
}
