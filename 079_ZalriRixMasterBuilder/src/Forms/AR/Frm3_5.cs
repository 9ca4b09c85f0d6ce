/*
 * Declares the state and the control fields for one partial piece of a Windows Forms form built on
 * VbxForm. The fields include a menu strip, a toolbar, a tab control, a grid, many numbered text
 * boxes, check boxes and buttons. Alongside them sit private counters and flags for the form's own
 * state. The file also declares constants for Win32 mouse flags and window messages, a static
 * instance slot, and a P/Invoke entry to user32's mouse_event, so the form can raise mouse input
 * at the operating-system level.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_5 : VbxForm
    {
        /// <summary>
        /// These instance fields hold per-form state. Until something assigns them, the ints read
        /// as 0, the decimals as 0m and the bools as false, so any code that reads them early sees
        /// those defaults rather than an error.
        /// </summary>
        int OnlFrm;
        int LstFcs;
        int Changes;
        /// <summary>
        /// Decimal keeps exact base-10 values, so rates and record values such as 0.1m + 0.2m sum
        /// to exactly 0.3m, where double would drift slightly.
        /// </summary>
        decimal PrvRcd;
        int SavBtn;
        int SavSuc;
        decimal FinRte;
        decimal DiscRte;
        int FrmSave;
        int OrgWIP;
        /// <summary>
        /// This is a public field rather than a property, so code outside the class can set it
        /// directly, and no event or check runs when it changes.
        /// </summary>
        public bool mblnTakeoffLaunch;
        bool mblnHasFormDeleteRights;
        bool TextPop;
        private bool focusOnImportantNotes;
        private bool sortedEditableGridWithLineNum;
        private int widthForAllButtons;
        private bool hasServiceModule;
        private int buttonSpacing;
        private bool isInitializingComponent;
        private bool isDisplayingRecord;

        /// <summary>
        /// Each flag is a single bit for the dwFlags argument of mouse_event, so flags combine with
        /// bitwise OR. For example, 0x2 | 0x4 = 0x6 sends a left press followed by a release, one
        /// full left click, at the current cursor position when dx and dy are 0.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x2;
        private const int MOUSEEVENTF_LEFTUP = 0x4;
        /// <summary>
        /// The right-button pair works the same way: 0x8 | 0x10 = 0x18 produces a complete right
        /// click in a single call.
        /// </summary>
        private const int MOUSEEVENTF_RIGHTDOWN = 0x8;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;

        /// <summary>
        /// Windows sends WM_PARENTNOTIFY to a parent window when a child window is created or
        /// destroyed, or when a mouse button is pressed over a child. For a press, the low word of
        /// wParam carries the button message.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x210;
        /// <summary>
        /// This is the value that low word holds for a left-button press, so a window procedure can
        /// match a left click on a child control by comparing LOWORD(wParam) against 0x0201 inside
        /// a WM_PARENTNOTIFY message.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;

        private bool skipBtnCmd;
        /// <summary>
        /// As a static field, it holds one reference for the whole process, shared by every Frm3_5
        /// instance. Whatever form it points to stays reachable until the field is reassigned or
        /// cleared.
        /// </summary>
        static Frm3_5 m_vb6FormDefInstance;
        /// <summary>
        /// Also static and shared across instances, this flag starts as false for the process.
        /// </summary>
        static bool m_InitializingDefInstance;

        //Required by the Windows Form Designer
        private IContainer components;
        /// <summary>
        /// Public control fields can be reached and changed from other classes, while the private
        /// ones below can be touched only inside this form's own code.
        /// </summary>
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Recall;
        public ToolStripSeparator Mnu_FileSep2;
        public ToolStripMenuItem Mnu_Find;
        public ToolStripMenuItem Mnu_Count;
        public ToolStripSeparator Mnu_FileSep4;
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
        public ToolStripMenuItem Mnu_Budget;
        public ToolStripMenuItem Mnu_Proposal;
        public ToolStripMenuItem Mnu_Changes;
        public ToolStripMenuItem Mnu_Invoices;
        public ToolStripMenuItem Mnu_Payments;
        public ToolStripMenuItem Mnu_Recap;
        public ToolStripMenuItem Mnu_Phases;
        public ToolStripMenuItem Mnu_BidItems;
        public ToolStripMenuItem Mnu_Waivers;
        public ToolStripMenuItem Mnu_Prelein;
        public ToolStripSeparator Mnu_Sep2;
        public ToolStripMenuItem Mnu_Paygroups;
        public ToolStripMenuItem Mnu_TaxableCstTyp;
        public ToolStripSeparator Mnu_OptSep2;
        public ToolStripMenuItem Mnu_ClientBalance;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_RecalcReten;
        public ToolStripSeparator Mnu_Sep;
        public ToolStripMenuItem Mnu_ReleaseReten;
        public ToolStripSeparator Mnu_Sep3;
        public ToolStripMenuItem Mnu_Complete;
        public ToolStripMenuItem Mnu_Closed;
        public ToolStripMenuItem Mnu_Udate;
        public ToolStripMenuItem Mnu_Context;
        /// <summary>
        /// Unlike the public Mnu_PopUp beside it, this item is private, so outside classes cannot
        /// reach it directly.
        /// </summary>
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public ToolStripMenuItem Mnu_Help;
        public MenuStrip MainMenu1;
        /// <summary>
        /// Fields with numeric suffixes are separate, unrelated variables as far as C# is
        /// concerned. The number is only part of each name, so any code that picks a control by
        /// number must map that number to the right field itself.
        /// </summary>
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_51;
        private VbxTextBox _Text1_50;
        private VbxTextBox _Text1_49;
        private VbxTextBox _Text1_40;
        private VbxTextBox _Text1_48;
        private VbxTextBox _Text1_47;
        private VbxTextBox _Text1_46;
        private VbxTextBox _Text1_45;
        private VbxTextBox _Text1_44;
        private VbxTextBox _Text1_43;
        private VbxTextBox _Text1_42;
        private VbxTextBox _Text1_41;
        private Button _Cmb_Lst_1;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_15;
        private VbxTextBox _Text1_39;
        private Button _Btn_View_5;
        private Button _Btn_View_4;
        private Button _Btn_View_7;
        private Button _Btn_View_6;
        private Button _Btn_View_3;
        private Button _Btn_View_9;
        private Button _Btn_View_2;
        private Button _Btn_View_1;
        private Button _Btn_View_8;
        private VbxPanel _Frame1_0;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_25;
        private VbxComboBox _Job_Cmb_2;
        private VbxComboBox _Job_Cmb_1;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_12;

        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_7;
        private Button _Btn_Wnd_0;
        private Button _Btn_Sht_0;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_38;
        private VbxTextBox _Text1_37;
        private VbxTextBox _Text1_36;
        private VbxTextBox _Text1_35;
        private VbxTextBox _Text1_34;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_32;
        private VbxTextBox _Text1_31;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Text1_61;
        private VbxTextBox _Text1_58;
        private VbxTextBox _Text1_57;
        private VbxTextBox _Text1_56;
        private VbxTextBox _Text1_55;
        private VbxTextBox _Text1_54;
        private VbxTextBox _Text1_53;
        private VbxTextBox _Text1_59;
        private VbxTextBox _Text1_60;
        private VbxTextBox _Text1_52;
        private VbxTextBox _Text1_19;

        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_18;
        private VbxCheckBox _Check1_2;
        private VbxCheckBox _Check1_1;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_27;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_22;
        private ToolStripMenuItem Mnu_Attachments;
        private ToolStripMenuItem Mnu_PurchaseOrders;
        private ToolStripMenuItem Mnu_Subcontracts;
        public VbxTextBox Text2;
        /// <summary>
        /// The grid is public, so other classes can read or modify its contents directly.
        /// </summary>
        public MBGrid Grid1;
        private Button _Btn_Gtx_1;
        private VbxTextBox _Text1_62;
        private ToolStrip toolStrip1;
        private VbxTextBox _Text1_63;

        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;

        private MBTabControl SSTab1;
        private TabPage tabPage1;
        private Panel panel1;
        private TabPage tabPage2;
        private Panel panel2;
        private TabPage tabPage3;
        private Panel panel3;
        private GroupBox grpSalesInfo;
        private GroupBox grpProjectDates;
        public VbxCheckBox _Check1_3;
        public VbxCheckBox _Check1_4;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_RemoveJobs;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private Button _Btn_View_11;
        private Button _Btn_View_10;
        private ToolStripMenuItem Mnu_APInvoices;
        private Panel pnlLeftRight;
        private Button btnLeft;
        private Button btnRight;
        private Button _Btn_View_12;
        private ToolStripMenuItem Mnu_ServiceInvoices;
        private ToolStripMenuItem Mnu_Inactive;
        private VbxPanel pnlStatusInactive;
        private VbxPanel pnlStatus;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private VbxPanel pnlInactive;
        private VbxTextBox _Text1_64;
        private ToolStripSeparator toolStripSeparator3;
        private VbxCheckBox _Check1_5;
        private VbxTextBox _Text1_65;
        private ToolStripMenuItem Mnu_VendorCertificates;
        private VbxCheckBox _Check1_6;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private VbxTextBox _Text1_66;

        public AlertNotes ImportantNotes;
        private Button btnImportClientContacts;
        private TabPage tabPage4;
        private Panel panel4;
        private VbxCheckBox _Check1_7;
        private VbxTextBox _Text1_74;

        private VbxTextBox _Text1_70;
        private VbxTextBox _Text1_73;
        private VbxTextBox _Text1_72;
        private VbxTextBox _Text1_71;
        private VbxTextBox _Text1_69;
        private VbxTextBox _Text1_67;
        private VbxTextBox _Text1_68;
        private VbxTextBox _Text1_81;

        private VbxTextBox _Text1_80;
        private VbxTextBox _Text1_79;
        private VbxTextBox _Text1_78;
        private VbxTextBox _Text1_77;
        private VbxTextBox _Text1_76;
        private VbxTextBox _Text1_75;
        private VbxTextBox _Text1_82;
        private VbxTextBox _Text1_89;
        private VbxTextBox _Text1_88;
        private VbxTextBox _Text1_87;
        private VbxTextBox _Text1_86;
        private VbxTextBox _Text1_85;
        private VbxTextBox _Text1_83;
        private VbxTextBox _Text1_90;
        private VbxTextBox _Text1_84;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem Mnu_ViewStatementEmailHistory;
        private Button _Cmb_Lst_2;

        /// <summary>
        /// StdCall matches the calling convention of user32 exports. CharSet has no effect here
        /// because no string is passed. The int constants above are compile-time values within uint
        /// range, so they and their OR combinations convert to the uint parameters implicitly.
        /// Without MOUSEEVENTF_ABSOLUTE in dwFlags, dx and dy are relative motion, so passing 0 for
        /// both leaves the cursor where it is.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);
    }
}
