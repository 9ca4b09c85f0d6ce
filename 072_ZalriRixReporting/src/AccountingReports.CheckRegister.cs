/*
 * Builds a check register report from ledger transactions and writes detail and summary rows
 * through ReportUtilities. It first validates the selection: the chosen ledger account must have
 * type 1, and a numeric selection may not be combined with a period/year. It then edits the shared
 * GlobalValues.RptSql to exclude period-zero rows and to add a sort, queries into a temporary
 * file, and reads it row by row. Rows that share a record number are merged into one check line
 * with their amounts summed. Check and amount totals are then printed with CountA and Sum formulas
 * over the first and last detail cells.
 */
using System;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;


namespace ZalriRix.Reporting
{
   public partial class AccountingReports
   {
      /// <summary>
      /// RptLns[1] is the detail line template, RptLns[2] is printed once after the loop, and
      /// RptLns[3] is the summary row. Validation failures throw CustomErrorException after turning
      /// the stop light red.
      /// </summary>
      public static void Rpt02060021(string[] RptLns, Controller drillDownController)
      {
         string[] RptUsg = new string[2 + 1];
         // Pgl_Acm is 1-based with slot 0 unused, giving one slot for each of the seven detail
         // columns.
         string[] Pgl_Acm = new string[7 + 1];
         string RptStr;
         string SelStr;
         string WhrStr;
         string RptHdr = string.Empty;
         string CmdStr = string.Empty;


         int Dbs_Ety;
         int Rpt_Vrg = 0;
         int Dtl_Vrg = 0;
         string GetStr = string.Empty;
         int Var_Int;
         int Fst_Fil;
         int Fld_Cnt;

         decimal BnlPos;

         // This is stored in the shared static field before any validation, so it is set even when
         // the report stops early.
         mDrillDownController = drillDownController;

         decimal PrvNum = 0m;
         string NxtStr = string.Empty;
         string TmpStr = string.Empty;
         bool InvVar = false;

         string Sm2Cmd;
         decimal LgrId;

         try
         {
            // When the first selection is zero and the period check returns non-zero, the method
            // returns without an error and without setting the stop light.
            if (StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[2]) == 0 &&
                StandardReports.Rpt_Vfy_Prd(0) != 0)
            {
               return;
            }

            //make sure the account in the SELection is actually a Checkings account
            int Lct = GlobalValues.RptSql.IndexOf("lgract =") + 1;
            // Lct is one past the match start, so Lct+8 skips the 8-character "lgract =" plus one
            // more character: in "lgract = 42" the parse starts at "4".
            decimal AccountKeyToSearchFor = StringUtilities.MBString.Str_Num_Val(GlobalValues.RptSql.Substring(Lct + 8));
            // This reads the acttyp field of the lgract record whose recnum equals the parsed key.
            // The error below treats type 1 as a checking account.
            int AcctType = (int)StringUtilities.MBString.Str_Num_Val(DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", AccountKeyToSearchFor.ToString(), "recnum"));
            if (AcctType != 1)
            {
               PrintingStopLight.IsRed = true;
               string ErrStr = "A valid checking account must be chosen in the Selection Criteria tab!";
               if (GlobalValues.IsCanadaVersion)
               {
                  ErrStr = "A valid chequing account must be chosen in the Selection Criteria tab!";
               }
               throw new CustomErrorException(ErrStr);
            }

            // check that the user has not selected an account AND a date range/period
            if (StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0 ||
                StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection2[2]) > 0)
            {
               //if there is a value in Period/Yr in the date range
               if (ReportObjects.PeriodYearSelection1.Length > 0 || ReportObjects.PeriodYearSelection2.Length > 0)
               {
                  PrintingStopLight.IsRed = true;
                  string ErrStr = "Reminder: Check register can be run for a period or for a date range, but not both.";
                  if (GlobalValues.IsCanadaVersion)
                  {
                     ErrStr = "Reminder: Cheque register can be run for a period or for a date range, but not both.";
                  }
                  throw new CustomErrorException(ErrStr);
               }
            }

            // Create cst str and get len.
            RptStr = GlobalValues.RptHdr;
            RptHdr = GlobalValues.RptHdr;
 
            // For each header line, this adds the value Str_Nxt_Str(3, ..., tab) returns to
            // Rpt_Vrg, then consumes the rest of the line up to CrtLnf.
            while (RptHdr.Length > 0)
            {
               Rpt_Vrg = (int)(Rpt_Vrg + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str((ushort)3,
                  ref RptHdr, "\t")));
               StringUtilities.MBString.Str_Nxt_Str((ushort)2, ref RptHdr, GlobalValues.CrtLnf);
            }

