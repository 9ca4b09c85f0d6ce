using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using MasterBuilderProperties = ZalriRix.MasterBuilder.Properties;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    internal partial class Frm9_5 : VbxForm
    {
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm9_5));
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_View_4 = new System.Windows.Forms.Button();
            this._Btn_View_5 = new System.Windows.Forms.Button();
            this._Btn_View_0 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Gtx_2 = new System.Windows.Forms.Button();
            this._Cmb_Lst_1 = new System.Windows.Forms.Button();
            this._Cmb_Lst_5 = new System.Windows.Forms.Button();
            this._Btn_RCap_8 = new System.Windows.Forms.Button();
            this._Btn_RCap_7 = new System.Windows.Forms.Button();
            this._Btn_RCap_5 = new System.Windows.Forms.Button();
            this._Btn_RCap_6 = new System.Windows.Forms.Button();
            this._Btn_RCap_4 = new System.Windows.Forms.Button();
            this._Btn_RCap_2 = new System.Windows.Forms.Button();
            this._Btn_RCap_3 = new System.Windows.Forms.Button();
            this._Btn_RCap_0 = new System.Windows.Forms.Button();
            this._Btn_RCap_1 = new System.Windows.Forms.Button();
            this._Cmb_Lst_7 = new System.Windows.Forms.Button();
            this._Cmb_Lst_3 = new System.Windows.Forms.Button();
            this._Cmb_Lst_2 = new System.Windows.Forms.Button();
            this._Cmb_Lst_6 = new System.Windows.Forms.Button();
            this._Cmb_Lst_8 = new System.Windows.Forms.Button();
            this._Cmb_Lst_4 = new System.Windows.Forms.Button();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblTemplateIndicator1 = new System.Windows.Forms.Label();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this.lblTemplateIndicator2 = new System.Windows.Forms.Label();
            this.img_LockIcon = new MasterBuilder.CodePort.Controls.VbxPictureBox();
            this.lblFinalBidAmount = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this._Btn_View_3 = new System.Windows.Forms.Button();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOpenTemplatesFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAssignToJob = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Find_Zero = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Calculate = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_GoToPart = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_GoToAssembly = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RowTags = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Inventory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_HideAssembly = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_HideLaborParts = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_HideTotals = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.MManufact = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Prt_Nte = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Asm_Nte = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Reminder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDontCalcAsmblyCost = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Recap = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecapBidItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecapPhase = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecapAssemblies = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecapCostCde = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecapType = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecapTask = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RecapVendor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RecapCCbyBidITem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCostCodePhase = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_rcapline = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_print_recap = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Update = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_UpdateOpt_1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdateTakeoffGrid = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOption_1 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOption_2 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOption_3 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOption_4 = new System.Windows.Forms.ToolStripSeparator();
            this._PriceOption_5 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOption_6 = new System.Windows.Forms.ToolStripSeparator();
            this._PriceOption_7 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOption_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdateVendorsGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdatePartsGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdateOverheadGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparateGridPST = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUpdateGridSubjectToPST = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearSubjectToPSTColumnGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEtkoSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_UpdateGridFromEtakeoff = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_UpdateOpt_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdateTakeoffTkf = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOptionTkf_1 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOptionTkf_2 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOptionTkf_3 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOptionTkf_4 = new System.Windows.Forms.ToolStripSeparator();
            this._PriceOptionTkf_5 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOptionTkf_6 = new System.Windows.Forms.ToolStripSeparator();
            this._PriceOptionTkf_7 = new System.Windows.Forms.ToolStripMenuItem();
            this._PriceOptionTkf_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdateVendorsTkf = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdatePartsTkf = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UpdateOverheadTkf = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparateTakeoffPST = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUpdateTakeoffSubjectToPST = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearSubjectToPSTColumnTakeoff = new System.Windows.Forms.ToolStripMenuItem();
            this.m_divlin = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_MinQtyPhs = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_MinQtyTkf = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_MinQtyTask = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEtkoSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_UpdateTakeoffFromEtakeoff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Upd_ProjectValues = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSearchAndReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_export = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Budget = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ChangeOrders = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_COJob = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_COPhase = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exp_Proposal = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ByCostCode = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ByBidItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Po = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_POJob = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_POPhase = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_POChange = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_POTask = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Exp_RFP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RFP_Job = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RFP_Phase = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Subcontract = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SubJob = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SubPhase = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ServWrk = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_WrkOrd_Grid = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_WrkOrd_Takeoff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SepExp = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Grid = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ProjVal_Export = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ExpSep = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_UpdPartPrices = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_UpdPartPriceGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_UpdPartPriceTkf = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ImpGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ImpTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ProjVal_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Views = new System.Windows.Forms.ToolStripMenuItem();
            this._mnu_GridView_0 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnu_GridView_1 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnu_GridView_2 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnu_GridView_3 = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.pic_Temp = new MasterBuilder.CodePort.Controls.VbxPanel();
            this.Label4 = new System.Windows.Forms.Label();
            this.pic_Remind = new MasterBuilder.CodePort.Controls.VbxPanel();
            this.Label8 = new System.Windows.Forms.Label();
            this.chkSaveWithoutRecalc = new MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.Text4 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.UpDown1 = new System.Windows.Forms.NumericUpDown();
            this.Label9 = new System.Windows.Forms.Label();
            this.takeoffSearcher1 = new MasterBuilder.Forms.Estimating.TakeoffSearcher();
            this._Text1_0 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.mbToolBar1 = new MasterBuilder.CodePort.Controls.MBToolBar();
            this._Text1_3 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.SSTab1 = new MasterBuilder.CodePort.Controls.MBTabControl();
            this._SSTab1_TabPage0 = new System.Windows.Forms.TabPage();
            this.Text2 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new MasterBuilder.UIManagement.MBGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this._SSTab1_TabPage1 = new System.Windows.Forms.TabPage();
            this.Text6 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame7 = new MasterBuilder.CodePort.Controls.VbxPanel();
            this.chkLockEdit = new MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.cmb_View = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._ptotkfcomb_5 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._ptotkfcomb_1 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Grid2 = new MasterBuilder.UIManagement.MBGrid();
            this.Grid6 = new MasterBuilder.UIManagement.MBGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this._SSTab1_TabPage2 = new System.Windows.Forms.TabPage();
            this.Text5 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame2 = new MasterBuilder.CodePort.Controls.VbxPanel();
            this.Grid4 = new MasterBuilder.UIManagement.MBGrid();
            this._Label1_0 = new System.Windows.Forms.Label();
            this.Grid3 = new MasterBuilder.UIManagement.MBGrid();
            this.panel3 = new System.Windows.Forms.Panel();
            this._SSTab1_TabPage3 = new System.Windows.Forms.TabPage();
            this.Frame5 = new System.Windows.Forms.GroupBox();
            this._chk_Include_2 = new MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Label3_10 = new System.Windows.Forms.Label();
            this._ptotkfcomb_3 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Label3_9 = new System.Windows.Forms.Label();
            this._ptotkfcomb_7 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Label10_4 = new System.Windows.Forms.Label();
            this._Label2_3 = new System.Windows.Forms.Label();
            this._Label10_1 = new System.Windows.Forms.Label();
            this._Text3_17 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_10 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_3 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Combo1_1 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text3_22 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label3_2 = new System.Windows.Forms.Label();
            this._Label3_4 = new System.Windows.Forms.Label();
            this._Label3_5 = new System.Windows.Forms.Label();
            this.Frame4 = new System.Windows.Forms.GroupBox();
            this._ptotkfcomb_6 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._chk_Include_1 = new MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._ptotkfcomb_2 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Label3_7 = new System.Windows.Forms.Label();
            this._Label3_6 = new System.Windows.Forms.Label();
            this._Label10_3 = new System.Windows.Forms.Label();
            this._Label2_2 = new System.Windows.Forms.Label();
            this._Label10_0 = new System.Windows.Forms.Label();
            this._Label2_1 = new System.Windows.Forms.Label();
            this._Label2_0 = new System.Windows.Forms.Label();
            this._Text3_16 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_9 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_2 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_15 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_8 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_1 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_14 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_7 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_0 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Combo1_0 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text3_21 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label3_3 = new System.Windows.Forms.Label();
            this._Label3_1 = new System.Windows.Forms.Label();
            this._Label3_0 = new System.Windows.Forms.Label();
            this.Frame6 = new System.Windows.Forms.GroupBox();
            this._chk_Include_3 = new MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this._ptotkfcomb_4 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this._ptotkfcomb_8 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Label10_5 = new System.Windows.Forms.Label();
            this._Label2_4 = new System.Windows.Forms.Label();
            this._Label10_2 = new System.Windows.Forms.Label();
            this._Label3_12 = new System.Windows.Forms.Label();
            this._Label3_11 = new System.Windows.Forms.Label();
            this._Label2_5 = new System.Windows.Forms.Label();
            this._Label2_6 = new System.Windows.Forms.Label();
            this._Text3_20 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_13 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_6 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_19 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_12 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_5 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_18 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_11 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text3_4 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Combo1_2 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text3_23 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label3_13 = new System.Windows.Forms.Label();
            this._Label3_14 = new System.Windows.Forms.Label();
            this._Label3_8 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this._SSTab1_TabPage4 = new System.Windows.Forms.TabPage();
            this.fmeMargin = new System.Windows.Forms.GroupBox();
            this._Text7_10 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblMrgAmt = new System.Windows.Forms.Label();
            this._Label1_3 = new System.Windows.Forms.Label();
            this._Label1_4 = new System.Windows.Forms.Label();
            this._lblPercentSign_4 = new System.Windows.Forms.Label();
            this.fmeTakeoffSummary = new System.Windows.Forms.GroupBox();
            this.lblBondingPrice = new System.Windows.Forms.Label();
            this.lblUseTaxPrice = new System.Windows.Forms.Label();
            this.lblInsurancePrice = new System.Windows.Forms.Label();
            this._Label1_16 = new System.Windows.Forms.Label();
            this.lblCostTtl = new System.Windows.Forms.Label();
            this.lblOvhTtl = new System.Windows.Forms.Label();
            this.lblPftTtl = new System.Windows.Forms.Label();
            this.lblBidTtl = new System.Windows.Forms.Label();
            this.lblMrgTtl = new System.Windows.Forms.Label();
            this._lineSummaryTab_0 = new System.Windows.Forms.Label();
            this._Label1_15 = new System.Windows.Forms.Label();
            this.lblBondingOvh = new System.Windows.Forms.Label();
            this.lblBondingCost = new System.Windows.Forms.Label();
            this._Label1_13 = new System.Windows.Forms.Label();
            this.lblUseTaxOvh = new System.Windows.Forms.Label();
            this.lblUseTaxCost = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this.lblInsuranceCost = new System.Windows.Forms.Label();
            this.lblInsuranceOvh = new System.Windows.Forms.Label();
            this._Label1_5 = new System.Windows.Forms.Label();
            this._Label1_7 = new System.Windows.Forms.Label();
            this._Label1_8 = new System.Windows.Forms.Label();
            this._Label1_9 = new System.Windows.Forms.Label();
            this._Label1_10 = new System.Windows.Forms.Label();
            this._Label1_12 = new System.Windows.Forms.Label();
            this.lblGrdCstTtl = new System.Windows.Forms.Label();
            this.lblGrdOvhTtl = new System.Windows.Forms.Label();
            this.lblGrdPftTtl = new System.Windows.Forms.Label();
            this.lblGrdBidTtl = new System.Windows.Forms.Label();
            this.lblGrdMrg = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this._optMarginOrMarkup_1 = new System.Windows.Forms.RadioButton();
            this._optMarginOrMarkup_2 = new System.Windows.Forms.RadioButton();
            this.chkLockBid = new MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.fmeMarkup = new System.Windows.Forms.GroupBox();
            this._Text7_8 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text7_9 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblTtlMkup = new System.Windows.Forms.Label();
            this._Label1_20 = new System.Windows.Forms.Label();
            this._Label1_17 = new System.Windows.Forms.Label();
            this._Label1_19 = new System.Windows.Forms.Label();
            this._lblPercentSign_3 = new System.Windows.Forms.Label();
            this._Text7_11 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label1_11 = new System.Windows.Forms.Label();
            this._Label1_21 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_14 = new System.Windows.Forms.Label();
            this.lblClcMrg = new System.Windows.Forms.Label();
            this.lblFinalMrg = new System.Windows.Forms.Label();
            this._Label1_6 = new System.Windows.Forms.Label();
            this.lblFinalPft = new System.Windows.Forms.Label();
            this.lblClcPft = new System.Windows.Forms.Label();
            this.lblClcBid = new System.Windows.Forms.Label();
            this.ImportantNotes = new MasterBuilder.CodePort.Controls.AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.pnlOptionButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_LockIcon)).BeginInit();
            this.StatusBar1.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.pic_Temp.SuspendLayout();
            this.pic_Remind.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDown1)).BeginInit();
            this.SSTab1.SuspendLayout();
            this._SSTab1_TabPage0.SuspendLayout();
            this._SSTab1_TabPage1.SuspendLayout();
            this.Frame7.SuspendLayout();
            this._SSTab1_TabPage2.SuspendLayout();
            this.Frame2.SuspendLayout();
            this._SSTab1_TabPage3.SuspendLayout();
            this.Frame5.SuspendLayout();
            this.Frame4.SuspendLayout();
            this.Frame6.SuspendLayout();
            this._SSTab1_TabPage4.SuspendLayout();
            this.fmeMargin.SuspendLayout();
            this.fmeTakeoffSummary.SuspendLayout();
            this.panel5.SuspendLayout();
            this.fmeMarkup.SuspendLayout();
            this.SuspendLayout();
            //
            // _Btn_View_4
            //
            this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_4.Location = new System.Drawing.Point(
                    221,
                    3);
            this._Btn_View_4.Name = "_Btn_View_4";
            this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_4.Size = new System.Drawing.Size(90, 25);
            this._Btn_View_4.TabIndex = 142;
            this._Btn_View_4.TabStop = false;
            this._Btn_View_4.Text = "Row Tags";
            this.ToolTip1.SetToolTip(this._Btn_View_4, "View all row tags for the takeoff");
            this._Btn_View_4.UseVisualStyleBackColor = true;
            this._Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
            //
            // _Btn_View_5
            //
            this._Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_5.Location = new System.Drawing.Point(3, 3);
            this._Btn_View_5.Name = "_Btn_View_5";
            this._Btn_View_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_5.Size = new System.Drawing.Size(90, 25);
            this._Btn_View_5.TabIndex = 58;
            this._Btn_View_5.TabStop = false;
            this._Btn_View_5.Text = "Go to Part";
            this.ToolTip1.SetToolTip(this._Btn_View_5, "Displays the part record");
            this._Btn_View_5.UseVisualStyleBackColor = true;
            this._Btn_View_5.Click += new System.EventHandler(this.Btn_View_Click);
            //
            // _Btn_View_0
            //
            this._Btn_View_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_0.Location = new System.Drawing.Point(
                    97,
                    3);
            this._Btn_View_0.Name = "_Btn_View_0";
            this._Btn_View_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_0.Size = new System.Drawing.Size(120, 25);
            this._Btn_View_0.TabIndex = 57;
            this._Btn_View_0.TabStop = false;
            this._Btn_View_0.Text = "Go to Assembly";
            this.ToolTip1.SetToolTip(this._Btn_View_0, "Displays the part assembly");
            this._Btn_View_0.UseVisualStyleBackColor = true;
            this._Btn_View_0.Click += new System.EventHandler(this.Btn_View_Click);
            //
            // _Btn_Sht_0
            //
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = ((System.Drawing.Image)(MasterBuilderProperties.Resources.Shortcut));
            this._Btn_Sht_0.Location = new System.Drawing.Point(
                    626,
                    51);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 53;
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
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(MasterBuilderProperties.Resources.Lookup));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(
                    595,
                    50);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 52;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            //
            // _Btn_Find_0
            //
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(
                    255,
                    255,
                    128);
            this._Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
            this._Btn_Find_0.Location = new System.Drawing.Point(
                    659,
                    54);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 17);
            this._Btn_Find_0.TabIndex = 59;
            this._Btn_Find_0.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.NoClip | (System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit))));
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = stringFormat1;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            //
            // _Btn_Gtx_1
            //
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(MasterBuilderProperties.Resources.Lookup));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(
                    292,
                    81);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 118;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            //
            // _Btn_Gtx_2
            //
            this._Btn_Gtx_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_2.Image = ((System.Drawing.Image)(MasterBuilderProperties.Resources.Lookup));
            this._Btn_Gtx_2.Location = new System.Drawing.Point(
                    267,
                    86);
            this._Btn_Gtx_2.Name = "_Btn_Gtx_2";
            this._Btn_Gtx_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_2.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_2.TabIndex = 120;
            this._Btn_Gtx_2.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_2, "Display lookup window");
            this._Btn_Gtx_2.UseVisualStyleBackColor = false;
            this._Btn_Gtx_2.Click += new System.EventHandler(this.Btn_Gtx_Click);
            //
            // _Cmb_Lst_1
            //
            this._Cmb_Lst_1.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_1.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_1.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_1.Image")));
            this._Cmb_Lst_1.Location = new System.Drawing.Point(
                    286,
                    0);
            this._Cmb_Lst_1.Name = "_Cmb_Lst_1";
            this._Cmb_Lst_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_1.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_1.TabIndex = 81;
            this._Cmb_Lst_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_1, "View/Add records");
            this._Cmb_Lst_1.UseVisualStyleBackColor = false;
            this._Cmb_Lst_1.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // _Cmb_Lst_5
            //
            this._Cmb_Lst_5.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_5.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_5.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_5.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_5.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_5.Image")));
            this._Cmb_Lst_5.Location = new System.Drawing.Point(598, 0);
            this._Cmb_Lst_5.Name = "_Cmb_Lst_5";
            this._Cmb_Lst_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_5.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_5.TabIndex = 80;
            this._Cmb_Lst_5.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_5, "View/Add records");
            this._Cmb_Lst_5.UseVisualStyleBackColor = false;
            this._Cmb_Lst_5.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // _Btn_RCap_8
            //
            this._Btn_RCap_8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._Btn_RCap_8.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_8.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_8.Location = new System.Drawing.Point(
                    782,
                    Frm9_5.SEARCHER_BUFFER);
            this._Btn_RCap_8.Name = "_Btn_RCap_8";
            this._Btn_RCap_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_8.Size = new System.Drawing.Size(135, 25);
            this._Btn_RCap_8.TabIndex = 113;
            this._Btn_RCap_8.TabStop = false;
            this._Btn_RCap_8.Text = "Print Current Recap";
            this.ToolTip1.SetToolTip(this._Btn_RCap_8, "Print the currently displayed recap");
            this._Btn_RCap_8.UseVisualStyleBackColor = true;
            this._Btn_RCap_8.Visible = false;
            this._Btn_RCap_8.Click += new System.EventHandler(this.mnu_print_recap_Click);
            //
            // _Btn_RCap_7
            //
            this._Btn_RCap_7.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_7.Location = new System.Drawing.Point(
                    596,
                    0);
            this._Btn_RCap_7.Name = "_Btn_RCap_7";
            this._Btn_RCap_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_7.Size = new System.Drawing.Size(152, 25);
            this._Btn_RCap_7.TabIndex = 122;
            this._Btn_RCap_7.TabStop = false;
            this._Btn_RCap_7.Text = "Cost Codes by Bid Item";
            this.ToolTip1.SetToolTip(this._Btn_RCap_7, "Displays a summary by vendors");
            this._Btn_RCap_7.UseVisualStyleBackColor = true;
            this._Btn_RCap_7.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Btn_RCap_5
            //
            this._Btn_RCap_5.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_5.Location = new System.Drawing.Point(
                    443,
                    0);
            this._Btn_RCap_5.Name = "_Btn_RCap_5";
            this._Btn_RCap_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_5.Size = new System.Drawing.Size(70, 25);
            this._Btn_RCap_5.TabIndex = 68;
            this._Btn_RCap_5.TabStop = false;
            this._Btn_RCap_5.Text = "Tasks";
            this.ToolTip1.SetToolTip(this._Btn_RCap_5, "Displays a summary by tasks");
            this._Btn_RCap_5.UseVisualStyleBackColor = true;
            this._Btn_RCap_5.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Btn_RCap_6
            //
            this._Btn_RCap_6.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_6.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_6.Location = new System.Drawing.Point(
                    517,
                    0);
            this._Btn_RCap_6.Name = "_Btn_RCap_6";
            this._Btn_RCap_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_6.Size = new System.Drawing.Size(75, 25);
            this._Btn_RCap_6.TabIndex = 67;
            this._Btn_RCap_6.TabStop = false;
            this._Btn_RCap_6.Text = "Vendors";
            this.ToolTip1.SetToolTip(this._Btn_RCap_6, "Displays a summary by vendors");
            this._Btn_RCap_6.UseVisualStyleBackColor = true;
            this._Btn_RCap_6.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Btn_RCap_4
            //
            this._Btn_RCap_4.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_4.Location = new System.Drawing.Point(
                    87,
                    0);
            this._Btn_RCap_4.Name = "_Btn_RCap_4";
            this._Btn_RCap_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_4.Size = new System.Drawing.Size(70, 25);
            this._Btn_RCap_4.TabIndex = 66;
            this._Btn_RCap_4.TabStop = false;
            this._Btn_RCap_4.Text = "Phases";
            this.ToolTip1.SetToolTip(this._Btn_RCap_4, "Displays a summary by phases");
            this._Btn_RCap_4.UseVisualStyleBackColor = true;
            this._Btn_RCap_4.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Btn_RCap_2
            //
            this._Btn_RCap_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_2.Location = new System.Drawing.Point(
                    255,
                    0);
            this._Btn_RCap_2.Name = "_Btn_RCap_2";
            this._Btn_RCap_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_2.Size = new System.Drawing.Size(90, 25);
            this._Btn_RCap_2.TabIndex = 65;
            this._Btn_RCap_2.TabStop = false;
            this._Btn_RCap_2.Text = "Cost Codes";
            this.ToolTip1.SetToolTip(this._Btn_RCap_2, "Displays a summary by cost codes");
            this._Btn_RCap_2.UseVisualStyleBackColor = true;
            this._Btn_RCap_2.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Btn_RCap_3
            //
            this._Btn_RCap_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_3.Location = new System.Drawing.Point(
                    349,
                    0);
            this._Btn_RCap_3.Name = "_Btn_RCap_3";
            this._Btn_RCap_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_3.Size = new System.Drawing.Size(90, 25);
            this._Btn_RCap_3.TabIndex = 64;
            this._Btn_RCap_3.TabStop = false;
            this._Btn_RCap_3.Text = "Cost Types";
            this.ToolTip1.SetToolTip(this._Btn_RCap_3, "Displays a summary by cost types");
            this._Btn_RCap_3.UseVisualStyleBackColor = true;
            this._Btn_RCap_3.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Btn_RCap_0
            //
            this._Btn_RCap_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_0.Location = new System.Drawing.Point(
                    161,
                    0);
            this._Btn_RCap_0.Name = "_Btn_RCap_0";
            this._Btn_RCap_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_0.Size = new System.Drawing.Size(90, 25);
            this._Btn_RCap_0.TabIndex = 63;
            this._Btn_RCap_0.TabStop = false;
            this._Btn_RCap_0.Text = "Assemblies";
            this.ToolTip1.SetToolTip(this._Btn_RCap_0, "Displays a summary by assemblies");
            this._Btn_RCap_0.UseVisualStyleBackColor = true;
            this._Btn_RCap_0.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Btn_RCap_1
            //
            this._Btn_RCap_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_RCap_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_RCap_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_RCap_1.Location = new System.Drawing.Point(3, 0);
            this._Btn_RCap_1.Name = "_Btn_RCap_1";
            this._Btn_RCap_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_RCap_1.Size = new System.Drawing.Size(80, 25);
            this._Btn_RCap_1.TabIndex = 62;
            this._Btn_RCap_1.TabStop = false;
            this._Btn_RCap_1.Text = "Bid Items";
            this.ToolTip1.SetToolTip(this._Btn_RCap_1, "Displays a summary by bid items");
            this._Btn_RCap_1.UseVisualStyleBackColor = true;
            this._Btn_RCap_1.Click += new System.EventHandler(this.OnRecapButton_Click);
            //
            // _Cmb_Lst_7
            //
            this._Cmb_Lst_7.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_7.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_7.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_7.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_7.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_7.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_7.Image")));
            this._Cmb_Lst_7.Location = new System.Drawing.Point(870, 93);
            this._Cmb_Lst_7.Name = "_Cmb_Lst_7";
            this._Cmb_Lst_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_7.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_7.TabIndex = 126;
            this._Cmb_Lst_7.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_7, "View/Add records");
            this._Cmb_Lst_7.UseVisualStyleBackColor = false;
            this._Cmb_Lst_7.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // _Cmb_Lst_3
            //
            this._Cmb_Lst_3.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_3.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_3.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_3.Image")));
            this._Cmb_Lst_3.Location = new System.Drawing.Point(870, 40);
            this._Cmb_Lst_3.Name = "_Cmb_Lst_3";
            this._Cmb_Lst_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_3.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_3.TabIndex = 125;
            this._Cmb_Lst_3.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_3, "View/Add records");
            this._Cmb_Lst_3.UseVisualStyleBackColor = false;
            this._Cmb_Lst_3.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // _Cmb_Lst_2
            //
            this._Cmb_Lst_2.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_2.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_2.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_2.Image")));
            this._Cmb_Lst_2.Location = new System.Drawing.Point(870, 40);
            this._Cmb_Lst_2.Name = "_Cmb_Lst_2";
            this._Cmb_Lst_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_2.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_2.TabIndex = 88;
            this._Cmb_Lst_2.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_2, "View/Add records");
            this._Cmb_Lst_2.UseVisualStyleBackColor = false;
            this._Cmb_Lst_2.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // _Cmb_Lst_6
            //
            this._Cmb_Lst_6.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_6.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_6.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_6.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_6.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_6.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_6.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_6.Image")));
            this._Cmb_Lst_6.Location = new System.Drawing.Point(870, 93);
            this._Cmb_Lst_6.Name = "_Cmb_Lst_6";
            this._Cmb_Lst_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_6.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_6.TabIndex = 87;
            this._Cmb_Lst_6.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_6, "View/Add records");
            this._Cmb_Lst_6.UseVisualStyleBackColor = false;
            this._Cmb_Lst_6.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // _Cmb_Lst_8
            //
            this._Cmb_Lst_8.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_8.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_8.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_8.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_8.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_8.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_8.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_8.Image")));
            this._Cmb_Lst_8.Location = new System.Drawing.Point(870, 93);
            this._Cmb_Lst_8.Name = "_Cmb_Lst_8";
            this._Cmb_Lst_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_8.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_8.TabIndex = 91;
            this._Cmb_Lst_8.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_8, "View/Add records");
            this._Cmb_Lst_8.UseVisualStyleBackColor = false;
            this._Cmb_Lst_8.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // _Cmb_Lst_4
            //
            this._Cmb_Lst_4.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Cmb_Lst_4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_4.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_4.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_4.Image")));
            this._Cmb_Lst_4.Location = new System.Drawing.Point(870, 39);
            this._Cmb_Lst_4.Name = "_Cmb_Lst_4";
            this._Cmb_Lst_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_4.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_4.TabIndex = 90;
            this._Cmb_Lst_4.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_4, "View/Add records");
            this._Cmb_Lst_4.UseVisualStyleBackColor = false;
            this._Cmb_Lst_4.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            // Timer1
            //
            this.Timer1.Interval = 60000;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            //
            // lblTemplateIndicator1
            //
            this.lblTemplateIndicator1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTemplateIndicator1.AutoSize = true;
            this.lblTemplateIndicator1.Font = new System.Drawing.Font(
                    "Segoe UI",
                    14.25F,
                    ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))),
                    System.Drawing.GraphicsUnit.Point,
                    ((byte)(0)));
            this.lblTemplateIndicator1.ForeColor = System.Drawing.Color.FromArgb(
                    0,
                    127,
                    100);
            this.lblTemplateIndicator1.Location = new System.Drawing.Point(
                    824,
                    53);
            this.lblTemplateIndicator1.Name = "lblTemplateIndicator1";
            this.lblTemplateIndicator1.Size = new System.Drawing.Size(130, 25);
            this.lblTemplateIndicator1.TabIndex = 125;
            this.lblTemplateIndicator1.Text = "[ TEMPLATE ]";
            this.lblTemplateIndicator1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblTemplateIndicator1.Visible = false;
            //
            // pnlOptionButtons
            //
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this.lblTemplateIndicator2);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_4);
            this.pnlOptionButtons.Controls.Add(this.img_LockIcon);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_5);
            this.pnlOptionButtons.Controls.Add(this.lblFinalBidAmount);
            this.pnlOptionButtons.Controls.Add(this.Label12);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_0);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_3);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 539);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(960, 28);
            this.pnlOptionButtons.TabIndex = 120;
            //
            // lblTemplateIndicator2
            //
            this.lblTemplateIndicator2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTemplateIndicator2.AutoSize = true;
            this.lblTemplateIndicator2.Font = new System.Drawing.Font(
                    "Segoe UI",
                    14.25F,
                    ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))),
                    System.Drawing.GraphicsUnit.Point,
                    ((byte)(0)));
            this.lblTemplateIndicator2.ForeColor = System.Drawing.Color.FromArgb(
                    0,
                    127,
                    100);
            this.lblTemplateIndicator2.Location = new System.Drawing.Point(
                    824,
                    0);
            this.lblTemplateIndicator2.Name = "lblTemplateIndicator2";
            this.lblTemplateIndicator2.Size = new System.Drawing.Size(130, 25);
            this.lblTemplateIndicator2.TabIndex = 143;
            this.lblTemplateIndicator2.Text = "[ TEMPLATE ]";
            this.lblTemplateIndicator2.Visible = false;
            //
            // img_LockIcon
            //
            this.img_LockIcon.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.img_LockIcon.CurrentX = 0;
            this.img_LockIcon.CurrentY = 0;
            this.img_LockIcon.Cursor = System.Windows.Forms.Cursors.Default;
            this.img_LockIcon.DataField = "";
            this.img_LockIcon.DragIcon = null;
            this.img_LockIcon.DrawMode = 0;
            this.img_LockIcon.DrawStyle = 0;
            this.img_LockIcon.DrawWidth = 1;
            this.img_LockIcon.FillColor = System.Drawing.Color.Empty;
            this.img_LockIcon.FillStyle = 0;
            this.img_LockIcon.Image = ((System.Drawing.Image)(resources.GetObject("img_LockIcon.Image")));
            this.img_LockIcon.Location = new System.Drawing.Point(
                    673,
                    7);
            this.img_LockIcon.MouseIcon = null;
            this.img_LockIcon.Name = "img_LockIcon";
            this.img_LockIcon.Redraw = true;
            this.img_LockIcon.Size = new System.Drawing.Size(16, 16);
            this.img_LockIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.img_LockIcon.TabIndex = 59;
            this.img_LockIcon.TabStop = false;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.NoClip | (System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit))));
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.img_LockIcon.TextWidthStringFormat = stringFormat2;
            this.img_LockIcon.Visible = false;
            //
            // lblFinalBidAmount
            //
            this.lblFinalBidAmount.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblFinalBidAmount.BackColor = System.Drawing.SystemColors.MenuBar;
            this.lblFinalBidAmount.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblFinalBidAmount.Font = new System.Drawing.Font(
                    "Segoe UI",
                    9F,
                    ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))),
                    System.Drawing.GraphicsUnit.Point,
                    ((byte)(0)));
            this.lblFinalBidAmount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblFinalBidAmount.Location = new System.Drawing.Point(
                    547,
                    8);
            this.lblFinalBidAmount.Name = "lblFinalBidAmount";
            this.lblFinalBidAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFinalBidAmount.Size = new System.Drawing.Size(120, 15);
            this.lblFinalBidAmount.TabIndex = 141;
            this.lblFinalBidAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // Label12
            //
            this.Label12.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Label12.BackColor = System.Drawing.SystemColors.MenuBar;
            this.Label12.Cursor = System.Windows.Forms.Cursors.Default;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
        }
    }
}
