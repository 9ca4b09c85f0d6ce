/*
 * Runs SQL through mbAPIdbs and keeps every result row in memory as one tab-separated string, with
 * the field names as a comma-separated list. openSQL, openTable and readTableByObjRef each reset
 * the rows and call doDbsQry, which fetches row after row and adds each through addRow. Rows and
 * columns are numbered from 1 for callers: GetField(r, c) takes row r and picks column c from it.
 * The query path starts as the database path, and callers can point it at another library through
 * the path property.
 */
using System;
using ZalriRix.StringUtilities;
using ZalriRix.DB;

namespace ZalriRix.API
{

    internal class mbAPIResultset
    {

        private const string OBJECT_NAME = "Result Set";

        /// <summary>
        /// A 0-based store of row strings: row n is at index n - 1. It grows by ten slots whenever
        /// a new row does not fit.
        /// </summary>
        private string[] mvarResultRows = new string[10];
        private int mvarResultRowCount;
        /// <summary>
        /// Comma-separated field names of the last query, used by getFieldName and getFieldByName.
        /// </summary>
        private string mvarResultFieldNames = string.Empty;
        private int mvarResultFieldCount;
        /// <summary>
        /// The default query location; callers such as the rules engine replace it with the object
        /// library path.
        /// </summary>
        private string mStrPath = mbAPIGlobal.GetDBPath();

        static mbAPIResultset()
        {
            mbAPIGlobal mbAPIGbl = new mbAPIGlobal();
        }

        public string path
        {
            get
            {
                return mStrPath;
            }
            set
            {
                mStrPath = value;
            }
        }

        public int RowCount
        {
            get
            {
                return mvarResultRowCount;
            }
        }

        public int FieldCount
        {
            get
            {
                return mvarResultFieldCount;
            }
        }

        public int openSQL(string strSQL, bool skipJobSecurity)
        {
            string strFldList = "";
            String strRow = "";

            mvarResultRowCount = 0;
            mvarResultRows = new string[10];
            // An empty table name together with an empty field list makes doDbsQry take the field
            // names from the SQL text itself.
            mvarResultRowCount = doDbsQry(-1, strRow, strSQL, ref strFldList, skipJobSecurity);
            mvarResultFieldNames = strFldList;

            return mvarResultRowCount;
        }
        public int openSQL(string strSQL)
        {
            return openSQL(strSQL, false);
        }

        public int openTable(string strTableList)
        {
            bool bSkipSecurity = false;
            return openTable(strTableList, bSkipSecurity);
        }

        /// <summary>
        /// Selects every column from strTableList. The "*" field list makes doDbsQry count the
        /// fields from the table and then replace "*" with the table's real field names.
        /// </summary>
        public int openTable(string strTableList, bool skipJobSecurity)
        {
            string strFldList = "*";
            string strSQL = "Select " + strFldList + " From " + strTableList;

            mvarResultRowCount = 0;
            mvarResultRows = new string[10];
            mvarResultRowCount = doDbsQry(-1, strTableList, strSQL, ref strFldList, skipJobSecurity);
            mvarResultFieldNames = strFldList;

            return mvarResultRowCount;
        }

        /// <summary>
        /// An array whose upper bound is 0 returns 0 rows without running a query; otherwise the
        /// object-reference values are made into SQL by mbAPIGlobal.fmtObjRefSql and run without
        /// job security.
        /// </summary>
        public int readTableByObjRef(string strTable, string[] strVals)
        {
            int nRetval = 0;

            if (strVals.GetUpperBound(0) == 0)
            {
                return nRetval;
            }
            string strFldList = "*";
            string strexec = mbAPIGlobal.fmtObjRefSql(strTable, ref strVals, strFldList);

            mvarResultRows = new string[10];
            mvarResultRowCount = 0;
            bool bSkipSecurity = true;
            mvarResultRowCount = doDbsQry(-1, strTable, strexec, ref strFldList, bSkipSecurity);
            mvarResultFieldNames = strFldList;

            return mvarResultRowCount;
        }


        /// <summary>
        /// Adds one row after the last. For example, with ten slots, the 11th row fails the room
        /// check and the array grows to 20 before the row is stored at index 10. The return value
        /// is always false.
        /// </summary>
        public bool addRow(string strRow)
        {
            mvarResultRowCount = mvarResultRowCount + 1;
            if (!RowPresent(mvarResultRowCount))
            {
                // Grows the array by ten entries
                string[] resultRows = new string[mvarResultRows.GetUpperBound(0) + 11];
                if (mvarResultRows != null)
                    Array.Copy(mvarResultRows, resultRows, Math.Min(mvarResultRows.Length, resultRows.Length));
                mvarResultRows = resultRows;
            }

            mvarResultRows[mvarResultRowCount - 1] = strRow;
            return false;
        }

        // Returns whether the array has room for lngRowNumber.
        private bool RowPresent(int lngRowNumber)
        {
            bool rowMissing = false;

            rowMissing = true;

            if (mvarResultRows.GetUpperBound(0) < lngRowNumber - 1)
            {
                rowMissing = false;
            }
            return rowMissing;
        }

        public string getRow(int lngRowNumber)
        {
            // A row beyond the array returns "".
            if (RowPresent(lngRowNumber))
            {
                return mvarResultRows[lngRowNumber - 1];
            }
            //Else
            return "";
        }

