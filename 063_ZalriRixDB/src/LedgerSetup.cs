/*
 * Reads the general-ledger setup record from the lgrset table in the data folder and hands its
 * values back through ref parameters. The two shorter overloads fill in throwaway locals and
 * forward to the full overload, so every call ends in the same reader. The reader asks for a
 * fixed, comma-separated field list and gets back one tab-separated string. It then consumes that
 * string token by token, in exactly the order of the list. It returns true only when the table
 * file exists and the read yields a non-empty result.
 */
using System;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;


namespace ZalriRix.DB
{
    /// <summary>
    /// Static holder for the ledger setup enums and the GetLedgerSetUp overloads; it keeps no state
    /// between calls.
    /// </summary>
    public class LedgerSetup
    {
        /// <summary>
        /// Values 1 through 17 match the slots filled in the low/high range arrays, in the same
        /// order as the lowcsh…lowtax field pairs read below; no member uses slot 0.
        /// </summary>
        public enum AccountTypes
        {
            Cash = 1,
            CurrentAssets = 2,
            WIPAssets = 3,
            OtherAssets = 4,
            FixedAssets = 5,
            Depreciation = 6,
            CurrentLiabilities = 7,
            LongTermLiabilities = 8,
            Equity = 9,
            OwnersDrawing = 10,
            OperatingIncome = 11,
            OtherIncome = 12,
            DirectExpense = 13,
            EquipShopExpense = 14,
            OverheadExpense = 15,
            AdminExpense = 16,
            AfterTaxIncExpense = 17
        }



        /// <summary>
        /// Values 1 through 25 are used directly as indices into lgrDed, so any array passed for it
        /// must have at least 26 elements; index 0 has no member and is never written.
        /// </summary>
        public enum DedAccounts
        {
            AR = 1, // DED_AR    'Accounts Receivable
            SR = 2, // DED_SR   'Sales Receivable
            Inventory = 3,// DED_INV   'Inventory
            EquipAssests = 4, // DED_EQP   'Equipment Assets
            EquipDeprc = 5,// DED_DPR   'Equipment Depreciation
            AP = 6,// DED_AP    'Accounts Payable
            EquipLoans = 7,// DED_LNS   'Equipment Loans
            SalesTaxPayable = 8,// DED_TAX   'Sales Tax Payable
            RetainedEarnings = 9,// DED_EQT   'Retained Earnings
            FinanceCharges = 10,// DED_FIN   'Finance Charges
            DiscountsEarned = 11,// DED_DSC_AR   'Discounts Lost
            DiscountsGiven = 12,// DED_DSC_AP  'Discounts Given
            DefaultAccountForImportPayrollCalc = 13,// DED_ERN   'Earnings
            DirectEquip = 14,// DED_EQP_JCS   'Job Equipment Cost
            EquipShopLaborDeprecatedMB6 = 15,// DED_LN_EQP_RPR_PR   'Equipment Repair Payroll
            EquipRevenue = 16, // DED_LN_EQP_RPR_VN  'Equipment Repair Vendor
            WIPPayroll = 17,// DED_WIP_PR   'WIP Payroll
            OverheadPayrollDeprecatedMB6 = 18,// DED_OVH_PR   'Overhead Payroll
            AdminLaborDeprecatedMB6 = 19,// DED_ADM_PR   'Administration Payroll
            EquipRepair = 20,// DED_EQP_RPR  'Equipment Repair
            WorkersComp = 21,// DED_ACC   'Workers Comp
            POSalesTax = 22,// DED_POTAX   'PO Sales Tax
            FreightWIP = 23,// DED_FR_JC   'Freight WIP
            FreightDirectCost = 24,// DED_FR_DCS   'Freight Direct Cost
            FreightOverhead = 25 // DED_FR_OHC    'Freight Overhead
        }

