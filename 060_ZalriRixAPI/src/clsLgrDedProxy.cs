/*
 * Loads the ledger setup once, when constructed, and uses it for three ledger tasks: sales tax
 * over a tax district's entities, netting and listing debit and credit lines, and checking whether
 * an account and subaccount may be posted. The setup fills the LgrDed account table, the
 * fiscal-year text and two period values, which the getters expose. Lgr_Vfy_Act_Ex compares
 * accounts against LgrDed entries, and Lgr_Clc_Stx_Ex leaves a per-entity breakdown in TaxDtl for
 * getTaxDtl to return.
 */
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System;

namespace ZalriRix.API
{
	internal class clsLgrDedProxy
	{
		private decimal[] LgrDed = new decimal[26];

		private string FscYrd = string.Empty;

		private int CmpPer;

		private int VfyPrd;

		private int currentFiscalYear = 0;

		private string TaxDtl = string.Empty;

		public clsLgrDedProxy()
		{
			this.Lgr_Ded();
		}

		public decimal getLgrDed(int index)
		{
			return this.LgrDed[index];
		}

		public int getCmpPer()
		{
			return this.CmpPer;
		}

		public int getFscYrd()
		{
			// int.Parse throws FormatException when FscYrd is empty or not a whole number, for
			// example after a failed setup.
			return int.Parse(this.FscYrd);
		}

		public int getVfyPrd()
		{
			return this.VfyPrd;
		}

		public int getCurrentFiscalYear()
		{
			return this.currentFiscalYear;
		}

		public string getTaxDtl()
		{
			return this.TaxDtl;
		}

		private bool Lgr_Ded()
		{
			// The setup values are written through ref, and the year is derived only when the
			// setup reports success with a non-empty fiscal-year text; otherwise currentFiscalYear
			// stays 0.
			bool result = LedgerSetup.GetLedgerSetUp(ref this.LgrDed, ref this.FscYrd, ref this.CmpPer, ref this.VfyPrd);
			if (result && this.FscYrd.Length > 0)
			{
				this.currentFiscalYear = MBDate.GetYearValue(this.FscYrd);
			}
			return result;
		}

