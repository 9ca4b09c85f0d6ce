/*
 * Collects ledger-posting helpers for a partial class. A family of Lgr_Mak_Grd overloads fills
 * omitted trailing arguments with zeros and forwards them to one fuller overload. Other methods
 * look up and validate ledger accounts and subaccounts, adjust cost, equipment and WIP totals in
 * place by account type, and block voids of cleared ledger transactions. A separate group decides
 * whether the user may edit a posted record, combining a keystroke or double-click test with field
 * properties, an optional exception-field list and group security read from
 * Security.IsCurrentUserSupervisor and GlobalConstants.ScrLst. PopulateCostingGrids reads the job
 * and equipment cost rows tied to one ledger reference, formats them as tab-separated grid text
 * and then shows the chosen cost form modally. Methods that take a Connection use the caller's;
 * AddTaxDistrictSubaccount and PopulateCostingGrids create and dispose their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.Extensions;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Posting
{
    partial class LedgerProcessor
    {

        #region PostPOInvoice - Begin

        /// <summary>
        /// Posts ledger cross-reference records by incrementing them with amounts specified by the caller.
        /// </summary>
        /// <remarks>
        /// <para>If exceptions were handled by a calling function, they are logged and ignored here.
        ///     If not, they propagate up the call stack.</para>
        /// </remarks>
        /// <param name="PstArc">SQL file selector: 0 = Current, 1 = Prior Year, 2 = Prior Year Counter</param>
        /// <param name="Opr">Sequnence of multiplication factors</param>
        /// <param name="Rvers">If TRUE, it reverses the increment (does a decrement)</param>
        /// <param name="Cst">Value of cost account (1-2-10) information</param>
        /// <param name="Eqc">Value of equipment account (1-2-30) information</param>
        /// <param name="Abc">Absolute value of cost cost account (1-2-10)</param>
        /// <param name="Abe">Absolute value of cost equipment account (1-2-30)</param>
        /// <param name="WIPCst">Value used for WIP posting</param>
        /// <param name="LgrGrd">Grid containing ledger account with amounts to be incremented</param>
        /// <param name="Igd">Control object for grid</param>
        /// <param name="NoVfy">If TRUE, bypass a read of the ledger account file.</param>
        /// <param name="dblArcInv">true if is posting to archive and this is an invoice</param>
        /// <param name="dblInvAmt">amount of invoice if post to archive invoice</param>
        /// <param name="curWIPVariance">Variance to adjust WIP balacne when job is complete</param>
        /// <param name="curJobVariance">Variance to adjust JIP balacne when job is complete</param>
        /// <param name="curEqpVariance">Variance to adjust Eqp balacne when job is complete</param>
        /// <param name="curNTaxMarkup">Non-Taxable Markup</param>
        /// <param name="curTaxMarkup">Taxable Markup</param>
        /// <param name="curNTaxOverride">Non-Taxable Override</param>
        /// <param name="curTaxOverride">Taxable Override</param>
        /// <param name="ledgerCostByType">Cost by Type for Direct posted lines</param>
        /// <returns>0 on success; otherwise return a VBbenum value. Ignored by caller</returns>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal curWIPVariance, ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, decimal curNTaxOverride, decimal curTaxOverride, ref decimal[] ledgerCostByType
            )
        {
            // Passes every argument through unchanged to the overload that ends with a bool,
            // supplying false for it; values that overload writes back through the ref parameters
            // reach this caller because they are passed by ref again.
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref curWIPVariance, ref curJobVariance, ref curEqpVariance, curNTaxMarkup,
                    curTaxMarkup, curNTaxOverride, curTaxOverride, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Omits curTaxOverride, which is forwarded as zero together with false for the trailing
        /// flag. Each overload below drops one more trailing parameter and sends zero in its place,
        /// so a caller can stop the argument list at any of these points.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal curWIPVariance, ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, decimal curNTaxOverride, ref decimal[] ledgerCostByType)
        {
            // Of the four markup and override amounts, only the taxable override is replaced here;
            // the other three pass through as given.
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref curWIPVariance, ref curJobVariance, ref curEqpVariance, curNTaxMarkup,
                    curTaxMarkup, curNTaxOverride, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Omits both override amounts; both go through as zero while the two markups pass through
        /// unchanged.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal curWIPVariance, ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, decimal curTaxMarkup, ref decimal[] ledgerCostByType)
        {
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref curWIPVariance, ref curJobVariance, ref curEqpVariance, curNTaxMarkup,
                    curTaxMarkup, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Keeps only the non-taxable markup; the taxable markup and both overrides go through as
        /// zero.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal curWIPVariance, ref decimal curJobVariance, ref decimal curEqpVariance, decimal curNTaxMarkup, ref decimal[] ledgerCostByType)
        {
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref curWIPVariance, ref curJobVariance, ref curEqpVariance, curNTaxMarkup,
                    decimal.Zero, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// All four markup and override amounts are forwarded as zero; the three variances are
        /// still passed by ref, so the caller sees any change made to them.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal curWIPVariance, ref decimal curJobVariance, ref decimal curEqpVariance, ref decimal[] ledgerCostByType)
        {
            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref curWIPVariance, ref curJobVariance, ref curEqpVariance,
                    decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Omits curEqpVariance; whatever the callee writes to the equipment variance ends up in a
        /// local and is not returned to the caller.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal curWIPVariance, ref decimal curJobVariance, ref decimal[] ledgerCostByType)
        {
            // A ref argument must be an assignable variable, so this local, starting at zero,
            // receives the equipment variance written back by the callee and is not read
            // afterwards.
            decimal dummyEqpVariance = 0;

            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref curWIPVariance, ref curJobVariance, ref dummyEqpVariance,
                    decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Omits the job variance as well, so only the WIP variance written back by the callee
        /// reaches the caller.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal curWIPVariance, ref decimal[] ledgerCostByType)
        {
            // Both variance locals start at zero and are discarded once the call returns.
            decimal dummyJobVariance = 0;
            decimal dummyEqpVariance = 0;

            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref curWIPVariance, ref dummyJobVariance, ref dummyEqpVariance,
                    decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Omits all three variances; each goes to the callee as a zeroed local and any value
        /// written back is dropped.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal dblInvAmt,
            ref decimal[] ledgerCostByType)
        {
            decimal dummyWIPVariance = 0;
            decimal dummyJobVariance = 0;
            decimal dummyEqpVariance = 0;

            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dblInvAmt,
                    ref dummyWIPVariance, ref dummyJobVariance, ref dummyEqpVariance,
                    decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Also omits dblInvAmt, so the invoice amount reaches the callee as zero while dblArcInv
        /// still passes by ref.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal dblArcInv, ref decimal[] ledgerCostByType)
        {
            decimal dummyInvAmt = 0;
            decimal dummyWIPVariance = 0;
            decimal dummyJobVariance = 0;
            decimal dummyEqpVariance = 0;

            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dblArcInv, ref dummyInvAmt, ref dummyWIPVariance, ref dummyJobVariance, ref dummyEqpVariance,
                    decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }

        /// <summary>
        /// Shortest form: dblArcInv and the invoice amount are also sent as zero, leaving only the
        /// cost, equipment, WIP, grid and verification inputs under the caller's control.
        /// </summary>
        public static int Lgr_Mak_Grd(
            int PstArc, int Opr, int Rvers, ref decimal Cst, ref decimal Eqc, ref decimal Abc, ref decimal Abe, ref decimal WIPCst,
            ref string LgrGrd, MasterBuilder.UIManagement.MBGrid GridX, ref string Igd, int NoVfy, ref decimal[] ledgerCostByType)
        {
            decimal dummyArcInv = 0;
            decimal dummyInvAmt = 0;
            decimal dummyWIPVariance = 0;
            decimal dummyJobVariance = 0;
            decimal dummyEqpVariance = 0;

            return Lgr_Mak_Grd(PstArc, Opr, Rvers, ref Cst, ref Eqc, ref Abc, ref Abe, ref WIPCst,
                    ref LgrGrd, GridX, ref Igd, NoVfy, ref dummyArcInv, ref dummyInvAmt, ref dummyWIPVariance, ref dummyJobVariance, ref dummyEqpVariance,
                    decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, false, ref ledgerCostByType);
        }
        #endregion PostPOInvoice - End

        /// <summary>
        /// Inserts one lgrsub record for a tax district under the given controlling account and
        /// returns true only once the transaction has committed.
        /// </summary>
        public static bool AddTaxDistrictSubaccount(String taxDistricNumber, String taxDistricName, String controlloingAccount)
        {
            bool retVal = false;
            List<RecordDataInfo> recordData = new List<RecordDataInfo>();
            recordData.Add(new RecordDataInfo(SQLKeywords.RecNum, taxDistricNumber));
            // The same district name fills both shtnme and lngnme; the district number becomes the
            // record number.
            recordData.Add(new RecordDataInfo("shtnme", taxDistricName));
            recordData.Add(new RecordDataInfo("lngnme", taxDistricName));
            recordData.Add(new RecordDataInfo("ctract", controlloingAccount));

            // The connection is disposed when the block exits, whether the insert succeeded or an
            // exception was caught.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                    {
                        String newSubaccountID = string.Empty;
                        // The new record's ID comes back through the out argument but is not used
                        // or returned.
                        MiddleMan.AddNewParentRecord(transaction, "lgrsub", recordData, out newSubaccountID);
                        // Commit runs only after AddNewParentRecord returns normally, so a
                        // SQLException raised by the insert skips both the commit and setting
                        // retVal to true.
                        transaction.Commit();
                        retVal = true;
                    }
                }
                catch (SQLException ex)
                {
                    // Only SQLException is caught here: it is logged, shown to the user, and the
                    // method returns false; any other exception type propagates to the caller.
                    Sage.Diagnostics.Log.Exception(ex);
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// This function gives the user the option to exit or continue on when archive ledger is selected to fix up prior year balances
        /// </summary>
        /// <returns>True if the user answered No to the prompt; otherwise False</returns>
        public static bool Lgr_Archive_Warning()
        {
            // The prompt offers Yes and No; the result is compared only against No.
            if (Messaging.MBMessageBox.mbMsgBox("Reminder: You have selected to post to Period 0 - Prior Year. This option "
                + "will adjust beginning balances in these books but will not post to your archive company; you need to "
                + "manually update your archive to reflect these changes.\n\nDo you want to continue?", Messaging.MBMessageBoxButtons.YesNo) == Messaging.MBMessageBoxResult.No)
            {
                // True means the user declined, so the caller should stop; answering Yes gives
                // false and the caller continues with the prior-year posting.
                return true;
            }

            return false;
        }
        //end function Lgr_Archive_Warning

        public static string Lgr_Lsb_Nme(Connection connection, decimal ActNum, decimal SubNum)
        {
            string Lsb_Fle = string.Empty;

            // Compares ActNum against LgrDed entries 1, 2, 4, 5, 6 and 7 in this order, and the
            // first match selects the table; an account equal to LgrDed[3], or to none of them,
            // falls through to lgrsub. Example: ActNum equal to LgrDed[5] selects eqpmnt.
            if (ActNum == LedgerProps.LgrDed[1])
            {   //Accounts-Receivable     //ACCTRC
                Lsb_Fle = "actrec";
            }
            else if (ActNum == LedgerProps.LgrDed[2])
            {   //Costs-In-Excess-Of-Billings   //RETENP
                Lsb_Fle = "reccln";
            }
            else if (ActNum == LedgerProps.LgrDed[4] || ActNum == LedgerProps.LgrDed[5] || ActNum == LedgerProps.LgrDed[7])
            {   //Equipment Accts
                Lsb_Fle = "eqpmnt";
            }
            else if (ActNum == LedgerProps.LgrDed[6])
            {   //Accounts-Payable
                Lsb_Fle = "actpay";
            }
            else
            {   //AllOther Accounts
                Lsb_Fle = "lgrsub";
            }

            // SubNum is looked up by its decimal text in the table chosen above, and its
            // description is returned.
            return ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Red_Dsc(connection, Lsb_Fle, SubNum.ToString());
        }
        //end function Lgr_Lsb_Nme

        /// <summary>
        /// Check that there is a Ledger Account defined for this Invoice Type
        /// </summary>
        /// <param name="curSrvAct">Our Service Income Account</param>
        /// <param name="SrvTy">Value of Invoice Type</param>
        /// <param name="blnTaxable">Whether it is Taxable or Nontaxable account</param>
        /// <param name="PstArc">Posting to Archive or Current</param>
        /// <returns>True/False depending if we have defined a Ledger Account for current Invoice Type</returns>
        /// <remarks>Original name: Lgr_Chk_Inv_Typ_Act</remarks>
        private static bool Lgr_Vfy_Srv_Accnts(Connection connection, decimal curSrvAct, decimal SrvTy, bool blnTaxable, int PstArc)
        {
            // Three checks run in order and the first failure shows one message and yields false;
            // an account that passes all three yields true.
            bool retVal = false;
            retVal = true;

            // The taxable label and the archive suffix only change the wording of the messages.
            string strTaxable = blnTaxable ? "Taxable" : "Non-Taxable";

            string strInArchive = string.Empty;
            if (PstArc != 0)
                strInArchive = " in the archive";

            // Zero means no income account is set up for this invoice type, so no lookup is
            // attempted.
            if (curSrvAct == 0)
            {
                Messaging.MBMessageBox.mbMsgBox("Unable to save. Missing " + strTaxable + " Income account " + strInArchive
                    + " on setup for Invoice Type " + SrvTy.ToString() + ".");
                retVal = false;
            }
            else if (!MiddleMan.RecordExists(connection, "LgrAct", curSrvAct.ToString(), SQLKeywords.RecNum))
            {
                Messaging.MBMessageBox.mbMsgBox("Unable to save. " + strTaxable + " Income account " + strInArchive
                    + " on setup for Invoice Type " + SrvTy.ToString() + " is not valid.");
                retVal = false;
            }
            else if (MiddleMan.RecordIsInactive(connection, "lgract", curSrvAct.ToString(), SQLKeywords.RecNum))
            {
                Messaging.MBMessageBox.mbMsgBox("Unable to save. " + strTaxable + " Income account " + strInArchive
                    + " on setup for Invoice Type " + SrvTy.ToString() + " is inactive.");
                retVal = false;
            }

            return retVal;
        }
        //end Lgr_Vfy_Srv_Accnts


        /// <summary>
        /// This function cehcks whether we need to save Account and Subaccount for a given Invoice Type
        /// </summary>
        /// <param name="curSrvAct">Our Service Income Account</param>
        /// <param name="SrvDpt">Our Service Income Subaccount</param>
        /// <param name="SrvTy">Value of Invoice Type</param>
        /// <param name="curSrvSubAct">Actual Subaccount for our Service Income Account</param>
        /// <param name="blnTaxable">Whether it is Taxable or Nontaxable account</param>
        /// <param name="PstArc">Posting to Archive or Current</param>
        /// <returns>True/False if there is a subaccount otherwise there is no need to save anything on 'Subaccount' fields</returns>
        private static bool Lgr_Vfy_Srv_Sub_Accnts(Connection connection, decimal curSrvAct, decimal SrvDpt, decimal SrvTy, ref decimal curSrvSubAct, bool blnTaxable, int PstArc)
        {
            bool retVal = false;
            retVal = true;

            string strTaxable = blnTaxable ? "Taxable" : "Non-Taxable";

            string strInArchive = string.Empty;
            if (PstArc != 0)
                strInArchive = " in the archive";

            // Reads the subact field of the income account's lgract record and converts it to a
            // whole number.
            int intSubAcct = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", SQLKeywords.subact, curSrvAct.ToString(), SQLKeywords.RecNum));

            // A positive subact value means this income account requires a department; otherwise
            // no subaccount applies.
            if (intSubAcct > 0)
            {
                if (SrvDpt != 0)
                {
                    // The department is identified in lgrsub by its record number together with
                    // the controlling account, so the same number under another account is a
                    // different record.
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    dictionary.Add(SQLKeywords.RecNum, SrvDpt.ToString());
                    dictionary.Add("ctract", curSrvAct.ToString());

                    if (MiddleMan.RecordIsInactive(connection, "lgrsub", dictionary))
                    {
                        Messaging.MBMessageBox.mbMsgBox("Unable to save. Inactive Department" + strInArchive + " on setup for Invoice Type " + SrvTy.ToString()
                            + ". Valid Department required for " + strTaxable + " Income account.");
                    }
                    // A nonzero department becomes the subaccount handed back through
                    // curSrvSubAct.
                    curSrvSubAct = SrvDpt;
                }
                else
                {
                    Messaging.MBMessageBox.mbMsgBox("Unable to save. Missing Department" + strInArchive + " on setup for Invoice Type " + SrvTy.ToString()
                        + ". Department required for " + strTaxable + " Income account.");
                    // A missing department fails validation and leaves curSrvSubAct as the caller
                    // passed it.
                    retVal = false;
                }
            }
            else
                curSrvSubAct = 0;

            // Outcomes: account without departments gives true with curSrvSubAct 0; department
            // required and given gives true with curSrvSubAct equal to SrvDpt; department required
            // but zero gives false.
            return retVal;

        }
        //end Lgr_Vfy_Srv_Sub_Accnts

        /// <summary>
        /// Update Service costs, based on Income Account selected
        /// </summary>
        /// <param name="curIncomeAct">Our Service Income Account</param>
        /// <param name="curPostingAmount">Amount of total record split between Cost and Equip</param>
        /// <param name="Cst">Value of cost account (1-2-10) information</param>
        /// <param name="Eqc">Value of equipment account (1-2-30) information</param>
        /// <param name="Abc">Absolute value of cost cost account (1-2-10)</param>
        /// <param name="Abe">Absolute value of cost equipment account (1-2-30)</param>
        /// <param name="WIPCst">Value used for WIP posting</param>
        private static void Lgr_Service_Costs(Connection connection, decimal curIncomeAct, decimal curPostingAmount, ref decimal Cst, ref decimal Abc,
            ref decimal WIPCst, ref decimal Eqc, ref decimal Abe)
        {
            // int.Parse throws FormatException if the account type field is empty or not integer
            // text. Account types other than 3, 13 and 14 leave all five ref values unchanged.
            switch (int.Parse(MiddleMan.GetField(connection, "lgract",
                    SQLKeywords.acttyp, curIncomeAct.ToString(), SQLKeywords.RecNum)))
            {
                // Example: Cst 100 and curPostingAmount 30 give Cst 70 and Abc 70, and WIPCst also
                // drops by 30; with Cst 20 instead, Cst becomes -10 and Abc 10.
                case 3:
                    {   //Material
                        Cst = Cst - curPostingAmount;
                        Abc = Math.Abs(Cst);
                        WIPCst = WIPCst - curPostingAmount;
                        break;
                    }
                // Reduces cost and its absolute value but leaves WIPCst alone.
                case 13:
                    {   //Cost Only
                        Cst = Cst - curPostingAmount;
                        Abc = Math.Abs(Cst);
                        break;
                    }
                // Only the equipment side changes; Cst, Abc and WIPCst are untouched.
                case 14:
                    {   //Equipment Only
                        Eqc = Eqc - curPostingAmount;
                        Abe = Math.Abs(Eqc);
                        break;
                    }
            }
            //end switch
        }
        //end Lgr_Service_Costs

        /// <summary>
        /// Checks whether this ledge entry can be voided.
        /// </summary>
        /// <remarks>
        /// <para>This function replaces Lgr_Chk_Bnk_Rel.</para>
        /// <para>If exceptions were handled by a calling function, they are logged and ignored here.
        ///     If not, they propagate up the call stack.</para>
        /// </remarks>
        /// <param name="curLgrRef">recnum</param>
        /// <param name="blnCurrentApplication">true if editing from current application, false otherwise</param>
        public static bool Lgr_Valid_GL_Status_For_Void(Connection connection, decimal curLgrRef, bool blnCurrentApplication)
        {
            bool retVal = true;
            // Fetches the status and record number of the ledger transaction whose lgrRec key
            // equals curLgrRef, as one tab-separated string.
            string str = MiddleMan.GetField(connection, "lgrtrn", "status,recnum", curLgrRef.ToString(), SQLKeywords.lgrRec);

            // Str_Nxt_Str takes str by ref, so these two calls read the fields in select-list
            // order: status first, then recnum.
            int intStatus = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref str, MBString.Tab));
            decimal curGLRec = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref str, MBString.Tab));

            // Only status 2 blocks the void; any other status, including one read as zero from an
            // empty result, returns true.
            if (intStatus == 2)
            {
                // The current-application message omits the record number, while the other message
                // names it so the user can locate the transaction.
                if (blnCurrentApplication)
                {
                    Messaging.MBMessageBox.mbMsgBox("Unable to void current application. The ledger transaction has a Status " +
                        "of 'Cleared'.");
                }
                else
                {
                    Messaging.MBMessageBox.mbMsgBox("Unable to void application. Ledger transaction record " +
                        curGLRec.ToString() + " has a Status of 'Cleared'.");
                }

                retVal = false;
            }
            return retVal;

        }
        //end Lgr_Valid_GL_Status_For_Void

        public static bool AccountHasActivity(Connection connection, decimal account)
        {
            // The account number is written into the SQL text as its decimal string; any lgtnln
            // row pointing at the account counts as activity.
            string strSql = "Select lgtnln.recnum from lgtnln where lgtnln.lgract = " + account.ToString();

            // count the activity records
            if (MiddleMan.Dbs_Qry_Cnt(connection, strSql) > 0)
            {
                return true;
            }
            return false;
        }//end AccountHasActivity

        public static bool AccountHasBalance(Connection connection, decimal account)
        {
            // Matches the account row only when at least one of its ending, beginning or starting
            // balances is nonzero, so an account with all three at zero reports no balance.
            string strSql = "Select lgract.recnum from lgract where lgract.recnum = " + account.ToString()
                + " and (lgract.endbal <> 0 or lgract.begbal <> 0 or lgract.strbal <> 0)";

            // if balances exist for the account then count will be greater than zero
            if (MiddleMan.Dbs_Qry_Cnt(connection, strSql) > 0)
            {
                return true;
            }
            return false;
        }//end AccountHasBalance

        public static bool IsEditingVoidableRecord(Object eventSender, bool isDoubleClick, int KeyCode, int Shift,
            string tableDotField, bool userCanEditPostedRecord)
        {
            // An empty exception list means only the field's own properties decide whether it is
            // editable.
            string exceptionFields = string.Empty;
            return IsEditingVoidableRecord(eventSender, isDoubleClick, KeyCode, Shift, tableDotField, userCanEditPostedRecord, exceptionFields);
        }

        public static bool IsEditingVoidableRecord(Object eventSender, bool isDoubleClick, int KeyCode, int Shift,
            string tableDotField, bool userCanEditPostedRecord, string exceptionFields)
        {
            // All three conditions must hold: the user may edit posted records, the gesture counts
            // as editing, and the targeted field is editable.
            if (userCanEditPostedRecord == true)
            {
                if (ValidExistingRecordBeingEdited(isDoubleClick, KeyCode, Shift))
                {
                    // A nonempty tableDotField selects the grid check; an empty one switches to
                    // the header check, which takes the field from the control that raised the
                    // event.
                    if (tableDotField.Length > 0)
                    {
                        return (IsEditingVoidableRecordGridField(tableDotField, exceptionFields));
                    }
                    else
                    {
                        return (IsEditingVoidableRecordHeaderField(eventSender, exceptionFields));
                    }
                   
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }//end IsEditingVoidableRecord

        /// <summary>
        /// Unlike IsEditingVoidableRecord, this returns true from the permission and gesture tests
        /// alone, with no field-level check.
        /// </summary>
        public static bool IsEditingVoidableRecordThatMustBeDoneAtSource(Object eventSender, bool isDoubleClick, int KeyCode, int Shift,
            string tableDotField, bool userCanEditPostedRecord)
        {
            if (userCanEditPostedRecord == true)
            {
                if (ValidExistingRecordBeingEdited(isDoubleClick, KeyCode, Shift))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }//end IsEditingVoidableRecordThatMustBeDoneAtSource

        /// <summary>
        /// A double click always counts as an editing attempt; otherwise the key decides.
        /// </summary>
        private static bool ValidExistingRecordBeingEdited(bool isDoubleClick, int KeyCode, int Shift)
        {
            if (isDoubleClick)
            {
                return true;
            }
            return IsEditingTypeKey(KeyCode, Shift);
        }

        private static bool IsEditingTypeKey(int KeyCode, int Shift)
        {
            // The listed keys only move, toggle or dismiss, so they are not treated as an attempt
            // to change the record.
            switch (KeyCode)
            {
                case 9: //tab
                case 20:  //Caps Lock
                case 17:  //ctrl
                case 18:  //Alt
                case 16:  //shift
                case 27:  //Esc
                case 13:  //Enter
                case 12:  // Clear
                case 19:  // Pause
                case 33: //Page Up
                case 34: //Page Down
                case 35: //End
                case 36: //Home
                case 37: // Left Arrow
                case 38: // Up Arrow
                case 39: // Right Arrow
                case 40: // Down Arrow
                case 112: // F1
                case 123: // F12
                case 144: // Num Lock
                case 145: // Scroll Lock
                    return false;
                default:
                    // KeyCode 67 with a Shift value of 2 is also treated as non-editing; every
                    // other key and modifier combination counts as editing.
                    if (KeyCode == 67 && Shift == 2)
                        return false;
                    return true;
            }
        }//end IsEditingTypeKey

        /// <summary>
        /// Both the void option and a nonempty ledger reference are required before the rights are
        /// considered.
        /// </summary>
        public static bool IsEditableRecord(bool voidEnabled, String ledgerRef, int saveRight, int voidRight)
        {
            if ((voidEnabled) && (ledgerRef.Length > 0))
            {
                // A supervisor qualifies regardless of rights; any other user needs both voidRight
                // and saveRight equal to -1.
                if (Security.IsCurrentUserSupervisor || ((voidRight == -1) && (saveRight == -1)))
                {
                    return true;
                }
            }

            return false;
        }//end IsEditableRecord

        private static bool IsEditingVoidableRecordHeaderField(Object eventSender, string exceptionFields)
        {
            // The sender is cast to a Windows Forms Control, so a sender of any other type throws
            // InvalidCastException.
            string dataField = CodePort.TypeResolver.GetControlDataField((System.Windows.Forms.Control)eventSender);

            if (dataField.Length > 0)
            {
                MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
                // Fills fieldProperties from the field name; dataField is passed by ref, so the
                // later exception-list and security checks use whatever value it holds after this
                // call.
                MiddleMan.Dbs_Get_Prp_New(ref dataField, ref fieldProperties);
                bool isTheDataFieldAnException = false;
                if (exceptionFields.Length > 0)
                {
                    // The match is case-insensitive and by substring, so a field name contained
                    // anywhere in the exception text counts as listed.
                    if (exceptionFields.ToLower().Contains(dataField.ToLower()))
                    {
                        isTheDataFieldAnException = true;
                    }
                }

                // A field qualifies when its UsrEdt is 2 or it is listed; header fields must then
                // also be unlocked (LckEdt 0) and not blocked by group security.
                if ((fieldProperties.UsrEdt == 2) || isTheDataFieldAnException)
                {
                    if ((fieldProperties.LckEdt == 0) && (!IsFieldLockedForSecurity(fieldProperties.GrpAcs, dataField)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }//end IsEditingVoidableRecordHeaderField

        public static bool IsEditingVoidableRecordGridField(string tableDotField, string exceptionFields)
        {
            if (tableDotField.Length > 0)
            {
                MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
                MiddleMan.Dbs_Get_Prp_New(ref tableDotField, ref fieldProperties);
                bool isTheDataFieldAnException = false;
                if (exceptionFields.Length > 0)
                {
                    if (exceptionFields.ToLower().Contains(tableDotField.ToLower()))
                    {
                        isTheDataFieldAnException = true;
                    }
                }

                // The grid check stops at the UsrEdt and exception-list test and skips the LckEdt
                // and group-security checks applied to header fields.
                if ((fieldProperties.UsrEdt == 2) || isTheDataFieldAnException)
                {
                    return true;
                }
            }
            return false;
        }//end IsEditingVoidableRecordGridField

        public static bool IsFieldLockedForSecurity(string groups, string dataField)
        {
            // A field without security groups is never locked by this method.
            if (groups.Length > 0)
            {   // field is group secured
                // Supervisors bypass group security entirely.
                if (!Security.IsCurrentUserSupervisor)
                {
                    // For other users the field is locked when its lowercased name is found in
                    // GlobalConstants.ScrLst.
                    if (GlobalConstants.ScrLst.IndexOf(dataField.ToLower()) >= 0)
                    {   // current user has no access to field
                        return true;
                    }
                }
            }

            return false;
        }

        public static void PopulateCostingGrids(Forms.Common.JobCosts jobCost, Forms.Common.EquipmentCosts equipmentCosts,
            decimal lgrRef, bool fromJobCost, bool fromEquipmentCost, ref int Changes, ref bool modblnPostingDateWarningDisplayed, bool invoiceHasPOSubcontract)
        {
            // Selects job cost rows for this ledger reference in recnum order, so grid rows appear
            // in the order they were stored.
            string strSql = "jobcst.wrkord,jobcst.jobnum,jobcst.dscrpt,jobcst.phsnum,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt,jobcst.ntetxt";
            strSql = "Select " + strSql + " from jobcst Where jobcst.lgrrec = " + lgrRef.ToString() + " Order By jobcst.recnum";
            // Rows are read at indexes 1 through 8 in select-list order: work order, job,
            // description, phase, cost code, cost type, amount, note; index 0 is never read.
            string[] strArray = new String[9];
            const bool blnOrdered = true;

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Both queries share this one connection, which is disposed before either form is
                // shown.
                RowData recDataJobCosts = MiddleMan_Extensions.ReadData(connection, strSql, blnOrdered, false);
                List<string> jobRows = recDataJobCosts.GetFieldData();

                string strRow = string.Empty;
                decimal dblTotal = 0;

                foreach (string row in jobRows)
                {
                    strArray = StringUtilities.MBString.ConvertToStringArray(row);

                    //job name
                    string strNam = string.Empty;
                    string phaseName = string.Empty;
                    // Job number and phase number are converted to numbers first, so their text
                    // form in the grid is the numeric value, not the raw column text.
                    decimal job = StringUtilities.MBString.Str_Num_Val(strArray[2]);
                    decimal phaseNumber = StringUtilities.MBString.Str_Num_Val(strArray[4]);
                    // The job name comes from actrec; if none is found the job number is shown
                    // alone, otherwise as number, dash and name.
                    strNam = MiddleMan.GetField(connection, "actrec", SQLKeywords.jobnme, job.ToString(), SQLKeywords.RecNum);
                    if (strNam.Length > 0)
                    {
                        strNam = job.ToString() + " - " + strNam;
                    }
                    else
                    {
                        strNam = job.ToString();
                    }

                    //phase name
                    Dictionary<string, string> phaseKeywordsAndData = new Dictionary<string, string>();
                    // A phase is identified by the job number together with the phase number.
                    phaseKeywordsAndData.Add(SQLKeywords.RecNum, job.ToString());
                    phaseKeywordsAndData.Add(SQLKeywords.phsnum, phaseNumber.ToString());
                    phaseName = MiddleMan.GetField(connection, "jobphs", SQLKeywords.phsnme, phaseKeywordsAndData);
                    // An unknown phase stays blank, unlike job, cost code and cost type, which
                    // fall back to their numbers.
                    if (phaseName.Length > 0)
                    {
                        phaseName = phaseNumber.ToString() + " - " + phaseName;
                    }
                    //cost code
                    String costCode = string.Empty;
                    costCode = MiddleMan.GetField(connection, "cstcde", SQLKeywords.cdenme,
                        MBString.Str_Num_Val(strArray[5]).ToString(), SQLKeywords.RecNum);
                    if (costCode.Length > 0)
                    {
                        costCode = MBString.Str_Num_Val(strArray[5]).ToString() + " - " + costCode;
                    }
                    else
                    {
                        // With no matching cost code name, the raw column text is shown.
                        costCode = strArray[5];
                    }

                    //cost type
                    string costType = string.Empty;
                    costType = MiddleMan.GetField(connection, "csttyp", SQLKeywords.typnme,
                        MBString.Str_Num_Val(strArray[6]).ToString(), SQLKeywords.RecNum);
                    if (costType.Length > 0)
                    {
                        costType = MBString.Str_Num_Val(strArray[6]).ToString() + " - " + costType;
                    }
                    else
                    {
                        costType = strArray[6];
                    }

                    // Appends one grid line: eight tab-separated columns ending in CR, with the
                    // amount formatted as currency.
                    strRow = strRow + strArray[1] + ZalriRix.StringUtilities.MBString.Tab + strNam + ZalriRix.StringUtilities.MBString.Tab
                            + strArray[3] + ZalriRix.StringUtilities.MBString.Tab + phaseName + ZalriRix.StringUtilities.MBString.Tab
                            + costCode + ZalriRix.StringUtilities.MBString.Tab + costType + ZalriRix.StringUtilities.MBString.Tab
                            + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(MBString.Str_Num_Val(strArray[7]))
                            + ZalriRix.StringUtilities.MBString.Tab + strArray[8] + ZalriRix.StringUtilities.MBString.CR;
                    // The total sums the unformatted amounts, so rounding in the displayed column
                    // does not affect it.
                    dblTotal = dblTotal + StringUtilities.MBString.Str_Num_Val(strArray[7]);
                }  //end loop through table.

                //MB-5953 where only valuewas .0001, the result still showed up in grid and on Messages, just made sure that there is no comment attached to it
                if (Math.Abs(dblTotal) > 0.004m)
                {
                    // Runs only when the absolute total exceeds 0.004: a total of 0.0001 leaves
                    // both labels, the ledger reference and the grid unset, while 0.005 fills
                    // them. Both labels receive the same amount.
                    jobCost.lbl_LgrTotal.Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(dblTotal);
                    jobCost.lbl_CostTotal.Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(dblTotal);
                    // Records the ledger reference and the subcontract flag on the job cost form
                    // before it is shown.
                    jobCost._VoidRecordLedgerRef = lgrRef;
                    jobCost._parentHasPOSubcontract = invoiceHasPOSubcontract;  //Set the invoice types has a Po Subcontract flag for calculation when total changes
					// Routine to put a string of data of a grid
                    GridManager.Grd_Put(jobCost.Grid1, 0, 0, 2, 0, strRow);
                }

                // Selects equipment cost rows for the same ledger reference, again in recnum
                // order.
                strSql = "eqpcst.eqpnum,eqpcst.dscrpt,eqpcst.cstcde,eqpcst.csttyp,eqpcst.cstamt,eqpcst.ntetxt";
                strSql = "Select " + strSql + " from eqpcst Where eqpcst.lgrrec = " + lgrRef.ToString() + " Order By eqpcst.recnum";
                // Equipment rows are read at indexes 1 through 6: equipment number, description,
                // cost code, cost type, amount, note.
                strArray = new String[7];
                RowData recDataEquipCosts = MiddleMan_Extensions.ReadData(connection, strSql, blnOrdered, false);
                List<string> jobEquipRows = recDataEquipCosts.GetFieldData();

                // Row text and total are reset so the equipment grid does not inherit job cost
                // data.
                strRow = string.Empty;
                dblTotal = 0;

                foreach (string row in jobEquipRows)
                {
                    strArray = StringUtilities.MBString.ConvertToStringArray(row);

                    //equipment name
                    string strNam = string.Empty;
                    // Equipment name comes from eqpmnt and falls back to the bare number when none
                    // is found.
                    decimal equipmentNumber = StringUtilities.MBString.Str_Num_Val(strArray[1]);
                    strNam = MiddleMan.GetField(connection, "eqpmnt", SQLKeywords.eqpnme, equipmentNumber.ToString(), SQLKeywords.RecNum);
                    if (strNam.Length > 0)
                    {
                        strNam = equipmentNumber.ToString() + " - " + strNam;
                    }
                    else
                    {
                        strNam = equipmentNumber.ToString();
                    }

                    //cost code
                    String costCode = string.Empty;
                    costCode = MiddleMan.GetField(connection, "cstcde", SQLKeywords.cdenme,
                        MBString.Str_Num_Val(strArray[3]).ToString(), SQLKeywords.RecNum);
                    if (costCode.Length > 0)
                    {
                        costCode = MBString.Str_Num_Val(strArray[3]).ToString() + " - " + costCode;
                    }
                    else
                    {
                        costCode = strArray[3];
                    }

                    //cost type
                    string costType = string.Empty;
                    costType = MiddleMan.GetField(connection, "csttyp", SQLKeywords.typnme,
                        MBString.Str_Num_Val(strArray[4]).ToString(), SQLKeywords.RecNum);
                    if (costType.Length > 0)
                    {
                        costType = MBString.Str_Num_Val(strArray[4]).ToString() + " - " + costType;
                    }
                    else
                    {
                        costType = strArray[4];
                    }

                    // Equipment grid lines have six columns: equipment, description, cost code,
                    // cost type, formatted amount and note.
                    strRow = strRow + strNam + ZalriRix.StringUtilities.MBString.Tab + strArray[2] + ZalriRix.StringUtilities.MBString.Tab
                            + costCode + ZalriRix.StringUtilities.MBString.Tab + costType + ZalriRix.StringUtilities.MBString.Tab
                            + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StringUtilities.MBString.Str_Num_Val(strArray[5]))
                            + ZalriRix.StringUtilities.MBString.Tab + strArray[6] + ZalriRix.StringUtilities.MBString.CR;
                    dblTotal = dblTotal + StringUtilities.MBString.Str_Num_Val(strArray[5]);
                }  //end loop through table.

                //MB-5953
                if (Math.Abs(dblTotal) > 0.004m)
                {
                    // The same 0.004 threshold applies, so a near-zero equipment total leaves the
                    // equipment form's labels and grid empty.
                    equipmentCosts.lbl_LgrTotal.Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(dblTotal);
                    equipmentCosts.lbl_TotalCost.Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(dblTotal);
					// Route to put a string of data in a grd
                    GridManager.Grd_Put(equipmentCosts.Grid1, 0, 0, 2, 0, strRow);
                }
            }  //end using Connection connection

            //Check the flag to open the Job or Equipment Cost form
            if (fromJobCost == true)
            {
                // Changes is set and the posting-date warning flag cleared before the modal call,
                // so both are already set while the form is open.
                Changes = CodePort.VBConstants.vbTrue;
                modblnPostingDateWarningDisplayed = false;
                // The modal show blocks until the user closes the job cost form; the two
                // assignments below run only after that.
                UIManagement.FormManager.Frm_Shw_Frm(jobCost, CodePort.VBConstants.vbModal);
                //JIRA 10332 This flag is being lost somehow.  Setting it agianother spot for insurance
                jobCost._parentHasPOSubcontract = invoiceHasPOSubcontract;

                //MB-12352 - make sure form can be closed after updating 
                jobCost._VoidRecordLedgerRef = lgrRef;
            }

            // If both flags are true, the job cost form is shown first and the equipment form
            // opens only after it closes.
            if (fromEquipmentCost == true)
            {
                Changes = CodePort.VBConstants.vbTrue;
                modblnPostingDateWarningDisplayed = false;
                // The equipment form is shown modally; no fields are assigned on it after it
                // closes.
                UIManagement.FormManager.Frm_Shw_Frm(equipmentCosts, CodePort.VBConstants.vbModal);
            }
        }//end PopulateCostingGrids

    }
}
