/*
 * Computes per-check state income tax withholding for a range of states, each method taking one
 * check's gross pay and the number of pay periods per year. Most methods annualize the pay as
 * gross times periods and subtract allowance and filing-status amounts. They then apply a bracket
 * table of base amount plus marginal rate over the bracket floor, divide back by the periods and
 * clamp results below zero to zero. Each state has a current method and a *_PreviousTable method
 * with the same steps but different figures. maritalStatus is a small integer code that the
 * methods only branch on. Rounding differs by state: some round to whole dollars with
 * PayrollTaxes.RoundNumber, Montana rounds up with Math.Ceiling, and the rest return unrounded
 * amounts.
 */
using System;

namespace ZalriRix.PayrollTax
{
	internal partial class TaxTables
	{
		/// <summary>
		/// Unlike the others, this method subtracts FICA/Medicare and allowances per period first,
		/// then annualizes for the 5% and 9% brackets and divides back. Last, it takes off
		/// per-period credits for status 3 and for additional allowances. Example: weekly, gross
		/// 500, one allowance, status 1, YTD 0, this check 38.25. Then 500 − 38.25 = 461.75, minus
		/// 19 + 66 = 85 gives 376.75. Times 52 is 19591, at 5% that is 979.55, and divided by 52 it
		/// is about 18.84.
		/// </summary>
		internal static decimal Massachusetts_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int numberAdditionalAllows, decimal YTDFicaAndMedicare, decimal thisCheckFicaAndMed)
		{
			decimal Result = decimal.Zero;
			decimal TaxTableDeduction = decimal.Zero;
			decimal AllowAmount = decimal.Zero;
			decimal AdditionalAllowAmount = decimal.Zero;

			decimal TaxableAmount = grossPay;
			decimal MaximumFicaAndMedicare = 2000.00M;

			// FICA and Medicare taxes are deducted from the taxable wages prior to the tax calcs,
			// up to the yearly maximum.
			if ((YTDFicaAndMedicare + thisCheckFicaAndMed) > MaximumFicaAndMedicare)
			{
				// Caps this check's amount at what remains under the 2000.00 yearly limit. YTD
				// 1980 with 50 on this check gives 30. YTD already at 2100 gives −100, which is
				// clamped to 0.
				thisCheckFicaAndMed = MaximumFicaAndMedicare - YTDFicaAndMedicare;
				if (thisCheckFicaAndMed < decimal.Zero)
					thisCheckFicaAndMed = decimal.Zero;
			}

			TaxableAmount -= thisCheckFicaAndMed;

			// A period count not listed here, such as 53, matches no case: no allowance, credit or
			// pay floor applies, and only the FICA/Medicare reduction is taken.
			switch (annualNumberPayPeriods)
			{
				case 52:
					// weekly
					if (numberStateAllowances > 0)
					{
						// With at least one allowance, weekly pay under 154 zeroes the taxable
						// amount outright and AllowAmount stays 0. At or above the floor, the
						// allowance is a per-allowance part plus a fixed part, so two allowances
						// give 2 × 19 + 66 = 104. With no allowances nothing is subtracted here.
						if (grossPay < 154.00M)
							TaxableAmount = decimal.Zero;
						else
							AllowAmount = numberStateAllowances * 19.00M + 66.00M;
					}

					if (maritalStatus == 3)
						TaxTableDeduction = 2.31M;

					// AdditionalAllowAmount is set for every listed period but subtracted later
					// only when numberAdditionalAllows is positive. It comes off once, whatever
					// the count.
					AdditionalAllowAmount = 2.12M;
					break;
				case 26:
					// Bi-weekly
					if (numberStateAllowances > 0)
					{
						if (grossPay < 308.00M)
							TaxableAmount = decimal.Zero;
						else
							AllowAmount = numberStateAllowances * 38.00M + 131.00M;
					}

					if (maritalStatus == 3)
						TaxTableDeduction = 4.62M;

					AdditionalAllowAmount = 4.23M;
					break;
				case 24:
					// Semi-monthly
					if (numberStateAllowances > 0)
					{
						if (grossPay < 333.00M)
							TaxableAmount = decimal.Zero;
						else
							AllowAmount = numberStateAllowances * 42.00M + 141.00M;
					}

					if (maritalStatus == 3)
						TaxTableDeduction = 5.00M;

					AdditionalAllowAmount = 4.58M;
					break;
				case 12:
					// monthly
					if (numberStateAllowances > 0)
					{
						if (grossPay < 667.00M)
							TaxableAmount = decimal.Zero;
						else
							AllowAmount = numberStateAllowances * 83.00M + 284.00M;
					}

					if (maritalStatus == 3)
						TaxTableDeduction = 10.00M;

					AdditionalAllowAmount = 9.17M;
					break;
				case 4:
					// quarterly
					if (numberStateAllowances > 0)
					{
						if (grossPay < 2000.00M)
							TaxableAmount = decimal.Zero;
						else
							AllowAmount = numberStateAllowances * 250.0M + 850.0M;
					}

					if (maritalStatus == 3)
						TaxTableDeduction = 30.0M;

					AdditionalAllowAmount = 27.50M;
					break;
				case 2:
					// semi-annually
					if (numberStateAllowances > 0)
					{
						if (grossPay < 4000.00M)
							TaxableAmount = decimal.Zero;
						else
							AllowAmount = numberStateAllowances * 500.0M + 1700.00M;
					}

					if (maritalStatus == 3)
						TaxTableDeduction = 60.0M;

					AdditionalAllowAmount = 55.00M;
					break;
				case 1:
					// annually
					if (numberStateAllowances > 0)
					{
						if (grossPay < 8000.00M)
							TaxableAmount = decimal.Zero;
						else
							AllowAmount = numberStateAllowances * 1000.0M + 3400.0M;
					}

					if (maritalStatus == 3)
						TaxTableDeduction = 120.0M;

					AdditionalAllowAmount = 110.0M;
					break;
			}

			TaxableAmount -= AllowAmount;

			// Annualizing happens after the per-period subtractions, so the 1083150 boundary is
			// compared against a yearly figure.
			TaxableAmount *= annualNumberPayPeriods;

			// Above 1083150 the tax is 54157.50, which is 5% of 1083150, plus 9% of the excess, so
			// the two brackets join without a jump.
			if (TaxableAmount < decimal.Zero)
				Result = decimal.Zero;
			else if (TaxableAmount <= 1083150)
				Result = TaxableAmount * 0.05M;
			else
				Result = 54157.50M + (TaxableAmount - 1083150) * 0.09M;

			if (Result > decimal.Zero)
				Result /= annualNumberPayPeriods;
			else
				Result = decimal.Zero;

			// Credits come off the per-period tax after the division. The final clamp keeps a
			// credit larger than the tax from producing negative withholding.
			Result -= TaxTableDeduction;

			if (numberAdditionalAllows > 0)
				Result -= AdditionalAllowAmount;

			if (Result < decimal.Zero)
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// A flat 4.25% of annual pay less 5900 per allowance, divided by the periods and left
		/// unrounded. Example: 1000 paid bi-weekly with two allowances gives 26000 − 11800 = 14200,
		/// times 0.0425 is 603.50, and divided by 26 is about 23.21. A negative annual amount
		/// returns 0.
		/// </summary>
		internal static decimal Michigan(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= (numberStateAllowances * 5900);

			// A change from the previous version is the way in which the tax rate is expressed. Instead
			// of using a percentage minus a deduction, we only need a single tax rate.
			Result = TaxableAmount * .0425M;

			if (Result > decimal.Zero)
				Result /= annualNumberPayPeriods;
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Identical steps to Michigan, but with 5800 per allowance.
		/// </summary>
		internal static decimal Michigan_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= (numberStateAllowances * 5800);

			// A change from the previous version is the way in which the tax rate is expressed. Instead
			// of using a percentage minus a deduction, we only need a single tax rate.
			Result = TaxableAmount * .0425M;

			if (Result > decimal.Zero)
				Result /= annualNumberPayPeriods;
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Status codes 1, 3 and 4 share one bracket set and 2 and 5 share another; any other code
		/// leaves Result at zero. Amounts at or below the first threshold, including negatives,
		/// give zero. Example: status 1, monthly 5000, one allowance gives 60000 − 5300 = 54700, in
		/// the third bracket. That is 1782.09 + 16690 × 0.068 = 2917.01, divided by 12 is 243.08,
		/// which rounds to 243.
		/// </summary>
		internal static decimal Minnesota(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= (numberStateAllowances * 5300);

			switch (maritalStatus)
			{
				case 1:
				case 3:
				case 4:
					if (TaxableAmount <= 4700)
						Result = decimal.Zero;
					else if (TaxableAmount <= 38010)
						Result = ((TaxableAmount - 4700) * 0.0535M);
					else if (TaxableAmount <= 114130)
						Result = 1782.09M + ((TaxableAmount - 38010) * 0.068M);
					else if (TaxableAmount <= 207850)
						Result = 6958.25M + ((TaxableAmount - 114130) * 0.0785M);
					else
						Result = 14315.27M + ((TaxableAmount - 207850) * 0.0985M);

					break;
				case 2:
				case 5:
					if (TaxableAmount <= 14700)
						Result = decimal.Zero;
					else if (TaxableAmount <= 63400)
						Result = ((TaxableAmount - 14700) * 0.0535M);
					else if (TaxableAmount <= 208180)
						Result = 2605.45M + ((TaxableAmount - 63400) * .068M);
					else if (TaxableAmount <= 352630)
						Result = 12450.49M + ((TaxableAmount - 208180) * 0.0785M);
					else
						Result = 23789.82M + ((TaxableAmount - 352630) * 0.0985M);

					break;
			}

			// Round it off to the nearest dollar.
			Result = PayrollTaxes.RoundNumber(Result / annualNumberPayPeriods, 0);

			return Result;
		}

		/// <summary>
		/// Same structure as Minnesota, with 5200 per allowance and different bracket edges and
		/// base amounts; status grouping and rounding are unchanged.
		/// </summary>
		internal static decimal Minnesota_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= (numberStateAllowances * 5200);

			switch (maritalStatus)
			{
				case 1:
				case 3:
				case 4:
					if (TaxableAmount <= 4550)
						Result = decimal.Zero;
					else if (TaxableAmount <= 37120)
						Result = ((TaxableAmount - 4550) * 0.0535M);
					else if (TaxableAmount <= 111540)
						Result = 1742.50M + ((TaxableAmount - 37120) * 0.068M);
					else if (TaxableAmount <= 203180)
						Result = 6803.06M + ((TaxableAmount - 111540) * 0.0785M);
					else
						Result = 13996.80M + ((TaxableAmount - 203180) * 0.0985M);

					break;
				case 2:
				case 5:
					if (TaxableAmount <= 14300)
						Result = decimal.Zero;
					else if (TaxableAmount <= 61920)
						Result = ((TaxableAmount - 14300) * 0.0535M);
					else if (TaxableAmount <= 203480)
						Result = 2547.67M + ((TaxableAmount - 61920) * 0.068M);
					else if (TaxableAmount <= 344710)
						Result = 12173.75M + ((TaxableAmount - 203480) * 0.0785M);
					else
						Result = 23260.31M + ((TaxableAmount - 344710) * 0.0985M);

					break;
			}

			// Round it off to the nearest dollar.
			Result = PayrollTaxes.RoundNumber(Result / annualNumberPayPeriods, 0);

			return Result;
		}

		/// <summary>
		/// calculationRate is subtracted straight from the annualized pay before the status amount.
		/// Codes 1 and 4 take 2300, 2 and 5 take 4600, 3 takes 3400, and any other code takes
		/// nothing. Example: weekly 600, status 1, calculationRate 0 gives 31200 − 2300 = 28900.
		/// Then (28900 − 10000) × 0.04 = 756, and 756 / 52 = 14.54, which rounds to 15.
		/// </summary>
		internal static decimal Mississippi(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, decimal calculationRate)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= calculationRate;

			switch (maritalStatus)
			{
				case 1:
				case 4:
					TaxableAmount -= 2300;
					break;
				case 2:
				case 5:
					TaxableAmount -= 4600;
					break;
				case 3:
					TaxableAmount -= 3400;
					break;
			}

			if (TaxableAmount <= 10000.00M)
				Result = decimal.Zero;
			else
				Result = (TaxableAmount - 10000.00M) * .04M;

			// Round it off to the nearest dollar.
			if (Result > decimal.Zero)
				Result = PayrollTaxes.RoundNumber(Result / annualNumberPayPeriods, 0);
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Same steps as Mississippi, but the amount over 10000 is taxed at 4.4% instead of 4%.
		/// </summary>
		internal static decimal Mississippi_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, decimal calculationRate)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= calculationRate;

