/*
 * Holds the state of a service invoice entry form, its designer control references, a Win32
 * mouse_event import, and a save-time check for a deposit entered on the invoice.
 * CanSaveDepositOrCredit reads the deposit from Text1[41] and rejects negative amounts. For a
 * positive deposit it rejects a zero posting period and checks that the invoice type in
 * ServInvComb[0] names an existing, active cash ledger account. It then opens the deposit
 * transaction dialog and reads the outcome from the shared GlobalConstants.DlgRtn, which it clears
 * before and after use. When _serviceInvoiceToVoid holds a record, the save also depends on
 * IsVoidableRecord.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.MasterBuilder.CodePort;
using PelraRo.Logging;
using PelraRo.Bulletin;
using PelraRo.DataUtility.CommonDataMgmt;
using PelraRo.Orm.Configurations;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.VELNENIXCommon;
using ZalriRix.MasterBuilder.CodePort.ErrorNumbers;
using ZalriRix.RefreshManager;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    internal partial class Frm11_2
        : VbxForm
    {
        #region OLD_PORTED_CODE
        /// <summary>
        /// These fields have no initialiser, so each numeric one starts at zero until other code in
        /// the class assigns it.
        /// </summary>
        int LstFcs;
        decimal PrvRcd;
        int LstSts;
        decimal LstLoc;
        int VfyComp;
        decimal SrvCon;
        decimal ClnDsc;
        int ClnBas;
        decimal SrvCde;
        decimal SrvDsc;
        decimal SrvTax;
        decimal SrvDpt;
        decimal SrvCsh;
        decimal SrvNtx;
        decimal SrvInvExp;
        decimal SrvCsTyp;
        int LckEdt; // Option Flag for being able to edit[flag]
        int FrmVoid; //Void Flag for current record[flag]
        int FrmSave; //Save or cancel record as it is needed
        int FrmPrd; //Saved Period/Year used as a default
        decimal LabrRate; //saved labor rate for use in labor calcs
        /// <summary>
        /// Each of these six arrays is fixed at 50 entries, so valid indexes run from 0 to 49; an
        /// index of 50 or more throws IndexOutOfRangeException instead of growing the array.
        /// </summary>
        decimal[] MatPrice = new decimal[50]; //Place holder for partc unit price
        decimal[] MatFactr = new decimal[50]; //Traking the factor used [for eFinancial uplifting]
        decimal[] MatQuant = new decimal[50]; //Tracking the quantity
        string[] ExcPrice = new string[50]; //Place holder for partc unit price
        string[] ExcFactr = new string[50]; //Traking the factor used [for eFinancial uplifting]
        string[] ExcQuant = new string[50]; //Tracking the quantity
        Boolean TextPop;
        int mintLstStat;
        bool focusOnImportantNotes = false;
        // Only require the state if the "Locations" screen has been visited
        bool isZipCodeRequired = false;
        /// <summary>
        /// These rates and exemption flags are public, so code outside this class can read or set
        /// them; the rates start at zero and the flags at false.
        /// </summary>
        public decimal gstRate;
        public decimal pstRate;
        public decimal hstRate;
        public bool isClientGSTHSTExempt = false;
        public bool isClientPSTExempt = false;
        public bool isPstCompounded = false;
        private bool allowCanadaSalesTaxEntry = false;
        /// <summary>
        /// Kept separate from the controls, so later code can compare against the tax district and
        /// client values that were in place when the existing record was entered.
        /// </summary>
        private decimal taxDistrictExistingRecordAtEnter;
        private decimal clientExistingRecordAtEnter;
        private bool postMultipleToCurrentPeriod;

        /// <summary>
        /// This will contain the last record number created
        /// </summary>
        private decimal lastNewRecordNumber = 0;

        /// <summary>
        /// This bool will determine when a new record is being displayed for the first time
        /// </summary>
        private bool blnDisplayingRcdNewRcd = false;

        public decimal pcurLastClient = 0;
        public bool pblnCreatedFromTakeoff;

        /// <summary>
        /// this will allow us to close the screen in cases where we
        /// do not block it during a save
        /// </summary>
        bool mblnCloseOnSave = false;

        /// <summary>
        /// This is the record being saved, so if a different record
        /// gets loaded/changed in the middle of a save, some logic
        /// is not executed
        /// </summary>
        public decimal pcurSavedRecordNumber;

        /// <summary>
        /// This flag will store whether current user has delete rights on the form
        /// If not, disable the Trash Can on the mbToolbar and menu item.
        /// </summary>
        private bool mblnHasFormDeleteRights;

        /// <summary>
        /// Reference held across calls; the constructor, not shown here, does not initialise it, so
        /// it stays null until assigned.
        /// </summary>
        DispatchBoard mDispatchBoard;

        /// <summary>
        /// When adjusting the PriorityCodeChooser, set this to true, so a confirmation screen is not displayed, and Priorities are not updated.
        /// </summary>
        private bool ignorePriorityChange = false;

        /// <summary>
        /// CanSaveDepositOrCredit reads this field. When it is non-null and its RecordNumber is
        /// above zero, a save can still be refused by IsVoidableRecord, on both the
        /// positive-deposit and zero-deposit paths.
        /// </summary>
        private ServiceInvoice _serviceInvoiceToVoid;
        private ServiceInvoice _serviceInvoiceDisplayed;
        #endregion

        private bool _userCanEditPostedRecord = false;

        #region Dapper notification to Unlock
        private bool _isMessagingToUnlock;
        #endregion
        #region Foreign Key Controls Logic

        /// <summary>
        /// These start at -1, which differs from the period value 0 that GetPeriodAndYearFromButton
        /// returns for a prior-year posting in CanSaveDepositOrCredit, so 0 is never mistaken for
        /// the initial state.
        /// </summary>
        private int _lastPeriodSet = -1;
        private int _lastPostingYearSet = -1;

        #endregion

        // user can organize the grid to their own liking
        private bool sortedEditableGridWithLineNum = false;

        /// <summary>
        /// Confirms OnLoad event ran successfully before doing anything in Form_Activate.  Reset with every display of screen.
        /// </summary>
        private bool OnLoadRan = false;

        // This is used to set whether the control event handlers are doing actions for a record being retrieved, or a user action from the form.
        private bool isDisplayingRecord = false;

        #region DllImport for mouse_event
        /// <summary>
        /// P/Invoke into the user32 mouse_event function with the StdCall convention, which
        /// synthesises mouse input at the operating-system level rather than raising a .NET event
        /// on one control.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        /// <summary>
        /// Standard Win32 dwFlags bits for mouse_event; a press and a release are separate calls,
        /// so a full left click needs LEFTDOWN followed by LEFTUP.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;

        /// <summary>
        /// Standard Windows message identifiers, useful when filtering messages by their Msg value,
        /// for example in WndProc.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x0210;
        private const int WM_LBUTTONDOWN = 0x0201;
        #endregion

        /// <summary>
        /// This will be set to true during a new record after a control is validated via the existing record, in the event the user decides to cancel the new record. We allow the existing record to be entered again, so we must skip logic that clears out the data.
        /// </summary>
        private bool skipBtnCmd = false;

        /// <summary>
        /// Static, so these are shared by every instance of Frm11_2 rather than held per window.
        /// </summary>
        private static Frm11_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        #region Designer controls
        /// <summary>
        /// Designer container; components added to it are disposed together with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripMenuItem Mnu_WorkNotes;
        public ToolStripMenuItem Mnu_Image;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Period;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripSeparator Mnu_EditSep5;
        public ToolStripMenuItem Mnu_DeleteRec;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Dispatch;
        public ToolStripMenuItem Mnu_Calculate;
        public ToolStripSeparator Mnu_OptSep;
        public ToolStripMenuItem Mnu_TaxDetail;
        public ToolStripMenuItem Mnu_GoTrans;
        public ToolStripSeparator Mnu_Sep6;
        public ToolStripMenuItem Mnu_ExptCopy;
        public ToolStripMenuItem mnu_Pickdates;
        public ToolStripSeparator Mnu_OptSep5;
        public ToolStripMenuItem Mnu_NewWkOrd;
        public ToolStripMenuItem Mnu_PurchOrd;
        public ToolStripSeparator Mnu_OptSep4;
        public ToolStripMenuItem Mnu_HideAssembly;
        public ToolStripMenuItem Mnu_HideLaborParts;
        public ToolStripSeparator Mnu_Sep7;
        public ToolStripMenuItem Mnu_VerifyStock;
        public ToolStripMenuItem Mnu_ManufactDetails;
        public ToolStripMenuItem Mnu_Prt_Nte;
        public ToolStripMenuItem Mnu_Asm_Nte;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_PstRec;
        public ToolStripMenuItem Mnu_PostMult;
        public ToolStripSeparator Mnu_PostSep;
        public ToolStripMenuItem Mnu_ServRout;
        public ToolStripMenuItem Mnu_ServContr;
        public ToolStripMenuItem Mnu_Post;
        public ToolStripMenuItem Mnu_WrkOrder;
        public ToolStripMenuItem Mnu_PayHist;
        public ToolStripSeparator Mnu_ViewSep;
        public ToolStripMenuItem Mnu_ClientContracts;
        public ToolStripMenuItem Mnu_EquipCln;
        public ToolStripMenuItem Mnu_EquipLoc;
        public ToolStripSeparator Mnu_ViewSep2;
        public ToolStripSeparator Mnu_ViewSep3;
        public ToolStripMenuItem Mnu_ClientInv;
        public ToolStripMenuItem Mnu_Quotes;
        public ToolStripMenuItem Mnu_WorkOrder;
        public ToolStripMenuItem Mnu_ServRoutes;
        public ToolStripMenuItem Mnu_ServContracts;
        public ToolStripMenuItem Mnu_ViewPO;
        public ToolStripMenuItem Mnu_View;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_79;
        private VbxTextBox _Text1_78;
        public VbxCheckBox Check1;
        private VbxTextBox _Text1_42;
        private VbxPictureBox _Btn_Find_0;
        private Button _Cmb_Lst_0;
        private VbxTextBox _Text1_57;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_31;
        private VbxTextBox _Text1_27;
        private VbxTextBox _Text1_32;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_19;
        private Label _Label1_3;
        private Label _Label1_13;
        private Label _Label1_10;
        private Label _Label1_5;
        private Label _Label1_1;
        private Label _Label1_0;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_56;
        private VbxTextBox _Text1_48;
        private VbxTextBox _Text1_75;
        private VbxTextBox _Text1_15;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_40;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_34;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_58;
        public VbxPanel Picture1;
        private VbxTextBox _Text1_55;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_30;
        public GroupBox Frame2;
        public VbxTextBox Text2;
        private Button _Btn_Gtx_1;
        private TabPage tabPage0;
        private VbxTextBox _Text1_46;
        private VbxTextBox _Text1_54;
        private VbxTextBox _Text1_59;
        private VbxTextBox _Text1_60;
        private VbxTextBox _Text1_39;
        private VbxTextBox _Text1_41;
        private VbxTextBox _Text1_43;
        private VbxTextBox _Text1_44;
        private VbxTextBox _Text1_45;
        private VbxTextBox _Text1_99;
        private VbxTextBox _Text1_49;
        private VbxTextBox _Text1_50;
        private VbxTextBox _Text1_51;
        private VbxTextBox _Text1_52;
        private VbxTextBox _Text1_53;
        private VbxTextBox _Text1_77;
        private VbxTextBox _Text1_76;
        private VbxTextBox _Text1_74;
        private VbxComboBox _ServInvComb_3;
        private Button _Cmb_Lst_3;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_36;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_37;
        private VbxTextBox _Text1_38;
        private VbxTextBox _Text1_16;
        private VbxComboBox _ServInvComb_5;
        public VbxPanel Picture3;
        public VbxTextBox Text3;
        private Button _Btn_Gtx_2;
        private VbxTextBox _Text1_84;
        private VbxTextBox _Text1_80;
        public VbxCheckBox chkOverride_NonTax;
        public VbxCheckBox chkOverride_Taxable;
        private VbxTextBox _Text1_83;
        private VbxTextBox _Text1_81;
        private VbxTextBox _Text1_85;
        private VbxTextBox _Text1_82;
        private VbxTextBox _Text1_88;
        private VbxTextBox _Text1_87;
        private VbxTextBox _Text1_90;
        private VbxTextBox _Text1_92;
        private VbxTextBox _Text1_89;
        private VbxTextBox _Text1_86;
        public VbxPictureBox img_LockIcon;
        private Label _Label1_29;
        private Label _Label1_4;
        private Label _Label1_2;
        private Label _Label1_6;
        private Label _Label1_11;
        private Label _Label1_14;
        private Label _Label1_26;
        private Label _Label1_33;
        private TabPage tabPage2;
        private VbxTextBox _Text1_73;
        private VbxTextBox _Text1_65;
        private VbxTextBox _Text1_62;
        private VbxTextBox _Text1_72;
        private VbxTextBox _Text1_71;
        private VbxTextBox _Text1_70;
        private VbxTextBox _Text1_69;
        private VbxTextBox _Text1_68;
        private VbxTextBox _Text1_67;
        private VbxTextBox _Text1_66;
        private VbxTextBox _Text1_64;
        private VbxTextBox _Text1_63;
        private VbxTextBox _Text1_61;
        private VbxTextBox _Text1_35;
        public VbxPanel Picture2;
        private TabPage tabPage4;
        private VbxComboBox _ServInvComb_1;
        private VbxComboBox _ServInvComb_0;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_4;
        private Button _Btn_Sht_0;
        private Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private Label _Label1_12;
        private ToolStripMenuItem Mnu_Attachments;
        private Button btnPriority;
        private VbxTextBox _Text1_93;
        private Label lblEditLink;
        private ToolStripMenuItem Mnu_ViewRelatedRecords;
        public ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private TabPage tabPage1;
        private Panel panel1;
        private TabPage tabPage3;
        private Panel panel2;
        private Panel Frame_Total;
        private Panel pnlMarkupsOverides;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem Mnu_PostingOptions;
        private ToolStripSeparator postingOptionsSeperator;
        private Panel Frame_Total_Canada;
        public VbxTextBox _Text1_112;
        public VbxTextBox _Text1_115;
        public VbxTextBox _Text1_100;
        public VbxTextBox _Text1_103;
        public VbxTextBox _Text1_101;
        public Label lblEditLinkCanada;
        public VbxTextBox _Text1_106;
        public VbxTextBox _Text1_102;
        public VbxTextBox _Text1_107;
        public VbxTextBox _Text1_105;
        public VbxTextBox _Text1_117;
        public VbxTextBox _Text1_110;
        public VbxTextBox _Text1_111;
        public VbxTextBox _Text1_119;
        public VbxTextBox _Text1_108;
        public VbxTextBox _Text1_114;
        public VbxTextBox _Text1_118;
        public VbxTextBox _Text1_116;
        public VbxTextBox _Text1_113;
        public VbxTextBox _Text1_109;
        public VbxTextBox _Text1_104;
        private ToolStripMenuItem Mnu_OverrideSalesTaxRates;
        private VbxTextBox _Text1_120;
        private VbxTextBox _Text1_121;
        private VbxTextBox _Text1_122;
        private VbxTextBox _Text1_123;
        private VbxTextBox _Text1_95;
        private VbxTextBox _Text1_47;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_RemoveInvoices;
        private ToolStripMenuItem Mnu_OverrideSalesTaxAmount;
        public VbxCheckBox chkOverrideTax;
        public ToolStripMenuItem Mnu_ViewRecordHistory;
        public ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem Mnu_CreateLocationsUseQuickAdd;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripMenuItem Mnu_ViewClientAlert;
        private AlertNotes AlertNotes;
        private ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;
        private ToolStripMenuItem Mnu_ViewEmailHistory;
        #endregion

        /// <summary>
        /// Returns true if the deposit amount is zero, or the transaction is created
        /// </summary>
        private bool CanSaveDepositOrCredit(NorveTor.SQL.Connection connection, out string transactionNumber)
        {
            // Start empty or zero, so a path that never assigns them, such as a zero deposit,
            // leaves these defaults in place.
            string accountName = String.Empty;
            string cashBankRecnum = String.Empty;
            decimal depositAmount = 0;
            int period = 0;
            int year = 0;

            // An out parameter must be assigned before any return, so this runs first. Every early
            // false return, including a cancelled dialog, hands the caller an empty transaction
            // number.
            transactionNumber = String.Empty;

            // The deposit is read only when the field's background equals SystemColors.Window.
            // With any other background, depositAmount stays 0 and control falls through to the
            // else branch as if no deposit were entered. For example, "150.00" shown on another
            // colour skips the whole deposit dialog.
            if (Text1[41].BackColor.Equals(System.Drawing.SystemColors.Window))
            {
                // The text is converted to a decimal here, and the sign checks below work on that
                // converted value.
                depositAmount = MBString.Str_Num_Val(Text1[41].Text);
            }

            // Only a positive amount needs a ledger transaction. Zero and negative amounts both go
            // to the else branch, where zero is allowed and a negative amount is refused.
            if (depositAmount > 0)
            {
                // If the invoice is being posted to prior year then no transaction will be saved
                this.mbToolBar1.GetPeriodAndYearFromButton(out period, out year);

                // Period 0 from the toolbar button ends the save. The user is told deposits cannot
                // go to a prior year, and focus is moved back to the deposit field so it can be
                // cleared.
                if (period == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save. 'Deposit' amounts cannot be posted to prior year.");
                    FormManager.Frm_Set_Fcs(Text1[41]);
                    return false;
                }

                // The invoice type record number is taken from the text of ServInvComb[0],
                // converted the same way as the deposit amount.
                decimal invoiceType = MBString.Str_Num_Val(ServInvComb[0].Text);

                // The type must exist in srvtyp by recnum before its cash account is looked up.
                // The message appends the combo's text directly to the fixed wording.
                if (!MiddleMan.RecordExists(connection, "srvtyp", invoiceType.ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Missing invoice type" + ServInvComb[0].Text, 64);
                    return false;
                }

                Get_Typ_Dft(0);

                // The cash account number is read as text from the srvtyp cshact field, and an
                // empty result is treated as no account configured on the invoice type.
                cashBankRecnum = MiddleMan.GetField(connection, "srvtyp", "cshact", invoiceType.ToString(), "recnum");

                if (cashBankRecnum.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Problem: Missing ledger account on invoice type.\n\nSolution: Enter accounts on invoice type screen from invoice type detail button!");
                    return false;
                }

                // Looking up the account's short name doubles as an existence check: an empty name
                // means the recnum stored on the invoice type matches no lgract row, and focus
                // goes to the invoice type combo.
                accountName = MiddleMan.GetField(connection, "lgract", "shtnme", cashBankRecnum, "recnum");

                if (accountName.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save. Cash Account specified in Invoice Type is not found.");
                    FormManager.Frm_Set_Fcs(ServInvComb[0]);
                    return false;
                }

                // An account that exists but is inactive is also refused, again with focus on the
                // invoice type combo, because that is where the account is chosen.
                if (MiddleMan.RecordIsInactive(connection, "lgract", cashBankRecnum.ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to save. The Cash Account specified in Invoice Type is inactive.");
                    FormManager.Frm_Set_Fcs(ServInvComb[0]);
                    return false;
                }
                // DlgRtn is shared by other dialogs, so it is cleared first. Otherwise a value
                // left by an earlier dialog could be read as this dialog's result.
                GlobalConstants.DlgRtn = "";
                // The outcome is read from GlobalConstants.DlgRtn as soon as this call returns, so
                // the check below depends on the deposit dialog having set it by then.
                FormManager.Frm_Shw_Frm(DepositTransaction.DefInstance, 1);
                // Both "-1" and an empty string count as cancellation, and the method returns
                // false with transactionNumber still empty.
                if (GlobalConstants.DlgRtn == "-1" || GlobalConstants.DlgRtn == String.Empty)
                {
                    // The user CANCELLED the form from within.
                    return false;
                }
                else
                {
                    //transaction was saved; record saved number for void
                    transactionNumber = GlobalConstants.DlgRtn;
                    // Cleared once its value is copied, so the next reader of DlgRtn does not pick
                    // up this transaction number.
                    GlobalConstants.DlgRtn = "";
                    // If the void check fails here, the method returns false even though the
                    // dialog reported a saved transaction. The caller then receives a non-empty
                    // transactionNumber together with false.
                    if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber>0 && !IsVoidableRecord())
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Negative amounts are refused with focus on the deposit field. Zero passes this
                // check, as does any amount ignored because of the field's background colour.
                if (depositAmount < 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save. Negative 'Deposit' amounts not allowed.");
                    FormManager.Frm_Set_Fcs(Text1[41]);
                    return false;
                }

                // With no deposit transaction to create, the only remaining condition is the void
                // check on _serviceInvoiceToVoid, the same one used after a saved transaction.
                if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0 && !IsVoidableRecord())
                    {
                        return false;
                    }
            }
            // Reached with transactionNumber empty when the deposit is zero or was not read. For a
            // positive deposit such as 250.00, it is reached only after every account check passes
            // and the dialog returns a value other than "-1" or empty, which is then held in
            // transactionNumber.
            return true;
        }

    }
}
