/*
 * Builds a landscape receipts report from the values on an open receipt form. It writes the form's
 * header fields, then one detail line per qualifying row of two grids, contract invoices first and
 * service invoices second, and finishes with a totals line and an optional note. The same three
 * values are passed by reference to every ReportUtilities call: tmpHdr, RptRequiredHeight and
 * GlobalValues.RptHdr. For each summed column it keeps the first and last identifiers returned by
 * GetLastReportGUIDs, so the totals line can carry Sum(first..last) formulas next to the totals
 * computed here. isCashReceipts adds a check-number column, and the Timberline edition adds a
 * retain column.
 */
using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CommonDataStructures;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.BusinessLogic;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
  public partial class ReceivableReports
  {
    /// <summary>
    /// RptLns is read from index 1 upward, and the highest index used is Idx1 + 6. That is 11 for
    /// cash receipts and 10 otherwise, so the caller's array must reach at least that far.
    /// </summary>
    public static void ReceiptsLandscape(Connection connection, string[] RptLns, bool isCashReceipts)
    {
      int tmpInt = 0;
      string HoldHdg = string.Empty;
      // Running height shared with every report call; it starts at zero and first receives the
      // heights summed from the existing header.
      int RptRequiredHeight = 0;
      string tmpHdr = string.Empty;
      string tmpHdr2 = string.Empty;
      // Values for a report line go in slots from 1 upward, in the order of the field list given
      // with that line. Slots are not cleared between calls, so a call with an empty field list
      // still receives whatever the last row left in them.
      string[] IRptKey = new string[21];
      // Column totals live in slots 1 to 6. In the five-column layout slot 1 is the balance and
      // slots 2 to 5 are the following amount columns; in the six-column layout the retain total
      // takes slot 2 and the rest move up one.
      decimal[] mydTotals = new decimal[11];
      // Slots 1 to 6 hold, per summed column, the identifiers of the first and last printed detail
      // row. The Line1 arrays belong to the contract section and the Line2 arrays to the service
      // section.
      string[] StartLine1 = new string[7];
      string[] EndLine1 = new string[7];
      string[] StartLine2 = new string[7];
      string[] EndLine2 = new string[7];
      // Filling with empty strings lets the totals step test StartLine1[1].Length and
      // StartLine2[1].Length without meeting null; an empty start means that section printed no
      // detail row.
      for (int Idx = 0; Idx < StartLine1.Length; ++Idx)
      {
        StartLine1[Idx] = string.Empty;
        EndLine1[Idx] = string.Empty;
        StartLine2[Idx] = string.Empty;
        EndLine2[Idx] = string.Empty;
      }
      // The receipt form is found through the parent handle stored on ReportPrinting; when it is
      // missing, no line is written and Rpt_End_Rpt is not called.
      Form receiptForm = FormManager.GetFormRefByHandle(ReportPrinting.DefInstance.mlngRptParentHandle, "Frm3_3", "ReportPrinting");
      if (receiptForm == null)
      {
        MBMessageBox.mbMsgBox("Unable to process report.\n\nSolution: Restart " + GateKeeper.FullProdName + " and try again.\n\nContact Technical Support if you are still unable to process this report.");
        PrintingStopLight.IsRed = true;
      }
      else
      {
        bool tmpBoolean = false;
        // tmpBoolean selects the six-column layout with the retain column, and only the Timberline
        // edition gets it.
        if (GateKeeper.GetProductEdition() == ProductEdition.Timberline)
          tmpBoolean = true;
        // Text1 is fetched by reflection as a control array; the header and note read indices 1,
        // 4, 5, 6, 7, 15 and 33.
        VbxTextBox[] textFields = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(receiptForm, "Text1");
        // Both copies start from the current header: tmpHdr2 is consumed by the loop below, while
        // tmpHdr is handed on to the report calls.
        tmpHdr2 = tmpHdr = GlobalValues.RptHdr;
        // Each pass reads a value from tmpHdr2 with Str_Nxt_Str and adds its numeric value to
        // RptRequiredHeight, then moves past the next CrtLnf. The loop ends once the copy is fully
        // consumed.
        while (tmpHdr2.Length > 0)
        {
          RptRequiredHeight = (int) (RptRequiredHeight + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpHdr2, "\t")));
          HoldHdg = MBString.Str_Nxt_Str(2, ref tmpHdr2, GlobalConstants.CrtLnf);
        }
        // Idx1 becomes the RptLns index of the section heading, and the lines after it are offsets
        // from it. Idx1 + 1 follows the heading, Idx1 + 2 is the detail row, Idx1 + 3 and + 4 are
        // the totals, and Idx1 + 5 and + 6 are the note. Idx1 - 1 is the last header line.
        int Idx1 = 0;
        if (isCashReceipts)
        {
          // Cash receipts print three header lines of two fields each, then a fourth line with no
          // fields, so the section lines start at index 5.
          IRptKey[1] = textFields[15].Text;
          IRptKey[2] = textFields[7].Text;
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*actnum,lgrtrn*dscrpt", RptLns[1], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          IRptKey[1] = textFields[1].Text;
          IRptKey[2] = textFields[6].Text;
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*actdte,lgrtrn*jobnum", RptLns[2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          IRptKey[1] = textFields[4].Text;
          IRptKey[2] = textFields[5].Text;
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*depnum,lgrtrn*clnnum", RptLns[3], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          Idx1 = 5;
        }
        else
        {
          // Other receipts print only the client number, between two lines with no fields, so the
          // section lines start at index 4.
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[1], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          IRptKey[1] = textFields[5].Text;
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*clnnum", RptLns[2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          Idx1 = 4;
        }
        MBGrid contractGrid = TypeResolver.GetReflectedFieldFromForm<MBGrid>(receiptForm, "Grid1");
        // Rows are read from 1 through the value Fnd_Lst returns; a result of zero or less skips
        // the whole contract section, heading included.
        int tmpRowCount = GridManager.Fnd_Lst(contractGrid);
        // tmpBoolean1 is true until the first detail row of the current section is printed; that
        // row sets the start identifiers, and later rows only move the end.
        bool tmpBoolean1 = false;
        if (tmpRowCount > 0)
        {
          IRptKey[1] = "Contract Invoices";
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*sechdg", RptLns[Idx1], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[Idx1 + 1], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          tmpBoolean1 = true;
          for (int Idx2 = 1; Idx2 <= tmpRowCount; ++Idx2)
          {
            // A row prints when RptCk2 is 1 or when any of grid columns 11, 12 or 13 is non-zero.
            // For example, a row reading 0, 0.00 and 0 there is skipped unless RptCk2 is 1.
            if (GlobalValues.RptCk2 == 1 || Math.Abs(MBString.Str_Num_Val(contractGrid.get_TextMatrix(Idx2, 11))) > Decimal.Zero || Math.Abs(MBString.Str_Num_Val(contractGrid.get_TextMatrix(Idx2, 12))) > Decimal.Zero || Math.Abs(MBString.Str_Num_Val(contractGrid.get_TextMatrix(Idx2, 13))) > Decimal.Zero)
            {
              // Columns 2, 5 and 7 fill the first three fields of every layout, and column 7 is
              // the balance that goes to mydTotals[1].
              IRptKey[1] = contractGrid.get_TextMatrix(Idx2, 2);
              IRptKey[2] = contractGrid.get_TextMatrix(Idx2, 5);
              IRptKey[3] = contractGrid.get_TextMatrix(Idx2, 7);
              if (tmpBoolean)
              {
                // In the Timberline layout, columns 8 and 9 fill the retain and dscavl fields in
                // slots 4 and 5.
                IRptKey[4] = contractGrid.get_TextMatrix(Idx2, 8);
                IRptKey[5] = contractGrid.get_TextMatrix(Idx2, 9);
                if (isCashReceipts)
                {
                  // Cash receipts place the check number from column 10 in slot 6, which pushes
                  // the three amount columns into slots 7 to 9. The check number is not summed, so
                  // totals 4 to 6 come from slots 7 to 9.
                  IRptKey[6] = contractGrid.get_TextMatrix(Idx2, 10);
                  IRptKey[7] = contractGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[8] = contractGrid.get_TextMatrix(Idx2, 12);
                  IRptKey[9] = contractGrid.get_TextMatrix(Idx2, 13);
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[2] += MBString.Str_Num_Val(IRptKey[4]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[5]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[7]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[8]);
                  mydTotals[6] += MBString.Str_Num_Val(IRptKey[9]);
                  // The trailing list names the six numeric fields, the same six summed into
                  // mydTotals. Their count of six matches the GetLastReportGUIDs(6) call that
                  // follows.
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*chknum,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                else
                {
                  // Without a check number, columns 11 to 13 go straight into slots 6 to 8, and
                  // those are summed into totals 4 to 6.
                  IRptKey[6] = contractGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[7] = contractGrid.get_TextMatrix(Idx2, 12);
                  IRptKey[8] = contractGrid.get_TextMatrix(Idx2, 13);
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[2] += MBString.Str_Num_Val(IRptKey[4]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[5]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[6]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[7]);
                  mydTotals[6] += MBString.Str_Num_Val(IRptKey[8]);
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                // On the first printed row, each of the six comma-separated identifiers becomes
                // both the start and the end for its column; every later row only replaces the
                // end. With three printed rows, Start comes from row one and End from row three,
                // so the range spans the whole section.
                if (tmpBoolean1)
                {
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(6);
                  for (int Idx3 = 1; Idx3 <= 6; ++Idx3)
                  {
                    StartLine1[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                    EndLine1[Idx3] = StartLine1[Idx3];
                  }
                  tmpBoolean1 = false;
                }
                else
                {
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(6);
                  for (int Idx3 = 1; Idx3 <= 6; ++Idx3)
                    EndLine1[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                }
              }
              else
              {
                // Without the retain column, grid column 8 is not read; column 9 fills dscavl in
                // slot 4, and five numeric fields are summed.
                IRptKey[4] = contractGrid.get_TextMatrix(Idx2, 9);
                if (isCashReceipts)
                {
                  IRptKey[5] = contractGrid.get_TextMatrix(Idx2, 10);
                  IRptKey[6] = contractGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[7] = contractGrid.get_TextMatrix(Idx2, 12);
                  IRptKey[8] = contractGrid.get_TextMatrix(Idx2, 13);
                  // Here the check number sits in slot 5 and is skipped, so totals 3 to 5 come
                  // from slots 6 to 8.
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[2] += MBString.Str_Num_Val(IRptKey[4]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[6]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[7]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[8]);
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*chknum,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                else
                {
                  IRptKey[5] = contractGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[6] = contractGrid.get_TextMatrix(Idx2, 12);
                  IRptKey[7] = contractGrid.get_TextMatrix(Idx2, 13);
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[2] += MBString.Str_Num_Val(IRptKey[4]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[5]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[6]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[7]);
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                if (tmpBoolean1)
                {
                  // Five identifiers are read because the five-column layout has five numeric
                  // fields.
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(5);
                  for (int Idx3 = 1; Idx3 <= 5; ++Idx3)
                  {
                    StartLine1[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                    EndLine1[Idx3] = StartLine1[Idx3];
                  }
                  tmpBoolean1 = false;
                }
                else
                {
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(5);
                  for (int Idx3 = 1; Idx3 <= 5; ++Idx3)
                    EndLine1[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                }
              }
            }
          }
        }
        // The service grid follows the contract pattern, but its amount columns sit one to the
        // left: columns 10 to 12 instead of 11 to 13.
        MBGrid serviceGrid = TypeResolver.GetReflectedFieldFromForm<MBGrid>(receiptForm, "Grid2");
        tmpRowCount = GridManager.Fnd_Lst(serviceGrid);
        // The flag is reset so that the first printed service row sets StartLine2 rather than
        // extending the contract range.
        tmpBoolean1 = false;
        if (tmpRowCount > 0)
        {
          // The line at Idx1 - 1 has no fields, so reusing it here gives a separator before the
          // service heading.
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[Idx1 - 1], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          IRptKey[1] = "Service Invoices";
          // Rpt_Wid_Orp receives its line indices as a comma-separated list, the same form used
          // later for the totals lines.
          ReportUtilities.Rpt_Wid_Orp(connection, "5,6,7", RptLns, GlobalValues.RptHdr, ref tmpHdr, ref RptRequiredHeight);
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*sechdg", RptLns[Idx1], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[Idx1 + 1], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          tmpBoolean1 = true;
          for (int Idx2 = 1; Idx2 <= tmpRowCount; ++Idx2)
          {
            if (GlobalValues.RptCk2 == 1 || Math.Abs(MBString.Str_Num_Val(serviceGrid.get_TextMatrix(Idx2, 10))) > Decimal.Zero || Math.Abs(MBString.Str_Num_Val(serviceGrid.get_TextMatrix(Idx2, 11))) > Decimal.Zero || Math.Abs(MBString.Str_Num_Val(serviceGrid.get_TextMatrix(Idx2, 12))) > Decimal.Zero)
            {
              IRptKey[1] = serviceGrid.get_TextMatrix(Idx2, 2);
              IRptKey[2] = serviceGrid.get_TextMatrix(Idx2, 5);
              IRptKey[3] = serviceGrid.get_TextMatrix(Idx2, 7);
              if (tmpBoolean)
              {
                // Service rows carry no retain value: slot 4 is blank and mydTotals[2] is not
                // added to. The retain total therefore comes only from contract rows, while the
                // Sum range for that column still runs through the service rows.
                IRptKey[4] = "";
                // Column 8 supplies dscavl for service rows, where contract rows use column 9.
                IRptKey[5] = serviceGrid.get_TextMatrix(Idx2, 8);
                if (isCashReceipts)
                {
                  // For cash receipts, column 9 is the check number and columns 10 to 12 are the
                  // amounts, summed from slots 7 to 9.
                  IRptKey[6] = serviceGrid.get_TextMatrix(Idx2, 9);
                  IRptKey[7] = serviceGrid.get_TextMatrix(Idx2, 10);
                  IRptKey[8] = serviceGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[9] = serviceGrid.get_TextMatrix(Idx2, 12);
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[5]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[7]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[8]);
                  mydTotals[6] += MBString.Str_Num_Val(IRptKey[9]);
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*chknum,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                else
                {
                  // For other receipts, columns 10 to 12 fill slots 6 to 8 and feed totals 4 to 6.
                  IRptKey[6] = serviceGrid.get_TextMatrix(Idx2, 10);
                  IRptKey[7] = serviceGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[8] = serviceGrid.get_TextMatrix(Idx2, 12);
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[5]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[6]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[7]);
                  mydTotals[6] += MBString.Str_Num_Val(IRptKey[8]);
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                if (tmpBoolean1)
                {
                  // StartLine2/EndLine2 track the service range the same way the contract range is
                  // tracked, here with six columns.
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(6);
                  for (int Idx3 = 1; Idx3 <= 6; ++Idx3)
                  {
                    StartLine2[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                    EndLine2[Idx3] = StartLine2[Idx3];
                  }
                  tmpBoolean1 = false;
                }
                else
                {
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(6);
                  for (int Idx3 = 1; Idx3 <= 6; ++Idx3)
                    EndLine2[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                }
              }
              else
              {
                // In the five-column service layout, column 8 fills dscavl in slot 4 and is summed
                // into mydTotals[2], matching that layout's second total.
                IRptKey[4] = serviceGrid.get_TextMatrix(Idx2, 8);
                if (isCashReceipts)
                {
                  // The check number from column 9 sits in slot 5 and is left out of the totals.
                  IRptKey[5] = serviceGrid.get_TextMatrix(Idx2, 9);
                  IRptKey[6] = serviceGrid.get_TextMatrix(Idx2, 10);
                  IRptKey[7] = serviceGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[8] = serviceGrid.get_TextMatrix(Idx2, 12);
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[2] += MBString.Str_Num_Val(IRptKey[4]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[6]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[7]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[8]);
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*chknum,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                else
                {
                  IRptKey[5] = serviceGrid.get_TextMatrix(Idx2, 10);
                  IRptKey[6] = serviceGrid.get_TextMatrix(Idx2, 11);
                  IRptKey[7] = serviceGrid.get_TextMatrix(Idx2, 12);
                  mydTotals[1] += MBString.Str_Num_Val(IRptKey[3]);
                  mydTotals[2] += MBString.Str_Num_Val(IRptKey[4]);
                  mydTotals[3] += MBString.Str_Num_Val(IRptKey[5]);
                  mydTotals[4] += MBString.Str_Num_Val(IRptKey[6]);
                  mydTotals[5] += MBString.Str_Num_Val(IRptKey[7]);
                  ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*invnum,lgrtrn*jobcln,lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 2], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt");
                }
                if (tmpBoolean1)
                {
                  // Five identifiers are read, matching the five numeric fields of this layout.
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(5);
                  for (int Idx3 = 1; Idx3 <= 5; ++Idx3)
                  {
                    StartLine2[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                    EndLine2[Idx3] = StartLine2[Idx3];
                  }
                  tmpBoolean1 = false;
                }
                else
                {
                  string LastRptGUIDs = ReportUtilities.GetLastReportGUIDs(5);
                  for (int Idx3 = 1; Idx3 <= 5; ++Idx3)
                    EndLine2[Idx3] = MBString.Str_Nxt_Stx(ref LastRptGUIDs, ",");
                }
              }
            }
          }
        }
        // For cash receipts, where Idx1 is 5, the list becomes "8,9"; for other receipts it
        // becomes "7,8".
        int firstTotalsLine = Idx1 + 3;
        int secondTotalsLine = Idx1 + 4;
        string multipleColumns = firstTotalsLine.ToString() + "," + secondTotalsLine.ToString();
        ReportUtilities.Rpt_Wid_Orp(connection, multipleColumns, RptLns, GlobalValues.RptHdr, ref tmpHdr, ref RptRequiredHeight);
        // The line at Idx1 + 3 is written with no fields, ahead of the totals line.
        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[Idx1 + 3], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
        if (tmpBoolean)
        {
          // Totals are formatted as currency into slots 1 to 6, in the same order as the six
          // fields of the totals line.
          IRptKey[1] = MBString.Str_Fmt_Cur(mydTotals[1]);
          IRptKey[2] = MBString.Str_Fmt_Cur(mydTotals[2]);
          IRptKey[3] = MBString.Str_Fmt_Cur(mydTotals[3]);
          IRptKey[4] = MBString.Str_Fmt_Cur(mydTotals[4]);
          IRptKey[5] = MBString.Str_Fmt_Cur(mydTotals[5]);
          IRptKey[6] = MBString.Str_Fmt_Cur(mydTotals[6]);
          string tmpOrpStr = string.Empty;
          string SplitStr2 = "lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt";
          // Each pass takes the next field name, joining names with CHR177. When a section printed
          // rows, a CHR164 marker and Sum(start..end) follow the name, with each identifier
          // wrapped in CHR167; the service range is added with "+Sum". With both sections present,
          // the balance column gets the name, a contract Sum and a service +Sum.
          for (int Idx2 = 1; Idx2 <= 6; ++Idx2)
          {
            if (Idx2 == 1)
              tmpOrpStr = MBString.Str_Nxt_Stx(ref SplitStr2, ",");
            else
              tmpOrpStr = tmpOrpStr + GlobalValues.CHR177 + MBString.Str_Nxt_Stx(ref SplitStr2, ",");
            // Only slot 1 is tested; every column's identifiers are set on the same row, so an
            // empty start means no detail row was printed in that section.
            if (StartLine1[1].Length > 0)
              tmpOrpStr = tmpOrpStr + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + StartLine1[Idx2] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + EndLine1[Idx2] + GlobalValues.CHR167 + ")";
            if (StartLine2[1].Length > 0)
              tmpOrpStr = tmpOrpStr + GlobalValues.CHR164 + "+Sum(" + GlobalValues.CHR167 + StartLine2[Idx2] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + EndLine2[Idx2] + GlobalValues.CHR167 + ")";
          }
          // The formula string goes in as the last argument, after the formatted totals and the
          // list of numeric fields.
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 4], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*retain,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", tmpOrpStr);
        }
        else
        {
          // The five-column layout formats five totals, with no retain column.
          IRptKey[1] = MBString.Str_Fmt_Cur(mydTotals[1]);
          IRptKey[2] = MBString.Str_Fmt_Cur(mydTotals[2]);
          IRptKey[3] = MBString.Str_Fmt_Cur(mydTotals[3]);
          IRptKey[4] = MBString.Str_Fmt_Cur(mydTotals[4]);
          IRptKey[5] = MBString.Str_Fmt_Cur(mydTotals[5]);
          string tmpOrpStr = string.Empty;
          string SplitStr2 = "lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt";
          // This builds the same formula string over five columns, so the slots line up with the
          // five fields of the totals line.
          for (int Idx2 = 1; Idx2 <= 5; ++Idx2)
          {
            if (Idx2 == 1)
              tmpOrpStr = MBString.Str_Nxt_Stx(ref SplitStr2, ",");
            else
              tmpOrpStr = tmpOrpStr + GlobalValues.CHR177 + MBString.Str_Nxt_Stx(ref SplitStr2, ",");
            if (StartLine1[1].Length > 0)
              tmpOrpStr = tmpOrpStr + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + StartLine1[Idx2] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + EndLine1[Idx2] + GlobalValues.CHR167 + ")";
            if (StartLine2[1].Length > 0)
              tmpOrpStr = tmpOrpStr + GlobalValues.CHR164 + "+Sum(" + GlobalValues.CHR167 + StartLine2[Idx2] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + EndLine2[Idx2] + GlobalValues.CHR167 + ")";
          }
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", RptLns[Idx1 + 4], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr, "lgrtrn*balnce,lgrtrn*dscavl,lgrtrn*padcsh,lgrtrn*ovrpay,lgrtrn*discnt", tmpOrpStr);
        }
        // The note prints only when RptCk1 is 1 and text field 33 is not empty: a line with no
        // fields at Idx1 + 5, then the note text at Idx1 + 6.
        if (GlobalValues.RptCk1 == 1 && textFields[33].Text.Length > 0)
        {
          ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[Idx1 + 5], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
          IRptKey[1] = textFields[33].Text;
          ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*ntetxt", RptLns[Idx1 + 6], IRptKey, ref tmpHdr, ref RptRequiredHeight, ref GlobalValues.RptHdr);
        }
        // Closing the report with the running tmpHdr happens only on the path where the form was
        // found.
        ReportUtilities.Rpt_End_Rpt(connection, ref tmpHdr);
      }
    }
  }
}
