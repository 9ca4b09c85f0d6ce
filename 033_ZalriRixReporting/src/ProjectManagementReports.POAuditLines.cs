/*
 * Prints the purchase-order audit sections of a report, comparing what each order bought against
 * what was invoiced for it. Each order routine reads the consecutive rows of one order from the
 * shared `rows` list and merges them by part key into parallel arrays. It then adds that order's
 * invoice lines, read with a SQL query, prints one line per part and an order total, and adds the
 * totals into running sums passed by ref. `POAudit_PrtSubTTl` prints and zeroes the group sums
 * built up by the order routines. `POAudit_PrtRptTtl` prints the grand sums. The caller must set
 * `FldDta` and `rowCount` on the first row of an order; on return they sit on the next order's
 * first row.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
namespace ZalriRix.Reporting
{
  public partial class ProjectManagementReports  {

#region     Private Void Methods

    /// <summary>
    /// Variant of `POAudit_PrtPchOrd` that also prints a unit price and a per-part variance for the
    /// order and invoice sides. It keeps a variance total that is added to both the group and grand
    /// variance sums.
    /// </summary>
    private static void POAuditLng_PrtPchOrd(NorveTor.SQL.Connection connection,string[] PchPrt,decimal[] PchQty,decimal[] PchPrc,decimal[] invqty,decimal[] InvPrc,ref string[] FldDta,string[] St,int RptOpt,string[] SrtNme,ref string detailRows,ref int rowNumber,ref bool blnHasCancelAmount,List<string> rows,ref int rowCount,ref decimal GrdTtl,ref decimal GivTtl,ref decimal SubTtl,ref decimal SivTtl,ref decimal sTtlVariance,ref decimal gTtlVariance,string[] RptLns,ref string RptHdr,ref string DtlTxt,ref int TxtHgt)
    {
      // The five arrays are rebuilt here as parallel tables indexed from 1, so slot 0 is unused
      // and at most 1000 distinct part keys fit. Slot i of each array belongs to the key in
      // `PchPrt[i]`.
      PchPrt = new string[1001];
      PchQty = new decimal[1001];
      PchPrc = new decimal[1001];
      invqty = new decimal[1001];
      InvPrc = new decimal[1001];
      string PrtKey = string.Empty;
      int PrtIdx = 0;
      string PrtNum = string.Empty;
      int Idx = 0;
      // The numeric value of field 1 marks which order a row belongs to, and the loop below stops
      // when it changes. Field 2 is kept as text for the invoice query.
      decimal PchNum = MBString.Str_Num_Val(FldDta[1]);
      string PchOrd = FldDta[2];
      decimal CrrNum = PchNum;
      decimal GrdSubTtl = 0;
      decimal GivSubTtl = 0;
      decimal VarianceTTl = 0;
      St[1] = FldDta[1];
      St[2] = FldDta[2];
      St[3] = FldDta[3];
      St[4] = FldDta[4];
      St[5] = String.Empty;
      St[6] = String.Empty;
      // When `RptOpt` is 1, the order header and total rows use the vendor and subtotal row types.
      // Any other option uses the value and audit grand-total types and prints the grouping
      // header.
      PageObject.eRowType detailID = 0, grandTTlId = 0;
      if (RptOpt != 1)
      {
        detailID = PageObject.eRowType.tPoverpoValueBd;
        grandTTlId = PageObject.eRowType.tPoAudGrdTtlBd;
        // A non-empty `SrtNme[1]` means a new group begins. Its header line is printed with a
        // drill-down key chosen by option: 2 uses the receivable record, 3 uses the payable
        // record. `SrtNme[1]` is then blanked so the header prints only once per group.
        if (SrtNme[1] != "")
        {
          ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
          ReportUtilities.Rpt_Usg_Str(connection, "pchord*srtnme", RptLns[1], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.tPoverpoVendorBd);
          if (RptOpt == 2)
          {
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "pchord*srtnme", "", "", false);
          }
          else if (RptOpt == 3)
          {
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actpay.recnum", "pchord*srtnme", "", "", false);
          }
          SrtNme[1] = "";
        }
        else
        {
          ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
        }
        // Options 2 and 3 label the grouping value in `St[6]` as a vendor or a job; other options
        // leave the label empty.
        if (RptOpt == 2)
        {
          St[5] = "Vendor:";
        }
        if (RptOpt == 3)
        {
          St[5] = "Job:";
        }
        St[6] = SrtNme[2];
      }
      else
      {
        ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
        detailID = PageObject.eRowType.tPoverpoVendorBd;
        grandTTlId = PageObject.eRowType.tPoverpoSubTtL;
      }
      ReportUtilities.Rpt_Usg_Str(connection, "pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord*srtlbl,pchord*jobvnd", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, detailID);
      
      // The header just written is taken back out of `DtlTxt` as detail rows, so the drill-down
      // controller can attach them with the running `rowNumber`.
      detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);

      ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber,"","","","",false);
      // Reads rows until the order number changes. For example, with rows whose order numbers are
      // 7, 7, 9 and `rowCount` at 0, rows 0 and 1 are merged, then `FldDta` is left holding row 2
      // and `rowCount` is 2. When the list runs out, `CrrNum` becomes -1, which ends the loop.
      while (CrrNum == PchNum)
      {
        // The key joins the numeric value of field 5 and the trimmed field 6 with a tab. Invoice
        // lines build the same form below, so they can land in the same slot.
        PrtKey = MBString.Str_Num_Val(FldDta[5]).ToString().Trim() + "\t" + FldDta[6].Trim();
        // The flag is only ever set, never cleared, so it stays true across orders once any line
        // has a non-zero product of fields 8 and 12.
        if (!blnHasCancelAmount && MBString.Str_Num_Val(FldDta[8]) * MBString.Str_Num_Val(FldDta[12]) != 0)
        {
          blnHasCancelAmount = true;
        }
        decimal purchasedQty = 0;
        decimal cancelledQty = 0;
        // Despite their names, these hold products: field 7 times field 8 and field 12 times field
        // 8. Their difference is the net amount stored in `PchPrc`, while `PchQty` gets field 7
        // minus field 12.
        purchasedQty = MBString.Str_Num_Val(FldDta[7]) * MBString.Str_Num_Val(FldDta[8]);
        cancelledQty = MBString.Str_Num_Val(FldDta[8]) * MBString.Str_Num_Val(FldDta[12]);
        if (PrtIdx == 0)
        {
          PrtIdx = 1;
          PchPrt[1] = PrtKey;
          PchQty[1] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[12]);
          PchPrc[1] = purchasedQty - cancelledQty;
        }
        else
        {

          // A positive result from the list search is used as the slot of an existing key, and the
          // row is added into it. Otherwise the key takes the next free slot.
          Idx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
          if (Idx > 0)
          {
            PchQty[Idx] = PchQty[Idx] + (MBString.Str_Num_Val(FldDta[7])) - (MBString.Str_Num_Val(FldDta[12]));
            PchPrc[Idx] += (purchasedQty - cancelledQty);
          }
          else
          {
            PrtIdx++;
            PchPrt[PrtIdx] = PrtKey;
            PchQty[PrtIdx] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[12]);
            PchPrc[PrtIdx] = purchasedQty - cancelledQty;
          }
        }
        // `FldDta` is replaced with an empty array of the same length before the next row is
        // loaded. After the last row it stays empty, with `CrrNum` set to -1.
        FldDta = new string[FldDta.GetUpperBound(0)+1];
        rowCount = rowCount + 1;
        if (rowCount < rows.Count)
        {
          FldDta = MBString.ConvertToStringArray(rows[rowCount]);
          CrrNum = MBString.Str_Num_Val(FldDta[1]);
        }
        else
        {
          CrrNum = -1;
        }
      }

      string SQLSRC = "apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";
      // Fetches the description, part number, quantity and extended total of invoice lines whose
      // invoice carries this order number, padded to 20 characters with quotes doubled, and has a
      // status below 5.
      string SQL = "Select " + SQLSRC + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(PchOrd, 20).Replace("'", "''") + " ' And acpinv.status < 5";
      string[] flds = new string[5];
      RowData rds = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, SQL);
      List<string> row = rds.GetFieldData();
      foreach (string data in row)
      {
        flds = MBString.ConvertToStringArray(data);
        // Lines whose description contains "SALES TAX" in any case are left out. `IndexOf` returns
        // -1 when the text is absent, so the sum is 0 only then.
        if ((flds[1].ToUpper().IndexOf(("SALES TAX")) + 1) == 0)
        {
          // Invoice quantities and totals add into the same slot as a matching order key. A part
          // that is only invoiced gets a new slot whose order quantity and amount stay zero.
          PrtKey = MBString.Str_Num_Val(flds[2]).ToString().Trim() + "\t" + flds[1].Trim();
          if (PrtIdx == 0)
          {
            PrtIdx = 1;
            PchPrt[1] = PrtKey;
            invqty[1] = invqty[1] + MBString.Str_Num_Val(flds[3]);
            InvPrc[1] = InvPrc[1] + MBString.Str_Num_Val(flds[4]);
          }
          else
          {
            Idx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
            if (Idx > 0)
            {
              invqty[Idx] = invqty[Idx] + MBString.Str_Num_Val(flds[3]);
              InvPrc[Idx] = InvPrc[Idx] + MBString.Str_Num_Val(flds[4]);
            }
            else
            {
              PrtIdx++;
              PchPrt[PrtIdx] = PrtKey;
              invqty[PrtIdx] = MBString.Str_Num_Val(flds[3]);
              InvPrc[PrtIdx] = MBString.Str_Num_Val(flds[4]);
            }
          }
        }
      }
      for (int i = 1; i <= PrtIdx; i++)
      {
        // `PchPrt[i]` is passed by ref, so `St[2]` reads the slot as the call leaves it, after the
        // text up to the tab has been taken as the part number.
        PrtNum = MBString.Str_Nxt_Str(1,ref PchPrt[i],"\t");
        St[1] = PrtNum;
        St[2] = PchPrt[i];
        St[3] = MBString.Str_Fmt_Qty(PchQty[i]);
        // Unit price is the extended amount divided by quantity, for example 50 / 4 = 12.5. With
        // zero quantity the extended amount is printed as is. The invoice side below divides only
        // when its quantity is positive.
        if (Math.Abs(PchQty[i]) > 0)
        {
          St[4] = Rpt_Fmt_Prc(PchPrc[i] / PchQty[i]);
        }
        else
        {
          St[4] = Rpt_Fmt_Prc(PchPrc[i]);
        }
        St[5] = MBString.Str_Fmt_Num(PchPrc[i]);
        St[6] = MBString.Str_Fmt_Qty(invqty[i]);
        if (invqty[i] > 0)
        {
          St[7] = Rpt_Fmt_Prc(InvPrc[i] / invqty[i]);
        }
        else
        {
          St[7] = Rpt_Fmt_Prc(InvPrc[i]);
        }
        St[8] = MBString.Str_Fmt_Num(InvPrc[i]);

        // The `decimal` constructor with scale 2 gives 0.01, so a difference under one cent in
        // either direction prints a blank variance. For example, 100.00 invoiced against 99.995
        // ordered shows nothing.
        if (Math.Abs(InvPrc[i] - PchPrc[i]) < new decimal(1, 0, 0, false, 2))
        {
          St[9] = string.Empty;
        }
        else
        {

          St[9] = MBString.Str_Fmt_Num(InvPrc[i] - PchPrc[i]);
        }
        // The variance total is built from the formatted text, so it sums what was printed rather
        // than the raw differences.
        VarianceTTl += MBString.Str_Num_Val(St[9]);
        // Builds the expression passed with the detail line, using the listed field names and the
        // separator characters from `GlobalValues`.
        string SrcStr = "pcorln*varnce" + GlobalValues.CHR164 + GlobalValues.CHR167 +"apivln*extttl" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "apivln.extttl" + GlobalValues.CHR167;
        ReportUtilities.Rpt_Usg_Str(connection, "pcorln.prtnum,pcorln.prtdsc,pcorln.linqty,pcorln.linprc,pcorln.extttl,apivln*linqty,apivln*linprc,apivln*extttl,pcorln*varnce", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "apivln.extttl,apivln*extttl", SrcStr);
        GrdSubTtl = GrdSubTtl + PchPrc[i];
        GivSubTtl = GivSubTtl + InvPrc[i];
      }
      St[1] = MBString.Str_Fmt_Num(GrdSubTtl);
      St[2] = MBString.Str_Fmt_Num(GivSubTtl);
      St[3] = MBString.Str_Fmt_Num(VarianceTTl);
      // The grand and group sums add the parsed, formatted subtotals, so they carry the printed
      // rounding. The variance sums add `VarianceTTl` directly.
      GrdTtl = GrdTtl + MBString.Str_Num_Val(St[1]);
      GivTtl = GivTtl + MBString.Str_Num_Val(St[2]);
      SubTtl = SubTtl + MBString.Str_Num_Val(St[1]);
      SivTtl = SivTtl + MBString.Str_Num_Val(St[2]);
      sTtlVariance = sTtlVariance + VarianceTTl;
      gTtlVariance = gTtlVariance + VarianceTTl;
      ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
      ReportUtilities.Rpt_Usg_Str(connection, "pcorln.extttl,apivln*extttl,pcorln*varnce", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, grandTTlId);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
    }
    /// <summary>
    /// Prints the grand totals for the whole report: order amount, invoiced amount, and invoiced
    /// minus ordered. When any canceled quantity was seen, two more lines (10 and 11) are printed.
    /// </summary>
    private static void POAudit_PrtRptTtl(NorveTor.SQL.Connection connection,string[] St,decimal GrdTtl,decimal GivTtl,string[] RptLns,ref string RptHdr,ref string DtlTxt,ref int TxtHgt,string[] SrtNme,bool blnHasCanceledQty)
    {
      St[1] = MBString.Str_Fmt_Num(GrdTtl);
      St[2] = MBString.Str_Fmt_Num(GivTtl);
      St[3] = MBString.Str_Fmt_Num(GivTtl - GrdTtl);
      ReportUtilities.Rpt_Wid_Orp(connection, "8,6,7", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
      ReportUtilities.Rpt_Usg_Str(connection, "pcorln.extttl,apivln*extttl", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.tPoverpoTtlBd);
      if (blnHasCanceledQty)
      {
        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
      }

    }
    /// <summary>
    /// Prints the group subtotal from `SubTtl` and `SivTtl`, then zeroes both. For the next group
    /// to start from nothing, it must run at each group break after that group's orders.
    /// </summary>
    private static void POAudit_PrtSubTTl(NorveTor.SQL.Connection connection,string[] RptLns,ref string RptHdr, ref string DtlTxt, ref int TxtHgt,string[] SrtNme,ref decimal SubTtl,ref decimal SivTtl,string[] St)
    {
      ReportUtilities.Rpt_Wid_Orp(connection, "4,9", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
      St[1] = MBString.Str_Fmt_Num(SubTtl);
      St[2] = MBString.Str_Fmt_Num(SivTtl);
      ReportUtilities.Rpt_Usg_Str(connection, "pcorln.extttl,apivln*extttl", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.tPoverpoSubTtL);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
      SubTtl = 0;
      SivTtl = 0;
    }
    /// <summary>
    /// Prints one order without unit prices or per-line variance. The order's variance is invoiced
    /// minus ordered, taken from the raw subtotals.
    /// </summary>
    private static void POAudit_PrtPchOrd(NorveTor.SQL.Connection connection,string[] PchPrt,decimal[] PchQty,decimal[] PchPrc,decimal[] invqty,decimal[] InvPrc,ref string[] FldDta,string[] St,int RptOpt,string[] SrtNme,ref bool blnHasCanceledQty, List<string> rows, ref int rowCount, ref decimal GrdTtl, ref decimal GivTtl, ref decimal SubTtl, ref decimal SivTtl,string[] RptLns, ref string RptHdr, ref string DtlTxt , ref int TxtHgt, ref ZalriRix.DrillDown.Controller mDrillDownController,ref string detailRows, ref int rowNumber)
    {
      PchPrt = new string[1001];
      PchQty = new decimal[1001];
      PchPrc = new decimal[1001];
      invqty = new decimal[1001];
      InvPrc = new decimal[1001];
      string PrtKey = string.Empty;
      int PrtIdx = 0;
      string PrtNum = string.Empty;
      int Idx = 0;
      decimal PchNum = MBString.Str_Num_Val(FldDta[1]);
      string PchOrd = FldDta[2];
      decimal CrrNum = PchNum;
      decimal GrdSubTtl = 0;
      decimal GivSubTtl = 0;
      St[1] = FldDta[1];
      St[2] = FldDta[2];
      St[3] = FldDta[3];
      St[4] = FldDta[4];
      St[5] = String.Empty;
      St[6] = String.Empty;
      PageObject.eRowType detailID = 0 , grandTTlId=0;
      if (RptOpt != 1)
      {
        detailID = PageObject.eRowType.tPoverpoValueBd;
        grandTTlId = PageObject.eRowType.tPoAudGrdTtlBd;
        if (SrtNme[1] != "")
        {
          ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
          ReportUtilities.Rpt_Usg_Str(connection, "pchord*srtnme", RptLns[1], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.tPoverpoVendorBd);
          if (RptOpt == 2)
          {
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actrec.recnum", "pchord*srtnme", "", "", false);
          }
          else if (RptOpt == 3)
          {
            detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "actpay.recnum", "pchord*srtnme", "", "", false);
          }
          SrtNme[1] = "";
        }
        else
        {
          ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
        }
        if (RptOpt == 2)
        {
          St[5] = "Vendor:";
        }
        if (RptOpt == 3)
        {
          St[5] = "Job:";
        }
        St[6] = SrtNme[2];
      }
      else
      {
        detailID = PageObject.eRowType.tPoverpoVendorBd;
        grandTTlId = PageObject.eRowType.tPoverpoSubTtL;
        ReportUtilities.Rpt_Wid_Orp(connection, "2,3", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
      }
      ReportUtilities.Rpt_Usg_Str(connection, "pchord.recnum,pchord.ordnum,pchord.orddte,pchord.dscrpt,pchord*srtlbl,pchord*jobvnd", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, detailID);
      detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
      ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber,"","","","",false);
      while (CrrNum == PchNum)
      {
        // Here the cancel flag and the amounts use field 11 as the canceled quantity and field 12
        // as the multiplier, unlike the variant above, which uses fields 8 and 12.
        if (!blnHasCanceledQty && MBString.Str_Num_Val(FldDta[11]) * MBString.Str_Num_Val(FldDta[12]) != 0)
        {
          blnHasCanceledQty = true;
        }
        PrtKey = MBString.Str_Num_Val(FldDta[5]).ToString().Trim() + "\t" + FldDta[6].Trim();
        decimal purchasedQty = 0;
        decimal cancelledQty = 0;
        purchasedQty = MBString.Str_Num_Val(FldDta[7]) * MBString.Str_Num_Val(FldDta[12]);
        cancelledQty = MBString.Str_Num_Val(FldDta[11]) * MBString.Str_Num_Val(FldDta[12]);
        if (PrtIdx == 0)
        {
          PrtIdx = 1;
          PchPrt[1] = PrtKey;
          PchPrc[1] = purchasedQty - cancelledQty;
          PchQty[1] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[11]);
        }
        else
        {
          Idx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
          if (Idx > 0)
          {
            PchQty[Idx] = PchQty[Idx] + MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[11]);
            PchPrc[Idx] +=  purchasedQty - cancelledQty;
          }
          else
          {
            PrtIdx++;
            PchPrt[PrtIdx] = PrtKey;
            PchQty[PrtIdx] = MBString.Str_Num_Val(FldDta[7]) - MBString.Str_Num_Val(FldDta[11]);
            PchPrc[PrtIdx] = (purchasedQty - cancelledQty);
          }
        }
        FldDta = new string[FldDta.GetUpperBound(0)+1];
        rowCount = rowCount + 1;
        if (rowCount < rows.Count)
        {
          FldDta = MBString.ConvertToStringArray(rows[rowCount]);
          CrrNum = MBString.Str_Num_Val(FldDta[1]);
        }
        else
        {
          CrrNum = -1;
        }
      }

      string SQLSRC = "apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";
      string SQL = "Select " + SQLSRC + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(PchOrd, 20).Replace("'", "''") + " ' And acpinv.status < 5";
      string[] flds = new string[5];
      RowData rds = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, SQL);
      List<string> row = rds.GetFieldData();
      foreach (string data in row)
      {
        flds = MBString.ConvertToStringArray(data);
        if ((flds[1].ToUpper().IndexOf(("SALES TAX")) + 1) == 0)
        {
          PrtKey = MBString.Str_Num_Val(flds[2]).ToString().Trim() + "\t" + flds[1].Trim();
          if (PrtIdx == 0)
          {
            PrtIdx = 1;
            PchPrt[1] = PrtKey;
            invqty[1] = invqty[1] + MBString.Str_Num_Val(flds[3]);
            InvPrc[1] = InvPrc[1] + MBString.Str_Num_Val(flds[4]);
          }
          else
          {
            Idx = MBString.Str_Sch_Lst(PchPrt, PrtKey);
            if (Idx > 0)
            {
              invqty[Idx] = invqty[Idx] + MBString.Str_Num_Val(flds[3]);
              InvPrc[Idx] = InvPrc[Idx] + MBString.Str_Num_Val(flds[4]);
            }
            else
            {
              PrtIdx++;
              PchPrt[PrtIdx] = PrtKey;
              invqty[PrtIdx] = MBString.Str_Num_Val(flds[3]);
              InvPrc[PrtIdx] = MBString.Str_Num_Val(flds[4]);
            }
          }
        }
      }
      // Each part line shows order quantity and amount beside invoice quantity and amount, and
      // both sides add into the order subtotals.
      for (int i = 1; i <= PrtIdx; i++)
      {
        PrtNum = MBString.Str_Nxt_Str(1,ref PchPrt[i],"\t");
        St[1] = PrtNum;
        St[2] = PchPrt[i];
        St[3] = MBString.Str_Fmt_Qty(PchQty[i]);
        St[4] = MBString.Str_Fmt_Num(PchPrc[i]);
        St[5] = MBString.Str_Fmt_Qty(invqty[i]);
        St[6] = MBString.Str_Fmt_Num(InvPrc[i]);
        ReportUtilities.Rpt_Usg_Str(connection, "pcorln.prtnum,pcorln.prtdsc,pcorln.linqty,pcorln.extttl,apivln*linqty,apivln*extttl", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        GrdSubTtl = GrdSubTtl + PchPrc[i];
        GivSubTtl = GivSubTtl + InvPrc[i];
      }
      St[1] = MBString.Str_Fmt_Num(GrdSubTtl);
      St[2] = MBString.Str_Fmt_Num(GivSubTtl);
      St[3] = MBString.Str_Fmt_Num(GivSubTtl - GrdSubTtl);
      ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
      ReportUtilities.Rpt_Usg_Str(connection, "pcorln.extttl,apivln*extttl", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, grandTTlId);
      ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
      // The running sums add the unrounded decimal subtotals, after the total lines have been
      // printed.
      GrdTtl = GrdTtl + GrdSubTtl;
      GivTtl = GivTtl + GivSubTtl;
      SubTtl = SubTtl + GrdSubTtl;
      SivTtl = SivTtl + GivSubTtl;
    }
#endregion
  }
}
