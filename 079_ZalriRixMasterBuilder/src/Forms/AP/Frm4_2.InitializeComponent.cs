/*
 * Declares the fields and builds the controls of the 4-2 Payable Invoices/Credits window: header
 * boxes bound to acpinv columns through DataField, the apivln line grid, bottom total panels,
 * footer and option strips, menus, a tool bar and a status bar. Controls of one kind share handler
 * sets (Text1_*, Btn_View_Click, PayInvCmb_*, Btn_Sht_*, Btn_Wnd_*), so a handler has to tell them
 * apart by its sender. Layout stays suspended while everything is built and is resumed for each
 * container at the end.
 */
using ZalriRix.MasterBuilder.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_2 : VbxForm
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Wk/Comp button placed beside _Text1_14, which binds acpinv.cmpamt; it takes no tab stop.
		/// </summary>
		public System.Windows.Forms.Button Comp;
		public System.Windows.Forms.Button Ctc_Btn;
		/// <summary>
		/// Docked to the bottom and 80 pixels high; besides the columns it shares, it alone binds
		/// usettl, retain and invnet.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		/// <summary>
		/// Anchored rather than docked, at y 422 and 107 pixels high, and added to the form last;
		/// its own columns are qstamt, rcpamt, pstamt, gstamt, hstamt, subttl, slstax, invamt,
		/// hldamt, hldbll and hldrem.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total_Canada;
		/// <summary>
		/// Line grid tagged apivln, starting with 23 columns and 21 rows, one of each fixed, and
		/// capped at 5000 rows; anchored on all four sides, so it takes up any resizing.
		/// </summary>
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		/// <summary>
		/// Starts hidden and anchored top right over the upper-right fields; its VisibleChanged
		/// handler runs whenever it is shown or hidden.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;
		/// <summary>
		/// Caption "Edit Link#" for _Text1_34, the read-only acpinv.vodrec box beside it in
		/// pnlFooter.
		/// </summary>
		public System.Windows.Forms.Label Label34;
		public System.Windows.Forms.MenuStrip MainMenu1;
		/// <summary>
		/// One of four Options items tagged ADMINONLY, together with Mnu_SetOverSubcontractWarning,
		/// Mnu_SetOverPOWarning and Mnu_RemoveInvoices.
		/// </summary>
		public System.Windows.Forms.ToolStripMenuItem Mnu_AllowFreightVar;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		public System.Windows.Forms.ToolStripMenuItem Mnu_AutoCost;
		/// <summary>
		/// Carries the same Tag as _Btn_View_4, just as Mnu_SecondPay and Mnu_History match
		/// _Btn_View_1 and _Btn_View_2, so a menu item and its button share one tag value.
		/// </summary>
		public System.Windows.Forms.ToolStripMenuItem Mnu_Batch;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Costs;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_EnterHoldbackInvoice;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Equipment;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep1;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep4;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_GoToTrans;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.ToolStripMenuItem Mnu_History;
		public System.Windows.Forms.ToolStripSeparator Mnu_HoldbackSeparator;
		public System.Windows.Forms.ToolStripMenuItem Mnu_JobCost;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ManfactDetails;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_OptSep1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_OptionS;
		/// <summary>
		/// Starts checked but, unlike Field history and Security, has no CheckOnClick, so any
		/// toggling is left to Mnu_POSalesTax_Click.
		/// </summary>
		public System.Windows.Forms.ToolStripMenuItem Mnu_POSalesTax;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Pay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		/// <summary>
		/// Hidden top-level menu whose only item, _Mnu_Pop_0, offers Display Window Lookup.
		/// </summary>
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripMenuItem Mnu_RemoveInvoices;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SecondPay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SetOverPOWarning;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SetOverSubcontractWarning;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UseTaxExpenseAccountForInventory;
		public System.Windows.Forms.ToolStripMenuItem Mnu_UserDefinedFields;
		public System.Windows.Forms.ToolStripMenuItem Mnu_View;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ViewRelatedRecords;
		public System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		/// <summary>
		/// Created disabled, on the same row as the purchase order box _Text1_3.
		/// </summary>
		public System.Windows.Forms.Button RefreshGridFromPO;
		/// <summary>
		/// Status text label; Spring lets it take whatever width toolStripStatusLabel_GridSum
		/// leaves on StatusBar1.
		/// </summary>
		public System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		/// <summary>
		/// Hidden, borderless and flagged IsGridTextBox, with its own Text2_* handlers instead of
		/// the Text1_* set.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		public System.Windows.Forms.ToolTip ToolTip1;
		/// <summary>
		/// A hidden 4 by 20 yellow picture box, not a button, whose tooltip marks a searchable
		/// field.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
		public System.Windows.Forms.Button _Btn_Gtx_1;
		public System.Windows.Forms.Button _Btn_Sht_0;
		public System.Windows.Forms.Button _Btn_View_1;
		public System.Windows.Forms.Button _Btn_View_2;
		public System.Windows.Forms.Button _Btn_View_3;
		public System.Windows.Forms.Button _Btn_View_4;
		/// <summary>
		/// Starts hidden like _Btn_Sht_0; both handle mouse enter and leave as well as click.
		/// </summary>
		public System.Windows.Forms.Button _Btn_Wnd_0;
		/// <summary>
		/// Binds acpinv.hotlst and starts with DataChanged false, whereas the text boxes start
		/// true.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_3;
		public System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		/// <summary>
		/// Drop-down list bound to acpinv.status, paired with _PayInvCmb_2 on acpinv.invtyp; both
		/// use the PayInvCmb_* handlers and allow no typed text.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _PayInvCmb_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _PayInvCmb_2;
		/// <summary>
		/// Record number box, disabled so it only displays, and tagged ND like the hidden
		/// _Text1_29, _Text1_33 and _Text1_37.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_21;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_22;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_23;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_24;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_26;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_27;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_29;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_31;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_32;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_34;
		/// <summary>
		/// Binds mscfld.postpr, the only box here bound outside acpinv.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_35;
		/// <summary>
		/// Hidden, disabled and without handlers, holding acpinv.postyr; _Text1_29 does the same
		/// for acpinv.actper.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_37;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_41;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_42;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_43;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_44;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_45;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_46;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_47;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_48;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_49;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_50;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_51;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_52;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_53;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_54;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_55;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_56;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_57;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_58;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_59;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_60;
		/// <summary>
		/// Binds acpinv.rcpamt and, unlike the other total boxes, has no event handlers attached.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_61;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_62;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_63;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlFooter;
		/// <summary>
		/// Bottom strip holding the four _Btn_View buttons and the hidden period and year boxes.
		/// </summary>
		public System.Windows.Forms.Panel pnlOptionButtons;
		public System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		public System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		/// <summary>
		/// Grey text label to the right of StatuBar1, starting as "Grid Sum".
		/// </summary>
		public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;

		/// <summary>
		/// Builds every control; Frame_Total and Frame_Total_Canada overlap at the bottom and bind
		/// many of the same acpinv fields.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat StringFormat3 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat StringFormat4 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.RefreshGridFromPO = new System.Windows.Forms.Button();
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.Ctc_Btn = new System.Windows.Forms.Button();
			this._Btn_View_1 = new System.Windows.Forms.Button();
			this._Btn_View_2 = new System.Windows.Forms.Button();
			this._Btn_View_4 = new System.Windows.Forms.Button();
			this._Btn_View_3 = new System.Windows.Forms.Button();
			this.Frame_Total_Canada = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_62 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_61 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_45 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_47 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_46 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_43 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_44 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_57 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_56 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_53 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_52 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_54 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_55 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_48 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_50 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_49 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_51 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_59 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_58 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_63 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AutoCost = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Pay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptionS = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SecondPay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_History = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_GoToTrans = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Batch = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRelatedRecords = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_AllowFreightVar = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SetOverSubcontractWarning = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SetOverPOWarning = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_POSalesTax = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ManfactDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_UseTaxExpenseAccountForInventory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_HoldbackSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_EnterHoldbackInvoice = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_RemoveInvoices = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_JobCost = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Equipment = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._PayInvCmb_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._PayInvCmb_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Comp = new System.Windows.Forms.Button();
			this.pnlFooter = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Label34 = new System.Windows.Forms.Label();
			this._Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.pnlOptionButtons = new System.Windows.Forms.Panel();
			this._Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this._Text1_60 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			((System.ComponentModel.ISupportInitialize)this._Btn_Find_0).BeginInit();
			this.Frame_Total_Canada.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.pnlFooter.SuspendLayout();
			this.pnlOptionButtons.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// RefreshGridFromPO
			// 
			this.RefreshGridFromPO.BackColor = System.Drawing.SystemColors.Control;
			this.RefreshGridFromPO.Cursor = System.Windows.Forms.Cursors.Default;
			this.RefreshGridFromPO.Enabled = false;
			this.RefreshGridFromPO.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.RefreshGridFromPO.FlatAppearance.BorderSize = 0;
			this.RefreshGridFromPO.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.RefreshGridFromPO.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.RefreshGridFromPO.FlatStyle = FlatStyle.Flat;
			this.RefreshGridFromPO.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RefreshGridFromPO.Image = ZalriRix.MasterBuilder.Properties.Resources.Refresh;
			this.RefreshGridFromPO.Location = new System.Drawing.Point(346, 87);
			this.RefreshGridFromPO.Name = "RefreshGridFromPO";
			this.RefreshGridFromPO.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.RefreshGridFromPO.Size = new System.Drawing.Size(20, 23);
			this.RefreshGridFromPO.TabIndex = 90;
			this.RefreshGridFromPO.TabStop = false;
			this.ToolTip1.SetToolTip(this.RefreshGridFromPO, "Refresh the grid from the PO");
			this.RefreshGridFromPO.UseVisualStyleBackColor = false;
			this.RefreshGridFromPO.Click += new System.EventHandler(this.RefreshGridFromPO_Click_1);
			// 
			// _Btn_Gtx_1
			// 
			this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_1.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(416, 286);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 87;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// _Btn_Find_0
			// 
			this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			this._Btn_Find_0.BorderStyle = BorderStyle.FixedSingle;
			this._Btn_Find_0.CurrentX = 0;
			this._Btn_Find_0.CurrentY = 0;
			this._Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Find_0.DataField = "";
			this._Btn_Find_0.DragIcon = null;
			this._Btn_Find_0.DrawMode = 0;
			this._Btn_Find_0.DrawStyle = 0;
			this._Btn_Find_0.DrawWidth = 1;
			this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
			this._Btn_Find_0.FillStyle = 0;
			this._Btn_Find_0.Location = new System.Drawing.Point(60, 62);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 84;
			this._Btn_Find_0.TabStop = false;
			StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = StringFormat1;
			this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
			this._Btn_Find_0.Visible = false;
			// 
			// _Btn_Sht_0
			// 
			this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
			this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Sht_0.FlatStyle = FlatStyle.Flat;
			this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Sht_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
			this._Btn_Sht_0.Location = new System.Drawing.Point(33, 60);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 44;
			this._Btn_Sht_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
			this._Btn_Sht_0.UseVisualStyleBackColor = false;
			this._Btn_Sht_0.Visible = false;
			this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
			this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
			this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
			// 
			// _Btn_Wnd_0
			// 
			this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
			this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
			this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Wnd_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 60);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 43;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// Ctc_Btn
			// 
			this.Ctc_Btn.BackColor = System.Drawing.SystemColors.Control;
			this.Ctc_Btn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Ctc_Btn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Ctc_Btn.FlatAppearance.BorderSize = 0;
			this.Ctc_Btn.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Ctc_Btn.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Ctc_Btn.FlatStyle = FlatStyle.Flat;
			this.Ctc_Btn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Ctc_Btn.Image = ZalriRix.MasterBuilder.Properties.Resources.Check;
			this.Ctc_Btn.Location = new System.Drawing.Point(346, 114);
			this.Ctc_Btn.Name = "Ctc_Btn";
			this.Ctc_Btn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Ctc_Btn.Size = new System.Drawing.Size(20, 23);
			this.Ctc_Btn.TabIndex = 79;
			this.Ctc_Btn.TabStop = false;
			this.ToolTip1.SetToolTip(this.Ctc_Btn, "Verify subcontract");
			this.Ctc_Btn.UseVisualStyleBackColor = false;
			this.Ctc_Btn.Click += new System.EventHandler(this.Ctc_Btn_Click);
			// 
			// _Btn_View_1
			// 
			this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_1.Name = "_Btn_View_1";
			this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_1.Size = new System.Drawing.Size(130, 25);
			this._Btn_View_1.TabIndex = 78;
			this._Btn_View_1.TabStop = false;
			this._Btn_View_1.Tag = "mscfld.42000a";
			this._Btn_View_1.Text = "Secondary Payees";
			this.ToolTip1.SetToolTip(this._Btn_View_1, "Edit list of secondary payees");
			this._Btn_View_1.UseVisualStyleBackColor = true;
			this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_2
			// 
			this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_2.Location = new System.Drawing.Point(139, 3);
			this._Btn_View_2.Name = "_Btn_View_2";
			this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_2.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_2.TabIndex = 76;
			this._Btn_View_2.TabStop = false;
			this._Btn_View_2.Tag = "mscfld.42000b";
			this._Btn_View_2.Text = "Payments";
			this.ToolTip1.SetToolTip(this._Btn_View_2, "Displays the payment history");
			this._Btn_View_2.UseVisualStyleBackColor = true;
			this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_4
			// 
			this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_4.Location = new System.Drawing.Point(367, 3);
			this._Btn_View_4.Name = "_Btn_View_4";
			this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_4.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_4.TabIndex = 80;
			this._Btn_View_4.TabStop = false;
			this._Btn_View_4.Tag = "mscfld.42000c";
			this._Btn_View_4.Text = "Batch List";
			this.ToolTip1.SetToolTip(this._Btn_View_4, "Displays a list of batch entries");
			this._Btn_View_4.UseVisualStyleBackColor = true;
			this._Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_3
			// 
			this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_3.Location = new System.Drawing.Point(233, 3);
			this._Btn_View_3.Name = "_Btn_View_3";
			this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_3.Size = new System.Drawing.Size(130, 25);
			this._Btn_View_3.TabIndex = 81;
			this._Btn_View_3.TabStop = false;
			this._Btn_View_3.Text = "Go to Transaction";
			this.ToolTip1.SetToolTip(this._Btn_View_3, "Displays the journal transaction");
			this._Btn_View_3.UseVisualStyleBackColor = true;
			this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// Frame_Total_Canada
			// 
			this.Frame_Total_Canada.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Frame_Total_Canada.Controls.Add(this._Text1_62);
			this.Frame_Total_Canada.Controls.Add(this._Text1_61);
			this.Frame_Total_Canada.Controls.Add(this._Text1_45);
			this.Frame_Total_Canada.Controls.Add(this._Text1_47);
			this.Frame_Total_Canada.Controls.Add(this._Text1_46);
			this.Frame_Total_Canada.Controls.Add(this._Text1_41);
			this.Frame_Total_Canada.Controls.Add(this._Text1_43);
			this.Frame_Total_Canada.Controls.Add(this._Text1_42);
			this.Frame_Total_Canada.Controls.Add(this._Text1_44);
			this.Frame_Total_Canada.Controls.Add(this._Text1_57);
			this.Frame_Total_Canada.Controls.Add(this._Text1_56);
			this.Frame_Total_Canada.Controls.Add(this._Text1_53);
			this.Frame_Total_Canada.Controls.Add(this._Text1_52);
			this.Frame_Total_Canada.Controls.Add(this._Text1_54);
			this.Frame_Total_Canada.Controls.Add(this._Text1_55);
			this.Frame_Total_Canada.Controls.Add(this._Text1_48);
			this.Frame_Total_Canada.Controls.Add(this._Text1_50);
			this.Frame_Total_Canada.Controls.Add(this._Text1_49);
			this.Frame_Total_Canada.Controls.Add(this._Text1_51);
			this.Frame_Total_Canada.Controls.Add(this._Text1_59);
			this.Frame_Total_Canada.Controls.Add(this._Text1_58);
			this.Frame_Total_Canada.CurrentX = 0;
			this.Frame_Total_Canada.CurrentY = 0;
			this.Frame_Total_Canada.DataField = "";
			this.Frame_Total_Canada.DrawMode = 0;
			this.Frame_Total_Canada.DrawStyle = 0;
			this.Frame_Total_Canada.DrawWidth = 1;
			this.Frame_Total_Canada.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total_Canada.FillStyle = 0;
			this.Frame_Total_Canada.Location = new System.Drawing.Point(0, 422);
			this.Frame_Total_Canada.MouseIcon = null;
			this.Frame_Total_Canada.Name = "Frame_Total_Canada";
			this.Frame_Total_Canada.PaintBackground = true;
			this.Frame_Total_Canada.Redraw = true;
			this.Frame_Total_Canada.Size = new System.Drawing.Size(949, 107);
			this.Frame_Total_Canada.TabIndex = 94;
			StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total_Canada.TextWidthStringFormat = StringFormat2;
			// 
			// _Text1_62
			// 
			this._Text1_62.AcceptsReturn = true;
			this._Text1_62.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_62.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_62.DataChanged = true;
			this._Text1_62.DataField = "acpinv.qstamt";
			this._Text1_62.Enabled = false;
			this._Text1_62.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_62.HasChangeHistory = false;
			this._Text1_62.HasSecurity = false;
			this._Text1_62.HideCaret = false;
			this._Text1_62.IsGridTextBox = false;
			this._Text1_62.KillF7Default = false;
			this._Text1_62.Location = new System.Drawing.Point(268, 27);
			this._Text1_62.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_62.MaxLength = 0;
			this._Text1_62.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_62.Name = "_Text1_62";
			this._Text1_62.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_62.SelectTextOnEnter = true;
			this._Text1_62.Size = new System.Drawing.Size(100, 23);
			this._Text1_62.SuppressMessages = false;
			this._Text1_62.SuppressSelectOnFocus = false;
			this._Text1_62.TabIndex = 92;
			this._Text1_62.Tag = "";
			this._Text1_62.Text = "QST Amount";
			this._Text1_62.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_62.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_62.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_62.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_62.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_62.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_62.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_61
			// 
			this._Text1_61.AcceptsReturn = true;
			this._Text1_61.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_61.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_61.DataChanged = true;
			this._Text1_61.DataField = "acpinv.rcpamt";
			this._Text1_61.Enabled = false;
			this._Text1_61.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_61.HasChangeHistory = false;
			this._Text1_61.HasSecurity = false;
			this._Text1_61.HideCaret = false;
			this._Text1_61.IsGridTextBox = false;
			this._Text1_61.KillF7Default = false;
			this._Text1_61.Location = new System.Drawing.Point(216, 27);
			this._Text1_61.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_61.MaxLength = 0;
			this._Text1_61.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_61.Name = "_Text1_61";
			this._Text1_61.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_61.SelectTextOnEnter = true;
			this._Text1_61.Size = new System.Drawing.Size(100, 23);
			this._Text1_61.SuppressMessages = false;
			this._Text1_61.SuppressSelectOnFocus = false;
			this._Text1_61.TabIndex = 91;
			this._Text1_61.Tag = "";
			this._Text1_61.Text = "RITC Amount";
			this._Text1_61.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_61.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _Text1_45
			// 
			this._Text1_45.AcceptsReturn = true;
			this._Text1_45.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_45.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_45.DataChanged = true;
			this._Text1_45.DataField = "acpinv.pstamt";
			this._Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_45.HasChangeHistory = false;
			this._Text1_45.HasSecurity = false;
			this._Text1_45.HideCaret = false;
			this._Text1_45.IsGridTextBox = false;
			this._Text1_45.KillF7Default = false;
			this._Text1_45.Location = new System.Drawing.Point(268, 0);
			this._Text1_45.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_45.MaxLength = 0;
			this._Text1_45.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_45.Name = "_Text1_45";
			this._Text1_45.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_45.SelectTextOnEnter = true;
			this._Text1_45.Size = new System.Drawing.Size(100, 23);
			this._Text1_45.SuppressMessages = false;
			this._Text1_45.SuppressSelectOnFocus = false;
			this._Text1_45.TabIndex = 88;
			this._Text1_45.Tag = "";
			this._Text1_45.Text = "PST Amount";
			this._Text1_45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_45.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_45.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_45.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_45.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_47
			// 
			this._Text1_47.AcceptsReturn = true;
			this._Text1_47.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_47.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_47.DataChanged = true;
			this._Text1_47.DataField = "acpinv.hstamt";
			this._Text1_47.Enabled = false;
			this._Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_47.HasChangeHistory = false;
			this._Text1_47.HasSecurity = false;
			this._Text1_47.HideCaret = false;
			this._Text1_47.IsGridTextBox = false;
			this._Text1_47.KillF7Default = false;
			this._Text1_47.Location = new System.Drawing.Point(268, 81);
			this._Text1_47.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_47.MaxLength = 0;
			this._Text1_47.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_47.Name = "_Text1_47";
			this._Text1_47.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_47.SelectTextOnEnter = true;
			this._Text1_47.Size = new System.Drawing.Size(100, 23);
			this._Text1_47.SuppressMessages = false;
			this._Text1_47.SuppressSelectOnFocus = false;
			this._Text1_47.TabIndex = 90;
			this._Text1_47.Tag = "";
			this._Text1_47.Text = "HST Amount";
			this._Text1_47.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_47.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_47.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_47.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_47.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_47.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_47.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_46
			// 
			this._Text1_46.AcceptsReturn = true;
			this._Text1_46.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_46.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_46.DataChanged = true;
			this._Text1_46.DataField = "acpinv.gstamt";
			this._Text1_46.Enabled = false;
			this._Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_46.HasChangeHistory = false;
			this._Text1_46.HasSecurity = false;
			this._Text1_46.HideCaret = false;
			this._Text1_46.IsGridTextBox = false;
			this._Text1_46.KillF7Default = false;
			this._Text1_46.Location = new System.Drawing.Point(268, 54);
			this._Text1_46.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_46.MaxLength = 0;
			this._Text1_46.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_46.Name = "_Text1_46";
			this._Text1_46.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_46.SelectTextOnEnter = true;
			this._Text1_46.Size = new System.Drawing.Size(100, 23);
			this._Text1_46.SuppressMessages = false;
			this._Text1_46.SuppressSelectOnFocus = false;
			this._Text1_46.TabIndex = 89;
			this._Text1_46.Tag = "";
			this._Text1_46.Text = "GST Amount";
			this._Text1_46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_46.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_46.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_46.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_46.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_46.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_46.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_41
			// 
			this._Text1_41.AcceptsReturn = true;
			this._Text1_41.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_41.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_41.DataChanged = true;
			this._Text1_41.DataField = "acpinv.subttl";
			this._Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_41.HasChangeHistory = false;
			this._Text1_41.HasSecurity = false;
			this._Text1_41.HideCaret = false;
			this._Text1_41.IsGridTextBox = false;
			this._Text1_41.KillF7Default = false;
			this._Text1_41.Location = new System.Drawing.Point(84, 0);
			this._Text1_41.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_41.MaxLength = 0;
			this._Text1_41.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_41.Name = "_Text1_41";
			this._Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_41.SelectTextOnEnter = true;
			this._Text1_41.Size = new System.Drawing.Size(100, 23);
			this._Text1_41.SuppressMessages = false;
			this._Text1_41.SuppressSelectOnFocus = false;
			this._Text1_41.TabIndex = 84;
			this._Text1_41.Tag = "";
			this._Text1_41.Text = "Total";
			this._Text1_41.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_41.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_41.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_41.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_41.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_43
			// 
			this._Text1_43.AcceptsReturn = true;
			this._Text1_43.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_43.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_43.DataChanged = true;
			this._Text1_43.DataField = "acpinv.hldbll";
			this._Text1_43.Enabled = false;
			this._Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_43.HasChangeHistory = false;
			this._Text1_43.HasSecurity = false;
			this._Text1_43.HideCaret = false;
			this._Text1_43.IsGridTextBox = false;
			this._Text1_43.KillF7Default = false;
			this._Text1_43.Location = new System.Drawing.Point(84, 54);
			this._Text1_43.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_43.MaxLength = 0;
			this._Text1_43.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_43.Name = "_Text1_43";
			this._Text1_43.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_43.SelectTextOnEnter = true;
			this._Text1_43.Size = new System.Drawing.Size(100, 23);
			this._Text1_43.SuppressMessages = false;
			this._Text1_43.SuppressSelectOnFocus = false;
			this._Text1_43.TabIndex = 86;
			this._Text1_43.Tag = "";
			this._Text1_43.Text = "Holdback Billed";
			this._Text1_43.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_43.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_43.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_43.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_43.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_43.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_43.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_42
			// 
			this._Text1_42.AcceptsReturn = true;
			this._Text1_42.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_42.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_42.DataChanged = true;
			this._Text1_42.DataField = "acpinv.hldamt";
			this._Text1_42.Enabled = false;
			this._Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_42.HasChangeHistory = false;
			this._Text1_42.HasSecurity = false;
			this._Text1_42.HideCaret = false;
			this._Text1_42.IsGridTextBox = false;
			this._Text1_42.KillF7Default = false;
			this._Text1_42.Location = new System.Drawing.Point(84, 27);
			this._Text1_42.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_42.MaxLength = 0;
			this._Text1_42.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_42.Name = "_Text1_42";
			this._Text1_42.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_42.SelectTextOnEnter = true;
			this._Text1_42.Size = new System.Drawing.Size(100, 23);
			this._Text1_42.SuppressMessages = false;
			this._Text1_42.SuppressSelectOnFocus = false;
			this._Text1_42.TabIndex = 85;
			this._Text1_42.Tag = "";
			this._Text1_42.Text = "Holdback Amt";
			this._Text1_42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_42.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_42.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_42.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_42.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_44
			// 
			this._Text1_44.AcceptsReturn = true;
			this._Text1_44.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_44.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_44.DataChanged = true;
			this._Text1_44.DataField = "acpinv.hldrem";
			this._Text1_44.Enabled = false;
			this._Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_44.HasChangeHistory = false;
			this._Text1_44.HasSecurity = false;
			this._Text1_44.HideCaret = false;
			this._Text1_44.IsGridTextBox = false;
			this._Text1_44.KillF7Default = false;
			this._Text1_44.Location = new System.Drawing.Point(84, 81);
			this._Text1_44.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_44.MaxLength = 0;
			this._Text1_44.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_44.Name = "_Text1_44";
			this._Text1_44.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_44.SelectTextOnEnter = true;
			this._Text1_44.Size = new System.Drawing.Size(100, 23);
			this._Text1_44.SuppressMessages = false;
			this._Text1_44.SuppressSelectOnFocus = false;
			this._Text1_44.TabIndex = 87;
			this._Text1_44.Tag = "";
			this._Text1_44.Text = "Holdback Remain";
			this._Text1_44.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_44.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_44.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_44.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_44.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_44.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_44.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_57
			// 
			this._Text1_57.AcceptsReturn = true;
			this._Text1_57.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_57.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_57.DataChanged = true;
			this._Text1_57.DataField = "acpinv.slstax";
			this._Text1_57.Enabled = false;
			this._Text1_57.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_57.HasChangeHistory = false;
			this._Text1_57.HasSecurity = false;
			this._Text1_57.HideCaret = false;
			this._Text1_57.IsGridTextBox = false;
			this._Text1_57.KillF7Default = false;
			this._Text1_57.Location = new System.Drawing.Point(836, 27);
			this._Text1_57.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_57.MaxLength = 0;
			this._Text1_57.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_57.Name = "_Text1_57";
			this._Text1_57.ReadOnly = true;
			this._Text1_57.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_57.SelectTextOnEnter = true;
			this._Text1_57.Size = new System.Drawing.Size(100, 23);
			this._Text1_57.SuppressMessages = false;
			this._Text1_57.SuppressSelectOnFocus = false;
			this._Text1_57.TabIndex = 83;
			this._Text1_57.TabStop = false;
			this._Text1_57.Tag = "";
			this._Text1_57.Text = "Sales Tax";
			this._Text1_57.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_57.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_57.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_57.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_57.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_57.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_57.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_56
			// 
			this._Text1_56.AcceptsReturn = true;
			this._Text1_56.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_56.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_56.DataChanged = true;
			this._Text1_56.DataField = "acpinv.invamt";
			this._Text1_56.Enabled = false;
			this._Text1_56.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_56.HasChangeHistory = false;
			this._Text1_56.HasSecurity = false;
			this._Text1_56.HideCaret = false;
			this._Text1_56.IsGridTextBox = false;
			this._Text1_56.KillF7Default = false;
			this._Text1_56.Location = new System.Drawing.Point(836, 0);
			this._Text1_56.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_56.MaxLength = 0;
			this._Text1_56.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_56.Name = "_Text1_56";
			this._Text1_56.ReadOnly = true;
			this._Text1_56.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_56.SelectTextOnEnter = true;
			this._Text1_56.Size = new System.Drawing.Size(100, 23);
			this._Text1_56.SuppressMessages = false;
			this._Text1_56.SuppressSelectOnFocus = false;
			this._Text1_56.TabIndex = 82;
			this._Text1_56.TabStop = false;
			this._Text1_56.Tag = "";
			this._Text1_56.Text = "Invoice Amount";
			this._Text1_56.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_56.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_56.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_56.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_56.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_56.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_56.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_53
			// 
			this._Text1_53.AcceptsReturn = true;
			this._Text1_53.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_53.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_53.DataChanged = true;
			this._Text1_53.DataField = "acpinv.dsctkn";
			this._Text1_53.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_53.HasChangeHistory = false;
			this._Text1_53.HasSecurity = false;
			this._Text1_53.HideCaret = false;
			this._Text1_53.IsGridTextBox = false;
			this._Text1_53.KillF7Default = false;
			this._Text1_53.Location = new System.Drawing.Point(636, 27);
			this._Text1_53.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_53.MaxLength = 0;
			this._Text1_53.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_53.Name = "_Text1_53";
			this._Text1_53.ReadOnly = true;
			this._Text1_53.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_53.SelectTextOnEnter = true;
			this._Text1_53.Size = new System.Drawing.Size(100, 23);
			this._Text1_53.SuppressMessages = false;
			this._Text1_53.SuppressSelectOnFocus = false;
			this._Text1_53.TabIndex = 77;
			this._Text1_53.TabStop = false;
			this._Text1_53.Tag = "";
			this._Text1_53.Text = "Credit Taken";
			this._Text1_53.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_53.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_53.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_53.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_53.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_53.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_52
			// 
			this._Text1_52.AcceptsReturn = true;
			this._Text1_52.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_52.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_52.DataChanged = true;
			this._Text1_52.DataField = "acpinv.dscavl";
			this._Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_52.HasChangeHistory = false;
			this._Text1_52.HasSecurity = false;
			this._Text1_52.HideCaret = false;
			this._Text1_52.IsGridTextBox = false;
			this._Text1_52.KillF7Default = false;
			this._Text1_52.Location = new System.Drawing.Point(636, 0);
			this._Text1_52.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_52.MaxLength = 0;
			this._Text1_52.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_52.Name = "_Text1_52";
			this._Text1_52.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_52.SelectTextOnEnter = true;
			this._Text1_52.Size = new System.Drawing.Size(100, 23);
			this._Text1_52.SuppressMessages = false;
			this._Text1_52.SuppressSelectOnFocus = false;
			this._Text1_52.TabIndex = 72;
			this._Text1_52.Tag = "";
			this._Text1_52.Text = "Discount Available";
			this._Text1_52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_52.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_52.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_52.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_52.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_52.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_54
			// 
			this._Text1_54.AcceptsReturn = true;
			this._Text1_54.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_54.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_54.DataChanged = true;
			this._Text1_54.DataField = "acpinv.amtpad";
			this._Text1_54.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_54.HasChangeHistory = false;
			this._Text1_54.HasSecurity = false;
			this._Text1_54.HideCaret = false;
			this._Text1_54.IsGridTextBox = false;
			this._Text1_54.KillF7Default = false;
			this._Text1_54.Location = new System.Drawing.Point(636, 54);
			this._Text1_54.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_54.MaxLength = 0;
			this._Text1_54.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_54.Name = "_Text1_54";
			this._Text1_54.ReadOnly = true;
			this._Text1_54.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_54.SelectTextOnEnter = true;
			this._Text1_54.Size = new System.Drawing.Size(100, 23);
			this._Text1_54.SuppressMessages = false;
			this._Text1_54.SuppressSelectOnFocus = false;
			this._Text1_54.TabIndex = 78;
			this._Text1_54.TabStop = false;
			this._Text1_54.Tag = "";
			this._Text1_54.Text = "Paid";
			this._Text1_54.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_54.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_54.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_54.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_54.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_54.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_54.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_55
			// 
			this._Text1_55.AcceptsReturn = true;
			this._Text1_55.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_55.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_55.DataChanged = true;
			this._Text1_55.DataField = "acpinv.ttlpad";
			this._Text1_55.Enabled = false;
			this._Text1_55.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_55.HasChangeHistory = false;
			this._Text1_55.HasSecurity = false;
			this._Text1_55.HideCaret = false;
			this._Text1_55.IsGridTextBox = false;
			this._Text1_55.KillF7Default = false;
			this._Text1_55.Location = new System.Drawing.Point(637, 81);
			this._Text1_55.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_55.MaxLength = 0;
			this._Text1_55.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_55.Name = "_Text1_55";
			this._Text1_55.ReadOnly = true;
			this._Text1_55.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_55.SelectTextOnEnter = true;
			this._Text1_55.Size = new System.Drawing.Size(100, 23);
			this._Text1_55.SuppressMessages = false;
			this._Text1_55.SuppressSelectOnFocus = false;
			this._Text1_55.TabIndex = 81;
			this._Text1_55.TabStop = false;
			this._Text1_55.Tag = "";
			this._Text1_55.Text = "Paid";
			this._Text1_55.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_55.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_55.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_55.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_55.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_55.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_55.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_48
			// 
			this._Text1_48.AcceptsReturn = true;
			this._Text1_48.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_48.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_48.DataChanged = true;
			this._Text1_48.DataField = "acpinv.setpay";
			this._Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_48.HasChangeHistory = false;
			this._Text1_48.HasSecurity = false;
			this._Text1_48.HideCaret = false;
			this._Text1_48.IsGridTextBox = false;
			this._Text1_48.KillF7Default = false;
			this._Text1_48.Location = new System.Drawing.Point(452, 0);
			this._Text1_48.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_48.MaxLength = 0;
			this._Text1_48.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_48.Name = "_Text1_48";
			this._Text1_48.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_48.SelectTextOnEnter = true;
			this._Text1_48.Size = new System.Drawing.Size(100, 23);
			this._Text1_48.SuppressMessages = false;
			this._Text1_48.SuppressSelectOnFocus = false;
			this._Text1_48.TabIndex = 73;
			this._Text1_48.Tag = "";
			this._Text1_48.Text = "Set To Pay";
			this._Text1_48.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_48.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_48.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_48.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_48.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_48.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_48.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_48.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_50
			// 
			this._Text1_50.AcceptsReturn = true;
			this._Text1_50.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_50.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_50.DataChanged = true;
			this._Text1_50.DataField = "acpinv.freigh";
			this._Text1_50.Enabled = false;
			this._Text1_50.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_50.HasChangeHistory = false;
			this._Text1_50.HasSecurity = false;
			this._Text1_50.HideCaret = false;
			this._Text1_50.IsGridTextBox = false;
			this._Text1_50.KillF7Default = false;
			this._Text1_50.Location = new System.Drawing.Point(452, 54);
			this._Text1_50.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_50.MaxLength = 0;
			this._Text1_50.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_50.Name = "_Text1_50";
			this._Text1_50.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_50.SelectTextOnEnter = true;
			this._Text1_50.Size = new System.Drawing.Size(100, 23);
			this._Text1_50.SuppressMessages = false;
			this._Text1_50.SuppressSelectOnFocus = false;
			this._Text1_50.TabIndex = 75;
			this._Text1_50.Tag = "";
			this._Text1_50.Text = "Freight";
			this._Text1_50.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_50.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_50.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_50.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_50.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_50.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_50.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_50.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_49
			// 
			this._Text1_49.AcceptsReturn = true;
			this._Text1_49.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_49.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_49.DataChanged = true;
			this._Text1_49.DataField = "acpinv.adjust";
			this._Text1_49.Enabled = false;
			this._Text1_49.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_49.HasChangeHistory = false;
			this._Text1_49.HasSecurity = false;
			this._Text1_49.HideCaret = false;
			this._Text1_49.IsGridTextBox = false;
			this._Text1_49.KillF7Default = false;
			this._Text1_49.Location = new System.Drawing.Point(452, 27);
			this._Text1_49.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_49.MaxLength = 0;
			this._Text1_49.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_49.Name = "_Text1_49";
			this._Text1_49.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_49.SelectTextOnEnter = true;
			this._Text1_49.Size = new System.Drawing.Size(100, 23);
			this._Text1_49.SuppressMessages = false;
			this._Text1_49.SuppressSelectOnFocus = false;
			this._Text1_49.TabIndex = 74;
			this._Text1_49.Tag = "";
			this._Text1_49.Text = "Adjustment";
			this._Text1_49.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_49.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_49.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_49.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_49.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_49.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_49.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_49.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_51
			// 
			this._Text1_51.AcceptsReturn = true;
			this._Text1_51.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_51.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_51.DataChanged = true;
			this._Text1_51.DataField = "acpinv.btcnum";
			this._Text1_51.Enabled = false;
			this._Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_51.HasChangeHistory = false;
			this._Text1_51.HasSecurity = false;
			this._Text1_51.HideCaret = false;
			this._Text1_51.IsGridTextBox = false;
			this._Text1_51.KillF7Default = false;
			this._Text1_51.Location = new System.Drawing.Point(452, 81);
			this._Text1_51.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_51.MaxLength = 0;
			this._Text1_51.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_51.Name = "_Text1_51";
			this._Text1_51.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_51.SelectTextOnEnter = true;
			this._Text1_51.Size = new System.Drawing.Size(100, 23);
			this._Text1_51.SuppressMessages = false;
			this._Text1_51.SuppressSelectOnFocus = false;
			this._Text1_51.TabIndex = 76;
			this._Text1_51.Tag = "";
			this._Text1_51.Text = "Batch";
			this._Text1_51.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_51.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_51.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_51.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_51.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_51.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_59
			// 
			this._Text1_59.AcceptsReturn = true;
			this._Text1_59.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_59.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_59.DataChanged = true;
			this._Text1_59.DataField = "acpinv.invbal";
			this._Text1_59.Enabled = false;
			this._Text1_59.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_59.HasChangeHistory = false;
			this._Text1_59.HasSecurity = false;
			this._Text1_59.HideCaret = false;
			this._Text1_59.IsGridTextBox = false;
			this._Text1_59.KillF7Default = false;
			this._Text1_59.Location = new System.Drawing.Point(836, 81);
			this._Text1_59.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_59.MaxLength = 0;
			this._Text1_59.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_59.Name = "_Text1_59";
			this._Text1_59.ReadOnly = true;
			this._Text1_59.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_59.SelectTextOnEnter = true;
			this._Text1_59.Size = new System.Drawing.Size(100, 23);
			this._Text1_59.SuppressMessages = false;
			this._Text1_59.SuppressSelectOnFocus = false;
			this._Text1_59.TabIndex = 80;
			this._Text1_59.TabStop = false;
			this._Text1_59.Tag = "";
			this._Text1_59.Text = "Balance";
			this._Text1_59.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_59.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_59.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_59.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_59.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_59.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_59.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_58
			// 
			this._Text1_58.AcceptsReturn = true;
			this._Text1_58.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_58.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_58.DataChanged = true;
			this._Text1_58.DataField = "acpinv.invttl";
			this._Text1_58.Enabled = false;
			this._Text1_58.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_58.HasChangeHistory = false;
			this._Text1_58.HasSecurity = false;
			this._Text1_58.HideCaret = false;
			this._Text1_58.IsGridTextBox = false;
			this._Text1_58.KillF7Default = false;
			this._Text1_58.Location = new System.Drawing.Point(836, 54);
			this._Text1_58.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_58.MaxLength = 0;
			this._Text1_58.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_58.Name = "_Text1_58";
			this._Text1_58.ReadOnly = true;
			this._Text1_58.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_58.SelectTextOnEnter = true;
			this._Text1_58.Size = new System.Drawing.Size(100, 23);
			this._Text1_58.SuppressMessages = false;
			this._Text1_58.SuppressSelectOnFocus = false;
			this._Text1_58.TabIndex = 79;
			this._Text1_58.TabStop = false;
			this._Text1_58.Tag = "";
			this._Text1_58.Text = "Invoice Total";
			this._Text1_58.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_58.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_58.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_58.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_58.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_58.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_58.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Frame_Total
			// 
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this._Text1_63);
			this.Frame_Total.Controls.Add(this._Text1_22);
			this.Frame_Total.Controls.Add(this._Text1_19);
			this.Frame_Total.Controls.Add(this._Text1_23);
			this.Frame_Total.Controls.Add(this._Text1_20);
			this.Frame_Total.Controls.Add(this._Text1_13);
			this.Frame_Total.Controls.Add(this._Text1_21);
			this.Frame_Total.Controls.Add(this._Text1_26);
			this.Frame_Total.Controls.Add(this._Text1_24);
			this.Frame_Total.Controls.Add(this._Text1_16);
			this.Frame_Total.Controls.Add(this._Text1_32);
			this.Frame_Total.Controls.Add(this._Text1_27);
			this.Frame_Total.Controls.Add(this._Text1_25);
			this.Frame_Total.CurrentX = 0;
			this.Frame_Total.CurrentY = 0;
			this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_Total.DataField = "";
			this.Frame_Total.Dock = DockStyle.Bottom;
			this.Frame_Total.DrawMode = 0;
			this.Frame_Total.DrawStyle = 0;
			this.Frame_Total.DrawWidth = 1;
			this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.FillStyle = 0;
			this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total.Location = new System.Drawing.Point(0, 449);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(949, 80);
			this.Frame_Total.TabIndex = 51;
			this.Frame_Total.Text = "Frame2";
			StringFormat3.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat3.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			StringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat3.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat3.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = StringFormat3;
			// 
			// _Text1_63
			// 
			this._Text1_63.AcceptsReturn = true;
			this._Text1_63.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_63.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_63.DataChanged = true;
			this._Text1_63.DataField = "acpinv.usettl";
			this._Text1_63.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_63.HasChangeHistory = false;
			this._Text1_63.HasSecurity = false;
			this._Text1_63.HideCaret = false;
			this._Text1_63.IsGridTextBox = false;
			this._Text1_63.KillF7Default = false;
			this._Text1_63.Location = new System.Drawing.Point(84, 54);
			this._Text1_63.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_63.MaxLength = 0;
			this._Text1_63.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_63.Name = "_Text1_63";
			this._Text1_63.ReadOnly = true;
			this._Text1_63.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_63.SelectTextOnEnter = true;
			this._Text1_63.Size = new System.Drawing.Size(100, 23);
			this._Text1_63.SuppressMessages = false;
			this._Text1_63.SuppressSelectOnFocus = false;
			this._Text1_63.TabIndex = 23;
			this._Text1_63.Tag = "";
			this._Text1_63.Text = "Use Tax";
			this._Text1_63.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_63.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_63.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_63.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_63.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_63.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_63.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_63.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_22
			// 
			this._Text1_22.AcceptsReturn = true;
			this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_22.DataChanged = true;
			this._Text1_22.DataField = "acpinv.dsctkn";
			this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_22.HasChangeHistory = false;
			this._Text1_22.HasSecurity = false;
			this._Text1_22.HideCaret = false;
			this._Text1_22.IsGridTextBox = false;
			this._Text1_22.KillF7Default = false;
			this._Text1_22.Location = new System.Drawing.Point(84, 27);
			this._Text1_22.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_22.MaxLength = 0;
			this._Text1_22.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_22.Name = "_Text1_22";
			this._Text1_22.ReadOnly = true;
			this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_22.SelectTextOnEnter = true;
			this._Text1_22.Size = new System.Drawing.Size(100, 23);
			this._Text1_22.SuppressMessages = false;
			this._Text1_22.SuppressSelectOnFocus = false;
			this._Text1_22.TabIndex = 28;
			this._Text1_22.TabStop = false;
			this._Text1_22.Tag = "";
			this._Text1_22.Text = "Credit Taken";
			this._Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_22.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_19
			// 
			this._Text1_19.AcceptsReturn = true;
			this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_19.DataChanged = true;
			this._Text1_19.DataField = "acpinv.dscavl";
			this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_19.HasChangeHistory = false;
			this._Text1_19.HasSecurity = false;
			this._Text1_19.HideCaret = false;
			this._Text1_19.IsGridTextBox = false;
			this._Text1_19.KillF7Default = false;
			this._Text1_19.Location = new System.Drawing.Point(84, 0);
			this._Text1_19.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_19.MaxLength = 0;
			this._Text1_19.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_19.Name = "_Text1_19";
			this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_19.SelectTextOnEnter = true;
			this._Text1_19.Size = new System.Drawing.Size(100, 23);
			this._Text1_19.SuppressMessages = false;
			this._Text1_19.SuppressSelectOnFocus = false;
			this._Text1_19.TabIndex = 22;
			this._Text1_19.Tag = "";
			this._Text1_19.Text = "Discount Available";
			this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_19.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_19.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_23
			// 
			this._Text1_23.AcceptsReturn = true;
			this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_23.DataChanged = true;
			this._Text1_23.DataField = "acpinv.amtpad";
			this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_23.HasChangeHistory = false;
			this._Text1_23.HasSecurity = false;
			this._Text1_23.HideCaret = false;
			this._Text1_23.IsGridTextBox = false;
			this._Text1_23.KillF7Default = false;
			this._Text1_23.Location = new System.Drawing.Point(268, 27);
			this._Text1_23.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_23.MaxLength = 0;
			this._Text1_23.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_23.Name = "_Text1_23";
			this._Text1_23.ReadOnly = true;
			this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_23.SelectTextOnEnter = true;
			this._Text1_23.Size = new System.Drawing.Size(100, 23);
			this._Text1_23.SuppressMessages = false;
			this._Text1_23.SuppressSelectOnFocus = false;
			this._Text1_23.TabIndex = 29;
			this._Text1_23.TabStop = false;
			this._Text1_23.Tag = "";
			this._Text1_23.Text = "Paid";
			this._Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_23.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_20
			// 
			this._Text1_20.AcceptsReturn = true;
			this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_20.DataChanged = true;
			this._Text1_20.DataField = "acpinv.retain";
			this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_20.HasChangeHistory = false;
			this._Text1_20.HasSecurity = false;
			this._Text1_20.HideCaret = false;
			this._Text1_20.IsGridTextBox = false;
			this._Text1_20.KillF7Default = false;
			this._Text1_20.Location = new System.Drawing.Point(268, 0);
			this._Text1_20.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_20.MaxLength = 0;
			this._Text1_20.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_20.Name = "_Text1_20";
			this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_20.SelectTextOnEnter = true;
			this._Text1_20.Size = new System.Drawing.Size(100, 23);
			this._Text1_20.SuppressMessages = false;
			this._Text1_20.SuppressSelectOnFocus = false;
			this._Text1_20.TabIndex = 24;
			this._Text1_20.Tag = "";
			this._Text1_20.Text = "Retention";
			this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_20.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_20.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "acpinv.ttlpad";
			this._Text1_13.Enabled = false;
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(452, 27);
			this._Text1_13.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.ReadOnly = true;
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(100, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 71;
			this._Text1_13.TabStop = false;
			this._Text1_13.Tag = "";
			this._Text1_13.Text = "Paid";
			this._Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_21
			// 
			this._Text1_21.AcceptsReturn = true;
			this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_21.DataChanged = true;
			this._Text1_21.DataField = "acpinv.setpay";
			this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_21.HasChangeHistory = false;
			this._Text1_21.HasSecurity = false;
			this._Text1_21.HideCaret = false;
			this._Text1_21.IsGridTextBox = false;
			this._Text1_21.KillF7Default = false;
			this._Text1_21.Location = new System.Drawing.Point(452, 0);
			this._Text1_21.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_21.MaxLength = 0;
			this._Text1_21.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_21.Name = "_Text1_21";
			this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_21.SelectTextOnEnter = true;
			this._Text1_21.Size = new System.Drawing.Size(100, 23);
			this._Text1_21.SuppressMessages = false;
			this._Text1_21.SuppressSelectOnFocus = false;
			this._Text1_21.TabIndex = 25;
			this._Text1_21.Tag = "";
			this._Text1_21.Text = "Set To Pay";
			this._Text1_21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_21.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_21.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_26
			// 
			this._Text1_26.AcceptsReturn = true;
			this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_26.DataChanged = true;
			this._Text1_26.DataField = "acpinv.freigh";
			this._Text1_26.Enabled = false;
			this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_26.HasChangeHistory = false;
			this._Text1_26.HasSecurity = false;
			this._Text1_26.HideCaret = false;
			this._Text1_26.IsGridTextBox = false;
			this._Text1_26.KillF7Default = false;
			this._Text1_26.Location = new System.Drawing.Point(636, 27);
			this._Text1_26.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_26.MaxLength = 0;
			this._Text1_26.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_26.Name = "_Text1_26";
			this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_26.SelectTextOnEnter = true;
			this._Text1_26.Size = new System.Drawing.Size(100, 23);
			this._Text1_26.SuppressMessages = false;
			this._Text1_26.SuppressSelectOnFocus = false;
			this._Text1_26.TabIndex = 27;
			this._Text1_26.Tag = "";
			this._Text1_26.Text = "Freight";
			this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_26.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_26.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_24
			// 
			this._Text1_24.AcceptsReturn = true;
			this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_24.DataChanged = true;
			this._Text1_24.DataField = "acpinv.adjust";
			this._Text1_24.Enabled = false;
			this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_24.HasChangeHistory = false;
			this._Text1_24.HasSecurity = false;
			this._Text1_24.HideCaret = false;
			this._Text1_24.IsGridTextBox = false;
			this._Text1_24.KillF7Default = false;
			this._Text1_24.Location = new System.Drawing.Point(636, 0);
			this._Text1_24.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_24.MaxLength = 0;
			this._Text1_24.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_24.Name = "_Text1_24";
			this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_24.SelectTextOnEnter = true;
			this._Text1_24.Size = new System.Drawing.Size(100, 23);
			this._Text1_24.SuppressMessages = false;
			this._Text1_24.SuppressSelectOnFocus = false;
			this._Text1_24.TabIndex = 26;
			this._Text1_24.Tag = "";
			this._Text1_24.Text = "Adjustment";
			this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_24.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_24.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "acpinv.btcnum";
			this._Text1_16.Enabled = false;
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(636, 54);
			this._Text1_16.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(100, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 28;
			this._Text1_16.Tag = "";
			this._Text1_16.Text = "Batch";
			this._Text1_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_16.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_32
			// 
			this._Text1_32.AcceptsReturn = true;
			this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_32.DataChanged = true;
			this._Text1_32.DataField = "acpinv.invnet";
			this._Text1_32.Enabled = false;
			this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_32.HasChangeHistory = false;
			this._Text1_32.HasSecurity = false;
			this._Text1_32.HideCaret = false;
			this._Text1_32.IsGridTextBox = false;
			this._Text1_32.KillF7Default = false;
			this._Text1_32.Location = new System.Drawing.Point(836, 54);
			this._Text1_32.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_32.MaxLength = 0;
			this._Text1_32.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_32.Name = "_Text1_32";
			this._Text1_32.ReadOnly = true;
			this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_32.SelectTextOnEnter = true;
			this._Text1_32.Size = new System.Drawing.Size(100, 23);
			this._Text1_32.SuppressMessages = false;
			this._Text1_32.SuppressSelectOnFocus = false;
			this._Text1_32.TabIndex = 59;
			this._Text1_32.TabStop = false;
			this._Text1_32.Tag = "";
			this._Text1_32.Text = "Net Due";
			this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_32.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_27
			// 
			this._Text1_27.AcceptsReturn = true;
			this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_27.DataChanged = true;
			this._Text1_27.DataField = "acpinv.invbal";
			this._Text1_27.Enabled = false;
			this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_27.HasChangeHistory = false;
			this._Text1_27.HasSecurity = false;
			this._Text1_27.HideCaret = false;
			this._Text1_27.IsGridTextBox = false;
			this._Text1_27.KillF7Default = false;
			this._Text1_27.Location = new System.Drawing.Point(836, 27);
			this._Text1_27.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_27.MaxLength = 0;
			this._Text1_27.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_27.Name = "_Text1_27";
			this._Text1_27.ReadOnly = true;
			this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_27.SelectTextOnEnter = true;
			this._Text1_27.Size = new System.Drawing.Size(100, 23);
			this._Text1_27.SuppressMessages = false;
			this._Text1_27.SuppressSelectOnFocus = false;
			this._Text1_27.TabIndex = 60;
			this._Text1_27.TabStop = false;
			this._Text1_27.Tag = "";
			this._Text1_27.Text = "Balance";
			this._Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_27.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_25
			// 
			this._Text1_25.AcceptsReturn = true;
			this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_25.DataChanged = true;
			this._Text1_25.DataField = "acpinv.invttl";
			this._Text1_25.Enabled = false;
			this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_25.HasChangeHistory = false;
			this._Text1_25.HasSecurity = false;
			this._Text1_25.HideCaret = false;
			this._Text1_25.IsGridTextBox = false;
			this._Text1_25.KillF7Default = false;
			this._Text1_25.Location = new System.Drawing.Point(836, 0);
			this._Text1_25.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_25.MaxLength = 0;
			this._Text1_25.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_25.Name = "_Text1_25";
			this._Text1_25.ReadOnly = true;
			this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_25.SelectTextOnEnter = true;
			this._Text1_25.Size = new System.Drawing.Size(100, 23);
			this._Text1_25.SuppressMessages = false;
			this._Text1_25.SuppressSelectOnFocus = false;
			this._Text1_25.TabIndex = 30;
			this._Text1_25.TabStop = false;
			this._Text1_25.Tag = "";
			this._Text1_25.Text = "Invoice Total";
			this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_25.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(949, 27);
			this.mbToolBar1.TabIndex = 91;
			this.mbToolBar1.TabStop = false;
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = true;
			this._Text1_8.DataField = "acpinv.phsnum";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(105, 195);
			this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.MinimumSize = new System.Drawing.Size(125, 23);
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(200, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 6;
			this._Text1_8.Tag = " ";
			this._Text1_8.Text = "Phase";
			this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_8.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Text2
			// 
			this.Text2.AcceptsReturn = true;
			this.Text2.BackColor = System.Drawing.SystemColors.Window;
			this.Text2.BorderStyle = BorderStyle.None;
			this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text2.DataChanged = true;
			this.Text2.DataField = "";
			this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HasSecurity = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = true;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(142, 286);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(216, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 86;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.Visible = false;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "acpinv.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(9, 114);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(70, 23);
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 0;
			this._Text1_0.Tag = "ND";
			this._Text1_0.Text = "Record#";
			this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_0.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Grid1
			// 
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Grid1.BackColor = System.Drawing.SystemColors.Window;
			this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
			this.Grid1.BorderStyle = BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 0;
			this.Grid1.CellBackColor = System.Drawing.Color.White;
			this.Grid1.CellFontBold = false;
			this.Grid1.CellFontItalic = false;
			this.Grid1.CellFontName = "Segoe UI";
			this.Grid1.CellFontSize = 9;
			this.Grid1.CellFontStrikeThrough = false;
			this.Grid1.CellFontUnderline = false;
			this.Grid1.CellFontWidth = 9;
			this.Grid1.CellForeColor = System.Drawing.Color.Black;
			this.Grid1.CellHeaderPicture = null;
			this.Grid1.CellPicture = null;
			this.Grid1.CellPictureAlignment = 0;
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 23;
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
			this.Grid1.FontWidth = 9f;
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
			this.Grid1.Location = new System.Drawing.Point(0, 252);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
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
			this.Grid1.ScrollBars = ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(949, 164);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 21;
			this.Grid1.Tag = "apivln";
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
			this.Grid1.ColumnHeaderDblClick += new MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
			this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
			this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
			this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
			this.Grid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseUp);
			this.Grid1.EnterCell += new MBGrid.EnterCellHandler(this.Grid1_EnterCell);
			this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
			this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			this.Grid1.LeaveCellSpecial += new MBGrid.LeaveCellSpecialHandler(this.Grid1_LeaveCellSpecial);
			this.Grid1.MultiCellSelectionChanged += new MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			// 
			// _Check1_3
			// 
			this._Check1_3.AutoSize = true;
			this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_3.DataChanged = false;
			this._Check1_3.DataField = "acpinv.hotlst";
			this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_3.HasChangeHistory = false;
			this._Check1_3.HasSecurity = false;
			this._Check1_3.Location = new System.Drawing.Point(476, 197);
			this._Check1_3.Name = "_Check1_3";
			this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_3.Size = new System.Drawing.Size(107, 19);
			this._Check1_3.TabIndex = 13;
			this._Check1_3.Tag = "";
			this._Check1_3.Text = "Project Hot List";
			this._Check1_3.UseVisualStyleBackColor = false;
			this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_33
			// 
			this._Text1_33.AcceptsReturn = true;
			this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_33.DataChanged = true;
			this._Text1_33.DataField = "acpinv.ntetxt";
			this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_33.HasChangeHistory = false;
			this._Text1_33.HasSecurity = false;
			this._Text1_33.HideCaret = false;
			this._Text1_33.IsGridTextBox = false;
			this._Text1_33.KillF7Default = false;
			this._Text1_33.Location = new System.Drawing.Point(332, 59);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(125, 23);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 73;
			this._Text1_33.TabStop = false;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = true;
			this._Text1_6.DataField = "acpinv.jobnum";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(105, 168);
			this._Text1_6.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.MinimumSize = new System.Drawing.Size(125, 23);
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(200, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 5;
			this._Text1_6.Tag = " ";
			this._Text1_6.Text = "Job";
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "acpinv.vndnum";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(105, 141);
			this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.MinimumSize = new System.Drawing.Size(125, 23);
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(200, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 4;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "Vendor";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_4
			// 
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = true;
			this._Text1_4.DataField = "acpinv.ctcnum";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(105, 114);
			this._Text1_4.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.MinimumSize = new System.Drawing.Size(125, 23);
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(200, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 3;
			this._Text1_4.Tag = " ";
			this._Text1_4.Text = "Contract";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "acpinv.pchord";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(105, 87);
			this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.MinimumSize = new System.Drawing.Size(125, 23);
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(200, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 2;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "Puchase Order";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "acpinv.invdte";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(475, 60);
			this._Text1_2.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(125, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 8;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Invoice Date";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "acpinv.invnum";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(105, 60);
			this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.MinimumSize = new System.Drawing.Size(125, 23);
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(200, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 1;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Invoice#";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_File,
			this.Mnu_Edit,
			this.Mnu_View,
			this.Mnu_OptionS,
			this.Mnu_Costs,
			this.Mnu_Help,
			this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(949, 24);
			this.MainMenu1.TabIndex = 88;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_New,
			this.Mnu_FileSep,
			this.Mnu_Save,
			this.Mnu_AutoCost,
			this.Mnu_Pay,
			this.Mnu_FileSep1,
			this.Mnu_Recall,
			this.Mnu_Find,
			this.Mnu_Count,
			this.Mnu_FileSep4,
			this.Mnu_Print,
			this.Mnu_FileSep2,
			this.Mnu_SaveTmpl,
			this.Mnu_Template,
			this.toolStripSeparator1,
			this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_New
			// 
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = Keys.Control | Keys.N;
			this.Mnu_New.Size = new System.Drawing.Size(229, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = Keys.Control | Keys.S;
			this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_AutoCost
			// 
			this.Mnu_AutoCost.Name = "Mnu_AutoCost";
			this.Mnu_AutoCost.ShortcutKeys = Keys.Control | Keys.A;
			this.Mnu_AutoCost.Size = new System.Drawing.Size(229, 22);
			this.Mnu_AutoCost.Text = "Save/&AutoCost";
			this.Mnu_AutoCost.Click += new System.EventHandler(this.Mnu_AutoCost_Click);
			// 
			// Mnu_Pay
			// 
			this.Mnu_Pay.Name = "Mnu_Pay";
			this.Mnu_Pay.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Pay.Text = "Save/Set to &Pay";
			this.Mnu_Pay.Click += new System.EventHandler(this.Mnu_Pay_Click);
			// 
			// Mnu_FileSep1
			// 
			this.Mnu_FileSep1.Name = "Mnu_FileSep1";
			this.Mnu_FileSep1.Size = new System.Drawing.Size(226, 6);
			// 
			// Mnu_Recall
			// 
			this.Mnu_Recall.Name = "Mnu_Recall";
			this.Mnu_Recall.ShortcutKeys = Keys.Control | Keys.R;
			this.Mnu_Recall.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Recall.Text = "&Recall";
			this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
			// 
			// Mnu_Find
			// 
			this.Mnu_Find.Name = "Mnu_Find";
			this.Mnu_Find.ShortcutKeys = Keys.Control | Keys.F;
			this.Mnu_Find.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Find.Text = "&Find";
			this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
			// 
			// Mnu_Count
			// 
			this.Mnu_Count.Name = "Mnu_Count";
			this.Mnu_Count.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Count.Text = "&Count";
			this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
			// 
			// Mnu_FileSep4
			// 
			this.Mnu_FileSep4.Name = "Mnu_FileSep4";
			this.Mnu_FileSep4.Size = new System.Drawing.Size(226, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = Keys.Control | Keys.P;
			this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// Mnu_FileSep2
			// 
			this.Mnu_FileSep2.Name = "Mnu_FileSep2";
			this.Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
			// 
			// Mnu_SaveTmpl
			// 
			this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
			this.Mnu_SaveTmpl.Size = new System.Drawing.Size(229, 22);
			this.Mnu_SaveTmpl.Text = "Save As &Template";
			this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
			// 
			// Mnu_Template
			// 
			this.Mnu_Template.Name = "Mnu_Template";
			this.Mnu_Template.ShortcutKeys = Keys.Control | Keys.T;
			this.Mnu_Template.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Template.Text = "&Load/Delete Template";
			this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_Delete,
			this.Mnu_Copy,
			this.Mnu_Paste,
			this.Mnu_EditSep2,
			this.Mnu_UserDefinedFields,
			this.Mnu_Notes,
			this.Mnu_Attachments,
			this.Mnu_EditSep,
			this.Mnu_Period,
			this.Mnu_Undo});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Delete.Text = "&Void Invoice";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_Copy
			// 
			this.Mnu_Copy.Name = "Mnu_Copy";
			this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Copy.Text = "&Copy Invoice";
			this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
			// 
			// Mnu_Paste
			// 
			this.Mnu_Paste.Name = "Mnu_Paste";
			this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Paste.Text = "&Paste Invoice";
			this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
			// 
			// Mnu_EditSep2
			// 
			this.Mnu_EditSep2.Name = "Mnu_EditSep2";
			this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_UserDefinedFields
			// 
			this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
			this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
			this.Mnu_UserDefinedFields.Text = "Custom &Fields";
			this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
			// 
			// Mnu_Notes
			// 
			this.Mnu_Notes.Name = "Mnu_Notes";
			this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Notes.Text = "Invoice &Notes";
			this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
			// 
			// Mnu_Attachments
			// 
			this.Mnu_Attachments.Name = "Mnu_Attachments";
			this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Attachments.Text = "&Attachments";
			this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
			// 
			// Mnu_EditSep
			// 
			this.Mnu_EditSep.Name = "Mnu_EditSep";
			this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Period
			// 
			this.Mnu_Period.Name = "Mnu_Period";
			this.Mnu_Period.ShortcutKeys = Keys.Control | Keys.M;
			this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Period.Text = "P&eriod";
			this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
			// 
			// Mnu_Undo
			// 
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = Keys.Control | Keys.Z;
			this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Undo.Text = "&Undo Typing";
			this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
			// 
			// Mnu_View
			// 
			this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_ViewRecordHistory,
			this.Mnu_ViewFieldHistory,
			this.toolStripSeparator3,
			this.Mnu_ViewSecurity});
			this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			// 
			// Mnu_ViewRecordHistory
			// 
			this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
			this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(150, 22);
			this.Mnu_ViewRecordHistory.Text = "&Record history";
			this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
			// 
			// Mnu_ViewFieldHistory
			// 
			this.Mnu_ViewFieldHistory.CheckOnClick = true;
			this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
			this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(150, 22);
			this.Mnu_ViewFieldHistory.Text = "&Field history";
			this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(147, 6);
			// 
			// Mnu_ViewSecurity
			// 
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(150, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			// 
			// Mnu_OptionS
			// 
			this.Mnu_OptionS.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_OptionS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_SecondPay,
			this.Mnu_History,
			this.Mnu_GoToTrans,
			this.Mnu_Batch,
			this.Mnu_ViewRelatedRecords,
			this.Mnu_OptSep1,
			this.Mnu_AllowFreightVar,
			this.Mnu_SetOverSubcontractWarning,
			this.Mnu_SetOverPOWarning,
			this.Mnu_POSalesTax,
			this.Mnu_ManfactDetails,
			this.Mnu_UseTaxExpenseAccountForInventory,
			this.Mnu_HoldbackSeparator,
			this.Mnu_EnterHoldbackInvoice,
			this.toolStripSeparator2,
			this.Mnu_RemoveInvoices});
			this.Mnu_OptionS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_OptionS.Name = "Mnu_OptionS";
			this.Mnu_OptionS.Size = new System.Drawing.Size(61, 20);
			this.Mnu_OptionS.Text = "&Options";
			// 
			// Mnu_SecondPay
			// 
			this.Mnu_SecondPay.Name = "Mnu_SecondPay";
			this.Mnu_SecondPay.ShortcutKeys = Keys.Control | Keys.F1;
			this.Mnu_SecondPay.Size = new System.Drawing.Size(297, 22);
			this.Mnu_SecondPay.Tag = "mscfld.42000a";
			this.Mnu_SecondPay.Text = "&Secondary Payees";
			this.Mnu_SecondPay.Click += new System.EventHandler(this.Mnu_SecondPay_Click);
			// 
			// Mnu_History
			// 
			this.Mnu_History.Name = "Mnu_History";
			this.Mnu_History.ShortcutKeys = Keys.Control | Keys.F2;
			this.Mnu_History.Size = new System.Drawing.Size(297, 22);
			this.Mnu_History.Tag = "mscfld.42000b";
			this.Mnu_History.Text = "&Payments";
			this.Mnu_History.Click += new System.EventHandler(this.Mnu_History_Click);
			// 
			// Mnu_GoToTrans
			// 
			this.Mnu_GoToTrans.Name = "Mnu_GoToTrans";
			this.Mnu_GoToTrans.ShortcutKeys = Keys.Control | Keys.F3;
			this.Mnu_GoToTrans.Size = new System.Drawing.Size(297, 22);
			this.Mnu_GoToTrans.Tag = "NOTSECURE";
			this.Mnu_GoToTrans.Text = "Go to &Transaction";
			this.Mnu_GoToTrans.Click += new System.EventHandler(this.Mnu_GoToTrans_Click);
			// 
			// Mnu_Batch
			// 
			this.Mnu_Batch.Name = "Mnu_Batch";
			this.Mnu_Batch.ShortcutKeys = Keys.Control | Keys.F4;
			this.Mnu_Batch.Size = new System.Drawing.Size(297, 22);
			this.Mnu_Batch.Tag = "mscfld.42000c";
			this.Mnu_Batch.Text = "&Batch List";
			this.Mnu_Batch.Click += new System.EventHandler(this.Mnu_Batch_Click);
			// 
			// Mnu_ViewRelatedRecords
			// 
			this.Mnu_ViewRelatedRecords.Name = "Mnu_ViewRelatedRecords";
			this.Mnu_ViewRelatedRecords.Size = new System.Drawing.Size(297, 22);
			this.Mnu_ViewRelatedRecords.Tag = "mscfld.42000d";
			this.Mnu_ViewRelatedRecords.Text = "View &Related Transactions";
			this.Mnu_ViewRelatedRecords.Click += new System.EventHandler(this.Mnu_ViewRelatedRecords_Click);
			// 
			// Mnu_OptSep1
			// 
			this.Mnu_OptSep1.Name = "Mnu_OptSep1";
			this.Mnu_OptSep1.Size = new System.Drawing.Size(294, 6);
			// 
			// Mnu_AllowFreightVar
			// 
			this.Mnu_AllowFreightVar.Name = "Mnu_AllowFreightVar";
			this.Mnu_AllowFreightVar.Size = new System.Drawing.Size(297, 22);
			this.Mnu_AllowFreightVar.Tag = "ADMINONLY";
			this.Mnu_AllowFreightVar.Text = "&Allow Freight/Variance";
			this.Mnu_AllowFreightVar.Click += new System.EventHandler(this.Mnu_AllowFreightVar_Click);
			// 
			// Mnu_SetOverSubcontractWarning
			// 
			this.Mnu_SetOverSubcontractWarning.Name = "Mnu_SetOverSubcontractWarning";
			this.Mnu_SetOverSubcontractWarning.Size = new System.Drawing.Size(297, 22);
			this.Mnu_SetOverSubcontractWarning.Tag = "ADMINONLY";
			this.Mnu_SetOverSubcontractWarning.Text = "Set Over Subcontract &Warning";
			this.Mnu_SetOverSubcontractWarning.Click += new System.EventHandler(this.Mnu_SetOverSubcontractWarning_Click);
			// 
			// Mnu_SetOverPOWarning
			// 
			this.Mnu_SetOverPOWarning.Name = "Mnu_SetOverPOWarning";
			this.Mnu_SetOverPOWarning.Size = new System.Drawing.Size(297, 22);
			this.Mnu_SetOverPOWarning.Tag = "ADMINONLY";
			this.Mnu_SetOverPOWarning.Text = "Set Over PO War&ning";
			this.Mnu_SetOverPOWarning.Click += new System.EventHandler(this.Mnu_SetOverPOWarning_Click);
			// 
			// Mnu_POSalesTax
			// 
			this.Mnu_POSalesTax.Checked = true;
			this.Mnu_POSalesTax.CheckState = System.Windows.Forms.CheckState.Checked;
			this.Mnu_POSalesTax.Name = "Mnu_POSalesTax";
			this.Mnu_POSalesTax.Size = new System.Drawing.Size(297, 22);
			this.Mnu_POSalesTax.Tag = "NOTSECURE";
			this.Mnu_POSalesTax.Text = "&Use PO Sales Tax";
			this.Mnu_POSalesTax.Click += new System.EventHandler(this.Mnu_POSalesTax_Click);
			// 
			// Mnu_ManfactDetails
			// 
			this.Mnu_ManfactDetails.Name = "Mnu_ManfactDetails";
			this.Mnu_ManfactDetails.Size = new System.Drawing.Size(297, 22);
			this.Mnu_ManfactDetails.Tag = "NOTSECURE";
			this.Mnu_ManfactDetails.Text = "&Manufacturer Details";
			this.Mnu_ManfactDetails.Click += new System.EventHandler(this.Mnu_ManfactDetails_Click);
			// 
			// Mnu_UseTaxExpenseAccountForInventory
			// 
			this.Mnu_UseTaxExpenseAccountForInventory.Name = "Mnu_UseTaxExpenseAccountForInventory";
			this.Mnu_UseTaxExpenseAccountForInventory.Size = new System.Drawing.Size(297, 22);
			this.Mnu_UseTaxExpenseAccountForInventory.Text = "Set Use Tax Expense Account for &Inventory";
			this.Mnu_UseTaxExpenseAccountForInventory.Click += new System.EventHandler(this.Mnu_UseTaxExpenseAccountForInventory_Click);
			// 
			// Mnu_HoldbackSeparator
			// 
			this.Mnu_HoldbackSeparator.Name = "Mnu_HoldbackSeparator";
			this.Mnu_HoldbackSeparator.Size = new System.Drawing.Size(294, 6);
			// 
			// Mnu_EnterHoldbackInvoice
			// 
			this.Mnu_EnterHoldbackInvoice.Name = "Mnu_EnterHoldbackInvoice";
			this.Mnu_EnterHoldbackInvoice.Size = new System.Drawing.Size(297, 22);
			this.Mnu_EnterHoldbackInvoice.Tag = "mscfld.42000e";
			this.Mnu_EnterHoldbackInvoice.Text = "Enter &Holdback Invoice";
			this.Mnu_EnterHoldbackInvoice.Click += new System.EventHandler(this.Mnu_EnterHoldbackInvoice_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(294, 6);
			// 
			// Mnu_RemoveInvoices
			// 
			this.Mnu_RemoveInvoices.Name = "Mnu_RemoveInvoices";
			this.Mnu_RemoveInvoices.Size = new System.Drawing.Size(297, 22);
			this.Mnu_RemoveInvoices.Tag = "ADMINONLY";
			this.Mnu_RemoveInvoices.Text = "Remo&ve Paid/Void Invoices";
			this.Mnu_RemoveInvoices.Click += new System.EventHandler(this.Mnu_RemoveInvoices_Click);
			// 
			// Mnu_Costs
			// 
			this.Mnu_Costs.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Costs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_JobCost,
			this.Mnu_Equipment});
			this.Mnu_Costs.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Costs.Name = "Mnu_Costs";
			this.Mnu_Costs.Size = new System.Drawing.Size(48, 20);
			this.Mnu_Costs.Text = "&Costs";
			// 
			// Mnu_JobCost
			// 
			this.Mnu_JobCost.Name = "Mnu_JobCost";
			this.Mnu_JobCost.ShortcutKeys = Keys.Control | Keys.J;
			this.Mnu_JobCost.Size = new System.Drawing.Size(204, 22);
			this.Mnu_JobCost.Text = "&Job Costs";
			this.Mnu_JobCost.Click += new System.EventHandler(this.Mnu_JobCost_Click);
			// 
			// Mnu_Equipment
			// 
			this.Mnu_Equipment.Name = "Mnu_Equipment";
			this.Mnu_Equipment.ShortcutKeys = Keys.Control | Keys.E;
			this.Mnu_Equipment.Size = new System.Drawing.Size(204, 22);
			this.Mnu_Equipment.Text = "E&quipment Costs";
			this.Mnu_Equipment.Click += new System.EventHandler(this.Mnu_Equipment_Click);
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
			this.Mnu_Context.ShortcutKeys = Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			// 
			// Mnu_PopUp
			// 
			this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._Mnu_Pop_0 });
			this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_PopUp.Name = "Mnu_PopUp";
			this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
			this.Mnu_PopUp.Text = "Mnu_PopUp";
			this.Mnu_PopUp.Visible = false;
			// 
			// _Mnu_Pop_0
			// 
			this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
			this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
			this._Mnu_Pop_0.Text = "Display Window Lookup";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
			// 
			// _Text1_12
			// 
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_12.DataChanged = true;
			this._Text1_12.DataField = "acpinv.dscdte";
			this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HasSecurity = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point(475, 114);
			this._Text1_12.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_12.MaxLength = 0;
			this._Text1_12.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size(125, 23);
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 10;
			this._Text1_12.Tag = " ";
			this._Text1_12.Text = "Dsc Date";
			this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_12.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "acpinv.duedte";
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(475, 87);
			this._Text1_11.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(125, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 9;
			this._Text1_11.Tag = " ";
			this._Text1_11.Text = "Due Date";
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_9
			// 
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_9.DataChanged = true;
			this._Text1_9.DataField = "acpinv.refnum";
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HasSecurity = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(475, 168);
			this._Text1_9.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(125, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 12;
			this._Text1_9.Tag = " ";
			this._Text1_9.Text = "Reference#";
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "acpinv.shpnum";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(475, 141);
			this._Text1_10.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(125, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 11;
			this._Text1_10.Tag = " ";
			this._Text1_10.Text = "Shipping#";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "acpinv.dscrpt";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(105, 222);
			this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.MinimumSize = new System.Drawing.Size(125, 23);
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(200, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 7;
			this._Text1_7.Tag = " ";
			this._Text1_7.Text = "Description";
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _PayInvCmb_2
			// 
			this._PayInvCmb_2.BackColor = System.Drawing.SystemColors.Window;
			this._PayInvCmb_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._PayInvCmb_2.DataChanged = false;
			this._PayInvCmb_2.DataField = "acpinv.invtyp";
			this._PayInvCmb_2.DropDownStyle = ComboBoxStyle.DropDownList;
			this._PayInvCmb_2.DropDownStyleIsDropDown = false;
			this._PayInvCmb_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._PayInvCmb_2.HasChangeHistory = false;
			this._PayInvCmb_2.HasSecurity = false;
			this._PayInvCmb_2.Location = new System.Drawing.Point(706, 87);
			this._PayInvCmb_2.MaximumSize = new System.Drawing.Size(250, 0);
			this._PayInvCmb_2.MinimumSize = new System.Drawing.Size(100, 0);
			this._PayInvCmb_2.Name = "_PayInvCmb_2";
			this._PayInvCmb_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._PayInvCmb_2.Size = new System.Drawing.Size(175, 23);
			this._PayInvCmb_2.TabIndex = 14;
			this._PayInvCmb_2.Tag = "";
			this._PayInvCmb_2.SelectedIndexChanged += new System.EventHandler(this.PayInvCmb_SelectedIndexChanged);
			this._PayInvCmb_2.Click += new System.EventHandler(this.PayInvCmb_Click);
			this._PayInvCmb_2.Enter += new System.EventHandler(this.PayInvCmb_Enter);
			this._PayInvCmb_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PayInvCmb_KeyDown);
			this._PayInvCmb_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PayInvCmb_KeyPress);
			// 
			// _PayInvCmb_1
			// 
			this._PayInvCmb_1.BackColor = System.Drawing.SystemColors.Window;
			this._PayInvCmb_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._PayInvCmb_1.DataChanged = false;
			this._PayInvCmb_1.DataField = "acpinv.status";
			this._PayInvCmb_1.DropDownStyle = ComboBoxStyle.DropDownList;
			this._PayInvCmb_1.DropDownStyleIsDropDown = false;
			this._PayInvCmb_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._PayInvCmb_1.HasChangeHistory = false;
			this._PayInvCmb_1.HasSecurity = false;
			this._PayInvCmb_1.Location = new System.Drawing.Point(706, 60);
			this._PayInvCmb_1.MaximumSize = new System.Drawing.Size(250, 0);
			this._PayInvCmb_1.MinimumSize = new System.Drawing.Size(100, 0);
			this._PayInvCmb_1.Name = "_PayInvCmb_1";
			this._PayInvCmb_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._PayInvCmb_1.Size = new System.Drawing.Size(175, 23);
			this._PayInvCmb_1.TabIndex = 13;
			this._PayInvCmb_1.Tag = "";
			this._PayInvCmb_1.SelectedIndexChanged += new System.EventHandler(this.PayInvCmb_SelectedIndexChanged);
			this._PayInvCmb_1.Click += new System.EventHandler(this.PayInvCmb_Click);
			this._PayInvCmb_1.Enter += new System.EventHandler(this.PayInvCmb_Enter);
			this._PayInvCmb_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PayInvCmb_KeyDown);
			this._PayInvCmb_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PayInvCmb_KeyPress);
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = true;
			this._Text1_15.DataField = "acpinv.usedst";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HasSecurity = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point(706, 195);
			this._Text1_15.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_15.MaxLength = 0;
			this._Text1_15.MinimumSize = new System.Drawing.Size(100, 23);
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size(175, 23);
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 18;
			this._Text1_15.Tag = " ";
			this._Text1_15.Text = "Use Tax District";
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "acpinv.cmpamt";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(706, 222);
			this._Text1_14.MaximumSize = new System.Drawing.Size(175, 23);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.MinimumSize = new System.Drawing.Size(25, 23);
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(110, 23);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 20;
			this._Text1_14.TabStop = false;
			this._Text1_14.Tag = " ";
			this._Text1_14.Text = "Wk Cmp Amt";
			this._Text1_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_18.DataChanged = true;
			this._Text1_18.DataField = "acpinv.usrdf2";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(706, 168);
			this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.MinimumSize = new System.Drawing.Size(100, 23);
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(175, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 17;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "User Defined #2";
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_17.DataChanged = true;
			this._Text1_17.DataField = "acpinv.usrdf1";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(706, 141);
			this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.MinimumSize = new System.Drawing.Size(100, 23);
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(175, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 16;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "User Defined #1";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Comp
			// 
			this.Comp.BackColor = System.Drawing.SystemColors.Control;
			this.Comp.Cursor = System.Windows.Forms.Cursors.Default;
			this.Comp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Comp.Location = new System.Drawing.Point(820, 221);
			this.Comp.Name = "Comp";
			this.Comp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Comp.Size = new System.Drawing.Size(87, 25);
			this.Comp.TabIndex = 18;
			this.Comp.TabStop = false;
			this.Comp.Text = "Wk/Comp";
			this.Comp.UseVisualStyleBackColor = true;
			this.Comp.Click += new System.EventHandler(this.Comp_Click);
			// 
			// pnlFooter
			// 
			this.pnlFooter.Controls.Add(this._Text1_34);
			this.pnlFooter.Controls.Add(this._Text1_28);
			this.pnlFooter.Controls.Add(this.Label34);
			this.pnlFooter.Controls.Add(this._Text1_31);
			this.pnlFooter.Controls.Add(this._Text1_30);
			this.pnlFooter.Controls.Add(this._Text1_35);
			this.pnlFooter.CurrentX = 0;
			this.pnlFooter.CurrentY = 0;
			this.pnlFooter.DataField = "";
			this.pnlFooter.Dock = DockStyle.Bottom;
			this.pnlFooter.DrawMode = 0;
			this.pnlFooter.DrawStyle = 0;
			this.pnlFooter.DrawWidth = 1;
			this.pnlFooter.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlFooter.FillStyle = 0;
			this.pnlFooter.Location = new System.Drawing.Point(0, 529);
			this.pnlFooter.MouseIcon = null;
			this.pnlFooter.Name = "pnlFooter";
			this.pnlFooter.PaintBackground = true;
			this.pnlFooter.Redraw = true;
			this.pnlFooter.Size = new System.Drawing.Size(949, 28);
			this.pnlFooter.TabIndex = 93;
			StringFormat4.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat4.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			StringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat4.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat4.Trimming = System.Drawing.StringTrimming.None;
			this.pnlFooter.TextWidthStringFormat = StringFormat4;
			// 
			// _Text1_34
			// 
			this._Text1_34.AcceptsReturn = true;
			this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_34.DataChanged = true;
			this._Text1_34.DataField = "acpinv.vodrec";
			this._Text1_34.Enabled = false;
			this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_34.HasChangeHistory = false;
			this._Text1_34.HasSecurity = false;
			this._Text1_34.HideCaret = false;
			this._Text1_34.IsGridTextBox = false;
			this._Text1_34.KillF7Default = false;
			this._Text1_34.Location = new System.Drawing.Point(636, 1);
			this._Text1_34.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_34.MaxLength = 0;
			this._Text1_34.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_34.Name = "_Text1_34";
			this._Text1_34.ReadOnly = true;
			this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_34.SelectTextOnEnter = true;
			this._Text1_34.Size = new System.Drawing.Size(100, 23);
			this._Text1_34.SuppressMessages = false;
			this._Text1_34.SuppressSelectOnFocus = false;
			this._Text1_34.TabIndex = 83;
			this._Text1_34.TabStop = false;
			this._Text1_34.Tag = "ND";
			this._Text1_34.Text = "VodRec";
			this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_34.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_34.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_34.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_28
			// 
			this._Text1_28.AcceptsReturn = true;
			this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_28.DataChanged = true;
			this._Text1_28.DataField = "acpinv.entdte";
			this._Text1_28.Enabled = false;
			this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HasSecurity = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point(84, 1);
			this._Text1_28.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_28.MaxLength = 0;
			this._Text1_28.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.ReadOnly = true;
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size(100, 23);
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 61;
			this._Text1_28.TabStop = false;
			this._Text1_28.Tag = "";
			this._Text1_28.Text = "Entered";
			this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_28.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Label34
			// 
			this.Label34.BackColor = System.Drawing.SystemColors.Control;
			this.Label34.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label34.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label34.Location = new System.Drawing.Point(559, 4);
			this.Label34.Name = "Label34";
			this.Label34.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label34.Size = new System.Drawing.Size(74, 18);
			this.Label34.TabIndex = 82;
			this.Label34.Text = "Edit Link#";
			this.Label34.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_31
			// 
			this._Text1_31.AcceptsReturn = true;
			this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_31.DataChanged = true;
			this._Text1_31.DataField = "acpinv.lgrrec";
			this._Text1_31.Enabled = false;
			this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_31.HasChangeHistory = false;
			this._Text1_31.HasSecurity = false;
			this._Text1_31.HideCaret = false;
			this._Text1_31.IsGridTextBox = false;
			this._Text1_31.KillF7Default = false;
			this._Text1_31.Location = new System.Drawing.Point(836, 1);
			this._Text1_31.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_31.MaxLength = 0;
			this._Text1_31.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_31.Name = "_Text1_31";
			this._Text1_31.ReadOnly = true;
			this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_31.SelectTextOnEnter = true;
			this._Text1_31.Size = new System.Drawing.Size(100, 23);
			this._Text1_31.SuppressMessages = false;
			this._Text1_31.SuppressSelectOnFocus = false;
			this._Text1_31.TabIndex = 67;
			this._Text1_31.TabStop = false;
			this._Text1_31.Tag = "";
			this._Text1_31.Text = "LgrRef";
			this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_31.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_31.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_31.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "acpinv.usrnme";
			this._Text1_30.Enabled = false;
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(268, 1);
			this._Text1_30.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.ReadOnly = true;
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(100, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 62;
			this._Text1_30.TabStop = false;
			this._Text1_30.Tag = "";
			this._Text1_30.Text = "User Name";
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_35
			// 
			this._Text1_35.AcceptsReturn = true;
			this._Text1_35.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_35.DataChanged = true;
			this._Text1_35.DataField = "mscfld.postpr";
			this._Text1_35.Enabled = false;
			this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_35.HasChangeHistory = false;
			this._Text1_35.HasSecurity = false;
			this._Text1_35.HideCaret = false;
			this._Text1_35.IsGridTextBox = false;
			this._Text1_35.KillF7Default = false;
			this._Text1_35.Location = new System.Drawing.Point(452, 1);
			this._Text1_35.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_35.MaxLength = 0;
			this._Text1_35.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_35.Name = "_Text1_35";
			this._Text1_35.ReadOnly = true;
			this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_35.SelectTextOnEnter = true;
			this._Text1_35.Size = new System.Drawing.Size(100, 23);
			this._Text1_35.SuppressMessages = false;
			this._Text1_35.SuppressSelectOnFocus = false;
			this._Text1_35.TabIndex = 58;
			this._Text1_35.TabStop = false;
			this._Text1_35.Tag = "";
			this._Text1_35.Text = "Period";
			this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_35.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// pnlOptionButtons
			// 
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Text1_37);
			this.pnlOptionButtons.Controls.Add(this._Text1_29);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_2);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_4);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_3);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 557);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(949, 28);
			this.pnlOptionButtons.TabIndex = 92;
			// 
			// _Text1_37
			// 
			this._Text1_37.AcceptsReturn = true;
			this._Text1_37.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_37.DataChanged = true;
			this._Text1_37.DataField = "acpinv.postyr";
			this._Text1_37.Enabled = false;
			this._Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_37.HasChangeHistory = false;
			this._Text1_37.HasSecurity = false;
			this._Text1_37.HideCaret = false;
			this._Text1_37.IsGridTextBox = false;
			this._Text1_37.KillF7Default = false;
			this._Text1_37.Location = new System.Drawing.Point(498, 4);
			this._Text1_37.MaxLength = 0;
			this._Text1_37.Name = "_Text1_37";
			this._Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_37.SelectTextOnEnter = true;
			this._Text1_37.Size = new System.Drawing.Size(48, 23);
			this._Text1_37.SuppressMessages = false;
			this._Text1_37.SuppressSelectOnFocus = false;
			this._Text1_37.TabIndex = 92;
			this._Text1_37.TabStop = false;
			this._Text1_37.Tag = "ND";
			this._Text1_37.Text = "Year";
			this._Text1_37.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_37.Visible = false;
			// 
			// _Text1_29
			// 
			this._Text1_29.AcceptsReturn = true;
			this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_29.DataChanged = true;
			this._Text1_29.DataField = "acpinv.actper";
			this._Text1_29.Enabled = false;
			this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_29.HasChangeHistory = false;
			this._Text1_29.HasSecurity = false;
			this._Text1_29.HideCaret = false;
			this._Text1_29.IsGridTextBox = false;
			this._Text1_29.KillF7Default = false;
			this._Text1_29.Location = new System.Drawing.Point(461, 4);
			this._Text1_29.MaxLength = 0;
			this._Text1_29.Name = "_Text1_29";
			this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_29.SelectTextOnEnter = true;
			this._Text1_29.Size = new System.Drawing.Size(32, 23);
			this._Text1_29.SuppressMessages = false;
			this._Text1_29.SuppressSelectOnFocus = false;
			this._Text1_29.TabIndex = 91;
			this._Text1_29.TabStop = false;
			this._Text1_29.Tag = "ND";
			this._Text1_29.Text = "Period";
			this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_29.Visible = false;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.StatuBar1,
			this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 585);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(949, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 89;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(878, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel_GridSum
			// 
			this.toolStripStatusLabel_GridSum.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			// 
			// _Text1_60
			// 
			this._Text1_60.AcceptsReturn = true;
			this._Text1_60.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_60.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_60.DataChanged = true;
			this._Text1_60.DataField = "acpinv.taxcde";
			this._Text1_60.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_60.HasChangeHistory = false;
			this._Text1_60.HasSecurity = false;
			this._Text1_60.HideCaret = false;
			this._Text1_60.IsGridTextBox = false;
			this._Text1_60.KillF7Default = false;
			this._Text1_60.Location = new System.Drawing.Point(683, 141);
			this._Text1_60.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_60.MaxLength = 0;
			this._Text1_60.MinimumSize = new System.Drawing.Size(100, 23);
			this._Text1_60.Name = "_Text1_60";
			this._Text1_60.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_60.SelectTextOnEnter = true;
			this._Text1_60.Size = new System.Drawing.Size(175, 23);
			this._Text1_60.SuppressMessages = false;
			this._Text1_60.SuppressSelectOnFocus = false;
			this._Text1_60.TabIndex = 15;
			this._Text1_60.Tag = " ";
			this._Text1_60.Text = "Tax Code# (Canada)";
			this._Text1_60.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_60.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_60.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_60.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_60.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_60.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(693, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 189;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// Frm4_2
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(949, 607);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.RefreshGridFromPO);
			this.Controls.Add(this._Text1_8);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this._Check1_3);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this._Text1_6);
			this.Controls.Add(this._Text1_5);
			this.Controls.Add(this._Text1_4);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this._Text1_3);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_12);
			this.Controls.Add(this._Text1_11);
			this.Controls.Add(this._Text1_9);
			this.Controls.Add(this._Text1_10);
			this.Controls.Add(this._Text1_7);
			this.Controls.Add(this._PayInvCmb_2);
			this.Controls.Add(this._PayInvCmb_1);
			this.Controls.Add(this._Text1_15);
			this.Controls.Add(this._Text1_14);
			this.Controls.Add(this._Text1_18);
			this.Controls.Add(this._Text1_17);
			this.Controls.Add(this.Comp);
			this.Controls.Add(this.Ctc_Btn);
			this.Controls.Add(this.pnlFooter);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Text1_60);
			this.Controls.Add(this.Frame_Total_Canada);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.HelpContextID = 12;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(9, 47);
			this.MinimumSize = new System.Drawing.Size(800, 568);
			this.Name = "Frm4_2";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm4_2";
			this.Text = "4-2 Payable Invoices/Credits";
			this.Activated += new System.EventHandler(this.Frm4_2_Activated);
			this.Closed += new System.EventHandler(this.Frm4_2_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm4_2_FormClosing);
			this.Load += new System.EventHandler(this.Frm4_2_Load);
			this.Shown += new System.EventHandler(this.Frm4_2_Shown);
			this.LocationChanged += new System.EventHandler(this.Frm4_2_LocationChanged);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm4_2_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm4_2_DragEnter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm4_2_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm4_2_KeyPress);
			this.Resize += new System.EventHandler(this.Frm4_2_Resize);
			((System.ComponentModel.ISupportInitialize)this._Btn_Find_0).EndInit();
			this.Frame_Total_Canada.ResumeLayout(false);
			this.Frame_Total_Canada.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.pnlFooter.ResumeLayout(false);
			this.pnlFooter.PerformLayout();
			this.pnlOptionButtons.ResumeLayout(false);
			this.pnlOptionButtons.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
