/*
 * Declares the instance state of the form class Frm5_2_1, which derives from VbxForm. That state
 * is made of integer, decimal and Boolean fields, together with references to the form's menu
 * items, text boxes, combo boxes, check boxes, buttons, panels, tab pages, grid, toolbar and
 * status strip. None of the fields has an initializer, so each starts at its type's default (0,
 * 0m, false or null) until something assigns it. The four MOUSEEVENTF constants are Win32 flag
 * values accepted by the mouse_event import at the end. The two WM constants match the Win32
 * message numbers for parent notification and a left button press.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_1 : VbxForm
	{
		/// <summary>
		/// This integer field has no initializer, so it reads 0 until assigned; a stored 0 and a
		/// never-set value look the same.
		/// </summary>
		private int OnlFrm;

		private int LstFcs;

		/// <summary>
		/// This is the only public scalar field here, so code outside the class can read or
		/// overwrite it directly; every other int, bool and decimal field is private.
		/// </summary>
		public int Changes;

		/// <summary>
		/// It is held as decimal rather than int, so it can keep fractional values exactly; it
		/// starts at 0m.
		/// </summary>
		private decimal PrvRcd;

		private int SavBtn;

		private int SavSuc;

		private int FrmSave;

		private bool TextPop;

		private bool blnSkipMsge;

		/// <summary>
		/// Like every bool field here it starts false, so any check made before it is assigned
		/// behaves as if the condition does not hold.
		/// </summary>
		private bool mblnHasFormDeleteRights;




























		private bool _employeeExists;

		private bool focusOnImportantNotes;

		/// <summary>
		/// This is a plain int with no initializer, so before assignment it is 0, which any
		/// comparison against a specific calculation number will see.
		/// </summary>
		private int federalIncomeTaxCalcNumber;

		/// <summary>
		/// This flag and hasNewW4Info are separate bools, not one state, so both can be true at
		/// once or both false; nothing in their types makes them exclusive.
		/// </summary>
		private bool hasOldW4Info;

		private bool hasNewW4Info;

		private bool hasShownW4WarningMessage;

		/// <summary>
		/// It starts at 0, which is not a calendar year, so code comparing it with a year chosen in
		/// cmbACAYear sees a mismatch until it has been stored once.
		/// </summary>
		private int ACAYearBeforeChanged;

		private bool isDisplayingEmpInfo;

		private bool sortedEditableGridWithLineNum;

		/// <summary>
		/// These displayed amounts are decimals, so sums stay exact in base ten: for example,
		/// 1234.10m plus 0.20m is exactly 1234.30m, with no binary rounding residue.
		/// </summary>
		private decimal displayedRegularPay;

		private decimal displayedSalary;

		private decimal displayedCommission;

		private int displayedStatus;

		private bool isRestrictedEmployee;

		/// <summary>
		/// It starts false, so until it is set, nothing reading it can tell that component setup is
		/// under way.
		/// </summary>
		private bool isInitializingComponent;

		private bool isDisplayingRecord;

		/// <summary>
		/// These are Win32 mouse_event flag values: 2, 4, 8 and 16 are distinct powers of two, so
		/// they combine with bitwise OR. For example, LEFTDOWN | LEFTUP is 6, which asks for a full
		/// left click in a single call.
		/// </summary>
		private const int MOUSEEVENTF_LEFTDOWN = 2;

		private const int MOUSEEVENTF_LEFTUP = 4;

		/// <summary>
		/// These are declared as int while mouse_event takes uint, but a constant int in range
		/// converts implicitly to uint, so a call such as mouse_event(MOUSEEVENTF_RIGHTDOWN |
		/// MOUSEEVENTF_RIGHTUP, 0, 0, 0, 0) compiles without a cast.
		/// </summary>
		private const int MOUSEEVENTF_RIGHTDOWN = 8;

		private const int MOUSEEVENTF_RIGHTUP = 16;

		/// <summary>
		/// 528 is 0x0210, the Win32 message a child window sends its parent when it is created,
		/// destroyed or clicked.
		/// </summary>
		private const int WM_PARENTNOTIFY = 528;

		/// <summary>
		/// 513 is 0x0201; besides being a message of its own, it is the value found in the
		/// low-order word of wParam when WM_PARENTNOTIFY reports a left button press on a child.
		/// </summary>
		private const int WM_LBUTTONDOWN = 513;

		private bool skipBtnCmd;

		/// <summary>
		/// This field is static, so a single reference of the form's own type is shared across all
		/// instances; it is null until assigned.
		/// </summary>
		private static Frm5_2_1 m_vb6FormDefInstance;

		/// <summary>
		/// This static flag is shared by every instance and starts false.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// It is null until assigned; as an IContainer it can hold components so they can be
		/// disposed together.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// The menu, tooltip and several control fields are public, so code outside the class can
		/// reach them; the underscore-prefixed controls are private and reachable only inside the
		/// class.
		/// </summary>
		public ToolTip ToolTip1;

		public ToolStripMenuItem Mnu_New;

		public ToolStripMenuItem Mnu_Save;

		public ToolStripMenuItem Mnu_Recall;

		public ToolStripSeparator Mnu_FileSep2;

		public ToolStripMenuItem Mnu_Find;

		public ToolStripMenuItem Mnu_Count;

		public ToolStripSeparator Mnu_FileSep3;

		public ToolStripMenuItem Mnu_Print;

		public ToolStripSeparator Mnu_FileSep;

		public ToolStripMenuItem Mnu_SaveTmpl;

		public ToolStripMenuItem Mnu_Template;

		public ToolStripMenuItem Mnu_File;

		public ToolStripMenuItem Mnu_Delete;

		public ToolStripMenuItem Mnu_Copy;

		public ToolStripMenuItem Mnu_Paste;

		public ToolStripSeparator Mnu_EditSep2;

		public ToolStripMenuItem Mnu_Notes;

		public ToolStripMenuItem Mnu_Image;

		public ToolStripSeparator Mnu_EditSep;

		public ToolStripMenuItem Mnu_Undo;

		public ToolStripMenuItem Mnu_Edit;

		public ToolStripMenuItem Mnu_UpdatePayrates;

		public ToolStripMenuItem Mnu_UpdateBenefits;

		public ToolStripMenuItem Mnu_Update;

		public ToolStripSeparator Mnu_OptSep;

		public ToolStripMenuItem Mnu_Earnings;

		public ToolStripMenuItem Mnu_Payroll;

		public ToolStripMenuItem Mnu_Licenses;

		public ToolStripMenuItem Mnu_Training;

		public ToolStripSeparator Mnu_OptSep1;

		public ToolStripMenuItem Mnu_Alaska;

		public ToolStripMenuItem Mnu_Options;

		public ToolStripMenuItem Mnu_Context;

		public ToolStripMenuItem Mnu_Help;

		/// <summary>
		/// Unlike Mnu_PopUp, this pop-up item is private.
		/// </summary>
		private ToolStripMenuItem _Mnu_Pop_0;

		public ToolStripMenuItem Mnu_PopUp;

		public MenuStrip MainMenu1;

		private VbxTextBox _Text1_20;

		private VbxTextBox _Text1_21;

		private VbxTextBox _Text1_31;

		private VbxTextBox _Text1_44;

		/// <summary>
		/// Despite its Btn prefix, this is a VbxPictureBox, so it offers picture-box members rather
		/// than Button ones such as PerformClick.
		/// </summary>
		private VbxPictureBox _Btn_Find_0;

		private VbxTextBox _Text1_26;

		private VbxTextBox _Text1_7;

		/// <summary>
		/// Button is written fully qualified as System.Windows.Forms.Button. That pins the type to
		/// Windows Forms whatever same-named types the imported ZalriRix namespaces may contain;
		/// Label is qualified the same way.
		/// </summary>
		private System.Windows.Forms.Button _Btn_View_5;

		private System.Windows.Forms.Button _Btn_View_4;

		private System.Windows.Forms.Button _Btn_View_3;

		private System.Windows.Forms.Button _Btn_View_2;

		private VbxPanel _Frame1_0;

		private VbxTextBox _Text1_1;

		private System.Windows.Forms.Button _Btn_Wnd_0;

		private System.Windows.Forms.Button _Btn_Sht_0;

		private VbxTextBox _Text1_0;

		private VbxTextBox _Text1_43;

		private VbxTextBox _Text1_42;

		private VbxTextBox _Text1_14;

		private VbxTextBox _Text1_15;

		private VbxTextBox _Text1_18;

		private VbxTextBox _Text1_22;

		private VbxTextBox _Text1_17;

		private VbxTextBox _Text1_36;

		private VbxTextBox _Text1_19;

		private VbxTextBox _Text1_13;

		private VbxTextBox _Text1_11;

		private VbxTextBox _Text1_10;

		private VbxTextBox _Text1_8;

		private VbxTextBox _Text1_6;

		private VbxTextBox _Text1_5;

		private VbxTextBox _Text1_4;

		private VbxTextBox _Text1_9;

		private VbxTextBox _Text1_37;

		private VbxTextBox _Text1_12;

		private VbxTextBox _Text1_41;

		private VbxCheckBox _Check1_3;

		private VbxCheckBox _Check1_1;

		private VbxCheckBox _Check1_0;

		private VbxComboBox _EmplComb_1;

		private VbxComboBox _EmplComb_9;

		private VbxComboBox _EmplComb_8;

		private VbxComboBox _EmplComb_0;

		private VbxComboBox _EmplComb_7;

		/// <summary>
		/// This is named Picture1, but its declared type is VbxPanel.
		/// </summary>
		public VbxPanel Picture1;

		/// <summary>
		/// There are eight TabPage fields, numbered 0 to 7 in their names, so this numbering is
		/// zero-based, unlike the one-based groups below.
		/// </summary>
		private TabPage _SSTab1_TabPage0;

		private VbxCheckBox _Check1_5;

		/// <summary>
		/// The RteTyp, Prenote, ActTyp, EFTStatus and EFTRteTyp combo boxes come in sets of four,
		/// each numbered 1 to 4.
		/// </summary>
		private VbxComboBox _RteTyp_1;

		private VbxComboBox _RteTyp_2;

		private VbxComboBox _RteTyp_3;

		private VbxComboBox _RteTyp_4;

		private VbxCheckBox _Check1_4;

		private VbxComboBox _Prenote_4;

		private VbxComboBox _Prenote_3;

		private VbxComboBox _Prenote_2;

		private VbxComboBox _Prenote_1;

		/// <summary>
		/// It is public, unlike the underscore check boxes, so outside code can read or set its
		/// state.
		/// </summary>
		public VbxCheckBox DirDepos;

		private VbxTextBox _Text1_56;

		private VbxTextBox _Text1_55;

		private VbxTextBox _Text1_54;

		private VbxTextBox _Text1_53;

		private VbxComboBox _ActTyp_4;

		private VbxComboBox _ActTyp_3;

		private VbxComboBox _ActTyp_2;

		private VbxTextBox _Text1_50;

		private VbxTextBox _Text1_51;

		private VbxTextBox _Text1_52;

		private VbxTextBox _Text1_48;

		private VbxTextBox _Text1_47;

		private VbxTextBox _Text1_46;

		private VbxComboBox _EmplComb_12;

		private VbxComboBox _EmplComb_11;

		private VbxComboBox _ActTyp_1;

		private VbxTextBox _Text1_49;

		private VbxTextBox _Text1_45;

		private VbxTextBox _Text1_32;

		private VbxTextBox _Text1_34;

		private VbxTextBox _Text1_35;

		private VbxTextBox _Text1_38;

		private VbxTextBox _Text1_40;

		private VbxComboBox _EmplComb_2;

		private VbxCheckBox _Check1_2;

		private VbxTextBox _Text1_28;

		private VbxTextBox _Text1_16;

		private VbxTextBox _Text1_3;

		private VbxTextBox _Text1_29;

		private VbxTextBox _Text1_25;

		private VbxTextBox _Text1_24;

		private System.Windows.Forms.Label _Label4_2;

		private System.Windows.Forms.Label _Label4_1;

		public System.Windows.Forms.Label Label9;

		private System.Windows.Forms.Label _Label4_0;

		public System.Windows.Forms.Label Label3;

		public System.Windows.Forms.Label Label2;

		public VbxPanel Picture2;

		private TabPage _SSTab1_TabPage2;


		private System.Windows.Forms.Button _Btn_Gtx_1;


		private TabPage _SSTab1_TabPage4;


		/// <summary>
		/// It starts at 0, which is the same number as _SSTab1_TabPage0, so before assignment it
		/// names the first page.
		/// </summary>
		private int SSTab1PreviousTab;

		private ToolStripMenuItem Mnu_Attachments;

		private TabPage _SSTab1_TabPage5;

		private System.Windows.Forms.Button _Btn_Gtx_2;

		public VbxTextBox Text3;

		/// <summary>
		/// Grid2 and mbToolBar1 are public and use the MBGrid and MBToolBar types from the imported
		/// control namespaces.
		/// </summary>
		public MBGrid Grid2;

		private VbxCheckBox _Check1_6;

		private VbxTextBox _Text1_57;

		public MBToolBar mbToolBar1;

		public ToolStripMenuItem Mnu_Exit;

		private ToolStripSeparator toolStripSeparator1;

		private Panel panel1;

		private Panel panel2;

		private TabPage _SSTab1_TabPage3;

		private Panel panel3;

		private TabPage _SSTab1_TabPage1;

		private Panel panel4;

		private VbxTextBox _Text1_61;

		private VbxTextBox _Text1_60;

		private VbxTextBox _Text1_59;

		private VbxTextBox _Text1_58;

		private VbxTextBox _Text1_33;

		private VbxTextBox _Text1_63;

		private VbxTextBox _Text1_62;

		private VbxTextBox _Text1_65;

		private VbxTextBox _Text1_64;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Label label5;

		public System.Windows.Forms.Label label6;

		public System.Windows.Forms.Label label7;

		/// <summary>
		/// Frame_EFT is a private Panel, while Frame_ACH further down is public.
		/// </summary>
		private Panel Frame_EFT;

		private VbxTextBox _Text1_77;

		private VbxTextBox _Text1_76;

		private VbxTextBox _Text1_75;

		private VbxTextBox _Text1_74;

		private VbxTextBox _Text1_73;

		private VbxTextBox _Text1_72;

		private VbxTextBox _Text1_71;

		private VbxTextBox _Text1_70;

		private System.Windows.Forms.Label label8;

		public System.Windows.Forms.Label label11;

		public System.Windows.Forms.Label label12;

		private VbxTextBox _Text1_69;

		private VbxTextBox _Text1_68;

		private VbxTextBox _Text1_67;

		private VbxTextBox _Text1_66;

		private VbxTextBox _Text1_81;

		private VbxTextBox _Text1_80;

		private VbxTextBox _Text1_79;

		private VbxTextBox _Text1_78;

		private System.Windows.Forms.Label label10;

		public System.Windows.Forms.Label label13;

		public Panel Frame_ACH;

		private VbxComboBox _EFTStatus_4;

		private VbxComboBox _EFTStatus_3;

		private VbxComboBox _EFTStatus_2;

		private VbxComboBox _EFTStatus_1;

		private System.Windows.Forms.Label label14;

		private VbxComboBox _EFTRteTyp_4;

		private VbxComboBox _EFTRteTyp_3;

		private VbxComboBox _EFTRteTyp_2;

		private VbxComboBox _EFTRteTyp_1;

		private ToolStripMenuItem Mnu_QuebecTaxSetup;

		private ToolStripMenuItem Mnu_UpdateQuebecPersonalTaxCredits;

		private ToolStripMenuItem Mnu_AuditPayroll;

		private VbxTextBox _Text1_82;

		private VbxTextBox _Text1_83;

		private VbxTextBox _Text1_39;

		private TabPage _SSTab1_TabPage6;

		private Panel panel6;

		private Panel pnlACAEmployeeMonthlyCodes;

		/// <summary>
		/// The ACA work-status, minimum-premium, safe-harbor and offer-of-coverage controls, and
		/// the ZipCode text boxes, each come in twelve fields numbered 1 to 12. The header labels
		/// beside them are named for the months January through December.
		/// </summary>
		private VbxComboBox _ACAWorkStatus_2;

		private VbxTextBox _ACAMinPlanPremium_2;

		private System.Windows.Forms.Label lblACA_ColumnHeader_February;

		private VbxComboBox _ACASafeHarbor_2;

		private VbxComboBox _ACAOfferOfCoverage_2;

		private VbxComboBox _ACAWorkStatus_1;

		private VbxTextBox _ACAMinPlanPremium_1;

		private System.Windows.Forms.Label label15;

		private System.Windows.Forms.Label lblACA_ColumnHeader_January;

		private System.Windows.Forms.Label label16;

		private VbxComboBox _ACASafeHarbor_1;

		private System.Windows.Forms.Label label17;

		private VbxComboBox _ACAOfferOfCoverage_1;

		private System.Windows.Forms.Label label18;

		private VbxComboBox _ACAWorkStatus_6;

		private VbxTextBox _ACAMinPlanPremium_6;

		private System.Windows.Forms.Label lblACA_ColumnHeader_June;

		private VbxComboBox _ACASafeHarbor_6;

		private VbxComboBox _ACAOfferOfCoverage_6;

		private VbxComboBox _ACAWorkStatus_5;

		private VbxTextBox _ACAMinPlanPremium_5;

		private System.Windows.Forms.Label lblACA_ColumnHeader_May;

		private VbxComboBox _ACASafeHarbor_5;

		private VbxComboBox _ACAOfferOfCoverage_5;

		private VbxComboBox _ACAWorkStatus_4;

		private VbxTextBox _ACAMinPlanPremium_4;

		private System.Windows.Forms.Label lblACA_ColumnHeader_April;

		private VbxComboBox _ACASafeHarbor_4;

		private VbxComboBox _ACAOfferOfCoverage_4;

		private VbxComboBox _ACAWorkStatus_3;

		private VbxTextBox _ACAMinPlanPremium_3;

		private System.Windows.Forms.Label lblACA_ColumnHeader_March;

		private VbxComboBox _ACASafeHarbor_3;

		private VbxComboBox _ACAOfferOfCoverage_3;

		private System.Windows.Forms.Button btnAddCoveredIndividual;

		/// <summary>
		/// The covered-individual labels are named for the twelve months, plus name, SSN,
		/// date-of-birth and relation columns.
		/// </summary>
		private System.Windows.Forms.Label lblCoveredIndividualsSectionHeader;

		private Panel pnlACACoveredIndividualsHeader;

		private System.Windows.Forms.Label lblCoveredIndividual_DOB;

		private System.Windows.Forms.Label lblCoveredIndividual_Name;

		private System.Windows.Forms.Label lblCoveredIndividual_Dec;

		private System.Windows.Forms.Label lblCoveredIndividual_Relation;

		private System.Windows.Forms.Label lblCoveredIndividual_Nov;

		private System.Windows.Forms.Label lblCoveredIndividual_SSN;

		private System.Windows.Forms.Label lblCoveredIndividual_Apr;

		private System.Windows.Forms.Label lblCoveredIndividual_Jan;

		private System.Windows.Forms.Label lblCoveredIndividual_May;

		private System.Windows.Forms.Label lblCoveredIndividual_Feb;

		private System.Windows.Forms.Label lblCoveredIndividual_Jun;

		private System.Windows.Forms.Label lblCoveredIndividual_Mar;

		private System.Windows.Forms.Label lblCoveredIndividual_Jul;

		private System.Windows.Forms.Label lblCoveredIndividual_Oct;

		private System.Windows.Forms.Label lblCoveredIndividual_Aug;

		private System.Windows.Forms.Label lblCoveredIndividual_Sep;

		private VbxComboBox _ACAWorkStatus_12;

		private VbxTextBox _ACAMinPlanPremium_12;

		private System.Windows.Forms.Label lblACA_ColumnHeader_December;

		private VbxComboBox _ACASafeHarbor_12;

		private VbxComboBox _ACAOfferOfCoverage_12;

		private VbxComboBox _ACAWorkStatus_11;

		private VbxTextBox _ACAMinPlanPremium_11;

		private System.Windows.Forms.Label lblACA_ColumnHeader_November;

		private VbxComboBox _ACASafeHarbor_11;

		private VbxComboBox _ACAOfferOfCoverage_11;

		private VbxComboBox _ACAWorkStatus_10;

		private VbxTextBox _ACAMinPlanPremium_10;

		private System.Windows.Forms.Label lblACA_ColumnHeader_October;

		private VbxComboBox _ACASafeHarbor_10;

		private VbxComboBox _ACAOfferOfCoverage_10;

		private VbxComboBox _ACAWorkStatus_9;

		private VbxTextBox _ACAMinPlanPremium_9;

		private System.Windows.Forms.Label lblACA_ColumnHeader_September;

		private VbxComboBox _ACASafeHarbor_9;

		private VbxComboBox _ACAOfferOfCoverage_9;

		private VbxComboBox _ACAWorkStatus_8;

		private VbxTextBox _ACAMinPlanPremium_8;

		private System.Windows.Forms.Label lblACA_ColumnHeader_August;

		private VbxComboBox _ACASafeHarbor_8;

		private VbxComboBox _ACAOfferOfCoverage_8;

		private VbxComboBox _ACAWorkStatus_7;

		private VbxTextBox _ACAMinPlanPremium_7;

		private System.Windows.Forms.Label lblACA_ColumnHeader_July;

		private VbxComboBox _ACASafeHarbor_7;

		private VbxComboBox _ACAOfferOfCoverage_7;

		private System.Windows.Forms.Label label19;

		/// <summary>
		/// The ACA year combo box pairs with ACAYearBeforeChanged, which is an int and so holds a
		/// year number rather than combo text.
		/// </summary>
		private VbxComboBox cmbACAYear;

		private Panel pnlACACoveredIndividuals;

		private VbxCheckBox _Check1_7;

		private VbxCheckBox _Check1_8;

		private Panel pnlW2options;

		private System.Windows.Forms.Label lblW2options;

		private VbxTextBox _Text1_85;

		private VbxTextBox _Text1_84;

		private ToolStripMenuItem Mnu_UpdateACA;

		private ToolStripMenuItem Mnu_View;

		private ToolStripMenuItem Mnu_ViewRecordHistory;

		private ToolStripMenuItem Mnu_ViewFieldHistory;

		private VbxComboBox _EmplComb_3;

		private ToolStripMenuItem Mnu_UserDefinedFields;

		private VbxPanel pnlStatusInactive;

		private VbxPanel pnlStatus;

		/// <summary>
		/// StatusBar1 is the public StatusStrip, while StatuBar1 below is a private
		/// ToolStripStatusLabel; the two names differ by one letter.
		/// </summary>
		public StatusStrip StatusBar1;

		private ToolStripStatusLabel StatuBar1;

		private VbxPanel pnlInactive;

		private VbxTextBox _Text1_86;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripMenuItem Mnu_Inactive;

		private VbxTextBox _Text1_88;

		private VbxTextBox _Text1_87;

		private VbxTextBox _Text1_92;

		private VbxTextBox _Text1_91;

		private VbxTextBox _Text1_90;

		private VbxTextBox _Text1_89;

		private VbxTextBox _Text1_95;

		private VbxTextBox _Text1_94;

		private VbxTextBox _Text1_93;

		private ToolStripMenuItem Mnu_RaiseHistory;

		private System.Windows.Forms.Button _Btn_View_6;

		private ToolStripSeparator toolStripSeparator3;

		private ToolStripMenuItem Mnu_ViewSecurity;

		private System.Windows.Forms.Button btnEditDirectDepositInfo;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripMenuItem Mnu_EditDirectDepositInfo;

		private VbxCheckBox _Check1_9;

		private TabPage _SSTab1_TabPage7;

		private Panel panel7;

		private System.Windows.Forms.Label lblStep2_TwoJobs;

		private System.Windows.Forms.Label lblStep1_FilingStatus;

		private System.Windows.Forms.Label lblStep4_ExtraWithholding;

		private System.Windows.Forms.Label lblStep4_Deductions;

		private System.Windows.Forms.Label lblStep4_OtherIncome;

		private System.Windows.Forms.Label lblStep3_TotalAmount;

		private VbxTextBox _Text1_99;

		private VbxTextBox _Text1_98;

		private VbxTextBox _Text1_97;

		private VbxTextBox _Text1_96;

		private VbxCheckBox _Check1_10;

		private VbxComboBox _EmplComb_5;

		private System.Windows.Forms.Label lblW4StepFour;

		private System.Windows.Forms.Label lblW4StepThree;

		private System.Windows.Forms.Label lblW4StepTwo;

		private System.Windows.Forms.Label lblW4StepOne;

		private System.Windows.Forms.Label lblStep2c;

		private System.Windows.Forms.Label lblStep1c;

		private System.Windows.Forms.Label lblStep4c;

		private System.Windows.Forms.Label lblStep4b;

		private System.Windows.Forms.Label lblStep4a;

		private System.Windows.Forms.Label lblStep3;

		private Panel pnlW4Image;

		private System.Windows.Forms.Label lblStep5_Date;

		private VbxTextBox _Text1_100;

		private System.Windows.Forms.Label lblW4StepFive;

		private VbxTextBox _ACAOfferOfCoverageZipCode_12;

		private VbxTextBox _ACAOfferOfCoverageZipCode_11;

		private VbxTextBox _ACAOfferOfCoverageZipCode_10;

		private VbxTextBox _ACAOfferOfCoverageZipCode_9;

		private VbxTextBox _ACAOfferOfCoverageZipCode_8;

		private VbxTextBox _ACAOfferOfCoverageZipCode_7;

		private VbxTextBox _ACAOfferOfCoverageZipCode_6;

		private VbxTextBox _ACAOfferOfCoverageZipCode_5;

		private VbxTextBox _ACAOfferOfCoverageZipCode_4;

		private VbxTextBox _ACAOfferOfCoverageZipCode_3;

		private VbxTextBox _ACAOfferOfCoverageZipCode_2;

		private VbxTextBox _ACAOfferOfCoverageZipCode_1;

		private System.Windows.Forms.Label label20;

		private System.Windows.Forms.Button _Btn_View_7;

		private ToolStripMenuItem Mnu_HiringHistory;

		public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;

		private VbxTextBox _Text1_23;

		private VbxCheckBox _Check1_11;

		private VbxTextBox _Text1_101;

		/// <summary>
		/// This is a second ToolStripStatusLabel, separate from StatuBar1.
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;

		private VbxComboBox _EmplComb_4;

		private ToolStripMenuItem Mnu_StateSickHoursSummary;

		private System.Windows.Forms.Button _Btn_View_8;

		private System.Windows.Forms.Label label22;

		private VbxCheckBox _Check1_12;
		private System.Windows.Forms.Label label23;

		/// <summary>
		/// This imports the Win32 mouse_event function from user32.dll, which injects mouse input
		/// at the current cursor position. dx and dy carry movement only when a move flag is set,
		/// and cButtons carries wheel data; the constants above supply dwFlags.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
	}
}
