namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_2_1 : CodePort.Controls.VbxForm
	{
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_2_1));
System.Drawing.StringFormat __stringFormat;
this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
this._Btn_Wnd_0 = new System.Windows.Forms.Button();
this._Btn_Sht_0 = new System.Windows.Forms.Button();
this._Btn_Find_0 = new CodePort.Controls.VbxPictureBox();
this.btnEditDirectDepositInfo = new System.Windows.Forms.Button();
this._Btn_Gtx_1 = new System.Windows.Forms.Button();
this._Btn_Gtx_2 = new System.Windows.Forms.Button();
this._Btn_View_6 = new System.Windows.Forms.Button();
this._Btn_View_2 = new System.Windows.Forms.Button();
this._Btn_View_3 = new System.Windows.Forms.Button();
this._Btn_View_4 = new System.Windows.Forms.Button();
this._Btn_View_5 = new System.Windows.Forms.Button();
this._Btn_View_7 = new System.Windows.Forms.Button();
this._Btn_View_8 = new System.Windows.Forms.Button();
this.label1 = new System.Windows.Forms.Label();
this.label5 = new System.Windows.Forms.Label();
this.label6 = new System.Windows.Forms.Label();
this.label7 = new System.Windows.Forms.Label();
this.MainMenu1 = new System.Windows.Forms.MenuStrip();
this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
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
this.Mnu_Image = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_Inactive = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Update = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_UpdatePayrates = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_UpdateBenefits = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_UpdateACA = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_Earnings = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Payroll = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Licenses = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Training = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_RaiseHistory = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_HiringHistory = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_StateSickHoursSummary = new System.Windows.Forms.ToolStripMenuItem();
this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_EditDirectDepositInfo = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_OptSep1 = new System.Windows.Forms.ToolStripSeparator();
this.Mnu_Alaska = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_QuebecTaxSetup = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_UpdateQuebecPersonalTaxCredits = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_AuditPayroll = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
this.mbToolBar1 = new CodePort.Controls.MBToolBar();
this._Text1_0 = new CodePort.Controls.VbxTextBox();
this._Text1_20 = new CodePort.Controls.VbxTextBox();
this._Text1_21 = new CodePort.Controls.VbxTextBox();
this._Text1_31 = new CodePort.Controls.VbxTextBox();
this._Text1_44 = new CodePort.Controls.VbxTextBox();
this._Text1_26 = new CodePort.Controls.VbxTextBox();
this._Text1_7 = new CodePort.Controls.VbxTextBox();
this._Text1_1 = new CodePort.Controls.VbxTextBox();
this.SSTab1 = new CodePort.Controls.MBTabControl();
this._SSTab1_TabPage0 = new System.Windows.Forms.TabPage();
this.Picture1 = new CodePort.Controls.VbxPanel();
this._Check1_11 = new CodePort.Controls.VbxCheckBox();
this._Text1_43 = new CodePort.Controls.VbxTextBox();
this._Text1_15 = new CodePort.Controls.VbxTextBox();
this._Text1_14 = new CodePort.Controls.VbxTextBox();
this._Text1_13 = new CodePort.Controls.VbxTextBox();
this._Text1_11 = new CodePort.Controls.VbxTextBox();
this._Text1_10 = new CodePort.Controls.VbxTextBox();
this._Text1_37 = new CodePort.Controls.VbxTextBox();
this._Text1_12 = new CodePort.Controls.VbxTextBox();
this._Text1_9 = new CodePort.Controls.VbxTextBox();
this._Text1_41 = new CodePort.Controls.VbxTextBox();
this._Text1_8 = new CodePort.Controls.VbxTextBox();
this._Text1_6 = new CodePort.Controls.VbxTextBox();
this._Text1_5 = new CodePort.Controls.VbxTextBox();
this._Text1_4 = new CodePort.Controls.VbxTextBox();
this._SSTab1_TabPage1 = new System.Windows.Forms.TabPage();
this.panel4 = new System.Windows.Forms.Panel();
this._Text1_23 = new CodePort.Controls.VbxTextBox();
this._Check1_9 = new CodePort.Controls.VbxCheckBox();
this._Text1_33 = new CodePort.Controls.VbxTextBox();
this._Text1_61 = new CodePort.Controls.VbxTextBox();
this._Text1_60 = new CodePort.Controls.VbxTextBox();
this._Text1_59 = new CodePort.Controls.VbxTextBox();
this._Text1_58 = new CodePort.Controls.VbxTextBox();
this._Check1_6 = new CodePort.Controls.VbxCheckBox();
this._EmplComb_7 = new CodePort.Controls.VbxComboBox();
this._Check1_2 = new CodePort.Controls.VbxCheckBox();
this._EmplComb_1 = new CodePort.Controls.VbxComboBox();
this._EmplComb_9 = new CodePort.Controls.VbxComboBox();
this._Check1_0 = new CodePort.Controls.VbxCheckBox();
this._EmplComb_8 = new CodePort.Controls.VbxComboBox();
this._Text1_42 = new CodePort.Controls.VbxTextBox();
this._Text1_22 = new CodePort.Controls.VbxTextBox();
this._Text1_17 = new CodePort.Controls.VbxTextBox();
this._Text1_18 = new CodePort.Controls.VbxTextBox();
this._Check1_1 = new CodePort.Controls.VbxCheckBox();
this._Text1_19 = new CodePort.Controls.VbxTextBox();
this._Text1_36 = new CodePort.Controls.VbxTextBox();
this._Check1_3 = new CodePort.Controls.VbxCheckBox();
this._Text1_82 = new CodePort.Controls.VbxTextBox();
this._Text1_83 = new CodePort.Controls.VbxTextBox();
this._EmplComb_4 = new CodePort.Controls.VbxComboBox();
this._SSTab1_TabPage2 = new System.Windows.Forms.TabPage();
this.Picture2 = new CodePort.Controls.VbxPanel();
this._Text1_93 = new CodePort.Controls.VbxTextBox();
this._Text1_95 = new CodePort.Controls.VbxTextBox();
this._Text1_94 = new CodePort.Controls.VbxTextBox();
this._Text1_92 = new CodePort.Controls.VbxTextBox();
this._Text1_91 = new CodePort.Controls.VbxTextBox();
this._Text1_90 = new CodePort.Controls.VbxTextBox();
this._Text1_89 = new CodePort.Controls.VbxTextBox();
this._Text1_88 = new CodePort.Controls.VbxTextBox();
this._Text1_87 = new CodePort.Controls.VbxTextBox();
this._EmplComb_3 = new CodePort.Controls.VbxComboBox();
this._EmplComb_12 = new CodePort.Controls.VbxComboBox();
this._Text1_40 = new CodePort.Controls.VbxTextBox();
this._Text1_38 = new CodePort.Controls.VbxTextBox();
this._Text1_85 = new CodePort.Controls.VbxTextBox();
this._Text1_84 = new CodePort.Controls.VbxTextBox();
this._Text1_39 = new CodePort.Controls.VbxTextBox();
this._Text1_63 = new CodePort.Controls.VbxTextBox();
this._Text1_62 = new CodePort.Controls.VbxTextBox();
this._Text1_65 = new CodePort.Controls.VbxTextBox();
this._Text1_64 = new CodePort.Controls.VbxTextBox();
this._Text1_32 = new CodePort.Controls.VbxTextBox();
this._EmplComb_2 = new CodePort.Controls.VbxComboBox();
this._Text1_3 = new CodePort.Controls.VbxTextBox();
this._Text1_29 = new CodePort.Controls.VbxTextBox();
this._Text1_24 = new CodePort.Controls.VbxTextBox();
this._Text1_28 = new CodePort.Controls.VbxTextBox();
this._Text1_16 = new CodePort.Controls.VbxTextBox();
this._Text1_25 = new CodePort.Controls.VbxTextBox();
this._EmplComb_11 = new CodePort.Controls.VbxComboBox();
this._Text1_35 = new CodePort.Controls.VbxTextBox();
this._Text1_34 = new CodePort.Controls.VbxTextBox();
this.pnlW2options = new System.Windows.Forms.Panel();
this._Check1_7 = new CodePort.Controls.VbxCheckBox();
this._Check1_4 = new CodePort.Controls.VbxCheckBox();
this._Check1_5 = new CodePort.Controls.VbxCheckBox();
this.lblW2options = new System.Windows.Forms.Label();
this._SSTab1_TabPage3 = new System.Windows.Forms.TabPage();
this.panel3 = new System.Windows.Forms.Panel();
this.DirDepos = new CodePort.Controls.VbxCheckBox();
this._Text1_57 = new CodePort.Controls.VbxTextBox();
this.Frame_ACH = new System.Windows.Forms.Panel();
this._Text1_56 = new CodePort.Controls.VbxTextBox();
this._Text1_55 = new CodePort.Controls.VbxTextBox();
this._Text1_54 = new CodePort.Controls.VbxTextBox();
this._Text1_53 = new CodePort.Controls.VbxTextBox();
this._RteTyp_4 = new CodePort.Controls.VbxComboBox();
this._RteTyp_3 = new CodePort.Controls.VbxComboBox();
this._RteTyp_2 = new CodePort.Controls.VbxComboBox();
this._RteTyp_1 = new CodePort.Controls.VbxComboBox();
this._Label4_2 = new System.Windows.Forms.Label();
this.Label9 = new System.Windows.Forms.Label();
this._Text1_48 = new CodePort.Controls.VbxTextBox();
this._Text1_47 = new CodePort.Controls.VbxTextBox();
this._Text1_46 = new CodePort.Controls.VbxTextBox();
this._Text1_45 = new CodePort.Controls.VbxTextBox();
this._Text1_52 = new CodePort.Controls.VbxTextBox();
this._Text1_51 = new CodePort.Controls.VbxTextBox();
this._Text1_50 = new CodePort.Controls.VbxTextBox();
this._Text1_49 = new CodePort.Controls.VbxTextBox();
this._ActTyp_4 = new CodePort.Controls.VbxComboBox();
this._ActTyp_3 = new CodePort.Controls.VbxComboBox();
this._ActTyp_2 = new CodePort.Controls.VbxComboBox();
this._ActTyp_1 = new CodePort.Controls.VbxComboBox();
this._Prenote_4 = new CodePort.Controls.VbxComboBox();
this._Prenote_3 = new CodePort.Controls.VbxComboBox();
this._Prenote_2 = new CodePort.Controls.VbxComboBox();
this._Prenote_1 = new CodePort.Controls.VbxComboBox();
this._Label4_0 = new System.Windows.Forms.Label();
this.Label3 = new System.Windows.Forms.Label();
this.Label2 = new System.Windows.Forms.Label();
this._Label4_1 = new System.Windows.Forms.Label();
this.Frame_EFT = new System.Windows.Forms.Panel();
this._EFTRteTyp_4 = new CodePort.Controls.VbxComboBox();
this._EFTRteTyp_3 = new CodePort.Controls.VbxComboBox();
this._EFTRteTyp_2 = new CodePort.Controls.VbxComboBox();
this._EFTRteTyp_1 = new CodePort.Controls.VbxComboBox();
this._EFTStatus_4 = new CodePort.Controls.VbxComboBox();
this._EFTStatus_3 = new CodePort.Controls.VbxComboBox();
this._EFTStatus_2 = new CodePort.Controls.VbxComboBox();
this._EFTStatus_1 = new CodePort.Controls.VbxComboBox();
this.label14 = new System.Windows.Forms.Label();
this._Text1_81 = new CodePort.Controls.VbxTextBox();
this._Text1_80 = new CodePort.Controls.VbxTextBox();
this._Text1_79 = new CodePort.Controls.VbxTextBox();
this._Text1_78 = new CodePort.Controls.VbxTextBox();
this.label10 = new System.Windows.Forms.Label();
this.label13 = new System.Windows.Forms.Label();
this._Text1_69 = new CodePort.Controls.VbxTextBox();
this._Text1_68 = new CodePort.Controls.VbxTextBox();
this._Text1_67 = new CodePort.Controls.VbxTextBox();
this._Text1_66 = new CodePort.Controls.VbxTextBox();
this._Text1_77 = new CodePort.Controls.VbxTextBox();
this._Text1_76 = new CodePort.Controls.VbxTextBox();
this._Text1_75 = new CodePort.Controls.VbxTextBox();
this._Text1_74 = new CodePort.Controls.VbxTextBox();
this._Text1_73 = new CodePort.Controls.VbxTextBox();
this._Text1_72 = new CodePort.Controls.VbxTextBox();
this._Text1_71 = new CodePort.Controls.VbxTextBox();
this._Text1_70 = new CodePort.Controls.VbxTextBox();
this.label8 = new System.Windows.Forms.Label();
this.label11 = new System.Windows.Forms.Label();
this.label12 = new System.Windows.Forms.Label();
this._SSTab1_TabPage4 = new System.Windows.Forms.TabPage();
this.panel1 = new System.Windows.Forms.Panel();
this.Text2 = new CodePort.Controls.VbxTextBox();
this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
this._SSTab1_TabPage5 = new System.Windows.Forms.TabPage();
this.panel2 = new System.Windows.Forms.Panel();
this.Text3 = new CodePort.Controls.VbxTextBox();
this.Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
this._SSTab1_TabPage6 = new System.Windows.Forms.TabPage();
this.panel6 = new System.Windows.Forms.Panel();
this.label20 = new System.Windows.Forms.Label();
this._Check1_8 = new CodePort.Controls.VbxCheckBox();
this.pnlACACoveredIndividualsHeader = new System.Windows.Forms.Panel();
this.label19 = new System.Windows.Forms.Label();
this.lblCoveredIndividual_DOB = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Name = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Dec = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Relation = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Nov = new System.Windows.Forms.Label();
this.lblCoveredIndividual_SSN = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Apr = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Jan = new System.Windows.Forms.Label();
this.lblCoveredIndividual_May = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Feb = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Jun = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Mar = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Jul = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Oct = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Aug = new System.Windows.Forms.Label();
this.lblCoveredIndividual_Sep = new System.Windows.Forms.Label();
this.cmbACAYear = new CodePort.Controls.VbxComboBox();
this.lblCoveredIndividualsSectionHeader = new System.Windows.Forms.Label();
this.pnlACACoveredIndividuals = new System.Windows.Forms.Panel();
this.btnAddCoveredIndividual = new System.Windows.Forms.Button();
this.pnlACAEmployeeMonthlyCodes = new System.Windows.Forms.Panel();
this._ACAOfferOfCoverageZipCode_12 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_11 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_10 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_9 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_8 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_7 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_6 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_5 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_4 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_3 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_2 = new CodePort.Controls.VbxTextBox();
this._ACAOfferOfCoverageZipCode_1 = new CodePort.Controls.VbxTextBox();
this._ACAWorkStatus_12 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_12 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_December = new System.Windows.Forms.Label();
this._ACASafeHarbor_12 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_12 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_11 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_11 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_November = new System.Windows.Forms.Label();
this._ACASafeHarbor_11 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_11 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_10 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_10 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_October = new System.Windows.Forms.Label();
this._ACASafeHarbor_10 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_10 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_9 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_9 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_September = new System.Windows.Forms.Label();
this._ACASafeHarbor_9 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_9 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_8 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_8 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_August = new System.Windows.Forms.Label();
this._ACASafeHarbor_8 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_8 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_7 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_7 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_July = new System.Windows.Forms.Label();
this._ACASafeHarbor_7 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_7 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_6 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_6 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_June = new System.Windows.Forms.Label();
this._ACASafeHarbor_6 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_6 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_5 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_5 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_May = new System.Windows.Forms.Label();
this._ACASafeHarbor_5 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_5 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_4 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_4 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_April = new System.Windows.Forms.Label();
this._ACASafeHarbor_4 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_4 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_3 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_3 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_March = new System.Windows.Forms.Label();
this._ACASafeHarbor_3 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_3 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_2 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_2 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_February = new System.Windows.Forms.Label();
this._ACASafeHarbor_2 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_2 = new CodePort.Controls.VbxComboBox();
this._ACAWorkStatus_1 = new CodePort.Controls.VbxComboBox();
this._ACAMinPlanPremium_1 = new CodePort.Controls.VbxTextBox();
this.lblACA_ColumnHeader_January = new System.Windows.Forms.Label();
this._ACASafeHarbor_1 = new CodePort.Controls.VbxComboBox();
this._ACAOfferOfCoverage_1 = new CodePort.Controls.VbxComboBox();
this.label15 = new System.Windows.Forms.Label();
this.label18 = new System.Windows.Forms.Label();
this.label17 = new System.Windows.Forms.Label();
this.label16 = new System.Windows.Forms.Label();
this._SSTab1_TabPage7 = new System.Windows.Forms.TabPage();
this.panel7 = new System.Windows.Forms.Panel();
this.label22 = new System.Windows.Forms.Label();
this._Check1_12 = new CodePort.Controls.VbxCheckBox();
this.label23 = new System.Windows.Forms.Label();
this.lblStep5_Date = new System.Windows.Forms.Label();
this._Text1_100 = new CodePort.Controls.VbxTextBox();
this.lblW4StepFive = new System.Windows.Forms.Label();
this.pnlW4Image = new System.Windows.Forms.Panel();
this.lblStep2c = new System.Windows.Forms.Label();
this.lblStep1c = new System.Windows.Forms.Label();
this.lblStep4c = new System.Windows.Forms.Label();
this.lblStep4b = new System.Windows.Forms.Label();
this.lblStep4a = new System.Windows.Forms.Label();
this.lblStep3 = new System.Windows.Forms.Label();
this.lblStep2_TwoJobs = new System.Windows.Forms.Label();
this.lblStep1_FilingStatus = new System.Windows.Forms.Label();
this.lblStep4_ExtraWithholding = new System.Windows.Forms.Label();
this.lblStep4_Deductions = new System.Windows.Forms.Label();
this.lblStep4_OtherIncome = new System.Windows.Forms.Label();
this.lblStep3_TotalAmount = new System.Windows.Forms.Label();
this._Text1_99 = new CodePort.Controls.VbxTextBox();
this._Text1_98 = new CodePort.Controls.VbxTextBox();
this._Text1_97 = new CodePort.Controls.VbxTextBox();
this._Text1_96 = new CodePort.Controls.VbxTextBox();
this._Check1_10 = new CodePort.Controls.VbxCheckBox();
this._EmplComb_5 = new CodePort.Controls.VbxComboBox();
this.lblW4StepFour = new System.Windows.Forms.Label();
this.lblW4StepThree = new System.Windows.Forms.Label();
this.lblW4StepTwo = new System.Windows.Forms.Label();
this.lblW4StepOne = new System.Windows.Forms.Label();
this._Frame1_0 = new CodePort.Controls.VbxPanel();
this._EmplComb_0 = new CodePort.Controls.VbxComboBox();
this.pnlStatusInactive = new CodePort.Controls.VbxPanel();
this.pnlStatus = new CodePort.Controls.VbxPanel();
this.StatusBar1 = new System.Windows.Forms.StatusStrip();
this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
this.pnlInactive = new CodePort.Controls.VbxPanel();
this._Text1_86 = new CodePort.Controls.VbxTextBox();
this.ImportantNotes = new CodePort.Controls.AlertNotes();
this._Text1_101 = new CodePort.Controls.VbxTextBox();
((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
this.MainMenu1.SuspendLayout();
this.SSTab1.SuspendLayout();
this._SSTab1_TabPage0.SuspendLayout();
this.Picture1.SuspendLayout();
this._SSTab1_TabPage1.SuspendLayout();
this.panel4.SuspendLayout();
this._SSTab1_TabPage2.SuspendLayout();
this.Picture2.SuspendLayout();
this.pnlW2options.SuspendLayout();
this._SSTab1_TabPage3.SuspendLayout();
this.panel3.SuspendLayout();
this.Frame_ACH.SuspendLayout();
this.Frame_EFT.SuspendLayout();
this._SSTab1_TabPage4.SuspendLayout();
this.panel1.SuspendLayout();
this._SSTab1_TabPage5.SuspendLayout();
this.panel2.SuspendLayout();
this._SSTab1_TabPage6.SuspendLayout();
this.panel6.SuspendLayout();
this.pnlACACoveredIndividualsHeader.SuspendLayout();
this.pnlACACoveredIndividuals.SuspendLayout();
this.pnlACAEmployeeMonthlyCodes.SuspendLayout();
this._SSTab1_TabPage7.SuspendLayout();
this.panel7.SuspendLayout();
this._Frame1_0.SuspendLayout();
this.pnlStatusInactive.SuspendLayout();
this.pnlStatus.SuspendLayout();
this.StatusBar1.SuspendLayout();
this.pnlInactive.SuspendLayout();
this.SuspendLayout();
// _Btn_Wnd_0
this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
this._Btn_Wnd_0.Location = new System.Drawing.Point(40, 60);
this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
this._Btn_Wnd_0.TabIndex = 99;
this._Btn_Wnd_0.TabStop = false;
this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
this._Btn_Wnd_0.UseVisualStyleBackColor = false;
this._Btn_Wnd_0.Visible = false;
this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
// _Btn_Sht_0
this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_Sht_0.Image = (System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image"));
this._Btn_Sht_0.Location = new System.Drawing.Point(19, 60);
this._Btn_Sht_0.Name = "_Btn_Sht_0";
this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
this._Btn_Sht_0.TabIndex = 98;
this._Btn_Sht_0.TabStop = false;
this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
this._Btn_Sht_0.UseVisualStyleBackColor = false;
this._Btn_Sht_0.Visible = false;
this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
// _Btn_Find_0
this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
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
this._Btn_Find_0.Location = new System.Drawing.Point(9, 63);
this._Btn_Find_0.MouseIcon = null;
this._Btn_Find_0.Name = "_Btn_Find_0";
this._Btn_Find_0.Redraw = true;
this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
this._Btn_Find_0.TabIndex = 107;
this._Btn_Find_0.TabStop = false;
__stringFormat = new System.Drawing.StringFormat();
__stringFormat.Alignment = System.Drawing.StringAlignment.Near;
__stringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip)));
__stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
__stringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
__stringFormat.Trimming = System.Drawing.StringTrimming.None;
this._Btn_Find_0.TextWidthStringFormat = __stringFormat;
this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
this._Btn_Find_0.Visible = false;
// btnEditDirectDepositInfo
this.btnEditDirectDepositInfo.BackColor = System.Drawing.SystemColors.Control;
this.btnEditDirectDepositInfo.Cursor = System.Windows.Forms.Cursors.Default;
this.btnEditDirectDepositInfo.ForeColor = System.Drawing.SystemColors.ControlText;
this.btnEditDirectDepositInfo.Location = new System.Drawing.Point(21, 46);
this.btnEditDirectDepositInfo.Name = "btnEditDirectDepositInfo";
this.btnEditDirectDepositInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
this.btnEditDirectDepositInfo.Size = new System.Drawing.Size(168, 25);
this.btnEditDirectDepositInfo.TabIndex = 81;
this.btnEditDirectDepositInfo.TabStop = false;
this.btnEditDirectDepositInfo.Tag = "mscfld.52100m";
this.btnEditDirectDepositInfo.Text = "Edit Banking Information";
this.ToolTip1.SetToolTip(this.btnEditDirectDepositInfo, "Unlock the banking information for direct deposits");
this.btnEditDirectDepositInfo.UseVisualStyleBackColor = true;
this.btnEditDirectDepositInfo.Click += new System.EventHandler(this.btnEditDirectDepositInfo_Click);
// _Btn_Gtx_1
this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_Gtx_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
this._Btn_Gtx_1.Location = new System.Drawing.Point(344, 84);
this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
this._Btn_Gtx_1.TabIndex = 122;
this._Btn_Gtx_1.TabStop = false;
this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
this._Btn_Gtx_1.UseVisualStyleBackColor = false;
this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
// _Btn_Gtx_2
this._Btn_Gtx_2.BackColor = System.Drawing.SystemColors.Control;
this._Btn_Gtx_2.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_Gtx_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
this._Btn_Gtx_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Gtx_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
this._Btn_Gtx_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this._Btn_Gtx_2.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_Gtx_2.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
this._Btn_Gtx_2.Location = new System.Drawing.Point(341, 86);
this._Btn_Gtx_2.Name = "_Btn_Gtx_2";
this._Btn_Gtx_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_Gtx_2.Size = new System.Drawing.Size(17, 20);
this._Btn_Gtx_2.TabIndex = 125;
this._Btn_Gtx_2.TabStop = false;
this.ToolTip1.SetToolTip(this._Btn_Gtx_2, "Display lookup window");
this._Btn_Gtx_2.UseVisualStyleBackColor = false;
this._Btn_Gtx_2.Click += new System.EventHandler(this.Btn_Gtx_Click);
// _Btn_View_6
this._Btn_View_6.BackColor = System.Drawing.SystemColors.Control;
this._Btn_View_6.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_View_6.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_View_6.Location = new System.Drawing.Point(341, 3);
this._Btn_View_6.Name = "_Btn_View_6";
this._Btn_View_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_View_6.Size = new System.Drawing.Size(100, 25);
this._Btn_View_6.TabIndex = 107;
this._Btn_View_6.TabStop = false;
this._Btn_View_6.Tag = "mscfld.52100g";
this._Btn_View_6.Text = "Raise History";
this.ToolTip1.SetToolTip(this._Btn_View_6, "Edit a list of employee pay rate history");
this._Btn_View_6.UseVisualStyleBackColor = true;
this._Btn_View_6.Click += new System.EventHandler(this.Btn_View_Click);
// _Btn_View_2
this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_View_2.Location = new System.Drawing.Point(5, 3);
this._Btn_View_2.Name = "_Btn_View_2";
this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_View_2.Size = new System.Drawing.Size(80, 25);
this._Btn_View_2.TabIndex = 103;
this._Btn_View_2.TabStop = false;
this._Btn_View_2.Tag = "mscfld.52100c";
this._Btn_View_2.Text = "Earnings";
this.ToolTip1.SetToolTip(this._Btn_View_2, "Displays the quarterly and YTD totals");
this._Btn_View_2.UseVisualStyleBackColor = true;
this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
// _Btn_View_3
this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_View_3.Location = new System.Drawing.Point(89, 3);
this._Btn_View_3.Name = "_Btn_View_3";
this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_View_3.Size = new System.Drawing.Size(80, 25);
this._Btn_View_3.TabIndex = 104;
this._Btn_View_3.TabStop = false;
this._Btn_View_3.Tag = "mscfld.52100d";
this._Btn_View_3.Text = "Payroll ";
this.ToolTip1.SetToolTip(this._Btn_View_3, "Displays a payroll history");
this._Btn_View_3.UseVisualStyleBackColor = true;
this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
// _Btn_View_4
this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_View_4.Location = new System.Drawing.Point(173, 3);
this._Btn_View_4.Name = "_Btn_View_4";
this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_View_4.Size = new System.Drawing.Size(80, 25);
this._Btn_View_4.TabIndex = 105;
this._Btn_View_4.TabStop = false;
this._Btn_View_4.Tag = "mscfld.52100e";
this._Btn_View_4.Text = "Licenses";
this.ToolTip1.SetToolTip(this._Btn_View_4, "Edit a list of employee licenses");
this._Btn_View_4.UseVisualStyleBackColor = true;
this._Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
// _Btn_View_5
this._Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
this._Btn_View_5.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_View_5.Location = new System.Drawing.Point(257, 3);
this._Btn_View_5.Name = "_Btn_View_5";
this._Btn_View_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_View_5.Size = new System.Drawing.Size(80, 25);
this._Btn_View_5.TabIndex = 106;
this._Btn_View_5.TabStop = false;
this._Btn_View_5.Tag = "mscfld.52100f";
this._Btn_View_5.Text = "Training";
this.ToolTip1.SetToolTip(this._Btn_View_5, "Edit a list of employee training");
this._Btn_View_5.UseVisualStyleBackColor = true;
this._Btn_View_5.Click += new System.EventHandler(this.Btn_View_Click);
// _Btn_View_7
this._Btn_View_7.BackColor = System.Drawing.SystemColors.Control;
this._Btn_View_7.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_View_7.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_View_7.Location = new System.Drawing.Point(445, 3);
this._Btn_View_7.Name = "_Btn_View_7";
this._Btn_View_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_View_7.Size = new System.Drawing.Size(100, 25);
this._Btn_View_7.TabIndex = 108;
this._Btn_View_7.TabStop = false;
this._Btn_View_7.Tag = "mscfld.52100n";
this._Btn_View_7.Text = "Hire History";
this.ToolTip1.SetToolTip(this._Btn_View_7, "Displays the employee\'s hiring and status history");
this._Btn_View_7.UseVisualStyleBackColor = true;
this._Btn_View_7.Click += new System.EventHandler(this.Btn_View_Click);
// _Btn_View_8
this._Btn_View_8.BackColor = System.Drawing.SystemColors.Control;
this._Btn_View_8.Cursor = System.Windows.Forms.Cursors.Default;
this._Btn_View_8.ForeColor = System.Drawing.SystemColors.ControlText;
this._Btn_View_8.Location = new System.Drawing.Point(549, 3);
this._Btn_View_8.Name = "_Btn_View_8";
this._Btn_View_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
this._Btn_View_8.Size = new System.Drawing.Size(115, 25);
this._Btn_View_8.TabIndex = 188;
this._Btn_View_8.TabStop = false;
this._Btn_View_8.Tag = "mscfld.52100o";
this._Btn_View_8.Text = "State Sick Hours";
this.ToolTip1.SetToolTip(this._Btn_View_8, "Displays the State Sick Hours summary for this employee");
this._Btn_View_8.UseVisualStyleBackColor = true;
this._Btn_View_8.Click += new System.EventHandler(this.Btn_View_Click);
// label1
this.label1.BackColor = System.Drawing.SystemColors.Control;
this.label1.Cursor = System.Windows.Forms.Cursors.Default;
this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
this.label1.Location = new System.Drawing.Point(5, 5);
this.label1.Name = "label1";
this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
this.label1.Size = new System.Drawing.Size(80, 15);
this.label1.TabIndex = 121;
this.label1.Text = "Status";
// label5
this.label5.BackColor = System.Drawing.SystemColors.Control;
this.label5.Cursor = System.Windows.Forms.Cursors.Default;
this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
this.label5.Location = new System.Drawing.Point(119, 5);
this.label5.Name = "label5";
this.label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
this.label5.Size = new System.Drawing.Size(98, 15);
this.label5.TabIndex = 116;
this.label5.Text = "Account Type";
// label6
this.label6.BackColor = System.Drawing.SystemColors.Control;
this.label6.Cursor = System.Windows.Forms.Cursors.Default;
this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
this.label6.Location = new System.Drawing.Point(223, 5);
this.label6.Name = "label6";
this.label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
this.label6.Size = new System.Drawing.Size(98, 15);
this.label6.TabIndex = 115;
this.label6.Text = "Routing#";
// label7
this.label7.BackColor = System.Drawing.SystemColors.Control;
this.label7.Cursor = System.Windows.Forms.Cursors.Default;
this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
this.label7.Location = new System.Drawing.Point(327, 5);
this.label7.Name = "label7";
this.label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
this.label7.Size = new System.Drawing.Size(112, 15);
this.label7.TabIndex = 114;
this.label7.Text = "Account#";
// MainMenu1
this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help,
            this.Mnu_PopUp});
