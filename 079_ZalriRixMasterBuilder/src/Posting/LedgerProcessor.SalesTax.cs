using NorveTor.SQL;

using System;
using System.Collections.Generic;
using System.Linq;

using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;

using static ZalriRix.DataAccess.MiddleMan;
using static ZalriRix.DataAccess.MiddleMan_Extensions;
using static ZalriRix.DateUtilities.MBDate;
using static ZalriRix.StringUtilities.MBString;
using static ZalriRix.MasterBuilder.UIManagement.GridManager;

namespace ZalriRix.MasterBuilder.Posting {
	/// <summary>
	/// Class that contains methods that assist in the posting of ledgers to jobcst and acrinv/srvinv or ltrinv to pcoinv.
	/// </summary>
	internal partial class LedgerProcessor {

		/// <summary>
		/// Detailed Cost Distribution
		/// </summary>
		/// <param name="connection">The database connection.</param>
		/// <param name="GridX">The grid containing the payment ledger.</param>
		/// <param name="PayCst">The pay cst form.</param>
		/// <param name="PhsNum">The phase number.</param>
		/// <param name="PchDsc">The purchase order description.</param>
		/// <param name="PchOrd">The purchase order number.</param>
		/// <param name="JobNum">The job number.</param>
		/// <param name="CstFre">The freight cost.</param>
		/// <param name="CstVar">The cost variance.</param>
		/// <param name="LgrCol">The ledger column.</param>
		/// <param name="AmtCol">The amount column.</param>
		/// <param name="PstPaidCol">The post paid freight cost column.</param>
		/// <param name="getPODefaultGridString">True to return the distribution instead of filling the form's grid.</param>
		/// <returns>Detailed cost distribution string based on the PO dist entered when getPODefaultGridString is set; otherwise an empty string.</returns>
		public static string Lgr_Cst_Pch(Connection connection, MBGrid GridX, System.Windows.Forms.Form PayCst, string PhsNum, string PchDsc, string PchOrd,
			string JobNum, decimal CstFre, decimal CstVar, int LgrCol, int AmtCol, int PstPaidCol, bool getPODefaultGridString = false) {

			decimal dblAmount;
			decimal dblCostDistAmt = 0M;
			decimal dblDistributedAmt = 0M;
			decimal freightCost = 0M;
			string strCache = string.Empty;
			string strPchOrdFields = string.Empty;
			string strDocNum = string.Empty;
			string strPODist = string.Empty;
			decimal dblTtl = 0M;
			int lngActTyp = 0;
			string strLgrAct = string.Empty;
			decimal dblTtl_2 = 0M;
			int Gco = 0;
			int Gpn = 0;
			decimal CsC = 0M;
			int CsT = 0;
			decimal PCsC = 0M;
			int PCsT = 0;
			decimal dblStTax = 0M;
			decimal lngOrd = 0M;
			string Dist = string.Empty;
			string Ktr = string.Empty;
			string strCacheReturn = string.Empty;
			int PodDocSrc = 0;
			string PodDst = string.Empty;
			string PcoDst = string.Empty;

			// With no job, nothing is done and an empty string is returned, unless the caller asks
			// for the default distribution.
			if (Str_Num_Val(JobNum) > 0 || getPODefaultGridString) {
				// Get any multiposting to come up if P/O has a different dist

				if (PchOrd != string.Empty) {
					PcoDst = Str_Pad_Wrd(PchOrd, 20);
					strPchOrdFields = GetField(connection, "pchord", "docsrc,docnum", PcoDst, "ordnum");
					PodDocSrc = (int)Str_Num_Val(Str_Nxt_Str(1, ref strPchOrdFields, "\t"));
					strDocNum = Str_Nxt_Str(1, ref strPchOrdFields, "\t");
					// The P/O's document number goes into the work order column only when docsrc
					// is 4. Otherwise that column stays empty.
					if (PodDocSrc == 4) { //  Company is indicated
						PodDst = strDocNum;
					}
				} else {
					PodDst = string.Empty;
				}
				int rowIndex = 0;
				List<JobCostDefault> jobCostDefaultList = new List<JobCostDefault>();

				// wrkord, jobnum, dscrpt, phsnum, cstcde, csttyp, pstamt
				lngOrd = Str_Num_Val(GetField(connection, "pchord", "recnum", PcoDst, "OrdNum"));

				strPODist = "Select cstcde,csttyp,linnum From pcorln Where RecNum = " + lngOrd.ToString() + " Order By pcorln.cstcde,pcorln.csttyp";
				// Cost Code and Cost Type and Line Number
				string[] fieldData = new string[3 + 1];
				RowData rdPcorln = MiddleMan_Extensions.ReadData(connection, strPODist);

				List<string> pcorlnRecords = rdPcorln.GetFieldData();
				if (pcorlnRecords.Count > 0) {
					int recordIndex = 0;
					while (recordIndex < pcorlnRecords.Count) {
						fieldData = pcorlnRecords[recordIndex].ConvertToStringArray();
						PCsC = Str_Num_Val(fieldData[1]);
						PCsT = (int)Str_Num_Val(fieldData[2]);

						CsC = PCsC;
						CsT = PCsT;

						dblCostDistAmt = 0M;

						// The rows come back sorted by cost code and type, so this inner loop adds
						// up every consecutive line with the same code and type into a single
						// distribution amount. Unsorted rows would produce duplicate entries.
						while (recordIndex < pcorlnRecords.Count && (CsC == PCsC && CsT == PCsT)) {

							// The PO line number is used as the grid row index, so ledger row N
							// pairs with PO line N. Gco records the highest line seen, so the tax
							// scan below starts after every distributed line.
							Gpn = (int)Str_Num_Val(fieldData[3]);

							if (Gco < Gpn)
								Gco = Gpn;

							// A line number beyond the grid counts as zero, which prevents an
							// out-of-range read.
							if (Gpn <= GridX.Rows - 1) {
								if (PstPaidCol > 0)
									dblAmount = Str_Num_Val(GridX.get_TextMatrix(Gpn, AmtCol)) + Str_Num_Val(GridX.get_TextMatrix(Gpn, PstPaidCol));
								else
									dblAmount = Str_Num_Val(GridX.get_TextMatrix(Gpn, AmtCol));

								strLgrAct = Str_Num_Val(GridX.get_TextMatrix(Gpn, LgrCol)).ToString();
							} else {

								dblAmount = 0;
								strLgrAct = string.Empty;
							}


							if (Str_Num_Val(strLgrAct) > 0.0M) {
								lngActTyp = (int)Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", strLgrAct, "recnum"));

								// Only account types 3 and 13 are added to the cost distribution
								// and its total. Other ledger accounts on the PO lines are
								// skipped.
								if (lngActTyp == 3 || lngActTyp == 13) {
									dblCostDistAmt = dblCostDistAmt + dblAmount;
									dblTtl_2 = dblTtl_2 + dblAmount;
								}
							}
							recordIndex++;
							if (recordIndex < pcorlnRecords.Count) {
								fieldData = pcorlnRecords[recordIndex].ConvertToStringArray();
								CsC = Str_Num_Val(fieldData[1]);
								CsT = (int)Str_Num_Val(fieldData[2]);
							}
						}

						if (Math.Abs(dblCostDistAmt) > 0.0M) {
							Ktr = string.Empty;
							if (PCsC > 0) {
								Ktr = PCsC.ToString() + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", PCsC.ToString(), "Recnum");
							}
							Dist = string.Empty;
							if (PCsT > 0) {
								Dist = PCsT.ToString() + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", PCsT.ToString(), "recnum");
							}

							// In grid mode the rows are built as tab-separated text for Grd_Put,
							// and the method returns an empty string.
							if (!getPODefaultGridString) {
								strCache = strCache + PodDst + "\t" + JobNum + "\t" + PchDsc + "\t" + PhsNum +
									"\t" + Ktr + "\t" + Dist + "\t" + dblCostDistAmt.ToString("###,###,##0.00") + "\r";
							} else {
								rowIndex++;
								JobCostDefault jobCostDefaultRow =
									new JobCostDefault(rowIndex, PodDst, JobNum, PchDsc, PhsNum, Ktr, Dist, dblCostDistAmt);
								jobCostDefaultList.Add(jobCostDefaultRow);
							}
						}
						// Finish each code and type
					}
				}

				if (GateKeeper.GetProductEdition() == ProductEdition.Manager) {

					// Only the first row below the distributed lines whose text contains "SALES
					// TAX" is considered. The loop always stops there, and the tax is taken only
					// if that row's account is type 3 or 13.
					for (int i = Gco + 1; i <= GridX.Rows - 1; i++) { // Freight and Adjustment TAX
						if (GridX.get_TextMatrix(i, 2).ToUpper().IndexOf(( "SALES TAX")) >= 0) {
							strLgrAct = Str_Num_Val(GridX.get_TextMatrix(i, LgrCol)).ToString();
							if (Str_Num_Val(strLgrAct) <= 0.0M)
								break;

							lngActTyp = (int)Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", strLgrAct, "recnum"));
							if (lngActTyp != 3 && lngActTyp != 13)
								break;

							dblStTax = Str_Num_Val(GridX.get_TextMatrix(i, AmtCol));

							break;
						}
					}
				}

				if (!getPODefaultGridString) {
					// Stick in the final values
					MBGrid Grid1 = CodePort.TypeResolver.GetReflectedFieldFromForm<MBGrid>(PayCst, ( "Grid1"));
					VbxTextBox lbl_LgrTotal = CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(PayCst, ( "lbl_LgrTotal"));
					VbxTextBox lbl_CostTotal = CodePort.TypeResolver.GetReflectedFieldFromForm<VbxTextBox>(PayCst, ( "lbl_CostTotal"));
					GridManager.Grd_Put(Grid1, 1, 0, 2, 0, strCache);

					lbl_LgrTotal.Text = dblTtl_2.ToString("###,###,##0.00");
					lbl_CostTotal.Text = dblTtl_2.ToString("###,###,##0.00");

					// Put remainder of freight in row 1, column 8
					{
						// Tax is shared only when both amounts are non-zero. This also keeps the
						// division by dblTtl_2 from hitting zero.
						if (GateKeeper.GetProductEdition() == ProductEdition.Manager && Math.Abs(dblStTax) > 0.0M && Math.Abs(dblTtl_2) > 0.0M) {

							for (int i = 1; i <= Grid1.Rows - 1; i++) {
								if (Grid1.get_TextMatrix(i, 8) != string.Empty) {
									// Sales tax is shared out in proportion to each row's cost.
									// Example: tax 10, row 300 of total 900 gives 3.33. Each
									// rounded share can drift by a cent, so the leftover is put on
									// row 1 below.
									freightCost = MBNumber.Rnd_Num((dblStTax * Str_Num_Val(Grid1.get_TextMatrix(i, 8)) / dblTtl_2), 2);
									Grid1.set_TextMatrix(i, 8, (Str_Num_Val(Grid1.get_TextMatrix(i, 8)) + freightCost).ToString("###,###,###.##"));
									dblDistributedAmt = dblDistributedAmt + Str_Num_Val(Grid1.get_TextMatrix(i, 8));
								}
							}

							// The target is cost plus tax. Any rounding difference from the shares
							// above is added to the first row so the column adds up exactly to
							// this total.
							dblTtl = dblTtl_2 + dblStTax;
							if (dblTtl != dblDistributedAmt)
								Grid1.set_TextMatrix(1, 8, (Str_Num_Val(Grid1.get_TextMatrix(1, 8)) + dblTtl - dblDistributedAmt).ToString("###,###,###.##")); // Possible Rounding Error -- Add to 1st Record
						}
					}
				} else {
					if (GateKeeper.GetProductEdition() == ProductEdition.Manager && Math.Abs(dblStTax) > 0.0M && Math.Abs(dblTtl_2) > 0.0M) {

						for (int i = 0; i < jobCostDefaultList.Count; i++) {
							// This is the same proportional share as the grid branch. The leftover
							// goes to the row with IDNum 1, the first row added, because rowIndex
							// is incremented before each row is created.
							freightCost = MBNumber.Rnd_Num((dblStTax * jobCostDefaultList[i].CostAmount / dblTtl_2), 2);
							jobCostDefaultList[i].CostAmount += freightCost;
							dblDistributedAmt = dblDistributedAmt + jobCostDefaultList[i].CostAmount;
						}

						dblTtl = dblTtl_2 + dblStTax;
						if (dblTtl != dblDistributedAmt) {
							JobCostDefault defaultList = jobCostDefaultList.Find(a => a.IDNum == 1);
							if (defaultList != null)
								defaultList.CostAmount += dblTtl - dblDistributedAmt; // Possible Rounding Error -- Add to 1st Record
						}
					}
					List<JobCostDefault> jobCostDefaultOrderbyList =
						jobCostDefaultList.OrderBy(a => a.IDNum).ToList();
					foreach (JobCostDefault POCostDistributionRow in jobCostDefaultOrderbyList) {
						strCacheReturn = strCacheReturn + POCostDistributionRow.WorkOrder + "\t" +
													POCostDistributionRow.Job + "\t" + POCostDistributionRow.Description + "\t" +
													POCostDistributionRow.Phase + "\t" + POCostDistributionRow.CostCode + "\t" +
													POCostDistributionRow.CostType + "\t" + POCostDistributionRow.CostAmount.ToString("###,###,##0.00") + "\r";
					}
				}
			}

			// The return value is only filled when getPODefaultGridString is true.
			return strCacheReturn;
		}


