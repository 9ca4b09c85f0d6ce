/*
 * Declares plain data carriers and enumerations for the namespace: three structs of public fields
 * with no behaviour, and four enums with explicit integer values. Event_Types is the category
 * handed to CEventHandler.AddEvent, as Module6 does with ReportCustomErrorMsg before closing the
 * program.
 */
using ZalriRix.DB;
using ZalriRix.ReportManager;

namespace ZalriRix.Sara
{
    #region Structures

    /// <summary>
    /// Server address and port are both strings, with a remote flag and credentials; being a
    /// struct, it is copied on assignment, so edits to a copy never reach the original.
    /// </summary>
    public struct CSConnectParms
    {
        public string strSrvrAddr;
        public string strPort;
        public bool blnRemote;
        public string strUserID;
        public string strPassword;
    }

    /// <summary>
    /// A default instance has every string null, so readers must allow for null in each member.
    /// </summary>
    public struct CompanyUser
    {
        public string strCompanyPath;
        public string strCompanyDrive;
        public string strUserID;
        public string strPassword;
        public string strReportRecord;
    }

    /// <summary>
    /// Only public fields, mostly int and string; a default FldPrp holds null strings and zero
    /// numbers, including zero for both decimal members.
    /// </summary>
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
    }

    #endregion

    #region Enums

    /// <summary>
    /// Each member's integer is fixed explicitly (0 to 7), so adding a member must not shift the
    /// existing values.
    /// </summary>
    public enum Event_Types
    {
        ReportStarted = 0,
        ReportCompleted = 1,
        ReportUserCanceled = 2,
        NoRecordsFound = 3,
        ReportCustomErrorMsg = 4,
        CompanyOpenedExclusive = 5,
        ReportPrintSpoolerConflict = 6,
        Warning = 7
    };

    public enum ReadBufferFlags
    {
        NoBuffering = 0,
        RecordsOnly = 1,
        RecordsMemos = 2
    };

    /// <summary>
    /// Selects one of three mail routes by value 0, 1 or 2.
    /// </summary>
    public enum SaraEmailMethod
    {
        UseIPWorks = 0,
        UseDotNet = 1,
        UseOutlook = 2
    };

    /// <summary>
    /// Values 0 to 2 request no change, a start or an end.
    /// </summary>
    public enum SetBuffer
    {
        NoChange = 0,
        StartBuffer = 1,
        EndBuffer = 2
    };

    #endregion
}
