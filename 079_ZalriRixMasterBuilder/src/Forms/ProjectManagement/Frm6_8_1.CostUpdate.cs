/*
 * Rebuilds a job phase's cost-to-complete grid from the database, summing figures per cost code,
 * and handles keys and focus for the header text boxes and the grid's edit box. Mnu_Update_Click
 * reads every cost code in order, then makes one merge pass per source table: budget lines, change
 * orders, actual costs, completion percentages, time cards, daily payroll, subcontracts and
 * purchase orders. Each pass fills one or more columns of a per-code totals table, and the results
 * are written into Grid1 as tab-separated text. Note and user-defined columns are saved before the
 * grid is overwritten and restored afterward, and then the cost calculation menu item is run. The
 * handlers share the form's Changes counter: once it is nonzero, CmpCombo is disabled and the
 * update is refused until changes are saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_8_1 : VbxForm
	{
		/// <summary>
		/// Refuses to run when the job number parses to 0 or unsaved changes exist. It asks for
		/// confirmation unless isUpdatingFromCreateChangeOrder is set, then replaces the grid rows
		/// with freshly computed figures. tBdg holds one row per cost code, starting at row 1.
		/// Column 1 is budget plus change orders, 2 is actual cost, 3 is percent complete, 4 is
		/// subcontract commitments, 5 is open purchase order value and 6 is labor cost.
		/// </summary>
		public void Mnu_Update_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            decimal actIn = default(decimal);
			decimal Total = default(decimal);
			decimal Base = default(decimal);

			string Desc = String.Empty;
			string Data = String.Empty;
			string CstQry = String.Empty;
			string Ta1 = String.Empty;
			string Fd1 = String.Empty;
			string Qry = String.Empty;
			string Output = String.Empty;

			decimal ord = default(decimal);
			decimal inv = default(decimal);

			int lstRow = 0;

			int r = 0;
			//UPGRADE_NOTE: cnjJob was upgraded to cnjJob_Renamed. More Information: http://www.vbtonet.com/ewis/ewi0439.aspx
			decimal cnjJob_Renamed = default(decimal);
			//UPGRADE_NOTE: cnjPhs was upgraded to cnjPhs_Renamed. More Information: http://www.vbtonet.com/ewis/ewi0439.aspx
			decimal cnjPhs_Renamed = default(decimal);

			bool hasNotesOrUserDef = false;
			// The job number comes from the first header text box and the phase from the combo
			// text; both are parsed to decimals and used directly in every query below.
			cnjJob_Renamed = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			cnjPhs_Renamed = ZalriRix.StringUtilities.MBString.Str_Num_Val(CmpCombo.Text);
			if (cnjJob_Renamed == 0)
			{
				MBMessageBox.mbMsgBox("The Job number is not valid");
				return;
			}

			using (NorveTor.SQL.Connection ADatabase = DatabaseConnection.singleton.Database.CreateConnection())
			{

				// The grid is about to be overwritten, so pending edits must be saved first;
				// otherwise they would be lost.
				if (Changes != 0)
				{
					MBMessageBox.mbMsgBox("Reminder: Changes need to be saved before updating from costs!");
					return;
				}

				// Style 36 asks a yes/no question, and only a Yes answer continues. When called
				// from change-order creation the prompt is skipped.
				if (!isUpdatingFromCreateChangeOrder && MBMessageBox.mbMsgBox("Reminder: Budget (+ changes) and cost data will be updated. Do you want to continue?", 36) != MBMessageBox.mbYes)
				{
					return;
				}

				// The flag is cleared here so that it bypasses the prompt only once; a later
				// manual update asks again.
				isUpdatingFromCreateChangeOrder = false;

				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// The arrays are sized LstRws + 1 so that they can be indexed by grid row, with
				// row 0 unused.
				int LstRws = GridManager.Fnd_Lst(Grid1);

				decimal[] SearchArray = new decimal[LstRws + 1];
				string[] ReplaceArray = new string[LstRws + 1];

				for (int i = 0; i < ReplaceArray.Length; i++)
				{
					ReplaceArray[i] = String.Empty;
				}

				//determine if there are any new notes/userdefined in grid. No need to loop if none
				hasNotesOrUserDef = Has_Notes_Or_UserDef(LstRws);
				// Notes and user-defined values live in grid columns 11 and 12. They would be
				// wiped by Grd_Put below, so they are captured here and put back by
				// Update_UserDef_Notes afterward. When none exist, both steps are skipped.
				if (hasNotesOrUserDef)
				{
					Build_Search_Replace_Arrays(LstRws, SearchArray, ReplaceArray);
				}

				// In the Enterprise edition, PST is added to subcontract, change order and
				// purchase order amounts. Other editions add sales tax by tax district to purchase
				// orders only.
				bool displayingCurrencyFeature = GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise;

				//Get Costs from Cost Code Master (bdglin) 
				Ta1 = "cstcde.recnum";

				//Build Cost Code Query
				CstQry = "Select recnum from cstcde Order BY cstcde.recnum";

				// The row count sizes tBdg, and the same query is then read in full; every later
				// pass walks these cost codes in ascending order.
				lstRow = MiddleMan.Dbs_Qry_Cnt(ADatabase, CstQry);

				if (lstRow > 0)
				{
					string[] Dta1 = { String.Empty, String.Empty };

					RowData tmpData = MiddleMan_Extensions.ReadData(ADatabase, CstQry);
					List<string> records = tmpData.GetFieldData();
					if (records.Count > 0)
					{
						// Second dimension 7 gives columns 0 to 6; column 0 is never used.
						decimal[,] tBdg = new decimal[lstRow + 1, 7];

						//Build Query

						Fd1 = "bdglin.cstcde,bdglin.ttlbdg";

						// Budget lines are ordered by cost code so that they can be merged against
						// the sorted cost code list in a single forward pass.
						Fd1 = "Select " + Fd1 + " from bdglin Where RecNum = " + cnjJob_Renamed.ToString() + " And PhsNum = " + cnjPhs_Renamed.ToString() + " Order By bdglin.cstcde";

						RowData jupData = MiddleMan_Extensions.ReadData(ADatabase, Fd1);
						List<string> records2 = jupData.GetFieldData();

						r = 0;
						int B = 0;

						// This merge pattern repeats for every source below. For each cost code,
						// detail rows are consumed while their code is at most the current one, so
						// a row adds into the first cost code at or above its own. For example,
						// with cost codes 100, 200 and 300 and detail codes 100, 100, 200 and 250,
						// code 100 gets two rows, 200 gets one and 300 gets the 250 row. Detail
						// rows above the last cost code are never added.
						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							// Field 1 of each converted row is the first selected column, which is
							// why index 0 is never read here.
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);

							if (B < records2.Count)
							{
								string[] tempAry2 = { String.Empty, String.Empty, String.Empty };
								tempAry2 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records2[B]);

								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry2[1]);
								// B is not reset between cost codes, so each detail row is counted
								// at most once. The break on reaching the end stops the loop from
								// reading past the list.
								while (ord <= inv)
								{
									tBdg[r, 1] = tBdg[r, 1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry2[2]);
									B++;
									if (B == records2.Count)
									{
										break;
									}
									tempAry2 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records2[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry2[1]);
								}
							}
						}


						// Status 1 change orders are always included; statuses 2, 3 and 4 are
						// added only when their check boxes are ticked.
						Qry = " And (prmchg.status = 1";
						if (Check1[1].Checked)
						{
							Qry += " Or prmchg.status = 2";
						}
						if (Check1[2].Checked)
						{
							Qry += " Or prmchg.status = 3";
						}
						if (Check1[3].Checked)
						{
							Qry += " Or prmchg.status = 4";
						}
						Qry += ")";

						//Get Change Orders (sbcgln)
						Data = "sbcgln.cstcde,sbcgln.bdgprc,sbcgln.vndctc,sbcgln.vndnum,sbcgln.linref";
						// Fields are cstcde, bdgprc, vndctc, vndnum and linref at indexes 1 to 5,
						// and they are sorted by cost code for the merge.
						Desc = "Select " + Data + " From sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum Where prmchg.jobnum = " + cnjJob_Renamed.ToString() + " And prmchg.phsnum = " + cnjPhs_Renamed.ToString() + Qry + " Order By sbcgln.cstcde";

						Dta1 = new string[] { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty };

						RowData cpolnData = MiddleMan_Extensions.ReadData(ADatabase, Desc);
						List<string> records3 = cpolnData.GetFieldData();

						r = 0;
						B = 0;

						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);

							if (B < records3.Count)
							{
								Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records3[B]);

								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								// Every change order price adds to the budget column. It also adds
								// to the subcontract column when the line has a vendor contract
								// value.
								while (ord <= inv)
								{
									tBdg[r, 1] = tBdg[r, 1] + ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]);

									if (!string.IsNullOrWhiteSpace(Dta1[3]))
									{
										tBdg[r, 4] += ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]);

										// PST is looked up from the matching subcontract line,
										// found by linref; lines without a linref get no tax.
										if (displayingCurrencyFeature && Dta1[5].Length > 0)
										{
											//look up the gst and pst subject checkboxes from sbcnln
											string tmpS = MiddleMan.GetField(ADatabase, "sbcnln", "gstsbj,pstsbj", Dta1[5], "linref");
											// Str_Nxt_Stx takes successive tab-separated values
											// from tmpS, so the first call yields gstsbj and the
											// second pstsbj.
											bool tmpbGST = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref tmpS, "\t").ToUpper() == "Y";
											bool tmpbPST = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref tmpS, "\t").ToUpper() == "Y";
											if (tmpbPST)
                                            {
												decimal tempPST = ZalriRix.Reporting.ProjectManagementReports.GetPST(ADatabase, ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[4]), ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]), tmpbGST, tmpbPST);
												tBdg[r, 4] += tempPST;
											}
										}
									}

									B++;
									if (B == records3.Count)
									{
										break;
									}
									Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records3[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								}
							}
						}

						//Get Actual Costs (jobcst)

						Data = "jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";

						// Only status 1 actual costs count. Field 3, lgrrec, links a cost to its
						// ledger record for the check below.
						Desc = "Select " + Data + " From JobCst Where JobNum = " + cnjJob_Renamed.ToString() + " And PhsNum = " + cnjPhs_Renamed.ToString() + " And Status = 1 Order By jobcst.cstcde";

						Dta1 = new string[] { String.Empty, String.Empty, String.Empty, String.Empty };

						RowData jobcstData = MiddleMan_Extensions.ReadData(ADatabase, Desc);
						List<string> records4 = jobcstData.GetFieldData();

						r = 0;
						B = 0;

						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);

							if (B < records4.Count)
							{
								Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records4[B]);

								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								while (ord <= inv)
								{
									tBdg[r, 2] = tBdg[r, 2] + ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]);
									//Deduct any credit card entries from the cost to complete.  The job cost module has handled this amount
									//as a regular PO and has increased the actual cost.
									if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[3]) > 0)
									{
										// When the ledger record has a non-empty ctcnum in acpinv,
										// the amount is subtracted from the subcontract column.
										// The same amount has already been added to actual cost
										// above.
										string tmpLgr = MiddleMan.GetField(ADatabase, "acpinv", "ctcnum", Dta1[3], "lgrrec");

										if (tmpLgr.Length > 0)
										{
											tBdg[r, 4] = tBdg[r, 4] - ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]);
										}
									}

									B++;
									if (B == records4.Count)
									{
										break;
									}
									Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records4[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								}
							}
						}

						Data = "cscpln.cstcde,cscpln.actcmp";

						// Field 2, actcmp, is summed into column 3 and later treated as a
						// percentage of the budget.
						Desc = "Select " + Data + " From cscpln Where Recnum = " + cnjJob_Renamed.ToString() + " And PhsNum = " + cnjPhs_Renamed.ToString() + " Order By cscpln.cstcde";

                        string[] GL = { String.Empty, String.Empty, String.Empty };
                        RowData csclnData = MiddleMan_Extensions.ReadData(ADatabase, Desc);
						List<string> records5 = csclnData.GetFieldData();

						r = 0;
						B = 0;

						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);

							if (B < records5.Count)
							{
								GL = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records5[B]);

								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(GL[1]);
								// Summing means that several completion rows with the same cost
								// code add together.
								while (ord <= inv)
								{
									tBdg[r, 3] = tBdg[r, 3] + ZalriRix.StringUtilities.MBString.Str_Num_Val(GL[2]);

									B++;
									if (B == records5.Count)
									{
										break;
									}
									GL = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records5[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(GL[1]);
								}
							}
						}

						Data = "tmcdln.cstcde,tmcdln.hrswrk,tmcdln.payrte";

						// Time card hours count only for posted pay records (status 1) and pay
						// types whose systyp is below 7.
						Desc = "Select " + Data + " From tmcdln,payrec,paytyp,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where PayRec.Status = 1 And paytyp.systyp < 7 And TmCdLn.JobNum = " + cnjJob_Renamed.ToString() + " And TmCdLn.PhsNum = " + cnjPhs_Renamed.ToString() + " Order By TmCdLn.CstCde";

						Dta1 = new string[] { String.Empty, String.Empty, String.Empty, String.Empty };

						RowData tmclnData = MiddleMan_Extensions.ReadData(ADatabase, Desc);
						List<string> records6 = tmclnData.GetFieldData();

						r = 0;
						B = 0;

						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);

							if (B < records6.Count)
							{
								Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records6[B]);

								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								while (ord <= inv)
								{
									// Cost is hours times rate, raised by the percentage in the
									// second header text box. For example, 10 hours at 25 with 20
									// entered gives 250 × 1.2 = 300. The result goes to both
									// actual cost and the labor column.
									decimal cost = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[3]) * (1 + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text) / 100);
									tBdg[r, 2] = tBdg[r, 2] + cost;

									tBdg[r, 6] = tBdg[r, 6] + cost;

									B++;
									if (B == records6.Count)
									{
										break;
									}
									Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records6[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								}
							}
						}

						Data = "dlypyr.cstcde,dlypyr.payhrs,dlypyr.payrte";

						// Daily payroll uses the same pay type filter and the same cost formula as
						// time cards, but has no posting status filter.
						Desc = "Select " + Data + " From DlyPyr,paytyp,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum Where paytyp.systyp < 7 And JobNum = " + cnjJob_Renamed.ToString() + " And PhsNum = " + cnjPhs_Renamed.ToString() + " Order By dlypyr.cstcde";

						Dta1 = new string[] { String.Empty, String.Empty, String.Empty, String.Empty };

						RowData dlyacrlData = MiddleMan_Extensions.ReadData(ADatabase, Desc);
						List<string> records7 = dlyacrlData.GetFieldData();

						r = 0;
						B = 0;

						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);

							if (B < records7.Count)
							{
								Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records7[B]);

								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								while (ord <= inv)
								{
									// The formula matches the time card pass, so labor from both
									// sources lands in columns 2 and 6 alike.
									decimal cost = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]) * ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[3]) * (1 + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text) / 100);
									tBdg[r, 2] = tBdg[r, 2] + cost;

									tBdg[r, 6] = tBdg[r, 6] + cost;

									B++;
									if (B == records7.Count)
									{
										break;
									}
									Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records7[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								}
							}
						}


						//Subcontracts (Sbcnln)

						Data = "sbcnln.cstcde,sbcnln.amount,subcon.vndnum,sbcnln.gstsbj,sbcnln.pstsbj";

						// Subcontracts with status 2 are excluded; the fields are cstcde, amount,
						// vndnum, gstsbj and pstsbj.
						Desc = "Select " + Data + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum Where subcon.jobnum = " + cnjJob_Renamed.ToString() + " And subcon.phsnum = " + cnjPhs_Renamed.ToString() + " And subcon.status <> 2 Order by sbcnln.cstcde";

						Dta1 = new string[] { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty };

						RowData sbcnData = MiddleMan_Extensions.ReadData(ADatabase, Desc);
						List<string> records8 = sbcnData.GetFieldData();

						r = 0;
						B = 0;

						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);

							if (B < records8.Count)
							{
								Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records8[B]);
								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								while (ord <= inv)
								{
									// The contract amount is added untaxed, and PST is added on
									// top only in the Enterprise edition and only when the line is
									// PST subject.
									tBdg[r, 4] += ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]);

									if (displayingCurrencyFeature)
									{
										bool tmpbGST = Dta1[4].ToUpper() == "Y";
										bool tmpbPST = Dta1[5].ToUpper() == "Y";
										if (tmpbPST)
										{
											decimal tempPST = ZalriRix.Reporting.ProjectManagementReports.GetPST(ADatabase, ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[3]), ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]), tmpbGST, tmpbPST);
											tBdg[r, 4] += tempPST;
										}
									}

									B++;
									if (B == records8.Count)
									{
										break;
									}
									Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records8[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								}
							}
						}

						//Purchase Orders

						Data = "pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum,pcorln.taxabl";

						// Only orders below status 5 with a positive cost code are read. The
						// indexes run cstcde 1, linqty 2, rcvdte 3, cancel 4, linprc 5, recnum 6,
						// taxdst 7, gstsbj 8, pstsbj 9, vndnum 10 and taxabl 11.
						Desc = "Select " + Data + " from pcorln,pchord,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum Where pchord.jobnum = " + cnjJob_Renamed.ToString() + " And pchord.status < 5 and pchord.phsnum = " + cnjPhs_Renamed.ToString() + " And pcorln.cstcde > 0 Order by pcorln.cstcde";

						Dta1 = new string[] { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty };

						RowData pcorlnData = MiddleMan_Extensions.ReadData(ADatabase, Desc);
						List<string> records9 = pcorlnData.GetFieldData();

						r = 0;
						B = 0;

						for (int i = 0; i < records.Count; i++)
						{
							string[] tempAry1 = { String.Empty, String.Empty };
							tempAry1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							inv = ZalriRix.StringUtilities.MBString.Str_Num_Val(tempAry1[1]);
							if (B < records9.Count)
							{
								Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records9[B]);
								ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								while (ord <= inv)
								{
									decimal v = default(decimal);

									if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]) != 0)
									{
										// The open quantity is the ordered quantity less the
										// received and cancelled quantities. For example, 10
										// ordered, 4 received and 1 cancelled leaves 5, which
										// times a price of 12 adds 60. A zero line quantity leaves
										// v at zero.
										v = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[2]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[3]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[4]);
									}

									// Lines with nothing open add nothing, including any tax.
									if (Math.Abs(v) > 0)
									{
										decimal cost = v * ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[5]);
										tBdg[r, 5] += cost;

										bool tmpbGST = Dta1[8].ToUpper() == "Y";
										bool tmpbPST = Dta1[9].ToUpper() == "Y";
										// PST uses the vendor number in field 10 and the untaxed
										// open cost.
										if (displayingCurrencyFeature && Dta1[9].ToUpper() == "Y")
										{
											decimal tempPST = ZalriRix.Reporting.ProjectManagementReports.GetPST(ADatabase, ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[10]), cost, tmpbGST, tmpbPST);
											tBdg[r, 5] += tempPST;
										}

										// In other editions, sales tax is added only when the
										// order has a tax district and the line is marked taxable.
										if (!displayingCurrencyFeature)
										{
											decimal taxDistricts = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[7]);
											bool tmpbTaxabl = Dta1[11].ToUpper() == "Y";
											if (taxDistricts > 0 && tmpbTaxabl)
											{
												decimal costTax = v * ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[5]);
												decimal costTaxFinal = JobWarnings.CalculateSalesTax(ADatabase, taxDistricts, costTax);
												tBdg[r, 5] += costTaxFinal;
											}
										}
									}

									B++;
									if (B == records9.Count)
									{
										break;
									}
									Dta1 = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records9[B]);
									ord = ZalriRix.StringUtilities.MBString.Str_Num_Val(Dta1[1]);
								}
							}
						}

						// Prepare output
						r = 0;
						for (int i = 0; i < records.Count; i++)
						{
							string[] tempA = { String.Empty, String.Empty };
							tempA = ZalriRix.StringUtilities.MBString.ConvertToStringArray(records[i]);

							r++;
							// Cost codes with nothing in columns 1 to 5 are left out of the
							// output.
							if (Math.Abs(tBdg[r, 1]) > 0 || Math.Abs(tBdg[r, 2]) > 0 || Math.Abs(tBdg[r, 3]) > 0 || Math.Abs(tBdg[r, 4]) > 0 || Math.Abs(tBdg[r, 5]) > 0)
							{
								if (Math.Abs(tBdg[r, 1]) > 0)
								{
									// Base is actual cost as a percentage of budget; for example,
									// 500 spent on a 2000 budget gives 25. With no budget it is
									// zero, which avoids a division by zero.
									Base = new decimal(100) * tBdg[r, 2] / tBdg[r, 1];
								}
								else
								{
									Base = default(decimal);
								}
								if (Math.Abs(tBdg[r, 3]) > 0)
								{
									// Total is the budget remaining at the entered completion, and
									// actIn is the earned part. For example, a 2000 budget at 40
									// percent gives Total 1200 and actIn 800. With no completion
									// entered, Total is the full budget.
									Total = tBdg[r, 1] * (new decimal(100) - tBdg[r, 3]) / new decimal(100);
									actIn = tBdg[r, 1] - Total;
								}
								else
								{
									Total = tBdg[r, 1];
									actIn = default(decimal);
								}
								Fd1 = MiddleMan.GetField(ADatabase, "cstcde", "cdenme", tempA[1], "recnum");
								// Each row starts with the code and its name, followed by nine
								// tab-separated money columns, and ends with a carriage return.
								// Zero values are left blank rather than formatted.
								Output = Output + tempA[1].Trim() + " - " + Fd1 + "\t";
								if (Math.Abs(tBdg[r, 1]) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tBdg[r, 1]);
								}
								Output += "\t";
								if (Math.Abs(tBdg[r, 2]) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tBdg[r, 2]);
								}
								Output += "\t";
								if (Math.Abs(Base) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Base);
								}
								Output += "\t";
								if (Math.Abs(tBdg[r, 3]) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tBdg[r, 3]);
								}
								Output += "\t";
								if (Math.Abs(Total) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Total);
								}
								Output += "\t";
								if (Math.Abs(actIn) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(actIn);
								}
								Output += "\t";
								if (Math.Abs(tBdg[r, 4]) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tBdg[r, 4]);
								}
								Output += "\t";
								if (Math.Abs(tBdg[r, 5]) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tBdg[r, 5]);
								}
								Output += "\t";
								if (Math.Abs(tBdg[r, 6]) > 0)
								{
									Output += ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(tBdg[r, 6]);
								}
								Output += "\r";
							}
						}
					}
				}

				// All rows are written at once into Grid1, starting at row 1. When no cost codes
				// exist, Output is empty.
				GridManager.Grd_Put(Grid1, 1, 0, 1, 0, Output);
				if (hasNotesOrUserDef)
				{
					// This must follow Grd_Put, because it restores the saved notes into the rows
					// just written.
					Update_UserDef_Notes(SearchArray, ReplaceArray);
				}
				// The cost calculation is run on the refreshed grid, and Changes is then marked so
				// that the result must be saved. CmpCombo is locked because the grid now belongs
				// to this phase.
				Mnu_ClcCost.PerformClick();
				Changes = -1;
				CmpCombo.Enabled = false;
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Returns true on the first grid row, from 1 to intLstRow, whose column 11 or 12 holds
		/// text; otherwise it returns false.
		/// </summary>
		private bool Has_Notes_Or_UserDef(int intLstRow)
		{
			bool hasNotesOrUserDef = false;

			for (int i = 1; i <= intLstRow; i++)
			{
				if (Grid1.get_TextMatrix(i, 11).Length > 0 || Grid1.get_TextMatrix(i, 12).Length > 0)
				{
					hasNotesOrUserDef = true;
					break;
				}
			}

			return hasNotesOrUserDef;
		}

		/// <summary>
		/// Focus handling may set Changes, and any nonzero value locks the phase combo until the
		/// record is saved.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);

			if (Changes != 0)
			{
				CmpCombo.Enabled = false;
			}
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {

			int KeyCode = (int)eventArgs.KeyCode;
			// Dividing the key data by 65536 moves the modifier flags down to the low bits, giving
			// a 1/2/4 style Shift, Control and Alt mask for Frm_Key_Dwn.
			int Shift = (int)eventArgs.KeyData / 65536;

            // In field history mode, every key is swallowed; F12 on a box that has history opens
            // that field's history for the current job.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory)
                {
                    if (eventArgs.KeyCode == Keys.F12)
                    {
						VbxTextBox textBox = (VbxTextBox)eventSender;
                        RecordHistory.ShowFieldHistory(headerHistories, textBox.DataField, "Cost to Complete", Text1[0].Text, this);
                    }
                }

                eventArgs.Handled = true;
                return;
            }
            // In security mode, every key except F7 is swallowed.
            if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			// Key 116 on the job number box opens a lookup, so it is blocked with a message while
			// the toolbar's lookup button is disabled.
			if (System.Array.IndexOf(Text1, eventSender) == 0 && KeyCode == 116 && !mbToolBar1.GetDataLookupButtonEnablement())
			{
				//Show a disabled message
				MBMessageBox.mbMsgBox("Unable to use Lookup Window when a job is already displayed.");
				return;
			}
			// Resetting LstFcs means the next Leave event validates this box.
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}

			if (Changes != 0)
			{
				CmpCombo.Enabled = false;
			}
		}

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
			// Frm_Txt_Lng can change KeyAscii or set it to 0 to reject the character. A rejected
			// key is marked handled, and the possibly changed character is written back.
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);

			if (Changes != 0)
			{
				CmpCombo.Enabled = false;
			}

			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

        /// <summary>
        /// Validates a header text box when it loses focus. Leaving the job number box with text
        /// loads that job through Dsp_Rcd on a fresh connection.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal subget = 0;

			int errorCode = 0;

			//Determine if the control is last on the form which is tested by -1 here
			//For the last control textbox, the focus will not be reported lost
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

			//Validate the text box on an exit
			if (LstFcs == 0)
			{
				errorCode = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

				//If there is no form to lose thew focus to quit otherwise check to see if it is an MDI form being left
				if (Form.ActiveForm == null)
				{
					return;
				}
				// When the active form's title differs from this form's, focus went to another
				// window, and the record load is skipped.
				if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text != Form.ActiveForm.Text)
				{
					return;
				}

				//Execute the code for each specific box
				switch (Array.IndexOf(Text1, eventSender))
				{
					case 0 : 
						if (Text1[0].Text != "")
						{
							subget = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
							using (NorveTor.SQL.Connection ADatabase = DatabaseConnection.singleton.Database.CreateConnection())
							{
								Dsp_Rcd(ADatabase, subget);
							}
						}
						break;
				} //End Select
			}
		}

		/// <summary>
		/// Text2 is the edit box placed over Grid1's current cell, and these handlers pass its
		/// changes, focus and keys to GridManager.
		/// </summary>
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Startup a change
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		/// <summary>
		/// Grid key handling may set Changes, which locks the phase combo as the header boxes do.
		/// </summary>
		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);

			if (Changes != 0)
			{
				CmpCombo.Enabled = false;
			}
		}

		/// <summary>
		/// A connection is opened for each key press because Grd_Prt takes one. A KeyAscii of 0 on
		/// return rejects the character.
		/// </summary>
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection ADatabase = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(ADatabase, Grid1, Text2, ref Changes, ref KeyAscii);

				if (Changes != 0)
				{
					CmpCombo.Enabled = false;
				}

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}
	}
}