		/// <summary>
		/// Main Update All Job Costing  .
		/// </summary>
		/// <param name="transaction">The database transaction.</param>
		/// <param name="Opt">The sign applied to the posted amounts.</param>
		/// <param name="Rec">The ledger record number.</param>
		/// <param name="Vnd">The vendor number.</param>
		/// <param name="TrnTxt">The transaction text fields.</param>
		/// <param name="GridX">The grid holding the cost distribution.</param>
		/// <param name="PrdSet">The accounting period.</param>
		/// <param name="postingYear">Posting Year.</param>
		public static void Lgr_Job_Cst(Transaction transaction, int Opt, decimal Rec, decimal Vnd,
						string[] TrnTxt, MBGrid GridX, int PrdSet, int postingYear) {
			if (GridX == null) {
				throw new ArgumentNullException("Argument GridX passed to LedgerProcessor.Lgr_Job_Cst() is null");
			}

			for (int nXt = 1; nXt <= GridX.Rows - 1; nXt++) {

				// Rows with a zero amount in column 8 are skipped, so only rows with an amount
				// become job cost records.
				if (Math.Abs(Str_Num_Val(GridX.get_TextMatrix(nXt, 8))) > 0.0M) {
					// Opt sets the sign, so the same routine can post or reverse. Cost and billing
					// amounts get the same signed value.
					decimal dblAmount = Str_Num_Val(GridX.get_TextMatrix(nXt, 8)) * Opt;

					var arguments = new List<RecordDataInfo>();
					arguments.Add(new RecordDataInfo("wrkord", GridX.get_TextMatrix(nXt, 2)));
					arguments.Add(new RecordDataInfo("jobnum", GridX.get_TextMatrix(nXt, 3)));
					arguments.Add(new RecordDataInfo("trnnum", TrnTxt[2]));
					arguments.Add(new RecordDataInfo("dscrpt", GridX.get_TextMatrix(nXt, 4)));
					arguments.Add(new RecordDataInfo("trndte", TrnTxt[3]));
					arguments.Add(new RecordDataInfo("entdte", CurDte()));
					arguments.Add(new RecordDataInfo("actprd", PrdSet.ToString()));
					arguments.Add(new RecordDataInfo("srcnum", TrnTxt[7]));
					arguments.Add(new RecordDataInfo("status", "1"));
					arguments.Add(new RecordDataInfo("bllsts", "1"));
					arguments.Add(new RecordDataInfo("phsnum", GridX.get_TextMatrix(nXt, 5)));
					arguments.Add(new RecordDataInfo("cstcde", GridX.get_TextMatrix(nXt, 6)));
					arguments.Add(new RecordDataInfo("csttyp", GridX.get_TextMatrix(nXt, 7)));
					arguments.Add(new RecordDataInfo("vndnum", Vnd.ToString()));
					arguments.Add(new RecordDataInfo("cstamt", dblAmount.ToString()));
					arguments.Add(new RecordDataInfo("blgamt", dblAmount.ToString()));
					arguments.Add(new RecordDataInfo("lgrrec", Rec.ToString()));
					arguments.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
					arguments.Add(new RecordDataInfo("ntetxt", GridX.get_TextMatrix(nXt, 9)));
					arguments.Add(new RecordDataInfo("postyr", postingYear.ToString()));

					string recordNumber = string.Empty;
					AddNewParentRecord(transaction, "jobcst", arguments, out recordNumber);
				}
			}
		}


