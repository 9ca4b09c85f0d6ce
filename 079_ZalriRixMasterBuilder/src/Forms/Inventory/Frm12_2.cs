/*
 * Handles the detail work of an inventory entry screen: a part picklist for the grid, writing a
 * ledger transaction with job and equipment cost detail, loading a saved record, snapshotting grid
 * lines and reading part defaults. Dsp_Rcd loads a record through DBFunctions.Dbs_Dsp_Rcd, fills
 * the line grid from invtln and sets which status choices, menus and toolbar buttons are available
 * from the stored status. Sav_Lgr_Trn builds a tab-delimited name/value record from header text
 * boxes, hands it and the grid text to GL, and then writes cost detail from the InvCst and InvEqp
 * grids. The Changes counter is shared: it is passed by ref to the record loader and the picklist
 * handler, and Dsp_Rcd zeroes it once display finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessLogic;
using NorveTor.CSharpObjects.Constants;
using ZalriRix;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Code_Port;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.GridTriangles;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.VBCompatibility.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using NorveTor.Localization;
using ZalriRix.MasterBuilder.UIManagement.Models.Security;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	using GL = ZalriRix.BusinessLogic.GL;
	internal partial class Frm12_2
		: VbxForm
	{
		//Module Frm12_2.Frm
		// Frame ID:        12.2
		// Table Name:      INVALC
		// Field[s]:        RecNum

		private int LstFcs;
		/// <summary>
		/// Edit counter passed by ref to DBFunctions.Dbs_Dsp_Rcd and GridManager.Pck_Prt, so those
		/// calls can change it; Dsp_Rcd sets it to 0 after a record is shown.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Record number passed by ref to DBFunctions.Dbs_Dsp_Rcd, which can update it while
		/// loading.
		/// </summary>
		private decimal PrvRcd;
		private int OrgSts;
		private int FrmVoid;
		private int FrmSave;
		private int FrmPrd;
		private bool TextPop;
		bool modblnPostingDateWarningDisplayed = false;

		private bool focusOnImportantNotes = false;
		private bool isZipCodeRequired = false;
		private bool OnLoadRan;

		private bool isDisplayingRecord = false;




        #region Windows Form Designer generated code
		private IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep4;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_AuotCost;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep5;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_GoToTrans;
		public System.Windows.Forms.ToolStripMenuItem Mnu_GoToPart;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Inventory;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_VerifyStock;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Manufact;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_JobCost;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Equipment;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Costs;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private VbxPictureBox _Btn_Find_0;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_14;
		private VbxTextBox _Text1_13;
		private VbxTextBox _Text1_6;
		private VbxComboBox _InvStatus_0;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_4;
		private VbxTextBox _Text1_33;
		private System.Windows.Forms.Button _Btn_View_3;
		private System.Windows.Forms.Button _Btn_View_2;
		private System.Windows.Forms.Button _Btn_View_1;
		private VbxTextBox _Text1_31;
		private VbxTextBox _Text1_30;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Text1_28;
		private System.Windows.Forms.Label _Label1_11;
		private System.Windows.Forms.Label _Label1_5;
		public VbxPanel Frame_Total;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_12;
		private VbxTextBox _Text1_11;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_8;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_9;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_1;
		public System.Windows.Forms.OpenFileDialog CmDialog1Open;
		public System.Windows.Forms.SaveFileDialog CmDialog1Save;
		public System.Windows.Forms.FontDialog CmDialog1Font;
		public System.Windows.Forms.ColorDialog CmDialog1Color;
		public System.Windows.Forms.PrintDialog CmDialog1Print;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private VbxTextBox lbl_StckTtl;
		private VbxTextBox lbl_PckTtl;
		private ToolStripMenuItem Mnu_Attachments;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private Panel pnlOptionButtons;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_29;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Mnu_RemoveInventoryAllocations;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

		/// <summary>
		/// Flag values for the dwFlags argument of the user32 mouse_event call declared above.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 0x0002;
		private const int MOUSEEVENTF_LEFTUP = 0x0004;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x0008;
		private const int MOUSEEVENTF_RIGHTUP = 0x0010;

		/// <summary>
		/// Standard Windows message numbers for WM_PARENTNOTIFY and WM_LBUTTONDOWN.
		/// </summary>
		private const int WM_PARENTNOTIFY = 0x210;
		private const int WM_LBUTTONDOWN = 0x0201;

		private bool skipBtnCmd;

		#endregion

		#region Upgrade Support
		private static Frm12_2 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion

		/// <summary>
		/// Does nothing unless the grid is in picklist mode. Global lookup settings are set first,
		/// then the Lookup dialog runs modally, and its result in GlobalConstants.DlgTxt is handed
		/// to GridManager.Pck_Prt.
		/// </summary>
		private void Pck_Lst(Connection connection)
		{
			decimal Zrt = 0;
			int I = 0;
			int k = 0;
			// Counting Numbers
			int Zbn = 0;
			int Zdx = 0;
			// Counting Numbers
			string EgbWrk = String.Empty;
			string EgbSrt = String.Empty;
			string EgbRow = String.Empty;
			string EgbCmn = String.Empty;
			string EgbFld = String.Empty;
			int WNmx = 0;
			int WLnw = 0;
			int WHgt = 0;
			// Counting Numbers
			string wFld = String.Empty;
			if (Grid1.Picklist) {
				GlobalConstants.WndSql = "";
				wFld = "2,prtnme,3,alpnum,4,prtunt,6,avgcst";
				// Zdx is -1 when the Manufacture menu item is checked and 0 otherwise; it goes to
				// Pck_Prt unchanged.
				Zdx = (Mnu_Manufact.Checked ? -1 : 0);
				GlobalConstants.WndTbl = "tkfprt";
				GlobalConstants.PckLst = -1;
				// WndSql, WndTbl and PckLst must be set before the dialog opens, because the
				// Lookup form is given no arguments and the globals are the only settings passed
				// to it.
				using (Common.Lookup lookup = new Common.Lookup())
				{
				    lookup.ShowDialog(this);
				}
				Zbn = 1;
				// Most of the locals passed here are still zero or empty; only the field list, Zbn
				// = 1 and Zdx carry values. Changes is passed by ref, so adding parts can mark the
				// form as edited.
				GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, wFld, WNmx, EgbFld, EgbRow, EgbCmn, EgbSrt, EgbWrk, WLnw, WHgt, k, Zbn, I, Zrt, Zdx, ref Changes);
				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			}
		}

		/// <summary>
		/// Writes a ledger transaction only when LgrGrd holds text; with an empty grid string
		/// nothing is written. The return value is -1 on both paths. LgrRec is passed by ref and
		/// receives the new ledger record number from GL.Dbs_Lgr_Rcd.
		/// </summary>
		private int Sav_Lgr_Trn(Transaction transaction, ref string LgrGrd, decimal Cst, decimal Abc, decimal Eqc, decimal Abe, decimal WIPCst, int SrcNum, ref decimal LgrRec, decimal curWIPVariance, decimal curJobVariance, decimal curEqpVariance, int postingYear, int period)
		{
			decimal IvtLgr;
			string TxtRec;
			string[] JbcSnd = new string[8];
			for (int i = 0; i < JbcSnd.Length; i++)
			{
				JbcSnd[i] = String.Empty;
			}

			//Skip if no Grid
			if (LgrGrd.Length > 0)
			{
				//Open Ledger Transaction
				TxtRec = "trnnum\t" + Text1[1].Text + "\t";
				TxtRec = TxtRec + "trndte\t" + Text1[11].Text + "\t";
				TxtRec = TxtRec + "dscrpt\t" + Text1[14].Text + "\t";
				TxtRec = TxtRec + "status\t1\t";
				// Each field is written as name, tab, value, tab; a SrcNum of 12 adds
				// "srcnum\t12\t". ToString on an int has no spaces, so Trim leaves it as is.
				TxtRec = TxtRec + "srcnum\t" + SrcNum.ToString().Trim() + "\t";
				TxtRec = TxtRec + "actprd\t" + period.ToString() + "\t";
				TxtRec = TxtRec + "postyr\t" + postingYear.ToString() + "\t";
				TxtRec = TxtRec + "entdte\t" + MBDate.CurDte() + "\t";
				TxtRec = TxtRec + "ntetxt\t" + Text1[33].Text + "\t";
				TxtRec = TxtRec + "usrnme\t" + GlobalConstants.CurUsr + "\t";
				TxtRec = TxtRec + "wipvar\t" + curWIPVariance.ToString() + "\t";
				TxtRec = TxtRec + "jobvar\t" + curJobVariance.ToString() + "\t";
				TxtRec = TxtRec + "eqpvar\t" + curEqpVariance.ToString() + "\t";

				//Keep Transaction Record Number
				string postingRequestOut;
				// GL.Dbs_Lgr_Rcd returns the ledger key and outputs postingRequestOut. Both are
				// needed by Dbs_Lgr_Grd on the next call, so the grid rows cannot be written
				// before the header record.
				IvtLgr = GL.Dbs_Lgr_Rcd(transaction, TxtRec, ref LgrRec, out postingRequestOut);

				//Write grid info to transaction
				GL.Dbs_Lgr_Grd(transaction, postingRequestOut, LgrGrd, IvtLgr, period, postingYear, LedgerProps.LgrDed);

				//Display ledger record number
				Text1[31].Text = LgrRec.ToString();

				//Process Job Cost Detail
				JbcSnd[2] = Text1[1].Text;
				// JbcSnd slots 2, 3 and 7 carry the transaction number, date and source number
				// into the job and equipment cost routines; all other slots stay empty.
				JbcSnd[3] = Text1[11].Text;
				JbcSnd[7] = SrcNum.ToString();

				// Job cost detail is written only when Abc is positive, using the grid on the
				// InvCst form. Equipment detail below follows the same rule with Abe and InvEqp.
				if (Abc > 0)
				{
                    MBGrid components = FormManager.GetMBGridFromForm(InvCst);
                    LedgerProcessor.Lgr_Job_Cst(transaction, 1, LgrRec, 0, JbcSnd, components, period, postingYear);
                }

				//Process Equipment Cost Detail
				if (Abe > 0)
				{
                    MBGrid components = FormManager.GetMBGridFromForm(InvEqp);
                    LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, LgrRec, 0, JbcSnd, components, period, postingYear);
				}
				return -1;
			}
			return -1;
		}

		/// <summary>
		/// Loads record RcdNum and branches on the code returned by Dbs_Dsp_Rcd. For -1 it marks
		/// the parent record as existing and fills custom fields, attachments, grid, period and
		/// status. For 0 it clears the history lists and marks the parent as not existing. Any
		/// other code starts a new record. Totals and grid position are refreshed on every path.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			string Drd = String.Empty;
			int I;
			string Tbn = String.Empty;
			string Fld = String.Empty;

			Mnu_GoToTrans.Enabled = false;
			Btn_View[1].Enabled = false;

			// Go-to-transaction and the view button are disabled up front, so only the Shipped and
			// Void cases below can turn them back on.
			int XDirty = -1;
			int @Typ = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, Drd, ref XDirty);
			if (Typ == -1)
			{
				_dropMan.ClearAll();
				_dropMan.UpdateParentOwner(Str_Num_Val(Text1[0].Text), Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
				_udfMan.ClearAll();
				_udfMan.Populate(this.ThsFle, RcdNum);
				_udfMan.ParentRecordExists = true;
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					this.ShowCustomFieldsScreen(true, false);
				}

				// Prefixes the line number to the grid's column list in Tag and collapses a
				// doubled comma; a Tag of ",qty" gives "invtln.linnum,,qty" and then
				// "invtln.linnum,qty".
				Fld = ("invtln.linnum," + Grid1.Tag).Replace(",,", ",");
				// Lines are read in linnum order, so grid row order matches the stored line
				// numbers.
				Tbn = "Select " + Fld + " from invtln where recnum = " + RcdNum + " order by invtln.linnum";
				I = DBFunctions.ReadGrid(connection, Tbn, Fld, Grid1, Text2);

				// Str_Num_Val results are cast to int, so fractional text is truncated. A period
				// of 0 or less clears the posting period fields instead of looking up a calendar
				// month.
				int periodNumber = (int)Str_Num_Val((Text1[27].Text));
				int postingYear = (int)Str_Num_Val((Text1[29].Text));
				if (periodNumber > 0)
				{
					Text1[25].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, periodNumber, postingYear, true);

				}
				else
				{
					ClearPostingPeriodFields();
				}

				DisplayImportantNote("");
				SetPeriodToCompanyDefault(connection, true);

				Mnu_AuotCost.Enabled = false;
				mbToolBar1.SetCommandButtonEnablement("btnSaveAutoCost", false);
				Mnu_Paste.Enabled = false;
				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
				Mnu_Delete.Enabled = true;
				mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				
				// The stored status is read fresh from invalc. int.Parse throws if the returned
				// field text is not an integer.
				int calendarRecordNumber = int.Parse(MiddleMan.GetField(connection, "invalc", "status", RcdNum.ToString(), "recnum"));

				// Each status offers only itself and the statuses after it, so the combo cannot
				// move a record back. Status 1 lists 1 to 4, status 3 lists 3 and 4. Shipped and
				// Void lock the combo, the period command and grid editing. A value outside 1 to 5
				// leaves the combo as it was.
				switch (calendarRecordNumber)
				{
					case 1: //Open
						this.InvStatus[0].Items.Clear();
						this.InvStatus[0].Items.Add("1 - Open");
						this.InvStatus[0].Items.Add("2 - Review");
						this.InvStatus[0].Items.Add("3 - Hold Stock");
						this.InvStatus[0].Items.Add("4 - Shipped");
						this.InvStatus[0].SelectedIndex = 0;
						GridManager.Grd_Set_Edt(Grid1, "");
						break;
					case 2: //Review
						this.InvStatus[0].Items.Clear();
						this.InvStatus[0].Items.Add("2 - Review");
						this.InvStatus[0].Items.Add("3 - Hold Stock");
						this.InvStatus[0].Items.Add("4 - Shipped");
						this.InvStatus[0].SelectedIndex = 0;
						GridManager.Grd_Set_Edt(Grid1, "");
						break;
					case 3: //Hold Stock
						this.InvStatus[0].Items.Clear();
						this.InvStatus[0].Items.Add("3 - Hold Stock");
						this.InvStatus[0].Items.Add("4 - Shipped");
						this.InvStatus[0].SelectedIndex = 0;
						GridManager.Grd_Set_Edt(Grid1, "");
						// For Hold Stock the current grid lines are captured as text in
						// mstrOldIgd, so there is a snapshot of the lines as loaded.
						mstrOldIgd = this.BuildIgd();
						break;
					case 4: //Shipped
						this.InvStatus[0].Items.Clear();
						this.InvStatus[0].Items.Add("4 - Shipped");
						this.InvStatus[0].SelectedIndex = 0;
						this.InvStatus[0].Enabled = false;
						Mnu_Period.Enabled = false;
						mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
						// Text1[31] holds the ledger record number (Sav_Lgr_Trn writes it there),
						// so the transaction can be opened only when that box has text.
						if (Text1[31].Text.Length > 0)
						{
							Mnu_GoToTrans.Enabled = true;
							Btn_View[1].Enabled = true;
						}
						GridManager.Grd_Set_Edt(Grid1, "none");
						break;
					case 5: //Void
						this.InvStatus[0].Items.Clear();
						this.InvStatus[0].Items.Add("5 - Void");
						this.InvStatus[0].SelectedIndex = 0;
						this.InvStatus[0].Enabled = false;
						Mnu_Period.Enabled = false;
						mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
						Mnu_Delete.Enabled = false;
						mbToolBar1.SetCommandButtonEnablement("btnCut", false);
						if (Text1[31].Text.Length > 0)
						{
							Mnu_GoToTrans.Enabled = true;
							Btn_View[1].Enabled = true;
						}
						Mnu_Delete.Enabled = false;
						mbToolBar1.SetCommandButtonEnablement("btnCut", false);
						GridManager.Grd_Set_Edt(Grid1, "none");
						break;
				}
				Mnu_Template.Enabled = false;

				if (IsShowingFieldHistory)
				{
					SetFieldHistoryIndicators();
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.SetFieldHistoryIndicators();
					}
				}

				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;

                // Runs the cell-entry handler directly so controls tied to the current cell match
                // the newly loaded grid.
                Grid1_EnterCell(Grid1, System.EventArgs.Empty);
			}
			else if (Typ == 0)
			{
				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();

				ImportantNotes.Visible = false;
				RefreshCustomFields();
				this._udfMan.ParentRecordExists= false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					this._udfMan.UpdateParentRecord(Str_Num_Val(Text1[0].Text));
					this.ShowCustomFieldsScreen(true, false);
				}
			}
			else
			{
				// Changes is zeroed before New_Rcd so starting a blank record is not treated as
				// discarding edits.
				Changes = 0;
				New_Rcd();
			}
			Dsp_Ttl();
			Application.DoEvents();
			// Zeroed after totals and DoEvents, so the record just displayed starts out unedited
			// even if the display steps changed the counter.
			Changes = 0;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
		}

		/// <summary>
		/// Returns one line per grid row from row 1 to Rows - 1, skipping header row 0. Each line
		/// holds columns 1, 9, 12, 8, 5 and 6 in that order, joined by tabs and ending in CRLF. A
		/// grid with only the header row gives an empty string.
		/// </summary>
		private string BuildIgd()
		{
			StringBuilder whatChanged = new StringBuilder();
			whatChanged.Append(String.Empty);
			for (int i = 1; i <= Grid1.Rows - 1; i++)
			{
				whatChanged.Append(Grid1.get_TextMatrix(i, 1) + "\t" + Grid1.get_TextMatrix(i, 9) + "\t" + Grid1.get_TextMatrix(i, 12) + "\t" + Grid1.get_TextMatrix(i, 8) + "\t" + Grid1.get_TextMatrix(i, 5) + "\t" + Grid1.get_TextMatrix(i, 6) + "\r\n");
			}
			return whatChanged.ToString();
		}


		/// <summary>
		/// Fills the ten ref outputs from the tkfprt row whose recnum is the part number in column
		/// 1 of the current grid row. When that cell is empty, all outputs are set to empty
		/// strings.
		/// </summary>
		private void Get_Prt_Dfts(Connection connection, ref string D_Part, ref string D_PRTNME, ref string D_Alpha, ref string D_Unit, ref string D_ManNme, ref string D_ManNum, ref string D_Stock, ref string D_PartLoc, ref string D_AvgCst, ref string D_Serial)
		{
			string DGr;

			// The cell text goes through Str_Num_Val and back to a string, so the key passed to
			// GetField is its numeric form.
			if (Grid1.get_TextMatrix(Grid1.Row, 1).Length > 0)
			{
				DGr = MiddleMan.GetField(connection, "tkfprt", "recnum,prtnme,alpnum,prtunt,mannme,mannum,stkitm,dftloc,avgcst,serinv", Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString(), "recnum");
				// GetField returns the requested columns tab-delimited, and each Str_Nxt_Str call
				// takes the next value from DGr by ref. The assignment order must match the column
				// list above: recnum, prtnme, alpnum, prtunt, mannme, mannum, stkitm, dftloc,
				// avgcst, serinv.
				D_Part = Str_Nxt_Str(1, ref DGr, "\t");
				D_PRTNME = Str_Nxt_Str(1, ref DGr, "\t");
				D_Alpha = Str_Nxt_Str(1, ref DGr, "\t");
				D_Unit = Str_Nxt_Str(1, ref DGr, "\t");
				D_ManNme = Str_Nxt_Str(1, ref DGr, "\t");
				D_ManNum = Str_Nxt_Str(1, ref DGr, "\t");
				D_Stock = Str_Nxt_Str(1, ref DGr, "\t");
				D_PartLoc = Str_Nxt_Str(1, ref DGr, "\t");
				D_AvgCst = Str_Nxt_Str(1, ref DGr, "\t");
				D_Serial = Str_Nxt_Str(1, ref DGr, "\t");
			}
			else
			{
				D_Part = "";
				D_PRTNME = "";
				D_Alpha = "";
				D_Unit = "";
				D_ManNme = "";
				D_ManNum = "";
				D_Stock = "";
				D_PartLoc = "";
				D_AvgCst = "";
				D_Serial = "";
			}
		}

		/// <summary>
		/// The job cost and equipment cost entry points both run Save12_2 with the same true
		/// argument, so saves started from either path behave the same.
		/// </summary>
		public void Save12_2FromJobCost()
		{
			Save12_2(true);
		}

		public void Save12_2FromEquipmentCost()
		{
			Save12_2(true);
		}
	}
}
