/*
 * Builds two per-employee history reports, one for sick time and one for vacation, each as a
 * heading, one line per pay record and summary lines written into a shared FileOut buffer through
 * ReportUtilities. Both report methods follow the same order. They add up the report width from
 * the header, build the employee query from the user's selection and check field security. Then,
 * for each employee, they print a carry-forward heading, read that employee's pay records by check
 * date while keeping a running balance, and print totals before ending the report. Cancellation is
 * shared through PrintingStopLight.IsRed, which is checked once per employee after pending UI
 * events run. Errors are logged; the two known exception types are rethrown and any other is
 * wrapped in a CustomErrorException.
 */
using System;
using System.Collections.Generic;
using ZalriRix;
using ZalriRix.DataAccess;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.BusinessLogic;
using System.Windows.Forms.VisualStyles;

namespace ZalriRix.Reporting 
{
    public partial class PayrollReports
	{
		#region Employee Sick Time History

		/// <summary>
		/// Sick-time history: for each selected employee it prints the sick carry-forward, then
		/// each pay record's sick hours taken, worked hours, sick accrued and running sick balance.
		/// It ends with column totals and the stored balance printed next to the computed one.
		/// drillDownController is handed to CodedReportMiracleWorker so heading and detail rows can
		/// drill down; callers may pass null.
		/// </summary>
		public static void Rpt05010881(String[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            try
            {
                using (NorveTor.SQL.Connection Cn1 = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    String RowReport = String.Empty;
                    int RowCount = 0;
                    String FileOut = GlobalValues.RptHdr;
                    String HdrStr = GlobalValues.RptHdr;
                    Int32 RptWdth = 0;
                    String RwrFil = String.Empty;

                    // Build Header Table

                    while (HdrStr.Length > 0)
                    {
                        // The loop ends only when HdrStr is empty, so these two ref calls must
                        // consume it; each pass adds the numeric value of the first returned piece
                        // to the width, e.g. pieces "10" and "25" give RptWdth 35.
                        RptWdth = Convert.ToInt32(RptWdth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrStr, "\t")));
                        RwrFil = MBString.Str_Nxt_Str(2, ref HdrStr, GlobalValues.CrtLnf);
                    }

                    String RecordSelect = "employ.recnum,employ.fstnme,employ.midini,employ.lstnme,employ.sckbeg,employ.accsck";

                    String QueryString = "Select " + RecordSelect + " From employ";

                    // Slot 1 of both shared field arrays is set to the employee key before the
                    // where-clause builder runs.
                    ReportObjects.DataField1[1] = "employ.recnum";
                    ReportObjects.DataField2[1] = "employ.recnum";

                    // RepSel is saved here and restored right after Rpt_Whr_Rpt, so whatever that
                    // call does to it does not carry past this point.
                    String RepTmpSel = GlobalValues.RepSel;
                    string FinalQueryCriteria = String.Empty;
                    ReportUtilities.Rpt_Whr_Rpt(Cn1, "employ.recnum", ref FinalQueryCriteria);
                    GlobalValues.RepSel = RepTmpSel;
                    // Ordering by employ.recnum makes employees appear in record-number order.
                    String Cmd = ReportUtilities.BuildNewQuery(QueryString, FinalQueryCriteria, " Order By employ.recnum");

					String Record_Select = RecordSelect;
					// The employee and pay-record columns are combined only for the security
					// check; a result of -1 turns the stop light red and returns before anything
					// is written.
					Record_Select = Record_Select + ",payrec.recnum,payrec.chkdte,payrec.sckhrs,payrec.ttlhrs,payrec.vachrs"
					                              + ",payrec.holhrs,payrec.accsck,payrec.status";

					// Check for security restrictions

					if (StandardReports.Rpt_Chk_Scr(ref Record_Select) == -1)
					{
						PrintingStopLight.IsRed = true;
						return;
					}

					// Array to hold employee header line
					
					String[] EmpLne = new String[15];
                    // ReadData overwrites RecordSelect through its out parameter, and the comma
                    // count gives the field count, e.g. six fields have five commas, so FldCnt is
                    // 6.
                    RowData employeeDataSet = Cn1.ReadData(Cmd, false, out RecordSelect, false, false);
                    List<string> returnedValues = employeeDataSet.GetFieldData();
                    int returnedValuesCount = returnedValues.Count;
                    int FldCnt = MBString.Str_Ins_Cnt(RecordSelect, ",") + 1;
                    String[] Recs = new String[FldCnt + 1];
                    // An empty selection is reported as NoRecordsFoundException, which the catch
                    // below logs and rethrows unchanged.
                    if (returnedValuesCount == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
					foreach (string currentItem in returnedValues)
					{
						Recs = MBString.ConvertToStringArray(currentItem);

						// Pending UI events run once per employee, so anything that sets IsRed
						// during them is seen by the next check; returning there skips
						// Rpt_End_Rpt.
						System.Windows.Forms.Application.DoEvents();

						// Test for cancel

						if (PrintingStopLight.IsRed == true)
						{
							return;
						}
                        // Fields are read by position in select order: Recs[1] recnum, Recs[2] to
                        // Recs[4] the name parts, Recs[5] sckbeg, Recs[6] accsck.
                        decimal dEmpNum = MBString.Str_Num_Val(Recs[1]);
                        decimal dSckDef = MBString.Str_Num_Val(Recs[6]);
                        decimal dTotal = dSckDef;
                        String sFullName = Recs[2];
						// The middle part is added only when non-empty, so "Ann", "", "Lee" gives
						// "Ann Lee" and "Ann", "B", "Lee" gives "Ann B Lee"; with recnum 17 the
						// heading value is "17 - Ann B Lee".
						if (Recs[3].Length > 0)
						{
							sFullName = sFullName + " " + Recs[3];
						}
						sFullName = sFullName + " " + Recs[4];
						EmpLne[1] = dEmpNum.ToString() + " - " + sFullName;
                        decimal dCurSck = MBString.Str_Num_Val(Recs[5]);

						// If this is a snap shot report use the snap shot record for last year carry forward

						String Pay_Whr = "where payrec.empnum = " + dEmpNum.ToString();

						String sHdrLne = RptLns[1];
						// With RptCk1 set to 1, a positive oldest snapshot year replaces the
						// carry-forward with that snapshot's sckbeg, and pay records are not
						// limited by date.
						if (GlobalValues.RptCk1 == 1)
						{
							int iSnapShotYear = SnapShot.GetOldestSnapShotYearForEmployee(Cn1, dEmpNum);
							if (iSnapShotYear > 0)
							{
								dCurSck = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(Cn1, "employ", "sckbeg", dEmpNum.ToString(), "recnum", iSnapShotYear));
								// The relabel is made on a copy of RptLns[1] for this employee
								// only. For a snapshot year of
								// 2010 the label reads "Sick Carry Forward From 2009".
								sHdrLne = RptLns[1].Replace("Last Year Carry Forward Sick", "Sick Carry Forward From " + (iSnapShotYear - 1).ToString());
							}
						}
						else
						{
							// Outside snapshot mode, a positive pryear limits pay records to that
							// year onward, e.g. 2012 appends " and payrec.chkdte >= #01/01/2012#";
							// zero or a non-number adds no date filter.
							int returnValue = (int) MBString.Str_Num_Val(MiddleMan.GetField(Cn1, "dbprps", "pryear", "" , ""));
							if (returnValue > 0)
							{
								Pay_Whr = Pay_Whr + " and payrec.chkdte >= #01/01/" + returnValue.ToString() + "#";
							}
						}
						
						// The running balance starts from the carry-forward, not from accsck;
						// dSckDef keeps accsck for the final balance line.
						dTotal = dCurSck;

						EmpLne[2] = MBString.Str_Fmt_Cur(dCurSck);
						// The heading is written as a Heading row; GetBottomDetailRows then takes
						// the rows just added to FileOut, and RowCount tracks the position, so the
						// drill-down below attaches to this heading keyed on employ.recnum.
						ReportUtilities.Rpt_Usg_Str(Cn1, "payrec*empnme,payrec*sckbeg", sHdrLne, EmpLne, ref FileOut, ref RptWdth,
													 ref GlobalValues.RptHdr, PageObject.eRowType.Heading);
						RowReport = ReportUtilities.GetBottomDetailRows(sHdrLne + GlobalValues.CrtLnf, FileOut, ref RowCount);

						// Drill-down for the employee heading
						ReportUtilities.CodedReportMiracleWorker(sHdrLne, RowReport, drillDownController, ref RowCount,
						                                         "employ.recnum", "payrec*empnme", "", "");

						// RecordSelect is reused for the pay-record query. Ordering by chkdte
						// makes the running balance build up in check-date order.
						RecordSelect = "payrec.recnum,payrec.chkdte,payrec.sckhrs,payrec.ttlhrs,payrec.vachrs,payrec.holhrs,payrec.accsck,payrec.status";
                        String QueryString2 = "Select " + RecordSelect + " from payrec " + Pay_Whr + " Order By chkdte";
                        RowData payrecDataSet = Cn1.ReadData(QueryString2, false, out RecordSelect, false, false);
                        List<string> payrecReturnedValues = payrecDataSet.GetFieldData();

                        // The three totals restart at zero for each employee.
                        String[] Record = new String[9];
						Boolean DataFind = payrecReturnedValues.Count > 0;
                        decimal dTot1 = 0;
                        decimal dTot2 = 0;
                        decimal dTot3 = 0;

						foreach (string payrecCurrentItem in payrecReturnedValues)
						{
                            Record = MBString.ConvertToStringArray(payrecCurrentItem);

                            // EmpLne is reused. Slots 1 and 2 now hold the pay record's recnum and
                            // chkdte, replacing the heading values, and slot 6 carries the balance
                            // or "Void".
                            EmpLne[1] = Record[1];
							EmpLne[2] = Record[2];
							
							// Void Check

                            decimal dTokn = 0;
                            decimal dAcru = 0;
                            decimal dTot = 0;
                            // Records with status 4 or above are shown as Void with zero amounts;
                            // they leave the running balance unchanged and add zero to the totals.
                            if (MBString.Str_Num_Val(Record[8]) < 4)
                            {
								// Taken is sckhrs, the worked column is ttlhrs minus sick,
								// vacation and holiday hours, and the balance adds accsck then
								// subtracts taken. For example, ttlhrs 40, sckhrs 8, vachrs 0,
								// holhrs 0, accsck 1.5 and a balance of 20 give taken 8, worked 32
								// and balance 13.5.
								dTokn = MBString.Str_Num_Val(Record[3]);
                                dAcru = MBString.Str_Num_Val(Record[4]) - dTokn - MBString.Str_Num_Val(Record[5]) - MBString.Str_Num_Val(Record[6]);
                                dTot  = MBString.Str_Num_Val(Record[7]);
								dTotal = dTotal + dTot - dTokn;
								EmpLne[6] = MBString.Str_Fmt_Num(dTotal);
							}
							else
							{
								EmpLne[6] = "Void";
							}

							// dAcru goes into the hrswrk column and dTot into the sckacr column,
							// following the field list passed below.
							EmpLne[3] = MBString.Str_Fmt_Num(dTokn);
							EmpLne[4] = MBString.Str_Fmt_Num(dAcru);
							EmpLne[5] = MBString.Str_Fmt_Num(dTot);

							dTot1 = dTot1 + dTokn;
							dTot2 = dTot2 + dAcru;
							dTot3 = dTot3 + dTot;
							// Each detail row is written and then given drill-down on
							// payrec.recnum, the same way as the heading.
							ReportUtilities.Rpt_Usg_Str(Cn1, @"payrec*recnum,payrec*chkdte,payrec*scktkn,payrec*hrswrk,payrec*sckacr,payrec*sckbal"
                                , RptLns[2], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
							RowReport = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, FileOut, ref RowCount);
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], RowReport, drillDownController, ref RowCount, "payrec.recnum", "payrec*recnum");
						}

						// The summary lines are printed only when the employee had pay records;
						// RptLns[3] is written with whatever EmpLne still holds from the last
						// detail row.
						if (DataFind)
						{

							ReportUtilities.Rpt_Usg_Str(Cn1, "", RptLns[3], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
							// Slots 1 to 3 are overwritten with the totals of taken, worked and
							// accrued, and written as a Totalling row.
							EmpLne[1] = MBString.Str_Fmt_Num(dTot1);
							EmpLne[2] = MBString.Str_Fmt_Num(dTot2);
							EmpLne[3] = MBString.Str_Fmt_Num(dTot3);
							ReportUtilities.Rpt_Usg_Str(Cn1, @"payrec*scktkn,payrec*hrswrk,payrec*sckacr", RptLns[4], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr, 
								PageObject.eRowType.Totalling);

							// The stored accsck is printed beside the computed running balance, so
							// a difference between them shows on the report.
							EmpLne[1] = MBString.Str_Fmt_Num(dSckDef);
							EmpLne[2] = MBString.Str_Fmt_Num(dTotal);

							ReportUtilities.Rpt_Usg_Str(Cn1, "employ*sckbal,payrec*sckbal", RptLns[5], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
						}

						// RptLns[6] is written for every employee, including those with no pay
						// records.
						ReportUtilities.Rpt_Usg_Str(Cn1, String.Empty, RptLns[6], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
					}
					// Rpt_End_Rpt is reached only when every employee is processed without a
					// cancel.
					ReportUtilities.Rpt_End_Rpt(Cn1, ref FileOut);  // End of Record selection
                }
            }
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Any other exception is wrapped with the report's method name in front of its
                // message.
                throw new CustomErrorException("Error in Rpt05010881. " + ex.Message);
            }
        }
		#endregion 
		#region Employee Vacation History
        
