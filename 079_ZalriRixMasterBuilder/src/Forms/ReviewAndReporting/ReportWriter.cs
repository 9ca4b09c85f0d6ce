/*
 * Runs the report designer window: the drawing surface CanvasRW1 holds the report rows and
 * objects, while this form keeps the report-level settings as strings (title, primary table, form
 * design, query, group, sort, selection and criteria lists, checkbox options, notes) that
 * CreateHeader writes beside the canvas on save and ParseHeaderData reads back on open. Menu items
 * and toolbar buttons both end in PerformAction, menus through their Tag text and buttons through
 * ConvertToolButtonToAction, each with a connection opened just for that call. Startup happens in
 * Shown, which fills the table list and then either opens ModifyFile or shows the new-report
 * dialog. CanvasRW1.Changes is the shared unsaved-work flag: edits set it, loads and resets clear
 * it after filling the controls, and the close, open, new, import and print paths offer to save
 * while it is set. The WizardManager singleton is reused for the first-run wizard and for the
 * grouping/sorting and criteria steps.
 */
#nullable disable annotations
#pragma warning disable CS1591
#pragma warning disable IDE0060 // unused params
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using static System.Environment;
using static System.IO.Path;
using static System.String;

using static ZalriRix.MasterBuilder.Reporting.WizardManager.WizardStepResult;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using static ZalriRix.MasterBuilder.CodePort.Controls.Canvas;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.PathUtilities;

public partial class ReportWriter : VbxForm
{
    #region VB6FormDefInstance

    /// <summary>
    /// The lazily created shared form returned by DefInstance; it is replaced whenever the old one
    /// has been disposed.
    /// </summary>
    private static ReportWriter m_vb6FormDefInstance;
    /// <summary>
    /// True only while the DefInstance getter is running the constructor, so the constructor can
    /// register the new object as the default instance.
    /// </summary>
    private static bool m_InitializingDefInstance;

    public static ReportWriter DefInstance
    {
        get
        {
            // A null or disposed instance both lead to a fresh form, so callers never get back a
            // window that has already been closed.
            if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
            {
                // The flag is raised around the constructor call so the constructor's own check
                // stores this object in m_vb6FormDefInstance; the assignment on the next line then
                // stores the same object again.
                m_InitializingDefInstance = true;
                m_vb6FormDefInstance = new ReportWriter();
                m_InitializingDefInstance = false;
                // Marks the object as created through the shared accessor, as opposed to one built
                // with plain new.
                m_vb6FormDefInstance.mHasDefInstance = true;
            }

            return m_vb6FormDefInstance;
        }
        set
        {
            // Lets callers replace or clear the shared form; the getter recreates one on the next
            // read when null is stored.
            m_vb6FormDefInstance = value;
        }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Path of a report to open for editing straight away; when non-empty, Shown opens it instead
    /// of the new-report dialog, Open is disabled, Print just closes the form, and FormClosed hands
    /// the title back through GlobalConstants.DlgTxt.
    /// </summary>
    public String ModifyFile = String.Empty;

    /// <summary>
    /// Recently used reports as entries of the form "shared|name", "private|name" or "company|name"
    /// separated by GlobalValues.CHR165; loaded from the NewReport dialog and rewritten by
    /// SaveRecentList.
    /// </summary>
    private string _recentList = Empty;
    /// <summary>
    /// Name of the current report, as returned by the save dialog, the open call or the recent
    /// list; empty for a report that has never been saved.
    /// </summary>
    private string _fileName = Empty;
    /// <summary>
    /// Full path of the last successful save, built by GenerateFullPath; FormClosed passes it back
    /// through GlobalConstants.ReportWriterPassBackSavedFileName.
    /// </summary>
    private string _savedFileName = Empty;
    /// <summary>
    /// Keeps the previous file name across an open, so PerformAction can restore it when nothing
    /// was loaded.
    /// </summary>
    private string _lastFileName = Empty;
    private string _noteText = Empty;
    private string _title = Empty;
    private string _primaryTable = Empty;
    /// <summary>
    /// Form design file shown in txtForm; either a bare file name or a full path, depending on the
    /// drive test in btnFindForm_Click.
    /// </summary>
    private string _formDesign = Empty;
    private string _treeTables = Empty;
    /// <summary>
    /// Comma-separated query fields and tables; CreateHeader rebuilds both from the canvas and the
    /// group fields, and ReportFormatIsValid can append criteria fields to them.
    /// </summary>
    private string _queryFields = Empty;
    private string _queryTables = Empty;
    /// <summary>
    /// Comma-separated list of fields that have selection criteria; each entry's first six
    /// characters are taken as its table name.
    /// </summary>
    private string _selectFields = Empty;
    /// <summary>
    /// Comma-separated grouping fields; EditGroupingAndSorting reads at most the first three as
    /// Group1 to Group3.
    /// </summary>
    private string _groupFields = Empty;
    private string _sortFields = Empty;
    private string _options = Empty;
    private string _checkboxes = Empty;
    private string _criteria = Empty;
    /// <summary>
    /// Table list filled by ListBoxManager.PopulateTableList in Shown, keyed by six-character table
    /// name with the description shown in cmbTables as value.
    /// </summary>
    private Dictionary<string, string> _tableData = new Dictionary<string, string>();
    /// <summary>
    /// Shared wizard captured when the form is built; FormClosed calls Cancel on it.
    /// </summary>
    private WizardManager _wizard = WizardManager.DefInstance;
    /// <summary>
    /// Selected index of cmbNewForm and cmbPage, kept so CreateHeader can write them; -1 after
    /// NewPage clears the combos.
    /// </summary>
    private int _formOnGroup;
    private int _formOnPage;

    /// <summary>
    /// Use this property rather than the field when the table changes, because the setter also
    /// pushes the name to CanvasRW1.PrimaryTable and the canvas would otherwise keep the old table.
    /// </summary>
    internal string PrimaryTable
    {
        get { return _primaryTable; }
        set
        {
            _primaryTable = value;
            CanvasRW1.PrimaryTable = _primaryTable;
        }
    }
    #endregion

    public ReportWriter()
    {
        // Only the first form created can become the default instance; later forms built with new
        // stay independent.
        if (m_vb6FormDefInstance == null)
        {
            if (m_InitializingDefInstance)
                m_vb6FormDefInstance = this;
            else
            {
                // Outside the DefInstance getter, a form becomes the default instance only when it
                // is the class holding the assembly's entry point; any failure in that reflection
                // check is logged and the form is still built.
                try
                {
                    // For the start-up form, the first instance created is the default instance.
                    if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        m_vb6FormDefInstance = this;
                }
                catch (Exception ex)
                {
                  Log.Exception(ex, "", "");
                }
            }
        }
        //This call is required by the Windows Form Designer.
        InitializeComponent();
    }
    #region Event Handlers

    #region Mouse Events

    /// <summary>
    /// A positive Delta is an upward wheel turn and moves the view up by one SmallChange, clamped
    /// to 0; any other Delta moves it down, clamped to Maximum. With the designer Maximum of 85, a
    /// value of 85 stays at 85 on a downward turn.
    /// </summary>
    private void ReportWriter_MouseWheel(object sender, MouseEventArgs e)
    {
        if (e.Delta > 0)
        {
            // scroll up
            if (vScrollBar1.Value >= vScrollBar1.SmallChange)
                vScrollBar1.Value -= vScrollBar1.SmallChange;
            else
                vScrollBar1.Value = 0;
        }
        else
        {
            // scroll down
            if (vScrollBar1.Value <= vScrollBar1.Maximum - vScrollBar1.SmallChange)
                vScrollBar1.Value += vScrollBar1.SmallChange;
            else
                vScrollBar1.Value = vScrollBar1.Maximum;
        }

    }
    #endregion
    #region Fomat, Menu, and ToolBar Events

    #region Menu Commands

    /// <summary>
    /// Toolbar buttons are bound to this handler in ConfigureToolBar; the button's Name is
    /// translated into the same action text the menu items carry in their Tag.
    /// </summary>
    private void OnCommandButtonClick(System.Object sender, EventArgs e)
    {
        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            PerformAction(connection, ConvertToolButtonToAction(((ToolStripButton)sender).Name));
        }
    }