        // Returns the strColNumber'th column of lngRowNumber row
        public string GetField(int lngRowNumber, int intColNumber)
        {
            string sGetFieldStr;
            string strRow = getRow(lngRowNumber);
            // The row is split on tabs, and column numbers start at 1, as the rules engine's
            // GetField(1, 1) for the first column shows.
            sGetFieldStr = MBString.Str_Nxt_Str(intColNumber, ref strRow, "\t");
            return sGetFieldStr;
        }

        /// <summary>
        /// Returns the name at position intColNumber in the comma-separated field list.
        /// </summary>
        public string getFieldName(int intColNumber)
        {
            string strFldList = mvarResultFieldNames;

            return MBString.Str_Nxt_Str(intColNumber, ref strFldList, ",");
        }

        /// <summary>
        /// Finds the 1-based position of strFieldName in the field list, ignoring case, and returns
        /// that column of the row; an unknown name gives "".
        /// </summary>
        public string getFieldByName(int lngRowNumber, string strFieldName)
        {
            String strField = string.Empty;
            string strFL = mvarResultFieldNames;
            string strtmp = "";

            strField = string.Empty;
            int i = 0;

            do
            {
                // strFL is passed by ref, and the loop relies on each call taking the next name
                // from it until it is empty.
                strtmp = MBString.Str_Nxt_Str(1, ref strFL, ",").ToUpper();
                i = i + 1;
                if (strtmp == strFieldName.ToUpper())
                {
                    return GetField(lngRowNumber, i);
                }
            } while (!(strtmp == strFieldName.ToUpper()) && !(strFL == ""));

            return strField;
        }

        private int doDbsQry(int bFmtNum, string strTableName, string strSQL, ref string strFldList)
        {
            bool bSkipSecurity = false;
            return doDbsQry(bFmtNum, strTableName, strSQL, ref strFldList, bSkipSecurity);

        }
        /// <summary>
        /// Runs strSQL and adds every row through addRow. It returns the number of rows fetched,
        /// which the open methods store as the row count.
        /// </summary>
        private int doDbsQry(int bFmtNum, string strTableName, string strSQL, ref string strFldList, bool skipJobSecurity)
        {
            int Qry = 0;
            int qryStatus = 0;
            string strFN = string.Empty;
            string strLng = string.Empty;
            string sRow = string.Empty;
            int FldCnt;
            int rowCnt = 0;
            string[] outdata;
            int[] outlen;
            string[] outtype;
            int dataSize = 0;
            string tmpfld;
            int i;

            // The field count sets the size of the fetch buffer. With "*" it comes from the table;
            // with "" the names come from the SQL; otherwise it is the number of commas plus one,
            // so "a,b,c" gives 3.
            switch (strFldList)
            {
                case "*":
                    tmpfld = strTableName;
                    FldCnt = mbAPIdbs.Dbs_Fld_Cnt(mStrPath, tmpfld);
                    break;
                case "":
                    strFldList = mbAPIdbs.Dbs_Bld_Flds(strSQL);
                    FldCnt = MBString.Str_Ins_Cnt(strFldList, ",") + 1;
                    break;
                default:
                    FldCnt = MBString.Str_Ins_Cnt(strFldList, ",") + 1;
                    break;
            }
            mvarResultFieldCount = FldCnt;
            // The buffer has FldCnt + 1 slots because the loop below reads slots 1 through FldCnt
            // and skips slot 0.
            outdata = new string[FldCnt + 1];
            outlen = new int[11];
            outtype = new string[11];
            // A nonzero status means a row is in outdata; Dbs_Nxt_Qry keeps fetching until it
            // returns 0.
            qryStatus = mbAPIdbs.Dbs_Opn_Qry(bFmtNum, mStrPath, strSQL, outdata, ref strFldList, ref Qry, ref outlen, ref outtype, ref dataSize, skipJobSecurity);

            while (qryStatus != 0)
            {
                rowCnt = rowCnt + 1;
                sRow = "";
                for (i = 1; i <= outdata.GetUpperBound(0); i++)
                {
                    // Replace carriage return / line feed pairs
                    if (outdata[i].IndexOf("\r\n") >= 0)
                        outdata[i] = outdata[i].Replace("\r\n", "|");

                    // Fields are joined with tabs and no tab follows the last field, so a row of
                    // three fields holds two tabs.
                    sRow = sRow + outdata[i];
                    if (i != outdata.GetUpperBound(0))
                    {
                        sRow = sRow + "\t";
                    }
                }
                addRow(sRow);
                qryStatus = mbAPIdbs.Dbs_Nxt_Qry(bFmtNum, outdata, strFldList, Qry, outlen, outtype);

            }
            // The query is closed once all rows are read, whatever the row count.
            qryStatus = mbAPIdbs.Dbs_Cls_Qry(ref Qry, outtype);
            // A "*" list is replaced here with the table's real field names, so getFieldName and
            // getFieldByName work after openTable.
            if (strFldList == "*")
            {
                strFldList = mbAPIdbs.Dbs_Fld_Lst(mStrPath, strTableName, ref strFN, ref strLng);
            }
            return rowCnt;
        }
    }
}
