namespace ZalriRix.MasterBuilder.Forms.GL
{
    using System;
    using ZalriRix.MasterBuilder.Common;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.Posting;
    partial class Frm1_3
    {
		//
		// GL3: General Journal
		//

		public void Mnu_EqpRev_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string LclQry = String.Empty;
			//PURPOSE:  DRILL TO EQUIPMENT REVENUE
			LclQry = "eqprvw.recnum,eqprvw.dscrpt,eqprvw.eqpnum,eqprvw.cstcde,eqprvw.rvnamt";
			GlobalConstants.DlgTxt = "Select " + LclQry + " ";
			GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + "From eqprvw";
			GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + " where eqprvw.lgrrec = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[31].Text).ToString();
			GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + " ORDER BY eqprvw.recnum";
			GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + " Group By eqprvw.lgrrec";
			GlobalConstants.DlgTtl = "Equipment Revenue";
			GlobalConstants.QGrdDrill = 1;
			// Allows individual drill screens to override the default setting
			GlobalConstants.AllowGridSortOnGroupedGrid = true;
			// override setting to allow it for the drill screen
			FormManager.Frm_Shw_Frm((ZalriRix.MasterBuilder.CodePort.Controls.VbxForm) null, 1, "GridForm");
		}
		
		public void Mnu_Equipment_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Changes = 0;
			string LstLgr = String.Empty;
			string LstEdt = String.Empty;
			decimal Num1Tt = 0;
			decimal Num2Tt = 0;
			decimal Num3Tt = 0;
			decimal Num4Tt = 0;
			decimal OFrgTt = 0;
			decimal[] Nm0Tts = new Decimal[10];
			
			//PURPOSE:  ENTER OR EDIT EQUIPMENT COST ENTRIES
			//==========================================================================
			
			GlobalConstants.PmSave = FrmSave;
			ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts LocalEquipmentCostsForm = null;
			
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
				//CHECK FOR MISSING DATA
				if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
				{
					return;
				}
				
