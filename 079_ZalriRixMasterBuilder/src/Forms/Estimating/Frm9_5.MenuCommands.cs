/*
 * Implements the estimating form's menu commands: building a proposal by cost code, calculating,
 * deleting an estimate, exiting, toggling view options, managing grid views, and exporting and
 * importing takeoff grid rows with their row tags. The proposal export first clears the job's
 * proposal lines in one transaction, then rebuilds them per phase and cost code in a second
 * transaction, folding in insurance, tax, bond and other adjustment amounts read from ptotkf. Grid
 * export writes the visible rows and can append a "*** RowTags ***" section. Grid import
 * recognizes that same marker and then shifts existing tags before adding the imported ones.
 */
using Microsoft.VisualBasic;
using MsgBoxConstants = Microsoft.VisualBasic.Constants;
using static Microsoft.VisualBasic.Constants;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.SortForms;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.NumberUtilities.NumberFormatHelper;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using System.ServiceModel.PeerResolvers;
using XMLCore.Report;
using NorveTor.SQL.Exceptions;

using ZalriRix.MasterBuilder.Takeoffs;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Button;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_5
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Event Handlers

		/// <summary>
		/// Rebuilds the job's proposal lines from takeoff lines, one row per phase and cost code,
		/// after validation and user confirmation. Returns early with no changes if validation
		/// yields no record number, Vld_Prp_Cst is nonzero, or the user declines the overwrite
		/// warning.
		/// </summary>
		public void Mnu_ByCostCode_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (!hasAccess(eventSender)) { return; }

			string[] cstcde = null;
			string[] lstcst = null;
			decimal[] newcst = null;
			string lstaft = String.Empty;
			string lstbef = String.Empty;
			string cstLst = String.Empty;
			string cstptr = String.Empty;
			string lstRtn = String.Empty;
			string sbacde = String.Empty;
			string btrrec = String.Empty;
			string strlgt = String.Empty;
			string shtphs = String.Empty;
			System.Int32 cstTyc = 0;
            // Running proposal total across all written lines, passed to
            // Proposal_Export_Adjust_Last_Line with the phase (sumprv) and cost code (cumprv) of
            // the last line written.
            decimal ttlprv;
            ttlprv = 0;
            decimal extprc;
            extprc = 0;
            decimal sumprv;
            sumprv = 0;
            decimal cumprv;
            cumprv = 0;
            ExportUtils exputl = null;

            // Vld_Export takes the action text by ref and returns the job record number, or an
            // empty string to abort.
            string expact = "create proposal";
            string recnum = Vld_Export(ref expact, 1, 1, 1, 0);
			if ((recnum.Length == 0)) { return; }
			if (Vld_Prp_Cst(recnum) != 0) { return; }

			if (MBMessageBox.mbMsgBox("Warning: Any existing proposal for this job will be overwritten.\n\nDo you want to continue?", MsgBoxConstants.vbQuestion | MsgBoxConstants.vbYesNo) != MsgBoxConstants.vbYes) { return; }

			this.Cursor = Cursors.WaitCursor;

			string lclSQL = "select * from prplin where recnum = " + recnum;

			using (NorveTor.SQL.Connection localCon = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// Existing proposal lines are removed and committed in their own transaction
					// before the rebuild, so a later failure leaves the job with no proposal lines
					// rather than the old ones.
					using (NorveTor.SQL.Transaction tempTransaction = localCon.BeginTransaction())
					{
						MiddleMan.DeleteRecords(tempTransaction, lclSQL);

						tempTransaction.Commit();
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message, " Unable to delete proposal lines. ");
					this.Cursor = Cursors.Default;
					return;
				}

				// Adjustment arrays are indexed 1 to 3 and slot 0 is unused; adjcde holds the
				// adjustment cost codes, adjtyp their cost types and adjamt their amounts.
				string[] adjcde = new string[4];
				decimal[] adjamt = new decimal[4];
				string[] adjtyp = new string[4];

				// The 13 fields are consumed in this order by the nested loop below, three per
				// pass except the tax pass, which consumes only one.
				string lclREC = "inscde,taxcde,bndcde,instyp,taxtyp,bndtyp,payamt,subamt,bidamt,taxamt,lt1amt,lt2amt,lt3amt";

				string lclSTR = MiddleMan.GetField(localCon, "ptotkf", lclREC, recnum, "recnum");

				Int32 bnddne = 0;
				int index;
				// Passes 1 and 2 fill codes and types; pass 3 sums payamt, subamt and bidamt into
				// adjamt[1]; pass 4 reads only taxamt into adjamt[2], because bnddne blocks the
				// two later iterations; pass 5 sums lt1amt to lt3amt into adjamt[3]. Reading a
				// field in pass 4 on those skipped iterations would shift every later value.
				for (int cstprt = 1; cstprt <= 5; cstprt++)
				{
					for (int hld = 1; hld <= 3; hld++)
					{
						switch (cstprt)
						{
							case 1:
								adjcde[hld] = MBString.Str_Nxt_Str(1, ref lclSTR, "\t");
								break;
							case 2:
								adjtyp[hld] = MBString.Str_Nxt_Str(1, ref lclSTR, "\t");
								break;
							case 3:
								adjamt[1] += MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lclSTR, "\t"));
								break;
							case 4:
								if (bnddne != 0) { break; }
								adjamt[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lclSTR, "\t"));
								bnddne = -1;
								break;
							case 5:
								adjamt[3] += MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lclSTR, "\t"));
								break;
						}
					}
				}

				// Every takeoff bid price is scaled by this multiplier before rounding.
				decimal prpqty = Calc_Proposal_Export_Multiplier();

				try
				{
					using (NorveTor.SQL.Transaction tempTransaction = localCon.BeginTransaction())
					{
						List<RecordDataInfo> recordLst = new List<RecordDataInfo>();
						recordLst.Add(new RecordDataInfo("recnum", recnum));
						recordLst.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
						recordLst.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
						recordLst.Add(new RecordDataInfo("colshw", "1"));
						recordLst.Add(new RecordDataInfo("ntetxt", Text1[3].Text));
						MiddleMan.IsUpdatedRecord(tempTransaction, "propsl", recordLst, recnum, "recnum");

						string levelPrpsl_idnum = MiddleMan.GetField(tempTransaction, "propsl", "_idnum", recnum, "recnum");

						// Items of ptotkfcomb[5] are the phases to export; LinNum restarts for
						// each phase, so linnum counts 1, 2, 3 within a phase.
						for (index = 0; index <= (ptotkfcomb[5].Items.Count - 1); index++)
						{
							lstaft = (MBString.Str_Num_Val(ptotkfcomb[5].Items[index].ToString())).ToString();

							LinNum = 0;
							lstcst = new string[2];
							cstcde = new string[2];

							lclSQL = "select cstcde from tkflin where recnum = " + recnum + " and phsnum = " + lstaft + " order by tkflin.cstcde";
							RowData tempRowData = MiddleMan.ReadData(tempTransaction, lclSQL);
							List<string> fieldData = tempRowData.GetFieldData();
							// Builds a tab-terminated list of distinct cost codes for the phase.
							// Wrapping the list in a leading tab lets whole codes match: with
							// cstLst "100\t200\t", code "200" finds "\t200\t" and is skipped,
							// while "20" does not match.
							foreach (string row in fieldData)
							{
								cstcde = row.ConvertToStringArray();
								if (((cstcde[1].Length > 0) && (("\t" + cstLst).IndexOf("\t" + cstcde[1] + "\t") + 1) == 0))
								{
									cstLst = cstLst + cstcde[1] + "\t";
								}
							}

							exputl = new ExportUtils();
							// Adds the adjustment codes to the list so an adjustment can produce a
							// line even for a code with no takeoff rows.
							cstLst = exputl.InsertSummaryCodes(cstLst, adjcde);
							exputl = null;

							cstcde = new string[7];
							lstcst = new string[2];

							string lclCST = "csttyp,bidprc,extqty,usrdf1,ntetxt,slstax";
							// Consumes cstLst field by field until it is empty, so the list starts
							// empty again for the next phase.
							while ((cstLst.Length > 0))
							{
								// newcst is indexed by cost type 1 to 9, and the SEARCHER_BUFFER
								// slot accumulates the line total written as ttlprp. A fresh array
								// per code keeps totals from carrying over.
								newcst = new decimal[11];
								cstptr = MBString.Str_Nxt_Str(1, ref cstLst, "\t");
								// Codes that are not positive numbers are never queried, so their
								// totals stay zero and no line is written.
								if ((MBString.Str_Num_Val(cstptr) > decimal.Zero))
								{
									lclSQL = "select " + lclCST + " from tkflin where recnum = " + recnum + " and phsnum = " + lstaft + " and cstcde = " + cstptr;

									RowData tempRowData1 = MiddleMan.ReadData(tempTransaction, lclSQL);
									List<string> fieldData1 = tempRowData1.GetFieldData();
									if (fieldData1.Count > 0)
									{
										foreach (string row1 in fieldData1)
										{
											cstcde = row1.ConvertToStringArray();
											cstTyc = (Int32)MBString.Str_Num_Val(cstcde[1]);
											// Extended price is the bid price times the multiplier
											// rounded to 2 places; for example, bidprc 12.345 with
											// multiplier 2 gives 24.69, added under its csttyp and
											// to the line total.
											extprc = MBNumber.Rnd_Num((MBString.Str_Num_Val(cstcde[2]) * prpqty), 2);
											newcst[cstTyc] = newcst[cstTyc] + extprc;
											newcst[SEARCHER_BUFFER] = newcst[SEARCHER_BUFFER] + extprc;
											for (int tmpptr = 1; tmpptr <= 3; tmpptr++)
											{
												// An adjustment applies only when its code matches
												// this cost code and its phase combo (ptotkfcomb 6
												// to 8) matches the current phase. Clearing adjcde
												// afterward makes each adjustment post once.
												if (((adjcde[tmpptr] == cstptr) & (MBString.Str_Num_Val(ptotkfcomb[tmpptr + 5].Text) == MBString.Str_Num_Val(lstaft))))
												{
													cstTyc = (Int32)MBString.Str_Num_Val(adjtyp[tmpptr]);
													newcst[cstTyc] = newcst[cstTyc] + MBString.Str_Num_Val(adjamt[tmpptr].ToString());
													newcst[SEARCHER_BUFFER] = newcst[SEARCHER_BUFFER] + MBString.Str_Num_Val((adjamt[tmpptr].ToString()));
													adjcde[tmpptr] = "";
												}
											}
										}
									}
									else
									{
										// Same adjustment matching as above, for adjustment codes
										// that have no takeoff rows in this phase.
										for (int tmpptr = 1; (tmpptr <= 3); tmpptr++)
										{
											if (((adjcde[tmpptr] == cstptr) & (MBString.Str_Num_Val(ptotkfcomb[tmpptr + 5].Text) == MBString.Str_Num_Val(lstaft))))
											{
												cstTyc = (Int32)MBString.Str_Num_Val(adjtyp[tmpptr]);
												newcst[cstTyc] = newcst[cstTyc] + MBString.Str_Num_Val(adjamt[tmpptr].ToString());
												newcst[SEARCHER_BUFFER] = newcst[SEARCHER_BUFFER] + MBString.Str_Num_Val((adjamt[tmpptr].ToString()));
												adjcde[tmpptr] = "";
											}
										}
									}
								}
								// Only codes with a nonzero total, positive or negative, become
								// proposal lines.
								if (Math.Abs(newcst[SEARCHER_BUFFER]) > decimal.Zero)
								{
									ttlprv += newcst[SEARCHER_BUFFER];
									sumprv = MBString.Str_Num_Val(lstaft);
									cumprv = MBString.Str_Num_Val(cstptr);
									List<RecordDataInfo> exportRecordLst = new List<RecordDataInfo>();

									LinNum++;
									exportRecordLst.Add(new RecordDataInfo("_idref", levelPrpsl_idnum));
									exportRecordLst.Add(new RecordDataInfo("recnum", recnum));
									exportRecordLst.Add(new RecordDataInfo("phsnum", lstaft));
									exportRecordLst.Add(new RecordDataInfo("linnum", LinNum.ToString()));
									exportRecordLst.Add(new RecordDataInfo("itmnum", lstRtn));
									exportRecordLst.Add(new RecordDataInfo("cstcde", cstptr));
									exportRecordLst.Add(new RecordDataInfo("matprp", newcst[1].ToString()));
									exportRecordLst.Add(new RecordDataInfo("labprp", newcst[2].ToString()));
									exportRecordLst.Add(new RecordDataInfo("eqpprp", newcst[3].ToString()));
									exportRecordLst.Add(new RecordDataInfo("subprp", newcst[4].ToString()));
									exportRecordLst.Add(new RecordDataInfo("othprp", newcst[5].ToString()));
									exportRecordLst.Add(new RecordDataInfo("usrcs6", newcst[6].ToString()));
									exportRecordLst.Add(new RecordDataInfo("usrcs7", newcst[7].ToString()));
									exportRecordLst.Add(new RecordDataInfo("usrcs8", newcst[8].ToString()));
									exportRecordLst.Add(new RecordDataInfo("usrcs9", newcst[9].ToString()));
									exportRecordLst.Add(new RecordDataInfo("ttlprp", newcst[SEARCHER_BUFFER].ToString()));
									// A failed insert rolls back the whole rebuild transaction, so
									// no new lines are kept.
									if (MiddleMan.AddNewChildRecord(tempTransaction, "prplin", exportRecordLst) == false)
									{
										tempTransaction.Rollback();
										return;
									}
								}
							}
						}

						// Runs after all phases, using the last written line's phase and code and
						// the grand total, inside the same transaction as the inserts.
						Proposal_Export_Adjust_Last_Line(tempTransaction, true, recnum, sumprv, cumprv, ttlprv);

						List<RecordDataInfo> propslRecordLst = new List<RecordDataInfo>();
						propslRecordLst.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
						propslRecordLst.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
						propslRecordLst.Add(new RecordDataInfo("colshw", "1"));
						propslRecordLst.Add(new RecordDataInfo("ntetxt", Text1[3].Text));
						Dictionary<string, string> where = new Dictionary<string, string>();
						where.Add("recnum", recnum);
						MiddleMan.IsUpdatedRecord(tempTransaction, "propsl", recordLst, where);

						tempTransaction.Commit();
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message);
					this.Cursor = Cursors.Default;
					return;
				}
				this.Cursor = Cursors.Default;

				MBMessageBox.mbMsgBox("Proposal Complete.", MsgBoxConstants.vbOKOnly);
			}
		}

		/// <summary>
		/// Recalculates with CalcTemplate when the form holds a template and with Clc_Tkf
		/// otherwise, then restores the default cursor.
		/// </summary>
		public void Mnu_Calculate_Click(Object eventSender, System.EventArgs eventArgs)
		{
			if (IsTemplate)
			{
				CalcTemplate(true);
			}
			else
			{
				Clc_Tkf();
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Exports change orders per job; the phase menu below passes true instead.
		/// </summary>
		public void mnu_COJob_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (!hasAccess(eventSender)) { return; }

			ExportChangeOrders(false);
		}

		/// <summary>
		/// Opens help for this form's HelpContextID and disposes the help manager afterward.
		/// </summary>
		public void mnu_Context_Click(Object eventSender, System.EventArgs eventArgs)
		{
            using (var helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(this.HelpContextID);
            }
	    }

		public void mnu_COPhase_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (!hasAccess(eventSender)) { return; }

			ExportChangeOrders(true);
		}

		/// <summary>
		/// Deletes the estimate for the job number in Text1[0] after a rights check and
		/// confirmation.
		/// </summary>
		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}

			string strchk = Text1[0].Text;
			if ((strchk.Length == 0))
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.", MsgBoxConstants.vbOKOnly);
				return;
			}
			else
			{
				if (MBMessageBox.mbMsgBox("Warning: You have chosen to delete this estimate.\n\nDo you want to continue?", MsgBoxConstants.vbQuestion | MsgBoxConstants.vbYesNo) == MsgBoxConstants.vbYes)
				{
					using (NorveTor.SQL.Connection localCon = DatabaseConnection.singleton.Database.CreateConnection())
					{
						try
						{
							using (NorveTor.SQL.Transaction tempTransaction = localCon.BeginTransaction())
							{
								// Global variables and takeoff lines for the job go first, then
								// attachments, all in one transaction with the ptotkf header row.
								MiddleMan.DeleteRecords(tempTransaction, "Select * from glbvar where recnum = " + MBString.Str_Num_Val(Text1[0].Text));
								MiddleMan.DeleteRecords(tempTransaction, "Select * from tkflin where recnum = " + MBString.Str_Num_Val(Text1[0].Text));

								_dropMan.UpdateAttachments(MBString.Str_Num_Val(GlobalConstants.TkfJob), MBString.Str_Num_Val(GlobalConstants.TkfJob));
								_dropMan.DeleteAttachments(tempTransaction);

								// The transaction is committed only when the ptotkf delete reports
								// success.
								if (DBFunctions.Dbs_Del_Rcd(tempTransaction, "ptotkf", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", 0))
								{
									tempTransaction.Commit();
								}
								
								isDelete = true;
							}
						}
						catch (SQLException e)
						{
							MessageStrings.ShowSQLErrorMessage(e.Message);
							return;
						}
					}
				}
			}
            // Reached after a confirmed delete and also when the user declines the warning, so the
            // form is reset to a new record in both cases; it is skipped on an SQL error or a
            // missing job number.
            Mnu_New_Click(Mnu_New, eventArgs);
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Cancel keeps the form open; Yes saves and stays open if changes remain after the
			// save; any other answer closes without saving.
			switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case MsgBoxResult.Cancel:
					return;
				case MsgBoxResult.Yes:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if ((IsRecordChanged() != 0))
					{
						return;
					}
                    break;
			}
			this.Close();
        }

		/// <summary>
		/// Toggles the menu check and persists the menu options.
		/// </summary>
		public void mnu_Find_Zero_Click(Object eventSender, System.EventArgs eventArgs)
		{
			mnu_Find_Zero.Checked = ! mnu_Find_Zero.Checked;
			Sav_Mnu_Opt();
		}

		/// <summary>
		/// Puts focus on column 1 of the takeoff grid before Short_Cut; the part menu below uses
		/// column 3.
		/// </summary>
		public void Mnu_GoToAssembly_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(Grid6);
			Grid6.Col = 1;
			Short_Cut();
		}

		public void Mnu_GoToPart_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(Grid6);
			Grid6.Col = 3;
			Short_Cut();
		}

		/// <summary>
		/// Exports the grid from row 1 to the last used row and from column 1 through the
		/// tkflin.expnte column to a .Takeoff_Grid file. Row tags are appended only when qualifying
		/// tags exist and the user agrees.
		/// </summary>
		public void Mnu_Grid_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (!hasAccess(eventSender)) { return; }

			string strdat = String.Empty;
			string strhed = String.Empty;
			string CommonDialog1_FileName = FileIO.Fil_Fle_Nme_SaveFileDialog(strdat, " Takeoff_Grid (*.Takeoff_Grid)|*.Takeoff_grid", PathHelper.CompanyDataFolderUNC, "Save File", "*.Takeoff_Grid");
			if (CommonDialog1_FileName.Length > 0)
			{
				int iCol = GridManager.GetColumnNumberOfField(Grid6, "tkflin.expnte");
				strdat = GridManager.Grd_Get(Grid6, 1, GridManager.Fnd_Lst(Grid6), 1, iCol);
				if (TagsExistInGrid() && MBMessageBox.mbMsgBox("Do you want to include the row tags in the export file?", MsgBoxConstants.vbYesNo) == MsgBoxConstants.vbYes)
					strdat += CreateRowTagString(false);
				FileIO.WriteData(CommonDialog1_FileName, strdat);
			}
		}

		/// <summary>
		/// True when at least one tag passes IncludeThisTag for a grid export, which limits it to
		/// the current bid item and phase.
		/// </summary>
		bool TagsExistInGrid()
		{
			foreach (TaggedRow r in taggedRows)
			{
				if (IncludeThisTag(r, false))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Starts with the marker line that Mnu_ImpGrid_Click searches for, followed by each
		/// qualifying tag's export text.
		/// </summary>
		string CreateRowTagString(bool isTakeoff)
		{
			string txt = "*** RowTags ***\r\n";
			foreach (TaggedRow tr in taggedRows)
			{
				if (IncludeThisTag(tr, isTakeoff))
					txt += tr.MakeExportClipString(isTakeoff);
			}
			return txt;
		}

		/// <summary>
		/// Deleted tags are never included; for a takeoff export every other tag is, while for a
		/// grid export the tag must belong to LstItm and LstPhs.
		/// </summary>
		bool IncludeThisTag(TaggedRow tag, bool isTakeoff)
		{
			// tagrecord with blank text and an externalsourceguid is just a file association container
			if (string.IsNullOrEmpty(tag.Note) && !string.IsNullOrEmpty(tag.ExternalSourceGUID))
				return false;

			if (!tag.IsDeleted)
			{
				if (isTakeoff)
					return true;
				return (tag.BidItem == LstItm && tag.Phase == LstPhs);
			}
			return false;
		}

		/// <summary>
		/// Menu positions 0 to 3 select add, edit, delete and restore-defaults view actions.
		/// </summary>
		public void mnu_GridView_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			using (Connection localCon = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string _sLst = String.Empty;
				// For the first two actions, the view editor gets the mode (position plus 1) and
				// the header list with the ArwCol and LckCol titles replaced by "Arrow" and "Line
				// Lock".
				if ((Array.IndexOf(mnu_GridView, eventSender) < 2))
				{
					GrdVewMde = Array.IndexOf(mnu_GridView, eventSender) + 1;
					_sLst = GridManager.Grd_View_Hdr(Grid6);
					_sLst = MBString.Str_Mid_Rpc(ArwCol, _sLst, "Arrow", vbTab);
					_sLst = MBString.Str_Mid_Rpc(LckCol, _sLst, "Line Lock", vbTab);
					GridView.DefInstance.EdtOpt = GrdVewMde;
					GridView.DefInstance.ColLst = _sLst;
				}

				switch (Array.IndexOf(mnu_GridView, eventSender))
				{
					case 0: 
						GridView.DefInstance.ViewGrid = Grid6;
						FormManager.Frm_Shw_Frm(GridView.DefInstance, 1);
						break;
					case 1:
						if ((cmb_View.SelectedIndex > 0))
						{
							GridView.DefInstance.ViewGrid = Grid6;
							GridView.DefInstance.Text1.Text = cmb_View.Text;
							FormManager.Frm_Shw_Frm(GridView.DefInstance, 1);
						}
						else
						{
							if ((cmb_View.SelectedIndex == 0))
							{
								MBMessageBox.mbMsgBox("You cannot edit the 'All' view.");
							}
							else
							{
								MBMessageBox.mbMsgBox("There is no view currently selected to edit.");
							}
						}
						break;
					case 2:
						// The first two list entries cannot be deleted; index 0 is the 'All' view.
						if((cmb_View.SelectedIndex > 1))
						{
							if((MBMessageBox.mbMsgBox("Do you want to delete the current grid view?", MsgBoxConstants.vbYesNo) == MsgBoxConstants.vbYes))
							{
								GridManager.Grd_View_Del(localCon, Grid6, cmb_View, GrdVew);
								GridManager.Grd_View_Get(localCon, Grid6, cmb_View, ref GrdVew);
								Set_View_Default();
							}
						}
						else
						{
							if ((cmb_View.SelectedIndex == 0))
							{
								MBMessageBox.mbMsgBox("You cannot delete the 'All' view.");
							}
							else
							{
								MBMessageBox.mbMsgBox("There is no view currently selected to delete.");
							}
						}
						break;
					case 3:
						if((MBMessageBox.mbMsgBox("Restoring defaults will remove all additions and modifications to the grid views that are currently listed.\n\nDo you want to continue?", MsgBoxConstants.vbYesNo) == MsgBoxConstants.vbYes))
						{
						    using (NorveTor.SQL.Connection tempCon = DatabaseConnection.singleton.Database.CreateConnection())
						    {
							    try
							    {
								    using (NorveTor.SQL.Transaction tempTransaction = tempCon.BeginTransaction())
								    {
									    // Removes every grdvew record keyed by this form name,
									    // "grid6" and the current user, upper-cased and padded to
									    // 150 characters, then reloads the view list and selects
									    // the first entry.
									    if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(tempTransaction, "grdvew", MBString.Str_Pad_Wrd((this.Name + "grid6" + GlobalConstants.CurUsr).ToUpper(), 150), "vewnme", -1))
										{
											tempTransaction.Commit();
										}
								    }
							    }
								catch (SQLException e)
								{
									MessageStrings.ShowSQLErrorMessage(e.Message);
									return;
								}
						    }
						    GridManager.Grd_View_Get(localCon, Grid6, cmb_View, ref GrdVew);
							MBMessageBox.mbMsgBox("The system's default views have been restored.");
							cmb_View.SelectedIndex = 0;
						}
							break;
				}
			}
		}

		/// <summary>
		/// Shared handler for the hide-parts menu item: toggles it, reapplies the grid arrow
		/// filtering with both the assembly and parts flags, resets grid properties and saves the
		/// options.
		/// </summary>
		public void onMenuHideParts(System.Object eventSender, System.EventArgs eventArgs)
		{
            ToolStripMenuItem hideMenuItem = ((ToolStripMenuItem)eventSender);
			hideMenuItem.Checked = ! hideMenuItem.Checked;
			GridManager.Grd_Arw(Grid6, ArwCol, Mnu_HideAssembly.Checked, hideMenuItem.Checked, -1);
			GridManager.Grd_Prop_Reset(Grid6, Text6, Btn_Gtx[2]);
			Sav_Mnu_Opt();
		}

		/// <summary>
		/// Showing totals makes Grid4 visible again only when tab 2 is selected, while hiding
		/// removes both grids; the resize call then relays out the form.
		/// </summary>
		public void Mnu_HideTotals_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Mnu_HideTotals.Checked)
			{
				Mnu_HideTotals.Checked = false;
				if ((Convert.ToInt32(SSTab1.SelectedIndex) == 2))
				{
					Grid4.Visible = true;
				}
				Grid2.Visible = true;
			}
			else
			{
				Mnu_HideTotals.Checked = true;
				Grid2.Visible = false;
				Grid4.Visible = false;
			}

			Frm9_5_Resize(this, eventArgs);
		}

		/// <summary>
		/// Inserts rows from a file at the current grid row. A job must be valid first unless this
		/// is a template.
		/// </summary>
		public void Mnu_ImpGrid_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string lliNbr = String.Empty;
			string lliDsc = String.Empty;
			System.Int32 clmns = 0;
			string rwdCol = String.Empty;
			string whlCol = String.Empty;
			string nvlCol = String.Empty;
			int rowTagBeginIndex = 0;

			if (!IsTemplate)
			{
				if (!FormManager.Frm_Vld_Rcd(Text1[0])) { return; }
			}

			// Saves the rows from the current row to the end so they can be written back after the
			// imported text, which pushes the existing rows down.
			string shftrw = GridManager.Grd_Get(Grid6, Grid6.Row, Grid6.Rows - 1, 1, Grid6.Cols - 1);
			string CommonDialog1_FileName = FileIO.Fil_Fle_Nme_OpenFileDialog("", " Takeoff Grid (*.Takeoff_Grid)|*.Takeoff_Grid", PathHelper.CompanyDataFolderUNC, "Open File", "");
			Grid6.Refresh();
			System.Text.StringBuilder result;
			result = new System.Text.StringBuilder();
			result.Append("");
			if (CommonDialog1_FileName.Length > 0)
			{
				Cursor = Cursors.WaitCursor;
				// A .grd file sets clmns to -1, so each line is rebuilt into the current column
				// layout; any other file's lines are appended as they are, each ending with "\r".
				if ((CommonDialog1_FileName.Substring(CommonDialog1_FileName.Length - Math.Min(CommonDialog1_FileName.Length, 4)).ToLower()) == ".grd")
				{
					clmns = -1;
				}
				List<string> importData = FileIO.ReadData(CommonDialog1_FileName);
				String line;
				for (int i = 0; i < importData.Count; i++)
				{
					line = importData[i];
					if (line == "*** RowTags ***")
					{
						// i is incremented before the break, so rowTagBeginIndex points at the
						// first tag line; it stays 0 when no marker is found.
						rowTagBeginIndex = ++i;
						break;
					}
					else if ((clmns == 0))
					{
						result.Append(line + "\r");
					}
					else
					{
						lliNbr = MBString.Str_Nxt_Str(1, ref line, vbTab);
						lliDsc = MBString.Str_Nxt_Str(1, ref line, vbTab);
						// A value of "1" in the second field writes a space into the following
						// column, and any other value leaves that column empty.
						if ((lliDsc == "1"))
						{
							lliNbr += "\t ";
						}
						else
						{
							lliNbr += "\t";
						}
						lliNbr += "\t" + MBString.Str_Rtn_Str(2, ref line, vbTab);
						lliNbr += "\t";
						lliNbr += "\t" + MBString.Str_Rtn_Str(3, ref line, vbTab);
						lliNbr += "\t";
						lliNbr += "\t" + MBString.Str_Rtn_Str(3, ref line, vbTab);
						lliNbr += "\t\t";
						lliNbr += "\t" + MBString.Str_Nxt_Str(1, ref line, vbTab) + "\t";
						lliNbr += "\t" + MBString.Str_Nxt_Str(1, ref line, vbTab) + "\t";
						lliNbr += "\t" + MBString.Str_Nxt_Str(1, ref line, vbTab);

						// Paired source fields are joined as "a - b" in one column, or the column
						// is left empty when the first field is blank.
						rwdCol = MBString.Str_Nxt_Str(1, ref line, vbTab);
						whlCol = MBString.Str_Nxt_Str(1, ref line, vbTab);
						if ((rwdCol.Length > 0))
						{
							lliNbr += "\t" + rwdCol + " - " + whlCol;
						}
						else
						{
							lliNbr += "\t";
						}
						rwdCol = MBString.Str_Nxt_Str(1, ref line, vbTab);
						nvlCol = MBString.Str_Nxt_Str(1, ref line, vbTab);
						if ((rwdCol.Length > 0))
						{
							lliNbr += "\t" + rwdCol + " - " + nvlCol;
						}
						else
						{
							lliNbr += "\t";
						}

						lliNbr += "\t" + MBString.Str_Rtn_Str(2, ref line, vbTab);
						result.Append(lliNbr + "\r");
					}
				}
				// Comparing the last used row before and after the insert gives the number of
				// imported rows, which CreateRowTags uses to shift existing tags.
				int gridCount = GridManager.Fnd_Lst(Grid6);
				GridManager.Grd_Put(Grid6, Grid6.Row, Grid6.Rows - 1, 1, Grid6.Cols - 1, result.ToString() + shftrw);
				
				int importCount = GridManager.Fnd_Lst(Grid6);

				GridManager.Grd_Arw(Grid6, ArwCol, false, false);

				if (rowTagBeginIndex > 0 && !IsTemplate)
				{
					if (MBMessageBox.mbMsgBox("Do you want to include the row tags?", MsgBoxConstants.vbYesNo) == MsgBoxConstants.vbYes)
					{
						CreateRowTags(importData, rowTagBeginIndex, importCount - gridCount);
					}
					else
					{
						// Declining still calls CreateRowTags with an empty list, so tags below
						// the insert point are shifted without new tags being added.
						CreateRowTags(new List<string>(), rowTagBeginIndex, importCount - gridCount);
					}
				}
				Sav_Grd(LstItm.ToString(), LstPhs.ToString());
				Changes = -1;
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Starts reading at index i and stops at the first blank line or the end of importData.
		/// Existing tags are shifted before the imported ones are added.
		/// </summary>
		void CreateRowTags(List<String> importData, int i, int insertCount)
		{
			int tagGridRow = 0;
			// first we need to deal with inserting a new row, this messes up indexing of obecjets that depend on the row number mapping to the
			// grid row, so we are going to adjust rows that are below this row
			UpdateRowTagsAfterGridMod(Grid6.Row, insertCount, true);
			for (; i < importData.Count; i++)
			{
				if (string.IsNullOrEmpty(importData[i]))
					break;
				string line = importData[i];
				// Item number is the first field
				int itemNum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref line, vbTab));
				// note is in quotes
				string note = MBString.Str_Nxt_Stx(ref line, "\r");
				// Item numbers are 1-based relative to the insert row; for example, item 1
				// imported at grid row 5 tags row 5 and item 3 tags row 7.
				tagGridRow = itemNum + Grid6.Row - 1;
				// Each tag takes its row's column 4 text and the current item and phase, and the
				// grid indicators are refreshed after every tag is added.
				taggedRows.Add(new TaggedRow(tagGridRow, LstItm, LstPhs, Grid6.get_TextMatrix(tagGridRow, 4), note, string.Empty));
				UpdateGridRowTagIndicators();
			}
		}
		#endregion  
    }
}
