/*
 * Holds the process-wide state of a request-handling API and the helpers that requests share.
 * InitApp sets the product edition and date format, starts the database layer and creates one
 * controller; the other methods reach that controller's session, field library and company path
 * through it. A marker file in the temp folder stores the accepted data drive, so acceptance of
 * requests lasts between runs: EnableAcceptRq writes or deletes it and InitializeFromDisk reads it
 * back. Most helpers look field types up through GetFldLib and then build SQL where-clauses,
 * format literals, put values into a data handler, or write XML status attributes. They therefore
 * need InitApp to have created the controller first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.RefreshManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
    internal class mbAPIGlobal
    {
        private static bool alreadyStarted = false;
        /// <summary>
        /// The single controller, created only by InitApp. It stays null until then, so
        /// GetController, GetSession, GetFldLib and GetDBPath return null or an empty string before
        /// initialization.
        /// </summary>
        private static mbAPIController theController = null;
        /// <summary>
        /// Marker file in the user's temp folder. Its existence means requests were being accepted,
        /// and its text is the data drive saved by EnableAcceptRq(true).
        /// </summary>
        static string drivePath = Path.Combine(Path.GetTempPath(), "mbapi.drv");
        public const string DOT = ".";
        public const string API_GROUP = "api";
        public const string API_INIT_ERROR_STRING = "Initialization error; program will terminate.";
        public const string API_ERR_NO_MB_PRESENT = "Sage 100 Contractor must be installed before you may use the Sage 100 Contractor API.";
        /// <summary>
        /// After a successful SetRqDataDrive this holds exactly two characters, a letter and a
        /// colon. EnableAcceptRq writes it to the marker file and InitializeFromDisk reads it back.
        /// </summary>
        public static string strDataDrive = string.Empty;
        /// <summary>The SQL Server whose company databases the requests use (IMBXML.SetDataSource).</summary>
        public static string DataSource = string.Empty;
        public static string strPrgDrive = string.Empty;
        public const int QRY_FMT_NONE = 0;
        public const int QRY_FMT_SQL = 1;
        public const int QRY_FMT_RAW = 2;
        public const string strQuote = "\"";
        public const string strAsterix = "*";
        public const string strComma = ",";
        public const string gcHandshakeRSAKey = "PETRIFIEDPEPPERONI";
        public static bool UserSubjectToJobLevelSecurity = false;

        /// <summary>
        /// Holds no value of its own; both accessors forward to DataFunctions, so every reader sees
        /// whatever path that layer currently has.
        /// </summary>
        public static string DtaPth
        {
            get { return DataFunctions.GetDataPath(); }
            set { DataFunctions.SetDataPath(value); }
        }

        [STAThread]
        public static void Main()
        {
        }
        /// <summary>
        /// The steps must run in this order: the edition from the registry region comes first, then
        /// the database layer, then the controller. The first step that fails logs a message and
        /// returns false, and in that case IsAppInit is left unchanged. A region other than the two
        /// recognized strings stops initialization before the database is touched.
        /// </summary>
        public static bool InitApp()
        {
            bool Dbs_Int_Dbs = false;
            string strEditionSupportsUS = RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.ProductRegion);
            if (strEditionSupportsUS == "UnitedStates")
            {
                Mod_Gate.SetProductEdition(ProductEdition.USA);
                MBDate.SetDateFormat("US");
            }
            else if (strEditionSupportsUS == "Canada")
            {
                Mod_Gate.SetProductEdition(ProductEdition.Canada);
                MBDate.SetDateFormat("CA");
            }
            else
            {
                mod_log.logMsg("Error in InitApp in mbAPIGlobal failure to get Product Edition");
                return Dbs_Int_Dbs;
            }

            // The database initializer reports success with a return code of zero.
            Dbs_Int_Dbs = mbAPIdbs.Dbs_Int_Dbs() == 0;
            if (!Dbs_Int_Dbs)
            {
                mod_log.logMsg("Error in InitApp in mbAPIGlobal failure in Dbs_Int_Dbs");
                return Dbs_Int_Dbs;
            }
            // The controller is built and initialized only on the first successful pass. Later
            // calls reuse it and do not call Init again.
            if (theController == null)
            {
                theController = new mbAPIController();
                Dbs_Int_Dbs = theController.Init();
                if (!Dbs_Int_Dbs)
                {
                    mod_log.logMsg("Error in InitApp in mbAPIGlobal failure in theController.Init()");
                    return Dbs_Int_Dbs;
                }
            }
            // IsAppInit becomes true only after every step has succeeded.
            IsAppInit = true;
            return true;
        }
        static string strCmdLine = string.Empty;

        static bool bAcceptingRq = false;
        /// <summary>
        /// The result reports only whether the marker file was found, and InitApp's return value is
        /// not checked. When the file exists, the saved drive text replaces strDataDrive and
        /// requests are accepted again.
        /// </summary>
        internal static bool InitializeFromDisk()
        {
            bool result = false;
            if (File.Exists(drivePath))
            {
                InitApp();
                strDataDrive = File.ReadAllText(drivePath);
                bAcceptingRq = true;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Call SetRqDataDrive first, because enabling saves the current strDataDrive to the marker
        /// file. Disabling deletes the file, so a later InitializeFromDisk finds nothing. The
        /// method returns false either way, so callers read the state through IsAcceptingRq.
        /// </summary>
        public static bool EnableAcceptRq(bool bAccept)
        {
            bAcceptingRq = bAccept;
            if (bAcceptingRq)
            {
                File.WriteAllText(drivePath, strDataDrive);
            }
            else
            {
                File.Delete(drivePath);
            }
            return false;
        }
        public static bool IsAcceptingRq()
        {
            return bAcceptingRq;
        }
        /// <summary>
        /// Releases the current company, reinitializes it with an empty name and starts a fresh
        /// session. The controller must already exist, so InitApp has to have run. The method
        /// returns false either way.
        /// </summary>
        public static bool ResetRqAcceptState()
        {
            theController.aCompany.Release();
            theController.aCompany.Init("");
            theController.Session = new mbAPISessionData();
            return false;
        }
        /// <summary>
        /// Only the first two characters are kept and then trimmed. For example, "D:\Data" becomes
        /// "D:", and that passes because D lies between A and Z and the second character is a
        /// colon. " c:" becomes "c", which has length 1 and is rejected. The drive is stored as
        /// given, without changing its case.
        /// </summary>
        public static bool SetRqDataDrive(string strDrive)
        {
            strDrive = strDrive.Substring(0, Math.Min(strDrive.Length, 2)).Trim();
            if (strDrive.Length < 2)
            {
                return false;
            }
            // The letter check compares the uppercased first character as a string against "A" and
            // "Z", so digits and punctuation fail. The second character must be a colon.
            if ((strDrive.Substring(0, Math.Min(strDrive.Length, 1)).ToUpper().CompareTo("A") < 0) || (strDrive.Substring(0, Math.Min(strDrive.Length, 1)).ToUpper().CompareTo("Z") > 0) || (strDrive[1].ToString().ToUpper() != (":")))
            {
                return false;
            }
            else
            {
                strDataDrive = strDrive;
                return true;
            }
        }
        /// <summary>
        /// Cleans up the database layer first and then deletes seven temporary tables from the API
        /// temp folder.
        /// </summary>
        public static void EndApp()
        {
            mbAPIdbs.dbsCleanup();

            UACManager.DeleteFoxProTableFromTempLocation("OBJKEY", PathHelper.ApiTempFileFolder);
            UACManager.DeleteFoxProTableFromTempLocation("OBJLIB", PathHelper.ApiTempFileFolder);
            UACManager.DeleteFoxProTableFromTempLocation("OBJRUL", PathHelper.ApiTempFileFolder);
            UACManager.DeleteFoxProTableFromTempLocation("CONSTR", PathHelper.ApiTempFileFolder);
            UACManager.DeleteFoxProTableFromTempLocation("CONDTN", PathHelper.ApiTempFileFolder);
            UACManager.DeleteFoxProTableFromTempLocation("VENUMS", PathHelper.ApiTempFileFolder);
            UACManager.DeleteFoxProTableFromTempLocation("FLDLIB", PathHelper.ApiTempFileFolder);

            // The first collection frees objects that are unreachable. Waiting for finalizers and
            // collecting again frees objects that only their finalizers were keeping alive.
            // GetTotalMemory(true) also collects before it returns.
            GC.GetTotalMemory(false);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.GetTotalMemory(true);
        }
        public static string SuperUsrName { get; set; } = string.Empty;

        /// <summary>
        /// Set to true only at the end of a fully successful InitApp.
        /// </summary>
        public static bool IsAppInit { get; set; } = false;

        public static int AppMajorVersion { get; set; } = 0;

        public static int AppMinorVersion { get; set; } = 0;

        public static bool UseSchemaValidation { get; set; } = false;

        public static mbAPIController GetController()
        {
            return theController;
        }
        public static mbAPISessionData GetSession()
        {
            mbAPISessionData rv = null;
            if (theController != null)
            {
                rv = theController.Session;
            }
            return rv;
        }
        public static mbAPIFieldLibrary GetFldLib()
        {
            mbAPIFieldLibrary rv = null;
            if (theController != null)
            {
                rv = theController.mb7FieldLib;
            }
            return rv;
        }
        public static string GetDBPath()
        {
            string rv = string.Empty;
            rv = "";
            // Returns an empty string until a controller with a company exists; otherwise it
            // returns the company's path.
            if ((theController != null) && (theController.aCompany != null))
            {
                rv =theController.aCompany.path;
            }	
            return rv;
        }

        public static string CurDte()
        {
            return MBDate.CurDte();
        }
        /// <summary>
        /// strRelObj must have the form "table.field" and is split at its first dot. The value is
        /// made into a literal by fmtSqlValue using that field's type; for a date field, hyphens
        /// become slashes and the value is wrapped in # marks. The result is true when the select
        /// returns at least one row. An empty strRelObj gives false.
        /// </summary>
        public static bool isValidRelFldValue(string strRelObj, string strData)
        {
            bool rv = false;
            if (strRelObj.Length == 0)
            {
                return rv;
            }
            string strTbl = strRelObj.Substring(0, strRelObj.IndexOf('.'));
            string strFld = strRelObj.Substring(strRelObj.IndexOf('.') + 1);
            string strValue = fmtSqlValue(strData, strTbl, strFld);
            string strSql = "select " + strFld + " from " + strTbl + " where " + strFld + " = " + strValue;
            mbAPIResultset rs = new mbAPIResultset();
            bool bExecSql = true;
            rs.openSQL(strSql, bExecSql);
            if (rs.RowCount > 0)
            {
                rv = true;
            }
            return rv;
        }
        /// <summary>
        /// Selects the table's field at its first index and matches the key fields against strVals
        /// through fmtObjRefSql. The values are inserted as they are, so they must already be SQL
        /// literals. Index 0 of strVals is skipped, because fmtKeyValSql pairs keys from index 1.
        /// The result is true when at least one row matches.
        /// </summary>
        public static bool isValidCompoundFK(string strRelTbl, string[] strVals)
        {
            bool rv = false;
            mbAPIFieldLibrary fldLib = GetFldLib();
            string strFlds = fldLib.field(string.Empty, strRelTbl, fldLib.GetFirstTableIndex(strRelTbl));
            string strSql = fmtObjRefSql(strRelTbl, ref strVals, strFlds);
            mbAPIResultset rs = null;
            if (strSql.Length > 0)
            {
                rs = new mbAPIResultset();
                bool bExecSql = true;
                rs.openSQL(strSql, bExecSql);
                if (rs.RowCount > 0)
                {
                    rv = true;
                }
                rs = null;
            }
            return rv;
        }
        /// <summary>
        /// When no field list is given it selects "*". For the "routin" table, the key definitions
        /// are resized to the length of strVals and the last slot is named "routbl". For example,
        /// values with upper bound 3 give four definitions: slots 0 to 2 are copied from the
        /// library and slot 3 is "routbl".
        /// </summary>
        public static string fmtObjRefSql(string strTbl, ref string[] strVals, string strFlds)
        {
            if (strFlds.Trim().Length == 0)
            {
                strFlds = "*";
            }
            string[] strDefs = new string[1];
            strDefs = GetFldLib().KeyFieldDef(strTbl);
            if (string.Compare(strTbl.ToLower(), "routin") == 0)
            {
                string[] resizedDefs = new string[strVals.GetUpperBound(0) + 1];
                if (strDefs != null)
                {
                    Array.Copy(strDefs, resizedDefs, Math.Min(strDefs.Length, resizedDefs.Length));
                }
                strDefs = resizedDefs;
                strDefs[strVals.GetUpperBound(0)] = "routbl";
            }
            return fmtKeyValSql(strDefs, strVals, strTbl, strFlds);
        }
        public static string fmtObjRefSql(string strTbl, ref string[] strVals)
        {
            return fmtObjRefSql(strTbl, ref strVals, string.Empty);
        }
        /// <summary>
        /// Pairs strDefs[i] with strVals[i] from index 1 up to the smaller upper bound, so index 0
        /// of both arrays is ignored. For example, defs {_, "a", "b"} and values {_, "'X'", "5"} on
        /// table t, where a is a string and b is numeric, give "Select * From t Where  UCase$(t.a)
        /// = 'X'  And  t.b = 5". If either bound is 0, nothing follows "Where".
        /// </summary>
        public static string fmtKeyValSql(string[] strDefs, string[] strVals, string strTbl, string strFlds)
        {
            System.Text.StringBuilder theBuilder = new System.Text.StringBuilder();
            theBuilder.Append(string.Empty);
            int intUBound1 = 0;
            int intUBound2 = 0;
            intUBound1 = strDefs.GetUpperBound(0);
            intUBound2 = strVals.GetUpperBound(0);
            if (intUBound1 > intUBound2)
            {
                intUBound1 = intUBound2;
            }
            for (int i = 1; i <= intUBound1; i++)
            {
                //Key fields 2 thru n are an "and" condition
                if ((theBuilder.ToString().Length > 0))
                {
                    theBuilder.Append("  And ");
                }
                if (GetFldLib().isStringType(strTbl + "." + strDefs[i]))
                {
                    // In atchmt only, a tblnme value is quoted here: it is uppercased, its single
                    // quotes are doubled, and it is wrapped as 'VALUE '. Every other string value
                    // is appended as it arrives.
                    if (strTbl.ToLower() == "atchmt" && strDefs[i].ToLower() == "tblnme")
                    {
                        theBuilder.Append(" UCase$(" + strTbl + "." + strDefs[i] + ") = '" + strVals[i].ToUpper().Replace("'", "''") + " '");
                    }
                    else
                    {
                        theBuilder.Append(" UCase$(" + strTbl + "." + strDefs[i] + ") = " + strVals[i]);
                    }
                }
                else
                {
                    // Non-string key fields become plain equalities, except that atchmt.recnum is
                    // left out of the clause.
                    if (strTbl.ToLower() != "atchmt" || (strTbl.ToLower() == "atchmt" && strDefs[i].ToLower() != "recnum"))
                    {
                        theBuilder.Append(" " + strTbl + "." + strDefs[i] + " = " + strVals[i]);
                    }
                }
            }
            string strSql = "Select " + strFlds + " From " + strTbl + " Where " + theBuilder.ToString();
            return strSql;
        }
        /// <summary>
        /// Formats a value as a query literal based on the field's type in the library. A date has
        /// hyphens turned into slashes, any # marks removed and the result wrapped in #, so an
        /// empty date becomes "##". A string is padded to the field length, its quotes are doubled
        /// and it is closed with a space before the final quote. A number goes through Str_Num_Val.
        /// Values of any other type come back unchanged.
        /// </summary>
        public static string fmtSqlValue(string strVal, string strTbl, string strFld)
        {
            string strValue = strVal;
            if ((GetFldLib().isDateType(strTbl + "." + strFld)))
            {
                if (strValue != "")
                {
                    strValue = strValue.Replace("-", "/");
                }
                strValue = "#" + strValue.Replace("#", "") + "#";
            }
            else if (GetFldLib().isStringType(strTbl + "." + strFld))
            {
                int intLength = GetFldLib().length(strTbl + "." + strFld);
                strValue = "'" + MBString.Str_Pad_Wrd(strVal, intLength).Replace("'", "''") + " '";
            }
            else if ((GetFldLib().isNumType(strTbl + "." + strFld)))
            {
                strValue = MBString.Str_Num_Val(strValue).ToString();
            }
            return strValue;
        }
        /// <summary>
        /// Builds the stored form instead of a query literal. Dates go through MBDate's format and
        /// conversion. Strings are padded with spaces and then cut to the exact field length: with
        /// length 6, "AB" becomes "AB    " and "ABCDEFGH" becomes "ABCDEF". Numbers go through
        /// Str_Num_Val.
        /// </summary>
        public static string fmtRawValue(string strVal, string strTbl, string strFld)
        {
            string strValue = strVal;
            if ((GetFldLib().isDateType(strTbl + "." + strFld)))
            {
                if (strValue != "")
                {
                    strValue = strValue.Replace("-", "/");
                }
                strValue = MBDate.FormatDate(strValue);
                strValue = MBDate.ConvertToCodebase(strValue);
            }
            else if (GetFldLib().isStringType(strTbl + "." + strFld))
            {
                strValue = strValue + new string(' ', GetFldLib().length(strTbl + "." + strFld));
                strValue = strValue.Substring(0, Math.Min(strValue.Length, GetFldLib().length(strTbl + "." + strFld)));
            }
            else if ((GetFldLib().isNumType(strTbl + "." + strFld)))
            {
                strValue = MBString.Str_Num_Val(strValue).ToString();
            }
            return strValue;
        }

        /// <summary>
        /// Slot 0 holds the header table and slots 1 to n hold the lines tables in the handler's
        /// order. For example, two lines tables give an array of three names.
        /// </summary>
        public static string[] getObjTables(mbAPIDataHandler dh)
        {
            string[] rv = new string[(dh.LinesTableCount + 1)];
            rv[0] = dh.HeaderTableName;
            for (int i = 0; i <= dh.LinesTableCount - 1; i++)
            {
                rv[(i + 1)] = dh.get_LinesTableName(i);
            }
            return rv;
        }
        public static string fixStringData(string str)
        {
            string strChk = string.Empty;
            int intCode = 0;
            System.Text.StringBuilder tmpStr = new System.Text.StringBuilder(str);
            for (int i = 1; i <= str.Length; i++)
            {
                strChk = str[i - 1].ToString();
                intCode = strChk[0];
                if (((intCode < 32 && intCode != 0 && intCode != 9 && intCode != 10 && intCode != 13) || intCode > 255))
                {
                    tmpStr.Replace((char)intCode, ' ');
                }
            }
            return tmpStr.ToString();
        }
        /// <summary>
        /// For each child of the ObjectRef element, removes the direct child of xmlCurrElem that
        /// has the same local name. Each name needs a matching element child, because a null result
        /// passed to RemoveChild throws. The list is taken from ObjectRef, so removing its siblings
        /// does not change the count.
        /// </summary>
        public static void removeKeyFieldFromXml(XmlElement xmlCurrElem)
        {
            string strNmCurrElem = string.Empty;
            XmlElement currElem = null;
            XmlNodeList xmlNodeList = xmlCurrElem.SelectNodes("./ObjectRef/*");
            int intNL = xmlNodeList.Count;
            for (int i = 0; i <= intNL - 1; i++)
            {
                strNmCurrElem = xmlNodeList[i].LocalName;
                currElem = (XmlElement)xmlCurrElem.SelectSingleNode("./" + strNmCurrElem);
                xmlCurrElem.RemoveChild(currElem);
                currElem = null;
            }
        }
        /// <summary>
        /// Removes as many leading children from the line element as the header element has
        /// children. For example, a header with two children removes the first two children of the
        /// line. Each removed node must be an XmlElement because of the cast.
        /// </summary>
        public static void removeHeaderKeyFromLineXml(XmlElement xmlHeaderElem, XmlElement xmlLineElem)
        {
            XmlElement currElem = null;
            //asume that the first child of xmlLineElem is the key.
            for (int i = 1; i <= xmlHeaderElem.ChildNodes.Count; i++)
            {
                currElem = (XmlElement)xmlLineElem.ChildNodes.Item(0);
                xmlLineElem.RemoveChild(currElem);
                currElem = null;
            }
        }
        /// <summary>
        /// Both IDs are needed. For message m and request r the key is "MsgID:m~RqID:r"; if either
        /// is empty the result is empty.
        /// </summary>
        public static string fmtMsgRqKey(string strMsgID, string strRqID)
        {
            if ((strMsgID.Length > 0) && (strRqID.Length > 0))
            {
                return fmtMsgIDKey(strMsgID) + "RqID:" + strRqID;
            }
            return "";
        }
        /// <summary>
        /// A non-empty ID gives "MsgID:&lt;id&gt;~", and the tilde separates it from the request
        /// part that fmtMsgRqKey adds.
        /// </summary>
        public static string fmtMsgIDKey(string strMsgID)
        {
            if (strMsgID.Length > 0)
            {
                return "MsgID:" + strMsgID + "~";
            }
            return "";
        }
        /// <summary>
        /// Returns an empty string when the node has no attribute collection or the attribute is
        /// missing.
        /// </summary>
        public static string getAttrValue(XmlNode aNode, string strAttrName)
        {
            string rv = string.Empty;
            rv = "";
            if (aNode.Attributes == null)
            {
                return rv;
            }
            XmlNode nodeAttr = aNode.Attributes.GetNamedItem(strAttrName);
            if (nodeAttr != null)
            {
                rv = nodeAttr.InnerText;
            }
            return rv;
        }
        /// <summary>
        /// Adds one element to nodeObjRef for each key position from 1 up to the smaller upper
        /// bound, skipping positions whose XML tag or value is empty. Date and time keys are first
        /// turned into their XML forms. The elements are created with no namespace. The return
        /// value is the number of key positions considered, or 0 when the field library does not
        /// exist yet.
        /// </summary>
        public static int fmtObjRefNode(XmlNode nodeObjRef, string[] strVals, string strTbl)
        {
            XmlNode nodeKey = null;
            string strKey = string.Empty;
            mbAPIFieldLibrary fldLib = GetFldLib();
            if (fldLib == null)
            {
                return 0;
            }
            string[] strDefs = new string[1];
            strDefs = fldLib.KeyFieldDef(strTbl);
            int intUBound1 = strDefs.GetUpperBound(0);
            int intUBound2 = strVals.GetUpperBound(0);
            if (intUBound1 > intUBound2)
            {
                intUBound1 = intUBound2;
            }
            string strValue = string.Empty;
            for (int i = 1; i <= intUBound1; i++)
            {
                strKey = fldLib.XmlTag(strTbl + "." + strDefs[i]);
                if ((strKey.Trim().Length > 0) && strVals[i].Length > 0)
                {
                    nodeKey = nodeObjRef.OwnerDocument.CreateNode(XmlNodeType.Element, strKey, "");
                    if ((fldLib.isDateType(strTbl + "." + strDefs[i])))
                    {
                        strValue = fmtMBDate2XMLDate(strVals[i]);
                    }
                    else if ((fldLib.isTimeType(strTbl + "." + strDefs[i])))
                    {
                        strValue = fmtMBTime2XMLTime(strVals[i]);
                    }
                    else
                    {
                        strValue = strVals[i];
                    }
                    nodeKey.InnerText = strValue;
                    nodeObjRef.AppendChild(nodeKey);
                }
            }
            return intUBound1;
        }
        /// <summary>
        /// Needs at least one value at index 1, a handler, and a table that the handler knows as a
        /// lines table. Otherwise it returns false. Query definitions and values are paired from
        /// index 1 and put with date conversion, marked as a modification. The results of the
        /// individual puts are ignored, and any exception gives false.
        /// </summary>
        public static bool putLinesKeys2DH(string strLineTbl, ref mbAPIDataHandler dh, string[] strVals)
        {
            bool rv = false;
            try
            {
                if (strVals.GetUpperBound(0) < 1)
                {
                    return rv;
                }
                if (dh == null)
                {
                    return rv;
                }
                if (!dh.isLineTable(strLineTbl))
                {
                    return rv;
                }
                string[] strDefs = new string[1];
                strDefs = dh.bldLinesQryDefs(strLineTbl);
                int intUBound1 = 0;
                int intUBound2 = 0;
                intUBound2 = strVals.GetUpperBound(0);
                intUBound1 = strDefs.GetUpperBound(0);
                if (intUBound1 > intUBound2)
                {
                    intUBound1 = intUBound2;
                }
                for (int i = 1; i <= intUBound1; i++)
                {
                    putDHField(strLineTbl, strDefs[i], strVals[i], dh);
                }
                return true;
            }
            catch
            {
                return rv;
            }
        }
        /// <summary>
        /// Fields unknown to the library (Order is -1) are skipped and give false. When
        /// bConvertDate is set, XML dates and times are turned into the edition's display forms
        /// first. The value is trimmed, and the handler receives the inverse of bMod.
        /// </summary>
        public static bool putDHField(string strTbl, string strField, string strValue, mbAPIDataHandler dh, bool bConvertDate, bool bMod)
        {
            bool rv = false;
            if (GetFldLib().Order(strTbl + "." + strField) != -1)
            {
                if ((bConvertDate))
                {
                    if ((GetFldLib().isDateType(strTbl + "." + strField)))
                    {
                        strValue = fmtXMLDate2MBDate(strValue);
                    }
                    else if ((GetFldLib().isTimeType(strTbl + "." + strField)))
                    {
                        strValue = fmtXMLTime2MBTime(strValue);
                    }
                }

                if (GetFldLib().isMemoType(strTbl + "." + strField))
                {
                    if (strValue != "")
                    {
                        // Leading line breaks are dropped, and every remaining break becomes "|".
                        // CRLF is replaced first so that it yields a single bar: "a\r\nb\nc"
                        // becomes "a|b|c".
                        while (strValue.StartsWith("\r") || strValue.StartsWith("\n"))
                        {
                            strValue = strValue.Substring(1);
                        }
                        strValue = strValue.Replace("\r\n", "|");
                        strValue = strValue.Replace("\n", "|");
                        strValue = strValue.Replace("\r", "|");
                    }
                }
                rv = dh.PutValue(strTbl + "." + strField, strValue.Trim(), !bMod);
            }
            return rv;
        }
        /// <summary>
        /// Treats the put as a modification by default.
        /// </summary>
        public static bool putDHField(string strTbl, string strField, string strValue, mbAPIDataHandler dh, bool bConvertDate)
        {
            return putDHField(strTbl, strField, strValue, dh, bConvertDate, true);
        }
        /// <summary>
        /// The shortest form converts dates and times and treats the put as a modification.
        /// </summary>
        public static bool putDHField(string strTbl, string strField, string strValue, mbAPIDataHandler dh)
        {
            const bool convertDate = true;
            const bool bMod = true;
            return putDHField(strTbl, strField, strValue, dh, convertDate, bMod);
        }
        /// <summary>
        /// Returns -1 when the name does not end in "Rq" or has no known verb, 3 when a
        /// data-handler verb names an unknown object, and 0 otherwise. requestID is read first, so
        /// the caller has it even when parsing fails. For example, "JobQryRq" gives object "Job"
        /// and verb "Qry".
        /// </summary>
        public static int parseRqNode(XmlNode node, ref string strObj, ref string strVerb, ref string strRqID)
        {
            int rv = 0;
            rv = -1;
            strRqID = getAttrValue(node, "requestID");
            string strNodeName = node.LocalName;
            if (!strNodeName.EndsWith("Rq"))
            {
                return rv;
            }
            strNodeName = strNodeName.Substring(0, strNodeName.Length - 2);
            // An AddNext may name what it carries after the verb (JobAddNextWithCustomJobStatus).
            if (strNodeName.IndexOf("AddNext") > 0)
            {
                strVerb = "AddNext";
                strObj = strNodeName.Substring(0, strNodeName.IndexOf("AddNext"));
            }
            else
            {
                // Outside AddNext, the verb is always the last three characters. "JobAddRq" gives
                // "Add". "AddNextRq" has AddNext at position 0, so it reaches this branch, and
                // "ext" is rejected.
                strVerb = strNodeName.Substring(strNodeName.Length- Math.Min(strNodeName.Length, 3));
                if (!isMbApiVerb(strVerb))
                {
                    return rv;
                }
                strObj = strNodeName.Substring(0, strNodeName.Length - 3);
            }
            // Run and Get are API verbs but not data-handler verbs, so their object names are not
            // checked here.
            if ((isDHVerb(strVerb)) && (!isValidObjType(strObj)))
            {
                return 3;
            }
            return 0;
        }
        /// <summary>
        /// CashReceipt is accepted without a library lookup. Any other name must have an object
        /// index above 0. A missing library or an exception gives false.
        /// </summary>
        private static bool isValidObjType(string strObj)
        {
            //Function doesn't check object out for security or whatever;
            //it just returns whether or not the passed in string looks like a
            //valid type of an object.
            try
            {
                mbAPIFieldLibrary fldLib = null;
                fldLib = GetFldLib();
                if (fldLib == null)
                {
                    return false;
                }
                if (isCashReceiptObj(strObj))
                {
                    return true;
                }
                int i = 0;
                i = (fldLib.getObjIndex(strObj));
                return (i > 0);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The message is the resource string "str" followed by the code number. Extra text is
        /// added in parentheses, so code n with "x" gives "&lt;text of strn&gt; (x)". The code is
        /// written as the numeric value of the enum.
        /// </summary>
        public static void addStatusAttributes(XmlElement xmlElem, enumErrorNumber id, string severity, string strAdditionalMessage)
        {
            string sMsg = string.Empty;

            if (strAdditionalMessage == "")
            {
                sMsg = loadErrorString((int)id);
            }
            else
            {
                sMsg = loadErrorString((int)id) + " (" + strAdditionalMessage + ")";
            }
            int code = (int)id;
            xmlElem.SetAttribute("statusCode", code.ToString());
            xmlElem.SetAttribute("statusMessage", sMsg);
            xmlElem.SetAttribute("statusSeverity", severity);
        }
        public static void addStatusAttributes(XmlElement xmlElem, enumErrorNumber id, string severity)
        {
            addStatusAttributes(xmlElem, id, severity, "");
        }

        /// <summary>
        /// Any exception from the lookup is swallowed, and the method returns whatever msg holds at
        /// that point.
        /// </summary>
        public static string loadErrorString(int nErrID)
        {
            string msg = string.Empty;
            try
            {
                msg = My.Resources.Resources.ResourceManager.GetString($"str{nErrID}");
            }
            catch
            {

            }
            return msg;

        }
        public static bool FileExists(string name)
        {
            //'/ Purpose:  Checks to see if specified file name exists.
            //'/ Accepts:  name - name of a file.
            //'/ Returns:  True or false.
            return Mod_fil.Exist(name);
        }
        /// <summary>
        /// A line object is resolved to its header object, because the opt-in flag is stored per
        /// header. Only an exact "Y" counts as opted in.
        /// </summary>
        public static bool isObjOptedIn(string strObj)
        {
            string strHdrObjName = string.Empty;
            if (GetFldLib().isLineTblObj(strObj))
            {
                strHdrObjName = GetFldLib().getLineObjHdrName(strObj);
            }
            else
            {
                strHdrObjName = strObj;
            }
            string strOptIn = GetFldLib().getOptin(strHdrObjName);
            return (strOptIn == "Y");
        }
        /// <summary>
        /// Reads the object's three menu positions from the session's field library and asks the
        /// group check for the user's rights, which fills the four flags. A Del also needs access
        /// to every field of the object's table. Qry, Get and Run rely only on the group check. The
        /// supervisor name is compared after trimming and uppercasing.
        /// </summary>
        public static bool hasObjAccess(mbAPISessionData objSession, string ObjName, string strVerb)
        {
            bool Read = false;
            bool Add = false;
            bool Mod = false;
            bool Del = false;
            bool rv = false;
            mbAPIFieldLibrary flFldLib = objSession.FieldLibrary;
            int iMenu1 = flFldLib.menu1(ObjName);
            int iMenu2 = flFldLib.menu2(ObjName);
            int iMenu3 = flFldLib.menu3(ObjName);
            flFldLib = null;
            rv = ModuleVfy.Dbs_Vfy_Grp_Internal((iMenu1), (iMenu2), (iMenu3), objSession.userName, objSession.userGroups, ref Add, ref Mod, ref Del, ref Read);
            // The flags come back in the group's order: save, void, change period, print checks.
            // Add and Mod need the save right, as in the main program; the supervisor always may.
            if (rv && (strVerb == "Add" || strVerb == "AddNext" || strVerb == "Mod") && objSession.userName.Trim().ToUpper() != "SUPERVISOR")
            {
                rv = Add;
            }
            if ((rv) && strVerb == "Del")
            {
                rv = hasAllFldsAccess(objSession, ObjName, strVerb);
            }
            return rv;
        }
        /// <summary>
        /// Maps the XML table and column names to library names before checking.
        /// </summary>
        public static bool hasFldAccess(mbAPISessionData objSession, string tableXmlName, string colXmlName, string verb)
        {
            string dotName = string.Empty;
            mbAPIFieldLibrary libFld = objSession.FieldLibrary;
            string strTbl = libFld.Table(tableXmlName);
            string strFld = libFld.field(colXmlName, strTbl);
            if (strFld == "")
            {
                //assume we're checking for alpha, return true
                return true;
            }
            dotName = strTbl + "." + strFld;
            return hasFldAccessWithDotName(objSession, dotName, verb);
        }
        /// <summary>
        /// Access needs two checks to pass: the field must not be hidden at the gate's level, and
        /// the group security string must allow one of the user's groups.
        /// </summary>
        public static bool hasFldAccessWithDotName(mbAPISessionData objSession, string tableDotName, string verb)
        {
            bool rv = false;
            rv = hasGKFieldAccess(tableDotName);
            if (!rv)
            {
                return rv;
            }
            mbAPIFieldLibrary libFld = objSession.FieldLibrary;
            string strSecurity = libFld.GroupSecurity(tableDotName);
            return ModuleVfy.Dbs_Scr_Lst_Modified(ref strSecurity, objSession.userGroups);
        }
        public static bool hasGKFieldAccess(string tableDotName)
        {
            bool rv = false;
            const int hideLevel = 10;
            rv = Mod_Gate.GK_Lod_Obj(hideLevel, tableDotName, 0, "");
            return rv;
        }
        /// <summary>
        /// The object's fields sit at consecutive library indexes, starting at the table's first
        /// index and counting TableRecords entries. Checking stops at the first field that is
        /// denied. An object with no table gives false, and a table with no fields gives true.
        /// </summary>
        public static bool hasAllFldsAccess(mbAPISessionData objSession, string ObjName, string strVerb)
        {
            bool rv = false;
            string strFldName = string.Empty;
            string strTableName;
            int intFldIdx;
            int intTblCnt;
            strTableName = GetFldLib().Table(ObjName);
            if (strTableName.Length == 0)
            {
                return false;
            }
            //iterate through each field of the table
            intFldIdx = GetFldLib().GetFirstTableIndex(strTableName);
            intTblCnt = GetFldLib().TableRecords(strTableName);
            for (int i = intFldIdx; i <= intFldIdx + intTblCnt - 1; i++)
            {
                strFldName = GetFldLib().field(string.Empty, string.Empty, i);
                rv = hasFldAccessWithDotName(objSession, strTableName + "." + strFldName, strVerb);
                if (!rv)
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// These seven verbs are recognized by request parsing.
        /// </summary>
        public static bool isMbApiVerb(string strVerb)
        {
            bool rv = false;
            if (strVerb == "Add" || strVerb == "AddNext" || strVerb == "Mod" || strVerb == "Del" || strVerb == "Qry" || strVerb == "Run" || strVerb == "Get")
            {
                rv = true;
            }
            return rv;
        }
        /// <summary>
        /// Verbs that operate on an object through the data handler; Run and Get are left out.
        /// </summary>
        public static bool isDHVerb(string strVerb)
        {
            bool rv = false;
            if (strVerb == "Add" || 
                strVerb == "AddNext" || 
                strVerb == "Mod" || 
                strVerb == "Del" || 
                strVerb == "Qry")
            {
                rv = true;
            }
            return rv;
        }
        /// <summary>
        /// Only CashReceipt and ARInvoice count, and the comparison is case-sensitive.
        /// </summary>
        public static bool isGLObj(string strObjName)
        {
            bool rv = false;
            if ((isCashReceiptObj(strObjName)))
            {
                rv = true;
            }
            else
            {
                string srtValue = strObjName;

                if (srtValue == "ARInvoice")
                {
                    rv = true;
                }
                else
                {
                    rv = false;
                }
            }
            return rv;
        }
        public static bool isCashReceiptObj(string strObjName)
        {
            bool rv = false;
            string srtValue = strObjName;

            if (srtValue == "CashReceipt")
            {
                rv = true;
            }
            else
            {
                rv = false;
            }

            return rv;
        }
        /// <summary>
        /// A missing element or handler gives false and writes nothing. Codes from 500 to 999 are
        /// written as statusCode 0 with severity Warning. The handler's error is reset to 0 only
        /// after its message is copied. Codes below 500 are Info and codes of 1000 and above are
        /// Error. For example, 750 gives code "0", severity "Warning" and a cleared handler.
        /// </summary>
        public static bool errHandlerToXml(mbAPIErrorHandler errObj, XmlElement xmlElem)
        {
            //All error conditions will be translated into
            //statusMessage, statusCode, and statusSeverity.
            //Warnings, or information statements are always
            //mapped to statusSeverity = 'Info'.
            bool rv = false;
            if (xmlElem == null)
            {
                return rv;
            }
            if (errObj == null)
            {
                return rv;
            }
            rv = true;
            int errCode = errObj.GetErrorCode();
            int xmlCode = errCode;
            if (errCode >= 500 && errCode <= 999)
            {
                xmlCode = 0;
            }
            xmlElem.SetAttribute("statusCode", xmlCode.ToString());
            xmlElem.SetAttribute("statusMessage", errObj.GetErrorMsg());
            if (errCode >= 500 && errCode <= 999)
            {
                errObj.SetError(0);
            }
            if (errCode < 500)
            {
                xmlElem.SetAttribute("statusSeverity", "Info");
            }
            else if (errCode < 1000)
            {
                xmlElem.SetAttribute("statusSeverity", "Warning");
            }
            else
            {
                xmlElem.SetAttribute("statusSeverity", "Error");
            }
            return rv;
        }
        /// <summary>
        /// Chooses by length alone. Six characters are taken as a table name. Thirteen are taken as
        /// a six-character table, a dot and a six-character field, as in "abcdef.ghijkl". Any other
        /// length gives an empty string.
        /// </summary>
        public static string translateContextStringToXml(string inpName)
        {
            //Input can be either a table dot field or a a foxpro table
            //name.  Based on input the function will search and return
            //an Object.Field name or an Object name, both xml formatted.
            int strLength = inpName.Length;
            if (strLength == 6)
            {
                return GetFldLib().getObjNameByTable(inpName);
            }
            else if (strLength == 13)
            {
                return translateTableDotToXml(inpName);
            }
            return "";
        }
        /// <summary>
        /// The field must exist in the library. The object is found from the first six characters,
        /// and the result is "Object.XmlTag", or empty when no object matches.
        /// </summary>
        public static string translateTableDotToXml(string inpName)
        {
            bool bFldOK = GetFldLib().isField(inpName);
            string strObj = string.Empty;
            if (!bFldOK)
            {
                return "";
            }
            strObj = GetFldLib().getObjNameByTable(inpName.Substring(0, Math.Min(inpName.Length, 6)));
            if (strObj != "")
            {
                return strObj + "." + GetFldLib().XmlTag(inpName);
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Splits the name into its first six characters (table) and last six characters (field).
        /// UsrAdd's -1, 0 and 1 map to invalid input, add not allowed, and add key required. Any
        /// other value is treated as invalid input.
        /// </summary>
        public static enumAddKey getAddKeyRelationship(string strTableDotName)
        {
            int intRV = GetFldLib().UsrAdd(strTableDotName.Substring(0, Math.Min(strTableDotName.Length, 6)), strTableDotName.Substring(strTableDotName.Length - Math.Min(strTableDotName.Length, 6)));
            if (intRV == -1)
            {
                return enumAddKey.eInvalidInput;
            }
            else if (intRV == 0)
            {
                return enumAddKey.eAddNotAllowed;
            }
            else if (intRV == 1)
            {
                return enumAddKey.eAddKeyRequired;
            }
            return enumAddKey.eInvalidInput;
        }
        /// <summary>
        /// Needs at least 10 characters and uses only the last 10, with hyphens turned into
        /// slashes. "YYYY-MM-DD" becomes "MM/DD/YYYY" for the USA edition or a non-Canadian date
        /// format, and "DD/MM/YYYY" otherwise.
        /// </summary>
        public static string fmtXMLDate2MBDate(string STRDATE)
        {
            if (STRDATE.Length < 10)
            {
                return string.Empty;
            }
            string FMT_DATE = STRDATE.Replace("-", "/");
            FMT_DATE = FMT_DATE.Substring(FMT_DATE.Length - Math.Min(FMT_DATE.Length, 10));
            if (Mod_Gate.GetProductEdition() == ProductEdition.USA || !DataFunctions.IsCanadaDateFormat())
            {
                FMT_DATE = FMT_DATE.Substring(FMT_DATE.Length - Math.Min(FMT_DATE.Length, 5)) + "/" + FMT_DATE.Substring(0, Math.Min(FMT_DATE.Length, 4));
            }
            else
            {
                FMT_DATE = FMT_DATE.Substring(FMT_DATE.Length - 2) + "/" + FMT_DATE.Substring(FMT_DATE.Length - Math.Min(FMT_DATE.Length, 5), 2) + "/" + FMT_DATE.Substring(0, Math.Min(FMT_DATE.Length, 4));
            }
            return FMT_DATE;
        }
        /// <summary>
        /// Reverses fmtXMLDate2MBDate: "MM/DD/YYYY" becomes "YYYY-MM-DD", or in Canadian format
        /// "DD/MM/YYYY" does. The result must be at least 10 characters with hyphens at positions 4
        /// and 7, otherwise it is empty. For example, a short "1-5-YYYY" becomes "YYYY-1-5-Y", and
        /// that fails because position 7 is not a hyphen.
        /// </summary>
        public static string fmtMBDate2XMLDate(string STRDATE)
        {
            string rv = string.Empty;
            rv = "";
            if (STRDATE == "")
            {
                return rv;
            }
            string FMT_DATE = STRDATE.Replace("/", "-");
            if (Mod_Gate.GetProductEdition() == ProductEdition.USA || !DataFunctions.IsCanadaDateFormat())
            {
                FMT_DATE = FMT_DATE.Substring(FMT_DATE.Length - Math.Min(FMT_DATE.Length, 4)) + "-" + FMT_DATE.Substring(0, Math.Min(FMT_DATE.Length, 5));
            }
            else
            {
                FMT_DATE = FMT_DATE.Substring(FMT_DATE.Length - Math.Min(FMT_DATE.Length, 4)) + "-" + FMT_DATE.Substring(FMT_DATE.Length - Math.Min(FMT_DATE.Length, 7), 2) + "-" + FMT_DATE.Substring(0, Math.Min(FMT_DATE.Length, 2));
            }
            if (FMT_DATE.Length < 10)
            {
                return rv;
            }
            char chTmp = FMT_DATE[4];
            if ((chTmp.ToString() != "-" || FMT_DATE[7].ToString() != "-"))
            {
                return rv;
            }
            return FMT_DATE;
        }
        /// <summary>
        /// Turns a 24-hour "HH:MM:SS" into "h:MM AM" or "h:MM PM" without padding the hour:
        /// "06:02:39" gives "6:02 AM", "00:15:00" gives "12:15 AM", "12:30:00" gives "12:30 PM" and
        /// "13:45:00" gives "1:45 PM". Inputs under 5 characters give an empty string, and a
        /// non-numeric hour makes int.Parse throw.
        /// </summary>
        public static string fmtXMLTime2MBTime(string strTime)
        {
            string strRetTime = string.Empty; //time is in the format: 06:02:39
            int hour = 0;
            if (strTime.Length < 5)
            {
                strRetTime = "";
            }
            else
            {
                hour = int.Parse(strTime.Substring(0, Math.Min(strTime.Length, 2)));
                if (hour > 11)
                {
                    strRetTime = " PM";
                }
                else
                {
                    strRetTime = " AM";
                    if (hour == 0)
                    {
                        hour = 12;
                    }
                }
                if (hour > 12)
                {
                    hour = hour - 12;
                }
                strRetTime = hour.ToString() + strTime.Substring(2, 3) + strRetTime;
            }
            return strRetTime;
        }
        /// <summary>
        /// Turns "h:MM AM" or "h:MM PM" into "HH:MM:00". "04:15 PM" gives "16:15:00", "12:05 AM"
        /// gives "00:05:00" and "9:30 AM" gives "09:30:00". Any suffix other than PM is read as AM.
        /// An empty input stays empty, while a short input or a colon that is not the second or
        /// third character gives "00:00:00".
        /// </summary>
        public static string fmtMBTime2XMLTime(string strTime)
        {
            string strRetTime = string.Empty; //time is in the format: 04:15 PM
            int hour = 0;
            int colon = 0;
            if (strTime == "")
            {
                strRetTime = "";
            }
            else
            {
                if (strTime.Length < 5)
                {
                    //assume that empty is allowed here.
                    strRetTime = "00:00:00";
                }
                else
                {
                    colon = strTime.IndexOf(':') + 1;
                    if (colon < 2 || colon > 3)
                    {
                        strRetTime = "00:00:00";
                    }
                    else
                    {
                        hour = int.Parse(strTime.Substring(0, Math.Min(strTime.Length, colon - 1)));
                        if (string.Compare(strTime.Substring(strTime.Length - Math.Min(strTime.Length, 2)).ToUpper(), "PM") == 0)
                        {
                            if (hour < 12)
                            {
                                hour = hour + 12;
                            }
                        }
                        else if (hour == 12)
                        {
                            hour = 0;
                        }
                        strRetTime = hour.ToString() + ":" + strTime.Substring(colon, 2) + ":00";
                        if (hour < 10)
                        {
                            strRetTime = "0" + strRetTime;
                        }
                    }
                }
            }
            return strRetTime;
        }
        /// <summary>
        /// The arrays must have the same upper bound. Elements are compared without regard to case,
        /// and a null on either side counts as a match. Any exception, such as a null array, gives
        /// false.
        /// </summary>
        public static bool matchStringArrays(string[] s1, string[] s2)
        {
            bool rv = false;
            try
            {
                int iHi = 0;
                iHi = s1.GetUpperBound(0);
                if ((s2.GetUpperBound(0) != iHi))
                {
                    return rv;
                }
                for (int i = 0; i <= iHi; i++)
                {
                    if ((s1[i] != null) && (s2[i] != null) && (string.Compare(s1[i].ToLower(), s2[i].ToLower()) != 0))
                    {
                        return rv;
                    }
                }
                rv = true;
            }
            catch
            {
            }
            return rv;
        }
        /// <summary>
        /// Splits the command line into space-separated words and each word into a key and a value
        /// at "=". The loop ends only once Str_Nxt_Str has emptied strCmdLine through its ref
        /// parameter. Unknown keys and words with no value are ignored. UseSchema is false only
        /// when its value starts with F or f.
        /// </summary>
        private static bool parseCmdLine(ref string strCmdLine, typeCmdFlags udtCmdFlags)
        {
            string strWord = string.Empty;
            string strKey = string.Empty;
            while (strCmdLine.Length > 0)
            {
                strWord = MBString.Str_Nxt_Str(1, ref strCmdLine, " ");
                if (strWord.Length > 0)
                {
                    strKey = MBString.Str_Nxt_Str(1, ref strWord, "=");
                    if (strWord.Length > 0)
                    {
                        switch (strKey)
                        {
                            case "PrgDrive":
                                udtCmdFlags.strProgDrive = strWord;
                                break;
                            case "PrgVersion":
                                udtCmdFlags.strProgVersion = strWord;
                                break;
                            case "SuperUser":
                                udtCmdFlags.strSuperUser = strWord;
                                break;
                            case "UseSchema":
                                udtCmdFlags.bUseSchema = (strWord.Substring(0, Math.Min(strWord.Length, 1)).ToUpper() != "F");
                                break;
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Waits while processing window messages through Application.DoEvents, so the message loop
        /// keeps running during the wait. A zero or negative duration returns at once.
        /// </summary>
        public static void Wait(int lngMilliseconds)
        {
            int lngEndTime = Environment.TickCount + lngMilliseconds;
            while (lngEndTime > Environment.TickCount)
            {
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Creates an array of the same element type and rank with the new lengths and copies the
        /// region the two arrays share. If any new length is 0, nothing is copied.
        /// </summary>
        public static Array ArrayResize(Array array, params int[] lengths)
        {
            if (lengths.Length != array.Rank)
            {
                throw new ArgumentOutOfRangeException("lengths", "the rank of the old and the new must match");
            }


            int[] lens = new int[lengths.Length];
            bool resized = true;
            for (int i = 0; i < lengths.Length; i++)
            {
                if (lengths[i] < 0)
                {
                    throw new ArgumentOutOfRangeException("lengths", "the length of any diminsion of the array must be positive");
                }
                else
                {
                    // Only the overlap in each dimension is copied. For example, resizing 2x3 to
                    // 3x2 gives overlap {2,2}, so four cells are copied.
                    lens[i] = Math.Min(lengths[i], array.GetLength(i));
                    if (lengths[i] == 0)
                    {
                        resized = false;
                    }
                }
            }

            Array newArray = Array.CreateInstance(array.GetType().GetElementType(), lengths);
            int[] indicies = new int[lengths.Length];


            // The indexes advance like an odometer with dimension 0 fastest. The 2x3 to 3x2 case
            // copies [0,0], [1,0], [0,1] and [1,1], and stops when the last dimension reaches its
            // overlap limit.
            while (resized)
            {
                // Copy data from old to new array
                newArray.SetValue(array.GetValue(indicies), indicies);

                // Increment the index according to the dimentions
                indicies[0]++;
                for (int i = 0; indicies[i] >= lens[i]; i++)
                {
                    if (i == (lengths.Length - 1))
                    {
                        resized = false;
                        break;
                    }

                    indicies[i] = 0;
                    indicies[i + 1]++;

                }
            }
            return newArray;
        }
        /// <summary>
        /// Values read from the command line by parseCmdLine.
        /// </summary>
        private struct typeCmdFlags
        {
            public string strProgDrive;
            public string strSuperUser;
            public string strProgVersion;
            public bool bUseSchema;
        }
        public static void RegisterServers()
        {
        }
        public static bool AlreadyStarted()
        {
            return alreadyStarted;
        }
    }
}
