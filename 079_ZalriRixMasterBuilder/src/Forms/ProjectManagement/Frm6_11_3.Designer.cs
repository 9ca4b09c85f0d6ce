using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.DataManager;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_11_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        private void CompressTheForm()
        {
            int compressAmount = formDesignWidth - this.Width;
            int numTextBoxes;
            int amountToShrink;

            numTextBoxes = 3;
            amountToShrink = compressAmount / numTextBoxes;

            Text1[3].Width = textBoxDesignWidth - amountToShrink;
            Text1[8].Width = textBoxDesignWidth - amountToShrink;
            Text1[19].Width = textBoxDesignWidth - amountToShrink;

            Text1[7].Width = textBoxDesignWidth - amountToShrink;
            Text1[17].Width = textBoxDesignWidth - amountToShrink;
            Text1[18].Width = textBoxDesignWidth - amountToShrink;
            Text1[13].Width = textBoxDesignWidth - amountToShrink;
            Text1[12].Width = textBoxDesignWidth - amountToShrink;
            Text1[1].Width = textBoxDesignWidth - amountToShrink;
            Text1[11].Width = textBoxDesignWidth - amountToShrink;
            Text1[4].Width = textBoxDesignWidth - amountToShrink;
            Text1[2].Width = textBoxDesignWidth - amountToShrink;

            Text1[20].Width = zipTextBoxDesignWidth - amountToShrink;

            TrnType.Width = mediumTextBoxDesignWidth - amountToShrink;

            Text1[6].Width = mediumTextBoxDesignWidth - amountToShrink;
            Text1[10].Width = mediumTextBoxDesignWidth - amountToShrink;
            Text1[5].Width = mediumTextBoxDesignWidth - amountToShrink;
            Text1[9].Width = mediumTextBoxDesignWidth - amountToShrink;

            int columnTwoLeft = Text1[3].Left + Text1[3].Width + spaceBeforeColumnTwo;
            Text1[13].Left = columnTwoLeft;
            Text1[12].Left = columnTwoLeft;
            Text1[1].Left = columnTwoLeft;
            Text1[11].Left = columnTwoLeft;
            Text1[4].Left = columnTwoLeft;
            Text1[2].Left = columnTwoLeft;
            Text1[21].Left = columnTwoLeft;

            Text1[20].Left = (Text1[2].Right) - Text1[20].Width;
            ZalriRix.MasterBuilder.UIManagement.FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[20], isZipCodeRequired);

            int columnThreeLeft = Text1[13].Left + Text1[13].Width + spaceBeforeColumnThree;
            TrnType.Left = columnThreeLeft;
            Text1[6].Left = columnThreeLeft;
            Text1[10].Left = columnThreeLeft;
            Text1[5].Left = columnThreeLeft;
            Text1[9].Left = columnThreeLeft;

            Cmb_Lst[1].Left = TrnType.Right + 1;

            Check1[2].Left = columnThreeLeft + 1;

            int offset = (Text1[9].Right - Check1[1].Width) + (int)(6 * GlobalConstants.dpiFactor);
            if (offset < Check1[2].Right + (int)(12 * GlobalConstants.dpiFactor))
                Check1[1].Left = Check1[2].Right + (int)(12 * GlobalConstants.dpiFactor);
            else
                Check1[1].Left = offset;
        }

        private void Frm6_11_3_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem parentMenu in this.MainMenu1.Items)
            {
                RemoveMenuItemHandlers(parentMenu);
            }

            popup.Dispose();
            _dropMan.Dispose();

            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb((System.Windows.Forms.Form)this);



            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }

        }
        private void Frm6_11_3_LocationChanged(Object eventSender, EventArgs eventArgs)
        {
            if (!HasLoaded) return;
            
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (customFields != null &&
                    customFields.Visible)
                {
                    customFields.Left = this.Left + this.Width;
                    customFields.Top = this.Top;
                }
            }
        }

        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            //Added the following line for sort feature
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(Grid1);
        }
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                int historyClickedRecordIDColumn = Grid1.Cols - 1;
                string fieldName = ZalriRix.MasterBuilder.UIManagement.GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                List<FieldChange> historyForSingleField = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, historyClickedRecordIDColumn) &&
                                                                                       x.DataField == fieldName);

                if (historyForSingleField.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(historyForSingleField, historyForSingleField[0].DataField,
                                                       "Row", Grid1.Row.ToString(), this);
                }

                eventArgs.Handled = true;
            }
            else
            {
                int tempRefParam = 0;
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref tempRefParam, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
                if (IsShowingSecurity)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Grid1);
                }
            }
        }
        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int tempRefParam3 = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref tempRefParam3, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }
        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(Grid1);
        }
        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
                if (Grid1.Redraw)
                {
                    StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                    if (Grid1.Row == 1 && Grid1.Col == 2)
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, Text1[7].Text);
                }
            }
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {            
            using (var hm = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                hm.ShowHelp(base.HelpContextID);
            }
        }

        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);
            _copyUDMan = new UIManagement.UDFManager();

            foreach (UIManagement.UDFObject udf in _udfMan.UDFData)
            {
                UIManagement.UDFObject copyUdf = new UIManagement.UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox);
                _copyUDMan.UDFData.Add(copyUdf);
            }
        }

        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int numRecords = 0;

                numRecords = DBFunctions.Dbs_Rcd_Cnt(conn, ThsFle);
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(numRecords.ToString() + " records found.");
            }
        }

        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal recNumOfDeleteRecord = 0;
            string dataFieldOfKeyColumn = string.Empty;           
            string strRecNumOfDeleteRecord = string.Empty;
            string strBoolSql = string.Empty;
            string TL_SQL = string.Empty;
            string strRecNumOfDeleteRecordOrig;
            bool failExists;
            
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }
            
            CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);

            strRecNumOfDeleteRecordOrig = MBString.Str_Num_Val(Text1[0].Text).ToString();

            if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Cnf_Del())
            {
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction()) 
                        {
                            //do delete logic here using this transaction
                            TL_SQL = "Select recnum from tnmtln Where recnum = " + strRecNumOfDeleteRecordOrig;
                            DataAccess.MiddleMan.DeleteRecords(transaction, TL_SQL);
                            
                            _dropMan.DeleteAttachments(transaction);
                            failExists = DBFunctions.DeleteRoutingFailed(transaction, ZalriRix.StringUtilities.MBString.Str_Num_Val(strRecNumOfDeleteRecordOrig), ThsFle, (int)recNumOfDeleteRecord);
                            if (!failExists)
                            {
                                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, strRecNumOfDeleteRecordOrig, "recnum", (int)recNumOfDeleteRecord))
                                {
                                    
                                    transaction.Commit();
                                    Mnu_New_Click(this.Mnu_New, eventArgs);
                                }
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlE)
                    {
                        Sage.Diagnostics.Log.Exception(sqlE, "", "");
                        MessageStrings.ShowSQLErrorMessage(sqlE.Message);
                    }
                }
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);

                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                    }
                    break;
            }

            this.Close();
        }

        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }
        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]));
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }
        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string notesStringBeforeUpdate = Text1[14].Text;
            
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Edt_Nte(Text1[14], ref Changes);

            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(notesStringBeforeUpdate);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
        {                           
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
            Check1[1].CheckState = CheckState.Unchecked;
            _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), "");

            foreach (UIManagement.UDFObject udfColumn in _copyUDMan.UDFData)
            {
                UIManagement.UDFObject copiedUDF = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);

                if (copiedUDF != null)
                {
                    copiedUDF.Value = udfColumn.Value;
                }
            }

            _udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));

            if (_udfMan.IsBoltedEntryScreen)
            {
                if (_udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
            }
        }

        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            int Index = System.Array.IndexOf(Mnu_Pop, eventSender);

            switch (Index)
            {
                case 0:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 1:
                    System.Windows.Forms.SendKeys.Send("{F6}");
                    break;
                default:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                    break;
            }

            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string recText = Text1[0].Text;

            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);

                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                        if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
                    }
                    break;
            }

            GlobalConstants.PrtRecNum = "trnmtl.recnum," + recText;
            GlobalConstants.RptMn1 = 6;
            GlobalConstants.RptMn2 = 11;
            GlobalConstants.RptMn3 = 3;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
        }
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int Resp = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch (Resp)
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);

                        if (IsRecordChanged() != 0)
                        {
                            return;
                        }
                    }
                    break;
            }


            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(conn, ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
        }

        public void Mnu_Routing_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[1], eventArgs);
        }

        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string strRecordUpdateControl = string.Empty;
            string sqlcmd = string.Empty;
            string strRecNumOfRecord;
            string TL_SQL = "";
            decimal decRecNum;
            decRecNum = 0;
            decimal decRecNumOfNewRecord;
            decRecNumOfNewRecord = 0;

            lastNewRecordNumber = 0;
            
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }
            
            if (IsRecordChanged() == -1)
            {
                decRecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text).ToString();

                //workaround for CI 32 (no security message): this was moved from below to here 
                if (decRecNum > 0 && Check1[1].CheckState == CheckState.Checked && LckEdt == 1)
                {
                    int tempRefParam = 0;
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(32, ref tempRefParam, "");
                    return;
                }
                //end of workaround for CI 32 (no security message)

                //Check for required fields.
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, decRecNum) == 0)
                {
                    return;
                }

                //Grid Validation
                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
                {
                    return;
                }
                
                //Verify Required User Defined Fields
                string missingRequiredUDF = string.Empty;
                if (_udfMan.UDFData.Count == 0)
                {
                    _udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                }

                if (_udfMan.UDFData.Count > 0)
                {                    
                    if (customFields != null &&
                        customFields.Visible)
                    {
                        customFields.Focus();
                        if (UIManagement.FormManager.Frm_Vfy_Txt(customFields, decRecNum) == 0)
                        {
                            return;
                        }
                        this.Focus();
                    }
                    else
                    {
                        if (!UIManagement.FormManager.IsValidCustomFieldEntries(_udfMan))
                        {
                            UserDefinedFields.DefInstance.HasInvalidEntry = true;
                            ShowCustomFieldsScreen(false, true);
                            return;
                        }
                    }
                }

                if (!UIManagement.FormManager.HasUDFRequiredFields(_udfMan, decRecNum, out missingRequiredUDF))
                {
                    if (_udfMan.IsBoltedEntryScreen && customFields != null &&
                        customFields.Visible)
                    {
                        customFields.MissingTableDotField = missingRequiredUDF;
                        customFields.Focus();
                        customFields.SetFocusToMissingRequiredField();
                    }
                    else
                    {
                        UserDefinedFields.DefInstance.MissingTableDotField = missingRequiredUDF;
                        ShowCustomFieldsScreen(false, true);
                    }
                    return;
                }

                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
                        {
                            string idRef = String.Empty;
                            decRecNumOfNewRecord = Data.DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, strRecordUpdateControl, out idRef);
                                                       
                            if (decRecNumOfNewRecord == 0) { return; };

                            strRecNumOfRecord = decRecNumOfNewRecord.ToString();
                            System.Collections.Generic.Dictionary<string, string> keyValues = new System.Collections.Generic.Dictionary<string, string>();
                            keyValues.Add("_idref", idRef);
                            keyValues.Add("recnum", decRecNumOfNewRecord.ToString());
                            ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(transaction, "tnmtln", this.Grid1, keyValues);

                            if (RouGrd != "" || RouGrdChg == -1)
                            {
                                TL_SQL = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,_idnum";
                                keyValues.Clear();
                                keyValues.Add("rourec", strRecNumOfRecord);
                                keyValues.Add("routbl", ThsFle);
                                Data.DBFunctions.SaveGridFromString(transaction, "routin", TL_SQL, RouGrd, keyValues);
                            }
                            _dropMan.UpdateAttachments(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), decRecNumOfNewRecord);
                            _dropMan.Save(transaction);

                            _udfMan.UpdateParentRecord(decRecNumOfNewRecord);
                            _udfMan.Save(transaction, idRef);

                            //Last step commit changes to the database
                            transaction.Commit();
                        }                      
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlE)
                    {
                        Sage.Diagnostics.Log.Exception(sqlE, "", "");                      
                        MessageStrings.ShowSQLErrorMessage(sqlE.Message);                       
                        return;
                    }                 
                }

                if (GlobalConstants.AssNew == -1)
                {
                    DBFunctions.Dbs_Sav_Frm_AssNewMsg(decRecNumOfNewRecord);
                }
               
                Changes = 0;
                _udfMan.Changes = false;
                Mnu_New_Click(this.Mnu_New, eventArgs);

                //If the user saved a new record, lastNewRecordNumber will be populated with the current record number.
                if (decRecNum == 0)
                {                   
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);
                    lastNewRecordNumber = decRecNumOfNewRecord;
                }             
            }
        }

        private void Mnu_SavePrint_Click(object sender, EventArgs e)
        {
            if (IsRecordChanged() != 0)
            {
                decimal currentRecNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
                Mnu_Save.PerformClick();

                if (IsRecordChanged() != 0)
                {
                    return;
                }

                decimal recNum;
                recNum = 0;

                if (currentRecNum > 0)
                {
                    recNum = currentRecNum;
                }
                else
                {
                    recNum = lastNewRecordNumber;
                }

                GlobalConstants.PrtRecNum = "trnmtl.recnum," + recNum.ToString();
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 11;
                GlobalConstants.RptMn3 = 3;

                FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
            }
            else
            {
                Mnu_Print.PerformClick();
            }
        }

        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sve_Tmp(this, "M6M11M3", _udfMan);
        }

        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.TmpltFrm = "M6M11M3";
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
            if (GlobalConstants.DlgTxt != "")
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Tmp(this, "M6M11M3", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                DisplayImportantNote("");

                if (_udfMan.IsBoltedEntryScreen)
                {
                    if (_udfMan.UDFData.Count > 0)
                    {
                        ShowCustomFieldsScreen(true, false);
                    }
                }
                _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), "");
            }

            if (GlobalConstants.NumTmpl == 0)
            {
                Mnu_Template.Enabled = false;
            }
        }

        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, (int)Keys.Z, 2);
            }
            else
            {
                SendKeys.Send("^Z");
                return;
            }
        }
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
        }
        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 65536;
            VbxTextBox txtBox;

            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    txtBox = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, txtBox.DataField, "Transmittal", Text1[0].Text, this);
                }  			
                eventArgs.Handled = true;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
            }
            else
            {
                LstFcs = 0;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");

                if (eventArgs.KeyCode == Keys.F7)
                {
                    if (System.Array.IndexOf(Text1, eventSender) == 20) //zip code lookup	
                    {
                        isZipCodeRequired = UIManagement.FormManager.IsZipCodeRequired(this.Text1[20]);
                        UIManagement.FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[20], isZipCodeRequired);
                    }
                }
                if (IsShowingSecurity)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
                }
            }
        }
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyChar;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

    }
}
