/*
 * Static helpers over the CodeBase engine held in CBFunctions.CdeDbs. Most members are thin
 * pass-throughs to CBFunctions and DataFunctions; the rest lock and unlock tables from
 * comma-separated lists, generate next numbers, validate form-field text in place, and post ledger
 * amounts into account, subaccount and period balance tables. Validators that need field metadata
 * read the static aFieldLib, so it must be set first. Posting runs from Dbs_Lgr_Grd into
 * Dbs_Lgr_Upd and Dbs_Upd_Sub, which use the private balance helpers near the end. Most table
 * methods first reset the engine error code through Dbs_Cbs_Err.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using mbCodeBase;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.API
{
    /// <summary>
    /// Every member is static, so callers use the class as a module rather than creating instances.
    /// </summary>
    internal class mbAPIdbs
    {
        // Added for file locking 5/9/2017
        private static Data4 LckCmp;
        /// <summary>
        /// Field metadata source, supplying types, lengths, case rules, value ranges and quick-list
        /// flags. It is set by Dbs_SetApiFldLib or setApiFldLib. Dbs_Nxt_Fld, ValidateCharacter and
        /// ValidateNumber dereference it without a null check, so one of the setters must run
        /// before them.
        /// </summary>
        private static mbAPIFieldLibrary aFieldLib;


        /// <summary>
        /// Upper bound that ValidateTerms applies to day-of-month (TH) terms, so values 1 through
        /// 31 pass.
        /// </summary>
        public const int MaxTbl = 31;
        public static int SavUsr;
        /// <summary>
        /// Comma-separated numbers that Dbs_Get_Data4 turns back into open tables.
        /// Dbs_UnlockTranLocks consumes the list and empties it. While it is non-empty,
        /// dbsLockFiles returns 0 without locking anything.
        /// </summary>
        public static String locklist = string.Empty;
        public static int mStartTime;
        public static string[] ErrorLastName = new string[3];
        public static string[] QuickKey = null;

        /// <summary>
        /// Read only by IsClientServer, where either this flag or a non-empty
        /// mbAPIGlobal.DataSource is enough to make the check true.
        /// </summary>
        private static bool bClientServer;

        /// <summary>
        /// An mbAPIGlobal is constructed before any member here is first used. The instance itself
        /// is dropped, so only what its constructor does matters.
        /// </summary>
        static mbAPIdbs()
        {
            new mbAPIGlobal();
        }

        /// <summary>
        /// Performs the same assignment as setApiFldLib; either one supplies the field library.
        /// </summary>
        public static void Dbs_SetApiFldLib(mbAPIFieldLibrary fldlib)
        {
            mbAPIdbs.aFieldLib = fldlib;
        }

        public static bool IsClientServer()
        {
            // A non-empty DataSource name counts as client/server even when the flag is false.
            return bClientServer || mbAPIGlobal.DataSource.Length > 0;
        }

        /// <summary>
        /// Delegates to CBFunctions.addFileLock, which receives strList by reference and may
        /// rewrite it.
        /// </summary>
        public static int addFileLock(Data4 filenum, ref string strList)
        {
            return CBFunctions.addFileLock(filenum, ref strList);
        }

        //***********************************************************
        //*  DATABASE MANAGEMENT UTILITIES                          *
        //***********************************************************
        public static string Dbs_Nxt_Fld(string PthNme, string FldNme)
        {
            /************************************************************
            * This procedure finds the next available value for a       *
            * given field name and populates the string intNxtFld.      *
            ************************************************************/
            string intNxtFld = string.Empty;
            /*INT*/
            int QryNum = 0; // Query Table Index
            /*INT*/
            int DspNbr = 0;
            /*INT*/
            int intSvePst = 0; // CodeBase Record Number Pointer
            /*INT*/
            int TblPtr = 0;
            // Resets any pending engine error before the lookups below, so a stale code does not
            // carry into them.
            Dbs_Cbs_Err("Dbs_Nxt_Fld");

            // Splits the qualified name by position: the first six characters give the table and
            // the last six give the field. For example, AcrInv.InvNum yields table acrinv and
            // field InvNum. Math.Min keeps shorter names from throwing.
            string TblNme = FldNme.Substring(0, Math.Min(FldNme.Length, 6)).ToLower();
            string TxtFld = FldNme.Substring(FldNme.Length - Math.Min(FldNme.Length, 6));
            // Names that resolve to the mscfld table get no generated value, and the empty string
            // is returned.
            if (TblNme == "mscfld")
                return intNxtFld;
            // QryNum is 0 here and is passed only as the open status.
            Data4 SchTbl = Dbs_Opn_Tbl(QryNum, PthNme, TblNme);
            string FldTyp = aFieldLib.FieldType(FldNme);
            // Numeric fields take the highest stored value plus one. Every other type searches
            // upward for the first number not already stored as text.
            switch (FldTyp)
            {
                case "N": // Numeric
                    // When the field has its own index tag, selecting it makes bottom() land on
                    // the largest value rather than the physically last record. The test is a
                    // substring match against the tab-separated tag list from Dbs_Idx_Lst.
                    if (Dbs_Idx_Lst(PthNme, TblNme).IndexOf(TxtFld) >= 0)
                    {
                        SchTbl.select(new Field4(SchTbl, TxtFld).name());
                    }

                    // bottom() returns 0 when a record was reached, so a last value of 41 yields
                    // 42. On an empty table the sequence starts at 1.
                    if (SchTbl.bottom() == 0)
                    {
                        decimal intTxtLen;
                        intTxtLen = MBString.Str_Num_Val(Dbs_Fld_Val(DspNbr, SchTbl, TxtFld, 0)) + 1;
                        intNxtFld = intTxtLen.ToString();
                    }
                    else
                    {
                        intNxtFld = "1";
                    }
                    break;
                default: // Alpha/Date/Logical/Memo
                    {
                        // Starting candidate for the text search when no positive value is found
                        // below.
                        intNxtFld = "1";
                        TblPtr = SchTbl.bottom();        // Move to bottom of table and start reverse scan for first non-deleted record within reset jump.
                        decimal intTxtLen;

                        // Walks backwards from the bottom while skip(-1) keeps returning 0. It
                        // stops at the first non-deleted record whose value reads as a number
                        // above zero and takes that plus one. If no record qualifies, intNxtFld
                        // stays 1.
                        while (TblPtr == 0)
                        {
                            if (SchTbl.deleted() != 1 && MBString.Str_Num_Val(Dbs_Fld_Val(DspNbr, SchTbl, TxtFld, 0)) > 0)
                            {
                                intTxtLen = MBString.Str_Num_Val(Dbs_Fld_Val(DspNbr, SchTbl, TxtFld, 0)) + 1;
                                intNxtFld = intTxtLen.ToString();
                                break;
                            }
                            TblPtr = SchTbl.skip(-1);
                        }
                        // Both branches then probe upward: the candidate is looked up on the
                        // field's own tag and incremented until the seek misses. This skips values
                        // already taken above the starting point.
                        switch (TblNme.ToLower()) // Invoice Numbering Only
                        {
                            // Receivable invoice numbers must also be free in the timmat invnum
                            // index. The candidate is padded to 15 characters and advanced until
                            // both seeks miss. For example, if 42 exists in timmat but not here,
                            // 43 is tried next.
                            case "acrinv":
                                {
                                    Data4 InvTbl = Dbs_Opn_Tbl(QryNum, PthNme, "timmat");
                                    InvTbl.select(new Field4(InvTbl, "invnum").name());

                                    SchTbl.select(new Field4(SchTbl, TxtFld).name());
                                    while (intSvePst == 0)
                                    {
                                        // A non-zero seek result means the key was not found, so
                                        // the candidate is free only when both tables report a
                                        // miss.
                                        if (SchTbl.seek(MBString.Str_Pad_Wrd(intNxtFld, 15)) != 0 && InvTbl.seek(MBString.Str_Pad_Wrd(intNxtFld, 15)) != 0)
                                        {
                                            intSvePst = -1;
                                        }
                                        else
                                        {
                                            intTxtLen = MBString.Str_Num_Val(intNxtFld) + 1;
                                            intNxtFld = intTxtLen.ToString().Trim();
                                        }
                                    }
                                    break;
                                }

                            default:
                                {
                                    SchTbl.select(new Field4(SchTbl, TxtFld).name());

                                    while (intSvePst == 0)
                                    {
                                        // Here the candidate is padded to the field's defined
                                        // length so the seek key has the same width as the stored
                                        // key.
                                        TblPtr = SchTbl.seek(MBString.Str_Pad_Wrd(intNxtFld, aFieldLib.length(FldNme)));

                                        if (TblPtr != 0)
                                        {
                                            intSvePst = -1;
                                        }
                                        else
                                        {
                                            intNxtFld = (MBString.Str_Num_Val(intNxtFld) + 1).ToString().Trim();
                                        }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
            }

            return intNxtFld;
        }  //  End of Dbs_Nxt_Fld() Function

        /// <summary>
        /// Rebuilds every tag of the table, then closes it through its dat() handle so the next
        /// open starts fresh. It returns 0 in every case.
        /// </summary>
        public static int Dbs_Idx_Tbl(string PthNme, string TblNme)
        {
            //' This subroutine is used to reindex either a single tag for a specific table or all tags for any given table within the system.
            //'
            //'  PthNam - Path of lists table (Example: c:\mas90\company\fmp(usa)\database)
            //'  TblNme - Name of lists table to be reindexed (Example: GenMsc)
            Data4 SchTbl; /* Table being reindexed */

            Dbs_Cbs_Err("Dbs_Idx_Tbl");
            SchTbl = Dbs_Opn_Tbl(0, PthNme, TblNme);

            SchTbl.reindex();

            Dbs_Cls_Tbl(SchTbl.dat());
            return 0;
        } //  End of Dbs_Idx_Tbl() Function

        /// <summary>
        /// Returns the lowercase tag aliases, each followed by a tab (for example recnum, tab,
        /// invnum, tab), or an empty string when the table has no tags. Each tag is selected as it
        /// is visited, so the table is left ordered by the last tag.
        /// </summary>
        public static string Dbs_Idx_Lst(string PthNme, string TblNme)
        {
            /*************************************************
            * This procedure returns a list of indexes.      *
            *  PthNme    - Path of lists table               *
            *  TblNme    - Name of lists table               *
            *                                                *
            * LstStr     - String of index tags.             *
            *************************************************/
            int TblPtr = 0;
            StringBuilder LstStr = new StringBuilder();
            LstStr.Append(string.Empty);
            Dbs_Cbs_Err("Dbs_Idx_Lst");
            Data4 SchTbl = Dbs_Opn_Tbl(TblPtr, PthNme, TblNme);
            Tag4 SchTag = new Tag4();
            SchTag.initFirst(SchTbl);
            // isValid() is non-zero while the Tag4 points at a tag; initNext moves past the last
            // one, which ends the loop.
            while (SchTag.isValid() != 0)
            {
                SchTbl.select(SchTag);
                LstStr.Append(SchTag.alias().ToLower() + "\t");
                SchTag.initNext();
            }
            return LstStr.ToString();
        }  //  End of Dbs_Idx_Lst() Function

        //%%%%%%%%%%%%%%% FILE LOCKING SECTION %%%%%%%%%%%%%%%
        public static int d4lockFile(Data4 filenum)
        {
            // Locks the whole table through CBFunctions. Callers in this class flush and then call
            // d4unlock when done.
            return CBFunctions.d4lockFile(filenum);
        }

        public static int d4unlock(Data4 filenum)
        {
            return CBFunctions.d4unlock(filenum);
        }

        //*  DATABASE TRANSACTION PROCESSING UTILITIES              *

        public static bool Dbs_BeginTran(String fileList)
        {
            return CBFunctions.Dbs_BeginTran(fileList);
        }

        /// <summary>
        /// Starts a transaction with an empty file list.
        /// </summary>
        public static bool Dbs_BeginTran()
        {
            return Dbs_BeginTran("");
        }

        public static bool Dbs_CommitTran()
        {
            return CBFunctions.Dbs_CommitTran();
        }

        /// <summary>
        /// Releases the table locks recorded in locklist in the reverse of their listed order, then
        /// clears the list. For the list 3,7,12 the tables from Dbs_Get_Data4(12), then 7, then 3
        /// are unlocked.
        /// </summary>
        public static void Dbs_UnlockTranLocks()
        {
            // Slot 0 is left unused and entries fill from index 1 upward, so the array holds up to
            // 31 numbers.
            int[] dirLockTbl = new int[32];
            int idx;

            // convert string back to array

            // Fill dirLockTbl with values.
            idx = 0;
            // Str_Nxt_Stx takes the next comma-separated item off locklist by reference; the loop
            // ends once the string has been used up.
            while (locklist.Length > 0)
            {
                idx++;
                dirLockTbl[idx] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref locklist, ","));
            }

            // This should be doen backwards to unlock the reverse of the lock order
            for (int j = idx; j >= 1; j--)
            {
                // Entries of zero or below are skipped and not unlocked.
                if (dirLockTbl[j] > 0)
                {
                    Data4 SchTbl = Dbs_Get_Data4(dirLockTbl[j]);
                    SchTbl.OpenStatus = 0; // b/c it may be opened exclusive - need it open shared
                    d4unlock(SchTbl);
                }
            }
            // Leaves locklist empty so the next dbsLockFiles call will lock again.
            locklist = "";
        }

        /// <summary>
        /// Performs the same reverse-order release as Dbs_UnlockTranLocks, but on a list held by
        /// the caller and without changing OpenStatus. strList is empty on return.
        /// </summary>
        public static void dbsUnlockFiles(ref String strList)
        {
            // for all entries 1 through strsize, perform the unlock.
            // Fill dirLockTbl with values.

            int[] dirLockTbl = new int[32];
            int idx;
            idx = 0;
            while (strList.Length > 0)
            {
                idx++;
                dirLockTbl[idx] = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strList, ","));
            }

            // HAVE to do this backwards so we lock/unlock opposite order
            for (int i = idx; i >= 1; i--)
            {
                if (dirLockTbl[i] > 0)
                {
                    Data4 SchTbl = Dbs_Get_Data4(dirLockTbl[i]);
                    d4unlock(SchTbl);
                }
            }
            strList = "";
        }

        public static bool Dbs_RollBackTran()
        {
            return CBFunctions.Dbs_RollBackTran();
        }


        public static int code4errorCode(Code4 cdeDbs, int Value)
        {
            // convenience wrapper around CBFunctions.code4errorCode
            return CBFunctions.code4errorCode(cdeDbs, Value);
        }

        /// <summary>
        /// Returns 0 without locking while transaction locks are still listed in locklist.
        /// Otherwise each named table under strPath is opened with status -1 and locked in turn.
        /// The first non-zero lock status stops the loop and is returned, and tables locked before
        /// it stay locked.
        /// </summary>
        public static int dbsLockFiles(String strFiles, String strPath)
        {
            // for all entries 1 through strsize, perform the lock.

            // CB will let you put files into the array that are opened exclusively.
            // We're just going to exclude that from SCR
            Data4 dbFile;
            int sts = 0;
            if (locklist != "")
            {
                return 0;
            }
            // The list first goes through Str_Srt_Str; tmpList is then consumed item by item.
            string tmpList = MBString.Str_Srt_Str(strFiles);

            // The first name comes from Str_Nxt_Stx and later ones from Str_Nxt_Str. An empty name
            // ends the loop, so an empty list returns 0 with nothing locked.
            var fileName = MBString.Str_Nxt_Stx(ref tmpList, ",");
            while (fileName.Length > 0)
            {
                dbFile = Dbs_Opn_Tbl(-1, strPath, fileName);
                sts = d4lockFile(dbFile);
                if (sts != 0)
                {
                    break;
                }

                fileName = MBString.Str_Nxt_Str(1, ref tmpList, ",");
            }

            return sts;
        }


        /// <summary>
        /// Initialises the engine through CBFunctions with the arguments false and true.
        /// </summary>
        public static int Dbs_Int_Dbs()
        {
            return CBFunctions.Dbs_Int_Dbs(false, true);
        }

        /// <summary>
        /// Does nothing unless the engine object exists. Otherwise it closes every table, resets
        /// the error code left by the close, shuts the transaction log stream with initUndo, and
        /// then deletes the log file.
        /// </summary>
        public static void dbsCleanup()
        {
            if (CBFunctions.CdeDbs != null)
            {
                Dbs_Cls_All();

                // Clear the errors from Dbs_Cls_ALL
                code4errorCode(CBFunctions.CdeDbs, 0);

                // always delete the file that we created
                string sLogFile = CBFunctions.CdeDbs.logFileName();
                CBFunctions.CdeDbs.initUndo(); // important to ensure that transaction logging data stream is closed before unlinking 
                                      // the corresponding file -- otherwise file may get recreated/unexpectedly opened during app exit.
                try
                {
                    // The empty catch means a delete failure does not stop cleanup.
                    File.Delete(sLogFile);
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns false for every error code; nErr is not examined.
        /// </summary>
        public static bool isFatalDbsErr(int nErr)
        {
            // For SMB purposes, we're consiering all errors non-recoverable
            // ..so now this function will always return "false"
            bool LngBlk = false;
            return LngBlk;
        }

        /// <summary>
        /// This subroutine is used to process the CodeBase engine error messages if an error has occurred.
        /// </summary>
        public static void Dbs_Cbs_Err(string ModNme)
        {
            // Sends the error to our global handler to determine its significance
            if (CBFunctions.CdeDbs == null)
            {
                // Before the engine object exists there is no error code to reset.
                return;
            }

            // Sets the engine error code back to 0, so the calling method starts its work with no
            // pending error.
            code4errorCode(CBFunctions.CdeDbs, 0);
        } //  End of Dbs_Cbs_Err() Subroutine

        /// <summary>
        /// This procedure closes all currently opened tables within the CodeBase engine.  This should be called any time a path change is to occur and at the end of the program to ensure that all tables are closed.
        /// </summary>
        public static int Dbs_Cls_All()
        {
            // Used by dbsCleanup and Dbs_Red_Cmp before they act on files directly.
            return CBFunctions.Dbs_Cls_All();
        }

        /// <summary>
        /// This function returns the number of fields to reside within the named table.
        /// </summary>
        /// <param name="PthNme">Path of database tables being acted upon (Example: c:\mas90\company\fmp(usa)\database)</param>
        /// <param name="TblNam">Name of actual table being acted upon (Example: CstMst)</param>
        /// <remarks>All information returned in the function name "Dbs_Fld_Cnt".</remarks>
        public static int Dbs_Fld_Cnt(string PthNme, string TblNam)
        {
            // The count comes from CBFunctions for the table at PthNme.
            return CBFunctions.Dbs_Fld_Cnt(PthNme, TblNam);
        }

        //  End of Dbs_Fld_Cnt() Function

        public static string FixAndOr(string sString)
        {
            // this is just a convenience wrapper around the WinDAC fixandor. It will do nothing
            // in non-And/Or conditions
            return DataFunctions.FixAndOr(sString);
        }

        /// <summary>
        /// This function returns a CodeBase retrieved value for a specific table, field, query number, and ordinal position.
        /// </summary>
        public static string Dbs_Fld_Val(int DspNbr, Data4 TblNbr, string FldNme, int OrdPst)
        {
            // DspNbr and OrdPst are forwarded unchanged; Dbs_Nxt_Fld passes 0 for both.
            return CBFunctions.Dbs_Fld_Val(DspNbr, TblNbr, FldNme, OrdPst);
        }

        /// <summary>
        /// This function opens a query and reads its first record into FldDta.
        /// </summary>
        public static int Dbs_Opn_Qry(int DspNbr, string PthNme, string SqlQry, string[] FldDta, ref string FldStr, ref int QryNum, ref int[] TblNbr, ref string[] TblNam, ref int NumTbl)
        {
            // Callers in this class treat a non-zero result as a first row having been read into
            // FldDta. FldDta is 1-based, so FldDta[1] holds the first selected field.
            return CBFunctions.Dbs_Opn_Qry(DspNbr, PthNme, SqlQry, FldDta, ref FldStr, ref QryNum, ref TblNbr, ref TblNam, ref NumTbl);
        }

        /// <summary>
        /// This function opens a query and reads its first record into FldDta, optionally skipping job security.
        /// </summary>
        public static int Dbs_Opn_Qry(int DspNbr, string PthNme, string SqlQry, string[] FldDta, ref string FldStr, ref int QryNum, ref int[] TblNbr, ref string[] TblNam, ref int NumTbl, bool skipJobSecurity)
        {
            // Adds skipJobSecurity; Dbs_Lod_StringArray and GetHighestAvailablePostingYear pass
            // true.
            return CBFunctions.Dbs_Opn_Qry(DspNbr, PthNme, SqlQry, FldDta, ref FldStr, ref QryNum, ref TblNbr, ref TblNam, ref NumTbl, skipJobSecurity);
        }

        /// <summary>
        /// This function returns the next record from a previously created query based on the query number.
        /// </summary>
        public static int Dbs_Nxt_Qry(int DspNbr, string[] FldDta, string FldStr, int QryNum, int[] TblNbr, string[] TblNam)
        {
            // Callers loop while the result stays non-zero, each call refilling FldDta with the
            // next row.
            return CBFunctions.Dbs_Nxt_Qry(DspNbr, FldDta, FldStr, QryNum, TblNbr, TblNam);
        }

        /// <summary>
        /// This procedure closes any opened query tables.  An array of tables is identified to all currently opened and properly closes each based on their query table identifier.
        /// </summary>
        public static int Dbs_Cls_Qry(ref int QryNum, string[] TblNam)
        {
            // Releases a query opened by Dbs_Opn_Qry; callers pass back the QryNum and TblNam they
            // received from it.
            return CBFunctions.Dbs_Cls_Qry(ref QryNum, TblNam);
        }

        public static int Dbs_Rcd_Ext(string PthNme, string TblNme, string SchStr, string TagNme)
        {
            return CBFunctions.Dbs_Rcd_Ext(PthNme, TblNme, SchStr, TagNme);
        }

        public static string Dbs_Fld_Lst(string PthNme, string TblNam, ref string FldSze, ref string fldDec)
        {
            return CBFunctions.Dbs_Fld_Lst(PthNme, TblNam, ref FldSze, ref fldDec);
        }

        /// <summary>
        /// Returns -1 for a valid routing number and 0 otherwise. The weighted sum of the first
        /// eight digits is taken, and the ninth digit must equal 10 minus that sum's last digit.
        /// For 011000015 the sum is 0+7+1+0+0+0+0+7 = 15, so the check digit must be 5.
        /// </summary>
        public static int Frm_Vfy_Rou(string VfyTxt)
        {
            // Bank routing number: eight digits weighted 3-7-1 plus a check digit.
            if (VfyTxt.Trim().Length != 9)
                return 0;

            // Any character outside the digits rejects the entry before any arithmetic is done.
            if (MBString.Str_Not_Ins(0, VfyTxt.Trim(), "1234567890"))
                return 0;

            string chkTxt = VfyTxt.Substring(8);
            string dgtTxt = VfyTxt.Substring(0, 8);
            int chkDgt = (int)MBString.Str_Num_Val(chkTxt);
            int[] weights = new int[] { 3, 7, 1, 3, 7, 1, 3, 7 };
            int sum = 0;
            for (int i = 0; i < 8; i++)
            {
                sum = (int)(sum + weights[i] * MBString.Str_Num_Val(dgtTxt[i].ToString()));
            }

            string sumTxt = sum.ToString();
            // Last digit of the weighted sum. Mapping 0 to 10 makes the expected check digit 0
            // rather than 10.
            string lstDgt = sumTxt.Substring(sumTxt.Length - Math.Min(sumTxt.Length, 1));
            if (MBString.Str_Num_Val(lstDgt) == 0)
                lstDgt = "10";

            sum = (int)(10 - MBString.Str_Num_Val(lstDgt));
            if (chkDgt == sum)
                return -1;

            return 0;
        }  //  End of Frm_Vfy_Rou() Function

        /// <summary>
        /// Formats an all-digit phone entry by its length and writes the result into TxtStr as well
        /// as returning it. Seven digits 1234567 give 123-4567; eight give 1-234-5678; ten digits
        /// 1234567890 give 123 456-7890; eleven give 1-234 567-8901. Other all-digit lengths are
        /// cut to 14 characters, and entries with any other character are only trimmed.
        /// </summary>
        public static string Frm_fmt_Phn(ref string TxtStr)
        {
            TxtStr = TxtStr.Trim();
            if (!MBString.Str_Not_Ins(0, TxtStr, "0123456789"))
            {
                switch (TxtStr.Length)
                {
                    case 7:
                        TxtStr = TxtStr.Substring(0, 3) + "-" + TxtStr.Substring(3);
                        break;
                    case 8:
                        TxtStr = TxtStr.Substring(0, 1) + "-" + TxtStr.Substring(1, 3) + "-" + TxtStr.Substring(4);
                        break;
                    case 10:
                        TxtStr = TxtStr.Substring(0, 3) + " " + TxtStr.Substring(3, 3) + "-" + TxtStr.Substring(6, 4);
                        break;
                    case 11:
                        TxtStr = TxtStr.Substring(0, 1) + "-" + TxtStr.Substring(1, 3) + " " + TxtStr.Substring(4, 3) + "-" + TxtStr.Substring(7);
                        break;
                    default:
                        TxtStr = TxtStr.Substring(0, Math.Min(TxtStr.Length, 14));
                        break;
                }
            }
            return TxtStr;
        }  //  End of Frm_fmt_Phn() Function

        /// <summary>
        /// Writes NewVal into the named field of the current record, converting it by field type.
        /// An empty name, or a name the table lacks, only resets the error code and returns. Null
        /// is treated as empty, and field types other than C, D, M and N are left unchanged.
        /// </summary>
        public static void Dbs_Asg_Fld(Data4 TblNbr, string FldNme, string NewVal)
        {
            string SavVal = string.Empty;
            Field4memo MemFld = null;

            if (FldNme == string.Empty)
            {
                Dbs_Cbs_Err("Dbs_Asg_Fld");
                return;
            }

            Field4 fld = new Field4(TblNbr, FldNme);
            if (fld.dat() == 0)
            {
                Dbs_Cbs_Err("Dbs_Asg_Fld");
                return;
            }

            if (NewVal == null)
                NewVal = "";

            switch (char.ToUpper(fld.type()))
            {
                case 'C': // Character
                    // Character values go through ProcessFieldForSave. When it returns an empty
                    // string nothing is assigned, so the field keeps its earlier contents.
                    SavVal = CBFunctions.ProcessFieldForSave(fld, TblNbr.fileName(), NewVal);
                    if (SavVal != string.Empty)
                        fld.assign(SavVal);
                    break;
                case 'D': // Date
                    // Dates are converted to the engine's stored form before they are assigned.
                    fld.assign(MBDate.ConvertToCodebase(NewVal));
                    break;
                case 'M': // Memo
                    // The memo text is passed by reference through Str_Fmt_Mem first, and the
                    // result is written through a Field4memo wrapper.
                    MBString.Str_Fmt_Mem(ref NewVal);
                    MemFld = new Field4memo(fld);
                    MemFld.assign(NewVal);
                    break;
                case 'N': // Numeric
                    // The text is read as a number by Str_Num_Val and stored as a double.
                    fld.assignDouble((double)MBString.Str_Num_Val(NewVal));
                    break;
            }
            // Resets the error code after the write so the next field assignment starts clean.
            Dbs_Cbs_Err("Dbs_Asg_Fld");
        }  //  End of Dbs_Asg_Fld() Subroutine

        public static void Dbs_Asg_FdJ(Data4 TblNbr, int FldNum, string NewVal)
        {
            CBFunctions.Dbs_Asg_FdJ(TblNbr, FldNum, NewVal);
        }

        public static string Dbs_Get_Fld(string PthNme, string TblNam, string FldNme, string SchStr, string TagNme)
        {
            return CBFunctions.Dbs_Get_Fld(PthNme, TblNam, FldNme, SchStr, TagNme);
        }

        public static int Dbs_Lck_Cmp()
        {
            return CBFunctions.Dbs_Lck_Cmp();
        }

        public static string Dbs_Bld_Flds(string SqlQry)
        {
            return DataFunctions.Dbs_Bld_Flds(SqlQry);
        }

        public static int Dbs_Sql_Cbs(string SqlQry, ref string CbsQry, ref string CbsFld, ref string CbsSrt, ref string CbsTbl)
        {
            return DataFunctions.Dbs_Sql_Cbs(SqlQry, ref CbsQry, ref CbsFld, ref CbsSrt, ref CbsTbl);
        }

        public static Data4 Dbs_Opn_Tbl(int status, string PthNme, string TblNam)
        {
            // status is passed straight through; this class uses 0 and -1.
            return CBFunctions.Dbs_Opn_Tbl(status, PthNme, TblNam);
        }

        public static Data4 Dbs_Get_Data4(int listID)
        {
            // Turns a numeric id, as stored in locklist, back into an open table.
            return CBFunctions.Dbs_Get_Data4(listID);
        }

        public static Data4 Dbs_Get_Data4(string listID)
        {
            return CBFunctions.Dbs_Get_Data4(listID);
        }

        public static Relate4set Dbs_Get_Relate4set(int relationID)
        {
            return CBFunctions.Dbs_Get_Relate4set(relationID);
        }

        public static int Dbs_Cls_Tbl(int tablePointer)
        {
            // Takes the table's dat() handle, as Dbs_Idx_Tbl and Dbs_CB_FileExists pass.
            return CBFunctions.Dbs_Cls_Tbl(tablePointer);
        }

        public static int Dbs_CloseTableByName(string tableName)
        {
            return CBFunctions.Dbs_CloseTableByName(tableName);
        }

        public static void Dbs_Red_Fld(int DspNbr, string[] FldDta, string FldStr, int[] TblNbr, string[] TblNam)
        {
            CBFunctions.Dbs_Red_Fld(DspNbr, FldDta, FldStr, TblNbr, TblNam);
        }

        /// <summary>
        /// Returns -1 to accept and 0 to reject. Empty text, or intQwkMtc of 0, is accepted without
        /// checking. Otherwise the quick list stored in MscTbl.DtaLin under the upper-cased field
        /// name is scanned, and the first item that begins with the entry, ignoring case, replaces
        /// TxtStr. With items Check and Cash, the entry ca becomes Cash. No match, or no stored
        /// list, rejects the entry.
        /// </summary>
        public static int Frm_Txt_Qlt(string strFieldName, int intQwkMtc, ref string TxtStr)
        {
            // Matches the entry against the quick list stored for the field.
            int intFrmRes = 0;
            string DtaNme = string.Empty;
            string QckLst = string.Empty;
            string QckItm = string.Empty;
            int intFound = 0;

            if (TxtStr.Length > 0 && intQwkMtc != 0)
            {
                DtaNme = strFieldName.ToUpper();
                QckLst = Dbs_Get_Fld(mbAPIGlobal.DtaPth, "MscTbl", "DtaLin", DtaNme, "DtaNme");
                if (QckLst != "")
                    QckLst = QckLst.Replace(MBString.CHR165, "\t");

                while (QckLst.Length > 0)
                {
                    // Str_Nxt_Str takes the next tab-separated item off QckLst by reference, which
                    // is what ends the loop.
                    QckItm = MBString.Str_Nxt_Str(1, ref QckLst, "\t");
                    if (QckItm.ToUpper().IndexOf(TxtStr.ToUpper()) == 0)
                    {
                        intFound = -1;
                        TxtStr = QckItm;
                        break;
                    }
                }

                if (intFound != 0)
                    intFrmRes = -1;
            }
            else
                intFrmRes = -1;

            return intFrmRes;
        }  //  End of Frm_Txt_Qlt() Function

        /// <summary>
        /// Non-empty text containing any non-digit is cleared and rejected with -1. Empty or
        /// all-digit text returns 0 and is left as it is.
        /// </summary>
        public static int Frm_Vld_Bnk(ref string TxtStr)
        {
            int intFrmRes = 0;
            if (TxtStr.Length > 0 && MBString.Str_Not_Ins(0, TxtStr.Trim(), "1234567890"))
            {
                TxtStr = "";
                intFrmRes = -1;
            }
            return intFrmRes;
        }  //  End of Frm_Vld_Bnk() Function

        /// <summary>
        /// Returns -1 when non-empty text fails Frm_Vfy_Rou. The signs run opposite: Frm_Vfy_Rou
        /// returns -1 for a good number, while this returns -1 for a bad one. Empty text returns 0.
        /// </summary>
        public static int Frm_Vld_Drt(string TxtStr)
        {
            int intFrmRes = 0;
            if (TxtStr.Length > 0 && Frm_Vfy_Rou(TxtStr) == 0)
                intFrmRes = -1;
            return intFrmRes;
        }  //  End of Frm_Vld_Drt() Function

        /// <summary>
        /// Returns true on error. Dashes are dropped and exactly nine digits are required. The USA
        /// edition then formats the text as three, two and four digits; the Canada edition first
        /// checks IsValidCanadianSIN and then formats as three, three and three. Other editions
        /// accept nine digits without reformatting, and empty text is accepted unchanged.
        /// </summary>
        public static bool Frm_Vld_Soc(ref string TxtStr)
        {
            bool errorOccurred = false;
            if (TxtStr.Length > 0)
            {
                string digits = TxtStr.Replace("-", "");
                if (digits.Length == 9 && MBString.IsNumeric(digits))
                {
                    if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                    {
                        TxtStr = digits.Substring(0, 3) + "-" + digits.Substring(3, 2) + "-" + digits.Substring(5);
                    }
                    else if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                    {
                        if (MBString.IsValidCanadianSIN(digits))
                            TxtStr = digits.Substring(0, 3) + "-" + digits.Substring(3, 3) + "-" + digits.Substring(6);
                        else
                            errorOccurred = true;
                    }
                }
                else
                    errorOccurred = true;
            }
            return errorOccurred;
        }  //  End of Frm_Vld_Soc() Function

        /// <summary>
        /// Returns -1 to reject and 0 to accept; TxtStr is trimmed and upper-cased in place. In the
        /// USA and Canada editions, a code outside the built-in list is rejected. The exception is
        /// Canada's EMPLOY.TAXSTE and PAYREC.TAXSTE fields, which accept US or ZZ outright. Listed
        /// codes, and any code under other editions, then go through the field's quick-list check.
        /// </summary>
        public static int Frm_Vld_Ste(ref string TxtStr, int intQwkMtc, string FldNme)
        {
            TxtStr = TxtStr.Trim().ToUpper();
            // Every comma in the list follows a full code, so a two-letter probe ending in a comma
            // matches only a real code. A single letter is rejected separately because A followed
            // by a comma would still be found inside CA. Empty text finds the first comma and
            // passes on to the quick-list check, which accepts it.
            if ("AL,AK,AR,AZ,CA,CO,CT,DE,DC,FL,GA,HI,ID,IL,IN,IA,KS,KY,LA,ME,MD,MA,MI,MN,MS,MO,MT,NE,NH,NJ,NM,NV,NY,NC,ND,OH,OK,OR,PA,RI,SC,SD,TN,TX,UT,VT,VA,WA,WV,WI,WY,PR,GU,VI,AB,BC,MB,NB,NL,NS,NT,NU,ON,PE,QC,SK,YT,".IndexOf(TxtStr + ",") < 0 || TxtStr.Length == 1)
            {
                if (Mod_Gate.GetProductEdition() == ProductEdition.USA)
                    return -1;

                if (Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                {
                    if (FldNme.ToUpper() == "EMPLOY.TAXSTE" || FldNme.ToUpper() == "PAYREC.TAXSTE")
                    {
                        if (TxtStr.ToUpper() == "US" || TxtStr.ToUpper() == "ZZ")
                            return 0;
                    }
                    return -1;
                }
            }

            if (Frm_Txt_Qlt(FldNme, intQwkMtc, ref TxtStr) == 0)
                return -1;

            return 0;
        }  //  End of Frm_Vld_Ste() Function

        /// <summary>
        /// Rewrites a time in place as hh:mm followed by AM or PM. It returns -1 only for hours
        /// outside 1 to 24 or minutes outside 0 to 59. Empty text returns 0 unchanged.
        /// </summary>
        public static int Frm_Vld_Tim(ref string TimStr)
        {
            string AmPm = string.Empty;
            int SepPos = 0;
            decimal Hrs = new decimal(0);
            decimal Mns = new decimal(0);
            string MnsTxt = string.Empty;
            string HrsTxt = string.Empty;

            TimStr = TimStr.Trim().ToUpper();
            if (TimStr.Length > 0)
            {
                // An explicit AM or PM suffix is saved and stripped before the digits are read.
                if (TimStr.EndsWith("AM") || TimStr.EndsWith("PM"))
                {
                    AmPm = TimStr.Substring(TimStr.Length - Math.Min(TimStr.Length, 2));
                    TimStr = TimStr.Substring(0, TimStr.Length - 2).Trim();
                }

                // A period or colon splits hours from minutes. Without a separator, four
                // characters are read as hhmm, and anything else is read as hours only from its
                // first two characters.
                SepPos = MBString.Str_Ins_Tbl(1, TimStr, ".:");
                if (SepPos > 0)
                {
                    Hrs = (int)Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, Math.Min(TimStr.Length, SepPos))));
                    Mns = (int)Math.Floor(MBString.Str_Num_Val(TimStr.Substring(SepPos + 1)));
                }
                else if (TimStr.Length == 4)
                {
                    Hrs = (int)Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, Math.Min(TimStr.Length, 2))));
                    Mns = (int)Math.Floor(MBString.Str_Num_Val(TimStr.Substring(TimStr.Length - Math.Min(TimStr.Length, 2))));
                }
                else
                {
                    Hrs = (int)Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, Math.Min(TimStr.Length, 2))));
                    Mns = 0;
                }

                if (Hrs > 24 || Mns > 59 || Hrs <= 0 || Mns < 0)
                    return -1;

                // Hours above 12 are folded down and forced to PM, overriding any suffix. For
                // example, 1430 becomes 02:30 PM and 2400 becomes 12:00 PM.
                if (Hrs > 12)
                {
                    Hrs -= 12;
                    AmPm = "PM";
                }
                else if (AmPm.Length == 0)
                {
                    // Without a suffix, hours 7 to 11 are read as morning, and 1 to 6 and 12 as
                    // afternoon. So 0830 becomes 08:30 AM and 0530 becomes 05:30 PM.
                    if (Hrs > 6 && Hrs < 12)
                        AmPm = "AM";
                    else
                        AmPm = "PM";
                }

                HrsTxt = Hrs.ToString();
                MnsTxt = Mns.ToString();
                if (HrsTxt.Length == 1)
                    HrsTxt = "0" + HrsTxt;
                if (MnsTxt.Length == 1)
                    MnsTxt = "0" + MnsTxt;

                TimStr = HrsTxt + ":" + MnsTxt + " " + AmPm;
            }
            return 0;
        }  //  End of Frm_Vld_Tim() Function

        /// <summary>
        /// After trimming, any text starting with Y or N (either case) becomes Yes or No. Empty
        /// text is accepted as it is, and any other text returns -1.
        /// </summary>
        public static int Frm_Vld_Yes(ref string TxtStr)
        {
            TxtStr = TxtStr.Trim().ToUpper();
            if (TxtStr.StartsWith("Y"))
                TxtStr = "Yes";
            else if (TxtStr.StartsWith("N"))
                TxtStr = "No";
            else if (TxtStr.Length > 0)
                return -1;

            return 0;
        }  //  End of Frm_Vld_Yes() Function

        public static bool Dbs_Unlock_Cmp()
        {
            return CBFunctions.Dbs_Unlock_Cmp();
        }

        /// <summary>
        /// True whenever the static LckCmp handle is set.
        /// </summary>
        public static bool IsCompanyLocked()
        {
            bool locked = false;
            if (LckCmp != null)
                locked = true;
            return locked;
        }

        /// <summary>
        /// Returns -1 when the trimmed text is longer than the field's defined length, or when it
        /// fails the quick-list check; otherwise 0. Before that check the text is trimmed and
        /// recased by the field's StringCase: 1 upper, 2 lower, anything else untouched. The check
        /// may complete the text to a list item.
        /// </summary>
        public static int ValidateCharacter(ref string TxtStr, int intFieldIndex)
        {
            //Required length check...
            if (TxtStr.Trim().Length > aFieldLib.length("", intFieldIndex))
                return -1;

            TxtStr = TxtStr.Trim();

            //Case check...
            switch (aFieldLib.StringCase("", intFieldIndex))
            {
                case 1: //All Upper Case
                    TxtStr = TxtStr.ToUpper();
                    break;

                case 2: //All Lower Case
                    TxtStr = TxtStr.ToLower();
                    break;
            }
            if (Frm_Txt_Qlt(aFieldLib.TableDotField(intFieldIndex), aFieldLib.RequiredQuickListMatch("", intFieldIndex), ref TxtStr) == 0)
                return -1;

            return 0;
        }  //  End of ValidateCharacter() Function

        /// <summary>
        /// Empty text is accepted unchanged. Otherwise a value below LowestValue or above
        /// HighestValue returns -1. An accepted value is rewritten with a picture chosen by the
        /// field's decimal count: 0 gives plain digits, 2 gives grouped output such as 1,234.56, 3
        /// gives ungrouped output such as 1234.560, and any other count gives grouped digits with
        /// that many decimals.
        /// </summary>
        public static int ValidateNumber(ref string TxtStr, int intFieldIndex)
        {
            int intFrmRes;
            string strPictureValue = string.Empty;

            if (TxtStr.Trim().Length > 0)
            {
                intFrmRes = 0;
                if (MBString.Str_Num_Val(TxtStr) < aFieldLib.LowestValue("", intFieldIndex) || MBString.Str_Num_Val(TxtStr) > aFieldLib.HighestValue("", intFieldIndex))
                    return -1;
                else
                {
                    decimal dblVal = MBString.Str_Num_Val(TxtStr);
                    string strVal = dblVal.ToString().Trim();
                    if (aFieldLib.DecimalChars("", intFieldIndex) == 0)
                        strPictureValue = "###############";
                    else if (aFieldLib.DecimalChars("", intFieldIndex) == 2)
                        strPictureValue = "###,###,###,###,##0.00";
                    else if (aFieldLib.DecimalChars("", intFieldIndex) == 3)
                        strPictureValue = "##############0.000";
                    else
                        strPictureValue = "###,###,###,###,##0." + new string('0', aFieldLib.DecimalChars("", intFieldIndex));

                    // Zero is kept as the text 0 rather than formatted, since the all-# picture
                    // for whole numbers would turn 0 into an empty string.
                    if (strVal != "0")
                        TxtStr = MBString.Str_Num_Val(TxtStr).ToString(strPictureValue).Trim();
                    else
                        TxtStr = strVal;
                }
            }
            else
                intFrmRes = 0;

            return intFrmRes;
        }  //  End of ValidateNumber() Function

        /// <summary>
        /// Returns true on error, including blank input. Only digits and the letters T, H, D, Y, M
        /// and O are allowed. The numeric value must then fit the unit found, checked in this
        /// order: TH takes 1 to MaxTbl, DY takes 0 to 360, MO takes 1 to 36. On success strValue
        /// becomes the number plus the unit, so 30dy becomes 30DY; text with none of these units is
        /// rejected.
        /// </summary>
        public static bool ValidateTerms(ref string strValue)
        {
            decimal days;
            string originalValueUpper;
            bool errorOccurred = false;


            if (strValue.Trim() == "")
                return true;

            days = MBString.Str_Num_Val(strValue);
            originalValueUpper = strValue.ToUpper();

            //Verify STRING Contains only 0-9,T,H,D,Y,M,O 
            if (MBString.Str_Not_Ins(0, originalValueUpper, "01234567890THDYMO"))
                return true;

            if (days >= 0)
            {
                if (originalValueUpper.IndexOf("TH") >= 0)
                {
                    if (days > MaxTbl || days < 1)
                        return true;
                    // TrimStart with an empty array trims leading white space.
                    strValue = days.ToString().TrimStart(new char[] { }) + "TH";
                }
                else if (originalValueUpper.IndexOf("DY") >= 0)
                {
                    if (days > 360)
                        return true;
                    strValue = days.ToString().TrimStart(new char[] { }) + "DY";
                }
                else if (originalValueUpper.IndexOf("MO") >= 0)
                {
                    if (days > 36 || days < 1)
                        return true;
                    strValue = days.ToString().TrimStart(new char[] { }) + "MO";
                }
                else
                    errorOccurred = true;
            }
            else
                errorOccurred = true;

            return errorOccurred;
        }  //  End of ValidateTerms() Function

        //***********************************************************
        //*  CONVERSION WORK FUNCTIONS                              *
        //***********************************************************

        public static void setApiFldLib(mbAPIFieldLibrary fldlib)
        {
            // Has the same effect as Dbs_SetApiFldLib.
            aFieldLib = fldlib;
        }

        /// <summary>
        /// Fills companyList from index 1 upward, leaving slot 0 empty, and returns -1 in both
        /// modes. With a non-empty data source and a live server connection, each company database
        /// the server enumerates becomes an entry. Otherwise each folder under PathHelper.DataRoot
        /// that holds an openable cmpany.dbf is listed by its folder name.
        /// </summary>
        public static int Dbs_Red_Cmp(string DrvPth, ref string[] companyList)
        {
            int cmpCnt = 0;
            companyList = new string[cmpCnt + 1];

            // On a SQL Server data source the companies are the server's company databases.
            if (mbAPIGlobal.DataSource.Length > 0 && ZalriRix.DataAccess.DatabaseConnection.Server != null)
            {
                foreach (string company in NorveTor.Database.Server_Extensions.EnumerateRalviZoDatabase(ZalriRix.DataAccess.DatabaseConnection.Server))
                {
                    cmpCnt++;
                    // The array grows by one slot for each company found.
                    Array.Resize(ref companyList, cmpCnt + 1);
                    companyList[cmpCnt] = company;
                }
                return -1;
            }

            //External companies are not in the DrvPth
            string[] dirList = Directory.GetDirectories(PathHelper.DataRoot);

            try
            {
                // All tables are closed first; a failure here is ignored so the scan still runs.
                Dbs_Cls_All();
            }
            catch
            {
            }

            // Setting errOpen to 0 stops a failed open of a folder without cmpany.dbf from raising
            // an engine error report. It is set back to 1 after the loop.
            CBFunctions.CdeDbs.errOpen = 0;

            foreach (var d in dirList)
            {
                var dirName = Path.GetFileName(d);
                switch (dirName.ToUpper())
                {
                    // These folder names are skipped without any attempt to open them.
                    case ".":
                    case "..":
                    case "DATABASE":
                    case "PROGRAMS":
                    case "REPORT FORMS":
                    case "SYSTEM REPORTS":
                        // nothing to do.
                        continue;
                }

                // DataRoot is concatenated directly with the folder name, so it must already end
                // with a path separator.
                Data4 cmpy = new Data4(CBFunctions.CdeDbs, PathHelper.DataRoot + dirName + @"\cmpany.dbf");
                // dat() above zero means the table opened. It is closed again at once, since only
                // its presence matters.
                if (cmpy.dat() > 0)
                {
                    cmpCnt++;
                    string[] tempCompanyList = new string[cmpCnt + 1];
                    if (companyList != null)
                    {
                        Array.Copy(companyList, tempCompanyList, Math.Min(companyList.Length, tempCompanyList.Length));
                    }
                    companyList = tempCompanyList;
                    companyList[cmpCnt] = dirName;
                    cmpy.close();
                }
                else
                {
                    // A failed open leaves an error code set; it is reset so the next folder
                    // starts clean.
                    code4errorCode(CBFunctions.CdeDbs, 0);
                }
            }

            CBFunctions.CdeDbs.errOpen = 1;

            return -1;
        } //  End of Dbs_Red_Cmp() Function

        /// <summary>
        /// Runs SqlQry with job security skipped and turns each row into one string, storing the
        /// strings in strList from index 1. An optional FstRec, trimmed, goes first. Each field is
        /// padded with spaces to PadLst, or followed by one space if it is already that long, and
        /// the row is trimmed. With PadLst 6, the fields 12 and Smith give 12, four spaces, Smith.
        /// The method returns 0 in every case.
        /// </summary>
        public static int Dbs_Lod_StringArray(string PthNme, string SqlQry, string FldStr, string FstRec, ref string[] strList, int PadLst)
        {

            int QryNum = 0;
            StringBuilder lstTxt;
            lstTxt = new StringBuilder();
            lstTxt.Append(string.Empty);


            string[] FldDta = new string[2];

            Dbs_Cbs_Err("Dbs_Lod_Lst");

            // The field count is one more than the commas in FldStr. FldDta gets an extra slot
            // because query data is 1-based.
            int FldCnt = MBString.Str_Ins_Cnt(FldStr, ",") + 1;
            FldDta = new string[FldCnt + 1];

            int[] TblPtr = new int[11];
            string[] TblNam = new string[11];

            strList = new string[1];
            int strListCount = 0;
            //'Load First item
            if (FstRec.Length != 0)
            {
                // strList grows by one slot and the old entries are copied across, the same way
                // each query row is added below.
                strListCount++;
                string[] strListTemp = new string[strListCount + 1];
                if (strList != null)
                {
                    Array.Copy(strList, strListTemp, Math.Min(strList.Length, strListTemp.Length));
                }
                strList = strListTemp;
                strList[strListCount] = FstRec.Trim();

            }
            int tablecnt = 0;
            bool skipJobSecurity = true;
            int tmpResult = Dbs_Opn_Qry(0, PthNme, SqlQry, FldDta, ref FldStr, ref QryNum, ref TblPtr, ref TblNam, ref tablecnt, skipJobSecurity);
            while (tmpResult != 0)
            {
                lstTxt = new StringBuilder("");
                for (int i = 1; i <= FldCnt; i++)
                {
                    if (FldDta[i].Length < PadLst)
                        lstTxt.Append(FldDta[i] + new string(' ', PadLst - FldDta[i].Length));
                    else
                        lstTxt.Append(FldDta[i] + " ");
                }
                strListCount++;

                string[] strListTemp = new string[strListCount + 1];
                if (strList != null)
                {
                    Array.Copy(strList, strListTemp, Math.Min(strList.Length, strListTemp.Length));
                }
                strList = strListTemp;
                strList[strListCount] = lstTxt.ToString().Trim();

                tmpResult = Dbs_Nxt_Qry(0, FldDta, FldStr, QryNum, TblPtr, TblNam);
            }

            // The query is closed once Dbs_Nxt_Qry reports no further row.
            tmpResult = Dbs_Cls_Qry(ref QryNum, TblNam);
            return 0;
        }  //  End of Dbs_Lod_Lst() Function


        /// <summary>
        /// Appends one record to LgrTrn under a whole-table lock and returns its RecNum; LgrRec
        /// receives the ledger number written with it. FldDta supplies further fields as
        /// alternating tab-separated names and values, and it is consumed until empty.
        /// </summary>
        public static int Dbs_Lgr_Rcd(string PthNme, ref string FldDta, ref decimal LgrRec)
        {

            Data4 TrnTbl;              /* Ledger transactions table */
            int intVakRtn = 0;             /*INT */
            string LgrKey = string.Empty;              /*STRP40 */
            decimal tmpRec;                /*FLOAT */
            string RecKey = string.Empty;              /*STRP40 */
            decimal NewRec;                /*FLOAT */
            string FldNme = string.Empty;              /*STRP40 */
            string FldVal = string.Empty;              /*STRP40 */

            Dbs_Cbs_Err("Dbs_Lgr_Rcd");

            TrnTbl = Dbs_Opn_Tbl(intVakRtn, PthNme, "LgrTrn");
            // The lock is held from reading the last numbers through the flush, so the new numbers
            // are taken and written under one lock.
            d4lockFile(TrnTbl);

            // When records exist, RecNum continues from the bottom record of the current order,
            // and LgrRec from the highest value in the lgrrec index. The recnum tag is then
            // selected again.
            if (TrnTbl.bottom() == 0)
            {
                NewRec = (decimal)(new Field4(TrnTbl, "RecNum").getDouble() + 1);
                TrnTbl.select(new Tag4(TrnTbl, "lgrrec"));
                TrnTbl.bottom();
                LgrRec = (decimal)(new Field4(TrnTbl, "LgrRec").getDouble() + 1);
                TrnTbl.select(new Tag4(TrnTbl, "recnum"));
            }
            else
            {
                // For an empty table, the ledger number continues from the larger of the stored
                // LastYrLgrRec value and lgrset.lstlgr. For example, 40 and 55 give 56, and two
                // zeros give 1.
                RecKey = "LastYrLgrRec";
                // The key is padded to 30 characters and upper-cased before the MscTbl lookup.
                RecKey = MBString.Str_Pad_Wrd(RecKey, 30).ToUpper();
                tmpRec = MBString.Str_Num_Val(Dbs_Get_Fld(mbAPIGlobal.DtaPth, "MscTbl", "DtaLin", RecKey, LgrKey));
                decimal lstLgr = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgrset", "lstlgr", "", ""));

                if (tmpRec == 0 && lstLgr == 0)
                    LgrRec = 1;
                else if (tmpRec != lstLgr)
                    LgrRec = Math.Max(tmpRec, lstLgr) + 1;
                else
                    LgrRec = tmpRec + 1;
                NewRec = 1;
            }
            // The new blank record becomes current, so the assignments below fill it.
            TrnTbl.appendBlank();

            Dbs_Asg_Fld(TrnTbl, "RecNum", NewRec.ToString());
            Dbs_Asg_Fld(TrnTbl, "LgrRec", LgrRec.ToString());

            // Names and values are taken in pairs, so each field name is followed by its value in
            // the string.
            while (FldDta.Length > 0)
            {
                FldNme = MBString.Str_Nxt_Str(1, ref FldDta, "\t");
                FldVal = MBString.Str_Nxt_Str(1, ref FldDta, "\t");
                Dbs_Asg_Fld(TrnTbl, FldNme, FldVal);
            }

            // Flushing before unlocking writes the record while the lock still holds.
            TrnTbl.flush();
            d4unlock(TrnTbl);

            return (int)NewRec;
        }  //  End of Dbs_Lgr_Rcd() Function

        /// <summary>
        /// Writes each line of the LgrGrd grid to LgTnLn under ledger record LgrRcd, numbering
        /// lines from 1. It also posts each line's net amount to the ledger account and, when a
        /// subaccount is given, to that subaccount. LgrGrd is consumed by Grd_Lin, and the method
        /// returns 0 in every case.
        /// </summary>
        public static int Dbs_Lgr_Grd(string PthNme, ref string LgrGrd, decimal LgrRcd, int PrdSet, int postingYear)
        {

            int intPstRcd = 0;                      /*INT*/
            string[] lgrFlds = new string[] { "", "", "", "", "", "", "", }; // /*STRP40[7] */ /* Holds the ledger details for one line*/
            decimal Dbt = 0;                        /*FLOAT*/    /* Holds a lines debit amount      */
            decimal Crd = 0;                        /*FLOAT*/    /* Holds a lines credit amount     */
            decimal Dif = 0;                        /*FLOAT*/    /* Holds amount of debit or credit */
            int xPosit = 0;                         /*INT*/  /* Word scanning position          */
            Data4 tblPtr;                           /* Table to perform posting updates*/
            int LinNum;                             /*INT */  /* Ledger transaction line number  */

            Dbs_Cbs_Err("Dbs_Lgr_Grd");

            // The line table is opened with status -1 and locked for the whole grid.
            tblPtr = Dbs_Opn_Tbl(-1, PthNme, "LgTnLn");
            d4lockFile(tblPtr);
            LinNum = 0;
            while (LgrGrd.Length > 0)
            {
                lgrFlds = new string[] { "", "", "", "", "", "", "", };
                // After parsing, slot 1 holds the description, 2 the account, 3 the subaccount, 4
                // the debit, 5 the credit and 6 a user field, as the assignments below show.
                mod_DbsQryFil.Grd_Lin(ref xPosit, ref LgrGrd, lgrFlds);
                LinNum++;

                // Determine if Account Is Debit Or Credit Type
                string DbtCrdStr = Dbs_Get_Fld(mbAPIGlobal.DtaPth, "LgrAct", "dbtcrd", lgrFlds[2], "Recnum");
                // dbtcrd selects the sign rule: 1 for a debit-balance account, 2 for a
                // credit-balance account.
                intPstRcd = (int)MBString.Str_Num_Val(DbtCrdStr);
                Dbt = MBString.Str_Num_Val(lgrFlds[4]);
                Crd = MBString.Str_Num_Val(lgrFlds[5]);

                // A negative amount moves to the other column, so a debit of -50 becomes a credit
                // of 50. The stored line shows the corrected columns.
                if (Dbt < 0)        /*Switch Amounts If Negative*/
                {
                    Crd = Crd + Math.Abs(Dbt);
                    Dbt = 0;
                }

                if (Crd < 0)        /*Switch Amounts If Negative*/
                {
                    Dbt = Dbt + Math.Abs(Crd);
                    Crd = 0;
                }

                // Dif is the change in the account's own direction. A debit of 100 posts +100 to a
                // debit-balance account and -100 to a credit-balance account.
                switch (intPstRcd)
                {
                    case 1:            /* Debit Balance Account      */
                        Dif = Dbt - Crd;
                        break;
                    case 2:            /* Credit Balance Account     */
                        Dif = Crd - Dbt;
                        break;
                }
                // Lines that net to zero are still written but post nothing.
                if (Dif != 0)
                {
                    // Dbs_Lgr_Upd and Dbs_Upd_Sub work on mbAPIGlobal.DtaPth, not on PthNme.
                    Dbs_Lgr_Upd(MBString.Str_Num_Val(lgrFlds[2]), Dif, PrdSet, postingYear);

                    if (MBString.Str_Num_Val(lgrFlds[3]) > 0)
                    {
                        Dbs_Upd_Sub(MBString.Str_Num_Val(lgrFlds[2]), MBString.Str_Num_Val(lgrFlds[3]), Dif, PrdSet, postingYear);
                    }
                }

                tblPtr.appendBlank();

                Dbs_Asg_Fld(tblPtr, "recnum", LgrRcd.ToString());
                Dbs_Asg_Fld(tblPtr, "linnum", LinNum.ToString());
                Dbs_Asg_Fld(tblPtr, "dscrpt", lgrFlds[1]);
                Dbs_Asg_Fld(tblPtr, "lgract", lgrFlds[2]);
                Dbs_Asg_Fld(tblPtr, "subact", lgrFlds[3]);
                Dbs_Asg_Fld(tblPtr, "dbtamt", Dbt.ToString());
                Dbs_Asg_Fld(tblPtr, "crdamt", Crd.ToString());
                Dbs_Asg_Fld(tblPtr, "usrdf1", lgrFlds[6]);
            }

            tblPtr.flush();
            d4unlock(tblPtr);

            return 0;
        }  //  End of Dbs_Lgr_Grd() Function

        /// <summary>
        /// Adds Amt to a ledger account's balances in LgrAct and LgrBal, holding file locks on
        /// both. The account's acttyp chooses the path, and a value of 0 ends the call with nothing
        /// changed. Exceptions are logged and not rethrown.
        /// </summary>
        public static void Dbs_Lgr_Upd(decimal Acn, decimal Amt, int PrdSet, int year)
        {
            int sts = 0;
            int DbtCrd = 0;                 /*INT */  /* Account type                     */
            Dbs_Cbs_Err("Dbs_Lgr_Upd");

            try
            {
                String sacttyp = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "LgrAct", "acttyp", Acn.ToString(), "Recnum");
                DbtCrd = (int)MBString.Str_Num_Val(sacttyp);
                if (DbtCrd == 0)
                {
                    return;
                }


                // Both tables come from mbAPIGlobal.DtaPth and are locked until the flushes at the
                // end.
                Data4 dbfLgrAct = CBFunctions.Dbs_Opn_Tbl(0, mbAPIGlobal.DtaPth, "LgrAct");
                CBFunctions.d4lockFile(dbfLgrAct);
                Data4 dbLgrBal = CBFunctions.Dbs_Opn_Tbl(0, mbAPIGlobal.DtaPth, "LgrBal");
                CBFunctions.d4lockFile(dbLgrBal);

                // With no period, the amount lands in period 12 of year. It then carries into
                // every period from year + 1 onward and into the beginning and ending balances.
                if (PrdSet == 0) // period to post to not defined
                {
                    // this is the case for conversion of v9 data
                    if (DbtCrd >= 13)
                    {
                        // Upd_Lgr_FndLgrAct leaves LgrAct positioned on the account, creating the
                        // account if it is absent. The later BegBal and EndBal updates act on that
                        // current record, so this call must come first.
                        Upd_Lgr_FndLgrAct(dbfLgrAct, Acn, DbtCrd, sts);

                        UpdateLedgerAccountLastYearPeriod12Balance(dbLgrBal, Acn, year, Amt);

                        Amt = Amt * -1;
                        // From here on, the carry-forward acts on account LgrDed(9) instead of
                        // Acn.
                        Acn = mbGlobals.LgrDed(9);

                        // Seeking again moves the LgrAct record pointer to the new account before
                        // its balances change.
                        Upd_Lgr_FndLgrAct(dbfLgrAct, Acn, DbtCrd, sts);

                        // List entries with record number 0 stand for periods that have no balance
                        // row yet; UpdateLedgerAccountBalances creates those rows.
                        List<LedgerAccountBalance> balances = PopulateLedgerAccountBalanceList(Acn, year + 1, PrdSet);

                        UpdateAccountBeginningBalance(dbfLgrAct, Amt);
                        UpdateLedgerAccountBalances(dbLgrBal, balances, Amt);
                        UpdateAccountEndingBalance(dbfLgrAct, Amt);
                    }
                    else if (DbtCrd >= 11)
                    {
                        Upd_Lgr_FndLgrAct(dbfLgrAct, Acn, DbtCrd, sts);

                        UpdateLedgerAccountLastYearPeriod12Balance(dbLgrBal, Acn, year, Amt);

                        Acn = mbGlobals.LgrDed(9);

                        Upd_Lgr_FndLgrAct(dbfLgrAct, Acn, DbtCrd, sts);

                        List<LedgerAccountBalance> balances = PopulateLedgerAccountBalanceList(Acn, year + 1, PrdSet);

                        UpdateAccountBeginningBalance(dbfLgrAct, Amt);
                        UpdateLedgerAccountBalances(dbLgrBal, balances, Amt);
                        UpdateAccountEndingBalance(dbfLgrAct, Amt);
                    }
                    else
                    {
                        Upd_Lgr_FndLgrAct(dbfLgrAct, Acn, DbtCrd, sts);

                        UpdateLedgerAccountLastYearPeriod12Balance(dbLgrBal, Acn, year, Amt);

                        List<LedgerAccountBalance> balances = PopulateLedgerAccountBalanceList(Acn, year + 1, PrdSet);

                        UpdateAccountBeginningBalance(dbfLgrAct, Amt);
                        UpdateLedgerAccountBalances(dbLgrBal, balances, Amt);
                        UpdateAccountEndingBalance(dbfLgrAct, Amt);
                    }
                }
                else // a period was specified.
                {
                    // With a period given, types 11 and up change only that one period row. Lower
                    // types change that period and every later one through the highest posting
                    // year. Both paths also add to the ending balance.
                    if (DbtCrd >= 11)
                    {
                        Upd_Lgr_FndLgrAct(dbfLgrAct, Acn, DbtCrd, sts);

                        decimal ledgerAccountPeriodBalanceRecord = GetLedgerAccountPeriodBalanceRecord(Acn, year, PrdSet);

                        UpdateTemporaryLedgerAccountPeriodBalance(dbLgrBal, ledgerAccountPeriodBalanceRecord, Acn, year, PrdSet, Amt);
                        UpdateAccountEndingBalance(dbfLgrAct, Amt);
                    }
                    else
                    {
                        Upd_Lgr_FndLgrAct(dbfLgrAct, Acn, DbtCrd, sts);

                        List<LedgerAccountBalance> balances = PopulateLedgerAccountBalanceList(Acn, year, PrdSet);

                        UpdateLedgerAccountBalances(dbLgrBal, balances, Amt);
                        UpdateAccountEndingBalance(dbfLgrAct, Amt);
                    }
                }

                // Both tables are flushed before their locks are released.
                CBFunctions.Dbs_Flush(dbfLgrAct);
                CBFunctions.d4unlock(dbfLgrAct);
                CBFunctions.Dbs_Flush(dbLgrBal);
                CBFunctions.d4unlock(dbLgrBal);
            }
            catch (Exception up_Err1)
            {
                // An exception stops the posting partway through, and the message is only logged.
                mod_log.logMsg("Error in Lgr_Upd " + up_Err1.Message);
            }
        }  //  End of Dbs_Lgr_Upd() Subroutine

        /// <summary>
        /// Positions LgrAct on the account's record through the RecNum tag, appending a placeholder
        /// record when the seek misses. The placeholder gets the account in field 1, Unassigned in
        /// fields 2 and 3, zero in fields 4 to 7, and the two type arguments in fields 48 and 49.
        /// Either way the record is current on return for the balance updates that follow.
        /// </summary>
        private static void Upd_Lgr_FndLgrAct(Data4 TblNbr, decimal Acn, int ActTyp, int DbtCrd)
        {
            TblNbr.select(new Tag4(TblNbr, "RecNum"));
            int sts = TblNbr.seek(Acn.ToString());
            if (sts != 0)
            {
                TblNbr.appendBlank();
                var fld = new Field4(TblNbr, 1);
                fld.assignDouble((double)Acn);
                fld = new Field4(TblNbr, 2);
                fld.assign("Unassigned");
                fld = new Field4(TblNbr, 3);
                fld.assign("Unassigned");
                fld = new Field4(TblNbr, 4);
                fld.assignDouble(0);
                fld = new Field4(TblNbr, 5);
                fld.assignDouble(0);
                fld = new Field4(TblNbr, 6);
                fld.assignDouble(0);
                fld = new Field4(TblNbr, 7);
                fld.assignDouble(0);
                fld = new Field4(TblNbr, 48);
                fld.assignDouble(ActTyp);
                fld = new Field4(TblNbr, 49);
                fld.assignDouble(DbtCrd);
            }
        } // Upd_Lgr_FndLgrAct

        /// <summary>
        /// Adds Amt to a subaccount's balances. The six control accounts returned by LgrDed(1),
        /// (2), (4), (5), (6) and (7) keep their balance on a record in another table, chosen by
        /// ActTag and updated in BalFld and EndFld. Every other account uses Lgrsub and SubBal with
        /// per-period rows. Errors are logged and not rethrown.
        /// </summary>
        public static void Dbs_Upd_Sub(decimal Acn, decimal Sbn, decimal Amt, int PrdSet, int year)
        {
            decimal tmpAmt = new decimal(0);
            decimal tmpNum = new decimal(0);
            int intSubAct = 0;
            string Nme = string.Empty;
            string PctHld = string.Empty;
            int Result = 0;
            Data4 dbsSubAct = null;
            Data4 dbsFcsAct = null;
            string ActTag = string.Empty;
            string EndFld = string.Empty;
            string BalFld = string.Empty;
            int AcnTyp = 0;
            string FrcIdx = string.Empty;
            bool addFlag = false;

            Dbs_Cbs_Err("Dbs_Upd_Sub");
            try
            {
                FrcIdx = Dbs_Get_Fld(mbAPIGlobal.DtaPth, "LgrAct", "acttyp", Acn.ToString(), "Recnum");
                // int.Parse throws on an empty or non-numeric acttyp, which lands in the catch
                // below.
                AcnTyp = int.Parse(FrcIdx);

                if (Acn == mbGlobals.LgrDed(1))
                {
                    BalFld = "BegBal";
                    EndFld = "EndBal";
                    ActTag = "Actrec";
                }
                else if (Acn == mbGlobals.LgrDed(2))
                {
                    BalFld = "BegBal";
                    EndFld = "EndBal";
                    ActTag = "Reccln";
                }
                else if (Acn == mbGlobals.LgrDed(4))
                {
                    BalFld = "BegCap";
                    EndFld = "CapEnd";
                    ActTag = "Eqpmnt";
                }
                else if (Acn == mbGlobals.LgrDed(5))
                {
                    BalFld = "BegDep";
                    EndFld = "DepEnd";
                    ActTag = "Eqpmnt";
                }
                else if (Acn == mbGlobals.LgrDed(6))
                {
                    BalFld = "BegBal";
                    EndFld = "EndBal";
                    ActTag = "Actpay";
                }
                else if (Acn == mbGlobals.LgrDed(7))
                {
                    BalFld = "BegLon";
                    EndFld = "LonEnd";
                    ActTag = "Eqpmnt";
                }
                else
                {
                    // Lgrsub and SubBal are both locked for the whole update and released together
                    // at the end.
                    dbsSubAct = CBFunctions.Dbs_Opn_Tbl(0, mbAPIGlobal.DtaPth, "Lgrsub");
                    Result = CBFunctions.d4lockFile(dbsSubAct);
                    dbsSubAct.select("ActIdx");

                    dbsFcsAct = CBFunctions.Dbs_Opn_Tbl(0, mbAPIGlobal.DtaPth, "SubBal");
                    Result = CBFunctions.d4lockFile(dbsFcsAct);
                    // The ActIdx key joins the account and the subaccount, each passed through
                    // Str_Pad_Str with a space and a width of 10.
                    PctHld = MBString.Str_Pad_Str(Acn.ToString(), " ", 10) + MBString.Str_Pad_Str(Sbn.ToString(), " ", 10);
                    Result = dbsSubAct.seek(PctHld);
                    // No definition record exists yet, so one is built in the append buffer and
                    // named from its source table.
                    if (Result != 0)
                    {
                        // Name the new subaccount
                        if (AcnTyp == 3)
                        {
                            // Type 3 accounts take the name from Actrec.jobnme. Other accounts use
                            // Dptmnt.dptnme when lgract.subact is 2. A blank result becomes
                            // Unassigned.
                            Nme = Dbs_Get_Fld(mbAPIGlobal.DtaPth, "Actrec", "jobnme", Sbn.ToString(), "Recnum");
                            if (Nme.Length == 0)
                            {
                                Nme = "Unassigned";
                            }
                        }
                        else
                        {
                            intSubAct = (int)MBString.Str_Num_Val(Dbs_Get_Fld(mbAPIGlobal.DtaPth, "lgract", "subact", Acn.ToString(), "recnum"));
                            if (intSubAct == 2)
                            {
                                Nme = Dbs_Get_Fld(mbAPIGlobal.DtaPth, "Dptmnt", "dptnme", Sbn.ToString(), "Recnum");
                            }
                            if (Nme.Length == 0)
                            {
                                Nme = "Unassigned";
                            }
                        }
                        // Create Sub Defininition Record
                        dbsSubAct.appendStart(0);
                        dbsSubAct.blank();
                        // addFlag defers append() until after the balance updates below. That way
                        // the BegBal and EndBal changes made on dbsSubAct land in this new
                        // record's buffer.
                        addFlag = true;
                        new Field4(dbsSubAct, "RecNum").assignDouble((double)Sbn);
                        new Field4(dbsSubAct, "ShtNme").assign(Nme);
                        new Field4(dbsSubAct, "LngNme").assign(Nme);
                        new Field4(dbsSubAct, "CtrAct").assignDouble((double)Acn);
                    }

                    // Types 11 and up: with a period, only that period row changes, plus EndBal;
                    // without one, only period 12 of year changes. Lower types: with a period,
                    // that period and all later ones change, plus EndBal; without one, BegBal,
                    // every period from year + 1, EndBal and period 12 of year all change.
                    if (AcnTyp >= 11)
                    {
                        if (PrdSet > 0)
                        {
                            decimal ledgerSubaccountPeriodBalanceRecord = GetLedgerSubaccountPeriodBalanceRecord(Acn, Sbn, year, PrdSet);
                            UpdateTemporaryLedgerSubaccountPeriodBalance(dbsFcsAct, ledgerSubaccountPeriodBalanceRecord, Acn, Sbn, year, PrdSet, Amt);
                            UpdateAccountEndingBalance(dbsSubAct, Amt);
                        }
                        else // no period set
                        {
                            UpdateLedgerSubaccountLastYearPeriod12Balance(dbsFcsAct, Acn, Sbn, year, Amt);
                        }
                    }
                    else
                    {
                        if (PrdSet > 0)
                        {
                            var balances = PopulateLedgerSubaccountBalanceList(Acn, Sbn, year, PrdSet);
                            UpdateLedgerSubaccountBalances(dbsFcsAct, balances, Amt);
                            UpdateAccountEndingBalance(dbsSubAct, Amt);
                        }
                        else
                        {
                            UpdateAccountBeginningBalance(dbsSubAct, Amt);

                            var balances = PopulateLedgerSubaccountBalanceList(Acn, Sbn, year + 1, PrdSet);
                            UpdateLedgerSubaccountBalances(dbsFcsAct, balances, Amt);
                            UpdateAccountEndingBalance(dbsSubAct, Amt);
                            UpdateLedgerSubaccountLastYearPeriod12Balance(dbsFcsAct, Acn, Sbn, year, Amt);
                        }
                    }

                    // append() commits the buffered new definition record; a record that was found
                    // is written by the flush below instead.
                    if (addFlag)
                    {
                        addFlag = false;
                        Result = dbsSubAct.append();
                    }

                    Result = CBFunctions.Dbs_Flush(dbsSubAct); //   Hurry up and commit
                    Result = d4unlock(dbsSubAct);
                    Result = CBFunctions.Dbs_Flush(dbsFcsAct);
                    Result = d4unlock(dbsFcsAct);

                    // Early return for subledger processing
                    return;
                }

                // For control accounts, the record whose RecNum equals the subaccount number is
                // updated in the ActTag table; a miss changes nothing.
                dbsSubAct = CBFunctions.Dbs_Opn_Tbl(0, mbAPIGlobal.DtaPth, ActTag);

                Result = CBFunctions.d4lockFile(dbsSubAct);
                dbsSubAct.select("RecNum");
                Result = dbsSubAct.seek(Sbn.ToString());
                if (Result == 0)
                {
                    // Only unperiodised postings move the beginning field, while the ending field
                    // always moves. For LgrDed(7), an ending value of exactly 0 also zeroes
                    // PayMnt.
                    if (PrdSet < 1)
                    {
                        tmpNum = (decimal)new Field4(dbsSubAct, BalFld).getDouble() + Amt;
                        new Field4(dbsSubAct, BalFld).assignDouble((double)tmpNum);
                    }

                    tmpAmt = (decimal)new Field4(dbsSubAct, EndFld).getDouble() + Amt;
                    new Field4(dbsSubAct, EndFld).assignDouble((double)tmpAmt);
                    if (Acn == mbGlobals.LgrDed(7))
                    {
                        if (tmpAmt == 0)
                        {
                            new Field4(dbsSubAct, "PayMnt").assignDouble(0);
                        }
                    }
                }
                Result = CBFunctions.Dbs_Flush(dbsSubAct); //   Hurry up and commit
                Result = d4unlock(dbsSubAct);
            }
            catch (Exception up_Err1)
            {
                mod_log.logMsg("Error in Lgr_Upd " + up_Err1.Message);
            }
        }  //  End of Dbs_Upd_Sub() Subroutine

        /// <summary>
        /// Finds one record by TagNme and SchStr and writes values from DtaLst into the fields
        /// named in FldLst, pairing them in order. Both lists are tab-separated and consumed. A
        /// miss writes nothing, and the result is 0 in every case.
        /// </summary>
        public static int Dbs_Upd_Fld(string PthNme, string TblNme, ref string FldLst, ref string DtaLst, string SchStr, string TagNme)
        {
            Dbs_Cbs_Err("Dbs_Upd_Fld");
            int tablepointer = 0;
            string FldNme = string.Empty;
            string NewVal = string.Empty;
            Data4 SchTbl = Dbs_Opn_Tbl(tablepointer, PthNme, TblNme);
            CBFunctions.d4lockFile(SchTbl);

            // For tag names other than these, TagNme is also looked up as a field. When that field
            // is a date, the key is converted to the stored date form so the seek can match.
            if (TagNme.ToUpper() != "ACTIDX" && TagNme.ToUpper() != "PHSIDX" && TagNme.ToUpper() != "MNUIDX" &&
                TagNme.ToUpper() != "ITMIDX" && TagNme.ToUpper() != "LOCIDX" && TagNme.ToUpper() != "EQPCLN" &&
                TagNme.ToUpper() != "INVIDX" && TagNme.ToUpper() != "LINIDX")
            {
                Field4 fld = new Field4(SchTbl, TagNme);
                char fldType = char.ToUpper(fld.type());
                if (fldType == 'D')
                {
                    SchStr = MBDate.ConvertToCodebase(SchStr);
                }
            }

            SchTbl.select(new Tag4(SchTbl, TagNme));
            var sts = SchTbl.seek(SchStr);
            if (sts == 0)
            {
                while (FldLst.Length > 0)
                {
                    FldNme = MBString.Str_Nxt_Str(1, ref FldLst, "\t");
                    NewVal = MBString.Str_Nxt_Str(1, ref DtaLst, "\t");
                    Dbs_Asg_Fld(SchTbl, FldNme, NewVal);
                }
            }
            SchTbl.flush();
            d4unlock(SchTbl);

            return 0;
        }

        /// <summary>
        /// Appends one record per carriage-return-separated row of GrdStr under a table lock,
        /// filling fields by position. Field 1 gets RcdNbr; field 2 gets the running line number
        /// when the table's second field is LINNUM; field 3 gets ThsFle when one is given. The
        /// row's tab-separated values fill the fields after the last one set.
        /// </summary>
        public static void Dbs_Upd_Str(string PthNme, string TblNme, ref string GrdStr, decimal RcdNbr, string ThsFle)
        {

            string GrdRow = string.Empty;
            int lgrLin = 0;
            string TxtFvr = string.Empty;
            string fldStrg = string.Empty;
            string FldHdr = string.Empty;
            string intFldNme = string.Empty;
            int cntr;
            Dbs_Cbs_Err("Dbs_Upd_Str");
            Data4 SchTbl = Dbs_Opn_Tbl(0, PthNme, TblNme);
            d4lockFile(SchTbl);
            while (GrdStr.Length > 0)
            {
                GrdRow = MBString.Str_Nxt_Str(1, ref GrdStr, "\r");
                lgrLin = lgrLin + 1;
                SchTbl.appendStart(0);
                SchTbl.blank();
                Dbs_Asg_FdJ(SchTbl, 1, RcdNbr.ToString());
                TxtFvr = Dbs_Fld_Lst(PthNme, TblNme, ref FldHdr, ref fldStrg);
                // intFldNme keeps the last six characters of a name taken from the field list from
                // Dbs_Fld_Lst, so a qualified name still compares equal to LINNUM.
                intFldNme = MBString.Str_Nxt_Str(2, ref TxtFvr, ",").Substring(MBString.Str_Nxt_Str(2, ref TxtFvr, ",").Length - Math.Min(MBString.Str_Nxt_Str(2, ref TxtFvr, ",").Length, 6));
                if (intFldNme.ToUpper() == "LINNUM")
                {
                    Dbs_Asg_FdJ(SchTbl, 2, lgrLin.ToString());
                }
                // cntr marks the last field already filled: 3 with ThsFle, 2 with a line number,
                // otherwise 1. When ThsFle is given but there is no LINNUM field, field 2 stays
                // blank.
                if (ThsFle.Length != 0)
                {
                    Dbs_Asg_FdJ(SchTbl, 3, ThsFle);
                    cntr = 3;
                }
                else if (ThsFle.Length == 0 && intFldNme.ToUpper() == "LINNUM")
                {
                    cntr = 2;
                }
                else
                {
                    cntr = 1;
                }
                while (GrdRow.Length > 0)
                {
                    cntr = cntr + 1;
                    Dbs_Asg_FdJ(SchTbl, cntr, MBString.Str_Nxt_Str(1, ref GrdRow, "\t"));
                }
                SchTbl.append();
            }
            SchTbl.flush();
            d4unlock(SchTbl);
        }

        /// <summary>
        /// Marks invoice Rcn as fully settled, then recomputes the open balance of record Rcd in
        /// the same table. It then writes two application records into PayTbl carrying +InvTtl and
        /// -InvTtl. Returns false only when Rcn is not found, in which case nothing is written.
        /// </summary>
        public static bool Dbs_Apl_Inv(string DtaPth, string TblNme, string PayTbl, decimal Rcn, decimal Rcd, int PrdSet, int postingYear)
        {

            bool Bln = false;
            string InvNum = string.Empty;   /* Invoice number                                    */
            string RefNum = string.Empty;   /* Reference number                                  */
            double InvTtl = 0d;             /* Invoice total amount                              */
            string InvDte = string.Empty;   /* Date of transaction                               */
            double Rtn = 0d;                /* Retainage of the invoice                          */
            double DscAvl = 0d;             /* Discount amount available of transaction          */
            double Apl = 0d;                /* Actual amount of application of funds             */
            double Rmn = 0d;                /* Retainage of the payment record                   */
            double PmtTtl = 0d;             /* Total amount of the payment record                */
            double TmpAmt = 0d;             /* Remaining balance                                 */
            double TotTkn = 0d;             /* Total amount of discounts                         */
            double TmpDsc = 0d;             /* Temporary discount amount                         */
            double TmpPmt = 0d;             /* Temporary payment amount                          */
            double TmpRtn = 0d;             /* Temporary retainage amount                        */

            /************************************************************
            * This subroutine applies an invoice payment.               *
            *                                                           *
            * NOTE - Rcn <> Rcd - IMPORTANT! For proper cash flow       *
            *        reporting!                                         *
            * The pay record number must be for a different table.      *
            *                                                           *
            * <TblNme>            - Name of the table containing the    *
            *                       applicable invoice (string).        *
            * <PayTbl>            - Name of the table containing the    *
            *                       payment being applied (string).     *
            * <Rcn>               - Record number of invoice to       *
            *                       be processed (integer).             *
            * <Rcd>               - Record number of payment being      *
            *                       applied (integer).                  *
            * <PrdSet>            - posting period number               *
            * (return)            - true if the invoice record was      *
            *                       found.                              *
            ************************************************************/
            Data4 InvTgt;
            Field4 tmpFld = null;
            int FldCnt;
            string[] newFldDta;

            Bln = true;
            Dbs_Cbs_Err("Dbs_Apl_Inv");

            /* Open Applicable Invoice/Transaction Table */
            InvTgt = Dbs_Opn_Tbl(0, DtaPth, TblNme);
            InvTgt.select(new Tag4(InvTgt, "RecNum"));
            int sts = InvTgt.seek(Rcn.ToString());

            if (sts == 0)
            {
                /* Record Found In Table */
                sts = d4lockFile(InvTgt);
                InvNum = new Field4(InvTgt, "InvNum").str();
                RefNum = new Field4(InvTgt, "RefNum").str();
                InvTtl = new Field4(InvTgt, "InvTTl").getDouble();

                /* Convert the date to MM/DD/YY format */
                InvDte = new Field4(InvTgt, "InvDte").str().Trim();
                if (InvDte.Length != 0)
                {
                    // InvDte is stored as eight characters, year first. It is rearranged to
                    // month/day/year, with the four-digit year last.
                    InvDte = InvDte.Substring(4, 2) + "/" + InvDte.Substring(6, 2) + "/" + InvDte.Substring(0, Math.Min(InvDte.Length, 4));
                }

                // Retain is read, and later cleared, only for the ACRINV and ACPINV tables.
                if (TblNme.ToUpper() == "ACRINV" || TblNme.ToUpper() == "ACPINV")
                {
                    Rtn = new Field4(InvTgt, "Retain").getDouble();
                }

                DscAvl = new Field4(InvTgt, "DscAvl").getDouble();

                // Settling the invoice sets status 4, sets discount taken and total paid to the
                // invoice total, and zeroes the balances, retainage and available discount.
                tmpFld = new Field4(InvTgt, "Status");
                tmpFld.assignDouble(4);

                tmpFld = new Field4(InvTgt, "DscTkn");
                tmpFld.assignDouble(InvTtl);

                tmpFld = new Field4(InvTgt, "InvBal");
                tmpFld.assignDouble(0);

                tmpFld = new Field4(InvTgt, "InvNet");
                tmpFld.assignDouble(0);

                tmpFld = new Field4(InvTgt, "TtlPad");
                tmpFld.assignDouble(InvTtl);

                if (TblNme.ToUpper() == "ACRINV" || TblNme.ToUpper() == "ACPINV")
                {
                    tmpFld = new Field4(InvTgt, "Retain");
                    tmpFld.assignDouble(0);
                }

                tmpFld = new Field4(InvTgt, "DscAvl");
                tmpFld.assignDouble(0);

                InvTgt.select(new Tag4(InvTgt, "RecNum"));
                // Rcd is looked up in the same table and tag. When it is missing, the invoice is
                // still settled and the application records are still written.
                sts = InvTgt.seek(Rcd.ToString());

                if (sts == 0)
                {
                    tmpFld = new Field4(InvTgt, "DscTkn");
                    // InvTtl is removed from Rcd's DscTkn, so 150 becomes 150 - 400 = -250 for a
                    // 400 invoice. TtlPad then becomes that figure plus AmtPad.
                    TotTkn = tmpFld.getDouble() - InvTtl;
                    tmpFld.assignDouble(TotTkn);

                    PmtTtl = new Field4(InvTgt, "InvTtl").getDouble();
                    Apl = new Field4(InvTgt, "AmtPad").getDouble();
                    tmpFld = new Field4(InvTgt, "TtlPad");
                    tmpFld.assignDouble(TotTkn + Apl);

                    if (TblNme.ToUpper() == "ACRINV" || TblNme.ToUpper() == "ACPINV")
                    {
                        Rmn = new Field4(InvTgt, "Retain").getDouble();
                    }

                    /* check for rounding errors */
                    if (Math.Abs(PmtTtl - (TotTkn + Apl)) < .005)
                    {
                        tmpFld = new Field4(InvTgt, "InvNet");
                        tmpFld.assignDouble(0);

                        tmpFld = new Field4(InvTgt, "InvBal");
                        tmpFld.assignDouble(0);

                        tmpFld = new Field4(InvTgt, "DscAvl");
                        tmpFld.assignDouble(0);

                        tmpFld = new Field4(InvTgt, "Status");
                        tmpFld.assignDouble(4);

                        if (TblNme.ToUpper() == "ACRINV" || TblNme.ToUpper() == "ACPINV")
                        {
                            tmpFld = new Field4(InvTgt, "Retain");
                            tmpFld.assignDouble(0);
                        }
                    }
                    else
                    {
                        // TmpAmt is the open balance: a total of 1000 with DscTkn -200 and AmtPad
                        // 700 leaves 500.
                        TmpAmt = PmtTtl - (TotTkn + Apl);

                        tmpFld = new Field4(InvTgt, "InvBal");
                        tmpFld.assignDouble(TmpAmt);

                        if (TblNme.ToUpper() == "ACRINV" || TblNme.ToUpper() == "ACPINV")
                        {
                            /* update Applied remaining amount for this invoice (must be done before updating InvNet for the rounding verification to work correctly) */
                            TmpRtn = new Field4(InvTgt, "retain").getDouble() + Rtn;

                            /* update Applied discount amount for this invoice and ensure that the value wthin the field isn't stale
                               because of a previous failed update. The available discount can never be greater than the balance nor 
                               less than zero. In addition, the applied amount available can never be greater than the balance minus the
                               already applied amount. */
                            TmpDsc = new Field4(InvTgt, "dscavl").getDouble() + DscAvl;
                            // Both amounts are kept within the balance. For a positive balance,
                            // retainage stays between 0 and the balance, and discount between 0
                            // and the balance less retainage; for a negative balance the bounds
                            // mirror. With balance 500, retainage 50 + 30 = 80 and discount 10 + 5
                            // = 15 are kept, and InvNet becomes 1000 - (-200 + 700 + 80) = 420.
                            if (TmpAmt > 0)
                            {
                                if (TmpRtn < 0)
                                {
                                    TmpRtn = 0;
                                }
                                else if (TmpRtn > TmpAmt)
                                {
                                    TmpRtn = TmpAmt;
                                }

                                if (TmpDsc < 0)
                                {
                                    TmpDsc = 0;
                                }
                                else if (TmpDsc > (TmpAmt - TmpRtn))
                                {
                                    TmpDsc = (TmpAmt - TmpRtn);
                                }
                            }
                            else
                            {
                                if (TmpRtn > 0)
                                {
                                    TmpRtn = 0;
                                }
                                else if (TmpRtn < TmpAmt)
                                {
                                    TmpRtn = TmpAmt;
                                }


                                if (TmpDsc > 0)
                                {
                                    TmpDsc = 0;
                                }
                                else if (TmpDsc < (TmpAmt - TmpRtn))
                                {
                                    TmpDsc = (TmpAmt - TmpRtn);
                                }
                            }

                            tmpFld = new Field4(InvTgt, "retain");
                            tmpFld.assignDouble(TmpRtn);

                            tmpFld = new Field4(InvTgt, "dscavl");
                            tmpFld.assignDouble(TmpDsc);

                            tmpFld = new Field4(InvTgt, "invnet");
                            tmpFld.assignDouble(PmtTtl - (TotTkn + Apl + TmpRtn));

                            // For payables, the scheduled payment setpay is cut back to the
                            // balance when it goes past it in the balance's direction.
                            if (TblNme.ToUpper() == "ACPINV")
                            {
                                TmpPmt = new Field4(InvTgt, "setpay").getDouble();
                                if (TmpAmt > 0)
                                {
                                    if (TmpPmt > TmpAmt)
                                    {
                                        tmpFld = new Field4(InvTgt, "setpay");
                                        tmpFld.assignDouble(TmpAmt);
                                    }
                                }
                                else
                                {
                                    if (TmpPmt < TmpAmt)
                                    {
                                        tmpFld = new Field4(InvTgt, "setpay");
                                        tmpFld.assignDouble(TmpAmt);
                                    }
                                }
                            }
                        }
                        else
                        {
                            tmpFld = new Field4(InvTgt, "InvNet");
                            tmpFld.assignDouble(PmtTtl - (TotTkn + Apl));
                        }
                    }
                }

                sts = InvTgt.flush();
                sts = d4unlock(InvTgt);

                // acppmt application records carry 11 fields and other tables 10. postingYear goes
                // in the last field, and slots 6, 7 and 9, plus 10 for acppmt, are left null.
                if (PayTbl.ToLower() == "acppmt")
                {
                    FldCnt = 11;
                }
                else
                {
                    FldCnt = 10;
                }

                /* Create application record for invoice */
                newFldDta = new string[FldCnt + 1];
                newFldDta[1] = Rcn.ToString();
                newFldDta[2] = "Credit";
                newFldDta[3] = RefNum;
                newFldDta[4] = InvDte;
                newFldDta[5] = PrdSet.ToString();
                newFldDta[8] = InvTtl.ToString();
                newFldDta[FldCnt] = postingYear.ToString();
                // The first record belongs to the invoice and carries its reference number; the
                // second belongs to Rcd, carries the invoice number and holds the negated total.
                Dbs_New_Rcd(DtaPth, PayTbl, newFldDta);

                /* Create application record for payment */
                newFldDta = new string[FldCnt + 1];
                newFldDta[1] = Rcd.ToString();
                newFldDta[2] = "Credit";
                newFldDta[3] = InvNum;
                newFldDta[4] = InvDte;
                newFldDta[5] = PrdSet.ToString();
                newFldDta[8] = (-InvTtl).ToString();
                newFldDta[FldCnt] = postingYear.ToString();
                Dbs_New_Rcd(DtaPth, PayTbl, newFldDta);
            }
            else
            {
                /* Invalid record number */
                Bln = false;
            }

            return Bln;
        } //Dbs_Apl_Inv()

        public static decimal Dbs_New_Rcd(string PthNam, string TblNam, string[] FldDta)
        {
            //    'This is called from other specific modules to add a new record to the file.
            //    'All information is sent to the routine via the 'FldDta' array.
            return CBFunctions.Dbs_New_Rcd(PthNam, TblNam, FldDta);
        }

        /// <summary>
        ///     Determines whether a CodeBase table exists.
        /// </summary>
        /// <param name="PathName">Path of the table</param>
        /// <param name="fileName">name of the table</param>
        /// <returns>True if it exists, false otherwise</returns>
        public static bool Dbs_CB_FileExists(string PathName, string fileName)
        {
            bool exists = false;
            Data4 tableObject;

            string FuncName = "Dbs_CB_FileExists";

            Dbs_Cbs_Err(FuncName);

            // suppress errors for this search
            CBFunctions.CdeDbs.errorOff = true;
            // Engine error messages are switched off around the probe, so a missing table shows
            // only in the error code; they are switched back on afterwards.
            tableObject = Dbs_Opn_Tbl(0, PathName, fileName);
            // code4errorCode sets the code to 0 and returns the previous one, so the pending open
            // error is read and cleared in one call. A table that did open is closed again so the
            // probe leaves nothing open.
            if (code4errorCode(CBFunctions.CdeDbs, 0) == -64)
            {
                // table does not exist
                exists = false;
            }
            else if (tableObject != null)
            {
                Dbs_Cls_Tbl(tableObject.dat());
                exists = true;
            }

            CBFunctions.CdeDbs.errorOff = false;

            return exists;
        }

        /// <summary>
        /// Sets up logging to disk of table open/close/write/delete/reindex operations.
        /// Based on functions in the C and Delphi versions
        /// </summary>
        /// <param name="userName">user name to write into the log file, who is accessing the datafile</param>
        /// <returns>true on success, false on failure</returns>
        /// <remarks>
        /// The log files are accumulated one per company. This function only needs to be called once.
        /// Logging cannot be enabled on a CB session. It must be enabled at the start of the session.
        /// The name of the log file is Transactions.log.
        /// Logging to disk can be disabled via DisableTransactionLogging.
        /// </remarks>
        public static bool SetTransactionLogging(string userName)
        {
            int retVal;
            bool logEnabled = false;
            // DtaPth is used as a prefix, so it must end with a separator.
            string sFilename = mbAPIGlobal.DtaPth + "Transactions.log";

            // log file to be created in /database
            // note: if the log file exists, then open it instead of create it.
            if (Mod_fil.Exist(sFilename))
            {
                // An existing log is reopened rather than created again, under the given user
                // name.
                retVal = CBFunctions.CdeDbs.logOpen(sFilename, userName);
            }
            else
            {
                retVal = CBFunctions.CdeDbs.logCreate(sFilename, userName);
            }

            // The engine's log calls return a negative value on failure.
            if (retVal >= 0)
            {
                logEnabled = true;
            }
            else
            {
                logEnabled = false;
            }

            return logEnabled;
        }

        public static void DisableTransactionLogging()
        {
            CBFunctions.CdeDbs.logOpenOff();
            return;
        }

        /// <summary>
        /// For each listed period with a record number, seeks that row by RecNum and stores the
        /// balance captured in the list plus amount; the row is not re-read. An entry with record
        /// number 0 instead gets a new row holding just amount.
        /// </summary>
        private static void UpdateLedgerAccountBalances(Data4 tblNbr, List<LedgerAccountBalance> ledgerAccountBalances, decimal amount)
        {
            decimal balance = new decimal(0);
            tblNbr.select("RecNum");

            foreach (LedgerAccountBalance ledgerAccountBalance in ledgerAccountBalances)
            {
                if (ledgerAccountBalance.RecordNumber > 0)
                {
                    int sts = tblNbr.seek(ledgerAccountBalance.RecordNumber.ToString());
                    if (sts == 0)
                    {
                        balance = ledgerAccountBalance.Balance + amount;
                        new Field4(tblNbr, "balnce").assignDouble((double)balance);
                    }
                }
                else
                {
                    // CreateNewLedgerAccountBalanceRecord selects the RecNum tag itself, so the
                    // order stays right for the next seek.
                    CreateNewLedgerAccountBalanceRecord(tblNbr, ledgerAccountBalance.LedgerAccount, ledgerAccountBalance.Year, ledgerAccountBalance.Period, amount);
                }
            }
        }

        /// <summary>
        /// Same pass as UpdateLedgerAccountBalances, but creating subaccount rows keyed by
        /// controlling account and subaccount.
        /// </summary>
        private static void UpdateLedgerSubaccountBalances(Data4 tblNbr, List<LedgerSubaccountBalance> ledgerSubaccountBalances, decimal amount)
        {
            decimal balance = new decimal(0);
            tblNbr.select("RecNum");

            foreach (LedgerSubaccountBalance ledgerSubaccountBalance in ledgerSubaccountBalances)
            {
                if (ledgerSubaccountBalance.RecordNumber > 0)
                {
                    int sts = tblNbr.seek(ledgerSubaccountBalance.RecordNumber.ToString());
                    if (sts == 0)
                    {
                        balance = ledgerSubaccountBalance.Balance + amount;
                        new Field4(tblNbr, "balnce").assignDouble((double)balance);
                    }
                }
                else
                {
                    CreateNewLedgerSubaccountBalanceRecord(tblNbr, ledgerSubaccountBalance.LedgerControllingAccount, ledgerSubaccountBalance.LedgerSubaccount, ledgerSubaccountBalance.Year, ledgerSubaccountBalance.Period, amount);
                }
            }
        }

        /// <summary>
        /// Seeks by record number using whatever tag the caller's table already has selected. A
        /// record number of 0 means no row exists, so one is created for that year and period
        /// holding amount.
        /// </summary>
        private static void UpdateTemporaryLedgerAccountPeriodBalance(Data4 tblNbr, decimal ledgerAccountPeriodBalanceRecord, decimal ledgerAccount, int year, int period, decimal amount)
        {
            if (ledgerAccountPeriodBalanceRecord > 0)
            {
                int sts = tblNbr.seek(ledgerAccountPeriodBalanceRecord.ToString());
                if (sts == 0)
                {
                    decimal balance = (decimal)new Field4(tblNbr, "balnce").getDouble();
                    balance += amount;
                    new Field4(tblNbr, "balnce").assignDouble((double)balance);
                }
            }
            else
            {
                CreateNewLedgerAccountBalanceRecord(tblNbr, ledgerAccount, year, period, amount);
            }
        }

        /// <summary>
        /// Same as the account version, but a missing row is created with the subaccount as well.
        /// </summary>
        private static void UpdateTemporaryLedgerSubaccountPeriodBalance(Data4 tblNbr, decimal ledgerSubaccountPeriodBalanceRecord, decimal ledgerAccount, decimal subaccount, int year, int period, decimal amount)
        {
            if (ledgerSubaccountPeriodBalanceRecord > 0)
            {
                int sts = tblNbr.seek(ledgerSubaccountPeriodBalanceRecord.ToString());
                if (sts == 0)
                {
                    decimal balance = (decimal)new Field4(tblNbr, "balnce").getDouble();
                    balance += amount;
                    new Field4(tblNbr, "balnce").assignDouble((double)balance);
                }
            }
            else
            {
                CreateNewLedgerSubaccountBalanceRecord(tblNbr, ledgerAccount, subaccount, year, period, amount);
            }
        }

        /// <summary>
        /// Appends a balance row with the next record number. Positional fields are: 1 record
        /// number, 2 account, 3 year, 4 period, 5 amount, 6 zero. The number is one past the
        /// highest RecNum, so 57 gives 58, and an empty table gives 1.
        /// </summary>
        private static void CreateNewLedgerAccountBalanceRecord(Data4 tblNbr, decimal ledgerAccount, int year, int period, decimal amount)
        {
            string[] newFldDta = new string[7];
            // fld reads field 1 of whatever record is current, so after bottom() it yields the
            // highest RecNum.
            Field4 fld = new Field4(tblNbr, 1);

            tblNbr.select(new Tag4(tblNbr, "RecNum"));
            int bottomCheck = tblNbr.bottom();
            if (bottomCheck == 0)
            {
                double recordNumber = fld.getDouble() + 1;
                newFldDta[1] = recordNumber.ToString();
                if (recordNumber == 1 && CBFunctions.Dbs_All_Records_Deleted(mbAPIGlobal.DtaPth, "lgrbal"))
                {
                    newFldDta[1] = "1";
                }
            }
            else
            {
                newFldDta[1] = "1";
            }

            newFldDta[2] = ledgerAccount.ToString();
            newFldDta[3] = year.ToString();
            newFldDta[4] = period.ToString();
            newFldDta[5] = amount.ToString();
            newFldDta[6] = "0";

            // appendStart and blank begin an empty buffer, and append() commits it after the loop
            // fills every slot from 1 to the array's upper bound.
            tblNbr.appendStart(0);
            tblNbr.blank();
            for (int i = 1; i <= newFldDta.GetUpperBound(0); i++)
            {
                CBFunctions.Dbs_Asg_FdJ(tblNbr, i, newFldDta[i]);
            }
            tblNbr.append();
        }

        /// <summary>
        /// Appends a subaccount balance row by position: 1 record number, 2 controlling account, 3
        /// subaccount, 4 year, 5 period, 6 amount, 7 zero. The record number follows the same rule
        /// as the account version.
        /// </summary>
        private static void CreateNewLedgerSubaccountBalanceRecord(Data4 tblNbr, decimal ledgerAccount, decimal subaccount, int year, int period, decimal amount)
        {
            string[] newFldDta = new string[8];
            Field4 fld = new Field4(tblNbr, 1);

            tblNbr.select(new Tag4(tblNbr, "RecNum"));
            int bottomCheck = tblNbr.bottom();
            if (bottomCheck == 0)
            {
                double recordNumber = fld.getDouble() + 1;
                newFldDta[1] = recordNumber.ToString();
                if (recordNumber == 1 && CBFunctions.Dbs_All_Records_Deleted(mbAPIGlobal.DtaPth, "lgrbal"))
                {
                    newFldDta[1] = "1";
                }
            }
            else
            {
                newFldDta[1] = "1";
            }

            newFldDta[2] = ledgerAccount.ToString();
            newFldDta[3] = subaccount.ToString();
            newFldDta[4] = year.ToString();
            newFldDta[5] = period.ToString();
            newFldDta[6] = amount.ToString();
            newFldDta[7] = "0";

            tblNbr.appendStart(0);
            tblNbr.blank();
            for (int i = 1; i <= newFldDta.GetUpperBound(0); i++)
            {
                CBFunctions.Dbs_Asg_FdJ(tblNbr, i, newFldDta[i]);
            }
            tblNbr.append();
        }

        /// <summary>
        /// Adds amount to the account's period 12 row for year, found by query, or creates that row
        /// when none exists. The seek uses the table's current tag, matched against the record
        /// number the query returned.
        /// </summary>
        private static void UpdateLedgerAccountLastYearPeriod12Balance(Data4 tblNbr, decimal glAccount, int year, decimal amount)
        {
            decimal ledgerAccountPeriodBalanceRecord = new decimal(0);
            int sts = 0;
            int fldCntr = 0;
            int qryNum = 0;
            string FldStr = string.Empty;
            string qry = string.Empty;

            FldStr = "recnum";
            qry = "Select " + FldStr + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = 12";
            string[] fld = new string[2];
            string[] tblNam = new string[2];
            int[] tblNbr_0 = new int[2];
            sts = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, qry, fld, ref FldStr, ref qryNum, ref tblNbr_0, ref tblNam, ref fldCntr);
            if (sts != 0)
            {
                ledgerAccountPeriodBalanceRecord = MBString.Str_Num_Val(fld[1]);
                sts = tblNbr.seek(ledgerAccountPeriodBalanceRecord.ToString());
                if (sts == 0)
                {
                    decimal balance = (decimal)new Field4(tblNbr, "balnce").getDouble();
                    balance += amount;
                    new Field4(tblNbr, "balnce").assignDouble((double)balance);
                }
                sts = CBFunctions.Dbs_Cls_Qry(ref qryNum, tblNam);
            }
            else // no record for last year's period 12 was found
            {
                CreateNewLedgerAccountBalanceRecord(tblNbr, glAccount, year, 12, amount);
            }
        }

        /// <summary>
        /// Subaccount form of the period 12 update, selecting SubBal rows by controlling account,
        /// subaccount and year.
        /// </summary>
        private static void UpdateLedgerSubaccountLastYearPeriod12Balance(Data4 tblNbr, decimal glAccount, decimal subAccount, int year, decimal amount)
        {
            decimal ledgerAccountPeriodBalanceRecord = new decimal(0);
            int sts = 0;
            int fldCntr = 0;
            int qryNum = 0;
            string FldStr = string.Empty;
            string qry = string.Empty;

            FldStr = "recnum";
            qry = "Select " + FldStr + " from subbal Where ctract = " + glAccount.ToString() + " And subact = " + subAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = 12";
            string[] fld = new string[2];
            string[] tblNam = new string[2];
            int[] tblNbr_0 = new int[2];
            sts = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, qry, fld, ref FldStr, ref qryNum, ref tblNbr_0, ref tblNam, ref fldCntr);
            if (sts != 0)
            {
                ledgerAccountPeriodBalanceRecord = MBString.Str_Num_Val(fld[1]);
                sts = tblNbr.seek(ledgerAccountPeriodBalanceRecord.ToString());
                if (sts == 0)
                {
                    decimal balance = (decimal)new Field4(tblNbr, "balnce").getDouble();
                    balance += amount;
                    new Field4(tblNbr, "balnce").assignDouble((double)balance);
                }
                sts = CBFunctions.Dbs_Cls_Qry(ref qryNum, tblNam);
            }
            else // no record for last year's period 12 was found
            {
                CreateNewLedgerSubaccountBalanceRecord(tblNbr, glAccount, subAccount, year, 12, amount);
            }
        }

        /// <summary>
        /// Adds amount to EndBal of the table's current record; callers position that record first.
        /// </summary>
        private static void UpdateAccountEndingBalance(Data4 tblNbr, decimal amount)
        {
            decimal balance = new decimal(0);
            balance = (decimal)new Field4(tblNbr, "EndBal").getDouble();
            balance += amount;
            new Field4(tblNbr, "EndBal").assignDouble((double)balance);
        }

        /// <summary>
        /// Adds amount to BegBal of the table's current record; the caller's seek or pending append
        /// buffer decides which record that is.
        /// </summary>
        private static void UpdateAccountBeginningBalance(Data4 tblNbr, decimal amount)
        {
            decimal balance = new decimal(0);
            balance = (decimal)new Field4(tblNbr, "BegBal").getDouble();
            balance += amount;
            new Field4(tblNbr, "BegBal").assignDouble((double)balance);
        }

        /// <summary>
        /// Lists one entry per period from the given year and period through period 12 of the
        /// highest posting year, running one query per period. A period with no row gets record
        /// number 0 and balance 0, and period 0 is treated as 1. With year Y, period 10 and highest
        /// year Y + 1, the list has 15 entries: periods 10 to 12 of Y and 1 to 12 of Y + 1. If year
        /// is above the highest year, the list is empty.
        /// </summary>
        private static List<LedgerAccountBalance> PopulateLedgerAccountBalanceList(decimal ledgerAccount, int year, int period)
        {
            // we are going to cycle thru all available posting periods and years starting from the year and period
            // passed in and document whether a balance record for that period exists. If it does not exist, we
            // will create one. We're going to cycle thru all availble posting periods to make sure we are handling
            // non -sequential posting periods - e.g. an ad-hoc posting.  That previous comment probably doesn't make
            // sense... Basically, in this case, we don't know what future records do or don't exist to determine
            // if they can be okay, and we want to make sure to do the right thing if they are missing...meaning
            // we'll have to create them.

            int highestAvailablePostingYear = GetHighestAvailablePostingYear();

            List<LedgerAccountBalance> balances = new List<LedgerAccountBalance>();

            int sts = 0;
            int fldCntr = 0;
            int qryNum = 0;
            string FldStr = string.Empty;
            string qry = string.Empty;

            if (period == 0)
            {
                period = 1;
            }

            for (int currentYr = year; currentYr <= highestAvailablePostingYear; currentYr++)
            {
                int currentPeriodStart = 0;

                if (currentYr == year)
                {
                    currentPeriodStart = period;
                }
                else
                {
                    currentPeriodStart = 1;
                }

                for (int currentPd = currentPeriodStart; currentPd <= 12; currentPd++)
                {
                    FldStr = "recnum,postyr,actprd,balnce";
                    qry = "Select " + FldStr + " from lgrbal Where lgract = " + ledgerAccount.ToString() + " And postyr = " + currentYr.ToString() + " And actprd = " + currentPd.ToString();
                    string[] fld = new string[5];
                    string[] tblNam = new string[2];
                    int[] tblNbr = new int[2];
                    sts = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, qry, fld, ref FldStr, ref qryNum, ref tblNbr, ref tblNam, ref fldCntr);
                    if (sts != 0)
                    {
                        // Constructor order here is record number, account, period, year, balance,
                        // 0. fld[2] is postyr and fld[3] is actprd, following FldStr.
                        LedgerAccountBalance currentLedgerAccountBalance = new LedgerAccountBalance(MBString.Str_Num_Val(fld[1]), ledgerAccount, (int)MBString.Str_Num_Val(fld[3]), (int)MBString.Str_Num_Val(fld[2]), MBString.Str_Num_Val(fld[4]), 0M);
                        balances.Add(currentLedgerAccountBalance);
                    }
                    else // balance record doesn't exist, so add to list with zero values
                    {
                        LedgerAccountBalance currentLedgerAccountBalance = new LedgerAccountBalance(0, ledgerAccount, currentPd, currentYr, 0, 0);
                        balances.Add(currentLedgerAccountBalance);
                    }
                    sts = CBFunctions.Dbs_Cls_Qry(ref qryNum, tblNam);
                }
            }

            return balances;
        }

        /// <summary>
        /// Same walk as PopulateLedgerAccountBalanceList, over SubBal rows keyed by controlling
        /// account and subaccount.
        /// </summary>
        private static List<LedgerSubaccountBalance> PopulateLedgerSubaccountBalanceList(decimal ledgerAccount, decimal subAccount, int year, int period)
        {
            // we are going to cycle thru all available posting periods and years starting from the year and period
            // passed in and document whether a balance record for that period exists. If it does not exist, we
            // will create one. We're going to cycle thru all availble posting periods to make sure we are handling
            // non -sequential posting periods - e.g. an ad-hoc posting.  That previous comment probably doesn't make
            // sense... Basically, in this case, we don't know what future records do or don't exist to determine
            // if they can be okay, and we want to make sure to do the right thing if they are missing...meaning
            // we'll have to create them.

            int highestAvailablePostingYear = GetHighestAvailablePostingYear();

            List<LedgerSubaccountBalance> balances = new List<LedgerSubaccountBalance>();

            int sts = 0;
            int fldCntr = 0;
            int qryNum = 0;
            string FldStr = string.Empty;
            string qry = string.Empty;

            if (period == 0)
            {
                period = 1;
            }

            for (int currentYr = year; currentYr <= highestAvailablePostingYear; currentYr++)
            {
                int currentPeriodStart = 0;

                if (currentYr == year)
                {
                    currentPeriodStart = period;
                }
                else
                {
                    currentPeriodStart = 1;
                }

                for (int currentPd = currentPeriodStart; currentPd <= 12; currentPd++)
                {
                    FldStr = "recnum,postyr,actprd,balnce";
                    qry = "Select " + FldStr + " from subbal Where ctract = " + ledgerAccount.ToString() + " And subact = " + subAccount.ToString() + " And postyr = " + currentYr.ToString() + " And actprd = " + currentPd.ToString();
                    string[] fld = new string[5];
                    string[] tblNam = new string[2];
                    int[] tblNbr = new int[2];
                    sts = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, qry, fld, ref FldStr, ref qryNum, ref tblNbr, ref tblNam, ref fldCntr);
                    if (sts != 0)
                    {
                        LedgerSubaccountBalance currentLedgerSubaccountBalance = new LedgerSubaccountBalance(MBString.Str_Num_Val(fld[1]), ledgerAccount, subAccount, (int)MBString.Str_Num_Val(fld[3]), (int)MBString.Str_Num_Val(fld[2]), MBString.Str_Num_Val(fld[4]), 0M);
                        balances.Add(currentLedgerSubaccountBalance);
                    }
                    else // balance record doesn't exist, so add to list with zero values
                    {
                        LedgerSubaccountBalance currentLedgerSubaccountBalance = new LedgerSubaccountBalance(0, ledgerAccount, subAccount, currentPd, currentYr, 0, 0);
                        balances.Add(currentLedgerSubaccountBalance);
                    }
                    sts = CBFunctions.Dbs_Cls_Qry(ref qryNum, tblNam);
                }
            }

            return balances;
        }

        /// <summary>
        /// Reads postyr from every prdsts row in ascending order and keeps the last value, which is
        /// the highest. This loop continues only while the query returns -1 for a row read. With no
        /// rows, mbGlobals.CurrentFiscalYear is used instead.
        /// </summary>
        private static int GetHighestAvailablePostingYear()
        {
            int highestAvailableYear = 0;
            int intFldCnt = 0;
            int qryCounter = 0;
            string FldStr = string.Empty;
            bool sp = true;

            FldStr = "postyr";
            string fldsSelect = "Select " + FldStr + " from prdsts Order By prdsts.postyr";
            string[] lpfStart = new string[2];
            int[] lpfTable = new int[2];
            string[] lpfName = new string[2];
            int sts = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, fldsSelect, lpfStart, ref FldStr, ref qryCounter, ref lpfTable, ref lpfName, ref intFldCnt, sp);

            while (sts == -1)
            {
                highestAvailableYear = (int)MBString.Str_Num_Val(lpfStart[1]);
                sts = CBFunctions.Dbs_Nxt_Qry(0, lpfStart, FldStr, qryCounter, lpfTable, lpfName);
            }

            sts = CBFunctions.Dbs_Cls_Qry(ref qryCounter, lpfName);

            // we had no results returned, so read the current year from config
            if (highestAvailableYear == 0)
            {
                highestAvailableYear = mbGlobals.CurrentFiscalYear();
            }

            return highestAvailableYear;
        }

        /// <summary>
        /// Returns the LgrBal record number for the account, year and period, or 0 when no row
        /// matches; callers take 0 to mean a row must be created.
        /// </summary>
        private static decimal GetLedgerAccountPeriodBalanceRecord(decimal glAccount, int year, int period)
        {
            decimal ledgerAccountPeriodBalanceRecord = new decimal(0);
            int sts = 0;
            int fldCntr = 0;
            int qryNum = 0;
            string FldStr = string.Empty;
            string qry = string.Empty;

            FldStr = "recnum";
            qry = "Select " + FldStr + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
            string[] fld = new string[2];
            string[] tblNam = new string[2];
            int[] tblNbr = new int[2];
            sts = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, qry, fld, ref FldStr, ref qryNum, ref tblNbr, ref tblNam, ref fldCntr);

            if (sts != 0)
            {
                ledgerAccountPeriodBalanceRecord = MBString.Str_Num_Val(fld[1]);
                sts = CBFunctions.Dbs_Cls_Qry(ref qryNum, tblNam);
            }
            else
            {
                ledgerAccountPeriodBalanceRecord = 0;
            }

            return ledgerAccountPeriodBalanceRecord;
        }

        /// <summary>
        /// Returns the SubBal record number for the subaccount, account, year and period, or 0 when
        /// no row matches.
        /// </summary>
        private static decimal GetLedgerSubaccountPeriodBalanceRecord(decimal glAccount, decimal subaccount, int year, int period)
        {
            decimal ledgerSubaccountPeriodBalanceRecord = new decimal(0);
            int sts = 0;
            int fldCntr = 0;
            int qryNum = 0;
            string FldStr = string.Empty;
            string qry = string.Empty;

            FldStr = "recnum";
            qry = "Select " + FldStr + " from subbal Where subact = " + subaccount.ToString() + " And ctract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();
            string[] fld = new string[2];
            string[] tblNam = new string[2];
            int[] tblNbr = new int[2];
            sts = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, qry, fld, ref FldStr, ref qryNum, ref tblNbr, ref tblNam, ref fldCntr);
            if (sts != 0)
            {
                ledgerSubaccountPeriodBalanceRecord = MBString.Str_Num_Val(fld[1]);
                sts = CBFunctions.Dbs_Cls_Qry(ref qryNum, tblNam);
            }
            else
            {
                ledgerSubaccountPeriodBalanceRecord = 0;
            }

            return ledgerSubaccountPeriodBalanceRecord;
        }
    }
}
