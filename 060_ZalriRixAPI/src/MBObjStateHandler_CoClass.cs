/*
 * Checks a data handler's object before it is saved and reports the first failure through the
 * error handler it is given. setbase must be called first, because validateObj, validateFields and
 * every private helper that touches the record read the shared baseDH. validateObj may first
 * assign a new header record number. It then runs baseDH.validateFields and rejects records that
 * already exist or are duplicated within the request, and it evaluates rules-engine constraints
 * for the header and each lines table. This class's validateFields walks header fields and then
 * lines rows, checking job access, edit locks, field values and compound key pairs such as
 * job/phase or ledger/sub-account. Most checks return at the first error code they set on eh.
 */
using System;
using ZalriRix.API;
using ZalriRix.DB;

namespace ZalriRix.API {
    internal class MBObjStateHandler_CoClass : MBObjStateHandler {

        /// <summary>
        /// Field library taken once when the object is built. It serves index, key-field and
        /// related-field lookups in every validation step below.
        /// </summary>
        mbAPIFieldLibrary mFldLib = mbAPIGlobal.GetFldLib();
        /// <summary>
        /// Handler whose header and lines data are validated. Every check in this class reads it,
        /// so it must be set before validation starts.
        /// </summary>
        mbAPIDataHandler baseDH;

        /// <summary>
        /// Only the first call with a non-null handler takes effect; once baseDH is set, later
        /// calls leave it unchanged, while a null argument leaves it open for a later call.
        /// </summary>
        public void setbase(mbAPIDataHandler dh) {
            if (baseDH == null)
                baseDH = dh;
        }

        public void setdef(MBObjStateHandler def) {

        }
        /// <summary>
        /// Performs no calculation here and always reports eSuccess.
        /// </summary>
        public int calculateFields(mbAPIErrorHandler errHandler) {
            return (int)enumErrorNumber.eSuccess;
        }

        /// <summary>
        /// Returns eSuccess when every check passes, otherwise the first error code, which is also
        /// left on eh. The order is: record-number generation, field validation, existing-instance
        /// check, then per-table new-row and constraint checks.
        /// </summary>
        public int validateObj(string strVerb, mbAPIErrorHandler eh) {

            int rc = (int)enumErrorNumber.eSuccess;

            #region DynamicRecnum

            // For AddNext, a header key of "0" or empty is treated as missing, so the next record
            // number is generated before any validation runs and the later checks see it.
            if (strVerb == "AddNext") {

                string strHeaderKey = baseDH.get_HeaderData(0);
                if (strHeaderKey == "0" || String.IsNullOrEmpty(strHeaderKey)) {

                    mbCodeBase.Data4 datFile = baseDH.dhOpen(baseDH.HeaderTableName);
                    datFile.select("recnum");
                    string strNewRecnum = string.Empty;

                    // After selecting recnum, a bottom() result of 0 means a last record was
                    // reached, and the new number is its recnum plus one, e.g. a last recnum of 41
                    // gives 42; any other result starts numbering at 1.
                    if (datFile.bottom() == 0) {
                        strNewRecnum = (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Fld_Val(enumXbaseFileAction.Read, datFile, "recnum", 0)) + 1).ToString();
                    } else {
                        strNewRecnum = "1";
                    }
                    // The generated number is written back into the header so that field
                    // validation, the existence check and the later save all use it.
                    baseDH.PutValue(baseDH.HeaderTableName + ".recnum", strNewRecnum);
                    // Users subject to job-level security get the new number added to their
                    // security list as soon as it is generated.
                    if (mbAPIGlobal.UserSubjectToJobLevelSecurity) {
                        ZalriRix.DB.DataFunctions.AddJobToSecurityList(ZalriRix.StringUtilities.MBString.Str_Num_Val(strNewRecnum));
                    }
                }

            }

            #endregion

            // check rules engine state
            if (!Mod_RulesEngine.isRulesEngineInit()){
                // The rules engine is initialised lazily, only on the first validation that finds
                // it uninitialised, before its constraint checks below run.
                Mod_RulesEngine.initRulesEngine();
            }

