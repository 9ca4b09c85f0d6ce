using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using Globals = ZalriRix.ReportManager.GlobalValues;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        /// <summary>
        /// Use replacement fields from a Text File
        /// </summary>
        /// <param name="FldStr">List of Fields the Line Format Uses</param>
        /// <param name="LinFmt">Text Line to Edit</param>
        /// <param name="LinDta">Data for Values to be Replaced</param>
        /// <param name="Tmp">String to Store Report Data</param>
        /// <param name="TxtHgt">Max height of Text Box</param>
        /// <param name="RptHdr">String to Compare Page Headers</param>
        /// <param name="noPageFeed">Returns as determined if printing page feed or not after running reports</param>
        /// <param name="drillDownController">drillDownController helps record all the drilldown information</param>
        public static void Rpt_Usg_Str(Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            ref bool noPageFeed, ref ZalriRix.DrillDown.Controller drillDownController)
        {
            // Empty phantom values and RowType None tell the full overload to skip the Excel row
            // type change and formula tagging.
            var phantomText = string.Empty;
            var phantomOption = string.Empty;
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeed, ref drillDownController,
                        phantomText, phantomOption, PageObject.eRowType.None);
        }

        /// <summary>
        /// Use replacement fields from a Text File
        /// </summary>
        /// <param name="FldStr">List of Fields the Line Format Uses</param>
        /// <param name="LinFmt">Text Line to Edit</param>
        /// <param name="LinDta">Data for Values to be Replaced</param>
        /// <param name="Tmp">String to Store Report Data</param>
        /// <param name="TxtHgt">Max height of Text Box</param>
        /// <param name="RptHdr">String to Compare Page Headers</param>
        public static void Rpt_Usg_Str(Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr)
        {
            // With no drill-down controller and no page feed flag supplied, callers of this
            // overload get default values for both.
            ZalriRix.DrillDown.Controller drillDownController = null;
            bool noPageFeed = false;
            var phantomText = string.Empty;
            var phantomOption = string.Empty;
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeed, ref drillDownController,
                        phantomText, phantomOption, PageObject.eRowType.None);
        }

        /// <summary>
        /// This Method takes the line format string for ExcelOutput 
        /// to replace the RowType of each line.
        /// </summary>
        /// <param name="LinFmt">string parts containing the excel line format to change RowTypes</param>
        private static void ModifyLineFormatForExcel(ref string LinFmt, PageObject.eRowType newExcelRowType)
        {
            string phantomString = string.Empty;
            ModifyLineFormatForExcel(ref LinFmt, newExcelRowType, phantomString);
        }

        private static void ModifyLineFormatForExcel(ref string LinFmt, string excelFormulaFields)
        {
            PageObject.eRowType phantomRowType = PageObject.eRowType.None;
            ModifyLineFormatForExcel(ref LinFmt, phantomRowType, excelFormulaFields);
        }

        /// <summary>
        /// This Method takes the line format string for ExcelOutput 
        /// to replace the RowType of each line.
        /// </summary>
        /// <param name="LinFmt">string parts containing the excel line format to change RowTypes</param>
        private static void ModifyLineFormatForExcel(ref string LinFmt, PageObject.eRowType newExcelRowType, string excelFormulaFields)
        {
            // None means the row type is left alone, and an empty field list means no GUIDs are
            // inserted. Both steps can run on the same line.
            if (newExcelRowType != PageObject.eRowType.None)
            {
                ModifyRowTypeForExcel(newExcelRowType, ref LinFmt);
            }
            if (excelFormulaFields.Length > 0)
            {
                InsertExcelFieldGUIDs(excelFormulaFields, ref LinFmt);
            }
        }

        private static void ModifyRowTypeForExcel(PageObject.eRowType newExcelRowType, ref string LinFmt)
        {
            int reportVersion = 0;
            string newRowTypeString = string.Empty;

            reportVersion = GetReportVersion();
            // Version 1 reports store row types as the codes "1" to "10", and other versions use
            // the enum name. An unlisted type under version 1 leaves the column empty.
            if (reportVersion == 1)
            {
                switch (newExcelRowType)
                {
                    case PageObject.eRowType.Heading:
                        newRowTypeString = "1";
                        break;
                    case PageObject.eRowType.Group1:
                        newRowTypeString = "2";
                        break;
                    case PageObject.eRowType.Group2:
                        newRowTypeString = "3";
                        break;
                    case PageObject.eRowType.Group3:
                        newRowTypeString = "4";
                        break;
                    case PageObject.eRowType.Detail:
                        newRowTypeString = "5";
                        break;
                    case PageObject.eRowType.Subtotal3:
                        newRowTypeString = "6";
                        break;
                    case PageObject.eRowType.Subtotal2:
                        newRowTypeString = "7";
                        break;
                    case PageObject.eRowType.Subtotal1:
                        newRowTypeString = "8";
                        break;
                    case PageObject.eRowType.Total:
                        newRowTypeString = "9";
                        break;
                    case PageObject.eRowType.NoPrint:
                        newRowTypeString = "10";
                        break;
                    default:
                        break;
                 }
            }
            else
            {
                newRowTypeString = newExcelRowType.ToString();
            }

            string tmpLinFmt = LinFmt;
            // The first tab column is kept as is, and the second column is dropped and replaced by
            // the row type. Everything after the second tab stays untouched.
            string firstPart = MBString.Str_Nxt_Stx(ref tmpLinFmt, "\t");
            MBString.Str_Nxt_Stx(ref tmpLinFmt, "\t");
            LinFmt = firstPart + "\t" + newRowTypeString + "\t" + tmpLinFmt;
        }

        private static void InsertExcelFieldGUIDs(string listofFields, ref string LinFmt)
        {
            string tmpString = LinFmt;
            int tmpPos = 0;
            // Each pass must shorten the ref list through Str_Nxt_Stx, or this loop would not end.
            // The same holds for every loop below that consumes a comma list.
            while (listofFields.Length > 0)
            {
                string tmpField = MBString.Str_Nxt_Stx(ref listofFields, ",");
                // IndexOf is only a quick substring check. The exact field match is made on the
                // tab-split columns.
                tmpPos = tmpString.IndexOf(tmpField);
                if (tmpPos >= 0)
                {
                    InsertExcelFieldGUID(ref tmpString, tmpField);
                }                
            }

            LinFmt = tmpString;
        }

        private static string InsertExcelFieldGUID(ref string tmpString, string findField)
        {
            string returnGUID = string.Empty;
            int fieldNumberPosition = 0;
            String[] tmpStringParts = tmpString.Split('\t');
            for (int i = 0; i < tmpStringParts.Length; i++)
            {
                if (tmpStringParts[i] == findField)
                {
                    fieldNumberPosition = i;
                    break;
                }
            }

            // An index above 1 is required because index minus 2 must exist. A field that is not
            // found leaves the position at 0, so no GUID is added and an empty string is returned.
            if (fieldNumberPosition > 1)
            {
                string aGUID = Create_Excel_ReportField_GUID();
                returnGUID = aGUID;
                _currentReportGuids.Add(aGUID);
                // The format column for a field sits two tab columns before the field text, so the
                // new GUID is appended there after a comma. For example, in "fmt\tx\tF1" the field
                // "F1" is at index 2, and "fmt" becomes "fmt,GUID".
                tmpStringParts[fieldNumberPosition - 2] += "," + aGUID;
            }

            // reassemble the string with the guid field
            tmpString = string.Empty;
            for (int i = 0; i < tmpStringParts.Length; i++)
            {
                tmpString += tmpStringParts[i] + "\t";
            }
            // The loop leaves a trailing tab, and this line removes it. An empty line would have
            // length 1 here, so the result is empty.
            tmpString = tmpString.Substring(0, tmpString.Length - 1);
            return returnGUID;
        }

        public static void RetainReplacementFieldsForExcel(ref string LinFmt, string FldStr)
        {
            string tmpString = LinFmt;
            int tmpPos = 0;
            int fieldNumberPosition = 0;

            while (FldStr.Length > 0)
            {
                var lFldStr = MBString.Str_Nxt_Stx(ref FldStr, ",");
                if (lFldStr.Length > 0)
                {
                    tmpPos = tmpString.IndexOf(lFldStr);
                    if (tmpPos >= 0)
                    {
                        string[] tmpStringParts = tmpString.Split('\t');
                        fieldNumberPosition = 0;
                        for (int i = 0; i < tmpStringParts.Length; i++)
                        {
                            // fieldNumberPosition is reset for each field, so it stays 0 when this
                            // one has no exact column match.
                            if (tmpStringParts[i] == lFldStr)	// because this is an array of values split
                                // by tabs, a true match here indicates the field contents,
                                // because even if the field digits match within the 'format' part
                                // the array element would not be a true match
                            {
                                fieldNumberPosition = i;
                                break;
                            }
                        }

                        if (fieldNumberPosition > 1)
                        {
                            string formatedField = string.Empty;
                            // The field must have at least 7 characters because index 6 is read
                            // below.
                            if (lFldStr.Length >= 7)
                            {
                                // The marker characters are swapped for CHR177 and CHR167 before
                                // the seventh character is read, so index 6 is taken from the
                                // swapped text.
                                lFldStr = lFldStr.Replace("^", GlobalValues.CHR177);  //some values are used twice, like price
                                lFldStr = lFldStr.Replace("`", GlobalValues.CHR167);  // one is sales price and the second price is to blank
                                // this is preventing formating from taking place
                                formatedField = lFldStr.Replace(lFldStr[6].ToString(), GlobalValues.CHR172 + lFldStr[6]);
                            }

                            // Here we must insert the formatted string in the appropriate place in the string LinFmt
                            // we will insert the value after the 6th comma
                            if (formatedField.Length > 0)
                            {
                                int commaCount = MBString.Str_Ins_Cnt(tmpStringParts[fieldNumberPosition - 2], ",");
                                // With six or more commas, the field goes in as the seventh comma
                                // item and every item then gets a trailing comma. For example,
                                // "a,b,c,d,e,f,g" becomes "a,b,c,d,e,f,X,g,".
                                if (commaCount >= 6)
                                {
                                    string[] formatingOptions = tmpStringParts[fieldNumberPosition - 2].Split(',');
                                    tmpStringParts[fieldNumberPosition - 2] = string.Empty;
                                    for (int i = 0; i < 6; i++)
                                    {
                                        tmpStringParts[fieldNumberPosition - 2] += formatingOptions[i] + ",";
                                    }
                                    tmpStringParts[fieldNumberPosition - 2] += formatedField + ",";
                                    for (int i = 6; i < formatingOptions.Length; i++)
                                    {
                                        tmpStringParts[fieldNumberPosition - 2] += formatingOptions[i] + ",";
                                    }
                                }
                                else
                                {
                                    // With fewer than six commas, the field is appended at the end
                                    // rather than in the seventh slot.
                                    tmpStringParts[fieldNumberPosition - 2] += "," + formatedField;
                                }
                            }
                        }

                        // reassemble the string with the formatted field
                        tmpString = string.Empty;
                        for (int i = 0; i < tmpStringParts.Length; i++)
                        {
                            tmpString += tmpStringParts[i] + "\t";
                        }
                        tmpString = tmpString.Substring(0, tmpString.Length - 1);
                    }
                }
            }

            LinFmt = tmpString;
        }

        public static void InsertExcelFormulaGUIDs(string listofFields, string GUIDFormula, ref string LinFmt)
        {
            string tmpString = LinFmt;
            int tmpPos = 0;
            int fieldNumberPosition = 0;
            bool isNotHorizontalFormula = false;

            // The GUIDFormula needs to contain a ","which will be used to split the GUIDFormula into field: formula pairs
            // The ",", however, cannot be used because it will break the replacement fields in the function Rpt_Evl_Str in the Excel output format,
            // we'll convert them to CHR172
            // Otherwise, the formulas will be broken
            var lListOfFields = listofFields;
            // Commas inside formulas would split the comma-separated format column, so they travel
            // as CHR172 instead.
            var lGUIDFormula = GUIDFormula.Replace(",", GlobalValues.CHR172);
            Dictionary<string, string> guidFormulaMap = new Dictionary<string, string>();

            // add the guid and formula pairs into a guid formula dictionary
            if (lListOfFields.IndexOf(",") > -1)
            {
                while (lGUIDFormula.Length > 0)
                {
                    // GUID and formula pairs are separated by CHR177, and within a pair the key
                    // comes before CHR164. Dictionary.Add throws ArgumentException when a key
                    // repeats.
                    var getFormula = MBString.Str_Nxt_Stx(ref lGUIDFormula, GlobalValues.CHR177);
                    var getGUID = MBString.Str_Nxt_Stx(ref getFormula, GlobalValues.CHR164);
                    guidFormulaMap.Add(getGUID, getFormula);
                }
                // Detect if any fields exists in the guid formula pairs in a horizontal formula
                if (FieldExistsInExcelFormula(lListOfFields, guidFormulaMap))
                {
                    BuildHorizontalExcelFormula(lListOfFields, guidFormulaMap, ref tmpString);
                }
                else
                {
                    isNotHorizontalFormula = true;
                }
            }
            else
            {
                isNotHorizontalFormula = true;
            }

            if (isNotHorizontalFormula)
            {
                while (lListOfFields.Length > 0)
                {
                    string tmpField = MBString.Str_Nxt_Stx(ref lListOfFields, ",");
                    tmpPos = tmpString.IndexOf(tmpField);
                    if (tmpPos >= 0)
                    {
                        fieldNumberPosition = 0;
                        string[] tmpStringParts = tmpString.Split('\t');
                        for (int i = 0; i < tmpStringParts.Length; i++)
                        {
                            if (tmpStringParts[i] == tmpField)	// because this is an array of values split
                                // by tabs, a true match here indicates the field contents,
                                // because even if the field digits match within the 'format' part
                                // the array element would not be a true match
                            {
                                fieldNumberPosition = i;
                                break;
                            }
                        }

                        if (fieldNumberPosition > 1)
                        {
                            string lFormula = string.Empty;
                            // If the map has entries but none for this field, the lookup returns
                            // empty and only ",GUID," is appended.
                            if (guidFormulaMap.Count > 0)
                            {
                                lFormula = GetFormulaFromExcelMap(tmpField, guidFormulaMap);
                            }
                            else
                            {
                                // When no map was built, the formula is taken as all the text
                                // after the first CHR164 in the formula string.
                                lFormula = lGUIDFormula.Substring(GUIDFormula.IndexOf(GlobalValues.CHR164) + 1);
                            }

                            string aGUID = Create_Excel_ReportField_GUID();
                            _currentReportGuids.Add(aGUID);
                            tmpStringParts[fieldNumberPosition - 2] += "," + aGUID + "," + lFormula;
                        }


                        // reassemble the string with the guid and guid field
                        tmpString = string.Empty;
                        for (int i = 0; i < tmpStringParts.Length; i++)
                        {
                            tmpString += tmpStringParts[i] + "\t";
                        }
                        tmpString = tmpString.Substring(0, tmpString.Length - 1);
                    }
                }
            }

            LinFmt = tmpString;
        }

        private static string InsertExcelFormulaGUID(string findField, string GUIDFormula, ref string tmpString)
        {
            int findFieldPosition = 0;
            int fieldNumberPosition = 0;
            string guid = string.Empty;
            // The GUIDFormula needs to contain a ","which will be used to split the GUIDFormula into field: formula pairs
            // The ",", however, cannot be used because it will break the replacement fields in the function Rpt_Evl_Str in the Excel output format,
            // we'll convert them to CHR172
            // Otherwise, the formulas will be broken
            var lGUIDFormula = GUIDFormula.Replace(",", GlobalValues.CHR172);
            findFieldPosition = tmpString.IndexOf(findField);
            if (findFieldPosition >= 0)
            {
                string[] tmpStringParts = tmpString.Split('\t');
                for (int i = 0; i < tmpStringParts.Length; i++)
                {
                    if (tmpStringParts[i] == findField)	// because this is an array of values split
                        // by tabs, a true match here indicates the field contents,
                        // because even if the field digits match within the 'format' part
                        // the array element would not be a true match
                    {
                        fieldNumberPosition = i;
                        break;
                    }
                }

                if (fieldNumberPosition > 1)
                {
                    string aGUID = Create_Excel_ReportField_GUID();
                    _currentReportGuids.Add(aGUID);
                    tmpStringParts[fieldNumberPosition - 2] += "," + aGUID + "," + lGUIDFormula;
                    guid = aGUID;                                                                                                               
                }

                // reassemble the string with the guid and guid field
                tmpString = string.Empty;
                for (int i = 0; i < tmpStringParts.Length; i++)
                {
                    tmpString += tmpStringParts[i] + "\t";
                }
                tmpString = tmpString.Substring(0, tmpString.Length - 1);
            }

            return guid;
        }

        private static void BuildHorizontalExcelFormula(string listofFields, Dictionary<string, string> formulaMap, ref string tmpString)
        {
            Dictionary<string, string> guidMapToSortAsField = new Dictionary<string, string>();

            while (listofFields.Length > 0)
            {
                string tmpField = MBString.Str_Nxt_Stx(ref listofFields, ",");
                string usedFormula = GetFormulaFromExcelMap(tmpField, formulaMap);
                if (usedFormula.Length > 0)
                {
                    foreach (KeyValuePair<string, string> entry in guidMapToSortAsField)
                    {
                        var lKey = entry.Key;
                        var lValue = entry.Value;
                        // Only fields earlier in the list are in this map. A formula can therefore
                        // swap in GUIDs only for fields that come before it, and list order
                        // decides which references become GUIDs.
                        usedFormula = usedFormula.Replace(GlobalValues.CHR167 + lKey + GlobalValues.CHR167, GlobalValues.CHR167 + lValue + GlobalValues.CHR167);  // replace the field with the guid to build a horizontal formula
                    }
                    // insert the guid and guid formula pairs
                    string guid = InsertExcelFormulaGUID(tmpField, usedFormula, ref tmpString);  // the last guid should be used on the outside or the following horizontal formula will 
                    // used a temp GUID instead
                    if (guid.Length > 0)
                    {
                        // The field is recorded only when a GUID was actually inserted. An
                        // unmatched field stays out of the map, and later formulas keep its plain
                        // name.
                        guidMapToSortAsField.Add(tmpField, guid);
                        // Only the formula of the last field that received a GUID is kept here.
                        _lastHorizontalFormula = usedFormula;
                    }
                }
                else
                {
                    string guid = InsertExcelFieldGUID(ref tmpString, tmpField);
                    // A field with no formula still gets a GUID, so later formulas can point at
                    // it. Dictionary.Add throws if the same field appears twice in the list.
                    if (guid.Length > 0)
                    {
                        guidMapToSortAsField.Add(tmpField, guid);
                    }
                }
            }
        }

        private static bool FieldExistsInExcelFormula(string listofFields, Dictionary<string, string> formulaMap)
        {
            bool returnCode = false;
            while (listofFields.Length > 0)
            {
                string tmpField = MBString.Str_Nxt_Stx(ref listofFields, ",");
                string usedFormula = string.Empty;
                foreach (KeyValuePair<string, string> entry in formulaMap)
                {
                    // This test is true only when another field's formula refers to the field
                    // wrapped in CHR167. A formula that mentions only its own field does not count
                    // as horizontal.
                    if (tmpField != entry.Key && entry.Value.Contains(GlobalValues.CHR167 + tmpField + GlobalValues.CHR167))
                    {
                        returnCode = true;
                        break;
                    }
                }
                if (returnCode)
                {
                    break;
                }
            }
            return returnCode;
        }

        private static string GetFormulaFromExcelMap(string key, Dictionary<string, string> formulaMap)
        {
            string formula = string.Empty;
            if (formulaMap.TryGetValue(key, out formula))
            {
                return formula;
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a 32 chacter unique guid string to be used when creating excel reports
        /// </summary>
        private static string Create_Excel_ReportField_GUID()
        {
            string returnGUID = string.Empty;
            bool tryAgain = false;

            //possible that a:GUID has hyphen ( "-" ), so then the GUID must be re-generated to an acceptable length (32)
            do
            {
                // The default Guid text is 36 characters with four hyphens, so stripping the
                // hyphens gives 32 uppercase hex characters.
                var aGUID = Guid.NewGuid().ToString();
                returnGUID = aGUID.Replace("-", "").ToUpper();
                if (returnGUID.Length != 32)
                {
                    tryAgain = true;
                }
                else
                {
                    // A candidate equal to any GUID already issued for this report is rejected and
                    // regenerated, so GUIDs stay unique across the report.
                    if (_currentReportGuids != null)
                    {
                        // make sure the guid doesn't match any others already generated
                        foreach (string currentGuid in _currentReportGuids)
                        {
                            if (returnGUID == currentGuid)
                            {
                                tryAgain = true;
                                break;
                            }
                        }
                    }
                }
            }
            while (tryAgain);

            return returnGUID;
        }

        public static List<string> GetReportGUIDS()
        {
            return _currentReportGuids;
        }

        public static string GetLastReportGUID()
        {
            string lastGUID = string.Empty;

            // The list is walked to its end, so an empty list gives an empty string.
            foreach (string currentGuid in _currentReportGuids)
            {
                lastGUID = currentGuid;
            }
            return lastGUID;
        }

        public static string GetLastHorizontalFormula()
        {
            return _lastHorizontalFormula;
        }

        public static string GetLastReportGUIDs(int lastAddedGUIDS)
        {
            string returnGUID = string.Empty;

            // This returns the last n GUIDs joined, with a trailing comma. For example, with 5
            // GUIDs and n = 2 it returns "G4,G5,". If n is larger than the count, it returns an
            // empty string.
            int guidsAddedLoopCount = _currentReportGuids.Count - lastAddedGUIDS;
            if (guidsAddedLoopCount >= 0)
            {
                for (int i = guidsAddedLoopCount; i < _currentReportGuids.Count; i++)
                {
                    returnGUID += (_currentReportGuids[i] + ",");
                }
            }

            return returnGUID;
        }

        public static void ClearReportGUIDS()
        {
            // The GUID list persists across calls until cleared here, and uniqueness is checked
            // against everything still in it.
            _currentReportGuids.Clear();
        }

        /// <summary>
        /// This Module Locates the First and Last Character of the Expression the Operator is in
        /// </summary>
        public static void Rpt_Fnd_Pos(int OprPst, string ClcExp, ref int BgnPst, ref int StpPst, ref bool isInIF)
        {
            bool Quoted = false;
            Int32 NumPrn = 0, TmpPrn = 0;

            BgnPst = 0;
            StpPst = 0;

            string NumOp = GlobalValues.CHR166 + " */,=<>0123456789+-.";
            string ParOp = NumOp + "()";

            // We must first check if the equal sign is part two of a string comparison
            if (!MBString.Str_Not_Ins(0, ClcExp, ParOp))
            {
                BgnPst = 0;
                StpPst = ClcExp.Length - 1;
                return;
            }
            // To be a valid word compare, look for the equality operator in position zero and a character string compare exists
            else if (IsValidWordCompare(OprPst, ClcExp, ref BgnPst, ref StpPst, ref isInIF)) return;

            // The scan goes left from the operator. CHR163, CHR164 and double quotes toggle
            // quoting, and parentheses inside quotes are ignored.
            for (int i = OprPst - 1; i >= 0; i--)
            {
                BgnPst = (Int16)i;
                if (NumOp.IndexOf(ClcExp[i].ToString()) == -1)
                {
                    if (ClcExp[i].ToString() == GlobalValues.CHR163 || ClcExp[i].ToString() == GlobalValues.CHR164 || ClcExp[i].ToString() == "\"")
                    {
                        Quoted = !Quoted;
                    }
                    else if (ClcExp[i].ToString() == "(")
                    {
                        if (!Quoted)
                        {
                            ++TmpPrn;
                            // An opening parenthesis with no matching closing parenthesis between
                            // it and the operator marks the start of the enclosing expression.
                            if (TmpPrn == NumPrn + 1) break;		// Operator is Outside a Complex Expression
                        }
                    }
                    else if (ClcExp[i].ToString() == ")")
                    {
                        if (!Quoted) ++NumPrn;
                    }
                    else if (NumPrn == 0 && !Quoted)
                    {
                        // An unquoted word character outside any parentheses collapses the range
                        // to the operator alone.
                        BgnPst = (Int16)OprPst;
                        StpPst = (Int16)OprPst;
                        return;
                    }
                }
            }

            Quoted = false;
            TmpPrn = 0;
            NumPrn = 0;
            // The rightward scan mirrors the leftward one. An unmatched closing parenthesis ends
            // the range.
            for (int i = OprPst + 1; i < ClcExp.Length; i++)
            {
                StpPst = (Int16)i;
                if (NumOp.IndexOf(ClcExp[i].ToString()) == -1)
                {
                    if (ClcExp[i].ToString() == GlobalValues.CHR163 || ClcExp[i].ToString() == GlobalValues.CHR164 || ClcExp[i].ToString() == "\"")
                    {
                        Quoted = !Quoted;
                    }
                    else if (ClcExp[i].ToString() == ")")
                    {
                        if (!Quoted)
                        {
                            ++NumPrn;
                            if (NumPrn == TmpPrn + 1) break;		// Operator is Outside a Complex Expression
                        }
                    }
                    else if (ClcExp[i].ToString() == "(")
                    {
                        if (!Quoted) ++TmpPrn;
                    }
                    else if (TmpPrn == 0 && !Quoted)
                    {
                        StpPst = (Int16)OprPst;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether the expression is a string compare (word compare)
        /// </summary>
        /// <param name="OprPst">Location where the comparison operator has been found</param>
        /// <param name="ClcExp">Expression to compare</param>
        /// <param name="BgnPst">Out - location in the expression where the expression begins</param>
        /// <param name="StpPst">Out - location in the expression where the expression ends</param>
        /// <param name="isInIF">Out - indicates whether the expression also contains an IF, THEN, ELSE structure</param>
        private static bool IsValidWordCompare(int OprPst, string ClcExp, ref int BgnPst, ref int StpPst, ref bool isInIF)
        {
            bool isWordCompare = false;
            if (!ClcExp.StartsWith(MBString.CHR164) && IsEqualityTest(ClcExp, OprPst))
            {
                Match ifMatch = Regex.Match(ClcExp, @"IF\s*\(");
                Match thenMatch = Regex.Match(ClcExp, @"\)\s*THEN");
                int ifStart = ifMatch.Success ? ifMatch.Index : -1;
                int thenStart = thenMatch.Success ? thenMatch.Index : -1;
                if(ifStart > -1 && thenStart > ifStart)
                {
                    isInIF = true;
                    // The range runs from the IF's opening parenthesis to the position where the
                    // THEN match begins, with its closing parenthesis.
                    var subStr = ClcExp.Substring(ifStart, thenStart - ifStart + 1);
                    isWordCompare = subStr.Contains(MBString.CHR164);
                    if (isWordCompare)
                    {
                        BgnPst = ClcExp.IndexOf("(", ifStart);
                        StpPst = thenStart;
                    }
                }
            }
            return isWordCompare;
        }

        private static bool IsEqualityTest(string ClcExp, int OprPst)
        {
            // Only = and <> count as equality tests here. A lone < or > does not count.
            if (ClcExp[OprPst].ToString() == "=")
            {
                return true;
            }
            else if (ClcExp[OprPst].ToString() == "<")
            {
                if (ClcExp[OprPst + 1].ToString() == ">")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This Module Evaluates the Expression passed to it
        /// </summary>
        public static string Rpt_Evl_Wrd(string EvlWrd)
        {
            string RlnOpr = string.Empty, LExpVal = string.Empty, RExpVal = string.Empty;
            Int32 RlnPos = 0;

            RlnPos = MBString.Str_Ins_Tbl(0, EvlWrd, "=<>");
            if (RlnPos <= -1)
            {
                return "0";
            }

            // An odd number of CHR164 characters before the operator means it lies inside quoted
            // text, so the search moves to the next operator.
            while (MBString.Str_Ins_Cnt(EvlWrd.Substring(0, Math.Min(EvlWrd.Length, RlnPos)), GlobalValues.CHR164) % 2 != 0)
            {
                RlnPos = MBString.Str_Ins_Tbl(RlnPos + 1, EvlWrd, "=<>");
            }

            RlnOpr = EvlWrd[RlnPos].ToString();
            if (RlnOpr == "<")
            {
                // A < followed by > is read as the single operator <>, so the right side starts
                // two characters later.
                if (RlnPos + 1 < EvlWrd.Length && EvlWrd[RlnPos + 1] == '>') { RlnOpr = "<>"; }
                else if (RlnPos >= 2 && EvlWrd[RlnPos - 2] == '>') { RlnOpr = "<>"; }
            }

            LExpVal = (0 < Math.Min(EvlWrd.Length, RlnPos)) ? EvlWrd.Substring(0, Math.Min(EvlWrd.Length, RlnPos)).Trim() : string.Empty;
            RExpVal = (RlnPos + RlnOpr.Length < EvlWrd.Length) ? EvlWrd.Substring(RlnPos + RlnOpr.Length).Trim() : string.Empty;

            LExpVal = MBString.Str_Evl_Frm(LExpVal);
            RExpVal = MBString.Str_Evl_Frm(RExpVal);

            // Empty, blank or quoted-empty sides are turned into "0", so an empty value compares
            // equal to zero. For example, "" = 0 gives "-1".
            if (LExpVal == GlobalValues.CHR164 + GlobalValues.CHR164) LExpVal = "0";
            if (LExpVal == "\"\"") LExpVal = "0";
            if (LExpVal == "\" \"") LExpVal = "0";
            if (LExpVal == string.Empty) LExpVal = "0";

            if (RExpVal == GlobalValues.CHR164 + GlobalValues.CHR164) RExpVal = "0";
            if (RExpVal == "\"\"") RExpVal = "0";
            if (RExpVal == "\" \"") RExpVal = "0";
            if (RExpVal == string.Empty) RExpVal = "0";

            // Quote characters are removed only after the empty check, so a quoted "0" and a bare
            // 0 compare equal.
            LExpVal = LExpVal.Replace(GlobalValues.CHR164, string.Empty);
            LExpVal = LExpVal.Replace("\"", string.Empty);
            RExpVal = RExpVal.Replace(GlobalValues.CHR164, string.Empty);
            RExpVal = RExpVal.Replace("\"", string.Empty);

            int thewordcompare = 0;

            switch (RlnOpr)
            {
                case "=":
                    if (LExpVal == RExpVal) thewordcompare = -1;
                    break;
                case "<>":
                    if (LExpVal != RExpVal) thewordcompare = -1;
                    break;
                case "<":
                    // CompareTo on strings uses the current culture's ordering, not ordinal order.
                    if (LExpVal.CompareTo(RExpVal) < 0) thewordcompare = -1;
                    break;
                case ">":
                    // > does not compare order. It gives true whenever the two sides differ,
                    // including when one side is zero or empty.
                    if (RExpVal == "0" && LExpVal != "0")
                    {
                        if (LExpVal.Length > 0) thewordcompare = -1;
                    }
                    else if (LExpVal == "0" && RExpVal != "0")
                    {
                        if (RExpVal.Length > 0) thewordcompare = -1;
                    }
                    else if (LExpVal != RExpVal) thewordcompare = -1;
                    break;
                default:
                    break;
            }

            // The result follows the BASIC convention: "-1" is true and "0" is false.
            return (thewordcompare == -1) ? "-1" : "0";
        }

        /// <summary>
        /// Isolates the valid operator in a complex expression passed to it
        /// </summary>
        public static int Rpt_Vld_Opr(string ClcExp, int LstVld)
        {
            int NxtVld = 0;

            NxtVld = MBString.Str_Ins_Tbl(LstVld, ClcExp, "=<>+-*/");

            if (NxtVld != -1)
            {
                // Quote characters are counted up to and including the operator. An odd total of
                // CHR164 and CHR163 means the operator is inside quoted text, so it is skipped.
                while ((MBString.Str_Ins_Cnt(ClcExp.Substring(0, Math.Min(ClcExp.Length, NxtVld + 1)), GlobalValues.CHR164)
                    + MBString.Str_Ins_Cnt(ClcExp.Substring(0, Math.Min(ClcExp.Length, NxtVld + 1)), GlobalValues.CHR163)) % 2 == 1)
                {
                    NxtVld = MBString.Str_Ins_Tbl(NxtVld + 1, ClcExp, "=<>+-*/");
                }
            }
            return (NxtVld);
        }

        /// <summary>
        /// This method is used to create a new report page (reports only - NOT LABELS/FORMS) 
        /// </summary>
        /// <param name="temp">The temp variable that contains the generated text</param>
        /// <param name="replace">True/False; determines if temp is also replaced or not</param>
        public static void Rpt_Rvw_Pge(NorveTor.SQL.Connection connection, ref string temp, bool replace, int displayPage, int printedPage)
        {
            Rpt_Rvw_Pge(connection, ref temp, replace, displayPage, printedPage, false);
        }

        /// <summary>
        /// This method is used to create a new report page (reports only - NOT LABELS/FORMS) 
        /// </summary>
        /// <param name="temp">The temp variable that contains the generated text</param>
        /// <param name="replace">True/False; determines if temp is also replaced or not</param>
        /// <param name="displayPage">This is the index for the section of the report to output (one section per page in Gantt charts Tasks tab)</param>
        /// <param name="printedPage">This is the page number to output to the metafile (always starts at 1 - no matter how many gantt charts tasks pages are in the report)</param>
        public static void Rpt_Rvw_Pge(NorveTor.SQL.Connection connection, ref string temp, bool replace, int displayPage, int printedPage, bool isGanttChart)
        {
            string tmpDetailText = string.Empty;
            string tmpHeaderText = string.Empty;
            int tmpStrWidth = 0;
            float tmpMaxWidth = 0;
            string tmpFormat = string.Empty;
            bool addedRows = false;
            // Oreports array used for storing information for the metafile to be printed
            ReportRows pageText = new ReportRows();
            // Add the page indicator to the array first
            pageText.Add("-*Page*-");
            // Add the pageNumber (printed page number not the section of report used for output)
            pageText.Add(printedPage.ToString());
            foreach (PageObject page in Globals.ObjDta)
            {
                // which page of report to write this item to.
                if (page.Row == displayPage)
                {
                    switch (page.Type)
                    {
                        case PageObject.eElementType.Box:
                            // add the type of object to the pageObject array
                            pageText.Add("-*Box*-");
                            pageText.Add(GetPropertyString(page.DashStyle, page.LineWidth, page.Left, page.Width, page.Top, page.Height, page.RuleSpace, page.ForeColor, page.BackColor));
                            break;
                        case PageObject.eElementType.Detail:
                            // add the type of object to the pageObject array
                            if (isGanttChart || GlobalValues.IsExcelOutput)
                            {
                                // Excel format needs to know if this is graph data
                                pageText.Add("~*Detail*~");
                            }
                            else
                            {
                                pageText.Add("-*Text*-");
                            }
                            pageText.Add(page.Font.Name);
                            pageText.Add(GetPropertyString(page.Font.Size, page.ForeColor, page.BackColor,
                                page.IsItalic, page.IsBold, page.IsUnderline, page.Top, page.Left, page.Width, page.Height, page.Alignment));
                            LogoPath.DetailTop = page.Top;
                            //Add the contents of the detail line to a list item 
                            tmpDetailText = temp;
                            while (tmpDetailText.Length > 0)
                            {
                                // Blank lines in the detail text are dropped rather than added as
                                // empty rows.
                                tmpHeaderText = MBString.Str_Nxt_Str(1, ref tmpDetailText, GlobalValues.CrtLnf);
                                if (tmpHeaderText.Length > 0)
                                {
                                    pageText.Add(tmpHeaderText);
                                }
                            }

                            if (isGanttChart || GlobalValues.IsExcelOutput)
                            {
                                // Excel format needs to know if this is graph data
                                pageText.Add("~*Detail*~");
                            }
                            else
                            {
                                pageText.Add("-*Text*-");
                            }
                            break;
                        case PageObject.eElementType.Line:
                            // add the type of object to the pageObject array
                            pageText.Add("-*Line*-");
                            pageText.Add(GetPropertyString(page.DashStyle, page.LineWidth, page.Left, page.Width, page.Top, page.Height, page.ForeColor));
                            break;
                        case PageObject.eElementType.Picture:
                            pageText.Add("-*Picture*-");

                            // A report pointing at the standard logo file is redirected to the
                            // company table's lgofle file in the company data folder, when that
                            // file exists.
                            if (page.Path.EndsWith(@"Report Forms\logo.bmp"))
                            {
                                using (var command = connection.CreateCommand())
                                using (var reader = command.ExecuteQuery("SELECT [lgofle] FROM [cmpany]"))
                                {
                                    if (reader.Read())
                                    {
                                        var logoFilename = reader.GetString(0).Trim();
                                        if (!string.IsNullOrEmpty(logoFilename))
                                        {
                                            var logoFilepath = System.IO.Path.Combine(PathHelper.CompanyDataFolderUNC, logoFilename);
                                            if (System.IO.File.Exists(logoFilepath))
                                            {
                                                page.Path = logoFilepath;
                                            }
                                            else
                                            {
                                                // The missing company logo path is recorded before
                                                // the report's own path is checked, so the report
                                                // path is used only when nothing was recorded.
                                                LogoPath.OrigLogoPath = logoFilepath;
                                                LogoPath.Type = LogoType.CouldNotFindAtPathDefinedInCompanyTable;
                                            }
                                        }
                                    }
                                }

                                // If the report has a <Logo> file and the company logo file does not exist,
                                // default to the place that the report wants it.
                                if (string.IsNullOrEmpty(LogoPath.OrigLogoPath) && !System.IO.File.Exists(page.Path))
                                {
                                    LogoPath.OrigLogoPath = page.Path;
                                    LogoPath.Type = LogoType.CouldNotFindAtPathInReportFileQualifierLogo;
                                }
                            }
                            else
                            {
                                // If the report is _not_ referring to the company's logo and the given path doesn't exist,
                                // default to the place that the report wants it.
                                if ((page.Top < LogoPath.DetailTop) && !System.IO.File.Exists(page.Path))
                                {
                                    LogoPath.OrigLogoPath = page.Path;
                                    LogoPath.Type = LogoType.CouldNotFindSetByReportForm;
                                }
                            }

                            pageText.Add(page.Path);
                            pageText.Add(GetPropertyString(page.Top, page.Left, page.Width, page.Height));
                            break;
                        case PageObject.eElementType.Text:
                            // strings need to be pre-processed before being added to the page
                            if (replace)
                            {
                                List<string> noteFields = new List<string>();
                                tmpDetailText = Rpt_Evl_Str(connection, Globals.GlbFld, page.Text, Globals.GlbDta, ref Globals.FrmClc, ref noteFields);
                                addedRows = false;
                                if (tmpDetailText != null && tmpDetailText.Length > 0)
                                {
                                    // A "|" in the evaluated text means a line break.
                                    tmpDetailText = tmpDetailText.Replace("|", GlobalValues.CrtLnf);

                                    if (page.Format != null && page.Format.Length > 0)
                                    {
                                        // Formats store commas as "|", and they are restored here
                                        // before formatting.
                                        string currentFormat = page.Format.Replace("|", ",");
                                        tmpDetailText = FormatLineText(tmpDetailText, currentFormat);
                                    }

                                    // handle .nte (Notes) file crashing in certain sizes of the forms
                                    if (((page.Text.IndexOf(".nte") == 6) || (page.Text.EndsWith("nte"))))
                                    {
                                        tmpStrWidth = MBString.GetTextWidth(tmpDetailText, page.Font);
                                        using (var printDocument = ZalriRix.PrintingUtilities.PrinterSetup.GetDocument())
                                        {
                                            tmpMaxWidth = printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Width - page.Left - 48f;
                                            if (tmpStrWidth > tmpMaxWidth)
                                            {
                                                tmpDetailText = MBString.Str_Wrd_Wrp(tmpDetailText, (int)tmpMaxWidth, page.Font);
                                            }
                                        }
                                    }

                                    // Excel output gets one header for the first line, one row per
                                    // further line, and a single closing marker. addedRows stops
                                    // the normal block below from adding the text again.
                                    if (GlobalValues.IsExcelOutput && tmpDetailText.IndexOf("\r\n") > -1)
                                    {
                                        // excel will not output carriage returns - so print a deatil line for each
                                        int count = 0;
                                        addedRows = true;
                                        string tmpLine = string.Empty;
                                        while (tmpDetailText.Length > 0)
                                        {
                                            tmpLine = MBString.Str_Nxt_Str(1, ref tmpDetailText, "\r\n");
                                            if (count == 0)
                                            {
                                                pageText.Add("-*Text*-");
                                                pageText.Add(page.Font.Name);
                                                pageText.Add(GetPropertyString(page.Font.Size, page.ForeColor, page.BackColor,
                                                    page.Font.Italic, page.Font.Bold, page.Font.Underline, page.Top + (count * page.Height), page.Left, page.Width, page.Height, page.Alignment));
                                                pageText.Add(tmpLine);
                                            }
                                            else
                                            {
                                                pageText.Add(tmpLine);
                                            }
                                            count++;
                                        }
                                        pageText.Add("-*Text*-");
                                    }
                                }
                            }
                            else
                            {
                                tmpDetailText = page.Text;
                            }

                            // verify that we still have text left to add - could have been modified above
                            if (!addedRows && tmpDetailText.Length > 0)
                            {
                                // add the type of object to the pageObject array
                                pageText.Add("-*Text*-");
                                pageText.Add(page.Font.Name);
                                pageText.Add(GetPropertyString(page.Font.Size, page.ForeColor, page.BackColor,
                                    page.Font.Italic, page.Font.Bold, page.Font.Underline, page.Top, page.Left, page.Width, page.Height, page.Alignment));
                                pageText.Add(tmpDetailText);
                                pageText.Add("-*Text*-");
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // Add the pageText to the metafile
            _reportPages.AddPage(pageText, _reportVersion);

            // Empty the temp variable
            temp = string.Empty;
        }

        /// <summary>
        /// Get the string that represents the top, left, width and height of an object that will
        /// be added to the Oreports array
        /// </summary>
        /// <param name="top">top position of object</param>
        /// <param name="left">left position of object</param>
        /// <param name="width">width of the object</param>
        /// <param name="height">height of the object</param>
        public static string GetPropertyString(int top, int left, int width, int height)
        {
            StringBuilder sb = new StringBuilder();
            // Fields are joined by tabs in a fixed order, and readers split them by position, so
            // the order must not change.
            sb.Append(top.ToString() + "\t");
            sb.Append(left.ToString() + "\t");
            sb.Append(width.ToString() + "\t");
            sb.Append(height.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Get the string that represents the top, left, width and height & color properties of an object 
        /// that will be added to the Oreports array
        /// </summary>
        /// <param name="top">top position of object</param>
        /// <param name="left">left position of object</param>
        /// <param name="width">width of the object</param>
        /// <param name="height">height of the object</param>
        /// <param name="color">the color of the object</param>
        public static string GetPropertyString(System.Drawing.Drawing2D.DashStyle dashStyle, int lineWidth, int left, int width, int top, int height, Color color)
        {
            ColorConverter converter = new ColorConverter();
            StringBuilder sb = new StringBuilder();
            sb.Append(dashStyle.ToString() + "\t");
            sb.Append(lineWidth.ToString() + "\t");
            sb.Append(left.ToString() + "\t");
            sb.Append(width.ToString() + "\t");
            sb.Append(top.ToString() + "\t");
            sb.Append(height.ToString() + "\t");
            // ColorConverter writes known colors by name and other colors as their numeric
            // components.
            sb.Append(converter.ConvertToString(color));
            return sb.ToString();
        }

        /// <summary>
        /// Get the string that represents the pageObject properties
        /// that will be added to the pageObject array
        /// </summary>
        /// <param name="fontSize">size of the font, if any</param>
        /// <param name="foreColor">foreground color</param>
        /// <param name="backColor">background color</param>
        /// <param name="isItalic">italic is on</param>
        /// <param name="isBold">bold is on</param>
        /// <param name="isUnderline">underline is on</param>
        /// <param name="top">top position of object</param>
        /// <param name="left">left position of object</param>
        /// <param name="width">width of the object</param>
        /// <param name="height">height of the object</param>
        public static string GetPropertyString(float fontSize, Color foreColor, Color backColor, bool isItalic, bool isBold, bool isUnderline,
            int top, int left, int width, int height, PageObject.eAlignment alignment)
        {
            ColorConverter converter = new ColorConverter();
            StringBuilder sb = new StringBuilder();
            sb.Append(fontSize.ToString() + "\t");
            sb.Append(converter.ConvertToString(foreColor) + "\t");
            sb.Append(converter.ConvertToString(backColor) + "\t");
            sb.Append(isItalic.ToString() + "\t");
            sb.Append(isBold.ToString() + "\t");
            sb.Append(isUnderline.ToString() + "\t");
            sb.Append(top.ToString() + "\t");
            sb.Append(left.ToString() + "\t");
            sb.Append(width.ToString() + "\t");
            sb.Append(height.ToString() + "\t");
            sb.Append(alignment.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Get the string that represents the pageObject properties
        /// that will be added to the pageObject array
        /// </summary>
        /// <param name="left">left position of object</param>
        /// <param name="width">width of the object</param>
        /// <param name="top">top position of object</param>
        /// <param name="height">height of the object</param>
        /// <param name="lineSpace">the amount of space between two lines</param>
        /// <param name="foreColor">foreground color</param>
        /// <param name="backColor">background color</param>
        public static string GetPropertyString(System.Drawing.Drawing2D.DashStyle dashStyle, float lineWidth, int left, int width, int top, int height,
            int lineSpace, Color foreColor, Color backColor)
        {
            ColorConverter converter = new ColorConverter();
            StringBuilder sb = new StringBuilder();
            sb.Append(dashStyle.ToString() + "\t");
            sb.Append(lineWidth.ToString() + "\t");
            sb.Append(left.ToString() + "\t");
            sb.Append(width.ToString() + "\t");
            sb.Append(top.ToString() + "\t");
            sb.Append(height.ToString() + "\t");
            sb.Append(lineSpace.ToString() + "\t");
            sb.Append(converter.ConvertToString(foreColor) + "\t");
            sb.Append(converter.ConvertToString(backColor));
            return sb.ToString();
        }

        /// <summary>
        /// This is true only when both the text and the format are non-null and non-empty.
        /// </summary>
        private static bool IsOKtoFormat(string lineText, string format)
        {
            if ((lineText != null) && (format != null))
            {
                if (format.Length > 0 && (lineText.Length > 0))
                {
                    return true;
                }
            }

            return false;
        }

        private static string FormatLineText(string lineText, string format)
        {
            // when the first character is a hash and it's a number, format it as one.
            if ((format.IndexOf("#")) > -1)
            {
                decimal numericText = 0;
                if (decimal.TryParse(lineText, out numericText))
                {
                    return (FormatAsNumber(lineText, format));
                }
                return lineText;
            }
            // these are the forms where the value looks like a date but isn't.. so check if it is a date first
            else if ((MBDate.MbIsDate(lineText)))
            {
                return (FormatAsDate(lineText, format));
            }
            return lineText;
        }

        private static string FormatAsNumber(string lineText, string format)
        {
            decimal numericText = 0;
            // The format is a .NET custom numeric format applied to the parsed decimal.
            decimal.TryParse(lineText, out numericText);
            return (numericText.ToString(format));
        }

        private static string FormatAsDate(string lineText, string format)
        {
            format = FixedCanadianDateFormat(format);

            DateTime dateTime = MBDate.Parse(lineText);

            // Normalize the month/minute format
            format = format.Replace("m", "M");

            return (dateTime.ToString(format));
        }

        //V8.10 fixed a problem with certain reports printing dates in Canada 
        //having incorrect format (instead of dd/mm/yy, mm/dd/yy)
        private static string FixedCanadianDateFormat(string format)
        {
            string fixedFormat = format;
            // Day and month are swapped only for the Canadian edition when output is set to
            // MM/dd/yyyy.
            if (GlobalValues.IsCanadaVersion && MBDate.OutputFormat == "MM/dd/yyyy" && fixedFormat.Contains("dd"))
            {
                // The shorter patterns also match the longer ones. For example, "dd/mm/yyyy" is
                // already rewritten to "mm/dd/yyyy" on this line, and the later replacements give
                // the same result.
                fixedFormat = fixedFormat.Replace("dd/mm/yy", "mm/dd/yy");
                fixedFormat = fixedFormat.Replace("dd/mm/yyyy", "mm/dd/yyyy");
                fixedFormat = fixedFormat.Replace("dd mmm, yy", "mmm dd, yy");
                fixedFormat = fixedFormat.Replace("dd mmm, yyyy", "mmm dd, yyyy");
                fixedFormat = fixedFormat.Replace("dd mmmm, yyyy", "mmmm dd, yyyy");
                fixedFormat = fixedFormat.Replace("ddd, dd mmmm, yyyy", "ddd, mmmm dd, yyyy");
                fixedFormat = fixedFormat.Replace("dddd, dd mmmm, yyyy", "dddd, mmmm dd, yyyy");
                fixedFormat = fixedFormat.Replace("dd-mm-yyyy", "mm-dd-yyyy");
            }
            return fixedFormat;
        }
    }
}