			switch (maritalStatus)
			{
				case 1:
				case 4:
					TaxableAmount -= 2300;
					break;
				case 2:
				case 5:
					TaxableAmount -= 4600;
					break;
				case 3:
					TaxableAmount -= 3400;
					break;
			}

			if (TaxableAmount <= 10000.00M)
				Result = decimal.Zero;
			else
				Result = ((TaxableAmount - 10000.00M) * .044M);

			// Round it off to the nearest dollar.
			if (Result > decimal.Zero)
				Result = PayrollTaxes.RoundNumber(Result / annualNumberPayPeriods, 0);
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Statuses 1, 4 and 5 subtract 16100, 2 subtracts 32200 and 3 subtracts 24150; other codes
		/// subtract nothing. Then comes an eight-bracket table with whole-dollar base amounts.
		/// Example: annual 30000, status 1 leaves 13900, in the top bracket. That is 263 + 4464 ×
		/// 0.047 = 472.81, divided by 12 is 39.40, which rounds to 39.
		/// </summary>
		internal static decimal Missouri(decimal grossPay, int annualNumberPayPeriods, int maritalStatus)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			switch (maritalStatus)
			{
				case 1:
				case 4:
				case 5:
					TaxableAmount -= 16100.0M;
					break;
				case 2:
					TaxableAmount -= 32200.0M;
					break;
				case 3:
					TaxableAmount -= 24150.0M;
					break;
			}

