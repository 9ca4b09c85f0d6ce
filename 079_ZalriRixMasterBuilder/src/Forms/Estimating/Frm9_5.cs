/*
 * Holds the state and window layout of an estimating form derived from VbxForm, plus two helpers
 * that work on Grid_Data. The state fields are numeric and flag values kept between event
 * handlers. The layout is the menus, grids, tabs, text boxes and labels of the window, alongside a
 * Win32 mouse_event import with matching flag and message constants. Add_Row moves a caller's row
 * index forward by reference and grows Grid_Data by one row when that index reaches the
 * next-to-last row. Calc_TLU reads a part number from column 5 of a Grid_Data row, looks up two
 * values for it in the tkfprt table through MiddleMan.GetField, and adds a quantity-weighted
 * amount into slot 1 of an array the caller supplies. Neither helper keeps state of its own, so
 * their effects land only in Grid_Data and in the caller's variables.
 */
#region

using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ClosedXML.Excel;
using PelraRo.Licensing;
using PelraRo.Reporting;
using PelraRo.WPF;
using PelraRo.HostingFramework;
using NorveTor.DataAccess;
using NorveTor.FileUtilities;
using NorveTor.InProductMessaging;
using NorveTor.Licensing;
using NorveTor.Messaging;
using NorveTor.SageID;
using ZalriRix.IxteDex;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Employees;
using ZalriRix.BusinessLogic.MiscFeatures;
using ZalriRix.BusinessLogic.Taxes;
using ZalriRix.BusinessLogic.Taxonomy;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Specialized;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Foundation;
using ZalriRix.MasterBuilder.PathLibrary;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.Parchment;
using ZalriRix.MasterBuilder.VBInterop;
using ZalriRix.MBFileUtilities;
using ZalriRix.MBORM;
using ZalriRix.NumberUtilities;
using ZalriRix.Refreshing;
using ZalriRix.Reporting;
using ZalriRix.SageUser.SageID;
using ZalriRix.StringUtilities;
using Velnenix.beta.nade.xls;
using ZalriRix.MasterBuilder.BLC;
using DataRow = System.Data.DataRow;
using NameValueCollection = System.Collections.Specialized.NameValueCollection;
using PelraRo.Entitlement.Interfaces;
using ZalriRix.MasterBuilder.BLC.Takeoffs;
using NorveTor.SageID.UILogic;
using PelraRo.DrillDownUtilities;
using PelraRo.PayrollTax.BLC;
using ZalriRix.Util;
using ZalriRix.JobSettingsSharedModels.Enums;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_5
		: VbxForm
	{
		/// <summary>
		/// Public, unlike most of the state below, so code outside the class can read or set these
		/// four counters and the IsTemplate flag directly; as fields they start at zero and false.
		/// </summary>
		public int GrdVewMde;
		public int ClrEdt;
		public int UpdUseGrid;
		public int UpdIncSub;
		public bool IsTemplate;
		private bool isNewTemplate;
		private bool cancelTemplate;
		private int FrmLod;
		private int LstFcs;
		private decimal LstPhs;
		private decimal LstItm;
		private int LinNum;
		private int Changes;
		private int Updating;
		private decimal PrvRcd;
		private int TmrFlg;
		/// <summary>
		/// These arrays have no initializers, so each stays null until some code assigns it, and
		/// indexing one before then throws NullReferenceException.
		/// </summary>
		private decimal[] TkfCst;
		private decimal[] TkfOvh;
		private decimal[] TkfPft;
		private decimal[] TkfBid;
		/// <summary>
		/// Rectangular arrays take two indices on every access; like the one-dimensional arrays
		/// above they start null and must be allocated before use.
		/// </summary>
		private string[,] PrtNbr;
		private decimal[,] PrtQty;
		private decimal[,] MinOrd;
		private decimal[,] PkgQty;
		private int[] NumPrt;
		private int PrcOpt;
		private int ThsPhs;
		private decimal SmyLab;
		private decimal SmySub;
		private int FrmSave;
		private string[] GrdVew;
		private int LckCol;
		private int ArwCol;
		private int DftCst;
		private bool TextPop;
		private decimal assemblyItem;
		private decimal assemblyPhase;
		private bool isDelete;
		private bool mblnHasCostSecurity;
		private bool mblnHasOvhdSecurity;
		private bool mblnHasProfitSecurity;
		private bool mblnHasBidPriceSecurity;
		private bool mblnLoadingTakeoff;
		private bool mblnHasFormDeleteRights;
		public bool isReturningJobFromLaunchWindow;
		public bool isReturningTemplateFromLaunchWindow;
		private bool focusOnImportantNotes;
		private UndeclaredVariables formBadVars;
		private bool pstExempt;
		private bool sortedEditableGridWithLineNum;
		private bool killGridSave;
		private bool savingFromReminder;
		private bool isExistingTakeoff;
		private decimal lastInactiveJobWarned;
		private FindResultsGrid findResults;
		private int searchCol;
		private bool searchHasBegun;
		private bool searchSuccess;
		private const int SEARCHER_BUFFER = 10;
		private bool eTakeoffSingleDrop;
		private bool eTakeoffMultiDrop;
		private bool isOriginalDataExternallySourced;
		private bool isLeaveTriggeredByExternalQtyImport;
		private bool IsEditLocked;
		private bool isSettingDefaultGridView;
		private bool OnLoadRan;
		private bool isInitializingComponent;
		/// <summary>
		/// Static, so a single value is shared by every Frm9_5 instance instead of one per form; a
		/// value set through one form stays visible through all others until it is reset.
		/// </summary>
		private static bool _saveFailed;
		/// <summary>
		/// These equal the Win32 mouse_event flag bits 0x2, 0x4, 0x8 and 0x10 and combine with
		/// bitwise OR, so a full left click passes LEFTDOWN | LEFTUP, which is 2 | 4 = 6; being
		/// int, they need a cast to uint for the dwFlags parameter.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 2;
		private const int MOUSEEVENTF_LEFTUP = 4;
		private const int MOUSEEVENTF_RIGHTDOWN = 8;
		private const int MOUSEEVENTF_RIGHTUP = 16;
		/// <summary>
		/// These equal the Win32 message numbers WM_PARENTNOTIFY (0x210), WM_LBUTTONDOWN (0x201)
		/// and WM_COPYDATA (0x4A), so they can be compared directly with Message.Msg.
		/// </summary>
		private const int WM_PARENTNOTIFY = 528;
		private const int WM_LBUTTONDOWN = 513;
		private const int WM_COPYDATA = 74;
		private bool skipBtnCmd;
		/// <summary>
		/// Static pair shared across all instances; while a form reference is stored here, that
		/// form cannot be garbage collected.
		/// </summary>
		private static Frm9_5 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private IContainer components;
		public ToolTip ToolTip1;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripSeparator Mnu_FileSep;
		public ToolStripMenuItem Mnu_Print;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripSeparator Mnu_EditSep;
		public ToolStripMenuItem Mnu_Notes;
		public ToolStripSeparator Mnu_EditSep2;
		public ToolStripMenuItem Mnu_Undo;
		public ToolStripMenuItem mnu_Edit;
		public ToolStripMenuItem mnu_Find_Zero;
		public ToolStripMenuItem Mnu_Calculate;
		public ToolStripSeparator Mnu_OptSep4;
		public ToolStripMenuItem Mnu_GoToPart;
		public ToolStripMenuItem Mnu_GoToAssembly;
		public ToolStripMenuItem Mnu_Inventory;
		public ToolStripSeparator Mnu_OptSep;
		public ToolStripMenuItem Mnu_HideAssembly;
		public ToolStripMenuItem Mnu_HideLaborParts;
		public ToolStripMenuItem Mnu_HideTotals;
		public ToolStripSeparator mnu_OptSep2;
		public ToolStripMenuItem MManufact;
		public ToolStripMenuItem Mnu_Prt_Nte;
		public ToolStripMenuItem mnu_Asm_Nte;
		public ToolStripSeparator Mnu_OptSep5;
		public ToolStripMenuItem Mnu_Reminder;
		public ToolStripMenuItem Mnu_Options;
		public ToolStripMenuItem Mnu_RecapBidItem;
		public ToolStripMenuItem Mnu_RecapPhase;
		public ToolStripMenuItem Mnu_RecapAssemblies;
		public ToolStripMenuItem Mnu_RecapCostCde;
		public ToolStripMenuItem Mnu_RecapType;
		public ToolStripMenuItem Mnu_RecapTask;
		public ToolStripMenuItem Mnu_RecapVendor;
		public ToolStripMenuItem mnu_RecapCCbyBidITem;
		public ToolStripSeparator mnu_rcapline;
		public ToolStripMenuItem mnu_print_recap;
		public ToolStripMenuItem mnu_Recap;
		/// <summary>
		/// The series runs from 1 to 8, but positions 4 and 6 are separators rather than menu
		/// items, so code that walks the series by number has to skip those two.
		/// </summary>
		private ToolStripMenuItem _PriceOption_1;
		private ToolStripMenuItem _PriceOption_2;
		private ToolStripMenuItem _PriceOption_3;
		private ToolStripSeparator _PriceOption_4;
		private ToolStripMenuItem _PriceOption_5;
		private ToolStripSeparator _PriceOption_6;
		private ToolStripMenuItem _PriceOption_7;
		private ToolStripMenuItem _PriceOption_8;
		public ToolStripMenuItem Mnu_UpdateTakeoffGrid;
		public ToolStripMenuItem Mnu_UpdateVendorsGrid;
		public ToolStripMenuItem Mnu_UpdatePartsGrid;
		public ToolStripMenuItem Mnu_UpdateOverheadGrid;
		private ToolStripMenuItem _Mnu_UpdateOpt_1;
		/// <summary>
		/// Same numbering as the series above: 1 to 8, with 4 and 6 being separators.
		/// </summary>
		private ToolStripMenuItem _PriceOptionTkf_1;
		private ToolStripMenuItem _PriceOptionTkf_2;
		private ToolStripMenuItem _PriceOptionTkf_3;
		private ToolStripSeparator _PriceOptionTkf_4;
		private ToolStripMenuItem _PriceOptionTkf_5;
		private ToolStripSeparator _PriceOptionTkf_6;
		private ToolStripMenuItem _PriceOptionTkf_7;
		private ToolStripMenuItem _PriceOptionTkf_8;
		public ToolStripMenuItem Mnu_UpdateTakeoffTkf;
		public ToolStripMenuItem Mnu_UpdateVendorsTkf;
		public ToolStripMenuItem Mnu_UpdatePartsTkf;
		public ToolStripMenuItem Mnu_UpdateOverheadTkf;
		public ToolStripSeparator m_divlin;
		public ToolStripMenuItem Mnu_MinQtyPhs;
		public ToolStripMenuItem Mnu_MinQtyTkf;
		public ToolStripMenuItem Mnu_MinQtyTask;
		private ToolStripMenuItem _Mnu_UpdateOpt_2;
		public ToolStripMenuItem mnu_Upd_ProjectValues;
		public ToolStripMenuItem Mnu_Update;
		public ToolStripMenuItem Mnu_Budget;
		public ToolStripMenuItem mnu_COJob;
		public ToolStripMenuItem mnu_COPhase;
		public ToolStripMenuItem Mnu_ChangeOrders;
		public ToolStripMenuItem Mnu_ByCostCode;
		public ToolStripMenuItem Mnu_ByBidItem;
		public ToolStripMenuItem Mnu_Exp_Proposal;
		public ToolStripMenuItem Mnu_POJob;
		public ToolStripMenuItem Mnu_POPhase;
		public ToolStripMenuItem Mnu_POChange;
		public ToolStripMenuItem Mnu_POTask;
		public ToolStripMenuItem Mnu_Po;
		public ToolStripMenuItem mnu_RFP_Job;
		public ToolStripMenuItem mnu_RFP_Phase;
		public ToolStripMenuItem mnu_Exp_RFP;
		public ToolStripMenuItem Mnu_SubJob;
		public ToolStripMenuItem Mnu_SubPhase;
		public ToolStripMenuItem Mnu_Subcontract;
		public ToolStripMenuItem Mnu_WrkOrd_Grid;
		public ToolStripMenuItem Mnu_WrkOrd_Takeoff;
		public ToolStripMenuItem Mnu_ServWrk;
		public ToolStripSeparator mnu_SepExp;
		public ToolStripMenuItem mnu_Grid;
		public ToolStripMenuItem Mnu_Template;
		public ToolStripMenuItem mnu_ProjVal_Export;
		public ToolStripSeparator mnu_ExpSep;
		public ToolStripMenuItem mnu_UpdPartPriceGrid;
		public ToolStripMenuItem mnu_UpdPartPriceTkf;
		public ToolStripMenuItem mnu_UpdPartPrices;
		public ToolStripMenuItem mnu_export;
		public ToolStripMenuItem Mnu_ImpGrid;
		public ToolStripMenuItem Mnu_ImpTemplate;
		public ToolStripMenuItem mnu_ProjVal_Import;
		public ToolStripMenuItem Mnu_Import;
		private ToolStripMenuItem _mnu_GridView_0;
		private ToolStripMenuItem _mnu_GridView_1;
		private ToolStripMenuItem _mnu_GridView_2;
		private ToolStripMenuItem _mnu_GridView_3;
		public ToolStripMenuItem mnu_Views;
		public ToolStripMenuItem Mnu_Context;
		public ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public ToolStripMenuItem Mnu_PopUp;
		public MenuStrip MainMenu1;
		public MBGrid Grid1;
		/// <summary>
		/// Controls named with a leading underscore and a number, such as _Btn_Gtx_1 and
		/// _Btn_Gtx_2, are each their own field rather than array elements, so code that picks one
		/// by number must map each index to its field by hand.
		/// </summary>
		private Button _Btn_Gtx_1;
		public VbxTextBox Text2;
		private TabPage _SSTab1_TabPage0;
		public VbxTextBox Text6;
		private Button _Btn_Gtx_2;
		public VbxComboBox cmb_View;
		private VbxComboBox _ptotkfcomb_5;
		private VbxComboBox _ptotkfcomb_1;
		private Button _Cmb_Lst_1;
		private Button _Cmb_Lst_5;
		public Label Label11;
		public Label Label7;
		public Label Label6;
		public VbxPanel Frame7;
		public MBGrid Grid6;
		public MBGrid Grid2;
		private TabPage _SSTab1_TabPage1;
		/// <summary>
		/// Nine buttons, _Btn_RCap_0 through _Btn_RCap_8, declared out of numeric order;
		/// declaration order says nothing about their numbers.
		/// </summary>
		private Button _Btn_RCap_8;
		public VbxTextBox Text5;
		public MBGrid Grid3;
		private Button _Btn_RCap_7;
		private Button _Btn_RCap_5;
		private Button _Btn_RCap_6;
		private Button _Btn_RCap_4;
		private Button _Btn_RCap_2;
		private Button _Btn_RCap_3;
		private Button _Btn_RCap_0;
		private Button _Btn_RCap_1;
		public VbxPanel Frame2;
		public MBGrid Grid4;
		private Label _Label1_0;
		private TabPage _SSTab1_TabPage2;
		/// <summary>
		/// The _Text3_ fields run from 0 to 23 but are split over this block and the two that
		/// follow, each block ending in a GroupBox field, and they are not declared in numeric
		/// order.
		/// </summary>
		private VbxTextBox _Text3_22;
		private VbxComboBox _Combo1_1;
		private VbxCheckBox _chk_Include_2;
		private Button _Cmb_Lst_7;
		private Button _Cmb_Lst_3;
		private VbxComboBox _ptotkfcomb_3;
		private VbxComboBox _ptotkfcomb_7;
		private Label _Label10_4;
		private Label _Label10_1;
		private VbxTextBox _Text3_17;
		private VbxTextBox _Text3_10;
		private VbxTextBox _Text3_3;
		private Label _Label3_10;
		private Label _Label3_9;
		private Label _Label3_5;
		private Label _Label3_4;
		private Label _Label3_2;
		private Label _Label2_3;
		public GroupBox Frame5;
		private VbxComboBox _Combo1_0;
		private VbxComboBox _ptotkfcomb_6;
		private VbxComboBox _ptotkfcomb_2;
		private Button _Cmb_Lst_2;
		private Button _Cmb_Lst_6;
		private Label _Label10_3;
		private Label _Label10_0;
		private VbxCheckBox _chk_Include_1;
		private VbxTextBox _Text3_21;
		private VbxTextBox _Text3_16;
		private VbxTextBox _Text3_15;
		private VbxTextBox _Text3_14;
		private VbxTextBox _Text3_7;
		private VbxTextBox _Text3_9;
		private VbxTextBox _Text3_8;
		private VbxTextBox _Text3_2;
		private VbxTextBox _Text3_1;
		private VbxTextBox _Text3_0;
		private Label _Label3_7;
		private Label _Label3_6;
		private Label _Label3_3;
		private Label _Label3_1;
		private Label _Label3_0;
		private Label _Label2_2;
		private Label _Label2_1;
		private Label _Label2_0;
		public GroupBox Frame4;
		private VbxTextBox _Text3_23;
		private VbxComboBox _Combo1_2;
		private VbxCheckBox _chk_Include_3;
		private Button _Cmb_Lst_8;
		private Button _Cmb_Lst_4;
		private VbxComboBox _ptotkfcomb_4;
		private VbxComboBox _ptotkfcomb_8;
		private Label _Label10_5;
		private Label _Label10_2;
		private VbxTextBox _Text3_4;
		private VbxTextBox _Text3_5;
		private VbxTextBox _Text3_6;
		private VbxTextBox _Text3_11;
		private VbxTextBox _Text3_12;
		private VbxTextBox _Text3_13;
		private VbxTextBox _Text3_18;
		private VbxTextBox _Text3_19;
		private VbxTextBox _Text3_20;
		private Label _Label2_4;
		private Label _Label3_12;
		private Label _Label3_11;
		private Label _Label3_14;
		private Label _Label3_13;
		private Label _Label2_5;
		private Label _Label2_6;
		private Label _Label3_8;
		public GroupBox Frame6;
		private TabPage _SSTab1_TabPage3;
		private RadioButton _optMarginOrMarkup_2;
		private RadioButton _optMarginOrMarkup_1;
		private VbxTextBox _Text7_8;
		private VbxTextBox _Text7_9;
		public Label lblTtlMkup;
		private Label _Label1_20;
		private Label _Label1_17;
		private Label _Label1_19;
		private Label _lblPercentSign_3;
		public GroupBox fmeMarkup;
		private VbxTextBox _Text7_10;
		public Label lblMrgAmt;
		private Label _Label1_3;
		private Label _Label1_4;
		private Label _lblPercentSign_4;
		public GroupBox fmeMargin;
		public Label lblBondingPrice;
		public Label lblUseTaxPrice;
		public Label lblInsurancePrice;
		private Label _Label1_16;
		public Label lblCostTtl;
		public Label lblOvhTtl;
		public Label lblPftTtl;
		public Label lblBidTtl;
		public Label lblMrgTtl;
		private Label _lineSummaryTab_0;
		private Label _Label1_15;
		public Label lblBondingOvh;
		public Label lblBondingCost;
		private Label _Label1_13;
		public Label lblUseTaxOvh;
		public Label lblUseTaxCost;
		private Label _Label1_1;
		public Label lblInsuranceCost;
		public Label lblInsuranceOvh;
		private Label _Label1_5;
		private Label _Label1_7;
		private Label _Label1_8;
		private Label _Label1_9;
		private Label _Label1_10;
		private Label _Label1_12;
		public Label lblGrdCstTtl;
		public Label lblGrdOvhTtl;
		public Label lblGrdPftTtl;
		public Label lblGrdBidTtl;
		public Label lblGrdMrg;
		public GroupBox fmeTakeoffSummary;
		public Timer Timer1;
		public VbxCheckBox chkLockBid;
		private VbxTextBox _Text7_11;
		private Label _Label1_21;
		private Label _Label1_14;
		private Label _Label1_11;
		private Label _Label1_6;
		public Label lblClcPft;
		public Label lblClcBid;
		public Label lblFinalPft;
		public Label lblFinalMrg;
		public Label lblClcMrg;
		private Label _Label1_2;
		private TabPage _SSTab1_TabPage4;
		public MBTabControl SSTab1;
		private VbxPictureBox _Btn_Find_0;
		private VbxTextBox _Text1_0;
		private Button _Btn_Sht_0;
		private Button _Btn_Wnd_0;
		private Button _Btn_View_5;
		private Button _Btn_View_0;
		private Button _Btn_View_3;
		public VbxPictureBox img_LockIcon;
		public Label lblFinalBidAmount;
		public Label Label12;
		private VbxTextBox _Text1_3;
		private int SSTab1PreviousTab;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		public VbxPanel pic_Remind;
		public VbxPanel pic_Temp;
		public Label Label4;
		public Label Label8;
		public Button cmd_Cancel;
		public Button cmd_OK;
		public VbxTextBox Text4;
		public NumericUpDown UpDown1;
		public Label Label9;
		private Label label14;
		private Label label13;
		private ToolStripMenuItem Mnu_Attachments;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		private Panel pnlOptionButtons;
		public MBToolBar mbToolBar1;
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		private Panel panel4;
		private Panel panel5;
		private ToolStripMenuItem mnuUpdateGridSubjectToPST;
		private ToolStripMenuItem mnuUpdateTakeoffSubjectToPST;
		private ToolStripSeparator mnuSeparateGridPST;
		private ToolStripMenuItem mnuClearSubjectToPSTColumnGrid;
		private ToolStripSeparator mnuSeparateTakeoffPST;
		private ToolStripMenuItem mnuClearSubjectToPSTColumnTakeoff;
		private ToolStripMenuItem Mnu_UserDefinedFields;
		private Button _Btn_View_4;
		private ToolStripMenuItem Mnu_RowTags;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private VbxCheckBox chkSaveWithoutRecalc;
		private ToolStripMenuItem mnuSearchAndReplace;
		private ToolStripSeparator toolStripSeparator2;
		private TakeoffSearcher takeoffSearcher1;
		private ToolStripMenuItem mnuExportTemplate;
		private ToolStripMenuItem mnuAssignToJob;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem mnuOpenTemplatesFolder;
		private Label lblTemplateIndicator2;
		private Label lblTemplateIndicator1;
		private ToolStripSeparator mnuEtkoSep1;
		private ToolStripMenuItem mnu_UpdateGridFromEtakeoff;
		private ToolStripSeparator mnuEtkoSep2;
		private ToolStripMenuItem mnu_UpdateTakeoffFromEtakeoff;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private VbxCheckBox chkLockEdit;
		private ToolStripMenuItem mnuDontCalcAsmblyCost;
		public AlertNotes ImportantNotes;
		private ToolStripMenuItem mnuCostCodePhase;

		/// <summary>
		/// Imports user32's mouse_event, which injects mouse input at the system level; dwFlags
		/// takes the bits defined above and dx and dy the position. CharSet has no effect because
		/// no parameter is a string.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);


		/// <summary>
		/// Moves the caller's row index forward by one and keeps at least one row in Grid_Data past
		/// it. This holds as long as the index started inside the grid, so a caller can keep
		/// calling Add_Row and writing to GridRow without running off the end.
		/// </summary>
		private void Add_Row(ref int GridRow)
		{
			// Because GridRow is passed by ref, the new value replaces the caller's variable
			// rather than a local copy.
			GridRow = GridRow + 1;
			// With Rows = 5 (indices 0 to 4) and GridRow arriving as 3, it becomes 4, and 4 >= 4,
			// so Rows grows to 6 and index 5 stays free; arriving as 2, it becomes 3, 3 < 4, and
			// the grid is left alone. Only one row is added per call, so an index that starts
			// beyond the grid is not caught up.
			if (GridRow >= Grid_Data.Rows - 1)
				Grid_Data.Rows += 1;
		}

		/// <summary>
		/// Adds labor units for one row: the part's labunt value times ExtQty goes into TmpAmt[1],
		/// but only when labunt is nonzero and the part's labnum value is empty. TmpAmt is changed
		/// in place, so the caller sees the running sum, and it needs at least two elements; Row
		/// must be a valid Grid_Data row.
		/// </summary>
		public void Calc_TLU(int Row, double ExtQty, decimal[] TmpAmt)
		{
			// The connection comes from the shared DatabaseConnection singleton and is disposed by
			// the using block when the method leaves, even on an exception, so no connection is
			// held between calls.
			using (NorveTor.SQL.Connection cDbCn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Starts empty and is only replaced, and tested, when labunt is nonzero.
				string stTrue = "";

				// The cell text in column 5 goes through Str_Num_Val and back to a string, so the
				// lookup key is the number's string form rather than the raw cell text.
				string partNum =
					MBString.Str_Num_Val(Grid_Data.get_TextMatrix(Row, 5)).ToString();
				// Asks for labunt and labnum from the tkfprt row whose recnum matches that key;
				// both come back together in one tab-separated string.
				string rec = MiddleMan.GetField(
					 cDbCn, "tkfprt", "labunt,labnum", partNum, "recnum");

				// The first tab-separated value is read as labunt; if it is zero, the rest of the
				// method is skipped and TmpAmt is left untouched.
				decimal partLabUnits = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rec, "\t"));
				if (partLabUnits != decimal.Zero)
				{

					// Str_Nxt_Str is called again on rec, which is passed by ref, with the same
					// index to take the labnum value.
					stTrue = MBString.Str_Nxt_Str(1, ref rec, "\t");
					// Units are added only when labnum is empty, so a part with any labnum text
					// contributes nothing here.
					if (stTrue.Length == 0)
					{
						// ExtQty arrives as a double and is cast to decimal before multiplying,
						// and a value outside decimal's range, or NaN, makes that cast throw
						// OverflowException. For example, labunt 0.25 with ExtQty 40 adds 10 to
						// TmpAmt[1].
						TmpAmt[1] += partLabUnits * (decimal)ExtQty;
					}
				}
			}

		}



	}



}