				if (~LedgerProcessor.Lgr_Mak_Grd(0, 3, 0, ref Num4Tt, ref Num3Tt, ref Num2Tt, ref OFrgTt, ref Num1Tt, ref LstEdt, Grid1, ref LstLgr, Changes, ref Nm0Tts) != 0)
				{
					
					LgrEqp.Tag = Text1[7].Text;
					
					if (System.Math.Abs((double) (Num3Tt)) > 0.004)
					{
						LgrEqp.lbl_LgrTotal.Text = Num3Tt.ToString("###,###,##0.00");
					}
					modblnPostingDateWarningDisplayed = false;
					FormManager.Frm_Shw_Frm(LgrEqp, 0);
				}
			}
			else
			{
				GlobalConstants.Glb_LgrRec = Text1[31].Text;
				
				if (GlobalConstants.Glb_LgrRec == "")
				{
					
					int vrtRtn = 0;
					ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(30, ref vrtRtn, "");
					return;
				}
				LocalEquipmentCostsForm = new ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts();
				LocalEquipmentCostsForm.lbl_LgrTotal.Visible = false;
				LocalEquipmentCostsForm.Label1[13].Visible = false;
				LocalEquipmentCostsForm._isEditableRecord = _userCanEditPostedRecord;
				//false if posted, true if not posted
				LocalEquipmentCostsForm.BlockEditing = Mnu_Source.Enabled;
				LocalEquipmentCostsForm.mlngParentHandle = this.Handle.ToInt32();
				LocalEquipmentCostsForm.mstrParentName = this.Name;
				FormManager.Frm_Shw_Frm(LocalEquipmentCostsForm, 1);
				
				LocalEquipmentCostsForm.Close();
				LocalEquipmentCostsForm = null;
				
				if (_transactionToVoid != null)
				{
					LgrEqp.Activate();
				}
			}
		}
		
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE:  EXIT FORM
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				
				case 2 : 
					return;
				case 6 : 
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					if (Changes != 0)
					{
						return;
					} 
					break;
				}
			this.Close();
		}
		
		public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE:  QUERY FORM
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}
		
		public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
		}
		
		public void Mnu_JobCost_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Changes = 0;
			string LstLgr = String.Empty;
			string LstEdt = String.Empty;
			decimal Num1Tt = 0;
			decimal Num2Tt = 0;
			decimal Num3Tt = 0;
			decimal Num4Tt = 0;
			decimal OFrgTt = 0;
			decimal[] Nm0Tts = new Decimal[10];
			
			//PURPOSE:  ENTER OR EDIT JOB COST ENTRIES
			//==========================================================================
			
			GlobalConstants.PmSave = FrmSave;
			ZalriRix.MasterBuilder.Forms.Common.JobCosts LocalJobCostsForm = null;
			
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
				//CHECK FOR MISSING DATA
				if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
				{
					return;
				}
				
				if (~LedgerProcessor.Lgr_Mak_Grd(0, 3, 0, ref Num3Tt, ref Num2Tt, ref Num1Tt, ref OFrgTt, ref Num4Tt, ref LstEdt, Grid1, ref LstLgr, Changes, ref Nm0Tts) != 0)
				{
					
					LgrCst.Tag = Text1[7].Text;
					
					if (System.Math.Abs((double) (Num3Tt)) > 0.004)
					{
						LgrCst.lbl_LgrTotal.Text = Num3Tt.ToString("###,###,##0.00");
					}
					modblnPostingDateWarningDisplayed = false;
					FormManager.Frm_Shw_Frm(LgrCst, 0);
				}
			}
			else
			{
				GlobalConstants.Glb_LgrRec = Text1[31].Text;
				
				if (GlobalConstants.Glb_LgrRec == "")
				{
					
					int vrtRtn = 0;
					ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(30, ref vrtRtn, "");
					return;
				}
				LocalJobCostsForm = new ZalriRix.MasterBuilder.Forms.Common.JobCosts();
				LocalJobCostsForm.lbl_LgrTotal.Visible = false;
				LocalJobCostsForm.Label1[13].Visible = false;
				LocalJobCostsForm._isEditableRecord = _userCanEditPostedRecord;
				LocalJobCostsForm.BlockEditing = Mnu_Source.Enabled;
				LocalJobCostsForm.mlngParentHandle = this.Handle.ToInt32();
				LocalJobCostsForm.mstrParentName = this.Name;
				FormManager.Frm_Shw_Frm(LocalJobCostsForm, 1);
				
				LocalJobCostsForm.Close();
				LocalJobCostsForm = null;
				
				if (_transactionToVoid != null)
				{
					LgrCst.Activate();
				}
			}
		}
		
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs((System.Windows.Forms.ToolStripButton) mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}
		
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE:    ENTER NOTES
			
			string old_Txt;
			old_Txt = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(old_Txt);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}
		
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE:     SET SELECTED VALUE TO DEFAULT
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			Text1[9].Text = "3 Journal";
			Text1[11].Text = "";
			Text1[31].Text = "";
			Text1[34].Text = "";
			
			// Set the period based on the transaction date
			using (RENBEREN.SQL.Connection conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				SetPeriodFromDate(conn);
			}
			
			Dsp_Ttl();
			_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text);
		}
		
		public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE: PERIOD SCREEN CALLED FROM FILE MENU
			using (RENBEREN.SQL.Connection conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (Text1[0].Text.Length > 0)
				{
					if (MessagedAndUnlockedForEdit(conn))
					{
						Changes = -1;
					}
					else
					{
						return;
					}
				}
				
				string trId = string.Empty;
				GlobalConstants.PmPrd = FrmPrd;
				FormManager.Frm_Act_Prd(this);
				
				if (Text1[0].Text.Length == 0)
				{
					FormManager.UpdatePeriodInfoFields(conn, mbToolBar1, Text1[29], Text1[27], Text1[25]);
					if (_transactionToVoid != null && _transactionToVoid.RecordNumber > 0)
					{
						mbToolBar1.GetPeriodAndYearFromButton(out _lastPeriodSet, out _lastPostingYearSet);
					}
				}
			}
		}
		
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE:  ASSIGN POP UP MENU BUTTON CLICKS
			Grid1.Refresh();
			
			switch (System.Array.IndexOf<object>(Mnu_Pop, eventSender))
			{

				case 0: 
					//FRM_3_GRD_WND
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 4: 
				case 6: 
				case 9: 
				case 10: 
					 
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(Grid1, System.Array.IndexOf<object>(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					EntDta = Grid1.CtlText;
					Dsp_Ttl();
					break;
				default:
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(Grid1, System.Array.IndexOf<object>(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					EntDta = Grid1.CtlText;
					break;
			}
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}
		
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE:  CALL PRINT FORM
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				
				case 2 : 
					return;
				case 6 : 
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					if (Changes != 0)
					{
						return;
					} 
					break;
				}
			GlobalConstants.PrtRecNum = "lgrtrn.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 1;
			GlobalConstants.RptMn2 = 3;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(this.Modal));
		}
		
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//PURPOSE:  RECALL LAST RECORD
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				
				case 2 : 
					return;
				case 6 : 
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					if (Changes != 0)
					{
						return;
					} 
					break;
				}
			using (RENBEREN.SQL.Connection conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(conn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}
	}
}
