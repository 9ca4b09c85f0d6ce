/*
 * Holds the response for one request: the XML element to fill in, the error handler that stores
 * its code and message, and a processing status. Init binds the element once and stamps the
 * request id on it. The SetRespCode overloads record an error and copy it into the element
 * straight away. getFormatedNode gives the final element and turns a request that was never
 * processed into error code 1. Init must run before any method that formats, because they write
 * into mNodeResp.
 */
using System.Windows.Forms;
using System.Xml;

namespace ZalriRix.API
{

    internal class mbAPIResponseHandler
    {

        /*******************************************************************
         *
         *
         *   Function		       Purpose
             *   ==============             ================================
         *    ProcessState                  Get and set the calculation process
             *                                 state for the item
         *
         *******************************************************************/
        static mbAPIResponseHandler()
        {
            mbAPIGlobal mbAPIGbl = new mbAPIGlobal();
        }

        private string mStrVerb = string.Empty;
        private string mStrObj = string.Empty;
        private XmlElement mNodeResp;
        private mbAPIErrorHandler mErrH = new mbAPIErrorHandler();
        /// <summary>
        /// Starts as not processed; the caller sets ProcessState, and getFormatedNode reads it.
        /// </summary>
        private enumInputProcessStatus mCurrStatus = enumInputProcessStatus.enumInputNotPrecessed;

        public enumInputProcessStatus ProcessState
        {
            get
            {
                //Return encoded value of process state
                return mCurrStatus;
            }
            set
            {
                //Set encoded value of process state
                mCurrStatus = value;
            }
        }

        /// <summary>
        /// Stores the object, verb and response element, and writes the request id as the element's
        /// requestID attribute. It returns false both on the first call and on later calls, which
        /// leave the stored element unchanged.
        /// </summary>
        public bool Init(string strObjName, string strVerb, string strRqID, XmlElement rNode)
        {
            if (mNodeResp != null)
            {
                return false; //Already called init can only happen once
            }
            mStrObj = strObjName;
            mStrVerb = strVerb;
            mNodeResp = rNode;
            rNode.SetAttribute("requestID", strRqID);
            return false;
        }

        public int getRespCode()
        {
            return mErrH.GetErrorCode();
        }

        // Set the class response code, message and xml records
        public void SetRespCode(int rc, ref string strMsg, ref bool bLoadRes)
        {
            // The error is copied into the XML at once, so the element always shows the latest
            // code.
            mErrH.SetError(rc, strMsg, bLoadRes);
            fmtRespCode();
        }
        /// <summary>
        /// Passes bLoadRes as true; the one-argument overload also uses an empty message.
        /// </summary>
        public void SetRespCode(int rc, ref string strMsg)
        {
            bool bLoadRes = true;
            SetRespCode(rc, ref strMsg, ref bLoadRes);
        }
        public void SetRespCode(int rc)
        {
            string dummyMsg = "";
            bool dummyBool = true;
            SetRespCode(rc, ref dummyMsg, ref dummyBool);
        }

        /// <summary>
        /// Writes the current error state of mErrH into mNodeResp through
        /// mbAPIGlobal.errHandlerToXml.
        /// </summary>
        public void fmtRespCode()
        {
            mbAPIGlobal.errHandlerToXml(mErrH, mNodeResp);
        }

        public XmlElement getFormatedNode()
        {
            // When the request was never processed and no error is set, code 1 is recorded before
            // formatting.
            if (mCurrStatus == enumInputProcessStatus.enumInputNotPrecessed && !mErrH.IsError())
            {
                mErrH.SetError(1);
            }
            fmtRespCode();
            return mNodeResp;
        }

        /// <summary>
        /// Returns the element without formatting the error state into it.
        /// </summary>
        public XmlElement getNode()
        {
            return mNodeResp;
        }

        public mbAPIErrorHandler getErrH()
        {
            return mErrH;
        }

        ~mbAPIResponseHandler()
        {
        }

    }
}
