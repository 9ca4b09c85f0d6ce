/*
 * Builds two estimating reports line by line through ReportUtilities. Each report opens its own
 * database connection and stops early by setting PrintingStopLight.IsRed. Rpt09010621 prints, for
 * each vendor selected from actpay, every row returned by GlobalValues.RptSql, grouped by job (and
 * also by phase when RptCk1 is 1), with quantities summed per part and one report ended per
 * vendor. Rpt09050071 prints a bid summary whose values are read by reflection from the controls
 * of the Frm9_5 form. Both depend on shared static state: the public fields of this class, read
 * after the bid request form is shown, and GlobalValues members such as RptHdr, RptSql and VarDta.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	/// <summary>
	/// Has only static members, so the four public fields keep their values between calls and act
	/// as inputs to Rpt09010621.
	/// </summary>
	public class EstimatingReports
	{
		/// <summary>
		/// A value of "-1" makes Rpt09010621 stop before any query runs; an empty or blank value
		/// prints a line of underscores in place of the date.
		/// </summary>
		public static string BidDte = string.Empty;
		/// <summary>
		/// Spaces are removed before use; holds either one record number or a comma-separated list
		/// such as "12,15", and the list branch consumes it, leaving it empty.
		/// </summary>
		public static string VndSndPck = string.Empty;
		/// <summary>
		/// Only a value above zero turns on the vendor-type filter, with VndTypHg as its inclusive
		/// upper end.
		/// </summary>
		public static int VndTypLw = 0;
		public static int VndTypHg = 0;

		/// <summary>
		/// Uses RptLns[1] to [4]; [1] and [4] are printed only when RptCk1 is 1, and [3] only when
		/// RptCk2 is 1.
		/// </summary>
		public static void Rpt09010621(string[] RptLns)
		{
			using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal TskIdn = 0;
				string TskIdnStr = string.Empty;
				decimal JobIdn = 0;
				decimal JobIdnChk = 0;
				string JobLbl = string.Empty;
				string TypLbl = string.Empty;
				string VndLbl = string.Empty;
				decimal VndIdn = 0;
				decimal VndIdnChk = 0;
				int TskCnt = 0;
				int TskNum = 0;
				string RegStr = string.Empty;
				string StrTmp = string.Empty;
				string SclTmp = string.Empty;
				string sclStr = string.Empty;
				string TblStr = string.Empty;
				string tmpFld = string.Empty;
				string TmpStr = string.Empty;
				string VndJob = string.Empty;
				string AllFld = string.Empty;
				int AddRdw = 0;
				int RptHgt = 0;
				string rptQry = string.Empty;
				string fldStr = string.Empty;
				string[] REPDta = new string[5];
				// Slots 1 to 4 of VarDta are filled in the same order as the names in VarLst; slot
				// 0 is never assigned here.
				GlobalValues.VarDta = new string[5];
				GlobalValues.VarLst = "BidDte[*],VndLbl[*],JobNme[*],JobLbl[*]";
				// The bid request form is shown before BidDte is read, and DoEvents lets pending
				// UI messages run first.
				FormManager.Frm_Shw_Frm(Forms.Estimating.BidRequest.DefInstance, 1);
				Application.DoEvents();
				if (BidDte == "-1")
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// Six vendor columns, read after ConvertToStringArray as TskRow[1] to [6], so this
				// order must match the address block built in the vendor loop.
				fldStr = "actpay.vndnme,actpay.addrs1,actpay.addrs2,actpay.ctynme,actpay.state_,actpay.zipcde";
				rptQry = "Select " + fldStr + " from actpay";

				// If restriction needed based on vendors
				System.Text.StringBuilder SqlRestrict = new System.Text.StringBuilder("");
				// Inclusive range, e.g. 2 and 5 give "vndtyp >= 2 And vndtyp <= 5".
				if (VndTypLw > 0)
				{
					SqlRestrict = new System.Text.StringBuilder(" Where actpay.vndtyp >= " + VndTypLw + " And actpay.vndtyp <= " + VndTypHg);
				}
				// A vendor pick replaces the type range rather than adding to it, because each
				// branch creates a new builder.
				if (VndSndPck.Length > 0)
				{
					VndSndPck = VndSndPck.Replace(" ", "");
					// When this check passes, the whole pick is converted to one number and
					// matched against recnum.
					if (MBString.Str_Not_Ins(1, sclStr, "0123456789"))
					{
						VndSndPck = MBString.Str_Num_Val(VndSndPck).ToString();
						SqlRestrict = new System.Text.StringBuilder(" Where actpay.recnum = " + VndSndPck);
					}
					else
					{
						// Each comma-separated entry becomes an Or term: "12,15" yields " Where
						// (actpay.recnum = 12 Or actpay.recnum = 15)". TmpStr is empty before the
						// first term, so no leading Or is written.
						SqlRestrict = new System.Text.StringBuilder(" Where (");
						// Str_Nxt_Stx removes each entry from VndSndPck, and that shrinking is
						// what ends this loop.
						while (VndSndPck.Length > 0)
						{
							SqlRestrict.Append(TmpStr + "actpay.recnum = " + MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref VndSndPck, ",")).ToString());
							TmpStr = " Or ";
						}
						SqlRestrict.Append(")");
					}
				}
				// Ucase$ sorts vendors by name regardless of case.
				rptQry = rptQry + SqlRestrict.ToString() + " order by Ucase$(actpay.vndnme)";

				if (BidDte.Trim().Length > 0)
				{
					GlobalValues.VarDta[1] = BidDte;
				}
				else
				{
					GlobalValues.VarDta[1] = "__________";
				}
				RegStr = GlobalValues.RptHdr;
				StrTmp = GlobalValues.RptHdr;
				// Adds up the height figure taken from each tab-separated header line; AddRdw
				// keeps this total so that each vendor's report restarts from the header height.
				while (StrTmp.Length > 0)
				{
					RptHgt = (int)(RptHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref StrTmp, "\t")));
					SclTmp = MBString.Str_Nxt_Str(2, ref StrTmp, GlobalConstants.CrtLnf);
				}
				AddRdw = RptHgt;

				string strSelectString = GlobalValues.RptSql;
				// The grouping loops below only merge adjacent rows, so this order decides which
				// rows are summed together; phsnum is added to the sort when RptCk1 asks for phase
				// groups.
				if (GlobalValues.RptCk1 == 1)
				{
					strSelectString += " Order By tkflin.recnum, tkflin.phsnum, tkflin.prtnum, tkflin.prtdsc";
				}
				else
				{
					strSelectString += " Order By tkflin.recnum, tkflin.prtnum, tkflin.prtdsc";
				}

				// AllFld gathers the fields the report can use, including job and vendor address
				// fields plus calculated and where fields, so that Rpt_Chk_Scr can check them
				// before any data is read; a result of -1 stops the report.
				AllFld = GlobalValues.AllFld;
				AllFld += ",actrec.jobnme,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_,actrec.zipcde";
				AllFld += ",actpay.vndnme,actpay.addrs1,actpay.addrs2,actpay.ctynme,actpay.state_,actpay.zipcde";

				StrTmp = StandardReports.Rpt_Fld_Clc();
				SclTmp = StandardReports.Rpt_Whr_Fld();
				AllFld = AllFld + StrTmp + SclTmp;

				if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				// The out parameter returns a comma-separated field list. TskNum counts its
				// entries, e.g. "a,b,c" has two commas so TskNum is 3, and TskChk is sized one
				// larger for 1-based indexing.
				RowData oData = MiddleMan_Extensions.ReadData(cn, strSelectString, false, out TmpStr, false, false);
				List<string> rowData = oData.GetFieldData();
				TblStr = TmpStr;
				TskCnt = rowData.Count;
				TskNum = MBString.Str_Ins_Cnt(TmpStr, ",") + 1;
				string[] TskChk = new string[TskNum + 1];
				// An empty task query ends the report with a message; an empty vendor query, by
				// contrast, prints nothing and shows no message.
				if (TskCnt == 0)
				{
					MBMessageBox.mbMsgBox("No matching records found!");
					PrintingStopLight.IsRed = true;
					return;
				}

				string[] TskRow = new string[7];
				RowData oData2 = MiddleMan_Extensions.ReadData(cn, rptQry);
				List<string> rowData2 = oData2.GetFieldData();
				// One pass per vendor. Each pass walks all task rows again from j = 0, so every
				// vendor's report lists the same jobs and parts.
				foreach (string instance in rowData2)
				{
					TskRow = MBString.ConvertToStringArray(instance);
					Application.DoEvents();
					// Checked once per vendor, so a stop set during printing ends the run before
					// the next vendor's report is started or ended.
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					// Vendor block: the name and first address line always appear, the second
					// address line only when it is not empty, then city, state and zip on one
					// line.
					GlobalValues.VarDta[2] = TskRow[1] + GlobalConstants.CrtLnf;
					GlobalValues.VarDta[2] = GlobalValues.VarDta[2] + TskRow[2] + GlobalConstants.CrtLnf;
					if (TskRow[3].Length > 0)
					{
						GlobalValues.VarDta[2] = GlobalValues.VarDta[2] + TskRow[3] + GlobalConstants.CrtLnf;
					}
					GlobalValues.VarDta[2] = GlobalValues.VarDta[2] + TskRow[4] + " " + TskRow[5] + " " + TskRow[6];

					int j = 0;
					// j advances only inside the summing loops, and each of those consumes at
					// least one row per pass, so this loop always ends.
					while (j < rowData.Count)
					{
						TskChk = MBString.ConvertToStringArray(rowData[j]);
						// Column 5 is the job id. Its actrec name and address come back
						// tab-separated and are peeled off one field at a time by Str_Nxt_Str.
						JobIdnChk = MBString.Str_Num_Val(TskChk[5]);
						JobIdn = JobIdnChk;
						VndJob = MiddleMan.GetField(cn, "actrec", "jobnme,addrs1,addrs2,ctynme,state_,zipcde", JobIdnChk.ToString(), "recnum");
						JobLbl = MBString.Str_Nxt_Str(1, ref VndJob, "\t");
						// E.g. job 42 named Main St gives "42 - Main St".
						GlobalValues.VarDta[3] = JobIdnChk.ToString() + " - " + JobLbl;
						GlobalValues.VarDta[4] = JobLbl + GlobalConstants.CrtLnf + MBString.Str_Nxt_Str(1, ref VndJob, "\t") + GlobalConstants.CrtLnf;
						tmpFld = MBString.Str_Nxt_Str(1, ref VndJob, "\t");
						// The second address line is added only when it is not blank after
						// trimming.
						if (tmpFld.Trim().Length > 0)
						{
							GlobalValues.VarDta[4] = GlobalValues.VarDta[4] + tmpFld + GlobalConstants.CrtLnf;
						}

						GlobalValues.VarDta[4] = GlobalValues.VarDta[4] + MBString.Str_Nxt_Str(1, ref VndJob, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndJob, "\t") + " " + MBString.Str_Nxt_Str(1, ref VndJob, "\t");

						// Runs until a summing loop reads a row of another job or runs out of
						// rows, which sets JobIdnChk to -1.
						while (JobIdn == JobIdnChk)
						{
							if (GlobalValues.RptCk1 == 1)
							{
								// Column 7 is the phase number; a value of 0 or less prints as "0
								// - None" without a jobphs lookup.
								VndIdnChk = MBString.Str_Num_Val(TskChk[7]);
								VndIdn = VndIdnChk;

								if (VndIdnChk > 0)
								{
									Dictionary<string, string> oDict = new Dictionary<string, string>();
									oDict.Add("phsnum", VndIdnChk.ToString());
									oDict.Add("recnum", JobIdn.ToString());

									// The phase name is looked up by both phase number and job
									// record number.
									VndLbl = MiddleMan.GetField(cn, "jobphs", "phsnme", oDict);
									REPDta[1] = VndIdnChk.ToString() + " - " + VndLbl;
								}
								else
								{
									REPDta[1] = "0 - None";
								}

								ReportUtilities.Rpt_Wid_Orp(cn, "1,2", RptLns, GlobalValues.RptHdr, ref RegStr, ref RptHgt);
								ReportUtilities.Rpt_Usg_Str(cn, "tkflin*phsnum", RptLns[1], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);

								// Prints one part line per run of adjacent rows that share phase
								// and job.
								while (VndIdn == VndIdnChk && JobIdn == JobIdnChk)
								{
									TskIdnStr = TskChk[1];
									TskIdn = MBString.Str_Num_Val(TskIdnStr);
									decimal TskIdnOld = TskIdn;
									VndLbl = TskChk[6];
									string OldTskNum1 = VndLbl;
									TypLbl = TskChk[2];
									decimal RunTmp = 0;

									// Sums column 3 over adjacent rows with the same part id,
									// column 6, phase and job; e.g. quantities 2, 3 and 5 on three
									// such rows print once as 10. Past the last row the ids become
									// -1 and the label empty, which ends this loop and every
									// enclosing one.
									while (TskIdn == TskIdnOld && VndLbl == OldTskNum1 && VndIdn == VndIdnChk && JobIdn == JobIdnChk)
									{
										RunTmp = RunTmp + MBString.Str_Num_Val(TskChk[3]);
										TskChk = new string[TskChk.GetUpperBound(0) + 1];
										j++;
										if (j < rowData.Count)
										{
											TskChk = MBString.ConvertToStringArray(rowData[j]);
											TskIdnStr = TskChk[1];
											TskIdn = MBString.Str_Num_Val(TskIdnStr);
											JobIdnChk = MBString.Str_Num_Val(TskChk[5]);
											VndIdnChk = MBString.Str_Num_Val(TskChk[7]);
											VndLbl = TskChk[6];
										}
										else
										{
											TskIdn = -1;
											JobIdnChk = -1;
											VndIdnChk = -1;
											VndLbl = "";
										}
									}
									// The keys captured before summing are printed, not those of
									// the row that ended the run.
									REPDta[1] = TskIdnOld.ToString();
									REPDta[2] = OldTskNum1;

									// With RptCk2 set, the part id and name go on their own line,
									// and the quantity line follows with those two slots blanked.
									if (GlobalValues.RptCk2 == 1)
									{
										ReportUtilities.Rpt_Usg_Str(cn, "tkflin.prtnum,bidrqs*prtnme", RptLns[3], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
										REPDta[1] = "";
										REPDta[2] = "";
										REPDta[3] = TypLbl;
										REPDta[4] = MBString.Str_Fmt_Qty(RunTmp);
										ReportUtilities.Rpt_Usg_Str(cn, "tkflin.prtnum,bidrqs*prtnme,tkflin.untdsc,tkflin.extqty", RptLns[2], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
									}
									else
									{
										REPDta[3] = TypLbl;
										REPDta[4] = MBString.Str_Fmt_Qty(RunTmp);
										ReportUtilities.Rpt_Usg_Str(cn, "tkflin.prtnum,bidrqs*prtnme,tkflin.untdsc,tkflin.extqty", RptLns[2], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
									}
								}

								// Closes each phase group, passing the field list returned by
								// ReadData.
								ReportUtilities.Rpt_Usg_Str(cn, TblStr, RptLns[4], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
							}
							else
							{
								// Same summing as the phase branch, but phase is ignored, so only
								// part id, column 6 and job split the runs.
								TskIdnStr = TskChk[1];
								TskIdn = MBString.Str_Num_Val(TskIdnStr);
								decimal TskIdnOld = TskIdn;
								VndLbl = TskChk[6];
								string OldTskNum1 = VndLbl;
								TypLbl = TskChk[2];

								decimal RunTmp = 0;
								while (TskIdn == TskIdnOld && VndLbl == OldTskNum1 && JobIdn == JobIdnChk)
								{
									RunTmp = RunTmp + MBString.Str_Num_Val(TskChk[3]);
									TskChk = new string[TskChk.GetUpperBound(0) + 1];
									j++;
									if (j < rowData.Count)
									{
										TskChk = MBString.ConvertToStringArray(rowData[j]);
										TskIdnStr = TskChk[1];
										TskIdn = MBString.Str_Num_Val(TskIdnStr);
										JobIdnChk = MBString.Str_Num_Val(TskChk[5]);
										VndLbl = TskChk[6];
									}
									else
									{
										TskIdn = -1;
										JobIdnChk = -1;
										VndLbl = string.Empty;
									}
								}
								REPDta[1] = TskIdnOld.ToString();
								REPDta[2] = OldTskNum1;
								if (GlobalValues.RptCk2 == 1)
								{
									ReportUtilities.Rpt_Usg_Str(cn, "tkflin.prtnum,bidrqs*prtnme", RptLns[3], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
									REPDta[1] = "";
									REPDta[2] = "";
									REPDta[3] = TypLbl;
									REPDta[4] = MBString.Str_Fmt_Qty(RunTmp);
									ReportUtilities.Rpt_Usg_Str(cn, "tkflin.prtnum,bidrqs*prtnme,tkflin.untdsc,tkflin.extqty", RptLns[2], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
								}
								else
								{
									REPDta[3] = TypLbl;
									REPDta[4] = MBString.Str_Fmt_Qty(RunTmp);
									ReportUtilities.Rpt_Usg_Str(cn, "tkflin.prtnum,bidrqs*prtnme,tkflin.untdsc,tkflin.extqty", RptLns[2], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
								}
							}
						}

					}
					// Ends one vendor's report; height and header are then reset so the next
					// vendor starts from the header alone.
					ReportUtilities.Rpt_End_Rpt(cn, ref RegStr);
					RptHgt = AddRdw;
					RegStr = GlobalValues.RptHdr;
				}

				return;
			}
		}

		/// <summary>
		/// Uses RptLns[1] to [21] and reads every printed value from controls on Frm9_5. Only the
		/// field check and the job check can stop it early.
		/// </summary>
		public static void Rpt09050071(string[] RptLns)
		{
			using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int RptHgt = 0;
				string[] REPDta = new string[11];

				GlobalValues.RepSel = "";
				// These ptotkf and tkflin fields are passed to Rpt_Chk_Scr before anything is
				// printed; a result of -1 stops the report.
				string AddInf = "ptotkf.mrgovr,ptotkf.mrkrte,ptotkf.mrkdlr,ptotkf.bidovr,ptotkf.lckbid,ptotkf.payamt,ptotkf.subamt,ptotkf.bidamt,ptotkf.taxamt,ptotkf.lt1amt,ptotkf.lt2amt,ptotkf.lt3amt,tkflin.extttl,tkflin.ovhamt,tkflin.pftamt,tkflin.bidprc";

				if (StandardReports.Rpt_Chk_Scr(ref AddInf) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// Control arrays are fetched by reflection. Text1[0] holds the job, and Text7
				// entries 8 to 11 feed the markup and override lines near the end.
				ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] PrjNmeo1lin1 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[]>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "Text1");
				ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] PrjTypCo2lin1 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[]>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "Text7");
				// A job value of 0, or text that converts to 0, stops the report with a message.
				if (MBString.Str_Num_Val(PrjNmeo1lin1[0].Text) == 0)
				{
					MBMessageBox.mbMsgBox("Unable to continue. No Job has been selected on 9-5 Takeoffs.");
					PrintingStopLight.IsRed = true;
					return;
				}

				string RegStr = GlobalValues.RptHdr;
				string SclTmp = GlobalValues.RptHdr;
				// Same header height sum as in Rpt09010621, with no saved copy because only one
				// report is ended here.
				while (SclTmp.Length > 0)
				{
					RptHgt = (int)(RptHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref SclTmp, "\t")));
					MBString.Str_Nxt_Str(2, ref SclTmp, GlobalConstants.CrtLnf);
				}

				REPDta[1] = PrjNmeo1lin1[0].Text;
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*jobnme", RptLns[1], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); //Job Name
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[2], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line
				// The column heading line is marked as a header row; the other lines use the
				// default row type.
				PageObject.eRowType typRow = PageObject.eRowType.ROW_HEADER;
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr, typRow);
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[4], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line

				Label lblGrdCstTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblGrdCstTtl");
				Label lblGrdOvhTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblGrdOvhTtl");
				Label lblGrdPftTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblGrdPftTtl");
				Label lblGrdMrg = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblGrdMrg");
				Label lblGrdBidTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblGrdBidTtl");

				// REPDta is reused for every line, and slots that are not reassigned keep earlier
				// values; e.g. slots 4 and 5 still hold the grid margin and bid when the
				// three-value insurance line prints.
				REPDta[1] = lblGrdCstTtl.Text;
				REPDta[2] = lblGrdOvhTtl.Text;
				REPDta[3] = lblGrdPftTtl.Text;
				REPDta[4] = lblGrdMrg.Text;
				REPDta[5] = lblGrdBidTtl.Text;

				//Calculate the Margin
				string TmpFrm = GlobalValues.CHR167 + "bidsum*dtlprc" + GlobalValues.CHR167;
				string TmpTo = GlobalValues.CHR167 + "bidsum*dtlovh" + GlobalValues.CHR167;
				string FrmLst = GlobalValues.CHR167 + "bidsum*dtlpft" + GlobalValues.CHR167;
				// The margin column is recomputed from the other fields. With price 1000, overhead
				// 100 and profit 50, ((100+50)/1000)*100 gives 15; a price of 0 or less gives 0.
				// Field names are wrapped in CHR167, and CHR164 separates the target field from
				// the expression.
				string ToStr = "bidsum*dtlmrg" + GlobalValues.CHR164 + "IF(" + TmpFrm + ">0,((" + TmpTo + "+" + FrmLst + ")/" + TmpFrm + ")*100,0)";
				// The extra list names the fields the expression reads plus the one it fills, and
				// ToStr carries the expression itself.
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*dtlcst,bidsum*dtlovh,bidsum*dtlpft,bidsum*dtlmrg,bidsum*dtlprc", RptLns[5], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr, "bidsum*dtlovh,bidsum*dtlpft,bidsum*dtlprc,bidsum*dtlmrg", ToStr);

				Label lblInsuranceCost = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblInsuranceCost");
				Label lblInsuranceOvh = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblInsuranceOvh");
				Label lblInsurancePrice = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblInsurancePrice");

				REPDta[1] = lblInsuranceCost.Text;
				REPDta[2] = lblInsuranceOvh.Text;
				REPDta[3] = lblInsurancePrice.Text;
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*inscst,bidsum*insovh,bidsum*insprc", RptLns[6], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);

				Label lblUseTaxCost = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblUseTaxCost");
				Label lblUseTaxOvh = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblUseTaxOvh");
				Label lblUseTaxPrice = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblUseTaxPrice");

				REPDta[1] = lblUseTaxCost.Text;
				REPDta[2] = lblUseTaxOvh.Text;
				REPDta[3] = lblUseTaxPrice.Text;
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*taxcst,bidsum*taxovh,bidsum*taxprc", RptLns[7], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);

				Label lblBondingCost = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblBondingCost");
				Label lblBondingOvh = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblBondingOvh");
				Label lblBondingPrice = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblBondingPrice");

				REPDta[1] = lblBondingCost.Text;
				REPDta[2] = lblBondingOvh.Text;
				REPDta[3] = lblBondingPrice.Text;
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*bndcst,bidsum*bndovh,bidsum*bndprc", RptLns[8], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[9], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line

				Label lblCostTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblCostTtl");
				Label lblOvhTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblOvhTtl");
				Label lblPftTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblPftTtl");
				Label lblMrgTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblMrgTtl");
				Label lblBidTtl = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblBidTtl");

				REPDta[1] = lblCostTtl.Text;
				REPDta[2] = lblOvhTtl.Text;
				REPDta[3] = lblPftTtl.Text;
				REPDta[4] = lblMrgTtl.Text;
				REPDta[5] = lblBidTtl.Text;

				//Calculate the Margin
				TmpFrm = GlobalValues.CHR167 + "bidsum*ttlprc" + GlobalValues.CHR167;
				TmpTo = GlobalValues.CHR167 + "bidsum*ttlovh" + GlobalValues.CHR167;
				// The totals row divides by ttlprc and adds ttlovh, but takes profit from dtlpft
				// and writes dtlmrg, the same names the grid row uses.
				FrmLst = GlobalValues.CHR167 + "bidsum*dtlpft" + GlobalValues.CHR167;
				ToStr = "bidsum*dtlmrg" + GlobalValues.CHR164 + "IF(" + TmpFrm + ">0,((" + TmpTo + "+" + FrmLst + ")/" + TmpFrm + ")*100,0)";
				// Printed as a total row.
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*ttlcst,bidsum*ttlovh,bidsum*dtlpft,bidsum*dtlmrg,bidsum*ttlprc", RptLns[10], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr, "bidsum*ttlovh,bidsum*dtlpft,bidsum*ttlprc,bidsum*dtlmrg", ToStr, PageObject.eRowType.ROW_TOTAL);
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[11], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[12], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[13], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line

				// Empty markup inputs print as "NA"; Text7 entries 10, 8 and 9 fill slots 1 to 3
				// in that order.
				if (PrjTypCo2lin1[10].Text != "")
				{
					REPDta[1] = PrjTypCo2lin1[10].Text;
				}
				else
				{
					REPDta[1] = "NA";
				}
				if (PrjTypCo2lin1[8].Text != "")
				{
					REPDta[2] = PrjTypCo2lin1[8].Text;
				}
				else
				{
					REPDta[2] = "NA";
				}
				if (PrjTypCo2lin1[9].Text != "")
				{
					REPDta[3] = PrjTypCo2lin1[9].Text;
				}
				else
				{
					REPDta[3] = "NA";
				}
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*mrgovr,bidsum*mrkrte,bidsum*dlrmrk", RptLns[14], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);

				Label lblMrgAmt1 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblMrgAmt");
				if (lblMrgAmt1.Text != "")
				{
					REPDta[1] = lblMrgAmt1.Text;
				}
				else
				{
					REPDta[1] = "NA";
				}
				Label lblTtlMkup1 = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblTtlMkup");
				if (lblTtlMkup1.Text != "")
				{
					REPDta[2] = lblTtlMkup1.Text;
				}
				else
				{
					REPDta[2] = "NA";
				}
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*mrgamt,bidsum*mrkamt", RptLns[15], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[16], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[17], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line
				ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[18], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr); // Blank Line

				Label lblClcPft = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblClcPft");
				Label lblClcMrg = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblClcMrg");
				Label lblClcBid = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblClcBid");

				REPDta[1] = lblClcPft.Text;
				REPDta[2] = lblClcMrg.Text;
				REPDta[3] = lblClcBid.Text;
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*clcpft,bidsum*clcmrg,bidsum*clcbid", RptLns[19], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);

				Label lblFinalPft = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblFinalPft");
				Label lblFinalMrg = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<Label>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "lblFinalMrg");

				REPDta[1] = lblFinalPft.Text;
				REPDta[2] = lblFinalMrg.Text;
				// The override bid comes straight from Text7[11] with no "NA" substitution, so an
				// empty box prints empty.
				REPDta[3] = PrjTypCo2lin1[11].Text;
				ReportUtilities.Rpt_Usg_Str(cn, "bidsum*ovrpft,bidsum*ovrmrg,bidsum*ovrbid", RptLns[20], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);
				//Lock Values

				ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chkLockBid = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox>(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance, "chkLockBid");
				// Only a fully checked box prints "X"; unchecked and indeterminate both print
				// empty.
				if (chkLockBid.CheckState == CheckState.Checked)
				{
					REPDta[1] = "X";
				}
				else
				{
					REPDta[1] = "";
				}
				ReportUtilities.Rpt_Usg_Str(cn, "*", RptLns[21], REPDta, ref RegStr, ref RptHgt, ref GlobalValues.RptHdr);

				// Ends the single report built above.
				ReportUtilities.Rpt_End_Rpt(cn, ref RegStr);
			}
		}
	}
}