			if (TaxableAmount <= 1348.00M)
				Result = decimal.Zero;
			else if (TaxableAmount <= 2696.00M)
				Result = ((TaxableAmount - 1348.00M) * .0200M);
			else if (TaxableAmount <= 4044.00M)
				Result = 27.00M + ((TaxableAmount - 2696.00M) * .0250M);
			else if (TaxableAmount <= 5392.00M)
				Result = 61.00M + ((TaxableAmount - 4044.00M) * .0300M);
			else if (TaxableAmount <= 6740.00M)
				Result = 101.00M + ((TaxableAmount - 5392.00M) * .0350M);
			else if (TaxableAmount <= 8088.00M)
				Result = 148.00M + ((TaxableAmount - 6740.00M) * .0400M);
			else if (TaxableAmount <= 9436.00M)
				Result = 202.00M + ((TaxableAmount - 8088.00M) * .0450M);
			else
				Result = 263.00M + ((TaxableAmount - 9436.00M) * .0470M);

			// Round it off to the nearest dollar.
			if (Result > decimal.Zero)
				Result = PayrollTaxes.RoundNumber(Result / annualNumberPayPeriods, 0);
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Same structure as Missouri, with smaller status amounts and bracket edges 1313 apart
		/// instead of 1348.
		/// </summary>
		internal static decimal Missouri_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			switch (maritalStatus)
			{
				case 1:
				case 4:
				case 5:
					TaxableAmount -= 15000;
					break;
				case 2:
					TaxableAmount -= 30000;
					break;
				case 3:
					TaxableAmount -= 22500;
					break;
			}

