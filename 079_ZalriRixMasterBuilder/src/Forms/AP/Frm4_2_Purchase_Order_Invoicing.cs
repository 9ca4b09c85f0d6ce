/*
 * Loads a purchase order into the AP invoice form, writes invoiced quantities back to its lines
 * and keeps the form's totals and companion windows in step. Imp_Pch resolves the PO through
 * Fnd_Ord into the shared PORec field, fills the header boxes and the Grid1 rows from pchord and
 * pcorln, then refreshes totals through Dsp_Ttl. SavePOLines later reads PORec (or the voided
 * invoice's PO) together with those Grid1 rows to add or remove quantities on each PO line and
 * roll up the PO header's rcvdte, pchbal and status. Its Fct argument sets the direction: 1 adds
 * the grid quantities and -1 removes them. The event handlers guard closing with a save prompt and
 * keep the custom-fields window docked on resize and move.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using ExtensionMethods;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Objects;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.BusinessProcess.AP;
using ZalriRix.MasterBuilder.BusinessProcess.GL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VBConversions;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.RalviZoCore.Core.Library.Localization;
using ZalriRix.StringUtilities;
using ZalriRix.WebTime.Common;
using Sage.UX.Fancy.ColumnarData;
using GlobalConstants = ZalriRix.MasterBuilder.GlobalConstants;
using ZalriRix.Messaging;
using ZalriRix.LicensingHelper;

#endregion Using Directives

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_2 : VbxForm
    {
        #region Methods

        #region Private

        /// <summary>
        /// Walks every line of the current PO in line-number order, adds Fct times the invoiced
        /// quantity to the line's rcvdte, totals the header values and may change the PO status.
        /// When voiding with Fct -1, quantities come from the voided invoice's lines; otherwise
        /// grid row N supplies the quantity (column 5) and price (column 6) for PO line number N.
        /// </summary>
        private void SavePOLines(Transaction transaction, int Fct)
        {
            string LinRcv = string.Empty;
            string LinClo = string.Empty;
            string CloMtd = string.Empty;
            string Chnge = string.Empty;
            string chngExt = string.Empty;
            string lngStr = string.Empty;
            decimal PoExtCst = 0;
            decimal PoExtClc = 0;
            string QryFld = string.Empty;
            int Era2 = 0;
            int Clsd = 0;
            string str = string.Empty;
            string lngStr1 = string.Empty;
            bool HasUnInvQty = false;
            decimal currentPO = 0;

            // The voided invoice's own PO is used only when reversing (Fct -1). In every other
            // case the PO loaded by Imp_Pch through PORec is used.
            if (_payableInvoiceToVoid != null && Fct == -1)
            {
                currentPO = _payableInvoiceToVoid.PurchaseOrderRecordNumber;
            }
            else
            {
                currentPO = PORec;
            }

            // The six columns are read below by index 1 to 6 in this order: recnum, linnum,
            // rcvdte, linprc, cancel, linqty.
            lngStr1 = "Select recnum,linnum,rcvdte,linprc,cancel,linqty From pcorln Where RecNum = " +
                         currentPO.ToString() + " Order By pcorln.linnum";

            string[] LinVal2 = new string[7];

            RowData rowData = MiddleMan.ReadData(transaction, lngStr1);
            List<string> ary2 = rowData.GetFieldData();

            if (ary2.Count > 0)
            {
                foreach (string ary in ary2)
                {
                    LinVal2 = ary.ConvertToStringArray();
                    // Marks that at least one PO line was read, so the header update after the
                    // loop runs only when the PO has lines.
                    Clsd = -1;
                    // The line number selects both the grid row and the voided invoice line that
                    // belong to this PO line.
                    Era2 = (int)LinVal2[2].Str_Num_Val();

                    if (_payableInvoiceToVoid != null &&
                        _payableInvoiceToVoid.RecordNumber > 0 &&
                        Fct == -1)
                    {
                        // PO lines numbered beyond the voided invoice's line count are skipped, as
                        // are numbers with no matching invoice line (RecordNumber 0). Their
                        // quantities stay unchanged and they add nothing to the totals.
                        if (Era2 <= _payableInvoiceToVoid.InvoiceLines.Count)
                        {
                            PayableInvoice.InvoiceLine voidLine =
                                   _payableInvoiceToVoid.GetLineByLineNumber(_payableInvoiceToVoid.InvoiceLines, Era2);

                            if (voidLine.RecordNumber > 0)
                            {
                                //Convert these to decimals to make subtraction/addition more accurate
                                //Billd qty and Prs Price are already home currency values from the
                                // voided invoice
                                decimal voidBB = voidLine.Quantity;  //Billd qty
                                decimal voidPrsPrice = voidLine.Price;

                                // New rcvdte equals old rcvdte plus the billed quantity times Fct.
                                // For example, 4 plus 3 times -1 gives 1, which backs the voided
                                // quantity out.
                                LinRcv = ((LinVal2[3].Str_Num_Val()) + ((voidBB) * Fct)).ToString();
                                // Accumulates the rcvdte quantity times linprc, rounded per line
                                // to 2 places. This becomes the header's rcvdte value.
                                PoExtClc += ((LinRcv.Str_Num_Val()) * (LinVal2[4].Str_Num_Val())).Rnd_Num(2);
                                // The unbilled remainder (linqty minus the new rcvdte minus
                                // cancel) is priced at the voided line's price and summed into the
                                // value written to pchbal.
                                PoExtCst += (((LinVal2[6].Str_Num_Val()) -
                                                (LinRcv.Str_Num_Val()) - (LinVal2[5].Str_Num_Val())) * voidPrsPrice).Rnd_Num(2);

                                lngStr = "Select rcvdte from pcorln where recnum = " +
                                            (LinVal2[1].Str_Num_Val()).ToString() +
                                            " and linnum = " +
                                            (LinVal2[2].Str_Num_Val()).ToString();

                                // Writes the new quantity into the rcvdte field of the row
                                // selected by recnum and linnum.
                                MiddleMan.Dbs_Upd_Qry(transaction, lngStr, "rcvdte", LinRcv);
                            }
                        }
                    }
                    else if (Era2 <= Grid1.Rows - 1)
                    {
                        // Grid quantity times Fct is added to rcvdte. For example, rcvdte 4 plus
                        // grid quantity 3 with Fct 1 gives 7.
                        LinRcv = ((LinVal2[3].Str_Num_Val()) + ((Grid1.get_TextMatrix(Era2, 5)).Str_Num_Val()) * Fct).ToString();

                        // Any line with a nonzero remainder (linqty minus rcvdte minus cancel)
                        // sets this flag, which blocks the close-on-zero-quantities rule below. In
                        // the example above, linqty 10, rcvdte 7 and cancel 0 leave 3, so the flag
                        // is set.
                        if (((LinVal2[6].Str_Num_Val()) - (LinRcv.Str_Num_Val()) -
                             (LinVal2[5].Str_Num_Val())) != 0)
                        {
                            HasUnInvQty = true;
                        }

                        PoExtClc += ((LinRcv.Str_Num_Val()) * (LinVal2[4].Str_Num_Val())).Rnd_Num(2);
                        // Same remainder, priced at the grid's column 6 price. Continuing the
                        // example, 3 times 5.00 adds 15.00 to the open balance.
                        PoExtCst += (((LinVal2[6].Str_Num_Val()) -
                                    (LinRcv.Str_Num_Val()) - (LinVal2[5].Str_Num_Val())) *
                                    (Grid1.get_TextMatrix(Era2, 6)).Str_Num_Val()).Rnd_Num(2);

                        lngStr = "Select rcvdte from pcorln where recnum = " +
                                    (LinVal2[1].Str_Num_Val()).ToString() + " and linnum = " +
                                    (LinVal2[2].Str_Num_Val()).ToString();

                        MiddleMan.Dbs_Upd_Qry(transaction, lngStr, "rcvdte", LinRcv);
                    }
                } // end for
            } // end if ary2.Count > 0

            // A negative open balance, for example from over-billing, is stored as zero.
            if (PoExtCst < 0)
            {
                PoExtCst = 0;
            }

            // Tab-separated values line up one to one with the tab-separated field names in Chnge.
            QryFld = PoExtClc.ToString() + "\t" + PoExtCst.ToString();
            Chnge = "rcvdte\tpchbal";

            // Skipped when the PO has no lines, so the header totals are then left as they are.
            if (Clsd == -1)
            {
                MiddleMan.IsUpdatedField(transaction, "pchord", Chnge, QryFld, currentPO.ToString(), "Recnum", false);
            }

            // Closing rules apply only when posting (Fct 1). Any other Fct can only reopen the PO.
            if (Fct == 1)
            {
                // A balance below half a cent counts as fully billed. The PO is set to status 4
                // only if the MscTbl setting under this key holds the text "True".
                if (PoExtCst < 0.005m)
                {
                    CloMtd = "M6M6M1AutCls";
                    // The key is compared against dtanme padded to 150 characters and upper-cased,
                    // so it must be built the same way.
                    CloMtd = CloMtd.Str_Pad_Wrd(150, false).ToUpper();
                    LinClo = MiddleMan.GetField(transaction, "MscTbl", "DtaLin", CloMtd, "dtanme");

                    if (LinClo == "True")
                    {
                        MiddleMan.IsUpdatedField(transaction, "pchord", "status", "4", currentPO.ToString(), "Recnum", false);
                    }
                }

                // A second, separately configured rule sets status 4 when every line has zero
                // remaining quantity, whatever the open balance. It also fires when no grid row
                // matched any PO line, because the flag then stays false.
                if (!HasUnInvQty)
                {
                    CloMtd = "M6M6M1AutClsQuantitiesEqualZero";
                    CloMtd = CloMtd.Str_Pad_Wrd(150, false).ToUpper();
                    LinClo = MiddleMan.GetField(transaction, "MscTbl", "DtaLin", CloMtd, "dtanme");

                    if (LinClo == "True")
                    {
                        MiddleMan.IsUpdatedField(transaction, "pchord", "status", "4", currentPO.ToString(), "Recnum", false);
                    }
                }
            }
            else
            {
                // While reversing, any remaining open balance puts the PO back to status 1.
                if (PoExtCst > 0)
                {
                    MiddleMan.IsUpdatedField(transaction, "pchord", "status", "1", currentPO.ToString(), "Recnum", false);
                }
            }
        }

        /// <summary>
        /// Recalculates totals with no specific rows marked for recalculation.
        /// </summary>
        private void Dsp_Ttl(Connection connection)
        {
            Dsp_Ttl(connection, new List<int>());
        }

        /// <summary>
        /// Refreshes the invoice totals. Records with a zero Text1[0] value, and voids, go through
        /// a full Ttl_Clc with the given rows and stop there. Otherwise Ttl_Clc runs only when box
        /// 24 or 26 shows the default window colour, and box 32 is then refreshed.
        /// </summary>
        private void Dsp_Ttl(Connection connection, List<int> recalcRows)
        {
            decimal retstore = 0;

            // The early return also skips the box 32 update at the end.
            if ((Text1[0].Text).Str_Num_Val() == 0 ||
                (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0))
            {
                Ttl_Clc(connection, recalcRows);

                return;
            }

            if (Text1[26].BackColor.Equals(SystemColors.Window) ||
                Text1[24].BackColor.Equals(SystemColors.Window))
            {
                // This path does not pass recalcRows on, so any rows the caller named are not used
                // here.
                Ttl_Clc(connection);
            }

            // Only for PayInvCmb[1] list values below 4, box 32 is set to box 27 minus box 20 and
            // formatted as currency.
            if (ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) < 4)
            {
                retstore = Text1[27].Text.Str_Num_Val() - Text1[20].Text.Str_Num_Val();
                Text1[32].Text = retstore.Str_Fmt_Cur();
            }
        }

        #endregion Private

        #region Private

        /// <summary>
        /// Imp_Pch
        /// </summary>
        public bool Imp_Pch()
        {
            // Runs a full import that refreshes the header fields as well as the grid.
            return Imp_Pch(false);
        }

        /// <summary>
        /// Finds the PO whose number is in Text1[3] with status below 4, then loads its header into
        /// the form and its lines into Grid1. Returns false when no PO is found, when vendor or job
        /// checks fail, or when the job is not allowed. With refreshGridOnly true, the header boxes
        /// are kept and only the grid is cleared and rebuilt.
        /// </summary>
        public bool Imp_Pch(bool refreshGridOnly)
        {
            // The connection is disposed on every return path, including the early returns on
            // failed checks.
            using (Connection transaction = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Era = 0;
                string Era1 = string.Empty;
                int inc2 = 0;
                string retstore = string.Empty;
                string lngStr = string.Empty;
                string lngStr2 = string.Empty;
                decimal Dcm = 0;
                decimal Dcm2 = 0;
                var SB = new System.Text.StringBuilder();
                string LinVndClm = string.Empty;
                string LinJobClm = string.Empty;
                string LinPhsClm = string.Empty;
                string LinDscrp = string.Empty;
                string LinStsClm = string.Empty;
                string LinVnd = string.Empty;
                string LinJob = string.Empty;
                string LinPhs = string.Empty;
                string LinDsc = string.Empty;
                string LinSts = string.Empty;
                int LinTyp = 0;
                string LinNme = string.Empty;
                string LinVal = string.Empty;
                string LinVal1 = string.Empty;
                string[] LinVal2 = new string[18];
                bool PoFound = false;

                // True only when a saved invoice is being voided and replaced.
                bool isVoidingInvoice = _payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0;

                // PORec is shared with SavePOLines and Fnd_Ord returns 0 when no PO is found, so a
                // failed lookup also clears the PO held by the form.
                PORec = Fnd_Ord(transaction, 4);

                if (PORec > 0)
                {
                    PoFound = true;
                    RefreshGridFromPO.Enabled = true;
                    Text1[4].Text = string.Empty;
                    Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                    // The result is one tab-separated string. Each Str_Nxt_Str call below removes
                    // the next field in the listed order, so no call may be skipped or reordered.
                    LinStsClm = MiddleMan.GetField(transaction, "pchord", "vndnum,jobnum,phsnum,dscrpt,status,pchbal,taxdst",
                                    PORec.ToString(), "recnum");

                    LinVnd = MBString.Str_Nxt_Str(1, ref LinStsClm, "\t");
                    LinJob = MBString.Str_Nxt_Str(1, ref LinStsClm, "\t");
                    LinPhs = MBString.Str_Nxt_Str(1, ref LinStsClm, "\t");

                    // When an invoice with payments is replaced, the new PO must have the same
                    // vendor number as the one in Text1[5].
                    if (isVoidingInvoice
                        && hasPayments)
                    {
                        //Ticket 109156
                        if (LinVnd.Str_Num_Val() != (Text1[5].Text).Str_Num_Val())
                        {
                            MBMessageBox.mbMsgBox("Unable to change to the selected PO because it is for a different vendor. Changing vendors on an invoice is not allowed when payments have already been made.");
                            return false;
                        }
                    }

                    // Users under job-level security cannot import a PO whose job they cannot
                    // access.
                    if (GlobalConstants.UserSubjectToJobLevelSecurity &&
                        !JobSecurity.HasAccessToJobRecord(LinJob.Str_Num_Val()))
                    {
                        MBMessageBox.mbMsgBox("You don't have security access rights to the Job on this PO.");
                        return false;
                    }

                    // Text1[7] receives the description only on a full import, but the field must
                    // still be consumed when refreshing to keep the following fields aligned.
                    if (!refreshGridOnly)
                    {
                        Text1[7].Text = MBString.Str_Nxt_Str(1, ref LinStsClm, "\t");
                    }
                    else
                    {
                        MBString.Str_Nxt_Str(1, ref LinStsClm, "\t");
                    }
                    // The PO status goes into LinTyp, and later values 2 and 3 raise the review
                    // and dispute warnings.
                    LinTyp = (int)(MBString.Str_Nxt_Str(1, ref LinStsClm, "\t")).Str_Num_Val();
                    POBal = ((MBString.Str_Nxt_Str(1, ref LinStsClm, "\t")).Str_Num_Val());
                    TaxDist = ((MBString.Str_Nxt_Str(1, ref LinStsClm, "\t")).Str_Num_Val());

                    if (!refreshGridOnly)
                    {
                        // Vendor fields are filled only when the PO has a vendor. Vendor defaults
                        // and validation then run, and the PO's ordtrm replaces DueTerm only if it
                        // is non-empty.
                        if (LinVnd != "")
                        {
                            LinDsc = MiddleMan.GetField(transaction, "actpay", "vndnme", LinVnd, "recnum");
                            Text1[5].Text = LinVnd + " - " + LinDsc;
                            Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                            mEntDtaVendorNum = (Text1[5].Text).Str_Num_Val();
                            GetVndDft(transaction);

                            ValidateVendor(transaction);

                            //save current invoice date
                            LinNme = Text1[2].Text;
                            LinJobClm = MiddleMan.GetField(transaction, "pchord", "ordtrm", PORec.ToString(), "recnum");

                            if (LinJobClm != "")
                            {
                                DueTerm = LinJobClm;
                            }
                        }
                        if (LinJob != "")
                        {
                            LinDscrp = MiddleMan.GetField(transaction, "actrec", "jobnme", LinJob, "recnum");
                            Text1[6].Text = LinJob + " - " + LinDscrp;
                            Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        }
                        else
                        {
                            Text1[6].Text = "";
                            Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        }
                        // Job defaults are applied even when the PO has no job and the job box was
                        // just cleared.
                        Get_Job_Defaults(transaction);

                        if (LinPhs != "")
                        {
                            var param2 = new Dictionary<string, string>();
                            param2.Add("phsnum", LinPhs);
                            param2.Add("recnum", LinJob);

                            // Phase names are keyed by both the phase number and the job record
                            // number.
                            LinSts = MiddleMan.GetField(transaction, "jobphs", "phsnme", param2);
                            Text1[8].Text = LinPhs.Trim() + " - " + LinSts;
                            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        }
                        else
                        {
                            Text1[8].Text = "";
                            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        }
                    }
                    else
                    {
                        // On refresh the old grid rows are removed first, because the new lines
                        // are written from row 1 over an empty grid.
                        GridManager.Clr_Grd(Grid1);
                        DisplayGridCellOverride(true);
                    }

                    // taxablePOLines is rebuilt below from the new PO's lines, so the old entries
                    // must be dropped first.
                    taxablePOLines.Clear();
                    int linnum = 0;
                    // The loop reads columns 1 to 17 by index in this select order. Indices 12 and
                    // 13 (cstcde, csttyp) are not used below.
                    lngStr = "Select prtnum,prtdsc,alpnum,untdsc,linqty,rcvdte," +
                            "cancel,invloc,linprc,lgract,subact,cstcde,csttyp,gstsbj," +
                            "pstsbj,hstsbj,taxabl From pcorln Where RecNum = " + PORec.ToString() +
                            " Order By pcorln.linnum";

                    LinVal2 = new string[18];

                    RowData rowData = MiddleMan_Extensions.ReadData(transaction, lngStr);
                    List<string> ary2 = rowData.GetFieldData();
                    foreach (string ary in ary2)
                    {
                        // linnum counts rows from 1 in read order, which matches the grid row each
                        // line lands on.
                        linnum++;
                        LinVal2 = ary.ConvertToStringArray();
                        SB.Append(LinVal2[1] + "\t");
                        SB.Append(LinVal2[2] + "\t");
                        SB.Append(LinVal2[3] + "\t");
                        SB.Append(LinVal2[4] + "\t");

                        // Remaining quantity is linqty minus rcvdte minus cancel. For example, 10
                        // minus 7 minus 0 gives 3, shown as 3.0000, and a zero remainder leaves
                        // the cell blank.
                        Dcm = (LinVal2[5].Str_Num_Val() - LinVal2[6].Str_Num_Val() - LinVal2[7].Str_Num_Val());

                        if (Dcm != 0)
                        {
                            SB.Append(Dcm.ToString("###,###,##0.0000") + "\t");
                        }
                        else
                        {
                            SB.Append("\t");
                        }
                        SB.Append(LinVal2[9] + "\t");

                        // Extension rounds half away from zero. For example, 3 times 1.255 gives
                        // 3.765, which becomes 3.77.
                        Dcm2 = Math.Round((Dcm * (LinVal2[9].Str_Num_Val())), 2, MidpointRounding.AwayFromZero);
                        SB.Append(Dcm2.ToString("###,###,##0.00") + "\t");

                        // The columns appended between the extension and the account depend on the
                        // product edition. GoldMine adds six empty ones, ContractorPM adds six
                        // with values, and any other edition adds none, which shifts the later
                        // columns.
                        if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.GoldMine)
                        {
                            SB.Append("\t"); //cEntry
                            SB.Append("\t"); // cQBook
                            SB.Append("\t"); // cImpBatch
                            SB.Append("\t"); // cBudget
                            SB.Append("\t"); // cChgOrd
                            SB.Append("\t"); // cPhsTyp

                            // Records the 1-based row of each line whose taxabl flag is Y.
                            if (LinVal2[17].ToUpper() == "Y")
                            {
                                taxablePOLines.Add(linnum);
                            }
                        }
                        else if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.ContractorPM)
                        {
                            // ContractorPM fills cQBook with the extension and cImpBatch with the
                            // Text1[60] value.
                            SB.Append("\t"); // cEntry
                            SB.Append(Dcm2.ToString("###,###,#0.00") + "\t"); // cQBook
                            SB.Append(Text1[60].Text + "\t"); // cImpBatch
                            SB.Append("\t"); // cBudget
                            SB.Append("\t"); // cChgOrd
                            SB.Append("\t"); // cPhsTyp
                        }

                        // Account, subaccount and location cells show the code followed by its
                        // looked-up name, or stay blank when the PO line has no code.
                        if (LinVal2[10] != "")
                        {
                            LinNme = MiddleMan.GetField(transaction, "lgract", "shtnme", LinVal2[10], "recnum");
                            SB.Append(LinVal2[10] + " - " + LinNme + "\t");
                        }
                        else
                        {
                            SB.Append("\t");
                        }
                        if (LinVal2[11] != "")
                        {
                            // Subaccount names are keyed by both the subaccount number and the
                            // account from index 10.
                            var param1 = new Dictionary<string, string>();
                            param1.Add("recnum", LinVal2[11]);
                            param1.Add("ctract", LinVal2[10]);

                            LinVal = MiddleMan.GetField(transaction, "lgrsub", "shtnme", param1);
                            SB.Append(LinVal2[11].Trim() + " - " + LinVal + "\t");
                        }
                        else
                        {
                            SB.Append("\t");
                        }
                        if (LinVal2[8] != "")
                        {
                            LinDsc = MiddleMan.GetField(transaction, "invloc", "locnme", LinVal2[8], "recnum");
                            SB.Append(LinVal2[8] + " - " + LinDsc + "\t");
                        }
                        else
                        {
                            SB.Append("\t");
                        }
                        // The remaining cells interleave blank columns with the three tax-flag
                        // values at indices 14, 15 and 16. A carriage return ends each row.
                        SB.Append("\t");
                        SB.Append("\t");
                        SB.Append(LinVal2[14] + "\t");
                        SB.Append("\t");
                        SB.Append(LinVal2[15] + "\t");
                        SB.Append("\t");
                        SB.Append(LinVal2[16] + "\r");
                        Era++;
                    }

                    // Writes the whole tab and carriage-return block into Grid1 in one call,
                    // beginning at row 1.
                    GridManager.Grd_Put(Grid1, 1, 0, 1, 0, SB.ToString());

                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.GoldMine)
                    {
                        // For GoldMine, a PO with a nonzero taxdst gets an extra sales-tax row
                        // just after the last imported line, at row Era + 1.
                        if (TaxDist > 0)
                        {
                            // A row is added only when the grid has no spare row after the
                            // imported lines.
                            if (Era + 1 > Grid1.Rows - 1)
                            {
                                GridManager.Grd_Add(Grid1);
                            }

                            LedgerSetup.GetLedgerSetUp(transaction, ref LedgerProps.LgrDed, ref LedgerProps.FiscalYearEnd, ref LedgerProps.DefaultPeriod, ref LedgerProps.VerifyPeriod, ref LedgerProps.LgrLow, ref LedgerProps.LgrHgh, ref LedgerProps.LowLgr, ref LedgerProps.HghLgr, ref LedgerProps.POTaxSub, ref LedgerProps.DirCostSub, ref LedgerProps.OvrCstSub, ref LedgerProps.RequireCostTypeOnExpenseAccount, ref LedgerProps.UseTaxPayable, ref LedgerProps.UseTaxWIP, ref LedgerProps.UseTaxDirectCost, ref LedgerProps.UseTaxOverheadCost, ref LedgerProps.UseTaxEquipmentCost, ref LedgerProps.RequireUseTaxExpensePostingAccounts);
                            // The sales-tax row gets a fixed description and a quantity of 1.
                            Grid1.set_TextMatrix(Era + 1, 2, "Sales Tax");
                            Grid1.set_TextMatrix(Era + 1, 5, "1.0000");
                            // The account in the first line's column 14 decides where the tax row
                            // posts.
                            decimal expType = (Grid1.get_TextMatrix(1, 14)).Str_Num_Val();
                            // When that account equals LgrDed[3] and LgrDed[22] is set, the tax
                            // row posts to LgrDed[22] and, when POTaxSub is set, to that
                            // subaccount. If LgrDed[22] is not set, columns 14 and 15 stay blank.
                            if (expType > 0 && expType == LedgerProps.LgrDed[3])
                            {
                                if (LedgerProps.LgrDed[22] > 0)
                                {
                                    //revise so that the the taxpayable column contains the tax account rather than the rebate
                                    //if the cost type (setup in GL setup) indicates that a payable amount should be recorded
                                    Grid1.set_TextMatrix(Era + 1, 14, LedgerProps.LgrDed[22] + " - " + MiddleMan.GetField(transaction, "lgract", "shtnme", (LedgerProps.LgrDed[22].ToString()), "recnum"));
                                    if (LedgerProps.POTaxSub > 0)
                                    {
                                        var wParam = new Dictionary<string, string>();
                                        wParam.Add("recnum", LedgerProps.POTaxSub.ToString());
                                        wParam.Add("ctract", (LedgerProps.LgrDed[22]).ToString());
                                        Grid1.set_TextMatrix(Era + 1, 15, LedgerProps.POTaxSub + " - " + MiddleMan.GetField(transaction, "lgrsub", "shtnme", wParam));
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise the tax row takes the first line's account and
                                // subaccount.
                                Grid1.set_TextMatrix(Era + 1, 14, Grid1.get_TextMatrix(1, 14));
                                Grid1.set_TextMatrix(Era + 1, 15, Grid1.get_TextMatrix(1, 15));
                            }
                        }
                        // Reset on every GoldMine import, whether or not a tax row was added.
                        blnSkipSalesTax = false;
                    }

                    // Totals are computed only after the grid and tax row are complete.
                    Dsp_Ttl(transaction);
                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.GoldMine && !Mnu_POSalesTax.Checked)
                    {
                        // Sales_Tax_Row returns 0 when there is no tax row.
                        inc2 = Sales_Tax_Row();
                        if (inc2 > 0)
                        {
                            // A negative Text1[25] flips the tax row's quantity to -1 so the tax
                            // follows the sign of that value.
                            if ((Text1[25].Text).Str_Num_Val() < 0)
                            {
                                Grid1.set_TextMatrix(inc2, 5, "-1.0000");
                            }
                        }
                    }

                    // The duplicate-invoice check and the status warnings below run on both full
                    // and grid-only imports.
                    WarnedOnDuplicateInvoice(transaction);
                    switch (LinTyp)
                    {
                        case 2:
                            MBMessageBox.mbMsgBox("Warning: The Purchase Order being invoiced is under review!");
                            break;
                        case 3:
                            MBMessageBox.mbMsgBox("Warning: The Purchase Order being invoiced is under dispute!");
                            break;
                        default:
                            break;
                    }
                    // After a full import, focus goes to the first empty header box: the job, then
                    // the phase if its UsrSkp is 0, otherwise the description. A grid-only refresh
                    // focuses the grid.
                    if (!refreshGridOnly)
                    {
                        CheckForExpiredVendorCertificates(transaction);

                        if (LinJob.Length == 0)
                        {
                            FormManager.Frm_Set_Fcs(Text1[6]);
                        }
                        else if (LinPhs.Length == 0)
                        {
                            string fieldName = Text1[8].DataField;
                            var prop = MiddleMan.Dbs_Get_Prp_New(fieldName);
                            if (prop.UsrSkp == 0)
                            {
                                FormManager.Frm_Set_Fcs(Text1[8]);
                            }
                            else
                            {
                                FormManager.Frm_Set_Fcs(Text1[7]);
                            }
                        }
                        else
                        {
                            FormManager.Frm_Set_Fcs(Text1[7]);
                        }

                        // Called directly so the grid's cell-entry handling runs for the current
                        // cell after loading.
                        Grid1_EnterCell(Grid1, new EventArgs());
                    }
                    else
                    {
                        FormManager.Frm_Set_Fcs(Grid1);
                    }
                }
                else
                {
                    // Fnd_Ord only matches status below 4, so a closed PO gives this message even
                    // though it exists.
                    MBMessageBox.mbMsgBox("Purchase order closed or not found! (Re-open status to continue applying invoices if the purchase order is closed.)");
                    PoFound = false;
                    RefreshGridFromPO.Enabled = false;
                }

                // False when the PO was not found. The check failures above return false before
                // reaching here.
                return PoFound;
            } //using
        }

        //Searching for the record of a particular purchase order
        public decimal Fnd_Ord(Connection connection, int Sts)
        {
            // Returns the recnum of the first pchord row whose upper-cased OrdNum matches Text1[3]
            // and whose Status is below Sts. It returns 0 when the box is empty or no row matches.
            decimal retstore = 0;

            string lngStr = string.Empty;
            string lngStr1 = string.Empty;
            string OrdRef = string.Empty;

            if (Text1[3].Text != "")
            {
                // The order reference is trimmed, cut to 20 characters and upper-cased, then
                // padded to 20 to match the stored form. For example, " po-17 " becomes PO-17
                // followed by 15 spaces.
                OrdRef = (Text1[3].Text.Trim().Substring(0, Math.Min(Text1[3].Text.Trim().Length, 20))).ToUpper();
                OrdRef = OrdRef.Str_Pad_Wrd(20, false);
                // Single quotes are doubled so the reference can sit inside a SQL string literal.
                lngStr1 = "Select recnum From pchord Where Ucase$(OrdNum) = '" + OrdRef.Replace("'", "''") + " ' And Status < " +
                        Sts.ToString();
                string[] Vals = new string[2];
                string[] ary1 = new string[2];
                int[] NxtClr = new int[2];

                var isDontReadEmptyFieldsAsNull = true;
                var isRefreshCache = false;
                RowData rowData = MiddleMan_Extensions.ReadData(connection, lngStr1, isDontReadEmptyFieldsAsNull, isRefreshCache);
                List<string> ary0 = rowData.GetFieldData();
                if (ary0.Count > 0)
                {
                    foreach (string ary in ary0)
                    {
                        ary1 = ary.ConvertToStringArray();
                        // Only the first matching row is used, and index 1 holds its recnum.
                        retstore = ary1[1].Str_Num_Val();
                        break;
                    }
                }
            }

            return retstore;
        }

        #region Control Events

        /// <summary>
        /// Only shutdown, Task Manager and user closes prompt about unsaved changes. Other close
        /// reasons close without asking.
        /// </summary>
        private void Frm4_2_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            CloseReason Cncel = eventArgs.CloseReason;

            if (Cncel == CloseReason.WindowsShutDown ||
                Cncel == CloseReason.TaskManagerClosing ||
                Cncel == CloseReason.UserClosing)
            {
                // A Yes answer saves and still cancels the close if the record remains changed,
                // for example when the save fails validation. Cancel keeps the form open, and any
                // other answer closes without saving.
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 6: // Yes
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (IsRecordChanged() == 0)
                        {
                            //Normal
                        }
                        else
                        {
                            eventArgs.Cancel = true;
                        }
                        return;
                    case 2: // Cancel
                        eventArgs.Cancel = true;

                        return;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Rescrolls the grid, docks or closes the custom-fields window, compresses the layout and
        /// rebuilds the window title for the new width.
        /// </summary>
        private void Frm4_2_Resize(object eventSender, EventArgs eventArgs)
        {
            //if the resize event is initiated by Set_Sze() during form loading,
            //the grid is blank and the following event will throw away the table
            if (isInitializingComponent)
            {
                return;
            }

            // Redraw is off while the grid is rescrolled so it is painted once at the end.
            Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;

            // Let the UDF window know whether the parent form is maximized.
            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

            // A docked custom-fields window is closed and its docking cleared when the form is
            // maximized. Otherwise it is placed against the form's right edge and kept no taller
            // than the form.
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                        customFields = null;

                        _udfMan.SaveDocking(false);
                    }
                }
                else if (customFields != null)
                {
                    customFields.Left = Left + Width;
                    customFields.Top = Top;

                    if (customFields.Height > Height)
                    {
                        customFields.Height = Height;
                    }
                }
            }

            CompressTheForm();

            // The caption is rebuilt from formBasicCaption for the new width.
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// Keeps a visible docked custom-fields window against the form's right edge whenever the
        /// form moves.
        /// </summary>
        private void Frm4_2_LocationChanged(object eventSender, EventArgs eventArgs)
        {
            // Moves during initialization or before load finishes are ignored.
            if (isInitializingComponent || !HasLoaded)
            {
                return;
            }

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = Left + Width;
                customFields.Top = Top;
            }
        }

        #endregion Control Events

        #endregion Private

        #endregion Methods
    }
}