        /// <summary>
        /// Overload without drill-down; it runs the full report with a null controller.
        /// </summary>
        public static void Rpt05010886(String[] RptLns)
        {
            Rpt05010886(RptLns, null);
        }

		/// <summary>
		/// Vacation history: the same flow as the sick report, using vacbeg and accvac for the
		/// employee fields and vacation hours for each pay record.
		/// </summary>
		public static void Rpt05010886(String[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            try
            {
                using (NorveTor.SQL.Connection Cn1 = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    String RowReport = String.Empty;
                    int RowCount = 0;
                    String FileOut = GlobalValues.RptHdr;
                    String HdrStr = GlobalValues.RptHdr;
                    Int32 RptWdth = 0;
                    String RwrFil = String.Empty;

                    // Build Header Table

                    while (HdrStr.Length > 0)
                    {
                        // As in the sick report, the loop relies on the ref calls shortening
                        // HdrStr until it is empty.
                        RptWdth = Convert.ToInt32(RptWdth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrStr, "\t")));
                        RwrFil = MBString.Str_Nxt_Str(2, ref HdrStr, GlobalValues.CrtLnf);
                    }

					// Open Select Query

					String RecordSelect = "employ.recnum,employ.fstnme,employ.midini,employ.lstnme,employ.vacbeg,employ.accvac";

					ReportObjects.DataField1[1] = "employ.recnum";
					ReportObjects.DataField2[1] = "employ.recnum";

					// RepSel is saved and restored around the where-clause builder, as above.
					String RepTmpSel = GlobalValues.RepSel;
					string FinalQueryCriteria = String.Empty;
					ReportUtilities.Rpt_Whr_Rpt(Cn1, "employ.recnum", ref FinalQueryCriteria);
					GlobalValues.RepSel = RepTmpSel;
					String Cmd = ReportUtilities.BuildNewQuery("Select " + RecordSelect + " From employ", FinalQueryCriteria, 
						" Order By employ.recnum");

					String Record_Select = RecordSelect;
					Record_Select = Record_Select + ",payrec.recnum,payrec.chkdte,payrec.sckhrs,payrec.ttlhrs,payrec.vachrs"
					                              + ",payrec.holhrs,payrec.accvac,payrec.status";
					
					// Check for security restrictions

					if (StandardReports.Rpt_Chk_Scr(ref Record_Select) == -1)
					{
						PrintingStopLight.IsRed = true;
						return;
					}

					// Array to hold employee header line
					
					String[] EmpLne = new String[15];
                    RowData employeeDataSet = Cn1.ReadData(Cmd, false, out RecordSelect, false, false);
                    List<string> returnedValues = employeeDataSet.GetFieldData();
                    int returnedValuesCount = returnedValues.Count;
                    // The comma count gives the field count, e.g. six fields have five commas, so
                    // FldCnt is 6.
                    int FldCnt = MBString.Str_Ins_Cnt(RecordSelect, ",") + 1;
                    String[] Recs = new String[FldCnt + 1];
                    // An empty selection turns the stop light red and raises
                    // NoRecordsFoundException.
                    if (returnedValuesCount == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    foreach (string currentItem in returnedValues)
					{
                        Recs = MBString.ConvertToStringArray(currentItem);

						// Pending UI events run once per employee; a cancel returns without ending
						// the report.
						System.Windows.Forms.Application.DoEvents();

						// Test for cancel

						if (PrintingStopLight.IsRed == true)
						{
							return;
						}
                        // Recs[5] is vacbeg, the carry-forward, and Recs[6] is accvac, kept for
                        // the final balance line.
                        decimal dEmpNum = MBString.Str_Num_Val(Recs[1]);
                        decimal dVacDef = MBString.Str_Num_Val(Recs[6]);
                        decimal dTotal = dVacDef;
                        String sFullName = Recs[2];
						if (Recs[3].Length > 0)
						{
							sFullName = sFullName + " " + Recs[3];
						}
						sFullName = sFullName + " " + Recs[4];
						EmpLne[1] = dEmpNum.ToString() + " - " + sFullName;
                        decimal dCurVac = MBString.Str_Num_Val(Recs[5]);

						// If this is a snap shot report use the snap shot record for last year carry forward

						String Pay_Whr = "where payrec.empnum = " + dEmpNum.ToString();

						String sHdrLne = RptLns[1];
						// In snapshot mode the carry-forward comes from the oldest snapshot's
						// vacbeg; otherwise a positive pryear limits pay records to check dates
						// from 1 January of that year.
						if (GlobalValues.RptCk1 == 1)
						{
							int iSnapShotYear = SnapShot.GetOldestSnapShotYearForEmployee(Cn1, dEmpNum);
							if (iSnapShotYear > 0)
							{
								dCurVac = MBString.Str_Num_Val(MiddleMan.GetField_FromSnapShot(Cn1, "employ", "vacbeg", dEmpNum.ToString(), "recnum", iSnapShotYear));
								// The relabel is made on a copy of RptLns[1], so it applies to
								// this employee only.
								sHdrLne = RptLns[1].Replace("Last Year Carry Forward Vacation", "Vacation Carry Forward From " + (iSnapShotYear - 1).ToString());
							}
						}
						else
						{
							int returnValue = (int) MBString.Str_Num_Val(MiddleMan.GetField(Cn1, "dbprps", "pryear", "", ""));
							if (returnValue > 0)
							{
								Pay_Whr = Pay_Whr + " and payrec.chkdte >= #01/01/" + returnValue.ToString() + "#";
							}
						}
						
						// The running balance starts from the carry-forward, not from accvac.
						dTotal = dCurVac;

						EmpLne[2] = MBString.Str_Fmt_Cur(dCurVac);
						// The heading row is written, then the rows just added are passed to the
						// drill-down keyed on employ.recnum.
						ReportUtilities.Rpt_Usg_Str(Cn1, "payrec*empnme,payrec*vacbeg", sHdrLne, EmpLne, ref FileOut, ref RptWdth,
							ref GlobalValues.RptHdr, PageObject.eRowType.Heading);
						RowReport = ReportUtilities.GetBottomDetailRows(sHdrLne + GlobalValues.CrtLnf, FileOut, ref RowCount);

						// Drill-down for the employee heading
						ReportUtilities.CodedReportMiracleWorker(sHdrLne, RowReport, drillDownController, ref RowCount,
						                                         "employ.recnum", "payrec*empnme", "", "");

						// The pay-record columns match the sick report except that column 7 is
						// accvac.
						RecordSelect = "payrec.recnum,payrec.chkdte,payrec.sckhrs,payrec.ttlhrs,payrec.vachrs,payrec.holhrs,payrec.accvac,payrec.status";
                        String QueryString2 = "Select " + RecordSelect + " from payrec " + Pay_Whr + " Order By chkdte";

                        RowData payrecDataSet = Cn1.ReadData(QueryString2, false, out RecordSelect, false, false);
                        List<string> payrecReturnedValues = payrecDataSet.GetFieldData();

                        String[] Record = new String[9];
						Boolean DataFind = payrecReturnedValues.Count > 0;
                        decimal dTot1 = 0;
                        decimal dTot2 = 0;
                        decimal dTot3 = 0;

						foreach (string payrecCurrentItem in payrecReturnedValues)
						{
                            Record = MBString.ConvertToStringArray(payrecCurrentItem);

							EmpLne[1] = Record[1];
							EmpLne[2] = Record[2];
							
							// Void Check

                            decimal dTokn = 0;
                            decimal dAcru = 0;
                            decimal dTot = 0;
							// Status 4 or above is shown as Void with zero amounts and does not
							// change the balance.
							if (MBString.Str_Num_Val(Record[8]) < 4)
							{
								// Taken is vachrs, the worked column is ttlhrs minus vacation,
								// sick and holiday hours, and the balance adds accvac then
								// subtracts taken. For example, ttlhrs 40, vachrs 8, sckhrs 0,
								// holhrs 0, accvac 2 and a balance of 30 give taken 8, worked 32
								// and balance 24.
								dTokn = MBString.Str_Num_Val(Record[5]);
								dAcru = MBString.Str_Num_Val(Record[4]) - dTokn - MBString.Str_Num_Val(Record[3]) - MBString.Str_Num_Val(Record[6]);
								dTot  = MBString.Str_Num_Val(Record[7]);
								dTotal = dTotal + dTot - dTokn;
								EmpLne[6] = MBString.Str_Fmt_Num(dTotal);
							}
							else
							{
								EmpLne[6] = "Void";
							}

							EmpLne[3] = MBString.Str_Fmt_Num(dTokn);
							EmpLne[4] = MBString.Str_Fmt_Num(dAcru);
							EmpLne[5] = MBString.Str_Fmt_Num(dTot);

							// Void rows add zero to these totals.
							dTot1 = dTot1 + dTokn;
							dTot2 = dTot2 + dAcru;
							dTot3 = dTot3 + dTot;
							ReportUtilities.Rpt_Usg_Str(Cn1, @"payrec*recnum,payrec*chkdte,payrec*vactkn,payrec*hrswrk,payrec*vacacr,payrec*vacbal", RptLns[2],
														 EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
							RowReport = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, FileOut, ref RowCount);
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], RowReport, drillDownController, ref RowCount, "payrec.recnum", "payrec*recnum");
						}

						// The summary lines are printed only when pay records were found;
						// RptLns[6] below is written regardless.
						if (DataFind)
						{
							ReportUtilities.Rpt_Usg_Str(Cn1, "", RptLns[3], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
							EmpLne[1] = MBString.Str_Fmt_Num(dTot1);
							EmpLne[2] = MBString.Str_Fmt_Num(dTot2);
							EmpLne[3] = MBString.Str_Fmt_Num(dTot3);
							ReportUtilities.Rpt_Usg_Str(Cn1, @"payrec*vactkn,payrec*hrswrk,payrec*vacacr", RptLns[4], EmpLne, ref FileOut,
								ref RptWdth, ref GlobalValues.RptHdr, PageObject.eRowType.Totalling);

							// The stored accvac is printed beside the computed running balance.
							EmpLne[1] = MBString.Str_Fmt_Num(dVacDef);
							EmpLne[2] = MBString.Str_Fmt_Num(dTotal);

							ReportUtilities.Rpt_Usg_Str(Cn1, "employ*vacbal,payrec*vacbal", RptLns[5], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
						}

						ReportUtilities.Rpt_Usg_Str(Cn1, String.Empty, RptLns[6], EmpLne, ref FileOut, ref RptWdth, ref GlobalValues.RptHdr);
					}

					// Reached only when the employee loop finishes without a cancel.
					ReportUtilities.Rpt_End_Rpt(Cn1, ref FileOut);  // End of Record selection
                }
            }
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Unexpected exceptions are wrapped with this report's method name.
                throw new CustomErrorException("Error in Rpt05010886. " + ex.Message);
            }
        }
		#endregion
		#region 2005 T4 Report

		/// <summary>
		/// Forwards to the three-argument overload with null as the second argument, passing
		/// isQuebec through unchanged.
		/// </summary>
		public static void Rpt05010321(String[] RptLns, Boolean isQuebec)
		{
			Rpt05010321(RptLns, null, isQuebec);
		}
		#endregion
	}
} // namespace ZalriRix.Reporting
