/*
 * Handles the events of a subcontract entry form: header fields and check boxes, a line-item grid,
 * view buttons, menus, resizing and closing. MyOnLoad runs once, whether from the Load event or
 * from BackgroundLoad. It sets up the edition-specific totals frame, fills the status list, loads
 * the form through FormManager and prepares the custom-field manager _udfMan. Most work is handed
 * to FormManager and GridManager, which share form state passed by reference, such as Changes,
 * EntDta and popup. The view actions fill GlobalConstants dialog fields before calling
 * Frm_Shw_Frm. Resize calls CompressTheForm to recompute widths and positions from the design
 * sizes.
 */
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using ZalriRix.Messaging;

	internal partial class Frm6_7_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Runs for every button in the Btn_View array. A sender whose Tag names a restricted
		/// action is ignored. Otherwise the sender's position in the array picks the action: 1
		/// lists invoices, 2 lists change orders and 3 opens the summary. Each action first needs
		/// Frm_Vld_Rcd to accept Text1[0].
		/// </summary>
		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			object[] xy;
			int index;
			string sTmpStr = string.Empty;

			// The security check runs only when the sender has a Tag. A true result from
			// FormActionRestrictedSecurity ends the handler before any dialog globals change.
			if (((Control)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
			{
				return;
			}
            xy = Btn_View;
			index = System.Array.IndexOf<object>(xy, eventSender);
			switch (index)
			{
				case 1 :
					if (!ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
					{
						return;
					}
					// The title uses the value Str_Num_Val returns for Text1[23]. The filter below
					// uses the raw text of Text1[23], upper-cased and padded to 20 by Str_Pad_Wrd.
					GlobalConstants.DlgTtl = "Invoices For Subcontract# " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[23].Text);
					// Each single quote is doubled so the value can sit inside the quoted SQL
					// literal. For example, O'NEIL becomes O''NEIL.
					sTmpStr = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Text1[23].Text.ToUpper(), 20, false).Replace("'", "''");
					// The edition decides the money columns. ApAc100 shows invttl and retain, and
					// PacificSoft shows subttl and hldrem. For any other edition DlgTxt is not
					// assigned here, so it keeps whatever value it held before.
					if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.ApAc100)
					{
						GlobalConstants.DlgTxt = "Select acpinv.recnum,acpinv.invnum,acpinv.dscrpt,acpinv.invdte,acpinv.invttl,acpinv.retain,acpinv.invbal from acpinv where UCase$(acpinv.ctcnum) = '" + sTmpStr + " ' and status < 5 order by acpinv.recnum Group By acpinv.ctcnum";
					}
	                else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.PacificSoft)
					{
						GlobalConstants.DlgTxt = "Select acpinv.recnum,acpinv.invnum,acpinv.dscrpt,acpinv.invdte,acpinv.subttl,acpinv.hldrem,acpinv.invbal from acpinv where UCase$(acpinv.ctcnum) = '" + sTmpStr + " ' and status < 5 order by acpinv.recnum Group By acpinv.ctcnum";
					}

					// All dialog globals are set before Frm_Shw_Frm is called with "GridForm", so
					// they are already in place when that call runs.
					GlobalConstants.QGrdDrill = 1;
					GlobalConstants.AllowGridSortOnGroupedGrid = true;
					GlobalConstants.DlgEdt = 0;
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					break;
				case 2 :
					if (!ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
					{
						return;
					}
					GlobalConstants.DlgTtl = "Change Orders For Subcontract";
					// The change-order filter uses the Str_Num_Val result of Text1[0] unquoted,
					// and keeps only rows whose prmchg.status is below 5.
					GlobalConstants.DlgTxt = "Select sbcgln.recnum,sbcgln.chgnum,sbcgln.dscrpt,sbcgln.chgdte,sbcgln.chgsts,sbcgln.cstcde,sbcgln.bdgprc From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " And prmchg.status < 5" + " order by sbcgln.recnum,sbcgln.linnum Group By sbcgln.vndctc";
					GlobalConstants.QGrdDrill = 1;
					GlobalConstants.AllowGridSortOnGroupedGrid = true;
					GlobalConstants.DlgEdt = 0;
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
					break;
				case 3 :
					if (!ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vld_Rcd(Text1[0]))
					{
						return;
					}
					// The summary action reuses the menu handler, so both paths share one
					// implementation once Frm_Vld_Rcd has accepted the record.
					Mnu_Summary_Click(Mnu_Summary, eventArgs);
					break;
			}
            Btn_View[System.Array.IndexOf<object>(xy, eventSender)].Enabled = false;
            Btn_View[System.Array.IndexOf<object>(xy, eventSender)].Enabled = true;
		}

		/// <summary>
		/// The clicked button's position in Btn_Wnd picks the Text1 box at the same index. Changes
		/// is passed by reference so the call can update it. The field names are built from ThsFle,
		/// which MyOnLoad sets to "subcon".
		/// </summary>
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// LstFcs is -1 while the pointer is over a window button and goes back to 0 when it
			// leaves.
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Any click marks the record as changed by setting Changes to -1.
			Changes = -1;
		}

		private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Forwarding CheckStateChanged to the click handler means state changes that do not
			// come from a click also set Changes to -1.
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The sender is looked up in Check1 so Frm_Cmb_Gfc gets the array element for the box
            // that received focus.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
        }

		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

			// In field-history mode every key is marked Handled and goes no further. Only F12 on a
			// check box with change history opens that history, keyed by its DataField and the
			// subcontract in Text1[0].
			if (this.IsShowingFieldHistory)
			{
				if (((ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox)eventSender).HasChangeHistory)
				{
					if (eventArgs.KeyCode == Keys.F12)
					{
						ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox gridField = (ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox)eventSender;
						ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(this.headerHistories, gridField.DataField, "Subcontract", this.Text1[0].Text, this);
					}
				}
				eventArgs.Handled = true;
				return;
			}

            // Outside history mode, Frm_Chk_Dwn receives the key code. The security indicator is
            // refreshed only while IsShowingSecurity is set.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
			if (this.IsShowingSecurity)
			{
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
			}
		}

		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii;
			KeyAscii = (int)eventArgs.KeyChar;
			// Frm_Cmb_Prs may rewrite KeyAscii. A result of 0 marks the key as handled, and the
			// returned value is written back to KeyChar in every case.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Cmb_Lst_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int index;
            // Only Cmb_Lst[2] has an action: it edits the "sbctyp" list shown in SubComb[2].
            index = Array.IndexOf(Cmb_Lst, eventSender);
			switch (index)
			{
				case 2 :
					ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Edt_Lst(ref SubComb[2], "sbctyp", "Subcontract Types");
					break;
			}
		}

		private void Frm6_7_1_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// SkipActivate set to -1 acts as a one-shot flag. It is reset to 0 and this activation
			// is skipped.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			// The custom-fields screen is shown again only if the form is not maximized, custom
			// data exists and a redisplay was requested. The request flag is cleared first, so it
			// is honoured once.
			if (this.WindowState != FormWindowState.Maximized && _udfMan.UDFData.Count > 0 && _udfMan.RedisplayCustomFieldEntry)
			{
				_udfMan.RedisplayCustomFieldEntry = false;
				ShowCustomFieldsScreen(false, true);
			}
		}

		private void Frm6_7_1_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.MyOnLoad();
		}

		public void BackgroundLoad()
		{
			this.MyOnLoad();
		}

		private void MyOnLoad()
		{
			// OnLoadRan makes the setup run at most once, whether Load or BackgroundLoad arrives
			// first.
			if (this.OnLoadRan)
			{
				return;
			}
			this.OnLoadRan = true;

			ZalriRix.BusinessLogic.ProductEdition productEdition;

			// Redraw stays off for the whole setup and is turned back on near the end, after the
			// grid column and layout changes.
			Grid1.Redraw = false;
			productEdition = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition();

			// ApAc100 shows Frame_Total and PacificSoft shows Frame_Total_Canada. Other editions
			// leave both frames as designed.
			if (productEdition == ZalriRix.BusinessLogic.ProductEdition.ApAc100)
			{
				//AccPmAcSt
				this.Frame_Total.Visible = true;
				this.Frame_Total_Canada.Visible = false;
				this.Frame_Total_Canada.SendToBack();
			}
			else if (productEdition == ZalriRix.BusinessLogic.ProductEdition.PacificSoft)
			{
				//AccPmPsSt
				this.Frame_Total.Visible = false;
				this.Frame_Total_Canada.Visible = true;
				this.Frame_Total_Canada.BringToFront();
			}

		    // Six fixed status entries, each prefixed with its 1-based position in the list.
		    SubComb[1].Items.Add("1 - Bid");
			SubComb[1].Items.Add("2 - Refused");
			SubComb[1].Items.Add("3 - Contract");
			SubComb[1].Items.Add("4 - Current");
			SubComb[1].Items.Add("5 - Complete");
			SubComb[1].Items.Add("6 - Closed");
			// ThsFle must be set before Frm_Frm_Lod, _udfMan.Populate and later Dbs_Rcd_Cnt use
			// it. formBasicCaption keeps the designed title, which Resize uses to rebuild the
			// window text.
			ThsFle = "subcon";
			this.formBasicCaption = this.Text;
			ConfigureToolBar();

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            ImportantNotes.SetFonts();

			// Populate reads Text1[0] after Frm_Frm_Lod, so it sees whatever that call left in the
			// box.
			_udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			ZalriRix.MasterBuilder.UIManagement.FormManager.SetUDFDefaults(_udfMan);
			_udfMan.IsBoltedEntryScreen = ZalriRix.MasterBuilder.UIManagement.FormManager.IsDockingCustomFieldEntryScreen(_udfMan.UDFTable);

			// The connection is opened only to read the over-budget setting and is disposed by the
			// using block.
			using (NorveTor.SQL.Connection connection1 = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				_verifyOverBudget = ZalriRix.BusinessLogic.JobWarnings.VerifyOverBudgetOnSave(connection1, ZalriRix.BusinessLogic.JobWarnings.TransactionType.SubContract);
			}

			// The visible totals frame is placed directly above pnlOptionButtons, and the grid
			// ends 6 pixels above the frame. For example, with pnlOptionButtons.Top 500, frame
			// height 80 and Grid1.Top 100, the frame Top is 420 and the grid height is 314.
			if (this.Frame_Total.Visible)
			{
				//AccPmAcSt
				this.Frame_Total.Top = this.pnlOptionButtons.Top - this.Frame_Total.Height;
				this.Grid1.Height = this.Frame_Total.Top - this.Grid1.Top - 6;
			}
			else if (this.Frame_Total_Canada.Visible)
			{
				//PacificSoft

				this.Frame_Total_Canada.Top = this.pnlOptionButtons.Top - this.Frame_Total_Canada.Height;
				this.Grid1.Height = this.Frame_Total_Canada.Top - this.Grid1.Top - 6;
			}

			// Column 14 is given zero width unless gblnQAShowHiddenColumns is set.
			// Grid1_KeyDownEvent separately keeps clipboard selections out of this column.
			if (!GlobalConstants.gblnQAShowHiddenColumns)
			{
				Grid1.set_ColWidth(14, 0);
				Grid1.UserTag1 = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, Convert.ToString(14), "-1");
			}

			FrmSave = GlobalConstants.PmSave;
			mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
            // The invoice and change-order views, cut and delete all start disabled. Nothing in
            // this file enables them again.
            Btn_View[1].Enabled = false;
            Btn_View[2].Enabled = false;
			Mnu_Invoices.Enabled = false;
			Mnu_Changes.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
			// Supervisors keep the View menu with both history items disabled. All other users
			// lose the whole Mnu_View menu.
			if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				this.MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
			{
				// Users who are not supervisors also lose the over-subcontract warning option.
				this.Mnu_Options.DropDownItems.Remove(Mnu_SetOverSubcontractWarning);
			}


			// Handlers are added only after the menu removals, so removed menus get none.
			// Frm6_7_1_Closed removes them in the same loop form.
			foreach (ToolStripMenuItem item in this.MainMenu1.Items)
			{
				this.AddMenuItemHandlers(item);
			}

			Grid1.Redraw = true;
			// Changes is reset after setup. This clears any -1 that events such as
			// Check1_CheckStateChanged may have set while the form was loading.
			Changes = 0;
            StatusBar1.Items[1].Text = string.Empty;

			WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
		}

		private void Frm6_7_1_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			// Only user, shutdown and Task Manager closes ask about unsaved changes. Any other
			// close reason goes ahead without a prompt.
			switch (eventArgs.CloseReason)
			{
				case System.Windows.Forms.CloseReason.WindowsShutDown :
				case System.Windows.Forms.CloseReason.UserClosing :
				case System.Windows.Forms.CloseReason.TaskManagerClosing :
					// Frm_Ext_Msg is given IsRecordChanged(). A result of 2 cancels the close. A
					// result of 6 saves first and still cancels if the record remains changed
					// after Mnu_Save_Click. Any other result lets the form close.
					switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2 :
							eventArgs.Cancel = true;
							break;
						case 6 :
							Mnu_Save_Click(Mnu_Save, eventArgs);
							if (IsRecordChanged() != 0)
							{
								eventArgs.Cancel = true;
							}
							break;
					}
					break;
			}
		}

		private void Frm6_7_1_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Resize events raised while the designer code is building the form are ignored.
			if (isInitializingComponent)
			{
				return;
			}

			this.Grid1.Redraw = false;
			try
			{
				//Resizes the grid objects to the size of the window
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			}
			catch (Exception ex)
			{
				// Grd_Scrl runs inside a try block, so a failure is logged and Redraw is still
				// turned back on afterward.
				Sage.Diagnostics.Log.Exception(ex, "", "");
			}

			this.Grid1.Redraw = true;

			this.CompressTheForm();

			// When the form is maximized, a docked custom-fields window is closed and docking is
			// saved as false. Otherwise the window is moved to the form's right edge and its
			// height is trimmed to the form's height.
			this._udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;
			if (this._udfMan.IsBoltedEntryScreen)
			{
				if (this.WindowState == FormWindowState.Maximized)
				{
					if (this.customFields != null)
					{
						this.customFields.Close();
						this.customFields = null;
						this._udfMan.SaveDocking(false);
					}
				}
				else
				{
					//Set custom fields screen to reflect our new size
					if (this.customFields != null)
					{
						this.customFields.Left = this.Left + this.Width;
						this.customFields.Top = this.Top;
						if (this.customFields.Height > this.Height)
						{
							this.customFields.Height = this.Height;
						}
					}
				}
			}

			// The title is rebuilt from formBasicCaption on every resize, so it never builds on an
			// earlier shortened title.
			Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

		}

		/// <summary>
		/// columnOneSpace is how far the form is narrower than its design width, divided by 3, and
		/// it is subtracted from the header field widths. A form wider than the design gives a
		/// negative value, so those fields grow. For example, formDesignWidth 900 and Width 840
		/// give 20, so a 200-wide text box becomes 180.
		/// </summary>
		private void CompressTheForm()
		{
			int leftOverSpace = 0;
			int columnOneSpacePer = 3;
			int columnOneSpace = (formDesignWidth - Width) / columnOneSpacePer;
            int columnTwoSpacePer = 4;
			int columnThreeSpacePer = 3;
			int totalColumnSpacePer = columnTwoSpacePer + columnThreeSpacePer;

			//Calculate Label and Text Box sizes for the main portion of the form(above the grid)
			int columnTwoSpace = (Width - formDesignMinimumWidth) / totalColumnSpacePer;
			int columnThreeSpace = (Width - formDesignMinimumWidth) / totalColumnSpacePer;

			// Label growth is capped at maximumLabelExpansionAmount, and the excess goes to the
			// fields. For example, 700 extra pixels with a cap of 50 give 100 per share, so extra
			// = (100-50)*3 = 150, labels get 50 and fields get 100+150/4 = 137.
			if (columnThreeSpace > maximumLabelExpansionAmount)
			{
				//If we have more space than the minimum to what the form was designed at than we start to enlarge the labels
				//  subtract the amount that could make labels overgrow their maximum and put that at the text boxes so labels stay under their max as long as possible
				int extraSpace = (columnThreeSpace - maximumLabelExpansionAmount) * columnThreeSpacePer;
				columnThreeSpace = maximumLabelExpansionAmount;
				columnTwoSpace += extraSpace / columnTwoSpacePer;
				totalColumnSpacePer = columnTwoSpacePer;
			}
			else
			{
				//This just grabs the remainder of the division.  
				System.Math.DivRem(Width - formDesignMinimumWidth, totalColumnSpacePer, out leftOverSpace);
			}

			Text1[3].Width = textBoxDesignWidth - columnOneSpace;
            Text1[8].Width = textBoxDesignWidth - columnOneSpace;
            Text1[22].Width = textBoxDesignWidth - columnOneSpace;
            Text1[23].Width = textBoxDesignWidth - columnOneSpace;
            Text1[7].Width = textBoxDesignWidth - columnOneSpace;
            Text1[19].Width = textBoxDesignWidth - columnOneSpace;
            Text1[17].Width = textBoxDesignWidth - columnOneSpace;
            Text1[18].Width = textBoxDesignWidth - columnOneSpace;

            Text1[2].Width = smallTextBoxDesignWidth - columnOneSpace;
            Text1[4].Width = smallTextBoxDesignWidth - columnOneSpace;
            Text1[10].Width = smallTextBoxDesignWidth - columnOneSpace;
            Text1[13].Width = smallTextBoxDesignWidth - columnOneSpace;
            Text1[9].Width = smallTextBoxDesignWidth - columnOneSpace;
            Text1[6].Width = smallTextBoxDesignWidth - columnOneSpace;
            Text1[12].Width = smallTextBoxDesignWidth - columnOneSpace;

            SubComb[1].Width = mediumTextBoxDesignWidth - columnOneSpace;
            SubComb[2].Width = mediumTextBoxDesignWidth - columnOneSpace;
            Text1[5].Width = mediumTextBoxDesignWidth - columnOneSpace;
            Text1[1].Width = mediumTextBoxDesignWidth - columnOneSpace;
            Text1[27].Width = mediumTextBoxDesignWidth - columnOneSpace;

            //Position the controls to match the resized textboxes, with one space in between
            int nextSpaceHorizontalPosition = Text1[3].Left + Text1[3].Width + spaceBeforeColumnTwo;
            Text1[2].Left = nextSpaceHorizontalPosition;
            Text1[4].Left = nextSpaceHorizontalPosition;
            Text1[10].Left = nextSpaceHorizontalPosition;
            Text1[13].Left = nextSpaceHorizontalPosition;
            Text1[9].Left = nextSpaceHorizontalPosition;
            Text1[6].Left = nextSpaceHorizontalPosition;
            Text1[12].Left = nextSpaceHorizontalPosition;
            Check1[2].Left = nextSpaceHorizontalPosition + 1;

            //Position the controls to match the resized textboxes, with one space in between
            nextSpaceHorizontalPosition = Text1[2].Left + Text1[2].Width + spaceBeforeColumnThree;
            SubComb[1].Left = nextSpaceHorizontalPosition;
            SubComb[2].Left = nextSpaceHorizontalPosition;
            Text1[5].Left = nextSpaceHorizontalPosition;
            Text1[1].Left = nextSpaceHorizontalPosition;
            Text1[27].Left = nextSpaceHorizontalPosition;
            Check1[1].Left = nextSpaceHorizontalPosition + 1;
            Check1[3].Left = nextSpaceHorizontalPosition + 1;
            Cmb_Lst[2].Left = SubComb[2].Right + 1;

            //Calculate Text Box sizes for the Footer area (below the grid)
            int footerFieldSize = footerFieldMininumSize + columnTwoSpace;
            footerFieldSize += leftOverSpace >= 1 ? 1 : 0;
            Text1[15].Width = footerFieldSize;
            Text1[40].Width = footerFieldSize;


            var footerFieldSizeB = footerFieldMininumSize + columnTwoSpace;
            footerFieldSizeB += leftOverSpace >= 2 ? 1 : 0;
            Text1[11].Width = footerFieldSizeB;
            Text1[16].Width = footerFieldSizeB;
            Text1[41].Width = footerFieldSizeB;
            Text1[42].Width = footerFieldSizeB;
            Text1[43].Width = footerFieldSizeB;

            var footerFieldSizeC = footerFieldMininumSize + columnTwoSpace;
            footerFieldSizeC += leftOverSpace >= 3 ? 1 : 0;
            Text1[20].Width = footerFieldSizeC;
            Text1[21].Width = footerFieldSizeC;
            Text1[44].Width = footerFieldSizeC;
            Text1[45].Width = footerFieldSizeC;
            Text1[46].Width = footerFieldSizeC;


            var footerfieldSizeD = footerFieldMininumSize + columnTwoSpace;
            footerfieldSizeD += leftOverSpace >= 4 ? 1 : 0;
            Text1[14].Width = footerfieldSizeD;
            Text1[24].Width = footerfieldSizeD;
            Text1[47].Width = footerfieldSizeD;
            Text1[48].Width = footerfieldSizeD;
            Text1[49].Width = footerfieldSizeD;



            //Assign left side location for columns in footer based on screen width and new label and text blocks
            int lastMove = Text1[15].Left + Text1[15].Width + spaceBeforeSecondFooterColumn + columnThreeSpace;
            lastMove += leftOverSpace >= 5 ? 1 : 0;
            Text1[11].Left = lastMove;
            Text1[16].Left = lastMove;
            Text1[41].Left = lastMove;
            Text1[42].Left = lastMove;
            Text1[43].Left = lastMove;

            lastMove = Text1[11].Left + Text1[11].Width + spaceBeforeThirdFooterColumn + columnThreeSpace;
            lastMove += leftOverSpace >= 6 ? 1 : 0;
            Text1[20].Left = lastMove;
            Text1[21].Left = lastMove;
            Text1[44].Left = lastMove;
            Text1[45].Left = lastMove;
            Text1[46].Left = lastMove;

            lastMove = Text1[20].Left + Text1[20].Width + spaceBeforeLastFooterColumn + columnThreeSpace;
            //Extra check to see if the Large last Column is not as large as it should be 
            //  (Scenario; the form is resized too small as to force the last item to be smaller)
            if (Text1[14].Width < Text1[14].MaximumSize.Width || lastMove + Text1[14].Width > Grid1.Right - (int)(12 * GlobalConstants.dpiFactor))
            {
                lastMove = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Text1[14].Width;
            }
            Text1[14].Left = lastMove;
            Text1[24].Left = lastMove;
            Text1[47].Left = lastMove;
            Text1[48].Left = lastMove;
            Text1[49].Left = lastMove;

        }

		private void Frm6_7_1_Closed(System.Object eventSender, EventArgs eventArgs)
		{
			// Teardown undoes the load: menu handlers are removed, popup and _dropMan are
			// disposed, the window globals are cleared, the form is unloaded through Frm_Unl_Glb
			// and any custom-fields window is closed.
			foreach (ToolStripMenuItem item in this.MainMenu1.Items)
			{
				this.RemoveMenuItemHandlers(item);
			}
            popup.Dispose();
			this._dropMan.Dispose();

			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			OnlFrm = 0;

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}

		}

		private void Frm6_7_1_LocationChanged(System.Object eventSender, EventArgs eventArgs)
		{
			// Moves are ignored until the form has loaded. After that, only a visible docked
			// custom-fields window follows the form's right edge.
			if (!this.HasLoaded)
			{
				return;
			}
			if (this._udfMan.IsBoltedEntryScreen)
			{
				if (this.customFields != null && this.customFields.Visible)
				{
					//Set custom fields screen to reflect our new position
					this.customFields.Left = this.Left + this.Width;
					this.customFields.Top = this.Top;
				}
			}
		}

		private void Grid1_ColumnHeaderDblClick(object eventSender, System.EventArgs eventArgs)
		{
			// sortedEditableGridWithLineNum is passed by reference so Grd_Srt can update it. The
			// multi-selection is cleared and the current cells repainted after sorting.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(System.Object eventSender, EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dbc(Grid1, Text2);
		}

		private void Grid1_EnterCell(System.Object eventSender, EventArgs eventArgs)
		{
			// EntDta holds the cell text as it was when entered. Grid1_LeaveCell compares against
			// it to decide whether totals need recalculating.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_ColResize(System.Object eventSender, EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// popup and TextPop are passed by reference, so Grd_Mse_Dwn can replace them. The
			// popup is disposed when the form closes.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref this.TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			// The status bar shows the sum of the selected cells, and Grid1_RowColChange refreshes
			// the same text.
			StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		private void Grid1_Enter(System.Object eventSender, EventArgs eventArgs)
		{
			// Entering the grid clears WndSql before Grd_Gfc runs.
			GlobalConstants.WndSql = "";
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int keyCode;
			int rowIdColumn;
			string columnDataField;
			int tmpInt = 0;
			bool bolBlankBilled;
			bool bolCopy;
			bool bolPasteBilled;
			int keyCodeCombined, shiftState;

			// F12 on a cell with history finds the row's id in the last column and the current
			// column's data field. Only entries matching both are shown, and the key is handled
			// even if none are found.
			if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				rowIdColumn = Grid1.Cols - 1;
				columnDataField = ZalriRix.MasterBuilder.UIManagement.GridManager.GetFieldOfColumnNumber(this.Grid1, this.Grid1.Col);
				var fieldHistory = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);
				if (fieldHistory.Count > 0)
				{
					ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(fieldHistory, fieldHistory[0].DataField, "Row", Grid1.Row.ToString(), this);
				}
				eventArgs.Handled = true;
				return;
			}

			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
			// figure out if the user is deleting or making a clipboard operation
			// so we can make sure if they are trying to change Billed rows we let them see if that is ok first.
			bolBlankBilled = false;
			bolCopy = false;
			bolPasteBilled = false;
			keyCode = (int)eventArgs.KeyCode;
			// KeyData keeps the modifier keys above bit 16, so dividing by 65536 gives them as a
			// number: Shift 1, Control 2, Alt 4. For example, Ctrl+X is 131160, and 131160/65536 =
			// 2. A value of exactly 2 therefore means Control alone, while Ctrl+Shift gives 3.
			shiftState = (int)eventArgs.KeyData / 65536;
			keyCodeCombined = keyCode;
			// Delete with any modifiers, or Ctrl+X, counts as blanking cells. Ctrl+C is a copy and
			// Ctrl+V is a paste.
			if (keyCodeCombined == (int)Keys.Delete || (shiftState == 2 && keyCodeCombined == (int)Keys.X))
			{
				bolBlankBilled = true;
			}
			else if (shiftState == 2)
			{
				// Using Control Key
				if (keyCodeCombined == (int)Keys.C)
				{
					// Using Control C which is a copy function
					bolCopy = true;
				}
				else if (keyCodeCombined == (int)Keys.V)
				{
					// Using Control V which is a paste function
					bolPasteBilled = true;
				}
			}

			//Check if it is a clipboard operation
			if (bolBlankBilled | bolCopy)
			{
				// Warn before the deletion (or cut) of lines that were already billed or changed.
				if (bolBlankBilled && WarnedOnBilledOrChangedLines())
				{
					return;
				}

				//Only if the selected range goes into the hidden area during the clipboard operation - let's reset that col just in case
				if (Convert.ToInt32(Grid1.ColSel) > Convert.ToInt32(Grid1.Col))
				{
					if (Convert.ToInt32(Grid1.ColSel) > 13)
					{
						Grid1.ColSel = 13;
					}
				}
			}

			// Grd_Dwn may update Changes through its reference parameter. The job and phase are
			// resolved through FindJobAndPhase for each key.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref tmpInt, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], ZalriRix.MasterBuilder.UIManagement.FormManager.FindJobAndPhase(this, Text2));
            if (IsShowingSecurity)
            {
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Grid1);
            }
            // Totals are recalculated after a delete, cut or paste, but not after a copy.
            if (bolBlankBilled | bolPasteBilled)
			{
				Clc_Ttl();
			}
		}

		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii;

			KeyAscii = (int)eventArgs.KeyChar;
			// The character code is passed to Grd_Prs together with the grid, the edit box Text2
			// and Changes by reference.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);

		}

		private void Grid1_LeaveCell(System.Object eventSender, EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(Grid1);
			// The comparison runs only while Redraw is on, so cell changes made while drawing is
			// suspended do not trigger Clc_Ttl.
			if (Grid1.Redraw)
			{
				if (EntDta != Convert.ToString(Grid1.CtlText))
				{
					Clc_Ttl();
				}

				EntDta = Grid1.CtlText;
			}
		}

		private void Grid1_Leave(System.Object eventSender, EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_RowColChange(System.Object eventSender, EventArgs eventArgs)
		{
			// Grd_Chg is told whether Text1[0] is enabled. Default values are then offered only
			// while Redraw is on and the target cell is empty.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);

			string defaultMacro = string.Empty;
			if (Grid1.Redraw)
			{
                StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
				int column = Grid1.Col;
				switch (column)
				{
					case 1 :
						//description
						if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 1) == "")
						{
							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, Text1[7].Text);
						}
						break;
					case 2 : 
						//cost code
						if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 2) == "" && VndCstCde != "")
						{
                            using (NorveTor.SQL.Connection connection1 = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, VndCstCde + " - " + ZalriRix.DataAccess.MiddleMan.GetField(connection1, "cstcde", "cdenme", VndCstCde, "recnum"));
                            }
                        }
						break;
					case 3 : 
						// type
						if (Grid1.Row == 1 & Grid1.get_TextMatrix(Grid1.Row, 3) == "")
						{
							// On row 1, an empty type defaults to "4 - Subcontract".
							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, "4 - Subcontract");
						}
						break;
					case 7 : 
						// G.S.T
						if (Grid1.get_TextMatrix(Grid1.Row, 7) == "" && ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.PacificSoft)
						{
							if (gstRate > (decimal)0.0)
							{
								defaultMacro = "Yes";
							}
							else
							{
								defaultMacro = "No";
							}

							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, defaultMacro);
						}

						break;
					case 8 : 
						// P.S.T
						if (Grid1.get_TextMatrix(Grid1.Row, 8) == "" && ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.PacificSoft)
						{
							if (pstRate > (decimal)0.0)
							{
								defaultMacro = "Yes";
							}
							else
							{
								defaultMacro = "No";
							}

							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, defaultMacro);
						}

						break;
					case 9 : 
						// H.S.T
						if (Grid1.get_TextMatrix(Grid1.Row, 9) == "" && ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.PacificSoft)
						{
							if (hstRate > (decimal)0.0)
							{
								defaultMacro = "Yes";
							}
							else
							{
								defaultMacro = "No";
							}

							ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(2, Text2, Grid1, defaultMacro);
						}

						break;
					case 4 :
					case 5 :
					case 6 : 
						break;
				}
			}
		}

		public void Mnu_Changes_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// The menu routes through Btn_View[2], so it gets the same security Tag check and
			// Frm_Vld_Rcd validation as the button.
			Btn_View_Click(Btn_View[2], eventArgs);
		}

		public void mnu_Context_Click(System.Object eventSender, EventArgs eventArgs)
		{
            // The help manager is created for the current edition and disposed right after the
            // topic is shown.
            using (ZalriRix.HelpViewer.HelpManager helpMgr = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpMgr.ShowHelp(HelpContextID);
            }
        }

		public void Mnu_Copy_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// A fresh UDFManager receives a new UDFObject for each custom field, built from its
			// field name, order, value and check-box flag, instead of sharing _udfMan's objects.
			CpyTxt = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);
			_copyUDMan = new ZalriRix.MasterBuilder.UIManagement.UDFManager();
			foreach (ZalriRix.MasterBuilder.UIManagement.UDFObject item in _udfMan.UDFData)
			{
				ZalriRix.MasterBuilder.UIManagement.UDFObject objUDF = new ZalriRix.MasterBuilder.UIManagement.UDFObject(item.TableDotField, item.DisplayOrder, item.Value, item.IsCheckbox);
				_copyUDMan.UDFData.Add(objUDF);
			}
		}

        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
			using (NorveTor.SQL.Connection connection1 = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int intRecordCount = 0;

				// Counts the records of ThsFle through Dbs_Rcd_Cnt and reports the total in a
				// message box, for example "12 records found."
				intRecordCount = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Rcd_Cnt(connection1, ThsFle);

				MBMessageBox.mbMsgBox(intRecordCount.ToString() + " records found.");
			}
		}
	}
}
