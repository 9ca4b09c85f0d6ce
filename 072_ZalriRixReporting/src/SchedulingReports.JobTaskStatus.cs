/*
 * Builds a scheduling status report with one section per job: phase headings, task lines with
 * status, day counts and percent complete, then a summary comparing the job's late and original
 * finish dates. A where clause comes from the report selection, the query result is written to a
 * temporary file, and its rows are read in order. Nested loops group the rows by job and phase,
 * and each line is added to reportText through Rpt_Usg_Str. The method temporarily changes shared
 * report state (DataField1/DataField2 and RepSel) and restores it. The two-bool overload at the
 * end forwards to a four-argument overload with null as the last argument.
 */
using System;
using System.Windows.Forms;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
namespace ZalriRix.Reporting
{
	public partial class SchedulingReports
	{
        public static void Rpt10010646(string[] RptLns)
		{
			int[] fieldTypes = new int[2];
			string[] queryValues = new string[2];
			string[] queryHandles = new string[2];
			int lineCount = 0, headerLines = 0, today = 0, queryMode = 0, recordCount = 0, fieldCount = 0, fileHandle = 0, readResult = 0;
			int startDate = 0, finishDate = 0, maxFinish = 0, lateFinish = 0, originalFinish = 0, expectedDays = 0, fixedDate = 0, queryHandle = 0, queryRecordCount = 0, openResult = 0;
			decimal jobNumber = 0, currentJob = 0, phaseNumber = 0, currentPhase = 0;
			decimal currentDays = 0, originalDays = 0, varianceDays = 0;
			string[] printValues = new string[13];
			string fieldList = string.Empty, reportText = string.Empty, headerText = string.Empty, whereFields = string.Empty, selectFields = string.Empty, calcFields = string.Empty, queryInfo = string.Empty, tempFile = string.Empty, phaseKey = string.Empty, fixedDateSql = string.Empty;
			string savedField1 = string.Empty, savedField2 = string.Empty, savedSelection = string.Empty, whereClause = string.Empty;
			try
			{
				reportText = GlobalValues.RptHdr;
				headerText = GlobalValues.RptHdr;
				while (headerText.Length > 0)
				{
					// Adds a number taken from each header line into lineCount and removes that
					// line, until headerText is empty.
					lineCount = (int)(lineCount + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref headerText, "\t")));
					MBString.Str_Nxt_Str(2, ref headerText, GlobalValues.CrtLnf);
				}
				// Saved so lineCount can be reset to the header size after each job's section
				// ends.
				headerLines = lineCount;
				today = MBDate.Date2Num(MBDate.CurDte());
				savedField1 = ReportObjects.DataField1[1];
				savedField2 = ReportObjects.DataField2[1];
				// The selection fields are pointed at schlin.recnum while the where clause is
				// built, and the old values are put back after the report.
				ReportObjects.DataField1[1] = "schlin.recnum";
				ReportObjects.DataField2[1] = "schlin.recnum";
				savedSelection = GlobalValues.RepSel;
				ReportUtilities.Rpt_Whr_Rpt("schlin.recnum,schlin.phsnum", ref whereClause);
				// RepSel is restored to its value from before Rpt_Whr_Rpt, because the job loop
				// later sets it per job.
				GlobalValues.RepSel = savedSelection;
				selectFields = "schlin.phsnum,schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin.tskflt,schlin.fxddte,schlin.ltefin,schlin.orgfin,schlin.recnum";
				GlobalValues.RptSql = "Select " + selectFields + " From schlin,schtsk,schlin inner join schtsk on schlin.tsknum = schtsk.recnum";
				if (whereClause.Trim().Length > 0)
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " where " + whereClause;
				}
				// Sorting by job, then phase, then task keeps each job's and each phase's rows
				// together, which the nested grouping loops below depend on.
				GlobalValues.RptSql += " Order By schlin.recnum,schlin.phsnum,schlin.tsknum";
				fieldList = GlobalValues.AllFld;
				calcFields = StandardReports.Rpt_Fld_Clc();
				whereFields = StandardReports.Rpt_Whr_Fld();
				fieldList = fieldList + calcFields + whereFields;
				// A result of -1 turns the stop light red and produces no report.
				if (StandardReports.Rpt_Chk_Scr(ref fieldList) == -1)
				{
					PrintingStopLight.IsRed = true;
				}
				else
				{
					recordCount = CBFunctions.Dbs_Qry_Fil("T", queryMode, DataFunctions.GetDataPath(), ref queryInfo, ref GlobalValues.RptSql, ref selectFields, ref tempFile);
					fieldCount = MBString.Str_Ins_Cnt(selectFields, ",") + 1;
					// Sized fieldCount + 1 so fields are read 1-based in select order: 1 is
					// phsnum, 4 strdte, 5 findte, 6 tskflt, 10 recnum.
					string[] record = new string[fieldCount + 1];
					// With no rows, the temp file is deleted and NoRecordsFoundException is
					// thrown; the catch below rethrows it unchanged.
					if (recordCount == 0)
					{
						MBFile.Fil_Kil_Fle(tempFile);
						PrintingStopLight.IsRed = true;
						throw (new ZalriRix.ReportManager.NoRecordsFoundException());
					}
                    readResult = DataFunctions.Dbs_Fst_Fil(tempFile, out fileHandle, record);
					while (readResult != 0)
					{
						// Pending window messages are processed before the stop light is checked,
						// so a red light set during the run ends the loop.
						Application.DoEvents();
						if (PrintingStopLight.IsRed==true)
						{
							break;
						}
						// The job number is taken from field 10 (schlin.recnum). Each outer pass
						// prints one complete job.
						jobNumber = MBString.Str_Num_Val(record[10]);
						currentJob = jobNumber;
						lateFinish = 0;
						originalFinish = 0;
						maxFinish = 0;
						GlobalValues.RepSel = jobNumber + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", jobNumber.ToString(), "recnum");
						
                        while (jobNumber == currentJob)
						{
							// Each pass prints one phase heading. Phase 0 prints as "None"; other
							// phases look up their name with the key made of the phase then the
							// job, each padded to 10.
							phaseNumber = MBString.Str_Num_Val(record[1]);
							currentPhase = phaseNumber;
							printValues[1] = phaseNumber.ToString();
							if (phaseNumber > 0)
							{
								phaseKey = MBString.Str_Pad_Str(phaseNumber.ToString(), " ", 10) + MBString.Str_Pad_Str(jobNumber.ToString(), " ", 10);
								printValues[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", phaseKey, "phsidx");
							}
							else
							{
								printValues[2] = "None";
							}
							ReportUtilities.Rpt_Usg_Str("schlin.phsnum,schlin*phsnme", RptLns[1], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
							while (jobNumber == currentJob && phaseNumber == currentPhase)
							{
								// maxFinish keeps the latest valid finish date across the job's
								// tasks. A task with no valid date counts as day 0.
								if (MBDate.MbIsDate(record[5]))
								{
									finishDate = MBDate.Date2Num(record[5]);
									if (finishDate > maxFinish)
									{
										maxFinish = finishDate;
									}
								}
								else
								{
									finishDate = 0;
								}
								printValues[1] = record[2];
								printValues[2] = record[3];
								printValues[3] = record[4];
								if (MBDate.MbIsDate(record[4]))
								{
									startDate = MBDate.Date2Num(record[4]);
								}
								else
								{
									startDate = 0;
								}
								printValues[4] = record[5];
								printValues[5] = "";
								if (startDate > today)
								{
									printValues[5] = "Not Started";
								}
								// The checks run in order, so a later match replaces "Not
								// Started". A task with no valid finish date (0) is labelled
								// "Completed" because today > 0.
								if (today > finishDate)
								{
									printValues[5] = "Completed";
								}
								else if (today == startDate)
								{
									printValues[5] = "Starts";
								}
								else if (today == finishDate)
								{
									printValues[5] = "Finishes";
								}
								else if (today > startDate && today < finishDate)
								{
									printValues[5] = "In Progress";
								}
								printValues[6] = "";
								printValues[7] = "";
								// Column 6 comes from Get_Exp_Day, and column 7 is the rest of the
								// inclusive span. For example, start 100, finish 109 and expected
								// 7 give 109 - 100 - 7 + 1 = 3. The span starts at today once the
								// task has begun, and both columns stay blank before the start.
								if (today < startDate)
								{
                                    expectedDays = Get_Exp_Day(jobNumber, startDate, finishDate, phaseNumber);
									printValues[6] = MBString.Str_Fmt_Num(expectedDays);
									printValues[7] = MBString.Str_Fmt_Num(finishDate - startDate - expectedDays + 1);
								}
								else if (today >= startDate && today <= finishDate)
								{
                                   expectedDays = Get_Exp_Day(jobNumber, today, finishDate, phaseNumber);
									printValues[6] = MBString.Str_Fmt_Num(expectedDays);
									printValues[7] = MBString.Str_Fmt_Num(finishDate - today - expectedDays + 1);
								}
								// The total adds columns 6 and 7, which comes to the inclusive
								// number of days from start (or today) to finish.
								printValues[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(printValues[6]) + MBString.Str_Num_Val(printValues[7]));
								if (printValues[5] != "Completed")
								{
									printValues[9] = record[6];
								}
								else
								{
									printValues[9] = "";
								}
								// Percent complete is 0 before the start, after the finish, and on
								// the start or finish day. Otherwise, for example, today 10, start
								// 5 and finish 14 give 5 / 10 * 100 = 50.
								if (finishDate < today || startDate > today || today == startDate || today == finishDate)
								{
									printValues[10] = MBString.Str_Fmt_Num(0);
								}
								else
								{
									printValues[10] = MBString.Str_Fmt_Num((decimal)(today - startDate) / (finishDate - startDate + 1) * 100);
								}
								ReportUtilities.Rpt_Usg_Str("schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin*startd,schlin*exp,schlin*wrk,schlin*ttl,schlin.tskflt,schlin*prccmp", RptLns[2], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
								// A new array of the same size is passed for the next row.
								record = new string[record.GetUpperBound(0) + 1];
                                readResult = DataFunctions.Dbs_Nxt_Fil(tempFile, fileHandle, ref record);
								// When the file has no more rows, -1 is stored in both current
								// values, which ends the phase and job loops. readResult being 0
								// then ends the outer loop.
								if (readResult != 0)
								{
									currentJob = MBString.Str_Num_Val(record[10]);
									currentPhase = MBString.Str_Num_Val(record[1]);
								}
								else
								{
									currentJob = -1;
									currentPhase = -1;
								}
							}
							ReportUtilities.Rpt_Usg_Str(selectFields, RptLns[3], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
						}
                        // Selects this job's fixed dates that fall after 1900 and before today, in
                        // ascending order. The first value read into queryValues[1] is used as the
                        // job's fixed date.
                        fixedDateSql = "Select schlin.fxddte from schlin Where schlin.recnum = "+jobNumber.ToString()+" And schlin.fxddte < #"+MBDate.CurDte()+"# and schlin.fxddte > #01/01/1900# Order By schlin.fxddte"; 
						string fixedDateField = "schlin.fxddte";
						queryValues = new string[2];
						queryHandles = new string[2];
						fieldTypes = new int[2];
						openResult = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), fixedDateSql, queryValues, ref fixedDateField, ref queryHandle, ref fieldTypes, ref queryHandles, ref queryRecordCount);
						if (openResult != 0)
						{
							// lateFinish, originalFinish and maxFinish are passed by ref to
							// Red_Sch. The summary is printed only when lateFinish falls after
							// today.
							Red_Sch(jobNumber, ref lateFinish, ref originalFinish, ref maxFinish);
							if (lateFinish > today)
							{
								if (MBDate.MbIsDate(queryValues[1]))
								{
									fixedDate = MBDate.Date2Num(queryValues[1]);
								}
								else
								{
									fixedDate = 0;
								}
								// If no original finish is set, the latest task finish found above
								// is used instead.
								if (originalFinish == 0)
								{
									originalFinish = maxFinish;
								}
								// Both spans count inclusively from the fixed date. With fixed
								// 100, original 129 and late 139: original = 30 days, current =
								// 40, variance = 10, variance percent = 33.33. If today is 120,
								// percent complete is 20 / 40 * 100 = 50.
								originalDays = originalFinish - fixedDate + 1;
								currentDays = lateFinish - fixedDate + 1;
								if (currentDays > 0)
								{
									printValues[1] = MBString.Str_Fmt_Num((today - fixedDate) / currentDays * 100);
									if (MBString.Str_Num_Val(printValues[10]) > 100)
									{
										printValues[1] = MBString.Str_Fmt_Num(100);
									}
								}
								else
								{
									printValues[1] = "";
								}
								ReportUtilities.Rpt_Wid_Orp("4,5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref reportText, ref lineCount);
								ReportUtilities.Rpt_Usg_Str("schlin*prccmp", RptLns[4], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(selectFields, RptLns[5], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
								printValues[1] = queryValues[1];
								ReportUtilities.Rpt_Usg_Str("schlin.fxddte", RptLns[6], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
								printValues[1] = MBDate.Num2Date(lateFinish);
								printValues[2] = MBString.Str_Fmt_Num(currentDays);
								ReportUtilities.Rpt_Usg_Str("schlin.ltefin,schlin*curdys", RptLns[7], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(selectFields, RptLns[8], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
								if (originalFinish > 0)
								{
									printValues[1] = MBDate.Num2Date(originalFinish);
								}
								else
								{
									printValues[1] = "";
								}
								printValues[2] = MBString.Str_Fmt_Num(originalDays);
								varianceDays = currentDays - originalDays;
								// Negative day variances are shown in parentheses.
								if (varianceDays < 0)
								{
									printValues[3] = "(" + MBString.Str_Fmt_Num(varianceDays) + ")";
								}
								else
								{
									printValues[3] = MBString.Str_Fmt_Num(varianceDays);
								}
								ReportUtilities.Rpt_Usg_Str("schlin.orgfin,schlin*orgdys,schlin*vardys", RptLns[9], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
								if (originalDays > 0)
								{
									// Negative variance percentages are also shown in parentheses.
									// The percentage is left blank when originalDays is not
									// positive, which also avoids dividing by zero.
									if (varianceDays / originalDays * 100 < 0)
									{
										printValues[1] = "(" + MBString.Str_Fmt_Num(varianceDays / originalDays * 100) + ")";
									}
									else
									{
										printValues[1] = MBString.Str_Fmt_Num(varianceDays / originalDays * 100);
									}
								}
								else
								{
									printValues[1] = "";
								}
								ReportUtilities.Rpt_Usg_Str("schlin*varprc", RptLns[10], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
							}
							// The fixed-date query is closed only when it was opened successfully.
							openResult = CBFunctions.Dbs_Cls_Qry(ref queryHandle, queryHandles);
						}
						// Ends the job's section with a closing line and the print date.
						// reportText and lineCount are then reset to the header so the next job
						// starts a fresh section.
						ReportUtilities.Rpt_Usg_Str(selectFields, RptLns[8], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
						printValues[1] = MBDate.CurDte();
						ReportUtilities.Rpt_Usg_Str("rpt*prtdte", RptLns[11], printValues, ref reportText, ref lineCount, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_End_Rpt(ref reportText);
						reportText = GlobalValues.RptHdr;
						lineCount = headerLines;
					}
				}
				ReportObjects.DataField1[1] = savedField1;
				ReportObjects.DataField2[1] = savedField2;
			}
			catch (ZalriRix.ReportManager.CustomErrorException ex)
			{
				throw (ex);
			}
			catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
			{
				throw (ex);
			}
			catch (System.Exception ex)
			{
				throw (new ZalriRix.ReportManager.CustomErrorException("Error in Rpt10010646. " + ex.Message));
			}
		}

        /// <summary>
        /// Forwards to the four-argument overload, with null as the final argument.
        /// </summary>
        public static void Rpt10010647(string[] RptLns, bool todayOnly, bool tommorrowOnly) { SchedulingReports.Rpt10010647(RptLns, todayOnly, tommorrowOnly, null); }


    }

}