            // validate header data
            if (baseDH.validateFields(strVerb, eh) != (int)enumErrorNumber.eSuccess) {
                // Codes below 500 or from 1000 up end validation here; codes 500 to 999 fall
                // through so the existence and constraint checks still run, e.g. 14050 returns at
                // once while 600 continues.
                int rc1 = eh.GetErrorCode();
                // these are some basic field validation errors and not the CSIF specific ones
                if (rc1 < 500 || rc1 >= 1000)
                    return rc1;
                // else continue to next set of validations
            }

            // Add and AddNext must not target a header that already exists; error 12000 carries
            // the object name.
            if (strVerb == "Add" || strVerb == "AddNext") {
                if (baseDH.isExistingInstance(baseDH.HeaderTableName)) {
                    eh.SetError(12000, baseDH.ObjName);
                    return eh.GetErrorCode();
                }
            }


            // create list of tables to do constraint validation on
            string[] tables = new string[baseDH.LinesTableCount + 1];
            // Slot 0 holds the header table and slots 1 to LinesTableCount hold the lines tables,
            // so two lines tables give a three-entry array that the loop below walks in that
            // order.
            tables[0] = baseDH.HeaderTableName;
            for (int i = 0; (i <= (baseDH.LinesTableCount - 1)); i++)
                tables[i + 1] = baseDH.get_LinesTableName(i);

            string strTableName = string.Empty;
            int nConstraintID = 0;
            int nIndex = 0;
            bool bRetVal = false;
            string concatStr = string.Empty;
            mbAPIResultset rsConstraints = new mbAPIResultset();
            rsConstraints.path = ZalriRix.PathUtilities.PathHelper.ApiTempFileFolder;
            int nFoundRow = 0;
            int dhIndex = 0;

