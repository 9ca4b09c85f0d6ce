/*
 * Handles the menu commands of an application billing form (partial class Frm3_7). These commands
 * cover a cost update of the billing grid, a record count, voiding an application and the later
 * applications for its job and phase, toggling which schedule columns are editable, exiting with a
 * save prompt, opening the find dialog, and importing proposal lines into the grid. The handlers
 * share the form's Text1 fields: 0 is the record number, 7 the job, 30 the phase and 35 the
 * application type. They also share the Changes and _udfMan.Changes flags. Each database write
 * runs in a transaction that commits after its updates, and an SQLException is logged and shown
 * before the handler returns.
 */
namespace ZalriRix.MasterBuilder.Forms.AR {
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using NorveTor.SQL.Exceptions;
  using ZalriRix.BusinessLogic;
  using ZalriRix.DataAccess;
  using static ZalriRix.MasterBuilder.GlobalConstants;
  using ZalriRix.MasterBuilder.AppInit;
  using ZalriRix.MasterBuilder.CodePort;
  using ZalriRix.MasterBuilder.CodePort.Controls;
  using ZalriRix.MasterBuilder.Data;
  using ZalriRix.MasterBuilder.Forms.Common;
  using ZalriRix.MasterBuilder.Posting;
  using ZalriRix.MasterBuilder.UIManagement;
  using ZalriRix.MasterBuilder.UserMessages;
  using ZalriRix.Messaging;
  using ZalriRix.NumberUtilities;
  using ZalriRix.StringUtilities;

  internal partial class Frm3_7 : VbxForm {

    #region Mnu_CostUpd_Click_Function

    public void Mnu_CostUpd_Click(Object eventSender, System.EventArgs eventArgs) {
      string S_Err = String.Empty;
      int I_CstCde = 0;
      int I_Qty = 0;
      int I_Chg = 0;
      decimal L_Job = 0;
      decimal L_Phs = 0;

      L_Phs = 0;
      L_Job = MBString.Str_Num_Val(Text1[7].Text);

      // When Check1[1] is checked, -1 is passed in place of a phase number; otherwise the phase
      // comes from Text1[30].
      if ((Check1[1].CheckState == CheckState.Unchecked)) { // Project based on phases.
        L_Phs = MBString.Str_Num_Val(Text1[30].Text);
      } else {
        L_Phs = -1;
      }

      // The charge and quantity codes swap between the two options: the first option gives charge
      // 2 and quantity 1, and the other gives charge 1 and quantity 2.
      if (Option1[0].Checked) { // Invoice
        I_Chg = 2;
        I_Qty = 1;
      } else { //Subscription
        I_Chg = 1;
        I_Qty = 2;
      }

      I_CstCde = 17; // Project Billing

      // A job number of zero or less skips the grid update and shows a message with style 64
      // instead.
      if (L_Job > 0) {
        if (GridManager.Grd_Billing_CostUpd(Grid1, L_Job, L_Phs, I_Chg, I_CstCde, I_Qty)) {
          // The connection is opened only for Clc_Ttl. Clc_Lin(1) and LstClc are set first, and
          // Changes becomes -1, the same value set after a proposal import.
          using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
            Clc_Lin(1);
            LstClc = 1;
            Clc_Ttl(connection);
            Changes = -1;
          }
        }
      } else {
        S_Err = "No valid job number found!";
        MBMessageBox.mbMsgBox(S_Err, 64);
      }
    }
    #endregion

    #region Mnu_Count_Click_Function

