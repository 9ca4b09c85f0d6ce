/*
 * Turns the estimate template loaded in this form into job data and exports the form's contents to
 * a takeoff template file. It also handles eTakeoff drag-and-drop and quantity refresh, the
 * lock-edit checkbox keys, and the key that dismisses important notes. Assigning runs in order:
 * grid validation, job selection through a dialog whose answer comes back in
 * GlobalConstants.DlgRtn, then one database transaction that writes bid items, phases, the ptotkf
 * header, takeoff lines and glbvar rows. The templateSavedToDB flag carries the result of that
 * save back to the menu handler. Export writes a list of marker-separated sections, each read from
 * the database in job mode or from the in-memory template lists in template mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Compatibility;
using ZalriRix.BusinessObjects;
using Compatibility = ZalriRix.MasterBuilder.CodePort.Compatibility;
using ZalriRix.MasterBuilder.CodePort.Collections;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.SMBData;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.ServiceModel;
using ZalriRix.BusinessLogic.IntegratedApps.eTakeoffIntegration;
using ZalriRix.BusinessLogic.ContractControl;
using ZalriRix.EstMgrID.SDK;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.ErrorHandling;
using ZalriRix.SageDBFileUtil;
using static ZalriRix.MasterBuilder.GlobalConstants;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.HelpViewer;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;


namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    partial class Frm9_5 : VbxForm
    {
        /// <summary>
        /// Runs the whole template-to-job path and stops at the first failure: grid validation, job
        /// choice, job existence check, save, then reload. The wait cursor is restored on every
        /// exit from the save step onward.
        /// </summary>
        private void mnuAssignToJob_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Each key is a tuple of three decimals that identifies a grid position, and the value
            // lists every problem found there; an empty dictionary means the grid passed.
            SortedDictionary<Tuple<decimal, decimal, decimal>, List<InvalidData>> invalidData = DBFunctions.ValidateEstimateTemplateDataGrid(Grid_Data);
            this.Cursor = Cursors.Default;

            if (invalidData.Count > 0)
            {
                this.DisplayInvalidData(invalidData);
                return;
            }

            //Assign to Job form
            using (AssignToJob freestanding_AssignToJob = new AssignToJob())
            {
                // Places the dialog at a fixed offset from this form's corner, scaled by dpiFactor
                // so it lands in the same visual spot at any display scaling.
                freestanding_AssignToJob.SetDesktopLocation(this.Left + (int)(115 * GlobalConstants.dpiFactor), this.Top + (int)(55 * GlobalConstants.dpiFactor));
                freestanding_AssignToJob.ShowDialog(this);
            }

            // The dialog returns its answer through this shared global, so it is read at once and
            // cleared to keep a later dialog from seeing a stale job number.
            var strJob = GlobalConstants.DlgRtn;
            GlobalConstants.DlgRtn = "";

            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // An empty answer means no job was chosen, so the command ends with nothing
                // changed; the connection is only disposed here.
                if (strJob.Length == 0)
                {
                    return;
                }
                // Str_Num_Val turns the typed job text into a number, so a formatted entry still
                // matches the numeric recnum column of actrec.
                decimal decJob = MBString.Str_Num_Val(strJob);
                if (!MiddleMan.RecordExists(conn, "actrec", decJob.ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to assign template to Job " + strJob + ". Job not found.");
                    return;
                }
            }

            // SaveHeaderRecord and Dsp_Rcd both read the record number from Text1[0], so the job
            // number has to be placed there before the save.
            Text1[0].Text = strJob;

            this.Cursor = Cursors.WaitCursor;
            this.SaveTemplateDataToDB(MBString.Str_Num_Val(Text1[0].Text).ToString());
            // On a failed save the box is set back to the template name, so the form still shows
            // the template it had before the attempt.
            if (!templateSavedToDB)
            {
                Text1[0].Text = templateName;
                this.Cursor = Cursors.Default;
                return;
            }
            // Only after a successful commit is template mode cleared and the form rebuilt, then
            // the new job record is loaded from the database for display.
            this.KillTemplateData();
            this.ReconfigureForm();
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(conn, MBString.Str_Num_Val(Text1[0].Text));
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds one text line per problem and shows it in a details dialog after a general
        /// warning box. The SortedDictionary keeps the lines in ascending order of the three-part
        /// key.
        /// </summary>
        private void DisplayInvalidData(SortedDictionary<Tuple<decimal, decimal, decimal>, List<InvalidData>> invalidData)
        {
            StringBuilder errorRows = new StringBuilder();

            foreach (KeyValuePair<Tuple<decimal, decimal, decimal>, List<InvalidData>> pair in invalidData)
            {
                foreach (InvalidData data in pair.Value)
                {
                    //We want at least one tab character so that the rows don't look jammed together
                    errorRows.Append(pair.Key.Item1).Append("\t").Append(pair.Key.Item2).Append("\t").Append(pair.Key.Item3).Append("\t");
                    // Field description, value and message are joined with no separator between
                    // them, and each entry ends with a bare carriage return rather than CR+LF.
                    errorRows.Append(data.FieldDesc + data.FieldVal + data.ErrorMsg).Append("\r");
                }
            }

            MBMessageBox.mbMsgBox("The template contains records that do not exist in your database, or has values that are not valid. Data that is missing or not valid needs to be replaced or removed before the template can be assigned to a job.");

            using (InvalidDataDetails show_InvalidDataDetails = new InvalidDataDetails(errorRows.ToString()))
            {
                show_InvalidDataDetails.ShowDialog();
            }
        }


        private void mnuOpenTemplatesFolder_Click(object sender, System.EventArgs e)
        {
            ZalriRix.PathUtilities.PathHelper.OpenTakeoffTemplatesFolder();
        }

        /// <summary>
        /// Result of the last SaveTemplateDataToDB call. It is set to true only after the
        /// transaction commits, and callers read it because that method returns nothing.
        /// </summary>
        private bool templateSavedToDB = false;
                
        /// <summary>
        /// Writes the template's data under the job identified by recnum. Any check that fails
        /// returns before a transaction is opened, and the result is left in templateSavedToDB.
        /// </summary>
        private void SaveTemplateDataToDB(string recnum)
        {
            // Reset first so that a success left over from an earlier call is never reported for
            // this one.
            templateSavedToDB = false;
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // If LinesExist returns true, the save stops and no template data is written over
                // the job.
                if (LinesExist(conn))
                {
                    return;
                }

                if (!IsDataValid())
                {
                    return;
                }

                // The job's _idnum is the parent key for the bid item and phase rows written
                // below.
                string sJobID = MiddleMan.GetField(conn, "actrec", "_idnum", recnum, "recnum");

                using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
                {
                    //FYI - Insert into JOBPHS (bid item and phase data first because there is a special constraint to insert records into PTOTKF)
                    CreateBidItems(transaction, recnum, sJobID);
                    // Phases are written in the same transaction right after the bid items, so
                    // both exist before the ptotkf header and takeoff lines that depend on them.
                    CreatePhases(transaction, recnum, sJobID);
                    // The header's new record ID is the _idref that ties the takeoff lines and
                    // global variable rows to this takeoff.
                    string sTakeoffID = SaveHeaderRecord(transaction);

                    Dictionary<string, string> optionalColumnDataAndCriteria = new Dictionary<string, string>();
                    optionalColumnDataAndCriteria.Add("_idref", sTakeoffID);
                    optionalColumnDataAndCriteria.Add("recnum", recnum);

                    // The same criteria dictionary goes to both grid saves, so takeoff lines and
                    // glbvar rows carry matching _idref and recnum values.
                    this.Sav_Tkf(transaction, optionalColumnDataAndCriteria);
                    DBFunctions.SaveGrid(transaction, "glbvar", this.Grid1, optionalColumnDataAndCriteria);
                    transaction.Commit();
                    // The flag is set only after Commit returns; an exception before this point
                    // leaves it false.
                    templateSavedToDB = true;
                }
            }
        }

        /// <summary>
        /// Returns false at the first failed check, in the order summary tab, global variable grid,
        /// then template or takeoff calculation.
        /// </summary>
        private bool IsDataValid()
        {
            //Need to validate grid to filter out zero quantity lines that produce an incorrect item count on the Summary tab.  Line will be deleted during the validation process.
            //This needs to be done first because summaryintab() will modify the Grid_Data array but Validation processes it's own local array so we are having to do the validation twice.
            //The reason why this isn't done in the save function is because we are trying to mimic V7.3 functionality.  In V7.3 the save function is only called if validation checks pass.
            //Validation of DB notes has to be done seperately since notes are stored in DB.
            if (!IsValidSummaryTabData())
            {
                return false;
            }

            // Any nonzero result from Dbs_Grd_Vld on the glbvar grid counts as failure.
            if (DBFunctions.Dbs_Grd_Vld(this.Grid1, 2, false) != 0)
            {
                return false;
            }

            if (IsTemplate)
            {
                // Template mode skips the custom field check and the skip-recalc option;
                // CalcTemplate(true) decides the result.
                return CalcTemplate(true); //<--Takes care of template validation
            }
            else
            {
                if (!IsValidUDF())
                {
                    return false;
                }

                // When saving from the reminder with the no-recalc box checked, the takeoff
                // calculation is skipped and the data is accepted as it stands.
                if (savingFromReminder && chkSaveWithoutRecalc.Checked)
                {
                    return true;
                }

                return this.Clc_Tkf(true);
            }
        }

        /// <summary>
        /// Writes one biditm row for each active template bid item. Inactive items are skipped, so
        /// they never reach the job.
        /// </summary>
        private void CreateBidItems(NorveTor.SQL.Transaction transaction, string recnum, string parentID)
        {
            foreach (TemplateBidItem bidItemRecord in this.templateItems)
            {
                if (bidItemRecord.Active)
                {
                    Dictionary<string, string> optionalColumnDataAndCriteria = new Dictionary<string, string>();
                    optionalColumnDataAndCriteria.Add("_idref", parentID);
                    optionalColumnDataAndCriteria.Add("recnum", recnum);
                    // The job _idnum, recnum and item number form the key for the row; the
                    // remaining values go in as column data.
                    optionalColumnDataAndCriteria.Add("itmnum", bidItemRecord.Item);

                    List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                    recordData.Add(new RecordDataInfo("itmnme", bidItemRecord.Name));
                    recordData.Add(new RecordDataInfo("itmcde", bidItemRecord.Code));
                    recordData.Add(new RecordDataInfo("untdsc", bidItemRecord.Unit));
                    recordData.Add(new RecordDataInfo("bidqty", bidItemRecord.Quantity));
                    // Every bid item created from a template is written with itmtyp "1", whatever
                    // the template held.
                    recordData.Add(new RecordDataInfo("itmtyp", "1"));
                    recordData.Add(new RecordDataInfo("ovrhed", bidItemRecord.Overhead));
                    recordData.Add(new RecordDataInfo("profit", bidItemRecord.Profit));
                    recordData.Add(new RecordDataInfo("ntetxt", bidItemRecord.Notes));

                    MiddleMan.IsUpdatedRecord(transaction, "biditm", recordData, optionalColumnDataAndCriteria);
                }
            }
        }

        /// <summary>
        /// Writes one jobphs row per template phase, keyed by job _idnum, recnum and phase number.
        /// Unlike bid items, phases have no active filter.
        /// </summary>
        private void CreatePhases(NorveTor.SQL.Transaction transaction, string recnum, string parentID)
        {
            foreach (TemplatePhase phaseRecord in this.templatePhases)
            {
                Dictionary<string, string> optionalColumnDataAndCriteria = new Dictionary<string, string>();
                optionalColumnDataAndCriteria.Add("_idref", parentID);
                optionalColumnDataAndCriteria.Add("recnum", recnum);
                optionalColumnDataAndCriteria.Add("phsnum", phaseRecord.Number);

                List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                recordData.Add(new RecordDataInfo("phsnme", phaseRecord.Description));
                recordData.Add(new RecordDataInfo("bllamt", phaseRecord.BillAmount));
                recordData.Add(new RecordDataInfo("retain", phaseRecord.Retention));
                recordData.Add(new RecordDataInfo("mdldsc", phaseRecord.Model));
                recordData.Add(new RecordDataInfo("untdsc", phaseRecord.Unit));
                recordData.Add(new RecordDataInfo("untqty", phaseRecord.Quantity));
                recordData.Add(new RecordDataInfo("ntetxt", phaseRecord.Notes));

                MiddleMan.IsUpdatedRecord(transaction, "jobphs", recordData, optionalColumnDataAndCriteria);
            }
        }

        /// <summary>
        /// Adds a new ptotkf parent row built from the summary-tab controls and returns the record
        /// ID that AddNewParentRecord hands back.
        /// </summary>
        private string SaveHeaderRecord(NorveTor.SQL.Transaction transaction)
        {
            List<RecordDataInfo> recordData = new List<RecordDataInfo>();
            // Str_Num_Val normalises the record number text the same way the menu handler did when
            // it checked the job.
            recordData.Add(new RecordDataInfo("recnum", MBString.Str_Num_Val(Text1[0].Text).ToString()));
            recordData.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
            recordData.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
            recordData.Add(new RecordDataInfo("prtprc", PrcOpt.ToString()));
            recordData.Add(new RecordDataInfo("paysbj", Text3[0].Text));
            recordData.Add(new RecordDataInfo("subsbj", Text3[1].Text));
            recordData.Add(new RecordDataInfo("bidsbj", Text3[2].Text));
            recordData.Add(new RecordDataInfo("taxsbj", Text3[3].Text));
            recordData.Add(new RecordDataInfo("bndlt1", Text3[4].Text));
            recordData.Add(new RecordDataInfo("bndlt2", Text3[5].Text));
            recordData.Add(new RecordDataInfo("bndlt3", Text3[6].Text));
            recordData.Add(new RecordDataInfo("payrte", Text3[7].Text));
            recordData.Add(new RecordDataInfo("subrte", Text3[8].Text));
            recordData.Add(new RecordDataInfo("bidrte", Text3[9].Text));
            recordData.Add(new RecordDataInfo("taxrte", Text3[10].Text));
            recordData.Add(new RecordDataInfo("lt1rte", Text3[11].Text));
            recordData.Add(new RecordDataInfo("lt2rte", Text3[12].Text));
            recordData.Add(new RecordDataInfo("lt3rte", Text3[13].Text));
            recordData.Add(new RecordDataInfo("payamt", Text3[14].Text));
            recordData.Add(new RecordDataInfo("subamt", Text3[15].Text));
            recordData.Add(new RecordDataInfo("bidamt", Text3[16].Text));
            recordData.Add(new RecordDataInfo("taxamt", Text3[17].Text));
            recordData.Add(new RecordDataInfo("lt1amt", Text3[18].Text));
            recordData.Add(new RecordDataInfo("lt2amt", Text3[19].Text));
            recordData.Add(new RecordDataInfo("lt3amt", Text3[20].Text));
            recordData.Add(new RecordDataInfo("instyp", Combo1[0].Text));
            recordData.Add(new RecordDataInfo("inscde", Text3[21].Text));
            recordData.Add(new RecordDataInfo("taxtyp", Combo1[1].Text));
            recordData.Add(new RecordDataInfo("taxcde", Text3[22].Text));
            recordData.Add(new RecordDataInfo("bndtyp", Combo1[2].Text));
            recordData.Add(new RecordDataInfo("bndcde", Text3[23].Text));
            // CheckState becomes its enum integer, so Unchecked saves "0", Checked "1" and
            // Indeterminate "2".
            recordData.Add(new RecordDataInfo("insinc", System.Convert.ToInt32(chk_Include[1].CheckState).ToString()));
            recordData.Add(new RecordDataInfo("taxinc", System.Convert.ToInt32(chk_Include[2].CheckState).ToString()));
            recordData.Add(new RecordDataInfo("bndinc", System.Convert.ToInt32(chk_Include[3].CheckState).ToString()));
            recordData.Add(new RecordDataInfo("insitm", ptotkfcomb[2].Text));
            recordData.Add(new RecordDataInfo("insphs", ptotkfcomb[6].Text));
            recordData.Add(new RecordDataInfo("taxitm", ptotkfcomb[3].Text));
            recordData.Add(new RecordDataInfo("taxphs", ptotkfcomb[7].Text));
            recordData.Add(new RecordDataInfo("bnditm", ptotkfcomb[4].Text));
            recordData.Add(new RecordDataInfo("bndphs", ptotkfcomb[8].Text));
            recordData.Add(new RecordDataInfo("ntetxt", Text1[3].Text));
            // Option 1 saves "1" and every other state saves "2", even when neither option is
            // checked; the export summary writes an empty value in that case.
            if (this.optMarginOrMarkup[1].Checked)
            {
                recordData.Add(new RecordDataInfo("mrgmrk", "1"));
            }
            else
            {
                recordData.Add(new RecordDataInfo("mrgmrk", "2"));
            }
            recordData.Add(new RecordDataInfo("mrgovr", Text7[10].Text));
            recordData.Add(new RecordDataInfo("mrkrte", Text7[8].Text));
            recordData.Add(new RecordDataInfo("mrkdlr", Text7[9].Text));
            recordData.Add(new RecordDataInfo("bidovr", Text7[11].Text));
            recordData.Add(new RecordDataInfo("lckbid", System.Convert.ToInt32(chkLockBid.CheckState).ToString()));
            recordData.Add(new RecordDataInfo("lckedt", System.Convert.ToInt32(chkLockEdit.CheckState).ToString()));

            string recID = string.Empty;
            MiddleMan.AddNewParentRecord(transaction, "ptotkf", recordData, out recID);
            return recID;
        }
        /// <summary>
        /// Puts the form back into non-template mode. It clears the data grid, resets the template
        /// flags and name, and replaces the three template lists with new empty ones rather than
        /// clearing the old ones.
        /// </summary>
        private void KillTemplateData()
        {
            //Kill the visible Data
            Grid_Data.ClearAll();

            //Kill the template form elements
            IsTemplate = false;
            templateName = string.Empty;
            isNewTemplate = false;
            cancelTemplate = false;
            templateItems = new List<TemplateBidItem>();
            templatePhases = new List<TemplatePhase>();
            templateGrids = new List<TemplateGrid>();
        }

        /// <summary>
        /// Writes the form's current takeoff to fileName as lines of text. The first line is the
        /// current user, and each section starts with a "*** name ***" marker line.
        /// </summary>
        private void CreateTemplateExportFile(string fileName, bool displayMsg)
        {
            // Sav_Grd saves the visible grid for the current item and phase before anything is
            // read, so edits not yet saved still make it into the file.
            this.Sav_Grd(this.LstItm.ToString(), this.LstPhs.ToString(), true);
            Grid6.Redraw = true;
            List<string> templateData = new List<string>();
            templateData.Add(GlobalConstants.CurUsr);
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                templateData.Add("*** Bid Items ***");

                // Only get the itms from biditm with a _idref = to the job if we are not an Estimate Template
                if (!IsTemplate)
                {
                    // In job mode, bid items and phases are read from the database tables; in
                    // template mode they come from the in-memory template lists.
                    GetBidItemTableData(conn, ref templateData);
                }
                else
                {
                    this.ExportTemplateBidItems(ref templateData);
                }
                templateData.Add("*** Job Phases ***");
                if (!IsTemplate)
                {
                    GetTableData(conn, "jobphs", "phsnum,phsnme,bllamt,retain,mdldsc,untdsc,untqty,ntetxt", ref templateData);
                }
                else
                {
                    this.ExportTemplatePhases(ref templateData);
                }
            }
            templateData.Add("*** Global Variables ***");
            ExportTemplateVariables(ref templateData);
            templateData.Add("*** Takeoff Lines ***");
            ExportTemplateLines(ref templateData);
            templateData.Add("*** Summary ***");
            ExportTemplateSummary(ref templateData);

            templateData.Add("*** Notes ***");
            // Line breaks in the notes become "|" so the notes fit on one line of the file.
            templateData.Add(Text1[3].Text.Replace(GlobalConstants.CrtLnf, "|"));

            templateData.Add("*** OverheadProfit ***");
        
            if (!IsTemplate)
            {
                // Job mode reads the rates from ptotkf; template mode writes the template rate
                // arrays and also adds the externally sourced quantities section, which job
                // exports do not have.
                GetOverheadAndProfitRates(ref templateData);
            }
            else
            {
                ExportTemplateOverheadAndProfitRates(ref templateData);

                templateData.Add("*** ExternallySourcedQuantities ***");
                GetExternalSourceData(ref templateData);
            }

            ZalriRix.MasterBuilder.IO.FileIO.SaveTakeoffTemplate(fileName, templateData);
            if (displayMsg)
            {
                MBMessageBox.mbMsgBox("Template export complete.");
            }
            // Only a template export clears the unsaved-changes counter; a job export leaves it as
            // it was.
            if (this.IsTemplate)
            {
                this.Changes = 0;
            }
        }
        
        /// <summary>
        /// Writes one tab-separated line per tagged row: bid item, phase, visible grid row and the
        /// external source GUID.
        /// </summary>
        private void GetExternalSourceData(ref List<string> takeoffData)
        {
            foreach (TaggedRow tagRow in this.taggedRows)
            {
                takeoffData.Add(tagRow.BidItem.ToString() + "\t" + tagRow.Phase.ToString() + "\t" + tagRow.VisibleGridRowNum.ToString() + "\t" + tagRow.ExternalSourceGUID);
            }
        }

        /// <summary>
        /// Reads the overhead columns and then the profit columns of the ptotkf record whose recnum
        /// is GlobalConstants.TkfJob, giving two lines of output.
        /// </summary>
        private void GetOverheadAndProfitRates(ref List<string> takeoffData)
        {
            // This code has to match the feilds in PTOTKF
            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // GetField is given a comma list of nine columns, so one call returns all nine
                // overhead values together.
                takeoffData.Add(MiddleMan.GetField(conn, "ptotkf", "matovh,labovh,eqpovh,subovh,otrovh,cs6ovh,cs7ovh,cs8ovh,cs9ovh", GlobalConstants.TkfJob, "recnum"));
                takeoffData.Add(MiddleMan.GetField(conn, "ptotkf", "matpft,labpft,eqppft,subpft,otrpft,cs6pft,cs7pft,cs8pft,cs9pft", GlobalConstants.TkfJob, "recnum"));
            }
        }

        /// <summary>
        /// Builds one tab-terminated line of overhead rates and one of profit rates. Element 0 is
        /// skipped, so arrays of length 10 give nine values each; the profit array is read at the
        /// same indexes as the overhead array.
        /// </summary>
        private void ExportTemplateOverheadAndProfitRates(ref List<string> takeoffData)
        {
            string strOverhead = string.Empty;
            string strProfit = string.Empty;

            for (int i = 1; i < this.templateOverheadRates.Length; i++)
            {
                strOverhead = strOverhead + this.templateOverheadRates[i] + "\t";
                strProfit = strProfit + this.templateProfitRates[i] + "\t";
            }

            takeoffData.Add(strOverhead);
            takeoffData.Add(strProfit);
        }

        private void ExportTemplateBidItems(ref List<string> templateData)
        {
            // This code has to match the feilds in biditm
            bool exportInactive = true;

            // Asks at most once, at the first inactive item found. Any answer except No keeps
            // exportInactive true, No sets it false, and either way the loop stops.
            foreach (TemplateBidItem bidItemRecord in this.templateItems)
            {
                if (bidItemRecord.Active == false)
                {
                    int result = MBMessageBox.mbMsgBox("Do you want to include inactive bid items in the export?", 4);
                    if (result != (int)DialogResult.No)
                    {
                        break;
                    }
                    else
                    {
                        exportInactive = false;
                        break;
                    }
                }
            }

            for (int i = 0; i < this.templateItems.Count; i++)
            {
                if (this.templateItems[i].Active || exportInactive)
                {
                    // Each item writes its own line through GetData, and the order of the list is
                    // kept.
                    templateData.Add(this.templateItems[i].GetData());
                }
            }
        }

        private void ExportTemplatePhases(ref List<string> templateData)
        {
            // This code has to match the feilds in jobphs
            for (int i = 0; i < this.templatePhases.Count; i++)
            {
                // Every phase is exported, in list order, with no active filter.
                templateData.Add(this.templatePhases[i].GetData());
            }
        }

        private void ExportTemplateVariables(ref List<string> templateData)
        {
            // This code has to match the feilds in glbvar
            int glbvarRows = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(this.Grid1);
            // Fnd_Lst gives the last row to export. Row 0 is never read, and rows 1 through that
            // value each become one line.
            string grdStr;

            for (int i = 1; i <= glbvarRows; i++)
            {
                grdStr = string.Empty;

                //get number of columns
                for (int j = 1; j < Grid1.Cols - 1; j++)
                {
                    // The first and last columns are skipped; with Cols = 6, only columns 1 to 4
                    // are written, each followed by a tab.
                    grdStr = grdStr + Grid1.get_TextMatrix(i, j) + "\t";
                }
                templateData.Add(grdStr);
            }
        }

        private void ExportTemplateLines(ref List<string> templateData)
        {
            // This code has to match the feilds in takoff
            this.UpdateTemplateGrids();

            // UpdateTemplateGrids runs first so the template grids hold the current edits. Their
            // rows are then written grid after grid, one line per row.
            for (int i = 0; i < this.templateGrids.Count; i++)
            {
                for (int j = 0; j < this.templateGrids[i].Rows; j++)
                {
                    templateData.Add(this.templateGrids[i].GetExportRow(j));
                }
            }
        }

        /// <summary>
        /// Writes the whole summary tab as one tab-separated line in a fixed field order. A reader
        /// of the file depends on this order and on how many fields there are.
        /// </summary>
        private void ExportTemplateSummary(ref List<string> takeOffData)
        {
            // This code has to match the feilds in pototkf
            StringBuilder sbText = new StringBuilder();

            // Text3 0 to 13 are written as typed, then 21 to 23 as numbers. The amount boxes 14 to
            // 20, which the header save does store, are not exported.
            for (int i = 0; i <= 13; i++)
            {
                sbText.Append(Text3[i].Text + "\t");
            }
            sbText.Append(MBString.Str_Num_Val(Text3[21].Text).ToString() + "\t");
            sbText.Append(MBString.Str_Num_Val(Text3[22].Text).ToString() + "\t");
            sbText.Append(MBString.Str_Num_Val(Text3[23].Text).ToString() + "\t");

            for (int i = 0; i <= 2; i++)
            {
                if (Combo1[i].SelectedIndex != -1)
                {
                    // A combo with no selection gives an empty field rather than 0, so the field
                    // count stays fixed.
                    sbText.Append(MBString.Str_Num_Val(Combo1[i].Text) + "\t");
                }
                else
                {
                    sbText.Append(string.Empty + "\t");
                }
            }

            for (int i = 1; i <= 3; i++)
            {
                // Checkbox states are written as "True"/"False" here, while the database header
                // stores them as integers.
                sbText.Append(chk_Include[i].Checked.ToString() + "\t");
            }

            for (int i = 2; i <= 4; i++)
            {
                if (ptotkfcomb[i].SelectedIndex != -1)
                {
                    sbText.Append(MBString.Str_Num_Val(ptotkfcomb[i].Text) + "\t");
                }
                else
                {
                    sbText.Append(string.Empty + "\t");
                }
            }

            for (int i = 6; i <= 8; i++)
            {
                if (ptotkfcomb[i].SelectedIndex != -1)
                {
                    sbText.Append(MBString.Str_Num_Val(ptotkfcomb[i].Text) + "\t");
                }
                else
                {
                    sbText.Append(string.Empty + "\t");
                }
            }

            if (optMarginOrMarkup[1].Checked)
            {
                sbText.Append("1\t");
            }
            else if (optMarginOrMarkup[2].Checked)
            {
                sbText.Append("2\t");
            }
            else
            {
                sbText.Append(string.Empty + "\t");
            }

            sbText.Append(Text7[10].Text + "\t");
            sbText.Append(Text7[8].Text + "\t");
            sbText.Append(Text7[9].Text + "\t");
            // Commas are removed from the bid override so a formatted amount such as "1,250.00" is
            // written as "1250.00"; the lock-bid flag after it ends the line with no trailing tab.
            sbText.Append(Text7[11].Text.Replace(",", "") + "\t");
            sbText.Append(chkLockBid.Checked.ToString());

            takeOffData.Add(sbText.ToString());
        }

        /// <summary>
        /// Adds its own Notes marker and the raw note text, with line breaks left in, unlike the
        /// notes section written by CreateTemplateExportFile.
        /// </summary>
        private void ExportTemplateNotes(ref List<string> templateData)
        {
            // This code has to match the feilds in nootxt
            templateData.Add("*** Notes ***");
            templateData.Add(Text1[3].Text);
        }

        /// <summary>
        /// Loads custom field data for the current record only when none is held yet, then writes
        /// it against the parent record whenever any exists.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(this.ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        /// <summary>
        /// Returns -1 when there are unsaved changes in the form or in the custom fields, and 0
        /// otherwise. A pending delete flag is used up here: it is cleared and the call returns 0
        /// without checking for changes.
        /// </summary>
        private int IsRecordChanged()
        {
            if (this.isDelete)
            {
                this.isDelete = false;
                return 0;
            }
            if ((this.Changes != 0 || _udfMan.Changes))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sets a flag for each eTakeoff data format found, and both can be set for one drag. The
        /// Copy effect is offered only when at least one is set.
        /// </summary>
        private void Grid6_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent("eTakeoffClipQty"))
            {
                eTakeoffSingleDrop = true;
            }
            if (e.Data.GetDataPresent("RViewDoxelID"))
            {
                eTakeoffMultiDrop = true;
            }

            if (eTakeoffSingleDrop || eTakeoffMultiDrop)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Both flags are cleared after the drop is handled, so the next drag starts from its own
        /// DragEnter results.
        /// </summary>
        private void Grid6_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (eTakeoffSingleDrop || eTakeoffMultiDrop)
            {
                // The drop point is in screen coordinates, so the target row is chosen here before
                // any data is read.
                SetDropRow(e.X, e.Y);

                string clipboardData = string.Empty;
                string takeoffIds = string.Empty;
                short multiDropResult = 0;

                // determine which type of takeoff is being dragged from etakeoff
                if (eTakeoffSingleDrop)
                {
                    using (StreamReader reader = new StreamReader((MemoryStream)e.Data.GetData("eTakeoffClipQty")))
                    {
                        clipboardData = reader.ReadToEnd();
                    }
                }
                if (eTakeoffMultiDrop)
                {
                    using (StreamReader reader = new StreamReader((MemoryStream)e.Data.GetData("RViewDoxelID")))
                    {
                        takeoffIds = reader.ReadToEnd();
                    }
                }

                // retrieve additional titanium data, if drag is RViewDoxelID
                if (!String.IsNullOrEmpty(takeoffIds))
                {
                    // MultiDropScan works on the ID list passed by ref; its return value picks the
                    // paste path below.
                    multiDropResult = etkoObj.MultiDropScan(ref takeoffIds);
                }

                // apply new estimate data
                if (eTakeoffSingleDrop || (eTakeoffMultiDrop && multiDropResult == 1))
                {
                    // A single drop, or a multi drop that scans to 1, loads the clipboard stream
                    // and pastes it into the chosen row; any other result goes to
                    // eTakeoffPasteMulti with the scan result.
                    etkoObj.LoadFromStrm(ref clipboardData);
                    eTakeoffPaste();
                }
                else
                {
                    eTakeoffPasteMulti(multiDropResult);
                }

                eTakeoffSingleDrop = false;
                eTakeoffMultiDrop = false;
            }
        }

        /// <summary>
        /// Turns screen coordinates into a grid row and moves to the next empty row if that one is
        /// in use, growing the grid when the empty row is at or past the end. For example, with a
        /// row height of 20, y = 95 gives row 4. With Rows = 10, an empty row at 9 makes Rows 11
        /// and picks row 10, and one at 10 makes Rows 12 and picks row 11.
        /// </summary>
        private void SetDropRow(int x, int y)
        {
            Point point = Grid6.PointToClient(new Point(x, y));
            // Dividing by row 1's height assumes every row has that same height.
            int dropRow = point.Y / Grid6.get_RowHeight(1);

            if (!Grid6.IsRowEmpty(dropRow))
            {
                dropRow = Grid6.FindNextEmptyRow(dropRow);

                if (dropRow >= Grid6.Rows - 1)
                {
                    if (dropRow == Grid6.Rows)
                    {
                        Grid6.Rows = Grid6.Rows + 1;
                    }

                    Grid6.Rows = Grid6.Rows + 1;
                    dropRow = dropRow + 1;
                }
            }

            Grid6.Row = dropRow;
        }

        private void mnu_UpdateGridFromEtakeoff_Click(Object sender, EventArgs e)
        {
            if (hasAccess(sender) == false)
                return;
            
            this.Cursor = Cursors.WaitCursor;
            // check for spreadsheet view cells that have an external source guid and are on the current bid item and phase
            foreach (TaggedRow tagRow in this.taggedRows)
            {
                // Only rows of the bid item and phase now on screen that have an external source
                // GUID are refreshed.
                if (tagRow.BidItem == this.LstItm && tagRow.Phase == this.LstPhs && !String.IsNullOrEmpty(tagRow.ExternalSourceGUID))
                {
                    // update takeoff estimate
                    string externalGuid = tagRow.ExternalSourceGUID;
                    // A LoadFromGuid result of 1 lets the visible grid's column 7 take the default
                    // quantity, formatted to four decimals.
                    if (etkoObj.LoadFromGuid(ref externalGuid) == 1)
                        // if current takeoff, then refresh grid cell w/ updated quantity
                        Grid6.set_TextMatrix(tagRow.VisibleGridRowNum, 7, MBString.Str_Fmt_Num( (decimal)etkoObj.DfltQtyGet(), 4));
                }
            }

            // Marks the record changed even when no row was updated.
            Changes = -1;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Refreshes the quantity of every tagged row in every bid item and phase. It writes to the
        /// full data grid, then redraws the detail view from it.
        /// </summary>
        private void mnu_UpdateTakeoffFromEtakeoff_Click(Object sender, EventArgs e)
        {
            if (hasAccess(sender) == false)
                return;

            //Process all the updates through the same pathway so we don't have to keep duplicating the logic
            //In this case, the rows and the bid item/phase should also be updated.
            this.Cursor = Cursors.WaitCursor;

            // Saves the visible grid into Grid_Data first, so the updates below are not
            // overwritten by stale on-screen values.
            this.Sav_Grd(this.ptotkfcomb[1].SelectedItem.ToString(), this.ptotkfcomb[5].SelectedItem.ToString());

            foreach (TaggedRow tagRow in this.taggedRows)
            {
                if (!String.IsNullOrEmpty(tagRow.ExternalSourceGUID))
                {
                    string externalGuid = tagRow.ExternalSourceGUID;
                    if (etkoObj.LoadFromGuid(ref externalGuid) == 1)
                    {
                        int dgridStartingRow = this.GetDataGridStartingRow(tagRow.BidItem, tagRow.Phase);
                        // Maps a visible row to its row in the full data grid: a block starting at
                        // row 40 with visible row 3 gives row 42. The quantity goes in Grid_Data
                        // column 9, which matches column 7 of the visible grid.
                        int Grid_Datarow = dgridStartingRow + tagRow.VisibleGridRowNum - 1;

                        Grid_Data.set_TextMatrix(Grid_Datarow, 9, MBString.Str_Fmt_Num((decimal)etkoObj.DfltQtyGet(), 4));
                    }
                }
            }

            RefreshDetails();
            Changes = -1;

            this.Cursor = Cursors.Default;
        }

        private void mnuDontCalcAsmblyCost_Click(Object sender, EventArgs e)
        {
            // Flips the menu check and saves the menu options at once, so the setting is stored as
            // soon as it is toggled.
            mnuDontCalcAsmblyCost.Checked = !mnuDontCalcAsmblyCost.Checked;

            this.Sav_Mnu_Opt();
        }

        private void chkLockEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            int iKeyCode = Convert.ToInt32(e.KeyChar);
            // Frm_Cmb_Prs can rewrite the key code. A result of 0 marks the key handled, and
            // whatever code comes back replaces the typed character.
            FormManager.Frm_Cmb_Prs(ref iKeyCode);
            if (iKeyCode == 0)
            {
                e.Handled = true;
            }
            e.KeyChar = Convert.ToChar(iKeyCode);
        }

        private void chkLockEdit_KeyDown(object sender, KeyEventArgs e)
        {
            int iKeyCode = (int)e.KeyCode;
            // Dividing by 65536 moves the modifier flags of KeyData into the low bits, so Shift
            // becomes 1, Control 2 and Alt 4.
            int iShift = (int)e.KeyData / 65536;

            // While field history is showing, every key is consumed. F12 on a checkbox that has
            // change history opens that field's ptotkf history for the current record.
            if (this.IsShowingFieldHistory)
            {
                if (((VbxCheckBox)sender).HasChangeHistory && e.KeyCode == Keys.F12)
                {
                    VbxCheckBox tempChk = (VbxCheckBox)sender;
                    RecordHistory.ShowFieldHistory(this.headerHistories, tempChk.DataField, "ptotkf", Text1[0].Text, this);
                }
                e.Handled = true;
                return;
            }
            FormManager.Frm_Chk_Dwn(this.chkLockEdit, iKeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(chkLockEdit);
            }
        }

        private void chkLockEdit_Enter(object sender, EventArgs e)
        {
            FormManager.Frm_Cmb_Gfc(this.chkLockEdit);
        }

        private void chkLockEdit_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // A blank record number leaves Changes as it is, so only a loaded or numbered record
            // is marked changed.
            if (this.Text1[0].Text.Length > 0)
            {
                this.Changes = -1;
            }
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            //ALERT NOTES -- ***MUST*** hook alert notes into ProcessCmdKey so we can capture the ENTER key inside the NOTES text box
            this.focusOnImportantNotes = this.ActiveControl == this.ImportantNotes;

            //Check if notes are visible
            if (this.ImportantNotes.Visible)
            {
                // With the notes panel visible, Enter or Escape hides it and returns true, so the
                // key does not reach the focused control or the form's normal handling.
                if (keyData == Keys.Enter || keyData == Keys.Escape)
                {
                    this.ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
	}
}
