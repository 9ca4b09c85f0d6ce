/*
 * Declares shared value types and enums for the namespace: a record of field settings, server
 * connection parameters, event kinds, buffering modes and email sending methods.
 */
namespace ZalriRix.Sara
{
    public struct FldPrp
    {
        public string TblNme;
        public string FldTyp;
        public int FldLen;
        public int FldDec;
        public int FldReq;
        public decimal LowVal;
        public decimal HghVal;
        public int WndBtn;
        public int ShtBtn;
        public int FndBtn;
        public int DspDsc;
        public int QwkLst;
        public int UsrEdt;
        public int LckEdt;
        public int LckLst;
        public int UsrReq;
        public int UsrSkp;
        public string RelFld;
        public string FldDsc;
        public string Prompt;
        public string TblDsc;
        public string Defalt;
        public string GrpAcs;
        public int QwkMtc;
        public int unique;
        public int FldCse;
        public string DftFld;
        public int Dsply0;
        public int PckLst;
        public int SepDsc;
        public string UsrPrm;
        public string UsrDsc;
        public int SolFld;
        public int SplChk;
        public int HasGrp;
        public int GrdDsp;
    };

    public struct CSConnectParms
    {
        public string strSrvrAddr;
        /// <summary>
        /// The port is kept as text beside the server address.
        /// </summary>
        public string strPort;
        public bool blnRemote;
        public string strUserID;
        public string strPassword;
    }

    #region Enus
    /// <summary>
    /// Values follow declaration order from 0, so CompanyNeedsUpgradeScript is 10 and
    /// ProgramVersionMismatch is 11; reordering members changes every later value.
    /// </summary>
    public enum Event_Types
    {
        ReportStarted, //0
        ReportCompleted, //1
        ReportUserCanceled, //2
        NoRecordsFound, //3
        ReportCustomErrorMsg, //4
        CompanyOpenedExclusive, //5
        ReportPrintSpoolerConflict, //6
        Warning, //7
        InvalidDatabaseConnection, //8
        SQLServerVersionNotMinimum, //9
        CompanyNeedsUpgradeScript,
        ProgramVersionMismatch,
    }
    /// <summary>
    /// NoChange is 0, and StartBuffer and EndBuffer follow as 1 and 2.
    /// </summary>
    public enum SetBuffer
    {
        NoChange = 0,
        StartBuffer,
        EndBuffer
    }
    /// <summary>
    /// Values are set explicitly, 0 to 2, from no buffering up to records with memos.
    /// </summary>
    public enum ReadBufferFlags
    {
        NoBuffering = 0,
        RecordsOnly = 1,
        RecordsMemos = 2,
    };

    /// <summary>
    /// The first method is 0; UseDotNet and UseOutlook take 1 and 2 by declaration order.
    /// </summary>
    public enum SaraEmailMethod
    {
        UseIPWorks = 0,
        UseDotNet,
        UseOutlook
    }
    #endregion
}
