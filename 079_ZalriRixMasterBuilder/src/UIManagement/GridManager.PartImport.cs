/*
 * Fills rows of a grid from a part record looked up by the part number entered in the current row,
 * and, when that part names a labor part, fills the row below it from the labor part's record.
 * Grd_Imp reads the tab-separated part fields once. It adds names to the code fields, picks and
 * discounts a price, then writes the same values into every selected row. For each selected row it
 * walks the caller's column/field list, writes a labor row below the part row, and calls Grd_Ren
 * at the end if a labor record was read. The shorter Grd_Imp overloads pass zero for the trailing
 * decimals and discard LabFnd. Grd_Imp_Estimating does the same for the single current row of a
 * TakeoffGrid with fixed column lists. FindJobAndPhase builds a key from two columns of the
 * current grid row.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.FormsMgt;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZalriRix.MasterBuilder.UIManagement
{
  internal partial class GridManager
  {
    /// <summary>
    /// Writes the part found at GridX.Row into every row from Row through RowSel. FldLst is a
    /// comma-separated list of column,field pairs; for example "3,prtnme,4,price" puts prtnme in
    /// column 3 and the net price in column 4. IncNte, LbrPrt and HidLbr count as on when nonzero,
    /// and ManNum is on only at -1. LabFnd comes back as -1 when a labor part record was read and 0
    /// otherwise.
    /// </summary>
    public static void Grd_Imp(NorveTor.SQL.Connection connection, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int IncNte, int LbrPrt, int HidLbr, int PrtCol, MBGrid GridX, string FldLst, int BilBas, decimal ClnDsc, int ManNum, decimal OvrRte, decimal PftRte, decimal POVnd, ref int LabFnd)
    {
      string laborVendorNumber = string.Empty;
      string laborTaxable = string.Empty;
      string laborVendorName = string.Empty;
      string sql = string.Empty;
      string fieldList = string.Empty;
      string vendorName = string.Empty;
      double laborPrice = 0.0;
      double laborNetPrice = 0.0;
      string laborPart = string.Empty;
      string laborData = string.Empty;
      string[] laborFields = null;
      double price = 0.0;
      string vendorNumber = string.Empty;
      int swap = 0;
      string taxable = string.Empty;
      // The part number comes from the current row only, and every selected row gets the same
      // part.
      string partNumber = GridX.get_TextMatrix(GridX.Row, PrtCol);
      string partKey = partNumber.Trim().ToUpper();
      int firstRow = GridX.Row;
      int lastRow = GridX.RowSel;
      // RowSel can be above Row when the selection was made upward. Swapping them lets the loop
      // run upward through the rows; for example Row 7 and RowSel 4 become rows 4 to 7.
      if (firstRow > lastRow)
      {
        swap = firstRow;
        firstRow = lastRow;
        lastRow = swap;
      }
      // When Str_Not_Ins flags the upper-cased entry against the digit set, the entry goes to
      // Dbs_Fnd_Prt and its result replaces the typed value.
      if (MBString.Str_Not_Ins(0, partKey, "0123456789"))
      {
        partNumber = MasterBuilder.Data.DBFunctions.Dbs_Fnd_Prt(partNumber);
        if (partNumber.Length == 0)
        {
          // An empty lookup result blanks the part column in all selected rows, and nothing else
          // is written.
          for (int row = firstRow; row <= lastRow; ++row)
            GridX.set_TextMatrix(row, PrtCol, string.Empty);
          return;
        }
      }
      // TaxDst becomes "code - name". This decorated form is what goes into taxdst cells and what
      // Grd_Txb receives.
      if (TaxDst.Length > 0)
        TaxDst = TaxDst + " - " + MiddleMan.GetField(connection, "taxdst", "dstnme", TaxDst, "recnum");
      // GetField returns the listed columns of the tkfprt record whose recnum matches, joined by
      // tabs. Each Str_Nxt_Str call below takes the next field off the front of partData.
      string partData = MiddleMan.GetField(connection, "tkfprt", "prtnme,alpnum,prtunt,mannme,mannum,cstcde,prtcst,avgcst,prtbil,csttyp,labnum,labunt,ntetxt,prttsk,dftloc,stkitm,sbjpst", partNumber, "recnum");
      // Index 0 is unused, so indices 1 to 17 follow the field list: 1 prtnme, 4 mannme, 5 mannum,
      // 6 cstcde, 7 prtcst, 8 avgcst, 9 prtbil, 10 csttyp, 11 labnum, 12 labunt, 13 ntetxt, 14
      // prttsk, 15 dftloc, 17 sbjpst.
      string[] partFields = new string[18];
      for (int index = 1; index <= 17; ++index)
        partFields[index] = MBString.Str_Nxt_Str(1, ref partData, "\t");
      // Puts mannme and mannum in front of the part name, each followed by "; ", and cuts the name
      // so the total stays within 75 characters. For example, "Abcd; " (6) plus "12; " (4) leaves
      // at most 65 characters of name. The mannme and mannum cells later show these suffixed
      // values.
      if (ManNum == -1)
      {
        if (partFields[4].Length > 0)
          partFields[4] += "; ";
        if (partFields[5].Length > 0)
          partFields[5] += "; ";
        partFields[1] = partFields[4] + partFields[5] + partFields[1].Substring(0, Math.Min(partFields[1].Length, 75 - (partFields[4].Length + partFields[5].Length)));
      }
      // BilBas picks the price source: 1 is prtcst, 2 is avgcst, 0 or 3 is prtbil, and 4 gives
      // zero. Any other value also leaves price at 0.
      switch (BilBas)
      {
        case 1:
          price = (double) MBString.Str_Num_Val(partFields[7]);
          break;
        case 2:
          price = (double) MBString.Str_Num_Val(partFields[8]);
          break;
        case 0:
        case 3:
          price = (double) MBString.Str_Num_Val(partFields[9]);
          break;
        case 4:
          price = 0.0;
          break;
      }
      // ClnDsc is a percentage off; a price of 200 with ClnDsc 15 gives 200 - 30 = 170.
      double netPrice = price - price * (double) ClnDsc / 100.0;
      // Code fields become "code - name" for display. The decorated cost type (field 10) is also
      // what Grd_Txb receives.
      if (partFields[6].Length > 0)
        partFields[6] = partFields[6] + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", partFields[6], "recnum");
      if (partFields[10].Length > 0)
        partFields[10] = partFields[10] + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", partFields[10], "recnum");
      if (partFields[14].Length > 0)
        partFields[14] = partFields[14] + " - " + MiddleMan.GetField(connection, "schtsk", "tsknme", partFields[14], "recnum");
      if (partFields[15].Length > 0)
        partFields[15] = partFields[15] + " - " + MiddleMan.GetField(connection, "invloc", "locnme", partFields[15], "recnum");
      // Reset here so the caller sees -1 only for a labor record read during this call.
      LabFnd = 0;
      // The comparison yields -1 or 0 and is ANDed with LbrPrt, so the branch runs only when
      // LbrPrt is nonzero and labnum is positive. For example, LbrPrt -1 with labnum "42" gives -1
      // & -1, which is nonzero.
      if ((LbrPrt & (MBString.Str_Num_Val(partFields[11]) > Decimal.Zero ? -1 : 0)) != 0)
      {
        laborPart = partFields[11];
        laborFields = new string[15];
        // The labor field list has no labunt, dftloc, stkitm or sbjpst, so its indices differ from
        // partFields: 11 is labnum, 12 is ntetxt and 13 is prttsk.
        laborData = MiddleMan.GetField(connection, "tkfprt", "prtnme,alpnum,prtunt,mannme,mannum,cstcde,prtcst,avgcst,prtbil,csttyp,labnum,ntetxt,prttsk", partFields[11], "recnum");
        // A labnum that matches no record leaves LabFnd at 0. The fields are still parsed, but no
        // labor row is written.
        if (laborData.Length > 0)
          LabFnd = -1;
        for (int index = 1; index <= 13; ++index)
          laborFields[index] = MBString.Str_Nxt_Str(1, ref laborData, "\t");
        // This uses the same mapping as the part price, but BilBas 4 has no case, so laborPrice
        // stays 0.
        switch (BilBas)
        {
          case 1:
            laborPrice = (double) MBString.Str_Num_Val(laborFields[7]);
            break;
          case 2:
            laborPrice = (double) MBString.Str_Num_Val(laborFields[8]);
            break;
          case 0:
          case 3:
            laborPrice = (double) MBString.Str_Num_Val(laborFields[9]);
            break;
        }
        laborNetPrice = laborPrice - laborPrice * (double) ClnDsc / 100.0;
        if (laborFields[6].Length > 0)
          laborFields[6] = laborFields[6] + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", laborFields[6], "recnum");
        if (laborFields[10].Length > 0)
          laborFields[10] = laborFields[10] + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", laborFields[10], "recnum");
        if (laborFields[13].Length > 0)
          laborFields[13] = laborFields[13] + " - " + MiddleMan.GetField(connection, "schtsk", "tsknme", laborFields[13], "recnum");
      }
      // rowOffset counts the labor rows placed so far, so each later selected row is written that
      // many rows further down. With rows 4 to 5 and a labor part, row 4 goes to 4 with its labor
      // row at 5, and the next row goes to 6 with its labor row at 7.
      int rowOffset = 0;
      int rows = firstRow;
      for (; rows <= lastRow; ++rows)
      {
        GridX.set_TextMatrix(rows + rowOffset, PrtCol, partNumber);
        // The tax flag is worked out per row; the cases below compare it against "Yes".
        taxable = GridManager.Grd_Txb(connection, TaxDst, partFields[10]);
        fieldList = FldLst;
        int column;
        string fieldName;
        string priceField;
        // A fresh copy of FldLst is taken apart one pair at a time, and names with no case are
        // skipped. Each continue inside the switch moves on to the next pair.
        while (fieldList.Length != 0)
        {
          column = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldList, ","));
          fieldName = MBString.Str_Nxt_Str(1, ref fieldList, ",");
          switch (fieldName)
          {
            case "grdarw":
              GridX.set_TextMatrix(rows + rowOffset, column, " ");
              continue;
            case "prtnme":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[1]);
              continue;
            case "alpnum":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[2]);
              continue;
            case "prtunt":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[3]);
              continue;
            case "mannme":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[4]);
              continue;
            case "mannum":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[5]);
              continue;
            // A cost code is written only into an empty cell, so a value already in the row is
            // kept.
            case "cstcde":
              if (GridX.get_TextMatrix(rows + rowOffset, column).Length != 0)
                continue;
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[6]);
              continue;
            // With POVnd positive, this queries the vndprc table for this part number's numeric
            // value and that vendor, keeping only rows with VndPrc > 0. It writes element 1 of the
            // first result and falls back to prtcst when nothing matches.
            case "prtcst":
              if (POVnd > Decimal.Zero)
              {
                priceField = "vndprc";
                sql = "Select " + priceField + " From vndprc Where RecNum = " + MBString.Str_Num_Val(partNumber).ToString() + " And VndNum = " + POVnd.ToString() + " And VndPrc > 0";
                List<string> vendorPrices = MiddleMan_Extensions.ReadData(connection, sql).GetFieldData();
                if (vendorPrices.Count > 0)
                {
                  string[] vendorPrice = MBString.ConvertToStringArray(vendorPrices[0]);
                  GridX.set_TextMatrix(rows + rowOffset, column, vendorPrice[1]);
                }
                else
                  GridX.set_TextMatrix(rows + rowOffset, column, partFields[7]);
              }
              else
                GridX.set_TextMatrix(rows + rowOffset, column, partFields[7]);
              continue;
            case "avgcst":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[8]);
              continue;
            case "prtbil":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[9]);
              continue;
            // The net price is shown with six decimals and group separators; for example, 1234.5
            // becomes "1,234.500000".
            case "price":
              GridX.set_TextMatrix(rows + rowOffset, column, netPrice.ToString("###,###,##0.000000"));
              continue;
            case "csttyp":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[10]);
              continue;
            // Notes are written only when IncNte is nonzero.
            case "ntetxt":
              if (IncNte == 0)
                continue;
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[13]);
              continue;
            case "taxble":
              GridX.set_TextMatrix(rows + rowOffset, column, taxable);
              continue;
            // A non-taxable row leaves the taxdst cell as it was; it is not cleared.
            case "taxdst":
              if (!(taxable == "Yes"))
                continue;
              GridX.set_TextMatrix(rows + rowOffset, column, TaxDst);
              continue;
            case "lgract":
              if (taxable == "Yes")
              {
                GridX.set_TextMatrix(rows + rowOffset, column, TaxAct);
                continue;
              }
              GridX.set_TextMatrix(rows + rowOffset, column, NtxAct);
              continue;
            // The sub-account is written only when the lgract record for the chosen account has a
            // positive subact value. That record is read again for each row.
            case "subact":
              if (taxable == "Yes")
              {
                if (!(MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", MBString.Str_Num_Val(TaxAct).ToString(), "recnum")) > Decimal.Zero))
                  continue;
                GridX.set_TextMatrix(rows + rowOffset, column, TaxSub);
                continue;
              }
              if (!(MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", MBString.Str_Num_Val(NtxAct).ToString(), "recnum")) > Decimal.Zero))
                continue;
              GridX.set_TextMatrix(rows + rowOffset, column, NtxSub);
              continue;
            // Like cstcde, the task is written only into an empty cell.
            case "prttsk":
              if (GridX.get_TextMatrix(rows + rowOffset, column).Length != 0)
                continue;
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[14]);
              continue;
            // The default location fills both the dftloc and invloc field names.
            case "dftloc":
            case "invloc":
              GridX.set_TextMatrix(rows + rowOffset, column, partFields[15]);
              continue;
            // Grd_Vnd returns the cell text and sets vendorNumber. The vendor case reads
            // vendorNumber, so it shows this row's vendor only when vndprc comes before it in
            // FldLst. Otherwise it sees the previous row's value, or empty on the first row.
            case "vndprc":
              GridX.set_TextMatrix(rows + rowOffset, column, GridManager.Grd_Vnd(connection, PrcOpt, partNumber, out vendorNumber));
              continue;
            // The vendor cell shows "number - name", or just the number when actpay has no name
            // for it.
            case "vendor":
              if (vendorNumber.Length <= 0)
                continue;
              vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", vendorNumber, "recnum");
              if (vendorName.Length > 0)
                vendorName = vendorNumber + " - " + vendorName;
              GridX.set_TextMatrix(rows + rowOffset, column, vendorName);
              continue;
            // Both rates use two decimals; for example, 12.5 becomes "12.50".
            case "prtovr":
              GridX.set_TextMatrix(rows + rowOffset, column, OvrRte.ToString("##0.00"));
              continue;
            case "prtpft":
              GridX.set_TextMatrix(rows + rowOffset, column, PftRte.ToString("##0.00"));
              continue;
            // "Yes" is written only when sbjpst is "1". Any other value leaves the cell unchanged.
            case "sbjpst":
              if (partFields[17] == "1")
              {
                GridX.set_TextMatrix(rows + rowOffset, column, "Yes");
                continue;
              }
              continue;
            default:
              continue;
          }
        }
        // Places the labor row directly below the part row just written.
        if (LabFnd != 0)
        {
          laborTaxable = GridManager.Grd_Txb(connection, TaxDst, laborFields[10]);
          ++rowOffset;
          GridX.CellForeColor = GridX.ForeColor;
          string nextPart = string.Empty;
          string nextMarker = string.Empty;
          // The next row is read only when it exists, so a part on the last row always gets a new
          // row.
          if (rows + rowOffset < GridX.Rows)
          {
            nextPart = GridX.get_TextMatrix(rows + rowOffset, PrtCol);
            nextMarker = GridX.get_TextMatrix(rows + rowOffset, PrtCol - 1);
          }
          // An existing row is reused only when its part column already holds the labor part
          // number and the column left of PrtCol is empty. Otherwise an empty row is added at rows
          // + rowOffset.
          if (nextPart.Trim() != partFields[11].Trim() || !string.IsNullOrEmpty(nextMarker))
            GridX.AddItem(string.Empty, (object) (rows + rowOffset));
          // The labor pass differs from the part pass in several ways. prtcst has no vendor price
          // lookup. labunt comes from the main part. subact is written without the lgract check,
          // and there are no grdarw, dftloc or sbjpst cases.
          fieldList = FldLst;
          while (fieldList.Length != 0)
          {
            column = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldList, ","));
            fieldName = MBString.Str_Nxt_Str(1, ref fieldList, ",");
            switch (fieldName)
            {
              case "prtnme":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[1]);
                continue;
              case "alpnum":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[2]);
                continue;
              case "prtunt":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[3]);
                continue;
              case "mannme":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[4]);
                continue;
              case "mannum":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[5]);
                continue;
              case "cstcde":
                if (GridX.get_TextMatrix(rows + rowOffset, column).Length != 0)
                  continue;
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[6]);
                continue;
              case "prtcst":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[7]);
                continue;
              case "avgcst":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[8]);
                continue;
              case "prtbil":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[9]);
                continue;
              case "price":
                GridX.set_TextMatrix(rows + rowOffset, column, laborNetPrice.ToString("###,###,##0.000000"));
                continue;
              case "csttyp":
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[10]);
                continue;
              case "ntetxt":
                if (IncNte == 0)
                  continue;
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[12]);
                continue;
              case "labunt":
                // The labor unit is the main part's labunt field, not a field of the labor record.
                GridX.set_TextMatrix(rows + rowOffset, column, partFields[12]);
                continue;
              case "taxble":
                // This calls Grd_Txb again with the same arguments that produced laborTaxable.
                GridX.set_TextMatrix(rows + rowOffset, column, GridManager.Grd_Txb(connection, TaxDst, laborFields[10]));
                continue;
              case "taxdst":
                if (!(laborTaxable == "Yes"))
                  continue;
                GridX.set_TextMatrix(rows + rowOffset, column, TaxDst);
                continue;
              case "lgract":
                if (laborTaxable == "Yes")
                {
                  GridX.set_TextMatrix(rows + rowOffset, column, TaxAct);
                  continue;
                }
                GridX.set_TextMatrix(rows + rowOffset, column, NtxAct);
                continue;
              case "subact":
                if (laborTaxable == "Yes")
                {
                  GridX.set_TextMatrix(rows + rowOffset, column, TaxSub);
                  continue;
                }
                GridX.set_TextMatrix(rows + rowOffset, column, NtxSub);
                continue;
              case "prttsk":
                if (GridX.get_TextMatrix(rows + rowOffset, column).Length != 0)
                  continue;
                GridX.set_TextMatrix(rows + rowOffset, column, laborFields[13]);
                continue;
              case "vndprc":
                GridX.set_TextMatrix(rows + rowOffset, column, GridManager.Grd_Vnd(connection, PrcOpt, laborPart, out laborVendorNumber));
                continue;
              case "vendor":
                if (laborVendorNumber.Length <= 0)
                  continue;
                laborVendorName = MiddleMan.GetField(connection, "actpay", "vndnme", laborVendorNumber, "recnum");
                if (laborVendorName.Length > 0)
                  laborVendorName = laborVendorNumber + " - " + laborVendorName;
                GridX.set_TextMatrix(rows + rowOffset, column, laborVendorName);
                continue;
              case "prtovr":
                GridX.set_TextMatrix(rows + rowOffset, column, OvrRte.ToString("##0.00"));
                continue;
              case "prtpft":
                GridX.set_TextMatrix(rows + rowOffset, column, PftRte.ToString("##0.00"));
                continue;
              default:
                continue;
            }
          }
          // The labor row gets the labor part number and a two-space marker in the column left of
          // PrtCol. The next part row's reuse test reads that column.
          GridX.set_TextMatrix(rows + rowOffset, PrtCol, partFields[11]);
          GridX.set_TextMatrix(rows + rowOffset, PrtCol - 1, "  ");
          // Moving Row and Col with Redraw off places the PartToPart picture in the marker cell. A
          // row height of 0 hides the labor row when HidLbr is nonzero. Errors here are logged and
          // not rethrown, so the remaining selected rows are still filled.
          try
          {
            GridX.Redraw = false;
            GridX.Row = rows + rowOffset;
            GridX.Col = PrtCol - 1;
            GridX.SetCellPicture(Resources.PartToPart, GridX.Row, GridX.Col);
            GridX.Col = PrtCol;
            if (HidLbr != 0)
              GridX.set_RowHeight(rows + rowOffset, 0);
            GridX.Redraw = true;
          }
          catch (Exception ex)
          {
            Log.Exception(ex, "", "");
          }
        }
      }
      // LabFnd is set once before the loop, so Grd_Ren runs only when this part's labor record was
      // read. It receives the first selected row.
      if (LabFnd == 0)
        return;
      GridManager.Grd_Ren(GridX, firstRow);
    }

    /// <summary>
    /// Same as the full Grd_Imp but drops the LabFnd result.
    /// </summary>
    public static void Grd_Imp(NorveTor.SQL.Connection connection, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int IncNte, int LbrPrt, int HidLbr, int PrtCol, MBGrid GridX, string FldLst, int BilBas, decimal ClnDsc, int ManNum, decimal OvrRte, decimal PftRte, decimal POVnd)
    {
      int LabFnd = 0;
      GridManager.Grd_Imp(connection, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, IncNte, LbrPrt, HidLbr, PrtCol, GridX, FldLst, BilBas, ClnDsc, ManNum, OvrRte, PftRte, POVnd, ref LabFnd);
    }

    /// <summary>
    /// Passes zero for POVnd, so prtcst always takes the part's own cost.
    /// </summary>
    public static void Grd_Imp(NorveTor.SQL.Connection connection, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int IncNte, int LbrPrt, int HidLbr, int PrtCol, MBGrid GridX, string FldLst, int BilBas, decimal ClnDsc, int ManNum, decimal OvrRte, decimal PftRte)
    {
      int LabFnd = 0;
      GridManager.Grd_Imp(connection, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, IncNte, LbrPrt, HidLbr, PrtCol, GridX, FldLst, BilBas, ClnDsc, ManNum, OvrRte, PftRte, Decimal.Zero, ref LabFnd);
    }

    /// <summary>
    /// Passes zero for PftRte and POVnd.
    /// </summary>
    public static void Grd_Imp(NorveTor.SQL.Connection connection, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int IncNte, int LbrPrt, int HidLbr, int PrtCol, MBGrid GridX, string FldLst, int BilBas, decimal ClnDsc, int ManNum, decimal OvrRte)
    {
      int LabFnd = 0;
      GridManager.Grd_Imp(connection, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, IncNte, LbrPrt, HidLbr, PrtCol, GridX, FldLst, BilBas, ClnDsc, ManNum, OvrRte, Decimal.Zero, Decimal.Zero, ref LabFnd);
    }

    /// <summary>
    /// Passes zero for OvrRte, PftRte and POVnd.
    /// </summary>
    public static void Grd_Imp(NorveTor.SQL.Connection connection, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int IncNte, int LbrPrt, int HidLbr, int PrtCol, MBGrid GridX, string FldLst, int BilBas, decimal ClnDsc, int ManNum)
    {
      int LabFnd = 0;
      GridManager.Grd_Imp(connection, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, IncNte, LbrPrt, HidLbr, PrtCol, GridX, FldLst, BilBas, ClnDsc, ManNum, Decimal.Zero, Decimal.Zero, Decimal.Zero, ref LabFnd);
    }

    /// <summary>
    /// Fills only the current row of a TakeoffGrid, using column 5 for the part number and column 4
    /// for the labor marker. Unlike Grd_Imp, it computes no price, and it reads the labor part
    /// whenever labnum is positive. isCanada swaps column 15 from taxdst to sbjpst. When a labor
    /// row is written, GridX.Row is left on that row.
    /// </summary>
    public static void Grd_Imp_Estimating(NorveTor.SQL.Connection connection, int PrcOpt, string TaxDst, bool includeNotes, TakeoffGrid GridX, bool ManNum, bool isCanada)
    {
      string laborVendorNumber = string.Empty;
      string vendorNumber = string.Empty;
      string vendorName = string.Empty;
      int column = 0;
      string fieldList = string.Empty;
      string fieldName = string.Empty;
      string laborPart = string.Empty;
      string laborData = string.Empty;
      string[] laborFields = null;
      string taxable = string.Empty;
      string laborTaxable = string.Empty;
      string foundPart = string.Empty;
      bool laborFound = false;
      string partNumber = GridX.get_TextMatrix(GridX.Row, 5);
      string partKey = partNumber.Trim().ToUpper();
      if (MBString.Str_Not_Ins(0, partKey, "0123456789"))
      {
        foundPart = MasterBuilder.Data.DBFunctions.Dbs_Fnd_Prt(partNumber);
        if (foundPart.Length == 0)
        {
          // A failed lookup blanks only the current row's part cell.
          GridX.set_TextMatrix(GridX.Row, 5, string.Empty);
          return;
        }
        partNumber = foundPart;
      }
      if (TaxDst.Length > 0)
        TaxDst = TaxDst + " - " + MiddleMan.GetField(connection, "taxdst", "dstnme", TaxDst, "recnum");
      string partData = MiddleMan.GetField(connection, "tkfprt", "prtnme,alpnum,prtunt,mannme,mannum,cstcde,prtcst,avgcst,prtbil,csttyp,labnum,labunt,ntetxt,prttsk,dftloc,stkitm,sbjpst", partNumber, "recnum");
      string[] partFields = new string[18];
      for (int index = 1; index <= 17; ++index)
        partFields[index] = MBString.Str_Nxt_Str(1, ref partData, "\t");
      // Works the same way as the ManNum == -1 branch in Grd_Imp, with the 75-character limit on
      // the combined name.
      if (ManNum)
      {
        if (partFields[4].Length > 0)
          partFields[4] += "; ";
        if (partFields[5].Length > 0)
          partFields[5] += "; ";
        partFields[1] = partFields[4] + partFields[5] + partFields[1].Substring(0, Math.Min(partFields[1].Length, 75 - (partFields[4].Length + partFields[5].Length)));
      }
      if (partFields[6].Length > 0)
        partFields[6] = partFields[6] + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", partFields[6], "recnum");
      if (partFields[10].Length > 0)
        partFields[10] = partFields[10] + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", partFields[10], "recnum");
      if (partFields[14].Length > 0)
        partFields[14] = partFields[14] + " - " + MiddleMan.GetField(connection, "schtsk", "tsknme", partFields[14], "recnum");
      if (partFields[15].Length > 0)
        partFields[15] = partFields[15] + " - " + MiddleMan.GetField(connection, "invloc", "locnme", partFields[15], "recnum");
      // No flag gates this, so any positive labnum triggers the labor lookup.
      if (MBString.Str_Num_Val(partFields[11]) > Decimal.Zero)
      {
        laborPart = partFields[11];
        laborFields = new string[15];
        laborData = MiddleMan.GetField(connection, "tkfprt", "prtnme,alpnum,prtunt,mannme,mannum,cstcde,prtcst,avgcst,prtbil,csttyp,labnum,ntetxt,prttsk", partFields[11], "recnum");
        if (laborData.Length > 0)
          laborFound = true;
        for (int index = 1; index <= 13; ++index)
          laborFields[index] = MBString.Str_Nxt_Str(1, ref laborData, "\t");
        if (laborFields[6].Length > 0)
          laborFields[6] = laborFields[6] + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", laborFields[6], "recnum");
        if (laborFields[10].Length > 0)
          laborFields[10] = laborFields[10] + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", laborFields[10], "recnum");
        if (laborFields[13].Length > 0)
          laborFields[13] = laborFields[13] + " - " + MiddleMan.GetField(connection, "schtsk", "tsknme", laborFields[13], "recnum");
      }
      GridX.set_TextMatrix(GridX.Row, 5, partNumber);
      taxable = GridManager.Grd_Txb(connection, TaxDst, partFields[10]);
      // Fixed column,field pairs for this grid. vndprc (column 10) comes before vendor (column
      // 22), so vendorNumber is already set when the vendor cell is written.
      fieldList = "6,prtnme,7,alpnum,8,prtunt,10,vndprc,15,taxdst,22,vendor,23,cstcde,24,csttyp,26,invloc,28,ntetxt";
      // On this branch, column 15 shows "Yes" for parts whose sbjpst is "1" instead of the tax
      // district.
      if (isCanada)
        fieldList = "6,prtnme,7,alpnum,8,prtunt,10,vndprc,15,sbjpst,22,vendor,23,cstcde,24,csttyp,26,invloc,28,ntetxt";
      while (fieldList.Length != 0)
      {
        column = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldList, ","));
        fieldName = MBString.Str_Nxt_Str(1, ref fieldList, ",");
        switch (fieldName)
        {
          case "prtnme":
            GridX.set_TextMatrix(GridX.Row, column, partFields[1]);
            continue;
          case "alpnum":
            GridX.set_TextMatrix(GridX.Row, column, partFields[2]);
            continue;
          case "prtunt":
            GridX.set_TextMatrix(GridX.Row, column, partFields[3]);
            continue;
          case "cstcde":
            if (GridX.get_TextMatrix(GridX.Row, column).Length != 0)
              continue;
            GridX.set_TextMatrix(GridX.Row, column, partFields[6]);
            continue;
          case "csttyp":
            GridX.set_TextMatrix(GridX.Row, column, partFields[10]);
            continue;
          case "ntetxt":
            if (!includeNotes)
              continue;
            GridX.set_TextMatrix(GridX.Row, column, partFields[13]);
            continue;
          case "taxdst":
            if (!(taxable == "Yes"))
              continue;
            GridX.set_TextMatrix(GridX.Row, column, TaxDst);
            continue;
          case "invloc":
            GridX.set_TextMatrix(GridX.Row, column, partFields[15]);
            continue;
          case "vndprc":
            GridX.set_TextMatrix(GridX.Row, column, GridManager.Grd_Vnd(connection, PrcOpt, partNumber, out vendorNumber));
            continue;
          case "vendor":
            if (vendorNumber.Length <= 0)
              continue;
            vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", vendorNumber, "recnum");
            if (vendorName.Length > 0)
              vendorName = vendorNumber + " - " + vendorName;
            GridX.set_TextMatrix(GridX.Row, column, vendorName);
            continue;
          case "sbjpst":
            if (partFields[17] == "1")
            {
              GridX.set_TextMatrix(GridX.Row, column, "Yes");
              continue;
            }
            continue;
          default:
            continue;
        }
      }
      // With no labor record, the cursor stays on the part row.
      if (!laborFound)
        return;
      laborTaxable = GridManager.Grd_Txb(connection, TaxDst, laborFields[10]);
      string nextPart = string.Empty;
      string nextMarker = string.Empty;
      // Looks one row down for an existing labor row, guarding against reading past the last row.
      if (GridX.Row + 1 < GridX.Rows)
      {
        nextPart = GridX.get_TextMatrix(GridX.Row + 1, 5);
        nextMarker = GridX.get_TextMatrix(GridX.Row + 1, 4);
      }
      if (nextPart.Trim() != partFields[11].Trim() || !string.IsNullOrEmpty(nextMarker))
      {
        // The new row is inserted below the current one, and the code after it writes to GridX.Row
        // as the labor row. It copies columns 0 and 1 from the row above, so it expects AddItem to
        // move the current row onto the inserted row. When an existing labor row is reused
        // instead, the current row is moved onto that row directly.
        GridX.AddItem(string.Empty, GridX.Row + 1);
        GridX.set_TextMatrix(GridX.Row, 0, GridX.get_TextMatrix(GridX.Row - 1, 0));
        GridX.set_TextMatrix(GridX.Row, 1, GridX.get_TextMatrix(GridX.Row - 1, 1));
      }
      else
        GridX.Row = GridX.Row + 1;
      // The labor list adds labunt in column 9 and has no invloc, so column 26 of the labor row is
      // not written.
      fieldList = "6,prtnme,7,alpnum,8,prtunt,9,labunt,10,vndprc,15,taxdst,22,vendor,23,cstcde,24,csttyp,28,ntetxt";
      while (fieldList.Length != 0)
      {
        column = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fieldList, ","));
        fieldName = MBString.Str_Nxt_Str(1, ref fieldList, ",");
        switch (fieldName)
        {
          case "prtnme":
            GridX.set_TextMatrix(GridX.Row, column, laborFields[1]);
            continue;
          case "alpnum":
            GridX.set_TextMatrix(GridX.Row, column, laborFields[2]);
            continue;
          case "prtunt":
            GridX.set_TextMatrix(GridX.Row, column, laborFields[3]);
            continue;
          case "cstcde":
            if (GridX.get_TextMatrix(GridX.Row, column).Length != 0)
              continue;
            GridX.set_TextMatrix(GridX.Row, column, laborFields[6]);
            continue;
          case "csttyp":
            GridX.set_TextMatrix(GridX.Row, column, laborFields[10]);
            continue;
          case "ntetxt":
            if (!includeNotes)
              continue;
            GridX.set_TextMatrix(GridX.Row, column, laborFields[12]);
            continue;
          case "labunt":
            // The labor unit comes from the main part's labunt field.
            GridX.set_TextMatrix(GridX.Row, column, partFields[12]);
            continue;
          case "taxdst":
            if (!(laborTaxable == "Yes"))
              continue;
            GridX.set_TextMatrix(GridX.Row, column, TaxDst);
            continue;
          case "vndprc":
            GridX.set_TextMatrix(GridX.Row, column, GridManager.Grd_Vnd(connection, PrcOpt, laborPart, out laborVendorNumber));
            continue;
          case "vendor":
            if (laborVendorNumber.Length <= 0)
              continue;
            vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", laborVendorNumber, "recnum");
            if (vendorName.Length > 0)
              vendorName = laborVendorNumber + " - " + vendorName;
            GridX.set_TextMatrix(GridX.Row, column, vendorName);
            continue;
          default:
            continue;
        }
      }
      // Writes the same part-number and marker pair that Grd_Imp writes, but with no picture and
      // no row hiding.
      GridX.set_TextMatrix(GridX.Row, 5, partFields[11]);
      GridX.set_TextMatrix(GridX.Row, 4, "  ");
    }

    /// <summary>
    /// Used only when the text box's DataField ends with "cstcde" or "cst8_4"; any other field
    /// gives an empty string. The result joins the numeric values of the job and phase cells in the
    /// current row with "_", for example "105" and "3" giving "105_3". The columns are found by
    /// field name through GetColumnNumberOfField.
    /// </summary>
    internal static string FindJobAndPhase(MBGrid gridX, VbxTextBox textX, string jobField, string phaseField) => textX.DataField.EndsWith("cstcde") || textX.DataField.EndsWith("cst8_4") ? MBString.Str_Num_Val(gridX.get_TextMatrix(gridX.Row, GridManager.GetColumnNumberOfField(gridX, jobField))).ToString() + "_" + MBString.Str_Num_Val(gridX.get_TextMatrix(gridX.Row, GridManager.GetColumnNumberOfField(gridX, phaseField))).ToString() : string.Empty;
  }
}
