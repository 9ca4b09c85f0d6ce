/*
 * Holds the invoice form's working state, its control declarations and the routine that resets it
 * to a blank record. New_Rcd() opens a connection and a no-op transaction, runs the overload
 * inside it, then commits. The overload first lets the user save or cancel pending edits. It then
 * clears the form and grid and sets the menus and toolbar for an unsaved record. It resets the tax
 * fields, custom fields and posting period, and finally zeroes the change counters. The tax,
 * history and grid-comparison fields below are the state this reset puts back to defaults.
 */
#pragma warning disable CS0108
#pragma warning disable CS0168
#pragma warning disable CS0162
#pragma warning disable CS0219

namespace ZalriRix.MasterBuilder.Forms.AR
{
	using ZalriRix.MasterBuilder.CodePort;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using System.Collections.Generic;
	using System.Drawing;
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	
	
	partial class Frm3_7
		: VbxForm
	{
		int LstFcs;
		/// <summary>
		/// Passed by ref to Frm_Clr_Frm during a reset and set back to 0 at the end of New_Rcd.
		/// </summary>
		int Changes;
		decimal PrvRcd;
		int LstClc;
		int Col1Width;
		int Col2Width;
		/// <summary>
		/// Cleared to null on each new record, together with GrdCmp being set to an empty string.
		/// </summary>
		ZalriRix.MasterBuilder.UIManagement.GridManager.GridColumnValues GrdCmp2;
		int FrmVoid;
		int FrmSave;
		int FrmPrd;
		bool TextPop;
		
		
		// Description:      Invoice form
		private bool RequiresCalculation = false;
		
		/// <summary>
		/// Sales tax rates, each zeroed on a new record; they stay zero until a record or job
		/// supplies values.
		/// </summary>
		private decimal gstRate;
		private decimal pstRate;
		private decimal hstRate;
		/// <summary>
		/// Exemption and compounding flags, all set back to false by New_Rcd.
		/// </summary>
		private bool isJobGSTHSTExempt = false;
		private bool isJobPSTExempt = false;
		private bool isPstCompounded = false;
		
		private bool focusOnImportantNotes;
		private bool sortedEditableGridWithLineNum;
		/// <summary>
		/// Neither this field nor isInitializingComponent or isDisplayingRecord is touched by
		/// New_Rcd; lastNewRecordNumber is set back to 0 there.
		/// </summary>
		private decimal invoiceTotalAtRecordDisplay;
		private decimal lastNewRecordNumber;
		private bool isInitializingComponent;
		private bool isDisplayingRecord;
		
		#region Private Functions
		/// <summary>
		/// Entry point when no transaction exists yet. Commit runs only after the overload returns.
		/// If the overload throws, the using blocks dispose the transaction without reaching
		/// Commit.
		/// </summary>
		private void New_Rcd()
		{
			using(NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				using(NorveTor.SQL.Transaction transaction = conn.BeginNoopTransaction("", false))
				{
					New_Rcd(transaction);
					transaction.Commit();
				}
			}
		}
		/// <summary>
		/// Does the reset inside the caller's transaction. It can return early and leave the
		/// current record untouched if the user cancels or a requested save does not take.
		/// </summary>
		private void New_Rcd(NorveTor.SQL.Transaction transaction)
		{
			
			// The returned code follows the message-box convention the case comments name: 2 is
			// Cancel and 6 is Yes. Any other value, such as a No answer, falls through and the
			// pending edits are discarded by the clear below.
			int ret = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(this.IsRecordChanged());
			switch(ret)
			{
				case 2: //CANCEL
					return;
				case 6: //YES
					// The save runs through the menu handler. A change count still not zero
					// afterwards means the save did not complete, so the reset stops rather than
					// wiping the user's edits.
					this.Mnu_Save_Click(this.Mnu_Save, new System.EventArgs());
					if (this.IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}
			
			// Redraw stays off while the form and grid are cleared and is turned back on once both
			// are empty, so the grid does not repaint after each step.
			this.Grid1.Redraw = false;
			
			// Changes goes by ref so the clear can update it. It is still zeroed again at the end,
			// because later steps fill in defaults that should not count as user edits.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(transaction, this, ref this.Changes);
			
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(this.Btn_Gtx[1], this.Grid1);
			this._dropMan.ClearAll();
			this.Grid1.Redraw = true;
			// A new record starts with status text "1 - Open".
			this.Text1[35].Text = "1 - Open";
			
			
			// Hides the notes alert and disables four of the view buttons for the blank record.
			this.ImportantNotes.Visible = false;
			this.Btn_View[5].Enabled = false;
			this.Btn_View[3].Enabled = false;
			this.Btn_View[2].Enabled = false;
			this.Btn_View[4].Enabled = false;
			
			// Toolbar state for an unsaved record: save, save-and-print and calculate are on,
			// while cut and period are off.
			this.mbToolBar1.SetCommandButtonEnablement("btnSave", true);
			this.mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
			this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
			this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
			
			// The menus mirror the toolbar. Editing and update commands are enabled, while period,
			// submit, post, next, delete and invoice stay disabled for a record that has not been
			// saved.
			this.Mnu_Save.Enabled = true;
			this.Mnu_SavePrint.Enabled = true;
			this.Mnu_Calculate.Enabled = true;
			this.Mnu_UpdChanges.Enabled = true;
			this.Mnu_CostUpd.Enabled = true;
			this.Mnu_Total.Enabled = true;
			this.Mnu_Period.Enabled = false;
			this.Mnu_Submit.Enabled = false;
			this.Mnu_Post.Enabled = false;
			this.Mnu_Next.Enabled = false;
			this.Mnu_Delete.Enabled = false;
			this.Mnu_Invoice.Enabled = false;
			this.Mnu_Budget.Enabled = true;
			this.Mnu_Proposal.Enabled = true;
			this.Mnu_Template.Enabled = true;
			
			this.Option1[0].Enabled = true;
			this.Option1[1].Enabled = true;			
			
			this.DisplayGridCellOverride(true);
			// Puts two text boxes back to the default text colour, undoing any colour a displayed
			// record set.
			this.Text1[27].ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text1[62].ForeColor = System.Drawing.SystemColors.WindowText;
			
			// Clears the tracking fields so nothing from the previous record carries over into
			// comparisons or the next calculation.
			this.EntDta = "";
			this.LstClc = 0;
			this.GrdCmp = "";
			this.GrdCmp2 = null;
			this.lastNewRecordNumber = 0;
			
			// When form Frm6_12 is open, its Text1[1] value is copied into Text1[7], prefilling
			// that field for the new record.
			if(ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Is_Opn("Frm6_12"))
			{
				this.Text1[7].Text = ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance.Text1[1].Text;
			}
			
			// Starts an empty header history list. Both history menus are disabled and field
			// history is unchecked, since the blank record has no history.
			this.headerHistories = new System.Collections.Generic.List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
			this.Mnu_ViewFieldHistory.Checked = false;
			this.Mnu_ViewRecordHistory.Enabled = false;
			this.Mnu_ViewFieldHistory.Enabled = false;
			
			this.sortedEditableGridWithLineNum = false;
			this.IsShowingFieldHistory = false;
			
			// The custom fields are cleared, refreshed and given their defaults in that order. If
			// the entry screen is bolted, the custom fields screen is shown right away.
			this._udfMan.ClearData();
			this.RefreshCustomFields();
			ZalriRix.MasterBuilder.UIManagement.FormManager.SetUDFDefaults(this._udfMan);
			if (this._udfMan.IsBoltedEntryScreen)
			{
				this.ShowCustomFieldsScreen(true, true);
			}
			
			// This connection is separate from the transaction passed in. Only
			// SetPeriodToCompanyDefault uses it.
			using(NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				//Set the Posting Period to something valid and not zero.
				SetPeriodToCompanyDefault(conn);
			}
			
			// Zeroing both counters last means the defaults applied above leave the record
			// unchanged. A later IsRecordChanged check then reflects only real user edits.
			this.Changes = 0;
			this._udfMan.Changes = false;
			// The comma list names the line-grid columns that may be edited; columns not listed
			// are not included in this editable set.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Set_Edt(this.Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.schamt,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");
			this.gstRate = 0;
			this.pstRate = 0;
			this.hstRate = 0;
			this.isJobGSTHSTExempt = false;
			this.isJobPSTExempt = false;
			this.isPstCompounded = false;
			
			// Only the Canada edition runs this block. It shows the GST, PST and HST columns,
			// disables the rate override menu and resets the PST labels with an empty province
			// string.
			if(ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
			{
				this.SetGstTaxColumnsVisible(true);
				this.SetPstTaxColumnsVisible(true);
				this.SetHstTaxColumnsVisible(true);
				this.Mnu_OverrideSalesTaxRates.Enabled = false;
				this.SetPSTLabelsForQuebec(string.Empty);
			}
		}
		
		/// <summary>
		/// Win32 mouse_event synthesises mouse input; the MOUSEEVENTF constants are its dwFlags
		/// bits, and the WM constants are standard window message ids.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
		private const int MOUSEEVENTF_LEFTDOWN = 0x2;
		private const int MOUSEEVENTF_LEFTUP = 0x4;
		private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
		private const int MOUSEEVENTF_RIGHTUP = 0x10;
		private const int WM_PARENTNOTIFY = 0x210;
		private const int WM_LBUTTONDOWN = 0x201;
		
		#endregion Private Functions
		
		#region Declares
		
		private bool skipBtnCmd;
		/// <summary>
		/// Static storage for one shared instance of this form, plus a flag for while that instance
		/// is being set up.
		/// </summary>
		private static Frm3_7 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		/// <summary>
		/// Designer container that owns the form's components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region GUI Elements
		/// <summary>
		/// Controls with an index suffix, such as _Text1_35 and _Btn_View_5, sit beside the indexed
		/// Text1[n] and Btn_View[n] access used in New_Rcd.
		/// </summary>
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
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
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Calculate;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep5;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Setup;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Submit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Post;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Next;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Invoice;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep4;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Budget;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpPrpCst;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ImpPrpBid;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Proposal;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Import;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep6;
		public System.Windows.Forms.ToolStripMenuItem Mnu_EditSched;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ChgExiLines;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ChgAppend;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UpdChanges;
		public System.Windows.Forms.ToolStripMenuItem Mnu_CostUpd;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UpdTtlCost;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UpdTtlBilling;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Total;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Round;
		public System.Windows.Forms.ToolStripSeparator Mnu_UpdSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ReleaseRet;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Update;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private VbxCheckBox _Check1_1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		/// <summary>
		/// Line-item grid. New_Rcd sets its editable columns and turns Redraw off around the clear.
		/// </summary>
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private VbxCheckBox _Check1_3;
		private VbxPictureBox _Btn_Find_0;
		private VbxTextBox _Text1_43;
		private VbxTextBox _Text1_42;
		private VbxTextBox _Text1_41;
		private VbxTextBox _Text1_40;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_37;
		private VbxTextBox _Text1_36;
		private System.Windows.Forms.RadioButton _Option1_0;
		private System.Windows.Forms.RadioButton _Option1_1;
		public System.Windows.Forms.GroupBox Frame3;
		private VbxTextBox _Text1_35;
		private VbxTextBox _Text1_30;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_13;
		private VbxTextBox _Text1_12;
		private VbxTextBox _Text1_8;
		private System.Windows.Forms.Button _Btn_View_5;
		private VbxTextBox _Text1_38;
		private System.Windows.Forms.Button _Btn_View_1;
		private System.Windows.Forms.Button _Btn_View_4;
		private System.Windows.Forms.Button _Btn_View_2;
		private VbxTextBox _Text1_34;
		private VbxTextBox _Text1_32;
		private VbxTextBox _Text1_31;
		private VbxTextBox _Text1_29;
		private System.Windows.Forms.Button _Btn_View_3;
		private VbxTextBox _Text1_28;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_26;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Text1_24;
		private VbxTextBox _Text1_23;
		private VbxTextBox _Text1_22;
		private VbxTextBox _Text1_21;
		private VbxTextBox _Text1_20;
		private VbxTextBox _Text1_19;
		private VbxTextBox _Text1_6;
		/// <summary>
		/// Totals panel. Frame_Total_Canada further down is a second totals panel with its own text
		/// boxes.
		/// </summary>
		public VbxPanel Frame_Total;
		private VbxTextBox _Text1_33;
		private VbxTextBox _Text1_14;
		private VbxTextBox _Text1_5;
		private VbxTextBox _Text1_4;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_16;
		private VbxTextBox _Text1_11;
		private VbxTextBox _Text1_1;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_9;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_39;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		private System.Windows.Forms.Panel pnlOptionButtons;
		public MBToolBar mbToolBar1;
		/// <summary>
		/// Totals panel holding the _Text1_50 to _Text1_70 boxes; it sits beside Frame_Total.
		/// </summary>
		public VbxPanel Frame_Total_Canada;
		private VbxTextBox _Text1_53;
		private VbxTextBox _Text1_52;
		private VbxTextBox _Text1_51;
		private VbxTextBox _Text1_50;
		private VbxTextBox _Text1_58;
		private VbxTextBox _Text1_57;
		private VbxTextBox _Text1_56;
		private VbxTextBox _Text1_55;
		private VbxTextBox _Text1_63;
		private VbxTextBox _Text1_62;
		private VbxTextBox _Text1_61;
		private VbxTextBox _Text1_60;
		private VbxTextBox _Text1_70;
		private VbxTextBox _Text1_68;
		private VbxTextBox _Text1_66;
		private VbxTextBox _Text1_65;
		private VbxTextBox _Text1_67;
		private VbxTextBox _Text1_64;
		private VbxTextBox _Text1_54;
		private VbxTextBox _Text1_69;
		private VbxTextBox _Text1_59;
		/// <summary>
		/// Unlike most text boxes here, these three are public, so other code can reach them.
		/// </summary>
		public VbxTextBox _Text1_71;
		public VbxTextBox _Text1_72;
		public VbxTextBox _Text1_73;
		/// <summary>
		/// Disabled on each new record in the Canada edition.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem Mnu_OverrideSalesTaxRates;
		private VbxTextBox _Text1_74;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
		/// <summary>
		/// Unchecked and disabled on each new record, along with Mnu_ViewRecordHistory.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
		private System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
		private System.Windows.Forms.ToolStripMenuItem Mnu_AllowDirectVoidOfInvoice;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
		/// <summary>
		/// Hidden whenever a new record is started.
		/// </summary>
		public AlertNotes ImportantNotes;
		private VbxCheckBox chkRetentionTotalOverridden;
		#endregion GUI Elements

		#endregion Declares
	}
}
