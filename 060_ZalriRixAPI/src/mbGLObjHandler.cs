/*
 * Carries one GL-related request object through create, load, validate and execute, in that order.
 * create builds a cash-receipt handler for cash-receipt objects, or otherwise a data handler from
 * the controller's factory, and the later calls forward to whichever was built. A Qry on a data
 * handler just writes its data into the response node. Other requests open a transaction over the
 * tables from GetGLTransTables, then post GL transactions, save, post calculations and commit, or
 * roll back with error 10000 on a failure.
 */
using System;
using System.Xml;

namespace ZalriRix.API {
    internal class mbGLObjHandler {
        private string mStrObj = string.Empty;
        private string mStrVerb = string.Empty;
        private mbAPIDataHandler mDh;
        private mbXMLCashReceiptHandler mCRH;

        /// <summary>
        /// Always returns true; the verb and object name are kept for execute and GetGLTransTables.
        /// </summary>
        public bool create(string strObjName, string strVerb) {
            mStrVerb = strVerb;
            mStrObj = strObjName;
            if (mbAPIGlobal.isCashReceiptObj(strObjName)) {
                mCRH = new mbXMLCashReceiptHandler();
            }
            else {
                mDh = mbAPIGlobal.GetController().DHFactory.getInstance(strObjName, strVerb);
            }
            return true;
        }

        public int load(XmlNode node, ref string strObj, string strVerb, mbAPIErrorHandler eh) {
            int rc = 0;
            mbXMLDataRequestHelper xmlHelper = null;

            if (mCRH!=null) {
                rc = mCRH.load(node, eh);
            } else {
                xmlHelper = new mbXMLDataRequestHelper();
                rc = xmlHelper.processRqObj(node, strObj, strVerb, ref mDh, eh);
            }
            return rc;
        }

        public int validate(string strVerb, mbAPIErrorHandler eh) {
            if (mCRH != null)
                return mCRH.validate(eh);
            return mDh.validateObject(strVerb, eh);
        }

        public int execute(XmlNode node, mbAPIErrorHandler eh) {
            int rc = 0;
            mbXMLDataRequestHelper xmlHelper = new mbXMLDataRequestHelper();

            // Qry on a non-cash-receipt object only copies the loaded data into node and returns
            // 0, without opening a transaction.
            if (mStrVerb == "Qry" && !mbAPIGlobal.isCashReceiptObj(mStrObj)) {
                xmlHelper.getXMLFromDatahandler(mDh, (XmlElement)node);
                return 0;
            }

            string tmpTransTableList = GetGLTransTables(mStrObj);
            bool bRetVal = false;
            decimal numRecsAffected = 0M;

            if (mCRH != null) {
                bRetVal = mbAPIdbs.Dbs_BeginTran(tmpTransTableList);
                if (bRetVal) {
                    rc = mCRH.execute(node, eh); 
                }
                else
                    rc = 10000;
            } else {
                // Fields are calculated before the transaction opens; a failure returns its code
                // directly, with no rollback and no error set here.
                rc = mDh.calculateFields(eh);
                if (rc == 0) {
                    bRetVal = mbAPIdbs.Dbs_BeginTran(tmpTransTableList);
                    if (bRetVal) {
                        rc = (int)postTrans(mStrObj, mDh);
                        if (rc == 0) {
                            // The save must report more than zero records, otherwise the request
                            // fails with 10000; postCalcs and the reference response only follow a
                            // successful save.
                            numRecsAffected = mDh.SaveData();
                            if (numRecsAffected > System.Convert.ToDecimal(0)) {
                                rc = (int)postCalcs(mStrObj, mDh);
                                if (rc == 0)
                                    xmlHelper.addObjRefResp(node, mDh);
                            } else
                                rc = 10000;
                        }
                    } else
                        rc = 10000;
                } else
                    return rc;
            }
            // Any nonzero code becomes 10000, is set on eh and triggers a rollback; a failed
            // commit also yields 10000 but sets no error.
            if (rc != 0) {
                rc = 10000;
                eh.SetError(rc);
                bRetVal = mbAPIdbs.Dbs_RollBackTran();
            }
            else {
                bRetVal = mbAPIdbs.Dbs_CommitTran();
                if (!bRetVal)
                    rc = 10000;
            }
            return rc;
        }

        /// <summary>
        /// Cash-receipt objects and a null handler skip posting and return eSuccess; postCalcs
        /// below follows the same rule.
        /// </summary>
        public enumErrorNumber postTrans(string mStrObj, mbAPIDataHandler dh) {
            enumErrorNumber rc = enumErrorNumber.eSuccess;
            if (mbAPIGlobal.isCashReceiptObj(mStrObj))
                return rc;
            if (dh != null)
                rc = dh.postGLTrans();
            
            return rc;
        }

        public enumErrorNumber postCalcs(string mStrObj, mbAPIDataHandler dh) {
            enumErrorNumber rc = enumErrorNumber.eSuccess;
            if (mbAPIGlobal.isCashReceiptObj(mStrObj))
                return rc;
            if (dh != null)
                rc = dh.postGLCalcs();

            return rc;
        }

        /// <summary>
        /// Builds a comma-separated table list: non-GL objects get an empty string; GL objects list
        /// the data handler's tables, then the ledger tables, then extras chosen by the stored
        /// mStrObj, e.g. ARInvoice with tables a,b gives
        /// "a,b,lgract,lgrsub,lgrtrn,lgtnln,acrpmt,artxdt".
        /// </summary>
        public string GetGLTransTables(string strObj) {
            System.Text.StringBuilder strTables = new System.Text.StringBuilder();
            strTables.Append("");
            if (!mbAPIGlobal.isGLObj(strObj))
                return strTables.ToString();

            string[] tmpObjTables = null;
            if (mDh != null) {
                tmpObjTables = mbAPIGlobal.getObjTables(mDh);
                foreach (string s in tmpObjTables)
                    strTables.Append(s + ",");
            }
            strTables.Append("lgract,lgrsub,lgrtrn,lgtnln");
            switch (mStrObj) {
                case "ARInvoice":
                    strTables.Append(",acrpmt,artxdt");
                    break;
                case "CashReceipt":
                    // mCRH is only created for cash-receipt objects, so this branch relies on
                    // create having run with such an object.
                    strTables.Append("," + mCRH.getTransTableNames());
                    break;
            }
            return strTables.ToString();
        }
    }
}
