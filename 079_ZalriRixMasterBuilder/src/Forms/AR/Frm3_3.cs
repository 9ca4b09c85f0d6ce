/*
 * Handles a form with two invoice grids, one for tables acrinv/actrec and one for srvinv/reccln,
 * chosen by the tab in SSTab1. It clears the form for a new record, adds invoices picked in a
 * Lookup dialog to the current grid, sets up the toolbar, sends toolbar clicks to the menu
 * handlers, and opens related tables from a grid row. The Changes counter is passed by ref to
 * FormManager and GridManager helpers, which read and update it. GlobalConstants carries settings
 * into Lookup and drill-down calls and the picked text back out. isElectronicReceipts switches the
 * toolbar layout, the first focused field and how picked invoices are added.
 */
#pragma warning disable 108
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BankingCloud;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Globalization;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.Network;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.PaymentPartners;
using ZalriRix.PaymentPartners.Common.Authorization;
using ZalriRix.PaymentPartners.Common.Constants;
using ZalriRix.PaymentPartners.Common.Mappers;
using ZalriRix.PaymentPartners.Common.Mappers.Enums;
using ZalriRix.PaymentPartners.Common.Model.RequestObject;
using ZalriRix.PaymentPartners.Common.Model.ResponseObject;
using ZalriRix.PaymentPartners.VAN;
using ZalriRix.PrintingUtilities;
using ZalriRix.SharedWithWebApi.ObjectModel.ViewFilters;
using ZalriRix.StringUtilities;
using ZalriRix.ViewFilters.ViewFilterService;
using Timer = System.Windows.Forms.Timer;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_3 : VbxForm
	{
		/// <summary>
		/// Count of unsaved edits, passed by ref to the FormManager and GridManager helpers;
		/// New_Rcd reads it after a save to see whether the save cleared it.
		/// </summary>
		private int Changes;

		private int FrmSave;

		private int FrmPrd;

		private int GrdChg;

		/// <summary>
		/// Set to -1 while the mouse is over a Btn_Sht or Btn_Wnd button and back to 0 when it
		/// leaves.
		/// </summary>
		private int LstFcs;

		private decimal DepNum;

		private bool TextPop;

		/// <summary>
		/// When true, the toolbar gets the process and post-manual buttons instead of Save, New_Rcd
		/// focuses Text1[5] instead of Text1[15], and Pck_Lst adds picked invoices through the
		/// Populate...ForElectronicReceipt methods instead of Inc_Inv and Srv_Inv.
		/// </summary>
		public bool isElectronicReceipts;

		public int manualReceiptPeriod;

		public int manualReceiptYear;

		public int tempManualReceiptPeriod;

		public int tempManualReceiptYear;

		private decimal ElectronicReceiptsPostingAccount;

		private bool focusOnImportantNotes;

		private bool OnLoadRan;

		private bool isInitializingComponent;

		#region Default Instance

		private static Frm3_3 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		#endregion

		#region Controls

		private IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Period;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_DrillDwn;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		private VbxTextBox _Text1_2;
		private RadioButton _Opt_Dsply_2;
		private RadioButton _Opt_Dsply_0;
		private RadioButton _Opt_Dsply_1;
		public VbxPanel Frame4;
		public Button Command1;
		private VbxTextBox _Text1_1;
		private Button _Btn_View_1;
		public VbxTextBox lbl_Ovrpay;
		private Label _Label1_2;
		public VbxTextBox lbl_Deposit;
		public VbxTextBox lbl_Discount;
		private Label _Label1_0;
		private Label _Label1_1;
		public VbxPanel Frame2;
		private VbxTextBox _Text1_33;
		public VbxTextBox _Text1_6;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_4;
		private VbxTextBox _Text1_7;
		private Button _Btn_Sht_0;
		private Button _Btn_Wnd_0;
		private VbxTextBox _Text1_15;
		public MBGrid Grid1;
		public VbxTextBox Text2;
		private Button _Btn_Gtx_1;
		private TabPage _SSTab1_TabPage0;
		public MBGrid Grid2;
		public VbxTextBox Text3;
		private Button _Btn_Gtx_2;
		private TabPage _SSTab1_TabPage1;
		public TabControl SSTab1;
		private int SSTab1PreviousTab;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		public VbxTextBox lbl_CreditsPaid;
		private Label _Label1_4;
		public VbxTextBox lbl_InvoicesPaid;
		public VbxTextBox lbl_NetPaid;
		private Label _Label1_5;
		private Label _Label1_3;
		private Label _Label1_7;
		private Label _Label1_8;
		private Label _Label1_6;
		public VbxTextBox lbl_InvoicesReversed;
		public VbxTextBox lbl_CreditsReversed;
		public VbxTextBox lbl_NetReversed;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		private Panel pnlOptionButtons;
		public MBToolBar mbToolBar1;
		private VbxCheckBox chkAllowSPSVault;
		private VbxCheckBox chkUseVaultInfo;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewSecurity;
		public AlertNotes ImportantNotes;

		#endregion

		/// <summary>
		/// Clears the form for a new record after asking about pending changes, then resets grids,
		/// temp manual values, the SPS vault checkbox and the posting period.
		/// </summary>
		private void New_Rcd(Connection connection)
		{
			// Result 6 saves first and stops if Changes is still nonzero afterwards, which means
			// the save did not finish. Result 2 leaves the form untouched. Result 7 clears the
			// form without saving.
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 6:
					Mnu_Save_Click(Mnu_Save, new EventArgs());
					if (Changes != 0)
					{
						return;
					}
					break;
				case 2:
					return;
				case 7:
					break;
			}
			// Redraw stays off while both forms and grids are cleared and is turned back on once
			// both are reset.
			Grid1.Redraw = false;
			Grid2.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
            ImportantNotes.Visible = false;
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
			Grid1.Redraw = true;
			Grid2.Redraw = true;
			GrdChg = 0;
			LstDta = "";
			LstSrv = "";
			// Only in non-electronic mode, and only if Frm6_12 is open, its Text1[1] value is
			// copied into Text1[6].
			if (!isElectronicReceipts && FormManager.Frm_Is_Opn("Frm6_12"))
			{
				Text1[6].Text = Frm6_12.DefInstance.Text1[1].Text;
			}
			if (!isElectronicReceipts)
            {
				FormManager.Frm_Set_Fcs(Text1[15]);
			}
			else
            {
				FormManager.Frm_Set_Fcs(Text1[5]);
			}

			// Temporary manual entry values are cleared so a new record does not carry over the
			// previous record's date, reference, card data, period or year.
			tempManualReceiptDate = string.Empty;
			tempManualReceiptVANReference = string.Empty;
			tempManualReceiptCardHolderName = string.Empty;
			tempManualReceiptPaymentType = string.Empty;
			tempManualReceiptLast4 = string.Empty;
			tempManualReceiptPeriod = 0;
			tempManualReceiptYear = 0;
			SetSPSVaultCheckbox(connection);
			// The period comes from the date in Text1[1] when that field has text; otherwise the
			// company default is used.
			if (Text1[1].Text.Length > 0)
            {
				SetPeriodFromDate(connection);
			}
			else
            {
				SetPeriodToCompanyDefault(connection);
			}
			// Zeroed after all the setters above so that any changes they count do not mark the
			// blank record as edited.
			Changes = 0;
		}
		
		/// <summary>
		/// Opens Lookup for the current tab's grid when that grid has Picklist set, then adds each
		/// picked invoice. Tab 0 uses acrinv and Grid1; any other tab uses srvinv and Grid2.
		/// </summary>
		private void Pck_Lst(Connection connection)
		{
			// Passed by ref to Inc_Inv and Srv_Inv across every pass of the loop, so each call
			// continues from the row the previous call left.
			int row = 0;
			decimal invoiceNumber = default(decimal);
			string selection = string.Empty;
			if (SSTab1.SelectedIndex == 0)
            {
				if (Grid1.Picklist)
                {
					// Lookup reads PckLst and WndTbl from GlobalConstants, so both must be set
					// before ShowDialog.
					GlobalConstants.PckLst = -1;
					GlobalConstants.WndTbl = "acrinv";
					using (Lookup lookup = new Lookup())
					{
						lookup.ShowDialog(this);
					}
					// The picked numbers come back as comma-separated text.
					selection = GlobalConstants.DlgTxt;
					if (selection.Length > 0)
                    {
						Cursor.Current = Cursors.WaitCursor;
						while (selection.Length > 0)
                        {
							// Str_Nxt_Str takes the first comma-separated item out of selection.
							// For "101,205" the loop handles 101, then 205, and ends once
							// selection is empty.
							invoiceNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref selection, ","));
							if (isElectronicReceipts)
                            {
								// The invoice's client is found in two steps, from acrinv.jobnum
								// to actrec.clnnum. It is passed with the receipt client in
								// Text1[5] to the populate method.
								decimal receiptClient = MBString.Str_Num_Val(Text1[5].Text);
								decimal jobNumber = MBString.Str_Num_Val(MiddleMan.GetField(connection, "acrinv", "jobnum", invoiceNumber.ToString(), "recnum"));
								decimal jobClient = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "clnnum", jobNumber.ToString(), "recnum"));
								PopulateContractLineForElectronicReceipt(connection, receiptClient, jobClient, invoiceNumber, true);
							}
							else
                            {
								Inc_Inv(connection, invoiceNumber, ref row, -1);
							}
						}
						Cursor.Current = Cursors.Default;
						// Runs only after at least one invoice was picked; an empty selection
						// leaves the grid unchanged.
						GridManager.Grd_Ren(Grid1, 1);
						GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
						return;
					}
				}
			}
			else if (Grid2.Picklist)
            {
				GlobalConstants.PckLst = -1;
				GlobalConstants.WndTbl = "srvinv";
				using (Lookup lookup = new Lookup())
				{
					lookup.ShowDialog(this);
				}
				selection = GlobalConstants.DlgTxt;
				if (selection.Length > 0)
                {
					Cursor.Current = Cursors.WaitCursor;
					while (selection.Length > 0)
                    {
						invoiceNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref selection, ","));
						if (isElectronicReceipts)
                        {
							decimal receiptClient = MBString.Str_Num_Val(Text1[5].Text);
							// Service invoices hold the client directly in srvinv.clnnum, so only
							// one lookup is needed here.
							decimal invoiceClient = MBString.Str_Num_Val(MiddleMan.GetField(connection, "srvinv", "clnnum", invoiceNumber.ToString(), "recnum"));
							PopulateServiceLineForElectronicReceipt(connection, receiptClient, invoiceClient, invoiceNumber, true);
						}
						else
                        {
							Srv_Inv(connection, invoiceNumber, ref row, -1);
						}
					}
					Cursor.Current = Cursors.Default;
					GridManager.Grd_Ren(Grid2, 1);
					GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3);
				}
			}
		}

		/// <summary>
		/// Keeps a set of toolbar buttons that depends on the mode, adds the Period button before
		/// Notes, and sends every ToolStripButton's Click to Btn_Cmd_Click.
		/// </summary>
		void ConfigureToolBar()
        {
			if (isElectronicReceipts)
			{
				mbToolBar1.RemoveAllCommandButtonsExcept(new string[5]
				{
					"btnNew",
					"btnFindSeparator",
					"btnNotes",
					"btnNotesSeparator",
					"btnPrint"
				});
				// Both are inserted before btnNew. The second insert goes directly before btnNew,
				// so the post-manual button ends up between the process button and New.
				mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_ProcessElectronicReceipt, "btnNew", MBToolBar.InsertRelation.InsertBefore, true);
				mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_PostManualEntry, "btnNew", MBToolBar.InsertRelation.InsertBefore, true);
			}
            else
			{
				mbToolBar1.RemoveAllCommandButtonsExcept(new string[7]
				{
					"btnSave",
					"btnSaveSeparator",
					"btnNew",
					"btnFindSeparator",
					"btnNotes",
					"btnNotesSeparator",
					"btnPrint"
				});
			}
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				// Separators and other non-button items get no handler.
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
				}
			}

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The connection is opened only to read the current fiscal year shown on the
                // period button next to LedgerProps.DefaultPeriod.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }
		/// <summary>
		/// Calls Frm_Nxt_Tab first, then dispatches on the clicked button's Name; names not listed
		/// here do nothing.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
			string name = ((ToolStripButton)eventSender).Name;
            switch (name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;

                case "btnNew":
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        New_Rcd(connection);
                    }
                    break;

                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;

                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;

                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;

                case "btnProcessReceipt":
                    // The process and post-manual actions call their handlers only when
                    // GetMenuItem finds a menu item for the key.
                    ToolStripMenuItem menuItem1 = GetMenuItem("mscfld.33200b");
                    if (menuItem1 != null)
                    {
                        Mnu_ProcessCreditCard_Click(menuItem1, eventArgs);
                    }
                    break;

                case "btnPostManually":
                    ToolStripMenuItem menuItem2 = GetMenuItem("mscfld.33200a");
                    if (menuItem2 != null)
                    {
                        Mnu_PostManualEntry_Click(menuItem2, eventArgs);
                    }
                    break;
            }
        }

        /// <summary>
        /// The button's position in Btn_Gtx picks the grid: 1 for Grid1 with Text2, 2 for Grid2
        /// with Text3. Any other index does nothing. WndSrc tells later code which grid started the
        /// window.
        /// </summary>
        private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
		{
			int Index;
			Index = Array.IndexOf(Btn_Gtx, eventSender);
			switch (Index)
			{
				case 1:
					GlobalConstants.WndSrc = 1;
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 2:
					GlobalConstants.WndSrc = 2;
					GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
					break;
			}
		}

		private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
		{
			// The button's position in Btn_Sht selects the Text1 box with the same index, so
			// _Btn_Sht_0 acts on Text1[0].
			FormManager.Frm_Sht_Clk(Text1[System.Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Drills down from the current grid row to a related table, and only when a single row is
		/// selected (Row equals RowSel).
		/// </summary>
		private void Btn_View_Click(object eventSender, EventArgs eventArgs)
		{
			string v = string.Empty;
			if (SSTab1.SelectedIndex == 0)
			{
				if (Grid1.Row != Grid1.RowSel)
				{
					return;
				}
				// In column 5, the cell is read as a number. A nonzero value opens actrec, or
				// reccln on the second tab, and zero shows a not-found message. Any other column
				// uses the invoice number in column 1.
				if (Grid1.Col == 5)
				{
					v = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
					if (double.Parse(v) != 0.0)
					{
						GlobalConstants.DlgDrl = v;
						FormManager.Frm_Shw_Tbl("actrec");
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to locate matching record in Accounts Receivable table.");
					}
				}
				else
				{
					v = Grid1.get_TextMatrix(Grid1.Row, 1).Trim();
					// On the first tab, an empty invoice cell returns silently; the second tab
					// shows a message instead.
					if (v.Length > 0)
					{
						GlobalConstants.DlgDrl = v;
						FormManager.Frm_Shw_Tbl("acrinv");
					}
				}
			}
			else
			{
				if (Grid2.Row != Grid2.RowSel)
				{
					return;
				}
				if (Grid2.Col == 5)
				{
					v = MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 5)).ToString();
					if (double.Parse(v) != 0.0)
					{
						GlobalConstants.DlgDrl = v;
						FormManager.Frm_Shw_Tbl("reccln");
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to locate matching record in Clients table.");
					}
				}
				else
				{
					v = Grid2.get_TextMatrix(Grid2.Row, 1).Trim();
					if (v.Length > 0)
					{
						GlobalConstants.DlgDrl = v;
						FormManager.Frm_Shw_Tbl("srvinv");
					}
					else
					{
						MBMessageBox.mbMsgBox("Unable to locate matching record in Service Invoices table.");
					}
				}
			}
			Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = false;
			Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = true;
		}

		private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
		{
			// Same index pairing as Btn_Sht_Click: the button's position in Btn_Wnd selects the
			// Text1 box with the same index.
			FormManager.Frm_Wnd_Clk(Text1[System.Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}
	}
}
