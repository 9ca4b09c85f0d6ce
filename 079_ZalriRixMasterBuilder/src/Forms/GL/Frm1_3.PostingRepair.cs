/*
 * Finds and repairs payroll summary postings in which duplicated expense lines left a wrong amount
 * on the offsetting clearing account. The repair works from a posting log whose lines are
 * separated by '|'. RepairSummaryPostingTransaction scans the log for large negative ADJUSTMENT
 * lines and reads the nearest posting grid before each one, using the static parsing helpers
 * below. It then builds a reversing ledger entry balanced against the clearing row of Grid1 and
 * posts it, together with a FIXED or OK marker and a merged note, inside one database transaction.
 * The file also holds the form's constructor, Dispose and the lazily created default instance.
 */
namespace ZalriRix.MasterBuilder.Forms.GL
{
    using ZalriRix.BusinessLogic;
    using ZalriRix.ControlSupport;
    using ZalriRix.DataAccess;
    using ZalriRix.DateUtilities;
    using ZalriRix.Messaging;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.Forms.AP;
    using ZalriRix.MasterBuilder.Forms.Common;
    using ZalriRix.MasterBuilder.Forms.SL;
    using ZalriRix.MasterBuilder.HelperClasses;
    using ZalriRix.MasterBuilder.PrintClasses;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.SageObjects;
    using ZalriRix.StringUtilities;
    using ZalriRix.SystemManagement;
    using NorveTor.CSharp.Constants;
    using NorveTor.SQL;
    using NorveTor.WindowsForms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal partial class Frm1_3 : VbxForm
    {
        /// <summary>
        /// Design sizes are scaled by the DPI factor and truncated by the int cast; at a factor of
        /// 1.25, 90 becomes 112.5 and is stored as 112.
        /// </summary>
        private int formDesignWidth = ((int)(980.0 * GlobalConstants.dpiFactor));
        private int textBoxDesignWidth = ((int)(200.0 * GlobalConstants.dpiFactor));
        private int smallTextBoxDesignWidth = ((int)(100.0 * GlobalConstants.dpiFactor));
        private int zipCodeTextBoxDesignWidth = ((int)(90.0 * GlobalConstants.dpiFactor));
        private int comboBoxDesignWidth = ((int)(170.0 * GlobalConstants.dpiFactor));
        private int spaceBeforeColumnTwo = ((int)(130.0 * GlobalConstants.dpiFactor));
        private int spaceBeforeColumnThree = ((int)(72.0 * GlobalConstants.dpiFactor));
        private int comboBoxOffset = ((int)(40.0 * GlobalConstants.dpiFactor));
        private int comboBoxCompressedWidth = ((int)(100.0 * GlobalConstants.dpiFactor));
        private int spaceBetweenFooterColumns = ((int)(84.0 * GlobalConstants.dpiFactor));
        private string ThsFle = string.Empty;
        private string LstRcd = string.Empty;
        private string QryFil = string.Empty;
        private string CpyTxt = string.Empty;
        private JobCosts LgrCst = new JobCosts();
        private EquipmentCosts LgrEqp = new EquipmentCosts();
        private string TmpPthDta = string.Empty;
        private string EntDta = string.Empty;
        private DropManager _dropMan = new DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
        private string _displayedTransactionNumber = string.Empty;
        private string formBasicCaption = string.Empty;
        private List<FieldChange> headerHistories = new List<FieldChange>();
        private List<FieldChange> gridHistories = new List<FieldChange>();
        /// <summary>
        /// Control arrays start with all elements null, and their sizes fix the valid indices;
        /// Text1 has slots 0 to 34, and this file reads slots 0, 1, 2, 7, 27, 29 and 33.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[2];
        public Button[] Btn_Wnd = new Button[1];
        public VbxTextBox[] Label2 = new VbxTextBox[2];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[35];

        public Frm1_3()
        {
            // A constructor call only claims the shared default instance when none exists yet, so
            // a second form object created directly never replaces it.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        // When the assembly's entry point is declared on this form type, the form
                        // becomes the default instance; if EntryPoint is null, as it is for a
                        // library, the exception is swallowed and nothing is claimed.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch { }
                }
            }
            // isInitializingComponent is true only while InitializeComponent runs, and is false
            // again before the Initialize* calls that follow it.
            this.isInitializingComponent = true;
            this.InitializeComponent();
            this.isInitializingComponent = false;
            this.InitializeMnu_Pop();
            this.InitializeLabel2();
            this.InitializeBtn_Find();
            this.InitializeBtn_View();
            this.InitializeBtn_Gtx();
            this.InitializeBtn_Wnd();
            this.InitializeBtn_Sht();
            this.InitializeText1();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // components is only disposed when a managed dispose is requested and the designer
            // created a container.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Returns true only after a correcting entry is committed, and then also sets
        /// newLedgerRecordNumber. A false result can mean no correction was needed, the user
        /// declined, or the period is locked. It writes FIXED or OK plus the whole log to the
        /// miscellaneous data record keyed by miscDataRecordKey, so no marker is written when the
        /// user declines or the period is locked.
        /// </summary>
        private bool RepairSummaryPostingTransaction(Connection connection, string payrollLog, string miscDataRecordKey, out decimal newLedgerRecordNumber)
        {
            bool result = false;
            newLedgerRecordNumber = 0;
            List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)> adjustmentCorrections =
                new List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)>();
            // The whole unsplit log is kept as the key, so the stored marker is the prefix
            // followed by the complete log text.
            string correctionKey = payrollLog;
            string[] logLines = payrollLog.Split('|');
            // Index 0 is skipped, so a first log segment starting with "ADJUSTMENT " is never
            // treated as an adjustment.
            for (var logLineIndex = 1; logLineIndex < logLines.Length; logLineIndex++)
            {
                if (logLines[logLineIndex].StartsWith("ADJUSTMENT ") == true)
                {
                    (string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit) adjustmentLineData =
                        GetPostingLineDataFromLogLine(logLines[logLineIndex]);
                    string adjustmentAccountNumber = adjustmentLineData.accountNumber;
                    decimal adjustmentSubaccountNumber = adjustmentLineData.subaccountNumber;
                    decimal adjustmentDebit = adjustmentLineData.debit;
                    decimal adjustmentCredit = adjustmentLineData.credit;
                    // The adjustment's debit is negated; a debit parsed as -250.00 gives 250.00,
                    // which passes the check below, while a positive debit or one of -1.00 or more
                    // is ignored.
                    decimal adjustAmount  = adjustmentDebit * -1;
                    if (adjustAmount > (decimal)1.00)
                    {
                        // The backward scan stops above index 1, so segments 0 and 1 are never
                        // tested as the grid header.
                        for (var priorLogLineIndex = logLineIndex - 1; priorLogLineIndex > 1; priorLogLineIndex--)
                        {
                            if (logLines[priorLogLineIndex].StartsWith("Description") == true &&
                                IsPostingLineTheGridHeader(logLines[priorLogLineIndex]) == true)
                            {
                                // Snapshot of the corrections gathered so far, so that this grid's
                                // lines can be dropped if an ADJUSTMENT line is reached inside it.
                                List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)> adjustmentCorrectionLedgerEntriesBackup =
                                    new List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)>(adjustmentCorrections);
                                decimal temporaryAdjustmentAmount = adjustAmount;
                                decimal fieldExpenseAmountForPeriod = 0.0m;
                                List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)> priorPostingGridLedgerEntries =
                                    GetPostingGridFromLog(logLines, priorLogLineIndex);
                                foreach ((string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit) postingLineData in priorPostingGridLedgerEntries)
                                {
                                    if (postingLineData.accountNumber != "ADJUSTMENT")
                                    {
                                        fieldExpenseAmountForPeriod = fieldExpenseAmountForPeriod + postingLineData.debit;
                                        adjustmentCorrections.Add(postingLineData);
                                        // Grid debits are added in order until their running sum
                                        // is within 0.10 of the adjustment. For example, with an
                                        // adjustment of 250.00 and debits of 100.00 and 150.00,
                                        // both lines are added and the loop stops. If the sum
                                        // never comes that close, every line up to the end of the
                                        // grid is kept.
                                        if (Math.Abs(temporaryAdjustmentAmount - fieldExpenseAmountForPeriod) < (decimal)0.10)
                                        {
                                            break;
                                        }
                                    } else
                                    {
                                        // Meeting an ADJUSTMENT row before the sum matches
                                        // discards every line added from this grid and keeps only
                                        // those from earlier adjustments.
                                        adjustmentCorrections = adjustmentCorrectionLedgerEntriesBackup;
                                        break;
                                    }
                                }
                                // Only the nearest header above the adjustment is used; older
                                // grids further back are never examined.
                                break;
                            }
                        }
                    }
                }
            }
            // Any gathered line starts the correction path; the OK marker is written only when
            // nothing was gathered.
            if (adjustmentCorrections.Count > 0)
            {
                // Only a reply of 6 continues; any other reply leaves result false and writes
                // nothing to the database.
                if (MBMessageBox.mbMsgBox("This record includes duplicate expenses for which a resulting incorrect amount was posted to the offsetting clearing acount." +
                                                    "\n\n" + "Do you want " + AppInit.GateKeeper.FullProdName + " to create and post a correcting entry automatically?", 4) == 6)
                {
                    int period = (int)MBString.Str_Num_Val(this.Text1[29].Text);
                    int fiscalYear = (int)MBString.Str_Num_Val(this.Text1[27].Text);
                    // Period and year come from the form's text boxes 29 and 27; a locked period
                    // stops the method before any record is built.
                    if (PeriodHelper.Is_Period_Locked(connection, period, fiscalYear) == true)
                    {
                        MBMessageBox.mbMsgBox(AppInit.GateKeeper.FullProdName + " cannot correct this entry because period " + period.ToString() + " of " + fiscalYear.ToString() +
                            " is locked." + "\n\n" + "You need to unlock the period and then return to this window, recall record " + this.Text1[0].Text +
                            ", and then display the posting log again.");
                        return false;
                    }
                    decimal debitSum = 0;
                    decimal creditSum = 0;
                    // Character 30 divides a note into a short first part and a longer second
                    // part; the note merge below splits existing notes on the same character.
                    char substituteCharacter = (char)30;
                    // Build the transaction header record data
                    string ledgerRecord = "trnnum" + "\t" + this.Text1[1].Text + "\t";
                    ledgerRecord = ledgerRecord + "trndte" + "\t" + this.Text1[2].Text + "\t";
                    ledgerRecord = ledgerRecord + "dscrpt" + "\t" + this.Text1[7].Text + ": Correction" + "\t";
                    ledgerRecord = ledgerRecord + "status" + "\t" + "1" + "\t";
                    ledgerRecord = ledgerRecord + "srcnum" + "\t" + "17" + "\t";
                    ledgerRecord = ledgerRecord + "actprd" + "\t" + this.Text1[29].Text + "\t";
                    ledgerRecord = ledgerRecord + "postyr" + "\t" + this.Text1[27].Text + "\t";
                    ledgerRecord = ledgerRecord + "entdte" + "\t" + MBDate.CurDte() + "\t"; // current date
                    ledgerRecord = ledgerRecord + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";
                    ledgerRecord = ledgerRecord + "ntetxt" + "\t" + "This record is a program-generated correction." +
                                    substituteCharacter.ToString() + "This record is a program-generated transaction to correct an error related to undoing payroll computations. In the original payroll summary transaction, additional amounts were posted to the expense accounts because of recomputing payroll. Because duplicate" +
                                    " expenses were posted in the original transaction, an incorrect amount was also posted to the offsetting clearing account." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                    "The payroll summary transaction that this record corrects is record " + this.Text1[0].Text + "." + "\t";
                    // Build the grid, the lines for the ledger record
                    int clearingAccountIndex = GridManager.Fnd_Lst(this.Grid1);
                    decimal clearingAccountSubaccountNumber = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(clearingAccountIndex, 4));
                    decimal clearingAccountControlNumber = MBString.Str_Num_Val(this.Grid1.get_TextMatrix(clearingAccountIndex, 5));
                    // Each grid row is account, subaccount, description code, debit and credit,
                    // separated by tabs and ended by a carriage return.
                    string correctionLedgerRecord = string.Empty;
                    // Every line is reversed: a line with no credit has its debit written as a
                    // credit and added to creditSum, and any other line has its credit written as
                    // a debit and added to debitSum.
                    foreach ((string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit) correction in adjustmentCorrections)
                    {
                        if (correction.credit == 0)
                        {
                            correctionLedgerRecord = correctionLedgerRecord
                                     + correction.accountNumber + "\t"               // accnte AccountNumber
                                     + correction.subaccountNumber.ToString() + "\t" // subact SubaccountNumber
                                     + correction.description.ToString() + "\t"      // phsact DescriptionCode
                                     + "\t"                                          // apdamt Debit
                                     + correction.debit.ToString() + "\r";           // rdamt  Credit
                            creditSum += correction.debit;
                        }
                        else
                        {
                            correctionLedgerRecord = correctionLedgerRecord
                                    + correction.accountNumber + "\t" + correction.subaccountNumber.ToString() + "\t" + correction.description.ToString() + "\t"
                                    + correction.credit.ToString() + "\t"           // apdamt Debit
                                    + "\r";                                         // rdamt  Credit
                            debitSum += correction.credit;
                        }
                    }
                    // The clearing row taken from Grid1 balances the entry; for example, reversed
                    // debits of 250.00 and 150.00 give creditSum 400 and debitSum 0, so the
                    // clearing account gets a debit of 400. A zero difference still writes a
                    // clearing line with a debit of 0.
                    if ((creditSum - debitSum) >= (decimal)0.0)
                    {
                        correctionLedgerRecord = correctionLedgerRecord
                                + this.Grid1.get_TextMatrix(clearingAccountIndex, 1).ToUpper() + "\t"   // accnte AccountNumber
                                + this.Grid1.get_TextMatrix(clearingAccountIndex, 2) + "\t"             // subact SubaccountNumber
                                + this.Grid1.get_TextMatrix(clearingAccountIndex, 3) + "\t"             // phsact DescriptionCode
                                + (creditSum - debitSum).ToString() + "\t"                  // apdamt Debit
                                + "\r";                                                     // rdamt  Credit
                    } else
                    {
                        correctionLedgerRecord = correctionLedgerRecord
                                + this.Grid1.get_TextMatrix(clearingAccountIndex, 1).ToUpper() + "\t"   // accnte AccountNumber
                                + this.Grid1.get_TextMatrix(clearingAccountIndex, 2) + "\t"             // subact SubaccountNumber
                                + this.Grid1.get_TextMatrix(clearingAccountIndex, 3) + "\t"             // phsact DescriptionCode
                                + "\t"                                                      // apdamt Debit
                                + (debitSum - creditSum).ToString() + "\r";                 // rdamt  Credit
                    }
                    decimal newLedgerRecordNumber1 = 0;
                    // The new ledger record, its lines, the FIXED marker and the note on the
                    // original record are committed together, or not at all.
                    using (Transaction correctingTransaction = connection.BeginTransaction())
                    {
                        string jrnlRcd = string.Empty;
                        decimal newLedgerRecordNumber2 = 0;
                        // The record number returned here is passed to Dbs_Lgr_Grd with jrnlRcd,
                        // and it is also quoted in the note on the original record.
                        newLedgerRecordNumber1 = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(correctingTransaction, ledgerRecord, ref newLedgerRecordNumber2, out jrnlRcd);
                        ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(correctingTransaction, jrnlRcd, correctionLedgerRecord, newLedgerRecordNumber1, period, fiscalYear,
                                        LedgerProps.LgrDed);
                        // The FIXED prefix records that this log has been corrected, against the
                        // same miscellaneous data record that gets OK when no correction is
                        // needed.
                        MiddleMan.IsUpdatedField(correctingTransaction, "MscDta", "DtaLin", "FIXED" + correctionKey,
                            miscDataRecordKey, "dtanme", false);
                        string newNoteText = string.Empty;
                        string originalNoteText = "This record has a program-generated correction.";
                        string correctionNoteText = AppInit.GateKeeper.FullProdName + " generated a transaction to correct an error in this record that occurred when undoing payroll computations. In this summary payroll transaction, additional amounts were posted to the expense accounts because of recomputing payroll."
                                                    + " A related, incorrect amount was also posted to the offsetting clearing account." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "The program-generated correction for this transaction is record "
                                                    + newLedgerRecordNumber1.ToString() + ".";
                        string priorNoteText = this.Text1[33].Text;
                        // An existing note is merged section by section: its text before character
                        // 30 follows the new short note, and its text after the separator follows
                        // the new long note.
                        if (priorNoteText.Length > 0)
                        {
                            // A non-empty note must contain character 30; otherwise IndexOf
                            // returns -1 and Substring(0, -1) throws before the commit.
                            string originalOriginalNoteText = originalNoteText + "\n\n" + priorNoteText.Substring(0, priorNoteText.IndexOf(substituteCharacter));
                            string originalCorrectionNoteText = correctionNoteText + "\n\n" + priorNoteText.Substring(priorNoteText.IndexOf(substituteCharacter) + 1);
                            newNoteText = originalOriginalNoteText + substituteCharacter + originalCorrectionNoteText;
                        } else
                        {
                            newNoteText = originalNoteText + substituteCharacter + correctionNoteText;
                        }
                        // The merged note is written to the original transaction, whose record
                        // number is read from text box 0.
                        MiddleMan.IsUpdatedField(correctingTransaction, "lgrtrn", "ntetxt", newNoteText, this.Text1[0].Text,
                                                "recnum", false);
                        // The form fields and toolbar are updated only after the commit succeeds,
                        // so they show only what is stored.
                        correctingTransaction.Commit();
                        result = true;
                        newLedgerRecordNumber = newLedgerRecordNumber1;
                        this.Text1[33].Text = newNoteText;
                        this.mbToolBar1.SetNotesImage(true);
                        this.DisplayImportantNote(string.Empty);
                    }
                }
            } else
            {
                // Writing the OK marker in its own transaction records that this log was checked
                // and needed no correction.
                using (Transaction correctionNecessaryTransaction = connection.BeginTransaction())
                {
                    MiddleMan.IsUpdatedField(correctionNecessaryTransaction, "MscDta", "DtaLin", "OK" + correctionKey,
                            miscDataRecordKey, "dtanme", false);
                    correctionNecessaryTransaction.Commit();
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a posting log line into account, subaccount, description code, debit and credit.
        /// The account is the text before the first run of four spaces, so a line without four
        /// consecutive spaces makes IndexOf return -1 and Substring throw.
        /// </summary>
        private static (string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit) GetPostingLineDataFromLogLine(string postingLogLine)
        {
            int firstDoubleSpaceIndex = postingLogLine.IndexOf("    ");
            string accountNumber = postingLogLine.Substring(0, firstDoubleSpaceIndex).Trim();
            string subsequentFields = postingLogLine.Substring(firstDoubleSpaceIndex).Trim();
            // Collapsing each run of whitespace to one space lets fields be split on single
            // spaces, whatever their column padding.
            string singleSpacedSubsequentFields = System.Text.RegularExpressions.Regex.Replace(subsequentFields, @"\s+", " ");
            string[] subsequentFieldElements = singleSpacedSubsequentFields.Split(' ');
            string correctedAccountNumber = string.Empty;
            decimal correctedSubaccountNumber = 0;
            decimal correctedDescription = 0;
            decimal correctedDebit = 0;
            decimal correctedCredit = 0;
            // Four fields are subaccount, description, debit and credit; three fields leave the
            // description at 0. For example, "ADJUSTMENT    0    -250.00    0.00" gives three
            // fields: subaccount 0, debit -250.00, credit 0.
            if (subsequentFieldElements.Length == 4)
            {
                correctedAccountNumber = accountNumber;
                correctedSubaccountNumber = MBString.Str_Num_Val(subsequentFieldElements[0]);
                correctedDescription = MBString.Str_Num_Val(subsequentFieldElements[1]);
                correctedDebit = MBString.Str_Num_Val(subsequentFieldElements[2]);
                correctedCredit = MBString.Str_Num_Val(subsequentFieldElements[3]);
            } else if (subsequentFieldElements.Length == 3) 
            {
                correctedAccountNumber = accountNumber;
                correctedSubaccountNumber = MBString.Str_Num_Val(subsequentFieldElements[0]);
                correctedDebit = MBString.Str_Num_Val(subsequentFieldElements[1]);
                correctedCredit = MBString.Str_Num_Val(subsequentFieldElements[2]);
            }
            // Any other field count returns an empty account and all amounts as 0.
            return (correctedAccountNumber, correctedSubaccountNumber, correctedDescription, correctedDebit, correctedCredit);
        }

        /// <summary>
        /// Collects the parsed lines that follow the header line until the end of the log or the
        /// first short line. ADJUSTMENT rows are included, and the caller watches for them.
        /// </summary>
        private static List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)> GetPostingGridFromLog(string[] postingLog, int headerLineNumber) 
        {
            List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)> postingGridLines =
                new List<(string accountNumber, decimal subaccountNumber, decimal description, decimal debit, decimal credit)>();
            for (int postingLogLineIndex = headerLineNumber + 1; postingLogLineIndex < postingLog.Length; postingLogLineIndex++)
            {
                if (postingLog[postingLogLineIndex].Length < 20) // no valid posting log lines would be this short
                {
                    break;
                }
                postingGridLines.Add(GetPostingLineDataFromLogLine(postingLog[postingLogLineIndex]));
            }
            return postingGridLines;
        }

        /// <summary>
        /// Matches only a line whose whitespace-separated words are exactly Description, Account#,
        /// Sub#, Debit and Credit.
        /// </summary>
        private static bool IsPostingLineTheGridHeader(string postingLogLine) 
        {
            string singleSpacedPostingLine = System.Text.RegularExpressions.Regex.Replace(postingLogLine, @"\s+", " ");
            string[] postingLogLineElements = singleSpacedPostingLine.Split(' ');
            // Leading or trailing whitespace leaves an empty element after Split, giving a count
            // other than 5 and a false result.
            return postingLogLineElements.Length == 5 && 
                    (postingLogLineElements[0] == "Description" 
                    && postingLogLineElements[1] == "Account#" && postingLogLineElements[2] == "Sub#"
                    && postingLogLineElements[3] == "Debit" && postingLogLineElements[4] == "Credit");
        }

        /// <summary>
        /// Returns the shared form instance and creates a new one when none exists or the previous
        /// one has been disposed.
        /// </summary>
        public static Frm1_3 DefInstance
        {
            get
            {
                if ((m_vb6FormDefInstance == null) || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag makes the constructor take the default-instance slot directly,
                    // skipping its entry point check.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm1_3();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // The setter replaces the shared instance without any checks; a null or disposed
                // value is replaced on the next get.
                m_vb6FormDefInstance = value;
            }
        }
     }
}
