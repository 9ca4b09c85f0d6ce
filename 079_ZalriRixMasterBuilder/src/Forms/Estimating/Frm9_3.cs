/*
 * Clears the estimating form for a new record and recalculates its costing. Clc_Rte first runs
 * Clc_Ttl, which prices every line of Grid1, writes category subtotals into Text1[51..59] and a
 * grand total into Text1[31]; it then copies those subtotals into Grid2, applies markups, writes
 * summary rows 15 to 18, and finishes with Clc_Pft for the profit and margin columns. When the
 * formula menu item is checked, Clc_Ttl sends a header formula and each line's formula through
 * Clc_Frm, which parses comma-separated assignments and stores named values with
 * AddNewAbbreviation. The Abv, AbvAmt and AbvOtl fields form the shared abbreviation table that
 * Clc_Ttl resets at its start. New_Rcd offers to save unsaved changes, then releases the held
 * reservation and resets arrays, grids, history and custom fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using NorveTor.Database;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		#region "Upgrade Support"
		private bool TextPop;
		private int OnlFrm;
		private int LstFcs;
		private int Changes;
		private decimal PrvRcd;
		private int LabFnd;
		private string[] MrkFld = new string[16];
		private string[] CstFld = new string[15];
		private string[] SelFld = new string[15];
		private decimal[] MrkRte = new decimal[16];
		private decimal[] CstTtl = new decimal[16];
		/// <summary>
		/// Parallel abbreviation table filled through Clc_Frm: Abv holds names, AbvAmt their values
		/// and AbvOtl the outline number given when each was set. Every reset and every resize here
		/// treats all three together, so they keep the same length, and AddNewAbbreviation never
		/// writes index 0.
		/// </summary>
		private string[] Abv = new string[1];
		private double[] AbvAmt = new double[1];
		private int[] AbvOtl = new int[1];
		private int FrmSave;
		private int Aply;
		private bool GridReset;
		private bool MarkingUp;
		private bool mblnHasFormDeleteRights;
		private bool focusOnImportantNotes;
		private InvalidData invalidData;
		private bool isInitializingComponent;
		private bool isDisplayingRecord;
		/// <summary>
		/// Bit flags for the dwFlags argument of the imported mouse_event call; the WM_ values are
		/// Windows message identifiers.
		/// </summary>
		const int MOUSEEVENTF_LEFTDOWN = 0X2;
		const int MOUSEEVENTF_LEFTUP = 0X4;
		const int MOUSEEVENTF_RIGHTDOWN = 0X8;
		const int MOUSEEVENTF_RIGHTUP = 0X10;
		const int WM_PARENTNOTIFY = 0x210; //from winuser.h
		const int WM_LBUTTONDOWN = 0x201; //from winuser.h

		/// <summary>
		/// Compared with the result of FormManager.Frm_Ext_Msg in New_Rcd; any other result falls
		/// through and the form is cleared without saving.
		/// </summary>
		private const int vbCancel = 2;
		private const int vbYes = 6;

		[DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

		#endregion

		private bool skipBtnCmd;

		private static Frm9_3 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Image;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Calculate;
		public System.Windows.Forms.ToolStripMenuItem mnu_IncFormula;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_CalcFlatRate;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Prt_Nte;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_56;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_57;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_58;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_59;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_55;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_31;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_54;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_53;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_52;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_51;
		private System.Windows.Forms.Label _Label2_9;
		private System.Windows.Forms.Label _Label2_8;
		private System.Windows.Forms.Label _Label2_7;
		private System.Windows.Forms.Label _Label2_6;
		private System.Windows.Forms.Label _Label2_5;
		private System.Windows.Forms.Label _Label2_3;
		private System.Windows.Forms.Label _Label2_4;
		private System.Windows.Forms.Label _Label2_2;
		private System.Windows.Forms.Label _Label2_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		private System.Windows.Forms.TabPage _SSTab1_TabPage0;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text4;
		private System.Windows.Forms.Button _Btn_Gtx_2;
		private System.Windows.Forms.Button btnCalcFlatRate;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Check2;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Check1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_27;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Check3;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid2;
		private System.Windows.Forms.Label _Label1_23;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Picture1;
		private System.Windows.Forms.TabPage _SSTab1_TabPage1;
		public System.Windows.Forms.TabControl SSTab1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		private int SSTab1PreviousTab;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStripMenuItem mnu_UpdateFlatRates;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem updateAllAssemblyPartCostsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlStatusInactive;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlStatus;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlInactive;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_40;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Inactive;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;

		// Update record if user doesn't cancel due to invalid data
		internal void SetInvalidData(InvalidData invData)
		{
			// Keeps the object whose Resolution GetResolution reads back.
			invalidData = invData;
		}

		// If we have an invalid field the resolution will be returned
		internal InvDataResoltuion GetResolution()
		{
			// SetInvalidData must run first; while invalidData is still null, this member access
			// throws NullReferenceException.
			return invalidData.Resolution;
		}

		// This is the call where we want to check for Unsaved changes
		private void New_Rcd()
		{
			// before we clear the form, check to see if there are any unsaved changes
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				// Cancel leaves the current record and every field untouched.
				case vbCancel:
					return;
				case vbYes:
					// Runs the same handler as the Save menu item, so a save triggered here goes
					// through the same validation and prompts.
					Mnu_Save_Click(Mnu_Save, new EventArgs());
					// did the user cancel due to invalid data or the "Cancel" button selected in a question/save error?  
					// Display the record if the data wasn't saved
					if (IsRecordChanged() != 0)
						return;
					break;
			}

			// Releases the reservation held on the current assembly record before the form forgets
			// it; the empty string then marks that no reservation is held, so a second call skips
			// the release.
			if (lastReservation.Length > 0)
			{
				assemblyRecordReservation.Release(lastReservation);
				lastReservation = string.Empty;
			}

			// Fresh arrays drop all field names, markup data and abbreviations left over from the
			// previous record.
			MrkFld = new string[16];
			CstFld = new string[15];
			SelFld = new string[15];
			Abv = new string[1];
			AbvAmt = new double[1];
			AbvOtl = new int[1];
			MrkRte = new decimal[1];
			CstTtl = new decimal[1];
			// Redraw stays off on both grids while they are cleared and is turned back on only
			// after both are reset.
			Grid1.Redraw = false;
			Grid2.Redraw = false;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
			ImportantNotes.Visible = false;
			_dropMan.ClearAll();
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
			Grid1.Redraw = true;
			Grid2.Redraw = true;
			// Field-change history starts empty, and the history menu items stay disabled until a
			// record is loaded again.
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;

			// Clear UDF data
			Mnu_Inactive.Enabled = false;
			Mnu_Inactive.Checked = false;
			// Custom-field values are cleared before RefreshCustomFields and SetUDFDefaults, so
			// the defaults are applied to an empty set rather than mixed with the old record's
			// values.
			_udfMan.ClearData();
			RefreshCustomFields();

			ZalriRix.MasterBuilder.UIManagement.FormManager.SetUDFDefaults(_udfMan);

			// Make Custom fields visible
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			Text1[30].Text = "";
			EntDta = "";
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Arw(Grid1, 1, false, false);
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			// Both change flags are reset last, after every clearing step and the UDF defaults, so
			// whatever those steps recorded is discarded and a new blank record does not count as
			// changed.
			Changes = 0;
			_udfMan.Changes = false;
			// Focus goes to the first text box so entry starts there.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[0]);
		}
		//New_Rcd()

		public void Clc_Ttl(NorveTor.SQL.Connection connection)
		{
			string Lnf = String.Empty;
			int Otl = 0;
			double LinQty = 0;
			double LinPrc = 0;
			int MaxAbv = 0;
			decimal Dat2 = 0;
			int i = 0;
			// Slots 1 to 9 collect per-category subtotals for Text1[51..59] and slot 10 the grand
			// total for Text1[31]; slot 0 can accumulate but is never shown.
			decimal[] Ttl = new decimal[11];
			// The abbreviation table restarts empty on every recalculation, so formulas only see
			// names defined during this pass.
			Abv = new string[1];
			AbvAmt = new double[1];
			AbvOtl = new int[1];
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			// With formulas enabled, the header formula in Text1[3] is evaluated first with Otl 0
			// and zero quantity and price, so abbreviations it defines are available to every line
			// formula below; a "=Q" or "=P" binding in the header therefore captures 0.
			if (mnu_IncFormula.Checked)
			{
				Lnf = Text1[3].Text.Trim();
				Clc_Frm(Otl, ref Lnf, ref LinQty, ref LinPrc, ref MaxAbv, ref Abv, ref AbvAmt, ref AbvOtl);
			}
			// Row 0 is skipped; rows 1 through Rows-1 are treated as estimate lines.
			for (int i_grid = 1; i_grid <= Grid1.Rows - 1; i_grid++)
			{
				// Only rows whose column 2 reads as a positive number are priced; other rows are
				// neither updated nor added to any total.
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid, 2)) > 0)
				{
					string getCost = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid, 2)).ToString();
					// Column 7 is overwritten with the value MiddleMan.GetField returns for
					// "tkfprt", "prtcst" and the column 2 number, so the price read two lines
					// below is the refreshed one, not what the user typed.
					Grid1.set_TextMatrix(i_grid, 7, ZalriRix.DataAccess.MiddleMan.GetField(connection, "tkfprt", "prtcst", getCost, "recnum"));
					LinQty = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid, 6));
					LinPrc = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid, 7));
					Lnf = Grid1.get_TextMatrix(i_grid, 9);
					// A line formula in column 9 may replace LinQty and LinPrc before they are
					// written back to columns 6 and 7.
					if (mnu_IncFormula.Checked && Lnf.Length > 0)
					{
						Clc_Frm(Otl, ref Lnf, ref LinQty, ref LinPrc, ref MaxAbv, ref Abv, ref AbvAmt, ref AbvOtl);
					}
					// A zero quantity or price is shown as a blank cell rather than 0.0000.
					if (System.Math.Abs(LinQty) > 0)
					{
						Grid1.set_TextMatrix(i_grid, 6, LinQty.ToString("##,###,###.0000"));
					}
					else
					{
						Grid1.set_TextMatrix(i_grid, 6, "");
					}
					if (System.Math.Abs(LinPrc) > 0)
					{
						Grid1.set_TextMatrix(i_grid, 7, LinPrc.ToString("##,###,###.0000"));
					}
					else
					{
						Grid1.set_TextMatrix(i_grid, 7, "");
					}
					// A row whose column 1 is exactly two spaces is a sub-line: its quantity is
					// multiplied by the previous row's column 6, which has already been rewritten.
					// For example, a previous quantity of 3 and a sub-line quantity of 2 give an
					// extended quantity of 6; the stored column 6 still shows 2.
					if (Grid1.get_TextMatrix(i_grid, 1) == "  ")
					{
						LinQty = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid, 6)) * (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid - 1, 6));
					}
					else
					{
						LinQty = (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid, 6));
					}

					// Line total is quantity times price rounded to two places, e.g. 2.5 × 3.3333
					// = 8.33325, stored as 8.33.
					Dat2 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((decimal)(LinQty * LinPrc), 2);

					if (System.Math.Abs(Dat2) > 0)
					{
						Grid1.set_TextMatrix(i_grid, 8, Dat2.ToString("##,###,###.00"));
					}
					else
					{
						Grid1.set_TextMatrix(i_grid, 8, "");
					}
					// Column 11 picks the category slot in Ttl; the same amount is also added to
					// slot 10, so the grand total covers every priced line whatever its category.
					i = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i_grid, 11));
					Ttl[i] += Dat2;
					Ttl[10] += Dat2;
				}

			}
			// i_grid
			for (int i_text1 = 1; i_text1 <= 9; i_text1++)
			{
				// Category slots 1 to 9 map to Text1[51] through Text1[59]; a zero subtotal leaves
				// the box blank.
				if (Ttl[i_text1] != 0)
				{
					Text1[i_text1 + 50].Text = Ttl[i_text1].ToString("###,###,###.00");
				}
				else
				{
					Text1[i_text1 + 50].Text = "";
				}
			}
			// i_text1
			if (Ttl[10] != 0)
			{
				// Grand total goes to Text1[31], blank when zero.
				Text1[31].Text = Ttl[10].ToString("###,###,###.00");
			}
			else
			{
				Text1[31].Text = "";
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
			// After a recalculation Changes is left at -1, unlike the 0 New_Rcd sets once the form
			// is cleared.
			Changes = -1;
		}
		//Clc_Ttl()

		private void Clc_Rte(NorveTor.SQL.Connection connection)
		{
			decimal CstSav = 0;
			decimal Cst = 0;
			decimal StdMrk = 0;
			decimal StdQty = 0;
			decimal AvrMrk = 0;
			decimal StdMnp = 0;
			decimal AvrMnp = 0;
			decimal StdPro = 0;
			decimal AvrMf2 = 0;
			decimal StdPrg = 0;
			decimal TaxMrk = 0;
			//GET THE TOTALS BEFORE CALCULATING THE MARKUPS
			Clc_Ttl(connection);
			// Grid2 rows 1 to 9 take their cost from the category subtotals Clc_Ttl just wrote;
			// ".00" is treated as no cost and shown blank.
			for (int i = 1; i <= 9; i++)
			{
				if (Text1[i + 50].Text == ".00")
				{
					Grid2.set_TextMatrix(i, 2, "");
				}
				else
				{
					Grid2.set_TextMatrix(i, 2, Text1[i + 50].Text);
				}
			}
			//i
			for (int i = 1; i <= 14; i++)
			{
				// Per row, column 2 is cost, column 3 a markup percentage and column 4 the
				// marked-up amount.
				Cst = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 2));
				StdMrk = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 3));
				// A nonzero rate in column 3 recomputes column 4 from cost, e.g. cost 200 at 25
				// gives 200 × 25 / 100 + 200 = 250; a zero cost blanks column 4 even though CstSav
				// is still used.
				if (System.Math.Abs(StdMrk) > 0)
				{
					CstSav = (Cst * StdMrk / 100) + Cst;
					if (System.Math.Abs(Cst) > 0)
					{
						Grid2.set_TextMatrix(i, 4, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(CstSav));
					}
					else
					{
						Grid2.set_TextMatrix(i, 4, "");
					}
				}
				else if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4)) > 0)
				{
					// With no rate, a positive amount already in column 4 is kept as a manual
					// price.
					CstSav = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4));
				}
				else
				{
					// With neither a rate nor a manual amount, the marked-up amount equals the
					// cost.
					CstSav = Cst;
				}
				// Running totals over rows 1 to 14: quantity from column 1, cost rounded to cents,
				// and marked-up amount rounded to cents.
				StdQty += ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 1));
				StdPro += ZalriRix.NumberUtilities.MBNumber.Rnd_Num(Cst, 2);
				StdPrg += ZalriRix.NumberUtilities.MBNumber.Rnd_Num(CstSav, 2);
				// Row 10's quantity, cost and marked-up amount are kept aside so rows 16 and 18
				// can show totals without it.
				if (i == 10)
				{
					AvrMrk = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 1));
					AvrMnp = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(Cst, 2);
					AvrMf2 = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(CstSav, 2);
				}
			}
			// Markup on cost, e.g. cost 1000 and price 1250 give 100 × 250 / 1000 = 25; a zero or
			// negative cost yields 0 instead of dividing.
			if (StdPro > 0)
			{
				StdMnp = (100 * (StdPrg - StdPro)) / StdPro;
			}
			else
			{
				StdMnp = 0;
			}
			if (StdPrg > 0)
			{
				// Margin on price for the same figures: 100 × 250 / 1250 = 20; guarded the same
				// way against a zero total.
				StdMrk = (100 * (StdPrg - StdPro)) / StdPrg;
			}
			else
			{
				StdMrk = 0;
			}
			// Row 15 holds the grand totals: quantity, cost, markup %, price, profit and margin %.
			Grid2.set_TextMatrix(15, 1, StdQty.ToString("####"));
			Grid2.set_TextMatrix(15, 2, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPro));
			Grid2.set_TextMatrix(15, 3, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMnp, 4));
			Grid2.set_TextMatrix(15, 4, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg));
			Grid2.set_TextMatrix(15, 5, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg - StdPro));
			Grid2.set_TextMatrix(15, 6, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMrk, 4));
			// Same two percentages with row 10 removed from both cost and price, guarded against
			// zero denominators.
			if (StdPro - AvrMnp > 0)
			{
				StdMnp = (100 * (StdPrg - AvrMf2 - (StdPro - AvrMnp))) / (StdPro - AvrMnp);
			}
			else
			{
				StdMnp = 0;
			}
			if (StdPrg - AvrMf2 > 0)
			{
				StdMrk = (100 * (StdPrg - AvrMf2 - (StdPro - AvrMnp))) / (StdPrg - AvrMf2);
			}
			else
			{
				StdMrk = 0;
			}
			// Row 16 repeats row 15 without row 10's quantity, cost and price.
			Grid2.set_TextMatrix(16, 1, (StdQty - AvrMrk).ToString("####"));
			Grid2.set_TextMatrix(16, 2, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPro - AvrMnp));
			Grid2.set_TextMatrix(16, 3, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMnp, 4));
			Grid2.set_TextMatrix(16, 4, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg - AvrMf2));
			Grid2.set_TextMatrix(16, 5, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg - StdPro));
			Grid2.set_TextMatrix(16, 6, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMrk, 4));
			// Text1[27] is a percentage taken off the marked-up totals, e.g. 1250 with 4 becomes
			// 1250 − 50 = 1200; it is applied to the row 10 amount too, so the "without row 10"
			// figures stay consistent.
			TaxMrk = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[27].Text);
			StdPrg = StdPrg - (StdPrg * TaxMrk / 100);
			AvrMf2 = AvrMf2 - (AvrMf2 * TaxMrk / 100);

			// Percentages recomputed against the reduced price for row 17.
			if (StdPro > 0)
			{
				StdMnp = (100 * (StdPrg - StdPro)) / StdPro;
			}
			else
			{
				StdMnp = 0;
			}
			if (StdPrg > 0)
			{
				StdMrk = (100 * (StdPrg - StdPro)) / StdPrg;
			}
			else
			{
				StdMrk = 0;
			}
			// Row 17 is row 15 after the Text1[27] reduction.
			Grid2.set_TextMatrix(17, 1, StdQty.ToString("####"));
			Grid2.set_TextMatrix(17, 2, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPro));
			Grid2.set_TextMatrix(17, 3, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMnp, 4));
			Grid2.set_TextMatrix(17, 4, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg));
			Grid2.set_TextMatrix(17, 5, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg - StdPro));
			Grid2.set_TextMatrix(17, 6, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMrk, 4));
			// Reduced-price percentages excluding row 10, for row 18.
			if (StdPro - AvrMnp > 0)
			{
				StdMnp = (100 * (StdPrg - AvrMf2 - (StdPro - AvrMnp))) / (StdPro - AvrMnp);
			}
			else
			{
				StdMnp = 0;
			}
			if (StdPrg - AvrMf2 > 0)
			{
				StdMrk = (100 * (StdPrg - AvrMf2 - (StdPro - AvrMnp))) / (StdPrg - AvrMf2);
			}
			else
			{
				StdMrk = 0;
			}
			// Row 18 is row 16 after the Text1[27] reduction.
			Grid2.set_TextMatrix(18, 1, (StdQty - AvrMrk).ToString("####"));
			Grid2.set_TextMatrix(18, 2, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPro - AvrMnp));
			Grid2.set_TextMatrix(18, 3, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMnp, 4));
			Grid2.set_TextMatrix(18, 4, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg - AvrMf2));
			Grid2.set_TextMatrix(18, 5, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(StdPrg - StdPro));
			Grid2.set_TextMatrix(18, 6, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StdMrk, 4));
			// Clc_Pft then rewrites columns 3 and 5 of rows 15 to 18 from the formatted cost and
			// price cells, replacing the values just written.
			Clc_Pft();
		}
		//Clc_Rte()


		public void Clc_Pft()
		{
			decimal Val = 0;
			decimal Rte = 0;
			// Detail rows 1 to 14: profit is column 4 minus column 2, read back from the formatted
			// cells.
			for (int i = 1; i <= 14; i++)
			{
				// E.g. cost 200 and price 250 give profit 50.00.
				Val = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4)) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 2));
				if (System.Math.Abs(Val) > 0)
				{
					Grid2.set_TextMatrix(i, 5, Val.ToString("#######.00"));
				}
				else
				{
					Grid2.set_TextMatrix(i, 5, "");
				}
				// Margin percentage is shown only when the row has a price and a positive markup
				// rate; for 200 and 250 that is 100 × 50 / 250 = 20.0000. Rows priced manually
				// with no rate get a blank margin.
				if (System.Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4))) > 0 && ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 3)) > 0)
				{
					Grid2.set_TextMatrix(i, 6, (100 * Val / ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4))).ToString("#######.0000"));
				}
				else
				{
					Grid2.set_TextMatrix(i, 6, "");
				}
			}
			//i
			for (int i = 15; i <= 18; i++)
			{
				// Summary rows 15 to 18: profit and markup on cost are recomputed from the cells
				// Clc_Rte wrote.
				Val = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4)) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 2));
				// Markup on cost is 100 × profit / cost, e.g. 250 / 1000 gives 25.0000; a zero or
				// negative cost gives 0 and a blank cell.
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 2)) > 0)
				{
					Rte = (100 * Val) / ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 2));
				}
				else
				{
					Rte = 0;
				}
				if (System.Math.Abs(Val) > 0)
				{
					Grid2.set_TextMatrix(i, 5, Val.ToString("#######.00"));
				}
				else
				{
					Grid2.set_TextMatrix(i, 5, "");
				}
				if (System.Math.Abs(Rte) > 0)
				{
					Grid2.set_TextMatrix(i, 3, Rte.ToString("#######.0000"));
				}
				else
				{
					Grid2.set_TextMatrix(i, 3, "");
				}
				// Margin is rewritten only when it is nonzero; a zero result leaves whatever
				// column 6 already held, while a zero price blanks it.
				if (System.Math.Abs(ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4))) > 0)
				{
					decimal testValue = (100 * Val) / ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 4));
					if (testValue != 0)
					{
						Grid2.set_TextMatrix(i, 6, testValue.ToString("#######.0000"));
					}
				}
				else
				{
					Grid2.set_TextMatrix(i, 6, "");
				}
			}

		}
		//Clc_Pft()

		public void Clc_Frm(int Otl, ref string Lnf, ref double LinQty, ref double LinPrc, ref int MaxAbv, ref string[] Abv, ref double[] AbvAmt, ref int[] AbvOtl)
		{
			string Per = String.Empty;
			string Nbv = String.Empty;
			double Nmt = 0;
			int i = 0;
			string ErrMsg = String.Empty;
			int j = 0;
			// A leading "~," marker is consumed and ignored before the assignments are parsed.
			if (Lnf.Substring(0, System.Math.Min(Lnf.Length, 2)) == "~,")
			{

				Per = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Lnf, ",");
			}

			// Lnf is a comma-separated list of assignments; each Str_Nxt_Str call takes one piece
			// from Lnf by reference, and the loop ends only once Lnf is empty.
			while (Lnf.Length > 0)
			{
				Per = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Lnf, ",");

				// Spaces are removed and the text uppercased, so "a = q" and "A=Q" are handled the
				// same.
				Per = (Per.Replace(" ", "")).ToUpper();

				// Suffix tests come before prefix tests, so "NAME=Q" or "NAME=QUANTITY" binds the
				// current line quantity to NAME, and "=P" or "=PRICE" binds the price. One result
				// of this order: "Q=P" ends with "=P", so it defines an abbreviation named Q
				// holding the price instead of setting the quantity.
				if (Per.EndsWith("=QUANTITY"))
				{
					Nbv = Per.Substring(0, Per.Length - 9);
					Nmt = LinQty;
					AddNewAbbreviation(ref MaxAbv, Nbv, ref AbvAmt, ref AbvOtl, Nmt, Otl, ref Abv);
				}
				else if (Per.EndsWith("=Q"))
				{
					Nbv = Per.Substring(0, Per.Length - 2);
					Nmt = LinQty;
					AddNewAbbreviation(ref MaxAbv, Nbv, ref AbvAmt, ref AbvOtl, Nmt, Otl, ref Abv);
				}
				else if (Per.EndsWith("=PRICE"))
				{
					Nbv = Per.Substring(0, Per.Length - 6);
					Nmt = LinPrc;
					AddNewAbbreviation(ref MaxAbv, Nbv, ref AbvAmt, ref AbvOtl, Nmt, Otl, ref Abv);
				}
				else if (Per.EndsWith("=P"))
				{
					Nbv = Per.Substring(0, Per.Length - 2);
					Nmt = LinPrc;
					AddNewAbbreviation(ref MaxAbv, Nbv, ref AbvAmt, ref AbvOtl, Nmt, Otl, ref Abv);
				}
				else if (Per.Substring(0, System.Math.Min(Per.Length, 9)) == "QUANTITY=")
				{
					// "QUANTITY=expr" or "Q=expr" replaces LinQty with the evaluated expression;
					// Rpl_Frm receives the abbreviation table before Evaluate runs, so names
					// defined earlier in this or the header formula can be used.
					Per = Per.Substring(9);
					Rpl_Frm(ref Per, Otl, MaxAbv, Abv, AbvOtl, AbvAmt);
					LinQty = (double)ZalriRix.StringUtilities.MBString.Evaluate(ref Per);
				}
				else if (Per.Substring(0, System.Math.Min(Per.Length, 2)) == "Q=")
				{
					Per = Per.Substring(2);
					Rpl_Frm(ref Per, Otl, MaxAbv, Abv, AbvOtl, AbvAmt);
					LinQty = (double)ZalriRix.StringUtilities.MBString.Evaluate(ref Per);
				}
				else if (Per.Substring(0, System.Math.Min(Per.Length, 6)) == "PRICE=")
				{
					Per = Per.Substring(6);
					Rpl_Frm(ref Per, Otl, MaxAbv, Abv, AbvOtl, AbvAmt);
					LinPrc = (double)ZalriRix.StringUtilities.MBString.Evaluate(ref Per);
				}
				else if (Per.Substring(0, System.Math.Min(Per.Length, 2)) == "P=")
				{
					Per = Per.Substring(2);
					Rpl_Frm(ref Per, Otl, MaxAbv, Abv, AbvOtl, AbvAmt);
					LinPrc = (double)ZalriRix.StringUtilities.MBString.Evaluate(ref Per);
				}
				else
				{
					// Any other piece is treated as "NAME=expr". i is one past the position of
					// '=', so i > 1 requires a non-empty name before it, e.g. "W=3*2" gives name
					// "W" and expression "3*2".
					i = Per.IndexOf('=') + 1;
					if (i > 1)
					{
						Nbv = Per.Substring(0, System.Math.Min(Per.Length, i - 1));
						Per = Per.Substring(i);
						Rpl_Frm(ref Per, Otl, MaxAbv, Abv, AbvOtl, AbvAmt);
						Nmt = (double)ZalriRix.StringUtilities.MBString.Evaluate(ref Per);
						AddNewAbbreviation(ref MaxAbv, Nbv, ref AbvAmt, ref AbvOtl, Nmt, Otl, ref Abv);
					}
					else
					{
						// Pieces without '=' or starting with '=' are reported and skipped; the
						// outline item number is added only when Otl is positive, and is shown
						// one-based.
						if (Otl > 0)
						{
							ErrMsg = "Unable to evaluate formula. " + Per + "on outline item# " + (Otl + 1).ToString() + " line# " + j.ToString();
						}
						else
						{
							ErrMsg = "Unable to evaluate formula. " + Per;
						}
						// The message box appears once per bad piece, and parsing continues with
						// the rest of Lnf.
						ZalriRix.Messaging.MBMessageBox.mbMsgBox(ErrMsg, 64, "");
					}
				}

			}
			// Lnf.Length
			return;
		}
		//Clc_Frm()

		private void AddNewAbbreviation(ref int MaxAbv, string Nbv, ref double[] AbvAmt, ref int[] AbvOtl, double Nmt, int Otl, ref string[] Abv)
		{
			int Ndx = -1;
			// Searches only the first MaxAbv + 1 names, the part of the table in use, for an
			// existing entry with this name.
			Ndx = ZalriRix.StringUtilities.MBString.Str_Fnd_Ext(Abv, MaxAbv + 1, Nbv);
			// Redefining a name overwrites its value and outline number in place, so the latest
			// assignment wins and the table does not grow.
			if (Ndx > -1)
			{
				AbvAmt[Ndx] = Nmt;
				AbvOtl[Ndx] = Otl;
			}
			else
			{
				// A new name grows all three parallel arrays by one and fills the new last slot.
				// E.g. with MaxAbv 0 and length 1, adding "A" makes MaxAbv 1, length 2 and Abv[1]
				// = "A". Because the arrays are passed by reference, the caller's fields receive
				// the resized arrays.
				MaxAbv = MaxAbv + 1;
				System.Array.Resize<string>(ref Abv, MaxAbv + 1);
				System.Array.Resize<double>(ref AbvAmt, MaxAbv + 1);
				System.Array.Resize<int>(ref AbvOtl, MaxAbv + 1);
				Abv[MaxAbv] = Nbv;
				AbvAmt[MaxAbv] = Nmt;
				AbvOtl[MaxAbv] = Otl;
			}
		}
	}
}
