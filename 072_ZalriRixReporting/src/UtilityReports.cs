using System;
using System.Text;
using System.Windows.Forms;

using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DB;

namespace ZalriRix.Reporting
{
	/// 
	/// <summary>
	/// Contains method RptX for each X report available to launch from within S-500.
	/// 
	/// </summary>
	public class UtilityReports
	{
		#region Rpt13070021
		/// 
		/// <summary>
		/// Prints the field library
		/// </summary>
		/// <param name="RptLns"></param>
		/// 
		public static void Rpt13070021(string[] RptLns)
		{
			// Fld is the value array handed to Rpt_Usg_Str; slots 1 to 8 are filled per printed
			// line and slot 0 is unused, matching the 1-based indexing of RptLns and the row
			// arrays.
			string[] Fld = new string[11];	
			string Rpt_Hdr_Def = string.Empty;
			string Rpt_Hdr_Lcl = string.Empty;
			int Rpt_Lns_Trt = 0;
			string Rpt_Coms = string.Empty;
			// Rpt_Cnt_Pag stays 0 and is only passed as the second argument of Dbs_Qry_Fil.
			int Rpt_Cnt_Pag = 0;
			string Rpt_Ext = string.Empty;
			string Rpt_Fld_Lst = string.Empty;
			string Dbs_Out_Fle = string.Empty;
			int StructureType = 0;
			int Dbs_Fld_Cnt = 0;
			int Dbs_Cur_Row = 0;
			int Dbs_Get_Rcd = 0;
			string Str_Par1 = string.Empty;
			string Str_Par2 = string.Empty;
			int RecLoc = 0;

			try
			{
				//
				// Move default header to local header variable
				//
				//   Note:	This turns the header into a local version that can
				//			be modified to print header codes
				//
				Rpt_Hdr_Def = ZalriRix.ReportManager.GlobalValues.RptHdr;
				Rpt_Hdr_Lcl = ZalriRix.ReportManager.GlobalValues.RptHdr;
				// The loop ends only once the ref calls have emptied the scratch copy. On each
				// pass the piece that Str_Nxt_Str(3, ..., tab) returns is converted by Str_Num_Val
				// and added to Rpt_Lns_Trt, and Str_Nxt_Str(2, ..., CrtLnf) moves past the line
				// break. Rpt_Hdr_Def keeps the whole header for the print calls.
				while (Rpt_Hdr_Lcl.Length > 0)
				{
					Rpt_Lns_Trt = (int)(Rpt_Lns_Trt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rpt_Hdr_Lcl, "\t")));
					MBString.Str_Nxt_Str(2, ref Rpt_Hdr_Lcl, ZalriRix.ReportManager.GlobalValues.CrtLnf);
				}
				//
				// Report Fields
				//
				Str_Par1 = "fldlib.tblnam,fldlib.tbldsc,fldlib.fldnum,fldlib.fldnme,";
				Str_Par2 = "fldlib.flddsc,fldlib.fldtyp,fldlib.fldlen,fldlib.flddec,";
				// Twelve columns in this order, so after a read Dbs_Fld_Dat[1] is tblnam, [3]
				// fldnum, [4] fldnme, [5] flddsc, [6] fldtyp, [7] fldlen, [8] flddec, [9] defalt,
				// [10] relfld, [11] usrdsc and [12] candsc. Ordering by tblnam keeps each table's
				// fields next to each other, which the grouping loop below depends on.
				Rpt_Fld_Lst = Str_Par1 + Str_Par2 + "fldlib.defalt,fldlib.relfld," +
					"fldlib.usrdsc,fldlib.candsc";

				//
				// Modify For User Defined Database Dictionary
				//
				ZalriRix.ReportManager.GlobalValues.RptSql = "Select " +
					Rpt_Fld_Lst + " from fldlib Order By fldlib.tblnam";
				//
				// Create Output File With Database Utility Query
				//
				string dbname = "fldlib";
				// Runs the SQL stored in GlobalValues.RptSql and writes the rows to a results file
				// whose path comes back in Dbs_Out_Fle. A return of 0 is treated below as an empty
				// result. The field list is passed by ref, so it is counted after this call.
				StructureType = CBFunctions.Dbs_Qry_Fil(
					"T", Rpt_Cnt_Pag, DataFunctions.GetDataPath(), ref dbname,
					ref ZalriRix.ReportManager.GlobalValues.RptSql, ref Rpt_Fld_Lst,
					ref Dbs_Out_Fle);
				//
				// Determine Fields Returned
				//
				Dbs_Fld_Cnt = MBString.Str_Ins_Cnt(Rpt_Fld_Lst, ",") + 1;

