/*
 * Edits the job-cost distribution lines of one ledger entry in a grid, or shows them read-only
 * when a ledger record key is handed in through GlobalConstants.Glb_LgrRec. MyOnLoad picks the
 * mode: an empty key means edit mode, where the calling form is resolved from mlngParentHandle and
 * mstrParentName, and a positive key loads the matching jobcst rows. While editing, grid events
 * prime the shared GlobalConstants Wnd*, Dlg* and JobAct values that the lookup and drill-down
 * helpers read. Empty cells are filled from defaults parsed out of the form's Tag. Saving checks
 * work orders, phases and budgets, hides the form and then calls a save routine on the parent form
 * by reflection, so the parent must be resolved before Save runs.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.Forms.Service;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using MBString = ZalriRix.StringUtilities.MBString;
namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The handlers address grid columns by index: 2 work order, 3 job, 4 description, 5 phase, 6
	/// cost code, 7 cost type and 8 amount. Column 1 holds the record number, which matches the
	/// order of the columns in MyOnLoad's jobcst query. Column 0 is the fixed row-header column.
	/// </summary>
	internal class JobCosts : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region "Upgrade Support "
		/// <summary>
		/// Shared default instance. m_InitializingDefInstance tells the constructor that it is
		/// being run by the DefInstance getter, so the constructor registers the new form itself.
		/// </summary>
		private static JobCosts m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Builds a new form when none exists or the previous one was disposed, which happens once
		/// a real close gets past JobCosts_FormClosing. Otherwise it hands back the existing,
		/// possibly hidden, instance together with its grid contents and public fields.
		/// </summary>
		public static JobCosts DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag is raised around the constructor call so that the constructor
					// stores "this" as the default instance. Only after that is mHasDefInstance
					// marked on the result.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new JobCosts();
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
		#region "Windows Form Designer generated code "
		/// <summary>
		/// Disposes the designer component container before the base form releases its own
		/// resources.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode ]protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_DrillDwn;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Verify;
        public System.Windows.Forms.ToolStripMenuItem Mnu_SetOverBudgetWarning;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_WIPVerify;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Allocate;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PhsAllocate;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Allocation;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public VbxTextBox Text2;
		/// <summary>
		/// Two slots, but InitializeBtn_Gtx fills only index 1. Every handler uses Btn_Gtx[1] as
		/// the lookup button beside the cell editor, and slot 0 stays null.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		/// <summary>
		/// Single-slot array filled by InitializeBtn_View. Btn_View_Click finds which button was
		/// clicked with Array.IndexOf on this array.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[1];
		private System.Windows.Forms.Button _Btn_View_0;
		/// <summary>
		/// Fourteen slots, of which InitializeLabel1 fills only indexes 10 and 13.
		/// </summary>
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[14];
		private System.Windows.Forms.Label _Label1_10;
		private System.Windows.Forms.Label _Label1_13;
		public VbxPanel Frame2;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		public VbxTextBox lbl_LgrTotal;
		public VbxTextBox lbl_CostTotal;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		/// <summary>
		/// One-element array filled by InitializeMnu_Pop. Mnu_Pop_Click finds the clicked item's
		/// position with Array.IndexOf, so any item outside this array resolves to -1.
		/// </summary>
		public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
		private System.Windows.Forms.Panel pnlOptionButtons;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		#endregion

		#endregion "Upgrade Support "

		#region Variable Definition

		/// <summary>
		/// Ledger record key copied from GlobalConstants.Glb_LgrRec during load. Empty means edit
		/// mode. A value that parses above zero makes MyOnLoad read that ledger's jobcst rows and
		/// also turns on the row hiding done by job-level security in JobCosts_VisibleChanged.
		/// </summary>
		private string LgrRec = string.Empty;
		/// <summary>
		/// Change counter passed by reference into the GridManager editing helpers, which update it
		/// as cells change.
		/// </summary>
		private int Changes;
		/// <summary>
		/// The six *Dft fields hold per-column defaults parsed from Tag by GetCostDefaults.
		/// Grid1_RowColChange and the allocation menus copy them into empty cells.
		/// </summary>
		private string VndTypDft = string.Empty;
		private string PhsDft = string.Empty;
		private string DscDft = string.Empty;
		private string JobDft = string.Empty;
		private string VndCdeDft = string.Empty;
		private string DftWrk = string.Empty;
		/// <summary>
		/// Passed by reference to the mouse-down helpers and read back by Grd_Pop_Fcs after a popup
		/// command.
		/// </summary>
		private bool TextPop;
		/// <summary>
		/// Window handle and name of the calling form, set by the caller before load.
		/// FormManager.GetFormRefByHandle turns them into mfrmParent, and JobCosts_Closed resets
		/// them.
		/// </summary>
		public int mlngParentHandle = 0;
		public string mstrParentName = string.Empty;
		/// <summary>
		/// Target of the reflected save, unlock and go-to-source calls. It stays null in read-only
		/// mode unless _isEditableRecord is set.
		/// </summary>
		private System.Windows.Forms.Form mfrmParent = null;
		/// <summary>
		/// Set by MyOnLoad when the parent form can't be found. JobCosts_Activated then shows an
		/// error and closes the form.
		/// </summary>
		private bool mblnKillThisForm = false;
		/// <summary>
		/// Guards GetCostDefaults so that Tag is parsed once per session. Mnu_Save_Click clears it
		/// so the next use reparses Tag.
		/// </summary>
		public bool hasRetrievedDefaults = false;
		/// <summary>
		/// Passed to the grid change helper and the ledger checks to mark a posted record that may
		/// be edited. In read-only mode it also makes MyOnLoad resolve the parent form.
		/// </summary>
		public bool _isEditableRecord = false;
		/// <summary>
		/// When true, an edit attempt on one of the posted-transaction parents offers to open the
		/// transaction's source instead of unlocking it here.
		/// </summary>
		public bool BlockEditing = false;
		/// <summary>
		/// Ledger key whose status-1 jobcst lines VoidedRecordJobCost subtracts from the existing
		/// cost totals. Zero turns that subtraction off.
		/// </summary>
		public decimal _VoidRecordLedgerRef = 0;
		/// <summary>
		/// Raised while an unlock or go-to-source prompt is open from Grid1_KeyDownEvent.
		/// Grid1_KeyPressEvent skips Grd_Prs while it is set.
		/// </summary>
		private bool _isMessagingToUnlock = false;
		/// <summary>
		/// When true, both budget checks skip the over-budget test and keep only the no-budget
		/// test.
		/// </summary>
		public bool _parentHasPOSubcontract = false;
		/// <summary>
		/// Caption captured at load, before GetDynamicWindowTitle starts rewriting Text to fit the
		/// window width.
		/// </summary>
		private string formBasicCaption = string.Empty;
		private ContextMenuStrip popup = new ContextMenuStrip();
		/// <summary>
		/// Field names passed to the grid change helper and IsEditingVoidableRecord. MyOnLoad fills
		/// it with the editable jobcst columns.
		/// </summary>
		private string _exceptionFields = string.Empty;
		/// <summary>
		/// Tab-style grid text that JobCosts_Activated writes into the grid, but only while the
		/// grid has no used rows, so reactivation doesn't duplicate it.
		/// </summary>
		public string PODefaultGridString = string.Empty;
		/// <summary>
		/// Passed with PurchaseOrderNumber to Grd_Dwn on every grid key press.
		/// </summary>
		public string SubcontractNumber = string.Empty;
		public string PurchaseOrderNumber = string.Empty;
		private string GotToSourceMessage = "You are attempting to edit a posted transaction that can't be voided here.\n\nDo you want to go to the transaction's source now?";

		//Used to keep track of if the user has chosen to edit a record that cannot be modified, so that we don't
		//show this message multiple times.
		private bool UserChoseNoEdit = false;
		/// <summary>
		/// Makes MyOnLoad run once even though both BackgroundLoad and the Load event call it.
		/// </summary>
		private bool OnLoadRan = false;
		/// <summary>
		/// True only while InitializeComponent runs, so that JobCosts_Resize ignores the resize
		/// events raised during designer layout.
		/// </summary>
		private bool isInitializingComponent = false;
		#endregion

		#region Configure Tool Bar

		/// <summary>
		/// Keeps only the Save button from the shared toolbar and routes every remaining
		/// ToolStripButton to Btn_Cmd_Click.
		/// </summary>
		private void ConfigureToolBar()
		{
			mbToolBar1.RemoveAllCommandButtonsExcept("btnSave");
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
				}
			}
		}

		/// <summary>
		/// Calls FormManager.Frm_Nxt_Tab before delegating, so a toolbar save goes through the same
		/// checks as File &gt; Save.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
			Mnu_Save_Click(Mnu_Save, eventArgs);
		}

		#endregion

		#region Helper Functions
		/// <summary>
		/// Recomputes the job cost total shown at the bottom from the column 8 sum that
		/// GridManager.Grd_Ttl returns.
		/// </summary>
		private void Dsp_Ttl()
		{
			lbl_CostTotal.Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 8), 0);
		}
		#endregion

		#region Button Functions
		/// <summary>
		/// Drill-down for the current cell. The target depends on the column: work order invoice,
		/// job, cost code list, cost type list, or, for any other column, the record in column 1.
		/// An empty or unmatched value only beeps. Each form opens only when the group check
		/// returns nonzero or true.
		/// </summary>
		private void Btn_View_Click(object eventSender, System.EventArgs eventArgs)
		{

			// Does nothing while a range spanning more than one row is selected.
			if (Grid1.Row != Grid1.RowSel)
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string ctlItm = string.Empty;
				string cstArr = string.Empty;
				string sInvNum = string.Empty;
				string sWrkOrd = string.Empty;
				string cstTyp = string.Empty;

				switch (Grid1.Col)
				{
					// Work order numbers are upper-cased and padded to 20 characters before being
					// matched against srvinv.ordnum. The srvinv record number found is then passed
					// to Frm11_2 through GlobalConstants.DlgDrl.
					case 2 : 
						sWrkOrd = Grid1.get_TextMatrix(Grid1.Row, 2).Trim().ToUpper();
						if (sWrkOrd != "")
						{
							GlobalConstants.DlgTxt = "";
							sWrkOrd = MBString.Str_Pad_Wrd(sWrkOrd, 20, false);
							sInvNum = MiddleMan.GetField(connection, "srvinv", "recnum", sWrkOrd, "ordnum");
							if (sInvNum != "")
							{
								if (DBFunctions.Dbs_Vfy_Grp(connection, 11, 2, 0) != 0)
								{
									using(Frm11_2 f=new Frm11_2())
									{
										GlobalConstants.DlgDrl = sInvNum;
										FormManager.Frm_Shw_Frm(f, 1);
									}
								}
							}
							else
							{
								SystemSounds.Beep.Play();
							}

						}
						else
						{
							SystemSounds.Beep.Play();
						}
						break;
					case 3 : 
						switch (Grid1.get_TextMatrix(Grid1.Row, 3).Length)
						{
							case 0:
								SystemSounds.Beep.Play();
								break;
							default:
                                // The job cell goes through a numeric parse, and its decimal text
                                // is passed on. A zero result beeps instead of opening Frm3_5.
                                decimal sJobNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3));
                                string JobNum = sJobNum.ToString();
                                if (sJobNum != 0)
								{
									if (DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0) != 0)
									{
										GlobalConstants.DlgTxt = "";
										using(Frm3_5 f=new Frm3_5())
										{
											GlobalConstants.DlgDrl = JobNum;
											FormManager.Frm_Shw_Frm(f, 1);
										}
									}
								}
								else
								{
									SystemSounds.Beep.Play();
								}
								break;
						}
						break;
					// For cost codes and cost types there is no single record to open. The handler
					// builds the lookup query text with Dbs_Mak_Qry and opens the shared GridForm
					// with DlgEdt set to -1.
					case 6 : 
						cstArr = Grid1.get_TextMatrix(Grid1.Row, 6);
						if (cstArr != "")
						{
							if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 5, 0) != 0)
							{
								GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("cstcde");
								GlobalConstants.DlgTtl = "Cost Codes";
								GlobalConstants.DlgEdt = -1;
								FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							}
						}
						else
						{
							SystemSounds.Beep.Play();
						}
						break;
					case 7 : 
						cstTyp = Grid1.get_TextMatrix(Grid1.Row, 7);
						if (cstTyp != "")
						{
							if (DBFunctions.Dbs_Vfy_Grp_CostTypes(connection))
							{
								GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("csttyp");
								GlobalConstants.DlgTtl = "Cost Types";
								GlobalConstants.DlgEdt = -1;
								FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							}
						}
						else
						{
							SystemSounds.Beep.Play();
						}
						break;
					// Any other column drills into Frm6_3 using the row's column 1 value.
					default:
						ctlItm = Grid1.get_TextMatrix(Grid1.Row, 1).Trim();
						switch (ctlItm.Length)
						{
							case 0 : 
								SystemSounds.Beep.Play();
								break;
							default:
								if (DBFunctions.Dbs_Vfy_Grp(connection, 6, 3, 0) != 0)
								{
									GlobalConstants.DlgTxt = "";
									using(Frm6_3 f = new Frm6_3())
									{
										GlobalConstants.DlgDrl = ctlItm;
										FormManager.Frm_Shw_Frm(f, 1);
									}
								}
								break;
						}
						break;
				}
				Button[] tempArray = Btn_View;
				Btn_View[Array.IndexOf(tempArray, eventSender)].Enabled = false;
				Button[] tempArray2 = Btn_View;
				Btn_View[Array.IndexOf(tempArray2, eventSender)].Enabled = true;
			}
		}
		#endregion

		/// <summary>
		/// Only does work while Save is enabled. It first handles a failed load by reporting it and
		/// closing the form. It then seeds an empty grid from PODefaultGridString and refreshes the
		/// total.
		/// </summary>
		private void JobCosts_Activated(object eventSender, System.EventArgs eventArgs)
		{
			if (Mnu_Save.Enabled)
			{
				if (mblnKillThisForm)
				{
					MBMessageBox.mbMsgBox("Unable to continue. Cannot load the " + Text + " window.\n\nSolution: Restart " + GateKeeper.FullProdName + " and try again.\n\nContact Technical Support if you are still unable to load this window.");
					mblnKillThisForm = false;
					Close();
					return;
				}
				if (PODefaultGridString.Length > 0)
				{
					if (GridManager.Fnd_Lst(Grid1) == 0)
					{
						GridManager.Grd_Put(Grid1, 1, 0, 2, 0, PODefaultGridString);
						Dsp_Ttl();
					}
				}
			}
		}

		/// <summary>
		/// Parses Tag once. Each Str_Nxt_Str call takes the next tab-delimited field off tmpStr,
		/// which is passed by reference, so the order of the calls fixes the field layout. For
		/// example "Fuel\t120\t3\t40\t1\tWO7" gives description "Fuel", job "120", phase "3", cost
		/// code "40", cost type "1" and work order "WO7".
		/// </summary>
		private void GetCostDefaults()
		{
			if (!hasRetrievedDefaults && Tag != null)
			{
				string tmpStr = string.Empty;
				tmpStr = Tag.ToString();
				DscDft = MBString.Str_Nxt_Str(1, ref tmpStr, "\t"); //Default description
				JobDft = MBString.Str_Nxt_Str(1, ref tmpStr, "\t"); //Default job number
				PhsDft = MBString.Str_Nxt_Str(1, ref tmpStr, "\t"); //Default phase number
				VndCdeDft = MBString.Str_Nxt_Str(1, ref tmpStr, "\t"); //Default Cost Code
				VndTypDft = MBString.Str_Nxt_Str(1, ref tmpStr, "\t"); //Default Cost Type
				DftWrk = MBString.Str_Nxt_Str(1, ref tmpStr, "\t"); //Default work Order
				hasRetrievedDefaults = true;
			}
		}

		/// <summary>
		/// A user close on a modeless window is turned into a hide, so the instance and its grid
		/// survive for DefInstance. The lookup context globals are cleared first. Modal windows and
		/// closes for other reasons go through normally.
		/// </summary>
		private void JobCosts_FormClosing(object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;
			if (UnloadMode == System.Windows.Forms.CloseReason.UserClosing)
			{
				GlobalConstants.WndSql = "";
				GlobalConstants.WndSrc = 0;
				if (!Modal)
				{
					eventArgs.Cancel = true;
					Visible = false;
				}
			}
		}

		/// <summary>
		/// Runs only on a real close. It disposes the popup menu, unregisters the form globally and
		/// resets the fields that the caller and the prompts set, so a later open doesn't inherit
		/// them.
		/// </summary>
		private void JobCosts_Closed(object eventSender, System.EventArgs eventArgs)
		{
			popup.Dispose();
			FormManager.Frm_Unl_Glb(this);
			mlngParentHandle = 0;
			mstrParentName = "";
			_isEditableRecord = false;
			BlockEditing = false;
			_VoidRecordLedgerRef = 0;
			_parentHasPOSubcontract = false;
			PODefaultGridString = string.Empty;
			SubcontractNumber = string.Empty;
			PurchaseOrderNumber = string.Empty;
			_isMessagingToUnlock = false;
			UserChoseNoEdit = false;
			mfrmParent = null;
		}


		/// <summary>
		/// These grid events forward to GridManager with the Text2 cell editor and the lookup
		/// button, which float over the grid and must follow column resizes, scrolls, cell leaves
		/// and focus changes.
		/// </summary>
		private void Grid1_ColResize(object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_LeaveCell(object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}

		private void Grid1_Leave(object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		/// <summary>
		/// Hands the click, its position and the popup menus to Grd_Mse_Dwn. TextPop and popup are
		/// passed by reference so the helper can update them.
		/// </summary>
		private void Grid1_MouseDownEvent(object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		/// <summary>
		/// Status bar item 1 shows the sum of the selected cells each time a multi-cell selection
		/// changes.
		/// </summary>
		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_Scroll(object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}




		/// <summary>
		/// Job pick-list allocation. The first row's work order, description, cost code and cost
		/// type are taken as templates. The grid is cleared and refilled with the job list from
		/// actrec, and the ledger total is split evenly over the imported rows. Work order and
		/// description fall back to DftWrk and DscDft; cost code and cost type have no fallback.
		/// </summary>
		public void Mnu_Allocate_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal DftDbl = 0;
				int lngCnt = 0;
				decimal CstSyn = 0;
				decimal LgrAmt = 0;
				decimal nRtnRec = 0;
				string CstArr = string.Empty;
				string CurJbn = string.Empty;
				string DscArr = string.Empty;
				string TypArr = string.Empty;
				string WrkArr = string.Empty;

				// Focus moves to the grid and pending messages are processed before row 1 is read,
				// so the values just typed are in the cells.
				FormManager.Frm_Set_Fcs(Grid1);
				Application.DoEvents();

				if (Grid1.get_TextMatrix(1, 2).Trim().Length > 0)
					WrkArr = Grid1.get_TextMatrix(1, 2).Trim();
				if (Grid1.get_TextMatrix(1, 4).Trim().Length > 0)
					DscArr = Grid1.get_TextMatrix(1, 4).Trim();
				// Cost code and cost type are kept only when they parse to a number above zero.
				// Work order and description are kept when they are not blank.
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 6)) > 0)
					CstArr = Grid1.get_TextMatrix(1, 6).Trim();
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 7)) > 0)
					TypArr = Grid1.get_TextMatrix(1, 7).Trim();
				// The current job column is saved so it can be put back if the import finds no
				// rows.
				CurJbn = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
				GridManager.Clr_Grd(Grid1);
				Grid1.Row = 1;

				// Load in job numbers
				GlobalConstants.WndTbl = "actrec";
				GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "3,3", "actrec.recnum,actrec.jobnme", 0, 3, nRtnRec);

				// Get information for the cost grid
				LgrAmt = MBString.Str_Num_Val(lbl_LgrTotal.Text);
				// The divide below runs only when the import found rows, so the share is never
				// divided by zero.
				lngCnt = GridManager.Fnd_Lst(Grid1);

				if (lngCnt > 0)
				{
					CstSyn = LgrAmt / lngCnt;

					for (int I = 1; I <= lngCnt; I++)
					{

						if (WrkArr.Trim() != "")
						{
							Grid1.set_TextMatrix(I, 2, WrkArr);
						}
						else if (DftWrk.Trim() != "")
						{
							Grid1.set_TextMatrix(I, 2, DftWrk);
						}

						if (DscArr.Trim() != "")
						{
							Grid1.set_TextMatrix(I, 4, DscArr);
						}
						else if (DscDft.Trim() != "")
						{
							Grid1.set_TextMatrix(I, 4, DscDft);
						}

						if (CstArr.Trim() != "")
						{
							Grid1.set_TextMatrix(I, 6, CstArr);
						}

						if (TypArr.Trim() != "")
						{
							Grid1.set_TextMatrix(I, 7, TypArr);
						}

						// DftDbl accumulates each row's share rounded to 2 places, including the
						// last row's, before the last row is written. With 100.00 over 3 rows each
						// share is 33.3333…, DftDbl reaches 99.99, and the last row is given
						// 33.3333… + 0.01, which absorbs the rounding remainder.
						DftDbl += MBNumber.Rnd_Num(CstSyn, 2);

						if (I == lngCnt) {
							Grid1.set_TextMatrix(I, 8, MBString.Str_Fmt_Cur(CstSyn + (LgrAmt - DftDbl)).Trim());
						}
						else
						{
							Grid1.set_TextMatrix(I, 8, MBString.Str_Fmt_Cur(CstSyn).Trim());
						}
					}
				}
				else
				{
					// Restore current data
					GridManager.Grd_Put(Grid1, 1, 0, 1, 0, CurJbn);
				}
				// Display totals
				Dsp_Ttl();

			}
		}
		public void Mnu_SetOverBudgetWarning_Click(Object eventSender, EventArgs eventArgs)
		{
			OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.JobCosting;
			FormManager.Frm_Shw_Frm(OverBudgetWarningSettings.DefInstance, 1);
		}
		public void Mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			using(HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			Visible = false;
		}
		public void Mnu_DrillDwn_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[0], eventArgs);
		}

		/// <summary>
		/// Phase pick-list allocation for a single job. The job comes from row 1 column 3 if it is
		/// positive, otherwise from JobDft. That job's phases are imported from jobphs, and the
		/// ledger total is split over them as in Mnu_Allocate_Click, with column 3 filled on every
		/// row. With no usable job it shows a message and leaves the grid untouched.
		/// </summary>
		public void Mnu_PhsAllocate_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal DftDbl = 0;
				int lngCnt = 0;
				decimal CstSyn = 0;
				decimal LgrAmt = 0;
				string PhsKey = string.Empty;
				string CstArr = string.Empty;
				string CurJbn = string.Empty;
				string DscArr = string.Empty;
				string JbnArr = string.Empty;
				string TypArr = string.Empty;
				string WrkArr = string.Empty;

				FormManager.Frm_Set_Fcs(Grid1);
				Application.DoEvents();

				// Unlike the job pick list, the work order template is kept here only when it
				// parses to a positive number.
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 2)) > 0)
					WrkArr = Grid1.get_TextMatrix(1, 2).Trim();
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 3)) > 0)
					JbnArr = Grid1.get_TextMatrix(1, 3).Trim();
				if (Grid1.get_TextMatrix(1, 4).Trim().Length > 0)
					DscArr = Grid1.get_TextMatrix(1, 4).Trim();
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 6)) > 0)
					CstArr = Grid1.get_TextMatrix(1, 6).Trim();
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 7)) > 0)
					TypArr = Grid1.get_TextMatrix(1, 7).Trim();

				decimal dJbn = 0;
				if (((MBString.Str_Num_Val(JobDft) > 0) || (MBString.Str_Num_Val(JbnArr) > 0)))
				{
					CurJbn = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
					GridManager.Clr_Grd(Grid1);
					Grid1.Row = 1;

					// Load in job numbers
					GlobalConstants.WndTbl = "jobphs";

					if (JbnArr.Trim() != "")
						dJbn = MBString.Str_Num_Val(JbnArr);
					else
						dJbn = MBString.Str_Num_Val(JobDft);

					// The job number is formatted as decimal text, for example "120", and is used
					// both in the WndSql filter and as the record passed to Imp_Lst.
					PhsKey = dJbn.ToString();
					GlobalConstants.WndSql = "recnum = " + PhsKey;
					GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "5,5", "jobphs.phsnum,jobphs.phsnme", 0, 5, dJbn);

					// Get information for the cost grid
					LgrAmt = MBString.Str_Num_Val(lbl_LgrTotal.Text);
					lngCnt = GridManager.Fnd_Lst(Grid1);

					if (lngCnt > 0)
					{
						CstSyn = LgrAmt / lngCnt;

						for (int I = 1; I <= lngCnt; I++)
						{

							if (WrkArr.Trim() != "")
							{
								Grid1.set_TextMatrix(I, 2, WrkArr);
							}
							else if (DftWrk.Trim() != "")
							{
								Grid1.set_TextMatrix(I, 2, DftWrk);
							}

							// Every row gets the template job, or JobDft when the template is
							// blank, so all imported phases point at the job they were read for.
							if (JbnArr.Trim() != "")
							{
								Grid1.set_TextMatrix(I, 3, JbnArr);
							}
							else
							{
								Grid1.set_TextMatrix(I, 3, JobDft);
							}

							if (DscArr.Trim() != "")
							{
								Grid1.set_TextMatrix(I, 4, DscArr);
							}
							else if (DscDft.Trim() != "")
							{
								Grid1.set_TextMatrix(I, 4, DscDft);
							}

							if (CstArr.Trim() != "")
							{
								Grid1.set_TextMatrix(I, 6, CstArr);
							}

							if (TypArr.Trim() != "")
							{
								Grid1.set_TextMatrix(I, 7, TypArr);
							}

							DftDbl += MBNumber.Rnd_Num(CstSyn, 2);

							if (I == lngCnt) {
								Grid1.set_TextMatrix(I, 8, MBString.Str_Fmt_Cur(CstSyn + (LgrAmt - DftDbl)).Trim());
							}
							else
							{
								Grid1.set_TextMatrix(I, 8, MBString.Str_Fmt_Cur(CstSyn).Trim());
							}
						}
					}
					else
					{
						// Restore current data
						GridManager.Grd_Put(Grid1, 1, 0, 1, 0, CurJbn);
					}

					// Display totals
					Dsp_Ttl();

				}
				else
				{
					// NO job number or phase number was entered or default was set
					MBMessageBox.mbMsgBox("No valid job number found!", 64);
				}
			}

		}

		/// <summary>
		/// Popup menu commands. Index 0 primes the lookup context for the current cell and opens
		/// the lookup window. Indexes 4, 6, 9 and 10 run the shared grid command and then refresh
		/// the total. Any other index, including -1 for an item outside Mnu_Pop, runs only the grid
		/// command.
		/// </summary>
		public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal WrkRec = 0;

			Grid1.Refresh();
			int Index = Array.IndexOf(Mnu_Pop, eventSender);
			switch(Index)
			{
				case 0 : 
					// The phase lookup is filtered by the row's job through WndSql with WndTbl
					// left blank. The work order lookup targets srvinv, filtered by the record
					// Dbs_Fnd_Wrk finds, or unfiltered when it finds none.
					if (Grid1.Col == 5)
					{
						if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
						{
							GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
							GlobalConstants.WndSrc = 1;
							GlobalConstants.WndTbl = "";
						}
						else
						{
							MBMessageBox.mbMsgBox("No job entered on this line!");
						}
					}

					else if (Grid1.Col == 2)
					{
						using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							GlobalConstants.WndTbl = "srvinv";
							GlobalConstants.WndSrc = 1;
							WrkRec = DBFunctions.Dbs_Fnd_Wrk(connection, Grid1.get_TextMatrix(Grid1.Row, 2));
							if (WrkRec > 0)
							{
								GlobalConstants.WndSql = "recnum = " + WrkRec.ToString();
							}
							else
							{
								GlobalConstants.WndSql = "";
							}
						}
					}

					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 4 : 
				case 6 : 
				case 9 : 
				case 10 : 
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					Dsp_Ttl();
					break;
				default: 
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					break;
			}
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}
		/// <summary>
		/// Save sequence. It stops silently when Save is unavailable, the security check fires, or
		/// the grid helper reports invalid data. Next, for every row, the work order must exist and
		/// must not be void (or the user must confirm), and the phase must exist for that row's
		/// job. Budget checks follow. Finally the form hides and the parent's save routine runs.
		/// Read-only mode makes Save unavailable, so mfrmParent has already been resolved by the
		/// time the parent switch runs.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal nRtnRec = 0;
			List<string> wrkLst = new List<string>();
			if (!Mnu_Save.Available)
				return;
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave))
				return;
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				return;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				for (int I = 1; I <=Grid1.Rows - 1; I++)
				{
					if (Grid1.get_TextMatrix(I, 2).Trim() != "")
					{
						nRtnRec = DBFunctions.Dbs_Fnd_Wrk(connection, Grid1.get_TextMatrix(I, 2));
						if (nRtnRec == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. Work Order number on line " + I.ToString().Trim() + " does not exist!!");
							return;
						}
						else
						{
							// The work order key is trimmed, cut to at most 20 characters,
							// upper-cased and padded to 20. The same order is then checked only
							// once per save through wrkLst.
							string junkWrk = MBString.Str_Pad_Wrd(Grid1.get_TextMatrix(I, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(I, 2).Trim().Length,20)).ToUpper(), 20, false);
							if (!wrkLst.Contains(junkWrk))
							{
								// When no srvinv row with this order number has a status other
								// than 5, the order is reported as void. Single quotes are doubled
								// to keep the SQL literal intact.
								if (!DBFunctions.Dbs_Fnd_Qry(connection,"select recnum from srvinv where Ucase$(ordnum) = '" + junkWrk.Replace("'", "''") + " ' and status <> 5", false))
								{
									// Answering No moves the cursor to that row's work order cell
									// and abandons the save.
									if (MBMessageBox.mbMsgBox("Warning: The status of Work Order# " + Grid1.get_TextMatrix(I, 2).Trim() + " on Row " + I.ToString().Trim() + " is Void.\n\nDo you want to allocate cost to this work order?", 260) == (int) DialogResult.No)
									{
										Grid1.Row = I;
										Grid1.Col = 2;
										return;
									}
								}
								wrkLst.Add(junkWrk);
							}
						}
					}
					// Verify grid phase is a valid phase
					if (Grid1.get_TextMatrix(I, 5).Trim() != "")
					{
						// A phase is valid only when jobphs has a name for that phase number under
						// the row's job. Otherwise the save stops and names the line.
						decimal newPhs = MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 5));
						decimal newRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 3));

						Dictionary<string, string> conditions = new Dictionary<string, string>();
						conditions.Add("phsnum", newPhs.ToString());
						conditions.Add("recnum", newRec.ToString());
						string junkPhse = MiddleMan.GetField(connection, "jobphs", "phsnme", conditions);
						if (junkPhse.Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. The Phase on line " + I.ToString().Trim() + " does not exist for the Job on the line.");
							return;
						}
					}
				}
                // Passing true lets the user override no-budget and over-budget findings unless
                // the setting forbids saving.
                if (!BudgetIsVerified(connection, true))
                {
                    return;
                }

				Application.DoEvents();
				// The defaults flag is reset so the next use reparses Tag, and the form is hidden
				// before the parent's save routine is called.
				hasRetrievedDefaults = false;
				Visible = false;
				Application.DoEvents();

                // Dispatch uses the parent's Name to pick the save method to invoke by reflection.
                // A parent whose name isn't listed gets no save call.
                switch (mfrmParent.Name)
                {
                    case "Frm12_2":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save12_2FromJobCost", null);
                        break;
                    case "Frm1_1":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_1", null);
                        break;
                    case "Frm1_2":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_2", null);
                        break;
                    case "Frm1_3":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_3", null);
                        break;
                    case "Frm1_4":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_4sav", null);
                        break;
                    case "Frm3_2":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save3_2", null);
                        break;
                    case "Frm3_11":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save3_11sav", null);
                        break;
                    case "Frm4_2":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save4_2FromJobCost", null);
                        break;
                    case "Frm4_6":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save4_6sav", null);
                        break;
                    case "Frm4_7_3":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save4_7_3FromJobCost", null);
                        break;
                    case "AddGLTransaction":
                        TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "SaveTransactionForBankFeeds", null);
                        break;
                    default:
                        break;
                }
			}
		}
		/// <summary>
		/// Flips the menu check and writes the new state as "True" or "False" to MscTbl.dtalin,
		/// keyed by dtanme padded to 150 characters, inside a committed transaction. On a SQL error
		/// a message is shown and the menu keeps its flipped state. MyOnLoad reads the same setting
		/// back.
		/// </summary>
		public void Mnu_Verify_Click(Object eventSender, EventArgs eventArgs)
		{
			string sKey = string.Empty;

			Mnu_Verify.Checked = !Mnu_Verify.Checked;
			sKey = "VerifyCostCodes";
			sKey = MBString.Str_Pad_Wrd(sKey, 150, false);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_Verify.Checked.ToString(), sKey, "dtanme");
						transaction.Commit();
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message);
				}

			}
		}
		/// <summary>
		/// Same toggle-and-persist pattern as Mnu_Verify_Click, stored under the VerifyWIP key.
		/// </summary>
		public void Mnu_WIPVerify_Click(Object eventSender, EventArgs eventArgs)
		{
			string sKey = string.Empty;

			Mnu_WIPVerify.Checked = !Mnu_WIPVerify.Checked;
			sKey = "VerifyWIP";
			sKey = MBString.Str_Pad_Wrd(sKey, 150, false);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_WIPVerify.Checked.ToString(), sKey, "dtanme");
						transaction.Commit();
					}
				}
				catch (SQLException e)
				{
					MessageStrings.ShowSQLErrorMessage(e.Message);
				}
			}
		}


		/// <summary>
		/// When the selection spans columns, the old cell's colours are restored and the selection
		/// is collapsed to the current column before the highlight is reapplied. The editor text is
		/// then copied into the grid's current cell.
		/// </summary>
		private void Text2_TextChanged(object eventSender, System.EventArgs eventArgs)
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


		private void Text2_Enter(object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		/// <summary>
		/// F6 on the work order column opens the srvinv table at the record Dbs_Fnd_Wrk finds,
		/// which is 0 when none matches. Every other key goes to the grid editor helper.
		/// </summary>
		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			if (KeyCode == (int) Keys.F6 && Grid1.Col == 2)
			{
				using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					decimal WrkRec = DBFunctions.Dbs_Fnd_Wrk(connection, Grid1.get_TextMatrix(Grid1.Row, 2));
					GlobalConstants.DlgDrl = WrkRec.ToString();
					FormManager.Frm_Shw_Tbl("srvinv");
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
		}

		/// <summary>
		/// Grd_Prt may replace or cancel the typed character through KeyAscii. Zero marks the key
		/// as handled, and whatever value comes back is written into KeyChar.
		/// </summary>
		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;

				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		/// <summary>
		/// The lookup button beside the cell editor primes the same phase or work order lookup
		/// context as popup index 0 and then opens the lookup window. Only index 1 exists in
		/// Btn_Gtx.
		/// </summary>
		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal WrkRec = 0;

			int Index = System.Array.IndexOf(Btn_Gtx, eventSender);
			switch (Index)
			{
				case 1: 
					if (Grid1.Col == 5)
					{
						if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
						{
							GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
							GlobalConstants.WndSrc = 1;
							GlobalConstants.WndTbl = "";
						}
						else
						{
							MBMessageBox.mbMsgBox("No job entered on this line!");
						}
					}
					else if (Grid1.Col == 2)
					{
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							GlobalConstants.WndTbl = "srvinv";
							GlobalConstants.WndSrc = 1;
							WrkRec = DBFunctions.Dbs_Fnd_Wrk(connection, Grid1.get_TextMatrix(Grid1.Row, 2));
							if (WrkRec > 0)
							{
								GlobalConstants.WndSql = "recnum = " + WrkRec.ToString();
							}
							else
							{
								GlobalConstants.WndSql = "";
							}
						}
					}
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
			}
		}

		/// <summary>
		/// Sorts by the double-clicked column, then clears the multi-selection and repaints the
		/// current row and column headers.
		/// </summary>
		private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
		{
			bool Disallow = false;
			GridManager.Grd_Srt(Grid1, false, ref Disallow);
			this.Grid1.ClearMultiSelect();
			this.Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}


		/// <summary>
		/// Btn_View[0] sits in pnlOptionButtons, which MyOnLoad hides in edit mode. A hidden parent
		/// makes Visible read false, so in edit mode a double-click opens a lookup, and in
		/// read-only mode it drills down.
		/// </summary>
		private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
		{
			decimal WrkRec = 0;
			if (!Btn_View[0].Visible)
			{
				switch(Grid1.Col)
				{
					case 2 : 
						using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							WrkRec = DBFunctions.Dbs_Fnd_Wrk(connection, Grid1.get_TextMatrix(Grid1.Row, 2));
							if (WrkRec > 0)
							{
								GlobalConstants.WndSql = "recnum = " + WrkRec.ToString();
							}
							else
							{
								GlobalConstants.WndSql = "";
							}
							GlobalConstants.WndSrc = 1;
							GlobalConstants.WndTbl = "srvinv";
						}
						break;
					case 5 : 
						if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
						{
							GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
							GlobalConstants.WndSrc = 1;
							GlobalConstants.WndTbl = "";
						}
						else
						{
							MBMessageBox.mbMsgBox("No job entered on this line!");
							return;
						}
						break;
					default: 
						GlobalConstants.WndSql = "";
						GlobalConstants.WndSrc = 0;
						GlobalConstants.WndTbl = "";
						break;
				}
				GridManager.Grd_Dbc(Grid1, Text2);
			}
			else
			{
				// For posted transactions shown under Frm1_3, Frm3_2 or Frm4_2, an edit attempt
				// first offers to go to the source (when BlockEditing) or to unlock the
				// transaction. Yes calls the parent by reflection and closes this form. No sets
				// UserChoseNoEdit, which suppresses the prompt until JobCosts_Closed resets it.
				if (GlobalConstants.EditingPostedTransactionsEnabled && mfrmParent != null)
				{
					if (mfrmParent.Name == "Frm1_3" || mfrmParent.Name == "Frm3_2" || mfrmParent.Name == "Frm4_2")
					{
						if (BlockEditing)
						{
							//Must prompt before leaving grid, or else prompt won't show up when they try to save.
							if (!UserChoseNoEdit && LedgerProcessor.IsEditingVoidableRecordThatMustBeDoneAtSource(eventSender, true, 0, 0, Text2.DataField, _isEditableRecord))
							{

								if (MBMessageBox.mbMsgBox(GotToSourceMessage, (int)MsgBoxStyle.YesNo) == (int)DialogResult.Yes)
								{
									using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
									{
										TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "GoToTransactionSource");
									}
									Close();
									return;
								}
								else { UserChoseNoEdit = true; }
							}
						}
						else
						{
							//Must prompt before leaving grid, or else prompt won't show up when they try to save.
							if (!UserChoseNoEdit && LedgerProcessor.IsEditingVoidableRecord(eventSender, true, 0,0, Text2.DataField, _isEditableRecord, _exceptionFields))
							{
								int intAns = 0;
								MessageStrings.Std_Msg(33, ref intAns);
								if (intAns == (int)DialogResult.Yes)
								{
									using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
									{
										TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "UnlockPostedTransaction", connection, true, false);
									}
									Close();
									return;
								}
								else
								{
									UserChoseNoEdit = true;
								}
							}
						}
					}
				}
				Btn_View_Click(Btn_View[0], eventArgs);
			}
		}

		/// <summary>
		/// Cost defaults are loaded on the first entry into the grid. A blank job cell on row 1 is
		/// then filled from JobDft in both the grid and the editor.
		/// </summary>
		private void Grid1_Enter(object eventSender, System.EventArgs eventArgs)
		{
            GetCostDefaults();
			GridManager.Grd_Gfc(Grid1);

			if (Grid1.Row == 1 && Grid1.Col == 3 && Grid1.get_TextMatrix(1, 3) == "")
			{
				Grid1.set_TextMatrix(1, 3, JobDft);
				Text2.Text = JobDft;
			}
		}

		/// <summary>
		/// Shift gets the modifier bits above the key code: Keys.Shift is 0x10000, so dividing by
		/// 65536 gives 1 for Shift, 2 for Control and 4 for Alt.
		/// </summary>
		private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
		{
			int Cancel = 0;
			int KeyCode = (int) eventArgs.KeyCode;
			int Shift = (int) eventArgs.KeyData / 65536;
			decimal WrkRec = 0;

			// The posted-transaction prompts run only while the selection is a single column and a
			// parent is known. Same rules as Grid1_DblClick, except the unlock check also receives
			// the key and modifiers.
			if (GlobalConstants.EditingPostedTransactionsEnabled && Grid1.Col == Grid1.ColSel && mfrmParent != null)
			{
				if (mfrmParent.Name == "Frm1_3" || mfrmParent.Name == "Frm3_2" || mfrmParent.Name == "Frm4_2")
				{
					if (BlockEditing)
					{
						if (!UserChoseNoEdit && LedgerProcessor.IsEditingVoidableRecordThatMustBeDoneAtSource(eventSender, true, 0, 0, Text2.DataField, _isEditableRecord))
						{
							_isMessagingToUnlock = true;

							if (MBMessageBox.mbMsgBox(GotToSourceMessage, (int)MsgBoxStyle.YesNo) == (int)DialogResult.Yes)
							{
								_isMessagingToUnlock = false;
								using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
								{
									TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "GoToTransactionSource");
								}
								Close();
								return;
							}
							else
							{
								UserChoseNoEdit = true;
								_isMessagingToUnlock = false;
							}
						}
					}
					else
					{
						if (!UserChoseNoEdit && LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCode, Shift, Text2.DataField, _isEditableRecord, _exceptionFields))
						{
							_isMessagingToUnlock = true;
							int intAns = 0;
							MessageStrings.Std_Msg(33, ref intAns);
							if (intAns == (int)DialogResult.Yes)
							{
								_isMessagingToUnlock = false;
								using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
								{
									TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "UnlockPostedTransaction", connection, true, false);
								}
								Close();
								return;
							}
							else
							{
								UserChoseNoEdit = true;
							}
							_isMessagingToUnlock = false;
						}
					}
				}
			}

			// On the phase column these keys require a job on the row. A job that parses to 0
			// shows a message and returns before Grd_Dwn. Otherwise the phase lookup is filtered
			// to that job.
			if (Grid1.Col == 5)
			{
				int KeyDwn = (int) eventArgs.KeyCode;
				if (KeyDwn == (int) Keys.MButton || KeyDwn == (int) Keys.XButton1 || KeyDwn == (int) Keys.XButton2 || KeyDwn == (int) Keys.F4 || KeyDwn == (int) Keys.F5 || KeyDwn == (int) Keys.F6 || KeyDwn == (int) Keys.F9)
				{
					GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
					if (GlobalConstants.JobAct == "0")
					{
						MBMessageBox.mbMsgBox("No job entered on this line!");
						return;
					}
					else
					{
						GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
						GlobalConstants.WndSrc = 1;
					}
				}
			}
			if (eventArgs.KeyCode == Keys.F4 || eventArgs.KeyCode == Keys.F5)
			{
				if (Grid1.Col == 2)
				{
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						WrkRec = DBFunctions.Dbs_Fnd_Wrk(connection, Grid1.get_TextMatrix(Grid1.Row, 2));
						if (WrkRec > 0)
						{
							GlobalConstants.WndSql = "recnum = " + WrkRec.ToString();
						}
						else
						{
							GlobalConstants.WndSql = "";
						}
						GlobalConstants.WndTbl = "srvinv";
						GlobalConstants.WndSrc = 1;
					}
				}
			}

			// F6 on the work order column opens srvinv at the matched record. Every other key goes
			// to Grd_Dwn with the job and phase found for the row plus the subcontract and
			// purchase order numbers.
			if (eventArgs.KeyCode == Keys.F6 && Grid1.Col == 2)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					WrkRec = DBFunctions.Dbs_Fnd_Wrk(connection, Grid1.get_TextMatrix(Grid1.Row, 2));
					GlobalConstants.DlgDrl = WrkRec.ToString();
					FormManager.Frm_Shw_Tbl("srvinv");
				}
			}
			else
			{
				GridManager.Grd_Dwn(ref Cancel, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], GridManager.FindJobAndPhase(Grid1, Text2, "jobcst.jobnum", "jobcst.phsnum"), SubcontractNumber, PurchaseOrderNumber);
			}
			// Delete and Ctrl+X can clear amounts, so the total is refreshed after them.
			if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
			{
				Dsp_Ttl();
			}
		}

		/// <summary>
		/// '?' opens a lookup, so the context is primed first: a phase lookup filtered by the row's
		/// job on column 5, and a cleared context elsewhere. Grd_Prs is skipped while an unlock
		/// prompt is open.
		/// </summary>
		private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			if (eventArgs.KeyChar == '?')
			{
				if (Grid1.Col == 5)
				{
					GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
					GlobalConstants.WndSrc = 1;
					GlobalConstants.WndTbl = "";
				}
				else
				{
					GlobalConstants.WndSql = "";
					GlobalConstants.WndSrc = 0;
					GlobalConstants.WndTbl = "";
				}
			}
			if (_isMessagingToUnlock == false)
			{
				GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
			}
		}

		/// <summary>
		/// After the grid helper repositions the editor, the rest runs only while Redraw is on,
		/// which skips the bulk loads made with Redraw off. It refreshes the selection sum and
		/// total, sets the lookup context and JobAct for the current row, and fills an empty cell
		/// from that column's default.
		/// </summary>
		private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
		{
			decimal rtnRec = 0;
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true, false, _isEditableRecord, _exceptionFields);
			if (Grid1.Redraw)
			{
				this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
				Dsp_Ttl();
				if (Grid1.Col == 2)
				{
					GlobalConstants.WndTbl = "srvinv";
					GlobalConstants.WndSrc = 1;
					GlobalConstants.WndSql = "";
				}
				else
				{
					GlobalConstants.WndTbl = "";
					GlobalConstants.WndSrc = 0;
				}

				GlobalConstants.JobAct = "";
				if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
				{
					GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
				}
				switch (Grid1.Col)
				{
					case 2: 
						if (Grid1.CtlText == "")
						{
							GridManager.Grd_Dft(3, Text2, Grid1, DftWrk);
						}
						break;
					case 3: 
						if (Grid1.CtlText == "")
						{
							GridManager.Grd_Dft(3, Text2, Grid1, JobDft);
						}
						break;
					case 4: 
						if (Grid1.CtlText == "")
						{
							GridManager.Grd_Dft(3, Text2, Grid1, DscDft);
						}
						break;
					case 5: 
						if (Grid1.CtlText == "")
						{
							GridManager.Grd_Dft(3, Text2, Grid1, PhsDft);
						}
						break;
					case 6: 
						if (Grid1.CtlText == "")
						{
							GridManager.Grd_Dft(3, Text2, Grid1, VndCdeDft);
						}
						break;
					case 7: 
						if (Grid1.CtlText == "")
						{
							GridManager.Grd_Dft(3, Text2, Grid1, VndTypDft);
						}
						break;
					// An empty amount cell defaults to the part of the ledger total not yet
					// distributed, when that differs from zero by more than 0.004. For example,
					// ledger 250.00 with 200.00 already in the grid gives "50.00". A remainder of
					// 1234.5 formats as "1,234.50".
					case 8: 
						if (Grid1.CtlText == "")
						{
							// Default the amount to what remains of the ledger total
							rtnRec = GridManager.Grd_Ttl(Grid1, 8);
							if (Math.Abs(MBString.Str_Num_Val(lbl_LgrTotal.Text) - rtnRec) > 0.004m)
							{
								GridManager.Grd_Dft(2, Text2, Grid1, (MBString.Str_Num_Val(lbl_LgrTotal.Text) - rtnRec).ToString("###,###,###,##0.00"));
								Dsp_Ttl();
							}
						}
						break;
				}
			}
		}

        /// <summary>
        /// Lets the form be loaded before it is shown. OnLoadRan keeps the later Load event from
        /// repeating the work.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        private void JobCosts_Load(Object eventSender, EventArgs eventArgs)
        {
            MyOnLoad();
        }

        /// <summary>
        /// One-time setup. It captures and clears the ledger key, configures the toolbar and form,
        /// and reads the two verification settings. It then sets up edit or read-only layout, loads
        /// the ledger's rows when there is a key, and sizes the columns. Edit mode requires a
        /// resolvable parent. When the parent can't be found, the method returns before Redraw is
        /// turned back on, and JobCosts_Activated acts on mblnKillThisForm.
        /// </summary>
        private void MyOnLoad()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
                if (OnLoadRan)
                {
                    return;
                }

                OnLoadRan = true;
                int Records = 0;
				string SrtKey = string.Empty;
				string sKey = string.Empty;
				string sTable = string.Empty;

				this.Grid1.Redraw = false;
				// The global is cleared once it has been read, so a later open that sets no ledger
				// key starts in edit mode.
				LgrRec = GlobalConstants.Glb_LgrRec;
				GlobalConstants.Glb_LgrRec = "";
				sTable = "jobcst";
				formBasicCaption = this.Text;
				
				ConfigureToolBar();

				FormManager.Frm_Frm_Lod(ref Changes, sTable, this, false);
				sKey = "VerifyCostCodes";
				sKey = MBString.Str_Pad_Wrd(sKey, 150, false).ToUpper();
				SrtKey = MiddleMan.GetField(connection, "MscTbl", "DtaLin", sKey, "dtanme");
				if (SrtKey == "")
				{
					SrtKey = "False";
				}
				// Setting parse: "true" or "false" in any case map directly, and other text is
				// parsed as a number where nonzero means checked. "-1" checks the menu and "0"
				// unchecks it. An empty value was replaced by "False" above.
				Mnu_Verify.Checked = ((SrtKey.ToLower()).Equals("true") || ((SrtKey.ToLower()).Equals("false") == false && Convert.ToBoolean(double.Parse(SrtKey))));
				//only allow users with this right to see the over budget tab
				if (!Security.IsCurrentUserSupervisor)
				{
					Mnu_Verify.Enabled = false;
					Mnu_Options.DropDownItems.Remove(Mnu_SetOverBudgetWarning);
				}
				
				sKey = "VerifyWIP";
				sKey = MBString.Str_Pad_Wrd(sKey, 150, false).ToUpper();
				SrtKey = MiddleMan.GetField(connection, "MscTbl", "DtaLin", sKey, "dtanme");
				if (SrtKey == "")
				{
					SrtKey = "False";
				}
				Mnu_WIPVerify.Checked = ((SrtKey.ToLower()).Equals("true") || ((SrtKey.ToLower()).Equals("false") == false && Convert.ToBoolean(double.Parse(SrtKey))));

				// Do not load the lookup grid if ledger is specified explicitly
				if (LgrRec == "")
				{
					mfrmParent = FormManager.GetFormRefByHandle(mlngParentHandle, mstrParentName, Name);

					if (mfrmParent == null)
					{
						mblnKillThisForm = true;
						return;
					}

					// Edit mode hides column 1, shows the toolbar with Save, hides drill-down, and
					// hides the option-button panel, adding its height to the grid.
					Grid1.set_ColWidth(1, 0);

					// set user tag before readgrid or else first column is hidden
					Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1", "-1");

                    mbToolBar1.Visible = true;
                    Mnu_Save.Available = true;
					Mnu_DrillDwn.Available = false;
					Mnu_OptSep.Available = false;
                    pnlOptionButtons.Visible = false;
                    Grid1.Height += pnlOptionButtons.Height;

                }
				else
				{
					// Read-only mode turns off editing, removes the toolbar and moves the grid up
					// into its space, and hides Save. It also strips a leading "* " from column
					// headers, so "* Job" becomes "Job".
					GridManager.Grd_Set_Edt(Grid1, "NONE");

                    mbToolBar1.Visible = false;
                    Grid1.Top -= mbToolBar1.Height;
                    Grid1.Height += mbToolBar1.Height;

					Mnu_Save.Available = false;
					toolStripSeparator1.Available = false;
					for (int i = 0; i < Grid1.Cols; i++)
					{
						if (Grid1.get_TextMatrix(0, i).StartsWith("* "))
						{
							Grid1.set_TextMatrix(0, i, Grid1.get_TextMatrix(0, i).Substring(2));
						}
					}
					// An editable posted record still needs the parent form, because the unlock
					// and go-to-source prompts call methods on it.
					if (_isEditableRecord)
					{
						mfrmParent = FormManager.GetFormRefByHandle(mlngParentHandle, mstrParentName, Name);

						if (mfrmParent == null)
						{
							mblnKillThisForm = true;
							return;
						}

					}
				}

				// Only a key that parses above zero loads rows. Rows come from jobcst for that
				// ledger in record number order, and allocation is hidden because the lines
				// already exist.
				if (MBString.Str_Num_Val(LgrRec) > 0)
				{
					string sCols = "jobcst.recnum,jobcst.wrkord,jobcst.jobnum,jobcst.dscrpt,jobcst.phsnum,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt,jobcst.ntetxt,jobcst._idnum";
					SrtKey = "Select " + sCols + " from jobcst Where jobcst.lgrrec = " + MBString.Str_Num_Val(LgrRec).ToString() + " Order By jobcst.recnum";
					bool nLckAllw = true;
					Records = DBFunctions.ReadGrid(connection, SrtKey, sCols, Grid1, Text2, nLckAllw, false);
					Mnu_Allocation.Visible = false;
					Dsp_Ttl();
				}
				// Size the columns in the grid to fit the text if the grid is populated
				for (int col = 1; col <= Grid1.Cols - 1; col++)
				{
					if (Grid1.get_TextMatrix(1, col) != string.Empty)
					{
						GridManager.Grd_Sze(Grid1, 0, 0);
						break;
					}
				}
				_exceptionFields = "jobcst.wrkord,jobcst.jobnum,jobcst.phsnum,jobcst.dscrpt,jobcst.cstcde,jobcst.csttyp,jobcst.cstamt,jobcst.ntetxt";

			}
			Grid1.Redraw = true;
			StatusBar1.Items[1].Text = string.Empty;
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		/// <summary>
		/// The leave-cell logic runs only when this form is the active form, compared by caption.
		/// The editor is hidden either way.
		/// </summary>
		private void Text2_Leave(object eventSender, System.EventArgs eventArgs)
		{
			if (System.Windows.Forms.Form.ActiveForm != null && Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
        }

		private void Text2_MouseDown(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// The mouse button value is scaled down: MouseButtons.Left is 0x100000 (1048576), so
			// Left gives 1, Right 2 and Middle 4.
			int button = (int) eventArgs.Button / 1048576;
			GridManager.Grt_Mse_Dwn(button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		/// <summary>
		/// Ignores the resizes raised during InitializeComponent. Otherwise it repositions the
		/// floating editor with redraw off and refits the caption to the new width from
		/// formBasicCaption.
		/// </summary>
		private void JobCosts_Resize(Object sender, EventArgs e)
		{
			if (this.isInitializingComponent) {
				return;
			}

			this.Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			this.Grid1.Redraw = true;

			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void JobCosts_Shown(Object sender, EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		/// <summary>
		/// Interactive budget check used by Save. Returns false to block the save. Rows need both a
		/// job and a cost code to be checked. The no-budget test runs when Budget Verification is
		/// checked. The over-budget test runs when VerifyOverBudget reports an active setting and
		/// the parent has no PO or subcontract. With showWarningMessage false, the first finding
		/// returns false without a prompt.
		/// </summary>
		public bool BudgetIsVerified(Connection connection, bool showWarningMessage)
		{
			decimal Cde = 0;
			decimal CstTy = 0;
			decimal Jbn = 0;
			decimal Phs = 0;
			var junkMessage = new System.Text.StringBuilder();
			junkMessage.Append(String.Empty);
			string costTypeName = string.Empty;
			string costCodeName = string.Empty;
			string jobName = string.Empty;
			string phaseName = string.Empty;
			string[] tmpRec;
			string wrkSql = string.Empty;
			decimal cstBdg = 0;
			decimal cstChg = 0;

            JobWarnings.WarningMessageType messageType = JobWarnings.WarningMessageType.NoMessage;
            JobWarnings.WarningToleranceType toleranceType = JobWarnings.WarningToleranceType.NoWarning;
            decimal toleranceAmount = 0;
            decimal tolerancePercent = 0;
            decimal toleranceNotToExceed = 0;

			int intJobCostLastRow = GridManager.Fnd_Lst(Grid1);

            bool isOverBudgetWarningOn = VerifyOverBudget(connection, ref messageType, ref toleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed);

            // Snapshot of every used grid line, read only when over-budget checking is on. It lets
            // all lines sharing a job, phase, cost code and cost type be summed together.
            var currentCostLines = new List<JobCostLine>();
            var processedWarningRows = new List<int>();

            if (isOverBudgetWarningOn)
            {
                currentCostLines = GetJobCostCostLines(intJobCostLastRow);
            }

            if (Mnu_Verify.Checked | isOverBudgetWarningOn)
			{
				for (int J = 1; J <= intJobCostLastRow; J = J + 1)
				{
                    // Rows already covered by an earlier line's over-budget group are skipped
                    // entirely, including the no-budget test.
                    if (!processedWarningRows.Contains(J) && Grid1.get_TextMatrix(J, 3).Length > 0 && Grid1.get_TextMatrix(J, 6).Length > 0)
					{
						CstTy = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 7));
						Jbn = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 3));
						Phs = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 5));
						Cde = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 6));

						cstBdg = 0;
						cstChg = 0;

						// The cost type picks which Bdglin budget column to read for the job,
						// phase and cost code. A type outside 1 to 9, or no budget row, leaves the
						// budget at 0. The value is taken from element 1 of the converted first
						// row.
						switch ((int)CstTy)
						{
							case 1 : //Cost type 1 is for Materials
								wrkSql = "Select matbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var materialCostBudgeRecordData = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var materialCostBudgeRow = materialCostBudgeRecordData.GetFieldData();
								if (materialCostBudgeRow.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(materialCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 2 : //Cost type 2 is for Payroll
								wrkSql = "Select labbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var payrollCostBudgetRecordData = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var payrollCostBudgeRow = payrollCostBudgetRecordData.GetFieldData();
								if (payrollCostBudgeRow.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(payrollCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 3 : //Cost type 3 is for Equipment
								wrkSql = "Select eqpbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var equipmentCostBudgetRecordData = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var equipmentCostBudgeRow = equipmentCostBudgetRecordData.GetFieldData();
								if (equipmentCostBudgeRow.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(equipmentCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 4 : //Cost type 4 is for Subcontractor
								wrkSql = "Select subbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var subcontractorCostBudgetRecordData = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var subcontractorCostBudgeRow = subcontractorCostBudgetRecordData.GetFieldData();
								if (subcontractorCostBudgeRow.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(subcontractorCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 5 : //Cost type 5 is for Other Costs
								wrkSql = "Select othbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var otherCostBudgetRecordData = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var otherCostBudgeRow = otherCostBudgetRecordData.GetFieldData();
								if (otherCostBudgeRow.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(otherCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 6 : //Cost type 6 is for User-Defined
								wrkSql = "Select usrcs6 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var userDefinedCostBudgetRecordData6 = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var userDefinedCostBudgeRow6 = userDefinedCostBudgetRecordData6.GetFieldData();
								if (userDefinedCostBudgeRow6.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(userDefinedCostBudgeRow6[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 7 : //Cost type 7 is for User-Defined
								wrkSql = "Select usrcs7 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var userDefinedCostBudgetRecordData7 = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var userDefinedCostBudgeRow7 = userDefinedCostBudgetRecordData7.GetFieldData();
								if (userDefinedCostBudgeRow7.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(userDefinedCostBudgeRow7[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 8 : //Cost type 8 is for User-Defined
								wrkSql = "Select usrcs8 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var userDefinedCostBudgetRecordData8 = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var userDefinedCostBudgeRow8 = userDefinedCostBudgetRecordData8.GetFieldData();
								if (userDefinedCostBudgeRow8.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(userDefinedCostBudgeRow8[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
							case 9 : //Cost type 9 is for User-Defined
								wrkSql = "Select usrcs9 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpRec = new string[2];
								var userDefinedCostBudgetRecordData9 = MiddleMan_Extensions.ReadData(connection, wrkSql);
								var userDefinedCostBudgeRow9 = userDefinedCostBudgetRecordData9.GetFieldData();
								if (userDefinedCostBudgeRow9.Count > 0)
								{
									tmpRec = MBString.ConvertToStringArray(userDefinedCostBudgeRow9[0]);
									cstBdg = MBString.Str_Num_Val(tmpRec[1]);
								}
								break;
						}

						// Approved changes are added to the budget. Budget plus changes equal to 0
						// counts as "no budget".
						cstChg = JobWarnings.ChangeTotal(connection, Jbn, Phs, Cde, CstTy);

						if (Mnu_Verify.Checked && cstBdg + cstChg == 0)
						{
							if (showWarningMessage)
							{
								jobName = MiddleMan.GetField(connection, "actrec", "jobnme", Jbn.ToString(), "recnum");
								if (Phs > 0)
								{
                                    Dictionary<string, string> conditions = new Dictionary<string, string>();
                                    conditions.Add("phsnum", Phs.ToString());
                                    conditions.Add("recnum", Jbn.ToString());
                                    phaseName = MiddleMan.GetField(connection, "jobphs", "phsnme", conditions);
								}
								costCodeName = MiddleMan.GetField(connection, "cstcde", "cdenme", Cde.ToString(), "recnum");
								costTypeName = MiddleMan.GetField(connection, "csttyp", "typnme", CstTy.ToString(), "recnum");
								junkMessage = new System.Text.StringBuilder("     Job:        " + Jbn.ToString() + " - " + jobName + "\r");
								if (Phs > 0) {
									junkMessage.Append("     Phase:      " + Phs.ToString() + " - " + phaseName + "\r");
								}
								else
								{
									junkMessage.Append("     Phase:\r");
								}
								junkMessage.Append("     Cost Code:  " + Cde.ToString() + " - " + costCodeName + "\r");
								junkMessage.Append("     Cost Type:  " + CstTy.ToString() + " - " + costTypeName + "\r");
                                string wrkMsg = "Reminder: No budget amount found for job cost grid line# " + J.ToString().Trim() + ":" + GlobalConstants.CrtLnf + junkMessage.ToString() + "Do you want to save anyway?";

                                // Anything but Yes restores the default cursor and blocks the
                                // save.
                                if (MBMessageBox.mbMsgBox(wrkMsg, 308, "") != (int)MsgBoxResult.Yes)
								{
									this.Cursor = Cursors.Default;
									return false;
								}
							}
							else
							{
								return false;
							}
						}

						// No need to check lines that are already marked as over since they have the same fields as current line
						if (!_parentHasPOSubcontract && !processedWarningRows.Contains(J))
						{
                            // Over-budget checking needs a positive budget plus changes. Existing
                            // cost is the posted cost total minus the voided ledger's lines, plus
                            // purchase order and subcontract commitments.
                            if (isOverBudgetWarningOn && cstBdg + cstChg > 0)
							{
                                processedWarningRows.Add(J);

                                decimal totalCost = JobWarnings.CostTotal(connection, Jbn, Phs, Cde, (int)CstTy);
                                totalCost -= VoidedRecordJobCost(Jbn, Phs, Cde, (int)CstTy);
                                decimal POCost = JobWarnings.PurchaseOrderTotal(connection, Jbn, Phs, Cde, (int)CstTy, 0);
                                decimal SubCost = JobWarnings.SubcontractTotal(connection, Jbn, Phs, Cde, (int)CstTy, 0);

                                IEnumerable<JobCostLine> restOfRows = currentCostLines.Where(costLine => costLine.CostCode == Cde &&
                                                                                                         costLine.CostType == (int)CstTy &&
                                                                                                         costLine.JobNumber == Jbn &&
                                                                                                         costLine.PhaseNumber == Phs);
                                decimal gridCost = 0;
                                int overBudgetWarningRow = 0;
                                decimal overBudgetWarningAmount = 0;
                                decimal currentTotalBudget = cstBdg + cstChg;
                                decimal currentTotalCost = totalCost + POCost + SubCost;
                                decimal remainingBudgetAmount = currentTotalBudget - currentTotalCost;
                                // Walks every grid line with the same key, this row included,
                                // marks each as processed and adds its amount. The first line that
                                // pushes the running total past the remaining budget by more than
                                // the tolerance becomes the warning row. Example: budget 1000 and
                                // existing cost 900 leave 100. Lines of 60 and 70 overrun by 30 at
                                // the second line, so an Amount tolerance of 25 flags that line.
                                foreach (var rowToCheck in restOfRows)
                                {
                                    processedWarningRows.Add(rowToCheck.RowNumber);
                                    gridCost = gridCost + rowToCheck.CostAmount;
                                    if (remainingBudgetAmount - gridCost < 0)
                                    {
                                        decimal overBudgetAmount = Math.Abs(remainingBudgetAmount - gridCost);
                                        // Percent tolerance is taken on budget plus changes. 5% of
                                        // 1000 gives 50.00, so the 30 overrun above would not
                                        // warn.
                                        decimal percentAmount = MBNumber.Rnd_Num((tolerancePercent / 100) * currentTotalBudget, 2);
                                        switch(toleranceType)
                                        {
                                            case JobWarnings.WarningToleranceType.NoWarning:
                                                break;
                                            case JobWarnings.WarningToleranceType.NoTolerance:
                                                if (overBudgetWarningRow == 0)
                                                {
                                                    overBudgetWarningRow = rowToCheck.RowNumber;
                                                }
                                                break;
                                            case JobWarnings.WarningToleranceType.Amount:
                                                if (overBudgetAmount > toleranceAmount)
                                                {
                                                    overBudgetWarningAmount = toleranceAmount;
                                                    if (overBudgetWarningRow == 0)
                                                    {
                                                        overBudgetWarningRow = rowToCheck.RowNumber;
                                                    }
                                                }
                                                break;
                                            case JobWarnings.WarningToleranceType.Percent:
                                                if (overBudgetAmount > percentAmount)
                                                {
                                                    overBudgetWarningAmount = percentAmount;
                                                    if (overBudgetWarningRow == 0)
                                                    {
                                                        overBudgetWarningRow = rowToCheck.RowNumber;
                                                    }
                                                }
                                                break;
                                            // AmountOrPercent uses the smaller of the percent
                                            // amount and the not-to-exceed cap. With 50.00 and a
                                            // cap of 40, the overrun must exceed 40.
                                            case JobWarnings.WarningToleranceType.AmountOrPercent:
                                                if (percentAmount < toleranceNotToExceed)
                                                {
                                                    overBudgetWarningAmount = percentAmount;
                                                }
                                                else
                                                {
                                                    overBudgetWarningAmount = toleranceNotToExceed;
                                                }
                                                if (overBudgetAmount > overBudgetWarningAmount && overBudgetWarningRow == 0)
                                                {
                                                    overBudgetWarningRow = rowToCheck.RowNumber;
                                                }
                                                break;
                                            default:
                                                break;
                                        }

                                    }
                                }

                                // If there was a row over budget, show the warning
                                if (overBudgetWarningRow > 0)
                                {
                                    string rowText = string.Empty;
                                    // Variance uses the whole group's grid amount, not only the
                                    // amount up to the warning row. In the example it is 900 + 130
                                    // - 1000 = 30, and with a tolerance of 25 the over-tolerance
                                    // figure is 5.
                                    decimal variance = totalCost + POCost + SubCost + gridCost - currentTotalBudget;

                                    // A group with more than one line reports "starting on row N".
                                    // A single line reports just its row number.
                                    if (restOfRows.Count() > 1)
                                    {
                                        rowText = " starting on row " + overBudgetWarningRow.ToString();
                                    }
                                    else
                                    {
                                        rowText = overBudgetWarningRow.ToString();
                                    }
                                    string phaseDescription = string.Empty;
									if (Phs > 0)
									{
										Dictionary<string, string> conditions = new Dictionary<string, string>();
										conditions.Add("phsnum", Phs.ToString());
										conditions.Add("recnum", Jbn.ToString());
										phaseDescription = MiddleMan.GetField(connection, "jobphs", "phsnme", conditions);
									}
                                    if (phaseDescription.Length == 0)
                                    {
                                        phaseDescription = "0 - None";
                                    }

                                    string overBudgetWarningMessage = "The actual plus committed costs exceeds the budget and approved changes plus the tolerance amount.";
                                    overBudgetWarningMessage = overBudgetWarningMessage + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Job:  " + Jbn.ToString() + " - " + MiddleMan.GetField(connection, "actrec", "jobnme", Jbn.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Phase:  " + phaseDescription + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Cost Code:  " + Cde.ToString() + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", Cde.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Cost Type:  " + CstTy.ToString() + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", CstTy.ToString(), "recnum") + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Job Cost Grid Row:  " + rowText + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Actual + Committed Cost:  " + MBString.Str_Fmt_Cur(totalCost + POCost + SubCost + gridCost) + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Budget + Changes:  " + MBString.Str_Fmt_Cur(currentTotalBudget) + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage = overBudgetWarningMessage + "Variance:  " + MBString.Str_Fmt_Cur(variance) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage += "Tolerance Amount:  " + MBString.Str_Fmt_Cur(overBudgetWarningAmount) + GlobalConstants.CrtLnf;
                                    overBudgetWarningMessage += "Over Tolerance:  " + MBString.Str_Fmt_Cur(variance - overBudgetWarningAmount) + GlobalConstants.CrtLnf;

                                    if (showWarningMessage)
                                    {
                                        // The NoSave message type blocks the save outright.
                                        // Otherwise the user may confirm and continue to the next
                                        // row.
                                        if (messageType == JobWarnings.WarningMessageType.NoSave)
                                        {
                                            MBMessageBox.mbMsgBox("Unable to save. " + overBudgetWarningMessage);
                                            return false;
                                        }
                                        else
                                        {
									        var msgBoxResult = MBMessageBox.mbMsgBox("Warning: " + overBudgetWarningMessage + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?", 308, "");
									        if (msgBoxResult != (int)MsgBoxResult.Yes)
									        {
										        return false;
									        }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Non-interactive form of BudgetIsVerified, run against the caller's transaction. It
		/// doesn't stop at the first finding. Each finding is added to one of the two cleared
		/// dictionaries under keys counting up from 0. Posted cost comes from CostTotal with
		/// jobCostLedgerRef, and no voided-ledger amount is subtracted.
		/// </summary>
		public void JobCostBudgetVerification(Transaction transaction, decimal jobCostLedgerRef, ref Dictionary<int, string> jobCostOverBudgetList, ref Dictionary<int, string> jobCostNoBudgetList)
		{
            decimal Cde = 0;
            decimal CstTy = 0;
            decimal Jbn = 0;
            decimal Phs = 0;
            string[] tmpArr;
            string wrkSql = string.Empty;
            decimal cstBdg = 0;
            decimal cstChg = 0;

			int tabCntBdg = 0;
			int tabCntExc = 0;

			jobCostOverBudgetList.Clear();
			jobCostNoBudgetList.Clear();

			bool isVerifingCostCodes = Mnu_Verify.Checked;
            JobWarnings.WarningMessageType messageType = JobWarnings.WarningMessageType.NoMessage;
            JobWarnings.WarningToleranceType toleranceType = JobWarnings.WarningToleranceType.NoWarning;
            decimal toleranceAmount = 0;
            decimal tolerancePercent = 0;
            decimal toleranceNotToExceed = 0;

			int intJobCostLastRow = GridManager.Fnd_Lst(Grid1);

            bool isOverBudgetWarningOn = VerifyOverBudget(transaction, ref messageType, ref toleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed);

            var currentCostLines = new List<JobCostLine>();
            var processedWarningRows = new List<int>();

            if (isOverBudgetWarningOn)
            {
                currentCostLines = GetJobCostCostLines(intJobCostLastRow);
            }

            if (isVerifingCostCodes | isOverBudgetWarningOn)
			{
				for (int J = 1; J <= intJobCostLastRow; J = J + 1)
				{
                    if (!processedWarningRows.Contains(J) && Grid1.get_TextMatrix(J, 3).Length > 0 && Grid1.get_TextMatrix(J, 6).Length > 0)
					{
						CstTy = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 7));
						Jbn = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 3));
						Phs = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 5));
						Cde = MBString.Str_Num_Val(Grid1.get_TextMatrix(J, 6));

						cstBdg = 0;
						cstChg = 0;

						switch ((int)CstTy)
						{
							case 1 : //Cost type 1 is for Materials
								wrkSql = "Select matbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var materialCostBudgeRecordData = MiddleMan.ReadData(transaction, wrkSql);
								var materialCostBudgeRow = materialCostBudgeRecordData.GetFieldData();
								if (materialCostBudgeRow.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(materialCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 2 : //Cost type 2 is for Payroll
								wrkSql = "Select labbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var payrollCostBudgeRecordData = MiddleMan.ReadData(transaction, wrkSql);
								var payrollCostBudgeRow = payrollCostBudgeRecordData.GetFieldData();
								if (payrollCostBudgeRow.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(payrollCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 3 : //Cost type 3 is for Equipment
								wrkSql = "Select eqpbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var equipmentCostBudgeRecordData = MiddleMan.ReadData(transaction, wrkSql);
								var equipmentCostBudgeRow = equipmentCostBudgeRecordData.GetFieldData();
								if (equipmentCostBudgeRow.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(equipmentCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 4 : //Cost type 4 is for Subcontractor
								wrkSql = "Select subbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var subcontractorCostBudgeRecordData = MiddleMan.ReadData(transaction, wrkSql);
								var subcontractorCostBudgeRow = subcontractorCostBudgeRecordData.GetFieldData();
								if (subcontractorCostBudgeRow.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(subcontractorCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 5 : //Cost type 5 is for Other Costs
								wrkSql = "Select othbdg From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var otherCostBudgeRecordData = MiddleMan.ReadData(transaction, wrkSql);
								var otherCostBudgeRow = otherCostBudgeRecordData.GetFieldData();
								if (otherCostBudgeRow.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(otherCostBudgeRow[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 6 : //Cost type 6 is for User-Defined
								wrkSql = "Select usrcs6 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var userDefinedCostBudgeRecordData6 = MiddleMan.ReadData(transaction, wrkSql);
								var userDefinedCostBudgeRow6 = userDefinedCostBudgeRecordData6.GetFieldData();
								if (userDefinedCostBudgeRow6.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(userDefinedCostBudgeRow6[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 7 : //Cost type 7 is for User-Defined
								wrkSql = "Select usrcs7 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var userDefinedCostBudgeRecordData7 = MiddleMan.ReadData(transaction, wrkSql);
								var userDefinedCostBudgeRow7 = userDefinedCostBudgeRecordData7.GetFieldData();
								if (userDefinedCostBudgeRow7.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(userDefinedCostBudgeRow7[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 8 : //Cost type 8 is for User-Defined
								wrkSql = "Select usrcs8 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var userDefinedCostBudgeRecordData8 = MiddleMan.ReadData(transaction, wrkSql);
								var userDefinedCostBudgeRow8 = userDefinedCostBudgeRecordData8.GetFieldData();
								if (userDefinedCostBudgeRow8.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(userDefinedCostBudgeRow8[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
							case 9 : //Cost type 9 is for User-Defined
								wrkSql = "Select usrcs9 From Bdglin where Bdglin.recnum = " + Jbn.ToString() + " And Bdglin.phsnum = " + Phs.ToString() + " And Bdglin.cstcde = " + Cde.ToString() + "";
								tmpArr = new string[2];
								var userDefinedCostBudgeRecordData9 = MiddleMan.ReadData(transaction, wrkSql);
								var userDefinedCostBudgeRow9 = userDefinedCostBudgeRecordData9.GetFieldData();
								if (userDefinedCostBudgeRow9.Count > 0)
								{
									tmpArr = MBString.ConvertToStringArray(userDefinedCostBudgeRow9[0]);
									cstBdg = MBString.Str_Num_Val(tmpArr[1]);
								}
								break;
						}

						cstChg = JobWarnings.ChangeTotal(transaction, Jbn, Phs, Cde, CstTy);

						if (isVerifingCostCodes && cstBdg + cstChg == 0)
						{
							// A no-budget entry is the tab-joined job, phase, cost code and cost
							// type, for example "120\t3\t40\t1". Unlike the interactive check,
							// this test runs only while the menu is checked.
							jobCostNoBudgetList.Add(tabCntBdg,Jbn.ToString() + "\t" + Phs.ToString() + "\t" + Cde.ToString() + "\t" + CstTy.ToString());
							tabCntBdg++;
						}

						// No need to check lines that are already marked as over since they have the same fields as current line
						if (!_parentHasPOSubcontract && !processedWarningRows.Contains(J))
						{
                            if (isOverBudgetWarningOn && cstBdg + cstChg > 0)
							{
                                processedWarningRows.Add(J);

                                decimal totalCost = JobWarnings.CostTotal(transaction, Jbn, Phs, Cde, (int)CstTy, jobCostLedgerRef);
                                decimal POCost = JobWarnings.PurchaseOrderTotal(transaction, Jbn, Phs, Cde, (int)CstTy, 0);
                                decimal SubCost = JobWarnings.SubcontractTotal(transaction, Jbn, Phs, Cde, (int)CstTy, 0);

                                IEnumerable<JobCostLine> restOfRows = currentCostLines.Where(costLine => costLine.CostCode == Cde &&
                                                                                                         costLine.CostType == (int)CstTy &&
                                                                                                         costLine.JobNumber == Jbn &&
                                                                                                         costLine.PhaseNumber == Phs);
                                decimal gridCost = 0;
                                int overBudgetWarningRow = 0;
                                decimal overBudgetWarningAmount = 0;
                                decimal currentTotalBudget = cstBdg + cstChg;
                                decimal currentTotalCost = totalCost + POCost + SubCost;
                                decimal remainingBudgetAmount = currentTotalBudget - currentTotalCost;
                                foreach (var rowToCheck in restOfRows)
                                {
                                    processedWarningRows.Add(rowToCheck.RowNumber);
                                    gridCost = gridCost + rowToCheck.CostAmount;
                                    if (remainingBudgetAmount - gridCost < 0)
                                    {
                                        decimal overBudgetAmount = Math.Abs(remainingBudgetAmount - gridCost);
                                        decimal percentAmount = MBNumber.Rnd_Num((tolerancePercent / 100) * currentTotalBudget, 2);
                                        switch(toleranceType)
                                        {
                                            case JobWarnings.WarningToleranceType.NoWarning:
                                                break;
                                            case JobWarnings.WarningToleranceType.NoTolerance:
                                                if (overBudgetWarningRow == 0)
                                                {
                                                    overBudgetWarningRow = rowToCheck.RowNumber;
                                                }
                                                break;
                                            case JobWarnings.WarningToleranceType.Amount:
                                                if (overBudgetAmount > toleranceAmount)
                                                {
                                                    overBudgetWarningAmount = toleranceAmount;
                                                    if (overBudgetWarningRow == 0)
                                                    {
                                                        overBudgetWarningRow = rowToCheck.RowNumber;
                                                    }
                                                }
                                                break;
                                            case JobWarnings.WarningToleranceType.Percent:
                                                if (overBudgetAmount > percentAmount)
                                                {
                                                    overBudgetWarningAmount = percentAmount;
                                                    if (overBudgetWarningRow == 0)
                                                    {
                                                        overBudgetWarningRow = rowToCheck.RowNumber;
                                                    }
                                                }
                                                break;
                                            case JobWarnings.WarningToleranceType.AmountOrPercent:
                                                if (percentAmount < toleranceNotToExceed)
                                                {
                                                    overBudgetWarningAmount = percentAmount;
                                                }
                                                else
                                                {
                                                    overBudgetWarningAmount = toleranceNotToExceed;
                                                }
                                                if (overBudgetAmount > overBudgetWarningAmount && overBudgetWarningRow == 0)
                                                {
                                                    overBudgetWarningRow = rowToCheck.RowNumber;
                                                }
                                                break;
                                            default:
                                                break;
                                        }

                                    }
                                }

                                // If there was a row over budget, record it
                                if (overBudgetWarningRow > 0)
                                {
									decimal variance = totalCost + POCost + SubCost + gridCost - currentTotalBudget;
									// An over-budget entry adds five amounts after the same four
									// keys: actual plus committed, budget plus changes, variance,
									// tolerance, and over tolerance. These are the figures
									// BudgetIsVerified puts in its message.
									var costAmountWithRow = Jbn.ToString() + "\t" + Phs.ToString() + "\t" + Cde.ToString() + "\t" + CstTy.ToString() + "\t";
									costAmountWithRow += (totalCost + POCost + SubCost + gridCost).ToString() + "\t" + currentTotalBudget.ToString() + "\t" + variance.ToString() + "\t" + overBudgetWarningAmount.ToString() + "\t" + (variance - overBudgetWarningAmount).ToString();
									jobCostOverBudgetList.Add(tabCntExc,costAmountWithRow);
									tabCntExc++;
                                }
                            }
						}
					}
				}
			}
		}

		/// <summary>
		/// In read-only mode for users under job-level security, rows whose job the user can't
		/// access are hidden by giving them zero height.
		/// </summary>
		private void JobCosts_VisibleChanged(Object sender, EventArgs e)
		{
			// We also need to make sure that after the form is shown, that we call the hack
			// that shows the first and second rows of the grid to make sure it displays and
			// hides the checkboxes properly
			if (Visible && GlobalConstants.UserSubjectToJobLevelSecurity && MBString.Str_Num_Val(LgrRec) > 0)
			{
				for (int i = 1; i <= Grid1.Rows - 1; i++)
				{
					decimal jobNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 3));
					if (!JobSecurity.HasAccessToJobRecord(jobNum))
					{
						Grid1.set_RowHeight(i, 0);
					}
				}
			}
			if (Visible && this.WindowState == FormWindowState.Maximized)
			{
				//Set the selected column to the first non hidden column.
				var firstNonHiddenGridColumn = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Fst_Col(this.Grid1);
				// Moving to the next column and back makes the grid register a column change, even
				// when the first visible column is already current.
				this.Grid1.Col = firstNonHiddenGridColumn + 1;
				this.Grid1.Col = firstNonHiddenGridColumn;
				// We want to call the hack in the order of down and then up to avoid a bug that 
				// makes an edit box show that it should not when the form is maximized.
				System.Windows.Forms.SendKeys.Send("{DOWN}");
				System.Windows.Forms.SendKeys.Send("{UP}");
			}
		}

		/// <summary>
		/// Sums cstamt of the status-1 jobcst lines under _VoidRecordLedgerRef for one job, phase,
		/// cost code and cost type. Returns 0 when no voided ledger is set or nothing matches. It
		/// reads through the shared database object rather than a caller connection.
		/// </summary>
		private decimal VoidedRecordJobCost(decimal job, decimal phase, decimal costCode, int costType)
		{
			decimal totalVoidedAmount = 0;
			
			if (_VoidRecordLedgerRef > 0)
			{
				string wrkAmt = "jobcst.cstamt";

				string wrkSql = "Select " + wrkAmt + " From jobcst where lgrrec = " + _VoidRecordLedgerRef.ToString() + " And jobnum = " + job.ToString() + " And phsnum = " + phase.ToString() + " And status = 1 And cstcde = " + costCode.ToString() + " And csttyp = " + costType.ToString();

				string[] tmpArr = new string[2];
				RowData dataRecordData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, wrkSql);
				var dataRow = dataRecordData.GetFieldData();
				
				foreach (var row in dataRow)
				{
					tmpArr = MBString.ConvertToStringArray(row);
					//Total up the void line Job Cost amounts associated with the job, phase, cost code and cost types
					totalVoidedAmount += MBString.Str_Num_Val(tmpArr[1]);
				}
				
			}			

			return totalVoidedAmount;
		}

        /// <summary>
        /// Connection overload. It opens a transaction only to read the setting through the
        /// transaction overload, then commits it.
        /// </summary>
        private bool VerifyOverBudget(Connection connection,             
            ref JobWarnings.WarningMessageType messageType,             
            ref JobWarnings.WarningToleranceType toleranceType,             
            ref decimal toleranceAmount,             
            ref decimal tolerancePercent,             
            ref decimal toleranceNotToExceed)
        {
			bool result = false;
			using (Transaction transaction = connection.BeginTransaction())
			{
				result = VerifyOverBudget(transaction, ref messageType, ref toleranceType, ref toleranceAmount, ref tolerancePercent, ref toleranceNotToExceed);
				transaction.Commit();
			}
            return result;
        }

        //Returns true if over budget verification is set to Warning with Save Option or Mandatory
        private bool VerifyOverBudget(Transaction transaction, 
            ref JobWarnings.WarningMessageType messageType, 
            ref JobWarnings.WarningToleranceType toleranceType, 
            ref decimal toleranceAmount, 
            ref decimal tolerancePercent, 
            ref decimal toleranceNotToExceed)
        {

            // Out values are reset before the read, so callers get the neutral settings if
            // GetOverBudgetSetting doesn't change them.
            messageType = JobWarnings.WarningMessageType.NoMessage;
            toleranceType = JobWarnings.WarningToleranceType.NoWarning;
            toleranceAmount = 0;
            tolerancePercent = 0;
            toleranceNotToExceed = 0;

            ZalriRix.BusinessLogic.JobWarnings.GetOverBudgetSetting(transaction,
                ZalriRix.BusinessLogic.JobWarnings.TransactionType.JobCosting,
                ref messageType,
                ref toleranceType,
                ref toleranceAmount,
                ref tolerancePercent,
                ref toleranceNotToExceed);

            if (messageType == ZalriRix.BusinessLogic.JobWarnings.WarningMessageType.SingleWarning ||
                messageType == SMB.BusinessLogic.JobWarnings.WarningMessageType.NoSave)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds one JobCostLine per row from 1 to lastRow. Values are looked up by jobcst field
        /// name rather than by column index, and the numeric fields go through Str_Num_Val.
        /// </summary>
        private List<JobCostLine> GetJobCostCostLines(int lastRow)
        {
            var allJobCostRows = new List<JobCostLine>();
            for (int rowIndex = 1; rowIndex <= lastRow; rowIndex = rowIndex + 1)
            {
                var currentCostLine = new JobCostLine();
                currentCostLine.RowNumber = rowIndex;
                currentCostLine.WorkOrderNumber = GridManager.GetGridFieldValueOnRow("jobcst.wrkord", rowIndex, Grid1);
                currentCostLine.JobNumber = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("jobcst.jobnum", rowIndex, Grid1));
                currentCostLine.Description = GridManager.GetGridFieldValueOnRow("jobcst.dscrpt", rowIndex, Grid1);
                currentCostLine.PhaseNumber = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("jobcst.phsnum", rowIndex, Grid1));
                currentCostLine.CostCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("jobcst.cstcde", rowIndex, Grid1));
                currentCostLine.CostType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("jobcst.csttyp", rowIndex, Grid1));
                currentCostLine.CostAmount = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("jobcst.cstamt", rowIndex, Grid1));
                currentCostLine.Note = GridManager.GetGridFieldValueOnRow("jobcst.ntetxt", rowIndex, Grid1);
                allJobCostRows.Add(currentCostLine);
            }

            return allJobCostRows;
        }

		#region Initialize Labels & Controls

		/// <summary>
		/// These four methods put the designer-created controls into the array slots that the
		/// handlers index.
		/// </summary>
		private void InitializeLabel1()
		{
			Label1[10] = _Label1_10;
			Label1[13] = _Label1_13;
		}

		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeBtn_Gtx()
		{
			Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeBtn_View()
		{
			Btn_View[0] = _Btn_View_0;
		}
		#endregion

		/// <summary>
		/// Before the controls are built, the constructor registers itself as the default instance
		/// when DefInstance is creating it, or when this form type declares the entry point.
		/// EntryPoint is null for a library assembly, and any exception from that test is ignored.
		/// </summary>
		public JobCosts()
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
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch
					{
					}
				}
			}
            // The flag stays up only for the InitializeComponent call, which silences
            // JobCosts_Resize while layout runs.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;

			// The arrays can be filled only after InitializeComponent has created the controls
			// they point to.
			InitializeLabel1();
			InitializeMnu_Pop();
			InitializeBtn_Gtx();
			InitializeBtn_View();
		}

        /// <summary>
        /// Grid line snapshot used by BudgetIsVerified and JobCostBudgetVerification. Lines are
        /// grouped by JobNumber, PhaseNumber, CostCode and CostType, and RowNumber is used to mark
        /// rows processed and to report the warning row.
        /// </summary>
        public struct JobCostLine
        {
            public int RowNumber;
            public string WorkOrderNumber;
            public decimal JobNumber;
            public string Description;
            public decimal PhaseNumber;
            public decimal CostCode;
            public int CostType;
            public decimal CostAmount;
            public string Note;
        }

        #region

        /// <summary>
        /// Builds and lays out the controls and wires every event handler in this class. It also
        /// sets the grid's Tag to "jobcst", 31 columns, 21 rows and a MaxRows of 5000, and the
        /// HelpContextID that Mnu_Context_Click passes to the help viewer.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat CopyTextWidthStringFormat = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_View_0 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_DrillDwn = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Verify = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SetOverBudgetWarning = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_WIPVerify = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Allocation = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Allocate = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PhsAllocate = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.lbl_CostTotal = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lbl_LgrTotal = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label1_10 = new System.Windows.Forms.Label();
			this._Label1_13 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.MainMenu1.SuspendLayout();
			this.Frame2.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.pnlOptionButtons.SuspendLayout();
			this.SuspendLayout();
			this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(303, 108);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 10;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			this._Btn_View_0.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_0.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_0.Name = "_Btn_View_0";
			this._Btn_View_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_0.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_0.TabIndex = 9;
			this._Btn_View_0.TabStop = false;
			this._Btn_View_0.Text = "Drill Down";
			this.ToolTip1.SetToolTip(this._Btn_View_0, "Display the selected record");
			this._Btn_View_0.UseVisualStyleBackColor = true;
			this._Btn_View_0.Click += new System.EventHandler(this.Btn_View_Click);
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Options,
            this.Mnu_Allocation,
            this.Mnu_Help,
            this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(624, 24);
			this.MainMenu1.TabIndex = 12;
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Save,
            this.toolStripSeparator1,
            this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
			this.Mnu_Save.Size = new System.Drawing.Size(138, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(138, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_DrillDwn,
            this.Mnu_OptSep,
            this.Mnu_Verify,
            this.Mnu_SetOverBudgetWarning,
            this.Mnu_OptSep2,
            this.Mnu_WIPVerify});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			this.Mnu_DrillDwn.Name = "Mnu_DrillDwn";
			this.Mnu_DrillDwn.Size = new System.Drawing.Size(207, 22);
			this.Mnu_DrillDwn.Text = "&Drill Down";
			this.Mnu_DrillDwn.Click += new System.EventHandler(this.Mnu_DrillDwn_Click);
			this.Mnu_OptSep.Name = "Mnu_OptSep";
			this.Mnu_OptSep.Size = new System.Drawing.Size(204, 6);
			this.Mnu_Verify.Name = "Mnu_Verify";
			this.Mnu_Verify.Size = new System.Drawing.Size(207, 22);
			this.Mnu_Verify.Text = "Budget &Verification";
			this.Mnu_Verify.Click += new System.EventHandler(this.Mnu_Verify_Click);
            this.Mnu_SetOverBudgetWarning.Name = "Mnu_SetOverBudgetWarning";
            this.Mnu_SetOverBudgetWarning.Size = new System.Drawing.Size(207, 22);
            this.Mnu_SetOverBudgetWarning.Text = "Set Over Budget &Warning";
            this.Mnu_SetOverBudgetWarning.Click += new System.EventHandler(this.Mnu_SetOverBudgetWarning_Click);
			this.Mnu_OptSep2.Name = "Mnu_OptSep2";
			this.Mnu_OptSep2.Size = new System.Drawing.Size(204, 6);
			this.Mnu_WIPVerify.Name = "Mnu_WIPVerify";
			this.Mnu_WIPVerify.Size = new System.Drawing.Size(207, 22);
			this.Mnu_WIPVerify.Text = "&WIP Verification";
			this.Mnu_WIPVerify.Click += new System.EventHandler(this.Mnu_WIPVerify_Click);
			this.Mnu_Allocation.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Allocation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Allocate,
            this.Mnu_PhsAllocate});
			this.Mnu_Allocation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Allocation.Name = "Mnu_Allocation";
			this.Mnu_Allocation.Size = new System.Drawing.Size(73, 20);
			this.Mnu_Allocation.Text = "&Allocation";
			this.Mnu_Allocate.Name = "Mnu_Allocate";
			this.Mnu_Allocate.Size = new System.Drawing.Size(151, 22);
			this.Mnu_Allocate.Text = "&Job Pick List";
			this.Mnu_Allocate.Click += new System.EventHandler(this.Mnu_Allocate_Click);
			this.Mnu_PhsAllocate.Name = "Mnu_PhsAllocate";
			this.Mnu_PhsAllocate.Size = new System.Drawing.Size(151, 22);
			this.Mnu_PhsAllocate.Text = "&Phase Pick List";
			this.Mnu_PhsAllocate.Click += new System.EventHandler(this.Mnu_PhsAllocate_Click);
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
			this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
			this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_PopUp.Name = "Mnu_PopUp";
			this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
			this.Mnu_PopUp.Text = "Mnu_PopUp";
			this.Mnu_PopUp.Visible = false;
			this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
			this._Mnu_Pop_0.Size = new System.Drawing.Size(205, 22);
			this._Mnu_Pop_0.Text = "Display Window Lookup ";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
			this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
			this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text2.DataChanged = true;
			this.Text2.DataField = "";
			this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HasSecurity = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = false;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(108, 108);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(189, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 11;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
			this.Frame2.Controls.Add(this.lbl_CostTotal);
			this.Frame2.Controls.Add(this.lbl_LgrTotal);
			this.Frame2.Controls.Add(this._Label1_10);
			this.Frame2.Controls.Add(this._Label1_13);
			this.Frame2.CurrentX = 0;
			this.Frame2.CurrentY = 0;
            this.Frame2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame2.DataField = "";
			this.Frame2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Frame2.DrawMode = 0;
			this.Frame2.DrawStyle = 0;
			this.Frame2.DrawWidth = 1;
			this.Frame2.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.FillStyle = 0;
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.Location = new System.Drawing.Point(0, 222);
			this.Frame2.MouseIcon = null;
			this.Frame2.Name = "Frame2";
			this.Frame2.PaintBackground = true;
			this.Frame2.Redraw = true;
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(624, 30);
			this.Frame2.TabIndex = 2;
			this.Frame2.Text = "Frame2";
			CopyTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			CopyTextWidthStringFormat.FormatFlags = (System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
                        | System.Drawing.StringFormatFlags.NoClip;
			CopyTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			CopyTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			CopyTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this.Frame2.TextWidthStringFormat = CopyTextWidthStringFormat;
			this.lbl_CostTotal.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lbl_CostTotal.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_CostTotal.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.lbl_CostTotal.DataChanged = true;
			this.lbl_CostTotal.DataField = "mscfld.jccost";
			this.lbl_CostTotal.Enabled = false;
			this.lbl_CostTotal.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_CostTotal.HasChangeHistory = false;
			this.lbl_CostTotal.HasSecurity = false;
			this.lbl_CostTotal.HideCaret = false;
			this.lbl_CostTotal.IsGridTextBox = false;
			this.lbl_CostTotal.KillF7Default = false;
			this.lbl_CostTotal.Location = new System.Drawing.Point(513, 0);
			this.lbl_CostTotal.MaxLength = 0;
			this.lbl_CostTotal.Name = "lbl_CostTotal";
			this.lbl_CostTotal.ReadOnly = true;
			this.lbl_CostTotal.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_CostTotal.SelectTextOnEnter = true;
			this.lbl_CostTotal.Size = new System.Drawing.Size(100, 23);
			this.lbl_CostTotal.SuppressMessages = false;
			this.lbl_CostTotal.SuppressSelectOnFocus = false;
			this.lbl_CostTotal.TabIndex = 36;
			this.lbl_CostTotal.TabStop = false;
			this.lbl_CostTotal.Tag = "ND";
			this.lbl_CostTotal.Text = "Cost Total";
			this.lbl_CostTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_CostTotal.UnderlineColor = System.Drawing.Color.Red;
			this.lbl_LgrTotal.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lbl_LgrTotal.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_LgrTotal.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.lbl_LgrTotal.DataChanged = true;
			this.lbl_LgrTotal.DataField = "mscfld.jclegr";
			this.lbl_LgrTotal.Enabled = false;
			this.lbl_LgrTotal.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_LgrTotal.HasChangeHistory = false;
			this.lbl_LgrTotal.HasSecurity = false;
			this.lbl_LgrTotal.HideCaret = false;
			this.lbl_LgrTotal.IsGridTextBox = false;
			this.lbl_LgrTotal.KillF7Default = false;
			this.lbl_LgrTotal.Location = new System.Drawing.Point(271, 0);
			this.lbl_LgrTotal.MaxLength = 0;
			this.lbl_LgrTotal.Name = "lbl_LgrTotal";
			this.lbl_LgrTotal.ReadOnly = true;
			this.lbl_LgrTotal.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_LgrTotal.SelectTextOnEnter = true;
			this.lbl_LgrTotal.Size = new System.Drawing.Size(100, 23);
			this.lbl_LgrTotal.SuppressMessages = false;
			this.lbl_LgrTotal.SuppressSelectOnFocus = false;
			this.lbl_LgrTotal.TabIndex = 35;
			this.lbl_LgrTotal.TabStop = false;
			this.lbl_LgrTotal.Tag = "ND";
			this.lbl_LgrTotal.Text = "Ledger Total";
			this.lbl_LgrTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_LgrTotal.UnderlineColor = System.Drawing.Color.Red;
			this._Label1_10.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_10.Location = new System.Drawing.Point(418, 3);
			this._Label1_10.Name = "_Label1_10";
			this._Label1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_10.Size = new System.Drawing.Size(94, 15);
			this._Label1_10.TabIndex = 4;
			this._Label1_10.Text = "Job Cost Total";
			this._Label1_10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_13.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._Label1_13.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_13.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_13.Location = new System.Drawing.Point(174, 3);
			this._Label1_13.Name = "_Label1_13";
			this._Label1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_13.Size = new System.Drawing.Size(95, 15);
			this._Label1_13.TabIndex = 3;
			this._Label1_13.Text = "Ledger Total";
			this._Label1_13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 280);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(624, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(553, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = ((ZalriRix.MasterBuilder.UIManagement.MBGrid.GridAlignment)(0));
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
			this.Grid1.CellPictureAlignment = ((ZalriRix.MasterBuilder.UIManagement.MBGrid.CellPictureAlignmentType)(0));
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 31;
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
			this.Grid1.KeepLineGuidsWithRowContent = false;
			this.Grid1.KillHighlight = false;
			this.Grid1.LeftCol = 1;
			this.Grid1.Location = new System.Drawing.Point(0, 60);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
			this.Grid1.PictureType = ((ZalriRix.MasterBuilder.UIManagement.MBGrid.GridPictureType)(0));
			this.Grid1.Quicklist = false;
			this.Grid1.Redraw = true;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(624, 156);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 0;
			this.Grid1.Tag = "jobcst";
			this.Grid1.TextDefault = "";
			this.Grid1.TextDisplay = true;
			this.Grid1.TextOffset = 0;
			this.Grid1.TopRow = 1;
			this.Grid1.UserTag1 = "";
			this.Grid1.WordWrap = false;
			this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
			this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
			this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
			this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
			this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
			this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
			this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
			this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
			this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
			this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Btn_View_0);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 252);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(624, 28);
			this.pnlOptionButtons.TabIndex = 55;
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(624, 27);
            this.mbToolBar1.TabIndex = 56;
            this.mbToolBar1.TabStop = false;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(624, 302);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.Frame2);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this.StatusBar1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 6012;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(32, 113);
			this.MinimumSize = new System.Drawing.Size(475, 270);
			this.Name = "JobCosts";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Job Costs";
			this.Activated += new System.EventHandler(this.JobCosts_Activated);
			this.Closed += new System.EventHandler(this.JobCosts_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JobCosts_FormClosing);
			this.Load += new System.EventHandler(this.JobCosts_Load);
			this.Shown += new System.EventHandler(this.JobCosts_Shown);
			this.VisibleChanged += new System.EventHandler(this.JobCosts_VisibleChanged);
			this.Resize += new System.EventHandler(this.JobCosts_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame2.ResumeLayout(false);
			this.Frame2.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlOptionButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
