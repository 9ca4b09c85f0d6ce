/*
 * Saves payroll calculation records and pushes a calculation's default rate and maximum out to
 * employees. SaveTran is the single save path: it validates, writes the form, its attachments
 * (_dropMan) and its custom fields (_udfMan) in one transaction, then resets the form. The
 * employee update handlers always call SaveTran first and only touch employee rows if it succeeds.
 * The remaining handlers manage field focus, key handling, expense account validation, standard
 * calculation setup, drill-down display when the form is shown, and drag-and-drop attachments.
 * GoodSave, Changes, NoRmnd and OnlFrm are form-wide flags shared by these methods, using -1 for
 * true and 0 for false.
 */
using Sage.ApplicationTelemetry;
using Sage.Diagnostics;
using Sage.Diagnostics.Contracts;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Concretions.ED_Report;
using ZalriRix.BusinessObjects.e_Filing_Transmission;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Garnishments;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.UIServices;
using ZalriRix.UIServices.Concrete;
using SageConnection = NorveTor.SQL.Connection;
using SageSQLException = NorveTor.SQL.Exceptions.SQLException;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static ZalriRix.DataAccess.MiddleMan;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
  internal partial class Frm5_3_1 : VbxForm
  {

    public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
      SaveTran();
    }

    /// <summary>
    /// Returns true only after a committed save; every early exit sets GoodSave to 0 first, and
    /// GoodSave becomes -1 only after Commit. Mnu_UpdateAll_Click and UpdateEmployeesWithCalc read
    /// GoodSave after calling this to decide whether to report their results.
    /// </summary>
    private bool SaveTran()
    {
      decimal RNum = 0;
      string LckTxt = string.Empty;
      // The W-2 code check applies to the United States edition only; other editions skip straight
      // to VerifyCalc.
      if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates && !IsValidW2Code())
      {
        GoodSave = 0;
        return false;
      }

      using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        if (!VerifyCalc(connection))
        {
          GoodSave = 0;
          return false;
        }

        // This block runs only for a calculation number not yet in payded, with Combo1[1] equal to
        // 7 and a tax state of AL typed in any case or padding. For example, " al " trims and
        // uppercases to "AL" and matches. Existing calculations are never routed through it.
        if (!MiddleMan.RecordExists(connection, "payded", Str_Num_Val(Text1[0].Text).ToString(), "recnum") &&
          ((int)Str_Num_Val(Combo1[1].Text) == 7) && Text1[9].Text.Trim().ToUpper() == "AL")
        {
          // The custom field must exist before its value can be set below, so a failure here
          // aborts the save.
          if (!CreateCustomFieldForAlabamaExemptOvertimeExpirationDate(connection))
          {
            MBMessageBox.mbMsgBox("Unable to save this calculation for Alabama state income tax. A special custom field is required but " +
              AppInit.GateKeeper.FullProdName + " was unable to create it.\n\n");
            GoodSave = 0;
            return false;
          }

          // The prompt is shown only while hasShownSpecialAlabamaSITMessage is false, so a second
          // save attempt on the same form goes straight to the transaction.
          if (!hasShownSpecialAlabamaSITMessage)
          {
            // Only the first UDF whose TableDotField is payd_u.alotex gets the date. Setting
            // Changes makes _udfMan.Save write it in the transaction below.
            foreach (UDFObject udfObject in _udfMan.UDFData)
            {
              if (udfObject.TableDotField == "payd_u.alotex")
              {
                udfObject.Value = "06/30/2025";
                _udfMan.Changes = true;
                break;
              }
            }
            if (_udfMan.IsBoltedEntryScreen)
            {
              _udfMan.RedisplayCustomFieldEntry = true;
              ShowCustomFieldsScreen(true, true);
            }

            hasShownSpecialAlabamaSITMessage = true;
            if (MBMessageBox.mbMsgBox("Alabama has special rules for calculating tax withholding for overtime pay: the Alabama Overtime Exemption Act.\n\n" +
              "This Act is scheduled to end on June 30, 2025. " + AppInit.GateKeeper.FullProdName +
              " has entered that date in a special custom field, Alabama Exempt OT Expiration, which is used specifically for this payroll calculation.\n\n" +
              "If the Alabama legislature extends the Overtime Exemption Act, enter the new ending date in the Alabama Exempt OT Expiration field. " +
              "If they make the Overtime Exemption Act permanent, remove the date.\n\n" +
              "Do you want to save this calculation with an ending date of 06/30/2025?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.No)
            {
              // Answering No cancels the save only when the custom fields are bolted onto the
              // entry screen. Otherwise the separate custom fields screen is opened and the save
              // still continues.
              if (_udfMan.IsBoltedEntryScreen)
              {
                GoodSave = 0;
                return false;
              }

              ShowCustomFieldsScreen(true, true);
            }
          }
        }

        try
        {
          using (Transaction trans = connection.BeginTransaction())
          {
            string ActLck = string.Empty;
            // Dbs_Sav_Frm returns the saved record number and hands back the lock text in ActLck,
            // which _udfMan.Save needs. A result of 0 means the form was not saved. Returning then
            // leaves the using block without Commit, so nothing written in this transaction is
            // kept.
            RNum = DBFunctions.Dbs_Sav_Frm(trans, ref LstRcd, ThsFle, this, LckTxt, out ActLck);
            if (RNum == 0)
            {
              GoodSave = 0;
              return false;
            }

            // Attachments and custom fields are re-pointed at RNum before they are saved. That
            // lets a new record's children pick up its number inside the same transaction as the
            // parent row.
            _dropMan.UpdateAttachments(RNum, RNum);
            _dropMan.Save(trans);

            _udfMan.UpdateParentRecord(RNum);
            _udfMan.Save(trans, ActLck);

            trans.Commit();

            GoodSave = -1;

            // The new-record message is shown only after Commit, so it never reports a record that
            // was rolled back.
            if (GlobalConstants.AssNew == -1)
            {
              DBFunctions.Dbs_Sav_Frm_AssNewMsg(RNum);
            }

            // Usage is recorded only for calculation type 24 in the United States edition.
            if (Str_Num_Val(Combo1[1].Text) == 24 && AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
              AppTel.RecordUsage("StateSickHoursManagement");
          }
        }
        catch (SageSQLException ex)
        {
          Log.Exception(ex);
          UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
          GoodSave = 0;
          return false;
        }
      }
      // Post-save reset: callers set NoRmnd to -1 before calling SaveTran, and it is cleared here.
      // Combo1[4] is reloaded from payded so it lists the saved calculation, and the form is
      // cleared as if New were chosen.
      NoRmnd = 0;
      DBFunctions.Dbs_Tbl_Cmb("payded", ref Combo1[4]);
      Changes = 0;
      _udfMan.Changes = false;
      EventArgs NoData = new EventArgs();
      Mnu_New_Click(Mnu_New, NoData);
      // When the form was opened from another screen (OnlFrm set in Frm5_3_1_Shown), the saved
      // number is handed back through GlobalConstants.DlgTxt and the form closes.
      if (OnlFrm != 0)
      {
        GlobalConstants.DlgTxt = RNum.ToString();
        Mnu_Exit_Click(Mnu_Exit, NoData);
      }
      return true;

    }

    /// <summary>
    /// Creates the standard set of payroll calculations by running a bundled SQL script, then
    /// adjusts the posting accounts and tax state. It requires a chart of accounts, an unexpired
    /// subscription and a supervisor user.
    /// </summary>
    public void Mnu_StdCalcs_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
      string Act = string.Empty;
      string cmpSys = string.Empty;
      string UpdFlds = string.Empty;
      string UpdVls = string.Empty;
      string UpdWhr = string.Empty;
      int chgTxTActt = 0;
      int fourVf = 0;
      // LgrDed[1] > 0 is taken as proof that a chart of accounts exists. LgrDed[13] then picks the
      // script and the account cleanup. 5400 sets fourVf, so CLCFOR.SQL runs with no account
      // changes. 50400 runs CLCFIV.SQL with no account changes. Any other value runs CLCFIV.SQL
      // and rewrites the five posting account fields.
      if (LedgerProps.LgrDed[1] > 0)
      {
        switch ((int)LedgerProps.LgrDed[13])
        {
          case 50400:
            break;
          case 5400:
            fourVf = -1;
            break;
          default:
            chgTxTActt = -1;
            break;
        }
      }
      else
      {
        MBMessageBox.mbMsgBox("Unable to continue. An existing chart of accounts is required before calculations can be created.");
        return;
      }

      try
      {
        if (GlobalConstants.IsExpiredSubscription)
        {
          int intRes = 0;
          UserMessages.MessageStrings.Std_Msg(35, ref intRes);
        }
        else if (Security.IsCurrentUserSupervisor)
        {
          int OKRes;
          string sMsg = "Reminder: You have chosen to create a standard set of payroll calculations." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
             "Do you want to continue?";
          OKRes = MBMessageBox.mbMsgBox(sMsg, (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question);
          if (OKRes != (int)DialogResult.Yes)
          {
            return;
          }
          Cursor = Cursors.WaitCursor;
          string curScrpt;
          if (fourVf != 0)
          {
            curScrpt = System.IO.File.ReadAllText(System.IO.Path.Combine(PathHelper.ProgramsFolder, "SETUP\\STANDARD", "CLCFOR.SQL"));
          }
          else
          {
            curScrpt = System.IO.File.ReadAllText(System.IO.Path.Combine(PathHelper.ProgramsFolder, "SETUP\\STANDARD", "CLCFIV.SQL"));
          }
          // The script runs on its own, before and outside the transaction below, so a rollback of
          // the later updates does not undo what the script created.
          DatabaseConnection.singleton.Database.ExecuteScript(curScrpt);

          using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            try
            {
              using (Transaction trans = connection.BeginTransaction())
              {
                if (chgTxTActt != 0)
                {
                  // Five quoted entries, one for each of the five listed account fields, are
                  // applied to every payded row with a positive recnum.
                  UpdWhr = "Select recnum from payded where recnum > 0";
                  UpdFlds = "dbtact,dbtshp,dbtovh,dbtadm,crdact";
                  UpdVls = "\",\",\",\",\"";
                  MiddleMan.Dbs_Upd_Qry(trans, UpdWhr, UpdFlds, UpdVls);
                }
                else if (!AppInit.GateKeeper.Is_Equipment_Available())
                {
                  UpdWhr = "Select recnum from payded where recnum > 0";
                  UpdFlds = "dbtshp";
                  UpdVls = "\"";
                  MiddleMan.Dbs_Upd_Qry(trans, UpdWhr, UpdFlds, UpdVls);
                }
                Act = MiddleMan.GetField(trans, "cmpany", "state_", cmpSys, "");
                // The company state is copied into taxste only when it is exactly two characters
                // after trimming, and only for payded rows with recnum above 20.
                if (Act.Trim().Length == 2)
                {
                  UpdWhr = "Select recnum from payded where recnum > 20";
                  UpdFlds = "taxste";
                  UpdVls = Act;
                  MiddleMan.Dbs_Upd_Qry(trans, UpdWhr, UpdFlds, UpdVls);
                }
                trans.Commit();
              }
            }
            catch (SageSQLException ex)
            {
              Log.Exception(ex);
              UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
              // The cursor is reset here because this return skips the reset that follows the
              // using block.
              Cursor = Cursors.Default;
              return;
            }
          }
          Cursor = Cursors.Default;
          string TxtSt = string.Empty;
          if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
          {
            TxtSt = "Tax State (for state specific calculations)";
          }
          else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
          {
            TxtSt = "Tax Province (for provincial tax calculation)";
          }
          sMsg = "Standard payroll calculations have been created." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
             "IMPORTANT! Review all calculations. Edit or enter as needed the following items: Default Rates, Default Maximums, posting accounts, "
              + TxtSt + ".";
          MBMessageBox.mbMsgBox(sMsg, (int)MessageBoxIcon.Information);
          Changes = 0;
          _udfMan.Changes = false;
          Mnu_New_Click(Mnu_New, eventArgs);
        }
        else
        {
          MBMessageBox.mbMsgBox("Company administrator rights are required to access this option!");
        }
      }
      catch (Exception ex)
      {
        Log.Exception(ex);
        Changes = 0;
        _udfMan.Changes = false;
        Cursor = Cursors.Default;
        MBMessageBox.mbMsgBox("Unable to create payroll calculations. Error information: " + ex.Message);
      }
    }

    public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
      // Sends Ctrl+Z to whichever control has focus, so undo is whatever that control supports.
      SendKeys.Send("^Z");
    }

    /// <summary>
    /// Saves the calculation, then sets its rate and maximum on every employee. Employees that lack
    /// the calculation get a new empqtd child row. Nothing runs unless the menu item's security tag
    /// and payroll security both allow it.
    /// </summary>
    public void Mnu_UpdateAll_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
      if (((ToolStripMenuItem)eventSender).Tag != null)
      {
        if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
          return;
      }

      if (DBFunctions.BlockedDueToPayrollSecurity())
        return;

      string TpLck = string.Empty;
      int CruChs = 0;
      string RcdsSpt = string.Empty;
      int UpdRcs = 0;
      string VldUpd = string.Empty;
      string UpdFlds = string.Empty;
      string UpdWhr = string.Empty;
      string Rcds = string.Empty;
      string MskRcd = string.Empty;
      string devCan = string.Empty;
      decimal Clc = 0;
      decimal UpdRte = 0;
      decimal UpdMax = 0;
      // Text1[0] is the calculation number, Text1[10] the default rate and Text1[11] the default
      // maximum. Str_Num_Val turns them into numbers, so a blank calculation number gives 0 and
      // shows the message at the end.
      Clc = Str_Num_Val(Text1[0].Text);
      UpdRte = Str_Num_Val(Text1[10].Text);
      UpdMax = Str_Num_Val(Text1[11].Text);

      if (Clc > 0)
      {
        int result = MBMessageBox.mbMsgBox("Reminder: ALL employees will be updated with this calculation's default rate and maximum. (This calculation will be added to employees who do not currently have it.)\n\nDo you want to continue?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question);
        if (result == (int)DialogResult.Yes)
        {
          NoRmnd = -1;
          if (!SaveTran())
          {
            return;
          }
          Refresh();
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
          using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            devCan = "employ.recnum";
            // Every employee recnum is read up front, outside the transaction that does the
            // updates.
            TpLck = "Select " + devCan + " from employ Order by employ.recnum";
            string[] get_mod = new string[2];
            //  See if there are any records to be updated
            RowData allDataFields = MiddleMan_Extensions.ReadData(connection, TpLck);

            List<string> testList = allDataFields.GetFieldData();

            try
            {
              using (Transaction cmd = connection.BeginTransaction())
              {
                foreach (string s in testList)
                {
                  // Each field-data entry is split into an array, and index 1 holds the employee
                  // recnum.
                  get_mod = MBString.ConvertToStringArray(s);
                  RcdsSpt = "empqtd.recnum";
                  // empqtd rows are keyed by the employee's recnum plus clcnum, matching the child
                  // rows added below. The values string is comma-terminated, one entry for each
                  // listed field. For example, rate 1.5 and max 500 give "1.5,500,".
                  VldUpd = "Select " + RcdsSpt + " from empqtd where recnum = " + Str_Num_Val(get_mod[1]) + " And clcnum = " + Clc;
                  UpdFlds = "dedrte,dedmax";
                  UpdWhr = UpdRte + "," + UpdMax + ",";
                  CruChs = Dbs_Upd_Qry(cmd, VldUpd, UpdFlds, UpdWhr);

                  // A zero result from Dbs_Upd_Qry is taken to mean the employee has no row for
                  // this calculation. The recnum is queued, tab-separated, for insertion.
                  if (CruChs == 0)
                  {
                    Rcds = Rcds + get_mod[1] + "\t";
                  }
                  else
                  {
                    UpdRcs = UpdRcs + 1;
                  }
                }

                if (Rcds != "")
                {
                  // The loop relies on Str_Nxt_Str removing the first tab-delimited entry from
                  // Rcds on each pass, until Rcds is empty.
                  while (Rcds.Length > 0)
                  {
                    MskRcd = MBString.Str_Nxt_Str(1, ref Rcds, "\t");

                    List<RecordDataInfo> newChildData = new List<RecordDataInfo>();
                    // The new child row is linked to its employee through _idref, which is set to
                    // that employee's _idnum, looked up inside the same transaction.
                    string parentId = MiddleMan.GetField(cmd, "employ", "_idnum", MskRcd, "recnum");
                    newChildData.Add(new RecordDataInfo("_idref", parentId));
                    newChildData.Add(new RecordDataInfo("recnum", MskRcd));
                    newChildData.Add(new RecordDataInfo("clcnum", Clc.ToString()));
                    newChildData.Add(new RecordDataInfo("active", "Y"));
                    newChildData.Add(new RecordDataInfo("dedrte", UpdRte.ToString()));
                    newChildData.Add(new RecordDataInfo("dedmax", UpdMax.ToString()));
                    MiddleMan.AddNewChildRecord(cmd, "empqtd", newChildData);

                    // UpdRcs ends as updated rows plus inserted rows, and all of them are
                    // committed together or not at all.
                    UpdRcs = UpdRcs + 1;
                  }
                }
                cmd.Commit();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
              }
            }
            catch (SageSQLException ex)
            {
              Log.Exception(ex);
              UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
              System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            if (GoodSave == -1)
            {
              // GoodSave here still holds the -1 set by the SaveTran call above. If the batch
              // transaction fails, the error message is shown and this count message still
              // follows.
              MBMessageBox.mbMsgBox(UpdRcs + " employees have been updated!");
            }
          }
        }
      }
      else
      {
        MBMessageBox.mbMsgBox("Calculation# needs to be entered first.");
      }
    }

    public void Mnu_UpdateEmployees_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
      if (((ToolStripMenuItem)eventSender).Tag != null)
      {
        if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
          return;
      }

      if (DBFunctions.BlockedDueToPayrollSecurity())
        return;

      // Updates both the default rate and the maximum. The max-only menu items pass true instead.
      bool maxOnly = false;
      UpdateEmployeesWithCalc(maxOnly);
    }

    /// <summary>
    /// Updates only employees that already have this calculation, with its maximum alone or with
    /// its rate and maximum. It never adds rows, and it saves the form first through SaveTran.
    /// </summary>
    private void UpdateEmployeesWithCalc(bool maxOnly)
    {
      int UpdRcs = 0;
      int CruChs = 0;
      string Fld = string.Empty;
      string VldUpd = string.Empty;
      string UpdFlds = string.Empty;
      string UpdWhr = string.Empty;
      string Rcds = string.Empty;
      string MskRcd = string.Empty;
      string devCan = string.Empty;
      string MsgTxt = string.Empty;
      string DTp = string.Empty;
      decimal Clc = Str_Num_Val(Text1[0].Text);
      decimal UpdRte = Str_Num_Val(Text1[10].Text);
      decimal UpdMax = Str_Num_Val(Text1[11].Text);

      if (Clc > 0)
      {
        if (maxOnly)
        {
          DTp = "maximum";
        }
        else
        {
          DTp = "default rate and maximum";
        }

        int result = MBMessageBox.mbMsgBox("Reminder: All employees with THIS CALCULATION will be updated with this calculation's " + DTp + ".\n\nDo you want to continue?",
          (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question);
        if (result == (int)DialogResult.Yes)
        {
          NoRmnd = -1;

          if (!SaveTran())
          {
            return;
          }
          Refresh();
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
          using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            devCan = "empqtd.recnum";
            // The empqtd rows for this calculation are collected before the transaction opens.
            // Their recnums, which are employee recnums, are queued tab-separated for the loop
            // below.
            MsgTxt = "Select " + devCan + " from empqtd where clcnum = " + Clc;
            string[] get_mod = new string[2];
            //  See if there are any records to be updated
            RowData allDataFields = MiddleMan_Extensions.ReadData(connection, MsgTxt);

            List<string> testList = allDataFields.GetFieldData();
            foreach (string s in testList)
            {
              get_mod = MBString.ConvertToStringArray(s);
              Rcds = Rcds + get_mod[1] + "\t";
            }

            try
            {
              using (Transaction cmd = connection.BeginTransaction())
              {
                if (Rcds != "")
                {
                  while (Rcds.Length > 0)
                  {
                    MskRcd = MBString.Str_Nxt_Str(1, ref Rcds, "\t");

                    Fld = "empqtd.recnum";
                    VldUpd = "Select " + Fld + " from empqtd where recnum = " + Str_Num_Val(MskRcd) + " And clcnum = " + Clc;

                    // maxOnly changes only which fields are written. For example, max 500 gives
                    // the values string "500," for dedmax alone.
                    if (maxOnly)
                    {
                      UpdFlds = "dedmax";
                      UpdWhr = UpdMax + ",";
                    }
                    else
                    {
                      UpdFlds = "dedrte,dedmax";
                      UpdWhr = UpdRte + "," + UpdMax + ",";
                    }
                    CruChs = Dbs_Upd_Qry(cmd, VldUpd, UpdFlds, UpdWhr);

                    // Each queued row adds one to the count shown at the end.
                    UpdRcs = UpdRcs + 1;
                  }
                }
                cmd.Commit();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
              }
            }
            catch (SageSQLException ex)
            {
              Log.Exception(ex);
              UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
              System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            if (GoodSave == -1)
            {
              MBMessageBox.mbMsgBox(UpdRcs + " employees have been updated!");
            }
          }
        }
      }
      else
      {
        MBMessageBox.mbMsgBox("Calculation# needs to be entered first.");
      }
    }

    /// <summary>
    /// Entering any Text1 box clears LstFcs so its Leave handler validates normally.
    /// </summary>
    private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
    {
      decimal res = 0;
      LstFcs = 0;
      FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
      // Entering box 8 publishes the current numeric value of box 6 through
      // GlobalConstants.CtlAct.
      if (Array.IndexOf(Text1, eventSender) == 8)
      {
        res = Str_Num_Val(Text1[6].Text);
        GlobalConstants.CtlAct = res.ToString();
      }
    }

    private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
    {
      int KeyCode = (int)eventArgs.KeyCode;
      // Keys keeps modifier flags above the low 16 bits, so dividing by 0x10000 yields a
      // Shift/Ctrl/Alt bit mask. For example, Ctrl+S is 0x20053, which gives 2.
      int Shift = (int)eventArgs.KeyData / 0x10000;

      // While field history is being shown, F12 on a box that has history opens that history.
      // Every key is swallowed so nothing is edited in this mode.
      if (IsShowingFieldHistory)
      {
        if (((ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
        {
          ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox field = (ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)eventSender;
          ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, field.DataField, "Payroll Calculation", Text1[0].Text, this);
        }
        eventArgs.Handled = true;
        return;
      }

      // In security mode only F7 reaches the normal key handling, and the security indicator is
      // refreshed afterwards.
      if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
      {
        eventArgs.Handled = true;
        return;
      }
      LstFcs = 0;

      FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
      if (IsShowingSecurity)
        FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
    }

    private void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
    {
      int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);

      // Frm_Txt_Lng may change the key or set it to 0. A result of 0 marks the key handled so it
      // is dropped.
      FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
      if (KeyAscii == 0)
        eventArgs.Handled = true;
      eventArgs.KeyChar = Convert.ToChar(KeyAscii);
    }

    private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
    {
      int rt = 0;
      decimal Num = 0;

      // Leaving the calculation-number box with a positive number loads that record. This happens
      // only when this form is the active form, compared by window title, so focus moving to
      // another window does not trigger a load.
      if (Array.IndexOf(Text1, eventSender) == 0 && Str_Num_Val(Text1[0].Text) > 0 && Text1[0].Enabled == true)
      {
        if (System.Windows.Forms.Form.ActiveForm != null)
        {
          if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
          {
            Num = Str_Num_Val(Text1[0].Text);
            using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
              Dsp_Rcd(connection, Num);
            }
          }
        }
      }
      else
      {
        // LstFcs of -1 skips validation for one leave and then resets to 0.
        if (LstFcs == -1)
        {
          LstFcs = 0;
          return;
        }
        else if (LstFcs == 0)
        {
          rt = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
          // Called with no field name, so its messages carry no " for ..." suffix here.
          IsValidExpenseAccount(Text1[Array.IndexOf(Text1, eventSender)]);
        }
      }
    }

    private void Frm5_3_1_Shown(Object sender, EventArgs e)
    {
      Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
      // The title is fitted to the window width, and the custom fields manager is told whether the
      // form is maximized before it may be displayed.
      _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

      if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
      {
        ShowCustomFieldsScreen(true, true);
      }

      // A positive DlgDrl opens the form on that record and is then cleared so it is not reused.
      // The value "-2" parses as negative, so it reaches the else branch, which only marks the
      // form as opened by another screen. In both cases SaveTran closes the form after a save.
      if (Str_Num_Val(GlobalConstants.DlgDrl) > 0)
      {
        using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
          Dsp_Rcd(connection, Str_Num_Val(GlobalConstants.DlgDrl));
        }
        GlobalConstants.DlgDrl = "";
        OnlFrm = -1;
      }
      else if (GlobalConstants.DlgDrl == "-2")
      {
        OnlFrm = -1;
      }
      // Attachments are loaded for whichever calculation is now displayed; with no record loaded
      // the number is 0.
      _dropMan.Populate("payded", Str_Num_Val(Text1[0].Text), ThsFle, Str_Num_Val(Text1[0].Text), Text1[0].Text, "");
    }

    /// <summary>
    /// Checks the four expense account boxes in a fixed order and stops at the first failure. The
    /// failing box has already been cleared and refocused by IsValidExpenseAccount.
    /// </summary>
    private bool HasValidExpenseAccounts()
    {
      if (!IsValidExpenseAccount(Text1[3], "Job Expense"))
      {
        return false;
      }
      if (!IsValidExpenseAccount(Text1[2], "Shop Expense"))
      {
        return false;
      }
      if (!IsValidExpenseAccount(Text1[4], "Overhead Expense"))
      {
        return false;
      }
      if (!IsValidExpenseAccount(Text1[5], "Admin Expense"))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns true without any lookup when non-standard accounts are allowed, when the box is
    /// empty or 0, or when the box is not one of Text1[2] to Text1[5]. Otherwise it reads the
    /// account's acttyp from lgract and, on a mismatch, clears the box, refocuses it and returns
    /// false. For example, a fieldName of "Job Expense" adds " for Job Expense" to the message.
    /// </summary>
    private bool IsValidExpenseAccount(VbxTextBox textbox, string fieldName = null)
    {
      if (!Mnu_AllowNonStandardExpenseAccounts.Checked)
      {
        string fieldNameString = !string.IsNullOrEmpty(fieldName) ? $" for {fieldName}" : string.Empty;
        decimal expenseAccountRecNum = Str_Num_Val(textbox.Text);
        if (textbox == Text1[3] && expenseAccountRecNum > 0)
        {
          //job expense
          using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            // The job expense box must hold an account whose type is 13, the Direct Expense range
            // named in the message.
            if (Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", expenseAccountRecNum.ToString(), "recnum")) != 13)
            {
              MBMessageBox.mbMsgBox($"Your selection is not valid. You need to select an account in the Direct Expense range{fieldNameString}.");
              textbox.Text = string.Empty;
              FormManager.Frm_Set_Fcs(textbox);
              return false;
            }
          }
        }
        else if (textbox == Text1[2] && expenseAccountRecNum > 0)
        {
          //shop expense
          using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
          {
            // The shop expense box must hold an account whose type is 14, the Equip/Shop Expense
            // range named in the message.
            if (Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", expenseAccountRecNum.ToString(), "recnum")) != 14)
            {
              MBMessageBox.mbMsgBox($"Your selection is not valid. You need to select an account in the Equip/Shop Expense range{fieldNameString}.");
              textbox.Text = string.Empty;
              FormManager.Frm_Set_Fcs(textbox);
              return false;
            }
          }
        }
        else if (textbox == Text1[4] || textbox == Text1[5])
        {
          if (expenseAccountRecNum > 0)
          {
            using (SageConnection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
              int accountGroup = (int)Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", expenseAccountRecNum.ToString(), "recnum"));
              if (accountGroup == 13)
              {
                MBMessageBox.mbMsgBox($"Your selection is not valid. Selecting a direct expense account{fieldNameString} is not allowed. You need to select an account that is not a job costing account.");
                textbox.Text = string.Empty;
                FormManager.Frm_Set_Fcs(textbox);
                return false;
              }
              else if (accountGroup == 14)
              {
                MBMessageBox.mbMsgBox($"Your selection is not valid. Selecting an equipment/shop expense account{fieldNameString} is not allowed. You need to select an account that is not an equipment costing account.");
                textbox.Text = string.Empty;
                FormManager.Frm_Set_Fcs(textbox);
                return false;
              }
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Runs the same flow as Update Employees, but passes true so that only dedmax is written.
    /// </summary>
    private void Mnu_UpdateAllMaxOnly_Click(object sender, EventArgs e)
    {
      if (((ToolStripMenuItem)sender).Tag != null)
      {
        if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
          return;
      }

      if (DBFunctions.BlockedDueToPayrollSecurity())
        return;

      bool maxOnly = true;
      UpdateEmployeesWithCalc(maxOnly);
    }

    /// <summary>
    /// Passes maxOnly as true to UpdateAllCurrentEmployees, after the same security checks as the
    /// other update handlers.
    /// </summary>
    private void Mnu_CurrentEmployeeMaxOnly_Click(object sender, EventArgs e)
    {
      if (((ToolStripMenuItem)sender).Tag != null)
      {
        if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
          return;
      }

      if (DBFunctions.BlockedDueToPayrollSecurity())
        return;

      bool maxOnly = true;
      UpdateAllCurrentEmployees(maxOnly);
    }

    private void Frm5_3_1_DragDrop(Object sender, DragEventArgs e)
    {
      // A successful drop marks the form as changed, so the stored files are written by
      // _dropMan.Save during the next SaveTran.
      if (_dropMan.StoreFiles(e))
      {
        FormManager.Frm_Load_Attachment_Button(true, this);
        Changes = -1;
      }
    }

    private void Frm5_3_1_DragEnter(object sender, DragEventArgs e)
    {
      _dropMan.SetEffect(ref e);
    }
  }
}