			if (TaxableAmount <= 1313)
				Result = decimal.Zero;
			else if (TaxableAmount <= 2626)
				Result = ((TaxableAmount - 1313) * .02M);
			else if (TaxableAmount <= 3939)
				Result = 26M + ((TaxableAmount - 2626) * .025M);
			else if (TaxableAmount <= 5252)
				Result = 59M + ((TaxableAmount - 3939) * .03M);
			else if (TaxableAmount <= 6565)
				Result = 98M + ((TaxableAmount - 5252) * .035M);
			else if (TaxableAmount <= 7878)
				Result = 144M + ((TaxableAmount - 6565) * .04M);
			else if (TaxableAmount <= 9191)
				Result = 197M + ((TaxableAmount - 7878) * .045M);
			else
				Result = 256M + ((TaxableAmount - 9191) * .047M);

			// Round it off to the nearest dollar.
			if (Result > decimal.Zero)
				Result = PayrollTaxes.RoundNumber(Result / annualNumberPayPeriods, 0);
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Each boundary uses strict less-than, so an amount exactly on an edge falls into the
		/// higher bracket; at the zero edge this still yields 0. Status codes other than 1 to 5
		/// return 0. The per-check amount is rounded up with Math.Ceiling, so 41.01 becomes 42.
		/// </summary>
		internal static decimal Montana(decimal grossPay, int annualNumberPayPeriods, int maritalStatus)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			if (maritalStatus == 1 || maritalStatus == 4)
			{
				if (TaxableAmount < 16100)
					Result = decimal.Zero;
				else if (TaxableAmount < 63600)
					Result = (TaxableAmount - 16100) * .0470M;
				else
					Result = 2233 + ((TaxableAmount - 63600) * .0565M);
			}
			else if (maritalStatus == 2 || maritalStatus == 5)
			{
				if (TaxableAmount < 32200)
					Result = decimal.Zero;
				else if (TaxableAmount < 127200)
					Result = (TaxableAmount - 32200) * .0470M;
				else
					Result = 4465 + ((TaxableAmount - 127200) * .0565M);
			}
			else if (maritalStatus == 3)
			{
				if (TaxableAmount < 24150)
					Result = decimal.Zero;
				else if (TaxableAmount < 95400)
					Result = (TaxableAmount - 24150) * .0470M;
				else
					Result = 3349 + ((TaxableAmount - 95400) * .0565M);
			}

