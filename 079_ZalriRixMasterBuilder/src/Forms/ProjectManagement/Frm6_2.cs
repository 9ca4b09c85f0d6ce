/*
 * Budget entry form that loads a job's record and its budget lines, shows them in Grid1 one phase
 * at a time, and summarizes them in Grid2. Dsp_Rcd looks up the account record first, then the
 * budget record, fills the phase combo from jobphs, reads the bdglin rows for the selected phase
 * into Grid1, and calls Dsp_Ttl to compute row totals and the two summary rows. Picking another
 * phase runs BdgtCombo_Click, which repeats the grid read and the totals. The fields Display,
 * LoadedFrm and NoBudg are shared between these methods: they decide whether a combo change
 * reloads the grid and which import and template menus are enabled. New_Rcd puts all of this back
 * to an empty state, and Dsp_Rcd calls it when neither lookup gives a usable result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private bool TextPop;
		/// <summary>
		/// Set to -1 by Dsp_Rcd while it refills the phase combo, so the selection change it causes
		/// does not make BdgtCombo_Click reload the grid; it is set back to 0 once the first entry
		/// is selected.
		/// </summary>
		private int Display;
		private int LstFcs;
		private int Changes;
		private decimal PrvRcd;
		private int LoadedFrm;
		/// <summary>
		/// Set to -1 when the account record exists but has no budget record; BdgtCombo_Click then
		/// keeps the import and template menus enabled instead of deciding from the grid contents.
		/// </summary>
		private int NoBudg;
		/// <summary>
		/// Copied from Check1's check state whenever a budget or account record is displayed, and
		/// reset to 0 by New_Rcd.
		/// </summary>
		private int LckEdt;
		private int FrmSave;
		private bool mblnHasFormDeleteRights;
		private bool focusOnImportantNotes;
		/// <summary>
		/// Record number of the last job that raised the inactive warning; it stops the warning
		/// from repeating while the same job is redisplayed, and New_Rcd resets it to 0.
		/// </summary>
		private decimal lastInactiveJobWarned;
		private bool isDisplayingRecord;

		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
		const Int32 MOUSEEVENTF_LEFTDOWN = 0x02;
		const Int32 MOUSEEVENTF_LEFTUP = 0x04;
		const Int32 MOUSEEVENTF_RIGHTDOWN = 0x08;
		const Int32 MOUSEEVENTF_RIGHTUP = 0x10;

		private const int WM_PARENTNOTIFY = 528;
		private const int WM_LBUTTONDOWN = 513;

		private bool skipBtnCmd = false;

		private static Frm6_2 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_Recall;
		public ToolStripMenuItem Mnu_Count;
		public ToolStripSeparator Mnu_FileSep2;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep2;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_CostCdeRecap;
		public ToolStripMenuItem Mnu_PhaseRecap;
		public ToolStripMenuItem Mnu_Recap;
		public ToolStripSeparator Mnu_OptSep3;
		public ToolStripMenuItem Mnu_Template;
		public ToolStripMenuItem Mnu_ImportGrid;
		public ToolStripMenuItem Mnu_HcssTemplate;
		public ToolStripMenuItem Mnu_Import;
		public ToolStripMenuItem Mnu_ExportBudget;
		public ToolStripMenuItem Mnu_ExportGrid;
		public ToolStripMenuItem Mnu_Export;
		public ToolStripSeparator Mnu_OptSep;
		public ToolStripMenuItem Mnu_SetBudget;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		private Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		public MBGrid Grid1;
		public Label Label3;
		public Label Label2;
		public VbxPanel Frame1;
		private VbxTextBox _Text1_33;
		public VbxCheckBox Check1;
		private VbxTextBox _Text1_30;
		private VbxTextBox _Text1_28;
		private Button _Btn_View_1;
		public VbxPanel Frame_Total;
		public VbxComboBox BdgtCombo;
		private VbxTextBox _Text1_0;
		public MBGrid Grid2;
		public OpenFileDialog CmDialog1Open;
		public SaveFileDialog CmDialog1Save;
		public FontDialog CmDialog1Font;
		public ColorDialog CmDialog1Color;
		public PrintDialog CmDialog1Print;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private ToolStripMenuItem Mnu_Attachments;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		private Panel pnlOptionButtons;
		public MBToolBar mbToolBar1;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Mnu_ViewSecurity;
		private ToolStripMenuItem Mnu_SavePrint;
		public AlertNotes ImportantNotes;

		private void New_Rcd()
		{
			// Frm_Ext_Msg is given the changed flag and returns a dialog result. Yes saves first
			// and then aborts if the record still counts as changed. Cancel aborts. Any other
			// result falls through and discards the edits.
			switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case (int)DialogResult.Yes:
					Mnu_Save_Click(Mnu_Save, new EventArgs());
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
				case (int)DialogResult.Cancel:
					return;
			}
			// Redraw stays off while the form and grid are cleared, so the grid is repainted once
			// rather than after each step.
			Grid1.Redraw = false;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref Changes);
			this._dropMan.ClearAll();
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			BdgtCombo.Enabled = true;

			this.headerHistories = new List<UIManagement.FieldChange>();
			this.Mnu_ViewFieldHistory.Checked = false;
			this.Mnu_ViewRecordHistory.Enabled = false;
			this.Mnu_ViewFieldHistory.Enabled = false;
			this.IsShowingFieldHistory = false;
			this.ImportantNotes.Visible = false;

			this._udfMan.ClearData();
			this.RefreshCustomFields();
			UIManagement.FormManager.SetUDFDefaults(this._udfMan);

			if (this._udfMan.IsBoltedEntryScreen)
				this.ShowCustomFieldsScreen(true, true);
				
			Grid1.CtlEnabled = false;
			Btn_View[1].TabStop = true;
			ChangePhs = "";
			LckEdt = 0;
			BdgtCombo.Items.Clear();
			BdgtCombo.Items.Add("0 - None");
			BdgtCombo.SelectedIndex = 0;
			BdgtCombo.Enabled = false;
			// With no record loaded, import is available and export and delete are not, matching
			// the toolbar delete button.
			Mnu_Import.Enabled = true;
			Mnu_Export.Enabled = false;
			Mnu_Delete.Enabled = false;
			this.mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
		      this.mbToolBar1.SetDataLookupButtonEnablement(true);
			// After the summary grid is cleared, the first cell of both summary rows is blanked as
			// well.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Clr_Grd(Grid2);
			Grid2.set_TextMatrix(1, 0, "");
			Grid2.set_TextMatrix(2, 0, "");
			EntDta = "";
            this.lastInactiveJobWarned = 0;
        }

		/// <summary>
		/// Runs the totals on a transaction of its own, so the cost code lookups and the two bdglin
		/// reads in the other overload share it, and commits it afterwards.
		/// </summary>
		private void Dsp_Ttl(Connection connection)
		{
			using (Transaction transaction = connection.BeginTransaction())
			{
				this.Dsp_Ttl(transaction);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Fills the derived columns of Grid1 and both summary rows of Grid2. Row 1 of Grid2 holds
		/// the column totals of Grid1. Row 2 holds the stored totals of every phase, with the
		/// selected phase's stored totals replaced by what Grid1 shows now.
		/// </summary>
		private void Dsp_Ttl(Transaction transaction)
		{
			decimal dBL;
			decimal dMT;
			decimal dBM;
			decimal dBO;
			decimal dBT;
			decimal dBS;
			decimal dBZ;
			decimal dBX;
			decimal dBB;
			decimal dBA;
			decimal dBU;

			decimal dEBL;
			decimal dEMT;
			decimal dEBM;
			decimal dEBO;
			decimal dEBT;
			decimal dEBS;
			decimal dEBZ;
			decimal dEBX;
			decimal dEBB;
			decimal dEBA;
			decimal dEBU;


			decimal dLIN;
			decimal dMAT;
			decimal dLAB;
			decimal dEQP;
			decimal dSUB;
			decimal dOTH;
			decimal dUS6;
			decimal dUS7;
			decimal dUS8;
			decimal dTTL;
			int iFnd;
			string sWkm = String.Empty;
			string sCst = String.Empty;
			string sTax = String.Empty;
			decimal dCst;
			string tmpFrmt = String.Empty;

			dBL = 0;
			dMT = 0;
			dBM = 0;
			dBO = 0;
			dBT = 0;
			dBS = 0;
			dBZ = 0;
			dBX = 0;
			dBB = 0;
			dBA = 0;
			dBU = 0;
			dEBL = 0;
			dEMT = 0;
			dEBM = 0;
			dEBO = 0;
			dEBT = 0;
			dEBS = 0;
			dEBZ = 0;
			dEBX = 0;
			dEBB = 0;
			dEBA = 0;
			dEBU = 0;
			iFnd = 0;
			tmpFrmt = "###,###,###,###,##0.00";
			// With no job in Text1[0], it returns before any grid is touched, so the earlier
			// values stay on screen.
			if ((Text1[0].Text == ""))
				return;
			// Columns 3 through 11 of each line are added into column 12, and a zero sum is shown
			// as blank. For example, 40 in column 3 and 1,250 in column 4 with the rest empty give
			// "1,290.00".
			for (int i = 1; i <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); i++)
			{
				dLIN = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 3)));
				dMAT = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 4)));
				dLAB = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5)));
				dEQP = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 6)));
				dSUB = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 7)));
				dOTH = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 8)));
				dUS6 = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 9)));
				dUS7 = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 10)));
				dUS8 = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 11)));
				dTTL = dLIN + dMAT + dLAB + dEQP + dSUB + dOTH + dUS6 + dUS7 + dUS8;
				if (!((dTTL == 0)))
				{
					Grid1.set_TextMatrix(i, 12, dTTL.ToString(tmpFrmt));
				}
				else
				{
					Grid1.set_TextMatrix(i, 12, "");
				}
				// Column 15 is column 12 divided by column 14, and it is only computed when both
				// are nonzero, which avoids division by zero. For example, 1,000.00 over 8 gives
				// 125.0000. In other cases column 15 keeps whatever it already held.
				if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 14)) != 0) && (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 12)) != 0))
				{
					dCst = (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 12))) / (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 14)));
					Grid1.set_TextMatrix(i, 15, dCst.ToString("##,###,##0.0000"));
				}
				// Column 13 takes the untdsc field of the cstcde row whose recnum equals the
				// numeric value of column 1, and only when column 1 has text.
				if ((Grid1.get_TextMatrix(i, 1).Length > 0))
				{
					sTax = ZalriRix.DataAccess.MiddleMan.GetField(transaction, "cstcde", "untdsc", ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1)).ToString(), "recnum");
					Grid1.set_TextMatrix(i, 13, sTax);
				}
			}
			tmpFrmt = "###,###,###,###,##0.00";
			// Grid1 columns 2 through 12 are totalled into Grid2 row 1, columns 0 through 10, in
			// the same order.
			Grid2.set_TextMatrix(1, 0, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 2)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 1, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 3)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 2, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 4)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 3, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 5)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 4, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 6)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 5, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 7)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 6, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 8)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 7, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 9)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 8, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 10)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 9, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 11)).ToString(tmpFrmt));
			Grid2.set_TextMatrix(1, 10, (ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 12)).ToString(tmpFrmt));

			// First query: the stored bdglin totals for this job and for the phase named in the
			// combo, accumulated from positions 1 to 11 of each returned row into the dE values.
			sWkm = "Select hrsbdg,matbdg,labbdg,eqpbdg,subbdg,othbdg,usrcs6,usrcs7,usrcs8,usrcs9,ttlbdg from bdglin where recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString() + " and PhsNum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(BdgtCombo.Text).ToString();
			string[] phsArr = new string[12];
			RowData wsRow = ZalriRix.DataAccess.MiddleMan.ReadData(transaction, sWkm);
			List<string> wrRow = wsRow.GetFieldData();
			foreach (string rRow in wrRow)
			{
				phsArr = MBString.ConvertToStringArray(rRow);
				iFnd = -1;
				dEBL += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[1]);
				dEMT += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[2]);
				dEBM += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[3]);
				dEBO += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[4]);
				dEBT += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[5]);
				dEBS += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[6]);
				dEBZ += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[7]);
				dEBX += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[8]);
				dEBB += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[9]);
				dEBA += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[10]);
				dEBU += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[11]);
			}

			// Second query: the same fields for every phase of the job, accumulated into the d
			// values.
			sWkm = "Select hrsbdg,matbdg,labbdg,eqpbdg,subbdg,othbdg,usrcs6,usrcs7,usrcs8,usrcs9,ttlbdg from bdglin where recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
			phsArr = new string[12];
			RowData WsRow = ZalriRix.DataAccess.MiddleMan.ReadData(transaction, sWkm);
			List<string> WrRow = WsRow.GetFieldData();
			foreach (string RRow in WrRow)
			{
				phsArr = MBString.ConvertToStringArray(RRow);
				iFnd = -1;
				dBL += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[1]);
				dMT += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[2]);
				dBM += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[3]);
				dBO += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[4]);
				dBT += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[5]);
				dBS += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[6]);
				dBZ += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[7]);
				dBX += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[8]);
				dBB += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[9]);
				dBA += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[10]);
				dBU += ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[11]);
			}
			// iFnd becomes -1 if either query returned a row. If neither did, every sum is zero
			// and the subtraction would change nothing.
			if (!((iFnd == 0)))
			{
				dBL -= dEBL;
				dMT -= dEMT;
				dBM -= dEBM;
				dBO -= dEBO;
				dBT -= dEBT;
				dBS -= dEBS;
				dBZ -= dEBZ;
				dBX -= dEBX;
				dBB -= dEBB;
				dBA -= dEBA;
				dBU -= dEBU;
			}
			// Row 2 is all phases minus the stored selected phase plus the current grid totals,
			// re-read from the formatted text of row 1. For example, 5,000 for all phases, 1,200
			// stored for this phase and 1,500 now in the grid give 5,300, which includes unsaved
			// edits.
			Grid2.set_TextMatrix(2, 0, (dBL + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 0))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 1, (dMT + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 1))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 2, (dBM + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 2))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 3, (dBO + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 3))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 4, (dBT + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 4))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 5, (dBS + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 5))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 6, (dBZ + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 6))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 7, (dBX + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 7))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 8, (dBB + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 8))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 9, (dBA + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 9))).ToString(tmpFrmt));
			Grid2.set_TextMatrix(2, 10, (dBU + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 10))).ToString(tmpFrmt));
		}


    /// <summary>
    /// RcdNum is first looked up in actrec and then in budget. -1 from Dbs_Dsp_Rcd means found, 0
    /// means not found, and any other value clears the form through New_Rcd.
    /// </summary>
    private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int iFnd = 0;
			string sRcf = String.Empty;
			int iChg = 0;
			int iWrt = 0;
			string sqlWork = String.Empty;
			string wrkPhs = String.Empty;
			string sNme = String.Empty;
			string chkOpt = String.Empty;
			NoBudg = 0;
			int iRFnd = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, sRcf, ref iFnd);
			if ((iRFnd == -1))
			{
				_dropMan.ClearAll();
				// The attachment owner is rebuilt from the numeric value of Text1[0], so it
				// follows the job that has just been displayed.
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(this.Text1[0].Text), MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[0].Text);
				Grid1.CtlEnabled = true;
				// Display is -1 while SelectedIndex is set to 0. That change fires
				// BdgtCombo_Click, and this value makes it skip the reload; Display returns to 0
				// right after.
				Display = -1;
				BdgtCombo.Items.Clear();
				BdgtCombo.Items.Add("0 - None");
				BdgtCombo.SelectedIndex = 0;
				BdgtCombo.Enabled = true;
				bool blankRow = false;
				Display = 0;
				sqlWork = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + RcdNum.ToString() + " ORDER BY  jobphs.phsnum";
				string[] phsArr = new string[3];
				RowData wsRow = DatabaseConnection.singleton.Database.ReadData(sqlWork);
				List<string> wrRow = wsRow.GetFieldData();
				if (wrRow.Count > 0)
				{
					foreach (string RRow in wrRow)
					{
						phsArr = MBString.ConvertToStringArray(RRow);
						// Only phases numbered above zero are added, and the combo is enabled only
						// if at least one was added.
						if (ZalriRix.StringUtilities.MBString.Str_Num_Val(phsArr[1]) > 0)
						{
							BdgtCombo.Items.Add(phsArr[1] + " - " + phsArr[2]);
							blankRow = true;
						}
					}
				}
				BdgtCombo.Enabled = blankRow;
				Text1[28].Text = "";
				Text1[30].Text = "";
				if ((Text1[0].Text == ""))
				{
					// If the lookup left Text1[0] empty, it is filled as "number - short name"
					// from actrec.
					sNme = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "shtnme", RcdNum.ToString(), "recnum");
					Text1[0].Text = RcdNum.ToString() + " - " + sNme.Trim();
				}
				// The job text is saved here so the no-budget branch can put it back into
				// Text1[0].
				wrkPhs = Text1[0].Text;
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;	
				// Second lookup, on the budget record, with a change flag of 0 rather than the -1
				// used for actrec.
				iRFnd = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, iChg, "budget", RcdNum, this, sRcf, ref iFnd);
				if ((iRFnd == -1))
				{
					this._dropMan.ClearAll();
					this._dropMan.UpdateParentOwner(MBString.Str_Num_Val(this.Text1[0].Text), MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[0].Text);

					this._udfMan.ClearAll();
					// Custom field data is reloaded for this record, and the custom fields screen
					// only opens automatically when there is data to show.
					this._udfMan.Populate(this.ThsFle, RcdNum);
					this._udfMan.ParentRecordExists = true;

					if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
						this.ShowCustomFieldsScreen(true, false);

					Text1[0].Enabled = false;
		            mbToolBar1.SetDataLookupButtonEnablement(false);
					// A loaded budget locks the job field and the lookup button, so the record
					// cannot be switched without going through New_Rcd or navigation.
					LckEdt = (int)Check1.CheckState;
					Grid1.Redraw = false;
					// The column list is linnum followed by the list held in Grid1.Tag. Doubled
					// commas are collapsed so a Tag that begins with a comma still gives valid
					// SQL.
					chkOpt = ("bdglin.linnum," + System.Convert.ToString(Grid1.Tag)).Replace(",,", ",");
					// The lines are read for whatever phase the combo text names. Just after the
					// reset above, that is the first entry, "0 - None".
					sRcf = MBString.Str_Num_Val(BdgtCombo.Text).ToString();
					sqlWork = "Select " + chkOpt + " from bdglin where recnum = " + RcdNum.ToString() + " and phsnum = " + sRcf + " order by bdglin.linnum";
					iWrt = System.Convert.ToInt32(ZalriRix.MasterBuilder.Data.DBFunctions.ReadGrid(connection, sqlWork, chkOpt, Grid1, this.Text2));
					this.Dsp_Ttl(connection);
					Grid1.Redraw = true;
					// Once budget lines exist, import is turned off. With an empty grid, import is
					// allowed but both template menus are disabled.
					if ((GridManager.Fnd_Lst(Grid1) != 0))
					{
						Mnu_Import.Enabled = false;
					}
					else
					{
						Mnu_Import.Enabled = true;
						Mnu_Template.Enabled = false;
						Mnu_HcssTemplate.Enabled = false;
					}
					Mnu_Export.Enabled = true;
					Mnu_Delete.Enabled = true;
		            mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
					this.DisplayImportantNote(string.Empty);

					// The field history markers are redrawn for the new record, and on the custom
					// fields screen too when it is open.
					if (this.IsShowingFieldHistory)
					{
						this.SetFieldHistoryIndicators();

						if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
							this.customFields.SetFieldHistoryIndicators();
					}
				}
				else if ((iRFnd == 0))
				{
					// Budget not found: the histories and custom fields are cleared. The job stays
					// selected and locked so a new budget can be entered or imported, and the
					// templates are enabled.
					this.headerHistories = new List<UIManagement.FieldChange>();
					this.gridHistories = new List<UIManagement.FieldChange>();

					this.RefreshCustomFields();
					this._udfMan.ParentRecordExists = false;
					
					if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
					{
						this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(this.Text1[0].Text));
						this.ShowCustomFieldsScreen(true, false);
					}

					NoBudg = -1;
					Text1[0].Enabled = false;
					Text1[0].Text = wrkPhs;
                    mbToolBar1.SetDataLookupButtonEnablement(false);
                    LckEdt = (int)Check1.CheckState;
					Text1[33].Text = "";
					Mnu_Import.Enabled = true;
					Mnu_Template.Enabled = true;
					Mnu_HcssTemplate.Enabled = true;

					Mnu_Export.Enabled = false;
					Mnu_Delete.Enabled = false;
					this.mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
					Changes = 0;
					_udfMan.Changes = false;

					this.ImportantNotes.Visible = false;
				}
				else
				{
					// Changes is zeroed before New_Rcd, whose first step asks about unsaved
					// changes, so the failed load produces no save prompt.
					Changes = 0;
					this.New_Rcd();
				}

                // The inactive warning only appears when the job differs from the one last warned
                // about. Redisplaying the same job, for example after a phase reload or a save,
                // stays quiet.
                if (ZalriRix.MasterBuilder.Data.DBFunctions.IsInactiveJob(connection, RcdNum) && RcdNum != lastInactiveJobWarned)
				{
					MBMessageBox.mbMsgBox("Warning: Job " + this.Text1[0].Text + " is Inactive.");
					lastInactiveJobWarned = RcdNum;
				}
			}
			else if (iRFnd == 0)
			{
				this.BdgtCombo.Enabled = false;

				this.headerHistories = new List<UIManagement.FieldChange>();
				this.gridHistories = new List<UIManagement.FieldChange>();

				this.RefreshCustomFields();
				this._udfMan.ParentRecordExists = false;
				
				if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
				{
					this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(this.Text1[0].Text));
					this.ShowCustomFieldsScreen(true, false);
				}
			}
			else
			{
				Changes = 0;
				this.New_Rcd();
			}
			// Every path ends here. The change tracking is reset so the freshly displayed data
			// does not count as edits, and EntDta records the current cell text.
			GridManager.Grd_Gfc(Grid1);
			Changes = 0;
			_udfMan.Changes = false;
			EntDta = Grid1.CtlText;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, this.Text2, false);
		}

		/// <summary>
		/// Reloads Grid1 and the totals for the newly selected phase. It does nothing while the
		/// form is not flagged as loaded (LoadedFrm -1), while Dsp_Rcd is refilling the combo
		/// (Display -1), or while no job number above zero is entered.
		/// </summary>
		private void BdgtCombo_Click(Object eventSender, EventArgs eventArgs)
		{
			int iRet = 0;
			string chkOpt = String.Empty;
			string sqlWork = String.Empty;
			string wrkPhs = String.Empty;
			string wkPhs = String.Empty;
			if (BdgtCombo.Text != "" && LoadedFrm == -1 && Display == 0)
			{
				chkOpt = ("bdglin.linnum," + System.Convert.ToString(Grid1.Tag)).Replace(",,", ",");
				wkPhs = (MBString.Str_Num_Val(BdgtCombo.Text)).ToString();
				wrkPhs = (MBString.Str_Num_Val(Text1[0].Text)).ToString();

				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(wrkPhs) > 0)
				{
                    // A connection is opened just for this reload and disposed when the reload
                    // finishes.
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Grid1.Redraw = false;
                        sqlWork = "Select " + chkOpt + " from bdglin where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and phsnum = " + wkPhs + " order by bdglin.linnum";
                        iRet = ZalriRix.MasterBuilder.Data.DBFunctions.ReadGrid(connection, sqlWork, chkOpt, Grid1, this.Text2);
                        this.Dsp_Ttl(connection);

                        Grid1.Redraw = true;
                        // DoEvents lets the redrawn grid paint before the menu states are updated.
                        System.Windows.Forms.Application.DoEvents();
                        // With no budget record, import and both templates stay enabled whatever
                        // the grid contains. Otherwise import is off once lines exist, and
                        // templates are off while the grid is empty.
                        if (NoBudg == -1)
                        {
                            Mnu_Import.Enabled = true;
                            Mnu_Template.Enabled = true;
                            Mnu_HcssTemplate.Enabled = true;
                        }
                        else
                        {
                            if (GridManager.Fnd_Lst(Grid1) != 0)
                            {
                                Mnu_Import.Enabled = false;
                            }
                            else
                            {
                                Mnu_Import.Enabled = true;
                                Mnu_Template.Enabled = false;
                                Mnu_HcssTemplate.Enabled = false;
                            }
                        }
                    }
				}
			}

		}


		/// <summary>
		/// Sends selection changes to the same reload, so selections made with the keyboard or from
		/// code also take the guards in BdgtCombo_Click.
		/// </summary>
		private void BdgtCombo_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			BdgtCombo_Click(eventSender, eventArgs);
		}

		private void BdgtCombo_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(BdgtCombo);
			// When the combo gains focus with unsaved changes, ChangePhs records the phase number
			// showing at that moment, before the user picks another.
			if ((IsRecordChanged() == -1))
			{
				ChangePhs = MBString.Str_Num_Val(BdgtCombo.Text).ToString();
			}
		}

	}
}
