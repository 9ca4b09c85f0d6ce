/*
 * Lists the report definitions (.rpf files) that can be offered to the SCA side, and runs a chosen
 * one by launching the SARA executable with criteria built from the rpf and the submitted values.
 * GetReportsList reads each rpf and derives a menu category, menu name and display name from an
 * 8-digit file name. It turns criteria without preset values into typed parameters named
 * table.field plus an operator suffix. RunReport reverses that naming: it loads the rpf presets,
 * matches submitted values onto them by name, and flattens everything into quoted command-line
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using NorveTor.ScaPlugin.Internal;
using NorveTor.ScaPlugin.Reporting;
using NorveTor.ScaPlugin.Shared;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.ReportManager;

namespace NorveTor.ScaPlugin.Reporting
{
    internal static class ReportManager
    {
        //Method to get all of the reports list.
        internal static ReportDescriptor[] GetReportsList(string connectionInformation)
        {
            // One FldPrp is reused for every parameter of every file. Shared.Utilities.Dbs_Get_Prp
            // refills it by ref for each name, so its fields describe only the most recent lookup.
            DataFunctions.FldPrp FldInf = new DataFunctions.FldPrp();

            List<ReportDescriptor> reportsList = new List<ReportDescriptor>();
            // Stores the shared data path, with a trailing backslash, before the loop starts.
            // GetReportMenuName and GetPeriodYears read it back through DataFunctions.GetDataPath,
            // so their lookups depend on this call coming first.
            DataFunctions.SetDataPath(connectionInformation + "\\");
            bool systemReportsOnly = false; // Don't omit system reports

            // Read the rpf file list
            string[] rpfList = PathHelper.GetReportsAsArray("*.rpf", false, systemReportsOnly);
            // Each rpf yields at most one descriptor. A file is skipped when IsReportAllowedInSCA
            // refuses it, when no category can be derived from its name, or when the menu lookup
            // returns nothing.
            foreach (string rpffullPath in rpfList)
            {
                // These text buffers are declared inside the loop so nothing carries over from one
                // rpf to the next. JobTxt and vndTxt decide whether system filters are attached,
                // so a value left over from another file would add a filter to the wrong report.
                string EncodeStr = "";
                string RepNme = "";
                string PrmTxt = "";
                string TblTxt = "";
                string PsTxt = "";
                string FldTxt = "";
                string JobTxt = "";
                string vndTxt = "";
                List<string> periodParamNames = new List<string>();
                List<SystemFilterParam> systemFilterParams = new List<SystemFilterParam>();
                // The rpf is read by position: an optional line containing "[Version", then a
                // title line, then fixed lines whose meaning depends only on their order.
                // PopulateCriteriaFromRPF reads the same layout. Adding or removing a ReadLine
                // here without the same change there makes the two disagree about which line holds
                // the criteria.
                using (var rpfFile = new StreamReader(rpffullPath, System.Text.Encoding.Default))
                {
                    EncodeStr = rpfFile.ReadLine();
                    if (EncodeStr.IndexOf("[Version") >= 0)
                    {
                        EncodeStr.Substring(9, 1);
                        // With a version header, the title sits on the next line, so EncodeStr
                        // holds the title either way. The parameter loop later reuses the
                        // variable, but GetReportDisplayName is called before that loop and still
                        // sees the title.
                        EncodeStr = rpfFile.ReadLine();
                    }

                    rpfFile.ReadLine(); // // Report MMEntry Name (CUSRB001)
                    RepNme = rpfFile.ReadLine(); //Report Folder Name
                    rpfFile.ReadLine(); // RepNam.RptNam
                    rpfFile.ReadLine(); // RepDev.RptDev
                    rpfFile.ReadLine(); // NoOptChr.NoOptChr
                    PrmTxt = rpfFile.ReadLine(); //Params
                    rpfFile.ReadLine(); //KysTxt
                    rpfFile.ReadLine(); //SDaTxt
                    // The last three lines read are the option list (TblTxt), the preset flag list
                    // (PsTxt) and the per-parameter criteria groups (FldTxt). Each is consumed
                    // token by token below, and an empty line simply adds nothing.
                    TblTxt = rpfFile.ReadLine();
                    PsTxt = rpfFile.ReadLine();
                    FldTxt = rpfFile.ReadLine();
                }

                // The file name without its extension drives the category, menu name and display
                // name. IsReportAllowedInSCA receives it with ".RPF" appended because it compares
                // whole upper-cased file names.
                string baseFilename = System.IO.Path.GetFileNameWithoutExtension(rpffullPath);
                if (IsReportAllowedInSCA(baseFilename + ".RPF"))
                {
                    string menuCategory = GetReportCategory(baseFilename);
                    // An empty category only comes from an 8-digit name whose first two digits
                    // fall outside 1 to 13. Such reports are left out of the list.
                    if (menuCategory.Length > 0)
                    {
                        string menuName = GetReportMenuName(baseFilename);
                        // An empty menu name means the mnudat lookup found no matching entry, and
                        // the report is also left out.
                        if (menuName.Length > 0)
                        {
                            string displayName = GetReportDisplayName(baseFilename, EncodeStr);
                            string reportIdentifier, reportName, displayText, reportMenuCategory, reportMenuName;
                            List<KeyName> reportFormKeys;

                            // The full rpf path doubles as the identifier. RunReport receives it
                            // as reportUniqueIdentifier and opens it directly, so it is the file's
                            // location on disk rather than a lookup key.
                            reportIdentifier = rpffullPath;
                            reportName = displayName;
                            displayText = displayName;
                            reportMenuName = menuName;
                            reportMenuCategory = menuCategory;
                            List<ReportParam> reportParams = new List<ReportParam>();
                            reportFormKeys = new List<KeyName>();
                            bool includeHidden = false; // Default to false
                            // Form files are listed from the folder named by RepNme. Only bare
                            // file names are offered as keys, so FormDesignExists has to resolve a
                            // non-rooted selection back to a location through
                            // PathHelper.GetReportFormPath.
                            string[] reportFormFiles = PathHelper.GetReportFormsAsArray(RepNme, includeHidden);
                            foreach (string reportFormFile in reportFormFiles)
                            {
                                string fileName = Path.GetFileName(reportFormFile);
                                reportFormKeys.Add(new KeyName(fileName, fileName));
                            }
                            string paramName = "ReportForm";
                            string paramDisplayText = "Report Form";
                            bool isRequired = true;
                            string paramDescription = string.Empty;
                            // localizing and value are null since (value) can be a string or a key/value list and will localize later in review and print.
                            string localizing = null;
                            bool localizeDisplayText = false;
                            // The ReportForm parameter is always added first and is required.
                            // PopulateCriteriaFromSCA skips a value named "reportform" and
                            // GetFormDesignFromSCA reads it back, both comparing
                            // case-insensitively, so this name must stay in step with those
                            // checks.
                            reportParams.Add(new SingleSelectReportParam(paramName, paramDisplayText, isRequired, paramDescription, localizing, reportFormKeys, localizeDisplayText));
                            // PrmTxt is a comma-separated list of table.field names. Each
                            // Str_Nxt_Str call takes one name through its ref argument, and that
                            // consumption is what ends the loop. The n-th name pairs with the n-th
                            // criteria group in FldTxt.
                            while (PrmTxt.Length > 0)
                            {
                                EncodeStr = MBString.Str_Nxt_Str(1, ref PrmTxt, ",");
                                //Returns the FldPrp structure associated with a named field.
                                Shared.Utilities.Dbs_Get_Prp(EncodeStr, ref FldInf);
                                // Once FldTxt runs out before PrmTxt, the remaining names are
                                // still consumed but yield no parameter.
                                if (FldTxt.Length > 0)
                                {
                                    // Each criteria group is six tab-separated tokens: two
                                    // ignored, the comparison operator, two criteria values, and a
                                    // final ignored one. All six must be taken even when unused;
                                    // otherwise the next group would start mid-way and every later
                                    // parameter would be misread.
                                    MBString.Str_Nxt_Str(1, ref FldTxt, "\t");
                                    MBString.Str_Nxt_Str(1, ref FldTxt, "\t");
                                    string sComp = MBString.Str_Nxt_Str(1, ref FldTxt, "\t"); //Comparison operator
                                    string val1 = MBString.Str_Nxt_Str(1, ref FldTxt, "\t"); //Criteria 1
                                    string val2 = MBString.Str_Nxt_Str(1, ref FldTxt, "\t"); //Criteria 2
                                    MBString.Str_Nxt_Str(1, ref FldTxt, "\t");

                                    bool isPeriodTableDotField = false;
                                    bool periodRequired = false;
                                    if (val1 == string.Empty)
                                    {
                                        // A second value without a first is discarded. For
                                        // example, a Between that stores only an upper bound
                                        // counts as having no preset at all.
                                        val2 = string.Empty;
                                    }

                                    // Period fields always become runtime parameters: their stored
                                    // values are cleared so the empty-values test below passes.
                                    // ReportUtilities.RequirePeriodSelection decides, per report,
                                    // whether the user must pick a period.
                                    if (DataFunctions.IsPeriodTableDotField(EncodeStr))
                                    {
                                        isPeriodTableDotField = true;
                                        periodRequired = ReportUtilities.RequirePeriodSelection(baseFilename);
                                        val1 = string.Empty;
                                        val2 = string.Empty;
                                    }

                                    // Only criteria with no stored value become runtime
                                    // parameters. A criterion with a preset value stays fixed in
                                    // the rpf and reaches SARA through PopulateCriteriaFromRPF at
                                    // run time.
                                    if (val1 == string.Empty & val2 == string.Empty)
                                    {
                                        // Job and vendor keys are recognised by the field or its
                                        // related field and are not offered as ordinary
                                        // parameters. JobTxt and vndTxt are overwritten, so only
                                        // the last such field of each kind survives; after the
                                        // loop, each becomes a system filter.
                                        EntityTypeTag entityTypeTag = GetEntityTypeTag(EncodeStr, FldInf.RelFld);
                                        if (entityTypeTag is JobEntityTypeTag)
                                        {
                                            // This is a Job filter
                                            JobTxt = EncodeStr;
                                        }
                                        else if (entityTypeTag is VendorEntityTypeTag)
                                        {
                                            // This is a Vendor filter
                                            vndTxt = EncodeStr;
                                        }
                                        else if (sComp == "Equal")
                                        {
                                            // Every operator branch follows one pattern. The
                                            // display text is the field description plus a suffix,
                                            // and the parameter name comes from CreateParamName. A
                                            // null result means the name was already used or the
                                            // field type is unsupported, and nothing is added.
                                            ReportParam paramToAdd = null;
                                            // Field type "Y" becomes an optional boolean even
                                            // under Equal. This path bypasses CreateParam and its
                                            // duplicate-name check.
                                            if (FldInf.FldTyp == "Y")
                                            {
                                                isRequired = false;
                                                paramToAdd = new BooleanReportParam(EncodeStr, GetFieldDescription(FldInf), isRequired, string.Empty, null);
                                            }
                                            else if (isPeriodTableDotField)
                                            {
                                                // Period fields are offered as a choice from the
                                                // fiscal period list instead of a typed value.
                                                paramToAdd = CreatePeriodParam(EncodeStr, GetFieldDescription(FldInf), ParamType.Equal, ref periodParamNames, periodRequired);
                                            }
                                            else
                                            {
                                                paramToAdd = CreateParam(EncodeStr, GetFieldDescription(FldInf), FldInf, ParamType.Equal, ref periodParamNames);
                                            }

                                            if (paramToAdd != null)
                                            {
                                                reportParams.Add(paramToAdd);
                                            }
                                        }
                                        else if (sComp == "Between")
                                        {
                                            // Between produces two parameters whose names end in
                                            // ".from" and ".to". ModifyCriteriaFromSCAParam and
                                            // PopulateSARACommandLineArguments recognise those
                                            // suffixes to fill the two entries
                                            // PopulateCriteriaFromRPF creates for a range.
                                            ReportParam paramToAdd = null;
                                            if (isPeriodTableDotField)
                                            {
                                                paramToAdd = CreatePeriodParam(EncodeStr, GetFieldDescription(FldInf) + " from", ParamType.From, ref periodParamNames, periodRequired);
                                            }
                                            else
                                            {
                                                paramToAdd = CreateParam(EncodeStr, GetFieldDescription(FldInf) + " from", FldInf, ParamType.From, ref periodParamNames);
                                            }

                                            if (paramToAdd != null)
                                            {
                                                reportParams.Add(paramToAdd);
                                            }

                                            paramToAdd = null;
                                            if (isPeriodTableDotField)
                                            {
                                                paramToAdd = CreatePeriodParam(EncodeStr, GetFieldDescription(FldInf) + " to", ParamType.To, ref periodParamNames, periodRequired);
                                            }
                                            else
                                            {
                                                paramToAdd = CreateParam(EncodeStr, GetFieldDescription(FldInf) + " to", FldInf, ParamType.To, ref periodParamNames);
                                            }

                                            if (paramToAdd != null)
                                            {
                                                reportParams.Add(paramToAdd);
                                            }
                                        }
                                        else if (sComp == "Greater")
                                        {
                                            ReportParam paramToAdd = null;
                                            if (isPeriodTableDotField)
                                            {
                                                paramToAdd = CreatePeriodParam(EncodeStr, GetFieldDescription(FldInf) + " greater than", ParamType.Greater, ref periodParamNames, periodRequired);
                                            }
                                            else
                                            {
                                                paramToAdd = CreateParam(EncodeStr, GetFieldDescription(FldInf) + " greater than", FldInf, ParamType.Greater, ref periodParamNames);
                                            }

                                            if (paramToAdd != null)
                                            {
                                                reportParams.Add(paramToAdd);
                                            }
                                        }
                                        else if (sComp.ToLower() == "greater or =")
                                        {
                                            // The "or =" operators are compared lower-cased, so
                                            // any casing in the rpf matches them. "Equal",
                                            // "Between", "Greater" and "Less" must match exactly.
                                            ReportParam paramToAdd = null;
                                            if (isPeriodTableDotField)
                                            {
                                                paramToAdd = CreatePeriodParam(EncodeStr, GetFieldDescription(FldInf) + " greater than or equal to", ParamType.GreaterOrEqual, ref periodParamNames, periodRequired);
                                            }
                                            else
                                            {
                                                paramToAdd = CreateParam(EncodeStr, GetFieldDescription(FldInf) + " greater than or equal to", FldInf, ParamType.GreaterOrEqual, ref periodParamNames);
                                            }

                                            if (paramToAdd != null)
                                            {
                                                reportParams.Add(paramToAdd);
                                            }
                                        }
                                        else if (sComp == "Less")
                                        {
                                            ReportParam paramToAdd = null;
                                            if (isPeriodTableDotField)
                                            {
                                                paramToAdd = CreatePeriodParam(EncodeStr, GetFieldDescription(FldInf) + " less than", ParamType.Less, ref periodParamNames, periodRequired);
                                            }
                                            else
                                            {
                                                paramToAdd = CreateParam(EncodeStr, GetFieldDescription(FldInf) + " less than", FldInf, ParamType.Less, ref periodParamNames);
                                            }

                                            if (paramToAdd != null)
                                            {
                                                reportParams.Add(paramToAdd);
                                            }
                                        }
                                        else if (sComp.ToLower() == "less or =")
                                        {
                                            ReportParam paramToAdd = null;
                                            if (isPeriodTableDotField)
                                            {
                                                paramToAdd = CreatePeriodParam(EncodeStr, GetFieldDescription(FldInf) + " less than or equal to", ParamType.LessOrEqual, ref periodParamNames, periodRequired);
                                            }
                                            else
                                            {
                                                paramToAdd = CreateParam(EncodeStr, GetFieldDescription(FldInf) + " less than or equal to", FldInf, ParamType.LessOrEqual, ref periodParamNames);
                                            }

                                            if (paramToAdd != null)
                                            {
                                                reportParams.Add(paramToAdd);
                                            }
                                        }
                                        else if (sComp.ToUpper().Contains("CHECKED"))
                                        {
                                            // Any operator containing CHECKED in any case, such as
                                            // "Checked" or "Not Checked", becomes an optional
                                            // boolean named by the bare table.field. At run time
                                            // PopulateCriteriaFromSCA turns its value back into
                                            // one of those two operators when the field's HghVal
                                            // is 1.
                                            isRequired = false;
                                            reportParams.Add(new BooleanReportParam(EncodeStr, GetFieldDescription(FldInf), isRequired, string.Empty, null));
                                        }
                                    }
                                }
                            }

                            // TblTxt holds tab-separated pairs. The first token of each pair is
                            // skipped and the second becomes both key and name of one option. The
                            // resulting required single-select is named "options", which
                            // PopulateCriteriaFromSCA looks for by name.
                            if (TblTxt.Length > 0)
                            {
                                List<KeyName> options = new List<KeyName>();
                                while (TblTxt.Length > 0)
                                {
                                    MBString.Str_Nxt_Stx(ref TblTxt, "\t");
                                    string op = MBString.Str_Nxt_Stx(ref TblTxt, "\t");
                                    options.Add(new KeyName(op, op));
                                }

                                paramName = "options";
                                paramDisplayText = "Report Options";
                                isRequired = true;
                                paramDescription = string.Empty;
                                // localizing and value are null since (value) can be a string or a key/value list and will localize later in review and print.
                                localizing = null;
                                localizeDisplayText = false;
                                reportParams.Add(new SingleSelectReportParam(paramName, paramDisplayText, isRequired, paramDescription, localizing, options, localizeDisplayText));
                            }

                            if (PsTxt.Length > 0)
                            {
                                // PsTxt holds tab-separated value and name pairs, and each pair
                                // becomes an optional boolean named by its text. The loop relies
                                // on Str_Nxt_Stx shortening PsTxt through its ref argument.
                                while (PsTxt.Length > 0)
                                {
                                    string valueStr = MBString.Str_Nxt_Stx(ref PsTxt, "\t");
                                    string foundOption = MBString.Str_Nxt_Stx(ref PsTxt, "\t");
                                    paramName = foundOption;
                                    paramDisplayText = foundOption;
                                    isRequired = false;
                                    paramDescription = string.Empty;
                                    bool? paramValue = null;
                                    // The default is true only when the value reads as 1. Any
                                    // other value leaves the default unset rather than false.
                                    if (MBString.Str_Num_Val(valueStr) == 1)
                                    {
                                        paramValue = true;
                                    }

                                    reportParams.Add(new BooleanReportParam(paramName, paramDisplayText, isRequired, paramDescription, paramValue));
                                }
                            }

                            if (JobTxt.Length > 0)
                            {
                                // The filter parameter's name is the job table.field itself, with
                                // a fixed display text and a length of 20. PopulateCriteriaFromSCA
                                // compares the returned name with selection-entry datafields to
                                // apply the chosen job as an Equal criterion.
                                systemFilterParams.Add(new SingleValueSystemFilterParam(new StringReportParam(JobTxt, "JobSystemFilter", true, string.Empty, new JobEntityTypeTag(), string.Empty, 20)));
                            }

                            if (vndTxt.Length > 0)
                            {
                                systemFilterParams.Add(new SingleValueSystemFilterParam(new StringReportParam(vndTxt, "VendorSystemFilter", true, string.Empty, new VendorEntityTypeTag(), string.Empty, 20)));
                            }

                            reportsList.Add(new ReportDescriptor(reportIdentifier, reportName, displayText, reportMenuName, reportMenuCategory, reportMenuName, rpffullPath, reportParams, systemFilterParams));
                        }
                    }
                }
            }

            return reportsList.ToArray();
        }

        /// <summary>
        /// An 8-character name that passes MBString.IsNumeric is read as four two-digit groups;
        /// only the first, the department, is used here. "03020105" gives department 3 and
        /// "Accounts Receivable". "00123456" or "14000000" hit the default and return empty, which
        /// drops the report. Any other name is filed under "Review &amp; Reporting".
        /// </summary>
        private static string GetReportCategory(string baseFileName)
        {
            string reportMenuCategory = string.Empty;
            if (baseFileName.Length == 8 && MBString.IsNumeric(baseFileName))
            {
                int department = (int)(MBString.Str_Num_Val(baseFileName.Substring(0, 2)));
                switch (department)
                {
                    case 01:
                        reportMenuCategory = "General Ledger";
                        break;
                    case 02:
                        reportMenuCategory = "Accounting Reports";
                        break;
                    case 03:
                        reportMenuCategory = "Accounts Receivable";
                        break;
                    case 04:
                        reportMenuCategory = "Accounts Payable";
                        break;
                    case 05:
                        reportMenuCategory = "Payroll";
                        break;
                    case 06:
                        reportMenuCategory = "Project Management";
                        break;
                    case 07:
                        reportMenuCategory = "Utilities";
                        break;
                    case 08:
                        reportMenuCategory = "Equipment Management";
                        break;
                    case 09:
                        reportMenuCategory = "Estimating";
                        break;
                    case 10:
                        reportMenuCategory = "Scheduling";
                        break;
                    case 11:
                        reportMenuCategory = "Service Receivables";
                        break;
                    case 12:
                        reportMenuCategory = "Inventory";
                        break;
                    case 13:
                        reportMenuCategory = "Review & Reporting";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                reportMenuCategory = "Review & Reporting";
            }

            return reportMenuCategory;
        }

        /// <summary>
        /// Builds a menu index from the department, major and minor numbers, each passed through
        /// Str_Pad_Str with a space and width 2. It then reads mnudsc from mnudat where mnuidx
        /// equals that index; "03020105" uses 3, 2 and 1. Other names use department 13, major 4
        /// and minor 0. A department of 0 skips the lookup and returns empty.
        /// </summary>
        private static string GetReportMenuName(string baseFileName)
        {
            string reportMenuName = string.Empty;
            int department = 0;
            int major = 0;
            int minor = 0;
            if (baseFileName.Length == 8 && MBString.IsNumeric(baseFileName))
            {
                department = (int)(MBString.Str_Num_Val(baseFileName.Substring(0, 2)));
                major = (int)(MBString.Str_Num_Val(baseFileName.Substring(2, 2)));
                minor = (int)(MBString.Str_Num_Val(baseFileName.Substring(4, 2)));
            }
            else
            {
                department = 13; // Review and Reporting
                major = 04; // Custom Report 
            }

            if (department > 0)
            {
                string menuIndex = (MBString.Str_Pad_Str(department.ToString(), " ", 2) + MBString.Str_Pad_Str(major.ToString(), " ", 2) + MBString.Str_Pad_Str(minor.ToString(), " ", 2));
                reportMenuName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "mnudat", "mnudsc", menuIndex, "mnuidx");
            }

            return reportMenuName;
        }

        /// <summary>
        /// Standard names show the last two digits as an integer, followed by the rpf title.
        /// "03020105" with title T gives "5 - T", because the int conversion drops the leading
        /// zero. Any other name is shown as the bare file name, and the title is ignored.
        /// </summary>
        private static string GetReportDisplayName(string baseFilename, string TtlTxt)
        {
            string displayName = string.Empty;
            if (baseFilename.Length == 8 && MBString.IsNumeric(baseFilename))
            {
                displayName = ((int)(MBString.Str_Num_Val(baseFilename.Substring(6, 2)))).ToString() + " - " + TtlTxt;
            }
            else
            {
                displayName = baseFilename;
            }

            return displayName;
        }

        /// <summary>
        /// Compares case-insensitively against both the field and its related field.
        /// "actrec.recnum" yields a Job tag, "actpay.recnum" a Vendor tag, and anything else null,
        /// which callers treat as an ordinary field.
        /// </summary>
        private static EntityTypeTag GetEntityTypeTag(string fieldName, string relatedField)
        {
            EntityTypeTag entityTypeTag = null;
            if (fieldName.ToLower() == "actrec.recnum" || relatedField.ToLower() == "actrec.recnum")
            {
                entityTypeTag = new JobEntityTypeTag();
            }
            else if (fieldName.ToLower() == "actpay.recnum" || relatedField.ToLower() == "actpay.recnum")
            {
                entityTypeTag = new VendorEntityTypeTag();
            }

            return entityTypeTag;
        }

        /// <summary>
        /// Picks the label for a parameter from FldDsc, UsrDsc and CanDsc through
        /// MBString.GetUserDefOrLocalizedDataIfExists. Every generated parameter label starts from
        /// this text.
        /// </summary>
        private static string GetFieldDescription(DataFunctions.FldPrp FldInf)
        {
            string desc;
            desc = MBString.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc, false);

            return desc;
        }

        /// <summary>
        /// Returns null when this name was already issued for the current report, because
        /// paramNames is shared by every CreateParam and CreatePeriodParam call for one rpf.
        /// Otherwise the field type decides: C, S and Z give a string capped at FldLen, N a
        /// decimal, D a date, Y a boolean, and anything else null. Every parameter made here is
        /// optional.
        /// </summary>
        private static ReportParam CreateParam(string fieldName, string displayText, DataFunctions.FldPrp FldInf, ParamType paramType, ref List<string> paramNames)
        {
            string paramName = CreateParamName(fieldName, paramType);

            bool isRequired = false;
            string paramDescription = string.Empty;
            if (!paramNames.Contains(paramName))
            {
                // The name is recorded before the type switch, so even a field whose type produces
                // null reserves its name for the rest of the report.
                paramNames.Add(paramName);
                switch (FldInf.FldTyp)
                {
                    case "C":
                    case "S":
                    case "Z":
                        string val = null;
                        int len = FldInf.FldLen;
                        return new StringReportParam(paramName, displayText, isRequired, paramDescription, val, len);
                    case "N":
                        EntityTypeTag entityTypeTag = GetEntityTypeTag(fieldName, FldInf.RelFld);
                        // Job and vendor keys return null here, matching GetReportsList, which
                        // routes them to system filters.
                        if (entityTypeTag is JobEntityTypeTag || entityTypeTag is VendorEntityTypeTag)
                        {
                            // Job and vendor fields dealt with elsewhere
                            return null;
                        }
                        else
                        {
                            decimal? val1 = null;
                            // totalDigits counts only the digits before the decimal point. FldLen
                            // 10 with FldDec 2 gives 10 − (2 + 1) = 7; with no decimals, the whole
                            // length is used.
                            int? totalDigits = FldInf.FldLen;
                            if (FldInf.FldDec > 0)
                            {
                                totalDigits = totalDigits - (FldInf.FldDec + 1); // - 1 for decimal point
                            }

                            int? precision = FldInf.FldDec;
                            // lowerLimit never exceeds zero: LowVal 5 gives 0, and LowVal −999
                            // gives −999. The sign rule is expressed through validateSize instead,
                            // which is Positive whenever LowVal is not negative.
                            decimal? lowerLimit = Math.Min(FldInf.LowVal, 0); // should only be negative for general/gl accounts
                            decimal? upperLimit = FldInf.HghVal;
                            PelraRo.CloudConnector.Integration.Interfaces.DataContracts.ReportParameterIntegerTypes validateSize;
                            if (FldInf.LowVal >= 0)
                            {
                                validateSize = ReportParameterIntegerTypes.Positive;
                            }
                            else
                            {
                                validateSize = ReportParameterIntegerTypes.Any;
                            }

                            // isAccountNumber is true for exactly 2, 4 or 6 decimal places. Any
                            // other count, including 0, gives false.
                            bool? isAccountNumber = FldInf.FldDec == 2 || FldInf.FldDec == 4 || FldInf.FldDec == 6;
                            bool? allowWhiteSpace = false;
                            bool? allowLeadingZeroes = true;
                            return new DecimalReportParam(paramName, displayText, isRequired, paramDescription, entityTypeTag, val1, precision, totalDigits, lowerLimit, upperLimit, validateSize, isAccountNumber, allowWhiteSpace, allowLeadingZeroes);
                        }
                    case "D":
                        DateTime? fromDt = null;
                        DateTime? toDt = null;
                        DateTime? val3 = null;
                        return new DateReportParam(paramName, displayText, isRequired, paramDescription, fromDt, toDt, val3, null);
                    case "Y":
                        return new BooleanReportParam(paramName, displayText, isRequired, paramDescription, null);
                    default:
                        return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same duplicate-name rule as CreateParam. The options are every fiscal period
        /// with actprd above zero, sorted by year and then period. Key and name share one display
        /// text, so the submitted value is that text. When isPeriodRequired is false, an empty
        /// first option lets the user leave the period unset.
        /// </summary>
        private static ReportParam CreatePeriodParam(string fieldName, string displayText, ParamType paramType, ref List<string> paramNames, bool isPeriodRequired)
        {
            string paramName = CreateParamName(fieldName, paramType);
            string paramDescription = string.Empty;
            if (!paramNames.Contains(paramName))
            {
                paramNames.Add(paramName);
                List<KeyName> periodOptions = new List<KeyName>();
                List<PeriodStatus> yearsToFind = GetPeriodYears(false);
                if (!isPeriodRequired)
                {
                    periodOptions.Add(new KeyName(string.Empty, string.Empty)); // Empty option
                }

                foreach (PeriodStatus periodStatus in yearsToFind)
                {
                    // The month label comes from GetCalendarDateForPeriod, which counts back from
                    // the fiscal year end. The label therefore follows the company's fiscal
                    // calendar instead of treating period 1 as January.
                    DateTime dt = GetCalendarDateForPeriod(periodStatus.Year, periodStatus.Period);
                    string month = dt.ToString("MMM yyyy");
                    string periodText = string.Empty;
                    if (periodStatus.Period < 10)
                    {
                        // Periods are zero-padded to two digits: 3 becomes "03", while 11 stays
                        // "11".
                        periodText = "0" + periodStatus.Period.ToString();
                    }
                    else
                    {
                        periodText = periodStatus.Period.ToString();
                    }

                    // Period, year and month label are joined with three spaces. For ranges,
                    // GetPeriodAndYearFromCriteria later reads the period and year back out of
                    // this exact text.
                    string periodDisplayText = periodText + "   " + periodStatus.Year.ToString() + "   (" + month + ")";
                    periodOptions.Add(new KeyName(periodDisplayText, periodDisplayText));
                }

                // localizing and value are null since (value) can be a string or a key/value list and will localize later in review and print.
                string localizing = null;
                bool localizeDisplayText = false;
                return new SingleSelectReportParam(paramName, displayText, isPeriodRequired, paramDescription, localizing, periodOptions, localizeDisplayText);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Equal keeps the bare table.field; every other type appends a lower-case suffix. These
        /// suffixes are a contract: ModifyCriteriaFromSCAParam picks the comparison operator from
        /// them, and PopulateSARACommandLineArguments orders range values by ".from" and ".to".
        /// Renaming one means changing those tests as well.
        /// </summary>
        private static string CreateParamName(string fieldName, ParamType paramType)
        {
            string paramName = string.Empty;
            switch (paramType)
            {
                case ParamType.Equal:
                    paramName = fieldName;
                    break;
                case ParamType.From:
                    paramName = fieldName + ".from";
                    break;
                case ParamType.To:
                    paramName = fieldName + ".to";
                    break;
                case ParamType.Less:
                    paramName = fieldName + ".less";
                    break;
                case ParamType.LessOrEqual:
                    paramName = fieldName + ".lessorequal";
                    break;
                case ParamType.Greater:
                    paramName = fieldName + ".greater";
                    break;
                case ParamType.GreaterOrEqual:
                    paramName = fieldName + ".greaterorequal";
                    break;
            }

            return paramName;
        }

        /// <summary>
        /// The one file named in the switch is always refused, and every other report must also
        /// pass ReportUtilities.CanScheduleReport. Upper-casing makes the name test independent of
        /// extension case.
        /// </summary>
        private static bool IsReportAllowedInSCA(string reportName)
        {
            bool isAllowed = true;
            switch (reportName.ToUpper())
            {
                case "06011331.RPF":
                    isAllowed = false;
                    break;
                default:
                    break;
            }

            if (isAllowed && !ReportUtilities.CanScheduleReport(reportName))
            {
                isAllowed = false;
            }

            return isAllowed;
        }

        /// <summary>
        /// Checks the inputs, rebuilds the criteria, runs SARA synchronously and maps its exit code
        /// to a RequestReportResponse. The order is fixed: the data path and any Canadian date
        /// format are set first, rpf presets load before submitted values overwrite them, and the
        /// argument string is built last. The response either names the output file or carries
        /// errors, plus a retry delay when the database is busy.
        /// </summary>
        internal static RequestReportResponse RunReport(string dataPath, string reportUniqueIdentifier, string reportResponseFilepath, ReportParamValue[] parameterValues, SystemFilterParamValue[] filterValues)
        {
            RequestReportResponse response = null;
            string formDesignPath = string.Empty;
            bool formDesignExists = FormDesignExists(parameterValues, out formDesignPath);

            // Get file
            if (!File.Exists(reportUniqueIdentifier) || !formDesignExists)
            {
                // Both missing inputs are reported in one response, so the caller sees every
                // problem at once. No process is started and no data path is set.
                List<string> emptyFileLocations = new List<string>();
                List<ErrorInformation> errors = new List<ErrorInformation>();
                TimeSpan? delayTime = null;
                if (!File.Exists(reportUniqueIdentifier))
                {
                    string errorStr = Strings.ReportFile_Error + " " + reportUniqueIdentifier;
                    ErrorInformation myError = new ErrorInformation(errorStr, errorStr);
                    errors.Add(myError);
                }

                if (!formDesignExists)
                {
                    // formDesignPath holds the resolved location, or the raw selected value when
                    // resolution returned nothing.
                    string errorStr = Strings.ReportFile_Error + " " + formDesignPath;
                    ErrorInformation myError = new ErrorInformation(errorStr, errorStr);
                    errors.Add(myError);
                }

                response = new RequestReportResponse(errors, delayTime, emptyFileLocations);
                return response;
            }

            // Error log file for SARA to report errors back to
            string saraErrorPath = reportResponseFilepath.ToLower().Replace(".pdf", ".SARA_ERROR");

            //Criteria to fill in datafield, comparison operator and values for each  criteria that was set in the SCA App(SARA Equivalent)
            List<SARACriteria> saraParams = new List<SARACriteria>(); //Criteria settings for the report
            List<SelectionCriteria> selectionCriteria = new List<SelectionCriteria>(); //DataField and Selection value for that column for matching up.
            // Stores the data path for the rest of this run. Unlike GetReportsList, no backslash
            // is appended here, and PopulateSARACommandLineArguments strips one if present before
            // handing the path to SARA.
            DataFunctions.SetDataPath(dataPath);

            // Only the Canadian edition changes the company date format. It does so before
            // PopulateCriteriaFromSCA formats submitted dates with MBDate.FormatDate.
            if (Shared.Utilities.GetProductEdition() == Shared.Utilities.ProductEdition.Canada)
            {
                //Use canada date formatting for the SARA run
                DataFunctions.SetCompanyCanadaDateFormat(dataPath);
            }

            //Gets parameters into selectionCriteria
            PopulateCriteriaFromRPF(reportUniqueIdentifier, ref saraParams, ref selectionCriteria);

            //Matching up and replacing preset values with runtime parameters into selectionCriteria
            PopulateCriteriaFromSCA(ref selectionCriteria, parameterValues, filterValues);

            //SARA command line arguments
            string commandLineArguments = PopulateSARACommandLineArguments(saraParams, selectionCriteria, dataPath, reportUniqueIdentifier, reportResponseFilepath, parameterValues);

            // SARA is expected in the programs folder. When it is absent, no process is started
            // and exit code 4 is recorded, so the switch below reports it.
            string saraProcessPath = Path.Combine(PathHelper.ProgramsFolder, "ZalriRix.Sara.exe");
            int exitCode = 0;
            bool reportRanSuccessfully = false;

            if (File.Exists(saraProcessPath))
            {
                // The process runs without the shell, and this method blocks until it exits. Only
                // exit code 0 counts as a finished report.
                Process reportProcess = new Process();
                try
                {
                    reportProcess.StartInfo.FileName = saraProcessPath;
                    reportProcess.StartInfo.Arguments = commandLineArguments;
                    reportProcess.StartInfo.UseShellExecute = false;
                    reportProcess.Start();
                    reportProcess.WaitForExit();
                    exitCode = reportProcess.ExitCode;
                    if (exitCode == 0)
                    {
                        reportRanSuccessfully = true; // We've got a report to return
                    }
                    else
                    {
                        reportRanSuccessfully = false;
                    }
                }
                catch
                {
                    // An exception while starting or waiting leaves exitCode at 0. The switch
                    // below then falls to its default case, and the response carries no error
                    // entry.
                    reportRanSuccessfully = false;
                }
                finally
                {
                    if (reportProcess != null)
                    {
                        reportProcess.Close();
                        reportProcess = null;
                    }
                }
            }
            else
            {
                reportRanSuccessfully = false;
                exitCode = 4; //SARA.exe wasn't found
            }

            List<string> fileLocations = new List<string>();
            if (reportRanSuccessfully)
            {
                response = new RequestReportResponse(fileLocations, reportResponseFilepath);
            }
            else
            {
                List<ErrorInformation> errors = new List<ErrorInformation>();
                TimeSpan? delayTime = null;
                bool processingComplete = false;
                switch (exitCode)
                {
                    case 1: //Also used when report result is empty
                        //when there's no data to print SARA's exit code is 1 and file doesn't exist
                        //on-prem creates a file
                        //so we're gonna mimick the behavior and return a pdf

                        const string NoInfoToPrint = "NoInfoToPrint.Pdf";
                        // The NoInfoToPrint.Pdf placeholder is copied to the requested output
                        // path, so the caller gets a file just as on a successful run.
                        // processingComplete stops the error response below from replacing that
                        // result. If the placeholder is missing, a ReportEmpty error is returned
                        // instead.
                        string innerFilePath = Path.Combine(PathHelper.ProgramsFolder, NoInfoToPrint);
                        if (File.Exists(innerFilePath))
                        {
                            File.Copy(innerFilePath, reportResponseFilepath);
                            response = new RequestReportResponse(fileLocations, reportResponseFilepath);
                            processingComplete = true;
                        }
                        else
                        {
                            ErrorInformation myError = new ErrorInformation(Strings.ReportEmpty_Error, Strings.ReportEmpty_Error);
                            errors.Add(myError);
                        }

                        break;
                    case 2:
                        // Exit code 2 is the only case that sets a delay, which turns the failure
                        // into a retry request.
                        ErrorInformation myError1 = new ErrorInformation(Strings.DatabaseOpenedExclusively_Error, Strings.DatabaseOpenedExclusively_Error);
                        errors.Add(myError1);
                        delayTime = new TimeSpan(0, 5, 0); //This indicates we should try this report again in 5 minutes.
                        break;
                    case 3:
                        try
                        {
                            // For exit code 3 SARA's message is read from the error file, and only
                            // its first line becomes the error text. Any read failure is replaced
                            // by a generic message.
                            using (var errFile = new StreamReader(saraErrorPath, System.Text.Encoding.Default))
                            {
                                //Read the error file:
                                string errorStr = errFile.ReadLine();
                                ErrorInformation myError = new ErrorInformation(errorStr, errorStr);
                                errors.Add(myError);
                            }
                        }
                        catch
                        {
                            string errorStr = "Error reading or writing the report error log.";
                            ErrorInformation myError = new ErrorInformation(errorStr, errorStr);
                            errors.Add(myError);
                        }

                        break;
                    case 4:
                        //If you get this exit code then SARA.exe was not found at saraProcessPath.
                        string notFoundError = "Unable to find the required SARA.exe file to run the report.";
                        ErrorInformation myError2 = new ErrorInformation(notFoundError, notFoundError);
                        errors.Add(myError2);
                        break;
                    // Any other non-zero code falls through with an empty error list.
                    default:
                        break;
                }

                if (!processingComplete)
                {
                    response = new RequestReportResponse(errors, delayTime, fileLocations);
                }
            }

            // The error file path is the output path lower-cased, with ".pdf" replaced by
            // ".SARA_ERROR": "C:\Out\Rep.pdf" gives "c:\out\rep.SARA_ERROR". The file is removed
            // after every run that reaches this point. A failed delete is ignored, so it cannot
            // change the response.
            if (File.Exists(saraErrorPath))
            {
                try
                {
                    File.Delete(saraErrorPath);
                }
                catch
                {
                }
            }

            return response;
        }

        /// <summary>
        /// Rebuilds two lists from the rpf. saraParams gets one numbered entry per criteria group,
        /// padded to 13, then five numbered option slots, then one checkbox entry numbered 0.
        /// selectionCriteria gets the entries that submitted values later overwrite: usually one
        /// per single-value criterion and two per Between, plus one per option pair and per
        /// checkbox pair.
        /// </summary>
        private static void PopulateCriteriaFromRPF(string rpfFullPath, ref List<SARACriteria> saraParams, ref List<SelectionCriteria> selectionCriteria)
        {
            string paramText = string.Empty;
            string tableFieldText = string.Empty;
            string filterText = string.Empty;
            string optionText = string.Empty;

            // The read order must match GetReportsList. The line kept there as TblTxt is
            // filterText here, PsTxt is optionText, and FldTxt is tableFieldText.
            using (var rpfFile = new StreamReader(rpfFullPath, System.Text.Encoding.Default))
            {
                //Read Report File:
                paramText = rpfFile.ReadLine();
                //Needs to be done because Read.Line doesn't always grab the right line.
                if (paramText.IndexOf("[Version") >= 0)
                {
                    paramText.Substring(9, 1);
                    // With a version header, the title moves to the second line. The header is
                    // skipped first so the fixed lines below are counted from the title.
                    paramText = rpfFile.ReadLine();
                }

                rpfFile.ReadLine(); // Report MMEntry Name (CUSRB001)
                rpfFile.ReadLine(); //Reports folder name (CUSRB001)
                rpfFile.ReadLine(); // RepNam.RptNam "Name.Num"
                rpfFile.ReadLine(); // RepDev.RptDev "Device.Number"
                rpfFile.ReadLine(); // NoOptChr.NoOptChr
                paramText = rpfFile.ReadLine(); //Reports read in order (parameters used in the report)
                rpfFile.ReadLine(); //KysTxt "CUSTT" or "CustT"
                rpfFile.ReadLine(); //SDaTxt "Symbol.Duration" for date range selections.
                filterText = rpfFile.ReadLine();
                optionText = rpfFile.ReadLine();
                tableFieldText = rpfFile.ReadLine();
            }

            {
                // Numbers the criteria 1, 2, 3 in rpf order. PopulateSARACommandLineArguments
                // builds /CriteriaN argument names from these counters, so their order must follow
                // the rpf.
                int SaraParamsCounter = 0;

                //Load the presetselection criteria
                {
                    bool isOptionSelection = false; // Option selections are for "total by" Options or other checkbox defaults
                    bool isCheckBox = false; // Checkboxes are just default paramater settings for the report.
                    //Parameters from the rpf file:
                    while (paramText.Length > 0)
                    {
                        // Each name from paramText pairs with the next six-token group in
                        // tableFieldText, as in GetReportsList. Names left over once the groups
                        // run out are consumed without effect.
                        string EncodeStr = MBString.Str_Nxt_Str(1, ref paramText, ",");
                        if (tableFieldText.Length > 0)
                        {
                            //Array of Tables and fields from RPF File
                            SaraParamsCounter = SaraParamsCounter + 1;
                            MBString.Str_Nxt_Str(1, ref tableFieldText, "\t");
                            MBString.Str_Nxt_Str(1, ref tableFieldText, "\t");
                            string strComp = MBString.Str_Nxt_Str(1, ref tableFieldText, "\t"); //Comparison Operator
                            string Val1 = MBString.Str_Nxt_Str(1, ref tableFieldText, "\t"); //Criteria One
                            string Val2 = MBString.Str_Nxt_Str(1, ref tableFieldText, "\t"); //Criteria Two
                            MBString.Str_Nxt_Str(1, ref tableFieldText, "\t");
                            // The SARACriteria keeps the rpf's own operator and both stored
                            // values. Preset criteria therefore reach SARA even when no submitted
                            // value touches them.
                            saraParams.Add(new SARACriteria(SaraParamsCounter, EncodeStr, string.Empty, strComp, Val1, Val2, string.Empty, isOptionSelection, string.Empty, isCheckBox));
                            if (Val1.Length > 0)
                            {
                                if (strComp == "Between")
                                {
                                    //Since this is part of a range selection we add both because there's from to params
                                    selectionCriteria.Add(new SelectionCriteria(EncodeStr, string.Empty, strComp, Val1, isOptionSelection, isCheckBox));
                                    // A preset range gives two entries that share one datafield:
                                    // the first holds the lower value and this one the upper
                                    // value.
                                    selectionCriteria.Add(new SelectionCriteria(EncodeStr, string.Empty, strComp, Val2, isOptionSelection, isCheckBox));
                                }
                                else
                                {
                                    //Just add one
                                    selectionCriteria.Add(new SelectionCriteria(EncodeStr, string.Empty, strComp, Val1, isOptionSelection, isCheckBox));
                                }
                            }
                            else if (strComp == "Equal" || strComp.StartsWith("Greater") || strComp.StartsWith("Less"))
                            {
                                // An unset single-value criterion gets one blank entry, so a
                                // submitted value has something to land on. An unset criterion
                                // with any other operator, such as Checked, gets none.
                                selectionCriteria.Add(new SelectionCriteria(EncodeStr, string.Empty, strComp, string.Empty, isOptionSelection, isCheckBox));
                            }
                            else if (strComp == "Between")
                            {
                                // An unset range gets two blank entries.
                                // ModifyCriteriaFromSCAParam renames the first entry it fills to a
                                // suffixed name, which leaves the second free for the other bound.
                                selectionCriteria.Add(new SelectionCriteria(EncodeStr, string.Empty, "Between", string.Empty, isOptionSelection, isCheckBox));
                                selectionCriteria.Add(new SelectionCriteria(EncodeStr, string.Empty, "Between", string.Empty, isOptionSelection, isCheckBox));
                            }
                        }
                    }

                    // Pads the numbered criteria to exactly 13 when fewer groups exist. More than
                    // 13 groups are kept as they are.
                    while (SaraParamsCounter < 13)
                    {
                        //Since we can't predict how many parameters will actually be in the report we create as static 13
                        //list - SARA then takes the ones that we have and reports on those.
                        SaraParamsCounter = SaraParamsCounter + 1;
                        saraParams.Add(new SARACriteria(SaraParamsCounter, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, isOptionSelection, string.Empty, isCheckBox));
                    }

                    {
                        var SaraGroupCounter = 0;
                        // From here on, entries are flagged as option selections. This flag is how
                        // PopulateSARACommandLineArguments and
                        // ModifyCriteriaOptionFromSCASelectedOption tell them apart from datafield
                        // criteria.
                        isOptionSelection = true;
                        //Total By option selections - this is customization behind "Total By" settings in the Report Form Designer
                        while (optionText.Length > 0)
                        {
                            // optionText holds value and name pairs. Each pair becomes both a
                            // numbered option slot and a selection entry whose value is the stored
                            // flag text.
                            string valueStr = MBString.Str_Nxt_Stx(ref optionText, "\t");
                            string foundOption = MBString.Str_Nxt_Stx(ref optionText, "\t");
                            SaraGroupCounter = SaraGroupCounter + 1;
                            saraParams.Add(new SARACriteria(SaraGroupCounter, string.Empty, foundOption, string.Empty, string.Empty, string.Empty, string.Empty, isOptionSelection, valueStr, isCheckBox));
                            selectionCriteria.Add(new SelectionCriteria(string.Empty, foundOption, string.Empty, valueStr, isOptionSelection, isCheckBox));
                        }

                        while (SaraGroupCounter < 5)
                        {
                            //Since the options are growable we create a staic max of 5 entries for the "Total By" options
                            SaraGroupCounter = SaraGroupCounter + 1;
                            saraParams.Add(new SARACriteria(SaraGroupCounter, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, isOptionSelection, string.Empty, isCheckBox));
                        }

                        isOptionSelection = false;
                        isCheckBox = true;
                        //Custom report "checkbox" defaults
                        if (filterText.Length > 0)
                        {
                            //Stores the value chosen for the option setting.
                            string additionalOptionName = string.Empty; // additional checkbox option
                            //checkbox option
                            while (filterText.Length > 0)
                            {
                                // filterText holds value and display-text pairs, and each pair
                                // becomes a checkbox selection entry. The display text of the last
                                // pair whose value is TRUE, in any case, names the checkbox entry.
                                string val2 = MBString.Str_Nxt_Stx(ref filterText, "\t");
                                string textDisplay = MBString.Str_Nxt_Stx(ref filterText, "\t");
                                if (val2.ToUpper() == "TRUE")
                                {
                                    additionalOptionName = textDisplay;
                                }

                                selectionCriteria.Add(new SelectionCriteria(string.Empty, textDisplay, string.Empty, val2, isOptionSelection, isCheckBox));
                            }

                            // A single checkbox entry with counter 0 is added. It is named after
                            // the last TRUE pair, or left empty when none was TRUE; without filter
                            // text it is named "NoOption" instead.
                            saraParams.Add(new SARACriteria(0, string.Empty, additionalOptionName, string.Empty, string.Empty, string.Empty, additionalOptionName, isOptionSelection, string.Empty, isCheckBox));
                        }
                        else
                        {
                            //Reports with no checkbox selections need some text indicating to SARA that there are not checkbox selections.

                            saraParams.Add(new SARACriteria(0, string.Empty, "NoOption", string.Empty, string.Empty, string.Empty, "NoOption", isOptionSelection, string.Empty, isCheckBox));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overlays the submitted values onto the rpf-derived selection entries. System filters are
        /// applied first. Then every parameter except ReportForm is routed by its exact runtime
        /// type, via GetType, to ModifyCriteriaFromSCAParam, or, for the "options" choice, to
        /// ModifyCriteriaOptionFromSCASelectedOption.
        /// </summary>
        private static void PopulateCriteriaFromSCA(ref List<SelectionCriteria> selectionCriteria, ReportParamValue[] parameterValues, SystemFilterParamValue[] filterValues)
        {
            DataFunctions.FldPrp FldInf = new DataFunctions.FldPrp();

            foreach (SystemFilterParamValue filterParamValue in filterValues)
            {
                // Only single-value filters that carry a string value are handled; other filter
                // shapes are ignored.
                if (filterParamValue.GetType() == typeof(SingleValueSystemFilterParamValue))
                {
                    PelraRo.CloudConnector.Integration.Interfaces.DataContracts.SingleValueSystemFilterParamValue singleValueFilterParamValue = (PelraRo.CloudConnector.Integration.Interfaces.DataContracts.SingleValueSystemFilterParamValue)filterParamValue;
                    if (singleValueFilterParamValue.SingleFilterParamValue.GetType() == typeof(StringReportParamValue))
                    {
                        StringReportParamValue strFilterParamValue = (StringReportParamValue)singleValueFilterParamValue.SingleFilterParamValue;
                        EntityTypeTag entityTypeTag = strFilterParamValue.EntityType;
                        // For a job or vendor filter, every entry whose datafield equals the
                        // filter's name, ignoring case, receives the value and an Equal operator.
                        if (entityTypeTag is JobEntityTypeTag || entityTypeTag is VendorEntityTypeTag)
                        {
                            foreach (SelectionCriteria selectionCrit in selectionCriteria)
                            {
                                if (selectionCrit.Datafield.ToLower() == strFilterParamValue.Name.ToLower())
                                {
                                    selectionCrit.SelectionValue = strFilterParamValue.Value;
                                    selectionCrit.ComparisonOperator = "Equal";
                                }
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < parameterValues.Length; i++)
            {
                if (parameterValues[i].Name.ToLower() != "reportform")
                {
                    string EncodeStr = string.Empty;
                    if (parameterValues[i].GetType() == typeof(DecimalReportParamValue))
                    {
                        DecimalReportParamValue decimalReportParamVal = (DecimalReportParamValue)parameterValues[i];
                        string comparisonOperator = string.Empty;
                        // Decimal values pass their text with an empty operator, which
                        // ModifyCriteriaFromSCAParam turns into Equal for a bare table.field. A
                        // null value gives empty text.
                        string tableDotFieldParamName = GetTableDotFieldParamName(decimalReportParamVal.Name);
                        ModifyCriteriaFromSCAParam(ref selectionCriteria, tableDotFieldParamName, string.Empty, decimalReportParamVal.Value.ToString(), comparisonOperator);
                    }
                    else if (parameterValues[i].GetType() == typeof(StringReportParamValue))
                    {
                        StringReportParamValue stringReportParamVal = (StringReportParamValue)parameterValues[i];
                        string tableDotFieldParamName = GetTableDotFieldParamName(stringReportParamVal.Name);
                        ModifyCriteriaFromSCAParam(ref selectionCriteria, tableDotFieldParamName, string.Empty, stringReportParamVal.Value, EncodeStr);
                    }
                    else if (parameterValues[i].GetType() == typeof(DateReportParamValue))
                    {
                        DateReportParamValue dateReportParamVal = (DateReportParamValue)parameterValues[i];
                        string comparisonOperator = string.Empty;
                        string val = string.Empty;
                        // A missing date stays empty. Otherwise MBDate.FormatDate produces the
                        // text that is handed to SARA.
                        if (dateReportParamVal.Value != null)
                        {
                            val = MBDate.FormatDate(dateReportParamVal.Value.Value);
                        }

                        string tableDotFieldParamName = GetTableDotFieldParamName(dateReportParamVal.Name);
                        ModifyCriteriaFromSCAParam(ref selectionCriteria, tableDotFieldParamName, string.Empty, val, comparisonOperator);
                    }
                    else if (parameterValues[i].GetType() == typeof(BooleanReportParamValue))
                    {
                        BooleanReportParamValue boolReportParamVal = (BooleanReportParamValue)parameterValues[i];
                        string tableDotFieldParamName = GetTableDotFieldParamName(boolReportParamVal.Name);
                        string val = string.Empty;
                        // A boolean without a table.field name is a flag created from the rpf's
                        // PsTxt pairs. Its value becomes "1" or "0", and it is matched by display
                        // text, which is the parameter's name. "0" is then cleared to empty by
                        // ModifyCriteriaFromSCAParam.
                        if (tableDotFieldParamName.Length == 0)
                        {
                            if (boolReportParamVal.Value == true)
                            {
                                val = "1";
                            }
                            else
                            {
                                val = "0";
                            }
                        }
                        else
                        {
                            Shared.Utilities.Dbs_Get_Prp(tableDotFieldParamName, ref FldInf);

                            // A field whose HghVal is 1 is answered with an operator, "Checked" or
                            // "Not Checked", and an empty value. Other fields get value "Y" when
                            // true and empty otherwise, and their operator defaults to Equal.
                            if (FldInf.HghVal == 1)
                            {
                                //This is a report built before YN/checkbox suppport
                                if (boolReportParamVal.Value == true)
                                {
                                    EncodeStr = "Checked";
                                }
                                else
                                {
                                    EncodeStr = "Not Checked";
                                }
                            }
                            else
                            {
                                if (boolReportParamVal.Value == true)
                                {
                                    val = "Y";
                                }
                            }
                        }

                        // The parameter name also goes in as display text.
                        // ModifyCriteriaFromSCAParam uses it only when the table.field name is
                        // empty.
                        ModifyCriteriaFromSCAParam(ref selectionCriteria, tableDotFieldParamName, parameterValues[i].Name, val, EncodeStr);
                    }
                    else if (parameterValues[i].GetType() == typeof(SingleSelectReportParamValue))
                    {
                        SingleSelectReportParamValue singleSelectReportParamVal = (SingleSelectReportParamValue)parameterValues[i];
                        string val = singleSelectReportParamVal.Value;
                        if (singleSelectReportParamVal.Name.ToLower() == "options")
                        {
                            ModifyCriteriaOptionFromSCASelectedOption(ref selectionCriteria, val);
                        }
                        else
                        {
                            string tableDotFieldParamName = GetTableDotFieldParamName(singleSelectReportParamVal.Name);
                            // Period choices keep their display text, which carries the period and
                            // year. Other single-selects are reduced to their numeric value with
                            // Str_Num_Val.
                            if (DataFunctions.IsPeriodTableDotField(tableDotFieldParamName))
                            {
                                ModifyCriteriaFromSCAParam(ref selectionCriteria, tableDotFieldParamName, string.Empty, val, EncodeStr);
                            }
                            else
                            {
                                ModifyCriteriaFromSCAParam(ref selectionCriteria, tableDotFieldParamName, string.Empty, MBString.Str_Num_Val(val).ToString(), EncodeStr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the SARA argument string in three stages. First come the fixed /FormDesign,
        /// /ReportPath, /DataPath and /OutputPath arguments. Next, selection entries are merged
        /// onto the numbered SARACriteria. Finally one group of arguments is emitted per
        /// SARACriteria, every value passing through QuoteArgument.
        /// </summary>
        private static string PopulateSARACommandLineArguments(List<SARACriteria> saraParams, List<SelectionCriteria> selectionCriteria, string dataPath, string reportUniqueIdentifier, string reportResponseFilepath, ReportParamValue[] parameterValues)
        {
            string commandLineArguments = string.Empty;

            //SARA command line arguments
            if (dataPath.EndsWith("\\"))
            {
                // A single trailing backslash is dropped, so SARA receives the data path without
                // it.
                dataPath = dataPath.Substring(0, dataPath.Length - 1);
            }

            // The form design argument is the raw ReportForm value as submitted, not the location
            // FormDesignExists resolved.
            commandLineArguments = commandLineArguments + " /FormDesign " + QuoteArgument(GetFormDesignFromSCA(parameterValues));
            commandLineArguments = commandLineArguments + " /ReportPath " + QuoteArgument(reportUniqueIdentifier);
            commandLineArguments = commandLineArguments + " /DataPath " + QuoteArgument(dataPath);
            commandLineArguments = commandLineArguments + " /OutputPath " + QuoteArgument(reportResponseFilepath);

            //To see if we can match up SelectionCriteria criteria to the SaraParams we just created.
            //These aren't always exactly matching up so some criteria changes have to happen.
            foreach (SelectionCriteria selCriteria in selectionCriteria)
            {
                // Option and checkbox entries never fill numbered criteria. They only set checkbox
                // values and the selected option text, and then the loop moves on to the next
                // entry.
                if (selCriteria.IsOptionSelection || selCriteria.IsCheckBox)
                {
                    foreach (SARACriteria saraparam in saraParams)
                    {
                        if (saraparam.IsCheckBox)
                        {
                            // A checkbox SARACriteria takes the selection value of the entry whose
                            // display text matches its own, ignoring case.
                            if (saraparam.DisplayText.ToLower() == selCriteria.DisplayText.ToLower())
                            {
                                saraparam.CheckBoxValue = selCriteria.SelectionValue;
                            }
                        }
                        else if (saraparam.IsOptionSelection)
                        {
                            // Option SARACriteria take "NoOption" for an entry of that name, or
                            // the display text of any TRUE entry. Every option slot visited
                            // receives the same text.
                            if (selCriteria.DisplayText.ToUpper() == "NOOPTION")
                            {
                                saraparam.OptionSelectedDisplayText = "NoOption";
                            }
                            else if (selCriteria.SelectionValue.ToUpper() == "TRUE")
                            {
                                saraparam.OptionSelectedDisplayText = selCriteria.DisplayText;
                            }
                        }
                    }

                    //Skip to the next selection option since we've dealt with this one.
                    continue;
                }

                foreach (SARACriteria saraparam in saraParams)
                {
                    // Candidates are numbered criteria whose datafield has at least 13 characters
                    // and that are neither flagged RPFHasPreSetSelection nor already filled.
                    // Because the test is Contains, a name ending in ".from" or ".to" still
                    // matches the criterion for its bare table.field.
                    if (saraparam.Datafield.Length >= 13 && !saraparam.RPFHasPreSetSelection && !saraparam.HasProccessedRuntimeCriteria)
                    {
                        //The RPF Report level criteria took care of all the global report forms settings(settings that are just for this incarnation of a report form).
                        //Runtime criteria in SCA is stored entirely separately from the report form settings so we have to override each one that applies.
                        //But some of the report form settings aren't wanted any more so it's a replacement system.
                        if (selCriteria.Datafield.ToLower().Contains(saraparam.Datafield.ToLower()))
                        {
                            // The selection entry's operator always replaces the operator from the
                            // rpf.
                            saraparam.ComparisonOperator = selCriteria.ComparisonOperator;
                            if (selCriteria.ComparisonOperator == "Between")
                            {
                                if (selCriteria.Datafield.ToLower().Contains(".from"))
                                {
                                    // The lower bound is stored, and the search stops without
                                    // marking the criterion done. The matching ".to" entry can
                                    // then still find it.
                                    saraparam.ColumnOneValue = selCriteria.SelectionValue;
                                    break;
                                }
                                else if (selCriteria.Datafield.ToLower().Contains(".to"))
                                {
                                    saraparam.ColumnTwoValue = selCriteria.SelectionValue;
                                    // A range with only a lower bound becomes a single-value
                                    // range: from "25" with an empty upper value sends 25 to 25.
                                    if (saraparam.ColumnOneValue.Length > 0 && saraparam.ColumnTwoValue.Length == 0)
                                    {
                                        //We want a reverse range
                                        saraparam.ColumnTwoValue = saraparam.ColumnOneValue;
                                    }

                                    // Period ranges are compared by year and then period, both
                                    // read from the option text. Period 11 of year Y to period 2
                                    // of year Y+1 stays as given; the reverse order is swapped.
                                    if (DataFunctions.IsPeriodTableDotField(selCriteria.Datafield.ToLower().Substring(0, 13)))
                                    {
                                        int columnOnePeriod = 0;
                                        int columnOnePeriodYear = 0;
                                        ReportUtilities.GetPeriodAndYearFromCriteria(saraparam.ColumnOneValue, out columnOnePeriod, out columnOnePeriodYear);
                                        int columnTwoPeriod = 0;
                                        int columnTwoPeriodYear = 0;
                                        ReportUtilities.GetPeriodAndYearFromCriteria(saraparam.ColumnTwoValue, out columnTwoPeriod, out columnTwoPeriodYear);
                                        if (columnTwoPeriodYear < columnOnePeriodYear || (columnTwoPeriodYear == columnOnePeriodYear && columnTwoPeriod < columnOnePeriod))
                                        {
                                            //Make sure the period's are in order - this hasn't worried SARA in the past, SARA allows the first column to be higher than the first.
                                            //Result was an empty report.
                                            string swap = saraparam.ColumnTwoValue;
                                            saraparam.ColumnTwoValue = saraparam.ColumnOneValue;
                                            saraparam.ColumnOneValue = swap;
                                        }
                                    }
                                    else
                                    {
                                        //Make sure the parameters are in order so SARA doesn't get confused.
                                        if (MBString.Str_Num_Val(saraparam.ColumnOneValue) > MBString.Str_Num_Val(saraparam.ColumnTwoValue))
                                        {
                                            // Other ranges are compared numerically with
                                            // Str_Num_Val and swapped when reversed, so from "500"
                                            // to "100" becomes 100 to 500.
                                            string swap = saraparam.ColumnTwoValue;
                                            saraparam.ColumnTwoValue = saraparam.ColumnOneValue;
                                            saraparam.ColumnOneValue = swap;
                                        }
                                    }
                                }
                                else
                                {
                                    // A Between entry whose name has neither suffix ends the
                                    // search after setting only the operator.
                                    break;
                                }
                            }
                            else
                            {
                                saraparam.ColumnOneValue = selCriteria.SelectionValue;
                                saraparam.ColumnTwoValue = string.Empty;
                            }

                            // Marked as done, so later selection entries for the same field cannot
                            // overwrite this criterion.
                            saraparam.HasProccessedRuntimeCriteria = true;
                            break;
                        }
                    }
                }
            }

            // Numbered non-checkbox criteria from 1 to 13 each emit four arguments: /CriteriaN
            // followed by Datafield, ComparisonOperator, ColumnOneValue and ColumnTwoValue. The
            // checkbox entry emits /Check plus its counter. An entry reaching the last branch
            // emits /OptionSelected, with no value when its text is NoOption.
            foreach (SARACriteria param in saraParams)
            {
                //The first thirteen params can be (and are always) populated for commandline argument setting:
                if (param.Counter > 0 && param.Counter <= 13 && !param.IsCheckBox)
                {
                    commandLineArguments = commandLineArguments + " /Criteria" + param.Counter + "Datafield " + QuoteArgument(param.Datafield);
                    commandLineArguments = commandLineArguments + " /Criteria" + param.Counter + "ComparisonOperator " + QuoteArgument(param.ComparisonOperator);
                    commandLineArguments = commandLineArguments + " /Criteria" + param.Counter + "ColumnOneValue " + QuoteArgument(param.ColumnOneValue);
                    commandLineArguments = commandLineArguments + " /Criteria" + param.Counter + "ColumnTwoValue " + QuoteArgument(param.ColumnTwoValue);
                }
                else if (param.IsCheckBox)
                {
                    commandLineArguments = commandLineArguments + " /Check" + param.Counter + " " + QuoteArgument(param.CheckBoxValue);
                }
                else if (param.OptionSelectedDisplayText.Length > 0)
                {
                    //The option can be the blank parameter - "NoOption" is used to indicate the lack of a selected option.
                    if (param.OptionSelectedDisplayText.ToUpper() == "NOOPTION")
                    {
                        commandLineArguments = commandLineArguments + " /OptionSelected ";
                    }
                    else
                    {
                        commandLineArguments = commandLineArguments + " /OptionSelected " + QuoteArgument(param.OptionSelectedDisplayText);
                    }
                }
            }

            return commandLineArguments;
        }

        /// <summary>
        /// Quotes a value for Windows command-line parsing. Backslashes before a quote are doubled
        /// and the quote is escaped; trailing backslashes are doubled so they do not escape the
        /// closing quote. For example, a"b becomes "a\"b" and C:\dir\ becomes "C:\dir\\". A null
        /// value becomes an empty quoted argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Returns the name unchanged when its first 13 characters pass CBFunctions.Dbs_Vld_Fld, so
        /// a suffix such as ".from" is kept. Shorter names and names that fail the check, such as
        /// "options" or a flag's display text, return empty. An empty result sends
        /// ModifyCriteriaFromSCAParam to match by display text.
        /// </summary>
        private static string GetTableDotFieldParamName(string reportParamName)
        {
            string tableDotFieldParamName = string.Empty;
            if (reportParamName.Length >= 13)
            {
                if (CBFunctions.Dbs_Vld_Fld(reportParamName.Substring(0, 13)) != 0)
                {
                    if (reportParamName.Substring(13).Length > 0)
                    {
                        tableDotFieldParamName = reportParamName;
                    }
                    else
                    {
                        tableDotFieldParamName = reportParamName.Substring(0, 13);
                    }
                }
            }

            return tableDotFieldParamName;
        }

        /// <summary>
        /// Applies one submitted value. A bare table.field updates every entry with that datafield,
        /// using newOperator or else Equal. A suffixed name updates the first entry for its field,
        /// with the operator its suffix implies. An empty name falls back to matching by display
        /// text.
        /// </summary>
        private static void ModifyCriteriaFromSCAParam(ref List<SelectionCriteria> selectionCriteria, string tableDotFieldParamName, string displayText, string value, string newOperator)
        {
            // Values that read as zero and contain no letters become empty, so "0" and a blank
            // string both clear the criterion. Values such as "1" or "Y" are kept.
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(value) == 0 && !(value ?? string.Empty).Any(char.IsLetter))
            {
                value = string.Empty; // 00/00/0000 needs to be an empty string
            }

            foreach (SelectionCriteria selectionCrit in selectionCriteria)
            {
                if (tableDotFieldParamName.Length > 0)
                {
                    // A bare table.field is taken to be exactly 13 characters. Every matching
                    // entry is updated, with no break.
                    if (tableDotFieldParamName.Length == 13)
                    {
                        if (tableDotFieldParamName.ToLower() == selectionCrit.Datafield.ToLower())
                        {
                            if (newOperator.Length > 0)
                            {
                                selectionCrit.ComparisonOperator = newOperator;
                            }
                            else
                            {
                                selectionCrit.ComparisonOperator = "Equal";
                            }

                            selectionCrit.SelectionValue = value;
                        }
                    }
                    else if (tableDotFieldParamName.ToLower().EndsWith(".from") || tableDotFieldParamName.ToLower().EndsWith(".to"))
                    {
                        // Each range bound takes the first entry for its field and renames it to
                        // the suffixed name. The renamed entry no longer equals the bare field, so
                        // the other bound lands on the second entry that PopulateCriteriaFromRPF
                        // created.
                        if (tableDotFieldParamName.ToLower().Substring(0, 13) == selectionCrit.Datafield.ToLower())
                        {
                            selectionCrit.ComparisonOperator = "Between";
                            selectionCrit.SelectionValue = value;
                            selectionCrit.Datafield = tableDotFieldParamName.ToLower();
                            break;
                        }
                    }
                    else if (tableDotFieldParamName.ToLower().EndsWith(".lessorequal"))
                    {
                        if (tableDotFieldParamName.ToLower().Substring(0, 13) == selectionCrit.Datafield.ToLower())
                        {
                            // The operator text written here is copied to SARA unchanged by
                            // PopulateSARACommandLineArguments.
                            selectionCrit.ComparisonOperator = "Less or =";
                            selectionCrit.SelectionValue = value;
                            break;
                        }
                    }
                    else if (tableDotFieldParamName.ToLower().EndsWith(".less"))
                    {
                        if (tableDotFieldParamName.ToLower().Substring(0, 13) == selectionCrit.Datafield.ToLower())
                        {
                            selectionCrit.ComparisonOperator = "Less";
                            selectionCrit.SelectionValue = value;
                            break;
                        }
                    }
                    else if (tableDotFieldParamName.ToLower().EndsWith(".greaterorequal"))
                    {
                        if (tableDotFieldParamName.ToLower().Substring(0, 13) == selectionCrit.Datafield.ToLower())
                        {
                            selectionCrit.ComparisonOperator = "Greater or =";
                            selectionCrit.SelectionValue = value;
                            break;
                        }
                    }
                    else if (tableDotFieldParamName.ToLower().EndsWith(".greater"))
                    {
                        if (tableDotFieldParamName.ToLower().Substring(0, 13) == selectionCrit.Datafield.ToLower())
                        {
                            selectionCrit.ComparisonOperator = "Greater";
                            selectionCrit.SelectionValue = value;
                            break;
                        }
                    }
                }
                else
                {
                    // Without a table.field name, the first entry whose display text matches
                    // receives the value, and its operator is left as it was.
                    if (displayText.ToLower() == selectionCrit.DisplayText.ToLower())
                    {
                        selectionCrit.SelectionValue = value;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the chosen option TRUE and every other option FALSE, comparing display text
        /// without regard to case. If nothing matches, every option ends up FALSE.
        /// </summary>
        private static void ModifyCriteriaOptionFromSCASelectedOption(ref List<SelectionCriteria> selectionCriteria, string selectedOptionDisplayText)
        {
            foreach (SelectionCriteria selectionCrit in selectionCriteria)
            {
                if (selectionCrit.IsOptionSelection)
                {
                    if (selectedOptionDisplayText.ToLower() == selectionCrit.DisplayText.ToLower())
                    {
                        selectionCrit.SelectionValue = "TRUE";
                    }
                    else
                    {
                        selectionCrit.SelectionValue = "FALSE";
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value of the first single-select parameter named ReportForm, ignoring case,
        /// or empty when there is none.
        /// </summary>
        private static string GetFormDesignFromSCA(ReportParamValue[] parameterValues)
        {
            string formDesignPath = string.Empty;
            for (int i = 0; i < parameterValues.Length; i++)
            {
                if (parameterValues[i].Name.ToLower() == "reportform" && parameterValues[i].GetType() == typeof(SingleSelectReportParamValue))
                {
                    SingleSelectReportParamValue singleSelectReportParamVal = (SingleSelectReportParamValue)parameterValues[i];
                    formDesignPath = singleSelectReportParamVal.Value;
                    break;
                }
            }

            return formDesignPath;
        }

        /// <summary>
        /// A rooted selection is used as given, while a bare file name, as GetReportsList offers,
        /// is resolved through PathHelper.GetReportFormPath. An empty resolution returns false and
        /// hands back the raw value for the error text. Otherwise the result is whether the file
        /// exists.
        /// </summary>
        private static bool FormDesignExists(ReportParamValue[] parameterValues, out string formDesignPath)
        {
            string formPath = GetFormDesignFromSCA(parameterValues);
            if (Path.IsPathRooted(formPath))
            {
                formDesignPath = formPath;
            }
            else
            {
                formDesignPath = PathHelper.GetReportFormPath(formPath);
            }

            if (formDesignPath.Length == 0)
            {
                formDesignPath = formPath;
                return false;
            }

            return File.Exists(formDesignPath);
        }

        /// <summary>
        /// Holds one row of the prdsts query: fiscal year, period number and status.
        /// CreatePeriodParam reads only the year and period.
        /// </summary>
        private sealed class PeriodStatus
        {
            public int Year
            {
                get; set;
            }

            public int Period
            {
                get; set;
            }

            public int Status
            {
                get; set;
            }

            public PeriodStatus(int year, int period, int status)
            {
                Year = year;
                Period = period;
                Status = status;
            }
        }

        /// <summary>
        /// Queries prdsts for periods above zero, or zero and above when includePeriodZeroYear is
        /// true. The loop reads selFlds positions 1 to 3 per row and calls Dbs_Nxt_Qry until it
        /// returns 0. The query is closed, and the list is then sorted by year and period so the
        /// options read chronologically.
        /// </summary>
        private static List<PeriodStatus> GetPeriodYears(bool includePeriodZeroYear)
        {
            int totRecs = 0;

            string[] selFlds = new string[4];
            string[] valStrs = new string[2];
            int[] maxEqu = new int[2];
            int queryId = 0;
            int cntr = 0;
            string OutputFlds = string.Empty;
            int operation = 0;
            //Include a +ve period zero in case the customer decides that's useful later.
            string prdStsQuery = string.Empty;
            if (includePeriodZeroYear)
            {
                prdStsQuery = "Select postyr,actprd,status from prdsts where actprd >= 0";
            }
            else
            {
                prdStsQuery = "Select postyr,actprd from prdsts where actprd > 0";
            }

            totRecs = CBFunctions.Dbs_Opn_Qry(operation, DataFunctions.GetDataPath(), prdStsQuery, selFlds, ref OutputFlds, ref cntr, ref maxEqu, ref valStrs, ref queryId);
            List<PeriodStatus> yearsToFind = new List<PeriodStatus>();
            while (totRecs != 0)
            {
                PeriodStatus periodStatus = new PeriodStatus((int)MBString.Str_Num_Val(selFlds[1]), (int)MBString.Str_Num_Val(selFlds[2]), (int)MBString.Str_Num_Val(selFlds[3]));
                yearsToFind.Add(periodStatus);

                totRecs = CBFunctions.Dbs_Nxt_Qry(0, selFlds, OutputFlds, cntr, maxEqu, valStrs);
            }

            totRecs = CBFunctions.Dbs_Cls_Qry(ref cntr, valStrs);
            if (yearsToFind.Count > 0)
            {
                yearsToFind = yearsToFind.OrderBy(x => x.Year).ThenBy(n => n.Period).ToList();
            }

            return yearsToFind;
        }

        /// <summary>
        /// Moves the fiscal year-end date to the requested fiscal year, then back 12 − period
        /// months. With a December year end, period 12 stays in December and period 3 lands in
        /// March. With a June year end, period 1 lands in July of the previous calendar year.
        /// </summary>
        private static DateTime GetCalendarDateForPeriod(int fiscalYear, int period)
        {
            DateTime fiscalDate = GetFiscalYearEndDate();
            DateTime fiscalYearDateOfInterest = fiscalDate.AddYears(fiscalYear - fiscalDate.Year);
            DateTime returnDt = fiscalYearDateOfInterest.AddMonths(period - 12);
            return returnDt;
        }

        /// <summary>
        /// Reads fscyrd from lgrset at the current data path and parses it with MBDate.Parse. Every
        /// period label depends on this date.
        /// </summary>
        private static DateTime GetFiscalYearEndDate()
        {
            return MBDate.Parse(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrset", "fscyrd", string.Empty, string.Empty));
        }

        /// <summary>
        /// Chooses the name suffix in CreateParamName, and through it the operator
        /// ModifyCriteriaFromSCAParam applies at run time.
        /// </summary>
        private enum ParamType
        {
            Equal,
            From,
            To,
            Less,
            LessOrEqual,
            Greater,
            GreaterOrEqual
        }
    }
}
