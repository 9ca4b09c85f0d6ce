/*
 * Menu handlers for a job budget form that use the job number typed in Text1[0] to work on the
 * BdgLin budget lines and on Grid1. The cost-code recap sums budget lines per cost code and adds a
 * grand-total row. It stores the tab- and carriage-return-delimited text in GlobalConstants
 * fields, then opens "GridForm", so those fields must be set before Frm_Shw_Frm is called. Budget
 * export writes a marker-delimited text file grouped by phase, and grid export writes the visible
 * grid rows. The HCSS import pastes a comma-separated file into Grid1. Delete runs its steps in
 * one transaction and commits only when the final record delete reports success.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_2 : VbxForm
	{
		/// <summary>
		/// Builds one recap line per cost code for the current job, plus a totals line, and shows
		/// them in the shared grid dialog.
		/// </summary>
		public void Mnu_CostCdeRecap_Click(Object eventSender, EventArgs eventArgs)
		{
			// A menu item without a Tag skips the security check and the recap runs.
			if (((ToolStripMenuItem) eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) eventSender).Tag.ToString()))
				{
					return;
				}
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				StringBuilder message = new StringBuilder();
				message.Append(String.Empty);
				string sDsc = String.Empty;
				string sRat = String.Empty;
				decimal dRat = 0;
				string sAmt = String.Empty;
				decimal tAmt = 0;
				decimal pAmt = 0;
				decimal gp3 = 0;
				decimal gp4 = 0;
				decimal gp5 = 0;
				decimal gp6 = 0;
				decimal gp7 = 0;
				decimal gp8 = 0;
				decimal gp9 = 0;
				decimal gp10 = 0;
				decimal gp11 = 0;
				decimal gp12 = 0;
				decimal gp13 = 0;
				decimal gp14 = 0;
				decimal gp15 = 0;
				decimal gp16 = 0;
				decimal gp17 = 0;
				decimal gp18 = 0;
				decimal gp19 = 0;
				decimal gp20 = 0;
				decimal hp9 = 0;
				decimal hp10 = 0;
				decimal hp11 = 0;
				decimal gt3 = 0;
				decimal gt4 = 0;
				decimal gt5 = 0;
				decimal gt6 = 0;
				decimal gt7 = 0;
				decimal gt8 = 0;
				decimal gt9 = 0;
				decimal gt10 = 0;
				decimal gt11 = 0;
				decimal gt12 = 0;
				decimal gt13 = 0;
				decimal gt14 = 0;
				decimal gt15 = 0;
				decimal gt16 = 0;
				decimal gt17 = 0;
				decimal gt18 = 0;
				decimal gt19 = 0;
				decimal gt20 = 0;
				decimal gt21 = 0;
				decimal gt22 = 0;
				decimal gt23 = 0;
				decimal gt24 = 0;
				decimal ht = 0;
				decimal pt = 0;
				string sqlSelect = String.Empty;
				decimal phaseNumber = 0;
				string format = "###,###,###,###,##0.00";
				// phaseNumber is the numeric value of Text1[0] and filters BdgLin by RecNum. The
				// cstcde > 0 filter and the ordering by cstcde make each code's rows contiguous
				// and positive, which the grouping loop below relies on.
				phaseNumber = MBString.Str_Num_Val(Text1[0].Text);
				sqlSelect = "Select cstcde,hrsbdg,matbdg,labbdg,eqpbdg,subbdg,othbdg,usrcs6,usrcs7,usrcs8,usrcs9,ttlbdg,estunt,untcst,hrsorg,matorg,laborg,eqporg,suborg,othorg,cs6org,cs7org,cs8org,cs9org,ttlorg,euntor,ucstor From BdgLin Where RecNum = " + phaseNumber + " And cstcde > 0 Order By cstcde";
				string[] arr = new string[28];
				RowData rowData = connection.ReadData(sqlSelect);
				List<string> recs = rowData.GetFieldData();
				int index = 0;
				// Each pass of this outer loop handles one cost-code group. The inner loop leaves
				// index on the first row of the next code.
				while (index < recs.Count)
				{
					// Indexing is 1-based here: arr[1] is cstcde, the first selected column, and
					// arr[2] through arr[27] follow the select list in order.
					arr = MBString.ConvertToStringArray(recs[index]);
					// Per-group accumulators are reset here, so each recap line holds only its own
					// code's sums.
					pAmt = 0;
					pt = 0;
					ht = 0;
					gp3 = 0;
					gp4 = 0;
					gp5 = 0;
					gp6 = 0;
					gp7 = 0;
					gp8 = 0;
					gp9 = 0;
					gp10 = 0;
					gp11 = 0;
					gp12 = 0;
					gp13 = 0;
					gp14 = 0;
					gp15 = 0;
					gp16 = 0;
					gp17 = 0;
					gp18 = 0;
					gp19 = 0;
					gp20 = 0;
					hp9 = 0;
					hp10 = 0;
					hp11 = 0;
					dRat = 0;
					tAmt = 0;
					decimal costCode = MBString.Str_Num_Val(arr[1]);
					decimal rcn = costCode;
					// Rows are summed while they share the cost code. For example, two rows for
					// code 100 with hrsbdg 5 and 3 give one line for code 100 showing 8.00 in the
					// first amount column.
					while (index < recs.Count && costCode == rcn)
					{
						pAmt += MBString.Str_Num_Val(arr[2]);
						pt += MBString.Str_Num_Val(arr[3]);
						ht += MBString.Str_Num_Val(arr[4]);
						gp3 += MBString.Str_Num_Val(arr[5]);
						gp4 += MBString.Str_Num_Val(arr[6]);
						gp5 += MBString.Str_Num_Val(arr[7]);
						gp6 += MBString.Str_Num_Val(arr[8]);
						gp7 += MBString.Str_Num_Val(arr[9]);
						gp8 += MBString.Str_Num_Val(arr[10]);
						gp9 += MBString.Str_Num_Val(arr[11]);
						gp10 += MBString.Str_Num_Val(arr[12]);
						gp11 += MBString.Str_Num_Val(arr[13]);
						// arr[14] (untcst) is not summed. Its place in the output line is taken by
						// the ratio sRat, which is computed from the summed arr[12] and arr[13].
						gp12 += MBString.Str_Num_Val(arr[15]);
						gp13 += MBString.Str_Num_Val(arr[16]);
						gp14 += MBString.Str_Num_Val(arr[17]);
						gp15 += MBString.Str_Num_Val(arr[18]);
						gp16 += MBString.Str_Num_Val(arr[19]);
						gp17 += MBString.Str_Num_Val(arr[20]);
						gp18 += MBString.Str_Num_Val(arr[21]);
						gp19 += MBString.Str_Num_Val(arr[22]);
						gp20 += MBString.Str_Num_Val(arr[23]);
						hp9 += MBString.Str_Num_Val(arr[24]);
						hp10 += MBString.Str_Num_Val(arr[25]);
						hp11 += MBString.Str_Num_Val(arr[26]);
						index++;
						if (index < recs.Count)
						{
							arr = MBString.ConvertToStringArray(recs[index]);
							rcn = MBString.Str_Num_Val(arr[1]);
						}
						else
						{
							// -1 cannot match a code, because the query keeps only cstcde > 0, so
							// the inner loop ends after the last row.
							rcn = -1;
						}
					}
					// Grand totals take every group sum except gp11 and hp11, whose columns stay
					// blank in the totals line.
					gt3 += pAmt;
					gt4 += pt;
					gt5 += ht;
					gt6 += gp3;
					gt7 += gp4;
					gt8 += gp5;
					gt9 += gp6;
					gt10 += gp7;
					gt11 += gp8;
					gt12 += gp9;
					gt13 += gp10;
					gt14 += gp12;
					gt15 += gp13;
					gt16 += gp14;
					gt17 += gp15;
					gt18 += gp16;
					gt19 += gp17;
					gt20 += gp18;
					gt21 += gp19;
					gt22 += gp20;
					gt23 += hp9;
					gt24 += hp10;
					// A divisor of zero or less leaves the ratio at 0, shown as "0.0000".
					// Otherwise, sums of 1000 and 8 give 125.0000.
					if (gp11 > 0)
					{
						dRat = gp10 / gp11;
					}
					sRat = dRat.ToString("##,###,##0.0000");
					if (hp11 > 0)
					{
						tAmt = hp10 / hp11;
					}
					sAmt = tAmt.ToString("##,###,##0.0000");
					// The code's description is read with a separate query for each cost code.
					sDsc = MiddleMan.GetField(connection, "cstcde", "cdenme", costCode.ToString(), "recnum");
					// Each recap line holds 27 tab-separated columns: code and description, 11
					// amounts, gp11, the ratio, 9 amounts, hp9 to hp11, and the second ratio,
					// ended by "\r".
					message.Append(costCode.ToString() + " - " + sDsc + "\t");
					message.Append(pAmt.ToString(format) + "\t");
					message.Append(pt.ToString(format) + "\t");
					message.Append(ht.ToString(format) + "\t");
					message.Append(gp3.ToString(format) + "\t");
					message.Append(gp4.ToString(format) + "\t");
					message.Append(gp5.ToString(format) + "\t");
					message.Append(gp6.ToString(format) + "\t");
					message.Append(gp7.ToString(format) + "\t");
					message.Append(gp8.ToString(format) + "\t");
					message.Append(gp9.ToString(format) + "\t");
					message.Append(gp10.ToString(format) + "\t");
					message.Append(gp11.ToString(format) + "\t");
					message.Append(sRat + "\t");
					message.Append(gp12.ToString(format) + "\t");
					message.Append(gp13.ToString(format) + "\t");
					message.Append(gp14.ToString(format) + "\t");
					message.Append(gp15.ToString(format) + "\t");
					message.Append(gp16.ToString(format) + "\t");
					message.Append(gp17.ToString(format) + "\t");
					message.Append(gp18.ToString(format) + "\t");
					message.Append(gp19.ToString(format) + "\t");
					message.Append(gp20.ToString(format) + "\t");
					message.Append(hp9.ToString(format) + "\t");
					message.Append(hp10.ToString(format) + "\t");
					message.Append(hp11.ToString(format) + "\t");
					message.Append(sAmt + "\r");
				}
				// The text is non-empty only when at least one budget line was read, so an empty
				// job gets no totals line.
				if (message.ToString() != "")
				{
					// The leading tab leaves the code column of the totals line blank.
					message.Append("\t");
					message.Append(gt3.ToString(format) + "\t");
					message.Append(gt4.ToString(format) + "\t");
					message.Append(gt5.ToString(format) + "\t");
					message.Append(gt6.ToString(format) + "\t");
					message.Append(gt7.ToString(format) + "\t");
					message.Append(gt8.ToString(format) + "\t");
					message.Append(gt9.ToString(format) + "\t");
					message.Append(gt10.ToString(format) + "\t");
					message.Append(gt11.ToString(format) + "\t");
					message.Append(gt12.ToString(format) + "\t");
					message.Append(gt13.ToString(format) + "\t");
					// These two empty cells sit under the gp11 and sRat columns, keeping the
					// totals aligned with the lines above.
					message.Append("\t");
					message.Append("\t");
					message.Append(gt14.ToString(format) + "\t");
					message.Append(gt15.ToString(format) + "\t");
					message.Append(gt16.ToString(format) + "\t");
					message.Append(gt17.ToString(format) + "\t");
					message.Append(gt18.ToString(format) + "\t");
					message.Append(gt19.ToString(format) + "\t");
					message.Append(gt20.ToString(format) + "\t");
					message.Append(gt21.ToString(format) + "\t");
					message.Append(gt22.ToString(format) + "\t");
					message.Append(gt23.ToString(format) + "\t");
					message.Append(gt24.ToString(format) + "\t");
					// This blank cell falls under hp11, and the row ends with an empty cell under
					// the second ratio.
					message.Append("\t");
					message.Append("\r");
				}
				// GridForm reads these shared fields, so they must be filled before it is shown.
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.DlgDta = message.ToString();
				GlobalConstants.DlgTtl = "Budget Recap";
				GlobalConstants.DlgTag = "bdglin.cstcde,bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg,bdglin.estunt,bdglin.untcst,bdglin.hrsorg,bdglin.matorg,bdglin.laborg,bdglin.eqporg,bdglin.suborg,bdglin.othorg,bdglin.cs6org,bdglin.cs7org,bdglin.cs8org,bdglin.cs9org,bdglin.ttlorg,bdglin.euntor,bdglin.ucstor";
				// Captions come from Grid1's header row for columns 1–12, 14–15 and 18–30, which
				// gives 27 captions after "Row", one per recap column.
				GlobalConstants.DlgFmt = "Row   |<" + Grid1.get_TextMatrix(0, 1) + "|>" + Grid1.get_TextMatrix(0, 2) + "|>" + Grid1.get_TextMatrix(0, 3) + "|>" + Grid1.get_TextMatrix(0, 4) + "|>" + Grid1.get_TextMatrix(0, 5) + "|>" + Grid1.get_TextMatrix(0, 6) + "|>" + Grid1.get_TextMatrix(0, 7) + "|>" + Grid1.get_TextMatrix(0, 8) + "|>" + Grid1.get_TextMatrix(0, 9) + "|>" + Grid1.get_TextMatrix(0, 10) + "|>" + Grid1.get_TextMatrix(0, 11) + "|>" + Grid1.get_TextMatrix(0, 12) + "|>" + Grid1.get_TextMatrix(0, 14) + "|>" + Grid1.get_TextMatrix(0, 15) + "|>" + Grid1.get_TextMatrix(0, 18) + "|>" + Grid1.get_TextMatrix(0, 19) + "|>" + Grid1.get_TextMatrix(0, 20) + "|>" + Grid1.get_TextMatrix(0, 21) + "|>" + Grid1.get_TextMatrix(0, 22) + "|>" + Grid1.get_TextMatrix(0, 23) + "|>" + Grid1.get_TextMatrix(0, 24) + "|>" + Grid1.get_TextMatrix(0, 25) + "|>" + Grid1.get_TextMatrix(0, 26) + "|>" + Grid1.get_TextMatrix(0, 27) + "|>" + Grid1.get_TextMatrix(0, 28) + "|>" + Grid1.get_TextMatrix(0, 29) + "|>" + Grid1.get_TextMatrix(0, 30);
				GlobalConstants.DlgTxt = "";
				GlobalConstants.AllowGridSortOnGroupedGrid = true;
				// There is one "\r" per cost-code line plus one for the totals line, so
				// subtracting 1 gives the number of cost-code lines. With no data the text is
				// empty and the value is -1.
				GlobalConstants.RowCountBeforeGroup = (MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1);
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}
		/// <summary>
		/// Shows how many records ThsFle holds.
		/// </summary>
		public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int count = 0;
				count = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
				MBMessageBox.mbMsgBox(count + " records found.");
			}
		}
		/// <summary>
		/// Deletes the current job's budget lines, attachments and main record together, after
		/// rights and confirmation checks.
		/// </summary>
		public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
		{
			int iRc = 0;
			string sDta = String.Empty;
			string rec = String.Empty;
			string op = String.Empty;
			// The called method shows its own message when the user lacks delete rights, and the
			// handler stops.
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}
			op = FormManager.Frm_Cpy_Txt(this);
			rec = MBString.Str_Num_Val(Text1[0].Text).ToString();
			if (DBFunctions.Dbs_Cnf_Del())
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						// All deletes share one transaction. If Dbs_Del_Rcd returns false, Commit
						// is never called before the transaction is disposed.
						using (Transaction transaction = connection.BeginTransaction())
						{
							sDta = "Select recnum from bdglin Where recnum = " + rec;
							MiddleMan.DeleteRecords(transaction, sDta);
							// The owner is updated before the attachments are deleted in the same
							// transaction.
							this._dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
							this._dropMan.DeleteAttachments(transaction);
							if (DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, rec, "recnum", iRc))
							{
								// Only after commit is the form reset through the New handler.
								transaction.Commit();
								Mnu_New_Click(Mnu_New, eventArgs);
							}
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException ex)
					{
						// Only SQL exceptions are caught and reported here. Any other exception
						// leaves the handler.
						Sage.Diagnostics.Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
					}
				}
			}
		}
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			int responseCode = 0;
			responseCode = FormManager.Frm_Ext_Msg(IsRecordChanged());
			// The codes follow message-box results: 2 is cancel, 6 is yes. Any other result falls
			// through and the form closes.
			switch (responseCode)
			{
				case 2 :  //cancel 
					return;

				case 6 :  //yes 
					Mnu_Save_Click(Mnu_Save, eventArgs);
					// If the save left changes pending, the form stays open and nothing is lost.
					if (IsRecordChanged() != 0)
					{
						return ;
					}
					break;
			}
			Close();
		}
		/// <summary>
		/// Writes the saved budget for the job to a .BUDGET text file, grouped by phase.
		/// </summary>
		public void Mnu_ExportBudget_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem) eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) eventSender).Tag.ToString()))
				{
					return;
				}
			}
			StringBuilder message = new StringBuilder();
			message.Append(String.Empty);
			decimal costCode = 0;
			decimal phase = 0;
			string phaseName = String.Empty;
			decimal jobNumber = 0;
			string sqlSelect = String.Empty;
			string fieldsToSelect = String.Empty;
			try
			{
				int changeFlag = 0;
				// Check if changes have been made that need to be saved first 
				changeFlag = IsRecordChanged();
				// Unsaved edits are refused because the export reads BdgLin from the database, not
				// from the grid.
				if (changeFlag != 0)
				{
					MBMessageBox.mbMsgBox("Changes need to be saved in order to export budget with phases!");
					return ;
				}
				jobNumber = MBString.Str_Num_Val(Text1[0].Text);
				if (jobNumber == 0)
				{
					MBMessageBox.mbMsgBox("A valid job# is required to export a budget with phases!");
					return ;
				}
				// An empty path means the dialog was cancelled, and nothing is written.
				string sFle = FileIO.Fil_Fle_Nme_SaveFileDialog("*.Budget", " Budget (*.Budget)|*.Budget", PathHelper.CompanyDataFolderUNC, "Export Budget File ", "*.Budget");
				System.Windows.Forms.Application.DoEvents();
				if (sFle.Length > 0)
				{
					Cursor.Current = Cursors.WaitCursor;
					// With 1-based rows, arr[1] is phsnum, arr[2] is cstcde and arr[3] to arr[18]
					// are the columns written per line.
					fieldsToSelect = "phsnum,cstcde,hrsbdg,matbdg,labbdg,eqpbdg,subbdg,othbdg,usrcs6,usrcs7,usrcs8,usrcs9,ttlbdg,untdsc,estunt,untcst,usrdf1,ntetxt";
					sqlSelect = "Select " + fieldsToSelect + " From BdgLin Where RecNum = " + jobNumber + " order by bdglin.phsnum, bdglin.cstcde";
					string[] arr = new string[19];
					RowData rd = DatabaseConnection.singleton.Database.ReadData(sqlSelect);
					List<string> records = rd.GetFieldData();
					if (sFle.ToUpper().Substring(sFle.ToUpper().Length - Math.Min(sFle.ToUpper().Length, 7)) != "*.BUDGET")
					{
						if (sFle.IndexOf ('.') >= 0)
						{
							// Text after the last '.' is replaced: "jobs.txt" becomes
							// "jobs.BUDGET". A name without a dot gets ".BUDGET" appended.
							sFle = sFle.Substring(0, Math.Min(sFle.Length, sFle.LastIndexOf('.') + 1)) + "BUDGET";
						}
						else
						{
							sFle = sFle + ".BUDGET";
						}
					}
					GenWriter writer = new GenWriter(sFle);
					// File header: "True" or "False" for whether BdgtCombo has more than one item,
					// then "1" or "0" for Check1. Marker lines end the lock and note sections,
					// with Text1[33] as the note when it is non-empty.
					if (BdgtCombo.Items.Count > 1)
					{
						writer.WriteLine("True");
					}
					else
					{
						writer.WriteLine("False");
					}
					if (Check1.CheckState == System.Windows.Forms.CheckState.Checked)
					{
						writer.WriteLine("1");
					}
					else
					{
						writer.WriteLine("0");
					}
					writer.WriteLine("@*EndLock*@");
					if (Text1[33].Text.Length > 0)
					{
						writer.WriteLine(Text1[33].Text);
					}
					writer.WriteLine("@*EndNote*@");
					int index = 0;
					// Each pass writes one phase: a "Phase#" header line, then all its rows. The
					// phsnum ordering keeps a phase's rows together.
					while (index < records.Count)
					{
						arr = MBString.ConvertToStringArray(records[index]);
						phase = MBString.Str_Num_Val(arr[1]);
						// The phase name is looked up by both phase number and job number.
						Dictionary<string, string> whereStuff = new Dictionary<string, string>();
						whereStuff.Add("phsnum", phase.ToString());
						whereStuff.Add("recnum", jobNumber.ToString());
						// A new connection is opened for each phase, and is used for the phase
						// name and every cost-code description in it.
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							phaseName = MiddleMan.GetField(connection, "jobphs", "phsnme", whereStuff);
							//print out the phase number & phase description... then read all the records for this phase writing out to the file.
							writer.WriteLine("Phase#\t" + phase.ToString() + "\t" + phaseName);
							decimal compare = phase;
							while (compare == phase)
							{
								costCode = MBString.Str_Num_Val(arr[2]);
								message = new StringBuilder(costCode.ToString().Trim() + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", costCode.ToString(), "recnum") + "\t");
								// the cost code.  Including the 'corporate' description.
								for (int count = 3; count <= 18; count++)
								{
									// Columns 3 to 18 are trimmed and each is followed by a tab,
									// so every line ends with a tab.
									message.Append(arr[count].Trim() + "\t");
								}
								writer.WriteLine(message.ToString());
								index++;
								if (index < records.Count)
								{
									arr = MBString.ConvertToStringArray(records[index]);
									compare = MBString.Str_Num_Val(arr[1]);
								}
								else
								{
									// -1 ends the phase loop after the last row. The outer loop
									// then sees index equal to the count and stops.
									compare = -1;
								}
							}
						}
					}
					// UDF values follow the budget lines, one "@*UDF*@" line each, holding the
					// table.field name and value.
					foreach (UDFObject onUDF in _udfMan.UDFData)
					{
						writer.WriteLine("@*UDF*@\t" + onUDF.TableDotField + "\t" + onUDF.Value);
					}
					writer.Dispose();
					Cursor.Current = Cursors.Default;
					MBMessageBox.mbMsgBox("Budget file export complete!");
				}
			}
			catch (Exception e)
			{
				Sage.Diagnostics.Log.Exception(e);
				Cursor.Current = Cursors.Default;
				MBMessageBox.mbMsgBox("Unable to export budget. Error information: " + e.Message);
			}
		}
		/// <summary>
		/// Writes every filled grid row, from column 1 to the notes column, to a .BUDGET_GRID file.
		/// </summary>
		public void Mnu_ExportGrid_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem) eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) eventSender).Tag.ToString()))
				{
					return;
				}
			}
			string line = String.Empty;
			try
			{
				string sFle = FileIO.Fil_Fle_Nme_SaveFileDialog("*.Budget_Grid", " Budget Grid (*.Budget_Grid)|*.Budget_Grid", PathHelper.CompanyDataFolderUNC, "Export template budget grid file ", "*.Budget_Grid");
				System.Windows.Forms.Application.DoEvents();
				if (sFle.Length > 0)
				{
					Cursor.Current = Cursors.WaitCursor;
					// The notes column index bounds the range of columns copied from each row.
					int notes = GridManager.GetColumnNumberOfField(Grid1, "bdglin.ntetxt");
					if (sFle.ToUpper().Substring(sFle.ToUpper().Length - Math.Min(sFle.ToUpper().Length, 12)) != "*.BUDGET_GRID")
					{
						if (sFle.IndexOf ('.') >= 0)
						{
							// As with budget export, the extension after the last '.' becomes
							// BUDGET_GRID, or ".BUDGET_GRID" is appended.
							sFle = sFle.Substring(0, Math.Min(sFle.Length, sFle.LastIndexOf('.') + 1)) + "BUDGET_GRID";
						}
						else
						{
							sFle = sFle + ".BUDGET_GRID";
						}
					}
					using (GenWriter writer = new GenWriter(sFle))
					{
						// Rows 1 to the row Fnd_Lst returns are written. Row 0 is the header.
						for (int x = 1; x <= GridManager.Fnd_Lst(Grid1); x++)
						{
							line = GridManager.Grd_Get(Grid1, x, x, 1, notes);
							// Carriage returns become tabs, so each grid row is written as one
							// line.
							line = line.Replace("\r", "\t");
							writer.WriteLine(line);
						}
					}
					Cursor.Current = Cursors.Default;
					MBMessageBox.mbMsgBox("Template export complete!");
				}
			}
			catch (Exception e)
			{
				Sage.Diagnostics.Log.Exception(e);
				Cursor.Current = Cursors.Default;
				MBMessageBox.mbMsgBox("Unable to export budget grid. Error information: " + e.Message);
			}
		}
		/// <summary>
		/// Replaces the grid with an HCSS budget file, asking first when column 1 already has a
		/// positive total.
		/// </summary>
		public void Mnu_HcssTemplate_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem) eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) eventSender).Tag.ToString()))
				{
					return;
				}
			}
			decimal total = 0;
			total = GridManager.Grd_Ttl(Grid1, 1);
			// Style 36 asks a yes/no question with a question icon. Anything but yes cancels the
			// import.
			if (total > 0)
			{
				// if the total is greater than 0, someone already has a budget in there that will be overwritten
				if (MBMessageBox.mbMsgBox("Reminder: Importing a template will overwrite the existing budget." + "\n" + "\n" + "Do you want to continue?", 36, "") != MBMessageBox.mbYes)
				{
					return;
				}
			}
			string UploadExportFile = FileIO.Fil_Fle_Nme_OpenFileDialog("*.HCSS_Budget", " HCSS Budget (*.HCSS_Budget)|*.HCSS_Budget", PathHelper.CompanyDataFolderUNC, "Import HCSS Template Budget File ", "");
			System.Windows.Forms.Application.DoEvents();
			if (UploadExportFile.Length > 0)
			{
				// The first line is read here to pick the format, then passed on so the chosen
				// importer still processes it.
				GenReader reader = new GenReader(UploadExportFile);
				using (reader)
				{
					string line = reader.ReadLine();
					if (line.Trim() == "#PHASES#")
					{
						ImportHcssWithPhases(reader, line);
					}
					else
					{
						ImportHcssSingleGridFile(reader, line);
					}
				}
			}
		}

		/// <summary>
		/// Pastes each comma-separated line of the file into one grid row across columns 1 to 17,
		/// then refreshes totals.
		/// </summary>
		private void ImportHcssSingleGridFile(GenReader reader, string firstLine)
		{
			int counter = 0;
			Grid1.Col = 1;
			Grid1.Redraw = false;
			try
			{
				string line = firstLine;
				while (line != null)
				{
					// Commas become tabs so the Clip assignment splits the line across cells.
					line = line.Replace(",", "\t");
					counter += 1;
					// Rows are added only when the file has more lines than the grid. Existing
					// rows beyond the file's length are cleared after the loop.
					if (Grid1.Rows - 1 < counter)
					{
						Grid1.AddItem("", counter);
					}
					// The selection spans one row from column 1 to 17, so Clip fills exactly those
					// cells.
					Grid1.Row = counter;
					Grid1.RowSel = counter;
					Grid1.ColSel = 17;
					Grid1.Clip = line;
					line = reader.ReadLine();
				}
				// Rows left from the old budget are cleared. For example, a 3-line file in a grid
				// with rows 1–9 fills rows 1–3 and blanks rows 4–9 in columns 1–17.
				for (int r = counter + 1; r < Grid1.Rows; r++)
				{
					for (int c = 1; c <= 17; c++)
					{
						Grid1.set_TextMatrix(r, c, "");
					}
				}
				Grid1.Row = 1;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				GridManager.Grd_Ren(Grid1, 1);
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Totals are recomputed from the pasted values.
					Dsp_Ttl(connection);
				}
				Grid1.Redraw = true;
				MBMessageBox.mbMsgBox("HCSS budget import complete!");
				// The import is flagged as a change so exit and export treat it as unsaved.
				// BdgtCombo is disabled as well.
				Changes = -1;
				BdgtCombo.Enabled = false;
			}
			catch (Exception e)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MBMessageBox.mbMsgBox("Unable to import HCSS budget. Error information: " + e.Message);
			}
		}
	}
}
