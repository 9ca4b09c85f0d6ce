/*
 * Builds two equipment ledger reports for the ledger account chosen by UTIL_Globals.RptOpt. One
 * lists the transaction lines of each equipment item with debit and credit subtotals. The other
 * folds earlier transactions into each item's beginning amount and carries a running balance
 * through every line. Both methods parse the shared report header to total LthRpt and temporarily
 * rewrite slots of UTIL_ReportObjects.DataField1 and DataField2, so that Rpt_Whr_Rpt builds its
 * criteria on ledger or equipment columns. They then query through one connection and emit rows
 * with Rpt_Usg_Str, using the line templates RptLns[1] to RptLns[6].
 */
using RENBEREN = NorveTor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using ZalriRix.DataAccess;
using UTIL_ErrorHandling = ZalriRix.ReportManager;
using UTIL_Globals = ZalriRix.ReportManager.GlobalValues;
using UTIL_ReportObjects = ZalriRix.ReportManager.ReportObjects;
using UTIL_ReportUtilities = ZalriRix.ReportManager.ReportUtilities;
using UTIL_PageObject = ZalriRix.ReportManager.PageObject;
using UTIL_Printing = ZalriRix.PrintingUtilities;
using UTIL_MBStrings = ZalriRix.StringUtilities.MBString;
using UTIL_StandardReports = ZalriRix.ReportManager.StandardReports;

namespace ZalriRix.Reporting
{
  /// <summary>
  /// 08/01/03 x Rpt08010321 - Equipment Capital Collection Report
  /// 08/01/03 x Rpt08010331 - Equipment Capital Collection Report w/trans
  /// </summary>
  public class EquipmentReports
  {
    /// <summary>
    /// Shared by both reports and overwritten at the start of every run, so the drill-down calls
    /// made while rows are emitted use the controller passed to the most recent call.
    /// </summary>
    public static DrillDown.Controller mDrillDownController;
    public static int EqpPrd;
    public static bool pblnIsEquipmentCheck;

    //--------------------------------------Report08010321--------------------------------------------
    /// <summary> Equipment Capital Report (ESC_CAP_02).</summary>
    /// <remarks>08/01/03
    /// Rpt08010321 = Equipment Capital Collection Report</remarks>
    public static void Rpt08010321(string[] RptLns)
    {
      // Runs the report with no drill-down controller.
      Rpt08010321(RptLns, null);
    }

