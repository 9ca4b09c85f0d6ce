/*
 * Dialog that splits an invoice's to-pay amount between the primary vendor and a grid of secondary
 * payees. Load reads tab-delimited invoice figures from strInvoiceData and the grid rows from
 * GlobalConstants.DlgRtn, fills the totals labels and sizes the columns. Each grid edit, paste,
 * cut and change to txtPrimaryToPay runs through Calculate_And_Validate, which recomputes row
 * balances and vendor totals and rejects entries that break the amount, paid and balance rules.
 * The fields mstrEntData, mstrTextData and mstrInvalidCell carry the last accepted values and any
 * rejected cell between the cell and focus handlers. Save validates everything again, refuses
 * duplicate payees and returns the to-pay total plus the grid text through GlobalConstants.DlgRtn.
 */
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AbstractBase;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Text;
using System.Windows.Forms;

using System.Reflection;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal class SecondaryPayees : VbxForm
	{

		#region Upgrade Support
		/// <summary>
		/// Holds the shared default form; the getter builds a new one when none exists or the last
		/// one was disposed, and m_InitializingDefInstance tells the constructor it is being built
		/// by that getter.
		/// </summary>
		private static SecondaryPayees m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static SecondaryPayees DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new SecondaryPayees();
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

		/// <summary>
		/// With no default instance yet, the form registers itself as the default when the
		/// DefInstance getter is creating it or when its type declares the entry point; any error
		/// from that reflection lookup is logged and construction goes on.
		/// </summary>
		public SecondaryPayees()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						// the start-up form becomes the default instance
						if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						Log.Exception(ex, "", "");
					}
				}
			}
			InitializeComponent();
			// Btn_Gtx must be filled after InitializeComponent, because it copies the
			// designer-created lookup button.
			InitializeBtn_Gtx();
		}

		#endregion
		#region Variables

        /// <summary>
        /// Grid column numbers. Column 0 is the fixed row-header column, and Calculate_And_Validate
        /// reads columns 2, 3 and 5 by literal numbers that match these values.
        /// </summary>
        private enum eGrid
        {
            ePayee = 1,
            eAmount = 2,
            ePaid = 3,
            eBalance = 4,
            eToPay = 5
        }

        /// <summary>
        /// Cell text captured on entering a cell; LeaveCell compares it with the new text and puts
        /// it back when the edit is rejected.
        /// </summary>
        private string mstrEntData = String.Empty;
        /// <summary>
        /// Last accepted txtPrimaryToPay text, restored when a vendor to-pay entry fails
        /// validation.
        /// </summary>
        private string mstrTextData = String.Empty;
        private string formBasicCaption = String.Empty;
        /// <summary>
        /// "row&lt;TAB&gt;col" of a cell whose edit was rejected; while it is set, RowColChange
        /// keeps moving the cursor back to that cell.
        /// </summary>
        private string mstrInvalidCell = String.Empty;
        /// <summary>
        /// Must be set by the caller before Load; Load takes its fields off the front of the
        /// string, so it is consumed as it is parsed.
        /// </summary>
        public string strInvoiceData = String.Empty;
        /// <summary>
        /// One data column's width scaled for screen DPI, e.g. 100 at a factor of 1.5 gives 150.
        /// </summary>
        private int NORMALCOLWIDTH = (int)(100 * GlobalConstants.dpiFactor);
		/// <summary>
		/// Change counter passed by ref to the grid and form helpers; save sets it to zero, and a
		/// nonzero value after saving keeps the form open.
		/// </summary>
		int intChanges;
		private int mintFormSave;
		bool mblnIsGoingBack;
        /// <summary>
        /// True only while Grd_Dwn applies a paste, so that Calculate_And_Validate returns at once
        /// until KeyDown validates the result.
        /// </summary>
        bool mblnIsPasting;
        /// <summary>
        /// When the caller sets this, Load makes the grid and the primary to-pay box read-only.
        /// </summary>
        public bool blnPaidVoid;
        /// <summary>
        /// Only index 1 is used, holding the lookup button.
        /// </summary>
        public Button[] Btn_Gtx = new Button[2];
        /// <summary>
        /// Discount and retention amounts from the invoice; their sum must remain in the primary
        /// vendor's balance and cannot be paid out.
        /// </summary>
        decimal mcurDiscAvail;
        decimal mcurRetention;
        decimal mcurSetToPay;
		#endregion
		#region "Events"

		#region Change Events

		/// <summary>
		/// Recomputes each row's balance and the primary vendor's amount, paid and balance from the
		/// invoice totals minus the grid rows, then writes them to the grid and labels. Each flag
		/// turns on one group of checks, and the first failed check shows a message and returns
		/// false. Example: invoice amount 1000 and paid 200, one row with amount 300, paid 50 and
		/// to pay 100: row balance 250, primary amount 700, primary paid 150, primary balance 550;
		/// with discount 20 and retention 30 the primary to pay may be at most 500.
		/// </summary>
		private bool Calculate_And_Validate(bool blnValidateGridAmount, bool blnValidateGridToPay, bool blnValidateVendorToPay)
		{
			
			bool result = false;
            decimal curAmount;
			curAmount = default(decimal);
			decimal curPaid;
			curPaid = default(decimal);
			decimal curTotalAmount;
			curTotalAmount = default(decimal);
			decimal curTotalPaid;
			curTotalPaid = default(decimal);
			decimal curTotalBalance;
			curTotalBalance = default(decimal);
			decimal curTotalToPay;
			curTotalToPay = default(decimal);
			decimal curBalanceLeft;
			curBalanceLeft = default(decimal);
            decimal curVendorToPayCap;
            decimal[] curBalance;
			
			decimal curToPay;
			decimal curVendAmount;
			decimal curVendPaid;
			decimal curVendBalance;
			int lngRow;
			
			result = true;
			
			// Any call made while a paste is being applied reports success and changes nothing.
			if (mblnIsPasting)
				return result;
			
			decimal curTotalReduce = mcurDiscAvail + mcurRetention;
			
			curVendAmount = MBString.Str_Num_Val(lblInvoiceAmount.Text);
			curVendPaid = MBString.Str_Num_Val(lblInvoicePaid.Text);
			curVendBalance = MBString.Str_Num_Val(lblInvoiceBalance.Text);
			
			// now loop through the grid to...
			// 1) make sure no rows have amount < paid, and...
			// 2) make sure no rows have topay > balance, and...
			// 3) add up the balances & amounts to compute the true Vendor amount and balance
			
			int lngRows = Grid1.Rows - 1;
            curBalance = new decimal[lngRows + 1];

            for (lngRow = 1; lngRow <= lngRows; lngRow++)
			{
				curAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(lngRow, 2));
				curPaid = MBString.Str_Num_Val(Grid1.get_TextMatrix(lngRow, 3));
				curToPay = MBString.Str_Num_Val(Grid1.get_TextMatrix(lngRow, 5));
				
				// Amount below Paid is only refused when the Amount column is being validated.
				if (blnValidateGridAmount && curAmount < curPaid)
				{
					result = false;
					MBMessageBox.mbMsgBox("Unable to continue. The Amount on row " + lngRow.ToString() + " cannot be less than the Paid on that row.");
					return result;
				}
				
				// The balance is worked out for every row whatever the flags, so column 4 can be
				// refreshed at the end.
				curBalance[lngRow] = curAmount - curPaid;
				
				if (blnValidateGridToPay)
				{
					if (curToPay > curBalance[lngRow])
					{
						result = false;
						MBMessageBox.mbMsgBox("Unable to continue. The To Pay amount on row " + lngRow.ToString() + " cannot be more than the Balance on that row.");
						return result;
					}
					if (curToPay < 0)
					{
						result = false;
						MBMessageBox.mbMsgBox("Entry is not valid.");
						return result;
					}
				}
				
				curTotalAmount += curAmount;
				curTotalPaid += curPaid;
				curTotalBalance += curBalance[lngRow];
				curTotalToPay += curToPay;
			}
			
			// What the secondary payees do not take of the invoice amount becomes the primary
			// vendor's amount; a negative remainder means the rows claim more than the invoice.
			curBalanceLeft = curVendAmount - curTotalAmount;
			
			if (blnValidateGridAmount && curBalanceLeft < 0)
			{
				result = false;
				MBMessageBox.mbMsgBox("Unable to continue. This entry would cause the Amount for " + lblVendorName.Text + " to be " + MBString.Str_Fmt_Cur(curBalanceLeft) + ", which cannot be less than zero.");
				return result;
			}
			
			// Primary paid is the invoice paid less what the rows have already paid, and primary
			// balance is primary amount less primary paid.
			curVendPaid = curVendPaid - curTotalPaid;
			curVendBalance = curBalanceLeft - curVendPaid;
			
			// Discount plus retention must still fit in the primary balance, e.g. balance 40
			// against 20 + 30 = 50 is refused.
			if (blnValidateGridAmount && curVendBalance < curTotalReduce)
			{
				result = false;
				MBMessageBox.mbMsgBox("Unable to continue. This entry would cause the Balance for " + lblVendorName.Text + " to be " + MBString.Str_Fmt_Cur(curVendBalance) + ", which is less than the invoice's Discount plus Retain amount of " + MBString.Str_Fmt_Cur(curTotalReduce) + ".");
				return result;
			}
			
			// The primary to-pay box is parsed with Str_Num_Val before the two vendor checks; on
			// either failure the box gets back its last accepted text and focus.
			curVendorToPayCap = MBString.Str_Num_Val(txtPrimaryToPay.Text);
			if (blnValidateVendorToPay && curVendorToPayCap < 0)
			{
				result = false;
				MBMessageBox.mbMsgBox("Invalid numeric entry.");
				txtPrimaryToPay.Text = mstrTextData;
				FormManager.Frm_Set_Fcs(txtPrimaryToPay);
				return result;
			}
			
			if (blnValidateVendorToPay && curVendorToPayCap > curVendBalance - curTotalReduce)
			{
                result = false;
                String strSquare;
				
				if (curTotalReduce > 0)
				{
					strSquare = " of " + MBString.Str_Fmt_Cur(curVendBalance) + " minus the Discount and Retain of " + MBString.Str_Fmt_Cur(curTotalReduce) + ".";
				}
				else
				{
					strSquare = ".";
				}
				MBMessageBox.mbMsgBox("Unable to continue. The To Pay amount for " + lblVendorName.Text + " cannot be more than " + MBString.Str_Fmt_Cur(curVendBalance - curTotalReduce) + ". Vendor payment cannot exceed the vendor Balance" + strSquare);
				txtPrimaryToPay.Text = mstrTextData;
				FormManager.Frm_Set_Fcs(txtPrimaryToPay);
				return result;
			}
			else
			{
				// Balances reach the grid only when every enabled check passed; an early return
				// leaves the grid and labels as they were after the last successful run.
				for (lngRow = 1; lngRow <= lngRows; lngRow++)
				{
					Grid1.set_TextMatrix(lngRow, 4, MBString.Str_Fmt_Num(curBalance[lngRow], 0));
				}
			}
			
			lblPrimaryAmount.Text = MBString.Str_Fmt_Cur(curBalanceLeft);
			lblPrimaryPaid.Text = MBString.Str_Fmt_Cur(curVendPaid);
			lblPrimaryBalance.Text = MBString.Str_Fmt_Cur(curVendBalance);
			// Invoice to pay is the sum of the rows' To Pay plus the primary vendor's to pay.
			lblInvoiceToPay.Text = MBString.Str_Fmt_Cur(curTotalToPay + curVendorToPayCap);
			
			return result;
		}

		#endregion

		/// <summary>
		/// Load calls this for each of columns 3 to 5 that has zero width. It hides that column's
		/// primary and invoice figures, moves the figures of the columns to its right left by one
		/// column width, and narrows the rule lines and the form; any other column number does
		/// nothing.
		/// </summary>
		public void Hide_Column_Info(int intColNumber)
		{
			if (intColNumber == 3)
			{
				lblPrimaryPaid.Visible = false;
				lblInvoicePaid.Visible = false;
				lblPrimaryBalance.Left -= NORMALCOLWIDTH;
				lblInvoiceBalance.Left -= NORMALCOLWIDTH;
				txtPrimaryToPay.Left -= NORMALCOLWIDTH;
				lblInvoiceToPay.Left -= NORMALCOLWIDTH;
				Line2.Width -= NORMALCOLWIDTH;
				Line3.Width -= NORMALCOLWIDTH;
				Width -= NORMALCOLWIDTH;
			}
			else if (intColNumber == 4)
			{
				lblPrimaryBalance.Visible = false;
				lblInvoiceBalance.Visible = false;
				txtPrimaryToPay.Left -= NORMALCOLWIDTH;
				lblInvoiceToPay.Left -= NORMALCOLWIDTH;
				Line2.Width -= NORMALCOLWIDTH;
				Line3.Width -= NORMALCOLWIDTH;
				Width -= NORMALCOLWIDTH;
			}
			else if (intColNumber == 5)
			{
				txtPrimaryToPay.Visible = false;
				lblInvoiceToPay.Visible = false;
				Line2.Width -= NORMALCOLWIDTH;
				Line3.Width -= NORMALCOLWIDTH;
				Width -= NORMALCOLWIDTH;
			}
		}

        /// <summary>
        /// Leaves only the save button on the toolbar and sends every remaining ToolStripButton
        /// click to Mnu_Save_Click.
        /// </summary>
        private void ConfigureToolBar()
        {

            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave" });

            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    ((ToolStripButton)item).Click += Btn_Cmd_Click;
                }
            }

        }

        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
        }
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Opens the lookup for the current cell; Grd_Wnd may update intChanges.
			GridManager.Grd_Wnd(Grid1, Text2, ref intChanges);
		}
		
		/// <summary>
		/// Asks about unsaved changes only when the user, Windows shutdown or Task Manager closes
		/// the form. Cancel (2) keeps it open; Yes (6) saves and keeps it open if changes remain;
		/// any other answer lets it close.
		/// </summary>
		private void SecondaryPayees_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;

            if (Cancel == CloseReason.WindowsShutDown || Cancel == CloseReason.UserClosing || Cancel == CloseReason.TaskManagerClosing)
            {
                switch (FormManager.Frm_Ext_Msg(intChanges))
                {
                    //Cancel
                    case 2:
                        eventArgs.Cancel = true;
                        break;

                    //Yes
                    case 6:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (intChanges != 0)
                        {
                            eventArgs.Cancel = true;
                            return;
                        }
                        break;
                }
            }
		}
		
		/// <summary>
		/// After Frm_Unl_Glb, the per-session fields are reset so that a reused form begins with no
		/// captured text, rejected cell or invoice amounts.
		/// </summary>
		private void SecondaryPayees_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Unl_Glb(this);

			mintFormSave = 0;
			mstrEntData = "";
			mstrTextData = "";
			mstrInvalidCell = "";
			mblnIsGoingBack = false;
			mcurDiscAvail = default(decimal);
			mcurRetention = default(decimal);
			mcurSetToPay = default(decimal);
		}
		
		#region Grid

		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}
		
		/// <summary>
		/// Captures the cell text for LeaveCell. When the cursor comes back to the rejected cell,
		/// the marker is cleared at once for most columns; in the To Pay column the first return
		/// only sets mblnIsGoingBack and the second one clears the marker.
		/// </summary>
		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			mstrEntData = Grid1.CtlText;
			if (mstrInvalidCell != "")
			{
				if (Grid1.Row.ToString() + "\t" + Grid1.Col.ToString() == mstrInvalidCell)
				{
					if (Grid1.Col == 5)
					{
						if (!mblnIsGoingBack)
						{
							mblnIsGoingBack = true;
						}
						else
						{
							mblnIsGoingBack = false;
							mstrInvalidCell = "";
						}
					}
					else
					{
						mblnIsGoingBack = false;
						mstrInvalidCell = "";
					}
				}
			}
		}
		
		/// <summary>
		/// Validation happens only while Redraw is on, which Load turns off during setup, and only
		/// for columns after Payee whose numeric value really changed, so "5" edited to "5.00" is
		/// not checked. The Amount and To Pay columns each enable their own check.
		/// </summary>
		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool blnValidateGridAmount;
			bool blnValidateGridToPay;
			
			if (Grid1.Redraw)
			{
				if (Grid1.Col > (int)eGrid.ePayee)
				{
					if (MBString.Str_Num_Val(mstrEntData) != MBString.Str_Num_Val(Grid1.CtlText))
					{
						blnValidateGridAmount = (Grid1.Col == 2);
						blnValidateGridToPay = (Grid1.Col == 5);
						
						// On rejection the old text goes back into the cell and the cell is
						// recorded so RowColChange returns the cursor to it.
						if (! Calculate_And_Validate(blnValidateGridAmount, blnValidateGridToPay, false))
						{
							Grid1.CtlText = mstrEntData;
							mstrInvalidCell = Grid1.Row.ToString() + "\t" + Grid1.Col.ToString();
						}
						else if (Grid1.Col == (int)eGrid.eAmount && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, Grid1.Col)) == 0)
						{
							Grid1.set_TextMatrix(Grid1.Row, 5, "");
							Calculate_And_Validate(false, true, false);
						}
					}
				}
				// The captured value is refreshed whether or not the edit was accepted, so the
				// next comparison starts from what the cell shows now.
				mstrEntData = Grid1.CtlText;
				GridManager.Grd_Lvc(Grid1);
			}
		}
		
		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}
		private void Grid1_MouseUpEvent(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// Collapses any mouse selection to the current cell.
			Grid1.ColSel = Grid1.Col;

            Grid1.RowSel = Grid1.Row;
		}

        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            // Shows the sum of the selected cells in the second status bar item.
            StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}
		#endregion
		#region Menus

		/// <summary>
		/// Opens help at the form's HelpContextID, set to 27 in the designer.
		/// </summary>
		public void Mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			using (HelpManager help = new HelpManager(HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition())) {
                help.ShowHelp(HelpContextID);
            }
		}
		
		/// <summary>
		/// Uses the same unsaved-changes prompt as FormClosing: Cancel returns, and Yes saves and
		/// returns if changes remain; otherwise the form closes.
		/// </summary>
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{

            switch (FormManager.Frm_Ext_Msg(intChanges))
            {
                //Cancel
                case 2:
                    return;
                //Yes
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (intChanges != 0)
                    {
                        return;
                    }
                    break;
            }
			Close();
		}
		
		/// <summary>
		/// Save runs in order: the security check with mintFormSave, full validation with all three
		/// flags, the grid field check, the duplicate payee check, then the return string. Any
		/// failure returns with the form still open.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			
            int lngArrayPosition;
            int lngGridListRows;
            StringBuilder checkDupString;
			
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, mintFormSave))
				return;
			
			if (! Calculate_And_Validate(true, true, true))
				return;
			
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				return;

            // Added duplicate detection code
            lngGridListRows = GridManager.Fnd_Lst(Grid1);
            // Every non-blank payee name is trimmed, upper-cased and stored between tabs, so only
            // whole names match; "Acme" on row 1 and " ACME " on row 3 both become "\tACME\t", and
            // row 3 is reported.
            checkDupString = new StringBuilder();
            checkDupString.Append("\t");
			for (lngArrayPosition = 1; lngArrayPosition <= lngGridListRows; lngArrayPosition++)
			{
                if (Grid1.get_TextMatrix(lngArrayPosition, 1).Length > 0)
                {
                    if (checkDupString.ToString().IndexOf("\t" + Grid1.get_TextMatrix(lngArrayPosition, 1).Trim().ToUpper() + "\t") >= 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Duplicate record in line# " + lngArrayPosition.ToString());
                        Grid1.Row = lngArrayPosition;
                        Grid1.Col = 1;
                        GridManager.Grd_Mak_Col_Vis(Grid1);
                        Grid1.MakeCellVisible();
                        FormManager.Frm_Set_Fcs(Grid1);
                        return;
                    }
                    checkDupString.Append(Grid1.get_TextMatrix(lngArrayPosition, 1).Trim().ToUpper() + "\t");
                }
			}


            // No listed rows gives an empty grid part in the result.
            if (lngGridListRows > 0)
            {
                GlobalConstants.DlgRtn = GridManager.Grd_Get(Grid1, 1, lngGridListRows, 1, Grid1.Cols - 1);
            }
            else
            {
                GlobalConstants.DlgRtn = "";
            }

            // The caller receives the invoice to-pay label text, a tab, then the grid text of rows
            // 1 to the last listed row and columns 1 to Cols-1.
            GlobalConstants.SavGrdStr = -1; // set up for Accounts Payable to know that I have a list
			GlobalConstants.DlgRtn = lblInvoiceToPay.Text + "\t" + GlobalConstants.DlgRtn;
			// Changes are cleared before Close so the closing prompt finds nothing unsaved.
			intChanges = 0;
			Close();
		}
		#endregion
		#region Text2

		/// <summary>
		/// Text2 is the in-cell editor. If the selection reaches past the current column, the
		/// cell's colours are reset, the selection is collapsed to that column and highlighted
		/// again, and then the typed text is copied into the cell.
		/// </summary>
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Grid1.ColSel != Grid1.Col)
			{
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
                Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}

            Grid1.CtlText = Text2.Text;
		}
		
		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}
		
		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			
			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref intChanges);
		}
		
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// A database connection exists only for the Grd_Prt call and is disposed afterwards;
			// Grd_Prt can swallow the key by setting KeyAscii to 0.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {

				int KeyAscii = eventArgs.KeyChar;

                GridManager.Grd_Prt(connection, Grid1, Text2, ref intChanges, ref KeyAscii);

                if (KeyAscii == 0)
                    eventArgs.Handled = true;

                eventArgs.KeyChar = Convert.ToChar(KeyAscii);

			}
		}
		#endregion
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{

            GridManager.Grd_Dbc(Grid1, Text2);

        }
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

            GridManager.Grd_Gfc(Grid1);

        }
		
		/// <summary>
		/// Ctrl+V, Delete and Ctrl+X are marked as edits to check after Grd_Dwn has changed the
		/// cell, and the cell's old value is kept so a rejected result can be put back.
		/// </summary>
		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			bool blnValidateGridAmount = false;
			bool blnValidateGridToPay = false;
            bool blnIsPaste = false;

            if (eventArgs.KeyCode == Keys.V
                && EventArgsTranslator.IsVB6ModifierPressed(2))
            {
                String clipboardContents = String.Empty;
                try 
                {
                    clipboardContents = Clipboard.GetText();
                } 
                catch 
                {
                    // May fail due to threading issues. Do nothing in that catch. 
                }

                // A paste is refused if the clipboard text has a tab or a CR anywhere except as
                // its last character, not counting trailing line feeds. A single value followed
                // by a trailing newline is still accepted.
                if (clipboardContents.IndexOf("\t") >= 0 && clipboardContents.IndexOf("\t") + 1 < clipboardContents.Length || 
                    clipboardContents.IndexOf("\r") >= 0 && clipboardContents.IndexOf("\r") + 1 < clipboardContents.TrimEnd('\n').Length)
                {
                    MBMessageBox.mbMsgBox("Unable to paste multiple cells into this grid.");
                    return;
                }

                mblnIsPasting = true;
                blnIsPaste = true;
            }

            if (eventArgs.KeyCode == Keys.Delete || (eventArgs.KeyCode == Keys.X && EventArgsTranslator.IsVB6ModifierPressed(2)))
            {
                // Check for a grayed-out cell. If any of the cells 
                // are grayed out, prevent the cut action. 
                if (Grid1.CellBackColor.Equals(Grid1.FindForm().BackColor))
                {
                    System.Media.SystemSounds.Beep.Play();
                    return;
                }

                blnIsPaste = true;
            }

			String strOldVal = Grid1.get_TextMatrix(Grid1.Row, Grid1.Col);

            int KeyCodeLVal2 = 0;
            GridManager.Grd_Dwn(ref KeyCodeLVal2, 0, ref intChanges, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            // Clearing the flag here lets the single check below run now that the paste has been
            // applied.
            mblnIsPasting = false;

			if (blnIsPaste == true)
			{
				blnValidateGridAmount = (Grid1.Col == 2);
				blnValidateGridToPay = (Grid1.Col == 5);
				// A rejected paste, cut or delete restores both the cell and the captured entry
				// text, so LeaveCell later sees no change.
				if (! Calculate_And_Validate(blnValidateGridAmount, blnValidateGridToPay, false))
				{
					Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, strOldVal);
					mstrEntData = strOldVal;
					return;
				}
				if (Grid1.Col == (int)eGrid.eAmount && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, Grid1.Col)) == 0)
				{
					Grid1.set_TextMatrix(Grid1.Row, 5, "");
					Calculate_And_Validate(false, true, false);
				}
			}
		}
		
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref intChanges, Btn_Gtx[1]);
        }
		
		/// <summary>
		/// While a rejected cell is recorded, every row or column change moves the cursor back to
		/// it: Str_Nxt_Str takes the row before the tab and leaves the column in strRowColValue.
		/// Otherwise the grid helper runs, and with Redraw on Grd_Prop_Reset is called for a Payee
		/// cell whose Paid is above zero and for a To Pay cell whose Balance is zero.
		/// </summary>
		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			string strRowColValue = String.Empty;
			int lngRow;
			int lngCol;

			if (mstrInvalidCell != "")
			{
				
				// go back to the cell in question
				strRowColValue = mstrInvalidCell;
				lngRow = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strRowColValue, "\t"));
				lngCol = (int) MBString.Str_Num_Val(strRowColValue);
				strRowColValue = "";
				Grid1.Row = lngRow;
				Grid1.Col = lngCol;
				
			}
			else
			{
				
				GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
				
				if (Grid1.Redraw)
				{

                    StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);

                    // See if we are in the Payee col...
                    if (Grid1.Col == (int)eGrid.ePayee)
                    {
                        // ...payee col
                        // Do we allow them to change the payee if paid amount > 0?..
                        if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)) > 0)
                        {
                            // ...yes. Paid amount is > 0
                            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                        }
                        // ...Paid amount is not > 0. Allow them to change payee.
                    }
                    else if (Grid1.Col == (int)eGrid.eToPay)
                    {
                        if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 4)) == 0)
                        {
                            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                        }
                    }
                    // ...not in the Payee col.
				}
			}
		}
        /// <summary>
        /// Sets up the form from the caller's data. strInvoiceData is read in order: a first tab
        /// field, text up to " - ", vendor name, invoice amount, paid, balance, discount, retention
        /// and set-to-pay, each ending at a tab. Redraw stays off until the end so the cell
        /// handlers skip validation during setup.
        /// </summary>
        private void SecondaryPayees_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal curPaidToOthers;
			curPaidToOthers = default(decimal);
            
            int decTotalColumnWidth;
            decTotalColumnWidth = 0;

			this.Grid1.Redraw = false;

            formBasicCaption = Text;

            ConfigureToolBar();

			FormManager.Frm_Frm_Lod(ref intChanges, "scdpay", this, false);

			mintFormSave = GlobalConstants.PmSave;

			decimal curTotalToPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t"));
			MBString.Str_Nxt_Str(1, ref strInvoiceData, " - ");
			lblVendorName.Text = MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t");
			lblInvoiceAmount.Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t")));
			lblInvoicePaid.Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t")));
			lblInvoiceBalance.Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t")));
			mcurDiscAvail = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t"));
			mcurRetention = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t"));
			mcurSetToPay = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strInvoiceData, "\t"));
			
			// One header row and five data rows before Grd_Put loads the caller's grid text;
			// DlgRtn is cleared right after it is read.
			Grid1.Rows = 6;

            String strGridData = GlobalConstants.DlgRtn;
            GlobalConstants.DlgRtn = "";
            GridManager.Grd_Put(Grid1, 1, 0, 1, 0, strGridData);
            
			int intLoopCounter;
            // Primary to pay starts as set-to-pay less what the grid rows already have to pay,
            // e.g. 500 − (100 + 50) = 350.
            for (intLoopCounter = 1; intLoopCounter <= Grid1.Rows - 1; intLoopCounter++)
			{
				curPaidToOthers += MBString.Str_Num_Val(Grid1.get_TextMatrix(intLoopCounter, 5));
			}
			txtPrimaryToPay.Text = MBString.Str_Fmt_Num(mcurSetToPay - curPaidToOthers, 0);
			
			// Runs with every check off, only to fill the balances and totals labels.
			Calculate_And_Validate(false, false, false);

            // Height for five and a half rows, less 3, scaled for DPI.
            Grid1.Height = (int)((Grid1.get_RowHeight(1) * 5 + Grid1.get_RowHeight(1) / 2 - 3) * GlobalConstants.dpiFactor);

			Grid1.set_ColWidth(0, (int) (28 * GlobalConstants.dpiFactor));
			Grid1.set_ColWidth(1, (int) (250 * GlobalConstants.dpiFactor));
			// set the columns to same size		
			for (intLoopCounter = 2; intLoopCounter <= (int)eGrid.eToPay; intLoopCounter++)
			{
				if (Grid1.get_ColWidth(intLoopCounter) > 0)
				{
					Grid1.set_ColWidth(intLoopCounter, NORMALCOLWIDTH);
                    decTotalColumnWidth += Grid1.get_ColWidth(intLoopCounter);
				}
				else
				{
					Hide_Column_Info(intLoopCounter);
				}
			}

            Grid1.Width = Grid1.get_ColWidth(1) + decTotalColumnWidth + Grid1.ScrollWidth + (int)(28 * 2 * GlobalConstants.dpiFactor);
            // Resizes the form so its client area is exactly as wide as the grid.
            Width = Width - this.ClientSize.Width + Grid1.Width;
			int[] lngWidth = null;
			
			lngWidth = new int[6];
			
			// Builds the right edge of each column so the labels can be right-aligned under them.
			// At a DPI factor of 1, x starts at 28 + 8 = 36; Payee at 250 gives 286 and a 100-wide
			// Amount column gives 386, so lblPrimaryAmount.Left = 386 − 97 + 6 = 295.
			int x = (int) (28 * GlobalConstants.dpiFactor + 8 * GlobalConstants.dpiFactor);
			
			// figure the edge of each col so we can center the headings
			
			for (intLoopCounter = 0; intLoopCounter <= 5; intLoopCounter++)
			{
				if (intLoopCounter == 0)
				{
					lngWidth[intLoopCounter] = x;
				}
				else
				{
					Grid1.Col = intLoopCounter;
					lngWidth[intLoopCounter] = x + Grid1.CellWidth;
					x += Grid1.CellWidth;
				}
			}
			
			lblVendorName.Left = lngWidth[0] + (int) (4 * GlobalConstants.dpiFactor);
			lblPrimaryAmount.Left = lngWidth[2] - lblPrimaryAmount.Width + (int) (6 * GlobalConstants.dpiFactor);
			lblPrimaryPaid.Left = lngWidth[3] - lblPrimaryPaid.Width + (int) (6 * GlobalConstants.dpiFactor);
			lblPrimaryBalance.Left = lngWidth[4] - lblPrimaryBalance.Width + (int) (6 * GlobalConstants.dpiFactor);
			txtPrimaryToPay.Left = lngWidth[5] - txtPrimaryToPay.Width + (int) (5 * GlobalConstants.dpiFactor);
			lblInvoiceAmount.Left = lblPrimaryAmount.Left;
			lblInvoicePaid.Left = lblPrimaryPaid.Left;
			lblInvoiceBalance.Left = lblPrimaryBalance.Left;
			lblInvoiceToPay.Left = txtPrimaryToPay.Left;
			
			// A paid or voided invoice gets a grid with no editable fields and a disabled to-pay
			// box painted in the form colour; otherwise only payee name, amount and set-pay can be
			// edited.
			if (blnPaidVoid)
			{
				GridManager.Grd_Set_Edt(Grid1, "none");
				txtPrimaryToPay.Enabled = false;
				txtPrimaryToPay.BackColor = this.BackColor;
			}
			else
			{
				GridManager.Grd_Set_Edt(Grid1, "scdpay.paynme,scdpay.amount,scdpay.setpay");
			}
			Grid1.Redraw = true;
			// Baselines for the first cell and text comparisons are taken only after Redraw is
			// back on.
			mstrTextData = txtPrimaryToPay.Text;
			mstrEntData = Grid1.CtlText;

            // Setting column 2 and then column 1 ends in a real column change to Payee with Redraw
            // on, so the cursor starts in that column.
            Grid1.Col = 2;
            Grid1.Col = 1;

            StatusBar1.Items[1].Text = String.Empty;
        }
		
		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			// Hides the in-cell editor after the helper hands its state back to the grid.
			Text2.Visible = false;
			Grid1.MakeCellVisible();
		}
		#region txtPrimaryToPay
		
		private void txtPrimaryToPay_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Captures the entry value so Leave can tell whether the text changed.
			mstrTextData = txtPrimaryToPay.Text;
			FormManager.Frm_Txt_Gfc(ref intChanges, txtPrimaryToPay);
		}
		
		private void txtPrimaryToPay_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Modifier bits in Keys sit in the high word (Shift 0x10000, Control 0x20000, Alt
			// 0x40000), so dividing by 0x10000 gives 1, 2 or 4, the VB-style shift mask.
			int Shift = (int) eventArgs.KeyData / 0x10000;

            FormManager.Frm_Key_Dwn(txtPrimaryToPay, KeyCode, Shift, ref intChanges);
		}
		
		private void txtPrimaryToPay_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{

            int KeyAscii = eventArgs.KeyChar;
            // Frm_Txt_Lng can swallow the key by setting KeyAscii to 0, which marks the event
            // handled.
            FormManager.Frm_Txt_Lng(ref intChanges, ref KeyAscii, txtPrimaryToPay);

            if (KeyAscii == 0)
                eventArgs.Handled = true;

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		
		/// <summary>
		/// Validates only the vendor to-pay rule and only when the form is enabled and the text
		/// changed. A failure has already restored the old text, so the baseline below is then that
		/// restored value.
		/// </summary>
		private void txtPrimaryToPay_Leave(Object eventSender, EventArgs eventArgs)
		{

			if (Enabled)
			{
				if (txtPrimaryToPay.Text != mstrTextData)
				{
					if (Calculate_And_Validate(false, false, true))
					{
						FormManager.Frm_Txt_Lfc(txtPrimaryToPay);
					}
					mstrTextData = txtPrimaryToPay.Text;
				}
			}
		}
		#endregion

        private void SecondaryPayees_Shown(System.Object sender, System.EventArgs e)
        {
            // Sets the title from the caption saved in Load, fitted to the form's width, font and
            // title-bar buttons.
            this.Text = (FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox));
        }
		#endregion

        private void InitializeBtn_Gtx()
        {
            // Index 0 is never set; every handler uses index 1.
            this.Btn_Gtx[1] = this._Btn_Gtx_1;
        }

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		public VbxTextBox txtPrimaryToPay;
		public System.Windows.Forms.Label lblVendorName;
		public System.Windows.Forms.Label lblPrimaryBalance;
		public System.Windows.Forms.Label lblPrimaryPaid;
		public System.Windows.Forms.Label lblPrimaryAmount;
		public VbxPanel framVendorPortion;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.Label Line3;
		public System.Windows.Forms.Label Line2;
		public System.Windows.Forms.Label lblInvoiceToPay;
		public System.Windows.Forms.Label lblInvoiceBalance;
		public System.Windows.Forms.Label lblInvoicePaid;
		public System.Windows.Forms.Label lblInvoiceAmount;
		public VbxPanel framInvoiceTotals;
		public MBGrid Grid1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Designer layout. The grid tag "scdpay" matches the form key passed to Frm_Frm_Lod and
		/// the field names given to Grd_Set_Edt.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new VbxTextBox();
			this.framVendorPortion = new VbxPanel();
			this.txtPrimaryToPay = new VbxTextBox();
			this.lblVendorName = new System.Windows.Forms.Label();
			this.lblPrimaryBalance = new System.Windows.Forms.Label();
			this.lblPrimaryPaid = new System.Windows.Forms.Label();
			this.lblPrimaryAmount = new System.Windows.Forms.Label();
			this.framInvoiceTotals = new VbxPanel();
			this.Label2 = new System.Windows.Forms.Label();
			this.Line3 = new System.Windows.Forms.Label();
			this.Line2 = new System.Windows.Forms.Label();
			this.lblInvoiceToPay = new System.Windows.Forms.Label();
			this.lblInvoiceBalance = new System.Windows.Forms.Label();
			this.lblInvoicePaid = new System.Windows.Forms.Label();
			this.lblInvoiceAmount = new System.Windows.Forms.Label();
			this.Grid1 = new MBGrid();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new MBToolBar();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.MainMenu1.SuspendLayout();
			this.framVendorPortion.SuspendLayout();
			this.framInvoiceTotals.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _Btn_Gtx_1
			// 
			this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(310, 95);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 9;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_File,
			this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(728, 24);
			this.MainMenu1.TabIndex = 11;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Save,
			this.toolStripSeparator1,
			this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
			this.Mnu_Save.Size = new System.Drawing.Size(138, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(138, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Context});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
			// 
			// Text2
			// 
			this.Text2.AcceptsReturn = true;
			this.Text2.BackColor = System.Drawing.SystemColors.Window;
			this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text2.DataChanged = true;
			this.Text2.DataField = "";
			this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = true;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(83, 95);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(189, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 8;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			// 
			// framVendorPortion
			// 
			this.framVendorPortion.BackColor = System.Drawing.SystemColors.Control;
			this.framVendorPortion.Controls.Add(this.txtPrimaryToPay);
			this.framVendorPortion.Controls.Add(this.lblVendorName);
			this.framVendorPortion.Controls.Add(this.lblPrimaryBalance);
			this.framVendorPortion.Controls.Add(this.lblPrimaryPaid);
			this.framVendorPortion.Controls.Add(this.lblPrimaryAmount);
			this.framVendorPortion.CurrentX = 0;
			this.framVendorPortion.CurrentY = 0;
			this.framVendorPortion.Cursor = System.Windows.Forms.Cursors.Default;
			this.framVendorPortion.DataField = "";
			this.framVendorPortion.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.framVendorPortion.DrawMode = 0;
			this.framVendorPortion.DrawStyle = 0;
			this.framVendorPortion.DrawWidth = 1;
			this.framVendorPortion.FillColor = System.Drawing.SystemColors.ControlText;
			this.framVendorPortion.FillStyle = 0;
			this.framVendorPortion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.framVendorPortion.Location = new System.Drawing.Point(0, 175);
			this.framVendorPortion.MouseIcon = null;
			this.framVendorPortion.Name = "framVendorPortion";
			this.framVendorPortion.PaintBackground = true;
			this.framVendorPortion.Redraw = true;
			this.framVendorPortion.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.framVendorPortion.Size = new System.Drawing.Size(728, 30);
			this.framVendorPortion.TabIndex = 6;
			this.framVendorPortion.Text = "Vendor Portion";
			stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this.framVendorPortion.TextWidthStringFormat = stringFormat1;
			// 
			// txtPrimaryToPay
			// 
			this.txtPrimaryToPay.AcceptsReturn = true;
			this.txtPrimaryToPay.BackColor = System.Drawing.SystemColors.Window;
			this.txtPrimaryToPay.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtPrimaryToPay.DataChanged = true;
			this.txtPrimaryToPay.DataField = "mscfld.42scdy";
			this.txtPrimaryToPay.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtPrimaryToPay.HasChangeHistory = false;
			this.txtPrimaryToPay.HideCaret = false;
			this.txtPrimaryToPay.IsGridTextBox = false;
			this.txtPrimaryToPay.KillF7Default = false;
			this.txtPrimaryToPay.Location = new System.Drawing.Point(599, 5);
			this.txtPrimaryToPay.MaxLength = 0;
			this.txtPrimaryToPay.Name = "txtPrimaryToPay";
			this.txtPrimaryToPay.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtPrimaryToPay.SelectTextOnEnter = true;
			this.txtPrimaryToPay.Size = new System.Drawing.Size(96, 23);
			this.txtPrimaryToPay.SuppressMessages = false;
			this.txtPrimaryToPay.SuppressSelectOnFocus = false;
			this.txtPrimaryToPay.TabIndex = 11;
			this.txtPrimaryToPay.Tag = "ND";
			this.txtPrimaryToPay.Text = "txtPrimaryToPay";
			this.txtPrimaryToPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtPrimaryToPay.UnderlineColor = System.Drawing.Color.Red;
			this.txtPrimaryToPay.Enter += new System.EventHandler(this.txtPrimaryToPay_Enter);
			this.txtPrimaryToPay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPrimaryToPay_KeyDown);
			this.txtPrimaryToPay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPrimaryToPay_KeyPress);
			this.txtPrimaryToPay.Leave += new System.EventHandler(this.txtPrimaryToPay_Leave);
			// 
			// lblVendorName
			// 
			this.lblVendorName.BackColor = System.Drawing.Color.Transparent;
			this.lblVendorName.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblVendorName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblVendorName.Location = new System.Drawing.Point(44, 8);
			this.lblVendorName.Name = "lblVendorName";
			this.lblVendorName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblVendorName.Size = new System.Drawing.Size(207, 18);
			this.lblVendorName.TabIndex = 15;
			this.lblVendorName.UseMnemonic = false;
			// 
			// lblPrimaryBalance
			// 
			this.lblPrimaryBalance.BackColor = System.Drawing.Color.Transparent;
			this.lblPrimaryBalance.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPrimaryBalance.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblPrimaryBalance.Location = new System.Drawing.Point(499, 8);
			this.lblPrimaryBalance.Name = "lblPrimaryBalance";
			this.lblPrimaryBalance.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblPrimaryBalance.Size = new System.Drawing.Size(97, 15);
			this.lblPrimaryBalance.TabIndex = 14;
			this.lblPrimaryBalance.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblPrimaryPaid
			// 
			this.lblPrimaryPaid.BackColor = System.Drawing.Color.Transparent;
			this.lblPrimaryPaid.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPrimaryPaid.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblPrimaryPaid.Location = new System.Drawing.Point(399, 8);
			this.lblPrimaryPaid.Name = "lblPrimaryPaid";
			this.lblPrimaryPaid.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblPrimaryPaid.Size = new System.Drawing.Size(97, 15);
			this.lblPrimaryPaid.TabIndex = 13;
			this.lblPrimaryPaid.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblPrimaryAmount
			// 
			this.lblPrimaryAmount.BackColor = System.Drawing.Color.Transparent;
			this.lblPrimaryAmount.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPrimaryAmount.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblPrimaryAmount.Location = new System.Drawing.Point(299, 8);
			this.lblPrimaryAmount.Name = "lblPrimaryAmount";
			this.lblPrimaryAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblPrimaryAmount.Size = new System.Drawing.Size(97, 15);
			this.lblPrimaryAmount.TabIndex = 12;
			this.lblPrimaryAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// framInvoiceTotals
			// 
			this.framInvoiceTotals.BackColor = System.Drawing.SystemColors.Control;
			this.framInvoiceTotals.Controls.Add(this.Label2);
			this.framInvoiceTotals.Controls.Add(this.Line3);
			this.framInvoiceTotals.Controls.Add(this.Line2);
			this.framInvoiceTotals.Controls.Add(this.lblInvoiceToPay);
			this.framInvoiceTotals.Controls.Add(this.lblInvoiceBalance);
			this.framInvoiceTotals.Controls.Add(this.lblInvoicePaid);
			this.framInvoiceTotals.Controls.Add(this.lblInvoiceAmount);
			this.framInvoiceTotals.CurrentX = 0;
			this.framInvoiceTotals.CurrentY = 0;
			this.framInvoiceTotals.Cursor = System.Windows.Forms.Cursors.Default;
			this.framInvoiceTotals.DataField = "";
			this.framInvoiceTotals.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.framInvoiceTotals.DrawMode = 0;
			this.framInvoiceTotals.DrawStyle = 0;
			this.framInvoiceTotals.DrawWidth = 1;
			this.framInvoiceTotals.FillColor = System.Drawing.SystemColors.ControlText;
			this.framInvoiceTotals.FillStyle = 0;
			this.framInvoiceTotals.ForeColor = System.Drawing.SystemColors.ControlText;
			this.framInvoiceTotals.Location = new System.Drawing.Point(0, 205);
			this.framInvoiceTotals.MouseIcon = null;
			this.framInvoiceTotals.Name = "framInvoiceTotals";
			this.framInvoiceTotals.PaintBackground = true;
			this.framInvoiceTotals.Redraw = true;
			this.framInvoiceTotals.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.framInvoiceTotals.Size = new System.Drawing.Size(728, 50);
			this.framInvoiceTotals.TabIndex = 2;
			this.framInvoiceTotals.Text = "Invoice Totals";
			stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.framInvoiceTotals.TextWidthStringFormat = stringFormat2;
			// 
			// Label2
			// 
			this.Label2.BackColor = System.Drawing.Color.Transparent;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label2.Location = new System.Drawing.Point(209, 12);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(87, 17);
			this.Label2.TabIndex = 16;
			this.Label2.Text = "Totals:";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line3
			// 
			this.Line3.BackColor = System.Drawing.SystemColors.WindowText;
			this.Line3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Line3.Location = new System.Drawing.Point(302, 4);
			this.Line3.Name = "Line3";
			this.Line3.Size = new System.Drawing.Size(395, 1);
			this.Line3.TabIndex = 17;
			// 
			// Line2
			// 
			this.Line2.BackColor = System.Drawing.SystemColors.WindowText;
			this.Line2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Line2.Location = new System.Drawing.Point(302, 1);
			this.Line2.Name = "Line2";
			this.Line2.Size = new System.Drawing.Size(395, 1);
			this.Line2.TabIndex = 18;
			// 
			// lblInvoiceToPay
			// 
			this.lblInvoiceToPay.BackColor = System.Drawing.Color.Transparent;
			this.lblInvoiceToPay.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblInvoiceToPay.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblInvoiceToPay.Location = new System.Drawing.Point(599, 12);
			this.lblInvoiceToPay.Name = "lblInvoiceToPay";
			this.lblInvoiceToPay.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblInvoiceToPay.Size = new System.Drawing.Size(97, 15);
			this.lblInvoiceToPay.TabIndex = 7;
			this.lblInvoiceToPay.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblInvoiceBalance
			// 
			this.lblInvoiceBalance.BackColor = System.Drawing.Color.Transparent;
			this.lblInvoiceBalance.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblInvoiceBalance.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblInvoiceBalance.Location = new System.Drawing.Point(499, 12);
			this.lblInvoiceBalance.Name = "lblInvoiceBalance";
			this.lblInvoiceBalance.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblInvoiceBalance.Size = new System.Drawing.Size(97, 15);
			this.lblInvoiceBalance.TabIndex = 5;
			this.lblInvoiceBalance.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblInvoicePaid
			// 
			this.lblInvoicePaid.BackColor = System.Drawing.Color.Transparent;
			this.lblInvoicePaid.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblInvoicePaid.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblInvoicePaid.Location = new System.Drawing.Point(399, 12);
			this.lblInvoicePaid.Name = "lblInvoicePaid";
			this.lblInvoicePaid.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblInvoicePaid.Size = new System.Drawing.Size(97, 15);
			this.lblInvoicePaid.TabIndex = 4;
			this.lblInvoicePaid.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblInvoiceAmount
			// 
			this.lblInvoiceAmount.BackColor = System.Drawing.Color.Transparent;
			this.lblInvoiceAmount.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblInvoiceAmount.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblInvoiceAmount.Location = new System.Drawing.Point(299, 12);
			this.lblInvoiceAmount.Name = "lblInvoiceAmount";
			this.lblInvoiceAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblInvoiceAmount.Size = new System.Drawing.Size(97, 15);
			this.lblInvoiceAmount.TabIndex = 3;
			this.lblInvoiceAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Grid1
			// 
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = false;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.BackColor = System.Drawing.SystemColors.Window;
			this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
			this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 0;
			this.Grid1.CellBackColor = System.Drawing.Color.White;
			this.Grid1.CellFontBold = false;
			this.Grid1.CellFontItalic = false;
			this.Grid1.CellFontName = "Segoe UI";
			this.Grid1.CellFontSize = 9F;
			this.Grid1.CellFontStrikeThrough = false;
			this.Grid1.CellFontUnderline = false;
			this.Grid1.CellFontWidth = 9F;
			this.Grid1.CellForeColor = System.Drawing.Color.Black;
			this.Grid1.CellHeaderPicture = null;
			this.Grid1.CellPicture = null;
			this.Grid1.CellPictureAlignment = 0;
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 44;
			this.Grid1.ColSel = 1;
			this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
			this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Grid1.ColumnHeadersVisible = true;
			this.Grid1.ColumnHeaderText = "";
			this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
			this.Grid1.CtlEnabled = true;
			this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
			this.Grid1.CtlText = "";
			this.Grid1.CurrentCellEnabled = true;
			this.Grid1.CurrentCellHasChangeHistory = false;
			this.Grid1.CurrentCellOverridden = false;
			this.Grid1.CursorDirection = 0;
			this.Grid1.FillRepeat = false;
			this.Grid1.FixedCols = 1;
			this.Grid1.FixedRows = 1;
			this.Grid1.FocusRect = true;
			this.Grid1.FontWidth = 9F;
			this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
			this.Grid1.ForeColorSel = System.Drawing.Color.White;
			this.Grid1.FormatString = "";
			this.Grid1.GridColor = System.Drawing.Color.Silver;
			this.Grid1.GridColorFixed = System.Drawing.Color.Black;
			this.Grid1.GridLinesVisible = true;
			this.Grid1.GridLineWidth = 1;
			this.Grid1.HorisontalGridLinesVisibleOnly = true;
			this.Grid1.IsGridWorkingControl = false;
			this.Grid1.IsShowingChangeHistory = false;
			this.Grid1.KillHighlight = false;
			this.Grid1.LeftCol = 1;
			this.Grid1.Location = new System.Drawing.Point(0, 65);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 99;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
			this.Grid1.PictureType = 0;
			this.Grid1.Quicklist = false;
			this.Grid1.Redraw = true;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(728, 106);
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 0;
			this.Grid1.Tag = "scdpay";
			this.Grid1.TextDefault = "";
			this.Grid1.TextDisplay = true;
			this.Grid1.TextOffset = 0;
			this.Grid1.TopRow = 1;
			this.Grid1.UserTag1 = "";
			this.Grid1.WordWrap = false;
			this.Grid1.ColResize += new MBGrid.ColResizeHandler(this.Grid1_ColResize);
			this.Grid1.DblClick += new MBGrid.DblClickHandler(this.Grid1_DblClick);
			this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
			this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
			this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
			this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
			this.Grid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseUpEvent);
			this.Grid1.EnterCell += new MBGrid.EnterCellHandler(this.Grid1_EnterCell);
			this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
			this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.StatuBar1,
			this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 255);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(728, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(626, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(728, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			// 
			// toolStripStatusLabel_GridSum
			// 
			this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			// 
			// SecondaryPayees
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(728, 277);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.framVendorPortion);
			this.Controls.Add(this.framInvoiceTotals);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpContextID = 27;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(31, 86);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SecondaryPayees";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Secondary Payees";
			this.Closed += new System.EventHandler(this.SecondaryPayees_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SecondaryPayees_FormClosing);
			this.Load += new System.EventHandler(this.SecondaryPayees_Load);
			this.Shown += new System.EventHandler(this.SecondaryPayees_Shown);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.framVendorPortion.ResumeLayout(false);
			this.framVendorPortion.PerformLayout();
			this.framInvoiceTotals.ResumeLayout(false);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
    }
}
