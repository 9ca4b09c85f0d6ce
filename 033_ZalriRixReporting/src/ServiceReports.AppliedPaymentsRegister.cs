using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using AcctType = NorveTor.DB.Constants.GL.Enums.AcctType;

namespace ZalriRix.Reporting
{
    public partial class ServiceReports
    {
        #region Declare Attribute(s)
        #endregion
        #region Declare Local Variable(s)
        #endregion
        #region Declare and create Object Variable(s)
        #endregion
        #region Constructor(s)
        #endregion
        #region CLASS RESTRICTED PROPERTIES AND METHODS
        #endregion
        #region CLASS ESSENTIAL PROPERTIES AND METHODS
        #region Code
        public static void Rpt11010431(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            #region Declare the string variable(s)
            string[] aryTmp = new string[5];
            string strSql = string.Empty; // was ""
            string strSrt = string.Empty; // was ""
            string strRwHdr = string.Empty; // was ""
            string strTmpRwHdr = string.Empty; // was ""
            string strUseInactiveRecords = string.Empty; // was ""
            int intTmpRwNum = 0;
            string strOrpVtl = string.Empty; // was ""
            string strEndRptPrtPrWc = string.Empty; // was ""
            string strEndRptPrtPrWcDnt = string.Empty; // was ""
            string strNrlAcnt = string.Empty; // was ""
            int intRedCntNwRws = 0;
            int intGrdRds = 0;
            int intPeriodSelection1 = 0;
            int intPeriodSelection2 = 0;

            string strTmpDataField1_1 = string.Empty; // was ""
            string strTmpDataField1_2 = string.Empty; // was ""
            string strTmpDataField1_3 = string.Empty; // was ""
            string strTmpDataField2_1 = string.Empty; // was ""
            string strTmpDataField2_2 = string.Empty; // was ""
            string strTmpDataField2_3 = string.Empty; // was ""

            #endregion
            #region Declare the numeric variable(s)
            decimal decTmpClnNum = 0;
            decimal decTmpClnNumVar = 0;
            int intCntDws = 0;
            decimal decTmpRecNum = 0;
            int intSkpOrpVtl = 0;
            decimal decCrdAmtTmp = 0;
            decimal decPrvRcnTmp = 0;
            decimal decCrdAmtCurr = 0;
            string strTmpFlds = string.Empty;
            string strTmpFlds2 = string.Empty;
            int intGrdRdsTmp = 0;
            int intTmpRcrSql = 0;
            #endregion

            mDrillDownController = drillDownController;

            try
            {
                using (NorveTor.SQL.Connection gblDbeSql = DatabaseConnection.singleton.Database.CreateConnection())
                {

                    #region Initialize the variables
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                    {
                        return;
                    }
                    #endregion

                    string[] aryTmpDataRow = new string[3];
                    strRwHdr = GlobalValues.RptHdr;
                    strTmpRwHdr = GlobalValues.RptHdr;

                    #region Set Working width of report
                    // Sums the third tab field of each header line to get the working width; the
                    // loop ends once every line has been consumed from the copy, leaving
                    // GlobalValues.RptHdr unchanged.
                    while (strTmpRwHdr.Length > 0) // strTmpRwHdr > ""
                    {
                        intTmpRwNum = (int)(intTmpRwNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strTmpRwHdr, "\t")));
                        strOrpVtl = MBString.Str_Nxt_Str(2, ref strTmpRwHdr, GlobalValues.CrtLnf);
                    }
                    #endregion

                    int ProperPeriodYear = 0;
                    int tmpVal2 = 0;
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out intPeriodSelection1, out ProperPeriodYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out intPeriodSelection2, out tmpVal2);
                    // With RptCk1 set to 1 the period criteria are cleared to "0" so the report
                    // shows current balances; otherwise, when no start period was chosen, periods
                    // 1 through 12 are used.
                    if (GlobalValues.RptCk1 == 1) // Show current balance
                    {
                        ReportObjects.PeriodYearSelection1 = "0";
                        ReportObjects.PeriodYearSelection2 = "0";

                    }
                    else
                    {
                        if (intPeriodSelection1 == 0)
                        {
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }

                    }

                    #region Query Select
                    // Select Command
                    strSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
                    // The three criteria fields are saved here and pointed at the columns this
                    // report filters on; they are put back at the end of the using block so later
                    // reports see the user's own choices.
                    strTmpDataField1_1 = ReportObjects.DataField1[1];
                    strTmpDataField2_1 = ReportObjects.DataField2[1];
                    strTmpDataField1_2 = ReportObjects.DataField1[2];
                    strTmpDataField2_2 = ReportObjects.DataField2[2];
                    strTmpDataField1_3 = ReportObjects.DataField1[3];
                    strTmpDataField2_3 = ReportObjects.DataField2[3];
                    ReportObjects.DataField1[1] = "lgtnln.subact";
                    ReportObjects.DataField2[1] = "lgtnln.subact";

