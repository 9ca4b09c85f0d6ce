/*
 * Keeps stored report output defaults in step with printer changes and fills printer attribute
 * combos. UpdateDefaultRecords reads all rptdft and rptscd rows and picks the current user's rows
 * whose printer settings match the old ones. It rewrites their leading settings and writes every
 * change in one transaction. SetPrinter caches printer properties in _props, which SetPaperTray
 * and SetPaperSize consult when printer caching is on, so SetPrinter must run first in that mode.
 * The Set* methods turn numeric codes into names and select them through DefaultCombo.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Collections;
using ZalriRix.DataAccess;
using ZalriRix.DataAccessInterface;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.ReportDataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;


namespace ZalriRix.MasterBuilder.Reporting
{
    internal class ReportDefaultManager 
    {
        #region PRIVATE MEMBERS

        /// <summary>
        /// Converts numeric DEVMODE codes into System.Drawing.Printing kinds for the Set* methods.
        /// </summary>
        ConvertPrinterProps convertProps = new ConvertPrinterProps();
        /// <summary>
        /// Holds the cached properties of the selected printer. SetPrinter may leave it null, in
        /// which case SetPaperTray and SetPaperSize return without selecting anything.
        /// </summary>
        PrinterProps        _props = new PrinterProps();
        #endregion
        #region INTERNAL METHODS
        
        /// <summary>
        /// Without printer caching this does nothing, and _props keeps its previous value.
        /// </summary>
        internal void SetPrinter(string printer)
        {
            if (GlobalConstants.UsePrinterCaching)
            {
                _props = GetPrinterProperties(printer);
            }
        }

        internal PrinterProps GetPrinterProperties(string printer)
        {
            PrinterProps props = new PrinterProps();
            props = ZalriRix.MasterBuilder.CodePort.Controls.PrinterSet.GetInst().GetProperties(printer);
            // If the PrinterSet singleton has no entry for the printer, the printer is added and
            // read again; a failed add returns null.
            if (props == null)
            {
                if (ZalriRix.MasterBuilder.CodePort.Controls.PrinterSet.GetInst().AddPrinter(printer) == true)
                {
                    props = ZalriRix.MasterBuilder.CodePort.Controls.PrinterSet.GetInst().GetProperties(printer);
                }
                else
                {
                    props = null;
                }
            }
            return props;
        }

        /// <summary>
        /// Rewrites stored defaults after the current user's printer settings change from
        /// oldSettings to newSettings, both CHR165-delimited with the printer name first. Rows are
        /// gathered into dictionaries before any write.
        /// </summary>
        internal void UpdateDefaultRecords(string oldSettings, string newSettings)
        {
            string[] strDataArray = new string[3];
            string strFields = "rptnme,dftdta";
            string strSql;
            string strSkipSettings = string.Empty;
            string strwithDefDta = string.Empty;
            Dictionary<string, string> rptnmes_rptDftUpdateData = new Dictionary<string, string>();
            RowData data;
            NorveTor.SQL.Database db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database;

            /************************
             *Collect rptnmes from rptdft table
             ************************/
            strSql = "select " + strFields + " from rptdft";
            data = db.ReadData(strSql);

            List<string> fieldDataList = data.GetFieldData();
            foreach (string fieldData in fieldDataList)
            {

                strDataArray = MBString.ConvertToStringArray(fieldData);
                // Index 1 holds the report name and index 2 its default data. A row qualifies when
                // the name ends in the current user and its printer field matches oldSettings. The
                // two Str_Nxt_Stx calls consume the leading CHR165 fields through the ref
                // argument, and newSettings is prefixed to what remains. A duplicate report name
                // would make Add throw.
                if (IsCurrentUser(strDataArray[1]) && IsPrinterMatch(oldSettings, strDataArray[2]))
                {
                    strSkipSettings = strDataArray[2];
                    MBString.Str_Nxt_Stx(ref strSkipSettings, GlobalValues.CHR165);
                    MBString.Str_Nxt_Stx(ref strSkipSettings, GlobalValues.CHR165);
                    strwithDefDta = newSettings + strSkipSettings;
                    rptnmes_rptDftUpdateData.Add(strDataArray[1], strwithDefDta);
                }
            }

            ICollection<string> rptdeftUpdateUserIds = rptnmes_rptDftUpdateData.Keys;


            /************************
             *Collect outputs from rptscd table
             ************************/
            string oldSettingsSaraFormat = SARAFormat(oldSettings);
            // The schedule table stores printer settings in a different field order, so both
            // settings strings are reshaped by SARAFormat before comparing and rewriting.
            string newSettingsSaraFormat = SARAFormat(newSettings);

            strDataArray = new string[4];
            strFields = "recnum,userid,output";
            strSql = "select " + strFields + " from rptscd";
            RowData saradata = db.ReadData(strSql);

            List<string> saradataList = saradata.GetFieldData();
            string dataToUpdateinSara = string.Empty;
            Dictionary<string, string> output_rptscdUpdatedata = new Dictionary<string, string>();

            foreach (string fieldData in saradataList)
            {

                strDataArray = MBString.ConvertToStringArray(fieldData);
                // Here index 1 is recnum, index 2 the user id (compared exactly, case included,
                // with CurUsr) and index 3 the output text; matching rows are keyed by recnum.
                if (strDataArray[2] == GlobalConstants.CurUsr && IsPrinterMatchSARA(oldSettingsSaraFormat, strDataArray[3]))
                {
                    // Content updation as per SARAFormat printer prop code  
                    dataToUpdateinSara = FormatDataSARA(newSettingsSaraFormat, strDataArray[3]);
                    output_rptscdUpdatedata.Add(strDataArray[1], dataToUpdateinSara);
                }

            }
            ICollection<string> rptscdUpdateUserIds = output_rptscdUpdatedata.Keys;


            /********************************
            *Make updations to database
            ********************************/
            
            using (NorveTor.SQL.Connection conn = db.CreateConnection())
            {
                try
                {
                    // Report defaults are updated by rptnme and schedules by recnum, and Commit is
                    // reached only if every update call returns without throwing.
                    using (NorveTor.SQL.Transaction trans = conn.BeginTransaction())
                    {
                        //Update database rptnme.
                        foreach (string rptnme in rptdeftUpdateUserIds)
                        {
                            MiddleMan.IsUpdatedRecord(trans, "RptDft", "dftdta", rptnmes_rptDftUpdateData[rptnme], rptnme, "rptnme");
                        }

                        //Update database output
                        foreach (string output in rptscdUpdateUserIds)
                        {
                            MiddleMan.IsUpdatedField(trans, "Rptscd", "output", output_rptscdUpdatedata[output], output, "recnum", false);
                        }

                        trans.Commit();
                    }
                } 
                catch (SQLException ex)
                {
                    // A SQLException from any update or the commit is logged and shown to the user
                    // rather than rethrown, so the caller gets no signal of failure.
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
                           
            }
        }

        /// <summary>
        /// Takes whatever follows ".rpf" (found ignoring case) as the owner and compares it with
        /// the current user, again ignoring case. For example, "REPORT.RPFUSR1" yields "USR1". A
        /// name with no ".rpf", or nothing after it, returns false.
        /// </summary>
        private bool IsCurrentUser(string userID)
        {
            int position = userID.ToLower().IndexOf(".rpf");//get index position of the 'rpf' letters as a string value
            if (position > -1)
            {
                if (userID.Length > position + 4)   
                {
                    string rptUserID = userID.Substring(position + 4);
                    return rptUserID.ToUpper() == GlobalConstants.CurUsr.ToUpper();
                }
            }
            return false;
        }

        private bool IsPrinterMatch(string oldSettings, string recordData)
        {
            
            // Compares only the text before the first CHR165, ignoring spaces and case. Both
            // strings must contain CHR165, or Substring throws.
            string printerData = oldSettings.Substring(0, oldSettings.IndexOf(GlobalValues.CHR165)).Replace(" ", "").ToUpper();
            string settingsData = recordData.Substring(0, recordData.IndexOf(GlobalValues.CHR165)).Replace(" ", "").ToUpper();

            return settingsData == printerData;
        }
        
        // Format SARA FDF settings
        private string SARAFormat(string settings)
        {
            // Passes the leading printer field through unchanged. It then reorders the
            // comma-separated block into pitch, capMiddle, capEdge and width, joined by CHR165,
            // with every part trimmed except width.
            string saraFormat = MBString.Str_Nxt_Stx(ref settings, GlobalValues.CHR165) + GlobalValues.CHR165;
            string width = MBString.Str_Nxt_Str(3, ref settings, ",");
            string capMiddle = MBString.Str_Nxt_Stx(ref settings, ",");
            string capEdge = MBString.Str_Nxt_Stx(ref settings, ",");
            string pitch = MBString.Str_Nxt_Stx(ref settings, GlobalValues.CHR165);

            saraFormat = saraFormat + pitch.Trim() + GlobalValues.CHR165 + capMiddle.Trim() + GlobalValues.CHR165 + capEdge.Trim() + GlobalValues.CHR165 + width;
            return saraFormat;
        }

        private bool IsPrinterMatchSARA(string oldSettings, string recordData)
        {
            oldSettings = oldSettings.Replace(" ", "");
            recordData = recordData.Replace(" ", "");
            // After spaces are removed, the record must begin with the reshaped old settings. The
            // final digit of oldSettings must then agree with the record's trailing flag: "1"
            // pairs with "unchecked" and "2" with "checked".
            if (recordData.StartsWith(oldSettings))//match Printer with all settings
            {
                if (oldSettings.EndsWith("1") && recordData.ToLower().EndsWith("unchecked")
                    || oldSettings.EndsWith("2") && recordData.ToLower().EndsWith("checked"))//match "output the rpt using SARA reference settings.."
                {
                    return true;
                }
            }
            return false;
        }

        private string FormatDataSARA(string newSettings, string recordData)
        {
            // Str_Rtn_Str with 4 is applied to both strings. From newSettings its returned part is
            // kept; from recordData only what remains in the ref argument is kept. The two are
            // joined with CHR165.
            string skiptonewsettings = MBString.Str_Rtn_Str(4, ref newSettings, GlobalValues.CHR165);
            MBString.Str_Rtn_Str(4, ref recordData, GlobalValues.CHR165);
            return skiptonewsettings + GlobalValues.CHR165 + recordData;
        }

        /// <summary>
        /// A numeric tray is a DEVMODE code mapped to a PaperSourceKind. It is matched against tray
        /// names from _props when caching and from the live printer otherwise. If no name is found,
        /// or the value is not numeric, the stored text itself goes to DefaultCombo.
        /// </summary>
        internal void SetPaperTray(ref MBPrintAttribCombo cmbTray, PrinterSettings printer, string paperTray)
        {
            string paperSource = string.Empty;
            int intDevModeValue;

            if (IsOldDevModeValue(paperTray, out intDevModeValue))
            {
                PaperSourceKind sourceKind = convertProps.ConvertDevModePaperSource(intDevModeValue);

                if (GlobalConstants.UsePrinterCaching)
                {
                    if (_props == null)
                    {
                        return;
                    }
                    foreach (string source in _props.Trays)
                    {
                        if (_props.GetPaperSourceKind(source) == sourceKind.ToString())
                        {
                            paperSource = source;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (PaperSource source in printer.PaperSources)
                    {
                        if (source.Kind == sourceKind)
                        {
                            paperSource = source.SourceName;
                            break;
                        }
                    }
                }
            }

            if (paperSource != string.Empty)
            {
                DefaultCombo(ref cmbTray, paperSource);
                return;
            }

            DefaultCombo(ref cmbTray, paperTray);
        }

        internal void SetPrintQuality(ref MBPrintAttribCombo cmbQuality, PrinterSettings printer, string printerResolution)
        {
            string resolution = string.Empty;
            int intDevModeValue;

            
            if (IsOldDevModeValue(printerResolution, out intDevModeValue))
            {
                PrinterResolutionKind resolutionKind = convertProps.ConvertDevModePrinterResolution(intDevModeValue);

                if (GlobalConstants.UsePrinterCaching)
                {
                    // With caching, a Custom kind becomes "NxN" built from the numeric code and
                    // other kinds use the kind name, without consulting _props. Without caching,
                    // the printer's own resolution list supplies "XxY" or the resolution's
                    // ToString text.
                    if (resolutionKind.ToString().ToUpper() == "CUSTOM")
                    {
                        resolution = intDevModeValue.ToString() + "x" + intDevModeValue.ToString();
                    }
                    else
                    {
                        resolution = resolutionKind.ToString();
                    }
                }
                else
                {
                    foreach (PrinterResolution res in printer.PrinterResolutions)
                    {
                        if (res.Kind == resolutionKind)
                        {
                            if (res.Kind.ToString().ToUpper() == "CUSTOM")
                            {
                                resolution = res.X.ToString() + "x" + res.Y.ToString();
                                break;
                            }
                            else
                            {
                                resolution = res.ToString();
                                break;
                            }
                        }
                    }

                }

            }

            if (resolution != string.Empty)
            {
                DefaultCombo(ref cmbQuality, resolution);
                return;
            }

            DefaultCombo(ref cmbQuality, printerResolution);
        }

        internal void SetPaperSize(ref MBPrintAttribCombo cmbPaperSize, PrinterSettings printer, string paperSize)
        {
            int intDevModeValue;

            if (IsOldDevModeValue(paperSize, out intDevModeValue))
            {
                // Clearing paperSize makes a numeric code with no matching size fall back to
                // "Letter" instead of selecting the number. A non-numeric name is tried directly,
                // and an empty one also gets "Letter".
                paperSize = string.Empty;
                PaperKind kind = convertProps.ConvertDevModePaperSize(intDevModeValue);

                if (GlobalConstants.UsePrinterCaching)
                {
                    if (_props == null)
                    {
                        return;
                    }
                    foreach (string size in _props.PaperSizes)
                    {
                        if (_props.GetPaperKind(size) == kind.ToString())
                        {
                            paperSize = size;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (PaperSize size in printer.PaperSizes)
                    {
                        if (size.Kind == kind)
                        {
                            paperSize = size.PaperName;
                            break;
                        }
                    }
                }
            }

            if (paperSize != string.Empty)
            {
                DefaultCombo(ref cmbPaperSize, paperSize);
                return;
            }

            // Default to USA paper size
            DefaultCombo(ref cmbPaperSize, "Letter");
        }

        /// <summary>
        /// Any string int.TryParse accepts counts as a numeric code, negative values included;
        /// otherwise result is 0.
        /// </summary>
        private bool IsOldDevModeValue(string property, out int result)
        {
            if (int.TryParse(property, out result))
            {
                return true;
            }

            return false;
        }

        //=========================================================================================
		//"DefaultCombo" located a string [data] within supplied Combo [ComboX]'s property of '.Text'
		//=========================================================================================
        internal void DefaultCombo(ref MBPrintAttribCombo ComboX, string data)
        {
            // Matching ignores case and surrounding spaces, and the first match wins. With no
            // match index 0 is selected, and an empty combo is left unchanged.
            for (int i = 0; i < ComboX.Items.Count; i++)
            {
                if (Convert.ToString(ComboX.Items[i]).ToUpper().Trim() == data.ToUpper().Trim())
                {
                    ComboX.SelectedIndex = i;
                    return;
                }
            }

            // Failed to find the data, Just default to the first item in combo list
            if (ComboX.Items.Count > 0)
            {
                ComboX.SelectedIndex = 0;
                return;
            }
        }

        internal void DefaultCombo(ref MBPrintAttribCombo ComboX, string defaultText, string originalText)
        { 
            bool foundMatch = false;
            originalText = originalText.ToUpper().Trim();
            defaultText = defaultText.ToUpper().Trim();

            // A match on originalText selects and returns at once, while a defaultText match only
            // selects and keeps scanning. For example, items A, B, C with default "b" and original
            // "c" select B at index 1, then C at index 2.
            for (int i = 0; i < ComboX.Items.Count; i++)
            {
                // Found match on text, select it and exit.
                if (Convert.ToString(ComboX.Items[i]).ToUpper().Trim() == originalText)
                {
                    ComboX.SelectedIndex = i;
                    return;
                }

                // Found the default because it matched the "default" text
                if (Convert.ToString(ComboX.Items[i]).ToUpper().Trim() == defaultText)
                {
                    // Set the index position of the combo to the default
                    ComboX.SelectedIndex = i;
                    foundMatch = true;
                }
            }

            // Failed to find the default, Just default to the first item in combo list
            if ((foundMatch == false) && (ComboX.Items.Count > 0))
            {
                ComboX.SelectedIndex = 0;
                return;
            }
        }

        internal string GetDefaultPrinterName(ref PrinterSettings printerSettings)
        {
            // Each pass replaces the caller's PrinterSettings with a new instance and returns its
            // PrinterName when IsDefaultPrinter is true. An empty string comes back when no pass
            // finds a default.
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                printerSettings = new PrinterSettings();
                if (printerSettings.IsDefaultPrinter)
                {
                    return printerSettings.PrinterName;
                }
            }
            return string.Empty;
        }

        internal string GetOverridePrinterData(ref string fieldData)
        {
            // The override settings hold the printer name as their first CHR165 field. That name
            // is returned, and the remainder replaces the first field of fieldData.
            // GlobalConstants.OverridePrinterSettings is not changed, since only the local copy is
            // consumed.
            string strOverridePrinterSettings = GlobalConstants.OverridePrinterSettings;

            string printer = MBString.Str_Nxt_Stx(ref strOverridePrinterSettings, GlobalValues.CHR165);

            MBString.Str_Nxt_Stx(ref fieldData, GlobalValues.CHR165);

            fieldData =  strOverridePrinterSettings + fieldData;

            return printer;
        }
        #endregion
    }
}