    /// <summary>
    /// Counts the rows of the table named by ThsFle and reports the number in a message box.
    /// </summary>
    public void Mnu_Count_Click(Object eventSender, System.EventArgs eventArgs) {
      using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
        int I_Cnt = 0;

        I_Cnt = DBFunctions.Dbs_Rcd_Cnt(connection, this.ThsFle);

        MBMessageBox.mbMsgBox(I_Cnt + " records found.");
      }
    }
    #endregion

    #region Menu_Delete_Click_Function

    /// <summary>
    /// Voids the current application. After the subscription and rights checks, the case chosen by
    /// the application type in Text1[35] decides which records are touched. Cases 3 and 4 can fall
    /// through to the shared ledger void after the switch. That void uses the record and period
    /// that Vfy_VoidCurr returns by ref.
    /// </summary>
    public void Mnu_Delete_Click(Object eventSender, System.EventArgs eventArgs) {
      using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
        int I_Per = 0;
        int I_Prd = 0;
        int I_Sts = 0;
        decimal L_Amt = 0;
        decimal L_Bch = 0;
        decimal L_PrdAmt = 0;
        string S_Msg = String.Empty;
        string S_OnRcd = String.Empty;
        string S_Qry = String.Empty;
        decimal L_Chk = 0;
        decimal L_Rcd = 0;
        int I_Yr = 0;
        int I_VodPrd = 0;
        int I_AppYp = 0;
        int I_Rsp = 0;
        var B_UseAIAMod = false;

        // An expired subscription stops the void before any other check, with standard message 35.
        if (GlobalConstants.IsExpiredSubscription) {
          MessageStrings.Std_Msg(35, ref I_Rsp, "");
          return;
        }

        // Supervisors skip this check; other users need a nonzero FrmVoid.
        if (!Security.IsCurrentUserSupervisor) {
          if (this.FrmVoid == 0) {
            MBMessageBox.mbMsgBox("You have not been granted rights to void records this company!");
            return;
          }
        }

        I_AppYp = (int)MBString.Str_Num_Val(Text1[35].Text);
        // B_UseAIAMod is true only when both Text1[38] and Text1[34] read as zero. For example,
        // "0" and "0" give true, while "0" and "12" give false.
        if ((MBString.Str_Num_Val(Text1[38].Text) == 0) && (MBString.Str_Num_Val(Text1[34].Text) == 0)) {
          B_UseAIAMod = true;
        }
        // Types 1 and 2 only flag the header as voided, type 5 is refused, and any other type
        // returns silently.
        switch (I_AppYp) {
          // -- Void Progress Billing of Header Type Invoice.
          case 1 : // -- Void For Progress Billing tab.
          case 2 : // -- PROJECT BILLING

            // Only a posted application (Text1[4] equal to 1) can be voided here. Unsaved edits
            // block it with standard message 29.
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[4].Text) == 1) {//Is_Appication_Posted changed.
              if (IsRecordChanged() != 0) {
                MessageStrings.Std_Msg(29, ref I_Rsp, "");
                return;
              }

              S_Msg = " Warning: This record will be voided." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
              if (!(MBMessageBox.mbMsgBox(S_Msg, 36) == MBMessageBox.mbYes)) {
                return;
              }
              try {
                using (var transaction = connection.BeginTransaction()) {
                  // The tab-separated field and value lists pair up by position, so status becomes
                  // 5 and hotlst becomes 0 on the aiafrm row whose recnum is Text1[0].
                  MiddleMan.IsUpdatedField(transaction, "aiafrm", "status\thotlst", "5\t0", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", false);
                  transaction.Commit();
                }
              } catch (SQLException exception_0) {
                Sage.Diagnostics.Log.Exception(exception_0, String.Empty, String.Empty);
                MessageStrings.ShowSQLErrorMessage(exception_0.Message);
                return;
              }
              // The change flags are cleared before Mnu_New_Click resets the form.
              Changes = 0;
              this._udfMan.Changes = false;
              Mnu_New_Click(this.Mnu_New, eventArgs);
            } else {
              MBMessageBox.mbMsgBox("Unable to void. Application has not been posted.");
            }
            // This return ends both branches, so types 1 and 2 never reach the shared ledger void
            // below the switch.
            return;
          case 3 :
            // In AIA mode a type 3 record only gets status 2, with no ledger work. Otherwise
            // Vfy_VoidCurr must pass and fill L_Rcd, I_VodPrd and I_Yr for the void after the
            // switch.
            if (B_UseAIAMod) {
              S_Msg = " Warning: Voiding this record changes its Status to Submitted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
              if (!(MBMessageBox.mbMsgBox(S_Msg, 36) == MBMessageBox.mbYes)) {
                return;
              }
              ChangeCurrentRecordToSubmitted();
              return;
            }
            if (!Vfy_VoidCurr(ref L_Rcd, ref I_VodPrd, ref I_Yr)) {
              return;
            }
            break;
          case 4 :

            // Vfy_VoidCurr runs only outside AIA mode. In AIA mode its outputs stay 0, but the
            // shared void is never reached because of the return after the loops.
            if (!B_UseAIAMod) {
              if (!Vfy_VoidCurr(ref L_Rcd, ref I_VodPrd, ref I_Yr)) {
                return;
              }
            }
            // -- Check for subsequent Progress Billing Application being used. ask if ok to void.
            S_Msg = " Warning: This record will be changed to Submitted and subsequent records for this job/phase will be voided." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
            if (!(MBMessageBox.mbMsgBox(S_Msg, 36) == MBMessageBox.mbYes)) { return; }
            // Selects the later aiafrm rows for the same job and phase. The converted rows are
            // read from index 1, so ArrOut[1] is recnum, ArrOut[2] is lgrrec and ArrOut[3] is
            // status, in select order.
            S_Qry = "Select recnum,lgrrec,status From aiafrm Where recnum > " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and jobnum = " + MBString.Str_Num_Val(Text1[7].Text).ToString() + " and phsnum = " + MBString.Str_Num_Val(Text1[30].Text).ToString();


            // This first pass only checks, so a failed check returns before any later application
            // or invoice has been changed.
            string[] ArrOut = new string[4];
            RowData rowData_1 = connection.ReadData(S_Qry);
            System.Collections.Generic.List<string> rowarray_0 = rowData_1.GetFieldData();
            foreach (var row in rowarray_0) {
              ArrOut = MBString.ConvertToStringArray(row);
              // Only later rows with status 3 or 4 are checked against their acrinv invoice, which
              // is looked up by the row's lgrrec.
              if (ArrOut[3].Trim() == "3" || ArrOut[3].Trim() == "4") { // check lagacy posted
                // GetField returns the listed fields joined by tabs. Each Str_Nxt_Str call takes
                // the next value and consumes it from S_OnRcd, so the reads must follow the field
                // order.
                S_OnRcd = MiddleMan.GetField(connection, "acrinv", "recnum,dsctkn,amtpad,status,actper,postyr", ArrOut[2], "lgrrec");
                L_Bch = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t")); // invoice record number
                L_Amt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t")); // discount taken
                L_PrdAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t")); // amount paid
                I_Sts = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t"));
                // I_Prd receives actper and I_Per receives postyr, and both are passed in that
                // order to the period lock check.
                I_Prd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t"));
                I_Per = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t"));

                // The checks run in order and the first failure returns. They are: an actper of 0,
                // a locked period, a nonzero discount or paid amount (Abs makes negative amounts
                // block too), a status above 3, the GL status check, and a duplicate ledger
                // reference.
                if (L_Bch > 0) { // -- invoice found.
                  if (I_Prd == 0) {
                    MBMessageBox.mbMsgBox("Unable to void application. Invoice(s) found posted to prior year!", 64);
                    return;
                  }
                  if (PeriodHelper.Is_Period_Locked(connection, I_Prd, I_Per)) {
                    MBMessageBox.mbMsgBox("Unable to void application. A subsequent application is posted to period " + I_Prd + ", which is a locked accounting period.", 64);
                    return;
                  }
                  if (System.Math.Abs(L_Amt) > 0 || System.Math.Abs(L_PrdAmt) > 0) {
                    MBMessageBox.mbMsgBox("Unable to void application. Partially paid invoice(s) found!", 64);
                    return;
                  }
                  if (I_Sts > 3) {
                    MBMessageBox.mbMsgBox("Unable to void application. Paid and/or void invoice(s) found!", 64);
                    return;
                  }
                  // These two helper checks return here without a message of their own.
                  if (!LedgerProcessor.Lgr_Valid_GL_Status_For_Void(connection, MBString.Str_Num_Val(ArrOut[2]), false)) {
                    return;
                  }
                  if (LedgerProcessor.HasDuplicateLedgerRef(connection, MBString.Str_Num_Val(ArrOut[2]), false)) {
                    return;
                  }
                }
              }
            }

            // -- Verified Okay. Now give it a whirl.
            L_Amt = 0;
            // The same query runs again for the writing pass. L_Amt was zeroed just above because
            // it is passed as the amount to Lgr_Vod_Rcd.
            S_Qry = "Select recnum,lgrrec,status From aiafrm Where recnum > " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and jobnum = " + MBString.Str_Num_Val(Text1[7].Text).ToString() + " and phsnum = " + MBString.Str_Num_Val(Text1[30].Text).ToString();


            ArrOut = new string[4];
            RowData rowData_0 = connection.ReadData(S_Qry);
            System.Collections.Generic.List<string> rowarray_0_0 = rowData_0.GetFieldData();

            foreach (var record in rowarray_0_0) {
              ArrOut = MBString.ConvertToStringArray(record);
              // Rows with an lgrrec are reversed in the ledger only when their status is below 5.
              // Rows without one get a status update whatever their status.
              if (ArrOut[2].Length > 0) {
                if (MBString.Str_Num_Val(ArrOut[3]) < 5) { // was not already voided.
                  try {
                    // Each row gets its own transaction, so rows handled before a failure stay
                    // committed.
                    using (var transaction = connection.BeginTransaction()) {
                      // The posting period and year come from lgrtrn for this lgrrec and are
                      // passed to Lgr_Vod_Rcd.
                      S_OnRcd = MiddleMan.GetField(transaction, "lgrtrn", "actprd,postyr", ArrOut[2], "lgrrec");
                      I_Prd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t"));
                      I_Per = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref S_OnRcd, "\t"));
                      // A zero result rolls back this row only and shows a warning; the loop then
                      // moves on to the next row.
                      if (GL.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, L_Amt, MBString.Str_Num_Val(ArrOut[2]), I_Prd, I_Per, GateKeeper.GetProductEdition()) == 0) {
                        transaction.Rollback();
                        MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                      } else {
                        // The invoice is matched by lgrrec and the application by recnum; both get
                        // status 5 and hotlst 0.
                        MiddleMan.IsUpdatedField(transaction, "acrinv", "status\thotlst", "5\t0", ArrOut[2].Trim(), "lgrrec", false);
                        MiddleMan.IsUpdatedField(transaction, "aiafrm", "status\thotlst", "5\t0", ArrOut[1].Trim(), "recnum", false);
                        transaction.Commit();
                      }
                    }
                  } catch (SQLException exception_1) {
                    Sage.Diagnostics.Log.Exception(exception_1, String.Empty, String.Empty);
                    // On an SQL error the cursor is reset before the message is shown, and later
                    // rows are left unprocessed.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    MessageStrings.ShowSQLErrorMessage(exception_1.Message);
                    return;
                  }
                }
              } else {
                //-- application hasn't been posted to lgrtrn
                try {
                  using (var transaction = connection.BeginTransaction()) {
                    MiddleMan.IsUpdatedField(transaction, "aiafrm", "status\thotlst", "5\t0", ArrOut[1].Trim(), "recnum", false);
                    transaction.Commit();
                  }
                } catch (SQLException exception_2) {
                  Sage.Diagnostics.Log.Exception(exception_2, String.Empty, String.Empty);
                  System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                  MessageStrings.ShowSQLErrorMessage(exception_2.Message);
                  return;
                }
              }
            }

            // In AIA mode, after the later rows are voided, the current record only becomes
            // submitted, and the ledger void below is skipped.
            if (B_UseAIAMod) {
              ChangeCurrentRecordToSubmitted();
              return;
            }
            break;
          case 5 :
            MBMessageBox.mbMsgBox("Unable to void. This application is already voided.");
            return;
          default: // -- Not possible?
            return;
        }

        // -- Void the current application.
        L_Amt = 0;
        // Outside AIA mode, at least one of Text1[38] and Text1[34] is nonzero. Text1[38] is
        // passed as the ledger record to void, with the period and year from Vfy_VoidCurr.
        L_Chk = MBString.Str_Num_Val(Text1[38].Text);
        // The wait cursor is set back to default on the rollback path, the exception path and
        // after success.
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        try {
          using (var transaction = connection.BeginTransaction()) {
            // On success the job cost entries for L_Chk are voided and the invoice L_Rcd gets
            // status 5. The current application returns to status 2 with lgrrec 0 rather than
            // being marked voided.
            if (GL.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, L_Amt, L_Chk, I_VodPrd, I_Yr, GateKeeper.GetProductEdition()) == 0) {
              System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
              transaction.Rollback();
              MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
            } else {
              GL.Lgr_Vod_Jbc(transaction, 1, L_Chk);
              MiddleMan.IsUpdatedField(transaction, "acrinv", "status\thotlst", "5\t0", L_Rcd.ToString(), "recnum", false);
              MiddleMan.IsUpdatedField(transaction, "aiafrm", "status\tlgrrec", "2\t0", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", false);
              transaction.Commit();
            }
          }
        } catch (SQLException exception_0) {
          Sage.Diagnostics.Log.Exception(exception_0, String.Empty, String.Empty);
          MessageStrings.ShowSQLErrorMessage(exception_0.Message);
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
          return;
        }
        Changes = 0;
        this._udfMan.Changes = false;
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        Mnu_New_Click(this.Mnu_New, eventArgs);
      } // -- End using connection
    }

    #region ChangeCurrentRecordToSubmitted_Function 
    /// <summary>
    /// Sets status 2 on the aiafrm row for Text1[0], leaving lgrrec unchanged, on its own
    /// connection. On an SQL error it returns before the form is reset.
    /// </summary>
    private void ChangeCurrentRecordToSubmitted() {
      using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
        try {
          using (var transaction = connection.BeginTransaction()) {
            MiddleMan.IsUpdatedField(transaction, "aiafrm", "status", "2", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", false);
            transaction.Commit();
          }
        } catch (SQLException exception_0) {
          Sage.Diagnostics.Log.Exception(exception_0, String.Empty, String.Empty);
          MessageStrings.ShowSQLErrorMessage(exception_0.Message);
          return;
        }
      }
      Changes = 0;
      this._udfMan.Changes = false;
      // A new EventArgs is made because this method has no event arguments of its own to pass on.
      EventArgs e = new System.EventArgs();
      Mnu_New_Click(this.Mnu_New, e);

    }
    #endregion
    #endregion --Menu_Delete_Click_Function
    #region Mnu_EditSched ClickFunction

    /// <summary>
    /// Flips the Edit Scheduled menu check and stores it as "True" or "False" in MscTbl under a
    /// fixed key. It then resets the grid's editable columns when a record is loaded and its type
    /// is below 3.
    /// </summary>
    public void Mnu_EditSched_Click(Object eventSender, System.EventArgs eventArgs) {
      string S_Tmp = String.Empty;

      Mnu_EditSched.Checked = !Mnu_EditSched.Checked;
      S_Tmp = "M3M7EditScheduled";
      // The key is padded to 150 characters and uppercased before being matched against dtanme.
      S_Tmp = MBString.Str_Pad_Wrd(S_Tmp, 150, false);

      using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
        try {
          using (var transaction = connection.BeginTransaction()) {
            MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_EditSched.Checked.ToString(), S_Tmp.ToUpper(), "dtanme");
            transaction.Commit();
          }
        } catch (SQLException exception) {
          Sage.Diagnostics.Log.Exception(exception, String.Empty, String.Empty);
          MessageStrings.ShowSQLErrorMessage(exception.Message);
          return;
        }
      }

      // The editable column lists differ only in aialin.schamt, which is editable only while the
      // menu item is checked.
      if ((MBString.Str_Num_Val(Text1[0].Text) > 0) && (MBString.Str_Num_Val(Text1[35].Text) < 3)) {
        if (Mnu_EditSched.Checked) {
          GridManager.Grd_Set_Edt(Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.schamt,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");
        } else {
          GridManager.Grd_Set_Edt(Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");
        }
      }
    }
    #endregion

    #region Mnu_Exit_Click

    public void Mnu_Exit_Click(Object eventSender, System.EventArgs eventArgs) {
      // An answer of 2 cancels the exit. An answer of 6 saves first and closes only if
      // IsRecordChanged returns 0 afterwards. Any other answer closes without saving.
      int exitAnswer = FormManager.Frm_Ext_Msg(IsRecordChanged());
      switch (exitAnswer) {
        case 2 : // -- Don't Exit
          return;
        case 6 :
          Mnu_Save_Click(this.Mnu_Save, eventArgs); // -- Save then Exit.
          if (IsRecordChanged() != 0) {
            return;
          }
          break;
      }
      this.Close();
    }
    #endregion

    #region Mnu_Find_Click

    /// <summary>
    /// Sets the query globals for the find dialog on this table before showing it, and sets FndQry
    /// back to 0 once Frm_Shw_Frm returns.
    /// </summary>
    public void Mnu_Find_Click(Object eventSender, System.EventArgs eventArgs) {
      GlobalConstants.FndQry = -1;
      GlobalConstants.DlgTxt = this.ThsFle;
      GlobalConstants.QGrdDrill = 1;
      FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
      GlobalConstants.FndQry = 0;
    }
    #endregion

    #region mnu_Help_Click

    public void mnu_Help_Click(Object eventSender, System.EventArgs eventArgs) {
    }
    #endregion

    #region Mnu_ImpPrpBid_Click

    /// <summary>
    /// Imports proposal lines for the job, and for the phase unless Check1[1] is checked. It adds
    /// up the amounts for each item number and writes one grid row per item, then recalculates the
    /// totals.
    /// </summary>
    public void Mnu_ImpPrpBid_Click(Object eventSender, System.EventArgs eventArgs) {
      // A menu item with a Tag is checked against action security first; an item without a Tag
      // skips the check.
      if (((ToolStripMenuItem)eventSender).Tag != null) {
        if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())) {
          return;
        }
      }
      using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {

        string S_Qry = string.Empty;
        string S_Tbl = string.Empty;
        string S_Flds = string.Empty;

        string[] ArrOut = new string[2];
        decimal L_Itm = 0;
        decimal L_Amt = 0;
        decimal L_JobNum = 0;
        decimal L_PhsNum = 0;
        string S_FmtDsc = string.Empty;
        string S_FmtAmt = string.Empty;
        string S_Tmp = string.Empty;
        string[] A_Nme = new string[0];
        decimal[] A_Itm = new decimal[0];
        decimal[] A_Amt = new decimal[0];
        int I_Cur = 0;
        int I_Fnd = 0;


        L_JobNum = MBString.Str_Num_Val(Text1[7].Text);
        L_PhsNum = MBString.Str_Num_Val(Text1[30].Text);

        S_FmtAmt = "###,###,##0.00";
        S_FmtDsc = ",";
        if (L_JobNum > 0) {
          // Only a positive grid total asks for confirmation, so a total of zero or less is
          // overwritten without a prompt.
          L_Amt = GridManager.Grd_Ttl(Grid1, 1);
          if (L_Amt > 0) {
            if (!(MBMessageBox.mbMsgBox("Reminder: Importing will delete existing progress billing.\n\nDo you want to continue?", 36) == MBMessageBox.mbYes)) {
              return;
            }
          }

          //check not cost code based
          S_Qry = "Select colshw From propsl Where RecNum = " + L_JobNum.ToString();
          ArrOut = new string[2];
          RowData rowData_0 = connection.ReadData(S_Qry);
          System.Collections.Generic.List<string> rowarray_0 = rowData_0.GetFieldData();
          // A missing propsl row skips this check; colshw equal to 1 (ArrOut[1]) refuses the
          // import.
          if (rowarray_0.Count > 0) {
            ArrOut = MBString.ConvertToStringArray(rowarray_0[0]);
            if (MBString.Str_Num_Val(ArrOut[1]) == 1) {
              MBMessageBox.mbMsgBox("Unable to import. The proposal is based on cost codes. Use cost code based import option.");
              return;
            }
          }

          S_Tbl = "PrpLin";
          S_Flds = "itmnum,dscrpt,ttlprp";
          if ((Check1[1].CheckState == CheckState.Unchecked)) { // Project based on phases.
            // Only lines with a nonzero ttlprp are read, ordered by linnum, so the first line for
            // an item supplies its name.
            S_Qry = "Select " + S_Flds + " From " + S_Tbl + " Where RecNum = " + L_JobNum.ToString() + " and phsnum = " + L_PhsNum.ToString() + " and ttlprp <> 0" + " Order By prplin.linnum";
          } else {
            S_Qry = "Select " + S_Flds + " From " + S_Tbl + " Where RecNum = " + L_JobNum.ToString() + " and ttlprp <> 0" + " Order By prplin.linnum";
          }
          ArrOut = new string[4];
          RowData rowData_1 = connection.ReadData(S_Qry);
          System.Collections.Generic.List<string> rowarray_0_0 = rowData_1.GetFieldData();
          if (rowarray_0_0.Count > 0) {
            // A_Itm, A_Nme and A_Amt are parallel arrays with index 0 unused. I_Cur counts the
            // items, and a positive I_Fnd is used as the index of a match. For example, items 10
            // (500), 20 (300) and 10 (200) give A_Itm [_,10,20] and A_Amt [_,700,300].
            foreach (var el_record in rowarray_0_0) {
              ArrOut = MBString.ConvertToStringArray(el_record);
              L_Amt = MBString.Str_Num_Val(ArrOut[3]);
              L_Itm = MBString.Str_Num_Val(ArrOut[1]);
              if (I_Cur > 0) {
                // The search runs only once an item exists; I_Fnd starts at 0, so the first line
                // always adds a new entry.
                I_Fnd = MBNumber.Sch_Num_Cur(1, A_Itm, L_Itm, A_Itm.GetUpperBound(0));
              }
              if (I_Fnd > 0) {
                A_Amt[I_Fnd] += L_Amt;
              } else {
                I_Cur += 1;
                Array.Resize(ref A_Itm, I_Cur + 1);
                Array.Resize(ref A_Nme, I_Cur + 1);
                Array.Resize(ref A_Amt, I_Cur + 1);
                A_Itm[I_Cur] = L_Itm;
                A_Amt[I_Cur] = L_Amt;
                // A blank description falls back to itmnme from biditm, looked up by item number
                // and job.
                if (ArrOut[2].Trim().Length > 0) {
                  A_Nme[I_Cur] = ArrOut[2]; // item name.
                } else { // get item name from bid.
                  Dictionary<string, string> W = new Dictionary<string,string>();
                  W.Add("itmnum", ArrOut[1]);
                  W.Add("recnum", L_JobNum.ToString());
                  A_Nme[I_Cur] = MiddleMan.GetField(connection, "biditm", "itmnme", W);
                }
              }
            }
            for (var I = 1; I <= I_Cur; I++) {
              // Each row is tab-delimited, with the name and the summed amount written twice, and
              // ends with a carriage return. The format turns 1234.5 into "1,234.50" and 700 into
              // "700.00".
              S_Tmp = S_Tmp + "\t\t" + A_Nme[I] + "\t\t" + A_Amt[I].ToString(S_FmtAmt) + "\t\t" + A_Amt[I].ToString(S_FmtAmt) + "\r";
            }
            // The built text replaces the grid content, then the totals are recalculated on the
            // same connection and the form is marked changed.
            GridManager.Grd_Put(Grid1, 1, 0, 1, 0, S_Tmp);
            Clc_Ttl(connection);
            Changes = -1;
          } else {
            MBMessageBox.mbMsgBox("No proposal detail found for this job/phase!");
          }

        } else {
          MBMessageBox.mbMsgBox("Job# needs to be entered first.");
        }
      } // Using connection
    }
    #endregion
  }
}
