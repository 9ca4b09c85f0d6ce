/*
 * Adds budget import and recap actions to the job budget form, all working from the job number in
 * Text1[0] and the budget grid Grid1. ImportHcssWithPhases reads a comma-separated file with
 * #PHASES# and #LINES# sections and compares the file's phases with the job's jobphs rows. After
 * warning the user, it writes everything in one transaction: phases are renamed or added, the
 * job's bdglin rows are replaced, and the budget master row is stamped. Mnu_ImportGrid_Click
 * pastes a file into the grid line by line and marks the form changed. Mnu_PhaseRecap_Click totals
 * budget lines per phase and hands the text to a shared grid form through GlobalConstants.
 */
#pragma warning disable 108
#pragma warning disable 114
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.ExtensionMethods;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.JobCosting;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_2 : VbxForm
	{
		/// <summary>
		/// Expects the caller to have already read the file's first line and to pass it as
		/// firstLine. The same reader then supplies the rest of the lines. Every check and user
		/// prompt runs before any database write, so a return before the try block leaves the
		/// database untouched.
		/// </summary>
		void ImportHcssWithPhases(GenReader reader, string firstLine)
		{
			//make sure they want to loose changes
			int intAnswer = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged());

			// Answer 2 aborts the import. Answer 6 runs the form's save handler and aborts if the
			// record still reports changes afterwards. Any other answer continues without saving.
			switch (intAnswer)
			{
				case 2:
					return;
				case 6:
					//save
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					// A failed or partial save leaves IsRecordChanged non-zero, so the import
					// stops rather than replacing data under unsaved edits.
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
				default:
					break;
			}

			//make sure a cust and job are entered
			decimal job = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			if (job == 0)
			{
                MBMessageBox.mbMsgBox("A job# is required to import budget templates.");
				return;
			}

			// Maps each phase number to its phase text from the file. Dictionary.Add throws on a
			// repeated phase number, and this parsing runs outside the try block further down.
			Dictionary<decimal, string> fileHcssPhases = new Dictionary<decimal, string>(); //fileHCSSPhases, dicTargetPhaseNumPhaseName,
			Dictionary<decimal, string> jobPhases = new Dictionary<decimal, string>();
			List<string> lineItems = new List<string>(); //lineInBudBlots
			List<string> invalidPhases = new List<string>(); //lstInvalidPhases
			List<string> phasesToRename = new List<string>(); //lstPhasesToRename
			List<string> remainingPhases = new List<string>(); //lstPhasesRemainingInJob

			// True only between a #PHASES# marker and the next #LINES# marker. Lines before any
			// marker are read as detail lines.
			bool foundPhases = false;
			string line;
			// Starts from the line the caller already consumed and stops when ReadLine returns
			// null at end of file.
			for (line = firstLine; line != null; line = reader.ReadLine())
			{
				//Search for Phase section separators...
				if (line.Trim() == "#PHASES#")
				{
					foundPhases = true; //begin looking for phase data
				}
				else if (line.Trim() == "#LINES#")
				{
					foundPhases = false; //resume looking for job cost details;
				}
				//if you have a line that is NOT a separator...
				else if (foundPhases == true) //currently in the middle of finding phases
				{
					if (line.Contains(","))
					{
						//make sure the phase number is valid and the text has a phase name
						decimal phaseNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref line, ","));
						string phaseName = line.Trim();
						if (phaseNumber > 0 && phaseName.Length > 0)
						{
							// Stores the untrimmed remainder, so any surrounding spaces take part
							// in the rename comparison and are written to jobphs.phsnme.
							fileHcssPhases.Add(phaseNumber, line);
						}
					}
				}
				else if (line.Trim().Length > 0 && line.Contains(","))   //not outside of details data and not an empty line;  //found budget detail data!
				{
					// A non-blank detail line without a comma is skipped, like a phase line
					// without a comma.
					decimal phaseNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(line.Substring(0, line.IndexOf(','))); //found phase;
					// Phase 0 is always accepted even though it is never defined in the file. Such
					// lines are imported with phsnum 0.
					if (fileHcssPhases.ContainsKey(phaseNumber) || phaseNumber == 0)
					{
						lineItems.Add(line.Trim()); //budget details for phases defined in this file
					}
					else
					{
						// One entry is added per offending line, not per phase. Three lines for
						// undefined phase 7 add "7" three times, and the message then lists it
						// three times.
						invalidPhases.Add(phaseNumber.ToString()); //append phaseNum to lstInvalidPhases
					}
				} //else skip empty line

			}

			//get Phases already defined in this Job (jobPhases),, dicExistingJobPhases, 
			string strExistingPhases = string.Empty; //txtPhaseReminder 
			// Fetches the job's existing phases above 0. In each converted row, index 1 holds
			// phsnum and index 2 holds phsnme.
			string strJobPhases = "Select phsnum, phsnme from jobphs where recnum = " + job.ToString() + " And phsnum > 0";
			string[] acc = new string[3];
			var jobPhaseDetails = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strJobPhases);
			List<string> alst = jobPhaseDetails.GetFieldData();
			foreach (string var in alst)
			{
				acc = ZalriRix.StringUtilities.MBString.ConvertToStringArray(var);
				jobPhases.Add(ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[1]), acc[2]);
			}

			//look for changes
			if (jobPhases.Count > 0)   //job already has some phases,
			{
				//look to see if there are phases getting renamed in the import
				foreach (KeyValuePair<decimal, string> fileHcssPhase in fileHcssPhases)
				{
					// Only phases present in both the file and the job are checked. The comparison
					// ignores case but not spacing, so "Paving" versus "PAVING" is not a rename,
					// while a trailing space is.
					if (jobPhases.ContainsKey(fileHcssPhase.Key) && fileHcssPhase.Value.ToUpper() != jobPhases[fileHcssPhase.Key].ToUpper()) //make case insensitive
					{
						phasesToRename.Add("Phase# " + fileHcssPhase.Key.ToString() + " will be renamed" + " from '" + jobPhases[fileHcssPhase.Key].ToString() + "' to '" + fileHcssPhase.Value.ToString() + "'");
					}
				}

				//look to see if there are phases that exist in the job that WILL NOT get overwritten in the import
				foreach (KeyValuePair<decimal, string> jobPhase in jobPhases)
				{
					// Existing job phases missing from the file are kept by the import; they are
					// only listed for the user here.
					if (fileHcssPhases.ContainsKey(jobPhase.Key) == false)
					{
						remainingPhases.Add("Phase# " + jobPhase.Key.ToString() + " - " + jobPhase.Value.ToString());
					}
				}

				// The reminder text is built only when the job already has phases and at least one
				// of them is renamed or left alone. The invalid-phase section below is added
				// whatever the job holds.
				if (phasesToRename.Count > 0 || remainingPhases.Count > 0)
				{
					//begin strExistingPhases
					strExistingPhases = "Reminder: This budget file contains phases." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
					//if there are phases getting renamed
					if (phasesToRename.Count > 0)
					{
						strExistingPhases = strExistingPhases + "The following existing phases will be renamed with the phase names from the budget file:" + GlobalConstants.CrtLnf;

						//if renamed phase, tell USER
						foreach (string strPhase in phasesToRename)
						{
							strExistingPhases = strExistingPhases + strPhase + GlobalConstants.CrtLnf;
						}
						if (remainingPhases.Count > 0)
						{
							strExistingPhases = strExistingPhases + GlobalConstants.CrtLnf; //blank line
						}
					}
					//if there are remaining phases for this job
					if (remainingPhases.Count > 0)
					{
						strExistingPhases = strExistingPhases + "The following existing phases are not in this budget file and will remain as part of this job:" + GlobalConstants.CrtLnf;

						//if phase won't be involved in import, tell USER
						foreach (string strPhase in remainingPhases)
						{
							strExistingPhases = strExistingPhases + strPhase + GlobalConstants.CrtLnf;
						}
					}
				}
			}

			//if there are phases with no definition in the file, 
			if (invalidPhases.Count > 0)
			{
				string delim = string.Empty;

				// Detail lines for these phases were already left out of lineItems during parsing,
				// so this message only reports that they were dropped.
				strExistingPhases = strExistingPhases + "The following phase numbers are listed in the details of this budget file but are not defined in the phases section of the file. Budget lines assigned to these phases will not be imported:" + GlobalConstants.CrtLnf;

				//if phase won't be imported, tell USER
				foreach (string strPhase in invalidPhases)
				{
					// delim is empty for the first entry only. Entries "7" and "9" give "7, 9" and
					// then a closing period.
					strExistingPhases = strExistingPhases + delim + strPhase;
					delim = ", ";
				}

				strExistingPhases = strExistingPhases + ".";
			}

			//confirm to continue the import (but only if there are phase messages)
			if (strExistingPhases.Length > 0)
			{
				//confirm to continue the import (but only if there are phase messages)
				strExistingPhases = strExistingPhases + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
				// The Yes/No prompt appears only when some phase message was built. With no
				// messages the import goes straight on.
				strExistingPhases = strExistingPhases + "Do you want to continue importing this budget file?";
				// Resets the cursor to default before showing the modal prompt. Answering No
				// returns before any database work.
				using (var scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
				{
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
					var result = scrollableMessage.Show(strExistingPhases, ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.Button1, true);
					if (result == DialogResult.No)
					{
						return;
					}
				}
			}

			//make sure something is there to import
			if (lineItems.Count == 0)
			{
                // This is checked after the phase confirmation. A file whose details all point at
                // undefined phases therefore shows both the warning and this message.
                MBMessageBox.mbMsgBox("Unable to import budget. There are no budget lines in the selected file to import.");
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			try
			{
				//open a transaction
				using (var conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					// All phase, budget and budget-line writes below share this transaction. They
					// are committed together only after every line passes its cost code check.
					using (var transaction = conn.BeginTransaction())
					{

						//deal with phases...
						//--add phases that don't exist (phaseNumber > 0), rename phases that do exist with different names
						foreach (KeyValuePair<decimal, string> fileHcssPhase in fileHcssPhases)
						{
							if (fileHcssPhase.Key > 0) //phase number of zero is None
							{
								// Phases that already exist get their name overwritten, matched by
								// phsnum and recnum. Phases that do not exist are inserted as
								// child rows that reference the job's actrec _idnum.
								if (jobPhases.ContainsKey(fileHcssPhase.Key)) //{update phase name}
								{
									var whclDic = new Dictionary<string, string>()
									{
										{"phsnum", fileHcssPhase.Key.ToString()},
										{"recnum", job.ToString()}
									};
									MiddleMan.IsUpdatedField(transaction, "jobphs", "phsnme", fileHcssPhase.Value, whclDic, false);
								}
								else //{Add phase to job}
								{
									string idNum = MiddleMan.GetField(transaction, "actrec", "_idnum", job.ToString(), "recnum");

									var whclInfo = new List<RecordDataInfo>()
									{
										new RecordDataInfo("_idref", idNum),
										new RecordDataInfo("recnum", job.ToString()),
										new RecordDataInfo("phsnum", fileHcssPhase.Key.ToString()),
										new RecordDataInfo("phsnme", fileHcssPhase.Value)
									};
									MiddleMan.AddNewChildRecord(transaction, "jobphs", whclInfo);
								}
							}
						}

						//get rid of existing budget records
						strJobPhases = "Select recnum from bdglin where recnum = " + job.ToString();
						// Removes every bdglin row for the job before inserting, so the file
						// replaces the whole budget rather than merging into it.
						MiddleMan.DeleteRecords(transaction, strJobPhases);

						//increment or insert master budget records
						string budgetGUID = string.Empty;
						// Either branch leaves budgetGUID holding the budget master's _idnum. Each
						// new bdglin row uses it as its _idref.
						if (MiddleMan.RecordExists(transaction, "budget", job.ToString(), "recnum") == false) //insert
						{
							var whclInfo = new List<RecordDataInfo>()
							{
								new RecordDataInfo("recnum", job.ToString()),
								new RecordDataInfo("edtdte", ZalriRix.DateUtilities.MBDate.CurDte()),
								new RecordDataInfo("usrnme", GlobalConstants.CurUsr)
							};
							MiddleMan.AddNewParentRecord(transaction, "budget", whclInfo, out budgetGUID);
						}
						else //increment master edit
						{
							// Field names and values are parallel tab-separated lists. Both end in
							// a tab so that their entries line up.
							string setVal = ZalriRix.DateUtilities.MBDate.CurDte() + "\t" + GlobalConstants.CurUsr + "\t";
							string setFld = "edtdte\tusrnme\t";
							MiddleMan.IsUpdatedField(transaction, "budget", setFld, setVal, job.ToString(), "recnum", false);
							budgetGUID = MiddleMan.GetField(transaction, "budget", "_idnum", job.ToString(), "recnum");
						}

						//Declare some local variables
						decimal cdePhsNum = default(decimal);
						decimal lastPhase = default(decimal);
						// This is the line number within a phase. It restarts whenever the phase
						// changes from the previous line, so phases 1,1,2,1 in file order give
						// linnum 1,2,1,1.
						long lngPhsCde = default(long);

						//step through each budget LINE TO IMPORT
						foreach (string bill in lineItems)
						{
							string value = bill;
							//get the phsnum in string BUT remove it from the data
							cdePhsNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ","));

							// lastPhase starts at 0, so a first line in phase 0 keeps the counter
							// at 0 and still gets linnum 1 after the increment.
							if (cdePhsNum != lastPhase)
							{
								lngPhsCde = 0;
								lastPhase = cdePhsNum;
							}

							decimal cdenum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ","));
							// Each line's cost code must already exist in cstcde. One missing code
							// rolls back the whole import, including the phase changes and the
							// delete above.
							if (MiddleMan.RecordExists(transaction, "cstcde", cdenum.ToString(), "recnum") == false)
							{
                                MBMessageBox.mbMsgBox("Unable to import budget. The file contains a budget line for cost code " + cdenum.ToString() + ", but this cost code number doesn't exist in the database.");
								//rollback transaction
                                transaction.Rollback();
								return;
							}

							// The counter is increased only after the cost code check passes, so
							// linnum starts at 1.
							lngPhsCde++;

							//add new child section
							var whclInfo = new List<RecordDataInfo>()
							{
								new RecordDataInfo("_idref", budgetGUID),
								new RecordDataInfo("recnum", job.ToString()),
								new RecordDataInfo("phsnum", cdePhsNum.ToString()),
								new RecordDataInfo("linnum", lngPhsCde.ToString()),
								new RecordDataInfo("cstcde", cdenum.ToString()),
								new RecordDataInfo("hrsbdg", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("matbdg", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("labbdg", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("eqpbdg", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("subbdg", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("othbdg", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("usrcs6", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("usrcs7", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("usrcs8", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("usrcs9", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("ttlbdg", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("untdsc", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("estunt", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("untcst", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("usrdf1", ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref value, ",")),
								new RecordDataInfo("ntetxt", value)
							};
							// Once phase and cost code are removed, the remaining comma fields
							// fill hrsbdg through usrdf1 in file order. Whatever is left after
							// usrdf1, commas included, becomes ntetxt.
							MiddleMan.AddNewChildRecord(transaction, "bdglin", whclInfo);
						}

						//commit the database changes
						transaction.Commit();
					}
				}
			}
			catch (Exception e)
			{
				// Any exception in the transaction block ends up here with the cursor reset. The
				// code after the catch, including the recall and the success message, is skipped.
				Cursor.Current = Cursors.Default;
                MessageStrings.ShowSQLErrorMessage("Unable to import HCSS budget. Error information: " + e.Message);
				return;
			}

			//clear the txt file for file location
			Text1[0].Text = string.Empty;

			//clear changes
			Changes = 0;

			Cursor.Current = Cursors.Default;

            //mimic old VB action to update recall.list on a save with a NEW job
			if (!(LstRcd + "\t").StartsWith(job.ToString() + "\t", StringComparison.Ordinal))
            {
				// Prefixes the job only when LstRcd does not already start with it. A tab is
				// appended to both sides so that job 12 is not mistaken for "123". For example,
				// LstRcd "123\t45" does not start with "12\t", so it becomes "12\t123\t45".
				LstRcd = job.ToString() + "\t" + LstRcd;
			}

			//recall the data
			Mnu_Recall_Click(Mnu_Recall, new System.EventArgs());

            // Shown after the recall, so the form already shows the imported budget when the
            // message appears.
            MBMessageBox.mbMsgBox("HCSS template file has been imported and saved.");

			//set focus back to grid
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);

		}


		//***************************Click Event*********************************
		public void Mnu_ImportGrid_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A tagged menu item whose action is restricted by FormManager ends the handler before
			// anything happens.
			if( ((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()) ) { return; }

			//----- If the grid is populated, warn user that importing a budget will overwrite any current data -----
			int recordCounter = 0;
						string textinblockslin = string.Empty;

			string locationOfFile = string.Empty;
			decimal totalinGrid;

			//get the total for all cells in the grid.  If the total is larger than 0, and
			//the user doesn't want to continue the import, exit the sub.
			totalinGrid = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 1);
			// Grd_Ttl sums grid column 1. Only a positive total triggers the overwrite warning, so
			// a grid whose total is zero or negative is overwritten without asking.
			if (totalinGrid > 0)
			{
				if (MBMessageBox.mbMsgBox("Reminder: Importing a template will overwrite the existing budget.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
				{
					return;
				}
			}
			try
			{
				using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// An empty result, for example when the dialog is cancelled, skips the whole
					// import and leaves Changes alone.
					locationOfFile = ZalriRix.MasterBuilder.IO.FileIO.Fil_Fle_Nme_OpenFileDialog("*.Budget_Grid", " Budget Grid (*.Budget_Grid)|*.Budget_Grid", PathHelper.CompanyDataFolderUNC, "Import Template Budget Grid File ", "");
					System.Windows.Forms.Application.DoEvents();
					if (locationOfFile.Length > 0)
					{
						//Let the user know to wait;
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        using (GenReader fileReader = new GenReader(locationOfFile))
						{
							System.Windows.Forms.Application.DoEvents();
							// Each pass selects columns 1 through 17 of one row and assigns the
							// file line to Clip, which spreads it across that selection.
							Grid1.Col = 1;
							Grid1.Redraw = false;
							// Each file line fills one grid row across columns 1 through 17
							// through Clip. Rows are added only as needed; rows past the last
							// file line are cleared after the loop.
							while ((textinblockslin = fileReader.ReadLine()) != null)
							{
								recordCounter++;
								// Row 0 is the header row, so data rows are numbered from 1. With
								// Rows = 5 (header plus 4 data rows), the fifth file line finds 4
								// < 5 and adds a row at index 5.
								if ((Grid1.Rows - 1) < recordCounter)
								{
									Grid1.AddItem("", recordCounter);
								}
								Grid1.Row = recordCounter;
								Grid1.RowSel = recordCounter;
								Grid1.ColSel = 17;
								Grid1.Clip = textinblockslin;
							}
						}
						// Rows beyond the last file line keep their cells but are blanked in
						// columns 1 through 17. A shorter template therefore leaves no stale
						// values.
						for (int r = recordCounter + 1; r < Grid1.Rows; r++)
						{
							for (int c = 1; c <= 17; c++)
							{
								Grid1.set_TextMatrix(r, c, "");
							}
						}
						//put cursor back
						Grid1.Row = 1;
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						// Grd_Ren and Dsp_Ttl run while Redraw is still off. Redraw is turned back
						// on only after the totals are in place. Changes = -1 then marks the form
						// changed.
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ren(Grid1, 1);
						Dsp_Ttl(conn); //Put total on bottom;
						Grid1.Redraw = true;
                        MBMessageBox.mbMsgBox("Grid Template import complete!");

						//set changes to TRUE if the user actually imports a budget file
						Changes = -1;
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is logged before the message. Grid redraw is not turned back on in
				// this path.
				Sage.Diagnostics.Log.Exception(ex, "", "");
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MBMessageBox.mbMsgBox("Unable to import budget grid. Error information: " + ex.Message);
			}

		}

		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			//New Toolbar button
			FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			// The menu command focuses the toolbar's btnNew item and then passes it as the sender
			// to the toolbar handler, so both entry points share one path.
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);

		}


		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Keeps the note text from before editing so that DisplayImportantNote receives the
			// old value after Frm_Edt_Nte has changed Text1[33].
			string notesCurrent = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			//Disable Budget Code ComboBox if the information in the form has changed
			if (IsRecordChanged() != 0)
			{
				// Frm_Edt_Nte can update Changes by ref. Once the record counts as changed, the
				// budget code combo is disabled.
				BdgtCombo.Enabled = false;
			}

			if (GlobalConstants.HideImportantNotesPopUpOnSave == false)
				DisplayImportantNote(notesCurrent);
			else
				ImportantNotes.Visible = false;


		}
		//***************************Click Event*********************************
		public void Mnu_PhaseRecap_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The same security gate as the grid import applies: a tagged menu item with a
			// restricted action returns at once.
			if( ((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()) ) { return; }


            // One connection serves both the budget-line query and the per-phase name lookups.
            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
            System.Text.StringBuilder data = new System.Text.StringBuilder();
			data.Append(string.Empty);
            string phsnme = string.Empty;
            string strSql = string.Empty;
            decimal sumGtttHrs = default(decimal);
            decimal sumGtttMat = default(decimal);
            decimal sumGtttLab = default(decimal);
            decimal sumGtttEqp = default(decimal);
            decimal sumGtttSub = default(decimal);
            decimal sumGtttOth = default(decimal);
            decimal sumGtttCs6 = default(decimal);
            decimal sumGtttCs7 = default(decimal);
            decimal sumGtttCs8 = default(decimal);
            decimal sumGtttCs9 = default(decimal);
            decimal sumGtttBtb = default(decimal);
            decimal sumGtttHrs1 = default(decimal);
            decimal sumGtttMat1 = default(decimal);
            decimal sumGtttLab1 = default(decimal);
            decimal sumGtttEqp1 = default(decimal);
            decimal sumGtttSub1 = default(decimal);
            decimal sumGtttOth1 = default(decimal);
            decimal sumGtttCs61 = default(decimal);
            decimal sumGtttCs71 = default(decimal);
            decimal sumGtttCs81 = default(decimal);
            decimal sumGtttCs91 = default(decimal);
            decimal sumGtttBtb1 = default(decimal);
            decimal sumGtthrsPhs = default(decimal);
            decimal sumGtthrsPhs1 = default(decimal);
            decimal sumGttmatPhs = default(decimal);
            decimal sumGttmatPhs1 = default(decimal);
            decimal sumGttlabPhs = default(decimal);
            decimal sumGttlabPhs1 = default(decimal);
            decimal sumGtteqpPhs = default(decimal);
            decimal sumGtteqpPhs1 = default(decimal);
            decimal sumGttsubPhs = default(decimal);
            decimal sumGttsubPhs1 = default(decimal);
            decimal sumGttothPhs = default(decimal);
            decimal sumGttothPhs1 = default(decimal);
            decimal sumGttcs6Phs = default(decimal);
            decimal sumGttcs6Phs1 = default(decimal);
            decimal sumGttcs7Phs = default(decimal);
            decimal sumGttcs7Phs1 = default(decimal);
            decimal sumGttcs8Phs = default(decimal);
            decimal sumGttcs8Phs1 = default(decimal);
            decimal sumGttcs9Phs = default(decimal);
            decimal sumGttcs9Phs1 = default(decimal);
            decimal sumGttbtbPhs = default(decimal);
            decimal sumGttbtbPhs1 = default(decimal);
            decimal recnum;
			recnum = 0;

			// For example, 1234567.5 formats as "1,234,567.50" and 0 as "0.00", using the current
			// culture's separators.
			string strFormat = "###,###,###,###,##0.00";

            // The recap uses the job number in Text1[0] and reads saved bdglin rows, not the
            // values currently in the grid.
            recnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text); //get record number;

			//get contents of file and put in grid
            strSql = "Select phsnum,hrsbdg,matbdg,labbdg,eqpbdg,subbdg,othbdg," + "usrcs6,usrcs7,usrcs8,usrcs9,ttlbdg," + "hrsorg,matorg,laborg,eqporg,suborg,othorg," + "cs6org,cs7org,cs8org,cs9org,ttlorg " + "From BdgLin " + "Where RecNum = " + recnum.ToString() + " And " + "CstCde > 0 " + "Order By phsnum";
            string[] acc = new string[24];
            ZalriRix.DataAccess.RowData allBudgetLine = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(conn, strSql);
            List<string> alst = allBudgetLine.GetFieldData();
			int i = 0;
            // Rows arrive ordered by phsnum and include only cost codes above 0. Each outer pass
            // consumes one run of rows with the same phase and produces one recap row. An empty
            // result produces no rows.
            while (i < alst.Count)
			{
				acc = ZalriRix.StringUtilities.MBString.ConvertToStringArray(alst[i]);
                sumGtthrsPhs1 = 0;
                sumGttmatPhs1 = 0;
                sumGttlabPhs1 = 0;
                sumGtteqpPhs1 = 0;
                sumGttsubPhs1 = 0;
                sumGttothPhs1 = 0;
                sumGttcs6Phs1 = 0;
                sumGttcs7Phs1 = 0;
                sumGttcs8Phs1 = 0;
                sumGttcs9Phs1 = 0;
                sumGttbtbPhs1 = 0;
                sumGtthrsPhs = 0;
                sumGttmatPhs = 0;
                sumGttlabPhs = 0;
                sumGtteqpPhs = 0;
                sumGttsubPhs = 0;
                sumGttothPhs = 0;
                sumGttcs6Phs = 0;
                sumGttcs7Phs = 0;
                sumGttcs8Phs = 0;
                sumGttcs9Phs = 0;
                sumGttbtbPhs = 0;
                decimal bid = ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[1]);
                decimal box = bid;
                // bid is the phase of the current group and box is the phase of the row just
                // loaded. The inner loop keeps adding as long as they match. Columns 2–12 are
                // budget amounts and 13–23 are original amounts.
                while (i < alst.Count && bid == box)
                {
                    sumGtthrsPhs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[2]);
                    sumGttmatPhs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[3]);
                    sumGttlabPhs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[4]);
                    sumGtteqpPhs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[5]);
                    sumGttsubPhs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[6]);
                    sumGttothPhs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[7]);
                    sumGttcs6Phs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[8]);
                    sumGttcs7Phs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[9]);
                    sumGttcs8Phs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[10]);
                    sumGttcs9Phs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[11]);
                    sumGttbtbPhs += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[12]);
                    sumGtthrsPhs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[13]);
                    sumGttmatPhs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[14]);
                    sumGttlabPhs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[15]);
                    sumGtteqpPhs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[16]);
                    sumGttsubPhs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[17]);
                    sumGttothPhs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[18]);
                    sumGttcs6Phs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[19]);
                    sumGttcs7Phs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[20]);
                    sumGttcs8Phs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[21]);
                    sumGttcs9Phs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[22]);
                    sumGttbtbPhs1 += ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[23]);
					i++;
                    if (i < alst.Count)
                    {
                        acc = ZalriRix.StringUtilities.MBString.ConvertToStringArray(alst[i]);
                        box = ZalriRix.StringUtilities.MBString.Str_Num_Val(acc[1]);
                    }
                    else
                    {
                        // A value of -1 ends the inner loop once the last row has been added.
                        box = -1;
                    }
                }
                // Each phase subtotal is added to the grand totals only after its group closes.
                sumGtttHrs += sumGtthrsPhs;
                sumGtttMat += sumGttmatPhs;
                sumGtttLab += sumGttlabPhs;
                sumGtttEqp += sumGtteqpPhs;
                sumGtttSub += sumGttsubPhs;
                sumGtttOth += sumGttothPhs;
                sumGtttCs6 += sumGttcs6Phs;
                sumGtttCs7 += sumGttcs7Phs;
                sumGtttCs8 += sumGttcs8Phs;
                sumGtttCs9 += sumGttcs9Phs;
                sumGtttBtb += sumGttbtbPhs;
                sumGtttHrs1 += sumGtthrsPhs1;
                sumGtttMat1 += sumGttmatPhs1;
                sumGtttLab1 += sumGttlabPhs1;
                sumGtttEqp1 += sumGtteqpPhs1;
                sumGtttSub1 += sumGttsubPhs1;
                sumGtttOth1 += sumGttothPhs1;
                sumGtttCs61 += sumGttcs6Phs1;
                sumGtttCs71 += sumGttcs7Phs1;
                sumGtttCs81 += sumGttcs8Phs1;
                sumGtttCs91 += sumGttcs9Phs1;
                sumGtttBtb1 += sumGttbtbPhs1;
                // Phase rows take their label from jobphs.phsnme for this job. Phase 0 has no
                // jobphs lookup and is labelled "0 None".
                if (bid != 0)
                {
                    var whclDic = new Dictionary<string, string>()
                    {
                        {"phsnum", bid.ToString()},
                        {"recnum", recnum.ToString()}
                    };
                    phsnme = ZalriRix.DataAccess.MiddleMan.GetField(conn,
                                                                    "jobphs",
                                                                    "phsnme",
                                                                    whclDic);
                    data.Append(bid.ToString() + " - " + phsnme + "\t");
                }
                else
                {
                    data.Append("0 None" + "\t");
                }
                data.Append(sumGtthrsPhs.ToString(strFormat) + "\t");
                data.Append(sumGttmatPhs.ToString(strFormat) + "\t");
                data.Append(sumGttlabPhs.ToString(strFormat) + "\t");
                data.Append(sumGtteqpPhs.ToString(strFormat) + "\t");
                data.Append(sumGttsubPhs.ToString(strFormat) + "\t");
                data.Append(sumGttothPhs.ToString(strFormat) + "\t");
                data.Append(sumGttcs6Phs.ToString(strFormat) + "\t");
                data.Append(sumGttcs7Phs.ToString(strFormat) + "\t");
                data.Append(sumGttcs8Phs.ToString(strFormat) + "\t");
                data.Append(sumGttcs9Phs.ToString(strFormat) + "\t");
                data.Append(sumGttbtbPhs.ToString(strFormat) + "\t");
                data.Append(sumGtthrsPhs1.ToString(strFormat) + "\t");
                data.Append(sumGttmatPhs1.ToString(strFormat) + "\t");
                data.Append(sumGttlabPhs1.ToString(strFormat) + "\t");
                data.Append(sumGtteqpPhs1.ToString(strFormat) + "\t");
                data.Append(sumGttsubPhs1.ToString(strFormat) + "\t");
                data.Append(sumGttothPhs1.ToString(strFormat) + "\t");
                data.Append(sumGttcs6Phs1.ToString(strFormat) + "\t");
                data.Append(sumGttcs7Phs1.ToString(strFormat) + "\t");
                data.Append(sumGttcs8Phs1.ToString(strFormat) + "\t");
                data.Append(sumGttcs9Phs1.ToString(strFormat) + "\t");
                // Each recap row has 23 tab-separated cells, a label followed by 22 formatted
                // sums, and ends in a carriage return.
                data.Append(sumGttbtbPhs1.ToString(strFormat) + "\r");
            }
			// The totals row is added only if at least one phase row was written. It starts with
			// an empty label cell.
			if (data.ToString() != "")
			{
				data.Append("\t");
				data.Append(sumGtttHrs.ToString(strFormat) + "\t");
				data.Append(sumGtttMat.ToString(strFormat) + "\t");
				data.Append(sumGtttLab.ToString(strFormat) + "\t");
				data.Append(sumGtttEqp.ToString(strFormat) + "\t");
				data.Append(sumGtttSub.ToString(strFormat) + "\t");
				data.Append(sumGtttOth.ToString(strFormat) + "\t");
				data.Append(sumGtttCs6.ToString(strFormat) + "\t");
				data.Append(sumGtttCs7.ToString(strFormat) + "\t");
				data.Append(sumGtttCs8.ToString(strFormat) + "\t");
				data.Append(sumGtttCs9.ToString(strFormat) + "\t");
				data.Append(sumGtttBtb.ToString(strFormat) + "\t");
				data.Append(sumGtttHrs1.ToString(strFormat) + "\t");
				data.Append(sumGtttMat1.ToString(strFormat) + "\t");
				data.Append(sumGtttLab1.ToString(strFormat) + "\t");
				data.Append(sumGtttEqp1.ToString(strFormat) + "\t");
				data.Append(sumGtttSub1.ToString(strFormat) + "\t");
				data.Append(sumGtttOth1.ToString(strFormat) + "\t");
				data.Append(sumGtttCs61.ToString(strFormat) + "\t");
				data.Append(sumGtttCs71.ToString(strFormat) + "\t");
				data.Append(sumGtttCs81.ToString(strFormat) + "\t");
				data.Append(sumGtttCs91.ToString(strFormat) + "\t");
				data.Append(sumGtttBtb1.ToString(strFormat) + "\r");
			}

			// The Dlg globals are the hand-off to the shared grid form, so all of them must be set
			// before Frm_Shw_Frm is called.
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgDta = data.ToString();
			GlobalConstants.DlgTtl = "Budget Recap";
            GlobalConstants.DlgTag = "bdglin.phsnum,bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg," + "bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg," + "bdglin.hrsorg,bdglin.matorg,bdglin.laborg,bdglin.eqporg,bdglin.suborg," + "bdglin.othorg,bdglin.cs6org,bdglin.cs7org,bdglin.cs8org,bdglin.cs9org," + "bdglin.ttlorg";

            // The column headers after "Phases" are copied from Grid1's header row, columns 2–12
            // and 18–28. These give 22 titles in the same order as the 22 sums in each data row.
            GlobalConstants.DlgFmt =
                "Row  |" +
                "<Phases         |>" +
                Grid1.get_TextMatrix(0, 2) + "|>" +
                Grid1.get_TextMatrix(0, 3) + "|>" +
                Grid1.get_TextMatrix(0, 4) + "|>" +
                Grid1.get_TextMatrix(0, 5) + "|>" +
                Grid1.get_TextMatrix(0, 6) + "|>" +
                Grid1.get_TextMatrix(0, 7) + "|>" +
                Grid1.get_TextMatrix(0, 8) + "|>" +
                Grid1.get_TextMatrix(0, 9) + "|>" +
                Grid1.get_TextMatrix(0, 10) + "|>" +
                Grid1.get_TextMatrix(0, 11) + "|>" +
                Grid1.get_TextMatrix(0, 12) + "|>" +
                Grid1.get_TextMatrix(0, 18) + "|>" +
                Grid1.get_TextMatrix(0, 19) + "|>" +
                Grid1.get_TextMatrix(0, 20) + "|>" +
                Grid1.get_TextMatrix(0, 21) + "|>" +
                Grid1.get_TextMatrix(0, 22) + "|>" +
                Grid1.get_TextMatrix(0, 23) + "|>" +
                Grid1.get_TextMatrix(0, 24) + "|>" +
                Grid1.get_TextMatrix(0, 25) + "|>" +
                Grid1.get_TextMatrix(0, 26) + "|>" +
                Grid1.get_TextMatrix(0, 27) + "|>" +
                Grid1.get_TextMatrix(0, 28);
			GlobalConstants.DlgTxt = "";
			GlobalConstants.AllowGridSortOnGroupedGrid = true; //allow sorting in grouped recaps
			// Counts the carriage returns and subtracts one for the totals row. For example, three
			// phase rows plus totals give 4 CRs, so the value is 3. When there is no data it comes
			// out as -1.
			GlobalConstants.RowCountBeforeGroup = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1; //determines whether row <X> contains all records
			// Opens the shared grid form last, after every Dlg value and the grouping flags have
			// been set.
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }

		} //Frm6_2_Mnu_PhaseRecap_Click

    }
}
