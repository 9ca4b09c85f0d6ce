/*
 * Event handlers for a contact form built around an editable grid of contacts, a checked list of
 * company databases, and an Outlook link column. Load sets up the grid's columns, widths and
 * company-list visibility, and Shown fills and checks the company list before any contacts are
 * displayed, so it relies on Load having run first. Most grid and editor events hand off to
 * GridManager, passing the shared Changes counter by ref so edits count toward the prompt on exit.
 * The Outlook link cell moves between "", "Add", "Sync" and "Remove", and every path that changes
 * it ends by re-checking whether the sync toolbar button should be enabled. Per-user choices are
 * read from and written to MscTbl, under a key made of a fixed prefix plus the current user,
 * padded to 150 characters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using NorveTor.Foundation;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using MiddleMan = ZalriRix.DataAccess.MiddleMan;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	internal partial class Frm7_4 : VbxForm
	{
        /// <summary>
        /// Runs before the form is shown. It opens one connection only to read the user's saved
        /// company-list setting, and sets up toolbar, layout and grid columns while grid redraw is
        /// off.
        /// </summary>
        private void Frm7_4_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                String DBName = string.Empty;

                // Starts the form in save mode and disables the grid until contacts are loaded.
                FrmSave = GlobalConstants.PmSave;
                this.Grid1.Enabled = false;
                this.Grid1.Redraw = false;

                // The Tag holds the comma-separated table.column list, in grid column order, that
                // the grid shows.
                this.Grid1.Tag = "mscfld.cntcmp,mscfld.cnttyp,mscfld.cntrec,mscfld.cntsht,mscfld.outlnk,mscfld.unqcnt,vndcnt.cntnme,vndcnt.jobttl,vndcnt.phnnum,vndcnt.phnext,vndcnt.e_mail,vndcnt.cllphn,vndcnt.faxnum,vndcnt.othphn,vndcnt.othdsc,vndcnt.linref,mscfld.msolid";
                DBName = "mscfld";

                formBasicCaption = Text;

                if (_SingleClient > 0)
                {
                    // A single-client view replaces the title with the client number. Resize and
                    // Shown fit this base caption to the window width.
                    formBasicCaption = "Contact Manager for Client " + _SingleClient.ToString();
                }

                // setup toolbar for button mananger & to show on the page

                this.ConfigureToolBar();

                FormManager.Frm_Frm_Lod(ref Changes, DBName, this);

                // Stretches the split container down to the totals frame. Its minimum left-panel
                // width is scaled by the DPI factor so it can be restored after the company list
                // has been collapsed.
                this.splitContainer1.Height = this.Frame_Total.Top - this.splitContainer1.Top;
                defaultCompanyListMinWidth = (int)(splitContainer1.Panel1MinSize * GlobalConstants.dpiFactor);

                this.lblOutlookInstruction.Left = this.Frame_GridBtn.Left - this.lblOutlookInstruction.Width - (int)(9 * GlobalConstants.dpiFactor);
                // These original positions are restored by DisableEnableSync(false) after an
                // earlier call has moved the controls to hide the Outlook controls.
                _originalContainerTop = splitContainer1.Top;
                _originalShowCompaniesLeft = chkShowCompanies.Left;

                // Both widths are captured before any column is zeroed, so the stored values are
                // the designed widths rather than 0.
                _companyColumnWidth = this.Grid1.get_ColWidth(_companyCol);
                _syncColumnWidth = this.Grid1.get_ColWidth(_outlookLinkCol);
                this.Grid1.set_ColWidth(_companyCol, 0);


                // columnsToZero and columnsToDisable grow in step, one "-1" for each hidden
                // column. With both flags off, for example, the zero list holds four column
                // numbers and the disable list reads "-1,-1,-1,-1".
                String columnsToZero = _companyCol.ToString();
                String columnsToDisable = "-1";
                if (!GlobalConstants.gblnQAShowHiddenColumns)
                {
                    columnsToZero = columnsToZero + "," + _lineRefCol.ToString() + "," + _outlookIDCol.ToString();
                    columnsToDisable += ",-1,-1";
                    this.Grid1.set_ColWidth(_lineRefCol, 0);
                    this.Grid1.set_ColWidth(_outlookIDCol, 0);
                }

                if (!GlobalConstants.gblnOutlookEnabled)
                {
                    columnsToZero = columnsToZero + "," + _outlookLinkCol.ToString();
                    columnsToDisable += ",-1";
                    this.Grid1.set_ColWidth(_outlookLinkCol, 0);
                }

                // The column lists are handed to the grid view update, and its result is kept on
                // the grid's UserTag1.
                this.Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, columnsToZero, columnsToDisable);


                // Each phone-type column is reset to the default width only if it is still visible
                // at this point. A width of 0 means the column is hidden and must stay hidden.
                if (this.Grid1.get_ColWidth(_phoneCol) > 0)
                {
                    this.Grid1.set_ColWidth(_phoneCol, defaultPhoneNumberColWidth);
                }

                if (this.Grid1.get_ColWidth(_cellPhoneCol) > 0)
                {
                    this.Grid1.set_ColWidth(_cellPhoneCol, defaultPhoneNumberColWidth);
                }

                if (this.Grid1.get_ColWidth(_faxCol) > 0)
                {
                    this.Grid1.set_ColWidth(_faxCol, defaultPhoneNumberColWidth);
                }

                if (this.Grid1.get_ColWidth(_otherPhoneCol) > 0)
                {
                    this.Grid1.set_ColWidth(_otherPhoneCol, defaultPhoneNumberColWidth);
                }



                // 2007.09.17.0003 reset to 0, in case user just cancels this requestor,no save!
                Changes = 0;
                // The four controls in otherGridControls are passed to Grd_Lfc when the grid loses
                // focus.
                Grid1.Redraw = true;
                otherGridControls = new List<Control>() { this.Btn_Grd[12], this.Btn_Grd[13], this.Btn_Grd[14], this.splitContainer1 };

                // 2007.05.18.0005 A single client's contact list does not need this
                if (_SingleClient > 0)
                {
                    // Hiding the checkbox matters: chkShowCompanies_CheckedChanged forces it back
                    // to unchecked whenever it is invisible.
                    this.chkShowCompanies.Visible = false;
                    // force the list to invisible
                    ShowCompanyList(false);
                    chkShowCompanies.TabStop = false;
                    List1.TabStop = false;
                    splitContainer1.TabStop = false;
                }
                else
                {
                    // 2010.02.02.0001 save and use the default company list display
                    String DefaultCompanyName = "M7M8ShwCmp";
                    // The lookup key is uppercased here, matching the uppercased key that
                    // chkShowCompanies_CheckedChanged writes.
                    DefaultCompanyName += GlobalConstants.CurUsr;
                    DefaultCompanyName = MBString.Str_Pad_Wrd(DefaultCompanyName, 150, false).ToUpper();
                    string showCompany = MiddleMan.GetField(cn, "MscTbl", "DtaLin", DefaultCompanyName, "dtanme");
                    if (showCompany == "")
                    {
                        showCompany = "False";
                    }
                    // The stored value may be "true"/"false" in any case or a number. An empty
                    // value is read as "False", and a numeric text is true when non-zero, so "1"
                    // shows the list and "0" hides it. Any other text makes double.Parse throw a
                    // FormatException.
                    chkShowCompanies.Checked = ((showCompany.ToLower()).Equals("true") || (!showCompany.ToLower().Equals("false") && Convert.ToBoolean(double.Parse(showCompany))));
                    ShowCompanyList(chkShowCompanies.Checked);
                }

                WindowState = FormManager.GetDefaultWindowState(this);
            }
        }

        /// <summary>
        /// Handles a user toggling the company list. It saves the choice for the current user,
        /// resizes the split, and when the list is hidden, narrows the contacts to the current
        /// database.
        /// </summary>
        private void chkShowCompanies_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // For a single-client form the box is invisible. Unchecking it here re-enters this
            // handler, which returns again at this check.
            if (!chkShowCompanies.Visible)
            {
                chkShowCompanies.Checked = false;
                return;
            }

            if (!chkShowCompanies.Checked)
            {
                // If the company list is being hidden, check how many companies
                //  are checked
                if (UserBailedDisplayCompany())
                {
                    // Reverting the checkbox raises this handler again with the list shown, so
                    // nothing is saved for the rejected change.
                    chkShowCompanies.Checked = !chkShowCompanies.Checked;
                    return;
                }
            }

            // 2010.02.02.0001 save and use the default company list display
            String DefaultCompanyName = string.Empty;
            DefaultCompanyName = "M7M8ShwCmp";
            DefaultCompanyName += GlobalConstants.CurUsr;
            // The padded key is uppercased only at the call below, so it matches the key Load
            // reads.
            DefaultCompanyName = MBString.Str_Pad_Wrd(DefaultCompanyName, 150, false);
            // save user' default display company list selection
            // 2002.01.28.0002
            using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // A failed save is logged and reported, but the list is still shown or hidden
                // below.
                try
                {
                    using (Transaction tx = cn.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(tx, "MscTbl", "dtalin", chkShowCompanies.Checked.ToString().ToString(), DefaultCompanyName.ToUpper(), "dtanme");
                        tx.Commit();
                    }
                } catch (SQLException e2)
                {
                    Sage.Diagnostics.Log.Exception(e2, "", "");
                    MessageStrings.ShowSQLErrorMessage(e2.Message, " Unable to save default for checkbox. ");
                }
            }
            // With the list hidden, the checks are reset so only the entry named like the open
            // database stays checked. The contacts are then reloaded to match.
            ShowCompanyList(chkShowCompanies.Checked);

            if (!chkShowCompanies.Checked)
            {
                // display only local company info
                String checkedItemName = string.Empty;
                for (int i = 0; i <= List1.Items.Count - 1; i++)
                {
                    checkedItemName = List1.Items[i].ToString();
                    if (checkedItemName == DatabaseConnection.singleton.Database.Name)
                    {
                        List1.SetItemChecked(i, true);
                    }
                    else
                    {
                        List1.SetItemChecked(i, false);
                    }
                }
                DisplayCompanyContacts();
            }
        }

        /// <summary>
        /// Opens the company panel to a DPI-scaled width, e.g. 163 × 1.5 = 244.5, truncated to 244
        /// pixels, or collapses it to nothing. The minimum size is set before the splitter distance
        /// because the distance cannot go below Panel1MinSize.
        /// </summary>
        private void ShowCompanyList(bool showCompany)
        {
            if (showCompany)
            {
                splitContainer1.Panel1MinSize = defaultCompanyListMinWidth;
                splitContainer1.SplitterDistance = (int)(163 * GlobalConstants.dpiFactor);
            }
            else
            {
                splitContainer1.Panel1MinSize = 0;
                splitContainer1.SplitterDistance = 0;
            }
        }

        private void Frm7_4_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Resize can fire while the designer code is still building controls. The grid calls
            // need those controls, so they are skipped until it is done.
            if (isInitializingComponent)
            {
                return;
            }
            Grid1.Redraw = false;
            // Redraw is turned off while GridManager recomputes the grid's scroll state, so the
            // grid is not repainted halfway through.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
            
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

		/// <summary>
		/// On close, the form releases the popup and its cached contact collections and unloads its
		/// global registration. It then stores which company databases were checked.
		/// </summary>
		private void Frm7_4_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{

			popup.Dispose();
			_DisplayedLines = null; // GC better to be done inside dispose
            _DisplayedEmailLines = null;
            _DisplayedFaxLines = null;
			_OutlookContacts = null;
			GC.Collect();
			FormManager.Frm_Unl_Glb(this);

            String checkedList = string.Empty;
            // Builds the checked names as a comma-terminated list, e.g. "A,B,". Shown later
            // consumes it one name at a time.
            for (int i = 0; i <= List1.Items.Count - 1; i++)
            {
                if (List1.GetItemChecked(i))
                {
                    String checkedItem = List1.Items[i].ToString();
                    checkedList = checkedList + checkedItem + ",";
                }
            }
            // When nothing is checked, the earlier saved selection is left unchanged.
            if (checkedList.Length > 0)
            {
                String companyDefaultSelection = string.Empty;
                companyDefaultSelection = "M7M8Comps";
                companyDefaultSelection += GlobalConstants.CurUsr;
                companyDefaultSelection = MBString.Str_Pad_Wrd(companyDefaultSelection, 150, false);
                // 2007.05.18.0006 save the default display settings for each user
                using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction tx = cn.BeginTransaction())
                        {
                            MiddleMan.IsUpdatedRecord(tx, "MscTbl", "dtalin", checkedList, companyDefaultSelection.ToUpper(), "dtanme");
                            tx.Commit();
                        }
                    } catch (SQLException e)
                    {
                        // Only logged, not shown, since the form is already closing.
                        Sage.Diagnostics.Log.Exception(e, "", "");
                    }
                }
            }
		}

		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		/// <summary>
		/// Sorts on the double-clicked header. The multi-selection is then cleared so no selection
		/// from before the sort is left on different rows.
		/// </summary>
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool Dummy;
			Dummy = false;
			GridManager.Grd_Srt(Grid1, false, ref Dummy);
			Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

		/// <summary>
		/// A double-click on the Outlook link cell cycles its pending action instead of editing.
		/// Other cells go to the grid's usual double-click editing.
		/// </summary>
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Grid1.Col == _outlookLinkCol)
			{
				string outlookStatus = Grid1.get_TextMatrix(Grid1.Row, _outlookLinkCol);
                // A row with an Outlook ID can toggle between "Sync" and "Remove". From blank it
                // becomes "Add", and any other value, such as "Add", goes back to blank.
                if (Grid1.get_TextMatrix(Grid1.Row, _outlookIDCol).Length > 0)
                {
                    if (outlookStatus == "Sync" || outlookStatus == "Remove")
                    {
                        if (outlookStatus == "Sync")
                        {
                            Grid1.set_TextMatrix(Grid1.Row, _outlookLinkCol, "Remove");
                        }
                        else
                        {
                            Grid1.set_TextMatrix(Grid1.Row, _outlookLinkCol, "Sync");
                        }
                    }
                    else if (outlookStatus == "")
                    {
                        Grid1.set_TextMatrix(Grid1.Row, _outlookLinkCol, "Add");
                    }
                    else
                    {
                        Grid1.set_TextMatrix(Grid1.Row, _outlookLinkCol, "");
                    }
                }
                else if (outlookStatus == "")
                {
                    Grid1.set_TextMatrix(Grid1.Row, _outlookLinkCol, "Add");
                }
                else
                {
                    Grid1.set_TextMatrix(Grid1.Row, _outlookLinkCol, "");
                }


                // Re-evaluated after every change so the sync button reflects whether any row
                // still has a status.
                EnableSyncWithOutlook();
			}
			else
			{
				GridManager.Grd_Dbc(Grid1, Text2);
			}
		}

		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

		/// <summary>
		/// Stops cut, delete and paste from touching protected columns before the key reaches
		/// GridManager. Only columns strictly between the Outlook link column and the
		/// line-reference column are editable.
		/// </summary>
		private void Grid1_KeyDownEvent(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int RowNum = 0;
			// Function to test whether a multi-select range is being deleted.
			bool CutFlag = false;
			bool PasteFlag = false;
			const int KEY_DELETE = 46;
			const int KEY_X = 88;
			const int KEY_V = 86;
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData keeps its modifier flags above the low 16 bits. Dividing by 65536 gives 1
            // for Shift, 2 for Control and 4 for Alt, so Ctrl+X gives 0x20058 / 65536 = 2.
            int Shift = (int)eventArgs.KeyData / 65536;


            if (KeyCode == KEY_DELETE || (Shift == 2 && KeyCode == KEY_X)) {
				CutFlag = true; // Process DELETE cell data.
			} else if (Shift == 2 && KeyCode == KEY_V) {
				PasteFlag = true; // Process PASTE cell data.
			}
			int LeftCol = Grid1.Col;
            int RightCol = Grid1.ColSel;

            // Selections can be made right to left, so the ends are put in ascending order before
            // the range checks.
            if (LeftCol > RightCol)
            {
                MBNumber.Swp_Num_Int(ref LeftCol, ref RightCol);
            }

			if (PasteFlag)
			{
                if (LeftCol <= _outlookLinkCol || RightCol >= _lineRefCol)
				{
                    MBMessageBox.mbMsgBox("Unable to paste to non-editable cells in the grid.");
					return;
				} // prompt user can't change cut / paste this column
			}
			if (CutFlag)
			{
				// A delete spanning exactly column 1 through the Outlook ID column is allowed
				// through, even though it covers protected columns.
				if (LeftCol != 1 || RightCol != _outlookIDCol) // allow them to remove the outlook key
				{
                    if (LeftCol <= _outlookLinkCol || RightCol >= _lineRefCol)
					{
                        MBMessageBox.mbMsgBox("Unable to delete non-editable cells in the grid.");
						return;
					} // prompt user can't change cut / paste this column
				}
			}
			// Only keys that pass the checks above reach GridManager, which applies them and
			// updates Changes.
			GridManager.Grd_Dwn(ref RowNum, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
		}
		private void Grid1_KeyPressEvent(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			// Escape is swallowed and treated as the Exit menu, so unsaved changes still get the
			// save prompt.
			if (eventArgs.KeyChar == (char) Keys.Escape)
			{
				eventArgs.KeyChar = (char) 0;
				EventArgs tmpEvent = new EventArgs();
				Mnu_Exit_Click(Mnu_Exit, tmpEvent);
				return;
			}
			int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}

		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
			// EntDta is refreshed only while the grid is drawing.
			if (Grid1.Redraw)
			{
				EntDta = Grid1.CtlText;
			}
		}

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1], otherGridControls);
		}


		private void Grid1_MouseDownEvent(System.Object eventSender, MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "8,10", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup, true);
		}


		private void Grid1_Scroll(System.Object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}


		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The grid's own change handling runs first. The Outlook link column then gets its
			// status-bar prompt from the field properties of the editor's DataField.
			GridManager.Grd_Chg(this.Btn_Gtx[1], this.Text2, Grid1, true);
            
            //Set the Status Bar Message Prompt for this column
            if (Grid1.Col == _outlookLinkCol)
            {
                MiddleMan.FldPrp fldPrp = MiddleMan.Dbs_Get_Prp_New(Text2.DataField);
                String prompt = StringUtilities.MBString.FixCanadianPromptDateFormat(fldPrp.CanPrm);
                StatusBar1.Items[0].Text = Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(fldPrp.Prompt, fldPrp.UsrPrm, prompt);
            }
		}

        /// <summary>
        /// Applies one of three Outlook actions to every selected row, depending on which Btn_Grd
        /// element was clicked. Focus then moves to the row below the selection.
        /// </summary>
        private void Btn_Grd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int lastRow = GridManager.Fnd_Lst(Grid1);
            if (lastRow > 0)
            {
                GridManager.Grd_Lvc(Grid1);
                int startRow = Grid1.Row;
                int endRow = Grid1.RowSel;
                if (endRow < startRow)
                {
                    MBNumber.Swp_Num_Int(ref startRow, ref endRow);
                }
                // Either end of the selection can lie past the last data row, so the ordered
                // range is clamped to it.
                if (endRow > lastRow)
                {
                    endRow = lastRow;
                }
                // Moving to the link column and leaving the cell again commits any open edit
                // before the loop rewrites that column.
                Grid1.Col = _outlookLinkCol;
                GridManager.Grd_Lvc(Grid1);
                Grid1.Redraw = false;

                int buttonIndex = Array.IndexOf(Btn_Grd, eventSender);
                for (int row = startRow; row <= endRow; row++)
                {
                    String linkStatus;
                    switch (buttonIndex)
                    {
                        // Rows with no Outlook ID, or with a status other than "Sync"/"Remove",
                        // become "Add". Linked rows keep their sync or remove status.
                        case 12: // mark for adding to outlook
                            Grid1.Row = row;
                            linkStatus = Grid1.get_TextMatrix(row, _outlookLinkCol);
                            if (Grid1.get_TextMatrix(row, _outlookIDCol).Length == 0 || (linkStatus != "Sync" && linkStatus != "Remove"))
                            {
                                Grid1.set_TextMatrix(row, _outlookLinkCol, "Add");
                            }
                            break;
                        // "Add" is cleared and "Sync"/"Remove" swap. Blank rows are left alone.
                        case 13: // toggle the pending action
                            Grid1.Row = row;
                            linkStatus = Grid1.get_TextMatrix(row, _outlookLinkCol);
                            if (linkStatus == "Add")
                            {
                                Grid1.set_TextMatrix(row, _outlookLinkCol, "");
                            }
                            else if (linkStatus == "Sync")
                            {
                                Grid1.set_TextMatrix(row, _outlookLinkCol, "Remove");
                            }
                            else if (linkStatus == "Remove")
                            {
                                Grid1.set_TextMatrix(row, _outlookLinkCol, "Sync");
                            }
                            break;
                        // Only rows already set to "Sync" change. Blank and "Add" rows stay as
                        // they are.
                        case 14: // mark linked contacts for removal
                            Grid1.Row = row;
                            if (Grid1.get_TextMatrix(row, _outlookLinkCol) == "Sync")
                            {
                                Grid1.set_TextMatrix(row, _outlookLinkCol, "Remove");
                            }
                            break;
                    }
                }

                EnableSyncWithOutlook();
                FormManager.Frm_Set_Fcs(Grid1);
                Grid1.Redraw = true;

                // When the selection ends before the last data row, the cursor moves to the next
                // row and scrolls it into view if needed.
                if (endRow < lastRow)
                {
                    Grid1.Row = endRow + 1;
                    if (!Grid1.get_RowIsVisible(endRow + 1))
                    {
                        Grid1.MakeCellVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Enables the sync toolbar button if at least one data row has a link status, counting
        /// "Sync" as well as "Add" and "Remove". Row 0 is the header and is skipped, and the scan
        /// stops at the first match.
        /// </summary>
        private void EnableSyncWithOutlook()
        {
            bool hasPendingAction = false;
            for (int row = 1; row <= Grid1.Rows - 1; row++)
            {
                String linkStatus = Grid1.get_TextMatrix(row, _outlookLinkCol);
                if (linkStatus == "Add" || linkStatus == "Remove" || linkStatus == "Sync")
                {
                    hasPendingAction = true;
                    break;
                }
            }
            mbToolBar1.SetCommandButtonEnablement("btnSyncWithOutlook", hasPendingAction);
        }

		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (HelpManager helpManager =
                       new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(this.HelpContextID);
            }
		}

		/// <summary>
		/// True only when column 1 of the current row matches the open database's name.
		/// </summary>
		private bool EnableDrill()
		{
			bool Flg = false;
			string DatabaseName = Grid1.get_TextMatrix(Grid1.Row, 1);
			if (DatabaseName == DatabaseConnection.singleton.Database.Name)
			{
				Flg = true;
			}
			else
			{
				Flg = false;
			}
			return Flg;
		}


		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			// Cancel keeps the form open. Yes saves first and stays open if Changes is still
			// non-zero afterwards, meaning the save did not clear the edits. Any other answer
			// closes without saving.
			switch(FormManager.Frm_Ext_Msg(Changes)) {
			case (int)DialogResult.Cancel: 
				return;
			case (int)DialogResult.Yes: 
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (Changes != 0) 
				{
					return;
				} 
				break;
			}
			Close();
		}
		
		/// <summary>
		/// Popup-menu commands go through the same column protection as the keyboard handler before
		/// GridManager runs them. Per the code's own comments, entry 6 is paste and entry 4 is
		/// delete.
		/// </summary>
		public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
		{
			this.Grid1.Refresh();
			int LeftCol = Grid1.Col;
            int RightCol = Grid1.ColSel;
            if (LeftCol > RightCol)
            {
                MBNumber.Swp_Num_Int(ref LeftCol, ref RightCol);
            }
			switch(Array.IndexOf(Mnu_Pop, eventSender)) { // paste
				case 6 : 
					if (LeftCol <= _outlookLinkCol || RightCol >= _lineRefCol)
					{
                        MBMessageBox.mbMsgBox("Unable to paste to non-editable cells in the grid.");
						return;
					} // prompt user can't change cut / paste this column
					break;
			}
			switch(Array.IndexOf(Mnu_Pop, eventSender)) { // delete
				case 4 : 
					// As with the keyboard delete, a range of exactly column 1 through the Outlook
					// ID column is exempt from the protection check.
					if (LeftCol != 1 || RightCol != _outlookIDCol) // allow them to remove the outlook key
					{
                        if (LeftCol <= _outlookLinkCol || RightCol >= _lineRefCol)
						{
                            MBMessageBox.mbMsgBox("Unable to delete non-editable cells in the grid.");
							return;
						} // prompt user can't change cut / paste this column
					}
					break;
			}
			bool Flg = false;
			GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], "", _emailCol, ref Flg);
			// The cell text is captured again after the command, since the command may have
			// changed it.
			EntDta = Grid1.CtlText;
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}


		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The grid's contents and the report globals are set before the shared report form
            // opens, because that form reads them from GlobalConstants.
            GridPrintIntializer init = new GridPrintIntializer();
            init.Init_GridPrinting(Grid1);
            GlobalConstants.GridData = init.GridData;

			GlobalConstants.RptMn1 = 0;
			GlobalConstants.RptMn2 = 1;
			GlobalConstants.RptMn3 = 0;
			GlobalConstants.DlgTtl = "Contact Manager";

            FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, 1);
		}
		
		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
		{
			// When the grid's cell editor has focus, the undo goes through the grid with the Z key
			// code and modifier value 2, the value the key handler reads as Control. Other
			// controls receive a plain Ctrl+Z keystroke.
			if (ActiveControl.Name.ToUpper() == "TEXT2") // undo 
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			}
			else
			{
				SendKeys.Send("^Z");
			}
		}

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
            int KeyCode = (int)eventArgs.KeyCode;
			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}

		private void Text2_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
            // GridManager may change or cancel the typed character. A result of 0 marks the key as
            // handled so the editor ignores it.
            using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(cn, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The grid's leave-cell logic runs only if the active form has the same title as this
			// form.
			if (Form.ActiveForm != null) 
			{
				if (this.Text == Form.ActiveForm.Text) 
				{
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

        /// <summary>
        /// After the form is visible, fills the company list if it is still empty and checks the
        /// open database plus the user's saved selection. It then loads contacts only if at least
        /// one check matched.
        /// </summary>
        private void Frm7_4_Shown(object sender, EventArgs e)
        {
            using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Select the proper window title after the form is displayed.
                this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

                if (DefInstance.List1.Items.Count == 0)
                {
                    //Add a grid for all the company databases
                    // 2007.09.16.0002 Multi-user db check for DM only, EC,AF do not have flag
                    ProductEdition curProductEdition = AppInit.GateKeeper.GetProductEdition();
                    // Each company database returned for the current product edition becomes one
                    // unchecked entry.
                    List<string> companyDatabases = MiddleMan.GetCompanyDatabases(DatabaseConnection.Server, true, (int)curProductEdition, false, true);
                    foreach (string companyDb in companyDatabases)
                    {
                        List1.Items.Add(companyDb);
                    }
                }
                // automatically focus the highlight bar on the first item
                List1.SelectedIndex = 0;


                // check current database 
                bool Flg = false;
                String checkedItemName = string.Empty;
                // if selected db is not found in db list, the selected row will be visible automatically
                for (int i = 0; i <= List1.Items.Count - 1; i++)
                {
                    checkedItemName = List1.Items[i].ToString();
                    if (checkedItemName == DatabaseConnection.singleton.Database.Name)
                    {
                        List1.SetItemChecked(i, true);
                        Flg = true;
                        break;
                    }
                }

                String filterComp = "M7M8Comps";
                filterComp += GlobalConstants.CurUsr;
                filterComp = MBString.Str_Pad_Wrd(filterComp, 150, false).ToUpper();
                string dbCheckedList = MiddleMan.GetField(cn, "MscTbl", "DtaLin", filterComp, "dtanme");

                if (dbCheckedList.Length > 0)
                {
                    // 2007.05.18.0006 user's last settings for the default display
                    while (dbCheckedList.Length > 0)
                    {
                        // Each call removes the next comma-delimited name from the front of
                        // dbCheckedList, which is passed by ref, so the loop ends when the saved
                        // text runs out. Saved names no longer in the list are ignored.
                        String dbname = MBString.Str_Nxt_Stx(ref dbCheckedList, ",");
                        for (int i = 0; i <= List1.Items.Count - 1; i++)
                        {
                            checkedItemName = List1.Items[i].ToString();
                            if (checkedItemName == dbname)
                            {
                                List1.SetItemChecked(i, true);
                                Flg = true;
                                break;
                            }
                        }
                    }
                }

                // A saved selection covering more than one company forces the list open, so the
                // extra checked companies are visible.
                if (!chkShowCompanies.Checked && List1.CheckedItems.Count > 1)
                {
                    chkShowCompanies.Checked = true;
                }

                if (chkShowCompanies.Checked)
                {
                    splitContainer1.SplitterDistance = (int)(163 * GlobalConstants.dpiFactor);
                }
                if (Flg)
                {
                    DisplayCompanyContacts();
                }
                // With Outlook integration off, the sync button, the action buttons and the
                // instructions are hidden, and the layout closes the gap.
                if (!GlobalConstants.gblnOutlookEnabled)
                {
                    DisableEnableSync(true);
                }
            }

            isFormShown = true;
        }

        /// <summary>
        /// When the form regains focus with the grid active, the grid's got-focus handling runs
        /// again. On deactivation the grid's leave handling runs instead.
        /// </summary>
        private void Form_Activated(Object sender, EventArgs e)
        {
            Control activeControl = this.ActiveControl;
            if (activeControl is MBGrid)
            {
                GridManager.Grd_Gfc((MBGrid)activeControl);
            }
        }

        private void Form_Deactivate(Object sender, EventArgs e)
        {
            Grid1_Leave(sender, e);
        }

        /// <summary>
        /// Hiding moves the company checkbox up into the button frame's place and grows the split
        /// container to reach the totals frame. Showing restores the positions saved in Load and
        /// recomputes the height.
        /// </summary>
        private void DisableEnableSync(bool disable)
        {
            if (disable)
            {
                mbToolBar1.SetCommandButtonVisibility("btnSyncWithOutlook", false, true);


                this.Frame_GridBtn.Visible = false;
                this.lblOutlookInstruction.Visible = false;

                chkShowCompanies.Top = this.Frame_GridBtn.Top;
                splitContainer1.Top = chkShowCompanies.Top + chkShowCompanies.Height;
                splitContainer1.Height = this.Frame_Total.Top - splitContainer1.Top;
            }
            else
            {
                splitContainer1.Top = _originalContainerTop;
                splitContainer1.Height = this.Frame_Total.Top - splitContainer1.Top;

                chkShowCompanies.Left = _originalShowCompaniesLeft;
                chkShowCompanies.Top = splitContainer1.Top - chkShowCompanies.Height;

                mbToolBar1.SetCommandButtonVisibility("btnSyncWithOutlook", true, true);

                this.Frame_GridBtn.Visible = true;
                this.lblOutlookInstruction.Visible = true;
            }
        }

        /// <summary>
        /// Form-level Escape takes the same exit path as the menu, including the save prompt.
        /// </summary>
        private void Frm7_4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Mnu_Exit_Click(Mnu_Exit, e);
            }
        }

        /// <summary>
        /// Marks grid rows as linked to Outlook, after checking the Outlook folders and refreshing
        /// the cached Outlook contacts when their count has changed. If Outlook cannot be used, the
        /// sync controls and columns are hidden.
        /// </summary>
        private void UpdateGridOutlookLink()
        {
            bool folderFound = false;
            if (GlobalConstants.gblnOutlookEnabled && this.CustomFolderExists(OLDCUSTOMFOLDER, ref folderFound))
            {
                // When the check on the old folder name succeeds but reports through folderFound
                // that the folder was not found, a rename is attempted and the user is told
                // whether it worked.
                if (!folderFound)
                {
                    bool success = this.RenameOutlookFolder();

                    String message = string.Empty;
                    if (success)
                    {
                        message = "successfully";
                    }
                    else
                    {
                        message = "not successfully";
                    }

                    MBMessageBox.mbMsgBox("Your Sage Master Builder contact folder in Outlook was " + message + " renamed to Sage 100 Contractor.");
                }
            }

            if (GlobalConstants.gblnOutlookEnabled && this.CustomFolderExists(CUSTOMFOLDER, ref folderFound))
            {
                String readyMessage;
                // If Outlook is not ready, or contacts cannot be reloaded, the method returns with
                // the sync controls and columns hidden, and no row is marked.
                if (!Outlook.IsReadyForEmails(out readyMessage))
                {
                    DisableEnableSync(true);
                    HideColumns(true);
                    return;
                }

                // The cached contacts are reloaded only when their count differs from Outlook's
                // current count.
                if (_OutlookContacts.Count != GetNumberOfContactsInOutlook())
                {
                    bool dontDisplayIfNoCustomContacts = false;
                    if (!GetContactsFromOutlook(dontDisplayIfNoCustomContacts))
                    {
                        DisableEnableSync(true);
                        HideColumns(true);
                        return;
                    }
                }

                HideColumns(false);
                DisableEnableSync(false);

                if (_OutlookContacts.Count > 0)
                {
                    int maxRow = GridManager.Fnd_Lst(Grid1);

                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    // Rows whose stored Outlook ID is a key in the cached contacts are set to
                    // "Sync". Rows without a match keep their current status.
                    for (int i = 1; i <= maxRow; i++)
                    {
                        String entryId = Grid1.get_TextMatrix(i, _outlookIDCol);
                        if (entryId.Length > 0 && _OutlookContacts.ContainsKey(entryId))
                            Grid1.set_TextMatrix(i, _outlookLinkCol, "Sync");
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                    EnableSyncWithOutlook();
                }
            }
        }
    }
}