		/// <summary>
		/// Returns the rounded tax of every non-blank entity of tax district TxDst, summed. How
		/// much of Taxable each entity taxes depends on its limit type and on CallForm. A Taxable
		/// of 0 returns 0 and leaves TaxDtl empty.
		/// </summary>
		public decimal Lgr_Clc_Stx_Ex(decimal Taxable, decimal Job, decimal TxDst, string CallForm, int SrvCntr, decimal SrvLc, decimal Clnt, int PrdSet, int postingYear)
		{
			decimal result = 0m;
			string entities = string.Empty;
			decimal jobTotal = 0m;
			decimal clientTotal = 0m;
			decimal locationTotal = 0m;
			decimal totalTax = 0m;
			string entity = string.Empty;
			string entityName = string.Empty;
			string entityFields = string.Empty;
			decimal taxRate = 0m;
			decimal taxLimit = 0m;
			int limitType = 0;
			decimal entityTax = 0m;
			decimal entityTaxable = 0m;
			string[] row = new string[2];
			string[] colname = new string[11];
			int[] colTypes = null;
			string[] invoiceRow = new string[2];
			int status = 0;
			int invoiceStatus = 0;
			string query = string.Empty;
			int queryHandle = 0;
			int colCount = 0;
			string invoiceField = string.Empty;
			string Fld = string.Empty;
			int filePosition = 0;
			int fileRowCount = 0;
			bool entitiesLoaded = false;
			bool entityLoaded = false;
			string qryName = string.Empty;
			string fieldList = string.Empty;
			this.TaxDtl = "";
			if (Taxable != 0m)
			{
				if (!entitiesLoaded)
				{
					// The five entity numbers come back as one tab-separated string, which the
					// loop takes apart one value at a time.
					entities = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "taxdst", "entty1,entty2,entty3,entty4,entty5", TxDst.ToString(), "recnum");
				}
				while (entities.Length > 0)
				{
					// The job, client and location totals restart for each entity.
					jobTotal = 0m;
					clientTotal = 0m;
					locationTotal = 0m;
					entity = MBString.Str_Nxt_Str(1, ref entities, "\t");
					if (!entityLoaded)
					{
						entityName = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "taxent", "entnme", entity, "recnum");
					}
					if (entity != "")
					{
						if (!entityLoaded)
						{
							entityFields = mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "taxent", "taxrt1,limit1,lmtyp1", entity, "recnum");
							taxRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref entityFields, "\t"));
							taxLimit = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref entityFields, "\t"));
							limitType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref entityFields, "\t"));
						}
						switch (limitType)
						{
						// Type 0 taxes all of Taxable: 1000 at rate 6.25 gives 62.50.
						case 0:
							entityTax = MBNumber.Rnd_Num(Taxable * taxRate / 100m, 2);
							entityTaxable = Taxable;
							totalTax += entityTax;
							break;
						case 1:
							this.CalcSubjectSalesTax(jobTotal, locationTotal, clientTotal, taxLimit, Taxable, ref entityTax, taxRate, ref entityTaxable, ref totalTax);
							break;
						case 2:
							// Only call form 3-2 counts earlier invoices: the taxable amounts of
							// the job's acrinv rows in this district, except status 5, use up the
							// limit first. Other call forms are taxed in full.
							if (CallForm == "3-2")
							{
								query = "Select taxabl From acrinv where jobnum = " + Job.ToString() + " and taxdst = " + TxDst.ToString() + " and status <> 5";
								row = new string[2];
								colname = new string[3];
								colTypes = new int[3];
								status = mbAPIdbs.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, query, row, ref fieldList, ref queryHandle, ref colTypes, ref colname, ref colCount);
								// Result rows are 1-based, so row[1] holds the single selected
								// column; the query is closed before the limit is applied.
								while (status != 0)
								{
									jobTotal += MBString.Str_Num_Val(row[1]);
									status = mbAPIdbs.Dbs_Nxt_Qry(0, row, fieldList, queryHandle, colTypes, colname);
								}
								status = mbAPIdbs.Dbs_Cls_Qry(ref queryHandle, colname);
								this.CalcSubjectSalesTax(jobTotal, locationTotal, clientTotal, taxLimit, Taxable, ref entityTax, taxRate, ref entityTaxable, ref totalTax);
							}
							else
							{
								entityTax = MBNumber.Rnd_Num(Taxable * taxRate / 100m, 2);
								entityTaxable = Taxable;
								totalTax += entityTax;
							}
							break;
						case 3:
							// For call form 11-2 with SrvCntr -1, the limit caps this amount
							// alone, without earlier totals: a limit of 500 on Taxable 800 taxes
							// 500.
							if (CallForm == "11-2" && SrvCntr == -1)
							{
								if (taxLimit < Taxable)
								{
									entityTax = MBNumber.Rnd_Num(taxLimit * taxRate / 100m, 2);
									entityTaxable = taxLimit;
									totalTax += entityTax;
								}
								else
								{
									entityTax = MBNumber.Rnd_Num(Taxable * taxRate / 100m, 2);
									entityTaxable = Taxable;
									totalTax += entityTax;
								}
							}
							else
							{
								entityTax = MBNumber.Rnd_Num(Taxable * taxRate / 100m, 2);
								entityTaxable = Taxable;
								totalTax += entityTax;
							}
							break;
						case 4:
							// For call form 11-2, the limit is first reduced by the client's
							// srvinv taxable amounts at location SrvLc in this district with
							// status below 5.
							if (CallForm == "11-2")
							{
								query = "Select taxabl From srvinv where clnnum = " + Clnt.ToString() + " and taxdst = " + TxDst.ToString() + " and locnum = " + SrvLc.ToString() + " and status < 5";
								row = new string[2];
								colname = new string[3];
								colTypes = new int[3];
								status = mbAPIdbs.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, query, row, ref fieldList, ref queryHandle, ref colTypes, ref colname, ref colCount);
								while (status != 0)
								{
									locationTotal += MBString.Str_Num_Val(row[1]);
									status = mbAPIdbs.Dbs_Nxt_Qry(0, row, fieldList, queryHandle, colTypes, colname);
								}
								status = mbAPIdbs.Dbs_Cls_Qry(ref queryHandle, colname);
								this.CalcSubjectSalesTax(jobTotal, locationTotal, clientTotal, taxLimit, Taxable, ref entityTax, taxRate, ref entityTaxable, ref totalTax);
							}
							else
							{
								entityTax = MBNumber.Rnd_Num(Taxable * taxRate / 100m, 2);
								entityTaxable = Taxable;
								totalTax += entityTax;
							}
							break;
						case 5:
							if (Clnt == 0m)
							{
								Clnt = MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "actrec", "clnnum", Job.ToString(), "recnum"));
							}
							fieldList = "actrec.recnum";
							query = "Select " + fieldList + " From actrec where clnnum = " + Clnt.ToString();
							row = new string[2];
							// Lists every job of the client. For each job, the acrinv taxable
							// amounts in this district, period PrdSet and year postingYear, except
							// status 5, are added to the client total.
							fileRowCount = mod_DbsQryFil.Dbs_Qry_Fil(mbAPIGlobal.DtaPth, qryName, query, ref fieldList, ref Fld);
							if (fileRowCount > 0)
							{
								status = mod_DbsQryFil.Dbs_Fst_Fil(Fld, out filePosition, row);
								while (status != 0)
								{
									invoiceField = "acrinv.taxabl";
									string[] queryParts = new string[10];
									queryParts[0] = "Select ";
									queryParts[1] = invoiceField;
									queryParts[2] = " From acrinv where jobnum = ";
									decimal jobNumber = MBString.Str_Num_Val(row[1]);
									queryParts[3] = jobNumber.ToString();
									queryParts[4] = " and status <> 5 and taxdst = ";
									queryParts[5] = TxDst.ToString();
									queryParts[6] = " and actper = ";
									queryParts[7] = PrdSet.ToString();
									queryParts[8] = " And postyr = ";
									queryParts[9] = postingYear.ToString();
									query = string.Concat(queryParts);
									invoiceRow = new string[2];
									colname = new string[3];
									colTypes = new int[3];
									invoiceStatus = mbAPIdbs.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, query, invoiceRow, ref invoiceField, ref queryHandle, ref colTypes, ref colname, ref colCount);
									while (invoiceStatus != 0)
									{
										clientTotal += MBString.Str_Num_Val(invoiceRow[1]);
										invoiceStatus = mbAPIdbs.Dbs_Nxt_Qry(0, invoiceRow, invoiceField, queryHandle, colTypes, colname);
									}
									invoiceStatus = mbAPIdbs.Dbs_Cls_Qry(ref queryHandle, colname);
									status = mod_DbsQryFil.Dbs_Nxt_Fil(Fld, filePosition, ref row);
								}
							}
							// The client's service invoices in the same district, period and year
							// with status below 5 are also added before the limit is applied.
							query = "Select taxabl From srvinv where clnnum = " + Clnt.ToString() + " and taxdst = " + TxDst.ToString() + " and status < 5 and actper = " + PrdSet.ToString() + " And postyr = " + postingYear.ToString();
							row = new string[2];
							colname = new string[3];
							colTypes = new int[3];
							status = mbAPIdbs.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, query, row, ref fieldList, ref queryHandle, ref colTypes, ref colname, ref colCount);
							while (status != 0)
							{
								clientTotal += MBString.Str_Num_Val(row[1]);
								status = mbAPIdbs.Dbs_Nxt_Qry(0, row, fieldList, queryHandle, colTypes, colname);
							}
							status = mbAPIdbs.Dbs_Cls_Qry(ref queryHandle, colname);
							this.CalcSubjectSalesTax(jobTotal, locationTotal, clientTotal, taxLimit, Taxable, ref entityTax, taxRate, ref entityTaxable, ref totalTax);
							break;
						}
						// Appends one row per entity, separated by tabs and ended by a carriage
						// return: entity - name, the taxed amount, the rate in ##0.0000 form such
						// as 6.2500, and the tax.
						this.TaxDtl = string.Concat(new string[]
						{
							this.TaxDtl,
							entity,
							" - ",
							entityName,
							"\t",
							MBString.Str_Fmt_Cur(entityTaxable).Trim(),
							"\t",
							taxRate.ToString("##0.0000").Trim(),
							"\t",
							MBString.Str_Fmt_Cur(entityTax).Trim(),
							"\r"
						});
					}
				}
				result = totalTax;
			}
			return result;
		}

		/// <summary>
		/// Taxes what the limit leaves after earlier totals, never more than Taxable. With limit
		/// 5000, earlier totals 4200, Taxable 1500 and rate 7, 800 is left, so ETax is 56.00,
		/// ETaxable is 800 and TtlTax grows by 56.00. Earlier totals above the limit leave 0 taxed.
		/// </summary>
		private void CalcSubjectSalesTax(decimal TtlJob, decimal TtlLoc, decimal TtlCln, decimal lmt1, decimal Taxable, ref decimal ETax, decimal txr1, ref decimal ETaxable, ref decimal TtlTax)
		{
			decimal result = 0m;
			decimal value = TtlJob + TtlLoc + TtlCln;
			decimal d = lmt1 - value;
            if (d < 0m)
            {
                d = 0m;
            }
			if (d < Taxable)
			{
				result = d;
			}
			else
			{
				result = Taxable;
			}
			ETax = MBNumber.Rnd_Num(result * txr1 / 100m, 2);
			ETaxable = result;
			TtlTax += ETax;
		}

		/// <summary>
		/// Nets each line's debit against its credit in place, so the caller's arrays keep the
		/// netted values. It then appends all debit rows, followed by all credit rows, to LgrGrd,
		/// which is extended rather than cleared. Index 0 is skipped, every array needs entries up
		/// to LgrAct's upper bound, and false is returned on every path.
		/// </summary>
		public bool Lgr_Con_Act_Ex(string[] LinDsc, decimal[] LgrAct, decimal[] LgrSub, decimal[] LgrDbt, decimal[] LgrCrd, ref string LgrGrd)
		{
			for (int i = 1; i <= LgrAct.GetUpperBound(0); i++)
			{
				if (LgrDbt[i] == LgrCrd[i])
				{
					LgrDbt[i] = 0;
					LgrCrd[i] = 0;
				}
				// Leaves at most one side non-zero: debit 100 with credit 30 becomes debit 70, and
				// debit 30 with credit 100 goes to the next block and becomes credit 70.
				if (LgrDbt[i] >= LgrCrd[i])
				{
					LgrDbt[i] -= LgrCrd[i];
					LgrCrd[i] = 0m;
					if (LgrDbt[i] < 0m)
					{
						LgrCrd[i] = Math.Abs(LgrDbt[i]);
						LgrDbt[i] = 0m;
					}
				}
				// A negative debit moves to the credit side here: debit -50 with credit 0 becomes
				// credit 50. A negative credit likewise becomes a debit in the block above.
				if (LgrCrd[i] >= LgrDbt[i])
				{
					LgrCrd[i] -= LgrDbt[i];
					LgrDbt[i] = 0m;
					if (LgrCrd[i] < 0m)
					{
						LgrDbt[i] = Math.Abs(LgrCrd[i]);
						LgrCrd[i] = 0m;
					}
				}
			}
			for (int i = 1; i <= LgrAct.GetUpperBound(0); i++)
			{
				if (LgrDbt[i] > 0m)
				{
					// Debit rows put the amount in the fourth column; credit rows below leave that
					// column empty and use the fifth.
					LgrGrd = string.Concat(new string[]
					{
						LgrGrd,
						LinDsc[i],
						"\t",
						LgrAct[i].ToString(),
						"\t",
						LgrSub[i].ToString(),
						"\t",
						LgrDbt[i].ToString(),
						"\t\t\r"
					});
				}
			}
			for (int i = 1; i <= LgrAct.GetUpperBound(0); i++)
			{
				if (LgrCrd[i] > 0m)
				{
					LgrGrd = string.Concat(new string[]
					{
						LgrGrd,
						LinDsc[i],
						"\t",
						LgrAct[i].ToString(),
						"\t",
						LgrSub[i].ToString(),
						"\t\t",
						LgrCrd[i].ToString(),
						"\t\r"
					});
				}
			}
			return false;
		}

		/// <summary>
		/// Returns 0 when account Act with subaccount Sba may be used and -1 otherwise; a non-zero
		/// PstArc is always refused.
		/// </summary>
		public int Lgr_Vfy_Act_Ex(int PstArc, int Opr, decimal Act, decimal Sba, int Lnm)
		{
			int result = 0;
			string indexName = "";
			string Ky = "";
			if (PstArc != 0)
			{
				return -1;
			}
			// The existence test passes only when Dbs_Rcd_Ext returns -1, because ~(-1) is 0. A
			// return of 0 gives ~0 = -1, and the account is refused.
			if (~mbAPIdbs.Dbs_Rcd_Ext(mbAPIGlobal.GetDBPath(), "LgrAct", Act.ToString(), indexName) != 0)
			{
				return -1;
			}
			int subAccountType = (int)MBString.Str_Num_Val(mbAPIdbs.Dbs_Get_Fld(mbAPIGlobal.GetDBPath(), "LgrAct", "SubAct", Act.ToString(), indexName));
			// A positive SubAct type needs a non-zero subaccount. Type 1 also needs the Act/Sba
			// pair in lgrsub, found by a key of both numbers, each padded to 10 characters.
			if (subAccountType > 0)
			{
				if (Sba == 0m)
				{
					return -1;
				}
				if (subAccountType == 1)
				{
					Ky = MBString.Str_Pad_Str(Act.ToString(), " ", 10) + MBString.Str_Pad_Str(Sba.ToString(), " ", 10);
					if (~mbAPIdbs.Dbs_Rcd_Ext(mbAPIGlobal.GetDBPath(), "lgrsub", Ky, "actidx") != 0)
					{
						return -1;
					}
				}
			}
			else
			{
				// Accounts without subaccounts refuse a positive Sba, except LgrDed entries 4, 5
				// and 7, which must instead have a non-zero Sba.
				if (Sba > 0m && Act != this.LgrDed[4] && Act != this.LgrDed[5] && Act != this.LgrDed[7])
				{
					return -1;
				}
				if (Sba == 0m)
				{
					if (Act == this.LgrDed[4] || Act == this.LgrDed[5] || Act == this.LgrDed[7])
					{
						return -1;
					}
				}
			}
			// LgrDed entries 1, 2 and 6 are never accepted. Entry 3 is refused for operations 1 to
			// 6 and allowed for any other Opr.
			if (Act == this.LgrDed[1] || Act == this.LgrDed[2] || Act == this.LgrDed[6])
			{
				return -1;
			}
			if (Act == this.LgrDed[3])
			{
				switch (Opr)
				{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
					return -1;
				}
			}
			return result;
		}

        /// <summary>
        /// Builds an mbAPIGlobal before the first instance is created, so its construction comes
        /// before the setup load in the constructor.
        /// </summary>
        static clsLgrDedProxy()
		{
			new mbAPIGlobal();
		}
	}
}
