/*
 * Builds a coded payroll report of each employee's state wages for one quarter, for either the
 * current or the prior payroll year. It first checks the report setup and reads the payroll year.
 * It then reads three rate settings from payded, one each for tax types 9, 8 and 10, from the live
 * tables or, for the prior year, from the yearly snapshot tables. Ste_Wge is called for every
 * employee in last-name, first-name order, and the results are kept in parallel 1-based arrays. A
 * second pass prints one detail row per kept employee, with drill-down filters, followed by
 * totals. The running row count in totalRows, the header in GlobalValues.RptHdr and the shared
 * firstIndex are passed by ref through the ReportUtilities calls, so those calls must stay in this
 * order.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting {
	public partial class PayrollReports {

		/// <summary>
		/// Convenience overload that runs the report with no drill-down controller.
		/// </summary>
		public static void Rpt05010463(String[] RptLns) {
			Rpt05010463(RptLns, null);
		}

		/// <summary>
		/// RptLns holds the layout lines, and only indexes 1 to 3 are read: 1 is the detail row, 2
		/// and 3 are the total rows. The quarter comes from ReportObjects.Selection1[2] and the
		/// state from ReportObjects.Selection1[1].
		/// </summary>
		public static void Rpt05010463(String[] RptLns, Controller Controller) {
			(string strRecordData, string strRecordTagList, string strHeaderData, string strState, string strFileName) = 
				(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);
			(string firstName, string lastName, string middleName, string ssn, string strTmp) = (String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);
			(decimal grossWage, decimal tax, decimal paymentPeriods, decimal msuWage, decimal grossMsuWage) = (0M, 0M, 0M, 0M, 0M);
			(decimal suiWage, decimal sdiWage, decimal otherAmount) = (0M, 0M, 0M);
			(int rowsInFinalReportForEmployee, int totalRows) = (0, 0);
			string strFullSqlStmtDefault = String.Empty;							//SQL statement versions
			string strFullSqlStmtSnapShot = String.Empty;
			decimal grossWageMax;
			decimal ssnWageMax;
			decimal ssnTaxDefault;
			int recordIndex = 0;
			string strField = String.Empty;
			String workingErrorRecord = String.Empty;
			(decimal[] idRay, decimal[] grossWageRay, decimal[] taxRay) = (null, null, null);
			decimal[] suiWageRay;
			decimal[] sdiWageRay;
			decimal[] otherAmountRay;
			int[] totalRowsForEmployeeRay;
			int qtrnum;
			int employeeCount;
			int PayrollYear = 0;													//Payroll year user wants to run report for, "0" = current payroll year
			bool IsRepPryYr = false;												//Should we print prior year or current year?
			// The controller is stored on the class so the drill-down call in the print loop can
			// use it.
			PayrollReports.mController = Controller;
			String RptNme = "05010431.RPF";										//Report name for codded reports (used for drill down)
			int empCntLocal = 0;
			try {
				using (var Con = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
					decimal grossWageTotal;
					decimal suiWageTotal;
					decimal sdiWageTotal;
					decimal taxTotal;
					decimal otherAmountTotal;
					decimal recordId;
					string strEmpSqlStmt = String.Empty;
					decimal wageMaxLocal;
					decimal grossWageMasterMax = 0M;
					int indexOfThirdFieldInList;
					decimal msuWageMaxAllEmployees;
					string stateSql;
					int firstIndex = 0;
					string firstLines = String.Empty;

					// Get field definitions for wages
					strField = "employ.recnum,employ.socsec,employ.fstnme,employ.lstnme,employ.midini,payded.maxtyp,payded.dftmax,payded.dftrte,payded.taxtyp,payded.clctyp";
					strField += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
					strField += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";
					strHeaderData = StandardReports.Rpt_Fld_Clc();
					strTmp = StandardReports.Rpt_Whr_Fld();
					strField = strField + strHeaderData + strTmp;

					// A result of -1 from the field check stops the report before any database
					// reads, with the stop light set.
					if (StandardReports.Rpt_Chk_Scr(ref strField) == -1) {
						PrintingStopLight.IsRed = true;
						return;
					}
					PayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(Con, "dbprps", "pryear", "", ""));
					IsRepPryYr = (GlobalValues.RptCk2 == 1);

					// A stored year of 0 means payroll was never closed, so there is no prior year
					// to step back to.
					if (PayrollYear == 0 && IsRepPryYr) {
						PrintingStopLight.IsRed = true;
						throw new CustomErrorException("Unable to run report for the prior year. The prior year is defined when you close the payroll year, but payroll has never been closed.\n\nClear the Prior Year checkbox and then try again.");
					}

					if (IsRepPryYr) {
						PayrollYear--;
					}

					// The chosen year is added to the selection text only when it is known, that
					// is, above zero.
					if (PayrollYear > 0) { GlobalValues.RepSel += PayrollYear.ToString(); }

					String[] arrUsg = new String[11];

					if (IsRepPryYr) {
						// For the prior year the employee count comes from the snapshot. A count
						// of zero there means that year's data is no longer in the snapshot.
						empCntLocal = MiddleMan.Dbs_Qry_Cnt_FromSnapShot(Con, "employ", "", PayrollYear);

						if (empCntLocal == 0) {
							PrintingStopLight.IsRed = true;
							throw new CustomErrorException("Unable to run report for the prior year. Payroll data for " + PayrollYear.ToString() + " was archived. Run this report from the payroll archive for that year.");
						}
					} else {
						empCntLocal = MiddleMan.Dbs_Qry_Cnt(Con, "select recnum from employ");
					}

					grossWageMax = 0M;

					(ssnWageMax, ssnTaxDefault) = (0M, 0M);

					recordIndex = 0;

					// Every per-employee array gets one extra slot because entries are filled from
					// index 1, and recordIndex is increased before each store.
					idRay = new decimal[empCntLocal + 1];

					grossWageRay = new decimal[empCntLocal + 1];

					suiWageRay = new decimal[empCntLocal + 1];

					sdiWageRay = new decimal[empCntLocal + 1];

					taxRay = new decimal[empCntLocal + 1];

					totalRowsForEmployeeRay = new int[empCntLocal + 1];

					otherAmountRay = new decimal[empCntLocal + 1];

					(grossWageTotal, suiWageTotal, sdiWageTotal, taxTotal, otherAmountTotal) = (0M, 0M, 0M, 0M, 0M);

					// Count the rows already in the report header
					strRecordTagList = GlobalValues.RptHdr;

					strRecordData = GlobalValues.RptHdr;

					// Each pass adds the number in the third tab-separated field of the next
					// header line to totalRows, then consumes that line up to the line break. This
					// makes later rows number on from the header.
					while (strRecordTagList.Length > 0) {
						totalRows = (int)(totalRows + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strRecordTagList, "\t")));
						firstLines = MBString.Str_Nxt_Str(2, ref strRecordTagList, GlobalValues.CrtLnf);
					}

					strState = ReportObjects.Selection1[1].Trim().ToUpper();
					// Single quotes in the state are doubled so it can sit inside the SQL string
					// literals below.
					stateSql = strState.Replace("'", "''");
					qtrnum = (int)MBString.Str_Num_Val(ReportObjects.Selection1[2]);
					// A quarter that reads as 0 stops the report.
					if (qtrnum == 0) {
						PrintingStopLight.IsRed = true;
						throw new CustomErrorException("Quarter is a required entry for this report.");
					}
					RowData recPayded = new RowData();

					// Read the rate for tax type 9
					
					strField = "payded.maxtyp,payded.dftmax,payded.dftrte";
					if (IsRepPryYr) {
						strFullSqlStmtSnapShot = "Select " + strField + " from [dbo_SnapShot].[payded] where [taxtyp] = 9 And [clctyp] = 3 And [taxste] = '" + stateSql.ToUpper() + " ' And [payrollyear] = ";
						strFullSqlStmtSnapShot += PayrollYear.ToString();
						recPayded = Con.ReadData_FromSnapShot(strFullSqlStmtSnapShot, strField);
					}else {
						strFullSqlStmtDefault = "Select " + strField + " from payded where taxtyp = 9 And clctyp = 3 And Ucase$(taxste) = '" + stateSql + " '";
						recPayded = Con.ReadData(strFullSqlStmtDefault);
					}

					List<String> recPaydedData = recPayded.GetFieldData();
					String[] tmpFldRay = new String[4];

					if (recPaydedData.Count > 0) {
						// With the field list maxtyp,dftmax,dftrte, element 1 is the type,
						// compared with 4. Element 2 divided by element 3, times 100, gives the
						// value; for example 50 and 1000 give 5. Otherwise element 2 is used as
						// is. The same rule is repeated for tax types 8 and 10.
						tmpFldRay = MBString.ConvertToStringArray(recPaydedData[0]);

						ssnWageMax = MBString.Str_Num_Val(tmpFldRay[3]);
						indexOfThirdFieldInList = (int)MBString.Str_Num_Val(tmpFldRay[1]);
						// The division only happens when the divisor is above zero, so a zero
						// entry falls back to the plain value.
						if (indexOfThirdFieldInList > 4 && ssnWageMax > 0) {
							ssnTaxDefault = 100 * (MBString.Str_Num_Val(tmpFldRay[2]) / ssnWageMax);
						}else {
							ssnTaxDefault = MBString.Str_Num_Val(tmpFldRay[2]);
						}
					}

					// Read the rate for tax type 8
					
					if (IsRepPryYr) {
						strFullSqlStmtSnapShot = "Select " + strField + " from [dbo_SnapShot].[payded] where [taxtyp] = 8 And [clctyp] = 1 And [taxste] = '" + stateSql.ToUpper() + " ' And [payrollyear] = ";
						strFullSqlStmtSnapShot += PayrollYear.ToString();
						recPayded = Con.ReadData_FromSnapShot(strFullSqlStmtSnapShot, strField);
					}else {
						strFullSqlStmtDefault = "Select " + strField + " from payded where taxtyp = 8 And clctyp = 1 And Ucase$(taxste) = '" + stateSql + " '";
						recPayded = Con.ReadData(strFullSqlStmtDefault);
					}

					List<String> recPaydedMsuData = recPayded.GetFieldData();
					tmpFldRay = new String[4];

					if (recPaydedMsuData.Count > 0) {
						tmpFldRay = MBString.ConvertToStringArray(recPaydedMsuData[0]);

						msuWageMaxAllEmployees = MBString.Str_Num_Val(tmpFldRay[3]);
						indexOfThirdFieldInList = (int)MBString.Str_Num_Val(tmpFldRay[1]);
						if (indexOfThirdFieldInList > 4 && msuWageMaxAllEmployees > 0) {
							grossWageMax = 100 * (MBString.Str_Num_Val(tmpFldRay[2]) / msuWageMaxAllEmployees);
						}else {
							grossWageMax = MBString.Str_Num_Val(tmpFldRay[2]);
						}
					}

					// Read the rate for tax type 10
					
					if (IsRepPryYr) {
						strFullSqlStmtSnapShot = "Select " + strField + " from [dbo_SnapShot].[payded] where [taxtyp] = 10 And [taxste] = '" + stateSql.ToUpper() + " ' And [payrollyear] = ";
						strFullSqlStmtSnapShot += PayrollYear.ToString();
						recPayded = Con.ReadData_FromSnapShot(strFullSqlStmtSnapShot, strField);
					}else {
						strFullSqlStmtDefault = "Select " + strField + " from payded where taxtyp = 10 And Ucase$(taxste) = '" + stateSql + " '";
						recPayded = Con.ReadData(strFullSqlStmtDefault);
					}

					List<String> recPaydedForEmployeeData = recPayded.GetFieldData();
					tmpFldRay = new String[4];

					if (recPaydedForEmployeeData.Count > 0) {						
						tmpFldRay = MBString.ConvertToStringArray(recPaydedForEmployeeData[0]);

						wageMaxLocal = MBString.Str_Num_Val(tmpFldRay[3]);
						indexOfThirdFieldInList = (int)MBString.Str_Num_Val(tmpFldRay[1]);
						if (indexOfThirdFieldInList > 4 && wageMaxLocal > 0) {
							grossWageMasterMax = 100 * (MBString.Str_Num_Val(tmpFldRay[2]) / wageMaxLocal);
						}else {
							grossWageMasterMax = MBString.Str_Num_Val(tmpFldRay[2]);
						}
					}

					// Loop through employees
					
					RowData recEmploy = new RowData();
					strTmp = "employ.recnum";
					if (IsRepPryYr) {
						// The snapshot query is limited to the chosen payroll year and keeps the
						// same name ordering as the live query.
						strFullSqlStmtSnapShot = "Select " + strTmp + " From [dbo_SnapShot].[employ] Where [payrollyear] = " + PayrollYear.ToString() + " Order by [employ].[lstnme], [employ].[fstnme]";
						recEmploy = Con.ReadData_FromSnapShot(strFullSqlStmtSnapShot, strTmp);
					} else {
						strFullSqlStmtDefault = "Select " + strTmp + " From employ Order by employ.lstnme, employ.fstnme";
						recEmploy = Con.ReadData(strFullSqlStmtDefault, false, out strTmp);
					}
					List<String> recEmployData = recEmploy.GetFieldData();

					employeeCount = recEmployData.Count;
					String[] arrFirstFieldInRecord = new String[2];

					if (employeeCount > 0) {
						foreach (var recEmployDataItem in recEmployData) {
							arrFirstFieldInRecord = MBString.ConvertToStringArray(recEmployDataItem); 
							// Lets the UI process events so a stop request can set the stop light;
							// the report then returns without totals or an ending.
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed) { return; }

							// Variables for specific record
							recordId = MBString.Str_Num_Val(arrFirstFieldInRecord[1]);

							// Get employee's wage and tax values
							Ste_Wge(Con, recordId, qtrnum, PayrollYear, IsRepPryYr, strState, ref grossWage, ref tax, ref paymentPeriods, ref msuWage, ref grossMsuWage, ref suiWage, ref sdiWage, ssnTaxDefault, grossWageMasterMax, ref otherAmount, workingErrorRecord, ref rowsInFinalReportForEmployee);

							// Only write information if we have a wage
							if (Math.Abs(grossWage) > 0 || Math.Abs(suiWage) > 0 || Math.Abs(sdiWage) > 0 || (Math.Abs(otherAmount) > 0 && GlobalValues.RptFmt == 4)) {
								recordIndex++;
								idRay[recordIndex] = recordId;
								grossWageRay[recordIndex] = grossWage;
								suiWageRay[recordIndex] = suiWage;
								sdiWageRay[recordIndex] = sdiWage;
								taxRay[recordIndex] = tax;
								totalRowsForEmployeeRay[recordIndex] = rowsInFinalReportForEmployee;
								otherAmountRay[recordIndex] = otherAmount;
								grossWageTotal = grossWageTotal + grossWage;
								suiWageTotal = suiWageTotal + suiWage;
								sdiWageTotal = sdiWageTotal + sdiWage;
								taxTotal = taxTotal + tax;
								otherAmountTotal = otherAmountTotal + otherAmount;
							}
							arrFirstFieldInRecord = new String[arrFirstFieldInRecord.GetUpperBound(0) + 1];
						}

						//Dig threw employees and print
						
						for (int recordCounter = 1; recordCounter <= (recordIndex); recordCounter++) {
							recordId = idRay[recordCounter];
							if (IsRepPryYr) { //Prior Year snap shot 
								strEmpSqlStmt = MiddleMan.GetField_FromSnapShot(Con, "employ", "socsec,fstnme,lstnme,midini", recordId.ToString(), "recnum", PayrollYear);
							}

							// Falls back to the live employ table whenever the lookup string is
							// empty.
							if (strEmpSqlStmt.Length == 0) {
								strEmpSqlStmt = MiddleMan.GetField(Con, "employ", "socsec,fstnme,lstnme,midini", recordId.ToString(), "recnum");
							}								
							
							// The lookup returns socsec, fstnme, lstnme and midini as one
							// tab-separated string, read off one field at a time in that order.
							ssn = MBString.Str_Nxt_Str(1, ref strEmpSqlStmt, "\t");
							firstName = MBString.Str_Nxt_Str(1, ref strEmpSqlStmt, "\t");
							lastName = MBString.Str_Nxt_Str(1, ref strEmpSqlStmt, "\t");
							middleName = MBString.Str_Nxt_Str(1, ref strEmpSqlStmt, "\t");

							// Numbers of three characters or fewer print blank. With masking on,
							// the Canada layout keeps the last 3 characters and the other layout
							// keeps the last 4; for example 123456789 becomes XXX-XX-6789.
							if (ssn.Length > 3) {
								if (GlobalValues.RptCk1 == 1) {//Mask SSN?
									if (GlobalValues.IsCanadaVersion) {
										arrUsg[1] = "XXX-XXX-" + ssn.Substring(ssn.Length - 3);
									}else {
										arrUsg[1] = "XXX-XX-" + ssn.Substring(ssn.Length - 4);
									}
								} else {
									arrUsg[1] = ssn;
								}
							}else {
								arrUsg[1] = "";
							}
							arrUsg[2] = lastName + ", " + firstName + " " + middleName;
							// Wages are formatted with 0 passed as the second argument; the totals
							// further down use currency formatting instead.
							arrUsg[3] = MBString.Str_Fmt_Num(grossWageRay[recordCounter], 0);
							arrUsg[4] = MBString.Str_Fmt_Num(suiWageRay[recordCounter], 0);
							arrUsg[5] = MBString.Str_Fmt_Num(sdiWageRay[recordCounter], 0);

							// Writes the detail row and advances totalRows and the header.
							ReportUtilities.Rpt_Usg_Str(Con, "employ*socsec,employ*empnme,employ*grswge,employ*suiwge,employ*sdiwge", RptLns[1], arrUsg, ref strRecordData, ref totalRows, ref GlobalValues.RptHdr);

							// Reads back the detail rows just written and moves firstIndex, which
							// the drill-down call below relies on.
							firstLines = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strRecordData, ref firstIndex);

							// Drill-down filter for this employee and quarter. For a year Y the
							// check date runs from 1 January of Y up to, but not including, 1
							// January of Y+1. Without a year, all years in that quarter match.
							strFullSqlStmtDefault = "employ.recnum = " + recordId.ToString() + " And payrec.qtrnum = " + qtrnum.ToString();

							if (PayrollYear > 0) {
								strFullSqlStmtDefault = strFullSqlStmtDefault + " And payrec.chkdte >= #01/01/" + PayrollYear.ToString() + "# And payrec.chkdte < #01/01/" + (PayrollYear + 1).ToString() + "#";
							}

							if (strState.Length > 0) {
								strFullSqlStmtDefault = strFullSqlStmtDefault + " And payrec.taxste = '" + stateSql + " '";
							}

							//Use the codded print wage routines
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], firstLines, PayrollReports.mController, ref firstIndex, "", "employ*grswge", RptNme, strFullSqlStmtDefault);

						}	//Next recordCounter

						// The three total wages overwrite the first three slots of the row values
						// before the two total lines are written.
						arrUsg[1] = MBString.Str_Fmt_Cur(grossWageTotal);
						arrUsg[2] = MBString.Str_Fmt_Cur(suiWageTotal);
						arrUsg[3] = MBString.Str_Fmt_Cur(sdiWageTotal);

						ReportUtilities.Rpt_Wid_Orp(Con, "2,3", RptLns, GlobalValues.RptHdr, ref strRecordData, ref totalRows);

						ReportUtilities.Rpt_Usg_Str(Con, "", RptLns[2], arrUsg, ref strRecordData, ref totalRows, ref GlobalValues.RptHdr);

						// The last total line is tagged as a grand total row.
						ReportUtilities.Rpt_Usg_Str(Con, "employ*grswge,employ*suiwge,employ*sdiwge", RptLns[3], arrUsg, ref strRecordData, ref totalRows, ref GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.GrandTotal);

						ReportUtilities.Rpt_End_Rpt(Con, ref strRecordData);
					}else {
						// With no employees listed, strFileName is deleted and the report stops
						// with an error.
						MBFile.Fil_Kil_Fle(strFileName);
						PrintingStopLight.IsRed = true;
						throw new ZalriRix.ReportManager.CustomErrorException("No employee records found!");

					}
				}//CloseSqlStmt
			} catch (ZalriRix.ReportManager.CustomErrorException e) {
				// Report errors and no-record errors are logged and rethrown unchanged.
				Log.Exception(e, "", "");
				throw;
			} catch (ZalriRix.ReportManager.NoRecordsFoundException e) {
				Log.Exception(e, "", "");
				throw;
			}catch(Exception e) {
				// Any other exception is logged and replaced by a CustomErrorException, so only
				// its message is carried over.
				Log.Exception(e, "", "");
				throw new CustomErrorException("Error in Rpt05010463. " + e.Message);
			}

		}
	}
}
