/*
 * Loads a field library and an object library from tables in the API temp folder into one-based
 * in-memory arrays, then answers lookups on them. InitCommon runs LoadCommon, which fills the
 * field records and an index of each table's contiguous run of rows, and then LoadObjlib, which
 * fills the objects, their line objects and their key fields and ends by building each object's
 * dependents. LoadCompanySpecific later lays per-company columns over the same field records by
 * row position, so both queries must return rows in the same table and field order. Field lookups
 * go through FindByTable, which checks a one-entry cache of the last table found before it scans
 * the table index, and then scan only that table's run. Most accessors take an index and resolve
 * the name only when it is 0; an index of 0 means not found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;


using ZalriRix.API;
using ZalriRix.PathUtilities;
using ZalriRix.RefreshManager;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
    /// <summary>
    /// Holds the shared state that the load methods fill and the accessors read. No member takes a
    /// lock, and FindByTable and TableRecords write the table-name cache during plain lookups.
    /// </summary>
    class mbAPIFieldLibrary
    {
        private const string OBJECT_NAME = "Field Library";

        /// <summary>
        /// Stands in for an empty company name in InitCommon. LoadCommon compares against it to
        /// choose which version check to run.
        /// </summary>
        private const string strDefaultCompany = "Database";

        /// <summary>
        /// Single-letter codes that the is*Type helpers compare with a field's FldTyp. The match is
        /// exact and case-sensitive, because FldTyp holds the first character of the stored type as
        /// read.
        /// </summary>
        private const string FL_DATETYPE = "D";
        private const string FL_STRTYPE = "C";
        private const string FL_NUMTYPE = "N";
        private const string FL_MEMOTYPE = "M";
        private const string FL_TIMETYPE = "T";
        private const string FL_COLORTYPE = "Q";

        private const int COLUMNLISTSIZE = 5;

        /// <summary>
        /// Company whose columns LoadCompanySpecific last applied. A later call with the same name
        /// returns true without reading again.
        /// </summary>
        private string mStrCompanyName = "";

        /// <summary>
        /// One objlib row, plus the line tables and line object names that LoadObjlib finds for it.
        /// </summary>
        private struct FldLibObjLst
        {
            public string XmlObj;
            public string TblNme;
            /// <summary>
            /// LinTab and LinObjName are parallel arrays that start at 1. Slot j of each comes from
            /// the same objlib row whose hdrnam is this object's name, and slot 0 stays null.
            /// </summary>
            public string[] LinTab;
            public string HdrName;
            public string[] LinObjName;
            /// <summary>
            /// These attributes only shape marshalling. LoadObjlib cuts the value to one character
            /// itself before it is stored.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string AddRq;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string ModRq;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string DelRq;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string QryRq;
            public int menu1;
            public int menu2;
            public int menu3;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string optin;
        }

        /// <summary>
        /// Starts at 1 with slot 0 unused. mvarObjectListCount is the number of filled entries, and
        /// every object loop runs from 1 to it.
        /// </summary>
        private FldLibObjLst[] mvarObjectList;
        private int mvarObjectListCount;

        /// <summary>
        /// One fldlib field row. LoadCommon sets the shared columns and LoadCompanySpecific sets
        /// QwkMtc, LckEdt, UsrReq, grpAcs and FldCse.
        /// </summary>
        private struct FldLibRcd //RECORD
        {
            /// <summary>
            /// LoadCommon cuts the table name to its first six characters. Every table match in
            /// this class compares against that cut name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string TblNme;
            public int FldNum;
            public string FldNme;
            /// <summary>
            /// Upper-case "TABLE.FIELD" key that FindByTableField matches against. For example,
            /// "cust" and "name" give "CUST.NAME".
            /// </summary>
            public string TblFld;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string FldTyp;
            public int fldLen;
            public int fldDec;
            public string RelFld;
            public int ScnRel;
            /// <summary>
            /// Required returns UsrReq in place of FldReq whenever UsrReq is nonzero.
            /// </summary>
            public int FldReq;
            public decimal lowVal;
            public decimal hghval;
            public int QwkMtc;
            public int UsrEdt;
            public int LckEdt;
            public int UsrReq;
            public string grpAcs;
            public int FldCse;
            /// <summary>
            /// Read from a different result column depending on the product edition. TblTag joins
            /// it to the table name for tag lookups.
            /// </summary>
            public string XmlTag;
            public string TblTag;
        }

        /// <summary>
        /// Starts at 1 and is sorted by table and then field number, so each table's fields sit in
        /// one contiguous run that mvarTableIdx describes.
        /// </summary>
        private FldLibRcd[] mvarFieldLibrary;
        private int mvarFieldLibraryCount;

        /// <summary>
        /// One run of rows in mvarFieldLibrary. If rows 1 to 3 belong to table A and rows 4 and 5
        /// to table B, the entries are (A, 1, 3) and (B, 4, 2).
        /// </summary>
        private struct FldLibTableIndex
        {
            public string strTblName;
            public int nBaseIdx;
            public int nFldCount;
        }

        /// <summary>
        /// The last table that FindByTable or TableRecords found and its slot in mvarTableIdx. A
        /// repeated lookup of the same table then skips the scan.
        /// </summary>
        private struct FldLibTableNameCache
        {
            public string cachedTableName;
            public int cachedTableIndex;
        }

        private FldLibTableIndex[] mvarTableIdx;
        /// <summary>
        /// The constructor sets this to an empty name and index -1 before any lookup runs.
        /// </summary>
        FldLibTableNameCache mCurrentTableNameCache = new FldLibTableNameCache();

        /// <summary>
        /// One objkey row. FldOrd is the slot the field takes in the array KeyFieldDef returns, and
        /// UsrAdd is returned by UsrAdd.
        /// </summary>
        private struct ObjKeyRcd
        {
            public string MBObjTbl;
            public string FldNam;
            public int FldOrd;
            public int UsrAdd;
        }

        private ObjKeyRcd[] mvarObjKeyList;
        private int nObjKeyCount;

        /// <summary>
        /// Set only after LoadCommon and LoadObjlib have both succeeded. Until then InitCommon runs
        /// both loads again on each call.
        /// </summary>
        private bool mBInit;

        /// <summary>
        /// depRecords holds "table.field" names of fields in other tables whose related field is a
        /// key field of this object. Entries start at 1.
        /// </summary>
        private struct objLibDep
        {
            public string[] depRecords;
        }

        private objLibDep[] mvarObjLibDepList;

        /// <summary>
        /// allocCnt is the capacity of depRecords not counting slot 0, and currCnt is how many
        /// entries are filled. Both are used only while buildDepTables runs.
        /// </summary>
        private struct objLibDepHelper
        {
            public int allocCnt;
            public int currCnt;
        }

        private objLibDepHelper[] mvarObjLibDepHelper;

        /// <summary>
        /// Builds an mbAPIGlobal once, before the first use of this class, and discards the
        /// instance.
        /// </summary>
        static mbAPIFieldLibrary()
        {
            new mbAPIGlobal();
        }

        /// <summary>
        /// Starts the table-name cache empty so that the first table lookup scans the table index.
        /// </summary>
        public mbAPIFieldLibrary()
        {
            setTableNameCache("", -1);
        }

        /// <summary>
        /// Loads the common libraries at most once. The name only picks which version check
        /// LoadCommon runs, and an empty name means the default company. On failure mBInit stays
        /// false, so a later call tries again.
        /// </summary>
        public bool InitCommon(string strCompanyName)
        {
            if (!mBInit)
            {
                if (strCompanyName == "")
                {
                    strCompanyName = strDefaultCompany;
                }
                if (!LoadCommon(strCompanyName))
                {
                    mod_log.logMsg("Error in InitCommon mbAPIFielLibrary LoadCommon(strCompanyName)");
                    return false;
                }
                if (!LoadObjlib())
                {
                    mod_log.logMsg("Error in InitCommon mbAPIFielLibrary LoadObjlib()");
                    return false;
                }
                mBInit = true;
            }
            return true;
        }

        /// <summary>
        /// Same as InitCommon with the default company name.
        /// </summary>
        public bool InitCommon()
        {
            return InitCommon(strDefaultCompany);
        }

        /// <summary>
        /// Fills mvarFieldLibrary and mvarTableIdx from the temp-folder fldlib. Returns false when
        /// the version check fails or the query returns no rows, and in that case leaves the arrays
        /// as they were.
        /// </summary>
        private bool LoadCommon(string strFldLibDir)
        {
            // Load common fldlib.mb3 from the API temp folder.

            int nRc = 0;
            mbAPIResultset rs = new mbAPIResultset();
            string strSQL;
            bool ReadOnly = true;
            int i = 0;
            int oldind = 0;

            string strCurTbl = "";
            mbAPIFieldLibrary.FldLibTableIndex[] tmpTableIdx;

            // The default company needs ProgramVersionsMatch to pass. Any other name needs
            // Vfy_Vrs_Internal on the temp folder to return -1, and any other value fails the
            // load.
            if (strFldLibDir == strDefaultCompany)
            {
                if (!ModuleVfy.ProgramVersionsMatch())
                {
                    mod_log.logMsg("Error in LoadCommon in ProgramVersionMatch in mbAPIFieldLibrary ");
                    return false;
                }
            }
            else
            {
                nRc = ModuleVfy.Vfy_Vrs_Internal(PathHelper.ApiTempFileFolder + "\\");
                if (nRc != -1)
                {
                    mod_log.logMsg("Error LoadCommon in VerifyVersionInternal ");
                    return false;
                }
            }

            // The rows are always read from the API temp folder. The name passed in only chose the
            // version check above.
            rs.path = PathHelper.ApiTempFileFolder;
            strSQL = "Select fldlib.TblNam,fldlib.FldNum,fldlib.FldNme,fldlib.FldTyp,fldlib.FldLen";
            strSQL = strSQL + ",fldlib.FldDec,fldlib.RelFld,fldlib.ScnRel,fldlib.FldReq,fldlib.LowVal";
            // Each table's fields together in field order, as the file engine's library held them:
            // SQL Server gives rows in no set order otherwise, and the table index below needs them
            // so. The company library's row for the table itself (field 0, no name) is no field.
            // LoadCompanySpecific reads the rows in the same order.
            strSQL = strSQL + ",fldlib.HghVal,fldlib.UsrEdt,fldlib.XmlTag,fldlib.CanXml from fldlib where fldlib.fldnme <> '' order by fldlib.tblnam, fldlib.fldnum";

            // The second argument opens the query read-only. Rows are then read by one-based row
            // and column number through GetField.
            rs.openSQL(strSQL, ReadOnly);

            if (rs.RowCount == 0)
            {
                mod_log.logMsg("Error LoadCommon in Field Libray query returned no lines ");
                return false;
            }

            // One more slot than rows so that row i of the result lands in record i and slot 0
            // stays unused.
            mvarFieldLibraryCount = rs.RowCount;
            mvarFieldLibrary = new FldLibRcd[mvarFieldLibraryCount + 1];

            // setup the common table cache
            strCurTbl = "";

            // Numbers are read with Str_Num_Val: the SQL Server cursor (CBFunctions) gives a zero
            // as an empty field.
            for (i = 1; i <= (mvarFieldLibraryCount); ++i)
            {
                // Keeps at most the first six characters, so shorter names are kept whole and
                // longer ones are cut.
                mvarFieldLibrary[i].TblNme = rs.GetField(i, 1).Substring(0, Math.Min(rs.GetField(i, 1).Length, 6));
                mvarFieldLibrary[i].FldNum = (int)MBString.Str_Num_Val(rs.GetField(i, 2));
                mvarFieldLibrary[i].FldNme = rs.GetField(i, 3);
                mvarFieldLibrary[i].TblFld = (mvarFieldLibrary[i].TblNme + "." + mvarFieldLibrary[i].FldNme).ToUpper();
                // Keeps only the first character of the type column, which is the character the
                // FL_* constants and isStringType test.
                mvarFieldLibrary[i].FldTyp = rs.GetField(i, 4).Substring(0, Math.Min(rs.GetField(i, 4).Length, 1));
                mvarFieldLibrary[i].fldLen = (int)MBString.Str_Num_Val(rs.GetField(i, 5));
                mvarFieldLibrary[i].fldDec = (int)MBString.Str_Num_Val(rs.GetField(i, 6));
                mvarFieldLibrary[i].RelFld = rs.GetField(i, 7);
                mvarFieldLibrary[i].ScnRel = (int)MBString.Str_Num_Val(rs.GetField(i, 8));
                mvarFieldLibrary[i].FldReq = (int)MBString.Str_Num_Val(rs.GetField(i, 9));
                mvarFieldLibrary[i].lowVal = MBString.Str_Num_Val(rs.GetField(i, 10));
                mvarFieldLibrary[i].hghval = MBString.Str_Num_Val(rs.GetField(i, 11));
                mvarFieldLibrary[i].UsrEdt = (int)MBString.Str_Num_Val(rs.GetField(i, 12));

                // The XML tag comes from column 13 for the USA edition and column 14 for Canada.
                // Under any other edition XmlTag is not set here, and TblTag then ends in the dot
                // alone.
                if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                {
                    mvarFieldLibrary[i].XmlTag = rs.GetField(i, 13);
                }
                else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                {
                    mvarFieldLibrary[i].XmlTag = rs.GetField(i, 14);
                }

                mvarFieldLibrary[i].TblTag = (mvarFieldLibrary[i].TblNme + "." + mvarFieldLibrary[i].XmlTag).ToUpper();

                // Rows come sorted by table, so a change of name, ignoring case, starts a new run.
                // For example, rows with tables A, A, B give entries (A, base 1, count 2) and (B,
                // base 3, count 1).
                if (string.Compare(strCurTbl.ToLower(), mvarFieldLibrary[i].TblNme.ToLower()) != 0)
                {
                    oldind++;
                    // The index grows by one entry for each new table by copying into a larger
                    // array. Slot 0 stays unused to match the rest of the class.
                    tmpTableIdx = new mbAPIFieldLibrary.FldLibTableIndex[oldind + 1];

                    if (mvarTableIdx != null)
                    {
                        Array.Copy(mvarTableIdx, tmpTableIdx, Math.Min(mvarTableIdx.Length, tmpTableIdx.Length));
                    }
                    mvarTableIdx = tmpTableIdx;

                    mvarTableIdx[oldind].nBaseIdx = i;
                    mvarTableIdx[oldind].strTblName = mvarFieldLibrary[i].TblNme;
                    mvarTableIdx[oldind].nFldCount = 1;

                    strCurTbl = mvarFieldLibrary[i].TblNme;
                }
                else
                {
                    // The row belongs to the current run, so only that run's count grows.
                    mvarTableIdx[oldind].nFldCount += 1;
                }
            }

            // Bogus related fields for srvinv and srvlin
            // to prevent Locn & Eqpt fields from unhiding for Service...
            int iIndex;
            // getIndex can run here because mvarTableIdx was filled by the loop above. Each
            // override is applied only when that field exists in the library.
            iIndex = getIndex("srvinv.locnum");
            if (iIndex != -1)
            {
                mvarFieldLibrary[iIndex].RelFld = "srvloc.locnum";
            }
            iIndex = getIndex("srvlin.eqpnum");
            if (iIndex != -1)
            {
                mvarFieldLibrary[iIndex].RelFld = "srveqp.eqpnum";
            }
            // Closes the fldlib table by its full path once all rows have been copied into memory.
            mbAPIdbs.Dbs_CloseTableByName(PathHelper.ApiTempFileFolder + "\\" + "fldlib");
            rs = null;

            return true;
        }

        /// <summary>
        /// For each field whose related field points at a key field of some object's table, this
        /// adds that field's "table.field" to the object's dependents. Fields of table mscfld and
        /// fields with a blank related field are skipped. It needs the field library, the object
        /// list and the key list, so LoadObjlib calls it last.
        /// </summary>
        private void buildDepTables()
        {
            string strTable = string.Empty;
            string strTblDep = string.Empty;
            string strFldDep = string.Empty;
            int iIndex = 0;
            int cnt = 5;
            string[] keyFlds = new string[cnt + 1];
            bool fndFlg = false;
            //  Load object dependency array.
            for (int i = 1; i <= mvarFieldLibraryCount; ++i)
            {
                if (mvarFieldLibrary[i].RelFld.Trim() != "" && mvarFieldLibrary[i].TblNme.ToLower() != "mscfld")
                {
                    strTblDep = mvarFieldLibrary[i].TblNme;
                    // Takes the first six characters of the related field as the related table.
                    // For "srvloc.locnum" that gives "srvloc".
                    strTable = (mvarFieldLibrary[i].RelFld.Substring(0, Math.Min(mvarFieldLibrary[i].RelFld.Length, 6)));
                    // findObject returns 0 when no object matches, so related fields that point at
                    // tables without an object add nothing.
                    iIndex = findObject(getObjNameByTable(strTable));
                    if (iIndex > 0)
                    {
                        // Takes the last six characters, or the whole value if it is shorter, as
                        // the related field name. For "srvloc.locnum" that gives "locnum".
                        strFldDep = (mvarFieldLibrary[i].RelFld.Substring(mvarFieldLibrary[i].RelFld.Length - Math.Min(mvarFieldLibrary[i].RelFld.Length, 6)));
                        keyFlds = KeyFieldDef(strTable);
                        fndFlg = false;
                        // KeyFieldDef fills its result from slot 1, so slot 0 is skipped. When the
                        // table has no key rows the result has a single slot and this loop does
                        // not run.
                        for (int j = 1; j <= keyFlds.GetUpperBound(0); j++)
                        {
                            if (string.Compare(keyFlds[j].ToLower(), strFldDep.ToLower()) == 0)
                            {
                                fndFlg = true;
                                break;
                            }
                        }
                        if (fndFlg)
                        {
                            // The count grows before the entry is stored, so entries start at 1.
                            // Capacity grows 5 at a time: the first entry raises allocCnt from 0
                            // to 5, giving an array of length 6, and the sixth raises it to 10.
                            ++mvarObjLibDepHelper[iIndex].currCnt;
                            if (mvarObjLibDepHelper[iIndex].currCnt > mvarObjLibDepHelper[iIndex].allocCnt)
                            {
                                mvarObjLibDepHelper[iIndex].allocCnt += cnt;
                                string[] newRecords = new string[mvarObjLibDepHelper[iIndex].allocCnt + 1];
                                if (mvarObjLibDepList[iIndex].depRecords != null)
                                {
                                    Array.Copy(mvarObjLibDepList[iIndex].depRecords, newRecords, Math.Min(mvarObjLibDepList[iIndex].depRecords.Length, newRecords.Length));
                                }
                                mvarObjLibDepList[iIndex].depRecords = newRecords;
                            }
                            mvarObjLibDepList[iIndex].depRecords[mvarObjLibDepHelper[iIndex].currCnt] = strTblDep + "." + mvarFieldLibrary[i].FldNme;
                        }
                    }
                }
            }
            // Cuts each dependents array to currCnt + 1 slots. An object with no dependents keeps
            // one slot, holding the "" that LoadObjlib seeded.
            for (int j = 1; j <= mvarObjectListCount; j++)
            {
                string[] newRecords = new string[mvarObjLibDepHelper[j].currCnt + 1];
                if (mvarObjLibDepList[j].depRecords != null)
                {
                    Array.Copy(mvarObjLibDepList[j].depRecords, newRecords, Math.Min(mvarObjLibDepList[j].depRecords.Length, newRecords.Length));
                }
                mvarObjLibDepList[j].depRecords = newRecords;
            }
        }

        /// <summary>
        /// Fills the object list, each object's line objects and the key list, then builds the
        /// dependents. Returns false if objlib or objkey returns no rows; an empty objkey still
        /// leaves the object list filled.
        /// </summary>
        private bool LoadObjlib()
        {
            mbAPIResultset rs = new mbAPIResultset();
            string strSql;
            bool ReadOnly = true;
            int i = 0;
            rs.path = PathHelper.ApiTempFileFolder;
            // Load common objlib.mb3 from the API temp folder.
            strSql = "Select objlib.objnam,objlib.tblnam,objlib.hdrnam";
            strSql = strSql + ",objlib.Addrq_,objlib.Modrq_,objlib.Delrq_,objlib.Qryrq_";
            strSql = strSql + ",objlib.Menu1_,objlib.Menu2_,objlib.Menu3_,objlib.Optin_ from objlib";

            rs.openSQL(strSql, ReadOnly);

            if (rs.RowCount == 0)
            {
                return false;
            }

            mvarObjectListCount = rs.RowCount;
            // The object list, dependents and helper arrays all have count + 1 slots, so one index
            // i serves all three.
            mvarObjectList = new FldLibObjLst[mvarObjectListCount + 1];

            mvarObjLibDepList = new objLibDep[mvarObjectListCount + 1];
            mvarObjLibDepHelper = new objLibDepHelper[mvarObjectListCount + 1];

            int cnt = 0;
            mbAPIResultset rsSub = new mbAPIResultset();
            rsSub.path = PathHelper.ApiTempFileFolder;
            for (i = 1; i <= (mvarObjectListCount); ++i)
            {
                mvarObjectList[i].XmlObj = rs.GetField(i, 1);
                // Cut to six characters like the field library's table names, so getObjNameByTable
                // and buildDepTables compare names of the same form.
                mvarObjectList[i].TblNme = rs.GetField(i, 2).Substring(0, Math.Min(rs.GetField(i, 2).Length, 6));
                mvarObjectList[i].HdrName = rs.GetField(i, 3);
                // Each request flag keeps only its first character. A blank column gives an empty
                // string, and the *AllowedForObject methods count that as allowed.
                mvarObjectList[i].AddRq = rs.GetField(i, 4).Substring(0, Math.Min(rs.GetField(i, 4).Length, 1));
                mvarObjectList[i].ModRq = rs.GetField(i, 5).Substring(0, Math.Min(rs.GetField(i, 5).Length, 1));
                mvarObjectList[i].DelRq = rs.GetField(i, 6).Substring(0, Math.Min(rs.GetField(i, 6).Length, 1));
                mvarObjectList[i].QryRq = rs.GetField(i, 7).Substring(0, Math.Min(rs.GetField(i, 7).Length, 1));
                mvarObjectList[i].menu1 = (int)MBString.Str_Num_Val(rs.GetField(i, 8));
                mvarObjectList[i].menu2 = (int)MBString.Str_Num_Val(rs.GetField(i, 9));
                mvarObjectList[i].menu3 = (int)MBString.Str_Num_Val(rs.GetField(i, 10));
                mvarObjectList[i].optin = rs.GetField(i, 11).Substring(0, Math.Min(rs.GetField(i, 11).Length, 1));

                // Load associated lines object if available

                strSql = "Select objlib.tblnam, objlib.Objnam from objlib Where objlib.hdrnam = " + "\"" + (mvarObjectList[i].XmlObj ?? "").Replace("\"", "\"\"") + "\"";

                // rsSub is reused for every object. Each openSQL replaces the previous result
                // before RowCount and GetField read it.
                rsSub.openSQL(strSql, ReadOnly);
                cnt = rsSub.RowCount;

                // Sized cnt + 1 so that an object with no line objects still gets arrays of length
                // 1, with slot 0 null.
                mvarObjectList[i].LinTab = new string[cnt + 1];
                mvarObjectList[i].LinObjName = new string[cnt + 1];

                for (int j = 1; j <= cnt; j++)
                {
                    mvarObjectList[i].LinTab[j] = rsSub.GetField(j, 1);
                    mvarObjectList[i].LinObjName[j] = rsSub.GetField(j, 2);
                }

                // Seeds one "" slot and zero counters so that buildDepTables can grow the list and
                // keep slot 0 as "".
                mvarObjLibDepList[i].depRecords = new string[] { "" };
                mvarObjLibDepHelper[i].allocCnt = 0;
                mvarObjLibDepHelper[i].currCnt = 0;
            }
            mbAPIdbs.Dbs_CloseTableByName(PathHelper.ApiTempFileFolder + "\\" + "objlib");
            rsSub = null;
            rs = null;

            rs = new mbAPIResultset();
            rs.path = PathHelper.ApiTempFileFolder;
            strSql = "Select objkey.objnam, objkey.fldnam, objkey.fldord, objkey.usradd from objkey";
            rs.openSQL(strSql, ReadOnly);

            if (rs.RowCount == 0)
            {
                return false;
            }

            nObjKeyCount = rs.RowCount;
            mvarObjKeyList = new ObjKeyRcd[nObjKeyCount + 1];

            for (i = 1; i <= (nObjKeyCount); ++i)
            {
                mvarObjKeyList[i].MBObjTbl = rs.GetField(i, 1);
                mvarObjKeyList[i].FldNam = rs.GetField(i, 2);
                mvarObjKeyList[i].FldOrd = (int)MBString.Str_Num_Val(rs.GetField(i, 3));
                mvarObjKeyList[i].UsrAdd = (int)MBString.Str_Num_Val(rs.GetField(i, 4));
            }
            mbAPIdbs.Dbs_CloseTableByName(PathHelper.ApiTempFileFolder + "\\" + "objkey");

            rs = null;

            // Must run after the key list is filled, because buildDepTables calls KeyFieldDef for
            // each related table.
            buildDepTables();

            return true;
        }

        /// <summary>
        /// Lays the company's own fldlib columns over the loaded field records. An empty name
        /// returns false, and the same name as last time returns true without reading. Any
        /// exception is logged and gives false.
        /// </summary>
        public bool LoadCompanySpecific(string strCompanyName)
        {
            mbAPIResultset rs = new mbAPIResultset();
            string strSQL;
            bool ReadOnly = true;
            int i = 0;
            try
            {
                if (strCompanyName == "")
                {
                    return false;
                }

                if (strCompanyName == mStrCompanyName)
                {
                    return true;
                }

                // Make sure common files are loaded first
                if (!mBInit)
                {
                    // On a SQL Server data source the common library is the company's own.
                    InitCommon(mbAPIGlobal.DataSource.Length > 0 ? strCompanyName : strDefaultCompany);
                }

                // Company files are read from the company folder under DataRoot rather than from
                // the temp folder used for the common libraries.
                rs.path = Path.Combine(PathHelper.DataRoot, strCompanyName) + "\\";
                // Only the five per-company columns are read. Each value goes to the record with
                // the same row number, and the shared columns LoadCommon set stay as they were.
                strSQL = "Select fldlib.QwkMtc,fldlib.LckEdt,fldlib.UsrReq,fldlib.GrpAcs,fldlib.FldCse from fldlib where fldlib.fldnme <> '' order by fldlib.tblnam, fldlib.fldnum";

                rs.openSQL(strSQL, ReadOnly);

                if (rs.RowCount == 0)
                {
                    return false;
                }

                // This overwrites the count with the company row count. If the company file has
                // more rows than the common one, the loop below runs past the end of the array and
                // throws. The catch block then returns false.
                mvarFieldLibraryCount = rs.RowCount;

                for (i = 1; i <= (mvarFieldLibraryCount); ++i)
                {
                    mvarFieldLibrary[i].QwkMtc = (int)MBString.Str_Num_Val(rs.GetField(i, 1));
                    mvarFieldLibrary[i].LckEdt = (int)MBString.Str_Num_Val(rs.GetField(i, 2));
                    mvarFieldLibrary[i].UsrReq = (int)MBString.Str_Num_Val(rs.GetField(i, 3));
                    mvarFieldLibrary[i].grpAcs = rs.GetField(i, 4);
                    mvarFieldLibrary[i].FldCse = (int)MBString.Str_Num_Val(rs.GetField(i, 5));
                }

                mbAPIdbs.Dbs_CloseTableByName(PathHelper.DataRoot + strCompanyName + "\\" + "fldlib");
                rs = null;
                // The name is recorded only after every row has been copied, so a failed load is
                // read again on the next call.
                mStrCompanyName = strCompanyName;
                return true;
            }
            catch (Exception e)
            {
                mod_log.logMsg("Exception thrown in LoadCompanySpecific in mbAPIFieldLibrary " + e.Message);
                return false;
            }
        }

        public bool saveOptinSettings(ref string strPath)
        {
            return true;
        }

        public bool saveOptinSettings()
        {
            string strDefaultPath = "";

            return saveOptinSettings(ref strDefaultPath);
        }

        /// <summary>
        /// The result starts at 1 and has count + 1 slots, with slot 0 null. With no objects loaded
        /// the loop does not run.
        /// </summary>
        public string[] GetAllObjectNames()
        {
            string[] ret = new string[mvarObjectListCount + 1];

            for (int i = 1; i <= mvarObjectListCount; i++)
            {
                ret[i] = mvarObjectList[i].XmlObj;
            }
            return ret;
        }

        //method: getObjIndex

        public int getObjIndex(string strXmlTag)
        {
            return findObject(strXmlTag);
        }

        //method: Table

        public string Table(string strXmlObjectName, int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strRet = mvarObjectList[iIndex].TblNme;
            }
            return strRet;
        }

        public string Table(string strXmlObjectName)
        {
            return Table(strXmlObjectName, 0);
        }

        //method: LinesTables

        public string[] LinesTables(string strXmlObjectName, int iIndex)
        {

            string[] strRet = null;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strRet = new string[mvarObjectList[iIndex].LinTab.Length];
                mvarObjectList[iIndex].LinTab.CopyTo(strRet, 0);
            }

            return strRet;
        }

        public string[] LinesTables(string strXmlObjectName)
        {
            return LinesTables(strXmlObjectName, 0);
        }

        //method: LinesTablesObjNames

        public string[] LinesTablesObjNames(string strXmlObjectName, int iIndex)
        {
            string[] strRet = null;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strRet = new string[mvarObjectList[iIndex].LinObjName.Length];
                mvarObjectList[iIndex].LinObjName.CopyTo(strRet, 0);
            }

            return strRet;

        }

        public string[] LinesTablesObjNames(string strXmlObjectName)
        {
            return LinesTablesObjNames(strXmlObjectName, 0);
        }

        //method: ObjDepList

        public string[] ObjDepList(string strXmlObjectName, int iIndex)
        {
            string[] strRet = new string[] { "" };
            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }
            if (iIndex > 0)
            {
                strRet = new string[mvarObjLibDepList[iIndex].depRecords.Length];
                mvarObjLibDepList[iIndex].depRecords.CopyTo(strRet, 0);
            }
            return strRet;
        }

        public string[] ObjDepList(string strXmlObjectName)
        {
            return ObjDepList(strXmlObjectName, 0);
        }

        //method: getIndex
        public int getIndex(string strTableDotField)
        {
            return FindByTableField(strTableDotField);
        }

        //method: getIndexByTag
        public int getIndexByTag(string strTableDotTag)
        {
            return FindByTableTag(strTableDotTag);
        }

        //method: getIndexByRelatedField
        public int getIndexByRelatedField(string strTable, string strRelatedTableDotField)
        {
            return FindByRelatedField(strTable, strRelatedTableDotField);
        }

        //method: GetFirstTableIndex
        public int GetFirstTableIndex(string strTable)
        {
            return FindByTable(strTable);
        }


        //method: TableRecords
        public int TableRecords(string strTable)
        {
            int nRet = 0;

            if (string.Compare(strTable.ToLower(), getTableNameInCache().ToLower()) == 0)
            {
                return mvarTableIdx[getTableIndexInCache()].nFldCount;
            }

            for (int i = 1; i <= mvarTableIdx.GetUpperBound(0); i++)
            {
                if (string.Compare(strTable.ToLower(), mvarTableIdx[i].strTblName.ToLower()) == 0)
                {
                    nRet = mvarTableIdx[i].nFldCount;
                    setTableNameCache(strTable, i);
                    break;
                }
            }
            return nRet;
        }

        //method: XmlTag
        public string XmlTag(string strTableDotField, int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                strRet = mvarFieldLibrary[iIndex].XmlTag;
            }
            return strRet;
        }

        public string XmlTag(string strTableDotField)
        {
            return XmlTag(strTableDotField, 0);
        }

        //method: field

        public string field(string strXmlTagName, string strTableName, int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";

            if (iIndex == 0)
            {
                iIndex = FindByTableTag(strTableName.ToUpper() + "." + strXmlTagName.ToUpper());
            }

            if (iIndex > 0)
            {
                strRet = mvarFieldLibrary[iIndex].FldNme;
            }
            return strRet;
        }

        public string field(string strXmlTagName, string strTableName)
        {
            return field(strXmlTagName, strTableName, 0);
        }

        //method: KeyFieldName
        public string KeyFieldName(string strTableName)
        {
            string strRet = string.Empty;
            string strFldRet = string.Empty;

            strRet = "";

            int iIndex = FindByTable(strTableName);
            if (iIndex > 0)
            {
                strFldRet = field("", "", iIndex);
                if (strFldRet.ToUpper() == "RECNUM")
                {
                    strRet = strTableName + "." + strFldRet;
                }
            }
            return strRet;
        }

        //method: UsrAdd
        public int UsrAdd(string strObjTbl, string strFldName)
        {
            for (int i = 1; i <= nObjKeyCount; i++)
            {
                if (string.Compare(mvarObjKeyList[i].MBObjTbl.ToLower(), strObjTbl.ToLower()) == 0 &&
                    string.Compare(mvarObjKeyList[i].FldNam.ToLower(), strFldName.ToLower()) == 0)
                {
                    return mvarObjKeyList[i].UsrAdd;
                }
            }
            return -1;
        }

        //method: KeyFieldDef
        public string[] KeyFieldDef(string strObjTbl)
        {
            int iOrd = 0;
            // This array size 1 is CRUCIAL. Don't remove and don't dim as empty
            // Otherwise QueryBuilder breaks...bad!!!
            string[] strRet = new string[] { "" };
            strRet = new string[1];
            for (int i = 1; i <= nObjKeyCount; i++)
            {
                if (string.Compare(mvarObjKeyList[i].MBObjTbl.ToLower(), strObjTbl.ToLower()) == 0)
                {
                    iOrd = mvarObjKeyList[i].FldOrd;
                    if (iOrd > strRet.GetUpperBound(0))
                    {
                        string[] temp = new string[iOrd + 1];
                        if (strRet != null)
                        {
                            Array.Copy(strRet, temp, Math.Min(strRet.Length, temp.Length));
                        }
                        strRet = temp;
                    }
                    strRet[iOrd] = mvarObjKeyList[i].FldNam;
                }
            }
            return strRet;
        }

        /// <summary>
        /// Returns the stored upper-case "TABLE.FIELD" for a record slot. It does no name lookup,
        /// and any index of 0 or below gives "".
        /// </summary>
        public string TableDotField(int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";
            if (iIndex > 0)
            {
                strRet = mvarFieldLibrary[iIndex].TblFld;
            }
            return strRet;
        }

        /// <summary>
        /// Returns the field's number within its table, or -1 when it is not found.
        /// </summary>
        public int Order(string strTableDotField, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = mvarFieldLibrary[iIndex].FldNum;
            }
            return nRet;
        }

        public int Order(string strTableDotField)
        {
            return Order(strTableDotField, 0);
        }

        /// <summary>
        /// Returns the one-character type, or "" when the field is not found. Every is*Type helper
        /// below is therefore false for an unknown field.
        /// </summary>
        public string FieldType(string strTableDotField, int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";
            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }
            if (iIndex > 0)
            {
                strRet = mvarFieldLibrary[iIndex].FldTyp;
            }
            return strRet;
        }

        public string FieldType(string strTableDotField)
        {
            return FieldType(strTableDotField, 0);
        }

        //method: isColorType
        public bool isColorType(string strTableDotField, int iIndex)
        {
            return (FieldType(strTableDotField, iIndex) == FL_COLORTYPE);
        }

        public bool isColorType(string strTableDotField)
        {
            return isColorType(strTableDotField, 0);
        }

        //method: isDateType
        public bool isDateType(string strTableDotField, int iIndex)
        {
            return (FieldType(strTableDotField, iIndex) == FL_DATETYPE);
        }

        public bool isDateType(string strTableDotField)
        {
            return isDateType(strTableDotField, 0);
        }

        //method: isTimeType
        public bool isTimeType(string strTableDotField, int iIndex)
        {
            return (FieldType(strTableDotField, iIndex) == FL_TIMETYPE);
        }

        public bool isTimeType(string strTableDotField)
        {
            return isTimeType(strTableDotField, 0);
        }

        //method: isStringType
        public bool isStringType(string strTableDotField, int iIndex)
        {
            bool bRet = false;
            string strTyp = FieldType(strTableDotField, iIndex);
            if (strTyp == "C" || strTyp == "S" || strTyp == "Z" || strTyp == "I" ||
                strTyp == "G" || strTyp == "P" || strTyp == "R" || strTyp == "Y" ||
                strTyp == "F" || strTyp == "A" || strTyp == "B")
            {
                bRet = true;
            }
            return bRet;
        }

        public bool isStringType(string strTableDotField)
        {
            return isStringType(strTableDotField, 0);
        }

        //method: isNumType
        public bool isNumType(string strTableDotField, int iIndex)
        {
            bool bRet = false;

            if (FieldType(strTableDotField, iIndex) == FL_NUMTYPE)
            {
                bRet = true;
            }
            return bRet;
        }

        public bool isNumType(string strTableDotField)
        {
            return isNumType(strTableDotField, 0);
        }

        //method: isMemoType
        public bool isMemoType(string strTableDotField, int iIndex)
        {
            bool bRet = false;


            if (FieldType(strTableDotField, iIndex) == FL_MEMOTYPE)
            {
                bRet = true;
            }
            return bRet;
        }

        public bool isMemoType(string strTableDotField)
        {
            return isMemoType(strTableDotField, 0);
        }

        //method: length
        public int length(string strTableDotField, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = mvarFieldLibrary[iIndex].fldLen;
            }
            return nRet;
        }

        public int length(string strTableDotField)
        {
            return length(strTableDotField, 0);
        }

        //method: DecimalChars
        public int DecimalChars(string strTableDotField, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = mvarFieldLibrary[iIndex].fldDec;
            }
            return nRet;
        }

        public int DecimalChars(string strTableDotField)
        {
            return DecimalChars(strTableDotField, 0);
        }

        //method: RelatedField
        public string RelatedField(string strTableDotField, int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";
            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }
            if (iIndex > 0)
            {
                strRet = mvarFieldLibrary[iIndex].RelFld;
            }

            return strRet;
        }

        public string RelatedField(string strTableDotField)
        {
            return RelatedField(strTableDotField, 0);
        }

        //method: RelatedRelationship
        public int RelatedRelationship(string strTableDotField, int iIndex)
        {
            int nRet = 0;
            nRet = -2;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = mvarFieldLibrary[iIndex].ScnRel;
            }
            return nRet;
        }

        public int RelatedRelationship(string strTableDotField)
        {
            return RelatedRelationship(strTableDotField, 0);
        }

        //method: Required
        public int Required(string strTableDotField, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = mvarFieldLibrary[iIndex].FldReq;
                if (mvarFieldLibrary[iIndex].UsrReq != 0)
                {
                    nRet = mvarFieldLibrary[iIndex].UsrReq;
                }
            }
            return nRet;
        }

        public int Required(string strTableDotField)
        {
            return Required(strTableDotField, 0);
        }

        //method: LowestValue
        public decimal LowestValue(string strTableDotField, int iIndex)
        {
            decimal decRet = 0;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                decRet = mvarFieldLibrary[iIndex].lowVal;
            }
            return decRet;
        }

        public decimal LowestValue(string strTableDotField)
        {
            return LowestValue(strTableDotField, 0);
        }

        //method: HighestValue
        public decimal HighestValue(string strTableDotField, int iIndex)
        {
            decimal decRet = 0;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                decRet = mvarFieldLibrary[iIndex].hghval;
            }
            return decRet;
        }

        public decimal HighestValue(string strTableDotField)
        {
            return HighestValue(strTableDotField, 0);
        }

        //method: RequiredQuickListMatch
        public int RequiredQuickListMatch(string strTableDotField, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = mvarFieldLibrary[iIndex].QwkMtc;
            }
            return nRet;
        }

        public int RequiredQuickListMatch(string strTableDotField)
        {
            return RequiredQuickListMatch(strTableDotField, 0);
        }

        //method: Editable
        public enumUsrEditState Editable(string strTableDotField, int iIndex)
        {
            enumUsrEditState nRet = enumUsrEditState.eReadWrite;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = ((enumUsrEditState)mvarFieldLibrary[iIndex].UsrEdt);
            }

            return nRet;
        }

        public enumUsrEditState Editable(string strTableDotField)
        {
            return Editable(strTableDotField, 0);
        }

        //method: UserEdit
        public enumUsrEditState UserEdit(string strTableDotField, int iIndex)
        {
            enumUsrEditState nRet = enumUsrEditState.eReadWrite;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = ((enumUsrEditState)mvarFieldLibrary[iIndex].UsrEdt);
            }

            return nRet;
        }

        public enumUsrEditState UserEdit(string strTableDotField)
        {
            return UserEdit(strTableDotField, 0);
        }

        //method: isLockedField
        public bool isLockedField(string strTableDotField, int iIndex)
        {
            bool bRet = false;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            int nLckEdt = 0;
            if (iIndex > 0)
            {
                nLckEdt = mvarFieldLibrary[iIndex].LckEdt;

                if (nLckEdt != 0)
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        public bool isLockedField(string strTableDotField)
        {
            return isLockedField(strTableDotField, 0);
        }

        //method: GroupSecurity
        public string GroupSecurity(string strTableDotField, int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                strRet = mvarFieldLibrary[iIndex].grpAcs;
            }
            return strRet;
        }

        public string GroupSecurity(string strTableDotField)
        {
            return GroupSecurity(strTableDotField, 0);
        }

        //method: StringCase
        public int StringCase(string strTableDotField, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = FindByTableField(strTableDotField);
            }

            if (iIndex > 0)
            {
                nRet = mvarFieldLibrary[iIndex].FldCse;
            }
            return nRet;
        }

        public int StringCase(string strTableDotField)
        {
            return StringCase(strTableDotField, 0);
        }

        //private method: FindByTableField
        private int FindByTableField(string strTableDotField)
        {
            int nRet = 0;
            string strTable = mbAPIString.GetTable(strTableDotField);
            int nStart = 0;

            if (strTable.Length != 0)
            {
                nStart = FindByTable(strTable);
                if (nStart == 0)
                {
                    return nRet;
                }

                // The upper bound is worked out again on every pass, but the table cache set by
                // FindByTable answers those calls without a scan.
                for (int i = nStart; i <= FindLastTableReference(strTable, nStart); i++)
                {

                    if (string.Compare(strTableDotField.ToLower(), mvarFieldLibrary[i].TblFld.ToLower()) == 0)
                    {
                        nRet = i;
                        break;
                    }
                }
            }
            return nRet;
        }

        // This method to overide the use of nIndex
        // for custom tables
        //method: isField
        public bool isField(string strTblDotFld)
        {
            return (FindByTableField(strTblDotFld) != 0);
        }

        //private method: FindByTableTag
        private int FindByTableTag(string strTableDotTag)
        {
            int nRet = 0;
            string strTable = mbAPIString.GetTable(strTableDotTag);
            int nStart = 0;

            if (strTable.Length != 0)
            {
                nStart = FindByTable(strTable);
                if (nStart == 0)
                {
                    return nRet;
                }

                for (int i = nStart; i <= FindLastTableReference(strTable, nStart); i++)
                {
                    if (string.Compare(strTableDotTag.ToLower(), mvarFieldLibrary[i].TblTag.ToLower()) == 0)
                    {
                        nRet = i;
                        break;
                    }
                }
            }
            return nRet;
        }

        //private method: FindByRelatedField
        private int FindByRelatedField(string strTable, string strRelTableDotField)
        {
            int nRet = 0;
            strRelTableDotField = strRelTableDotField.ToUpper();

            int nStart = FindByTable(strTable);

            for (int i = nStart; i <= FindLastTableReference(strTable); i++)
            {
                if (strRelTableDotField == mvarFieldLibrary[i].RelFld.ToUpper())
                {
                    nRet = i;
                    break;
                }
            }
            return nRet;
        }

        //private method: FindByTable --RET THE FIRST TABLE REFERENCE
        private int FindByTable(string strTable)
        {
            int nRet = 0;

            if (string.Compare(strTable.ToLower(), getTableNameInCache().ToLower()) == 0)
            {
                return mvarTableIdx[getTableIndexInCache()].nBaseIdx;
            }

            for (int i = 1; i <= mvarTableIdx.GetUpperBound(0); i++)
            {
                if (string.Compare(strTable.ToLower(), mvarTableIdx[i].strTblName.ToLower()) == 0)
                {
                    nRet = mvarTableIdx[i].nBaseIdx;
                    setTableNameCache(strTable, i);
                    break;
                }
            }
            return nRet;
        }

        //private method: FindLastTableReference --RET THE LAST TABLE REFERENCE
        private int FindLastTableReference(string strTable, int iIndex)
        {

            if (iIndex == 0)
            {
                iIndex = FindByTable(strTable);
            }

            if (iIndex == 0)
            {
                return -1;
            }
            else
            {
                return (iIndex + TableRecords(strTable) - 1);
            }
        }
        private int FindLastTableReference(string strTable)
        {
            return FindLastTableReference(strTable, 0);
        }
        /// <summary>
        /// Scans the object list in order and returns the first case-insensitive name match, or 0
        /// when there is none.
        /// </summary>
        private int findObject(string strXmlObjectName)
        {
            int nRet = 0;
            for (int i = 1; i <= mvarObjectListCount; i++)
            {
                if (string.Compare(strXmlObjectName.ToLower(), mvarObjectList[i].XmlObj.ToLower()) == 0)
                {
                    nRet = i;
                    break;
                }
            }
            return nRet;
        }

        public int objectListCount
        {
            get
            {
                return mvarObjectListCount;
            }
        }

        /// <summary>
        /// The folder the common libraries are read from. LoadCommon and LoadObjlib both read from
        /// it.
        /// </summary>
        public string ObjLibPath
        {
            get
            {
                return PathHelper.ApiTempFileFolder;
            }
        }

        /// <summary>
        /// Returns the header object name for a line object. It returns "" when the name is unknown
        /// or the object is not a line object.
        /// </summary>
        public string getLineObjHdrName(string strLineObj)
        {

            string strRet = "";
            int iIndex = 0;

            if (isLineTblObj(strLineObj))
            {
                iIndex = findObject(strLineObj);
                if (iIndex > 0)
                {
                    strRet = mvarObjectList[iIndex].HdrName;
                }
            }
            return strRet;
        }


        public bool isLineTblObj(string strObjName)
        {
            bool bRet = false;
            int iIndex = findObject(strObjName);
            if (iIndex > 0)
            {
                bRet = isObjectLine(iIndex);
            }
            return bRet;
        }

        /// <summary>
        /// An object counts as a line object when its header name is not empty. An index above the
        /// object count gives false.
        /// </summary>
        public bool isObjectLine(int iIndex)
        {
            // Determine if a table is a line item table

            if (iIndex > mvarObjectListCount)
            {
                return false;
            }

            if (mvarObjectList[iIndex].HdrName == "")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //method: getObjNameByTable
        public string getObjNameByTable(string strTableName)
        {
            string strRet = string.Empty;
            strTableName = strTableName.ToUpper();

            for (int i = 1; i <= mvarObjectListCount; i++)
            {
                if (strTableName == (mvarObjectList[i].TblNme).ToUpper())
                {
                    strRet = mvarObjectList[i].XmlObj;
                    break;
                }
            }

            return strRet;
        }

        //method: AddRqAllowedForObject
        public bool AddRqAllowedForObject(string strXmlObjectName, int iIndex)
        {
            string strAddRq = "N";
            bool bRet = false;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strAddRq = mvarObjectList[iIndex].AddRq;
            }

            if (string.Compare(strAddRq.ToUpper(), "N") == 0)
            {
                bRet = false;
            }
            else
            {
                bRet = true;
            }

            return bRet;
        }

        public bool AddRqAllowedForObject(string strXmlObjectName)
        {
            return AddRqAllowedForObject(strXmlObjectName, 0);
        }

        //method: ModRqAllowedForObject
        public bool ModRqAllowedForObject(string strXmlObjectName, int iIndex)
        {
            string strModRq = "N";
            bool bRet = false;
            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strModRq = mvarObjectList[iIndex].ModRq;
            }

            if (string.Compare(strModRq.ToUpper(), "N") == 0)
            {
                bRet = false;
            }
            else
            {
                bRet = true;
            }

            return bRet;
        }

        public bool ModRqAllowedForObject(string strXmlObjectName)
        {
            return ModRqAllowedForObject(strXmlObjectName, 0);
        }

        //method: DelRqAllowedForObject
        public bool DelRqAllowedForObject(string strXmlObjectName, int iIndex)
        {
            string strDelRq = "N";
            bool bRet = false;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strDelRq = mvarObjectList[iIndex].DelRq;
            }

            if (string.Compare(strDelRq.ToUpper(), "N") == 0)
            {
                bRet = false;
            }
            else
            {
                bRet = true;
            }

            return bRet;
        }

        public bool DelRqAllowedForObject(string strXmlObjectName)
        {
            return DelRqAllowedForObject(strXmlObjectName, 0);
        }

        //method: QryRqAllowedForObject
        public bool QryRqAllowedForObject(string strXmlObjectName, int iIndex)
        {
            string strQryRq = "N";
            bool bRet = false;
            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strQryRq = mvarObjectList[iIndex].QryRq;
            }

            if (string.Compare(strQryRq.ToUpper(), "N") == 0)
            {
                bRet = false;
            }
            else
            {
                bRet = true;
            }
            return bRet;
        }

        public bool QryRqAllowedForObject(string strXmlObjectName)
        {
            return QryRqAllowedForObject(strXmlObjectName, 0);
        }

        //method: menu1
        public int menu1(string strXmlObjectName, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                nRet = mvarObjectList[iIndex].menu1;
            }
            return nRet;
        }

        public int menu1(string strXmlObjectName)
        {
            return menu1(strXmlObjectName, 0);
        }

        //method: menu2
        public int menu2(string strXmlObjectName, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                nRet = mvarObjectList[iIndex].menu2;
            }
            return nRet;
        }

        public int menu2(string strXmlObjectName)
        {
            return menu2(strXmlObjectName, 0);
        }

        //method: menu3
        public int menu3(string strXmlObjectName, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                nRet = mvarObjectList[iIndex].menu3;
            }
            return nRet;
        }

        public int menu3(string strXmlObjectName)
        {
            return menu3(strXmlObjectName, 0);
        }

        //method: getOptin
        public string getOptin(string strXmlObjectName, int iIndex)
        {
            string strRet = string.Empty;
            strRet = "";

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if (iIndex > 0)
            {
                strRet = mvarObjectList[iIndex].optin;
            }

            return strRet;
        }

        public string getOptin(string strXmlObjectName)
        {
            return getOptin(strXmlObjectName, 0);
        }

        //method: setOptin
        public int setOptin(string strVal, string strXmlObjectName, int iIndex)
        {
            int nRet = 0;
            nRet = -1;

            if (iIndex == 0)
            {
                iIndex = findObject(strXmlObjectName);
            }

            if ((iIndex > 0) && (strVal == "Y" || strVal == "N"))
            {
                mvarObjectList[iIndex].optin = strVal;
                nRet = iIndex;
            }
            return nRet;
        }

        public int setOptin(string strVal, string strXmlObjectName)
        {
            return setOptin(strVal, strXmlObjectName, 0);
        }

        /// <summary>
        /// Records the table name and its slot in mvarTableIdx for the next lookup. It always
        /// returns true.
        /// </summary>
        private bool setTableNameCache
            (string tableName, int index)
        {
            mCurrentTableNameCache.cachedTableIndex = index;
            mCurrentTableNameCache.cachedTableName = tableName;
            return true;
        }
        private string getTableNameInCache()
        {
            return mCurrentTableNameCache.cachedTableName;
        }
        private int getTableIndexInCache()
        {
            return mCurrentTableNameCache.cachedTableIndex;
        }
    }
}