			// Round it off to the next dollar.
			if (Result > decimal.Zero)
				Result = Math.Ceiling(Result / annualNumberPayPeriods);
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Same shape as Montana, with a lower zero threshold, a narrower middle bracket and a 5.9%
		/// top rate.
		/// </summary>
		internal static decimal Montana_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			if (maritalStatus == 1 || maritalStatus == 4)
			{
				if (TaxableAmount < 15000)
					Result = decimal.Zero;
				else if (TaxableAmount < 36100)
					Result = (TaxableAmount - 15000) * .0470M;
				else
					Result = 992 + ((TaxableAmount - 36100) * .0590M);
			}
			else if (maritalStatus == 2 || maritalStatus == 5)
			{
				if (TaxableAmount < 30000)
					Result = decimal.Zero;
				else if (TaxableAmount < 72200)
					Result = (TaxableAmount - 30000) * .0470M;
				else
					Result = 1983 + ((TaxableAmount - 72200) * .0590M);
			}
			else if (maritalStatus == 3)
			{
				if (TaxableAmount < 22500)
					Result = decimal.Zero;
				else if (TaxableAmount < 54200)
					Result = (TaxableAmount - 22500) * .0470M;
				else
					Result = 1490 + ((TaxableAmount - 54200) * .0590M);
			}

			// Round it off to the next dollar.
			if (Result > decimal.Zero)
				Result = Math.Ceiling(Result / annualNumberPayPeriods);
			else
				Result = decimal.Zero;

