/*
 * Handles the events of a purchase order entry form: the header check boxes, the list-edit button,
 * form load, activation, resize, move and close, and the line-item grid. MyOnLoad runs once,
 * whether it is reached from the Load event or from BackgroundLoad. It fills the status list,
 * chooses the United States or Canada totals footer, and reads several saved menu options from
 * MscTbl. Resize calls CompressTheForm, which stretches or shrinks the header columns and the five
 * footer columns to fit the window. Grid events keep EntDta as the cell text seen on entry, so
 * that leaving a cell can tell whether it was edited and then re-run Clc_Ttl. Menu handlers are
 * attached at load and detached in Closed, and the two steps must stay paired.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.VendorInvoiceImport;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.AutoComplete;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SharedObjects11;
using ZalriRix.StringUtilities;
using Vbx = ZalriRix.MasterBuilder.CodePort;

#endregion

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_6_1 : Vbx.Controls.VbxForm
    {
        /// <summary>
        /// Finds which element of the Check1 control array raised the event by its position, then
        /// hands that check box to FormManager for its focus handling.
        /// </summary>
        private void Check1_Enter(Object eventSender,
                                  EventArgs eventArgs)
        {
            int Index = Array.IndexOf(Check1,(Vbx.Controls.VbxCheckBox) eventSender);
            FormManager.Frm_Cmb_Gfc(Check1[Index]);
        }

        private void Check1_KeyDown(Object eventSender,
                                    KeyEventArgs eventArgs)
        {
            Keys KeyCode = eventArgs.KeyCode;
            // Check1 is a control array, so the sender's index picks the element that FormManager
            // and the history lookup work on.
            int Index = Array.IndexOf(Check1,(Vbx.Controls.VbxCheckBox) eventSender);

            // While field history is being shown, every key is swallowed (Handled plus return), so
            // no check box can be toggled from the keyboard. F12 only opens a history window when
            // the control actually has change history.
            if (IsShowingFieldHistory)
            {
                if (((Vbx.Controls.VbxCheckBox) eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var ctl = Check1[Index];

                    // In this form there is only a header history.
                    RecordHistory.ShowFieldHistory(headerHistories,ctl.DataField,"Purchase Order",Text1[0].Text,this);
                }

                eventArgs.Handled = true;
                return;
            }

            // Normal key handling is skipped entirely in history mode because of the early return
            // above.
            FormManager.Frm_Chk_Dwn(Check1[Index], (int) KeyCode);

            // The security indicator is refreshed after the key is processed, so it reflects any
            // change the key made.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Check1[Index]);
            }
        }

        private void Check1_KeyPress(Object eventSender,
                                     KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Cmb_Prs may rewrite KeyAscii by reference. A result of 0 means the keystroke is
            // suppressed, so Handled is set and the character becomes NUL.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Cmb_Lst_Click(Object eventSender,
                                   EventArgs eventArgs)
        {
            int Index;
            // Only button index 1 has an action. Clicks from any other index in the Cmb_Lst array
            // fall through the switch and do nothing.
            Index = Array.IndexOf(Cmb_Lst, (Button) eventSender);
            switch (Index)
            {
                case 1:
                    // Opens the editor for the "pchtyp" list, which feeds the purchase order type
                    // combo PchComb[2]. The combo is passed by reference, so the editor can
                    // refresh its items.
                    ListBoxManager.Lst_Edt_Lst(ref PchComb[2], "pchtyp", "Purchase Order Types");
                    break;
            }
        }

        private void Frm6_6_1_Activated(Object eventSender,
                                        EventArgs eventArgs)
        {
            // SkipActivate set to -1 suppresses exactly one activation. The flag is reset to 0
            // here, so the following activation is handled normally.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            // display UDF entry screen?
            if (WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
            {
                _udfMan.RedisplayCustomFieldEntry = false;
                ShowCustomFieldsScreen(false,true);
            }
        }

        private void Frm6_6_1_Load(Object eventSender,
                                   EventArgs eventArgs)
        {
            MyOnLoad();
        }

        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        private void MyOnLoad()
        {
            // Both the Load event and BackgroundLoad call this method. OnLoadRan makes the second
            // caller return at once, so combo items and menu handlers are never added twice.
            if (OnLoadRan)
            {
                return;
            }
            else
            {
                OnLoadRan = true;
            }

            string strSourceData = string.Empty;
            string strFieldName = string.Empty;


            // Redraw stays off while controls are filled and moved, and is turned back on near the
            // end of this method.
            Grid1.Redraw = false;
            // Status choices are added in a fixed order with their number as a prefix. Item
            // position therefore lines up with the status codes 1 to 6.
            PchComb[1].Items.Add("1 - Open");
            PchComb[1].Items.Add("2 - Review");
            PchComb[1].Items.Add("3 - Dispute");
            PchComb[1].Items.Add("4 - Closed");
            PchComb[1].Items.Add("5 - Void");
            PchComb[1].Items.Add("6 - Master");

            #region Hide/Show Footer

            var productEdition = GateKeeper.GetProductEdition();
            // Only one totals footer is visible, according to the product edition. The hidden
            // Canada frame is also sent behind so it cannot cover the US frame.
            switch (productEdition)
            {
                case ProductEdition.UnitedStates:
                        Frame_Total.Visible = true;
                        Frame_Total_Canada.Visible = false;
                        Frame_Total_Canada.SendToBack();
                    break;

                case ProductEdition.Canada:
                        Frame_Total.Visible = false;
                        Frame_Total_Canada.Visible = true;
                        Frame_Total_Canada.BringToFront();
                    break;
            }

            #endregion

            // ThsFle names the table that drives the form load and the user-defined field lookup.
            // It must be set before Frm_Frm_Lod and _udfMan.Populate use it.
            ThsFle = "pchord";
            formBasicCaption = Text;

            ConfigureToolBar();
            // Frm_Frm_Lod receives Changes by reference. Changes is reset to 0 further down, so
            // anything set during load does not leave the form marked as edited.
            FormManager.Frm_Frm_Lod(ref Changes,ThsFle,this);

            // User-defined fields are loaded for the record number given by the numeric value of
            // Text1[0].
            _udfMan.Populate(ThsFle,Text1[0].Text.Str_Num_Val());
            FormManager.SetUDFDefaults(_udfMan);
            _udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

            ImportantNotes.SetFonts();

            // The visible footer is anchored directly above pnlOptionButtons, and the grid is
            // shortened to end 6 pixels above the footer. This is why the edition choice above has
            // to happen first.
            if (Frame_Total.Visible)
            {
                Frame_Total.Top = pnlOptionButtons.Top - Frame_Total.Height;
                Grid1.Height = Frame_Total.Top - Grid1.Top - 6;
            }
            else if (Frame_Total_Canada.Visible)
            {
                Frame_Total_Canada.Top = pnlOptionButtons.Top - Frame_Total_Canada.Height;
                Grid1.Height = Frame_Total_Canada.Top - Grid1.Top - 6;
            }

            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            // Users for whom IsUserSupervisor is true keep the View menu, with its two history
            // items disabled. All other users have the whole View menu removed.
            if (BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Cut, two view buttons and the delete, new order and invoice menu items start
            // disabled; other code enables them once a record allows them.
            mbToolBar1.SetCommandButtonEnablement("btnCut",false);
            Btn_View[3].Enabled = false;
            Btn_View[1].Enabled = false;
            Mnu_Delete.Enabled = false;
            Mnu_NewOrder.Enabled = false;
            Mnu_Invoices.Enabled = false;

            // Users who are not the current supervisor cannot use auto close, and the over-budget
            // warning option is removed from the Options menu.
            if (!BusinessLogic.Security.IsCurrentUserSupervisor)
            {
                Mnu_AutoClose.Enabled = false;
                Mnu_Options.DropDownItems.Remove(Mnu_SetOverBudgetWarning);
            }

            //If neither update option is available, there is no need to confuse the users with setting only 1 option here.  Have the users use the Update Both option in the Default Cost Types menu
            if (!Mnu_VendorPriceUpd.Available && !Mnu_UpdBoth.Available)
            {
                Mnu_LastCostUpd.Text = "Update &Default Cost";
            }

            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Each saved option is looked up in MscTbl by a key built with
                // Str_Pad_Wrd(150,false) and upper-casing, and its dtanme value is read.
                var searchValue = "M6M6M1Manufact".Str_Pad_Wrd(150,false).ToUpper();
                strSourceData = MiddleMan.GetField(conn,"MscTbl","DtaLin",searchValue, "dtanme");
                // A missing value becomes "False", so the menu item starts unchecked and
                // Double.Parse is never given an empty string.
                if ((strSourceData == ""))
                {
                    strSourceData = "False";
                }
                // "true" in any case checks the item and "false" unchecks it. Any other text is
                // parsed as a number and counts as checked when it is non-zero; for example "-1"
                // gives true and "0" gives false.
                Mnu_ManfDetails.Checked = strSourceData.ToLower().Equals("true") || !strSourceData.ToLower().Equals("false") && Convert.ToBoolean(Double.Parse(strSourceData));

                searchValue = "M6M6M1AutCls".Str_Pad_Wrd(150,false).ToUpper();
                strSourceData = MiddleMan.GetField(conn,"MscTbl","DtaLin",searchValue, "dtanme");
                if ((strSourceData == ""))
                {
                    strSourceData = "False";
                }
                Mnu_AutoCloseWhenBalanceIsLessOrEqualToZero.Checked = strSourceData.ToLower().Equals("true") || !strSourceData.ToLower().Equals("false") && Convert.ToBoolean(Double.Parse(strSourceData));

                searchValue = "M6M6M1AutClsQuantitiesEqualZero".Str_Pad_Wrd(150,false).ToUpper();
                strSourceData = MiddleMan.GetField(conn,"MscTbl","DtaLin",searchValue, "dtanme");
                if ((strSourceData == ""))
                {
                    strSourceData = "False";
                }
                Mnu_AutoCloseWhenAllQuantitiesEqualZero.Checked = strSourceData.ToLower().Equals("true") || !strSourceData.ToLower().Equals("false") && Convert.ToBoolean(Double.Parse(strSourceData));

                // This lookup is the same as the three above but keeps its key in strFieldName.
                strFieldName = "M6M6M1OpenSchedule".Str_Pad_Wrd(150,false).ToUpper();
                strSourceData = MiddleMan.GetField(conn,"MscTbl","DtaLin",strFieldName, "dtanme");
                if ((strSourceData == ""))
                {
                    strSourceData = "False";
                }
                Mnu_OpenSchedule.Checked = strSourceData.ToLower().Equals("true") || !strSourceData.ToLower().Equals("false") && Convert.ToBoolean(Double.Parse(strSourceData));

                // The over-budget check setting for purchase orders is read once here and stored
                // in _verifyOverBudget for later use.
                _verifyOverBudget = JobWarnings.VerifyOverBudgetOnSave(conn,JobWarnings.TransactionType.PurchaseOrders);
            }

            //SOS 101985 START
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                // Each top-level menu is wired through AddMenuItemHandlers. Frm6_6_1_Closed undoes
                // this with RemoveMenuItemHandlers over the same items.
                AddMenuItemHandlers(menuItem);
            }
            //SOS 101985 STOP

            Grid1.Redraw = true;

            // Changes is cleared after all loading steps. A SetChg of -1 instead marks the new
            // form as changed, and SetChg is reset to 0 so the request is used only once.
            Changes = 0;
            if ((GlobalConstants.SetChg == -1))
            {
                Changes = -1;
                GlobalConstants.SetChg = 0;
            }

            // With job-level security the job field Text1[3] becomes required, because rights are
            // checked against a selected job.
            if (GlobalConstants.UserSubjectToJobLevelSecurity)
            {
                // make the Job field a required field because we must validate that the user has rights to ALL VCOS which implies they must select an job first.
                FormManager.MakeFieldLabelRequiredAtRuntime(Text1[3]);
            }

            // When the Canada tax setup has a QST paid account, the label of Text1[52] is renamed,
            // keeping its current colour.
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada && CanadaSalesTax.TaxSetupHasQSTPaidAccount(DatabaseConnection.singleton.Database))
            {
                //Change the label caption to show user they can edit/override taxes using the qst paid info they filled out on company maintenance
                Text1[52].UpdateDynamicLabel("GST/QST/HST", Text1[52].ForeColor);
            }

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // Canada uses a narrower postal code box. The design width is reduced here, before
                // CompressTheForm uses it to size Text1[25], and isZipCodeRequired is stored for
                // resizing the label later.
                zipTextBoxDesignWidth -= FormManager.PostalCodeTextBoxSizeReductionForCanada;
                FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[32],Text1[25]);
                isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[25]);
            }
            // The status bar slot used for the sum of selected grid cells starts empty.
            StatusBar1.Items[1].Text = string.Empty;

            // The window state is set last, after all layout values exist, because changing it can
            // raise Resize and run CompressTheForm.
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm6_6_1_FormClosing(Object eventSender,
                                          FormClosingEventArgs eventArgs)
        {
            var UnloadMode = eventArgs.CloseReason;
            
            // The save prompt appears only for user, task manager or Windows shutdown closes.
            // Other close reasons skip the prompt.
            if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.TaskManagerClosing || UnloadMode == CloseReason.UserClosing)
            {
                // Frm_Ext_Msg is given the changed state and returns a DialogResult as an int.
                // Cancel keeps the form open, Yes saves, and any other answer lets the close
                // continue without saving.
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case (int) DialogResult.Cancel:
                        eventArgs.Cancel = true;
                        return;
                    case (int) DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save,eventArgs);
                        // After a Yes, the close goes ahead only if the save cleared the changed
                        // state. If changes remain, closing is cancelled so that unsaved data
                        // stays on screen.
                        if (IsRecordChanged() == 0)
                        {
                            return;
                        }
                        else
                        {
                            eventArgs.Cancel = true;
                            return;
                        }
                }
                return;
            }
        }

        private void Frm6_6_1_Resize(Object eventSender,
                                     EventArgs eventArgs)
        {
            // Grid scroll sync is wrapped so that an exception is logged instead of breaking the
            // resize, and Redraw is always turned back on afterwards.
            Grid1.Redraw = false;
            try
            {
                GridManager.Grd_Scrl(Grid1,Btn_Gtx[1],Text2);
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "","");
            }
            Grid1.Redraw = true;

            // Field widths and positions are recalculated for the new width before the custom
            // field window is moved, because that window docks against the form's new bounds.
            CompressTheForm();
            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);

            // A docked custom field window is closed, and its docking saved as off, when the form
            // maximizes. Otherwise it follows the form's right edge and is never taller than the
            // form.
            if (_udfMan.IsBoltedEntryScreen)
            {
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
                        customFields.Left = Left + Width;
                        customFields.Top = Top;
                        if (customFields.Height > Height)
                        {
                            customFields.Height = Height;
                        }
                    }
                }
            }

            // The caption is rebuilt from the original text saved at load, so repeated resizes
            // never shorten an already shortened title.
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        private void CompressTheForm()
        {
            // addition holds the leftover pixels of the footer division, which are handed out one
            // at a time to columns and gaps below. It stays 0 when the per-unit increase is
            // capped.
            int addition = 0;
            const int rows = 3;
            // Header fields take up a third of the width difference from the design width. For
            // example, a form 90 wider than formDesignWidth gives -90/3 = -30, so every header box
            // below grows by 30.
            int heightDelta = formDesignWidth - Width;
            int yCompressionAmount = heightDelta / rows;

            const int numberOfColsInAFooterSection = 5;// 5 columns this form
            // + 4 spaces in between them makes a footers real width
            const int totalNumberOfSpacers = numberOfColsInAFooterSection - 1;
            // The footer is treated as 9 equal units: 5 field columns plus the 4 gaps between
            // them.
            const int footerSectionWidthUnits = numberOfColsInAFooterSection + totalNumberOfSpacers;
            //Compress the form so headers and lines fit all the way across the screen if it is wider
            var everyColumnIncreasedBy = (Width - formDesignMinimumWidth) / footerSectionWidthUnits;
            int fieldLengthIncrease = (Width - formDesignMinimumWidth) / footerSectionWidthUnits;
            // Gaps grow by at most maximumLabelExpansionAmount per unit, and the rest of the gap
            // growth is moved into the columns. With 22 and a cap of 10, the excess is (22-10)*4 =
            // 48, so each column grows by 22 + 48/5 = 31.
            if (fieldLengthIncrease > maximumLabelExpansionAmount)
            {
                int excessWidth = (fieldLengthIncrease - maximumLabelExpansionAmount) * totalNumberOfSpacers;
                fieldLengthIncrease = maximumLabelExpansionAmount;
                everyColumnIncreasedBy += excessWidth / numberOfColsInAFooterSection;
            }
            else
            {
                // When not capped, the remainder (0 to 8) is kept. Values 1 to 5 add a pixel to
                // footer columns 1 to 5, and values 6 to 8 add a pixel to the first three gaps.
                Math.DivRem((Width - formDesignMinimumWidth), footerSectionWidthUnits, out addition);
            }

            // Header boxes of the first, second and third columns shrink or grow from their design
            // widths by the same amount, so the columns stay aligned.
            Text1[1].Width = textBoxDesignWidth - yCompressionAmount;
            Text1[2].Width = textBoxDesignWidth - yCompressionAmount;
            Text1[22].Width = textBoxDesignWidth - yCompressionAmount; // BILL TO
            Text1[28].Width = textBoxDesignWidth - yCompressionAmount; // drop down entries
            Text1[7].Width = textBoxDesignWidth - yCompressionAmount; // drop down entries
            Text1[3].Width = textBoxDesignWidth - yCompressionAmount;
            Text1[8].Width = textBoxDesignWidth - yCompressionAmount;
            Text1[34].Width = textBoxDesignWidth - yCompressionAmount; //Email
            Text1[27].Width = textBoxDesignWidth - yCompressionAmount;
            Text1[11].Width = textBoxDesignWidth - yCompressionAmount;
            Text1[31].Width = mediumTextBoxDesignWidth - yCompressionAmount;
            Text1[35].Width = mediumTextBoxDesignWidth - yCompressionAmount;
            Text1[4].Width = mediumTextBoxDesignWidth - yCompressionAmount;
            Text1[5].Width = mediumTextBoxDesignWidth - yCompressionAmount;
            Text1[30].Width = mediumTextBoxDesignWidth - yCompressionAmount;
            Text1[12].Width = mediumTextBoxDesignWidth - yCompressionAmount;
            Text1[29].Width = mediumTextBoxDesignWidth - yCompressionAmount;
            PchComb[1].Width = textBoxDesignWidth - yCompressionAmount;
            PchComb[2].Width = textBoxDesignWidth - yCompressionAmount;
            Text1[24].Width = textBoxDesignWidth - yCompressionAmount; // Terms
            Text1[23].Width = textBoxDesignWidth - yCompressionAmount; // Place of
            Text1[26].Width = textBoxDesignWidth - yCompressionAmount; // City
            Text1[25].Width = zipTextBoxDesignWidth - yCompressionAmount; // Zip
            Text1[17].Width = textBoxDesignWidth - yCompressionAmount; // Revision
            Text1[18].Width = textBoxDesignWidth - yCompressionAmount; // Comment 1
            Text1[21].Width = textBoxDesignWidth - yCompressionAmount; // Comment 2

            // re-establish vertical line up
            int dLeft = Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;
            Text1[31].Left = dLeft;
            Text1[35].Left = dLeft; // Select Job
            Text1[4].Left = dLeft; // Select Phase 
            Text1[5].Left = dLeft; // Notes
            Text1[30].Left = dLeft; // Terms
            Text1[12].Left = dLeft; // Operator
            Text1[29].Left = dLeft; // Shipping Method    
            // The check boxes sit one pixel to the right of the second column's left edge.
            Check1[1].Left = dLeft + 1; // Purchase Orders to Generate
            Check1[2].Left = dLeft + 1; // Print a Purchase Order      

            // re-establish vertical line up
            int eLeft = Text1[31].Left + Text1[31].Width + spaceBeforeColumnThree;
            PchComb[1].Left = eLeft;
            PchComb[2].Left = eLeft;
            Text1[24].Left = eLeft;
            Text1[23].Left = eLeft;
            Text1[26].Left = eLeft;
            Text1[32].Left = eLeft;
            // The postal code box is right-aligned to the city box's right edge instead of sharing
            // its left edge.
            Text1[25].Left = Text1[26].Right - Text1[25].Width;
            Text1[17].Left = eLeft;
            Text1[18].Left = eLeft;
            Text1[21].Left = eLeft;
            // The list-edit button is kept just to the right of the purchase order type combo.
            Cmb_Lst[1].Left = PchComb[2].Right + 1;

            FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[32],Text1[25],isZipCodeRequired);

            // Each footer column gets the minimum size plus the per-column increase, plus one
            // pixel when the remainder reaches that column's position. A remainder of 2 widens
            // columns 1 and 2 only.
            int Width1 = footerFieldMininumSize + everyColumnIncreasedBy;
            Width1 += addition >= 1 ? 1 : 0;
            Text1[36].Width = Width1;
            Text1[37].Width = Width1;
            Text1[40].Width = Width1;
            Text1[41].Width = Width1;
            Text1[45].Width = Width1;
            Text1[42].Width = Width1;

            int Width2 = footerFieldMininumSize + everyColumnIncreasedBy;
            Width2 += addition >= 2 ? 1 : 0;
            Text1[9].Width = Width2;
            Text1[15].Width = Width2;
            Text1[43].Width = Width2;
            Text1[44].Width = Width2;
            Text1[46].Width = Width2;

            int Width3 = footerFieldMininumSize + everyColumnIncreasedBy;
            Width3 += addition >= 3 ? 1 : 0;
            Text1[10].Width = Width3;
            Text1[16].Width = Width3;
            Text1[47].Width = Width3;
            Text1[48].Width = Width3;
            Text1[54].Width = Width3;

            int Width4 = footerFieldMininumSize + everyColumnIncreasedBy;
            Width4 += addition >= 4 ? 1 : 0;
            Text1[13].Width = Width4;
            Text1[19].Width = Width4;
            Text1[49].Width = Width4;
            Text1[50].Width = Width4;

            int Width5 = footerFieldMininumSize + everyColumnIncreasedBy;
            Width5 += addition >= 5 ? 1 : 0;
            Text1[6].Width = Width5;
            Text1[14].Width = Width5;
            Text1[20].Width = Width5;
            Text1[51].Width = Width5;
            Text1[52].Width = Width5;
            Text1[53].Width = Width5;

            // re-establish vertical line up
            int Left1 = Text1[36].Left + Text1[36].Width + spaceBeforeSecondFooterColumn + fieldLengthIncrease;
            Left1 += addition >= 6 ? 1 : 0;

            int Left1Canada = Text1[40].Left + Text1[40].Width + spaceBeforeSecondCanadaFooterColumn + fieldLengthIncrease;
            Left1Canada += addition >= 6 ? 1 : 0;

            Text1[9].Left = Left1;
            Text1[15].Left = Left1;
            Text1[43].Left = Left1Canada;
            Text1[44].Left = Left1Canada;
            Text1[46].Left = Left1Canada;

            // re-establish vertical line up
            int Left2 = Text1[9].Left + Text1[9].Width + spaceBeforeThirdFooterColumn + fieldLengthIncrease;
            Left2 += addition >= 7 ? 1 : 0;

            int Left2Canada = Text1[43].Left + Text1[43].Width + spaceBeforeThirdCanadaFooterColumn + fieldLengthIncrease;
            Left2Canada += addition >= 7 ? 1 : 0;

            Text1[10].Left = Left2;
            Text1[16].Left = Left2;
            Text1[47].Left = Left2Canada;
            Text1[48].Left = Left2Canada;
            Text1[54].Left = Left2Canada;

            //Left3
            int Left3 = Text1[10].Left + Text1[10].Width + spaceBeforeFourthFooterColumn + fieldLengthIncrease;
            Left3 += addition >= 8 ? 1 : 0;

            int Left3Canada = Text1[47].Left + Text1[47].Width + spaceBeforeFourthFooterColumn + fieldLengthIncrease;
            Left3Canada += addition >= 8 ? 1 : 0;

            Text1[13].Left = Left3;
            Text1[19].Left = Left3;
            Text1[49].Left = Left3Canada;
            Text1[50].Left = Left3Canada;

            // Assume user wont read T/C fields. that is why they are set to break at the right side of form
            // Left4            
            int Left4 = 0;
            // The last footer column is limited by the grid's right edge less a DPI-scaled margin,
            // so the footer lines up with the grid above it.
            int AvailableSpaceToFillNicelyInOtherGridForm = Grid1.Right - (int) (12 * GlobalConstants.dpiFactor); // mimic right alignment of the grid

            #region Hide/Show Footer

            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                Left4 = Text1[13].Left + Text1[13].Width + spaceBeforeLastFooterColumn + fieldLengthIncrease;
                // The last US column is pinned to the right limit when it is narrower than its
                // maximum width or would run past that limit.
                if( Text1[6].Width < Text1[6].MaximumSize.Width || Left4 + Text1[6].Width > AvailableSpaceToFillNicelyInOtherGridForm )
                    Left4 = AvailableSpaceToFillNicelyInOtherGridForm - Text1[6].Width;

            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                Left4 = Text1[49].Left + Text1[49].Width + spaceBeforeLastFooterColumn + fieldLengthIncrease;
                // The Canada footer uses the same rule, measured on Text1[51] and placed after
                // Text1[49].
                if (Text1[51].Width < Text1[51].MaximumSize.Width || Left4 + Text1[51].Width > AvailableSpaceToFillNicelyInOtherGridForm )
                    Left4 = AvailableSpaceToFillNicelyInOtherGridForm - Text1[51].Width;
            }

            #endregion

            // Both editions' last-column fields share one left position. Only the visible frame's
            // fields are actually seen.
            Text1[6].Left = Left4;
            Text1[14].Left = Left4;
            Text1[20].Left = Left4;
            Text1[51].Left = Left4;
            Text1[52].Left = Left4;
            Text1[53].Left = Left4;
        }

        private void Frm6_6_1_Closed(Object eventSender,
                                     EventArgs eventArgs)
        {
            //Please do not remove this line!!!  (SOS 101985) 
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                // Detaches the handlers added in MyOnLoad, one call for each top-level menu item.
                RemoveMenuItemHandlers(menuItem);
            }
            popup.Dispose();
            _dropMan.Dispose();
            // Global window lookup state is cleared so that other forms do not see this form's SQL
            // or source after it has gone.
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            OnlFrm = 0;
            FormManager.Frm_Unl_Glb(this);

            // A custom field window that is still open is closed and disposed together with the
            // form.
            if (customFields != null)
            {
                customFields.Close();
                customFields.Dispose();
            }
        }

        private void Frm6_6_1_LocationChanged(Object eventSender,
                                              EventArgs eventArgs)
        {
            // Moves before loading has finished are ignored. After that, a visible docked custom
            // field window follows the form's right edge.
            if (HasLoaded == false)
            {
                return;
            }

            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                customFields.Left = Left + Width;
                customFields.Top = Top;
            }
        }

        private void Grid1_ColumnHeaderDblClick(object eventSender,
                                                EventArgs eventArgs)
        {
            // Sorts by the clicked column. The sort state flag is passed by reference, then the
            // multi-selection is cleared and the header cells are repainted.
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(Object eventSender,
                                    EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_EnterCell(Object eventSender,
                                     EventArgs eventArgs)
        {
            // Stores the cell text as it was on entry. Grid1_LeaveCellSpecial compares against it
            // to detect an edit.
            EntDta = Grid1.CtlText;
        }

        private void Grid1_ColResize(Object eventSender,
                                     EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1],Grid1,Text2);
        }

        private void Grid1_MouseDownEvent(Object eventSender,
                                          MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender,
                                                     EventArgs e)
        {
            // Shows the sum of the selected cells in the status bar slot that MyOnLoad cleared.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_Scroll(Object eventSender,
                                  ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1,Btn_Gtx[1],Text2);
        }

        private void Grid1_Enter(Object eventSender,
                                 EventArgs eventArgs)
        {
            // Clears the shared window SQL before the grid takes focus.
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(Object eventSender,
                                        KeyEventArgs eventArgs)
        {
            Keys KeyCode = eventArgs.KeyCode;

            if (KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The last grid column holds each row's record id. It is matched together with the
                // current column's data field to find that cell's history entries.
                int rowIdColumn = Grid1.Cols - 1;
                string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);

                var cellHistories = gridHistories.FindAll(
                    x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) &&
                    x.DataField == columnDataField);

                // The history window opens only when entries match. F12 is consumed either way, so
                // it never reaches normal grid key handling.
                if (cellHistories.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(cellHistories, cellHistories[0].DataField, "Row", Grid1.Row.ToString(), this);

                }

                eventArgs.Handled = true;
                return;
            }

            // A database connection is opened for each key press so that Pick_List can query with
            // it. It is disposed when the handler ends.
            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int lngRowHgt = 0;
                GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, KeyCode,eventArgs.Modifiers);

                // F8 opens the pick list only when the selection is a single cell. Any other key
                // goes to Grd_Dwn, which can change Changes and the row height.
                if (KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
                {
                    Pick_List(conn);
                }
                else
                {
                    GridManager.Grd_Dwn(ref lngRowHgt,0,ref Changes,Grid1,Text2,KeyCode,eventArgs.Modifiers,Btn_Gtx[1],FormManager.FindJobAndPhase(this,Text2));
                    if (IsShowingSecurity)
                    {
                        FormManager.UpdateSecurityIndicator(Grid1);
                    }
                }

                // Delete and Ctrl+X can clear amounts without leaving the cell, so the totals are
                // recalculated right away.
                if (KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && KeyCode == Keys.X))
                {
                    Clc_Ttl();
                }
            }

        }

        private void Grid1_KeyPressEvent(Object eventSender,
                                         KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Key presses go to GridManager along with the edit box Text2, and Changes is updated
            // by reference.
            GridManager.Grd_Prs(ref KeyAscii,Grid1,Text2,ref Changes,Btn_Gtx[1]);
        }

        private void Grid1_LeaveCellSpecial(Object eventSender,
                                            EventArgs eventArgs)
        {
            decimal dblLastCost = decimal.Zero;
            int lngEntryMethod = 0;
            int lngQtyPrecision = 0;
            int lngCostDecimals = 0;
            int lngUomPrecision = 0;
            string pstrImportSql = string.Empty;
            string UpdateCostType = string.Empty;
            int OverrideCostType = 0;
            decimal pcecstDefault;
            pcecstDefault = decimal.Zero;
            string pstrCstUnt = string.Empty;
            string pstrUom = string.Empty;
            string pstrStd = string.Empty;
            string pstrAlp = string.Empty;
            string pstrSql = string.Empty;
            int pvarRtnSrc = 0;
            string pstrRtnSql = string.Empty;

            // The work runs only while Redraw is on, so cell changes made during bulk updates with
            // redraw off do not start imports or total recalculation.
            if (Grid1.Redraw)
            {
                int ColIndex = Grid1.Col;
                switch (ColIndex)
                {
                    case 1:
                    {
                        //EntryMethod

                        if (EntDta != Grid1.CtlText)
                        {
                            // When the column 1 entry has changed and is not empty, part defaults
                            // are imported into the row. Clearing the cell imports nothing.
                            if (Grid1.CtlText.Length > 0)
                            {
                                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    // The return map pairs grid column numbers with source field
                                    // names, for example column 2 with prtnme and column 6 with
                                    // prtcst.
                                    pstrRtnSql = "2,prtnme," + "3,alpnum," + "4,prtunt," + "6,prtcst," + "14,cstcde," + "15,csttyp," +
                                                 "17,dftloc," + "18,lgract," + "19,subact";

                                    // When the manufacturer details option is checked,
                                    // OverrideCostType is -1 and cost type override is requested;
                                    // otherwise it is 0.
                                    OverrideCostType = Mnu_ManfDetails.Checked ? -1 : 0;
                                    pstrSql = Text1[22].Text.Str_Num_Val().ToString(); //billing vendor
                                    pstrStd = Text1[3].Text.Str_Num_Val().ToString();
                                    // Defaults are taken from the billing vendor number in
                                    // Text1[22] and the number in Text1[3]. They come back by
                                    // reference for the import call.
                                    GridManager.Get_Prt_Dft(pstrSql, pstrStd, ref UpdateCostType, ref pstrCstUnt, ref pstrUom, ref pstrAlp);

                                    pcecstDefault = Text1[22].Text.Str_Num_Val();
                                    GridManager.Grd_Imp(conn, pvarRtnSrc, UpdateCostType, pstrCstUnt, pstrUom, pstrAlp, pstrImportSql, lngUomPrecision,
                                                        lngCostDecimals, lngQtyPrecision, 1, Grid1, pstrRtnSql, lngEntryMethod,
                                                        dblLastCost, OverrideCostType, decimal.Zero, decimal.Zero, pcecstDefault);

                                    //Calculate subtotal and invoice total
                                    Clc_Ttl();
                                }
                            }
                        }
                        break;
                    }
                }
                //Recalc sub-total and total at bottom of purchase order screen
                if (EntDta != System.Convert.ToString(Grid1.CtlText))
                {
                    Clc_Ttl();
                }
                // EntDta is refreshed to the current text, so leaving again without editing does
                // not trigger another recalculation.
                EntDta = Grid1.CtlText;
            }

        }

        private void Grid1_LeaveCell(Object eventSender,
                                     EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(Object eventSender,
                                 EventArgs eventArgs)
        {
            // When focus leaves the grid, GridManager is given the edit box Text2 and its button
            // so it can finish any edit in progress.
            GridManager.Grd_Lfc(Grid1,Text2,Btn_Gtx[1]);
        }
    }
}
