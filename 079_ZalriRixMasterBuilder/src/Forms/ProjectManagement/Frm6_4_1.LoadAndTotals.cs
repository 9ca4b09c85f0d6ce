/*
 * Runs the navigation, lookup and load handlers of a change-order entry form, and computes its
 * totals from two grids. The form keeps shared state in its fields: Changes (the dirty flag),
 * ThsFle (the table name), LstRcd, the UDF manager and import counters such as ImpLst and RcdCnt.
 * It passes dialog parameters and results through GlobalConstants. Navigation and closing both ask
 * about unsaved changes before they go on. Clc_Ttl reads both grids, fills the summary text boxes
 * and syncs Grid2 rows linked to subcontract lines. Import_CO fills a new record from the next
 * queued export entry and then recalculates the totals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePortSupport.General;
using ZalriRix.MasterBuilder.CodePortSupport.GlobalMemory;
using ZalriRix.MasterBuilder.CodePortSupport.GraphicInterface;
using ZalriRix.MasterBuilder.CodePortSupport.FormManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.DatabaseLogic;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.DataDictionary;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.VELNENIXMisc;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Forms.Orm;
using ZalriRix.MasterBuilder.CodePortSupport;
using ZalriRix.DataEntitlements;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.PostingRun;
using ZalriRix.MasterBuilder.Forms.MasterBuilderPage;
using ZalriRix.MasterBuilder.Forms.OnScreenHelp;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_4_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Moves to the first, previous, next or last record, or to a looked-up one, depending on
        /// which toolbar button raised the event. It first settles any unsaved changes.
        /// </summary>
        private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
        {
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal pblnFilePosition = 0;
				// Result 2 stops navigation. Result 6 saves first and stops if the record is still
				// dirty, for example after a failed save. Result 7 drops the changes and clears
				// the form before moving.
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

                // The data toolbar stays disabled while the lookup runs, so a second click cannot
                // start another move. It is enabled again only after the connection is disposed.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                var toolBarBtn = (ToolStripButton)eventSender;
        
				switch (toolBarBtn.Name)
				{
					case "btnFirst":

						pblnFilePosition = DBFunctions.Dbs_Fst_Rcd(conn, ThsFle);
						break;
					case "btnPrevious":

						pblnFilePosition = DBFunctions.Dbs_Prv_Rcd(conn, ThsFle, LstRcd);
						break;
					case "btnLookup":

						pblnFilePosition = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":

						pblnFilePosition = DBFunctions.Dbs_Nxt_Rcd(conn, ThsFle, LstRcd);
						break;
					case "btnLast":

						pblnFilePosition = DBFunctions.Dbs_Lst_Rcd(conn, ThsFle);
						break;
				}
				
				// A position of zero or less means no record was found, so the current display is
				// left as it is. Field-history mode is switched off before another record is
				// shown.
				if (pblnFilePosition > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(conn, pblnFilePosition);
				}
			}

            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
            // Focus moves to the next tab stop unless the important-notes panel is showing.
            if (!ImportantNotes.Visible)
                FormManager.Frm_Nxt_Tab(this);
        }

		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			// The shared lookup SQL is cleared so the grid lookup does not reuse a query left by
			// another window.
			GlobalConstants.WndSql = "";


			// Button 1 opens the lookup for Grid1 with editor Text2, and button 2 does the same
			// for Grid2 with Text3. Changes is passed by reference so the lookup can mark the form
			// dirty.
			int Index = (Array.IndexOf(Btn_Gtx, eventSender));
			switch (Index)
			{
				case 1:

					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
				case 2:

					GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
                    break;
			}
		}
		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			int Index = (Array.IndexOf(Btn_Sht, eventSender));
            // The Text1 box with the same index as the button is filled. The phase and job column
            // names let the helper find the field the phase belongs to.
            FormManager.Frm_Sht_Clk(Text1[Index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }
		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{

			// LstFcs is -1 while the pointer is over a button and goes back to 0 when it leaves.
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{

			LstFcs = 0;
		}

		private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
		{

            // Buttons whose Tag names a restricted security action do nothing for users without
            // that right.
            if (((Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
                return;

            int Index = (Array.IndexOf(Btn_View, eventSender));
			switch (Index)
			{
				case 1:

                    Mnu_MakeInvoice_Click(Mnu_MakeInvoice, eventArgs);
                    break;
				case 2:

                    Mnu_MakePO_Click(Mnu_MakePO, eventArgs);
                    break;
				case 4:

					// Index 4 opens the shared grid dialog on routing rows for this record. The
					// query, title, edit mode and the current routing grid go through
					// GlobalConstants, and DlgRtn carries the grid both ways.
					GlobalConstants.DlgTag = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,routin._idnum";
					GlobalConstants.DlgTxt = "Select " + GlobalConstants.DlgTag + " from routin where routin.rourec = " + Convert.ToString(Str_Num_Val(Text1[0].Text)) + " And routin.routbl = '" + ThsFle + " '";
					GlobalConstants.DlgTtl = "Routing";
					GlobalConstants.DlgEdt = -1;
					GlobalConstants.HideAuditHistory = true;
					GlobalConstants.DlgSav = 1;
					GlobalConstants.DlgRtn = RouGrd;
					// SavGrdStr starts out as this form's routing-changed flag. After the dialog,
					// a nonzero value means the routing grid was edited, so the returned grid is
					// kept and the form is marked as changed.
					GlobalConstants.SavGrdStr = RouGrdChg;
                    FormManager.Frm_Shw_Frm(null, 1, "GridForm");

                    if (GlobalConstants.SavGrdStr != 0)
					{
						GlobalConstants.SavGrdStr = 0;
						Changes = -1;
						RouGrdChg = -1;
						RouGrd = GlobalConstants.DlgRtn;
					}
                    break;
			}
			Index = (Array.IndexOf(Btn_View, eventSender));
			Btn_View[Index].Enabled = false;
			Index = (Array.IndexOf(Btn_View, eventSender));
			Btn_View[Index].Enabled = true;
		}
		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			int Index = (Array.IndexOf(Btn_Wnd, eventSender));
			FormManager.Frm_Wnd_Clk(Text1[Index], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}


		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{

			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{

			LstFcs = 0;
		}

		private void Check1_Click(Object eventSender, EventArgs eventArgs)
		{

			// Any check-box change sets Changes to -1, the value the form uses for unsaved edits.
			Changes = -1;
		}

		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{

            // State changes made from code or the keyboard go through the same path as a click, so
            // they also mark the form dirty.
            Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(Object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(Check1, eventSender);
			FormManager.Frm_Cmb_Gfc(Check1[index]);
		}

		private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			
			// In field-history mode every key is swallowed. F12 on a field that has history opens
			// its change list instead.
			if (IsShowingFieldHistory)
			{
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
                    VbxCheckBox senderCheckBox = (VbxCheckBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, senderCheckBox.DataField, "Change Order", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}


			var index = Array.IndexOf(Check1, eventSender);
			FormManager.Frm_Chk_Dwn(Check1[index], KeyCode);

            if (IsShowingSecurity)
            FormManager.UpdateSecurityIndicator((VbxCheckBox)eventSender);
        }

		private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			// The key helper may rewrite the character. A result of 0 means the key is rejected,
			// so the event is marked handled.
			int KeyAscii = System.Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Cmb_Prs(ref KeyAscii);

			if (KeyAscii == 0)
				eventArgs.Handled = true;

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

        private void ChgComb_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Items and selections set while the form is being built must not count as user edits.
            if (isInitializingComponent)
                return;

            Changes = -1;
        }

        private void ChgComb_Enter(Object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(ChgComb, eventSender);
			FormManager.Frm_Cmb_Gfc(ChgComb[index]);
		}

		private void ChgComb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
                    VbxComboBox senderComboBox = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, senderComboBox.DataField, "Change Order", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}

            // While showing security, only the security key is passed on
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }


			int index = Array.IndexOf(ChgComb, eventSender);
            FormManager.Frm_Cmb_Dwn(ChgComb[index], ref KeyCode);

            if (IsShowingSecurity)
            FormManager.UpdateSecurityIndicator((VbxComboBox)eventSender);
        }

        private void Cmb_Lst_Click(Object eventSender, EventArgs eventArgs)
		{
            
			// The button index is turned into a string and matched. Only button 1 has an action,
			// which edits the change-order type list behind ChgComb[0].
			string Index =(Array.IndexOf(Cmb_Lst, eventSender)).ToString();
			switch (Index)
			{
				case "1":
					ListBoxManager.Lst_Edt_Lst(ref ChgComb[0], ("chgtyp"), ("Change Order Type"));
					break;
			}
		}
		private void Frm6_4_1_Activated(Object eventSender, EventArgs eventArgs)
		{

			// A SkipActivate value of -1 is used up by one activation and stops the rest of the
			// handler for that activation.
			if ((GlobalConstants.SkipActivate == -1))
			{

				GlobalConstants.SkipActivate = 0;
				return;
			}
			else if (this.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
			{
                // The redisplay flag is cleared before the custom-field screen opens, so it is
                // shown again once only and only when the form is not maximized.
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
			}
			
			var activeCtrl = this.ActiveControl;
			if (activeCtrl is MBGrid)
			{
				// When a grid regains focus through activation, the grid helper gets to restore
				// its edit state.
				GridManager.Grd_Gfc((MBGrid)activeCtrl);
			}
		}

		private void Import_CO()
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string astrCrd = String.Empty;
				string strPhsNum = String.Empty;
				string strItmNum = String.Empty;
				string strLine = string.Empty;
				// A pending export list handed over through DlgExp replaces ImpLst. It is cleared
				// at once so it is not taken up twice.
				if (GlobalConstants.DlgExp != "")
				{

					ImpLst = GlobalConstants.DlgExp;
					GlobalConstants.DlgExp = "";
				}

				Import = -1;


				Application.DoEvents();
				// The next tab-separated entry is taken from ImpLst. Its text before "/" is the
				// bid item number, and the rest of strLine is then used as the phase number.
				strLine = Str_Nxt_Str(1, ref ImpLst, ("\t")).Trim();
				strItmNum = Str_Nxt_Str(1, ref strLine, ("/"));
				CurItm = strItmNum;

				Text1[0].Enabled = true;
				Text1[3].Text = ImpJob.Trim() + (" - ") + MiddleMan.GetField(conn, "actrec", "jobnme", ImpJob, "recnum");
				// JobAct is set from the numeric part of the job text, the job number that leads
				// "job - name".
				GlobalConstants.JobAct = Convert.ToString(Str_Num_Val(Text1[3].Text));
				if (strLine != "")
				{

					if (Str_Num_Val(strLine) > 0)
						Text1[8].Text = strLine + " - " + DBFunctions.Dbs_Red_Dsc(conn, "jobphs", strLine);
					else
						Text1[8].Text = "0 - None";
				}

				Text1[3].Enabled = false;
				Text1[8].Enabled = false;
				// Imported records are dated today, and their job and phase boxes are locked.
				Text1[2].Text = MBDate.CurDte();
                // The bid item is looked up by both its item number and the job record number.
                var whereClause = new Dictionary<string, string>();
                whereClause.Add("itmnum", strItmNum);
                whereClause.Add("recnum", ImpJob);
                Text1[7].Text = MiddleMan.GetField(conn, "biditm", "itmnme", whereClause);

                if (ZalriRix.MasterBuilder.Forms.Estimating.Export.DefInstance.pblnIncludeNotes)
                {
                    Text1[33].Text = MiddleMan.GetField(conn, "biditm", "ntetxt", whereClause);

                    if (Text1[33].Text.Length > 0)
                        mbToolBar1.SetNotesImage(true);
                }

				// Index 1 selects the second status item, "2 - Open", from the list filled in
				// MyOnLoad.
				ChgComb[1].SelectedIndex = 1;
			   
				// The first tab-separated value is taken off the prime entry before the rest goes
				// into Grid1. The budget entry with the same RcdCnt index goes into Grid2.
				astrCrd = Str_Nxt_Str(1, ref GlobalConstants.astrCO_Prime[RcdCnt], ("\t"));
				int indx = 1;
				Text1_Enter(Text1[indx], new System.EventArgs());
				GridManager.Grd_Put(Grid1, 1, 0, 1, 0, GlobalConstants.astrCO_Prime[RcdCnt]);
				GridManager.Grd_Put(Grid2, 1, 0, 1, 0, GlobalConstants.astrCO_Budget[RcdCnt]);
				// RcdCnt goes up so the next import reads the following entries in both arrays.
				RcdCnt = RcdCnt + 1;
				FormManager.Frm_Set_Fcs(Text1[21]);
				// The totals are recalculated from the newly filled grids.
				Clc_Ttl();
			}
		   
		   
		}

		private void Frm6_4_1_Load(Object eventSender, EventArgs eventArgs)
		{            
            // The form's Load event and BackgroundLoad both start the same one-time setup.
            MyOnLoad();
        }

        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        private void MyOnLoad()
        {
            // OnLoadRan makes the setup run once, whichever path calls it first.
            if (OnLoadRan)
                return;

            OnLoadRan = true;

            string strSetting1 = string.Empty;
            string strMSCUDF = string.Empty;

            Grid1.Redraw = false;
			Grid2.Redraw = false;

            // The status list is filled in order, so SelectedIndex n is status number n+1.
            ChgComb[1].Items.Add("1 - Approved");
            ChgComb[1].Items.Add("2 - Open");
            ChgComb[1].Items.Add("3 - Review");
            ChgComb[1].Items.Add("4 - Disputed");
            ChgComb[1].Items.Add("5 - Void");
            ChgComb[1].Items.Add("6 - Rejected");


            ThsFle = "prmchg";
            formBasicCaption = this.Text;

            ConfigureToolBar();

            // The form is loaded against the prmchg table first. The UDF manager is then populated
            // for the record number in Text1[0].
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);            
            _udfMan.Populate(ThsFle, Str_Num_Val(Text1[0].Text));
            FormManager.SetUDFDefaults(_udfMan);

            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			if (!GlobalConstants.gblnQAShowHiddenColumns)
			{
				// Grid2 column 16 holds the subcontract line reference used by Clc_Ttl. It is
				// hidden unless the QA hidden-columns setting is on.
				Grid2.set_ColWidth(16, 0);
                Grid2.UserTag1 = GridManager.Grd_View_Upd(Grid2, 16.ToString(), "-1");
			}

            Initialize_Subcontract_Record_Arrays();

            ImportantNotes.SetFonts();
			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
			FrmPrd = GlobalConstants.PmPrd;
			strSetting1 = "M6M4M1DisplayDesc";
			// The setting name is padded to 150 characters and uppercased, so it must match the
			// stored name in that form.
			strSetting1 = Str_Pad_Wrd(strSetting1, 150, false).ToUpper();
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                strMSCUDF = MiddleMan.GetField(conn, "MscTbl", "DtaLin", strSetting1, "dtanme");
            }

			if (strMSCUDF == "")
			{
				strMSCUDF = "False";
			}

            // The menu item is checked for "true", or for any value other than "false" that parses
            // as a nonzero number. A missing setting counts as "False".
            Mnu_DisplayDesc.Checked = (String.Compare(strMSCUDF.ToLower(), "true") == 0 || (String.Compare(strMSCUDF.ToLower(), "false") != 0 && Convert.ToBoolean(double.Parse(strMSCUDF))));
			Text1[26].Text = "";
			Text1[31].Text = "";
			Text1[32].Text = "";
			// Supervisors keep the View menu with its two history items disabled. Other users have
			// the whole View menu removed.
			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            Mnu_Delete.Enabled = false;
			
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);

			SSTab1.SelectedIndex = 0;

			Btn_Gtx[1].Visible = false;
			Grid1.Redraw = true;
			Grid2.Redraw = true;
			Grid2.set_ColAlignment(9, 0);

			if (GlobalConstants.gblnQAShowHiddenPostingFields)
			{
				Text1[26].Visible = true;
				Text1[31].Visible = true;
			}

            foreach (ToolStripMenuItem item in this.MainMenu1.Items)
            {
                AddMenuItemHandlers(item);
            }

			if (GlobalConstants.UsePeriodSetFromDate)
			{
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The posting period is set from the Text1[4] date only when the status number
                    // is 1, "1 - Approved".
                    if (Str_Num_Val(ChgComb[1].Text) == 1)
                    {
                        FormManager.SetPostingPeriodFromDate(conn, mbToolBar1, Text1[4].Text);
                    }
                }
			}

			// Changes is reset last, so values set during loading do not count as user edits.
			Changes = 0;
			StatusBar1.Items[1].Text = "";

            WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Totals both grids into the summary boxes, then checks Grid2 rows that are linked to
        /// subcontract lines.
        /// </summary>
        public void Clc_Ttl()
		{
			decimal vntMrk = 0;
			decimal Total_Sales_Tax = 0;
			decimal Total_GrossMarkup = 0;
			decimal Tax_Item = 0;
            string Ttl_Cst = string.Empty;
            decimal Prtn_Cst = 0;
			string Item = string.Empty;
			string Markup = string.Empty;
			string Sales_Tax = string.Empty;
			string Budget_Type = string.Empty;
            int Adjust_Quantity = 0;
            int Line_Reference = 0;
            string Sub_Ref_Line_Num = string.Empty;


            int Grid1_Maximum_Rows = GridManager.Fnd_Lst(Grid1);
            int Grid2_Maximum_Rows = GridManager.Fnd_Lst(Grid2);


			for (int r = 1; r <= Grid1_Maximum_Rows; r++)
			{
				Tax_Item = Str_Num_Val(Grid1.get_TextMatrix(r, 2));
				// Column 2 is the base amount and column 3 a markup percent. For example, 100 at
				// 10% adds 10 to the gross markup.
				Total_GrossMarkup = Total_GrossMarkup + Tax_Item * Str_Num_Val(Grid1.get_TextMatrix(r, 3)) / 100;
				// Row totals in column 5 are only rewritten while the grid's current column is
				// before 6.
				if (Grid1.Col < 6)
				{
					Markup = Grid1.get_TextMatrix(r, 3);
					Sales_Tax = Grid1.get_TextMatrix(r, 4);
					if (Markup != "" && Sales_Tax != "")
					{
						// Markup is applied first and the sales-tax percent (column 4) then
						// applies to the marked-up amount. For example, 100, 10% and 5% give 110,
						// then 110 + 5.5 = 115.5. When both percents are blank, column 5 is left
						// as it is.
						Grid1.set_TextMatrix(r, 5, Str_Fmt_Num(Tax_Item + Tax_Item * (Str_Num_Val(Markup) / 100) + (Tax_Item + Tax_Item * (Str_Num_Val(Markup) / 100)) * (Str_Num_Val(Sales_Tax) / 100), 0));
					}
					else if (Markup == "" && Sales_Tax != "")
					{
						Grid1.set_TextMatrix(r, 5, Str_Fmt_Num(Tax_Item + Tax_Item * (Str_Num_Val(Sales_Tax) / 100), 0));
					}
					else if (Markup != "" && Sales_Tax == "")
					{
						Grid1.set_TextMatrix(r, 5, Str_Fmt_Num(Tax_Item + Tax_Item * (Str_Num_Val(Markup) / 100), 0));
					}

				}

			}

			for (int r = 1; r <= Grid2_Maximum_Rows; r++)
			{
				vntMrk = Str_Num_Val(Grid2.get_TextMatrix(r, 4));
				// Grid2 column 4 times the column 5 percent, divided by 100, is summed into
				// Total_Sales_Tax.
				Total_Sales_Tax = Total_Sales_Tax + vntMrk * Str_Num_Val(Grid2.get_TextMatrix(r, 5)) / 100;

			}
			Text1[9].Text = Str_Fmt_Cur(GridManager.Grd_Ttl(Grid1, 5));
			Text1[10].Text = Str_Fmt_Cur(GridManager.Grd_Ttl(Grid1, 6));
			Text1[28].Text = Str_Fmt_Cur(Total_GrossMarkup);
			Text1[29].Text = Str_Fmt_Cur(GridManager.Grd_Ttl(Grid1, 2));
			// Text1[20] is the column 5 total minus the markup and base totals. For the row above,
			// 115.5 - 10 - 100 = 5.5, which is the tax.
			Text1[20].Text = Str_Fmt_Cur(Str_Num_Val(Text1[9].Text) - Str_Num_Val(Text1[28].Text) - Str_Num_Val(Text1[29].Text));
			Text1[13].Text = Str_Fmt_Cur(GridManager.Grd_Ttl(Grid2, 4));
			Text1[19].Text = Str_Fmt_Cur(Total_Sales_Tax);
			// Text1[14] is Text1[10] minus Text1[19] and Text1[13].
			Text1[14].Text = Str_Fmt_Cur(Str_Num_Val(Text1[10].Text) - Str_Num_Val(Text1[19].Text) - Str_Num_Val(Text1[13].Text));
			// The percentage is (Text1[19] + Text1[14]) / Text1[10] × 100, rounded to 2 places. It
			// is set to 0 when Text1[10] is zero, so there is no division by zero.
			if (Str_Num_Val(Text1[10].Text) != 0)
				vntMrk = MBNumber.Rnd_Num((100 * ((Str_Num_Val(Text1[19].Text)) + (Str_Num_Val(Text1[14].Text)))) / Str_Num_Val(Text1[10].Text), 2);
			else
				vntMrk = 0;

			Text1[27].Text = Str_Fmt_Cur(vntMrk);

            // This runs before the link check below, so the loop sees the grid after it has been
            // updated.
            Update_Grid_With_Subcontract_Line_Changes();

            for (var index = 1; index <= Grid2_Maximum_Rows; index++)
            {
                Budget_Type = Grid2.get_TextMatrix(index, 16);

                // A linked row whose column 8 value is 0 loses its link in column 16 instead of
                // being looked up.
                if (Budget_Type.Length > 0)
                    if (Str_Num_Val(Grid2.get_TextMatrix(index, 8)) == 0)
                        Grid2.set_TextMatrix(index, 16, string.Empty);
                    else
                    {
                        using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // The subcontract line is found by its reference in column 16. The
                            // four requested columns come back tab-separated and are split off
                            // below in the same order. A new connection is opened for each linked
                            // row.
                            Sub_Ref_Line_Num = MiddleMan.GetField(conn, "sbcnln", "linnum,dscrpt,cstcde,csttyp", Budget_Type, "linref");

                            // If the Subcontract Line Record is not found clear the values in Grid2.
                            if (Sub_Ref_Line_Num == null || Sub_Ref_Line_Num.Length <= 0)
                            {
                                // If the referenced line is missing, the user is warned and the
                                // row's line, cost code, type and link cells are cleared.
                                MBMessageBox.mbMsgBox("Warning: Subcontract Line referenced on row " + index + " of the Budget and Subcontract Changes tab not found.");
                                Grid2.set_TextMatrix(index, 8, string.Empty);
                                Grid2.set_TextMatrix(index, 12, string.Empty);
                                Grid2.set_TextMatrix(index, 13, string.Empty);
                                Grid2.set_TextMatrix(index, 16, string.Empty);
                                continue;
                            }

                            Line_Reference = (int)Str_Num_Val(Str_Nxt_Str(1, ref Sub_Ref_Line_Num, "\t"));
                            Item = Str_Nxt_Str(1, ref Sub_Ref_Line_Num, "\t");
                            Prtn_Cst = Str_Num_Val(Str_Nxt_Str(1, ref Sub_Ref_Line_Num, "\t"));
                            Adjust_Quantity = (int)Str_Num_Val(Str_Nxt_Str(1, ref Sub_Ref_Line_Num, "\t"));


                            Grid2.set_TextMatrix(index, 8, Convert.ToString(Line_Reference) + (" - ") + Item);

                            // Only the numeric part of the cell is compared. When the numbers
                            // differ, the cell is rewritten as "code - name" from the subcontract
                            // line.
                            if (Str_Num_Val(Grid2.get_TextMatrix(index, 12)) != Prtn_Cst)
                            {
                                // Cost code differs from the Subcontractor Line so just sync it back

                                Ttl_Cst = MiddleMan.GetField(conn, "cstcde", "cdenme", Convert.ToString(Prtn_Cst), "recnum");
                                Grid2.set_TextMatrix(index, 12, Convert.ToString(Prtn_Cst) + (" - ") + Ttl_Cst);
                            }

                            if ((int)Str_Num_Val(Grid2.get_TextMatrix(index, 13)) != Adjust_Quantity)
                            {
                                // Type differs from the Subcontractor Line so just sync it back
                                Ttl_Cst = MiddleMan.GetField(conn, "csttyp", "typnme", Convert.ToString(Adjust_Quantity), "recnum");

                                Grid2.set_TextMatrix(index, 13, Convert.ToString(Adjust_Quantity) + (" - ") + Ttl_Cst);
                            }
                        }
                    }

            }

            // Called after the grid has been synced, so it reads the final Grid2 contents.
            Set_Subcontract_Record_Arrays();
        }

        private void Frm6_4_1_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			string StrDlgMsg = String.Empty;

			// Only user, shutdown and task-manager closes ask about unsaved changes. Closes for
			// other reasons skip the prompt.
			switch (eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2:
							// Result 2 cancels the close. Result 6 saves and keeps the form open
							// if the record is still dirty.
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
					break;

			}

			// If exported change orders are still queued and the user chooses No, the next one is
			// imported and the form stays open.
			if (ImpLst.Length > 0)
			{
				StrDlgMsg = "There are change orders exported from the takeoff that have not been processed.\n\n";
				StrDlgMsg = StrDlgMsg + "Do you want to exit?";
				if (MBMessageBox.mbMsgBox(StrDlgMsg, 4) == MBMessageBox.mbNo)
				{
					Import_CO();
					eventArgs.Cancel = true;
					return;
				}
			}

			// The export list is handed back to the caller through DlgRtn.
			GlobalConstants.DlgRtn = ExpLst;
		}

		private void Frm6_4_1_Resize(Object eventSender, EventArgs eventArgs)
		{
            if (isInitializingComponent)
                return;

			Grid1.Redraw = false;
			Grid2.Redraw = false;

            try
            {
                // The lookup button and editor are scrolled along with the grid on the visible
                // tab. Errors are logged so that redraw is always turned back on.
                if (SSTab1.SelectedIndex == 0)
                {
                    GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
                }
                else
                {
                    GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
                }
            }
            catch(Exception ex)
            {
                Log.Exception(ex, "", "");
            }

			Grid1.Redraw = true;
			Grid2.Redraw = true;

            CompressTheForm();

            // A docked custom-field window is closed and its docking state saved when the form is
            // maximized. Otherwise it is kept against the form's right edge and made no taller
            // than the form.
            _udfMan.IsParentMaximized = (this.WindowState == FormWindowState.Maximized);
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    if (customFields != null)
                    {
                        customFields.Close();
                        customFields = null;
                        _udfMan.SaveDocking(false);
                    }
                }
                else
                {
                    if (customFields != null)
                    {
                        customFields.Left = this.Left + this.Width;
                        customFields.Top = this.Top;

                        // Check if the custom fields are taller than application window
                        if (customFields.Height > this.Height)
                            customFields.Height = this.Height;
                    }
                }
            }

            // The caption is rebuilt from the basic caption saved at load, to fit the new width.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, Font, ControlBox, MinimizeBox, MaximizeBox);

            
        }
    }
}