				// The field count is commas plus one: 11 commas give 12 fields, and the array gets
				// 13 slots so fields sit at 1 to 12 with index 0 unused.
				string[] Dbs_Fld_Dat = new string[Dbs_Fld_Cnt + 1];
				//
				// Open Results File
				//
				if (StructureType == 0)
				{
					// On an empty result the results file is deleted and the stop light is set
					// before NoRecordsFoundException is thrown; the matching catch below rethrows
					// it as it is.
					MBFile.Fil_Kil_Fle(Dbs_Out_Fle);
					PrintingStopLight.IsRed = true;
					throw new ZalriRix.ReportManager.NoRecordsFoundException();
				}
				// Dbs_Fst_Fil fills Dbs_Fld_Dat with the first row and sets Dbs_Cur_Row, which
				// each Dbs_Nxt_Fil call then takes; a return of 0 skips the table loop.
				Dbs_Get_Rcd = DataFunctions.Dbs_Fst_Fil(
					Dbs_Out_Fle, out Dbs_Cur_Row, Dbs_Fld_Dat);
				// Each pass prints one table: a heading, then every consecutive row with the same
				// tblnam, then two closing lines. When control comes back here, the inner loop has
				// already read the next table's first row into Dbs_Fld_Dat.
				while (Dbs_Get_Rcd != 0)
				{
					// DoEvents lets the form handle input such as a stop request; returning here
					// leaves the report without Rpt_End_Rpt.
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					//
					// Print Report Data
					//
					ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2,3", 
						RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, 
						ref Rpt_Hdr_Def, ref Rpt_Lns_Trt);
					// Table name and description fill slots 1 and 2 for the heading RptLns[1];
					// RptLns[2] follows with an empty field list.
					Fld[1] = Dbs_Fld_Dat[1];
					Fld[2] = Dbs_Fld_Dat[2];

					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
						"fldlib*tblnme,fldlib*tbldsc", RptLns[1], Fld, 
						ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);

					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", 
						RptLns[2], Fld, ref Rpt_Hdr_Def, 
						ref Rpt_Lns_Trt, 
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);
					// dblTemp holds this table's name for the whole inner loop while dblLast is
					// refreshed after each read, so the loop stops at the first row of another
					// table. Example: rows AAA, AAA, BBB print two field lines under AAA, then the
					// outer loop starts BBB with its row already loaded.
					string dblTemp = Dbs_Fld_Dat[1];
					string dblLast = dblTemp;
					while (dblTemp == dblLast)
					{
						// A blank field number prints as 0.
						if (Dbs_Fld_Dat[3] == "")
						{
							Fld[1] = "0";
						}
						else
						{
							Fld[1] = Dbs_Fld_Dat[3];
						}
						Fld[2] = Dbs_Fld_Dat[4];
						// The description shown is chosen from flddsc, usrdsc and candsc by
						// GetUserDefOrLocalizedDataIfExists.
						Fld[3] = ZalriRix.ReportManager.ReportUtilities.GetUserDefOrLocalizedDataIfExists(Dbs_Fld_Dat[5], Dbs_Fld_Dat[11], Dbs_Fld_Dat[12]);
						// The code is upper-cased and given a trailing space, so c and C both
						// match "C ". A code not listed here leaves Fld[4] as it was from the
						// previous row.
						switch (Dbs_Fld_Dat[6].ToUpper() + " ")
						{
							case "C ":
								Fld[4] = "Character";
								break;
							case "N ":
								Fld[4] = "Numeric";
								break;
							case "D ":
								Fld[4] = "Date";
								break;
							case "M ":
								Fld[4] = "Memo";
								break;
							case "P ":
								Fld[4] = "Phone";
								break;
							case "Y ":
								Fld[4] = "Yes/No";
								break;
							case "F ":
								Fld[4] = "File Path";
								break;
							case "R ":
								Fld[4] = "AR Terms";
								break;
							case "S ":
								Fld[4] = "State";
								break;
							case "T ":
								Fld[4] = "Time";
								break;
							case "O ":
								Fld[4] = "Grid Arrow";
								break;
							case "G ":
								Fld[4] = "Social Secur.#";
								break;
							case "Z ":
								Fld[4] = "Zip Code";
								break;
							case "A ":
								Fld[4] = "Drct Depos Acct#";
								break;
							case "B ":
								Fld[4] = "Drct Depos R/T#";
								break;
						}
						// With decimals, the printed length is fldlen less the decimal digits and
						// one more position: fldlen 10 with flddec 2 gives 10 - (2 + 1) = 7. Memo
						// fields print no length; all other fields print fldlen as read.
						if (MBString.Str_Num_Val(Dbs_Fld_Dat[8]) > 0)
						{
							RecLoc = (int)(MBString.Str_Num_Val(Dbs_Fld_Dat[7]) - (MBString.Str_Num_Val(Dbs_Fld_Dat[8]) + 1));
							Fld[5] = RecLoc.ToString().Trim();
						}
						else if (Dbs_Fld_Dat[6].ToUpper() == "M")
						{
							Fld[5] = "";
						}
						else
						{
							Fld[5] = Dbs_Fld_Dat[7];
						}
						// Decimals, default and related field fill slots 6 to 8, matching the
						// eight-name label list passed for RptLns[3].
						Fld[6] = Dbs_Fld_Dat[8];
						Fld[7] = Dbs_Fld_Dat[9];
						Fld[8] = Dbs_Fld_Dat[10];

						Str_Par1 = "*num,fldlib*fldnme,fldlib*flddsc,fldlib*fldtyp,";
						Str_Par2 = "fldlib*fldlen,fldlib*flddec,fldlib*defalt,fldlib*reltbl";
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(Str_Par1 + Str_Par2, 
							RptLns[3], Fld, ref Rpt_Hdr_Def, 
							ref Rpt_Lns_Trt, 
							ref ZalriRix.ReportManager.GlobalValues.RptHdr);
						// A new array of the same length replaces the row buffer before
						// Dbs_Nxt_Fil fills it, so no field of the row just printed can carry over
						// into the next one.
						Dbs_Fld_Dat = new string[Dbs_Fld_Dat.GetUpperBound(0) + 1];
						Dbs_Get_Rcd = DataFunctions.Dbs_Nxt_Fil(
							Dbs_Out_Fle, Dbs_Cur_Row, ref Dbs_Fld_Dat);
						// A result of -1 means another row was read, and its table name decides
						// whether the inner loop goes on. Any other result sets dblLast to "-1",
						// which ends the inner loop; if that result is 0, the outer loop ends too.
						if (Dbs_Get_Rcd == -1)
						{
							dblLast = Dbs_Fld_Dat[1];
						}
						else
						{
							dblLast = "-1";
						}
					}
					// RptLns[4] and RptLns[5] close each table's block.
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[4], Fld,
						ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[5], Fld, 
					   ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
					   ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				}
				//
				// End report
				//
				ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref Rpt_Hdr_Def);
			}
			catch (CustomErrorException ex)
			{
				// Exceptions already of the two report types pass through unchanged; any other
				// exception is wrapped in CustomErrorException with its message appended.
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt07050021. " + ex.Message);
			}


		}//end Rpt13070021

		#endregion

		#region Rpt13070022
		/// 
		/// <summary>
		/// Prints all tables and all fields
		/// </summary>
		/// 
		/// <param name="RptLns"></param>
		/// 
		public static void Rpt13070022(string[] RptLns)
		{
			// Prints two sections: first the menus whose group lookup succeeds, then the field
			// library grouped by table as in Rpt13070021, limited to fields that have a flag or
			// text set.
			string[] Fld = new string[11];	
			string Rpt_Hdr_Def = String.Empty;
			string Rpt_Hdr_Lcl = String.Empty;
			int Rpt_Lns_Trt = 0;
			string Rpt_Coms = String.Empty;
			int Rpt_Cnt_Pag = 0;
			string Rpt_Ext = String.Empty;
			string Rpt_Fld_Lst = String.Empty;
			string Dbs_Out_Fle = String.Empty;
			int StructureType = 0;
			int Dbs_Fld_Cnt = 0;
			int Dbs_Cur_Row = 0;
			int Dbs_Get_Rcd = 0;
			string Str_Par1 = String.Empty;
			string Str_Par2 = String.Empty;
			int intLockNo = 0;
			int intStatus = 0;
			// These counters and arrays are the query state that Dbs_Opn_Qry sets up by ref;
			// intSecCnt comes back as the value that Dbs_Nxt_Qry and Dbs_Cls_Qry take for this
			// query.
			int[] intSecAry = new int[11];
			int intSecCnt = 0;
			string[] strParams = new string[7];
			string Dbs_Sql_Str = String.Empty;	//Database Utility Query
			string strMnuQry = String.Empty;
			string strFillVar = String.Empty;
			string[] strQryAry = new string[11];
			int intRecCnt = 0;
			string strSecChk = null;

			try
			{
				//
				// Set variables
				//
				Rpt_Hdr_Def = ZalriRix.ReportManager.GlobalValues.RptHdr;
				Rpt_Hdr_Lcl = ZalriRix.ReportManager.GlobalValues.RptHdr;
				// This is the same header pass as in Rpt13070021 and gives the starting
				// Rpt_Lns_Trt.
				while (Rpt_Hdr_Lcl.Length > 0)
				{
					Rpt_Lns_Trt = (int)(Rpt_Lns_Trt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rpt_Hdr_Lcl, "\t")));
					MBString.Str_Nxt_Str(2, ref Rpt_Hdr_Lcl, ZalriRix.ReportManager.GlobalValues.CrtLnf);
				}

				Rpt_Coms = "mnudat.menu1,mnudat.menu2,mnudat.menu3,mnudat.mnudsc,";
				Rpt_Coms = Rpt_Coms + "mnudat.mnugrp,mnudat.candsc";
				strMnuQry = "Select " + 
					Rpt_Coms + " From mnudat Order by mnudat.menu1, mnudat.menu2, mnudat.menu3";
				// Dbs_Opn_Qry runs the menu query and loads the first row into strParams at
				// indexes 1 to 6 in column order: menu1, menu2, menu3, mnudsc, mnugrp, candsc. The
				// section heading RptLns[1] prints whether or not any row came back.
				intStatus = CBFunctions.Dbs_Opn_Qry(intLockNo, DataFunctions.GetDataPath(), 
					strMnuQry, strParams, ref Dbs_Sql_Str, ref intSecCnt, ref intSecAry, ref strQryAry, ref intRecCnt);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("",
					RptLns[1], strParams, ref Rpt_Hdr_Def,
					ref Rpt_Lns_Trt,
					ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				// intTmpSt becomes -1 once any menu line prints; if it is still 0 after the loop,
				// a single None line prints instead.
				int intTmpSt = 0;
				string sTemp1, sTemp2, sTemp3;
				while (intStatus != 0)
				{
					// Each menu level is reduced to its numeric value and padded with spaces to
					// two characters, and the three pieces are joined into a six-character key for
					// the lookup below.
					sTemp1 = MBString.Str_Num_Val(strParams[1]).ToString();
					sTemp2 = MBString.Str_Num_Val(strParams[2]).ToString();
					sTemp3 = MBString.Str_Num_Val(strParams[3]).ToString();
					strSecChk = MBString.Str_Pad_Str(sTemp1, " ", 2) +
						MBString.Str_Pad_Str(sTemp2, " ", 2) +
						MBString.Str_Pad_Str(sTemp3, " ", 2);
					// The key goes to Dbs_Get_Fld for mnudat along with the mnugrp and mnuidx
					// column names; only a non-empty result prints the menu.
					strFillVar = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "mnudat", "mnugrp", strSecChk, "mnuidx");
					if (strFillVar != "")
					{
						//Found Match - Print Report
						intTmpSt = -1;
						// Trailing zero levels are dropped from the printed number: 3,10,5 prints
						// as 3-10-5, 3,10,0 as 3-10, and 3,0,0 as 3. The levels are tested with
						// Str_Num_Val but printed as trimmed text.
						if (MBString.Str_Num_Val(strParams[3]) > 0)
							Fld[1] = strParams[1].Trim() + "-" + strParams[2].Trim() + "-" + strParams[3].Trim();
						else
						{
							if (MBString.Str_Num_Val(strParams[2]) > 0)
								Fld[1] = strParams[1].Trim() + "-" + strParams[2].Trim();
							else
								Fld[1] = strParams[1].Trim();
						}
						Fld[2] = ZalriRix.ReportManager.ReportUtilities.GetUserDefOrLocalizedDataIfExists(strParams[4], "", strParams[6]);
						Fld[3] = strParams[5];
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
							"*mnunum,*mnunme,mnudat*grpacs",
							RptLns[2], Fld, ref Rpt_Hdr_Def,
							ref Rpt_Lns_Trt,
							ref ZalriRix.ReportManager.GlobalValues.RptHdr);
					}
					// Loads the next menu row into strParams; a return of 0 ends the loop.
					intStatus = CBFunctions.Dbs_Nxt_Qry(
						intLockNo, strParams, Rpt_Coms, intSecCnt, intSecAry, strQryAry);
				}
				// The menu query is closed before the field library is queried.
				intStatus = CBFunctions.Dbs_Cls_Qry(ref intSecCnt, strQryAry);
				// Write to file if No Access Levels Were Found
				if (intTmpSt == 0)
				{
					Fld[1] = "None";
					Fld[2] = "";
					Fld[3] = "";
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
						"*mnunum,*mnunme,mnudat*grpacs",
						RptLns[2], Fld, ref Rpt_Hdr_Def,
						ref Rpt_Lns_Trt,
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				}
				// RptLns[3] ends the menu section.
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("",
					RptLns[3], strParams, ref Rpt_Hdr_Def, 
					ref Rpt_Lns_Trt, 
					ref ZalriRix.ReportManager.GlobalValues.RptHdr);

				//
				// Report Fields
				//
				Str_Par1 = "fldlib.tblnam,fldlib.tbldsc,fldlib.fldnum,fldlib.fldnme,";
				Str_Par2 = "fldlib.flddsc,fldlib.fldtyp,fldlib.usrskp,fldlib.usrreq,fldlib.";
				Rpt_Fld_Lst = Str_Par1 + Str_Par2 + "qwkmtc,fldlib.unique,fldlib.lckedt,";
				Rpt_Fld_Lst = Rpt_Fld_Lst + "fldlib.lcklst,fldlib.splchk,fldlib.grpacs,";
				// Seventeen columns, so a row holds tblnam at 1, fldnum at 3, fldnme at 4, flddsc
				// at 5, fldtyp at 6, the seven flags usrskp through splchk at 7 to 13, grpacs at
				// 14, usrdsc at 15, usrprm at 16 and candsc at 17.
				Rpt_Fld_Lst = Rpt_Fld_Lst + "fldlib.usrdsc,fldlib.usrprm,fldlib.candsc";

				//
				// Modify For User Defined Database Dictionary
				//
				ZalriRix.ReportManager.GlobalValues.RptSql = "Select " + 
					Rpt_Fld_Lst + " from fldlib Order By fldlib.tblnam";

				string dbname = "fldlib";
				// The return of Dbs_Qry_Fil is not examined here; only the result of Dbs_Fst_Fil
				// decides whether the table loop runs.
				CBFunctions.Dbs_Qry_Fil("T", intLockNo, DataFunctions.GetDataPath(), ref dbname,
					ref ZalriRix.ReportManager.GlobalValues.RptSql, ref Rpt_Fld_Lst, ref Dbs_Out_Fle);
				//
				// Determine Fields Returned
				//
				Dbs_Fld_Cnt = MBString.Str_Ins_Cnt(Rpt_Fld_Lst, ",") + 1;
				// Sixteen commas give 17 fields and an 18-slot array, with index 0 unused.
				string[] Dbs_Fld_Dat = new string[Dbs_Fld_Cnt + 1];

				//Open Results File
				Dbs_Get_Rcd = DataFunctions.Dbs_Fst_Fil(Dbs_Out_Fle, out Dbs_Cur_Row, Dbs_Fld_Dat);
				// The table grouping works as in Rpt13070021, but RptLns[4] and [5] are the table
				// heading and RptLns[10] is the close.
				while (Dbs_Get_Rcd != 0)
				{
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					
					//
					// Print Report Data
					//
					ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
						"4,5,6",  RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr_Def,
						ref Rpt_Lns_Trt);
					Fld[1] = Dbs_Fld_Dat[1];
					Fld[2] = Dbs_Fld_Dat[2];

					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
						"fldlib*tblnme,fldlib*tbldsc",
						RptLns[4], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);

					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("",
						RptLns[5], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);
					string dblTemp = Dbs_Fld_Dat[1];
					string dblLast = dblTemp;
					while (dblTemp == dblLast)
					{
						// A field prints only if one of the seven flags is positive or grpacs,
						// usrdsc or usrprm is non-empty. Rows that fail the test are still read,
						// so the grouping by table stays intact.
						if (MBString.Str_Num_Val(Dbs_Fld_Dat[7]) > 0 || 
							MBString.Str_Num_Val(Dbs_Fld_Dat[8]) > 0 || 
							MBString.Str_Num_Val(Dbs_Fld_Dat[9]) > 0 ||
							MBString.Str_Num_Val(Dbs_Fld_Dat[10]) > 0 ||
							MBString.Str_Num_Val(Dbs_Fld_Dat[11]) > 0 ||
							MBString.Str_Num_Val(Dbs_Fld_Dat[12]) > 0 ||
							MBString.Str_Num_Val(Dbs_Fld_Dat[13]) > 0 ||
							Dbs_Fld_Dat[14] !="" ||
							Dbs_Fld_Dat[15] !="" ||
							Dbs_Fld_Dat[16] !="")
						{
							if (Dbs_Fld_Dat[3] == "")
							{
								Fld[1] = "0";
							}
							else
							{
								Fld[1] = Dbs_Fld_Dat[3];
							}
							Fld[2] = Dbs_Fld_Dat[4];
                            Fld[3] = ZalriRix.ReportManager.ReportUtilities.GetUserDefOrLocalizedDataIfExists(Dbs_Fld_Dat[5], "", Dbs_Fld_Dat[14]);
							// Rpt_Wid_Orp gets the numbers of the four lines, 6 to 9, that this
							// field will print.
							ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(
								"6,7,8,9",  RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr_Def,
								ref Rpt_Lns_Trt);
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
								"*num,fldlib*fldnme,fldlib*flddsc",
								RptLns[6], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
								ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							// Each flag prints Yes when its numeric value is above zero and No
							// otherwise, filling slots 1 to 7 in the order of the label list for
							// RptLns[7]; the type name goes in slot 8.
							if (MBString.Str_Num_Val(Dbs_Fld_Dat[7]) > 0)
								Fld[1] = "Yes";
							else
								Fld[1] = "No";
							if (MBString.Str_Num_Val(Dbs_Fld_Dat[8]) > 0)
								Fld[2] = "Yes";
							else
								Fld[2] = "No";
							if (MBString.Str_Num_Val(Dbs_Fld_Dat[9]) > 0)
								Fld[3] = "Yes";
							else
								Fld[3] = "No";
							if (MBString.Str_Num_Val(Dbs_Fld_Dat[10]) > 0)
								Fld[4] = "Yes";
							else
								Fld[4] = "No";
							if (MBString.Str_Num_Val(Dbs_Fld_Dat[11]) > 0)
								Fld[5] = "Yes";
							else
								Fld[5] = "No";
							if (MBString.Str_Num_Val(Dbs_Fld_Dat[12]) > 0)
								Fld[6] = "Yes";
							else
								Fld[6] = "No";
							if (MBString.Str_Num_Val(Dbs_Fld_Dat[13]) > 0)
								Fld[7] = "Yes";
							else
								Fld[7] = "No";
							// This is the same type-code table as in Rpt13070021; a code not
							// listed leaves Fld[8] as set for the previous printed field.
							switch (Dbs_Fld_Dat[6].ToUpper() + " ")
							{
								case "C ":
									Fld[8] = "Character";
									break;
								case "N ":
									Fld[8] = "Numeric";
									break;
								case "D ":
									Fld[8] = "Date";
									break;
								case "M ":
									Fld[8] = "Memo";
									break;
								case "P ":
									Fld[8] = "Phone";
									break;
								case "Y ":
									Fld[8] = "Yes/No";
									break;
								case "F ":
									Fld[8] = "File Path";
									break;
								case "R ":
									Fld[8] = "AR Terms";
									break;
								case "S ":
									Fld[8] = "State";
									break;
								case "T ":
									Fld[8] = "Time";
									break;
								case "O ":
									Fld[8] = "Grid Arrow";
									break;
								case "G ":
									Fld[8] = "Social Secur.#";
									break;
								case "Z ":
									Fld[8] = "Zip Code";
									break;
								case "A ":
									Fld[8] = "Drct Depos Acct#";
									break;
								case "B ":
									Fld[8] = "Drct Depos R/T#";
									break;
							}
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
								"*usrskp,*usrreq,*qwkmtc,*unique,*lckedt,*lcklst,*splchk,*fldtyp",
								RptLns[7], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
								ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							// Fld is reused for each line: slot 1 is overwritten with grpacs for
							// RptLns[8], then slots 1 and 2 with usrdsc and usrprm for RptLns[9].
							Fld[1] = Dbs_Fld_Dat[14];
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
								"*grpacs",
								RptLns[8], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
								ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							Fld[1] = Dbs_Fld_Dat[15];
							Fld[2] = Dbs_Fld_Dat[16];
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(
								"*usrdsc,*usrprm",
								RptLns[9], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
								ref ZalriRix.ReportManager.GlobalValues.RptHdr);
						}
						// A fresh row buffer and the same -1 test as in Rpt13070021 decide whether
						// the next row belongs to this table.
						Dbs_Fld_Dat = new string[Dbs_Fld_Dat.GetUpperBound(0) + 1];
						Dbs_Get_Rcd = DataFunctions.Dbs_Nxt_Fil(Dbs_Out_Fle, Dbs_Cur_Row, ref Dbs_Fld_Dat);
						if (Dbs_Get_Rcd == -1)
						{
							dblLast = Dbs_Fld_Dat[1];
						}
						else
						{
							dblLast = "-1";
						}
					}
					// RptLns[10] prints twice after each table.
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("",
						RptLns[10], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("",
						RptLns[10], Fld, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
						ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				}
				ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref Rpt_Hdr_Def);
			}
			catch (CustomErrorException ex)
			{
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt07050022. " + ex.Message);
			}


		}//end Rpt13070022
        #endregion
        #region Rpt13060026
        /// <summary> Lists table names plus required security numbers or custom </summary>
        /// <param name="RptLns"></param>
        public static void Rpt13060026 (string[] RptLns)
		{
			// For each submenu mapped to a table below, lists the queries that qrylst holds for
			// that table and marks as Custom any whose omwlck is not 1. The lists are grouped
			// under headings for the top-level menus.
			int intStatus = 0;
			int intRec = 0;
			// intI is -1 while a top-level heading waits to be printed; it prints just before the
			// first listed submenu of that section and is then reset to 0.
			int intI = 0;
			string strSecNo = String.Empty;
			string strSecTbl = String.Empty;
			string strOutFile = string.Empty;		//Results File
			int intStructType = 0;	//Structure Type Returned
			int intRecCnt = 0;
			System.Text.StringBuilder Rpt_Arc = new System.Text.StringBuilder();
			Rpt_Arc.Append(String.Empty);
			int intSecLvl1 = 0;
			int intSecLvl2 = 0;
			int intSecLvl3 = 0;
			int intCurRow = 0;          //Track Number of Row in Results File
			int intGetRec = 0;          //Fill Result Array With Data In Results File
			string sSecLvl = String.Empty;
			string sMnuNum = String.Empty;
			string strFld = String.Empty;
			// strFldAry is the value array for Rpt_Usg_Str; only slots 1 and 2 are used.
			string[] strFldAry = new string[5];
			string strFile = string.Empty;
			// Variables from TPrint
			string	Rpt_Hdr_Def = String.Empty;
			string	Rpt_Hdr_Lcl = String.Empty;
			int 	Rpt_Lns_Trt = 0;
			string	Rpt_Fld_Lst = String.Empty;
			string	Rpt_Coms = String.Empty;
			int intSecCnt = 0;
			// These start null and are created fresh before each qrylst query.
			string[] strRptFlds = null;
			string[] strParams = null;
			int[] intSecAry = null;
			string[] strQryAry = null;

			try
			{
				Rpt_Hdr_Def = ZalriRix.ReportManager.GlobalValues.RptHdr;
				// Create Local Header (Modified)
				Rpt_Hdr_Lcl = ZalriRix.ReportManager.GlobalValues.RptHdr;
				// This is the same header pass as in the field library reports and gives the
				// starting Rpt_Lns_Trt.
				while (Rpt_Hdr_Lcl.Length > 0) 
				{
					Rpt_Lns_Trt = (int)(Rpt_Lns_Trt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rpt_Hdr_Lcl, "\t")));
					MBString.Str_Nxt_Str(2, ref Rpt_Hdr_Lcl, ZalriRix.ReportManager.GlobalValues.CrtLnf);
				}

				// Here we get MENU LEVEL SECURITY CUSTOMIZATION, prints Custom or not ////////
				Rpt_Coms = "mnudat.menu1,mnudat.menu2,mnudat.menu3,mnudat.mnudsc,";
				Rpt_Coms = Rpt_Coms + "mnudat.candsc";
				ZalriRix.ReportManager.GlobalValues.RptSql = "Select " + 
					Rpt_Coms + " From mnudat Order by mnudat.menu1, mnudat.menu2, mnudat.menu3";
				// The menu rows are written to a results file; strFile, passed as the database
				// name, starts empty. A return of 0 is treated as no rows.
				intStructType = CBFunctions.Dbs_Qry_Fil(
					"T", intStatus, DataFunctions.GetDataPath(), ref strFile,
					ref ZalriRix.ReportManager.GlobalValues.RptSql, ref Rpt_Coms, ref strOutFile);
				//Determine Fields Returned
				strRptFlds = new string[6];
				if (intStructType == 0)
				{
					MBFile.Fil_Kil_Fle(strOutFile);
					PrintingStopLight.IsRed = true;
					throw new ZalriRix.ReportManager.NoRecordsFoundException();
				}

				// START:  Opens file and calls all the menu security ID's. To List in a Table's
				intGetRec = DataFunctions.Dbs_Fst_Fil(strOutFile, out intCurRow, strRptFlds);
				while (intGetRec != 0)
				{
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					
					// Rpt_Arc becomes the menu label: level 1, a hyphen and level 2 always, then
					// level 3 only when positive, then a space and mnudsc. Menu 3,10,5 gives
					// "3-10-5 " plus the description, and 3,0,0 gives "3-0 " plus the description.
					intSecLvl1 = (int)MBString.Str_Num_Val(strRptFlds[1]);
					Rpt_Arc = new System.Text.StringBuilder(intSecLvl1.ToString());
					intSecLvl2 = (int)MBString.Str_Num_Val(strRptFlds[2]);
					Rpt_Arc.Append("-" + intSecLvl2);
					intSecLvl3 = (int)MBString.Str_Num_Val(strRptFlds[3]);
					if (intSecLvl3 > 0)
						Rpt_Arc.Append("-" + intSecLvl3);
					Rpt_Arc.Append(" " + strRptFlds[4]);
					// A row with levels 2 and 3 both zero starts a section. Its localized name is
					// kept in sSecLvl and marked as pending, unless the name is REMOVE, in which
					// case intI keeps its earlier value.
					if ((intSecLvl2 == 0) && (intSecLvl3 == 0))
					{
						sSecLvl = ReportUtilities.GetUserDefOrLocalizedDataIfExists(
							strRptFlds[4], "", strRptFlds[5]);
						if (sSecLvl != "REMOVE")
							intI = -1;
					}

					// Only submenus, with level 2 above zero, are looked up in the table map;
					// top-level rows only set the pending heading.
					if (intSecLvl2 > 0)
					{
						sMnuNum = Rpt_Arc.ToString();
						sMnuNum = MBString.Str_Nxt_Str(1, ref sMnuNum, " ");
						// This maps a menu code (text before the first space) to the table whose
						// queries it secures. strSecTbl is cleared first, so only menus that set
						// a secondary table list one.
						strSecTbl = "";
						switch (sMnuNum)
						{
							case "1-3":
								strSecNo = "lgrtrn";
								break;
							case "1-4":
								strSecNo = "rcctrn";
								break;
							case "1-7":
								strSecNo = "lgract";
								strSecTbl = "lgrsub";
								break;
							case "3-2":
								strSecNo = "acrinv";
								break;
							case "3-5":
								strSecNo = "actrec";
								break;
							case "3-6":
								strSecNo = "reccln";
								strSecTbl = "srvcon";
								break;
							case "3-7":
								strSecNo = "aiafrm";
								break;
							case "3-8":
								strSecNo = "lonfrm";
								break;
							case "3-9":
								strSecNo = "untbll";
								break;
							case "3-10-5":
								strSecNo = "timemp";
								break;
							case "3-10-6":
								strSecNo = "timeqp";
								break;
							case "3-11":
								strSecNo = "rccrec";
								break;
							case "4-2":
								strSecNo = "acpinv";
								break;
							case "4-4":
								strSecNo = "actpay";
								break;
							case "4-6":
								strSecNo = "rccpay";
								break;
							case "5-2-1":
								strSecNo = "employ";
								break;
							case "5-2-2":
								strSecNo = "payrec";
								break;
							case "5-3-1":
								strSecNo = "payded";
								break;
							case "5-5-1":
								strSecNo = "dlypyr";
								break;
							case "6-3":
								strSecNo = "jobcst";
								break;
							case "6-4-1":
								strSecNo = "prmchg";
								break;
							case "6-6-1":
								strSecNo = "pchord";
								break;
							case "6-7-1":
								strSecNo = "subcon";
								break;
							case "6-11-1":
								strSecNo = "reqprp";
								break;
							case "6-11-2":
								strSecNo = "reqinf";
								break;
							case "6-11-3":
								strSecNo = "trnmtl";
								break;
							case "6-11-4":
								strSecNo = "submtl";
								break;
							case "6-11-5":
								strSecNo = "plnrcd";
								break;
							case "6-11-6":
								strSecNo = "fldrpt";
								break;
							case "6-11-7":
								strSecNo = "pchlst";
								break;
							case "6-11-8":
								strSecNo = "coresp";
								break;
							case "8-2":
								strSecNo = "eqpcst";
								break;
							case "8-3":
								strSecNo = "eqpmnt";
								break;
							case "8-7":
								strSecNo = "eqprvw";
								break;
							case "9-2":
								strSecNo = "tkfprt";
								break;
							case "9-3":
								strSecNo = "assemb";
								break;
							case "11-2":
								strSecNo = "srvinv";
								break;
							case "12-2":
								strSecNo = "invalc";
								break;
							default:
								// A menu not listed clears both table names, so nothing prints for
								// it.
								strSecNo = "";
								strSecTbl = "";
								break;
						}

						// With a table name, qrylst is queried for rows whose upper-cased tblnme
						// matches it; for menu 1-3 the text ends ... = 'LGRTRN ' Order by
						// qrylst.qrynme. Rpt_Coms is passed by ref and is later used as the field
						// list for RptLns[4].
						if (strSecNo.Length > 0)
						{
							Rpt_Coms = "qrylst.qrynme,qrylst.omwlck";
							strFld = "Select " + Rpt_Coms + " From qrylst Where Ucase$(qrylst.tblnme)= '";
							strFld = strFld + strSecNo.ToUpper() + " ' Order by qrylst.qrynme";
							strParams = new string[3];
							intSecAry = new int[2];
							strQryAry = new string[2];
							intRec = CBFunctions.Dbs_Opn_Qry(intStatus, DataFunctions.GetDataPath(), strFld, strParams, ref Rpt_Coms, ref intRecCnt, ref intSecAry, ref strQryAry, ref intSecCnt);
							// Nothing prints for a submenu whose table has no query rows.
							if (intRec != 0)
							{
								// The pending heading prints only before the first submenu of its
								// section that has queries, so sections with none are left out.
								if (intI == -1)
								{
									ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, 
										ZalriRix.ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr_Def, 
										ref Rpt_Lns_Trt);
									strFldAry[1] = sSecLvl;
									ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("queryl*secnme",
										RptLns[1], strFldAry, 
										ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, 
										ref ZalriRix.ReportManager.GlobalValues.RptHdr);
									intI = 0;
								}
								// The submenu label goes on RptLns[2].
								ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, 
									ZalriRix.ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr_Def, 
									ref Rpt_Lns_Trt);
								strFldAry[1] = Rpt_Arc.ToString();
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("queryl*mnunme",
									RptLns[2], strFldAry, 
									ref Rpt_Hdr_Def, ref Rpt_Lns_Trt,
									ref ZalriRix.ReportManager.GlobalValues.RptHdr);

								while (intRec != 0)
								{
									// Rows with a blank query name are skipped. Slot 2 is cleared
									// for each row of this first list and set to Custom when
									// omwlck is not 1.
									if (strParams[1].Trim().Length != 0)
									{
										strFldAry[1] = strParams[1];
										strFldAry[2] = "";
										if (MBString.Str_Num_Val(strParams[2]) != 1)
											strFldAry[2] = "Custom";
										ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("qrylst.qrynme,qrylst*omwlck",
											RptLns[3], strFldAry, 
											ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
									}
									intRec = CBFunctions.Dbs_Nxt_Qry(intStatus, strParams, Rpt_Coms, intRecCnt, intSecAry, strQryAry);
								}
								// The first query is closed before the secondary query reuses the
								// same variables.
								intRec = CBFunctions.Dbs_Cls_Qry(ref intRecCnt, strQryAry);
								// Output The Query Line - Here we check for secondary security
								if (strSecTbl.Length > 0)
								{
									// Menus 1-7 and 3-6 also list the queries of a second table,
									// lgrsub or srvcon, under the same submenu line and in the
									// RptLns[3] layout.
									strFld = "Select " + Rpt_Coms + " From qrylst Where Ucase$(qrylst.tblnme)= '";
									strFld = strFld + strSecTbl.ToUpper() + " ' Order by qrylst.qrynme";
									strParams = new string[3];
									intSecAry = new int[2];
									strQryAry = new string[2];
									intRec = CBFunctions.Dbs_Opn_Qry(intStatus, DataFunctions.GetDataPath(), strFld, strParams, ref Rpt_Coms, ref intRecCnt, ref intSecAry, ref strQryAry, ref intSecCnt);
									while (intRec != 0)
									{
										if (strParams[1].Trim().Length != 0)
										{
											strFldAry[1] = strParams[1];
											if (MBString.Str_Num_Val(strParams[2]) != 1)
												strFldAry[2] = "Custom";
											ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("qrylst.qrynme,qrylst*omwlck",
												RptLns[3], strFldAry, 
												ref Rpt_Hdr_Def, ref Rpt_Lns_Trt,
												ref ZalriRix.ReportManager.GlobalValues.RptHdr);
										}
										intRec = CBFunctions.Dbs_Nxt_Qry(intStatus, strParams, Rpt_Coms, intRecCnt, intSecAry, strQryAry);
									}
									intRec = CBFunctions.Dbs_Cls_Qry(ref intRecCnt, strQryAry);
								}
								// RptLns[4] closes each submenu block that had queries.
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(Rpt_Coms,
									RptLns[4], strFldAry, 
									ref Rpt_Hdr_Def, ref Rpt_Lns_Trt,
									ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							}
						}
					}

					// A fresh row buffer is created before the next menu row is read.
					strRptFlds = new string[strRptFlds.GetUpperBound(0) + 1];
					intGetRec = DataFunctions.Dbs_Nxt_Fil(
						strOutFile, intCurRow, ref strRptFlds);
				}
				ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref Rpt_Hdr_Def);
			}
			catch (CustomErrorException ex)
			{
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt13060026. " + ex.Message);
			}

		}//end Rpt13060026
        #endregion
        #region Rpt13060021
        /// <summary> Lists menu names plus required security numbers or custom </summary>
        /// <param name="RptLns"></param>
        public static void Rpt13060021 (string[] RptLns)
		{
			// Under each top-level menu section, lists the report files whose names start with a
			// submenu's six-digit code, marking each one Custom or Locked.
			string strRpt = string.Empty;		// Report being referenced
			int intI = 0;
			string strQry = string.Empty;
			string strCurRpt = string.Empty;	//Current Report
			string strBuildRpt = String.Empty;
			int intArSt = 0;
			System.Text.StringBuilder Rpt_Arc = new System.Text.StringBuilder();
			Rpt_Arc.Append(String.Empty);
			int intSecLvl1 = 0;
			int intSecLvl2 = 0;
			int intSecLvl3 = 0;
			// strWinAry holds one entry per report file from index 1 on: the last 12 characters of
			// its path, the CHR165 separator, then the file's title line. Index 0 stays unused.
			string[] strWinAry = new string[1];

			// Variables from TPrint
			string	Rpt_Hdr_Def = String.Empty;
			string	Rpt_Hdr_Lcl = String.Empty;
			int 	Rpt_Lns_Trt = 0;
			string	Rpt_Fld_Lst = String.Empty;
			string	Str_Par1 = String.Empty;
			string	Str_Par2 = String.Empty;
			string	Rpt_Coms = String.Empty;
			string	Dbs_Sql_Str = String.Empty;
			string	strMnuQry = String.Empty;
			int intStatus = 0;
			int intSecCnt = 0;
			int intTbHan = 0;
			int intRow = 0;
			string[] strFldAry = new string[5];
			int intSecLoc = 0;
			string strAri = string.Empty;

			try
			{
				Rpt_Hdr_Def = ZalriRix.ReportManager.GlobalValues.RptHdr;
				// Create Local Header (Modified)
				Rpt_Hdr_Lcl = ZalriRix.ReportManager.GlobalValues.RptHdr;
				while (Rpt_Hdr_Lcl.Length > 0) 
				{
					Rpt_Lns_Trt = (int)(Rpt_Lns_Trt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rpt_Hdr_Lcl, "\t")));
					MBString.Str_Nxt_Str(2, ref Rpt_Hdr_Lcl, ZalriRix.ReportManager.GlobalValues.CrtLnf);
				}
				//
				// List Reports Executed From File
				//
				ZalriRix.ReportManager.GlobalValues.RepSel = "Reports From " +
					ZalriRix.ReportManager.GlobalValues.RptDrv.Substring(0, Math.Min(ZalriRix.ReportManager.GlobalValues.RptDrv.Length, 2)).ToUpper() +
					PathHelper.StripRoot(PathHelper.SystemReportsFolder, true);
				// Before this, RepSel is set to "Reports From " followed by the upper-cased first
				// two characters of RptDrv and the reports folder from StripRoot. Each file is
				// then opened once; its first line is the title unless it contains "[Version", in
				// which case the second line is used.
				string[] files = PathHelper.GetReportsAsArray();
                int nw = 0;
                GenReader mbrpt;
                foreach (string f in files)
                {
                    mbrpt = new GenReader(f);
                    try
                    {
						Rpt_Fld_Lst = mbrpt.ReadLine();
                        if (Rpt_Fld_Lst.IndexOf("[Version") >= 0)
                            Rpt_Fld_Lst = mbrpt.ReadLine();

                        // nw counts the files read, and the array grows by one each time, so
                        // entries stay at 1 to nw. The last 12 characters match the name form used
                        // for Rpt_IsReportLocked below: six digits, two characters and .RPF.
                        nw++;
                        Array.Resize<string>(ref strWinAry, nw + 1);
                        if (f.Length - 12 > 0)
                            strWinAry[nw] = f.Substring(Math.Min(f.Length - 12, f.Length)) + ZalriRix.ReportManager.GlobalValues.CHR165 + Rpt_Fld_Lst;
                    }
                    finally
                    {
                        ((IDisposable)mbrpt).Dispose();
                    }
                }

                // Sorts the entries in place by their first eight characters, ignoring case. When
                // an entry is smaller than the one before it, the two swap and the index steps
                // back, but not below 2; otherwise the index steps forward. Example: B, C, A
                // becomes B, A, C, then A, B, C, and the walk ends past the last entry.
                intI = 2;
				while (intI < strWinAry.GetUpperBound(0) + 1)
				{
					if (strWinAry[intI].Substring(0, 8).ToUpper().CompareTo(strWinAry[intI - 1].Substring(0, 8).ToUpper()) < 0)
					{
						MBString.Str_Swp_Str(ref strWinAry[intI], ref strWinAry[intI - 1]);
						if (intI > 2)
							intI = intI - 1;
					}
					else
						intI = intI + 1;
				}
				Rpt_Coms = "mnudat.menu1,mnudat.menu2,mnudat.menu3,mnudat.mnudsc,mnudat.candsc";
				strMnuQry = "Select " + Rpt_Coms + " From mnudat Order by mnudat.menu1, mnudat.menu2, mnudat.menu3";
				// The array size is commas plus 2: 4 commas give 6 slots, holding menu1, menu2,
				// menu3, mnudsc and candsc at 1 to 5.
				string[] strParams = new string[MBString.Str_Ins_Cnt(Rpt_Coms, ",") + 2];
				int[] intSelAry = new int[11];
				string[] strQryAry = new string[11];
				// intTbHan comes back as the value that Dbs_Nxt_Qry and Dbs_Cls_Qry take; the
				// stop-light exit below closes the query with it before returning.
				intRow = CBFunctions.Dbs_Opn_Qry(intStatus, DataFunctions.GetDataPath(), strMnuQry, strParams, ref Dbs_Sql_Str, ref intTbHan, ref intSelAry, ref strQryAry, ref intSecCnt);
				while (intRow != 0)
				{
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						intRow = CBFunctions.Dbs_Cls_Qry(ref intTbHan, strQryAry);
						return;
					}
					// Rpt_Arc starts as level 1 and level 2; level 3 and mnudsc are added after
					// the section check.
					intSecLvl1 = (int)MBString.Str_Num_Val(strParams[1]);
					Rpt_Arc = new System.Text.StringBuilder(intSecLvl1.ToString());
					intSecLvl2 = (int)MBString.Str_Num_Val(strParams[2]);
					Rpt_Arc.Append("-" + intSecLvl2);
					intSecLvl3 = (int)MBString.Str_Num_Val(strParams[3]);
					// A top-level row closes the previous section with RptLns[4] if one is open,
					// then prints its localized name as a new heading; intArSt records that a
					// section is open.
					if ((intSecLvl2 == 0) && (intSecLvl3 == 0))
					{
						if (intArSt == -1)
						{
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(strBuildRpt, RptLns[4], strFldAry, 
								ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
						}
						ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt);
						strFldAry[1] = ZalriRix.ReportManager.ReportUtilities.GetUserDefOrLocalizedDataIfExists(strParams[4], "", strParams[5]);
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("mnudat*secnme", RptLns[1], strFldAry,
							ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
						intArSt = -1;
					}
					if (intSecLvl3 > 0)
					{
						Rpt_Arc.Append("-" + intSecLvl3);
					}
					Rpt_Arc.Append(" " + strParams[4]);
					// strRpt is the six-digit code built from the three levels, each padded with 0
					// to two characters; menu 1-7 gives 010700, which matches the first case of
					// the switch below.
					strRpt = MBString.Str_Pad_Str(intSecLvl1.ToString(), "0", 2) + MBString.Str_Pad_Str(intSecLvl2.ToString(), "0", 2) + MBString.Str_Pad_Str(intSecLvl3.ToString(), "0", 2);
					// Check For a Custom Setting
					if (intSecLvl2 > 0)
					{
						// Each pass lists the files for strRpt, after which the switch may swap in
						// a related code and label; the loop repeats until a code has no case. For
						// menu 4-3, codes 040300 to 040305 are listed in turn, each under its own
						// label; for 1-7, the codes are 010700 and then 010701.
						do
						{
							strQry = "";
							strAri = "";
							for (intI = 1; intI <= strWinAry.GetUpperBound(0); intI++)
							{
								// Entries whose first six characters equal strRpt are joined with
								// tabs as the two characters at positions 6 and 7, then " - ",
								// then the title after the separator at position 12. An entry for
								// 01070021.RPF thus gives 21, " - " and its title.
								if (strWinAry[intI].Substring(0, Math.Min(strWinAry[intI].Length, 6)) == strRpt)
								{
									strQry = strQry + strAri + strWinAry[intI].Substring(6, 2) + " - " + strWinAry[intI].Substring(13).Trim();
									strAri = "\t";
								}
							}
							// A code with no matching files prints nothing, not even its label.
							if (strQry.Length > 0)
							{
								ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt);
								strFldAry[1] = Rpt_Arc.ToString();
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("mnudat*mnunme", RptLns[2], strFldAry,
									ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
								while (strQry.Length > 0)
								{
									strFldAry[1] = MBString.Str_Nxt_Str(1, ref strQry, "\t");
									strFldAry[2] = "";
									intSecLoc = intSecLoc + 1;
									// A suffix whose numeric value is below 21 is marked Custom. A
									// locked report shows Locked instead, because that test runs
									// second; it checks the file name rebuilt from the code, the
									// suffix and .RPF.
									if (MBString.Str_Num_Val(strFldAry[1].Substring(0, Math.Min(strFldAry[1].Length, 2))) < 21)
										strFldAry[2] = "Custom";
									bool isReportLocked = false;
									if (ReportUtilities.Rpt_IsReportLocked(strRpt + strFldAry[1].Substring(0, Math.Min(strFldAry[1].Length, 2)) + ".RPF", ref isReportLocked))
										strFldAry[2] = "Locked";
									ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("mnudat*rptnme,mnudat*lckrpt",
										RptLns[3], strFldAry, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
								}
							}
							strCurRpt = strRpt;
							switch (strRpt)
							{
								case "010700":
									Rpt_Arc = new System.Text.StringBuilder("1-7 Subsidiary Account");
									strRpt = "010701";
									break;
								case "040300":
									Rpt_Arc = new System.Text.StringBuilder("4-3 Set To Pay Report");
									strRpt = "040301";
									break;
								case "040301":
									// The label text depends on IsCanadaVersion.
									if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
										Rpt_Arc = new System.Text.StringBuilder("4-3 Cheque Report");
									else
										Rpt_Arc = new System.Text.StringBuilder("4-3 Check Report");
									strRpt = "040302";
									break;
								case "040302":
									Rpt_Arc = new System.Text.StringBuilder("4-3 Lien Waivers");
									strRpt = "040303";
									break;
								case "040303":
									Rpt_Arc = new System.Text.StringBuilder("4-3 Voucher");
									strRpt = "040304";
									break;
								case "040304":
									if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
										Rpt_Arc = new System.Text.StringBuilder("4-3 Cheques");
									else
										Rpt_Arc = new System.Text.StringBuilder("4-3 Checks");
									strRpt = "040305";
									break;
							}
						}
						while (strCurRpt != strRpt);
					}
					// Loads the next menu row; a return of 0 ends the loop.
					intRow = CBFunctions.Dbs_Nxt_Qry(intStatus, strParams, Rpt_Coms, intTbHan, intSelAry, strQryAry);
				}
				intRow = CBFunctions.Dbs_Cls_Qry(ref intTbHan, strQryAry);
				// strBuildRpt is never assigned, so these lines print with an empty field list.
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(strBuildRpt, RptLns[4], strFldAry,
					ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(strBuildRpt, RptLns[5], strFldAry, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(strBuildRpt, RptLns[6], strFldAry, ref Rpt_Hdr_Def, ref Rpt_Lns_Trt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
				ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref Rpt_Hdr_Def);
			}
			catch (CustomErrorException ex)
			{
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt13060021. " + ex.Message);
			}
		}//end Rpt13060021
        #endregion
    }
}
