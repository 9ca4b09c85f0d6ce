/*
 * Responds to a click in the report list by loading the chosen report file and preparing the print
 * form for it. On the first tab, the handler matches the selected name against List1 to get the
 * report file name. It then reads the file's header lines in a fixed order and records them in a
 * shared PreviousReport object. That object's IsNewFieldList, IsNewCriteria, IsNewOptions and
 * IsNewChecks flags decide whether the criteria rows, option buttons and check boxes are rebuilt
 * or only refreshed from saved values. After that come the form design list, saved user defaults,
 * per-report menu and lock settings, values passed in through FldName and FldValue, and the
 * current project from an open Frm6_12. On the other tab, the handler mirrors the sample selection
 * and loads the sample report instead.
 */
namespace ZalriRix.MasterBuilder.Forms.Common
{
    using NorveTor.SQL;
    using ZalriRix.DataAccess;
    using ZalriRix.MasterBuilder;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.Forms.ProjectManagement;
    using ZalriRix.MasterBuilder.IO;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.Messaging;
    using ZalriRix.PathUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class ReportPrinting : VbxForm
    {
        #region Event Handlers

        /// <summary>
        /// Rebuilds or refreshes the whole selection area for the clicked report. State written
        /// here, such as GlobalConstants.RptFnm, NumSel, JobRow, _previousReport and _lastJobRows,
        /// is read again on the next click to decide what can be reused. Any exception escaping the
        /// body, including a failed int.Parse of the group settings, ends in the single message box
        /// in the outer catch.
        /// </summary>
        private void lst_Report_Click(object eventSender, EventArgs eventArgs)
        {
            // One connection serves the whole handler: it is passed to AddNewRowOfControls for
            // each new criteria row and used for the current fiscal year lookup in the per-report
            // switch.
            using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Most of these locals are reused for several purposes further down; for example
                // BodTxt first holds the report body line and later the saved comparison text of
                // each criteria row.
                int y = 0;
                string BodTxt = string.Empty;
                int c = 0;
                int m = 0;
                string TmpVal = string.Empty;
                int f = 0;
                string ClcNme = string.Empty;
                string ClcVal = string.Empty;
                string lastJobFld = string.Empty;
                int NewSel = 0;
                string FldNme = string.Empty;
                string FullNm = string.Empty;
                string StrDat = string.Empty;
                string ErrMsg = string.Empty;
                string NonTxt = string.Empty;
                string Slshs = string.Empty;
                string t = string.Empty;
                string TstKey = string.Empty;
                string TxtStr = string.Empty;
                string TxtVal = string.Empty;
                string TxtVl2 = string.Empty;
                string Upr = string.Empty;
                string Val1 = string.Empty;
                string VlTmp = string.Empty;
                // JobCnt and jobRows form a one-based list of the criteria rows that select job
                // cost records: slot 0 is never filled, so the array always has JobCnt + 1
                // entries.
                int JobCnt = 0;
                int[] jobRows = null;
                bool isPOH12Period = false;

                try
                {
                    MiddleMan.FldPrp con;
                    con = new MiddleMan.FldPrp();
                    int tstCtl = 0;
                    // Tab 0 is the run tab where criteria are built; any other tab only
                    // synchronises the sample list with the run list.
                    if (SSTab1.SelectedIndex == 0)
                    {
                        con = new MiddleMan.FldPrp();
                        // RptLns gets a fresh 101-entry buffer for each report selected.
                        RptLns = new string[101];
                        int[] jobFldCnts;
                        // jobFldCnts holds one slot per criteria row, up to 16. A row stays at 0
                        // unless it was filled from FldName below, where it is set to -1. Only
                        // rows still at 0 get the value locking applied later in the
                        // saved-selection loop.
                        jobFldCnts = new int[16];
                        ClearStatusBar();
                        // The calculation name is cleared so nothing carries over from the
                        // previously selected report.
                        GlobalConstants.RptClcNme = "";
                        // With no entries in the run list there is nothing to load, and the else
                        // branch only resets NumSel to 0.
                        if (lstReportRun.Items.Count > 0)
                        {
                            int x;
                            {
                                x = 0;
                                // Each List1 entry holds the displayed report name before the
                                // first '|'. When that leading text equals the selected run-list
                                // text, Upr is left holding the rest of the entry, which is kept
                                // as the report file name.
                                while (x <= List1.Items.Count)
                                {
                                    Upr = List1.Items[x].ToString();
                                    NonTxt = MBString.Str_Nxt_Str(1, ref Upr, "|");
                                    if (NonTxt == lstReportRun.Text)
                                    {
                                        GlobalConstants.RptFnm = Upr;
                                        break;
                                    }
                                    x++;
                                }
                            }
                            // The label and the button states are updated before the file is
                            // checked, so they already reflect the new selection even if the file
                            // turns out to be missing.
                            Label4.Text = GlobalConstants.RptFnm;
                            Set_Buttons();
                            // Set_Rpt_Lck returns whether the extended period settings apply to
                            // this report. When it is false, the option and check lines read below
                            // are discarded, and period rows get a reduced comparison list.
                            bool useExtPs = Set_Rpt_Lck();
                            string reportPath = PathHelper.GetReportPath(GlobalConstants.CurUsr, GlobalConstants.RptFnm);
                            // A report that was deleted from disk after the list was filled is
                            // handled by refreshing the list and leaving before any criteria
                            // controls are touched.
                            if (!FileIO.Exist(reportPath))
                            {
                                MBMessageBox.mbMsgBox("The selected report no longer exists. The report list will now be refreshed.");
                                LoadReportsList(string.Empty);
                                return;
                            }
                            // The report form name is read with the report's header and used again once
                            // the reader is closed.
                            string reportFormName = string.Empty;
                            // The reader is disposed before the slower control work starts; only
                            // values copied into locals and fields are used after this block.
                            using (GenReader d = new GenReader(reportPath))
                            {
                                string RptDsc = d.ReadLine();
                                string version = string.Empty;
                                // An optional first line marks the file format. For a line such as
                                // "[Version 2]", the character at index 9 is "2". The real
                                // description is then on the following line.
                                if (RptDsc.IndexOf("[Version") >= 0)
                                {
                                    version = RptDsc.Substring(9, 1);
                                    RptDsc = d.ReadLine();
                                }

                                // Only the text before the first '~' is used as the email title,
                                // so a description "Sales~extra" gives "Sales".
                                EmailReportTitle = RptDsc;
                                if (EmailReportTitle.Contains("~"))
                                {
                                    EmailReportTitle = EmailReportTitle.Substring(0, EmailReportTitle.IndexOf("~"));
                                }

                                // From here each ReadLine takes the next header line, so the order
                                // of these assignments must match the file layout exactly. The
                                // lines are key, form name, table tree, field records, table list,
                                // criteria field names, grouping, sorting, option pairs, check
                                // pairs and saved selections.
                                TstKey = d.ReadLine();
                                reportFormName = d.ReadLine();
                                TblTre = d.ReadLine();
                                GlobalConstants.RepFld = d.ReadLine(); //Report Field Records
                                TblLst = d.ReadLine();
                                FldNme = d.ReadLine();
                                GlobalConstants.RepGrp = d.ReadLine(); //Report Grouping Fields
                                GlobalConstants.RepSrt = d.ReadLine(); //Report Sorting Fields
                                Slshs = d.ReadLine();
                                TxtVl2 = d.ReadLine();
                                StrDat = d.ReadLine();
                                // Emptying the option and check strings here makes the option and
                                // check loops further down add nothing for this report.
                                if (!useExtPs)
                                {
                                    Slshs = string.Empty;
                                    TxtVl2 = string.Empty;
                                }
                                // A custom note read from the same reader replaces the sample
                                // area: the note is shown in txtSample and the horizontal
                                // scrollbar is hidden.
                                reportNote = FileIO.GetCustomReportNote(d);
                                if (!string.IsNullOrEmpty(reportNote))
                                {
                                    txtSample.Visible = true;
                                    HScroll1.Visible = false;
                                    txtSample.Text = reportNote;
                                }
                                else
                                {
                                    txtSample.Visible = false;
                                }

                                // Version 2 files store the two group numbers before the body
                                // text, while other files store them after it. Reading them in the
                                // wrong order would hand the body text to int.Parse and fail into
                                // the outer catch.
                                if (version != "2")
                                {
                                    BodTxt = d.ReadLine();
                                    GlobalValues.GrpFrm = int.Parse(d.ReadLine());
                                    GlobalValues.GrpPge = int.Parse(d.ReadLine());
                                }
                                else
                                {
                                    GlobalValues.GrpFrm = int.Parse(d.ReadLine());
                                    GlobalValues.GrpPge = int.Parse(d.ReadLine());
                                    BodTxt = d.ReadLine();
                                }

                                // Whether a period selection is required depends on the criteria
                                // fields, the body text and the report file name. This result is
                                // later passed to SkipPeriodDefault to decide whether period
                                // combos receive default values.
                                isPOH12Period = ReportUtilities.DeterminePeriodRequired(FldNme, BodTxt, ReportUtilities.RequirePeriodSelection(GlobalConstants.RptFnm));
                                // The PreviousReport instance lives across clicks. It is created
                                // on the first load and updated afterwards, and its IsNew flags
                                // drive the rebuild-or-reuse choices below.
                                if (_previousReport == null)
                                {
                                    _previousReport = new PreviousReport(FldNme, Slshs, TxtVl2, StrDat, isPOH12Period);
                                }
                                else
                                {
                                    _previousReport.Update(FldNme, Slshs, TxtVl2, StrDat, isPOH12Period);
                                }
                            }

                            // A blank panel the size of Picture2's visible area, less any visible
                            // scrollbar, is laid over the criteria area while its controls are
                            // rebuilt. The panel goes away when the using block disposes it.
                            Cursor = Cursors.WaitCursor;
                            using (Panel tmpPanel = new Panel())
                            {
                                tmpPanel.BackColor = Picture2.BackColor;
                                tmpPanel.Parent = Picture2;
                                int verScrWid = Picture2.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0,
                                    horScrHgt = Picture2.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0;
                                tmpPanel.Size = new System.Drawing.Size((Picture2.Width) - verScrWid, (Picture2.Height) - horScrHgt);
                                tmpPanel.BringToFront();
                                // DoEvents and the short sleep give the covering panel a chance to
                                // paint before the control work begins.
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(200);

                                // A changed field list means every criteria row is recreated from
                                // FldNme; otherwise the existing rows are kept and only their
                                // values are refreshed.
                                if (_previousReport.IsNewFieldList)
                                { // handle first row of controls
                                    ClearCriteriaControls();
                                    mSelectionTextTabOrder.Clear();
                                    // Tab indexes start at 1 and are handed out in row order as
                                    // visible criteria controls are created.
                                    JobRow = 0;
                                    tstCtl = 1;
                                    NewSel = 0;
                                    // FldNme is consumed one comma-separated field at a time until
                                    // it is empty. A field rejected by IsValidField gets no row,
                                    // so NewSel counts only the rows actually created.
                                    while (FldNme.Length > 0)
                                    {
                                        TxtStr = MBString.Str_Nxt_Str(1, ref FldNme, ",");
                                        if (DataDefs.IsValidField(TxtStr, true))
                                        {
                                            bool isPeriodTableDotField = MiddleMan.IsPeriodTableDotField(TxtStr);
                                            // A field from a period table gets PeriodCombo
                                            // controls for both criteria; any other field gets
                                            // VbxTextBox controls. The cast below must match the
                                            // kind created here.
                                            AddNewRowOfControls(cn, NewSel, isPeriodTableDotField, isPOH12Period);
                                            if (isPeriodTableDotField)
                                            {
                                                ((PeriodCombo)FirstCriteria[NewSel]).DataField = TxtStr;
                                                ((PeriodCombo)SecondCriteria[NewSel]).DataField = TxtStr;
                                            }
                                            else
                                            {
                                                ((VbxTextBox)FirstCriteria[NewSel]).DataField = TxtStr;
                                                ((VbxTextBox)SecondCriteria[NewSel]).DataField = TxtStr;
                                            }
                                            // Dbs_Get_Prp_New fills con with the field's type,
                                            // value limits, related field and descriptions, which
                                            // drive every decision below for this row.
                                            MiddleMan.Dbs_Get_Prp_New(ref TxtStr, ref con);
                                            // Rows whose field or related field is the job cost
                                            // record number are remembered so an open project
                                            // window can fill them in at the end of this handler.
                                            // For example, a first such field in row 3 gives
                                            // JobCnt 1, jobRows {0, 3} and JobRow 3.
                                            if (con.RelFld == "actrec.recnum" || TxtStr == "actrec.recnum")
                                            { //jobcost
                                                if (TxtVal.Trim().Length == 0 && Val1.Trim().Length == 0)
                                                {
                                                    JobCnt++;
                                                    Array.Resize(ref jobRows, JobCnt + 1);
                                                    jobRows[JobCnt] = NewSel;
                                                    JobRow = NewSel;
                                                }
                                            }
                                            // Service call and equipment rental both point at the
                                            // same row here, so ClnRow and EqpRow always end up
                                            // equal.
                                            if (con.RelFld == "reccln.recnum" || TxtStr == "reccln.recnum")
                                            { //service call or equipment rental
                                                ClnRow = NewSel;
                                                EqpRow = NewSel;
                                            }
                                            if (con.RelFld == "lgract.recnum" || TxtStr == "lgract.recnum")
                                            { //activities
                                                ActRow = NewSel;
                                            }
                                            try
                                            {
                                                // A numeric field with a high value of 1 is a yes/no
                                                // check. Its text criteria are hidden, the row is
                                                // driven only by the Checked or Not Checked choice
                                                // in Combo5, and it takes no tab index.
                                                if (con.FldTyp == "N" && con.HghVal == 1)
                                                { //yes/no check
                                                    FirstCriteria[NewSel].Visible = false; //checkbox
                                                    SecondCriteria[NewSel].Visible = false; //checkbox
                                                }
                                                else
                                                {
                                                    FirstCriteria[NewSel].Visible = true;
                                                    FirstCriteria[NewSel].TabIndex = tstCtl;
                                                    // mSelectionTextTabOrder maps each visible row to
                                                    // the tab index its first criterion received.
                                                    mSelectionTextTabOrder.Add(NewSel, tstCtl);
                                                    tstCtl++;
                                                }
                                                // The label uses the user-defined or localized
                                                // description when one exists, falling back through
                                                // the three descriptions in con.
                                                FullNm = DBFunctions.GetUserDefOrLocalizedDataIfExists(con.FldDsc, con.UsrDsc, con.CanDsc);
                                                Label1[NewSel].Text = FullNm + " ";
                                                FirstCriteria[NewSel].Enabled = true;
                                                SecondCriteria[NewSel].Enabled = true;
                                                Combo5[NewSel].Items.Clear();
                                                if (con.FldTyp == "N" && con.HghVal == 1)
                                                { //yes/no check
                                                    Combo5[NewSel].Items.Add("Checked");
                                                    Combo5[NewSel].Items.Add("Not Checked");
                                                }
                                                else
                                                {
                                                    Combo5[NewSel].Items.Add("Equal");
                                                    Combo5[NewSel].Items.Add("Greater");
                                                    Combo5[NewSel].Items.Add("Less");
                                                    Combo5[NewSel].Items.Add("Greater or =");
                                                    Combo5[NewSel].Items.Add("Less or =");
                                                    Combo5[NewSel].Items.Add("Not equal");
                                                    switch (con.FldTyp)
                                                    {
                                                        case "C":
                                                        case "I":
                                                        case "S":
                                                            Combo5[NewSel].Items.Add("Contains");
                                                            SecondCriteria[NewSel].Visible = false;
                                                            break;
                                                        case "N":
                                                            Combo5[NewSel].Items.Add("Between");
                                                            // Period fields get no In List or '<> Zero'. They
                                                            // get '= Zero' only when extended period settings
                                                            // are off.
                                                            if (!isPeriodTableDotField)
                                                            {
                                                                Combo5[NewSel].Items.Add("In List");
                                                                Combo5[NewSel].Items.Add("= Zero");
                                                                Combo5[NewSel].Items.Add("<> Zero");
                                                            }
                                                            else if (!useExtPs)
                                                            {
                                                                Combo5[NewSel].Items.Add("= Zero");
                                                            }
                                                            SecondCriteria[NewSel].Visible = true;
                                                            SecondCriteria[NewSel].TabIndex = tstCtl;
                                                            tstCtl++;
                                                            break;
                                                        case "D":
                                                            Combo5[NewSel].Items.Add("Between");
                                                            SecondCriteria[NewSel].TabIndex = tstCtl;
                                                            tstCtl++;
                                                            break;
                                                        case "Y":
                                                            Combo5[NewSel].Items.Clear();
                                                            Combo5[NewSel].Items.Add("Equal");
                                                            SecondCriteria[NewSel].Visible = false;
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    // A row labelled "Check#" gets an extra Between
                                                    // entry after the type-specific ones, whatever its
                                                    // type.
                                                    if (Label1[NewSel].Text.Trim() == "Check#")
                                                    {
                                                        Combo5[NewSel].Items.Add("Between");
                                                    }
                                                }
                                                // NewSel advances only when the whole block
                                                // completes. If an exception is swallowed by the
                                                // empty catch, the next valid field is built at the
                                                // same index.
                                                NewSel++;
                                            }
                                            catch { }
                                        }
                                    }
                                    // The counts and job rows are saved in fields so that a later
                                    // click that reuses the field list can restore them without
                                    // rebuilding.
                                    ResizeCriteriaFields();
                                    NumSel = NewSel;
                                    _lastJobRowCnt = JobCnt;
                                    if (jobRows != null)
                                    {
                                        // The copy has JobCnt + 1 entries, matching the one-based
                                        // layout of jobRows.
                                        _lastJobRows = new int[JobCnt + 1];
                                        jobRows.CopyTo(_lastJobRows, 0);
                                    }
                                    else
                                    {
                                        _lastJobRows = null;
                                    }
                                }
                                else
                                { //use saved settings
                                    // Saved criteria come from the PreviousReport as one
                                    // tab-separated string consumed row by row. For each row the
                                    // code takes the comparison text, then the first value, then
                                    // the second value, and then discards one further field.
                                    t = string.Empty;
                                    lastJobFld = string.Empty;
                                    ClcNme = string.Empty;
                                    ClcVal = string.Empty;
                                    t = _previousReport.GetCriteria;
                                    for (f = 0; f < FirstCriteria.Count; f++)
                                    {
                                        bool isPeriodCombo = (FirstCriteria[f] is PeriodCombo);
                                        ClcVal = MBString.Str_Nxt_Str(3, ref t, "\t");
                                        // The saved comparison is selected in Combo5, passing the
                                        // combo's current enabled state.
                                        Combo5[f].SetSelectionToFixedText(ClcVal, Combo5[f].Enabled);
                                        lastJobFld = MBString.Str_Nxt_Str(1, ref t, "\t");
                                        ClcNme = MBString.Str_Nxt_Str(1, ref t, "\t");
                                        MBString.Str_Nxt_Str(1, ref t, "\t");
                                        // An empty saved first value clears a text box. For a
                                        // period combo, the default period is applied unless
                                        // SkipPeriodDefault says otherwise, in which case the
                                        // combo is left with no selection. Either way the row is
                                        // re-enabled.
                                        if (lastJobFld.Length == 0)
                                        {
                                            if (!isPeriodCombo)
                                            {
                                                FirstCriteria[f].Text = string.Empty;
                                                FirstCriteria[f].Enabled = true;
                                            }
                                            else
                                            {
                                                if (!SkipPeriodDefault(isPOH12Period))
                                                {
                                                    PeriodCombo.DefaultCombo((PeriodCombo)FirstCriteria[f], lastJobFld);
                                                }
                                                else
                                                {
                                                    ((PeriodCombo)FirstCriteria[f]).SelectedIndex = -1;
                                                }
                                                FirstCriteria[f].Enabled = true;
                                            }
                                            Combo5[f].Enabled = true;
                                        }
                                        else
                                        {
                                            // Non-empty saved values are written back only when
                                            // the criteria have not changed; when they have, the
                                            // saved-selection loop below sets the values instead.
                                            if (_previousReport.IsNewCriteria == false)
                                            {
                                                if (!isPeriodCombo)
                                                {
                                                    FirstCriteria[f].Text = lastJobFld;
                                                }
                                                else if (!SkipPeriodDefault(isPOH12Period))
                                                {
                                                    PeriodCombo.DefaultCombo((PeriodCombo)FirstCriteria[f], lastJobFld);
                                                }
                                            }
                                        }
                                        // The second value follows the same rules as the first,
                                        // except that an empty period combo is always cleared
                                        // rather than defaulted.
                                        if (ClcNme.Length == 0)
                                        {
                                            if (!isPeriodCombo)
                                            {
                                                SecondCriteria[f].Text = string.Empty;
                                                SecondCriteria[f].Enabled = true;
                                            }
                                            else
                                            {
                                                ((PeriodCombo)SecondCriteria[f]).SelectedIndex = -1;
                                                SecondCriteria[f].Enabled = true;
                                            }
                                        }
                                        else
                                        {
                                            if (_previousReport.IsNewCriteria == false)
                                            {
                                                if (!isPeriodCombo)
                                                {
                                                    SecondCriteria[f].Text = ClcNme;
                                                }
                                                else if (!SkipPeriodDefault(isPOH12Period))
                                                {
                                                    PeriodCombo.DefaultCombo((PeriodCombo)SecondCriteria[f], ClcNme);
                                                }
                                            }
                                        }
                                    }
                                    // Reused rows keep their count, and the job rows come back
                                    // from the copy saved when the field list was last built.
                                    NumSel = FirstCriteria.Count;
                                    NewSel = FirstCriteria.Count;
                                    JobCnt = _lastJobRowCnt;
                                    if (_lastJobRows != null)
                                    {
                                        jobRows = new int[JobCnt + 1];
                                        _lastJobRows.CopyTo(jobRows, 0);
                                    }
                                }

                                // Saved selections from the report file are applied when the rows
                                // or criteria are new, or when isCodedAccountingReport reports
                                // true for these rows.
                                if (_previousReport.IsNewFieldList || _previousReport.IsNewCriteria || isCodedAccountingReport(FirstCriteria, useExtPs))
                                { //handle previous selections
                                    string str_Arr = string.Empty;
                                    // StrDat supplies six tab-separated fields per row, in this
                                    // order: And/Or, the Combo7 value, the comparison text, the
                                    // first value, the second value and the Combo4 value.
                                    for (str_Arr = string.Empty, c = 0; c < FirstCriteria.Count; c++)
                                    {
                                        str_Arr = string.Empty;
                                        str_Arr = MBString.Str_Nxt_Str(1, ref StrDat, "\t");
                                        if (str_Arr == string.Empty)
                                        {
                                            // An empty And/Or value is stored as "And" so the
                                            // And/Or combos for this row still get a valid value.
                                            str_Arr = "And"; //set And/Or so the And/Or Combos will be correct
                                        }
                                        Combo6.Add(str_Arr);
                                        Combo7.Add(MBString.Str_Nxt_Str(1, ref StrDat, "\t"));
                                        BodTxt = MBString.Str_Nxt_Str(1, ref StrDat, "\t");
                                        TxtVal = MBString.Str_Nxt_Str(1, ref StrDat, "\t");
                                        Val1 = MBString.Str_Nxt_Str(1, ref StrDat, "\t");
                                        Combo4.Add(MBString.Str_Nxt_Str(1, ref StrDat, "\t"));

                                        // Text boxes take the saved values directly. Period combos
                                        // receive them as defaults only when SkipPeriodDefault
                                        // allows it.
                                        if (FirstCriteria[c] is VbxTextBox)
                                        {
                                            FirstCriteria[c].Text = TxtVal;
                                            SecondCriteria[c].Text = Val1;
                                        }
                                        else
                                        {
                                            if (!SkipPeriodDefault(isPOH12Period))
                                            {
                                                PeriodCombo.DefaultCombo((PeriodCombo)FirstCriteria[c], TxtVal);
                                                PeriodCombo.DefaultCombo((PeriodCombo)SecondCriteria[c], Val1);
                                            }
                                        }
                                        if (BodTxt.Length > 0)
                                        {
                                            // With extended period settings, a period row must
                                            // match its saved comparison exactly, and the combo is
                                            // then locked. If nothing matches, x ends equal to the
                                            // item count, and the handler stops after showing the
                                            // row number if the form is already shown.
                                            if ((FirstCriteria[c] is PeriodCombo) & useExtPs)
                                            { //period field
                                                for (x = 0; x <= Combo5[c].Items.Count - 1; x++)
                                                {
                                                    if (BodTxt == Combo5[c].Items[x].ToString())
                                                    {
                                                        Combo5[c].SelectedIndex = x;
                                                        Combo5[c].Enabled = false;
                                                        break;
                                                    }
                                                }
                                                if (x == Combo5[c].Items.Count)
                                                {
                                                    int rowNum = c + 1;
                                                    ErrMsg = "The selection type in row " + rowNum.ToString() + " is not valid.";
                                                    if (_formHasShown)
                                                    {
                                                        MBMessageBox.mbMsgBox(ErrMsg);
                                                    }
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                // Yes/no rows only offer Checked and Not Checked, so
                                                // other saved comparisons are mapped onto them. For
                                                // example, "<> Zero" becomes Checked and "= Zero"
                                                // becomes Not Checked. "Equal" becomes Checked only
                                                // when a first value was saved, and otherwise
                                                // becomes empty, which falls through to selecting
                                                // the first item.
                                                if (Combo5[c].Items.Contains("Checked"))
                                                {
                                                    switch (BodTxt)
                                                    {
                                                        case "Checked":
                                                        case "Not Checked":
                                                            break;
                                                        case "<> Zero":
                                                            BodTxt = "Checked";
                                                            break;
                                                        case "= Zero":
                                                            BodTxt = "Not Checked";
                                                            break;
                                                        case "Not equal":
                                                        case "Less":
                                                            BodTxt = TxtVal.Length > 0 ? "Not Checked" : string.Empty;
                                                            break;
                                                        case "Between":
                                                        case "In List":
                                                        case "Equal":
                                                        case "Contains":
                                                            BodTxt = TxtVal.Length > 0 ? "Checked" : string.Empty;
                                                            break;
                                                        default:
                                                            BodTxt = string.Empty;
                                                            break;
                                                    }
                                                }

                                                // After a match, the combo is locked only for the
                                                // zero comparisons and for yes/no rows. Comparisons
                                                // that take a value, such as Greater, leave the
                                                // combo enabled so the user can still change it.
                                                if (BodTxt.Length > 0)
                                                { //selection has been found to be valid
                                                    for (y = 0; y <= Combo5[c].Items.Count - 1; y++)
                                                    {
                                                        if (BodTxt == Combo5[c].Items[y].ToString())
                                                        {
                                                            Combo5[c].SelectedIndex = y;
                                                            if (Combo5[c].Text.IndexOf("Zero") < 0 && !Combo5[c].Items.Contains("Checked"))
                                                            {
                                                                break; //selection has a value, such as greater, less and equals, leave combo enabled
                                                            }
                                                            Combo5[c].Enabled = false;
                                                            break;
                                                        }
                                                    }
                                                    // When the comparison is not in the list, the row
                                                    // falls back to Equal, and this user's saved
                                                    // printing defaults for the report are deleted
                                                    // through Mnu_DeleteDefaults_Click. If the row has
                                                    // no Equal either, y still equals the item count
                                                    // after the message, and the handler stops.
                                                    if (y == Combo5[c].Items.Count)
                                                    {
                                                        int rowNum = c + 1;
                                                        ErrMsg = "The selection type in row " + rowNum.ToString().Trim() + " is not valid.";
                                                        for (y = 0; y <= Combo5[c].Items.Count - 1; y++)
                                                        {
                                                            if (Combo5[c].Items[y].ToString() == "Equal")
                                                            {
                                                                Combo5[c].SelectedIndex = y;
                                                                Mnu_DeleteDefaults_Click(eventSender, eventArgs);
                                                                ErrMsg = ErrMsg + " The selection type has been temporarily set to 'Equal' and any saved printing defaults for this report and user have been deleted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                                                                ErrMsg = ErrMsg + "To fix the selection, click on the 'Modify Report' button and use the Report Wizard to change the selection type from '" + BodTxt + "' to a valid selection.";
                                                                break;
                                                            }
                                                        }
                                                        if (_formHasShown)
                                                        {
                                                            MBMessageBox.mbMsgBox(ErrMsg);
                                                        }
                                                        if (y == Combo5[c].Items.Count)
                                                        {
                                                            return;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    Combo5[c].SelectedIndex = 0;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no saved comparison, a period row under
                                            // extended settings is fixed to Between and locked;
                                            // every other row selects its first entry.
                                            if ((FirstCriteria[c] is PeriodCombo) & useExtPs)
                                            { //period field
                                                for (x = 0; x <= Combo5[c].Items.Count - 1; x++)
                                                {
                                                    if (Combo5[c].Items[x].ToString() == "Between")
                                                    {
                                                        Combo5[c].SelectedIndex = x;
                                                        Combo5[c].Enabled = false;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Combo5[c].SelectedIndex = 0;
                                            }
                                        }
                                        // Rows that still have a 0 in jobFldCnts are locked once
                                        // they hold saved values. The first value locks the value
                                        // and the comparison together, while the second value
                                        // locks only itself. A blank first value under a zero
                                        // comparison is hidden because the comparison needs no
                                        // value.
                                        if (jobFldCnts[c] == 0 && (FirstCriteria[c] is VbxTextBox))
                                        {
                                            if (FirstCriteria[c].Text.Length > 0)
                                            { //value, so lock field
                                                FirstCriteria[c].Enabled = false;
                                                Combo5[c].Enabled = false;
                                            }
                                            else if (Combo5[c].Text.IndexOf("Zero") >= 0)
                                            { //hide blank first value for zero, since it's not used
                                                FirstCriteria[c].Visible = false;
                                            }
                                            if (SecondCriteria[c].Text.Length > 0)
                                            { //lock second only if it has value
                                                SecondCriteria[c].Enabled = false;
                                            }
                                        }
                                    }
                                }

                                // The option buttons start below the criteria rows. With 3 rows
                                // and a dpiFactor of 1, the first option sits at (3 + 2) * 26 + 12
                                // = 142, and each further option is 22 lower, at 164, 186 and so
                                // on.
                                if (_previousReport.IsNewFieldList || _previousReport.IsNewOptions)
                                { // load option name(s) and select options
                                    x = 0;
                                    while (x < 5)
                                    { //hide all options
                                        Option1[x].Visible = false;
                                        x++;
                                    }
                                    tstCtl = 0;
                                    c = (NumSel + 2) * (int)(26 * GlobalConstants.dpiFactor) + (int)(12 * GlobalConstants.dpiFactor);
                                    while (Slshs.Length > 0)
                                    { //fill in and make visible the options needed
                                        // Slshs holds pairs of tab-separated fields: a state,
                                        // where quotes are stripped and any case of "true" means
                                        // selected, followed by the option's caption.
                                        VlTmp = MBString.Str_Nxt_Str(1, ref Slshs, "\t").Replace("\"", "").ToLower();
                                        if (VlTmp == "true")
                                        {
                                            Option1[tstCtl].Checked = true; //selected, clicked
                                        }
                                        else
                                        {
                                            Option1[tstCtl].Checked = false; //not selected
                                        }
                                        Option1[tstCtl].Text = MBString.Str_Nxt_Str(1, ref Slshs, "\t"); //fill in option text
                                        Option1[tstCtl].Top = c; //set top of controls down
                                        Option1[tstCtl].Visible = true; //make next control visible
                                        Option1[tstCtl].TabStop = false;
                                        tstCtl++;
                                        c = c + (int)(22 * GlobalConstants.dpiFactor);
                                    }
                                }
                                else
                                { //use saved settings
                                    // When the options are unchanged, only the selected state is
                                    // reapplied. The caption field is still consumed so the next
                                    // pair stays aligned.
                                    tstCtl = 0;
                                    while (Slshs.Length > 0)
                                    { //fill in and make visible the options needed
                                        VlTmp = MBString.Str_Nxt_Str(1, ref Slshs, "\t").Replace("\"", "").ToLower();
                                        if (VlTmp == "true")
                                        {
                                            Option1[tstCtl].Checked = true; //selected, clicked
                                        }
                                        else
                                        {
                                            Option1[tstCtl].Checked = false; //not selected
                                        }
                                        MBString.Str_Nxt_Str(1, ref Slshs, "\t"); //fill in option text
                                        tstCtl++;
                                    }
                                }


                                // Check boxes follow the same pattern as the options, starting one
                                // pixel lower at (NumSel + 2) * 26 * dpiFactor + 12 * dpiFactor +
                                // 1, with all five reset to hidden and unchecked first.
                                if (_previousReport.IsNewFieldList || _previousReport.IsNewChecks)
                                { // load check name(s) and select options
                                    x = 0;
                                    while (x < 5)
                                    { //hide all checks
                                        Check2[x].Visible = false;
                                        Check2[x].CheckState = CheckState.Unchecked;
                                        x++;
                                    }
                                    tstCtl = 0;
                                    m = (NumSel + 2) * (int)(26 * GlobalConstants.dpiFactor) + (int)(12 * GlobalConstants.dpiFactor) + 1;
                                    while (TxtVl2.Length > 0)
                                    { //fill in and make visible the checks needed
                                        // The stored number is cast straight to CheckState, so 0
                                        // is Unchecked, 1 is Checked and 2 is Indeterminate.
                                        Check2[tstCtl].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TxtVl2, "\t")); //selected=checked
                                        Check2[tstCtl].Text = MBString.Str_Nxt_Str(1, ref TxtVl2, "\t"); //fill in check text
                                        Check2[tstCtl].Top = m; //set top of controls down
                                        Check2[tstCtl].Visible = true;
                                        // In the SBE edition the PO sales tax check is hidden. Its
                                        // height is subtracted so that, after the usual 22 is
                                        // added, the next check takes the same position.
                                        if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.SBE && Check2[tstCtl].Text.ToUpper() == "INCLUDE PO SALES TAX")
                                        {
                                            Check2[tstCtl].Visible = false;
                                            m -= (int)(22 * GlobalConstants.dpiFactor);
                                        }
                                        tstCtl++;
                                        m = m + (int)(22 * GlobalConstants.dpiFactor);
                                    }
                                }
                                else
                                { //use saved settings
                                    // With unchanged checks, only the check states are reapplied;
                                    // the captions are read and discarded to keep the pairs
                                    // aligned.
                                    tstCtl = 0;
                                    while (TxtVl2.Length > 0)
                                    { //fill in and make visible the checks needed
                                        Check2[tstCtl].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TxtVl2, "\t")); //selected=checked
                                        MBString.Str_Nxt_Str(1, ref TxtVl2, "\t"); //fill in check text
                                        tstCtl++;
                                    }
                                }

                            } //end using tmpPanel

                            // File_GetFormDesignList fills cmbFormDesign for the report form named
                            // in the header. A false result ends the handler with the normal
                            // cursor, while an empty list only warns and lets loading continue.
                            if (FileIO.File_GetFormDesignList(ref cmbFormDesign, reportFormName))
                            { // we now need to get the corresponding design form list for this report
                                if (cmbFormDesign.Items.Count == 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to print this report. " + reportFormName + " report form is designated for this report, but no matching file(s) found.");
                                }
                                else
                                {
                                    cmbFormDesign.SelectedIndex = 0;
                                }
                            }
                            else
                            {
                                Cursor = Cursors.Default;
                                return;
                            }

                            // The page range boxes are re-enabled with the normal window colour
                            // whenever a report is loaded.
                            if (!txtFromPage.Enabled)
                            { // If the From/To controls are disabled, enable them and set the appropriate processing back color
                                txtFromPage.Enabled = true;
                                txtFromPage.BackColor = SystemColors.Window;
                                txtToPage.Enabled = true;
                                txtToPage.BackColor = SystemColors.Window;
                            }

                            SetCodedReportSelctionCriteria(NewSel);

                            Prt_Or_Lnd(); //load portrait or landscape setting
                            // The saved user defaults can only be applied once the criteria
                            // controls exist, so this call must stay after the control building
                            // above.
                            Red_Usr_Dft(); //look for saved defaults, must be after add controls start
                            Set_Job_Profit_Rpt_Period(GlobalConstants.RptFnm, NewSel);

                            // Document distribution is enabled before the per-report switch so
                            // that the switch can turn it off again for a single report.
                            if (IsDocumentAvailableForDistribution)
                            {
                                Mnu_DistributeDocument.Enabled = true;
                                mbToolBar1.SetCommandButtonEnablement("btnSendDocuments", true);
                            }

                            // Report-specific adjustments are keyed on the upper-cased report file
                            // name, and every report not listed hides the email settings menu.
                            switch (GlobalConstants.RptFnm.ToUpper())
                            {
                                case "01070021.RPF":
                                    // For this report the postyr row is locked to Equal, and the
                                    // first postyr text box is filled with the current fiscal year
                                    // read through cn.
                                    LockSelectionCriteria("postyr", "equal", NewSel);
                                    for (int r2 = 0; r2 < NewSel; r2++)
                                    {
                                        if (FirstCriteria[r2] is VbxTextBox && GetDatafieldFieldName(((VbxTextBox)FirstCriteria[r2]).DataField).Equals("postyr", StringComparison.OrdinalIgnoreCase))
                                        {
                                            FirstCriteria[r2].Text = ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(cn).ToString();
                                            break;
                                        }
                                    }
                                    break;
                                case "03040021.RPF":
                                case "03040022.RPF":
                                case "03040023.RPF":
                                case "03040024.RPF":
                                    mnuDirectDepositEmailSettings.Text = "Statement &Email Settings";
                                    mnuDirectDepositEmailSettings.Visible = true;
                                    break;
                                case "04030721.RPF":
                                case "04030821.RPF":
                                    if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.SBE)
                                    {
                                        mnuDirectDepositEmailSettings.Text = "EFT Payment &Email Settings";
                                    }
                                    else
                                    {
                                        mnuDirectDepositEmailSettings.Text = "ACH Payment &Email Settings";
                                    }
                                    mnuDirectDepositEmailSettings.Visible = true;
                                    break;
                                case "03100361.RPF":
                                    Mnu_DistributeDocument.Enabled = false;
                                    mbToolBar1.SetCommandButtonEnablement("btnSendDocuments", false);
                                    break;
                                case "05020422.RPF":
                                case "05020432.RPF":
                                case "05020437.RPF":
                                case "05020442.RPF":
                                case "05020443.RPF":
                                case "05020452.RPF":
                                case "05020457.RPF":
                                    mnuDirectDepositEmailSettings.Visible = true;
                                    break;
                                default:
                                    mnuDirectDepositEmailSettings.Visible = false;
                                    break;
                            }

                            // FldName and FldValue carry values passed in for specific fields. A
                            // text box whose DataField occurs in FldName is filled from FldValue,
                            // at the index given by the number of commas before the match plus
                            // one. For example, with FldName "a.x,b.y" and DataField "b.y", the
                            // text "a.x,b" holds one comma, so y is 2.
                            if (FldName.Length > 0)
                            {
                                for (NewSel = 0; NewSel < FirstCriteria.Count; NewSel++)
                                {
                                    if (FirstCriteria[NewSel] is VbxTextBox && FldName.IndexOf(((VbxTextBox)FirstCriteria[NewSel]).DataField) >= 0)
                                    {
                                        y = MBString.Str_Ins_Cnt(FldName.Substring(0, Math.Min(FldName.Length, FldName.IndexOf(((VbxTextBox)FirstCriteria[NewSel]).DataField) + 1)), ",") + 1;
                                        // A Not equal row keeps its own values, but the In List
                                        // check below still applies to it.
                                        if (Combo5[NewSel].Text.ToLower() != "not equal")
                                        {
                                            FirstCriteria[NewSel].Text = FldValue[y];
                                            SecondCriteria[NewSel].Text = FldValue[y];
                                        }
                                        // A passed value containing a comma is treated as a list:
                                        // the row switches to In List and hides its second value.
                                        if (FldValue[y].IndexOf(",") > -1)
                                        {//in list
                                            for (x = 0; x <= Combo5[NewSel].Items.Count - 1; x++)
                                            {
                                                if (Combo5[NewSel].Items[x].ToString() == "In List")
                                                {
                                                    Combo5[NewSel].SelectedIndex = x;
                                                    SecondCriteria[NewSel].Visible = false;
                                                    break;
                                                }
                                            }
                                        }
                                        // Marking the row with -1 records it as filled from
                                        // FldName.
                                        jobFldCnts[NewSel] = -1;
                                    }
                                }

                                // After the loop NewSel equals the number of criteria rows, and
                                // that count is what the vendor payment lock for these reports
                                // receives.
                                if (GlobalConstants.RptFnm.ToUpper() == "04030421.RPF" ||
                                    GlobalConstants.RptFnm.ToUpper() == "04030521.RPF" ||
                                    GlobalConstants.RptFnm.ToUpper() == "04030522.RPF" ||
                                    GlobalConstants.RptFnm.ToUpper() == "04030523.RPF")
                                {
                                    LockVendorPaymentSelectionCriteria(NewSel);
                                }
                            }

                            // The orientation picture reflects the portrait or landscape setting
                            // loaded earlier by Prt_Or_Lnd.
                            SetOrientationPicture(_isPortrait);
                        }
                        else
                        {
                            NumSel = 0;
                        }
                    }
                    else
                    {
                        // On the sample tab the run list follows the sample selection, and the
                        // sample is reloaded with its vertical scrollbar reset to the top.
                        lstReportRun.SelectedIndex = lstReportSample.SelectedIndex;
                        Load_Sample_Report();
                        if (VScroll1.Visible)
                        { //set scrollbar if any so at top
                            VScroll1.Value = 0;
                        }
                    }
                    // When the project window Frm6_12 is open, its current project from Text1[1]
                    // is copied into every recorded job row, reading jobRows from index 1. An In
                    // List row receives the numeric value of that text.
                    if (FormManager.Frm_Is_Opn("Frm6_12") && JobCnt > 0)
                    { //check for current project, used by Project Tools
                        TmpVal = Frm6_12.DefInstance.Text1[1].Text;
                        for (int r2 = 1; r2 <= JobCnt; r2++)
                        {
                            if (Combo5[jobRows[r2]].Text.ToUpper() == "IN LIST")
                            {
                                FirstCriteria[jobRows[r2]].Text = MBString.Str_Num_Val(TmpVal).ToString();
                                SecondCriteria[jobRows[r2]].Text = MBString.Str_Num_Val(TmpVal).ToString();
                            }
                            else
                            {
                                FirstCriteria[jobRows[r2]].Text = TmpVal;
                                SecondCriteria[jobRows[r2]].Text = TmpVal;
                            }
                        }
                    }

                    // The cursor is restored and the current button states are stored only on the
                    // normal path. The early returns above skip this step, apart from the form
                    // design case, which resets the cursor itself.
                    Cursor = Cursors.Arrow;
                    Cursor = Cursors.Default;
                    StoreButtonEnablements();
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // Any failure while reading or applying the report, such as a non-numeric
                    // group value, is reported with the exception text, and the form is left as it
                    // was at the point of failure.
                    MBMessageBox.mbMsgBox("Report file not found or unreadable! " + ex.Message);
                }
            }
        }
        #endregion
    }
}
