/*
 * Writes query results to a tab-separated temporary file, passes file-cursor calls through to
 * DataFunctions, and splits one line of tab-separated text into an array. Dbs_Qry_Fil opens a
 * query, writes each row while advancing, then closes it. Grd_Lin is meant to be called
 * repeatedly, and each call consumes one line from its ref string.
 */
using System;
using System.Linq;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
namespace ZalriRix.API
{
	internal class mod_DbsQryFil
	{
		#region "Public Functions"
		
		/// <summary>
		/// Returns the number of rows written, or 0 with no file created when the query yields
		/// nothing. FldStr "*" counts all table fields, an empty FldStr is rebuilt from SqlQry and
		/// handed back, and any other FldStr has its commas counted.
		/// </summary>
		public static int Dbs_Qry_Fil(string PthNme, string TblNme, string SqlQry, ref string FldStr, ref string QryFil)
		{
			int Dbs_Qry_Fil = 0;
			int NumFlgs = 0;
			string[] strFlds = new string[(2)];
			int Qryiv1 = 0;
			string[] str = new string[11];
			int iLen = 0;
			long NumRcd = 0;
			int[] lngVar = new int[11];
			int StrtFlg = 0;
			if ( FldStr != null ) {
				switch ( FldStr ) {
					case "*":
						NumFlgs = mbAPIdbs.Dbs_Fld_Cnt(PthNme, TblNme);
						break;
					case "":
						FldStr = mbAPIdbs.Dbs_Bld_Flds(SqlQry);
						NumFlgs = MBString.Str_Ins_Cnt(FldStr, ",") + 1;
						break;
					default:
						NumFlgs = MBString.Str_Ins_Cnt(FldStr, ",") + 1;
						break;
				}
			}
			else {
				NumFlgs = MBString.Str_Ins_Cnt(FldStr, ",") + 1;
			}
			// strFlds gets one extra slot because values are read from indexes 1 to NumFlgs.
			strFlds = new string[NumFlgs + 1];
			lngVar = new int[11];
			str = new string[11];
			StrtFlg = mbAPIdbs.Dbs_Opn_Qry(1, PthNme, SqlQry, strFlds, ref FldStr, ref Qryiv1, ref lngVar, ref str, ref iLen);

			if (StrtFlg != 0)
			{
				// An empty QryFil is replaced with a new unique .TMP name, which the caller gets
				// back through the ref parameter.
				if (QryFil == "")
					QryFil = Mod_fil.CreateUniqueFileNameInTempfile(".TMP");

				using (GenWriter fp = new GenWriter(QryFil))
				{
					while (StrtFlg != 0)
					{
						NumRcd++;
						for (int i = 1; i <= strFlds.GetUpperBound(0); i++)
						{
							// Line breaks inside a value become '|' so each record stays on one
							// line; values a and b\r\nc are written as a, a tab, then b|c.
							strFlds[i] = strFlds[i].Replace("\r\n", "|");
							fp.Write(strFlds[i]);
							if (i == strFlds.GetUpperBound(0))
							{
								fp.WriteLine("");
							}
							else
							{
								fp.Write("\t");
							}
						}
						StrtFlg = mbAPIdbs.Dbs_Nxt_Qry(1, strFlds, FldStr, Qryiv1, lngVar, str);
					};
					StrtFlg = mbAPIdbs.Dbs_Cls_Qry(ref Qryiv1, str);
					Dbs_Qry_Fil = (int)NumRcd;
				}
			}
			return Dbs_Qry_Fil;
		}
		
		public static int Dbs_Fst_Fil(string FilNme, out int FilNum, string[] FilDta)
		{
			int Dbs_Fst_Fil = 0;
			Dbs_Fst_Fil = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(FilNme, out FilNum, FilDta);
			return Dbs_Fst_Fil;
		}
		
		public static int Dbs_Nxt_Fil(string FilNme, int FilNum, ref string[] FilDta)
		{
			int Dbs_Nxt_Fil = 0;
			Dbs_Nxt_Fil = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(FilNme, FilNum, ref FilDta);
			return Dbs_Nxt_Fil;
		}

		/// <summary>
		/// Takes the first line of Clp up to '\r', drops a following '\n', leaves the rest in Clp,
		/// and puts the line's tab-separated values into Lin from index 1; entries past the last
		/// value keep their old contents. Fdd becomes -1 when the line held anything and 0 for an
		/// empty line; for example, "a\tb\r\nc" gives Lin[1]=a, Lin[2]=b, Clp=c and Fdd=-1.
		/// </summary>
		public static void Grd_Lin(ref int Fdd, ref string Clp, string[] Lin)
		{
			string Str = string.Empty;
			int Cnt = 0;
			int Ind = Clp.IndexOf("\r") + 1;
			if (Ind > 0)
			{
				Str = Clp.Substring(0, Math.Min(Clp.Length, Ind - 1));
				Clp = Clp.Substring(Ind);
				if (Clp.StartsWith("\n")) Clp = Clp.Substring(1);
			}
			else
			{
				Str = Clp;
				Clp = "";
			}
			while (Str.Length > 0)
			{
				Cnt++;
				Ind = Str.IndexOf("\t") + 1;
				if (Ind > 0)
				{
					Lin[Cnt] = Str.Substring(0, Math.Min(Str.Length, Ind - 1));
					Str = Str.Substring(Ind);
				}
				else
				{
					Lin[Cnt] = Str;
					Str = "";
				}
			}
			if (Cnt == 0)
			{
				Fdd = 0;
			}
			else
			{
				Fdd = -1;
			}
		}
		#endregion

		static mod_DbsQryFil()
		{
			new mbAPIGlobal();
		}
	}
}
