/*
 * Supports a payroll record entry form. It loads deduction calculation settings from PayDed into
 * an array and writes edited timecard grid cells back to tmcdln inside a transaction the caller
 * supplies. It also handles the template, undo and setting-toggle menus, which save their settings
 * in MscTbl. On a new record it fills empty fields with defaults as the user enters them. The
 * handlers share form state: the Text1 control array, which they address by index, the Changes
 * flag, which they set to -1 after filling a value, and snapshot arrays and strings that are later
 * compared with the grids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UserMessages;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_2_2 : VbxForm
	{
        /// <summary>
        /// For each entry of DedNum from index 1 up, reads one PayDed row and copies its columns
        /// into ClcPrp at the same index. Index 0 of DedNum is never read. ClcPrp is grown to
        /// match, so a DedNum with upper bound 3 leaves ClcPrp with length 4, and slots 1 to 3 are
        /// filled in order.
        /// </summary>
        void Clc_Red_Ded(int[] DedNum, ref ClcAry[] ClcPrp)
        {
            string[] record_data = new string[32];
            string select_text;
            int i;
            // The assignments below read record_data by position, 1 through 31, in exactly this
            // column order. Adding, removing or reordering a column means shifting every index
            // after it.
            string fieldsToSelect = "recnum,clcnme,dbtact,dbtshp,dbtovh,dbtadm,taxste,taxloc,taxtyp,clctyp,clcmth,bsdded,maxtyp,uninum,bnftyp,ssctax,medcre,fedtax,ftatax,stetax,steunp,stedsb,wkrcmp,libins,";
            fieldsToSelect += "loctax,benovr,dspchk,empsub,exmdol,addexm,dspinc";

            select_text = "";
			int tempForVar1 = DedNum.GetUpperBound(0);
			for (i = 1; i <= tempForVar1; i++)
			{
				select_text = "Select " + fieldsToSelect + " From PayDed where recnum = " + DedNum[i].ToString();
				record_data = new string[32];
                RowData data = DatabaseConnection.singleton.Database.ReadData(select_text);
                List<string> recordData = data.GetFieldData();
				// The resize runs before the row-found check, so ClcPrp grows even when no PayDed
				// row matches. That slot then gets no values from this loop.
				Array.Resize(ref ClcPrp, i + 1);
                if (recordData.Count > 0)
                {
                    record_data = MBString.ConvertToStringArray(recordData[0]);
                    // Position 1 holds the first selected column (recnum); position 0 of the
                    // converted row is not read.
                    ClcPrp[i].RecNum = (int)MBString.Str_Num_Val(record_data[1]);
                    ClcPrp[i].ClcNme = record_data[2];
                    ClcPrp[i].DbtAct = MBString.Str_Num_Val(record_data[3]);
                    ClcPrp[i].DbtShp = MBString.Str_Num_Val(record_data[4]);
                    ClcPrp[i].DbtOvh = MBString.Str_Num_Val(record_data[5]);
                    ClcPrp[i].DbtAdm = MBString.Str_Num_Val(record_data[6]);
                    ClcPrp[i].TaxSte = record_data[7];
                    ClcPrp[i].TaxLoc = (int)MBString.Str_Num_Val(record_data[8]);
                    ClcPrp[i].TaxTyp = (int)MBString.Str_Num_Val(record_data[9]);
                    // A negative stored tax type is stored as 0.
                    if (ClcPrp[i].TaxTyp < 0)
                    {
                        ClcPrp[i].TaxTyp = 0;
                    }
                    ClcPrp[i].ClcTyp = (int)MBString.Str_Num_Val(record_data[10]);
                    ClcPrp[i].ClcMth = (int)MBString.Str_Num_Val(record_data[11]);
                    ClcPrp[i].BsdDed = (int)MBString.Str_Num_Val(record_data[12]);
                    ClcPrp[i].MaxTyp = (int)MBString.Str_Num_Val(record_data[13]);
                    ClcPrp[i].UniNum = (int)MBString.Str_Num_Val(record_data[14]);
                    ClcPrp[i].BnfTyp = (int)MBString.Str_Num_Val(record_data[15]);
                    ClcPrp[i].SscTax = (int)MBString.Str_Num_Val(record_data[16]);
                    ClcPrp[i].MedElnetia = (int)MBString.Str_Num_Val(record_data[17]);
                    ClcPrp[i].FedTax = (int)MBString.Str_Num_Val(record_data[18]);
                    ClcPrp[i].FtaTax = (int)MBString.Str_Num_Val(record_data[19]);
                    ClcPrp[i].SteTax = (int)MBString.Str_Num_Val(record_data[20]);
                    ClcPrp[i].SteUnp = (int)MBString.Str_Num_Val(record_data[21]);
                    ClcPrp[i].SteDsb = (int)MBString.Str_Num_Val(record_data[22]);
                    ClcPrp[i].WkrCmp = (int)MBString.Str_Num_Val(record_data[23]);
                    ClcPrp[i].LibIns = (int)MBString.Str_Num_Val(record_data[24]);
                    ClcPrp[i].LocTax = (int)MBString.Str_Num_Val(record_data[25]);
                    ClcPrp[i].BenOvr = (int)MBString.Str_Num_Val(record_data[26]);
                    ClcPrp[i].DspChk = (int)MBString.Str_Num_Val(record_data[27]);
                    ClcPrp[i].EmpSub = (int)MBString.Str_Num_Val(record_data[28]);
                    // ExmDol and AddExm keep the full numeric value, like the four debit columns
                    // above. The other numeric columns are cast to int, which drops any fractional
                    // part.
                    ClcPrp[i].ExmDol = MBString.Str_Num_Val(record_data[29]);
                    ClcPrp[i].AddExm = MBString.Str_Num_Val(record_data[30]);
                    ClcPrp[i].DspInc = (int)MBString.Str_Num_Val(record_data[31]);
                }
			}
		}

		/// <summary>
		/// Walks the filled grid rows and writes only the cells that differ from the snapshot
		/// arrays (DteAry, DscAry, CrtAry, AbsAry, UsrAry, NteAry). Each write targets the tmcdln
		/// line whose linnum equals the grid row number. All writes go through the caller's
		/// transaction, so nothing is final until the caller commits. Each snapshot array must have
		/// an entry for every row index up to Fnd_Lst(Grid1).
		/// </summary>
		public void Upd_Crt(Transaction transaction)
		{
			string AbsVal = string.Empty;
			string UsrVal = string.Empty;
			string CrtVal = string.Empty;
			string DteWrk = string.Empty;
			string DscrWk = string.Empty;
			int CodRun = 0;
			string Query = string.Empty;
			string NteVal = string.Empty;

			// The header record number is parsed to a number and turned back into text so that it
			// can be placed in each line query.
			string RecNumVal = MBString.Str_Num_Val(Text1[0].Text).ToString();

			// The row index l serves both as the grid row and as the timecard line number linnum.
			for (int l = 1; l <= GridManager.Fnd_Lst(Grid1); l++)
			{
				DteWrk = Grid1.get_TextMatrix(l, 1);

				if (DteAry[l] != DteWrk)
				{
					Query = "Select recnum from tmcdln where recnum = " + RecNumVal + " And linnum = " + l.ToString();
					// Date and days worked (grid columns 1 and 2) are written together, but only a
					// change in the date column triggers the write.
					CodRun = MiddleMan.Dbs_Upd_Qry(transaction, Query, "dtewrk,daywrk", DteWrk + "," + Grid1.get_TextMatrix(l, 2));
                }

				DscrWk = Grid1.get_TextMatrix(l, 3);

				if (DscAry[l] != DscrWk)
				{
					Query = "Select recnum from tmcdln where recnum = " + RecNumVal + " And linnum = " + l.ToString();
					CodRun = MiddleMan.Dbs_Upd_Qry(transaction, Query, "dscrpt", DscrWk);
                }

				// Keeps only the first character of column 8. Math.Min makes an empty cell give ""
				// instead of making Substring throw. The snapshot value is upper-cased before the
				// comparison, but the cell character is not.
				CrtVal = Grid1.get_TextMatrix(l, 8).Substring(0, Math.Min(Grid1.get_TextMatrix(l, 8).Length, 1));

				if (CrtAry[l].ToUpper() != CrtVal)
				{
					Query = "Select recnum from tmcdln where recnum = " + RecNumVal + " And linnum = " + l.ToString();
					CodRun = MiddleMan.Dbs_Upd_Qry(transaction, Query, "crtfid", CrtVal);
                }

				AbsVal = Grid1.get_TextMatrix(l, 19);

				if (AbsAry[l] != AbsVal)
				{
					Query = "Select recnum from tmcdln where recnum = " + RecNumVal + " And linnum = " + l.ToString();
					CodRun = MiddleMan.Dbs_Upd_Qry(transaction, Query, "absnce", AbsVal);
                }

				UsrVal = Grid1.get_TextMatrix(l, 20);

				if (UsrAry[l] != UsrVal)
				{
					Query = "Select recnum from tmcdln where recnum = " + RecNumVal + " And linnum = " + l.ToString();
					CodRun = MiddleMan.Dbs_Upd_Qry(transaction, Query, "usrdf1", UsrVal);
                }

				NteVal = Grid1.get_TextMatrix(l, 21);

				if (NteAry[l] != NteVal)
				{
					Query = "Select recnum from tmcdln where recnum = " + RecNumVal + " And linnum = " + l.ToString();
					CodRun = MiddleMan.Dbs_Upd_Qry(transaction, Query, "ntetxt", NteVal);
                }
            }
		}

		/// <summary>
		/// Saves the form's current field values as a template under the form key "M5M2M2".
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M5M2M2", _udfMan);
		}

		/// <summary>
		/// Sets the global template form key and shows the templates form. A non-empty DlgTxt
		/// afterwards names the chosen template, which is loaded into the form. The dependent
		/// screen state is then refreshed in order: note, custom fields, pay-status enablement, ACA
		/// fields on ProSeries, and finally the drop owner, using the employee number (Text1[1])
		/// and the record number (Text1[0]).
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			GlobalConstants.TmpltFrm = "M5M2M2";
            FormManager.Frm_Shw_Frm(Forms.Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt != "")
			{
                FormManager.Frm_Lod_Tmp(this, "M5M2M2", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                DisplayImportantNote("");
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
                // Calling the combo handler directly re-applies field enablement for the loaded
                // status. It only acts while Text1[0] is numerically zero.
                PayRecCmb_SelectedIndexChanged(PayRecCmb[0], eventArgs);
				if (GateKeeper.GetProductEdition() == ProductEdition.ProSeries)
				{
                    SetACAHoursVariablesAndTextboxes();
                }

                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[1].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

			}

			// When the global template count is zero after the dialog, the Template menu is
			// disabled.
			if (GlobalConstants.NumTmpl == 0)
			{
                Mnu_Template.Enabled = false;
			}
		}

		/// <summary>
		/// Inside the grid edit boxes Text2 and Text3, undo is handed to Grd_Ctl for their grid.
		/// Any other active control gets Ctrl+Z sent as a keystroke. Names are upper-cased, so the
		/// match ignores case.
		/// </summary>
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (this.ActiveControl.Name.ToUpper())
			{
				case "TEXT2" :
                    GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
					break;
				case "TEXT3" :
                    GridManager.Grd_Ctl(Grid2, Text3, 90, 2);
					break;
				default:
					SendKeys.Send("^Z");
					break;
			}
		}

		/// <summary>
		/// Flips the menu check and stores the new state as "True" or "False" in MscTbl.dtalin, on
		/// the row whose dtanme equals the padded name. The name is padded to 150 characters with
		/// Str_Pad_Wrd before lookup, so the key compared is the padded form.
		/// </summary>
		public void Mnu_UseHighRate_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string ConfigName = string.Empty;
			Mnu_UseHighRate.Checked = !Mnu_UseHighRate.Checked;

			ConfigName = "M5M2M2UseHigh";
			ConfigName = MBString.Str_Pad_Wrd(ConfigName, 150, false);

			using (Connection l_dbCon = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// The commit is reached only if IsUpdatedRecord does not throw. A SQLException
					// skips it, and the error is logged and shown to the user.
					using (Transaction l_dbTran = l_dbCon.BeginTransaction())
					{
                        MiddleMan.IsUpdatedRecord(l_dbTran, "MscTbl", "dtalin", Mnu_UseHighRate.Checked.ToString(), ConfigName, "dtanme");
						l_dbTran.Commit();
					}
                }
                catch (SQLException sqlEx)
                {
                    Sage.Diagnostics.Log.Exception(sqlEx, "", "");
					MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
				}
			}
		}

		/// <summary>
		/// Same toggle-and-save pattern as the high-rate menu, but under the key "VerifyCostCodes",
		/// which has no form prefix.
		/// </summary>
		public void Mnu_VerifyCostCode_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string ConfigName = string.Empty;
			Mnu_VerifyCostCode.Checked = !Mnu_VerifyCostCode.Checked;

			ConfigName = "VerifyCostCodes";
			ConfigName = MBString.Str_Pad_Wrd(ConfigName, 150, false);

			using (Connection l_dbCon = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction l_dbTran = l_dbCon.BeginTransaction())
					{
                        MiddleMan.IsUpdatedRecord(l_dbTran, "MscTbl", "dtalin", Mnu_VerifyCostCode.Checked.ToString(), ConfigName, "dtanme");
						l_dbTran.Commit();
					}
                }
                catch (SQLException sqlEx)
                {
                    Sage.Diagnostics.Log.Exception(sqlEx, "", "");
					MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
				}
			}

		}

        /// <summary>
        /// Runs only while the record is unsaved, meaning Text1[0] is numerically zero. Index 4
        /// unlocks Text1[11] and clears and locks Text1[16] and Text1[42]; any other index does the
        /// reverse. The switch then sets the status text in Text1[40] and the width of Grid2 column
        /// 4. Indexes 0, 1 and 6 give "1 - Open" with width OvrRidWdth; 2, 4 and 5 give "2 -
        /// Computed" with width 0; 3 gives "3 - Posted" and fills the calculation grid. An index
        /// outside 0 to 6 leaves Text1[40] unchanged and sets the width to 0.
        /// </summary>
        private void PayRecCmb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
			int OvrWdt = 0;
			if (MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
                // Grid2 is cleared first, so status 3's Fil_Clc_Grd starts from an empty grid.
                GridManager.Clr_Grd(Grid2);
				if (PayRecCmb[0].SelectedIndex == 4)
				{
					Text1[11].ReadOnly = false;
					Text1[11].BackColor = SystemColors.Window;
					Text1[16].Text = "";
					Text1[16].ReadOnly = true;
					Text1[16].BackColor = this.BackColor;
					Text1[42].Text = "";
					Text1[42].ReadOnly = true;
					Text1[42].BackColor = this.BackColor;
				}
				else
				{
					Text1[11].Text = "";
					Text1[11].ReadOnly = true;
					Text1[11].BackColor = this.BackColor;
                    Text1[16].ReadOnly = false;
					Text1[16].BackColor = SystemColors.Window;
                    Text1[42].ReadOnly = false;
                    Text1[42].BackColor = SystemColors.Window;
				}

                switch (PayRecCmb[0].SelectedIndex)
				{
					case 0 : 
					case 1 : 
					case 6 : 
						Text1[40].Text = "1 - Open"; 
						OvrWdt = OvrRidWdth; 
						break;
					case 2 : 
					case 5 : 
						Text1[40].Text = "2 - Computed"; 
						OvrWdt = 0; 
						break;
					case 3 :
						Text1[40].Text = "3 - Posted"; 
						Fil_Clc_Grd(); 
						OvrWdt = 0; 
						break;
					case 4 :
						Text1[40].Text = "2 - Computed"; 
						OvrWdt = 0; 
						break;
				}

				Grid2.set_ColWidth(4, OvrWdt);
                Ebl_Gds();

                ShowEmployeeAccruedVacationDue();

				if (GateKeeper.GetProductEdition() == ProductEdition.ProSeries)
				{
                    SetACAHoursVariablesAndTextboxes();
                    SetFederalOvertimeFieldsEnablement();
                }

                // Recalculates Grid1 after the enablement changes. ClcDta then captures Grid2's
                // contents as they stand afterwards, and Changes = -1 marks the form as changed.
                Clc_Grid1();
                ClcDta = Grid2.CtlText;
                Changes = -1;
            }
        }

        /// <summary>
        /// Array.IndexOf finds which combo in the PayRecCmb array raised the event. An empty combo
        /// gets a default entry: DftTyp when it is non-zero, otherwise "1".
        /// </summary>
        private void PayRecCmb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
			FormManager.Frm_Cmb_Gfc(PayRecCmb[Array.IndexOf(PayRecCmb, eventSender)]);
			if (PayRecCmb[Array.IndexOf(PayRecCmb, eventSender)].Text == "")
			{
				if (DftTyp != 0)
				{
					ListBoxManager.Lst_Dft_Cmb(1, PayRecCmb[Array.IndexOf(PayRecCmb, eventSender)], DftTyp.ToString());
				}
				else
				{
					ListBoxManager.Lst_Dft_Cmb(1, PayRecCmb[Array.IndexOf(PayRecCmb, eventSender)], "1");
				}
			}
		}

		/// <summary>
		/// In field-history mode every key is swallowed, and F12 opens the history of a control
		/// that has change history. In security mode every key except F7 is swallowed. Keys that
		/// get through go to Frm_Cmb_Dwn. In security mode that is only F7, after which the
		/// security indicator is refreshed.
		/// </summary>
		private void PayRecCmb_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox srcControl = ((VbxComboBox)eventSender);
                    RecordHistory.ShowFieldHistory(headerHistories, srcControl.DataField, "Payroll Record", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7) // F7-is used to call account explorer search
            {
                eventArgs.Handled = true;
                return;
            }
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(PayRecCmb[Array.IndexOf(PayRecCmb, eventSender)], ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(PayRecCmb[Array.IndexOf(PayRecCmb, eventSender)]);
            }
        }

		/// <summary>
		/// Frm_Cmb_Prs may rewrite or zero the key code. A zero marks the keypress handled, and
		/// whatever code results replaces the typed character.
		/// </summary>
		private void PayRecCmb_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

        /// <summary>
        /// SSTab1PreviousTab holds the tab index from before this change. If it was 1, Grid1 gets
        /// the enter-cell call and focus; otherwise Grid2 does. It is updated at the end so that
        /// the next change sees this tab. isFormLoaded prevents these calls while the form is still
        /// loading.
        /// </summary>
        private void SSTab1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
			if (SSTab1PreviousTab == 1)
			{
				if (isFormLoaded)
				{
                    Grid1_EnterCell(Grid1, eventArgs);
                    FormManager.Frm_Set_Fcs(Grid1);
				}
			}
			else
			{
				if (isFormLoaded)
				{
                    Grid2_EnterCell(Grid2, eventArgs);
                    FormManager.Frm_Set_Fcs(Grid2);
				}
			}
            SSTab1PreviousTab = SSTab1.SelectedIndex;
        }

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int RunVal = 0;
			string Queries = string.Empty;
			string DedVal = string.Empty;
			string EmpVal = string.Empty;

			// Captured on every entry, before any default below can change Text1[1].
			curOrgEmployee = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text);

            // Defaults are filled only on an unsaved record (Text1[0] blank), into an editable
            // field (Window back colour) that is empty.
            if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "")
			{
				if (Text1[Array.IndexOf(Text1, eventSender)].Text == "")
				{
					switch(Array.IndexOf(Text1, eventSender))
					{
						case 4 : 
							break;
						case 5 : 
							break;
						case 1 : 
							// A non-zero EmpWnd skips the employee default once and resets it, so
							// the next entry fills it again.
							if (EmpWnd == 0)
							{
								EmpVal = "fstnme,midini,lstnme";
								
								EmpVal = "recnum," + EmpVal;
                                string skipSalariedString = string.Empty;

                                if (Mnu_SkipSalariedInNextRecordDefault.Checked)
                                {
                                    skipSalariedString = " And employ.salary = 0";
                                }

                                // Looks for an employee after LstEmp with status 1 and inactv 0.
                                // With the skip-salaried menu checked, it also requires salary =
                                // 0.
                                Queries = "Select " + EmpVal + " From employ where recnum > " + LstEmp.ToString() + " and status = 1 and inactv = 0" + skipSalariedString;
								string[] Result = new string[5];
								RowData data = DatabaseConnection.singleton.Database.ReadData(Queries);
                                List<string> record = data.GetFieldData();
								if (record.Count > 0)
								{
									Result = MBString.ConvertToStringArray(record[0]);
									// Result positions 1 to 4 are recnum, fstnme, midini and
									// lstnme, giving "recnum - first middle last " with a trailing
									// space.
									Text1[1].Text = Result[1] + " - " + Result[2] + " " + Result[3] + " " + Result[4] + " ";
								}
							}
							else
							{
								EmpWnd = 0;
							}
							break;
						case 2 : 
							if (DftStart != "")
							{
								Text1[2].Text = DftStart;
								Changes = -1;
							}
							break;
						// The end date is derived from the start date according to EmpPrd. 1 adds
						// 6 days, so a start on the 1st ends on the 7th. 2 adds 13 days. 3 gives
						// the middle day of the month for a start up to the 13th, and the last day
						// from the 14th on. 4 gives the last day of the month. 5 adds 2 months, 6
						// adds 6 months and 7 adds a year.
						case 3 : 
							if (Text1[2].Text != "")
							{
								Cdt = Text1[2].Text;
								if (ZalriRix.DateUtilities.MBDate.MbIsDate(Cdt))
								{
									DateTime Dte_Dft_Val = new DateTime();
									Dte_Dft_Val = MBDate.Parse(Cdt);
							
									switch(EmpPrd)
									{
										case 1 : 
											DftEnd = MBDate.FormatDate(Dte_Dft_Val.AddDays(6)); 
											break;
										case 2 : 
											DftEnd = MBDate.FormatDate(Dte_Dft_Val.AddDays(13)); 
											break;
										case 3 : 
											if (Dte_Dft_Val.Day > 13)
											{
												DftEnd = MBDate.GetLastDayOfMonth(Dte_Dft_Val);
											}
											else
											{
												DftEnd = MBDate.GetMiddleDayOfMonth(Dte_Dft_Val);
											}
											break;
										case 4 : 
											DftEnd = MBDate.GetLastDayOfMonth(Dte_Dft_Val); 
											break;
										case 5 : 
											DftEnd = MBDate.FormatDate(Dte_Dft_Val.AddMonths(2)); 
											break;
										case 6 : 
											DftEnd = MBDate.FormatDate(Dte_Dft_Val.AddMonths(6)); 
											break;
										case 7 : 
											DftEnd = MBDate.FormatDate(Dte_Dft_Val.AddYears(1)); 
											break;
									}
								}
								// If the start date is invalid or EmpPrd matches no case, DftEnd
								// keeps its earlier value, and that value is still written here.
								Text1[3].Text = DftEnd;
								if (Text1[3].Text.Trim() != "")
								{
									Changes = -1;
								}
							}
							break;
						case 6 : 
							if (EmpSte != "")
							{
								Text1[6].Text = EmpSte;
								if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim() != "")
								{
									Changes = -1;
								}
							}
							break;
						// The quarter default is derived from the date in Text1[5] by Dte_Dft_Qtr.
						case 12 : 
							if (Text1[5].Text != "")
							{
								RunVal = ZalriRix.DateUtilities.MBDate.Dte_Dft_Qtr(Text1[5].Text);
								Text1[12].Text = RunVal.ToString();
								if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim() != "")
								{
									Changes = -1;
								}
							}
							break;
						// Salary is filled in currency format only when it is positive.
						case 16 : 
							if (Salary > 0)
							{
								Text1[16].Text = MBString.Str_Fmt_Cur(Salary);
								if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim() != "")
								{
									Changes = -1;
								}
							}
							break;
					}
				}
			}

            // Runs on every entry, whether or not a default was filled.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			LstFcs = 0;

            // Fields 44 and 45 get a status suffix only when the status text begins with "ACA
            // hours ". The suffix depends on whether the ACA override is checked.
            if (StatusBar1.Items[0].Text.StartsWith("ACA hours "))
			{
				if (Array.IndexOf(Text1, eventSender) == 44 || Array.IndexOf(Text1, eventSender) == 45)
				{
					if (chkACAOverride.Checked)
					{
						StatusBar1.Items[0].Text += ". (Overridden values are displayed in red; press Delete key to remove override.)";
					}
					else
					{
                        StatusBar1.Items[0].Text += "; calculated from timecard details";
                    }
				}
			}

			// Fields 51 and 52 get their suffix whatever the status text begins with.
			if (Array.IndexOf(Text1, eventSender) == 51 || Array.IndexOf(Text1, eventSender) == 52)
			{
				if (chkFedOvtOverride.Checked)
				{
					StatusBar1.Items[0].Text += ". (Overridden values are displayed in red; press Delete key to remove override.)";
				}
				else
				{
                    StatusBar1.Items[0].Text += "; calculated from timecard details";
                }
            }
        }

		private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			VbxTextBox ctl = Text1[Array.IndexOf(Text1, eventSender)];
			int KeyCode = (int)eventArgs.KeyCode;
			// The upper 16 bits of KeyData carry the modifier flags. Shift (0x10000) gives 1,
			// Control (0x20000) gives 2 and Alt (0x40000) gives 4, and they can be combined, so
			// Ctrl+Shift gives 3.
			int Shift = (int)eventArgs.KeyData / 65536;
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    
                    VbxTextBox srcControl = ((VbxTextBox)eventSender);
                    RecordHistory.ShowFieldHistory(headerHistories, srcControl.DataField, "Payroll Record", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7) // F7-is used to call account explorer search
            {
                eventArgs.Handled = true;
                return;
            }
            // Delete on an ACA hours field asks whether to cancel an active override. Style 4 +
            // 256 is a Yes/No box with the second button as default. On Yes the override is
            // cleared, the text colour is restored and Grid1 is recalculated. The key is marked
            // handled whether or not an override was active.
            if (eventArgs.KeyCode == Keys.Delete 
                && (ctl.Index == 44 || ctl.Index == 45))
            {
				if (chkACAOverride.Checked)
				{
					string musgText = "Reminder: Pressing the Delete key when the ACA Hours fields are overridden cancels the override and the program will calculate the values from the Timecard lines. (Enter '0' if you want to override the value to zero.)\n\nDo you want to continue and remove the override values?";
					if (MBMessageBox.mbMsgBox(musgText, 4 + 256) == (int)DialogResult.Yes)
					{
						chkACAOverride.Checked = false;
						Text1[44].ForeColor = SystemColors.WindowText;
						Text1[45].ForeColor = SystemColors.WindowText;
                        Clc_Grid1();

						// Cuts the status text at its first period, removing the ". (Overridden
						// values…" suffix added on entry, and appends the calculated-values suffix
						// instead.
						int spaceIndex = StatusBar1.Items[0].Text.IndexOf('.');
						StatusBar1.Items[0].Text = StatusBar1.Items[0].Text.Substring(0, spaceIndex) + "; calculated from timecard details";
					}
				}
				eventArgs.Handled = true;
            }
            // Same cancel-override flow as above, for the Federal Overtime fields 51 and 52.
            if (eventArgs.KeyCode == Keys.Delete
                && (ctl.Index == 51 || ctl.Index == 52))
            {
                if (chkFedOvtOverride.Checked)
                {
                    string musgText = "Reminder: Pressing the Delete key when the Federal Overtime fields are overridden cancels the override and the program will calculate the values from the Timecard lines. (Enter '0' if you want to override the value to zero.)\n\nDo you want to continue and remove the override values?";
                    if (MBMessageBox.mbMsgBox(musgText, 4 + 256) == (int)DialogResult.Yes)
                    {
                        chkFedOvtOverride.Checked = false;
                        Text1[51].ForeColor = SystemColors.WindowText;
                        Text1[52].ForeColor = SystemColors.WindowText;
                        Clc_Grid1();

                        int spaceIndex = StatusBar1.Items[0].Text.IndexOf('.');
                        StatusBar1.Items[0].Text = StatusBar1.Items[0].Text.Substring(0, spaceIndex) + "; calculated from timecard details";
                    }
                }
                eventArgs.Handled = true;
            }
            // Shift with numpad plus or minus on field 24 (sick, accsck) or field 25 (vacation,
            // accvac) runs the accrual repair to add or subtract. Modifiers must equal Shift
            // exactly, so Ctrl+Shift does not trigger it.
            if (ctl.Index == 24 && eventArgs.Modifiers == Keys.Shift)
            {
                if (eventArgs.KeyCode == Keys.Add)
                {
                    DataRepairForSickAndVacationAccrual(Text1[24], "accsck", isRepairingSick: true, isAdding: true);
                }
                else if (eventArgs.KeyCode == Keys.Subtract)
                {
                    DataRepairForSickAndVacationAccrual(Text1[24], "accsck", isRepairingSick: true, isAdding: false);
                }
            }
            if (ctl.Index == 25 && eventArgs.Modifiers == Keys.Shift)
            {
                if (eventArgs.KeyCode == Keys.Add)
                {
                    DataRepairForSickAndVacationAccrual(Text1[25], "accvac", isRepairingSick: false, isAdding: true);
                }
                else if (eventArgs.KeyCode == Keys.Subtract)
                {
                    DataRepairForSickAndVacationAccrual(Text1[25], "accvac", isRepairingSick: false, isAdding: false);
                }
            }
            LstFcs = 0;

            // General key processing still runs after the special cases above, with the original
            // key code and modifier flags, and may update Changes.
            FormManager.Frm_Key_Dwn(ctl, KeyCode, Shift, ref Changes);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(ctl);
            }
        }

	}

}
