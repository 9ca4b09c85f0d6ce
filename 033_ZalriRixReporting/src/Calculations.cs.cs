/*
 * Computes pay rates, benefit add-ons and tax totals for one employee's payroll report from
 * database rows. PopulatePayrollAdds takes the rates from the pay group when its override flag is
 * "Y". Otherwise it hands off to PopulatePayrollAddNoPayGroup, which reads the employee's own
 * rates and empqtd rows. Both paths scale each qualifying benefit rate by multipliers chosen by
 * the deduction's calculation method, add the results to running totals, and append a PayrollAdds
 * entry. PopulateOtherTax sums tmcddd amounts into tax buckets by matching each calculation code
 * against a caller-supplied ClcAry array. Results come back through ref parameters, and the list
 * and dictionary are appended to rather than created here.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		/// <summary>
		/// Resets the three rates and three benefit totals, then fills them from either the pay
		/// group or the employee record. The benefit totals are built with +=, so the reset at the
		/// start keeps totals from an earlier call from carrying over. Entries are added to
		/// payrollAddObjects without clearing it.
		/// </summary>
		private static void PopulatePayrollAdds(NorveTor.SQL.Connection connection, decimal PayGrp, decimal EmpNum, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal PBen, ref decimal OBen, ref decimal SBen, decimal regularHours, decimal overtimeHours, decimal premiumHours, ref List<PayrollAdds> payrollAddObjects)
		{
			// variables from benefit table
			string[] BenRow = new string[3];
			try
			{
				string RteRow = string.Empty;
				string BenSel = string.Empty;
				string Str = string.Empty;
				decimal dedNum;
				dedNum = 0m;
				string DedRow = string.Empty;
				int ClcTyp = 0;
				int ClcMth = 0;
				string billableRate = string.Empty;

				PRte = 0;
				ORte = 0;
				SRte = 0;

				// also initialize benefits because paygrp 0 does not set them
				PBen = 0;
				OBen = 0;
				SBen = 0;

				// A pay group of zero or below skips the pay group tables entirely and uses the
				// employee-level path below.
				if (PayGrp > 0)
				{
					// Only an ovrrde value of exactly "Y" uses the pay group's rates and benefits;
					// any other value, including an empty field, takes the employee-level path.
					if (MiddleMan.GetField(connection, "paygrp", "ovrrde", PayGrp.ToString(), "recnum") == "Y")
					{
						//get rates
						RteRow = MiddleMan.GetField(connection, "paygrp", "payrt3,payrt2,payrt1", PayGrp.ToString(), "recnum");
						// The three calls share the same ref row and run in column order, so
						// payrt3 becomes PRte, payrt2 becomes ORte and payrt1 becomes SRte.
						PRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteRow, "\t"));
						ORte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteRow, "\t"));
						SRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteRow, "\t"));
						//get the benefits rows from the database
						BenSel = "benfit.dednum,benfit.dedrte";
						Str = "Select " + BenSel + " from benfit Where paygrp = " + PayGrp;
						RowData dataSet = connection.ReadData(Str);
						//populate the benefit deductions to a list array
						List<string> fieldData = dataSet.GetFieldData();
						foreach (string element in fieldData)
						{
							// Indexes 1 and 2 hold the first and second selected columns, here
							// dednum and dedrte.
							BenRow = MBString.ConvertToStringArray(element);
							dedNum = MBString.Str_Num_Val(BenRow[1]);
							// The deduction's calculation type and method decide whether the rate
							// counts at all and which multipliers apply.
							DedRow = MiddleMan.GetField(connection, "payded", "clctyp,clcmth", dedNum.ToString(), "recnum");
							ClcTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DedRow, "\t"));
							ClcMth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DedRow, "\t"));
							// Rows with any other calculation type add nothing to the totals and
							// produce no PayrollAdds entry.
							if (ClcTyp == 2 || ClcTyp == 4)
							{
								// The third, fifth and seventh constructor arguments carry the
								// same amounts added to SBen, OBen and PBen. A method not listed
								// here adds nothing and produces no entry.
								switch (ClcMth)
								{
									case 8:
										SBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										OBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										PBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, MBString.Str_Num_Val(BenRow[2]), regularHours, MBString.Str_Num_Val(BenRow[2]), overtimeHours, MBString.Str_Num_Val(BenRow[2]), premiumHours));
										break;

									// Method 9 applies the rate to SBen only, and the entry
									// carries zero for the other two amounts.
									case 9:
										SBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, MBString.Str_Num_Val(BenRow[2]), regularHours, 0, overtimeHours, 0, premiumHours));
										break;

									// Method 12 leaves SBen untouched and applies the rate
									// unchanged to OBen and PBen.
									case 12:
										OBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										PBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, 0, regularHours, MBString.Str_Num_Val(BenRow[2]), overtimeHours, MBString.Str_Num_Val(BenRow[2]), premiumHours));
										break;

									// For a rate of 2.00, method 13 adds nothing to SBen, 3.00 to
									// OBen and 4.00 to PBen.
									case 13:
										OBen += MBString.Str_Num_Val(BenRow[2]) * 1.5M;
										PBen += MBString.Str_Num_Val(BenRow[2]) * 2;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, 0, regularHours, MBString.Str_Num_Val(BenRow[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(BenRow[2]) * 2, premiumHours));
										break;

									case 14:
										SBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										OBen += MBString.Str_Num_Val(BenRow[2]) * 1.5M;
										PBen += MBString.Str_Num_Val(BenRow[2]) * 1.5M;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, MBString.Str_Num_Val(BenRow[2]), regularHours, MBString.Str_Num_Val(BenRow[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(BenRow[2]) * 1.5M, premiumHours));
										break;

									// For a rate of 2.00, method 15 adds 2.00 to SBen, 3.00 to
									// OBen and 4.00 to PBen, and the entry carries the same three
									// amounts.
									case 15:
										SBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										OBen += MBString.Str_Num_Val(BenRow[2]) * 1.5M;
										PBen += MBString.Str_Num_Val(BenRow[2]) * 2;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, MBString.Str_Num_Val(BenRow[2]), regularHours, MBString.Str_Num_Val(BenRow[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(BenRow[2]) * 2, premiumHours));
										break;

									case 16:
										SBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										OBen += MBString.Str_Num_Val(BenRow[2]) * 2;
										PBen += MBString.Str_Num_Val(BenRow[2]) * 2;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, MBString.Str_Num_Val(BenRow[2]), regularHours, MBString.Str_Num_Val(BenRow[2]) * 2, overtimeHours, MBString.Str_Num_Val(BenRow[2]) * 2, premiumHours));
										break;

									case 19:
										SBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										OBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										PBen += MBString.Str_Num_Val(BenRow[2]) * 1;
										payrollAddObjects.Add(new PayrollAdds((int)dedNum, PayGrp, MBString.Str_Num_Val(BenRow[2]), regularHours, MBString.Str_Num_Val(BenRow[2]), overtimeHours, MBString.Str_Num_Val(BenRow[2]), premiumHours));
										break;
								}
							}
						}
					}
					else
					{
						// no pay group override, do the same as if paygrp is 0
						PopulatePayrollAddNoPayGroup(connection, EmpNum, ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, regularHours, overtimeHours, premiumHours, ref payrollAddObjects);
					}
				}
				else
				{
					// no pay group
					PopulatePayrollAddNoPayGroup(connection, EmpNum, ref PRte, ref ORte, ref SRte, ref SBen, ref OBen, ref PBen, regularHours, overtimeHours, premiumHours, ref payrollAddObjects);
				}
			}
			catch (CustomErrorException ex)
			{
				// These two exception types are logged and rethrown without wrapping. They must be
				// caught before the general handler, or they would be wrapped a second time.
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
				// Any other failure is logged and rethrown as a CustomErrorException whose message
				// is prefixed so callers can tell which calculation failed.
				throw new CustomErrorException("Error in Ben_Rte. " + ex.Message);
			}
		}

		/// <summary>
		/// Employee-level version of the benefit pass, using the same methods and multipliers but
		/// with zero as the pay group in every entry. It does not reset the benefit totals itself
		/// and relies on the caller having zeroed them. Its ref parameters are ordered SBen, OBen,
		/// PBen, so callers must pass them in that order. It has no catch block, so errors reach
		/// the caller's handler.
		/// </summary>
		private static void PopulatePayrollAddNoPayGroup(NorveTor.SQL.Connection connection, decimal EmpNum, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal SBen, ref decimal OBen, ref decimal PBen, decimal regularHours, decimal overtimeHours, decimal premiumHours, ref List<PayrollAdds> payrollAddObjects)
		{
			decimal dedNum;
			dedNum = 0m;
			string RteRow = string.Empty;
			string DedRow = string.Empty;
			int ClcTyp = 0;
			int ClcMth = 0;

			// The rates come from the employ table keyed by the employee number, in the same
			// column-to-output order as the pay group path.
			RteRow = MiddleMan.GetField(connection, "employ", "payrt3,payrt2,payrt1", EmpNum.ToString(), "recnum");
			PRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteRow, "\t"));
			ORte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteRow, "\t"));
			SRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RteRow, "\t"));
			string EmpQtdSel = "clcnum,dedrte";
			// Rows are matched on recnum equal to the employee number, and the clcnum column is
			// used as the deduction number.
			string Str = "Select " + EmpQtdSel + " from empqtd Where recnum = " + EmpNum;
			string[] EmpQtdRow = new string[3];		

			RowData dataSet = connection.ReadData(Str);
			List<string> fieldData = dataSet.GetFieldData();
			foreach (string element in fieldData)
			{
				EmpQtdRow = MBString.ConvertToStringArray(element);
				dedNum = MBString.Str_Num_Val(EmpQtdRow[1]);
				DedRow = MiddleMan.GetField(connection, "payded", "clctyp,clcmth", dedNum.ToString(), "recnum");
				ClcTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DedRow, "\t"));
				ClcMth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref DedRow, "\t"));
				if (ClcTyp == 2 || ClcTyp == 4)
				{
					switch (ClcMth)
					{
						case 8:
							SBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							OBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							PBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, MBString.Str_Num_Val(EmpQtdRow[2]), regularHours, MBString.Str_Num_Val(EmpQtdRow[2]), overtimeHours, MBString.Str_Num_Val(EmpQtdRow[2]), premiumHours));
							break;

						case 9:
							SBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, MBString.Str_Num_Val(EmpQtdRow[2]), regularHours, 0, overtimeHours, 0, premiumHours));
							break;

						case 12:
							OBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							PBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, 0, regularHours, MBString.Str_Num_Val(EmpQtdRow[2]), overtimeHours, MBString.Str_Num_Val(EmpQtdRow[2]), premiumHours));
							break;

						case 13:
							OBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M;
							PBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 2;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, 0, regularHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 2, premiumHours));
							break;

						case 14:
							SBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							OBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M;
							PBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, MBString.Str_Num_Val(EmpQtdRow[2]), regularHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M, premiumHours));
							break;

						case 15:
							SBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							OBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M;
							PBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 2;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, MBString.Str_Num_Val(EmpQtdRow[2]), regularHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 1.5M, overtimeHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 2, premiumHours));
							break;

						case 16:
							SBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							OBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 2;
							PBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 2;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, MBString.Str_Num_Val(EmpQtdRow[2]), regularHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 2, overtimeHours, MBString.Str_Num_Val(EmpQtdRow[2]) * 2, premiumHours));
							break;

						case 19:
							SBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							OBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							PBen += MBString.Str_Num_Val(EmpQtdRow[2]) * 1;
							payrollAddObjects.Add(new PayrollAdds((int)dedNum, 0, MBString.Str_Num_Val(EmpQtdRow[2]), regularHours, MBString.Str_Num_Val(EmpQtdRow[2]), overtimeHours, MBString.Str_Num_Val(EmpQtdRow[2]), premiumHours));
							break;
					}
				}
			}
		}

		/// <summary>
		/// Zeroes every tax output and then adds each tmcddd amount recorded for Rcd to one bucket.
		/// The bucket is chosen by the type values of the matching ClcPrp entry. otherDeductions is
		/// not cleared, so amounts from earlier calls remain and keep accumulating per code.
		/// </summary>
		private static void PopulateOtherTax(NorveTor.SQL.Connection connection, decimal Rcd, ClcAry[] ClcPrp, ref decimal FcaTax, ref decimal FedTax, ref decimal SteTax, ref decimal SdiTax, ref decimal OthTax, int DOLALK, ref decimal CrdCsh, ref decimal SuiTax, ref decimal medicare, ref Dictionary<int, decimal> otherDeductions)
		{
			try
			{
				string DrlRow = string.Empty;
				string Str = string.Empty;
				int Clccd = 0;
				int ClcArrayRow = 0;
				FcaTax = 0;
				FedTax = 0;
				SteTax = 0;
				SdiTax = 0;
				SuiTax = 0;
				OthTax = 0;
				CrdCsh = 0;
				medicare = 0;
				DrlRow = "clcnum,amount";
				Str = "Select " + DrlRow + " From tmcddd Where recnum = " + Rcd;
				string[] DrLRowStr = new string[3];
				bool ok = true;
				RowData dataSet = connection.ReadData(Str, false, ok);
				
				//populate the rows to a list array
				List<string> fieldData = dataSet.GetFieldData();
				foreach (string element in fieldData)
				{
					DrLRowStr = MBString.ConvertToStringArray(element);
					Clccd = (int)MBString.Str_Num_Val(DrLRowStr[1]);
					// Reset for each row so that a code with no match falls back to index 0 rather
					// than keeping the previous row's match.
					ClcArrayRow = 0;
					//get the right clccd index number for the clcprp array
					for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++) 
					{
						if (ClcPrp[i].RecNum == Clccd)
						{
							ClcArrayRow = i;
							break;
						}
					}
					// for each clccd
					if (ClcPrp[ClcArrayRow].ClcTyp == 2)
					{
						// Type 2 amounts go to CrdCsh; they cannot also enter the tax switch,
						// which accepts only types 1 and 4.
						CrdCsh = CrdCsh + MBString.Str_Num_Val(DrLRowStr[2]);
					}
					if (ClcPrp[ClcArrayRow].ClcTyp == 1 || ClcPrp[ClcArrayRow].ClcTyp == 4)
					{
						switch (ClcPrp[ClcArrayRow].TaxTyp)
						{
							case 1: // Employee Social
								FcaTax = FcaTax + MBString.Str_Num_Val(DrLRowStr[2]);
								break;
							case 2: // Any tax that gets reported with Social Security
								// The amount is added to both FcaTax and medicare, so FcaTax
								// already includes what medicare reports separately.
								FcaTax = FcaTax + MBString.Str_Num_Val(DrLRowStr[2]);
								medicare = medicare + MBString.Str_Num_Val(DrLRowStr[2]);
								break;
							case 5:
								FedTax = FedTax + MBString.Str_Num_Val(DrLRowStr[2]);
								break;
							case 8:
								// With DOLALK equal to -1 the amount counts as SDI; any other
								// value sends it to SUI.
								if (DOLALK == -1)
								{
									SdiTax = SdiTax + MBString.Str_Num_Val(DrLRowStr[2]);
								}
								else
								{
									SuiTax = SuiTax + MBString.Str_Num_Val(DrLRowStr[2]);
								}
								break;
							case 7:
								SteTax = SteTax + MBString.Str_Num_Val(DrLRowStr[2]);
								break;
							// Tax type 10 adds to SdiTax and is also itemised in otherDeductions
							// under its calculation code.
							case 10:
								SdiTax = SdiTax + MBString.Str_Num_Val(DrLRowStr[2]);
								// Repeated rows for the same code add together. For example, two
								// rows of 5.00 for code 12 leave 10.00 under key 12.
								if (otherDeductions.ContainsKey(Clccd))
								{
									otherDeductions[Clccd] += MBString.Str_Num_Val(DrLRowStr[2]);
								}
								else
								{
									otherDeductions.Add(Clccd, MBString.Str_Num_Val(DrLRowStr[2]));

								}
								break;
							// Any tax type not listed above is added to OthTax and itemised by
							// code in the same way as type 10.
							default:
								OthTax = OthTax + MBString.Str_Num_Val(DrLRowStr[2]);
								if (otherDeductions.ContainsKey(Clccd))
								{
									otherDeductions[Clccd] += MBString.Str_Num_Val(DrLRowStr[2]);
								}
								else
								{
									otherDeductions.Add(Clccd, MBString.Str_Num_Val(DrLRowStr[2]));

								}
								break;
						}

					}
				}
			}
			catch (CustomErrorException ex)
			{
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
				throw new CustomErrorException("Error in Tax_Clc. " + ex.Message);
			}
		}
	}
}
