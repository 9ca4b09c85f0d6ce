/*
 * Gathers per-employee and per-paycheck state and local wage data for the partial QueryManager
 * class. It reads rows through Connection.ReadData and MiddleMan.GetField and parses values with
 * MBString.Str_Num_Val. State wages start from a paycheck's gross and are split between the header
 * state and other states. Local wages are keyed by locale number, positive for resident and
 * negative for non-resident, with DetermineLocalWages deciding residency and AddToLocalWages
 * adding up the amounts. The three ApplyMax methods clip SUI, SDI and PFML wages against yearly
 * caps in class fields, using a remaining-cap dictionary the caller passes again for later
 * paychecks; the rest builds the company record, reserves PIM IDs and maps ACA rows for the
 * reporting year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
		/// <summary>
		/// Sorts an employee's tax-type 9, 10, 20 and 21 deduction rows into SUI (9), SDI (10) and
		/// PFML (20 or 21) state lists, with each state at most once per list, and sets the
		/// exemption flag from inactive rows. Only rows marked active "Y" feed the lists; rows with
		/// any other active value are skipped unless they pass the N and 5880 test below.
		/// </summary>
		private void GetSdiSuiStatesForEmployee(Connection connection, decimal employeeRecord, out List<string> sdiStates, out List<string> suiStates, out List<string> pfmlStates, out bool isExemptFromWashingtonCaresFund)
        {
            // All four outputs are reset here, so an employee with no matching rows yields three
            // empty lists and false.
            sdiStates = new List<string>();
            suiStates = new List<string>();
            pfmlStates = new List<string>();
            isExemptFromWashingtonCaresFund = false;

            string columnNames = "payded.taxste,empqtd.active,payded.taxtyp,payded.bratalin";
            string sql = "Select " + columnNames + " From empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum Where empqtd.recnum = " + employeeRecord.ToString() + " and (payded.taxtyp = 9 or payded.taxtyp = 10 or payded.taxtyp = 20 or payded.taxtyp = 21)";
            string[] stateInfo = new string[5];

            RowData fieldContent = connection.ReadData(sql);

            List<string> fieldData = fieldContent.GetFieldData();
            foreach (var row in fieldData)
            {
                // The converted array is read from index 1 onward, following the order of the
                // selected columns: taxste is at 1, active at 2, taxtyp at 3 and bratalin at 4.
                stateInfo = row.ConvertToStringArray();

                if (stateInfo[2] == "Y")
                {
                    if (MBString.Str_Num_Val(stateInfo[3]) == 9)
                    {
                        if (!suiStates.Contains(stateInfo[1]))
                        {
                            suiStates.Add(stateInfo[1]);
                        }
                    }
                    else if (MBString.Str_Num_Val(stateInfo[3]) == 10)
                    {
                        if (!sdiStates.Contains(stateInfo[1]))
                        {
                            sdiStates.Add(stateInfo[1]);
                        }
                    }
                    else
                    {
                        // The query returns only tax types 9, 10, 20 and 21, so any row reaching
                        // this branch is 20 or 21 and is treated as PFML.
                        if (!pfmlStates.Contains(stateInfo[1]))
                        {
                            pfmlStates.Add(stateInfo[1]);
                        }
                    }
                }
                else if (stateInfo[2] == "N" && stateInfo[4] == "5880") // TaxType PFML (5880) = not active = exempt from WA Paid Family Leave
                {
                    // Once any inactive row matches, the flag stays true for the rest of the loop;
                    // nothing sets it back to false.
                    isExemptFromWashingtonCaresFund = true;                    
                }
            }
        }

		/// <summary>
		/// Builds a state-to-taxable-wage map for one paycheck. The header state gets the adjusted
		/// gross, and each other state with a tax-type 7, method 17 row on the record gets its
		/// stewge amount, which may also be taken out of the header state's total. Example: gross
		/// 1000, an adjustment of 50 whose key is in AddsForStateWage, and one OH row of 300 not
		/// subject to home-state withholding give { header: 750, OH: 300 }.
		/// </summary>
		private void GetStateWages(Connection connection, int recordNumber, int payType, string headerState, decimal headerGross, Dictionary<int, decimal> wageAdjusts, out Dictionary<string, decimal> taxableStateWages)
		{
			taxableStateWages = new Dictionary<string, decimal>();
			decimal newWage = headerGross;
			// Each adjustment is checked against both sets on its own, so a key found in both is
			// added and then subtracted, netting to no change; keys in neither are ignored.
			foreach(KeyValuePair<int, decimal> wageAdjust in wageAdjusts)
			{
				if(AddsForStateWage.Contains(wageAdjust.Key))
				{
					newWage += wageAdjust.Value;
				}
				if(DeductsForStateWage.Contains(wageAdjust.Key))
				{
					newWage -= wageAdjust.Value;
				}
			}

			// Pay type 6 in NJ records a zero header-state wage instead of the adjusted gross; the
			// other-state rows below are still processed.
			if (payType == 6 && headerState == "NJ")
			{
				taxableStateWages.Add(headerState, 0);
			}
			else
			{
				taxableStateWages.Add(headerState, newWage);
			}
			
			string columnName = "payded.taxste,tmcddd.stewge,";
			string sql = "Select " + columnName + " from tmcddd,payded,tmcddd inner join payded on tmcddd.clcnum = payded.recnum where tmcddd.recnum = " + recordNumber.ToString() + " And payded.taxtyp = 7 And payded.clcmth = 17";
			string[] tempArray = new string[3];

			RowData fieldContent = connection.ReadData(sql);
			List<string> fieldData = fieldContent.GetFieldData();

			foreach (var row in fieldData)
			{
				tempArray = row.ConvertToStringArray();
				// Rows for the header state itself are skipped because that state already holds
				// the adjusted gross. Dictionary.Add throws ArgumentException if two rows carry
				// the same other state.
				if (tempArray[1] != headerState)
				{
					taxableStateWages.Add(tempArray[1], MBString.Str_Num_Val(tempArray[2]));

					// A KY header state keeps its full wage. For any other header state, the other
					// state's amount is removed from it only when those out-of-state wages are not
					// also subject to home-state withholding.
					if ((headerState != "KY") && (!Payroll.IsOutOfStateWagesSubjectToHomeStateWithholding(connection, headerState, tempArray[1])))
						taxableStateWages[headerState] -= MBString.Str_Num_Val(tempArray[2]);
				}
			}				
		}

		/// <summary>
		/// Fills a locale-to-wage map for one pay record. If the record has tmcdtx local tax detail
		/// rows, those are used directly and hasLocalTaxDetail is set true. Otherwise wages are
		/// rebuilt from time card lines, but only for pay types 3, 4 and 6; any other pay type
		/// leaves the map empty. This method never sets hasLocalTaxDetail to false, so the caller's
		/// value stands when there are no detail rows.
		/// </summary>
		private void GetLocalWages(Connection connection, int payRecNumber, out Dictionary<int, decimal> localWages, ref bool hasLocalTaxDetail)
		{
			localWages = new Dictionary<int, decimal>();

			string description = string.Empty;
			int openingParentheses = 0;
			int closingParentheses = 0;

			string columnNames = "locale,resloc,wgettl,effrte";
			string selectClause = "Select " + columnNames + " from tmcdtx where recnum = " + payRecNumber.ToString();
			string[] tempArray = new string[5];
			bool showEmpty = true;
			RowData rowData = connection.ReadData(selectClause, false, showEmpty);
			List<string> fieldData = rowData.GetFieldData();
			if (fieldData.Count > 0)
			{
				hasLocalTaxDetail = true;
				foreach (var row in fieldData)
				{
					tempArray = row.ConvertToStringArray();
					// Columns come back from index 1: locale is the work site, resloc the resident
					// locale, wgettl the wages, and effrte the rate passed on as the residual
					// resident rate, which decides whether the resident locale is also credited.
					int siteLocale = (int)MBString.Str_Num_Val(tempArray[1]);
					int residentLocale = (int)MBString.Str_Num_Val(tempArray[2]);
					decimal wages = MBString.Str_Num_Val(tempArray[3]);
					decimal residualResidentRate = MBString.Str_Num_Val(tempArray[4]);

                    DetermineLocalWages(connection, ref localWages, siteLocale, residentLocale, wages, residualResidentRate);
                }
			}
			else
            {
				// The payrec fields come back as one tab-separated string, and each Str_Nxt_Stx
				// call reads the next field through its ref argument. The five reads below
				// therefore have to stay in the same order as the column list.
				string payRecRow = MiddleMan.GetField(connection, "payrec", "empnum,grspay,paytyp,salary,ttlhrs", payRecNumber.ToString(), "recnum");
				decimal empRec = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRecRow, "\t"));
				decimal grossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRecRow, "\t"));
				int payType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRecRow, "\t"));
				decimal isSalaried = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRecRow, "\t"));
				decimal totalHours = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRecRow, "\t"));

				if (payType == 3 || payType == 4 || payType == 6)
				{
					decimal overtimeFactor = 0M;
					// overtimeFactor is the salary field divided by total hours. It stays zero
					// when either value is zero or less, which also keeps the division away from
					// zero. Example: salary 600 over 40 hours gives 15.
					if (isSalaried > 0 && totalHours > 0)
					{
						overtimeFactor = isSalaried / totalHours;
					}

					int employeeLocale = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "loctax", empRec.ToString(), "recnum"));
					columnNames = "tmcdln.loctax,paytyp.systyp,tmcdln.payrte,tmcdln.hrswrk,tmcdln.bensub,tmcdln.pieces,tmcdln.pcerte";
					// Each time card line is joined to its pay type so that systyp can pick the
					// earnings rule below. Columns land at 1 loctax, 2 systyp, 3 payrte, 4 hrswrk,
					// 5 bensub, 6 pieces and 7 pcerte.
					string sql = "Select " + columnNames + " From tmcdln,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = " + payRecNumber.ToString();
					tempArray = new string[8];
					showEmpty = true;
					rowData = connection.ReadData(sql, false, showEmpty);
					fieldData = rowData.GetFieldData();
					if (fieldData.Count > 0)
					{
						foreach (var row in fieldData)
						{
							tempArray = row.ConvertToStringArray();
							int locale = (int)MBString.Str_Num_Val(tempArray[1]);
							// A line with no locale of its own falls back to the employee's
							// default locale; if that is also zero or less, the line is skipped.
							if (locale == 0)
								locale = employeeLocale;
							if (locale > 0)
							{
								description = MiddleMan.GetField(connection, "loctax", "dscrpt", locale.ToString(), "recnum");
								// Both positions are one past their parenthesis. A description
								// such as City (12,15) gives 6 and 12, and the Substring below
								// takes length 12 - 6 - 1 = 5, yielding 12,15. A description with
								// no parentheses gives 0 and takes the single-locale branch.
								openingParentheses = description.IndexOf('(') + 1;
								closingParentheses = description.IndexOf(')') + 1;
								decimal adjustedEarnings = 0M;
								if (openingParentheses > 0 && closingParentheses > openingParentheses)
								{
									description = description.Substring(openingParentheses, closingParentheses - openingParentheses - 1);
									// With a parenthesized list, the line's full earnings are
									// credited to each listed locale that exists in loctax rather
									// than split among them; listed locales not found in loctax
									// are skipped.
									while (description.Length > 0)
									{
										locale = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref description, ","));
										if (MiddleMan.RecordExists(connection, "loctax", locale.ToString(), "recnum"))
										{
											int busOffset = (int)MBString.Str_Num_Val(tempArray[2]);
											// System types 1 to 6 pay hours at the rate less the
											// overtime factor: rate 20, 10 hours and factor 15
											// give (20 × 10) - (15 × 10) = 50. Type 7 is pieces
											// times piece rate, type 9 takes payrte as a flat
											// amount, and any other type leaves zero, which is
											// never credited.
											switch (busOffset)
											{
											case 1:
											case 2:
											case 3:
											case 4:
											case 5:
											case 6:
												adjustedEarnings =  ((MBString.Str_Num_Val(tempArray[3]) * MBString.Str_Num_Val(tempArray[4])) - (overtimeFactor * MBString.Str_Num_Val(tempArray[4])));
												break;
											case 7:
												adjustedEarnings = MBString.Str_Num_Val(tempArray[7]) * MBString.Str_Num_Val(tempArray[6]);
												break;
											case 9:
												adjustedEarnings = MBString.Str_Num_Val(tempArray[3]);
												break;
											}
											if (adjustedEarnings > 0)
											{
												// The employee's default locale is passed as the
												// resident locale with a zero residual rate, so
												// DetermineLocalWages never also credits the
												// resident locale for time card earnings.
												DetermineLocalWages(connection, ref localWages, locale, employeeLocale, adjustedEarnings, 0M);
											}
										}
									}
								}
								else
								{
									// Same earnings rules as the list branch, applied once to the
									// single locale.
									int busOffset = (int)MBString.Str_Num_Val(tempArray[2]);
									switch (busOffset)
									{
									case 1:
									case 2:
									case 3:
									case 4:
									case 5:
									case 6:
										adjustedEarnings = ((MBString.Str_Num_Val(tempArray[3]) * MBString.Str_Num_Val(tempArray[4])) - (overtimeFactor * MBString.Str_Num_Val(tempArray[4])));
										break;
									case 7:
										adjustedEarnings = MBString.Str_Num_Val(tempArray[7]) * MBString.Str_Num_Val(tempArray[6]);
										break;
									case 9:
										adjustedEarnings = MBString.Str_Num_Val(tempArray[3]);
										break;
									}

									if (adjustedEarnings > 0)
									{
										DetermineLocalWages(connection, ref localWages, locale, employeeLocale, adjustedEarnings, 0M);
									}
								}
							}
						}
					}
					else if(employeeLocale > 0)
					{
						// With no time card lines, the whole gross pay goes to the employee's
						// default locale, which DetermineLocalWages then compares against itself
						// to decide residency.
						int locale = employeeLocale;
						DetermineLocalWages(connection, ref localWages, locale, employeeLocale, grossPay, 0);
					}
				}
			}
		}

		/// <summary>
		/// Decides whether the work-site locale counts as the employee's resident locale and
		/// records the wages to match. If the resident locale's loctax description holds a
		/// parenthesized comma list, the site is resident when its number appears in that list;
		/// otherwise the two numbers must be equal. Example: site 12, resident 15 with no list, and
		/// rate 0.5 give -12: wages and 15: wages; with rate 0 only -12 is recorded.
		/// </summary>
		private void DetermineLocalWages(Connection connection, ref Dictionary<int, decimal> localWages, int siteLocale, int residentLocale, decimal wages, decimal residualResidentRate)
        {
            bool siteLocaleIsResidentLocale = false;
            string description = MiddleMan.GetField(connection, "loctax", "dscrpt", residentLocale.ToString(), "recnum");
            int openingParentheses = description.IndexOf('(') + 1;
            int closingParentheses = description.IndexOf(')') + 1;

            if (openingParentheses > 0 && closingParentheses > openingParentheses)
            {
                description = description.Substring(openingParentheses, closingParentheses - openingParentheses - 1);
                var descriptionArray = description.Split(',');
                foreach (var item in descriptionArray)
                {
                    if (siteLocale == (int)MBString.Str_Num_Val(item))
                    {
                        siteLocaleIsResidentLocale = true;
                        break;
                    }
                }
            }
            else
            {
                siteLocaleIsResidentLocale = siteLocale == residentLocale;
            }

            AddToLocalWages(ref localWages, siteLocale, wages, siteLocaleIsResidentLocale);
            if (!siteLocaleIsResidentLocale)
            {
                if (residualResidentRate > 0)
                {
                    AddToLocalWages(ref localWages, residentLocale, wages, true);
                }
            }
        }

        private void AddToLocalWages(ref Dictionary<int, decimal> localWages, int locale, decimal amount, bool IsResidentWage)
		{
			//The main concern with the ZenteRio is that if a resident wage is negative (not in a locale the company works in), and the
			//non-resident wage is the same (in a locale the company works in), Bratalin will cancel out the amounts, resulting in a total of zero, and no taxes.
			//To mitigate this, making the key a negative ID for non-resident locales.

			if (!IsResidentWage)
			{
				locale = -locale;
			}

			// Repeated calls for the same locale and residency add into one entry, so a locale
			// that appears on several lines or rows ends with the total.
			if (localWages.ContainsKey(locale))
			{
				localWages[locale] = localWages[locale] + amount;
			}
			else
			{
				localWages.Add(locale, amount);
			}
		}

		/// <summary>
		/// Clips each state's taxable SUI wage on this paycheck to what is left of that state's
		/// yearly cap in _suiWageMax, and updates suiWageMaxRemaining, which the caller keeps
		/// between paychecks. Example with a 7000 cap: 5000 leaves 2000 remaining; a next paycheck
		/// of 3000 is cut to 2000 and leaves 0; any later paycheck is cut to 0. States with no cap
		/// entry pass through unchanged.
		/// </summary>
		private void ApplyMaxToTaxableSuiWages(ref Dictionary<string, decimal> taxableSuiWages, ref Dictionary<string, decimal> suiWageMaxRemaining)
		{
			// The loop walks entries by position and writes new values only to existing keys, so
			// the count and order stay fixed while it runs.
			for(int i=0; i<taxableSuiWages.Count; i++)
			{
				KeyValuePair<string, decimal> kvp = taxableSuiWages.ElementAt(i);
				string state = kvp.Key;
				if (_suiWageMax.ContainsKey(state))
				{
					if (suiWageMaxRemaining.ContainsKey(state))//need to account for this employee's taxable wages on other paychecks that have already been seen
					{
						if (kvp.Value > suiWageMaxRemaining[state])
						{
							taxableSuiWages[state] = suiWageMaxRemaining[state];
						}
						// The subtraction uses the possibly clipped value, so the remaining amount
						// never drops below zero as long as it started at zero or more.
						suiWageMaxRemaining[state] -= taxableSuiWages[state];
					}
					else
					{
						// The first paycheck seen for a state is clipped to the yearly cap, and the
						// rest of the cap becomes the remaining amount.
						if (kvp.Value > _suiWageMax[state])
						{
							taxableSuiWages[state] = _suiWageMax[state];
						}
						suiWageMaxRemaining.Add(state, _suiWageMax[state] - taxableSuiWages[state]);
					}
				}
			}
		}

		/// <summary>
		/// Same clipping as the SUI version, against _sdiWageMax and the caller's
		/// sdiWageMaxRemaining.
		/// </summary>
		private void ApplyMaxToTaxableSdiWages(ref Dictionary<string, decimal> taxableSdiWages, ref Dictionary<string, decimal> sdiWageMaxRemaining)
		{
			for(int i=0; i<taxableSdiWages.Count; i++)
			{
				KeyValuePair<string, decimal> kvp = taxableSdiWages.ElementAt(i);
				string state = kvp.Key;
				if (_sdiWageMax.ContainsKey(state))
				{
					// A state already in the remaining map was seen on an earlier paycheck. Its
					// wage is cut to what is left, and the remainder is reduced by the amount
					// kept.
					if (sdiWageMaxRemaining.ContainsKey(state))//need to account for this employee's taxable wages on other paychecks that have already been seen
					{
						if (kvp.Value > sdiWageMaxRemaining[state])
						{
							taxableSdiWages[state] = sdiWageMaxRemaining[state];
						}
						sdiWageMaxRemaining[state] -= taxableSdiWages[state];
					}
					else
					{
						if (kvp.Value > _sdiWageMax[state])
						{
							taxableSdiWages[state] = _sdiWageMax[state];
						}
						sdiWageMaxRemaining.Add(state, _sdiWageMax[state] - taxableSdiWages[state]);
					}
				}
			}
		}
		
		/// <summary>
		/// Same clipping for PFML against _pfmlWageMax. Once a state's remaining amount reaches
		/// zero, every later PFML wage for that state becomes zero.
		/// </summary>
		private void ApplyMaxToTaxablePfmlWages(ref Dictionary<string, decimal> taxablePfmlWages, ref Dictionary<string, decimal> pfmlWageMaxRemaining)
		{
			for(int i=0; i<taxablePfmlWages.Count; i++)
			{
				KeyValuePair<string, decimal> kvp = taxablePfmlWages.ElementAt(i);
				string state = kvp.Key;
				if (_pfmlWageMax.ContainsKey(state))
				{
					if (pfmlWageMaxRemaining.ContainsKey(state))//need to account for this employee's taxable wages on other paychecks that have already been seen
					{
						if (kvp.Value > pfmlWageMaxRemaining[state])
						{
							taxablePfmlWages[state] = pfmlWageMaxRemaining[state];
						}
						pfmlWageMaxRemaining[state] -= taxablePfmlWages[state];
					}
					else
					{
						if (kvp.Value > _pfmlWageMax[state])
						{
							taxablePfmlWages[state] = _pfmlWageMax[state];
						}
						pfmlWageMaxRemaining.Add(state, _pfmlWageMax[state] - taxablePfmlWages[state]);
					}
				}
			}
		}

		/// <summary>
		/// Reads the single cmpany row as a tab-separated string with no key filter and copies its
		/// nine fields by position into a CMPMap, along with CompanyID and the employee count
		/// passed in. US output fills State, ZIPCode and EIN; Canadian output fills the foreign
		/// province and postal code, the CA country code and the national ID instead. Any other
		/// ReportingCountry returns an empty map.
		/// </summary>
		private CMPMap CreateCMPRecord(Connection connection, int numberOfEmployees)
		{
			CMPMap cmp = new CMPMap();

			string columnNames = "cmpany.cmpnme,cmpany.cmpad1,cmpany.cmpad2,cmpany.ctynme,cmpany.state_,cmpany.zipcde,cmpany.phnnum,cmpany.faxnum,cmpany.e_mail";
			string companyInformation = MiddleMan.GetField(connection, "cmpany", columnNames, string.Empty, string.Empty);

			// The split must yield at least nine fields, since both branches read index 8 for the
			// email address; fewer fields throw IndexOutOfRangeException.
			string[] companyArray = companyInformation.Split(char.Parse("\t"));

			if (ReportingCountry == Country.US)
			{
				cmp.SetData(IxteDex.eCMP.Country, "United States");
				cmp.SetData(IxteDex.eCMP.Name, companyArray[0]);
				cmp.SetData(IxteDex.eCMP.Address1, companyArray[1]);
				cmp.SetData(IxteDex.eCMP.Address2, companyArray[2]);
				cmp.SetData(IxteDex.eCMP.City, companyArray[3]);
				cmp.SetData(IxteDex.eCMP.State, companyArray[4]);
				cmp.SetData(IxteDex.eCMP.ZIPCode, companyArray[5]);
				cmp.SetData(IxteDex.eCMP.PhoneNumber, companyArray[6]);
				cmp.SetData(IxteDex.eCMP.FaxNumber, companyArray[7]);
				cmp.SetData(IxteDex.eCMP.EIN, CompanyID);
				cmp.SetData(IxteDex.eCMP.NumberOfEmployees, numberOfEmployees.ToString());
				cmp.SetData(IxteDex.eCMP.EmailAddress, companyArray[8]);
			}
			else if (ReportingCountry == Country.Canada)
			{
				cmp.SetData(IxteDex.eCMP.Country, "Canada");
				cmp.SetData(IxteDex.eCMP.CountryCode, "CA");
				cmp.SetData(IxteDex.eCMP.Name, companyArray[0]);
				cmp.SetData(IxteDex.eCMP.Address1, companyArray[1]);
				cmp.SetData(IxteDex.eCMP.Address2, companyArray[2]);
				cmp.SetData(IxteDex.eCMP.City, companyArray[3]);
				cmp.SetData(IxteDex.eCMP.ForeignStateOrProvince, companyArray[4]);
				cmp.SetData(IxteDex.eCMP.ForeignPostalCode, companyArray[5]);
				cmp.SetData(IxteDex.eCMP.PhoneNumber, companyArray[6]);
				cmp.SetData(IxteDex.eCMP.FaxNumber, companyArray[7]);
				cmp.SetData(IxteDex.eCMP.NationalIDNumber, CompanyID);
				cmp.SetData(IxteDex.eCMP.NumberOfEmployees, numberOfEmployees.ToString());
				cmp.SetData(IxteDex.eCMP.EmailAddress, companyArray[8]);
			}
			return cmp;
		}

		/// <summary>
		/// Gives the 15 reserved codes consecutive numbers in list order, so a start of 100 gives
		/// AB 100, BC 101 and so on up to ZZ 114. The counter is a value parameter, so the caller's
		/// start number does not advance. Dictionary.Add throws if any code is already in PimIds.
		/// </summary>
		private void PopulatePimIdsDictionary(Dictionary<string, int> PimIds, int startingPimIdNumber)
		{
			// PIM IDs that have been reserved by Bratalin and will give errors if used for any other payers
			List<string> reservedStateCodes = new List<string> { "AB", "BC", "MB", "NB", "NL", "NS", "NT", "NU", "ON", "PE", "QC", "SK", "YT", "US", "ZZ" };
			foreach (string code in reservedStateCodes)
			{
				PimIds.Add(code, startingPimIdNumber);
				startingPimIdNumber++;
			}
		}

		/// <summary>
		/// Returns the first calc in PayrollCalcs whose RecNum matches, or the type's default value
		/// when none does.
		/// </summary>
		private PayCalc FindCalcByRecordNumber(int recordNumber)
		{
			return PayrollCalcs.Find(calc => calc.RecNum == recordNumber);
		}

		/// <summary>
		/// Returns every calc with the given tax type in list order, or an empty list when none
		/// match.
		/// </summary>
		private List<PayCalc> GetCalcsByTaxType(int taxType)
		{
			return PayrollCalcs.FindAll(calc => calc.TaxType == taxType);
		}

		/// <summary>
		/// Reads one ACAEmployeeInfo per acaemp row for _reportingYear, with no filter on employee,
		/// so the result holds every employee's monthly rows. Columns are read from index 1 in the
		/// selected order; numeric fields go through Str_Num_Val, while the ZIP code stays as text.
		/// </summary>
		private List<ACAEmployeeInfo> GetACAEmployeeInfo(Connection connection)
		{
			List<ACAEmployeeInfo> AcaMonthlyEmployeeInfo = new List<ACAEmployeeInfo>();

			string columnNames = "recnum,calmnt,wrksts,offcvg,safhrb,shrprm,zipcde";
			string sql = "Select " + columnNames + " From acaemp Where calyer = " + _reportingYear.ToString();

			string[] acaInfo = new string[8];

			RowData rowData = connection.ReadData(sql);
			List<string> fieldData = rowData.GetFieldData();
			foreach (var row in fieldData)
			{
				acaInfo = row.ConvertToStringArray();
				ACAEmployeeInfo entry = new ACAEmployeeInfo
				{
					EmployeeNumber = MBString.Str_Num_Val(acaInfo[1]),
					CalendarMonth = (int)MBString.Str_Num_Val(acaInfo[2]),
					WorkStatusIndex = (int)MBString.Str_Num_Val(acaInfo[3]),
					OfferOfCoverageIndex = (int)MBString.Str_Num_Val(acaInfo[4]),
					SafeHarborCodeIndex = (int)MBString.Str_Num_Val(acaInfo[5]),
					ShareOfPremium = MBString.Str_Num_Val(acaInfo[6]),
					OfferOfCoverageZipCode = acaInfo[7]
				};

				AcaMonthlyEmployeeInfo.Add(entry);
			}
			return AcaMonthlyEmployeeInfo;
		}

		/// <summary>
		/// Reads every acaind row for _reportingYear into an ACACoveredIndividual. Name, SSN and
		/// birth date stay as text, and each month flag is true only when its column reads as
		/// exactly 1; any other value means not covered.
		/// </summary>
		private List<ACACoveredIndividual> GetACACoveredIndividuals(Connection connection)
		{
			List<ACACoveredIndividual> acaIndividuals = new List<ACACoveredIndividual>();

			string[] coveredIndividual = new string[18];
			string columnNames = "recnum,indnme,relatn,socsec,dtbrth,cvgjan,cvgfeb,cvgmar,cvgapr,cvgmay,cvgjun,cvgjul,cvgaug,cvgsep,cvgoct,cvgnov,cvgdec";
			string sql = "Select " + columnNames + " from acaind where calyer = " + _reportingYear.ToString();

			RowData rowData = connection.ReadData(sql);
			List<string> fieldData = rowData.GetFieldData();
			foreach (var row in fieldData)
			{
				coveredIndividual = row.ConvertToStringArray();
				ACACoveredIndividual individual = new ACACoveredIndividual
				{
					RecordId = MBString.Str_Num_Val(coveredIndividual[1]),
					IndividualName = coveredIndividual[2],
					RelationIndex = (int)MBString.Str_Num_Val(coveredIndividual[3]),
					SSN = coveredIndividual[4],
					DOB = coveredIndividual[5],
					CoveredJanuary = MBString.Str_Num_Val(coveredIndividual[6]) == 1,
					CoveredFebruary = MBString.Str_Num_Val(coveredIndividual[7]) == 1,
					CoveredMarch = MBString.Str_Num_Val(coveredIndividual[8]) == 1,
					CoveredApril = MBString.Str_Num_Val(coveredIndividual[9]) == 1,
					CoveredMay = MBString.Str_Num_Val(coveredIndividual[10]) == 1,
					CoveredJune = MBString.Str_Num_Val(coveredIndividual[11]) == 1,
					CoveredJuly = MBString.Str_Num_Val(coveredIndividual[12]) == 1,
					CoveredAugust = MBString.Str_Num_Val(coveredIndividual[13]) == 1,
					CoveredSeptember = MBString.Str_Num_Val(coveredIndividual[14]) == 1,
					CoveredOctober = MBString.Str_Num_Val(coveredIndividual[15]) == 1,
					CoveredNovember = MBString.Str_Num_Val(coveredIndividual[16]) == 1,
					CoveredDecember = MBString.Str_Num_Val(coveredIndividual[17]) == 1
				};

				acaIndividuals.Add(individual);
			}
			return acaIndividuals;
		}

		/// <summary>
		/// Turns an offer index into its code. Zero with ACA info available falls back to 1H and
		/// sets offerIndex to 8 through the ref argument, so the caller sees 8 alongside 1H. Zero
		/// with noACAInfo true returns an empty string and leaves the index at 0. Any other index
		/// is looked up through MBString.GetOfferOfCoverageCode.
		/// </summary>
		private string GetOfferOfCoverageCode(ref int offerIndex, bool noACAInfo)
		{
			string offerCode = string.Empty;
			if (offerIndex == 0)
			{
				if (noACAInfo == false)
				{
					//if Bratalin was able to calculate the ACA Info, but was unable to find ACA Month Info, fall back to 1H
					offerCode = "1H";
					offerIndex = 8;
				}
			}
			else
			{
				offerCode = MBString.GetOfferOfCoverageCode(offerIndex);
			}

			return offerCode;
		}

		/// <summary>
		/// Maps indexes 1 to 7 to the letters A to G; any other index, including 0, gives an empty
		/// string.
		/// </summary>
		private string GetPolicyOriginCode(int pocIndex)
		{
			string pocCode = string.Empty;
			switch (pocIndex)
			{
				case 1:
					pocCode = "A";
					break;
				case 2:
					pocCode = "B";
					break;
				case 3:
					pocCode = "C";
					break;
				case 4:
					pocCode = "D";
					break;
				case 5:
					pocCode = "E";
					break;
				case 6:
					pocCode = "F";
					break;
				case 7:
					pocCode = "G";
					break;
			}
			return pocCode;
		}

		/// <summary>
		/// Returns false only when the employee share is nonzero and the offer is NoMECNotEligible
		/// or falls in the enum range from QualifyingOfferMECSingleAllEss to
		/// QualifyingOfferMECSingleAndChildren inclusive, compared by underlying value. Every other
		/// offer accepts any share, including a negative one.
		/// </summary>
		private bool IsValidEmployeeShareForOfferOfCoverage(int offerOfCoverage, decimal shareOfPremium)
		{
			bool isValid = true;

			if (offerOfCoverage == (int)AcaMonthlyInfo.OfferOfCoverageType.NoMECNotEligible ||
				(offerOfCoverage >= (int)AcaMonthlyInfo.OfferOfCoverageType.QualifyingOfferMECSingleAllEss && offerOfCoverage <= (int)AcaMonthlyInfo.OfferOfCoverageType.QualifyingOfferMECSingleAndChildren))
			{
				if (shareOfPremium != 0)
				{
					isValid = false;
				}
			}

			return isValid;
		}
	}
}
