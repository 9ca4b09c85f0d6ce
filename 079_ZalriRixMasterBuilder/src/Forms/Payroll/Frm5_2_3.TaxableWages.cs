using System;

using System.Windows.Forms;







using ZalriRix.BusinessLogic;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.StringLogic;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_3 : VbxForm
	{
		/// <summary>
		/// Adds or subtracts spouse/employee medical deductions from or to taxable wages.
		/// </summary>
		/// <param name="LnmPst">"Line Number Present" flag? Tells whether to recalculate distributed deduction taxable wages?</param>
		/// <param name="TtlHrs">Ttl_Hrs</param>
		/// <param name="DedTtl">Enter total deduction here, LngTtl for spouse/emp med ded</param>
		/// <param name="TtlSub">Net grosses per line number array</param>
		/// <param name="LinDta">Line wage data</param>
		/// <param name="ClcPrp">Payroll calculation properties</param>
		/// <param name="CmpGrs">Wk comm grosses</param>
		/// <param name="LinGrs">(Wrk_Grs)The array with wage amounts for individual lines (lines 11-20 normally)</param>
		/// <param name="TtlGrs">(Tot_Grs)Tot_Grs</param>
		private void Clc_Tax(int LnmPst, decimal TtlHrs, decimal DedTtl, decimal[,] TtlSub,
			TcdLin[] LinDta, ClcAry ClcPrp, decimal[] CmpGrs, decimal[] LinGrs, decimal TtlGrs)
		{
			int Lin = 0; // Individual line number of a wage item (to be pulled from LinDta[])

			int Add = 0; // Add or subtract


			int Tax = 0; // Which tax element is being adjusted (1 -> 10, IE: SS, FI, FC, ...)

			// Type 1 subtracts the deduction from every tax kind whose flag is not 1. Types 2, 3
			// and 4 add it back only to kinds whose flag is 1. Any other type leaves all totals
			// unchanged.
			switch (ClcPrp.ClcTyp) {
				case 1:

					// Add = 0 makes Clc_Tax_LinLst subtract from the totals and lines.
					Add = 0;
					if (ClcPrp.SscTax != 1) {
						Tax = 1;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.MedElnetia != 1) {
						Tax = 2;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.FedTax != 1) {
						// In the Enterprise edition, tax types 16, 18 and 19 leave tax 3
						// untouched.
						if (!(GateKeeper.GetProductEdition() == ProductEdition.Enterprise && (ClcPrp.TaxTyp == 16 || ClcPrp.TaxTyp == 18 || ClcPrp.TaxTyp == 19))) // Don't subtract anything
						{
							Tax = 3;
							Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
						}
					}

					if (ClcPrp.FtaTax != 1)
					{
						Tax = 4;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.SteTax != 1) {
						Tax = 5;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.SteUnp != 1) {
						Tax = 6;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.SteDsb != 1) {
						Tax = 7;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.WkrCmp != 1) {
						Tax = 8;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.LibIns != 1)
					{
						Tax = 9;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.LocTax != 1) {

						Tax = 10;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					// Column 12 only receives the deduction for tax type 19 when LocTax is 1, so
					// local tax 10 was skipped above.
					if (ClcPrp.TaxTyp == 19 && ClcPrp.LocTax == 1)
					{
						TtlSub[0, 12] = TtlSub[0, 12] + DedTtl;
						if (LnmPst != 0 && TtlHrs > 0) {
							// Tax is reused here as the index into LinDta, and element 0 is never
							// read.
							for (Tax = 1; Tax <= LinDta.GetUpperBound(0); Tax++) {
								Lin = LinDta[Tax].LinNum;
								// Each line gets an hours-based share; for example, 100 deducted
								// over 40 hours gives a 10-hour line 25.
								TtlSub[Lin, 12] = TtlSub[Lin, 12] + LinDta[Tax].HrsWrk * DedTtl / TtlHrs;
							}
						}
					}

					break;
				case 2:
				case 3:
				case 4:

					// Add = -1 makes Clc_Tax_LinLst add to the totals and lines.
					Add = -1;
					if (ClcPrp.SscTax == 1)

						{
						Tax = 1;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.MedElnetia == 1) {
						Tax = 2;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.FedTax == 1) {
						if (!(GateKeeper.GetProductEdition() == ProductEdition.Enterprise && (ClcPrp.TaxTyp == 16 || ClcPrp.TaxTyp == 18 || ClcPrp.TaxTyp == 19))) // Do nothing for these
						{
							Tax = 3;
							Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
						}
					}

					if (ClcPrp.FtaTax == 1)
						{
						Tax = 4;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.SteTax == 1) {
						Tax = 5;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.SteUnp == 1) {
						Tax = 6;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.SteDsb == 1) {
						Tax = 7;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.WkrCmp == 1) {
						Tax = 8;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.LibIns == 1) {
						Tax = 9;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					if (ClcPrp.LocTax == 1) {

						Tax = 10;
						Clc_Tax_LinLst(Add, TtlSub, Tax, DedTtl, CmpGrs, LnmPst, TtlHrs, LinDta, LinGrs, TtlGrs);
					}

					// Column 11 changes only when line numbers are present and hours are positive.
					if (LnmPst != 0 && TtlHrs > 0) {
						TtlSub[0, 11] = TtlSub[0, 11] + DedTtl; //("Wages taxable as Federal, State, UI" amt)

						if (ClcPrp.SteTax == 1 || ClcPrp.SteUnp == 1 || ClcPrp.SteDsb == 1) {
							for (Tax = 1; Tax <= LinDta.GetUpperBound(0); Tax++) {
								Lin = LinDta[Tax].LinNum;
								TtlSub[Lin, 11] = TtlSub[Lin, 11] + LinDta[Tax].HrsWrk * DedTtl / TtlHrs;
							}
						}
					}

					break;
				default:
					// No tax calculation done
					break;
			}
		}


		/// <summary>
		/// Subtract or add amounts from line items using the proper tax type argument
		/// </summary>
		/// <param name="Add">Whether to add or subtract</param>
		/// <param name="TtlSub">Line and Totals array, updated to keep totals balanced based on elements that are being subtracted</param>
		/// <param name="Tax">Tax type</param>
		/// <param name="DedTtl">Medical deduction amount</param>
		/// <param name="LnmPst">"Line Number Present" flag?</param>
		/// <param name="TtlHrs">Ttl_Hrs</param>
		/// <param name="LinDta">TcdLin type array with line item wages and hours</param>
		/// <param name="LinGrs">(Wrk_Grs)The array with wage amounts for individual lines (lines 11-20 normally)</param>
		/// <param name="TtlGrs">(Tot_Grs)Tot_Grs</param>
		private void Clc_Tax_LinLst(int Add, decimal[,] TtlSub, int Tax, decimal DedTtl, decimal[] CmpGrs,
			int LnmPst, decimal TtlHrs, TcdLin[] LinDta, decimal[] LinGrs, decimal TtlGrs)
		{
			bool Blk = false;
			int Lin = 0;
			decimal Ttl = 0; // Lin_Gsm
			decimal	Dif = 0;  //Tot_Lin

			// A zero deduction leaves every total and line unchanged.
			if (DedTtl != 0) {
				if (Add == -1) {
					TtlSub[0, Tax] = TtlSub[0, Tax] + DedTtl;
					// Tax 8 is mirrored in CmpGrs, so both arrays must move together.
					if (Tax == 8) {
						CmpGrs[0] = CmpGrs[0] + DedTtl;
					}
				} else {
					TtlSub[0, Tax] = TtlSub[0, Tax] - DedTtl;
					if (Tax == 8) {
						CmpGrs[0] = CmpGrs[0] - DedTtl;
					}
				}

				// Without line numbers, only row 0 (the totals) is adjusted.
				if (LnmPst != 0) {
					Ttl = 0;
					foreach (decimal Kkk in LinGrs)
                    {
						// Each line gross is rounded to 2 places before summing, so the check
						// below compares rounded amounts.
						Ttl = Ttl + ZalriRix.NumberUtilities.MBNumber.Rnd_Num(Kkk, 2);
					}
					Dif = TtlGrs - Ttl;
					// If the line grosses account for TtlGrs to within 1, the deduction is spread
					// by wages; otherwise it is spread by hours.
					if (System.Math.Abs(Dif) < 1) {
						Blk = true;
					}

					if (Blk) {
						// Totals wages zero, do not calculate and leave adverse condition alone
						if (TtlGrs > 0) {

							for (int Itm = 1; Itm <= LinDta.GetUpperBound(0); Itm++) {
								Lin = LinDta[Itm].LinNum;

								if (Add == -1) {
									// For example, TtlGrs 500, lines of 300 and 200, and a
									// deduction of 50 give shares of 30 and 20. LinGrs is indexed
									// by line number, so every LinNum must be in range for LinGrs
									// and TtlSub.
									TtlSub[Lin, Tax] = TtlSub[Lin, Tax] + LinGrs[Lin] * DedTtl / TtlGrs;
									if (Tax == 8) {
										CmpGrs[Lin] = CmpGrs[Lin] + LinGrs[Lin] * DedTtl / TtlGrs;
									}
								} else {
									TtlSub[Lin, Tax] = TtlSub[Lin, Tax] - LinGrs[Lin] * DedTtl / TtlGrs;
									if (Tax == 8) {
										CmpGrs[Lin] = CmpGrs[Lin] - LinGrs[Lin] * DedTtl / TtlGrs;
									}
								}
							}
						}
					} else {

						// TtlHrs > 0 guards the division; with no hours, only the totals row is
						// changed.
						if (TtlHrs > 0) {
							for (int Itm = 1; Itm <= LinDta.GetUpperBound(0); Itm++) {
								Lin = LinDta[Itm].LinNum;
								if (Add == -1) {
									TtlSub[Lin, Tax] = TtlSub[Lin, Tax] + LinDta[Itm].HrsWrk * DedTtl / TtlHrs;
									if (Tax == 8) {
										CmpGrs[Lin] = CmpGrs[Lin] + LinDta[Itm].HrsWrk * DedTtl / TtlHrs;
									}
								} else {
									TtlSub[Lin, Tax] = TtlSub[Lin, Tax] - LinDta[Itm].HrsWrk * DedTtl / TtlHrs;
									if (Tax == 8) {
										CmpGrs[Lin] = CmpGrs[Lin] - LinDta[Itm].HrsWrk * DedTtl / TtlHrs;
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
