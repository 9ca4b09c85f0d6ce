/*
 * Fills the transaction grid for a bank ledger account. Dsp_Rcd checks that the entered account
 * has type 1 and shows its stored ending balance. It then loads status-1 rows from prichk and from
 * the joined lgtnln/lgrtrn ledger lines into the form's parallel 1-based arrays (RcdNum, TrnNum,
 * TrnDate, Amt, Source, Category). It turns each row into an amount according to its source number
 * and sorts the entries into three source groups. Finally it writes them as tab-separated rows
 * under bold Adjustments, Deposits and Checks/Cheques headers. Dsp_Rcd_Add_Row and Dsp_Rcd_Swp_Rcd
 * are its grid and sort helpers, and the toolbar code routes button clicks to the form's menu
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System.Data;
using System.Data.Odbc;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_5 : VbxForm
	{
        /// <summary>
        /// Returns false only when the account is not of type 1. Otherwise it rebuilds the whole
        /// grid and returns true. A prichk entry is stored with a negated record number, so the
        /// sign of RcdNum later chooses which table supplies its display fields.
        /// </summary>
        public bool Dsp_Rcd()
		{
            // One connection serves every query and field lookup in the method and is disposed
            // when the using block ends, including on the early return.
            using (NorveTor.SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal pre_Chk = 0;
                int Ck = 0;
                int Db = 0;
                string Date_Fmt;
                string Crd_Amt;
                string Trn_Dte;
                string Dsc;
                string Payee;
                string Pay;
                string Active;
                string Trn_Num;
                int cur_Chk = 0;
                string[] PC_dst_ct_typ;
                int Y;
                int Row;
                int Row_Idx;
                int Lst_Row;
                decimal Rcd;
                decimal Rcd_Aft_Dis;
                decimal Crd_Ttl;
                decimal Db_Ttl;
                string P_Str = string.Empty;
                string Hashexp;
                string StrSql;
                decimal BankAccount_CasTyp;
                decimal Lg_Act;
                string XDte;
                decimal R_Num;
                bool kd;


                // Redraw stays off while rows are pasted one by one and is switched back on after
                // the header rows have been aligned.
                Grid1.Redraw = false;

                XDte = Text1[2].Text.Trim();
                // Keeps only digits and the characters '/', '-' and '.', so " 03/31/24x" becomes
                // "03/31/24". The result is spliced between '#' marks in the ledger query, and an
                // empty result drops the date filter entirely.
                XDte = new string(XDte.Where(ch => char.IsDigit(ch) || ch == '/' || ch == '-' || ch == '.').ToArray());
                // The account field is parsed as a number and used as the lgract record number for
                // every lookup below.
                Lg_Act = MBString.Str_Num_Val(Text1[1].Text);
                R_Num = Lg_Act;

                // FldStr is a tab-separated string. Each Str_Nxt_Str call below appears to take
                // the next field from it, so fields must be read in the same order as the column
                // list.
                FldStr = MiddleMan.GetField(con, "lgract", "acttyp,endbal", R_Num.ToString(), "Recnum");
                BankAccount_CasTyp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldStr, "\t"));
                // Only account type 1 is accepted. Any other value, including a missing record
                // that parses as something other than 1, shows the message and returns focus to
                // the account box.
                if (BankAccount_CasTyp != 1)
                {
                    MBMessageBox.mbMsgBox("The account is not a valid bank account.", 64, "");
                    FormManager.Frm_Set_Fcs(Text1[1]);
                    return false;
                }
                // The second field (endbal) is held in TtlRec and shown as currency in Text1[4].
                TtlRec = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldStr, "\t"));
                Text1[4].Text = MBString.Str_Fmt_Cur(TtlRec);

                GridManager.Clr_Grd(Grid1);

                // Each array starts with one element. Index 0 is never filled, so the first entry
                // goes to index 1 and cur_Chk always equals the last used index.
                RcdNum = new decimal[1];
                TrnNum = new decimal[1];
                TrnDate = new string[1];
                Amt = new decimal[1];
                ChkSts = new int[1];
                Source = new decimal[1];
                Category = new int[1];

                // prichk rows come first. Their record numbers are stored negated so they stay
                // apart from ledger rows in the same arrays.
                StrSql = "Select recnum,trnnum,dbtamt,crdamt,srcnum,active,trndte,bnkcat From prichk where lgract = " + R_Num + " and status = 1";

                PC_dst_ct_typ = new string[9];

                var list = MiddleMan_Extensions.ReadData(con, StrSql).GetFieldData();
                foreach (string mchktsdet in list)
                {
                    // The converted array is used from index 1: 1 recnum, 2 trnnum, 3 dbtamt, 4
                    // crdamt, 5 srcnum, 6 active, 7 trndte, 8 bnkcat, matching the order of the
                    // select list.
                    PC_dst_ct_typ = MBString.ConvertToStringArray(mchktsdet);
                    cur_Chk++;
                    // All parallel arrays grow together by one slot per row, so index cur_Chk is
                    // valid in every one of them.
                    Array.Resize(ref RcdNum, cur_Chk + 1);
                    Array.Resize(ref TrnNum, cur_Chk + 1);
                    Array.Resize(ref TrnDate, cur_Chk + 1);
                    Array.Resize(ref Amt, cur_Chk + 1);
                    Array.Resize(ref ChkSts, cur_Chk + 1);
                    Array.Resize(ref Source, cur_Chk + 1);
                    Array.Resize(ref Category, cur_Chk + 1);

                    // Negation marks the entry as coming from prichk. The display loop tests
                    // RcdNum > 0 and looks up prichk with Math.Abs when the value is negative.
                    RcdNum[cur_Chk] = -1 * MBString.Str_Num_Val(PC_dst_ct_typ[1]);
                    TrnNum[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[2]);
                    TrnDate[cur_Chk] = PC_dst_ct_typ[7];
                    Category[cur_Chk] = (int)MBString.Str_Num_Val(PC_dst_ct_typ[8]);

                    // An active value of 1 sets ChkSts to 2. Inactive rows keep the default 0 from
                    // the resize.
                    if (MBString.Str_Num_Val(PC_dst_ct_typ[6]) == 1)
                    {
                        ChkSts[cur_Chk] = 2;
                    }
                    Source[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[5]);
                    // Source numbers fall into three groups that drive both the amount formula and
                    // the later sort order. A source in none of the lists leaves Amt at 0.
                    switch ((int)Source[cur_Chk])
                    {
                        case 1:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 20:
                        case 22:
                        case 23:
                        case 25:
                        case 28:
                        case 29:
                            // For this group the amount is |crdamt| - dbtamt. For example, dbtamt
                            // 50 and crdamt 200 give 150.
                            Amt[cur_Chk] = Math.Abs(MBString.Str_Num_Val(PC_dst_ct_typ[4])) - MBString.Str_Num_Val(PC_dst_ct_typ[3]);
                            break;
                        case 2:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 26:
                        case 27:
                        case 30:
                        case 34:
                            // For this group the amount is dbtamt - |crdamt|, the reverse sign of
                            // the group above.
                            Amt[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[3]) - Math.Abs(MBString.Str_Num_Val(PC_dst_ct_typ[4]));
                            break;
                        case 3:
                        case 4:
                        case 19:
                        case 21:
                            // For sources 3, 4, 19 and 21 the bnkcat value decides the formula.
                            // Categories 1 and 2 also rewrite Source to 1 or 2, so these entries
                            // are later sorted and shown with that group instead of as
                            // adjustments.
                            switch (Category[cur_Chk])
                            {
                                case 1:
                                    Amt[cur_Chk] = Math.Abs(MBString.Str_Num_Val(PC_dst_ct_typ[4])) - MBString.Str_Num_Val(PC_dst_ct_typ[3]);
                                    Source[cur_Chk] = 1;
                                    break;
                                case 2:
                                    Amt[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[3]) - Math.Abs(MBString.Str_Num_Val(PC_dst_ct_typ[4]));
                                    Source[cur_Chk] = 2;
                                    break;
                                // Any other category uses the second formula but keeps its
                                // original source, so the entry stays in the adjustments group.
                                default:
                                    Amt[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[3]) - Math.Abs(MBString.Str_Num_Val(PC_dst_ct_typ[4]));
                                    break;
                            }
                            break;
                    }

                    // Some negative amounts are moved to the opposite group with a positive value.
                    // Sources 22 and 5 become 2, and 11 becomes 1. For example, source 5 with
                    // dbtamt 300 and crdamt 100 gives -200, which becomes source 2 with amount
                    // 200.
                    if (Amt[cur_Chk] < 0)
                    {
                        if (Source[cur_Chk] == 22 || Source[cur_Chk] == 5 || Source[cur_Chk] == 11)
                        {
                            if (Source[cur_Chk] == 22 || Source[cur_Chk] == 5)
                            {
                                Source[cur_Chk] = 2;
                            }
                            else
                            {
                                Source[cur_Chk] = 1;
                            }
                            Amt[cur_Chk] = Math.Abs(Amt[cur_Chk]);
                        }
                        // Source 34 is tested after the rewrite above. A row rewritten from 11 is
                        // already 1, so only an original 34 reaches this branch.
                        if (Source[cur_Chk] == 34)
                        {
                            Source[cur_Chk] = 1;
                            Amt[cur_Chk] = Math.Abs(Amt[cur_Chk]);
                        }
                    }
                }

                // With a date entered, only ledger transactions dated on or before it are read.
                // The '#' delimiters are the date literal syntax the query is written for.
                if (XDte.Length > 0)
                {
                    StrSql = "Select lgrtrn.recnum,lgrtrn.trnnum,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.srcnum,lgrtrn.active,lgrtrn.trndte,lgrtrn.bnkcat" +
                             " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum" +
                             " where lgtnln.lgract = " + R_Num + " and lgrtrn.status = 1 and lgrtrn.trndte <= #" + XDte + "#";
                }
                else
                {
                    StrSql = "Select lgrtrn.recnum,lgrtrn.trnnum,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.srcnum,lgrtrn.active,lgrtrn.trndte,lgrtrn.bnkcat" +
                             " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum" +
                             " where lgtnln.lgract = " + R_Num + " and lgrtrn.status = 1";
                }

                PC_dst_ct_typ = new string[9];

                // Ledger rows are read as one list and walked by index, because several
                // consecutive rows may belong to one lgrtrn record.
                var Lgr_Rows = MiddleMan_Extensions.ReadData(con, StrSql).GetFieldData();
                Row_Idx = 0;
                // Row_Idx is advanced only inside the inner loop. That loop always runs at least
                // once because Rcd and Rcd_Aft_Dis start equal, so the outer loop always makes
                // progress.
                while (Row_Idx < Lgr_Rows.Count)
                {
                    PC_dst_ct_typ = MBString.ConvertToStringArray(Lgr_Rows[Row_Idx]);
                    // Ledger entries continue numbering after the prichk entries in the same
                    // arrays. ChkSts is not resized here and is not written for ledger entries.
                    cur_Chk++;
                    Array.Resize(ref RcdNum, cur_Chk + 1);
                    Array.Resize(ref TrnNum, cur_Chk + 1);
                    Array.Resize(ref TrnDate, cur_Chk + 1);
                    Array.Resize(ref Amt, cur_Chk + 1);
                    Array.Resize(ref Source, cur_Chk + 1);
                    Array.Resize(ref Category, cur_Chk + 1);

                    // Ledger record numbers are kept positive, which the display loop uses to pick
                    // the lgrtrn lookup.
                    RcdNum[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[1]);
                    TrnNum[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[2]);
                    TrnDate[cur_Chk] = PC_dst_ct_typ[7];
                    Category[cur_Chk] = (int)MBString.Str_Num_Val(PC_dst_ct_typ[8]);
                    Source[cur_Chk] = MBString.Str_Num_Val(PC_dst_ct_typ[5]);

                    // Rcd holds the record being summed, and Rcd_Aft_Dis tracks the record number
                    // of the next row read.
                    Rcd = MBString.Str_Num_Val(PC_dst_ct_typ[1]);
                    Rcd_Aft_Dis = MBString.Str_Num_Val(PC_dst_ct_typ[1]);

                    Crd_Ttl = 0;
                    Db_Ttl = 0;

                    // Adds up column 3 into Crd_Ttl and column 4 into Db_Ttl for every adjacent
                    // row with the same recnum. For example, rows for record 7 with (0, 100) and
                    // (25, 0), followed by record 9, give Crd_Ttl 25 and Db_Ttl 100. Only adjacent
                    // rows are merged into one entry.
                    while (Rcd == Rcd_Aft_Dis)
                    {
                        Crd_Ttl = Crd_Ttl + MBString.Str_Num_Val(PC_dst_ct_typ[3]);
                        Db_Ttl = Db_Ttl + MBString.Str_Num_Val(PC_dst_ct_typ[4]);
                        Row_Idx++;

                        if (Row_Idx < Lgr_Rows.Count)
                        {
                            PC_dst_ct_typ = MBString.ConvertToStringArray(Lgr_Rows[Row_Idx]);
                            Rcd_Aft_Dis = MBString.Str_Num_Val(PC_dst_ct_typ[1]);
                        }
                        else
                        {
                            // When the list is exhausted, -1 acts as a record number that differs
                            // from the current one and ends the summing loop.
                            Rcd_Aft_Dis = -1;
                        }
                    }

                    // Same grouping as for prichk rows, but the totals are used without Math.Abs.
                    switch ((int)Source[cur_Chk])
                    {
                        case 1:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 20:
                        case 22:
                        case 23:
                        case 25:
                        case 28:
                        case 29:
                            // Db_Ttl - Crd_Ttl is the column 4 sum minus the column 3 sum. With
                            // the record 7 totals above, a source-1 entry gets 100 - 25 = 75.
                            Amt[cur_Chk] = Db_Ttl - Crd_Ttl;
                            break;
                        case 2:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 26:
                        case 27:
                        case 30:
                        case 34:
                            // Column 3 sum minus column 4 sum, so the record 7 example under a
                            // source in this group would give -75 before the negative-amount rules
                            // below.
                            Amt[cur_Chk] = Crd_Ttl - Db_Ttl;
                            break;

                        case 3:
                        case 4:
                        case 19:
                        case 21:
                            // As with prichk rows, categories 1 and 2 move the entry into source 1
                            // or 2. Other categories keep it among the adjustments.
                            switch (Category[cur_Chk])
                            {
                                case 1:
                                    Amt[cur_Chk] = Db_Ttl - Crd_Ttl;
                                    Source[cur_Chk] = 1;
                                    break;
                                case 2:
                                    Amt[cur_Chk] = Crd_Ttl - Db_Ttl;
                                    Source[cur_Chk] = 2;
                                    break;
                                default:
                                    Amt[cur_Chk] = Crd_Ttl - Db_Ttl;
                                    break;
                            }
                            break;
                    }

                    // Negative-amount rules repeated for ledger entries, so both tables end up
                    // with the same sources and positive amounts for 5, 11, 22 and 34.
                    if (Amt[cur_Chk] < 0)
                    {
                        if (Source[cur_Chk] == 22 || Source[cur_Chk] == 5 || Source[cur_Chk] == 11)
                        {
                            if (Source[cur_Chk] == 22 || Source[cur_Chk] == 5)
                            {
                                Source[cur_Chk] = 2;
                            }
                            else
                            {
                                Source[cur_Chk] = 1;
                            }
                            Amt[cur_Chk] = Math.Abs(Amt[cur_Chk]);
                        }
                        if (Source[cur_Chk] == 34)
                        {
                            Source[cur_Chk] = 1;
                            Amt[cur_Chk] = Math.Abs(Amt[cur_Chk]);
                        }
                    }
                }

                // An exchange sort over indices 1..cur_Chk. Each pair (Y, Y+1) is compared, and
                // every swap moves Y back one place so the moved entry keeps sinking until it is
                // in order. The result places sources 3, 4, 19 and 21 first, then the
                // 2/10/11/12/13/26/27/30/34 group, then the 1/5/6/.../29 group, which matches the
                // header order written below.
                for (Y = 1; Y < cur_Chk; Y++)
                {
                    // kd marks that the pair at Y is already in order, which ends the backward
                    // walk for this step.
                    kd = false;

                    while (Y > 0)
                    {
                        // Each branch compares two entries only when their sources share a group.
                        // Otherwise the rule is fixed: a later entry from a group that must come
                        // first is swapped forward, and every other mix stays where it is.
                        switch ((int)Source[Y])
                        {
                            case 3:
                            case 4:
                            case 19:
                            case 21:
                                // Within the same group the key is chosen by the radio options.
                                // Transaction number and date are used when those options are
                                // checked, and amount ascending is used otherwise. Dates are
                                // compared through Date2Num, not as text.
                                switch ((int)Source[Y + 1])
                                {
                                    case 3:
                                    case 4:
                                    case 19:
                                    case 21:
                                        if (sortByTranNum.Checked)
                                        {
                                            if (TrnNum[Y + 1] < TrnNum[Y])
                                            {
                                                Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                            }
                                            else
                                            {
                                                kd = true;
                                            }
                                        }
                                        else if (sortByTranDate.Checked)
                                        {
                                            if (MBDate.Date2Num(TrnDate[Y + 1]) < MBDate.Date2Num(TrnDate[Y]))
                                            {
                                                Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                            }
                                            else
                                            {
                                                kd = true;
                                            }
                                        }
                                        else if (Amt[Y + 1] < Amt[Y])
                                        {
                                            Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                        }
                                        else
                                        {
                                            kd = true;
                                        }
                                        break;
                                    default:
                                        kd = true;
                                        break;
                                }
                                break;
                            case 1:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 14:
                            case 15:
                            case 16:
                            case 17:
                            case 18:
                            case 20:
                            case 22:
                            case 23:
                            case 25:
                            case 28:
                            case 29:
                                // The entry at Y belongs to the checks group and stays ahead only
                                // of another checks entry, compared on the chosen key.
                                switch ((int)Source[Y + 1])
                                {
                                    case 1:
                                    case 5:
                                    case 6:
                                    case 7:
                                    case 8:
                                    case 9:
                                    case 14:
                                    case 15:
                                    case 16:
                                    case 17:
                                    case 18:
                                    case 20:
                                    case 22:
                                    case 23:
                                    case 25:
                                    case 28:
                                    case 29:
                                        if (sortByTranNum.Checked)
                                        {
                                            if (TrnNum[Y + 1] < TrnNum[Y])
                                            {
                                                Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                            }
                                            else
                                            {
                                                kd = true;
                                            }
                                        }
                                        else if (sortByTranDate.Checked)
                                        {
                                            if (MBDate.Date2Num(TrnDate[Y + 1]) < MBDate.Date2Num(TrnDate[Y]))
                                            {
                                                Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                            }
                                            else
                                            {
                                                kd = true;
                                            }
                                        }
                                        else if (Amt[Y + 1] < Amt[Y])
                                        {
                                            Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                        }
                                        else
                                        {
                                            kd = true;
                                        }
                                        break;
                                    case 2:
                                    case 10:
                                    case 11:
                                    case 12:
                                    case 13:
                                    case 26:
                                    case 27:
                                    case 30:
                                    case 34:
                                        // A deposits-group entry after a checks entry is moved
                                        // ahead of it without comparing keys.
                                        Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                        break;
                                    case 3:
                                    case 4:
                                    case 19:
                                    case 21:
                                        // An adjustments entry after a checks entry is also moved
                                        // ahead without comparing keys.
                                        Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                        break;
                                    default:
                                        kd = true;
                                        break;
                                }
                                break;
                            case 2:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 26:
                            case 27:
                            case 30:
                            case 34:
                                // The entry at Y is a deposit. Only another deposit is compared on
                                // the key, and an adjustment after it is moved forward.
                                switch ((int)Source[Y + 1])
                                {
                                    case 2:
                                    case 10:
                                    case 11:
                                    case 12:
                                    case 13:
                                    case 26:
                                    case 27:
                                    case 30:
                                    case 34:
                                        if (sortByTranNum.Checked)
                                        {
                                            if (TrnNum[Y + 1] < TrnNum[Y])
                                            {
                                                Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                            }
                                            else
                                            {
                                                kd = true;
                                            }
                                        }
                                        else if (sortByTranDate.Checked)
                                        {
                                            if (MBDate.Date2Num(TrnDate[Y + 1]) < MBDate.Date2Num(TrnDate[Y]))
                                            {
                                                Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                            }
                                            else
                                            {
                                                kd = true;
                                            }
                                        }
                                        else if (Amt[Y + 1] < Amt[Y])
                                        {
                                            Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                        }
                                        else
                                        {
                                            kd = true;
                                        }
                                        break;
                                    case 3:
                                    case 4:
                                    case 19:
                                    case 21:
                                        Dsp_Rcd_Swp_Rcd(ref Y, RcdNum, TrnNum, Amt, Source, TrnDate);
                                        break;
                                    default:
                                        kd = true;
                                        break;
                                }
                                break;
                            default:
                                kd = true;
                                break;
                        }
                        // When no case matches, kd is set and the loop ends; a swap at Y =
                        // 1 drops Y to 0, which ends the while and lets the for step it back to 1.
                        if (kd) { break; }
                    }
                }

                // Format string for the amount column, with thousands separators and two decimals.
                // For example, 1234.5 is shown as "1,234.50".
                Date_Fmt = "###,###,###,###,##0.00";

                Row = 1;
                // The Adjustments header is always written first, at row 1. The tabs fill the
                // remaining columns of the row when it is pasted with Clip.
                P_Str = "Adjustments\t\t\t\t\t\t" + GlobalConstants.CrtLnf;

                Dsp_Rcd_Add_Row(ref Row, P_Str);
                // Dsp_Rcd_Add_Row left Row at 2, and the loop adds 1 before each write, so
                // stepping back here puts the first entry at row 2.
                Row = Row - 1;

                // Row tracks the last grid row written. Each header inserted through
                // Dsp_Rcd_Add_Row pushes the entry's own row down by one.
                for (Y = 1; Y <= cur_Chk; Y++)
                {
                    Row = Row + 1;
                    // Positive record numbers are ledger entries and are read from lgrtrn.
                    // Negative ones are prichk entries and are handled in the else branch.
                    if (RcdNum[Y] > 0)
                    {
                        // Six tab-separated fields are taken in the order of the column list:
                        // trnnum, trndte, dscrpt, payee1, active, trnhsh.
                        FldStr = MiddleMan.GetField(con, "lgrtrn", "trnnum,trndte,dscrpt,payee1,active,trnhsh", RcdNum[Y].ToString(), "recnum");
                        Trn_Num = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Trn_Dte = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Dsc = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Payee = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Active = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Hashexp = MBString.Str_Nxt_Str(1, ref FldStr, "\t");

                        // A hash with no matching bank transaction is cleared. This both blanks
                        // the last grid column and turns the status from Match into Clear.
                        if (!TranHashExistsInBankTran(con, Hashexp))
                            Hashexp = string.Empty;

                        // The status column shows "Match" for an active entry with a hash that was
                        // found, "Clear" for an active entry without one, and 30 spaces for an
                        // inactive entry.
                        if (Active == "1")
                        {
                            if (Hashexp.Length > 0)
                            {
                                Crd_Amt = "Match";
                            }
                            else
                            {
                                Crd_Amt = "Clear";
                            }
                        }
                        else
                        {
                            Crd_Amt = "                              ";
                        }

                        switch ((int)Source[Y])
                        {
                            case 2:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 26:
                            case 27:
                            case 30:
                            case 34:
                                // Deposit and adjustment rows show the description and fall back
                                // to the payee when the description is empty. Check rows always
                                // show the payee.
                                if (Dsc.Length == 0)
                                {
                                    Pay = Payee;
                                }
                                else
                                {
                                    Pay = Dsc;
                                }
                                // Db and Ck start at 0 and are set to -1 once their header has
                                // been written, so each header appears at most once and before the
                                // first entry of its section.
                                if (Db == 0)
                                {
                                    P_Str = "Deposits\t\t\t\t\t\t" + GlobalConstants.CrtLnf;
                                    Db = -1;
                                    Dsp_Rcd_Add_Row(ref Row, P_Str);
                                }
                                // The first column holds the positive ledger record number. Clip
                                // spreads the tab-separated fields across the selected columns of
                                // the row.
                                P_Str = RcdNum[Y].ToString() + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                break;
                            case 1:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 14:
                            case 15:
                            case 16:
                            case 17:
                            case 18:
                            case 20:
                            case 22:
                            case 23:
                            case 25:
                            case 28:
                            case 29:

                                // Because the sort puts checks last, a check reaching this point
                                // first writes the Deposits header if no deposit was shown,
                                // keeping the section order even when a section is empty.
                                Pay = Payee;
                                if (Db == 0)
                                {
                                    P_Str = "Deposits\t\t\t\t\t\t" + GlobalConstants.CrtLnf;
                                    Db = -1;
                                    Dsp_Rcd_Add_Row(ref Row, P_Str);
                                }

                                if (Ck == 0)
                                {
                                    // The header text depends on the product edition, "Checks" for
                                    // the United States and "Cheques" for Canada. The grid
                                    // alignment loop later matches these exact words.
                                    if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                                    {
                                        P_Str = "Checks";
                                    }
                                    else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                    {
                                        P_Str = "Cheques";
                                    }
                                    P_Str = P_Str + "\t\t\t\t\t\t" + GlobalConstants.CrtLnf;

                                    Dsp_Rcd_Add_Row(ref Row, P_Str);
                                    Ck = -1;
                                }

                                // In transaction-number order, a '*' after the number marks a
                                // break in the check sequence.
                                if (sortByTranNum.Checked)
                                {
                                    // pre_Chk starts at 0, so the first check is never marked. For
                                    // checks 101, 102 and 105, only 105 is shown as "105*".
                                    if (pre_Chk > 0 && TrnNum[Y] != pre_Chk + 1)
                                    {
                                        P_Str = RcdNum[Y].ToString() + "\t" + Crd_Amt + "\t" + Trn_Num + "*\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                    }
                                    else
                                    {
                                        P_Str = RcdNum[Y].ToString() + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                    }
                                }
                                else
                                {
                                    P_Str = RcdNum[Y].ToString() + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                }
                                // pre_Chk is updated on every check row whatever the sort option,
                                // but it is only tested when sorting by transaction number.
                                pre_Chk = TrnNum[Y];
                                break;
                            // Adjustments add no header here because the Adjustments header was
                            // written before the loop.
                            case 3:
                            case 4:
                            case 19:
                            case 21:
                                if (Dsc.Length == 0)
                                {
                                    Pay = Payee;
                                }
                                else
                                {
                                    Pay = Dsc;
                                }
                                P_Str = RcdNum[Y].ToString() + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                break;
                        }

                        // The grid grows one row at a time as needed, so it always has at least
                        // Row + 1 rows before Row is selected.
                        if (Grid1.Rows - 1 < Row)
                        {
                            Grid1.Rows = Row + 1;
                        }

                        // Selecting from column 1 to the last column makes the Clip paste fill the
                        // whole row in one assignment.
                        Grid1.Row = Row;
                        Grid1.RowSel = Row;
                        Grid1.Col = 1;
                        Grid1.ColSel = Grid1.Cols - 1;
                        Grid1.Clip = P_Str;
                    }
                    else
                    {
                        // Prichk entries are looked up by the absolute record number. Payee and
                        // description come as one paydsc field, so no fallback choice is made.
                        FldStr = MiddleMan.GetField(con, "prichk", "trnnum,trndte,paydsc,active,trnhsh", Math.Abs(RcdNum[Y]).ToString(), "recnum");
                        Trn_Num = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Trn_Dte = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Pay = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Active = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        Hashexp = MBString.Str_Nxt_Str(1, ref FldStr, "\t");
                        if (!TranHashExistsInBankTran(con, Hashexp))
                            Hashexp = string.Empty;

                        // The blank status is set first and replaced only for active entries,
                        // which gives the same three results as in the ledger branch.
                        Crd_Amt = "                              ";
                        if (Active == "1")
                        {
                            if (Hashexp.Length > 0)
                            {
                                Crd_Amt = "Match";
                            }
                            else
                            {
                                Crd_Amt = "Clear";
                            }
                        }

                        // The same section logic as the ledger branch, except that the first
                        // column is "P  " followed by the record number, which tells prichk rows
                        // apart in the grid.
                        switch ((int)Source[Y])
                        {
                            case 2:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 26:
                            case 27:
                            case 30:
                            case 34:
                                if (Db == 0)
                                {
                                    P_Str = "Deposits\t\t\t\t\t\t" + GlobalConstants.CrtLnf;
                                    Db = -1;
                                    Dsp_Rcd_Add_Row(ref Row, P_Str);

                                }
                                P_Str = "P  " + Math.Abs(RcdNum[Y]) + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                break;
                            case 1:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 14:
                            case 15:
                            case 16:
                            case 17:
                            case 18:
                            case 20:
                            case 22:
                            case 23:
                            case 25:
                            case 28:
                            case 29:
                                if (Db == 0)
                                {
                                    P_Str = "Deposits\t\t\t\t\t\t" + GlobalConstants.CrtLnf;
                                    Db = -1;
                                    Dsp_Rcd_Add_Row(ref Row, P_Str);
                                }
                                if (Ck == 0)
                                {
                                    if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                                    {
                                        P_Str = "Checks";
                                    }
                                    else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                    {
                                        P_Str = "Cheques";
                                    }
                                    P_Str = P_Str + "\t\t\t\t\t" + GlobalConstants.CrtLnf;
                                    Dsp_Rcd_Add_Row(ref Row, P_Str);
                                    Ck = -1;
                                }
                                // The same sequence-break marking as for ledger checks. Both
                                // branches share pre_Chk, so a gap is detected across ledger and
                                // prichk checks in the sorted order.
                                if (sortByTranNum.Checked)
                                {
                                    if (pre_Chk > 0 && TrnNum[Y] != pre_Chk + 1)
                                    {
                                        P_Str = "P  " + Math.Abs(RcdNum[Y]) + "\t" + Crd_Amt + "\t" + Trn_Num + "*\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                    }
                                    else
                                    {
                                        P_Str = "P  " + Math.Abs(RcdNum[Y]) + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                    }
                                }
                                else
                                {
                                    P_Str = "P  " + Math.Abs(RcdNum[Y]) + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                }
                                pre_Chk = TrnNum[Y];
                                break;
                            case 3:
                            case 4:
                            case 19:
                            case 21:
                                P_Str = "P  " + Math.Abs(RcdNum[Y]) + "\t" + Crd_Amt + "\t" + Trn_Num + "\t" + Trn_Dte + "\t" + Pay + "\t" + Amt[Y].ToString(Date_Fmt) + "\t" + Hashexp + GlobalConstants.CrtLnf;
                                break;
                        }

                        // The same grow, select and paste steps as in the ledger branch, applied
                        // to the prichk row.
                        if (Grid1.Rows - 1 < Row)
                        {
                            Grid1.Rows = Row + 1;
                        }

                        Grid1.Row = Row;
                        Grid1.RowSel = Row;
                        Grid1.Col = 1;
                        Grid1.ColSel = Grid1.Cols - 1;
                        Grid1.Clip = P_Str;
                    }
                }

                // If no deposit or check was listed, the Deposits header is still added. Row
                // points at the last written row, so it is advanced first to write on the next
                // free row.
                if (Db == 0)
                {
                    P_Str = "Deposits\t\t\t\t\t\t" + GlobalConstants.CrtLnf;
                    Row = Row + 1;
                    Dsp_Rcd_Add_Row(ref Row, P_Str);
                }
                // A Checks/Cheques header is added when no check was listed, so the grid always
                // shows all three section headers.
                if (Ck == 0)
                {
                    if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        P_Str = "Checks";
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        P_Str = "Cheques";
                    }
                    P_Str = P_Str + "\t\t\t\t\t\t" + GlobalConstants.CrtLnf;
                    // Row is advanced only when the Deposits header was written inside the loop,
                    // where Row still points at the last used row. After the block above,
                    // Dsp_Rcd_Add_Row has already moved Row to a free row.
                    if (Db != 0)
                        Row = Row + 1;

                    Dsp_Rcd_Add_Row(ref Row, P_Str);
                }

                // Lst_Row is taken after all rows are written and bounds both the check-mark call
                // and the header alignment loop.
                Lst_Row = GridManager.Fnd_Lst(Grid1);

                // SetGridCheckMark is called for column 2 across rows 1 to Lst_Row, after
                // Dsp_Ttl(false) has the arrays filled for totals.
                SetGridCheckMark(2, 1, Lst_Row);
                Dsp_Ttl(false);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                // The current cell is moved to the top-left so MakeCellVisible scrolls the grid
                // back to the start.
                Grid1.Row = 1;
                Grid1.Col = 1;
                Grid1.MakeCellVisible();

                GridManager.Grd_Ren(Grid1, 1);


                // Header rows are found by the exact text in column 1 and given CellAlignment 0 on
                // the current cell of that row.
                for (Row = 1; Row <= Lst_Row; Row++)
                {
                    if (Grid1.get_TextMatrix(Row, 1) == "Checks" || Grid1.get_TextMatrix(Row, 1) == "Cheques" || Grid1.get_TextMatrix(Row, 1) == "Deposits" || Grid1.get_TextMatrix(Row, 1) == "Adjustments")
                    {
                        Grid1.Row = Row;
                        Grid1.CellAlignment = 0;
                    }
                }

                // Drawing is turned back on only after all pastes and formatting are done, so the
                // grid repaints once.
                Grid1.Redraw = true;


                FormManager.Frm_Set_Fcs(Grid1);

                Grid1.Col = 1;

                // Column 1 is scanned from row 1 until the first cell that is not bold, which
                // places the current row on the first non-header row. At most rows 1 to 4 are
                // checked, so the current row stays at 4 if all of them are bold.
                for (Row = 1; Row <= 4; Row++)
                {
                    Grid1.Row = Row;
                    if (!Grid1.CellFontBold)
                        break;
                }
                // The current column is moved to 2 after the row has been chosen and the scroll
                // bars are reset.
                Grid1.Col = 2;
                Grid1.ResetScrollBarsToZero();
            }
            return true;
        }

		/// <summary>
		/// Writes a bold section header at Row and returns with Row moved to the next row. Callers
		/// rely on this advance, and the bold flag on column 1 is what the focus loop in Dsp_Rcd
		/// uses to skip headers.
		/// </summary>
		private void Dsp_Rcd_Add_Row(ref int Row, string Clp)
		{
			// Grows the grid when Row is past its last row, so a header can be written after the
			// last entry.
			if (Grid1.Rows - 1 < Row)
			{
				Grid1.Rows = Row + 1;
			}
			Grid1.Row = Row;
			Grid1.Col = 1;
			// Bold is set on the column 1 cell before the paste, so the header text lands in a
			// bold cell.
			Grid1.CellFontBold = true;
			Grid1.Clip = Clp;
			Row = Row + 1;
		}

		/// <summary>
		/// Swaps entries Cnt and Cnt+1 across five of the parallel arrays and then decrements Cnt.
		/// This makes the sort loop in Dsp_Rcd re-examine the pair before it, and Cnt can drop to 0
		/// after a swap at 1.
		/// </summary>
		private void Dsp_Rcd_Swp_Rcd(ref int Cnt, decimal[] RcdNum, decimal[] TrnNum, decimal[] Amt, decimal[] Source, string[] TrnDate)
		{
			// Record number, transaction number, amount and source move together so each entry
			// keeps its values after the swap.
			MBNumber.Swp_Num_Cur(ref RcdNum[Cnt], ref RcdNum[Cnt + 1]);
			MBNumber.Swp_Num_Cur(ref TrnNum[Cnt], ref TrnNum[Cnt + 1]);
			MBNumber.Swp_Num_Cur(ref Amt[Cnt], ref Amt[Cnt + 1]);
			MBNumber.Swp_Num_Cur(ref Source[Cnt], ref Source[Cnt + 1]);
			MBString.Str_Swp_Str(ref TrnDate[Cnt], ref TrnDate[Cnt + 1]);
			// Decrementing through the ref parameter changes the caller's loop variable Y
			// directly.
			Cnt = Cnt - 1;
		}

		/// <summary>
		/// Keeps only Save, its separator, New and Print, and adds a Refresh Grid button after New.
		/// It then attaches one click handler to every remaining ToolStripButton.
		/// </summary>
		private void ConfigureToolBar()
		{
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave", "btnSaveSeparator", "btnNew", "btnPrint" });

			// The refresh button is added before the handlers are attached, so the loop below
			// hooks it as well.
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshGrid, "btnNew", MBToolBar.InsertRelation.InsertAfter, true);

			// Hook the event handler for all standard button clicked events.

			foreach (System.Windows.Forms.ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				// The type test skips separators and any other non-button items in the strip.
				if (item is System.Windows.Forms.ToolStripButton)
				{
					item.Click += new EventHandler(this.Btn_Cmd_Click);
				}
			}
		}

        /// <summary>
        /// Dispatches toolbar clicks by button name to the matching menu handler or to New_Rcd.
        /// Names not listed in the switch do nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Frm_Nxt_Tab is called before any command runs, whatever button was clicked.
            FormManager.Frm_Nxt_Tab(this);

            // The cast holds because ConfigureToolBar attaches this handler only to
            // ToolStripButton items.
            var current_Object = ((System.Windows.Forms.ToolStripButton)eventSender).Name;

            switch (current_Object)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    return;
                case "btnNew":
                    New_Rcd();
                    return;
                case "btnRefreshGrid":
                    Mnu_RefreshGrid_Click(Mnu_RefreshGrid, eventArgs);
                    return;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }
    }
}