                    ReportObjects.DataField1[2] = "lgrtrn.actprd";
                    ReportObjects.DataField2[2] = "lgrtrn.actprd";

                    ReportObjects.DataField1[3] = "lgrtrn.entdte";
                    ReportObjects.DataField2[3] = "lgrtrn.entdte";

                    // Builds the where clause for the filter columns named above; an empty result
                    // means no extra condition is appended.
                    ReportUtilities.Rpt_Whr_Rpt(gblDbeSql, "lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref strUseInactiveRecords, true);

                    // Status below 3 and source 22 limit the query to unposted receivable-source
                    // transactions, and LgrDed[2] picks the ledger account; the ordering by client
                    // is required by the grouping loop.
                    if (strUseInactiveRecords != "")
                        strSql = strSql + "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[2] + " And lgrtrn.srcnum = 22 And " + strUseInactiveRecords + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
                    else
                        strSql = strSql + "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[2] + " And lgrtrn.srcnum = 22 Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
                    #region Description:
                    // Field selection.
                    // "mtoXl2kLIuOMO4OaBKhfSwr%S09S"
                    #region Code
                    strSrt = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";

                    // ----------------------------------------------------
                    //                  
                    //  Field(s) unique to the current report (if any)
                    // 
                    // ----------------------------------------------------

                    strSrt = strSrt + ",reccln.clnnme,lgtnln.dscrpt";
                    #endregion
                    #endregion
                    #region Description:
                    //  Make calculations for custom fields and assign them a value in the data table
                    // //"mvg3PX7LIuOMO4OaBKhfSwr%SnsY"
                    // ----------------------------------------------------
                    //
                    //  Calculate unique fields for the current report (if any)
                    // 
                    // ----------------------------------------------------
                    #region Code
                    strEndRptPrtPrWc = StandardReports.Rpt_Fld_Clc();
                    #endregion
                    #endregion
                    #region Description:
                    // Assign the field the SQL will use as the condition for selection and flag it as a report filter (instead of a period filter)
                    // "j70O78LIuOMO4OaBKhfSwr%SMRcO"
                    // ----------------------------------------------------
                    //
                    //  Determine SQL where for fields unique to the current report
                    // 
                    // ----------------------------------------------------
                    #region Code
                    strEndRptPrtPrWcDnt = StandardReports.Rpt_Whr_Fld();

                    #endregion
                    #endregion

                    #region Accumulate SQL statement
                    // Set the field selection.
                    strSrt = strSrt + strEndRptPrtPrWc + strEndRptPrtPrWcDnt;
                    #endregion
                    #endregion
                    #region Check if any to print
                    // //"makEsCLIuOMO4OaBKhfSwr%SJMG"
                    // Are there any records matching the selection criteria?
                    if (StandardReports.Rpt_Chk_Scr(ref strSrt) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        #region Fill data table with database result set
                        // //"8T39WdDMIuOMO4OaBKhfSwr%SvCr"
                        // Provides means for filling the data table used for all processing of the current report
                        #region Code
                        RowData rowData = MiddleMan_Extensions.ReadData(gblDbeSql, strSql, false, out strSrt, false);
                        // Each entry is one delimited row; ConvertToStringArray puts the first
                        // selected column at index 1, so strSds[1] is the client, [2] the record
                        // number, [3] the transaction number and [4] the date.
                        List<string> lstTransGroups = rowData.GetFieldData();

                        intTmpRcrSql = lstTransGroups.Count;
                        intGrdRds = MBString.Str_Ins_Cnt(strSrt, ",") + 1;
                        string[] strSds = new string[intGrdRds + 1];
                        #endregion
                        #endregion
                        #region Description:
                        // If there are no records alert the end-user and close this report.
                        // //"7bkKnKLIuOMO4OaBKhfSwr%SMRcO"
                        // Exit if no records found
                        #region Code
                        if (intTmpRcrSql == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            ReportObjects.DataField1[1] = strTmpDataField1_1;
                            ReportObjects.DataField2[1] = strTmpDataField2_1;
                            ReportObjects.DataField1[2] = strTmpDataField1_2;
                            ReportObjects.DataField2[2] = strTmpDataField2_2;
                            ReportObjects.DataField1[3] = strTmpDataField1_3;
                            ReportObjects.DataField2[3] = strTmpDataField2_3;
                            // This exception is logged and rethrown by its own catch below, so the
                            // caller sees it unchanged rather than wrapped as a general error.
                            throw new NoRecordsFoundException();
                        }
                        #endregion
                        #endregion

                        bool blnCancelled = false;
                        int intTmpRcrIdx = 0;

						// Rows are read in the inner loop; this outer loop starts one client block
						// each time round.
						while (intTmpRcrIdx < lstTransGroups.Count)
						{
							strSds = MBString.ConvertToStringArray(lstTransGroups[intTmpRcrIdx]);

							#region Report Body
							// "Default body"
							// "nPKr9iFlUkCPpnRD1yPYog%SKgMs"
							#region Code
							Application.DoEvents();
							// DoEvents lets the print stop flag be set while the report runs; a
							// stop skips the footer and the end-of-report call.
							if (PrintingStopLight.IsRed)
							{
								blnCancelled = true;
								break;
							}
							#endregion


							// "Header"
							// "nLYh6uFlUkCPpnRD1yPYog%S07G"
							#region Orphan some of the lines
							#region Code
							ReportUtilities.Rpt_Wid_Orp(gblDbeSql, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref strRwHdr, ref intTmpRwNum);
							#endregion
							#endregion

							string[] aryTmpDataRow2 = new string[11];

							#region Print name of note receivable account
							strNrlAcnt = MiddleMan.GetField(gblDbeSql, "reccln", "clnnme", strSds[1],
							                                "recnum");

							aryTmpDataRow2[1] = strSds[1].Trim() + " - " + strNrlAcnt;

							ReportUtilities.Rpt_Usg_Str(gblDbeSql, "lgrtrn*clnnme", RptLns[1], aryTmpDataRow2, ref strRwHdr,
							                            ref intTmpRwNum, ref GlobalValues.RptHdr, PageObject.eRowType.eFootLastDraw);
							
							

							// Identical to the original code in Rpt_Prt_Hdr(), but situates the value of the coded element between
							// the column headings and the next line to be printed on the page.
							// "QrMK8qrNfkqFAZ9bQTPLpw%S2UoA"
							strOrpVtl = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strRwHdr, ref intRedCntNwRws);

							// Used to make treeview work with this report
							// "nwedA7uBJkqFAZ9bQTPLpw%S3956"
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], strOrpVtl, mDrillDownController, ref intRedCntNwRws, "reccln.recnum", "lgrtrn*clnnme", "", "", false);

