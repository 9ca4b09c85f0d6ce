/*
 * Sends documents through the Windows fax service over COM, with an optional cover page and a
 * dialing prefix. Init connects a FaxServer to the local machine once, and SendFax needs that
 * connection: without it CreateDocument throws and SendFax returns eCannotQDoc. The properties
 * only store values, and SendFax copies them onto a fresh FaxDoc on each call. Failures come back
 * as enumMBFaxSrv codes, with their text left in ErrorMsg. For PDF files, SendFax notes whether an
 * Acrobat viewer window was open before sending; if none was, it closes Adobe processes
 * afterwards.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using FAXCOMLib;

namespace ZalriRix.FaxServer
{
    public class CFaxServer
    {

        #region Class Wide Variables

        /// <summary>
        /// Dialing prefix put in front of every fax number, so "9" plus "1234" dials "91234"; empty
        /// means no prefix.
        /// </summary>
        private string strAccessNum = string.Empty;
        private string strDisplayName = string.Empty;
        private string strErrMsg = string.Empty;

        private string strCovTemplate = string.Empty;
        private string strCovSubject  = string.Empty;
        private string strCovMessage = string.Empty;
        private string strCovRecipient = string.Empty;
        private string strSenderName = string.Empty;
        private string strSenderCompany = string.Empty;
        private string strSenderPhone = string.Empty;
        private string strSenderAddress = string.Empty;
        private string strSenderFax = string.Empty;

        /// <summary>
        /// Null until Init connects; it is set only after Connect succeeds, so a failed Init leaves
        /// it null and the next call tries again.
        /// </summary>
        private FaxServer oFaxSrv;
        /// <summary>
        /// Holds a document only for the span of one SendFax call and is reset to null on every
        /// exit path.
        /// </summary>
        private FaxDoc oFaxDoc;

        /// <summary>
        /// When true, SendFax adds a cover page built from the strCov and strSender fields.
        /// </summary>
        private bool bSendCover;

        #endregion Class Wide Variables


        /// <summary>
        /// Returns eNoModemDetected before touching COM when no modem registry subkey is found.
        /// Repeat calls reuse an existing connection, and any exception becomes eNoFaxService with
        /// its message in ErrorMsg.
        /// </summary>
        public enumMBFaxSrv Init()
        {
            try
            {
                // check for installed modems first
                if (!faxUtil.IsModemInstalled())
                {
                    return enumMBFaxSrv.eNoModemDetected;
                }

                string FaxSrv = string.Empty;

                if (oFaxSrv == null)
                {
                    FaxServer oNewSrv = new FaxServerClass();
                    FaxSrv = wndUtil.GetHostName();
                    oNewSrv.Connect(FaxSrv);
                    oFaxSrv = oNewSrv;
                }
                return enumMBFaxSrv.eSuccess;
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
                return enumMBFaxSrv.eNoFaxService;
            }
        }

        /// <summary>
        /// strFaxFile names the document to fax, and strFaxNumber is dialed after DialAccessNumber.
        /// ErrorMsg is cleared first, so it is empty after a success.
        /// </summary>
        public enumMBFaxSrv SendFax(ref string strFaxFile, string strFaxNumber)
        {
            try 
            {
                strErrMsg = "";
                
                // creates temporary document object used for sending the fax 
                oFaxDoc = (FaxDoc) oFaxSrv.CreateDocument(strFaxFile);

                oFaxDoc.FaxNumber = strAccessNum + strFaxNumber;

                if (bSendCover)
                {
                    // The COM interface takes -1 as true for this flag.
                    oFaxDoc.SendCoverpage = -1;
                    oFaxDoc.CoverpageName = strCovTemplate;
                    
                    SetCoverValues(oFaxDoc);    
                
                }
                oFaxDoc.DisplayName = strDisplayName;

                #region Acrobat Reader support

                // Captured before Send, because Adobe processes are closed afterwards only when no
                // Acrobat Viewer window existed beforehand.
                bool bStickyDocSrvSts = false; // false == not available before sending the doc

                if (faxUtil.IsStickyDocServerLoaded(ref strFaxFile))
                {
                    bStickyDocSrvSts = true; // true == already available before sending the doc
                }
                
                #endregion Acrobat Reader support

                //finally, send the request
                oFaxDoc.Send();

                #region Acrobat Reader support

                if (faxUtil.IsStickyDocType(strFaxFile))
                {
                    if (!bStickyDocSrvSts)
                    {
                        // Close sticky document servers that we started up
                        wndUtil.FindAndKillAdobe();
                    }
                }
                #endregion Acrobat Reader support

                oFaxDoc = null;
                return enumMBFaxSrv.eSuccess;

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Three HRESULTs map to specific codes with their own messages; any other COM
                // error returns eCannotQDoc and keeps the COM message.
                strErrMsg = ex.Message;
                // -2147024894 == 0x80070002 == File not found
                oFaxDoc = null;
                if (ex.ErrorCode == -2147024894)
                {
                    strErrMsg = "Cannot locate the document:  " + strFaxFile;
                    return enumMBFaxSrv.eDocumentNotFound;
                }
                // -2147024883 == 0x8007000D
                else if (ex.ErrorCode == -2147024883)
                {
                    strErrMsg = "The document:  " + strFaxFile + " is not supported for Fax Service";
                    return enumMBFaxSrv.eInvalidDocType;
                }
                // -2147467261 == 0x80004003
                else if (ex.ErrorCode == -2147467261)
                {
                    strErrMsg = "No document name was given";
                    return enumMBFaxSrv.eNoDoc;
                }
                else
                {
                    return enumMBFaxSrv.eCannotQDoc;
                }
            }
            catch (Exception ex)
            {
                // Non-COM failures, including a null oFaxSrv when Init never succeeded, also yield
                // eCannotQDoc.
                strErrMsg = ex.Message;
                oFaxDoc = null;
                return enumMBFaxSrv.eCannotQDoc;
            }

        }

        /// <summary>
        /// Turns the cover page off and blanks its text and sender fields; CoverTemplate,
        /// DialAccessNumber and JobName keep their values. Always returns eSuccess.
        /// </summary>
        public enumMBFaxSrv ClearCoverPage()
        {
            bSendCover = false;
            strCovSubject = "";
            strCovMessage = "";
            strCovRecipient = "";

            strSenderName = "";
            strSenderCompany = "";
            strSenderPhone = "";
            strSenderAddress = "";
            strSenderFax = "";

            return enumMBFaxSrv.eSuccess;
        }

        #region Public Properties

        public string DialAccessNumber 
        {
            get { return strAccessNum;  }
            set { strAccessNum = value; }
        }
        /// <summary>
        /// Text of the last failure; SendFax clears it on entry, but Init does not.
        /// </summary>
        public string ErrorMsg
        {
            get { return strErrMsg; }
        }
        /// <summary>
        /// Becomes the FaxDoc DisplayName of every document sent.
        /// </summary>
        public string  JobName
        {
            get { return strDisplayName;}
            set { strDisplayName = value;}
        }

        public bool SendCoverPage 
        {
            get {return bSendCover;}
            set {bSendCover = value;}
        }
        /// <summary>
        /// Template name set as CoverpageName, and used only while SendCoverPage is true.
        /// </summary>
        public string CoverTemplate
        {
            get {return strCovTemplate;}
            set {strCovTemplate = value;}
        }
        public string CoverRecipient
        {
            get {return strCovRecipient;}
            set {strCovRecipient = value;}
        }
        public string CoverSubject
        {
            get {return strCovSubject;}
            set {strCovSubject = value;}
        }
        public string CoverMessage
        {
            get 
            {return strCovMessage;}
            set {strCovMessage = value;}
        }
        public string SenderName
        {
            get {return strSenderName;}
            set {strSenderName = value;}
        }
        public string SenderCompany
        {
            get {return strSenderCompany;}
            set {strSenderCompany = value;}
        }
        public string SenderPhone
        {
            get {return strSenderPhone;}
            set {strSenderPhone = value;}
        }
        public string SenderFax
        {
            get {return strSenderFax;}
            set {strSenderFax = value;}
        }
        public string SenderAddress
        {
            get {return strSenderAddress; }
            set {strSenderAddress = value;}
        }

        #endregion Public Properties

        /// <summary>
        /// Copies the stored cover and sender strings onto the document. SendFax calls it only when
        /// a cover page is requested, after setting CoverpageName.
        /// </summary>
        private void SetCoverValues(FaxDoc fd)
        {
            fd.SenderCompany = strSenderCompany;
            fd.SenderName = strSenderName;
            fd.SenderOfficePhone = strSenderPhone;
            fd.SenderAddress = strSenderAddress;
            fd.SenderFax = strSenderFax;
            fd.RecipientName = strCovRecipient;
            fd.CoverpageSubject = strCovSubject;
            fd.CoverpageNote = strCovMessage;
        }
    }
}
