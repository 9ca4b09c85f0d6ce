/*
 * Builds a balance sheet followed by an income statement from ledger accounts and period balances
 * held in memory, for the current company and any companies the user combines with it. Rpt02080021
 * drives the run: it loads the lists, calls the section printer once per account-type range, calls
 * the profit routine for the equity part, and calls the total printer for each computed subtotal.
 * Each printed section or total keeps the GUID of its report line in a shared array or a local
 * string, and later totals build formulas from those GUIDs, so a section must print before any
 * total that refers to it. Page breaks go through one helper that reprints the current part
 * header, and the user can stop the job between sections. With the rounding option on, the balance
 * sheet runs twice: a silent first pass works out the unrounded totals and a rounding adjustment,
 * then a second pass prints.
 */
using System;
using System.Collections.Generic;
using System.Linq; //required for searching using Linq commands
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    /// <summary>
    /// All members are static and the class has no fields; state moves between methods through
    /// parameters, many of them by ref, and through the GlobalValues and ReportUtilities statics.
    /// </summary>
    public class AccountingReports
    {

        /// <summary>
        /// Picks the mask from intRoundChkVal (0 keeps cents, any other value drops them) and shows
        /// the dollar sign only on the first figure in a column. The ref flag is the column's
        /// memory: the first call with it false adds the sign and sets it true, and later calls
        /// with the same flag leave the sign out until the caller resets the flag to false. Passing
        /// a local already set to true gives a figure with no sign at all.
        /// </summary>
        private static string Format_Dollar_With_Sign(decimal curValue, int intRoundChkVal, ref bool blnPrintedDollarSign)
        {
            // Example: with intRoundChkVal 1 and the flag false, 1234.56 comes back as "$1,235"
            // and the flag becomes true; a second call with -80 then returns " (80)".
            if (intRoundChkVal == 0)
            {
                // no rounding
                if (!blnPrintedDollarSign)
                {
                    blnPrintedDollarSign = true;

                    // $ sign and negative numbers in ()
                    return Format_Dollar(curValue, true, true);
                }
                else
                {
                    // no $ sign, negative numbers in ()
                    return Format_Dollar(curValue, true, false);
                }
            }
            else
            {
                // rounding
                if (!blnPrintedDollarSign)
                {
                    // Same flag rule as the branch above; only the mask changes to whole numbers.
                    blnPrintedDollarSign = true;

                    // $ sign and negative numbers in ()
                    return Format_Dollar(curValue, false, true);
                }
                else
                {
                    // no $ sign, negative numbers in ()
                    return Format_Dollar(curValue, false, false);
                }
            }

        }

        /// <summary>
        /// Formats curValue with a two-section .NET custom mask. The first section covers positive
        /// values and zero; the second covers negatives and prints the absolute value in
        /// parentheses after a literal leading space. Group and decimal separators come from the
        /// current culture. Before formatting, the method turns on parenthesis formatting in
        /// ReportUtilities, a shared setting that this method never turns back off.
        /// </summary>
        private static string Format_Dollar(decimal curValue, bool blnShowDecimal, bool blnShowDollarSign)
        {
			// turn on sign formatting to get order of parenthesis and negative sign correct
			ReportUtilities.SetParenthesisFormatting(true);

            //
            //  This function returns the dollar formatted with negative numbers
            //  in parenthesis and w/ or w/o decimals and w/ or w/o a dollar sign.
            //

			if (blnShowDecimal)
			{
				// decimals always have parenthesis mask
				if (blnShowDollarSign)
				{
                    // Example: 1234.5 gives "$1,234.50", -1234.5 gives " $(1,234.50)", and 0 gives
                    // "$0.00", because with only two sections zero uses the first one.
                    return curValue.ToString("$###,###,##0.00; $(###,###,##0.00)");
				}
				else
				{
                    return curValue.ToString("###,###,##0.00; (###,###,##0.00)");
				}
			}
			else
			{
				// no decimals
				if (blnShowDollarSign)
				{
                    // With no decimal places the value is rounded to whole units, so 1234.56 shows
                    // as "$1,235".
                    return curValue.ToString("$###,###,##0; $(###,###,##0)");
				}
				else
				{
                    return curValue.ToString("###,###,##0; (###,###,##0)");
				}
			}
		}

		private static void Financial_Report_PrtTtl(RENBEREN.SQL.Connection connection, bool blnLeftAlignedTotal, int PrntDblLn, bool blnPrintSingleLine, bool blnPrintLeftSingleLine, string[] RptLns, ref int TxtHgt, ref string DtlTxt, ref string RptHdr, string[] astrDynamicHeader, string[] St, string Ttl, decimal GrdTtl, ref bool blnPrintedSignSecondCol, bool blnEndofSection, bool blnSkipSpaceAfterTotal, string formula, ref string indirectFormulaGUID)
        {
            //
            //  Prints a total line, with an optional single line above it and an
            //  optional double line below it.
            //
            int iCol = 0;
            string strLinNum = string.Empty;

            // iCol is both the RptLns index of the total line and one of the line numbers checked
            // for fit.
            if (blnLeftAlignedTotal)
            {
                iCol = 7;
            }
            else
            {
                iCol = 9;
            }

            //  Make sure all the lines of the total fit on the page
            if (PrntDblLn == -1)
            {
                if (blnPrintSingleLine)
                {
                    // Example: PrntDblLn -1, a single rule and a right-aligned total give
                    // "8,9,10"; no rules and a left-aligned total give "7".
                    strLinNum = "8," + iCol.ToString() + ",10";
                }
                else
                {
                    strLinNum = iCol.ToString() + ",10";
                }
            }
            else if (blnPrintSingleLine | blnPrintLeftSingleLine)
            {
                strLinNum = "8," + iCol.ToString();
            }
            else
            {
                strLinNum = iCol.ToString();
            }
            // The return value is ignored here; only the page break matters before the rule and
            // the total are printed.
            Printed_Dynamic_Header(connection, strLinNum, RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);

            if (blnPrintSingleLine | blnPrintLeftSingleLine)
            {
                // When blnPrintLeftSingleLine is set, the rule comes from RptLns[6]; otherwise it
                // comes from RptLns[8].
                if (blnPrintLeftSingleLine)
                {
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                }
                else
                {
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                }
            }

            St[1] = Ttl;
            // The second-column flag is shared across totals, so only the first total after the
            // caller resets it gets a dollar sign; the rounding choice is read from
            // GlobalValues.RptCk1, not from a parameter.
            St[2] = Format_Dollar_With_Sign(GrdTtl, GlobalValues.RptCk1, ref blnPrintedSignSecondCol);
            ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[iCol], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgract*actamt", formula);
            // Read straight after the total line and before the double rule, as every use of
            // GetLastReportGUID in this class does for the line it means to reference.
            indirectFormulaGUID = ReportUtilities.GetLastReportGUID();

            //  Print the bottom double line
            if (PrntDblLn == -1)
            {
                // PrntDblLn uses -1 as its "on" value; any other value, including 1, prints no
                // double rule.
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[10], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }

            //blank line
            if (!blnEndofSection && !blnSkipSpaceAfterTotal)
            {
                // After a page break the new page already ends with the blank RptLns[2] from the
                // header, so the blank line prints only when no break happened; blnEndofSection or
                // blnSkipSpaceAfterTotal suppress it entirely.
                if (!Printed_Dynamic_Header(connection, "2", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader))
                {
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                }
            }
		}

		/// <summary>
		/// Works out the profit or loss over account types Fst to Lst and, on the printing pass,
		/// prints it as one line and stores that line's GUID in pftGUID. Types below 13 add to
		/// TtlPft and the rest subtract. The sum is recomputed on the first pass or when rounding
		/// is off. On the second pass of a rounded run, the TtlPft that the first pass left in the
		/// caller's ref variable is reused, so the printed profit equals the one used for the
		/// rounding adjustment.
		/// </summary>
		private static void Financial_Report_PrtPft(RENBEREN.SQL.Connection connection, List<LedgerAccount> CmbLgr, List<LedgerAccountBalance> CmbBal, bool blnFirstPass, int RptCk1, ref decimal TtlPft, ref decimal curTtlProfitNoRound, decimal Fst, decimal Lst, ref decimal curAccountTotal, int reportingPeriod, int reportingYear, string[] RptLns, ref int TxtHgt, ref string DtlTxt, ref string RptHdr, string[] astrDynamicHeader, string[] St, string Ttl,  bool blnPrintedDollarSign, ref bool blnPrintedSignFirstCol, int NumFld, ref string pftGUID)
        {
			decimal Acn, Smm;
            int n;
			Acn = 0;
			decimal curAccountTotalNoRound;

			curAccountTotalNoRound = 0;

			//
			//  This sub converts the profit number to a negative or positive number
			//  so we can add the total profit to the retained earning to produce
			//  an ending retained earnings.
			//
			if (blnFirstPass || RptCk1 == 0)
			{
                //
                //  Calculate the total profit
                //
                TtlPft = 0;

                // Both totals are reset only inside this branch, so on a rounded second pass they
                // keep their first-pass values.
                curTtlProfitNoRound = 0;

                // Accounts are visited in record-number order; the range uses account types, for
                // example 11 to 17 for the whole income statement.
                var accountList = from accountRecord in CmbLgr
                                  where (accountRecord.AccountType >= Fst && accountRecord.AccountType <= Lst)
                                  orderby accountRecord.RecordNumber
                                  select accountRecord;

                foreach (LedgerAccount accountRecord in accountList)
                {
                    Acn = accountRecord.RecordNumber;
                    Smm = accountRecord.SummaryAccount;
                    // Cleared for every visited account; because curAccountTotal is a ref
                    // parameter, the caller is left with whatever the last visited account
                    // produced, which is zero if that account was a subaccount.
                    curAccountTotal = 0;
                    curAccountTotalNoRound = 0;

                    //--The following only needs to occur once for a summary account
                    if (Smm == 0 || LedgerAccountExists(CmbLgr, Smm) == false)
                    {

                        // Only top-level accounts are totalled. An account counts as top-level
                        // when it has no summary account (0) or its summary account is not in
                        // CmbLgr, and its subaccounts are folded into it. Subaccounts whose parent
                        // is present are skipped at this level and counted only through that
                        // parent. The subaccount query is not limited to types Fst to Lst.
                        var subAccountCount = from accountRecord2 in CmbLgr
                                              where accountRecord2.SummaryAccount == Acn
                                              select accountRecord2;

                        n = subAccountCount.Count();

                        //-- Sum any subaccounts of this account together
                        if (n > 0)
                        {
                            foreach (LedgerAccount subAccount in subAccountCount)
                            {
                                // Each subaccount adds periods 1 to reportingPeriod of
                                // reportingYear, the same year-to-date window used for the parent
                                // below.
                                curAccountTotal += AccumulateAccountEndingBalance(CmbBal, subAccount.RecordNumber, 1, reportingPeriod, reportingYear, reportingYear);
                            }

                        }
                        //--End Sum any subaccounts of this account together

                        curAccountTotal += AccumulateAccountEndingBalance(CmbBal, accountRecord.RecordNumber, 1, reportingPeriod, reportingYear, reportingYear);

                        if (RptCk1 == 1)
                        {
                            // The unrounded figure is kept only when rounding is on; with rounding
                            // off, curAccountTotalNoRound stays 0, and so does
                            // curTtlProfitNoRound.
                            curAccountTotalNoRound = curAccountTotal; // subaccounts or parent accounts can have odd balances that need to be prepared for rounding
                            // Each account is rounded on its own before being added, so the profit
                            // is a sum of rounded figures: two accounts of 100.40 and 200.40 give
                            // 300, while the unrounded total is 300.80.
                            curAccountTotal = NumberUtilities.MBNumber.Rnd_Num(curAccountTotal, 0);  // rounding each account total - not the BIG total
                        }
                        //
                        //  Determine whether this is an income or expense account and add or subtract
                        //  the amount to the total profit
                        //

                        if (accountRecord.AccountType < 13)
                        {
                            // Types 11 and 12 are added and types 13 and above are subtracted.
                            // Example: 5,000 of type 11 and 3,200 of type 13 leave TtlPft at
                            // 1,800.
                            TtlPft = TtlPft + curAccountTotal;
                            curTtlProfitNoRound = curTtlProfitNoRound + curAccountTotalNoRound;
                        }
                        else
                        {
                            TtlPft = TtlPft - curAccountTotal;
                            curTtlProfitNoRound = curTtlProfitNoRound - curAccountTotalNoRound;
                        }
                    }

                }

            }

			//
			//  Should only print on last pass.
			//
			if (!blnFirstPass)
			{
				//
				//  Make sure the heading still looks ok
				//
				Printed_Dynamic_Header(connection, "2,12,6", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				St[1] = Ttl;
				// Uses the first-column flag, so the profit line carries a dollar sign only if no
				// earlier figure in that column did.
				St[2] = Format_Dollar_With_Sign(TtlPft, RptCk1, ref blnPrintedSignFirstCol);
				ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[12], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgract*actamt");
				// pftGUID lets the equity total formulas refer to this line; it stays empty on the
				// first pass because nothing is printed then.
				pftGUID = ReportUtilities.GetLastReportGUID();
				// A single rule from RptLns[6] closes the profit line.
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			}
		}

        /// <summary>
        /// Totals one section, and on the printing pass prints it: the top-level accounts whose
        /// types fall between Fst and Lst, an optional rounding adjustment line, and a section
        /// total. Balance sheet types (below 11) take the stored balance of the ending period.
        /// Income statement types (11 and above) sum periods from the starting period and year to
        /// the ending ones. Amounts are added into the caller's SctTtl and curSctTtlNoRound, which
        /// the caller clears between sections. The GUIDs of printed account lines become a sum
        /// formula for the total line, and the total's GUID is stored in aAccountTypeBalanceGUID at
        /// index Fst.
        /// </summary>
        private static void Financial_Report_PrtSct(RENBEREN.SQL.Connection connection, decimal profitLossPriorYears, List<LedgerAccount> CmbLgr, List<LedgerAccountBalance> CmbBal, decimal Fst, decimal Lst, int NumFld, bool blnFirstPass, string[] St, string[] RptLns, ref int TxtHgt, ref string DtlTxt, ref string RptHdr, string[] astrDynamicHeader, bool blnPrintedDollarSign, decimal curRoundAdjustment, ref decimal SctTtl, ref decimal curSctTtlNoRound, string Ttl, int RptCk1, bool blnEndofSection, bool blnSkipSpaceAfterSection, int endingPeriod, int endingYear, int startingPeriod, int startingYear, ref bool blnPrintedSignFirstCol, ref bool blnPrintedSignSecondCol, ref bool blnPrintedRoundingAdj, string[] aAccountTypeBalanceGUID)
        {
			// GUIDs of the first and last lines that set the section's sum range; both stay empty
			// until an account line prints.
			string strSumBeg = String.Empty;
			string strSumEnd = String.Empty;
			decimal Acn, Smm;
            int n = 0;
			int accountType;
			// Set on the first nonzero account, so the section header prints once, and not at all
			// for a section with no nonzero balances.
			bool blnPrintedSectionHeader = false;
			// True only between printing the header and capturing the GUID that starts the sum
			// range.
			bool blnFinalPrintSCT = false;
            string strAccountName = String.Empty;
            decimal curAccountBalance = 0;
            decimal curAccountBalanceNoRounding = 0;

            var accountList = from accountRecord in CmbLgr
                              where accountRecord.AccountType >= Fst && accountRecord.AccountType <= Lst
                              orderby accountRecord.RecordNumber
                              select accountRecord;

            decimal accountCount = accountList.Count();    // length of records

			// A section with Fst 10 and no accounts is skipped whole: no header, no adjustment, no
			// total and no GUID. Every other empty section still reaches the adjustment and total
			// checks below.
			if (!(Fst == new decimal(10) && accountCount == 0))
			{
                if (accountCount > 0)
                {
                    //
                    // Loop through each account for the section and total its balance
                    //
                    foreach (var accountRecord in accountList)
                    {
                        // Cleared for every account; an account skipped as a subaccount leaves it
                        // at zero.
                        curAccountBalance = 0;

                        Acn = accountRecord.RecordNumber;
                        // LongName is the label printed on the account line.
                        strAccountName = accountRecord.LongName;
                        
                        Smm = accountRecord.SummaryAccount;

                        //--The following only needs to occur once for a summary account
                        if (Smm == 0 || LedgerAccountExists(CmbLgr, Smm) == false)
                        {
                            // Same top-level rule as the profit routine: subaccounts are summed
                            // into their parent and get no line of their own.
                            var subAccountCount = from accountRecord2 in CmbLgr
                                                  where accountRecord2.SummaryAccount == Acn
                                                  select accountRecord2;

                            n = subAccountCount.Count();

                            //-- Sum any subaccounts of this account together
                            if (n > 0)
                            {
                                foreach (LedgerAccount subAccount in subAccountCount)
                                {
                                    accountType = subAccount.AccountType;

                                    // Each subaccount uses its own type to choose the balance
                                    // rule, and that type may differ from the parent's.
                                    if (accountType < 11)
                                    {
                                        // For balance sheet types, GetAccountPeriodBalance returns
                                        // the single stored balance of the ending period; nothing
                                        // is summed across periods.
                                        curAccountBalance += GetAccountPeriodBalance(CmbBal, subAccount.RecordNumber, endingPeriod, endingYear);
                                    }
                                    else //-- income statement accounts
                                    {
                                        // For income types, periods are summed from
                                        // startingPeriod/startingYear to endingPeriod/endingYear.
                                        // Balance sheet sections pass the oldest period on file as
                                        // the start; income statement sections pass period 1 of
                                        // the reporting year.
                                        curAccountBalance += AccumulateAccountEndingBalance(CmbBal, subAccount.RecordNumber, startingPeriod, endingPeriod, startingYear, endingYear);
                                    }

                                }

                            }
                            //--End Sum any subaccounts of this account together

                            //--Begin calculate the balance of this account's transactions

                            accountType = accountRecord.AccountType;

                            if (accountType < 11)
                            {
                                // The account's own balance is added after its subaccounts'
                                // balances.
                                curAccountBalance += GetAccountPeriodBalance(CmbBal, accountRecord.RecordNumber, endingPeriod, endingYear);

                                // the retained earnings account also carries the profit or loss of prior years
                                if (accountRecord.RecordNumber == GlobalValues.LgrDed[9])
                                {
                                    // Prior years' profit or loss is added only to the account at
                                    // GlobalValues.LgrDed[9]; income statement sections pass zero
                                    // for profitLossPriorYears.
                                    curAccountBalance += profitLossPriorYears;
                                }
                            }
                            else //-- income statement accounts
                            {
                                curAccountBalance += AccumulateAccountEndingBalance(CmbBal, accountRecord.RecordNumber, startingPeriod, endingPeriod, startingYear, endingYear);
                            }

							// With rounding on, the unrounded balance is saved first and the
							// rounded one is used for printing and for the section total; with
							// rounding off, curAccountBalanceNoRounding stays 0.
							if (RptCk1 == 1)
							{
                                curAccountBalanceNoRounding = curAccountBalance;

                                curAccountBalance = NumberUtilities.MBNumber.Rnd_Num(curAccountBalance, 0);
							}
							//
							//  Total the balances in this section
							//
							if (System.Math.Abs((double)curAccountBalance) > 0)
							{
								// An account whose balance is zero after rounding is neither
								// printed nor added; with rounding on, a balance of 0.40 is
								// dropped this way. On the first pass nothing prints, but the
								// totals below still build up.
								if (!blnFirstPass)
								{
									if (blnPrintedSectionHeader == false)
									{
										blnPrintedSectionHeader = true;
										// Marks the next account line as the first of the section
										// so its GUID starts the sum range.
										blnFinalPrintSCT = true;

										// Print the section header
										St[1] = Ttl;
										// Checks that the header and the rule under it fit; St[1]
										// holds the section title used by the header line.
										Printed_Dynamic_Header(connection, "3,4", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);
                                        ReportUtilities.Rpt_Usg_Str(connection, "lgract*secnme", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
										ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
									}

									// St is reused for every line: index 1 holds the label and
									// index 2 the formatted amount.
									St[1] = strAccountName;
									Printed_Dynamic_Header(connection, "5", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);
									// Types 6 and 10 print with the sign flipped, so a balance of
									// -1,500 shows as 1,500 (with a dollar sign only if it is the
									// column's first figure); the section total still adds the
									// unflipped balance.
									switch ((int)Fst)
									{
										case 6:
										case 10:
											St[2] = Format_Dollar_With_Sign(-curAccountBalance, RptCk1, ref blnPrintedSignFirstCol);
											break;
										default:
											St[2] = Format_Dollar_With_Sign(curAccountBalance, RptCk1, ref blnPrintedSignFirstCol);
											break;
									}

									// Account lines always use RptLns[5] and the first-column sign
									// flag.
									ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgract*actamt");
									//
									if (curRoundAdjustment != 0 && Acn == LedgerProps.LgrDed[9])
									{
										// The rounding adjustment line prints right after the
										// account at LedgerProps.LgrDed[9], in whichever section
										// holds that account, and is added to SctTtl so the
										// section total includes it. blnPrintedRoundingAdj is a
										// ref flag that stops the fallback below from printing it
										// a second time.
										blnPrintedRoundingAdj = true;
										Printed_Dynamic_Header(connection, "5", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);
										St[1] = "**** Adjustment due to rounding";
										St[2] = Format_Dollar_With_Sign(curRoundAdjustment, RptCk1, ref blnPrintedSignFirstCol);
										ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgract*actamt");
										SctTtl = SctTtl + curRoundAdjustment;
									}
									
									// The GUID of the most recently printed line starts the range
									// on the section's first account and moves the end on every
									// later one; when the adjustment line has just printed, its
									// GUID is the one taken.
									if(blnFinalPrintSCT == true) 
									{
										strSumBeg = ReportUtilities.GetLastReportGUID();
										strSumEnd = strSumBeg;
										blnFinalPrintSCT = false;
									}
									else
									{
										strSumEnd = ReportUtilities.GetLastReportGUID();
									}
								}

								// Runs on both passes; on the first pass this is how section
								// totals are gathered without printing.
								SctTtl = SctTtl + curAccountBalance;
								// curSctTtlNoRound gathers unrounded balances only when rounding
								// is on; the caller reads and clears it only on the first pass.
								curSctTtlNoRound = curSctTtlNoRound + curAccountBalanceNoRounding;
							}
						}

					}  //.. For each accounts in a section
                } //  If accountCount > 0


				if (!blnFirstPass)
				{
					// Fallback for the equity section (Fst 9) when there is an adjustment and none
					// has been printed yet in this run, for example because the account at
					// LgrDed[9] rounded to zero; the header is printed here if no account line
					// printed it.
					if (Fst == new decimal(9) && curRoundAdjustment != 0 && blnPrintedRoundingAdj == false)
					{
						// Print the rounding adjustment when it has not already been printed
						if (blnPrintedSectionHeader == false)
						{
							blnPrintedSectionHeader = true;
							St[1] = Ttl;
							Printed_Dynamic_Header(connection, "3,4", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);
							ReportUtilities.Rpt_Usg_Str(connection, "lgract*secnme", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
						}

						blnPrintedRoundingAdj = true;
						Printed_Dynamic_Header(connection, "5", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);
						St[1] = "**** Adjustment due to rounding";
						St[2] = Format_Dollar_With_Sign(curRoundAdjustment, RptCk1, ref blnPrintedSignFirstCol);
						ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgract*actamt");

						// Only the end of the sum range moves to the adjustment line; if no
						// account printed, strSumBeg stays empty and the total gets no formula.
						strSumEnd = ReportUtilities.GetLastReportGUID();
						SctTtl = SctTtl + curRoundAdjustment;
					}

					//Print total for the section
					if (System.Math.Abs((double)SctTtl) > 0)
					{
						Printed_Dynamic_Header(connection, "6,7", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader);
						ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
						// Equity (Fst 9) gets "Subtotal" because the caller prints a full equity
						// total after the drawing and profit lines.
						if (Fst == new decimal(9))
						{
							// Display 'Subtotal Equity/Capital' for FST = 9
							St[1] = "Subtotal " + Ttl;
						}
						else
						{
							// Display 'Total ...' If FST is NOT 9
							St[1] = "Total " + Ttl;
						}
						//
						//  Determine whether to use the entire line or break it in to two
						//  halfs.
						//

						if (Fst == new decimal(5) | Fst == new decimal(6) | Fst == new decimal(9) | Fst == new decimal(10) | Fst >= new decimal(13) && Fst <= new decimal(16))
						{
							// Because | binds tighter than &&, the test reads (5 or 6 or 9 or 10
							// or at least 13) and at most 16. So n is 11 for types 5, 6, 9, 10 and
							// 13 to 16, and 7 for 1, 3, 4, 7, 8, 11, 12 and 17.
							n = 11;
						}
						else
						{
							n = 7;
						}

						// As with account lines, totals for types 6 and 10 print negated.
						switch((int)Fst)
						{
							case 6:
							case 10:
								if (n == 7)
								{
									St[2] = Format_Dollar_With_Sign(-SctTtl, RptCk1, ref blnPrintedSignSecondCol);
								}
								else
								{
									bool blnNotPrintedSignSecondCol = true;
									St[2] = Format_Dollar_With_Sign(-SctTtl, RptCk1, ref blnNotPrintedSignSecondCol);
								}

								break;
							default:
								if (n == 7)
								{
									St[2] = Format_Dollar_With_Sign(SctTtl, RptCk1, ref blnPrintedSignSecondCol);
								}
								else
								{
									bool blnNotPrintedSignSecondCol = true;
									St[2] = Format_Dollar_With_Sign(SctTtl, RptCk1, ref blnNotPrintedSignSecondCol);
								}
								break;
						}
						
						string strActTotJoin;
						strActTotJoin = String.Empty;
						// With both ends set, the formula is "lgract*actamt", the
						// GlobalValues.CHR164 separator, then a sum over the range from the first
						// to the last GUID, each GUID wrapped in GlobalValues.CHR167. An empty
						// strActTotJoin is passed when no range exists.
						if(strSumBeg.Length > 0 && strSumEnd.Length > 0)
						{
							strActTotJoin = "lgract*actamt" + GlobalValues.CHR164 + "sum(" + GlobalValues.CHR167 + strSumBeg + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + strSumEnd + GlobalValues.CHR167 + ")";
						}
						if(strSumBeg.Length > 0 && strSumEnd.Length == 0)
						{
							strActTotJoin = "lgract*actamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + strSumBeg + GlobalValues.CHR167;
						}

						ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[n], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "lgract*actamt", strActTotJoin);
						string strSumTypTot = ReportUtilities.GetLastReportGUID();
						// The index is Fst cast to int, so a range section such as 1 to 2 is
						// stored under 1 only; the array's 18 slots cover types up to 17.
						aAccountTypeBalanceGUID[(int)Fst] = strSumTypTot;
						//blank line
						if (!blnEndofSection && !blnSkipSpaceAfterSection)
						{
							// Same blank-line rule as in Financial_Report_PrtTtl: skipped after a
							// page break or when the caller asks for no space.
							if (!Printed_Dynamic_Header(connection, "2", RptLns, ref TxtHgt, ref DtlTxt, ref RptHdr, astrDynamicHeader))
							{
								ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
							}
						}
					}
				}
			}

		}

		/// <summary>
		//  This function determines if the user canceled the job
		/// </summary>
		/// <returns></returns>
		private static bool Financial_Report_UserCanceled()
        {
            // DoEvents lets pending window messages run, so a stop request can change
            // PrintingStopLight before it is read. Each caller returns at once on true, before the
            // report is ended. The wait cursor is reset here because those returns skip the reset
            // at the end of the report.
            Application.DoEvents();
			if (PrintingStopLight.IsRed == true)
			{
                Cursor.Current = Cursors.Default;
				return true;
			}
			else
			{
				return false;
			}
		}

		private static bool Printed_Dynamic_Header(RENBEREN.SQL.Connection connection, string strLinNum, string[] strRptLns, ref int lngTxtHgt, ref string strDtlTxt, ref string strRptHdr, string[] astrDynamicHeader)
		{
			bool Printed_Dynamic_Header = false;
			if( ReportUtilities.Rpt_Test_Lines(strLinNum, strRptLns, lngTxtHgt) )
			{
				ReportUtilities.Rpt_New_Pge(connection, ref strDtlTxt, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
				lngTxtHgt = 0;
				ReportUtilities.Rpt_Usg_Str(connection, "lgract*pgehdr", strRptLns[1], astrDynamicHeader, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
				ReportUtilities.Rpt_Usg_Str(connection, "", strRptLns[2], astrDynamicHeader, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
				Printed_Dynamic_Header = true;
			}
			return Printed_Dynamic_Header;
		}

		/// <summary>
		/// Prints the financial report: balance sheet followed by the income statement.
		/// </summary>
		public static void Rpt02080021(string[] RptLns)
		{
			// The connection is disposed on every return path, including the early returns for
			// cancellation and failed checks.
			using (RENBEREN.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal curAdministrativeExpense = 0;
				decimal curOverheadExpense = 0;
				int PrntDblLn = 0;
				decimal GrdTtl = 0;
				decimal SctTtl = 0;
				decimal Lst = 0;
				decimal Fst = 0;
				string Ttl = string.Empty;
				int TxtHgt = 0;
				string DtlTxt = string.Empty;
				int debitCredit = 0;
				int accountType = 0;
				decimal accountNumber = 0;
				int rowCount = 0;
				string databaseName = string.Empty;
				string strSQL = string.Empty;
				int NumFld = 0;
				string selectedCompanies = string.Empty;
				int reportingPeriod = 0;
				int intPrdChk = 0;
				string strWhereFields = string.Empty;
				string strCalcFields = string.Empty;
				string strFields = string.Empty;
				string[] astrDynamicHeader = new string[2];
				decimal curLongTermAssets = 0;
				decimal curNetLongTermAssets = 0;
				bool blnEndofSection = false;
				decimal curGrossProfit = 0;
				bool blnPrintedSignFirstCol = false;
				bool blnPrintedSignSecondCol = false;
				bool blnPrintedDollarSign = false;
				bool blnPrintedRoundingAdj = false;
				bool blnPrintSingleLine = false;
				bool blnPrintLeftSingleLine = false;
				decimal curTotalEquity = 0;
				decimal curDrawing = 0;
				decimal curEquity = 0;
				decimal curEquipmentExpense = 0;
				decimal curDirectExpense = 0;
				decimal curOperatingIncome = 0;
				bool blnLeftAlignedTotal = false;
				decimal curCurrentAssets = 0;
				decimal curWipAssets = 0;
				decimal curTotalAssets = 0;
				decimal curCurrentLiabilities = 0;
				decimal curLongTermLiabilities = 0;
				decimal curTotalLiabilities = 0;
				decimal curNetIncome = 0;
				decimal curAfterTaxExpense = 0;
				decimal curOtherIncome = 0;
				bool blnSkipSpaceAfterTotal = false;
				bool blnSkipSpaceAfterSection = false;
				bool blnFirstPass = false;
				decimal curSctTtlNoRound = 0;
				decimal curAssetsNoRound = 0;
				decimal curLiabilitiesEquityNoRound = 0;
				decimal curTtlProfitNoRound = 0;
				decimal curRoundAdjustment = 0;
				decimal curAccountTotal = 0;
				decimal TtlPft = 0;

				// The field list is the global field list plus account type, the calculated fields
				// and the where fields; Rpt_Chk_Scr may rewrite it through ref, and a result of -1
				// stops printing through PrintingStopLight.
				strFields = GlobalValues.AllFld;
				strFields += ",lgract.acttyp";
				strCalcFields = StandardReports.Rpt_Fld_Clc();
				strWhereFields = StandardReports.Rpt_Whr_Fld();
				strFields = strFields + strCalcFields + strWhereFields;
				if (StandardReports.Rpt_Chk_Scr(ref strFields) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				// A nonzero result from Rpt_Vfy_Prd ends the report without setting
				// PrintingStopLight.
				if (StandardReports.Rpt_Vfy_Prd(intPrdChk) != 0)
				{
					return;
				}

				int reportingYear = 0;
				int oldestYear = 0;
				int oldestPeriod = 0;
				// The selected period and year set the reporting window; this company's oldest
				// period status sets the earliest posting year read from LgrBal below.
				ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out reportingPeriod, out reportingYear);
				string oldestPeriodStatus = global::ZalriRix.Reporting.AccountingReports.GetOldestPeriodStatus(connection);
				ReportUtilities.GetPeriodAndYearFromCriteria(oldestPeriodStatus, out oldestPeriod, out oldestYear);

				string indirectFormulaGUID = string.Empty;
				// One GUID slot per account type 0 to 17, filled by the section printer with each
				// section total's GUID; all start empty so the formula builders can test Length.
				string[] aAccountTypeBalanceGUID = new string[18];
				string[] St;
				DateTime periodDate;
				int fiscalYearEndMonth;
				ProductEdition productEdition;
				List<string> companyDatabases;
				List<LedgerAccount> CmbLgr;
				string strFieldList;
				string[] fields;
				RowData ledgerAccountData;
				List<string> ledgerAccountRows;
				List<LedgerAccountBalance> CmbBal;
				RowData balanceData;
				List<string> balanceRows;
				decimal balanceRecordNumber, profitLossPriorYears;
				string strFormula, pftGUID, grossProfitGUID, strIndirectFormula, indirectExpenseGUID, strOperationsFormula, strNetBeforeTaxFormula, netIncomeBeforeTaxGUID, strNetIncomeFormula;

				for (int index = 0; index < aAccountTypeBalanceGUID.Length; index++)
				{
					aAccountTypeBalanceGUID[index] = string.Empty;
				}

				// Only indexes 1 and 2 of St are written: the label and the amount.
				St = new string[3];
				// VarDta is filled at indexes 1 to 3, matching the three names in VarLst in order:
				// the period date, the title and the company names.
				GlobalValues.VarDta = new string[4];
				GlobalValues.VarLst = "prddte[*],rpttle[*],rptcmp[*]";
				GlobalValues.RepSel = "Period " + ReportObjects.PeriodYearSelection1;
				periodDate = ReportUtilities.GetCalendarDateForPeriod(reportingYear, reportingPeriod);
				fiscalYearEndMonth = MBDate.GetMonthValue(LedgerProps.FiscalYearEnd);
				// "MMMM yyyy" gives the full month name and the four-digit year of the reporting
				// period in the current culture.
				GlobalValues.VarDta[1] = periodDate.ToString("MMMM yyyy");

				//
				//  Let the user pick other companies to combine with this one
				//
				GlobalConstants.CmbMultCmp = "";
				productEdition = GateKeeper.GetProductEdition();
				companyDatabases = MiddleMan.GetCompanyDatabases(DatabaseConnection.Server, true, (int)productEdition, false, true);
				// The combine form appears only when the server holds more than this company. It
				// lists every other company database and passes back the choice, or "CANCEL",
				// through GlobalConstants.CmbMultCmp, which is cleared first so an old choice is
				// not reused.
				if (companyDatabases.Count > 1)
				{
					foreach (string companyDatabase in companyDatabases)
					{
						if (companyDatabase != DatabaseConnection.singleton.Database.Name)
						{
							CombineCompanies.DefInstance.List1.Items.Add(companyDatabase);
						}
					}
					FormManager.Frm_Shw_Frm(CombineCompanies.DefInstance, 1);
					Application.DoEvents();
					if (GlobalConstants.CmbMultCmp == "CANCEL")
					{
						GlobalConstants.CmbMultCmp = string.Empty;
						PrintingStopLight.IsRed = true;
						return;
					}
					// selectedCompanies is a tab-separated list of database names. It is passed by
					// value to the checks, which use up their own copies, so it is still whole for
					// the merge below.
					selectedCompanies = GlobalConstants.CmbMultCmp;
					// Both checks must pass before anything is read; either failure shows its own
					// message and sets the stop light.
					if (!CombinedCompanyMatchesFiscalYearEndMonth(selectedCompanies, fiscalYearEndMonth))
					{
						PrintingStopLight.IsRed = true;
						return;
					}
					if (!CombinedCompanyBooksContainSelectedYear(selectedCompanies, reportingYear))
					{
						PrintingStopLight.IsRed = true;
						return;
					}
				}

				Cursor.Current = Cursors.WaitCursor;
				if (selectedCompanies.Length > 0)
				{
					GlobalValues.VarDta[2] = "Consolidated Financial Report For";
					// Both titles use the current company's name; the names of the combined
					// companies are added below, one per line.
					GlobalValues.VarDta[3] = MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");
				}
				else
				{
					GlobalValues.VarDta[2] = "Financial Report For";
					GlobalValues.VarDta[3] = MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");
				}

				//
				//  Read the ledger accounts of this company
				//
				CmbLgr = new List<LedgerAccount>();
				// The code reads columns from index 1, so fields[1] to fields[5] are recnum,
				// lngnme, sumact, acttyp and dbtcrd in that order.
				strFieldList = "recnum,lngnme,sumact,acttyp,dbtcrd";
				strSQL = "Select " + strFieldList + " From LgrAct Order by RecNum";
				fields = new string[6];
				ledgerAccountData = connection.ReadData(strSQL);
				ledgerAccountRows = ledgerAccountData.GetFieldData();
				foreach (string ledgerAccountRow in ledgerAccountRows)
				{
					fields = MBString.ConvertToStringArray(ledgerAccountRow);
					// The five columns go into their constructor positions; the other arguments
					// are empty or null.
					LedgerAccount ledgerAccount = new LedgerAccount(MBString.Str_Num_Val(fields[1]), string.Empty, fields[2], null, MBString.Str_Num_Val(fields[3]), null, null, null, null, null, null, (int)MBString.Str_Num_Val(fields[4]), (int)MBString.Str_Num_Val(fields[5]), string.Empty, null, null);
					CmbLgr.Add(ledgerAccount);
				}

				//
				//  Read the ledger balances of this company
				//
				CmbBal = new List<LedgerAccountBalance>();
				strFieldList = "recnum,lgract,actprd,postyr,balnce";
				// Only balances from the oldest year on file up to the reporting year are loaded,
				// so later years never enter any total; rows arrive ordered by RecNum.
				strSQL = "Select " + strFieldList + " From LgrBal Where postyr >= " + oldestYear.ToString() + " And postyr <= " + reportingYear.ToString() + " Order by RecNum";
				fields = new string[6];
				balanceData = connection.ReadData(strSQL);
				balanceRows = balanceData.GetFieldData();
				balanceRecordNumber = 0;
				foreach (string balanceRow in balanceRows)
				{
					fields = MBString.ConvertToStringArray(balanceRow);
					// balanceRecordNumber ends as the RecNum of the last row, which is the highest
					// because of the ordering; merged records are numbered upward from it.
					balanceRecordNumber = MBString.Str_Num_Val(fields[1]);
					// Columns are recnum, ledger account, period, posting year and balance; the
					// last constructor argument is zero for every record.
					LedgerAccountBalance balanceRecord = new LedgerAccountBalance(balanceRecordNumber, MBString.Str_Num_Val(fields[2]), (int)MBString.Str_Num_Val(fields[3]), (int)MBString.Str_Num_Val(fields[4]), MBString.Str_Num_Val(fields[5]), decimal.Zero);
					CmbBal.Add(balanceRecord);
				}

				//
				//  Add the accounts and balances of the combined companies
				//
				if (selectedCompanies.Length > 0)
				{
					// Each pass takes the next tab-separated database name off the front of
					// selectedCompanies; the loop ends when the list is empty.
					while (selectedCompanies.Length > 0)
					{
						databaseName = MBString.Str_Nxt_Str(1, ref selectedCompanies, "\t").Trim();
						using (RENBEREN.SQL.Database combinedDatabase = DatabaseConnection.singleton.Database.Server.GetDatabase(databaseName))
						{
							using (RENBEREN.SQL.Connection combinedConnection = combinedDatabase.CreateConnection())
							{
								// The reads for one combined company run inside the transaction
								// from BeginNoopTransaction; any messages it collected are shown
								// after Commit.
								using (RENBEREN.SQL.Transaction transaction = combinedConnection.BeginNoopTransaction("", false))
								{
									// Appends this company's name on a new line of the report's
									// company variable.
									GlobalValues.VarDta[3] = GlobalValues.VarDta[3] + GlobalConstants.CrtLnf + MiddleMan.GetField(transaction, "cmpany", "cmpnme", "", "");
									strFieldList = "recnum,lngnme,sumact,acttyp,dbtcrd";
									strSQL = "Select " + strFieldList + " From LgrAct Order by RecNum";
									fields = new string[6];
									RowData combinedAccountData = MiddleMan.ReadData(transaction, strSQL);
									List<string> combinedAccountRows = combinedAccountData.GetFieldData();
									rowCount = combinedAccountRows.Count;
									if (rowCount > 0)
									{
										foreach (string combinedAccountRow in combinedAccountRows)
										{
											fields = MBString.ConvertToStringArray(combinedAccountRow);
											accountNumber = MBString.Str_Num_Val(fields[1]);
											// Accounts are matched by record number only: a number
											// already in CmbLgr keeps the first company's name,
											// summary account and type, and only its balances are
											// merged.
											if (!LedgerAccountExists(CmbLgr, accountNumber))
											{
												// For a new account, type and debit/credit come from
												// the ref arguments of Lgr_Acn_Uns rather than from
												// the fetched acttyp and dbtcrd columns.
												global::ZalriRix.BusinessLogic.GL.Lgr_Acn_Uns(transaction, accountNumber, ref accountType, ref debitCredit);
												LedgerAccount ledgerAccount = new LedgerAccount(accountNumber, string.Empty, fields[2], null, MBString.Str_Num_Val(fields[3]), null, null, null, null, null, null, accountType, debitCredit, string.Empty, null, null);
												CmbLgr.Add(ledgerAccount);
											}
										}
									}

									int combinedOldestYear = 0;
									string combinedOldestPeriodStatus = global::ZalriRix.Reporting.AccountingReports.GetOldestPeriodStatus(combinedConnection);
									// The combined company's own oldest year bounds its balance
									// query; this call also overwrites oldestPeriod.
									ReportUtilities.GetPeriodAndYearFromCriteria(combinedOldestPeriodStatus, out oldestPeriod, out combinedOldestYear);
									strFieldList = "recnum,lgract,actprd,postyr,balnce";
									strSQL = "Select " + strFieldList + " From LgrBal Where postyr >= " + combinedOldestYear.ToString() + " And postyr <= " + reportingYear.ToString() + " Order by RecNum";
									fields = new string[6];
									RowData combinedBalanceData = MiddleMan.ReadData(transaction, strSQL);
									List<string> combinedBalanceRows = combinedBalanceData.GetFieldData();
									rowCount = combinedBalanceRows.Count;
									if (rowCount > 0)
									{
										foreach (string combinedBalanceRow in combinedBalanceRows)
										{
											fields = MBString.ConvertToStringArray(combinedBalanceRow);
											accountNumber = MBString.Str_Num_Val(fields[2]);
											int postingYear = (int)MBString.Str_Num_Val(fields[4]);
											int postingPeriod = (int)MBString.Str_Num_Val(fields[3]);
											// Balances are merged by account, period and year. On
											// a match, the amount is added in place, because
											// LedgerBalanceRecord returns the list's own object;
											// otherwise a new record is appended. Example: both
											// companies hold 1,000 in the same account and period,
											// leaving one record of 2,000.
											LedgerAccountBalance existingBalance = LedgerBalanceRecord(CmbBal, accountNumber, postingPeriod, postingYear);
											if (existingBalance == null)
											{
												// Each new record gets the next number after the
												// highest one so far.
												balanceRecordNumber++;
												LedgerAccountBalance balanceRecord = new LedgerAccountBalance(balanceRecordNumber, MBString.Str_Num_Val(fields[2]), (int)MBString.Str_Num_Val(fields[3]), (int)MBString.Str_Num_Val(fields[4]), MBString.Str_Num_Val(fields[5]), decimal.Zero);
												CmbBal.Add(balanceRecord);
											}
											else
											{
												existingBalance.Balance += MBString.Str_Num_Val(fields[5]);
											}
										}
									}

									// Commit comes before the message check, so any messages
									// collected during the reads can be shown in the scrollable
									// box.
									transaction.Commit();
									if (transaction.HasMessages())
									{
										using (ScrollableMessage message = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
										{
											message.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1);
										}
									}
								}
							}
						}
					}
				}

				//
				//  Balance sheet
				//
				St[1] = "Assets";
				// astrDynamicHeader[1] is the part name repeated on each new page; it changes to
				// Liabilities, Equity and then Income and Expenses as the report moves on.
				astrDynamicHeader[1] = "Assets";
				ReportUtilities.Rpt_Usg_Str(connection, "lgract*pgehdr", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
				if (Financial_Report_UserCanceled())
				{
					return;
				}

				// with rounding, a first pass only calculates the totals so the rounding adjustment is known
				if (GlobalValues.RptCk1 == 1)
				{
					// With rounding on, the loop below first runs with blnFirstPass true, printing
					// nothing and only gathering totals; SetDollarRounding(true) sets a shared
					// ReportUtilities option.
					blnFirstPass = true;
					ReportUtilities.SetDollarRounding(true);
				}

				// Computed once from all loaded balances before the reporting year and used by
				// both passes.
				profitLossPriorYears = GetPriorYearRetainedEarnings(CmbLgr, CmbBal, reportingYear);

				// Runs once when rounding is off; with rounding on it runs twice and leaves at the
				// end of the printing pass.
				while (true)
				{
					// Fst and Lst give the type range of each section; Current Assets spans types
					// 1 and 2.
					Ttl = "Current Assets";
					Fst = decimal.One;
					Lst = new decimal(2);
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					// Each section's SctTtl is copied into its own running figure and then
					// cleared, since the section printer only adds to it.
					curCurrentAssets = SctTtl;
					if (blnFirstPass)
					{
						// On the first pass the unrounded asset figure is built: current, WIP,
						// long term and other assets are added, and accumulated depreciation is
						// subtracted.
						curAssetsNoRound = curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					Ttl = "WIP Assets";
					Fst = new decimal(3);
					Lst = new decimal(3);
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					curWipAssets = SctTtl;
					if (blnFirstPass)
					{
						curAssetsNoRound += curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					Ttl = "Long Term Assets";
					Fst = new decimal(5);
					Lst = new decimal(5);
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					curLongTermAssets = SctTtl;
					// curTotalAssets is built in steps: current plus WIP plus long term here, then
					// less depreciation and plus other assets below.
					curTotalAssets = curCurrentAssets + curWipAssets + SctTtl;
					if (blnFirstPass)
					{
						curAssetsNoRound += curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					Ttl = "Accumulated Depreciation";
					Fst = new decimal(6);
					Lst = new decimal(6);
					// This only drops the blank line after this section's total, so the Net Long
					// Term Assets line follows it directly.
					blnSkipSpaceAfterSection = true;
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					blnSkipSpaceAfterSection = false;
					// Example: long term assets of 50,000 and depreciation of 12,000 give net long
					// term assets of 38,000 and take 12,000 off total assets.
					curNetLongTermAssets = curLongTermAssets - SctTtl;
					curTotalAssets -= SctTtl;
					if (blnFirstPass)
					{
						curAssetsNoRound -= curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					strFormula = string.Empty;
					if (!blnFirstPass)
					{
						GrdTtl = curNetLongTermAssets;
						Ttl = "Net Long Term Assets";
						blnLeftAlignedTotal = true;
						blnPrintLeftSingleLine = true;
						// The formula is the long-term total minus ABS of the depreciation total.
						strFormula = "lgract*actamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + GlobalValues.CHR167;
						if (aAccountTypeBalanceGUID[6].Length > 0)
						{
							strFormula = strFormula + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + GlobalValues.CHR167 + ")";
						}
						// Net long term assets prints as a left-aligned total with a left single
						// rule above it; both flags are cleared right after.
						Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strFormula, ref indirectFormulaGUID);
						blnPrintLeftSingleLine = false;
						blnLeftAlignedTotal = false;
					}

					Ttl = "Other Assets";
					Fst = new decimal(4);
					Lst = new decimal(4);
					blnSkipSpaceAfterSection = true;
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					blnSkipSpaceAfterSection = false;
					curTotalAssets += SctTtl;
					if (blnFirstPass)
					{
						curAssetsNoRound += curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}

					if (!blnFirstPass)
					{
						// Total Assets closes the part: a single rule above, a double rule below
						// (PrntDblLn -1), no blank line after, and a reset second-column flag so
						// it gets a dollar sign.
						blnEndofSection = true;
						PrntDblLn = -1;
						blnPrintSingleLine = true;
						blnPrintedSignSecondCol = false;
						GrdTtl = curTotalAssets;
						// The assets formula sums the totals of types 1 to 5 inside parentheses
						// and subtracts ABS of the type 6 total; a type with no printed total is
						// left out.
						strFormula = "lgract*actamt" + GlobalValues.CHR164 + "(";
						if (aAccountTypeBalanceGUID[1].Length > 0)
						{
							strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[1] + GlobalValues.CHR167;
						}
						if (aAccountTypeBalanceGUID[2].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[2] + GlobalValues.CHR167;
						}
						if (aAccountTypeBalanceGUID[3].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[3] + GlobalValues.CHR167;
						}
						if (aAccountTypeBalanceGUID[4].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[4] + GlobalValues.CHR167;
						}
						if (aAccountTypeBalanceGUID[5].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[5] + GlobalValues.CHR167;
						}
						strFormula += ")";
						if (aAccountTypeBalanceGUID[6].Length > 0)
						{
							strFormula = strFormula + "-ABS(" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[6] + GlobalValues.CHR167 + ")";
						}
						Ttl = "Total Assets";
						Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strFormula, ref indirectFormulaGUID);
						PrntDblLn = 0;
						blnPrintSingleLine = false;
						blnEndofSection = false;
					}

					SctTtl = 0;
					// SctTtl and GrdTtl are cleared before the liabilities part.
					astrDynamicHeader[1] = "Liabilities";
					GrdTtl = 0;
					if (!blnFirstPass)
					{
						// If the fit check starts a new page, the repeated page header already
						// shows Liabilities; otherwise a blank line, the Liabilities header and
						// another blank line are printed here.
						if (!Printed_Dynamic_Header(connection, "2,1,2,3", RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader))
						{
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
							St[1] = "Liabilities";
							ReportUtilities.Rpt_Usg_Str(connection, "lgract*pgehdr", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
						}
						if (Financial_Report_UserCanceled())
						{
							return;
						}
					}

					Ttl = "Current Liabilities";
					Fst = new decimal(7);
					Lst = new decimal(7);
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					curCurrentLiabilities = SctTtl;
					if (blnFirstPass)
					{
						curLiabilitiesEquityNoRound = curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					Ttl = "Long Term Liabilities";
					Fst = new decimal(8);
					Lst = new decimal(8);
					blnSkipSpaceAfterSection = true;
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					blnSkipSpaceAfterSection = false;
					curLongTermLiabilities = SctTtl;
					// Total liabilities are current plus long term, for example 8,000 + 20,000 =
					// 28,000.
					curTotalLiabilities = curCurrentLiabilities + curLongTermLiabilities;
					if (blnFirstPass)
					{
						curLiabilitiesEquityNoRound += curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					if (!blnFirstPass)
					{
						Ttl = "Total Liabilities";
						blnPrintSingleLine = true;
						GrdTtl = curTotalLiabilities;
						// The liabilities formula adds the totals of types 7 and 8.
						strFormula = "lgract*actamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + GlobalValues.CHR167;
						if (aAccountTypeBalanceGUID[8].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + GlobalValues.CHR167;
						}
						Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strFormula, ref indirectFormulaGUID);
						blnPrintSingleLine = false;

						// Same header handling as for Liabilities, now for Equity.
						astrDynamicHeader[1] = "Equity";
						if (!Printed_Dynamic_Header(connection, "2,1,2,3", RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader))
						{
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
							St[1] = "Equity";
							ReportUtilities.Rpt_Usg_Str(connection, "lgract*pgehdr", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
						}
						if (Financial_Report_UserCanceled())
						{
							return;
						}
					}

					Ttl = "Equity/Capital";
					Fst = new decimal(9);
					Lst = new decimal(9);
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					curEquity = SctTtl;
					if (blnFirstPass)
					{
						curLiabilitiesEquityNoRound += curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					Ttl = "Owner's Drawing/Dividend";
					Fst = new decimal(10);
					Lst = new decimal(10);
					if (Financial_Report_UserCanceled())
					{
						return;
					}
					// The drawing total is later subtracted from equity.
					Financial_Report_PrtSct(connection, profitLossPriorYears, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, oldestPeriod, oldestYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
					curDrawing = SctTtl;
					if (blnFirstPass)
					{
						// Drawing is subtracted from the unrounded liabilities-and-equity figure,
						// matching curEquity - curDrawing below.
						curLiabilitiesEquityNoRound -= curSctTtlNoRound;
						curSctTtlNoRound = 0;
					}
					SctTtl = 0;

					// The profit line covers every income statement type, 11 to 17, year to date;
					// pftGUID is cleared first, so an empty value means no profit line printed.
					Ttl = "Current Profit (Loss)";
					Fst = new decimal(11);
					Lst = new decimal(17);
					pftGUID = string.Empty;
					Financial_Report_PrtPft(connection, CmbLgr, CmbBal, blnFirstPass, GlobalValues.RptCk1, ref TtlPft, ref curTtlProfitNoRound, Fst, Lst, ref curAccountTotal, reportingPeriod, reportingYear, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, blnPrintedDollarSign, ref blnPrintedSignFirstCol, NumFld, ref pftGUID);

					Ttl = "Total Equity/Capital";
					// Example: equity of 40,000, drawing of 5,000 and profit of 1,800 give total
					// equity of 36,800.
					curTotalEquity = curEquity - curDrawing + TtlPft;
					if (blnFirstPass)
					{
						// The unrounded profit completes the unrounded liabilities-and-equity
						// figure; with rounding off this branch never runs.
						curLiabilitiesEquityNoRound += curTtlProfitNoRound;
						curSctTtlNoRound = 0;
					}
					else
					{
						GrdTtl = curTotalEquity;
						blnSkipSpaceAfterTotal = true;
						// The equity formula adds the type 9 subtotal, the type 10 total and the
						// profit line.
						strFormula = "lgract*actamt" + GlobalValues.CHR164 + GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + GlobalValues.CHR167;
						if (aAccountTypeBalanceGUID[10].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + GlobalValues.CHR167;
						}
						if (pftGUID.Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + pftGUID + GlobalValues.CHR167;
						}
						Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strFormula, ref indirectFormulaGUID);
						blnSkipSpaceAfterTotal = false;

						// Total Liabilities and Equity uses the same rule layout as Total Assets
						// and resets the second-column flag so it carries a dollar sign.
						PrntDblLn = -1;
						blnPrintedSignSecondCol = false;
						blnPrintSingleLine = true;
						// Example: total liabilities of 28,000 plus total equity of 36,800 give
						// 64,800.
						GrdTtl = curTotalLiabilities + curTotalEquity;
						strFormula = "lgract*actamt" + GlobalValues.CHR164 + "(";
						if (aAccountTypeBalanceGUID[7].Length > 0)
						{
							strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[7] + GlobalValues.CHR167;
						}
						if (aAccountTypeBalanceGUID[8].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[8] + GlobalValues.CHR167;
						}
						if (aAccountTypeBalanceGUID[9].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[9] + GlobalValues.CHR167;
						}
						strFormula += ")";
						if (aAccountTypeBalanceGUID[10].Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[10] + GlobalValues.CHR167;
						}
						if (pftGUID.Length > 0)
						{
							strFormula = strFormula + "+" + GlobalValues.CHR167 + pftGUID + GlobalValues.CHR167;
						}
						Ttl = "Total Liabilities and Equity";
						Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strFormula, ref indirectFormulaGUID);
						blnPrintSingleLine = false;
						PrntDblLn = 0;
						// The balance sheet ends with a forced page break, so the income statement
						// starts on a new page.
						ReportUtilities.Rpt_New_Pge(connection, ref DtlTxt, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
					}

					// The printing pass leaves the loop here; only a first pass goes on to the
					// adjustment step.
					if (!blnFirstPass)
					{
						break;
					}

					// when the unrounded books balance, the difference of the rounded totals is the rounding adjustment
					if (curAssetsNoRound - curLiabilitiesEquityNoRound == 0)
					{
						// The adjustment is set only when the unrounded books balance. Example:
						// unrounded assets and unrounded liabilities-and-equity both 10,000.80,
						// rounded assets 10,001 and rounded liabilities plus equity 10,000, giving
						// an adjustment of 1. On the printing pass the section printer adds it to
						// the equity subtotal, so both rounded sides agree; otherwise it stays 0
						// and no adjustment line prints.
						curRoundAdjustment = curTotalAssets - (curTotalLiabilities + curTotalEquity);
					}
					// The second pass runs the same steps with printing on; astrDynamicHeader goes
					// back to Assets, which the first pass changed to Liabilities.
					blnFirstPass = false;
					astrDynamicHeader[1] = "Assets";
				}

				//
				//  Income statement
				//
				TxtHgt = 0;
				SctTtl = 0;
				GrdTtl = 0;
				astrDynamicHeader[1] = "Income and Expenses";
				St[1] = "Income and Expenses";
				ReportUtilities.Rpt_Usg_Str(connection, "lgract*pgehdr", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				// Sign flags are cleared, so the first figures in each column of the income
				// statement get a dollar sign again.
				blnPrintedSignFirstCol = false;
				blnPrintedSignSecondCol = false;

				Ttl = "Operating Income";
				Fst = new decimal(11);
				Lst = new decimal(11);
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				// Income statement sections pass zero prior-year profit and period 1 of the
				// reporting year as the start, so every figure is year to date; blnFirstPass is
				// false here in both rounding modes.
				Financial_Report_PrtSct(connection, decimal.Zero, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, 1, reportingYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
				curOperatingIncome = SctTtl;
				SctTtl = 0;

				Ttl = "Direct Expense";
				Fst = new decimal(13);
				Lst = new decimal(13);
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				Financial_Report_PrtSct(connection, decimal.Zero, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, 1, reportingYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
				curDirectExpense = SctTtl;
				// Gross profit is operating income less direct and equipment expense, for example
				// 90,000 - 40,000 - 10,000 = 40,000.
				curGrossProfit = curOperatingIncome - curDirectExpense;
				SctTtl = 0;

				Ttl = "Equipment/Shop Expense";
				Fst = new decimal(14);
				Lst = new decimal(14);
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				Financial_Report_PrtSct(connection, decimal.Zero, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, 1, reportingYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
				curEquipmentExpense = SctTtl;
				curGrossProfit -= curEquipmentExpense;
				SctTtl = 0;

				// PrntDblLn is cleared so the expense total prints no double rule.
				PrntDblLn = 0;
				Ttl = "Total Direct and Equipment/Shop Expense";
				GrdTtl = curDirectExpense + curEquipmentExpense;
				blnLeftAlignedTotal = true;
				blnSkipSpaceAfterTotal = true;
				// The combined expense total refers to the totals of types 13 and 14.
				strFormula = "lgract*actamt" + GlobalValues.CHR164;
				if (aAccountTypeBalanceGUID[13].Length > 0)
				{
					strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
				}
				if (aAccountTypeBalanceGUID[14].Length > 0)
				{
					strFormula = strFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
				}
				// Left-aligned and with no blank line after, so Gross Profit follows it directly.
				Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strFormula, ref indirectFormulaGUID);
				blnLeftAlignedTotal = false;
				blnSkipSpaceAfterTotal = false;

				GrdTtl = curGrossProfit;
				Ttl = "Gross Profit";
				blnPrintSingleLine = true;
				strFormula = "lgract*actamt" + GlobalValues.CHR164;
				if (aAccountTypeBalanceGUID[11].Length > 0)
				{
					strFormula = strFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + GlobalValues.CHR167;
				}
				if (aAccountTypeBalanceGUID[13].Length > 0)
				{
					strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + GlobalValues.CHR167;
				}
				if (aAccountTypeBalanceGUID[14].Length > 0)
				{
					strFormula = strFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + GlobalValues.CHR167;
				}
				Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strFormula, ref indirectFormulaGUID);
				// The Gross Profit line's GUID is kept for the operations and before-tax formulas,
				// which reference it instead of repeating its parts.
				grossProfitGUID = indirectFormulaGUID;
				blnPrintSingleLine = false;

				Ttl = "Overhead Expense";
				Fst = new decimal(15);
				Lst = new decimal(15);
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				Financial_Report_PrtSct(connection, decimal.Zero, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, 1, reportingYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
				curOverheadExpense = SctTtl;
				// curNetIncome starts as gross profit less overhead, then takes administrative
				// expense, other income and after-tax expense in turn.
				curNetIncome = curGrossProfit - curOverheadExpense;
				SctTtl = 0;

				Ttl = "Administrative Expense";
				Fst = new decimal(16);
				Lst = new decimal(16);
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				Financial_Report_PrtSct(connection, decimal.Zero, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, 1, reportingYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
				curAdministrativeExpense = SctTtl;
				curNetIncome -= curAdministrativeExpense;
				SctTtl = 0;

				Ttl = "Total Indirect Expense";
				GrdTtl = curOverheadExpense + curAdministrativeExpense;
				blnLeftAlignedTotal = true;
				blnSkipSpaceAfterTotal = true;
				strIndirectFormula = "lgract*actamt" + GlobalValues.CHR164;
				if (aAccountTypeBalanceGUID[15].Length > 0)
				{
					strIndirectFormula = strIndirectFormula + GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + GlobalValues.CHR167;
				}
				if (aAccountTypeBalanceGUID[16].Length > 0)
				{
					strIndirectFormula = strIndirectFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + GlobalValues.CHR167;
				}
				Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strIndirectFormula, ref indirectFormulaGUID);
				// Kept, like grossProfitGUID, for the two formulas that follow.
				indirectExpenseGUID = indirectFormulaGUID;
				blnLeftAlignedTotal = false;
				blnSkipSpaceAfterTotal = false;

				Ttl = "Income from Operations";
				strOperationsFormula = "lgract*actamt" + GlobalValues.CHR164;
				if (grossProfitGUID.Length > 0)
				{
					strOperationsFormula = strOperationsFormula + GlobalValues.CHR167 + grossProfitGUID + GlobalValues.CHR167;
				}
				if (indirectExpenseGUID.Length > 0)
				{
					strOperationsFormula = strOperationsFormula + "-" + GlobalValues.CHR167 + indirectExpenseGUID + GlobalValues.CHR167;
				}
				// Example: gross profit of 40,000, overhead of 12,000 and administrative expense
				// of 8,000 give income from operations of 20,000.
				GrdTtl = curGrossProfit - (curOverheadExpense + curAdministrativeExpense);
				blnPrintSingleLine = true;
				Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strOperationsFormula, ref indirectFormulaGUID);
				blnPrintSingleLine = false;
				SctTtl = 0;

				Ttl = "Other Income";
				Fst = new decimal(12);
				Lst = new decimal(12);
				// No blank line after Other Income, so Net Income Before Tax follows directly.
				blnSkipSpaceAfterSection = true;
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				Financial_Report_PrtSct(connection, decimal.Zero, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, 1, reportingYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
				blnSkipSpaceAfterSection = false;
				curOtherIncome = SctTtl;
				curNetIncome += curOtherIncome;
				SctTtl = 0;

				Ttl = "Net Income Before Tax";
				GrdTtl = curNetIncome;
				// The single rule above Net Income Before Tax appears only when other income is
				// more than 0.005 in absolute value; 0.004 prints no rule.
				if (System.Math.Abs(curOtherIncome) > 0.005m)
				{
					blnPrintSingleLine = true;
				}
				strNetBeforeTaxFormula = "lgract*actamt" + GlobalValues.CHR164;
				if (grossProfitGUID.Length > 0)
				{
					strNetBeforeTaxFormula = strNetBeforeTaxFormula + GlobalValues.CHR167 + grossProfitGUID + GlobalValues.CHR167;
				}
				if (indirectExpenseGUID.Length > 0)
				{
					strNetBeforeTaxFormula = strNetBeforeTaxFormula + "-" + GlobalValues.CHR167 + indirectExpenseGUID + GlobalValues.CHR167;
				}
				if (aAccountTypeBalanceGUID[12].Length > 0)
				{
					strNetBeforeTaxFormula = strNetBeforeTaxFormula + "+" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + GlobalValues.CHR167;
				}
				// The before-tax formula is gross profit minus indirect expense plus the type 12
				// total.
				Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strNetBeforeTaxFormula, ref indirectFormulaGUID);
				netIncomeBeforeTaxGUID = indirectFormulaGUID;
				blnPrintSingleLine = false;

				Ttl = "After Tax Expense";
				Fst = new decimal(17);
				Lst = new decimal(17);
				blnSkipSpaceAfterSection = true;
				if (Financial_Report_UserCanceled())
				{
					return;
				}
				Financial_Report_PrtSct(connection, decimal.Zero, CmbLgr, CmbBal, Fst, Lst, NumFld, blnFirstPass, St, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, blnPrintedDollarSign, curRoundAdjustment, ref SctTtl, ref curSctTtlNoRound, Ttl, GlobalValues.RptCk1, blnEndofSection, blnSkipSpaceAfterSection, reportingPeriod, reportingYear, 1, reportingYear, ref blnPrintedSignFirstCol, ref blnPrintedSignSecondCol, ref blnPrintedRoundingAdj, aAccountTypeBalanceGUID);
				blnSkipSpaceAfterSection = false;
				curAfterTaxExpense = SctTtl;
				// Example: income before tax of 20,500 less after-tax expense of 4,000 gives net
				// income of 16,500.
				curNetIncome -= curAfterTaxExpense;
				GrdTtl = curNetIncome;
				// Net income gets the double rule and a fresh dollar sign; the single rule above
				// it appears only when after-tax expense is more than 0.005 in absolute value.
				PrntDblLn = -1;
				blnPrintedSignSecondCol = false;
				Ttl = "Net Income";
				if (System.Math.Abs(curAfterTaxExpense) > 0.005m)
				{
					blnPrintSingleLine = true;
				}
				strNetIncomeFormula = "lgract*actamt" + GlobalValues.CHR164;
				if (netIncomeBeforeTaxGUID.Length > 0)
				{
					strNetIncomeFormula = strNetIncomeFormula + GlobalValues.CHR167 + netIncomeBeforeTaxGUID + GlobalValues.CHR167;
				}
				if (aAccountTypeBalanceGUID[17].Length > 0)
				{
					strNetIncomeFormula = strNetIncomeFormula + "-" + GlobalValues.CHR167 + aAccountTypeBalanceGUID[17] + GlobalValues.CHR167;
				}
				Financial_Report_PrtTtl(connection, blnLeftAlignedTotal, PrntDblLn, blnPrintSingleLine, blnPrintLeftSingleLine, RptLns, ref TxtHgt, ref DtlTxt, ref GlobalValues.RptHdr, astrDynamicHeader, St, Ttl, GrdTtl, ref blnPrintedSignSecondCol, blnEndofSection, blnSkipSpaceAfterTotal, strNetIncomeFormula, ref indirectFormulaGUID);
				blnPrintSingleLine = false;

				Cursor.Current = Cursors.Default;
				// Rpt_End_Rpt is reached only when nothing cancelled the run.
				ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
			}
		}

		/// <summary>
		/// Returns the Balance of the first record in CmbBal order for the account, period and
		/// year, or 0 when there is none. It does not sum, so the result is that single period's
		/// stored balance.
		/// </summary>
		private static decimal GetAccountPeriodBalance(List<LedgerAccountBalance> CmbBal, decimal ledgerAccount, int period, int year)
		{
			decimal GetAccountPeriodBalance = 0;
			var cmbBalList = from balRecord in CmbBal
							  where balRecord.LedgerAccount == ledgerAccount && balRecord.Year == year && balRecord.Period == period
							  select balRecord;
			foreach (LedgerAccountBalance balRecord in cmbBalList)
			{
				GetAccountPeriodBalance = balRecord.Balance;
				break;
			}

			return GetAccountPeriodBalance;
		}

		/// <summary>
		/// Sums an account's balances from period1 of year1 to period2 of year2, skipping records
		/// with period 0 or below. Within one year, only periods period1 to period2 count. Across
		/// years, the first year counts periods from period1, the last year counts periods up to
		/// period2, and any year in between counts in full. Example: from period 10 of year Y to
		/// period 3 of year Y+2, year Y adds periods 10 and up, Y+1 adds all, and Y+2 adds 1 to 3.
		/// Returns 0 when nothing matches.
		/// </summary>
		private static decimal AccumulateAccountEndingBalance(List<LedgerAccountBalance> CmbBal, decimal ledgerAccount, int period1, int period2, int year1, int year2)
		{
			decimal AccumulateAccountEndingBalance = 0;
			var accountBalanceList = from balRecord in CmbBal
							  where balRecord.LedgerAccount == ledgerAccount && balRecord.Year >= year1 && balRecord.Year <= year2 && balRecord.Period > 0
							  select balRecord;

			foreach (LedgerAccountBalance balRecord in accountBalanceList)
			{

				int tmpPeriod = balRecord.Period;
				int tmpYear = balRecord.Year;

				if (year1 == year2)
				{
					//Same year, so only add balances in the period range
					if (tmpPeriod >= period1 && tmpPeriod <= period2)
					{
						AccumulateAccountEndingBalance += balRecord.Balance;
					}
				}
				else if (tmpYear == year1)
				{
					//First year of the range, so collect periods from the start of the range
					if (tmpPeriod >= period1)
					{
						AccumulateAccountEndingBalance += balRecord.Balance;
					}
				}
				else if (tmpYear == year2)
				{
					//Last year of the range, so collect periods up to the end of the range
					if (tmpPeriod <= period2)
					{
						AccumulateAccountEndingBalance += balRecord.Balance;
					}
				}
				else
				{
					// years between the start and end of the range count in full
					AccumulateAccountEndingBalance += balRecord.Balance;
				}
			}
			return AccumulateAccountEndingBalance;
		}

		/// <summary>
		/// Finds the first record for the account, period and year, or null. The record returned is
		/// the list element itself, so changing its Balance changes CmbBal; the merge step relies
		/// on this.
		/// </summary>
		private static LedgerAccountBalance LedgerBalanceRecord(List<LedgerAccountBalance> CmbBal, decimal ledgerAccount, int period, int year)
		{
			LedgerAccountBalance LedgerBalanceRecord = null;
			var cmbBalList = from balRecord in CmbBal
							 where balRecord.LedgerAccount == ledgerAccount && balRecord.Year == year && balRecord.Period == period
							 select balRecord;
			foreach (LedgerAccountBalance balRecord in cmbBalList)
			{
				LedgerBalanceRecord = balRecord;
				break;
			}

			return LedgerBalanceRecord;
		}

		/// <summary>
		/// True when any account in CmbLgr has this record number.
		/// </summary>
		private static bool LedgerAccountExists(List<LedgerAccount> CmbLgr, decimal ledgerAccount)
		{
			bool LedgerAccountExists = false;
			var cmbLgrList = from lgrRecord in CmbLgr
							 where lgrRecord.RecordNumber == ledgerAccount
							 select lgrRecord;
			foreach (LedgerAccount lgrRecord in cmbLgrList)
			{
				LedgerAccountExists = true;
				break;

			}

			return LedgerAccountExists;
		}

		/// <summary>
		/// Sums, over every income statement account (type 11 and up), all balances posted in years
		/// before reportingYear, adding types 11 and 12 and subtracting types 13 and up. Example:
		/// prior income of 8,000 and prior expenses of 5,000 give 3,000. Only years loaded into
		/// CmbBal count, so the sum starts at the oldest year on file. The sort by type does not
		/// change the result.
		/// </summary>
		private static decimal GetPriorYearRetainedEarnings(List<LedgerAccount> CmbLgr, List<LedgerAccountBalance> CmbBal, int reportingYear)
		{
			decimal GetPriorYearRetainedEarnings = 0;

			var lgrList = from lgrRecord in CmbLgr
						  where lgrRecord.AccountType >= 11
						  orderby lgrRecord.AccountType
						  select lgrRecord;

			foreach (LedgerAccount lgrRecord in lgrList)
			{
				var accountType = lgrRecord.AccountType;
				var recordNumber = lgrRecord.RecordNumber;

				if (accountType < 13)
				{
					GetPriorYearRetainedEarnings = GetPriorYearRetainedEarnings + AccumulatePriorYearAccountBeginningBalance(CmbBal, recordNumber, reportingYear);

				}
				else
				{
					GetPriorYearRetainedEarnings = GetPriorYearRetainedEarnings - AccumulatePriorYearAccountBeginningBalance(CmbBal, recordNumber, reportingYear);
				}
			}

			return GetPriorYearRetainedEarnings;
		}

		/// <summary>
		/// Adds every positive-period balance of the account from years before reportingYear;
		/// returns 0 when there are none.
		/// </summary>
		private static decimal AccumulatePriorYearAccountBeginningBalance(List<LedgerAccountBalance> CmbBal, decimal ledgerAccount, int reportingYear)
		{
			decimal AccumulatePriorYearAccountBeginningBalance = 0;

			var accountBalanceList = from balRecord in CmbBal
									 where balRecord.LedgerAccount == ledgerAccount && balRecord.Year < reportingYear && balRecord.Period > 0
									 select balRecord;

			foreach (LedgerAccountBalance balRecord in accountBalanceList)
			{
				AccumulatePriorYearAccountBeginningBalance += balRecord.Balance;
			}

			return AccumulatePriorYearAccountBeginningBalance;
		}

		#region companycombine

		/// <summary>
		/// Returns true for any input without reading the list.
		/// </summary>
		private static Boolean CombinedCompanyLedgerAccountTableExists(string selectedCompanies)
		{
			Boolean bExists = true;
			return bExists;
		}

		/// <summary>
		/// Returns false at the first combined company whose fiscal year end month, read from field
		/// fscyrd of lgrset, differs from the current company's, after telling the user which
		/// company it is. selectedCompanies is this method's own copy, so using it up here leaves
		/// the caller's list unchanged. An empty list returns true.
		/// </summary>
		private static Boolean CombinedCompanyMatchesFiscalYearEndMonth(string selectedCompanies, int currentCompanyFiscalYearEndMonth)
		{
			while (selectedCompanies.Length > 0)
			{
				string databaseName = MBString.Str_Nxt_Str(1, ref selectedCompanies, "\t").Trim();
				RENBEREN.SQL.Database combinedCompanyDatabase = DatabaseConnection.singleton.Database.Server.GetDatabase(databaseName);

				using (RENBEREN.SQL.Connection dataConnection = combinedCompanyDatabase.CreateConnection())
				{
					string fieldName = "fscyrd";
					string fiscalYearEndDate = MiddleMan.GetField(dataConnection, "lgrset", fieldName, "", "");
					int fiscalYearEnd = MBDate.GetMonthValue(fiscalYearEndDate);

					if (fiscalYearEnd != currentCompanyFiscalYearEndMonth)
					{
						MBMessageBox.mbMsgBox("Unable to complete report. " + combinedCompanyDatabase.Name + " company does not have the same month for the fiscal year end as the current company.");
						return false;
					}
				}

			}

			return true;
		}

		/// <summary>
		/// Returns false at the first combined company whose available fiscal years lack the
		/// reporting year, with a message naming that company; otherwise returns true. Like the
		/// fiscal month check, it works on its own copy of the list.
		/// </summary>
		private static Boolean CombinedCompanyBooksContainSelectedYear(string selectedCompanies, int currentCompanySelectedYear)
		{
			while (selectedCompanies.Length > 0)
			{
				string databaseName = MBString.Str_Nxt_Str(1, ref selectedCompanies, "\t").Trim();

				using (RENBEREN.SQL.Database database = DatabaseConnection.singleton.Database.Server.GetDatabase(databaseName))
				{
					using (RENBEREN.SQL.Connection dataConnection = database.CreateConnection())
					{
						List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(dataConnection, false);

						if (fiscalYears.Contains(currentCompanySelectedYear) == false)
						{
							MBMessageBox.mbMsgBox("Unable to complete report. The reporting period could not be found in the books for " + database.Name + ".");
							return false;
						}
					}
				}
			}

			return true;
		}

		#endregion CompanyCombine
	}
}