		#region - Old version

		/// <summary>
		/// Calculate Sales Tax and store it in the GlobalConstants.TaxDtl and return the total value.
		/// </summary>
		/// <param name="connection">The database connection.</param>
		/// <param name="Taxable">The taxable amount.</param>
		/// <param name="Job">The job number defaulted.</param>
		/// <param name="TxDst">The tax district number.</param>
		/// <param name="CallForm">The call form.</param>
		/// <param name="SrvCntr"> Service Center, if used.</param>
		/// <param name="SrvLc">The service location is used.</param>
		/// <param name="Clnt">The client number.</param>
		/// <param name="PrdSet">The period set.</param>
		/// <param name="postingYear">Posting Year.</param>
		/// <returns>The posted Sales Tax Amount.</returns>
		[Obsolete("This method is deprecated, use Lgr_Clc_Stx(Transaction transaction, decimal Taxable" +
			", decimal Job, decimal TxDst, string CallForm, int SrvCntr" +
			", decimal SrvLc, decimal Clnt, int PrdSet, int postingYear) instead.", false)]
		public static decimal Lgr_Clc_Stx(Connection connection, decimal Taxable, decimal Job,
																				decimal TxDst, string CallForm, int SrvCntr, decimal SrvLc,
																				decimal Clnt, int PrdSet, int postingYear) {
			decimal retVal = 0M;
			// This wraps the transactional overload in its own transaction and commits it, so the
			// calculation runs as a single unit.
			using (Transaction transaction = connection.BeginTransaction()) {
				retVal = Lgr_Clc_Stx(transaction, Taxable, Job, TxDst, CallForm, SrvCntr, SrvLc, Clnt, PrdSet, postingYear);
				transaction.Commit();
			}
			return retVal;
		}

