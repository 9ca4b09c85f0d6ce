/*
 * Builds four coded reports, two for payroll and two for jobs. Each method opens its own database
 * connection and reads settings from the shared GlobalValues fields RptHdr, RepWhr and RepSel. It
 * then queries tables, fills the CmLn value array from index 1, and hands it to
 * ReportUtilities.Rpt_Usg_Str with a field-name list and a template line from RptLns. Each method
 * first sums a column width from the header text. Detail rows are tied to drill-down targets
 * through CodedReportMiracleWorker, after GetBottomDetailRows locates the row just printed, and
 * Rpt_End_Rpt closes the report. PrintingStopLight.IsRed is the shared stop signal: the loops poll
 * it after Application.DoEvents and return early, and the two payroll reports raise it when no
 * records are found.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.Foundation;


namespace ZalriRix.Reporting
{
   public partial class DrillDownReports
   {
		   /// <summary>
		   /// Prints one payroll tax summary line for the employee in the filter: the sum of
		   /// deduction amounts whose payded tax type is 5, the sum whose type is 7, and the two
		   /// added together.
		   /// </summary>
		   public static void Rpt70000151(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController, bool isQuebec)
      {
          using ( Connection conn = DatabaseConnection.singleton.Database.CreateConnection() )
          {
         string[] CmLn = new string[4];
         string CmSt = string.Empty;
         string TmSt = string.Empty;

         CmSt = GlobalValues.RptHdr;

         TmSt = GlobalValues.RptHdr;

        string Pypwhr = string.Empty;
        decimal Flatax = 0;
        int Wdt = 0;
        string Jstpwr = string.Empty;
        // The employee filter must be in RepWhr; without "payrec.empnum =" the report returns
        // before printing anything.
        int P1 = GlobalValues.RepWhr.IndexOf("payrec.empnum =");
        if (P1 == -1) return;
        // 15 is the length of "payrec.empnum =", so P2 starts with the text after the equals sign.
        string P2 = GlobalValues.RepWhr.Substring(P1 + 15);
        decimal Tmpnum = MBString.Str_Num_Val(P2);
         // Returns Wdt, the sum of the value Str_Nxt_Str(3, ...) reads from each header line. The
         // loop ends only because both calls shorten TmSt through ref.
         while (TmSt.Length > 0)
         {
            Wdt = (int)(Wdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmSt,"\t")));
            Jstpwr = MBString.Str_Nxt_Str(2, ref TmSt, GlobalValues.CrtLnf);
         }
         // The conditions are appended to the shared RepWhr itself, so they remain in GlobalValues
         // after this method returns. They keep only payroll records with status 2 or 3 and a pay
         // type other than 5.
         GlobalValues.RepWhr = GlobalValues.RepWhr + " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";
         // Makes the selection description show Province in place of the Ucase$(payrec.taxste)
         // expression.
         GlobalValues.RepSel=GlobalValues.RepSel.Replace("Ucase$(payrec.taxste)","Province");
         string SqlRpt = "Select payrec.recnum From payrec Where " + GlobalValues.RepWhr;
          mDrillDownController = drillDownController;
         RowData rowRead = conn.ReadData(SqlRpt);
          List<string> recordSet = rowRead.GetFieldData();
         string[] rec = new string[2];
         // No matching payroll records: the stop signal is raised and the method returns without
         // calling Rpt_End_Rpt.
         if (recordSet.Count == 0)
         {

             PrintingStopLight.IsRed = true;
              return;
          }
          foreach (string row in recordSet)
         {
            // Field values are read from index 1, so rec[1] is recnum, the only column selected.
            rec = (MBString.ConvertToStringArray(row));
             // DoEvents lets the user interface handle input during the loop, so a stop request
             // can take effect at the next check.
             System.Windows.Forms.Application.DoEvents();
             if (PrintingStopLight.IsRed)
             {
                 return;
             }
            decimal V5 = MBString.Str_Num_Val(rec[1]);
            string Qs = "tmcddd.clcnum,tmcddd.amount";
            string[] Rec2 = new string[3];
            // Each payroll record's tmcddd rows give a calculation number in Rec2[1] and an amount
            // in Rec2[2].
            string SqlRp = "Select " + Qs + " from tmcddd Where recnum = " + V5.ToString();
            bool SqlLv = true;
            RowData rowRea = conn.ReadData(SqlRp,false,SqlLv);
            List<string> recordSe = rowRea.GetFieldData();

            foreach (string ro in recordSe)
            {
               Rec2 = (MBString.ConvertToStringArray(ro));
               decimal Tmp_Num = MBString.Str_Num_Val(Rec2[1]);

				   // The calculation number is looked up as a payded record number. GetField
				   // returns tab-separated text, and only its first piece is parsed as the tax
				   // type.
				   string _taxtyp = MiddleMan.GetField(conn, "payded", "taxtyp", Tmp_Num.ToString(), "recnum");
				   int Taxtyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref _taxtyp, "\t"));

               // Only type 5 amounts are added, summed across every payroll record; for example,
               // amounts 40 and 60 give a Flatax of 100.
               if (Taxtyp == 5)
               {
                  Flatax = Flatax + MBString.Str_Num_Val(Rec2[2]);
               }

            }

            rec = new string[rec.GetUpperBound(0) + 1];
         }
          decimal Othtax = 0;
         string Qst = "payrec.recnum,tmcddd.clcnum,tmcddd.amount";
          // The rows feed the type 7 sum, with payrec.recnum in OthTx[1], the calculation number
          // in OthTx[2] and the amount in OthTx[3].
          string SqlRt = "Select " + Qst + " From tmcddd,payrec,tmcddd Left Join payrec On tmcddd.recnum = payrec.recnum Where " + GlobalValues.RepWhr;
          string[] OthTx = new string[4];
          RowData rowRd = conn.ReadData(SqlRt);
          List<string> recordS = rowRd.GetFieldData();
         if (recordSet.Count > 0)
         {
            Othtax=0;
            for (int I = 0; I < recordS.Count; )
            {
                OthTx = (MBString.ConvertToStringArray(recordS[I]));
                decimal Tmprec = MBString.Str_Num_Val(OthTx[1]);
                decimal Tmpnrc = Tmprec;
               while (Tmpnrc == Tmprec)
               {
                  decimal Tmpnk = MBString.Str_Num_Val(OthTx[2]);

					 // Unlike the first loop, the tax type is read only when the payded record
					 // exists; a missing one just skips the row.
					 if (MiddleMan.RecordExists(conn, "payded", Tmpnk.ToString(), "recnum"))
					{
						string _taxtype = MiddleMan.GetField(conn, "payded", "taxtyp", Tmpnk.ToString(), "recnum");
						int Taxtype = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref _taxtype, "\t"));
						if (Taxtype == 7)
						{
							Othtax = Othtax + MBString.Str_Num_Val(OthTx[3]);
						}
					}
                  I++;
                  if (I < recordS.Count)
                  {
                      OthTx = (MBString.ConvertToStringArray(recordS[I]));
                     Tmpnrc = MBString.Str_Num_Val(OthTx[1]);
                  }
                  else
                  {
                     // -1 ends the inner loop once every row is consumed, and the outer test I <
                     // Count then ends the scan.
                     Tmpnrc = -1;
                  }
               }
            }
         }

         // Indexes 1 to 3 match the three field names: flat tax, other tax and their sum; for
         // example, 120.50 and 30 give 150.50.
         CmLn[1] = MBString.Str_Fmt_Num(Flatax);

         CmLn[2] = MBString.Str_Fmt_Num(Othtax);

         CmLn[3] = MBString.Str_Fmt_Num(Flatax + Othtax);
         ReportUtilities.Rpt_Usg_Str(conn, "payrec*fedtax,payrec*stetax,payrec*ttltax", RptLns[1], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
         //
         // '** Cleanup after report and exit
         ReportUtilities.Rpt_End_Rpt(conn, ref CmSt);
          }
      }

      /// <summary>
      /// Lists one employee's pay periods that touch a chosen month and year, splitting each
      /// period's ACA hours into previous, current and next month, then prints the hours falling in
      /// the chosen month. When a combined company is named in the filter, periods from that second
      /// database are added.
      /// </summary>
      public static void Rpt70000152(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
      {
          try
          {
              using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
              {
                  string[] CmLn = new string[10];
                  string RnDwn = string.Empty;
                  string CmSt = string.Empty;
                  string TmSt = string.Empty;
                  string RecFld = string.Empty;
                  string iStr = string.Empty;
                  int Wdt = 0;
                  string Jstpwr = string.Empty;
                  string Fld = string.Empty;
                  string SumSql = string.Empty;
                  string Qry = string.Empty;
                  int RowCnt = 0;
                  string dwn = string.Empty;
                  string rd = string.Empty;
                  string WhrStr = string.Empty;
                  string CoName = string.Empty;
                  string CurrentCoName = string.Empty;
                  int posempnum = 0; //startpos
                  int endpos = 0;
                  decimal empnum = 0;
                  int posCalYear = 0;
                  int posCalMonth = 0;
                  int sCalMonth = 0;
                  int iPos = 0;

                  int myCalYear = 0;
                  //Get the Company Name to check if its a Combined report
                  posempnum = GlobalValues.RepWhr.ToLower().IndexOf("payrec.empnum =") + 1;
                  // IndexOf is shifted by 1, so adding 14 lands just past the 15-character key. If
                  // the key is at index 0, endpos is 15 and the number after "payrec.empnum =" is
                  // parsed.
                  endpos = posempnum + 14;
                  empnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(endpos));
                  posCalYear = GlobalValues.RepWhr.ToLower().IndexOf("acaemp.calyer =") + 1;
                  // Year and month use the same +1 and +14 offsets to skip "acaemp.calyer =" and
                  // "acaemp.calmnt =".
                  myCalYear = (int)MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(posCalYear + 14));
                  posCalMonth = GlobalValues.RepWhr.ToLower().IndexOf("acaemp.calmnt =") + 1;
                  sCalMonth = (int)MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(posCalMonth + 14));
                  string cfSelect = string.Empty;
                  // Adding 15 skips the 16-character "combinedcompany=" key. The rest of RepWhr is
                  // taken as the linked database name, and an empty value means a single-company
                  // report.
                  int cpos = GlobalValues.RepWhr.ToLower().IndexOf("combinedcompany=") + 1;
                  if (cpos > 0)
                      cfSelect = GlobalValues.RepWhr.Substring(cpos + 15);

                  string myMonthName = string.Empty;
                  int DtlRow = 0;
                  // The fixed year only serves to build a date for the month name; for example,
                  // month 3 gives "March". A month outside 1 to 12 throws here and ends in the
                  // general catch.
                  DateTime myDateTime = new DateTime(2010, sCalMonth, 1);
                  myMonthName = myDateTime.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture);

                  // The selection text is cut at "Calendar Year =" and given a readable period,
                  // such as " for March 2014"; without that marker RepSel is left unchanged.
                  iPos = GlobalValues.RepSel.IndexOf("Calendar Year =");
                  if (iPos > -1)
                  {
                      GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, iPos);
                      GlobalValues.RepSel = GlobalValues.RepSel + " for " + myMonthName + " " + myCalYear.ToString();
                  }

                  CmSt = GlobalValues.RptHdr;
                  RnDwn = GlobalValues.RptHdr;
                  TmSt = GlobalValues.RptHdr;

                  while (TmSt.Length > 0)
                  {
                      Wdt = (int)(Wdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmSt, "\t")));
                      RowCnt = Wdt;
                      Jstpwr = MBString.Str_Nxt_Str(2, ref TmSt, GlobalValues.CrtLnf);
                  }

                  List<ACAPayrollInfo> data = new List<ACAPayrollInfo>();

                  // Both loads append to the same list. True is passed only for the logged-in
                  // company's connection, and the linked database is disposed as soon as its rows
                  // are read.
                  PayrollReports.LoadACAPayrollData(conn, ref data, true, empnum);
                  if (cfSelect.Length > 0) //Combined companies
                  {
                      using (Database linkdb = DatabaseConnection.singleton.Database.Server.GetDatabase(cfSelect))
                      {
                          using (Connection linkconn = linkdb.CreateConnection())
                          {
                              PayrollReports.LoadACAPayrollData(linkconn, ref data, false, empnum);
                          }
                      }
                  
                  }
                  // No periods from either company: the stop signal is raised, and the exception
                  // is logged and rethrown by its own catch below.
                  if (data.Count == 0)
                  {

                      PrintingStopLight.IsRed = true;
                      throw new NoRecordsFoundException();
                  }

                  decimal totalNewHours = 0;
                  foreach (ACAPayrollInfo info in data)
                  {
                      // A raised stop signal returns without printing totals or calling
                      // Rpt_End_Rpt.
                      Application.DoEvents();
                      if (PrintingStopLight.IsRed)
                      {
                          return;
                      }

                      int prdStartMth = MBDate.GetMonthValue(info.PayPeriodStart);
                      int prdStartYr = MBDate.GetYearValue(info.PayPeriodStart);
                      int prdEndMth = MBDate.GetMonthValue(info.PayPeriodEnd);
                      int prdEndYr = MBDate.GetYearValue(info.PayPeriodEnd);
                        
                      // A period is kept when either its start or its end falls in the chosen
                      // month and year. Year and month are tested together for each end, so both
                      // must match on the same end.
                      if ((prdStartYr == myCalYear && prdStartMth == sCalMonth) || (prdEndYr == myCalYear && prdEndMth == sCalMonth))
                      {


                        if (prdStartMth == sCalMonth || prdEndMth == sCalMonth)
                        {
                            
                            // A fresh array with entries 1 to 9 set empty leaves unfilled columns
                            // blank, instead of carrying values over from the previous period.
                            CmLn = new string[10];
                            for (int i = 1; i < 10; ++i) { CmLn[i] = string.Empty; }
                            CmLn[1] = info.PayrollRecordNumber.ToString();
                            CmLn[2] = info.PayPeriodStart;
                            CmLn[3] = info.PayPeriodEnd;
                            // A period starting before the chosen month, including in an earlier
                            // year, puts ACAHours1 in the previous-month column and ACAHours2 in
                            // this month. For example, 28 Dec 2013 to 3 Jan 2014 with January 2014
                            // chosen takes this branch because 2013 < 2014. Only hours placed in
                            // this month go into totalNewHours.
                            if (prdStartMth < sCalMonth || prdStartYr < myCalYear)
                            {
                                CmLn[4] = MBString.Str_Fmt_Num(info.ACAHours1);
                                totalNewHours += info.ACAHours2;
                                CmLn[5] = MBString.Str_Fmt_Num(info.ACAHours2);
                            }
                            else if (prdStartMth == sCalMonth)
                            {
                                // A period starting in the chosen month shows ACAHours1 in this
                                // month's column and counts it toward the total.
                                CmLn[5] = MBString.Str_Fmt_Num(info.ACAHours1);
                                totalNewHours += info.ACAHours1;
                            }
                            // A period running past the chosen month shows ACAHours2 in the
                            // next-month column. For example, 29 Mar to 4 Apr with March chosen
                            // gives column 5 ACAHours1 and column 6 ACAHours2.
                            if (prdEndMth > sCalMonth || prdEndYr > myCalYear)
                            {
                                CmLn[6] = MBString.Str_Fmt_Num(info.ACAHours2);
                            }
                            decimal dTotalAca = info.ACAHours1 + info.ACAHours2;
                            // Compares all hours of the period with its two ACA portions; for
                            // example, 40 total with 16 and 24 gives a difference of 0.
                            decimal dDifference = info.TotalHours - dTotalAca;
                            CmLn[7] = MBString.Str_Fmt_Num(dTotalAca);
                            CmLn[8] = MBString.Str_Fmt_Num(info.TotalHours);
                            CmLn[9] = MBString.Str_Fmt_Num(dDifference);
                            // The nine names map to CmLn[1] through CmLn[9] in order.
                            ReportUtilities.Rpt_Usg_Str(conn, "payrec*recnum,payrec*strprd,payrec*payprd,payrec*primth,payrec*thsmth,payrec*nxtmth,payrec*ttlaca,payrec*ttlhrs,payrec*ttldif", RptLns[1], CmLn, ref RnDwn, ref Wdt, ref GlobalValues.RptHdr);
                            // Locates the row just printed and updates DtlRow by reference for the
                            // drill-down call.
                            dwn = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RnDwn, ref DtlRow);

                            // Drill-down to the payroll record is attached only to rows from the
                            // logged-in company, so linked-company rows print without it.
                            if (info.IsCurrentLoggedInCompany)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], dwn, drillDownController, ref DtlRow, "payrec.recnum", "payrec*recnum", "", "", false);
                            }
                        }
                      }
                        
                  }

                  // SumSql is still empty, so the second template line prints with no field names.
                  ReportUtilities.Rpt_Usg_Str(conn, SumSql, RptLns[2], CmLn, ref RnDwn, ref Wdt, ref GlobalValues.RptHdr);

                  CmLn[1] = MBString.Str_Fmt_Num(totalNewHours);

                  ReportUtilities.Rpt_Usg_Str(conn, "payrec*thsmth", RptLns[3], CmLn, ref RnDwn, ref Wdt, ref GlobalValues.RptHdr);

                  ReportUtilities.Rpt_End_Rpt(conn, ref RnDwn);
              }
          }
          catch (CustomErrorException cee)
          {
              // Custom errors and the no-records signal are logged and rethrown unchanged.
              Sage.Diagnostics.Log.Exception(cee, "", "");
              throw cee;
          }
          catch (NoRecordsFoundException nrfe)
          {
              Sage.Diagnostics.Log.Exception(nrfe, "", "");
              throw nrfe;
          }
          catch (Exception ex)
          {
              // Any other failure is logged and replaced by a CustomErrorException whose message
              // puts a fixed prefix before the original text.
              Sage.Diagnostics.Log.Exception(ex, "", "");
              throw new CustomErrorException("Error in Rpt05030421. " + ex.Message);
          }

      }

      /// <summary>
      /// Prints one cash-flow line for the job in the filter: billed totals, receivables net of the
      /// paid share of two tax columns, job cost, the payables balance net of tax, and the
      /// resulting cash figures, with drill-downs on five columns.
      /// </summary>
      public static void Rpt70000162(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
      {
          using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
          {
            string[] CmLn = new string[10];
            string dwn = String.Empty;
            int posjobnum = 0;
            decimal jobnum = 0;
            string CmSt = String.Empty;
            string TmSt = String.Empty;
            int Wdt = 0;
            string Jstpwr = string.Empty;

            mDrillDownController = drillDownController;

            CmSt = GlobalValues.RptHdr;

            TmSt = GlobalValues.RptHdr;

            while (TmSt.Length > 0)
            {

                Wdt = (int)(Wdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmSt, "\t")));

                Jstpwr = MBString.Str_Nxt_Str(2, ref TmSt, GlobalValues.CrtLnf);

            }

            // With the +1 on IndexOf, adding 14 starts the parse just past the 15-character
            // "actrec.recnum =" key.
            posjobnum = GlobalValues.RepWhr.ToLower().IndexOf("actrec.recnum =") + 1;

            jobnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(posjobnum + 14));


            // The stop signal is checked once here, before any query runs.
            Application.DoEvents();

            if(PrintingStopLight.IsRed)
            {
                return;
            }

            decimal Cstamt = 0;
            decimal jobBal = 0;
            decimal L1invbal = 0;
            decimal L1invttl = 0;
            int height = 0;
            // Cstamt becomes the sum of this job's cost amounts with status 1.
            string SqlStmt = "SELECT cstamt FROM jobcst WHERE jobnum = " + jobnum.ToString() + " AND status = 1";
            string[] rec = new string[2];
            RowData rowPm = conn.ReadData(SqlStmt);
            List<string> recordSet = rowPm.GetFieldData();
                  
                  foreach(string row in recordSet)
                  {
                     rec = (MBString.ConvertToStringArray(row));
                     Cstamt = Cstamt + MBString.Str_Num_Val(rec[1]);

                  }

            SqlStmt = "SELECT ttlpad,invamt,gstamt,hstamt,pstamt,status,invttl FROM acrinv WHERE jobnum = " + jobnum.ToString() + " AND status < 5";
            rec = new string[8];

            RowData rowPrm = conn.ReadData(SqlStmt);
            List<string> recordSe = rowPrm.GetFieldData();
            decimal orgInvttl=0;
            // Columns come from index 1 as ttlpad, invamt, gstamt, hstamt, pstamt, status and
            // invttl. The local named gstamt holds invamt, and taxamt is the gstamt column plus
            // the hstamt column.
            foreach (string ro in recordSe)
            {
                rec = (MBString.ConvertToStringArray(ro));
                decimal gstamt = MBString.Str_Num_Val(rec[2]);
                decimal taxamt = MBString.Str_Num_Val(rec[3])+MBString.Str_Num_Val(rec[4]);
                decimal allocTotal=0;
                // The tax share follows the paid fraction of invttl and is skipped when invttl is
                // 0, avoiding a divide by zero. For example, tax 100 with 550 paid of 1100 gives
                // 50, so L1invbal grows by 500.
                if(MBString.Str_Num_Val(rec[7]) != 0)
                    allocTotal = taxamt * (MBString.Str_Num_Val(rec[1])/MBString.Str_Num_Val(rec[7]));

                // L1invttl adds invamt and pstamt for each invoice, while orgInvttl sums invttl.
                decimal Totalamt = gstamt + MBString.Str_Num_Val(rec[5]);
                L1invttl = L1invttl + Totalamt;

                decimal L1invttl2 = MBString.Str_Num_Val(rec[1]);
                L1invbal = L1invbal + L1invttl2 - allocTotal;
                orgInvttl = orgInvttl + MBString.Str_Num_Val(rec[7]);
            }


            SqlStmt = "SELECT invbal,invamt,gstamt,hstamt,pstamt,invttl FROM acpinv WHERE jobnum = " + jobnum.ToString() + " And status < 5";
            rec = new string[7];

            RowData rowPmr = conn.ReadData(SqlStmt);
            List<string> recordS = rowPmr.GetFieldData();
                  // Payables columns from index 1 are invbal, invamt, gstamt, hstamt, pstamt and
                  // invttl. Each invoice adds its balance less that balance's share of gstamt plus
                  // hstamt; for example, 300 of 1200 with tax 120 adds 270.
                  foreach (string rw in recordS)
                  {
                      rec = (MBString.ConvertToStringArray(rw));
                      decimal taxamt = MBString.Str_Num_Val(rec[3]) + MBString.Str_Num_Val(rec[4]);
                      decimal allocTotal = 0;
                      if (MBString.Str_Num_Val(rec[6]) != 0)
                          allocTotal = taxamt * (MBString.Str_Num_Val(rec[1]) / MBString.Str_Num_Val(rec[6]));

                      decimal orgAmt = MBString.Str_Num_Val(rec[1]);

                      jobBal += orgAmt - allocTotal;

                  }
                  // Cost less open payables gives cashOut, and L1invbal less cashOut gives the
                  // closing cash. For example, cost 5000, jobBal 1000 and L1invbal 4500 give 4000
                  // and 500.
                  decimal cashOut = Cstamt - jobBal;

                  decimal cashClsBal = L1invbal - cashOut;

            CmLn[1] = jobnum.ToString();
            // The job name is read from actrec using the same job number.
            CmLn[2] = MiddleMan.GetField(conn, "actrec", "jobnme", jobnum.ToString(), "recnum");
              
            CmLn[3] = MBString.Str_Fmt_Num(orgInvttl);
            CmLn[4] = MBString.Str_Fmt_Num(L1invttl);
            CmLn[5] = MBString.Str_Fmt_Num(L1invbal);
            CmLn[6] = MBString.Str_Fmt_Num(Cstamt);
            CmLn[7] = MBString.Str_Fmt_Num(jobBal);
            CmLn[8] = MBString.Str_Fmt_Num(cashOut);
            CmLn[9] = MBString.Str_Fmt_Num(cashClsBal);
            // The nine names map to CmLn[1] through CmLn[9]; the drill-down calls below refer to
            // these names.
            ReportUtilities.Rpt_Usg_Str(conn, "actrec.recnum,actrec.jobnme,arinvt*todate,argrsb*balnce,aramtp*amtpad,actrec*cstdte,apgrsb*grsbal,arcash*cshout,apcash*cshflw", RptLns[1], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);

            //set the row to be the last row
            dwn = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, CmSt, ref height);
            
            //drilldown on this row
            //Sales Invoiced
            string rd = "acrinv.jobnum = " + jobnum.ToString() + " And acrinv.status < 5";
            // Each call ties one column of the printed row to a report file and a where-clause,
            // placed through the height found above.
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], dwn, mDrillDownController, ref height, "", "arinvt*todate", "03010221.RPF", rd, true);
            //balance owing
            rd = "actrec.recnum  = " + jobnum.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], dwn, mDrillDownController, ref height, "", "argrsb*balnce", "70000156.Rpf", rd, true);
            //Amount paid
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], dwn, mDrillDownController, ref height, "", "aramtp*amtpad", "70000158.Rpf", rd, true);
            //Job Cost
            rd = "jobcst.jobnum = " + jobnum.ToString() + " And jobcst.status = 1";
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], dwn, mDrillDownController, ref height, "", "actrec*cstdte", "06010221.RPF", rd, true);
            //Payables Balance
            rd = "actrec.recnum  = " + jobnum.ToString();
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], dwn, mDrillDownController, ref height, "", "apgrsb*grsbal", "70000159.Rpf", rd, true);
           
            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
            //
            //'** Cleanup after report and exit
            ReportUtilities.Rpt_End_Rpt(conn, ref CmSt);
          }
      }

      /// <summary>
      /// Lists the job's receivable invoices with status below 5, each with a drill-down to its
      /// record, then the total of the invoice amounts including pstamt.
      /// </summary>
      public static void Rpt70000156(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
      {
          using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
          {
            string[] CmLn = new string[10];
            string dwn = String.Empty;
            int posjobnum = 0;
            decimal jobnum = 0;
            string CmSt = String.Empty;
            string TmSt = String.Empty;
            int Wdt = 0;
            string Jstpwr = string.Empty;

            mDrillDownController = drillDownController;

            CmSt = GlobalValues.RptHdr;

            TmSt = GlobalValues.RptHdr;

            while (TmSt.Length > 0)
            {

                Wdt = (int)(Wdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmSt, "\t")));

                Jstpwr = MBString.Str_Nxt_Str(2, ref TmSt, GlobalValues.CrtLnf);

            }

            posjobnum = GlobalValues.RepWhr.ToLower().IndexOf("actrec.recnum =") + 1;

            // The job number is read from a fixed offset past the key and trimmed before it is
            // parsed.
            jobnum = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(posjobnum + 16).Trim());

            Application.DoEvents();

            if (PrintingStopLight.IsRed)
            {
                return;
            }

            string SqlStmt = "SELECT recnum,invnum,invdte,invamt,pstamt FROM acrinv WHERE jobnum = " + jobnum.ToString() + " AND status < 5";
            string[] rec = new string[6];
            RowData rowPm = conn.ReadData(SqlStmt);
            List<string> recordSet = rowPm.GetFieldData();
            decimal totalAmt = 0;
            int height = 0;
                  foreach (string row in recordSet)
                  {
                     rec = (MBString.ConvertToStringArray(row));
                     // Columns come from index 1 as recnum, invnum, invdte, invamt and pstamt, so
                     // rec[4] plus rec[5] is the amount with pstamt; for example, 1000 and 70 give
                     // 1070.
                     decimal L2invamt = MBString.Str_Num_Val(rec[4]) + MBString.Str_Num_Val(rec[5]);

                     totalAmt += L2invamt;
                     CmLn[1] = (rec[1]);
                     CmLn[2] = (rec[2]);
                     CmLn[3] = (rec[3]);
                     CmLn[4] = MBString.Str_Fmt_Num(L2invamt);

                     // The row is printed from CmLn, which holds the first three raw fields and
                     // the invoice amount including tax.
                     ReportUtilities.Rpt_Usg_Str(conn, "acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.invamt", RptLns[1], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);

                     //set the row to be the last row
                     dwn = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, CmSt, ref height);

                     // The drill-down is keyed on acrinv.recnum for the row GetBottomDetailRows
                     // just located.
                     ReportUtilities.CodedReportMiracleWorker(RptLns[1], dwn, mDrillDownController, ref height, "acrinv.recnum", "acrinv.recnum", "", "", false);
                     
                  }

                    // With no invoices no detail rows print, and the total below is formatted from
                    // zero.
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
                    CmLn[1] = MBString.Str_Fmt_Num(totalAmt);
                    ReportUtilities.Rpt_Usg_Str(conn, "acrinv.invamt", RptLns[3], CmLn, ref CmSt, ref Wdt, ref GlobalValues.RptHdr);
                    //'** Cleanup after report and exit
                    ReportUtilities.Rpt_End_Rpt(conn, ref CmSt);
          }
      }
   }
}
