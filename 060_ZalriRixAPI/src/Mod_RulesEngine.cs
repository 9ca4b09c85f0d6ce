/*
 * Evaluates business-rule constraints stored in the constr and condtn tables against the current
 * values of an mbAPIDataHandler. checkConstraint reads a constraint's precondition and dependent
 * condition ids with their expected "T"/"F" results and calls evaluateCondition for each.
 * evaluateCondition reads one condtn row, resolves its primary and target operands through
 * getCondValue, and compares them with testCondition. getCondValue can return a literal, a
 * data-handler value, an enumeration list, a value found by key in another table, or a marker that
 * makes evaluateCondition recurse into a nested condition. initRulesEngine must run first because
 * every query reads the shared static field library.
 */
using System;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{

    internal class Mod_RulesEngine
    {

        /// <summary>
        /// These operator spellings must match the logopr column of condtn exactly, because
        /// testCondition switches on the raw string.
        /// </summary>
        public const string vOprEQ = "=";
        public const string vOprNotEQ = "<>";
        public const string vOprLT = "<";
        public const string vOprGT = ">";
        public const string vOprAND = "AND";
        public const string vOprOR = "OR";
        /// <summary>
        /// in_set tests membership in a tab-separated list, such as the one getCondValue builds
        /// from venums.
        /// </summary>
        public const string vOprSET = "in_set";
        /// <summary>
        /// FKDep makes evaluateCondition look up the target object by the primary value, then
        /// compare the result with the target qualifier.
        /// </summary>
        public const string vOprFKDEP = "FKDep";
        public const string vOprFK = "FK";

        /// <summary>
        /// This table name also serves as a marker: getCondValue returns it to tell
        /// evaluateCondition that the operand is the result of another condition.
        /// </summary>
        public const string vCONDTN_TBL = "condtn";
        public const string vENUM_TBL = "venums";

        /// <summary>
        /// Set only by initRulesEngine; the query methods below read its ObjLibPath, isNumType and
        /// KeyFieldName, so they need that call to have happened first.
        /// </summary>
        private static mbAPIFieldLibrary mFldLib = null;
        /// <summary>
        /// Holds the nine operator strings in a fixed order once initValidationConsts has run.
        /// </summary>
        static string[] vOpr = new string[9];
        static private bool bInit = false;

        /// <summary>
        /// Creates an mbAPIGlobal instance when the class is first used; the instance is not kept.
        /// </summary>
        static Mod_RulesEngine()
        {
            mbAPIGlobal mbAPIGbl = new mbAPIGlobal();
        }

        public static bool isRulesEngineInit()
        {
            return bInit;
        }

        /// <summary>
        /// Loads the field library, fills the operator table and sets bInit; it returns false in
        /// every case.
        /// </summary>
        public static bool initRulesEngine()
        {
            mFldLib = mbAPIGlobal.GetFldLib();
            initValidationConsts();
            bInit = true;
            return false;
        }


        public static void initValidationConsts()
        {
            vOpr = new string[9];
            vOpr[0] = "=";
            vOpr[1] = Mod_RulesEngine.vOprNotEQ;
            vOpr[2] = "<";
            vOpr[3] = ">";
            vOpr[4] = Mod_RulesEngine.vOprAND;
            vOpr[5] = Mod_RulesEngine.vOprOR;
            vOpr[6] = Mod_RulesEngine.vOprSET;
            vOpr[7] = Mod_RulesEngine.vOprFKDEP;
            vOpr[8] = Mod_RulesEngine.vOprFK;
        }

        /// <summary>
        /// Builds "object [row r] failed business rule: description". For example, ("obj", 7, 3)
        /// gives "obj row 3 failed business rule: " followed by the cnddsc text of constraint 7.
        /// </summary>
        public static string fmtConstraintErrMsg(string strObjName, int nRule, int r)
        {
            string tmpMsg = strObjName;

            // A row number of 0 or less leaves out the row text, which is how the two-argument
            // overload asks for a message without a row.
            if (r > 0)
            {
                // This method was invoked as part of a Line.Validate().
                tmpMsg += " row " + r;
            }
            tmpMsg += " failed business rule: ";
            try
            {
                mbAPIResultset iRS = null;
                iRS = new mbAPIResultset();
                iRS.path = mFldLib.ObjLibPath;
                string strSQL = string.Empty;
                strSQL = "select cnddsc from constr where cnstid = ";
                strSQL = strSQL + nRule;
                bool skipJobSecurity = true;
                // The lookup skips job security, so the description is read whatever the caller's
                // job access.
                iRS.openSQL(strSQL, skipJobSecurity);
                tmpMsg += iRS.GetField(1, 1);
                iRS = null;
                return tmpMsg;
            }
            catch
            {
                // If the lookup throws for any reason, including an unset field library, the
                // message ends with the rule number instead of its description.
                return tmpMsg + nRule;
            }
        }

        public static string fmtConstraintErrMsg(string strObjName, int nRule)
        {
            int dummyInt = 0;
            return fmtConstraintErrMsg(strObjName, nRule, dummyInt);
        }

        /// <summary>
        /// Returns true for every constraint id and verb; neither argument is read.
        /// </summary>
        public static bool isConstraintVerb(string nCID, string strVerb)
        {
            return true;
        }

        /// <summary>
        /// Returns true when the constraint passes. When the precondition's result equals prbool,
        /// the dependent condition's result must equal dpbool; when the precondition does not
        /// match, the constraint passes.
        /// </summary>
        public static bool checkConstraint(int nConstrID, string strTable, mbAPIDataHandler dh)
        {
            bool rbit = false;
            bool bPre;
            bool bDep;
            bool bPreVal;
            bool bDepVal;
            string pbool = string.Empty;
            string strSQL = "select cnstid, prcond, prbool, dpcond, dpbool from constr where  cnstid = ";
            int nCond;
            mbAPIResultset iRS;
            iRS = new mbAPIResultset();
            iRS.path = mFldLib.ObjLibPath;
            bool skipJobSecurity = true;
            iRS.openSQL(strSQL + nConstrID, skipJobSecurity);
            // A constraint id with no row in constr counts as passed.
            if (iRS.RowCount == 0)
            {
                rbit = true;
                iRS = null;
                return rbit;
            }
            for (int r = 1; r <= iRS.RowCount; r++)
            {
                // Column 2 is prcond, the id of the precondition in condtn; column 4 is dpcond.
                nCond = int.Parse(iRS.GetField(r, 2));
                bPre = evaluateCondition(nCond, strTable, dh);
                pbool = iRS.GetField(1, 3);
                bPreVal = str2bool(pbool);
                if (bPre == bPreVal)
                {
                    nCond = int.Parse(iRS.GetField(r, 4));
                    // A dpcond of 0 means there is no dependent condition, and dpbool itself
                    // becomes the result. For example, with prbool "T", a true precondition,
                    // dpcond 0 and dpbool "F", the constraint fails.
                    if (nCond == 0)
                    {
                        return str2bool(iRS.GetField(1, 5));
                    }
                    bDep = evaluateCondition(Int32.Parse(iRS.GetField(r, 4)), strTable, dh);
                    pbool = iRS.GetField(1, 5);
                    bDepVal = str2bool(pbool);
                    // The precondition held but the dependent condition gave the wrong result, so
                    // the constraint fails at once.
                    if (bDep != bDepVal)
                    {
                        rbit = false;
                        iRS = null;
                        return rbit;
                    }
                }
            }
            iRS = null;
            return true;
        }

        /// <summary>
        /// Returns the truth of one condtn row. The columns give the primary table and field, the
        /// primary qualifier, the operator, the target object and the target qualifier. An id of 0,
        /// or an id that does not match exactly one row, evaluates to false.
        /// </summary>
        public static bool evaluateCondition(int nCondID, string strTable, mbAPIDataHandler dh)
        {
            //
            //   Block 1 We Make sure the nCondID is valid and retrieve values from condtn
            //
            if (nCondID == 0)
            {
                return false;
            }
            string strSQL = "select condid, pritbl, prifld, priqlf, logopr, trgobj, trgqlf from condtn where condid = ";
            mbAPIResultset iRS = new mbAPIResultset();
            iRS.path = mFldLib.ObjLibPath;
            bool skipJobSecurity = true;
            iRS.openSQL(strSQL + nCondID, skipJobSecurity);
            if (iRS.RowCount != 1)
            {
                return false;
            }
            string strPri = string.Empty;
            string strVtbl = iRS.GetField(1, 2);
            string strFld = iRS.GetField(1, 3);
            string strPrifld = iRS.GetField(1, 4);
            string strOpr = iRS.GetField(1, 5);
            string strTrgobj = iRS.GetField(1, 6);
            string strTargField = iRS.GetField(1, 7);
            iRS = null;
            string strPrimaryVal;

            // The primary operand is pritbl.prifld; priqlf serves as its key value when the value
            // has to be looked up in another table.
            strPrimaryVal = getCondValue(strVtbl + "." + strFld, strPrifld, strTable, dh);
            // The primary refers to condtn, so priqlf holds the id of a nested condition. Its
            // result becomes "T" or "F", which lets AND and OR combine conditions.
            if (strPrimaryVal == vCONDTN_TBL)
            {
                strPrimaryVal = bool2str(evaluateCondition((int)MBString.Str_Num_Val(strPrifld), strTable, dh));
            }
            // For FKDep the primary value is the key used to read trgobj, and the value found must
            // equal trgqlf as a string.
            if (strOpr == vOprFKDEP)
            {
                strPri = getCondValue(strTrgobj, strPrimaryVal, strTable, dh);
                return testCondition(strPri, vOprEQ, strTargField);
            }
            // In all other cases trgqlf is the target's key or nested condition id, in the same
            // way that priqlf is for the primary.
            strPri = getCondValue(strTrgobj, strTargField, strTable, dh);
            if (strPri == vCONDTN_TBL)
            {
                strPri = bool2str(evaluateCondition((int)MBString.Str_Num_Val(strTargField), strTable, dh));
            }
            // in_set swaps the operands so that the target supplies the list and the primary value
            // is the member searched for; every other operator compares primary with target.
            bool rval = (strOpr == vOprSET) ? testCondition(strPri, strOpr, strPrimaryVal) : testCondition(strPrimaryVal, strOpr, strPri);
            return rval;
        }

        /// <summary>
        /// Resolves "table.field" into a value, with strQlf as the key or enumeration id. An empty
        /// object gives "", and text without a dot is returned as a literal.
        /// </summary>
        public static string getCondValue(string strObj, string strQlf, string strThisTable, mbAPIDataHandler dh)
        {
            string strRetVal = string.Empty;
            string strSQL = string.Empty;
            string strClause = string.Empty;
            string strQval = string.Empty;
            mbAPIResultset rs = null;
            strRetVal = "";
            if (strObj.Length == 0)
            {
                return strRetVal;
            }
            //
            // This is a literal, return as is
            //
            if (strObj.IndexOf('.') + 1 == 0)
            {
                return strObj;
            }
            //
            //  Block 2 break up strObj into table field
            //
            string strTable = strObj.Substring(0, strObj.IndexOf('.'));
            string strField = strObj.Substring(strObj.IndexOf('.') + 1);
            //
            //   This is a recursive loop, return CONDTN
            //
            if (strTable == vCONDTN_TBL)
            {
                return vCONDTN_TBL;
            }
            //
            //  This is a data handler field
            //
            if (strTable == strThisTable || dh.isLineTable(strTable))
            {
                strRetVal = dh.GetValue(strObj);
                if (mFldLib.isNumType(strObj))
                {
                    // Numeric fields are converted to a number and back to text, so string
                    // comparisons with = and <> see the numeric form.
                    strRetVal = MBString.Str_Num_Val(strRetVal).ToString();
                }
                return strRetVal;
            }
            //
            //   This is a value of an ENUMERATION load it into strRetVAL
            //
            string targList = string.Empty;
            if (strTable == vENUM_TBL)
            {
                // The enumeration id is formatted as an SQL literal for the venums field before it
                // is placed in the WHERE clause.
                strQval = mbAPIGlobal.fmtSqlValue(strQlf, strTable, strField);
                strSQL = "SELECT evalue FROM venums";
                strClause = " WHERE enumid = " + strQval;
                rs = new mbAPIResultset();
                bool skipJobSecurity = true;
                rs.path = mFldLib.ObjLibPath;
                rs.openSQL(strSQL + strClause, skipJobSecurity);
                for (int r = 1; r <= (rs.RowCount); r++)
                {
                    // Each value is followed by a tab, so the list ends in a tab; no rows give "".
                    targList += rs.GetField(r, 1) + "\t";
                }
                strRetVal = targList;
                rs = null;
                return strRetVal;
            }
            //
            //   This is a QLF that we should look up from elsewhere
            //
            return qryValByKeyVal(strTable, strField, strQlf);
        }

        /// <summary>
        /// Returns strField from the first row of strTable whose key field equals strKeyVal. If any
        /// argument is empty it returns "" without running a query, and it also returns "" when no
        /// row matches.
        /// </summary>
        public static string qryValByKeyVal(string strTable, string strField, string strKeyVal)
        {
            string strRetVal = string.Empty;
            strRetVal = "";
            string strSQL = string.Empty;
            string strClause = string.Empty;
            string strQval = string.Empty;
            string strKeyQry = string.Empty;
            mbAPIResultset rs = null;
            if (strTable.Length > 0 && strField.Length > 0 && strKeyVal.Length > 0)
            {
                strQval = mbAPIGlobal.fmtSqlValue(strKeyVal, strTable, strField);
                strSQL = "SELECT " + strField + " FROM " + strTable;
                strKeyQry = mFldLib.KeyFieldName(strTable);
                strClause = " WHERE " + strKeyQry + " = " + strQval;
                rs = new mbAPIResultset();
                bool skipJobSecurity = true;
                // rs.path is not set here, so this query uses the resultset's default path from
                // mbAPIGlobal.GetDBPath rather than the object library path.
                rs.openSQL(strSQL + strClause, skipJobSecurity);
                if (rs.RowCount > 0)
                {
                    strRetVal = rs.GetField(1, 1);
                }
                rs = null;
            }
            return strRetVal;
        }
        /// <summary>
        /// Applies one operator. = and &lt;&gt; compare strings exactly, &lt; and &gt; compare the
        /// values given by Str_Num_Val, and AND and OR treat only "T" as true.
        /// </summary>
        public static bool testCondition(string strPri, string strOpr, string strTarg)
        {
            bool rbit = false;

            switch (strOpr)
            {

                case vOprEQ:
                    rbit = (strPri == strTarg);
                    break;

                case vOprNotEQ:
                    rbit = (strPri != strTarg);
                    break;

                case vOprLT:
                    rbit = (MBString.Str_Num_Val(strPri) < MBString.Str_Num_Val(strTarg));
                    break;

                case vOprGT:
                    rbit = (MBString.Str_Num_Val(strPri) > MBString.Str_Num_Val(strTarg));
                    break;

                case vOprAND:
                    rbit = (str2bool(strPri) ? str2bool(strTarg) : false);
                    break;

                case vOprOR:
                    rbit = (str2bool(strPri) ? true : str2bool(strTarg));
                    break;

                case vOprSET:
                    // Both sides are wrapped in tabs so that only whole entries match. For
                    // example, list "A\tBC\t" becomes "\tA\tBC\t\t", which contains "\tBC\t" but
                    // not "\tB\t".
                    rbit = ("\t" + strPri + "\t").IndexOf("\t" + strTarg + "\t") >= 0;
                    break;

                // An operator this switch does not know always gives false.
                default:
                    rbit = false;
                    break;
            }
            return rbit;
        }

        /// <summary>
        /// Only the exact string "T" is true; "t", "F", "" and null all give false.
        /// </summary>
        public static bool str2bool(string strBool)
        {
            if (strBool == "T")
            {
                return true;
            }
            //Else
            return false;
        }

        public static string bool2str(bool b)
        {
            if (b)
            {
                return "T";
            }
            //Else
            return "F";
        }
    }
}
