/*
 * Wraps a COM fax server connection that queues documents for faxing, one per call, with an
 * optional cover page. A caller must first call Init, which checks through faxUtil that a modem is
 * registered and then connects once to the fax server on this machine's host name, keeping that
 * connection in oFaxSrv for later calls. The properties fill per-instance fields (dial prefix, job
 * name, cover template, cover and sender text) that SendFax reads each time it builds a document,
 * and ClearCoverPage resets the cover fields between jobs. Failures come back as enumMBFaxSrv
 * codes, with their text readable through ErrorMsg, rather than as exceptions. For a PDF, SendFax
 * also closes the viewer afterward when no viewer window was open before the send.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Sage.Diagnostics;

namespace ZalriRix.FaxServer
{
    public class CFaxServer
    {
        /// <summary>
        /// Returns eNoModemDetected without touching strErrMsg when no modem key is found, and
        /// otherwise eSuccess unless creating or connecting the server throws; repeated calls reuse
        /// the existing connection and do not reconnect.
        /// </summary>
        public enumMBFaxSrv Init()
        {
            try
            {
                //Adding pre-requisite functionality that checks if the fax modem is installed
                // for the workstation before attempting ot send faxes.
                if (!faxUtil.IsModemInstalled())
                {
                    return enumMBFaxSrv.eNoModemDetected;
                }
                string strHostName = string.Empty;
                // The new server is stored in oFaxSrv only after Connect returns, so a failed
                // connect leaves oFaxSrv null and the next Init call tries again.
                if (oFaxSrv == null)
                {
                    FAXCOMLib.FaxServer oNewSrv = new FAXCOMLib.FaxServerClass();
                    strHostName = wndUtil.GetHostName();
                    oNewSrv.Connect(strHostName);
                    oFaxSrv = oNewSrv;
                }
                return enumMBFaxSrv.eSuccess;
            }
            catch (Exception ex)
            {
                // Any exception from the modem check or the connection is reported as
                // eNoFaxService, with its message kept for ErrorMsg.
                Log.Exception(ex);
                strErrMsg = ex.Message;
                return enumMBFaxSrv.eNoFaxService;
            }
        }// end of Init
        /// <summary>
        /// Requires a prior successful Init: with oFaxSrv still null, CreateDocument throws inside
        /// the try and the call ends in the general catch as eCannotQDoc.
        /// </summary>
        public enumMBFaxSrv SendFax(ref string strFaxFile, string strFaxNumber)
        {
            try
            {
                // Cleared first so ErrorMsg reflects only the latest send.
                strErrMsg = "";

                oFaxDoc = (FAXCOMLib.FaxDoc)oFaxSrv.CreateDocument(strFaxFile);
                // The dial prefix is joined as plain text, e.g. DialAccessNumber "9" and number
                // "4321" give "94321"; an empty prefix leaves the number unchanged.
                oFaxDoc.FaxNumber = strAccessNum + strFaxNumber;
                if (bSendCover == true)
                {
                    // -1 is the COM true value for this flag; the template and the sender and
                    // recipient fields are applied only when a cover page is requested.
                    oFaxDoc.SendCoverpage = -1;
                    oFaxDoc.CoverpageName = strCovTemplate;
                    SetCoverValues(oFaxDoc);
                }
                oFaxDoc.DisplayName = strDisplayName;
                bool bHandleStickyFaxApp = false;
                // The viewer check runs before Send so the cleanup afterward can tell a viewer
                // that was already open from one that was not.
                if (faxUtil.IsStickyDocServerLoaded(ref strFaxFile) == true)
                {
                    bHandleStickyFaxApp = true;
                }
                int i = 0;
                i = oFaxDoc.Send();
                // Viewer processes are closed only for a PDF when no viewer window was found
                // before sending; a viewer already open is left alone.
                if (faxUtil.IsStickyDocType(strFaxFile) && (bHandleStickyFaxApp == false))
                {
                    wndUtil.FindAndKillAdobe();
                }
                // oFaxDoc is set to null on the success path and in both catch blocks, so no
                // document object is held between sends.
                oFaxDoc = null;
                return enumMBFaxSrv.eSuccess;
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                Log.Exception(ce);
                strErrMsg = ce.Message;
                oFaxDoc = null;
                // Three COM error codes become specific results with messages naming the file; any
                // other COM error returns eCannotQDoc with the COM message already stored above.
                if (ce.ErrorCode == -2147024894)
                {
                    //strFaxFile is not Found
                    strErrMsg = "Cannot locate the document:  " + strFaxFile;
                    return enumMBFaxSrv.eDocumentNotFound;
                }
                else if (ce.ErrorCode == -2147024883)
                {
                     //strFaxFile is not an acceptable type of document to send for fax.
                    strErrMsg = "The document:  " + strFaxFile + " is not supported for Fax Service";
                    return enumMBFaxSrv.eInvalidDocType;

                }
                else if (ce.ErrorCode == -2147467261)
                {
                    //Scenario not expected in practice but was tested.
                    strErrMsg = "No document name was given";
                    return enumMBFaxSrv.eNoDoc;
                }
               
                else
                {
                    //Something is weird and we had to kill the process while the Send was in progress.
                    return enumMBFaxSrv.eCannotQDoc;
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
                strErrMsg = e.Message;
                oFaxDoc = null;
                return enumMBFaxSrv.eCannotQDoc;
            }
        }// end of SendFax
        /// <summary>
        /// Turns off the cover page and blanks its text fields; CoverTemplate, DialAccessNumber and
        /// JobName keep their values, and the result is always eSuccess.
        /// </summary>
        public enumMBFaxSrv ClearCoverPage()
        {
            bSendCover    = false;
            strCovSubject = "";
            strCovMessage = "";
            strCovRecipient = "";
            strSenderName = "";
            strSenderCompany = "";
            strSenderPhone = "";
            strSenderAddress = "";
            strSenderFax = "";
            return enumMBFaxSrv.eSuccess;
        }//end of ClearCoverPage
        /// <summary>
        /// Prepended unchanged to every fax number in SendFax.
        /// </summary>
        public string DialAccessNumber
        {
            get { return strAccessNum; }
            set { strAccessNum = value; }
        }
        /// <summary>
        /// Read-only: set when Init or SendFax fails and emptied at the start of each SendFax.
        /// </summary>
        public string ErrorMsg
        {
            get { return strErrMsg; }
        }
        /// <summary>
        /// Applied as the document's DisplayName on each send.
        /// </summary>
        public string JobName
        {
            get { return strDisplayName; }
            set { strDisplayName = value; }
        }
        public bool SendCoverPage
        {
            get { return bSendCover; }
            set { bSendCover = value; }
        }
        /// <summary>
        /// Used as the document's CoverpageName only while SendCoverPage is true.
        /// </summary>
        public string CoverTemplate
        {
            get { return strCovTemplate; }
            set { strCovTemplate = value; }
        }
        public string CoverRecipient
        {
            get { return strCovRecipient; }
            set { strCovRecipient = value; }
        }
        public string CoverSubject
        {
            get { return strCovSubject; }
            set { strCovSubject = value; }
        }
        public string CoverMessage
        {
            get { return strCovMessage; }
            set { strCovMessage = value; }
        }
        public string SenderName
        {
            get { return strSenderName; }
            set { strSenderName = value; }
        }
        public string SenderCompany
        {
            get { return strSenderCompany; }
            set { strSenderCompany = value; }
        }
        public string SenderPhone
        {
            get { return strSenderPhone; }
            set { strSenderPhone = value; }
        }
        public string SenderFax
        {
            get { return strSenderFax; }
            set { strSenderFax = value; }
        }
        public string SenderAddress
        {
            get { return strSenderAddress; }
            set { strSenderAddress = value; }
        }
        /// <summary>
        /// Copies the sender, recipient, subject and note fields onto the document; SendFax calls
        /// it only when a cover page is on.
        /// </summary>
        private void SetCoverValues ( FAXCOMLib.FaxDoc fd)
        {
            fd.SenderCompany    = strSenderCompany;
            fd.SenderName       = strSenderName;
            fd.SenderOfficePhone = strSenderPhone;
            fd.SenderAddress    = strSenderAddress;
            fd.SenderFax        = strSenderFax;
            fd.RecipientName    = strCovRecipient;
            fd.CoverpageSubject = strCovSubject;
            fd.CoverpageNote    = strCovMessage;
        }//end of SetCoverValues
        private string strAccessNum = String.Empty;
        private string strDisplayName = String.Empty;
        private string strErrMsg = String.Empty;
        /// <summary>
        /// Created once by Init and shared by all later sends on this instance.
        /// </summary>
        private FAXCOMLib.FaxServer oFaxSrv=null;
        /// <summary>
        /// Holds a document only for the duration of one SendFax call.
        /// </summary>
        private FAXCOMLib.FaxDoc oFaxDoc=null;
        private bool bSendCover = false;
        private string strCovTemplate = String.Empty;
        private string strCovSubject = String.Empty;
        private string strCovMessage = String.Empty;
        private string strCovRecipient = String.Empty;
        private string strSenderName = String.Empty;
        private string strSenderCompany = String.Empty;
        private string strSenderPhone = String.Empty;
        private string strSenderAddress = String.Empty;
        private string strSenderFax = String.Empty;
    }//end of class
}//end of namespace
