/*
 * Loads the ledger setup record and publishes it to LedgerProps. The public overloads differ only
 * in how many results the caller wants back. The two shortest ones supply throwaway locals and
 * call the connection overload. That overload wraps the work in a transaction from the connection.
 * The transaction overload reads one tab-separated row from the "lgrset" source and parses its
 * fields strictly in column order into the ref arguments, or zeroes them all when the read returns
 * nothing. In both cases it then copies every value into LedgerProps.
 */
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
namespace ZalriRix.BusinessLogic
{
public class LedgerSetup
{
   /// <summary>
   /// Members run from 1 to 17 and index the lgrLow/lgrHgh slots, in the same order as the
   /// lowcsh/hghcsh through lowtax/hghtax column pairs. For example, lowdir lands in slot 13, which
   /// is DirectExpense.
   /// </summary>
   public enum AccountTypes
   {
      //MB6 does NOT use "Retained Earnings"
      Cash =1, //Cash
      CurrentAssets,  //Current Assets
      WIPAssets, //WIPAssets
      OtherAssets, //OtherAssets
      FixedAssets, //FixedAssets
      Depreciation, //Depreciation
      CurrentLiabilities, //Current Liabilities
      LongTermLiabilities, //Long Term Liabilities
      Equity, //Equity
      OwnersDrawing, //Owners Drawing
      OperatingIncome, //OperatingIncome
      OtherIncome, //OtherIncome
      DirectExpense,
      EquipShopExpense, //EquipShopExpense
      OverheadExpense, //OverheadExpense
      AdminExpense, //AdminExpense
      AfterTaxIncExpense, //After Tax Income/Expense

   }
   /// <summary>
   /// Member values 1 to 25 are the slot numbers in lgrDed. For example, DedAccounts.AP = 6 is the
   /// slot that receives the ded_ap column.
   /// </summary>
   public enum DedAccounts
   {
      // MB6.2  Order of these accounts must match the order in TrxFileNames.ACC_ORDER
      //        These cannot start at 0, since they specificly match the GLEDGER GlAcctRefTypes, which
      //        start at 1.
      AR = 1,
      SR,
      Inventory,
      EquipAssests,
      EquipDeprc,
      AP,
      EquipLoans,
      SalesTaxPayable,
      RetainedEarnings,
      FinanceCharges,
      DiscountsEarned,
      DiscountsGiven,
      DefaultAccountForImportPayrollCalc, // Was EquipOver
      DirectEquip,
      EquipShopLaborDeprecatedMB6, // Was EquipFix MB6.1, Was BookOnly MB5.0
      EquipRevenue,
      WIPPayroll,
      OverheadPayrollDeprecatedMB6,  // Was Labor - MB5.0 or OverCost MB6.1
      AdminLaborDeprecatedMB6,   // MB6.2 Was AdminLabor (Direct / Overhead) Specifies the Expense to post Admin Labor
      EquipRepair,   // IL2.0 WorkComp Was Revenue (Shop / Allocated)
      WorkersComp,
      POSalesTax,
      FreightWIP,
      FreightDirectCost,
      FreightOverhead
   }
   /// <summary>
   /// Has 26 slots, so every DedAccounts value (1 to 25) is a valid index. Slot 0 has no enum
   /// member.
   /// </summary>
   public static decimal[] LgrDed = new decimal[26];
   /// <summary>
   /// Callers that only need the dedicated accounts, fiscal year end and current period use this
   /// overload. The verify period, cost type flag and use tax flag are still read and pushed to
   /// LedgerProps, but they are not returned.
   /// </summary>
   static public bool GetLedgerSetUp( NorveTor.SQL.Connection connection, ref decimal[] lgrDed, ref string fscYrd
                                   , ref int cmpPer )
   {
      int vfyPrd = 0;
      int blkExp = 0;
      int requireUseTaxExpensePostingAccounts = 0;
      return GetLedgerSetUp( connection, ref lgrDed, ref fscYrd, ref cmpPer, ref vfyPrd,
                             ref blkExp, ref requireUseTaxExpensePostingAccounts);

   }
   /// <summary>
   /// Allocates 18-slot range arrays so that indices 1 to 17 from AccountTypes fit. The overall
   /// range, subaccounts and use tax accounts are read into locals here and reach the caller only
   /// through LedgerProps.
   /// </summary>
   static public bool GetLedgerSetUp( NorveTor.SQL.Connection connection, ref decimal[] lgrDed, ref string fscYrd
                                   , ref int cmpPer, ref int vfyPrd
      , ref int blkExp, ref int requireUseTaxExpensePostingAccounts)
   {
      decimal[] lgrLow = new decimal[18];
      decimal[] lgrHgh = new decimal[18];
      decimal lowLgr = 0;
      decimal hghLgr = 0;
      decimal pOSalesTax = 0;
      decimal dirCostSub = 0;
      decimal ovrCstSub = 0;
      decimal useTaxPayable = 0;
      decimal useTaxWIP = 0;
      decimal useTaxDirectCost = 0;
      decimal useTaxOverhead = 0;
      decimal useTaxEquipment = 0;
      return GetLedgerSetUp( connection, ref lgrDed, ref fscYrd, ref cmpPer, ref vfyPrd,
                             ref lgrLow, ref lgrHgh, ref lowLgr, ref hghLgr, ref pOSalesTax, ref dirCostSub,
                             ref ovrCstSub, ref blkExp, ref useTaxPayable, ref useTaxWIP, ref useTaxDirectCost, ref useTaxOverhead, ref useTaxEquipment, ref requireUseTaxExpensePostingAccounts);


   }

