using System;
using System.Collections.Generic;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// The report engine's shared state. The program fills it before a report runs (report form,
    /// selection, options, page counters) and the report bodies and the engine read and update it.
    /// Members are fields, as the callers pass many of them by ref.
    /// </summary>
    public static partial class GlobalValues
    {
        #region Separators

        /// <summary>
        /// Marker characters of the report form and formula strings.
        /// </summary>
        public static string CHR163 = Convert.ToString((char)163);
        public static string CHR164 = Convert.ToString((char)164);
        public static string CHR165 = Convert.ToString((char)165);
        public static string CHR166 = Convert.ToString((char)166);
        public static string CHR167 = Convert.ToString((char)167);
        public static string CHR172 = Convert.ToString((char)172);
        public static string CHR177 = Convert.ToString((char)177);

        /// <summary>
        /// Carriage return plus line feed, the row separator of the report header and lines.
        /// </summary>
        public static string CrtLnf = "\r\n";
        public const string CRLF = "\r\n";
        public const string CRLF2 = CRLF + CRLF;
        public const string vbTab = "\t";

        #endregion

        #region Report selected

        /// <summary>
        /// How a custom report is kept: none for a coded report.
        /// </summary>
        public enum ReportType
        {
            None,
            Private,
            Company,
            Shared,
            Coded
        }

        /// <summary>
        /// Ledger transaction sources (srcnum) that a posting carries into its program alert.
        /// </summary>
        public enum PostingType
        {
            CheckBankCharge = 2,
            DepositInterest = 3,
            Journal = 4,
            ARInvoice = 5,
            RecurringARInvoice = 6,
            CashReceipt = 7,
            UnitaryBilling = 8,
            RecurringTransaction = 9,
            ProgressBilling = 10,
            APInvoice = 11,
            RecurringAPInvoice = 12,
            POReceipt = 13,
            Check = 14,
            Voucher = 15,
            EquipmentCheck = 20,
            InvoiceService = 22,
            ApplyInventory = 23,
            APCreditCard = 26,
            RecurringCreditCharge = 27,
            RecordCreditCardPayment = 28,
            PayableACHPayment = 29,
            ElectronicReceipts = 30,
            TSLaborEquip = 32,
            TSLaborEquipRental = 33,
            RecordCreditCardReceipts = 34,
            Subcontract = 98,
            PO = 99
        }

        public static PrintJobType PrintJobType = PrintJobType.Unknown;
        public static ReportType CustomReportType = ReportType.None;

        /// <summary>
        /// Report file name (menu numbers and report number) and its menu numbers.
        /// </summary>
        public static string RptFnm = "";
        public static int RptMn1 = 0;
        public static int RptMn2 = 0;
        public static int RptMn3 = 0;
        public static string RepTtl = "";
        public static string RepOpt = "";
        public static string FormDesignFile = "";
        public static string strUserID = "";
        public static bool UserSubjectToJobLevelSecurity = false;
        public static bool IsCanadaVersion = false;

        #endregion

        #region Output

        public static bool IsPrinterOutput = false;
        public static bool IsEmailOutput = false;
        public static bool IsExcelOutput = false;
        public static bool IsStatementDocumentDistribution = false;

        #endregion

        #region Report form

        /// <summary>
        /// Report header: the report form's rows, one per CrtLnf.
        /// </summary>
        public static string RptHdr = "";
        /// <summary>
        /// The header as it was read, for reports that change RptHdr while they run.
        /// </summary>
        public static string ResetReportHdr = "";
        public static string RptNoTtl = "";
        /// <summary>
        /// The form's page elements and their count.
        /// </summary>
        public static List<PageObject> ObjDta;
        public static int RptObj = 0;
        public static float PgeWdt = 0;
        public static float PgeHgt = 0;
        public static int NumPge = 0;
        public static int RptFmt = 0;
        public static int GrpFrm = 0;
        public static int GrpPge = 0;
        public static string GlbFld = "";
        public static string[] GlbDta;
        public static string FrmClc = "";

        #endregion

        #region Selection, fields, calculations

        public static string RepSel = "";
        public static string RepWhr = "";
        public static string RepQry = "";
        public static string RptSql = "";
        public static string RepFld = "";
        public static string RepGrp = "";
        public static string RepSrt = "";
        public static string AllFld = "";
        public static string RepClc = "";
        public static string RptClcNme = "";
        public static string VarLst = "";
        public static string[] VarDta;
        public static string[] ClcLst;
        public static decimal[,] ClcTtl;
        public static string[,] NonTtl;
        public static int RplOpt = 0;
        public static int RptOpt = 0;
        public static int RptCk1 = 0;
        public static int RptCk2 = 0;
        public static int RptCk3 = 0;
        public static int RptCk4 = 0;
        public static int RptCk5 = 0;
        public static string RepNte = "";
        public static string NotePrintText = "";

        #endregion

        #region Pages

        public static int DspPgn = 0;
        public static int PagNbr = 0;
        public static int PagRpc = 0;
        public static string RepPag = "";
        public static int RptPgn = 0;
        public static int PgeNxt = 0;

        #endregion

        #region Company and documents

        /// <summary>
        /// The ledger's deduction accounts (the ones the ledger setup reads into LedgerProps), fiscal
        /// year end date and current period.
        /// </summary>
        public static ref decimal[] LgrDed => ref ZalriRix.BusinessLogic.LedgerProps.LgrDed;
        public static string FscYrd = "";
        public static int CmpPer = 0;
        /// <summary>
        /// Tab-separated lines a window hands to its receipt or tax report.
        /// </summary>
        public static string TaxDtl = "";
        public static string CCRcptDta = "";
        public static string PORcptDta = "";

        #endregion
    }
}
