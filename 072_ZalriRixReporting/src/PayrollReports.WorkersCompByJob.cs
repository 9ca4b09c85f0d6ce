/*
 * Builds a workers' compensation report from posted payroll records by totalling time-card line
 * amounts per compensation code, either per payroll record or grouped by job. Rpt05010541 composes
 * the payrec query from ReportManager.GlobalValues, with RptCk1 = 1 suppressing per-record detail
 * lines and RptCk2 = 1 joining tmcdln to add job grouping. It loads every wkrcmp code number into
 * a lookup array, then walks the saved result rows and sums gross, wage and hours per code into
 * parallel arrays. Those arrays go by ref to Vfy_Cmp_Ttl and Cmp_Rpt_Ttl, which receive the
 * running totals. Header text, selection caption and SQL are shared through GlobalValues and the
 * mController field.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
	{
		/// <summary>
		/// RptLns holds the line templates; indexes 1, 2 and 3 are used for the record header, the
		/// per-code detail and the trailing line.
		/// </summary>
		public static void Rpt05010541(string[] RptLns, Controller Controller)
		{
			string Rpt_Rec_Col = string.Empty;
			string Rpt_Hdr = string.Empty;
			string Scr_Fld = string.Empty;
			string Tbn = string.Empty;
			string Fld_Put = string.Empty;
			string Sve_Sql = string.Empty;
			string Rpt_Fld_Pst = string.Empty;
			string Rpt_Tbl_Put = string.Empty;
			string Rpt_Mth_Put = string.Empty;
			string Rpt_Whr_Put = string.Empty;
			string Rpt_Fld_Put = string.Empty;
			string Rpt_Tbl_Nme = string.Empty;
			string Sel_Ste = string.Empty;
			decimal Emp_From = 0.0m;
			decimal Emp_Thru = 0.0m;
			decimal z_Emp = 0.0m;
			decimal Cmp_Num = 0.0m;
			decimal Cmp1 = 0.0m;
			decimal Grs_Pay = 0.0m;
			decimal Job_Num = 0.0m;
			decimal Nxt_Emp = 0.0m;
			int Lin_Len = 0;
			int dbf_Cmp = 0;
			int ch1 = 0;
			int ch2 = 0;
			int Subtotal_Ln = 0;
			int RltCnt = 0;
			int Fld_Cnt = 0;
			decimal Svg_Emp = 0.0m;
			string jbnbr = string.Empty;
			string Jbn_Nme = string.Empty;
			string Txt_Str = string.Empty;
			string Tax_Ste = string.Empty;
			decimal Ttl_Tme = 0.0m;
			decimal Nbr_Dcn = 0.0m;
			int Nxt_Col = 0;
			int RePnt = 0;
			int Rec_Fnd = 0;
			int Lin_Fnd = 0;
			int Ins_Pnt = 0;
			int Row_Cnt = 0;

			bool Cmp_Fnd = false;
			decimal Cde_Num = 0.0m;
            string[] Arr_Imp = new string[11];
			string txtitm = string.Empty;
			int Rpt_Cnt = 0;

			mController = Controller;
			try
			{
                ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.ResetReportHdr;
				Rpt_Hdr = ReportManager.GlobalValues.RptHdr;
				Rpt_Fld_Put = ReportManager.GlobalValues.RptHdr;
				// Sums a numeric value taken from each header line into Lin_Len. The second call
				// moves past the line break, so the loop ends once the header copy is used up.
				while (Rpt_Fld_Put.Length > 0)
				{
                    Lin_Len = (int)(Lin_Len + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Rpt_Fld_Put, "\t")));
					StringUtilities.MBString.Str_Nxt_Str(2, ref Rpt_Fld_Put, ReportManager.GlobalValues.CrtLnf);
				}
				// Kept so Lin_Len can be restored after each job subtotal.
				Subtotal_Ln = Lin_Len;
				Rec_Fnd = 0;
				// Column order fixes the 1-based Fld_Prt indexes used below: 1 empnum, 2 recnum, 3
				// chknum, 4 payprd, 5 taxste, 6 salary, 7 grspay and, in job mode, 8 jobnum.
				Rpt_Rec_Col = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                if (ReportManager.GlobalValues.RptCk2 == 1)
				{
					Rpt_Rec_Col +=",tmcdln.jobnum";
				}

                // RepSel is captured before Rpt_Whr_Rpt fills Rpt_Whr_Put and then written back.
                // Rpt_Fld_Put keeps it as the base text for job captions.
                Rpt_Fld_Put = ReportManager.GlobalValues.RepSel;
				ReportManager.ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref Rpt_Whr_Put);
                ReportManager.GlobalValues.RepSel = Rpt_Fld_Put;
                if (ReportManager.GlobalValues.RptCk2 == 1)
				{
					// The ",Job#" suffix becomes part of the base caption that each job number is
					// appended to inside the row loop.
					ReportManager.GlobalValues.RepSel += ",Job#";
					Rpt_Fld_Put = ReportManager.GlobalValues.RepSel;
				}
				// Every variant keeps only status 2 to 3 and excludes paytyp 5. The user's where
				// clause is appended only when one was built.
				if (Rpt_Whr_Put == "")
				{
                    if (ReportManager.GlobalValues.RptCk2 == 0)
					{
                        ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
					}
					else
					{
                        ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec,tmcdln,payrec Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
					}
				}
                else if (ReportManager.GlobalValues.RptCk2 == 0)
				{
                    ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Rpt_Whr_Put;
				}
				else
				{
                    ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec,tmcdln,payrec Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Rpt_Whr_Put;
				}
				// In job mode jobnum sorts first, so each job's rows are contiguous; the job-break
				// test after each row read depends on that.
				if (ReportManager.GlobalValues.RptCk1 == 1)
				{
                    if (ReportManager.GlobalValues.RptCk2 == 0)
					{
                        ReportManager.GlobalValues.RptSql += " Order By payrec.empnum, payrec.recnum";
					}
					else
					{
                        ReportManager.GlobalValues.RptSql += " Order By tmcdln.jobnum,payrec.empnum, payrec.recnum";
					}
				}
                else if (ReportManager.GlobalValues.RptCk2 == 0)
				{
                    ReportManager.GlobalValues.RptSql += " Order By payrec.recnum";
				}
				else
				{
                    ReportManager.GlobalValues.RptSql += " Order By tmcdln.jobnum,payrec.recnum";
				}
                // Lists every column the report may reference, plus calculated and where fields,
                // for Rpt_Chk_Scr to check. A result of -1 stops the report through the stop
                // light.
                Rpt_Tbl_Nme = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
				Rpt_Tbl_Nme +=",wkrcmp.recnum,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme";
                Rpt_Tbl_Nme +=",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
				Rpt_Fld_Pst = ReportManager.StandardReports.Rpt_Fld_Clc();
				Rpt_Mth_Put = ReportManager.StandardReports.Rpt_Whr_Fld();
				Rpt_Tbl_Nme = Rpt_Tbl_Nme + Rpt_Fld_Pst + Rpt_Mth_Put;
				if (ReportManager.StandardReports.Rpt_Chk_Scr(ref Rpt_Tbl_Nme) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

                // Despite their names, these bounds are compared with tmcdln job numbers. Example:
                // From 100 with Thru 0 becomes 100..100, so only job 100 is counted. Both zero
                // disables the range test.
                Emp_From = StringUtilities.MBString.Str_Num_Val(ReportManager.ReportObjects.Selection1[5]);
                Emp_Thru = StringUtilities.MBString.Str_Num_Val(ReportManager.ReportObjects.Selection2[5]);

				if (Emp_From > 0 && Emp_Thru == 0)
				{
					Emp_Thru = Emp_From;
				}
                // State filter compared with wkrcmp.taxste; an empty value matches every code.
                Sel_Ste = ReportManager.ReportObjects.Selection1[4].ToUpper();
				// Runs RptSql and leaves the rows under the name in Sve_Sql, which Dbs_Fst_Fil and
				// Dbs_Nxt_Fil read later.
				Rec_Fnd = DB.CBFunctions.Dbs_Qry_Fil("T", dbf_Cmp, DataFunctions.GetDataPath(), ref Scr_Fld, ref ReportManager.GlobalValues.RptSql, ref Rpt_Rec_Col, ref Sve_Sql);
				// Column count is commas plus one, and Fld_Prt gets one extra slot for 1-based
				// use. Example: seven columns gives six commas, Ins_Pnt 7 and a length of 8.
				Ins_Pnt = StringUtilities.MBString.Str_Ins_Cnt(Rpt_Rec_Col, ",") + 1;
				string[] Fld_Prt = new string[Ins_Pnt + 1];
				// With no rows, the saved result is deleted before NoRecordsFoundException is
				// raised.
				if (Rec_Fnd == 0)
				{
					FileUtilities.MBFile.Fil_Kil_Fle(Sve_Sql);
					PrintingStopLight.IsRed = true;
					throw new ReportManager.NoRecordsFoundException();

				}
				// First pass only counts wkrcmp rows so the per-code arrays can be sized.
				Rpt_Tbl_Put = "wkrcmp.recnum";
				Fld_Put = "Select " + Rpt_Tbl_Put + " from wkrcmp";
				int[] Arr_Int = new int[11];

				string[] Arr_Lng = new string[2];
				string[] Arr_Bln = new string[11];
				Rec_Fnd = DB.CBFunctions.Dbs_Opn_Qry(dbf_Cmp, DataFunctions.GetDataPath(), Fld_Put, Arr_Lng, ref Rpt_Tbl_Put, ref Nxt_Col, ref Arr_Int, ref Arr_Bln, ref RePnt);
				while ((Rec_Fnd != 0))
				{
					Fld_Cnt += 1;
					Rec_Fnd = DB.CBFunctions.Dbs_Nxt_Qry(dbf_Cmp, Arr_Lng, Rpt_Tbl_Put, Nxt_Col, Arr_Int, Arr_Bln);
				}
				Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);
                // Slots 1..Fld_Cnt belong to the codes in query order. Slot 0 of Fld_Nxt, Fld_Pfx,
                // Fld_Ctg and Fld_Tip holds grand totals.
                int[] Fld_Chk = new int[Fld_Cnt + 1];
                decimal[] Fld_Nxt = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Pfx = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Ctg = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Tbl = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Des = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Typ = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Sfx = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Tip = new decimal[Fld_Cnt + 1];
				Fld_Cnt = 0;

				Arr_Lng = new string[2];
				Arr_Int = new int[11];
				Arr_Bln = new string[11];
				// Second pass stores each code's recnum, so a code's position in Fld_Chk is its
				// index in every per-code array.
				Rec_Fnd = DB.CBFunctions.Dbs_Opn_Qry(dbf_Cmp, DataFunctions.GetDataPath(), Fld_Put, Arr_Lng, ref Rpt_Tbl_Put, ref Nxt_Col, ref Arr_Int, ref Arr_Bln, ref RePnt);
				while ((Rec_Fnd != 0))
				{
					Fld_Cnt += 1;
					Fld_Chk[Fld_Cnt] = (int) StringUtilities.MBString.Str_Num_Val(Arr_Lng[1]);
					Rec_Fnd = DB.CBFunctions.Dbs_Nxt_Qry(dbf_Cmp, Arr_Lng, Rpt_Tbl_Put, Nxt_Col, Arr_Int, Arr_Bln);
				}
				Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);

				// Reads the first saved row into Fld_Prt; RltCnt becomes zero when no row is left.
				RltCnt = DataFunctions.Dbs_Fst_Fil(Sve_Sql, out Row_Cnt, Fld_Prt);
				while ((RltCnt != 0))
				{
                    // Lets the UI run so a stop request can set the stop light. The method then
                    // returns without writing totals.
                    Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
                    if (ReportManager.GlobalValues.RptCk2 == 1)
					{
						// Job caption, e.g. "<base> 12 - <jobnme from actrec>", or " 0 - None"
						// when the job number is not positive.
						Nbr_Dcn = StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]);
						if (Nbr_Dcn > 0)
						{
							ReportManager.GlobalValues.RepSel = Rpt_Fld_Put + " " + Nbr_Dcn.ToString() + " - " + DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", Nbr_Dcn.ToString(), "recnum");
						}
						else
						{
                            ReportManager.GlobalValues.RepSel = Rpt_Fld_Put + " 0 - None";
						}
					}
					Svg_Emp = StringUtilities.MBString.Str_Num_Val(Fld_Prt[1]);
					Cmp_Num = StringUtilities.MBString.Str_Num_Val(Fld_Prt[2]);
					Tbn = Sel_Ste;
					Cmp1 = StringUtilities.MBString.Str_Num_Val(Fld_Prt[6]);
					Grs_Pay = StringUtilities.MBString.Str_Num_Val(Fld_Prt[7]);
					// Ttl_Tme collects cmpgrs, not hours, for the lines counted on this record.
					Ttl_Tme = 0.0m;
					Tax_Ste = Fld_Prt[5].Trim().ToUpper();
                    // Without grouping, each record reads all of its time-card lines. In job mode
                    // the query also filters on the row's job. A row repeating the previous recnum
                    // and job is skipped, because the first occurrence already summed every line
                    // for that pair.
                    if (ReportManager.GlobalValues.RptCk2 == 0)
                    {
                        Rpt_Tbl_Put = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.hrswrk,tmcdln.paytyp";
                        Fld_Put = "Select " + Rpt_Tbl_Put + " from tmcdLn Where recnum = " + Cmp_Num.ToString();
                    }
                    else if (z_Emp != StringUtilities.MBString.Str_Num_Val(Fld_Prt[2]) || Nxt_Emp != StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]))
					{
						Rpt_Tbl_Put = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.hrswrk,tmcdln.paytyp";
						Fld_Put = "Select " + Rpt_Tbl_Put + " from tmcdLn Where recnum = " + Cmp_Num.ToString()+ " And jobnum = " + Nbr_Dcn.ToString();
						Cmp_Fnd = false;
					}
					else
					{
						Cmp_Fnd = true;
					}
					if (! Cmp_Fnd)
					{
						// Per-record sums are cleared here: Fld_Tbl gross, Fld_Des wage, Fld_Typ
						// hours and Fld_Sfx difference. Fld_Nxt, Fld_Pfx, Fld_Ctg and Fld_Tip keep
						// running.
						Lin_Fnd = 0;
						Fld_Tbl = new decimal[Fld_Cnt + 1];
						Fld_Des = new decimal[Fld_Cnt + 1];
						Fld_Typ = new decimal[Fld_Cnt + 1];
						Fld_Sfx = new decimal[Fld_Cnt + 1];

						// Six selected columns, 1-based: cmpcde, jobnum, cmpgrs, cmpwge, hrswrk,
						// paytyp.
						Arr_Lng = new string[7];
						Arr_Int = new int[2];
						Arr_Bln = new string[2];
						Rec_Fnd = DB.CBFunctions.Dbs_Opn_Qry(dbf_Cmp, DataFunctions.GetDataPath(), Fld_Put, Arr_Lng, ref Rpt_Tbl_Put, ref Nxt_Col, ref Arr_Int, ref Arr_Bln, ref RePnt);

						while ((Rec_Fnd != 0))
						{
							Cde_Num = StringUtilities.MBString.Str_Num_Val(Arr_Lng[1]);
							Nbr_Dcn = StringUtilities.MBString.Str_Num_Val(Arr_Lng[2]);
							// Lines with code 0 are ignored, and so are lines whose job falls
							// outside the range.
							if (Cde_Num > 0)
							{
								if ((Nbr_Dcn >= Emp_From && Nbr_Dcn <= Emp_Thru)||(Emp_From==0&&Emp_Thru==0)) 
								{
                                    Txt_Str = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cde_Num.ToString(), "recnum");
									ch1 = (int) Cde_Num;
									// Finds the code's slot in Fld_Chk. A non-positive result is
									// treated as a code missing from wkrcmp: the query is closed
									// and the report aborts.
									ch2 = (int) NumberUtilities.MBNumber.Sch_Num_Lng(0, Fld_Chk, ch1, Fld_Chk.GetUpperBound(0));
									if (ch2 > 0)
									{
										if (Txt_Str.ToUpper() == Tbn || string.IsNullOrEmpty(Tbn))
										{
											Lin_Fnd = - 1;
											Fld_Tbl[ch2] += StringUtilities.MBString.Str_Num_Val(Arr_Lng[3]);
											Fld_Des[ch2] += StringUtilities.MBString.Str_Num_Val(Arr_Lng[4]);
											// Hours count only for pay types 1 to 7. Other types
											// still add gross and wage.
											switch ((int) StringUtilities.MBString.Str_Num_Val(Arr_Lng[6]))
											{
												case 1:
												case 2:
												case 3:
												case 4:
												case 5:
												case 6:
												case 7:
													Fld_Typ[ch2] += StringUtilities.MBString.Str_Num_Val(Arr_Lng[5]);
													break;
											}
											Ttl_Tme += StringUtilities.MBString.Str_Num_Val(Arr_Lng[3]);
										}
									}
									else
									{
										PrintingStopLight.IsRed = true;
										Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);
                                        throw new ReportManager.CustomErrorException("Warning: Missing compensation code#" + Cde_Num.ToString() + ". Enter this comp code and re-run report.");
									}
								}
							}
							Rec_Fnd = DB.CBFunctions.Dbs_Nxt_Qry(dbf_Cmp, Arr_Lng, Rpt_Tbl_Put, Nxt_Col, Arr_Int, Arr_Bln);
						}
						Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);
                        // Called only when the record's salary column is nonzero. It gets Grs_Pay
                        // and Lin_Fnd by ref along with the per-code arrays.
                        if (Cmp1 != 0)
						{
							Vfy_Cmp_Ttl(Emp_From, Emp_Thru, Tax_Ste, Tbn, Cmp_Num, ref Grs_Pay, Ttl_Tme, Svg_Emp, ref Lin_Fnd, Fld_Chk, Fld_Tbl, Fld_Des);
						}
						// Lin_Fnd is nonzero when at least one line matched (set to -1) or when
						// Vfy_Cmp_Ttl left it nonzero.
						if (Lin_Fnd != 0)
						{
                            if (ReportManager.GlobalValues.RptCk1 == 0)
							{
								// Header fields are recnum, chknum, payprd and the employee name.
								// Txt_Str and Tax_Ste are reused here as name parts.
								Arr_Imp[1] = Fld_Prt[2];
								Arr_Imp[2] = Fld_Prt[3];
								Arr_Imp[3] = Fld_Prt[4];
                                jbnbr = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", Svg_Emp.ToString(), "recnum");
								Txt_Str = StringUtilities.MBString.Str_Nxt_Str(1, ref jbnbr, "\t");
								Tax_Ste = StringUtilities.MBString.Str_Nxt_Str(1, ref jbnbr, "\t");
								Jbn_Nme = StringUtilities.MBString.Str_Nxt_Str(1, ref jbnbr, "\t");
                                // Name is "first last" when the middle initial is empty, otherwise
                                // "first middle last".
                                if (string.IsNullOrEmpty(Tax_Ste))
								{
									jbnbr = Txt_Str + " " + Jbn_Nme;
								}
								else
								{
									jbnbr = Txt_Str + " " + Tax_Ste + " " + Jbn_Nme;
								}
								Arr_Imp[4] = jbnbr;
								
								ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr, ref Lin_Len);
								ReportManager.ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Arr_Imp, ref Rpt_Hdr, ref Lin_Len, ref ReportManager.GlobalValues.RptHdr);
								
								// The filled header becomes report rows that are passed to the
								// controller.
								txtitm = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ReportManager.GlobalValues.CrtLnf, Rpt_Hdr, ref Rpt_Cnt);
								ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], txtitm, mController, ref Rpt_Cnt,"","","","", false);
							}
							for (int i = 1; i <= Fld_Cnt; i++)
							{
								// A code prints when its gross or wage for this record is nonzero.
								// Fld_Sfx was cleared for the record, so it does not change the
								// test here.
								if (((Math.Abs(Fld_Tbl[i]) > 0 || Math.Abs(Fld_Des[i]) > 0?-1:0) | (int) Math.Abs(Fld_Sfx[i])) != 0)
								{
                                    Txt_Str = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Fld_Chk[i].ToString(), "recnum");
									Txt_Str = Fld_Chk[i].ToString().Trim() + "   " + Txt_Str;
									// Difference of gross and wage, e.g. 1200 - 1000 = 200, shown
									// in the fourth column and added to Fld_Pfx.
									Fld_Sfx[i] = Fld_Tbl[i] - Fld_Des[i];
                                    if (ReportManager.GlobalValues.RptCk1 == 0)
									{
										Arr_Imp[1] = Txt_Str;
										Arr_Imp[2] = StringUtilities.MBString.Str_Fmt_Num( Fld_Typ[i]);
										Arr_Imp[3] = StringUtilities.MBString.Str_Fmt_Num( Fld_Tbl[i]);
										Arr_Imp[4] = StringUtilities.MBString.Str_Fmt_Num( Fld_Sfx[i]);
										Arr_Imp[5] = StringUtilities.MBString.Str_Fmt_Num( Fld_Des[i]);
										ReportManager.ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*ttlhrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge", RptLns[2], Arr_Imp, ref Rpt_Hdr, ref Lin_Len, ref ReportManager.GlobalValues.RptHdr);
										txtitm = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ReportManager.GlobalValues.CrtLnf, Rpt_Hdr, ref Rpt_Cnt);
										ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], txtitm, mController, ref Rpt_Cnt,"wkrcmp.recnum","payrec*cmpnme","","",false);
									}
									
									// Running per-code and grand totals (slot 0) that Cmp_Rpt_Ttl
									// receives.
									Fld_Nxt[i] += Fld_Tbl[i];
									Fld_Pfx[i] += Fld_Sfx[i];
									Fld_Ctg[i] += Fld_Des[i];
									Fld_Nxt[0] += Fld_Tbl[i];
									Fld_Pfx[0] += Fld_Sfx[i];
									Fld_Ctg[0] += Fld_Des[i];
									Fld_Tip[i] += Fld_Typ[i];
									Fld_Tip[0] += Fld_Typ[i];
								}
							}
							if (ReportManager.GlobalValues.RptCk1 == 0)
							{
								// Writes the trailing line for the record from the raw row values.
								ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref ReportManager.GlobalValues.RptHdr);
							}
						}
					}
                    // Remembered so the next row can be recognised as the same recnum and job.
                    if (ReportManager.GlobalValues.RptCk2 == 1)
					{
						z_Emp = StringUtilities.MBString.Str_Num_Val(Fld_Prt[2]);
						Nxt_Emp = StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]);
					}
					// A fresh array keeps the previous row's values from lingering in fields the
					// next read does not set.
					Fld_Prt = new string[Fld_Prt.GetUpperBound(0) + 1];
					RltCnt = DataFunctions.Dbs_Nxt_Fil(Sve_Sql, Row_Cnt, ref Fld_Prt);
                    if (ReportManager.GlobalValues.RptCk2 == 1)
					{
						// A change of job closes the current job's totals, if that job is in
						// range. Job_Num = -1 records that they were just written, so the check
						// after the loop does not write them again. Rpt_Hdr and Lin_Len are reset
						// for the next job.
						Job_Num = StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]);
						if (Job_Num != Nbr_Dcn)
						{

							if ((Nbr_Dcn >= Emp_From && Nbr_Dcn <= Emp_Thru)||(Emp_From==0&&Emp_Thru==0))
							{
								Job_Num = -1;
								Cmp_Rpt_Ttl(Arr_Imp, RptLns, ref Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref Fld_Nxt, ref Fld_Pfx, ref Fld_Ctg, Fld_Cnt, Fld_Chk, ref Fld_Tbl, ref Fld_Des, ref Fld_Sfx, ref Fld_Typ, ref Fld_Tip);
								Rpt_Hdr = ReportManager.GlobalValues.RptHdr;
								Lin_Len = Subtotal_Ln;
							}
						}
					}
				}
                // Writes the last job's totals when no job break did so inside the loop.
                if (ReportManager.GlobalValues.RptCk2 == 1 && Job_Num != -1)
				{
					if ((Nbr_Dcn >= Emp_From && Nbr_Dcn <= Emp_Thru)||(Emp_From==0&&Emp_Thru==0))
					{
						Cmp_Rpt_Ttl(Arr_Imp, RptLns, ref Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref Fld_Nxt, ref Fld_Pfx, ref Fld_Ctg, Fld_Cnt, Fld_Chk, ref Fld_Tbl, ref Fld_Des, ref Fld_Sfx, ref Fld_Typ, ref Fld_Tip);
					}
				}
                // Without job grouping there is a single totals section at the end.
                if (ReportManager.GlobalValues.RptCk2 == 0)
				{
					Cmp_Rpt_Ttl(Arr_Imp, RptLns, ref Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref Fld_Nxt, ref Fld_Pfx, ref Fld_Ctg, Fld_Cnt, Fld_Chk, ref Fld_Tbl, ref Fld_Des, ref Fld_Sfx, ref Fld_Typ, ref Fld_Tip);
				}
			}
            catch (ReportManager.CustomErrorException epc)
            {
                throw epc;
            }
            catch (ReportManager.NoRecordsFoundException enf)
			{
				throw enf;
            }
			catch (Exception exc)
            {
                throw new ReportManager.CustomErrorException("Error in Rpt05010521" + ". " + exc.Message);
			}
		}

		/// <summary>
		/// Forwards to the two-argument Rpt05010545 overload with a null controller.
		/// </summary>
		public static void Rpt05010545(string[] RptLns)
		{
			
			PayrollReports.Rpt05010545(RptLns, null);
			
		}

	}
}