   static public bool GetLedgerSetUp( NorveTor.SQL.Connection connection, ref decimal[] lgrDed, ref string fscYrd
         , ref int cmpPer, ref int vfyPrd, ref decimal[] lgrLow, ref decimal[] lgrHgh, ref decimal lowLgr, ref decimal hghLgr
         , ref decimal pOSalesTax, ref decimal dirCostSub, ref decimal ovrCstSub, ref int blkExp, ref decimal useTaxPayable,
         ref decimal useTaxWIP, ref decimal useTaxDirectCost, ref decimal useTaxOverhead,
         ref decimal useTaxEquipment, ref int requireUseTaxExpensePostingAccounts)
   {
      bool ok = false;

      // Commit runs only if the inner call returns normally. If it throws, the using block
      // disposes the transaction without committing it.
      using (NorveTor.SQL.Transaction transaction = connection.BeginNoopTransaction("", false))
      {
         ok = GetLedgerSetUp(transaction, ref lgrDed, ref fscYrd, ref cmpPer, ref vfyPrd,
                                ref lgrLow, ref lgrHgh, ref lowLgr, ref hghLgr, ref pOSalesTax, ref dirCostSub,
                                ref ovrCstSub, ref blkExp, ref useTaxPayable, ref useTaxWIP, ref useTaxDirectCost, ref useTaxOverhead, ref useTaxEquipment,
                                ref requireUseTaxExpensePostingAccounts);

         transaction.Commit();
      }

      return ok;
   }

   /// <summary>
   /// lgrDed must have at least 26 slots, because the parse writes indices up to 25. lgrLow and
   /// lgrHgh need at least 18 slots. On success the method returns true. If the read comes back
   /// empty, every output is zeroed and the method returns false.
   /// </summary>
   static public bool GetLedgerSetUp( NorveTor.SQL.Transaction transaction, ref decimal[] lgrDed, ref string fscYrd
         , ref int cmpPer, ref int vfyPrd, ref decimal[] lgrLow, ref decimal[] lgrHgh, ref decimal lowLgr, ref decimal hghLgr
         , ref decimal pOSalesTax, ref decimal dirCostSub, ref decimal ovrCstSub, ref int blkExp, ref decimal useTaxPayable,
         ref decimal useTaxWIP, ref decimal useTaxDirectCost, ref decimal useTaxOverhead,
         ref decimal useTaxEquipment, ref int requireUseTaxExpensePostingAccounts)
   {
      bool ok = false;
      // This column list fixes the parse order. Each column here must have a matching read below
      // in the same position, or every later value shifts into the wrong variable.
      string ledgerString = "lowlgr,hghlgr,lowcsh,hghcsh,lowast,hghast,lowwip,hghwip,lowoth,hghoth,lowfix,";
      ledgerString = ledgerString + "hghfix,lowdpr,hghdpr,lowcur,hghcur,lowlng,hghlng,loweqt,hgheqt,lowown,hghown,lowopr,hghopr,lowinc,hghinc,";
      ledgerString = ledgerString + "lowdir,hghdir,loweqp,hgheqp,lowovh,hghovh,lowadm,hghadm,";
      ledgerString = ledgerString + "lowtax,hghtax,ded_ar,ded_sr,ded_ap,dedinv,dedeqp,";
      ledgerString = ledgerString + "deddpr,dedlns,ar_tax,ar_fin,ar_dsc,ar_wip,ar_ern,eqpjcs,eqprpr,eqprvn,ap_cmp,ap_dsc,ap_tax,fv_wip,";
      ledgerString = ledgerString + "fv_dcs,fv_ohc,dftact,ar_hld,ap_hld,ap_sub,fv_dsb,fv_ohs,";
      ledgerString = ledgerString + "fscyrd,curprd,vfydte,blkexp,";
      ledgerString = ledgerString + "use_ap,usewip,usedcs,useohc,useeqc,requse";
      // Any non-empty result is treated as the tab-separated row. An empty result takes the
      // zeroing branch.
      string ledger = MiddleMan.GetField( transaction, "lgrset", ledgerString, "", "");
      if ( ledger.Length > 0 )
      {
         // Each read passes ledger by ref and takes the next tab-delimited field, so the order of
         // these statements is the column order. The first pair, lowlgr/hghlgr, is the overall
         // range and is kept outside the arrays.
         lowLgr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         hghLgr = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // The columns lowcsh/hghcsh through lowtax/hghtax fill slots 1 to 17 as low/high pairs.
         lgrLow[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[5] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[5] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[6] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[6] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[7] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[7] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[8] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[8] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[9] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[9] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[10] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[10] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[11] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[11] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[12] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[12] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[13] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[13] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[14] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[14] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[15] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[15] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[16] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[16] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrLow[17] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrHgh[17] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // The dedicated account columns arrive in column order, not slot order. ded_ar goes to 1
         // (AR), ded_sr to 2, then ded_ap jumps to 6 (AP).
         lgrDed[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[6] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // dedinv, dedeqp and deddpr fill slots 3, 4 and 5, the slots skipped when ded_ap went to
         // 6.
         lgrDed[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[4] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[5] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[7] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[8] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[10] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[12] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // ar_wip is stored in slot 17, which is DedAccounts.WIPPayroll, and ar_ern in slot 9,
         // which is RetainedEarnings.
         lgrDed[17] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[9] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[14] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // eqprpr goes to slot 20 (EquipRepair) and eqprvn to 16 (EquipRevenue).
         lgrDed[20] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[16] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[21] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[11] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[22] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[23] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[24] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         lgrDed[25] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // dftact is the last dedicated column and fills slot 13,
         // DefaultAccountForImportPayrollCalc.
         lgrDed[13] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));

         // These are not used - AuditInfo
         lgrDed[18] = 0;
         // Slots 15, 18 and 19 are the three members marked DeprecatedMB6. No column feeds them,
         // so they are forced to zero.
         lgrDed[15] = 0;
         lgrDed[19] = 0;


         // The ar_hld and ap_hld fields are read and discarded. Both calls are still needed to
         // move past the two columns before ap_sub.
         MBString.Str_Nxt_Str(1, ref ledger, "\t");
         MBString.Str_Nxt_Str(1, ref ledger, "\t");
         // ap_sub, fv_dsb and fv_ohs fill the PO sales tax, direct cost and overhead subaccounts.
         pOSalesTax = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         dirCostSub = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         ovrCstSub = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // The fiscal year end field is returned as raw text, without numeric conversion.
         fscYrd = MBString.Str_Nxt_Str(1, ref ledger, "\t");
         // The (int) cast of a decimal truncates toward zero, so 3.7 becomes 3. The same cast
         // applies to the verify period, the blkexp flag and the requse flag.
         cmpPer = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         vfyPrd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         blkExp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // The use_ap through useeqc columns are the use tax payable, WIP, direct cost, overhead
         // and equipment accounts.
         useTaxPayable = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         useTaxWIP = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         useTaxDirectCost = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         useTaxOverhead = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         useTaxEquipment = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));
         // requse is the final column, so nothing after it depends on the cursor.
         requireUseTaxExpensePostingAccounts = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref ledger, "\t"));

