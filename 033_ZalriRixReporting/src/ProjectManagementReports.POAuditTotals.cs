/*
 * Prints the purchase order versus AP invoice sections of a report in three layouts: a PO followed
 * by its invoices, one row per PO with cancel and variance columns, and subtotal and grand total
 * blocks for a line-level layout. The per-PO methods read the current row from FldDta and advance
 * the shared rows list through the ref rowCount. They leave FldDta holding the next PO's row, so
 * the caller's loop moves forward through these methods. Each one adds its amounts into ref
 * running totals; the subtotal methods print and then zero the group totals, and the report total
 * methods print the grand totals. Every print call threads the same DtlTxt, TxtHgt and RptHdr, and
 * St is reused as the value buffer for whichever line prints next.
 */
namespace ZalriRix.Reporting
{
  using System;
  using System.Collections.Generic;
  using ZalriRix.DataAccess;

  public partial class ProjectManagementReports
  {
    #region CONSTRUCTOR
    #endregion
    #region REFERENCES
    #endregion
    #region FUNCTIONS
    #region DATABASE QUERIES


    #endregion
    #region REPORT FUNCTIONS
    #region PRInt Procedures
    /// <summary>
    /// Prints the grand total block for the invoice list layout, with the PO and invoice grand
    /// totals in St[1] and St[2] and a formula attached to the pair of total cells. pchttlFormula
    /// and invttlFormula are the strings POAuditInvoiceList_PrtPchOrd grows by appending each PO
    /// subtotal's cell GUID; the Sub variants come from the caller and are used instead when RptOpt
    /// is not 1.
    /// </summary>
    private static void POAuditInvoiceList_PrtRptTtl(
      NorveTor.SQL.Connection connection,
      string[] St,
      decimal GrdTtl,
      decimal GivTtl,
      string[] RptLns,
      ref string RptHdr,
      ref string DtlTxt,
      ref int TxtHgt,
      string[] SrtNme,
      string pchttlFormula,
      string invttlFormula,
      string pchttlSubFormula,
      string invttlSubFormula)
    {
      St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrdTtl);
      St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GivTtl);

