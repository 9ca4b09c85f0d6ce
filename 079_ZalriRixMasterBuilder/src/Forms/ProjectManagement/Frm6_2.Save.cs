/*
 * Handles the budget form's menu commands: the grid pop-up menu, print, recall, save,
 * save-and-print and set-budget. Save is the centre: it checks the job number, the lock state, the
 * text fields, the grid rows and the custom fields, then writes the form record, grid lines,
 * attachments and custom-field data in one transaction. Print and Recall first ask about unsaved
 * changes. If the answer is 6 they save, and they continue only when no changes remain. Printing
 * passes its choices to the report form through shared `GlobalConstants` fields.
 */
#pragma warning disable IDE1006 // Naming Styles
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.ORM;
using ZalriRix.SBFramework.Entities;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Common.Enumerations;

/// <summary>
/// Projects Bdgt
/// </summary>
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_2 : VbxForm
	{
		/// <summary>
		/// Picks the action by the sender's position in the `Mnu_Pop` array. Items 4, 6, 9 and 10
		/// also recompute totals through `Dsp_Ttl`. Items 12 and 13 resize the columns of `Grid2`.
		/// Any other index goes to `Grd_Btn` alone.
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Grid1.Refresh();

				switch (Array.IndexOf(Mnu_Pop, eventSender))
				{
					case 0: //Window
						GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
						break;

					case 1: //Append
						SendKeys.Send("{F6}");
						break;

					case 2: //Pick List
						Pick_List(db);
						break;

					case 4: //Edit
					case 6: //Validate
					case 9: //Allow Input
					case 10: //Move Alternates
						GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
						EntDta = Grid1.CtlText;
						Dsp_Ttl(db);
						break;

					default:
						GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
						EntDta = Grid1.CtlText;
						if (Array.IndexOf(Mnu_Pop, eventSender) == 12 || Array.IndexOf(Mnu_Pop, eventSender) == 13)
						{
							Grid2.Redraw = false;
							// Aligns `Grid2` with `Grid1`, which is offset by two columns: `Grid2`
							// column 0 takes `Grid1` column 2's width, up to column 9 taking
							// column 11's.
							for(int i = 0; i <= 9; i++) { Grid2.set_ColWidth(i, Grid1.get_ColWidth(i + 2)); }
							Grid2.Redraw = true;
						}
						break;
				}

				// While changes are pending, the budget combo is locked so the phase cannot be
				// switched; a successful save re-enables it.
				if (IsRecordChanged() != 0)
				{
					BdgtCombo.Enabled = false;
				}


				GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
			}
		}

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int exitResult = FormManager.Frm_Ext_Msg(IsRecordChanged());

			// A result of 2 abandons the print; 6 saves first, and the print stops if the record
			// is still changed afterwards.
			if (exitResult == 2) { return; }

			if (exitResult == 6) 
			{
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (IsRecordChanged() != 0) { return; }
			}
		
			// The report form reads these shared globals to choose its report and the record to
			// print.
			GlobalConstants.PrtRecNum = "actrec.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 1;
			GlobalConstants.RptMn3 = 9;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, 0);
		}

		/// <summary>Go Back a Record and Display It</summary>
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int exitResult = FormManager.Frm_Ext_Msg(IsRecordChanged());

			if (exitResult == 2) { return; }
			
			if (exitResult == 6) 
			{
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (IsRecordChanged() != 0) { return; }
			}
			
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// `Frm_Lst_Rcd` updates `LstRcd` by reference and returns the record to display.
				Dsp_Rcd(db, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
		}

		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string UDFVarName;
			string GrdChgs;
			string PhsNmb;
			string RecNmb;
			string MsgStr = string.Empty;

			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) { return; }

			// Only a status of -1 leads to a save; any other value leaves the method doing
			// nothing.
			if (IsRecordChanged() == -1) 
			{
				using(NorveTor.SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// A job text that does not parse to a nonzero number gives "0" and is refused.
					RecNmb = Text1[0].Text.Str_Num_Val().ToString();
					if (RecNmb == "0")
					{
						MBMessageBox.mbMsgBox("Unable to save the budget. The Job number you entered is not valid.");
						return;
					}
				
					// An existing budget is refused when it is locked, meaning `Check1` is checked
					// and `LckEdt` is 1.
					if (MiddleMan.RecordExists(db, "budget", RecNmb, "recnum")
						&& this.Check1.CheckState == CheckState.Checked && LckEdt == 1)
					{
						int returnStatus = 0;
						MessageStrings.Std_Msg(ZalriRix.MasterBuilder.UserMessages.MessageStrings.MessageType.PHAS_CHANGES_NOT_AVAILABLE_SINCE_LOCKED, ref returnStatus, string.Empty);
						return;
					}
					
					//Check for negative amounts
					if (FormManager.Frm_Vfy_Txt(this) == 0) { return; }
					
					//Empty row at list-end is allowed
					int i;
					// Walks up from the last row that `Fnd_Lst` reports. It clears the final
					// column of each trailing row whose other cells are all blank. For example,
					// with 8 columns, blank rows 6 and 5 lose column 7 and the walk stops at row 4
					// if it has text. Row 0 is never visited.
					for(i = GridManager.Fnd_Lst(Grid1); i > 0; i--)
					{
						var emptyRow = false;
						for (var k = 1; k < Grid1.Cols; k++)
						{
							// The final column is ignored when deciding whether a row has text.
							if (!String.IsNullOrEmpty(Grid1.get_TextMatrix(i, k)) && k < Grid1.Cols - 1)
							{
								emptyRow = true;
								break;
							}
						}

						if (emptyRow)
						{
							break;
						}

						Grid1.set_TextMatrix(i, Grid1.Cols - 1, string.Empty);
					}

					if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0) { return; }
				   
					GrdChgs = "";
					
					// Custom-field data is loaded on first save, keyed by this file and the job
					// number.
					if (_udfMan.UDFData.Count == 0)
					{
						_udfMan.Populate(this.ThsFle, this.Text1[0].Text.Str_Num_Val());
					}

					if (_udfMan.UDFData.Count > 0)
					{
						if (this.customFields != null && this.customFields.Visible)
						{
							this.customFields.Focus();
							if (FormManager.Frm_Vfy_Txt(this.customFields, Text1[0].Text.Str_Num_Val()) == 0) { return; }
							this.Focus();
						}
						else if (!FormManager.IsValidCustomFieldEntries(_udfMan)) 
						{
							UserDefinedFields.DefInstance.HasInvalidEntry = true;
							ShowCustomFieldsScreen(false, true);
							return;
						}
					}



					// When a required custom field is missing, its name is handed either to the
					// visible panel or to the separate custom-fields screen, and the save stops.
					if (!FormManager.HasUDFRequiredFields(_udfMan, Text1[0].Text.Str_Num_Val(), out UDFVarName))
					{
						if (_udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
						{
							this.customFields.MissingTableDotField = UDFVarName;
							this.customFields.Focus();

							this.customFields.SetFocusToMissingRequiredField();
						}
						else
						{
							UserDefinedFields.DefInstance.MissingTableDotField = UDFVarName;
							ShowCustomFieldsScreen(false, true);
						}
						
						return;
					}

				   
					// Stamps the date and user into the fields before the save, so they are
					// written with the record.
					Text1[28].Text = MBDate.CurDte();
					Text1[30].Text = GlobalConstants.CurUsr;

					Text1[0].Enabled = false; //this is a trick to re-enable a control
						
					try
					{
							using(Transaction trans = db.BeginTransaction())
							{
								string rec_guid = string.Empty;
								// `rec_guid` returned here links the grid lines and custom-field
								// data to the saved record.
								DBFunctions.Dbs_Sav_Frm(trans, ref LstRcd, "budget", this, MsgStr, out rec_guid);
								Dsp_Ttl(trans);
								
								PhsNmb = BdgtCombo.Text.Str_Num_Val().ToString();
								// A pending phase change in `ChangePhs` overrides the phase chosen
								// in the combo.
								if (ChangePhs != "") { PhsNmb = ChangePhs; }


								var iList = new Dictionary<string, string> 
									{ 
										{ "_idref", rec_guid }, 
										{ "recnum", RecNmb},
										{ "phsnum", PhsNmb }
									};
								DBFunctions.SaveGrid(trans, "bdglin", Grid1, iList);

								_dropMan.UpdateAttachments(Text1[0].Text.Str_Num_Val(), Text1[0].Text.Str_Num_Val());
								_dropMan.Save(trans);
								_udfMan.UpdateParentRecord(Text1[0].Text.Str_Num_Val());
								_udfMan.Save(trans, rec_guid);
								trans.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException ex)
						{
							Sage.Diagnostics.Log.Exception(ex);
							MessageStrings.ShowSQLErrorMessage(ex.Message);
							return;
						}
					Changes = 0;
					
					_udfMan.Changes = false;
						
					BdgtCombo.Enabled = true;
					ChangePhs = "";
					
				}
			}
		}

		private void Mnu_SavePrint_Click(object sender, EventArgs e)
		{
			// With unsaved changes, Save runs first and printing uses the form's `Modal` flag;
			// otherwise the Print handler runs instead, with its own change prompt.
			if (IsRecordChanged() != 0)
			{
				Mnu_Save.PerformClick();
				if (IsRecordChanged() != 0) { return; }
					
				GlobalConstants.PrtRecNum = "actrec.recnum," + Text1[0].Text;
				GlobalConstants.RptMn1 = 6;
				GlobalConstants.RptMn2 = 1;
				GlobalConstants.RptMn3 = 9;
				FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
			}
			else
			{
				Mnu_Print.PerformClick();
			}
		}

		public void Mnu_SetBudget_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Delegates to the second `Btn_View` button's handler.
			this.Btn_View_Click(Btn_View[1], eventArgs);
		}
	}
}
