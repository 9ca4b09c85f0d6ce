/*
 * Reports and checks state sick hours for the employee and period start date typed into the header
 * text boxes of the payroll entry form. The menu handler reads per-state accrual data for the
 * current payroll record and builds tab-separated rows from it. It then stores those rows, a
 * column format and a title in the shared GlobalConstants dialog fields before opening the grid
 * form. The verification method walks the calculations grid, pairs each row whose payded code has
 * taxtyp 23 with the taxtyp 22 row for the same state, and recalculates availability on the
 * supplied StateSickHours items. It asks the user to confirm whenever the entered amount conflicts
 * with a waiting period or the available balance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ZalriRix;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Applets;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.FileHandling;
using ZalriRix.MasterBuilder.CodePort.MonthEnd;
using ZalriRix.MasterBuilder.CodePort.VisualBasic;
using ZalriRix.MasterBuilder.CodePort.VisualBasic.Compatibility.VB6;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.DesignUtilities;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.CrystalReports;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.Integrations;
using ZalriRix.MasterBuilder.Integrations.CloudSecurity.WebClients;
using ZalriRix.SMBDataAccess.ReportTemplates;
using UserLogging;
using ZalriRix.ConnectionUtilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    partial class Frm5_2_2
        : VbxForm
    {

        #region variables and constants

        #region conversions

        /// <summary>
        /// Design widths and gaps are scaled by GlobalConstants.dpiFactor and truncated by the int
        /// cast. With a factor of 1.25, the form width is 984 * 1.25 = 1230 and the small text box
        /// width 75 * 1.25 = 93.75 becomes 93. These initialisers run once per instance, so
        /// dpiFactor must already be set when the form is constructed.
        /// </summary>
        int formDesignWidth = (int)(984 * GlobalConstants.dpiFactor);
        int textBoxDesignWidth = (int)(100 * GlobalConstants.dpiFactor);
        int mediumTextBoxDesignWidth = (int)(100 * GlobalConstants.dpiFactor);
        int smallTextBoxDesignWidth = (int)(75 * GlobalConstants.dpiFactor);
        int footerLabelDesignWidth = (int)(88 * GlobalConstants.dpiFactor);
        int footerTextBoxDesignWidth = (int)(85 * GlobalConstants.dpiFactor);
        int spaceBeforeColumnTwo = (int)(140 * GlobalConstants.dpiFactor);
        int spaceBeforeColumnThree = (int)(150 * GlobalConstants.dpiFactor);
        int spaceBeforeColumnFour = (int)(212 * GlobalConstants.dpiFactor);
        int spaceBetweenFooterColumns = (int)(4 * GlobalConstants.dpiFactor);

        #endregion conversions

        string ThsFle = string.Empty;
        //- File:
        string LstRcd = string.Empty;
        //- Last:
        string QryFil = string.Empty;
        //- Query file:
        string CpyTxt = string.Empty;
        //- Copy Text:
        string ClcDta = string.Empty;
        //- Calc Data1, Hold for calc packet
        string TimDta = string.Empty;
        //- Time Data1, Hold for time card packet
        string LstChk = string.Empty;
        //- Last used check:
        string Cdt = string.Empty;
        //- Card Data1, Hold for Authorization card packet
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[3];
        //- Clear, Save
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[6];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        string EmpDpt = string.Empty;
        //- Holds the employee department when calclulating
        string EmpSte = string.Empty;
        //- Holds the employee state when calclulating
        string EmpCmp = string.Empty;
        //- Holds the employee compensation code when calclulating
        string EmpGrp = string.Empty;
        //- Holds the employee group code when calclulating
        string DftStart = string.Empty;
        //- Holds the default start month for adding columns
        string DftEnd = string.Empty;
        string NoCert = string.Empty;
        //- No certified flag
        string JobCert = string.Empty;
        //- Certification for this job
        string JobLcl = string.Empty;
        //- Local for this job
        string JobDpt = string.Empty;
        //- Department for this Job
        string JobGrp = string.Empty;
        //- Group for this Employee during data entry
        string formBasicCaption = string.Empty;
        /// <summary>
        /// Indexed control arrays start with every element null. The constructor fills them through
        /// the Initialize calls that follow InitializeComponent, so no element can be read before
        /// construction ends.
        /// </summary>
        public System.Windows.Forms.Label[] Label2 = new System.Windows.Forms.Label[20];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel[] Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel[2];
        /// <summary>
        /// The menu handler parses the text of this single combo as a number. A value above 1 makes
        /// it request accruals with payroll record 0 instead of the number in Text1[0].
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] PayRecCmb = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[1];
        //- Unposted Entries
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[53];
        #region Form Properties

        private bool canEditOrVoid = true;
        #endregion Form Properties
        #region Constants

        string OriginalCheckDate = string.Empty;

        #endregion Constants

        #region Drag and Drop controls
        UIManagement.DropManager _dropMan = new UIManagement.DropManager();
        #endregion

        #region Pop Up Menus
        ContextMenuStrip popup = new ContextMenuStrip();
        #endregion

        #region history and auditing

        #region history and auditing

        List<FieldChange> headerHistories = new List<FieldChange>();
        List<FieldChange> timecardGridHistories = new List<FieldChange>();
        #endregion

        #endregion history and auditing

        #region UDF - user defined fields

        UIManagement.UDFManager _udfMan = new UIManagement.UDFManager();
        UIManagement.UDFManager _copyUDMan = new UIManagement.UDFManager();
        ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();

        #endregion UDF - user defined fields
        List<PayType> _payTypes = new List<PayType>();
        /// <summary>
        /// Returns one shared form, creating a new one when none exists or the previous one has
        /// been disposed, so reading the property after the form is closed yields a fresh instance.
        /// m_InitializingDefInstance is raised only around the construction so the constructor
        /// registers itself, and mHasDefInstance marks the result. Assigning null through the
        /// setter forces a new instance on the next get.
        /// </summary>
        public static Frm5_2_2 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm5_2_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }


        /// <summary>
        /// Registers itself as the default instance only when none is set: either during a
        /// DefInstance get, or when this form type declares the assembly entry point. If the
        /// reflection check throws, the exception is logged and construction continues.
        /// </summary>
        public Frm5_2_2() : base()
        {
            if (m_vb6FormDefInstance is null)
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
                    catch (Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }
            
            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // Captures the tab index selected after designer setup; it has to follow
            // InitializeComponent, where SSTab1 is assigned.
            SSTab1PreviousTab = SSTab1.SelectedIndex;
            // Each control array is filled here, after InitializeComponent, and the arrays
            // declared above stay empty until their matching call runs.
            InitializeMnu_Pop();
            InitializeLabel2();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializePayRecCmb();
            InitializeText1();
            InitializeFrame_Total();
            //Add any initialization after the InitializeComponent() call
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            // The designer component container is disposed only on an explicit Dispose (Disposing
            // true) and only if it was created. The base Dispose is called in every case.
            if (Disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

		/// <summary>
		/// A non-null Tag on the clicked menu item is passed to FormActionRestrictedSecurity as the
		/// action key. When that returns true, the handler stops before any input check or query.
		/// </summary>
		private void Mnu_StateSickHoursSummary_Click(Object eventSender, EventArgs e)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

            // Both the employee and the period start must be non-empty; only the text length is
            // tested here, not its content.
            if (Text1[1].Text.Length == 0 || Text1[2].Text.Length == 0)
            {
                MBMessageBox.mbMsgBox("You need to enter an Employee and Period Start date in order to view the state sick hours summary.");
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
                return;
            }

            // Str_Num_Val converts the header texts to numbers, which are passed with the trimmed
            // period start text to GetStateSickHoursForSinglePayrollRecord.
            decimal payrollrecnum = MBString.Str_Num_Val(Text1[0].Text);
            decimal employeeRecNum = MBString.Str_Num_Val(Text1[1].Text);
            // For example, a combo value of 2 takes the branch below and queries with payroll
            // record 0, while 0 or 1 keeps the number taken from Text1[0].
            int chkrecord = (int)MBString.Str_Num_Val(PayRecCmb[0].Text);
            if (chkrecord > 1) //immediate check
            {
                //no sick hours available prior to first item in the payroll batch
                payrollrecnum = 0;

                //of course this assumes the batch date is in order, ascending
            }

            // The connection lives only for this block, which covers the query and the dialog
            // set-up. It is disposed when the block exits, also if an exception is thrown.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string dialogString = string.Empty;
                string waitingPeriodString = string.Empty;
                bool isAnyStateWithinWaitingPeriod = false;

                string doesthisnodewanthours = MiddleMan.GetField(connection, "employ", "dtehre", MBString.Str_Num_Val(Text1[1].Text).ToString(), "recnum");

                System.DateTime dateCheck = MBDate.GetDateTime(Text1[2].Text.Trim());

                // Each returned item stands for one state. The loop builds both text tables side
                // by side so the layout choice below can use either without a second query.
                List<StateSickHours> sickHoursAccruedData = ZalriRix.BusinessLogic.Payroll.GetStateSickHoursForSinglePayrollRecord(connection, employeeRecNum, payrollrecnum, Text1[2].Text.Trim());
                foreach (StateSickHours item in sickHoursAccruedData)
                {
                    string waitingPeriodDate = string.Empty;
                    // A waiting period date is filled in only when the expiration falls strictly
                    // after the period start date. An expiration on or before that date leaves the
                    // column blank and does not switch the layout.
                    if (item.WaitingPeriodExpiration.HasValue)
                    {
                        DateTime dateStart = MBDate.GetDateTime(Text1[2].Text).Date;
                        if (DateTime.Compare(item.WaitingPeriodExpiration.Value, dateStart) > 0)
                        {
                            waitingPeriodDate = MBDate.FormatDate(item.WaitingPeriodExpiration.Value);
                            isAnyStateWithinWaitingPeriod = true;

                        }
                    }

                    // Each state adds seven tab-separated fields ending in a carriage return:
                    // state, accrued previously, accrued this check, their sum, annual limit,
                    // taken previously and available. For example, 20 previously and 4 this check
                    // give a total column of 24.
                    dialogString = dialogString + item.State + "\t"
                        + MBString.Str_Fmt_Cur(item.HoursAccrued_Total) + "\t"
                        + MBString.Str_Fmt_Cur(item.HoursAccrued_ThisCheck) + "\t"
                        + MBString.Str_Fmt_Cur(item.HoursAccrued_Total + item.HoursAccrued_ThisCheck) + "\t"
                        + MBString.Str_Fmt_Cur(item.TakenLimit) + "\t"
                        + MBString.Str_Fmt_Cur(item.HoursTaken) + "\t"
                        + MBString.Str_Fmt_Cur(item.HoursAvailable_IncludingThisCheck) + "\r";

                    // In the nine-field table, the available hours go in the pending column and
                    // 0.00 in the last column while the item reports it is within its waiting
                    // period. Otherwise the two are swapped, so the available figure appears in
                    // exactly one of the last two columns.
                    if (item.IsWithinWaitingPeriod)
                    {
                        waitingPeriodString = waitingPeriodString + item.State + "\t" + waitingPeriodDate + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursAccrued_Total) + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursAccrued_ThisCheck) + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursAccrued_Total + item.HoursAccrued_ThisCheck) + "\t"
                            + MBString.Str_Fmt_Cur(item.TakenLimit) + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursTaken) + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursAvailable_IncludingThisCheck) + "\t0.00\r";
                    }
                    else
                    {
                        waitingPeriodString = waitingPeriodString + item.State + "\t" + waitingPeriodDate + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursAccrued_Total) + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursAccrued_ThisCheck) + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursAccrued_Total + item.HoursAccrued_ThisCheck) + "\t"
                            + MBString.Str_Fmt_Cur(item.TakenLimit) + "\t"
                            + MBString.Str_Fmt_Cur(item.HoursTaken) + "\t0.00\t"
                            + MBString.Str_Fmt_Cur(item.HoursAvailable_IncludingThisCheck) + "\r";
                    }
                }

                // Display Msgbox for Results
                GlobalConstants.DlgDta = dialogString;
                GlobalConstants.DlgTag = "";
                GlobalConstants.DlgTxt = "";
                GlobalConstants.DlgEdt = 0;

                // All the shared Dlg fields are assigned before the Frm_Shw_Frm call below, and
                // the DlgDta value set above is overwritten in either branch.
                GlobalConstants.DlgTtl = "State Sick Hours Available";
                // The layout follows isAnyStateWithinWaitingPeriod, which comes from comparing
                // expiration dates with the period start rather than from IsWithinWaitingPeriod.
                if (isAnyStateWithinWaitingPeriod)
                {
                    GlobalConstants.TripleHeightHeaderRow = true;
                    // One |-separated header per column, with \n splitting a title over lines.
                    // After Row, its nine columns must match the nine fields of each
                    // waitingPeriodString row.
                    GlobalConstants.DlgFmt = "Row |<State  |<Waiting Period\nExpiration |>Hours Accrued\nPreviously |>Hours Accrued\nThis Check |>Hours Accrued\nTotal |>Hours Taken\nAnnual Limit |>Hours Taken\nPreviously |>Hours Available\nFor This Check\nPending Waiting Period |>Hours Available\nFor This Check ";
                    GlobalConstants.DlgDta = waitingPeriodString;
                }
                else
                {
                    GlobalConstants.DoubleHeightHeaderRow = true;
                    // After Row, this format has seven headers, matching the seven fields of each
                    // dialogString row.
                    GlobalConstants.DlgFmt = "Row |<State  |>Hours Accrued\nPreviously |>Hours Accrued\nThis Check |>Hours Accrued\nTotal |>Hours Taken\nAnnual Limit |>Hours Taken\nPreviously |>Hours Available\nFor This Check";
                    GlobalConstants.DlgDta = dialogString;
                }

                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }

        /// <summary>
        /// Returns false as soon as the user answers No to a warning, otherwise true. It also
        /// returns true when no payded row has taxtyp 23 or no grid row matches. Items in
        /// sickHoursInfo are changed in place by the recalculation below.
        /// </summary>
        private bool VerifyStateSickHoursTaken(NorveTor.SQL.Connection connection, List<StateSickHours> sickHoursInfo)
        {
            Dictionary<int, string> stateMapping = new Dictionary<int, string>();
            string selectcoredeductionReportFileds = "recnum,taxste";

            // Maps each payded row with taxtyp 23 to its taxste state, read in recnum order.
            string StateHoursLimitAccruedOnSQL = "Select " + selectcoredeductionReportFileds + " from payded where taxtyp = 23 order by recnum";

            string[] selectReportvalueData = new string[4];

            bool trimString = true;
            bool includeColumnNameInResult = true;
            RowData stateSickLimitData = MiddleMan_Extensions.ReadData(connection, StateHoursLimitAccruedOnSQL, trimString, includeColumnNameInResult);
        List<string> sickLimitDataList = stateSickLimitData.GetFieldData();

        foreach (string item in sickLimitDataList)
        {
            selectReportvalueData = MBString.ConvertToStringArray(item);
            // Fields at indexes 1 and 2 of each converted row are used as recnum and state.
            // Dictionary.Add throws ArgumentException if the same recnum is read twice.
            stateMapping.Add((int)MBString.Str_Num_Val(selectReportvalueData[1]), selectReportvalueData[2]);
        }


        if (stateMapping.Count > 0)
            {

                decimal employeeRecNum = MBString.Str_Num_Val(Text1[1].Text);
                DateTime dateCheck = MBDate.GetDateTime(Text1[2].Text);


                // The row count from Fnd_Lst bounds both grid scans, which start at row 1 so row 0
                // is never checked.
                int gridTotalRows = GridManager.Fnd_Lst(Grid2);

                foreach (KeyValuePair<int, string> reportLabel in stateMapping)
                {
                    for (int i = 1; i <= gridTotalRows; i++)
                    {
                        // A row qualifies when its column 1 holds this mapped recnum and its
                        // column 3 amount is positive. Rows with zero or negative amounts raise no
                        // warning.
                        if ((int)MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 1)) == reportLabel.Key && MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 3)) > 0)
                        {
                            string calcState = reportLabel.Value;
                            decimal HoursAccrued_ThisCheck = 0;

                            Dictionary<string, string> data = new Dictionary<string, string>();
                            // The paired code is the payded row with taxtyp 22 and the same state.
                            // Its recnum is looked up again for every qualifying grid row.
                            data.Add("taxtyp", "22");
                            data.Add("taxste", calcState);
                            string RecNum = MiddleMan.GetField(connection, "payded", "recnum", data);

                            int recNum = (int)MBString.Str_Num_Val(RecNum);
                            // With no such code, or no grid row carrying it,
                            // HoursAccrued_ThisCheck stays 0. Because of the break, the first grid
                            // row carrying the code supplies the amount.
                            if (recNum > 0)
                            {
                                for (int j = 1; j <= gridTotalRows; j++)
                                {
                                    if ((int)MBString.Str_Num_Val(Grid2.get_TextMatrix(j, 1)) == recNum)
                                    {
                                        HoursAccrued_ThisCheck = MBString.Str_Num_Val(Grid2.get_TextMatrix(j, 3)); // amount column
                                        break;
                                    }
                                }
                            }

                            // Find returns the first item for the state, or null. With null, the
                            // defaults leave isWithinWaitingPeriod false and available hours at 0,
                            // so any positive amount raises the exceeds warning showing 0
                            // available.
                            StateSickHours stateInfoForWaitingPeriod = sickHoursInfo.Find(x => x.State == calcState);
                            string waitingPeriodNotedIfAny = "expired";
                            string waitingPeriodDateIfAny = string.Empty;
                            decimal hoursAvailableAfterWaitingPeriod = 0;
                            decimal hoursAvailableIncludingCurrentCheck = 0;
                            bool isWithinWaitingPeriod = false;

                            if (stateInfoForWaitingPeriod != null)
                            {
                                // recalc hours available here because the user might have updated the amount in the calcs grid, showing a negative hours available balance
                                stateInfoForWaitingPeriod.HoursAccrued_ThisCheck = HoursAccrued_ThisCheck;
                                // Order matters here: the grid's accrual for this check has to be
                                // stored before CalculateHoursAvailable runs with the header date,
                                // since both available figures are read only afterwards.
                                stateInfoForWaitingPeriod.CalculateHoursAvailable(dateCheck);
                                // Outside the waiting period the recalculated balance is used.
                                // Inside it, 0 is kept here because the two waiting period
                                // messages compare against hoursAvailableIncludingCurrentCheck
                                // instead.
                                hoursAvailableAfterWaitingPeriod = stateInfoForWaitingPeriod.IsWithinWaitingPeriod
                                    ? 0
                                    : stateInfoForWaitingPeriod.HoursAvailable_IncludingThisCheck;
                                hoursAvailableIncludingCurrentCheck = stateInfoForWaitingPeriod.HoursAvailable_IncludingThisCheck;
                                isWithinWaitingPeriod = stateInfoForWaitingPeriod.IsWithinWaitingPeriod;

                                waitingPeriodNotedIfAny = "expired";
                                if (stateInfoForWaitingPeriod.WaitingPeriodExpiration.HasValue) // based on right join so likely not null
                                {
                                    waitingPeriodDateIfAny = MBDate.FormatDate(stateInfoForWaitingPeriod.WaitingPeriodExpiration.Value);

                                    // The expires or expired wording compares the expiration with
                                    // today's date, not with dateCheck.
                                    if (DateTime.Compare(stateInfoForWaitingPeriod.WaitingPeriodExpiration.Value.Date, DateTime.Now.Date) > 0)
                                    {
                                        // still in waiting period based on current date
                                        waitingPeriodNotedIfAny = "expires";
                                    }
                                }
                            }


                            // Worked cases with 6 hours available: inside the waiting period, an
                            // amount of 4 gives the waiting period warning, while 10 adds the
                            // exceeds text. Outside it, 10 warns and 6 does not, since only a
                            // strictly larger amount counts.
                            decimal amountToAccrue = MBString.Str_Num_Val(Grid2.get_TextMatrix(i, 3));
                            string confirmationMessageIfAny = string.Empty;

                            ////stricter message if within waiting period
                            if (isWithinWaitingPeriod
                                && amountToAccrue <= hoursAvailableIncludingCurrentCheck)
                            {
                                confirmationMessageIfAny = "Warning: The employee is eligible for using sick hours in " + calcState + " only after the waiting period " + waitingPeriodNotedIfAny + " on " + waitingPeriodDateIfAny + ".\n\n"
                                                + "See Row " + i + " on the Calculations tab.\n\n"
                                                + "Do you want to save anyway?";
                            }
                            else if (isWithinWaitingPeriod
                                && amountToAccrue > hoursAvailableIncludingCurrentCheck)
                            {
                                confirmationMessageIfAny = "Warning: The employee is eligible for using sick hours in " + calcState + " only after the waiting period " + waitingPeriodNotedIfAny + " on " + waitingPeriodDateIfAny + ".\n\n"
                                                + "In addition, the entered Amount for '" + Grid2.get_TextMatrix(i, 1) + "' exceeds the " + MBString.Str_Fmt_Cur(hoursAvailableIncludingCurrentCheck) + " sick hours that are pending the expiration of the waiting period. (The " + MBString.Str_Fmt_Cur(hoursAvailableIncludingCurrentCheck) + " pending hours available includes those hours accrued on this payroll record.)\n\n"
                                                + "See Row " + i + " on the Calculations tab.\n\n"
                                                + "Do you want to save anyway?";
                            }
                            else if (!isWithinWaitingPeriod
                                && amountToAccrue > hoursAvailableAfterWaitingPeriod)
                            {
                                confirmationMessageIfAny = "Warning: The entered Amount for '" + Grid2.get_TextMatrix(i, 1) + "' exceeds the " + MBString.Str_Fmt_Cur(hoursAvailableAfterWaitingPeriod) + " sick hours available. (The " + MBString.Str_Fmt_Cur(hoursAvailableAfterWaitingPeriod) + " hours available includes those hours accrued on this payroll record.)\n\n"
                                                + "See Row " + i + " on the Calculations tab.\n\n"
                                                + "Do you want to save anyway?";
                            }

                            if (confirmationMessageIfAny.Length > 0)
                            {
                                // Before asking, the form switches to the calculations tab and
                                // places row i, column 3 under focus, so the cell behind the
                                // warning is in view while the user decides.
                                SSTab1.SelectedIndex = 1; // calculations tab
                                Grid2.Row = i;
                                Grid2.Col = 3; // AMT
                                FormManager.Frm_Set_Fcs(Grid2);
                                this.Cursor = Cursors.Default;

                                // Yes/No with No as the default button; 7 is the No answer
                                if (MBMessageBox.mbMsgBox(confirmationMessageIfAny, 260) == MBMessageBox.mbNo)
                                    return false;
                            }
                        }
                    }
                }
            }

            // Reached when every warning was accepted or none was raised.
            return true;
        }

        #endregion Methods
    }
}
