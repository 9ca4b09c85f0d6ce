using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using System.Windows.Forms;


namespace ZalriRix.DB
{
    public class DataFunctions
    {
        public static string CurrentUser { get; set; }
        public static bool UserSubjectToJobSecurity { get; set; }

        #region Variables

        public static string _DataPath = String.Empty;
        public static string FldLbl = String.Empty;
        public static FldPrp[] FldLib = null;
        public static string[] Group = new string[6];

        // Used for UserJobSecurity
        public static List<string> TablesRelatedToJob = new List<string>();
        public static List<decimal> UserJobList = new List<decimal>();

        private static Dictionary<int, GenReader> readers = new Dictionary<int, GenReader>();

        #endregion

        #region Structures

        public struct FldPrp
        {

            public String TblNme;
            public String FldTyp;
            public Int32 FldLen;
            public Int32 FldDec;
            public Int32 FldReq;
            public Decimal LowVal;
            public Decimal HghVal;
            public Int32 WndBtn;
            public Int32 ShtBtn;
            public Int32 FndBtn;
            public Int32 DspDsc;
            public Int32 QwkLst;
            public Int32 UsrEdt;
            public Int32 LckEdt;
            public Int32 LckLst;
            public Int32 UsrReq;
            public Int32 UsrSkp;
            public String RelFld;
            public Int32 ScnRel;
            public String FldDsc;
            public String Prompt;
            public String TblDsc;
            public String Defalt;
            public String GrpAcs;
            public Int32 QwkMtc;
            public Int32 unique;
            public Int32 FldCse;
            public String DftFld;
            public Int32 Dsply0;
            public Int32 PckLst;
            public Int32 SepDsc;
            public String UsrPrm;
            public String UsrDsc;
            public Int32 SolFld;
            public Int32 SplChk;
            public Int32 HasGrp;
            public Int32 GrdDsp;
            public Int32 OutBtn;
            public Int32 Intrnl;
            public String CanDsc;
            public String CanPrm;






        }

        #endregion

        #region Public Functions


        public static void SetDataPath( string dataPath)
        {
            _DataPath = dataPath;
        }

        public static string GetDataPath()
        {
            return _DataPath;
        }

        public static int QueryCount(string DtaPth, string SqlQry)
        {

            int RtnVal = 0;
            int RtnErr = 0;
            int TotNum = 0;
            int Erribx = 0;
            int QryBex = 0;

            string mRcnNam = string.Empty;
            string[] QryDta = new string[2];
            string[] ErrMsg = new string[4];
            int[] ErrFld = new int[4];

            mRcnNam = "recnum";

            RtnVal = CBFunctions.Dbs_Opn_Qry(QryBex, DtaPth, SqlQry, QryDta, ref mRcnNam, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

            while (RtnVal != 0)
            {
                RtnErr += 1;
                RtnVal = CBFunctions.Dbs_Nxt_Qry(0, QryDta, mRcnNam, TotNum, ErrFld, ErrMsg);
            }

            RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);


            return RtnErr;
        }


        public static String Dbs_Bld_Flds(String SqlQry)
        {



            String Fldlst = String.Empty;
            String SqlStr = String.Empty;
            String SqlTmp = String.Empty;
            int j = 0;

            SqlQry = SqlQry.Trim();
            j = SqlQry.ToUpper().IndexOf("SELECT") + 1;

            if (j == 1)
            {
                SqlQry = SqlQry.Substring(6).Trim();
                if (SqlQry.ToUpper().IndexOf("DISTINCT") >= 0)
                {
                    SqlQry = SqlQry.Substring(SqlQry.ToUpper().IndexOf("DISTINCT") + 8).Trim();
                }

                j = SqlQry.ToUpper().IndexOf("FROM") + 1;

                if (j > 0)
                {
                    Fldlst = SqlQry.Substring(0, Math.Min(SqlQry.Length, j - 1)).Trim();

                }
            }
            return Fldlst;
        }