this.MainMenu1.Location = new System.Drawing.Point(0, 0);
this.MainMenu1.Name = "MainMenu1";
this.MainMenu1.Size = new System.Drawing.Size(784, 24);
this.MainMenu1.TabIndex = 126;
// Mnu_File
this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep2,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep3,
            this.Mnu_Print,
            this.Mnu_FileSep,
            this.Mnu_SaveTmpl,
            this.Mnu_Template,
            this.toolStripSeparator1,
            this.Mnu_Exit});
this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
this.Mnu_File.Name = "Mnu_File";
this.Mnu_File.Size = new System.Drawing.Size(37, 20);
this.Mnu_File.Text = "&File";
// Mnu_New
this.Mnu_New.Name = "Mnu_New";
this.Mnu_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
this.Mnu_New.Size = new System.Drawing.Size(229, 22);
this.Mnu_New.Text = "&New";
this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
// Mnu_Save
this.Mnu_Save.Name = "Mnu_Save";
this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
this.Mnu_Save.Text = "&Save";
this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
// Mnu_Recall
this.Mnu_Recall.Name = "Mnu_Recall";
this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
this.Mnu_Recall.Size = new System.Drawing.Size(229, 22);
this.Mnu_Recall.Text = "&Recall";
this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
// Mnu_FileSep2
this.Mnu_FileSep2.Name = "Mnu_FileSep2";
this.Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
// Mnu_Find
this.Mnu_Find.Name = "Mnu_Find";
this.Mnu_Find.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
this.Mnu_Find.Size = new System.Drawing.Size(229, 22);
this.Mnu_Find.Text = "&Find";
this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
// Mnu_Count
this.Mnu_Count.Name = "Mnu_Count";
this.Mnu_Count.Size = new System.Drawing.Size(229, 22);
this.Mnu_Count.Text = "&Count";
this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
// Mnu_FileSep3
this.Mnu_FileSep3.Name = "Mnu_FileSep3";
this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
// Mnu_Print
this.Mnu_Print.Name = "Mnu_Print";
this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
this.Mnu_Print.Text = "&Print";
this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
// Mnu_FileSep
this.Mnu_FileSep.Name = "Mnu_FileSep";
this.Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
// Mnu_SaveTmpl
this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
this.Mnu_SaveTmpl.Size = new System.Drawing.Size(229, 22);
this.Mnu_SaveTmpl.Text = "Save As &Template";
this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
// Mnu_Template
this.Mnu_Template.Name = "Mnu_Template";
this.Mnu_Template.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
this.Mnu_Template.Size = new System.Drawing.Size(229, 22);
this.Mnu_Template.Text = "&Load/Delete Template";
this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
// toolStripSeparator1
this.toolStripSeparator1.Name = "toolStripSeparator1";
this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
// Mnu_Exit
this.Mnu_Exit.Name = "Mnu_Exit";
this.Mnu_Exit.Size = new System.Drawing.Size(229, 22);
this.Mnu_Exit.Text = "E&xit";
this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
// Mnu_Edit
this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep2,
            this.Mnu_UserDefinedFields,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_Image,
            this.Mnu_EditSep,
            this.Mnu_Undo,
            this.toolStripSeparator2,
            this.Mnu_Inactive});