		#endregion - Old version

		/// <summary>
		/// Calculate Sales Tax and store it in the GlobalConstants.TaxDtl and return the total value.
		/// </summary>
		/// <param name="transaction">The database transaction.</param>
		/// <param name="Taxable">The taxable amount.</param>
		/// <param name="Job">The job number defaulted.</param>
		/// <param name="TxDst">The tax district number.</param>
		/// <param name="CallForm">The call form.</param>
		/// <param name="SrvCntr"> Service Center, if used.</param>
		/// <param name="SrvLc">The service location is used.</param>
		/// <param name="Clnt">The client number.</param>
		/// <param name="PrdSet">The period set.</param>
		/// <param name="postingYear">Posting Year.</param>
		public static decimal Lgr_Clc_Stx(Transaction transaction, decimal Taxable, decimal Job,
																		decimal TxDst, string CallForm, int SrvCntr, decimal SrvLc,
																		decimal Clnt, int PrdSet, int postingYear)
		{
			decimal retVal = 0M;

			string strField = string.Empty, strRows = string.Empty, strCache = string.Empty,
						 strMatrix = string.Empty, SubJct = string.Empty;
			string[] strFieldData;
			decimal TaxRate = 0M;
			decimal Limit = 0M;
			int LmType = 0;
			decimal TtlJobAmt = 0M,
							TtlLocAmt = 0M,
							TtlClnAmt = 0M,
							NetTax = 0M,
							ChrTax = 0M;

			string scanCachedDistricts = string.Empty;
			bool districtFound = false;
			bool EntityFound = false;


			decimal TtlTax = 0m;

			// TaxDtl is global and is appended to once per entity, so it has to be cleared before
			// any early return. Otherwise a zero taxable amount would leave the previous call's
			// detail in place.
			GlobalConstants.TaxDtl = string.Empty; // This must be reset everytimes this sub is called.


			// A zero taxable amount returns 0 and leaves TaxDtl empty, with no database reads.
			if (Taxable != 0.0M) {

				//** Lets see if this TxDst's Entities are cached. If so, don't read from database
				if (BufferOn && (DistCnt > 0)) {
					for (int district = 0; district <= DistCnt - 1; district++) {
						if (CachedDistricts[0, district] == TxDst.ToString()) {
							// We have found the specified Tax District Recnum in the District cache,
							//    so we don't have to read its Entities from the DB
							scanCachedDistricts = CachedDistricts[1, district];
							districtFound = true;
							break;
						}
					}
				}

				//** Only goto the database if we haven't already found it in our data buffers
				if (!(districtFound)) {
					scanCachedDistricts = GetField(transaction, "taxdst", "entty1,entty2,entty3,entty4,entty5", TxDst.ToString(), "recnum");
				}

				// Each pass takes the next tab-separated entity number from the district's up to
				// five entities. Job, location and client totals are reset for each entity because
				// the limit applies to one entity at a time.
				while (scanCachedDistricts.Length > 0) {
					TtlJobAmt = 0M;
					TtlLocAmt = 0M;
					TtlClnAmt = 0M;
					SubJct = Str_Nxt_Str(1, ref scanCachedDistricts, "\t");

					//** Lets see if this TxDst's Entities are cached. If so, don't read from database
					if (BufferOn && (EntCnt > 0)) {
						for (int entityInCache = 0; entityInCache <= EntCnt - 1; entityInCache++) {
							// The entity cache key is the district number followed by the entity
							// number. The same entity can therefore hold different cached values
							// under different districts.
							if (CachedEntities[0, entityInCache] == TxDst.ToString() + SubJct) {
								// We have found the specified Tax Entity in the Entity cache,
								//    so we don't have to read it from the DB
								strCache = CachedEntities[1, entityInCache];
								strField = Str_Nxt_Str(1, ref strCache, "\t");
								TaxRate = Str_Num_Val(Str_Nxt_Str(1, ref strCache, "\t"));
								Limit = Str_Num_Val(Str_Nxt_Str(1, ref strCache, "\t"));
								LmType = (int)Str_Num_Val(Str_Nxt_Str(1, ref strCache, "\t"));
								EntityFound = true;
								break;
							}
						}
					}

					if (!(EntityFound)) {
						strField = GetField(transaction, "taxent", "entnme", SubJct, "recnum");
					}

					// Any Substance in this tax entity
					if (SubJct != string.Empty) {
						if (!(EntityFound)) {
							strMatrix = GetField(transaction, "taxent", "taxrt1,limit1,lmtyp1", SubJct, "recnum");

							TaxRate = Str_Num_Val(Str_Nxt_Str(1, ref strMatrix, "\t"));
							Limit = Str_Num_Val(Str_Nxt_Str(1, ref strMatrix, "\t"));
							LmType = (int)Str_Num_Val(Str_Nxt_Str(1, ref strMatrix, "\t"));
						}

						// Subject to tax ?
						switch (LmType) {
							case (0): // None
								NetTax = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
								ChrTax = Taxable;
								TtlTax = TtlTax + NetTax;
								break;

							case (1): // With Job
								CalcSubjectSalesTax(TtlJobAmt, TtlLocAmt, TtlClnAmt, TaxRate, Limit, Taxable, ref NetTax, ref ChrTax, ref TtlTax);
								break;

							case (2): // Per Job
								// The per-job limit applies only for form "3-2". Every other form
								// taxes the full amount with no limit.
								if (CallForm == "3-2") {
									strRows = "Select taxabl From acrinv where jobnum = " + Job.ToString() + " and taxdst = " + TxDst.ToString() + " and status <> 5";
									strFieldData = new string[1 + 1];
									RowData rdTaxbl = MiddleMan.ReadData(transaction, strRows);
									List<string> taxblRecords = rdTaxbl.GetFieldData();
									foreach (string taxRecord in taxblRecords) {
										strFieldData = taxRecord.ConvertToStringArray();
										TtlJobAmt = TtlJobAmt + Str_Num_Val(strFieldData[1]);
									}

									CalcSubjectSalesTax(TtlJobAmt, TtlLocAmt, TtlClnAmt, TaxRate, Limit, Taxable, ref NetTax, ref ChrTax, ref TtlTax);
								} else {
									NetTax = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
									ChrTax = Taxable;
									TtlTax = TtlTax + NetTax;
								}

								break;

							case (3): // With Order
								// The per-order cap applies only for "11-2" when SrvCntr is -1. In
								// that case the charge is limited to Limit and earlier orders are
								// not counted.
								if (CallForm == "11-2" && SrvCntr == -1) {
									if (Limit < Taxable) {
										NetTax = MBNumber.Rnd_Num((Limit * TaxRate / 100), 2);
										ChrTax = Limit;
										TtlTax = TtlTax + NetTax;
									} else {
										NetTax = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
										ChrTax = Taxable;
										TtlTax = TtlTax + NetTax;
									}
								} else {
									NetTax = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
									ChrTax = Taxable;
									TtlTax = TtlTax + NetTax;
								}
								break;

							case (4): // Per Order
								// The per-order limit counts earlier service invoices for the same
								// client, district and location, but only for "11-2".
								if (CallForm == "11-2") {
									strRows = "Select taxabl From srvinv where clnnum = " + Clnt.ToString() + " and taxdst = " + TxDst.ToString()
													+ " and locnum = " + SrvLc.ToString() + " and status < 5";
									strFieldData = new string[1 + 1];
									RowData rdSrvTaxbl = MiddleMan.ReadData(transaction, strRows);
									List<string> srvTaxblRecords = rdSrvTaxbl.GetFieldData();
									foreach (string taxRecord in srvTaxblRecords) {
										strFieldData = taxRecord.ConvertToStringArray();
										TtlLocAmt = TtlLocAmt + Str_Num_Val(strFieldData[1]);
									}

									CalcSubjectSalesTax(TtlJobAmt, TtlLocAmt, TtlClnAmt, TaxRate, Limit, Taxable, ref NetTax, ref ChrTax, ref TtlTax);
								} else {
									NetTax = MBNumber.Rnd_Num(Taxable * TaxRate / 100, 2);
									ChrTax = Taxable;
									TtlTax = TtlTax + NetTax;
								}


								break;

							case (5): // Per Period
								// Without a client, the client is taken from the job's actrec
								// record. The period total then covers every job of that client
								// plus service invoices in the same period and year.
								if (Clnt == 0.0M)
									Clnt = Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "clnnum", Job.ToString(), "recnum"));

								string strAcrFlds = "actrec.recnum";

								strRows = "Select " + strAcrFlds + " From actrec where clnnum = " + Clnt.ToString(); // Get the job numbers for this client

								strFieldData = new string[1 + 1];
								RowData rdActrec = MiddleMan.ReadData(transaction, strRows);
								List<string> actrecRecords = rdActrec.GetFieldData();
								foreach (string actrecord in actrecRecords) {
									strFieldData = actrecord.ConvertToStringArray();

									string strAcrFlds1 = "acrinv.taxabl";

									strRows = "Select " + strAcrFlds1 + " From acrinv where jobnum = " + Str_Num_Val(strFieldData[1]).ToString()
													+ " and status <> 5 and taxdst = " + TxDst.ToString() + " and actper = " + PrdSet.ToString() + " And postyr = " + postingYear.ToString();

									string[] strAccountData = new string[1 + 1];
									RowData rdAcrinv = MiddleMan.ReadData(transaction, strRows);
									List<string> acrinvRecords = rdAcrinv.GetFieldData();
									foreach (string taxRecord in acrinvRecords) {
										strAccountData = taxRecord.ConvertToStringArray();

										TtlClnAmt = TtlClnAmt + Str_Num_Val(strAccountData[1]);
									}
								}

								strRows = "Select taxabl From srvinv where clnnum = " + Clnt.ToString() + " and taxdst = " + TxDst.ToString()
												+ " and status < 5 and actper = " + PrdSet.ToString() + " And postyr = " + postingYear.ToString();

								strFieldData = new string[1 + 1];
								RowData rdTaxble = MiddleMan.ReadData(transaction, strRows);
								List<string> taxbleRecords = rdTaxble.GetFieldData();
								foreach (string taxRecord in taxbleRecords) {
									strFieldData = taxRecord.ConvertToStringArray();
									TtlClnAmt = TtlClnAmt + Str_Num_Val(strFieldData[1]);
								}

								CalcSubjectSalesTax(TtlJobAmt, TtlLocAmt, TtlClnAmt, TaxRate, Limit, Taxable, ref NetTax, ref ChrTax, ref TtlTax);
								break;
						}

						// Each entity adds one line to TaxDtl: entity and name, charged amount,
						// rate to four decimals, and tax, separated by tabs and ending in a
						// carriage return.
						GlobalConstants.TaxDtl = GlobalConstants.TaxDtl + SubJct + " - " + strField
																						 + "\t" + Str_Fmt_Cur(ChrTax).Trim() + "\t" + TaxRate.ToString("##0.0000")
																						 + "\t" + Str_Fmt_Cur(NetTax).Trim() + "\r";
					}
					// One loop thru each Entity
				}
				// Finish the tax entity
				retVal = TtlTax;
			}

