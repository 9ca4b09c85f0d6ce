/*
 * Handles list requests. load accepts only a CompanyNamesGetRq node and returns 12800 for any
 * other; execute then appends one Company element per company name found under the data drive to
 * the response node.
 */
using System.Xml;

namespace ZalriRix.API {
    internal class mbListRequestHandler {
        private enum enumOperation {
            eGetCompanies = 1
        }
        private enumOperation mOp;

        public int validate(mbAPIErrorHandler errHandler) {
            return 0;
        }

        public int load(XmlNode xmlNode, mbAPIErrorHandler errHandler) {
            int rc = 0;
            rc = 12800;
            if (xmlNode.Name == "CompanyNamesGetRq") {
                mOp = enumOperation.eGetCompanies;
                rc = 0;
            }
            return rc;
        }

        public int execute(ref XmlElement nodeResp, mbAPIErrorHandler errHandler) {
            // mOp starts at 0, which is not eGetCompanies, so execute before a successful load
            // returns -1.
            if (mOp == enumOperation.eGetCompanies) {
                return (getCompanyNames(nodeResp));
            }
            return -1;
        }

        public int getCompanyNames(XmlElement nodeResp) {
            string[] companyList = new string[1] { "" };
            XmlElement nodeCompName = null;
            string strLocation = mbAPIGlobal.strDataDrive;

            mbAPIdbs.Dbs_Red_Cmp(strLocation, ref companyList);
            XmlDocument nodeDoc = nodeResp.OwnerDocument;
            // Dbs_Red_Cmp fills companyList by reference, and names are read from index 1, so slot
            // 0 never becomes an element.
            for (int i = 1; i <= companyList.GetUpperBound(0); i++) {
                nodeCompName = nodeDoc.CreateElement("Company");
                nodeCompName.InnerText = companyList[i];
                nodeResp.AppendChild(nodeCompName);
            }
            nodeCompName = null;
            nodeDoc = null;
            return 0;
        }
    }
}