            for (int i = 0; i <= baseDH.LinesTableCount; i++) {

                concatStr = "";

                strTableName = tables[i];
                // The new-row checks only run when findLineTable finds the name (nIndex >= 0); the
                // constraint section runs for every table regardless.
                nIndex = baseDH.findLineTable(strTableName);

                #region AddToBatch / IsExisting

                if (nIndex >= 0) {
                    // Rows are counted from 1 here for isNewLinesRow and isExistingInstance, while
                    // get_LinesData takes a 0-based row, hence nRow - 1 in the attdtl branch.
                    for (int nRow = 1; nRow <= baseDH.get_LinesRowCount(nIndex); nRow++) {
                        if (baseDH.isNewLinesRow(nIndex, nRow)) {
                            // atchmt rows skip the duplicate checks entirely, and attdtl rows are
                            // only required to carry a non-empty value in field 1 (error 14050).
                            if (strTableName != "atchmt" && strTableName != "attdtl") {
                                // A new row whose key already exists fails with 12000; the message
                                // names the row number and the lines object.
                                if (baseDH.isExistingInstance(strTableName, nRow)) {
                                    concatStr = " row " + nRow.ToString()
                                        + baseDH.get_LinesObjectName(nIndex);
                                    eh.SetError(12000, concatStr);
                                    return eh.GetErrorCode();
                                }
                                // When getIndex gives 0 for the table's linnum field, rows are
                                // matched by key values instead, and a match at a different row
                                // than the current one counts as a duplicate within the batch.
                                if (mFldLib.getIndex(strTableName + ".linnum") == 0) {
                                    nFoundRow = baseDH.findLinesRowByKeyVals(strTableName, baseDH.getKeyVals(strTableName));
                                    if (nFoundRow != -1 && nFoundRow != nRow) {
                                        concatStr = " row " + nRow.ToString()
                                            + baseDH.get_LinesObjectName(nIndex);
                                        eh.SetError(12000, concatStr);
                                        return eh.GetErrorCode();
                                    }
                                }
                            } else if (strTableName == "attdtl") {
                                string strTarget = baseDH.get_LinesData(nIndex, nRow - 1, 1);
                                if (String.IsNullOrEmpty(strTarget)) {
                                    rc = 14050;
                                    eh.SetError(rc, "attdtl.target missing required entry");
                                    return rc;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region Constraints

                // Constraint ids for the table come from objrul; single quotes in the name are
                // doubled before it is embedded in the query text.
                rsConstraints.openSQL("select cnstid from objrul where mbtabl = '" + (strTableName ?? "").Replace("'", "''") + " '", true);

                for (int j = 1; j <= rsConstraints.RowCount; j++) {

                    // int.Parse throws a FormatException if a cnstid value is not an integer.
                    nConstraintID = int.Parse(rsConstraints.GetField(j, 1));

                    // Only constraints registered for the current verb are evaluated; others are
                    // skipped without error.
                    if (Mod_RulesEngine.isConstraintVerb(nConstraintID.ToString(), strVerb)) {

                        if (baseDH.isLineTable(strTableName)) {
                            dhIndex = baseDH.findLineTable(strTableName);
                            // Each modified row is made current (1-based CurrentLine) before
                            // checkConstraint so the rule reads that row; the loop index is
                            // 0-based, e.g. index 2 sets CurrentLine 3 and a failure reports row 3
                            // with error 14200.
                            for (int nModRows = 0; nModRows <= baseDH.get_LinesRowCount(baseDH.findLineTable(strTableName)) - 1; nModRows++) {

                                if (baseDH.get_LinesRowModified(dhIndex, nModRows)) {
                                    baseDH.CurrentLine = nModRows + 1;
                                    bRetVal = Mod_RulesEngine.checkConstraint(nConstraintID, strTableName, baseDH);

                                    if (!bRetVal) {
                                        concatStr = Mod_RulesEngine.fmtConstraintErrMsg(baseDH.ObjName, nConstraintID, nModRows + 1);

                                        eh.SetError(14200, concatStr);
                                        return eh.GetErrorCode();
                                    }
                                }

                            }

                        } else {
                            // A header-level constraint is evaluated once against the handler as a
                            // whole, and a failure reports 14200 without a row number.
                            bRetVal = Mod_RulesEngine.checkConstraint(nConstraintID, strTableName, baseDH);
                            if (!bRetVal) {
                                concatStr = Mod_RulesEngine.fmtConstraintErrMsg(baseDH.ObjName, nConstraintID);

                                eh.SetError(14200, concatStr);
                                return eh.GetErrorCode();
                            }
                        }

                    }
                }

                #endregion

            }

            // rc only changes on the attdtl path, which returns immediately, so reaching here
            // means all checks passed and eSuccess is returned.
            return rc;
        }

        /// <summary>
        /// Checks header fields, then each lines table row by row, and returns the first error. A
        /// bad header compound key sets 14051 without returning, so the lines checks still run; a
        /// later lines error replaces it, and if none occurs 14051 is returned.
        /// </summary>
        public int validateFields(String strVerb, mbAPIErrorHandler eh) {
            int rcode = (int)enumErrorNumber.eSuccess;
            string strFieldData = string.Empty;
            string strTableDotField = string.Empty;
            // Values of fields related to job, phase, bid item, ledger, sub-account, client and
            // location, gathered by setCompoundFKFields and tested as pairs by
            // testCompoundFKFields.
            string compoundFKJobNum = string.Empty;
            string compoundFKPhsNum = string.Empty;
            string compoundFKBidItm = string.Empty;
            string compoundFKLgrAcct = string.Empty;
            string compoundFKSubAcct = string.Empty;
            string compoundFKClientNum = string.Empty;
            string compoundFKClientLocation = string.Empty;
            string rsobjJobSecFieldName = string.Empty;

            // clear CompoundFK values
            clearCompoundFKFields(ref compoundFKJobNum, ref compoundFKPhsNum, ref compoundFKBidItm,
                                  ref compoundFKLgrAcct, ref compoundFKSubAcct, ref compoundFKClientNum, ref compoundFKClientLocation);

            // validate header fields
            if (mbAPIGlobal.UserSubjectToJobLevelSecurity) {
                // ACTREC headers use recnum as their job field; other tables ask
                // GetFieldRelatedToJob, and an empty name skips the header job check.
                if (baseDH.HeaderTableName.ToUpper() == "ACTREC") {
                    rsobjJobSecFieldName = "recnum"; // hardcode for now...
                } else {
                    rsobjJobSecFieldName = ZalriRix.DB.DataFunctions.GetFieldRelatedToJob(baseDH.HeaderTableName);
                }
            }
            for (int i = 0; i <= (baseDH.HeaderFieldCount - 1); i++) {

                strTableDotField = baseDH.get_HeaderTableDotFieldName(i);
                strFieldData = baseDH.get_HeaderData(i);

                // validate the specified job against job access. 
                if (rsobjJobSecFieldName.Length > 0) {
                    // The match ignores case on both sides, so "actrec.RECNUM" matches
                    // "ACTREC.recnum".
                    if ((strTableDotField.ToUpper() == baseDH.HeaderTableName.ToUpper() + "." + rsobjJobSecFieldName.ToUpper())) {
                        decimal newJob = ZalriRix.StringUtilities.MBString.Str_Num_Val(strFieldData);

                        // The header job is checked whatever its value, including 0; lines rows
                        // below only check jobs above 0.
                        if (!ZalriRix.DB.DataFunctions.HasAccessToJobRecord(newJob)) {
                            rcode = 14202;
                            eh.SetError(14202);
                            return rcode;
                        }
                    }
                } // end jobsec validate header fields


                // non-empty field modified
                if (baseDH.get_HeaderFieldModified(i)) {
                    // For job-security users, ACTREC.USRLST may be set on Add/AddNext even when
                    // the field library marks it read-only; every other modified field faces the
                    // lock check (error 12804).
                    if (!(strTableDotField.ToUpper() == "ACTREC.USRLST" &&
                          (strVerb == "Add" || strVerb == "AddNext") && 
                          mbAPIGlobal.UserSubjectToJobLevelSecurity)) {
                        if (isFieldLockedForVerb(strTableDotField, strVerb)) {
                            rcode = 12804;
                            eh.SetError(12804);
                            return rcode;
                        }
                    }

                    // for when verb is "Add"/"AddNext" and key field is blank 
                    // it is assumed DataLogic will handle any opportunity to generate key and update 
                    // value accordingly, so the field is not checked here.
                    if (!((strVerb == "Add" || strVerb == "AddNext") &&
                        isKeyField(strTableDotField) && strFieldData == "")) {
                        // A field rejected by FieldValidate or by its related-table lookup fails
                        // with 14050 naming the field.
                        if (!validateDHField(strTableDotField, strFieldData)) {
                            rcode = 14050;
                            eh.SetError(14050, strTableDotField);
                            return rcode;
                        }
                    }
                }
                // Runs for every header field, modified or not, so the compound test sees the
                // complete header record.
                setCompoundFKFields(strTableDotField, ref compoundFKJobNum, ref compoundFKPhsNum, ref compoundFKBidItm,
                                    ref compoundFKLgrAcct, ref compoundFKSubAcct, ref compoundFKClientNum, ref compoundFKClientLocation, strFieldData);


            } // end header field validation

            // test validity of compound key combination
            int result = testCompoundFKFields(compoundFKJobNum, compoundFKPhsNum, compoundFKBidItm,
                                              compoundFKLgrAcct, compoundFKSubAcct, compoundFKClientNum, compoundFKClientLocation);
            string error = string.Empty;
            // A nonzero result is 66, 77, 88 or 99; it is turned into text and reported as 14051,
            // and strTableDotField still holds the last header field read, which supplies the
            // table name.
            if (result != 0) {
                error = fmtCompoundRefErrMsg(result);
                result = 14051;
                eh.SetError(result, mbAPIString.GetTable(strTableDotField) + ": " + error);
                rcode = result;
            }


            // Row-level job value, kept apart from compoundFKJobNum so a row's job can be compared
            // with the running job value.
            string compoundFKJobNum2 = string.Empty;
            string strObjsJobSecFieldName;

            // validate api lines fields
            for (int nLogTable = 0; nLogTable <= (baseDH.LinesTableCount - 1); nLogTable++) {

                strObjsJobSecFieldName = string.Empty;
                if (mbAPIGlobal.UserSubjectToJobLevelSecurity) {
                    strObjsJobSecFieldName = ZalriRix.DB.DataFunctions.GetFieldRelatedToJob(baseDH.get_LinesTableName(nLogTable));
                }

                // Job access is checked on every row of the table, modified or not, and only for
                // job values above 0 (error 14202).
                if (strObjsJobSecFieldName.Length > 0) {
                    for (int nRow = 0; nRow <= baseDH.get_LinesRowCount(nLogTable) - 1; nRow++) {

                        for (int i = 0; (i <= baseDH.get_LinesFieldCount(nLogTable) - 1); i++) {

                            strFieldData = baseDH.get_LinesData(nLogTable, nRow, i);
                            strTableDotField = baseDH.get_LinesTableDotFieldName(nLogTable, i);
                            // validate the specified job against job access. 
                            if ((strTableDotField.ToUpper() == baseDH.get_LinesTableName(nLogTable).ToUpper() + "." + strObjsJobSecFieldName.ToUpper())) {
                                decimal theJob = ZalriRix.StringUtilities.MBString.Str_Num_Val(strFieldData);
                                if (theJob > 0 && !ZalriRix.DB.DataFunctions.HasAccessToJobRecord(theJob)) {
                                    rcode = 14202;
                                    eh.SetError(14202);
                                    return rcode;
                                }
                            }
                        } // end field validation
                    }
                }

                // Locks and values are checked only for modified fields of modified rows, but
                // compound values are refilled from every field of a modified row. An unmodified
                // row is neither cleared nor reloaded, so the test after it re-checks the values
                // left by the header or the last modified row.
                for (int nRow = 0; nRow <= baseDH.get_LinesRowCount(nLogTable) - 1; nRow++) {
                    if (baseDH.get_LinesRowModified(nLogTable, nRow)) {
                        // compoundFKJobNum2 is cleared instead of compoundFKJobNum, so a row
                        // without its own job is still tested against the header or running job,
                        // while phase, ledger, client and the other values start empty.
                        clearCompoundFKFields(ref compoundFKJobNum2, ref compoundFKPhsNum, ref compoundFKBidItm,
                                              ref compoundFKLgrAcct, ref compoundFKSubAcct, ref compoundFKClientNum, ref compoundFKClientLocation);

                        for (int i = 0; (i <= baseDH.get_LinesFieldCount(nLogTable) - 1); i++) {

                            strFieldData = baseDH.get_LinesData(nLogTable, nRow, i);
                            strTableDotField = baseDH.get_LinesTableDotFieldName(nLogTable, i);

                            if (baseDH.get_LinesFieldModified(nLogTable, nRow, i)) {

                                // Lock failures report 12850 with the field, the 1-based line
                                // number and the verb.
                                if (isFieldLockedForVerb(strTableDotField, strVerb)) {
                                    result = 12850;
                                    rcode = result;
                                    eh.SetError(result, strTableDotField + " line " + (nRow + 1).ToString() + " for " + strVerb);
                                    return rcode;
                                }

                                // Blank key fields on Add/AddNext are skipped here for the same
                                // reason as in the header loop.
                                if (!((strVerb == "Add" || strVerb == "AddNext") && isKeyField(strTableDotField) && strFieldData == "")) {
                                    if (!validateDHField(strTableDotField, strFieldData)) {
                                        result = 14050;
                                        rcode = result;
                                        eh.SetError(result, strTableDotField + " line " + (nRow + 1).ToString());
                                        return rcode;
                                    }

                                    // validate file path exists
                                    if (strTableDotField.ToLower() == "attdtl.target")
                                    {
                                        bool NetworkPath = false;
                                        // The attachment path is converted first, and the
                                        // converted path must exist as a file; the message shows
                                        // that converted path.
                                        string filePath = ZalriRix.FileUtilities.PathUtils.ConvertAttachmentPathToUNC(strFieldData, ref NetworkPath);
                                        if (!System.IO.File.Exists(filePath))
                                        {
                                            result = 14050;
                                            rcode = result;
                                            eh.SetError(result, strTableDotField + " file " + filePath + " does not exist");
                                            return rcode;
                                        }
                                    }
                                }
                            } // end field modified

                            setCompoundFKFields(strTableDotField, ref compoundFKJobNum2, ref compoundFKPhsNum, ref compoundFKBidItm,
                                                ref compoundFKLgrAcct, ref compoundFKSubAcct, ref compoundFKClientNum, ref compoundFKClientLocation, strFieldData);

                            // Once a row sets a job that differs from the running job, a field
                            // named recnum ends validation with 14052, e.g. header job 100 and a
                            // row recnum field related to actrec.recnum holding 200.
                            if (compoundFKJobNum2.Length > 0 && compoundFKJobNum2 != compoundFKJobNum && mbAPIString.GetField(strTableDotField) == "recnum") {
                                rcode = 14052;
                                eh.SetError(14052, strTableDotField + " line " + (nRow + 1).ToString());
                                return rcode;
                            }

                        } // end field loop for row
                    } // end row modified

                    // latest preceeding non-empty jobnum value in a row becomes
                    // the cumulative jobnum value
                    if (compoundFKJobNum2.Length > 0 && compoundFKJobNum2 != compoundFKJobNum) {
                        compoundFKJobNum = compoundFKJobNum2;
                    }

                    // run test on all fields in row
                    result = testCompoundFKFields(compoundFKJobNum, compoundFKPhsNum, compoundFKBidItm,
                                                  compoundFKLgrAcct, compoundFKSubAcct, compoundFKClientNum, compoundFKClientLocation);
                    // The message uses the table of the last field read and the 1-based row
                    // number.
                    if (result != 0) {
                        error = fmtCompoundRefErrMsg(result);
                        result = 14051;
                        rcode = result;
                        eh.SetError(result, mbAPIString.GetTable(strTableDotField) + " line " + (nRow + 1).ToString() + ": " + error);
                        return rcode;
                    }
                } // end row loop
            } // end ApiLines loop

            // Can still be 14051 from the header compound test even when every lines row passes.
            return rcode;
        }


        /// <summary>
        /// Does no publishing and returns false.
        /// </summary>
        public bool publishData() {
            bool rcode = false;


            return rcode;
        }


        // private code - NOTE the following are called internally, 
        // no need to pass mbAPIErrorHandler object
        private bool isFieldLockedForVerb(string strTblDotFld, string strVerb) {
            // Del never locks a field; Add/AddNext lock only eReadOnly fields; Mod locks fields
            // flagged by isLockedField and any field that is not eReadWrite; other verbs return
            // false.
            bool retVal = false;
            enumUsrEditState fieldState = mbAPIGlobal.GetFldLib().Editable(strTblDotFld);
            switch (strVerb) {
                case "Del":
                    break;
                case "AddNext":
                case "Add":
                    retVal = fieldState == enumUsrEditState.eReadOnly;
                    break;
                case "Mod":
                    if (mbAPIGlobal.GetFldLib().isLockedField(strTblDotFld)) {
                        retVal = true;
                        break;   // cannot modify certain fields
                    }
                    retVal = !(fieldState == enumUsrEditState.eReadWrite);
                    break;
            }

            return retVal;
        }

        private void clearCompoundFKFields(ref string strJobNum, ref string strPhsNum, ref string strBidItm,
                                            ref string strLgrAcct, ref string strSubAcct, ref string strClientNum, ref string strClientLocation) {
            strJobNum = "";
            strPhsNum = "";
            strBidItm = "";
            strLgrAcct = "";
            strSubAcct = "";
            strClientNum = "";
            strClientLocation = "";
        }

        /// <summary>
        /// Stores strData in the value whose related field matches, ignoring case, e.g. a field
        /// related to jobphs.phsnum fills strPhsNum. Each call sets at most one of the seven
        /// values.
        /// </summary>
        private void setCompoundFKFields(string strTblDotFld, ref string strJobNum, ref string strPhsNum, ref string strBidItm, ref string strLgrAct, ref string strSubAct, ref string strClientNum, ref string strClientLocation, string strData) {
            string strRelatedField = mFldLib.RelatedField(strTblDotFld);
            if (String.Compare(strRelatedField.ToLower(), "actrec.recnum") == 0) {
                strJobNum = strData;
            } else if (String.Compare(strRelatedField.ToLower(), "jobphs.phsnum") == 0) {
                strPhsNum = strData;
            } else if (String.Compare(strRelatedField.ToLower(), "biditm.itmnum") == 0) {
                strBidItm = strData;
            } else if (String.Compare(strRelatedField.ToLower(), "lgract.recnum") == 0) {
                strLgrAct = strData;
            } else if (String.Compare(strRelatedField.ToLower(), "lgrsub.recnum") == 0) {
                strSubAct = strData;
            } else if (String.Compare(strRelatedField.ToLower(), "reccln.recnum") == 0) {
                strClientNum = strData;
            } else if (String.Compare(strRelatedField.ToLower(), "srvloc.locnum") == 0) {
                strClientLocation = strData;
            } else {
                // work-around for row specific jobnum
                string strRelFile = mbAPIString.GetTable(strTblDotFld);
                string foreignKey = string.Empty;
                // Fallback: when the field is the key field of a lines table and the header's key
                // field relates to actrec.recnum, the lines key value is taken as the row's job
                // number.
                if (baseDH.isLineTable(strRelFile) && (String.Compare(mFldLib.KeyFieldName(strRelFile).ToLower(), strTblDotFld.ToLower()) == 0)) {
                    foreignKey = mFldLib.KeyFieldName(baseDH.HeaderTableName);
                    if (foreignKey.Length > 0) {
                        strRelatedField = mFldLib.RelatedField(foreignKey);
                        if (String.Compare(strRelatedField.ToLower(), "actrec.recnum") == 0) {
                            strJobNum = strData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A pair is tested only when both values parse above 0, so empty or zero halves skip it.
        /// The first failing pair returns 66 (job/phase), 77 (job/bid item), 88 (ledger/sub) or 99
        /// (client/location), in that order; otherwise eSuccess.
        /// </summary>
        private int testCompoundFKFields(string strJobNum, string strPhsNum, string strBidItm,
                                            string strLgrAct, string strSubAct, string strClientNum, string strClientLocation) {
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strJobNum) > 0 &&
                ZalriRix.StringUtilities.MBString.Str_Num_Val(strPhsNum) > 0) {
                if (!isValidJobPhase(strJobNum, strPhsNum)) {
                    return 66;
                }
            }
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strJobNum) > 0 &&
                ZalriRix.StringUtilities.MBString.Str_Num_Val(strBidItm) > 0) {
                if (!isValidJobBidItem(strJobNum, strBidItm)) {
                    return 77;
                }
            }
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strLgrAct) > 0 &&
                ZalriRix.StringUtilities.MBString.Str_Num_Val(strSubAct) > 0) {
                if (!isValidSubAcct(strLgrAct, strSubAct)) {
                    return 88;
                }
            }
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strClientNum) > 0 &&
                ZalriRix.StringUtilities.MBString.Str_Num_Val(strClientLocation) > 0) {
                if (!isValidClientLocation(strClientNum, strClientLocation)) {
                    return 99;
                }
            }
            return (int)enumErrorNumber.eSuccess;
        }

        /// <summary>
        /// Codes other than 66, 77, 88 and 99 give an empty message.
        /// </summary>
        private string fmtCompoundRefErrMsg(int rc) {
            string outMsg = string.Empty;
            switch (rc) {
                case 66:  // jobphs
                    outMsg = "Invalid Job/Phase Combination";
                    break;
                case 77:
                    outMsg = "Invalid Job/BidItem Combination";
                    break;
                case 88:
                    outMsg = "Invalid Lgr/Sub Combination";
                    break;
                case 99:
                    outMsg = "Invalid Client/Location Combination";
                    break;
                default:
                    outMsg = "";
                    break;
            }
            return outMsg;
        }

        /// <summary>
        /// Splits at the first dot and compares the field part, ignoring case, with KeyFieldDef
        /// entries read from index 1 upward; an empty name returns false.
        /// </summary>
        private bool isKeyField(string strTableDotField) {
            bool retVal = false;
            if (strTableDotField.Length == 0)
                return retVal;
            string strTable = strTableDotField.Substring(0, strTableDotField.IndexOf('.'));
            string strField = strTableDotField.Substring(strTableDotField.IndexOf('.') + 1);
            string[] keys = mFldLib.KeyFieldDef(strTable);
            for (int i = 1; i <= (keys.GetUpperBound(0)); i++) {
                if (String.Compare(strField.ToLower(), keys[i].ToLower()) == 0) {
                    return true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// FieldValidate runs first and may rewrite strData by reference. A related field holding a
        /// positive number must then equal the header's own field when the related table is the
        /// header, or pass isValidRelFldValue otherwise. Phase, bid item and location are left to
        /// the pair tests in testCompoundFKFields, and empty or zero values skip the relation
        /// check.
        /// </summary>
        private bool validateDHField(string strTblDotFld, string strData) {
            bool retVal = false;
            int nIndex = mFldLib.getIndex(strTblDotFld);

            if (baseDH.FieldValidate(nIndex, ref strData)) {
                string relTblDotFld = mFldLib.RelatedField(strTblDotFld);
                if (relTblDotFld.Length > 0) {
                    if (strData.Length > 0 && ZalriRix.StringUtilities.MBString.Str_Num_Val(strData) > 0 && String.Compare(relTblDotFld.ToLower(), "jobphs.phsnum") != 0 && String.Compare(relTblDotFld.ToLower(), "biditm.itmnum") != 0 && String.Compare(relTblDotFld.ToLower(), "srvloc.locnum") != 0) {
                        string strErrorTable = mbAPIString.GetTable(relTblDotFld);
                        if (strErrorTable == baseDH.HeaderTableName) {
                            if (String.Compare(strData.ToLower(), baseDH.GetValue(relTblDotFld).ToLower()) != 0) {
                                return retVal;
                            }
                        } else {
                            if (!mbAPIGlobal.isValidRelFldValue(relTblDotFld, strData)) {
                                return retVal;
                            }
                        }
                    }
                }
                return true;
            }
            return retVal;
        }

        /// <summary>
        /// True when qryValByKeyVal returns a non-empty value for strData in the table and field
        /// named by strRelObj; an empty name gives false.
        /// </summary>
        private bool isValidFK(string strRelObj, string strData) {
            bool retVal = false;
            if (strRelObj.Length == 0)
                return retVal;

            string strTable = strRelObj.Substring(0, strRelObj.IndexOf('.'));
            string strField = strRelObj.Substring(strRelObj.IndexOf('.') + 1);

            string result = Mod_RulesEngine.qryValByKeyVal(strTable, strField, strData);
            if (result.Length > 0) {
                return true;
            }
            return retVal;
        }

        /// <summary>
        /// Keys are placed from index 1, with slot 0 left null, and the job/phase pair is checked
        /// against jobphs; the three methods below follow the same layout for biditm, lgrsub and
        /// srvloc.
        /// </summary>
        private bool isValidJobPhase(string strJob, string strPhase) {
            // "jobphs" represents tablename used in XML; as opposed to exact CC file name "JOBPHS"
            string[] keys = new string[3] { null, strJob, strPhase };
            return mbAPIGlobal.isValidCompoundFK("jobphs", keys);
        }

        private bool isValidJobBidItem(string strJob, string strBidItem) {
            string[] keys = new string[3] { null, strJob, strBidItem };
            return mbAPIGlobal.isValidCompoundFK("biditm", keys);
        }

        private bool isValidSubAcct(string strLgrAct, string strSubAct) {
            // "lgrsub" represents tablename used in XML; as opposed to exact CC file name "LGRSUB"
            string[] keys = new string[3] { null, strLgrAct, strSubAct };
            return mbAPIGlobal.isValidCompoundFK("lgrsub", keys);
        }

        private bool isValidClientLocation(string strClientNum, string strClientLocation) {
            string[] keys = new string[3] { null, strClientNum, strClientLocation };
            return mbAPIGlobal.isValidCompoundFK("srvloc", keys);
        }

    } // end class
}