			return Result;
		}

		/// <summary>
		/// Statuses 1 and 3 use the first table and every other code uses the second. Example:
		/// weekly 500, status 1, no allowances gives 26000, so 560.35 + 4190 × 0.0421 = 736.75.
		/// Divided by 52 that is 14.17, which is at least 1.5% of 500 (7.50), so it is kept
		/// unrounded.
		/// </summary>
		internal static decimal Nebraska(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int tableNumber)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= numberStateAllowances * 2440;

			if (maritalStatus == 1 || maritalStatus == 3)
			{
				if (TaxableAmount <= 3430)
					Result = decimal.Zero;
				else if (TaxableAmount <= 6710)
					Result = (TaxableAmount - 3430) * .0226M;
				else if (TaxableAmount <= 21810)
					Result = 74.13M + ((TaxableAmount - 6710) * .0322M);
				else if (TaxableAmount <= 31610)
					Result = 560.35M + ((TaxableAmount - 21810) * .0421M);
				else if (TaxableAmount <= 40130)
					Result = 972.93M + ((TaxableAmount - 31610) * .0435M);
				else if (TaxableAmount <= 75370)
					Result = 1343.55M + ((TaxableAmount - 40130) * .0448M);
				else
					Result = 2922.30M + ((TaxableAmount - 75370) * .0460M);
			}
			else
			{
				if (TaxableAmount <= 8190)
					Result = decimal.Zero;
				else if (TaxableAmount <= 13010)
					Result = (TaxableAmount - 8190) * .0226M;
				else if (TaxableAmount <= 32400)
					Result = 108.93M + ((TaxableAmount - 13010) * .0322M);
				else if (TaxableAmount <= 50400)
					Result = 733.29M + ((TaxableAmount - 32400) * .0421M);
				else if (TaxableAmount <= 62530)
					Result = 1491.09M + ((TaxableAmount - 50400) * .0435M);
				else if (TaxableAmount <= 82920)
					Result = 2018.75M + ((TaxableAmount - 62530) * .0448M);
				else
					Result = 2932.22M + ((TaxableAmount - 82920) * .0460M);
			}

			if (Result > decimal.Zero)
				Result /= annualNumberPayPeriods;
			else
				Result = decimal.Zero;

			// There is a problem with the calculated tax if using the "bigger" table. So,
			// we're going to test the calculated tax against it's gross pay. If it's less than
			// 1.5% of gross pay, we need to do an additional calc using the smaller table, and
			// taking 50% of the result.

			if ((Result < (grossPay * .015M)) && tableNumber == 0)
			{
				// When the per-check tax is under 1.5% of gross and tableNumber is 0, the result
				// becomes half of a recursive call. That call uses an allowance count of 1
				// (statuses 1 and 3) or 2 (other codes) in place of the caller's. Passing
				// tableNumber 1 keeps the recursion to a single level.
				if (maritalStatus == 1 || maritalStatus == 3)
					Result = Nebraska(grossPay, annualNumberPayPeriods, maritalStatus, 1, 1) * .5M;
				else
					Result = Nebraska(grossPay, annualNumberPayPeriods, maritalStatus, 2, 1) * .5M;
			}

			return Result;
		}

		/// <summary>
		/// Same flow as Nebraska, including the half-result fallback, with 2360 per allowance and
		/// the older brackets.
		/// </summary>
		internal static decimal Nebraska_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int tableNumber)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= numberStateAllowances * 2360;

			if (maritalStatus == 1 || maritalStatus == 3)
			{
				if (TaxableAmount <= 3310)
					Result = decimal.Zero;
				else if (TaxableAmount <= 6480)
					Result = (TaxableAmount - 3310) * .0226M;
				else if (TaxableAmount <= 21050)
					Result = 71.64M + ((TaxableAmount - 6480) * .0322M);
				else if (TaxableAmount <= 30510)
					Result = 540.79M + ((TaxableAmount - 21050) * .0491M);
				else if (TaxableAmount <= 38740)
					Result = 1005.28M + ((TaxableAmount - 30510) * .0507M);
				else if (TaxableAmount <= 72750)
					Result = 1422.54M + ((TaxableAmount - 38740) * .0523M);
				else
					Result = 3201.26M + ((TaxableAmount - 72750) * .0537M);
			}
			else
			{
				if (TaxableAmount <= 7910)
					Result = decimal.Zero;
				else if (TaxableAmount <= 12560)
					Result = (TaxableAmount - 7910) * .0226M;
				else if (TaxableAmount <= 31270)
					Result = 105.09M + ((TaxableAmount - 12560) * .0322M);
				else if (TaxableAmount <= 48650)
					Result = 707.55M + ((TaxableAmount - 31270) * .0491M);
				else if (TaxableAmount <= 60360)
					Result = 1560.91M + ((TaxableAmount - 48650) * .0507M);
				else if (TaxableAmount <= 80040)
					Result = 2154.61M + ((TaxableAmount - 60360) * .0523M);
				else
					Result = 3183.87M + ((TaxableAmount - 80040) * .0537M);
			}

			if (Result > decimal.Zero)
				Result /= annualNumberPayPeriods;
			else
				Result = decimal.Zero;

			if ((Result < (grossPay * .015M)) && tableNumber == 0)
			{
				if (maritalStatus == 1 || maritalStatus == 3)
					Result = Nebraska_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, 1, 1) * .5M;
				else
					Result = Nebraska_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, 2, 1) * .5M;
			}

			return Result;
		}

		/// <summary>
		/// The first switch maps status to a table. Codes 1 and 4 use table 1. Codes 2, 3 and 5 use
		/// tableNumber when it is 1 to 5, and table 2 otherwise. Any other code keeps its own
		/// value, matches no table below and returns 0.
		/// </summary>
		internal static decimal NewJersey(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int tableNumber)
		{
			decimal Result = decimal.Zero;

			decimal TaxableAmount = grossPay * annualNumberPayPeriods;

			TaxableAmount -= (numberStateAllowances * 1000);

			switch (maritalStatus)
			{
				case 1:
				case 4:
					maritalStatus = 1;
					break;
				case 2:
				case 3:
				case 5:
					if (tableNumber > 0 && tableNumber < 6)
						maritalStatus = tableNumber;
					else
						maritalStatus = 2;

					break;
			}

			// No threshold is subtracted before the first bracket, so any positive annual amount
			// is taxed at 1.5% from the first dollar. Allowances larger than pay give a negative
			// Result, which the final check turns into 0. Example, table 2: annual 60000 gives 900
			// + 10000 × 0.027 = 1170, and 1170 / 26 = 45.00.
			switch (maritalStatus)
			{
				case 1:
					if (TaxableAmount <= 20000)
					{
						Result = TaxableAmount * .015M;
					}
					else if (TaxableAmount <= 35000)
					{
						Result = 300.00M + ((TaxableAmount - 20000) * .0200M);
					}
					else if (TaxableAmount <= 40000)
					{
						Result = 600.00M + ((TaxableAmount - 35000) * .0390M);
					}
					else if (TaxableAmount <= 75000)
					{
						Result = 795.00M + ((TaxableAmount - 40000) * .0610M);
					}
					else if (TaxableAmount <= 500000)
					{
						Result = 2930.00M + ((TaxableAmount - 75000) * .0700M);
					}
					else if (TaxableAmount <= 1000000)
					{
						Result = 32680.00M + ((TaxableAmount - 500000) * .099M);
					}
					else
					{
						Result = 82180.00M + ((TaxableAmount - 1000000) * .118M);
					}

					break;
				case 2:
					if (TaxableAmount <= 20000)
					{
						Result = TaxableAmount * .015M;
					}
					else if (TaxableAmount <= 50000)
					{
						Result = 300.00M + ((TaxableAmount - 20000) * .0200M);
					}
					else if (TaxableAmount <= 70000)
					{
						Result = 900.00M + ((TaxableAmount - 50000) * .0270M);
					}
					else if (TaxableAmount <= 80000)
					{
						Result = 1440.00M + ((TaxableAmount - 70000) * .0390M);
					}
					else if (TaxableAmount <= 150000)
					{
						Result = 1830.00M + ((TaxableAmount - 80000) * .0610M);
					}
					else if (TaxableAmount <= 500000)
					{
						Result = 6100.00M + ((TaxableAmount - 150000) * .0700M);
					}
					else if (TaxableAmount <= 1000000)
					{
						Result = 30600.00M + ((TaxableAmount - 500000) * .099M);
					}
					else
					{
						Result = 80100.00M + ((TaxableAmount - 1000000) * .118M);
					}

					break;
				case 3:
					if (TaxableAmount <= 20000)
					{
						Result = TaxableAmount * .015M;
					}
					else if (TaxableAmount <= 40000)
					{
						Result = 300.00M + ((TaxableAmount - 20000) * .0230M);
					}
					else if (TaxableAmount <= 50000)
					{
						Result = 760.00M + ((TaxableAmount - 40000) * .0280M);
					}
					else if (TaxableAmount <= 60000)
					{
						Result = 1040.00M + ((TaxableAmount - 50000) * .0350M);
					}
					else if (TaxableAmount <= 150000)
					{
						Result = 1390.00M + ((TaxableAmount - 60000) * .0560M);
					}
					else if (TaxableAmount <= 500000)
					{
						Result = 6430.00M + ((TaxableAmount - 150000) * .0660M);
					}
					else if (TaxableAmount <= 1000000)
					{
						Result = 29530.00M + ((TaxableAmount - 500000) * .099M);
					}
					else
					{
						Result = 79030.00M + ((TaxableAmount - 1000000) * .118M);
					}

					break;
				case 4:
					if (TaxableAmount <= 20000)
					{
						Result = TaxableAmount * .015M;
					}
					else if (TaxableAmount <= 40000)
					{
						Result = 300.00M + ((TaxableAmount - 20000) * .0270M);
					}
					else if (TaxableAmount <= 50000)
					{
						Result = 840.00M + ((TaxableAmount - 40000) * .0340M);
					}
					else if (TaxableAmount <= 60000)
					{
						Result = 1180.00M + ((TaxableAmount - 50000) * .0430M);
					}
					else if (TaxableAmount <= 150000)
					{
						Result = 1610.00M + ((TaxableAmount - 60000) * .0560M);
					}
					else if (TaxableAmount <= 500000)
					{
						Result = 6650.00M + ((TaxableAmount - 150000) * .0650M);
					}
					else if (TaxableAmount <= 1000000)
					{
						Result = 29400.00M + ((TaxableAmount - 500000) * .099M);
					}
					else
					{
						Result = 78900.00M + ((TaxableAmount - 1000000) * .118M);
					}
					break;
				case 5:
					if (TaxableAmount <= 20000)
					{
						Result = TaxableAmount * .015M;
					}
					else if (TaxableAmount <= 35000)
					{
						Result = 300.00M + ((TaxableAmount - 20000) * .0200M);
					}
					else if (TaxableAmount <= 100000)
					{
						Result = 600.00M + ((TaxableAmount - 35000) * .0580M);
					}
					else if (TaxableAmount <= 500000)
					{
						Result = 4370.00M + ((TaxableAmount - 100000) * .0650M);
					}
					else if (TaxableAmount <= 1000000)
					{
						Result = 30370.00M + ((TaxableAmount - 500000) * .099M);
					}
					else
					{
						Result = 79870.00M + ((TaxableAmount - 1000000) * .118M);
					}

					break;
			}

			// The per-check amount is returned unrounded, as in Michigan and Massachusetts.
			if (Result > decimal.Zero)
				Result /= annualNumberPayPeriods;
			else
				Result = decimal.Zero;

			return Result;
		}
	}
}
