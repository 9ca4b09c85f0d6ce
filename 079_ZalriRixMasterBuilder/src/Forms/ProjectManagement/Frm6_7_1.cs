/*
 * Maintains subcontract records: a header in the Text1 boxes and its lines in Grid1. Navigation
 * buttons on the data toolbar settle any unsaved changes, pick a record number and hand it to
 * Dsp_Rcd. Dsp_Rcd loads the header and lines, sets menu and toolbar enablement, reloads custom
 * fields and builds a Subcontract snapshot used for over-budget checks. Clc_Ttl derives each
 * line's contract and remaining amounts from the grid, sums them into header boxes that are
 * mirrored into a second totals panel, and computes sales taxes only for one product edition.
 * Handlers share Changes, LstRcd, PrvRcd, LckEdt, LstFcs, skipBtnCmd and the isDisplaying guard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Common;
using ZalriRix.BusinessObjects.ProjectManagement;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.PrintReportSetup.Base;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SageIDIntegration;
using ZalriRix.StringUtilities;
using ZalriRix.StringUtilities.Messages;
using ZalriRix.MasterBuilder.BLL.DataContracts;
using ZalriRix.MasterBuilder.BLL.ServiceContracts;
using ZalriRix.MasterBuilder.Forms.ProductIdentifierAssignment;
using ZalriRix.BusinessObjects.Reporting;
using ZalriRix.WebApiClient.Services.Reporting;
using ZalriRix.MaterialSelections.MaterialManagement;
using ZalriRix.MasterBuilder.DisplayManager;
using ZalriRix.InventoryManagement.BOM;
using ZalriRix.BusinessObjects.Common;
using S100CSQL = NorveTor.SQL;
using ZalriRix.MessagingCommon.MessageInfrastructureManagement;
using ZalriRix.MessagingCommon.Fax;
using ZalriRix.MessagingCommon;
using ZalriRix.MessagingCommon.MessagingInterfaces;
using ZalriRix.SageNamedServices;
using System.Diagnostics.CodeAnalysis;
using ZalriRix.ProductivityLogging;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.BusinessLogic.VectorFactory;
using ZalriRix.Podium.DispatchCalendar;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_7_1 : VbxForm
	{

		//****************************************************************************
		//*
		//*   SUBCONTRACTS (6.7.1)
		//*
		//*   Description:
		//*   This module is used to maintain subcontract information.
		//*
		//****************************************************************************

		private bool TextPop;
		private int OnlFrm;
		/// <summary>
		/// Set to -1 while the mouse is over a command or shortcut button and back to 0 when it
		/// leaves.
		/// </summary>
		private int LstFcs;
		/// <summary>
		/// Passed by ref to Dbs_Dsp_Rcd, Grd_Wnd and Frm_Sht_Clk. Reset to 0 when the user discards
		/// edits and before New_Rcd runs for a record that cannot be shown.
		/// </summary>
		private int Changes;
		private decimal PrvRcd;
		/// <summary>
		/// Holds Check1[3]'s check state after a record is displayed, and 0 when none is found.
		/// </summary>
		private int LckEdt;
		private int FrmSave;
		private bool mblnHasFormDeleteRights, mblnDisplayedClosedJobReminder;
		private int defaultChangesColumnWidth, defaultNewContractColumnWidth, defaultInvoicedColumnWidth, defaultRemainingColumnWidth;
		private bool focusOnImportantNotes = false;
		/// <summary>
		/// Rebuilt on every display. It is null while Dsp_Rcd runs and stays null when Text1[0] is
		/// empty afterwards.
		/// </summary>
		private Subcontract _subcontractDisplayed;
		private bool _verifyOverBudget;
		/// <summary>
		/// Re-entry guard for Dsp_Rcd. A nested call returns at once until the outer call finishes.
		/// </summary>
		private bool isDisplaying = false;
		/// <summary>
		/// Tax rates are percentages, divided by 100 in Clc_Ttl. At 0 the matching flag column
		/// defaults to empty and no tax of that kind is added.
		/// </summary>
		private decimal gstRate = 0;
		private decimal pstRate = 0;
		private decimal hstRate = 0;
		/// <summary>
		/// When true, PST is charged on the line total plus its GST instead of on the line total
		/// alone.
		/// </summary>
		private bool isPstCompounded;
		private bool sortedEditableGridWithLineNum;
		private decimal lastNewRecordNumber;
		private bool OnLoadRan;
		private bool isInitializingComponent;
		private bool isDisplayingRecord;
		private const int MOUSEEVENTF_LEFTDOWN = 2;
		private const int MOUSEEVENTF_LEFTUP = 4;
		private const int MOUSEEVENTF_RIGHTDOWN = 8;
		private const int MOUSEEVENTF_RIGHTUP = 16;
		private const int WM_PARENTNOTIFY = 528;
		private const int WM_LBUTTONDOWN = 513;
		/// <summary>
		/// While true, Btn_Cmd_Click ignores command-button clicks.
		/// </summary>
		private bool skipBtnCmd;
		private static Frm6_7_1 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_Recall;
		public ToolStripSeparator Mnu_FileSep2;
		public ToolStripMenuItem Mnu_Find;
		public ToolStripMenuItem Mnu_Count;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripSeparator Mnu_FileSep3;
		public ToolStripMenuItem Mnu_SaveTmpl;
		public ToolStripMenuItem Mnu_Template;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripMenuItem Mnu_Copy;
		public ToolStripMenuItem Mnu_Paste;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep2;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_Invoices;
		public ToolStripMenuItem Mnu_Changes;
		public ToolStripMenuItem Mnu_Summary;
		public ToolStripSeparator Mnu_Sep;
		public ToolStripMenuItem Mnu_RecalcRet;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		private Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		public MBGrid Grid1;
		private VbxPictureBox _Btn_Find_0;
		private VbxTextBox _Text1_23;
		private Button _Btn_Sht_0;
		private Button _Btn_Wnd_0;
		private Button _Cmb_Lst_2;
		private VbxCheckBox _Check1_3;
		private VbxCheckBox _Check1_1;
		private VbxTextBox _Text1_19;
		private VbxTextBox _Text1_13;
		private VbxTextBox _Text1_12;
		private VbxComboBox _SubComb_2;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_9;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_1;
		private VbxCheckBox _Check1_2;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_22;
		private Button _Btn_View_1;
		private Button _Btn_View_2;
		private Button _Btn_View_3;
		private VbxTextBox _Text1_16;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_14;
		public VbxPanel Frame_Total;
		private VbxTextBox _Text1_4;
		private VbxComboBox _SubComb_1;
		private VbxTextBox _Text1_33;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_8;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_2;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private ToolStripMenuItem Mnu_Attachments;
		private VbxTextBox _Text1_24;
		private VbxTextBox _Text1_21;
		private VbxTextBox _Text1_20;
		private VbxTextBox _Text1_11;
		public MBToolBar mbToolBar1;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		private Panel pnlOptionButtons;
		private ToolStripMenuItem Mnu_SetOverSubcontractWarning;
		public VbxPanel Frame_Total_Canada;
		public VbxTextBox _Text1_48;
		public VbxTextBox _Text1_45;
		public VbxTextBox _Text1_42;
		public VbxTextBox _Text1_41;
		public VbxTextBox _Text1_43;
		public VbxTextBox _Text1_40;
		public VbxTextBox _Text1_46;
		public VbxTextBox _Text1_44;
		public VbxTextBox _Text1_49;
		public VbxTextBox _Text1_47;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Mnu_ViewSecurity;
		private ToolStripMenuItem Mnu_SavePrint;
		public AlertNotes ImportantNotes;

		/// <summary>
		/// Win32 mouse_event import for synthesizing mouse input. The MouseEvents enum below
		/// supplies the button-down and button-up flags.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
		/// <summary>
		/// mouse_event flags: left button down and up (a click).
		/// </summary>
		private enum MouseEvents : uint { LEFTDOWN = 0x0002, LEFTUP = 0x0004 }

		/// <summary>
		/// Recalculates totals without re-reading per-line change and invoice rollups; those happen
		/// only in the isSaving overload.
		/// </summary>
		public void Clc_Ttl()
		{
			Clc_Ttl(false);
		}
		/// <summary>
		/// Grid columns follow the field list in Dsp_Rcd: 4 amount, 5 change, 6 line total, 7-9 tax
		/// flags, 10 billed, 11 remaining, 14 line reference. With isSaving true, rows that carry a
		/// reference refresh columns 5 and 10 before anything is summed.
		/// </summary>
		private void Clc_Ttl(bool isSaving)
		{
			int Lst_Pos = 0;
			int Ctr = 0;
			bool LneSet = false;
			decimal LneAmt = 0m;
			decimal LneChg = 0m;
			decimal LneTtl = 0m;
			decimal LneBld = 0m;
			decimal LneRem = 0m;
			decimal TtlAmt = 0m;
			decimal TtlChg = 0m;
			decimal TtlNew = 0m;
			decimal TtlBld = 0m;
			decimal TtlRem = 0m;
			string IvcStg = string.Empty;
			decimal GstTtl = 0m;
			decimal PstTtl = 0m;
			decimal HstTtl = 0m;
			// Rows 1 through Lst_Pos are scanned by every loop below. If Fnd_Lst returns 0, every
			// loop is skipped and all totals come out empty.
			Lst_Pos = GridManager.Fnd_Lst(Grid1);
			// When Text1[0] holds no nonzero record number, changes, billed amounts and line
			// references are wiped on every row.
			if (MBString.Str_Num_Val(Text1[0].Text) == 0m)
			{
				Ctr = 1;
				for (; Ctr <= Lst_Pos; Ctr++)
				{
					Grid1.set_TextMatrix(Ctr, 5, string.Empty);
					Grid1.set_TextMatrix(Ctr, 10, string.Empty);
					Grid1.set_TextMatrix(Ctr, 14, string.Empty);
				}
			}
			else
			{
				Ctr = 1;
				for (; Ctr <= Lst_Pos; Ctr++)
				{
					// A row counts as used if any of columns 1-4 has text. An unused row loses its
					// reference, which then clears its change and billed cells below.
					LneSet = false;
					if (Grid1.get_TextMatrix(Ctr, 1).Length > 0)
					{
						LneSet = true;
					}
					if (!LneSet == true && Grid1.get_TextMatrix(Ctr, 2).Length > 0)
					{
						LneSet = true;
					}
					if (!LneSet == true && Grid1.get_TextMatrix(Ctr, 3).Length > 0)
					{
						LneSet = true;
					}
					if (!LneSet == true && Grid1.get_TextMatrix(Ctr, 4).Length > 0)
					{
						LneSet = true;
					}
					if (LneSet == false)
					{
						Grid1.set_TextMatrix(Ctr, 14, string.Empty);
					}
					IvcStg = Grid1.get_TextMatrix(Ctr, 14);
					if (IvcStg.Length > 0)
					{
						// Only a save re-reads the change and invoiced totals through the line
						// reference. Otherwise the values already in the grid are kept.
						if (isSaving)
						{
							Update_Changes_Total_For_Line(Ctr, IvcStg);
							Update_Invoiced_Total_For_Line(Ctr, IvcStg);
						}
					}
					else
					{
						// A row without a reference cannot keep change or billed amounts.
						Grid1.set_TextMatrix(Ctr, 5, string.Empty);
						Grid1.set_TextMatrix(Ctr, 10, string.Empty);
					}
				}
			}
			Ctr = 1;
			for (; Ctr <= Lst_Pos; Ctr++)
			{
				// Line total = amount + change, and remaining = total - billed. Example: amount
				// 1,000, change 250, billed 400 gives column 6 = 1,250 and column 11 = 850,
				// formatted by Str_Fmt_Cur. A zero result leaves the cell empty.
				LneAmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 4));
				LneChg = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 5));
				LneTtl = LneAmt + LneChg;
				if (LneTtl != 0m)
				{
					Grid1.set_TextMatrix(Ctr, 6, MBString.Str_Fmt_Cur(LneTtl));
				}
				else
				{
					Grid1.set_TextMatrix(Ctr, 6, string.Empty);
				}
				LneBld = MBString.Str_Num_Val(Grid1.get_TextMatrix(Ctr, 10));
				LneRem = LneTtl - LneBld;
				if (LneRem != 0m)
				{
					Grid1.set_TextMatrix(Ctr, 11, MBString.Str_Fmt_Cur(LneRem));
				}
				else
				{
					Grid1.set_TextMatrix(Ctr, 11, string.Empty);
				}
				// Every row adds to the header sums, including rows that came out zero.
				TtlNew += LneTtl;
				TtlChg += LneChg;
				TtlAmt += LneAmt;
				TtlBld += LneBld;
				TtlRem += LneRem;

				// Only calculate billing tax in ProVision
				if (LneTtl != 0m && AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.ProVision)
				{
					if (Grid1.get_TextMatrix(Ctr, 7).Length == 0)
					{
						Grid1.set_TextMatrix(Ctr, 7, (gstRate > 0 ? "Yes" : ""));
					}

					if (Grid1.get_TextMatrix(Ctr, 8).Length == 0)
					{
						Grid1.set_TextMatrix(Ctr, 8, (pstRate > 0 ? "Yes" : ""));
					}

					if (Grid1.get_TextMatrix(Ctr, 9).Length == 0)
					{
						Grid1.set_TextMatrix(Ctr, 9, (hstRate > 0 ? "Yes" : ""));
					}

					bool fgts = Grid1.get_TextMatrix(Ctr, 7).StartsWith("Y");
					bool fpst = Grid1.get_TextMatrix(Ctr, 8).StartsWith("Y");
					bool fhst = Grid1.get_TextMatrix(Ctr, 9).StartsWith("Y");
					decimal gstAmt = 0;
					if (fgts)
					{
						gstAmt = Math.Round(LneTtl * gstRate / 100, 2, MidpointRounding.AwayFromZero);
						GstTtl += gstAmt;
					}
					if (fpst)
					{
						if (isPstCompounded)
						{
							PstTtl += Math.Round((LneTtl + gstAmt) * pstRate / 100, 2, MidpointRounding.AwayFromZero);
						}
						else
						{
							PstTtl += Math.Round(LneTtl * pstRate / 100, 2, MidpointRounding.AwayFromZero);
						}
					}
					if (fhst)
					{
						HstTtl += Math.Round(LneTtl * hstRate / 100, 2, MidpointRounding.AwayFromZero);
					}
				}
			}
			// Header boxes 11, 20, 14, 21 and 24 hold amount, changes, new contract, billed and
			// remaining. Each is copied into 41, 44, 47, 46 and 49 of the second totals panel. A
			// zero total shows as empty.
			if (TtlAmt != 0m)
			{
				Text1[11].Text = MBString.Str_Fmt_Cur(TtlAmt);
			}
			else
			{
				Text1[11].Text = "";
			}
			Text1[41].Text = Text1[11].Text;
			if (TtlChg != 0m)
			{
				Text1[20].Text = MBString.Str_Fmt_Cur(TtlChg);
			}
			else
			{
				Text1[20].Text = "";
			}
			Text1[44].Text = Text1[20].Text;
			if (TtlNew != 0m)
			{
				Text1[14].Text = MBString.Str_Fmt_Cur(TtlNew);
			}
			else
			{
				Text1[14].Text = "";
			}
			Text1[47].Text = Text1[14].Text;
			if (TtlBld != 0m)
			{
				Text1[21].Text = MBString.Str_Fmt_Cur(TtlBld);
			}
			else
			{
				Text1[21].Text = "";
			}
			Text1[46].Text = Text1[21].Text;
			if (TtlRem != 0m)
			{
				Text1[24].Text = MBString.Str_Fmt_Cur(TtlRem);
			}
			else
			{
				Text1[24].Text = "";
			}
			Text1[49].Text = Text1[24].Text;


			// Only display billing tax in ProVision
			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.ProVision)
			{
				// Outside this edition, tax boxes 42, 45 and 48 are never written here and keep
				// whatever they held.
				if (GstTtl != 0m)
				{
					Text1[42].Text = MBString.Str_Fmt_Cur(GstTtl);
				}
				else
				{
					Text1[42].Text = "";
				}
				if (PstTtl != 0m)
				{
					Text1[45].Text = MBString.Str_Fmt_Cur(PstTtl);
				}
				else
				{
					Text1[45].Text = "";
				}
				if (HstTtl != 0m)
				{
					Text1[48].Text = MBString.Str_Fmt_Cur(HstTtl);
				}
				else
				{
					Text1[48].Text = "";
				}
			}
		}

		/// <summary>
		/// Dbs_Dsp_Rcd decides the branch. -1 means a record was loaded. 0 resets history, notes
		/// and custom fields without a parent record. Any other value clears Changes and starts a
		/// new record through New_Rcd.
		/// </summary>
		private void Dsp_Rcd(S100CSQL.Connection connection, decimal RcdNum)
		{
			if (isDisplaying)
			{
				return;
			}

			isDisplaying = true;

			string cmdTyp = String.Empty;
			int Fnd = 0;
			string Sql_Grd = string.Empty;
			string Lne_Fld = string.Empty;
			_subcontractDisplayed = null;
			int OutFetchCount = -1;

			int Dta = Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, cmdTyp, ref OutFetchCount);
			if (Dta == -1)
			{
				// Records numbered up to the dbprps.ctcrec value are configured with
				// ConfigureForm(false); higher numbers with ConfigureForm(true).
				decimal Last_Rec_Num = MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "ctcrec", "", ""));
				if (RcdNum <= Last_Rec_Num)
				{
					ConfigureForm(false);
				}
				else
				{
					ConfigureForm(true);
				}

				LckEdt = (int)Check1[3].CheckState;

				// The field order here fixes the grid column order that Clc_Ttl and the snapshot
				// rely on. Lines are read in linnum order.
				Lne_Fld = "sbcnln.dscrpt,sbcnln.cstcde,sbcnln.csttyp,sbcnln.amount,sbcnln.change,sbcnln.cntrct,sbcnln.gstsbj,sbcnln.pstsbj,sbcnln.hstsbj,sbcnln.billed,sbcnln.remain,sbcnln.usrdf1,sbcnln.ntetxt,sbcnln.linref,sbcnln._idnum";
				Sql_Grd = "Select " + Lne_Fld + " from sbcnln where sbcnln.recnum = " + RcdNum.ToString() + " order by sbcnln.linnum";
				Fnd = Data.DBFunctions.ReadGrid(connection, Sql_Grd, Lne_Fld, Grid1, Text2);

				Btn_View[1].Enabled = true;
				Btn_View[2].Enabled = true;
				Mnu_Invoices.Enabled = true;
				Mnu_Changes.Enabled = true;

				// A displayed record can be deleted, but paste and template stay off.
				mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				Mnu_Delete.Enabled = true;

				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
				Mnu_Paste.Enabled = false;
				Mnu_Template.Enabled = false;

				Get_Vnd_Dft(connection);
				// VSP-7070 we need to update the parent owner for drop manager
				_dropMan.ClearAll();
				// The drop manager is cleared and re-keyed to the job (Text1[3]), record number
				// (Text1[0]) and trimmed Text1[23] of the record just loaded.
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[23].Text.Trim());

				// Custom fields are reloaded for this record. The bolted screen opens only when
				// data exists for it.
				_udfMan.ClearAll();
				_udfMan.Populate(ThsFle, RcdNum);
				_udfMan.ParentRecordExists = true;
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}
				// History indicators are refreshed only while the field-history view is on;
				// Btn_Dta_Click turns that view off before it navigates.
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

				sortedEditableGridWithLineNum = false;

				//START VSP-9375 ImportantNotes changes
				DisplayImportantNote("");
				//END VSP-9375 ImportantNotes changes
			}
			else if (Dta == 0)
			{
				headerHistories = new List<UIManagement.FieldChange>();
				gridHistories = new List<UIManagement.FieldChange>();
				LckEdt = 0;
				ImportantNotes.Visible = false;
				RefreshCustomFields();
				_udfMan.ParentRecordExists = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);
				}
			}
			else
			{
				Changes = 0;
				New_Rcd(connection);
			}

			//* Fill Subcontract Info in case we need it to verify over billing
			System.Windows.Forms.Application.DoEvents();
			// Pending window messages are processed before the snapshot reads the header boxes and
			// grid.
			if (Text1[0].Text.Length > 0)
			{
				// Snapshot built from record Text1[0], job Text1[3] and phase Text1[8]. Each
				// line's LineNumber is its grid row index, and its cost code, cost type and
				// remaining amount are read by field name.
				_subcontractDisplayed = new Subcontract();
				_subcontractDisplayed.RecordNumber = MBString.Str_Num_Val(Text1[0].Text);
				_subcontractDisplayed.Job = MBString.Str_Num_Val(Text1[3].Text);
				_subcontractDisplayed.Phase = MBString.Str_Num_Val(Text1[8].Text);

				// Check if it's over budget
				_verifyOverBudget = BusinessLogic.JobWarnings.BudgetExistsAndWarningIsSet(
					connection, BusinessLogic.JobWarnings.TransactionType.Subcontract, _subcontractDisplayed.Job, _subcontractDisplayed.Phase);

				_subcontractDisplayed.SubcontractLines = new List<Subcontract.SubcontractLine>();

				for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
				{
					Subcontract.SubcontractLine line = new Subcontract.SubcontractLine();
					line.RecordNumber = _subcontractDisplayed.RecordNumber;
					line.LineNumber = i;
					line.CostCode = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.cstcde", i, Grid1));
					line.CostType = (int)MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.csttyp", i, Grid1));
					line.Remaining = MBString.Str_Num_Val(GridManager.GetGridFieldValueOnRow("sbcnln.remain", i, Grid1));
					_subcontractDisplayed.SubcontractLines.Add(line);
				}
			}

			// The grid editor is repositioned and the enter-cell handler is called directly so
			// cell state matches the newly loaded rows.
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
			Grid1_EnterCell(Grid1, new EventArgs());
			isDisplaying = false;
		}

		/// <summary>
		/// Adds Save-and-Print after btnSave and the custom-fields button before btnAttachments.
		/// Only ToolStripButton items get handlers, and each call attaches them again.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;

			//add data controls
			mbToolBar1.ShowDataControl(this.Text1[0]);
			//add command buttons
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave"
				, MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments"
			, MBToolBar.InsertRelation.InsertBefore, false);

			//attach event handler
			foreach (ToolStripItem item in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Dta_Click;
				}
			}

			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					item.Click += Btn_Cmd_Click;
					item.MouseEnter += Btn_Cmd_MouseEnter;
					item.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
		}

		/// <summary>
		/// A connection is opened for each click and disposed afterwards. Focus moves to the next
		/// tab stop first, then the button Name picks a menu handler; btnNew calls New_Rcd
		/// directly, and unknown names do nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//******Do each buttons selected function
			using (S100CSQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
				if (!skipBtnCmd)
				{
					switch (((ToolStripButton)eventSender).Name)
					{
						case "btnSave":
							Mnu_Save_Click(Mnu_Save, eventArgs);
							break;
						case "btnSaveAndPrint":
							Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
							break;
						case "btnNew":
							New_Rcd(connection);
							break;
						case "btnRecall":
							Mnu_Recall_Click(Mnu_Recall, eventArgs);
							break;
						case "btnFind":
							Mnu_Find_Click(Mnu_Find, eventArgs);
							break;
						case "btnAttachments":
							Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
							break;
						case "btnCut":
							Mnu_Delete_Click(Mnu_Delete, eventArgs);
							break;
						case "btnCopy":
							Mnu_Copy_Click(Mnu_Copy, eventArgs);
							break;
						case "btnPaste":
							Mnu_Paste_Click(Mnu_Paste, eventArgs);
							break;
						case "btnUserDefinedFields":
							Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
							break;
						case "btnNotes":
							Mnu_Notes_Click(Mnu_Notes, eventArgs);
							break;
						case "btnPrint":
							Mnu_Print_Click(Mnu_Print, eventArgs);
							break;
					}

					// On a bolted custom-field screen, every later click is ignored after the
					// first; nothing in this method sets skipBtnCmd back.
					if (_udfMan.IsBoltedEntryScreen)
					{
						skipBtnCmd = true;
					}
				}
			}
		}

		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// The Frm_Ext_Msg reply to pending changes decides the next step. Cancel stops. Save saves
		/// and stops if changes remain. No discards the edits and starts a new record. Other
		/// replies go straight on to navigation.
		/// </summary>
		private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (S100CSQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal RcdNum = 0m;
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case MBMessageBoxButton.Cancel:
						return;
					case MBMessageBoxButton.Save:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
					case MBMessageBoxButton.No:
						Changes = 0;
						this._udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				//*******Disabled the Data_Control Toolbar to lock stratup Values
				ControlEnabled(this.mbToolBar1.toolStrip_DataControl, false);
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						RcdNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						RcdNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						RcdNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}
				// A result of 0 means no record was chosen, so nothing is displayed. Field history
				// is switched off before a new record appears.
				if (RcdNum > 0m)
				{
					this.Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, RcdNum);
				}
			}
			// Reenable the Toolbar
			ControlEnabled(this.mbToolBar1.toolStrip_DataControl, true);
			// Focus advances only while the important-notes panel is hidden.
			if (!ImportantNotes.Visible)
			{
				FormManager.Frm_Nxt_Tab(this);
			}

		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The global lookup query is cleared before the grid lookup window opens; Changes is
			// updated by ref.
			GlobalConstants.WndSql = "";
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}

		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The clicked button's position in Btn_Sht picks the Text1 box at that same index. The
			// phase and job field names of this file are passed along with "job".
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(this.Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
	}
}