            // Everything between the first six characters and FROM is the field list. It becomes
            // GlbFld, sizes Fld_Prt_1, and names the fields for the RptLns[2] line.
            TmpStr = GlobalValues.RptSql.Substring(6).Trim();

            Lct = TmpStr.ToUpper().IndexOf("FROM") + 1;
            string TableToSearch = TmpStr.Substring(0, System.Math.Min(TmpStr.Length, Lct - 1)).Trim();
            GlobalValues.GlbFld = TableToSearch;
            // Exclude beginning balance records
            GlobalValues.RptSql += " And lgrtrn.actprd <> 0";
            // RptOpt 2 sorts by check number, 3 by date, and any other value by record number.
            switch (GlobalValues.RptOpt)
            {
               case 2:
                  GlobalValues.RptSql += " order by lgrtrn.trnnum";
                  break;
               case 3:
                  GlobalValues.RptSql += " order by lgrtrn.trndte";
                  break;
               default:
                  GlobalValues.RptSql += " order by lgrtrn.recnum";
                  break;
            }

            TmpStr = GlobalValues.AllFld;
            SelStr = StandardReports.Rpt_Fld_Clc();
            WhrStr = StandardReports.Rpt_Whr_Fld();
            TmpStr = TmpStr + SelStr + WhrStr;
            // A -1 from the screen check ends the report quietly, with the stop light red and no
            // exception.
            if (StandardReports.Rpt_Chk_Scr(ref TmpStr) == -1)
            {
               PrintingStopLight.IsRed = true;
               return;
            }

            // Do query and get path.
            Dbs_Ety = DB.CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref GetStr, ref GlobalValues.RptSql, ref TableToSearch, ref CmdStr);

            // Get fld count.
            Fld_Cnt = StringUtilities.MBString.Str_Ins_Cnt(TableToSearch, ",") + 1;
            // The array is 1-based. For "a,b,c" there are 2 commas, so Fld_Cnt is 3 and the array
            // length is 4.
            string[] Fld_Prt_1 = new string[Fld_Cnt + 1];


            if (Dbs_Ety == 0)
            {
               // The temporary query file is deleted before throwing, because nothing will read
               // it.
               MBFile.Fil_Kil_Fle(CmdStr);    //kill the data file
               PrintingStopLight.IsRed = true;
               throw new NoRecordsFoundException();
            }
            // A non-zero Fst_Fil means Fld_Prt_1 holds a row. Var_Int carries the read position
            // into each later Dbs_Nxt_Fil call.
            Fst_Fil = DataFunctions.Dbs_Fst_Fil(CmdStr, out Var_Int, Fld_Prt_1);

            // ################################################################
            // Main loop
            decimal TtlNum = 0m;
            decimal TtlAmt = 0m;
            string PglTpt = string.Empty;
            string PglTpf = string.Empty;
            string TpStartVariable = string.Empty;
            string TpEndingVariable = string.Empty;
            bool HasFirstCheck = false;
            string GuidStr;
            string NumGuid;
            string AmtGuid;