    /// <summary>
    /// Prints one header row per equipment subaccount, that subaccount's ledger lines, a
    /// debit/credit subtotal and a grand total. Rows from the single query are grouped by runs of
    /// equal subaccount, so the query must keep ordering by lgtnln.subact first.
    /// </summary>
    public static void Rpt08010321(string[] RptLns, DrillDown.Controller drillDownController)
    {
      string[] RptPck = new string[3];
      string RptHdr;
      string RptRws = String.Empty;
      string CalFld;
      int LthRpt = 0;
      decimal LstDat;
      decimal AccNum;
      string FldCap = String.Empty;
      int lngIndex;
      string EqpSav = String.Empty;
      string EqpTypSav = String.Empty;
      string WhrSav = String.Empty;
      string WhrSav2 = String.Empty;
      string WhrSav3 = String.Empty;
      string PrdSav1 = String.Empty;
      string FldSav;
      string StrCri = String.Empty;
      string sTemp;
      int iNumSel = 0;
      int iNumFld = 0;
      string strTemp;
      string strTemp2;
      decimal dblCht = 0;
      decimal dblCrd = 0;
      decimal dblTotalCht = 0;
      decimal dblTotalCrd = 0;
      string TotLst;
      int NumAdv = 0;
      // The controller is stored before any row is emitted because the drill-down calls below read
      // the static field, not the parameter.
      mDrillDownController = drillDownController;
      try
      {
        using (RENBEREN.SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
        {
          RptHdr = UTIL_Globals.RptHdr;
          CalFld = UTIL_Globals.RptHdr;
          // CalFld is a working copy of the header that Str_Nxt_Str consumes by reference. Each
          // pass adds the numeric value of the third tab-separated field to LthRpt and then moves
          // past the line break, and the loop stops once the copy is empty.
          while (CalFld.Length > 0)
          {
            LthRpt = (int)(LthRpt + UTIL_MBStrings.Str_Num_Val(UTIL_MBStrings.Str_Nxt_Str(3, ref CalFld, "\t")));
            RptRws = UTIL_MBStrings.Str_Nxt_Str(2, ref CalFld, UTIL_Globals.CrtLnf);
          }

          // Picks the ledger account and the caption put in front of the report selection text.
          // Any other option leaves the caption empty and filters on account 0.
          switch (UTIL_Globals.RptOpt)
          {
            case 1:
              AccNum = UTIL_Globals.LgrDed[4];
              FldCap = "Capital ";
              break;
            case 2:
              AccNum = UTIL_Globals.LgrDed[5];
              FldCap = "Depreciation ";
              break;
            case 3:
              AccNum = UTIL_Globals.LgrDed[7];
              FldCap = "Loans ";
              break;
            default: //just to be safe
              AccNum = 0;
              break;
          }

          int iPrexNo = 0;
          int iYearNo = 0;

          UTIL_ReportUtilities.GetPeriodAndYearFromCriteria(UTIL_ReportObjects.PeriodYearSelection1, out iPrexNo, out iYearNo);
          UTIL_ReportUtilities.GetPeriodAndYearFromCriteria(UTIL_ReportObjects.PeriodYearSelection2, out iPrexNo, out iYearNo);


          string nonFormattedString = @"Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";

          // Saves the first three criteria slots, which are restored at the EndOfTheWorld label or
          // just before the no-records exception is thrown, so that the caller's selection
          // survives this run.
          EqpSav = UTIL_ReportObjects.DataField1[1];
          EqpTypSav = UTIL_ReportObjects.DataField2[1];
          WhrSav = UTIL_ReportObjects.DataField1[2];
          WhrSav2 = UTIL_ReportObjects.DataField2[2];
          WhrSav3 = UTIL_ReportObjects.DataField1[3];
          PrdSav1 = UTIL_ReportObjects.DataField2[3];

          //modify...
          UTIL_ReportObjects.DataField1[1] = "lgtnln.subact";
          UTIL_ReportObjects.DataField2[1] = "lgtnln.subact";

          UTIL_ReportObjects.DataField1[2] = "lgrtrn.actprd";
          UTIL_ReportObjects.DataField2[2] = "lgrtrn.actprd";

          UTIL_ReportObjects.DataField1[3] = "lgrtrn.entdte";

          UTIL_ReportObjects.DataField2[3] = "lgrtrn.entdte";

          // With the slots pointed at subaccount, accounting period and entry date, Rpt_Whr_Rpt
          // returns StrCri as criteria on those ledger columns. An empty StrCri adds no extra And
          // clause to the query.
          UTIL_ReportUtilities.Rpt_Whr_Rpt(db, "lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref StrCri);

          //Set the report selection
          UTIL_Globals.RepSel = FldCap + UTIL_Globals.RepSel;

          // The ordering by subaccount, record number and line number keeps each equipment item's
          // lines adjacent and in posting order, which the grouping loop below relies on.
          nonFormattedString = nonFormattedString + "Where lgrtrn.status < 3 and lgtnln.lgract = " + AccNum.ToString() + (StrCri == "" ? "" : " And " + StrCri) + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";

          sTemp = UTIL_Globals.AllFld;
          sTemp = sTemp + ",eqpmnt.eqpnme";
          /* compute calculated fields */
          CalFld = UTIL_StandardReports.Rpt_Fld_Clc();
          strTemp = UTIL_StandardReports.Rpt_Whr_Fld();
          sTemp = sTemp + CalFld + strTemp;
          // A result of -1 from the field check stops the report before any query runs. The goto
          // leaves the using block, which disposes the connection, and still restores the criteria
          // slots.
          if (UTIL_StandardReports.Rpt_Chk_Scr(ref sTemp) == -1)
          {
            UTIL_Printing.PrintingStopLight.IsRed = true;
            goto EndOfTheWorld;
          }
          
          RowData rd = MiddleMan_Extensions.ReadData(db, nonFormattedString, false, out FldSav, false, false);
          IList<String> oRecs = rd.GetFieldData();
          iNumSel = oRecs.Count;
          // The field count is the number of commas plus one. The row array gets one extra slot
          // because rows are read 1-based: [1] subaccount, [2] record number, [3] transaction
          // number, [4] date, [5] description, [6] account, [7] debit, [8] credit.
          iNumFld = UTIL_MBStrings.Str_Ins_Cnt(FldSav, ",") + 1;
          string[] DatRow = new string[iNumFld + 1];

          // An empty result sets the stop light, restores the criteria slots and throws.
          if (iNumSel == 0)
          {
            UTIL_Printing.PrintingStopLight.IsRed = true;
            UTIL_ReportObjects.DataField1[1] = EqpSav;
            UTIL_ReportObjects.DataField2[1] = EqpTypSav;
            UTIL_ReportObjects.DataField1[2] = WhrSav;
            UTIL_ReportObjects.DataField2[2] = WhrSav2;
            UTIL_ReportObjects.DataField1[3] = WhrSav3;
            UTIL_ReportObjects.DataField2[3] = PrdSav1;
            throw new UTIL_ErrorHandling.NoRecordsFoundException();
          }

          lngIndex = 0;
          // lngIndex is advanced only inside the inner group loop, so each pass of this loop
          // handles exactly one subaccount group.
          while (lngIndex < oRecs.Count)
          {
            DatRow = UTIL_MBStrings.ConvertToStringArray(oRecs[lngIndex]);
            // Lets the UI process events so that the stop light can be turned red mid-run. It is
            // checked once per equipment group, not once per detail line.
            Application.DoEvents();                                                                         
            if (UTIL_Printing.PrintingStopLight.IsRed)                                                      
            {                                                                                               
              goto EndOfTheWorld;                                                                       
            }
            UTIL_ReportUtilities.Rpt_Wid_Orp(db, "1,2,3,4", RptLns,  UTIL_Globals.RptHdr, ref RptHdr, ref LthRpt);
            string[] DatPk1 = new string[11];
            strTemp2 = MiddleMan.GetField(db, "eqpmnt", "eqpnme", DatRow[1], "recnum");
            // The group caption joins the trimmed subaccount and the equipment name looked up by
            // that number as recnum, for example "12 - Loader".
            DatPk1[1] = DatRow[1].Trim() + " - " + strTemp2;

            UTIL_ReportUtilities.Rpt_Usg_Str(db, "eqpmnt*eqpnme", RptLns[1], DatPk1, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr, UTIL_PageObject.eRowType.ROW_TYPE_DETAIL);

            TotLst = UTIL_ReportUtilities.GetBottomDetailRows(RptLns[1] + UTIL_Globals.CrtLnf, RptHdr, ref NumAdv);

            UTIL_ReportUtilities.CodedReportMiracleWorker(RptLns[1], TotLst, mDrillDownController, 
			ref NumAdv, "eqpmnt.recnum", "eqpmnt*eqpnme");

            // AccNum is reused from here on as the current subaccount. The ledger account it held
            // earlier is no longer needed because the query text is already built.
            AccNum = UTIL_MBStrings.Str_Num_Val(DatRow[1]);

            LstDat = AccNum;
            dblCht = 0;
            dblCrd = 0;

            // The loop runs while the next row has the same subaccount. LstDat is set to -1 after
            // the last row so that the final group ends.
            while (AccNum == LstDat)
            {
              //print detail...
              UTIL_ReportUtilities.Rpt_Wid_Orp(db, "2,3,4", RptLns, UTIL_Globals.RptHdr, ref RptHdr, ref LthRpt);
              // Print Report for LgrTrn Details
              DatPk1 = new String[11];
              DatPk1[1] = DatRow[2];
              DatPk1[2] = DatRow[3];
              DatPk1[3] = DatRow[4];
              DatPk1[4] = DatRow[5];
              // Index 6, the account column, is skipped, so the six detail columns are record,
              // transaction number, date, description, debit and credit.
              DatPk1[5] = DatRow[7];
              DatPk1[6] = DatRow[8];

              UTIL_ReportUtilities.Rpt_Usg_Str(db, "lgrtrn*recnum,lgrtrn*trnnum,"
								 + "lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt"
								, RptLns[2], DatPk1, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr);

              TotLst = UTIL_ReportUtilities.GetBottomDetailRows(RptLns[2] + UTIL_Globals.CrtLnf, RptHdr, ref NumAdv);

              UTIL_ReportUtilities.CodedReportMiracleWorker(RptLns[2], TotLst, mDrillDownController, 
			ref NumAdv, "lgrtrn.recnum", "lgrtrn*recnum");

              dblCht = dblCht + UTIL_MBStrings.Str_Num_Val(DatRow[7]);
              dblCrd = dblCrd + UTIL_MBStrings.Str_Num_Val(DatRow[8]);

              // Clears the row before the next one is loaded. When no rows are left, DatRow stays
              // a blank array of the same length for the closing lines below.
              DatRow = new String[DatRow.GetUpperBound(0) + 1];

              lngIndex++;
              if (lngIndex < oRecs.Count)
              {
                DatRow = UTIL_MBStrings.ConvertToStringArray(oRecs[lngIndex]);
                LstDat = UTIL_MBStrings.Str_Num_Val(DatRow[1]);
              }
              else
              {
                LstDat = -1;
              }
            }

            UTIL_ReportUtilities.Rpt_Usg_Str(db, "", RptLns[3], DatRow, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr);

            // Subtotals are formatted into slots 1 and 2, and slot 0 of RptPck is left unused.
            RptPck[1] = UTIL_MBStrings.Str_Fmt_Cur(dblCht);
            RptPck[2] = UTIL_MBStrings.Str_Fmt_Cur(dblCrd);
            UTIL_ReportUtilities.Rpt_Usg_Str(db, "lgrtrn*dbtamt,lgrtrn*crdamt",
								 RptLns[4], RptPck, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr, UTIL_PageObject.eRowType.ROW_TYPE_DETAIL_SUBTOTAL);

            UTIL_ReportUtilities.Rpt_Usg_Str(db, "", RptLns[5], DatRow, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr);
            // Adds the group sums to the grand totals and zeroes them. The next group also zeroes
            // them at its start.
            dblTotalCht = dblTotalCht + dblCht;
            dblTotalCrd = dblTotalCrd + dblCrd;
            dblCht = 0;
            dblCrd = 0;
          }

          RptPck[1] = UTIL_MBStrings.Str_Fmt_Cur(dblTotalCht);
          RptPck[2] = UTIL_MBStrings.Str_Fmt_Cur(dblTotalCrd);
          UTIL_ReportUtilities.Rpt_Wid_Orp(db, "3,6", RptLns, UTIL_Globals.RptHdr, ref RptHdr, ref LthRpt);
          UTIL_ReportUtilities.Rpt_Usg_Str(db, "", RptLns[3], DatRow, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr);
	    UTIL_ReportUtilities.Rpt_Usg_Str(db, "lgrtrn*dbtamt,lgrtrn*crdamt",
								 RptLns[6], RptPck, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr, UTIL_PageObject.eRowType.ROW_TYPE_SUBTOTAL);
          UTIL_ReportUtilities.Rpt_End_Rpt(db, ref RptHdr);
        }
        // Reached after normal completion, or by goto when the field check fails or the stop light
        // is red. In each case the saved criteria slots are put back.
        EndOfTheWorld:
          ;
        /* Rebuild Modify */
        UTIL_ReportObjects.DataField1[1] = EqpSav;
        UTIL_ReportObjects.DataField2[1] = EqpTypSav;
        UTIL_ReportObjects.DataField1[2] = WhrSav;
        UTIL_ReportObjects.DataField2[2] = WhrSav2;
        UTIL_ReportObjects.DataField1[3] = WhrSav3;
        UTIL_ReportObjects.DataField2[3] = PrdSav1;
      }
      catch (UTIL_ErrorHandling.CustomErrorException e)
      {
        Sage.Diagnostics.Log.Exception(e);
        throw e;
      }
      catch (UTIL_ErrorHandling.NoRecordsFoundException e)
      {
        Sage.Diagnostics.Log.Exception(e);
        throw e;
      }
      catch (Exception e)
      {
        Sage.Diagnostics.Log.Exception(e);
        // Other exceptions are logged and wrapped with the method name. CustomErrorException is
        // caught first so it is not wrapped twice.
        throw new UTIL_ErrorHandling.CustomErrorException("Error in Rpt08010321. " + e.Message);

      }
    }

    //------------------------------------------Report08010331-------------------------------------------
    /// <summary> Equipment Capital Report With Transaction (ESC_CAP_03).</summary>
    /// <remarks>08/01/03
    /// Rpt08010331 = Equipment Capital Collection Report w/ trans</remarks>
    public static void Rpt08010331(string[] RptLns)
    {
      // Runs the report with no drill-down controller.
      Rpt08010331(RptLns, null);
    }

    /// <summary>
    /// Prints each selected equipment item with a brought-forward balance, its ledger lines in the
    /// selected period range with a running balance, a subtotal and a grand total. Each printed row
    /// carries a formula that references the previous row by GUID.
    /// </summary>
    public static void Rpt08010331(string[] RptLns, DrillDown.Controller drillDownController)
    {
      string[] RptPck = new string[4];
      string[] RptRw1 = new string[4];
      string[] DatPk1;
      int sMinus = 0;
      string FldCap = String.Empty;
      string RptHdr;
      string RptRws = String.Empty;
      string CalFld;
      int LthRpt = 0;
      decimal AccNum;
      string PrdArr = String.Empty;
      string PrdLst = String.Empty;
      string sqlselstringFormatted = String.Empty;
      int NumSel;
      int NumFld;
      int PrdFnd;
      decimal dblBeg;

      string FldEqpM;
      decimal EqNum = 0;
      string FldSav = String.Empty;
      string PrdSav = String.Empty;
      string sTemp;
      decimal dblCht;
      decimal dblCrd;
      decimal dblTotalCht = 0;
      decimal dblTotalCrd = 0;
      decimal dblTotalBeg = 0;
      string TotLst;
      int NumAdv = 0;
      mDrillDownController = drillDownController;
      try
      {
        using (RENBEREN.SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
        {

          // sMinus sets the balance sign: option 1 adds debit minus credit, and options 2 and 3
          // add credit minus debit. With any other option sMinus stays 0, so transaction amounts
          // do not change balances.
          switch (UTIL_Globals.RptOpt)
          {
            case 1:
              sMinus = 1;
              AccNum = UTIL_Globals.LgrDed[4];
              FldCap = ", Equipment Asset";
              break;
            case 2:
              sMinus = -1;
              AccNum = UTIL_Globals.LgrDed[5];
              FldCap = ", Equipment Depreciation";
              break;
            case 3:
              sMinus = -1;
              AccNum = UTIL_Globals.LgrDed[7];
              FldCap = ", Equipment Loans";
              break;
            default: //for safety
              AccNum = 0;
              break;
          }

          RptHdr = UTIL_Globals.RptHdr;
          CalFld = UTIL_Globals.RptHdr;
          while (CalFld.Length > 0)
          {
            LthRpt = (int)(LthRpt + UTIL_MBStrings.Str_Num_Val(UTIL_MBStrings.Str_Nxt_Str(3, ref CalFld, "\t")));
            RptRws = UTIL_MBStrings.Str_Nxt_Str(2, ref CalFld, UTIL_Globals.CrtLnf);
          }


          // Only slot 1 is saved and pointed at the equipment record number, so Rpt_Whr_Rpt at the
          // PrdArr call produces criteria on eqpmnt.recnum.
          FldSav = UTIL_ReportObjects.DataField1[1];
          PrdSav = UTIL_ReportObjects.DataField2[1];
          UTIL_ReportObjects.DataField1[1] = "eqpmnt.recnum";
          UTIL_ReportObjects.DataField2[1] = "eqpmnt.recnum";

          /* get period values from report module form, filter report on them */
          int iPrexNo = 0;
          int iYearNo = 0;
          int iPrexNo2 = 0;
          int iYearNo2 = 0;

          // The first selection gives the start period and year. The second gives the end period
          // and year and is used for the in-range test.
          UTIL_ReportUtilities.GetPeriodAndYearFromCriteria(UTIL_ReportObjects.PeriodYearSelection1, out iPrexNo, out iYearNo);
          UTIL_ReportUtilities.GetPeriodAndYearFromCriteria(UTIL_ReportObjects.PeriodYearSelection2, out iPrexNo2, out iYearNo2);

          //set defaults in case no selection made
          if (iPrexNo == 0)
          {
            // The default periods are written to the selection criteria before iPrexNo is set,
            // so the detail query uses the same periods as the brought-forward split.
            if (iPrexNo == 0) //if user did not select explicitly; we want to transfer this information to our criteria strings
            {
              UTIL_ReportObjects.PeriodYearSelection1 = UTIL_ReportUtilities.SetPeriodYearSelection(1); // beginning of this year
              UTIL_ReportObjects.PeriodYearSelection2 = UTIL_ReportUtilities.SetPeriodYearSelection(12); //end of this year
            }
            // When no start period was chosen, all four values are reset to periods 1 through 12
            // of the current fiscal year, even if an end period had been selected. This method
            // does not restore the rewritten selection objects afterward.
            iPrexNo = 1;
            iPrexNo2 = 12;
            iYearNo = UTIL_ReportUtilities.GetCurrentFiscalYear();
            iYearNo2 = iYearNo;
          }

          // RepSel is rebuilt from the value captured before Rpt_Whr_Rpt with the caption
          // appended, so whatever that call leaves in RepSel is replaced.
          string reportSelectionCriteriaTemp = UTIL_Globals.RepSel;
          UTIL_ReportUtilities.Rpt_Whr_Rpt(db, "eqpmnt.recnum", ref PrdArr);
          UTIL_Globals.RepSel = reportSelectionCriteriaTemp + FldCap;

          // The equipment list query applies the criteria in PrdArr and sorts by record number, so
          // DatRow[1] in the loop is each equipment's recnum.
          string secondNonFormattedQuery = UTIL_ReportUtilities.BuildNewQuery("Select eqpmnt.recnum from eqpmnt", PrdArr, " order by eqpmnt.recnum");

          // This field list is only handed to the field check. The equipment and ledger queries
          // are built separately.
          sqlselstringFormatted = "eqpmnt.eqpnme"
														+ ",lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgtnln.subact,lgrtrn.status,lgrtrn.actprd"
														+ ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt";

          /* add the beginning capital, depreciation or loan field of the selected option */

          switch (UTIL_Globals.RptOpt)
          {
            case 1:
              sqlselstringFormatted = sqlselstringFormatted + ",eqpmnt.begcap";
              break;
            case 2:
              sqlselstringFormatted = sqlselstringFormatted + ",eqpmnt.begdep";
              break;
            case 3:
              sqlselstringFormatted = sqlselstringFormatted + ",eqpmnt.beglon";
              break;
          }

          CalFld = UTIL_StandardReports.Rpt_Fld_Clc();
          sTemp = UTIL_StandardReports.Rpt_Whr_Fld();

          sqlselstringFormatted = sqlselstringFormatted + CalFld + sTemp;

          // A result of -1 skips the whole report. The goto exits the using block and still
          // restores slot 1.
          if (UTIL_StandardReports.Rpt_Chk_Scr(ref sqlselstringFormatted) == -1)
          {
            UTIL_Printing.PrintingStopLight.IsRed = true;
            goto EndOfTheWorld;
          }

          RowData rd1 = MiddleMan_Extensions.ReadData(db, secondNonFormattedQuery, false, out FldEqpM, false, false);
          IList<String> oRecs1 = rd1.GetFieldData();

          NumSel = oRecs1.Count;
          NumFld = UTIL_MBStrings.Str_Ins_Cnt(FldEqpM, ",") + 1;

          string[] DatRow = new string[NumFld + 1];

          // An empty equipment list restores DataField1/DataField2 and raises
          // NoRecordsFoundException.
          if (NumSel == 0)
          {
            UTIL_Printing.PrintingStopLight.IsRed = true;
            UTIL_ReportObjects.DataField1[1] = FldSav;
            UTIL_ReportObjects.DataField2[1] = PrdSav;
            throw new UTIL_ErrorHandling.NoRecordsFoundException();
          }
          int idx = -1;

          // Each row's formula adds its movement to the value at runningTotalGUID, so the chain
          // runs from the header row through each detail row.
          string runningTotalGUID; //contains the guid that corresponds to the previous balfwd that was calculated

          runningTotalGUID=String.Empty;

          string subtotalGUIDs = String.Empty; //GUIDs of all equipment subtotals for the grand total

          foreach (String dataRow in oRecs1)
          {
            DatRow = UTIL_MBStrings.ConvertToStringArray(dataRow);
            Application.DoEvents();
            if (UTIL_Printing.PrintingStopLight.IsRed)
            {
              goto EndOfTheWorld;
            }
            // Loads every posted line for this equipment's subaccount on the account, with columns
            // period, debit, credit and post year in DatPk1[1] to DatPk1[4]. It is used only to
            // build the opening balance and to detect activity in the selected range.
            PrdArr = "lgrtrn.actprd,lgtnln.dbtamt"
                + ",lgtnln.crdamt,lgrtrn.postyr";
            PrdLst = "Select " + PrdArr + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + AccNum.ToString() + " And lgtnln.subact = " + UTIL_MBStrings.Str_Num_Val(DatRow[1]).ToString() + " And lgrtrn.status < 3 And lgrtrn.actprd > 0";

            DatPk1 = new string[5];

            RowData rdEqpBeg = MiddleMan_Extensions.ReadData(db, PrdLst);
            IList<String> oRecsEqpBeg = rdEqpBeg.GetFieldData();


            // The opening balance starts from the equipment's stored beginning field for the
            // chosen option. Any other option leaves EqNum as it was.
            switch (UTIL_Globals.RptOpt)
            {
              case 1:
                EqNum = UTIL_MBStrings.Str_Num_Val(MiddleMan.GetField(db, "eqpmnt", "begcap", DatRow[1], "recnum"));
                break;
              case 2:
                EqNum = UTIL_MBStrings.Str_Num_Val(MiddleMan.GetField(db, "eqpmnt", "begdep", DatRow[1], "recnum"));
                break;
              case 3:
                EqNum = UTIL_MBStrings.Str_Num_Val(MiddleMan.GetField(db, "eqpmnt", "beglon", DatRow[1], "recnum"));
                break;
            }

            PrdFnd = 0;
            
            foreach (String rdEqpData in oRecsEqpBeg)
            {
              DatPk1 = UTIL_MBStrings.ConvertToStringArray(rdEqpData);
              idx = (int)UTIL_MBStrings.Str_Num_Val(DatPk1[1]);
              int tmpPostYear = (int)UTIL_MBStrings.Str_Num_Val(DatPk1[4]);

              //Earlier than the first selected period: brought forward into the beginning amount
              if (UTIL_ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(idx, tmpPostYear, iPrexNo, iYearNo))
              {
                EqNum = ((UTIL_MBStrings.Str_Num_Val(DatPk1[2]) - UTIL_MBStrings.Str_Num_Val(DatPk1[3]))*sMinus) + EqNum;
              }

              //Periods selected on screen...
              else if (UTIL_ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(idx, tmpPostYear, iPrexNo, iPrexNo2, iYearNo, iYearNo2))
              {
                // Lines after the selected range fall through both tests and affect neither the
                // opening balance nor the activity flag.
                PrdFnd = -1;
              }
            }

            // Equipment is printed if it has a line in the range or if RptCk1 is 0. Skipped
            // equipment adds nothing to the grand totals.
            if (PrdFnd == -1 || UTIL_Globals.RptCk1 == 0)
            {
              UTIL_ReportUtilities.Rpt_Wid_Orp(db, "1,2,3,4", RptLns, UTIL_Globals.RptHdr, ref RptHdr, ref LthRpt);
              RptPck = new string[3];
              PrdArr = MiddleMan.GetField(db, "eqpmnt", "eqpnme", DatRow[1], "recnum");
              RptPck[1] = DatRow[1].Trim() + " - " + PrdArr;
              // The opening balance is shown with the ###,###,##0.00 pattern, so 1150 prints as
              // "1,150.00".
              RptPck[2] = EqNum.ToString("###,###,##0.00");
              UTIL_ReportUtilities.Rpt_Usg_Str(db, "eqpmnt*eqpnme,lgrtrn*balfwd",
									RptLns[1], RptPck, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr, "lgrtrn*balfwd", UTIL_PageObject.eRowType.ROW_TYPE_DETAIL);

              // Captures the header row's GUID right after it is emitted so that the first detail
              // formula refers to the opening balance.
              runningTotalGUID = UTIL_ReportUtilities.GetLastReportGUID();

              TotLst = UTIL_ReportUtilities.GetBottomDetailRows(RptLns[1] + UTIL_Globals.CrtLnf, RptHdr, ref NumAdv);

              UTIL_ReportUtilities.CodedReportMiracleWorker(RptLns[1], TotLst, mDrillDownController, 
			ref NumAdv, "eqpmnt.recnum", "eqpmnt*eqpnme", "", "", true);

              //Print Report for LgrTrn Details

              PrdArr = "lgrtrn.recnum,lgrtrn.trnnum,"
                + "lgrtrn.trndte,lgrtrn.dscrpt,"
                + "lgtnln.dbtamt,lgtnln.crdamt";

              //period year criteria between the selected periods
              String periodYearCriteria = UTIL_ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd",
                  UTIL_ReportObjects.PeriodYearSelection1, UTIL_ReportObjects.PeriodYearSelection2);

              // The detail columns come back as DatPk1[1] to DatPk1[6]: record, transaction
              // number, date, description, debit and credit. They are ordered by record and line
              // so the running balance accumulates in posting order.
              PrdLst = "Select " + PrdArr + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum " +
                "Where lgtnln.lgract = " + AccNum.ToString() + " And lgtnln.subact = " + UTIL_MBStrings.Str_Num_Val(DatRow[1]).ToString()
                + " And lgrtrn.status < 3 And " + periodYearCriteria + " Order By lgtnln.recnum, lgtnln.linnum";

              DatPk1 = new string[7];

              RowData rdFilsTask = MiddleMan_Extensions.ReadData(db, PrdLst);
              IList<String> oRecsFilsTask = rdFilsTask.GetFieldData();
              dblBeg = 0;
              dblCht = 0;
              dblCrd = 0;

              // Reset for each equipment item, so an item with no detail lines falls back to the
              // header GUID in its subtotal formula.
              string balfwdLST = string.Empty;

              foreach (String gdData in oRecsFilsTask)
              {
                DatPk1 = UTIL_MBStrings.ConvertToStringArray(gdData);
                // The balance is updated before the row is built, so column 7 shows the balance
                // after this line. For example, from 1150 a line with debit 300 and credit 0 under
                // option 1 shows 1,450.00.
                EqNum = ((UTIL_MBStrings.Str_Num_Val(DatPk1[5]) -UTIL_MBStrings.Str_Num_Val(DatPk1[6]))*sMinus) + EqNum;
                UTIL_ReportUtilities.Rpt_Wid_Orp(db, "2,3,4", RptLns, UTIL_Globals.RptHdr, ref RptHdr, ref LthRpt);
                RptRw1 = new String[8];
                RptRw1[1] = DatPk1[1];
                RptRw1[2] = DatPk1[2];
                RptRw1[3] = DatPk1[3];
                RptRw1[4] = DatPk1[4];
                RptRw1[5] = DatPk1[5];
                RptRw1[6] = DatPk1[6];
                RptRw1[7] = UTIL_MBStrings.Str_Fmt_Cur(EqNum);

                // The balfwd formula is the target field, the CHR164 separator and then (debit
                // minus credit) times sMinus, plus the previous row's GUID. CHR167 marks each
                // field or GUID reference.
                string gudFormula = "lgrtrn*balfwd" + UTIL_Globals.CHR164 + "(("
                  + UTIL_Globals.CHR167 + "lgrtrn*dbtamt" + UTIL_Globals.CHR167 + "-"
                    + UTIL_Globals.CHR167 + "lgrtrn*crdamt" + UTIL_Globals.CHR167 + ")*" + sMinus.ToString() + ")"
                      + "+" + UTIL_Globals.CHR167 + runningTotalGUID + UTIL_Globals.CHR167;

                UTIL_ReportUtilities.Rpt_Usg_Str(db,
							"lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balfwd",
							RptLns[2], RptRw1, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr,
                "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balfwd", gudFormula);

                // Both values must be read straight after the row is emitted and before the next
                // one, because they describe the last row written. The next detail row and the
                // subtotal depend on them.
                balfwdLST = UTIL_ReportUtilities.GetLastHorizontalFormula();
                    runningTotalGUID = UTIL_ReportUtilities.GetLastReportGUID(); //store GUID for useage later

                TotLst = UTIL_ReportUtilities.GetBottomDetailRows(RptLns[2] + UTIL_Globals.CrtLnf, RptHdr, ref NumAdv);

                UTIL_ReportUtilities.CodedReportMiracleWorker(RptLns[2], TotLst, mDrillDownController, 
			ref NumAdv, "lgrtrn.recnum", "lgrtrn*recnum");

                dblBeg = dblBeg + EqNum;
                dblCht = dblCht + UTIL_MBStrings.Str_Num_Val(DatPk1[5]);
                dblCrd = dblCrd + UTIL_MBStrings.Str_Num_Val(DatPk1[6]);

              }

              // DatRow here is still the current equipment row.
              UTIL_ReportUtilities.Rpt_Usg_Str(db, "", RptLns[3], DatRow, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr);

              RptRw1 = new String[4];

              RptRw1[1] = dblCht.ToString("###,###,##0.00");
              RptRw1[2] = dblCrd.ToString("###,###,##0.00");
              // The subtotal shows the summed debits and credits and the closing balance, which is
              // EqNum after the last detail line.
              RptRw1[3] = EqNum.ToString("###,###,##0.00");

              //build formula that contains the subact balnce and the running GUID
              string balanceFormula;
              // When details were printed, the subtotal reuses the last row's horizontal formula.
              // Otherwise it refers to the header row's GUID, so the subtotal equals the opening
              // balance.
              if (balfwdLST.Length > 0)
              {
                balanceFormula = "lgrtrn*balfwd" + UTIL_Globals.CHR164 + balfwdLST;
              }
              else { balanceFormula = "lgtnln*balnce" + UTIL_Globals.CHR164 + UTIL_Globals.CHR167 + runningTotalGUID 
                      + UTIL_Globals.CHR167; }
              UTIL_ReportUtilities.Rpt_Usg_Str(db, "lgrtrn*dbtamt,lgrtrn*crdamt,"
                + "lgrtrn*balfwd",
              RptLns[4], RptRw1, ref RptHdr, ref LthRpt,
              ref UTIL_Globals.RptHdr, "lgrtrn*balfwd", balanceFormula, UTIL_PageObject.eRowType.ROW_TYPE_DETAIL_SUBTOTAL);

              //append the GUID of this subtotal for the grand total
              string finalBalFwdGUID = UTIL_ReportUtilities.GetLastReportGUID();

              // Appends "+" and the CHR167-marked subtotal GUID for each printed equipment item,
              // so with two items the text holds two "+"-prefixed references for the grand-total
              // formula.
              subtotalGUIDs = subtotalGUIDs + "+" + UTIL_Globals.CHR167 + finalBalFwdGUID + UTIL_Globals.CHR167;

              UTIL_ReportUtilities.Rpt_Usg_Str(db, "", RptLns[5], DatRow, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr);

              dblTotalCht = dblTotalCht + dblCht;
              dblTotalCrd = dblTotalCrd + dblCrd;
              // The grand-total balance adds up the closing balances of the printed equipment
              // items.
              dblTotalBeg = dblTotalBeg + EqNum;

            }

            DatRow = new String[DatRow.GetUpperBound(0) + 1];
          }

          RptRw1 = new string[4];

          RptRw1[1] = dblTotalCht.ToString("###,###,##0.00");
          RptRw1[2] = dblTotalCrd.ToString( "###,###,##0.00");
          RptRw1[3] = dblTotalBeg.ToString("###,###,##0.00");
          UTIL_ReportUtilities.Rpt_Wid_Orp(db, "3,6", RptLns, UTIL_Globals.RptHdr, ref RptHdr, ref LthRpt);
          UTIL_ReportUtilities.Rpt_Usg_Str(db, "", RptLns[3], DatRow, ref RptHdr, ref LthRpt, ref UTIL_Globals.RptHdr);

          PrdLst = string.Empty;

          // With no equipment printed, an empty formula is passed and the grand total shows only
          // the zero totals.
          if (subtotalGUIDs.Length > 0)
          {
            PrdLst = UTIL_Globals.CHR177 + "lgrtrn*balfwd" + UTIL_Globals.CHR164 + subtotalGUIDs;
          }
          UTIL_ReportUtilities.Rpt_Usg_Str(db, "lgrtrn*dbtamt,lgrtrn*crdamt,"
                + "lgrtrn*balfwd",
              RptLns[6], RptRw1, ref RptHdr, ref LthRpt,
              ref UTIL_Globals.RptHdr, "lgrtrn*balfwd", PrdLst, UTIL_PageObject.eRowType.ROW_TYPE_SUBTOTAL);
          UTIL_ReportUtilities.Rpt_End_Rpt(db, ref RptHdr);

        }
        // Reached after completion or by goto on a failed field check or a red stop light. Only
        // slot 1 was changed, so only it is restored.
        EndOfTheWorld:
          ;
        /* Rebuild Modify */
        UTIL_ReportObjects.DataField1[1] = FldSav;
        UTIL_ReportObjects.DataField2[1] = PrdSav;
      }
      catch (UTIL_ErrorHandling.CustomErrorException e)
      {
        Sage.Diagnostics.Log.Exception(e);
        throw e;
      }
      catch (UTIL_ErrorHandling.NoRecordsFoundException e)
      {
        // Rethrown unchanged so callers can tell an empty equipment list from a failure.
        Sage.Diagnostics.Log.Exception(e);
        throw e;
      }
      catch (Exception e)
      {
        Sage.Diagnostics.Log.Exception(e);
        // Other exceptions are logged and wrapped with the method name and the original message.
        throw new UTIL_ErrorHandling.CustomErrorException("Error in Rpt08010331. " + e.Message);   //added exception message just in-case

      }

    }

}
}
