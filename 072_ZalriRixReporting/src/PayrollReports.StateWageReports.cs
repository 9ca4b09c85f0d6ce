/*
 * Builds two quarterly state wage reports from payroll data for the state and quarter chosen in
 * ReportObjects.Selection1. Each report first validates its field list and reads state rate
 * settings from payded. It then walks every employee in last-name, first-name order through a
 * temporary query file and keeps only employees for whom GetStateWages or Ste_Wge returns a
 * nonzero amount. A second pass looks up each kept employee's SSN and name and writes one detail
 * line per employee, with a drill-down limited to that employee and quarter, followed by a totals
 * line. Both reports share the cancel flag PrintingStopLight.IsRed, the header text in
 * GlobalValues.RptHdr and the class-level mController.
 */
using System;

using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{

		/// <summary>
		/// Quarterly report that pairs wage amounts from GetStateWages with SDI and SUI rates read
		/// from payded, lists employees with any nonzero amount, and totals five columns. It throws
		/// CustomErrorException when the quarter is missing, when no employees exist, or when any
		/// other error occurs. A failed field check or a user cancel returns without throwing.
		/// </summary>
		public static void Rpt05010461(string[] RptLns, Controller Controller)
		{

			string emppnm = String.Empty;
			string empfnm = String.Empty;
			string empmin = String.Empty;
			string empssn = String.Empty;
			string strssn = String.Empty;
			int numemp = 0;
			string strEmpnt0 = String.Empty;
			Decimal col03 = 0;
			Decimal col04 = 0;
			Decimal col05 = 0;
			Decimal col06 = 0;
			Decimal col07 = 0;
			Decimal ytdtot = 0;
			Decimal ytdgrs = 0;
			Decimal ytdtax = 0;
			Decimal ytdsui = 0;
			Decimal ytdsdi = 0;
			Decimal empsgs = 0;
			Decimal empsts = 0;
			Decimal empstt = 0;
			Decimal empstu = 0;
			string strStr = String.Empty;
			string strPam = String.Empty;
			string strGtg = String.Empty;
			string chkdte = String.Empty;
			Decimal empnum = 0;
			int irts = 0;
			int ihnd = 0;
			int inum = 0;
			string updFil = String.Empty;
			string updFld = String.Empty;
			string strSsi = String.Empty;
			Decimal sdimax = 0;
			Decimal sdirte = 0;
			Decimal suimax = 0;
			Decimal suirte = 0;
			int ntxt = 0;
			int inst = 0;
			int ipls = 0;
			int ipus = 0;
			int iflg = 0;
			int iqry = 0;
			int intGtg = 0;
			string qrystr = String.Empty;
			string strTmp = String.Empty;
			int irec = 0;
			int QTR = 0;
			string iqst = String.Empty;
			string qstloc = String.Empty;
			string strxxx = String.Empty;
			string iste = String.Empty;
			int x = 0;
			string RptName = String.Empty;
			string prgOpt = String.Empty;
			// Report name passed to every drill-down call below.
			RptName = "05010431.RPF";

			// Stored at class level so the drill-down calls below can reach the controller; the
			// one-argument overload stores null here.
			mController = Controller;
			try
			{

				// The fixed field list, the calculated fields and the where fields are combined
				// and checked together. A result of -1 stops the report quietly: IsRed is set and
				// the method returns without an exception.
				strTmp = "employ.recnum,employ.socsec,employ.fstnme,employ.lstnme,employ.midini,payded.maxtyp,payded.dftmax,payded.dftrte,payded.taxtyp,payded.clctyp";
				strTmp += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
				strTmp += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";
				prgOpt = StandardReports.Rpt_Fld_Clc();
				strTmp = strTmp + prgOpt + StandardReports.Rpt_Whr_Fld();

				if (StandardReports.Rpt_Chk_Scr(ref strTmp) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				string[] arrRpt = new string[11];

				// Arrays are sized to the employ record count plus one because employees are
				// stored from index 1 up to numemp and index 0 stays unused.
				irec = CBFunctions.Dbs_Rcd_Cnt(DataFunctions.GetDataPath(), "employ");
				Decimal[] col1 = new decimal[irec + 1];
				Decimal[] col02 = new decimal[irec + 1];
				Decimal[] col08 = new decimal[irec + 1];
				Decimal[] col09 = new decimal[irec + 1];
				Decimal[] col10 = new decimal[irec + 1];
				Decimal[] col11 = new decimal[irec + 1];

				strGtg = GlobalValues.RptHdr;
				strStr = GlobalValues.RptHdr;
				strSsi = GlobalValues.RptHdr;

				// Each pass takes a value from the header text, adds its numeric value to inum,
				// and shortens strStr through the ref calls, so the loop ends once the header text
				// is used up. inum is then carried by ref into every later line write.
				while (strStr.Length > 0)
				{
					inum = (int)((System.Decimal) (inum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strStr, "\t"))));
					MBString.Str_Nxt_Str(2, ref strStr, GlobalValues.CrtLnf);
				}

				// The state is upper-cased to match the Ucase$(taxste) comparison, and single
				// quotes are doubled so that a quote in the value stays inside the SQL literal.
				iste = ReportObjects.Selection1[1].Trim().ToUpper();
				string isteSql = iste.Replace("'", "''");
				// A quarter that is blank or not numeric reads as 0 and is rejected before any
				// payroll query runs.
				QTR = (int)( MBString.Str_Num_Val(ReportObjects.Selection1[2]));
				if (QTR == 0)
				{
					PrintingStopLight.IsRed = true;
					throw new CustomErrorException("Quarter is a required entry for this report.");
				}

				strPam = "payded.maxtyp,payded.dftmax,payded.dftrte";
				// Reads the SDI settings row (taxtyp 9, clctyp 3) for the state; varSrt[1..3]
				// receive maxtyp, dftrte and dftmax in the order listed in strPam.
				qrystr = "Select " + strPam + " from payded where taxtyp = 9 And clctyp = 3 And Ucase$(taxste) = '" + isteSql + " '";
				string[] varSrt = new string[4];
				int[] varLng = new int[11];
				string[] varRay = new string[11];

				inst = CBFunctions.Dbs_Opn_Qry(intGtg, DataFunctions.GetDataPath(), qrystr, varSrt, ref strPam, ref iqry, ref varLng, ref varRay, ref iflg);

				if (inst != 0)
				{
					sdimax = MBString.Str_Num_Val(varSrt[3]);
					ntxt = (int)( MBString.Str_Num_Val(varSrt[1]));
					// When maxtyp is above 4 and a positive maximum exists, the stored rate is
					// turned into a percentage of that maximum: dftrte 50 with dftmax 1000 gives
					// 100 * 50 / 1000 = 5. Otherwise dftrte is used as it stands. If no row is
					// found, sdirte stays 0.
					if (ntxt > 4 && sdimax > 0)
					{
						sdirte = (Decimal)(100 * (MBString.Str_Num_Val(varSrt[2]) / sdimax));
					}
					else
					{
						sdirte = MBString.Str_Num_Val(varSrt[2]);
					}

					// The query handle is closed before iqry is reused by the next query.
					inst = CBFunctions.Dbs_Cls_Qry(ref iqry, varRay);

				}

				// Same three fields, read from the taxtyp 10 row for the state, give the SUI
				// maximum and rate.
				qrystr = "Select " + strPam + " from payded where taxtyp = 10 And Ucase$(taxste) = '" + isteSql + " '";
				varSrt = new string[4];
				varLng = new int[11];
				varRay = new string[11];

				inst = CBFunctions.Dbs_Opn_Qry(intGtg, DataFunctions.GetDataPath(), qrystr, varSrt, ref strPam, ref iqry, ref varLng, ref varRay, ref iflg);

				if (inst != 0)
				{
					suimax = MBString.Str_Num_Val(varSrt[3]);
					ntxt = (int)( MBString.Str_Num_Val(varSrt[1]));
					if (ntxt > 4 && suimax > 0)
					{
						suirte = (Decimal)(100 * (MBString.Str_Num_Val(varSrt[2]) / suimax));
					}
					else
					{
						suirte = (Decimal)(MBString.Str_Num_Val(varSrt[2]));
					}

					inst = CBFunctions.Dbs_Cls_Qry(ref iqry, varRay);
				}

				strSsi = "employ.recnum";
				qrystr = "Select " + strSsi + " From employ Order by employ.lstnme, employ.fstnme";

				// Writes the record numbers of all employees, sorted by name, to a temporary file
				// named in updFil; a handle of 0 or less means no employees were found.
				ihnd = CBFunctions.Dbs_Qry_Fil("T", intGtg, DataFunctions.GetDataPath(), ref strxxx, ref qrystr, ref strSsi, ref updFil);
				string[] tmpRy = new string[2];

				if (ihnd > 0)
				{
					//Get the first record in the loop
					ipls = DataFunctions.Dbs_Fst_Fil(updFil, out ipus, tmpRy);

					while (ipls != 0)
					{
						//Check for a user cancel, if they want to cancel then cancel.
                        Application.DoEvents();
                        // DoEvents lets the UI handle a cancel request, which sets IsRed. A cancel
                        // leaves the report unfinished: no totals are written and Rpt_End_Rpt is
                        // not called.
                        if (PrintingStopLight.IsRed)
						{
							return;
						}

						empnum = MBString.Str_Num_Val(tmpRy[1]);
						// GetStateWages fills col03 through col07 by ref for this employee and
						// quarter, using the SDI and SUI rates found above.
						GetStateWages(empnum, QTR, chkdte, ref updFld, iqst, ref qstloc, iste, ref col03, ref empsgs, ref empsts, ref empstt, ref empstu, ref col05, ref col07, sdirte, suirte, ref col04, ref col06, strEmpnt0);

						// Employees whose five amounts are all zero are left off the report and
						// out of the totals.
						if (System.Math.Abs(col03) > 0 || System.Math.Abs(col05) > 0 || System.Math.Abs(col07) > 0 || System.Math.Abs(col04) > 0 || System.Math.Abs(col06) > 0)
						{
							numemp++;
							// Kept values go into parallel arrays at the same index: the record
							// number goes to col1, col03 to col02, col05 to col08, col07 to col09,
							// col04 to col10 and col06 to col11.
							col1[numemp] = empnum;
							col02[numemp] = col03;
							col08[numemp] = col05;
							col09[numemp] = col07;
							col10[numemp] = col04;
							col11[numemp] = col06;
							ytdgrs = ytdgrs + col03;
							ytdsdi = ytdsdi + col04;
							ytdsui = ytdsui + col05;
							ytdtax = ytdtax + col06;
							ytdtot = ytdtot + col07;
						}

						//Redim var(UBound(var)) the var array is equal to the uboud dimension of the tmpry array (variables that have been declared as only being opened correctly.)
						tmpRy = new string[tmpRy.GetUpperBound(0) + 1];
						// tmpRy is replaced with a new array of the same length before each read,
						// so the next record starts from empty slots. A return of 0 ends the loop.
						ipls = DataFunctions.Dbs_Nxt_Fil(updFil, ipus, ref tmpRy);
					}

					// Second pass over the kept employees in the order they were found, which is
					// name order.
					for (x = 1; x <= numemp; x++)
					{
						empnum = col1[x];
						// The lookup returns socsec, fstnme, lstnme and midini as one
						// tab-separated string, and each Str_Nxt_Str call takes the next field in
						// that order.
						strssn = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "socsec,fstnme,lstnme,midini", empnum.ToString(), "recnum");
						empssn = MBString.Str_Nxt_Str(1, ref strssn, "\t");
						empfnm = MBString.Str_Nxt_Str(1, ref strssn, "\t");
						emppnm = MBString.Str_Nxt_Str(1, ref strssn, "\t");
						empmin = MBString.Str_Nxt_Str(1, ref strssn, "\t");

						// SSNs of three characters or fewer print blank. When RptCk1 is 1, only
						// the trailing digits show: a nine-digit value becomes "XXX-XX-" plus its
						// last four digits, or "XXX-XXX-" plus its last three in the Canada
						// version.
						if (empssn.Length > 3)
						{
							if (GlobalValues.RptCk1 == 1)
							{
								if (GlobalValues.IsCanadaVersion)
								{
									arrRpt[1] = "XXX-XXX-" + empssn.Substring(empssn.Length - 3);
								}
								else
								{
									//-- IF STANDARD VERSION MASK AS WELL.
									arrRpt[1] = "XXX-XX-" + empssn.Substring(empssn.Length - 4);
								}
							}
							else
							{
								arrRpt[1] = empssn;
							}
						}
						else
						{
							arrRpt[1] = "";
						}

						arrRpt[2] = emppnm + ", " + empfnm + " " + empmin;
						// Amounts print with no decimals in slots 3 to 7, in the order of the
						// field tags in the next call: col02, col10, col08, col11, col09.
						arrRpt[3] = MBString.Str_Fmt_Num(col02[x], 0);
						arrRpt[4] = MBString.Str_Fmt_Num(col10[x], 0);
						arrRpt[5] = MBString.Str_Fmt_Num(col08[x], 0);
						arrRpt[6] = MBString.Str_Fmt_Num(col11[x], 0);
						arrRpt[7] = MBString.Str_Fmt_Num(col09[x], 0);

						// Writes the detail line from RptLns[1]; the rows just produced are
						// fetched next for the drill-down call.
						ReportUtilities.Rpt_Usg_Str("employ*socsec,employ*empnme,employ*grswge,employ*ttlsui,employ*suiwge,employ*ttlsdi,employ*sdiwge", RptLns[1], arrRpt, ref strGtg, ref inum, ref GlobalValues.RptHdr);
						strSsi = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strGtg, ref irts);


						// The drill-down filter limits the detail to this employee's payroll
						// records for the chosen quarter.
						qrystr = "employ.recnum = " + (empnum.ToString() + (" And payrec.qtrnum = " + (QTR.ToString())));
						// When gross is zero, the drill-down is attached to the ttlsui column
						// instead of grswge.
						if (col02[x] == 0)
						{
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], strSsi, mController, ref irts, "", "employ*ttlsui", RptName, qrystr, false);
						}
						else
						{
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], strSsi, mController, ref irts, "", "employ*grswge", RptName, qrystr, false);
						}

					}

					// Totals print as currency, while the detail amounts above print as whole
					// numbers.
					arrRpt[1] = MBString.Str_Fmt_Cur(ytdgrs);
					arrRpt[2] = MBString.Str_Fmt_Cur(ytdsdi);
					arrRpt[3] = MBString.Str_Fmt_Cur(ytdsui);
					arrRpt[4] = MBString.Str_Fmt_Cur(ytdtax);
					arrRpt[5] = MBString.Str_Fmt_Cur(ytdtot);

					ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref strGtg, ref inum);

					ReportUtilities.Rpt_Usg_Str("", RptLns[2], arrRpt, ref strGtg, ref inum, ref GlobalValues.RptHdr);
					// RptLns[2] is written without field tags, and RptLns[3] is written with them
					// as a bold row.
					ReportUtilities.Rpt_Usg_Str("employ*grswge,employ*ttlsui,employ*suiwge,employ*ttlsdi,employ*sdiwge", RptLns[3], arrRpt, ref strGtg, ref inum, ref GlobalValues.RptHdr, PageObject.eRowType.Bold);
					ReportUtilities.Rpt_End_Rpt(ref strGtg);
				}
				//Else no record were found so kill the file, opened for transport, and inform the user.
				else
				{
					// The temporary query file is deleted before the no-records error is raised.
					MBFile.Fil_Kil_Fle(updFil);
					PrintingStopLight.IsRed = true;
					throw new CustomErrorException("No employee records found!");
				}
			}
			catch (CustomErrorException ex)
			{
				// Errors already raised as CustomErrorException or NoRecordsFoundException pass
				// out without change.
				throw ex;
			}
			catch (NoRecordsFoundException exn)
			{
				throw exn;
			}
			catch (Exception ex)
			{
				// Any other failure is rewrapped with the method name added to its message.
				throw new CustomErrorException("Error in Rpt05010461. " + ex.Message);
			}

		}

		/// <summary>
		/// Runs the report with no controller, so mController is set to null.
		/// </summary>
		public static void Rpt05010461(string[] RptLns)
		{
			Rpt05010461(RptLns, null);
		}

		/// <summary>
		/// Quarterly report that works like Rpt05010461 but gets its amounts from Ste_Wge, reads a
		/// third payded row, and prints only gross, col05 and col06 with three totals. Its errors
		/// and cancel handling follow the same rules.
		/// </summary>
		public static void Rpt05010463(string[] RptLns, Controller Controller)
		{


			string emppnm = String.Empty;
			string empfnm = String.Empty;
			string empmin = String.Empty;
			string empssn = String.Empty;
			string strssn = String.Empty;
			Decimal empsdziso = 0;
			Decimal ytdgrs = 0;
			Decimal ytdtax = 0;
			Decimal ytdsui = 0;
			Decimal ytdsdi = 0;
			Decimal ytdtot = 0;
			int numemp = 0;
			int icls = 0;
			string emptxt = String.Empty;
			Decimal col03 = 0;
			Decimal col04 = 0;
			Decimal col05 = 0;
			Decimal col06 = 0;
			Decimal col07 = 0;
			Decimal empstu = 0;
			Decimal empstd = 0;
			Decimal empsts = 0;
			Decimal empiso = 0;
			string strStr = String.Empty;
			string strPam = String.Empty;
			string strGtg = String.Empty;
			string chkdte = String.Empty;
			string strArg1 = String.Empty;
			string strArg2 = String.Empty;
			string strArg3 = String.Empty;

			Decimal empnum = 0;
			int irts = 0;
			int ihnd = 0;
			int inum = 0;
			int iwge1 = 0;
			int iwge2 = 0;
			int iwge3 = 0;
			string updFil = String.Empty;
			string updFld = String.Empty;
			string strSsi = String.Empty;
			Decimal sdimax = 0;
			Decimal sdirte = 0;
			Decimal suimax = 0;
			Decimal suirte = 0;
			int ntxt = 0;
			int inst = 0;
			int ipls = 0;
			int ipus = 0;
			int iflg = 0;
			int iqry = 0;
			int intGtg = 0;
			string qrystr = String.Empty;
			string strTmp = String.Empty;
			int irec = 0;
			int QTR = 0;
			string iqst = String.Empty;
			string qstloc = String.Empty;
			string strxxx = String.Empty;
			string iste = String.Empty;
			int x = 0;
			string RptName = String.Empty;

			RptName = "05010431.RPF";
			string fldspc = String.Empty;

			mController = Controller;
			try
			{

				strTmp = "employ.recnum,employ.socsec,employ.fstnme,employ.lstnme,employ.midini,payded.maxtyp,payded.dftmax,payded.dftrte,payded.taxtyp,payded.clctyp";
				strTmp += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
				strTmp += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";
				fldspc = StandardReports.Rpt_Fld_Clc();
				strTmp = strTmp + fldspc + StandardReports.Rpt_Whr_Fld();

				if (StandardReports.Rpt_Chk_Scr(ref strTmp) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				string[] arrRpt = new string[11];

				irec = CBFunctions.Dbs_Rcd_Cnt(DataFunctions.GetDataPath(), "employ");
				Decimal[] col1 = new decimal[irec + 1];
				Decimal[] col02 = new decimal[irec + 1];
				Decimal[] col08 = new decimal[irec + 1];
				Decimal[] col09 = new decimal[irec + 1];
				Decimal[] col10 = new decimal[irec + 1];
				Decimal[] col11 = new decimal[irec + 1];
				Decimal[] col12 = new decimal[irec + 1];
				strGtg = GlobalValues.RptHdr;
				strStr = GlobalValues.RptHdr;
				strSsi = GlobalValues.RptHdr;

				while (strStr.Length > 0)
				{
					inum = (int)((System.Decimal) (inum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strStr, "\t"))));
					MBString.Str_Nxt_Str(2, ref strStr, GlobalValues.CrtLnf);
				}

				iste = ReportObjects.Selection1[1].Trim().ToUpper();
				string isteSql = iste.Replace("'", "''");
				QTR = (int)( MBString.Str_Num_Val(ReportObjects.Selection1[2]));
				if (QTR == 0)
				{
					PrintingStopLight.IsRed = true;
					throw new CustomErrorException("Quarter is a required entry for this report.");
				}

				strPam = "payded.maxtyp,payded.dftmax,payded.dftrte";
				qrystr = "Select " + strPam + " from payded where taxtyp = 9 And clctyp = 3 And Ucase$(taxste) = '" + isteSql + " '";
				string[] varSrt = new string[4];
				int[] varLng = new int[11];
				string[] varRay = new string[11];

				inst = CBFunctions.Dbs_Opn_Qry(intGtg, DataFunctions.GetDataPath(), qrystr, varSrt, ref strPam, ref iqry, ref varLng, ref varRay, ref iflg);
				if (inst != 0)
				{
					sdimax = MBString.Str_Num_Val(varSrt[3]);
					ntxt = (int)( MBString.Str_Num_Val(varSrt[1]));
					if (ntxt > 4 && sdimax > 0)
					{
						sdirte = (Decimal)(100 * (MBString.Str_Num_Val(varSrt[2]) / sdimax));
					}
					else
					{
						sdirte = MBString.Str_Num_Val(varSrt[2]);
					}

					inst = CBFunctions.Dbs_Cls_Qry(ref iqry, varRay);

				}

				// Reads the taxtyp 8, clctyp 1 row for the state into suimax and suirte, using the
				// same percentage rule as the other rate reads.
				qrystr = "Select " + strPam + " from payded where taxtyp = 8 And clctyp = 1 And Ucase$(taxste) = '" + isteSql + " '";
				varSrt = new string[4];
				varLng = new int[11];
				varRay = new string[11];
				inst = CBFunctions.Dbs_Opn_Qry(intGtg, DataFunctions.GetDataPath(), qrystr, varSrt, ref strPam, ref iqry, ref varLng, ref varRay, ref iflg);
				if (inst != 0)
				{
					suimax = MBString.Str_Num_Val(varSrt[3]);
					ntxt = (int)( MBString.Str_Num_Val(varSrt[1]));
					if (ntxt > 4 && suimax > 0)
					{
						suirte = (Decimal)(100 * (MBString.Str_Num_Val(varSrt[2]) / suimax));
					}
					else
					{
						suirte = (Decimal)(MBString.Str_Num_Val(varSrt[2]));
					}

					inst = CBFunctions.Dbs_Cls_Qry(ref iqry, varRay);

				}

				// Reads the taxtyp 10 row into empsdziso and empiso. empiso, not suirte, is the
				// rate passed to Ste_Wge.
				qrystr = "Select " + strPam + " from payded where taxtyp = 10 And Ucase$(taxste) = '" + isteSql + " '";
				varSrt = new string[4];
				varLng = new int[11];
				varRay = new string[11];

				inst = CBFunctions.Dbs_Opn_Qry(intGtg, DataFunctions.GetDataPath(), qrystr, varSrt, ref strPam, ref iqry, ref varLng, ref varRay, ref iflg);

				if (inst != 0)
				{
					empsdziso = MBString.Str_Num_Val(varSrt[3]);
					ntxt = (int)( MBString.Str_Num_Val(varSrt[1]));
					if (ntxt > 4 && empsdziso > 0)
					{
						empiso = (Decimal)(100 * (MBString.Str_Num_Val(varSrt[2]) / empsdziso));
					}
					else
					{
						empiso = MBString.Str_Num_Val(varSrt[2]);
					}

					inst = CBFunctions.Dbs_Cls_Qry(ref iqry, varRay);
				}

				strSsi = "employ.recnum";
				qrystr = "Select " + strSsi + " From employ Order by employ.lstnme, employ.fstnme";

				ihnd = CBFunctions.Dbs_Qry_Fil("T", intGtg, DataFunctions.GetDataPath(), ref strxxx, ref qrystr, ref strSsi, ref updFil);

				string[] tmpRy = new string[2];
				if (ihnd > 0)
				{
					//Get the first record in the loop
					ipls = DataFunctions.Dbs_Fst_Fil(updFil, out ipus, tmpRy);

					while (ipls != 0)
					{
						//Check for a user cancel, if they want to cancel then cancel.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
						{
							return;
						}

						empnum = MBString.Str_Num_Val(tmpRy[1]);
						// Ste_Wge fills col03 through col07, the three iwge values and icls by ref
						// for this employee and quarter.
						Ste_Wge(empnum, strArg1, strArg2, strArg3, ref iwge1, ref iwge2, ref iwge3, QTR, chkdte, ref updFld, iqst, ref qstloc, iste, ref col03, ref col04, ref empsts, ref empstd, ref empstu, ref col05, ref col06, sdirte, empiso, ref col07, emptxt, ref icls);

						// && binds tighter than ||, so col07 keeps an employee only when RptFmt is
						// 4. For example, with col03, col05 and col06 all 0 and col07 at 12.5, the
						// employee is kept under RptFmt 4 and skipped under any other format.
						if (System.Math.Abs(col03) > 0 || System.Math.Abs(col05) > 0 || System.Math.Abs(col06) > 0 || System.Math.Abs(col07) > 0 && GlobalValues.RptFmt == 4)
						{
							numemp++;
							col1[numemp] = empnum;
							col02[numemp] = col03;
							col08[numemp] = col05;
							col09[numemp] = col06;
							col10[numemp] = col04;
							// The icls value is stored as a decimal alongside the amounts, and
							// col07 goes into the extra col12 array.
							col11[numemp] = icls;
							col12[numemp] = col07;
							ytdgrs = ytdgrs + col03;
							ytdsui = ytdsui + col05;
							ytdtax = ytdtax + col06;
							ytdsdi = ytdsdi + col04;
							ytdtot = ytdtot + col07;
						}

						//Redim var(UBound(var)) the var array is equal to the uboud dimension of the tmpry array (variables that have been declared as only being opened correctly.)
						tmpRy = new string[tmpRy.GetUpperBound(0) + 1];
						ipls = DataFunctions.Dbs_Nxt_Fil(updFil, ipus, ref tmpRy);

					}

					for (x = 1; x <= numemp; x++)
					{
						empnum = col1[x];
						strssn = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "socsec,fstnme,lstnme,midini", empnum.ToString(), "recnum");
						empssn = MBString.Str_Nxt_Str(1, ref strssn, "\t");
						empfnm = MBString.Str_Nxt_Str(1, ref strssn, "\t");
						emppnm = MBString.Str_Nxt_Str(1, ref strssn, "\t");
						empmin = MBString.Str_Nxt_Str(1, ref strssn, "\t");

						if (empssn.Length > 3)
						{
							if (GlobalValues.RptCk1 == 1)
							{
								if (GlobalValues.IsCanadaVersion)
								{
									arrRpt[1] = "XXX-XXX-" + empssn.Substring(empssn.Length - 3);
								}
								else
								{
									//-- IF STANDARD VERSION MASK AS WELL.
									arrRpt[1] = "XXX-XX-" + empssn.Substring(empssn.Length - 4);
								}
							}
							else
							{
								arrRpt[1] = empssn;
							}
						}
						else
						{
							arrRpt[1] = "";
						}

						arrRpt[2] = emppnm + ", " + empfnm + " " + empmin;
						// Only three amounts are printed: col02 (gross), col08 and col09.
						arrRpt[3] = MBString.Str_Fmt_Num(col02[x], 0);
						arrRpt[4] = MBString.Str_Fmt_Num(col08[x], 0);
						arrRpt[5] = MBString.Str_Fmt_Num(col09[x], 0);

						ReportUtilities.Rpt_Usg_Str("employ*socsec,employ*empnme,employ*grswge,employ*suiwge,employ*sdiwge", RptLns[1], arrRpt, ref strGtg, ref inum, ref GlobalValues.RptHdr);
						strSsi = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strGtg, ref irts);

						qrystr = "employ.recnum = " + empnum.ToString() + " And payrec.qtrnum = " + QTR.ToString();
						// When a state was entered, the drill-down is also limited to payroll
						// records taxed to that state.
						if (iste.Length > 0)
						{
							qrystr = qrystr + " And payrec.taxste = '" + isteSql + " '";
						}

						ReportUtilities.CodedReportMiracleWorker(RptLns[1], strSsi, mController, ref irts, "", "employ*grswge", RptName, qrystr, false);
					}

					// Only the gross, SUI and tax totals are printed. The SDI and col07 totals are
					// accumulated but not written out.
					arrRpt[1] = MBString.Str_Fmt_Cur(ytdgrs);
					arrRpt[2] = MBString.Str_Fmt_Cur(ytdsui);
					arrRpt[3] = MBString.Str_Fmt_Cur(ytdtax);
					ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref strGtg, ref inum);

					ReportUtilities.Rpt_Usg_Str("", RptLns[2], arrRpt, ref strGtg, ref inum, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str("employ*grswge,employ*suiwge,employ*sdiwge", RptLns[3], arrRpt, ref strGtg, ref inum, ref GlobalValues.RptHdr, PageObject.eRowType.Bold);
					ReportUtilities.Rpt_End_Rpt(ref strGtg);

				}
				//Else no record were found so kill the file, opened for transport, and inform the user.
				else
				{
					MBFile.Fil_Kil_Fle(updFil);
					PrintingStopLight.IsRed = true;
					throw new CustomErrorException("No employee records found!");
				}



			}
			catch (CustomErrorException ex)
			{
				throw ex;
			}
			catch (NoRecordsFoundException exn)
			{
				throw exn;
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in Rpt05010463. " + ex.Message);
			}

		}

		/// <summary>
		/// Runs the report with no controller, so mController is set to null.
		/// </summary>
		public static void Rpt05010463(string[] RptLns)
		{
			Rpt05010463(RptLns, null);
		}
	}

}