			return retVal;
		}

		/// <summary>
		/// This applies an entity limit to one taxable amount. It sets ETax to the rounded tax and
		/// ETaxable to the part that was charged, and adds ETax into TtlTax. Example: limit 1000,
		/// prior 800, taxable 500, rate 6 gives taxable 200 and tax 12.00.
		/// </summary>
		private static void CalcSubjectSalesTax(decimal TtlJob, decimal TtlLoc, decimal TtlCln, decimal txr1, decimal lmt1, decimal Taxable, ref decimal ETax, ref decimal ETaxable, ref decimal TtlTax) {
			decimal allowableLimit;
			decimal eTaxable;
			decimal TtlAmt;

			// Each caller fills in only one of the three totals and passes the others as zero, so
			// their sum is the prior taxable amount for that limit rule.
			TtlAmt = TtlJob + TtlLoc + TtlCln;    // get total all remaining value available to this period
			if (Taxable >= 0) {    // its positive
				// This is the room left under the entity's limit after earlier taxable amounts. It
				// is floored at zero, so a limit that has already been passed yields no taxable
				// amount and never a negative one.
				allowableLimit = lmt1 - TtlAmt;    // as taxable is positive, get available
				if (allowableLimit < 0) allowableLimit = 0;
				if (allowableLimit < Taxable) {    // its bigger than limit
					eTaxable = allowableLimit;
				} else {    // its within the limits
					eTaxable = Taxable;
				}
			} else {    // its negative
				if (lmt1 > TtlAmt) {    // make sure we have not crossed the limit yet
					// When earlier amounts are under the limit, a credit is capped at the full
					// limit. Example: limit 1000, credit -1500 gives -1000 taxable.
					if (Math.Abs(Taxable) > lmt1) { // too large a taxable
						eTaxable = lmt1 * -1;
					} else {    // its within the limits
						eTaxable = Taxable;
					}
				} else {                // we have crossed the limit
					// Reached when earlier amounts already pass the limit. If the earlier excess
					// over the limit is larger than the credit, the credit only reduces the
					// untaxed part, so no tax is reversed. Example: limit 1000, prior 1300, credit
					// -200 gives 0.
					if ((TtlAmt - lmt1) > Math.Abs(Taxable)) {        // previously have crossed limit, so  -> NO TAX
						eTaxable = 0;
					} else {    // some of the amount is below the limit
						// Only the part of the credit that falls back under the limit is taxable.
						// Example: limit 1000, prior 1300, credit -500 gives -(500 - 300) = -200.
						eTaxable = ((Math.Abs(Taxable) - (TtlAmt - lmt1))) * -1;
					}
				}
			}

			ETax = MBNumber.Rnd_Num(eTaxable * txr1 / 100M, 2);
			ETaxable = eTaxable;
			TtlTax = TtlTax + ETax;
		}
	}
}
