/*
 * Fills the two receipt grids with accounts-receivable invoices and adds single invoices to them
 * on request. Command1_Click runs one query for contract invoices (acrinv) into Grid1 and then one
 * for service invoices (srvinv) into Grid2, turning each row into a tab-separated line pasted
 * through the grid's Clip property. Inc_Inv and Srv_Inv build the same line layout for one record
 * so that rows added later match rows loaded in bulk. MyOnLoad sets the column tags, hidden
 * columns and layout once, whether BackgroundLoad or the Load event reaches it first.
 * Command1_Click finally clears the Changes and GrdChg flags, which the unsaved-changes prompt
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CheckManager;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.DataSets.Cash;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
namespace ZalriRix.MasterBuilder.Forms.AR {
internal partial class Frm3_3: VbxForm {
    private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
	{
		// One connection is opened for the whole method and serves both invoice queries and every
		// per-row name lookup; it is disposed when the method returns.
		using (Connection connection=DatabaseConnection.singleton.Database.CreateConnection()) {

		string msg = string.Empty;
		decimal retain = 0;
		decimal amtPad = 0;
		decimal dscAvl = 0;
		decimal dblAmt = 0;
		decimal balAmt = 0;
		decimal dscDte = 0;
		string strSql = string.Empty;
		string shtNme = string.Empty;
		int cnt = 0;
		StringBuilder cpy = new StringBuilder();
		cpy.Append(string.Empty);
		decimal num = 0;
		string dte = string.Empty;
		decimal rtn = 0;
		decimal rt1 = 0;
		string selectColumns = string.Empty;
		string xtr = string.Empty;
		decimal job = 0;
		bool isLic1 = false;
		// The retainage cell is filled only in the Construction edition; in other editions that
		// cell is left blank.
		if (GateKeeper.GetProductEdition() == ProductEdition.Construction) {
			isLic1 = true;
		}

		// With electronic receipts a client is required, so an empty client box stops the load
		// before any grid is cleared.
		if(isElectronicReceipts && !Text1[5].Text.Any())
		{
			MBMessageBox.mbMsgBox("You need to select a Client before invoices can be displayed.");
			FormManager.Frm_Set_Fcs(Text1[5]);
			return;
		}

		//Check For Unsaved.
		//------------------------------------------------------------------
		if (GrdChg == -1 &&
		   MBMessageBox.mbMsgBox("Your changes have not been saved. Displaying will clear existing grid and changes will be lost." +
		 GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?",
		36, "") == MBMessageBox.mbNo) {
			// Returning here leaves both grids and their unsaved edits as they were.
			return;
		}

		// Two decimals with thousands separators, so a value of 1234.5 is shown as 1,234.50.
		const string decimalFormatMask = "###,###,###,###,##0.00";

		//Standard AR Invoice Query.
		//--------------------------
		if (this.Opt_Dsply[0].Checked) {
			// The display option picks the status filter: the first option keeps status below 4,
			// the second keeps exactly 4, and any other choice keeps everything below 5. The same
			// three rules are checked again in Inc_Inv and Srv_Inv.
			xtr = " acrinv.status < 4 ";
		} else if (this.Opt_Dsply[1].Checked) {
			xtr = " acrinv.status = 4 ";
		} else {
			xtr = " acrinv.status < 5 ";
		}

		selectColumns = "acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.jobnum,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.retain,acrinv.dscavl,acrinv.dscdte,acrinv.invbal";

		//Check Job - (If 0 from Lkp, check box for Client Number). 
		//----------------------------------------------------------
		job = MBString.Str_Num_Val(Text1[6].Text);

		Cursor.Current = Cursors.WaitCursor;

		// Redraw has to stay off while the grid is cleared and refilled; each outcome below turns
		// it back on.
		Grid1.Redraw = false; //Program was freezing when QB was started from payment form without setting grid redraw false.
		GridManager.Clr_Grd(Grid1);
		// A job number takes precedence over the client box. The job's client is found through
		// actrec and reccln and is written back into the client box, or the box is emptied when no
		// client is found.
		if (job > 0) {

			strSql = "Select " + selectColumns + " from acrinv Where" + xtr + "And jobnum = " + job + " ORDER BY acrinv.recnum";
			rt1 = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "clnnum", job.ToString(), "recnum"));
			rtn = MBString.Str_Num_Val(MiddleMan.GetField(connection, "reccln", "recnum", rt1.ToString(), "recnum"));
			if (rtn > 0) {
				shtNme = MiddleMan.GetField(connection, "reccln", "shtnme", rtn.ToString(), "recnum");
				Text1[5].Text = rtn.ToString().Trim() + " - " + shtNme;
			} else {
				Text1[5].Text = "";
			}

		} else {

			//Check Client Number
			num = MBString.Str_Num_Val(Text1[5].Text);

			//If no Client -then do all AR. If client, filter.
			if (num > 0) {
				// When a client is given, contract invoices are matched to it through the job
				// table, because acrinv is joined to actrec on jobnum.
				strSql = "Select " + selectColumns + " " +
						 "From acrinv " +
						 "Inner Join actrec On acrinv.jobnum = actrec.recnum " +
						 "Where" + xtr +
						 "And actrec.clnnum = " + num + " " +
						 "ORDER BY acrinv.recnum";
			} else {
				strSql = "Select " + selectColumns + " from acrinv Where" + xtr + "ORDER BY acrinv.recnum";
			}
		}
		// This array is replaced by each converted row. The code reads ary[1] through ary[12], so
		// index 0 is never used.
		string[] ary = new string[13];
		RowData readResult = connection.ReadData(strSql);
		List<string> rows = readResult.GetFieldData();

		if (rows.Count > 0) {

			foreach (string rdr in rows) {
				ary = MBString.ConvertToStringArray(rdr);
				cpy = new StringBuilder("");
				cnt = cnt + 1;
				cpy.Append(ary[1]);
				cpy.Append("\t");
				cpy.Append(ary[2]);
				cpy.Append("\t");
				cpy.Append(ary[3] + "\t");
				cpy.Append(ary[4] + "\t");

				// An empty job cell still gets its tab, so every later value stays in its own
				// column.
				if (ary[5].Length > 0) {
					shtNme = MiddleMan.GetField(connection, "actrec", "shtnme", ary[5], "recnum");
					cpy.Append(ary[5] + " - " + shtNme + "\t");
				} else {
					cpy.Append("\t");
				}

				string dueDte;
				// The reference date for discounts is the date in Text1[1] when it reads as a
				// number above zero, otherwise the current date.
				if (MBString.Str_Num_Val(Text1[1].Text) > 0) {
					dueDte = Text1[1].Text.Trim();
				} else {
					dueDte = MBDate.CurDte();
				}

				dscAvl = 0;
				if (ary[11].Trim().Length > 0) {
					// A discount is shown only if its discount date is on or after the reference
					// date. For example, a discount date of 03/10 against a reference date of
					// 03/15 gives 0, while 03/20 keeps the amount from ary[10]. A blank date also
					// gives 0.
					if (MBDate.Date2Num(ary[11]) < MBDate.Date2Num(dueDte)) {
						dscAvl = 0;
					} else {
						dscAvl = MBString.Str_Num_Val(ary[10]);
					}
				} else {
					dscAvl = 0;
				}

				amtPad = 0;
				amtPad = MBString.Str_Num_Val(ary[6]);

				retain = 0;
				retain = MBString.Str_Num_Val(ary[7]);

				dblAmt = 0;
				dblAmt = MBString.Str_Num_Val(ary[8]);

				balAmt = 0;
				balAmt = MBString.Str_Num_Val(ary[9]);

				dscDte = 0;
				dscDte = MBString.Str_Num_Val(ary[12]);

				// The next four cells are filled in the same order Inc_Inv uses. The last cell is
				// left empty when its value is zero and ends with the line break that closes the
				// row.
				cpy.Append(amtPad.ToString(decimalFormatMask));
				cpy.Append("\t");
				cpy.Append(dscDte.ToString(decimalFormatMask));
				cpy.Append("\t");
				if (isLic1 && Math.Abs(balAmt) > 0) {
					cpy.Append(balAmt.ToString(decimalFormatMask));
					cpy.Append("\t");
				} else {
					cpy.Append("\t");
				}
				if (Math.Abs(dscAvl) > 0) {
					cpy.Append(dscAvl.ToString(decimalFormatMask) + GlobalConstants.CrtLnf);
				} else {
					cpy.Append(GlobalConstants.CrtLnf);
				}

				// The grid grows so there is always one row beyond the current one. Three
				// invoices, for example, give Rows = 5: row 0 is not filled, rows 1 to 3 hold data
				// and row 4 stays blank.
				if (Grid1.Rows < (cnt + 2)) {
					Grid1.Rows = cnt + 2;
				}
				// The selection runs from column 1 to the last column of row cnt, so assigning
				// Clip spreads the tab-separated values across that row.
				Grid1.Row = cnt;
				Grid1.RowSel = cnt;
				Grid1.Col = 1;
				Grid1.ColSel = Grid1.Cols - 1;
				Grid1.Clip = cpy.ToString();
			}
			// After the fill, the cursor returns to row 1, column 2, and the row-change handler
			// runs so the rest of the form shows the first invoice.
			GridManager.Grd_Ren(Grid1, 1);
			Grid1.Row = 1;
			Grid1.RowSel = 1;
			Grid1.Col = 2;
			Grid1.ColSel = 2;
			Grid1_RowColChange(Grid1, eventArgs);
			Grid1.Redraw = true;
		} else {
			// The "none found" message appears only when the contract tab is the one in view, so
			// an empty grid on the hidden tab stays silent.
			if (this.SSTab1.SelectedIndex == 0) {
				switch (xtr) {
				case "1":
					msg = "No open contract invoices found!";
					break;
				case "4":
					msg = "No paid contract invoices found!";
					break;
				default:
					msg = "No contract invoices found to display!";
					break;
				}
				MBMessageBox.mbMsgBox(msg, 64, "");
			}
			Grid1.Redraw = true;
		}

		// Totals are recalculated once here and again after the service grid loads, so each update
		// uses the grids as they stand at that point.
		Dsp_Ttl();
		Grid1.Row = 1;
		// The row counter is reset so the service rows also begin at grid row 1.
		cnt = 0;

		//Service Agreement Invoice Query
		//-------------------------------
		if (this.Opt_Dsply[0].Checked) {
			xtr = " srvinv.status < 4 ";
		} else if (this.Opt_Dsply[1].Checked) {
			xtr = " srvinv.status = 4 ";
		} else {
			xtr = " srvinv.status < 5 ";
		}
		Grid2.Redraw = false;
		GridManager.Clr_Grd(Grid2);
		selectColumns = "srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.dscrpt,srvinv.clnnum,srvinv.invttl,srvinv.amtpad,srvinv.dsctkn,srvinv.dscavl,srvinv.dscdte,srvinv.invbal";

		// The client number is read again here, so a client filled in from the job lookup above
		// also filters the service invoices.
		num = MBString.Str_Num_Val(Text1[5].Text);
		if (num > 0) {
			strSql = "Select " + selectColumns + " From srvinv Where" + xtr + "And srvinv.clnnum = " + num + " ORDER BY srvinv.recnum";
		} else {
			strSql = "Select " + selectColumns + " from srvinv Where" + xtr + "ORDER BY srvinv.recnum";
		}


		// Service rows use ary[1] through ary[11]. Compared with the contract query, the discount
		// date moves to ary[10] and the discount to ary[9], and no retainage cell is written.
		ary = new string[12];
		readResult = connection.ReadData(strSql);
		rows = readResult.GetFieldData();
		if (rows.Count > 0) {
			foreach (string rdr in rows) {
				ary = MBString.ConvertToStringArray(rdr);
				cpy = new StringBuilder("");
				cnt = cnt + 1;
				cpy.Append(ary[1]);
				cpy.Append("\t");
				cpy.Append(ary[2]);
				cpy.Append("\t");
				cpy.Append(ary[3] + "\t");
				cpy.Append(ary[4] + "\t");

				if (ary[5].Length > 0) {
					// For service invoices the name comes from the client table (reccln.clnnme);
					// contract rows use the job's short name instead.
					shtNme = MiddleMan.GetField(connection, "reccln", "clnnme", ary[5], "recnum");
					cpy.Append(ary[5] + " - " + shtNme + "\t");
				} else {
					cpy.Append("\t");
				}

				string dueDte;
				if (MBString.Str_Num_Val(Text1[1].Text) > 0) {
					dueDte = Text1[1].Text.Trim();
				} else {
					dueDte = MBDate.CurDte();
				}

				dscAvl = 0;
				if (ary[10].Trim().Length > 0) {
					if (MBDate.Date2Num(ary[10]) < MBDate.Date2Num(dueDte)) {
						dscAvl = 0;
					} else {
						dscAvl = MBString.Str_Num_Val(ary[9]);
					}
				} else {
					dscAvl = 0;
				}

				amtPad = 0;
				amtPad = MBString.Str_Num_Val(ary[6]);

				retain = 0;
				retain = MBString.Str_Num_Val(ary[7]);

				dblAmt = 0;
				dblAmt = MBString.Str_Num_Val(ary[8]);

				dscDte = 0;
				dscDte = MBString.Str_Num_Val(ary[11]);

				cpy.Append(amtPad.ToString(decimalFormatMask));
				cpy.Append("\t");
				cpy.Append(dscDte.ToString(decimalFormatMask));
				cpy.Append("\t");
				if (Math.Abs(dscAvl) > 0) {
					cpy.Append(dscAvl.ToString(decimalFormatMask) + GlobalConstants.CrtLnf);
				} else {
					cpy.Append(GlobalConstants.CrtLnf);
				}

				// This uses the same row-growth rule as Grid1: the grid always keeps one blank row
				// after the last invoice.
				if (Grid2.Rows < cnt + 2) {
					Grid2.Rows = cnt + 2;
				}
				Grid2.Row = cnt;
				Grid2.RowSel = cnt;
				Grid2.Col = 1;
				Grid2.ColSel = Grid2.Cols - 1;
				Grid2.Clip = cpy.ToString();

			}
			Grid2.Row = 1;
			Grid2.RowSel = 1;
			Grid2.Col = 2;
			Grid2.ColSel = 2;
			GridManager.Grd_Ren(Grid2, 1);
			Grid2_RowColChange(Grid2, eventArgs);
			Grid2.Redraw = true;
		} else {
			// This message appears only when the service tab is the one in view.
			if (this.SSTab1.SelectedIndex == 1) {
				switch (xtr) {
				case "1":
					msg = "No open service invoices found!";
					break;
				case "4":
					msg = "No paid service invoices found!";
					break;
				default:
					msg = "No service invoices found to display!";
					break;
				}
				MBMessageBox.mbMsgBox(msg, 64, "");
			}
			Grid2.Redraw = true;
		}

		Cursor.Current = Cursors.Default;
		Dsp_Ttl();
		Grid2.Row = 1;

		// The enter-cell handlers and the repositioning of the grid text boxes run only after both
		// grids are loaded, so their edit controls line up with the new rows.
		Grid1_EnterCell(Grid1, eventArgs);
		Grid2_EnterCell(Grid2, eventArgs);


		GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
		GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3, true);
		// Both change flags go back to zero, so a freshly loaded grid does not set off the
		// unsaved-changes prompt at the next load.
		Changes = 0;
		GrdChg = 0;

		// Focus moves to the grid on the visible tab, but only when its first data row has
		// something in column 1.
		if (this.SSTab1.SelectedIndex == 0) {
			if (Grid1.get_TextMatrix(1, 1) != string.Empty) {
				FormManager.Frm_Set_Fcs(Grid1);
			}
		} else {
			if (Grid2.get_TextMatrix(1, 1) != string.Empty) {
				FormManager.Frm_Set_Fcs(Grid2);
			}
		}

		//Appropriate Data Has Loaded. Set grid focus ready for Payment Application.
		if(isElectronicReceipts && Grid1.get_TextMatrix(1, 1).Length + Grid2.get_TextMatrix(1, 1).Length > 0)
		{
			//Set Client Tag To Show Success.
			Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;			
		}
		}
	}

	/// <summary>
	/// BackgroundLoad runs the same one-time setup that the Load event runs.
	/// </summary>
	public void BackgroundLoad()
	{
		MyOnLoad();
	}

	private void MyOnLoad() {
		// OnLoadRan makes the setup run at most once, whichever caller gets here first.
		if (OnLoadRan) {
			return;
		} else {
			OnLoadRan = true;
		}

		string RTag;

		FrmSave = GlobalConstants.PmSave;
		FrmPrd = GlobalConstants.PmPrd;


		// Redraw stays off while tags, column widths and alignment change, and is turned back on
		// further down.
		Grid1.Redraw = false;
		Grid2.Redraw = false;

		//Must populate Grid TAGs for Insert and Update. The Grid and Invoice will get TAG preceded by 'RE'. ie Receipt of Payment. 
		this.Grid1.Tag = "mscfld.cshrec" + "," +
						"mscfld.invnum" + "," +
						"mscfld.cshdte" + "," +
						"mscfld.cshdsc" + "," +
						"mscfld.cntjob" + "," +
						"mscfld.invttl" + "," +
						"mscfld.invbal" + "," +
						"mscfld.retain" + "," +
						"mscfld.dscavl" + "," +
						"mscfld.chknum" + "," +
						"mscfld.amtpad" + "," +
						"mscfld.ovrpay" + "," +
						"mscfld.dsctkn";

		// Grid2's list has one field fewer than Grid1's, with no retain entry, which matches the
		// retainage cell that only contract rows carry.
		this.Grid2.Tag = "mscfld.cshrec" + "," +
						 "mscfld.srvinv" + "," +
						 "mscfld.cshdte" + "," +
						 "mscfld.cshdsc" + "," +
						 "mscfld.client" + "," +
						 "mscfld.invttl" + "," +
						 "mscfld.invbal" + "," +
						 "mscfld.dscavl" + "," +
						 "mscfld.chknum" + "," +
						 "mscfld.amtpad" + "," +
						 "mscfld.ovrpay" + "," +
						 "mscfld.dsctkn";

		// Setup The Custom Fields for Electronic Receipts UI Changes
		if(isElectronicReceipts)
		{
			// The caption is set before it is copied into formBasicCaption, so the
			// electronic-receipts title becomes the base caption.
			Text = "3-3-2 Electronic Receipts";
			HelpContextID = 10050;
		}

		ThsFle = "mscfld";
		formBasicCaption = Text;

		ConfigureToolBar();
		// ThsFle has to be set before this call, which receives it together with the Changes
		// counter.
		FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

		this.ImportantNotes.SetFonts();

		Label1[1].Font = new Font(Label1[1].Font, FontStyle.Bold);
		lbl_Deposit.Font = new Font(lbl_Deposit.Font, FontStyle.Bold);

		Btn_Gtx[1].Visible = false;

		// Column 1 holds the invoice record number written by every fill routine; its width is set
		// to zero so it is hidden but still readable, for example by the duplicate check.
		Grid1.set_ColWidth(1, 0);
		Grid2.set_ColWidth(1, 0);

		// The value Grd_View_Upd returns is kept in each grid's UserTag1.
		RTag = GridManager.Grd_View_Upd(Grid1, "1", "-1");
		Grid1.UserTag1 = RTag;

		RTag = GridManager.Grd_View_Upd(Grid2, "1", "-1");
		Grid2.UserTag1 = RTag;

		this.Grid1.set_ColAlignment(5, 0);
		this.Grid2.set_ColAlignment(5, 0);

		Grid1.Redraw = true;
		Grid2.Redraw = true;


		// Without the service feature the tab control is hidden. Grid1, its text box and its
		// button are moved onto the form itself and sized to the area the tabs used to cover.
		if (!GateKeeper.Is_Service_Available()) {
			Grid1.Parent = this;
			Grid1.Top = SSTab1.Top;
			Grid1.Height = SSTab1.Height;
			// The width is this.Width minus the border difference (Width minus ClientSize.Width),
			// which comes to ClientSize.Width.
			Grid1.Width = this.Width - (this.Width - this.ClientSize.Width);
			Text2.Parent = this;
			Text2.BringToFront();
			Btn_Gtx[1].Parent = this;
			Btn_Gtx[1].BringToFront();

			this.SSTab1.Visible = false;
		}

		StatusBar1.Items[1].Text = string.Empty;
		this.WindowState = FormManager.GetDefaultWindowState(this);
	}

    private void Frm3_3_Load(System.Object eventSender, System.EventArgs eventArgs)
	{
		using (Connection connection=DatabaseConnection.singleton.Database.CreateConnection()) {
		// If BackgroundLoad already ran the setup, this call returns at once.
		MyOnLoad();
		if(this.isElectronicReceipts)
		{
			this.ConfigureFormForElectronicReceipts(connection);

			//Don't Require a Job.
			this.Text1[6].Tag = "SkipRequiredCheck";
		}

		// The View menu is removed before handlers are attached, so users who are not supervisors
		// never get a handler for it.
		if (!Security.IsUserSupervisor(GlobalConstants.CurUsr)) {
           MainMenu1.Items.RemoveByKey("Mnu_View");
        }

		CompressTheForm();

		//Setup the main form menu to call sub forms when clicked
		foreach (ToolStripMenuItem value in this.MainMenu1.Items) {
			AddMenuItemHandlers(value);
		}

		SetPeriodFromDate(connection);
		// Changes is reset last, so changes made by the load steps above do not count as user
		// edits.
		Changes = 0;

		}
	}
	

	/// <summary>
	/// Adds or overwrites one contract invoice row in Grid1 at the current row. Add other than 0
	/// inserts a new row first and then moves down one row. fnd is set to -1 when the row is
	/// written and 0 when the record is missing; for a duplicate or a rejected status it is left
	/// unchanged.
	/// </summary>
	public void Inc_Inv(NorveTor.SQL.Connection connection, decimal Rcd, ref int fnd, int Add) {

		decimal dscAvl = 0;
		string shtNme = string.Empty;
		string retain = string.Empty;
		string invbal = string.Empty;
		string dscAvlText = string.Empty;
		string invTtl = string.Empty;
		string dscDte = string.Empty;
		string jobnum = string.Empty;
		string duedte = string.Empty;
		string dscrip = string.Empty;
		string invnum = string.Empty;
		string recnum = string.Empty;
		string status = string.Empty;
		string dat = string.Empty;
		bool isLic1 = false;
		if(GateKeeper.GetProductEdition()== ProductEdition.Construction) {
			isLic1 = true;
		}

		const string decimalFormatMask = "###,###,###,###,##0.00";

		//Make Sure Rcd it Still on file. (Acrinv was passed in case other function is used)
		//---------------------------------------------------------------------------------
		if (MiddleMan.RecordExists(connection, "acrinv", Rcd.ToString(), "recnum")) {
			// The fields come back as one tab-separated string. Each Str_Nxt_Str call takes the
			// next field off dat, so the calls must follow the order of the field list exactly.
			dat = MiddleMan.GetField(connection, "acrinv", "status,recnum,invnum,duedte,dscrpt,jobnum,dscdte,dscavl,invttl,invbal,retain", Rcd.ToString(), "RecNum");
				status = MBString.Str_Nxt_Str(1,ref dat,"\t");
				recnum = MBString.Str_Nxt_Str(1,ref dat,"\t");
				invnum = MBString.Str_Nxt_Str(1,ref dat,"\t");

			//Verify the invoice is not in the list. (Check if Zero length is covered)
			if (GridManager.Grd_Inc(this.Grid1, 1, recnum)) {
				MBMessageBox.mbMsgBox("Invoice# " + invnum + " is already in the grid.");
				Grid1.CtlText = ""; //Reset Value Back To Zero.
				return;
			}

				duedte = MBString.Str_Nxt_Str(1,ref dat,"\t");
				dscrip = MBString.Str_Nxt_Str(1,ref dat,"\t");
				jobnum = MBString.Str_Nxt_Str(1,ref dat,"\t");
				dscDte = MBString.Str_Nxt_Str(1,ref dat,"\t");
				dscAvlText = MBString.Str_Nxt_Str(1,ref dat,"\t");
				invTtl = MBString.Str_Nxt_Str(1,ref dat,"\t");
				invbal = MBString.Str_Nxt_Str(1,ref dat,"\t");
				retain = MBString.Str_Nxt_Str(1,ref dat,"\t");

			// The status rules match the query filter in Command1_Click, so a single invoice can
			// only be added if the chosen display option would have loaded it.
			if (Opt_Dsply[0].Checked) {
				if (MBString.Str_Num_Val(status) > 3) {
					MBMessageBox.mbMsgBox("Invoice# " + invnum + " is paid or void.");
					return;
				}
			} else {
				if (Opt_Dsply[1].Checked) {
					if (MBString.Str_Num_Val(status) != 4) {
						MBMessageBox.mbMsgBox("Invoice# " + invnum + " is not paid.");
						return;
					}
				} else {
					//Both the All and Open options check to see if the invoice is not all voided out
					if (MBString.Str_Num_Val(status) > 4) {
						MBMessageBox.mbMsgBox("Invoice# " + invnum + " is void.");
						return;
					}
				}
			}

			Grid1.Redraw = false;
			if (Add != 0) {
				// The blank row is inserted at the current row, so the Clip assignment below fills
				// that new row and does not overwrite an existing one.
				Grid1.AddItem("", Grid1.Row);
			}

			// The line is built in the same column order as Command1_Click: record, invoice
			// number, due date, description, job with its short name, then the four amounts.
			dat = recnum;
			dat += "\t";
			dat += invnum;
			dat += "\t";
			dat = dat + duedte + "\t";
			dat = dat + dscrip + "\t";

			if (jobnum.Length > 0) {
				shtNme = MiddleMan.GetField(connection, "actrec", "shtnme", jobnum, "recnum");
				dat = dat + jobnum + " - " + shtNme + "\t";
			} else {
				dat += "\t";
			}

			string dueDate;
			if (MBString.Str_Num_Val(Text1[1].Text) > 0) {
				dueDate = Text1[1].Text.Trim();
			} else {
				dueDate = MBDate.CurDte();
			}

			if (dscDte.Length > 0) {
				// The discount rule is the same as in the bulk load, but here the dates are
				// compared with MBDate.Parse.
				if (MBDate.Parse(dscDte) < MBDate.Parse(dueDate)) {
					dscAvl = 0;
				} else {
					dscAvl = MBString.Str_Num_Val(dscAvlText);
				}
			} else {
				dscAvl = 0;
			}
			dat += MBString.Str_Num_Val(invTtl).ToString(decimalFormatMask);
			dat += "\t";
			dat += MBString.Str_Num_Val(invbal).ToString(decimalFormatMask);
			dat += "\t";
			// Retainage is shown only in the Construction edition and only when it is not zero;
			// otherwise the cell is left empty.
			if (isLic1 && Math.Abs(MBString.Str_Num_Val(retain)) > 0)
			{
				dat += MBString.Str_Num_Val(retain).ToString(decimalFormatMask);
				dat += "\t";
			} else {
				dat += "\t";
			}

			if (Math.Abs(dscAvl) > 0) {
				dat = dat + dscAvl.ToString(decimalFormatMask) + GlobalConstants.CrtLnf;
			} else {
				dat = dat + GlobalConstants.CrtLnf;
			}

			Grid1.Clip = dat;
			fnd = -1;
			if (Add != 0) {
				// Moving to the next row lets repeated calls with Add set place their invoices one
				// after another.
				Grid1.Row = Grid1.Row + 1;
			}
			Grid1.Redraw = true;

		} else {
			//If Record Didn't Exist....
			MBMessageBox.mbMsgBox("No open invoice/credit found!");
			fnd = 0;
		}



	}

	/// <summary>
	/// Service version of Inc_Inv, working on srvinv and Grid2. It uses the same return values for
	/// fnd, the same duplicate and status checks and the same Add handling, but writes no retainage
	/// cell.
	/// </summary>
	public void Srv_Inv(NorveTor.SQL.Connection connection, decimal Rcd, ref int fnd, int Add) {


		decimal dscAvl = 0;
		string clnNme = string.Empty;
		string invbal = string.Empty;
		string dscAvlText = string.Empty;
		string invTtl = string.Empty;
		string dscDte = string.Empty;
		string cnt = string.Empty;
		string duedte = string.Empty;
		string dscrip = string.Empty;
		string invnum = string.Empty;
		string recnum = string.Empty;
		string status = string.Empty;
		string dat = string.Empty;

		const string decimalFormatMask = "###,###,###,###,##0.00";


		//Make Sure Rcd it Still on file. (Acrinv was passed in case other function is used)
		//---------------------------------------------------------------------------------
		if (MiddleMan.RecordExists(connection, "srvinv", Rcd.ToString(), "recnum")) {
			// The field order here sets the order of the Str_Nxt_Str calls below; dscavl is read
			// after dscdte, and the last field is invbal.
			dat = MiddleMan.GetField(connection, "srvinv", "status,recnum,invnum,duedte,dscrpt,clnnum,dscdte,dscavl,invttl,invbal", Rcd.ToString(), "RecNum");
				status = MBString.Str_Nxt_Str(1,ref dat,"\t");
				recnum = MBString.Str_Nxt_Str(1,ref dat,"\t");
				invnum = MBString.Str_Nxt_Str(1,ref dat,"\t");

			//Verify the invoice is not in the list. (Check if Zero length is covered)
			if (GridManager.Grd_Inc(this.Grid2, 1, recnum)) {
				MBMessageBox.mbMsgBox("Invoice# " + invnum + " is already in the grid.");
				Grid2.CtlText = ""; //Reset Value Back To Zero.
				return;
			}

				duedte = MBString.Str_Nxt_Str(1,ref dat,"\t");
				dscrip = MBString.Str_Nxt_Str(1,ref dat,"\t");
				cnt = MBString.Str_Nxt_Str(1,ref dat,"\t");
				dscDte = MBString.Str_Nxt_Str(1,ref dat,"\t");
				dscAvlText = MBString.Str_Nxt_Str(1,ref dat,"\t");
				invTtl = MBString.Str_Nxt_Str(1,ref dat,"\t");
				invbal = MBString.Str_Nxt_Str(1,ref dat,"\t");

			if (Opt_Dsply[0].Checked) {
				if (MBString.Str_Num_Val(status) > 3) {
					MBMessageBox.mbMsgBox("Invoice# " + invnum + " is paid or void.");
					return;
				}
			} else {
				if (Opt_Dsply[1].Checked) {
					if (MBString.Str_Num_Val(status) != 4) {
						MBMessageBox.mbMsgBox("Invoice# " + invnum + " is not paid.");
						return;
					}
				} else {
					//Both the All and Open options check to see if the invoice is not all voided out
					if (MBString.Str_Num_Val(status) > 4) {
						MBMessageBox.mbMsgBox("Invoice# " + invnum + " is void.");
						return;
					}
				}
			}

			Grid2.Redraw = false;
			if (Add != 0) {
				Grid2.AddItem("", Grid2.Row);
			}

			dat = recnum;
			dat += "\t";
			dat += invnum;
			dat += "\t";
			dat = dat + duedte + "\t";
			dat = dat + dscrip + "\t";

			if (cnt.Length > 0) {
				// As in the bulk service load, the client number in the line is followed by the
				// client name.
				clnNme = MiddleMan.GetField(connection, "reccln", "clnnme", cnt, "recnum");
				dat = dat + cnt + " - " + clnNme + "\t";
			} else {
				dat += "\t";
			}

			string dueDate;
			if (MBString.Str_Num_Val(Text1[1].Text) > 0) {
				dueDate = Text1[1].Text.Trim();
			} else {
				dueDate = MBDate.CurDte();
			}

			if (dscDte.Length > 0) {
				if (MBDate.Parse(dscDte) < MBDate.Parse(dueDate)) {
					dscAvl = 0;
				} else {
					dscAvl = MBString.Str_Num_Val(dscAvlText);
				}
			} else {
				dscAvl = 0;
			}
			dat += MBString.Str_Num_Val(invTtl).ToString(decimalFormatMask);
			dat += "\t";
			dat += MBString.Str_Num_Val(invbal).ToString(decimalFormatMask);
			dat += "\t";

			// A zero discount leaves the last cell empty, but the line still ends with the line
			// break so the row is complete.
			if (Math.Abs(dscAvl) > 0) {
				dat = dat + dscAvl.ToString(decimalFormatMask) + GlobalConstants.CrtLnf;
			} else {
				dat = dat + GlobalConstants.CrtLnf;
			}

			Grid2.Clip = dat;
			fnd = -1;
			if (Add != 0) {
				Grid2.Row = Grid2.Row + 1;
			}

			Grid2.Redraw = true;
		} else {

			//If Record Didn't Exist....
			MBMessageBox.mbMsgBox("No open invoice/credit found!");
			// fnd is set to 0 only when the record is missing; the status and duplicate returns
			// above leave it as the caller passed it.
			fnd = 0;
		}


	}
}
}
