using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.ExceptionHandling;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_1
		: VbxForm
	{

		#region Event Handlers (alphabetical by control name, then by event name)

		private void Check1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{

			int KeyCode = (int) eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				// F12 shows history only for a box that has recorded changes.
				if (eventArgs.KeyCode == Keys.F12 && (((VbxCheckBox) eventSender)).HasChangeHistory)
				{
					VbxCheckBox c = (VbxCheckBox) eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, c.DataField, "Request for Proposal", Text1[0].Text, this);
				}
				// ...don't handle other keys in field history mode, which is "read-only"
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
			}

		}
		private void Check1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;
			// A key code of 0 after filtering means the key is rejected.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			//convert Ascii code to character
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);

		}
		private void Cmb_Lst_Click(System.Object eventSender, EventArgs eventArgs)
		{

			int Index;
			Index = Array.IndexOf(Cmb_Lst, eventSender);
			switch(Index) {
				// Only index 1 has an editable list; it edits the RFP types behind ReqPrpCmb[2].
				case 1 :
					ListBoxManager.Lst_Edt_Lst(ref ReqPrpCmb[2], "reqtyp", "RFP Types");
					break;
			} //end switch

		} //end function Cmb_Lst_Click

		public void BackgroundLoad()
		{
			this.MyOnLoad();
		}

		private void MyOnLoad()
		{
			//Exercise caution when altering the MyOnLoad method.  Code in this method executes regardless
			//of whether the form was loaded through code by referencing the form's DefInstance.

			//the HasLoaded flag should not be cleared unless the form is being closed
			//in which case the HasLoaded flag is handled in the FormClosed event handler
			if (OnLoadRan)
			{
				return;
			}

			OnLoadRan = true;

			string tmptxt = string.Empty;
			string CfgStg = string.Empty;
			Grid1.Redraw = false;

			// Items are added in status order, so the list index is the status number minus one;
			// for example "1 - Open" is index 0.
			ReqPrpCmb[1].Items.Add("1 - Open");
			ReqPrpCmb[1].Items.Add("2 - Submitted");
			ReqPrpCmb[1].Items.Add("3 - Returned");
			ReqPrpCmb[1].Items.Add("4 - Accepted");
			ReqPrpCmb[1].Items.Add("5 - Declined");
			ReqPrpCmb[1].Items.Add("6 - Void");

			ThsFle = "reqprp";
			formBasicCaption = Text;
			ConfigureToolBar();
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

			_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			FormManager.SetUDFDefaults(_udfMan);
			//for bugfix 433625: This allows us to know that this version of the Request for Proposal screen allows for custom fields to be docked
			_udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;

			ImportantNotes.SetFonts();

			//Get Manufactured Products tracking boolean from MscTbl
			CfgStg = "M6M11M1Manufact";
			// The key is padded to 150 characters and upper-cased so it matches the key written by
			// Mnu_ManfactDetails_Click, which pads the same text and upper-cases it at the update.
			CfgStg = MBString.Str_Pad_Wrd(CfgStg, 150, false).ToUpper();

			using (var pDad = DatabaseConnection.singleton.Database.CreateConnection())
			{
				//27929 - moved ToUpper to where "CfgStg" is created
				tmptxt = MiddleMan.GetField(pDad, "MscTbl", "DtaLin", CfgStg, "dtanme");
			}

			// A missing setting row comes back empty and is treated as unchecked.
			if (tmptxt == "")
			{
				tmptxt = "False";
			}

			// A stored value of "true" or "false" is matched case-insensitively, which covers the
			// "True"/"False" text written by the menu toggle; any other value is parsed as a
			// number, with nonzero meaning checked, so "-1" reads as checked and "0" as unchecked.
			Mnu_ManfactDetails.Checked = ((tmptxt.ToLower().Equals("true")) || (!tmptxt.ToLower().Equals("false") && Convert.ToBoolean (double.Parse (tmptxt))));

			//26748 Limited access users should not get the option to see history
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				// Supervisors keep the history menu items, disabled until a record allows them;
				// all other users lose the View menu entirely.
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			//Can't be part of the conditional statement above. This needs to happen everytime the form loads, whereas the History Menu only gets removed for
			//admin users on this screen. Doing it up there would result in multiple instances of help menu items - the menu item handlers get removed everytime
			//the form closes.
			foreach (ToolStripMenuItem topLevelMenuItem in MainMenu1.Items)
			{
				this.AddMenuItemHandlers(topLevelMenuItem);
			}
			// Turn redraw back on
			Grid1.Redraw = true;

			// need to adjust if the company is setup for canada
			if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				// The reduced design width is what CompressTheForm subtracts from on every later
				// resize, and isZipCodeRequired drives the label sizing there.
				zipTextBoxDesignWidth -= FormManager.PostalCodeTextBoxSizeReductionForCanada;
				FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[11], Text1[10]);
				isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[10]);
			}

			// Loading fills controls and can raise the change counter; resetting it means a
			// freshly opened form has no unsaved edits.
			Changes = 0;
			StatusBar1.Items[1].Text = string.Empty;

            // if windows taskbar has auto-hide turned on, you need this workaround to get this form starting maximized
            WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void Frm6_11_1_Load(System.Object eventSender, EventArgs eventArgs)
		{
			MyOnLoad();
		}

		private void Frm6_11_1_FormClosing(System.Object eventSender, FormClosingEventArgs eventArgs)
		{
			// Only user, shutdown and task manager closes prompt; any other close reason closes
			// without asking.
			switch(eventArgs.CloseReason)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					// 2 is Cancel and 6 is Yes, as in the Windows message box codes; any other
					// answer closes without saving.
					switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2:
							eventArgs.Cancel = true;
							break;
						case 6:
							this.Mnu_Save_Click(Mnu_Save, eventArgs); // was static "Save"
							// A save that leaves changes pending keeps the form open so edits are
							// not lost.
							if (IsRecordChanged() != 0)
							{
								eventArgs.Cancel = true;
							}
							break;
					} //end Select Case		  
					break;
			}//end switch

		}

		private void Frm6_11_1_Resize(System.Object eventSender, EventArgs eventArgs)
		{
			// Cannot proceed if InitializeComponent() has not been called yet
			if (isInitializingComponent)
			{
				return;
			}

			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;

			CompressTheForm();

			_udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

			// if the parent is maximized, close the custom field window if it's open
			// Otherwise, if the Custom Field window is open, move it to the right of the parent
			if (_udfMan.IsBoltedEntryScreen)
			{
				// A maximized form closes the docked custom field window and records it as hidden;
				// otherwise the window follows the right edge with its height capped at the
				// form's.
				if (WindowState == FormWindowState.Maximized)
				{
					if (customFields != null)
					{
						customFields.Close();
						customFields = null;
						// set the window to NOT be visible
						_udfMan.SaveDocking(false);
					}
				}
				else if (customFields != null)
				{
					// otherwise, move the window to its proper place
					customFields.Left = this.Left + this.Width;
					// just align the top edges
					customFields.Top = this.Top;

					// make sure the heights are the same
					if (customFields.Height > this.Height)
					{
						customFields.Height = this.Height;
					}
				}
			}

			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox,
				MinimizeBox, MaximizeBox);
		}

		private void CompressTheForm()
		{
			// Worked example: a form 300 pixels narrower than designed shrinks data fields by
			// 300/3 = 100 and footer fields by 300/5 = 60; a wider form gives a negative
			// difference and the fields grow.
			int _formWidthDiff = formDesignWidth - this.Width;
			int _shrinkFactorColumn2 = 3; // use 1/x of the extra space for the data columns
			int _shrinkFactorColumn3 = 5; // use 1/x of the extra space for the footer columns

			int _shrinkThisColumn2 = _formWidthDiff / _shrinkFactorColumn2;
			int _shrinkThisColumn3 = _formWidthDiff / _shrinkFactorColumn3;

			//--- Shrink widths of Column 1 & 2 total fields and column 3 dropdown boxes ---

			//--- Shrink widths of fields and dropdowns ---
			Text1[3].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[8].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[1].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[2].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[7].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[22].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[28].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[21].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[27].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[24].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[23].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[26].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[10].Width = zipTextBoxDesignWidth - _shrinkThisColumn2;
			Text1[17].Width = textBoxDesignWidth - _shrinkThisColumn2;
			Text1[18].Width = textBoxDesignWidth - _shrinkThisColumn2;

			ReqPrpCmb[1].Width = mediumTextBoxDesignWidth - _shrinkThisColumn2;
			ReqPrpCmb[2].Width = mediumTextBoxDesignWidth - _shrinkThisColumn2;
			Text1[5].Width = mediumTextBoxDesignWidth - _shrinkThisColumn2;
			Text1[13].Width = mediumTextBoxDesignWidth - _shrinkThisColumn2;
			Text1[4].Width = mediumTextBoxDesignWidth - _shrinkThisColumn2;
			Text1[30].Width = mediumTextBoxDesignWidth - _shrinkThisColumn2;
			Text1[12].Width = mediumTextBoxDesignWidth - _shrinkThisColumn2;

			//--- Reposition column 2 fields ---
			int secondColumnXpos = Text1[3].Left + Text1[3].Width + spaceBeforeColumnTwo;
			Text1[27].Left = secondColumnXpos;
			Text1[24].Left = secondColumnXpos;
			Text1[23].Left = secondColumnXpos;
			Text1[26].Left = secondColumnXpos;
			Text1[11].Left = secondColumnXpos;
			// The zip box is right-aligned to Text1[26], so Text1[26].Left must be set first.
			Text1[10].Left = Text1[26].Right - Text1[10].Width;
			Text1[17].Left = secondColumnXpos;
			Text1[18].Left = secondColumnXpos;
			FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[11], Text1[10], isZipCodeRequired);

			//--- Reposition column 3 ---
			int thirdColumnXpos = Text1[27].Left + Text1[27].Width + spaceBeforeColumnThree;
			ReqPrpCmb[1].Left = thirdColumnXpos;
			ReqPrpCmb[2].Left = thirdColumnXpos;
			Text1[5].Left = thirdColumnXpos;
			Text1[13].Left = thirdColumnXpos;
			Text1[4].Left = thirdColumnXpos;
			Text1[30].Left = thirdColumnXpos;
			Text1[12].Left = thirdColumnXpos;
			Cmb_Lst[1].Left = ReqPrpCmb[2].Right + 1;

			//--- Position 'Show Manufacturer Details' Check boxes ---
			// this will be far right, unless the form gets too small
			int checkBoxLeft1 = thirdColumnXpos + 1;
			// The check boxes keep an 8-pixel margin, scaled by dpiFactor, from the grid's right
			// edge; at a factor of 1.5 this is 12 pixels.
			if ((thirdColumnXpos + spaceBetweenCheckBoxes + Check1[2].Width) > Grid1.Right -
				(int)(8.0 * GlobalConstants.dpiFactor))
			{
				checkBoxLeft1 = Grid1.Right - (int)(8.0 * GlobalConstants.dpiFactor) -
					Check1[2].Width - spaceBetweenCheckBoxes;
			}

			Check1[1].Left = checkBoxLeft1;
			Check1[2].Left = Check1[1].Left + spaceBetweenCheckBoxes;

			//--- Shrink footer text boxes ---
			Text1[15].Width = footerTextBoxDesignWidth - _shrinkThisColumn3;
			Text1[16].Width = footerTextBoxDesignWidth - _shrinkThisColumn3;
			Text1[6].Width = footerTextBoxDesignWidth - _shrinkThisColumn3;
			Text1[9].Width = footerTextBoxDesignWidth - _shrinkThisColumn3;
			Text1[20].Width = footerTextBoxDesignWidth - _shrinkThisColumn3;


			//--- Relocate footer text boxes ---
			int secondFooterColumn = (Text1[15].Left + Text1[15].Width + spaceBeforeSecondFooterColumn) - 2;
			Text1[16].Left = secondFooterColumn;
			int thirdFooterColumn = Text1[16].Left + Text1[16].Width + spaceBeforeThirdFooterColumn + 4;
			Text1[6].Left = thirdFooterColumn;
			int fourthFooterColumn = Text1[6].Left + Text1[6].Width + spaceBeforeFourthFooterColumn + 4;
			Text1[9].Left = fourthFooterColumn;
			// this will be right edge, unless the form is too small
			int fifthFooterColumn = Text1[9].Left + Text1[9].Width + spaceBeforeLastFooterColumn + 8;
			// The last footer box keeps a 12-pixel margin, scaled by dpiFactor, from the grid's
			// right edge.
			if ((fifthFooterColumn + Text1[20].Width) > Grid1.Right - (int)(12.0 * GlobalConstants.dpiFactor))
			{
				fifthFooterColumn = Grid1.Right - (int)(12.0 * GlobalConstants.dpiFactor) - Text1[20].Width;
			}
			Text1[20].Left = fifthFooterColumn;
		}

		private void Frm6_11_1_Closed(System.Object eventSender, EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem topLevelMenuItem in MainMenu1.Items)
			{
				this.RemoveMenuItemHandlers(topLevelMenuItem);
			}

			// clear the global variable so any subsequent F1 doesn't go to this screen's specific help
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			popup.Dispose();
			_dropMan.Dispose();

			FormManager.Frm_Unl_Glb(this);

			// clean up our child now
			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}
		}

		private void Frm6_11_1_LocationChanged(System.Object eventSender, EventArgs eventArgs)
		{
			// Cannot proceed if InitializeComponent() has not been called yet
			if (isInitializingComponent || !HasLoaded)
			{
				return;
			}
			// check for null just to be safe
			if (_udfMan.IsBoltedEntryScreen && (customFields != null) && customFields.Visible)
			{
				// move the Custom Field form also
				customFields.Left = this.Left + this.Width;
				customFields.Top = this.Top;
			}
		}

		private void Frm6_11_1_Activated(System.Object eventSender, EventArgs eventArgs)
		{

			// -1 skips exactly one activation and then clears itself.
			if (GlobalConstants.SkipActivate == - 1)
			{
				GlobalConstants.SkipActivate = 0;
			}
			else
			{
				// if at least one UDF field was found for this screen, and we just returned from the Udf screen (not maximized), show it again..
				if ((WindowState != FormWindowState.Maximized) && (_udfMan.UDFData.Count > 0))
				{
					if (_udfMan.RedisplayCustomFieldEntry)
					{
						// The flag is cleared before showing so the custom field window is
						// redisplayed only once per return.
						_udfMan.RedisplayCustomFieldEntry = false;
						// show the screen, but don't give it focus (block)
						ShowCustomFieldsScreen(false, true);
					}
				}
			}

		}

		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, EventArgs eventArgs)
		{

			GridManager.Grd_Srt(Grid1, false, ref (sortedEditableGridWithLineNum));
			// in case you wanted to have multiple cells selected and then resort so it would get close...
			Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();

		}

		private void Grid1_DblClick(System.Object eventSender, EventArgs eventArgs)
		{

			GridManager.Grd_Dbc(Grid1, Text2);

		}

		private void Grid1_EnterCell(System.Object eventSender, EventArgs eventArgs)
		{

			EntDta = Grid1.CtlText;

		}

		private void Grid1_ColResize(System.Object sender, EventArgs e)
		{

			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);

		}

		private void Grid1_MouseDownEvent(System.Object eventSender, MouseEventArgs eventArgs)
		{

			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref (Mnu_PopUp), Btn_Gtx[1], Grid1, Text2, this, "", ref (TextPop), new Point(eventArgs.X, eventArgs.Y), ref (popup));

		}

		private void Grid1_MultiCellSelectionChanged(System.Object Sender, EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_Scroll(System.Object eventSender, ScrollEventArgs eventArgs)
		{

			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);

		}

		private void Grid1_Enter(System.Object eventSender, EventArgs eventArgs)
		{

			GlobalConstants.WndSql = "";
			GridManager.Grd_Gfc(Grid1);

		}

		private void Grid1_KeyDownEvent(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int intX = 0;

			if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				// The last grid column holds the row's record id, used to pick the history entries
				// for this row and field.
				int rowIdColumn = Grid1.Cols - 1;
				string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				List<FieldChange> gridHeaderHistory = gridHistories.FindAll(
					delegate(FieldChange x) { return x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField; });
				if (gridHeaderHistory.Count > 0)
				{
					RecordHistory.ShowFieldHistory(gridHeaderHistory, gridHeaderHistory[0].DataField, "Row", Grid1.Row.ToString(), this);
				}
				// F12 is consumed even when no entries match, so it never reaches normal grid
				// handling.
				eventArgs.Handled = true;
				return;
			}

			GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);

			//if the user picks the PICK LIST, otherwise let Grd_Dwn behave normally
			if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (var pDad = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(pDad);
				}
			}
			else
			{
				GridManager.Grd_Dwn(ref intX, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], FormManager.FindJobAndPhase(this, Text2));

				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(Grid1);
				}
			}


			// Delete and Ctrl+X can clear cells, so the totals are recalculated.
			if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
			{
				Clc_Ttl();
			}
		}

		private void Grid1_KeyPressEvent(System.Object eventSender, KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);

		} //end function Grid1_KeyPress

		private void Grid1_LeaveCellSpecial(System.Object eventSender, EventArgs eventArgs)
		{

			decimal ExtPri = default(decimal);
			int Job = 0;
			int Pha = 0;
			int CstCde = 0;
			int CstTyp = 0;
			string Qty1 = string.Empty;
			string Prt = string.Empty;
			string Pht = string.Empty;
			string Ctd = string.Empty;
			string Ctt = string.Empty;
			int Md1 = 0;
			int Fie = 0;
			string Pre = string.Empty;

			// Grid1.Redraw doubles as an "initial load finished" flag; while it is false, part
			// import, defaulting and totals are skipped.
			if (Grid1.Col == 1 && Grid1.Redraw)
			{
				//if the part description has changed
				if (EntDta != Grid1.CtlText && Grid1.CtlText.Length > 0)
				{
					using (var pDad = DatabaseConnection.singleton.Database.CreateConnection())
					{
						// The pairs map grid columns to part fields: column 2 gets prtnme, 3
						// alpnum, 4 prtunt, 6 prtcst, 8 cstcde and 9 csttyp.
						Pre = "2,prtnme,3,alpnum,4,prtunt,6,prtcst,8,cstcde,9,csttyp";
						// -1 asks for manufacturer details on import and 0 leaves them out,
						// following the menu setting.
						Fie = Mnu_ManfactDetails.Checked ? -1 : 0;
						GridManager.Grd_Imp(pDad, Md1, Ctt, Ctd, Pht, Prt, Qty1, CstTyp, CstCde, Pha, 1, Grid1, Pre, Job, ExtPri, Fie);
						Clc_Ttl();
					}
				}
			}

			// Any edited cell, not only a part change, recomputes the totals.
			if (Grid1.Redraw && EntDta != Convert.ToString(Grid1.CtlText))
			{
				Clc_Ttl();
			}

		}

		private void Grid1_LeaveCell(System.Object eventSender, EventArgs eventArgs)
		{

			GridManager.Grd_Lvc(Grid1);

		}

		private void Grid1_Leave(System.Object eventSender, EventArgs eventArgs)
		{

			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);

		}

		private void Grid1_RowColChange(System.Object eventSender, EventArgs eventArgs)
		{

			string DftCde = string.Empty;
			string DftTyp = string.Empty;

			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);

			//if this is not initial load
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
				//if we're changing cols
				using (var pDad = DatabaseConnection.singleton.Database.CreateConnection())
				{
					switch (Grid1.Col)
					{
						case 6 :
							//IF THE BASE PRICE CELL IS EMPTY AND THE PART NUMBER IS NOT BLANK:
							//   The base unit price is set to the part's unit price. If blank, and the "Blank" part
							//   number is used, the user must be allowed to enter a price.
							if (Grid1.get_TextMatrix(Grid1.Row, 6) == "" && Grid1.get_TextMatrix(Grid1.Row, 1).Trim() != "")
							{
								GridManager.Grd_Dft(2, Text2, Grid1, MiddleMan.GetField(pDad, "tkfprt", "prtcst", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum"));
							}
							break;

						case 8 :
							//CostCode The Cost Code defaults to the default cost code for this project.
							if (Grid1.get_TextMatrix(Grid1.Row, 8) == "")
							{
								if (Grid1.get_TextMatrix(Grid1.Row, 1) != "")
								{
									// A row whose part equals Part takes CostCd directly; any
									// other part has its own cost code looked up and shown as
									// "code - name".
									if (Grid1.get_TextMatrix(Grid1.Row, 1) == Part)
									{
										GridManager.Grd_Dft(2, Text2, Grid1, CostCd);
									}
									else
									{
										DftCde = MiddleMan.GetField(pDad, "tkfprt", "cstcde", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum");
										if (DftCde != "")
										{
											//if the Part's Cost Code exists
											GridManager.Grd_Dft(2, Text2, Grid1, DftCde + " - " + MiddleMan.GetField(pDad, "cstcde", "cdenme", DftCde, "recnum"));
										}
									}
									// An empty Text2 at this point falls back to the project
									// default cost code.
									if (Text2.Text == "")
									{
										GridManager.Grd_Dft(2, Text2, Grid1, DftCode);
									}
								}
								else
								{
									GridManager.Grd_Dft(2, Text2, Grid1, DftCode);
								}
							}
							break;

						case 9 :
							//Cost Type The Cost Type defaults to the default cost type for this project.
							if (Grid1.get_TextMatrix(Grid1.Row, 9) == "")
							{
								if (Grid1.get_TextMatrix(Grid1.Row, 1) != "")
								{
									if (Grid1.get_TextMatrix(Grid1.Row, 1) == Part)
									{
										GridManager.Grd_Dft(2, Text2, Grid1, CostTy);
									}
									else
									{
										DftTyp = MiddleMan.GetField(pDad, "tkfprt", "csttyp", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum");
										if (DftTyp != "")
										{
											//if the Part's Cost Type exists
											GridManager.Grd_Dft(2, Text2, Grid1, DftTyp + " - " + MiddleMan.GetField(pDad, "csttyp", "typnme", DftTyp, "recnum"));
										}
									}
									// Like the cost code, an empty result falls back to the
									// project default cost type.
									if (Text2.Text == "")
									{
										GridManager.Grd_Dft(2, Text2, Grid1, DftType);
									}
								}
								else
								{
									GridManager.Grd_Dft(2, Text2, Grid1, DftType);
								}
							}
							break;


						case 10 :
							//Taxable
							if (Grid1.get_TextMatrix(Grid1.Row, 10) == "" && GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
							{
								string taxableDefault = GetTaxableRowDefault(Grid1.Row);
								if (taxableDefault.Length > 0)
								{
									GridManager.Grd_Dft(2, Text2, Grid1, taxableDefault);
								}
							}
							break;
					} //end switch	
				}
			}

		} //end function Grid1_RowColChange

		#endregion
		#region Consistent Manual Handlers - called from multiple events or directly by other methods

		public void mnu_Context_Click(System.Object eventSender, EventArgs eventArgs)
		{

			//refer to common help file
			using (HelpManager helper = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helper.ShowHelp(HelpContextID);
			}

		}

		public void Mnu_Copy_Click(System.Object eventSender, EventArgs eventArgs)
		{

			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			_copyUDMan = new UDFManager();


			// Each custom field value is copied into a new object, so later edits to the current
			// record do not change the copy.
			foreach (UDFObject u in _udfMan.UDFData)
			{
				UDFObject getIt = new UDFObject(u.TableDotField, u.DisplayOrder, u.Value, u.IsCheckbox);
				_copyUDMan.UDFData.Add(getIt);
			}
		} //end function Mnu_Copy_Click

		public void Mnu_Count_Click(System.Object eventSender, EventArgs eventArgs)
		{
				using (var pDad = DatabaseConnection.singleton.Database.CreateConnection())
				{
					int count = 0;
					count = DBFunctions.Dbs_Rcd_Cnt(pDad, ThsFle);
					Messaging.MBMessageBox.mbMsgBox(count.ToString() + " records found.");
				}
		} //end function Mnu_Count_Click

		public void Mnu_Delete_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// Variable to store @@Error value
			var Er = 0;
			string TmpQry = string.Empty;
			string RecNum_Statement = string.Empty;
			bool ProcCancel = false;

			// Users without delete rights are shown a message and stop here.
			if (UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}

			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			var RecId = MBString.Str_Num_Val(Text1[0].Text);
			// The SQL text is built from the numeric value of the record id, not from the raw text
			// box.
			RecNum_Statement = RecId.ToString();

			if (!DBFunctions.Dbs_Cnf_Del())
			{
				return;
			}

			using (var pDad = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// Lines, attachments, routing rows and the header are removed in one
					// transaction; commit happens only after the header delete succeeds, and the
					// form is cleared only then.
					using (var myTransaction = pDad.BeginTransaction())
					{
						// Delete the CPG AU Rqst lines
						TmpQry = "Select recnum from rqprln Where recnum = " + RecNum_Statement;
						MiddleMan.DeleteRecords(myTransaction, TmpQry); 

						//26544: Delete file attachments
                        _dropMan.DeleteAttachments(myTransaction); 

						// Delete from DropToBcc if its failed during Routing process
						ProcCancel = DBFunctions.DeleteRoutingFailed(myTransaction, MBString.Str_Num_Val(RecNum_Statement), ThsFle, Er);
						
						// When the routing cleanup reports a cancel, the header is kept and
						// nothing is committed.
						if (!ProcCancel)
						{
							if (DBFunctions.Dbs_Del_Rcd(myTransaction, ThsFle, RecNum_Statement, "recnum", Er))
							{
								// Finish the transaction
								myTransaction.Commit();
								Mnu_New_Click(Mnu_New, eventArgs);
							}
						}
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
		}

		public void Mnu_Exit_Click(System.Object eventSender, EventArgs eventArgs)
		{

			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs); //was static "Save"
					// As on closing, a save that leaves changes pending aborts the exit.
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			} //end Select Case

			Close();

		} //end function Mnu_Exit_Click

		public void Mnu_Find_Click(System.Object eventSender, EventArgs eventArgs)
		{

			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;

			FormManager.Frm_Shw_Frm(Common.Queries.DefInstance, 1);
			// The find flag is reset right after the dialog call so later screens do not start in
			// find mode.
			GlobalConstants.FndQry = 0;

		} //end function Mnu_Find_Click

		public void Mnu_ManfactDetails_Click(System.Object eventSender, EventArgs eventArgs)
		{

			string CfgStg = string.Empty;


			// The menu is toggled before the save, so the row stores the new state as "True" or
			// "False".
			Mnu_ManfactDetails.Checked = ! Mnu_ManfactDetails.Checked;

			CfgStg = "M6M11M1Manufact";
			CfgStg = MBString.Str_Pad_Wrd(CfgStg, 150, false);

			using (var dba = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (var myTransaction = dba.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(myTransaction, "MscTbl", "dtalin", Mnu_ManfactDetails.Checked.ToString(), CfgStg.ToUpper(), "dtanme");
						myTransaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}

		} //end function Mnu_ManfactDetails_Click

		public void Mnu_New_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// New runs through the toolbar button so the menu and the toolbar share one handler.
			mbToolBar1.toolStrip_CommandButtons.Items["btnNew"].PerformClick();

		}

		#endregion
	}
}
