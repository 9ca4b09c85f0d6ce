/*
 * Saves grid rows as database records and reads distribution lists, all through the MiddleMan data
 * layer inside the caller's Transaction. The grid saves share one pattern. A comma-separated field
 * list is cut down to six-character field names stored from slot 1, fields whose property type is
 * "Y" are collected, and each grid row becomes a RecordDataInfo list that is added or updated.
 * SaveGrid and SaveTakeoffGrid reconcile the table with the grid: they delete stored rows whose
 * _idnum is not in the grid's id list, update rows that have an id, insert the remaining rows and
 * write the new ids back into the grid. The string-based variants only insert, and SaveGridForm
 * loads clipboard text into a grid before handing it to SaveGrid. Values placed into SQL text
 * either pass through NumericLiteral or have their single quotes doubled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        public const int MAXTBL = 31;

        /// <summary>
        /// Guards numbers that are concatenated into SQL text. The value must parse as an
        /// invariant-culture decimal, allowing surrounding whitespace, a leading sign and a decimal
        /// point, so " -12.5 " passes while "1,000", "1e3" and null throw ArgumentException. The
        /// original string, whitespace included, is returned rather than the parsed number.
        /// </summary>
        private static string NumericLiteral(string value)
        {
            decimal number;
            if (value == null || !decimal.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
            {
                throw new ArgumentException("Value is not numeric: " + value);
            }
            return value;
        }

        /// <summary>
        /// Returns the distinct values of strField from strTable for one entity id and entity type,
        /// as a tab-terminated string: rows "A", "B", "A" give "A\tB\t", and no rows give an empty
        /// string.
        /// </summary>
        public static string Dbs_Read_Distribution_List(Transaction transaction, string strTable, string strField,
            string strRecordID, string strType)
        {
            string strFld = string.Empty;
            System.Text.StringBuilder sbReturn = new System.Text.StringBuilder();
            string strFldList = string.Empty;
            string strBuf = string.Empty;
            // The record id must be numeric or NumericLiteral throws. The type is upper-cased, has
            // its quotes doubled and is followed by a space inside the literal, the same form used
            // for the _idref comparisons below.
            string strQry = "SELECT " + strField + " FROM " + strTable + " WHERE ent_id = " + NumericLiteral(strRecordID) +
                            " And enttyp = '" + strType.ToUpper().Replace("'", "''") + " ' ";

            string[] strTemp = new string[2];
            RowData rd = MiddleMan.ReadData(transaction, strQry);
            List<string> employees = rd.GetFieldData();
            foreach (string s in employees)
            {
                // Each row is turned into an array, and element 1 is read as the selected field's
                // value.
                strTemp = MBString.ConvertToStringArray(s);
                // Adding a leading tab to the buffer and tabs on both sides of the value means
                // only whole entries match, so "AB" already present does not hide "A".
                if (("\t" + sbReturn.ToString()).IndexOf("\t" + strTemp[1] + "\t") == -1)
                {
                    sbReturn.Append(strTemp[1] + "\t");
                }
            }

            return sbReturn.ToString();
        }

        /// <summary>
        /// Inserts every grid row up to GridManager.Fnd_Lst as a new child record of table, but
        /// only if "_idnum" appears in fields; otherwise nothing is saved.
        /// </summary>
        public static void SaveNewGrid(Transaction transaction, string table, MBGrid GridX, string fields, 
            Dictionary<string, string> parentFields)
        {
            string[] strData = null;
            int intCnt = 0;
            string strBuf = string.Empty;
            // Field names go in slots 1 upward because intCnt is incremented before use, so slot 0
            // stays empty and fields must list fewer entries than GridX.Cols.
            string[] strFlds = new string[GridX.Cols];
            for (int count = 0; count < strFlds.Length; count++)
            {
                strFlds[count] = string.Empty;
            }

            strBuf = fields;
            int intIdnum = 0;
            List<string> arrNum = new List<string>();
            MiddleMan.FldPrp FixData = new MiddleMan.FldPrp();
            while (strBuf.Length > 0)
            {
                intCnt++;
                string strField = string.Empty;
                // strBuf is passed by ref and shrinks with each token taken, which is what ends
                // the loop.
                strField = MBString.Str_Nxt_Str(1, ref strBuf, ",").Trim();
                // Only the last six characters are kept, so "tkflin.pstsbj" becomes "pstsbj";
                // names of six characters or fewer stay whole.
                strFlds[intCnt] = strField.Substring(Math.Max(0, strField.Length - 6));
                // The position of _idnum is remembered, and it is never looked up as a property,
                // so it can never be added to arrNum.
                if (strFlds[intCnt].ToLower() == "_idnum")
                {
                    intIdnum = intCnt;
                }
                else
                {
                    string strVar = table + "." + strFlds[intCnt];
                    MiddleMan.Dbs_Get_Prp(strVar, ref FixData);
                    // Fields whose property type is "Y" are gathered in arrNum, which goes to
                    // PopulateRecordDataInfoFromGridRow with each row.
                    if (FixData.FldTyp.ToUpper() == "Y")
                    {
                        arrNum.Add(strFlds[intCnt]);
                    }
                }
            }

            string strFieldList = MiddleMan.GetFieldList(table, true); 
            string linenumber = (table + ".linnum");
            // A line-number column is detected by finding "table.linnum" in the table's full field
            // list.
            bool isLinenumber = strFieldList.Contains(linenumber);
            
            for (int Lstx = 1; Lstx <= GridManager.Fnd_Lst(GridX); Lstx++)
            {
                strData = new string[GridX.Cols];
                GridManager.Grd_Gtl(GridX, Lstx, strData);
                // With intIdnum still 0 no row is added, even when the grid holds data.
                if (intIdnum > 0)
                {
                    List<RecordDataInfo> rdi = PopulateRecordDataInfoFromGridRow(parentFields, isLinenumber, Lstx, intIdnum, strFlds, strData, arrNum);
                    MiddleMan.AddNewChildRecord(transaction, table, rdi);
                }
            }
        }

        /// <summary>
        /// Inserts rows taken from text, with records ended by "\r" and columns by "\t", as child
        /// records of table; the running row count is passed as each row's line number.
        /// </summary>
        public static void SaveNewGridFromString(Transaction transaction, string table, string fields, 
            string gridData, Dictionary<string, string> parentFields)
        {
            string[] strData = null;
            int intCnt = 0;
            string strBuf = string.Empty;
            // The arrays get one slot more than the number of comma-split entries, so that slots 1
            // through N hold the fields and slot 0 stays empty.
            string[] strFlds = new string[MBString.Str_Ins_Cnt(fields, ",") + 2];
            for (int count = 0; count < strFlds.Length; count++)
            {
                strFlds[count] = string.Empty;
            }

            strBuf = fields;
            int intIdnum = 0;
            List<string> arrNum = new List<string>();
            MiddleMan.FldPrp FixData = new MiddleMan.FldPrp();
            while (strBuf.Length > 0)
            {
                intCnt++;
                string strField = string.Empty;
                strField = MBString.Str_Nxt_Str(1, ref strBuf, ",").Trim();
                strFlds[intCnt] = strField.Substring(Math.Max(0, strField.Length - 6));
                if (strFlds[intCnt].ToLower() == "_idnum")
                {
                    intIdnum = intCnt;
                }
                else
                {
                    string strVar = table + "." + strFlds[intCnt];
                    MiddleMan.Dbs_Get_Prp(strVar, ref FixData);
                    if (FixData.FldTyp.ToUpper() == "Y")
                    {
                        arrNum.Add(strFlds[intCnt]);
                    }
                }
            }

            string strFieldList = MiddleMan.GetFieldList(table, true);
            string linenumber = (table + ".linnum");
            bool isLinenumber = strFieldList.Contains(linenumber);

            int rowcount = 0;
            while (gridData.Length > 0)
            {
                rowcount++;
                // A fresh array is made for each row so no value is left over from the previous
                // record.
                strData = new string[MBString.Str_Ins_Cnt(fields, ",") + 2];
                string rec = MBString.Str_Nxt_Stx(ref gridData, "\r");
                int col = 0;
                while (rec.Length > 0)
                {
                    col++;
                    // Columns fill slots from 1 upward to line up with strFlds; a record with more
                    // columns than fields overruns the array.
                    strData[col] = MBString.Str_Nxt_Stx(ref rec, "\t");
                }
                // Slots after the last column present are set to empty rather than left null.
                while(col < strData.Length - 1)
                {
                    col++;
                    strData[col] = string.Empty;
                }
                List<RecordDataInfo> rdi = PopulateRecordDataInfoFromGridRow(parentFields, isLinenumber, rowcount, 
                    intIdnum, strFlds, strData, arrNum);
                MiddleMan.AddNewChildRecord(transaction, table, rdi);
            }
        }

        /// <summary>
        /// Inserts text rows into tkflin. Unlike the other parsers it does not skip _idnum, so
        /// every listed field has its property looked up, and strData is reused from row to row.
        /// </summary>
        public static void SaveNewTakeoffGridFromString(Transaction transaction, string fields,
            string gridData, Dictionary<string, string> parentFields)
        {
            string strTable = "tkflin";
            int intCnt = 0;
            string strBuf = string.Empty;
            string[] strFlds = new string[MBString.Str_Ins_Cnt(fields, ",") + 2];
            string[] strData = new string[strFlds.Length];
            for (int count = 0; count < strFlds.Length; count++)
            {
                strFlds[count] = string.Empty;
                strData[count] = string.Empty;
            }

            strBuf = fields;

            List<string> arrNum = new List<string>();
            MiddleMan.FldPrp FixData = new MiddleMan.FldPrp();
            while (strBuf.Length > 0)
            {
                intCnt++;
                string strField = string.Empty;
                strField = MBString.Str_Nxt_Str(1, ref strBuf, ",").Trim();
                strFlds[intCnt] = strField.Substring(Math.Max(0, strField.Length - 6));
                string strVar = strTable + "." + strFlds[intCnt];
                MiddleMan.Dbs_Get_Prp(strVar, ref FixData);
                if (FixData.FldTyp.ToUpper() == "Y")
                {
                    arrNum.Add(strFlds[intCnt]);
                }
            }

            int inc = 0;
            while (gridData.Length > 0)
            {
                inc++;
                
                // The leading tab makes the first token empty so that it fills slot 0, which moves
                // the row's values into slots 1 and up to match strFlds.
                string recString = "\t" + MBString.Str_Nxt_Stx(ref gridData, "\r");

                ParseFieldValues(recString, strData);
                
                // Line numbers are turned off here, and the id position passed is the array
                // length, one past the last field slot.
                List<RecordDataInfo> rdi = PopulateRecordDataInfoFromGridRow(parentFields, false, inc, strFlds.Count(),
                    strFlds, strData, arrNum);
                MiddleMan.AddNewChildRecord(transaction, strTable, rdi);
            }
        }

        /// <summary>
        /// Splits a tab-separated row into fieldValues from index 0, then clears the remaining
        /// slots. This is what stops a shorter row from keeping values left by a longer row that
        /// came before it. More tokens than slots overruns the array.
        /// </summary>
        private static void ParseFieldValues(string row, string[] fieldValues)
        {
            int idx = 0;
            while (row.Length > 0)
            {
                fieldValues[idx++] = MBString.Str_Nxt_Stx(ref row, "\t");
            }

            for (; idx < fieldValues.Length; idx++)
            {
                fieldValues[idx] = string.Empty;
            }
            
        }
        #region New Takeoff Grid Save
         /// <summary>
         /// Brings tkflin in line with the takeoff grid for the parent given by parentFields'
         /// _idref and recnum. Stored rows whose ids are not in gridIDs are deleted, grid rows 1 up
         /// to gridIDs.Count-1 are updated using gridIDs[row] as their id, and later rows are
         /// inserted with their new ids written to column 30.
         /// </summary>
         public static void SaveTakeoffGrid(Transaction transaction, ref Forms.Estimating.TakeoffGrid GridX, 
             List<string> gridIDs, Dictionary<string, string> parentFields)
         {
             string strTable = "tkflin";
             string strFlds = "0";
             // The _idnum column index is its position in the grid's Tag field list minus one.
             int idnum = MBString.Str_Ins_Col(GridX.Tag.ToString(), "_idnum", ",")-1;
             int inc = 1;
             int recnum = 0;
             List<string> idsToDelete = new List<string>();
             string refID = string.Empty;
             // A missing key leaves null here: a null refID becomes an empty string in the query,
             // but a null recnum makes NumericLiteral throw.
             parentFields.TryGetValue("_idref", out refID);
             string strRecNum = string.Empty;
             parentFields.TryGetValue("recnum", out strRecNum);

             string selectCmd = string.Format("Select _idnum from {0} where _idref = '{1} ' and recnum = {2}", 
                 strTable, (refID ?? string.Empty).Replace("'", "''"), NumericLiteral(strRecNum));
             
             string[] temp = new string[2];
             RowData rd = MiddleMan.ReadData(transaction, selectCmd);
             List<string> jobs = rd.GetFieldData();

             foreach (string s in jobs)
             {
                 temp = MBString.ConvertToStringArray(s);
                 // temp[1] holds the stored _idnum, and any id the grid no longer lists is queued
                 // for deletion.
                 if (!gridIDs.Contains(temp[1]))
                 {
                     idsToDelete.Add(temp[1]);
                 }
             }

             foreach (string item in idsToDelete)
             {
                 Dictionary<string, string> whereData = new Dictionary<string, string>();
                 whereData.Add("_idnum", item);
                 MiddleMan.DeleteRecord(transaction, "tkflin", whereData);
             }

             string grdTags = GridX.Tag;
             // The Construction Accounting edition saves one more field, pstsbj, by adding it to
             // the list of tags.
             if (GateKeeper.GetProductEdition() == ProductEdition.ConstructionAccounting)
             {
                 grdTags = grdTags + ",tkflin.pstsbj";
             }
             string[] grdField = grdTags.Split(',');
             // Every entry except the first has its first seven characters cut, which removes a
             // "tkflin." prefix; entry 0 is left as it is.
             for (int j = 1; j < grdField.Length; j++)
             {
                 grdField[j] = grdField[j].Substring(7);
             }
             
             string gridData = "0";
             string[] vntFlds = new string[GridX.Cols];

             // Row inc matches gridIDs[inc], so gridIDs[0] is never used. recnum, strFlds and
             // gridData are passed by ref, so FormatDataInfoFromTakeoffGridRow can carry values
             // from one row to the next.
             while (inc < gridIDs.Count)
             {
                 GridX.GetRow(inc, out vntFlds);
                 // Column 30 holds the row id in the takeoff grid, and it is filled from gridIDs
                 // before the row is formatted.
                 vntFlds[30] = gridIDs[inc];
                 List<RecordDataInfo> rdi = FormatDataInfoFromTakeoffGridRow(parentFields, ref recnum, grdField, vntFlds, 
                     ref strFlds, ref gridData);

                 MiddleMan.IsUpdatedRecord(transaction, strTable, rdi, vntFlds[idnum], "_idnum");

                 inc++;
             }
             

             // inc resumes where the update loop stopped. With 4 ids and 7 grid rows, rows 1 to 3
             // are updated and rows 4 to 6 are inserted.
             if (gridIDs.Count < GridX.Rows)
             {
                 for (; inc < GridX.Rows; inc++)
                 {
                     GridX.GetRow(inc, out vntFlds);
                     vntFlds[30] = string.Empty;
                     List<RecordDataInfo> rdi = FormatDataInfoFromTakeoffGridRow(parentFields, ref recnum, grdField, vntFlds, 
                         ref strFlds, ref gridData);
                     string idNum;
                     MiddleMan.AddNewChildRecord(transaction, strTable, rdi, out idNum);
                     // The id returned is written back to column 30 so that a later save sees this
                     // row as existing.
                     GridX.set_TextMatrix(inc, 30, idNum);
                 }
             }   
         }
        #endregion New Takeoff Grid Save

        /// <summary>
        /// Replaces every tkflin record for the parent's recnum with the grid's current rows. The
        /// delete filters on recnum alone, not on _idref, and each row from 1 up is then inserted
        /// with its new id written to column 30.
        /// </summary>
        public static void SaveTakeoffGridWithoutUsingGridIDs(Transaction transaction, ref Forms.Estimating.TakeoffGrid GridX,
            Dictionary<string, string> parentFields)
        {
            string strFlds = "0";
            int inc = 0;
            string strRecNum = string.Empty;
            parentFields.TryGetValue("recnum", out strRecNum);

            MiddleMan.DeleteRecords(transaction, "Select _idnum From tkflin Where recnum = " + NumericLiteral(strRecNum));

            string grdTags = GridX.Tag;
            if (GateKeeper.GetProductEdition() == ProductEdition.ConstructionAccounting)
            {
                grdTags = grdTags + ",tkflin.pstsbj";
            }

            string[] grdField = grdTags.Split(',');
            for (int j = 1; j < grdField.Length; j++)
            {
                grdField[j] = grdField[j].Substring(7);
            }

            string gridData = "0";
            string[] vntFlds = new string[GridX.Cols];

            for (int i = 1; i < GridX.Rows; i++)
            {
                GridX.GetRow(i, out vntFlds);
                vntFlds[30] = string.Empty;
                List<RecordDataInfo> rdi = FormatDataInfoFromTakeoffGridRow(parentFields, ref inc, grdField, vntFlds, 
                    ref strFlds, ref gridData);
                string idnum;
                MiddleMan.AddNewChildRecord(transaction, "tkflin", rdi, out idnum);
                GridX.set_TextMatrix(i, 30, idnum);
            }
        }
        
        /// <summary>
        /// Loads clipboard text into GridX and then saves it with SaveGrid using the grid's own
        /// Tag. Each record's first Cols-1 tab-separated values go into grid columns 1 to Cols-1,
        /// starting at grid row 1, so a record with fewer values throws.
        /// </summary>
        public static void SaveGridForm(Transaction transaction, string table, MBGrid GridX, string gridClip, 
            Dictionary<string, string> parentFields)
        {
            List<string> newLines = new List<string>();
            int lineCount = 1;
            int colCount = GridX.Cols - 2;
            try
            {
                string strFieldList = MiddleMan.GetFieldList(table, true);
                bool isLinenumber = strFieldList.Contains(table + ".linnum");
                while (gridClip.Length > 0)
                {
                    string rec = MBString.Str_Nxt_Stx(ref gridClip, "\r");
                    string[] arrTemp = rec.Split(char.Parse("\t"));
                    // When there are parent fields and the table has a linnum column, rows are
                    // placed in the order they arrive.
                    if (parentFields.Count > 0 & isLinenumber)
                    {
                        for (int iCount = 0; iCount <= colCount; iCount++)
                        {
                            GridX.set_TextMatrix(lineCount, iCount + 1, arrTemp[iCount]);
                        }
                        lineCount++;
                    }
                    else
                    {
                        // Otherwise, records with a value in their last copied column are placed
                        // first, and records with that column empty are held back. For example,
                        // records A(empty), B(x), C(y) end up in the order B, C, A.
                        if (!string.IsNullOrEmpty(arrTemp[colCount]))
                        {
                            for (int iCount = 0; iCount <= colCount; iCount++)
                            {
                                GridX.set_TextMatrix(lineCount, iCount + 1, arrTemp[iCount]);
                            }
                            lineCount++;
                        }
                        else
                        {
                            newLines.Add(rec);
                        }
                    }
                }
                foreach (string strLine in newLines)
                {
                    string[] arrTemp = strLine.Split(char.Parse("\t"));
                    for (int iCount = 0; iCount <= colCount; iCount++)
                    {
                        GridX.set_TextMatrix(lineCount, iCount + 1, arrTemp[iCount]);
                    }
                    lineCount++;
                }

                // An empty tag makes SaveGrid read the field list from GridX.Tag.
                SaveGrid(transaction, table, GridX, parentFields, string.Empty);
            }
            catch (Exception x)
            {
                // The exception is logged and then rethrown to the caller.
                Sage.Diagnostics.Log.Exception(x, "", "");
                throw x;
            }
        }
        /// <summary>
        /// Saves using the field list in GridX.Tag.
        /// </summary>
        public static void SaveGrid(Transaction transaction, string table, MBGrid GridX, Dictionary<string, string> parentFields)
        {
            SaveGrid(transaction, table, GridX, parentFields, string.Empty);
        }
        /// <summary>
        /// Brings table in line with GridX. Every stored _idnum matched by parentFields but missing
        /// from GridX.GetGUIDs() is deleted, rows that have an id are updated, and rows after them
        /// are inserted with their new ids written into the _idnum column. parentFields may be
        /// cleared and refilled here, and the caller sees the change.
        /// </summary>
        public static void SaveGrid(Transaction transaction, string table, MBGrid GridX, Dictionary<string, string> parentFields,
            string newGridTag)
        {
            string[] strData = null;
            int intCnt = 0;
            string strBuf = string.Empty;
            List<string> oldIds = new List<string>();
            string newID = string.Empty;
            List<string> gridIds = GridX.GetGUIDs();
            string[] strFlds = new string[GridX.Cols];
            for (int count = 0; count < strFlds.Length; count++)
            {
                strFlds[count] = string.Empty;
            }

            // A non-empty newGridTag takes the place of the grid's Tag as the list of fields.
            if (newGridTag.Length > 0)
            {
                strBuf = newGridTag;
            }
            else
            {
                strBuf = GridX.Tag.ToString();
            }

            int intIdnum = 0;
            List<string> arrNum = new List<string>();
            MiddleMan.FldPrp FixData = new MiddleMan.FldPrp();
            while (strBuf.Length > 0)
            {
                intCnt++;
                string strField = string.Empty;
                strField = MBString.Str_Nxt_Str(1, ref strBuf, ",").Trim();
                strFlds[intCnt] = strField.Substring(Math.Max(0, strField.Length - 6));
                if (strFlds[intCnt].ToLower() == "_idnum")
                {
                    intIdnum = intCnt;
                }
                else
                {
                    string strVar = table + "." + strFlds[intCnt];
                    MiddleMan.Dbs_Get_Prp(strVar, ref FixData);
                    if (FixData.FldTyp.ToUpper() == "Y")
                    {
                        arrNum.Add(strFlds[intCnt]);
                    }
                }
            }

            string strFieldList = MiddleMan.GetFieldList(table, true); 
            string linenumber = (table + ".linnum");
            bool isLinenumber = strFieldList.Contains(linenumber);
            
            // Only parent values that are not empty go into the filter; _idref is quoted and every
            // other value must be numeric. For example, {"_idref": "ab", "recnum": "12"} gives "
            // Where _idref = 'ab ' And recnum = 12".
            string whereCmd = " Where ";
            string AND = string.Empty;
            foreach (KeyValuePair<string, string> id in parentFields)
            {
                if (id.Value.Length > 0)
                {
                     if (id.Key.ToLower() == "_idref")
                    {
                        whereCmd = whereCmd + AND + id.Key + " = '" + id.Value.Replace("'", "''") + " '";
                    }
                    else
                    {
                        whereCmd = whereCmd + AND + id.Key + " = " + NumericLiteral(id.Value);
                    }
                    AND = " And ";
                }
            }
            // With no usable parent values there is no filter, so every record in the table that
            // the grid does not list is deleted.
            if (whereCmd == " Where ")
            {
                whereCmd = string.Empty;
            }

            string selectCmd = "Select _idnum from " + table + whereCmd;

            RowData rd = MiddleMan.ReadData(transaction, selectCmd);
            List<string> allIds = rd.GetFieldData();
      
            string[] temp = new string[2];
            foreach (string s in allIds)
            {
                temp = MBString.ConvertToStringArray(s);
                if (!gridIds.Contains(temp[1]))
                {
                    oldIds.Add(temp[1]);
                }
            }

            foreach (string item in oldIds)
            {
                Dictionary<string, string> whereData = new Dictionary<string, string>();
                whereData.Add("_idnum", item);
                MiddleMan.DeleteRecord(transaction, table, whereData);
            }


            string refField = string.Empty;
            string parField = string.Empty; ;
            string fieldToClear = string.Empty;
            // fieldToClear is the first parent key with everything up to and including its first
            // dot removed.
            if (parentFields.Count > 0)
            {
                fieldToClear = parentFields.First().Key.ToString();
                if(fieldToClear.Contains("."))
                {
                    fieldToClear = fieldToClear.Substring(fieldToClear.IndexOf(".") + 1);
                }
            }

            // For the tables listed, the first parent value becomes refField and parField names
            // the table it is looked up in; these tables need at least one parent field, or
            // First() throws.
            switch (table.ToLower())
            {
                case "benfit":
                    refField = parentFields.First().Value;
                    parField = "paygrp";
                    break;
                // For calnte, the parent fields become one pair whose key has its first seven
                // characters removed.
                case "calnte":
                    string strValue = parentFields.First().Value;
                    string field = parentFields.First().Key.Substring(7);
                    parentFields.Clear();
                    parentFields.Add(field, strValue);
                    break;
                case "emppay":
                case "emphre":
                case "emptrn":
                case "emplic":
                    refField = parentFields.First().Value;
                    parField = "employ";
                    break;
                case "eqpmln":
                    refField = parentFields.First().Value;
                    parField = "eqpmnt";
                    break;
                case "jobpgp":
                case "scdlen":
                    refField = parentFields.First().Value;
                    parField = "actrec";
                    break;
                case "srvloc":
                case "referl":
                case "srveqp":
                    refField = parentFields.First().Value;
                    parField = "reccln";
                    break;
                case "vndcrt":
                    refField = parentFields.First().Value;
                    parField = "actpay";
                    break;
                case "vndprc":
                case "invqty":
                    refField = parentFields.First().Value;
                    parField = "tkfprt";
                    break;
            }
            // This runs after the delete filter has been built, so the delete still used the
            // original parent fields. For example, emppay with {"emppay.employ": "105"} becomes
            // {"_idref": the _idnum that GetField finds in employ for 105 through recnum,
            // "employ": "105"}.
            if (refField.Length > 0 & parField.Length > 0 & fieldToClear.Length > 0)
            {
                parentFields.Clear();
                string parentID = MiddleMan.GetField(transaction, parField, "_idnum", refField, "recnum");
                parentFields.Add("_idref", parentID);
                parentFields.Add(fieldToClear, refField);
            }

            int intCount = 1;
            // Grid row n pairs with gridIds[n], so entry 0 is skipped; intCount carries on into
            // the insert loop as the line number.
            for (int Lstx = 1; Lstx < gridIds.Count; Lstx++)
            {           
                strData = new string[GridX.Cols];
                GridManager.Grd_Gtl(GridX, Lstx, strData);
                // The stored id takes the place of any value in the grid's _idnum column before
                // the row is formatted.
                strData[intIdnum] = gridIds[Lstx];

                // For vndrmt, each row finds its own parent from the number in column 1. A new
                // dictionary is assigned here, so the caller's parentFields is left untouched.
                if (table.ToLower() == "vndrmt")
                {
                    refField = MBString.Str_Num_Val(strData[1]).ToString();
                    parField = "actpay";
                    parentFields = new Dictionary<string, string>();                    
                    string parentID = MiddleMan.GetField(transaction, parField, "_idnum", refField, "recnum");
                    parentFields.Add("_idref", parentID);               
                }

                List<RecordDataInfo> rdi = PopulateRecordDataInfoFromGridRow(parentFields, isLinenumber, intCount, intIdnum,
                    strFlds, strData, arrNum);
                MiddleMan.IsUpdatedRecord(transaction, table, rdi, strData[intIdnum], "_idnum");

                intCount++;
            }

            int rowMax = GridManager.Fnd_Lst(GridX);
            // Inserts begin at the first row without an id. With 4 ids and Fnd_Lst 5, rows 1 to 3
            // are updated and rows 4 and 5 are inserted.
            if (gridIds.Count <= rowMax)
            {
                for (; intCount <= rowMax; intCount++)
                {
                    strData = new string[GridX.Cols];
                    GridManager.Grd_Gtl(GridX, intCount, strData);

                    if (table.ToLower() == "vndrmt")
                    {
                        refField = MBString.Str_Num_Val(strData[1]).ToString();
                        parField = "actpay";
                        parentFields = new Dictionary<string, string>();
                        string parentID = MiddleMan.GetField(transaction, parField, "_idnum", refField, "recnum");
                        parentFields.Add("_idref", parentID);
                    }

                    List<RecordDataInfo> rdi = PopulateRecordDataInfoFromGridRow(parentFields, isLinenumber, intCount, intIdnum,
                        strFlds, strData, arrNum);
                    
                    // With no parent fields the row is added as a parent record, and otherwise as
                    // a child.
                    if (parentFields.Count == 0)
                    {
                        MiddleMan.AddNewParentRecord(transaction, table, rdi, out newID);
                    }
                    else
                    {
                        MiddleMan.AddNewChildRecord(transaction, table, rdi, out newID);
                    }
                    // Writing newID into the grid makes the row count as existing the next time it
                    // is saved.
                    GridX.set_TextMatrix(intCount, intIdnum, newID);
                }
            }

        }                  
    }
}
