/*
 * Prices invoice detail rows from a custom markup table and handles several menu commands of the
 * Frm11_2 service invoice form. Aply_Cstm_Mkup reads one row of Grid2 and picks a base amount from
 * the stored price column or the parts table. It then finds a tier row with Read_Mkup_Exc for
 * parts listed as exceptions, or with Read_Mkup_Mat otherwise, and writes the resulting price into
 * column 8. Both readers work on form-level arrays whose slot 0 is unused and whose bounds must
 * ascend, and a row found in one array also indexes the matching price or factor array. The menu
 * handlers list the contracts of the client in Text1[4] and pass them to a shared grid form
 * through GlobalConstants; they also show invoices, help and record counts, snapshot the form for
 * copying, and void or archive the invoice in Text1[0].
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    internal partial class Frm11_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Returns 0 when the row was priced or needed no change, and -1 after an error message, so
        /// a caller can stop on a negative result. Row is the Grid2 row and PrtQnty its quantity;
        /// nothing is priced unless MkupTbl is non-empty and equal to ReadTbl.
        /// </summary>
        int Aply_Cstm_Mkup(NorveTor.SQL.Connection connection, int Row, decimal PrtQnty)
        {
            // result stays 0 on every path except Shw_Mkup_Err, which sets it to -1; the other
            // error paths return -1 directly.
            int result = 0;
            decimal Amt = default(decimal);
            decimal FctrNo = default(decimal);
            string RftStg = string.Empty;
            int RowNo = 0;
            string TblNme = string.Empty, FldNme = string.Empty;
            string PrtNum = string.Empty;
            string TkeStr = string.Empty;
            decimal RtTyp = default(decimal);
            bool PrcWrng = false;
            string MkpMsg = string.Empty;

            // A zero quantity leaves the row untouched and counts as success, before any grid cell
            // is read.
            if (PrtQnty == 0)
            {
                return result;
            };

            // _grid2 is the same Grid2 object, so a setting made through either name, such as Col
            // below, acts on one grid.
            var _grid2 = Grid2;
            // Part Number from Details Grid
            PrtNum = _grid2.get_TextMatrix(Row, 3).Trim();

            // Rate Type
            RtTyp = ZalriRix.StringUtilities.MBString.Str_Num_Val(_grid2.get_TextMatrix(Row, 14));
            // Stored Price
            TkeStr = _grid2.get_TextMatrix(Row, 28);

            // With an empty MkupTbl or a different ReadTbl the method falls through to return 0
            // without touching column 8.
            if ((MkupTbl.Length > 0 && ReadTbl == MkupTbl))    // Only If Using Custom Markup Table
            {
                // Rate type 2 rows take the flat LabrRate; every other rate type value is handled
                // as material.
                if (RtTyp == 2m)    // Labor
                {
                    // A rate of zero or less is treated as missing and stops the pricing with -1,
                    // leaving column 8 as it was.
                    if (LabrRate > 0)
                    {
                        _grid2.set_TextMatrix(Row, 8, ZalriRix.StringUtilities.MBString.Str_Fmt_Prc(LabrRate));
                    }
                    else
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox($"Unable to continue. No Rate found in the [Labor] section of the custom markup table '{MkupTbl}'.");
                        return -1;
                    };
                }
                else // Material
                {
                    // A positive stored price in column 28 wins over the parts table, and PrcWrng
                    // then makes any later error point the user at column 28.
                    Amt = ZalriRix.StringUtilities.MBString.Str_Num_Val(TkeStr);
                    if (Amt > 0)
                    {
                        PrcWrng = true;
                    }
                    else 
                    {
                        // With no positive stored price, the base comes from the tkfprt record
                        // whose recnum is the part number, in the field chosen by ClnBas: 1
                        // default cost, 2 average cost, 3 billing amount. RftStg carries the same
                        // choice into the error text. For any other ClnBas value, FldNme and
                        // RftStg stay empty when GetField is called.
                        if (PrtNum.Length > 0)  // Get Price From Parts File
                        {
                            switch (ClnBas)
                            {
                                case 1:
                                    FldNme = "prtcst"; // Default Cost
                                    RftStg = "Default Cost";
                                    break;
                                case 2:
                                    FldNme = "avgcst"; // Average Cost
                                    RftStg = "Average Cost";
                                    break;
                                case 3:
                                    FldNme = "prtbil"; // Billing Amounts
                                    RftStg = "Billing Amount";
                                    break;
                            }
                            Amt = ZalriRix.StringUtilities.MBString.Str_Num_Val(
                                ZalriRix.DataAccess.MiddleMan.GetField(connection, "tkfprt", FldNme, PrtNum, "recnum")
                            );
                        }
                        else
                        {
                            // Without a part number there is nothing to look up, so Amt keeps the
                            // non-positive stored value and any error refers to column 28.
                            PrcWrng = true;
                        }

                    };
                    // Check Exceptions Table
                    if (PrtNum.Length > 0 && PrtList.IndexOf("," + PrtNum + ",") + 1 != 0)  // Part Found in [Exceptions]
                    {
                        // PrtList must hold part numbers wrapped in commas, so a search for part
                        // 205 finds it in ",100,205," while part 20 does not match. An array is
                        // used only when its upper bound exceeds 1, meaning at least two rows
                        // beyond slot 0; otherwise RowNo stays 0.
                        if (ExcQuant.GetUpperBound(0) > 1)
                        {
                            // The quantity lookup runs first, so a quantity tier takes precedence
                            // over the price-based tier chosen below.
                            RowNo = Read_Mkup_Exc(ExcQuant, PrtNum, PrtQnty);
                        }
                        if (ExcPrice.GetUpperBound(0) > 1)
                        {
                            if (RowNo > 0) // Qty Prc Trigger Must be Hit
                            {
                                // RowNo came from ExcQuant but indexes ExcPrice, so the two arrays
                                // must list the same part rows in the same order.
                                TblNme = ExcPrice[RowNo];
                                // Each row reads part number, tab, value; this call drops the part
                                // field so the number after the tab is what gets parsed.
                                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TblNme, "\t");
                                // The exception price is written with six decimals here, not
                                // through Str_Fmt_Prc as on the other paths.
                                _grid2.set_TextMatrix(Row, 8, ZalriRix.StringUtilities.MBString.Str_Num_Val(TblNme).ToString("##,###,##0.000000"));
                            }
                            else
                            {
                                // With no quantity tier, the base amount picks the row in ExcPrice
                                // instead, and that RowNo then feeds the factor step. A zero base
                                // means neither quantity nor price can choose a tier, so the error
                                // path runs.
                                if (Amt != 0)    // Part Found in Parts File/Unit Price Specified
                                {
                                    RowNo = Read_Mkup_Exc(ExcPrice, PrtNum, Amt);
                                }
                                else
                                {
                                    return Shw_Mkup_Err();
                                }
                            }
                        };
                        // This step runs after the price step, so when a factor applies it
                        // replaces any price the quantity tier wrote in column 8. Example: a base
                        // of 40 with a factor of 1.25 in the chosen row writes 50.
                        if (ExcFactr.GetUpperBound(0) > 1)
                        {
                            if (Amt != 0)
                            {
                                // RowNo is whichever row the quantity or price lookup left, so the
                                // factor comes from the same tier row.
                                TblNme = ExcFactr[RowNo];
                                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref TblNme, "\t");
                                FctrNo = ZalriRix.StringUtilities.MBString.Str_Num_Val(TblNme);
                                // A factor of zero or below stops with -1 rather than zeroing the
                                // price.
                                if (FctrNo > decimal.Zero)
                                {
                                    Amt = Amt * FctrNo;
                                    _grid2.set_TextMatrix(Row, 8, ZalriRix.StringUtilities.MBString.Str_Fmt_Prc(Amt));
                                }
                                else
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox($"Unable to calculate markups. Missing Factor value in the [Exceptions] section of the custom markup table '{MkupTbl}.'");
                                    return -1;
                                };
                            }
                            else
                            {
                                // MkpMsg is read only by Shw_Mkup_Err, so it is set just before
                                // the call to extend the parts-database message.
                                MkpMsg = $"Program cannot factor the part's price as designated in the [Exceptions] section of the custom markup table '{MkupTbl}'.";
                                return Shw_Mkup_Err();
                            };
                        }
                    }
                    else // Part Not Listed in [Exceptions] - Get Markup from [Tiers]
                    {
                        // Parts not in PrtList use the decimal tier arrays, which hold bounds and
                        // factors directly instead of tab-separated text, so no part-number
                        // matching is needed.
                        if (MatQuant.GetUpperBound(0) > 1)
                        {
                            RowNo = Read_Mkup_Mat(MatQuant, PrtQnty);
                        }
                        if (MatPrice.GetUpperBound(0) > 1)
                        {
                            // As in the exception branch, a quantity hit reuses its row number in
                            // MatPrice, and the value stored there goes straight into column 8 as
                            // the price.
                            if (RowNo > 0)   // Qty Prc Trigger Must be Hit
                            {
                                _grid2.set_TextMatrix(Row, 8, ZalriRix.StringUtilities.MBString.Str_Fmt_Prc(MatPrice[RowNo]));
                            }
                            else
                            {
                                // Without a quantity hit the base amount selects the tier. A zero
                                // base is not rejected here; the factor step below reports it.
                                RowNo = Read_Mkup_Mat(MatPrice, Amt);
                            }
                        };
                        // As with exceptions, this runs after the price step and overwrites column
                        // 8 whenever the base amount is non-zero.
                        if (MatFactr.GetUpperBound(0) > 1)
                        {   // factor either calculation value or from unit price column
                            if (Amt != 0)   // Part Found in Parts File/Unit Price Specified
                            {
                                // Example with no quantity hit: MatPrice bounds 0, 100 and 500,
                                // MatFactr 1.50, 1.30 and 1.20, and a base of 250 select row 2, so
                                // 250 × 1.30 = 325 goes into column 8.
                                if (MatFactr[RowNo] > decimal.Zero)
                                {
                                    Amt = Amt * MatFactr[RowNo];
                                    _grid2.set_TextMatrix(Row, 8, ZalriRix.StringUtilities.MBString.Str_Fmt_Prc(Amt));
                                }
                                else
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox($"Unable to calculate markups. Missing Factor value in the [Material] section of the custom markup table '{MkupTbl}' for Part# {PrtNum}.");
                                    return -1;
                                };
                            }
                            else
                            {
                                MkpMsg = $"Program cannot factor the part's price as designated in the [Material] section of the custom markup table '{MkupTbl}'.";
                                return Shw_Mkup_Err();
                            };
                        }
                    }
                }
            }
        
            // result is still 0 here; only the local function below changes it.
            return result;

            // Local function that shares the method's variables, so PrcWrng, RftStg, PrtNum and
            // MkpMsg must be set before it is called. It reports the missing price, moves the user
            // to the grid cell to fix, and returns -1.
            int Shw_Mkup_Err()
            {
                // PrcWrng chooses between pointing at stored price column 28, whose header text is
                // read from grid row 0, and pointing at part number column 3 with the cost source
                // named by RftStg.
                if (PrcWrng)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox($"Unable to calculate markups. No price amount found in the {Grid2.get_TextMatrix(0, 28)} column of the invoice grid on row {Row.ToString()}.");
                    _grid2.Col = 28;
                }
                else
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox($"Unable to calculate markups. No {RftStg} found in the parts database for Part# {PrtNum}. {MkpMsg}" +
                        $"  (Alternately put a price amount in the {Grid2.get_TextMatrix(0, 28)} column of the invoice grid on row {Row.ToString()}.)");
                    Grid2.Col = 3;
                };
                result = -1;
                // Switches to tab index 3 before focusing Grid2, then selects the failing row and
                // scrolls it into view so the chosen cell can be edited.
                SSTab1.SelectedIndex = 3;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid2);
                _grid2.Row = Row;
                _grid2.MakeCellVisible();
                return result;
            }
        }
        /// <summary>
        /// Finds the tier row for part GrdPrt in a tab-separated table whose rows read part, tab,
        /// bound, with each part's rows kept together and bounds ascending. It returns the last row
        /// whose bound is at or below QtyPrc. Example with rows 1 "A,0", 2 "B,1", 3 "B,10", 4
        /// "B,50", 5 "C,1" (comma standing for the tab): for part B, 12 returns 3, 60 returns 4 and
        /// 0.5 returns 0. A part not in the table also returns 0.
        /// </summary>
        int Read_Mkup_Exc(string[] Mrkup, string GrdPrt, decimal QtyPrc)
        {
            int result = 0;
            decimal MrkQty = default(decimal);
            string MrkStr = string.Empty;
            // StrOn turns -1 once the part's first row is seen; after that, leaving the part's
            // block ends the search.
            int StrOn = 0;
            StrOn = 0;
            for (int i = 1; i <= Mrkup.GetUpperBound(0); i++)
            {
                MrkStr = Mrkup[i];
                // Ordinal StartsWith with the trailing tab keeps part 20 from matching rows of
                // part 205.
                if (MrkStr.StartsWith(GrdPrt + "\t", StringComparison.Ordinal))
                {
                    StrOn = -1;
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref MrkStr, "\t");
                    MrkQty = ZalriRix.StringUtilities.MBString.Str_Num_Val(MrkStr);
                    // The first bound above QtyPrc ends the scan, and the row before it counts
                    // only when it belongs to the same part.
                    if (QtyPrc < MrkQty)
                    {
                        // If QtyPrc is below the part's first bound, no tier is reached and 0 is
                        // returned.
                        result = (i > 1 && Mrkup[i - 1].StartsWith(GrdPrt + "\t", StringComparison.Ordinal)) ? i - 1 : 0;
                        break;
                    }
                    else if (i == Mrkup.GetUpperBound(0))
                    {
                        // At the last array slot, with QtyPrc still at or above its bound, the
                        // final row is the highest tier.
                        result = i;
                    }

                }
                else if (StrOn == -1)
                {
                    // The first row of another part after the block means QtyPrc passed every
                    // bound of this part, so the block's last row is the tier.
                    result = i - 1;
                    break;
                };
            };
            return result;
        }
        /// <summary>
        /// Same tier search for a plain ascending decimal array. It returns the index of the last
        /// bound at or below QtyPrc, 0 when QtyPrc is below Mrkup[1], and the upper bound when
        /// QtyPrc is at or above the last bound. Example with bounds 0, 100 and 500: 250 gives 2
        /// and 600 gives 3. An array with upper bound 0 returns 0 without looping.
        /// </summary>
        int Read_Mkup_Mat(decimal[] Mrkup, decimal QtyPrc)
        {
            int result = 0;
            for (int i = 1; i <= Mrkup.GetUpperBound(0); i++)
            {
                if (QtyPrc < Mrkup[i])
                {
                    result = i - 1;
                    break;
                }
                else if (i == Mrkup.GetUpperBound(0))
                {
                    result = i;
                }
            };
            return result;
        }

        /// <summary>
        /// Builds the client's service contracts as tab-separated text and shows it in the shared
        /// grid form. Contracts with disply 1 apply to all locations and equipment, and disply 3
        /// rows name covered equipment. For each client location, its disply 2 contracts and
        /// equipment contracts follow. Only contracts with expdte on or after MBDate.CurDte() are
        /// listed, each group ordered by expiration.
        /// </summary>
        public void Mnu_ClientContracts_Click(Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string EqpStg;        // Equipment Name
                string TypStg;
                string[] ArrStg;      // Text Array

                string ConKey;
                string LoclNme;

                int LocNum;
                decimal CurLoc;       // Current Location
                string QryStg;        // SQL String
                string StrTmp;        // 'To Go' String
                string FldNme;        // Field/Key

                System.Text.StringBuilder GrpStg = new System.Text.StringBuilder();
                GrpStg.Append(string.Empty);

                decimal ClrNum;       // Client Number

                string[] SpltStg = new string[100];    // Location Names
                // An empty client number field stops before any query, with a message and focus
                // back on that field.
                if (Text1[4].Text.Length == 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display service contracts. No client entered!", 64);
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[4]);
                    return;
                };
                ClrNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text);
                // Connection Key
                GrpStg = new System.Text.StringBuilder("");
                // conlst maps record numbers to descriptions. SpltStg is filled by record number
                // and later indexed by each contract's contyp, so it labels contract types; record
                // numbers must stay from 0 to 99 to fit its 100 slots.
                ConKey = "conlst.recnum,conlst.dscrpt";
                QryStg = "Select " + ConKey + " from conlst order by conlst.recnum";
                string[] TkeArr = new string[3];

                ZalriRix.DataAccess.RowData queryResults = connection.ReadData(QryStg);
                List<string> locations = queryResults.GetFieldData();

                foreach (string loc in locations)
                {
                    // Names of the locations
                    TkeArr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(loc);
                    // ConvertToStringArray yields fields from index 1 in select order, so [1] is
                    // recnum and [2] dscrpt.
                    LocNum = int.Parse(TkeArr[1]);
                    SpltStg[LocNum] = TkeArr[2];
                }

                // Pull in all the open service contracts
                FldNme = "srvcnt.recnum,srvcnt.connum,srvcnt.contyp,srvcnt.dscrpt,srvcnt.expdte";
                // The client number and the date are built into the SQL text, with the date
                // wrapped in # delimiters.
                QryStg = "Select " + FldNme + " from srvcnt where srvcnt.clnnum = " + ClrNum.ToString() + " and srvcnt.disply = 1 and srvcnt.expdte >= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "# Order by srvcnt.expdte";

                // Client Contracts
                ArrStg = new string[6];

                queryResults = connection.ReadData(QryStg);
                locations = queryResults.GetFieldData();

                foreach (string loc in locations)
                {
                    ArrStg = ZalriRix.StringUtilities.MBString.ConvertToStringArray(loc);
                    // The "All Locations" header is written once, before the first row of either
                    // of the first two groups, and is left out when neither group has rows. Each
                    // row starts with a tab so its location column stays blank under that header.
                    if (GrpStg.ToString().Length == 0)
                    {
                        GrpStg = new System.Text.StringBuilder("All Locations\r");
                    };

                    // ArrStg[3] is contyp, shown as its number plus the conlst description, for
                    // example 2 followed by " - " and the text stored at SpltStg[2].
                    StrTmp = ArrStg[3].Trim() + " - " + SpltStg[int.Parse(ArrStg[3])];
                    // Row layout is blank location, recnum, connum, contract type, dscrpt, expdte
                    // and covered-equipment text, matching the DlgFmt columns after Row; a
                    // carriage return ends each row.
                    GrpStg.Append("\t" + ArrStg[1] + "\t" + ArrStg[2] + "\t" + StrTmp + "\t" + ArrStg[4] + "\t" + ArrStg[5] + "\tAll Equipment\r");
                };
                // Contracts against specific equipment
                FldNme = "srvcnt.recnum,srvcnt.connum,srvcnt.contyp,srvcnt.dscrpt,srvcnt.expdte,srcneq.eqpnum";
                QryStg = "Select " + FldNme + " from srcneq,srvcnt,srcneq inner join srvcnt on srcneq.recnum = srvcnt.recnum where srvcnt.clnnum = " + ClrNum.ToString() + " and srvcnt.disply = 3 and srvcnt.expdte >= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "# Order by srvcnt.expdte";

                // Client Contracts
                ArrStg = new string[7];

                queryResults = connection.ReadData(QryStg);
                locations = queryResults.GetFieldData();

                foreach (string loc in locations)
                {
                    ArrStg = ZalriRix.StringUtilities.MBString.ConvertToStringArray(loc);
                    if (GrpStg.ToString().Length == 0)
                    {
                        GrpStg = new System.Text.StringBuilder("All Locations\r");
                    };
                    // Equipment names come from srveqp, keyed by the client number in recnum and
                    // the row's eqpnum, so each equipment contract row costs one extra query.
                    Dictionary<string, string> qryData = new Dictionary<string, string>();
                    // Get the equipment name from the equipment file
                    qryData.Clear();
                    qryData.Add("recnum", ClrNum.ToString());
                    qryData.Add("eqpnum", ArrStg[6]);
                    EqpStg = ZalriRix.DataAccess.MiddleMan.GetField(connection, "srveqp", "eqpnme", qryData);

                    // The covered-equipment column shows the equipment number, " - " and the
                    // srveqp name.
                    TypStg = ArrStg[6].Trim() + " - " + EqpStg;
                    StrTmp = ArrStg[3].Trim() + " - " + SpltStg[int.Parse(ArrStg[3])];
                    GrpStg.Append("\t" + ArrStg[1] + "\t" + ArrStg[2] + "\t" + StrTmp + "\t" + ArrStg[4] + "\t" + ArrStg[5] + "\t" + TypStg + "\r");
                };
                // Organize contracts by location, find contracts assigned
                // to this location and then grab all the equipment tied to this contract
                FldNme = "srvloc.locnum";
                // Rows come in locnum order, which keeps any rows with the same location number
                // next to each other for the grouping loop below.
                QryStg = "Select " + FldNme + " from srvloc where srvloc.recnum = " + ClrNum.ToString() + " Order by srvloc.locnum";
                ArrStg = new string[2];

                queryResults = connection.ReadData(QryStg);
                List<string> locationList = queryResults.GetFieldData();

                // The for has no increment step: loc advances only inside the while loop, which
                // keeps running while the next srvloc row carries the same location number as
                // CurLoc.
                for (int loc = 0; loc < locationList.Count;)
                {
                    ArrStg = ZalriRix.StringUtilities.MBString.ConvertToStringArray(locationList[loc]);

                    CurLoc = ZalriRix.StringUtilities.MBString.Str_Num_Val(ArrStg[1]);
                    // LstLoc is a form field, not a local. Setting it equal to CurLoc makes the
                    // while body run at least once for each location.
                    LstLoc = CurLoc;
                    var qryDataContracts = new Dictionary<string, string>();
                    qryDataContracts.Clear();
                    qryDataContracts.Add("recnum", ClrNum.ToString());
                    qryDataContracts.Add("locnum", CurLoc.ToString());
                    LoclNme = ZalriRix.DataAccess.MiddleMan.GetField(connection, "srvloc", "locnme", qryDataContracts);
                    // Location Header
                    GrpStg.Append(CurLoc.ToString().Trim() + " - " + LoclNme + "\r");
                    while (LstLoc == CurLoc)
                    {
                        // Contracts For This Location
                        FldNme = "srvcnt.recnum,srvcnt.connum,srvcnt.contyp,srvcnt.dscrpt,srvcnt.expdte";
                        // Location contracts with disply 2 are matched to the location through
                        // srcnlc.locnum.
                        QryStg = "Select " + FldNme + " from srcnlc,srvcnt,srcnlc inner join srvcnt on srcnlc.recnum = srvcnt.recnum where srvcnt.clnnum = " + ClrNum.ToString() + " and srcnlc.locnum = " + CurLoc.ToString() +
                            " and srvcnt.disply = 2 and srvcnt.expdte >= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "# Order by srvcnt.expdte";

                        string[] ConArr = new string[6];

                        var queryResults2 = connection.ReadData(QryStg);
                        var locations2 = queryResults2.GetFieldData();

                        foreach (string loc2 in locations2)
                        {
                            ConArr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(loc2);
                            StrTmp = ConArr[3].Trim() + " - " + SpltStg[int.Parse(ConArr[3])];
                            GrpStg.Append("\t" + ConArr[1] + "\t" + ConArr[2] + "\t" + StrTmp + "\t" + ConArr[4] + "\t" + ConArr[5] + "\tAll Equipment\r");
                        };

                        // Equipment On Contracts For This Location
                        FldNme = "srvcnt.recnum,srvcnt.connum,srvcnt.contyp,srvcnt.dscrpt,srvcnt.expdte,srcneq.eqpnum";
                        // Equipment contracts at this location are matched through srcneq.locnum
                        // and reuse the name lookup and row layout of the client-wide equipment
                        // group.
                        QryStg = "Select " + FldNme + " from srcneq,srvcnt,srcneq inner join srvcnt on srcneq.recnum = srvcnt.recnum where srvcnt.clnnum = " + ClrNum.ToString() + " and srcneq.locnum = " + CurLoc.ToString() + " and srvcnt.disply = 3 and srvcnt.expdte >= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "# Order by srvcnt.expdte";

                        // Client Equipment
                        string[] EqpArr = new string[7];

                        var queryResults3 = connection.ReadData(QryStg);
                        var locations3 = queryResults3.GetFieldData();

                        foreach (string loc3 in locations3)
                        {
                            EqpArr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(loc3);
                            // Get the equipment name from the equipment file
                            qryDataContracts.Clear();
                            qryDataContracts.Add("recnum", ClrNum.ToString());
                            qryDataContracts.Add("eqpnum", EqpArr[6]);
                            EqpStg = ZalriRix.DataAccess.MiddleMan.GetField(connection, "srveqp", "eqpnme", qryDataContracts);

                            TypStg = EqpArr[6].Trim() + " - " + EqpStg;
                            StrTmp = EqpArr[3].Trim() + " - " + SpltStg[int.Parse(EqpArr[3])];
                            GrpStg.Append("\t" + EqpArr[1] + "\t" + EqpArr[2] + "\t" + StrTmp + "\t" + EqpArr[4] + "\t" + EqpArr[5] + "\t" + TypStg + "\r");
                        };

                        // Grab the next location
                        loc++;
                        // At the end of the list LstLoc becomes -1, which ends the while loop, and
                        // the for condition then ends the outer loop too. Otherwise LstLoc takes
                        // the next row's number, and an equal number repeats this pass under the
                        // same header.
                        if (loc == locationList.Count)
                        {
                            LstLoc = -1;
                        }
                        else 
                        { 
                            ArrStg = ZalriRix.StringUtilities.MBString.ConvertToStringArray(locationList[loc]);
                            LstLoc = ZalriRix.StringUtilities.MBString.Str_Num_Val(ArrStg[1]);
                        }
                    };
                }

                // Display the preview screen for this client
                GlobalConstants.SrvCl = Text1[4].Text;
                // DlgDta carries the built text while DlgTxt is cleared; Mnu_ClientInv_Click does
                // the reverse and passes a query in DlgTxt.
                GlobalConstants.DlgDta = GrpStg.ToString();
                GlobalConstants.DlgTxt = "";
                // DlgTag lists seven fields, one for each DlgFmt column after Row, in the same
                // order.
                GlobalConstants.DlgTag = "srcnlc.locnum,srvcnt.recnum,srvcnt.connum,srvcnt.contyp,srvcnt.dscrpt,srvcnt.expdte,srcneq.eqpnum";
                GlobalConstants.DlgFmt = "Row   |<Location                   |>Record#   |<Contract#          |<Contract Type         |<Description                    |<Expiration      |<Covered Equipment         ";
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgTtl = "Current Service Contracts";
                GlobalConstants.QGrdDrill = 1;

                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                // SrvCl holds the client number only while Frm_Shw_Frm runs and is reset to empty
                // as soon as that call returns.
                GlobalConstants.SrvCl = "";
            }
        }
        /// <summary>
        /// Lists the client's invoices with status below 5 through the same grid form, passing a
        /// query in DlgTxt instead of prepared rows. Status 5 is the value Mnu_Delete_Click writes
        /// when it voids or archives, so those invoices are left out.
        /// </summary>
        public void Mnu_ClientInv_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Return the Client's Outstanding Invoices
            // View Outstanding Invoices
            GlobalConstants.DlgEdt = 0;
            // The client number goes through Str_Num_Val before being built into the SQL text, so
            // its numeric value is what reaches the query.
            GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.invnum,srvinv.dscrpt,srvinv.invdte,srvinv.invttl,srvinv.invbal,srvinv.status,srvinv.schdte,srvinv.empnum From srvinv Where clnnum = " +
            ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text).ToString() + " And Status < 5 order by srvinv.recnum Group By srvinv.clnnum";
            GlobalConstants.DlgTtl = "Client Invoices";
            GlobalConstants.QGrdDrill = 1;
            GlobalConstants.AllowGridSortOnGroupedGrid = true;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }
        public void mnu_Context_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Opens help for this form's HelpContextID with the RalviZo help system and the
            // current product edition; the helper is disposed once ShowHelp returns.
            using (var helpManager = new ZalriRix.HelpViewer.HelpManager((ZalriRix.HelpViewer.HelpSystem?)ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }
        /// <summary>
        /// Saves the form's current text in CpyTxt and a copy of the user-defined field values in
        /// _copyUDMan, kept apart from later edits on the form.
        /// </summary>
        public void Mnu_Copy_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Preserve the old values for user defined data
            CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);

            // Each UDF record is rebuilt as a new UDFObject, so later changes to the objects held
            // by _udfMan do not alter the saved copy.
            _copyUDMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();
            foreach (ZalriRix.MasterBuilder.UIManagement.UDFObject udfRec in _udfMan.UDFData)
            {
                ZalriRix.MasterBuilder.UIManagement.UDFObject copyRec =
                    new ZalriRix.MasterBuilder.UIManagement.UDFObject(udfRec.TableDotField,
                       udfRec.DisplayOrder, udfRec.Value, udfRec.IsCheckbox);
                _copyUDMan.UDFData.Add(copyRec);
            }
        }
        /// <summary>
        /// Shows the number of records in the table named by ThsFle.
        /// </summary>
        public void Mnu_Count_Click(Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Recnum;       // File Record Count
                                  // Display File Record Count

                Recnum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);

                ZalriRix.Messaging.MBMessageBox.mbMsgBox(Recnum.ToString() + " records found.");
            }
        }
        /// <summary>
        /// For statuses 1 to 3, voids the invoice in Text1[0] by reversing its ledger, job costing
        /// and inventory records. For statuses 6 to 9 it only sets the status to 5 after
        /// confirmation. Subscription and user rights are checked before any database work.
        /// </summary>
        public void Mnu_Delete_Click(Object eventSender, System.EventArgs eventArgs)
        {
            if (GlobalConstants.IsExpiredSubscription)
            {
                int returnResult = 0;
                ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(35, ref returnResult, "");
                return;
            }

            // Users who are not supervisors may void only when FrmVoid is non-zero.
            if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor == false && FrmVoid == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox($"You have not been granted rights to void records in this company!");
                return;
            }

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal LngAmt;
                decimal PrtNum;
                decimal LngPrt;

                int Tster = 0;
                int ProDte;       // Record Status
                decimal LgrNum;       // Ledger Record Number
                int PstMon;       // Post Period
                int PstYer;       // Post Year
                int YerNum;       // Post Year Compare
                int YerCmp;       // Post Month Compare
                ZalriRix.BusinessLogic.InventoryProcessor.InvPartQtyTotal[] VoidPartWithQty = new ZalriRix.BusinessLogic.InventoryProcessor.InvPartQtyTotal[1];
                // Verify Valid Record

                string invNumber = Text1[0].Text;

                // invNumber above is read before Mnu_New_Click runs, so the dispatch refresh names
                // the invoice whatever that call leaves in Text1[0]. Only a record number above 0
                // reaches the status switch.
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) > 0)
                {
                    // The status is read from srvinv rather than from the form, and it selects the
                    // branch below.
                    ProDte = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "srvinv", "status", Text1[0].Text, "recnum"));
                    // LgrNum is the ledger record the void reverses; a value of zero stops a
                    // status 1 to 3 void.
                    LgrNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[60].Text);

                    // Record Posted Status Required To Void Record
                    mbToolBar1.GetPeriodAndYearFromButton(out PstMon, out PstYer);
                    // YerNum and YerCmp come from the form and, with the toolbar's period and
                    // year, are checked by VerifyVoid and passed to the ledger void. A YerNum of 0
                    // blocks voiding as a prior-year entry.
                    YerNum = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[47].Text);
                    YerCmp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[95].Text);

                    // Record Posted - Void Available Only For Record In Current Period
                    switch (ProDte)
                    {
                        case 1:
                        case 2:
                        case 3:
                            {
                                if (YerNum == 0)
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Entries posted to prior year cannot be voided. Create a reversing entry to void this invoice/credit.", 64, "");
                                    return;
                                }

                                if (LgrNum == 0m)
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to void invoice. Ledger transaction not found.\n\nSolution: Enter a credit/invoice to reverse this entry.");
                                    return;
                                }
                                // Returns without a message of its own here when
                                // HasDuplicateLedgerRef reports true.
                                if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.HasDuplicateLedgerRef(connection, LgrNum))
                                {
                                    return;
                                }

                                LngAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "srvinv", "amtpad", Text1[0].Text, "recnum"));
                                // Any paid amount, whether shown in Text1[44] or stored as amtpad,
                                // blocks the void; Math.Abs makes negative amounts count as well.
                                if (Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[44].Text)) > 0m || Math.Abs(LngAmt) > 0m)
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to void. Partially paid invoices cannot be voided. Use an offsetting credit/invoice entry to reverse this record.", 64, "");
                                    return;
                                };
                                // A non-zero IsRecordChanged result stops with standard message
                                // 29, so the void runs only with no pending edits on the form.
                                if (IsRecordChanged() != 0)
                                {
                                    int returnResult = 0;
                                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(29, ref returnResult, "");
                                    return;
                                };

                                if (!ZalriRix.MasterBuilder.Posting.LedgerProcessor.VerifyVoid(connection, YerNum, YerCmp, PstMon, PstYer)) { return; };
                                // Validate Part Voids
                                Tster = ZalriRix.BusinessLogic.GL.Lgr_Inv_Method(connection);
                                bool ManyParts = false;

                                // Only grid rows with both a part number in column 3 and a
                                // location in column 24 are checked. The column 9 quantity is
                                // negated so the check sees the reversal of the invoiced amount,
                                // for example 3 becomes -3, and zero quantities are skipped.
                                for (int Count1 = 1; Count1 <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid2); Count1++)
                                {
                                    if (Grid2.get_TextMatrix(Count1, 3).Trim().Length > 0 &&
                                        Grid2.get_TextMatrix(Count1, 24).Trim().Length > 0)  // Verify Part has Location
                                    {
                                        LngPrt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(Count1, 9)) * -1.0M;
                                        if (LngPrt != 0m)
                                        {
                                            PrtNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(Count1, 3));
                                            // LngAmt is reused here for the location number from
                                            // column 24, not for an amount.
                                            LngAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(Count1, 24));
                                            // Consolidate_Part_Qty adds the row to VoidPartWithQty
                                            // and sets ManyParts, which turns on the combined
                                            // check after the loop. A non-zero Vfy_Ivt result on
                                            // any row stops the void before anything is written.
                                            ZalriRix.BusinessLogic.InventoryProcessor.Consolidate_Part_Qty(PrtNum, (double)LngPrt, ref ManyParts, ref VoidPartWithQty);
                                            string whName = string.Empty;
                                            if (ZalriRix.BusinessLogic.InventoryProcessor.Vfy_Ivt(connection, false, out whName, LngPrt, PrtNum, LngAmt, false, Tster, LgrNum) != 0)
                                            {
                                                return;
                                            };
                                        }
                                    }
                                };
                                // TWO STEP VERIFICATION: VOIDING PENDING PO OR MANY LINE ITEM INVOICES W/O ALWAYS RESTOCK OPTION
                                // Check To See If Invoice Qty To Void + Active Po Qty Exceeds OnHand Qty
                                if (ManyParts == true)
                                {
                                    // A true result from the totals check also stops the void
                                    // before anything is written.
                                    if (ZalriRix.BusinessLogic.InventoryProcessor.Vfy_Total_Qty(connection, false, VoidPartWithQty))
                                    {
                                        return;
                                    }
                                }
                                // TWO STEP VERIFICATION: LEDGER CONFIRMATION OF VOID
                                CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this); // Show Parts But Don't Alter

                                // CpyTxt above snapshots the form text before the database
                                // changes. The wait cursor is reset on each exit below: the failed
                                // ledger void, the SQL error and the normal end.
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                                try
                                {
                                    // The ledger void, job costing void, status change to 5 and
                                    // inventory reversal share one transaction and are committed
                                    // together.
                                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                    {
                                        // Void Ledger Record
                                        if (ZalriRix.BusinessLogic.GL.Lgr_Vod_Rcd(transaction, ZalriRix.BusinessLogic.LedgerProps.LgrDed, decimal.Zero, LgrNum, YerNum, YerCmp, AppInit.GateKeeper.GetProductEdition()) == 0)
                                        {
                                            // A zero result from Lgr_Vod_Rcd rolls back before the
                                            // other steps run, so the invoice status stays
                                            // unchanged.
                                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                            transaction.Rollback();
                                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                                            return;
                                        }

                                        // Void Job Costing Records
                                        ZalriRix.BusinessLogic.GL.Lgr_Vod_Jbc(transaction, 1, LgrNum);
                                        // Status 5 keeps the invoice out of the client invoice
                                        // list, and a second void attempt on it gets the case 5
                                        // message.
                                        ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "srvinv", "status", "5", Text1[0].Text, "recnum", false);

                                        // Reverse Inventory Quantity
                                        ZalriRix.BusinessLogic.InventoryProcessor.Rev_Hst(transaction, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[60].Text), 22, ZalriRix.DateUtilities.MBDate.CurDte(), YerNum);

                                        // Nothing is committed until this point; a SQL exception
                                        // before it goes to the catch below.
                                        transaction.Commit();
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    // Only SQL exceptions are caught. The handler logs the
                                    // exception, reports its message and returns before the form
                                    // is reset.
                                    Sage.Diagnostics.Log.Exception(ex);
                                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                    return;
                                }
                                // After a successful commit the form is reset through the New
                                // command, and the dispatch board is told the work order changed,
                                // using the number saved in invNumber.
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                // Use New Click Routine Because This Was Archived
                                Mnu_New_Click(Mnu_New, eventArgs);

                                // notify dispatch board to update this work order
                                var rm = new ZalriRix.RefreshManager.RefreshMessage(ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name,
                                    ZalriRix.RefreshManager.DispatchBoardRefreshArea.ServiceWorkOrders,
                                    ZalriRix.RefreshManager.NotificationCause.Saved);
                                rm.WorkOrderNumber = invNumber;
                                _dbMonitor.Update(rm);
                                return;
                            }
                        case 4:
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to void. Paid invoices are required for historical agings.", 64, "");
                            return;
                        // Status 5 is the value this method writes, so an invoice that is already
                        // voided or archived cannot be voided again.
                        case 5:
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to void. Use the Delete option to remove this entry from the file.");
                            return;
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            {
                                if (IsRecordChanged() != 0)
                                {
                                    int returnResult = 0;
                                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(29, ref returnResult, "");
                                    return;
                                };
                                int Results = 0;
                                ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(5, ref Results, "");
                                // Archiving needs a confirmation from standard message 5. Only a
                                // result of 6 archives; any other result returns with nothing
                                // changed.
                                if (Results == 6)
                                {
                                    // Archive the Record
                                    try
                                    {
                                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                        {
                                            // Archiving changes only the status to 5; unlike the
                                            // void path, it writes no ledger, job costing or
                                            // inventory records.
                                            ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "srvinv", "status", "5", Text1[0].Text, "recnum", false);
                                            transaction.Commit();
                                        }
                                    }
                                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                                    {
                                        Sage.Diagnostics.Log.Exception(ex);
                                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                        return;
                                    }
                                    // Use New Click Routine Because This Was Archived
                                    Mnu_New_Click(Mnu_New, eventArgs);

                                    // notify dispatch board to update this work order
                                    var rm = new ZalriRix.RefreshManager.RefreshMessage(ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name,
                                        ZalriRix.RefreshManager.DispatchBoardRefreshArea.ServiceWorkOrders,
                                        ZalriRix.RefreshManager.NotificationCause.Saved);
                                    rm.WorkOrderNumber = invNumber;
                                    _dbMonitor.Update(rm);

                                    return;
                                }
                                else
                                {
                                    return;
                                };
                            }
                        // Any other status, including 0, returns without a message.
                        default:
                            return;
                    };
                }
                // Reached only when Text1[0] does not hold a number above 0, since every switch
                // branch returns.
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("The record number is not valid.", 64, "");
            }
        }
    }
}
