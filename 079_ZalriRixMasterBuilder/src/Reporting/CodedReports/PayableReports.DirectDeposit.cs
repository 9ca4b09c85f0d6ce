/*
 * Prints two payables reports, and each one stops early by setting PrintingStopLight.IsRed.
 * Rpt04030621 reads the direct deposit file named on Frm4_3_3, either line by line or in
 * fixed-length blocks. It passes each record to EFTRptDetail in the Pro edition and to DDRptDetail
 * otherwise; these cut fixed columns into the shared DtlStr array, print detail lines and set the
 * file total that the caller prints last. Rpt04030721USA runs the stored report SQL and prints one
 * section per vendor with invoice lines and totals; for a single vendor it prints that section to
 * a PDF and emails it. Both pass header text and line height by ref through every print call.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class PayableReports
	{
		#region Direct Deposit

		public static void Rpt04030621(string[] RptLns)
		{
			string KeyFld = string.Empty;
			string KeyVal = string.Empty;
			int InpFil = 0;
			string cnvFld = string.Empty;
			string TmpVnd = string.Empty;
			string DtaRcd = string.Empty;
			string FldInd = string.Empty;
			int DtlHgt = 0;
			string StrArr = string.Empty;
			// Index 0 is not used; the detail methods fill indexes 1 to 4 and leave their values
			// in place for the next record.
			string[] DtlStr = new string[5]; //Must use 5 or else Origins prints even if the service bureau supplies an origins line.
			decimal crtInvAmt = 0;
			string RptFld = string.Empty;
			int VndNum = 0;
			bool blnRbc = false;

			string RecnbrDelim = string.Empty;

			using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The Pro edition checks three fields and reads two company settings; other
				// editions read one setting and add actpay.acttyp to the fields checked.
				if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
				{
					RptFld = @"actpay.recnum,actpay.vndnme,acppmt.amount";
					// VndNum is the numeric value taken first from cmpvalues, and blnRbc is set
					// when the next value taken from it is not empty.
					string cmpvalues = MiddleMan.GetField(cnn, "cmpany", "vndhrd,vndrbc", KeyVal, KeyFld);
					VndNum = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref cmpvalues, "\t"));
					blnRbc = StringUtilities.MBString.Str_Nxt_Str(1, ref cmpvalues, "\t").Length > 0;
				}
				else
				{
					// blnRbc stays false on this path, so the CRLF probe and the extra first read
					// below are skipped for non-Pro editions.
					TmpVnd = "hrdvnd";
					VndNum = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(cnn, "cmpany", TmpVnd, KeyVal, KeyFld));
					RptFld = @"actpay.recnum,actpay.vndnme,acppmt.amount,actpay.acttyp";
				}

				// A result of -1 from Rpt_Chk_Scr ends the report before the file is opened or
				// anything is printed.
				if (ReportManager.StandardReports.Rpt_Chk_Scr(ref RptFld) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				StrArr = GlobalValues.RptHdr;
				DtaRcd = GlobalValues.RptHdr;
				FldInd = GlobalValues.RptHdr;

				// Walks the header one CrtLnf-separated line at a time and adds each line's third
				// tab-separated value to DtlHgt, so DtlHgt starts at the combined header height.
				while (DtaRcd.Length > 0)
				{
					DtlHgt = (int)(DtlHgt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref DtaRcd, "\t")));
					cnvFld = StringUtilities.MBString.Str_Nxt_Str(2, ref DtaRcd, GlobalConstants.CrtLnf);
				}

				string strFilePath = string.Empty;

				strFilePath = Frm4_3_3.DefInstance.DirDepFileFullPath;

				// Probe: reads the first 1464 characters only to learn whether the file uses CRLF
				// line endings.
				if (blnRbc && VndNum == 0)
				{
					FileIO.OpenReader(@strFilePath, out InpFil);
					if (InpFil > 0)
					{
						char[] buffArray = new char[1464];
						DtaRcd = FileIO.Read(InpFil, buffArray, 0, buffArray.Length);
						// A null result from the first read releases the reader and ends the
						// report.
						if (DtaRcd == null)
						{
							FileIO.RemoveReader(InpFil);
							PrintingStopLight.IsRed = true;
							return;
						}
						// Finding CRLF in the first block switches the main read to line mode,
						// even when VndNum is not 1.
						if (DtaRcd.Contains("\r\n"))
						{
							RecnbrDelim = "\r\n";
						}
						// The probe reader is closed, so the main read below works on a newly
						// opened reader.
						FileIO.RemoveReader(InpFil);
					}
					else
					{
						PrintingStopLight.IsRed = true;
					}
				}
				FileIO.OpenReader(@strFilePath, out InpFil);
				if (InpFil > 0)
				{
					DtlStr[1] = Frm4_3_3.DefInstance.DirDepFileFullPath;
					ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "file*name", RptLns[1], DtlStr, ref StrArr, ref DtlHgt, ref GlobalValues.RptHdr);
					ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[2], DtlStr, ref StrArr, ref DtlHgt, ref GlobalValues.RptHdr);

					// When blnRbc is set, one record is read here, either a line or a
					// 1464-character block. The read below overwrites it, so the file's first
					// record never reaches the detail methods.
					if (blnRbc)
					{
						if (VndNum == 1 || RecnbrDelim == "\r\n")
						{
							DtaRcd = FileIO.ReadRecordFile(InpFil);
						}
						else
						{
							char[] buffArray = new char[1464];
							DtaRcd = FileIO.Read(InpFil, buffArray, 0, buffArray.Length);
						}
					}

					// When VndNum is 1 or records end in "\r\n", records are read line by line.
					// Otherwise fixed-length blocks of intRecordLength characters are read.
					if (VndNum == 1 || RecnbrDelim == "\r\n")
					{

						DtaRcd = FileIO.ReadRecordFile(InpFil);

						// A null on the first read of this loop is treated as failure: the report
						// ends without a total or Rpt_End_Rpt. The edition is checked again for
						// each record to pick the detail method.
						while (true)
						{
							if (DtaRcd == null)
							{
								FileIO.RemoveReader(InpFil);
								PrintingStopLight.IsRed = true;
								return;
							}
							else
							{
								if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
								{
									EFTRptDetail(cnn, DtaRcd, RptLns, GlobalValues.RptHdr, ref StrArr, ref DtlHgt, DtlStr, ref crtInvAmt);
								}
								else
								{
									DDRptDetail(cnn, DtaRcd, RptLns, GlobalValues.RptHdr, ref StrArr, ref DtlHgt, DtlStr, ref crtInvAmt);
								}
							}
							// A null read after at least one record is the normal end of the file.
							// It leaves the loop with the reader still open for the closing steps
							// below.
							string strReadRecord = FileIO.ReadRecordFile(InpFil);
							DtaRcd = strReadRecord;
							if (strReadRecord == null)
							{
								break;
							}
						}
					}
					else
					{
						// Pro records are read as 1464-character blocks and other editions'
						// records as 94-character blocks; both detail methods cut columns at fixed
						// offsets within those lengths.
						int intRecordLength = 0;

						if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
						{
							intRecordLength = 1464;
						}
						else
						{
							intRecordLength = 94;
						}

						char[] buffArray = new char[intRecordLength];
						DtaRcd = FileIO.Read(InpFil, buffArray, 0, intRecordLength);

						// Same pattern as the line loop: each pass refills the buffer with
						// intRecordLength characters, a null on the first read fails the report
						// and a later null ends the file.
						while (true)
						{
							if (DtaRcd == null)
							{
								FileIO.RemoveReader(InpFil);
								PrintingStopLight.IsRed = true;
								return;
							}
							else
							{
								if (GateKeeper.GetProductEdition() == ProductEdition.Pro)
								{
									EFTRptDetail(cnn, DtaRcd, RptLns, GlobalValues.RptHdr, ref StrArr, ref DtlHgt, DtlStr, ref crtInvAmt);
								}
								else
								{
									DDRptDetail(cnn, DtaRcd, RptLns, GlobalValues.RptHdr, ref StrArr, ref DtlHgt, DtlStr, ref crtInvAmt);
								}
							}
							string strRead = FileIO.Read(InpFil, buffArray, 0, intRecordLength);
							DtaRcd = strRead;
							if (strRead == null)
							{
								break;
							}
						}
					}
					// crtInvAmt is set only by a trailer record ('8' or 'Z'). When no trailer was
					// read, or its amount is not above zero, both total lines are skipped.
					if (crtInvAmt > 0)
					{
						ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[2], DtlStr, ref StrArr, ref DtlHgt, ref GlobalValues.RptHdr);
						DtlStr[1] = StringUtilities.MBString.Str_Fmt_Num(crtInvAmt, 0);
						ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "depline*ttldep", RptLns[4], DtlStr, ref StrArr, ref DtlHgt, ref GlobalValues.RptHdr);
					}
					// Rpt_End_Rpt finishes the output before the reader is released; the early
					// null returns above skip both steps.
					ReportManager.ReportUtilities.Rpt_End_Rpt(cnn, ref StrArr);
					FileIO.RemoveReader(InpFil);
				}
				else
				{
					PrintingStopLight.IsRed = true;
				}
			}
		}

		//'*****************************************************************
		//'*****************************************************************
		private static void DDRptDetail(Connection connection, string DtaStr, string[] RptLns, string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] St, ref decimal curTtlDirDept)
		{
			// Handles one record, chosen by its first character. A '6' record prints one detail
			// line, and an '8' record sets the caller's total through curTtlDirDept and prints
			// nothing. Any other record, including an empty one, is ignored. St is the caller's
			// DtlStr.
			string DtaTyp = String.Empty;
			decimal curTtlDirDep = 0.0M;
			string InpStr = String.Empty;


			// Math.Min keeps Substring valid for an empty record: it yields "", which matches no
			// case.
			switch (DtaStr.Substring(0, Math.Min(Convert.ToString(DtaStr).Length, 1)))
			{
				case "6":
					// A three-character code not listed below leaves St[1] holding whatever the
					// previous record put there.
					DtaTyp = DtaStr.Substring(0, Math.Min(Convert.ToString(DtaStr).Length, 3));

					switch (DtaTyp)
					{
						case "622":
							St[1] = "Checking";
							break;

						case "623":
							St[1] = "PreNote Checking";
							break;

						case "632":
							St[1] = "Savings";
							break;

						case "633":
							St[1] = "PreNote Savings";
							break;

						case "627":
							St[1] = "Checking Payment";
							break;

						case "637":
							St[1] = "Savings Payment";
							break;
					}

					// Columns 29-38 hold the amount as 8 whole digits and 2 decimals, e.g.
					// "0000012345" becomes "00000123.45", which is 123.45.
					InpStr = DtaStr.Substring(29, 10);
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 8)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					// The '6' amount goes into the local curTtlDirDep only, so detail amounts are
					// never added to the total the caller prints.
					curTtlDirDep = StringUtilities.MBString.Str_Num_Val(InpStr);
					St[2] = StringUtilities.MBString.Str_Fmt_Cur(curTtlDirDep); //  AMOUNT

					// Columns 39-53 are trimmed into slot 3, and columns 54-75 go into slot 4
					// untrimmed. A '6' record shorter than 76 characters makes Substring throw.
					St[3] = DtaStr.Substring(39, 15).Trim();

					St[4] = Convert.ToString(DtaStr).Substring(54, 22);

					ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "account*type,depline*amount,vendor*recnum,vendor*vndnme", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					break;
				case "8":
					// The '8' amount is 12 characters read as 10 digits and 2 decimals, e.g.
					// "000001234567" becomes 12345.67. Each '8' record overwrites the total, so
					// the last one read is printed.
					InpStr = DtaStr.Substring(32, 12); // amount
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 10)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDept = StringUtilities.MBString.Str_Num_Val(InpStr);
					break;
			}

		}

		//'*****************************************************************
		//'*****************************************************************
		private static void EFTRptDetail(Connection connection, string DtaStr, string[] RptLns, string RptHdr, ref string DtlTxt, ref int TxtHgt, string[] St, ref decimal curTtlDirDept)

		{
			// Handles one Pro-edition record. A 'C' record holds six payment slots spaced 240
			// characters apart: the amount is at 27, the name at 104 and the account at 174 in the
			// first slot, each moved by 240 in the next. A line is printed for each slot whose
			// amount is above zero, and a 'Z' record sets the file total.
			string DtaTyp = String.Empty;
			decimal curTtlDirDep = 0.0M;
			string InpStr = String.Empty;

			switch (DtaStr.Substring(0, Math.Min(Convert.ToString(DtaStr).Length, 1)))
			{
				case "C":
					InpStr = DtaStr.Substring(27, 10);
					// Slot amounts are 8 digits and 2 decimals, e.g. "0000050000" becomes 500.00.
					// A slot at zero or below prints nothing, and St keeps the last printed slot's
					// values.
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 8)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDep = StringUtilities.MBString.Str_Num_Val(InpStr);
					if (curTtlDirDep > 0)
					{
						// St is filled in the order account, name, amount, matching the order of
						// the three field names given to Rpt_Usg_Str.
						St[1] = DtaStr.Substring(174, 19).Trim(); //  BANK ACCOUNT NUMBER
						St[2] = DtaStr.Substring(104, 30).Trim();    //  VENDOR NAME
						St[3] = StringUtilities.MBString.Str_Fmt_Cur(curTtlDirDep);

						ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "vendor*recnum,vendor*vndnme,depline*amount", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					}
					InpStr = DtaStr.Substring(267, 10);
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 8)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDep = StringUtilities.MBString.Str_Num_Val(InpStr);
					if (curTtlDirDep > 0)
					{
						St[1] = DtaStr.Substring(414, 19).Trim(); //  BANK ACCOUNT NUMBER
						St[2] = DtaStr.Substring(344, 30).Trim();    //  VENDOR NAME
						St[3] = StringUtilities.MBString.Str_Fmt_Cur(curTtlDirDep);

						ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "vendor*recnum,vendor*vndnme,depline*amount", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					}
					InpStr = DtaStr.Substring(507, 10);
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 8)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDep = StringUtilities.MBString.Str_Num_Val(InpStr);
					if (curTtlDirDep > 0)
					{
						St[1] = DtaStr.Substring(654, 19).Trim(); //  BANK ACCOUNT NUMBER
						St[2] = DtaStr.Substring(584, 30).Trim();    //  VENDOR NAME
						St[3] = StringUtilities.MBString.Str_Fmt_Cur(curTtlDirDep);

						ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "vendor*recnum,vendor*vndnme,depline*amount", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					}
					InpStr = DtaStr.Substring(747, 10);
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 8)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDep = StringUtilities.MBString.Str_Num_Val(InpStr);
					if (curTtlDirDep > 0)
					{
						St[1] = DtaStr.Substring(894, 19).Trim(); //  BANK ACCOUNT NUMBER
						St[2] = DtaStr.Substring(824, 30).Trim();    //  VENDOR NAME
						St[3] = StringUtilities.MBString.Str_Fmt_Cur(curTtlDirDep);

						ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "vendor*recnum,vendor*vndnme,depline*amount", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					}
					InpStr = DtaStr.Substring(987, 10);
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 8)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDep = StringUtilities.MBString.Str_Num_Val(InpStr);
					if (curTtlDirDep > 0)
					{
						St[1] = DtaStr.Substring(1134, 19).Trim(); //  BANK ACCOUNT NUMBER
						St[2] = DtaStr.Substring(1064, 30).Trim();   //  VENDOR NAME
						St[3] = StringUtilities.MBString.Str_Fmt_Cur(curTtlDirDep);

						ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "vendor*recnum,vendor*vndnme,depline*amount", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					}
					// The sixth slot's account ends at column 1393, so a 'C' record shorter than
					// that makes Substring throw.
					InpStr = DtaStr.Substring(1227, 10);
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 8)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDep = StringUtilities.MBString.Str_Num_Val(InpStr);
					if (curTtlDirDep > 0)
					{
						St[1] = DtaStr.Substring(1374, 19).Trim(); //  BANK ACCOUNT NUMBER
						St[2] = DtaStr.Substring(1304, 30).Trim(); //  VENDOR NAME
						St[3] = StringUtilities.MBString.Str_Fmt_Cur(curTtlDirDep);

						ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "vendor*recnum,vendor*vndnme,depline*amount", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					}
					break;

				case "Z":
					// The 'Z' total is 14 characters split as 12 digits and 2 decimals, e.g.
					// "00000000123456" becomes 1234.56.
					InpStr = DtaStr.Substring(46, 14);
					InpStr = InpStr.Substring(0, Math.Min(InpStr.Length, 12)) + "." + InpStr.Substring(InpStr.Length - Math.Min(InpStr.Length, 2));
					curTtlDirDept = StringUtilities.MBString.Str_Num_Val(InpStr);
					break;
			}

		}

		#endregion Direct Deposit

		//    11/4/13 - Coded version WI492412 BNK250151
		public static void Rpt04030721USA(string[] RptLns, decimal vendorNumberToEmail, List<decimal> vendorsExcludePrint)
		{					
			using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal curDscAaa = 0.0M;
				decimal curTotRet = 0.0M;
				decimal curTotDsc = 0.0M;
				decimal curTotPmt = 0.0M;
				string vndNme = string.Empty;
				string invTot = string.Empty;
				string recNum = string.Empty;
				decimal curCurVnd = 0;
				string CmpEmailAddr = string.Empty;
				decimal CurVndEmail = 0.0M;
				int fld = 0;
				int vrw = 0;
				string fld1 = string.Empty;
				string InpStr = string.Empty;
				string nolbl = string.Empty;
				string TxtStr = string.Empty;
				int SavHgt = 0;
				string CurHgt = string.Empty;
				string[] lblclm = new string[10 + 1];

				string Tmp = GlobalValues.AllFld;
				string RptClc = ReportManager.StandardReports.Rpt_Fld_Clc();
				string RptWhr = ReportManager.StandardReports.Rpt_Whr_Fld();
				Tmp = Tmp + RptClc + RptWhr;
				// The combined field list, calculated fields and where fields must pass
				// Rpt_Chk_Scr, or the report stops.
				if (ReportManager.StandardReports.Rpt_Chk_Scr(ref Tmp) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				InpStr = GlobalValues.RptHdr;
				CurHgt = GlobalValues.RptHdr;
				string Var = string.Empty;
				// vrw becomes the header height. SavHgt and InpStr keep that height and the header
				// text, so each vendor's section can restart from them.
				while (CurHgt.Length > 0)
				{
					vrw = (int)(vrw + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref CurHgt, "\t")));
					Var = StringUtilities.MBString.Str_Nxt_Str(2, ref CurHgt, GlobalConstants.CrtLnf);
				}
				SavHgt = vrw;
				TxtStr = InpStr;

				string SqlStr = GlobalValues.RptSql;

				//if user selected just one vendor to email, add this to the RptSql variable, that was created when they pressed Print (on Screen)
				if (vendorNumberToEmail > 0)
				{
					// The filter is appended to the stored SQL, so its "And" is valid only when
					// that SQL ends inside a where clause. It goes in before the Order By added
					// next.
					SqlStr = SqlStr + (" And acpinv.vndnum = " + vendorNumberToEmail.ToString());
				}

				// The grouping loop below starts a new section whenever the vendor number in
				// column 1 changes, so this ordering decides which rows share a section.
				if (GlobalValues.RptCk1 == 1)
				{
					//'           sort by vendor name and invoice date descending
					SqlStr = SqlStr + " Order By actpay.vndnme, acpinv.invdte DESC";
				}
				else
				{
					//'           sort by vendor number and invoice date descending
					SqlStr = SqlStr + " Order by acpinv.vndnum, acpinv.invdte DESC";
				}

				ZalriRix.DataAccess.RowData dataAccessRowData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(cnn, SqlStr, false, out string RptFld, false, false);

				List<string> dtaRst = dataAccessRowData.GetFieldData();

				int cntRst = dtaRst.Count;

				GlobalValues.GlbFld = RptFld;
				// Counting commas gives the field count, e.g. "a,b,c" has 2 commas and 3 fields.
				// DtaStr gets one extra slot so fields sit at indexes 1 to cntFld.
				int cntFld = StringUtilities.MBString.Str_Ins_Cnt(RptFld, ",") + 1;

				string[] DtaStr = new string[cntFld + 1];
				
				if (cntRst == 0)
				{
					 MBMessageBox.mbMsgBox("No matching records found!");

					PrintingStopLight.IsRed = true;

					return;
				}

				// When printing for everyone, the report stops if the exclusion list holds as many
				// entries as there are rows.
				if ((vendorNumberToEmail == 0) && vendorsExcludePrint.Count == cntRst)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				int i = 0;
				while (i < dtaRst.Count)
				{
					// GlbDta is a copy of the row for other report code; index 0 is left unset, as
					// in DtaStr.
					DtaStr = StringUtilities.MBString.ConvertToStringArray(dtaRst[i]);
					GlobalValues.GlbDta = new string[DtaStr.GetUpperBound(0) + 1];
					for (int gc = 1; gc <= DtaStr.GetUpperBound(0); gc++)
					{
						GlobalValues.GlbDta[gc] = DtaStr[gc];
					}

					//'           This was added to allow for the GUI in the ST version to process
					//'           the large number of reports that are sent. This prevents the application locking up while
					//'           the report engine is processing.
					System.Windows.Forms.Application.DoEvents();
					// DoEvents lets the interface run, so a stop set while it runs ends the report
					// here, without Rpt_End_Rpt for the current section.
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					CurVndEmail = (StringUtilities.MBString.Str_Num_Val(DtaStr[1]));
					curCurVnd = CurVndEmail;
					// Only one row is skipped per pass, so an excluded vendor with several
					// invoices is passed over one row at a time, each time resetting vrw.
					if ((vendorNumberToEmail == 0) && vendorsExcludePrint.Contains(StringUtilities.MBString.Str_Num_Val(DtaStr[1])))
					{
						vrw = SavHgt;
						DtaStr = new string[DtaStr.GetUpperBound(0) + 1];
						i = i + 1;
						continue;
					}

					// Column 14 holds the address used if this section is emailed. The header row
					// is printed from the full result field list.
					string VndEmailAddr = DtaStr[14];
					ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, RptFld, RptLns[1], DtaStr, ref TxtStr, ref vrw, ref GlobalValues.RptHdr, PageObject.eRowType.LAY_HDR);

					// curCurVnd is the vendor of the row just loaded. The loop runs while it
					// equals the section's vendor, and it becomes 0 at the end of the rows.
					while (curCurVnd == CurVndEmail)
					{
						// The invoice balance is columns 7+9+10, e.g. 100.00 + 95.00 + 5.00 =
						// 200.00. curTotRet sums column 8, curTotPmt column 9 and curDscAaa column
						// 10, matching the retain, dsctkn and amount fields on the amounts line.
						curTotDsc = curTotDsc + StringUtilities.MBString.Str_Num_Val(DtaStr[7]) + StringUtilities.MBString.Str_Num_Val(DtaStr[9]) + StringUtilities.MBString.Str_Num_Val(DtaStr[10]);
						curTotRet = curTotRet + StringUtilities.MBString.Str_Num_Val(DtaStr[8]);
						curTotPmt = curTotPmt + StringUtilities.MBString.Str_Num_Val(DtaStr[9]);
						curDscAaa = curDscAaa + StringUtilities.MBString.Str_Num_Val(DtaStr[10]);
						lblclm[1] = DtaStr[5];
						lblclm[2] = DtaStr[6];
						if (DtaStr[12].Length > 0)
						{
							// A job number in column 12 is shown followed by the jobnme found in
							// actrec under that number; without one, column 13 is shown instead.
							lblclm[3] = DtaStr[12] + "   " + ZalriRix.DataAccess.MiddleMan.GetField(cnn, "actrec", "jobnme", StringUtilities.MBString.Str_Num_Val(DtaStr[12]).ToString(), "recnum");
						}
						else
						{
							lblclm[3] = DtaStr[13];
						}

						ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "acpinv.invnum,acpinv.invdte,acpinv*jobnam", RptLns[2], lblclm, ref TxtStr, ref vrw, ref GlobalValues.RptHdr);
						lblclm[1] = StringUtilities.MBString.Str_Fmt_Cur(StringUtilities.MBString.Str_Num_Val(DtaStr[7]) + StringUtilities.MBString.Str_Num_Val(DtaStr[9]) + StringUtilities.MBString.Str_Num_Val(DtaStr[10]));
						lblclm[2] = DtaStr[8];
						lblclm[3] = DtaStr[9];
						lblclm[4] = DtaStr[10];

						ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "acpinv.invbal,acpinv.retain,acppmt.dsctkn,acppmt.amount", RptLns[3], lblclm, ref TxtStr, ref vrw, ref GlobalValues.RptHdr);

						DtaStr = new string[DtaStr.GetUpperBound(0) + 1];

						i = i + 1;

						// After the last row curCurVnd is set to 0, which ends both loops.
						// Otherwise the next row is loaded and ends the section only if its vendor
						// differs; that row is converted again at the top of the outer loop.
						if (i == dtaRst.Count)
						{
							curCurVnd = 0;
						}
						else
						{
							DtaStr = StringUtilities.MBString.ConvertToStringArray(dtaRst[i]);
							curCurVnd = StringUtilities.MBString.Str_Num_Val(DtaStr[1]);
						}
					}

					lblclm[1] = StringUtilities.MBString.Str_Fmt_Num(curTotDsc, 0);
					lblclm[2] = StringUtilities.MBString.Str_Fmt_Num(curTotRet, 0);
					lblclm[3] = StringUtilities.MBString.Str_Fmt_Num(curTotPmt, 0);
					lblclm[4] = StringUtilities.MBString.Str_Fmt_Num(curDscAaa, 0);

					ReportManager.ReportUtilities.Rpt_Wid_Orp(cnn, "4,5", RptLns, GlobalValues.RptHdr, ref TxtStr, ref vrw);

					ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, string.Empty, RptLns[4], lblclm, ref TxtStr, ref vrw, ref GlobalValues.RptHdr);
					ReportManager.ReportUtilities.Rpt_Usg_Str(cnn, "acpinv.invbal,acpinv.retain,acppmt.dsctkn,acppmt.amount", RptLns[5], lblclm, ref TxtStr, ref vrw, ref GlobalValues.RptHdr, PageObject.eRowType.FTR_ROW);

					// Rpt_End_Rpt closes this vendor's section. vrw and TxtStr then go back to the
					// saved header state for the next section.
					ReportManager.ReportUtilities.Rpt_End_Rpt(cnn, ref TxtStr);

					vrw = SavHgt;
					TxtStr = InpStr;

					if (vendorNumberToEmail > 0)
					{
						// Only for a single emailed vendor: the report goes to a PrintDocument
						// whose pages come from ReportUtilities.PrintAllPages.
						// StandardPrintController shows no print progress dialog.
						PrintDocument pd = PrinterSetup.GetDocument();
						pd.PrintController = new StandardPrintController();
						pd.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L";
						pd.PrintPage += new PrintPageEventHandler(ReportUtilities.PrintAllPages);

						GlobalValues.IsPrinterOutput = true;
						GlobalValues.RptPgn = 0;

						string destination = string.Empty;
						string vndnme = MiddleMan.GetField(cnn, "actpay", "vndnme", vendorNumberToEmail.ToString(), "recnum");
						string cmpnme = MiddleMan.GetField(cnn, "cmpany", "cmpnme", "", "");

						// The same destination is passed to the PDF driver set up below, and it is
						// recorded in _directDepositEmailReceiptFilePaths after printing.
						destination = BuildTempPDFFile(VndEmailAddr, vndnme, cmpnme);

						PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);

						PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, destination);

						pd.Print();

						_directDepositEmailReceiptFilePaths.Add(destination);

						List<EmailData> emailDataList = new List<EmailData>();
						// The email carries the PDF, the body from GetDirectDepositEmail and
						// curDscAaa, so it has to be built before the totals are reset. A failed
						// send stops the report.
						emailDataList.Add(CreateEmail(VndEmailAddr, vndnme, cmpnme, destination, GetDirectDepositEmail(cnn, vendorNumberToEmail), curDscAaa));
						if (!SentEmail(emailDataList))
						{
							PrintingStopLight.IsRed = true;
							return;
						}
					}

					// Totals are reset so the next vendor's section starts from zero.
					curTotDsc = 0.0M;
					curTotRet = 0.0M;
					curTotPmt = 0.0M;
					curDscAaa = 0.0M;
				}
			}
		}



	}
}
