/*
 * Lets the user pick which payable invoices to pay and saves those choices. Invoices come into
 * Grid1 from the InvoiceSelection dialog through GlobalConstants.GrdClp43, with certificate
 * warnings passed in GlobalConstants.WrnLst43. The user sets status and set-to-pay amounts with
 * buttons, menus, double-clicks and the in-cell editor Text2, and Dsp_Ttl refreshes the footer
 * totals. Mnu_Save_Click writes the changes to acpinv and scdpay. Secondary payee rows must sit
 * right below their primary row and share its Record value, because Find_Primary_Row,
 * Find_Secondary_Rows and the save loop all depend on that order. Edits set the Changes field, and
 * that field decides whether exit, new and print ask about saving first.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Diagnostics = Sage.Diagnostics;

//--------------------------------------------------------------------------------
// File 4-3-1.frm - Selecting invoices for payment sub-routines  
//--------------------------------------------------------------------------------
namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_3_1 : VbxForm
	{
		/// <summary>
		/// Unsaved-edit flag: 0 means nothing is pending. Command buttons set it to -1, and a
		/// completed save sets it back to 0. GridManager and FormManager helpers receive it by ref
		/// and may change it, and Frm_Ext_Msg reads it before exit, new and print.
		/// </summary>
		private int Changes;
		/// <summary>
		/// When this is -1, Grid1_RowColChange returns at once and skips editor placement and
		/// default filling.
		/// </summary>
		private int DontMove;
		/// <summary>
		/// Copied from GlobalConstants.PmSave in Load and passed to MessageStrings.Sec_Msg, which
		/// can block the save for the current user.
		/// </summary>
		private int FrmSave;
		private int FrmChk;
		/// <summary>
		/// Passed by ref to the grid and editor mouse-down helpers, then read by Grd_Pop_Fcs after
		/// a popup item runs, to decide where focus returns.
		/// </summary>
		private bool TextPop;
		/// <summary>
		/// Stays true while the designer's InitializeComponent runs, so Frm4_3_1_Resize returns
		/// before the grid and editor exist.
		/// </summary>
		private bool isInitializingComponent;

		/// <summary>
		/// Set to "mscfld" in Load and handed to FormManager.Frm_Frm_Lod.
		/// </summary>
		private string ThsFle = string.Empty;
		/// <summary>
		/// Cell text captured in Grid1_EnterCell. Grid1_LeaveCell compares against it, so totals
		/// are only recomputed when the cell really changed.
		/// </summary>
		private string EntDta = string.Empty;
		/// <summary>
		/// Snapshot built in Text2_Enter as "text\trow\tcol", for example "980.00\t4\t12".
		/// Text2_Leave consumes it token by token to learn which cell was being edited and what it
		/// held before.
		/// </summary>
		private string strGridFocusCellVal = string.Empty;
		/// <summary>
		/// One context menu shared with GridManager.Grd_Mse_Dwn by ref. It is disposed in
		/// Frm4_3_1_Closed.
		/// </summary>
		private ContextMenuStrip popup = new ContextMenuStrip();
		/// <summary>
		/// Full designer caption, kept so each resize fits the title from the same full text rather
		/// than from an already shortened one.
		/// </summary>
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Base heights in pixels, scaled by dpiFactor in Load. With a factor of 1.5 they become 30
		/// and 60. The double height is used for rows whose vendor cell holds a second line.
		/// </summary>
		private int singleRowHeight = 20;
		private int doubleRowHeight = 40;
		/// <summary>
		/// Controls passed to Grd_Lfc when the grid loses focus. Load fills it with the five
		/// command buttons.
		/// </summary>
		private List<Control> otherGridControls = new List<Control>();

		/// <summary>
		/// Grid1 column indexes. The numbering starts at 1 because column 0 is the fixed row-header
		/// column (FixedCols is 1), and SecondaryPayeeName is 13. The order must match the 13
		/// comma-separated table.field entries that Load writes into Grid1.Tag.
		/// </summary>
		public enum GridColumn
		{
			Record = 1,
			Vendor,
			Job,
			InvoiceNumber,
			InvoiceDate,
			DueDate,
			DiscountDate,
			Status,
			InvoiceTotal,
			InvoiceNet,
			DiscountAvailable,
			SetToPay,
			SecondaryPayeeName
		}

		/// <summary>
		/// Sums the balance, discount and set-to-pay columns with GridManager.Grd_Ttl and shows
		/// each as currency. A total whose magnitude is 0.004 or less shows as blank, so a rounding
		/// residue such as 0.003 does not appear as "0.00". Edits, loads, clears and pay actions
		/// all call it.
		/// </summary>
		public void Dsp_Ttl()
		{
			decimal AmntSetToPay;
			AmntSetToPay = 0;
			decimal DiscSetToPay;
			DiscSetToPay = 0;
			decimal InvSetToPay;
			InvSetToPay = 0;

			InvSetToPay = GridManager.Grd_Ttl(Grid1, (int)GridColumn.InvoiceNet); //Invoice Balance
			DiscSetToPay = GridManager.Grd_Ttl(Grid1, (int)GridColumn.DiscountAvailable); //Discount Available
			AmntSetToPay = GridManager.Grd_Ttl(Grid1, (int)GridColumn.SetToPay); //Set to Pay

			if (Math.Abs(InvSetToPay) > 0.004m)
			{
				lbl_InvTtl.Text = MBString.Str_Fmt_Cur(InvSetToPay);
			}
			else
			{
				lbl_InvTtl.Text = "";
			}

			if (Math.Abs(DiscSetToPay) > 0.004m)
			{
				lbl_DiscTtl.Text = MBString.Str_Fmt_Cur(DiscSetToPay);
			}
			else
			{
				lbl_DiscTtl.Text = "";
			}

			if (Math.Abs(AmntSetToPay) > 0.004m)
			{
				lbl_SetToPay.Text = MBString.Str_Fmt_Cur(AmntSetToPay);
			}
			else
			{
				lbl_SetToPay.Text = "";
			}
		}

		/// <summary>
		/// Collects the rows directly below intRow that carry the same Record value, each followed
		/// by a tab. For example, if rows 5 and 6 share row 4's record and row 7 does not, the
		/// result for row 4 is "5\t6\t". If the next row already differs, the result is empty.
		/// Callers consume the list with Str_Nxt_Str.
		/// </summary>
		private string Find_Secondary_Rows(int intRow)
		{
			decimal NowRec = 0;
			StringBuilder sb = new StringBuilder();
			sb.Append("");
			decimal CurRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(intRow, (int)GridColumn.Record)); //Current Record Number
			int X2 = intRow + 1;


			while (true)
			{
				// The scan ends when X2 reaches Grid1.Rows - 1 or when a row with a different
				// record appears.
				if (X2 >= Grid1.Rows - 1) break;
				NowRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(X2, (int)GridColumn.Record)); //Now Record Number
				if (NowRec == CurRec)
				{
					sb.Append(X2.ToString() + "\t");
					X2++;
				}
				else
				{
					break;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Walks upward until the Record value changes and returns the first row of the matching
		/// run. For example, if rows 3 to 5 hold record 12 and row 2 holds 9, a call for row 5
		/// visits rows 4, 3 and 2, stops at 2 and returns 3. It needs a row above the group whose
		/// record differs.
		/// </summary>
		private int Find_Primary_Row(int intRow)
		{
			decimal NowRec = 0;
			decimal CurRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(intRow, (int)GridColumn.Record)); //Current Record Number
			int X2 = intRow;

			do
			{
				X2 = X2 - 1;
				NowRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(X2, (int)GridColumn.Record)); //Now Record Number
			} while (NowRec == CurRec);
			return X2 + 1;
		}

		private void ConfigureToolBar()
		{
			// Only the save button, its separator and the print button stay on the toolbar.
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave",
				"btnSaveSeparator",
				"btnPrint"});

			// Every remaining ToolStripButton is routed to Btn_Cmd_Click, which dispatches by
			// Name. The separator is not a ToolStripButton, so it gets no handler.
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += new System.EventHandler(Btn_Cmd_Click);
				}
			}
		}

		/// <summary>
		/// FormManager.Frm_Nxt_Tab runs first. Then the button's Name picks the matching menu
		/// handler, so toolbar and menu share one code path. Names other than btnSave and btnPrint
		/// do nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			ToolStripButton thisButton = (ToolStripButton)eventSender;

			string buttonName = thisButton.Name;

			switch (buttonName)
			{
				case "btnSave":
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnPrint":
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
				default:
					break;
			}
		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Opens the lookup window for the current cell through Grd_Wnd, the same call the
			// popup item at index 0 makes.
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}

		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Btn_View has seven slots, but only 1, 5 and 6 are filled. The sender's slot picks
			// the Selection, Drill Down or Vendor Totals menu handler, which is passed its own
			// menu item as sender.
			int Index = Array.IndexOf(this.Btn_View, eventSender);
			switch (Index)
			{
				case 1:
					Mnu_Selection_Click(Mnu_Selection, eventArgs);
					break;
				case 5:
					Mnu_DrillDwn_Click(Mnu_DrillDwn, eventArgs);
					break;
				case 6:
					Mnu_Total_Click(Mnu_Total, eventArgs);
					break;
			}
			this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = false;
			this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = true;
		}

		/// <summary>
		/// Index 1 sets Open, 2 sets Review, 3 pays the selection, 4 clears the pay amounts and 5
		/// pays even past the discount date. Menu items and Grid1_DblClick call this method with
		/// the matching CmdBtn element, so that Array.IndexOf finds the index. A sender that is not
		/// in the array gives -1 and falls to the default case.
		/// </summary>
		private void CmdBtn_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string Nme = string.Empty;
			int X1 = 0;
			int X2 = 0;
			int EndRow = 0;
			int intStartRow = 0;
			int intEndRow = 0;
			decimal canpay = 0;
			StringBuilder SB = new StringBuilder();
			SB.Append(string.Empty);

			int Index = Array.IndexOf(this.CmdBtn, eventSender);
			switch (Index)
			{
				case 1:
					Nme = "Open";
					// Both status cases mark the form as changed even if no cell was altered.
					SetStatus(Nme);
					Changes = -1;
					break;
				case 2:
					Nme = "Review";
					SetStatus(Nme);
					Changes = -1;
					break;
				case 3:
					Changes = -1;
					//Pay in Full 

					if (Grid1.RowSel >= Grid1.Row)
					{
						// Grid1.Row is the current cell and RowSel the other end of the selection,
						// and either can be larger. The range is put in order so the loop always
						// runs top to bottom.
						intStartRow = Grid1.Row;
						intEndRow = Grid1.RowSel;
					}
					else
					{
						intStartRow = Grid1.RowSel;
						intEndRow = Grid1.Row;
					}

					EndRow = intEndRow;
					// The list of declined records starts with a tab, so each entry is enclosed by
					// tabs. Searching for "\t" + record + "\t" then matches whole values only:
					// after record 12 is declined the list is "\t12\t", and a search for record 1
					// ("\t1\t") does not match it.
					SB = new StringBuilder("\t");

					for (X1 = intStartRow; X1 <= intEndRow; X1++)
					{
							// The payable amount is the balance minus the available discount. For
							// example, 1000.00 - 20.00 gives 980.00, which goes into the Set To
							// Pay cell.
							canpay = MBString.Str_Num_Val(Grid1.get_TextMatrix(X1, (int)GridColumn.InvoiceNet)) - MBString.Str_Num_Val(Grid1.get_TextMatrix(X1, (int)GridColumn.DiscountAvailable));

							// A zero difference clears the Set To Pay cell instead of writing
							// 0.00.
							if (Math.Abs(canpay) > decimal.Zero)
							{
								// A secondary row's status is read from its primary row, so the
								// status check and any change to Open use X2, while the amount is
								// written to row X1.
								if (Grid1.get_TextMatrix(X1, (int)GridColumn.SecondaryPayeeName) != "")
								{
									X2 = Find_Primary_Row(X1); //Find primary row that secondary payee fell under
								}
								else //This is a primary payee
								{
									X2 = X1; //Set current row to primary payee
								}

								//////////Check for any invoices that might be in 'Review' status before paying
								if (Grid1.get_TextMatrix(X2, (int)GridColumn.Status).ToUpper() == "REVIEW")
								{
									// IndexOf returning -1, so the sum is 0, means this record has
									// not been declined yet, and only then is the user asked.
									// After a Yes the primary row becomes Open, so later rows of
									// the same invoice take the else branch and are paid without
									// another prompt. After a No they stay unpaid without further
									// prompts.
									if (SB.ToString().IndexOf("\t" + Grid1.get_TextMatrix(X1, (int)GridColumn.Record) + "\t") + 1 == 0) //To avoid continuous popups by making sure this record wasn't already hit
									{
										if (MBMessageBox.mbMsgBox("Pay review status invoice?", 36, "") == MBMessageBox.mbYes)
										{
											Grid1.set_TextMatrix(X2, (int)GridColumn.Status, "Open");
											Grid1.set_TextMatrix(X1, (int)GridColumn.SetToPay, MBString.Str_Fmt_Cur(canpay));
										}
										else
										{
											SB.Append(Grid1.get_TextMatrix(X1, (int)GridColumn.Record) + "\t");
										}
									}
								}
								else
								{
									Grid1.set_TextMatrix(X1, (int)GridColumn.SetToPay, MBString.Str_Fmt_Cur(canpay));
								}
							}
							else
							{
								Grid1.set_TextMatrix(X1, (int)GridColumn.SetToPay, "");
							}
					}

					// Unless the selection ends on the last grid row, focus returns to the grid
					// and a Down key is queued with SendKeys, so the cursor moves to the row below
					// the one just processed.
					if (EndRow < Grid1.Rows - 1)
					{
						FormManager.Frm_Set_Fcs(Grid1);
						System.Windows.Forms.SendKeys.Send("{DOWN}");
					}

					Grid1.MakeCellVisible();
					try
					{
						// The second focus call is wrapped so a failure is only logged and the
						// totals are still refreshed.
						FormManager.Frm_Set_Fcs(Grid1);
					}
					catch (Exception ex)
					{
						Diagnostics.Log.Exception(ex, "", "");
					}
					Dsp_Ttl();
					break;
				case 4:
					//No Pay

					Changes = -1;

					// No Pay clears the Set To Pay cells in the ordered range and leaves status
					// and discount alone.
					if (Grid1.RowSel >= Grid1.Row)
					{
						EndRow = Grid1.RowSel;
						X1 = Grid1.Row;
						for (; X1 <= Grid1.RowSel; X1++)
						{
							Grid1.set_TextMatrix(X1, (int)GridColumn.SetToPay, "");
						}
					}
					else
					{
						EndRow = Grid1.Row;
						X1 = Grid1.RowSel;
						for (; X1 <= Grid1.Row; X1++)
						{
							Grid1.set_TextMatrix(X1, (int)GridColumn.SetToPay, "");
						}
					}

					if (EndRow < Grid1.Rows - 1)
					{
						FormManager.Frm_Set_Fcs(Grid1);
						System.Windows.Forms.SendKeys.Send("{DOWN}");
					}

					Grid1.MakeCellVisible();

					try
					{
						FormManager.Frm_Set_Fcs(Grid1);
					}
					catch (Exception ex)
					{
						Diagnostics.Log.Exception(ex, "", "");
					}
					Dsp_Ttl();
					break;
				case 5:
					//Pay Even if past discount date

					Changes = -1;

					if (Grid1.RowSel >= Grid1.Row)
					{
						EndRow = Grid1.RowSel;
						X1 = Grid1.Row;
						for (; X1 <= Grid1.RowSel; X1++)
						{
							// A case-insensitive test on up to the first four characters, so a
							// cell shorter than four characters does not throw. "Past 25.00" has
							// its first four characters removed and becomes " 25.00", making the
							// discount count again.
							if (Grid1.get_TextMatrix(X1, (int)GridColumn.DiscountAvailable).ToUpper().Substring(0, Math.Min(Grid1.get_TextMatrix(X1, (int)GridColumn.DiscountAvailable).ToUpper().Length, 4)) == "PAST")
							{
								Nme = Grid1.get_TextMatrix(X1, (int)GridColumn.DiscountAvailable).Substring(4);
								Grid1.set_TextMatrix(X1, (int)GridColumn.DiscountAvailable, Nme);
							}
						}
						// Pay in full is then run on the same selection, so the amount written
						// uses the discount that was just restored.
						CmdBtn_Click(CmdBtn[3], eventArgs); //Pay In Full
						break;
					}
					else
					{
						EndRow = Grid1.Row;
						X1 = Grid1.RowSel;
						for (; X1 <= Grid1.Row; X1++)
						{
							if (Grid1.get_TextMatrix(X1, (int)GridColumn.DiscountAvailable).ToUpper().Substring(0, Math.Min(Grid1.get_TextMatrix(X1, (int)GridColumn.DiscountAvailable).ToUpper().Length, 4)) == "PAST")
							{
								Nme = Grid1.get_TextMatrix(X1, (int)GridColumn.DiscountAvailable).Substring(4);
								Grid1.set_TextMatrix(X1, (int)GridColumn.DiscountAvailable, Nme);
							}
						}
						CmdBtn_Click(CmdBtn[3], eventArgs); //Pay In Full
						break;
					}
				default:
					//nothing
					break;
			}
		}

		/// <summary>
		/// "Review" goes to Change_Status_To_Review, which can ask questions and clear amounts. Any
		/// other name turns rows whose status starts with "R" into "Open", and other statuses such
		/// as Dispute stay as they are. The Math.Min length guard avoids an exception on an empty
		/// cell.
		/// </summary>
		private void SetStatus(string Nme)
		{
			int intStartRow = 0;
			int intEndRow = 0;
			int X1 = 0;

			if (Grid1.RowSel >= Grid1.Row)
			{
				intStartRow = Grid1.Row;
				intEndRow = Grid1.RowSel;
			}
			else
			{
				intStartRow = Grid1.RowSel;
				intEndRow = Grid1.Row;
			}

			if (Nme == "Review")
			{
				Change_Status_To_Review(intStartRow, intEndRow);
			}
			else
			{
				for (X1 = intStartRow; X1 <= intEndRow; X1++)
				{
					if (Grid1.get_TextMatrix(X1, (int)GridColumn.Status).Substring(0, Math.Min(Grid1.get_TextMatrix(X1, (int)GridColumn.Status).Length, 1)) == "R")
					{
						Grid1.set_TextMatrix(X1, (int)GridColumn.Status, "Open");
					}
				}
			}
		}

		/// <summary>
		/// Marks the rows from intStartRow to intEndRow for review. An invoice that already has a
		/// pay amount on itself or any of its secondaries needs confirmation, and then all of those
		/// amounts are cleared.
		/// </summary>
		private void Change_Status_To_Review(int intStartRow, int intEndRow)
		{
			int SY = 0;
			string PuRcs = string.Empty;
			string tmpStr = string.Empty;
			bool HitSet = false;
			int locrec = 0;

			// Leading secondary rows in the selection are skipped so processing starts on a
			// primary row. If every selected row is a secondary, SY ends at intEndRow + 1 and the
			// second loop does not run.
			for (SY = intStartRow; SY <= intEndRow; SY++)
			{
				if (Grid1.get_TextMatrix(SY, (int)GridColumn.SecondaryPayeeName) == "")
				{
					break;
				}
			}

			intStartRow = SY;

			for (SY = intStartRow; SY <= intEndRow; SY++)
			{
				PuRcs = Find_Secondary_Rows(SY); //All the secondaries for this invoice
				HitSet = false;

				if (Grid1.get_TextMatrix(SY, (int)GridColumn.SetToPay) != "")
				{
					HitSet = true;
				}
				else
				{
					// The secondary list is copied because Str_Nxt_Str shortens it through ref,
					// and PuRcs is still needed if the amounts must be cleared.
					tmpStr = PuRcs;
					while (tmpStr.Length > 0)
					{
						// The loop ends only because Str_Nxt_Str removes each token it returns
						// from tmpStr.
						locrec = int.Parse(MBString.Str_Nxt_Str(1, ref tmpStr, "\t"));
						if (Grid1.get_TextMatrix(locrec, (int)GridColumn.SetToPay) != "")
						{
							HitSet = true;
							break;
						}
					}
				}

				if (HitSet)
				{
					if (MBMessageBox.mbMsgBox("Changing status to Review will remove the Set To Pay amounts for this invoice.\n\nDo you want to continue?", 36, "") == MBMessageBox.mbYes)
					{
						// Pending window messages are handled after the message box closes and
						// before the grid cells are rewritten.
						System.Windows.Forms.Application.DoEvents();

						// Only an Open invoice becomes Review. An invoice in another status still
						// loses its pay amounts once the user confirms.
						if (Grid1.get_TextMatrix(SY, (int)GridColumn.Status).Substring(0, Math.Min(Grid1.get_TextMatrix(SY, (int)GridColumn.Status).Length, 1)) == "O")
						{
							Grid1.set_TextMatrix(SY, (int)GridColumn.Status, "Review");
						}

						Grid1.set_TextMatrix(SY, (int)GridColumn.SetToPay, "");
						while (PuRcs.Length > 0)
						{
							// SY is reused here, so after the last secondary it points at that
							// secondary's row. The outer loop then continues after it and does not
							// handle those rows again.
							SY = int.Parse(MBString.Str_Nxt_Str(1, ref PuRcs, "\t"));
							Grid1.set_TextMatrix(SY, (int)GridColumn.SetToPay, "");
						}
					}
				}
				else if (Grid1.get_TextMatrix(SY, (int)GridColumn.Status).Substring(0, Math.Min(Grid1.get_TextMatrix(SY, (int)GridColumn.Status).Length, 1)) == "O")
				{
					Grid1.set_TextMatrix(SY, (int)GridColumn.Status, "Review");
				}
			}
		}

		/// <summary>
		/// Scales the row heights, binds the grid columns to their table fields, wires the toolbar
		/// and the F7 menu handlers, and loads the form through Frm_Frm_Lod. Redraw stays off while
		/// the grid is set up. The invoices themselves are loaded later, in Frm4_3_1_Shown.
		/// </summary>
		private void Frm4_3_1_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			singleRowHeight = (int)(singleRowHeight * GlobalConstants.dpiFactor);
			doubleRowHeight = (int)(doubleRowHeight * GlobalConstants.dpiFactor);

			FrmSave = GlobalConstants.PmSave;
			FrmChk = GlobalConstants.PmChk;
			this.Grid1.Redraw = false;

			// Thirteen table.field entries, one per GridColumn value from Record to
			// SecondaryPayeeName and in the same order.
			Grid1.Tag = "mscfld.rec4_3,mscfld.vnd4_3,mscfld.job4_3,mscfld.inv4_3,mscfld.idt4_3,mscfld.due4_3,mscfld.dsc4_3,mscfld.stat43,acpinv.invttl,acpinv.invnet,acpinv.dscavl,acpinv.setpay,scdpay.paynme";


			lbl_InvTtl.Text = "";
			lbl_DiscTtl.Text = "";
			lbl_SetToPay.Text = "";

			this.ThsFle = "mscfld";
			this.formBasicCaption = this.Text;

			// ConfigureToolBar runs before Frm_Frm_Lod, so the toolbar is already cut down when
			// the form loads.
			ConfigureToolBar();

			//Store controls that we can't lose focus to when on the grid
			otherGridControls = new List<Control> { CmdBtn[1], CmdBtn[2], CmdBtn[3], CmdBtn[4], CmdBtn[5] };

			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

			// A width of 0 hides the column from the user while its text can still be read and
			// written by code.
			Grid1.set_ColWidth((int)GridColumn.Record, 0); //hide record number
			Grid1.set_ColWidth((int)GridColumn.SecondaryPayeeName, 0); //hide secondary payee name
			Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 1.ToString() + "," + 13.ToString(), "-1,-1");

			this.Grid1.Redraw = true;

			// Non-supervisors lose the View menu. It is removed before the loop below, so no F7
			// handlers are attached for its items.
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr) == false)
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			// Items[1] is the grid-sum label, the second item in the status strip. It starts empty
			// until a selection is summed.
			StatusBar1.Items[1].Text = string.Empty;

			// Add handler to each popup menu to listen for the F7 key so we
			// can enable or disable Option Security without accessing the menu
			// button.
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				AddMenuItemHandlers(menuItem);
			}

			//Size form on load
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		/// <summary>
		/// Only closes started by the user, Windows shutdown or Task Manager ask about unsaved
		/// changes. Frm_Ext_Msg returning 2 cancels the close. Returning 6 runs the save and still
		/// cancels the close if Changes is not 0 afterwards, because the save stopped early.
		/// </summary>
		private void Frm4_3_1_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;
			if (Cancel == System.Windows.Forms.CloseReason.WindowsShutDown || Cancel == System.Windows.Forms.CloseReason.UserClosing || Cancel == System.Windows.Forms.CloseReason.TaskManagerClosing)
			{
				switch (FormManager.Frm_Ext_Msg(Changes))
				{
					case 2:
						eventArgs.Cancel = true;
						break;
					case 6:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0)
						{
							eventArgs.Cancel = true;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Keeps the editor and lookup button lined up with the grid after a resize. The title is
		/// then recomputed from formBasicCaption to fit the new width.
		/// </summary>
		private void Frm4_3_1_Resize(Object eventSender, System.EventArgs eventArgs)
		{
			if (isInitializingComponent)
			{
				return;
			}

			try
			{
				Grid1.Redraw = true;
				GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
				// When a default text is waiting in the cell and the cell is now partly hidden,
				// TextOffset is reset to 0.
				if (Convert.ToString(Grid1.TextDefault).Trim().Length > 0)
				{
					if (!Grid1.RowIsFullyVisible || !Grid1.ColIsFullyVisible)
					{
						Grid1.TextOffset = 0;
					}
				}

			}
			catch (Exception ex)
			{
				Diagnostics.Log.Exception(ex, "", "");
			}

			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		/// <summary>
		/// Removes the F7 handlers that Load added, disposes the shared popup and unloads the form
		/// through FormManager.Frm_Unl_Glb.
		/// </summary>
		private void Frm4_3_1_Closed(Object eventSender, System.EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(menuItem);
			}
			popup.Dispose();
			FormManager.Frm_Unl_Glb(this);
		}

		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool moveIntoDescCell = false;

			// Second parameter determines if it should restore
			// lines after sorting by setting to true
			GridManager.Grd_Srt(Grid1, false, ref moveIntoDescCell);

			// After sorting, any multi-cell selection no longer points at the same data, so it is
			// cleared and the current row and column headers are repainted.
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		/// <summary>
		/// What a double-click does depends on the column. On Status it switches Open to Review
		/// (with the confirmation rules) or Review to Open. On the two amount columns it pays or
		/// un-pays depending on whether Set To Pay is empty. On Discount Available and Set To Pay
		/// it opens the editor. On any other column it drills down.
		/// </summary>
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (Grid1.Col)
			{
				case (int)GridColumn.Status: //Status
					if (Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Status).Substring(0, Math.Min(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Status).Length, 1)) == "O")
					{
						Change_Status_To_Review(Grid1.Row, Grid1.Row); //Start and end rows, the same on a Dbl Click
					}
					else if (Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Status).Substring(0, Math.Min(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Status).Length, 1)) == "R")
					{
						Grid1.set_TextMatrix(Grid1.Row, (int)GridColumn.Status, "Open");
					}
					break;
				case (int)GridColumn.InvoiceTotal: //Invoice Total
				case (int)GridColumn.InvoiceNet: //Invoice Balance
					if (Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.SetToPay) == "")
					{
						CmdBtn_Click(CmdBtn[3], eventArgs); //Pay in full
					}
					else
					{
						CmdBtn_Click(CmdBtn[4], eventArgs); //No pay
					}
					break;
				case (int)GridColumn.DiscountAvailable: //Discount Available
				case (int)GridColumn.SetToPay: //Set To Pay
					GridManager.Grd_Dbc(Grid1, Text2);
					break;
				default:
					this.Mnu_DrillDwn_Click(Mnu_DrillDwn, eventArgs);
					break;
			}
		}

		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// This is the cell text before any edit, which Grid1_LeaveCell compares against.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

		/// <summary>
		/// Insert, Delete and Ctrl+V/Ctrl+X are refused. Arrow keys keep a multi-row selection, and
		/// any other key first shrinks the selection to the current row. The key is then passed to
		/// the shared GridManager handlers.
		/// </summary>
		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int RowAfterChange = 0;
			int Shift = EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers);

			switch (eventArgs.KeyCode)
			{
				case System.Windows.Forms.Keys.Insert:
				case System.Windows.Forms.Keys.Delete:
					MBMessageBox.mbMsgBox("Insert, delete, cut and paste are not allowed.");
					return;
				case System.Windows.Forms.Keys.V:
				case System.Windows.Forms.Keys.X:
					if (Shift == 2)
					{ //ctrl+V or ctrl+X are not allowed
						MBMessageBox.mbMsgBox("Insert, delete, cut and paste are not allowed.");
						return;
					}
					break;

					//***While in multi-select mode, the up and down arrow keys move what is known as the
					//'Current Cell' to a different position within the selected range. For this reason, the
					//selection is left alone when using the arrow keys.
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					break;
				default:
					// Shrinking RowSel to Row makes the key apply only to the current row and not
					// to a whole range.
					if (Grid1.RowSel != Grid1.Row)
					{
						Grid1.RowSel = Grid1.Row;
					}
					break;
			}

			GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);

			GridManager.Grd_Dwn(ref RowAfterChange, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Grid1);
			}
		}

		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii;
			// Escape, ASCII 27, is swallowed by setting KeyChar to 0 and then acts like File >
			// Exit.
			if (eventArgs.KeyChar == (char)27)
			{
				eventArgs.KeyChar = (char)0;
				EventArgs temp = new EventArgs();
				Mnu_Exit_Click(Mnu_Exit, temp);
			}
			else
			{
				KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
			}
		}

		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool isGridRedrawing;
			isGridRedrawing = Grid1.Redraw;

			// Totals are recomputed only when the cell text differs from the value captured on
			// entry.
			if (EntDta != Grid1.CtlText)
			{
				Dsp_Ttl();
			}

			GridManager.Grd_Lvc(Grid1);
		}

		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1], otherGridControls);
		}

		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// The Status column passes a longer list of popup item indexes to Grd_Mse_Dwn than the
			// other columns do.
			if (Grid1.Col == (int)GridColumn.Status) //Status
			{
				GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "4,6,8,9,17,18", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
			}
			else
			{
				GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "4,6,8,9", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
			}
		}

		private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
		{
			// Shows the sum of the selected cells in the second status-bar item.
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal Amt;
			Amt = 0;
			int findPriRow = 0;
			// The move-guard flag stops all processing here while it is -1.
			if (DontMove == -1)
			{
				return;
			}

			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
			// Loads and row-height passes turn Redraw off, so moves during them skip the
			// status-bar sum and the default filling below.
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
	
				switch (Grid1.Col)
				{
					case (int)GridColumn.DiscountAvailable: //Discount Available
						// On a secondary row the Discount Available cell is reset through
						// Grd_Prop_Reset.
						if (Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.SecondaryPayeeName) != "")
						{
							GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
						}

						break;
					case (int)GridColumn.SetToPay: //Set To Pay
						//If the current "Set to Pay" is empty then fill it with the outstanding amount if the status is "Open".
						if (Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.SetToPay) == "")
						{
							if (Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.SecondaryPayeeName) != "") //If this is not a primary record,
							{
								findPriRow = Find_Primary_Row(Grid1.Row); //the primary row that secondary payee fell under
							}
							else //This is a primary payee
							{
								findPriRow = Grid1.Row; //Set current row to primary payee
							}

							// The default is offered only when the invoice's primary row is Open.
							// For example, balance 1000.00 and discount 20.00 give a default of
							// 980.
							if (Grid1.get_TextMatrix(findPriRow, (int)GridColumn.Status).ToUpper() == "OPEN") //Status--make sure it's an open status invoice before filling
							{
								Amt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.InvoiceNet)) - MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.DiscountAvailable)); //InTot - DisAvl
								GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Num(Amt, 0));
							}
						}

						break;
				}

				if (Convert.ToString(Grid1.TextDefault).Trim().Length > 0)
				{
					if (!Grid1.RowIsFullyVisible || !Grid1.ColIsFullyVisible)
					{
						Grid1.TextOffset = 0;
					}
				}
			}
		}

		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}


		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (HelpManager helpMdl = new HelpManager(HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
				helpMdl.ShowHelp(HelpContextID);
		}

		/// <summary>
		/// Frm_Ext_Msg returning 2 stops the exit. Returning 6 saves first and stops if Changes is
		/// still not 0 afterwards.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			this.Close();
		}

		public void Mnu_DrillDwn_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Drill down works only on a single-row selection.
			if (Grid1.Row != Grid1.RowSel)
				return;

			string TheRecord = string.Empty;
			// The Vendor column opens actpay and the Job column opens actrec, each with the number
			// parsed from the cell. Every other column opens acpinv with the hidden record number.
			// GlobalConstants.DlgDrl carries the record to the form that is opened.
			switch (Grid1.Col)
			{
				case (int)GridColumn.Vendor: //Vendor record number
					TheRecord = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Vendor)).ToString();
					// A cell without a usable number parses to 0 and gives the "unable to locate"
					// message instead.
					if (double.Parse(TheRecord) != 0)
					{
						GlobalConstants.DlgDrl = TheRecord;
						FormManager.Frm_Shw_Tbl("actpay");
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to locate matching record in Accounts Payable table.");
					}
					break;
				case (int)GridColumn.Job: //Job record number
					TheRecord = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Job)).ToString();
					if (double.Parse(TheRecord) != 0)
					{
						GlobalConstants.DlgDrl = TheRecord;
						FormManager.Frm_Shw_Tbl("actrec");
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to locate matching record in Accounts Receivable table.");
					}
					break;
				default: //Invoice Record Number
					TheRecord = Grid1.get_TextMatrix(Grid1.Row, (int)GridColumn.Record).Trim();
					if (TheRecord != "")
					{
						GlobalConstants.DlgDrl = TheRecord;
						FormManager.Frm_Shw_Tbl("acpinv");
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to locate matching record in Payable Invoices table.");
					}
					break;
			}
		}

		public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

		}

		/// <summary>
		/// Asks about unsaved changes the same way Exit does, then clears the form and the grid and
		/// puts every row back to single height. It also resets the selection buffer, the entry
		/// snapshot and the totals.
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			this.Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);

			//Reset back to smaller rows if user hit save without pulling invoices.
			for (int rowindex = 1; rowindex <= Grid1.Rows - 1; rowindex++)
			{
				// Rows loaded with secondary payees were made double height, so each row is reset
				// here.
				Grid1.set_RowHeight(rowindex, singleRowHeight);
			}
			this.Grid1.Redraw = true;

			GlobalConstants.GrdClp43 = "";
			EntDta = "";
			Dsp_Ttl();
		}

		public void Mnu_NoPay_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Each menu item forwards the matching CmdBtn element so CmdBtn_Click resolves the
			// same index as a button click.
			CmdBtn_Click(CmdBtn[4], eventArgs);
		}

		public void Mnu_Open_Click(Object eventSender, System.EventArgs eventArgs)
		{
			CmdBtn_Click(CmdBtn[1], eventArgs);
		}

		public void Mnu_Past_Click(Object eventSender, System.EventArgs eventArgs)
		{
			CmdBtn_Click(CmdBtn[5], eventArgs);
		}

		public void Mnu_Pay_Click(Object eventSender, System.EventArgs eventArgs)
		{
			CmdBtn_Click(CmdBtn[3], eventArgs);
		}

		/// <summary>
		/// Index 0 opens the lookup window. Other indexes go to GridManager.Grd_Btn, with
		/// row-height and vendor-text handling around it for indexes 17, 18 and 10.
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int count = 0;
			Grid1.Refresh();

			switch (Array.IndexOf(this.Mnu_Pop, eventSender))
			{
				case 0:
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				default:
					if ((Array.IndexOf(this.Mnu_Pop, eventSender) == 17) || (Array.IndexOf(this.Mnu_Pop, eventSender) == 18))
					{
						//In order to get the prompt at the right size, we need to restore
						//any selected lines back to singleRowHeight, then go back through and
						//enlarge them to 40, i.e., show the double lines.
						//Otherwise the prompt doesn't show the 1st line all the way.
						Grid1.Redraw = false;
						// Before the action every row goes back to single height, and the vendor
						// cell is cut at the first " And\r". For example, "V And\r   P" becomes
						// "V". This removes the secondary name that was appended earlier.
						for (int indexRow = 1; indexRow <= Grid1.Rows - 1; indexRow++)
						{
							Grid1.set_RowHeight(indexRow, singleRowHeight);
							string tmpSecPayeeName = Grid1.get_TextMatrix(indexRow, (int)GridColumn.Vendor);
							Grid1.set_TextMatrix(indexRow, (int)GridColumn.Vendor, MBString.Str_Nxt_Str(1, ref tmpSecPayeeName, " And\r"));
						}
						Grid1.Redraw = true;
					}
					// The popup item's grid action is carried out by Grd_Btn, which may change
					// Changes and the editor.
					GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);

					if ((Array.IndexOf(this.Mnu_Pop, eventSender) == 17) || (Array.IndexOf(this.Mnu_Pop, eventSender) == 18))
					{
						Grid1.Redraw = false;
						//*** It's necessary to put lines of secondary payees in with their "mother" primary since some
						//*** secondary pay amts are blank and thus they'd not show i.e., grid lines would be out of order.
						Move_Secondary_Lines();

						//Get user's lookup selections...and update interface...
						for (int lstcount = 1; lstcount <= Grid1.Rows - 1; lstcount++)
						{
							// After the action each secondary row gets double height and an empty
							// Discount Date cell. Its vendor cell gets " And\r", then (katx * 2) +
							// 3 spaces, then the payee name. For example, katx 4 gives 11 spaces.
							if (Grid1.get_TextMatrix(lstcount, (int)GridColumn.SecondaryPayeeName).Length > 0)
							{
								//Vendor is secondary pay ...so...now lengthen the cell and
								//append the secondaryPayeeName to the cell.
								Grid1.set_RowHeight(lstcount, doubleRowHeight);
								//Erase payment date which we stored in here . There is no place to reference the payment date
								Grid1.set_TextMatrix(lstcount, (int)GridColumn.DiscountDate, "");

								int katx = 0;
								bool isLetter;
								isLetter = MBString.Str_Not_Ins(0, Grid1.get_TextMatrix(lstcount, (int)GridColumn.Vendor), "0123456789", out katx);

								count = (katx * 2) + 3;

								Grid1.set_TextMatrix(lstcount, (int)GridColumn.Vendor, Grid1.get_TextMatrix(lstcount, (int)GridColumn.Vendor) + " And\r" + new string(' ', count) + Grid1.get_TextMatrix(lstcount, (int)GridColumn.SecondaryPayeeName));
							}
						}

						Grid1.Redraw = true;
					}

					// After index 10 all rows are set back to single height.
					if (Array.IndexOf(this.Mnu_Pop, eventSender) == 10)
					{
						//make sure lines are restored properly after user saves to file,
						//which sets lines to double, showing detail
						for (int hatx = 1; hatx <= Grid1.Rows - 1; hatx++)
						{
							Grid1.set_RowHeight(hatx, singleRowHeight);
						}
					}
					// The entry snapshot is refreshed so the next LeaveCell compares against the
					// text after the action.
					EntDta = Grid1.CtlText;
					break;
			}

			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}

		/// <summary>
		/// Moves each secondary row whose row above belongs to a different record to just below its
		/// primary row. Afterwards every invoice's rows are contiguous, which Find_Primary_Row and
		/// the save loop need.
		/// </summary>
		private void Move_Secondary_Lines()
		{
			decimal invoicerec;
			invoicerec = 0;

			int fatx = 0;
			string priLine = string.Empty;
			int deleterow = 0;
			for (int iatx = 1; iatx <= Grid1.Rows - 1; iatx++)
			{
				if (Grid1.get_TextMatrix(iatx, (int)GridColumn.SecondaryPayeeName) != "")
				{ //sec. pay to record
					invoicerec = MBString.Str_Num_Val(Grid1.get_TextMatrix(iatx, (int)GridColumn.Record)); //invoice record number

					if (MBString.Str_Num_Val(Grid1.get_TextMatrix(iatx - 1, (int)GridColumn.Record)) != invoicerec)
					{ //previous record is different record
						for (fatx = 1; fatx <= Grid1.Rows - 1; fatx++)
						{
							// The primary is the row with an empty secondary name and the same
							// record number.
							if ((Grid1.get_TextMatrix(fatx, (int)GridColumn.SecondaryPayeeName) == "") && (MBString.Str_Num_Val(Grid1.get_TextMatrix(fatx, (int)GridColumn.Record)) == invoicerec))
							{ //found a primary matching record, drop out
								break; //found primary
							}
						} //end fatx...primary now pointed to


						//add the secondary to the end of the primary record
						priLine = GridManager.Grd_Get(Grid1, iatx, iatx, 1, 0); //copy the secondary line
						// The copy is inserted right below the primary, ahead of any secondaries
						// already next to it.
						Grid1.AddItem(priLine, fatx + 1);

						// The original is removed after the copy is inserted, and the insertion
						// shifts it when it lands above. For example, primary row 1 and secondary
						// row 4: the copy goes in at row 2, the original moves to 5, and row 5
						// (iatx + 1) is deleted. With the primary at row 5 and the secondary at
						// row 2, the copy goes in at 6 and row 2 is deleted.
						if (fatx > iatx)
						{
							deleterow = iatx;
						}
						else
						{
							deleterow = iatx + 1;
						}
						Grid1.RemoveItem(deleterow);

						// Row iatx now holds a different line, so the index steps back and that
						// row is checked again.
						iatx = iatx - 1; //need to reset the one we currently hit
					} //was different record after all,
				} //secondary pay to record
			} //iatx...

			//***to adjust the postion of the grid rows manually
			GridManager.Grd_Ren(Grid1, 1);

		}

		/// <summary>
		/// Asks about unsaved changes like Exit, then sets report menu numbers 4, 3 and 1, the same
		/// numbers as in the window title, and opens ReportPrinting.
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}

			GlobalConstants.RptMn1 = 4;
			GlobalConstants.RptMn2 = 3;
			GlobalConstants.RptMn3 = 1;
			FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}

		public void Mnu_Review_Click(Object eventSender, System.EventArgs eventArgs)
		{
			CmdBtn_Click(CmdBtn[2], eventArgs);
		}

		/// <summary>
		/// Saves grid edits back to the invoice records. Each primary row is checked against stored
		/// data before anything is written, and saving stops with a message at an invoice whose
		/// secondary payee detail no longer matches.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A single connection serves all the reads. Each invoice's writes get their own
			// transaction, so invoices committed before a later failure stay saved.
			using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string ITxt = string.Empty;
				string ILst = string.Empty;
				string RecLok = string.Empty;
				int CurSts = 0;
				int NewSts = 0;
				decimal CurDsc = 0;
				decimal NewDsc = 0;
				decimal tmpSetToPay = 0;
				int i = 0;
				int SecCnt = 0;
				decimal CurRec = 0;
				decimal NewRec = 0;
				int locnt = 0;
				decimal testBal = 0;
				string TTx = string.Empty;
				string TFm = string.Empty;
				string TLk = string.Empty;
				decimal OldCalBal = 0;
				decimal OldSetPay = 0;
				decimal NewCalBal = 0;
				decimal NewSetPay = 0;
				bool isDiffBal = false;
				bool isDiffSetTo = false;
				string SelTxt = string.Empty;
				string FilTxt = string.Empty;
				string[] tmpPrFd = null;
				string tmpUPPP50 = string.Empty;
				int LineEnd = 0;

				// The save is dropped when the security check for the current user and FrmSave
				// returns true.
				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{
					return;
				}


				// The check reads the footer total written by Dsp_Ttl, so that total must be up to
				// date.
				if (MBString.Str_Num_Val(lbl_SetToPay.Text) < 0)
				{
					MBMessageBox.mbMsgBox("Reminder: Unable to save when total Set to Pay is less than 0!");
					return;
				}

				// Fnd_Lst gives the last row to process, and each primary row is checked against
				// the database before anything is written for it.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				int lstrow = GridManager.Fnd_Lst(Grid1);
				for (i = 1; i <= lstrow; i++)
				{
					isDiffBal = false; //restart testing 
					isDiffSetTo = false;
					// Secondary rows are skipped here because each is handled together with its
					// primary in the inner loop.
					if ((Grid1.get_TextMatrix(i, (int)GridColumn.SecondaryPayeeName) == "")) //ignore secondary added lines
					{
						CurRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.Record)); //current record number

						string tmpDsc = Grid1.get_TextMatrix(i, (int)GridColumn.DiscountAvailable);
						if (tmpDsc.ToUpper().StartsWith("PAST"))
						{ //check for 'Past' prefix
							// For example, "Past 20.00" loses its first four characters and
							// becomes 20.00, so the value compared and saved is the plain
							// discount.
							NewDsc = MBString.Str_Num_Val(tmpDsc.Substring(4).Trim());
						}
						else
						{
							NewDsc = MBString.Str_Num_Val(tmpDsc);
						}

						// The primary's own amount comes first. The inner loop then adds each
						// secondary's amount, so NewSetPay ends as the invoice's total.
						NewSetPay = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, (int)GridColumn.SetToPay));

						//1) read in the status, discount value and 'setto' values of the records
						RecLok = MiddleMan.GetField(connection, "acpinv", "status,dscavl,setpay,invnet", CurRec.ToString(), "recnum");
						CurSts = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RecLok, "\t"));
						CurDsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RecLok, "\t"));
						OldSetPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RecLok, "\t"));
						OldCalBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RecLok, "\t"));

						//2) read and add up the balances for the secondary pay to records, and count them
						SelTxt = "amount,balnce";
						FilTxt = "Select " + SelTxt + " From scdpay Where recnum  = " + CurRec.ToString();
						tmpPrFd = new string[3];
						RowData scdpayrow = MiddleMan_Extensions.ReadData(connection, FilTxt);
						List<string> scdpayDataList = scdpayrow.GetFieldData();
						testBal = 0;
						SecCnt = 0;
						foreach (string line in scdpayDataList)
						{
							tmpPrFd = MBString.ConvertToStringArray(line);
							// Only stored secondaries with an amount above zero are counted and
							// have their balances summed, to match the lines the grid shows.
							if (MBString.Str_Num_Val(tmpPrFd[1]) > 0) //amount above zero
							{
								testBal = testBal + MBString.Str_Num_Val(tmpPrFd[2]); //balance
								SecCnt++;
							}
						}


						//2a) also count the grid lines....
						LineEnd = i + 1;
						locnt = 0; //counting
						NewCalBal = 0; //also set this to zero first	
						do
						{
							NewRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(LineEnd, (int)GridColumn.Record));

							if (NewRec == CurRec) //found a match ...so move on..
							{

								TTx = Grid1.get_TextMatrix(LineEnd, (int)GridColumn.SecondaryPayeeName);//get name
								tmpSetToPay = MBString.Str_Num_Val(Grid1.get_TextMatrix(LineEnd, (int)GridColumn.SetToPay));

								NewSetPay = NewSetPay + tmpSetToPay;

								// NewCalBal adds up only the secondary lines' balances, so it can
								// be compared with the stored total in testBal.
								NewCalBal = NewCalBal + MBString.Str_Num_Val(Grid1.get_TextMatrix(LineEnd, (int)GridColumn.InvoiceNet)); //total it up

								//3)...compare the secondary's set to pay with the file...                  

								tmpUPPP50 = MBString.Str_Pad_Wrd(TTx, 50, false); //file record is stored and compared as an uppercase string ...so we need to resupply the pad

								SelTxt = "balnce,setpay"; //file store and pay balance for this secondary person
								// The name is padded to 50 characters, matched uppercase against
								// paynme with a trailing space, and has each quote doubled for the
								// SQL literal. For example, O'Hara becomes O''Hara.
								FilTxt = "Select " + SelTxt + " From scdpay Where recnum  = " + CurRec.ToString() + " And UCase$(paynme) = '" + tmpUPPP50.Replace("'", "''") + " '";
								tmpPrFd = new string[3];
								RowData secpayrow = MiddleMan_Extensions.ReadData(connection, FilTxt);
								List<string> secpayDataList = secpayrow.GetFieldData();
								if (secpayDataList.Count > 0)
								{
									tmpPrFd = MBString.ConvertToStringArray(secpayDataList[0]);
									// A secondary set to pay more than its stored balance blocks
									// the save.
									if (tmpSetToPay > MBString.Str_Num_Val(tmpPrFd[1])) //Set to Pay amount greater then calculated balance
									{
										isDiffBal = true;
									}

									// A secondary amount that differs from the stored setpay does
									// not block the save, but it forces a write even if the
									// primary did not change.
									if (tmpSetToPay != MBString.Str_Num_Val(tmpPrFd[2])) //Set to Pay amount doesn't matched Set to Pay field stored with secondary
									{
										isDiffSetTo = true;
									}
								}
								else
								{
									// If no stored secondary matches the name, the invoice is
									// treated as mismatched.
									isDiffBal = true;
								}
								LineEnd++;
								locnt++;
							}
						} while (NewRec == CurRec);



						//4) ...compare the grid's secondary lines against the file... 
						if (NewCalBal != testBal)
						{
							// For example, stored secondary balances 300 and 200 total 500. A grid
							// total of 480, or a different number of lines than stored, stops the
							// save.
							isDiffBal = true; //force reset
						}

						if (locnt != SecCnt)
						{ //force reset
							isDiffBal = true;
						}


						//to prevent messed up records...we first reset the whole record,
						//then reset each of the secondaries...and would stop saving 
						//at the first invalid secondary...

						if (isDiffBal)
						{ //messup in the secondaries, force reset of the whole record
							// Selects the invoice's rows from Record to Invoice Net and scrolls
							// the first row to about two rows below the top, never above row 1.
							// For example, invoice row 10 gives TopRow 8. Returning leaves Changes
							// as it was, so the remaining rows can still be saved later.
							Grid1.Col = (int)GridColumn.Record;
							Grid1.Row = i;
							Grid1.ColSel = (int)GridColumn.InvoiceNet;
							Grid1.RowSel = LineEnd - 1;
							Grid1.LeftCol = 1;
							locnt = Grid1.Row - 2;
							if (locnt < 1)
							{
								locnt = 1;
							}
							Grid1.TopRow = locnt;
							MBMessageBox.mbMsgBox("Unable to update Invoice# " + Grid1.get_TextMatrix(i, (int)GridColumn.InvoiceNumber) + ". The secondary payee detail for this invoice no longer matches the information in this grid.");
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							return;
						}
						else
						{
							//translate grid status numbers to match data file numbers
							if (Grid1.get_TextMatrix(i, (int)GridColumn.Status).ToUpper() == "OPEN")
							{
								// Status text becomes the stored code: Open 1, Review 2, Dispute
								// 3.
								NewSts = 1;
							}
							else if (Grid1.get_TextMatrix(i, (int)GridColumn.Status).ToUpper() == "REVIEW")
							{
								NewSts = 2;
							}
							else if (Grid1.get_TextMatrix(i, (int)GridColumn.Status).ToUpper() == "DISPUTE")
							{
								NewSts = 3;
							}

							if (CurSts < 4) //ok to process record --don't process any recs with incoming payments
							{

								// A write happens only when status, discount, total set to pay or
								// a secondary amount differs from what is stored.
								if ((CurSts != NewSts) || (OldSetPay != NewSetPay) || (CurDsc != NewDsc) || isDiffSetTo)
								{ //differences realized.
									try
									{

										// The primary row and its secondaries commit together, so
										// an invoice is never saved with only some of its payee
										// amounts.
										using (Transaction tran = connection.BeginTransaction())
										{
											//5) ...save primary...
											ITxt = "status\tdscavl\tsetpay";
											// The discount written is the "Past"-stripped NewDsc
											// used for the comparison.
											ILst = NewSts.ToString() + "\t" + NewDsc.ToString() + "\t" + NewSetPay.ToString();
											// The three ILst values are tab-joined in the same
											// order as the field names in ITxt.
											MiddleMan.IsUpdatedField(tran, "acpinv", ITxt, ILst, CurRec.ToString(), "recnum", false);

											//6) ...then save secondaries...
											for (int x = 1; x <= locnt; x++)
											{
												// Rows i + 1 to i + locnt are the secondary lines
												// counted in the scan above.
												tmpUPPP50 = MBString.Str_Pad_Wrd(Grid1.get_TextMatrix(i + x, (int)GridColumn.SecondaryPayeeName), 50, false); //file record is stored and compared as an uppercase string ...so we only need here for proper file naming
												TTx = "setpay";
												TLk = MBString.Str_Num_Val(Grid1.get_TextMatrix(i + x, (int)GridColumn.SetToPay)).ToString(); //set to pay
												TFm = "Select " + TTx + " from scdpay where recnum = " + CurRec.ToString() + " and UCase$(paynme) = '" + tmpUPPP50.Replace("'", "''") + " '";
												// Writes TLk into the setpay field of the scdpay row
												// chosen by the TFm query.
												MiddleMan.Dbs_Upd_Qry(tran, TFm, TTx, TLk);
											} //x..

											tran.Commit();
										}
									}
									catch (SQLException ex)
									{
										Diagnostics.Log.Exception(ex, "", "");
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										MBMessageBox.mbMsgBox("Some of the records might have saved, but the invoice record# " + CurRec.ToString() + " did not. Redisplay the selected records to determine which records still need to be proccessed.");
										System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
										// Changes is cleared so closing the window does not ask to
										// save again. The user is told to reload the invoices
										// instead.
										this.Changes = 0;
										return;
									}

								}//end of something different to record
							} //end of CurSts < 4
						}//end of no alignment issues with secondaries
					}//end of primary only pass
				} //end of i

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				// Changes is cleared first, so Mnu_New_Click is called with nothing pending and
				// then empties the grid.
				Changes = 0;
				Mnu_New_Click(Mnu_New, eventArgs);
			}
		}

		/// <summary>
		/// Shows InvoiceSelection and reads its result from GlobalConstants.GrdClp43: "CANCEL"
		/// leaves the grid as it is, an empty string clears it, and anything else is loaded into
		/// the grid. Certificate warnings sent back in WrnLst43 are shown afterwards in a
		/// scrollable message.
		/// </summary>
		public void Mnu_Selection_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Both globals are cleared before the dialog opens so data from an earlier
				// selection cannot be reused.
				GlobalConstants.GrdClp43 = "";
				GlobalConstants.WrnLst43 = "";
				FormManager.Frm_Shw_Frm(Forms.AP.InvoiceSelection.DefInstance, 1);

				if (GlobalConstants.GrdClp43 == "CANCEL")
				{
					GlobalConstants.GrdClp43 = "";
					Cursor.Current = System.Windows.Forms.Cursors.Default;
					return;
				}

				Grid1.Redraw = false;
				for (int Cnt = 1; Cnt <= Grid1.Rows - 1; Cnt++)
				{
					// Rows are reset to single height before new data arrives, so rows doubled
					// earlier do not keep their height.
					Grid1.set_RowHeight(Cnt, singleRowHeight);
				}

				if (GlobalConstants.GrdClp43.Trim().Length > 0)
				{
					string tmpStr = GlobalConstants.GrdClp43;
					// The global is cleared once copied, so a later reload cannot pick up this
					// selection again.
					GlobalConstants.GrdClp43 = "";
					GridManager.Grd_Put(Grid1, 1, 0, 1, 0, tmpStr);
					GridManager.Grd_Ren(Grid1, 1);

					// The double row height is needed for lines that show a secondary payee name.
					for (int Cnt = 1; Cnt <= Grid1.Rows - 1; Cnt++)
					{
						if (Grid1.get_TextMatrix(Cnt, (int)GridColumn.SecondaryPayeeName).Length > 0)
						{
							// The CHR165 marker in the vendor text becomes a line break, so the
							// vendor and the secondary payee show on two lines of a double-height
							// row.
							Grid1.set_TextMatrix(Cnt, (int)GridColumn.Vendor, Grid1.get_TextMatrix(Cnt, (int)GridColumn.Vendor).Replace(MBString.CHR165, "\r"));

							Grid1.set_RowHeight(Cnt, doubleRowHeight);
						}
					}

					//Snap in columns to fit the widest entry.
					GridManager.Grd_Sze(Grid1, 2, 2);

					if (Grid1.get_ColWidth((int)GridColumn.DiscountDate) > 0) // Discount Date
					{
						// A visible Discount Date column is given a fixed width after auto-sizing.
						// For example, with a dpiFactor of 1.25, 57 × 1.25 = 71.25, which becomes
						// 71.
						Grid1.set_ColWidth((int)GridColumn.DiscountDate, (int)(57 * GlobalConstants.dpiFactor));
					}

					Dsp_Ttl();

					//***
					if (GlobalConstants.WrnLst43.Length > 0)
					{
						GetExpiredVendorCertificateWarningsFromInvoiceSelectionForm(connection,
							out List<string> VendorWarnings,
							out List<string> JobAndVendorWarnings,
							out List<string> MissingJobCertificateWarnings);

						string message = FormatExpiredVendorCertificateWarningMessage(VendorWarnings,
																					  JobAndVendorWarnings,
																					  MissingJobCertificateWarnings);

						if (message.Length > 0)
						{
							using (ZalriRix.Messaging.ScrollableMessage msg = new ZalriRix.Messaging.ScrollableMessage(GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
							{
								msg.Show(message.ToString(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Exclamation, true);
							}
						}
					}
				}
				else
				{
					GridManager.Clr_Grd(Grid1);
					Dsp_Ttl();
					Cursor.Current = System.Windows.Forms.Cursors.Default;
				}

				Grid1.Redraw = true;
			}
		}

		/// <summary>
		/// Create the Total string for vendors.
		/// </summary>
		public void Mnu_Total_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A menu item whose Tag is restricted for this user stops the totals. Btn_View_Click
			// passes Mnu_Total itself, so the cast works from the button too.
			if (((ToolStripMenuItem)eventSender).Tag != null &&
				FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}


			using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(string.Empty);
				string VndNme = string.Empty;
				decimal AllDsc = 0;
				decimal AllPay = 0;
				decimal VndPay = 0;
				decimal VndDsc = 0;
				decimal VndRec = 0;
				decimal CntRec = 0;
				string[] FstRcs = null;
				string Frmt = string.Empty;
				string Flds = string.Empty;

				// Totals are read from the database, so unsaved grid edits would be left out. The
				// user can stop here.
				if (Changes != 0 && MBMessageBox.mbMsgBox("Reminder: Changes have not been saved and will not be included in totals.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
				{
					// Cancel - do no totals
					return;
				}

				//creates the vendor totals
				Frmt = "###,###,###,###,##0.00";
				// Sorting by vndnum lets a single pass group the rows by vendor.
				Flds = "Select vndnum,setpay,dscavl From AcpInv Where SetPay <> 0 And Status = 1 Order By acpinv.vndnum";
				FstRcs = new string[4];
				RowData acpinvrow = MiddleMan_Extensions.ReadData(connection, Flds);
				List<string> acpinvDataList = acpinvrow.GetFieldData();
				int jj = 0;
				// For example, rows (vendor 5, pay 100, discount 2), (5, 50, 1) and (7, 30, 0)
				// produce "5 - name\t150.00\t3.00\r", then "7 - name\t30.00\t0.00\r", and the
				// final line "\t180.00\t3.00\r". The format string turns 1234.5 into "1,234.50".
				while (jj < acpinvDataList.Count)
				{
					FstRcs = MBString.ConvertToStringArray(acpinvDataList[jj]);
					VndRec = MBString.Str_Num_Val(FstRcs[1]);
					CntRec = VndRec;
					VndPay = 0;
					VndDsc = 0;
					while (jj < acpinvDataList.Count && CntRec == VndRec)
					{
						VndPay = VndPay + MBString.Str_Num_Val(FstRcs[2]);
						AllPay = AllPay + MBString.Str_Num_Val(FstRcs[2]);
						VndDsc = VndDsc + MBString.Str_Num_Val(FstRcs[3]);
						AllDsc = AllDsc + MBString.Str_Num_Val(FstRcs[3]);
						jj = jj + 1;
						//end of this records
						if (jj < acpinvDataList.Count)
						{
							FstRcs = MBString.ConvertToStringArray(acpinvDataList[jj]);
							CntRec = MBString.Str_Num_Val(FstRcs[1]);
						}
						else
						{
							// Setting CntRec to 0 after the last row ends the inner loop.
							CntRec = 0; //end of all records
						}
					}
					VndNme = MiddleMan.GetField(connection, "actpay", "vndnme", VndRec.ToString(), "recnum");
					sb.Append(VndRec.ToString().Trim() + " - " + VndNme + "\t" + VndPay.ToString(Frmt) + "\t" + VndDsc.ToString(Frmt) + "\r");
				}

				//last line is to total the amounts to pay and the discounts
				sb.Append("\t" + AllPay.ToString(Frmt) + "\t" + AllDsc.ToString(Frmt) + "\r");

				GlobalConstants.DlgDta = sb.ToString();
				GlobalConstants.DlgTtl = "Vendor Totals";
				GlobalConstants.DlgTag = "acpinv.vndnum,acpinv.setpay,acpinv.dscavl";
				// The column headings are taken from Grid1's header row, so the totals dialog
				// matches the grid's captions.
				GlobalConstants.DlgFmt = "Row   |<" + Grid1.get_TextMatrix(0, (int)GridColumn.Vendor) + "|>" + Grid1.get_TextMatrix(0, (int)GridColumn.SetToPay) + "|>" + Grid1.get_TextMatrix(0, (int)GridColumn.DiscountAvailable);
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgEdt = 0;
				GlobalConstants.AllowGridSortOnGroupedGrid = true;
				// Counts the "\r" separators minus one, which leaves out the grand-total line. For
				// example, two vendors give three separators, so the count is 2.
				GlobalConstants.RowCountBeforeGroup = MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}


		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// If the selection has spread to another column, the highlight is moved back to the
			// current cell only.
			if (Grid1.ColSel != Grid1.Col)
			{
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}
			// Text2's text is copied into the grid cell on every change, so the grid shows the
			// edit as it is typed.
			Grid1.CtlText = Text2.Text;
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
			// Records the cell's text, row and column before editing, for Text2_Leave to compare
			// against.
			strGridFocusCellVal = Text2.Text + "\t" + Grid1.Row.ToString() + "\t" + Grid1.Col.ToString();

		}

		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;

			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}

		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;

				// Grd_Prt may change the key or set it to 0, and 0 marks the key as handled. A
				// database connection is opened and disposed for each key press.
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0) eventArgs.Handled = true;
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		/// <summary>
		/// When the editor closes on this window, totals are refreshed and a changed discount or
		/// set-to-pay value is checked against the invoice balance. An out-of-range value is
		/// reverted with Grd_Cnl. The early returns skip Grt_Lfc and the hiding of Text2.
		/// </summary>
		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int ColWdh = 0;
			string grdEntDta = string.Empty;
			int slctrow = 0;
			int slctcol = 0;
			string grdSlctDta = string.Empty;
			decimal amt = 0;
			decimal dis = 0;
			ColWdh = 0;

			// Matching window titles is how the code tells that this window is the active one.
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
				if (strGridFocusCellVal.Length > 0)
				{
					//Added line so we can verify if the string still exists in the cell when the TextBox lost focus and called this event. 
					//If the string does not exist, we do not want to throw any errors when trying to the string that is supposed to be there
					Grid1.DispText();

					//0-GridText,1-Row,2-Col
					grdEntDta = MBString.Str_Nxt_Str(1, ref strGridFocusCellVal, "\t");
					// The snapshot gives back the row and column of the edited cell even if the
					// grid's current cell has moved since.
					slctrow = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strGridFocusCellVal, "\t"));
					slctcol = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strGridFocusCellVal, "\t"));
					grdSlctDta = Grid1.get_TextMatrix(slctrow, slctcol);
					// Validation runs only when the cell's text differs from the snapshot.
					if (grdSlctDta != grdEntDta)
					{
						switch (slctcol)
						{
							case (int)GridColumn.DiscountAvailable: // Discount can't go negative nor more than balance less set to pay
								dis = MBString.Str_Num_Val(grdSlctDta);
								if (MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.InvoiceNet)) > 0)
								{ //positive amount
									// For example, balance 1000.00 and set to pay 600.00 allow a
									// discount from 0 to 400.00, so 450 is rejected. For a credit
									// of -200.00 with set to pay -50.00, the discount must lie
									// between -150.00 and 0.
									if ((dis > (MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.InvoiceNet)) - MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.SetToPay))) || (dis < 0)))
									{  // and discount can't be negative
										MBMessageBox.mbMsgBox("Numeric entry out of range!");
										GridManager.Grd_Cnl(slctrow, slctcol, Grid1, Text2);
										return;
									}
								}
								else
								{ //negative amount
									if ((dis < (MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.InvoiceNet)) - MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.SetToPay)))) || (dis > 0))
									{  // and discount can't be positive
										MBMessageBox.mbMsgBox("Numeric entry out of range!");
										GridManager.Grd_Cnl(slctrow, slctcol, Grid1, Text2);
										return;
									}
								}
								break;

							case (int)GridColumn.SetToPay: // Set to pay can't go negative nor more than balance less discount
								amt = MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.SetToPay));
								if (MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.InvoiceNet)) > 0)
								{ //positive amount
									// The same rule with the roles swapped: balance 1000.00 and
									// discount 20.00 allow a set-to-pay amount from 0 to 980.00.
									if ((amt > (MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.InvoiceNet)) - MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.DiscountAvailable))) || (amt < 0)))
									{ // and set to pay can't be negative
										MBMessageBox.mbMsgBox("Numeric entry out of range!");
										GridManager.Grd_Cnl(slctrow, slctcol, Grid1, Text2);
										return;
									}
								}
								else
								{ //negative amount
									if ((amt < (MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.InvoiceNet)) - MBString.Str_Num_Val(Grid1.get_TextMatrix(slctrow, (int)GridColumn.DiscountAvailable)))) || (amt > 0))
									{ // and set to pay can't be positive
										MBMessageBox.mbMsgBox("Numeric entry out of range!");
										GridManager.Grd_Cnl(slctrow, slctcol, Grid1, Text2);
										return;
									}
								}
								break;
						}
					}
				}
			}
			ColWdh = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// Dividing the MouseButtons value by 0x100000 turns Left into 1, Right into 2 and
			// Middle into 4.
			int Button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
		}

		private void Frm4_3_1_Shown(Object eventSender, System.EventArgs eventArgs)
		{
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

			// Pull the selected invoices
			Mnu_Selection_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// Reads WrnLst43 entries separated by ";", each in the form "type,vendor,job", and sorts
		/// them into three lists: A goes to the vendor list, B to the job list and C to the
		/// missing-certificate list. Vendor and job names are looked up once and then cached. The
		/// global is used up until it is empty.
		/// </summary>
		private void GetExpiredVendorCertificateWarningsFromInvoiceSelectionForm(Connection connection, out List<string> VendorWarnings, out List<string> JobAndVendorWarnings, out List<string> MissingJobCertificateWarnings)
		{

			VendorWarnings = new List<string>();
			JobAndVendorWarnings = new List<string>();
			MissingJobCertificateWarnings = new List<string>();
			Dictionary<decimal, string> vendorRecordNumberToNameMapping = new Dictionary<decimal, string>();
			Dictionary<decimal, string> jobRecordNumberToNameMapping = new Dictionary<decimal, string>();
			while (GlobalConstants.WrnLst43.Length > 0)
			{
				// Str_Nxt_Str removes each entry from the global through ref, which is what ends
				// the loop.
				string[] Tokens = MBString.Str_Nxt_Str(1, ref GlobalConstants.WrnLst43, ";").Split(',');

				string certType = Tokens[0];
				decimal vendorRecordNumber = MBString.Str_Num_Val(Tokens[1]);
				decimal jobRecordNumber = MBString.Str_Num_Val(Tokens[2]);

				if (!vendorRecordNumberToNameMapping.ContainsKey(vendorRecordNumber))
				{
					vendorRecordNumberToNameMapping.Add(vendorRecordNumber, MiddleMan.GetField(connection, "actpay", "vndnme", vendorRecordNumber.ToString(), "recnum"));
				}

				if (certType == "A")
				{
					// Vendor has an expired certificate
					VendorWarnings.Add(vendorRecordNumber.ToString().Trim() + " - " + vendorRecordNumberToNameMapping[vendorRecordNumber]);
				}
				else if (certType == "B")
				{
					if (!jobRecordNumberToNameMapping.ContainsKey(jobRecordNumber))
					{
						jobRecordNumberToNameMapping.Add(jobRecordNumber, MiddleMan.GetField(connection, "actrec", "jobnme", jobRecordNumber.ToString(), "recnum"));
					}
					JobAndVendorWarnings.Add(vendorRecordNumber.ToString().Trim() + " - " + vendorRecordNumberToNameMapping[vendorRecordNumber] + "\t" + jobRecordNumber.ToString().Trim() + " - " + jobRecordNumberToNameMapping[jobRecordNumber]);
				}
				else if (certType == "C")
				{
					if (!jobRecordNumberToNameMapping.ContainsKey(jobRecordNumber))
					{
						jobRecordNumberToNameMapping.Add(jobRecordNumber, MiddleMan.GetField(connection, "actrec", "jobnme", jobRecordNumber.ToString(), "recnum"));
					}
					MissingJobCertificateWarnings.Add(vendorRecordNumber.ToString().Trim() + " - " + vendorRecordNumberToNameMapping[vendorRecordNumber] + "\t" +	jobRecordNumber.ToString().Trim() + " - " + jobRecordNumberToNameMapping[jobRecordNumber]);
				}
			}
		}

		/// <summary>
		/// Lines up the job part of each job warning by padding the vendor part with spaces. Then
		/// it builds a message with one heading per non-empty list, blank lines between sections
		/// and a six-space indent on each entry.
		/// </summary>
		private string FormatExpiredVendorCertificateWarningMessage(List<string> VendorWarnings, List<string> JobAndVendorWarnings, List<string> MissingJobCertificatesWarnings)
		{
			// The warning types are kept separate, and the vendor part of
			// each job warning is padded so the job parts line up.

			int maxLength = 0;
			Label curLabel = new Label();
			Graphics g = curLabel.CreateGraphics();
			foreach (string missingJobCertWarning in MissingJobCertificatesWarnings)
			{
				int index = missingJobCertWarning.IndexOf("\t");
				// The CHR165 marker after the vendor text keeps trailing spaces in the
				// measurement, because Graphics.MeasureString leaves trailing spaces out by
				// default.
				string missingJobCertWarningNonVariableText = missingJobCertWarning.Substring(0, index) + GlobalValues.CHR165;
				int nonVariableTextLength = (int)g.MeasureString(missingJobCertWarningNonVariableText, GlobalConstants.FormFont).Width;
				// maxLength becomes the pixel width of the widest vendor part over both job lists.
				if (nonVariableTextLength > maxLength)
				{
					maxLength = nonVariableTextLength;
				}
			}
			foreach (string jobAndVendorWarning in JobAndVendorWarnings)
			{
				int index = jobAndVendorWarning.IndexOf("\t");
				string jobAndVendorWarningNonVariableText = jobAndVendorWarning.Substring(0, index) + GlobalValues.CHR165;
				int nonVariableTextLength = (int)g.MeasureString(jobAndVendorWarningNonVariableText, GlobalConstants.FormFont).Width;
				if (nonVariableTextLength > maxLength)
				{
					maxLength = nonVariableTextLength;
				}
			}

			for(int counter = 0; counter < MissingJobCertificatesWarnings.Count; counter++)
				{
		
					int index = MissingJobCertificatesWarnings[counter].IndexOf("\t");
					string missingJobCertWarningNonVariableText = MissingJobCertificatesWarnings[counter].Substring(0, index) + GlobalValues.CHR165;
					string missingJobCertWarningVariableText = MissingJobCertificatesWarnings[counter].Substring(index + 1);
					while (g.MeasureString(missingJobCertWarningNonVariableText, GlobalConstants.FormFont).Width < maxLength)
					{
						// Each space goes in just before the marker until the width reaches
						// maxLength. The marker is then dropped and the tab rejoins the job part.
						missingJobCertWarningNonVariableText = missingJobCertWarningNonVariableText.Insert(missingJobCertWarningNonVariableText.Length - 1, " ");
					}
					MissingJobCertificatesWarnings[counter] = missingJobCertWarningNonVariableText.Substring(0, missingJobCertWarningNonVariableText.Length - 1) + "\t" + missingJobCertWarningVariableText;
		
			}
			for (int counter = 0; counter < JobAndVendorWarnings.Count; counter++)
			{

				int index = JobAndVendorWarnings[counter].IndexOf("\t");
				string jobAndVendorWarningNonVariableText = JobAndVendorWarnings[counter].Substring(0, index) + GlobalValues.CHR165;
				string jobAndVendorWarningVariableText = JobAndVendorWarnings[counter].Substring(index + 1);
				while (g.MeasureString(jobAndVendorWarningNonVariableText, GlobalConstants.FormFont).Width < maxLength)
				{
					jobAndVendorWarningNonVariableText = jobAndVendorWarningNonVariableText.Insert(jobAndVendorWarningNonVariableText.Length - 1, " ");
				}
				JobAndVendorWarnings[counter] = jobAndVendorWarningNonVariableText.Substring(0, jobAndVendorWarningNonVariableText.Length - 1) + "\t" + jobAndVendorWarningVariableText;

			}

			StringBuilder message = new StringBuilder();
			if (MissingJobCertificatesWarnings.Count > 0)
			{
				message.AppendLine("Warning: The following vendors might be missing certificates for these jobs:");
				foreach (string certWarning in MissingJobCertificatesWarnings)
				{
					message.AppendLine("      " + certWarning);
				}
			}

			if (JobAndVendorWarnings.Count > 0)
			{
				// Blank lines are added only between sections that both appear in the message.
				if (MissingJobCertificatesWarnings.Count > 0) { 
					message.AppendLine("");
				}
				message.AppendLine("Warning: The following vendors have expired certificates on these jobs:");
				foreach (string certWarning in JobAndVendorWarnings)
				{
					message.AppendLine("      " + certWarning);
				}
			}
			if (VendorWarnings.Count > 0)
			{
				if (MissingJobCertificatesWarnings.Count > 0 || JobAndVendorWarnings.Count > 0)
				{
					message.AppendLine("");
				}
				message.AppendLine("Warning: The following vendors have expired general certificates:");
				foreach (string certWarning in VendorWarnings)
				{
					message.AppendLine("      " + certWarning);
				}
			}
			return message.ToString();
		}

		/// <summary>
		/// Recursively add event handlers to the drop down items so
		/// we can bypass the popup-menu item in mnu_view
		/// </summary>
		/// <param name="menuItem"></param>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int counter = 0; counter < menuItem.DropDownItems.Count; counter++)
			{
				if (!(menuItem.DropDownItems[counter] is ToolStripSeparator) &&
					menuItem.DropDownItems[counter] is ToolStripMenuItem)
				{

					if (((ToolStripMenuItem)menuItem.DropDownItems[counter]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[counter]);
					}
					else
						if (menuItem.DropDownItems[counter].Tag != null)
					{
						// The handler is attached to the parent drop-down once, however many
						// tagged leaf items it holds.
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
						menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}


		/// <summary>
		/// Mirrors AddMenuItemHandlers, removing the same handlers from the same drop-downs when
		/// the form closes.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int counter = 0; counter < menuItem.DropDownItems.Count; counter++)
			{
				if (!(menuItem.DropDownItems[counter] is ToolStripSeparator) &&
					menuItem.DropDownItems[counter] is ToolStripMenuItem)
				{

					if (((ToolStripMenuItem)menuItem.DropDownItems[counter]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[counter]);
					}
					else if (menuItem.DropDownItems[counter].Tag != null)
					{
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}

		/// <summary>
		/// If we intercept the F7 key we have to allow the user
		/// to open menus.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			// Only F7 is handled here. The sender is the open drop-down, whose item security is
			// then set.
			if (e.KeyCode != Keys.F7)
			{
				return;
			}

			ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;

			FormManager.SetOptionSecurity(menu);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
			}
		}

		/// <summary>
		/// With the item checked, security view starts even if changes are unsaved, and the user is
		/// only warned. Unchecking clears the indicators.
		/// </summary>
		private void Mnu_ViewSecurity_Click(System.Object sender, EventArgs eventArgs)
		{
			if (this.Mnu_ViewSecurity.Checked)
			{
				if (Changes != 0)
				{
					MBMessageBox.mbMsgBox("You have unsaved changes. You need to save or cancel these changes before viewing security.");
				}

				IsShowingSecurity = true;
				//Set security marks on all form controls
				FormManager.SetSecurityIndicators(this, this.MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, this.MainMenu1);
			}
		}
		private void Frm4_3_1_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
		{
			// Keys.None, which is 0, is passed instead of the pressed key, so while security is
			// shown every key press on the form is blocked.
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// Returns true to block the key. Choosing Yes calls PerformClick on the CheckOnClick menu
		/// item, which unchecks it and so leaves security view through Mnu_ViewSecurity_Click.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			//key pressed while showing security will close the window
			if (IsShowingSecurity && KeyAscii != 118)
			{
				if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}
	}
}
