using System;
using System.Text;
using System.IO;
using S100CBL = ZalriRix.BusinessLogic;
using S100DA = ZalriRix.DataAccess;
using S100PA = ZalriRix.PathUtilities;
using S100RM = ZalriRix.ReportManager;
using S100ST = ZalriRix.StringUtilities;
using S100PU = ZalriRix.PrintingUtilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using ZalriRix.FileUtilities;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// This class is home to the utility reports that were written with the internal 
	/// report generator.
	/// </summary>
	public class UtilityReports
	{
		#region Rpt13070021
		public static void Rpt13070021(string[] RptLns)
		{
			//  Variable declarations.
			string[] RptFlds = new string[11];
			string CrtLnf = string.Empty;
			string WrkStr = string.Empty;
			int RptHgl = 0;
			string WrkOrg = string.Empty;

			string StrFlds = string.Empty;
			int TotLns = 0;
			int NbrFlds = 0;
			string TblNam = string.Empty;
			string FldNam = string.Empty;
			int CtrLns = 0;
			string SqlCls = string.Empty;
			string SqlStg = string.Empty;
			int SavCls = 0;
			string WrkFld = string.Empty;

			try
			{
				using (Connection dbConnection = S100DA.DatabaseConnection.singleton.Database.CreateConnection())
				{
					///   Prepare the report header lines.
					
						///   Initialize the Report 1 (Main Reports) page header.
						CrtLnf = S100RM.GlobalValues.RptHdr;
						WrkStr = S100RM.GlobalValues.RptHdr;
						while (WrkStr.Length > 0)
						{
							// This adds up the numeric third tab-separated item of each header
							// entry into RptHgl. The paging calls below use that total through
							// their ref arguments.
							RptHgl += (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.Str_Nxt_Str(3, ref WrkStr, "\t"));
							WrkOrg = S100ST.MBString.Str_Nxt_Str(2, ref WrkStr, S100RM.GlobalValues.CrtLnf);
						}

						///   Select here the data for the report.
						StrFlds = "fldlib.tblnam,fldlib.tbldsc,fldlib.fldnum,fldlib.fldnme,fldlib.flddsc,fldlib.fldtyp,fldlib.fldlen,fldlib.flddec,fldlib.defalt,fldlib.relfld,fldlib.candsc";
						RowData udaRowData = dbConnection.ReadData
							(
							"Select " + StrFlds
							+ " from fldlib Order By fldlib.tblnam, fldlib.fldnum"
							, false
							, out StrFlds
							, false
							, false
							);

						///   Skip this runsheet if there are no records to report.
						List<string> fields = udaRowData.GetFieldData();
						TotLns = fields.Count;
						// The column count comes from the column list returned through the out
						// parameter, not from the text sent to the query.
						NbrFlds = S100ST.MBString.Str_Ins_Cnt(StrFlds, ",") + 1;
						string[] WrkFlds = new string[NbrFlds + 1];
						// The stop light is set before throwing so that the caller stops printing
						// instead of producing an empty report.
						if (TotLns == 0)
						{
							S100PU.PrintingStopLight.IsRed = true;
							throw new S100RM.NoRecordsFoundException();
						}

						int i = 0;
						string wrkFlag = string.Empty;
						while (i < fields.Count)
						{
							WrkFlds = S100ST.MBString.ConvertToStringArray(fields[i]);

							// DoEvents lets a stop request be processed during a long run.
							// Returning here skips Rpt_End_Rpt.
							Application.DoEvents();
							if (S100PU.PrintingStopLight.IsRed) { return; }

							///   Watch for the need to print headers at the top of the next page.
							S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "1,2,3", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);

							///   Print the new header and secondary header for the next table.
							RptFlds[1] = WrkFlds[1]; //tblnme
							RptFlds[2] = WrkFlds[2]; //tbldsc
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "fldlib*tblnme,fldlib*tbldsc", RptLns[1], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[2], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

							///   Select the field data.
							TblNam = WrkFlds[1];
							FldNam = TblNam;
							// The inner loop walks every row of one table, relying on the query's
							// order by table name. It ends when the next row names another table,
							// or when the rows run out.
							while (TblNam == FldNam)
							{
								if (WrkFlds[3] == "")
								{
									RptFlds[1] = "0";
								}
								else
								{
									RptFlds[1] = WrkFlds[3]; //fldnum
								}
								RptFlds[2] = WrkFlds[4]; //fldnme

								///   Print the user-defined description and default value if this is a user defined column.
								Dictionary<string, string> filterValues = new Dictionary<string, string>();
								filterValues.Add("tblnam", WrkFlds[1]);
								filterValues.Add("fldnme", WrkFlds[4]);

								string usrData = S100DA.MiddleMan.GetField(dbConnection, "usrfld", "usrdsc,defalt", filterValues);
								string wrkUsrDsc = S100ST.MBString.Str_Nxt_Stx(ref usrData, "\t");
								string wrkDefalt = S100ST.MBString.Str_Nxt_Stx(ref usrData, "\t");

								// The user-defined description from usrfld is passed in so that it
								// can replace the stored or localized description.
								RptFlds[3] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(WrkFlds[5], wrkUsrDsc, WrkFlds[11]);

								///   Print the column types based on a well-known list.
								switch (WrkFlds[6].ToUpper())
								{
									case "C": RptFlds[4] = "Character"; break; //Character
									case "N": RptFlds[4] = "Numeric"; break; //Numeric
									case "D": RptFlds[4] = "Date"; break; //Date
									case "M": RptFlds[4] = "Memo"; break; //Memo
									case "P": RptFlds[4] = "Phone"; break; //Phone
									case "Y": RptFlds[4] = "Yes/No"; break; //Logical
									case "F": RptFlds[4] = "File Path"; break; //Filename
									case "R": RptFlds[4] = "AR Terms"; break; //AR Terms
									case "S": RptFlds[4] = "State"; break; //State
									case "T": RptFlds[4] = "Time"; break; //Time
									case "O": RptFlds[4] = "Grid Arrow"; break; //Grid
									case "G": RptFlds[4] = "Social Secur.#"; break; //Social Security
									case "Z": RptFlds[4] = "Zip Code"; break; //Zip
									case "A": RptFlds[4] = "Drct Depos Acct#"; break; //Direct Deposit
									case "B": RptFlds[4] = "Drct Depos R/T#"; break; //Direct Deposit
								}

								if (S100ST.MBString.Str_Num_Val(WrkFlds[8]) > 0)
								{
									// For decimal columns the stored length includes the decimals
									// and the point, so the integer width is length - (decimals +
									// 1). For example, length 10 with 2 decimals prints 7.
									int nonDecimal = (int)(S100ST.MBString.Str_Num_Val(WrkFlds[7]) - (S100ST.MBString.Str_Num_Val(WrkFlds[8]) + 1));
									RptFlds[5] = nonDecimal.ToString().Trim(); //flen, //fdec
								}
								else if (WrkFlds[6].ToUpper() == "M") //Memo
								{
									RptFlds[5] = "";
								}
								else
								{
									RptFlds[5] = WrkFlds[7];   //flen
								}
								RptFlds[6] = WrkFlds[8]; //fdec

								///   Print the default value cell.
								if (wrkDefalt.Length > 0)
								{
									RptFlds[7] = wrkDefalt;
								}
								else
								{
									RptFlds[7] = WrkFlds[9]; //defalt
								}
								RptFlds[8] = WrkFlds[10]; //relfld

								StrFlds = "*num,fldlib*fldnme,fldlib*flddsc,fldlib*fldtyp,fldlib*fldlen,fldlib*flddec,fldlib*defalt,fldlib*reltbl";
								S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, StrFlds, RptLns[3], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

								// The array is cleared so that no values from the last column
								// remain when there is no next row.
								WrkFlds = new string[WrkFlds.GetUpperBound(0) + 1];

								i++;
								if (i < fields.Count)
								{
									WrkFlds = S100ST.MBString.ConvertToStringArray(fields[i]);
									FldNam = WrkFlds[1];

									///   Put out the UDF fields now if this is a UDF column.
									if (FldNam != TblNam)
									{
										// Get the UDF child table name.
										wrkFlag = S100DA.MiddleMan.GetUDFChildTableName(TblNam);

										if (wrkFlag.Length > 0)
										{
										SqlCls = "udfdef.tblnam,udfdef.tbldsc,udfdef.fldnum,udfdef.fldnme,udfdef.fldtyp,udfdef.fldlen,udfdef.flddec,udfdef.relfld";
										SqlStg = "Select " + SqlCls + " from udfdef Where tblnam = '" + SqlText(wrkFlag) + " ' Order By udfdef.fldnum";

										RowData wrkData = dbConnection.ReadData(SqlStg, false, out WrkStr, false, false);
										List<string> childrenFields = wrkData.GetFieldData();
										NbrFlds = S100ST.MBString.Str_Ins_Cnt(SqlCls, ",") + 1;
										string[] wrkFlds = new string[NbrFlds + 1];
										bool printChildHdr = false;

										foreach (string field in childrenFields)
										{
											wrkFlds = S100ST.MBString.ConvertToStringArray(field);

											Application.DoEvents();
											if (S100PU.PrintingStopLight.IsRed) { return; }

											// The child table header is printed only once, and
											// only if the child table has at least one field.
											if (!printChildHdr)
											{
												///   Watch for the need to print headers at the top of the next page.
												S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "1,2,3", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);

												S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
												S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

												///   Print the new header and secondary header for the next table.
												RptFlds[1] = wrkFlag; //tblnme
												RptFlds[2] = wrkFlds[2]; //tbldsc
												StrFlds = "fldlib*tblnme,fldlib*tbldsc";
												S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, StrFlds, RptLns[1], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

												printChildHdr = true;
											}

											if (wrkFlds[3] == "")
											{
												RptFlds[1] = "0";
											}
											else
											{
												RptFlds[1] = wrkFlds[3]; //fldnum
											}
											RptFlds[2] = wrkFlds[4]; //fldnme

											///   Print the user-defined description and default value if this is a user defined column.
											Dictionary<string, string> childFilter = new Dictionary<string, string>();
											childFilter.Add("tblnam", wrkFlds[1]);
											childFilter.Add("fldnme", wrkFlds[4]);
											string childUsrData = S100DA.MiddleMan.GetField(dbConnection, "usrfld", "usrdsc,defalt", childFilter);
											string childUsrDsc = S100ST.MBString.Str_Nxt_Stx(ref childUsrData, "\t");
											string childDefalt = S100ST.MBString.Str_Nxt_Stx(ref childUsrData, "\t");
											// Child fields show only the usrfld description. They
											// have no description of their own in udfdef.
											RptFlds[3] = childUsrDsc;

											///   Print the column types based on a well-known list.
											switch (wrkFlds[5].ToUpper())
											{
												case "C": RptFlds[4] = "Character"; break; //Character
												case "N": RptFlds[4] = "Numeric"; break; //Numeric
												case "D": RptFlds[4] = "Date"; break; //Date
												case "P": RptFlds[4] = "Phone#"; break; //Phone
												case "S": RptFlds[4] = "State"; break; //State
												case "X": RptFlds[4] = "Checkbox"; break; //Logical
												case "Z": RptFlds[4] = "Zip Code"; break; //Zip
											}
											RptFlds[5] = wrkFlds[6]; //flen
											RptFlds[6] = wrkFlds[7]; //fdec
											///   Print the default value cell.
											RptFlds[7] = childDefalt; //defalt
											RptFlds[8] = wrkFlds[8]; //relfld
											StrFlds = "*num,fldlib*fldnme,fldlib*flddsc,fldlib*fldtyp,fldlib*fldlen,fldlib*flddec,fldlib*defalt,fldlib*reltbl";
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, StrFlds, RptLns[3], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
										}
									}
								}
								}
								else
								{
									// Any value different from TblNam ends the inner loop after
									// the last row, so the outer while then stops.
									FldNam = "-1";
								}
							}

							///   Separate the tables.
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

							///   The final print of these columns to keep the blank line at the bottom of the page.
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						}

						///   End the report and closing processes here.
						S100RM.ReportUtilities.Rpt_End_Rpt(dbConnection, ref CrtLnf);
				}
			}
			catch (S100RM.CustomErrorException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}

			catch (S100RM.NoRecordsFoundException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}

			catch (Exception ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw new S100RM.CustomErrorException("Error in Rpt07050021. " + ex.Message);
			}
		}
		#endregion
		#region Rpt13070022
		/// <summary>
		/// This report lists the security settings of the menus, the miscellaneous columns
		/// and the fields of every table.
		/// </summary>
		/// <param name="RptLns">The report lines for the report</param>
		public static void Rpt13070022(string[] RptLns)
		{
			//   Variable declarations.
			string[] RptFlds = new string[11];
			string CrtLnf = string.Empty;
			string WrkStr = string.Empty;
			int RptHgl = 0;
			string WrkOrg = string.Empty;

			string StrFlds = string.Empty;
			int TotLns = 0;
			int NbrFlds = 0;
			string TblNam = string.Empty;
			string FldNam = string.Empty;
			int CtrLns = 0;
			string SqlCls = string.Empty;
			string SqlStg = string.Empty;
			int SavCls = 0;
			string WrkFld = string.Empty;

			try
			{
				///   Begins the database connection.
				using (Connection dbConnection = S100DA.DatabaseConnection.singleton.Database.CreateConnection())
				{
					//   Make the report head line for page (1).
					
						///   Initialize the Report 1 (Main Reports) page header.
						CrtLnf = S100RM.GlobalValues.RptHdr;
						WrkStr = S100RM.GlobalValues.RptHdr;
						while (WrkStr.Length > 0)
						{
							RptHgl += (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.Str_Nxt_Str(3, ref WrkStr, "\t"));
							WrkOrg = S100ST.MBString.Str_Nxt_Str(2, ref WrkStr, S100RM.GlobalValues.CrtLnf);
						}

						///   Select the data with a SELECT statement that will read data from the database
						///   into the Report Section and then write it to the report.
						StrFlds = "mnudat.menu_1,mnudat.menu_2,mnudat.menu_3,mnudat.mnudsc,mnudat.candsc";
						SqlStg = "Select " + StrFlds
								+ " From mnudat Order by "
								+ "mnudat.menu_1, mnudat.menu_2, mnudat.menu_3"
								+ "";

						string[] flds = new string[6];

						RowData data = dbConnection.ReadData(SqlStg);
						List<string> fieldData = data.GetFieldData();
						bool menuGroupsFound = false;

						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[1], flds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						foreach (string field in fieldData)
						{
							flds = S100ST.MBString.ConvertToStringArray(field);

							//   Get the security groups of the primary, secondary and tertiary menu.
							List<int> userGroups = S100CBL.Security.GetSecurityGroupsForMenu(dbConnection, (int)S100ST.MBString.Str_Num_Val(flds[1]),
								(int)S100ST.MBString.Str_Num_Val(flds[2]), (int)S100ST.MBString.Str_Num_Val(flds[3]));
							if (userGroups.Count > 0)
							{
								menuGroupsFound = true;
								// Menu numbers are shown as 3-1-2, 3-1 or 3, depending on which
								// levels are non-zero.
								if (S100ST.MBString.Str_Num_Val(flds[3]) > 0)
									RptFlds[1] = flds[1].Trim() + "-" + flds[2].Trim() + "-" + flds[3].Trim();
								else if (S100ST.MBString.Str_Num_Val(flds[2]) > 0)
									RptFlds[1] = flds[1].Trim() + "-" + flds[2].Trim();
								else
									RptFlds[1] = flds[1].Trim();

								RptFlds[2] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(flds[4], "", flds[5]);

								//Loop through the named group numbers.
								foreach (int group in userGroups)
								{
									RptFlds[3] = group.ToString() + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", group.ToString(), "recnum");
									S100RM.ReportUtilities.Rpt_Usg_Str(
										dbConnection
									, "*mnunum,*mnunme,mnudat*grpacs"
									, RptLns[2]
									, RptFlds
									, ref CrtLnf
									, ref RptHgl
									, ref S100RM.GlobalValues.RptHdr
									);
									// The number and name are cleared so that only the first group
									// line of a menu carries them.
									RptFlds[1] = string.Empty;
									RptFlds[2] = string.Empty;
								}
							}
						}

						// A single "None" line is printed when no menu has any group, so the
						// section is never empty.
						if (!menuGroupsFound)
						{
							RptFlds[1] = "None";
							RptFlds[2] = "";
							RptFlds[3] = "";
							S100RM.ReportUtilities.Rpt_Usg_Str(
										dbConnection
									, "*mnunum,*mnunme,mnudat*grpacs"
									, RptLns[2]
									, RptFlds
									, ref CrtLnf
									, ref RptHgl
									, ref S100RM.GlobalValues.RptHdr
									);
						}


						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[3], flds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

						///   The final print of these columns to keep the blank line at the bottom of the page.
						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[11], flds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

						///   Print the miscellaneous columns that have group access.
						List<string> mscFields = new List<string>();
						SqlCls = "fldlib.fldnum,fldlib.fldnme,fldlib.flddsc,fldlib.candsc";
						// Only mscfld columns numbered above 320 are read. They are ordered by
						// their report menu, then by number.
						SqlStg = "Select " + SqlCls + " from fldlib Where tblnam = 'mscfld ' And fldnum > 320 Order By fldlib.rptmn1,fldlib.rptmn2,fldlib.rptmn3,fldlib.fldnum";
						List<string> mscData = dbConnection.ReadData(SqlStg, false, out SqlCls, false, false).GetFieldData();
						TotLns = mscData.Count;
						NbrFlds = S100ST.MBString.Str_Ins_Cnt(SqlCls, ",") + 1;
						string[] mscFlds = new string[NbrFlds + 1];
						bool columnGroupsFound = false;
						foreach (string field in mscData)
						{
							mscFlds = S100ST.MBString.ConvertToStringArray(field);

							Application.DoEvents();
							if (S100PU.PrintingStopLight.IsRed) { return; }

							// Miscellaneous columns numbered below 543 are always listed. Higher
							// ones are listed only when the name is 4 or 5 digits not starting
							// with 0, then any single character (the dot is unescaped), then one
							// lowercase letter.
							if (S100ST.MBString.Str_Num_Val(mscFlds[1]) < 543)
								mscFields.Add(mscFlds[2]);
							else if (Regex.IsMatch(mscFlds[2], "^[0-9]{4,5}.[a-z]$") && !mscFlds[2].StartsWith("0"))
								mscFields.Add(mscFlds[2]);

							if (mscFields.Contains(mscFlds[2]))
							{
								SqlStg = "Select _idnum from usrfld Where tblnam = 'mscfld ' And fldnme = '" + SqlText(mscFlds[2]) + " '";
								List<string> usrData = dbConnection.ReadData(SqlStg).GetFieldData();
								flds = new string[2];
								if (usrData.Count > 0)
								{
									flds = S100ST.MBString.ConvertToStringArray(usrData[0]);
									SqlStg = "Select grpnum from fldacs Where _idref = '" + SqlText(flds[1]) + " '";
									List<string> grpData = dbConnection.ReadData(SqlStg).GetFieldData();
									if (grpData.Count > 0)
									{
										//Write out the column just once.
										columnGroupsFound = true;
										RptFlds[1] = mscFlds[2];
										RptFlds[2] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(mscFlds[3], "", mscFlds[4]);
										RptFlds[3] = string.Empty;
										S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*mnunum,*mnunme,mnudat*grpacs", RptLns[2], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

										//Write out the group numbers.
										foreach (string grpRow in grpData)
										{
											int grpNum = (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.ConvertToStringArray(grpRow)[1]);
											RptFlds[1] = string.Empty;
											RptFlds[2] = string.Empty;
											RptFlds[3] = grpNum.ToString() + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", grpNum.ToString(), "recnum");
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*mnunum,*mnunme,mnudat*grpacs", RptLns[2], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
										}
									}
								}
							}
						}

						if (!columnGroupsFound)
						{
							RptFlds[1] = "None";
							RptFlds[2] = "";
							RptFlds[3] = "";
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*mnunum,*mnunme,mnudat*grpacs", RptLns[2], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						}

						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[3], flds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

						///   Print the fields of every table that have settings or group access.
						string usrCls = "usrskp,usrreq,qwkmtc,usrunq,lckedt,lcklst,splchk,usrdsc,usrprm,_idnum";
						SqlCls = "fldlib.tblnam,fldlib.tbldsc,fldlib.fldnum,fldlib.fldnme,fldlib.flddsc,fldlib.fldtyp,fldlib.candsc";
						List<string> tblData = dbConnection.ReadData("Select " + SqlCls + " from fldlib Order By fldlib.tblnam", false, out SqlCls, false, false).GetFieldData();
						TotLns = tblData.Count;
						NbrFlds = S100ST.MBString.Str_Ins_Cnt(SqlCls, ",") + 1;
						string[] WrkFlds = new string[NbrFlds + 1];
						int row = 0;
						while (row < tblData.Count)
						{
							WrkFlds = S100ST.MBString.ConvertToStringArray(tblData[row]);

							Application.DoEvents();
							if (S100PU.PrintingStopLight.IsRed) { return; }

							///   Watch for the need to print headers at the top of the next page.
							S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "4,5,6", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);

							///   Print the new header for the next table.
							RptFlds[1] = WrkFlds[1]; //tblnme
							RptFlds[2] = WrkFlds[2]; //tbldsc
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "fldlib*tblnme,fldlib*tbldsc", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

							TblNam = WrkFlds[1];
							FldNam = TblNam;
							while (TblNam == FldNam)
							{
								//   The miscellaneous columns with group access were printed above.
								bool securedColumn = TblNam.ToLower() == "mscfld" && mscFields.Contains(WrkFlds[4]);
								if (!securedColumn)
								{
									SqlStg = "Select " + usrCls + " from usrfld Where tblnam = '" + SqlText(TblNam) + " ' And fldnme = '" + SqlText(WrkFlds[4]) + " '";
									List<string> usrData = dbConnection.ReadData(SqlStg).GetFieldData();
									string[] usrFlds = new string[11];
									if (usrData.Count > 0)
									{
										usrFlds = S100ST.MBString.ConvertToStringArray(usrData[0]);
										SqlStg = "Select grpnum from fldacs Where _idref = '" + SqlText(usrFlds[10]) + " '";
										List<string> grpData = dbConnection.ReadData(SqlStg).GetFieldData();

										// A field is printed when any group has access to it, or
										// when any of the seven yes/no settings (usrFlds 1 to 7)
										// is above zero. Fields with none of these are left out.
										bool hasSettings = grpData.Count > 0;
										for (int k = 1; k <= 7 && !hasSettings; k++)
											hasSettings = S100ST.MBString.Str_Num_Val(usrFlds[k]) > 0;

										if (hasSettings)
										{
											// usrFlds follows usrCls, counted from 1: items 1 to 7
											// are the flags, 8 is usrdsc, 9 is usrprm and 10 is
											// _idnum.
											RptFlds[1] = (WrkFlds[3] == "") ? "0" : WrkFlds[3]; //fldnum
											RptFlds[2] = WrkFlds[4]; //fldnme
											RptFlds[3] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(WrkFlds[5], "", WrkFlds[7]);
											S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "6,7,8,9", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*num,fldlib*fldnme,fldlib*flddsc", RptLns[6], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

											///   Print the field settings and the column type.
											for (int k = 1; k <= 7; k++)
												RptFlds[k] = (S100ST.MBString.Str_Num_Val(usrFlds[k]) > 0) ? "Yes" : "No";

											switch (WrkFlds[6].ToUpper())
											{
												case "C": RptFlds[8] = "Character"; break; //Character
												case "N": RptFlds[8] = "Numeric"; break; //Numeric
												case "D": RptFlds[8] = "Date"; break; //Date
												case "M": RptFlds[8] = "Memo"; break; //Memo
												case "P": RptFlds[8] = "Phone"; break; //Phone
												case "Y": RptFlds[8] = "Yes/No"; break; //Logical
												case "F": RptFlds[8] = "File Path"; break; //Filename
												case "R": RptFlds[8] = "AR Terms"; break; //AR Terms
												case "S": RptFlds[8] = "State"; break; //State
												case "T": RptFlds[8] = "Time"; break; //Time
												case "O": RptFlds[8] = "Grid Arrow"; break; //Grid
												case "G": RptFlds[8] = "Social Secur.#"; break; //Social Security
												case "Z": RptFlds[8] = "Zip Code"; break; //Zip
												case "A": RptFlds[8] = "Drct Depos Acct#"; break; //Direct Deposit
												case "B": RptFlds[8] = "Drct Depos R/T#"; break; //Direct Deposit
											}
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*usrskp,*usrreq,*qwkmtc,*unique,*lckedt,*lcklst,*splchk,*fldtyp", RptLns[7], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

											///   Print the groups with access to the field.
											if (grpData.Count == 0)
											{
												// A field with settings but no groups still gets one
												// empty group line, so the layout stays the same.
												RptFlds[1] = string.Empty;
												S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*grpacs", RptLns[8], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
											}
											else
											{
												foreach (string grpRow in grpData)
												{
													int grpNum = (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.ConvertToStringArray(grpRow)[1]);
													RptFlds[1] = grpNum.ToString() + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", grpNum.ToString(), "recnum");
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*grpacs", RptLns[8], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
												}
											}

											RptFlds[1] = usrFlds[8]; //usrdsc
											RptFlds[2] = usrFlds[9]; //usrprm
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*usrdsc,*usrprm", RptLns[9], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
										}
									}
								}

								WrkFlds = new string[WrkFlds.GetUpperBound(0) + 1];
								row++;
								if (row < tblData.Count)
								{
									WrkFlds = S100ST.MBString.ConvertToStringArray(tblData[row]);
									FldNam = WrkFlds[1];

									///   Put out the UDF fields now if the table is done.
									if (!securedColumn && FldNam != TblNam)
									{
										// Get the UDF child table name.
										string childTable = S100DA.MiddleMan.GetUDFChildTableName(TblNam);
										if (childTable.Length > 0)
										{
											string childCls = "udfdef.tblnam,udfdef.tbldsc,udfdef.fldnum,udfdef.fldnme,udfdef.fldtyp";
											SqlStg = "Select " + childCls + " from udfdef Where tblnam = '" + SqlText(childTable) + " ' Order By udfdef.fldnum";
											List<string> childData = dbConnection.ReadData(SqlStg, false, out WrkStr, false, false).GetFieldData();
											NbrFlds = S100ST.MBString.Str_Ins_Cnt(childCls, ",") + 1;
											string[] childFlds = new string[NbrFlds + 1];
											bool childHdr = false;

											foreach (string childRow in childData)
											{
												childFlds = S100ST.MBString.ConvertToStringArray(childRow);

												Application.DoEvents();
												if (S100PU.PrintingStopLight.IsRed) { return; }

												if (!childHdr)
												{
													///   Watch for the need to print headers at the top of the next page.
													S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "4,5,6", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

													///   Print the header for the child table.
													RptFlds[1] = childTable; //tblnme
													RptFlds[2] = childFlds[2]; //tbldsc
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "fldlib*tblnme,fldlib*tbldsc", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
													childHdr = true;
												}

												SqlStg = "Select " + usrCls + " from usrfld Where tblnam = '" + SqlText(childTable) + " ' And fldnme = '" + SqlText(childFlds[4]) + " '";
												List<string> childUsrData = dbConnection.ReadData(SqlStg).GetFieldData();
												string[] childUsrFlds = new string[11];
												if (childUsrData.Count > 0)
												{
													childUsrFlds = S100ST.MBString.ConvertToStringArray(childUsrData[0]);
													SqlStg = "Select grpnum from fldacs Where _idref = '" + SqlText(childUsrFlds[10]) + " '";
													List<string> childGrpData = dbConnection.ReadData(SqlStg).GetFieldData();

													bool childSettings = childGrpData.Count > 0;
													for (int k = 1; k <= 7 && !childSettings; k++)
														childSettings = S100ST.MBString.Str_Num_Val(childUsrFlds[k]) > 0;

													if (childSettings)
													{
														RptFlds[1] = (childFlds[3] == "") ? "0" : childFlds[3]; //fldnum
														RptFlds[2] = childFlds[4]; //fldnme
														RptFlds[3] = childUsrFlds[8]; //usrdsc
														S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "6,7,8,9", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
														S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*num,fldlib*fldnme,fldlib*flddsc", RptLns[6], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

														///   Print the field settings and the column type.
														for (int k = 1; k <= 7; k++)
															RptFlds[k] = (S100ST.MBString.Str_Num_Val(childUsrFlds[k]) > 0) ? "Yes" : "No";

														switch (childFlds[5].ToUpper())
														{
															case "C": RptFlds[8] = "Character"; break; //Character
															case "N": RptFlds[8] = "Numeric"; break; //Numeric
															case "D": RptFlds[8] = "Date"; break; //Date
															case "P": RptFlds[8] = "Phone#"; break; //Phone
															case "S": RptFlds[8] = "State"; break; //State
															case "X": RptFlds[8] = "Checkbox"; break; //Logical
															case "Z": RptFlds[8] = "Zip Code"; break; //Zip
														}
														S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*usrskp,*usrreq,*qwkmtc,*unique,*lckedt,*lcklst,*splchk,*fldtyp", RptLns[7], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

														///   Print the groups with access to the field.
														if (childGrpData.Count == 0)
														{
															RptFlds[1] = string.Empty;
															S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*grpacs", RptLns[8], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
														}
														else
														{
															foreach (string grpRow in childGrpData)
															{
																int grpNum = (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.ConvertToStringArray(grpRow)[1]);
																RptFlds[1] = grpNum.ToString() + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", grpNum.ToString(), "recnum");
																S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*grpacs", RptLns[8], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
															}
														}
													}
												}
											}
										}
									}
								}
								else
								{
									FldNam = "-1";
								}
							}

							///   Separate the tables.
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[10], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[10], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						}

						///   End the report and closing processes here.
						S100RM.ReportUtilities.Rpt_End_Rpt(dbConnection, ref CrtLnf);
				}
			}
			catch (S100RM.CustomErrorException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}

			catch (S100RM.NoRecordsFoundException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}

			catch (Exception ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw new S100RM.CustomErrorException("Error in Rpt13070022. " + ex.Message);
			}
		}
		#endregion
		#region Rpt13070023
		/// <summary>
		/// This report recreates the Restricted Cells Report Access By Group.
		/// </summary>
		/// <param name="RptLns">The report lines for the report</param>
		public static void Rpt13070023(string[] RptLns)
		{
			//   Variable declarations.
			string[] RptFlds = new string[4];
			string CrtLnf = string.Empty;
			string WrkStr = string.Empty;
			int RptHgl = 0;
			string WrkOrg = string.Empty;

			string StrFlds = string.Empty;
			int TotLns = 0;
			int NbrFlds = 0;
			string TblNam = string.Empty;
			string FldNam = string.Empty;
			int CtrLns = 0;
			string SqlCls = string.Empty;
			string SqlStg = string.Empty;
			int SavCls = 0;
			string WrkFld = string.Empty;
			string[] WrkFlds = new string[6];
			List<string> myUserGroups = new List<string>();
			Dictionary<string, List<string>> groupList = new Dictionary<string, List<string>>();

			string repWhere = string.Empty;

			try
			{
				//   Begins the database connection.
				using (Connection dbConnection = S100DA.DatabaseConnection.singleton.Database.CreateConnection())
				{
					//   Make the report head line for page (1).
					
						///   Initialize the Report 1 (Main Reports) page header.
						CrtLnf = S100RM.GlobalValues.RptHdr;
						WrkStr = S100RM.GlobalValues.RptHdr;
						while (WrkStr.Length > 0)
						{
							RptHgl += (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.Str_Nxt_Str(3, ref WrkStr, "\t"));
							WrkOrg = S100ST.MBString.Str_Nxt_Str(2, ref WrkStr, S100RM.GlobalValues.CrtLnf);
						}

						///   Print the menus with the groups that have access to them.
						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[1], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

						if (S100RM.ReportObjects.Selection1[1].Length > 0)
						{
							// The name is padded to 128 characters before the lookup so that it
							// compares equal to the stored user name.
							string userName = S100ST.MBString.Str_Pad_Wrd(S100RM.ReportObjects.Selection1[1], 128, false);
							if (S100DA.MiddleMan.GetField(dbConnection, "usrlst", "usrnme", userName, "usrnme").Length == 0)
							{
								S100PU.PrintingStopLight.IsRed = true;
								// The stop light is set before throwing so that printing does not
								// go on after an invalid user name.
								throw new S100RM.CustomErrorException(S100RM.ReportObjects.Selection1[1] + " is not a valid user name in this company.");
							}
							else
							{
								// Once this list is filled, only these groups are listed, both in
								// the where clause and in the per-row checks below.
								myUserGroups = S100CBL.Security.GetSecurityGroupsForUser(dbConnection, S100RM.ReportObjects.Selection1[1]);
							}
						}

						//Build the where clause for the group access.
						repWhere = CreateWhereClause(S100RM.GlobalValues.RepWhr, myUserGroups);

						// mnuacs is read in _idref order, which the grouping below depends on.
						SqlStg = "select _idref,grpnum from mnuacs" + repWhere + " order by _idref";
						List<string> wrkdata = dbConnection.ReadData(SqlStg).GetFieldData();
						string WrkStr1 = string.Empty;
						List<string> wrkVal = new List<string>();
						if (wrkdata.Count > 0)
						{
							foreach (string item in wrkdata)
							{
								string[] flds = S100ST.MBString.ConvertToStringArray(item);
								// This grouping relies on the query's order by _idref: each run of
								// equal ids becomes one list. If ids were not contiguous,
								// Dictionary.Add would throw on the repeated key.
								if (WrkStr1 != flds[1])
								{
									if (wrkVal.Count > 0)
										groupList.Add(WrkStr1, wrkVal);

									wrkVal = new List<string>();
									WrkStr1 = flds[1];
									wrkVal.Add(flds[2]);
								}
								else
								{
									wrkVal.Add(flds[2]);
								}
							}
							// The last run is never closed inside the loop, so it is added here.
							// This is reached only when at least one row was read.
							groupList.Add(WrkStr1, wrkVal);
						}

						SqlStg = "select _idnum,menu_1,menu_2,menu_3 from usrmnu order by menu_1,menu_2,menu_3";

						wrkdata = dbConnection.ReadData(SqlStg).GetFieldData();

						for (int i=0; i < wrkdata.Count;i++)
						{
							string item = wrkdata[i];
							string key = S100ST.MBString.Str_Nxt_Stx(ref item, "\t");
							List<string> value = null;

							// Only menus that have rows in mnuacs under the current where clause
							// are printed. The key is the first tab item of the usrmnu row, its
							// _idnum.
							if (groupList.TryGetValue(key, out value))
							{
								int tmpInt = (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.Str_Nxt_Stx(ref item, "\t"));
								int tmpInt2 = (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.Str_Nxt_Stx(ref item, "\t"));
								int tmpInt3 = (int)S100ST.MBString.Str_Num_Val(item);

								SqlStg = "select mnudsc,candsc from mnudat where menu_1 = {0} and menu_2 = {1} and menu_3 = {2}";
								SqlStg = string.Format(SqlStg, tmpInt, tmpInt2, tmpInt3);
								List<string> mnudsc = dbConnection.ReadData(SqlStg).GetFieldData();
								// Each usrmnu menu must have a matching mnudat row. If it has
								// none, indexing the empty list throws, and the general catch
								// turns that into a CustomErrorException.
								string[] tmpFlds = S100ST.MBString.ConvertToStringArray(mnudsc[0]);

								RptFlds[1] = tmpInt.ToString() + "-" + tmpInt2.ToString() + "-" + tmpInt3.ToString();
								RptFlds[2] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(tmpFlds[1],"", tmpFlds[2]);
								// The first group shares the line with the menu number and name.
								// The loop below prints any further groups with those two cells
								// blank.
								RptFlds[3] = value[0] + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", value[0], "recnum");
								S100RM.ReportUtilities.Rpt_Usg_Str(
										dbConnection
									, "*mnunum,*mnunme,mnudat*grpacs"
									, RptLns[2]
									, RptFlds
									, ref CrtLnf
									, ref RptHgl
									, ref S100RM.GlobalValues.RptHdr
									);
								for (int j = 1; j < value.Count; j++)
								{
									RptFlds[1] = string.Empty;
									RptFlds[2] = string.Empty;
									RptFlds[3] = value[j] + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", value[j], "recnum");
									S100RM.ReportUtilities.Rpt_Usg_Str(
											dbConnection
										, "*mnunum,*mnunme,mnudat*grpacs"
										, RptLns[2]
										, RptFlds
										, ref CrtLnf
										, ref RptHgl
										, ref S100RM.GlobalValues.RptHdr
										);
								}
							}
						}

						if (groupList.Count == 0)
						{
							RptFlds[1] = "None";
							RptFlds[2] = "";
							RptFlds[3] = "";
							S100RM.ReportUtilities.Rpt_Usg_Str(
										dbConnection
									, "*mnunum,*mnunme,mnudat*grpacs"
									, RptLns[2]
									, RptFlds
									, ref CrtLnf
									, ref RptHgl
									, ref S100RM.GlobalValues.RptHdr
									);
						}


						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[3], WrkFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

						///   The final print of these columns to keep the blank line at the bottom of the page.
						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[8], WrkFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

						///   Print the miscellaneous columns with the groups that have access to them.
						List<string> mscFields = new List<string>();
						SqlCls = "fldlib.fldnum,fldlib.fldnme,fldlib.flddsc,fldlib.candsc";
						SqlStg = "Select " + SqlCls + " from fldlib Where tblnam = 'mscfld ' And fldnum > 320 Order By fldlib.rptmn1,fldlib.rptmn2,fldlib.rptmn3,fldlib.fldnum";
						List<string> mscData = dbConnection.ReadData(SqlStg, false, out SqlCls, false, false).GetFieldData();
						TotLns = mscData.Count;
						NbrFlds = S100ST.MBString.Str_Ins_Cnt(SqlCls, ",") + 1;
						string[] mscFlds = new string[NbrFlds + 1];
						bool columnGroupsFound = false;
						foreach (string field in mscData)
						{
							mscFlds = S100ST.MBString.ConvertToStringArray(field);

							Application.DoEvents();
							if (S100PU.PrintingStopLight.IsRed) { return; }

							// This uses the same rule as Rpt13070022 for which miscellaneous
							// columns count. Both reports must keep it in step so that the table
							// section skips the same columns.
							if (S100ST.MBString.Str_Num_Val(mscFlds[1]) < 543)
								mscFields.Add(mscFlds[2]);
							else if (Regex.IsMatch(mscFlds[2], "^[0-9]{4,5}.[a-z]$") && !mscFlds[2].StartsWith("0"))
								mscFields.Add(mscFlds[2]);

							if (mscFields.Contains(mscFlds[2]))
							{
								SqlStg = "Select _idnum from usrfld Where tblnam = 'mscfld ' And fldnme = '" + SqlText(mscFlds[2]) + " '";
								List<string> usrData = dbConnection.ReadData(SqlStg).GetFieldData();

								WrkFlds = new string[2];
								if (usrData.Count > 0)
								{
									WrkFlds = S100ST.MBString.ConvertToStringArray(usrData[0]);
									// The group filter from the selection is kept, and the field's
									// id reference is added to it.
									SqlStg = "Select grpnum from fldacs" + AddIdRefFilter(repWhere, WrkFlds[1]);
									List<string> grpData = dbConnection.ReadData(SqlStg).GetFieldData();

									bool firstEntry = true;
									foreach (string grpRow in grpData)
									{
										string[] grpFlds = S100ST.MBString.ConvertToStringArray(grpRow);
										// An empty group list means no user was chosen, so every
										// group returned by the where clause is printed.
										if (myUserGroups.Count == 0 || myUserGroups.Contains(grpFlds[1]))
										{
											if (firstEntry)
											{
												//Write out the column just once.
												columnGroupsFound = true;
												firstEntry = false;
												RptFlds[1] = mscFlds[2];
												RptFlds[2] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(mscFlds[3], "", mscFlds[4]);
											}
											else
											{
												RptFlds[1] = string.Empty;
												RptFlds[2] = string.Empty;
											}

											//Write out the group number.
											RptFlds[3] = grpFlds[1] + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", grpFlds[1], "recnum");
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*mnunum,*mnunme,mnudat*grpacs", RptLns[2], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
										}
									}
								}
							}
						}

						if (!columnGroupsFound)
						{
							RptFlds[1] = "None";
							RptFlds[2] = "";
							RptFlds[3] = "";
							S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*mnunum,*mnunme,mnudat*grpacs", RptLns[2], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						}

						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[3], WrkFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

						///   Print the fields of every table with the groups that have access to them.
						SqlCls = "fldlib.tblnam,fldlib.tbldsc,fldlib.fldnum,fldlib.fldnme,fldlib.flddsc,fldlib.candsc";
						List<string> tblData = dbConnection.ReadData("Select " + SqlCls + " from fldlib Order By fldlib.tblnam", false, out SqlCls, false, false).GetFieldData();
						TotLns = tblData.Count;
						NbrFlds = S100ST.MBString.Str_Ins_Cnt(SqlCls, ",") + 1;
						string[] tblFlds = new string[NbrFlds + 1];
						string tblDsc = string.Empty;
						int row = 0;
						while (row < tblData.Count)
						{
							tblFlds = S100ST.MBString.ConvertToStringArray(tblData[row]);

							Application.DoEvents();
							if (S100PU.PrintingStopLight.IsRed) { return; }

							///   Watch for the need to print headers at the top of the next page.
							S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "4,5,6", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);

							//   The row without a field number holds the table description.
							if (S100ST.MBString.Str_Num_Val(tblFlds[3]) == 0)
								tblDsc = tblFlds[2];

							TblNam = tblFlds[1];
							FldNam = TblNam;
							bool tableHdr = false;
							while (TblNam == FldNam)
							{
								//   The miscellaneous columns were printed above.
								bool securedColumn = TblNam.ToLower() == "mscfld" && mscFields.Contains(tblFlds[4]);
								if (!securedColumn)
								{
									SqlStg = "Select _idnum from usrfld Where tblnam = '" + SqlText(TblNam) + " ' And fldnme = '" + SqlText(tblFlds[4]) + " '";
									List<string> usrData = dbConnection.ReadData(SqlStg).GetFieldData();

									WrkFlds = new string[2];
									if (usrData.Count > 0)
									{
										WrkFlds = S100ST.MBString.ConvertToStringArray(usrData[0]);
										// The group filter from the selection is kept, and the
										// field's id reference is added to it.
										SqlStg = "Select grpnum from fldacs" + AddIdRefFilter(repWhere, WrkFlds[1]);
										List<string> grpData = dbConnection.ReadData(SqlStg).GetFieldData();

										bool fieldHdr = false;
										foreach (string grpRow in grpData)
										{
											string[] grpFlds = S100ST.MBString.ConvertToStringArray(grpRow);
											if (myUserGroups.Count == 0 || myUserGroups.Contains(grpFlds[1]))
											{
												if (!tableHdr)
												{
													//Write out the table just once.
													tableHdr = true;
													RptFlds[1] = tblFlds[1]; //tblnme
													RptFlds[2] = tblDsc;     //tbldsc
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "fldlib*tblnme,fldlib*tbldsc", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
												}

												if (!fieldHdr)
												{
													//Write out the field just once.
													fieldHdr = true;
													RptFlds[1] = (tblFlds[3] == "") ? "0" : tblFlds[3]; //fldnum
													RptFlds[2] = tblFlds[4]; //fldnme
													RptFlds[3] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(tblFlds[5], "", tblFlds[6]);
													S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "6,7,8,9", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*num,fldlib*fldnme,fldlib*flddsc", RptLns[6], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
												}

												//Write out the group number.
												RptFlds[1] = grpFlds[1] + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", grpFlds[1], "recnum");
												S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*grpacs", RptLns[7], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
											}
										}
									}
								}

								tblFlds = new string[tblFlds.GetUpperBound(0) + 1];
								row++;
								if (row < tblData.Count)
								{
									tblFlds = S100ST.MBString.ConvertToStringArray(tblData[row]);
									FldNam = tblFlds[1];

									///   Put out the UDF fields now if the table is done.
									if (!securedColumn && FldNam != TblNam)
									{
										// Get the UDF child table name.
										string childTable = S100DA.MiddleMan.GetUDFChildTableName(TblNam);
										if (childTable.Length > 0)
										{
											string childCls = "udfdef.tblnam,udfdef.tbldsc,udfdef.fldnum,udfdef.fldnme,udfdef.fldtyp";
											SqlStg = "Select " + childCls + " from udfdef Where tblnam = '" + SqlText(childTable) + " ' Order By udfdef.fldnum";
											List<string> childData = dbConnection.ReadData(SqlStg, false, out WrkStr, false, false).GetFieldData();
											NbrFlds = S100ST.MBString.Str_Ins_Cnt(childCls, ",") + 1;
											string[] childFlds = new string[NbrFlds + 1];
											bool childHdr = false;

											foreach (string childRow in childData)
											{
												childFlds = S100ST.MBString.ConvertToStringArray(childRow);

												Application.DoEvents();
												if (S100PU.PrintingStopLight.IsRed) { return; }

												SqlStg = "Select _idnum,usrdsc from usrfld Where tblnam = '" + SqlText(childTable) + " ' And fldnme = '" + SqlText(childFlds[4]) + " '";
												List<string> childUsrData = dbConnection.ReadData(SqlStg).GetFieldData();
												string[] childUsrFlds = new string[3];
												if (childUsrData.Count > 0)
												{
													childUsrFlds = S100ST.MBString.ConvertToStringArray(childUsrData[0]);
													SqlStg = "Select grpnum from fldacs" + AddIdRefFilter(repWhere, childUsrFlds[1]);
													List<string> childGrpData = dbConnection.ReadData(SqlStg).GetFieldData();

													bool fieldHdr = false;
													foreach (string grpRow in childGrpData)
													{
														string[] grpFlds = S100ST.MBString.ConvertToStringArray(grpRow);
														if (myUserGroups.Count == 0 || myUserGroups.Contains(grpFlds[1]))
														{
															if (!childHdr)
															{
																///   Watch for the need to print headers at the top of the next page.
																S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "4,5,6", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
																S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
																S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

																///   Print the header for the child table.
																RptFlds[1] = childTable;   //tblnme
																RptFlds[2] = childFlds[2]; //tbldsc
																S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "fldlib*tblnme,fldlib*tbldsc", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
																S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
																childHdr = true;
																// Marking the table as printed makes the separator
																// below appear even when only child fields were
																// written.
																tableHdr = true;
															}

															if (!fieldHdr)
															{
																//Write out the field just once.
																fieldHdr = true;
																RptFlds[1] = (childFlds[3] == "") ? "0" : childFlds[3]; //fldnum
																RptFlds[2] = childFlds[4];    //fldnme
																RptFlds[3] = childUsrFlds[2]; //usrdsc
																S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "6,7,8,9", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
																S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*num,fldlib*fldnme,fldlib*flddsc", RptLns[6], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
															}

															//Write out the group number only when no user or group is selected.
															if (S100RM.ReportObjects.Selection1[1].Length == 0 && S100RM.ReportObjects.Selection1[2].Length == 0)
															{
																RptFlds[1] = grpFlds[1] + " - " + S100DA.MiddleMan.GetField(dbConnection, "grplst", "grpnme", grpFlds[1], "recnum");
																S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "*grpacs", RptLns[7], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
															}
														}
													}
												}
											}
										}
									}
								}
								else
								{
									FldNam = "-1";
									if (!securedColumn)
										tableHdr = false;
								}
							}

							///   Separate the printed tables.
							if (tableHdr)
								S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[9], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						}

					//   End the report and closing processes here.
					S100RM.ReportUtilities.Rpt_End_Rpt(dbConnection, ref CrtLnf);
				}
			}
			catch (S100RM.CustomErrorException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}

			catch (S100RM.NoRecordsFoundException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}

			catch (Exception ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw new S100RM.CustomErrorException("Error in Rpt13070023. " + ex.Message);
			}
		}

		/// <summary>
		/// This is a special function so that we can duplicate the behavior of the
		/// Visual Basic Group function.
		/// </summary>
		/// <param name="repWhr">The original where clause.</param>
		/// <param name="userGroups">The user groups.</param>
		/// <returns>A regenerated where clause.</returns>
		private static string CreateWhereClause(string repWhr, List<string> userGroups)
		{
			string returnValue = string.Empty;
			bool placedData = false;
			//Need to strip usrnme= from the where clause.
			if (repWhr.ToLower().Contains("usrnme"))
			{
				// A clause ending in a quote holds only the user name test, so it is dropped
				// entirely. Otherwise only the text after the last quote is kept, which removes
				// the usrnme test and leaves the group conditions that follow it.
				if (repWhr.EndsWith("'"))
					repWhr = string.Empty;
				else
					repWhr = repWhr.Substring(repWhr.LastIndexOf("'") + 1);
			}

			// Removes the leading " and " (5 characters) left behind once the user name test has
			// been cut off, so that the clause can start right after "where".
			if (repWhr.ToLower().StartsWith(" and "))
				repWhr = repWhr.Substring(5);

			if (repWhr.Length > 0)
			{
				// The mscfld. prefix is removed because the clause is applied to mnuacs and
				// fldacs, which are read without that table prefix.
				returnValue = repWhr.Replace("mscfld.", "");
				placedData = true;
			}

			// A BETWEEN from the selection compares character columns, so when the user's groups
			// must be added it is replaced by a numeric range on grpnum. The start number must
			// appear within the first 15 characters, and the end number is whatever follows the
			// last space. A clause shorter than 15 characters makes Substring throw.
			if (returnValue.ToLower().Contains("between") && userGroups.Count > 0)
			{
				//grpnum >= 11 and grpnum <= 11
				//This is required because the between in the system is on
				//character columns.  MAKE SURE THE START AND END NUMBERS ARE WITHIN 15 CHARACTERS OF THE ORIGINAL STRING!
				int start = (int)S100ST.MBString.Str_Num_Val(returnValue.Substring(0, 15));
				int end = (int)S100ST.MBString.Str_Num_Val(returnValue.Substring(returnValue.LastIndexOf(" ")));
				returnValue = string.Format("((grpnum >= {0} and grpnum <= {1}) ", start, end);
			}
			else if (returnValue.EndsWith(")"))
				returnValue = returnValue.Substring(0, returnValue.Length - 1);

			if (userGroups.Count > 0)
			{
				foreach (string group in userGroups)
				{
					// The trailing space keeps group 1 from being treated as already present when
					// the clause holds "grpnum = 12 ". Groups already named in the clause are not
					// added again.
					string test = "grpnum = " + group + " ";
					if (! returnValue.ToLower().Contains(test))
					{
						if (placedData)
							returnValue += " or " + test;
						else
						{
							returnValue += test;
							placedData = true;
						}
					}
				}
			}
			// Any clause with an "or" is wrapped in parentheses so that an id reference appended
			// later with "And" applies to all of its terms. For example, no selection and groups 2
			// and 5 give " where (grpnum = 2  or grpnum = 5 )".
			if (returnValue.ToLower().Contains(" or "))
			{
				if (returnValue.StartsWith("("))
					returnValue += ")";
				else
					returnValue = "(" + returnValue + ")";
			}
			else if (returnValue.StartsWith("(") && !returnValue.EndsWith(")"))
				returnValue += ")";

			// An empty result stays empty, so the caller's query then reads every row.
			if (returnValue.Length > 0)
				returnValue = " where " + returnValue;
			return returnValue;
		}

		/// <summary>
		/// Adds the record reference of a field to the where clause of the group access.
		/// </summary>
		/// <param name="repWhere">The where clause of the group access.</param>
		/// <param name="idRef">The record reference of the field.</param>
		/// <returns>The where clause with the record reference.</returns>
		private static string AddIdRefFilter(string repWhere, string idRef)
		{
			// A non-empty clause already starts with " where ", so the id reference is joined with
			// And. Otherwise this call starts the where clause itself.
			if (repWhere.Length > 0)
				return repWhere + " And _idref = '" + SqlText(idRef) + " '";
			return " Where _idref = '" + SqlText(idRef) + " '";
		}

		/// <summary>
		/// Doubles the single quotes of a value that is placed inside a quoted SQL literal.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The value safe for a quoted SQL literal.</returns>
		private static string SqlText(string value)
		{
			// Null becomes an empty string. Doubling the quotes keeps a name that contains an
			// apostrophe inside its quoted literal.
			return (value == null) ? string.Empty : value.Replace("'", "''");
		}
		#endregion
		#region Rpt13060026
		/// <summary>
		/// This report lists the saved queries available on each menu.
		/// </summary>
		/// <param name="RptLns">The report lines for the report.</param>
		public static void Rpt13060026(string[] RptLns)
		{
			//   Variable declarations.
			string xWrkDsc = string.Empty;
			string xQrynme = string.Empty;
			string xSqlCmd = string.Empty;
			string xWrkTbl = string.Empty;
			string xSecTbl = string.Empty;
			int xMnuCtr = 0;
			string xMnuPfx = string.Empty;
			string xWrkFld = string.Empty;
			int xTotLns = 0;
			int xWrkMn1 = 0;
			int xWrkMn2 = 0;
			int xWrkMn3 = 0;

			System.Text.StringBuilder xPrmMnu = new System.Text.StringBuilder();
			xPrmMnu.Append(string.Empty);
			int xWrkTot = 0;
			string[] xWrkFlds = new string[6];

			try
			{
				//   Begins the database connection.
				using (Connection dbConnection = S100DA.DatabaseConnection.singleton.Database.CreateConnection())
				{
					string[] WrkFlds2 = new string[5];

						///   Initialize the Report 1 (Main Reports) page header.
						string CrtLnf = S100RM.GlobalValues.RptHdr;
						string WrkStr = S100RM.GlobalValues.RptHdr;
						int xWrkHgl = 0;
						while ((WrkStr.Length > 0))
						{
							xWrkHgl += (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.Str_Nxt_Str(3, ref WrkStr, "\t"));
							xWrkDsc = S100ST.MBString.Str_Nxt_Str(2, ref WrkStr, S100RM.GlobalValues.CrtLnf);
						}

						///   Select the data with a SELECT statement that will read data from the database
						///   into the Report Section and then write it to the report.

						xQrynme = "mnudat.menu_1,mnudat.menu_2,mnudat.menu_3,mnudat.mnudsc,mnudat.candsc";

						string sqlStmt = "Select " + xQrynme + " From mnudat Order by "
										 + "mnudat.menu_1, mnudat.menu_2, mnudat.menu_3";


						string[] flds = new string[6];

						RowData data = dbConnection.ReadData(sqlStmt, false, out WrkStr, false, false);
						List<string> fieldData = data.GetFieldData();
						xWrkTot = fieldData.Count;
						
						//   Skip this runsheet if there are no records to report.
						if (fieldData.Count == 0)
						{
							S100PU.PrintingStopLight.IsRed = true;
							throw new S100RM.NoRecordsFoundException();
						}

						foreach (string field in fieldData)
						{
							flds = S100ST.MBString.ConvertToStringArray(field);
      
							Application.DoEvents();
							if (S100PU.PrintingStopLight.IsRed) { return; }
							xWrkMn1 = (int)S100ST.MBString.Str_Num_Val(flds[1]);
							xPrmMnu = new System.Text.StringBuilder(xWrkMn1.ToString());
							xWrkMn2 = (int)S100ST.MBString.Str_Num_Val(flds[2]);
							xPrmMnu.Append("-" + xWrkMn2.ToString());
							xWrkMn3 = (int)S100ST.MBString.Str_Num_Val(flds[3]);
							if (xWrkMn3 > 0)
								xPrmMnu.Append("-" + xWrkMn3.ToString());
							xPrmMnu.Append(" " + flds[4]);
							// A primary menu only records that its header is pending. The header
							// is printed later, and only if one of its screens has saved queries.
							// A description of "REMOVE" leaves nothing pending.
							if (xWrkMn2 == 0 && xWrkMn3 == 0)
							{
								//  Write the page header for this page, the primary menu
								//  then any possible items that are connected to this screen.
								xWrkDsc = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(flds[4], "", flds[5]);
								if (xWrkDsc != "REMOVE")
									xMnuCtr = -1;
							}

							//   Use the screen group name to find the tables we need to work on.
							if (xWrkMn2 > 0)
							{
								xMnuPfx = xPrmMnu.ToString();
								// The first space-separated item is the menu number alone. For
								// example, "3-10-5". Secondary menus always include their second
								// level, as in "1-3".
								xMnuPfx = S100ST.MBString.Str_Nxt_Str(1, ref xMnuPfx, " ");
								xWrkFld = "";
								switch (xMnuPfx)
								{
									case "1-3":  xSecTbl= "lgrtrn";  /* 'Special                 */break;
									case "1-4":  xSecTbl= "rcctrn";  /* 'Special                 */break;
									case "1-7":  xSecTbl= "lgract"; xWrkFld="lgrsub";  /* 'Special                 */break;
									case "3-2":  xSecTbl= "acrinv";  /* 'Special                 */break;
									case "3-5":  xSecTbl= "actrec";  /* 'Special                 */break;
									case "3-6":  xSecTbl= "reccln"; xWrkFld="srvcon";  /* 'Special                 */break;
									case "3-7":  xSecTbl= "aiafrm";  /* 'Special                 */break;
									case "3-8":  xSecTbl= "lonfrm";  /* 'Special                 */break;
									case "3-9":  xSecTbl= "untbll";  /* 'Special                 */break;
									case "3-10-5":  xSecTbl= "timemp";  /* 'Special                 */break;
									case "3-10-6":  xSecTbl= "timeqp";  /* 'Special                 */break;
									case "3-11":  xSecTbl= "rccrec";  /* 'Special                 */break;
									case "4-2":  xSecTbl= "acpinv";  /* 'Special                 */break;
									case "4-4":  xSecTbl= "actpay";  /* 'Special                 */break;
									case "4-6":  xSecTbl= "rccpay";  /* 'Special                 */break;
									case "5-2-1":  xSecTbl= "employ";  /* 'Special                 */break;
									case "5-2-2":  xSecTbl= "payrec";  /* 'Special                 */break;
									case "5-3-1":  xSecTbl= "payded";  /* 'Special                 */break;
									case "5-5-1":  xSecTbl= "dlypyr";  /* 'Special                 */break;
									case "6-3":  xSecTbl= "jobcst";  /* 'Special                 */break;
									case "6-4-1":  xSecTbl= "prmchg";  /* 'Special                 */break;
									case "6-6-1":  xSecTbl= "pchord";  /* 'Special                 */break;
									case "6-7-1":  xSecTbl= "subcon";  /* 'Special                 */break;
									case "6-11-1":  xSecTbl= "reqprp";  /* 'Special                 */break;
									case "6-11-2":  xSecTbl= "reqinf";  /* 'Special                 */break;
									case "6-11-3":  xSecTbl= "trnmtl";  /* 'Special                 */break;
									case "6-11-4":  xSecTbl= "submtl";  /* 'Special                 */break;
									case "6-11-5":  xSecTbl= "plnrcd";  /* 'Special                 */break;
									case "6-11-6":  xSecTbl= "fldrpt";  /* 'Special                 */break;
									case "6-11-7":  xSecTbl= "pchlst";  /* 'Special                 */break;
									case "6-11-8":  xSecTbl= "coresp";  /* 'Special                 */break;
									case "8-2":  xSecTbl= "eqpcst";  /* 'Special                 */break;
									case "8-3":  xSecTbl= "eqpmnt";  /* 'Special                 */break;
									case "8-7":  xSecTbl= "eqprvw";  /* 'Special                 */break;
									case "9-2":  xSecTbl= "tkfprt";  /* 'Special                 */break;
									case "9-3":  xSecTbl= "assemb";  /* 'Special                 */break;
									case "11-2":  xSecTbl= "srvinv";  /* 'Special                 */break;
									case "12-2":  xSecTbl= "invalc";  /* 'Special                 */break;
									default: xSecTbl = ""; xWrkFld= "";  break;/* 'Not implemented         */
								}

								// Only menus mapped to a table in the switch above are listed. All
								// others are passed over.
								if (xSecTbl.Length > 0)
								{
									xQrynme = "qrylst.qrynme,qrylst.omwlck";
									// Table names are compared in upper case on both sides, so the
									// case in which a query stored its table does not matter.
									xSqlCmd = "Select " + xQrynme + " From qrylst Where Ucase$(qrylst.tblnme)= '" + xSecTbl.ToUpper() + " ' Order by qrylst.qrynme";
									string[] WrkFlds1 = new string[3];

									RowData udaRowData = dbConnection.ReadData(xSqlCmd);
									
									List<string> xSecData= udaRowData.GetFieldData();
									if (xSecData.Count > 0)
									{
										//  Write the page header for this page, the primary menu
										//  then any possible items that are connected to this screen.
										if (xMnuCtr == -1)
										{
											S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "1,2", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref xWrkHgl);
											WrkFlds2[1] = xWrkDsc;
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "queryl*secnme", RptLns[1], WrkFlds2, ref CrtLnf, ref xWrkHgl, ref S100RM.GlobalValues.RptHdr);
											xMnuCtr = 0;
										}
										S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "2,3", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref xWrkHgl);
										WrkFlds2[1] = xPrmMnu.ToString();
										S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "queryl*mnunme", RptLns[2], WrkFlds2, ref CrtLnf, ref xWrkHgl, ref S100RM.GlobalValues.RptHdr);

										//   Select here the data for the report.
										foreach (string sField in xSecData)
										{
											WrkFlds1 = S100ST.MBString.ConvertToStringArray(sField);
											if (WrkFlds1[1].Trim().Length != 0)
											{
												WrkFlds2[1] = WrkFlds1[1];
												WrkFlds2[2] = "";
												// Queries whose omwlck is anything other than 1 are
												// marked Custom.
												if (S100ST.MBString.Str_Num_Val(WrkFlds1[2]) != 1)
												{
													WrkFlds2[2] = "Custom";
												}
												S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "qrylst.qrynme,qrylst*omwlck", RptLns[3], WrkFlds2, ref CrtLnf, ref xWrkHgl, ref S100RM.GlobalValues.RptHdr);
											}
										}
										// Some screens also list the saved queries of a second
										// table under the same menu heading.
										if (xWrkFld.Length > 0)
										{
											//   Select here the data for the report.
											xSqlCmd = "Select " + xQrynme + " From qrylst Where Ucase$(qrylst.tblnme)= '" + xWrkFld.ToUpper() + " ' Order by qrylst.qrynme";
											WrkFlds1 = new string[3];

											RowData udaRosData = dbConnection.ReadData(xSqlCmd);
											List<string> clsData = udaRosData.GetFieldData();
											foreach (string sField in clsData)
											{
												WrkFlds1 = S100ST.MBString.ConvertToStringArray(sField);
												if (WrkFlds1[1].Trim().Length != 0)
												{
													WrkFlds2[1] = WrkFlds1[1];
													if (S100ST.MBString.Str_Num_Val(WrkFlds1[2]) != 1)
													{
														WrkFlds2[2] = "Custom";
													}

													S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "qrylst.qrynme,qrylst*omwlck", RptLns[3], WrkFlds2, ref CrtLnf, ref xWrkHgl, ref S100RM.GlobalValues.RptHdr);
												}
											}
										}
										// This closes the menu's list of queries. It is printed
										// only when the main table had at least one query.
										S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, xQrynme, RptLns[4], WrkFlds2, ref CrtLnf, ref xWrkHgl, ref S100RM.GlobalValues.RptHdr);
									}
								}
							}

							flds = new string[flds.GetUpperBound(0) + 1];
						}
						
						//   End the report and closing processes here.
						S100RM.ReportUtilities.Rpt_End_Rpt(dbConnection, ref CrtLnf);
				}
			}
			catch (S100RM.CustomErrorException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}
			 
			catch (S100RM.NoRecordsFoundException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}
			 
			catch (Exception ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw new S100RM.CustomErrorException("Error in Rpt13060026. " + ex.Message);
			}
		}
		#endregion
		#region Rpt13060021
		/// <summary>
		/// This report lists the report selections available on each menu.
		/// </summary>
		/// <param name="RptLns">The report lines for the report.</param>
		public static void Rpt13060021(string[] RptLns)
		{
			//   Variable declarations.
			string[] RptFlds = new string[5];
			string CrtLnf = string.Empty;
			string WrkStr = string.Empty;
			int RptHgl = 0;
			string WrkOrg = string.Empty;

			string xQrynme = string.Empty;
			string xSqlCmd = string.Empty;
			int xMnuCtr = 0;
			string xMnuKey = string.Empty;
			string xPrvKey = string.Empty;
			string xRptLst = string.Empty;
			string xRptSep = string.Empty;
			string xRptTtl = string.Empty;
			int xWrkMn1 = 0;
			int xWrkMn2 = 0;
			int xWrkMn3 = 0;
			System.Text.StringBuilder xPrmMnu = new System.Text.StringBuilder();
			xPrmMnu.Append(string.Empty);
			string[] rptFiles = new string[1];
			
			try
			{
				//   Begins the database connection.
				using (Connection dbConnection = S100DA.DatabaseConnection.singleton.Database.CreateConnection())
				{
					///   Prepare the report head line for page (1).
					
						///   Initialize the Report 1 (Main Reports) page header.
						CrtLnf = S100RM.GlobalValues.RptHdr;
						WrkStr = S100RM.GlobalValues.RptHdr;
						while (WrkStr.Length > 0)
						{
							RptHgl += (int)S100ST.MBString.Str_Num_Val(S100ST.MBString.Str_Nxt_Str(3, ref WrkStr, "\t"));
							WrkOrg = S100ST.MBString.Str_Nxt_Str(2, ref WrkStr, S100RM.GlobalValues.CrtLnf);
						}

						///   Read the title of every report file.  Each entry holds the file name,
						///   a separator and the title.
						S100RM.GlobalValues.RepSel = "Reports From " + S100PA.PathHelper.SystemReportsFolder;
						string[] reportPaths = S100PA.PathHelper.GetReportsAsArray(S100RM.GlobalValues.strUserID);
						int rptCount = 0;
						foreach (string reportPath in reportPaths)
						{
							using (GenReader reader = new GenReader(reportPath))
							{
								xRptTtl = reader.ReadLine();
								// A first line containing "[Version" is skipped, and the title is
								// read from the line after it.
								if (xRptTtl.IndexOf("[Version") >= 0)
								{
									xRptTtl = reader.ReadLine();
								}
								rptCount++;
								// Index 0 is left unused, so the entries run from 1 to rptCount.
								// This matches the loops below that start at 1.
								Array.Resize(ref rptFiles, rptCount + 1);
								if (reportPath.Length - 12 > 0)
								{
									// The last 12 characters of the path are the file name: the
									// 6-digit menu key, a 2-digit report number and ".RPF". For
									// example, "04030021.RPF". CHR165 sits at index 12, so the
									// title starts at index 13.
									rptFiles[rptCount] = reportPath.Substring(reportPath.Length - 12) + S100RM.GlobalValues.CHR165 + xRptTtl;
								}
							}
						}

						///   Sort the report files by menu and report number.
						int pos = 2;
						while (pos < rptFiles.GetUpperBound(0) + 1)
						{
							if (rptFiles[pos].Substring(0, 8).ToUpper().CompareTo(rptFiles[pos - 1].Substring(0, 8).ToUpper()) < 0)
							{
								S100ST.MBString.Str_Swp_Str(ref rptFiles[pos], ref rptFiles[pos - 1]);
								if (pos > 2)
								{
									pos--;
								}
							}
							else
							{
								pos++;
							}
						}

						///   Select the menus with a SELECT statement.
						xQrynme = "mnudat.menu_1,mnudat.menu_2,mnudat.menu_3,mnudat.mnudsc,mnudat.candsc";
						xSqlCmd = "Select " + xQrynme + " From mnudat Order by mnudat.menu_1, mnudat.menu_2, mnudat.menu_3";
						string[] flds = new string[6];
						RowData data = dbConnection.ReadData(xSqlCmd);
						List<string> fieldData = data.GetFieldData();
						foreach (string field in fieldData)
						{
							flds = S100ST.MBString.ConvertToStringArray(field);

							Application.DoEvents();
							if (S100PU.PrintingStopLight.IsRed) { return; }

							xWrkMn1 = (int)S100ST.MBString.Str_Num_Val(flds[1]);
							xPrmMnu = new System.Text.StringBuilder(xWrkMn1.ToString());
							xWrkMn2 = (int)S100ST.MBString.Str_Num_Val(flds[2]);
							xPrmMnu.Append("-" + xWrkMn2.ToString());
							xWrkMn3 = (int)S100ST.MBString.Str_Num_Val(flds[3]);
							if (xWrkMn2 == 0 && xWrkMn3 == 0)
							{
								//  Close the previous primary menu and write the header of this one.
								if (xMnuCtr == -1)
								{
									S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
								}
								S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "1,2", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
								RptFlds[1] = S100RM.ReportUtilities.GetUserDefOrLocalizedDataIfExists(flds[4], "", flds[5]);
								S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "mnudat*secnme", RptLns[1], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
								xMnuCtr = -1;
							}
							if (xWrkMn3 > 0)
							{
								xPrmMnu.Append("-" + xWrkMn3.ToString());
							}
							xPrmMnu.Append(" " + flds[4]);
							// The menu key is each level padded to two digits. For example, menu
							// 4-3 gives "040300". Report files are matched by these first six
							// characters.
							xMnuKey = S100ST.MBString.Str_Pad_Str(xWrkMn1.ToString(), "0", 2) + S100ST.MBString.Str_Pad_Str(xWrkMn2.ToString(), "0", 2) + S100ST.MBString.Str_Pad_Str(xWrkMn3.ToString(), "0", 2);

							if (xWrkMn2 > 0)
							{
								do
								{
									//   Collect the reports that belong to this menu.
									xRptLst = "";
									xRptSep = "";
									for (int rpt = 1; rpt <= rptFiles.GetUpperBound(0); rpt++)
									{
										if (rptFiles[rpt].Substring(0, Math.Min(rptFiles[rpt].Length, 6)) == xMnuKey)
										{
											// Characters 6 and 7 hold the report number. The title
											// follows the separator at index 12.
											xRptLst = xRptLst + xRptSep + rptFiles[rpt].Substring(6, 2) + " - " + rptFiles[rpt].Substring(13).Trim();
											xRptSep = "\t";
										}
									}

									if (xRptLst.Length > 0)
									{
										S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "2,3", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
										RptFlds[1] = xPrmMnu.ToString();
										S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "mnudat*mnunme", RptLns[2], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
										while (xRptLst.Length > 0)
										{
											RptFlds[1] = S100ST.MBString.Str_Nxt_Str(1, ref xRptLst, "\t");
											RptFlds[2] = "";
											string rptNum = RptFlds[1].Substring(0, Math.Min(RptFlds[1].Length, 2));
											// Report numbers below 21 are labelled Custom. A
											// locked report is labelled Locked instead.
											if (S100ST.MBString.Str_Num_Val(rptNum) < 21)
											{
												RptFlds[2] = "Custom";
											}
											bool isLocked = false;
											// The lock check uses the file name rebuilt from the
											// key and number. For example, "040300" and "21" give
											// "04030021.RPF".
											if (S100RM.ReportUtilities.Rpt_IsReportLocked(xMnuKey + rptNum + ".RPF", ref isLocked))
											{
												RptFlds[2] = "Locked";
											}
											S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "mnudat*rptnme,mnudat*lckrpt", RptLns[3], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
										}
									}

									//   Some menus also list the reports of their sections under a heading of their own.
									xPrvKey = xMnuKey;
									// Some menus continue with section keys. Each pass moves to
									// the next key with its own heading, and the do loop ends on
									// the first key this switch does not change. For example,
									// 040300 makes six passes and ends on 040305.
									switch (xMnuKey)
									{
										case "010700":
											xPrmMnu = new System.Text.StringBuilder("1-7 Subsidiary Account");
											xMnuKey = "010701";
											break;
										case "040300":
											xPrmMnu = new System.Text.StringBuilder("4-3 Set To Pay Report");
											xMnuKey = "040301";
											break;
										case "040301":
											xPrmMnu = new System.Text.StringBuilder(S100RM.GlobalValues.IsCanadaVersion ? "4-3 Cheque Report" : "4-3 Check Report");
											xMnuKey = "040302";
											break;
										case "040302":
											xPrmMnu = new System.Text.StringBuilder("4-3 Lien Waivers");
											xMnuKey = "040303";
											break;
										case "040303":
											xPrmMnu = new System.Text.StringBuilder("4-3 Voucher");
											xMnuKey = "040304";
											break;
										case "040304":
											xPrmMnu = new System.Text.StringBuilder(S100RM.GlobalValues.IsCanadaVersion ? "4-3 Cheques" : "4-3 Checks");
											xMnuKey = "040305";
											break;
									}
								} while (xPrvKey != xMnuKey);
							}
						}

						///   Close the last menu and print the closing lines.
						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[4], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						S100RM.ReportUtilities.Rpt_Wid_Orp(dbConnection, "5,6", RptLns, S100RM.GlobalValues.RptHdr, ref CrtLnf, ref RptHgl);
						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);
						S100RM.ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[6], RptFlds, ref CrtLnf, ref RptHgl, ref S100RM.GlobalValues.RptHdr);

				//   End the report and closing processes here.
				S100RM.ReportUtilities.Rpt_End_Rpt(dbConnection, ref CrtLnf);
				}
			}
			catch (S100RM.CustomErrorException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}
			 
			catch (S100RM.NoRecordsFoundException ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}
			 
			catch (Exception ex)
			{
				//   Error-handling traps for any problems encountered by the report.
				Sage.Diagnostics.Log.Exception(ex);
				throw new S100RM.CustomErrorException("Error in Rpt13060021. " + ex.Message);
			}
		}
		#endregion
	}
}
