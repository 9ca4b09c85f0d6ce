/*
 * Holds the state and part of the behaviour of a receivable invoice entry form: per-record fields,
 * warning counters, tax and holdback rates, and references to the invoice being shown or voided.
 * New_Rcd is the reset path. It asks FormManager.Frm_Ext_Msg what to do with unsaved changes and
 * may save first or stop. It then resets the grid layout and clears fields, drop-downs, sub-forms,
 * history and custom fields. It sets the posting period from the date field or the company
 * default, reloads job defaults when a job list form is open, and zeroes the change counters last.
 * Clc_Grd recomputes one grid row's amount and, on the Canadian edition, that row's holdback and
 * sales tax.
 */
using ZalriRix.BusinessObjects;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Windows.Forms;
using Sage.BankingCloud.Common;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.BusinessObjects.AR;
using ZalriRix.BusinessService.Services.AR.AROutstandingReceivables;
using ZalriRix.BusinessService;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.AR.POContractBreakdowns;
using ZalriRix.BusinessService.DataProvider;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.AR.JobHistory;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.AR.ARPaymentPosting;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.GLCodes;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.IncomeExpenses;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.JobMasters;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.Jobs;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.Parts;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.ProjectManagers;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.Projects;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.General.StockNumbers;
using ServiceModelEx;
using ZalriRix.InProductMessaging.MessagingResources;
using ZalriRix.InProductMessaging;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.AR.ReceivableInvoice;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessService.Workflows.BusinessLogicWorkflows.Common.SalesTax;
using System.Windows.Input;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using MouseButton = System.Windows.Input.MouseButton;
using System.IO;
using ZalriRix.DataAccess;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_2 : VbxForm
    {
        #region Private Variables

        private int LstFcs;
        /// <summary>
        /// Change counter for the form; passed by reference to FormManager.Frm_Clr_Frm while
        /// clearing, and New_Rcd sets it back to 0 only after all clearing and default loading have
        /// finished.
        /// </summary>
        private int Changes;
        private decimal PrvRcd;
        /// <summary>
        /// Together with InvMsg and CstMsg, zeroed by New_Rcd so each new record starts with no
        /// warning state carried over.
        /// </summary>
        private int StsMsg;
        private int InvMsg;
        private int CstMsg;
        /// <summary>
        /// Reset to 0 by New_Rcd along with the billing basis and cancelled discount below.
        /// </summary>
        private decimal RefRcd;
        private int BilBas;
        private decimal ClnDsc;
        private int FrmVoid = 0;

        private int FrmSave = 0;
        private int FrmPrd = 0;
        private bool TextPop = false;
        /// <summary>
        /// Set back to false by New_Rcd so the posting date warning can appear again for the next
        /// record.
        /// </summary>
        private bool modblnPostingDateWarningDisplayed;
        /// <summary>
        /// When this holds a record with a RecordNumber above 0, New_Rcd first puts the toolbar
        /// posting period back to _lastPeriodSet and _lastPostingYearSet, and only then sets this
        /// reference to null.
        /// </summary>
        private ReceivableInvoice _receivableInvoiceToVoid;
        /// <summary>
        /// Cleared to null by New_Rcd, together with the record to void and the posted-record edit
        /// permission.
        /// </summary>
        private ReceivableInvoice _receivableInvoiceDisplayed;
        private bool _userCanEditPostedRecord;
        private bool _isMessagingToUnlock;
        #endregion Private Variables

        #region Public Variables


        public decimal holdbackRate;
        /// <summary>
        /// The GST, PST and HST rates and the exemption and compounding flags are zeroed or set to
        /// false by New_Rcd after Get_Job_Defaults has run.
        /// </summary>
        public decimal gstRate;
        public decimal pstRate;
        public decimal hstRate;
        public bool isJobGSTHSTExempt;
        public bool isJobPSTExempt;
        public bool isPstCompounded;

        /// <summary>
        /// Both holdback flags are reset to false by New_Rcd for every new record.
        /// </summary>
        private bool blnHoldbackManuallyEntered;
        private bool blnPostedInvoiceBeingEditedHasNoHoldback;

        /// <summary>
        /// Remembered period and year that New_Rcd restores on the toolbar when a record to void
        /// was loaded.
        /// </summary>
        private int _lastPeriodSet;
        private int _lastPostingYearSet;

        /// <summary>
        /// New_Rcd sets this to false on the Canadian edition at the same time as it disables both
        /// sales tax override menu items.
        /// </summary>
        private bool allowCanadaSalesTaxEntry;
        private bool focusOnImportantNotes; //MB-10125 used to focus on message box

        /// <summary>
        /// Set back to 0 by New_Rcd along with the field history state.
        /// </summary>
        private decimal lastNewRecordNumber;
        private bool OnLoadRan;
        private bool isInitializingComponent;
        private bool isDisplayingRecord;

        private static Frm3_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        #endregion Public Variables

        #region Form Controls

        private System.ComponentModel.IContainer components;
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
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripMenuItem Mnu_Image;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Period;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Calculate;
        public ToolStripSeparator Mnu_OptSep;
        public ToolStripMenuItem Mnu_PayHistory;
        public ToolStripMenuItem Mnu_ContractSummry;
        public ToolStripMenuItem Mnu_TaxDtl;
        public ToolStripMenuItem Mnu_GoTrans;
        public ToolStripSeparator Mnu_OptSep3;
        public ToolStripMenuItem Mnu_TMCosts;
        public ToolStripSeparator Mnu_OptSep2;
        public ToolStripMenuItem Mnu_ManfactDetails;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_JobCost;
        public ToolStripMenuItem Mnu_Equipment;
        public ToolStripMenuItem Mnu_Costs;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        public VbxTextBox Text2;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public MBGrid Grid1;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_6;
        private VbxCheckBox _Check1_3;
        private VbxComboBox _ConTyp_0;
        private VbxComboBox _ConTyp_1;
        private VbxTextBox _Text1_33;
        private System.Windows.Forms.Button _Btn_View_4;
        private System.Windows.Forms.Button _Btn_View_3;
        private System.Windows.Forms.Button _Btn_View_2;
        private System.Windows.Forms.Button _Btn_View_1;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_31;
        private VbxTextBox _Text1_30;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_27;
        private VbxTextBox _Text1_32;
        private VbxTextBox _Text1_24;
        private VbxTextBox _Text1_35;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_22;
        private VbxTextBox _Text1_25;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_20;
        private VbxTextBox _Text1_19;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_8;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private ToolStripMenuItem Mnu_Attachments;
        private VbxTextBox _Text1_34;
        private ToolStripMenuItem Mnu_ViewRelatedRecords;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.Panel pnlOptionButtons;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.Label label34;
        private VbxPanel Frame_Total_Canada;
        private VbxTextBox _Text1_46;
        private VbxTextBox _Text1_45;
        private VbxTextBox _Text1_44;
        private VbxTextBox _Text1_43;
        private VbxTextBox _Text1_42;
        private VbxTextBox _Text1_41;
        private VbxTextBox _Text1_56;
        private VbxTextBox _Text1_55;
        private VbxTextBox _Text1_54;
        private VbxTextBox _Text1_53;
        private VbxTextBox _Text1_52;
        private VbxTextBox _Text1_51;
        private VbxTextBox _Text1_50;
        private VbxTextBox _Text1_49;
        private VbxTextBox _Text1_48;
        private VbxTextBox _Text1_47;
        private VbxTextBox _Text1_58;
        private VbxTextBox _Text1_57;
        private VbxPanel pnlFooter;
        private ToolStripMenuItem Mnu_OverrideSalesTaxRates;
        private ToolStripSeparator Mnu_HoldbackSeparator;
        private ToolStripMenuItem Mnu_BillForHoldback;
        private VbxTextBox _Text1_29;
        private VbxTextBox _Text1_39;
        private ToolStripMenuItem Mnu_OverrideSalesTaxAmount;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripMenuItem Mnu_UserDefinedFields;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;
        private ToolStripMenuItem Mnu_ViewEmailHistory;
        private ToolStripSeparator toolStripSeparator3;

        #endregion Form Controls

        #region Constructors

        #endregion Constructors

        #region Private Properties

        /// <summary>
        /// True when the invoice type is a holdback bill
        /// </summary>
        private bool IsRecordHoldbackBill
        {
            get
            {
                // Compares the numeric value of the first type combo's text with 3; any other
                // value, including text that parses to 0, gives false.
                return MBString.Str_Num_Val(ConTyp[0].Text) == 3;
            }
        }

        #endregion Private Properties

        #region Private Methods

        /// <summary>
        /// Reset the form back to a New Record
        /// </summary>
        private void New_Rcd()
        {
            // Frm_Ext_Msg receives the IsRecordChanged result and returns a DialogResult as an
            // int. Cancel aborts the reset, Yes runs the save handler, and any other result falls
            // through so the pending changes are discarded.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                case (int)DialogResult.Cancel:
                    //Result is "Cancel": exit this procedure without clearing the form
                    return;
                case (int)DialogResult.Yes:
                    //Result is "Save": call the save routine
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    //If after the save, record still has unsaved changes, don't continue with new record
                    if (IsRecordChanged() != 0)
                    {
                        // If the save did not clear the change state, for example because it
                        // stopped partway, the reset stops here so the edits are not wiped.
                        return;
                    }
                    break;
            }

            #region Reset the Combo Boxes on the Grid

            //Reset the Status field's Combo Boxes
            ConTyp[1].Items.Clear();
            //Add the various statuses
            ConTyp[1].Items.Add("1 - Open");
            ConTyp[1].Items.Add("2 - Review");
            ConTyp[1].Items.Add("3 - Dispute");
            ConTyp[1].Items.Add("4 - Paid");
            //Enable the Status Combo Boxes
            ConTyp[1].Enabled = true;
            // The invoice type combo is enabled again too, not only the status combo.
            ConTyp[0].Enabled = true;

            // Canada specific adjustments
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // On the Canadian edition the grid is returned to its default layout. The tax,
                // holdback, part, quantity, price, total, account and cost code columns are shown,
                // standard invoice types are loaded, and both override menu items are disabled.
                SetPstTaxColumnsVisible(true);
                SetGstTaxColumnsVisible(true);
                SetHstTaxColumnsVisible(true);
                Mnu_OverrideSalesTaxRates.Enabled = false;
                allowCanadaSalesTaxEntry = false;
                Mnu_OverrideSalesTaxAmount.Enabled = false;
                SetHoldbackColumnsVisible(true, false);
                LoadStandardInvoiceTypes(false);
                SetPartColumnsVisible(true);
                SetQuantityPriceAndTotalColumnsVisible(true);
                SetAccountAndCostCodeColumnsVisible(true);
            }
            #endregion Reset the Combo Boxes on the Grid

            // Disable screen updates to client
            Grid1.Redraw = false;

            //Clear all Form's Fields
            FormManager.Frm_Clr_Frm(this, ref Changes);

            // The important notes panel is hidden until a record with notes is displayed.
            ImportantNotes.Visible = false;

            // Clears every drop-down list managed for this form before the fields are refilled.
            _dropMan.ClearAll();
            // The customer sub-form may not exist, hence the null check. When it does, its tag and
            // fields are cleared, it is hidden, and hasRetrievedDefaults is reset so its defaults
            // are fetched again.
            if (RecCst != null)
            {
                RecCst.Tag = "";
                FormManager.Frm_Clr_Frm(RecCst, ref Changes);
                RecCst.Visible = false;
                RecCst.hasRetrievedDefaults = false;
            }
            // The equipment sub-form is reset the same way as the customer sub-form above.
            if (RecEqp != null)
            {
                RecEqp.Tag = "";
                FormManager.Frm_Clr_Frm(RecEqp, ref Changes);
                RecEqp.Visible = false;
                RecEqp.hasRetrievedDefaults = false;
            }
            // One connection serves whichever period routine runs and is disposed when the block
            // ends.
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // The date field can still hold text after clearing, so the period follows that
                // date when there is one.
                if (Text1[2].Text.Length > 0)
                {
                    // date value of Text1(2) could have been set from Invoice Date period setting; check Invoice Date and adjust period selection as necessary
                    SetPeriodFromDate(conn);
                }
                else
                {
                    // With no date present, the period falls back to the company default.
                    SetPeriodToCompanyDefault(conn);
                }
            }
            //Update History Information (last updated... by...)
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);

            // Re-enable screen updates to client
            Grid1.Redraw = true;
            #region set the record histories
            // A new record has no change history, so the history list is emptied and both history
            // menu items are disabled with field history display turned off.
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;
            // Cleared together with the history state.
            lastNewRecordNumber = 0;
            #endregion set the record histories

            //Clear all User Defined Fields
            _udfMan.ClearData();
            // Custom fields are refreshed after their data is cleared and before their defaults
            // are applied; changing this order could show stale values or overwrite the defaults.
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);

            //Show independent UDF screen for Bolt when CTRLS + N
            if (_udfMan.IsBoltedEntryScreen)
            {
                // Bolted entry screens show the custom fields screen right away when a new record
                // is started.
                ShowCustomFieldsScreen(true, true);
            }
            // For the blank record, delete, cut, payment and email history, and the transaction
            // view are turned off. Paste, calculate, period, copy, template and the related-record
            // commands are turned on.
            Mnu_Delete.Enabled = false;

            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Btn_View[1].Enabled = false;
            Mnu_PayHistory.Enabled = false;
            Mnu_ViewEmailHistory.Enabled = false;
            Btn_View[2].Enabled = true;
            Mnu_ContractSummry.Enabled = true;
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Calculate.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
            Mnu_Period.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            //Only display the Tax Button on the United States Edition
            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                // Tax detail is enabled only on the United States edition; on other editions these
                // two controls are left in whatever state they already had.
                Mnu_TaxDtl.Enabled = true;
                Btn_View[3].Enabled = true;
            }
            Mnu_GoTrans.Enabled = false;
            Btn_View[4].Enabled = false;
            Mnu_Template.Enabled = true;
            Mnu_Copy.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnCopy", true);
            Mnu_SaveTmpl.Enabled = true;
            Mnu_ViewRelatedRecords.Enabled = true;
            Mnu_TMCosts.Enabled = true;
            Mnu_ManfactDetails.Enabled = true;
            // Per-record defaults and template data are emptied so nothing from the previous
            // invoice carries into the new one.
            BilBas = 0; // Clear Billing Basis
            ClnDsc = 0; // Clear Cancelled Discount
            TmpPthDta = ""; // Clear Template Path and Data
            RefRcd = 0; // Clear RefRcd
            DftAcct = ""; // Clear DftAcct
            DftSubAcct = ""; // Clear DftSubAcct
            DftTxDst = ""; // Clear DftTxDst
            PchNum = ""; // Clear Purchase Number
            DueTerm = ""; // Clear DueTerm
            DscTerm = ""; // Clear DscTerm
            EntDta = ""; // Clear blank entry data
            StsMsg = 0; // Clear Warning Messages
            // The invoice and customer warning counters are cleared along with the status one.
            InvMsg = 0;
            CstMsg = 0;

            //Load Fefaults data from mcom101 (PM)
            if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Is_Opn("Frm6_12")) //PM Job List
            {
                // When the PM job list form is open, its job value in Text1[1] is copied into this
                // form's job field, and Get_Job_Defaults fills related fields from it.
                Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
                Get_Job_Defaults();
            }

            //MB-2891. Clear tax rates on grid must be clear AFTER Get_Job_Defaults()
            gstRate = 0;
            // The PST and HST rates are cleared alongside GST, after the job defaults have loaded.
            pstRate = 0;
            hstRate = 0;
            isPstCompounded = false;
            isJobGSTHSTExempt = false;
            isJobPSTExempt = false;

            // Holdback entry flags start false for the new record.
            blnHoldbackManuallyEntered = false;
            blnPostedInvoiceBeingEditedHasNoHoldback = false;
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // Passing an empty string resets the PST labels on the Canadian edition.
                SetPSTLabelsForQuebec(string.Empty);
            }

            // Zeroed last so that fields filled in during the reset, such as job defaults, do not
            // count as user changes.
            Changes = 0;
            // The custom field manager keeps its own change flag, which is reset separately.
            _udfMan.Changes = false;

            //MB-3925 are we truly resetting for a new record?
            if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.RecordNumber > 0)
            {
                //status bar must show original invoice's posting period information
                mbToolBar1.SetPostingPeriodOnButton(_lastPeriodSet, _lastPostingYearSet);
            }

            //MB-16208 reset the flag that indicates posting date warning popup was already displayed, and the reference to the record to be voided
            modblnPostingDateWarningDisplayed = false;
            // These references are cleared only after the toolbar period restore above, because
            // that step reads _receivableInvoiceToVoid.
            _receivableInvoiceToVoid = null;
            _receivableInvoiceDisplayed = null;
            _userCanEditPostedRecord = false;
            _udfMan.EditedRecordToVoid = 0;
        }

        /// <summary>
        /// Calculate Grid totals and qty columns
        /// </summary>
        private void Clc_Grd()
        {
            // Receives the product of the current row's columns 5 and 6.
            decimal lngEqpVal = 0; //Calculate equipment value

            // Multiplies the parsed values of columns 5 and 6 of the current row. For example, 2
            // and 12.50 give 25.00, which is written to column 7 as currency.
            lngEqpVal = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)) * MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 6));

            // Amounts within 0.004 of zero are treated as no amount. For example, 0.003 leaves
            // column 7 blank, while 0.005 or -0.005 is written.
            if (Math.Abs(lngEqpVal) > .004M)
            {
                Grid1.set_TextMatrix(Grid1.Row, 7, MBString.Str_Fmt_Cur(lngEqpVal));

                // When column 7 is the active cell, the edit box Text2 gets the same value so that
                // it matches the cell.
                if (Grid1.Col == 7)
                {
                    Text2.Text = MBString.Str_Fmt_Cur(lngEqpVal);
                }
            }
            else
            {
                // A zero or near-zero product empties column 7 instead of showing 0.00.
                Grid1.set_TextMatrix(Grid1.Row, 7, "");
            }

            //Modified for Quebec Sales Tax
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // On the Canadian edition, holdback and then sales tax are recomputed for the same
                // row after its amount has been set.
                CalculateCanadaHoldbackForGridRow(Grid1.Row);
                CalculateCanadaSalesTaxForGridRow(Grid1.Row);
            }

        }
        #endregion Private Methods

        #region New way of doing Forms

        // For Mouse Events
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);


        // Used for performing the mouse press
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        /// <summary>
        /// These are dwFlags bits for mouse_event, and a press and a release are separate events,
        /// so a full click needs both a down flag and an up flag.
        /// </summary>
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;
        /// <summary>
        /// These two are window message identifiers rather than mouse_event flags.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x0210;
        private const int WM_LBUTTONDOWN = 0x0201;

        #endregion
        bool skipBtnCmd = false; //MB-336

    }

}
