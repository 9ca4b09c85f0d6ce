/*
 * Maintains a header-and-lines record whose lines are stored in table rqprln. It fills header
 * defaults from the job (actrec) and vendor (actpay) tables and recomputes line extensions, sales
 * tax and totals. Dsp_Rcd loads a record through DBFunctions.Dbs_Dsp_Rcd, reads its lines into
 * Grid1, applies vendor defaults with Get_Vnd_Dft and refreshes cost-type taxability. Get_Job_Dft
 * copies a job's tax district and address into the header and fills the per-cost-type taxability
 * arrays. While Dsp_Rcd's Dbs_Dsp_Rcd call runs, isDisplayingRFPRecord is set, and Get_Job_Dft
 * then leaves header fields and Changes untouched.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement;

internal partial class Frm6_11_1 : VbxForm
{
    private bool TextPop;

    private int LstFcs;

    /// <summary>
    /// Edit state passed by reference to Dbs_Dsp_Rcd. The defaulting code sets it to -1 when it
    /// alters a header value, and Dsp_Rcd sets it to 0 before falling back to New_Rcd.
    /// </summary>
    private int Changes;

    /// <summary>
    /// Passed by reference into Dbs_Dsp_Rcd together with LstRcd, so that call can update it.
    /// </summary>
    private decimal PrvRcd;

    /// <summary>
    /// Dsp_Rcd sets this to 0 and clears RouGrd after every display attempt, whatever the outcome.
    /// </summary>
    private int RouGrdChg;

    /// <summary>
    /// Holds the int value of Check1[2].CheckState, captured when an existing record is displayed.
    /// </summary>
    private int LckEdt;

    private int FrmSave;

    public bool mblnLoadedFromJobDesktop;

    private bool mblnHasFormDeleteRights;

    private bool focusOnImportantNotes;

    private bool isZipCodeRequired;

    /// <summary>
    /// Dsp_Rcd clears this whenever an existing record is shown.
    /// </summary>
    private bool sortedEditableGridWithLineNum;

    private decimal lastNewRecordNumber = 0m;

    /// <summary>
    /// True only while Dsp_Rcd is inside its Dbs_Dsp_Rcd call. Get_Job_Dft checks it so that it
    /// does not overwrite stored header values or flag the record as changed.
    /// </summary>
    private bool isDisplayingRFPRecord;

    private bool OnLoadRan;

    private bool isInitializingComponent;

    private bool isDisplayingRecord;

    private const int MOUSEEVENTF_LEFTDOWN = 2;

    private const int MOUSEEVENTF_LEFTUP = 4;

    private const int MOUSEEVENTF_RIGHTDOWN = 8;

    private const int MOUSEEVENTF_RIGHTUP = 16;

    private const int WM_PARENTNOTIFY = 0x210;

    private const int WM_LBUTTONDOWN = 513;

    private bool skipBtnCmd;

    private static Frm6_11_1 m_vb6FormDefInstance;

    private static bool m_InitializingDefInstance;

    private System.ComponentModel.IContainer components;

    public ToolTip ToolTip1;

    public ToolStripMenuItem Mnu_New;

    public ToolStripMenuItem Mnu_Save;

    public ToolStripMenuItem Mnu_Recall;

    public ToolStripSeparator Mnu_FileSep2;

    public ToolStripMenuItem Mnu_Find;

    public ToolStripMenuItem Mnu_Count;

    public ToolStripSeparator Mnu_FileSep3;

    public ToolStripMenuItem Mnu_Print;

    public ToolStripSeparator Mnu_Sep;

    public ToolStripMenuItem Mnu_SaveTmpl;

    public ToolStripMenuItem Mnu_Template;

    public ToolStripMenuItem Mnu_File;

    public ToolStripMenuItem Mnu_Delete;

    public ToolStripMenuItem Mnu_Copy;

    public ToolStripMenuItem Mnu_Paste;

    public ToolStripSeparator Mnu_EditSep2;

    public ToolStripMenuItem Mnu_Notes;

    public ToolStripSeparator Mnu_EditSep;

    public ToolStripMenuItem Mnu_Undo;

    public ToolStripMenuItem Mnu_Edit;

    public ToolStripMenuItem Mnu_Routing;

    public ToolStripMenuItem Mnu_RFPtoPO;

    public ToolStripSeparator Mnu_OptSep;

    public ToolStripMenuItem Mnu_ManfactDetails;

    public ToolStripMenuItem Mnu_Options;

    public ToolStripMenuItem Mnu_Context;

    public ToolStripMenuItem Mnu_Help;

    private ToolStripMenuItem _Mnu_Pop_0;

    public ToolStripMenuItem Mnu_PopUp;

    public MenuStrip MainMenu1;

    private Button _Btn_Gtx_1;

    public VbxTextBox Text2;

    public MBGrid Grid1;

    private VbxTextBox _Text1_13;

    private VbxTextBox _Text1_5;

    private VbxPictureBox _Btn_Find_0;

    private VbxTextBox _Text1_11;

    private VbxTextBox _Text1_10;

    private Button _Cmb_Lst_1;

    private VbxCheckBox _Check1_2;

    private VbxTextBox _Text1_27;

    private VbxTextBox _Text1_1;

    private VbxCheckBox _Check1_1;

    private VbxTextBox _Text1_30;

    private VbxComboBox _ReqPrpCmb_2;

    private VbxTextBox _Text1_28;

    private VbxTextBox _Text1_12;

    private VbxTextBox _Text1_26;

    private VbxTextBox _Text1_24;

    private VbxTextBox _Text1_23;

    private VbxTextBox _Text1_22;

    private VbxTextBox _Text1_21;

    private Button _Btn_View_2;

    private Button _Btn_View_3;

    private VbxTextBox _Text1_9;

    private VbxTextBox _Text1_6;

    private VbxTextBox _Text1_20;

    private VbxTextBox _Text1_16;

    private VbxTextBox _Text1_15;

    public VbxPanel Frame_Total;

    private VbxTextBox _Text1_4;

    private VbxComboBox _ReqPrpCmb_1;

    private VbxTextBox _Text1_33;

    private VbxTextBox _Text1_0;

    private VbxTextBox _Text1_18;

    private VbxTextBox _Text1_17;

    private VbxTextBox _Text1_7;

    private VbxTextBox _Text1_8;

    private Button _Btn_Sht_0;

    private Button _Btn_Wnd_0;

    private VbxTextBox _Text1_3;

    private VbxTextBox _Text1_2;

    public StatusStrip StatusBar1;

    private ToolStripStatusLabel StatuBar1;

    private ToolStripMenuItem Mnu_Attachments;

    private ToolStripSeparator toolStripSeparator1;

    public ToolStripMenuItem Mnu_Exit;

    public MBToolBar mbToolBar1;

    private Panel pnlOptionButtons;

    private ToolStripMenuItem Mnu_View;

    private ToolStripMenuItem Mnu_ViewRecordHistory;

    private ToolStripMenuItem Mnu_ViewFieldHistory;

    private ToolStripMenuItem Mnu_UserDefinedFields;

    private ToolStripStatusLabel toolStripStatusLabel_GridSum;

    private ToolStripSeparator toolStripSeparator2;

    private ToolStripMenuItem Mnu_ViewSecurity;

    private Button _Btn_View_4;

    private ToolStripMenuItem Mnu_RFPtoSubcon;

    private ToolStripMenuItem Mnu_SavePrint;

    public AlertNotes ImportantNotes;

    [DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

    /// <summary>
    /// Recomputes each line's extension in column 7 as column 5 times column 6. It also adds up the
    /// extensions of taxable lines, then writes the header totals according to the product edition.
    /// </summary>
    public void Clc_Ttl()
    {
        decimal taxAmount = default(decimal);
        decimal stxAmt2 = default(decimal);
        decimal stxAmt1 = default(decimal);
        int stxOpt = 0;
        decimal lineAmount = default(decimal);
        decimal taxableTotal = default(decimal);
        // Rows start at 1, so row 0 of the grid is skipped, and the loop runs through the row that
        // GridManager.Fnd_Lst reports as last.
        for (int row = 1; row <= GridManager.Fnd_Lst(Grid1); row++)
        {
            // For example, 3 in column 5 and 2.50 in column 6 give 7.50, which is written to
            // column 7 as currency.
            lineAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 5)) * MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6));
            // Products whose magnitude is no more than 0.004 (for example 0.003) count as zero, so
            // column 7 is blanked instead of showing a zero amount.
            if (Math.Abs(lineAmount) > 0.004m)
            {
                Grid1.set_TextMatrix(row, 7, MBString.Str_Fmt_Cur(lineAmount));
                // A line adds to the taxable base only when column 10 starts with "Y" and the tax
                // district in Text1[27] has a positive numeric value.
                if (Grid1.get_TextMatrix(row, 10).StartsWith("Y") && MBString.Str_Num_Val(Text1[27].Text) > 0m)
                {
                    taxableTotal += lineAmount;
                }
            }
            else
            {
                Grid1.set_TextMatrix(row, 7, "");
            }
        }
        // The Lite edition puts the plain sum of column 7 into Text1[20] and computes no tax.
        if (GateKeeper.GetProductEdition() == ProductEdition.Lite)
        {
            Text1[20].Text = MBString.Str_Fmt_Cur(GridManager.Grd_Ttl(Grid1, 7));
            return;
        }
        // Only the Standard edition fills the subtotal and tax fields. For any other edition the
        // method ends after updating column 7.
        if (GateKeeper.GetProductEdition() == ProductEdition.Standard)
        {
            Text1[6].Text = MBString.Str_Fmt_Cur(GridManager.Grd_Ttl(Grid1, 7));
            // With no tax district, taxAmount stays 0, Text1[9] is left as it was, and the total
            // equals the subtotal.
            if (Text1[27].Text != "")
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // stxOpt, stxAmt1 and stxAmt2 are still zero here and go in as fixed inputs.
                    // The job number (Text1[3]) and district (Text1[27]) are converted to numbers
                    // first.
                    taxAmount = LedgerProcessor.Lgr_Clc_Stx(connection, taxableTotal, MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[27].Text), string.Empty, stxOpt, stxAmt1, stxAmt2, LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
                    Text1[9].Text = MBString.Str_Fmt_Cur(taxAmount);
                }
            }
            // The total is the tax plus the subtotal, read back from the text just written to
            // Text1[6].
            Text1[20].Text = MBString.Str_Fmt_Cur(taxAmount + MBString.Str_Num_Val(Text1[6].Text));
        }
    }

    /// <summary>
    /// Shows record RcdNum. Dbs_Dsp_Rcd's result picks the path: -1 loads the record's lines and
    /// side data, 0 resets history and custom-field state, and any other value starts a new record.
    /// </summary>
    private void Dsp_Rcd(Connection connection, decimal RcdNum)
    {
        string filter = string.Empty;
        string sql = string.Empty;
        string fields = string.Empty;
        isDisplayingRFPRecord = true;
        int position = -1;
        // The flag is set only for the duration of this call and cleared as soon as it returns.
        int result = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, filter, ref position);
        isDisplayingRFPRecord = false;
        // Existing record found. Attachments are re-owned using job, record number and Text1[1],
        // and custom fields are reloaded for this record before the lines are read.
        if (result == -1)
        {
            _dropMan.ClearAll();
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
            _udfMan.ClearAll();
            _udfMan.Populate(ThsFle, RcdNum);
            _udfMan.ParentRecordExists = true;
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, false);
            }
            // Always selects linnum first, followed by the column list kept in Grid1.Tag.
            // Collapsing ",," removes the doubled comma that a Tag starting with a comma would
            // produce.
            fields = ("rqprln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
            sql = "Select " + fields + " from rqprln where rqprln.recnum = " + RcdNum.ToString() + " order by rqprln.linnum";
            DBFunctions.ReadGrid(connection, sql, fields, Grid1, Text2);
            // Lines come back ordered by linnum, and Text2 is passed along with the grid to
            // ReadGrid.
            LckEdt = (int)Check1[2].CheckState;
            mbToolBar1.SetCommandButtonEnablement("btnCut", true);
            Mnu_Delete.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
            Mnu_Paste.Enabled = false;
            Mnu_Template.Enabled = false;
            // Vendor defaults must load before the taxability lookups and before Grid1_EnterCell,
            // which is called directly to refresh state for the current cell.
            Get_Vnd_Dft();
            GetTaxDistrictCostTypeTaxability(connection);
            GetJobCostTypeTaxability(connection);
            Grid1_EnterCell(Grid1, new EventArgs());
            Btn_View[3].Enabled = true;
            Btn_View[4].Enabled = true;
            Mnu_RFPtoPO.Enabled = true;
            Mnu_RFPtoSubcon.Enabled = true;
            if (IsShowingFieldHistory)
            {
                SetFieldHistoryIndicators();
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.SetFieldHistoryIndicators();
                }
            }
            Mnu_ViewRecordHistory.Enabled = true;
            Mnu_ViewFieldHistory.Enabled = true;
            sortedEditableGridWithLineNum = false;
            DisplayImportantNote("");
        }
        else if (result == 0)
        {
            // Result 0 discards header and grid history and detaches custom fields from any parent
            // record. If the custom-field screen is open, it is re-pointed at the number in
            // Text1[0].
            headerHistories = new List<FieldChange>();
            gridHistories = new List<FieldChange>();
            RefreshCustomFields();
            _udfMan.ParentRecordExists = false;
            ImportantNotes.Visible = false;
            if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
                ShowCustomFieldsScreen(true, false);
            }
        }
        else
        {
            // Any other result drops pending changes and starts a new record.
            Changes = 0;
            New_Rcd();
        }
        // Runs on every path, so the routing grid state and grid editor position are reset even
        // when no record was found.
        Application.DoEvents();
        RouGrd = "";
        RouGrdChg = 0;
        GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
    }

    /// <summary>
    /// Reads the job whose number is in Text1[3] and fills JobCostTypeTaxable from it. When the job
    /// has a tax district, it also fills TaxDistrictCostTypeTaxable from that district.
    /// </summary>
    private void Get_Job_Dft()
    {
        string taxDistrict = string.Empty;
        string jobFields = string.Empty;
        string jobNumber = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string city = string.Empty;
        string state = string.Empty;
        string zipCode = string.Empty;
        jobNumber = MBString.Str_Num_Val(Text1[3].Text).ToString();
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            // Returns the listed columns as one tab-separated string, or an empty string if
            // nothing is found, in which case nothing at all changes.
            jobFields = MiddleMan.GetField(connection, "actrec", "slstax,addrs1,addrs2,ctynme,state_,zipcde,csttym,csttyl,csttye,csttys,csttyo,usrcs6,usrcs7,usrcs8,usrcs9", jobNumber, "recnum");
            if (jobFields.Length > 0)
            {
                // Each Str_Nxt_Str call with jobFields by reference takes the next tab-separated
                // value, so these reads must follow the order of the column list above.
                taxDistrict = MBString.Str_Nxt_Str(1, ref jobFields, "\t");
                address1 = MBString.Str_Nxt_Str(1, ref jobFields, "\t");
                address2 = MBString.Str_Nxt_Str(1, ref jobFields, "\t");
                city = MBString.Str_Nxt_Str(1, ref jobFields, "\t");
                state = MBString.Str_Nxt_Str(1, ref jobFields, "\t");
                zipCode = MBString.Str_Nxt_Str(1, ref jobFields, "\t");
                // Indexes 1 to 9 take the nine cost-type columns after zipcde. Index 0 is never
                // written here.
                for (int costType = 1; costType < 10; costType++)
                {
                    JobCostTypeTaxable[costType] = MBString.Str_Nxt_Str(1, ref jobFields, "\t");
                }
                if (taxDistrict.Trim() != "")
                {
                    string districtFields = MiddleMan.GetField(connection, "taxdst", "dstnme,mattax,labtax,eqptax,subtax,othtax,usrcs6,usrcs7,usrcs8,usrcs9", taxDistrict, "recnum");
                    string districtName = MBString.Str_Nxt_Str(1, ref districtFields, "\t");
                    // The district field and Changes are left alone while a stored record is being
                    // displayed, but the taxability arrays below are still refreshed.
                    if (!isDisplayingRFPRecord)
                    {
                        // Changes is raised only when the job's district differs from the numeric
                        // value of the current field. The field is then rewritten as "district -
                        // name".
                        if (taxDistrict.Trim() != MBString.Str_Num_Val(Text1[27].Text).ToString())
                        {
                            Changes = -1;
                        }
                        Text1[27].Text = taxDistrict.Trim() + " - " + districtName;
                    }
                    // The district's flags are upper-cased here, unlike the job's flags above. An
                    // empty district leaves TaxDistrictCostTypeTaxable unchanged.
                    for (int costType = 1; costType < 10; costType++)
                    {
                        TaxDistrictCostTypeTaxable[costType] = MBString.Str_Nxt_Str(1, ref districtFields, "\t").ToUpper();
                    }
                }
                // The job address is copied only when not displaying and Text1[0] is blank.
                // Changes is flagged only if at least one of the five fields actually differs.
                if (!isDisplayingRFPRecord && Text1[0].Text == "")
                {
                    if (address1 != Text1[24].Text || address2 != Text1[23].Text || city != Text1[26].Text || state != Text1[11].Text || zipCode != Text1[10].Text)
                    {
                        Changes = -1;
                    }
                    Text1[24].Text = address1;
                    Text1[23].Text = address2;
                    Text1[26].Text = city;
                    Text1[11].Text = state;
                    Text1[10].Text = zipCode;
                }
            }
        }
    }

    /// <summary>
    /// Loads defaults from the vendor in Text1[22]. If that field is empty, nothing happens and
    /// DftCode and DftType keep their earlier values.
    /// </summary>
    private void Get_Vnd_Dft()
    {
        string typeName = string.Empty;
        string codeName = string.Empty;
        string rfpDescription = string.Empty;
        string rfpType = string.Empty;
        string defaultType = string.Empty;
        string defaultCode = string.Empty;
        string vendorFields = string.Empty;
        if (Text1[22].Text != "")
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Four tab-separated values in fixed order: default code, default type, rfptyp and
                // rfpdsc.
                vendorFields = MiddleMan.GetField(connection, "actpay", "cdedft,typdft,rfptyp,rfpdsc", MBString.Str_Num_Val(Text1[22].Text).ToString(), "recnum");
                defaultCode = MBString.Str_Nxt_Str(1, ref vendorFields, "\t");
                defaultType = MBString.Str_Nxt_Str(1, ref vendorFields, "\t");
                rfpType = MBString.Str_Nxt_Str(1, ref vendorFields, "\t");
                rfpDescription = MBString.Str_Nxt_Str(1, ref vendorFields, "\t");
                // DftCode and DftType are set to "value - name" only when the vendor has a value.
                // Otherwise the previous defaults are kept.
                if (defaultCode != "")
                {
                    codeName = MiddleMan.GetField(connection, "cstcde", "cdenme", defaultCode, "recnum");
                    DftCode = defaultCode + " - " + codeName;
                }
                if (defaultType != "")
                {
                    typeName = MiddleMan.GetField(connection, "csttyp", "typnme", defaultType, "recnum");
                    DftType = defaultType + " - " + typeName;
                }
            }
            // The vendor's type is applied to ReqPrpCmb[2] only while Text1[0] is blank.
            if (rfpType != "" && Text1[0].Text == "")
            {
                ListBoxManager.Lst_Dft_Cmb(1, ReqPrpCmb[2], rfpType);
            }
            // The description fills Text1[7] only when that field is empty, so text already
            // entered is never replaced.
            if (rfpDescription != "" && Text1[7].Text == "")
            {
                Text1[7].Text = rfpDescription;
            }
        }
    }
}