this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
this.Mnu_Edit.Name = "Mnu_Edit";
this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
this.Mnu_Edit.Text = "&Edit";
// Mnu_Delete
this.Mnu_Delete.Name = "Mnu_Delete";
this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
this.Mnu_Delete.Text = "&Delete Employee";
this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
// Mnu_Copy
this.Mnu_Copy.Name = "Mnu_Copy";
this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
this.Mnu_Copy.Text = "&Copy Employee";
this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
// Mnu_Paste
this.Mnu_Paste.Name = "Mnu_Paste";
this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
this.Mnu_Paste.Text = "&Paste Employee";
this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
// Mnu_EditSep2
this.Mnu_EditSep2.Name = "Mnu_EditSep2";
this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
// Mnu_UserDefinedFields
this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
this.Mnu_UserDefinedFields.Text = "Custom &Fields";
this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
// Mnu_Notes
this.Mnu_Notes.Name = "Mnu_Notes";
this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
this.Mnu_Notes.Text = "Employee &Notes";
this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
// Mnu_Attachments
this.Mnu_Attachments.Name = "Mnu_Attachments";
this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
this.Mnu_Attachments.Text = "&Attachments";
this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
// Mnu_Image
this.Mnu_Image.Name = "Mnu_Image";
this.Mnu_Image.Size = new System.Drawing.Size(182, 22);
this.Mnu_Image.Text = "&Image";
this.Mnu_Image.Click += new System.EventHandler(this.Mnu_Image_Click);
// Mnu_EditSep
this.Mnu_EditSep.Name = "Mnu_EditSep";
this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
// Mnu_Undo
this.Mnu_Undo.Name = "Mnu_Undo";
this.Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
this.Mnu_Undo.Text = "&Undo Typing";
this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
// toolStripSeparator2
this.toolStripSeparator2.Name = "toolStripSeparator2";
this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
// Mnu_Inactive
this.Mnu_Inactive.Name = "Mnu_Inactive";
this.Mnu_Inactive.Size = new System.Drawing.Size(182, 22);
this.Mnu_Inactive.Text = "I&nactive Record";
this.Mnu_Inactive.Click += new System.EventHandler(this.Mnu_Inactive_Click);
// Mnu_View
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
// Mnu_ViewRecordHistory
this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
this.Mnu_ViewRecordHistory.Text = "&Record History";
this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
// Mnu_ViewFieldHistory
this.Mnu_ViewFieldHistory.CheckOnClick = true;
this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
this.Mnu_ViewFieldHistory.Text = "&Field History";
this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
// toolStripSeparator3
this.toolStripSeparator3.Name = "toolStripSeparator3";
this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
// Mnu_ViewSecurity
this.Mnu_ViewSecurity.CheckOnClick = true;
this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
this.Mnu_ViewSecurity.Text = "&Security";
this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
// Mnu_Options
this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Update,
            this.Mnu_UpdateACA,
            this.Mnu_OptSep,
            this.Mnu_Earnings,
            this.Mnu_Payroll,
            this.Mnu_Licenses,
            this.Mnu_Training,
            this.Mnu_RaiseHistory,
            this.Mnu_HiringHistory,
            this.Mnu_StateSickHoursSummary,
            this.toolStripSeparator4,
            this.Mnu_EditDirectDepositInfo,
            this.Mnu_OptSep1,
            this.Mnu_Alaska,
            this.Mnu_QuebecTaxSetup,
            this.Mnu_UpdateQuebecPersonalTaxCredits,
            this.Mnu_AuditPayroll});
