/*
 * Splits tax posting amounts for a holdback bill across that bill's cost distributions, and
 * manages the Canadian sales tax fields, grid columns and history menus of the invoice form. The
 * job and equipment paths work the same way. They parse tab-separated posting lines and total the
 * amounts per related invoice for chosen ledger account types. Each invoice's total is then
 * prorated over its job or equipment cost records, and the rows are loaded into the PayCst or
 * PayEqp grid only when the whole amount was placed. HideRITC sets taxSetupHasRecaptureRate, which
 * SetupForQST and SetTaxAmountColumnsVisible read, so it must run before them. The rate fields
 * gstRate, pstRate, hstRate, ritcRate and isPstCompounded are shared state, filled from a tax code
 * before CalculateSalesTaxOnLines uses them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Dbr.Classes;
using ZalriRix.MasterBuilder.Dbr.Form;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Voyager.AP;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using VBExt.Data;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;
using System.Windows.Forms.DataVisualization.Charting;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.UIManagement.Extensions;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement.SecurityManagement;
using ZalriRix.Voyager.AP.BusinessLogic;
using ZalriRix.Voyager.AP.BusinessObjects;
using ZalriRix.Voyager.AP.DataAccess;
using ZalriRix.Voyager.AP.Middleware;
using ZalriRix.Voyager.AP.Constants;
using ZalriRix.ApplicationInitialization;
using ZalriRix.Voyager.AP.BusinessLogic.Enums;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_2 : VbxForm
	{
        #region Implementation

        /// <summary>
        /// Rebuilds the job cost distribution from the posting lines. It totals qualifying amounts
        /// per invoice and prorates each total over that invoice's job cost records by cost share.
        /// It overwrites the PayCst grid only when the prorated sum equals the full total and is
        /// non-zero; otherwise the form is left untouched.
        /// </summary>
        private void AddJobCostsToHoldbackBill(RENBEREN.SQL.Connection connection, List<string> holdbackBillPSTPostingLines)
        {
            // Key is the related invoice record number; value is the running sum of qualifying
            // posting amounts for that invoice.
            Dictionary<decimal, decimal> relatedInvoiceRecordNumbers = new Dictionary<decimal, decimal>();

            foreach (string line in holdbackBillPSTPostingLines)
            {
                // A foreach iteration variable cannot be passed by ref, so Str_Nxt_Stx consumes
                // this copy one tab-separated field per call.
                string dummyLine = line;

                // Posting line fields in order: invoice record number, amount, ledger account
                // number. Any further fields are ignored.
                decimal relatedInvoiceRecordNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dummyLine, MBString.TAB));
                decimal amount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dummyLine, MBString.TAB));
                decimal ledgerActNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dummyLine, MBString.TAB));

                // One database lookup per posting line, reading the ledger account's type by its
                // record number.
                int actType = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "LgrAct", "acttyp", ledgerActNumber.ToString(), "Recnum"));

                // Only account types 13 and 3 count toward the job distribution; the equipment
                // path uses type 14 instead.
                if (actType == 13 || actType == 3)
                {
                    decimal existingAmount = 0;
                    // Repeated invoices accumulate, e.g. two lines for invoice 500 of 4.00 and
                    // 6.00 leave 500 → 10.00.
                    if (relatedInvoiceRecordNumbers.TryGetValue(relatedInvoiceRecordNumber, out existingAmount))
                    {
                        existingAmount += amount;
                        relatedInvoiceRecordNumbers[relatedInvoiceRecordNumber] = existingAmount;
                    }
                    else
                    {
                        relatedInvoiceRecordNumbers.Add(relatedInvoiceRecordNumber, amount);
                    }
                }
            }

            // This grand total is the target that the prorated amounts must match exactly before
            // the grid is replaced.
            decimal totalPSTForInvoiceLines = 0;
            foreach (KeyValuePair<decimal, decimal> pair in relatedInvoiceRecordNumbers)
            {
                totalPSTForInvoiceLines += pair.Value;
            }

            List<string> additionalHoldbackPSTLines = new List<string>();

            // Sums every prorated amount over all invoices, including the rounding remainders
            // added below, for comparison against totalPSTForInvoiceLines.
            decimal totalProratedPST = 0;
            foreach (KeyValuePair<decimal, decimal> pair in relatedInvoiceRecordNumbers)
            {
                decimal relatedInvoiceRecordNumber = pair.Key;

                //Only do this if all the invoice lines had a hold back and PST amount
                if (AllInvoiceLinesHaveHoldbackAndPST(connection, relatedInvoiceRecordNumber))
                {
                    decimal pstAmountForThisInvoice = pair.Value;

                    decimal remainingPSTForInvoice = pstAmountForThisInvoice;
                    decimal totalJobCostForInvoice = decimal.Zero;
                    // Returns the invoice's job cost lines keyed by record number, and their
                    // summed cost amount through the out parameter.
                    Dictionary<decimal, string> jobCosts = GetJobCostsForInvoice(connection, pair.Key, out totalJobCostForInvoice);

                    foreach (var job in jobCosts)
                    {
                        string jobCost = job.Value;

                        string wrkOrd = MBString.Str_Nxt_Stx(ref jobCost, MBString.TAB);
                        string job_nmb = MBString.Str_Nxt_Stx(ref jobCost, MBString.TAB);
                        // The description prefix depends only on whether Text1[61] holds any text
                        // at all.
                        string descriptionWithPrefix = Text1[61].Text.Length > 0 ? "RITC for " : "PST for ";
                        descriptionWithPrefix += MBString.Str_Nxt_Stx(ref jobCost, MBString.TAB);
                        string phase = MBString.Str_Nxt_Stx(ref jobCost, MBString.TAB);
                        string costCode = MBString.Str_Nxt_Stx(ref jobCost, MBString.TAB);
                        string costType = MBString.Str_Nxt_Stx(ref jobCost, MBString.TAB);
                        decimal jobAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref jobCost, MBString.TAB));

                        // Share of the invoice's cost. With costs 100 and 200 and a tax of 10.00,
                        // the shares are 1/3 and 2/3, giving 3.33 and 6.67.
                        decimal percentOfInvoice = jobAmount / totalJobCostForInvoice;
                        // Rounding to cents can leave the line total off from the invoice's tax,
                        // e.g. three equal costs against 10.00 give 3.33 each, 9.99 in all,
                        // leaving a remainder of 0.01.
                        decimal proratedAmount = Math.Round(pstAmountForThisInvoice * percentOfInvoice, 2, MidpointRounding.AwayFromZero);
                        totalProratedPST += proratedAmount;
                        remainingPSTForInvoice -= proratedAmount;
                        additionalHoldbackPSTLines.Add(pair.Key + MBString.TAB + wrkOrd + MBString.TAB + job_nmb + MBString.TAB + descriptionWithPrefix + MBString.TAB + phase + MBString.TAB + costCode + MBString.TAB + costType + MBString.TAB + MBString.Str_Fmt_Num(proratedAmount));
                    }

                    // The remainder can also be negative: two equal costs against 0.01 round to
                    // 0.01 each, so the remainder is −0.01. If the invoice has no cost lines, the
                    // whole amount remains, no line matches, and the totals will not agree.
                    if (remainingPSTForInvoice != decimal.Zero)
                    {
                        //If there is a remaining amount add it to the first line for this invoice
                        for (int i = 0; i < additionalHoldbackPSTLines.Count; i++)
                        {
                            // Lines are appended invoice by invoice, so the first line carrying
                            // this record number is the first one added for this invoice.
                            string addedPSTLine = additionalHoldbackPSTLines[i];

                            decimal invoiceRecordNumberOnLine = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB));
                            if (invoiceRecordNumberOnLine == relatedInvoiceRecordNumber)
                            {
                                // Fields are read back and written out in the same positional
                                // order, so every field keeps its place whatever the variable
                                // names say.
                                string line_wro = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_job = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_phs = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_cst = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_typ = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_des = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);

                                decimal line_amt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB));

                                line_amt += remainingPSTForInvoice;
                                // Keeps the running total in step with the adjusted line, so a
                                // fully distributed invoice contributes exactly its tax amount.
                                totalProratedPST += remainingPSTForInvoice;

                                additionalHoldbackPSTLines[i] = invoiceRecordNumberOnLine + MBString.TAB + line_wro + MBString.TAB + line_job + MBString.TAB + line_phs + MBString.TAB + line_cst + MBString.TAB + line_typ + MBString.TAB + line_des + MBString.TAB + MBString.Str_Fmt_Num(line_amt);

                                break;
                            }
                        }
                    }
                }
            }

            //Only perform this drastic of an operation if we were able to prorate all of the PST on the job line to the holdback lines
            if (totalProratedPST != decimal.Zero && totalProratedPST == totalPSTForInvoiceLines)
            {
                // An invoice skipped by the holdback/PST check leaves the prorated total short of
                // the target, so the grid is only replaced when every qualifying invoice was
                // distributed.
                if (this.PayCst != null)
                {
                    this.PayCst.Tag = "";
                    //Clear the job cost grid and reset the boolean.
                    FormManager.Frm_Clr_Frm(this.PayCst, ref this.Changes);
                    this.PayCst.Visible = false;
                    this.PayCst.hasRetrievedDefaults = false;
                }
                // Drops the leading invoice record number from each line and joins the rows with
                // CR, so the grid text has one row per line and ends in a CR.
                string pstForHoldbackBill = string.Empty;
                foreach (string jobCost in additionalHoldbackPSTLines)
                {
                    string theLine = jobCost;
                    string invoiceRecordNumberThrow = MBString.Str_Nxt_Stx(ref theLine, MBString.TAB);
                    pstForHoldbackBill += theLine + MBString.CR;
                }
                GridManager.Grd_Put(this.PayCst.Grid1, 1, 0, 2, 0, pstForHoldbackBill);
                // Both labels show the target total, which the guard makes equal to the grid's
                // sum; e.g. 1234.5 is shown as "1,234.50".
                this.PayCst.lbl_LgrTotal.Text = totalPSTForInvoiceLines.ToString("###,###,##0.00");
                this.PayCst.lbl_CostTotal.Text = totalPSTForInvoiceLines.ToString("###,###,##0.00");
            }
        }

        /// <summary>
        /// Returns true only when no matching invoice line with a positive account number has a
        /// zero tax amount or a zero holdback amount. An invoice with no such lines also returns
        /// true.
        /// </summary>
        private bool AllInvoiceLinesHaveHoldbackAndPST(RENBEREN.SQL.Connection connection, decimal relatedInvoiceRecordNumber)
        {
            bool allHaveHoldbackAndPSTAmounts = true;
            string sql1 = "apivln.pstamt,apivln.hldamt";
            string sql = "Select " + sql1;
            sql += " From apivln,acpinv,apivln inner join acpinv on apivln.recnum = acpinv.recnum where acpinv.recnum = " + relatedInvoiceRecordNumber.ToString() + " And apivln.actnum > 0";
            string[] rs = new string[3]; int[] ss = new int[3];

            RowData rd = MiddleMan_Extensions.ReadData(connection, sql);
            List<string> dataRows = rd.GetFieldData();

            foreach (string dr in dataRows)
            {
                rs = MBString.ConvertToStringArray(dr);

                // Converted row values start at index 1, so rs[1] is pstamt and rs[2] is hldamt.
                // Any single zero makes the result false; later rows cannot set it back.
                if (MBString.Str_Num_Val(rs[1]) == decimal.Zero || MBString.Str_Num_Val(rs[2]) == decimal.Zero)
                {
                    allHaveHoldbackAndPSTAmounts = false;
                }
            }

            return allHaveHoldbackAndPSTAmounts;
        }

        /// <summary>
        /// Reads the job cost records posted under the invoice's ledger record, in record number
        /// order. Each becomes a tab-separated display line, and their cost amounts are summed into
        /// totalJobCostForInvoice, which starts at zero.
        /// </summary>
        private Dictionary<decimal, string> GetJobCostsForInvoice(RENBEREN.SQL.Connection connection, decimal relatedInvoiceRecordNumber, out decimal totalJobCostForInvoice)
        {
            Dictionary<decimal, string> costLines = new Dictionary<decimal, string>();
            // Job cost records link to the invoice through its ledger record number, not the
            // invoice record number itself.
            decimal lgrRec = MBString.Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "lgrrec", relatedInvoiceRecordNumber.ToString(), "Recnum"));
            totalJobCostForInvoice = 0.0m;

            string sql2 = "jobcst.recnum,jobcst.wrkord,jobcst.jobnum,jobcst.dscrpt,jobcst.phsnum,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt";
            string sql = "Select " + sql2 + " from jobcst Where jobcst.lgrrec = " + lgrRec.ToString() + " Order By jobcst.recnum";
            string[] rs = new string[9]; int[] ss = new int[2];

            RowData rd = MiddleMan_Extensions.ReadData(connection, sql);
            List<string> dataRows = rd.GetFieldData();

            foreach (string dr in dataRows)
            {
                // Indexes follow the select list from 1: recnum, wrkord, jobnum, dscrpt, phsnum,
                // cstcde, csttyp, cstamt at 1 to 8.
                rs = MBString.ConvertToStringArray(dr);

                string job_num = MiddleMan.GetField(connection, "actrec", "jobnme", rs[3].ToString(), "recnum");
                string phaseDescription = string.Empty;
                decimal phaseNumber = MBString.Str_Num_Val(rs[5]);
                // The phase name is fetched by phase number and job number, and appended only when
                // the phase is positive and a name is found.
                if (phaseNumber > 0)
                {
                    Dictionary<string, string> sqlSearch = new Dictionary<string, string>();
                    sqlSearch.Add("phsnum", phaseNumber.ToString());
                    sqlSearch.Add("recnum", rs[3]);
                    phaseDescription = MiddleMan.GetField(connection, "jobphs", "phsnme", sqlSearch);
                    if (phaseDescription.Length > 0)
                    {
                        rs[5] = rs[5] + " - " + phaseDescription;
                    }
                }
                string cost_code = MiddleMan.GetField(connection, "cstcde", "cdenme", rs[6], "recnum");
                string cost_type = MiddleMan.GetField(connection, "csttyp", "typnme", rs[7], "recnum");
                // Seven fields in the order the caller parses them: work order, job with name,
                // description, phase, cost code with name, cost type with name, amount.
                string costLine = rs[2] + MBString.TAB + rs[3] + " - " + job_num + MBString.TAB + rs[4] + MBString.TAB + rs[5] + MBString.TAB + 
                    rs[6] + " - " + cost_code + MBString.TAB + rs[7] + " - " + cost_type + MBString.TAB + rs[8];

                totalJobCostForInvoice += MBString.Str_Num_Val(rs[8]);
                // Keyed by the job cost record number; the amount text stays last on the line for
                // the caller's proration.
                costLines.Add(MBString.Str_Num_Val(rs[1]), costLine);
            }

            return costLines;
        }

        /// <summary>
        /// Same flow as the job path, but it keeps only account type 14 and splits amounts over
        /// equipment cost records into the PayEqp grid. Its lines carry five fields after the
        /// invoice number: equipment, description, cost code, cost type and amount.
        /// </summary>
        private void AddEquipmentCostsToHoldbackBill(RENBEREN.SQL.Connection connection, List<string> holdbackBillPSTPostingLines)
        {
            Dictionary<decimal, decimal> relatedInvoiceRecordNumbers = new Dictionary<decimal, decimal>();

            foreach (string line in holdbackBillPSTPostingLines)
            {
                string dummyLine = line;

                decimal relatedInvoiceRecordNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dummyLine, MBString.TAB));
                decimal amount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dummyLine, MBString.TAB));
                decimal ledgerActNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref dummyLine, MBString.TAB));

                int actType = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "LgrAct", "acttyp", ledgerActNumber.ToString(), "Recnum"));

                if (actType == 14)
                {
                    decimal existingAmount = 0;
                    if (relatedInvoiceRecordNumbers.TryGetValue(relatedInvoiceRecordNumber, out existingAmount))
                    {
                        existingAmount += amount;
                        relatedInvoiceRecordNumbers[relatedInvoiceRecordNumber] = existingAmount;
                    }
                    else
                    {
                        relatedInvoiceRecordNumbers.Add(relatedInvoiceRecordNumber, amount);
                    }
                }
            }

            decimal totalPSTForInvoiceLines = 0;
            foreach (KeyValuePair<decimal, decimal> pair in relatedInvoiceRecordNumbers)
            {
                totalPSTForInvoiceLines += pair.Value;
            }

            List<string> additionalHoldbackPSTLines = new List<string>();

            decimal totalProratedPST = 0;
            foreach (KeyValuePair<decimal, decimal> pair in relatedInvoiceRecordNumbers)
            {
                decimal relatedInvoiceRecordNumber = pair.Key;

                //Only do this if all the invoice lines had a hold back and PST amount
                if (AllInvoiceLinesHaveHoldbackAndPST(connection, relatedInvoiceRecordNumber))
                {
                    decimal pstAmountForThisInvoice = pair.Value;

                    decimal remainingPSTForInvoice = pstAmountForThisInvoice;
                    decimal totalEquipmentCostForInvoice = decimal.Zero;
                    Dictionary<decimal, string> equipmentCosts = GetEquipmentCostsForInvoice(connection, pair.Key, out totalEquipmentCostForInvoice);

                    foreach (var job in equipmentCosts)
                    {
                        string equipmentCost = job.Value;

                        string eqp_num = MBString.Str_Nxt_Stx(ref equipmentCost, MBString.TAB);
                        // Same prefix rule as the job path: "RITC for " when Text1[61] has any
                        // text, otherwise "PST for ".
                        string descriptionWithPrefix = Text1[61].Text.Length > 0 ? "RITC for " : "PST for ";
                        descriptionWithPrefix += MBString.Str_Nxt_Stx(ref equipmentCost, MBString.TAB);
                        string costCode = MBString.Str_Nxt_Stx(ref equipmentCost, MBString.TAB);
                        string costType = MBString.Str_Nxt_Stx(ref equipmentCost, MBString.TAB);
                        decimal equipmentAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref equipmentCost, MBString.TAB));

                        // Share of the equipment cost total, rounded to cents; any rounding
                        // remainder is moved onto the invoice's first equipment line below.
                        decimal percentOfInvoice = equipmentAmount / totalEquipmentCostForInvoice;
                        decimal proratedAmount = Math.Round(pstAmountForThisInvoice * percentOfInvoice, 2, MidpointRounding.AwayFromZero);
                        totalProratedPST += proratedAmount;
                        remainingPSTForInvoice -= proratedAmount;
                        additionalHoldbackPSTLines.Add(pair.Key + MBString.TAB + eqp_num + MBString.TAB + descriptionWithPrefix + MBString.TAB + costCode + MBString.TAB + costType + MBString.TAB + MBString.Str_Fmt_Num(proratedAmount));
                    }

                    if (remainingPSTForInvoice != decimal.Zero)
                    {
                        //If there is a remaining amount add it to the first line for this invoice
                        for (int i = 0; i < additionalHoldbackPSTLines.Count; i++)
                        {
                            string addedPSTLine = additionalHoldbackPSTLines[i];

                            decimal invoiceRecordNumberOnLine = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB));
                            if (invoiceRecordNumberOnLine == relatedInvoiceRecordNumber)
                            {
                                // Read back and rewritten positionally in the order the line was
                                // built, so each field keeps its place.
                                string line_eqp = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_des = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_cst = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);
                                string line_typ = MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB);

                                decimal line_amt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref addedPSTLine, MBString.TAB));

                                line_amt += remainingPSTForInvoice;
                                totalProratedPST += remainingPSTForInvoice;

                                additionalHoldbackPSTLines[i] = invoiceRecordNumberOnLine + MBString.TAB + line_eqp + MBString.TAB + line_des + MBString.TAB +
                                    line_cst + MBString.TAB + line_typ + MBString.TAB + MBString.Str_Fmt_Num(line_amt);

                                break;
                            }
                        }
                    }
                }
            }

            //Only perform this drastic of an operation if we were able to prorate all of the PST on the job line to the holdback lines
            if (totalProratedPST != decimal.Zero && totalProratedPST == totalPSTForInvoiceLines)
            {
                // Replaces the equipment grid's contents only under the same full-distribution
                // guard as the job path.
                if (this.PayEqp != null)
                {
                    this.PayEqp.Tag = "";
                    //Clear the equipment cost grid and reset the boolean.
                    FormManager.Frm_Clr_Frm(this.PayEqp, ref this.Changes);
                    this.PayEqp.Visible = false;
                    this.PayEqp.hasRetrievedDefaults = false;
                }
                string pstForHoldbackBill = string.Empty;
                foreach (string jobCost in additionalHoldbackPSTLines)
                {
                    string theLine = jobCost;
                    string invoiceRecordNumberThrow = MBString.Str_Nxt_Stx(ref theLine, MBString.TAB);
                    pstForHoldbackBill += theLine + MBString.CR;
                }
                GridManager.Grd_Put(this.PayEqp.Grid1, 1, 0, 2, 0, pstForHoldbackBill);
                this.PayEqp.lbl_LgrTotal.Text = totalPSTForInvoiceLines.ToString("###,###,##0.00");
                this.PayEqp.lbl_TotalCost.Text = totalPSTForInvoiceLines.ToString("###,###,##0.00");
            }
        }

        /// <summary>
        /// Reads the equipment cost records for the invoice's ledger record in record number order,
        /// builds five-field display lines, and sums their amounts into
        /// totalEquipmentCostForInvoice.
        /// </summary>
        private Dictionary<decimal, string> GetEquipmentCostsForInvoice(RENBEREN.SQL.Connection connection, decimal relatedInvoiceRecordNumber, out decimal totalEquipmentCostForInvoice)
        {
            Dictionary<decimal, string> costLines = new Dictionary<decimal, string>();
            decimal lgrRec = MBString.Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "lgrrec", relatedInvoiceRecordNumber.ToString(), "Recnum"));
            totalEquipmentCostForInvoice = 0.0m;

            string sql2 = "eqpcst.recnum,eqpcst.eqpnum,eqpcst.dscrpt,eqpcst.cstcde,eqpcst.csttyp,eqpcst.cstamt";
            string sql = "Select " + sql2 + " from eqpcst Where eqpcst.lgrrec = " + lgrRec.ToString() + " Order By eqpcst.recnum";
            string[] rs = new string[7];

            RowData rd = MiddleMan_Extensions.ReadData(connection, sql);
            List<string> dataRows = rd.GetFieldData();

            foreach (string dr in dataRows)
            {
                // Indexes follow the select list from 1: recnum, eqpnum, dscrpt, cstcde, csttyp,
                // cstamt at 1 to 6.
                rs = MBString.ConvertToStringArray(dr);

                string eqp_num = string.Empty;
                string cost_code = string.Empty;
                string cost_type = string.Empty;

                eqp_num = MiddleMan.GetField(connection, "eqpmnt", "eqpnme", rs[3].ToString(), "recnum");
                cost_code = MiddleMan.GetField(connection, "cstcde", "cdenme", rs[4], "recnum");
                cost_type = MiddleMan.GetField(connection, "csttyp", "typnme", rs[5], "recnum");

                // Field order matches what AddEquipmentCostsToHoldbackBill parses: equipment,
                // description, cost code with name, cost type with name, amount.
                string costLine = rs[2] + " - " + eqp_num + MBString.TAB + rs[3] + MBString.TAB + rs[4] + " - " + cost_code + MBString.TAB +
                    rs[5] + " - " + cost_type + MBString.TAB + rs[6];

                totalEquipmentCostForInvoice += MBString.Str_Num_Val(rs[6]);
                costLines.Add(MBString.Str_Num_Val(rs[1]), costLine);
            }

            return costLines;
        }

        /// <summary>
        /// Loads the shared rate fields from the tax code in column 10 of the given grid row,
        /// replacing whatever rates were loaded before.
        /// </summary>
        private void SetCanadaTaxRatesFromLine(NorveTor.SQL.Connection connection, int row)
        {
            int taxcod = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 10));
            CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxcod, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded);
        }

        /// <summary>
        /// Sets taxSetupHasRecaptureRate when any tax setup record has a positive recapture rate.
        /// If none does, it hides Text1[61] and tags it "ND".
        /// </summary>
        private void HideRITC(NorveTor.SQL.Connection connection)
        {
            string sql2 = "recnum";
            string sql = "Select " + sql2 + " from ca_tax Where rcprte > 0";
            string[] rs = new string[2]; int[] ss = new int[2];
            string[] tx_rs = new string[2];

            RowData taxRD = MiddleMan_Extensions.ReadData(connection, sql);
            List<string> taxRows = taxRD.GetFieldData();

            if (taxRows.Count > 0)
            {
                // The flag is only ever set to true here; a true value from an earlier call stays
                // true.
                taxSetupHasRecaptureRate = true;
            }

            if (!taxSetupHasRecaptureRate)
            {
                Text1[61].Visible = false;
                Text1[61].Tag = "ND";
            }
        }
        /// <summary>
        /// Depends on taxSetupHasRecaptureRate, so it must run after HideRITC.
        /// </summary>
        private void SetupForQST()
        {
            taxSetupHasQSTPaidAccount = CanadaSalesTax.TaxSetupHasQSTPaidAccount(DataAccess.DatabaseConnection.singleton.Database);

            // Text1[62] stays visible only when a QST paid account exists and no recapture rate is
            // set up, so it never appears together with the recapture field from this method.
            if (!taxSetupHasQSTPaidAccount || taxSetupHasRecaptureRate)
            {
                Text1[62].Visible = false;
            }
            if (taxSetupHasQSTPaidAccount)
            {
                Text1[57].UpdateDynamicLabel("GST/QST/HST", Text1[57].ForeColor);
            }
        }

        /// <summary>
        /// Shows or hides the GST/PST and HST amount columns for the tax code in Text1[60]. It also
        /// switches column 12 and the Text1[45] label between QST and PST, and decides which of
        /// Text1[61] and Text1[62] may show.
        /// </summary>
        private void SetTaxAmountColumnsVisible(NorveTor.SQL.Connection connection)
        {
            //Hide and Unhide the amount columns as needed
            int taxCd = (int)MBString.Str_Num_Val(Text1[60].Text);
            // With no tax code, every amount column is shown.
            if (taxCd == 0)
            {
                SetPSTGSTAmountColumnsVisible(true);
                SetHSTAmountColumnVisible(true);
                Text1[61].Visible = taxSetupHasRecaptureRate;
            }
            else
            {
                // An HST code hides the GST/PST columns; any other code hides the HST column.
                if (CanadaSalesTax.IsTaxCodeForHST(connection, taxCd))
                {
                    SetPSTGSTAmountColumnsVisible(false);
                    SetHSTAmountColumnVisible(true);
                }
                else
                {
                    SetPSTGSTAmountColumnsVisible(true);
                    SetHSTAmountColumnVisible(false);
                }
            }

            // Set to true for a non-Quebec code or no code at all; that branch restores the PST
            // labels.
            bool isQST = false;
            //Rename PST Amount column as needed; Try and show RITC and QST Paid if possible
            if (taxCd > 0)
            {
                if (CanadaSalesTax.IsTaxCodeForQuebec(connection, taxCd))
                {
                    Grid1.set_TextMatrix(0, 12, "QST Amount");

                    if (!taxSetupHasQSTPaidAccount)
                    {
                        Text1[45].UpdateDynamicLabel("QST", Text1[45].ForeColor);
                    }

                    // In the Quebec branch, at most one of Text1[61] and Text1[62] is visible: the
                    // QST paid field takes precedence over the recapture field.
                    Text1[62].Visible = taxSetupHasQSTPaidAccount;
                    Text1[61].Visible = taxSetupHasRecaptureRate && !taxSetupHasQSTPaidAccount;
                }
                else
                {
                    isQST = true;
                }
            }
            else
            {
                isQST = true;
            }

            if (isQST)
            {
                Grid1.set_TextMatrix(0, 12, "PST Amount");
                Text1[45].UpdateDynamicLabel("PST", Text1[45].ForeColor);
                // In this branch the recapture field takes precedence, so again the two fields are
                // never shown together.
                Text1[61].Visible = taxSetupHasRecaptureRate;
                Text1[62].Visible = taxSetupHasQSTPaidAccount && !taxSetupHasRecaptureRate;
            }
        }

        /// <summary>
        /// Fills the GST, PST and HST columns (11, 12, 13) for grid rows startRow through endRow
        /// inclusive, from column 9's taxable amount and the rates of taxCode. Each column is
        /// written only where AllowDefaultOfTax permits.
        /// </summary>
        private void CalculateSalesTaxOnLines(NorveTor.SQL.Connection connection, int startRow, int endRow, int taxCode, string taxCodeWithDescription)
        {
            // Overwrites the shared rate fields, so they reflect this tax code after the call.
            CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxCode, out this.gstRate, out this.pstRate, out this.hstRate, out this.ritcRate, out this.isPstCompounded);

            for (int line = startRow; line <= endRow; line++)
            {
                decimal taxableAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(line, 9));
                // Rows with a zero taxable amount are skipped entirely, keeping their tax code and
                // amounts.
                if (taxableAmount != decimal.Zero)
                {
                    if (taxCodeWithDescription.Length > 0)
                    {
                        Grid1.set_TextMatrix(line, 10, taxCodeWithDescription);
                    }
                    if (this.AllowDefaultOfTax(line, 11))
                    {
                        if (this.gstRate != decimal.Zero)
                        {
                            // Rates are percentages: 100.00 at a rate of 5 gives 5.00.
                            decimal gstTaxAmount = Math.Round(taxableAmount * this.gstRate / 100, 2, MidpointRounding.AwayFromZero);
                            Grid1.set_TextMatrix(line, 11, MBString.Str_Fmt_Num(gstTaxAmount));
                        }
                        else
                        {
                            Grid1.set_TextMatrix(line, 11, string.Empty);
                        }
                    }

                    if (this.AllowDefaultOfTax(line, 12))
                    {
                        if (this.pstRate != decimal.Zero)
                        {
                            decimal theAmountForPST;
                            theAmountForPST = decimal.Zero;
                            // A compounded PST is charged on the amount plus whatever column 11
                            // holds now, so GST must be set first. With 100.00, 5% GST and 9.975%
                            // PST, the base is 105.00 and PST is 10.47.
                            if (this.isPstCompounded)
                            {
                                theAmountForPST = taxableAmount + MBString.Str_Num_Val(Grid1.get_TextMatrix(line, 11));
                            }
                            else
                            {
                                theAmountForPST = taxableAmount;
                            }

                            // Not compounded, the same 100.00 gives 9.975, which rounds away from
                            // zero to 9.98.
                            decimal pstTaxAmount = Math.Round(theAmountForPST * this.pstRate / 100, 2, MidpointRounding.AwayFromZero);
                            Grid1.set_TextMatrix(line, 12, MBString.Str_Fmt_Num(pstTaxAmount));
                        }
                        else
                        {
                            // A zero rate blanks the cell rather than writing 0.00.
                            Grid1.set_TextMatrix(line, 12, string.Empty);
                        }
                    }

                    if (this.AllowDefaultOfTax(line, 13))
                    {
                        if (this.hstRate != decimal.Zero)
                        {
                            decimal hstTaxAmount = Math.Round(taxableAmount * this.hstRate / 100, 2, MidpointRounding.AwayFromZero);
                            Grid1.set_TextMatrix(line, 13, MBString.Str_Fmt_Num(hstTaxAmount));
                        }
                        else
                        {
                            Grid1.set_TextMatrix(line, 13, string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the selected rows that already carry tax amounts and a positive tax code, and asks
        /// whether to recalculate them. It returns an empty list when Text1[3] or Text1[4] has
        /// text, when no row qualifies, or when the user answers No.
        /// </summary>
        private List<int> RecalcSalesTaxOnRows()
        {
            List<int> rowsWithSalesTaxAmounts = new List<int>();
            //Only check for sales tax amounts to recalculate if not freight or order cost distribution.
            if (Text1[3].Text.Length == 0 && Text1[4].Text.Length == 0)
            {
                // Row and RowSel are the two ends of the selection, which may be in either order.
                int theStartRow = Grid1.Row;
                int theEndRow = Grid1.RowSel;

                // Selection runs upward
                if (theStartRow > theEndRow)
                {
                    // Swapping the value of theStartRow and theEndRow
                    MBNumber.Swp_Num_Int(ref theStartRow, ref theEndRow);
                }
                bool isExtraSalestax = false;
                for (int row = theStartRow; row <= theEndRow; row++)
                {
                    decimal gstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(row, 11));
                    decimal hstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(row, 13));
                    decimal pstAmount = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(row, 12));
                    int taxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 10));

                    if (gstAmount != decimal.Zero || hstAmount != decimal.Zero || pstAmount != decimal.Zero)
                    {
                        if (taxCode > 0)
                        {
                            rowsWithSalesTaxAmounts.Add(row);
                            decimal totalCalculatedTax = gstAmount + hstAmount + pstAmount;
                            // Stays false when only one of the three amounts is non-zero, since
                            // the total then equals that amount.
                            if (totalCalculatedTax != gstAmount && totalCalculatedTax != hstAmount && totalCalculatedTax != pstAmount)
                            {
                                isExtraSalestax = true;
                            }
                        }
                    }
                }
                if (rowsWithSalesTaxAmounts.Count > 0)
                {
                    string dlgMessage = "You have changed the " + Grid1.get_TextMatrix(0, Grid1.Col);
                    string additionalDescription = string.Empty;
                    // Several rows take the plural text. A single row uses the "already have sales
                    // tax amounts" wording when it carries more than one kind of tax, otherwise
                    // the singular wording.
                    if (rowsWithSalesTaxAmounts.Count > 1)
                    {
                        additionalDescription = " on rows that already have sales tax amounts.";
                    }
                    else if(isExtraSalestax)
                    {
                        additionalDescription = " on a row that already have sales tax amounts.";
                    }
                    else
                    {
                        additionalDescription = " on a row that already has a sales tax amount.";
                    }

                    dlgMessage += additionalDescription;

                    // Answering No empties the list, so the caller recalculates no rows.
                    if (MBMessageBox.mbMsgBox(dlgMessage + "\n\nDo you want the sales tax to be automatically recalculated?", MBMessageBox.mbMsgBoxButton.mbYesNo) == MBMessageBox.mbMsgBoxResult.mbNo)
                    {
                        rowsWithSalesTaxAmounts.Clear();
                    }
                }
            }
            return rowsWithSalesTaxAmounts;
        }

        /// <summary>
        /// Returns true to stop the save when Text1[15] is positive, Text1[63] is zero, and the
        /// user does not answer Yes. Otherwise it returns false so saving can continue.
        /// </summary>
        private bool FixMissingUseTaxAmount()
        {
            if (MBString.Str_Num_Val(Text1[15].Text) > decimal.Zero && MBString.Str_Num_Val(Text1[63].Text) == decimal.Zero)
            {
                // The label wording depends on whether the product edition is Services.
                string usageOrTaxLabel = MiddleMan.GetFieldDescription("acpinv.usedst", AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Services);
                int ans = MBMessageBox.mbMsgBox("Reminder: The invoice has a " + usageOrTaxLabel + 
                    " entered but no use tax amount. Do you want to save this record anyway?" +
                    "\n\nClick 'Yes' to save the record without added use tax." +
                    "\n\nClick 'No' to stop and add the use tax amount before saving.", MBMessageBox.mbMsgBoxButton.mbYesNo + MBMessageBox.mbMsgBoxIcon.mbQuestion, "");
                if (ans != MBMessageBox.mbMsgBoxResult.mbYes)
                {
                    // Focus moves to Text1[63] and pending messages are pumped, so the focus
                    // change shows before control returns.
                    FormManager.Frm_Set_Fcs(Text1[63]);
                    System.Windows.Forms.Application.DoEvents();
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Merges the audit history of the invoice header with that of every child table for the
        /// same record number, and shows it in one sortable list.
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            var iNum = MBString.Str_Num_Val(this.Text1[0].Text);

            //get the record history for the parent
            var history = RecordHistory.GetCompleteHistoryForRecord("acpinv", iNum);

            //get the record history for the child records
            var childTables = DataDefs.GetChildTables("acpinv");

            foreach (var table in childTables)
            {
                history.AddRange(RecordHistory.GetCompleteHistoryForRecord(table, iNum));
            }

            string heading = "History for Invoice " + Text1[0].Text;

            var fullHistory = new SortableBindingList<AuditRecord>(history);

            RecordHistory.DisplayRecordHistory(fullHistory, heading, this);
        }

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            // Checked is read as the new state: true turns field history on, false turns it off.
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (this.IsShowingSecurity)
                {
                    // Clicking the security menu item leaves security view before field history is
                    // shown.
                    this.Mnu_ViewSecurity.PerformClick();
                }
                // Unsaved changes must be settled first: Yes saves, No reloads the stored record
                // and discards edits, and Cancel leaves field history off.
                if (this.IsRecordChanged() != 0)
                {
                    var result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBox.mbMsgBoxButton.mbYesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        // The record number is read before the save runs, and the record is
                        // redisplayed by that number afterwards.
                        decimal invoiceId = MBString.Str_Num_Val(this.Text1[0].Text);
                        Mnu_Save.PerformClick();
                        // If changes remain after the save, the save did not complete, so field
                        // history stays off.
                        if (IsRecordChanged() != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        // The menu is re-checked before redisplay so field history stays on for
                        // the reloaded record.
                        Mnu_ViewFieldHistory.Checked = true;
                        using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, invoiceId);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                        }
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
                this._udfMan.IsShowingFieldHistory = true;
                // The custom field panel is updated only when it is a bolted entry screen that
                // exists and is visible.
                if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
                {
                    this.customFields.IsShowingFieldHistory = true;
                    this.customFields.SetFieldHistoryIndicators();
                }
            }
            else
            {
                IsShowingFieldHistory = false;
                this._udfMan.IsShowingFieldHistory = false;
                if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
                {
                    this.customFields.IsShowingFieldHistory = false;
                }
                // Redisplaying the record clears the history markers from the controls.
                using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                }
            }
        }

        /// <summary>
        /// Loads the header's field changes and the invoice lines' changes since the header's
        /// creation time, then marks the changed controls and grid cells.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            var headerRecordId = MBString.Str_Num_Val(this.Text1[0].Text);

            DateTime parentCreationTime;

            this.headerHistories = RecordHistory.GetFieldChangesForRecord("acpinv", headerRecordId, out parentCreationTime);
            // The creation time from the header query is passed to the custom field manager and
            // used to bound the child record history.
            this._udfMan.ParentRecordCreationTime = parentCreationTime;

            this.gridHistories = RecordHistory.GetFieldChangesForChildRecords("apivln", headerRecordId, parentCreationTime);

            FormManager.SetHistoryFlagForControls(this, this.headerHistories, this.Grid1, this.gridHistories, null);
        }

        private void Frm4_2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Setting Handled to true stops the key from reaching the control, so the keystroke is
            // dropped whenever BlockKeyEntry returns true.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        #endregion
    }
}
