using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.ObjectModel;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder.Reporting;

namespace ZalriRix.MasterBuilder {
	/// <summary>
	/// Contains constants and global variables that are referenced by most of the windows in the application.
	/// </summary>
	class GlobalConstants {

		#region " DLL references "

		/// <summary>
		/// Copies a bitmap from a source rectangle into a destination rectangle, stretching or compressing the bitmap 
		/// to fit the dimensions of the destination rectangle, if necessary.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern int StretchBlt(
			int hdc, int X, int Y, 
			int nWidth, int nHght, 
			int hSrcDC, int src, int YSrc, 
			int nSrcWidth, int nSrcHeight, 
			int dwRop
		);

		/// <summary>
		/// Performs a bit-block transfer of the color data corresponding to a rectangle of pixels 
		/// from the specified source device context into a destination device context.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern int BitBlt(
			int hDestDC, int X, int Y, int nWidth, int nHeight,
			int hSrcDC,  int XSrc, int YSrc, int dwRop
		);

		/// <summary>
		/// Opens or prints the specified file. (For use in the Win32 environment)
		/// </summary>
		[DllImport("shell32.dll")]
		public extern static int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

		/// <summary>
		/// Sets the mouse capture to the specified window belonging to the current thread.
		/// </summary>
		[DllImport("User32")]
		public extern static int SetCapture(int hwnd);

		/// <summary>
		/// Releases the mouse capture from a window in the current thread and restores normal mouse input processing. 
		/// </summary>
		[DllImport("User32")]
		public extern static int ReleaseCapture();
    
		/// <summary>
		/// Returns an integer value indicating whether the specified drive is removable, fixed, CD-ROM, RAM disk, 
		/// or network drive. For 32-bit applications, it also returns whether the drive is 
		/// remote (that is, on a network).
		/// </summary>
		[DllImport("KERNEL32")]
		public static extern int GetDriveType(string nDrive);

		/// <summary>
		/// Retrieves information about the specified window. The function also retrieves the 32-bit (long) value 
		/// at the specified offset into the extra window memory.
		/// </summary>
		[DllImport("user32")]
		public extern static int GetWindowLong(int hwnd, int nIndex);

		/// <summary>
		/// Changes the style of a specified window. The function changes the window style by setting the 32-bit 
		/// (long) value at the offset returned by GWL_Style into the extra window memory.
		/// </summary>
		[DllImport("User32")]
		public extern static int SetWindowLong(int hWnd, int nIndex, int wndFunc);

		/// <summary>
		/// Deletes the specified menu, or changes the menu item associated with the specified position.
		/// </summary>
		[DllImport("User32")]
		public extern static int DeleteMenu(int hMenu, int nPosition, int wFlags);
     
		/// <summary>
		/// Returns a handle to the specified window's system menu (the SDI form's Close, Maximize etc. style menu).
		/// This function allows the application to access the system menu for copying and modifying.
		/// </summary>
		[DllImport("User32")]
		public extern static int GetSystemMenu(int hwnd, int bRevert);
		#endregion

		/// <summary>
		/// The height of an icon.
		/// </summary>
		public const int ICON_HEIGHT = 32;

		/// <summary>
		/// The width of an icon.
		/// </summary>
		public const int ICON_WIDTH = 32;

		/// <summary>
		/// Delimiter placed between values when they are saved as one joined string; changing it
		/// would stop previously saved strings from splitting back correctly.
		/// </summary>
		public const string SAVE_DELIM = "|";
		public const string UseTaxGUID = "USETAX";
		/// <summary>
		/// Menu-flag value passed to DeleteMenu so that nPosition is read as a zero-based position
		/// rather than a command identifier.
		/// </summary>
		public const int MF_BYPOSITION = 1024;
		/// <summary>
		/// Window-style bit for the minimize box; it is meant to be cleared or set in the style
		/// value obtained through GetWindowLong with GWL_STYLE and written back with SetWindowLong.
		/// </summary>
		public const int WS_MINIMIZEBOX = 131072;
		
		/// <summary>
		/// Used to determine whether the current installation supports Fax-related operations. The computer must have
		/// both a working fax modem and the Microsoft Fax Component. (Internal use only)
		/// </summary>
		public static bool gblnFaxEnabled {
			get {
				lock(_gblnFaxEnabledLock) {
					// The check sits inside the lock so two threads reading at once cannot both
					// run the availability probe.
					if (_gblnFaxEnabled == null) {
						// Evaluate for the very first time
						_gblnFaxEnabled = Initialization.IsFaxAvailable();
					}

					// Take the value from the static field
					return (bool)_gblnFaxEnabled;
				}
			}
			// A value set here overrides whatever the probe returned, and prevents the probe from
			// ever running if set before the first read.
			set {
				// Save off the value to the given static field
				lock(_gblnFaxEnabledLock) {
					_gblnFaxEnabled = value;
				}
			}
		}
		/// <summary>
		/// Shared lock for gblnFaxEnabled: the getter's null check and first evaluation run under
		/// it, so Initialization.IsFaxAvailable is called at most once unless a later set replaces
		/// the value, and a set cannot interleave with the first evaluation.
		/// </summary>
		private static object _gblnFaxEnabledLock = new object();
		/// <summary>
		/// Null means not yet evaluated. The getter fills it on first read; assigning through the
		/// setter skips the check entirely and the assigned value is returned from then on.
		/// </summary>
		private static bool? _gblnFaxEnabled = null;

		/// <summary>
		/// Used to determine whether Excel is installed within the environment.
		/// </summary>
		public static bool gblnExcelEnabled {
			get {
				lock (_gblnExcelEnabledLock) {
					// Evaluated once under the lock; later reads return the cached result without
					// probing again.
					if (_gblnExcelEnabled == null) {
						// Evaluate for the very first time
						_gblnExcelEnabled = Initialization.IsExcelAvailable();
					}

					// Take the value from the static field
					return (bool)_gblnExcelEnabled;
				}
			}
			set {
				// Save off the value to the given static field
				lock (_gblnExcelEnabledLock) {
					_gblnExcelEnabled = value;
				}
			}
		}
		/// <summary>
		/// Same pattern as the fax flag: one lock guards both the lazy first evaluation and any
		/// later override.
		/// </summary>
		private static object _gblnExcelEnabledLock = new object();
		/// <summary>
		/// Null means Initialization.IsExcelAvailable has not been called yet; it stays null until
		/// the first read or an explicit set.
		/// </summary>
		private static bool? _gblnExcelEnabled = null;

		/// <summary>
		/// Used to determine whether Outlook is installed within the environment.
		/// </summary>
		public static bool gblnOutlookEnabled {
			get {
				// Unlike the fax and Excel flags, this is not cached and has no setter, so
				// Outlook.IsInstalled runs on every read and callers cannot override it.
				return Outlook.IsInstalled();
			}
		}

		/// <summary>
		/// Skip year end warning message when entering transactions
		/// </summary>
		public static bool gblnSkipYearEndWarnings = false;
      
        /// <summary>
        /// True if the report designer window is open
        /// </summary>
        public static bool gblnIsReportWizard = false;

		/// <summary>
		/// Shows hidden columns in QGrids.
		/// </summary>
		public static bool gblnQAShowHiddenColumns = false;

		/// <summary>
		/// When generating actions, create a readable AUF.
		/// </summary>
		public static bool gblnQACreateReadableAUF = false;

		/// <summary>
		/// If enabled, the POST list will not require any security keys to process the POST list. This includes any locked jobs,
		///  including reversing entries for locked jobs.
		/// </summary>
		public static bool gblnQATestTransProcessing = false;

		/// <summary>
		/// Shows hidden columns in Multi-Post
		/// </summary>
		public static bool gblnQAShowHiddenPostingFields = false;

		/// <summary>
		/// Enables a second upload in an update action. Once to retrieve DFL values and once to update PEP
		/// </summary>
		public static bool gblnQAPerformPEPUploads = false;

		/// <summary>
		/// Create a duplicate tranHash field "_tranHash" in bank feeds vTransactions to store the bank feeds TranHash, which is the Date + Amount from the bank
		/// </summary>
		public static bool gblnQACreateDuplicateBankFeedsTranHash = false;

		/// <summary>
		/// Module-specific constants. File names and paths used
		/// when transferring information between the legacy DOS applications and this application. (Internal use only)
		/// </summary>
		public static string DocFle = "";
		/// <summary>
		/// These module values start empty or zero; an empty string or a zero here means not yet
		/// set.
		/// </summary>
		public static ref string AllFld => ref GlobalValues.AllFld;
		public static string ClcRpt = "";
		public static string ScrLst = "";
		public static int RptClcHlp = 0;
		public static int UseMnuHlp = 0;
		public static int UseBidHlp = 0;
		public static string CmbMultCmp = "";
		public static bool IsStatementDocumentPreview = false;
		public static bool IsStatementPostFinanceCharge = false;
		// The hold area for the devmode structure from the default printer.
		public static DEVMODE SystemPrinterHold = new DEVMODE();

		/// <summary>
		/// Fixed at six slots; indexes 0 through 5 are valid and anything higher throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static string[] Group = new string[6];
		public static int CodeRpt = 0;
		public static int SkipActivate = 0;
		public static int RptPck = 0;
		public static int Upd1099 = 0;
		public static int PrnVch = 0;
		public static int Session = 0;
		public static int NoPrnRvw = 0;
		public static int NoVarVal = 0;
		public static int ScrnPrn = 0;
		public static int NoPrinter = 0;
		public static int DefaultDigiPort = 0;
		public static int DefaultDigiSize = 0;
		public static int DefaultDigiModel = 0;
		public static int QGrdLog = 0;
		public static int StpAud = 0;
		public static int UsrSpr = 0;
		public static bool IsACAView = false;

        #region " Module-specific constants - AC "

		/// <summary>
		/// Front-end options within the Contractor Accounting Reports Designer are stored with special constants.
		/// </summary>
		public static int NDFld = 0;
		/// <summary>
		/// Report designer options held as integers, zero by default.
		/// </summary>
		public static int InGrid = 0;
		public static int MagFil = 0;

		#endregion
		#region " Module-specific constants - CM "

		/// <summary>
		/// Drive locations, empty until assigned.
		/// </summary>
		public static string LocDrv = "";
		public static string UptDrv = "";

		#endregion
		#region " Module-specific constants - DM "

		public static decimal DftChkAct = 0;
		public static int ShwPayAct = 0;
		public static int ShwGnrlAct = 0;
		public static int SavGrdStr = 0;
		public static string PrtRecNum = "";

		#endregion

		#region " Payroll-specific data "

		/// <summary>
		/// False by default, so no delete rights exist until granted.
		/// </summary>
		public static bool gblnHasDeleteRights = false;

		public static bool IsExpiredSubscription = false;
		public static bool UsePeriodSetFromDate = false;

		#endregion

		#region " Props-specific data "

		/// <summary>
		/// Offset passed to GetWindowLong and SetWindowLong to read or write the window style. It
		/// is readonly rather than const, so it cannot be used where a compile-time constant is
		/// required.
		/// </summary>
		public static readonly int GWL_STYLE = -16;
		#endregion
        
		#region " Unresolved static members "
		public static string ReportSelected = "";
		public static int DlgOpt = 0;
		public static string OrgTxt = "";
		public static string DlgTxt = "";
		public static string DlgDrl = "";
		public static string DlgCls = "";
		public static string DlgExp = "";
		public static string ReportWriterPassBackSavedFileName = "";
		/// <summary>
		/// Grouped grids do not sort unless this is turned on.
		/// </summary>
		public static bool AllowGridSortOnGroupedGrid = false;
		public static int RowCountBeforeGroup = 0;
		/// <summary>
		/// Not initialized here; it stays null until some screen assigns it, so readers must handle
		/// null.
		/// </summary>
		public static string[] astrCO_Prime;
		public static string[] astrCO_Budget;
		public static string DlgClc = "";
		public static int DlgEdt = 0;
		public static string DlgParentFields = "";
		public static string DlgTtl = "";
		public static string DlgRtn = "";
		public static int ReferByID = 0;
		public static string ClnRef = "";
		public static string ReconStatus = "";
		public static string ImpFdrFdt = "";
		public static string ImpFdrLdt = "";
		public static string SrvCtlAct = "";
		public static string SrvCl = "";
		public static string ClnLoc = "";
		public static bool UseClientLocationQuickAdd = false;	
		public static string ClnEqp = "";
		public static string GlbPstWrk = "";
		public static string MultPstRtn = "";
		public static string RtPstFdt = "";
		public static string RtPstLdt = "";
		public static decimal RtPstFdc = 0;
		public static decimal RtPstLdc = 0;
		public static int CkVerifyComp = 0;
		public static string CnPstFdt = "";
		public static string CnPstLdt = "";
		public static int Clr551 = 0;
		public static int GrdBld = 0;
		public static int NumTmpl = 0;
		public static string TmpltFrm = "";
		public static int PmSave = 0;
		public static int PmVoid = 0;
		public static int PmPrd = 0;
		public static int PmChk = 0;
		public static int GrdLck = 0;
		public static int AssNew = 0;
		public static string ArcNme_3_9 = "";
		public static string ArcJob_3_9 = "";
		public static string IncAct_3_9 = "";
		public static string SubAct_3_9 = "";
		public static string TaxDst_3_9 = "";
		public static string Usrdf1_3_9 = "";
		public static string Usrdf2_3_9 = "";
		public static string Retain_3_9 = "";
		public static string PrvBil_3_9 = "";
		public static string PrvRtn_3_9 = "";
		public static string ErlsRt_3_9 = "";
		public static string InvNum_3_7 = "";
		public static string ArcNme_3_7 = "";
		public static string ArcJob_3_7 = "";
		public static string IncAct_3_7 = "";
		public static string SubAct_3_7 = "";
		public static string TaxDst_3_7 = "";
		public static string Usrdf1_3_7 = "";
		public static string Usrdf2_3_7 = "";
		public static string Retain_3_7 = "";
		public static string MatRet_3_7 = "";
		public static string PrvRtn_3_7 = "";
		public static string MaxRtn_3_7 = "";
		public static string PrvBil_3_7 = "";
		public static string ErlsRt_3_7 = "";
		public static string BalFin_3_7 = "";
		public static string SecRte_3_7 = "";
		public static string PrmRet_3_7 = "";
		public static string TtlRet_3_7 = "";
		public static decimal RecNum_3_7 = 0;
		public static string GeoClr = "";
		public static string GrdClp43 = "";
		public static string WrnLst43 = "";
		public static string SchLst = "";
		public static int Source = 0;
		public static int SetChg = 0;
		public static string JobMat = "";
		public static string JobLab = "";
		public static string JobEqp = "";
		public static string JobSub = "";
		public static string JobOtr = "";
		public static string JobCs6 = "";
		public static string JobCs7 = "";
		public static string JobCs8 = "";
		public static string JobCs9 = "";
		public static string JobAct = "";
		public static int QryGrd = 0;
		public static ref string TaxDtl => ref GlobalValues.TaxDtl;
		public static int RunQry = 0;
		public static int FndQry = 0;
		public static int VfyPrd = 0;
		public static string CntrSum = "";
		public static int TxDst = 0;
		public static int NewRec = 0;
		public static string JobPhase = "";
		public static int MnuScur = 0;
		public static string Glb_LgrRec = "";
		public static string DlgDta = "";
		public static string DlgFmt = "";
		public static string DlgTag = "";
		public static bool DoubleHeightHeaderRow = false;
		public static bool TripleHeightHeaderRow = false;
		public static decimal ParentRecordNumberForGridForm = 0;
		public static bool HideAuditHistory = false;
		public static string TmpNte = "";
		public static decimal ChkAsg = 0;
		public static int DlgLst = 0;
		public static int DlgSav = 0;
		public static bool DlgGridSortSpecial = false;
		public static bool DlgGridDepositSlip = false;
		public static int DlgCnl = 0;
		public static decimal DlgCrc = 0;
		public static string RcpRtn = "";
		public static string RcpJob = "";
		public static string RcpPhs = "";
		public static int NteEdt = 0;
		public static string CmpCal = "";
		public static int DgtBad = 0;
		public static int DocFln = 0;
		public static int DocSve = 0;
		public static string TkfJob = "";
		public static string ClcPst = "";
		public static string ClcTxt = "";
		public static string CldPst = "";
		public static string GrdFil = "";
		/// <summary>
		/// Starts as null rather than an empty list, so callers must check for null before
		/// enumerating or adding.
		/// </summary>
		public static List<string> GridData = null;
		/// <summary>
		/// One list shared across the whole process for its lifetime; entries stay until something
		/// removes them.
		/// </summary>
		public static List<TaskObject> TaskObjects = new List<TaskObject>();
		public static bool GblnDlgDrlNew = false;
		public static string WndSql = "";
		public static string WndTbl = "";
		public static int WndSrc = 0;
		public static int PckLst = 0;
		public static bool PreventPickList = false;
		public static decimal WndVal = 0;
		public static string GrdPck = "";
		public static string CtlAct = "";
		public static string PayRec = "";
		public static string SubConRecNum = "";
		public static string ImgPth = "";
		public static ref int RptMn2 => ref GlobalValues.RptMn2;
		public static ref int RptMn1 => ref GlobalValues.RptMn1;
		public static ref int RptMn3 => ref GlobalValues.RptMn3;
		public static string CurUsr = "";
		/// <summary>
		/// Kept as a plain public string in process memory for as long as it holds a value.
		/// </summary>
		public static string PssWrd = "";
		public static ref string FscYrd => ref GlobalValues.FscYrd;
		public static decimal LowLgr = 0;
		public static decimal HghLgr = 0;
		public static int PstPer = 0;
		public static int PstYear = 0;
		public static ref int CmpPer => ref GlobalValues.CmpPer;
		public static int StpPrt = 0;
		public static ref string RepTtl => ref GlobalValues.RepTtl;
		public static ref string RepSel => ref GlobalValues.RepSel;
		public static ref string RepPag => ref GlobalValues.RepPag;
		public static ref string RepNte => ref GlobalValues.RepNte;
		public static string RepYer = "";
		public static ref string RepOpt => ref GlobalValues.RepOpt;
		public static ref string RepQry => ref GlobalValues.RepQry;
		public static ref string RptSql => ref GlobalValues.RptSql;
		public static ref string RepGrp => ref GlobalValues.RepGrp;
		public static ref string RepSrt => ref GlobalValues.RepSrt;
		public static ref string RepWhr => ref GlobalValues.RepWhr;
		public static ref string RepFld => ref GlobalValues.RepFld;
		public static ref string RepClc => ref GlobalValues.RepClc;
		public static ref string FrmClc => ref GlobalValues.FrmClc;
		public static string GrdHdr = "";
		public static ref string VarLst => ref GlobalValues.VarLst;
		/// <summary>
		/// Carriage return plus line feed, used where text lines are joined.
		/// </summary>
		public static ref string CrtLnf => ref GlobalValues.CrtLnf;
		/// <summary>
		/// Tab, line feed and carriage return, the separators when grid text is split into cells
		/// and rows.
		/// </summary>
		public static string GrdStp = "\t\n\r";
		/// <summary>
		/// Null until assigned, like the other arrays and lists in this section without
		/// initializers.
		/// </summary>
		public static ref string[] VarDta => ref GlobalValues.VarDta;
		public static ref string RptClcNme => ref GlobalValues.RptClcNme;
		public static ref string RptNoTtl => ref GlobalValues.RptNoTtl;
		public static ref int ChgSel => ref GlobalValues.ChgSel;
		public static ref int ObjChg => ref GlobalValues.ObjChg;
		public static ref int PgeNxt => ref GlobalValues.PgeNxt;
		public static int GrdOrt = 0;
		public static int TipDwn = 0;
		public static string[] W2sRpl;
		public static ref string[] ClcLst => ref GlobalValues.ClcLst;
		/// <summary>
		/// Two-dimensional and not allocated here; it must be sized before any element is written.
		/// </summary>
		public static double[,] ClcTtl;
		public static ref string[,] NonTtl => ref GlobalValues.NonTtl;
		/// <summary>
		/// Null until assigned; this is a different list from the comma-free string in
		/// UsedCalcFieldList.
		/// </summary>
		public static List<CalcField> CalcFieldList;
		public static string UsedCalcFieldList = "";
		public static ref int RplOpt => ref GlobalValues.RplOpt;
		public static ref int RptCk1 => ref GlobalValues.RptCk1;
		public static ref int RptCk2 => ref GlobalValues.RptCk2;
		public static ref int RptCk3 => ref GlobalValues.RptCk3;
		public static ref int RptCk4 => ref GlobalValues.RptCk4;
		public static ref int RptCk5 => ref GlobalValues.RptCk5;
		public static ref int RptOpt => ref GlobalValues.RptOpt;
		public static ref int DspPgn => ref GlobalValues.DspPgn;
		public static ref int PagNbr => ref GlobalValues.PagNbr;
		public static ref int RptFmt => ref GlobalValues.RptFmt;
		public static ref string RptHdr => ref GlobalValues.RptHdr;
		public static ref int RptPgn => ref GlobalValues.RptPgn;
		public static ref int PagRpc => ref GlobalValues.PagRpc;
		public static ref int MaxPge => ref GlobalValues.MaxPge;
		public static ref float PgeWdt => ref GlobalValues.PgeWdt;
		public static ref float PgeHgt => ref GlobalValues.PgeHgt;
		public static ref int NumPge => ref GlobalValues.NumPge;
		public static ref int RptObj => ref GlobalValues.RptObj;
		public static ref int RptNbr => ref GlobalValues.RptNbr;
		public static ref string RptFnm => ref GlobalValues.RptFnm;
		public static ref int RvwNbr => ref GlobalValues.RvwNbr;
		/// <summary>
		/// Null until a report populates it.
		/// </summary>
		public static ref List<PageObject> ObjDta => ref GlobalValues.ObjDta;
		public static ref string GlbFld => ref GlobalValues.GlbFld;
		public static ref string[] GlbDta => ref GlobalValues.GlbDta;
		public static ref int GrpFrm => ref GlobalValues.GrpFrm;
		public static ref int GrpPge => ref GlobalValues.GrpPge;
		public static int SatWrk = 0;
		public static int SunWrk = 0;
		public static int OptionsMenu_DropDownItem = 0;
		public static int BankingCloudEnv = 0;
		public static bool gblnQGrdNewBtnOn = false;
		public static bool gblnQGrdDisableSort = false;
		// This flag is used to determine whether the printer should be caching bitmaps during the print process. This was added to prevent peformance issues when using the DAT_SB printer
		public static bool UsePrinterCaching = false;
		public static int QGrdDrill = 0;
		public static int XMLCancel = 0;
		public static int XMLFrm = 0;
		/// <summary>
		/// Scale factor with 1.0 as the neutral value. Multiplying a 100-pixel width by 1.25 gives
		/// 125; leaving it at 1.0 applies no scaling.
		/// </summary>
		public static double dpiFactor = 1.0;
		public static bool EditingPostedTransactionsEnabled = false;
		public static string OverridePrinterSettings = "";

		// Banking Cloud
		public static bool BankingCloudLogInfo = false; // This is to control logging of banking cloud info (for debug purposes)

		#endregion

		public static bool SkipDisplayRecordSetFocus = false;
		public static bool DontShowArchiveWarning = false;
		public static bool IsArchiveCompany = false;
		public static ref bool UserSubjectToJobLevelSecurity => ref GlobalValues.UserSubjectToJobLevelSecurity;
		public static bool UserSubjectToPayrollSecurity = false;

		#region " UI Fonts & Colors "
		// These are fonts that will be used as resource properties
		public static Font FormFont = new Font("Segoe UI", 9.00F);
		/// <summary>
		/// Bold variant at the same 9 point size, so bold and regular text line up in height.
		/// </summary>
		public static Font FormFontBold = new Font("Segoe UI", 9.00F, FontStyle.Bold);
		/// <summary>
		/// Beige background marks controls whose values have change history.
		/// </summary>
		public static Color BackColorForControlsWithChangeHistory = Color.Beige;
		public static Color ForeColorForControlsWithChangeHistory = Color.Black;
		/// <summary>
		/// Pink background marks controls restricted by security; each such back color is paired
		/// with a fore color so the text stays readable.
		/// </summary>
		public static Color BackColorForControlsWithSecurity = Color.Pink;
		public static Color ForeColorForControlsWithSecurity = Color.Black;
		#endregion UI Fonts & Colors

		/// <summary>
		/// Remember which ProjectWorkCenter Job we are pointing and use that to calculate plug numbers when entering transactions
		/// </summary>
		public static string ProjectWorkCenterJob = "";     // major project work center sets this, minor nulls it out

		/// <summary>
		/// When a database corruption is detected we notify the user and halt
		/// </summary>
		public static bool IsCorruptedDatabase = false;

		/// <summary>
		/// Company background color defaults
		/// </summary>
		public static Color DefaultCompanyBackgroundColor = Color.LightGray;
		/// <summary>
		/// Red background marks an archive company, set apart from the light gray used for a normal
		/// company.
		/// </summary>
		public static Color DefaultArchiveBackgroundColor = Color.Red;

		/// <summary>
        /// Keeps a list of System reports that will not be visible to end users.
		/// </summary>
		public static List<string> HiddenSystemReports = new List<string>();

		/// <summary>
		/// Important notes should no longer pop up when saving a record through a maintenance screen.
		/// </summary>
		public static bool HideImportantNotesPopUpOnSave = false;

        /// <summary>
        /// Starts true, unlike most flags here, so alerts may use email unless something turns this
        /// off.
        /// </summary>
        public static bool IsEmailAvailableForAlerts = true;

		#region " Names the windows read "

		/// <summary>
		/// The data path argument of the Dbs_ calls. With the company data in SQL Server the calls
		/// work on the open company's connection, so it holds no folder.
		/// </summary>
		public static string DtaPth = "";

		/// <summary>
		/// Tab, the field separator of the tab-delimited strings (same as GrdStp's first character).
		/// </summary>
		public const string CrtTab = "\t";
		public const string cTab = CrtTab;
		public const string vbTab = CrtTab;
		public const string Tab = CrtTab;
		public const string LINE_FEED = "\n";
		public const string ZERO_STRING = "0";

		public const decimal curZero = 0m;
		public const decimal curOne = 1m;

		/// <summary>
		/// The ledger's deduction accounts, kept by the business logic's LedgerProps.
		/// </summary>
		public static decimal[] LgrDed
		{
			get { return ZalriRix.BusinessLogic.LedgerProps.LgrDed; }
		}

		/// <summary>
		/// QA hook: offers to simulate an archiving failure. Kept by LedgerProps, which the
		/// business logic's archiving reads too.
		/// </summary>
		public static bool gblnQATestArchivingFailure
		{
			get { return ZalriRix.BusinessLogic.LedgerProps.gblnQATestArchivingFailure; }
			set { ZalriRix.BusinessLogic.LedgerProps.gblnQATestArchivingFailure = value; }
		}

		public static bool gblnIsBratalinRegistered = false;
		public static bool ExclusiveAccess = false;
		/// <summary>
		/// Insert statement handed from a window to the parts lookup, used once then cleared.
		/// </summary>
		public static string WndIsq = "";
		public static ZalriRix.HelpViewer.HelpSystem HelpSystem = ZalriRix.HelpViewer.HelpSystem.RalviZo;

		// Form show style and message box numbers (as mbMsgBox takes and answers them).
		public const int MODAL = 1;
		public const int YESNO = 4, D_YESNO = 4;
		public const int gintYes_Response = 6, MSG_YES = 6, D_YES = 6, IDYES = 6, vbYes = 6;
		public const int MSG_NO = 7;
		public const int gintCancel_Response = 2, MSG_CANCEL = 2, IDCANCEL = 2, vbCancel = 2;
		public enum enuMBMessageBoxButtons { OKOnly = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }
		public enum enuMBMessageBoxIcons { Critical = 16, Question = 32, Exclamation = 48, Information = 64 }

		#endregion
    }
}
