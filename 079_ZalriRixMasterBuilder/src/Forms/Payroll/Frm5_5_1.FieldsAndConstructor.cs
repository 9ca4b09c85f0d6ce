/*
 * Holds the form's field state, its default-instance pattern, its constructor and a helper that
 * renders daily payroll recap data as tab-separated text. GetRecapLines writes one row per line
 * record with one cell per header, then a totals row built from the hourly and non-hourly total
 * dictionaries, with the grand total of hours placed once. DefInstance lazily creates the form
 * whenever none exists or the previous one was disposed. It sets m_InitializingDefInstance around
 * construction so the constructor registers the new object as the default instance.
 */
#region

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ClosedXML.Excel;

using Sage.InProductMessaging.BusinessObjects.Helpers;
using ZalriRix.BusinessObjects.Inventory;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.MasterBuilder.BusinessObjects;
using ZalriRix.MasterBuilder.BusinessObjects.Lookups;
using ZalriRix.MasterBuilder.ProductDecision;
using ZalriRix.MasterBuilder.RegistryUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.WindowUtilities;
using ZalriRix.MasterBuilder.LiveEvent;
using ZalriRix.MasterBuilder.LicensingUtility.Constants;
using ZalriRix.MasterBuilder.LicensingUtility.Interfaces;
using ZalriRix.MasterBuilder.LicensingUtility.Utilities;
using ZalriRix.MasterBuilder.LicensingUtility.Exceptions;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using PelraRo.Licensing.Rpc.Interfaces;
using PelraRo.Licensing.BusinessObjects;
using ZalriRix.MasterBuilder.Common.Interfaces;
using ZalriRix.MasterBuilder.Forms.Payroll.DailyPayroll;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_5_1 : VbxForm
    {
        #region Field Declarations

        /// <summary>
        /// Returns rows separated by "\r" and cells separated by tabs; each data row begins with
        /// "key - value" and then has exactly one cell per header, blank when the displayed value
        /// is zero or no record matches, because FirstOrDefault then yields the default value.
        /// </summary>
        private string GetRecapLines(
        List<DailyPayrollRecapCompletedDisplay> dailyPayrollRecapsCompletedDisplay,
        Dictionary<decimal, string> lineRecords,
        IEnumerable<DailyPayrollRecapHeader> headers,
        Dictionary<int, decimal> totalHourlyPayTypes,
        Dictionary<int, decimal> totalNonHourlyPayTypes,
        decimal grandTotalHours,
            bool addedTotalColumn)
        {
            var stringBuilder = new StringBuilder();
            // Deferred query ordered by record number, hourly types before others, then pay type;
            // if two records share a record number and pay type, FirstOrDefault below picks the
            // hourly one.
            var sortedRecords = dailyPayrollRecapsCompletedDisplay.OrderBy(x => x.RecordNumber).ThenByDescending(x => x.IsHourlyPayType).ThenBy(x => x.LinePayType);
            // Rows appear in the dictionary's enumeration order, not sorted by key.
            foreach (var lineRecord in lineRecords)
            {
                stringBuilder.Append(lineRecord.Key + " - " + lineRecord.Value);
                foreach (var hType in headers)
                {
                    // The query is re-run for every cell, so work grows with rows times headers
                    // times records.
                    var val = sortedRecords.Where(x => x.RecordNumber == lineRecord.Key).Where(x => x.LinePayType == hType.LinePayType)
                        .Select(x => x.PayTypeDisplayedValue).FirstOrDefault();

                    if (val != 0)
                    {
                        stringBuilder.Append("\t" + MBString.Str_Fmt_Num(val));
                    }
                    else
                    {
                        stringBuilder.Append("\t");
                    }
                }
                stringBuilder.Append("\r");
            }
            // The totals row opens with a tab so its first value sits under the first header cell,
            // after the label column of the data rows; tabChar stays empty until a value is
            // written.
            var drawGrandTotal = false;
            stringBuilder.Append("\t");
            string tabChar = string.Empty;
            foreach (var hType in headers)
            {
                // A header with an hourly total writes only that total; a header found in neither
                // dictionary adds no cell, so later totals move one column left.
                if (totalHourlyPayTypes.TryGetValue(hType.LinePayType, out var totalHours))
                {
                    stringBuilder.Append(tabChar + MBString.Str_Fmt_Num(totalHours));
                    tabChar = "\t";
                }
                else 
                {
                    // The first non-hourly header whose pay type is 100 gets the grand total
                    // before its own total. For example, hourly headers 1 and 2 followed by type
                    // 100 with a non-hourly total of 50 give tab, h1, tab, h2, tab, grand, tab,
                    // 50.
                    if(hType.LinePayType == 100 && !drawGrandTotal)
                    {
                        drawGrandTotal = true;
                        stringBuilder.Append(tabChar + MBString.Str_Fmt_Num(grandTotalHours));
                        tabChar = "\t";
                    }
                    if (totalNonHourlyPayTypes.TryGetValue(hType.LinePayType, out var totalP))
                    {
                        stringBuilder.Append(tabChar + MBString.Str_Fmt_Num(totalP));
                        tabChar = "\t";
                    }
                }
            }

            // When no type-100 header placed the grand total and the caller added a total column,
            // the grand total goes at the end of the row instead.
            if(addedTotalColumn && !drawGrandTotal)
            {
                drawGrandTotal = true;
                stringBuilder.Append(tabChar + MBString.Str_Fmt_Num(grandTotalHours));
            }
            stringBuilder.Append("\r");
            return stringBuilder.ToString(); 
        }

        private string ThsFle = string.Empty;
        private string EmpNumbr = string.Empty;

        private string OldPayGrp = string.Empty;
        private string JobLcl = string.Empty;
        private string JobDpt = string.Empty;

        private string JobCert = string.Empty;
        private string WrkDte = string.Empty;

        private string formBasicCaption = string.Empty;

        private System.Windows.Forms.ContextMenuStrip popup = new System.Windows.Forms.ContextMenuStrip();

        private List<string> orginalDisplayedDailyPayrollLineIDs = new List<string>();
        private List<ZalriRix.BusinessObjects.Payroll.DailyPayroll> orginalDisplayedDailyPayrollLines = new List<ZalriRix.BusinessObjects.Payroll.DailyPayroll>();

        private List<FieldChange> gridHistories = new List<FieldChange>();

        private List<PayType> _payTypes = new List<PayType>();
        #endregion

        #region Class Factory / Default instance ...

        //DefInstance can now be destroyed by calling the dispose method
        public static Frm5_5_1 DefInstance
        {
            // A new form is built when none exists or the stored one is disposed. The flag is
            // raised during construction so the constructor registers the new object itself.
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm5_5_1();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            // Assigning replaces the stored instance; assigning null makes the next read build a
            // fresh form.
            set { m_vb6FormDefInstance = value; }
        }

        #endregion

        #region VB Constructors

        public Frm5_5_1()
        {
            // This registers an instance as default only when none is stored yet. That happens
            // either because DefInstance is building it or because this form type declares the
            // assembly entry point.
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
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception exc)
                    {
                        Sage.Diagnostics.Log.Exception(exc, "", "");
                    }
                }
            }

            //This call is required by the designer.
            InitializeComponent();

            InitializeMnu_Pop();
            InitializeText1();
            InitializeBtn_Gtx();
            InitializeBtn_View();
            InitializeMnu_RcpPrd();
        }

        #endregion

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // The designer component container is released only on an explicit dispose, not during
            // finalization.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// These control arrays have fixed lengths of 1, 5, 1, 2 and 2; any index past those bounds
        /// throws IndexOutOfRangeException.
        /// </summary>
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        public System.Windows.Forms.ToolStripItem[] Mnu_RcpPrd = new System.Windows.Forms.ToolStripItem[5];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[2];
    }
}
