/*
 * Lists purchase orders in a grid so the user can mark rows and then either issue them under a
 * batch number, stamping today's date and the batch, or retract them, clearing both. The mode
 * comes from whether the caption contains "ISSUE". Shown writes "Issue" or "Retract" into the
 * column-1 header, and that header text is both the mark copied into selected rows and the value
 * Update_PO tests. Rows are loaded by Populate_Grid from the field list kept in Grid1.Tag,
 * filtered either by IssueQuery or by the batch number in Text2. Save then updates each marked
 * row's record and keeps the default Frm6_6_1 instance in step when it shows the same record.
 */
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Dynamic;
	using System.Reflection;
	using System.Windows.Forms;

	using ZalriRix.HelpViewer;
	using UserMessages;
	using Messaging;
	using VELNENIX_DataAccess = ZalriRix.DataAccess;
	using Reporting;
	using UIManagement;
	using CodePort.Controls;
	using DateUtilities;
	using NumberUtilities;
	using StringUtilities;
	using DataAccess;
	using NorveTor.SQL;

	internal partial class IssuePurchaseOrders : VbxForm
	{
		/// <summary>
		/// 0 until the first Shown completes, then -1; while nonzero, Shown skips opening the
		/// selection form and skips auto-loading a retract batch. Closed puts it back to 0.
		/// </summary>
		private int SkipLocal;
		private bool TextPop;
		/// <summary>
		/// Appended directly after "Select &lt;fields&gt;", so it must begin with its own " from
		/// ..." clause; it is cleared after each use so the same query is not loaded twice.
		/// </summary>
		public string IssueQuery = string.Empty;
		/// <summary>
		/// Caption as designed, captured in Load before GetDynamicWindowTitle starts rewriting Text
		/// on Shown and Resize.
		/// </summary>
		string formBasicCaption = string.Empty;
		/// <summary>
		/// Select and Deselect buttons, handed to Grd_Lfc when the grid loses focus.
		/// </summary>
		List<Control> otherGridControls = new List<Control>();

		/// <summary>
		/// When the DefInstance getter constructs the form, m_InitializingDefInstance is true and
		/// this instance becomes the default; otherwise it becomes the default only if this type
		/// declares the entry point. Any exception from that check is logged rather than thrown.
		/// </summary>
		public IssuePurchaseOrders()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
					m_vb6FormDefInstance = this;
				else
				{
					try
					{
						// For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
							m_vb6FormDefInstance = this;
					}
					catch (Exception ex)
					{
						Sage.Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// The control-array fillers must run after InitializeComponent, because they copy the
			// buttons it creates; run earlier, they would store nulls.
			InitializeMnu_Pop();
			InitializeCmdBtn();
			InitializeBtn_Gtx();
			InitializeBtn_View();
		}

		/// <summary>
		/// Keeps only save, its separator and print, then attaches Btn_Cmd_Click to the
		/// ToolStripButtons only, so the separator gets no handler.
		/// </summary>
		private void ConfigureToolBar()
		{
			// Remove unwanted toolbar buttons.
			this.mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnSave", "btnSaveSeparator", "btnPrint" });

			// Wireup the event handlers for the buttons remaining on the toolbar.
			foreach (ToolStripItem item in this.mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
					item.Click += new EventHandler(this.Btn_Cmd_Click);
			}
		}

		/// <summary>
		/// Focus moves to the grid first, then the button's Name selects the matching menu handler;
		/// any other name does nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(this.Grid1);
			switch ((eventSender as ToolStripButton).Name)
			{
				case "btnSave":
					Mnu_Save_Click(this.Mnu_Save, eventArgs);
					break;
				case "btnPrint":
					Mnu_Print_Click(this.Mnu_Print, eventArgs);
					break;
			}
		}

		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Btn_View slot 1 is never filled, so the wired buttons give indexes 0, 2 and 3.
			int Index = Array.IndexOf(this.Btn_View, eventSender);

			switch (Index)
			{
				case 0:	//Select
					mnu_SelectPO_Click(this.Mnu_SelectPO, eventArgs);
					break;
				case 2: //Go to PO.
					Mnu_DrillDown_Click(this.Mnu_DrillDown, eventArgs);
					break;
				case 3: //Retract.
					Display_POs_Retract();
					break;
			}
			Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = false;
			Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = true;
		}

		/// <summary>
		/// Sender index 0 marks rows and index 1 clears them. A single-row selection acts on that
		/// row and moves the cursor down one row unless it is on the last row, so repeated clicks
		/// walk down the list.
		/// </summary>
		private void CmdBtn_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Start_Row = 0;
			int End_Row = 0;
			int I_Row = 0;

			if (Grid1.Row == Grid1.RowSel)
			{
				I_Row = Grid1.Row;
				SetGridCell(Array.IndexOf(this.CmdBtn, eventSender), I_Row);
				if (Grid1.Row < Grid1.Rows - 1)
				{
					Grid1.Row += 1;
				}

				Grid1.MakeCellVisible();
			}
			else
			{
				Start_Row = Grid1.Row;
				End_Row = Grid1.RowSel;
				// A selection dragged upward leaves Row above RowSel, for example Row 7 and RowSel
				// 3; swapping makes the loop run 3..7.
				if (Start_Row > End_Row)
				{
					ZalriRix.NumberUtilities.MBNumber.Swp_Num_Int(ref Start_Row, ref End_Row);
				}

				for (I_Row = Start_Row; I_Row <= End_Row; I_Row++)
				{
					SetGridCell(Array.IndexOf(this.CmdBtn, eventSender), I_Row);
				}
				Grid1.Row = Grid1.RowSel;
			}

			Dsp_Ttl();
			FormManager.Frm_Set_Fcs(Grid1);
		}

		/// <summary>
		/// The mark is a copy of the column-1 header text, so any non-empty column-1 cell counts as
		/// selected in Dsp_Ttl and Mnu_Save_Click.
		/// </summary>
		private void SetGridCell(int Index, int Row)
		{
			if (Index == 0)
			{
				Grid1.set_TextMatrix(Row, 1, Grid1.get_TextMatrix(0, 1));
			}
			else
			{
				Grid1.set_TextMatrix(Row, 1, "");
			}
		}
		
		private void IssuePurchaseOrders_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A SkipActivate of -1 is consumed by resetting it to 0; no other activation work is
			// done.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}

		private void IssuePurchaseOrders_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			int WndIdx = 0;

			// The leading comma lets Substring(1) drop it when building the SELECT. Populate_Grid
			// writes field k into column k+1, so recnum lands in column 2 and pchttl in column 9.
			// This replaces the designer's Tag value.
			Grid1.Tag = ",pchord.recnum,pchord.ordnum,pchord.orddte,pchord.vndnum,pchord.jobnum,pchord.phsnum,pchord.tsknum,pchord.pchttl,pchord.dscrpt";
			WndIdx = 0;

			formBasicCaption = this.Text;
			ConfigureToolBar();

			otherGridControls = new List<Control> { _CmdBtn_0, _CmdBtn_1 };

			FormManager.Frm_Frm_Lod(ref WndIdx, "pchord", this, false);
			
			// Adjust Selected column width for screen resolution.
			Grid1.set_ColWidth(1, (int)(56 * GlobalConstants.dpiFactor));
			StatusBar1.Items[1].Text = string.Empty;

			// Add handlers for screen key presses onto each menu item.
			foreach (ToolStripMenuItem item in this.MainMenu1.Items)
				AddMenuItemHandlers(item);
		}

		private void IssuePurchaseOrders_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Redraw is switched off while the lookup controls are repositioned; the catch only
			// logs, so Redraw is always turned back on.
			Grid1.Redraw = false;

			try
			{
				GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text3);
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
			}

			Grid1.Redraw = true;
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void IssuePurchaseOrders_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Disposes the grid's context menu. Resetting SkipLocal lets a reused instance
			// auto-load again on its next Shown.
			popup.Dispose();
			SkipLocal = 0;
			FormManager.Frm_Unl_Glb(this);
		}
		
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.WndSql = "";
			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_Leave(object sender, EventArgs e)
		{
			GridManager.Grd_Lfc(Grid1, Text3, Btn_Gtx[1], otherGridControls);
		}

		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool refreshNeeded = false;
			// The refresh flag returned by the sort is not read; the multi-cell selection is
			// cleared because the sort moves row contents.
			GridManager.Grd_Srt(Grid1, false, ref refreshNeeded);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Col = Grid1.Col;
			// Column 1 toggles the row's mark and refreshes the total; any other column opens the
			// purchase order.
			if (Col == 1)
			{
				if (Grid1.get_TextMatrix(Grid1.Row, Grid1.Col).Length > 0)
				{
					Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, "");
				}
				else
				{
					Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, Grid1.get_TextMatrix(0, Grid1.Col));
				}
				Dsp_Ttl();
			}
			else
			{
				Mnu_DrillDown_Click(Mnu_DrillDown, eventArgs);
			}
		}

		private void Grid1_KeyPressEvent(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			// Enter in column 1 is swallowed by zeroing KeyChar, toggles the mark like a
			// double-click, then advances one row unless on the last row.
			if ((Grid1.Col == 1) && (eventArgs.KeyChar == 13))
			{
				eventArgs.KeyChar = (Char)0;
				EventArgs tempArgs = new EventArgs();
				Grid1_DblClick(Grid1, tempArgs);
				if (Grid1.Row < Grid1.Rows - 1)
				{
					Grid1.Row += 1;
				}
			}
		}

		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text3);
		}
	
		private void Grid1_MouseDownEvent(System.Object eventSender, MouseEventArgs eventArgs)
		{
			// The context menu is passed by reference along with TextPop, which Mnu_Pop_Click
			// later reads.
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text3, this, "20,21,22", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_Scroll(System.Object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text3);
		}
	
		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // HelpContextID is set in Shown to 6152 for issue mode or 6151 for retract mode.
            using (HelpManager oHelp = new HelpManager(HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                oHelp.ShowHelp(HelpContextID);
            }
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Close();
		}

		/// <summary>
		/// Acts only on a single-row selection and silently does nothing for a range. Column 2
		/// holds recnum; a value of 0 or non-numeric text means no record. If recnum matches
		/// Text1[0] on the Frm6_6_1 default instance, a message is shown; otherwise "PO_ISSUE", a
		/// tab and the recnum go into DlgDrl before the pchord table window is shown.
		/// </summary>
		public void Mnu_DrillDown_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Grid1.Row == Grid1.RowSel)
			{
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2)) > 0)
				{
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2)) != ZalriRix.StringUtilities.MBString.Str_Num_Val(Frm6_6_1.DefInstance.Text1[0].Text))
					{
						GlobalConstants.DlgDrl = "PO_ISSUE" + "\t" + Grid1.get_TextMatrix(Grid1.Row, 2);
						FormManager.Frm_Shw_Tbl("pchord");
					}
					else
					{
						MBMessageBox.mbMsgBox("This purchase order is already being displayed.");
					}
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to locate matching record in Purchase Order table.");
				}
			}
		}

		public void Mnu_NoIssue_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Passes the CmdBtn element itself so Array.IndexOf in CmdBtn_Click resolves to index
			// 1.
			CmdBtn_Click(CmdBtn[1], eventArgs);
		}

		public void Mnu_Issue_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Passes CmdBtn[0] so CmdBtn_Click takes the marking branch.
			CmdBtn_Click(CmdBtn[0], eventArgs);
		}

		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Refresh();
			int Pop = 0;
			// The only Mnu_Pop entry resolves to index 0.
			GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Pop, Text3, Btn_Gtx[1]);
			GridManager.Grd_Pop_Fcs(TextPop, Text3, Grid1);
		}

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The report title is the caption, a "~" and the batch number; the remaining settings
			// reach the report form only through these globals.
			GlobalConstants.DlgTtl = this.Text + "~ Batch Number " + Text2.Text;

			var printer = new GridPrintIntializer();
			printer.Init_GridPrinting(Grid1);
			GlobalConstants.GridData = printer.GridData;
			GlobalConstants.RptMn1 = 0;
			GlobalConstants.RptMn2 = 1;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, 1);
		}

		/// <summary>
		/// Each marked row is updated in its own transaction, so when one fails the loop stops with
		/// earlier rows already committed and the grid left as it was. On success the grid is
		/// cleared and Text2 gets the next batch number in issue mode, or is blanked in retract
		/// mode.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string Msg = string.Empty;
			bool Issue_FL = false;

			// A true result from the security check ends the save before any prompt.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave))
			{
				return;
			}

			//Build message.
			if (this.Text.ToUpper().IndexOf("ISSUE") >= 0)
			{
				Msg = "Issuing this batch will assign today's date as the issued date and " + Text2.Text + " as the batch number for the selected records.";
				Issue_FL = true;
			}
			else
			{
				Msg = "Retracting this batch will clear the issued date and the batch number from the selected records.";
				Issue_FL = false;
			}

			Msg = Msg + "\n\nDo you want to continue?";
			if (MBMessageBox.mbMsgBox(Msg, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				this.Cursor = Cursors.WaitCursor;

				for (int i = 1; i <= Grid1.Rows - 1; i++)
				{
					if (Grid1.get_TextMatrix(i, 1).Length > 0)
					{
						if (!Update_PO(Grid1.get_TextMatrix(i, 2)))
						{
							this.Cursor = Cursors.Default;
							return;
						}
						// When the open Frm6_6_1 record is one just updated, its fields 36 and 37
						// get the new date and batch, or blanks, and are copied into fields 41 and
						// 45.
						if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 2)) == ZalriRix.StringUtilities.MBString.Str_Num_Val(Frm6_6_1.DefInstance.Text1[0].Text))
						{
							if (Issue_FL)
							{
								Frm6_6_1.DefInstance.Text1[36].Text = ZalriRix.DateUtilities.MBDate.CurDte();
								Frm6_6_1.DefInstance.Text1[37].Text = Text2.Text;
							}
							else
							{
								Frm6_6_1.DefInstance.Text1[36].Text = "";
								Frm6_6_1.DefInstance.Text1[37].Text = "";
							}
							Frm6_6_1.DefInstance.Text1[41].Text = Frm6_6_1.DefInstance.Text1[36].Text;
							Frm6_6_1.DefInstance.Text1[45].Text = Frm6_6_1.DefInstance.Text1[37].Text;
						}
					}
				}

				this.Cursor = Cursors.Default;
				GridManager.Clr_Grd(Grid1);
				Grid1.MakeCellVisible();
				if (Issue_FL)
				{
					using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Text2.Text = VELNENIX_DataAccess.MiddleMan.GetNextField(connection, "pchord.issbch");
					}
				}
				else
				{
					Text2.Text = "";
				}
				txt_Total.Text = "";
			}
		}

		public void mnu_SelectPO_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// After the selection form returns, a non-empty IssueQuery loads the grid and is then
			// cleared.
			FormManager.Frm_Shw_Frm(PurchaseOrderSelection.DefInstance, 1);
			if (IssueQuery.Length > 0)
			{
				Display_POs_Issue();
				IssueQuery = "";
			}
		}

		private void Display_POs_Issue()
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Populate_Grid(connection, "Select " + Grid1.Tag.ToString().Substring(1) + IssueQuery);
			}
		}

		private void Display_POs_Retract()
		{
			// A non-numeric or zero batch is rejected. InvariantCulture keeps '.' as the decimal
			// separator, so batch 12 gives "... where pchord.issbch = 12".
			decimal batchNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text2.Text);
			if (batchNumber > 0)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Populate_Grid(connection, "Select " + Grid1.Tag.ToString().Substring(1) + " from pchord where pchord.issbch = " + batchNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("Unable to continue. You need to enter a batch number.");
				FormManager.Frm_Set_Fcs(Text2);
			}
		}

		private void Dsp_Ttl()
		{
			// Sums column 9, pchttl, over marked rows only; marked rows of 100 and 250.50 give
			// 350.50, formatted by Str_Fmt_Cur.
			decimal Total = new decimal(0);
			for (int i = 1; i <= Grid1.Rows - 1; i++)
			{
				if (Grid1.get_TextMatrix(i, 1).Length > 0)
					Total += StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 9));
			}
			txt_Total.Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Total);
		}

		private Boolean Update_PO(string PO_Number)
		{
			Boolean Flag = true;
			string Value_List, Field_List;

			// Field and value lists are tab-separated and pair by position; in retract mode the
			// value list "\t" supplies two empty values, clearing both fields.
			Field_List = "issdat" + "\t" + "issbch";

			// Trimmed, upper-cased header text, so "Issue" selects the issuing values. The record
			// is matched on recnum.
			if (Grid1.get_TextMatrix(0, 1).Trim().ToUpper() == "ISSUE")
			{
				Value_List = ZalriRix.DateUtilities.MBDate.CurDte() + "\t" + Text2.Text;
			}
			else
			{
				Value_List = "\t";
			}

			using (Connection myConnection = VELNENIX_DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// Use a transaction to update the PO so the updates are coordinated.
					using (NorveTor.SQL.Transaction transaction = myConnection.BeginTransaction())
					{
						VELNENIX_DataAccess.MiddleMan.IsUpdatedField(transaction, "pchord", Field_List, Value_List, PO_Number, "recnum", false);
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					Flag = false;
				}
			}
			return Flag;
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			Text2.SelectionStart = 0;
			Text2.SelectionLength = Text2.Text.Length;
		}
		
		private void Text2_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyCode = eventArgs.KeyChar;
			int Shift = 0;
			// Frm_Txt_Lng may rewrite the key; a returned 0 marks the key as rejected.
			FormManager.Frm_Txt_Lng(ref (Shift), ref (KeyCode), Text2);

			if (KeyCode == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyCode);
		}

		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Lfc(Text2);
		}
		
		/// <summary>
		/// Clears the grid and total, then counts the commas in Tag (9 fields). Fld_Arr is read
		/// from index 1, and field i goes into column i+1. Each loaded row starts marked with the
		/// header text.
		/// </summary>
		private void Populate_Grid(Connection connection, string SqlQry)
		{
			int Row = 0;

			GridManager.Clr_Grd(Grid1);
			txt_Total.Text = "";

			int Fld_Cnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Convert.ToString(Grid1.Tag), ",");
			string[] Fld_Arr = new string[Fld_Cnt + 1];
			RowData rows = connection.ReadData(SqlQry);
			List<string> AllData = rows.GetFieldData();
			if (AllData.Count > 0)
			{
				foreach (string FieldData_Row in AllData)
				{
					Fld_Arr = ZalriRix.StringUtilities.MBString.ConvertToStringArray(FieldData_Row);

					Row++;
					// When the row about to be written is the grid's last row, a row is added
					// first, so a blank row always remains below the data.
					if (Row == Grid1.Rows - 1)
					{
						Grid1.Rows++;
					}
					Grid1.set_TextMatrix(Row, 1, Grid1.get_TextMatrix(0, 1));
					for (int i = 1; i <= Fld_Cnt; i++)
					{
						Grid1.set_TextMatrix(Row, i + 1, Fld_Arr[i]);
						switch (i)
						{
							// Vendor, job and task numbers above 0 get their names appended from
							// lookups, as in "12 - name".
							case 4:
								if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Fld_Arr[i]) > 0)
								{
									Grid1.set_TextMatrix(Row, i + 1, Grid1.get_TextMatrix(Row, i + 1) + " - " + VELNENIX_DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", Fld_Arr[i], "recnum"));
								}
								break;
							case 5:
								if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Fld_Arr[i]) > 0)
								{
									Grid1.set_TextMatrix(Row, i + 1, Grid1.get_TextMatrix(Row, i + 1) + " - " + VELNENIX_DataAccess.MiddleMan.GetField(connection, "actrec", "jobnme", Fld_Arr[i], "recnum"));
								}
								break;
							// Phase 0 shows "0 - None"; any other phase name is looked up by phase
							// number together with the job number in Fld_Arr[5].
							case 6:
								if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Fld_Arr[i]) == 0)
								{
									Grid1.set_TextMatrix(Row, i + 1, "0 - None");
									break;
								}
								else
								{
									Dictionary<string, string> psWhere = new Dictionary<string, string>();
									psWhere.Add("phsnum", Fld_Arr[i]);
									psWhere.Add("recnum", Fld_Arr[5]);
									Grid1.set_TextMatrix(Row, i + 1, Grid1.get_TextMatrix(Row, i + 1) + " - " + VELNENIX_DataAccess.MiddleMan.GetField(connection, "jobphs", "phsnme", psWhere));
								}
								break;
							case 7:
								if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Fld_Arr[i]) > 0)
								{
									Grid1.set_TextMatrix(Row, i + 1, Grid1.get_TextMatrix(Row, i + 1) + " - " + VELNENIX_DataAccess.MiddleMan.GetField(connection, "schtsk", "tsknme", Fld_Arr[i], "recnum"));
								}
								break;
						}
					}
				}
				// The total is recomputed after loading because every new row starts out marked.
				Dsp_Ttl();
				GridManager.Grd_Ren(Grid1, 1);
				GridManager.Grd_Sze(Grid1, 0, 0);
				Grid1.TopRow = 1;
				Grid1.Col = 1;
				FormManager.Frm_Set_Fcs(Grid1);
			}
			else
			{
				// An empty result leaves the grid cleared and sends focus back to the batch field.
				MBMessageBox.mbMsgBox("No records found.");
				FormManager.Frm_Set_Fcs(Text2);
			}
		}

		private void IssuePurchaseOrders_Shown(object sender, EventArgs eventArgs)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
			// Issue mode hides Display Orders, shows Selection and takes the next batch number. A
			// pending IssueQuery is loaded; otherwise only the first Shown opens the selection
			// form.
			if (this.Text.ToUpper().IndexOf("ISSUE") >= 0)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Btn_View[3].Visible = false;
					Btn_View[0].Visible = true;
					Text2.Text = VELNENIX_DataAccess.MiddleMan.GetNextField(connection, "pchord.issbch");
					Text2.BackColor = BackColor;
					Grid1.set_TextMatrix(0, 1, "Issue");
					HelpContextID = 6152;
					if (IssueQuery.Length > 0)
					{
						Display_POs_Issue();
						IssueQuery = "";
					}
					else
					{
						if (SkipLocal == 0)
						{
							mnu_SelectPO_Click(Mnu_SelectPO, eventArgs);
						}
					}
				}
			}
			else
			{
				// Retract mode leaves Text2 editable and auto-loads the batch only on the first
				// Shown and only when Text2 already holds a number above 0.
				Mnu_SelectPO.Visible = false;
				Btn_View[3].Visible = true;
				Btn_View[0].Visible = false;
				Text2.BackColor = SystemColors.Window;
				Text2.ReadOnly = false;
				Grid1.set_TextMatrix(0, 1, "Retract");
				HelpContextID = 6151;
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text2.Text) > 0)
				{
					if (SkipLocal == 0)
					{
						Display_POs_Retract();
					}
				}
				else
				{
					FormManager.Frm_Set_Fcs(Text2);
				}
			}
			SkipLocal = -1;
		}

		private void Grid1_RowColChange(object Sender, System.EventArgs e)
		{
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
			string Hld_Str = Grid1.Tag.ToString();
			// Points the hidden grid text box at the Tag field entry for the current column.
			Text3.DataField = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(Grid1.Col, ref Hld_Str, ",");
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);		
		}

		private void Text3_Leave(object sender, EventArgs e)
		{
			GridManager.Grt_Lfc(Text3, Grid1, Btn_Gtx[1]);
		}

		#region menu shortcuts and secured items

		/// <summary>
		/// Walks the menu recursively; a dropdown holding any leaf with a Tag gets the F7 handler.
		/// Removing before adding keeps one subscription when several tagged leaves share a
		/// dropdown.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				var tsi = menuItem.DropDownItems[i];
				if (tsi is ToolStripSeparator)
					continue;
				if (!(tsi is ToolStripMenuItem))
					continue;

				if ((tsi as ToolStripMenuItem).DropDownItems.Count > 0)
					AddMenuItemHandlers(tsi as ToolStripMenuItem);
				else if (tsi.Tag != null)
				{
					menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
					menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				var tsi = menuItem.DropDownItems[i];
				if (tsi is ToolStripSeparator)
					continue;
				if (!(tsi is ToolStripMenuItem))
					continue;

				if ((tsi as ToolStripMenuItem).DropDownItems.Count > 0)
					RemoveMenuItemHandlers(tsi as ToolStripMenuItem);
				else if (tsi.Tag != null)
					menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			// Only F7 acts, passing the whole dropdown to SetOptionSecurity.
			if (e.KeyCode != Keys.F7)	// edit security
				return;

			ToolStripDropDownMenu thisMenu = sender as ToolStripDropDownMenu;
			FormManager.SetOptionSecurity(thisMenu);
		}

		#endregion

		#region Upgrade Support
		#region Default Instance

		private static IssuePurchaseOrders m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static IssuePurchaseOrders DefInstance
		{
			get
			{
				// Rebuilt when missing or disposed; the flag makes the constructor adopt the new
				// instance as the default.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new IssuePurchaseOrders();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		#endregion
		#region Arrays
		/// <summary>
		/// Sized so each index matches the control's name suffix; Btn_Gtx[0] and Btn_View[1] are
		/// never filled.
		/// </summary>
		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_View = new Button[4];
		public Button[] CmdBtn = new Button[2];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		#endregion
		#region Hashtables
		#endregion

		/// <summary>
		/// Passed by reference to Grd_Mse_Dwn and disposed in Closed.
		/// </summary>
		ContextMenuStrip popup = new ContextMenuStrip();

		#endregion
	}
}
