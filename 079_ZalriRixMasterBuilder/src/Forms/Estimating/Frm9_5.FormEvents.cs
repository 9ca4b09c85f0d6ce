using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	// 9-5 Takeoffs: form events, the background load Run_Mnu calls, the toolbar, the save reminder
	// and the menu options kept per user, as on 9-3 (Frm9_3_Load, _Activated, _FormClosing,
	// _Closed, _Resize, ConfigureToolBar, Btn_Dta_Click, Upd_Mnu_Dft).
	internal partial class Frm9_5 : VbxForm
	{
		private void Frm9_5_Load(object eventSender, EventArgs eventArgs)
		{
			MyOnLoad();
		}

		/// <summary>
		/// Loads the form without showing it, so a caller can place a job number in Text1[0] before
		/// Frm_Shw_Frm; Frm9_5_Shown then displays that takeoff.
		/// </summary>
		public void BackgroundLoad()
		{
			MyOnLoad();
		}

		/// <summary>
		/// Runs once, from Load or from BackgroundLoad.
		/// </summary>
		private void MyOnLoad()
		{
			if (OnLoadRan)
			{
				return;
			}
			OnLoadRan = true;

			// The job number set by a caller before the load survives the clearing below.
			string callerJob = Text1[0].Text;

			ThsFle = "ptotkf";
			formBasicCaption = this.Text;
			ConfigureToolBar();
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			ImportantNotes.SetFonts();

			_udfMan.Populate(ThsFle, MBString.Str_Num_Val(callerJob));
			FormManager.SetUDFDefaults(_udfMan);
			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

			// Grid_Data keeps a line in 32 slots: its bid item and phase, then Grid6's columns up to the
			// export note (expnte) and the row id; the table's other fields stay out of Grid6's list.
			List<string> gridColumns = new List<string>(Convert.ToString(Grid6.Tag).Split(','));
			int lastColumn = gridColumns.IndexOf("tkflin.expnte");
			if (lastColumn >= 0 && lastColumn < gridColumns.Count - 2)
			{
				Grid6.Tag = string.Join(",", gridColumns.GetRange(0, lastColumn + 1)) + ",tkflin._idnum";
				Grid6.Cols = Grid6.FixedCols + lastColumn + 2;
				FormManager.Frm_Grd_Scr(Grid6, new MiddleMan.FldPrp(), (string)Grid6.Tag);
			}

			// The arrow column is the assembly check field; the line lock column is the takeoff
			// field list's lock field. Without one, the lock marks go to the row header column,
			// where Grd_Lck blanks nothing of the takeoff's own.
			ArwCol = GridManager.GetColumnNumberOfField(Grid6, "tkflin.asmchk");
			if (ArwCol < 1)
			{
				ArwCol = 2;
			}
			LckCol = 0;
			string[] gridFields = Convert.ToString(Grid6.Tag).Split(',');
			for (int i = 0; i < gridFields.Length; i++)
			{
				if (gridFields[i].Trim().ToLower().StartsWith("tkflin.lck"))
				{
					LckCol = i + 1;
					break;
				}
			}

			Grid_Data.ClearAll();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				GrdVew = new string[1];
				GridManager.Grd_View_Get(connection, Grid6, cmb_View, ref GrdVew);
				Red_Mnu_Opt(connection);
			}
			Set_View_Default();

			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			foreach (ToolStripItem item in MainMenu1.Items)
			{
				if (item is ToolStripMenuItem)
				{
					AddMenuItemHandlers((ToolStripMenuItem)item);
				}
			}

			pic_Remind.Visible = false;
			pic_Temp.Visible = false;
			lblTemplateIndicator1.Visible = IsTemplate;
			lblTemplateIndicator2.Visible = IsTemplate;
			SSTab1.SelectedIndex = 0;
			Mnu_Delete.Enabled = false;
			Text1[0].Text = callerJob;
			Changes = 0;
			this.WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void Frm9_5_Shown(object sender, EventArgs e)
		{
			// A job number placed in Text1[0] by Run_Mnu, 6-12 or TakeoffLaunch is displayed
			// now; with none, the focus goes to the job number.
			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			if (job > 0 && Text1[0].Enabled)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, job);
				}
				FormManager.Frm_Nxt_Tab(this);
			}
			else if (!IsTemplate)
			{
				FormManager.Frm_Set_Fcs(Text1[0]);
			}
		}

		private void Frm9_5_Activated(object eventSender, EventArgs eventArgs)
		{
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			if (this.WindowState != FormWindowState.Maximized)
			{
				if ((_udfMan.UDFData.Count > 0) && _udfMan.RedisplayCustomFieldEntry)
				{
					_udfMan.RedisplayCustomFieldEntry = false;
					ShowCustomFieldsScreen(false, true);
				}
			}

			object ob = this.ActiveControl;
			if (ob is MBGrid)
			{
				GridManager.Grd_Gfc((MBGrid)ob);
			}
		}

		private void Frm9_5_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
		{
			CloseReason UnloadMode = eventArgs.CloseReason;
			if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing || UnloadMode == CloseReason.TaskManagerClosing)
			{
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						eventArgs.Cancel = true;
						return;
					case 6:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							eventArgs.Cancel = true;
							return;
						}
						break;
				}
			}
			Timer1.Enabled = false;
		}

		private void Frm9_5_Closed(object eventSender, EventArgs eventArgs)
		{
			foreach (ToolStripItem item in MainMenu1.Items)
			{
				if (item is ToolStripMenuItem)
				{
					RemoveMenuItemHandlers((ToolStripMenuItem)item);
				}
			}
			_dropMan.Dispose();
			popup.Dispose();
			if (findResults != null)
			{
				findResults.Close();
				findResults = null;
			}
			if (formBadVars != null)
			{
				formBadVars.Close();
				formBadVars = null;
			}
			GlobalConstants.TkfJob = string.Empty;
			FormManager.Frm_Unl_Glb(this);

			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}
		}

		private void Frm9_5_Resize(object eventSender, EventArgs eventArgs)
		{
			if (isInitializingComponent)
			{
				return;
			}

			Grid1.Redraw = false;
			Grid6.Redraw = false;
			try
			{
				// The takeoff grid gives up the totals grid's height when totals are hidden.
				if (Grid2.Visible)
				{
					Grid6.Height = Math.Max(0, Grid2.Top - Grid6.Top);
				}
				else
				{
					Grid6.Height = Math.Max(0, Grid2.Top + Grid2.Height - Grid6.Top);
				}
				GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
				GridManager.Grd_Scrl(Grid6, Btn_Gtx[2], Text6);
			}
			catch
			{
			}
			Grid1.Redraw = true;
			Grid6.Redraw = true;

			mbToolBar1.Resize9_5DataControl();

			_udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);
			if (_udfMan.IsBoltedEntryScreen && customFields != null)
			{
				if (this.WindowState == FormWindowState.Maximized)
				{
					customFields.Close();
					customFields = null;
					_udfMan.SaveDocking(false);
				}
				else
				{
					customFields.Left = this.Left + this.Width;
					customFields.Top = this.Top;
					if (customFields.Height > this.Height)
					{
						customFields.Height = this.Height;
					}
				}
			}

			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void Frm9_5_LocationChanged(object eventSender, EventArgs eventArgs)
		{
			if (!HasLoaded)
			{
				return;
			}
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			{
				customFields.Left = this.Left + this.Width;
				customFields.Top = this.Top;
			}
		}

		private void Frm9_5_DragEnter(object sender, DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}

		private void Frm9_5_DragDrop(object sender, DragEventArgs e)
		{
			// Files dropped on the form become attachments of the takeoff.
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		/// <summary>
		/// Shows the job number, lookup and shortcut on the toolbar with the part cost default
		/// picker, and wires the toolbar buttons.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowTakeoffDataControl(Text1[0], true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			ToolStripComboBox costDefault = (ToolStripComboBox)mbToolBar1.toolStrip_DataControl.Items["cmbPartCostDefault"];
			if (costDefault != null)
			{
				// The picker's entries are the price options of the Update menu, in order, so
				// PrcOpt (ptotkf.prtprc) is the picker's index.
				costDefault.Items.Clear();
				foreach (ToolStripItem option in new ToolStripItem[] { PriceOption[1], PriceOption[2], PriceOption[3], PriceOption[5], PriceOption[7], PriceOption[8] })
				{
					costDefault.Items.Add(option.Text.Replace("&", ""));
				}
				costDefault.SelectedIndexChanged += (sender, e) =>
				{
					if (!isInitializingComponent && FrmLod == 0 && costDefault.SelectedIndex != PrcOpt)
					{
						PrcOpt = costDefault.SelectedIndex;
						Changes = -1;
					}
				};
			}

			foreach (ToolStripItem tsi in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (tsi is ToolStripButton)
				{
					tsi.Click += new EventHandler(this.Btn_Dta_Click);
				}
			}
			foreach (ToolStripItem tsi in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (tsi is ToolStripButton)
				{
					tsi.Click += new EventHandler(this.Btn_Cmd_Click);
				}
			}
		}

		private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
		{
			ToolStripButton dataButton = (ToolStripButton)eventSender;

			if (dataButton.Name == "btnShortcut")
			{
				FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
				return;
			}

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
				case 7:
					Changes = 0;
					_udfMan.Changes = false;
					Mnu_New_Click(Mnu_New, eventArgs);
					break;
			}

			decimal rcdNum = 0;
			if (dataButton.Name == "btnLookup")
			{
				rcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
			}

			if (rcdNum > 0)
			{
				Mnu_ViewFieldHistory.Checked = false;
				IsShowingFieldHistory = false;
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, rcdNum);
				}
				if (!ImportantNotes.Visible)
				{
					FormManager.Frm_Nxt_Tab(this);
				}
			}
		}

		/// <summary>
		/// True when the menu item's security action is open to the user; a restricted action is
		/// refused here (FormActionRestrictedSecurity shows the message).
		/// </summary>
		private bool hasAccess(object sender)
		{
			ToolStripItem item = sender as ToolStripItem;
			if (item != null && item.Tag != null && item.Tag.ToString().Length > 0)
			{
				return !FormManager.FormActionRestrictedSecurity(item.Tag.ToString());
			}
			Control control = sender as Control;
			if (control != null && control.Tag != null && control.Tag.ToString().Length > 0)
			{
				return !FormManager.FormActionRestrictedSecurity(control.Tag.ToString());
			}
			return true;
		}

		/// <summary>
		/// Opens the record behind the current takeoff grid cell: the assembly in 9-3 from the
		/// assembly column, the part in 9-2 from the part column (the Go to buttons and menus).
		/// </summary>
		private void Short_Cut()
		{
			int row = Grid6.Row;
			if (row < 1 || row >= Grid6.Rows)
			{
				return;
			}
			// The record goes to the drill-down as the other lookups do: 9-3 for an assembly,
			// 9-2 for a part.
			bool isAssembly = Grid6.Col == 1;
			decimal recnum = MBString.Str_Num_Val(Grid6.get_TextMatrix(row, isAssembly ? 1 : 3));
			if (recnum <= 0)
			{
				MBMessageBox.mbMsgBox(isAssembly ? "There is no assembly number on this line." : "There is no part number on this line.");
				return;
			}
			GlobalConstants.DlgDrl = recnum.ToString();
			FormManager.Frm_Shw_Tbl(isAssembly ? "assemb" : "tkfprt");
			GlobalConstants.DlgDrl = string.Empty;
		}

		private const string MenuOptionsKey = "M9M5MNUDEF";

		/// <summary>
		/// Saves this user's menu options in MscTbl, CHR165-separated: find zero, hide assembly
		/// parts, hide labor parts, part notes, assembly notes, reminder on, reminder minutes, save
		/// without recalculation, minimum quantities by phase/takeoff/task, no assembly cost, the
		/// grid view last chosen and manufacturer details.
		/// </summary>
		private void Sav_Mnu_Opt()
		{
			string recordName = MBString.Str_Pad_Wrd(MenuOptionsKey + GlobalConstants.CurUsr, 150, false).ToUpper();
			string sep = MBString.CHR165;
			string options = mnu_Find_Zero.Checked.ToString() + sep + Mnu_HideAssembly.Checked.ToString() + sep +
				Mnu_HideLaborParts.Checked.ToString() + sep + Mnu_Prt_Nte.Checked.ToString() + sep +
				mnu_Asm_Nte.Checked.ToString() + sep + Mnu_Reminder.Checked.ToString() + sep +
				UpDown1.Value.ToString() + sep + chkSaveWithoutRecalc.Checked.ToString() + sep +
				Mnu_MinQtyPhs.Checked.ToString() + sep + Mnu_MinQtyTkf.Checked.ToString() + sep +
				Mnu_MinQtyTask.Checked.ToString() + sep + mnuDontCalcAsmblyCost.Checked.ToString() + sep + DftVew + sep +
				MManufact.Checked.ToString();

			List<RecordDataInfo> fieldUpdateData = new List<RecordDataInfo>();
			fieldUpdateData.Add(new RecordDataInfo("dtanme", recordName));
			fieldUpdateData.Add(new RecordDataInfo("dtalin", options));
			Dictionary<string, string> updateKeyData = new Dictionary<string, string>();
			updateKeyData.Add("dtanme", recordName);

			using (Connection con = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction tran = con.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(tran, "MscTbl", fieldUpdateData, updateKeyData);
						tran.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}

		/// <summary>
		/// Reads back what Sav_Mnu_Opt stored; with no record the designer's settings stay.
		/// </summary>
		private void Red_Mnu_Opt(Connection connection)
		{
			string options = MiddleMan.GetField(connection, "MscTbl", "DtaLin", MBString.Str_Pad_Wrd(MenuOptionsKey + GlobalConstants.CurUsr, 150, false).ToUpper(), "dtanme");
			if (options.Length == 0)
			{
				return;
			}
			ToolStripMenuItem[] checks = { mnu_Find_Zero, Mnu_HideAssembly, Mnu_HideLaborParts, Mnu_Prt_Nte, mnu_Asm_Nte, Mnu_Reminder };
			foreach (ToolStripMenuItem check in checks)
			{
				check.Checked = MBString.Str_Nxt_Str(1, ref options, MBString.CHR165).ToLower() == "true";
			}
			decimal minutes = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref options, MBString.CHR165));
			if (minutes >= UpDown1.Minimum && minutes <= UpDown1.Maximum)
			{
				UpDown1.Value = minutes;
			}
			chkSaveWithoutRecalc.Checked = MBString.Str_Nxt_Str(1, ref options, MBString.CHR165).ToLower() == "true";
			foreach (ToolStripMenuItem check in new ToolStripMenuItem[] { Mnu_MinQtyPhs, Mnu_MinQtyTkf, Mnu_MinQtyTask, mnuDontCalcAsmblyCost })
			{
				check.Checked = MBString.Str_Nxt_Str(1, ref options, MBString.CHR165).ToLower() == "true";
			}
			DftVew = MBString.Str_Nxt_Str(1, ref options, MBString.CHR165);
			MManufact.Checked = MBString.Str_Nxt_Str(1, ref options, MBString.CHR165).ToLower() == "true";
			Timer1.Enabled = Mnu_Reminder.Checked;
			TmrFlg = 0;
		}

		/// <summary>
		/// Picks the grid view this user chose last (kept with the menu options), else "All".
		/// </summary>
		private void Set_View_Default()
		{
			isSettingDefaultGridView = true;
			int defaultIndex = DftVew.Length > 0 ? cmb_View.Items.IndexOf(DftVew) : 0;
			if (cmb_View.Items.Count > 0)
			{
				cmb_View.SelectedIndex = Math.Max(0, defaultIndex);
				VewNme = cmb_View.Text;
			}
			isSettingDefaultGridView = false;
		}

		private void cmb_View_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			if (isInitializingComponent || cmb_View.SelectedIndex < 0 || GrdVew == null || cmb_View.SelectedIndex >= GrdVew.Length)
			{
				return;
			}
			GridManager.Grd_View_Set(Grid6, GrdVew[cmb_View.SelectedIndex], isSettingDefaultGridView);
			GridManager.Grd_Arw(Grid6, ArwCol, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked, 0, true);
			VewNme = cmb_View.Text;
			Grid6.Redraw = true;
			if (!isSettingDefaultGridView && OnLoadRan && DftVew != VewNme)
			{
				DftVew = VewNme;
				Sav_Mnu_Opt();
			}
		}

		private void SSTab1_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			// Leaving the takeoff tab writes the visible grid back to the takeoff first.
			if (SSTab1PreviousTab == 1 && SSTab1.SelectedIndex != 1 && FrmLod == 0 && !Text1[0].Enabled)
			{
				Sav_Grd(LstItm.ToString(), LstPhs.ToString(), true);
			}

			bool onTakeoff = SSTab1.SelectedIndex == 1;
			Mnu_GoToAssembly.Enabled = onTakeoff;
			Mnu_GoToPart.Enabled = onTakeoff;
			mnuSearchAndReplace.Enabled = onTakeoff;
			mnu_Views.Enabled = onTakeoff;

			switch (SSTab1.SelectedIndex)
			{
				case 2:
					// The recap shown last is rebuilt from the current takeoff.
					if (currentRecap.Length > 0)
					{
						Show_Recap(currentRecap);
					}
					break;
				case 3:
				case 4:
					Clc_Smry();
					break;
			}
			SSTab1PreviousTab = SSTab1.SelectedIndex;
			FirstFocusOnTabPage();
		}

		/// <summary>
		/// Puts the focus on the first entry of the selected tab.
		/// </summary>
		private void FirstFocusOnTabPage()
		{
			if (Text1[0].Enabled && !IsTemplate)
			{
				return;
			}
			switch (SSTab1.SelectedIndex)
			{
				case 0:
					FormManager.Frm_Set_Fcs(Grid1);
					break;
				case 1:
					FormManager.Frm_Set_Fcs(Grid6);
					break;
				case 2:
					FormManager.Frm_Set_Fcs(Grid3);
					break;
				case 3:
					FormManager.Frm_Set_Fcs(Text3[0]);
					break;
				case 4:
					FormManager.Frm_Set_Fcs(optMarginOrMarkup[1].Checked ? Text7[10] : Text7[8]);
					break;
			}
		}

		/// <summary>
		/// Switches the form between takeoff and template use: the template indicators, the menus
		/// that need a job, and the job number box.
		/// </summary>
		internal void ReconfigureForm()
		{
			lblTemplateIndicator1.Visible = IsTemplate;
			lblTemplateIndicator2.Visible = IsTemplate;
			mbToolBar1.HideShowButtonsFor9_5(!IsTemplate);
			Mnu_Budget.Visible = !IsTemplate;
			Mnu_ChangeOrders.Visible = !IsTemplate;
			Mnu_Exp_Proposal.Visible = !IsTemplate;
			Mnu_Po.Visible = !IsTemplate;
			mnu_Exp_RFP.Visible = !IsTemplate;
			Mnu_Subcontract.Visible = !IsTemplate;
			Mnu_ServWrk.Visible = !IsTemplate;
			mnuAssignToJob.Visible = IsTemplate;
			Mnu_Delete.Visible = !IsTemplate;
			Mnu_Attachments.Visible = !IsTemplate;
			Mnu_UserDefinedFields.Visible = !IsTemplate;
			Text1[0].Enabled = !IsTemplate;
			if (IsTemplate)
			{
				Text1[0].Text = templateName;
				this.Text = formBasicCaption + " - Template";
			}
			else
			{
				this.Text = formBasicCaption;
			}
		}

		private void Mnu_Reminder_Click(object eventSender, EventArgs eventArgs)
		{
			// The reminder settings panel opens over the form; OK applies it.
			UpDown1_Change(UpDown1, eventArgs);
			pic_Remind.Visible = true;
			pic_Remind.BringToFront();
			FormManager.Frm_Set_Fcs(UpDown1);
		}

		private void UpDown1_Change(object eventSender, EventArgs eventArgs)
		{
			Text4.Text = UpDown1.Value.ToString() + (UpDown1.Value == 1 ? " minute" : " minutes");
		}

		private void cmd_OK_Click(object eventSender, EventArgs eventArgs)
		{
			Mnu_Reminder.Checked = true;
			TmrFlg = 0;
			Timer1.Enabled = true;
			pic_Remind.Visible = false;
			Sav_Mnu_Opt();
		}

		private void cmd_Cancel_Click(object eventSender, EventArgs eventArgs)
		{
			// Cancel turns the reminder off.
			Mnu_Reminder.Checked = false;
			Timer1.Enabled = false;
			TmrFlg = 0;
			pic_Remind.Visible = false;
			Sav_Mnu_Opt();
		}

		/// <summary>
		/// Ticks once a minute; after the chosen number of minutes with unsaved changes the user is
		/// asked to save.
		/// </summary>
		private void Timer1_Tick(object eventSender, EventArgs eventArgs)
		{
			if (!Mnu_Reminder.Checked)
			{
				Timer1.Enabled = false;
				return;
			}
			TmrFlg++;
			if (TmrFlg < (int)UpDown1.Value || IsRecordChanged() == 0 || (Text1[0].Enabled && !IsTemplate))
			{
				return;
			}
			Timer1.Enabled = false;
			if (MBMessageBox.mbMsgBox("It has been " + Text4.Text + " since the takeoff was saved.\n\nDo you want to save it now?", MBMessageBox.MsgBoxStyle.YesNo) == MBMessageBox.eRtnMsg.MB_Yes)
			{
				savingFromReminder = true;
				try
				{
					Mnu_Save_Click(Mnu_Save, eventArgs);
				}
				finally
				{
					savingFromReminder = false;
				}
			}
			TmrFlg = 0;
			Timer1.Enabled = Mnu_Reminder.Checked;
		}
	}

	/// <summary>
	/// Reads the screen colour at a point, which the takeoff searcher uses to match the form's
	/// title bar.
	/// </summary>
	internal static class TitleBarColor
	{
		internal static Color GetColorFromPoint(Point screenPoint)
		{
			try
			{
				using (Bitmap pixel = new Bitmap(1, 1))
				{
					using (Graphics g = Graphics.FromImage(pixel))
					{
						g.CopyFromScreen(screenPoint, Point.Empty, new Size(1, 1));
					}
					return pixel.GetPixel(0, 0);
				}
			}
			catch (Exception)
			{
				// No screen to read (no desktop session): the system caption colour.
				return SystemColors.ActiveCaption;
			}
		}
	}
}