         ok = true;
      }
      else
      {
         // When the read returns nothing, every output is zeroed. This stops stale values from an
         // earlier call surviving in ref arguments that the caller reuses.
         lowLgr = 0;
         hghLgr = 0;
         // The loops start at 1 and use GetUpperBound, so any array length is handled and slot 0
         // is left as it was.
         for (int i = 1; i <= lgrLow.GetUpperBound(0); i++)
         {
            lgrLow[i] = 0;
            lgrHgh[i] = 0;
         }
         for ( int i = 1; i <= lgrDed.GetUpperBound(0); i++ )
         {
            lgrDed[i] = 0;
         }
         pOSalesTax = 0;
         dirCostSub = 0;
         ovrCstSub = 0;
         fscYrd = string.Empty;
         cmpPer = 0;
         vfyPrd = 0;
         blkExp = 0;
         useTaxPayable = 0;
         useTaxWIP = 0;
         useTaxDirectCost = 0;
         useTaxOverhead = 0;
         useTaxEquipment = 0;
         requireUseTaxExpensePostingAccounts = 0;
         ok = false;
      }
      // This runs on both paths, so after a failed read LedgerProps holds zeros instead of the
      // previous setup.
      LedgerProps.LowLgr = lowLgr;
      LedgerProps.HghLgr = hghLgr;
      LedgerProps.LgrLow = lgrLow;
      LedgerProps.LgrHgh = lgrHgh;
      LedgerProps.LgrDed = lgrDed;
      LedgerProps.POTaxSub = pOSalesTax;
      LedgerProps.DirCostSub = dirCostSub;
      LedgerProps.OvrCstSub = ovrCstSub;
      LedgerProps.FiscalYearEnd = fscYrd;
      // The curprd column is published as DefaultPeriod.
      LedgerProps.DefaultPeriod = cmpPer;
      LedgerProps.VerifyPeriod = vfyPrd;
      // The blkexp column is published under the name RequireCostTypeOnExpenseAccount.
      LedgerProps.RequireCostTypeOnExpenseAccount = blkExp;
      LedgerProps.UseTaxPayable = useTaxPayable;
      LedgerProps.UseTaxWIP = useTaxWIP;
      LedgerProps.UseTaxDirectCost = useTaxDirectCost;
      LedgerProps.UseTaxOverheadCost = useTaxOverhead;
      LedgerProps.UseTaxEquipmentCost = useTaxEquipment;
      LedgerProps.RequireUseTaxExpensePostingAccounts = requireUseTaxExpensePostingAccounts;
      return ok;
   }
}
}
