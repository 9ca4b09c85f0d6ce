/*
 * Loads, saves, starts, recalls, prints and validates a job's takeoff on the 9-5 form. Dsp_Rcd
 * checks the job and the user's access, clears what the last takeoff left, reads the takeoff,
 * attachments and custom fields, and zeroes Changes at the end. Mnu_Save_Click runs IsDataValid,
 * then writes in one transaction the ptotkf header (HeaderRecordData), the tkflin lines (Sav_Tkf)
 * and the glbvar project values from Grid1, all tied to the job number and the header's _idnum. A
 * disabled job box (Text1[0]) is the shared sign that a job is loaded: Dsp_Rcd disables it,
 * Mnu_New_Click enables it again, and save and recall test it. The remaining helpers validate the
 * summary tab and custom fields, fill combos, cache tax rates and read rows for template export.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Takeoffs;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: a takeoff is read, shown, saved, started and printed as the other Estimating
	// screens do with their records (9-2/9-3 Dsp_Rcd, Mnu_New_Click, Mnu_Save_Click,
	// Mnu_Recall_Click, Mnu_Print_Click, Mnu_Attachments_Click). A takeoff's record number is the
	// job number: ptotkf holds the header, tkflin the lines and glbvar the project values.
	internal partial class Frm9_5 : VbxForm
	{
		/// <summary>
		/// Shows the takeoff of a job; a job with no takeoff yet starts an empty one on the job's
		/// bid items and phases.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			// A zero or negative job number is ignored without a message.
			if (RcdNum <= 0)
			{
				return;
			}
			// The job must exist in actrec and the user must have access to it. Either failure
			// clears the job box and puts focus back on it, leaving the current display as it was.
			if (!MiddleMan.RecordExists(connection, "actrec", RcdNum.ToString(), "recnum"))
			{
				MBMessageBox.mbMsgBox("Job number " + RcdNum.ToString() + " was not found.");
				Text1[0].Text = string.Empty;
				FormManager.Frm_Set_Fcs(Text1[0]);
				return;
			}
			if (!JobSecurity.HasAccessToJobRecord(RcdNum))
			{
				MBMessageBox.mbMsgBox("You don't have security access to this job.");
				Text1[0].Text = string.Empty;
				FormManager.Frm_Set_Fcs(Text1[0]);
				return;
			}

			mblnLoadingTakeoff = true;
			this.Cursor = Cursors.WaitCursor;
			// Decides whether the delete and history menus are offered at the end.
			isExistingTakeoff = MiddleMan.RecordExists(connection, "ptotkf", RcdNum.ToString(), "recnum");

			// Clears what the previous takeoff left in the combos, the tags and the grids.
			taggedRows.Clear();
			// Combos 1 to 8 are emptied before the takeoff is read into them again.
			for (int i = 1; i <= 8; i++)
			{
				ptotkfcomb[i].Items.Clear();
			}
			// Row 0 and column 0 are kept; only the data area of Grid1 is erased.
			GridManager.Grd_Ers(Grid1, 1, Grid1.Rows - 1, 1, Grid1.Cols - 1, true);
			vendorRates.Clear();

			Text1[0].Text = RcdNum.ToString();
			// The job's sales tax district goes to the parts entered on the takeoff.
			TaxDst = MiddleMan.GetField(connection, "actrec", "slstax", RcdNum.ToString(), "recnum");
			Red_Tkf(connection);
			// Disabling the job box marks the takeoff as loaded; Mnu_Save_Click refuses to save
			// while the box is enabled.
			Text1[0].Enabled = false;
			// In the Professional edition only, the rates of the job's tax district are cached
			// under jobKey; this needs TaxDst, which is read above.
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Professional)
			{
				CacheVendorTaxRates(connection, jobKey);
			}

			string jobName = MiddleMan.GetField(connection, "actrec", "jobnme", RcdNum.ToString(), "recnum");
			formBasicCaption = "9-5 Takeoffs" + (jobName.Length > 0 ? " - " + jobName : string.Empty);
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

			// LstRcd is the job that Mnu_Recall_Click brings back.
			LstRcd = RcdNum.ToString();
			PrvRcd = RcdNum;
			// The last bid item and phase are taken from the combo selections, or 0 when nothing
			// is selected.
			LstItm = ptotkfcomb[1].SelectedItem == null ? 0 : MBString.Str_Num_Val(ptotkfcomb[1].SelectedItem.ToString());
			LstPhs = ptotkfcomb[5].SelectedItem == null ? 0 : MBString.Str_Num_Val(ptotkfcomb[5].SelectedItem.ToString());

			_dropMan.Populate("ptotkf", RcdNum, ThsFle, RcdNum, RcdNum.ToString(), "Takeoff");
			FormManager.Frm_Load_Attachment_Button(_dropMan.HasUndeletedItems(), this);

			_udfMan.ClearData();
			_udfMan.Populate(ThsFle, RcdNum);
			RefreshCustomFields();
			// The bolted custom field screen opens only when the job has custom field data.
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, false);
			}

			Mnu_Delete.Enabled = isExistingTakeoff;
			Mnu_ViewRecordHistory.Enabled = isExistingTakeoff;
			Mnu_ViewFieldHistory.Enabled = isExistingTakeoff;
			if (IsShowingFieldHistory)
			{
				SetFieldHistoryIndicators();
			}

			Grd_Gtl();
			Clc_Smry();
			IsEditLocked = chkLockEdit.Checked;
			// Zeroed last, so loading does not count as an unsaved change.
			Changes = 0;
			_udfMan.Changes = false;
			mblnLoadingTakeoff = false;
			this.Cursor = Cursors.Default;
		}

		public void Mnu_New_Click(object eventSender, EventArgs eventArgs)
		{
			// The exit prompt is fed by IsRecordChanged. A result of 2 stops here. A result of 6
			// saves first and goes on only if nothing is left unsaved. Any other answer drops the
			// changes.
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			LstFcs = 0;
			QryFil = string.Empty;
			PrvRcd = 0;
			LstItm = 0;
			LstPhs = 0;
			// FrmLod is -1 while the form is cleared and goes back to 0 once clearing is done.
			FrmLod = -1;
			// A template form has its template data removed and is reconfigured before the clear.
			if (IsTemplate)
			{
				KillTemplateData();
				ReconfigureForm();
			}
			FormManager.Frm_Clr_Frm(this, ref Changes);
			_dropMan.ClearAll();
			taggedRows.Clear();
			Grid_Data.ClearAll();
			for (int i = 1; i <= 8; i++)
			{
				ptotkfcomb[i].Items.Clear();
			}
			GridManager.Grd_Ers(Grid6, 1, Grid6.Rows - 1, 1, Grid6.Cols - 1, true);
			GridManager.Grd_Ers(Grid1, 1, Grid1.Rows - 1, 1, Grid1.Cols - 1, true);
			GridManager.Grd_Ers(Grid2, 1, Grid2.Rows - 1, 1, Grid2.Cols - 1, true);
			// Grid3 is erased from column 0; the other grids keep column 0.
			GridManager.Grd_Ers(Grid3, 1, Grid3.Rows - 1, 0, Grid3.Cols - 1, true);
			currentRecap = string.Empty;
			vendorRates.Clear();
			FrmLod = 0;

			// Enabling the job box again marks that no takeoff is loaded.
			Text1[0].Enabled = true;
			Text1[0].BackColor = System.Drawing.SystemColors.Window;
			GlobalConstants.TkfJob = string.Empty;
			formBasicCaption = "9-5 Takeoffs";
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
			ImportantNotes.Visible = false;
			mbToolBar1.SetNotesImage(false);
			img_LockIcon.Visible = false;
			lblFinalBidAmount.Text = string.Empty;
			chkLockEdit.Checked = false;
			IsEditLocked = false;
			isExistingTakeoff = false;
			Mnu_Delete.Enabled = false;
			SetExternalUpdateMenuOptionsVisible(false);

			// New history lists, so the last takeoff's field history is not shown for the next
			// one.
			headerHistories = new List<FieldChange>();
			gridHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;

			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			SSTab1.SelectedIndex = 0;
			Changes = 0;
			_udfMan.Changes = false;
			FormManager.Frm_Set_Fcs(Text1[0]);
		}

		/// <summary>
		/// Validates and recalculates the takeoff (IsDataValid), then writes the header, lines,
		/// project values, attachments and custom fields in one transaction. A template is saved to
		/// its template file instead.
		/// </summary>
		public void Mnu_Save_Click(object eventSender, EventArgs eventArgs)
		{
			// A true result from the security check means the user may not save.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}

			if (IsTemplate)
			{
				// A template with no name is named first; cancelling the name saves nothing.
				if (isNewTemplate || templateName.Length == 0)
				{
					string name = SaveAsTemplate();
					if (string.IsNullOrEmpty(name))
					{
						return;
					}
					templateName = name;
					isNewTemplate = false;
				}
				if (!IsDataValid())
				{
					return;
				}
				// A template save writes only the export file, not the database.
				CreateTemplateExportFile(templateName, false);
				Changes = 0;
				return;
			}

			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			// An enabled job box means no takeoff is displayed, so there is no job to save.
			if (job <= 0 || Text1[0].Enabled)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.");
				FormManager.Frm_Set_Fcs(Text1[0]);
				return;
			}
			if (!IsDataValid())
			{
				this.Cursor = Cursors.Default;
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						string takeoffID;
						Dictionary<string, string> jobKeyCriteria = new Dictionary<string, string>();
						jobKeyCriteria.Add("recnum", job.ToString());
						// An existing header is updated in place and its _idnum read back; a new
						// header is added by SaveHeaderRecord, which returns the id.
						if (MiddleMan.RecordExists(transaction, "ptotkf", jobKeyCriteria))
						{
							MiddleMan.IsUpdatedRecord(transaction, "ptotkf", HeaderRecordData(), jobKeyCriteria);
							takeoffID = MiddleMan.GetField(transaction, "ptotkf", "_idnum", job.ToString(), "recnum");
						}
						else
						{
							takeoffID = SaveHeaderRecord(transaction);
						}

						// Every line and project value row is tied to the header by _idref and to
						// the job by recnum.
						Dictionary<string, string> parentFields = new Dictionary<string, string>();
						parentFields.Add("_idref", takeoffID);
						parentFields.Add("recnum", job.ToString());
						Sav_Tkf(transaction, parentFields);
						// Project values are replaced as a whole: the job's glbvar rows are
						// deleted, then Grid1 is saved.
						MiddleMan.DeleteRecord(transaction, "glbvar", jobKeyCriteria);
						DBFunctions.SaveGrid(transaction, "glbvar", Grid1, parentFields);

						_dropMan.UpdateAttachments(job, job);
						_dropMan.Save(transaction);
						_udfMan.UpdateParentRecord(job);
						_udfMan.Save(transaction, string.Empty);

						// Commit is reached only when every write succeeded. On an SQL error the
						// message is shown, the cursor is reset and the form keeps its changes.
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					this.Cursor = Cursors.Default;
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}

			// Clearing Changes lets callers that check IsRecordChanged after saving carry on.
			isExistingTakeoff = true;
			Mnu_Delete.Enabled = true;
			Changes = 0;
			_udfMan.Changes = false;
			TmrFlg = 0;
			this.Cursor = Cursors.Default;
			// A save from the reminder keeps the takeoff open; otherwise the form starts anew
			// as the other entry screens do.
			if (!savingFromReminder)
			{
				Mnu_New_Click(Mnu_New, eventArgs);
			}
		}

		/// <summary>
		/// Writes the takeoff lines of Grid_Data to tkflin in place of those stored, numbering the
		/// lines within each bid item and phase; a tagged line keeps its tag in rowtag.
		/// </summary>
		internal void Sav_Tkf(Transaction transaction, Dictionary<string, string> parentFields)
		{
			// The job normally comes from parentFields; the job box is used only when no recnum is
			// passed.
			string job = parentFields.ContainsKey("recnum") ? parentFields["recnum"] : MBString.Str_Num_Val(Text1[0].Text).ToString();
			Dictionary<string, string> jobLines = new Dictionary<string, string>();
			jobLines.Add("recnum", MBString.Str_Num_Val(job).ToString());
			// All stored lines of the job are deleted first and every non-blank row is written
			// again, so the grid becomes the complete new set.
			MiddleMan.DeleteRecord(transaction, "tkflin", jobLines);

			// Grid column n maps to fields[n-1]: columns 1 and 2 are itmnum and phsnum, and the
			// rest follow the field list in Grid6.Tag.
			string[] fields = ("tkflin.itmnum,tkflin.phsnum," + Convert.ToString(Grid6.Tag)).Split(',');
			bool contractor = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Contractor;
			// MinValue cannot match a real pair, so the first row always starts a new numbering
			// run.
			decimal prevItem = decimal.MinValue;
			decimal prevPhase = decimal.MinValue;
			int lineNumber = 0;

			for (int row = 1; row < Grid_Data.Rows; row++)
			{
				if (Grid_Data.IsBlankRow(row))
				{
					continue;
				}
				decimal item = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 1));
				decimal phase = MBString.Str_Num_Val(Grid_Data.get_TextMatrix(row, 2));
				// Line numbers restart whenever the bid item or phase differs from the previous
				// non-blank row. Rows (1,1), (1,1), (1,2), (2,1) get linnum 1, 2, 1, 1.
				if (item != prevItem || phase != prevPhase)
				{
					lineNumber = 0;
					prevItem = item;
					prevPhase = phase;
				}
				lineNumber++;

				List<RecordDataInfo> recordData = new List<RecordDataInfo>();
				foreach (KeyValuePair<string, string> parent in parentFields)
				{
					recordData.Add(new RecordDataInfo(parent.Key, parent.Value));
				}
				// Fields beyond the grid's column count are skipped.
				for (int col = 1; col <= fields.Length && col < Grid_Data.Cols; col++)
				{
					string field = fields[col - 1].Trim();
					int dot = field.IndexOf('.');
					if (dot >= 0)
					{
						field = field.Substring(dot + 1);
					}
					// Keys, the line number, the tag and pstsbj are set separately, so columns
					// mapped to them are not copied.
					if (field.Length == 0 || field == "recnum" || field == "_idref" || field == "_idnum" || field == "linnum" || field == "rowtag" || field == "pstsbj")
					{
						continue;
					}
					string value = Grid_Data.get_TextMatrix(row, col);
					// Bid item and phase are stored as their numeric values.
					if (col == 1 || col == 2)
					{
						value = MBString.Str_Num_Val(value).ToString();
					}
					else if ((col == 15 && !contractor) || (col >= 22 && col <= 26))
					{
						// Codes are shown as "number - name"; the number is stored.
						value = MBString.Str_Num_Val(value) == 0 ? string.Empty : MBString.Str_Num_Val(value).ToString();
					}
					else if (col == 15)
					{
						// In the Contractor edition column 15 is not a code; it is written as
						// pstsbj below.
						continue;
					}
					recordData.Add(new RecordDataInfo(field, value));
				}
				if (contractor)
				{
					string pst = Grid_Data.get_TextMatrix(row, 15).ToUpper();
					// Stored as Y or N according to the cell's first letter in either case; any
					// other value is stored empty.
					recordData.Add(new RecordDataInfo("pstsbj", pst.StartsWith("Y") ? "Y" : (pst.StartsWith("N") ? "N" : string.Empty)));
				}
				recordData.Add(new RecordDataInfo("linnum", lineNumber.ToString()));

				// The first undeleted tag that matches this bid item, phase and new line number is
				// written, so tags follow the numbering above.
				TaggedRow tag = taggedRows.Find(t => !t.IsDeleted && t.IsFullMatch(item, phase, lineNumber));
				if (tag != null)
				{
					string rowTag = tag.Note ?? string.Empty;
					if (!string.IsNullOrEmpty(tag.ExternalSourceGUID))
					{
						// A tag with an external source stores the note, CHR172 and then the GUID
						// in one field.
						rowTag += MBString.CHR172 + tag.ExternalSourceGUID;
					}
					recordData.Add(new RecordDataInfo("rowtag", rowTag));
				}
				MiddleMan.AddNewChildRecord(transaction, "tkflin", recordData);
			}
		}

		/// <summary>
		/// The header fields of the takeoff as the summary tabs and notes hold them.
		/// </summary>
		private List<RecordDataInfo> HeaderRecordData()
		{
			List<RecordDataInfo> recordData = new List<RecordDataInfo>();
			// The header is stamped with the current date and user every time it is written.
			recordData.Add(new RecordDataInfo("recnum", MBString.Str_Num_Val(Text1[0].Text).ToString()));
			recordData.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
			recordData.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
			recordData.Add(new RecordDataInfo("prtprc", PrcOpt.ToString()));
			string[] textFields = { "paysbj", "subsbj", "bidsbj", "taxsbj", "bndlt1", "bndlt2", "bndlt3", "payrte", "subrte", "bidrte", "taxrte", "lt1rte", "lt2rte", "lt3rte", "payamt", "subamt", "bidamt", "taxamt", "lt1amt", "lt2amt", "lt3amt" };
			// Text3[0] to Text3[20] map in order to textFields, and each is stored as its numeric
			// value.
			for (int i = 0; i < textFields.Length; i++)
			{
				recordData.Add(new RecordDataInfo(textFields[i], MBString.Str_Num_Val(Text3[i].Text).ToString()));
			}
			string[] codeFields = { "inscde", "taxcde", "bndcde" };
			string[] typeFields = { "instyp", "taxtyp", "bndtyp" };
			string[] includeFields = { "insinc", "taxinc", "bndinc" };
			string[] itemFields = { "insitm", "taxitm", "bnditm" };
			string[] phaseFields = { "insphs", "taxphs", "bndphs" };
			// Index 0, 1 and 2 are insurance, tax and bonding. The code comes from Text3[21 + i],
			// the type from Combo1[i] and the include flag from chk_Include[i + 1]. The bid item
			// comes from ptotkfcomb[2 + i] and the phase from ptotkfcomb[6 + i].
			for (int i = 0; i < 3; i++)
			{
				// A zero code is stored empty.
				recordData.Add(new RecordDataInfo(codeFields[i], MBString.Str_Num_Val(Text3[21 + i].Text) == 0 ? string.Empty : MBString.Str_Num_Val(Text3[21 + i].Text).ToString()));
				recordData.Add(new RecordDataInfo(typeFields[i], ListBoxManager.Lst_Cmb_Val(Combo1[i]).ToString()));
				recordData.Add(new RecordDataInfo(includeFields[i], Convert.ToInt32(chk_Include[i + 1].CheckState).ToString()));
				recordData.Add(new RecordDataInfo(itemFields[i], MBString.Str_Num_Val(ptotkfcomb[2 + i].Text).ToString()));
				recordData.Add(new RecordDataInfo(phaseFields[i], MBString.Str_Num_Val(ptotkfcomb[6 + i].Text).ToString()));
			}
			recordData.Add(new RecordDataInfo("ntetxt", Text1[3].Text));
			// Stores 1 when optMarginOrMarkup[1] is checked, otherwise 2.
			recordData.Add(new RecordDataInfo("mrgmrk", optMarginOrMarkup[1].Checked ? "1" : "2"));
			recordData.Add(new RecordDataInfo("mrgovr", MBString.Str_Num_Val(Text7[10].Text).ToString()));
			recordData.Add(new RecordDataInfo("mrkrte", MBString.Str_Num_Val(Text7[8].Text).ToString()));
			recordData.Add(new RecordDataInfo("mrkdlr", MBString.Str_Num_Val(Text7[9].Text).ToString()));
			recordData.Add(new RecordDataInfo("bidovr", MBString.Str_Num_Val(Text7[11].Text).ToString()));
			recordData.Add(new RecordDataInfo("lckbid", Convert.ToInt32(chkLockBid.CheckState).ToString()));
			recordData.Add(new RecordDataInfo("lckedt", Convert.ToInt32(chkLockEdit.CheckState).ToString()));
			return recordData;
		}

		private void Mnu_Recall_Click()
		{
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, EventArgs.Empty);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}
			// LstRcd is the last job Dsp_Rcd displayed; without one, recall does nothing.
			decimal recall = MBString.Str_Num_Val(LstRcd);
			if (recall <= 0)
			{
				return;
			}
			Changes = 0;
			_udfMan.Changes = false;
			// A loaded takeoff is cleared first. If the save above already started a new form, the
			// job box is enabled and this step is skipped.
			if (!Text1[0].Enabled)
			{
				Mnu_New_Click(Mnu_New, EventArgs.Empty);
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(connection, recall);
			}
			FormManager.Frm_Nxt_Tab(this);
		}

		private void Mnu_Attachments_Click(object sender, EventArgs e)
		{
			// Needs a valid job in the job box.
			if (!FormManager.Frm_Vld_Rcd(Text1[0]))
			{
				return;
			}
			bool ignoreAttachmentsButtonSelection = false;
			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			// Attachments are owned by the job, which is passed as both owner numbers and as text.
			_dropMan.UpdateParentOwner(job, job, job.ToString());

			Common.Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);

			// Attachment changes mark the takeoff as changed (Changes = -1).
			if (_dropMan.Changes)
			{
				Changes = -1;
			}
			// The button is marked while undeleted attachments remain.
			if (_dropMan.HasUndeletedItems())
			{
				ignoreAttachmentsButtonSelection = true;
			}
			FormManager.Frm_Load_Attachment_Button(ignoreAttachmentsButtonSelection, this);
		}

		public void Mnu_Print_Click(object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}
			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			// Only a job above 0 sets PrtRecNum, as "ptotkf.recnum,<job>"; these values go to the
			// report screen through GlobalConstants.
			if (job > 0)
			{
				GlobalConstants.PrtRecNum = "ptotkf.recnum," + job.ToString();
			}
			GlobalConstants.RptMn1 = 9;
			GlobalConstants.RptMn2 = 5;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, Convert.ToInt32(this.Modal));
		}

		public void Mnu_Undo_Click(object eventSender, EventArgs eventArgs)
		{
			// While Text2 or Text6 has focus, Grd_Ctl is called with Grid1 or Grid6 and that box;
			// any other control is sent Ctrl+Z through SendKeys.
			string active = ActiveControl == null ? string.Empty : ActiveControl.Name.ToUpper();
			switch (active)
			{
				case "TEXT2":
					GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
					break;
				case "TEXT6":
					GridManager.Grd_Ctl(Grid6, Text6, 90, 2);
					break;
				default:
					SendKeys.Send("^Z");
					break;
			}
		}

		/// <summary>
		/// Checks the insurance, tax and bonding entries: numbers where numbers are kept, and
		/// cost codes that exist. The first wrong entry gets the focus.
		/// </summary>
		private bool IsValidSummaryTabData()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Text3[21] to Text3[23] are cost codes: 0 means none, and any other code must
				// have a cstcde description.
				for (int i = 21; i <= 23; i++)
				{
					decimal code = MBString.Str_Num_Val(Text3[i].Text);
					if (code != 0 && DBFunctions.Dbs_Red_Dsc(connection, "cstcde", code.ToString()).Length == 0)
					{
						// Tab 3 is selected so the wrong box is visible when it gets focus.
						SSTab1.SelectedIndex = 3;
						MBMessageBox.mbMsgBox("Cost code " + code.ToString() + " was not found.");
						FormManager.Frm_Set_Fcs(Text3[i]);
						return false;
					}
				}
			}
			// Only Text3[0] to Text3[13] are checked as numbers. Commas and '+' are removed and
			// empty is allowed, so "1,250.50" passes and "12a" fails.
			for (int i = 0; i <= 13; i++)
			{
				string text = Text3[i].Text.Replace(",", string.Empty).Replace("+", string.Empty).Trim();
				decimal parsed;
				if (text.Length > 0 && !decimal.TryParse(text, out parsed))
				{
					SSTab1.SelectedIndex = 3;
					MBMessageBox.mbMsgBox("'" + Text3[i].Text + "' is not a valid number.");
					FormManager.Frm_Set_Fcs(Text3[i]);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The custom field checks of Mnu_Save_Click on the other entry screens.
		/// </summary>
		private bool IsValidUDF()
		{
			decimal recordId = MBString.Str_Num_Val(Text1[0].Text);
			// Custom field data is loaded if none was, so required fields are checked even when
			// the custom fields were never opened.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, recordId);
			}
			if (_udfMan.UDFData.Count > 0)
			{
				// A visible bolted screen verifies its own entries. Otherwise the entries are
				// checked here, and the separate screen opens on failure.
				if (customFields != null && customFields.Visible)
				{
					customFields.Focus();
					if (FormManager.Frm_Vfy_Txt(customFields, recordId) == 0)
					{
						return false;
					}
					this.Focus();
				}
				else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
				{
					Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
					ShowCustomFieldsScreen(false, true);
					return false;
				}
			}
			string missingField;
			// A missing required field gets the focus, on the bolted screen if it is visible,
			// otherwise on the separate screen.
			if (!FormManager.HasUDFRequiredFields(_udfMan, recordId, out missingField))
			{
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.MissingTableDotField = missingField;
					customFields.Focus();
					customFields.SetFocusToMissingRequiredField();
				}
				else
				{
					Common.UserDefinedFields.DefInstance.MissingTableDotField = missingField;
					ShowCustomFieldsScreen(false, true);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// True, with a message, when the job in Text1[0] already has takeoff lines: a template is
		/// assigned only to a job with none.
		/// </summary>
		private bool LinesExist(Connection connection)
		{
			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			// Either a stored line or a stored header counts as an existing takeoff.
			if (MiddleMan.RecordExists(connection, "tkflin", job.ToString(), "recnum") || MiddleMan.RecordExists(connection, "ptotkf", job.ToString(), "recnum"))
			{
				MBMessageBox.mbMsgBox("Job " + job.ToString() + " already has a takeoff. A template can only be assigned to a job without one.");
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills the cost type combos of the summary tab from the cost type list.
		/// </summary>
		private void PopulateComboDefaults()
		{
			for (int i = 0; i <= 2; i++)
			{
				Combo1[i].Items.Clear();
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				RowData types = connection.ReadData("Select csttyp.recnum,csttyp.typnme From csttyp Order By csttyp.recnum");
				foreach (string line in types.GetFieldData())
				{
					string[] fields = MBString.ConvertToStringArray(line);
					// fields[1] is recnum and fields[2] is typnme. Types numbered 0 or less are
					// left out, and every type goes to all three combos in the same order.
					if (fields.Length > 2 && MBString.Str_Num_Val(fields[1]) > 0)
					{
						for (int i = 0; i <= 2; i++)
						{
							Combo1[i].Items.Add(fields[1] + " - " + fields[2]);
						}
					}
				}
			}
			// The takeoff combos are only emptied here and are left for the takeoff to fill.
			for (int i = 1; i <= 8; i++)
			{
				ptotkfcomb[i].Items.Clear();
			}
		}

		/// <summary>
		/// Selects the first bid item and phase in the takeoff combos and an empty entry in the
		/// summary combos, before the takeoff's own choices are read.
		/// </summary>
		private void SetComboSelectionDefaults()
		{
			for (int i = 1; i <= 8; i++)
			{
				if (i == 1 || i == 5)
				{
					// Combos 1 and 5 get a "0 - " entry when empty, so they always have a
					// selection; LstItm and LstPhs are then 0.
					if (ptotkfcomb[i].Items.Count == 0)
					{
						ptotkfcomb[i].Items.Add("0 - ");
					}
					ptotkfcomb[i].SelectedIndex = 0;
				}
				else
				{
					ptotkfcomb[i].SelectedIndex = -1;
				}
			}
			LstItm = MBString.Str_Num_Val(ptotkfcomb[1].Text);
			LstPhs = MBString.Str_Num_Val(ptotkfcomb[5].Text);
		}

		/// <summary>
		/// The job's bid items for the template file, in the layout ExportTemplateBidItems writes.
		/// </summary>
		private void GetBidItemTableData(Connection connection, ref List<string> templateData)
		{
			foreach (string[] fields in ReadRows(connection, "Select biditm.itmnum,biditm.itmnme,biditm.itmcde,biditm.untdsc,biditm.bidqty,biditm.ovrhed,biditm.profit,biditm.ntetxt From biditm Where biditm.recnum = @recnum Order By biditm.itmnum", "@recnum", MBString.Str_Num_Val(Text1[0].Text)))
			{
				// Each line starts with "True", then the bid item's columns, each followed by a
				// tab. Line breaks become '|' so one row stays on one line.
				StringBuilder data = new StringBuilder("True\t");
				for (int i = 1; i < fields.Length; i++)
				{
					data.Append((fields[i] ?? string.Empty).Replace(GlobalConstants.CrtLnf, "|")).Append("\t");
				}
				templateData.Add(data.ToString());
			}
		}

		/// <summary>
		/// The job's rows of one table, the given fields tab-separated, one line a row.
		/// </summary>
		private void GetTableData(Connection connection, string table, string fields, ref List<string> templateData)
		{
			string[] names = fields.Split(',');
			StringBuilder select = new StringBuilder();
			foreach (string name in names)
			{
				// Table "biditm" with fields "itmnum,itmnme" gives "Select
				// biditm.itmnum,biditm.itmnme From biditm Where biditm.recnum = @recnum Order By
				// biditm.itmnum"; the first field is the sort order.
				select.Append(select.Length > 0 ? "," : string.Empty).Append(table).Append(".").Append(name.Trim());
			}
			foreach (string[] values in ReadRows(connection, "Select " + select + " From " + table + " Where " + table + ".recnum = @recnum Order By " + table + "." + names[0].Trim(), "@recnum", MBString.Str_Num_Val(Text1[0].Text)))
			{
				StringBuilder data = new StringBuilder();
				// Same layout as the bid item lines, without the leading "True".
				for (int i = 1; i < values.Length; i++)
				{
					data.Append((values[i] ?? string.Empty).Replace(GlobalConstants.CrtLnf, "|")).Append("\t");
				}
				templateData.Add(data.ToString());
			}
		}

		/// <summary>
		/// Caches the GST/PST rates of a vendor for the Professional edition's tax column; jobKey
		/// caches the rates of the job's sales tax code (TaxDst).
		/// </summary>
		private void CacheVendorTaxRates(Connection connection, decimal vendorNum)
		{
			// Rates are read once per key; later calls return at once.
			if (vendorRates.ContainsKey(vendorNum))
			{
				return;
			}
			decimal gstRate;
			decimal pstRate;
			decimal hstRate;
			bool isPstCompounded;
			if (vendorNum == jobKey)
			{
				int district = (int)MBString.Str_Num_Val(TaxDst);
				// With no tax district nothing is cached, so a later call reads the rates again.
				if (district <= 0)
				{
					return;
				}
				CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, district, out gstRate, out pstRate, out hstRate, out isPstCompounded);
			}
			else
			{
				CanadaSalesTax.GetVendorCanadaSalesTaxRates(connection, vendorNum, out gstRate, out pstRate, out hstRate, out isPstCompounded);
			}
			vendorRates.Add(vendorNum, new VendorRates(gstRate, pstRate, hstRate, isPstCompounded));
		}

		/// <summary>
		/// The rows of a query whose values go to it as parameters (name, value pairs), each row's
		/// columns as text from index 1, as RowData's lines convert.
		/// </summary>
		private static List<string[]> ReadRows(Connection connection, string query, params object[] parameters)
		{
			List<string[]> rows = new List<string[]>();
			using (Command command = connection.CreateCommand())
			{
				// Parameters come as name, value pairs; a trailing name with no value is ignored.
				for (int i = 0; i + 1 < parameters.Length; i += 2)
				{
					command.SetParameter((string)parameters[i], parameters[i + 1]);
				}
				using (Reader reader = command.ExecuteQuery(query))
				{
					while (reader.Read())
					{
						// Index 0 is left empty, so query column k sits at index k, matching the
						// callers' loops from 1.
						string[] row = new string[reader.FieldCount + 1];
						row[0] = string.Empty;
						for (int col = 0; col < reader.FieldCount; col++)
						{
							// Nulls become empty; values are converted with the invariant culture
							// and trimmed.
							row[col + 1] = reader.IsDBNull(col) ? string.Empty : Convert.ToString(reader.Get(col), System.Globalization.CultureInfo.InvariantCulture).Trim();
						}
						rows.Add(row);
					}
				}
			}
			return rows;
		}
	}
}
