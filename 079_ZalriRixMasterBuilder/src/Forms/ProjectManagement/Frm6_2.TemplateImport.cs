/*
 * Imports a budget template file into the job typed in the form's first text box, and also handles
 * undo, the job-number text boxes and the grid's edit box. The import reads the file's first line
 * to pick one of two layouts. The phased layout ("True") is scanned twice: once to compare its
 * phases with the job's and ask for confirmation, and again to write phases and numbered budget
 * lines. The flat layout loads its lines into Grid1 and saves the grid. Both layouts delete the
 * job's existing bdglin rows, create or update its budget record and save UDF values in one
 * transaction, then reload the job. The text box handlers share the Changes and LstFcs state with
 * the rest of the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.MBLedger;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.VELNENIXCore.Permissions;
using ZalriRix.StringUtilities;
using Diagnostics = Sage.Diagnostics;
// End of VB project level imports

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_2 : CodePort.Controls.VbxForm
	{
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The menu item's Tag carries a security action name; when that action is restricted
			// the import ends without a message.
			if (((ToolStripMenuItem) eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem) eventSender).Tag.ToString()))
			{
				return;
			}
			string Dta = string.Empty;
			int DlrNum = 0, Ctr = 0, Lin = 0;
			string Phs = string.Empty, PhsWrk = string.Empty, PhsNme = string.Empty, Lck = string.Empty;
			string Ntes = string.Empty, NteWrk = string.Empty, Xpr = string.Empty, Tpe = string.Empty, Txt = string.Empty;
			System.Text.StringBuilder sbNtes = new System.Text.StringBuilder();
			sbNtes.Append(string.Empty);
			string PhsLst = string.Empty, CstCde = string.Empty, PerCde = string.Empty, AdrCde = string.Empty;
            string PerNme = string.Empty, OprRte = string.Empty, OvtRte = string.Empty, Chgwrk = string.Empty, Width = string.Empty;
            string usrcs6 = string.Empty, usrcs7 = string.Empty, usrcs8 = string.Empty, usrcs9 = string.Empty;
            string SQLString2 = string.Empty;

            decimal jobNo = 0;
			try
			{
				// Frm_Ext_Msg resolves unsaved edits: 2 cancels, and 6 saves first and carries on
				// only if IsRecordChanged reports nothing pending afterward; any other answer
				// continues without saving.
				int exitChoice = FormManager.Frm_Ext_Msg(IsRecordChanged());
				if (exitChoice == 2)
				{
					return;
				}
				else if(exitChoice == 6)
				{
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if(IsRecordChanged() != 0) 
					{
						return;
					}
				}

				jobNo = MBString.Str_Num_Val(Text1[0].Text);
				// A job number of zero stops the import before any file is chosen.
				if (jobNo == 0)
				{
					Messaging.MBMessageBox.mbMsgBox("A job# is required to import budget templates.");
					return;
				}

				string fileDialog;
				fileDialog = IO.FileIO.Fil_Fle_Nme_OpenFileDialog("*.Budget", " Budget (*.Budget)|*.Budget", PathUtilities.PathHelper.CompanyDataFolderUNC, "Import Template Budget File ", "");
				Application.DoEvents();

				string[] arrHea = new string[6];
				for (int i = 0; i <= arrHea.Length - 1; i++)
					arrHea[i] = string.Empty;

				string[] arrDta = new string[10];
				for (int i = 0; i <= arrDta.Length - 1; i++)
					arrDta[i] = string.Empty;

				string[] arrHrm = new string[34];
				for (int i = 0; i <= arrHrm.Length - 1; i++)
					arrHrm[i] = string.Empty;

				string[] arrAdr = new string[6];
				for (int i = 0; i <= arrAdr.Length - 1; i++)
					arrAdr[i] = string.Empty;

				// The import goes ahead only when a non-empty path comes back from the dialog.
				if (fileDialog.Length > 0)
				{
					var reader = new IO.GenReader(fileDialog);
					Application.DoEvents();
					Dta = reader.ReadLine();

					Dictionary<decimal, string> insPhases = new Dictionary<decimal, string>();
					Dictionary<decimal, string> existPhases = new Dictionary<decimal, string>();
					// Only a first line that is exactly "True" after trimming selects the phased
					// layout; any other first line selects the flat layout in the else branch.
					if (Dta.Trim() == "True")
					{
						//lckedt
						while (Lck != "@*EndLock*@" && (Lck = reader.ReadLine()) != null)
						{
							// Every line before the end marker overwrites PhsLst, so only the last
							// lock line is kept; the marker stays in Lck and ends the loop.
							if (Lck != "@*EndLock*@")
							{
								PhsLst = Lck;
							}
						}
						//ntetxt
						while (Ntes != "@*EndNote*@" && (Ntes = reader.ReadLine()) != null)
						{
							if (Ntes != "@*EndNote*@")
							{
								// Note lines are joined with CRLF, so lines "A" and "B" become
								// "A\r\nB".
								NteWrk = (NteWrk.Length > 0 ? NteWrk + "\r\n" : "") + Ntes;
							}
						}

						// PhsWrk holds the previous Phase# number; starting at "0" makes the first
						// positive phase always count as new.
						PhsWrk = "0";
						while ((Dta = reader.ReadLine()) != null)
						{
							// Math.Min keeps Substring in range for lines shorter than six
							// characters, including blank lines.
							if (Dta.Substring(0, Math.Min(Dta.Length, 6)) == "Phase#")
							{
								// On a Phase# line the second tab field is the phase number and
								// the first is the phase name.
								PhsNme = MBString.Str_Nxt_Str(2, ref Dta, GlobalConstants.CrtTab);
								Phs = MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab);
								// Consecutive repeats are skipped: numbers 1, 1, 2 add phases 1
								// and 2. A number that comes back after another phase (1, 2, 1)
								// reaches Add twice, which throws, and the outer catch reports it
								// before anything is written.
								if (MBString.Str_Num_Val(PhsNme) > 0 && MBString.Str_Num_Val(PhsNme) != MBString.Str_Num_Val(PhsWrk))
								{
									insPhases.Add(MBString.Str_Num_Val(PhsNme), Phs);
								}
								PhsWrk = PhsNme;
							}
						}

						// The job's phases are read and compared only when the file contains
						// phases; existPhases is also what the second pass uses to choose between
						// rename and insert.
						if (insPhases.Count > 0)
						{
							SQLString2 = "Select phsnum, phsnme from jobphs where recnum = " + jobNo + " And phsnum > 0";
							string[] PhsData = new string[3];

							foreach (string phaseRow in DatabaseConnection.singleton.Database.ReadData(SQLString2).GetFieldData())
							{
								{
									// Positions 1 and 2 of the converted row hold phsnum and
									// phsnme, in the order of the select list.
									PhsData = MBString.ConvertToStringArray(phaseRow);
									existPhases.Add(MBString.Str_Num_Val(PhsData[1]), PhsData[2].ToString());
								}
							}

							var renamePhases = new List<string>();
							var removePhases = new List<string>();

							if (existPhases.Count > 0)
							{
								foreach (KeyValuePair<decimal, string> phase in insPhases)
								{
									// A phase is listed for renaming when its number exists in
									// both places and the names differ, ignoring case.
									if (existPhases.ContainsKey(phase.Key) && phase.Value.ToUpper() != existPhases[phase.Key].ToUpper())
									{
										renamePhases.Add("Phase# " + phase.Key + " will be renamed from " + existPhases[phase.Key] + " to " + phase.Value);
									}
								}
								foreach (KeyValuePair<decimal, string> phase in existPhases)
								{
									// Job phases that the file lacks are only listed; nothing
									// deletes them.
									if(!insPhases.ContainsKey(phase.Key))
									{
										removePhases.Add("Phase# " + phase.Key + " - " + phase.Value);
									}
								}
								// The question is asked only when something would be renamed or
								// left over; otherwise the import continues without a prompt.
								if (renamePhases.Count > 0 || removePhases.Count > 0)
								{
									string msg = "Reminder: This budget file contains phases." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
									if (renamePhases.Count > 0)
									{
										msg += "The following existing phases will be renamed with the phase names from the budget file:" + GlobalConstants.CrtLnf;
										foreach (string ren in renamePhases)
										{
											msg += ren + GlobalConstants.CrtLnf;
										}
										if (removePhases.Count > 0)
										{
											msg += GlobalConstants.CrtLnf;
										}
									}
									if(removePhases.Count > 0)
									{
										msg += "The following existing phases are not in this budget file and will remain as part of this job:" + GlobalConstants.CrtLnf;
										foreach (string rem in removePhases)
										{
											msg += rem + GlobalConstants.CrtLnf;
										}
									}
									msg += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
									msg += "Do you want to continue importing this budget file?";
									bool bAction = false;
									using (var msgBox = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
									{
										msgBox.SetHelpSystem = ZalriRix.HelpViewer.HelpSystem.RalviZo;
										msgBox.SetHelpEdition = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition();
										if (msgBox.Show(msg, ScrollableMessage.MsgBoxIcon.msgInformation, ScrollableMessage.MsgBoxButtons.msgYesNo, ScrollableMessage.MsgBoxDefaultButton.msgButton1, true) == DialogResult.Yes)
										{
											bAction = true;
										}
									}
									if (bAction == false)
									{
										// Answering No releases the file and leaves the database
										// untouched.
										reader.Dispose();
										return;
									}
								}
							}
						}

						//Read the file again from the beginning.
						reader.Dispose();
						// The second pass reopens the file, and this read consumes the layout line
						// again.
						reader = new IO.GenReader(fileDialog);
						Application.DoEvents();
						Dta = reader.ReadLine();
						//lckedt
						Lck = string.Empty;
						Ntes = string.Empty;
						// These loops only skip past the lock and note sections. PhsLst and NteWrk
						// already hold the lock line and the note lines from the first pass.
						do
						{
							// Each do-while consumes lines up to and including its end marker, or
							// stops at end of file if the marker is missing.
							Lck = reader.ReadLine();
						} while (Lck != null && Lck != "@*EndLock*@");
						do
						{
							Ntes = reader.ReadLine();
						} while (Ntes != null && Ntes != "@*EndNote*@");

						// The wait cursor is set back to default on success, in the SQL catch and
						// in the outer catch.
						Cursor.Current = Cursors.WaitCursor;

						using (Connection sqlConn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							try
							{
								using (Transaction sqlTran = sqlConn.BeginTransaction())
								{
									SQLString2 = "Select recnum from bdglin where recnum = " + jobNo;
									// All existing budget lines of the job are deleted inside the
									// transaction, so the import replaces lines rather than
									// merging them.
									MiddleMan.DeleteRecords(sqlTran, SQLString2);

									Txt = string.Empty;
									string _idref = string.Empty;
									// A missing budget record is inserted with lock, date, user
									// and notes. An existing one is updated through two
									// tab-separated lists whose names and values must stay in the
									// same order.
									if (!MiddleMan.RecordExists(sqlTran, "budget", jobNo.ToString(), "recnum"))
									{
										List<RecordDataInfo> fields = new List<RecordDataInfo>();
										fields.Add(new RecordDataInfo("recnum", jobNo.ToString()));
										fields.Add(new RecordDataInfo("lckedt", PhsLst));
										fields.Add(new RecordDataInfo("edtdte", DateUtilities.MBDate.CurDte()));
										fields.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
										fields.Add(new RecordDataInfo("ntetxt", NteWrk));
										MiddleMan.AddNewParentRecord(sqlTran, "budget", fields, out _idref);
									}
									else
									{
										// _idref is the budget record's id, and every bdglin row
										// inserted below is linked to it.
										_idref = MiddleMan.GetField(sqlTran, "budget", "_idnum", jobNo.ToString(), "recnum");
										Txt = PhsLst + GlobalConstants.CrtTab + DateUtilities.MBDate.CurDte() + GlobalConstants.CrtTab + GlobalConstants.CurUsr + GlobalConstants.CrtTab + NteWrk + GlobalConstants.CrtTab;
										Dta = "lckedt" + GlobalConstants.CrtTab + "edtdte" + GlobalConstants.CrtTab + "usrnme" + GlobalConstants.CrtTab + "ntetxt" + GlobalConstants.CrtTab;
										MiddleMan.IsUpdatedField(sqlTran, "budget", Dta, Txt, jobNo.ToString(), "recnum", false);
									}
                                    // Resetting PhsWrk restarts phase-change detection for the
                                    // second pass.
                                    PhsWrk = "0";
                                    while ((Dta = reader.ReadLine()) != null)
									{
										// A UDF line names its field in the second tab field; the
										// matching UDF object takes the rest of the line as its
										// value, unmatched keys are ignored, and the line is never
										// stored as a budget line.
										if (Dta.Substring(0, Math.Min(Dta.Length, 7)) == "@*UDF*@")
										{
											string key = MBString.Str_Nxt_Str(2, ref Dta, GlobalConstants.CrtTab);
											foreach (UIManagement.UDFObject item in _udfMan.UDFData)
											{
												if (item.TableDotField == key)
												{
													item.Value = MBString.Str_Nxt_Stx(ref Dta, GlobalConstants.CrtTab);
													break;
												}
											}
											continue;
										}
										else if (Dta.Substring(0, Math.Min(Dta.Length, 6)) == "Phase#")
										{
											PhsNme = MBString.Str_Nxt_Str(2, ref Dta, GlobalConstants.CrtTab);
											Phs = MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab);
											if (MBString.Str_Num_Val(PhsNme) > 0 && MBString.Str_Num_Val(PhsNme) != MBString.Str_Num_Val(PhsWrk))
											{
												// A phase number the job already has is renamed in
												// place, keyed by phsnum and recnum; a new one is
												// inserted as a child of the job's actrec record.
												if (existPhases.ContainsKey(MBString.Str_Num_Val(PhsNme)))
												{
													Dictionary<string, string> parms = new Dictionary<string, string>();
													parms.Add("phsnum", PhsNme);
													parms.Add("recnum", jobNo.ToString());
													MiddleMan.IsUpdatedField(sqlTran, "jobphs", "phsnme", Phs, parms, false);
												}
												else
												{
													string _aidref = MiddleMan.GetField(sqlTran, "actrec", "_idnum", jobNo.ToString(), "recnum");
													List<RecordDataInfo> fields = new List<RecordDataInfo>();
													fields.Add(new RecordDataInfo("_idref", _aidref));
													fields.Add(new RecordDataInfo("recnum", jobNo.ToString()));
													fields.Add(new RecordDataInfo("phsnum", PhsNme));
													fields.Add(new RecordDataInfo("phsnme", Phs));
													MiddleMan.AddNewChildRecord(sqlTran, "jobphs", fields);
												}
												// Lin restarts at each new phase, so linnum counts
												// within a phase: three lines under phase 1 and two
												// under phase 2 get 1, 2, 3 and then 1, 2.
												Lin = 0;
											}
											// A repeated Phase# line with the same number neither
											// touches jobphs nor restarts Lin.
											PhsWrk = PhsNme;
											continue;
										}
										// Any line that is neither UDF nor Phase# is a budget line
										// under the current phase.
										Lin += 1;

										List<RecordDataInfo> dataFields = new List<RecordDataInfo>();
										dataFields.Add(new RecordDataInfo("_idref", _idref));
										dataFields.Add(new RecordDataInfo("recnum", jobNo.ToString()));
										dataFields.Add(new RecordDataInfo("phsnum", PhsNme));
										dataFields.Add(new RecordDataInfo("linnum", Lin.ToString()));
										// Seventeen tab fields are consumed left to right in this
										// fixed order, so the file's column order must match these
										// field names.
										dataFields.Add(new RecordDataInfo("cstcde", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("hrsbdg", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("matbdg", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("labbdg", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("eqpbdg", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("subbdg", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("othbdg", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("usrcs6", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("usrcs7", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("usrcs8", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("usrcs9", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("ttlbdg", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("untdsc", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("estunt", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("untcst", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("usrdf1", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										dataFields.Add(new RecordDataInfo("ntetxt", MBString.Str_Nxt_Str(1, ref Dta, GlobalConstants.CrtTab)));
										MiddleMan.AddNewChildRecord(sqlTran, "bdglin", dataFields);
									}

									reader.Dispose();
									// UDF values collected while reading are saved in the same
									// transaction, against the budget record, before the commit.
									_udfMan.UpdateParentRecord(jobNo);
									_udfMan.Save(sqlTran, _idref);

									// Commit is reached only after every line is written; an SQL
									// exception skips it.
									sqlTran.Commit();
								}
							}
							catch (NorveTor.SQL.Exceptions.SQLException ex)
							{
								// After an SQL error the form is left as it was (job box, change
								// flags and LstRcd untouched) once the error is logged and shown.
								Diagnostics.Log.Exception(ex, "", "");
								UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
								Cursor.Current = Cursors.Default;

								return;
							}
						}

						// Clearing the job box and the change flags keeps the reload from raising
						// the unsaved-changes question.
						Text1[0].Text = string.Empty;
						Changes = 0;
						_udfMan.Changes = false;
						Cursor.Current = Cursors.Default;
						// LstRcd is a tab-separated job list, and a tab is appended to both sides
						// so "12" cannot match "123". With LstRcd "123\t45" and job 12, the check
						// fails and LstRcd becomes "12\t123\t45".
						if (!(LstRcd + GlobalConstants.CrtTab).StartsWith(jobNo.ToString() + GlobalConstants.CrtTab, StringComparison.Ordinal))
						{
							LstRcd = (jobNo.ToString()) + GlobalConstants.CrtTab + LstRcd;
						}
						// Mnu_Recall_Click runs only after LstRcd has the job at its front.
						Mnu_Recall_Click(Mnu_Recall, eventArgs);
						Messaging.MBMessageBox.mbMsgBox("Budget file has been imported and saved.");
						FormManager.Frm_Set_Fcs(Grid1);
					}
					else
					{
						Cursor.Current = Cursors.WaitCursor;
						using (Connection sqlConn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							try
							{
								using (Transaction sqlTran = sqlConn.BeginTransaction())
								{
									SQLString2 = "Select recnum from bdglin where recnum = " + jobNo;
									// The flat layout also deletes the job's budget lines first,
									// then reads the lock and note sections inside the
									// transaction.
									MiddleMan.DeleteRecords(sqlTran, SQLString2);
									// Lck and Ntes are still empty here, so both loops run: the lock
									// keeps its last line and the notes keep every line.
									while (Lck != "@*EndLock*@" && (Lck = reader.ReadLine()) != null)
									{
										if (Lck != "@*EndLock*@")
										{
											PhsLst = Lck;
										}
									}

									while (Ntes != "@*EndNote*@" && (Ntes = reader.ReadLine()) != null)
									{
										if (Ntes != "@*EndNote*@")
										{
											NteWrk = (NteWrk.Length > 0 ? NteWrk + "\r\n" : "") + Ntes;
										}
									}

									string _idref = string.Empty;
									if (!MiddleMan.RecordExists(sqlTran, "budget", jobNo.ToString(), "recnum"))
									{
										List<RecordDataInfo> dataFields = new List<RecordDataInfo>();
										dataFields.Add(new RecordDataInfo("recnum", jobNo.ToString()));
										dataFields.Add(new RecordDataInfo("lckedt", PhsLst));
										dataFields.Add(new RecordDataInfo("edtdte", DateUtilities.MBDate.CurDte()));
										dataFields.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
										dataFields.Add(new RecordDataInfo("ntetxt", NteWrk));
										MiddleMan.AddNewParentRecord(sqlTran, "budget", dataFields, out _idref);
									}
									else
									{
										_idref = MiddleMan.GetField(sqlTran, "budget", "_idnum", jobNo.ToString(), "recnum");
										Txt = PhsLst + GlobalConstants.CrtTab + DateUtilities.MBDate.CurDte() + GlobalConstants.CrtTab + GlobalConstants.CurUsr + GlobalConstants.CrtTab + NteWrk + GlobalConstants.CrtTab;
										Dta = "lckedt" + GlobalConstants.CrtTab + "edtdte" + GlobalConstants.CrtTab + "usrnme" + GlobalConstants.CrtTab + "ntetxt" + GlobalConstants.CrtTab;
										MiddleMan.IsUpdatedField(sqlTran, "budget", Dta, Txt, jobNo.ToString(), "recnum", false);
									}

									// One line after the note section is read and discarded, so
									// the first line after the end-of-note marker never becomes a
									// grid row.
									Dta = reader.ReadLine();
									while ((Dta = reader.ReadLine()) != null)
									{
										if (Dta.Substring(0, Math.Min(Dta.Length, 7)) == "@*UDF*@")
										{
											string key = MBString.Str_Nxt_Str(2, ref Dta, GlobalConstants.CrtTab);
											foreach (UIManagement.UDFObject item in _udfMan.UDFData)
											{
												if (item.TableDotField == key)
												{
													item.Value = MBString.Str_Nxt_Stx(ref Dta, GlobalConstants.CrtTab);
													break;
												}
											}
											continue;
										}

										// Grd_Lin fills the 19 slots from the line using Ctr; only
										// slots 1 to 18 are joined back with tabs for the grid
										// row.
										string[] arrLin = new string[19];
										for (int i = 0; i <= arrLin.Length - 1; i++)
											arrLin[i] = string.Empty;
										GridManager.Grd_Lin(ref Ctr, ref Dta, arrLin);
										// DlrNum counts data lines and is also the grid row they
										// go to: the third line goes to row 3, and the grid grows
										// to at least 4 rows.
										DlrNum += 1;
										if (Grid1.Rows < DlrNum + 1)
										{
											Grid1.Rows = DlrNum + 1;
										}
										Dta = "";
										for (int i = 1; i <= 18; i++)
										{
											Dta = Dta + arrLin[i] + GlobalConstants.CrtTab;
										}
										GridManager.Grd_Put(Grid1, DlrNum, DlrNum, 1, 0, Dta);
									}

									reader.Dispose();
									// Setting Rows to exactly DlrNum + 1 drops rows beyond the
									// imported lines that were left from before.
									Grid1.Rows = DlrNum + 1;
									GridManager.Grd_Ren(Grid1, 1);
									Dictionary<string, string> insertFieldsGrid = new Dictionary<string, string>();
									insertFieldsGrid.Add("_idref", _idref);
									insertFieldsGrid.Add("recnum", jobNo.ToString());
									insertFieldsGrid.Add("phsnum", "0");
									// SaveGrid writes the grid rows with these fixed fields, so
									// every flat-layout line is stored under phase 0.
									Data.DBFunctions.SaveGrid(sqlTran, "bdglin", Grid1, insertFieldsGrid);
									_udfMan.UpdateParentRecord(jobNo);
									_udfMan.Save(sqlTran, _idref);

									sqlTran.Commit();
								}
							}
							catch (NorveTor.SQL.Exceptions.SQLException ex)
							{
								Diagnostics.Log.Exception(ex, "", "");
								UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
								Cursor.Current = Cursors.Default;

								return;
							}
						}

						Text1[0].Text = string.Empty;
						Changes = 0;
						_udfMan.Changes = false;

						if (!(LstRcd + GlobalConstants.CrtTab).StartsWith(jobNo.ToString() + GlobalConstants.CrtTab, StringComparison.Ordinal))
						{
							LstRcd = (jobNo.ToString()) + GlobalConstants.CrtTab + LstRcd;
						}
						Mnu_Recall_Click(Mnu_Recall, eventArgs);
						// In this branch the cursor is reset after the reload rather than before
						// it.
						Cursor.Current = Cursors.Default;
						Messaging.MBMessageBox.mbMsgBox("Budget file has been imported and saved.");
						FormManager.Frm_Set_Fcs(Grid1);
					}
				}
			}
			catch (Exception excep)
			{
                // Any other exception, including file and dialog errors and the duplicate-phase
                // case, is logged and shown here.
                Diagnostics.Log.Exception(excep, "", "");
                Cursor.Current = Cursors.Default;
				Messaging.MBMessageBox.mbMsgBox("Unable to import budget. Error information: " + excep.Message);
			}
		}
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{


			// While the grid's edit box Text2 has focus, undo goes to the grid helper; otherwise
			// Ctrl+Z ("^Z") is sent to the focused control.
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				{
					GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				}
				return;
			}

			SendKeys.Send("^Z");
		}
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			// The sender's position in the Text1 array picks the box, and Changes is passed by
			// reference.
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			if (IsRecordChanged() != 0)
			{
				// Once the record has pending changes BdgtCombo is disabled; KeyDown and KeyPress
				// repeat the same check.
				BdgtCombo.Enabled = false;
			}
		}
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Dividing KeyData by 65536 moves the modifier bits to the low bits: Shift gives 1,
			// Control 2, Alt 4, so Ctrl+Shift+F5 gives 3.
			int Shift = (int) eventArgs.KeyData / 65536;

			// In field-history mode every key is marked handled, and only F12 on a box with change
			// history opens that history.
			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxTextBox txBox = ((VbxTextBox)eventSender);
					RecordHistory.ShowFieldHistory(headerHistories, txBox.DataField, "Budget", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if(IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				// In security mode every key except F7 is swallowed.
				eventArgs.Handled = true;
				return;
			}

			// F5 in the job box is refused while the toolbar's lookup button is disabled.
			if (Array.IndexOf(Text1, eventSender) == 0 && KeyCode == (int) Keys.F5 && !mbToolBar1.GetDataLookupButtonEnablement())
			{
				Messaging.MBMessageBox.mbMsgBox("Unable to use Lookup Window when a job is already displayed.");
				return;
			}

			// Setting LstFcs to 0 makes the next Text1_Leave do its full handling; -1 would make
			// it skip once.
			LstFcs = 0;

			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}

			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			// Frm_Txt_Lng may change or zero KeyAscii; zero marks the key handled, and the
			// possibly changed value is written back as the character.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		 }
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal Jobno = new decimal();
			int Index = 0;

			// LstFcs of -1 skips one leave and resets the flag.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				Index = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				// Form titles are compared so the record is shown only while this form is still
				// the active one.
				if (Form.ActiveForm != null && (Text1[Array.IndexOf(Text1, eventSender)]).FindForm().Text == Form.ActiveForm.Text)
				{
					if (Array.IndexOf(Text1, eventSender) == 0 && Text1[0].Text != "")
					{
						// Leaving a non-empty job box loads that job through a connection opened
						// just for Dsp_Rcd and disposed afterward.
						Jobno = MBString.Str_Num_Val(Text1[0].Text);
						using (Connection sqlConn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(sqlConn, Jobno);
						}

					}
				}
			}
		}
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Text2 works with Grid1: both its text changes and its focus go to GridManager
			// together with the grid.
			GridManager.Grd_Tbc(Grid1, Text2);
		}
		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

	}
}