            while (Fst_Fil != 0)
            {
               // Pumping UI messages lets a user action set the stop light, which ends the report
               // between checks.
               System.Windows.Forms.Application.DoEvents();
               if (PrintingStopLight.IsRed)
               {
                  return;
               }

               // copy Fld_Prt to Pgl_Acm 
               Pgl_Acm = new string[7 + 1];
               // A status of 3 in field 7 marks a void. It is shown with "V", and its amount never
               // enters the line or grand totals.
               if (StringUtilities.MBString.Str_Num_Val(Fld_Prt_1[7]) == 3)
               {
                  Pgl_Acm[1] = Fld_Prt_1[1];
                  Pgl_Acm[2] = Fld_Prt_1[2];
                  NxtStr = Pgl_Acm[2];
                  Pgl_Acm[3] = "V";
                  Pgl_Acm[4] = Fld_Prt_1[3];
                  Pgl_Acm[5] = Fld_Prt_1[5];
                  Pgl_Acm[6] = Fld_Prt_1[4];
                  Pgl_Acm[7] = "";
                  InvVar = true;
               }
               else
               {
                  Pgl_Acm[1] = Fld_Prt_1[1];
                  Pgl_Acm[2] = Fld_Prt_1[2];
                  // Check for sequential numbering....
                  if (StringUtilities.MBString.Str_Num_Val(Pgl_Acm[2]) != (StringUtilities.MBString.Str_Num_Val(NxtStr) + 1) && InvVar == true)
                  {
                     // A gap is flagged when the number is not the previous one plus 1, but only
                     // from the second row on. Voids also advance NxtStr, so with 1001, void 1002,
                     // 1003 nothing is flagged, while 1001 then 1003 marks 1003.
                     Pgl_Acm[3] = "*";
                  }
                  else
                  {
                     Pgl_Acm[3] = "";
                  }
                  Pgl_Acm[4] = Fld_Prt_1[3];
                  Pgl_Acm[5] = Fld_Prt_1[5];
                  Pgl_Acm[6] = Fld_Prt_1[4];

                  // Get next in line.
                  NxtStr = Pgl_Acm[2];
                  InvVar = true;
               }

               // ***********************************************************
               // Loop for splits and get total amt.
               LgrId = StringUtilities.MBString.Str_Num_Val(Fld_Prt_1[1]);
               // Consecutive rows with the same record number (splits) are folded into this line.
               // The row that ends the inner loop stays in Fld_Prt_1 as the next outer pass's
               // first row, so the outer loop never reads on its own.
               PrvNum = LgrId;
               BnlPos = 0.00m;
               while (PrvNum == LgrId)
               {
                  if (StringUtilities.MBString.Str_Num_Val(Fld_Prt_1[7]) != 3)
                  {
                     BnlPos = BnlPos + StringUtilities.MBString.Str_Num_Val(Fld_Prt_1[6]);
                     // running totals for the bottom..."Total Checks"
                     TtlAmt = TtlAmt + StringUtilities.MBString.Str_Num_Val(Fld_Prt_1[6]);
                  }
                  Fst_Fil = DataFunctions.Dbs_Nxt_Fil(CmdStr, Var_Int, ref Fld_Prt_1);
                  if (Fst_Fil == 0)
                  {
                     // -1 stops the inner loop at end of data. Fst_Fil, now 0, also ends the outer
                     // loop.
                     PrvNum = -1;
                  }
                  else
                  {
                     PrvNum = StringUtilities.MBString.Str_Num_Val(Fld_Prt_1[1]);
                  }
               }

               // The summed split amounts overwrite slot 7, including for voids, which sum to
               // zero.
               Pgl_Acm[7] = StringUtilities.MBString.Str_Fmt_Num(BnlPos);
               // TtlNum counts every check line, voids included, while TtlAmt leaves voids out.
               TtlNum++;

               ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgr*skp,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*payee1,lgrtrn*amount", RptLns[1], Pgl_Acm,
                     ref RptStr, ref Rpt_Vrg, ref GlobalValues.RptHdr, "lgrtrn*recnum,lgrtrn*amount");