        public static void Dbs_Get_Prp(ref String FldNme, ref FldPrp FldInf)
        {

            int Fldpos = 0;

            FldNme = FldNme.Trim();
            if (FldNme.Length != 0)
            {
                if (FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower()) >= 0)
                {
                    Fldpos = FldLbl.Substring(0, Math.Min(FldLbl.Length, FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower()))).Length / 13 + 1;
                    FldInf = FldLib[Fldpos];
                }
                else
                {
                    CBFunctions.Dbs_Lod_Prp(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower());
                    if (FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower()) >= 0)
                    {
                        Fldpos = FldLbl.Substring(0, Math.Min(FldLbl.Length, FldLbl.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 13)).ToLower()))).Length / 13 + 1;
                        FldInf = FldLib[Fldpos];
                    }


                }
            }

        }

        public static String Dbs_Jon_Lst(String PthNme, ref String TblStr)
        {
            String FldStr = String.Empty;

            int[] ErrFld = new int[11];
            string[] ErrMsg = new string[4];
            string[] QryDta = new string[11];
            String NewTbl = String.Empty;

            StringBuilder prelink = new StringBuilder();
            prelink.Append(String.Empty);

            string prelinktoadd = String.Empty;
            string prelinktoqry = String.Empty;
            string QryStr = String.Empty;

            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;

            string strPls = String.Empty;
            string strLnk = String.Empty;
            string lojoin = String.Empty;
            string[] xLst = new string[] { String.Empty, String.Empty };
            string LnkFld = String.Empty;




            if (TblStr.IndexOf(',') >= 0)
            {
                NewTbl = TblStr.Substring(0, Math.Min(TblStr.Length, 6));
                prelink = new StringBuilder(NewTbl + "\t");
                prelinktoadd = NewTbl + "\t";
                prelinktoqry = "tblnam,fldnme,relfld";
                QryStr = "Select " + prelinktoqry + " From FldLib Where RelFld = '" + NewTbl.ToLower() + ".recnum ' and scnrel = 0";

                int QryDev = 0;
                RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), QryStr, ErrMsg, ref prelinktoqry, ref TotNum, ref ErrFld, ref QryDta, ref RtnVal);

                while (RtnErr != 0)
                {

                    if (prelink.ToString().IndexOf(ErrMsg[1]) == -1)
                    {
                        prelinktoadd = prelinktoadd + ErrMsg[1] + "\t";
                        prelink.Append(ErrMsg[1] + "\t");
                        strPls = strPls + strLnk + NewTbl + " left join " + ErrMsg[1] + " on " + NewTbl.ToLower() + ".recnum = " + ErrMsg[1] + "." + ErrMsg[2];
                        strLnk = ",";

                    }

                    RtnErr = CBFunctions.Dbs_Nxt_Qry(0, ErrMsg, prelinktoqry, TotNum, ErrFld, QryDta);
                }

                RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, QryDta);

                while (prelinktoadd.Length > 0)
                {
                    prelinktoqry = "FldNme,FldDsc,RelFld";
                    NewTbl = MBString.Str_Nxt_Str(1, ref prelinktoadd, "\t");
                    QryStr = "Select " + prelinktoqry + " From FldLib Where TblNam = '" + NewTbl.ToLower() + " ' order by fldlib.fldnum";
                    QryDev = 0;
                    RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), QryStr, ErrMsg, ref prelinktoqry, ref TotNum, ref ErrFld, ref QryDta, ref RtnVal);


                    while (RtnErr != 0)
                    {

                        if (ErrMsg[3].Length != 0 && prelink.ToString().IndexOf(ErrMsg[3].Substring(0, Math.Min(ErrMsg[3].Length, 6))) + 1 == 0)
                        {
                            prelinktoadd = prelinktoadd + ErrMsg[3].Substring(0, Math.Min(ErrMsg[3].Length, 6)) + "\t";
                            prelink.Append(ErrMsg[3].Substring(0, Math.Min(ErrMsg[3].Length, 6)) + "\t");
                            strPls = strPls + strLnk + NewTbl + " inner join " + ErrMsg[3].Substring(0, Math.Min(ErrMsg[3].Length, 6)) + " on " + NewTbl.ToLower() + "." + ErrMsg[1] + " = " + ErrMsg[3];
                            strLnk = ",";
                        }

                        RtnErr = CBFunctions.Dbs_Nxt_Qry(0, ErrMsg, prelinktoqry, TotNum, ErrFld, QryDta);
                    }


                    RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, QryDta);
                }


                strLnk = "";
                while (strPls.Length > 0)
                {
                    xLst[0] = MBString.Str_Nxt_Str(1, ref strPls, ",") + strLnk + xLst[0];
                    strLnk = ",";
                }


                strLnk = "";

                while (xLst[0].Length > 0)
                {
                    xLst[1] = MBString.Str_Nxt_Str(1, ref xLst[0], ",");
                    QryStr = xLst[1];
                    lojoin = MBString.Str_Nxt_Str(1, ref QryStr, " ");
                    LnkFld = MBString.Str_Nxt_Str(3, ref QryStr, " ");
                    if (TblStr.IndexOf(LnkFld) >= 0)
                    {
                        strPls = strPls + strLnk + xLst[1];
                        strLnk = ",";
                        if (TblStr.IndexOf(lojoin) + 1 == 0)
                        {
                            TblStr = TblStr + "," + lojoin;
                        }
                    }
                }

                strLnk = "";
                xLst[0] = "";

                while (strPls.Length > 0)
                {
                    xLst[0] = MBString.Str_Nxt_Str(1, ref strPls, ",") + strLnk + xLst[0];
                    strLnk = ",";
                }

                FldStr = xLst[0];
            }
            return FldStr;
        }

        public static int Dbs_Fst_Fil(String FilNme, out int FilNum, String[] FilDta)
        {

            int RtnVal = 0;
            FilNum = 0;
            String FilRow = String.Empty;
            int FilRnb = 0;

            FilNum = GetUniqueKey();
            readers.Add(FilNum, new GenReader(FilNme.ToString()));

            GenReader reader;
            readers.TryGetValue(FilNum, out reader);

            if ((FilRow = reader.ReadLine()) != null)
            {
                MBString.Grd_Lin(ref FilRnb, ref FilRow, FilDta);
                RtnVal = -1;
            }
            else
            {
                reader.Dispose();
                readers.Remove(FilNum);
                MBFile.Delete(FilNme);
            }

            return RtnVal;

        }

        private static int GetUniqueKey()
        {
            int maxVal = -1;
            foreach (Int32 i in readers.Keys)
            {
                maxVal = Math.Max(maxVal, i);
            }
            return maxVal + 1;

        }

        public static int Dbs_Nxt_Fil(String FilNme, int FilNum, ref String[] FilDta)
        {
            return Dbs_Nxt_Fil(FilNme, FilNum, ref FilDta, true);
        }

        public static int Dbs_Nxt_NoKil(String FilNme, int FilNum, ref String[] FilDta)
        {
            return Dbs_Nxt_Fil(FilNme, FilNum, ref FilDta, false);
        }

        public static int Dbs_Nxt_Fil(String FilNme, int FilNum, ref String[] FilDta, bool isDelete)
        {

            int RtnVal = 0;
            String FilRow = String.Empty;
            int FilRnb = 0;
            GenReader reader;
            readers.TryGetValue(FilNum, out reader);


            if ((FilRow = reader.ReadLine()) != null)
            {
                MBString.Grd_Lin(ref FilRnb, ref FilRow, FilDta);
                RtnVal = -1;
            }
            else
            {
                reader.Dispose();
                readers.Remove(FilNum);
                if (isDelete)
                    Delete(FilNme);
            }

            return RtnVal;

        }

        public static void Delete(String QryFil)
        {
            MBFile.Delete(QryFil);
        }

        public static Int32 Dbs_Vfy_Grp(String strReportNumber, String userName)
        {

            int RtnVal = 0;

            String strQumber = String.Empty;
            String strQubber = String.Empty;
            String strQupber = String.Empty;

            string strFldPth = String.Empty;

            String strChkGrp = String.Empty;
            String strGrpOut = String.Empty;

            int RtnFnd = 0;

            String strReadGrp = String.Empty;
            int Itmpos = 0;

            int idx;
            String strChkFlg = String.Empty;


            decimal g = MBString.Str_Num_Val(strReportNumber.Substring(0, Math.Min(strReportNumber.Length, 2)));
            strQumber = g.ToString();

            decimal h = MBString.Str_Num_Val(strReportNumber.Substring(2, 2));
            strQubber = h.ToString();

            strQupber = MBString.Str_Num_Val(strReportNumber.Substring(4, 2)).ToString();

            strChkGrp = MBString.Str_Pad_Str(strQumber, " ", 2) + MBString.Str_Pad_Str("0", " ", 2) + MBString.Str_Pad_Str("0", " ", 2);

            strFldPth = CBFunctions.Dbs_Get_Fld(GetDataPath(), "mnudat", "mnugrp", strChkGrp, "mnuidx");

            strFldPth = strFldPth.Replace(",", "|");
            RtnFnd = 0;

            if ((strFldPth.Length > 0) && (userName.ToUpper() != "SUPERVISOR"))
            {

                while (strFldPth.Length > 0)
                {
                    strReadGrp = MBString.Str_Nxt_Str(1, ref strFldPth, "|");
                    for (idx = 1; idx <= 5; idx++)
                    {
                        strGrpOut = Group[idx];
                        strChkFlg = MBString.Str_Nxt_Str(1, ref strGrpOut, "|");
                        if (strChkFlg.ToUpper() == strReadGrp.ToUpper())
                        {
                            RtnFnd = -1;
                            break;
                        }

                    }
                }

                if (RtnFnd == 0)
                {
                    return 0;
                }
                else
                {
                    RtnVal = -1;
                }
            }
            else
            {
                RtnVal = -1;
            }

            if (double.Parse(strQubber) != 0.0)
            {


                strChkGrp = MBString.Str_Pad_Str(strQumber, " ", 2) + MBString.Str_Pad_Str(strQubber, " ", 2) + MBString.Str_Pad_Str("0", " ", 2);

                strFldPth = CBFunctions.Dbs_Get_Fld(GetDataPath(), "mnudat", "mnugrp", strChkGrp, "mnuidx");
                strFldPth = strFldPth.Replace(",", "|");
                RtnFnd = 0;

                if ((strFldPth.Length > 0) && (userName.ToUpper() != "SUPERVISOR"))
                {
                    while (strFldPth.Length > 0)
                    {
                        strReadGrp = MBString.Str_Nxt_Str(1, ref strFldPth, "|");
                        for (idx = 1; idx <= 5; idx++)
                        {
                            strGrpOut = Group[idx];
                            strChkFlg = MBString.Str_Nxt_Str(1, ref strGrpOut, "|");
                            if (strChkFlg.ToUpper() == strReadGrp.ToUpper())
                            {
                                RtnFnd = -1;
                                break;
                            }

                        }
                    }

                    if (RtnFnd == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        RtnVal = -1;
                    }
                }
                else
                {
                    RtnVal = -1;
                }
            }

            if (double.Parse(strQupber) != 0.0)
            {
                strChkGrp = MBString.Str_Pad_Str(strQumber, " ", 2) + MBString.Str_Pad_Str(strQubber, " ", 2) + MBString.Str_Pad_Str(strQupber, " ", 2);
                strFldPth = CBFunctions.Dbs_Get_Fld(GetDataPath(), "mnudat", "mnugrp", strChkGrp, "mnuidx");
                strFldPth = strFldPth.Replace(",", "|");
                RtnFnd = 0;

                if ((strFldPth.Length > 0) && (userName.ToUpper() != "SUPERVISOR"))
                {
                    while (strFldPth.Length > 0)
                    {
                        strReadGrp = MBString.Str_Nxt_Str(1, ref strFldPth, "|");
                        for (idx = 1; idx <= 5; idx++)
                        {
                            strGrpOut = Group[idx];
                            strChkFlg = MBString.Str_Nxt_Str(1, ref strGrpOut, "|");
                            if (strChkFlg.ToUpper() == strReadGrp.ToUpper())
                            {
                                RtnFnd = -1;
                                break;
                            }

                        }
                    }

                    if (RtnFnd == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        RtnVal = -1;
                    }
                }
                else
                {
                    RtnVal = -1;
                }
            }

            return RtnVal;
        }

        public static String Dbs_Scr_Lst(string userName)
        {

            StringBuilder strList = new StringBuilder();
            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[4];
            String[] QryDta = new String[2];
            String FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;
            String strFldPth = String.Empty;
            int RtnFnd = 0;
            String strReadGrp = String.Empty;
            int Itmpos = 0;
            int idx;
            String strChkFlg = String.Empty;




            if (userName.ToUpper() != "SUPERVISOR")
            {
                FldStr = "fldnme,tblnam,grpacs";
                SqlQry = "Select " + FldStr + " from fldlib where hasgrp = 1";
                int QryDev = 0;
                RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, ErrMsg, ref FldStr, ref TotNum, ref ErrFld, ref QryDta, ref RtnVal);

                while (RtnErr != 0)
                {
                    strFldPth = ErrMsg[3];
                    Itmpos = strFldPth.IndexOf("\r\n") + 1;
                    while (Itmpos > 0)
                    {
                        strFldPth = strFldPth.Substring(0, Itmpos - 1) + "|" + strFldPth.Substring(Itmpos + 1);
                        Itmpos = strFldPth.IndexOf("\r\n") + 1;
                    }
                    strFldPth = strFldPth.Replace(",", "|");
                    RtnFnd = 0;
                    while (strFldPth.Length > 0)
                    {
                        strReadGrp = MBString.Str_Nxt_Str(1, ref strFldPth, "|").ToUpper();
                        for (idx = 1; idx <= 5; idx++)
                        {
                            if (Group[idx].Length != 0)
                            {
                                if (strReadGrp.ToUpper() == Group[idx].ToUpper())
                                {
                                    RtnFnd = -1;
                                    break;
                                }
                            }
                        }
                    }
                    if (RtnFnd == 0)
                    {
                        strList.Append(ErrMsg[2] + "." + ErrMsg[1] + "\t");
                    }
                    RtnErr = CBFunctions.Dbs_Nxt_Qry(0, ErrMsg, FldStr, TotNum, ErrFld, QryDta);
                }

                RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, QryDta);
            }

            return strList.ToString();
        }

        public static int Dbs_Vfy_Usr(String userName, String passWord)
        {

            int RtnVal = 0;
            int RtnErr = 0;

            string ChkFld = String.Empty;
            String ChkStr = String.Empty;
            String ChkQry = String.Empty;
            string[] QryDta = new string[6];

            string[] ErrMsg = new string[11];
            int[] ErrFld = new int[11];

            int ErrDev = 0;
            int QryDev = 0;
            int TotNum = 0;

            string GrpNbr = String.Empty;


            ChkFld = "usrlst.group1,usrlst.group2,usrlst.group3,usrlst.group4,usrlst.group5";
            ChkStr = MBString.omEncryptEx(passWord);
            ChkQry = "Select " + ChkFld + " From usrlst Where UPPER(usrlst.usrnme) = @p0 And UPPER(usrlst.usrpsw) = @p1";

            QryDev = 0;

            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, ChkQry, ChkFld, QryDta, ref TotNum, MBString.Str_Pad_Wrd(userName.ToUpper(), 20), MBString.Str_Pad_Wrd(ChkStr.ToUpper(), 20));

            if (RtnErr != 0)
            {

                for (int idx = 1; idx <= 5; idx = idx + 1)
                {
                    if (QryDta[idx].Length > 0)
                    {
                        GrpNbr = CBFunctions.Dbs_Get_Fld(GetDataPath(), "grplst", "grpnme", QryDta[idx].Trim(), "recnum");
                        Group[idx] = GrpNbr;
                    }
                    else
                    {
                        Group[idx] = "";
                    }
                }
                RtnVal = -1;
            }
            else
            {
                if (userName.Trim().ToUpper() == "SUPERVISOR")
                {
                    ChkQry = CBFunctions.Dbs_Get_Fld(GetDataPath(), "usrlst", "usrpsw", "SUPERVISOR", "usrnme");
                    if (ChkQry.Length == 0)
                    {
                        RtnVal = -1;
                    }

                }
            }

            RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);

            return RtnVal;
        }


        public static void SetUserSecurityGroups(string[] groups)
        {
            string group = string.Empty;
            string str = string.Empty;

            for (int idx = 1; idx < groups.Length; ++idx)
            {
                str = groups[idx];
                group = MBString.Str_Nxt_Stx(ref str, "|");
                Group[idx] = group;
            }
        }

        public static Int32 Dbs_Vfy_Usr_SARA(String userName)
        {

            int RtnVal = 0;
            int RtnErr = 0;

            String ChkFld = String.Empty;
            String ChkQry = String.Empty;
            string[] QryDta = new string[6];

            string[] ErrMsg = new string[11];
            int[] ErrFld = new int[11];

            int ErrDev = 0;
            int QryDev = 0;
            int TotNum = 0;

            String tmpQryDta = String.Empty;
            String GrpNbr = String.Empty;


            ChkFld = "usrlst.group1,usrlst.group2,usrlst.group3,usrlst.group4,usrlst.group5";
            ChkQry = "Select " + ChkFld + " From usrlst Where UPPER(usrlst.usrnme) = @p0";

            QryDev = 0;

            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, ChkQry, ChkFld, QryDta, ref TotNum, MBString.Str_Pad_Wrd(userName.ToUpper(), 20));

            if (RtnErr != 0)
            {

                for (int idx = 1; idx <= 5; idx = idx + 1)
                {
                    if (QryDta[idx].Length > 0)
                    {
                        GrpNbr = CBFunctions.Dbs_Get_Fld(GetDataPath(), "grplst", "grpnme", QryDta[idx].Trim(), "recnum");

                        Group[idx] = GrpNbr;

                    }
                    else
                    {
                        Group[idx] = "";
                    }


                }
                RtnVal = -1;
            }
            else
            {
                if (userName.Trim().ToUpper() == "SUPERVISOR")
                {
                    RtnVal = -1;
                }
            }


            RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);

            return RtnVal;
        }


        public static String Dbs_Qry_Val(string PthNme, ref String FldStr, ref String SqlQry)
        {

            FldPrp FldInf = new FldPrp();

            int FldLst = 0;
            String FldVal = String.Empty;

            int FnwPsn = 0;
            String FldWrd = String.Empty;
            int QryDev = 0;

            StringBuilder FldTup = new StringBuilder();
            FldTup.Append(String.Empty);
            FldLst = MBString.Str_Ins_Cnt(FldStr, ",") + 1;


            String[] Ftype = new String[FldLst + 1];
            string[] strTst = new string[FldLst + 1];

            FldVal = FldStr;

            while (FldVal.Length > 0)
            {
                FnwPsn += 1;
                FldWrd = MBString.Str_Nxt_Str(1, ref FldVal, ",");
                Dbs_Get_Prp(ref FldWrd, ref FldInf);
                Ftype[FnwPsn] = FldInf.FldTyp;
            }


            decimal[] FldDbl = new decimal[FldLst + 1];
            int[] ErrFld = new int[11];
            String[] QryDta = new String[FldLst + 1];
            string[] ErrMsg = new string[11];
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;

            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, PthNme, SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);
            while (RtnErr != 0)
            {
                FnwPsn = 1;

                for (; FnwPsn <= FldLst; FnwPsn++)
                {

                    if (Ftype[FnwPsn] == "N")
                    {
                        FldDbl[FnwPsn] = FldDbl[FnwPsn] + MBString.Str_Num_Val(QryDta[FnwPsn]);
                    }
                    else
                    {
                        strTst[FnwPsn] = strTst[FnwPsn] + QryDta[FnwPsn];
                    }
                }

                RtnErr = CBFunctions.Dbs_Nxt_Qry(0, QryDta, FldStr, TotNum, ErrFld, ErrMsg);
            }

            RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);

            FnwPsn = 1;
            for (; FnwPsn <= FldLst; FnwPsn++)
            {
                if (Ftype[FnwPsn] == "N")
                {
                    FldTup.Append(FldDbl[FnwPsn].ToString() + "\t");
                }
                else
                {
                    FldTup.Append(strTst[FnwPsn] + "\t");
                }
            }


            return FldTup.ToString();

        }

        //Purpose: Seperates SQL query into seperate variables when called by reference
        //         This function assumes a valid SQL query
        public static int Dbs_Sql_Cbs(String SqlQry, ref String CbsQry, ref String CbsFld, ref String CbsSrt, ref String CbsTbl)
        {
            System.Text.StringBuilder objOrdAry = new System.Text.StringBuilder();
            objOrdAry.Append(String.Empty);
            int RtnVal = 0;
            int FldPos = 0;
            int SetPos = 0;
            String SqlTbl = String.Empty;
            String SqlWrd = String.Empty;
            String FldTmp = String.Empty;
            String SrtWrd = String.Empty;
            String NewWrd = String.Empty;
            String FldAdd = String.Empty;
            String FldWrd = String.Empty;
            int QutFlg = 0;
            String CbsBtw = String.Empty;
            String CbsTmp = String.Empty;
            int BtwPos = 0;
            String BtwLow = String.Empty;
            FldPrp FldInf = new FldPrp();
            bool TestVal = false;

            SqlQry = SqlQry.Trim();
            FldPos = SqlQry.ToUpper().IndexOf("SELECT") + 1;

            if (FldPos == 1)
            {
                //It's a select clause
                if (SqlQry.ToUpper().IndexOf("SELECT DISTINCT") >= 0)
                {
                    SqlQry = SqlQry.Substring(15).Trim();
                }
                else
                {
                    SqlQry = SqlQry.Substring(6).Trim();
                }

                FldPos = SqlQry.ToUpper().IndexOf("FROM") + 1;

                if (FldPos > 0)
                {
                    //Our fields are from the beginning until FROM
                    CbsFld = SqlQry.Substring(0, FldPos - 1).Trim();
                    SqlQry = SqlQry.Substring(FldPos + 3).Trim();
                    FldPos = SqlQry.ToUpper().IndexOf("WHERE") + 1;
                    if (FldPos > 0)
                    {
                        SqlTbl = SqlQry.Substring(0, FldPos - 1).Trim();
                        SqlQry = SqlQry.Substring(FldPos + 4).Trim();
                    }
                    else
                    {
                        FldPos = SqlQry.ToUpper().IndexOf("ORDER BY") + 1;
                        if (FldPos > 0)
                        {
                            SqlTbl = SqlQry.Substring(0, FldPos - 1).Trim();
                            SqlQry = SqlQry.Substring(FldPos - 1).Trim();
                        }
                        else
                        {
                            SqlTbl = SqlQry;
                            SqlQry = "";
                        }
                    }

                    //Fix spaces
                    if (SqlTbl != "")
                    {
                        SqlTbl = SqlTbl.Replace("  ", " ");
                        SqlTbl = SqlTbl.Replace(", ", ",");
                    }

                    //Check for a SQL JOIN statement
                    FldPos = SqlTbl.ToUpper().IndexOf("JOIN") + 1;

                    if (FldPos == 0)
                    {
                        CbsTbl = SqlTbl;
                        SqlTbl = "";
                    }
                    else if (FldPos > 0)
                    {
                        for (SetPos = FldPos; SetPos >= 1; SetPos--)
                        {
                            if (SqlTbl[SetPos - 1].ToString() == ",")
                            {
                                SqlTbl = SqlTbl.Substring(SetPos);
                                break;
                            }
                        }

                        while (SqlTbl.Length > 0)
                        {
                            CbsTbl = CbsTbl + MBString.Str_Nxt_Str(1, ref SqlTbl, " ") + ",";
                            SqlTbl = SqlTbl.Trim();
                            CbsTbl = CbsTbl + MBString.Str_Nxt_Str(1, ref SqlTbl, " ") + MBString.Str_Nxt_Str(1, ref SqlTbl, " ") + ",";
                            SqlTbl = SqlTbl.Trim();
                            CbsTbl = CbsTbl + MBString.Str_Nxt_Str(1, ref SqlTbl, " ") + ",";
                            SqlTbl = SqlTbl.Trim();

                            //Skip the ON
                            SqlWrd = MBString.Str_Nxt_Str(1, ref SqlTbl, " ");
                            SqlTbl = SqlTbl.Trim();

                            SqlWrd = MBString.Str_Nxt_Str(1, ref SqlTbl, " ");
                            if (SqlWrd.IndexOf('.') >= 0)
                            {
                                SqlWrd = SqlWrd.Substring(SqlWrd.IndexOf('.') + 1);
                            }
                            CbsTbl = CbsTbl + SqlWrd + ",";

                            //Skip the =
                            SqlWrd = MBString.Str_Nxt_Str(1, ref SqlTbl, " ");
                            SqlTbl = SqlTbl.Trim();

                            SqlWrd = MBString.Str_Nxt_Str(1, ref SqlTbl, ",");
                            SqlTbl = SqlTbl.Trim();
                            if (SqlWrd.IndexOf('.') >= 0)
                            {
                                SqlWrd = SqlWrd.Substring(SqlWrd.IndexOf('.') + 1);
                            }
                            CbsTbl = CbsTbl + SqlWrd + ",";

                            while (SqlTbl.StartsWith(","))
                            {
                                SqlTbl = SqlTbl.Substring(1);
                            }
                        }
                    }

                    FldPos = SqlQry.ToUpper().IndexOf("ORDER BY") + 1;
                    if (FldPos > 0)
                    {
                        CbsQry = SqlQry.Substring(0, FldPos - 1).Trim();
                        CbsSrt = SqlQry.Substring(FldPos + 7).Trim();

                        //Fix spaces
                        CbsSrt = CbsSrt.Replace("  ", " ");
                        CbsSrt = CbsSrt.Replace(", ", ",");

                        //Able to sort by multiple fields
                        FldTmp = CbsSrt;
                        if (FldTmp.IndexOf(',') >= 0)
                        {
                            while (FldTmp.Length > 0)
                            {
                                SrtWrd = MBString.Str_Nxt_Str(1, ref FldTmp, ",");

                                if (!(SrtWrd.StartsWith("mnudat")))
                                {
                                    Dbs_Get_Prp(ref SrtWrd, ref FldInf);

                                    switch (FldInf.FldTyp)
                                    {
                                        case "D":
                                            NewWrd = "DTOS(" + SrtWrd + ")";
                                            break;
                                        case "N":
                                            NewWrd = "STR(" + SrtWrd + "," + FldInf.FldLen.ToString().Trim() + "," + FldInf.FldDec.ToString().Trim() + ")";
                                            break;
                                        default:
                                            NewWrd = "UPPER(" + SrtWrd + ")";
                                            break;
                                    }

                                    objOrdAry.Append(FldAdd + NewWrd);
                                    FldAdd = "+ ";
                                }
                                else
                                {
                                    NewWrd = "STR(" + SrtWrd + ",2,0)";
                                    objOrdAry.Append(FldAdd + NewWrd);
                                    FldAdd = "+ ";
                                }
                            }
                        }
                        else if ((FldTmp.IndexOf('.') + 1) == 7 && (FldTmp.ToLower().IndexOf("mnudat") + 1) == 0 && (FldTmp.ToLower().IndexOf("fldlib") + 1) == 0)
                        {
                            //Single field
                            Dbs_Get_Prp(ref FldTmp, ref FldInf);
                            if (FldInf.FldTyp == "C")
                            {
                                CbsSrt = "UPPER(" + FldTmp + ")";
                            }
                        }

                        if (objOrdAry.ToString().Length > 0)
                        {
                            CbsSrt = objOrdAry.ToString();
                        }

                        while (CbsSrt.IndexOf('.') >= 0)
                        {
                            FldPos = CbsSrt.IndexOf('.') + 1;
                            CbsSrt = CbsSrt.Substring(0, Math.Min(CbsSrt.Length, FldPos - 1)) + "->" + CbsSrt.Substring(FldPos);
                        }

                        while (CbsSrt.ToUpper().IndexOf("UCASE$") >= 0)
                        {
                            FldPos = CbsSrt.ToUpper().IndexOf("UCASE$") + 1;
                            CbsSrt = CbsSrt.Substring(0, Math.Min(CbsSrt.Length, FldPos - 1)) + "UPPER" + CbsSrt.Substring(FldPos + 5);
                        }
                    }
                    else
                    {
                        //No ORDER BY
                        CbsQry = SqlQry;
                        CbsSrt = "";
                        SqlQry = "";
                    }

                    if (CbsQry != "")
                    {
                        if (CbsQry.Length > 12)
                        {
                            FldPos = CbsQry.IndexOf(".", 6);

                            while (FldPos > 0)
                            {
                                FldWrd = CbsQry.Substring(FldPos - 6, Math.Min(13, CbsQry.Length + 6 - FldPos));

                                TestVal = false;

                                if (CBFunctions._IsAPI)
                                {
                                    TestVal = IsValueMBField(FldWrd);
                                }
                                else
                                {
                                    TestVal = !(CBFunctions.Dbs_Vld_Fld(FldWrd) == 0);
                                }

                                if (TestVal)
                                {
                                    QutFlg = 0;
                                    if (FldPos > 6)
                                    {
                                        if (CbsQry[FldPos - 7].ToString() == "'")
                                        {
                                            QutFlg = -1;
                                        }
                                    }
                                    if (QutFlg != -1)
                                    {
                                        CbsQry = CbsQry.Substring(0, Math.Min(CbsQry.Length, FldPos)) + "->" + CbsQry.Substring(FldPos + 1);
                                    }
                                }
                                FldPos = CbsQry.IndexOf(".", FldPos + 1);
                            }
                        }

                        //Is BETWEEN there?
                        while (CbsQry.ToUpper().IndexOf(" BETWEEN") >= 0)
                        {
                            FldPos = CbsQry.ToUpper().IndexOf(" BETWEEN") + 1;
                            CbsBtw = CbsQry.Substring(0, Math.Min(CbsQry.Length, FldPos - 1)).Trim();
                            CbsTmp = CbsQry.Substring(FldPos + 7);

                            BtwPos = MBString.Str_Ins_TbB(0, CbsBtw, " ");
                            FldWrd = CbsBtw.Substring(BtwPos);

                            if (FldWrd.Contains("->") || ((FldWrd.Trim().Length == 6) && (CbsTbl.Length == 6) && (CBFunctions.Dbs_Vld_Fld(CbsTbl + "." + FldWrd.Trim()) == -1)))
                            {
                                BtwPos = CbsTmp.ToUpper().IndexOf("AND") + 1;
                                BtwLow = CbsTmp.Substring(0, Math.Min(CbsTmp.Length, BtwPos - 1));
                                CbsTmp = CbsTmp.Substring(BtwPos + 2);

                                CbsQry = CbsBtw + " >= " + BtwLow.Trim() + " .AND. " + FldWrd.Trim() + " <= " + CbsTmp.Trim();
                            }
                            else
                            {
                                //Add a temporary placeholder for BETWEEN
                                CbsQry = CbsBtw + " B!$n" + CbsTmp;
                            }
                        }

                        CbsQry = CbsQry.Replace(" B!$n", " Between");

                        if (CbsQry.IndexOf('\'') >= 0)
                        {
                            while (CbsQry.IndexOf("= '") >= 0)
                            {
                                CbsQry = CbsQry.Replace("= '", Convert.ToString('=') + " " + '\"');
                            }
                            while (CbsQry.IndexOf("<> '") >= 0)
                            {
                                CbsQry = CbsQry.Replace("<> '", Convert.ToString('<') + '>' + ' ' + '\"');
                            }
                            if (CbsQry.IndexOf(" '") >= 0)
                            {
                                if (CbsQry.IndexOf(" $") >= 0)
                                {
                                    FldPos = CbsQry.IndexOf(" '");
                                    while (FldPos > 0)
                                    {
                                        if (CbsQry[FldPos - 1].ToString() != "$")
                                        {
                                            CbsQry = CbsQry.Substring(0, Math.Min(CbsQry.Length, FldPos + 2)) + "\"" + CbsQry.Substring(FldPos + 2);
                                        }
                                        FldPos = CbsQry.IndexOf(" '", FldPos + 2);
                                    }
                                }
                                else
                                {
                                    CbsQry = CbsQry.Replace(" '", "\"");
                                }
                            }
                        }

                        CbsQry = FixAndOr(CbsQry);

                        while (CbsQry.ToUpper().IndexOf("UCASE$") >= 0)
                        {
                            FldPos = CbsQry.ToUpper().IndexOf("UCASE$") + 1;
                            CbsQry = CbsQry.Substring(0, Math.Min(CbsQry.Length, FldPos - 1)) + "UPPER" + CbsQry.Substring(FldPos + 5);
                        }
                    }

                    CbsTbl = CbsTbl.ToLower();

                    RtnVal = -1;
                    //Fix spaces
                    if (CbsSrt != "")
                    {
                        CbsSrt = CbsSrt.Replace("  ", " ");
                    }
                    if (CbsFld != "")
                    {
                        CbsFld = CbsFld.Replace(", ", ",");
                    }
                    return RtnVal;
                }
            }
            return RtnVal;
        }

        /*****************************************************************************.
	    ' Function  : FixAndOr                                                        '
	    ' Description: Fix logical And/Or String                                      '
	    ' Parameters: sString - String to fix.                                        '
	    ' Returns   : Fixed string.                                                   '
	    '*******************************************************************************/
        public static string FixAndOr(string sString)
        {

            int i;
            int SPos;
            int QPos;
            string QutChr;
            string[] sBnd = new string[2];
            bool blnIsQutWrd;
            System.Text.StringBuilder returnValue = new System.Text.StringBuilder();

            returnValue.Append(String.Empty);

            QutChr = "\"";
            blnIsQutWrd = false;

            SPos = 1;
            i = 1;
            QPos = 1;

            returnValue = new System.Text.StringBuilder(sString + " ");

            sBnd = new string[2];
            for (; i < (returnValue.ToString().Length + 1); i++)
            {
                if (returnValue.ToString()[i - 1].ToString() == " ")
                {
                    if (blnIsQutWrd == false)
                    {
                        sBnd[QPos] = returnValue.ToString().Substring(SPos - 1, i - SPos);
                        SPos = i + 1;
                        string[] tmpStringArray = new string[sBnd.GetUpperBound(0) + 2];
                        if (sBnd != null)
                            Array.Copy(sBnd, tmpStringArray, Math.Min(sBnd.Length, tmpStringArray.Length));
                        sBnd = tmpStringArray;
                        QPos++;
                    }
                }
                else if (returnValue.ToString()[i - 1].ToString() == QutChr)
                {
                    if (blnIsQutWrd)
                    {
                        sBnd[QPos] = returnValue.ToString().Substring(SPos - 1, i - SPos + 1);
                        SPos = i + 1;
                        string[] tmpStringArray;
                        tmpStringArray = new string[sBnd.GetUpperBound(0) + 2];
                        if (sBnd != null)
                            Array.Copy(sBnd, tmpStringArray, Math.Min(sBnd.Length, tmpStringArray.Length));
                        sBnd = tmpStringArray;
                        QPos++;
                        blnIsQutWrd = false;
                    }
                    else
                    {
                        blnIsQutWrd = true;
                    }

                }

            }

            QPos = 1;
            for (; QPos <= sBnd.GetUpperBound(0); QPos++)
            {
                if (sBnd[QPos] != null)
                {
                    var tmpTest = sBnd[QPos].Trim().ToUpper();


                    if (tmpTest == @"AND")
                    {
                        sBnd[QPos] = " .AND. ";
                    }
                    else if (tmpTest == @"OR")
                    {
                        sBnd[QPos] = " .OR. ";
                    }
                    else if (sBnd[QPos].Trim().StartsWith(@"#"))
                    {
                        var tmpCmp = sBnd[QPos].Trim().Substring(1);
                        int tstFd = tmpCmp.IndexOf('#');
                        string tstSt = tmpCmp.Substring(0, tstFd);
                        string tstEn = "')" + tmpCmp.Substring(tstFd + 1);
                        tstSt = MBDate.SwapCanadianFormat(tstSt);

                        sBnd[QPos] = "CTOD('" + tstSt + tstEn;
                    }
                }
            }

            returnValue = new System.Text.StringBuilder("");
            QPos = 1;
            for (; QPos <= sBnd.GetUpperBound(0); QPos++)
            {
                if (sBnd[QPos] != null)
                {
                    if (sBnd[QPos].Trim().Length > 0)
                    {
                        returnValue.Append(sBnd[QPos].Trim() + " ");
                    }
                }
            }
            return returnValue.ToString().Trim();
        }

        private static bool IsValueMBField(string val)
        {
            bool found = false;
            val = val.Trim();

            if (val.Length != 13)
                return found;
            if (val[6].ToString() != ".")
                return found;
            if (MBString.IsNumeric(val.Substring(0, val.Length < 6 ? val.Length : 6)))
                return found;
            if (MBString.IsNumeric(val.Substring(((val.Length - 6) > 0 ? (val.Length - 6) : val.Length))))
                return found;
            return true;
        }

        public static bool IsPayrollCalcUsed(string dataPath, int recordNumber)
        {
            bool found = false;

            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            string FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;


            FldStr = "recnum";
            SqlQry = "Select " + FldStr + " from tmcddd where clcnum = " + recordNumber.ToString();
            int QryDev = 0;
            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, dataPath, SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

            if (0 != RtnErr)
            {
                RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
                found = true;
            }

            return found;
        }

        public static bool GetMenuNumbersFromTableName(string tableName, out int menuLevel1, out int menuLevel2, out int menuLevel3)
        {
            bool retVal = true;

            menuLevel1 = 0;
            menuLevel2 = 0;
            menuLevel3 = 0;

            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[4];
            string[] QryDta = new string[2];
            string FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;


            if (tableName.ToLower() == "altdsh" || tableName.ToLower() == "dshdft" || tableName.ToLower() == "dshprf" || tableName.ToLower() == "dshscr")
            {

                retVal = true;

            }
            else
            {
                FldStr = "rptmn1,rptmn2,rptmn3";
                SqlQry = "Select " + FldStr + " From fldlib Where tblnam = '" + tableName.ToLower() + " ' and fldnum = 0";
                int QryDev = 0;
                RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, ErrMsg, ref FldStr, ref TotNum, ref ErrFld, ref QryDta, ref RtnVal);


                if (0 != RtnErr)
                {
                    menuLevel1 = (int)MBString.Str_Num_Val(ErrMsg[1]);
                    menuLevel2 = (int)MBString.Str_Num_Val(ErrMsg[2]);
                    menuLevel3 = (int)MBString.Str_Num_Val(ErrMsg[3]);
                    retVal = (menuLevel1 > 0);
                    RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, QryDta);
                }
                else
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        public static void GetCanadaSalesTaxRatesForTaxCode(string dataPath, int taxCode, out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded)
        {
            Decimal ritcRate = new decimal(0);
            GetCanadaSalesTaxRatesForTaxCode(dataPath, taxCode, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded);
        }

        public static void GetCanadaSalesTaxRatesForTaxCode(String dataPath, int taxCode, out decimal gstRate, out decimal pstRate, out decimal hstRate, out decimal ritcRate, out bool isPstCompounded)
        {
            gstRate = new decimal(0);
            pstRate = new decimal(0);
            hstRate = new decimal(0);
            ritcRate = new decimal(0);
            isPstCompounded = false;

            if (taxCode > 0)
            {
                var fleDta = CBFunctions.Dbs_Get_Fld(dataPath, "ca_tax", "gstrte,pstrte,hstrte,rcprte,compnd", taxCode.ToString(), "recnum");
                if (fleDta.Length > 0)
                {
                    gstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                    pstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                    hstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                    ritcRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));

                    if (fleDta.Length > 0 && fleDta.StartsWith("Y"))
                    {
                        isPstCompounded = true;
                    }
                }
            }
        }

        public static void GetVendorCanadaSalesTaxRates(string dataPath, Decimal vendor, out Decimal gstRate, out Decimal pstRate, out Decimal hstRate, out bool isPstCompounded)
        {
            Decimal ritcRate = new decimal(0);
            bool taxCodeHasQSTPaid = false;
            GetVendorCanadaSalesTaxRates(dataPath, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded, out taxCodeHasQSTPaid);
        }

        public static void GetVendorCanadaSalesTaxRates(string dataPath, Decimal vendor, out Decimal gstRate, out Decimal pstRate, out Decimal hstRate, out bool isPstCompounded, out bool taxCodeHasQSTPaid)
        {
            Decimal ritcRate = new decimal(0);
            GetVendorCanadaSalesTaxRates(dataPath, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded, out taxCodeHasQSTPaid);
        }

        public static void GetVendorCanadaSalesTaxRates(string dataPath, decimal vendor, out decimal gstRate, out decimal pstRate, out decimal hstRate, out decimal ritcRate, out bool isPstCompounded)
        {
            bool taxCodeHasQSTPaid = false;
            GetVendorCanadaSalesTaxRates(dataPath, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded, out taxCodeHasQSTPaid);
        }

        public static void GetVendorCanadaSalesTaxRates(string dataPath, decimal vendor, out decimal gstRate, out decimal pstRate, out decimal hstRate, out decimal ritcRate, out bool isPstCompounded, out bool taxCodeHasQSTPaid)
        {
            gstRate = new decimal(0);
            pstRate = new decimal(0);
            hstRate = new decimal(0);
            ritcRate = new decimal(0);
            isPstCompounded = false;
            taxCodeHasQSTPaid = false;

            if (vendor > new decimal(0))
            {
                int taxCode = GetVendorTaxCode(dataPath, vendor);
                if (taxCode > 0)
                {
                    var fleDta = CBFunctions.Dbs_Get_Fld(dataPath, "ca_tax", "qtpdac,gstrte,pstrte,hstrte,rcprte,compnd", taxCode.ToString(), "recnum");
                    if (fleDta.Length > 0)
                    {
                        decimal QstAcct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                        taxCodeHasQSTPaid = (QstAcct > new decimal(0));
                        gstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                        pstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                        hstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                        ritcRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));

                        if (taxCodeHasQSTPaid)
                        {
                            ritcRate = new decimal(0);//ignore ITC amount if QST paid
                        }

                        if (fleDta.Length > 0 && fleDta.StartsWith("Y"))
                        {
                            isPstCompounded = true;
                        }
                    }
                }
            }
        }

        public static int GetVendorTaxCode(string dataPath, Decimal vendor)
        {
            int taxCode = 0;
            string vendorProvince = string.Empty;

            var fleTxt = CBFunctions.Dbs_Get_Fld(dataPath, "actpay", "taxcde,state_", vendor.ToString(), "recnum");
            taxCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleTxt, "\t"));
            vendorProvince = MBString.Str_Nxt_Stx(ref fleTxt, "\t");

            if (taxCode == 0 && (vendorProvince.Length > 0))
            {
                //Primary
                taxCode = GetPrimaryTaxCodeForProvince(vendorProvince);
            }

            return taxCode;
        }

        public static void GetCanadaSalesTaxRates(string dataPath, string province, out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded)
        {
            gstRate = new decimal(0);
            pstRate = new decimal(0);
            hstRate = new decimal(0);
            isPstCompounded = false;

            if (province.Length > 0)
            {
                var taxCode = GetPrimaryTaxCodeForProvince(province);
                var fleDta = CBFunctions.Dbs_Get_Fld(dataPath, "ca_tax", "gstrte,pstrte,hstrte,compnd", taxCode.ToString(), "recnum");
                if (fleDta.Length > 0)
                {
                    gstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                    pstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                    hstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fleDta, "\t"));
                    if (fleDta.Length > 0 && fleDta.StartsWith("Y"))
                    {
                        isPstCompounded = true;
                    }
                }
            }
        }

        public static bool IsProvinceTaxRatesSetup(string province)
        {
            decimal gstRate = new decimal(0);
            decimal pstRate = new decimal(0);
            decimal hstRate = new decimal(0);
            bool isPstCompounded = false;
            GetCanadaSalesTaxRates(GetDataPath(), province, out gstRate, out pstRate, out hstRate, out isPstCompounded);

            if ((gstRate + pstRate + hstRate) > new decimal(0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //Primary
        public static Int32 GetPrimaryTaxCodeForProvince(string province)
        {
            int taxCode = 0;


            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            string FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;



            if (province.Length > 0)
            {
                FldStr = "recnum";
                SqlQry = "Select recnum from ca_tax Where UPPER(prvabr) = '" + province.ToUpper() + " ' And Upper(isprim) = 'Y ' Order By recnum";
                int QryDev = 0;
                RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

                if (0 != RtnErr)
                {
                    taxCode = (int)MBString.Str_Num_Val(QryDta[1]);
                }
                RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
            }

            return taxCode;
        }

        public static bool IsTaxCodeForHST(String dataPath, int taxCode)
        {
            return (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(dataPath, "ca_tax", "hstrte", taxCode.ToString(), "recnum")) > new decimal(0));
        }

        public static bool IsTaxCodeForQuebec(String dataPath, int taxCode)
        {
            return (String.Equals(CBFunctions.Dbs_Get_Fld(dataPath, "ca_tax", "prvabr", taxCode.ToString(), "recnum").ToUpper(), "QC", StringComparison.OrdinalIgnoreCase));
        }

        public static bool TaxSetupHasQuebec(String dataPath)
        {
            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            string FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;
            FldStr = "recnum";
            SqlQry = "Select " + FldStr + " from ca_tax Where UPPER(prvabr) = 'QC '";
            RtnErr = CBFunctions.Dbs_Opn_Qry(0, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);
            RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
            return (RtnErr != 0);
        }

        public static bool TaxSetupHasQSTPaidAccount(String dataPath)
        {
            bool found = false;
            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            string FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;
            FldStr = "qtpdac";
            SqlQry = "Select " + FldStr + " from ca_tax Where UPPER(prvabr) = 'QC '";
            RtnErr = CBFunctions.Dbs_Opn_Qry(0, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

            while (RtnErr != 0)
            {
                if (found == false)
                {
                    found = QryDta[1].Length > 0;
                }

                RtnErr = CBFunctions.Dbs_Nxt_Qry(0, QryDta, FldStr, TotNum, ErrFld, ErrMsg);
            }

            RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);

            return found;
        }

        public static bool DoesTaxCodeHaveRITC(String dataPath, int taxCode)
        {
            return (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(dataPath, "ca_tax", "rcprte", taxCode.ToString(), "recnum")) > new decimal(0));
        }

        public static bool AreWagesExcludedFromCPPEarnings(String employeeBirthDate, string checkDate)
        {
            if (MBDate.MbIsDate(employeeBirthDate))
            {
                string eighteenDate = MBDate.AddYears(employeeBirthDate, 18);
                string seventyDate = MBDate.AddYears(employeeBirthDate, 70);

                int employeeCheckYear = MBDate.GetYearValue(checkDate);
                int eighteenYear = MBDate.GetYearValue(eighteenDate);
                int seventyYear = MBDate.GetYearValue(seventyDate);

                if (employeeCheckYear < eighteenYear || employeeCheckYear > seventyYear)
                {
                    return true;
                }
                else if (employeeCheckYear == eighteenYear)
                {
                    //The month of 18th birthday month or the month the employee transfers from parental insurance plan,
                    //parental benefit plan, parental leave plan or most similar plan.
                    if (MBDate.GetMonthValue(eighteenDate) >= MBDate.GetMonthValue(checkDate))
                        return true;
                }
                else if (employeeCheckYear == seventyYear)
                {
                    if (MBDate.GetMonthValue(seventyDate) < MBDate.GetMonthValue(checkDate))
                        return true;
                }
            }

            return false;
        }

        public static bool Is_Line_Exception(decimal CurJob, decimal curPhase, decimal curTask, int lngScheduleDate)
        {
            bool found = false;

            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            string FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;


            SqlQry = "Select schdte.schdte from schdte where schdte.recnum = " + CurJob.ToString()
                    + " And SchDte.PhsNum = " + curPhase.ToString() + " And SchDte.TskNum = " + curTask.ToString();
            FldStr = "schdte.schdte";
            int QryDev = 0;
            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);
            while (RtnErr != 0)
            {
                if (QryDta[1] != "" && MBDate.Date2Num(QryDta[1]) == lngScheduleDate)
                {
                    found = true;
                    break;
                }
                RtnErr = CBFunctions.Dbs_Nxt_Qry(0, QryDta, FldStr, TotNum, ErrFld, ErrMsg);
            }
            RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
            return found;
        }




        public static void Set_Working_Weekends(string strSearch, ref bool blnSatOff, ref bool blnSunOff)
        {
            String strDta = CBFunctions.Dbs_Get_Fld(GetDataPath(), "schedl", "chkbox", strSearch, "phsidx");

            blnSatOff = (MBString.Str_Num_Val(MBString.Str_Nxt_Str(6, ref strDta, Convert.ToString('¥'))) == 1);
            blnSunOff = (MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDta, Convert.ToString('¥'))) == 1);


        }

        public static void Get_Task_Zero_Exception_Days(decimal CurJob, decimal curPhase, ref int[] alngExceptionDay, ref int intDayCnt)
        {
            int[] ErrFld = new int[2];
            String[] ErrMsg = new string[2];
            String[] QryDta = new string[2];

            String FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;



            SqlQry = "select schdte.schdte from schdte where schdte.recnum = " + CurJob
                + " and schdte.phsnum = " + curPhase + " and schdte.tsknum = 0";
            FldStr = "schdte.schdte";
            int QryDev = 0;
            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

            if (alngExceptionDay != null)
                Array.Clear(alngExceptionDay, 0, alngExceptionDay.Length);

            intDayCnt = 0;

            while (RtnErr != 0)
            {
                if (QryDta[1] != "")
                {
                    intDayCnt += 1;

                    int[] tmpIntArray = new int[intDayCnt + 1];
                    if (alngExceptionDay != null)
                        Array.Copy(alngExceptionDay, tmpIntArray, Math.Min(alngExceptionDay.Length, tmpIntArray.Length));
                    alngExceptionDay = tmpIntArray;
                    alngExceptionDay[intDayCnt] = MBDate.Date2Num(QryDta[1]);
                }
                RtnErr = CBFunctions.Dbs_Nxt_Qry(0, QryDta, FldStr, TotNum, ErrFld, ErrMsg);
            }
            RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
        }


        private static bool Dte_Nxt_Dte_ChkWrk(int Dte)
        {
            bool Wkf = false;
            int wrkSts = 0;
            string dayTst = MBDate.Num2Date(Dte);

            string recDte = MBDate.ConvertToCodebase(dayTst);
            int recNbr = CBFunctions.Dbs_Rcd_Ext(GetDataPath(), "calend", recDte, "caldte");
            if (recNbr != 0)
            {
                wrkSts = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GetDataPath(), "calend", "wrksts", recDte, "caldte"));
            }
            else
            {
                wrkSts = 0;
            }

            bool chkSun = Dte_Sun_Off();
            bool chkSat = Dte_Sat_Off();

            DateTime lookDay = MBDate.Parse(dayTst);
            switch(lookDay.DayOfWeek)
            {
                case System.DayOfWeek.Sunday:
                    if ((!chkSun && wrkSts < 2) || ((chkSun && wrkSts == 2)))
                    {
                        Wkf = true;
                    }
                    break;
                case System.DayOfWeek.Saturday:
                    if ((!chkSat && wrkSts < 2) || ((chkSat && (wrkSts == 2))))
                    {
                        Wkf = true;
                    }
                    break;
                default:
                    if (wrkSts < 2)
                    {
                        Wkf = true;
                    }
                    break;
            }
            return Wkf;
        }

        private static bool Dte_Sat_Off()
        {
            return Dte_Wknd_Off("CalendSatOff");
        }

        private static bool Dte_Sun_Off()
        {
            return Dte_Wknd_Off("CalendSunOff");
        }

        private static bool Dte_Wknd_Off(string key)
        {
            string fleKey = MBString.Str_Pad_Wrd(key, 30).ToUpper();
            string fleTxt = CBFunctions.Dbs_Get_Fld(GetDataPath(), "MscTbl", "DtaLin", fleKey, "");
            return (fleTxt.ToLower() == "true");
        }

        public static string GetLastDayOfAgingPeriod(string date, int period)
        {
            if (date == "")
            {
                return "";
            }

            DateTime dt = MBDate.Parse(date);
            int negMonth = dt.Month + period - 12;

            if (negMonth < 1)
            {
                negMonth += 12;
                dt = dt.AddYears(-1);
            }

            dt = dt.AddMonths(negMonth - dt.Month);
            return MBDate.GetLastDayOfMonth(dt);
        }

        public static bool IsCanadaDateFormat()
        {
            return MBDate.OutputFormat == "dd/MM/yyyy";
        }

        public static bool FieldExists(string dataPath, string tablename, string fieldName)
        {
            string fldLbl = "";
            string fldLst = CBFunctions.Dbs_Fld_Lst(dataPath, tablename, ref fldLbl, ref fldLbl);

            return fldLst.IndexOf(fieldName) >= 0;
        }




        public static bool IsUserSubjectToJobLevelSecurity(string dataPath, string userName)
        {
            bool found = false;

            if (!CBFunctions.Dbs_Fld_Exists(dataPath, "usrlst", "jobscr"))
            {
                return false;
            }

            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            string FldStr = String.Empty;
            string SqlQry = String.Empty;
            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;

            SqlQry = "Select usrnme from usrlst Where UCase$(usrnme) = '"
                + MBString.Str_Pad_Wrd(userName.ToUpper(), 20) + " ' And UCase$(jobscr) = 'Y '";
            int QryDev = 0;
            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, dataPath, SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

            if (RtnErr != 0)
            {
                RtnVal = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
                found = true;
            }

            UserSubjectToJobSecurity = found;

            return found;
        }

        public static string ModifiedJobSecuritySQL(string existingSQL, string queryFields, string queryTables, string whereClause, string orderBy, ref int[] TblNbr, ref string[] TblNam)
        {
            string strTmp = string.Empty;

            if (queryTables.ToLower().Contains("actrec"))
            {
                strTmp = "Select " + queryFields + " From " + queryTables;
                if (whereClause.Length > 0)
                {
                    whereClause = whereClause + " And actrec.usrlst $ '|" + CurrentUser.ToUpper() + "|'";
                }
                else
                {
                    whereClause = whereClause + "actrec.usrlst $ '|" + CurrentUser.ToUpper() + "|'";
                }

                if (whereClause.Length > 0)
                {
                    strTmp = strTmp + " Where " + whereClause;
                }

                if (orderBy.Length > 0)
                {
                    strTmp = strTmp + " Order By " + orderBy;
                }
            }
            else
            {
                Dictionary<string, string> TableToRelatedTable = JobRelatedHeaderRelationNeeded(queryTables);
                string tableListHeader = string.Empty;
                string joinListHeader = string.Empty;
                string joinListHeader2 = string.Empty;


                bool HeaderRelationInTableList = false;
                bool done;
                foreach (KeyValuePair<string, string> kvp in TableToRelatedTable)
                {
                    done = ModifySQLForRelationToHeader(kvp.Key.ToString(), kvp.Value.ToString(), ref queryFields, queryTables, ref whereClause, ref orderBy, ref tableListHeader, ref joinListHeader, ref joinListHeader2);

                    if (done)
                    {
                        HeaderRelationInTableList = true;
                        Array.Resize(ref TblNbr, TblNbr.Length + 1);
                        Array.Resize(ref TblNam, TblNam.Length + 1);
                    }
                }

                if (HeaderRelationInTableList)
                {
                    queryTables = tableListHeader + joinListHeader2 + joinListHeader;
                }

                if (JobRelationNeeded(queryTables))
                {
                    if (ModifiedSQLForRelationToJobNumber(ref queryFields, ref queryTables, ref whereClause, ref orderBy))
                    {
                        Array.Resize(ref TblNbr, TblNbr.Length + 1);
                        Array.Resize(ref TblNam, TblNam.Length + 1);
                        strTmp = "Select " + queryFields + " From " + queryTables;
                        if (whereClause.Length > 0)
                        {
                            strTmp = strTmp + " Where " + whereClause;
                        }
                        if (orderBy.Length > 0)
                        {
                            strTmp = strTmp + " Order By " + orderBy;
                        }
                    }
                    else
                    {
                        strTmp = existingSQL;
                    }
                }
                else
                {
                    strTmp = existingSQL;
                }

            }

            return strTmp;
        }

        private static bool JobRelationNeeded(string queryTables)
        {
            bool retVal = false;

            while (queryTables.Trim().Length > 0)
            {
                string tmpTable = MBString.Str_Nxt_Stx(ref queryTables, ",");

                if (TablesRelatedToJob.Contains(tmpTable.ToLower()))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        private static Dictionary<string, string> JobRelatedHeaderRelationNeeded(string queryTables)
        {
            Dictionary<string, string> retVal = new Dictionary<string, string>();
            string existingQueryTables = queryTables.ToLower();

            while (queryTables.Trim().Length > 0)
            {
                string tmpTable = MBString.Str_Nxt_Stx(ref queryTables, ",");

                switch (tmpTable.ToLower())
                {
                    case "apivln":
                        if (!existingQueryTables.Contains("acpinv"))
                            retVal.Add("apivln", "acpinv");
                        break;
                    case "arivln":
                        if (!existingQueryTables.Contains("acrinv"))
                            retVal.Add("arivln", "acrinv");
                        break;
                    case "bdglin":
                        if (!existingQueryTables.Contains("budget"))
                            retVal.Add("bdglin", "budget");
                        break;
                    case "cscpln":
                        break;
                    case "hrcpln":
                        break;
                    case "uncpln":
                        break;
                    case "lgrtrn":
                        if (!existingQueryTables.Contains("jobcst"))
                            retVal["lgrtrn"] = "jobcst";
                        break;
                    case "glbvar":
                        if (!existingQueryTables.Contains("ptotkf"))
                            retVal.Add("glbvar", "ptotkf");
                        break;
                    case "lgtnln":
                        if (!existingQueryTables.Contains("lgrtrn"))
                            retVal.Add("lgtnln", "lgrtrn");
                        if (!existingQueryTables.Contains("jobcst"))
                            retVal["lgrtrn"] = "jobcst";
                        break;
                    case "prplin":
                        if (!existingQueryTables.Contains("propsl"))
                            retVal.Add("prplin", "propsl");
                        break;
                    case "rcapln":
                        if (!existingQueryTables.Contains("rccpay"))
                            retVal.Add("rcapln", "rccpay");
                        break;
                    case "rcarln":
                        if (!existingQueryTables.Contains("rccrec"))
                            retVal.Add("rcarln", "rccrec");
                        break;
                    case "rcctrn":
                        if (!existingQueryTables.Contains("rccjob"))
                            retVal.Add("rcctrn", "rccjob");
                        break;
                    case "rctnln":
                        if (!existingQueryTables.Contains("rccjob"))
                            retVal.Add("rctnln", "rccjob");
                        break;
                    case "schdte":
                        if (!existingQueryTables.Contains("schedl"))
                            retVal.Add("schdte", "schedl");
                        break;
                    case "schlin":
                        if (!existingQueryTables.Contains("schedl"))
                            retVal.Add("schlin", "schedl");
                        break;
                    case "scheqp":
                        if (!existingQueryTables.Contains("schedl"))
                            retVal.Add("scheqp", "schlin");
                        break;
                    case "schemp":
                        if (!existingQueryTables.Contains("schedl"))
                            retVal.Add("schemp", "schlin");
                        break;
                    case "schprd":
                        if (!existingQueryTables.Contains("schedl"))
                            retVal.Add("schprd", "schlin");
                        break;
                    case "schsub":
                        if (!existingQueryTables.Contains("schedl"))
                            retVal.Add("schsub", "schlin");
                        break;
                    case "srvlin":
                        if (!existingQueryTables.Contains("srvinv"))
                            retVal.Add("srvlin", "srvinv");
                        break;
                    case "srvsch":
                        if (!existingQueryTables.Contains("srvinv"))
                            retVal.Add("srvsch", "srvinv");
                        break;
                    case "tkflin":
                        if (!existingQueryTables.Contains("ptotkf"))
                            retVal.Add("tkflin", "ptotkf");
                        break;
                    case "unprln":
                        if (!existingQueryTables.Contains("untprp"))
                            retVal.Add("unprln", "untprp");
                        break;
                    case "untlin":
                        if (!existingQueryTables.Contains("untbll"))
                            retVal.Add("untlin", "untbll");
                        break;
                    default:
                        break;
                }
            }

            return retVal;
        }

        public static void GetSQLParts(string existingSQL, out string queryFields, out string queryTables, out string whereClause, out string orderBy)
        {
            queryFields = string.Empty;
            queryTables = string.Empty;
            whereClause = string.Empty;
            orderBy = string.Empty;

            string strTmp = existingSQL;
            int FldPos = strTmp.ToUpper().IndexOf("SELECT") + 1;

            if (FldPos == 1)
            {
                strTmp = strTmp.Substring(6).Trim();
                FldPos = strTmp.ToUpper().IndexOf("FROM") + 1;

                if (FldPos > 0)
                {
                    queryFields = strTmp.Substring(0, FldPos - 1).Trim();
                    strTmp = strTmp.Substring(FldPos + 3).Trim();
                    FldPos = strTmp.ToUpper().IndexOf("WHERE") + 1;

                    if (FldPos > 0)
                    {
                        queryTables = strTmp.Substring(0, FldPos - 1).Trim();
                        strTmp = strTmp.Substring(FldPos + 4).Trim();
                    }
                    else
                    {
                        FldPos = strTmp.ToUpper().IndexOf("ORDER BY") + 1;
                        if (FldPos > 0)
                        {
                            queryTables = strTmp.Substring(0, FldPos - 1).Trim();
                            strTmp = strTmp.Substring(FldPos - 1).Trim();
                        }
                        else
                        {
                            queryTables = strTmp;
                            strTmp = "";
                        }
                    }
                    FldPos = strTmp.ToUpper().IndexOf("ORDER BY") + 1;

                    if (FldPos > 0)
                    {
                        whereClause = strTmp.Substring(0, FldPos - 1).Trim();
                        orderBy = strTmp.Substring(FldPos + 7).Trim();
                    }
                    else
                    {
                        whereClause = strTmp;
                    }
                }
            }
        }

        private static bool ModifiedSQLForRelationToJobNumber(ref string queryFields, ref string sqlTbl, ref string whereClause, ref string orderBy)
        {
            /*
                For example:
                "Select * From roututline, rccjob Where rccjob.recnum = roututline.recref Order By routing + rccjob.comnts'"
                becomes
                "Select roututline.* From roututline inner join actrec on roututline.recref = actrec.recnum, rccjob 
                Where rccjob.recnum = roututline.recref And actrec.usrlst $ '|SUPERVISOR|' Order By roututline.routing + rccjob.comnts"
            */
            bool retVal = false;

            string tmpSqlPre = string.Empty;
            string tmpSqlPost = string.Empty;
            int lftTblTemp = 0;
            string tmpSqlLft = string.Empty;
            string tmpSqlTbl = String.Empty;
            int FldPos = sqlTbl.ToUpper().IndexOf("JOIN") + 1;

            //no JOIN statement

            if (FldPos == 0)
            {
                string qTbl = sqlTbl.Trim();
                string relatedField = GetFieldRelatedToJob(qTbl);

                if (relatedField.Length > 0)
                {
                    string tableDotField = qTbl + "." + relatedField;
                    sqlTbl = sqlTbl + ",actrec," + qTbl;
                    retVal = true;
                    string joinStatement = CreateJoinForJob(tableDotField);
                    sqlTbl = sqlTbl + joinStatement;

                    if (whereClause.Length > 0)
                    {
                        whereClause = FixWhereClause(whereClause.Trim(), qTbl);
                        whereClause = whereClause + " And ";
                    }

                    whereClause = whereClause + "actrec.usrlst $ '|" + CurrentUser.ToUpper() + "|'";

                    if (queryFields == "*")
                    {
                        string tmp1 = string.Empty;
                        string tmp2 = string.Empty;
                        queryFields = CBFunctions.Dbs_Fld_Lst(GetDataPath(), qTbl, ref tmp1, ref tmp2);
                    }

                    queryFields = FixQueryFields(queryFields, qTbl);
                    orderBy = FixOderByFields(orderBy, qTbl);
                }
            }
            else if (FldPos > 0)
            {
                if (MBString.Str_Ins_Cnt(sqlTbl, ",") == 1) // only two tables, and nothing related to job number, return false
                {
                    return false;
                }

                int FldTst = sqlTbl.ToLower().IndexOf("inner join") + 1;
                int TmpPos = sqlTbl.ToLower().IndexOf("left join") + 1;

                //Find SQL table
                if ((TmpPos > 0) && (FldTst > 0))
                {
                    tmpSqlPre = sqlTbl.Substring(Math.Min(TmpPos - 1, FldTst - 1));
                    tmpSqlTbl = sqlTbl.Substring(0, Math.Min(TmpPos - 1, FldTst - 1)).Trim();

                }
                else if (TmpPos > 0)
                {
                    tmpSqlPre = sqlTbl.Substring(TmpPos - 1);
                    tmpSqlTbl = sqlTbl.Substring(0, TmpPos - 1).Trim();
                }
                else
                {
                    tmpSqlPre = sqlTbl.Substring(FldTst - 1);
                    tmpSqlTbl = sqlTbl.Substring(0, FldTst - 1);
                }

                string sqlField = tmpSqlTbl;
                while (sqlField.Length > 0)
                {
                    string tableTemp = MBString.Str_Nxt_Stx(ref sqlField, ",");
                    if (tableTemp.Length > 0)
                    {
                        lftTblTemp++;

                        if (lftTblTemp == 1)
                        {
                            tmpSqlLft = tableTemp;
                            if (sqlField.IndexOf(tmpSqlLft) > -1)
                            {
                                //remove it from sqlTbl because it's going to be placed back to the new sqlTbl later on
                                sqlField = sqlField.Substring(0, sqlField.IndexOf(tmpSqlLft));
                            }
                            else
                            {
                                if (!sqlField.TrimEnd().EndsWith(","))
                                    sqlField = sqlField + ",";
                            }

                            tmpSqlTbl = sqlField;
                        }

                        string relatedField = GetFieldRelatedToJob(tableTemp);
                        if (relatedField.Length > 0)
                        {
                            if (tmpSqlTbl.Contains("actrec") == false)
                            {
                                tmpSqlTbl = tmpSqlTbl + "actrec,";
                                retVal = true;

                                string tableDotField = tableTemp + "." + relatedField;
                                string joinStatement = CreateJoinForJob(tableDotField);
                                tmpSqlPost = tmpSqlPost + "," + tableTemp + joinStatement;

                                if (whereClause.Contains("actrec.usrlst") == false)
                                {
                                    if (whereClause.Length > 0)
                                        whereClause = whereClause + " And ";

                                    whereClause = whereClause + "actrec.usrlst $ '|" + CurrentUser.ToUpper() + "|'";
                                }
                            }
                        }
                    }
                }

                sqlTbl = tmpSqlLft + "," + tmpSqlTbl + tmpSqlLft + " " + tmpSqlPre + tmpSqlPost;

            }

            return retVal;
        }

        private static bool ModifySQLForRelationToHeader(string existingTable, string addedTable, ref string queryFields, string sqlTbl, ref string whereClause, ref string orderBy, ref string tableList, ref string joinList, ref string primaryTable)
        {
            bool retVal = false;

            string tmpSqlPre = string.Empty;
            string tmpSqlPost = string.Empty;
            string lftTblTemp = string.Empty;
            string tmpSqlTbl = string.Empty;

            primaryTable = string.Empty;

            if (sqlTbl.Contains(addedTable) == false)
            {
                retVal = true;
                int FldPos = sqlTbl.ToUpper().IndexOf("JOIN") + 1;
                if (FldPos == 0 && joinList.Length == 0)//overwrite last processed relation's join list & table list
                {
                    primaryTable = existingTable;
                    tableList = primaryTable + "," + addedTable + ",";

                    string relatedHeaderField = string.Empty;
                    if (primaryTable.ToLower() == "lgrtrn")
                        relatedHeaderField = "lgrrec";
                    else
                        relatedHeaderField = "recnum";

                    string tableDotField = primaryTable + "." + relatedHeaderField;
                    bool needsLeftJoin = NeedsLeftJoin(tableDotField);

                    joinList = CreateJoinForHeader(tableDotField, addedTable, relatedHeaderField, needsLeftJoin);
                    if (whereClause.Length > 0)
                        whereClause = FixWhereClause(whereClause.Trim(), primaryTable);

                    if (queryFields == "*")
                    {
                        string tmp1 = string.Empty;
                        string tmp2 = string.Empty;
                        queryFields = CBFunctions.Dbs_Fld_Lst(GetDataPath(), primaryTable, ref tmp1, ref tmp2);
                    }

                    queryFields = FixQueryFields(queryFields, primaryTable);
                    orderBy = FixOderByFields(orderBy, primaryTable);
                }
                else
                {
                    if (MBString.Str_Ins_Cnt(sqlTbl, ",") == 1) // just two tables, and no primary table, return false
                    {
                        return false;
                    }

                    string sqlField = tmpSqlTbl;

                    if (joinList.Length == 0 && tableList.Length == 0)
                    {
                        int FldTst = sqlTbl.ToLower().IndexOf("inner join") + 1;
                        int TmpPos = sqlTbl.ToLower().IndexOf("left join") + 1;

                        //Find SQL tables
                        if ((TmpPos > 0) && (FldTst > 0))
                        {
                            tmpSqlPre = sqlTbl.Substring(Math.Min(TmpPos - 1, FldTst - 1));
                            tmpSqlTbl = sqlTbl.Substring(0, Math.Min(TmpPos - 1, FldTst - 1)).Trim();
                        }
                        else if (TmpPos > 0)
                        {
                            tmpSqlPre = sqlTbl.Substring(TmpPos - 1);
                            tmpSqlTbl = sqlTbl.Substring(0, TmpPos - 1).Trim();
                        }
                        else
                        {
                            tmpSqlPre = sqlTbl.Substring(FldTst - 1);
                            tmpSqlTbl = sqlTbl.Substring(0, FldTst - 1);
                        }


                        joinList = " " + tmpSqlPre;
                        sqlField = tmpSqlTbl;
                    }
                    else
                    {
                        joinList = " " + joinList;
                        sqlField = tableList;
                        tmpSqlTbl = tableList;
                    }


                    int FldLst = 0;
                    while (sqlField.Length > 0)
                    {
                        string tableTemp = MBString.Str_Nxt_Stx(ref sqlField, ",");
                        if (tableTemp.Length > 0)
                        {
                            FldLst++;

                            if (FldLst == 1)
                            {
                                primaryTable = tableTemp;
                                if (sqlField.IndexOf(primaryTable) > -1)
                                {
                                    sqlField = sqlField.Substring(0, sqlField.IndexOf(primaryTable));
                                }
                                else
                                {
                                    if (!sqlField.TrimEnd().EndsWith(","))
                                        sqlField += ",";
                                }

                                lftTblTemp = sqlField;
                            }

                            if (tableTemp.ToLower() == existingTable.ToLower() && lftTblTemp.Contains(addedTable) == false)
                            {
                                lftTblTemp = lftTblTemp + addedTable + ",";

                                string relatedHeaderField = string.Empty;
                                if (tableTemp.ToLower() == "lgrtrn")
                                    relatedHeaderField = "lgrrec";
                                else
                                    relatedHeaderField = "recnum";

                                string tableDotField = existingTable + "." + relatedHeaderField;
                                string joinStatement = CreateJoinForHeader(tableDotField, addedTable, relatedHeaderField, false);
                                tmpSqlPost = tmpSqlPost + "," + tableTemp + joinStatement;
                            }
                        }
                    }

                    joinList = joinList + tmpSqlPost;
                    tableList = primaryTable + "," + lftTblTemp;
                }
            }

            return retVal;
        }

        private static bool NeedsLeftJoin(string tableDotField)
        {
            FldPrp fieldProp = new FldPrp();
            Dbs_Get_Prp(ref tableDotField, ref fieldProp);
            return (fieldProp.ScnRel == 0);
        }

        private static string FixWhereClause(string whereClause, string primaryTable)
        {
            string[] whereStrTemp = whereClause.Split(' ');

            for (int i = 0; i <= whereStrTemp.GetUpperBound(0); i++)
            {
                if (whereStrTemp[i].Length == 6 && CBFunctions.Dbs_Vld_Fld(primaryTable + "." + whereStrTemp[i]) == -1)
                {
                    whereStrTemp[i] = primaryTable + "." + whereStrTemp[i];
                }
            }

            whereClause = string.Empty;
            string pclFlg = string.Empty;

            for (int i = 0; i <= whereStrTemp.GetUpperBound(0); i++)
            {
                whereClause = whereClause + pclFlg + whereStrTemp[i];
                pclFlg = " ";
            }

            return whereClause;
        }

        private static string FixQueryFields(string queryFields, string primaryTable)
        {
            string strTmp = queryFields;
            string fieldsTemp = string.Empty;
            string fieldAdd = string.Empty;

            while (strTmp.Length > 0)
            {
                string fieldWrd = MBString.Str_Nxt_Stx(ref strTmp, ",");
                if (fieldWrd.Trim().Length == 6)
                {
                    fieldsTemp = fieldsTemp + fieldAdd + primaryTable + "." + fieldWrd;
                    fieldAdd = ",";
                }
            }

            if (fieldsTemp.Length > 0)
            {
                queryFields = fieldsTemp;
            }

            return queryFields;
        }

        private static string FixOderByFields(string orderBy, string primaryTable)
        {
            string strTmp = orderBy;
            string orderTemp = string.Empty;
            string fieldAdd = string.Empty;

            while (strTmp.Length > 0)
            {
                string orderWrd = MBString.Str_Nxt_Stx(ref strTmp, ",");
                if (orderWrd.Trim().Length == 6)
                {
                    orderTemp = orderTemp + fieldAdd + primaryTable + "." + orderWrd;
                    fieldAdd = ",";
                }
            }

            if (orderTemp.Length > 0)
            {
                orderBy = orderTemp;
            }

            return orderBy;
        }




        public static string GetFieldRelatedToJob(string tableName)
        {

            string fieldName = string.Empty;

            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;

            String FldStr = String.Empty;
            string SqlQry = String.Empty;

            FldStr = "fldnme";
            SqlQry = "Select " + FldStr + " From fldlib Where tblnam = '" + tableName.ToLower() + " ' And RelFld = 'actrec.recnum '";
            int QryDev = 0;
            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

            if (RtnErr != 0)
            {
                fieldName = QryDta[1];
                RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
            }
            return fieldName;
        }

        public static void PopulateTablesRelatedToJobList()
        {
            TablesRelatedToJob.Clear();

            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;

            String FldStr = String.Empty;
            string SqlQry = String.Empty;

            FldStr = "tblnam";
            SqlQry = "Select " + FldStr + " From fldlib Where RelFld = 'actrec.recnum ' And UCase$(tblnam) <> 'MSCFLD '";

            int QryDev = 0;
            bool openCommand = true;

            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx, openCommand);

            while (RtnErr != 0)
            {
                TablesRelatedToJob.Add(QryDta[1].ToLower());
                RtnErr = CBFunctions.Dbs_Nxt_Qry(0, QryDta, FldStr, TotNum, ErrFld, ErrMsg);
            }

            RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
        }

        public static void PopulateUserJobList()
        {
            UserJobList.Clear();

            int[] ErrFld = new int[2];
            string[] ErrMsg = new string[2];
            string[] QryDta = new string[2];

            int TotNum = 0;
            int Erribx = 0;
            int RtnErr = 0;
            int RtnVal = 0;

            String FldStr = String.Empty;
            string SqlQry = String.Empty;

            FldStr = "recnum";
            SqlQry = "Select " + FldStr + " From actrec Where actrec.usrlst $ '|" + CurrentUser.ToUpper() + "|'";
            int QryDev = 0;
            RtnErr = CBFunctions.Dbs_Opn_Qry(QryDev, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx);

            while (RtnErr != 0)
            {
                UserJobList.Add(MBString.Str_Num_Val(QryDta[1]));
                RtnErr = CBFunctions.Dbs_Nxt_Qry(0, QryDta, FldStr, TotNum, ErrFld, ErrMsg);
            }

            RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);

        }

        public static void AddJobToSecurityList(decimal job)
        {
            UserJobList.Add(job);
        }

        public static string CreateJoinForJob(string tableDotField)
        {
            string join = string.Empty;
            join = " inner join actrec on " + tableDotField.ToLower() + " = actrec.recnum";
            return join;
        }

        public static string CreateJoinForHeader(string tableDotField, string addedTable, string relatedField, bool needLeftJoin)
        {
            string join = String.Empty;
            string joinType = string.Empty;

            if (needLeftJoin)
            {
                joinType = " left join ";
            }
            else
            {
                joinType = " inner join ";
            }


            join = joinType + addedTable + " on " + tableDotField.ToLower() + " = " + addedTable + "." + relatedField;
            return join;
        }