this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
this.Mnu_Options.Name = "Mnu_Options";
this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
this.Mnu_Options.Text = "&Options";
// Mnu_Update
this.Mnu_Update.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_UpdatePayrates,
            this.Mnu_UpdateBenefits});
this.Mnu_Update.Name = "Mnu_Update";
this.Mnu_Update.Size = new System.Drawing.Size(283, 22);
this.Mnu_Update.Text = "&Update ALL Employees from Paygroups";
this.Mnu_Update.Click += new System.EventHandler(this.Mnu_Update_Click);
// Mnu_UpdatePayrates
this.Mnu_UpdatePayrates.Name = "Mnu_UpdatePayrates";
this.Mnu_UpdatePayrates.Size = new System.Drawing.Size(159, 22);
this.Mnu_UpdatePayrates.Tag = "mscfld.52100a";
this.Mnu_UpdatePayrates.Text = "Update &Payrates";
this.Mnu_UpdatePayrates.Click += new System.EventHandler(this.Mnu_UpdatePayrates_Click);
// Mnu_UpdateBenefits
this.Mnu_UpdateBenefits.Name = "Mnu_UpdateBenefits";
this.Mnu_UpdateBenefits.Size = new System.Drawing.Size(159, 22);
this.Mnu_UpdateBenefits.Tag = "mscfld.52100b";
this.Mnu_UpdateBenefits.Text = "Update &Benefits";
this.Mnu_UpdateBenefits.Click += new System.EventHandler(this.Mnu_UpdateBenefits_Click);
// Mnu_UpdateACA
this.Mnu_UpdateACA.Name = "Mnu_UpdateACA";
this.Mnu_UpdateACA.Size = new System.Drawing.Size(283, 22);
this.Mnu_UpdateACA.Tag = "ADMINONLY";
this.Mnu_UpdateACA.Text = "Update ALL Employees\' ACA &Settings";
this.InitializeComponentPart2();
this.InitializeComponentPart3();
this.InitializeComponentPart4();
this.InitializeComponentPart5();
this.InitializeComponentPart6();
this.InitializeComponentPart7();
this.InitializeComponentPart8();
this.InitializeComponentPart9();
		}
		void InitializePrenote()
		{
			this.Prenote[4] = _Prenote_4;
			this.Prenote[3] = _Prenote_3;
			this.Prenote[2] = _Prenote_2;
			this.Prenote[1] = _Prenote_1;
		}
		void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[2] = _Btn_Gtx_2;
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}
		void InitializeBtn_View()
		{
			this.Btn_View[8] = _Btn_View_8;
			this.Btn_View[7] = _Btn_View_7;
			this.Btn_View[6] = _Btn_View_6;
			this.Btn_View[5] = _Btn_View_5;
			this.Btn_View[4] = _Btn_View_4;
			this.Btn_View[3] = _Btn_View_3;
			this.Btn_View[2] = _Btn_View_2;
		}
		void InitializeLabel4()
		{
			this.Label4[2] = _Label4_2;
			this.Label4[1] = _Label4_1;
			this.Label4[0] = _Label4_0;
		}
		void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		void InitializeCheck1()
		{
			this.Check1[12] = _Check1_12;
			this.Check1[11] = _Check1_11;
			this.Check1[10] = _Check1_10;
			this.Check1[9] = _Check1_9;
			this.Check1[8] = _Check1_8;
			this.Check1[7] = _Check1_7;
			this.Check1[6] = _Check1_6;
			this.Check1[5] = _Check1_5;
			this.Check1[4] = _Check1_4;
			this.Check1[3] = _Check1_3;
			this.Check1[2] = _Check1_2;
			this.Check1[1] = _Check1_1;
			this.Check1[0] = _Check1_0;
		}
		void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}
		void InitializeText1()
		{
			this.Text1[101] = _Text1_101;
			this.Text1[100] = _Text1_100;
			this.Text1[99] = _Text1_99;
			this.Text1[98] = _Text1_98;
			this.Text1[97] = _Text1_97;
			this.Text1[96] = _Text1_96;
			this.Text1[95] = _Text1_95;
			this.Text1[94] = _Text1_94;
			this.Text1[93] = _Text1_93;
			this.Text1[92] = _Text1_92;
			this.Text1[91] = _Text1_91;
			this.Text1[90] = _Text1_90;
			this.Text1[89] = _Text1_89;
			this.Text1[88] = _Text1_88;
			this.Text1[87] = _Text1_87;
			this.Text1[86] = _Text1_86;
			this.Text1[85] = _Text1_85;
			this.Text1[84] = _Text1_84;
			this.Text1[83] = _Text1_83;
			this.Text1[82] = _Text1_82;
			this.Text1[81] = _Text1_81;
			this.Text1[80] = _Text1_80;
			this.Text1[79] = _Text1_79;
			this.Text1[78] = _Text1_78;
			this.Text1[77] = _Text1_77;
			this.Text1[76] = _Text1_76;
			this.Text1[75] = _Text1_75;
			this.Text1[74] = _Text1_74;
			this.Text1[73] = _Text1_73;
			this.Text1[72] = _Text1_72;
			this.Text1[71] = _Text1_71;
			this.Text1[70] = _Text1_70;
			this.Text1[69] = _Text1_69;
			this.Text1[68] = _Text1_68;
			this.Text1[67] = _Text1_67;
			this.Text1[66] = _Text1_66;
			this.Text1[65] = _Text1_65;
			this.Text1[64] = _Text1_64;
			this.Text1[63] = _Text1_63;
			this.Text1[62] = _Text1_62;
			this.Text1[61] = _Text1_61;
			this.Text1[60] = _Text1_60;
			this.Text1[59] = _Text1_59;
			this.Text1[58] = _Text1_58;
			this.Text1[57] = _Text1_57;
			this.Text1[56] = _Text1_56;
			this.Text1[55] = _Text1_55;
			this.Text1[54] = _Text1_54;
			this.Text1[53] = _Text1_53;
			this.Text1[52] = _Text1_52;
			this.Text1[51] = _Text1_51;
			this.Text1[50] = _Text1_50;
			this.Text1[49] = _Text1_49;
			this.Text1[48] = _Text1_48;
			this.Text1[47] = _Text1_47;
			this.Text1[46] = _Text1_46;
			this.Text1[45] = _Text1_45;
			this.Text1[44] = _Text1_44;
			this.Text1[43] = _Text1_43;
			this.Text1[42] = _Text1_42;
			this.Text1[41] = _Text1_41;
			this.Text1[40] = _Text1_40;
			this.Text1[39] = _Text1_39;
			this.Text1[38] = _Text1_38;
			this.Text1[37] = _Text1_37;
			this.Text1[36] = _Text1_36;
			this.Text1[35] = _Text1_35;
			this.Text1[34] = _Text1_34;
			this.Text1[33] = _Text1_33;
			this.Text1[32] = _Text1_32;
			this.Text1[31] = _Text1_31;
			this.Text1[29] = _Text1_29;
			this.Text1[28] = _Text1_28;
			this.Text1[26] = _Text1_26;
			this.Text1[25] = _Text1_25;
			this.Text1[24] = _Text1_24;
			this.Text1[23] = _Text1_23;
			this.Text1[22] = _Text1_22;
			this.Text1[21] = _Text1_21;
			this.Text1[20] = _Text1_20;
			this.Text1[19] = _Text1_19;
			this.Text1[18] = _Text1_18;
			this.Text1[17] = _Text1_17;
			this.Text1[16] = _Text1_16;
			this.Text1[15] = _Text1_15;
			this.Text1[14] = _Text1_14;
			this.Text1[13] = _Text1_13;
			this.Text1[12] = _Text1_12;
			this.Text1[11] = _Text1_11;
			this.Text1[10] = _Text1_10;
			this.Text1[9] = _Text1_9;
			this.Text1[8] = _Text1_8;
			this.Text1[7] = _Text1_7;
			this.Text1[6] = _Text1_6;
			this.Text1[5] = _Text1_5;
			this.Text1[4] = _Text1_4;
			this.Text1[3] = _Text1_3;
			this.Text1[1] = _Text1_1;
			this.Text1[0] = _Text1_0;
		}
		void InitializeActTyp()
		{
			this.ActTyp[4] = _ActTyp_4;
			this.ActTyp[3] = _ActTyp_3;
			this.ActTyp[2] = _ActTyp_2;
			this.ActTyp[1] = _ActTyp_1;
		}
		void InitializeFrame1()
		{
			this.Frame1[0] = _Frame1_0;
		}
		void InitializeEmplComb()
		{
			this.EmplComb[12] = _EmplComb_12;
			this.EmplComb[11] = _EmplComb_11;
			this.EmplComb[9] = _EmplComb_9;
			this.EmplComb[8] = _EmplComb_8;
			this.EmplComb[7] = _EmplComb_7;
			this.EmplComb[5] = _EmplComb_5;
			this.EmplComb[4] = _EmplComb_4;
			this.EmplComb[3] = _EmplComb_3;
			this.EmplComb[2] = _EmplComb_2;
			this.EmplComb[1] = _EmplComb_1;
			this.EmplComb[0] = _EmplComb_0;
		}
		void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}
		void InitializeRteTypEFT()
		{
			this.RteTypEFT[4] = _EFTRteTyp_4;
			this.RteTypEFT[3] = _EFTRteTyp_3;
			this.RteTypEFT[2] = _EFTRteTyp_2;
			this.RteTypEFT[1] = _EFTRteTyp_1;
		}
		void InitializeRteTyp()
		{
			this.RteTyp[4] = _RteTyp_4;
			this.RteTyp[3] = _RteTyp_3;
			this.RteTyp[2] = _RteTyp_2;
			this.RteTyp[1] = _RteTyp_1;
		}
		void InitializeBtn_Find()
		{
			this.Btn_Find[0] = _Btn_Find_0;
		}
		void InitializeEFTStatus()
		{
			this.EFTStatus[4] = _EFTStatus_4;
			this.EFTStatus[3] = _EFTStatus_3;
			this.EFTStatus[2] = _EFTStatus_2;
			this.EFTStatus[1] = _EFTStatus_1;
		}
		void InitializeACAWorkStatus()
		{
			this.ACAWorkStatus[12] = _ACAWorkStatus_12;
			this.ACAWorkStatus[11] = _ACAWorkStatus_11;
			this.ACAWorkStatus[10] = _ACAWorkStatus_10;
			this.ACAWorkStatus[9] = _ACAWorkStatus_9;
			this.ACAWorkStatus[8] = _ACAWorkStatus_8;
			this.ACAWorkStatus[7] = _ACAWorkStatus_7;
			this.ACAWorkStatus[6] = _ACAWorkStatus_6;
			this.ACAWorkStatus[5] = _ACAWorkStatus_5;
			this.ACAWorkStatus[4] = _ACAWorkStatus_4;
			this.ACAWorkStatus[3] = _ACAWorkStatus_3;
			this.ACAWorkStatus[2] = _ACAWorkStatus_2;
			this.ACAWorkStatus[1] = _ACAWorkStatus_1;
		}
		void InitializeACAOfferOfCoverage()
		{
			this.ACAOfferOfCoverage[12] = _ACAOfferOfCoverage_12;
			this.ACAOfferOfCoverage[11] = _ACAOfferOfCoverage_11;
			this.ACAOfferOfCoverage[10] = _ACAOfferOfCoverage_10;
			this.ACAOfferOfCoverage[9] = _ACAOfferOfCoverage_9;
			this.ACAOfferOfCoverage[8] = _ACAOfferOfCoverage_8;
			this.ACAOfferOfCoverage[7] = _ACAOfferOfCoverage_7;
			this.ACAOfferOfCoverage[6] = _ACAOfferOfCoverage_6;
			this.ACAOfferOfCoverage[5] = _ACAOfferOfCoverage_5;
			this.ACAOfferOfCoverage[4] = _ACAOfferOfCoverage_4;
			this.ACAOfferOfCoverage[3] = _ACAOfferOfCoverage_3;
			this.ACAOfferOfCoverage[2] = _ACAOfferOfCoverage_2;
			this.ACAOfferOfCoverage[1] = _ACAOfferOfCoverage_1;
		}
		void InitializeACASafeHarbor()
		{
			this.ACASafeHarbor[12] = _ACASafeHarbor_12;
			this.ACASafeHarbor[11] = _ACASafeHarbor_11;
			this.ACASafeHarbor[10] = _ACASafeHarbor_10;
			this.ACASafeHarbor[9] = _ACASafeHarbor_9;
			this.ACASafeHarbor[8] = _ACASafeHarbor_8;
			this.ACASafeHarbor[7] = _ACASafeHarbor_7;
			this.ACASafeHarbor[6] = _ACASafeHarbor_6;
			this.ACASafeHarbor[5] = _ACASafeHarbor_5;
			this.ACASafeHarbor[4] = _ACASafeHarbor_4;
			this.ACASafeHarbor[3] = _ACASafeHarbor_3;
			this.ACASafeHarbor[2] = _ACASafeHarbor_2;
			this.ACASafeHarbor[1] = _ACASafeHarbor_1;
		}
		void InitializeACAMinPlanPremium()
		{
			this.ACAMinPlanPremium[12] = _ACAMinPlanPremium_12;
			this.ACAMinPlanPremium[11] = _ACAMinPlanPremium_11;
			this.ACAMinPlanPremium[10] = _ACAMinPlanPremium_10;
			this.ACAMinPlanPremium[9] = _ACAMinPlanPremium_9;
			this.ACAMinPlanPremium[8] = _ACAMinPlanPremium_8;
			this.ACAMinPlanPremium[7] = _ACAMinPlanPremium_7;
			this.ACAMinPlanPremium[6] = _ACAMinPlanPremium_6;
			this.ACAMinPlanPremium[5] = _ACAMinPlanPremium_5;
			this.ACAMinPlanPremium[4] = _ACAMinPlanPremium_4;
			this.ACAMinPlanPremium[3] = _ACAMinPlanPremium_3;
			this.ACAMinPlanPremium[2] = _ACAMinPlanPremium_2;
			this.ACAMinPlanPremium[1] = _ACAMinPlanPremium_1;
		}
		void InitializeACAOfferOfCoverageZipCode()
		{
			this.ACAOfferOfCoverageZipCode[12] = _ACAOfferOfCoverageZipCode_12;
			this.ACAOfferOfCoverageZipCode[11] = _ACAOfferOfCoverageZipCode_11;
			this.ACAOfferOfCoverageZipCode[10] = _ACAOfferOfCoverageZipCode_10;
			this.ACAOfferOfCoverageZipCode[9] = _ACAOfferOfCoverageZipCode_9;
			this.ACAOfferOfCoverageZipCode[8] = _ACAOfferOfCoverageZipCode_8;
			this.ACAOfferOfCoverageZipCode[7] = _ACAOfferOfCoverageZipCode_7;
			this.ACAOfferOfCoverageZipCode[6] = _ACAOfferOfCoverageZipCode_6;
			this.ACAOfferOfCoverageZipCode[5] = _ACAOfferOfCoverageZipCode_5;
			this.ACAOfferOfCoverageZipCode[4] = _ACAOfferOfCoverageZipCode_4;
			this.ACAOfferOfCoverageZipCode[3] = _ACAOfferOfCoverageZipCode_3;
			this.ACAOfferOfCoverageZipCode[2] = _ACAOfferOfCoverageZipCode_2;
			this.ACAOfferOfCoverageZipCode[1] = _ACAOfferOfCoverageZipCode_1;
		}
	}
}
