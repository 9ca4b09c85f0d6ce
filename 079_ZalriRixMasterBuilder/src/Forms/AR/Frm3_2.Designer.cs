namespace ZalriRix.MasterBuilder.Forms.AR
{
    partial class Frm3_2 : global::ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        public void Mnu_Equipment_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            int a = 0;
            string Gl_Ref = string.Empty;
            string Gl_Dscrpt = string.Empty;
            decimal Gl_BLg = 0, Gl_Ugh = 0, Gl_Gut = 0, Gl_Hr = 0, Gl_Amt = 0;
            decimal[] Gl_Amts = new decimal[10]; GlobalConstants.PmSave = this.FrmSave;
            ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts eqpCosts = null;

            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text) == 0)
            { // New Invoice
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, 0) == 0) { return; }
                if (~ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 5, 0, ref Gl_Hr,
                                                                                ref Gl_Amt, ref Gl_Gut,
                                                                                ref Gl_Ugh, ref Gl_BLg,
                                                                                ref Gl_Dscrpt, Grid1,
                                                                                ref Gl_Ref, a, ref Gl_Amts) != 0)
                {
                    RecEqp.Tag = Text1[7].Text; if (System.Math.Abs(Gl_Amt) > (0.004m)) { RecEqp.lbl_LgrTotal.Text = (Gl_Amt).ToString("###,###,##0.00"); }
                    modblnPostingDateWarningDisplayed = false;
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(RecEqp, 0);
                }
            }
            else
            { // Update Invoice 
                GlobalConstants.Glb_LgrRec = Text1[31].Text;
                if (GlobalConstants.Glb_LgrRec == "")
                {
                    int _switch0 = 0; ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(30, ref _switch0, "");
                }
                else
                {
                    eqpCosts = new ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts();

                    eqpCosts.lbl_LgrTotal.Visible = false;
                    eqpCosts.Label1[13].Visible = false;

                    eqpCosts._isEditableRecord = _userCanEditPostedRecord;
                    eqpCosts.mlngParentHandle = this.Handle.ToInt32();
                    eqpCosts.mstrParentName = this.Name;

                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(eqpCosts, 1);
                    eqpCosts.Close();
                    eqpCosts = null;

                    if (_receivableInvoiceToVoid != null)
                    {
                        RecEqp.Activate();
                    }
                }                
            }
        }
        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(this.IsRecordChanged()))
            {
                case 2: return;
                case 6:  //Yes
                    Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                    if (this.IsRecordChanged() != 0) { return; }
                    break;
            }

            this.Close();
        }
        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = this.ThsFle; GlobalConstants.QGrdDrill = 1; ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }
        public void Mnu_GoTrans_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            Btn_View_Click(Btn_View[4], new System.EventArgs());
        }
        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }
        public void Mnu_Image_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            ZalriRix.MasterBuilder.IO.FileIO.Fil_Img_Vew(Text1[6], ref Changes, ThsFle);
        }
        public void Mnu_JobCost_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            int a = 0;
            string Gl_Ref = string.Empty;
            string Gl_Dscrpt = string.Empty;
            decimal Gl_BLg = 0, Gl_Ugh = 0, Gl_Gut = 0, Gl_Hr = 0, Gl_Amt = 0;
            decimal[] Gl_Amts = new decimal[10]; GlobalConstants.PmSave = this.FrmSave;
            ZalriRix.MasterBuilder.Forms.Common.JobCosts jobCosts = null;

            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text) == 0)
            { // New Invoice
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, 0) == 0) { return; }

                if (~ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 5, 0, ref Gl_Amt,
                                                                                ref Gl_Hr, ref Gl_Gut,
                                                                                ref Gl_Ugh, ref Gl_BLg,
                                                                                ref Gl_Dscrpt, Grid1,
                                                                                ref Gl_Ref, a, ref Gl_Amts) != 0)
                {
                    RecCst.Tag = Text1[7].Text + "\t" + Text1[3].Text + "\t" + Text1[8].Text;
                    if (System.Math.Abs(Gl_Amt) > (0.004m)) { RecCst.lbl_LgrTotal.Text = (Gl_Amt).ToString("###,###,##0.00"); }
                    modblnPostingDateWarningDisplayed = false;
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(RecCst, 0);
                }
            }
            else
            { // Update Invoice
                GlobalConstants.Glb_LgrRec = Text1[31].Text;
                if (GlobalConstants.Glb_LgrRec == "")
                {
                    int _switch1 = 0; ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(30, ref _switch1, "");
                }
                else
                {
                    //--- Do job cost update
                    jobCosts = new ZalriRix.MasterBuilder.Forms.Common.JobCosts();

                    jobCosts._isEditableRecord = _userCanEditPostedRecord;

                    jobCosts.mlngParentHandle = this.Handle.ToInt32();
                    jobCosts.mstrParentName = this.Name;

                    jobCosts.lbl_LgrTotal.Visible = false;
                    jobCosts.Label1[13].Visible = false;

                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(jobCosts, 1);
                    jobCosts.Close();
                    jobCosts = null;

                    if (_receivableInvoiceToVoid != null)
                    {
                        RecCst.Activate();
                    }
                }                
            }
        }
        public void Mnu_ManfactDetails_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            string Str1 = string.Empty;
            Mnu_ManfactDetails.Checked = !Mnu_ManfactDetails.Checked;

            // Save (potentially override) Manufactured Details Indicator in System Data
            Str1 = "M3M2" + "Manufact";
            Str1 = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Str1, 150, false);

            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction tran = conn.BeginTransaction())
                    {
                        ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(tran,
                             "MscTbl",
                             "dtalin", Mnu_ManfactDetails.Checked.ToString(),
                             Str1.ToUpper(),
                             "dtanme");

                        tran.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException exp)
                {
                    Sage.Diagnostics.Log.Exception(exp, "", "");
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(exp.Message);
                }
            }
        }
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs((System.Windows.Forms.ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], new System.EventArgs());
        }
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            string _originalNote = this.Text1[33].Text;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Edt_Nte(this.Text1[33], ref Changes);

            if (GlobalConstants.HideImportantNotesPopUpOnSave == false)
            {
                this.DisplayImportantNote(_originalNote);
            }
            else
            {
                this.ImportantNotes.Visible = false;
            }
        }
        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Pst_Txt(ThsFle, ref Changes,
                                                               this, CpyTxt, ref EntDta);
            ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Dft_Cmb(1, ConTyp[1], "1");
            Get_Job_Defaults();

            // Reset the Link Key on paste
            Text1[31].Text = ""; Text1[34].Text = "";
            Mnu_Calculate_Click(Mnu_Calculate, new System.EventArgs());

            //update drop owner
            _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[1].Text.Trim());

            //copy over UD values
            foreach (ZalriRix.MasterBuilder.UIManagement.UDFObject udfColumn in this._copyUDMan.UDFData)
            {
                ZalriRix.MasterBuilder.UIManagement.UDFObject _od = this._udfMan.UDFData.Find(delegate(ZalriRix.MasterBuilder.UIManagement.UDFObject i)
                { return i.TableDotField == udfColumn.TableDotField; });

                if (_od != null)
                {
                    _od.Value = udfColumn.Value;
                }
            }

            this._udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text));

            if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
            {
                this.ShowCustomFieldsScreen(true, false);
            }

            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                this.SetPeriodFromDate(conn);
            }
        }
        public void Mnu_PayHistory_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            Btn_View_Click(Btn_View[1], new System.EventArgs());
        }
        public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Text1[0].Text.Length > 0)
                {
                    if (MessagedAndUnlockedForEdit(conn)) { Changes = -1; }
                    else { return; } // We have to bypass this routine since it will wipe out the old period changes and will fail to update the invoice
                }

                GlobalConstants.PmPrd = FrmPrd;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Act_Prd(this);
                if (Text1[0].Text.Length == 0)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.UpdatePeriodInfoFields(conn, mbToolBar1, Text1[29], Text1[39], Text1[35]);

                    if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.RecordNumber > 0)
                    {
                        this.mbToolBar1.GetPeriodAndYearFromButton(out _lastPeriodSet, out _lastPostingYearSet);
                    }
                }
            }
        }
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            GlobalConstants.WndSql = "";
            switch (System.Array.IndexOf(Mnu_Pop, eventSender))
            {
                case 0:

                    if (Grid1.Col == 1) { GlobalConstants.WndSrc = 0; }
                    else if (Grid1.Col == 2) { GlobalConstants.WndSrc = 4; }
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 2:
                    using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Pck_Lst(conn);
                    }
                    break;
                case 4: //Delete
                case 6: //Insert
                case 9: //Clear Costcode
                case 10: //Clear Account
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Trade)
                    {
                        ClearRelatedInvoiceRecordNumberInGrid();
                    }

                    EntDta = Grid1.CtlText; this.Clc_Grd();
                    break;
                default:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;
                    break;
            }
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string recText = Text1[0].Text;
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(this.IsRecordChanged()))
            {
                case 2:
                    return;
                case 6:  //Yes
                    Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                    if (IsRecordChanged() != 0) { return; }
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(recText) == 0) { recText = this.lastNewRecordNumber.ToString(); }
                    break;
            }

            GlobalConstants.PrtRecNum = "acrinv.recnum" + "," + recText;
            GlobalConstants.RptMn1 = 3; GlobalConstants.RptMn2 = 2; GlobalConstants.RptMn3 = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, (System.Convert.ToInt32(Modal)));
        }
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            decimal Rec_No = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lst_Rcd(ref LstRcd, this);
            if (Rec_No > 0)
            {
                int _switch2 = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(this.IsRecordChanged());
                switch (_switch2)
                {
                    case 2:
                        return;
                    case 6:
                        Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                        if (IsRecordChanged() != 0) { return; }
                        break;
                }
                using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(conn, Rec_No);
                }
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
            }
        }
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            lastNewRecordNumber = 0;
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave) == true)
            {
                return;
            }

            if (Text1[0].Text.Length == 0)
            {
                modblnPostingDateWarningDisplayed = true; //This will allow user to post old dates.
                System.Windows.Forms.Control _ctlText2 = Text1[2];
                if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Pst_Msg(this.mbToolBar1.GetPeriodNumberFromButton(), this.mbToolBar1.GetPostingYearNumberFromButton(), ref _ctlText2) == -1)
                {
                    return;
                }
            }
            Save3_2();
        }
        private void Mnu_SavePrint_Click(object sender, System.EventArgs e)
        {
            if (this.IsRecordChanged() != 0)
            {
                decimal _recNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

                Mnu_Save.PerformClick();
                if (this.IsRecordChanged() != 0) { return; }
                
                decimal _prtNum = 0;

                if (_recNum > 0)
                {
                    _prtNum = _recNum;
                }
                else
                {
                    _prtNum = this.lastNewRecordNumber;
                }
                GlobalConstants.PrtRecNum = "acrinv.recnum" + "," + _prtNum.ToString();
                GlobalConstants.RptMn1 = 3; GlobalConstants.RptMn2 = 2; GlobalConstants.RptMn3 = 0;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, (System.Convert.ToInt32(Modal)));
            }
            else
            {
                this.Mnu_Print.PerformClick();
            }
        }
        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sve_Tmp(this, "M3M2", this._udfMan);
        }
        public void Mnu_TaxDtl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            Btn_View_Click(Btn_View[3], new System.EventArgs());
        }
        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            GlobalConstants.TmpltFrm = "M3M2"; ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
            if (GlobalConstants.DlgTxt.Length > 0)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Tmp(this, "M3M2", GlobalConstants.DlgTxt, ref Changes, ref EntDta, this._udfMan);
                this.DisplayImportantNote("");
                if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
                {
                    this.ShowCustomFieldsScreen(true, false);
                }
                this._dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[1].Text.Trim());
                Mnu_Calculate.PerformClick();
            }
            if (GlobalConstants.NumTmpl == 0) { Mnu_Template.Enabled = false; }
        }
        public void Mnu_TMCosts_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            if (!ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0])) { return; }

            GlobalConstants.DlgEdt = 0;
            GlobalConstants.DlgTxt = "Select jobcst.csttyp,jobcst.recnum,jobcst.trnnum,jobcst.dscrpt,jobcst.trndte,jobcst.cstcde,jobcst.cstamt,jobcst.blgamt,jobcst.blgttl" + " From jobcst Where jobcst.acrinv = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By jobcst.csttyp,jobcst.recnum Group By jobcst.csttyp";
            GlobalConstants.DlgTtl = "T&M Job Costs For " + Text1[3].Text;
            GlobalConstants.QGrdDrill = 1;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }
        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ;
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                System.Windows.Forms.SendKeys.Send("^Z");
            }
        }
        private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (((System.Windows.Forms.Control)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.Control)eventSender).Tag.ToString()))
            {
                return;
            }
            using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Qry_Gl = string.Empty;
                int Vew_Dlg;
                switch (System.Array.IndexOf(Btn_View, eventSender))
                {
                    case 1:
                        GlobalConstants.DlgTxt = "Select acrpmt.lgrrec,acrpmt.dscrpt,acrpmt.chknum,acrpmt.chkdte,acrpmt.postyr,acrpmt.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd" + " From acrpmt Where acrpmt.Recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By acrpmt.chkdte DESC Group By acrpmt.recnum";
                        GlobalConstants.DlgTtl = "Payment History"; GlobalConstants.DlgEdt = 0;
                        GlobalConstants.AllowGridSortOnGroupedGrid = true;
                        GlobalConstants.QGrdDrill = 1; ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                        break;

                    case 2:
                        if ((Text1[3].Text).Length == 0)
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display Contract Summary. No Job# entered!", 64);
                            return;
                        }
                        GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text).ToString();
                        GlobalConstants.JobPhase = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Fst_Str(Text1[8]);
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text) > 0)
                        {
                            GlobalConstants.TxDst = -1;
                        }

                        GlobalConstants.NewRec = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) > 0 ? -1 : 0;
                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Label1[8].Visible = false;
                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Text1[8].Visible = false;

                        // Check for update or create of Invoice
                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Command1[1].Text = "Update Invoice"; //caption for OK button

                        Vew_Dlg = ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Text1[7].Top +ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Text1[7].Height +ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Text1[0].Top;
                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Command1[1].Top = Vew_Dlg;
                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Command1[2].Top = Vew_Dlg;
                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.btnCalculate.Top = Vew_Dlg;
                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.btnHelp.Top = Vew_Dlg;

                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Height = ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Height -ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.ClientRectangle.Height +ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Command1[2].Top +ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Command1[2].Height +ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.Command1[2].Height / 2;

                        ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance.HelpContextID = 524;

                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ContractSummary.DefInstance, 1);
                        if (GlobalConstants.CntrSum.Length > 0)
                        {
                            ZalriRix.MasterBuilder.UIManagement.GridManager.Clr_Grd(Grid1);
                            Qry_Gl = GlobalConstants.CntrSum; GlobalConstants.CntrSum = "";
                            Grid1.set_TextMatrix(1, 2, ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Qry_Gl, "\t"));
                            Grid1.set_TextMatrix(1, 8, ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Qry_Gl, "\t"));
                            Grid1.set_TextMatrix(1, 18, ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Qry_Gl, "\t"));
                            Grid1.set_TextMatrix(1, 19, ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Qry_Gl, "\t"));
                            Grid1.set_TextMatrix(1, 5, ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Qry_Gl, "\t"));
                            Grid1.set_TextMatrix(1, 6, ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Qry_Gl, "\t"));
                            Mnu_Calculate_Click(Mnu_Calculate, new System.EventArgs());
                        }
                        GlobalConstants.TxDst = 0;
                        break;
                    case 3:
                        if ((Text1[9].Text).Length > 0)
                        {
                            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) > 0)
                            {
                                Qry_Gl = "Select artxdt.taxent,artxdt.sbjtax,artxdt.taxrte,artxdt.taxamt" + " From artxdt where artxdt.recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " Order By artxdt.recnum Group By artxdt.recnum";
                                GlobalConstants.DlgTxt = Qry_Gl;
                                GlobalConstants.DlgTtl = "Sales Tax Detail"; GlobalConstants.DlgEdt = 0;
                                GlobalConstants.AllowGridSortOnGroupedGrid = true;
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                            }
                            else
                            {
                                Mnu_Calculate_Click(Mnu_Calculate, new System.EventArgs()); GlobalConstants.DlgEdt = 0;
                                GlobalConstants.DlgDta = GlobalConstants.TaxDtl;
                                GlobalConstants.DlgTtl = "Sales Tax Detail"; GlobalConstants.DlgTxt = "Select artxdt.taxent,artxdt.sbjtax,artxdt.taxrte,artxdt.taxamt" + " From artxdt";
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                            }
                        }
                        else
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("No tax district selected!");
                        }

                        break;
                    case 4:
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) > 0)
                        {
                            if (Text1[31].Text.Length > 0)
                            {
                                GlobalConstants.DlgDrl = ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgrtrn", "RecNum", Text1[31].Text, "lgrrec");
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Tbl("lgrtrn");
                            }
                            else
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("No transaction record found for this invoice.");
                            }

                        }
                        else
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select an existing record!");
                        }

                        break;
                }
                Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = false;
                Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = true;
            }
        }
    }
}
