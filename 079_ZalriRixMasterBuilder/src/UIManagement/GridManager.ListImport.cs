/*
 * Adds records picked in a lookup dialog to a grid as new rows, and resets or moves the grid's
 * cell editor. Imp_Lst opens the Lookup form, reads the picked record numbers back from the shared
 * GlobalConstants.DlgTxt as a comma-separated list, and fills each new row from
 * MiddleMan.GetField. Pck_Prt and Pck_Asm get that list as a parameter and leave the filling of
 * each row to Grd_Imp or Grd_Ima. All three refuse the whole pick if it would exceed MaxRows, set
 * the ref Changes to -1 once rows are added, and call Grd_Ren at the end. The smaller helpers set
 * the editor's alignment, move to the cell under the mouse, set focus and clear the editing state
 * of a cell.
 */
using System;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.Common;
using Sage_100_Contractor_Desktop.UIManagement;
using System.Windows.Forms;
using System.Collections.Generic;
using Application = System.Windows.Forms.Application;
using Clipboard = System.Windows.Forms.Clipboard;
using SendKeys = System.Windows.Forms.SendKeys;

namespace ZalriRix.MasterBuilder.UIManagement
{
	internal partial class GridManager
	{
        
		/// <summary>
		/// Each shorter overload forwards to the twelve-parameter Imp_Lst, passing a newly
		/// constructed VbxTextBox, false for allowPickAll and an empty job_phase for whichever of
		/// them it lacks.
		/// </summary>
		public static void Imp_Lst(Connection connection, MBGrid GridX, string WndTbl, ref int Changes, string ColLst, string PckLstFlds, int SnglPck, int NextCol, decimal CntrlNum)
		{
			Imp_Lst(connection, GridX, WndTbl, ref Changes, ColLst, PckLstFlds, SnglPck, NextCol, CntrlNum, new VbxTextBox(), false, string.Empty);
		}
        public static void Imp_Lst(Connection connection, MBGrid GridX, string WndTbl, ref int Changes, string ColLst, string PckLstFlds, int SnglPck, int NextCol, decimal CntrlNum, string job_phase)
        {
            Imp_Lst(connection, GridX, WndTbl, ref Changes, ColLst, PckLstFlds, SnglPck, NextCol, CntrlNum, new VbxTextBox(), false, job_phase);
        }
        public static void Imp_Lst(Connection connection, MBGrid GridX, string WndTbl, ref int Changes, string ColLst, string PckLstFlds, int SnglPck, int NextCol, decimal CntrlNum, VbxTextBox TextX)
        {
            Imp_Lst(connection, GridX, WndTbl, ref Changes, ColLst, PckLstFlds, SnglPck, NextCol, CntrlNum, TextX, false, string.Empty);
        }
        public static void Imp_Lst(Connection connection, MBGrid GridX, string WndTbl, ref int Changes, string ColLst, string PckLstFlds, int SnglPck, int NextCol, decimal CntrlNum, bool allowPickAll)
		{
			Imp_Lst(connection, GridX, WndTbl, ref Changes, ColLst, PckLstFlds, SnglPck, NextCol, CntrlNum, new VbxTextBox(), allowPickAll, string.Empty);
		}
        public static void Imp_Lst(Connection connection, MBGrid GridX, string WndTbl, ref int Changes, string ColLst, string PckLstFlds, int SnglPck, int NextCol, decimal CntrlNum, bool allowPickAll, string job_phase)
        {
            Imp_Lst(connection, GridX, WndTbl, ref Changes, ColLst, PckLstFlds, SnglPck, NextCol, CntrlNum, new VbxTextBox(), allowPickAll, job_phase);
        }
        /// <summary>
        /// Opens the lookup and then inserts one row per picked record, starting at the current
        /// row. ColLst and PckLstFlds are parallel comma lists: the n-th value fetched for a record
        /// goes into the grid column given by the n-th ColLst entry, and the n-th field name
        /// decides whether a related description is appended.
        /// </summary>
        public static void Imp_Lst(Connection connection, MBGrid GridX, string WndTbl, ref int Changes, string ColLst, string PckLstFlds, int SnglPck, int NextCol, decimal CntrlNum, VbxTextBox TextX, bool allowPickAll, string job_phase)
		{
			int InrRow = 0;
			string FndDsc = string.Empty;
			int ItmPnt = 0;
			int ColPnt = 0;
			string FldLst = string.Empty;
			string PrpLst = string.Empty;
			string RecNum = string.Empty;
			string RecTyp = string.Empty;
			string FilNam = string.Empty;
			int RcdNum = 0;
			string ColTmp = string.Empty;
			string RecSav = string.Empty;
			string IdxFld = string.Empty;
			MiddleMan.FldPrp FldPrp = new MiddleMan.FldPrp();
			// When SnglPck is zero, the shared GlobalConstants.PckLst is set to -1 before the
			// lookup opens. Otherwise it keeps whatever value it already had.
			if (SnglPck == 0)
			{
				GlobalConstants.PckLst = -1;
			}
			FilNam = WndTbl;
			using (ZalriRix.MasterBuilder.Forms.Common.Lookup lookup = new ZalriRix.MasterBuilder.Forms.Common.Lookup())
            {
                lookup.Mnu_PickAll.Visible = allowPickAll;
                if (string.IsNullOrEmpty(TextX.DataField))
                {
                    // With no DataField on the text box, the first 13 characters of PckLstFlds
                    // name the calling field, so PckLstFlds must be at least that long here or
                    // Substring throws.
                    lookup.callingDataField = PckLstFlds.Substring(0, 13);
                }
                else
                {
                    lookup.callingDataField = TextX.DataField;
                }
                if (lookup.callingDataField.Contains("cstcde"))
                {
                    lookup.limitsPhase = DBFunctions.CreateCostCodeLimits(job_phase);
                }
                // job_phase is split on underscores: Str_Nxt_Str takes the first part for
                // jobValue, and Str_Nxt_Stx then reads phaseValue from what is left in the ref
                // string.
                if(!string.IsNullOrEmpty(job_phase))
                {
                    lookup.jobValue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref job_phase, "_"));
                    lookup.phaseValue = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref job_phase, "_"));
                }
                // The dialog is modal and is disposed when the using block ends. Its result is
                // read afterwards from GlobalConstants.DlgTxt, not from the form.
                lookup.ShowDialog(GridX.FindForm());
            }
            RecTyp = GlobalConstants.DlgTxt;
			if (RecTyp.Length > 0)
			{
                string dataField = TextX.DataField;
                // The "SHOWPICKLIST" reply, matched without regard to case, hands control back to
                // the bound text box by sending F8. Clearing DlgTxt here also skips the later step
                // that moves focus back to the grid.
                if (dataField.Length > 0 && GlobalConstants.DlgTxt.ToUpper() == "SHOWPICKLIST")
                {
                    TextX.Visible = true;
                    FormManager.Frm_Set_Fcs(TextX);
                    Application.DoEvents();
                    GlobalConstants.DlgTxt = string.Empty;
                    SendKeys.Send("{F8}");
                }

				// Refuses the whole pick before any row is added. For example, with Rows 10 and
				// MaxRows 20, a list holding 12 commas gives 9 + 12 = 21, which is at least 21, so
				// it is rejected. With 11 commas it gives 20 and passes.
				if ((GridX.Rows - 1) + MBString.Str_Ins_Cnt(RecTyp, ",") >= GridX.MaxRows + 1)
				{
					MBMessageBox.mbMsgBox("Unable to add pick list items. Number of inserted rows (" + MBString.Str_Ins_Cnt(RecTyp, ",").ToString() + ") will exceed the maximum number of rows (" + Convert.ToString(GridX.MaxRows) + ") allowed for this grid.", 64, "");
					return;
				}
				GridX.Redraw = false;
				while (RecTyp.Length > 0)
				{
					// Str_Nxt_Str removes the next comma-delimited item from the front of RecTyp,
					// which is what lets this loop end. Items whose numeric value is not positive
					// add no row.
					RecNum = MBString.Str_Nxt_Str(1, ref RecTyp, ",");
					if (MBString.Str_Num_Val(RecNum) > decimal.Zero)
					{
						GridX.AddItem("", GridX.Row + InrRow);
						Dictionary<string, string> dictionary = new Dictionary<string, string>();
						IdxFld = "Recnum";
						// With a positive CntrlNum, the child tables listed below are keyed by
						// their own number plus the parent's recnum. For example, FilNam "jobphs",
						// RecNum "5" and CntrlNum 100 give phsnum=5 and recnum=100. Any other
						// table, or a CntrlNum of zero, uses recnum alone.
						if (CntrlNum > decimal.Zero)
						{
							switch (FilNam.ToUpper())
							{
							case "JOBPHS":
								dictionary.Add("phsnum", RecNum);
								dictionary.Add("recnum", CntrlNum.ToString());
								break;
							case "BIDITM":
								dictionary.Add("itmnum", RecNum);
								dictionary.Add("recnum", CntrlNum.ToString());
								break;
							case "SRVEQP":
								dictionary.Add("eqpnum", RecNum);
								dictionary.Add("recnum", CntrlNum.ToString());
								break;
							case "SRVLOC":
								dictionary.Add("locnum", RecNum);
								dictionary.Add("recnum", CntrlNum.ToString());
								break;
							case "JOBPGP":
								IdxFld = "PgpIdx";
								dictionary.Add("paygrp", RecNum);
								dictionary.Add("recnum", CntrlNum.ToString());
								break;
							default:
								dictionary.Add("recnum", RecNum);
								break;
							}
						}
						else
						{
							dictionary.Add("recnum", RecNum);
						}
                        // The result is consumed below as tab-separated values, one for each entry
                        // in PckLstFlds.
                        PrpLst = MiddleMan.GetField(connection, FilNam, PckLstFlds, dictionary);
						RecSav = RecNum;
						// The ref parsing consumes the strings, so fresh copies of ColLst and
						// PckLstFlds are taken for every record and each row starts again from the
						// first column.
						ColTmp = ColLst;
						FldLst = PckLstFlds;
						while (PrpLst.Length > 0)
						{
							// ColLst needs one integer entry for each value returned. Parsing a
							// missing or non-numeric entry throws.
							ColPnt = int.Parse(MBString.Str_Nxt_Str(1, ref ColTmp, ","));
							// Several values may share one column. Writing into an empty cell
							// resets ItmPnt, the first joined value is added after " - " and later
							// ones after a space. For example, three values A, B and C all aimed
							// at column 1 give "A - B C".
							if (GridX.get_TextMatrix(GridX.Row + InrRow, ColPnt).Length > 0)
							{
								if (ItmPnt == 0)
								{
									GridX.set_TextMatrix(GridX.Row + InrRow, ColPnt, GridX.get_TextMatrix(GridX.Row + InrRow, ColPnt) + " - " + MBString.Str_Nxt_Str(1, ref PrpLst, "\t"));
									ItmPnt = 1;
								}
								else
								{
									GridX.set_TextMatrix(GridX.Row + InrRow, ColPnt, GridX.get_TextMatrix(GridX.Row + InrRow, ColPnt) + " " + MBString.Str_Nxt_Str(1, ref PrpLst, "\t"));
								}
							}
							else
							{
								GridX.set_TextMatrix(GridX.Row + InrRow, ColPnt, MBString.Str_Nxt_Str(1, ref PrpLst, "\t"));
								ItmPnt = 0;
							}
							FndDsc = MBString.Str_Nxt_Str(1, ref FldLst, ",");
							MiddleMan.Dbs_Get_Prp_New(ref FndDsc, ref FldPrp);
							// When the field has a related field, the cell text is taken as a key.
							// Up to six characters of RelFld name the table that Dbs_Red_Dsc reads
							// a description from, and that description is appended after " - ".
							// RecNum is only scratch here, since the outer loop reads a fresh item
							// before using it again.
							if (FldPrp.RelFld.Length > 0)
							{
								RecNum = GridX.get_TextMatrix(GridX.Row + InrRow, ColPnt);
								if (RecNum.Length > 0)
								{
									GridX.set_TextMatrix(GridX.Row + InrRow, ColPnt, GridX.get_TextMatrix(GridX.Row + InrRow, ColPnt) + " - " + DBFunctions.Dbs_Red_Dsc(connection, FldPrp.RelFld.Substring(0, Math.Min(FldPrp.RelFld.Length, 6)), RecNum));
								}
							}
						}
					}
					// InrRow advances for every list item, including skipped ones. It sets where
					// the next row is inserted and how far the current row moves afterwards.
					InrRow++;
				}
				// Moves past the inserted block. When CursorDirection is zero, the current row is
				// put back on the first inserted row.
				RcdNum = GridX.Row;
				GridX.Row = GridX.Row + InrRow;
				GridX.CellForeColor = GridX.ForeColor;
				if (GridX.CursorDirection == 0)
				{
					GridX.Row = RcdNum;
				}
				GridX.Redraw = true;
				// DlgTxt is still set only when a normal pick was made. Focus then returns to the
				// grid, and with CursorDirection zero the column moves to NextCol, or to the
				// column Fnd_Nxt_Col returns when NextCol has zero width.
				if (GlobalConstants.DlgTxt.Length > 0)
				{
					if (GridX.CursorDirection == 0)
					{
						if (GridX.get_ColWidth(NextCol) == 0)
						{
							NextCol = Fnd_Nxt_Col(GridX, NextCol);
							GridX.Col = NextCol;
						}
						else
						{
							GridX.Col = NextCol;
						}
					}
					FormManager.Frm_Set_Fcs(GridX);
				}
				GridX.Redraw = false;
				// -1 tells the caller through the ref parameter that the grid was changed.
				Changes = -1;
				Grd_Ren(GridX, 1);
				GridX.MakeCellVisible();
				GridX.Redraw = true;
				GridX.Rows = GridX.Rows;
			}
		}

        /// <summary>
        /// Imports the entries picked from list and directly writes to grid rows.
        /// </summary>
		public static void Pck_Prt(Connection connection, string DlgTxt, MBGrid GridX, string FldLst, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int IncNte, int LbrPrt, int HidLbr, int PrtCol, int BilBas, decimal ClnDsc, int ManNum, ref int Changes)
		{
			Pck_Prt(connection, DlgTxt, GridX, FldLst, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, IncNte, LbrPrt, HidLbr, PrtCol, BilBas, ClnDsc, ManNum, ref Changes, decimal.Zero);
		}
        /// <summary>
        /// Imports the entries picked from list and directly writes to grid rows.
        /// </summary>
        public static void Pck_Prt(Connection connection, string DlgTxt, MBGrid GridX, string FldLst, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int IncNte, int LbrPrt, int HidLbr, int PrtCol, int BilBas, decimal ClnDsc, int ManNum, ref int Changes, decimal POVnd)
		{
			string RecNum = string.Empty;
			int RcdNum = 0;
			// Uses the same capacity test as Imp_Lst, so a pick too large for the grid adds no
			// rows at all.
			if (DlgTxt.Length > 0 && GridX.Rows - 1 + MBString.Str_Ins_Cnt(DlgTxt, ",") >= GridX.MaxRows + 1)
			{
				MBMessageBox.mbMsgBox("Unable to add pick list items. Number of inserted rows (" + MBString.Str_Ins_Cnt(DlgTxt, ",").ToString() + ") will exceed the maximum number of rows (" + Convert.ToString(GridX.MaxRows) + ") allowed for this grid.", 64, "");
				DlgTxt = string.Empty;
				return;
			}
			RcdNum = GridX.Row;
			Cursor.Current = Cursors.WaitCursor;
			GridX.Redraw = false;
			while (DlgTxt.Length > 0)
			{
				RecNum = MBString.Str_Nxt_Str(1, ref DlgTxt, ",").Trim();
				// Each part number is written into PrtCol of a newly inserted row before Grd_Imp
				// fills the rest, and Grd_Imp is given zero for its two decimal arguments.
				GridX.AddItem("", RcdNum);
				GridX.set_TextMatrix(RcdNum, PrtCol, RecNum);
				Grd_Imp(connection, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, IncNte, LbrPrt, HidLbr, PrtCol, GridX, FldLst, BilBas, ClnDsc, ManNum, decimal.Zero, decimal.Zero, POVnd);
				// The next insert point is taken from GridX.Row, wherever Grd_Imp left it, rather
				// than from RcdNum. The grid grows when that point passes the last row: for
				// example, Row 4 with Rows 5 gives RcdNum 5, so Rows becomes 6.
				RcdNum = GridX.Row + 1;
				if (RcdNum > GridX.Rows - 1)
				{
					GridX.Rows = RcdNum + 1;
				}
				GridX.Row = RcdNum;
				Changes = -1;
			}
			Grd_Ren(GridX, 1);
			GridX.Redraw = true;
            FormManager.Frm_Set_Fcs(GridX);
			Cursor.Current = Cursors.Default;
		}
        /// <summary>
        /// Imports the entries picked from list and passes each one to Grd_Ima,
        /// which fills the grid row from the record number.
        /// </summary>
		public static void Pck_Asm(Connection connection, string DlgTxt, MBGrid GridX, string FldLst, int PrcOpt, string TaxAct, string NtxAct, string TaxSub, string NtxSub, string TaxDst, int AsmTyp, int HidAsp, string ClnNum, bool hasCurrentContract, int IncNte, int LbrPrt, int HidLbr, int BilBas, decimal ClnDsc, int ManNum, decimal OvrRte, decimal PftRte, ref int Changes)
		{
			string RecNum = string.Empty;
			int RcdNum = 0;
			if (DlgTxt.Length > 0 && GridX.Rows - 1 + MBString.Str_Ins_Cnt(DlgTxt, ",") >= GridX.MaxRows + 1)
			{
				MBMessageBox.mbMsgBox("Unable to add pick list items. Number of inserted rows (" + MBString.Str_Ins_Cnt(DlgTxt, ",").ToString() + ") will exceed the maximum number of rows (" + Convert.ToString(GridX.MaxRows) + ") allowed for this grid.", 64, "");
				DlgTxt = string.Empty;
				return;
			}
			RcdNum = GridX.Row;
			Cursor.Current = Cursors.WaitCursor;
			// Works like Pck_Prt, except that the record number goes into column 1, Grd_Ima fills
			// the row, and RowSel follows Row so that the selection stays on a single row.
			while (DlgTxt.Length > 0)
			{
				GridX.Redraw = false;
				RecNum = MBString.Str_Nxt_Str(1, ref DlgTxt, ",").Trim();
				GridX.AddItem("", RcdNum);
				GridX.set_TextMatrix(RcdNum, 1, RecNum);
				Grd_Ima(connection, PrcOpt, TaxAct, NtxAct, TaxSub, NtxSub, TaxDst, AsmTyp, HidAsp, ClnNum,hasCurrentContract, IncNte, LbrPrt, HidLbr, GridX, FldLst, BilBas, ClnDsc, ManNum, OvrRte, PftRte);
				RcdNum = GridX.Row + 1;
				if (RcdNum > GridX.Rows - 1)
				{
					GridX.Rows = RcdNum + 1;
				}
				GridX.Redraw = false;
				GridX.Row = RcdNum;
				GridX.RowSel = RcdNum;
				GridX.Redraw = true;
				Changes = -1;
			}
			Grd_Ren(GridX, 1);
			Cursor.Current = Cursors.Default;
		}
        /// <summary>
        /// Aligns the textbox display to the alignment of the currently
        /// selected grid column without regard for the content of the cell.
        /// </summary>
		private static void Grd_Algn_Txt(MBGrid GridX, VbxTextBox TextX)
		{
			// Only the three left alignments give left-aligned text; center and right alignments
			// both fall through to Right.
			if (GridX.get_ColAlignment(GridX.Col) == AlignmentSettingsConstants.flexAlignLeftBottom || GridX.get_ColAlignment(GridX.Col) == AlignmentSettingsConstants.flexAlignLeftCenter || GridX.get_ColAlignment(GridX.Col) == AlignmentSettingsConstants.flexAlignLeftTop)
			{
				TextX.TextAlign = HorizontalAlignment.Left;
				return;
			}
			TextX.TextAlign = HorizontalAlignment.Right;
		}
 
        /// <summary>
        /// Moves the current grid cell to the cell under the mouse, if the
        /// selection has been dragged to another cell with the cursor, and
        /// refreshes the cell editor for it.
        /// </summary>
		private static void Grd_Pop_Mve(Button WndBtn, MBGrid GridX, VbxTextBox TextX)
		{
			// Acts only when MouseRow and MouseCol are above zero and the selection is a single
			// cell. DoEvents lets pending mouse messages update MouseRow and MouseCol before they
			// are compared.
			if (GridX.MouseRow > 0 && GridX.MouseCol > 0 && GridX.ColSel == GridX.Col && GridX.RowSel == GridX.Row)
			{
				Application.DoEvents();
				if (GridX.MouseCol != GridX.Col || GridX.MouseRow != GridX.Row)
				{
					// TopRow is saved before the move because setting Row can scroll the grid, and
					// restoring it keeps the view still. Grd_Lvc runs while the old cell is still
					// current.
					int topRow = GridX.TopRow;
					int mouseCol = GridX.MouseCol;
					int mouseRow = GridX.MouseRow;
					Grd_Lvc(GridX);
					GridX.Redraw = false;
					GridX.Col = mouseCol;
					GridX.Row = mouseRow;
					GridX.TopRow = topRow;
					Grd_Chg(WndBtn, TextX, GridX, Enable: false, forceChange: true);
					GridX.Redraw = true;
					// Raised after redraw resumes, so handlers see the new cell already in place.
					GridX.RaiseRowColChange();
				}
			}
		}
		/// <summary>
		/// When TextPop is set, shows and focuses the cell editor and lets DoEvents process the
		/// focus change; otherwise focus goes to the grid.
		/// </summary>
		public static void Grd_Pop_Fcs(bool TextPop, VbxTextBox TextX, MBGrid GridX)
		{
			if (TextPop)
			{
				TextX.Visible = true;
                FormManager.Frm_Set_Fcs(TextX);
				Application.DoEvents();
				return;
			}
            FormManager.Frm_Set_Fcs(GridX);
		}
        /// <summary>
        /// Resets grid cell properties to default.
        /// </summary>
		public static void Grd_Prop_Reset(MBGrid GridX, VbxTextBox TextX, Button WndBtn)
		{
			// The shorter overloads pass false, an empty exceptionFields string and false, so the
			// status bar text is cleared and no unlock hint is shown.
			Grd_Prop_Reset(GridX, TextX, WndBtn, false, string.Empty, false);
		}
        /// <summary>
        /// Resets grid cell properties to default.
        /// </summary>
        public static void Grd_Prop_Reset(MBGrid GridX, VbxTextBox TextX, Button WndBtn, bool userCanEditPostedRecord, string exceptionFields)
		{
			Grd_Prop_Reset(GridX, TextX, WndBtn, userCanEditPostedRecord, exceptionFields, false);
		}
        /// <summary>
        /// Resets grid cell properties to default.
        /// </summary>
        public static void Grd_Prop_Reset(MBGrid GridX, VbxTextBox TextX, Button WndBtn, bool userCanEditPostedRecord, string exceptionFields, bool keepStatusBarText)
		{
            // Focus moves to the grid before the editor is hidden and disabled, and the editor and
            // current cell both take the form's back color.
            FormManager.Frm_Set_Fcs(GridX);
			TextX.Visible = false;
			TextX.Enabled = false;
			TextX.BackColor = TextX.FindForm().BackColor;
			GridX.CellBackColor = TextX.FindForm().BackColor;
			WndBtn.Visible = false;
			GridX.Picklist = false;
			GridX.Lookup = false;
			GridX.Quicklist = false;
			GridX.TextOffset = 0;
			GridX.Outlook = false;
			GridX.Calendar = false;

            //Get the status bar object
            var theStatusBar = TypeResolver.GetReflectedFieldFromForm<StatusStrip>(TextX.FindForm(), "StatusBar1");
			if (!keepStatusBarText)
			{
				theStatusBar.Items[0].Text = "  ";
			}
            if (GlobalConstants.EditingPostedTransactionsEnabled)
            {
                if (userCanEditPostedRecord)
                {
                    MiddleMan.FldPrp FldPrp = new MiddleMan.FldPrp();
                    // exceptionFields is matched as a case-insensitive substring against the
                    // editor's DataField. The unlock hint then appears only on the six forms named
                    // below.
                    if (FldPrp.UsrEdt == 2 || exceptionFields.ToLower().Contains(TextX.DataField.ToLower()))
                    {
                        var formName = TextX.FindForm().Name;
                        if (formName == "Frm1_3" || formName == "Frm3_2" || formName == "Frm4_2" || formName == "Frm11_2"
                            || formName == "JobCosts" || formName == "EquipmentCosts")
                        {
                            theStatusBar.Items[0].Text = "Double click to unlock for editing";
                        }
                    }
                }
            }
			Grt_Mve_Pos(WndBtn, GridX, TextX);
			// Runs last, after Grt_Mve_Pos, so the current cell ends up disabled.
			GridX.CurrentCellEnabled = false;
		}
	}
}
