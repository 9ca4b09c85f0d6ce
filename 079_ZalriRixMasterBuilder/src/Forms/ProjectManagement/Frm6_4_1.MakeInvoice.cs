/*
 * Menu handlers for a change-order screen whose record lives in table prmchg. The invoice handler
 * first stamps the change order's invoiced date. It then opens invoice form Frm3_2, pre-filled
 * with the job, due and discount dates, and one tab-delimited grid row per change-order line; tax
 * and holdback columns differ between the Premium and Professional editions. The purchase-order
 * handler opens Frm6_6_1 pre-filled with the next order number and this record's job, change
 * number and note. The remaining handlers delegate to the toolbar, grids, notes editor, report
 * printing and record recall, sharing the form's Text1 fields, the Changes flag and
 * GlobalConstants values such as SetChg and DlgTxt.
 */
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.Util;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.SqlGeneration;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_4_1 : MasterBuilder.CodePort.Controls.VbxForm
	{
		public void Mnu_MakeInvoice_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The menu item's Tag carries a security action key; when it is restricted, the
			// handler leaves before any connection is opened.
			if (((ToolStripMenuItem) eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) eventSender).Tag.ToString()))
			{
				return;
			}
			
			// The connection is shared by every lookup and by the transaction below, and is
			// disposed when the using block ends.
			using (Connection cnnCA = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal RecNum = 0;
				var retainageRate = 0.00M;
				var state = string.Empty;
				var stateName = string.Empty;
				string CodTxt = String.Empty;
				string TaxTxt = String.Empty;
				string LntTxt = String.Empty;
				string PrjTxt = String.Empty;
				string SbjTxt = String.Empty;
				string JobTxt = String.Empty;
				string PrjNum = String.Empty;
				string PrjNme = String.Empty;
				string SbjNum = String.Empty;
				string SbjNme = String.Empty;
				decimal TaxDst = 0;
				decimal RecNumLstINV = 0;

				decimal gstRate = 0.00M;
				decimal pstRate = 0.00M;
				decimal hstRate = 0.00M;
				bool isPstCompounded = false;

				bool isJobGSTHSTExempt = false;
				bool isJobPSTExempt = false;

				// A zero result from this check ends the handler before anything is read or
				// written.
				if (DBFunctions.Dbs_Vfy_Grp(cnnCA, 3, 2, 0) == 0)
				{
					return;
				}

				// Text1[3] holds the job number; a value that is zero or less goes to the else
				// branch and its "Job number is not valid" message.
				RecNum = MBString.Str_Num_Val(Text1[3].Text);
				Frm3_2 Frm = null;
				if (RecNum > 0)
				{
					Frm = new Frm3_2();
					// A nonzero Text1[5] means the change order already has an invoiced date; the
					// user may still continue.
					if (MBString.Str_Num_Val(Text1[5].Text) > 0)
					{
						if (MBMessageBox.mbMsgBox("Warning: This change order already has an invoiced date." + GlobalConstants.LINE_FEED + GlobalConstants.LINE_FEED + "Do you want to invoice anyway?", MsgBoxStyle.Question | MsgBoxStyle.YesNo, "") !=
						    (int) DialogResult.Yes)
						{
							return;
						}
					}

					// A zero approved amount in Text1[10] stops the invoice before any date is
					// written.
					if (MBString.Str_Num_Val(Text1[10].Text) == 0)
					{
						MBMessageBox.mbMsgBox("Unable to create invoice. No Approved amount on change order!");
						return;
					}

					// The invoiced date is set on screen and saved to the change order here,
					// before the invoice form is even opened.
					Text1[5].Text = MBDate.CurDte();
					// CodTxt briefly holds the change order's record number as the update key; it
					// is cleared later and reused as the grid buffer.
					CodTxt = MBString.Str_Num_Val(Text1[0].Text).ToString();

					try
					{
						using (Transaction Tr = cnnCA.BeginTransaction())
						{
							// Writes prmchg.invdte for the row whose recnum equals CodTxt, inside
							// its own committed transaction.
							MiddleMan.IsUpdatedField(Tr, "prmchg", "invdte", Text1[5].Text, CodTxt, "recnum");
							Tr.Commit();
						}
					}
					catch (SQLException ex)
					{
						// On a SQL error the message is shown and the invoice form is never
						// opened, though Text1[5] keeps the date set above.
						Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						return;
					}

					GlobalConstants.SetChg = -1;
					Cursor.Current = Cursors.WaitCursor;
					// The suggested invoice number is the Invnum of the last acrinv record plus
					// one, e.g. a last Invnum of 1045 gives 1046.
					RecNumLstINV = DBFunctions.Dbs_Lst_Rcd(cnnCA, "acrinv");
					Frm.BackgroundLoad();

					Frm.Text1[1].Text = (MBString.Str_Num_Val(MiddleMan.GetField(cnnCA, "acrinv", "Invnum", RecNumLstINV.ToString(), "Recnum")) + 1).ToString();
					Frm.Text1[2].Text = MBDate.CurDte();
					// The job and Text1[8] are copied from the change order and locked, so the
					// invoice stays tied to this job.
					Frm.Text1[3].Text = Text1[3].Text;
					Frm.Text1[3].Enabled = false;
					Frm.Text1[3].BackColor = Frm.BackColor;

					Frm.Text1[8].Text = Text1[8].Text;
					Frm.Text1[8].Enabled = false;
					Frm.Text1[8].BackColor = Frm.BackColor;

					Frm.Text1[10].Text = Text1[11].Text;
					// The description is prefixed with the change-order number, e.g. "CO# 12".
					Frm.Text1[7].Text = "CO# " + Text1[1].Text;

					if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
					{
						// Premium only: the job's sales-tax district is read and shown as "number
						// - name"; a district of zero leaves Text1[9] empty.
						TaxDst = MBString.Str_Num_Val(MiddleMan.GetField(cnnCA, "actrec", "slstax", MBString.Str_Num_Val(Text1[3].Text).ToString(), "recnum"));
						if (TaxDst > 0)
						{
							stateName = MiddleMan.GetField(cnnCA, "taxdst", "dstnme", TaxDst.ToString(), "recnum");
							Frm.Text1[9].Text = TaxDst.ToString().Trim() + " - " + stateName;
						}
					}

					JobTxt = MBString.Str_Num_Val(Text1[3].Text).ToString();
					LntTxt = MiddleMan.GetField(cnnCA, "actrec", "duedte", JobTxt, "recnum");
					// Due and discount dates are both derived from today's date using the terms
					// stored on the job.
					Frm.Text1[11].Text = MBDate.Dte_New_Trm(MBDate.CurDte(), LntTxt);
					LntTxt = MiddleMan.GetField(cnnCA, "actrec", "dscdte", JobTxt, "recnum");
					Frm.Text1[12].Text = MBDate.Dte_New_Trm(MBDate.CurDte(), LntTxt);
					Frm.ConTyp[0].SelectedIndex = 0;
					Frm.ConTyp[1].SelectedIndex = 0;

					if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
					{
						// TaxTxt becomes "Yes" only when a tax district was filled in above; it is
						// written into every Premium grid row.
						if (Frm.Text1[9].Text != "")
						{
							TaxTxt = "Yes";
						}
						else
						{
							TaxTxt = "No";
						}
					}

					if (GateKeeper.GetProductEdition() == ProductEdition.Professional)
					{
						// One lookup returns four tab-separated fields in the order retain,
						// state_, catxex, pstexm. Each Str_Nxt_Stx call removes the leading field
						// by ref, so the order of the calls matters, and the text left after three
						// calls is pstexm.
						string JobTax = MiddleMan.GetField(cnnCA, "actrec", "retain,state_,catxex,pstexm", JobTxt, "recnum");
						retainageRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref JobTax, "\t"));
						state = MBString.Str_Nxt_Stx(ref JobTax, "\t");
						isJobGSTHSTExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref JobTax, "\t")) == 1;
						isJobPSTExempt = MBString.Str_Num_Val(JobTax) == 1;

						// Rates are looked up only when the job is not exempt from both taxes; if
						// it is exempt from both, all three rates stay at zero.
						if (!isJobGSTHSTExempt || !isJobPSTExempt)
						{
							if (state.Length == 0)
							{
								// With no province the warning is shown but the invoice still
								// proceeds, with all rates left at zero.
								MBMessageBox.mbMsgBox("WARNING: A province is not specified in the address for the selected job, therefore sales tax cannot be computed.");
							}
							else
							{
								CanadaSalesTax.GetCanadaSalesTaxRates(cnnCA, state, out gstRate, out pstRate, out hstRate, out isPstCompounded);

								// Exemptions are applied after the lookup, overriding whatever
								// rates the province returned.
								if (isJobPSTExempt)
								{
									pstRate = 0.00M;
								}

								if (isJobGSTHSTExempt)
								{
									gstRate = 0.00M;
									hstRate = 0.00M;
								}
							}
						}
					}

					// The project shows as "number - name"; the sub-job name is looked up by both
					// its own recnum and ctract equal to the project number.
					PrjNum = MiddleMan.GetField(cnnCA, "actrec", "lgract", JobTxt, "recnum");
					if (PrjNum != "")
					{
						PrjNme = MiddleMan.GetField(cnnCA, "lgract", "lngnme", PrjNum, "recnum");
						PrjTxt = PrjNum + " - " + PrjNme;
					}
					else
					{
						PrjTxt = "";
					}
					SbjNum = MiddleMan.GetField(cnnCA, "actrec", "dptmnt", JobTxt, "recnum");
					if (SbjNum != "")
					{
						Dictionary<string, string> WhereClause = new Dictionary<string, string>();
						WhereClause.Add("recnum", SbjNum);
						WhereClause.Add("ctract", PrjNum);
						SbjNme = MiddleMan.GetField(cnnCA, "lgrsub", "lngnme", WhereClause);

						SbjTxt = (SbjNum + " - " + SbjNme).Trim();
					}
					else
					{
						SbjTxt = "";
					}
					// From here on, CodTxt accumulates all grid rows for the invoice form.
					CodTxt = "";
					
					// Each change-order line becomes one row: fields are separated by tabs in a
					// fixed column order, and each row ends with "\r".
					for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
					{
						CodTxt = CodTxt + "\t";

						CodTxt = CodTxt + Grid1.get_TextMatrix(i, 1) + "\t";
						CodTxt = CodTxt + "\t";
						CodTxt = CodTxt + "\t";
						
						// Column 6 holds the line amount. Its sign sets the quantity, and zero
						// leaves the quantity blank. For example, -250 gives "-1.0000", then 250
						// as the absolute amount, then -250 as the signed amount.
						var recNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 6));
						if (recNum < 0)
						{
							CodTxt = CodTxt + "-1.0000";
						}
						else if (recNum > 0)
						{
							CodTxt = CodTxt + "1.0000";
						}
						CodTxt = CodTxt + "\t";

						CodTxt = CodTxt + MBString.Str_Fmt_Num(Math.Abs(recNum), 0) + "\t";
						CodTxt = CodTxt + MBString.Str_Fmt_Num(recNum, 0) + "\t";
						if (GateKeeper.GetProductEdition() == ProductEdition.Premium)
						{
							CodTxt = CodTxt + TaxTxt + "\t"; //sales tax
							CodTxt = CodTxt + "\t"; //nontaxable amt
							CodTxt = CodTxt + "\t"; //nontaxable tax
							CodTxt = CodTxt + "\t"; //taxable amt
							CodTxt = CodTxt + "\t"; //taxable tax
							CodTxt = CodTxt + "\t"; //freight
							CodTxt = CodTxt + "\t"; //freight tax
							CodTxt = CodTxt + "\t"; //discount
							CodTxt = CodTxt + "\t"; //disc tax
							CodTxt = CodTxt + "\t"; //itm tax
							CodTxt = CodTxt + PrjTxt + "\t"; //job
							CodTxt = CodTxt + SbjTxt + "\t"; //sub job num
							CodTxt = CodTxt + Grid1.get_TextMatrix(i, 7) + "\t"; //costype
							CodTxt = CodTxt + "\t"; //scheduling
							CodTxt = CodTxt + Grid1.get_TextMatrix(i, 10) + "\r"; //remarks
						}
						else if (GateKeeper.GetProductEdition() == ProductEdition.Professional)
						{
							CodTxt = CodTxt + "\t"; //tax ind
							// Worked example: an amount of 1000 with a 10% retain rate gives a
							// holdback of 100 and an adjusted balance of 900.
							CodTxt = CodTxt + MBString.Str_Fmt_Cur(retainageRate) + "\t"; // hb=holdback %

							// holdback on the change order amount
							var holdback = recNum * retainageRate / 100.0m;
							CodTxt = CodTxt + MBString.Str_Fmt_Cur(holdback) + "\t";

							// change order amount less holdback amount
							var adjustBalance = recNum - holdback;  

							CodTxt = CodTxt + MBString.Str_Fmt_Cur(adjustBalance) + "\t";

							// calculate GST, PST and HST for the change order invoice
							var gstAmount = 0.00M;

                            // GST is charged on the balance after holdback, e.g. 900 at 5% gives
                            // 45. A zero rate yields zero and a blank amount column.
                            gstAmount = adjustBalance * gstRate / 100;

							if (gstRate > 0.00M)
							{
								CodTxt = CodTxt + "Yes" + "\t"; // gsttax
								CodTxt = CodTxt + MBString.Str_Fmt_Cur(gstAmount) + "\t"; // gstamt								
							}
                            else
                            {
								CodTxt = CodTxt + "No" + "\t"; // gsttax
								CodTxt = CodTxt + "\t"; // gstamt
							}

							var pstAmount = 0.0M;

							if (pstRate > 0.00M)
							{
								CodTxt = CodTxt + "Yes" + "\t"; // psttax

								// Compounded PST is charged on the balance plus GST, e.g. (900 +
								// 45) at 7% gives 66.15. Otherwise PST is 900 at 7%, giving 63.
								if (isPstCompounded)
								{
									pstAmount = (adjustBalance + gstAmount) * pstRate / 100;
								}
                                else
                                {
									pstAmount = adjustBalance * pstRate / 100;
								}

								CodTxt = CodTxt + MBString.Str_Fmt_Cur(pstAmount) + "\t"; // pstamt								
							}
                            else
                            {
								CodTxt = CodTxt + "No" + "\t"; // psttax
								CodTxt = CodTxt + "\t"; // pstamt
							}

							if (hstRate > 0.00M)
							{
								CodTxt = CodTxt + "Yes" + "\t"; // hsttax
								// HST is also charged on the balance after holdback, e.g. 900 at
								// 13% gives 117.
								var hstAmount = adjustBalance * hstRate / 100;
								CodTxt = CodTxt + MBString.Str_Fmt_Cur(hstAmount) + "\t"; // hstamt
							}
                            else
                            {
								CodTxt = CodTxt + "No" + "\t"; // hsttax
								CodTxt = CodTxt + "\t"; // hstamt
							}					

							CodTxt = CodTxt + PrjTxt + "\t"; //job
							CodTxt = CodTxt + SbjTxt + "\t"; //sub job num
							CodTxt = CodTxt + Grid1.get_TextMatrix(i, 7) + "\t"; //costype
							CodTxt = CodTxt + "\t"; //scheduling
							CodTxt = CodTxt + Grid1.get_TextMatrix(i, 10) + "\r"; //remarks
						}

					}

					// Loads the whole tab- and return-delimited buffer into the invoice grid,
					// starting at row 1.
					GridManager.Grd_Put(Frm.Grid1, 1, 0, 1, 0, CodTxt);

					// The rates and exemption flags used for the rows above are copied onto the
					// invoice form's fields.
					Frm.holdbackRate = retainageRate;
					Frm.gstRate = gstRate;
					Frm.pstRate = pstRate;
					Frm.hstRate = hstRate;
					Frm.isPstCompounded = isPstCompounded;
					Frm.isJobGSTHSTExempt = isJobGSTHSTExempt;
					Frm.isJobPSTExempt = isJobPSTExempt;

					GlobalConstants.DlgTxt = "";

                    // The cursor goes back to default only after Frm_Shw_Frm returns.
                    FormManager.Frm_Shw_Frm(Frm, 1);
					Cursor.Current = Cursors.Default;
					return;
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to create an invoice. The Job number is not valid.", MsgBoxStyle.Information);
				}
				
			}
		}
		public void Mnu_MakePO_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem) eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) eventSender).Tag.ToString()))
			{
				return;
			}
			
			using (Connection cnnCA = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string CodTxt;
				decimal RecNum;
				
				// A zero result from this check ends the handler before the purchase-order form is
				// created.
				if (DBFunctions.Dbs_Vfy_Grp(cnnCA, 6, 6, 1) == 0)
				{
					return;
				}

				RecNum = MBString.Str_Num_Val(Text1[3].Text);

				if (RecNum > 0)
				{
					Frm6_6_1 frm = new Frm6_6_1();

					frm.BackgroundLoad();
					GlobalConstants.SetChg = -1;

					Cursor.Current = Cursors.WaitCursor;

					// The PO number comes from the next value for pchord.ordnum.
					CodTxt = MiddleMan.GetNextField(cnnCA, "pchord.ordnum");
					frm.Text1[1].Text = CodTxt; //pon
					frm.Text1[2].Text = MBDate.CurDte();
					frm.Text1[3].Text = Text1[3].Text; //job
					frm.Text1[3].BackColor = frm.BackColor;
					frm.Text1[8].Text = Text1[8].Text; //ven
					frm.Text1[8].BackColor = frm.BackColor;
					frm.Text1[31].Text = Text1[1].Text; //co
					frm.Text1[35].Text = "5"; //invtim
					frm.Text1[7].Text = Text1[7].Text; //den
					frm.Text1[33].Text = Text1[33].Text; //note

					frm.PchComb[1].SelectedIndex = 0;
					// Runs after the job field and the first PchComb selection have been filled in
					// on the new form.
					frm.GetJobCostTypeTaxability(cnnCA);

					// Information Label
					GlobalConstants.DlgTxt = "";

					FormManager.Frm_Shw_Frm(frm, 1);
					Cursor.Current = Cursors.Default;
					// SetChg is put back to 0 once the purchase-order form has been shown.
					GlobalConstants.SetChg = 0;
					return;
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to create a purchase order. The Job number is not valid.", MsgBoxStyle.Information);
				}
			}
		}
		
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Acts as if the toolbar's btnNew button was pressed, first moving focus to it.
			FormManager.Frm_Set_Fcs((ToolStripButton) this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The note text from before editing is kept so DisplayImportantNote receives the
			// earlier value.
			var existingText = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(existingText);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			// After pasting, the grid contents are captured again. The reason, change number and
			// mold fields and Check1[2] are cleared, so they do not carry over to the pasted
			// record.
			PrmDta = this.Grid1.CtlText;
			SubDta = this.Grid2.CtlText;
			Check1[2].CheckState = CheckState.Unchecked;
			
			Text1[26].Text = String.Empty; //Reason
			Text1[31].Text = String.Empty; //ChgNum
			Text1[32].Text = String.Empty; //Mold
			
			if (GlobalConstants.UsePeriodSetFromDate)
			{
				using (var cnnCA = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// The posting period is set from the date only when ChgComb[1] is 1 and the
					// date field is not empty.
					if (MBString.Str_Num_Val(ChgComb[1].Text) == 1 && Text1[4].Text.Length > 0)
					{
						FormManager.SetPostingPeriodFromDate(cnnCA, mbToolBar1, Text1[4].Text);
					}
				}
			}

			Clc_Ttl();
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
			//Copy UDF Data
			foreach (UDFObject udfColumn in _copyUDMan.UDFData)
			{
				// Copied custom-field values are matched by TableDotField; copied fields with no
				// match on this form are skipped.
				var thisUDFData = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				if (thisUDFData != null)
				{
					thisUDFData.Value = udfColumn.Value;
				}
			}

			_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));

			// The custom fields screen opens only for bolted entry screens that have at least one
			// custom field.
			if(_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, false);
			}
		}
		public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The form's period is published in GlobalConstants.PmPrd before the period dialog
			// runs.
			GlobalConstants.PmPrd = FrmPrd;
			
			FormManager.Frm_Act_Prd(this, true);
		}
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index = 0;
			
			// On the first tab the popup acts on Grid1 with Text2; on any other tab it acts on
			// Grid2 with Text3.
			if (this.SSTab1.SelectedIndex == 0)
			{
				Grid1.Refresh();
				// The item's position in Mnu_Pop picks the action: 0 opens the cell editor window
				// and 2 does nothing. Any other position, including -1 if the sender is not in the
				// array, goes to Grd_Btn and then re-enters the cell.
				Index = System.Array.IndexOf(this.Mnu_Pop, eventSender);
				
				switch(Index)
				{
					case 0 : 
						GridManager.Grd_Wnd(Grid1, Text2, ref Changes); 
						break;
					case 2 : 
						break;
					default: 
						GridManager.Grd_Btn(Grid1, System.Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum); 
						Grid1_EnterCell(Grid1, eventArgs); 
						break;
				}
				
				GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
			}
			else
			{
				Grid2.Refresh();
				Index = System.Array.IndexOf(this.Mnu_Pop, eventSender);
				
				switch(Index)
				{
					case 0 : 
						GridManager.Grd_Wnd(Grid2, Text3, ref Changes); 
						break;
					case 2 : 
						break;
					default: 
						GridManager.Grd_Btn(Grid2, System.Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text3, Btn_Gtx[2], ref sortedEditableGridWithLineNum); 
						Grid2_EnterCell(Grid2, eventArgs); 
						break;
				}
				
				GridManager.Grd_Pop_Fcs(TextPop, Text3, Grid2);
				Grid2.Refresh();
			}

			// Popup items 4, 6, 9 and 10 change grid contents, so totals are recalculated after
			// them.
			switch(System.Array.IndexOf(this.Mnu_Pop, eventSender))
			{
				case 4 : 
				case 6 : 
				case 9 : 
				case 10 : 
						Clc_Ttl(); 
						break;
			}
		}
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string recText = Text1[0].Text;
			// Cancel aborts printing. Yes saves first and aborts if changes remain. A new record
			// prints under lastNewRecordNumber, because its on-screen number was still zero before
			// saving.
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case (int) System.Windows.Forms.DialogResult.Cancel : 
						return; 
				case (int) System.Windows.Forms.DialogResult.Yes : 
						Mnu_Save_Click(Mnu_Save, eventArgs); 
						if (IsRecordChanged() != 0)
						{
							return;
						}
						if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
						break;
			}

			// The report is keyed as "prmchg.recnum,<number>", with menu ids 6, 4, 2 set before
			// the report form is shown.
			GlobalConstants.PrtRecNum = "prmchg.recnum," + recText;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 4;
			GlobalConstants.RptMn3 = 2;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Uses the same save-or-cancel prompt as printing before the record from Frm_Lst_Rcd
			// is displayed.
			int Rsp = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch(Rsp)
			{
				case (int) System.Windows.Forms.DialogResult.Cancel : 
						return; 
				case (int) System.Windows.Forms.DialogResult.Yes : 
						Mnu_Save_Click(Mnu_Save, eventArgs); 
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
			}
			
			using (Connection cnnCA = DatabaseConnection.singleton.Database.CreateConnection())
			{
				this.Dsp_Rcd(cnnCA, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}
		public void Mnu_Routing_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Routing is handled as a click on the fifth view button, Btn_View[4].
			Btn_View_Click(this.Btn_View[4], eventArgs);
		}

	}
}
