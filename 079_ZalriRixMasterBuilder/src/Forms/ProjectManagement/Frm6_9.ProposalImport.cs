/*
 * Imports a tab-delimited proposal file into the proposal of the job whose number is in Text1[0],
 * replacing that job's stored proposal lines inside one database transaction. The file starts with
 * a line saying whether the proposal uses cost codes, which must agree with Option1[0], then a
 * line saying whether it has phases, then lock, hot-list and note blocks, each closed by an end
 * marker. With phases, a first pass collects the phase headers and may ask the user to confirm
 * renames and leftover job phases; a second pass over a reopened reader then writes phases, bid
 * items and lines straight to the tables. Without phases, the lines are loaded into Grid1 and
 * saved through DBFunctions.SaveGrid under phase 0. Both paths store user-defined field values
 * from "@*UDF*@" lines, commit, and reload the job through Mnu_Recall_Click. A second handler runs
 * the New toolbar command.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.IO;
using System.Management;
using ZalriRix.MasterBuilder.Proj_Mgt.DataObjects;
using ZalriRix.ContractManagement.Changeorder;
using ZalriRix.Customization;
using ZalriRix.DrawRequest;
using ZalriRix.ContractorPermit;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.Proj_Mgt.BusinessObjects;
using ZalriRix.ContractManagement;
using ZalriRix.Models;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.ContractorPayroll;
using ZalriRix.CostControl;
using ZalriRix.ContractorPurchasing;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Proj_Mgt.BusinessObjects.Foundation;
using ZalriRix.MasterBuilder.SPS;
using NorveTor.SQL;
using ZalriRix.InProductMessaging;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Collections;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.SafeEventHandlers;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.BRE.ORM.RuleEngineSchemas;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.PathUtilities;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement {
	partial class Frm6_9 {
		
		public void Mnu_ImpPro_Click(Object eventSender, System.EventArgs eventArgs) {
			// When the menu item's Tag is set, it names the action that
			// FormManager.FormActionRestrictedSecurity checks. A restricted action ends the
			// handler before any prompt or database work.
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			// One connection serves the phase lookups and both import transactions. It is disposed
			// when the handler exits by any path, including the early returns.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int numberCount = 0;
				string phaseKey = string.Empty;
				int phaseLinNum = 0;
				
				int gridRow = 0;
				
				string phaseNum = string.Empty;
				string phaseStr = string.Empty;
				string lckedt = string.Empty;
				string hotlst = string.Empty;
				string ntetxt = string.Empty;
				string UpdFields1 = string.Empty;
				string UpdFields2 = string.Empty;
				string FRecordwData = string.Empty;
				string line = string.Empty;
				string formattedLine = string.Empty;
				string readerLine1 = string.Empty;
				string readerLine2 = string.Empty;
				string readerLine3 = string.Empty;
				string readerLine4 = string.Empty;
				string readerLine5 = string.Empty;
				string sLine = string.Empty;
				string empty2 = string.Empty;
				
				StringBuilder gridGridLinText2 = new StringBuilder();
				gridGridLinText2.Append(string.Empty);
				
				string gridStrRtnStr = string.Empty;
				string strGridGridLinData = string.Empty;

				string id = string.Empty;
				string sql = string.Empty;
				string bidId = string.Empty;
				string estId = string.Empty;

				int costCodeFlag = 0;
				string headline = string.Empty;

				decimal jobnum = 0;
			
				try
				{
					// Pending edits are resolved first. Cancel stops the import. Yes saves through
					// Mnu_Save_Click and stops again if IsRecordChanged still reports changes
					// afterwards. Any other answer continues without saving.
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case (int)DialogResult.Cancel: 
							return;
						case (int)DialogResult.Yes: 
							Mnu_Save_Click(Mnu_Save, eventArgs); 
							if (IsRecordChanged() != 0) { return; }
							break;
					}

					// A job number of zero stops the import with a message, because every record
					// written below is keyed by this number.
					jobnum = StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

					if (jobnum == 0)
					{
						MBMessageBox.mbMsgBox("A Job# is required to import proposal files.");
						return;
					}

					String retFilename = FileIO.Fil_Fle_Nme_OpenFileDialog("*.Proposal"
						, " Proposal (*.Proposal)|*.Proposal"
						, PathHelper.CompanyDataFolderUNC, "Import Proposal File ", "");
					Application.DoEvents();

					string[] GridLinText1 = new string[8];
					string[] GridLinText21 = new string[10];
					string[] GridLinText2 = new string[29];
					string[] GridLinText3 = new string[8];
					
					// An empty file name skips the whole import, so nothing is read or written.
					if (retFilename.Length > 0)
					{
						// id is the job's _idnum in actrec. It becomes the _idref of new jobphs
						// and biditm rows, while proposal lines use the proposal header's own id
						// (bidId or prpId).
						id = MiddleMan.GetField(connection, "actrec", "_idnum", jobnum.ToString(), "recnum");

						// listItems holds the item numbers already handled in this import, so each
						// bid item is looked up in biditm at most once, however many lines use it.
						List<decimal> listItems = new List<decimal>();
						GenReader gReader = new GenReader(retFilename);
						line = gReader.ReadLine();

						// costCodeFlag is stored as colshw: 1 when the first line is exactly
						// "True", otherwise 0.
						costCodeFlag = 0;
						if (line == "True")
						{
							costCodeFlag = 1;
						}

						// make sure the item in the proposal is based on codes
						if (line == "True" && !(Option1[0].Checked))
                        {
							Cursor.Current = System.Windows.Forms.Cursors.Default;
					
							MBMessageBox.mbMsgBox("The proposal needs to be based on cost codes to import this proposal file!");
							
							// The reader is disposed before each early return so the file is not
							// left open.
							gReader.Dispose();
							return;
						}
						// make sure the item in the proposal is based on items
						if (line == "False" && Option1[0].Checked)
						{
							Cursor.Current = System.Windows.Forms.Cursors.Default;
					
							MBMessageBox.mbMsgBox("The proposal needs to be based on bid items to import this proposal file!");
							
							gReader.Dispose();
							return;
						}

						// The second line says whether the file is divided into phases. "True"
						// after trimming takes the direct-to-table path; anything else takes the
						// grid path.
						line = gReader.ReadLine();

						if (line.Trim() == "True")
						{
							// propPhases maps each phase number found in the file to its name.
							// jobPhases maps the job's existing jobphs numbers to their names and
							// is filled only when the file has at least one phase to add.
							Dictionary<decimal, string> propPhases = new Dictionary<decimal, string>();
							Dictionary<decimal, string> jobPhases = new Dictionary<decimal, string>();

							// Each header block is read up to its end marker or end of file,
							// keeping only the last line before the marker. For lock lines "A",
							// "B", "@*EndLock*@", the lock text saved is "B".
							while (readerLine1 != "@*EndLock*@" && (readerLine1 = gReader.ReadLine()) != null)
							{
								if (readerLine1 != "@*EndLock*@")
								{
									readerLine2 = readerLine1;
								}
							}

							while (readerLine3 != "@*EndHotList*@" && (readerLine3 = gReader.ReadLine()) != null)
							{
								if (readerLine3 != "@*EndHotList*@")
								{
									readerLine4 = readerLine3;
								}
							}

							// The note loop reuses readerLine3, which still holds "@*EndHotList*@"
							// on entry, so its condition passes and it reads on until
							// "@*EndNote*@".
							while (readerLine3 != "@*EndNote*@" && (readerLine3 = gReader.ReadLine()) != null)
							{
								if (readerLine3 != "@*EndNote*@")
								{
									readerLine5 = readerLine3;
								}
							}

							// phaseStr holds the previous phase header's key and starts at "0", so
							// a first header with key 0 is not taken as a phase.
							phaseStr = "0";

							while ((line = gReader.ReadLine()) != null)
							{
								// Only lines starting with "Phase#" matter in this first pass;
								// item and UDF lines are passed over.
								if (line.Substring(0, Math.Min(line.Length, 6)) == "Phase#")
								{
									phaseKey = StringUtilities.MBString.Str_Nxt_Str(2, ref line, "\t");
									phaseNum = StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t");

									// A key is recorded only when it is positive and differs from
									// the previous header's key, so headers 3, 3, 5 add phases 3
									// and 5 once each. A key that returns after another phase, as
									// in 3, 5, 3, reaches Dictionary.Add a second time; that
									// throws and ends in the outer catch with the import error
									// message.
									if (StringUtilities.MBString.Str_Num_Val(phaseKey) > 0
										&& StringUtilities.MBString.Str_Num_Val(phaseKey) != StringUtilities.MBString.Str_Num_Val(phaseStr))
									{
										propPhases.Add((StringUtilities.MBString.Str_Num_Val(phaseKey)), phaseNum);
									}
									phaseStr = phaseKey;
								}
							}

							// When the file has no phase to add, the database is not queried and
							// no confirmation is shown.
							if (propPhases.Count > 0)
                            {
                                sql = "Select phsnum, phsnme from jobphs where recnum = " + jobnum.ToString() + " And phsnum > 0";
								string[] resultRow = new string[3];
								RowData jobPhaseRowData = connection.ReadData(sql);

								List<string> result = jobPhaseRowData.GetFieldData();
                                foreach (string s in result)
								{
									// Elements 1 and 2 of each converted row give the existing
									// phase number and its name.
									resultRow = StringUtilities.MBString.ConvertToStringArray(s);
									jobPhases.Add((StringUtilities.MBString.Str_Num_Val(resultRow[1])), resultRow[2]);
                                }

								List<string> RenderPhaseList = new List<string>();
								List<string> RemainingPhaseList = new List<string>();
                                if (jobPhases.Count > 0)
                                {
                                    // A file phase whose number already exists in the job under a
                                    // different name, compared without case, is listed for
                                    // renaming. Phases new to the job are not listed; they are
                                    // simply added later.
                                    foreach (var phs in propPhases)
                                    {
                                        if (jobPhases.ContainsKey(phs.Key) && (phs.Value.ToUpper() != jobPhases[phs.Key].ToUpper()))
                                        { RenderPhaseList.Add("Phase# " + phs.Key + " will be renamed from " + jobPhases[phs.Key] + " to " + phs.Value); }
                                    }
                                    // Job phases absent from the file are listed as remaining,
                                    // because the import below only updates or adds jobphs rows.
                                    foreach (var phs in jobPhases)
                                    {
                                        if (!propPhases.ContainsKey(phs.Key))
                                        { RemainingPhaseList.Add("Phase# " + phs.Key + " - " + phs.Value); }
                                    }

                                    // The prompt appears only when at least one list has entries;
                                    // with none, the import goes ahead without asking.
                                    if (RenderPhaseList.Count > 0 || RemainingPhaseList.Count > 0)
                                    {
                                        string phaseAlertMessage = "Reminder: This proposal file contains phases." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;

                                        if (RenderPhaseList.Count > 0)
                                        {
                                            phaseAlertMessage += "The following existing phases will be renamed with the phase names from the proposal file:" + GlobalConstants.CrtLnf;

                                            foreach (String m in RenderPhaseList)
                                            {
                                                phaseAlertMessage += m + GlobalConstants.CrtLnf;
                                            }

                                            if (RemainingPhaseList.Count > 0)
                                            {
                                                phaseAlertMessage += GlobalConstants.CrtLnf;
                                            }
                                        }

                                        if (RemainingPhaseList.Count > 0)
                                        {
                                            phaseAlertMessage += "The following existing phases are not in this proposal file and will remain as part of this job:" + GlobalConstants.CrtLnf;

                                            foreach (String m in RemainingPhaseList)
                                            {
                                                phaseAlertMessage += m + GlobalConstants.CrtLnf;
                                            }
                                        }

                                        phaseAlertMessage += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                        phaseAlertMessage += "Do you want to continue importing this proposal file?";

                                        // Cancelled starts false and is set only when the user
                                        // answers Yes. Any other answer leaves it false, so the
                                        // reader is closed and the handler returns before the
                                        // database is touched.
                                        bool Cancelled = false;

                                        using (var errormessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                        {
                                            errormessage.SetHelpSystem = HelpSystem.RalviZo;
                                            errormessage.SetHelpEdition = GateKeeper.GetProductEdition();
                                            if (errormessage.Show(phaseAlertMessage, (Messaging.ScrollableMessage.MsgBoxIcon.Warning), (Messaging.ScrollableMessage.MsgBoxButtons.YesNo), (ScrollableMessage.MsgBoxDefaultButton.Button1), true) == DialogResult.Yes)
                                            {
                                                Cancelled = true;
                                            }
                                        }

                                        if (!Cancelled)
                                        {
                                            gReader.Dispose();
                                            return;
                                        }
                                    }
                                }
                            }
							// GenReader only reads forward, so after the first pass the file is
							// reopened and read again from the top.
							gReader.Dispose();

							gReader = new GenReader(retFilename);
							Application.DoEvents();

							// The first two lines, the cost-code flag and the phase flag, were
							// already checked and are skipped here.
							line = gReader.ReadLine();

							line = gReader.ReadLine();

							readerLine1 = string.Empty;
							readerLine3 = string.Empty;

                            // The header blocks are skipped again without keeping their text,
                            // since their last lines are still held in readerLine2, readerLine4
                            // and readerLine5 from the first pass. A missing end marker stops each
                            // loop at end of file.
                            while (readerLine1 != "@*EndLock*@")
                            {
								empty2 = gReader.ReadLine();
								readerLine1 = empty2;
								if (empty2 == null) { break; }
							}

							while (readerLine3 != "@*EndHotList*@")
							{
								empty2 = gReader.ReadLine();
								readerLine3 = empty2;
								if (empty2 == null) { break; }
							}

							while (readerLine3 != "@*EndNote*@")
							{
								empty2 = gReader.ReadLine();
								readerLine3 = empty2;
								if (empty2 == null) { break; }
							}

							Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

							try
							{
								// All writes of this import share one transaction. A SQLException
								// before Commit leaves them uncommitted, shows the error and
								// returns.
								using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
								{

									// Every existing proposal line of the job is deleted before
									// the file's lines are inserted, so the import replaces lines
									// rather than merging them.
									sql = "Select recnum from prplin where recnum = " + jobnum.ToString();
									MiddleMan.DeleteRecords(transaction, sql);

									
									bidId = "";
									// When the job has no propsl header, one is created with the
									// lock, hot-list and note text, edit date, user and colshw
									// flag. Otherwise those same six fields are updated. Either
									// way bidId ends up holding the header's id, which the lines
									// and the UDF save use.
									if (!MiddleMan.RecordExists(transaction, "propsl", jobnum.ToString(), "recnum"))
                                    {
										List<RecordDataInfo> createList = new List<RecordDataInfo>();
										createList.Add(new RecordDataInfo("recnum", jobnum.ToString()));
										createList.Add(new RecordDataInfo("lckedt", readerLine2));
										createList.Add(new RecordDataInfo("hotlst", readerLine4));
										createList.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
										createList.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
										createList.Add(new RecordDataInfo("colshw", costCodeFlag.ToString()));
										createList.Add(new RecordDataInfo("ntetxt", readerLine5));
										MiddleMan.AddNewParentRecord(transaction, "propsl", createList, out bidId);
									}
									else
                                    {
										bidId = MiddleMan.GetField(transaction, "propsl", "_idnum", jobnum.ToString(), "recnum");
										// The values and field names are parallel tab-separated
										// lists, each with a trailing tab, and must stay in the
										// same order.
										FRecordwData = readerLine2 + "\t" + readerLine4 + "\t" + MBDate.CurDte() + "\t" + GlobalConstants.CurUsr + "\t" + costCodeFlag.ToString() + "\t" + readerLine5 + "\t";
										UpdFields1 = "lckedt\thotlst\tedtdte\tusrnme\tcolshw\tntetxt\t";
										MiddleMan.IsUpdatedField(transaction, "propsl", UpdFields1, FRecordwData, jobnum.ToString(), "recnum", false);
									}
										
									phaseStr = "0";
									
									while ((line = gReader.ReadLine()) != null)
									{
										// A line starting with "@*UDF*@" carries a field name and
										// a value. The value goes into the first UDF entry whose
										// TableDotField equals that name; names with no match are
										// ignored. The values are saved only after all lines are
										// read.
										if (line.Substring(0, Math.Min(line.Length, 7)) == "@*UDF*@")
										{
											string udf = StringUtilities.MBString.Str_Nxt_Str(2, ref line, "\t");
											foreach (UDFObject _udfInfo in _udfMan.UDFData)
											{
												if (_udfInfo.TableDotField == udf)
												{
													_udfInfo.Value = StringUtilities.MBString.Str_Nxt_Stx(ref line, "\t");
													break;
												}
											}
										}
										else
										if (line.Substring(0, Math.Min(line.Length, 6)) == "Phase#")
										{
											phaseKey = StringUtilities.MBString.Str_Nxt_Str(2, ref line, "\t");
											phaseNum = StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t");

											// This uses the same new-phase test as the first pass.
											// A phase that already exists in the job gets its
											// jobphs name updated, matched on phsnum and recnum;
											// otherwise a new jobphs row is added under the job's
											// id. Line numbering restarts for each new phase.
											if (StringUtilities.MBString.Str_Num_Val(phaseKey) > 0 && StringUtilities.MBString.Str_Num_Val(phaseKey) != StringUtilities.MBString.Str_Num_Val(phaseStr))
											{
												if (jobPhases.ContainsKey(StringUtilities.MBString.Str_Num_Val(phaseKey)))
												{
                                                    Dictionary<string, string> searchFields = new Dictionary<string, string>();
                                                    searchFields.Add("phsnum", phaseKey);
                                                    searchFields.Add("recnum", jobnum.ToString());
                                                    MiddleMan.IsUpdatedField(transaction, "jobphs", "phsnme", phaseNum, searchFields, false);
												}
												else
												{
                                                    List<RecordDataInfo> createList = new List<RecordDataInfo>();
                                                    createList.Add(new RecordDataInfo("_idref", id));
                                                    createList.Add(new RecordDataInfo("recnum", jobnum.ToString()));
                                                    createList.Add(new RecordDataInfo("phsnum", phaseKey));
                                                    createList.Add(new RecordDataInfo("phsnme", phaseNum));
                                                    MiddleMan.AddNewChildRecord(transaction, "jobphs", createList);
                                                }
												phaseLinNum = 0;
											}
											// phaseStr is updated on every header, so a repeated
											// header with the same key writes nothing and leaves
											// line numbering running on.
											phaseStr = phaseKey;
										}
										else
										{
											// Any other line is a proposal line under the current
											// phaseKey, numbered 1, 2, 3 within its phase. Lines
											// before any header get an empty phsnum and still
											// count from 1.
											phaseLinNum = phaseLinNum + 1;
											
											List<RecordDataInfo> createList = new List<RecordDataInfo>();
											createList.Add(new RecordDataInfo("_idref", bidId));
											createList.Add(new RecordDataInfo("recnum", jobnum.ToString()));
											createList.Add(new RecordDataInfo("phsnum", phaseKey));
											createList.Add(new RecordDataInfo("linnum", phaseLinNum.ToString()));

											// For bid items (Option1[0] unchecked), the first
											// field is treated as an item number. For cost codes,
											// it is stored as cstcde exactly as read.
											if (!Option1[0].Checked)
											{
												string itmnum = StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t");
												// cstcde is the numeric value of the first field.
												// The text left in tmpCstCde after Str_Rtn_Str with
												// "-" becomes the item name, or "Unnamed Item" when
												// that text is empty.
												decimal cstcde = StringUtilities.MBString.Str_Num_Val(itmnum);

												string tmpCstCde = itmnum;
												StringUtilities.MBString.Str_Rtn_Str(1, ref tmpCstCde, "-");

												if (tmpCstCde.Length == 0)
												{
													tmpCstCde = "Unnamed Item";
												}

												// Only positive item numbers not yet seen in this
												// import are looked up. A missing biditm row for the
												// job is created with itmtyp "1" under the job's id.
												// A zero item number creates no biditm row, but the
												// line is still saved with itmnum "0".
												if (cstcde > 0) { 
													if (!listItems.Contains(cstcde))
													{
														listItems.Add(cstcde);
														Dictionary<string, string> searchFields = new Dictionary<string, string>();
														searchFields.Add("itmnum", cstcde.ToString());
														searchFields.Add("recnum", jobnum.ToString());
														if (!MiddleMan.RecordExists(transaction, "biditm", searchFields))
														{
															List<RecordDataInfo> createListChild = new List<RecordDataInfo>();
															createListChild.Add(new RecordDataInfo("_idref", id));
															createListChild.Add(new RecordDataInfo("recnum", jobnum.ToString()));
															createListChild.Add(new RecordDataInfo("itmnum", cstcde.ToString()));
															createListChild.Add(new RecordDataInfo("itmnme", tmpCstCde));
															createListChild.Add(new RecordDataInfo("itmtyp", "1"));
															MiddleMan.AddNewChildRecord(transaction, "biditm", createListChild);
														}
													}
												}
												createList.Add(new RecordDataInfo("itmnum", cstcde.ToString()));

											}
											else
											{
												createList.Add(new RecordDataInfo("cstcde", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
												
											}
											
											// The remaining fields are taken in this fixed order,
											// from description through note text, so the file's
											// columns must follow this sequence exactly.
											createList.Add(new RecordDataInfo("dscrpt", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("matprp", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("labprp", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("eqpprp", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("subprp", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("othprp", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("usrcs6", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("usrcs7", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("usrcs8", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("usrcs9", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("ttlprp", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("usrdf1", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));
											createList.Add(new RecordDataInfo("ntetxt", StringUtilities.MBString.Str_Nxt_Str(1, ref line, "\t")));

											MiddleMan.AddNewChildRecord(transaction, "prplin", createList);
										}
									}
									
									gReader.Dispose();
									
                                    // UDF values collected from the file are attached to the job
                                    // and saved against the proposal header inside the same
                                    // transaction, before Commit.
                                    _udfMan.UpdateParentRecord(jobnum);
                                    _udfMan.Save(transaction, bidId);
                                    
                                    transaction.Commit();
								}
							}
							catch (NorveTor.SQL.Exceptions.SQLException ex)
							{
								// On a database error, the reload and success message below are
								// skipped.
								Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
								MessageStrings.ShowSQLErrorMessage(ex.Message);
								Cursor.Current = System.Windows.Forms.Cursors.Default;
								return;
							}
							
																	
							// After the commit, the key box and both change flags are cleared, so
							// the recall that follows starts with no pending edits.
							Text1[0].Text = string.Empty;
							
							Changes = 0;
							_udfMan.Changes = false;

							Cursor.Current = System.Windows.Forms.Cursors.Default;                           
							
							// LstRcd is a tab-separated list that gets the job number prepended
							// unless it is already first. Adding a tab to both sides stops one
							// number matching as a prefix of another: with jobnum 7 and LstRcd
							// "70\t12", "70\t12\t" does not start with "7\t", so LstRcd becomes
							// "7\t70\t12".
							if (!(LstRcd + "\t").StartsWith(jobnum.ToString() + "\t", StringComparison.Ordinal)) {
								LstRcd = jobnum.ToString() + "\t" + LstRcd;
							}
							
							// Mnu_Recall_Click reloads the job so the form shows what was just
							// saved.
							Mnu_Recall_Click(Mnu_Recall, eventArgs);
							
							MBMessageBox.mbMsgBox("Proposal file has been imported and saved.");
							
							FormManager.Frm_Set_Fcs(Grid1);
						}
						else
						{
							// The grid path shows no phase prompt. Its header blocks are read for
							// the first time inside the transaction, after the old lines are
							// deleted, and only the last line before each marker is kept.
							Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

							try
							{
								using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
								{

									sql = "Select recnum from prplin where recnum = " + jobnum.ToString();
									MiddleMan.DeleteRecords(transaction, sql);
									
									while (readerLine1 != "@*EndLock*@" && (readerLine1 = gReader.ReadLine()) != null)
									{
										if (readerLine1 != "@*EndLock*@")
										{
											readerLine2 = readerLine1;
										}
									}
									
									while (readerLine3 != "@*EndHotList*@" && (readerLine3 = gReader.ReadLine()) != null)
									{
										if (readerLine3 != "@*EndHotList*@")
										{
											readerLine4 = readerLine3;
										}
	                    			}
									
									while (readerLine3 != "@*EndNote*@" && (readerLine3 = gReader.ReadLine()) != null)
	                    			{
										if (readerLine3 != "@*EndNote*@")
										{
											readerLine5 = readerLine3;
										}
	                    			}

									// prpId plays the role here that bidId plays in the phase
									// path: the header id used for the saved lines and the UDF
									// save.
									string prpId = string.Empty;

									if (!MiddleMan.RecordExists(transaction, "propsl", jobnum.ToString(), "recnum"))
									{
										List<RecordDataInfo> createList = new List<RecordDataInfo>();
										createList.Add(new RecordDataInfo("recnum", jobnum.ToString()));
										createList.Add(new RecordDataInfo("lckedt", readerLine2));
										createList.Add(new RecordDataInfo("hotlst", readerLine4));
										createList.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
										createList.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
										createList.Add(new RecordDataInfo("colshw", costCodeFlag.ToString()));
										createList.Add(new RecordDataInfo("ntetxt", readerLine5));
										MiddleMan.AddNewParentRecord(transaction, "propsl", createList, out prpId);
									}
									else
									{
										prpId = MiddleMan.GetField(transaction, "propsl", "_idnum", jobnum.ToString(), "recnum");
										FRecordwData = readerLine2 + "\t" + readerLine4 + "\t" + MBDate.CurDte() + "\t" + GlobalConstants.CurUsr + "\t" + costCodeFlag.ToString() + "\t" + readerLine5 + "\t";
										UpdFields1 = "lckedt\thotlst\tedtdte\tusrnme\tcolshw\tntetxt\t";
										MiddleMan.IsUpdatedField(transaction, "propsl", UpdFields1, FRecordwData, jobnum.ToString(), "recnum", false);
									}

									// One more line after the note block is read and discarded
									// before the line loop starts.
									readerLine3 = gReader.ReadLine();

									// The lines shown before are cleared, with their IDs, so only the file's lines are saved.
									GridManager.Clr_Grd(Grid1);
									while ((line = gReader.ReadLine()) != null)
									{
										if (line.Substring(0, Math.Min(line.Length, 7)) == "@*UDF*@")
										{
											string udf = StringUtilities.MBString.Str_Nxt_Str(2, ref line, "\t");
											foreach (UDFObject _udfInfo in _udfMan.UDFData)
											{
												if (_udfInfo.TableDotField == udf)
												{
													_udfInfo.Value = StringUtilities.MBString.Str_Nxt_Stx(ref line, "\t");
													break;
												}
											}
										}
										else
                                        {


											// Grd_Lin fills a 16-slot array from the line.
											// numberCount is passed by reference and carries over
											// from one line to the next.
											string[] result = new string[16];
											GridManager.Grd_Lin(ref numberCount, ref line, result);

											// gridRow counts file lines from 1, and the grid is
											// grown so that row gridRow exists before Grd_Put
											// writes to it.
											gridRow = gridRow + 1;
											if (Grid1.Rows < gridRow + 1)
											{
												Grid1.Rows = gridRow + 1;
											}

											// populate grid with field delimited tabs.
											formattedLine = "";
											// Both layouts build the same 16 tab-separated
											// columns. Bid items put fields 1 and 2 in the first
											// two columns and leave the third empty; cost codes
											// leave the first column empty and shift fields 1 and
											// 2 right by one. Fields 3 to 15 follow in order in
											// both.
											if (!Option1[0].Checked)
											{
												formattedLine = result[1] + "\t" + result[2] + "\t" + "" + "\t";
												string itmnum = result[1];
												
												// Bid items are handled as in the phase path: a
												// positive item number not yet seen in this import
												// gets a biditm row when the job lacks one.
												decimal cstcde = StringUtilities.MBString.Str_Num_Val(itmnum);

												string tmpCstCde = itmnum;
												StringUtilities.MBString.Str_Rtn_Str(1, ref tmpCstCde, "-");

												if (tmpCstCde.Length == 0)
												{
													tmpCstCde = "Unnamed Item";
												}

												if (cstcde > 0)
                                                {
													if (!listItems.Contains(cstcde))
													{
														listItems.Add(cstcde);
														Dictionary<string, string> searchFields = new Dictionary<string, string>();
														searchFields.Add("itmnum", cstcde.ToString());
														searchFields.Add("recnum", jobnum.ToString());

														if (!MiddleMan.RecordExists(transaction, "biditm", searchFields))
														{
															List<RecordDataInfo> createListChild = new List<RecordDataInfo>();
															createListChild.Add(new RecordDataInfo("_idref", id));
															createListChild.Add(new RecordDataInfo("recnum", jobnum.ToString()));
															createListChild.Add(new RecordDataInfo("itmnum", cstcde.ToString()));
															createListChild.Add(new RecordDataInfo("itmnme", tmpCstCde));
															createListChild.Add(new RecordDataInfo("itmtyp", "1"));
															MiddleMan.AddNewChildRecord(transaction, "biditm", createListChild);
														}
													}
												}
											}
											else
											{
												formattedLine = "\t" + result[1] + "\t" + result[2] + "\t";
											}

											for (int iGridIdx = 3; iGridIdx <= 15; iGridIdx++)
											{
												formattedLine = formattedLine + result[iGridIdx] + "\t";
											}

											// The whole formatted row is written into grid row
											// gridRow in a single call.
											GridManager.Grd_Put(Grid1, gridRow, gridRow, 1, 0, formattedLine);
										}
									}

									gReader.Dispose();

									// Called to reset numbering on lines.
									GridManager.Grd_Ren(Grid1, 1);

                                    // All grid rows are saved to prplin under the proposal
                                    // header's id and the job, with phase number 0 because this
                                    // path has no phases.
                                    Dictionary<String, string> gridFields = new Dictionary<string, string>();
                                    gridFields.Add("_idref", prpId);
                                    gridFields.Add("recnum", jobnum.ToString());
                                    gridFields.Add("phsnum", "0");

                                    DBFunctions.SaveGrid(transaction, "prplin", Grid1, gridFields);


                                    _udfMan.UpdateParentRecord(jobnum);
                                    _udfMan.Save(transaction, prpId);

									Cursor.Current = System.Windows.Forms.Cursors.Default;

									// Commit comes after SaveGrid and the UDF save, so a failure
									// in either leaves nothing of this import committed.
									transaction.Commit();
								}
							}
							catch (NorveTor.SQL.Exceptions.SQLException ex)
							{
								Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
								MessageStrings.ShowSQLErrorMessage(ex.Message);
								Cursor.Current = System.Windows.Forms.Cursors.Default;
								return;
							}

							Text1[0].Text = string.Empty;

							Changes = 0;
							_udfMan.Changes = false;
							
							if (!(LstRcd + "\t").StartsWith(jobnum.ToString() + "\t", StringComparison.Ordinal)) {
								LstRcd = jobnum.ToString() + "\t" + LstRcd;
							}
							
							// As in the phase path, the job is reloaded after its number is put at
							// the front of LstRcd.
							Mnu_Recall_Click(Mnu_Recall, eventArgs);
							
							Cursor.Current = System.Windows.Forms.Cursors.Default;
							
							MBMessageBox.mbMsgBox("Proposal file has been imported and saved.");
							
							FormManager.Frm_Set_Fcs(Grid1);

						}
					}
				}
				catch (Exception ex)
				{
					// Any other exception, including one from reading the file or from the
					// first-pass phase lookup, is logged and shown with its message after the
					// cursor is reset.
					Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
					Cursor.Current = System.Windows.Forms.Cursors.Default;
					MBMessageBox.mbMsgBox("Unable to import proposal. Error information: " + ex.Message);
				}
			}
		}
		/// <summary>
		/// Focuses the New button on the toolbar, then runs Btn_Cmd_Click with that button as
		/// sender, so the menu command follows the same path as a click on the button.
		/// </summary>
		public void Mnu_New_Click(Object eventSender, System.EventArgs eventArgs) {
			FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			this.Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}
	}
}