        /// <summary>
        /// Overload for callers that do not need the verify period; that value is read into a local
        /// and dropped.
        /// </summary>
        public static bool GetLedgerSetUp(ref decimal[] lgrDed, ref string fscYrd, ref int cmpPer)
        {
            int TheVfyPrd = 0;
            return GetLedgerSetUp(ref lgrDed, ref fscYrd, ref cmpPer, ref TheVfyPrd);
        }
        /// <summary>
        /// Overload that also returns the verify period but discards the account-type ranges, the
        /// overall ledger range and the three trailing amounts.
        /// </summary>
        public static bool GetLedgerSetUp(ref decimal[] lgrDed, ref string fscYrd, ref int cmpPer, ref int vfyPrd)
        {
            // Sized 18 so that indices 1 to 17, one per AccountTypes member, are valid; the full
            // overload writes index 17 and would throw on a shorter array.
            decimal[] TheLgrLow = new decimal[18];
            decimal[] TheLgrHgh = new decimal[18];
            decimal TheLowLgr = 0;
            decimal TheHghLgr = 0;
            decimal thePOSlsTax = 0;
            decimal TheDirCstSub = 0;
            decimal TheOvrCstSub = 0;
            return GetLedgerSetUp(ref lgrDed, ref fscYrd, ref cmpPer, ref vfyPrd, ref TheLgrLow, ref TheLgrHgh, ref TheLowLgr, ref TheHghLgr, ref thePOSlsTax, ref TheDirCstSub, ref TheOvrCstSub);
        }
        /// <summary>
        /// lgrLow and lgrHgh need an upper bound of at least 17 and lgrDed at least 25, or the
        /// indexed writes throw IndexOutOfRangeException. Outputs are assigned only after the file
        /// check, so when the file is missing callers keep whatever values they passed in.
        /// </summary>
        public static bool GetLedgerSetUp(ref decimal[] lgrDed, ref string fscYrd, ref int cmpPer, ref int vfyPrd, ref decimal[] lgrLow, ref decimal[] lgrHgh, ref decimal lowLgr, ref decimal hghLgr, ref decimal pOSalesTax, ref decimal dirCostSub, ref decimal ovrCstSub)
        {

            // The path is built by plain concatenation, so GetDataPath must return a folder ending
            // in a separator for the file to be found.
            if (System.IO.File.Exists(DataFunctions.GetDataPath() + @"lgrset.dbf") == false)
            {
                return false;
            }

            // This order is the contract for the parsing below: every token is assigned by
            // position, not by name, so inserting, removing or reordering a field here means
            // moving the matching read too. The list holds 66 names, and the success branch
            // consumes exactly 66 tokens.
            string flds = "lowlgr,hghlgr,";
            flds += "lowcsh,hghcsh,lowast,hghast,lowwip,hghwip,lowoth,hghoth,lowfix,";
            flds += "hghfix,lowdpr,hghdpr,lowcur,hghcur,lowlng,hghlng,loweqt,hgheqt,lowown,hghown,lowopr,hghopr,lowinc,hghinc,";
            flds += "lowdir,hghdir,loweqp,hgheqp,lowovh,hghovh,lowadm,hghadm,lowtax,hghtax,ded_ar,ded_sr,ded_ap,dedinv,dedeqp,";
            flds += "deddpr,dedlns,ar_tax,ar_fin,ar_dsc,ar_wip,ar_ern,eqpjcs,eqprpr,eqprvn,ap_cmp,ap_dsc,ap_tax,fv_wip,";
            flds += "fv_dcs,fv_ohc,dftact,ar_hld,ap_hld,ap_sub,fv_dsb,fv_ohs,fscyrd,curprd,vfydte";

            // The requested fields come back as one tab-separated string; an empty string is
            // treated as no setup record.
            string tmp = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrset", flds, "", "");

            // Each Str_Nxt_Str call takes the next tab-delimited token from tmp, which is passed
            // by ref, so successive calls walk forward through the record.
            if (tmp.Length > 0)
            {
                // The first two tokens, lowlgr and hghlgr, give the overall ledger account range.
                lowLgr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                hghLgr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                // Tokens 3 to 36 come in low/high pairs, one pair per AccountTypes value from Cash
                // (1) to AfterTaxIncExpense (17). For example, lowwip and hghwip land in slot 3,
                // WIPAssets.
                lgrLow[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[5] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[5] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[6] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[6] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[7] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[7] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[8] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[8] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[9] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[9] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[10] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[10] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[11] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[11] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[12] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[12] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[13] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[13] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[14] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[14] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[15] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[15] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[16] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[16] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrLow[17] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrHgh[17] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                // The next 22 tokens fill lgrDed. The enum order differs from the field order, so
                // each line names its own target index. For example, the third token here, ded_ap,
                // goes to index 6 (AP), not index 3.
                lgrDed[(Int32)DedAccounts.AR] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.SR] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.AP] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.Inventory] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.EquipAssests] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.EquipDeprc] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.EquipLoans] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.SalesTaxPayable] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.FinanceCharges] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.DiscountsGiven] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.WIPPayroll] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.RetainedEarnings] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.DirectEquip] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.EquipRepair] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t")); // DED_EQP_RPR
                lgrDed[(Int32)DedAccounts.EquipRevenue] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.WorkersComp] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t")); // DED_ACC
                lgrDed[(Int32)DedAccounts.DiscountsEarned] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.POSalesTax] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.FreightWIP] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.FreightDirectCost] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                lgrDed[(Int32)DedAccounts.FreightOverhead] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                // dftact, the last of the 22 account tokens, fills index 13.
                lgrDed[(Int32)DedAccounts.DefaultAccountForImportPayrollCalc] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));

                // These three slots have no field in the list, so they are always set to zero
                // rather than left with the caller's values.
                lgrDed[(Int32)DedAccounts.OverheadPayrollDeprecatedMB6] = 0.0m;// DED_OVH_PR   'Overhead Payroll
                lgrDed[(Int32)DedAccounts.EquipShopLaborDeprecatedMB6] = 0.0m;// DED_LN_EQP_RPR_PR   'Equipment Repair Payroll
                lgrDed[(Int32)DedAccounts.AdminLaborDeprecatedMB6] = 0.0m;// DED_ADM_PR   'Administration Payroll
                // Reads and discards the ar_hld and ap_hld tokens so that later fields stay
                // aligned; without these two calls every following value would come from the wrong
                // field.
                MBString.Str_Nxt_Str(1, ref tmp, "\t");
                MBString.Str_Nxt_Str(1, ref tmp, "\t");
                // The tokens ap_sub, fv_dsb and fv_ohs fill the three trailing amounts.
                pOSalesTax = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                dirCostSub = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                ovrCstSub = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                // The fiscal-year token is returned as raw text, with no numeric conversion.
                fscYrd = MBString.Str_Nxt_Str(1, ref tmp, "\t");
                // curprd and vfydte are parsed as decimals and then cast to int. The cast
                // truncates toward zero, so 12.9 becomes 12, and it throws OverflowException if
                // the value falls outside the int range.
                cmpPer = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                vfyPrd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmp, "\t"));
                return true;

            }
            else
            {

                // An empty read result resets every output to zero or an empty string, so callers
                // keep no stale values, and the method returns false. The missing-file case also
                // returns false but leaves the outputs untouched, so the return value alone does
                // not tell the two cases apart.
                lowLgr = 0.0m;
                hghLgr = 0.0m;
                // The loops start at 1 because the success branch never uses index 0. They run to
                // each array's actual upper bound, so arrays of any size are cleared without
                // overrun.
                for (int i = 1; i <= lgrLow.GetUpperBound(0); i++)
                {
                    lgrLow[i] = 0.0m;
                    lgrHgh[i] = 0.0m;
                }
                for (int i = 1; i <= lgrDed.GetUpperBound(0); i++)
                {
                    lgrDed[i] = 0.0m;
                }
                pOSalesTax = 0.0m;
                dirCostSub = 0.0m;
                ovrCstSub = 0.0m;
                fscYrd = string.Empty;
                cmpPer = 0;
                vfyPrd = 0;
                return false;
            }
        }
    }
}