      // PRints the report header and body TExt In the widths AsSigned from lines 8 And 9.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
      connection,
      "8,9",
      RptLns,
      RptHdr,
      ref DtlTxt,
      ref TxtHgt);

      // PRint The report grand TotAl line.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "",
        RptLns[8],
        SrtNme,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr);

      string formula = string.Empty;

      // In both branches the string pairs each field with its formula, with CHR164 between field
      // and formula and CHR177 between the two pairs. For example: "pchord.pchttl", CHR164,
      // "+<g1>+<g3>", CHR177, "acpinv*invttl", CHR164, "+<g2>+<g4>", where each g is a wrapped
      // cell GUID.
      if (ZalriRix.ReportManager.GlobalValues.RptOpt == 1)
      {
        formula = "pchord.pchttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + pchttlFormula;
        formula = formula + ZalriRix.ReportManager.GlobalValues.CHR177 + "acpinv*invttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + invttlFormula;

        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "pchord.pchttl,acpinv*invttl", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl", formula);
      }
      else
      {
        formula = "pchord.pchttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + pchttlSubFormula;
        formula = formula + ZalriRix.ReportManager.GlobalValues.CHR177 + "acpinv*invttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + invttlSubFormula;

        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "pchord.pchttl,acpinv*invttl", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl", formula);
      }

    }

    /// <summary>
    /// Prints one purchase order. Its PO row shows the sum of all its consecutive order-line rows
    /// less the canceled amount, followed by an optional canceled line, each matching AP invoice,
    /// and a subtotal row carrying cell formulas. It consumes rows, so on return FldDta and
    /// rowCount point at the next PO. It also appends the subtotal cell GUIDs to pchttlFormula and
    /// invttlFormula for the grand total and adds its amounts into the four running totals.
    /// </summary>
    private static void POAuditInvoiceList_PrtPchOrd(
      NorveTor.SQL.Connection connection,
      ref string[] FldDta,
      string[] St,
      ref string detailRows,
      ref int rowNumber,
      List<string> rows,
      ref int rowCount,
      ref decimal GrdTtl,
      ref decimal GivTtl,
      ref decimal SubTtl,
      ref decimal SivTtl,
      string[] RptLns,
      ref string RptHdr,
      ref string DtlTxt,
      ref int TxtHgt,
      string[] SrtNme,
      ref string pchttlFormula,
      ref string invttlFormula)
    {
      decimal dclSblAmt = decimal.Zero;
      decimal dclEneAmt = decimal.Zero;

      // The canceled amount is read from field 8 of the first row, before the loop below replaces
      // FldDta.
      decimal cancelAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[8]);

      // PRint the body text lines.
      St[1] = FldDta[1];
      St[2] = FldDta[2];
      St[3] = FldDta[3];
      St[4] = FldDta[4];
      St[5] = string.Empty;      // (5) Job Number or Vendor name
      St[6] = string.Empty;      // (6) Phase Number or Cost Code

      // The numeric field 1 groups the rows of one PO, and field 2 is kept for the invoice lookup;
      // both are captured before the loop overwrites FldDta. Rows of one PO must be adjacent in
      // rows, or the PO is printed once per run of rows.
      decimal tmpOrdNme = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[1]);
      string tmpOrdNum = FldDta[2];
      decimal nextOrdNme = tmpOrdNme;

      // Sum of PO Order Lines
      while (nextOrdNme == tmpOrdNme)
      {
        // Adds field 10 of each row of this PO. For rows keyed 5, 5, 7 with field 10 values of 100
        // and 50, the loop sums 150, advances rowCount by two and stops with FldDta holding the
        // row keyed 7.
        dclEneAmt = dclEneAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[10]);
        // A fresh array of the same length replaces the row, so once rows run out the caller sees
        // null fields instead of the last line of this PO.
        FldDta = new string[FldDta.GetUpperBound(0) + 1];

        rowCount = rowCount + 1;
        if (rowCount < rows.Count)
        {
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rows[rowCount]);
          nextOrdNme = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[1]);
        }
        else
        {
          // -1 ends the loop when no rows remain.
          nextOrdNme = -1;
        }
      }

      // Nets out the cancellation: 150 of lines with 20 canceled puts 130 on the PO row, the
      // subtotal and the running totals.
      dclEneAmt = dclEneAmt - cancelAmount;

      St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dclEneAmt);

      // If not report by vendor, print the vendor number and vendor name.
      if (ZalriRix.ReportManager.GlobalValues.RptOpt != 1)
      {
        // Options 2 and 3 label the sort value in SrtNme[2] as a vendor or a job. Any other option
        // except 1 prints that value with a blank label, and option 1 leaves both columns empty.
        if (ZalriRix.ReportManager.GlobalValues.RptOpt == 2)
        {
          St[5] = "Vendor:";
        }
        if (ZalriRix.ReportManager.GlobalValues.RptOpt == 3)
        {
          St[5] = "Job:";
        }
        St[6] = SrtNme[2];
      }

      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord*srtlbl,pchord*jobvnd,pchord.pchttl", 
        RptLns[2],
        St,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr,
        "pchord.pchttl");


      // Get the GUID for the pchord.pchttl subtotal.
      // This will be used for calculating total subtotals on the
      // report. 
      string guid = ZalriRix.ReportManager.GlobalValues.CHR167
        + ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID()
        + ZalriRix.ReportManager.GlobalValues.CHR167;

      // The GUIDS above the total will be used for calculating totals
      // on the report.
      detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(
        RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf,
        DtlTxt,
        ref rowNumber);

      // Assign detailrows to the report object.
      ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2],
        detailRows,
        mDrillDownController,   
        ref rowNumber,
        "",
        "",
        "",
        "",
        false);

      // PRints the canceled amount only if the purchase order is canceled.
      if (cancelAmount != decimal.Zero) 
      {
        // St can be reused here because the PO row has already been printed.
        St[1] = "Canceled";
        St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(cancelAmount);

        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
          connection, 
          "pchord*cnldsc,pchord*cancel", 
          RptLns[11], 
          St, 
          ref DtlTxt, 
          ref TxtHgt,
          ref RptHdr);
      }

      // GetAndMove to any ACPINV lines.
      string acpinvfields = "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.subttl";
      // Invoices are matched on the order number padded to 20 characters with single quotes
      // doubled, compared against the uppercased acpinv.pchord. Only rows with a status below 5
      // are read.
      string acpinvquery = "Select " + acpinvfields + " from acpinv Where Ucase$(acpinv.pchord) = '" + ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(tmpOrdNum, 20).Replace("'", "''") + " ' And acpinv.status < 5";

      ZalriRix.DataAccess.RowData acpinvrDt = connection.ReadData(acpinvquery);
      List<string> acpInvList = acpinvrDt.GetFieldData();

      string[] acpinvFields = new string[6];
      string sttGuid = string.Empty;
      string endGuid = string.Empty;

      // With no invoices, sttGuid stays empty, so the subtotal below gets no invoice formula.
      if (acpInvList.Count > decimal.Zero)
      {
        bool firstLine = default(bool);

        firstLine = true;
        foreach (string acpinvRow in acpInvList)
        {

          // Get data from acpinv
          acpinvFields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(acpinvRow);
          St[1] = acpinvFields[1];
          St[2] = acpinvFields[2];
          St[3] = acpinvFields[3];
          St[4] = acpinvFields[4];

          // The Canada version takes the invoice amount from acpinv.subttl and prints the field
          // text as read. Other versions compute it from the invoice record number and print it
          // formatted.
          if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
          {
            dclSblAmt = dclSblAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val(acpinvFields[5]);
            St[5] = acpinvFields[5];
          }
          else
          {
            // Passes an empty string and the invoice record number, the reverse of the
            // order-number-and-zero call in POAuditTotals_PrtPchOrd.
            decimal subTotal = GetAPInvoiceSubTotal(connection, string.Empty, ZalriRix.StringUtilities.MBString.Str_Num_Val(acpinvFields[1]));
            dclSblAmt = dclSblAmt + subTotal;
            St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(subTotal);
          }       

          ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
            connection,
            "acpinv*recnum,acpinv*invnum,acpinv*invdte,acpinv*dscrpt,acpinv*invttl", 
            RptLns[3],
            St,
            ref DtlTxt,
            ref TxtHgt,
            ref RptHdr,
            "acpinv*invttl");

          // The first invoice row fixes sttGuid and each later row moves endGuid. After three
          // invoices the pair spans the first to the third invoice total cell; with one invoice
          // both hold the same GUID.
          if (firstLine)
          {
            sttGuid = ZalriRix.ReportManager.GlobalValues.CHR167
              + ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID()
              + ZalriRix.ReportManager.GlobalValues.CHR167;

            endGuid = sttGuid;

            firstLine = false;
          }
          else
          {
            endGuid = ZalriRix.ReportManager.GlobalValues.CHR167
              + ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID()
              + ZalriRix.ReportManager.GlobalValues.CHR167;
          }
          // Get the bottom detial rows for drill down
          detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(
            RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf,
            DtlTxt,
            ref rowNumber);

          // Assign detailrows to the report object.
          ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3],
            detailRows,
            mDrillDownController,
            ref rowNumber,
            "acpinv.recnum",
            "acpinv*recnum",
            "",
            "",
            false);
        }
      }

      // Runs after all invoice rows, so the subtotal block follows the last invoice.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
        connection,
        "4,5",
        RptLns,
        RptHdr,
        ref DtlTxt,
        ref TxtHgt);

      // FOrmAts And PRints the Sub totAls line.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "",
        RptLns[4],
        SrtNme,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr);

      // St[1] holds the net PO amount and St[2] the summed invoices, in the order of the two
      // fields on the subtotal line.
      St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dclEneAmt);
      St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(dclSblAmt);

      // The PO subtotal cell points at the PO row's own total cell, captured earlier in guid. When
      // invoices were printed, the invoice subtotal becomes a SUM over the sttGuid:endGuid range.
      string forml = "pchord.pchttl" + ZalriRix.ReportManager.GlobalValues.CHR164 + guid;

      if (sttGuid.Length > 0)
      {
        forml = forml + ZalriRix.ReportManager.GlobalValues.CHR177
          + "acpinv*invttl" + ZalriRix.ReportManager.GlobalValues.CHR164
          + "SUM(" + sttGuid + ":" + endGuid + ")";
      }

      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection, 
        "pchord.pchttl,acpinv*invttl", 
        RptLns[5], 
        St, 
        ref DtlTxt, 
        ref TxtHgt, 
        ref RptHdr, 
        "pchord.pchttl,acpinv*invttl", 
        forml);

      // Get last two report GUIDs for grand totals.
      string lastGUIDs = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(2);

      // The two GUIDs are taken in turn by Str_Nxt_Stx: the first for pchttl and the second for
      // invttl, matching the field order of the subtotal line. Each PO appends "+" and a wrapped
      // GUID, so after two POs a formula that started empty reads "+<a>+<b>".
      pchttlFormula = pchttlFormula + "+" + ZalriRix.ReportManager.GlobalValues.CHR167
        + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lastGUIDs, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;

      invttlFormula = invttlFormula + "+" + ZalriRix.ReportManager.GlobalValues.CHR167
        + ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref lastGUIDs, ",") + ZalriRix.ReportManager.GlobalValues.CHR167;

      // Inserts a blank line after the PO invoice list.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[10], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);

      // Calculate totals.
      GrdTtl = GrdTtl + dclEneAmt;
      // SubTtl and SivTtl grow alongside the grand totals; this method never clears them.
      GivTtl = GivTtl + dclSblAmt;
      SubTtl = SubTtl + dclEneAmt;
      SivTtl = SivTtl + dclSblAmt;
    }
    #region POA With Totals for CA  
    private static void POAuditTotals_PrtRptTtl(
      NorveTor.SQL.Connection connection,
      string[] St,
      decimal GrdTtl,
      decimal GivTtl,
      string[] RptLns,
      ref string RptHdr,
      ref string DtlTxt,
      ref int TxtHgt,
      string[] SrtNme,
      decimal cancelGrandTotal)
    {
      St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrdTtl);
      St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(cancelGrandTotal);
      St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GivTtl);
      // Variance is invoices minus POs: 1,000 of POs against 1,200 invoiced prints 200, and
      // under-invoicing prints a negative figure.
      St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GivTtl - GrdTtl);

      // PRints the report header and body TExt In the widths AsSigned from lines 5 And 6.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
      connection,
      "5,6",
      RptLns,
      RptHdr,
      ref DtlTxt,
      ref TxtHgt);

      // PRint The report grand TotAl line.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "",
        RptLns[5],
        SrtNme,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr);

      // Variance
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "pchord.pchttl,pchord*cancel,acpinv*invttl,pchord*varnce",
        RptLns[6],
        St,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr,
        ZalriRix.ReportManager.PageObject.eRowType.Total);
    }


    /// <summary>
    /// Prints one group's subtotal block for the one-row-per-PO layout, then zeroes SubTtl, SivTtl
    /// and cancelSubTotal through their ref parameters. It must run after the group's last PO and
    /// before the next group's first PO adds to those totals.
    /// </summary>
    private static void POAuditTotals_PrtSubTTl(
      NorveTor.SQL.Connection connection,
      string[] RptLns,
      ref string RptHdr,
      ref string DtlTxt,
      ref int TxtHgt,
      string[] SrtNme,
      ref decimal SubTtl,
      ref decimal SivTtl,
      string[] St,
      ref decimal cancelSubTotal)
    {
      // PRints the report header and body TExt In the widths AsSigned from lines 3 And 4.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
      connection,
      "3,4",
      RptLns,
      RptHdr,
      ref DtlTxt,
      ref TxtHgt);

      // PRint The report sub totAls line.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "",
        RptLns[3],
        SrtNme,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr);

      St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(SubTtl);
      St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(cancelSubTotal);
      St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(SivTtl);
      // Same variance rule as the grand total: invoice subtotal less PO subtotal.
      St[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(SivTtl - SubTtl);

      // Variance
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "pchord.pchttl,pchord*cancel,acpinv*invttl,pchord*varnce",
        RptLns[4],
        St,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr,
        ZalriRix.ReportManager.PageObject.eRowType.SubTotal);

      // Cleanup
      SubTtl = decimal.Zero;
      SivTtl = decimal.Zero;
      cancelSubTotal = decimal.Zero;
    }

    /// <summary>
    /// Prints one PO as a single row: the PO amount from its pcorln lines less the canceled amount,
    /// the canceled amount, the invoiced amount and the variance. The variance cell gets a formula
    /// built from the row's own columns. Unlike the invoice list layout, it reads only the current
    /// row, then advances rowCount once and reloads FldDta with the next PO row.
    /// </summary>
    private static void POAuditTotals_PrtPchOrd(
      NorveTor.SQL.Connection cnn,
      ref string[] FldDta,
      string[] St,
      ref string detailRows,
      ref int rowNumber,
      List<string> rows,
      ref int rowCount,
      ref decimal GrdTtl,
      ref decimal GivTtl,
      ref decimal SubTtl,
      ref decimal SivTtl,
      string[] RptLns,
      ref string RptHdr,
      ref string DtlTxt,
      ref int TxtHgt,
      ref decimal cancelSubTotal,
      ref decimal cancelGrandTotal)
    {
      // Declarations
      string filter = string.Empty;
      
      St[1] = FldDta[1]; //REC NUM
      St[2] = FldDta[2]; //ORD NUM
      St[3] = FldDta[3]; //ORD DTE
      St[4] = FldDta[4]; //DSCRPT
      St[5] = FldDta[5];

      decimal varAmtSbtotal = decimal.Zero;
      decimal varInvSubtotal = decimal.Zero;
      // Field 8 is the canceled amount; it prints in its own column and is also subtracted from
      // the PO amount.
      decimal varCancelAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[8]);

      // Calculates pchord total by adding pcorln subtotals.
      string sqlQuery = "pcorln.extttl";
      // The record number is parsed to a number and printed back, so only a numeric value reaches
      // the SQL text.
      string sqlCommand = "Select " + sqlQuery + " from pcorln Where pcorln.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[1]).ToString();

      // Calculates pcorln total (EXTTTL) sum
      string[] recFields = new string[2];
      ZalriRix.DataAccess.RowData rdt = cnn.ReadData(sqlCommand);
      List<string> Lst = rdt.GetFieldData();

      foreach (string purOrderLine in Lst)
      {
        recFields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(purOrderLine);
        varInvSubtotal = varInvSubtotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(recFields[1]);
      }

      // For lines of 400 and 600 with 100 canceled, the PO amount is 900. St[5], first set from
      // field 5, is overwritten with this net value.
      varInvSubtotal = varInvSubtotal - varCancelAmount;

      // Update the report to print the pchord amount minus the cancel amount
      St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(varInvSubtotal);
      
      // PRints the hReport BodyTxt In the wiDth AsSifned from line 2.   
      if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
      {
        // Calculates APINV total by adding acpinv subtotals.
        string sqlQueryEng = "acpinv.subttl";
        // Same matching rule as the invoice list layout (padded order number, doubled quotes,
        // status below 5), summing acpinv.subttl over every matched invoice.
        sqlCommand = "Select " + sqlQueryEng + " from acpinv Where Ucase$(acpinv.pchord) = '" + ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(FldDta[2], 20).Replace("'", "''") + " ' And acpinv.status < 5";

        recFields = new string[2];
        ZalriRix.DataAccess.RowData recDt = cnn.ReadData(sqlCommand);
        List<string> recDtLst = recDt.GetFieldData();

        foreach (string purOrderLine in recDtLst)
        {
          recFields = ZalriRix.StringUtilities.MBString.ConvertToStringArray(purOrderLine);
          varAmtSbtotal = varAmtSbtotal + ZalriRix.StringUtilities.MBString.Str_Num_Val(recFields[1]);
        }
      }
      else
      {
        // Other versions take the invoiced total from GetAPInvoiceSubTotal, keyed by the order
        // number with a zero record number.
        varAmtSbtotal = GetAPInvoiceSubTotal(cnn, FldDta[2], decimal.Zero);
      }

      St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(varCancelAmount);
      St[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(varAmtSbtotal);
      // Variance is the invoiced amount minus the net PO amount: 950 invoiced against 900 prints
      // 50.
      St[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(varAmtSbtotal - varInvSubtotal);

      // The variance cell's formula names the invoice and PO total columns of the same row, each
      // wrapped in CHR167, so the cell reads as invoice total minus PO total.
      filter = "pchord*varnce"
        + ZalriRix.ReportManager.GlobalValues.CHR164
        + ZalriRix.ReportManager.GlobalValues.CHR167
        + "acpinv*invttl"
        + ZalriRix.ReportManager.GlobalValues.CHR167
        + "-"
        + ZalriRix.ReportManager.GlobalValues.CHR167
        + "pchord.pchttl"
        + ZalriRix.ReportManager.GlobalValues.CHR167;

      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        cnn,
        "pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord.pchttl,pchord*cancel,acpinv*invttl,pchord*varnce",
        RptLns[2],
        St,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr,
        "pchord.pchttl,acpinv*invttl,pchord*varnce",
        filter);

      // The GUIDS above the total will be used for calculating totals
      // on the report.
      detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(
        RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf,
        DtlTxt,
        ref rowNumber);

      // Assign detailrows to the report object.
      ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2],
        detailRows,
        mDrillDownController,
        ref rowNumber,
        "",
        "",
        "",
        "",
        false);

      // Calculate totals.
      GrdTtl = GrdTtl + varInvSubtotal;
      // The net PO and invoiced amounts go into both the grand and the group totals, and the
      // canceled amount into both cancel totals. The total lines therefore show PO amounts already
      // net of cancellations beside the cancel column.
      GivTtl = GivTtl + varAmtSbtotal;
      SubTtl = SubTtl + varInvSubtotal;
      SivTtl = SivTtl + varAmtSbtotal;

      // Calculate cancel totals
      cancelSubTotal = cancelSubTotal + varCancelAmount;
      cancelGrandTotal = cancelGrandTotal + varCancelAmount;

      // GetAndMove to next pchord. 
      FldDta = new string[FldDta.GetUpperBound(0) + 1];
      // When this was the last row, FldDta stays a fresh array of null fields of the same length
      // and rowCount equals rows.Count.
      rowCount = rowCount + 1;
      if (rowCount < rows.Count)
      {
        FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rows[rowCount]);
      }
    }
    #endregion


    #region POALNG
    #region RPT TOTAL "POAUDITLNG" REPORT

    /// <summary>
    /// Print Report Total for "Print PO vs. Invoice Detail"
    /// </summary>
    private static void POAuditLng_PrtRptTtl(
      NorveTor.SQL.Connection connection,
      string[] St,
      decimal GrdTtl,
      decimal GivTtl,
      decimal gTtlVariance,
      string[] RptLns,
      ref string RptHdr,
      ref string DtlTxt,
      ref int TxtHgt,
      string[] SrtNme,
      bool blnHasCancelAmount)
    {
      // The variance is passed in by the caller here, whereas the one-row-per-PO totals layout
      // derives it from the two totals.
      St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GrdTtl); //POLNS 
      St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(GivTtl); //ACPIVLN
      St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(gTtlVariance); //VAR                

      // PRints the report header and body TExt In the widths AsSigned from lines 8, 6 and 7.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
      connection,
      "8,6,7",
      RptLns,
      RptHdr,
      ref DtlTxt,
      ref TxtHgt);

      // PRint The report grand TotAl line.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "",
        RptLns[8],
        SrtNme,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr);

      // Print blank line
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "",
        RptLns[6],
        SrtNme,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr);

      // Only this line carries amounts. The label, blank and cancel lines print from SrtNme.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "pcorln.extttl,apivln*extttl,pcorln*varnce",
        RptLns[7],
        St,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr,
        ZalriRix.ReportManager.PageObject.eRowType.Total);

      // Print the cancel lines.
      if (blnHasCancelAmount)
      {
        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
          connection,
          "",
          RptLns[10],
          SrtNme,
          ref DtlTxt,
          ref TxtHgt,
          ref RptHdr);

        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
          connection,
          "",
          RptLns[11],
          SrtNme,
          ref DtlTxt,
          ref TxtHgt,
          ref RptHdr);
      }
    }
    #endregion

    #region SUB TOTAL
    /// <summary>
    /// Print Report Subtotal for "Print PO vs. Invoice Detail"
    /// </summary>
    private static void POAuditLng_PrtSubTTl(
      NorveTor.SQL.Connection connection,
      string[] RptLns,
      ref string RptHdr,
      ref string DtlTxt,
      ref int TxtHgt,
      string[] SrtNme,
      ref decimal SubTtl,
      ref decimal SivTtl,
      ref decimal sTtlVariance,
      string[] St)
    {
      // PRints the report header and body TExt In the widths AsSigned from lines 4 and 9
      ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
      connection,
      "4,9",
      RptLns,
      RptHdr,
      ref DtlTxt,
      ref TxtHgt);

      // PRint the Report SubTotals line
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "",
        RptLns[4],
        SrtNme,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr);

      // Subtotal values follow the grand total block: PO lines, invoice lines and the variance the
      // caller accumulates in sTtlVariance.
      St[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(SubTtl);
      St[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(SivTtl);
      St[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sTtlVariance);

      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
        connection,
        "pcorln.extttl,apivln*extttl,pcorln*varnce",
        RptLns[9],
        St,
        ref DtlTxt,
        ref TxtHgt,
        ref RptHdr,
        ZalriRix.ReportManager.PageObject.eRowType.SubTotal);

      // Inserts a blank line after the PO invoice list.
      ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);

      // Reset Subtotals
      SubTtl = decimal.Zero;
      // The three group totals are ref parameters, so clearing them here restarts the caller's
      // accumulation for the next group.
      SivTtl = decimal.Zero;
      sTtlVariance = decimal.Zero;
    }
    #endregion
    #region PRINT PURCHASE ORDER INVOICE LIST DETAIL AND SUBTOTAL
    #endregion
    #endregion
    #endregion
    #endregion
    #endregion
  }
}
