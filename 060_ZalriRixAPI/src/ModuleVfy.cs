/*
 * Checks a company's data version against the running application and checks the program
 * executable's version. It also signs a user in, loads up to five group permission strings, and
 * decides whether those groups may open a menu entry. Dbs_Vfy_Usr_Internal fills Group[1..5] with
 * "name|pmsave|pmvoid|chgprd|prtchk" strings, and Dbs_Vfy_Grp_Internal and Dbs_Scr_Lst_Modified
 * read that same array, so the sign-in call must come first. Integer results use -1 for success or
 * a match, 0 for failure or an older format, and 2 for a newer-than-expected database. All data
 * access goes through mbAPIdbs field lookups and query cursors keyed by a path.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;


namespace ZalriRix.API
{
    class ModuleVfy
    {
        #region "Public Methods"

        /// <summary>
        /// Returns -1 when the data version equals the application's, 0 when it is older or has no
        /// version field, and 2 when it is newer or otherwise mismatched. A configured DataSource
        /// compares the connected database's version with the required one; otherwise the cmpany
        /// table at CmpPth is read.
        /// </summary>
        public static int Vfy_Vrs_Internal(string CmpPth)
        {
            int Vfy_Vrs = 0;
            string strPth = "";
            Vfy_Vrs = 0;

            if (mbAPIGlobal.DataSource.Length > 0)
            {
                // A SQL Server company's version is its database's (018's upgrade scripts), not
                // cmpany.vernum.
                var version = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.GetVersion();
                var required = NorveTor.Database.Database_Extensions.GetRequiredDatabaseVersion();
                // For example, version 7 against required 8 gives 0, version 8 gives -1, and
                // version 9 gives 2.
                return version == required ? -1 : version < required ? 0 : 2;
            }

            //See if Vernum field exists
            if (!Has_VerNum_Field(CmpPth))
            {
                // Without a vernum field, a path containing DATABASE in any letter case is
                // reported as a mismatch (2), and any other path as the old format (0).
                if (CmpPth.ToUpper().IndexOf("DATABASE") >= 0)
                    return 2; //DB version mismatch //needs upgrade
                else
                    return 0; //old library format
            }

            // The stored version string is read and trimmed, and an empty value counts as the old
            // format.
            strPth = mbAPIdbs.Dbs_Get_Fld(CmpPth, "cmpany", "vernum", "", strPth).Trim();
            if (strPth.Length == 0)
                return 0;

            // Major and minor are the first two dot-separated parts taken from strPth in turn and
            // converted to numbers; any further parts are ignored.
            int MajPrt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strPth, "."));
            int MinPrt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strPth, "."));

            // Worked example with application version 5.3: stored 5.2 or 4.9 returns 0, stored 6.0
            // or 5.4 returns 2, and stored 5.3 returns -1.
            if (MajPrt < mbAPIGlobal.AppMajorVersion || (MajPrt == mbAPIGlobal.AppMajorVersion && MinPrt < mbAPIGlobal.AppMinorVersion))
                return Vfy_Vrs; //DB file version doesn't match		exit with values

            if (MajPrt > mbAPIGlobal.AppMajorVersion || (MajPrt == mbAPIGlobal.AppMajorVersion && MinPrt > mbAPIGlobal.AppMinorVersion))
                return 2; //DB version mismatch //needs upgrade

            return -1;
        }

        /// <summary>
        /// True only when both the major and minor file version of RalviZo.exe in the programs
        /// folder equal the application's; build and revision parts are not compared.
        /// </summary>
        public static bool ProgramVersionsMatch()
        {
            int Vrs = 0;
            int Ver = 0;

            Vrs = FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(PathHelper.ProgramsFolder, "RalviZo.exe")).FileMajorPart;
            Ver = FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(PathHelper.ProgramsFolder, "RalviZo.exe")).FileMinorPart;

            if (Vrs == mbAPIGlobal.AppMajorVersion && Ver == mbAPIGlobal.AppMinorVersion)
                return true;
            else
                return false;
        }

        #region "Private Methods"

        /// <summary>
        /// Looks for the text cmpany.vernum in the lower-cased field list of the cmpany table,
        /// where a substring match is enough.
        /// </summary>
        private static bool Has_VerNum_Field(string strPath)
        {
            bool Has_VerNum_Field = false;
            string strTbl = "";
            string cField = "";

            string FieldList = mbAPIdbs.Dbs_Fld_Lst(strPath, "cmpany", ref strTbl, ref cField).ToLower();
            if (FieldList.IndexOf("cmpany.vernum") >= 0)
                Has_VerNum_Field = true;

            return Has_VerNum_Field;
        }

        /// <summary>
        /// Returns -1 when the user is accepted and 0 otherwise. Group needs at least six slots,
        /// because slots 1 to 5 are written and slot 0 is never touched. CurUsr and PssWrd are
        /// cleared through the ref parameters when the password matches but no user row is found,
        /// except for a SUPERVISOR whose stored password is empty.
        /// </summary>
        public static int Dbs_Vfy_Usr_Internal(ref string CurUsr, ref string PssWrd, string path, string[] Group)
        {
            int Dbs_Vfy_Usr_V2_return = 0;
            string[] strV = new string[2];
            string[] str = new string[11];
            Dbs_Vfy_Usr_V2_return = 0;

            int Opn_Qry = 0;
            string FldLst = string.Empty;
            string dbpaypds2Pth = string.Empty;
            string StrUpr = string.Empty;
            int iLen = 0;
            int Qryiv1 = 0;

            string grpnme = string.Empty;
            string pmsave = string.Empty;
            string pmvoid = string.Empty;
            string chgprd = string.Empty;
            string prtchk = string.Empty;

            string strUsrPsw = string.Empty;

            int[] lngVar = new int[11];
            bool IsValidUsr;

            // An empty user name fails here without any lookup, and the query and group loading
            // run only for a matching name and password pair.
            IsValidUsr = (CurUsr.Length != 0 && IsValidUser(CurUsr, PssWrd, path));

            if (IsValidUsr)
            {
                FldLst = "group1,group2,group3,group4,group5";

                // The user name is upper-cased and padded to 20 characters, its single quotes are
                // doubled, and it is compared with the upper-cased usrnme column, so the match
                // ignores letter case.
                StrUpr = "Select " + FldLst + " From Usrlst Where Ucase$(Usrlst.usrnme) = '" + MBString.Str_Pad_Wrd(CurUsr.ToUpper(), 20, false).Replace("'", "''") + "'";

                // strV has six slots so the five selected group columns can be read from indexes 1
                // to 5.
                strV = new string[6];
                str = new string[11];
                bool Pad_Fld_Val = true;
                Opn_Qry = mbAPIdbs.Dbs_Opn_Qry(0, path, StrUpr, strV, ref FldLst, ref Qryiv1, ref lngVar, ref str, ref iLen, Pad_Fld_Val);

                // A non-zero result means a row was found for the user, and each nonempty group
                // column is used as a recnum key into grplst.
                if (Opn_Qry != 0)
                {
                    for (short i = 1; i <= 5; i++)
                    {
                        if (strV[i].Length > 0)
                        {
                            dbpaypds2Pth = mbAPIdbs.Dbs_Get_Fld(path, "grplst", "grpnme,pmsave,pmvoid,chgprd,prtchk", strV[i].Trim(), "recnum");

                            // The lookup returns tab-separated values, and this loop takes five at
                            // a time until the string is used up, so only the last five values end
                            // up in the group entry.
                            while (dbpaypds2Pth.Length > 0)
                            {
                                grpnme = MBString.Str_Nxt_Str(1, ref dbpaypds2Pth, "\t");
                                pmsave = MBString.Str_Nxt_Str(1, ref dbpaypds2Pth, "\t");
                                pmvoid = MBString.Str_Nxt_Str(1, ref dbpaypds2Pth, "\t");
                                chgprd = MBString.Str_Nxt_Str(1, ref dbpaypds2Pth, "\t");
                                prtchk = MBString.Str_Nxt_Str(1, ref dbpaypds2Pth, "\t");
                            }
                            // Each entry is stored as name|pmsave|pmvoid|chgprd|prtchk, for
                            // example CLERK|Y|N|N|Y, which is the layout the group checks split on
                            // '|'.
                            Group[i] = grpnme + "|" + pmsave + "|" + pmvoid + "|" + chgprd + "|" + prtchk;
                        }
                        else
                            Group[i] = "";
                    }
                    Dbs_Vfy_Usr_V2_return = -1;
                }
                else
                {
                    // With no row, SUPERVISOR (trimmed, any case) is still accepted when its
                    // stored usrpsw is empty, and every other user has the credentials wiped.
                    if (CurUsr.Trim().ToUpper() == "SUPERVISOR")
                    {
                        strUsrPsw = mbAPIdbs.Dbs_Get_Fld(path, "usrlst", "usrpsw", "SUPERVISOR", "usrnme");
                        if (strUsrPsw.Length == 0)
                            Dbs_Vfy_Usr_V2_return = -1;
                        else
                        {
                            CurUsr = "";
                            PssWrd = "";
                        }
                    }
                    else
                    {
                        CurUsr = "";
                        PssWrd = "";
                    }
                }

                // The query is closed on both the found and not-found paths, but only when it was
                // opened for a valid user.
                Qryiv1 = mbAPIdbs.Dbs_Cls_Qry(ref Qryiv1, str);
            }
            return Dbs_Vfy_Usr_V2_return;
        }
        /// <summary>
        /// Reads usrpsw through CBFunctions for the padded, upper-cased name and compares it with
        /// PssWrd using exact, case-sensitive string equality.
        /// </summary>
        private static bool IsValidUser(string CurUsr, string PssWrd, string path)
        {
            string strUsrPsw = CBFunctions.Dbs_Get_Fld(path, "usrlst", "usrpsw", MBString.Str_Pad_Wrd(CurUsr.ToUpper(), 20, false), "usrnme");
            return PssWrd == strUsrPsw;
        }

        /// <summary>
        /// Returns whether the user's groups may open menu entry Mnu1/Mnu2/Mnu3, and sets the four
        /// permission flags. Each level whose mnugrp list is nonempty limits access to the listed
        /// groups, while an empty list or the user SUPERVISOR lets that level through. Group is
        /// expected to hold the entries filled by Dbs_Vfy_Usr_Internal.
        /// </summary>
        public static bool Dbs_Vfy_Grp_Internal(int Mnu1, int Mnu2, int Mnu3, string CurUsr, string[] Group, ref bool PmSave, ref bool PmVoid, ref bool PmPrd, ref bool PmChk)
        {
            bool Dbs_Vfy_Grp_Int_return = false;
            string mnuidx = string.Empty;
            string strGrpNme = string.Empty;
            string grpnme = string.Empty;
            StringBuilder strPmSave = new StringBuilder();
            strPmSave.Append(string.Empty);
            string strPmVoid = string.Empty;
            string strPmPrd = string.Empty;
            string strPmChk = string.Empty;
            bool Found;

            // The mnudat key joins each menu number padded to two characters with spaces; the
            // first level uses Mnu1 with zeros for the other two numbers.
            string idx = MBString.Str_Pad_Str(Mnu1.ToString(), " ", 2) + MBString.Str_Pad_Str("0", " ", 2) + MBString.Str_Pad_Str("0", " ", 2);
            string StrTmp = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "mnudat", "mnugrp", idx, "mnuidx");
            // The table stores the group list comma-separated, and the commas become '|'
            // separators for Str_Nxt_Str.
            if (StrTmp != "")
                StrTmp = StrTmp.Replace(",", "|");
            Found = false;
            // SUPERVISOR is compared after upper-casing but without trimming.
            if (StrTmp.Length > 0 && CurUsr.ToUpper() != "SUPERVISOR")
            {
                // Every listed group is matched, ignoring case, against the name part of each of
                // the user's five groups, and every match adds that group's four flags, each
                // followed by '|', to the collected strings.
                while (StrTmp.Length > 0)
                {
                    mnuidx = MBString.Str_Nxt_Str(1, ref StrTmp, "|");
                    for (short i = 1; i <= 5; i++)
                    {
                        strGrpNme = Group[i];
                        grpnme = MBString.Str_Nxt_Str(1, ref strGrpNme, "|");
                        if (grpnme.ToUpper() == mnuidx.ToUpper())
                        {
                            Found = true;
                            strPmSave.Append(MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|");
                            strPmVoid = strPmVoid + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                            strPmPrd = strPmPrd + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                            strPmChk = strPmChk + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                        }
                    }
                }
                // A restricted first level with no matching group ends the call with false and
                // leaves the ref flags unchanged.
                if (!Found)
                    return Dbs_Vfy_Grp_Int_return;
                else
                    Dbs_Vfy_Grp_Int_return = true;
            }
            else
            {
                Dbs_Vfy_Grp_Int_return = true;
            }

            // A second level is checked only when Mnu2 is nonzero, and its own restriction
            // discards the flags collected so far, so the deepest restricted level decides them.
            if (Mnu2 != 0)
            {
                idx = MBString.Str_Pad_Str(Mnu1.ToString(), " ", 2) + MBString.Str_Pad_Str(Mnu2.ToString(), " ", 2) + MBString.Str_Pad_Str("0", " ", 2);
                StrTmp = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "mnudat", "mnugrp", idx, "mnuidx");
                if (StrTmp != "")
                    StrTmp = StrTmp.Replace(",", "|");
                Found = false;
                if (StrTmp.Length > 0 && CurUsr.ToUpper() != "SUPERVISOR")
                {
                    strPmSave = new StringBuilder("");
                    strPmVoid = "";
                    strPmPrd = "";
                    strPmChk = "";
                    while (StrTmp.Length > 0)
                    {
                        mnuidx = MBString.Str_Nxt_Str(1, ref StrTmp, "|");
                        for (short i = 1; i <= 5; i++)
                        {
                            strGrpNme = Group[i];
                            grpnme = MBString.Str_Nxt_Str(1, ref strGrpNme, "|");
                            if (grpnme.ToUpper() == mnuidx.ToUpper())
                            {
                                Found = true;
                                strPmSave.Append(MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|");
                                strPmVoid = strPmVoid + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                                strPmPrd = strPmPrd + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                                strPmChk = strPmChk + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                            }
                        }
                    }
                    if (!Found)
                        return Dbs_Vfy_Grp_Int_return;
                    else
                        Dbs_Vfy_Grp_Int_return = true;
                }
                else
                {
                    Dbs_Vfy_Grp_Int_return = true;
                }
            }

            // At the third level a failed match sets false but does not return, so the flags are
            // still computed and written.
            if (Mnu3 != 0)
            {
                idx = MBString.Str_Pad_Str(Mnu1.ToString(), " ", 2) + MBString.Str_Pad_Str(Mnu2.ToString(), " ", 2) + MBString.Str_Pad_Str(Mnu3.ToString(), " ", 2);
                StrTmp = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "mnudat", "mnugrp", idx, "mnuidx");
                if (StrTmp != "")
                    StrTmp = StrTmp.Replace(",", "|");
                Found = false;
                if (StrTmp.Length > 0 && CurUsr.ToUpper() != "SUPERVISOR")
                {
                    strPmSave = new StringBuilder("");
                    strPmVoid = "";
                    strPmPrd = "";
                    strPmChk = "";
                    while (StrTmp.Length > 0)
                    {
                        mnuidx = MBString.Str_Nxt_Str(1, ref StrTmp, "|");
                        for (short i = 1; i <= 5; i++)
                        {
                            strGrpNme = Group[i];
                            grpnme = MBString.Str_Nxt_Str(1, ref strGrpNme, "|");
                            if (grpnme.ToUpper() == mnuidx.ToUpper())
                            {
                                Found = true;
                                strPmSave.Append(MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|");
                                strPmVoid = strPmVoid + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                                strPmPrd = strPmPrd + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                                strPmChk = strPmChk + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                            }
                        }
                    }
                    if (!Found)
                        Dbs_Vfy_Grp_Int_return = false;
                    else
                        Dbs_Vfy_Grp_Int_return = true;
                }
                else
                {
                    Dbs_Vfy_Grp_Int_return = true;
                }
            }

            // When no restricted level collected flags, as for an unrestricted menu or for
            // SUPERVISOR, the flags of all the user's nonempty groups are used instead.
            if (strPmSave.ToString().Length == 0)
            {
                for (short i = 1; i <= 5; i++)
                {
                    strGrpNme = Group[i];
                    grpnme = MBString.Str_Nxt_Str(1, ref strGrpNme, "|");
                    if (grpnme.Length != 0)
                    {
                        strPmSave.Append(MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|");
                        strPmVoid = strPmVoid + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                        strPmPrd = strPmPrd + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                        strPmChk = strPmChk + MBString.Str_Nxt_Str(1, ref strGrpNme, "|") + "|";
                    }
                }
            }
            // A permission is granted if any collected flag contains 'Y'; with CLERK|Y|N|N|Y
            // alone, PmSave and PmChk become true and the other two false.
            PmSave = strPmSave.ToString().IndexOf('Y') >= 0;
            PmVoid = strPmVoid.IndexOf('Y') >= 0;
            PmPrd = strPmPrd.IndexOf('Y') >= 0;
            PmChk = strPmChk.IndexOf('Y') >= 0;

            return Dbs_Vfy_Grp_Int_return;
        }

        /// <summary>
        /// Returns true when Grps is empty or names at least one of the user's groups, compared
        /// ignoring case against the text before the first '|' of each nonempty Group entry. Grps
        /// is passed by ref and is always empty on return, because the loop consumes it.
        /// </summary>
        public static bool Dbs_Scr_Lst_Modified(ref string Grps, string[] Group)
        {
            string CurGrp = string.Empty;

            if (Grps.Length == 0)
                return true;

            // Each occurrence of mbGlobals.CrtLnf is replaced by '|' by cutting two characters at
            // its position, so the list may be split over lines as well as by commas.
            int CrtLnfLoc = Grps.IndexOf(mbGlobals.CrtLnf) + 1;
            while (CrtLnfLoc > 0)
            {
                Grps = Grps.Substring(0, Math.Min(Grps.Length, CrtLnfLoc - 1)) + "|" + Grps.Substring(CrtLnfLoc + 1);
                CrtLnfLoc = Grps.IndexOf(mbGlobals.CrtLnf) + 1;
            }

            if (Grps != "")
                Grps = Grps.Replace(",", "|");

            short cnt = 0;
            while (Grps.Length > 0)
            {
                CurGrp = MBString.Str_Nxt_Str(1, ref Grps, "|").ToUpper();
                for (short i = 1; i <= 5; i++)
                {
                    if (Group[i].Length != 0)
                    {
                        if (CurGrp == Group[i].Substring(0, Math.Min(Group[i].Length, Group[i].IndexOf('|'))).ToUpper())
                        {
                            // A match only marks the result, and the outer loop keeps consuming
                            // the remaining names.
                            cnt = -1;
                            break;
                        }
                    }
                }
            }

            return cnt != 0;
        }

        #endregion
        #endregion

        /// <summary>
        /// Constructs mbAPIGlobal once, before the first use of this class, so whatever its
        /// constructor prepares is in place for these static methods.
        /// </summary>
        static ModuleVfy()
        {
            new mbAPIGlobal();
        }
    }
}