    /// <summary>
    /// Every menu item wired here must have a Tag, because its text is the action name; a missing
    /// Tag would throw on ToString.
    /// </summary>
    private void OnMenuClick(System.Object sender, EventArgs e)
    {
        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            ToolStripMenuItem mnu = (ToolStripMenuItem)sender;
            PerformAction(connection, mnu.Tag.ToString());
        }
    }

    #endregion

    /// <summary>
    /// All tools from the tool bar are converted and then performed.
    /// </summary>
    /// <param name="buttonName"></param>
    /// <returns>Action name for the tool bar button</returns>
    private string ConvertToolButtonToAction(string buttonName)
    {
        // An unknown button name leaves this empty, and PerformAction then treats the empty action
        // as a draw mode, setting Text mode and a blank mode label.
        string action = string.Empty;

        if (buttonName == "btnNew")
            action = "new";
        else if (buttonName == "btnOpenFile")
            action = "open";
        else if (buttonName == "btnSave")
            action = "save";
        else if (buttonName == "btnFont")
            action = "font";
        else if (buttonName == "btnColor")
            action = "foreColor";
        else if (buttonName == "btnAlignLeft")
            action = "align left";
        else if (buttonName == "btnAlignRight")
            action = "align right";
        else if (buttonName == "btnCalculate")
            action = "calcs";
        else if (buttonName == "btnSort")
            action = "Sort";
        else if (buttonName == "btnFilter")
            action = "Criteria";
        else if (buttonName == "btnInsertField")
            action = "insert";
        else if (buttonName == "btnInsertPicture")
            action = "Insert Picture";
        else if (buttonName == "btnPointer")
            action = "Select Objects";
        else if (buttonName == "btnDrawText")
            action = "Add Text";
        else if (buttonName == "btnDrawLine")
            action = "Draw Line";
        else if (buttonName == "btnDrawBox")
            action = "Draw Box";
        else if (buttonName == "btnNotes")
            action = "notes";
        else if (buttonName == "btnPrint")
            action = "Print";

        return action;
    }

    private void PerformAction(Connection connection, string action)
    {
        // Alignment is applied to the canvas before the switch; the switch then only updates which
        // align button looks active.
        if (action.ToLower().StartsWith("align"))
            CanvasRW1.SetAlignment(action);

        // Actions that do not act on text clear the current selection first, so a mode change or
        // dialog does not keep objects selected.
        if (!IsTextOperation(action))
            CanvasRW1.DeSelectAll();

        //  Keep Text Properties on selected text objects changed. Do not affect current new text object.
        CanvasRW1.AssignText(action);

        // Matching is on the lower-cased action, so "Sort" from the toolbar and "sort" from the
        // menu reach the same case; anything not listed is handled as a drawing mode.
        switch (action.ToLower())
        {
            case "save":
                SaveReportFile(connection);
                break;
            // _fileName is emptied during the open and restored afterwards; OpenReportFile copies
            // a newly loaded name into _lastFileName, so after the restore _fileName is the new
            // file, or the previous name when nothing was loaded.
            case "open":
                if (IsOkToProceed(connection))
                {
                    _lastFileName = _fileName;
                    _fileName = String.Empty;
                    OpenReportFile();
                    _fileName = _lastFileName;
                }
                break;
            case "close":
                ExitMenu();
                break;
            case "new":
                if (IsOkToProceed(connection))
                    NewPage(connection);
                break;
            // The swatch labels carry "foreColor" or "backColor" in their Tag, and the menu's
            // Color item carries "foreColor"; after the dialog, AssignText is called again with an
            // empty action.
            case "forecolor":
            case "backcolor":
                SelectPageColor(action);
                CanvasRW1.AssignText("");
                break;
            case "font":
                SelectFont();
                CanvasRW1.AssignText("");
                break;
            case "align left":
                mbToolBar1.UpdateCommandActiveState("btnAlignLeft", new[] { "btnAlignRight" });
                break;
            case "align right":
                mbToolBar1.UpdateCommandActiveState("btnAlignRight", new[] { "btnAlignLeft" });
                break;
            case "print":
                if (IsOkToProceed(connection))
                    Print();
                break;
            case "calcs":
                if (IsTableSelected())
                    ShowCalcFieldScreen();
                break;
            // Field insertion needs both a primary table and an active text box on the canvas;
            // without a table the user gets a message.
            case "insert":
                if (IsTableSelected() && CanvasRW1.IsTextboxActive())
                    CanvasRW1.InsertField();
                break;
            // Empty path and zero coordinates are passed, leaving the choice of image and
            // placement to the canvas.
            case "insert picture":
                CanvasRW1.ImportImage(String.Empty, 0, 0);
                break;
            case "notes":
                Notes();
                break;
            case "sort":
                EditGroupingAndSorting();
                break;
            case "criteria":
                EditSelectionCriteria();
                break;
            default: // Draw Modes
                CanvasRW1.DrawMode = GetDrawMode(action);
                UpdateStatusPanelAndToolBarState(action);
                break;
        }
    }

    /// <summary>
    /// Text operations keep the current selection: alignment, foreground color and font always
    /// count, and any other action counts only while the canvas reports text as active.
    /// </summary>
    private bool IsTextOperation(string action)
    {
        action = action.ToLower();

        if (action.StartsWith("align") || action == "forecolor" || action == "font")
            return true;

        return CanvasRW1.IsTextActive;
    }

    /// <summary>
    /// Unknown actions, including the empty string, fall back to Text mode, which is also the mode
    /// the form starts in.
    /// </summary>
    private eDrawMode GetDrawMode(string action)
    {
        switch (action.ToLower())
        {
            case "add text":
                return eDrawMode.Text;
            case "detail area":
                return eDrawMode.Detail;
            case "draw box":
                return eDrawMode.Box;
            case "draw line":
                return eDrawMode.Line;
            case "select objects":
                return eDrawMode.Select;
            default:
                return eDrawMode.Text;
        }
    }

    /// <summary>
    /// Shows a message and returns false when no primary table has been chosen; callers skip their
    /// action in that case.
    /// </summary>
    private bool IsTableSelected()
    {
        if (_primaryTable == String.Empty)
        {
            MBMessageBox.mbMsgBox("Please select a primary table first.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Validates the report, shows the save dialog preset from the current file's folder, and on a
    /// non-empty file name writes the canvas with CreateHeader's settings, then updates the recent
    /// list, window title and _savedFileName. Callers treat Changes still being true afterwards as
    /// a save that did not happen. Any exception is logged and its message shown.
    /// </summary>
    private void SaveReportFile(Connection connection)
    {
        try
        {
            string fileName = string.Empty;

            if (ReportFormatIsValid(connection))
            {
                using (var saver = new ReportSaver())
                {
                    if (!IsNullOrEmpty(_fileName))
                        saver.FileName = MBString.ParseFileName(_fileName);

                    saver.ReportTitle = txtReportTitle.Text;


                    // The save dialog's visibility choice is preset from the folder the current
                    // file is in, checked in the order shared, user, company; a file outside all
                    // three leaves every flag at its default.
                    if (_fileName.StartsWith(PathHelper.SharedCustomReportsFolder))
                        saver.IsPublic = true;
                    else if (_fileName.StartsWith(PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr)))
                        saver.IsPrivate = true;
                    else if (_fileName.StartsWith(PathHelper.CompanyCustomReportsFolder))
                        saver.IsCompany = true;

                    saver.ShowDialog(this);

                    // An empty FileName after the dialog means nothing is saved and no state
                    // changes.
                    if (!IsNullOrEmpty(saver.FileName))
                    {
                        _fileName = saver.FileName;
                        var fullPath = GenerateFullPath(saver.FileName, saver.IsPrivate, saver.IsCompany);
                        CanvasRW1.SaveFile(fullPath, CreateHeader());
                        SaveRecentList(saver.IsPrivate, saver.IsCompany);
                        SetTitleText(_fileName);
                        _savedFileName = fullPath;
                    }
                }
            }
        }
        catch (Exception ex)
        {
          Log.Exception(ex);
            MBMessageBox.mbMsgBox(ex.Message);
        }
    }

    /// <summary>
    /// Adds the .rpf extension when missing (case-insensitive) and puts the file in the user,
    /// company or shared reports folder, checked in that order. For example "sales" with isPrivate
    /// gives the user folder plus "sales.rpf", while "Sales.RPF" keeps its name.
    /// </summary>
    private string GenerateFullPath(string file, bool isPrivate, bool isCompany)
    {
        if (!file.ToLower().EndsWith(".rpf"))
            file += ".rpf";

        if (isPrivate)
            return PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr) + file;
        else if (isCompany)
            return PathHelper.CompanyCustomReportsFolder + file;

        return PathHelper.SharedCustomReportsFolder + file;
    }

    /// <summary>
    /// Moves the current file to the front of the recent list and stores the list in MscTbl's
    /// dtalin column, keyed by a value built from "RPFLIST" plus the upper-cased user name through
    /// MBString.Str_Pad_Wrd with 150. It opens its own connection; SQL errors are logged and not
    /// shown.
    /// </summary>
    private void SaveRecentList(bool isPrivate, bool isCompany)
    {
        _recentList = RemoveFileName(_recentList, _fileName, isPrivate, isCompany);
        _recentList = PrependThisFileToList(_fileName, _recentList, isPrivate, isCompany);
        string rptListPassWord = MBString.Str_Pad_Wrd("RPFLIST" + GlobalConstants.CurUsr.ToUpper(), 150, false);

        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            try
            {
                using (Transaction transaction = connection.BeginTransaction())
                {
                    MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", _recentList, rptListPassWord, "dtanme");
                    transaction.Commit();
                }
            }
            catch (SQLException ex)
            {
              Log.Exception(ex);
            }
        }
    }

    /// <summary>
    /// Removes the matching entry when present, comparing "kind|file name" in lower case. Example:
    /// saving shared b.rpf with a list of shared a.rpf, shared b.rpf, private c.rpf keeps
    /// shared|a.rpf and private|c.rpf; PrependThisFileToList then puts shared|b.rpf first.
    /// </summary>
    private string RemoveFileName(string recentList, string filePath, bool isPrivate, bool isCompany)
    {
        string prefix = string.Empty;

        if (isPrivate)
            prefix = "private|" + filePath.Substring(filePath.LastIndexOf(@"\") + 1).ToLower();
        else if (isCompany)
            prefix = "company|" + filePath.Substring(filePath.LastIndexOf(@"\") + 1).ToLower();
        else
            prefix = "shared|" + filePath.Substring(filePath.LastIndexOf(@"\") + 1).ToLower();

        // When the file is not in the list, the list is returned whole and unlowered; the
        // four-entry cap below applies only when an entry is removed.
        if (!recentList.ToLower().Contains(prefix))
            return recentList;

        string newList = string.Empty;
        int i = 0;
        // Rebuilds the list from the front, keeping at most four entries so that the one added by
        // PrependThisFileToList makes five; kept entries come back lower-cased and each ends with
        // the separator.
        while (recentList.Length > 0 && i < 4)
        {
            string item = MBString.Str_Nxt_Stx(ref recentList, GlobalValues.CHR165).ToLower();

            if (item.Length > 0 && !item.Contains(prefix))
            {
                newList += item + GlobalValues.CHR165;
                ++i;
            }
        }

        return newList;
    }

    /// <summary>
    /// Only the part after the last backslash is stored, with the kind prefix and a trailing
    /// separator, keeping the file name's original case.
    /// </summary>
    private string PrependThisFileToList(string filePath, string currentList, bool isPrivate, bool isCompany)
    {
        string prefix;

        if (isPrivate)
            prefix = "private|";
        else if (isCompany)
            prefix = "company|";
        else
            prefix = "shared|";

        return prefix + filePath.Substring(filePath.LastIndexOf(@"\") + 1) + GlobalValues.CHR165 + currentList;
    }

    /// <summary>
    /// Runs the save checks in order: title, system-report number, primary table, row order,
    /// calculated fields, then criteria fields. Any failure returns false, except the system-report
    /// warning, which only shows a message. The criteria check can also change the canvas and the
    /// query lists when the user agrees.
    /// </summary>
    private bool ReportFormatIsValid(Connection connection)
    {
        if (txtReportTitle.Text.Length == 0)
        {
            MBMessageBox.mbMsgBox("Report title is required.");
            return false;
        }

        string rptNumber = GetReportNumber();

        // Characters six and seven of the report name are read as a number; above 20 they mark a
        // system report, so a name ending in "25" gives the warning while "07" does not.
        if (IsSystemReport(rptNumber) && int.Parse(rptNumber.Substring(6, 2)) > 20)
            MBMessageBox.mbMsgBox("You have chosen to modify a system report. The last two characters of file name cannot be numbers in the range from 21 to 99 because these are reserved for system reports. You can use numbers from 01 to 20 or any combination of a zero or a one and a letter (for example 01, 0A, 11, 1M).");

        // The label is shown only once a table has been chosen, so its visibility stands for
        // "primary table set".
        if (!lblTableDescription.Visible)
        {
            MBMessageBox.mbMsgBox("A primary table is required.");
            cmbTables.Focus();
            return false;
        }

        string selectedTableName = lblTableDescription.Text;
        int invalidRow;
        if (!CanvasRW1.AreRowsValid(out invalidRow, _groupFields))
        {
            // An invalidRow of -1 means the canvas rejected the rows without giving a row number,
            // so no message is shown here.
            if (invalidRow != -1)
            {
                string msg = "Row number " + invalidRow.ToString() + " is not valid! Rows need to be in order of header, group 1, group 2, group 3, detail, subtotal 3, subtotal 2, subtotal 1, totals.\n\n";
                msg += "Note: Group, subtotal, and total lines are optional. 'No Print' lines can be placed anywhere in the order.";
                MBMessageBox.mbMsgBox(msg);
            }

            return false;
        }

        // Check to make sure that there are no undefined calculated fields in the report
        string invalidCalcs = CanvasRW1.GetInvalidCalcsFields(connection);
        if (invalidCalcs.Length > 0)
        {
            // The canvas list ends with a separator, which is cut off after trimming; for example
            // "CALC1,CALC2," becomes "CALC1,CALC2", and the comma picks the plural wording.
            invalidCalcs = invalidCalcs.Trim();
            invalidCalcs = invalidCalcs.Substring(0, invalidCalcs.Length - 1);
            string verb = string.Empty;

            if (invalidCalcs.IndexOf(",") > -1)
                verb = "fields need";
            else
                verb = "field needs";

            MBMessageBox.mbMsgBox("The following calculated " + verb + " to be added to the report: " + invalidCalcs);

            return false;
        }

        // Check to make sure that all fields used for criteria are included in the report
        string missingFields = GetMissingFieldsForCriteria();

        if (missingFields.Length > 0)
        {
            string fieldList = missingFields.Trim();
            fieldList = fieldList.Substring(0, fieldList.Length - 1);
            string verb = string.Empty;

            if (fieldList.IndexOf(",") > -1)
                verb = "fields need";
            else
                verb = "field needs";

            string displayMissingFields = string.Empty;
            // Turns each missing field into "description (field)", joined with ", ", for the
            // prompt; the description comes from the field properties looked up through MiddleMan.
            while (fieldList.Length > 0)
            {
                string field = MBString.Str_Nxt_Stx(ref fieldList, ",");
                MiddleMan.FldPrp fldPrp = default(MiddleMan.FldPrp);
                MiddleMan.Dbs_Get_Prp_New(ref field, ref fldPrp);
                displayMissingFields += DBFunctions.GetUserDefOrLocalizedDataIfExists(fldPrp.FldDsc, fldPrp.UsrDsc, fldPrp.CanDsc);
                displayMissingFields += " (" + field + ")";
                if (fieldList.Length > 0)
                    displayMissingFields += ", ";
            }

            // Style 4 asks Yes/No; only Yes adds the No Print line, and No aborts the save by
            // returning false.
            if (MBMessageBox.mbMsgBox("The following " + verb + " to be added to the report on a 'No Print' line to insure that the criteria is included in the report query: " + displayMissingFields + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want the system to add the 'No Print' line automatically?", 4) == (int)DialogResult.Yes)
            {
                // Add the missing fields to the report in a non printing area so that the criteria is used in the query
                CanvasRW1.AddNoPrintLineForMissingCriteriaFields(missingFields);
                // After the No Print line is added, the missing fields are merged into
                // _queryFields, skipping any already contained.
                while (missingFields.Length > 0)
                {
                    string field = MBString.Str_Nxt_Stx(ref missingFields, ",");
                    if (_queryFields.Length == 0)
                        _queryFields = field;
                    else
                    {
                        if (!_queryFields.Contains(field))
                            _queryFields += "," + field;
                    }

                    string tableName = field.Substring(0, 6);
                    if (_queryTables.Length == 0)
                        _queryTables = tableName;
                    else
                    {
                        if (!_queryTables.Contains(selectedTableName))
                            _queryTables += "," + tableName;
                    }
                }
            }
            else
                return false;
        }

        return true;
    }

    /// <summary>
    /// True only for a purely numeric name whose characters six and seven form a number above 20.
    /// </summary>
    private bool IsSystemReport(string rptNumber)
    {
        return MBString.IsNumeric(rptNumber) && int.Parse(rptNumber.Substring(6, 2)) > 20;
    }

    /// <summary>
    /// Returns the text after the last backslash of _fileName, and an empty string when the name is
    /// empty or eight characters or fewer.
    /// </summary>
    private string GetReportNumber()
    {
        if (_fileName == string.Empty)
            return string.Empty;

        string reportNumber = string.Empty;
        int idx = 0;

        if (_fileName.Length > 8)
        {
            idx = _fileName.LastIndexOf(@"\") + 1;
            reportNumber = _fileName.Substring(idx);
        }

        return reportNumber;
    }

    /// <summary>
    /// Lists criteria fields whose table would not otherwise be in the report query: a field counts
    /// as covered when any field of its table is on the canvas ("TABLE." appears in the field list)
    /// or its table is already in the table list. The result ends with a comma, or is empty.
    /// </summary>
    private string GetMissingFieldsForCriteria()
    {
        string missingFields = string.Empty;

        if (_selectFields.Length == 0)
            return missingFields;

        string tableList = DBFunctions.Dbs_Tbl_Lst(_primaryTable);
        string fieldList = string.Empty;
        string tableNames = _primaryTable;
        // Starts from the same lists CreateHeader builds, so the check matches what the saved
        // query will hold.
        CanvasRW1.BuildLists(ref fieldList, ref tableNames, cmbTables.Text, tableList);

        // Add the Grouping Fields
        string groups = _groupFields;
        while (groups.Length > 0)
        {
            string groupField = MBString.Str_Nxt_Stx(ref groups, ",");
            if (fieldList.Length == 0)
                fieldList = groupField;
            else
            {
                if (!fieldList.Contains(groupField))
                    fieldList += "," + groupField;
            }

            // Grouping fields are merged in as well, because CreateHeader also adds them to the
            // query, and their tables count as present.
            string tableName = groupField.Substring(0, 6);
            if (tableNames.Length == 0)
                tableNames = tableName;
            else
            {
                if (!tableNames.Contains(tableName))
                    tableNames += "," + tableName;
            }
        }

        string fields = _selectFields;
        while (fields.Length > 0)
        {
            string field = MBString.Str_Nxt_Stx(ref fields, ",");
            string table = field.Substring(0, 6);

            // if a field of the table is in the field list
            // or if the table has been added to the report
            if (fieldList.Contains(table + ".") || tableNames.Contains(table))
                continue;
            else
                missingFields += field + ",";
        }

        return missingFields;
    }

    /// <summary>
    /// The canvas fills _fileName and the header text (passed as recentList) from the file it
    /// opens; an empty header leaves the form settings as they were.
    /// </summary>
    private void OpenReportFile()
    {
        string recentList = string.Empty;

        CanvasRW1.OpenFile(ref _fileName, ref recentList, false);
        SetTitleText(_fileName);

        if (recentList.Length > 0)
            ParseHeaderData(recentList);

        // The window is repainted once the header has been applied.
        Invalidate();

        if (_fileName.Length > 0)
            _lastFileName = _fileName;

        GetDetailAreaSize();
        CanvasRW1.AutoSizeFields(true);
        CanvasRW1.DrawMode = eDrawMode.Text;
        // Cleared last because filling the title, form and combo boxes in ParseHeaderData fires
        // handlers that set Changes, and a freshly opened report must not count as edited.
        CanvasRW1.Changes = false;
    }

    /// <summary>
    /// Shows only the file name part in the caption; a full path is cut down with
    /// MBString.ParseFileName, and an empty name leaves just the product caption.
    /// </summary>
    private void SetTitleText(string fileName)
    {
        if (fileName.Contains(@"\"))
            fileName = MBString.ParseFileName(fileName);

        Text = "13-3 Report Writer " + fileName;
    }

    /// <summary>
    /// Reads fifteen values separated by GlobalValues.CHR165 in a fixed order, then copies them
    /// into the controls; adding or moving a value means changing this order and CreateHeader
    /// together.
    /// </summary>
    private void ParseHeaderData(string header)
    {
        _title = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        PrimaryTable = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _formDesign = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _treeTables = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _queryFields = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _queryTables = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _selectFields = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _groupFields = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _sortFields = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _options = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _checkboxes = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _criteria = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        _noteText = MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165);
        // The last two values are indices; setting the combos below needs them between -1 and 4,
        // the range of the five designer items, or the combo will throw.
        _formOnGroup = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165));
        _formOnPage = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref header, GlobalValues.CHR165));

        txtReportTitle.Text = _title;
        // Selecting the combo entry runs cmbTables_SelectedIndexChanged, which shows the
        // description label and hides the combo.
        SetPrimaryTableCombo();
        txtForm.Text = _formDesign;
        cmbNewForm.SelectedIndex = _formOnGroup;
        cmbPage.SelectedIndex = _formOnPage;
        mbToolBar1.SetNotesImage(_noteText.Length > 0);
    }

    /// <summary>
    /// Converts the six-character table name to its description and selects the first combo item
    /// with that text; with no match the combo is left unchanged.
    /// </summary>
    private void SetPrimaryTableCombo()
    {
        string description = GetTableNameOrDescription(_primaryTable, string.Empty);
        for (int i = 0; i < cmbTables.Items.Count; i++)
        {
            if (cmbTables.Items[i].ToString() == description)
            {
                cmbTables.SelectedIndex = i;
                return;
            }
        }
    }

    /// <summary>
    /// Builds the settings text written with the canvas on save and used for print format, one
    /// value per line after the "[Version 2]" marker. It also rebuilds _treeTables, _queryFields
    /// and _queryTables from the current canvas and grouping fields, so the stored lists follow the
    /// layout at save time.
    /// </summary>
    private string CreateHeader()
    {
        var header = new StringBuilder();

        header.Append("[Version 2]" + GlobalValues.CrtLnf);
        header.Append(txtReportTitle.Text + GlobalValues.CrtLnf);
        header.Append(_primaryTable + GlobalValues.CrtLnf);
        header.Append(txtForm.Text + GlobalValues.CrtLnf);
        _treeTables = DBFunctions.Dbs_Tbl_Lst(_primaryTable);
        header.Append(_treeTables + GlobalValues.CrtLnf);
        _queryFields = Empty;
        _queryTables = _primaryTable;
        CanvasRW1.BuildLists(ref _queryFields, ref _queryTables, cmbTables.Text, _treeTables);

        IncludeGroupingData();

        header.Append(_queryFields + GlobalValues.CrtLnf);
        header.Append(_queryTables + GlobalValues.CrtLnf);
        header.Append(_selectFields + GlobalValues.CrtLnf);
        header.Append(_groupFields + GlobalValues.CrtLnf);
        header.Append(_sortFields + GlobalValues.CrtLnf);
        header.Append(_options + GlobalValues.CrtLnf);
        header.Append(_checkboxes + GlobalValues.CrtLnf);
        header.Append(_criteria + GlobalValues.CrtLnf);
        // The notes are wrapped in CHR165 on both sides, unlike the other lines.
        header.Append(GlobalValues.CHR165 + _noteText + GlobalValues.CHR165 + GlobalValues.CrtLnf);
        header.Append(_formOnGroup.ToString() + GlobalValues.CrtLnf);
        // The last value has no line break after it.
        header.Append(_formOnPage);

        return header.ToString();
    }

    /// <summary>
    /// Looks up in either direction: a six-character name returns its description, and any other
    /// name searches by description and returns the table name. Example: ("", "Customers") returns
    /// the key whose value is "Customers"; both empty returns empty, as does no match.
    /// </summary>
    private string GetTableNameOrDescription(string name, string description)
    {
        if (name == Empty && description == Empty)
            return Empty;

        string returnValue = Empty;

        foreach (KeyValuePair<string, string> kvp in _tableData)
        {
            if (name.Length == 6)
            {
                if (kvp.Key == name)
                {
                    returnValue = kvp.Value;
                    break;
                }
            }
            else
            {
                if (kvp.Value == description)
                {
                    returnValue = kvp.Key;
                    break;
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Adds each grouping field to _queryFields and its table (the field's first six characters) to
    /// _queryTables, skipping values already contained as a substring.
    /// </summary>
    private void IncludeGroupingData()
    {
        // Add the Group By fields
        string fields = _groupFields;
        while (fields.Length > 0)
        {
            string field = MBString.Str_Nxt_Stx(ref fields, ",");
            if (_queryFields.Length == 0)
                _queryFields = field;
            else
            {
                if (!_queryFields.Contains(field))
                    _queryFields += "," + field;
            }

            string tableName = field.Substring(0, 6);
            if (_queryTables.Length == 0)
                _queryTables = tableName;
            else
            {
                if (!_queryTables.Contains(tableName))
                    _queryTables += "," + tableName;
            }
        }
    }

    /// <summary>
    /// Clears the canvas, the header controls and all report-level settings, closes any open
    /// calculated-fields window and resets the criteria wizard before showing the new-report
    /// dialog. Changes is cleared only after the controls are emptied, because their change
    /// handlers set it.
    /// </summary>
    private void NewPage(Connection connection)
    {
        CanvasRW1.NewPage(false);

        // Reset default values on report creation form
        txtReportTitle.Text = Empty;
        lblTableDescription.Text = Empty;
        txtForm.Text = Empty;
        SetTitleText(Empty);
        lblTableDescription.Visible = false;
        cmbTables.SelectedIndex = -1;
        cmbTables.Text = Empty;
        cmbTables.Visible = true;
        cmbNewForm.SelectedIndex = -1;
        cmbPage.SelectedIndex = -1;
        _fileName = Empty;
        _noteText = Empty;
        _groupFields = Empty;
        _sortFields = Empty;
        _selectFields = Empty;
        _criteria = Empty;
        // Set through the property so the canvas loses its primary table as well.
        PrimaryTable = Empty;

        // clean out old calculated field lists
        if (GlobalConstants.CalcFieldList != null)
            GlobalConstants.CalcFieldList.Clear();

        if (CalculatedFields.HasInstance())
        {
            CalculatedFields.DefInstance.Close();
            CalculatedFields.DefInstance = null;
        }

        if (WizardCriteriaFields.HasInstance())
            WizardCriteriaFields.DefInstance.ResetVariablesOnParentClose();

        CanvasRW1.Changes = false;
        OpenNewReportDialog(connection);
    }

    /// <summary>
    /// Runs the report wizard from its first step; a cancel returns false and leaves the form as it
    /// was. Otherwise the wizard's name, table, default form, grouping, sorting, selection fields
    /// and criteria are copied in, and the canvas generates the starting layout from them.
    /// </summary>
    private bool RanWizard()
    {
        WizardManager wmanager = WizardManager.DefInstance;
        wmanager.Type = WizardManager.WizardType.Report;
        wmanager.DisplayStep(WizardManager.WizardStep.Step1_Name);

        if (wmanager.StepResult == CancelWizard)
            return false;

        _groupFields = wmanager.GetGroupFields();
        _sortFields = wmanager.GetSortFields();
        txtReportTitle.Text = wmanager.ReportName;
        PrimaryTable = wmanager.PrimaryTable;
        // The table name chosen in the wizard is shown in the label and the combo is hidden,
        // matching the state a manual table choice produces.
        lblTableDescription.Text = PrimaryTable;
        lblTableDescription.Visible = true;
        cmbTables.Visible = false;
        txtForm.Text = wmanager.DefaultForm;
        GetDetailAreaSize();
        _selectFields = GetSelectionFields(wmanager.SelectFields);
        _criteria = GetCriteria(wmanager.CriteriaByIndex);

        // Create the starting report format and put it on the canvas
        CanvasRW1.GenerateReport(wmanager, ref _groupFields, ref _sortFields);
        // Called once the wizard's results have been read, on the shared instance that the
        // grouping and criteria editors also use.
        wmanager.Cancel();

        return true;
    }

    /// <summary>
    /// Joins the values with commas in the dictionary's enumeration order; {1:"A", 2:"B"} gives
    /// "A,B", and an empty dictionary gives "".
    /// </summary>
    private string GetCriteria(Dictionary<int, string> dictionary)
    {
        string criteria = Empty;
        foreach (KeyValuePair<int, string> kvp in dictionary)
        {
            criteria = criteria + kvp.Value + ",";
        }

        if (criteria.EndsWith(",")) criteria = criteria.Substring(0, criteria.Length - 1);

        return criteria;
    }

    private string GetSelectionFields(Dictionary<int, string> dictionary)
    {
        string selectionFields = Empty;
        foreach (KeyValuePair<int, string> kvp in dictionary)
        {
            selectionFields = selectionFields + kvp.Value + ",";
        }

        if (selectionFields.EndsWith(",")) selectionFields = selectionFields.Substring(0, selectionFields.Length - 1);
        return selectionFields;
    }

    /// <summary>
    /// Returns true at the first index where the arrays differ; newValues must be at least as long
    /// as originals.
    /// </summary>
    private bool TestForChanges(string[] originals, string[] newValues)
    {
        for (int i = 0; i < originals.Length; i++)
        {
            if (originals[i] != newValues[i])
                return true;
        }

        return false;
    }

    /// <summary>
    /// Opens the color picker on the current page color; only OK applies the choice to the canvas,
    /// the matching swatch label and the selected objects. The action text is compared
    /// case-insensitively, so "foreColor" and "forecolor" both pick the foreground.
    /// </summary>
    private void SelectPageColor(string getWhichColor)
    {
        using (ColorPickerDialog cd = new ColorPickerDialog())
        {
            if (getWhichColor.ToLower() == "forecolor")
                cd.SelectedColor = CanvasRW1.PageForeColor;
            else
                cd.SelectedColor = CanvasRW1.PageBackColor;

            cd.ShowDialog(this);

            if (cd.DialogResult == DialogResult.OK)
            {
                if (getWhichColor.ToLower() == "forecolor")
                {
                    CanvasRW1.PageForeColor = cd.SelectedColor;
                    lblForeColor.BackColor = cd.SelectedColor;
                }
                else
                {
                    CanvasRW1.PageBackColor = cd.SelectedColor;
                    lblBackColor.BackColor = cd.SelectedColor;
                }

                CanvasRW1.SetColorOnSelectedObjects();
            }
        }
    }

    /// <summary>
    /// Starts from the canvas font; any result other than Cancel applies the chosen font to the
    /// canvas and to the selected objects.
    /// </summary>
    private void SelectFont()
    {
        using FontDialog fd = new FontDialog();

        fd.Font = CanvasRW1.Font;

        if (fd.ShowDialog() != DialogResult.Cancel)
        {
            CanvasRW1.Font = fd.Font;
            CanvasRW1.SetFontOnSelectedObjects();
        }
    }

    private void Print()
    {
        // When the form was opened to modify a given report, printing just closes the form instead
        // of opening the print screen.
        if (ModifyFile != Empty)
        {
            Close();
            return;
        }

        // These globals are set before the print form is shown.
        GlobalConstants.RptMn1 = 13;
        GlobalConstants.RptMn2 = 3;
        GlobalConstants.RptMn3 = 0;
        FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance);
    }

    private void printFormatToolStripMenuItem_Click(object sender, EventArgs e)
    {
        CanvasRW1.PrintFormat(CreateHeader());
    }

    /// <summary>
    /// Records the calculated-field text before the dialog and compares it afterwards, so
    /// UpdateCalcs runs only when the dialog changed something; the wait cursor lasts until just
    /// before the dialog appears.
    /// </summary>
    private void ShowCalcFieldScreen()
    {
        this.Cursor = Cursors.WaitCursor;
        pnlLineProps.Visible = false;
        GlobalConstants.DlgOpt = 133;
        GlobalConstants.DlgEdt = -1;
        GlobalConstants.DlgDrl = _primaryTable;
        string before = CanvasRW1.CreateCalcString();

        GlobalConstants.UsedCalcFieldList = CanvasRW1.GetUsedCalcFields();
        using (CalculatedFields calc = new CalculatedFields())
        {
            calc.PrimaryTable = _primaryTable;
            // Get the latest list of calculated fields information
            calc.calcFields = CanvasRW1.GetCalcFields();
            this.Cursor = Cursors.Default;
            calc.ShowDialog(this);
            GlobalConstants.RptClcHlp = 0;
            // Send back the changed calculated field list

            CanvasRW1.SetCalcFields(calc.calcFields);
            string after = CanvasRW1.CreateCalcString();
            if (before != after)
                CanvasRW1.UpdateCalcs();

        }
    }

    /// <summary>
    /// Marks the report changed only when the note text differs from before; line breaks are then
    /// replaced with "|", and the toolbar notes image shows whether any note exists.
    /// </summary>
    private void Notes()
    {
        using (ReportNote reportNote = new ReportNote())
        {
            reportNote.NoteText = _noteText;
            reportNote.ShowDialog(this);

            if (reportNote.NoteText != _noteText)
            {
                CanvasRW1.Changes = true;
                _noteText = reportNote.NoteText;
            }
        }

        if (_noteText.Length > 0) _noteText = _noteText.Replace(GlobalValues.CrtLnf, "|");
        mbToolBar1.SetNotesImage(_noteText.Length > 0);
    }

    /// <summary>
    /// Makes the chosen mode's button active and the other three inactive; the line width and style
    /// panel is shown only for line and box drawing. The label shows the action exactly as it was
    /// passed, for example "Draw Line".
    /// </summary>
    private void UpdateStatusPanelAndToolBarState(string action)
    {
        switch (action.ToLower())
        {
            case "select objects":
                mbToolBar1.UpdateCommandActiveState("btnPointer", new[] { "btnDrawText", "btnDrawLine", "btnDrawBox" });
                pnlLineProps.Visible = false;
                break;
            case "add text":
                mbToolBar1.UpdateCommandActiveState("btnDrawText", new[] { "btnPointer", "btnDrawLine", "btnDrawBox" });
                pnlLineProps.Visible = false;
                break;
            case "draw box":
                mbToolBar1.UpdateCommandActiveState("btnDrawBox", new[] { "btnPointer", "btnDrawLine", "btnDrawText" });
                pnlLineProps.Visible = true;
                break;
            case "draw line":
                mbToolBar1.UpdateCommandActiveState("btnDrawLine", new[] { "btnPointer", "btnDrawBox", "btnDrawText" });
                pnlLineProps.Visible = true;
                break;
            default:
                break;
        }

        this.lblMode.Text = action;
    }
    #endregion

    /// <summary>
    /// Runs after the form is first displayed; the table list and _tableData must be filled before
    /// any report is opened, because opening maps table names through them.
    /// </summary>
    private void ReportWriter_Shown(object sender, EventArgs e)
    {
        // Perform one-time logic
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            ListBoxManager.PopulateTableList(cmbTables, ref _tableData);

            if (ModifyFile.Length > 0)
            {
                // The NewReport form is loaded without being shown, only to read the recent list
                // before the requested file is opened.
                using (NewReport nrep = new NewReport())
                {
                    nrep.NewReport_Load(null, null);
                    _recentList = nrep.GetRecentList();
                    ModifySelectedReport(ModifyFile);
                }
            }
            else
                OpenNewReportDialog(connection);
        }
    }

    /// <summary>
    /// Disables Open in the menu and toolbar so this session stays on the requested file, then
    /// loads it through the normal open path.
    /// </summary>
    private void ModifySelectedReport(string ModifyFile)
    {
        openToolStripMenuItem.Enabled = false;
        mbToolBar1.SetCommandButtonEnablement("btnOpenFile", false);
        _fileName = ModifyFile;
        OpenReportFile();
    }

    private void OpenNewReportDialog(Connection connection)
    {
        using (NewReport nrep = new NewReport())
        {
            nrep.ShowDialog(this);

            switch (nrep.ReturnType)
            {
                // Browse goes through PerformAction, which asks to save unsaved work before
                // showing the open dialog.
                case NewReport.eNewReportReturn.Browse:
                    PerformAction(connection, "open");
                    break;
                case NewReport.eNewReportReturn.Recent:
                    // For a recent entry the dialog's ReportTitle holds the file to open; a
                    // missing file is reported and nothing is loaded.
                    _fileName = nrep.ReportTitle;
                    if (FileIO.Exist(_fileName))
                        OpenReportFile();
                    else
                        MessageBox.Show("Could not find " + (_fileName));
                    break;
                case NewReport.eNewReportReturn.Wizard:
                    if (!RanWizard())
                        CanvasRW1.Changes = false;
                    break;
                case NewReport.eNewReportReturn.Blank: break;
            }

            _recentList = nrep.GetRecentList();
            CanvasRW1.DrawMode = eDrawMode.Text;
            // A wizard-built report stays marked as changed so it will be offered for saving;
            // every other outcome starts clean.
            if (nrep.ReturnType != NewReport.eNewReportReturn.Wizard)
                CanvasRW1.Changes = false;
        }
    }

    /// <summary>
    /// Compares the drive of the current report (text up to and including the first ':') with the
    /// drive of the chosen design file. For "C:\Reports\a.rpf" the drive is "C:"; an empty name
    /// gives "" and falls back to PathHelper.ApplicationDrive. A design on the same drive is stored
    /// as a bare file name, otherwise as the full path, which GetDetailAreaSize tells apart with
    /// FileIO.IsFullPath.
    /// </summary>
    private void btnFindForm_Click(object sender, EventArgs e)
    {
        string formDesign = string.Empty;
        string current = _fileName.Substring(0, _fileName.IndexOf(":") + 1);

        if (current == "") current = PathHelper.ApplicationDrive;
        formDesign = FileIO.GetFormDesignFileName();

        if (formDesign.Length > 0)
        {
            string newDrive = formDesign.Substring(0, formDesign.IndexOf(":") + 1);
            if (current.ToLower() != newDrive.ToLower())
                txtForm.Text = formDesign;
            else
                txtForm.Text = formDesign.Substring(formDesign.LastIndexOf(@"\") + 1);

            GetDetailAreaSize();
        }
    }

    /// <summary>
    /// Shows the chosen description in the label, hides the combo and maps the description back to
    /// a table name; the report is marked changed only when that lookup finds a table.
    /// </summary>
    private void cmbTables_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Set PrimaryTable based on the item selected in the list
        if (cmbTables.SelectedIndex > -1)
        {
            lblTableDescription.Text = cmbTables.SelectedItem.ToString();
        }

        lblTableDescription.Visible = true;
        cmbTables.Visible = false;
        PrimaryTable = GetTableNameOrDescription(Empty, lblTableDescription.Text);

        if (PrimaryTable.Length > 0)
            CanvasRW1.Changes = true;


    }

    /// <summary>
    /// The designer sets a minimum of 1, so lines are at least one unit wide.
    /// </summary>
    private void up_downWidth_ValueChanged(object sender, EventArgs e)
    {
        CanvasRW1.LineWidth = (int)up_downWidth.Value;
    }

    private void cmbLineStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
        ComboBox cbox = (ComboBox)sender;
        // Passes the item text ("Solid", "Dash", "Dot" or "Dot-Dash") straight to the canvas.
        CanvasRW1.LineDrawStyle = cbox.Text;
    }

    private void OnColorLabelClick(object sender, EventArgs e)
    {
        // Each swatch label's Tag names the color it edits.
        Label lbl = (Label)sender;
        SelectPageColor(lbl.Tag.ToString());
    }

    private void ReportWriter_Activated(object sender, EventArgs e)
    {
        CanvasRW1.Invalidate();
    }

    private void importToolStripMenuItem_Click(object sender, EventArgs e)
    {
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            if (IsOkToProceed(connection))
                CanvasRW1.ImportStyleSheet();
        }
    }

    private void exportToolStripMenuItem_Click(object sender, EventArgs e)
    {
        CanvasRW1.ExportStyleSheet();
    }

    /// <summary>
    /// Sizes the scroll bars and canvas around the docked panels. At the designer sizes:
    /// hScrollBar1.Top = 587 - 17 - 1 = 569, CanvasRW1.Top = 113 + 23 = 136, CanvasRW1.Height = 569
    /// - 136 - 1 = 432, and vScrollBar1.Height = 433.
    /// </summary>
    private void ReportWriter_Load(object sender, EventArgs e)
    {
        ConfigureToolBar();

        FormManager.Frm_Frm_Lod_Lite(this);

        hScrollBar1.Top = panel2.Top - hScrollBar1.Height - 1;
        hScrollBar1.Width = vScrollBar1.Left + 1;

        CanvasRW1.Top = pnlRulerHolder.Top + pnlRulerHolder.Height;
        CanvasRW1.Height = hScrollBar1.Top - CanvasRW1.Top - 1;
        CanvasRW1.Width = vScrollBar1.Left - 1;

        vScrollBar1.Top = CanvasRW1.Top;
        vScrollBar1.Height = CanvasRW1.Height + 1;

        // Brought to the front so the anchored canvas does not cover the scroll bars.
        vScrollBar1.BringToFront();
        hScrollBar1.BringToFront();

        CanvasRW1.Font = new Font("Arial", 9F);
        cmbNewForm.SelectionLength = 0;
        cmbPage.SelectionLength = 0;

        // The Check Boxes/Options item is removed from the Edit menu when
        // PathHelper.HasQAtxtFile() returns false.
        if (!PathHelper.HasQAtxtFile())
            editToolStripMenuItem.DropDownItems.Remove(checkBoxesOptionsToolStripMenuItem);

        FormManager.Frm_Frm_Dft(this);
        FormManager.Frm_Set_MinimumFormSize(this);//TrackingNumber # 42656 - Minimum form size was not set.
        WindowState = FormManager.GetDefaultWindowState(this);
    }

    /// <summary>
    /// Keeps only Save, Notes and Print with their separators, then inserts the file buttons before
    /// Save and the editing and drawing buttons before Notes in the order listed. Button names must
    /// match those in ConvertToolButtonToAction, since the click handler maps them by name.
    /// </summary>
    private void ConfigureToolBar()
    {
        this.mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnSave", "btnSaveSeparator", "btnNotes", "btnNotesSeparator", "btnPrint" });

        // Insert the remaining buttons in their correct positions
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.New, "btnSave", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.OpenFile, "btnSave", MBToolBar.InsertRelation.InsertBefore, false);

        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Font, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Color, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.AlignLeft, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.AlightRight, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Sort, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Filter, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.InsertField, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.InsertPicture, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Pointer, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.DrawText, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.DrawLine, "btnNotes", MBToolBar.InsertRelation.InsertBefore, false);
        this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.DrawBox, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);

        // Now set the tool tips for all of them
        this.mbToolBar1.SetCommandButtonToolTip("btnNew", "Create a new report");
        this.mbToolBar1.SetCommandButtonToolTip("btnOpenFile", "Open an existing report");
        this.mbToolBar1.SetCommandButtonToolTip("btnSave", "Save the current report");
        this.mbToolBar1.SetCommandButtonToolTip("btnCalculate", "Define calculated fields");
        this.mbToolBar1.SetCommandButtonToolTip("btnPointer", "Select multiple objects by drawing around them");
        this.mbToolBar1.SetCommandButtonToolTip("btnNotes", "Edit notes for the report");
        this.mbToolBar1.SetCommandButtonToolTip("btnPrint", "Print the current report");

        // Now set the initial active state for the commands
        this.mbToolBar1.UpdateCommandActiveState("btnAlignLeft", new[] { "btnAlignRight" });
        this.mbToolBar1.UpdateCommandActiveState("btnDrawText", new[] { "btnPointer", "btnDrawLine", "btnDrawBox" });

        //Bind events
        foreach (ToolStripItem ts in this.mbToolBar1.toolStrip_CommandButtons.Items.OfType<ToolStripItem>().Where(ts => (ts is ToolStripButton)))
        {
            ts.Click += OnCommandButtonClick;
        }
    }
    #endregion

    #region KeyEvents

    /// <summary>
    /// Escape goes through ExitMenu and its save prompt; any other key is passed to the canvas,
    /// which decides whether it was handled.
    /// </summary>
    private void ReportWriter_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            ExitMenu();
            return;
        }
        e.Handled = CanvasRW1.ProcessKeyDown(sender, e);
    }

    private void ReportWriter_KeyUp(object sender, KeyEventArgs e)
    {
        CanvasRW1.ProcessKeyUp(sender, e);
    }
    #endregion


    #region Edit Menu

    /// <summary>
    /// The edited checkbox and option values are kept only when the dialog reports OK.
    /// </summary>
    private void checkBoxesOptionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        using (CheckBoxesAndOptions chk = new CheckBoxesAndOptions())
        {
            chk.SetCheckAndOptionValues(_checkboxes, _options);
            chk.ShowDialog(this);
            if (chk.IsOK)
            {
                _checkboxes = chk.GetCheckboxValues();
                _options = chk.GetOptionValues();
            }
        }
    }

    private void mnuUndo_Click(System.Object sender, EventArgs e)
    {
        CanvasRW1.Undo();
    }
    #endregion
    #region Closing logic

    /// <summary>
    /// Asks whether to save when the canvas has changes; Cancel stops the action, and any other
    /// answer lets it continue.
    /// </summary>
    private bool IsOkToProceed(Connection connection)
    {
        // A Yes answer saves, then proceeds only if Changes was cleared, as ExitMenu and
        // FormClosing do.
        switch (FormManager.Frm_Ext_Msg(CanvasRW1.Changes))
        {
            case DialogResult.Cancel: return false;
            case DialogResult.Yes: SaveReportFile(connection); if (CanvasRW1.Changes) return false; break;
        }

        return true;
    }
    #endregion
    #region Help Menu

    private void aboutThisWondowToolStripMenuItem_Click(object sender, EventArgs e)
    {
        using (var help = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
        {
            help.ShowHelp(HelpContextID);
        }
    }
    #endregion
    /// <summary>
    /// Only shutdown, Task Manager and user closes ask about unsaved work; other close reasons skip
    /// the prompt. Cancel keeps the form open, and so does a Yes whose save leaves Changes set.
    /// </summary>
    private void ReportWriter_FormClosing(object sender, FormClosingEventArgs eventArgs)
    {
        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            switch (eventArgs.CloseReason)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.TaskManagerClosing:
                case CloseReason.UserClosing:
                    switch (FormManager.Frm_Ext_Msg(CanvasRW1.Changes))
                    {
                        case DialogResult.Cancel:
                            eventArgs.Cancel = true;
                            break;
                        case DialogResult.Yes:
                            // Closing through the window frame does not pass through
                            // PerformAction, so AssignText is called here before the save.
                            CanvasRW1.AssignText();
                            SaveReportFile(connection);

                            if (CanvasRW1.Changes)
                                eventArgs.Cancel = true;

                            break;
                    }
                    break;
            }
        }
    }

    #region Private Methods
    /// <summary>
    /// Loads the wizard's grouping/sorting step with the detail row's fields, the current groups
    /// and the sort fields. Only when the step finishes with Done are the new lists taken, rebuilt
    /// for runtime calculations, and the report marked changed if either list differs.
    /// </summary>
    private void EditGroupingAndSorting()
    {
        if (_primaryTable.Length == 0)
        {
            MBMessageBox.mbMsgBox("Unable to define grouping and sorting because a primary Table hasn't yet been selected for the report.");
            return;
        }

        WizardManager wmanager = WizardManager.DefInstance;
        wmanager.IsGroupSortStepOnly = true;
        wmanager.PrimaryTable = _primaryTable;

        int index = 0;
        ReportRow[] rows = CanvasRW1.GetCurrentReportInfo();

        for (int i = 0; i < rows.Length; i++)
        {
            // The row array may end in null entries; the scan stops at the first one.
            if (rows[i] == null) break;

            if (rows[i].RowType == PageObject.eRowType.Detail)
            {
                for (int j = 0; j < rows[i].PageObjects.Count; j++)
                {
                    PageObject po = rows[i].PageObjects[j];

                    // Field references are thirteen characters with a separator at position six:
                    // "." for a plain field, "^" or "`" for a calculated one. Each gets a 1-based
                    // index for its width and right-alignment flag, and calculated ones also
                    // record their display text.
                    if (po.Text.Length == 13)
                    {
                        string separator = po.Text.Substring(6, 1);
                        if (separator == "." || separator == "^" || separator == "`")
                        {
                            index++;
                            wmanager.DisplayFields.Add(po.Text);
                            wmanager.DisplayFieldsColumnWidth.Add(index, po.Width);
                            wmanager.DisplayFieldsAlignedRight.Add(index, po.Alignment == PageObject.eAlignment.Right);
                        }

                        if (separator == "^" || separator == "`")
                        {
                            if (!wmanager.CalculatedFieldsNames.ContainsKey(po.Text))
                                wmanager.CalculatedFieldsNames.Add(po.Text, po.DisplayText);
                        }
                    }
                }
            }
        }

        // An empty _groupFields splits into one empty string, so Group1Field is set to "" in that
        // case.
        string[] groupings = _groupFields.Split(',');

        if (groupings.Length > 0)
            wmanager.Group1Field = groupings[0];

        if (groupings.Length > 1)
            wmanager.Group2Field = groupings[1];

        if (groupings.Length > 2)
            wmanager.Group3Field = groupings[2];

        if (_sortFields.Length > 0)
        {
            string[] sortFields = _sortFields.Split(',');

            for (int i = 0; i < sortFields.Length; i++)
            {
                wmanager.SortFields.Add(sortFields[i]);
            }
        }

        wmanager.Type = WizardManager.WizardType.Report;
        wmanager.DisplayStep(WizardManager.WizardStep.Step4_DisplayFields);

        if (wmanager.StepResult == WizardManager.WizardStepResult.Done)
        {
            string originalGroup = _groupFields;
            string originalSort = _sortFields;

            _groupFields = wmanager.GetGroupFields();
            _groupFields = CanvasRW1.RebuildListForRuntimeCalcs(_groupFields);
            _sortFields = wmanager.GetSortFields();
            _sortFields = CanvasRW1.RebuildListForRuntimeCalcs(_sortFields);

            if (originalGroup != _groupFields || originalSort != _sortFields)
                CanvasRW1.Changes = true;
        }

        wmanager.Cancel();
    }

    /// <summary>
    /// Loads the wizard's criteria step with the selection fields, indexed from 1, and the criteria
    /// entries. A Done result with matching counts replaces _selectFields and _criteria and marks
    /// the report changed if either differs.
    /// </summary>
    private void EditSelectionCriteria()
    {
        WizardManager wmanager = WizardManager.DefInstance;

        wmanager.IsCriteriaStepOnly = true;
        wmanager.PrimaryTable = _primaryTable;

        if (_selectFields.Length > 0)
        {
            string[] selectFields = _selectFields.Split(',');

            for (int i = 1; i <= selectFields.Length; i++)
            {
                wmanager.SelectFields.Add(i, selectFields[i - 1]);
            }
        }

        string tempCriteria = _criteria;
        int index = 0;
        while (tempCriteria.Length > 0)
        {
            index++;
            // MBString.Str_Rtn_Str with 6 and a tab separator takes the next criteria entry from
            // the stored string, filling CriteriaByIndex from index 1.
            string str = MBString.Str_Rtn_Str(6, ref tempCriteria, "\t");
            wmanager.CriteriaByIndex.Add(index, str);
        }

        wmanager.Type = WizardManager.WizardType.Report;
        wmanager.DisplayStep(WizardManager.WizardStep.Step5_Criteria);

        if (wmanager.StepResult == WizardManager.WizardStepResult.Done)
        {
            string originalSelectFields = _selectFields;
            string originalCriteria = _criteria;

            string newSelectFields = string.Empty;
            string newCriteria = string.Empty;

            // Each selection field must pair with one criteria entry; on a mismatch nothing is
            // applied and the method returns without calling Cancel on the wizard.
            if (wmanager.SelectFields.Count != wmanager.CriteriaByIndex.Count)
            {
                MBMessageBox.mbMsgBox("Unable to apply changes to the selection criteria. The program encountered an unexpected problem. Please try again.");
                return;
            }

            for (int i = 1; i <= wmanager.SelectFields.Count; i++)
            {
                string field = string.Empty;
                if (wmanager.SelectFields.TryGetValue(i, out field))
                    newSelectFields += field + ",";
            }

            if (newSelectFields.EndsWith(",")) newSelectFields = newSelectFields.Remove(newSelectFields.Length - 1);

            // Criteria entries are joined without a separator here, unlike the selection fields,
            // which are joined with commas.
            for (int i = 1; i <= wmanager.CriteriaByIndex.Count; i++)
            {
                string c = string.Empty;
                if (wmanager.CriteriaByIndex.TryGetValue(i, out c))
                    newCriteria += c;
            }

            _selectFields = newSelectFields;
            _criteria = newCriteria;

            if (originalSelectFields != _selectFields || originalCriteria != _criteria)
                CanvasRW1.Changes = true;
        }

        wmanager.Cancel();
    }

    /// <summary>
    /// Exit from the File menu
    /// </summary>
    private void ExitMenu()
    {
        // The exit prompt: Cancel keeps the form open, Yes saves and stays open if the save left
        // Changes set, and No closes without saving.
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            switch (FormManager.Frm_Ext_Msg(CanvasRW1.Changes))
            {
                case DialogResult.Cancel:
                    return;
                case DialogResult.Yes: SaveReportFile(connection); if (CanvasRW1.Changes) return; break; //fall thru
            }

            Close();
        }
    }

    /// <summary>
    /// Wizard cancel after close
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ReportWriter_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Also sends the edited title and the last saved path back through globals before
        // releasing the form.
        _wizard.Cancel();

        if (ModifyFile != Empty)
        {
            GlobalConstants.DlgTxt = txtReportTitle.Text;
        }

        GlobalConstants.ReportWriterPassBackSavedFileName = _savedFileName;
        FormManager.Frm_Unl_Glb(this);
    }

    private void ReportWriter_Resize(object sender, EventArgs e)
    {
        CanvasRW1.Invalidate();
    }

    private void txtReportTitle_TextChanged(object sender, EventArgs e)
    {
        CanvasRW1.Changes = true;
    }

    private void txtForm_TextChanged(object sender, EventArgs e)
    {
        CanvasRW1.Changes = true;
    }

    /// <summary>
    /// Sets the canvas detail area from the first Detail element of the form design file, reading
    /// the name as a full path or resolving it through FileIO.GetFormDesignFile. If there is no
    /// design, no Detail element, or the read fails (logged and shown), the default size is used.
    /// </summary>
    private void GetDetailAreaSize()
    {
        if (txtForm.Text.Length > 0)
        {
            ReportFileReader fdReader = new ReportFileReader();

            List<PageObject> FormObjects = new List<PageObject>();

            try
            {
                if (FileIO.IsFullPath(txtForm.Text))
                    fdReader.ReadFormDesign(GlobalConstants.CurUsr, txtForm.Text, ref FormObjects);
                else
                    fdReader.ReadFormDesign(GlobalConstants.CurUsr, FileIO.GetFormDesignFile(txtForm.Text), ref FormObjects);

                foreach (PageObject po in FormObjects)
                {
                    if (po.Type == PageObject.eElementType.Detail)
                    {
                        CanvasRW1.SetDetailArea(po.Width, po.Height);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
              Log.Exception(ex);
                MBMessageBox.mbMsgBox($"Unable to read form design file {txtForm.Text}. {ex.Message}");
            }
        }

        // Set default print area at 8-1/2 x 11
        CanvasRW1.SetDetailArea(816, 1056);
    }

    private void cmbNewForm_SelectedIndexChanged(object sender, EventArgs e)
    {
        CanvasRW1.Changes = true;
        _formOnGroup = cmbNewForm.SelectedIndex;
    }

    private void cmbPage_SelectedIndexChanged(object sender, EventArgs e)
    {
        CanvasRW1.Changes = true;
        _formOnPage = cmbPage.SelectedIndex;
    }

    /// <summary>
    /// A new ruler is created on every paint and draws across the ruler panel.
    /// </summary>
    private void pnlRuler_Paint(object sender, PaintEventArgs e)
    {
        var ruler = new MBRuler();
        ruler.DrawReportWriterStyle(e.Graphics, pnlRuler);
    }

    /// <summary>
    /// Shifts the canvas view and moves the ruler left by the scroll value from its resting
    /// position of 106 units, scaled by GlobalConstants.dpiFactor, so the ruler stays lined up with
    /// the page; with a factor of 1 and a value of 200, Left is -94.
    /// </summary>
    private void hScrollBar1_ValueChanged(object sender, EventArgs e)
    {
        CanvasRW1.HScrollValue = hScrollBar1.Value;
        pnlRuler.Width += pnlRulerHolder.Width + hScrollBar1.Value;
        pnlRuler.Left = (int)(106 * GlobalConstants.dpiFactor) + (hScrollBar1.Value * -1);
        CanvasRW1.IsScroll = true;
        CanvasRW1.Invalidate();
    }

    private void vScrollBar1_ValueChanged(object sender, EventArgs e)
    {
        CanvasRW1.SetVScrollValue(vScrollBar1.Value);
        CanvasRW1.IsScroll = true;
        CanvasRW1.Invalidate();
    }

    private void btnInsertRow_Click(object sender, EventArgs e)
    {
        CanvasRW1.InsertNewRow();
    }

    private void btnDeleteRow_Click(object sender, EventArgs e)
    {
        CanvasRW1.DeleteCurrentRow();
    }

    private void btnProperties_Click(object sender, EventArgs e)
    {
        CanvasRW1.SetRowProperties();
    }

    /// <summary>
    /// KeyData divided by 0x10000 keeps only the modifier bits: Shift gives 1, Control 2, Alt 4, so
    /// Ctrl+S gives 2. When FormManager.Frm_Key_Dwn sets keyAsc to -1 the report is marked changed.
    /// </summary>
    private void txtReportTitle_KeyDown(object sender, KeyEventArgs e)
    {
        int key = (int)e.KeyCode;
        int shift = (int)e.KeyData / 0x10000;
        int keyAsc = 0;
        FormManager.Frm_Key_Dwn(this.txtReportTitle, key, shift, ref keyAsc);
        if (!CanvasRW1.Changes)
        {
            if (keyAsc == -1)
                CanvasRW1.Changes = true;
        }
    }

    /// <summary>
    /// Same key handling as the title box, applied to the form design box.
    /// </summary>
    private void txtForm_KeyDown(object sender, KeyEventArgs e)
    {
        int key = (int)e.KeyCode;
        int shift = (int)e.KeyData / 0x10000;
        int keyAsc = 0;
        FormManager.Frm_Key_Dwn(this.txtForm, key, shift, ref keyAsc);
        if (!CanvasRW1.Changes)
        {
            if (keyAsc == -1)
                CanvasRW1.Changes = true;
        }

    }
    #endregion
}