							#region Track note receivable account number
							// Save the account number of the note receivable
							decTmpClnNum = MBString.Str_Num_Val(strSds[1]);

							// Set a cotrol number for the printing of the transaction lines below
							decTmpClnNumVar = decTmpClnNum;
							intCntDws = 0;
							#endregion

							#endregion
							#endregion

							#region While while loop is down through one entire recordset of records.
							// Rows arrive ordered by subact, so this inner loop consumes every row
							// of one client; the row that ends it is left in strSds for the next
							// outer pass, which is why the outer loop does not advance the index
							// itself.
							while (decTmpClnNum == decTmpClnNumVar)
							{
								#region Open a nwwhl in the nrwRws if amnt is resulting positive
								decTmpRecNum = MBString.Str_Num_Val(strSds[2]);

								// One transaction can return several rows from the main query;
								// decPrvRcnTmp makes sure its lines are read and printed only
								// once, even when its rows follow one another.
								if (decTmpRecNum != decPrvRcnTmp)
								{
									// String containing fields to be selected
									strTmpFlds = "lgtnln.dscrpt,lgtnln.crdamt,lgtnln.lgract,lgtnln.dbtamt";

									// SQL select statement for transaction lines of the current transaction
									strTmpFlds2 = "Select " + strTmpFlds + " from lgtnln Where lgtnln.recnum = " +
									               (decTmpRecNum).ToString();

									RowData rowData2 = MiddleMan_Extensions.ReadData(gblDbeSql,strTmpFlds2);
									// Dataset containing transaction lines 
									List<string> lstTransRecordLines = rowData2.GetFieldData();

									// Montior whether there are lines with defered or paid amounts
									intSkpOrpVtl = 0;

									#region Defer bilancing testing
									if (lstTransRecordLines.Count > 0)
									{
										// The previous record number is kept only when lines were
										// found, so a transaction without lines is looked up again
										// if it appears on a later row.
										decPrvRcnTmp = decTmpRecNum;

										// for each transaction line in lines list
										foreach (string s in lstTransRecordLines)
										{
											aryTmp = MBString.ConvertToStringArray(s);
											// Calculate balance of points deferred in each transaction line
											var decBlnDfr = (MBString.Str_Num_Val(aryTmp[2]) - MBString.Str_Num_Val(aryTmp[4]));

											// Determine if the account number associated with the current line is a type of advance
											var acctTyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(gblDbeSql, "lgract", "acttyp",
											                                            MBString.Str_Num_Val(aryTmp[3])
											                                                    .ToString(), "recnum"));

											if (decBlnDfr != 0)
											{
												// Only lines on operating income (type 11) or other
												// income (type 12) accounts print; any other account
												// type is left out of both the rows and the totals.
												if (acctTyp == (int)AcctType.Equity || acctTyp == (int)AcctType.Income)
												{
													// Marks that this client printed at least one line,
													// so its subtotal block is printed below.
													intCntDws = -1;

													// Open a nwwhl in the nrwRws 
													ReportUtilities.Rpt_Wid_Orp(gblDbeSql, "2,3,4", RptLns, GlobalValues.RptHdr, ref strRwHdr, ref intTmpRwNum);

													// Print Trn Num, Date and Description
													// "OeBFFbLIuOMO4OaBKhfSwr%SKcka"
													if (intSkpOrpVtl == -1)
													{
														aryTmpDataRow2[1] = "";
														aryTmpDataRow2[2] = "";
														aryTmpDataRow2[3] = "";
													}
													else
													{
														aryTmpDataRow2[1] = strSds[2];
														aryTmpDataRow2[2] = strSds[3];
														aryTmpDataRow2[3] = strSds[4];
													}

													// Determine which account number to print, account number associated with the
													// ... current transaction colum (either Payments or Accrued exceptional or extraordinary)
													if (acctTyp == (int)AcctType.Liability2)
													{
														aryTmpDataRow2[4] = aryTmp[1];
													}
													else
													{
														aryTmpDataRow2[4] = strSds[5];
													}

													aryTmpDataRow2[5] = MBString.Str_Fmt_Num(decBlnDfr);

													ReportUtilities.Rpt_Usg_Str(gblDbeSql, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*crdamt",
													                            RptLns[2], aryTmpDataRow2, ref strRwHdr, ref intTmpRwNum,
													                            ref GlobalValues.RptHdr);

													// "zgJQlHVNfkqFAZ9bQTPLpw%SQ631"
													strOrpVtl = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, strRwHdr, ref intRedCntNwRws);

													// Used to make treeview work with this report
													ReportUtilities.CodedReportMiracleWorker(RptLns[2], strOrpVtl, mDrillDownController, ref intRedCntNwRws, "lgrtrn.recnum",
													                                         "lgrtrn*recnum", "", "", false);

													// Set after the row is printed so the blanking above
													// applies only to the following lines of the same
													// transaction; it is reset to 0 for each new
													// transaction.
													intSkpOrpVtl = -1;

													// Montior amount of total in recordset
													decCrdAmtTmp = decCrdAmtTmp + decBlnDfr;
												}
											}
										}
									}
									#endregion
								}
								#endregion

