/*
 * Prints receivable statements grouped by client and then by job. One query returns job rows
 * ordered by client and record number. For each client the code prints each job's open invoices
 * with their payments, a job total and a client total, then ends that client's report and, for a
 * single client, emails it. When postFinanceCharge is set, the row loop runs twice: a posting pass
 * (pno = -1) that posts finance charges per job, then a printing pass (pno = 0) over a fresh read
 * of the rows. Totals are printed both as decimal sums and as formula strings built from the GUIDs
 * of cells already printed, which are read back through ReportUtilities.GetLastReportGUIDs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class ReceivableReports
	{
		/// <summary>
		/// RptLns holds layouts indexed from 1: RptLns[1] is the job header, RptLns[2]/[7] invoice
		/// lines, RptLns[4] is printed with the whole row, RptLns[5]/[8] job totals and
		/// RptLns[9]/[10] client totals. recordNumberToEmail &gt; 0 limits the query to that client
		/// and turns on emailing. statementsData lists clients to skip on a normal run.
		/// jobsExcludeFinanceCharge is only read here.
		/// </summary>
		public static void Rpt03040023(string[] RptLns, bool postFinanceCharge, decimal recordNumberToEmail, List<SelectedEmailStatement> selectedStatementsData, List<StatementData> statementsData, ref List<decimal> jobsExcludeFinanceCharge, StatementSettings statementSettings = null)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal clnnum = 0m;
				int bln = 0;
				int rtnFlg = 0;
				string sql = string.Empty;
				string invFld = string.Empty;
				decimal tmp02 = 0m;
				decimal dbl = 0m;
				decimal jobnum = 0m;
				decimal curCln = 0m;
				decimal num = 0m;
				int ints = 0;
				int intdta = 0;
				string Fld = string.Empty;
				int hdrLin = 0;
				int lin = 0;
				string sca = string.Empty;
				string pge = string.Empty;
				string sectn = string.Empty;
				string andStr = string.Empty;
				string whr = string.Empty;
				string clc = string.Empty;
				string Src = string.Empty;
				string crtLnf = string.Empty;
				// pno selects the pass: -1 is the finance-charge posting pass and 0 the printing
				// pass; it starts at 0 unless postFinanceCharge is set.
				int pno = 0;
				string[] clnTtl = new string[5];
				string[] lneDta = new string[7];
				string[] pckRpt = null;
				bool pmtFlg = false;
				if (postFinanceCharge)
				{
					pno = -1;
				}
				// Premiere edition reads the holdback column instead of retainage, in the same
				// position, so every later index into the invoice fields is the same for both
				// editions.
				string retFld = "acrinv.retain";
				if (GateKeeper.GetProductEdition() == ProductEdition.Premiere)
				{
					retFld = "acrinv.hldrem";
				}
				Src = GlobalConstants.AllFld;
				Src = Src + ",actrec.jobnum,actrec.status,actrec.clnnum,actrec.recnum,actrec.jobnme,acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl,acrinv.ttlpad,acrinv.invnet," + retFld + ",acrinv.recnum";
				// The report check boxes RptCk1, RptCk2 and RptCk4 each append extra columns to
				// the field list that is checked by Rpt_Chk_Scr.
				if (GlobalValues.RptCk1 == 1)
				{
					Src = Src + ",actrec.endbal";
				}
				if (GlobalValues.RptCk2 == 1)
				{
					Src = Src + ",acrinv.duedte,acrinv.invttl,acrinv.amtpad,acrinv.dsctkn," + retFld + ",actrec.finchg,actrec.duedte,lgract.recnum,lgract.subact";
				}
				if (GlobalValues.RptCk4 == 1)
				{
					Src = Src + ",acrinv.amtpad,acrinv.dsctkn,acrpmt.chknum,acrpmt.chkdte,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.amount";
				}
				clc = StandardReports.Rpt_Fld_Clc();
				whr = StandardReports.Rpt_Whr_Fld();
				Src = Src + clc + whr;
				// A -1 from the check cancels the run, and the red stop light marks printing as
				// stopped.
				if (StandardReports.Rpt_Chk_Scr(ref Src) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				// On a refresh the earlier statement dates in VarDta are kept. Otherwise VarDta[1]
				// and [2] both take StmDte, or today's date when StmDte is blank; TrimStart with
				// an empty array trims white space. VarDta is later passed to the finance-charge
				// posting.
				if (!PrintingStopLight.IsRefresh)
				{
					GlobalValues.VarDta[1] = StmDte;
					if (GlobalValues.VarDta[1].TrimStart(new char[0]).Length == 0)
					{
						GlobalValues.VarDta[1] = MBDate.CurDte();
					}
					GlobalValues.VarDta[2] = GlobalValues.VarDta[1];
				}
				// Continues an existing WHERE with And, or opens one. Example: RptSql without
				// WHERE and RptCk1 = 0 leave sectn as " Where ", trimmed length 5, so
				// actrec.recnum > 0 is added to give the following And clauses a condition to
				// follow.
				if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
				{
					andStr = " And ";
				}
				else
				{
					sectn = " Where ";
				}
				if (GlobalValues.RptCk1 == 1)
				{
					sectn = sectn + andStr + "actrec.endbal <> 0 ";
				}
				if (sectn.Trim().Length == 5)
				{
					sectn = sectn + "actrec.recnum > 0";
				}
				// Ordering by client and then record number keeps each client's rows together,
				// which the look-ahead client-break test below depends on.
				sectn = sectn + " And actrec.clnnum > 0 And reccln.recnum > 0";
				if (recordNumberToEmail > 0m)
				{
					sectn = sectn + " And reccln.recnum = " + recordNumberToEmail.ToString();
				}
				sectn = sectn + " order by actrec.clnnum, actrec.recnum";
				string rptSql = GlobalValues.RptSql + sectn;
				pge = GlobalValues.RptHdr;
				sca = GlobalValues.RptHdr;
				// Walks the header definition, adding one numeric value per entry into lin. hdrLin
				// keeps the running total, which is restored after each client so the next
				// statement starts below the header.
				while (sca.Length > 0)
				{
					lin = (int)(lin + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sca, "\t")));
					hdrLin = lin;
					crtLnf = MBString.Str_Nxt_Str(2, ref sca, GlobalConstants.CrtLnf);
				}
				// fstGid and lstGid hold, per total column (indexes 1 to 4), the GUIDs of the
				// first and last invoice cells printed for the current job, so the job total can
				// be written as a Sum over that range.
				string[] fstGid = new string[5];
				string[] lstGid = new string[5];
				bool fstRow = false;
				// Runs once when only printing. With postFinanceCharge, the first run posts, and
				// the bottom of the loop switches to printing, which re-reads the rows after
				// posting.
				while (true)
				{
					RowData rowData = MiddleMan_Extensions.ReadData(connection, rptSql, false, out Fld, false, false);
					List<string> rows = rowData.GetFieldData();
					intdta = rows.Count;
					if (intdta == 0)
					{
						MBMessageBox.mbMsgBox("No matching records found!");
						PrintingStopLight.IsRed = true;
						return;
					}
					// The field count is commas plus one; the arrays are one larger because fields
					// are indexed from 1.
					ints = MBString.Str_Ins_Cnt(Fld, ",") + 1;
					string[] recDta = new string[ints + 1];
					string[] nxtDta = new string[ints + 1];
					GlobalValues.GlbFld = Fld;
					if (intdta > 0)
					{
						Application.DoEvents();
						if (PrintingStopLight.IsRed)
						{
							return;
						}
						fstRow = true;
						string pmtGids = string.Empty;
						for (int idx = 0; idx < fstGid.Length; idx++)
						{
							fstGid[idx] = string.Empty;
							lstGid[idx] = string.Empty;
						}
						int rowIdx = 0;
						// num also acts as the end-of-data flag: the client loop sets it to -1
						// after the last row.
						while (rowIdx < rows.Count && num > -1m)
						{
							recDta = MBString.ConvertToStringArray(rows[rowIdx]);
							// GlbDta and GlbFld are kept in step with the current row, 1-based,
							// before each block of printing.
							GlobalValues.GlbDta = new string[recDta.GetUpperBound(0) + 1];
							for (int fldIdx = 1; fldIdx <= recDta.GetUpperBound(0); fldIdx++)
							{
								GlobalValues.GlbDta[fldIdx] = recDta[fldIdx];
							}
							clnnum = MBString.Str_Num_Val(recDta[3]);
							// On a normal run, rows whose client is already in statementsData are
							// skipped one at a time without touching any totals. If the list has
							// as many entries as the query returned rows, the run is stopped
							// instead.
							if (recordNumberToEmail == 0m && statementsData != null)
							{
								if (statementsData.Exists((StatementData x) => x.ClientNumber == clnnum))
								{
									if (statementsData.Count == intdta)
									{
										PrintingStopLight.IsRed = true;
										return;
									}
									lin = 0;
									recDta = new string[recDta.GetUpperBound(0) + 1];
									rowIdx++;
									continue;
								}
							}
							// curCln fixes the client for the job loop. num and tmp02 carry the
							// job number and layout field of the next job to print, so later
							// iterations can take them from the look-ahead row.
							curCln = clnnum;
							jobnum = MBString.Str_Num_Val(recDta[1]);
							num = jobnum;
							// The row's fourth field chooses the layout for every job of this
							// client row: zero gives the three-column RptLns[2]/[5] without
							// retainage, and any other value gives RptLns[7]/[8] with the
							// retainage column added.
							dbl = MBString.Str_Num_Val(recDta[4]);
							tmp02 = dbl;
							// clnSum indexes are 1 total, 2 paid, 3 retainage, 4 net. ttlRef,
							// padRef, rtnRef and netRef collect "+GUID" terms pointing at each
							// job-total cell for the client-total formula.
							decimal[] clnSum = new decimal[5];
							string ttlRef = string.Empty;
							string padRef = string.Empty;
							string rtnRef = string.Empty;
							string netRef = string.Empty;
							// clnnum is not reassigned inside this loop, so the loop ends only
							// through the breaks on end of data or on a change of client.
							while (rowIdx < rows.Count && curCln == clnnum)
							{
								jobnum = num;
								dbl = tmp02;
								// Printing pass only: prints a job header with the job number and
								// the job name read from actrec by record number. fstRow is raised
								// so the job's first invoice starts a new GUID range.
								if (pno == 0)
								{
									lneDta[1] = jobnum.ToString();
									lneDta[2] = MiddleMan.GetField(connection, "actrec", "jobnme", jobnum.ToString(), "recnum");
									ReportUtilities.Rpt_Usg_Str(connection, "acrinv*jobnum,acrinv*jobnme", RptLns[1], lneDta, ref pge, ref lin, ref GlobalValues.RptHdr);
									fstRow = true;
								}
								decimal[] jobSum = new decimal[6];
								for (int idx = 0; idx < fstGid.Length; idx++)
								{
									fstGid[idx] = string.Empty;
									lstGid[idx] = string.Empty;
								}
								pmtGids = string.Empty;
								// In the posting pass, jobs listed in jobsExcludeFinanceCharge
								// are skipped, and no invoices are printed in that pass.
								// A failed posting ends the whole report.
								if (pno == -1)
								{
									if (!jobsExcludeFinanceCharge.Contains(jobnum) && !Statement_Pst_Fin(jobnum, GlobalValues.VarDta, FinPrd, FinYear))
									{
										return;
									}
								}
								else
								{
									// The select order fixes the invDta indexes: 1 number, 2 due
									// date, 3 description, 4 total, 5 paid, 6 net, 7 retainage or
									// holdback, 8 invoice record number.
									invFld = "acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl,acrinv.ttlpad,acrinv.invnet," + retFld + ",acrinv.recnum";
									// RptCk3 widens the invoice filter from status below 4 to
									// status below 5.
									if (GlobalValues.RptCk3 == 1)
									{
										sql = "Select " + invFld + " From acrinv where acrinv.jobnum = " + jobnum.ToString() + " And acrinv.status < 5";
									}
									else
									{
										sql = "Select " + invFld + " From acrinv where acrinv.jobnum = " + jobnum.ToString() + " And acrinv.status < 4";
									}
									string[] invDta = new string[9];
									RowData invData = MiddleMan_Extensions.ReadData(connection, sql);
									List<string> invRows = invData.GetFieldData();
									if (invRows.Count > 0)
									{
										foreach (string invLne in invRows)
										{
											invDta = MBString.ConvertToStringArray(invLne);
											// DoEvents lets pending UI events run, so a stop
											// requested meanwhile is seen before the next invoice.
											Application.DoEvents();
											if (PrintingStopLight.IsRed)
											{
												return;
											}
											if (dbl == 0m)
											{
												lneDta = new string[7];
												lneDta[1] = invDta[1];
												lneDta[2] = invDta[2];
												lneDta[3] = invDta[3];
												lneDta[4] = invDta[4];
												lneDta[5] = invDta[5];
												// Net goes into jobSum[4] although it is the sixth
												// field; index 3 is left for retainage, which only
												// the other layout fills.
												jobSum[1] += MBString.Str_Num_Val(invDta[4]);
												lneDta[6] = invDta[6];
												jobSum[2] += MBString.Str_Num_Val(invDta[5]);
												jobSum[4] += MBString.Str_Num_Val(invDta[6]);
												GlobalValues.GlbFld = Fld;
												ReportUtilities.Rpt_Wid_Orp(connection, "2", RptLns, GlobalValues.RptHdr, ref pge, ref lin);
												ReportUtilities.Rpt_Usg_Str(connection, "acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*ttlpad,acrinv*invnet", RptLns[2], lneDta, ref pge, ref lin, ref GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*invnet");
												// GetLastReportGUIDs(3) returns the GUIDs of the
												// three summed cells just printed, comma separated.
												// The first invoice sets both ends of each range and
												// later invoices move only the end, so
												// fstGid..lstGid spans every invoice cell in the
												// column.
												if (fstRow)
												{
													string lastReportGUIDs = ReportUtilities.GetLastReportGUIDs(3);
													for (int k = 1; k <= 3; k++)
													{
														fstGid[k] = MBString.Str_Nxt_Stx(ref lastReportGUIDs, ",");
														lstGid[k] = fstGid[k];
													}
													fstRow = false;
												}
												else
												{
													string lastReportGUIDs2 = ReportUtilities.GetLastReportGUIDs(3);
													for (int l = 1; l <= 3; l++)
													{
														lstGid[l] = MBString.Str_Nxt_Stx(ref lastReportGUIDs2, ",");
													}
												}
											}
											else
											{
												// Fields 6 and 7 are swapped so the printed order is
												// total, paid, retainage, net, matching the layout's
												// column list.
												lneDta = new string[8];
												lneDta[1] = invDta[1];
												lneDta[2] = invDta[2];
												lneDta[3] = invDta[3];
												lneDta[4] = invDta[4];
												lneDta[5] = invDta[5];
												lneDta[6] = invDta[7];
												lneDta[7] = invDta[6];
												jobSum[1] += MBString.Str_Num_Val(invDta[4]);
												jobSum[2] += MBString.Str_Num_Val(invDta[5]);
												jobSum[3] += MBString.Str_Num_Val(invDta[7]);
												jobSum[4] += MBString.Str_Num_Val(invDta[6]);
												GlobalValues.GlbFld = Fld;
												ReportUtilities.Rpt_Wid_Orp(connection, "7", RptLns, GlobalValues.RptHdr, ref pge, ref lin);
												ReportUtilities.Rpt_Usg_Str(connection, "acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet", RptLns[7], lneDta, ref pge, ref lin, ref GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet");
												if (fstRow)
												{
													string lastReportGUIDs3 = ReportUtilities.GetLastReportGUIDs(4);
													for (int m = 1; m <= 4; m++)
													{
														fstGid[m] = MBString.Str_Nxt_Stx(ref lastReportGUIDs3, ",");
														lstGid[m] = fstGid[m];
													}
													fstRow = false;
												}
												else
												{
													string lastReportGUIDs4 = ReportUtilities.GetLastReportGUIDs(4);
													for (int n = 1; n <= 4; n++)
													{
														lstGid[n] = MBString.Str_Nxt_Stx(ref lastReportGUIDs4, ",");
													}
												}
											}
											string pmtLnf = string.Empty;
											// Payments on this invoice, found by its record
											// number, print after it; pmtGids comes back holding
											// payment cell GUIDs that the job-total formula
											// subtracts.
											Statement_Prt_Pmt(pmtFlg, invDta[8], pckRpt, RptLns, ref GlobalValues.RptHdr, ref pge, ref lin, ref pmtLnf, "", lstGid, ref pmtGids);
										}
									}
									// Job sums roll into the client sums; this happens only in the
									// printing pass.
									clnSum[1] += jobSum[1];
									clnSum[2] += jobSum[2];
									clnSum[3] += jobSum[3];
									clnSum[4] += jobSum[4];
									string[] jobTtl = new string[5];
									// Builds one formula per column, joined by CHR177: the field
									// name, CHR164, then Sum(first..last) with each GUID wrapped
									// in CHR167. Example: column 1 with payment P becomes invttl,
									// CHR164, Sum(first..last) - P. When no invoice was printed,
									// only the field names go in.
									if (dbl == 0m)
									{
										jobTtl[1] = MBString.Str_Fmt_Cur(jobSum[1]);
										jobTtl[2] = MBString.Str_Fmt_Cur(jobSum[2]);
										jobTtl[3] = MBString.Str_Fmt_Cur(jobSum[4]);
										ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref pge, ref lin);
										ReportUtilities.Rpt_Usg_Str(connection, Fld, RptLns[4], recDta, ref pge, ref lin, ref GlobalValues.RptHdr);
										string sumFrm = string.Empty;
										string sumFlds = "acrinv*invttl,acrinv*ttlpad,acrinv*invnet";
										for (int col = 1; col <= 3; col++)
										{
											if (col == 1)
											{
												sumFrm = MBString.Str_Nxt_Stx(ref sumFlds, ",");
											}
											else
											{
												sumFrm = sumFrm + GlobalValues.CHR177 + MBString.Str_Nxt_Stx(ref sumFlds, ",");
											}
											if (fstGid[1].Length > 0)
											{
												sumFrm = sumFrm + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + fstGid[col] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lstGid[col] + GlobalValues.CHR167 + ")";
												if (col == 1 && pmtGids.Length > 0)
												{
													while (pmtGids.Length > 0)
													{
														string pmtGid = MBString.Str_Nxt_Stx(ref pmtGids, ",");
														sumFrm = sumFrm + "-" + GlobalValues.CHR167 + pmtGid + GlobalValues.CHR167;
													}
												}
											}
										}
										ReportUtilities.Rpt_Usg_Str(connection, "acrinv*invttl,acrinv*ttlpad,acrinv*invnet", RptLns[5], jobTtl, ref pge, ref lin, ref GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*invnet", sumFrm);
										// The three GUIDs of the job-total cells just printed are
										// appended as +GUID terms in column order, so the client
										// total adds up the job totals.
										string lastReportGUIDs5 = ReportUtilities.GetLastReportGUIDs(3);
										ttlRef = ttlRef + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastReportGUIDs5, ",") + GlobalValues.CHR167;
										padRef = padRef + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastReportGUIDs5, ",") + GlobalValues.CHR167;
										netRef = netRef + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastReportGUIDs5, ",") + GlobalValues.CHR167;
									}
									else
									{
										// rtnFlg = -1 marks that this client had a retainage job,
										// so its client total uses the four-column RptLns[10]. The
										// flag stays set until the client changes.
										rtnFlg = -1;
										jobTtl[1] = MBString.Str_Fmt_Cur(jobSum[1]);
										jobTtl[2] = MBString.Str_Fmt_Cur(jobSum[2]);
										jobTtl[3] = MBString.Str_Fmt_Cur(jobSum[3]);
										jobTtl[4] = MBString.Str_Fmt_Cur(jobSum[4]);
										ReportUtilities.Rpt_Wid_Orp(connection, "4,8", RptLns, GlobalValues.RptHdr, ref pge, ref lin);
										ReportUtilities.Rpt_Usg_Str(connection, Fld, RptLns[4], recDta, ref pge, ref lin, ref GlobalValues.RptHdr);
										string sumFrm = string.Empty;
										string sumFlds = "acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet";
										for (int col = 1; col <= 4; col++)
										{
											if (col == 1)
											{
												sumFrm = MBString.Str_Nxt_Stx(ref sumFlds, ",");
											}
											else
											{
												sumFrm = sumFrm + GlobalValues.CHR177 + MBString.Str_Nxt_Stx(ref sumFlds, ",");
											}
											if (fstGid[1].Length > 0)
											{
												sumFrm = sumFrm + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + fstGid[col] + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lstGid[col] + GlobalValues.CHR167 + ")";
												if (col == 1 && pmtGids.Length > 0)
												{
													while (pmtGids.Length > 0)
													{
														string pmtGid = MBString.Str_Nxt_Stx(ref pmtGids, ",");
														sumFrm = sumFrm + "-" + GlobalValues.CHR167 + pmtGid + GlobalValues.CHR167;
													}
												}
											}
										}
										ReportUtilities.Rpt_Usg_Str(connection, "acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet", RptLns[8], jobTtl, ref pge, ref lin, ref GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet", sumFrm);
										string lastReportGUIDs6 = ReportUtilities.GetLastReportGUIDs(4);
										ttlRef = ttlRef + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastReportGUIDs6, ",") + GlobalValues.CHR167;
										padRef = padRef + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastReportGUIDs6, ",") + GlobalValues.CHR167;
										rtnRef = rtnRef + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastReportGUIDs6, ",") + GlobalValues.CHR167;
										netRef = netRef + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastReportGUIDs6, ",") + GlobalValues.CHR167;
									}
								}
								GlobalValues.GlbDta = new string[recDta.GetUpperBound(0) + 1];
								for (int fldIdx = 1; fldIdx <= recDta.GetUpperBound(0); fldIdx++)
								{
									GlobalValues.GlbDta[fldIdx] = recDta[fldIdx];
								}
								// Advances and looks ahead. End of data sets num to -1, which also
								// ends the outer row loop. A different client sets bln = -1.
								// Otherwise num and tmp02 take the next job's number and layout
								// field.
								rowIdx++;
								bln = 0;
								if (rowIdx == rows.Count)
								{
									num = -1m;
									break;
								}
								nxtDta = MBString.ConvertToStringArray(rows[rowIdx]);
								if (MBString.Str_Num_Val(nxtDta[3]) != clnnum)
								{
									bln = -1;
									break;
								}
								num = MBString.Str_Num_Val(nxtDta[1]);
								tmp02 = MBString.Str_Num_Val(nxtDta[4]);
							}
							// rtnFlg picks the client-total layout. Each column's formula is the
							// field name, CHR164 and its collected job-total terms, e.g. two jobs
							// give "+g1+g2" with each GUID wrapped in CHR167. A column with no
							// terms gets no formula.
							if (pno == 0)
							{
								clnTtl = new string[5];
								if (rtnFlg == 0)
								{
									clnTtl[1] = MBString.Str_Fmt_Cur(clnSum[1]);
									clnTtl[2] = MBString.Str_Fmt_Cur(clnSum[2]);
									clnTtl[3] = MBString.Str_Fmt_Cur(clnSum[4]);
									ReportUtilities.Rpt_Wid_Orp(connection, "4,9", RptLns, GlobalValues.RptHdr, ref pge, ref lin);
									ReportUtilities.Rpt_Usg_Str(connection, Fld, RptLns[4], recDta, ref pge, ref lin, ref GlobalValues.RptHdr);
									string ttlFrm = string.Empty;
									if (ttlRef.Length > 0)
									{
										ttlFrm = "acrinv*invttl" + GlobalValues.CHR164 + ttlRef;
									}
									if (padRef.Length > 0)
									{
										ttlFrm = ttlFrm + GlobalValues.CHR177 + "acrinv*ttlpad" + GlobalValues.CHR164 + padRef;
									}
									if (netRef.Length > 0)
									{
										ttlFrm = ttlFrm + GlobalValues.CHR177 + "acrinv*invnet" + GlobalValues.CHR164 + netRef;
									}
									ReportUtilities.Rpt_Usg_Str(connection, "acrinv*invttl,acrinv*ttlpad,acrinv*invnet", RptLns[9], clnTtl, ref pge, ref lin, ref GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*invnet", ttlFrm);
								}
								else
								{
									clnTtl[1] = MBString.Str_Fmt_Cur(clnSum[1]);
									clnTtl[2] = MBString.Str_Fmt_Cur(clnSum[2]);
									clnTtl[3] = MBString.Str_Fmt_Cur(clnSum[3]);
									clnTtl[4] = MBString.Str_Fmt_Cur(clnSum[4]);
									ReportUtilities.Rpt_Wid_Orp(connection, "4,10", RptLns, GlobalValues.RptHdr, ref pge, ref lin);
									ReportUtilities.Rpt_Usg_Str(connection, Fld, RptLns[4], recDta, ref pge, ref lin, ref GlobalValues.RptHdr);
									string ttlFrm = string.Empty;
									if (ttlRef.Length > 0)
									{
										ttlFrm = "acrinv*invttl" + GlobalValues.CHR164 + ttlRef;
									}
									if (padRef.Length > 0)
									{
										ttlFrm = ttlFrm + GlobalValues.CHR177 + "acrinv*ttlpad" + GlobalValues.CHR164 + padRef;
									}
									if (rtnRef.Length > 0)
									{
										ttlFrm = ttlFrm + GlobalValues.CHR177 + "acrinv*retain" + GlobalValues.CHR164 + rtnRef;
									}
									if (netRef.Length > 0)
									{
										ttlFrm = ttlFrm + GlobalValues.CHR177 + "acrinv*invnet" + GlobalValues.CHR164 + netRef;
									}
									ReportUtilities.Rpt_Usg_Str(connection, "acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet", RptLns[10], clnTtl, ref pge, ref lin, ref GlobalValues.RptHdr, "acrinv*invttl,acrinv*ttlpad,acrinv*retain,acrinv*invnet", ttlFrm);
								}
							}
							GlobalValues.GlbDta = new string[recDta.GetUpperBound(0) + 1];
							for (int fldIdx = 1; fldIdx <= recDta.GetUpperBound(0); fldIdx++)
							{
								GlobalValues.GlbDta[fldIdx] = recDta[fldIdx];
							}
							GlobalValues.GlbFld = Fld;
							if (pno == 0)
							{
								// Each client closes its own report: lin is zeroed, the page is
								// finished and the report ended before any email is sent.
								lin = 0;
								ReportUtilities.Rpt_New_Pge(connection, ref pge, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
								ReportUtilities.Rpt_End_Rpt(connection, ref pge);
								// Emailing happens only for the single client in
								// recordNumberToEmail, and a failed send stops the whole run.
								if (recordNumberToEmail > 0m && statementsData != null && statementsData.Count > 0)
								{
									StatementData passedStatementData = statementsData.Find((StatementData x) => x.ClientNumber == recordNumberToEmail);
									if (statementsData != null && !SentEmailStatement(passedStatementData))
									{
										PrintingStopLight.IsRed = true;
										return;
									}
								}
								if (recordNumberToEmail > 0m && selectedStatementsData != null && selectedStatementsData.Count > 0)
								{
									SelectedEmailStatement selectedEmailStatement = selectedStatementsData.Find((SelectedEmailStatement x) => x.Client == recordNumberToEmail);
									if (selectedEmailStatement != null)
									{
										if (!SentEmailStatement(selectedEmailStatement, statementSettings, false))
										{
											PrintingStopLight.IsRed = true;
											return;
										}
										// After a successful send, a clndoc child record logging
										// the statement date, sender and recipients is added under
										// the client's _idnum. It uses its own connection and
										// transaction, and any exception is logged and swallowed,
										// so a failure here does not stop the report.
										try
										{
											using (NorveTor.SQL.Connection connection2 = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
											{
												ZalriRix.ReportManager.EmailHandler.EmailMethod usersEmailMethod = ZalriRix.ReportManager.EmailHandler.GetUsersEmailMethod(connection2, GlobalConstants.CurUsr, ZalriRix.ReportManager.EmailHandler.EmailSource.Statements);
												string UsersEmailAddress = ZalriRix.ReportManager.EmailHandler.GetUsersEmailAddress(connection2, GlobalConstants.CurUsr, usersEmailMethod);
												string field = MiddleMan.GetField(connection2, "reccln", "_idnum,status", recordNumberToEmail.ToString(), "recnum");
												string id1 = MBString.Str_Nxt_Stx(ref field, "\t");
												string clientStatus = MBString.Str_Nxt_Stx(ref field, "\t");
												using (NorveTor.SQL.Transaction transaction = connection2.BeginTransaction())
												{
													List<RecordDataInfo> list = new List<RecordDataInfo>();
													list.Add(new RecordDataInfo("_idref", id1));
													list.Add(new RecordDataInfo("recnum", recordNumberToEmail.ToString()));
													list.Add(new RecordDataInfo("stmdte", StmDte));
													list.Add(new RecordDataInfo("doctyp", "2"));
													list.Add(new RecordDataInfo("method", "1"));
													list.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
													list.Add(new RecordDataInfo("sntfrm", UsersEmailAddress));
													list.Add(new RecordDataInfo("sentto", selectedEmailStatement.EmailTo));
													list.Add(new RecordDataInfo("sentcc", selectedEmailStatement.EmailCC));
													list.Add(new RecordDataInfo("sntbcc", selectedEmailStatement.EmailBCC));
													MiddleMan.AddNewChildRecord(transaction, "clndoc", list);
													transaction.Commit();
												}
											}
										}
										catch (Exception ex)
										{
											global::Sage.Diagnostics.Log.Exception(ex, "", "");
										}
									}
								}
								// Restores the header state so the next client's statement starts
								// from the header line total and a fresh header page.
								lin = hdrLin;
								sca = GlobalValues.RptHdr;
								pge = GlobalValues.RptHdr;
							}
							// On a client change, rtnFlg is cleared for the new client and recDta
							// takes the look-ahead row. The row loop then reloads recDta from
							// rows[rowIdx], which is that same row.
							if (bln == -1)
							{
								rtnFlg = 0;
								recDta = new string[recDta.GetUpperBound(0) + 1];
								for (int fldIdx = 1; fldIdx <= recDta.GetUpperBound(0); fldIdx++)
								{
									recDta[fldIdx] = nxtDta[fldIdx];
								}
							}
						}
					}
					// A printing pass ends the loop. After the posting pass the loop switches to
					// printing and resets the look-ahead state, in particular num, which the
					// posting pass left at -1.
					if (pno != -1)
					{
						break;
					}
					pno = 0;
					num = 0m;
					tmp02 = 0m;
					bln = 0;
				}
			}
		}
	}
}
