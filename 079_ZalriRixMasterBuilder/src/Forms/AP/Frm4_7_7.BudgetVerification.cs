/*
 * Checks one job cost line against its budget and the over-budget tolerance settings, splits a
 * tax-inclusive charge into Canadian sales tax parts, reacts to the bank feeds checkbox, and
 * manages this form's shared default instance. CCImportJobCostBudgetVerification first calls
 * VerifyOverBudget to load the message and tolerance settings. It then reads the budget column
 * that matches the cost type, adds the change total, and tests for a missing budget and for costs
 * beyond tolerance. Along the way it fills the two caller-supplied dictionaries and, when asked,
 * prompts the user, and a false return means the user declined or the settings forbid saving. The
 * constructor and DefInstance share the static default-instance fields, and
 * isInitializingComponent is held true during InitializeComponent so the checkbox handler ignores
 * designer-driven changes.
 */
using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ZalriRix.ApplicationEntryManagement;
using ZalriRix.BusinessLogic.ApplicationEntry;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Cash;
using ZalriRix.BusinessLogic.Cash.CashBatchVoidMiddleMan;
using ZalriRix.BusinessLogic.Sage_BUG_31597;
using ZalriRix.CashBatchManagement;
using ZalriRix.CompanyUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.IntercompanyAccess;
using ZalriRix.Messaging;
using ZalriRix.MessageUtilities.IntercompanyVerificationServices;
using MasterBuilder2;
using ZalriRix.MessageUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReaderStream;
using ZalriRix.SMBControls;
using ZalriRix.StringUtilities;
using ZalriRix.VisualBasicCompat;
using ZalriRix.DataEntry;
using ZalriRix.Datastream.Databottics.V1;
using ZalriRix.ReturnValues;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.CatalogLogging;
using ZalriRix.Vertex;
using ZalriRix.MasterBuilder;
using ZalriRix.QueryReferenceManagement;
namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_7_7 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {

    #region Private variable

    private string ThsFle = string.Empty;
    private string CpyTxt = string.Empty; // Highlight whole text in Text1 box for copy function
    private string TmpPthDta = string.Empty;
    private string EntDta = string.Empty;
    private string formBasicCaption = string.Empty;
    ContextMenuStrip popup = new ContextMenuStrip();

    /// <summary>
    /// Starts empty.
    /// </summary>
    private List<Control> otherGridControls = new List<Control>();

    /// <summary>
    /// Design sizes are scaled by GlobalConstants.dpiFactor, and the int cast truncates; at a
    /// factor of 1.25, 870 becomes 1087 (from 1087.5), 100 becomes 125, 200 becomes 250 and 50
    /// becomes 62.
    /// </summary>
    int formDesignWidth = (int)(870 * GlobalConstants.dpiFactor);
    int textBoxDesignWidth = (int)(100 * GlobalConstants.dpiFactor);
    int comboBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
    int spaceBeforeColumnTwoFrame = (int)(50 * GlobalConstants.dpiFactor);

    #endregion

    #region Private method

    /// <summary>
    /// Returns true when both checks are off, when job or cost code is not positive, when the line
    /// passes, or when the user answers Yes. It returns false when the user declines a prompt or
    /// when the message type is MustBeZeroOrPositive and the line is over tolerance. Both
    /// dictionaries are emptied at the start and get at most one entry each per call, always under
    /// key 0, because each counter starts at 0 and is read only once.
    /// </summary>
    private bool CCImportJobCostBudgetVerification
    (
        NorveTor.SQL.Transaction transaction,
        bool showWarningMessage,
        int row,
        decimal job,
        decimal phase,
        decimal costCode,
        decimal costType,
        decimal costAmount,
        bool verifyCostCodes,
        decimal jobCostLedgerRef,
        ref Dictionary<int, string> jobCostOverBudgetList,
        ref Dictionary<int, string> jobCostNoBudgetList
    )
    {
      string[] CurrentCcDta = null;
      var DtaStr = string.Empty;
      var filePathString = string.Empty;
      decimal BgaVle = 0m, ChgAmtVle = 0m;
    int noCountList = 0;
    int overCountList = 0;

      // The caller's dictionaries are passed by ref and cleared here, so any entries from an
      // earlier call are lost unless the caller reads them first.
      jobCostOverBudgetList.Clear();
    jobCostNoBudgetList.Clear();

      bool vrfCstCde = verifyCostCodes;

      ZalriRix.BusinessLogic.JobWarnings.WarningMessageType messageType = JobWarnings.WarningMessageType.None;
      var toleranceType = ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType.None;
      decimal toleranceAmount = 0m;
      decimal tolerancePercent = 0m;
      decimal toleranceNotToExceed = 0m;

      int rowHolder = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);

      // Loads the over-budget message type and tolerance settings through the ref arguments. The
      // result is true only for the Warning and MustBeZeroOrPositive message types, so the
      // over-budget test in Step 5 is skipped for any other type.
      bool vrfBdg = VerifyOverBudget( transaction,
                                      ref messageType,
                                      ref toleranceType,
                                      ref toleranceAmount,
                                      ref tolerancePercent,
                                      ref toleranceNotToExceed);

      // Both checks need a positive job and cost code; phase may be zero. When this test fails,
      // nothing is queried, both lists stay empty, and the method returns true.
      if ((vrfCstCde || vrfBdg) && job > 0m && costCode > 0m)
      {
        ChgAmtVle = 0m;
        BgaVle = 0m;

        // The cast truncates a fractional cost type. Types 1 to 9 each select a different budget
        // column of Bdglin, keyed on recnum, phsnum and cstcde. Any other value matches no case,
        // so BgaVle stays 0 and only the change total counts as budget.
        switch ((int)costType)
        {
          case 1:
            // Material
            DtaStr = "Select matbdg From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl = MiddleMan.ReadData( transaction, DtaStr);
                List<string> fieldDataList = jcbTbl.GetFieldData();
                if (fieldDataList.Count > 0)
                {
                    // The budget is taken from element 1 of the first returned row after
                    // ConvertToStringArray and converted with Str_Num_Val. If no row comes back,
                    // the budget is 0.
                    CurrentCcDta = fieldDataList[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
                break;
          // Cases 2 through 9 repeat the case 1 lookup unchanged except for the selected column,
          // so a change to how the budget is read must be made in all nine cases.
          case 2:
            // Labor
            DtaStr = "Select labbdg From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl1 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList1 = jcbTbl1.GetFieldData();
                if (fieldDataList1.Count > 0)
                {
                    CurrentCcDta = fieldDataList1[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
                break;
          case 3:
            // Equipment
            DtaStr = "Select eqpbdg From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl2 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList2 = jcbTbl2.GetFieldData();
                if (fieldDataList2.Count > 0)
                {
                    CurrentCcDta = fieldDataList2[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
                break;
          case 4:
            // Subcontractor
            DtaStr = "Select subbdg From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl3 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList3 = jcbTbl3.GetFieldData();
                if (fieldDataList3.Count > 0)
                {
                    CurrentCcDta = fieldDataList3[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
                break;
          case 5:
            // Other
            DtaStr = "Select othbdg From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl4 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList4 = jcbTbl4.GetFieldData();
                if (fieldDataList4.Count > 0)
                {
                    CurrentCcDta = fieldDataList4[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
                break;
          case 6:
            // Custom Cost Type 6
            DtaStr = "Select usrcs6 From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl5 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList5 = jcbTbl5.GetFieldData();
                if (fieldDataList5.Count > 0)
                {
                    CurrentCcDta = fieldDataList5[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
                break;
          case 7:
            // Custom Cost Type 7
            DtaStr = "Select usrcs7 From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl6 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList6 = jcbTbl6.GetFieldData();
                if (fieldDataList6.Count > 0)
                {
                    CurrentCcDta = fieldDataList6[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
                break;
          case 8:
            // Custom Cost Type 8
            DtaStr = "Select usrcs8 From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl7 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList7 = jcbTbl7.GetFieldData();
                if (fieldDataList7.Count > 0)
                {
                    CurrentCcDta = fieldDataList7[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
            break;
          case 9:
            // Custom Cost Type 9
            DtaStr = "Select usrcs9 From Bdglin where Bdglin.recnum = " + Convert.ToString(job) + " And Bdglin.phsnum = " + Convert.ToString(phase) + " And Bdglin.cstcde = " + Convert.ToString(costCode);

            CurrentCcDta = new string[2];
                ZalriRix.DataAccess.RowData jcbTbl8 = MiddleMan.ReadData(transaction, DtaStr);
                List<string> fieldDataList8 = jcbTbl8.GetFieldData();
                if (fieldDataList8.Count > 0)
                {
                    CurrentCcDta = fieldDataList8[0].ConvertToStringArray();
                    BgaVle = CurrentCcDta[1].Str_Num_Val();
                }
                else
                {
                    BgaVle = 0m;
                }
            break;
        }

        // Approved changes for the same job, phase, cost code and cost type are added to the base
        // budget. For example, a budget of 1000 with changes of -1000 sums to 0 and is treated as
        // no budget.
        ChgAmtVle = ZalriRix.BusinessLogic.JobWarnings.ChangeTotal(transaction,
                                job,
                                phase,
                                costCode,
                                costType);

        //Step 4:
        //        Display message box that the Cost Code is not in the budget
        //        Provide Yes No buttons to the user and abort the edit if no.

                          if (vrfCstCde && (BgaVle + ChgAmtVle == 0m))
                         {
                             // A no-budget entry is recorded only when budget plus changes is
                             // exactly zero, as a tab-separated string of job, phase, cost code
                             // and cost type. A negative sum fails this test and also fails the ">
                             // 0" test in Step 5, so such a line passes both checks without an
                             // entry.
                             jobCostNoBudgetList.Add(
                                                  noCountList,
                                                  job.ToString() + "\t" +
                                                  phase.ToString() + "\t" +
                                                  costCode.ToString() + "\t" +
                                                  costType.ToString());
                                 noCountList++;

                        // The list entry above is added whether or not a prompt is shown, so a
                        // silent caller can still report the line from the dictionary.
                        if (showWarningMessage)
                         {
                            var account = MiddleMan.GetField(transaction, "actrec", "jobnme", Convert.ToString(job), "recnum");

                             var phaseOut = string.Empty;

                            // The phase name is looked up only for a positive phase, using both
                            // phsnum and recnum as keys; otherwise the message shows an empty
                            // Phase line.
                            if (phase > 0m)
                             {
                                var queryFields = new Dictionary<string, string>();


                                queryFields.Add("phsnum", phase.ToString());
                                queryFields.Add("recnum", job.ToString());
                                phaseOut = MiddleMan.GetField( transaction, "jobphs", "phsnme", queryFields);
                            }
                            var costCode2 = MiddleMan.GetField( transaction, "cstcde", "cdenme", Convert.ToString(costCode), "recnum");
                            var typeCode = MiddleMan.GetField( transaction, "csttyp", "typnme", Convert.ToString(costType), "recnum");
                            var warningMessage = new StringBuilder("     Job:        " + Convert.ToString(job) + " - " + account + "\r");
                            if (phase > 0m)
                             {
                                 warningMessage.Append("     Phase:      " + Convert.ToString(phase) + " - " + phaseOut + "\r");
                             }
                             else
                             { warningMessage.Append("     Phase:\r");
                             }
                             warningMessage.Append("     Cost Code:  " + Convert.ToString(costCode) + " - " + costCode2 + "\r");
                             warningMessage.Append("     Cost Type:  " + Convert.ToString(costType) + " - " + typeCode + "\r");

                            // The flags combine Yes/No buttons, an exclamation icon and the second
                            // button as default, so pressing Enter picks No. Any answer other than
                            // Yes returns false, and the no-budget entry stays in the list.
                            if (MBMessageBox.mbMsgBox("Reminder: No budget amount found for the job cost entered on line " +
                                       Convert.ToString(row).Trim() + ":" + GlobalConstants.CrtLnf + warningMessage.ToString() + "Do you want to save anyway?",
                                       (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Exclamation + (int)MessageBoxDefaultButton.Button2) != (int)DialogResult.Yes)
                            {
                                return false;
                            }
                        }
                       }

        //Step 5:
        //        Display message box that the costs exceed the budget
        //        Provide Yes No buttons to the user and abort the edit if no.

                    if (vrfBdg && (BgaVle + ChgAmtVle > 0m))
                       {
                    // Posted cost comes from CostTotal, with jobCostLedgerRef passed straight
                    // through. Open purchase order and subcontract totals are both queried with a
                    // final argument of 0. These three sums make up the committed cost before this
                    // line.
                    var RtnVle = ZalriRix.BusinessLogic.JobWarnings.CostTotal(transaction,
                                       job,
                                       phase,
                                       costCode,
                                       (int)costType,
                                       jobCostLedgerRef);

                    decimal openPoVle = ZalriRix.BusinessLogic.JobWarnings.PurchaseOrderTotal(transaction,
                                    job,
                                    phase,
                                    costCode,
                                    (int)costType,
                                    0);

                    decimal openSubVle = ZalriRix.BusinessLogic.JobWarnings.SubcontractTotal(transaction,
                                    job,
                                    phase,
                                    costCode,
                                    (int)costType,
                                    0);
                    decimal toleranceAmt = 0;

                    // Still over budget?
                    decimal total_Budget;
                    // Budget plus approved changes; it is known to be positive here because of the
                    // enclosing test.
                    total_Budget = BgaVle + ChgAmtVle;

                    decimal total_Cost;
                    total_Cost = RtnVle + openPoVle + openSubVle;

                    decimal totalVariance;
                    totalVariance = total_Budget - total_Cost;

                    var isOverB = false;

                    // Note: total_budget - total_cost = variance
                    //       variance - costAmount = total_budget - what total_cost would be if this transaction is saved

                    if (totalVariance - costAmount < 0)
                    {
                        // Example: a budget of 1000 plus changes of 200 gives 1200, and cost 900
                        // plus open PO 200 plus open subcontract 0 gives 1100, so the variance is
                        // 100. With costAmount 250, 100 - 250 = -150, so excessCosts is 150. A
                        // zero or positive result skips the tolerance switch and leaves isOverB
                        // false.
                        decimal excessCosts = Math.Abs((totalVariance - costAmount));

                        // tolerancePercent is in percent units and is rounded to 2 places with
                        // Rnd_Num; 10 percent of 1200 gives 120.00. It is computed for every
                        // tolerance type but used only by Percentage and PercentNotToExceed.
                        var tolerancePercentAmount = (tolerancePercent / 100 * total_Budget).Rnd_Num( 2);

                        // None never flags the line. Zero flags any excess and leaves toleranceAmt
                        // at 0. Amount and Percentage flag only when the excess is strictly
                        // greater than the allowance, so an excess equal to the tolerance still
                        // passes.
                        switch (toleranceType)
                        {
                            case ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType.None:
                                // Do nothing
                                break;
                            case ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType.Zero:
                                isOverB = true;
                                break;
                            case ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType.Amount:
                                // With the example excess of 150, a tolerance amount of 200 passes
                                // and one of 100 flags the line.
                                if (excessCosts > toleranceAmount)
                                {
                                    toleranceAmt = toleranceAmount;
                                    isOverB = true;
                                }
                                break;
                            case ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType.Percentage:
                                if (excessCosts > tolerancePercentAmount)
                                {
                                    toleranceAmt = tolerancePercentAmount;
                                    isOverB = true;
                                }
                                break;
                            case ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType.PercentNotToExceed:
                                // The allowance is the smaller of the percent amount and the
                                // not-to-exceed cap. With a percent amount of 120 and a cap of
                                // 100, the allowance is 100, and an excess of 150 flags the line.
                                // This branch sets toleranceAmt even when the line is not flagged.
                                if (tolerancePercentAmount < toleranceNotToExceed)
                                {
                                    toleranceAmt = tolerancePercentAmount;
                                }
                                else
                                {
                                    toleranceAmt = toleranceNotToExceed;
                                }
                                if (excessCosts > toleranceAmt)
                                {
                                    isOverB = true;
                                }
                                break;
                        }
                    }
                    if (isOverB)
                    {
                        var preTxt = string.Empty;

                        // overAmt equals excessCosts whenever the line is flagged, since both are
                        // the projected cost minus budget.
                        decimal overAmt = ((RtnVle + openPoVle + openSubVle + costAmount) - (total_Budget));
                        var budgetLine = job.ToString() + "\t"
                                            + phase.ToString() + "\t"
                                            + costCode.ToString() + "\t"
                                            + costType.ToString() + "\t";
                                            // The over-budget entry holds nine tab-separated
                                            // fields: job, phase, cost code, cost type, projected
                                            // cost, budget plus changes, over amount, tolerance,
                                            // and over amount minus tolerance. With the example
                                            // and a 120 percent tolerance, the last five are 1350,
                                            // 1200, 150, 120 and 30.
                                            budgetLine += (RtnVle + openPoVle + openSubVle + costAmount).ToString() + "\t"
                                            + total_Budget.ToString() + "\t"
                                            + overAmt.ToString() + "\t"
                                            + toleranceAmt.ToString() + "\t"
                                            + (overAmt - toleranceAmt).ToString();
                                            jobCostOverBudgetList.Add(
                                                overCountList,
                                                budgetLine);
                                       overCountList++;


                       if (showWarningMessage)
                         {
                            if (phase > 0)
                             {
                                var qryFields = new Dictionary<string, string>();
                                 qryFields.Add("phsnum", phase.ToString());
                                 qryFields.Add("recnum", job.ToString());
                                 // A phase name found here is shown alone, without its number.
                                 // When the phase is zero or no name is found, the message falls
                                 // back to "0 - None".
                                 preTxt = MiddleMan.GetField( transaction, "jobphs", "phsnme", qryFields);
                             }
                             if (preTxt.Length == 0)
                             {
                                 preTxt = "0 - None";
                             }

                             var warningMessage = "Actual plus committed costs exceeds the budget and approved changes plus the tolerance amount.";
                             warningMessage = warningMessage + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                             // Each name in the message comes from a separate GetField lookup run
                             // inside the same transaction.
                             warningMessage = warningMessage + "Job:  " + job.ToString() + " - " + MiddleMan.GetField(transaction, "actrec", "jobnme", job.ToString(), "recnum") + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Phase:  " + preTxt + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Cost Code:  " + costCode.ToString() + " - " + MiddleMan.GetField(transaction, "cstcde", "cdenme", costCode.ToString(), "recnum") + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Cost Type:  " + costType.ToString() + " - " + MiddleMan.GetField(transaction, "csttyp", "typnme", costType.ToString(), "recnum") + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Row:  " + Convert.ToString(row) + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Actual + Committed Cost:  " + (RtnVle + openPoVle + openSubVle + costAmount).Str_Fmt_Cur() + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Budget + Changes:  " + total_Budget.Str_Fmt_Cur() + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Variance:  " + overAmt.Str_Fmt_Cur() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Tolerance Amount:  " + (toleranceAmt).Str_Fmt_Cur() + GlobalConstants.CrtLnf;
                             warningMessage = warningMessage + "Over Tolerance:  " + ((overAmt - toleranceAmt).Str_Fmt_Cur()) + GlobalConstants.CrtLnf;

                            // Only Warning and MustBeZeroOrPositive can reach this point, because
                            // the budget check requires one of them. MustBeZeroOrPositive shows
                            // the details and refuses without offering a choice. Warning asks
                            // Yes/No with No as the default, and any answer but Yes returns false.
                            if (messageType == ZalriRix.BusinessLogic.JobWarnings.WarningMessageType.MustBeZeroOrPositive)
                             {
                                   MBMessageBox.mbMsgBox("Unable to save. " + warningMessage);
                                       return false;
                            }
                                     else if (MBMessageBox.mbMsgBox("Warning: " +
                                                warningMessage + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?",
                                    (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Exclamation + (int)MessageBoxDefaultButton.Button2) != (int)DialogResult.Yes)
                             {
                                      return false;
                            }
                        }
                    }
                       }
        }
                         // Reached when the checks were skipped, nothing was flagged, or the user
                         // chose Yes to every prompt shown.
                         return true;
                    }
    /// <summary>
    /// Fills the message type and tolerance settings through ref arguments from the CustomCashMemo
    /// over-budget setting. It returns whether that message type calls for an over-budget check.
    /// </summary>
    private bool VerifyOverBudget
    (
        NorveTor.SQL.Transaction transaction,
        ref ZalriRix.BusinessLogic.JobWarnings.WarningMessageType messageType,
        ref ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType toleranceType,
        ref decimal toleranceAmount,
        ref decimal tolerancePercent,
        ref decimal toleranceNotToExceed
    )
        {
            // Every output is reset to None or zero before the lookup, so a caller sees these
            // defaults for any value the lookup does not set.
            messageType = JobWarnings.WarningMessageType.None;
            // get budget verification settings
            toleranceType = ZalriRix.BusinessLogic.JobWarnings.WarningToleranceType.None;
            toleranceAmount = 0m;
            tolerancePercent = 0m;
            toleranceNotToExceed = 0m;

            ZalriRix.BusinessLogic.JobWarnings.GetOverBudgetSetting(transaction,
                                                                    ZalriRix.BusinessLogic.JobWarnings.TransactionType.CustomCashMemo,
                                                                    ref messageType,
                                                                    ref toleranceType,
                                                                    ref toleranceAmount,
                                                                    ref tolerancePercent,
                                                                    ref toleranceNotToExceed);

            if (messageType == JobWarnings.WarningMessageType.Warning ||
                messageType == JobWarnings.WarningMessageType.MustBeZeroOrPositive)
            {
                return true;
            }

            return false;
        }

    /// <summary>
    /// Reads the cost-code verification flag from MscTbl. The key "VerifyCostCodes" is run through
    /// Str_Pad_Wrd(150), upper-cased, and matched against dtanme, and the DtaLin value is returned.
    /// </summary>
    private bool VerifyCostCodes(NorveTor.SQL.Connection connection)
    {
        {
            object mscRecord = "VerifyCostCodes";

            mscRecord = ((string)mscRecord).Str_Pad_Wrd(150).ToUpper();
            string result = MiddleMan.GetField(connection, "MscTbl", "DtaLin", (string)mscRecord, "dtanme");

            // A missing or empty setting is treated as off.
            if (result == "")
            {
                result = "False";
            }
            // "true" and "false" are matched case-insensitively. Any other text is parsed as a
            // number, where nonzero means true: "-1" gives true and "0" gives false. Text that is
            // neither a boolean word nor a number makes double.Parse throw a FormatException.
            return result.ToLower().Equals("true") || (!result.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(result)));
        }
    }


    /// <summary>Calculates the GST amount, PST amount, and HST amount.</summary>
    /// <param name="connection">The database connection</param>
    /// <param name="totalCharge">The total charge</param>
    /// <param name="taxCode">The Canadian tax code</param>
    /// <param name="gstAmount">The GST amount</param>
    /// <param name="pstAmount">The PST amount</param>
    /// <param name="hstAmount">The HST amount</param>
    /// <param name="ritcAmount">The RITC amount</param>
    /// <param name="totalChargeBeforeTax">The total charge before tax</param>
    private void CalculateCanadaSalesTax(NorveTor.SQL.Connection connection, decimal totalCharge, int taxCode,
            out decimal gstAmount, out decimal pstAmount, out decimal hstAmount, out decimal ritcAmount, out decimal totalChargeBeforeTax)
    {
        // The outputs default to no tax and an unchanged charge; they stay that way when the tax
        // code has no description in ca_tax.
        totalChargeBeforeTax = totalCharge;
        gstAmount = 0;
        pstAmount = 0;
        hstAmount = 0;
        ritcAmount = 0;

        var gstPercentage = 0M;
        var pstPercentage = 0M;
        var hstPercentage = 0M;
        var ritcPercentage = 0M;
        var appliedOnPst = false;

        var taxDescription = MiddleMan.GetField(connection, "ca_tax", "dscrpt", taxCode.ToString(), "recnum");
        if (taxDescription.Length > 0)
        {
            ZalriRix.BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, taxCode, out gstPercentage, out pstPercentage, out hstPercentage, out ritcPercentage, out appliedOnPst);

            // totalCharge is treated as tax-inclusive, so the combined rate is used to back the
            // tax out. When appliedOnPst is set, PST is charged on GST as well, so a compounding
            // term of GST times PST over 100, rounded to 4 places, is added; with GST 5 and PST 8
            // the combined rate becomes 13.4.
            var combinePercentage = (gstPercentage + hstPercentage + pstPercentage);

            if (appliedOnPst)
            {
                combinePercentage = combinePercentage + Math.Round(((gstPercentage * pstPercentage) / 100), 4, MidpointRounding.AwayFromZero);
            }

            //Total Charge before tax
            var totalChargeConverted = Math.Round((totalCharge / (1 + (combinePercentage / 100))), 4, MidpointRounding.AwayFromZero);

            // Example with GST 5, PST 8 and no compounding: a charge of 100 gives 100 / 1.13 =
            // 88.4956 as the converted base, GST 4.42 and PST 7.08.
            gstAmount = Math.Round(((totalChargeConverted * gstPercentage) / 100), 2, MidpointRounding.AwayFromZero);

            decimal totalChargeWOGst = totalChargeConverted;
            // Under compounding, PST is charged on the base plus GST. With a charge of 113.40 at
            // 13.4 percent, the base is 100, GST is 5.00 and PST is 8% of 105, which is 8.40.
            if (appliedOnPst)
            {
                totalChargeWOGst += gstAmount;
            }

            pstAmount = Math.Round(((totalChargeWOGst * pstPercentage) / 100), 2, MidpointRounding.AwayFromZero);

            hstAmount = Math.Round(((totalChargeConverted * hstPercentage) / 100), 2, MidpointRounding.AwayFromZero);

            // Check for HST and RITC
            if (hstPercentage != 0)
            {
                // If HST, calculate RITC
                var taxableAmount = Math.Round((hstAmount / (hstPercentage / 100)), 2, MidpointRounding.AwayFromZero);
                ritcAmount = Math.Round(((taxableAmount * ritcPercentage) / 100), 2, MidpointRounding.AwayFromZero);

                if (ritcAmount != 0)
                {
                    pstAmount = ritcAmount;
                }
            }

            //Finalize tax amounts
            totalChargeBeforeTax = totalCharge - gstAmount - hstAmount;
            // Only GST and HST are subtracted directly; any difference between the rebuilt total
            // and totalCharge is then subtracted too. In the 100 example that difference is
            // 88.4956 + 4.42 + 7.08 - 100 = -0.0044, so 95.58 becomes 95.5844. In the RITC example
            // it is 8, giving 113 - 13 - 8 = 92.
            var totalSalesTax = (totalChargeConverted + gstAmount + hstAmount + pstAmount) - totalCharge;

            // If TotalSalesTax is not zero, subtract from total charge before tax.
            if (totalSalesTax != 0)
            {
                totalChargeBeforeTax = totalChargeBeforeTax - totalSalesTax;
            }
        }
    }

    #endregion
    #region Control Events

    #region ChkImportUsingBankFeeds Events

    /// <summary>
    /// Handle the CheckedChanged event of the ChkImportUsingBankFeeds control.
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void chk_ImportUsingBankFeeds_CheckedChanged(object sender, EventArgs e)
    {
      // Ignores changes made while the designer sets up controls in the constructor.
      if (isInitializingComponent)
        return;

      if (chk_ImportUsingBankFeeds.Checked) // if someone is about to check use bank feeds...
      {
        this.pnl_BankFeeds.Visible = true; // make the bank feeds panel visible

        // The connection offer appears only if the checkbox is enabled, cmbCardIssuer holds a
        // positive number, and the connect menu item is enabled; otherwise the panel is just
        // shown.
        if (chk_ImportUsingBankFeeds.Enabled == true && cmbCardIssuer.Text.Str_Num_Val() > 0 && Mnu_ConnectToBankFeeds.Enabled == true)
        { // and they are using a card issuer and the connect to bank feeds is enabled, then onfer them the ability to connect to bank feeds right then...
          if (MBMessageBox.mbMsgBox("Do you want to connect to Sage Bank Feeds now?",
                          (int)MessageBoxIcon.Question + (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
          {
            // PerformClick raises the menu item's Click event, so the connection runs the same way
            // as choosing it from the menu.
            Mnu_ConnectToBankFeeds.PerformClick();
          }
          else
          {
            // Unchecking here raises CheckedChanged again, and that second run takes the else
            // branch and hides the panel that was just shown.
            chk_ImportUsingBankFeeds.Checked = false; // set our checkbox to false.
            return;
          }
        }
      }
      else
      {
        this.pnl_BankFeeds.Visible = false; // make the bank feeds panel not visible.
      }
      return;
    }

    #endregion

    #endregion

    #region Auto-Generated Code

    /// <summary>
    /// A form built while DefInstance is creating one becomes the default instance. Otherwise it
    /// becomes the default only when this form type declares the assembly's entry point and no
    /// default exists yet.
    /// </summary>
    public Frm4_7_7()
            : base()
    {
      if (m_vb6FormDefInstance == null)
      {
        if (m_InitializingDefInstance)
        {
          m_vb6FormDefInstance = this;
        }
        else
        {
          try
          {
            //For the start-up form, the first instance created is the default instance.
            if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
            {
              m_vb6FormDefInstance = this;
            }
          }
          catch (Exception ex)
          {
            // An exception here, such as EntryPoint being null when the executing assembly has no
            // entry point, is logged and leaves the default instance unset.
            Sage.Diagnostics.Log.Exception(ex, "", "");
          }
        }
      }
      // The flag is cleared before the Initialize calls below, so events those calls raise are
      // handled normally.
      this.isInitializingComponent = true;
      //This call is required by the Windows Form Designer.
      InitializeComponent();
      this.isInitializingComponent = false;
      InitializeMnu_Pop();
      InitializeBtn_Wnd();
      InitializeBtn_Gtx();
      InitializeBtn_Sht();
      InitializeText1();
      InitializeBtn_Grd();
    }

    //Form overrides dispose to clean up the component list.
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool Disposing)
    {
      if (Disposing)
      {
        if ((components != null))
        {
          components.Dispose();
        }
      }
      base.Dispose(Disposing);
    }

    #region Static Methods
    /// <summary>
    /// Gets or sets the default instance of this form
    /// </summary>
    public static Frm4_7_7 DefInstance
    {
      get
      {
        // A null or disposed default is replaced by a new form. The static flag is raised around
        // construction so the constructor registers itself, and mHasDefInstance marks the form as
        // created this way.
        if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
        {
          m_InitializingDefInstance = true;
          m_vb6FormDefInstance = new Frm4_7_7();
          m_InitializingDefInstance = false;
          m_vb6FormDefInstance.mHasDefInstance = true;
        }

        return m_vb6FormDefInstance;
      }
      // Assigning replaces the shared default for all callers; the form it held before is not
      // disposed here.
      set { m_vb6FormDefInstance = value; }

    }
    #endregion

    #region Auto-Generated Controls
    /// <summary>
    /// The array lengths are fixed here, and each element is null until a control is assigned to
    /// it.
    /// </summary>
    public System.Windows.Forms.Button[] Btn_Grd = new System.Windows.Forms.Button[14];
    public System.Windows.Forms.Button[] Btn_Dta = new System.Windows.Forms.Button[6];
    public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
    public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
    public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[5];
    public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
    public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[4];
    public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[16];
    public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
    public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[2];
    #endregion

    #endregion
  }
}
