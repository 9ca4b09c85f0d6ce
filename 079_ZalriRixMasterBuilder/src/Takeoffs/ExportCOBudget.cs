/*
 * Builds tab-separated budget text for one job and bid item, optionally narrowed to one phase.
 * GetGridData runs the steps in order: BuildQuery makes the SQL, GetLines reads each returned row
 * into a 1-based ExportLineItems array, CombineLikeParts folds rows into the astrLineData grid,
 * and ConvertToString writes each grid row as one output line. Name lookups in ConvertToString
 * share a single connection. The enumBudget positions index both the parsed rows and the grid
 * columns, and index 0 of the line array and of the grid is left unused.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using System.Text;

namespace ZalriRix.MasterBuilder.Takeoffs
{
	using Constants = Microsoft.VisualBasic.Constants;

    internal class ExportCOBudget
    {
        /// <summary>
        /// blnIncludeNotes decides two things: whether notes are read, and whether differing notes
        /// keep otherwise equal rows apart.
        /// </summary>
        public string GetGridData(string strJobNumber, string strListText, bool blnByPhase, bool blnIncludeNotes)
        {
            ExportLineItems[] objLines = null;
            // server side is called to get the info
            string[,] astrLineData = null;
            // GetLines reads each row by enumBudget positions 1 to 8, which follow the same order
            // as these fields, so the list and the enum must change together.
            string strFields = "cstcde,csttyp,prmvnd,extqty,extttl,slstax,ovhmrk,expnte";
            string strQuery;

            strQuery = BuildQuery(strJobNumber, strListText, strFields, blnByPhase);
            //get all the line items
            GetLines(strQuery, strFields, ref objLines, blnIncludeNotes);

            //Merge all material lines by cost code and vendor
            CombineLikeParts(objLines, ref astrLineData, blnIncludeNotes);

            // When the query yields no rows, astrLineData is still null here and the result is an
            // empty string.
            return ConvertToString(astrLineData);
        }

        /// <summary>
        /// These are column positions shared by the parsed rows and the astrLineData grid;
        /// numbering starts at 1, so position 0 is never read or written.
        /// </summary>
        private enum enumBudget
        {
            eLine_CostCode = 1,
            eLine_CostType,
            eLine_Vendor,
            eLine_Quantity,
            eLine_Total,
            eLine_SalesTax,
            eline_OverheadRate,
            eLine_Notes
        }

        /// <summary>
        /// Returns a SELECT on tkflin for the numeric job number and the bid item taken from
        /// strListText, limited to asmnum = 0 and, when blnByPhase is set, to one phase.
        /// </summary>
        private string BuildQuery(string strJobNumber, string strListText, string strFields, bool blnByPhase)
        {
            string strPhase = string.Empty;
            string strPhaseFilter = "";
            string strBidItem;
            string strJob = MBString.Str_Num_Val(strJobNumber).ToString();

            // The bid item is the numeric value of the ' - ' piece Str_Nxt_Str takes from
            // strListText; strListText is passed by ref, so the phase parsing below works on
            // whatever text that call leaves.
            strBidItem = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strListText, " - ")).ToString();
            // With no tab in the text, IndexOf returns -1 and Substring(0) keeps the whole
            // remaining text.
            if (blnByPhase)
            {
                //Parse out bid item number.
                strListText = strListText.Substring(strListText.IndexOf("\t") + 1);
                strPhase = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strListText, " - ")).ToString();
                strPhaseFilter = " and phsnum = " + strPhase;
            }

            // Sorting by cost type, cost code and vendor puts mergeable rows next to each other;
            // CombineLikeParts without notes compares each row only with the one before it, so
            // this order decides the grouping.
            return "Select " + strFields + " From tkflin Where recnum = " + strJob + " And itmnum = " + strBidItem + strPhaseFilter + " and asmnum = 0 order by tkflin.csttyp,tkflin.cstcde,tkflin.prmvnd";

        }

        /// <summary>
        /// Adds one ExportLineItems per returned row, growing the array by one each time; objLines
        /// stays null when nothing is returned.
        /// </summary>
        private void GetLines(string strQuery, string strFields, ref ExportLineItems[] objLines, bool blnIncludeNotes)
        {
            string[] strData  = new string[9];
            for (int iLp = 0; iLp < strData.Length; iLp++)
            {
                strData[iLp] = string.Empty;
            }
            string[] strFieldsLook = new string[2];
            for (int iLp = 0; iLp < strFieldsLook.Length; iLp++)
            {
                strFieldsLook[iLp] = string.Empty;
            }
            int lngLine;

            /* Gets all the line items from the bid items part detail and puts it into the sheet.*/

            lngLine = 0;

            RowData myRows = DatabaseConnection.singleton.Database.ReadData(strQuery);

            System.Collections.Generic.List<string> columns = myRows.GetFieldData();

            foreach (string row in columns)
            {
                strData = MBString.ConvertToStringArray(row);
                // lngLine is raised before use, so slot 0 stays null and rows sit at 1..n;
                // CombineLikeParts loops from 1 on that layout.
                lngLine++;
                System.Array.Resize(ref objLines, lngLine + 1);
                objLines[lngLine] = new ExportLineItems();
                //Parse the values
                objLines[lngLine].strCostCode = strData[(int) enumBudget.eLine_CostCode];
                objLines[lngLine].strCostType = strData[(int) enumBudget.eLine_CostType];
                objLines[lngLine].strVendor = strData[(int) enumBudget.eLine_Vendor];
                objLines[lngLine].strQuantity = strData[(int) enumBudget.eLine_Quantity];
                objLines[lngLine].strTotal = strData[(int) enumBudget.eLine_Total];
                objLines[lngLine].strSalesTax = strData[(int) enumBudget.eLine_SalesTax];
                objLines[lngLine].strOverhead = strData[(int) enumBudget.eline_OverheadRate];
                // Without notes strNotes keeps its default, and the grid's notes column stays an
                // empty string.
                if (blnIncludeNotes)
                {
                    objLines[lngLine].strNotes = strData[(int) enumBudget.eLine_Notes];
                }
            
            }
        }

        /* Description: Merge all the line item's quantities and prices that belong to the same cost code and vendor. */
        private void CombineLikeParts(ExportLineItems[] objLines, ref string[,] astrLineData, bool blnIncludeNotes)
        {
            /*Combines all like parts*/
            string strCostType;
            string strCostCode;
            string strVendor;
            int lngObjRef;
            int lngLineRef;
            int lngMatch;

            // With no rows read, astrLineData stays null and ConvertToString returns an empty
            // string.
            if (objLines == null)
            {
                return;
            }

            // These hold the keys of the last row that opened a new grid row; starting empty means
            // the first row normally opens grid row 1.
            strCostType = string.Empty;
            strCostCode = string.Empty;
            strVendor = string.Empty;

            /*find how many hits we have*/
            lngMatch = 0;

            /*set up the arrays*/
            astrLineData = new string[objLines.GetUpperBound(0) + 1, 9];

            /*Fill date array*/
            for (int iOuter = 0; iOuter < objLines.GetUpperBound(0) + 1; iOuter++)
                for (int iInner = 0; iInner < 9; iInner++)
                {
                    // Every cell starts as an empty string, so unused trailing rows and, without
                    // notes, the notes column hold empty text rather than null.
                    astrLineData[iOuter, iInner] = string.Empty;
                }

            /* Counter for the astrData array, used to put adjacent lines*/
            lngLineRef = 0;

            /*go through all of the entries*/
            for (lngObjRef = 1; lngObjRef <= objLines.GetUpperBound(0); lngObjRef++)
            {
                //Check type matches
                //add labor to labor and overhead to overhead to qty budget
                if (strCostCode == objLines[lngObjRef].strCostCode)
                {
                    if (strCostType == objLines[lngObjRef].strCostType)
                    {
                        // This test reduces to: vendors must match only when the cost type is "4";
                        // for other types, rows with the same code and type but different vendors
                        // are merged.
                        if (strVendor == objLines[lngObjRef].strVendor || (strVendor != objLines[lngObjRef].strVendor && objLines[lngObjRef].strCostType != "4"))
                        {
                            if (blnIncludeNotes)
                            {
                                // With notes, a row merges into an earlier grid row only when its
                                // key and trimmed, case-insensitive note match; otherwise it opens
                                // a new grid row, so one code and type can yield several rows with
                                // different notes.
                                lngMatch = LookForNoteMatch(astrLineData, strCostType, strCostCode, strVendor, objLines[lngObjRef].strNotes, lngLineRef);
                                if (lngMatch > 0)
                                {
                                    MergeLines(objLines, astrLineData, lngObjRef, lngMatch);
                                    continue;
                                }
                                else
                                {
                                    /*add the line items*/
                                    lngLineRef++;
                                    CreateLineItem(objLines, astrLineData, lngObjRef, lngLineRef, blnIncludeNotes);
                                    continue;
                                }
                            }
                            else
                            {
                                // Without notes the row is added into the most recent grid row.
                                // For example, code 100, type 2, with rows of total 10, tax 1, qty
                                // 3 and total 20, tax 2, qty 4, becomes one row with total 33 and
                                // quantity 7.
                                MergeLines(objLines, astrLineData, lngObjRef, lngLineRef);
                                continue;
                            }
                        }
                    }
                }

                //add the line items
                lngLineRef++;
                // A row whose key differs from the previous one opens the next grid row.
                CreateLineItem(objLines, astrLineData, lngObjRef, lngLineRef, blnIncludeNotes);

                // save off the lngObject values
                strCostType = objLines[lngObjRef].strCostType;
                strCostCode = objLines[lngObjRef].strCostCode;
                strVendor = objLines[lngObjRef].strVendor;
            }

            // Clear the objLines
            if (objLines != null)
            {
                // The line objects are cleared once their values are in the grid; the caller's
                // array is the same object, so it is left holding nulls.
                System.Array.Clear(objLines, 0, objLines.Length);
            }
        }

        /* Description: Put line items together */
        private void MergeLines(ExportLineItems[] objLines, string[,] astrLineData, int lngObjectRef, int lngLineRef)
        {
            //Quantity is added if it is a material type
            astrLineData[lngLineRef, 5] = (MBString.Str_Num_Val(astrLineData[lngLineRef, 5]) + MBString.Str_Num_Val(objLines[lngObjectRef].strTotal) + MBString.Str_Num_Val(objLines[lngObjectRef].strSalesTax)).ToString();
            // The total accumulates total plus sales tax; quantity is summed only for cost type 2
            // and blanked for any other type, in line with ConvertToString, which prints quantity
            // only for type 2.
            if (MBString.Str_Num_Val(objLines[lngObjectRef].strCostType) == 2)
            {
                astrLineData[lngLineRef, 4] = (MBString.Str_Num_Val(astrLineData[lngLineRef, 4]) + MBString.Str_Num_Val(objLines[lngObjectRef].strQuantity)).ToString();
            }
            else
            {
                astrLineData[lngLineRef, 4] = "";
            }
        }

        /* Description: Look for a matching cost code and vendor */
        private int LookForNoteMatch(string[,] astrLineData, string strCostType, string strCostCode, string strVendor, string strNote, int lngLineItems)
        {
            // Returns the first grid row in 1..lngLineItems that matches, or 0 when none does; row
            // 0 never holds output, so 0 serves as not found.
            int lngMatch = 0;
            int iLp;

            for (iLp = 1; iLp <= lngLineItems; iLp++)
            {
                //Check type matches
                if (astrLineData[iLp, (int) enumBudget.eLine_CostCode] == strCostCode)
                {
                    if (astrLineData[iLp, (int) enumBudget.eLine_CostType] == strCostType)
                    {
                        // This uses the same vendor rule as CombineLikeParts: vendors must match
                        // only for cost type "4".
                        if (astrLineData[iLp, (int) enumBudget.eLine_Vendor] == strVendor || (astrLineData[iLp, (int) enumBudget.eLine_Vendor] != strVendor && astrLineData[iLp, (int) enumBudget.eLine_CostType] != "4"))
                        {
                            // Notes that differ only in letter case or surrounding spaces count as
                            // the same note.
                            if (astrLineData[iLp, (int) enumBudget.eLine_Notes].ToLower().Trim() == strNote.ToLower().Trim())
                            {
                                lngMatch = iLp;
                                break;
                            }
                        }
                    }
                }
            }

            return lngMatch;
        }

        /* Description: copy data from line items to a new astrLines line */
        private void CreateLineItem(ExportLineItems[] objLines, string[,] astrLineData, int lngObjectRef, int lngLineRef, bool blnIncludeNotes)
        {
            //Put the lines together
                astrLineData[lngLineRef, (int) enumBudget.eLine_CostCode] = objLines[lngObjectRef].strCostCode;
                astrLineData[lngLineRef, (int) enumBudget.eLine_CostType] = objLines[lngObjectRef].strCostType;
                astrLineData[lngLineRef, (int) enumBudget.eLine_Vendor] = objLines[lngObjectRef].strVendor;
                astrLineData[lngLineRef, (int) enumBudget.eLine_Quantity] = objLines[lngObjectRef].strQuantity;
                astrLineData[lngLineRef, (int) enumBudget.eLine_Total] = objLines[lngObjectRef].strTotal;
                astrLineData[lngLineRef, (int) enumBudget.eLine_SalesTax] = objLines[lngObjectRef].strSalesTax;
                astrLineData[lngLineRef, (int) enumBudget.eline_OverheadRate] = objLines[lngObjectRef].strOverhead;
                // The stored total includes sales tax, for example total 10 and tax 1 give 11;
                // MergeLines adds later rows' tax the same way, so the output total is
                // tax-inclusive.
                astrLineData[lngLineRef, (int) enumBudget.eLine_Total] = (MBString.Str_Num_Val(astrLineData[lngLineRef, (int) enumBudget.eLine_Total]) + MBString.Str_Num_Val(objLines[lngObjectRef].strSalesTax)).ToString();
                if (blnIncludeNotes)
                {
                    astrLineData[lngLineRef, (int) enumBudget.eLine_Notes] = objLines[lngObjectRef].strNotes;
                }
        }

        /// <summary>
        /// Writes one line per grid row, with fields separated by tabs and ending in a carriage
        /// return: type name, quantity, an empty column, total, overhead rate, vendor, five empty
        /// columns, code with name, type with name, an empty note column, then the notes.
        /// </summary>
        private string ConvertToString(string[,] astrLineData)
        {
            StringBuilder strValue = new StringBuilder();

            strValue.Append(string.Empty);
            if (astrLineData != null)
            {
                // One connection serves every name lookup and is disposed when the loop ends.
                using(NorveTor.SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                    for (int iOuter = 1; iOuter <= astrLineData.GetUpperBound(0); iOuter++)
                    {
                        //Export to cell
                        if ((MBString.Str_Num_Val(astrLineData[iOuter, (int) enumBudget.eLine_Quantity]) == 0) && (MBString.Str_Num_Val(astrLineData[iOuter, (int) enumBudget.eLine_Total]) == 0))
                        {
                            // Grid rows whose quantity and total both evaluate to zero produce no
                            // line.
                            continue;
                        }
                        //Store the cost type name
                        strValue.Append(MiddleMan.GetField(db, "csttyp", "typnme", astrLineData[iOuter, (int) enumBudget.eLine_CostType], "recnum") + Constants.vbTab);
                        // Quantity is formatted with Str_Fmt_Cur and printed only for cost type 2;
                        // other types get an empty column.
                        if (MBString.Str_Num_Val(astrLineData[iOuter, (int) enumBudget.eLine_CostType]) == 2)
                        {
                            strValue.Append(MBString.Str_Fmt_Cur(MBString.Str_Num_Val(astrLineData[iOuter, (int) enumBudget.eLine_Quantity])) + Constants.vbTab);
                        }
                        else
                        {
                            strValue.Append(Constants.vbTab);
                        }
                        strValue.Append(Constants.vbTab);
                        strValue.Append(MBString.Str_Fmt_Cur(MBString.Str_Num_Val(astrLineData[iOuter, (int) enumBudget.eLine_Total])) + Constants.vbTab);
                        // The overhead rate is written as read from the database, without numeric
                        // formatting.
                        strValue.Append(astrLineData[iOuter, (int) enumBudget.eline_OverheadRate] + Constants.vbTab);
                        //Store the vendor name as well
                        if (MBString.Str_Num_Val(astrLineData[iOuter, (int) enumBudget.eLine_Vendor]) > 0)
                        {
                            // A vendor number and name appear only when the vendor value is above
                            // zero and the cost type is 4; otherwise the column is empty.
                            if (MBString.Str_Num_Val(astrLineData[iOuter, (int) enumBudget.eLine_CostType]) == 4)
                            {
                                strValue.Append(astrLineData[iOuter, (int) enumBudget.eLine_Vendor] + " - " + MiddleMan.GetField(db, "actpay", "vndnme", astrLineData[iOuter, (int) enumBudget.eLine_Vendor], "recnum") + Constants.vbTab);
                            }
                            else
                            {
                                strValue.Append(Constants.vbTab);
                            }
                        }
                        else
                        {
                            strValue.Append(Constants.vbTab);
                        }
                        //Skip the unit cost columns - left for backwards compatibility.
                        strValue.Append(Constants.vbTab);
                        strValue.Append(Constants.vbTab);
                        strValue.Append(Constants.vbTab);
                        strValue.Append(Constants.vbTab);
                        strValue.Append(Constants.vbTab);

                        //Cost Code
                        strValue.Append(astrLineData[iOuter, (int) enumBudget.eLine_CostCode] + " - " + MiddleMan.GetField(db, "cstcde", "cdenme", astrLineData[iOuter, (int) enumBudget.eLine_CostCode], "recnum") + Constants.vbTab);
                        //Cost Type Again
                        strValue.Append(astrLineData[iOuter, (int) enumBudget.eLine_CostType] + " - " + MiddleMan.GetField(db, "csttyp", "typnme", astrLineData[iOuter, (int) enumBudget.eLine_CostType], "recnum") + Constants.vbTab);
                        //Cost Note
                        strValue.Append(Constants.vbTab);
                        //Cost Description
                        strValue.Append(astrLineData[iOuter, (int) enumBudget.eLine_Notes] + Constants.vbCr);
                    }
            }
            
            // The result is an empty string when astrLineData is null.
            return strValue.ToString();
        }
    }
}
