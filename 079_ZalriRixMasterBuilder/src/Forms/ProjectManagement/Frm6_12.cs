/*
 * Job-centred work-center window. The user picks a job in the Job# box. The form then shows three
 * things for that job: a tree of menu commands, a hot-list grid of the job's records filtered by
 * Combo2, and a dashboard of client contact details with contract, budget and cost totals. Load
 * restores the user's last job and splitter position from msctbl rows keyed by user name. Shown
 * then calls Dsp_Rcd, which rebuilds the tree, the dashboard and the hot list in that order, and
 * Closed writes both values back. mcurJobNumber is the shared state that every query and launched
 * form reads, and 0 means no job is selected. A double-clicked tree node, or Enter on the tree,
 * goes through treJobMenu_DblClick to Run_Mnu, which hands the job to another form through
 * GlobalConstants fields or that form's text boxes and then refreshes the dashboard.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;

#endregion

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{

	/// <summary>
	/// The window is built by InitializeComponent, fitted to the current job in frmJobDesktop_Load
	/// and Dsp_Rcd, and driven by the tree, grid, filter combo, Job# box, toolbar and menus. The
	/// DefInstance property keeps a single shared copy.
	/// </summary>
	internal class Frm6_12 : VbxForm
	{
#region fields
		/// <summary>
		/// Record number of the job being shown; 0 means no job. Every SQL filter, dashboard total
		/// and launched form in this class reads it, Text1_Leave changes it, and Closed saves it
		/// for the user when it is above zero.
		/// </summary>
		public decimal mcurJobNumber;

		/// <summary>
		/// Parallel arrays filled by LoadTree, one slot per menu row starting at index 1. ClsInd
		/// holds the tree depth (0, 1, or 2 and above), ClsKey holds the "m1-m2-m3" key and ClsDsc
		/// holds the node text.
		/// </summary>
		private int[] ClsInd = new int[] { };
		private string[] ClsKey = new string[] { };
		private string[] ClsDsc = new string[] { };
		private string[] ClsTag = new string[] { };
		/// <summary>
		/// Set to "mscfld" in Load and passed to FormManager.Frm_Frm_Lod.
		/// </summary>
		private string ThsFle = string.Empty;
		/// <summary>
		/// Full caption before it is shortened to fit the window; GetDynamicWindowTitle always
		/// starts from this text, so a shortened title never gets shortened again.
		/// </summary>
		private String formBasicCaption = string.Empty;
		/// <summary>
		/// Set during Load and cleared on the first Activated event, which is where a close
		/// requested through mblnKillForm is carried out.
		/// </summary>
		private bool mblnFormLoading;
		private bool mblnKillForm;
		/// <summary>
		/// Change counter passed by ref into the FormManager text-box and lookup helpers.
		/// </summary>
		private int Changes;
		/// <summary>
		/// -1 while the mouse is over a lookup or shortcut button, 0 otherwise; Text1_Leave skips
		/// its lost-focus work when it finds -1.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// True only while InitializeComponent runs, so the designer-time Resize events leave the
		/// caption alone.
		/// </summary>
		private bool isInitializingComponent;
		private static Frm6_12 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Control arrays built by the Initialize* methods after InitializeComponent; a handler
		/// finds its control by the sender's position in one array and uses the same index in
		/// Text1.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new MasterBuilder.CodePort.Controls.VbxTextBox[2];
		public MasterBuilder.CodePort.Controls.VbxTextBox[] lblClient = new MasterBuilder.CodePort.Controls.VbxTextBox[6];

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public VbxComboBox Combo2;
		public System.Windows.Forms.Button cmdDrillDown;
		public System.Windows.Forms.Label Label15;
		private VbxTextBox _Text1_1;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private System.Windows.Forms.Button _Btn_Sht_0;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		public System.Windows.Forms.TreeView treJobMenu;
		private VbxPanel vbxPanel1;
		public System.Windows.Forms.Button cmdCustomizeMenu;
		public VbxPanel picDashboard;
		public VbxTextBox _lblClient_5;
		public VbxTextBox _lblClient_2;
		public VbxTextBox _lblClient_4;
		public VbxTextBox _lblClient_1;
		public VbxTextBox _lblClient_3;
		public VbxTextBox _lblClient_0;
		public VbxTextBox lblPrcntBudget;
		public VbxTextBox lblCostsToDate;
		public VbxTextBox lblTotBudget;
		public VbxTextBox lblTotContract;
		public VbxTextBox lblChngBudget;
		public VbxTextBox lblApprvdChanges;
		public VbxTextBox lblBudget;
		public VbxTextBox lblContract;
		public System.Windows.Forms.Label Label9;
		public System.Windows.Forms.Label Label8;
		public System.Windows.Forms.Label Label7;
		public System.Windows.Forms.Label Label6;
		public System.Windows.Forms.Label Label5;
		public System.Windows.Forms.Label Label14;
		public System.Windows.Forms.Label Label13;
		public System.Windows.Forms.Label Label12;
		public System.Windows.Forms.Label Label11;
		public System.Windows.Forms.Label Label10;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.Label Label4;
		public System.Windows.Forms.Label Label3;
		public System.Windows.Forms.Label Label1;
		public MBGrid Grid1;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		private System.Windows.Forms.ToolStripMenuItem Mnu_RefreshGrid;
		private System.Windows.Forms.Button btnGtx;
		private VbxTextBox Text2;
#endregion

#region constants
		private const int DASHBOARDHEIGHT = 3105;
		private const int MENUGRIDTOP = 450;
		private const int DRAGHANDLEWIDTH = 100;
		private const int MENULEFT = 100;
		/// <summary>
		/// Scaled by GlobalConstants.dpiFactor in splitContainer1_SplitterMoved to set the Job# box
		/// width: at factor 1.0 and splitter distance 270, the box is 270 - 80 = 190 wide.
		/// </summary>
		private const int TABLECTRLSOFFSETRIGHT = 80;
		private const int CUSTOMBTNLEFT = 100;
		private const int MENUOFFSETBOTTOM = 100;
		private const int BUTTONHEIGHT = 375;
		private const int GRIDOFFSETRIGHT = 100;
		private const int BOTTOMGUTTER = 100;
		private const int GRIDDASHBOARDGUTTER = 100;
#endregion

#region code
		private void ConfigureToolBar()
		{
			// Keeps only the print button, then places the refresh button before it, so the
			// toolbar shows Refresh Grid followed by Print.
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnPrint" });
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshGrid, "btnPrint",
				MBToolBar.InsertRelation.InsertBefore, true);

			// Every ToolStripButton on the bar, whatever it is, gets the same handler;
			// Btn_Cmd_Click then tells them apart by Name.
			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
				}
			}
		}

		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			// Tab-advance helper runs before the command so the active field is moved on first.
			FormManager.Frm_Nxt_Tab(this);

			// Cast the sender object to a ToolStripButton object and get the name property of the button
			switch (((ToolStripButton)eventSender).Name)
			{
				case "btnPrint":
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
				case "btnRefreshGrid":
					Mnu_RefreshGrid_Click(Mnu_RefreshGrid, eventArgs);
					break;
			}
		}

		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			// The clicked button's index in Btn_Sht selects the Text1 box with the same index,
			// which FormManager then handles.
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(this.Btn_Sht, eventSender)]);
		}

		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			// Marks focus as moving to a button so the Text1_Leave that follows skips its
			// lost-focus handling.
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			// Pointer left the button, so normal lost-focus handling applies again.
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			// Same index pairing as Btn_Sht_Click; the lookup helper can change Changes through
			// the ref argument.
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(this.Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void cmdCustomizeMenu_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Shows the menu customization form in mode 1, then reloads the tree so that any
			// per-user jobmnu rows it saved become the tree's source.
			FormManager.Frm_Shw_Frm(CustomizeProjectWorkCenterMenu.DefInstance, 1);

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				LoadTree(connection);
			}
		}

		private void cmdDrillDown_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Opens the record under the grid's current row, then re-reads the dashboard totals
			// from the database and returns focus to the grid.
			GridManager.HotListDrillDown(Grid1);
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				LoadDashboard(connection);
			}

			FormManager.Frm_Set_Fcs(Grid1);
		}

		private void Combo2_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Rebuilds the hot list using the item data of the newly chosen filter. Dsp_Rcd also
			// lands here when it sets SelectedIndex to 0.
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				LoadHotList(connection);
			}
		}

		private void frmJobDesktop_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Load only records whether the form must close; the close itself happens here, on the
			// first activation after Load.
			if (mblnFormLoading)
			{
				mblnFormLoading = false;
				if (mblnKillForm)
				{
					Close();
				}
			}
			// When the split container holds focus, the grid inside it is the real focus target,
			// so the check looks one level down; either way the grid's got-focus handling is run
			// again.
			Control currentControl = this.ActiveControl;
			if (currentControl is SplitContainer)
			{
				Control activeControl = ((SplitContainer)currentControl).ActiveControl;
				if (activeControl is MBGrid)
				{
					GridManager.Grd_Gfc((MBGrid)activeControl);
				}
			}
			else if (currentControl is MBGrid)
			{
				GridManager.Grd_Gfc((MBGrid)currentControl);
			}
		}

		private void frmJobDesktop_Deactivate(Object sender, EventArgs e)
		{
			// Leaving the form is treated as the grid losing focus, with Text2 and btnGtx passed
			// to the helper.
			Grid1_Leave(sender, e);
		}

		private decimal GetLastJobNumber()
		{
			decimal recordNumber = default(decimal);
			string errorMessage = string.Empty;

			// Highest job record number first, and ReadData's " top 1 " argument limits the read
			// to one row; an empty actrec table returns 0.
			string sqlQuery = "Select recnum from actrec Order By recnum desc";
			RowData rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sqlQuery, false, out errorMessage, " top 1 ");
			List<string> fieldData = rowData.GetFieldData();

			if (fieldData.Count > 0)
			{
				recordNumber = MBString.Str_Num_Val(fieldData[0]);
			}
			return recordNumber;
		}

		private void frmJobDesktop_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int keyCodeChar = eventArgs.KeyChar;

			// Escape (27) closes the form; zeroing the character then marks the key handled so
			// nothing else processes it.
			if (keyCodeChar == 27)
			{
				keyCodeChar = 0;
				Close();
			}

			if (keyCodeChar == 0)
			{
				eventArgs.Handled = true;
			}
			// The possibly zeroed character is written back to the event.
			eventArgs.KeyChar = Convert.ToChar(keyCodeChar);
		}

		/// <summary>
		/// Builds the hot-list filter, restores the user's last job (or offers to create the first
		/// one), sets up the grid, layout and menus, and restores the splitter position. The
		/// job-dependent data is shown later by Dsp_Rcd in the Shown handler.
		/// </summary>
		private void frmJobDesktop_Load(Object eventSender, EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int i = 0;

				// Cleared by frmJobDesktop_Activated; every early return below relies on it to
				// close the form.
				mblnFormLoading = true;

				//if Document Management turned on, add Document Management fields to Hotlist drop-down
				if (GateKeeper.Is_Document_Control_Available())
				{
					Combo2.Items.Insert(i, "All Records");
					Combo2.SetItemData(i, 0);
					i++;
					Combo2.Items.Insert(i, "Change Orders");
					Combo2.SetItemData(i, 1);
					i++;
					Combo2.Items.Insert(i, "Correspondence");
					Combo2.SetItemData(i, 2);
					i++;
					Combo2.Items.Insert(i, "Daily Field Reports");
					Combo2.SetItemData(i, 3);
					i++;
					Combo2.Items.Insert(i, "Loan Draw Requests");
					Combo2.SetItemData(i, 4);
					i++;
					Combo2.Items.Insert(i, "Payable Invoices");
					Combo2.SetItemData(i, 5);
					i++;
					Combo2.Items.Insert(i, "Plan Records");
					Combo2.SetItemData(i, 6);
					i++;
					Combo2.Items.Insert(i, "Progress Billings");
					Combo2.SetItemData(i, 7);
					i++;
					Combo2.Items.Insert(i, "Proposals");
					Combo2.SetItemData(i, 8);
					i++;
					Combo2.Items.Insert(i, "Punch Lists");
					Combo2.SetItemData(i, 9);
					i++;
					Combo2.Items.Insert(i, "Purchase Orders");
					Combo2.SetItemData(i, 10);
					i++;
					Combo2.Items.Insert(i, "Receivable Invoices");
					Combo2.SetItemData(i, 11);
					i++;
					Combo2.Items.Insert(i, "Recurring A/P Invoices");
					Combo2.SetItemData(i, 12);
					i++;
					Combo2.Items.Insert(i, "Recurring A/R Invoices");
					Combo2.SetItemData(i, 13);
					i++;
					Combo2.Items.Insert(i, "Requests for Information");
					Combo2.SetItemData(i, 14);
					i++;
					Combo2.Items.Insert(i, "Requests for Proposal");
					Combo2.SetItemData(i, 15);
					i++;
					Combo2.Items.Insert(i, "Subcontracts");
					Combo2.SetItemData(i, 16);
					i++;
					Combo2.Items.Insert(i, "Submittals");
					Combo2.SetItemData(i, 17);
					i++;
					Combo2.Items.Insert(i, "Transmittals");
					Combo2.SetItemData(i, 18);
					i++;
					Combo2.Items.Insert(i, "Unitary Billings");
					Combo2.SetItemData(i, 19);
					i++;
					Combo2.Items.Insert(i, "Unitary Proposals");
					Combo2.SetItemData(i, 20);
					i++;
				}
				else
				{
					Combo2.Items.Insert(i, "All Records");
					Combo2.SetItemData(i, 0);
					i++;
					Combo2.Items.Insert(i, "Change Orders");
					Combo2.SetItemData(i, 1);
					i++;
					Combo2.Items.Insert(i, "Loan Draw Requests");
					Combo2.SetItemData(i, 4);
					i++;
					Combo2.Items.Insert(i, "Payable Invoices");
					Combo2.SetItemData(i, 5);
					i++;
					Combo2.Items.Insert(i, "Progress Billings");
					Combo2.SetItemData(i, 7);
					i++;
					Combo2.Items.Insert(i, "Proposals");
					Combo2.SetItemData(i, 8);
					i++;
					Combo2.Items.Insert(i, "Purchase Orders");
					Combo2.SetItemData(i, 10);
					i++;
					Combo2.Items.Insert(i, "Receivable Invoices");
					Combo2.SetItemData(i, 11);
					i++;
					Combo2.Items.Insert(i, "Recurring A/P Invoices");
					Combo2.SetItemData(i, 12);
					i++;
					Combo2.Items.Insert(i, "Recurring A/R Invoices");
					Combo2.SetItemData(i, 13);
					i++;
					Combo2.Items.Insert(i, "Subcontracts");
					Combo2.SetItemData(i, 16);
					i++;
					Combo2.Items.Insert(i, "Unitary Billings");
					Combo2.SetItemData(i, 19);
					i++;
					Combo2.Items.Insert(i, "Unitary Proposals");
					Combo2.SetItemData(i, 20);
					i++;

				}

				// Per-user settings key: prefix plus user name, padded to 150 and upper-cased,
				// matching the dtalin column of msctbl; Closed writes the job number back under
				// the same key.
				string theKey = (MBString.Str_Pad_Wrd("JOBDSKJBNM" + GlobalConstants.CurUsr, 150, false)).ToUpper();

				string fieldValueString = MiddleMan.GetField(connection, "msctbl", "dtalin", theKey, "dtanme");

				// A blank value means nothing has been saved for this user yet.
				if (fieldValueString.Trim().Length > 0) //retrieve the Job number from database for this user
				{
					mcurJobNumber = MBString.Str_Num_Val(fieldValueString);
					// The saved job may have been deleted since. It is then dropped, and if no
					// jobs exist at all the user is offered the chance to create one.
					if (!MiddleMan.RecordExists(connection, "actrec", mcurJobNumber.ToString(), "recnum"))
					{
						mcurJobNumber = 0;
						if ((Data.DBFunctions.Dbs_Rcd_Cnt(connection, "actrec") == 0))
						{
							// A refusal, or a creation that leaves no job, sets mblnKillForm and
							// skips all remaining setup; Activated then closes the form.
							if (!CreateNewJobCheck(connection))
							{
								mblnKillForm = true;
								return;
							}
						}
					}
					else
					{
						//this record found, check to see if the user has a "LIMITED" record safety setting and if so, also check the user has rights to this record
						if (GlobalConstants.UserSubjectToJobLevelSecurity && !JobSecurity.HasAccessToJobRecord(mcurJobNumber))
						{
							// With job-level security on, a saved job the user may not open is
							// dropped the same way. The form then stays open with job 0, and
							// Dsp_Rcd shows it with no job.
							mcurJobNumber = 0; //bad record, default to be populated later
						}

					}
				}
				else //no job number found for this user, check for any existing jobs
				{
					mcurJobNumber = 0;
					// No saved job: the create prompt appears only when actrec is completely
					// empty; otherwise the form opens with job 0.
					if ((Data.DBFunctions.Dbs_Rcd_Cnt(connection, "actrec") == 0))
					{
						if (!CreateNewJobCheck(connection))
						{
							mblnKillForm = true;
							return;
						}
					}
				}

				this.Text = "6-12 Project Work Center for Job " + GetJobString(connection);

				// Comma list of table.field names for the grid's columns, in column order.
				Grid1.Tag =
					"mscfld.rec619,mscfld.trn619,mscfld.dsc619,mscfld.dte619,mscfld.jbg619,mscfld.tbl619";
				ThsFle = "mscfld";
				// Stored before any title shortening so Resize and Shown can refit the full
				// caption.
				formBasicCaption = this.Text;
				ConfigureToolBar();
				FormManager.Frm_Frm_Lod(ref Changes, this.ThsFle, this);
				// The dashboard side can never get narrower than the dashboard; the menu side
				// keeps 30% of the container width, e.g. 787 * 0.3 = 236.
				splitContainer1.Panel2MinSize = picDashboard.Width;
				splitContainer1.Panel1MinSize = (int)(splitContainer1.Width * 0.3);
				// Fills the space down to the status bar, less 2 pixels scaled for DPI; the tree
				// then stops 6 scaled pixels above the customize-button panel.
				splitContainer1.Height = StatusBar1.Top - splitContainer1.Top - (int) (2d * GlobalConstants.dpiFactor);
				treJobMenu.Height = vbxPanel1.Top - treJobMenu.Top - (int) (6d * GlobalConstants.dpiFactor);

				// Second per-user key, for the saved splitter position; a missing value converts
				// to 0.
				theKey = (MBString.Str_Pad_Wrd("JOBDSKSPLT" + GlobalConstants.CurUsr, 150, false)).ToUpper();
				int cachedSplitContainerSplitterDistance = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "msctbl", "dtalin", theKey, "dtanme"));
				// A saved distance is used only if it is larger than the menu side's minimum;
				// otherwise the default 270 is scaled by dpiFactor, e.g. 405 at factor 1.5.
				if (cachedSplitContainerSplitterDistance > splitContainer1.Panel1MinSize)
				{
					splitContainer1.SplitterDistance = cachedSplitContainerSplitterDistance;
				}
				else
				{
					splitContainer1.SplitterDistance = (int)(270d * GlobalConstants.dpiFactor);
				}

				// Columns 5 and 6 are hidden by zero width, and the grid's view record (UserTag1)
				// is updated to match.
				Grid1.set_ColWidth(5, 0);
				Grid1.set_ColWidth(6, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "5", "-1");
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "6", "-1");

				// Hooks the F7 option-security handler into the menu dropdowns; Closed removes it
				// with RemoveMenuItemHandlers.
				foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
				{
					AddMenuItemHandlers(menuItem);
				}
				Grid1.Redraw = true;

				WindowState =
					FormManager.GetDefaultWindowState(this); //determine if the form should be maximized on initialization
			}
		}

		/// <summary>
		/// Returns true only when the user agrees to create a job and a job exists afterwards; any
		/// other outcome returns false and the caller closes the form. As a side effect,
		/// mcurJobNumber is set to the newest job.
		/// </summary>
		private bool CreateNewJobCheck(NorveTor.SQL.Connection connection)
		{
			bool alowUsrToTkeAcinNtAvbl = false;

			alowUsrToTkeAcinNtAvbl = true;

			// ~x is 0 only when x is -1, so any result other than -1 from the group check counts
			// as no access, and the user only gets a notice.
			if (~Data.DBFunctions.Dbs_Vfy_Grp(connection, 3, 5, 0, true) !=
			    0) //determine if the user has access to actrec, report error if not
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("No jobs have been created yet.");
				return false;
			}

			// Result 6 is the yes answer, as the comment below marks.
			int newJobRes = ZalriRix.Messaging.MBMessageBox.mbMsgBox(
				"No jobs have been created yet." + "\n\n" + "Do you want to create one now?", 4);
			if (newJobRes == 6) //YES
			{
				FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_5.DefInstance, 1);
				// The newest record number is taken as the job just created; 0 means the entry
				// form closed without adding one.
				mcurJobNumber = GetLastJobNumber();
				if (mcurJobNumber == Decimal.Zero)
				{
					alowUsrToTkeAcinNtAvbl = false; //new job not created to close this form
				}
			}
			else //indicate this form should close
			{
				alowUsrToTkeAcinNtAvbl = false;
			}
			return alowUsrToTkeAcinNtAvbl;
		}



		/// <summary>
		/// Rebuilds the job menu tree. The user's own jobmnu rows are used if any exist, otherwise
		/// the standard MnuDat rows flagged for the job menu. Rows are turned into depth, key and
		/// text in the Cls arrays, then added as nodes under the most recent parent of the level
		/// above. The first node is selected and focused at the end.
		/// </summary>
		public void LoadTree(NorveTor.SQL.Connection connection)
		{
			string NdeNmeAll = string.Empty;
			string NdeNmeWhr = string.Empty;
			string MnNdeSQL = string.Empty;
			int ClsIdx = 0;
			string[] CurRow = null;
			string Mn1 = string.Empty;
			string Mn2 = string.Empty;
			string Mn3 = string.Empty;
			bool UsrMnu = false;

			// The tree is hidden while it is rebuilt and shown again once all nodes are added.
			treJobMenu.Visible = false;
			treJobMenu.Nodes.Clear();

			// Per-user menus exist when jobmnu has a row for the user name padded to 128.
			if (MiddleMan.RecordExists(connection, "jobmnu", MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128, false), "userid"))
			{
				UsrMnu = true;
				NdeNmeAll = "Menu_1,Menu_2,Menu_3,MnuDsc";
				NdeNmeWhr =
					" WHERE userid = '" + MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128, false).Replace("'", "''") + " '";
				MnNdeSQL =
					"SELECT " + NdeNmeAll + " FROM jobmnu " + NdeNmeWhr + " ORDER BY jobmnu.menu_1, jobmnu.menu_2, jobmnu.menu_3";
			}
			else
			{
				NdeNmeAll = "Menu_1,Menu_2,Menu_3,MnuDsc,MnuTyp,Jobind,Jobttl,CanDsc";
				NdeNmeWhr = " WHERE JobMnu = 1";
				MnNdeSQL =
					"Select " + NdeNmeAll + " From MnuDat" + NdeNmeWhr + " Order By mnudat.menu_1,mnudat.menu_2,mnudat.menu_3";
			}

			RowData results = MiddleMan_Extensions.ReadData(connection, MnNdeSQL);
			List<string> resultRows = results.GetFieldData();

			bool isEquipmentAvailable = GateKeeper.Is_Equipment_Available();

			foreach (string recordRow in resultRows)
			{
				// Field values start at index 1, in SELECT column order: [1] to [3] are Menu_1 to
				// Menu_3 and [4] is MnuDsc; the standard menu adds [5] MnuTyp, [6] Jobind, [7]
				// Jobttl and [8] CanDsc.
				CurRow = MBString.ConvertToStringArray(recordRow);
				int securityLevelMenu1Id = (int)MBString.Str_Num_Val(CurRow[1]);
				// Rows under top-level menu 8 are left out when the equipment feature is not
				// available.
				if (!isEquipmentAvailable && securityLevelMenu1Id == 8)
				{
					continue;
				}

				// Slot 0 of each Cls array is never filled; the first row goes to index 1.
				ClsIdx = ClsIdx + 1;
				Array.Resize<int>(ref ClsInd, ClsIdx + 1);
				Array.Resize<string>(ref ClsKey, ClsIdx + 1);
				Array.Resize<string>(ref ClsDsc, ClsIdx + 1);

				if (!UsrMnu)
				{
					// A non-blank Jobttl is the node text; otherwise the text comes from the
					// user-defined or localized lookup on MnuDsc and CanDsc.
					if (CurRow[7].Trim().Length > 0)
					{
						ClsDsc[ClsIdx] = CurRow[7];
					}
					else
					{
						ClsDsc[ClsIdx] =
							Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(CurRow[4], "", CurRow[8]);
					}

					//tree node to indent on
					ClsInd[ClsIdx] = (int)MBString.Str_Num_Val(CurRow[6]);
				}
				else
				{
					ClsDsc[ClsIdx] = CurRow[4];
					// The user menu derives depth from which parts are zero: 6-0-0 gives 0, 6-4-0
					// gives 1, and 6-4-1 gives 2.
					if (MBString.Str_Num_Val(CurRow[2]) == decimal.Zero)
					{
						ClsInd[ClsIdx] = 0;
					}
					else if (MBString.Str_Num_Val(CurRow[3]) == decimal.Zero)
					{
						ClsInd[ClsIdx] = 1;
					}
					else
					{
						ClsInd[ClsIdx] = 2;
					}
				}


				//this is a key made up of all mn1-mn2-mn3 to automatically identify it for usage - identifies specific records
				ClsKey[ClsIdx] = MBString.Str_Num_Val(CurRow[1]).ToString() + "-" +
				                 MBString.Str_Num_Val(CurRow[2]).ToString() + "-" +
				                 MBString.Str_Num_Val(CurRow[3]).ToString();

				//add padding to the descrption for identification to the user (eg. 10-2-3) at the end to text
				if (!UsrMnu)
				{
					// The suffix tests the raw strings for blankness, not for zero. A row 6,4,1
					// gets " (6-4-1)", a row with only Menu_1 and Menu_2 gets " (6-4)", and one
					// with only Menu_1 gets " (6)".
					if (CurRow[3] != "")
					{
						ClsDsc[ClsIdx] = ClsDsc[ClsIdx] + " (" + ClsKey[ClsIdx] + ")";
					}
					else if (CurRow[2] != "")
					{
						ClsDsc[ClsIdx] = ClsDsc[ClsIdx] + " (" + MBString.Str_Num_Val(CurRow[1]).ToString() + "-" +
						                 MBString.Str_Num_Val(CurRow[2]).ToString() + ")";
					}

					else
					{
						ClsDsc[ClsIdx] = ClsDsc[ClsIdx] + " (" + MBString.Str_Num_Val(CurRow[1]).ToString() + ")";
					}
				}
			}

			// Relies on the ORDER BY placing each parent row before its children: a depth-1 row
			// goes under the latest depth-0 node (Mn1), and deeper rows go under the latest
			// depth-1 node (Mn2). Node names are "X" plus the key, found with a recursive Find.
			for (ClsIdx = 1; ClsIdx <= ClsInd.GetUpperBound(0); ClsIdx++)
			{
				switch (ClsInd[ClsIdx])
				{
					case 0:
						Mn1 = "X" + ClsKey[ClsIdx].Trim();
						treJobMenu.Nodes.Add(Mn1, ClsDsc[ClsIdx]);
						break;
					case 1:
						Mn2 = "X" + ClsKey[ClsIdx].Trim();
						treJobMenu.Nodes.Find(Mn1, true)[0].Nodes.Add(Mn2, ClsDsc[ClsIdx]);
						break;
					default:
						Mn3 = "X" + ClsKey[ClsIdx].Trim();
						treJobMenu.Nodes.Find(Mn2, true)[0].Nodes.Add(Mn3, ClsDsc[ClsIdx]);
						break;
				}
			}

			// The tree is expected to have at least one node here.
			treJobMenu.SelectedNode = treJobMenu.Nodes[0];
			treJobMenu.Nodes[0].Collapse();
			treJobMenu.Visible = true;
			try
			{
				// A focus failure is only logged, so the rebuilt tree still stays visible.
				FormManager.Frm_Set_Fcs(treJobMenu);
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
			}
		}

		private void frmJobDesktop_Resize(Object eventSender, EventArgs eventArgs)
		{
			// Designer-time resizes happen before the caption exists.
			if (isInitializingComponent)
			{
				return;
			}

			this.Text =
				FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox,
					this.MinimizeBox, this.MaximizeBox);
		}

		private void frmJobDesktop_Closed(Object eventSender, EventArgs eventArgs)
		{
			// Detaches the F7 handlers that Load attached.
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(menuItem);
			}

			string theKey = String.Empty;
			// Job 0 is never saved, so a session without a job keeps the previously saved job.
			if (mcurJobNumber > decimal.Zero)
			{
				theKey = MBString.Str_Pad_Wrd("JOBDSKJBNM" + GlobalConstants.CurUsr, 150, false).ToUpper();
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Each setting is written in its own transaction; an SQL failure is logged and
					// does not stop the splitter save or the global unload below.
					try
					{
						using (var transaction = connection.BeginTransaction())
						{
							MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", mcurJobNumber.ToString(), theKey,
								"dtanme");
							transaction.Commit();
						}
					}
					catch (SQLException ex)
					{
						Log.Exception(ex, "", "");
					}
				}
			}

			theKey = MBString.Str_Pad_Wrd("JOBDSKSPLT" + GlobalConstants.CurUsr, 150, false).ToUpper();
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (var transaction = connection.BeginTransaction())
					{
						// Splitter distance is saved unconditionally under the JOBDSKSPLT key that
						// Load reads.
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", splitContainer1.SplitterDistance.ToString(), theKey,
							"dtanme");
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
				}
			}

			// Global unload runs last, after both settings are written.
			FormManager.Frm_Unl_Glb(this);
		}


		private void Grid1_Enter(System.Object sender, System.EventArgs e)
		{

			// Runs the grid's got-focus handling through GridManager.
			GridManager.Grd_Gfc(Grid1);

		}

		private void Grid1_RowColChange(System.Object Sender, System.EventArgs e)
		{
			// Repaints so the current row and column header cells show the new position.
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
		{
			// Text2 and btnGtx are the hidden helper controls that the grid's lost-focus handling
			// receives.
			GridManager.Grd_Lfc(Grid1, Text2, btnGtx);
		}

		private void Grid1_DblClick(Object eventSender, System.EventArgs e)
		{
			// Double-clicking a hot-list row does the same as the Drill Down button, including the
			// dashboard refresh.
			cmdDrillDown_Click(cmdDrillDown, e);
		}

		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		/// <summary>
		/// Turns the chosen node back into menu numbers, checks the user's access at levels 1 and
		/// 2, and runs the command only for leaf nodes.
		/// </summary>
		private void treJobMenu_DblClick(Object eventSender, EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string NodeName = treJobMenu.SelectedNode.Name;
				// The leading "X" is dropped and a trailing "-" is added so each of the three
				// reads finds a separator. "X6-4-1" becomes "6-4-1-" and yields 6, 4, 1; "X6"
				// becomes "6-" and yields 6, 0, 0.
				NodeName = NodeName.Substring(1) + "-";
				int RptMn1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref NodeName, "-"));
				int RptMn2 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref NodeName, "-"));
				int RptMn3 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref NodeName, "-"));
				// A result of 0 means no access at that level; the node is collapsed and nothing
				// runs.
				if (Data.DBFunctions.Dbs_Vfy_Grp(connection, RptMn1, 0, 0) == 0)
				{
					treJobMenu.SelectedNode.Collapse();
					return;
				}
				else if (Data.DBFunctions.Dbs_Vfy_Grp(connection, RptMn1, RptMn2, 0) == 0)
				{
					treJobMenu.SelectedNode.Collapse();
					return;
				}
				else
				{
					// Nodes with children are only opened and closed, not run.
					if (treJobMenu.SelectedNode.GetNodeCount(false) > 0)
					{
						return;
					}
				}

				treJobMenu.Cursor = Cursors.WaitCursor;
				Cursor.Current = Cursors.WaitCursor;
				// Lets the wait cursor paint before the possibly slow command starts.
				Application.DoEvents();
				Run_Mnu(RptMn1, RptMn2, RptMn3);
			}
		}

		/// <summary>
		/// Runs one menu command for the current job, chosen by the three menu numbers. The numbers
		/// are copied into GlobalConstants.RptMn1 to RptMn3, which the report printer and grid form
		/// read. The dashboard is refreshed afterwards, and every exit path restores the default
		/// cursor.
		/// </summary>
		private void Run_Mnu(int Mn1, int Mn2, int Mn3)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string recvalue = String.Empty;
				// Leftover query text and drill value from an earlier command are cleared before
				// this one sets its own.
				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgDrl = "";
				GlobalConstants.RptMn1 = Mn1;
				GlobalConstants.RptMn2 = Mn2;
				GlobalConstants.RptMn3 = Mn3;

				// Same -1 rule as CreateNewJobCheck: any result other than -1 stops the command.
				if (~Data.DBFunctions.Dbs_Vfy_Grp(connection, GlobalConstants.RptMn1, GlobalConstants.RptMn2, GlobalConstants.RptMn3) != 0)
				{
					treJobMenu.Cursor = Cursors.Default;
					Cursor.Current = Cursors.Default;
					return;
				}

				//check the license setting before launching form
				if (!LicenseManagement.IsUseAuthorized())
				{
					treJobMenu.Cursor = Cursors.Default;
					Cursor.Current = Cursors.Default;
					return;
				}

				switch (GlobalConstants.RptMn1)
				{
					case 3:

						switch (GlobalConstants.RptMn2)
						{
							case 1:
								//Account Receivable Reports
								RunPreloadedReport();
								break;
							case 2:
								//6-12-3-2 Receivable Invoices
								GlobalConstants.DlgTxt = "Select acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.duedte,acrinv.status,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn,acrinv.invbal,acrinv.retain,acrinv.invnet From acrinv Where acrinv.jobnum = " +
								                         mcurJobNumber.ToString() +
								                         " And acrinv.Status < 5 order by acrinv.recnum Group By acrinv.jobnum";
								// Quick-grid commands put the job-filtered SQL in DlgTxt and a
								// title built from the Job# box in DlgTtl, and RunQuickGrid then
								// opens the generic grid form.
								GlobalConstants.DlgTtl = "Receivable Invoices for Job " + Text1[1].Text;

								// Set for the quick-grid queries that carry a Group By.
								GlobalConstants.AllowGridSortOnGroupedGrid = true;
								RunQuickGrid();
								break;
							case 3:
								switch (GlobalConstants.RptMn3)
								{
									// Forms are prefilled by running BackgroundLoad first and then
									// setting a Text1 box to the "job - name" string, so the
									// target form opens on this job.
									case 1:
										//6-12-3-3-1 receipts for job
										using (ZalriRix.MasterBuilder.Forms.AR.Frm3_3 receiptEntry = new ZalriRix.MasterBuilder.Forms.AR.Frm3_3())
										{
											receiptEntry.isElectronicReceipts = false;
											receiptEntry.BackgroundLoad();
											receiptEntry.Text1[6].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(receiptEntry);
										}
										break;

									case 2: //6-12-3-3-2 electronic receipts
										string customerString = String.Empty;
										// The job's client number picks the customer; the prefill
										// is "id - short name", or empty when the job has no
										// client.
										decimal customerId = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec",
											"clnnum", GetJobString(connection), "recnum"));
										if (customerId > decimal.Zero)
										{
											customerString = customerId.ToString() + " - "
											                                      + MiddleMan.GetField(connection, "reccln", "shtnme",
												                                      customerId.ToString(), "recnum");
										}

										using (ZalriRix.MasterBuilder.Forms.AR.Frm3_3 electronicReceiptEntry = new ZalriRix.MasterBuilder.Forms.AR.Frm3_3())
										{
											electronicReceiptEntry.isElectronicReceipts = true;
											electronicReceiptEntry.BackgroundLoad();
											electronicReceiptEntry.Text1[5].Text = customerString;
											FormManager.Frm_Shw_Frm(electronicReceiptEntry);
										}
										break;
								}

								break;
							case 4:
								//print invoices
								GlobalConstants.NoVarVal = -1;
								GlobalConstants.RptMn3 = 0;
								RunPreloadedReport();
								break;
							case 5:
								using (ZalriRix.MasterBuilder.Forms.AR.Frm3_5 arAccountPostingFrmInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_5())
								{
									// Passes the job number through DlgDrl for the duration of the
									// form and clears it afterwards so later forms don't see it.
									GlobalConstants.DlgDrl = mcurJobNumber.ToString();
									FormManager.Frm_Shw_Frm(arAccountPostingFrmInstance);
									GlobalConstants.DlgDrl = "";
								}

								break;
							case 6:
								using (ZalriRix.MasterBuilder.Forms.AR.Frm3_6 recurrPostingFrm = new ZalriRix.MasterBuilder.Forms.AR.Frm3_6())
								{
									// DlgDrl receives the job's client number, and only when it is
									// above zero.
									recvalue = MiddleMan.GetField(connection, "actrec", "clnnum", mcurJobNumber.ToString(),
										"recnum");
									if (MBString.Str_Num_Val(recvalue) > decimal.Zero)
									{
										GlobalConstants.DlgDrl = recvalue;
									}

									FormManager.Frm_Shw_Frm(recurrPostingFrm);
									GlobalConstants.DlgDrl = "";
								}

								break;
							case 7:
								//Progress Billing APPlications
								GlobalConstants.DlgTxt = "Select aiafrm.recnum,aiafrm.appnum,aiafrm.period,aiafrm.subdte,aiafrm.appdte,aiafrm.status,aiafrm.conttl,aiafrm.prvttl,aiafrm.curttl,aiafrm.pctcmp,aiafrm.balttl From aiafrm Where aiafrm.jobnum = " +
								                         mcurJobNumber.ToString() +
								                         " And aiafrm.status < 5 order by aiafrm.recnum";
								GlobalConstants.DlgTtl = "Progress Billings for Job " + Text1[1].Text;

								RunQuickGrid();
								break;
							case 8:
								using (ZalriRix.MasterBuilder.Forms.AR.Frm3_8 frmGenerateRecurrArFormInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_8())
								{
									frmGenerateRecurrArFormInstance.BackgroundLoad();
									frmGenerateRecurrArFormInstance.Text1[1].Text = GetJobString(connection);
									FormManager.Frm_Shw_Frm(frmGenerateRecurrArFormInstance);
								}

								break;

							case 9:
								using (ZalriRix.MasterBuilder.Forms.AR.Frm3_9 frmGenerateProgBillingFormInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_9())
								{
									frmGenerateProgBillingFormInstance.BackgroundLoad();
									frmGenerateProgBillingFormInstance.Text1[6].Text = GetJobString(connection);
									FormManager.Frm_Shw_Frm(frmGenerateProgBillingFormInstance);
								}

								break;

							case 10:
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										using (ZalriRix.MasterBuilder.Forms.AR.Frm3_10_1 frmPrtFinInvSubFormInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_10_1())
										{
											frmPrtFinInvSubFormInstance.BackgroundLoad();
											frmPrtFinInvSubFormInstance.mblnLoadedFromJobDesktop = true;
											frmPrtFinInvSubFormInstance.Text1[0].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(frmPrtFinInvSubFormInstance);
										}

										break;

									case 2:
										using (ZalriRix.MasterBuilder.Forms.AR.Frm3_10_2 frmPrtFinInvSubFormInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_10_2())
										{
											frmPrtFinInvSubFormInstance.BackgroundLoad();
											frmPrtFinInvSubFormInstance.Text1[2].Text = GetJobString(connection);
											frmPrtFinInvSubFormInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(frmPrtFinInvSubFormInstance);
										}

										break;

									case 3:
										RunPreloadedReport();
										break;

									case 4:
										using (ZalriRix.MasterBuilder.Forms.AR.Frm3_10_4 receiptsRegisterReportInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_10_4())
										{
											FormManager.Frm_Shw_Frm(receiptsRegisterReportInstance);
										}

										break;

									case 5:
										using (ZalriRix.MasterBuilder.Forms.AR.Frm3_10_5 frmReferBlgRptFormInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_10_5())
										{
											FormManager.Frm_Shw_Frm(frmReferBlgRptFormInstance);
										}

										break;

									case 6:
										using (ZalriRix.MasterBuilder.Forms.AR.Frm3_10_6 frmDavisLabLaborFormInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_10_6())
										{
											FormManager.Frm_Shw_Frm(frmDavisLabLaborFormInstance);
										}

										break;
									case 7:
									case 8:
										RunPreloadedReport();
										break;
								}
								break;
							case 11:
								using (ZalriRix.MasterBuilder.Forms.AR.Frm3_11 FormFinancePostingFormInstance = new ZalriRix.MasterBuilder.Forms.AR.Frm3_11())
								{
									FormFinancePostingFormInstance.BackgroundLoad();
									FormFinancePostingFormInstance.mblnLoadedFromJobDesktop = true;
									FormFinancePostingFormInstance.Text1[3].Text = GetJobString(connection);
									FormManager.Frm_Shw_Frm(FormFinancePostingFormInstance);
								}

								break;
						}

						break;
					case 4:
						//6-12-4 Accounts Payable
						switch (GlobalConstants.RptMn2)
						{
							case 1:
								//Accounts Payable Reports
								RunPreloadedReport();
								break;
							case 2:
								//6-12-4-2 Open Payable Invoices
								GlobalConstants.DlgTxt = "Select acpinv.recnum,acpinv.vndnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.duedte,acpinv.status,acpinv.invttl,acpinv.amtpad,acpinv.invbal From acpinv Where jobnum = " +
								                         mcurJobNumber.ToString() +
								                         " And Status < 4 order by acpinv.recnum Group By acpinv.jobnum";
								GlobalConstants.DlgTtl = "Open Payable Invoices for Job " + Text1[1].Text;

								GlobalConstants.AllowGridSortOnGroupedGrid = true;
								RunQuickGrid();
								break;
							case 4:
								using (ZalriRix.MasterBuilder.Forms.AP.Frm4_4 Frm41_4InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.AP.Frm4_4())
								{
									FormManager.Frm_Shw_Frm(Frm41_4InstanceFrmInstance);
								}

								break;
						}

						break;
					case 5:
						//6-12-5 Payroll
						switch (GlobalConstants.RptMn2)
						{
							case 1:
								//6-12-5-1Payroll Reports
								RunPreloadedReport();
								break;
							case 5:
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										using (ZalriRix.MasterBuilder.Forms.Payroll.Frm5_5_1 frmLabItmPostFormInstance = new ZalriRix.MasterBuilder.Forms.Payroll.Frm5_5_1())
										{
											FormManager.Frm_Shw_Frm(frmLabItmPostFormInstance);
										}

										break;

									default:
										RunPreloadedReport();
										break;
								}

								break;
							case 6:
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										RunPreloadedReport();
										break;

									case 2:
										using (ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_2 Frm56_2FormInstance = new ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_2())
										{
											FormManager.Frm_Shw_Frm(Frm56_2FormInstance);
										}

										break;

									case 3:
										using (ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34 Frm56_34FormInstance = new ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34())
										{
											Frm56_34FormInstance.IsFormInReviewMode = true;
											FormManager.Frm_Shw_Frm(Frm56_34FormInstance);
										}

										break;

									case 6:
										using (ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_6 Frm56_6FormInstance = new ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_6())
										{
											FormManager.Frm_Shw_Frm(Frm56_6FormInstance);
										}

										break;
								}

								break;
						}

						break;
					case 6:
						switch (GlobalConstants.RptMn2)
						{
							case 1:
								RunPreloadedReport();
								break;
							case 2:
								using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_2 FrmMainInstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_2())
								{
									GlobalConstants.DlgDrl = mcurJobNumber.ToString();
									FormManager.Frm_Shw_Frm(FrmMainInstanceFrmInstance);
								}

								break;
							case 3:
								using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_3 Frm63InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_3())
								{
									Frm63InstanceFrmInstance.BackgroundLoad();
									Frm63InstanceFrmInstance.Text1[7].Text = GetJobString(connection);
									FormManager.Frm_Shw_Frm(Frm63InstanceFrmInstance);
								}

								break;
							case 4:
								//Change Order Processing
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										GlobalConstants.DlgTxt = "Select prmchg.recnum,prmchg.chgnum,prmchg.dscrpt,prmchg.chgtyp,prmchg.status,prmchg.chgdte,prmchg.subdte,prmchg.aprdte,prmchg.cstamt,prmchg.reqamt,prmchg.appamt From prmchg Where prmchg.jobnum = " +
										                         mcurJobNumber.ToString() +
										                         " And prmchg.Status < 5 order by prmchg.recnum Group By prmchg.jobnum";
										GlobalConstants.DlgTtl = "Change Orders for Job " + Text1[1].Text;
										GlobalConstants.AllowGridSortOnGroupedGrid = true;
										RunQuickGrid();
										break;

									default:
										RunPreloadedReport();
										break;
								}

								break;
							case 5:
								//Cost Codes
								GlobalConstants.DlgTxt = Data.DBFunctions.Dbs_Mak_Qry("cstcde");
								GlobalConstants.DlgTtl = "6-5 Cost Codes";
								GlobalConstants.DlgEdt = -1;
								FormManager.Frm_Shw_Frm(null, 1, "GridForm");
								break;
							case 6:
								//Purchase Orders
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										GlobalConstants.DlgTxt = "Select pchord.recnum,pchord.vndnum,pchord.ordnum,pchord.dscrpt,pchord.orddte,pchord.deldte,pchord.pchttl,pchord.pchbal From pchord Where jobnum = " + mcurJobNumber.ToString() + " And Status < 4 order by pchord.recnum";
										GlobalConstants.DlgTtl = "Open Purchase Orders for Job " + Text1[1].Text;
										RunQuickGrid();
										break;

									case 2:
									case 3:
									case 4:
										RunPreloadedReport();
										break;
								}

								break;
							case 7:
								//Subcontracts
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										//Subcontracts summary
										GlobalConstants.DlgTxt = "Select subcon.recnum,subcon.vndnum,subcon.ctcnum,subcon.dscrpt,subcon.contyp,subcon.status,subcon.condte,subcon.cntttl From subcon Where jobnum = " + mcurJobNumber.ToString() + " order by subcon.recnum Group By subcon.jobnum";
										GlobalConstants.DlgTtl = "Subcontracts for Job " + Text1[1].Text;
										GlobalConstants.AllowGridSortOnGroupedGrid = true;
										RunQuickGrid();
										break;

									default:
										RunPreloadedReport();
										break;
								}

								break;
							case 8:
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_1 FrmRfiInstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_1())
										{
											GlobalConstants.DlgDrl = mcurJobNumber.ToString();
											FormManager.Frm_Shw_Frm(FrmRfiInstanceFrmInstance);
										}

										GlobalConstants.DlgDrl = "";
										break;
									case 2:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_2 FrmRfpInstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_2())
										{
											GlobalConstants.DlgDrl = mcurJobNumber.ToString();
											FormManager.Frm_Shw_Frm(FrmRfpInstanceFrmInstance);
										}

										GlobalConstants.DlgDrl = "";
										break;
									case 3:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_3 FrmSubmInstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_3())
										{
											GlobalConstants.DlgDrl = mcurJobNumber.ToString();
											FormManager.Frm_Shw_Frm(FrmSubmInstanceFrmInstance);
										}

										GlobalConstants.DlgDrl = "";
										break;
								}

								break;
							case 9:
								using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_9 Frm69InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_9())
								{
									GlobalConstants.DlgDrl = mcurJobNumber.ToString();
									FormManager.Frm_Shw_Frm(Frm69InstanceFrmInstance);
								}

								GlobalConstants.DlgDrl = "";
								break;
							case 10:
								using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_10 Frm610InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_10())
								{
									GlobalConstants.DlgDrl = mcurJobNumber.ToString();
									FormManager.Frm_Shw_Frm(Frm610InstanceFrmInstance);
								}

								GlobalConstants.DlgDrl = "";
								break;
							case 11:
								switch (GlobalConstants.RptMn3)
								{
									case 1:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_1 Frm611DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_1())
										{
											Frm611DocumentControlFrmInstance.BackgroundLoad();
											Frm611DocumentControlFrmInstance.mblnLoadedFromJobDesktop = true;
											Frm611DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611DocumentControlFrmInstance);
										}

										break;

									case 2:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_2 Frm611_2DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_2())
										{
											Frm611_2DocumentControlFrmInstance.BackgroundLoad();
											Frm611_2DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611_2DocumentControlFrmInstance);
										}

										break;

									case 3:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_3 Frm611_3DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_3())
										{
											Frm611_3DocumentControlFrmInstance.BackgroundLoad();
											Frm611_3DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611_3DocumentControlFrmInstance);
										}

										break;

									case 4:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_4 Frm611_4DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_4())
										{
											Frm611_4DocumentControlFrmInstance.BackgroundLoad();
											Frm611_4DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611_4DocumentControlFrmInstance);
										}

										break;

									case 5:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_5 Frm611_5DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_5())
										{
											Frm611_5DocumentControlFrmInstance.BackgroundLoad();
											Frm611_5DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611_5DocumentControlFrmInstance);
										}

										break;

									case 6:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_6 Frm611_6DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_6())
										{
											Frm611_6DocumentControlFrmInstance.BackgroundLoad();
											Frm611_6DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611_6DocumentControlFrmInstance);
										}

										break;

									case 7:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_7 Frm611_7DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_7())
										{
											Frm611_7DocumentControlFrmInstance.BackgroundLoad();
											Frm611_7DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611_7DocumentControlFrmInstance);
										}

										break;

									case 8:
										using (ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_8 Frm611_8DocumentControlFrmInstance = new ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_8())
										{
											Frm611_8DocumentControlFrmInstance.BackgroundLoad();
											Frm611_8DocumentControlFrmInstance.Text1[3].Text = GetJobString(connection);
											FormManager.Frm_Shw_Frm(Frm611_8DocumentControlFrmInstance);
										}

										break;
								}

								break;
						}

						break;
					case 8:
						//Equipment
						switch (GlobalConstants.RptMn2)
						{
							case 1:
								//Equipment Management Reports
								RunPreloadedReport();
								break;
							case 2:
								using (ZalriRix.MasterBuilder.Forms.Equipment.Frm8_2 TempLoadForm = Forms.Equipment.Frm8_2.DefInstance)
								{
									FormManager.Frm_Shw_Frm(TempLoadForm);
								}
								break;
							case 3:
								using (ZalriRix.MasterBuilder.Forms.Equipment.Frm8_3 TempLoadForm = new ZalriRix.MasterBuilder.Forms.Equipment.Frm8_3())
								{
									FormManager.Frm_Shw_Frm(TempLoadForm);
								}
								break;
							case 4:
								using (ZalriRix.MasterBuilder.Forms.Equipment.Frm8_4 TempLoadForm = new ZalriRix.MasterBuilder.Forms.Equipment.Frm8_4())
								{
									FormManager.Frm_Shw_Frm(TempLoadForm);
								}
								break;
							case 5:
								using (ZalriRix.MasterBuilder.Forms.Equipment.Frm8_5 TempLoadForm = new ZalriRix.MasterBuilder.Forms.Equipment.Frm8_5())
								{
									FormManager.Frm_Shw_Frm(TempLoadForm);
								}
								break;
							case 6:
								using (var cachedFormInstance = new ZalriRix.MasterBuilder.Forms.Equipment.Frm8_6())
								{
									FormManager.Frm_Shw_Frm(cachedFormInstance);
								}

								break;
							case 7:
								using (var cachedFormInstance = new ZalriRix.MasterBuilder.Forms.Equipment.Frm8_7())
								{
									cachedFormInstance.BackgroundLoad();
									cachedFormInstance.Text1[13].Text = GetJobString(connection);
									FormManager.Frm_Shw_Frm(cachedFormInstance);
								}

								break;
						}

						break;
					case 9:
						//6-12-9 Estimating
						switch (GlobalConstants.RptMn2)
						{
							case 1:
								//Estimating Reports
								RunPreloadedReport();
								break;
							case 2:
								using (ZalriRix.MasterBuilder.Forms.Estimating.Frm9_2 FrmEstCurvesFormInstance = new ZalriRix.MasterBuilder.Forms.Estimating.Frm9_2())
								{
									FormManager.Frm_Shw_Frm(FrmEstCurvesFormInstance);
								}

								break;
							case 3:
								using (ZalriRix.MasterBuilder.Forms.Estimating.Frm9_3 Frm93InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.Estimating.Frm9_3())
								{
									FormManager.Frm_Shw_Frm(Frm93InstanceFrmInstance);
								}

								break;
							case 4:
								using (ZalriRix.MasterBuilder.Forms.Estimating.Frm9_4 Frm94InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.Estimating.Frm9_4())
								{
									GlobalConstants.DlgOpt = 1;
									FormManager.Frm_Shw_Frm(Frm94InstanceFrmInstance);
								}

								break;
							case 5:
								//Takeoffs
								if (FormManager.Frm_Is_Opn("Frm9_5"))
								{
									MBMessageBox.mbMsgBox("Unable to continue. Cannot re-open the takeoff screen. Please close the existing takeoff and try again.");
								}
								else
								{
									using (ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5 frmTakeOffInstance = new ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5())
									{
										frmTakeOffInstance.BackgroundLoad();
										// This prefill is the bare job number, not the "job -
										// name" string.
										frmTakeOffInstance.Text1[0].Text = mcurJobNumber.ToString();
										// Preselect Job #
										FormManager.Frm_Shw_Frm(frmTakeOffInstance);
									}
								}

								break;
							case 6:
								using (ZalriRix.MasterBuilder.Forms.Estimating.Frm9_6 Frm96InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.Estimating.Frm9_6())
								{
									FormManager.Frm_Shw_Frm(Frm96InstanceFrmInstance);
								}

								break;
							case 7:
								using (ZalriRix.MasterBuilder.Forms.Estimating.Frm9_7 Frm97InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.Estimating.Frm9_7())
								{
									FormManager.Frm_Shw_Frm(Frm97InstanceFrmInstance);
								}

								break;
							case 8:
								//6-12-9-8 Board Footage
								GlobalConstants.DlgTxt = Data.DBFunctions.Dbs_Mak_Qry("brdftg");
								GlobalConstants.DlgTtl = "9-8 Board Footage";
								// Extra grid settings (GrdPck, options drop-down item) used only
								// by the board footage grid.
								GlobalConstants.GrdPck = "prtcls*1,1*prtcls.recnum,prtcls.clsnme*1";
								GlobalConstants.OptionsMenu_DropDownItem = 2;
								GlobalConstants.DlgEdt = -1;
								FormManager.Frm_Shw_Frm(null, 1, "GridForm");
								break;
						}

						break;
					case 10:
						//6-12-10 Scheduling
						switch (GlobalConstants.RptMn2)
						{
							case 1:
								//Scheduling Reports
								RunPreloadedReport();
								break;
							case 2:
								//6-12-10-2 Task List
								GlobalConstants.DlgTxt = Data.DBFunctions.Dbs_Mak_Qry("schtsk");
								GlobalConstants.DlgTtl = "10-2 Task List";
								GlobalConstants.DlgEdt = -1;
								FormManager.Frm_Shw_Frm(null, 1, "GridForm");
								break;
							case 3:
								using (ZalriRix.MasterBuilder.Forms.Scheduling.Frm10_3 Frm103InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.Scheduling.Frm10_3())
								{
									Frm103InstanceFrmInstance.BackgroundLoad();
									Frm103InstanceFrmInstance.mblnLoadedFromJobDesktop = true;
									Frm103InstanceFrmInstance.Text1[0].Text = GetJobString(connection);
									FormManager.Frm_Shw_Frm(Frm103InstanceFrmInstance);
								}

								break;
						}

						break;
					case 12:
						switch (GlobalConstants.RptMn2)
						{
							case 1:
								RunPreloadedReport();
								break;
							case 2:
								using (ZalriRix.MasterBuilder.Forms.Inventory.Frm12_2 Frm122InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.Inventory.Frm12_2())
								{
									// The inventory form receives the job through a global field
									// rather than a text box.
									GlobalConstants.ProjectWorkCenterJob = GetJobString(connection);
									FormManager.Frm_Shw_Frm(Frm122InstanceFrmInstance);
								}

								break;
							case 4:
								using (ZalriRix.MasterBuilder.Forms.Inventory.Frm12_4 Frm124InstanceFrmInstance = new ZalriRix.MasterBuilder.Forms.Inventory.Frm12_4())
								{
									FormManager.Frm_Shw_Frm(Frm124InstanceFrmInstance);
								}

								break;
						}

						break;
					case 13:
						switch (GlobalConstants.RptMn2)
						{
							case 2:
								using (ZalriRix.MasterBuilder.Forms.ReviewAndReporting.Frm13_2 FormQueryRptInstance = Forms.ReviewAndReporting.Frm13_2.DefInstance)
								{
									FormManager.Frm_Shw_Frm(FormQueryRptInstance);
								}

								break;
						}

						break;
				}


				// Totals are re-read after any command, since the command may have posted records
				// for the job.
				LoadDashboard(connection);

				treJobMenu.Cursor = Cursors.Default;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Callers must set DlgTxt and DlgTtl first; this adds the quick-grid flags and opens the
		/// generic "GridForm".
		/// </summary>
		private void RunQuickGrid()
		{
			GlobalConstants.QGrdDrill = 1;
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.gblnQGrdNewBtnOn = true;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		private void RunPreloadedReport()
		{
			// The report printer works from the RptMn values that Run_Mnu stored.
			FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance);
		}

		/// <summary>
		/// Builds the "number - name" text used for prefills and captions, e.g. "1050 - " followed
		/// by that job's jobnme.
		/// </summary>
		private string GetJobString(NorveTor.SQL.Connection connection)
		{

			string jobName = MiddleMan.GetField(connection, "actrec", "jobnme", mcurJobNumber.ToString(),
				"recnum");

			return mcurJobNumber.ToString() + " - " + jobName;
		}


		//Loads dashboard information
		private void LoadDashboard(NorveTor.SQL.Connection connection)
		{
			double totalApprovedChangeOrder = 0.0;
			double totalBudget = 0.0;
			double totalChangeOrderBudget = 0;
			double totalCostsToDate = 0.0;

			// Two fields in one read, returned tab-separated; the two Str_Nxt_Str calls take the
			// client number and then the contract amount off the front.
			string clientContract =
				MiddleMan.GetField(connection, "actrec", "clnnum,cntrct",
					mcurJobNumber.ToString(), "recnum");
			string clientRecordNumber = MBString.Str_Nxt_Str(1, ref clientContract, "\t");
			double contractAmount = (double) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref clientContract, "\t"));
			if (MBString.Str_Num_Val(clientRecordNumber) > decimal.Zero)
			{
				clientContract = MiddleMan.GetField(connection, "reccln", "clnnme", clientRecordNumber,
					"recnum");
				lblClient[0].Text = clientRecordNumber + " - " + clientContract;
				// Contact boxes are cleared first so an earlier job's contact does not remain when
				// this client has no line-1 contact.
				for (int index = 1; index <= 5; index++)
				{
					lblClient[index].Text = "";
				}

				//grab contact names from table - will always be index = 1 as long as UI options stay the same
				const string clnCntSQLColumns = "cntnme,e_mail,phnnum,faxnum,cllphn";
				string sqlClnCnt = "SELECT " + clnCntSQLColumns + " FROM clncnt WHERE recnum = " +
				                   clientRecordNumber + " AND linnum = 1";
				RowData clnCntDataResult = MiddleMan_Extensions.ReadData(connection, sqlClnCnt);
				List<string> clnCntRows = clnCntDataResult.GetFieldData();
				if (clnCntRows.Count > 0)
				{
					string[] clnCntData = MBString.ConvertToStringArray(clnCntRows[0]);
					// Columns 1 to 5 of the contact row fill lblClient[1] to [5], shown as
					// Contact, Email, Phone, Fax and Cell.
					for (int i = 1; i <= 5; i++)
					{
						lblClient[i].Text = clnCntData[i];
					}
				}
			}
			else
			{
				lblClient[0].Text = "No client entered for this job";
				for (int index = 1; index <= 5; index++)
				{
					lblClient[index].Text = "";
				}
			}

			lblContract.Text = MBString.Str_Fmt_Cur((decimal) contractAmount);

			// Approved change orders are those with status 1; their approved amounts are summed
			// below.
			string sqlChngOrder = "SELECT appamt FROM prmchg WHERE jobnum = " +
								  mcurJobNumber.ToString() + " AND status = 1";
			string[] changeOrderCost;
			List<string> chngOrderResult = MiddleMan_Extensions.ReadData(connection, sqlChngOrder).GetFieldData();

			foreach (string fieldRow in chngOrderResult)
			{
				changeOrderCost = MBString.ConvertToStringArray(fieldRow);
				totalApprovedChangeOrder = (double) ((decimal) totalApprovedChangeOrder +
				                                     MBString.Str_Num_Val(changeOrderCost[1]));
			}


			lblApprvdChanges.Text = MBString.Str_Fmt_Cur((decimal) totalApprovedChangeOrder);
			// Total contract adds approved changes to the base, e.g. 1,023,986.65 + 135,648.35 =
			// 1,159,635.00.
			double totalContractAmount = contractAmount + totalApprovedChangeOrder;
			lblTotContract.Text = MBString.Str_Fmt_Cur((decimal) totalContractAmount);

			// Costs to date sum cstamt from jobcst over rows whose status is not 2.
			sqlChngOrder = "SELECT cstamt FROM jobcst WHERE jobnum = " + mcurJobNumber.ToString() + " AND status <> 2";

			List<string> jobcstResults = MiddleMan_Extensions.ReadData(connection, sqlChngOrder).GetFieldData();

			foreach (string fieldRow in jobcstResults)
			{
				changeOrderCost = MBString.ConvertToStringArray(fieldRow);
				totalCostsToDate = (double) ((decimal) totalCostsToDate + MBString.Str_Num_Val(changeOrderCost[1]));
			}


			lblCostsToDate.Text = MBString.Str_Fmt_Cur((decimal) totalCostsToDate);

			// Original budget sums ttlbdg over the job's budget lines.
			sqlChngOrder = "SELECT ttlbdg FROM bdglin WHERE recnum = " +
			               mcurJobNumber.ToString();
			List<string> bdgBudgetResults = MiddleMan_Extensions.ReadData(connection, sqlChngOrder).GetFieldData();

			foreach (string fieldRow in bdgBudgetResults)
			{
				changeOrderCost = MBString.ConvertToStringArray(fieldRow);
				totalBudget = (double) ((decimal) totalBudget + MBString.Str_Num_Val(changeOrderCost[1]));
			}

			lblBudget.Text = MBString.Str_Fmt_Cur((decimal) totalBudget);

			// Change budget sums bdgprc linked to approved (status 1) change orders of this job.
			sqlChngOrder = "SELECT sbcgln.bdgprc FROM sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum WHERE prmchg.jobnum = " +
			               mcurJobNumber.ToString() + " AND prmchg.status = 1"; //Apporved only
			List<string> sbcglnResults = MiddleMan_Extensions.ReadData(connection, sqlChngOrder).GetFieldData();
			foreach (string fieldRow in sbcglnResults)
			{
				changeOrderCost = MBString.ConvertToStringArray(fieldRow);
				totalChangeOrderBudget = (double) ((decimal) totalChangeOrderBudget +
				                                   MBString.Str_Num_Val(changeOrderCost[1]));
			}

			lblChngBudget.Text = MBString.Str_Fmt_Cur((decimal) totalChangeOrderBudget);
			lblTotBudget.Text = MBString.Str_Fmt_Cur((decimal) (totalBudget + totalChangeOrderBudget));

			// Zero total budget shows "0%" instead of dividing. Otherwise the ratio is formatted
			// as a percentage: 786,968.56 / 888,814.10 is about 0.8854, shown as "89%".
			if ((totalBudget + totalChangeOrderBudget) != 0)
			{
				lblPrcntBudget.Text = (totalCostsToDate / (totalBudget + totalChangeOrderBudget)).ToString("#####%");
			}
			else
			{
				lblPrcntBudget.Text = "0%";
			}
		}

		/// <summary>
		/// Fills the grid with the job's records for the selected filter code, or clears it when
		/// there is no job.
		/// </summary>
		private void LoadHotList(NorveTor.SQL.Connection connection)
		{
			Cursor = Cursors.WaitCursor;
			Application.DoEvents();

			int i = 0;
			if (mcurJobNumber > Decimal.Zero)
			{
				// A false return from BuildHotList means no records; a bold "No Records Found"
				// line is written into row 1, column 3.
				if (
					!GridManager.BuildHotList(connection, Grid1, mcurJobNumber,
						Combo2.GetItemData(Combo2.SelectedIndex), decimal.Zero))
				{
					Grid1.Row = 1;
					Grid1.Col = 3;
					Grid1.CellFontBold = true;
					Grid1.CtlText = "  *** No Records Found ***";
				}

				i = 1;
				// Columns are auto-sized once, as soon as any cell of row 1 holds text.
				while (i <= Grid1.Cols - 1)
				{
					if (Grid1.get_TextMatrix(1, i) != "")
					{
						GridManager.Grd_Sze(Grid1, 0, 0);
						break;
					}

					i++;
				}
			}
			else
			{
				GridManager.Clr_Grd(Grid1);
			}

			// Each call adds 27 to the current width of column 3.
			Grid1.set_ColWidth(3, Grid1.get_ColWidth(3) + 27);

			Cursor = Cursors.Default;
		}

		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Got-focus handling for the Job# box; focus is no longer on a button, so LstFcs goes
			// back to 0.
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(this.Text1, eventSender)]);
			LstFcs = 0;
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// The modifier bits in KeyData sit above 0xFFFF, so the division gives Shift = 1, Ctrl
			// = 2 and Alt = 4; Shift+A (0x10041) yields 1.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// The helper can change or zero the character; zero marks the key as handled.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(this.Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Runs the standard lost-focus handling unless focus went to a lookup or shortcut button.
		/// A blank or zero Job# is restored to the current job. A different job number that exists,
		/// and that job-level security allows, becomes the current job and the whole display is
		/// rebuilt.
		/// </summary>
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			decimal jobDskJb1;
			jobDskJb1 = default(decimal);
			if (LstFcs == -1)
			{
				LstFcs = 0;
			}
			else if (LstFcs == 0)
			{
				FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(this.Text1, eventSender)]);
				// Box 1 is the Job# box; a zero value puts back the current job's "number - name"
				// text.
				if (Array.IndexOf(Text1, eventSender) == 1 &&
				    MBString.Str_Num_Val(Text1[1].Text) == Decimal.Zero)
				{
					using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Text1[1].Text = GetJobString(connection);
					}
				}
			}

			if (Array.IndexOf(Text1, eventSender) == 1)
			{
				//user has changed the job number
				jobDskJb1 = MBString.Str_Num_Val(Text1[1].Text);
				// A job that does not exist, or is not permitted, leaves mcurJobNumber unchanged.
				if (jobDskJb1 != mcurJobNumber)
				{
					using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						if (MiddleMan.RecordExists(connection, "actrec", jobDskJb1.ToString(), "recnum") == true &&
						    !(GlobalConstants.UserSubjectToJobLevelSecurity && !JobSecurity.HasAccessToJobRecord(jobDskJb1)))
						{
							// The grid is cleared before switching so rows of the old job are not
							// shown while the new one loads.
							GridManager.Clr_Grd(Grid1);
							mcurJobNumber = jobDskJb1;
							Dsp_Rcd(connection);
						}
					}
				}
			}

			// Clears the status-bar text on every leave.
			this.StatusBar1.Items[0].Text = string.Empty;
		}

		/// <summary>
		/// Redisplays everything for mcurJobNumber: tree, dashboard, hot list, the Job# box and the
		/// caption.
		/// </summary>
		private void Dsp_Rcd(NorveTor.SQL.Connection connection)
		{

			LoadTree(connection);

			LoadDashboard(connection);

			// If the filter is already on its first entry, the hot list is loaded directly (only
			// when a job is set). Otherwise, setting index 0 raises SelectedIndexChanged, and that
			// handler loads it.
			if (Combo2.SelectedIndex == 0)
			{
				if (mcurJobNumber > Decimal.Zero)
				{
					LoadHotList(connection);
				}

			}
			else
			{
				Combo2.SelectedIndex = 0;
			}

			// With no job, the Job# box and first contact box are blanked and the caption drops
			// the job part.
			if (mcurJobNumber > Decimal.Zero)
			{
				Text1[1].Text = GetJobString(connection);
				formBasicCaption = "6-12 Project Work Center for Job " + GetJobString(connection);
			}
			else
			{
				lblClient[1].Text = string.Empty;
				Text1[1].Text = string.Empty;
				formBasicCaption = "6-12 Project Work Center";
			}

			this.Text =
				FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox,
					this.MinimizeBox, this.MaximizeBox);
		}

		private void treJobMenu_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;

			// Enter (13) runs the node just like a double click, and the key is swallowed.
			if (KeyAscii == 13)
			{
				KeyAscii = 0;
				treJobMenu_DblClick(treJobMenu, eventArgs);
			}

			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		public void Mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				// Opens help at this form's HelpContextID, set in the designer.
				helpManager.ShowHelp(this.HelpContextID);
			}
		}


		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Copies the grid's content into GlobalConstants.GridData and sets the report menu to
			// 6-12-0, so the report printer prints this form's hot list.
			GridPrintIntializer gridPrint = new GridPrintIntializer();
			gridPrint.Init_GridPrinting(Grid1);
			GlobalConstants.GridData = gridPrint.GridData;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 12;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance);
		}

		private void frmJobDesktop_Shown(object sender, EventArgs e)
		{
			// Caption is refitted and the job data loaded here, after Load has finished and the
			// form is visible.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(connection);
			}
		}

		private void splitContainer1_SplitterMoved(Object sender, SplitterEventArgs e)
		{
			// Keeps the Job# box, filter label and filter combo aligned with the splitter, e.g.
			// distance 270 at factor 1.0 gives a box width of 190 and a label left of 281.
			Text1[1].Width = splitContainer1.SplitterDistance - (int) (TABLECTRLSOFFSETRIGHT * GlobalConstants.dpiFactor);
			Label15.Left = splitContainer1.SplitterDistance + (int) (11d * GlobalConstants.dpiFactor);
			Combo2.Left = Label15.Right + 2;
			// Minimum window width = menu minimum + splitter + dashboard side + window frame, e.g.
			// 236 + 6 + 540 + 16 = 798.
			this.MinimumSize = new System.Drawing.Size(
				splitContainer1.Panel1MinSize + splitContainer1.SplitterWidth + splitContainer1.Panel2.Width +
				(this.Width - this.ClientSize.Width), this.MinimumSize.Height);
		}

		private void Mnu_RefreshGrid_Click(Object sender, EventArgs e)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Dashboard first, then hot list, both on one connection.
				LoadDashboard(connection);
				LoadHotList(connection);
			}
		}

		/// <summary>
		/// Walks the menu recursively. For every leaf item with a Tag, the F7 handler is added to
		/// the dropdown holding it, once however many tagged items the dropdown holds.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				// Separators and non-menu items are skipped; items with their own dropdowns are
				// searched recursively.
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) &&
				    menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// Removing before adding keeps exactly one subscription per dropdown,
						// however many tagged items it holds or how often this runs. In this
						// designer only Mnu_RefreshGrid has a Tag, so only the Options dropdown
						// gets the handler.
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
					}
				}
			}

		}

		/// <summary>
		/// Mirror of AddMenuItemHandlers, called from Closed; it walks the same items and unhooks
		/// the same dropdowns.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) &&
				    menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
					}
				}
			}
		}

		/// <summary>
		/// Only F7 acts. The dropdown that raised the key is passed to
		/// FormManager.SetOptionSecurity.
		/// </summary>
		private void DropDownItem_KeyDown(Object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
			{
				return;
			}

			ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(dropDown);
		}

		/// <summary>
		/// Shared instance, created on first use and re-created once the previous one is disposed.
		/// The flag set around construction makes the constructor register the new form as the
		/// default.
		/// </summary>
		public static Frm6_12 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_12();
					m_InitializingDefInstance = false;
					// Marks the form as the shared instance.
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
		/// Registers the form as the default instance when DefInstance is building it, or when this
		/// form type declares the assembly's entry point. The designer build and the control arrays
		/// follow, in that order.
		/// </summary>
		public Frm6_12()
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
						// Assembly.EntryPoint is null when there is no entry point; the resulting
						// exception is only logged and the form is not registered.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType ==
						    this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception Ex)
					{
						Log.Exception(Ex, "", "");
					}
				}
			}

			// Resize events raised during the designer build are ignored through this flag.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			// The arrays copy controls that InitializeComponent creates, so they must be filled
			// after it.
			InitializelblClient();
			InitializeText1();
			InitializeBtn_Wnd();
			InitializeBtn_Sht();
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// Disposes the designer component container (tooltip) before the base form.
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Designer layout: creates every control, sets sizes and positions in pixels, places the
		/// tree and customize button in the left split panel and the grid and dashboard in the
		/// right, and wires the event handlers defined above. Load later resizes the split panels
		/// using dpiFactor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm6_12));
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
			ToolTip1 = new System.Windows.Forms.ToolTip(components);
			_Btn_Wnd_0 = new System.Windows.Forms.Button();
			_Btn_Sht_0 = new System.Windows.Forms.Button();
			btnGtx = new System.Windows.Forms.Button();
			MainMenu1 = new System.Windows.Forms.MenuStrip();
			Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_RefreshGrid = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			Combo2 = new VbxComboBox();
			cmdDrillDown = new System.Windows.Forms.Button();
			Label15 = new System.Windows.Forms.Label();
			_Text1_1 = new VbxTextBox();
			StatusBar1 = new System.Windows.Forms.StatusStrip();
			StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			splitContainer1 = new System.Windows.Forms.SplitContainer();
			vbxPanel1 = new VbxPanel();
			cmdCustomizeMenu = new System.Windows.Forms.Button();
			treJobMenu = new System.Windows.Forms.TreeView();
			Text2 = new VbxTextBox();
			picDashboard = new VbxPanel();
			_lblClient_5 = new VbxTextBox();
			_lblClient_2 = new VbxTextBox();
			_lblClient_4 = new VbxTextBox();
			_lblClient_1 = new VbxTextBox();
			_lblClient_3 = new VbxTextBox();
			_lblClient_0 = new VbxTextBox();
			lblPrcntBudget = new VbxTextBox();
			lblCostsToDate = new VbxTextBox();
			lblTotBudget = new VbxTextBox();
			lblTotContract = new VbxTextBox();
			lblChngBudget = new VbxTextBox();
			lblApprvdChanges = new VbxTextBox();
			lblBudget = new VbxTextBox();
			lblContract = new VbxTextBox();
			Label9 = new System.Windows.Forms.Label();
			Label8 = new System.Windows.Forms.Label();
			Label7 = new System.Windows.Forms.Label();
			Label6 = new System.Windows.Forms.Label();
			Label5 = new System.Windows.Forms.Label();
			Label14 = new System.Windows.Forms.Label();
			Label13 = new System.Windows.Forms.Label();
			Label12 = new System.Windows.Forms.Label();
			Label11 = new System.Windows.Forms.Label();
			Label10 = new System.Windows.Forms.Label();
			Label2 = new System.Windows.Forms.Label();
			Label4 = new System.Windows.Forms.Label();
			Label3 = new System.Windows.Forms.Label();
			Label1 = new System.Windows.Forms.Label();
			Grid1 = new MBGrid();
			mbToolBar1 = new MBToolBar();
			MainMenu1.SuspendLayout();
			StatusBar1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			vbxPanel1.SuspendLayout();
			picDashboard.SuspendLayout();
			this.SuspendLayout();
			// 
			// _Btn_Wnd_0
			// 
			_Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
			_Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
			_Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			_Btn_Wnd_0.FlatAppearance.BorderSize = 0;
			_Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			_Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			_Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			_Btn_Wnd_0.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			_Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
			_Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
			_Btn_Wnd_0.Location = new System.Drawing.Point(5, 56);
			_Btn_Wnd_0.Name = "_Btn_Wnd_0";
			_Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			_Btn_Wnd_0.TabIndex = 56;
			_Btn_Wnd_0.TabStop = false;
			_Btn_Wnd_0.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			_Btn_Wnd_0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			ToolTip1.SetToolTip(_Btn_Wnd_0, "Display lookup window");
			_Btn_Wnd_0.UseVisualStyleBackColor = false;
			_Btn_Wnd_0.Visible = false;
			_Btn_Wnd_0.Click += new System.EventHandler(Btn_Wnd_Click);
			_Btn_Wnd_0.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
			_Btn_Wnd_0.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
			// 
			// _Btn_Sht_0
			// 
			_Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
			_Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
			_Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			_Btn_Sht_0.FlatAppearance.BorderSize = 0;
			_Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			_Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			_Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			_Btn_Sht_0.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			_Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
			_Btn_Sht_0.Image = Properties.Resources.Shortcut;
			_Btn_Sht_0.Location = new System.Drawing.Point(23, 57);
			_Btn_Sht_0.Name = "_Btn_Sht_0";
			_Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			_Btn_Sht_0.TabIndex = 57;
			_Btn_Sht_0.TabStop = false;
			_Btn_Sht_0.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			_Btn_Sht_0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			ToolTip1.SetToolTip(_Btn_Sht_0, "View/Add records");
			_Btn_Sht_0.UseVisualStyleBackColor = false;
			_Btn_Sht_0.Visible = false;
			_Btn_Sht_0.Click += new System.EventHandler(Btn_Sht_Click);
			_Btn_Sht_0.MouseEnter += new System.EventHandler(Btn_Sht_MouseEnter);
			_Btn_Sht_0.MouseLeave += new System.EventHandler(Btn_Sht_MouseLeave);
			// 
			// btnGtx
			// 
			btnGtx.BackColor = System.Drawing.SystemColors.Control;
			btnGtx.Cursor = System.Windows.Forms.Cursors.Default;
			btnGtx.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			btnGtx.FlatAppearance.BorderSize = 0;
			btnGtx.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			btnGtx.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			btnGtx.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnGtx.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnGtx.ForeColor = System.Drawing.SystemColors.ControlText;
			btnGtx.Image = (System.Drawing.Image)resources.GetObject("btnGtx.Image");
			btnGtx.Location = new System.Drawing.Point(236, 73);
			btnGtx.Name = "btnGtx";
			btnGtx.RightToLeft = System.Windows.Forms.RightToLeft.No;
			btnGtx.Size = new System.Drawing.Size(20, 23);
			btnGtx.TabIndex = 57;
			btnGtx.TabStop = false;
			btnGtx.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			btnGtx.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			ToolTip1.SetToolTip(btnGtx, "Display lookup window");
			btnGtx.UseVisualStyleBackColor = false;
			btnGtx.Visible = false;
			// 
			// MainMenu1
			// 
			MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Options, Mnu_Help });
			MainMenu1.Location = new System.Drawing.Point(0, 0);
			MainMenu1.Name = "MainMenu1";
			MainMenu1.Size = new System.Drawing.Size(787, 24);
			MainMenu1.TabIndex = 40;
			// 
			// Mnu_File
			// 
			Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Print, toolStripSeparator1, Mnu_Exit });
			Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			Mnu_File.Name = "Mnu_File";
			Mnu_File.Size = new System.Drawing.Size(37, 20);
			Mnu_File.Text = "&File";
			// 
			// Mnu_Print
			// 
			Mnu_Print.Name = "Mnu_Print";
			Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
			Mnu_Print.Size = new System.Drawing.Size(140, 22);
			Mnu_Print.Text = "&Print";
			Mnu_Print.Click += new System.EventHandler(Mnu_Print_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
			// 
			// Mnu_Exit
			// 
			Mnu_Exit.Name = "Mnu_Exit";
			Mnu_Exit.Size = new System.Drawing.Size(140, 22);
			Mnu_Exit.Text = "E&xit";
			Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
			// 
			// Mnu_Options
			// 
			Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_RefreshGrid });
			Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			Mnu_Options.Name = "Mnu_Options";
			Mnu_Options.Size = new System.Drawing.Size(61, 20);
			Mnu_Options.Text = "&Options";
			// 
			// Mnu_RefreshGrid
			// 
			Mnu_RefreshGrid.Name = "Mnu_RefreshGrid";
			Mnu_RefreshGrid.Size = new System.Drawing.Size(152, 22);
			Mnu_RefreshGrid.Tag = "NOTSECURE";
			Mnu_RefreshGrid.Text = "&Refresh Grid";
			Mnu_RefreshGrid.Click += new System.EventHandler(Mnu_RefreshGrid_Click);
			// 
			// Mnu_Help
			// 
			Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Context });
			Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			Mnu_Help.Name = "Mnu_Help";
			Mnu_Help.Size = new System.Drawing.Size(44, 20);
			Mnu_Help.Text = "&Help";
			// 
			// Mnu_Context
			// 
			Mnu_Context.Name = "Mnu_Context";
			Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			Mnu_Context.Size = new System.Drawing.Size(195, 22);
			Mnu_Context.Text = "&About this Window";
			Mnu_Context.Click += new System.EventHandler(Mnu_Context_Click);
			// 
			// Combo2
			// 
			Combo2.BackColor = System.Drawing.SystemColors.Window;
			Combo2.Cursor = System.Windows.Forms.Cursors.Default;
			Combo2.DataChanged = false;
			Combo2.DataField = "";
			Combo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			Combo2.DropDownStyleIsDropDown = false;
			Combo2.ForeColor = System.Drawing.SystemColors.WindowText;
			Combo2.HasChangeHistory = false;
			Combo2.Location = new System.Drawing.Point(331, 60);
			Combo2.Name = "Combo2";
			Combo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Combo2.Size = new System.Drawing.Size(200, 23);
			Combo2.TabIndex = 1;
			Combo2.Tag = "ND";
			Combo2.SelectedIndexChanged += new System.EventHandler(Combo2_SelectedIndexChanged);
			// 
			// cmdDrillDown
			// 
			cmdDrillDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			cmdDrillDown.BackColor = System.Drawing.SystemColors.Control;
			cmdDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
			cmdDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
			cmdDrillDown.Location = new System.Drawing.Point(686, 58);
			cmdDrillDown.Name = "cmdDrillDown";
			cmdDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
			cmdDrillDown.Size = new System.Drawing.Size(90, 25);
			cmdDrillDown.TabIndex = 40;
			cmdDrillDown.TabStop = false;
			cmdDrillDown.Text = "Drill Down";
			cmdDrillDown.UseVisualStyleBackColor = true;
			cmdDrillDown.Click += new System.EventHandler(cmdDrillDown_Click);
			// 
			// Label15
			// 
			Label15.AutoSize = true;
			Label15.BackColor = System.Drawing.SystemColors.Control;
			Label15.Cursor = System.Windows.Forms.Cursors.Default;
			Label15.ForeColor = System.Drawing.SystemColors.WindowText;
			Label15.Location = new System.Drawing.Point(251, 64);
			Label15.Name = "Label15";
			Label15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label15.Size = new System.Drawing.Size(77, 15);
			Label15.TabIndex = 42;
			Label15.Text = "Hot List Filter";
			Label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_1
			// 
			_Text1_1.AcceptsReturn = true;
			_Text1_1.BackColor = System.Drawing.SystemColors.Window;
			_Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			_Text1_1.DataChanged = true;
			_Text1_1.DataField = "mscfld.jobjdk";
			_Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			_Text1_1.HasChangeHistory = false;
			_Text1_1.HideCaret = false;
			_Text1_1.IsGridTextBox = false;
			_Text1_1.KillF7Default = false;
			_Text1_1.Location = new System.Drawing.Point(40, 60);
			_Text1_1.MaxLength = 0;
			_Text1_1.Name = "_Text1_1";
			_Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Text1_1.SelectTextOnEnter = true;
			_Text1_1.Size = new System.Drawing.Size(160, 23);
			_Text1_1.SuppressMessages = false;
			_Text1_1.SuppressSelectOnFocus = false;
			_Text1_1.TabIndex = 0;
			_Text1_1.Tag = " ";
			_Text1_1.Text = "Job#";
			_Text1_1.UnderlineColor = System.Drawing.Color.Red;
			_Text1_1.Enter += new System.EventHandler(Text1_Enter);
			_Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			_Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			_Text1_1.Leave += new System.EventHandler(Text1_Leave);
			// 
			// StatusBar1
			// 
			StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StatuBar1 });
			StatusBar1.Location = new System.Drawing.Point(0, 490);
			StatusBar1.Name = "StatusBar1";
			StatusBar1.Size = new System.Drawing.Size(787, 22);
			StatusBar1.SizingGrip = false;
			StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			StatuBar1.Name = "StatuBar1";
			StatuBar1.Size = new System.Drawing.Size(772, 17);
			StatuBar1.Spring = true;
			StatuBar1.Text = "toolStripStatusLabel1";
			StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitContainer1
			// 
			splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			splitContainer1.Location = new System.Drawing.Point(0, 86);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(vbxPanel1);
			splitContainer1.Panel1.Controls.Add(treJobMenu);
			splitContainer1.Panel2.Controls.Add(btnGtx);
			splitContainer1.Panel2.Controls.Add(Text2);
			splitContainer1.Panel2.Controls.Add(picDashboard);
			splitContainer1.Panel2.Controls.Add(Grid1);
			splitContainer1.Size = new System.Drawing.Size(787, 399);
			splitContainer1.SplitterDistance = 218;
			splitContainer1.SplitterWidth = 6;
			splitContainer1.TabIndex = 2;
			splitContainer1.TabStop = false;
			splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(splitContainer1_SplitterMoved);
			// 
			// vbxPanel1
			// 
			vbxPanel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			vbxPanel1.Controls.Add(cmdCustomizeMenu);
			vbxPanel1.CurrentX = 0;
			vbxPanel1.CurrentY = 0;
			vbxPanel1.DataField = "";
			vbxPanel1.DrawMode = 0;
			vbxPanel1.DrawStyle = 0;
			vbxPanel1.DrawWidth = 1;
			vbxPanel1.FillColor = System.Drawing.SystemColors.ControlText;
			vbxPanel1.FillStyle = 0;
			vbxPanel1.Location = new System.Drawing.Point(0, 373);
			vbxPanel1.MouseIcon = null;
			vbxPanel1.Name = "vbxPanel1";
			vbxPanel1.PaintBackground = true;
			vbxPanel1.Redraw = true;
			vbxPanel1.Size = new System.Drawing.Size(215, 26);
			vbxPanel1.TabIndex = 3;
			stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat1.Trimming = System.Drawing.StringTrimming.None;
			vbxPanel1.TextWidthStringFormat = stringFormat1;
			// 
			// cmdCustomizeMenu
			// 
			cmdCustomizeMenu.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			cmdCustomizeMenu.BackColor = System.Drawing.SystemColors.Control;
			cmdCustomizeMenu.Cursor = System.Windows.Forms.Cursors.Default;
			cmdCustomizeMenu.ForeColor = System.Drawing.SystemColors.ControlText;
			cmdCustomizeMenu.Location = new System.Drawing.Point(12, 0);
			cmdCustomizeMenu.Name = "cmdCustomizeMenu";
			cmdCustomizeMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			cmdCustomizeMenu.Size = new System.Drawing.Size(203, 25);
			cmdCustomizeMenu.TabIndex = 5;
			cmdCustomizeMenu.TabStop = false;
			cmdCustomizeMenu.Text = "Customize Project Work Center Menu";
			cmdCustomizeMenu.UseVisualStyleBackColor = true;
			cmdCustomizeMenu.Click += new System.EventHandler(cmdCustomizeMenu_Click);
			// 
			// treJobMenu
			// 
			treJobMenu.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			treJobMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			treJobMenu.Cursor = System.Windows.Forms.Cursors.Arrow;
			treJobMenu.FullRowSelect = true;
			treJobMenu.HideSelection = false;
			treJobMenu.Indent = 24;
			treJobMenu.Location = new System.Drawing.Point(12, 5);
			treJobMenu.Name = "treJobMenu";
			treJobMenu.Size = new System.Drawing.Size(203, 363);
			treJobMenu.TabIndex = 2;
			treJobMenu.DoubleClick += new System.EventHandler(treJobMenu_DblClick);
			treJobMenu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(treJobMenu_KeyPress);
			// 
			// Text2
			// 
			Text2.AcceptsReturn = true;
			Text2.BackColor = System.Drawing.SystemColors.Window;
			Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			Text2.DataChanged = true;
			Text2.DataField = "";
			Text2.Enabled = false;
			Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			Text2.HasChangeHistory = false;
			Text2.HideCaret = false;
			Text2.IsGridTextBox = false;
			Text2.KillF7Default = false;
			Text2.Location = new System.Drawing.Point(110, 73);
			Text2.MaxLength = 0;
			Text2.Name = "Text2";
			Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Text2.SelectTextOnEnter = true;
			Text2.Size = new System.Drawing.Size(120, 16);
			Text2.SuppressMessages = false;
			Text2.SuppressSelectOnFocus = false;
			Text2.TabIndex = 5;
			Text2.Tag = " ";
			Text2.Text = "Dummy textbox for grid";
			Text2.UnderlineColor = System.Drawing.Color.Red;
			Text2.Visible = false;
			// 
			// picDashboard
			// 
			picDashboard.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			picDashboard.AutoSize = true;
			picDashboard.BackColor = System.Drawing.SystemColors.Control;
			picDashboard.Controls.Add(_lblClient_5);
			picDashboard.Controls.Add(_lblClient_2);
			picDashboard.Controls.Add(_lblClient_4);
			picDashboard.Controls.Add(_lblClient_1);
			picDashboard.Controls.Add(_lblClient_3);
			picDashboard.Controls.Add(_lblClient_0);
			picDashboard.Controls.Add(lblPrcntBudget);
			picDashboard.Controls.Add(lblCostsToDate);
			picDashboard.Controls.Add(lblTotBudget);
			picDashboard.Controls.Add(lblTotContract);
			picDashboard.Controls.Add(lblChngBudget);
			picDashboard.Controls.Add(lblApprvdChanges);
			picDashboard.Controls.Add(lblBudget);
			picDashboard.Controls.Add(lblContract);
			picDashboard.Controls.Add(Label9);
			picDashboard.Controls.Add(Label8);
			picDashboard.Controls.Add(Label7);
			picDashboard.Controls.Add(Label6);
			picDashboard.Controls.Add(Label5);
			picDashboard.Controls.Add(Label14);
			picDashboard.Controls.Add(Label13);
			picDashboard.Controls.Add(Label12);
			picDashboard.Controls.Add(Label11);
			picDashboard.Controls.Add(Label10);
			picDashboard.Controls.Add(Label2);
			picDashboard.Controls.Add(Label4);
			picDashboard.Controls.Add(Label3);
			picDashboard.Controls.Add(Label1);
			picDashboard.CurrentX = 0;
			picDashboard.CurrentY = 0;
			picDashboard.Cursor = System.Windows.Forms.Cursors.Default;
			picDashboard.DataField = "";
			picDashboard.DrawMode = 0;
			picDashboard.DrawStyle = 0;
			picDashboard.DrawWidth = 1;
			picDashboard.FillColor = System.Drawing.SystemColors.ControlText;
			picDashboard.FillStyle = 0;
			picDashboard.ForeColor = System.Drawing.SystemColors.WindowText;
			picDashboard.Location = new System.Drawing.Point(0, 193);
			picDashboard.MouseIcon = null;
			picDashboard.Name = "picDashboard";
			picDashboard.PaintBackground = true;
			picDashboard.Redraw = true;
			picDashboard.RightToLeft = System.Windows.Forms.RightToLeft.No;
			picDashboard.Size = new System.Drawing.Size(540, 205);
			picDashboard.TabIndex = 4;
			stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat2.Trimming = System.Drawing.StringTrimming.None;
			picDashboard.TextWidthStringFormat = stringFormat2;
			// 
			// _lblClient_5
			// 
			_lblClient_5.BackColor = System.Drawing.SystemColors.Window;
			_lblClient_5.DataChanged = true;
			_lblClient_5.DataField = "";
			_lblClient_5.ForeColor = System.Drawing.SystemColors.WindowText;
			_lblClient_5.HasChangeHistory = false;
			_lblClient_5.HideCaret = false;
			_lblClient_5.IsGridTextBox = false;
			_lblClient_5.KillF7Default = false;
			_lblClient_5.Location = new System.Drawing.Point(413, 57);
			_lblClient_5.Name = "_lblClient_5";
			_lblClient_5.ReadOnly = true;
			_lblClient_5.SelectTextOnEnter = true;
			_lblClient_5.Size = new System.Drawing.Size(116, 23);
			_lblClient_5.SuppressMessages = false;
			_lblClient_5.SuppressSelectOnFocus = false;
			_lblClient_5.TabIndex = 35;
			_lblClient_5.TabStop = false;
			_lblClient_5.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _lblClient_2
			// 
			_lblClient_2.BackColor = System.Drawing.SystemColors.Window;
			_lblClient_2.DataChanged = true;
			_lblClient_2.DataField = "";
			_lblClient_2.ForeColor = System.Drawing.SystemColors.WindowText;
			_lblClient_2.HasChangeHistory = false;
			_lblClient_2.HideCaret = false;
			_lblClient_2.IsGridTextBox = false;
			_lblClient_2.KillF7Default = false;
			_lblClient_2.Location = new System.Drawing.Point(132, 57);
			_lblClient_2.Name = "_lblClient_2";
			_lblClient_2.ReadOnly = true;
			_lblClient_2.SelectTextOnEnter = true;
			_lblClient_2.Size = new System.Drawing.Size(200, 23);
			_lblClient_2.SuppressMessages = false;
			_lblClient_2.SuppressSelectOnFocus = false;
			_lblClient_2.TabIndex = 28;
			_lblClient_2.TabStop = false;
			_lblClient_2.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _lblClient_4
			// 
			_lblClient_4.BackColor = System.Drawing.SystemColors.Window;
			_lblClient_4.DataChanged = true;
			_lblClient_4.DataField = "";
			_lblClient_4.ForeColor = System.Drawing.SystemColors.WindowText;
			_lblClient_4.HasChangeHistory = false;
			_lblClient_4.HideCaret = false;
			_lblClient_4.IsGridTextBox = false;
			_lblClient_4.KillF7Default = false;
			_lblClient_4.Location = new System.Drawing.Point(413, 30);
			_lblClient_4.Name = "_lblClient_4";
			_lblClient_4.ReadOnly = true;
			_lblClient_4.SelectTextOnEnter = true;
			_lblClient_4.Size = new System.Drawing.Size(116, 23);
			_lblClient_4.SuppressMessages = false;
			_lblClient_4.SuppressSelectOnFocus = false;
			_lblClient_4.TabIndex = 33;
			_lblClient_4.TabStop = false;
			_lblClient_4.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _lblClient_1
			// 
			_lblClient_1.BackColor = System.Drawing.SystemColors.Window;
			_lblClient_1.DataChanged = true;
			_lblClient_1.DataField = "";
			_lblClient_1.ForeColor = System.Drawing.SystemColors.WindowText;
			_lblClient_1.HasChangeHistory = false;
			_lblClient_1.HideCaret = false;
			_lblClient_1.IsGridTextBox = false;
			_lblClient_1.KillF7Default = false;
			_lblClient_1.Location = new System.Drawing.Point(132, 30);
			_lblClient_1.Name = "_lblClient_1";
			_lblClient_1.ReadOnly = true;
			_lblClient_1.SelectTextOnEnter = true;
			_lblClient_1.Size = new System.Drawing.Size(200, 23);
			_lblClient_1.SuppressMessages = false;
			_lblClient_1.SuppressSelectOnFocus = false;
			_lblClient_1.TabIndex = 27;
			_lblClient_1.TabStop = false;
			_lblClient_1.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _lblClient_3
			// 
			_lblClient_3.BackColor = System.Drawing.SystemColors.Window;
			_lblClient_3.DataChanged = true;
			_lblClient_3.DataField = "";
			_lblClient_3.ForeColor = System.Drawing.SystemColors.WindowText;
			_lblClient_3.HasChangeHistory = false;
			_lblClient_3.HideCaret = false;
			_lblClient_3.IsGridTextBox = false;
			_lblClient_3.KillF7Default = false;
			_lblClient_3.Location = new System.Drawing.Point(413, 3);
			_lblClient_3.Name = "_lblClient_3";
			_lblClient_3.ReadOnly = true;
			_lblClient_3.SelectTextOnEnter = true;
			_lblClient_3.Size = new System.Drawing.Size(116, 23);
			_lblClient_3.SuppressMessages = false;
			_lblClient_3.SuppressSelectOnFocus = false;
			_lblClient_3.TabIndex = 31;
			_lblClient_3.TabStop = false;
			_lblClient_3.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _lblClient_0
			// 
			_lblClient_0.BackColor = System.Drawing.SystemColors.Window;
			_lblClient_0.DataChanged = true;
			_lblClient_0.DataField = "";
			_lblClient_0.ForeColor = System.Drawing.SystemColors.WindowText;
			_lblClient_0.HasChangeHistory = false;
			_lblClient_0.HideCaret = false;
			_lblClient_0.IsGridTextBox = false;
			_lblClient_0.KillF7Default = false;
			_lblClient_0.Location = new System.Drawing.Point(132, 3);
			_lblClient_0.Name = "_lblClient_0";
			_lblClient_0.ReadOnly = true;
			_lblClient_0.SelectTextOnEnter = true;
			_lblClient_0.Size = new System.Drawing.Size(200, 23);
			_lblClient_0.SuppressMessages = false;
			_lblClient_0.SuppressSelectOnFocus = false;
			_lblClient_0.TabIndex = 26;
			_lblClient_0.TabStop = false;
			_lblClient_0.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblPrcntBudget
			// 
			lblPrcntBudget.BackColor = System.Drawing.SystemColors.Window;
			lblPrcntBudget.DataChanged = true;
			lblPrcntBudget.DataField = "";
			lblPrcntBudget.ForeColor = System.Drawing.SystemColors.WindowText;
			lblPrcntBudget.HasChangeHistory = false;
			lblPrcntBudget.HideCaret = false;
			lblPrcntBudget.IsGridTextBox = false;
			lblPrcntBudget.KillF7Default = false;
			lblPrcntBudget.Location = new System.Drawing.Point(413, 179);
			lblPrcntBudget.Name = "lblPrcntBudget";
			lblPrcntBudget.ReadOnly = true;
			lblPrcntBudget.SelectTextOnEnter = true;
			lblPrcntBudget.Size = new System.Drawing.Size(116, 23);
			lblPrcntBudget.SuppressMessages = false;
			lblPrcntBudget.SuppressSelectOnFocus = false;
			lblPrcntBudget.TabIndex = 24;
			lblPrcntBudget.TabStop = false;
			lblPrcntBudget.Text = "88%";
			lblPrcntBudget.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblPrcntBudget.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblCostsToDate
			// 
			lblCostsToDate.BackColor = System.Drawing.SystemColors.Window;
			lblCostsToDate.DataChanged = true;
			lblCostsToDate.DataField = "";
			lblCostsToDate.ForeColor = System.Drawing.SystemColors.WindowText;
			lblCostsToDate.HasChangeHistory = false;
			lblCostsToDate.HideCaret = false;
			lblCostsToDate.IsGridTextBox = false;
			lblCostsToDate.KillF7Default = false;
			lblCostsToDate.Location = new System.Drawing.Point(132, 179);
			lblCostsToDate.Name = "lblCostsToDate";
			lblCostsToDate.ReadOnly = true;
			lblCostsToDate.SelectTextOnEnter = true;
			lblCostsToDate.Size = new System.Drawing.Size(116, 23);
			lblCostsToDate.SuppressMessages = false;
			lblCostsToDate.SuppressSelectOnFocus = false;
			lblCostsToDate.TabIndex = 22;
			lblCostsToDate.TabStop = false;
			lblCostsToDate.Text = "$786,968.56";
			lblCostsToDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblCostsToDate.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblTotBudget
			// 
			lblTotBudget.BackColor = System.Drawing.SystemColors.Window;
			lblTotBudget.DataChanged = true;
			lblTotBudget.DataField = "";
			lblTotBudget.ForeColor = System.Drawing.SystemColors.WindowText;
			lblTotBudget.HasChangeHistory = false;
			lblTotBudget.HideCaret = false;
			lblTotBudget.IsGridTextBox = false;
			lblTotBudget.KillF7Default = false;
			lblTotBudget.Location = new System.Drawing.Point(413, 152);
			lblTotBudget.Name = "lblTotBudget";
			lblTotBudget.ReadOnly = true;
			lblTotBudget.SelectTextOnEnter = true;
			lblTotBudget.Size = new System.Drawing.Size(116, 23);
			lblTotBudget.SuppressMessages = false;
			lblTotBudget.SuppressSelectOnFocus = false;
			lblTotBudget.TabIndex = 20;
			lblTotBudget.TabStop = false;
			lblTotBudget.Text = "$888,814.10";
			lblTotBudget.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblTotBudget.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblTotContract
			// 
			lblTotContract.BackColor = System.Drawing.SystemColors.Window;
			lblTotContract.DataChanged = true;
			lblTotContract.DataField = "";
			lblTotContract.ForeColor = System.Drawing.SystemColors.WindowText;
			lblTotContract.HasChangeHistory = false;
			lblTotContract.HideCaret = false;
			lblTotContract.IsGridTextBox = false;
			lblTotContract.KillF7Default = false;
			lblTotContract.Location = new System.Drawing.Point(132, 152);
			lblTotContract.Name = "lblTotContract";
			lblTotContract.ReadOnly = true;
			lblTotContract.SelectTextOnEnter = true;
			lblTotContract.Size = new System.Drawing.Size(116, 23);
			lblTotContract.SuppressMessages = false;
			lblTotContract.SuppressSelectOnFocus = false;
			lblTotContract.TabIndex = 13;
			lblTotContract.TabStop = false;
			lblTotContract.Text = "$1,159,635.00";
			lblTotContract.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblTotContract.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblChngBudget
			// 
			lblChngBudget.BackColor = System.Drawing.SystemColors.Window;
			lblChngBudget.DataChanged = true;
			lblChngBudget.DataField = "";
			lblChngBudget.ForeColor = System.Drawing.SystemColors.WindowText;
			lblChngBudget.HasChangeHistory = false;
			lblChngBudget.HideCaret = false;
			lblChngBudget.IsGridTextBox = false;
			lblChngBudget.KillF7Default = false;
			lblChngBudget.Location = new System.Drawing.Point(413, 125);
			lblChngBudget.Name = "lblChngBudget";
			lblChngBudget.ReadOnly = true;
			lblChngBudget.SelectTextOnEnter = true;
			lblChngBudget.Size = new System.Drawing.Size(116, 23);
			lblChngBudget.SuppressMessages = false;
			lblChngBudget.SuppressSelectOnFocus = false;
			lblChngBudget.TabIndex = 19;
			lblChngBudget.TabStop = false;
			lblChngBudget.Text = "$62,164.64";
			lblChngBudget.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblChngBudget.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblApprvdChanges
			// 
			lblApprvdChanges.BackColor = System.Drawing.SystemColors.Window;
			lblApprvdChanges.DataChanged = true;
			lblApprvdChanges.DataField = "";
			lblApprvdChanges.ForeColor = System.Drawing.SystemColors.WindowText;
			lblApprvdChanges.HasChangeHistory = false;
			lblApprvdChanges.HideCaret = false;
			lblApprvdChanges.IsGridTextBox = false;
			lblApprvdChanges.KillF7Default = false;
			lblApprvdChanges.Location = new System.Drawing.Point(132, 125);
			lblApprvdChanges.Name = "lblApprvdChanges";
			lblApprvdChanges.ReadOnly = true;
			lblApprvdChanges.SelectTextOnEnter = true;
			lblApprvdChanges.Size = new System.Drawing.Size(116, 23);
			lblApprvdChanges.SuppressMessages = false;
			lblApprvdChanges.SuppressSelectOnFocus = false;
			lblApprvdChanges.TabIndex = 11;
			lblApprvdChanges.TabStop = false;
			lblApprvdChanges.Text = "$135,648.35";
			lblApprvdChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblApprvdChanges.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblBudget
			// 
			lblBudget.BackColor = System.Drawing.SystemColors.Window;
			lblBudget.DataChanged = true;
			lblBudget.DataField = "";
			lblBudget.ForeColor = System.Drawing.SystemColors.WindowText;
			lblBudget.HasChangeHistory = false;
			lblBudget.HideCaret = false;
			lblBudget.IsGridTextBox = false;
			lblBudget.KillF7Default = false;
			lblBudget.Location = new System.Drawing.Point(413, 98);
			lblBudget.Name = "lblBudget";
			lblBudget.ReadOnly = true;
			lblBudget.SelectTextOnEnter = true;
			lblBudget.Size = new System.Drawing.Size(116, 23);
			lblBudget.SuppressMessages = false;
			lblBudget.SuppressSelectOnFocus = false;
			lblBudget.TabIndex = 16;
			lblBudget.TabStop = false;
			lblBudget.Text = "$826,649.46";
			lblBudget.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblBudget.UnderlineColor = System.Drawing.Color.Red;
			// 
			// lblContract
			// 
			lblContract.BackColor = System.Drawing.SystemColors.Window;
			lblContract.DataChanged = true;
			lblContract.DataField = "";
			lblContract.ForeColor = System.Drawing.SystemColors.WindowText;
			lblContract.HasChangeHistory = false;
			lblContract.HideCaret = false;
			lblContract.IsGridTextBox = false;
			lblContract.KillF7Default = false;
			lblContract.Location = new System.Drawing.Point(132, 98);
			lblContract.Name = "lblContract";
			lblContract.ReadOnly = true;
			lblContract.SelectTextOnEnter = true;
			lblContract.Size = new System.Drawing.Size(116, 23);
			lblContract.SuppressMessages = false;
			lblContract.SuppressSelectOnFocus = false;
			lblContract.TabIndex = 9;
			lblContract.TabStop = false;
			lblContract.Text = "$1,023,986.65";
			lblContract.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lblContract.UnderlineColor = System.Drawing.Color.Red;
			// 
			// Label9
			// 
			Label9.BackColor = System.Drawing.SystemColors.Control;
			Label9.Cursor = System.Windows.Forms.Cursors.Default;
			Label9.ForeColor = System.Drawing.SystemColors.WindowText;
			Label9.Location = new System.Drawing.Point(337, 60);
			Label9.Name = "Label9";
			Label9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label9.Size = new System.Drawing.Size(75, 15);
			Label9.TabIndex = 36;
			Label9.Text = "Cell";
			Label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label8
			// 
			Label8.BackColor = System.Drawing.SystemColors.Control;
			Label8.Cursor = System.Windows.Forms.Cursors.Default;
			Label8.ForeColor = System.Drawing.SystemColors.WindowText;
			Label8.Location = new System.Drawing.Point(337, 33);
			Label8.Name = "Label8";
			Label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label8.Size = new System.Drawing.Size(75, 15);
			Label8.TabIndex = 34;
			Label8.Text = "Fax";
			Label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label7
			// 
			Label7.BackColor = System.Drawing.SystemColors.Control;
			Label7.Cursor = System.Windows.Forms.Cursors.Default;
			Label7.ForeColor = System.Drawing.SystemColors.WindowText;
			Label7.Location = new System.Drawing.Point(337, 6);
			Label7.Name = "Label7";
			Label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label7.Size = new System.Drawing.Size(75, 15);
			Label7.TabIndex = 32;
			Label7.Text = "Phone";
			Label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label6
			// 
			Label6.BackColor = System.Drawing.SystemColors.Control;
			Label6.Cursor = System.Windows.Forms.Cursors.Default;
			Label6.ForeColor = System.Drawing.SystemColors.WindowText;
			Label6.Location = new System.Drawing.Point(5, 60);
			Label6.Name = "Label6";
			Label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label6.Size = new System.Drawing.Size(125, 15);
			Label6.TabIndex = 30;
			Label6.Text = "Email";
			Label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label5
			// 
			Label5.BackColor = System.Drawing.SystemColors.Control;
			Label5.Cursor = System.Windows.Forms.Cursors.Default;
			Label5.ForeColor = System.Drawing.SystemColors.WindowText;
			Label5.Location = new System.Drawing.Point(5, 33);
			Label5.Name = "Label5";
			Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label5.Size = new System.Drawing.Size(125, 15);
			Label5.TabIndex = 29;
			Label5.Text = "Contact";
			Label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label14
			// 
			Label14.BackColor = System.Drawing.SystemColors.Control;
			Label14.Cursor = System.Windows.Forms.Cursors.Default;
			Label14.ForeColor = System.Drawing.SystemColors.WindowText;
			Label14.Location = new System.Drawing.Point(288, 182);
			Label14.Name = "Label14";
			Label14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label14.Size = new System.Drawing.Size(125, 15);
			Label14.TabIndex = 25;
			Label14.Text = "Costs as % Budget";
			Label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label13
			// 
			Label13.BackColor = System.Drawing.SystemColors.Control;
			Label13.Cursor = System.Windows.Forms.Cursors.Default;
			Label13.ForeColor = System.Drawing.SystemColors.WindowText;
			Label13.Location = new System.Drawing.Point(5, 182);
			Label13.Name = "Label13";
			Label13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label13.Size = new System.Drawing.Size(125, 15);
			Label13.TabIndex = 23;
			Label13.Text = "Costs to Date";
			Label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label12
			// 
			Label12.BackColor = System.Drawing.SystemColors.Control;
			Label12.Cursor = System.Windows.Forms.Cursors.Default;
			Label12.ForeColor = System.Drawing.SystemColors.WindowText;
			Label12.Location = new System.Drawing.Point(288, 155);
			Label12.Name = "Label12";
			Label12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label12.Size = new System.Drawing.Size(125, 15);
			Label12.TabIndex = 21;
			Label12.Text = "Total Budget";
			Label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label11
			// 
			Label11.BackColor = System.Drawing.SystemColors.Control;
			Label11.Cursor = System.Windows.Forms.Cursors.Default;
			Label11.ForeColor = System.Drawing.SystemColors.WindowText;
			Label11.Location = new System.Drawing.Point(288, 128);
			Label11.Name = "Label11";
			Label11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label11.Size = new System.Drawing.Size(125, 15);
			Label11.TabIndex = 18;
			Label11.Text = "Budget for Changes";
			Label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label10
			// 
			Label10.BackColor = System.Drawing.SystemColors.Control;
			Label10.Cursor = System.Windows.Forms.Cursors.Default;
			Label10.ForeColor = System.Drawing.SystemColors.WindowText;
			Label10.Location = new System.Drawing.Point(288, 101);
			Label10.Name = "Label10";
			Label10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label10.Size = new System.Drawing.Size(125, 15);
			Label10.TabIndex = 17;
			Label10.Text = "Original Budget";
			Label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label2
			// 
			Label2.BackColor = System.Drawing.SystemColors.Control;
			Label2.Cursor = System.Windows.Forms.Cursors.Default;
			Label2.ForeColor = System.Drawing.SystemColors.WindowText;
			Label2.Location = new System.Drawing.Point(5, 128);
			Label2.Name = "Label2";
			Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label2.Size = new System.Drawing.Size(125, 15);
			Label2.TabIndex = 15;
			Label2.Text = "Approved Changes";
			Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label4
			// 
			Label4.BackColor = System.Drawing.SystemColors.Control;
			Label4.Cursor = System.Windows.Forms.Cursors.Default;
			Label4.ForeColor = System.Drawing.SystemColors.WindowText;
			Label4.Location = new System.Drawing.Point(5, 6);
			Label4.Name = "Label4";
			Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label4.Size = new System.Drawing.Size(125, 15);
			Label4.TabIndex = 14;
			Label4.Text = "Client";
			Label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label3
			// 
			Label3.BackColor = System.Drawing.SystemColors.Control;
			Label3.Cursor = System.Windows.Forms.Cursors.Default;
			Label3.ForeColor = System.Drawing.SystemColors.WindowText;
			Label3.Location = new System.Drawing.Point(5, 155);
			Label3.Name = "Label3";
			Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label3.Size = new System.Drawing.Size(125, 15);
			Label3.TabIndex = 12;
			Label3.Text = "Total Contract";
			Label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label1
			// 
			Label1.BackColor = System.Drawing.SystemColors.Control;
			Label1.Cursor = System.Windows.Forms.Cursors.Default;
			Label1.ForeColor = System.Drawing.SystemColors.WindowText;
			Label1.Location = new System.Drawing.Point(5, 101);
			Label1.Name = "Label1";
			Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			Label1.Size = new System.Drawing.Size(125, 15);
			Label1.TabIndex = 10;
			Label1.Text = "Contract Amount";
			Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Grid1
			// 
			Grid1.AllowBigSelection = false;
			Grid1.AllowColumnAccessToHiddenRows = false;
			Grid1.AllowUserToResizeColumns = true;
			Grid1.AllowUserToResizeRows = false;
			Grid1.AlternateGridColors = true;
			Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			Grid1.BackColor = System.Drawing.SystemColors.Window;
			Grid1.BackColorBkg = System.Drawing.Color.Gray;
			Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
			Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			Grid1.Calendar = false;
			Grid1.CellAlignment = 1;
			Grid1.CellBackColor = System.Drawing.Color.White;
			Grid1.CellFontBold = false;
			Grid1.CellFontItalic = false;
			Grid1.CellFontName = "Segoe UI";
			Grid1.CellFontSize = 9f;
			Grid1.CellFontStrikeThrough = false;
			Grid1.CellFontUnderline = false;
			Grid1.CellFontWidth = 9f;
			Grid1.CellForeColor = System.Drawing.Color.Black;
			Grid1.CellHeaderPicture = null;
			Grid1.CellPicture = null;
			Grid1.CellPictureAlignment = 0;
			Grid1.Clip = "";
			Grid1.Col = 1;
			Grid1.Cols = 81;
			Grid1.ColSel = 1;
			Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
			Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
			Grid1.ColumnHeadersVisible = true;
			Grid1.ColumnHeaderText = "";
			Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
			Grid1.CtlEnabled = true;
			Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
			Grid1.CtlText = "";
			Grid1.CurrentCellEnabled = true;
			Grid1.CurrentCellHasChangeHistory = false;
			Grid1.CurrentCellOverridden = false;
			Grid1.CursorDirection = 0;
			Grid1.FillRepeat = false;
			Grid1.FixedCols = 1;
			Grid1.FixedRows = 1;
			Grid1.FocusRect = false;
			Grid1.FontWidth = 9f;
			Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
			Grid1.ForeColorSel = System.Drawing.Color.White;
			Grid1.FormatString = "";
			Grid1.GridColor = System.Drawing.Color.Silver;
			Grid1.GridColorFixed = System.Drawing.Color.Black;
			Grid1.GridLinesVisible = true;
			Grid1.GridLineWidth = 1;
			Grid1.HorisontalGridLinesVisibleOnly = true;
			Grid1.IsGridWorkingControl = false;
			Grid1.IsShowingChangeHistory = false;
			Grid1.KeepLineGuidsWithRowContent = false;
			Grid1.KillHighlight = false;
			Grid1.LeftCol = 1;
			Grid1.Location = new System.Drawing.Point(-4, 2);
			Grid1.Lookup = false;
			Grid1.MaxRows = 5000;
			Grid1.MouseIcon = null;
			Grid1.Name = "Grid1";
			Grid1.NoEditFlag = false;
			Grid1.Outlook = false;
			Grid1.Picklist = false;
			Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
			Grid1.PictureType = 0;
			Grid1.Quicklist = false;
			Grid1.Redraw = false;
			Grid1.Row = 1;
			Grid1.RowHeadersVisible = true;
			Grid1.RowHeightMin = 0;
			Grid1.Rows = 20;
			Grid1.RowSel = 1;
			Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			Grid1.ScrollTrack = false;
			Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			Grid1.Shortcut = false;
			Grid1.Size = new System.Drawing.Size(566, 188);
			Grid1.SuppressEnterCell = false;
			Grid1.SuppressLeaveCell = false;
			Grid1.SupressDefault = false;
			Grid1.TabIndex = 3;
			Grid1.Tag = "";
			Grid1.TextDefault = "";
			Grid1.TextDisplay = true;
			Grid1.TextOffset = 0;
			Grid1.TopRow = 1;
			Grid1.UserTag1 = "";
			Grid1.WordWrap = false;
			Grid1.DblClick += new MBGrid.DblClickHandler(Grid1_DblClick);
			Grid1.Leave += new System.EventHandler(Grid1_Leave);
			Grid1.Enter += new System.EventHandler(Grid1_Enter);
			Grid1.RowColChange += new MBGrid.RowColChangeHandler(Grid1_RowColChange);
			// 
			// mbToolBar1
			// 
			mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			mbToolBar1.Location = new System.Drawing.Point(0, 24);
			mbToolBar1.Name = "mbToolBar1";
			mbToolBar1.Size = new System.Drawing.Size(787, 27);
			mbToolBar1.TabIndex = 55;
			mbToolBar1.TabStop = false;
			// 
			// Frm6_12
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			ClientSize = new System.Drawing.Size(787, 512);
			this.Controls.Add(cmdDrillDown);
			this.Controls.Add(Combo2);
			this.Controls.Add(_Btn_Sht_0);
			this.Controls.Add(Label15);
			this.Controls.Add(_Btn_Wnd_0);
			this.Controls.Add(mbToolBar1);
			this.Controls.Add(StatusBar1);
			this.Controls.Add(_Text1_1);
			this.Controls.Add(MainMenu1);
			this.Controls.Add(splitContainer1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			HelpContextID = 10004;
			Icon = Properties.Resources.ProductIcon;
			Location = new System.Drawing.Point(17, 61);
			this.MinimumSize = new System.Drawing.Size(755, 500);
			this.Name = "Frm6_12";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Activated += new System.EventHandler(frmJobDesktop_Activated);
			Closed += new System.EventHandler(frmJobDesktop_Closed);
			Deactivate += new System.EventHandler(frmJobDesktop_Deactivate);
			Load += new System.EventHandler(frmJobDesktop_Load);
			Shown += new System.EventHandler(frmJobDesktop_Shown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(frmJobDesktop_KeyPress);
			this.Resize += new System.EventHandler(frmJobDesktop_Resize);
			MainMenu1.ResumeLayout(false);
			MainMenu1.PerformLayout();
			StatusBar1.ResumeLayout(false);
			StatusBar1.PerformLayout();
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			vbxPanel1.ResumeLayout(false);
			picDashboard.ResumeLayout(false);
			picDashboard.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Index order matches the dashboard fields: 0 client, 1 contact, 2 email, 3 phone, 4 fax,
		/// 5 cell.
		/// </summary>
		private void InitializelblClient()
		{
			lblClient[5] = _lblClient_5;
			lblClient[4] = _lblClient_4;
			lblClient[3] = _lblClient_3;
			lblClient[2] = _lblClient_2;
			lblClient[1] = _lblClient_1;
			lblClient[0] = _lblClient_0;
		}

		private void InitializeText1()
		{
			// Only slot 1 is filled; all job-number code addresses the Job# box as Text1[1].
			Text1[1] = _Text1_1;
		}

		private void InitializeBtn_Wnd()
		{
			// Single-element button arrays, each paired by index with Text1 in the click handlers.
			Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeBtn_Sht()
		{
			Btn_Sht[0] = _Btn_Sht_0;
		}

		#endregion // code
	}

}