								// Emptied before the next row is read, so when the list ends the
								// subtotal rows below receive an empty array.
								strSds = new string[strSds.GetUpperBound(0) + 1];

								intTmpRcrIdx++;

								// If not at end of dataset, populate nwwhl and check identifying variable to determine if at the end of the current dataset
								if (intTmpRcrIdx < lstTransGroups.Count)
								{
									strSds = MBString.ConvertToStringArray(lstTransGroups[intTmpRcrIdx]);
									decTmpClnNumVar = MBString.Str_Num_Val(strSds[1]);

								}
								else
								{
									// At the end of the list -1 stands for a client number that
									// cannot match, so the inner loop ends after the last client.
									decTmpClnNumVar = -1;
								}
							}
							#endregion
							#region Print total account to Acct Rec
							// A client with no printed lines gets no name-only subtotal block; the
							// name row above is printed regardless.
							if (intCntDws == -1)
							{
								// Tells the footer that at least one client subtotal printed, so
								// the grand total is printed only then.
								intGrdRdsTmp = -1;

								// Print Account number for which totals are printed
								// "A4el3qlfBk6rMUYHuq71FA%SFs5"
								ReportUtilities.Rpt_Usg_Str(gblDbeSql, "", RptLns[3], strSds, ref strRwHdr, ref intTmpRwNum,
								                            ref GlobalValues.RptHdr);

								// Setup strign to pring totals of deferred revenue amounts
								aryTmpDataRow[1] = decCrdAmtTmp.ToString("###,###,##0.00");

								// Print total of deferred revenue
								ReportUtilities.Rpt_Usg_Str(gblDbeSql, "lgrtrn*crdamt", RptLns[4], aryTmpDataRow, ref strRwHdr, ref intTmpRwNum,
								                            ref GlobalValues.RptHdr, PageObject.eRowType.eGrandTotal);

								// Print the cross cut line
								// "7OQInqlfBk6rMUYHuq71FA%SAAw9"
								ReportUtilities.Rpt_Usg_Str(gblDbeSql, "", RptLns[5], strSds, ref strRwHdr, ref intTmpRwNum,
								                            ref GlobalValues.RptHdr);

								// Monitor grand total of all totals
								decCrdAmtCurr = decCrdAmtCurr + decCrdAmtTmp;
							}
							#endregion
							#region Reset variables
							// Reestablishes the variables necessary to monitor recordset grouping
							decCrdAmtTmp = 0;

							#endregion
						}

                        if (!blnCancelled)
                        {
                            #region Report Footer
                            // "Footer"
                            // "kc43iIlfBk6rMUYHuq71FA%Sm1r"
                            #region Code
                            if (intGrdRdsTmp == -1)
                            {
                                aryTmpDataRow[1] = decCrdAmtCurr.ToString("###,###,##0.00");

                                // Keeps the footer lines together on one page before the grand
                                // total is printed.
                                ReportUtilities.Rpt_Wid_Orp(gblDbeSql, "7,6", RptLns, GlobalValues.RptHdr, ref strRwHdr, ref intTmpRwNum);

                                // Print the cross cut line
                                ReportUtilities.Rpt_Usg_Str(gblDbeSql, "", RptLns[7], strSds, ref strRwHdr, ref intTmpRwNum,
                                                            ref GlobalValues.RptHdr);

                                // Print the grand total of all points deferred
                                ReportUtilities.Rpt_Usg_Str(gblDbeSql, "lgrtrn*crdamt", RptLns[6], aryTmpDataRow, ref strRwHdr, ref intTmpRwNum,
                                                            ref GlobalValues.RptHdr, PageObject.eRowType.eGrandGrandTotal);
                            }
                            #endregion
                            #endregion



						    // -----------------------------------------
						    //
						    // Clean up for this report.
						    //
						    // -----------------------------------------

						    #region End Data table record
						    #region Code
						    ReportUtilities.Rpt_End_Rpt(gblDbeSql, ref strRwHdr);
						    #endregion
						    #endregion
                        }
                    }
                    #endregion
                    // Restore the data fields of the report criteria.
                    ReportObjects.DataField1[1] = strTmpDataField1_1;
                    ReportObjects.DataField2[1] = strTmpDataField2_1;
                    ReportObjects.DataField1[2] = strTmpDataField1_2;
                    ReportObjects.DataField2[2] = strTmpDataField2_2;
                    ReportObjects.DataField1[3] = strTmpDataField1_3;
                    ReportObjects.DataField2[3] = strTmpDataField2_3;
                }
            }
            #region Error handling
            #region Standard Error Handling
            catch (NoRecordsFoundException noRecord)
            {
                #region Description:
                // Clean up and return to the calling sub.
                // "QusKpDRMIuOMO4OaBKhfSwr%Swf4O"
                #region Code
                Log.Exception(noRecord);
                throw noRecord;
                #endregion
                #endregion
            }
            catch (CustomErrorException customError)
            {
                #region Description:
                // Clean up and return to the calling sub.
                // "31IqOKZMIuOMO4OaBKhfSwr%SNjhO"
                #region Code
                Log.Exception(customError);
                throw customError;
                #endregion
                #endregion
            }
            catch (Exception exp)
            {
                #region Description:
                // Customize this part to do any special error handling for this report.
                // "zvRBAKZMIuOMO4OaBKhfSwr%S7v4O%S1"
                #region Code
                Log.Exception(exp);
                // Any other error is logged and rethrown as CustomErrorException with the report
                // name added to the message.
                throw new CustomErrorException("Error in Rpt11010431. " + exp.Message);
                #endregion
                #endregion
            }
            #endregion
            #endregion
        }
        #endregion
        #region Wrapper for Business Logic methods
        public static void Rpt11010451(string[] RptLns)
        {
            // Hands on a null drill-down controller to the two-argument method.
            Rpt11010451(RptLns, null);
        }
        #endregion
        #endregion
    }
}