#if CODEBASE // needs the CodeBase file engine (mbCodeBase.Data4), which is not in this build
        public static bool HasAccessToJobRelatedField(mbCodeBase.Data4 fleNbr, string jobRelatedFieldToFilter)
        {
            bool access = false;

            if (UserSubjectToJobSecurity)
            {
                if (jobRelatedFieldToFilter.Length > 0)
                {
                    decimal jobRelatedValue = MBString.Str_Num_Val(CBFunctions.Dbs_Fld_Val(0, fleNbr, jobRelatedFieldToFilter, 0));
                    if (UserJobList.Contains(jobRelatedValue)) access = true;
                }
                else
                {
                    access = true;
                }
            }
            else
            {
                access = true;
            }

            return access;
        }
#endif

        public static bool HasAccessToJobRecord(decimal jobRecord)
        {
            bool access = false;

            if (UserSubjectToJobSecurity && jobRecord > new decimal(0))
            {
                if (UserJobList.Contains(jobRecord)) access = true;
            }
            else
            {
                access = true;
            }

            return access;
        }


        public static bool NoJobSecurityAccessToCostRecordsForTransaction(decimal ledgerReference, bool blockOnNoJobCost)
        {
            bool RtnVal = false;

            if (UserSubjectToJobSecurity)
            {
                int[] ErrFld = new int[2];
                string[] ErrMsg = new string[2];
                string[] QryDta = new string[2];

                int TotNum = 0;
                int Erribx = 0;
                int RtnErr = 0;

                string FldStr = string.Empty;
                string SqlQry = String.Empty;

                FldStr = "jobnum";

                SqlQry = "Select " + FldStr + " from jobcst Where lgrrec = " + ledgerReference;
                bool openCommand = true;

                RtnErr = CBFunctions.Dbs_Opn_Qry(0, GetDataPath(), SqlQry, QryDta, ref FldStr, ref TotNum, ref ErrFld, ref ErrMsg, ref Erribx, openCommand);

                if (RtnErr == 0 && blockOnNoJobCost == true)
                {
                    return true;//No access if no job cost record and we want to block transaction
                }

                while (RtnErr != 0)
                {
                    decimal jobFromCost = MBString.Str_Num_Val(QryDta[1]);
                    if (false == HasAccessToJobRecord(jobFromCost))
                    {
                        RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
                        return true;
                    }

                    RtnErr = CBFunctions.Dbs_Nxt_Qry(0, QryDta, FldStr, TotNum, ErrFld, ErrMsg);
                }

                RtnErr = CBFunctions.Dbs_Cls_Qry(ref TotNum, ErrMsg);
            }

            return RtnVal;
        }

        public static void SetFieldLibProps(string tableDotField, FldPrp fieldProp)
        {
            int fld = FldLbl.IndexOf(tableDotField) / 13 + 1;
            FldLib[fld] = fieldProp;
        }

        public static bool IsPeriodTableDotField(string dataField)
        {
            return (dataField.ToLower().Contains(".actprd") || dataField.ToLower().Contains(".actper") || dataField.ToLower().Contains(".rptprd"));
        }

        public static void SetCompanyCanadaDateFormat(String dataPath)
        {
            if (FieldExists(GetDataPath(), "cmpany", "usdate"))
            {
                // Holds the CheckState of the Use Alternate Date Format menu; any checked state
                // means US dates.

                if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GetDataPath(), "cmpany", "usdate", "", "")) > new decimal(0))
                {
                    MBDate.SetDateFormat("US");
                }
                else
                {
                    MBDate.SetDateFormat("CA");
                }
            }
        }

        public static bool CanadaTaxCodeHasQSTPaidAccount(String dataPath, int taxCode)
        {
            return (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(dataPath, "ca_tax", "qtpdac", taxCode.ToString(), "recnum")) > new decimal(0));
        }
        #endregion


    }
}
