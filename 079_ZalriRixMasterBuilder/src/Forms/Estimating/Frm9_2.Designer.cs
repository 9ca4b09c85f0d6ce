using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Microsoft.Win32;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    partial class Frm9_2 : VbxForm
    {
        #region Event Listeners

        private void Cmb_Lst_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) { if (Data.DBFunctions.Dbs_Vfy_Grp_CostTypes(connection)) { UIManagement.ListBoxManager.Lst_Edt_Lst(ref CostTyp[1], "csttyp", "Cost Type List"); } }
        }

        private void CostTyp_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (blnNew_Display_Rcd) { return; }
            Changes = -1;

            if (chkSubjectToPST.Visible)
            {
                if (_CostTyp_1.SelectedIndex == 1)
                {
                    chkSubjectToPST.Checked = true;
                }
                else
                {
                    chkSubjectToPST.Checked = false;
                }
            }
        }

        private void CostTyp_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Array.IndexOf(this.CostTyp, eventSender) == 1 && tabControl1.SelectedTab.Name != "tabPage0") { this.tabControl1.SelectedTab = this.tabControl1.TabPages["tabPage0"]; }
            UIManagement.FormManager.Frm_Cmb_Gfc((VbxComboBox)this.CostTyp[Array.IndexOf(this.CostTyp, eventSender)]);
        }

        private void CostTyp_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            var KeyCode = ((int)eventArgs.KeyCode);

            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var currentControl = ((VbxComboBox)eventSender);
                    SMB.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, currentControl.DataField, "Part", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
            }
            else
            {
                UIManagement.FormManager.Frm_Cmb_Dwn((VbxComboBox)this.CostTyp[Array.IndexOf(this.CostTyp, eventSender)], ref KeyCode);
            }
        }

        private void CostTyp_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0) { eventArgs.Handled = true; }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Frm9_2_Activated(Object eventSender, EventArgs eventArgs)
        {

            if (GlobalConstants.SkipActivate == -1) { GlobalConstants.SkipActivate = 0; return; }

            if (this.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false, true);
            }

            if (GlobalConstants.DlgCls.Length > 0) { Text1[26].Text = GlobalConstants.DlgCls; GlobalConstants.DlgCls = ""; SMB.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[27]); }

        }

        private void Frm9_2_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (!SMB.MasterBuilder.AppInit.GateKeeper.Is_Inventory_Available())
            {
                Text1[2].Parent = panel1;
                Text1[2].Top = Text1[28].Top;
                Text1[2].Left = groupBox1.Left + Text1[14].Left;
                Text1[2].Width = Text1[14].Width;
                Text1[2].TabIndex = Text1[14].TabIndex + 1;
            }

            ThsFle = "tkfprt";
            this.formBasicCaption = Text;
            ConfigureToolBar();
            SMB.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            _udfMan.Populate(ThsFle, SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
            // default UDF values of parent record if no record saved
            UIManagement.FormManager.SetUDFDefaults(_udfMan);
            _udfMan.IsBoltedEntryScreen = UIManagement.FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);
            ImportantNotes.SetFonts();

            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            // disable view invt btn and serialized items
            Btn_View[3].Enabled = false;
            Mnu_Serial.Enabled = false;

            if (ProductEdition.FieldManagement == GateKeeper.GetProductEdition())
            {
                this.Label1.Text = "Labour Unit";
                this.Label1.Left = this.Label1.Left - 8;
                this.tabPage2.Text = "Labour";
            }

            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                this.Mnu_ViewRecordHistory.Enabled = false;
                this.Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            this.Mnu_Inactive.Enabled = false;

            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            foreach (ToolStripMenuItem menuStripItem in this.MainMenu1.Items)
            {
                AddMenuItemHandlers(menuStripItem);
            }

            this.WindowState = UIManagement.FormManager.GetDefaultWindowState(this);
        }

        private void Frm9_2_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            _udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;
            if (_udfMan.IsBoltedEntryScreen)
            { // fit its width in the screen
                if (WindowState == FormWindowState.Maximized)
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
                        if (customFields.Height > this.Height)
                        {
                            customFields.Height = this.Height;
                        }
                    }
                }
            }
            Text = UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        private void Frm9_2_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            CloseReason UnloadMode = eventArgs.CloseReason;
            if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing || UnloadMode == CloseReason.TaskManagerClosing)
            {
                switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 2: eventArgs.Cancel = true; break;
                    case 6: Mnu_Save_Click(Mnu_Save, eventArgs); if (IsRecordChanged() != 0) { eventArgs.Cancel = true; } break;
                    default: break;
                }
            }
        }

        private void Frm9_2_Closed(Object eventSender, EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem menuStripItem in this.MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuStripItem);
            }

            partRecordReservation.Dispose();
            _dropMan.Dispose();

            OnlFrm = 0;
            UIManagement.FormManager.Frm_Unl_Glb(this);

            if (customFields != null)
            { // release resource
                customFields.Close();
                customFields.Dispose();
            }
        }

        private void Frm9_2_LocationChanged(object sender, EventArgs e)
        {
            if (!HasLoaded) { return; }
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = this.Left + this.Width;
                customFields.Top = this.Top;
            }
        }

        private void Image1_DoubleClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Mnu_Image_Click(Mnu_Image, eventArgs);
        }

        #endregion Event Listeners

        #region Menu Items

        public void Mnu_Barcode_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null &&
                SMB.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            ShowBarcode("View Barcode");
        }

        public void Mnu_BarcodeFormat_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null &&
                SMB.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            ShowBarcode("Default Barcode Format");
        }

        /// <summary>
        /// Shows the barcode screen with the provided title.
        /// </summary>
        /// <param name="title"></param>
        private void ShowBarcode(string title)
        {
            BarcodeFormat.DefInstance.mstrPartRecNum = Text1[0].Text;
            BarcodeFormat.DefInstance.Text = title;
            UIManagement.FormManager.Frm_Shw_Frm(BarcodeFormat.DefInstance, 1);
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var HV = new SMB.HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                HV.ShowHelp(this.HelpContextID);
            }
        }

        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            CpyTxt = UIManagement.FormManager.Frm_Cpy_Txt(this);
            _copyUDMan = new UIManagement.UDFManager();
            foreach (UIManagement.UDFObject udfColumn in _udfMan.UDFData)
            {
                UIManagement.UDFObject localUDFColumn = new UIManagement.UDFObject(udfColumn.TableDotField, udfColumn.DisplayOrder, udfColumn.Value, udfColumn.IsCheckbox);
                _copyUDMan.UDFData.Add(localUDFColumn);
            }
        }

        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {  SMB.Messaging.MBMessageBox.mbMsgBox(Data.DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle).ToString() + " records found."); }
        }

        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            var Qry = string.Empty;
            double dblRecords = 0;
            if (UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }
            if (SMB.Messaging.MBMessageBox.mbMsgBox("You have selected to remove part " + Text1[0].Text + " from the database.\n\nDo you want to continue?", 4) == MBMessageBox.mbNo)
            {
                return;
            }
            using (var connection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Text1[15].Text.Length > 0)
                {
                    SMB.Messaging.MBMessageBox.mbMsgBox("Unable to delete parts with a Quantity on Hand value.");
                    return;
                }

                //check part has no activity in current fiscal year, otherwise cant delete
                Qry = "select recnum from invhst where prtnum = " + SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
                dblRecords = SMB.DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, Qry);
                if (dblRecords > 0)
                {
                    SMB.Messaging.MBMessageBox.mbMsgBox("Unable to delete parts with inventory activity in this fiscal year.");
                    return;
                }

                // Do not delete parts referenced on job or estimate
                if (Data.DBFunctions.HasDeleteReferences(connection, SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", "tkfprt"))
                {
                    return;
                }

                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        // drop attachment
                        _dropMan.DeleteAttachments(transaction);
                        if (Data.DBFunctions.Dbs_Del_Rcd(transaction, "tkfprt", Text1[0].Text, "recnum", -1))
                        {
                            transaction.Commit();
                        }
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
                Mnu_New_Click(Mnu_New, eventArgs);
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2: return;
                case 6: Mnu_Save_Click(Mnu_Save, eventArgs); if (IsRecordChanged() != 0) { return; } break;
                default: break;
            }

            this.Close();
        }

        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            UIManagement.FormManager.Frm_Shw_Frm(SMB.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void Mnu_Image_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            IO.FileIO.Fil_Img_Vew(Text1[27], ref Changes, ThsFle);
        }
        public void Mnu_Inventory_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Btn_View_Click(Btn_View[2], eventArgs);
        }

        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2: return;
                case 6: Mnu_Save_Click(Mnu_Save, eventArgs); if (IsRecordChanged() != 0) { return; } break;
                default: break;
            }

            LstFcs = 0;
            QryFil = "";
            Changes = 0;
            PrvRcd = 0;
            blnNew_Display_Rcd = true;

            // drop the last reservation on the Enter Mode
            if (lastReservation.Length > 0)
            {
                partRecordReservation.Release(lastReservation);
                lastReservation = string.Empty;
            }

            UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();

            blnNew_Display_Rcd = false;
            ImportantNotes.Visible = false;
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Btn_View[3].Enabled = false;
            Mnu_Serial.Enabled = false;

            //Record History
            this.headerHistories = new List<SMB.MasterBuilder.UIManagement.FieldChange>();
            this.Mnu_ViewFieldHistory.Checked = false;
            this.Mnu_ViewRecordHistory.Enabled = false;
            this.Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

            // reset custom fields, the data, and the blue button icon
            _udfMan.ClearData();
            RefreshCustomFields();
            UIManagement.FormManager.SetUDFDefaults(_udfMan);
            if (_udfMan.IsBoltedEntryScreen) { ShowCustomFieldsScreen(true, true); }

            Check1[1].Enabled = true;

            if (mdblGotFocusValue != null) { Array.Clear(mdblGotFocusValue, 0, mdblGotFocusValue.Length); }
            Mnu_Inactive.Enabled = false;
            Mnu_Inactive.Checked = false;
        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            var ImpNotes = Text1[39].Text;

            UIManagement.FormManager.Frm_Edt_Nte(Text1[39], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(ImpNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }
        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
            Text1[15].Text = "";  //QtyOnHnd
            Text1[35].Text = "";
            Text1[28].Text = "";
            _dropMan.UpdateParentOwner(SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
            // update values
            foreach (UIManagement.UDFObject udfColumn in _copyUDMan.UDFData)
            {
                var matchColumn = _udfMan.UDFData.Find(delegate (UIManagement.UDFObject @i) { return @i.TableDotField == udfColumn.TableDotField; });
                if (matchColumn != null) { matchColumn.Value = udfColumn.Value; }
            }
            _udfMan.UpdateParentRecord(SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0) { ShowCustomFieldsScreen(true, false); }
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2: return;
                case 6: Mnu_Save_Click(Mnu_Save, eventArgs); if (IsRecordChanged() != 0) { return; } break;
                default: break;
            }
            if (!Text1[0].Enabled) { GlobalConstants.PrtRecNum = "tkfprt.recnum," + Text1[0].Text; }
            GlobalConstants.RptMn1 = 9; GlobalConstants.RptMn2 = 2; GlobalConstants.RptMn3 = 0;
            UIManagement.FormManager.Frm_Shw_Frm(SMB.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(this.Modal));
        }

        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {  
            
            switch (UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2: return;
                case 6: Mnu_Save_Click(Mnu_Save, eventArgs); if (IsRecordChanged() != 0) { return; } break;
                default: break;
            }

            Dsp_Rcd(connection, UIManagement.FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            UIManagement.FormManager.Frm_Nxt_Tab(this);
            }
        }

        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) { return; }
            if (Check1[1].CheckState == CheckState.Checked || Check1[3].CheckState == CheckState.Checked) { Check1[0].CheckState = CheckState.Checked; }

            decimal recordId = SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            if (UIManagement.FormManager.Frm_Vfy_Txt(this, recordId) == 0) return;

            string UDInvalidFieldTableDotField = string.Empty;
            // custom fields part
            if (_udfMan.UDFData.Count == 0) { _udfMan.Populate(ThsFle, SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text)); }
            if (_udfMan.UDFData.Count > 0)
            {
                if (customFields != null && customFields.Visible)
                {
                    customFields.Focus();
                    if (UIManagement.FormManager.Frm_Vfy_Txt(customFields, recordId) == 0)
                        return;
                    this.Focus();
                }
                else
                {
                    // check validity
                    if (!UIManagement.FormManager.IsValidCustomFieldEntries(_udfMan))
                    { // go to custom fields entry screen
                        SMB.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
                        ShowCustomFieldsScreen(false, true);
                        return;
                    }
                }
            }
            // check required fields
            if (!UIManagement.FormManager.HasUDFRequiredFields(_udfMan, recordId, out UDInvalidFieldTableDotField))
            {
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.MissingTableDotField = UDInvalidFieldTableDotField;
                    customFields.Focus();
                    customFields.SetFocusToMissingRequiredField();
                }
                else
                {
                    SMB.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = UDInvalidFieldTableDotField;
                    ShowCustomFieldsScreen(false, true);
                }
                return;
            }

            // valid, save the data
            decimal trecNum = 0;
            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        var attachmentLocator = string.Empty;
                        trecNum = Data.DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, "tkfprt", this, IdxRcd, out attachmentLocator);
                        //If the save failed, exit
                        if (trecNum == 0)
                            return;

                        _dropMan.UpdateAttachments(trecNum, trecNum);
                        _dropMan.Save(transaction);
                        _udfMan.UpdateParentRecord(trecNum);
                        _udfMan.Save(transaction, attachmentLocator);

                        transaction.Commit();

                        if (GlobalConstants.AssNew == -1)
                        {
                            SMB.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm_AssNewMsg(trecNum);
                        }
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
            }

            Changes = 0;
            if (SavBtn != 0)
            {
                SavSuc = -1;
                return;
            }
            else if (OnlFrm != 0)
            {
                GlobalConstants.DlgTxt = trecNum.ToString();
                Mnu_Exit_Click(Mnu_Exit, eventArgs);
            }
            else
            {
                Mnu_New_Click(Mnu_New, eventArgs);
            }

            if (invalidData?.Record == trecNum.ToString())
            {
                invalidData.Replacement = invalidData.Record;
                invalidData.Resolution = InvDataResoltuion.Replace;
            }
        }

        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            UIManagement.FormManager.Frm_Sve_Tmp(this, "M9M2", _udfMan);
        }
        public void Mnu_Serial_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Btn_View_Click(Btn_View[3], eventArgs);
        }

        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.TmpltFrm = "M9M2";
            UIManagement.FormManager.Frm_Shw_Frm(SMB.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
            if (GlobalConstants.DlgTxt.Length > 0)
            {
                UIManagement.FormManager.Frm_Lod_Tmp(this, "M9M2", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                DisplayImportantNote("");
                // Display custom fields screen at parent's size
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0) { ShowCustomFieldsScreen(true, false); }
                Text1[28].Text = "";
                Text1[15].Text = ""; //QtyOnHnd
                _dropMan.UpdateParentOwner(SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
            }

            if (GlobalConstants.NumTmpl == 0)
            {
                Mnu_Template.Enabled = false;
            }
        }

        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            System.Windows.Forms.SendKeys.Send("^Z");
        }

        public void Mnu_Vendor_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Btn_View_Click(Btn_View[1], eventArgs);
        }

        #endregion Menu Items

    }
}
