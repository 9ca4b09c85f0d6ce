/*
 * Prints the total and subtotal lines of an income statement and attaches to each derived amount a
 * formula that points back at earlier printed lines by their report GUIDs.
 * Print_Income_Statement_Totals first prints the total for the account type it is given, unless
 * that total is near zero and zero skipping is on. It then records that line's GUID in
 * aAccountTypeBalanceGUID, and its type-specific branches build net income before tax, direct
 * expense and gross profit, indirect expense and income from operations, and net income. Those
 * branches work from acurTtlBal and from GUIDs stored by earlier calls. Text, height, header and
 * sign flags pass through ref parameters that the caller keeps between calls.
 */
using System;
using System.Data.OleDb;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
	{
		/// <summary>
		/// Forwards to the overload that also takes an instance ID. In the fourth position it
		/// passes GlobalValues.RptCk1, so the intSkip0Accounts argument received here is not
		/// forwarded.
		/// </summary>
		private static void Print_Comparitive_Income_Statement_Totals(decimal[] acurTtlBal, decimal[] acurTtlYtd, int intActTyp, int intSkip0Accounts, string[] astrLgrTyp, bool blnShowDecimal, decimal curPrd, decimal curYtd, string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt, string[] aAccountTypeBalanceGUID,string[] aAccountTypeBalanceComparisonGUID, ref string operatingIncomeGUID, ref string operatingIncomeComaparisonGUID)
        {
			// An empty instance ID is passed on as-is.
			string instanceID = string.Empty;
            Print_Comparitive_Income_Statement_Totals(acurTtlBal,  acurTtlYtd,  intActTyp, ZalriRix.ReportManager.GlobalValues.RptCk1,  astrLgrTyp,  blnShowDecimal,  curPrd, curYtd,  astrRptLns, strRptHdr,  ref strDtlTxt,  ref lngTxtHgt, aAccountTypeBalanceGUID, aAccountTypeBalanceComparisonGUID, ref operatingIncomeGUID, ref operatingIncomeComaparisonGUID , instanceID);
        }

		/// <summary>
		/// Prints one account type's total and any derived lines that follow that type. The
		/// caller's aAccountTypeBalanceGUID entries must be non-null strings, because every formula
		/// step reads .Length on them. An empty entry means that type's total line was never
		/// printed.
		/// </summary>
		private static void Print_Income_Statement_Totals(int intActTyp, decimal[] acurTtlBal, string[] astrRptLns, string strRptHdr, ref string strDtlTxt, ref int lngTxtHgt, ref bool blnPrintedSignFirstCol, ref bool blnPrintedSignSecondCol, int intSkip0Accounts, int intRoundChkVal, string[] astrLgrType, string startTotalGUID, string endTotalGUID, string[] aAccountTypeBalanceGUID)
        {
            decimal curIndExpTtl      = 0;
            decimal curTtlDir         = 0;
            decimal curGrossProfit    = 0;
            decimal curNetBeforeTax   = 0;
            decimal curOprIncome      = 0;
            decimal curNetIncome      = 0;
            string[]  astrText          = new string[3];
            bool      blnPrintedSignLocal;
            string strRptOpr;
            string strCal;
			
            // Slot 1 holds the line's caption and slot 2 its formatted amount, matching the two
            // fields "lgract*ttlnme,lgract*ttlamt" given to Rpt_Usg_Str. Slot 0 is not written.
            astrText[1] = "Total " + astrLgrType[1] + ":";
			
			string startRange;
			
				// A total shows when it would not round to 0.00 or when zero skipping is off
				// (intSkip0Accounts == 0). For example, 0.004 is hidden with skipping on and 0.005
				// is shown.
				if( Math.Abs(acurTtlBal[intActTyp]) >= (decimal)0.005M || intSkip0Accounts == 0)
				{
				// Builds a SUM over the range of detail lines from startTotalGUID to endTotalGUID,
				// with each GUID wrapped in CHR167. The printed total is therefore tied to those
				// lines rather than being a fixed number.
				startRange = "SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + startTotalGUID + ZalriRix.ReportManager.GlobalValues.CHR167 + ".." + ZalriRix.ReportManager.GlobalValues.CHR167 + endTotalGUID + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
                if (intActTyp >= 13 && intActTyp <= 16)
                {
					
					astrText[2] = Format_Dollar_With_Sign(acurTtlBal[intActTyp],  intRoundChkVal,  ref blnPrintedSignFirstCol);
					
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("3,9", astrRptLns,    strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[3],    astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt",    astrRptLns[9],    astrText,    ref strDtlTxt,    ref lngTxtHgt,    ref strRptHdr, "lgract*ttlamt" , startRange);

				}
				else
				{ 
					astrText[2] = Format_Dollar_With_Sign(acurTtlBal[intActTyp],intRoundChkVal,ref blnPrintedSignSecondCol);
					
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("3,12", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[3],    astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[12], astrText, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt" , startRange);

				}
				// Stores the GUID of the total line just printed so that later subtotal formulas
				// can reference it. When the total is skipped, the entry keeps whatever value the
				// caller put there, and the Length checks below leave it out of formulas.
				aAccountTypeBalanceGUID[intActTyp] = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();
				}
		
			// Each case after the type's own total adds the lines that close that section. The
			// derived amounts read totals of other types from acurTtlBal, so those entries must
			// already be filled.
			switch(intActTyp)
			{
					
				case 11:
				case 13:
				case 15:
					if( Math.Abs(acurTtlBal[intActTyp]) >= (decimal)0.005M || intSkip0Accounts == 0)
					{
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6],astrLgrType,ref strDtlTxt,ref lngTxtHgt,ref strRptHdr); 
					}
					break;
				case 12:
					if( Math.Abs(acurTtlBal[12]) >= (decimal)0.005M || intSkip0Accounts == 0)
					{
					
			
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("7,10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[7],   astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
					}
					else
					{
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
					}
					astrText[1]             = "Net Income Before Tax:";
					// For example, with 11=1000, 12=50, 13=400, 14=100, 15=200 and 16=50, the
					// result is 1000+50-400-100-200-50 = 300.
					curNetBeforeTax         = acurTtlBal[12] + acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16];
					astrText[2]             = Format_Dollar_With_Sign(curNetBeforeTax, intRoundChkVal, ref blnPrintedSignSecondCol);
					
					// The formula is the target field, then CHR164, then each GUID in CHR167 with
					// the sign of its term. The first term carries no sign. Signs on later terms
					// stay even when earlier terms are left out, so an empty GUID for 11 makes the
					// formula start with "+".
					strCal = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164;
				
					if(aAccountTypeBalanceGUID[11].Length > 0)
						strCal += ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[12].Length > 0)
						strCal += "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[13].Length > 0)
						strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[14].Length > 0)
						strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[15].Length > 0)
						strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[16].Length > 0)
						strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + ZalriRix.ReportManager.GlobalValues.CHR167;
				
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrText, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt" , strCal);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
					break;
					
				// Type 14 prints two derived lines, a combined 13+14 direct total and then gross
				// profit. Both use the second-column sign flag, while the type 14 total above used
				// the first.
				case 14:
					astrText[1]             = "Total Direct & Equip/Shop Expense:";
					// With 13=400 and 14=100, the combined direct total is 500.
					curTtlDir               = acurTtlBal[13] + acurTtlBal[14];
					astrText[2]             = Format_Dollar_With_Sign(curTtlDir, intRoundChkVal, ref blnPrintedSignSecondCol);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("6,12,7,10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);

					strCal = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164;
				
					if(aAccountTypeBalanceGUID[13].Length > 0)
						strCal += ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[14].Length > 0)
						strCal += "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + ZalriRix.ReportManager.GlobalValues.CHR167;
				
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[12], astrText, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt" , strCal);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
					astrText[1]             = "Gross Profit:";
                    // With 11=1000, 13=400 and 14=100, gross profit is 1000-400-100 = 500. Its
                    // formula references the type totals directly, not the combined direct line
                    // printed above.
                    curGrossProfit          = acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14];
					astrText[2]             = Format_Dollar_With_Sign(curGrossProfit, intRoundChkVal, ref blnPrintedSignSecondCol);

					strCal = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164;
				
					if(aAccountTypeBalanceGUID[11].Length > 0)
						strCal += ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[13].Length > 0)
						strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + ZalriRix.ReportManager.GlobalValues.CHR167;
					if(aAccountTypeBalanceGUID[14].Length > 0)
						strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + ZalriRix.ReportManager.GlobalValues.CHR167;
				
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrText, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt" , strCal);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
					break;

				// Type 16 prints the indirect total (15+16) and then income from operations, which
				// leaves out type 12.
				case 16:
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr); 
				astrText[1]             = "Total Indirect Expense:";
                curIndExpTtl            = acurTtlBal[15] + acurTtlBal[16];
                
				astrText[2]             = Format_Dollar_With_Sign(curIndExpTtl, intRoundChkVal, ref blnPrintedSignSecondCol);
                
				ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("12,7,10", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
				
				strCal = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164;
				
				if(aAccountTypeBalanceGUID[15].Length > 0)
					strCal += ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[16].Length > 0)
					strCal += "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + ZalriRix.ReportManager.GlobalValues.CHR167;
				
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[12], astrText, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt" , strCal);
				
				// Captures the GUID of the indirect total line straight after printing it, so the
				// operations formula can subtract that one line instead of types 15 and 16
				// separately.
				strRptOpr = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUID();

                astrText[1]     = "Income from Operations:";
			    // Continuing the example, indirect is 200+50 = 250, so operations income is
			    // 1000-400-100-250 = 250.
			    curOprIncome    = acurTtlBal[11] - acurTtlBal[13] - acurTtlBal[14] - curIndExpTtl;
                astrText[2]     = Format_Dollar_With_Sign(curOprIncome, intRoundChkVal, ref blnPrintedSignSecondCol);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[7], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
				
				strCal = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164;
				
				if(aAccountTypeBalanceGUID[11].Length > 0)
					strCal += ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[13].Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[14].Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + ZalriRix.ReportManager.GlobalValues.CHR167;
				// If no GUID came back for the indirect line, the operations formula has no
				// indirect term, even though curOprIncome still subtracts curIndExpTtl.
				if(strRptOpr.Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + strRptOpr + ZalriRix.ReportManager.GlobalValues.CHR167;
				
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrText, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt" , strCal);
                
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
				break;

			// Net income takes everything from 11 to 16 as in net income before tax and then
			// subtracts type 17. With 17=60 and the figures above, 300-60 gives 240.
			case 17:

				astrText[1]         = "Net Income:";
                
				curNetIncome    = acurTtlBal[11] + acurTtlBal[12] - acurTtlBal[13] - acurTtlBal[14] - acurTtlBal[15] - acurTtlBal[16] - acurTtlBal[17];
                // A fresh local flag is used here, so the caller's column sign flags are neither
                // read nor changed by the net income amount.
                blnPrintedSignLocal = false;
                astrText[2]     = Format_Dollar_With_Sign(curNetIncome, intRoundChkVal, ref blnPrintedSignLocal);
                if (Math.Abs(acurTtlBal[17]) >= (decimal)0.005M || intSkip0Accounts == 0)
                {
				
					ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("7,10,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[7],   astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
                }
                else
                {
					ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("10,5", astrRptLns, strRptHdr, ref strDtlTxt, ref lngTxtHgt);	
                }
				// The opening parenthesis groups the 11 to 16 terms, so the later type 17 term is
				// subtracted from their combined result.
				strCal = "lgract*ttlamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "(";
				
				if(aAccountTypeBalanceGUID[11].Length > 0)
					strCal += ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[11] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[12].Length > 0)
					strCal += "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[12] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[13].Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[13] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[14].Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[14] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[15].Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[15] + ZalriRix.ReportManager.GlobalValues.CHR167;
				if(aAccountTypeBalanceGUID[16].Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[16] + ZalriRix.ReportManager.GlobalValues.CHR167;
				
				// The group is closed even if no GUID inside it was present, which gives "("
				// directly followed by ")".
				strCal += ")";
				
				if(aAccountTypeBalanceGUID[17].Length > 0)
					strCal += "-" + ZalriRix.ReportManager.GlobalValues.CHR167 + aAccountTypeBalanceGUID[17] + ZalriRix.ReportManager.GlobalValues.CHR167;
				
				
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*ttlnme,lgract*ttlamt", astrRptLns[10], astrText, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr, "lgract*ttlamt" , strCal);
                                              
				
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[5], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", astrRptLns[6], astrLgrType, ref strDtlTxt, ref lngTxtHgt, ref strRptHdr);
				
                break;
			}
		}
	}
}