               // Remember the first and last cells for the summary formulas
               GuidStr = ReportUtilities.GetLastReportGUIDs(2);
               // The two GUIDs come in the order number, then amount, matching the tracked column
               // list passed to Rpt_Usg_Str above.
               NumGuid = StringUtilities.MBString.Str_Nxt_Stx(ref GuidStr, ",");
               AmtGuid = StringUtilities.MBString.Str_Nxt_Stx(ref GuidStr, ",");
               // The first written line fixes both range starts, and each later line moves only
               // the range ends.
               if (!HasFirstCheck)
               {
                  HasFirstCheck = true;
                  PglTpt = AmtGuid;
                  PglTpf = PglTpt;
                  TpStartVariable = NumGuid;
                  TpEndingVariable = TpStartVariable;
               }
               else
               {
                  PglTpf = AmtGuid;
                  TpEndingVariable = NumGuid;
               }

               string returnHL = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptStr,
                     ref Dtl_Vrg);
               // This links the detail rows just written to drill-down by lgrtrn.recnum, advancing
               // Dtl_Vrg.
               ReportUtilities.CodedReportMiracleWorker(RptLns[1], returnHL, mDrillDownController, ref Dtl_Vrg,
                        "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
            } //end of main loop

            // The custom format groups thousands, so 1234 becomes "1,234", and zero formats as an
            // empty string.
            RptUsg[1] = TtlNum.ToString("###,###,###");
            RptUsg[2] = StringUtilities.MBString.Str_Fmt_Cur(TtlAmt);

            // Print last line/widows harbinger
            ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref RptStr, ref Rpt_Vrg);

            // Print it.
            ReportUtilities.Rpt_Usg_Str(TableToSearch, RptLns[2], Fld_Prt_1, ref RptStr, ref Rpt_Vrg, ref GlobalValues.RptHdr);

            Sm2Cmd = "";
            // Formulas are built only when at least one detail line was written. Otherwise the
            // summary row gets just the RptUsg values.
            if (PglTpt.Length > 0)
            {
               // Each entry is a field name, CHR164, then a function over a CHR167-quoted
               // first..last GUID range. The two entries are joined by CHR177.
               Sm2Cmd = "lgrtrn*numchk" + GlobalValues.CHR164 + "CountA(" + GlobalValues.CHR167 + TpStartVariable + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + TpEndingVariable + GlobalValues.CHR167 + ")" +
                        GlobalValues.CHR177 +
                        "lgrtrn*ttlamt" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + PglTpt + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + PglTpf + GlobalValues.CHR167 + ")";
            }
            ReportUtilities.Rpt_Usg_Str("lgrtrn*numchk,lgrtrn*ttlamt", RptLns[3], RptUsg, ref RptStr, ref Rpt_Vrg, ref GlobalValues.RptHdr, "lgrtrn*numchk,lgrtrn*ttlamt", Sm2Cmd);
            // The report is closed only after the summary row is written.
            ReportUtilities.Rpt_End_Rpt(ref RptStr);
         }
         catch (CustomErrorException ex)
         {
            // Known report errors are rethrown unwrapped, so callers can tell a validation stop or
            // an empty result from a failure.
            throw ex;
         }
         catch (NoRecordsFoundException ex)
         {
            throw ex;
         }
         catch (Exception ex)
         {
            // Any other exception is wrapped with the report name prefixed to its message.
            throw new CustomErrorException("Error in Rpt02060021. " + ex.Message);
         }
      }

      //Overloaded Rpt02060031 to now accept a DrillDownController. It is null...since the parameter is optional....
      //should only be used from an Export event
      public static void Rpt02060031(string[] RptLns)
      {
         // This forwards to the two-argument overload with a null drill-down controller.
         Rpt02060031(RptLns, null);
      }
   }
}
